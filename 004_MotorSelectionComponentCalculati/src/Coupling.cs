/*
 * Adds a hollow cylindrical coupling to a rotating chain. Its inertia is summed into JL while
 * torques, speed and B pass through unchanged, and its mass and inertia are written to the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class Coupling : IDataProcess
    {
        //联轴器
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData dataacc = (RotatingData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double Density = p.GetVal("密度");
            double Length = p.GetVal("长度");
            double Dot = p.GetVal("外径");
            double Din = p.GetVal("内径");

            //计算中间值
            double MC = Math.PI * (Math.Pow(Dot, 2) / 4 - Math.Pow(Din, 2) / 4) * Length * Density * Math.Pow(10, -3);
            double JC = Math.PI * (Math.Pow(Dot, 2) / 4 - Math.Pow(Din, 2) / 4) * Length * Density * ((Math.Pow(Dot, 2) + Math.Pow(Din, 2)) / 8) * Math.Pow(10, -3);

            //获取计算结果
            datadeli.JL = dataacc.JL + JC;
            datadeli.TF = dataacc.TF;
            datadeli.TU = dataacc.TU;
            datadeli.TH = dataacc.TH;
            datadeli.V = dataacc.V;
            datadeli.B = dataacc.B;
            //传出结果
            delivery = datadeli;
            p.SetVal("联轴器质量", MC);
            p.SetVal("联轴器惯量", JC);
        }
    }
}
