/*
 * Same nut-on-screw conversion as the horizontal variant, except that WA, the table mass and the
 * screw mass are also added to U before TU and to H before TH, with efficiency dividing TU and
 * multiplying TH. TF keeps the μ·mass term, the nut's annulus inertia is added to JL, and only the
 * nut inertia is saved on p.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 螺母塞（垂直上下转动）计算部件类
    /// </summary>
    [Serializable]
    class ScrewNutVerticalRotation : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            RotatingData output = new RotatingData();
           
            //计算
            
            //获取该部件物性
            //螺母的密度
            double nutDensity = p.GetVal("螺母密度");
            //丝杆的密度
            double screwDensity = p.GetVal("丝杆密度");
            //螺母外径
            double nutOuterDiameter = p.GetVal("螺母外径");
            //螺母长度
            double nutLength = p.GetVal("螺母长度");
            //丝杆螺距
            double screwPitch = p.GetVal("丝杆螺距");
            //丝杆直径
            double screwDiameter = p.GetVal("丝杆直径");
            //丝杆长度
            double screwLength = p.GetVal("丝杆长度");
            //工作台（含夹具）的质量
            double tableMass = p.GetVal("工作台质量");
            //摩擦系数
            double Mu = p.GetVal("摩擦系数");
            //传输效率
            double EfficiencyRate = p.GetVal("传输效率");

            //丝杆质量
            double m_Screw = Math.PI * Math.Pow(screwDiameter, 2) * screwLength * screwDensity * Math.Pow(10, -3) / 4;
            //螺母惯性矩
            double I_Nut = Math.PI*(Math.Pow(nutOuterDiameter,2)/4-Math.Pow(screwDiameter,2)/4)
                *nutLength*nutDensity*((Math.Pow(nutOuterDiameter,2)+Math.Pow(screwDiameter,2))/8)*Math.Pow(10,-3);

            //以获取参数计算螺母参数
            output.JL = (input.WA+m_Screw+tableMass+input.WJ)*Math.Pow(screwPitch,2)/(4*Math.Pow(Math.PI,2))+I_Nut;
            // The μ term excludes WJ: F=1, μ=0.1 and masses totalling 20 give 3 before scaling by
            // DataInteraction.G·pitch·10⁻²/(2π·efficiency).
            output.TF = (input.F+Mu*(input.WA+tableMass+m_Screw))
                *DataInteraction.G*screwPitch*Math.Pow(10,-2)/(2*Math.PI*EfficiencyRate);
            // TU and TH use the same mass sum and differ only in whether efficiency divides or
            // multiplies; neither is passed through Math.Abs.
            output.TU = (input.U+input.WA+tableMass+m_Screw)
                * DataInteraction.G*screwPitch*Math.Pow(10,-2) / (2 * Math.PI * EfficiencyRate);
            output.TH = (input.H + input.WA + tableMass + m_Screw)
                * DataInteraction.G * screwPitch * Math.Pow(10, -2)*EfficiencyRate / (2 * Math.PI);
            // The speed conversion divides by the pitch, so it must be non-zero.
            output.V = input.V*60 / (screwPitch * 10);
            // B takes the incoming A.
            output.B = input.A;

            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("螺母惯量", I_Nut);
        }
    }
}
