/*
 * Adds a rectangular block rotating about an axis offset from its centre. Its inertia is summed
 * into JL, torques, speed and B are copied, and mass and inertia are recorded on the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class EccentricPrismInertiaLoad : IDataProcess
    {
        //偏心棱柱惯量负载
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData dataacc = (RotatingData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double Density = p.GetVal("密度");
            double Length = p.GetVal("长度（W）");
            double Height = p.GetVal("高度（H）");
            double Width = p.GetVal("宽度（D）");
            double Eccentricity = p.GetVal("偏心量");

            //计算中间值
            double M = Length * Height * Width * Density * Math.Pow(10, -3);
            // Block inertia about its centre uses the two sides across the axis, M·(L²+H²)/12,
            // plus M·e². Sides 10, density 1 and offset 5 give M 1 and J about 41.7.
            double J = M * (Math.Pow(Length, 2) + Math.Pow(Height, 2)) / 12 + M * Math.Pow(Eccentricity, 2);

            //获取计算结果
            datadeli.JL = dataacc.JL + J;
            datadeli.TF = dataacc.TF;
            datadeli.TU = dataacc.TU;
            datadeli.TH = dataacc.TH;
            datadeli.V = dataacc.V;
            datadeli.B=dataacc.B;
            //传出结果
            delivery = datadeli;
            p.SetVal("质量", M);
            p.SetVal("惯量", J);
        }
    }
}
