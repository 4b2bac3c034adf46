/*
 * Adjusts LinearMotionData for a pulley with a balancing device and stays linear. The pulley's
 * inertia is turned into an equivalent mass by 4/D² and added with the balancing mass to WJ, the
 * workpiece mass goes into WA, the balancing mass is subtracted from U and H, and F gains the
 * workpiece and balancing masses times the pulley coefficient. The pulley inertia is saved on p.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 滑轮部分计算部件类
    /// </summary>
    [Serializable]
    class VerticalLinearMotion : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            LinearMotionData output = new LinearMotionData();
            
            //计算

            //获取部件参数
            double rollerDensity = p.GetVal("滚轮密度");
            double diameterPulley= p.GetVal("滑轮直径");
            double heightPulley= p.GetVal("滑轮厚度");
            double massBalancingDevice = p.GetVal("平衡装置质量");
            double massWorkPiece = p.GetVal("工件总质量");
            double Mu = p.GetVal("滑轮摩擦系数");

            //滑轮惯量
            double I_Pulley = Math.PI*rollerDensity*Math.Pow(10,-3)*Math.Pow(diameterPulley,4)*heightPulley/32;
            // D=4 turns I=8 into 8·4/16=2, while a zero diameter makes J_Pulley infinite or NaN.
            double J_Pulley = I_Pulley * 4 / Math.Pow(diameterPulley, 2);

            //计算滑轮参数
            output.WJ = input.WJ + J_Pulley + massBalancingDevice;
            output.WA = input.WA + massWorkPiece;
            output.U = input.U - massBalancingDevice;
            output.H = input.H - massBalancingDevice;
            output.F = input.F + (massWorkPiece + massBalancingDevice) * Mu;
            output.V = input.V;
            output.A = input.A;
            output.B = input.B;

            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("滑轮惯量", I_Pulley);
        }
    }
}
