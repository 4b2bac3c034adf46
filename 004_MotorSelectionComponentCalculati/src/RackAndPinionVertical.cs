/*
 * Converts LinearMotionData into RotatingData across a pinion of diameter gearDiameter, adding the
 * table and workpiece masses read from the part. The gear's own mass and inertia come from its
 * size and density, linear masses are reflected into JL by D²/4, and WA plus both stored masses
 * are added into TU and TH as well as into the μ term of TF. The gear values are saved on p after
 * delivery is set.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 垂直齿轮（齿条-垂直）计算部件类
    /// </summary>
    [Serializable]
    class RackAndPinionVertical : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            RotatingData output = new RotatingData();

            //计算

            //获取该部件参数
            double gearDensity = p.GetVal("齿轮密度");
            double gearHeight = p.GetVal("齿轮厚度");
            double gearDiameter = p.GetVal("齿轮直径");
            double TableMass = p.GetVal("工作台质量");
            double Mu = p.GetVal("摩擦系数");
            double EfficiencyRate = p.GetVal("传输效率");
            double workTotalMass = p.GetVal("工件质量");
            double BackLash = p.GetVal("反向间隙系数");

            //齿轮质量
            double m_G = Math.PI * Math.Pow(gearDiameter, 2) * gearHeight * gearDensity * Math.Pow(10, -3) / 4;
            //齿轮惯性矩
            double I_G = Math.PI * Math.Pow(gearDiameter, 4) * gearHeight * gearDensity * Math.Pow(10, -3) / 32;


            output.JL = (input.WA + workTotalMass + TableMass + input.WJ) * Math.Pow(gearDiameter, 2) / 4 + I_G;
            // Math.Abs makes TF non-negative, so a negative force-plus-friction sum gives the same
            // TF as its positive counterpart.
            output.TF = Math.Abs((input.F + Mu * (input.WA+TableMass+workTotalMass)) 
                * DataInteraction.G * gearDiameter * Math.Pow(10, -2) / (2 * EfficiencyRate));
            output.TU = (input.U+input.WA+TableMass+workTotalMass) * DataInteraction.G * gearDiameter * Math.Pow(10, -2) / (2 * EfficiencyRate);
            output.TH = (input.H + input.WA + TableMass + workTotalMass) * DataInteraction.G * gearDiameter * Math.Pow(10, -2) * EfficiencyRate / 2;
            output.V = input.V * 60 / (Math.PI * gearDiameter * 10);
            // B divides by input.V, so a zero speed gives an infinite or NaN B under double
            // arithmetic instead of an exception; V=100, D=5 and backlash 1 give 50π/6000 ≈ 0.026
            // plus A.
            output.B = BackLash * Math.PI * gearDiameter*10 / (input.V*60) + input.A;

            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("齿轮质量", m_G);
            p.SetVal("齿轮惯量", I_G);
        }
    }
}
