/*
 * Converts LinearMotionData into RotatingData through a vertical lead screw. Incoming and table
 * masses are reflected into JL by pitch²/4π² and the screw's inertia is added; WA and the table
 * mass are also added to U and H before TU and TH, while TF uses the μ term and is wrapped in
 * Math.Abs. The screw inertia is saved on p.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 垂直丝杆计算部件类
    /// </summary>
    [Serializable]
    class VerticalScrew : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算

            //获取该部件物性
            //丝杆的密度
            double screwDensity = p.GetVal("丝杆密度");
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

            //丝杆惯性矩
            double I_Screw = Math.PI*screwDensity*Math.Pow(10,-3)*Math.Pow(screwDiameter,4)*screwLength/32;

            
            //以获取参数计算丝杆参数
            output.JL = (input.WA+input.WJ+tableMass) 
                *Math.Pow(screwPitch,2)/(4*Math.Pow(Math.PI,2))+I_Screw;
            // Math.Abs keeps TF non-negative, so a force sum of -2 gives the same TF as +2.
            output.TF = Math.Abs((input.F+Mu*(input.WA+tableMass))
                *DataInteraction.G*screwPitch*Math.Pow(10,-2)/(2*Math.PI*EfficiencyRate));
            // Unlike TF, TU and TH keep the sign of their sums.
            output.TU = (input.U+input.WA+tableMass)
                * DataInteraction.G * screwPitch * Math.Pow(10, -2) / (2 * Math.PI * EfficiencyRate);
            output.TH = (input.H + input.WA + tableMass)
                * DataInteraction.G * screwPitch * Math.Pow(10, -2) *EfficiencyRate / (2 * Math.PI);
            // V=100 with pitch 5 gives 6000/50=120.
            output.V = input.V * 60/ (screwPitch * 10);
            // B takes the incoming A.
            output.B = input.A;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("丝杆惯量", I_Screw);

        }
    }
}
