/*
 * Converts LinearMotionData into RotatingData at the axle of a wheeled trolley. Wheel and axle
 * inertias use the solid-disc m·D²/8 on the stored totals, trolley and incoming masses are
 * reflected through the wheel diameter, and the μ friction term includes the trolley mass but not
 * WJ. The combined JL, not a trolley-only figure, is saved under "台车惯量" along with the wheel and
 * axle inertias.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 台车行走计算部件类
    /// </summary>
    [Serializable]
    class RunningTrolley : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算

            //获取该部件的参数
            double massOfTrolley= p.GetVal("台车总质量");
            double massOfWheel= p.GetVal("车轮总质量");
            double diameterOfWheel= p.GetVal("车轮外径");
            double massOfWheelShaft=p.GetVal("车轴总质量");
            double diameterOfWheelShaft=p.GetVal("车轴外径");
            double Mu = p.GetVal("摩擦系数");
            double EfficiencyRate = p.GetVal("传输效率");

            // Uses the stored total masses directly, so wheels totalling 4 at diameter 10 give
            // 4·100/8=50.
            double I_Wheel=massOfWheel*Math.Pow(diameterOfWheel,2)/8;
            double I_WheelShaft=massOfWheelShaft*Math.Pow(diameterOfWheelShaft,2)/8;
            
            output.JL = (input.WA+input.WJ+massOfTrolley)
                * Math.Pow(diameterOfWheel, 2) / 4 + I_Wheel + I_WheelShaft;
            output.TF = (input.F + Mu * (input.WA + massOfTrolley)) 
                * DataInteraction.G * diameterOfWheel * Math.Pow(10, -2) / (2 * EfficiencyRate);
            output.TU = input.U * DataInteraction.G * diameterOfWheel * Math.Pow(10, -2) / (2 * EfficiencyRate);
            output.TH = input.H * DataInteraction.G * diameterOfWheel * Math.Pow(10, -2) * EfficiencyRate / 2;
            output.V = input.V * 60 / (Math.PI * diameterOfWheel * 10);
            // B takes A directly.
            output.B = input.A;

            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("台车惯量", output.JL);
            p.SetVal("车轮总惯量", I_Wheel);
            p.SetVal("车轴总惯量", I_WheelShaft);
        }
    }
}
