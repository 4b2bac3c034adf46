/*
 * Converts RotatingData into LinearMotionData through a lead screw. The screw's inertia from its
 * size and density is added to JL and the sum is reflected by 4π²/pitch², torques turn into F, U
 * and H through 2π/(DataInteraction.G·pitch·10⁻²) with efficiency, speed scales by pitch·10/60,
 * and WA is replaced by the table mass. The screw inertia is saved on p.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 丝杆计算部件类
    /// </summary>
    [Serializable]
    class Screw : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;
            //输出
            LinearMotionData output = new LinearMotionData();
           
            //计算

            //获取该部件物性
            //丝杆的密度
            double screwDensity = p.GetVal("丝杆密度");
            //丝杆螺距
            double screwPitch = p.GetVal("丝杆螺距");
            //丝杆长度
            double screwLength = p.GetVal("丝杆长度");
            //丝杆直径
            double screwDiameter = p.GetVal("丝杆直径");
            //工作台（含夹具）的质量
            double tableMass = p.GetVal("工作台质量");
            //传输效率
            double EfficiencyRate = p.GetVal("传输效率");

            //丝杆惯性矩
            double I_Screw = Math.PI * Math.Pow(screwDiameter, 4) * screwLength * screwDensity * Math.Pow(10, -3) / 32;

            //丝杆部分的计算
            output.WJ = (input.JL + I_Screw) * 4 *Math.Pow(Math.PI,2)/ Math.Pow(screwPitch, 2);
            output.WA = tableMass;
            output.F = input.TF * 2 * Math.PI / (EfficiencyRate * DataInteraction.G * screwPitch * Math.Pow(10, -2));
            output.U = input.TU * 2 * Math.PI / (DataInteraction.G * screwPitch * Math.Pow(10, -2) * EfficiencyRate);
            output.H = input.TH * 2 * EfficiencyRate * Math.PI / (DataInteraction.G * screwPitch * Math.Pow(10, -2));
            // V=3000 with pitch 1 gives 3000·10/60=500.
            output.V = input.V * screwPitch*10 / 60;
            // The incoming B becomes A, and B starts again at 0 on the linear side.
            output.A = input.B;
            output.B = 0;
            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("丝杆惯量", I_Screw);
        }
    }
}
