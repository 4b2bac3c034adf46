/*
 * Reflects the downstream RotatingData through ratio r: JL shrinks by r², TF and TU divide by
 * r·efficiency, TH is multiplied by efficiency/r, V multiplies by r, and the input shaft's own
 * inertia and friction torque are added on this side.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 减速机计算部件类
    /// </summary>
    [Serializable]
    class Reducer : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;
            //输出
            RotatingData output = new RotatingData();


            //计算
            //获取该部件参数
            double J_Input = p.GetVal("输入轴惯量");
            double T_F_Input = p.GetVal("输入轴摩擦转矩");
            double r = p.GetVal("减速比");
            double EfficiencyRate = p.GetVal("传输效率");
            double BackLash = p.GetVal("反向间隙系数");

            // r=10 and JL=50 give 50/100=0.5 plus J_Input; r=0 makes these results infinite or
            // NaN.
            output.JL = input.JL * Math.Pow(1/r, 2) + J_Input;
            output.TF = input.TF *(1 / (r*EfficiencyRate)) + T_F_Input;
            output.TU = input.TU *(1 / (r * EfficiencyRate));
            output.TH = input.TH *( EfficiencyRate /r);
            output.V = input.V*r;
            // B divides by the incoming V, not the scaled output V, and adds the incoming B.
            output.B = BackLash / input.V + input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
