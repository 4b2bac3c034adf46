/*
 * Adds a rotating indexing table and its workpieces to the incoming RotatingData. Inertia and
 * friction torque grow, while TU, TH, speed and B pass through, and the table's mass and inertia
 * are stored on the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class IndexingIndexingTable : IDataProcess
    {
        //分度工作台
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData dataacc = (RotatingData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double Density = p.GetVal("工作台密度");
            double STDiameter = p.GetVal("工作台外径");
            double STThickness = p.GetVal("工作台厚度");
            double STSDiameter = p.GetVal("工作台支持部直径");
            double u = p.GetVal("摩擦系数");
            double WDiameter = p.GetVal("工件外径");
            double WM = p.GetVal("工件质量");
            double Eccentricity = p.GetVal("工件位置偏心量");
            double WN = p.GetVal("工件个数");

            //计算中间值
            double MST = Math.PI * Math.Pow(STDiameter, 2) * STThickness * Density * Math.Pow(10, -3) / 4;
            double JST = MST * Math.Pow(STDiameter, 2) / 8;

            //获取计算结果
            datadeli.JL = dataacc.JL + JST + WN * WM * Math.Pow(WDiameter, 2) / 8 + WN * WM * Math.Pow(Eccentricity, 2);
            // Friction acts at the support radius on the table plus all workpieces, so the load
            // mass is MST + WN·WM.
            datadeli.TF = dataacc.TF + u * (MST + WN * WM) * DataInteraction.G * STSDiameter * Math.Pow(10, -2) / 2;
            datadeli.TU = dataacc.TU;
            datadeli.TH = dataacc.TH;
            datadeli.V = dataacc.V;
            datadeli.B = dataacc.B;
            //传出结果
            delivery = datadeli;
            p.SetVal("工作台质量", MST);
            p.SetVal("工作台惯量", JST);
        }
    }
}
