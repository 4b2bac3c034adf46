/*
 * Converts a horizontal linear load driven by a lead screw into RotatingData at the screw. The
 * moving mass is reflected through the pitch, the screw's own inertia is added, and that inertia
 * is stored on the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class ScrewLevel : IDataProcess
    {
        //丝杆水平
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            LinearMotionData dataacc = (LinearMotionData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double Density = p.GetVal("丝杆密度");
            double Pitch = p.GetVal("丝杆螺距");
            double Diameter = p.GetVal("丝杆直径");
            double Length = p.GetVal("丝杆长度");
            double WT = p.GetVal("工作台质量");
            double u = p.GetVal("摩擦系数");
            double Rm = p.GetVal("传输效率");

            //计算中间值
            double JB = Math.PI * Density * Math.Pow(10, -3) * Math.Pow(Diameter, 4) * Length / 32;

            //获取计算结果
            datadeli.JL = (dataacc.WA + dataacc.WJ + WT) * Math.Pow(Pitch, 2) / (4 * Math.Pow(Math.PI, 2)) + JB;
            datadeli.TF = (dataacc.F + u * (dataacc.WA + WT)) * DataInteraction.G * Pitch * Math.Pow(10, -2) / (2 * Math.PI * Rm);
            datadeli.TU = dataacc.U * DataInteraction.G * Pitch * Math.Pow(10, -2) / (2 * Math.PI * Rm);
            datadeli.TH = dataacc.H * DataInteraction.G * Pitch * Math.Pow(10, -2) * Rm / (2 * Math.PI);
            // Linear speed over pitch gives revolutions, multiplied by 60 and by a factor of 10
            // for units.
            datadeli.V = dataacc.V * 60 / (Pitch * 10);
            datadeli.B = dataacc.A ;
            //传出结果
            delivery = datadeli;
            p.SetVal("丝杆惯量", JB);
        }
    }
}
