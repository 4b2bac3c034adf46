/*
 * Adds a disc mounted off the rotation axis to the incoming RotatingData. Its inertia is summed
 * into JL and every other value passes through, then mass and inertia are stored on the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class EccentricCylindricalInertiaLoad : IDataProcess
    {
        //偏心圆柱惯量负载
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData dataacc = (RotatingData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double Density = p.GetVal("密度");
            double Thickness = p.GetVal("厚度");
            double Dot = p.GetVal("外径");
            double Eccentricity = p.GetVal("偏心量");

            //计算中间值
            double M = Math.PI * Math.Pow(Dot, 2) * Thickness * Density * Math.Pow(10, -3)/4;
            // Disc inertia is M·d²/8 plus M·e² for the offset axis. With M 2, d 4 and offset 3
            // this is 4 + 18 = 22.
            double J = (M * Math.Pow(Dot, 2) / 8 + M * Math.Pow(Eccentricity, 2));

            //获取计算结果
            datadeli.JL = dataacc.JL + J;
            datadeli.TF = dataacc.TF;
            datadeli.TU = dataacc.TU;
            datadeli.TH = dataacc.TH;
            datadeli.V = dataacc.V;
            datadeli.B = dataacc.B;
            //传出结果
            delivery = datadeli;
            p.SetVal("质量", M);
            p.SetVal("惯量", J);
        }
    }
}
