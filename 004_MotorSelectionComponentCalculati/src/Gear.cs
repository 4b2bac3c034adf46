/*
 * Reflects the downstream rotating load through a gear pair to the input side. With ratio r =
 * input diameter / load diameter, inertia scales by r², running torques by r/Rm, holding torque by
 * r·Rm and speed by 1/r. Both gears' own masses and inertias are added and stored on the part.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class Gear : IDataProcess
    {
        //变速装置
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            RotatingData dataacc = (RotatingData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double GearDensity = p.GetVal("齿轮密度");
            double GearInThickness = p.GetVal("输入侧齿轮厚度");
            double GearInDiameter = p.GetVal("输入侧齿轮直径");
            double GearOutThickness = p.GetVal("负载侧齿轮厚度");
            double GearOutDiameter = p.GetVal("负载侧齿轮直径");
            double Rm = p.GetVal("传输效率");
            double kg = p.GetVal("反向间隙系数");

            //计算中间值
            double GIN = Math.PI * Math.Pow(GearInDiameter, 2) * GearInThickness * GearDensity * Math.Pow(10, -3) / 4;
            double GOUT = Math.PI * Math.Pow(GearOutDiameter, 2) * GearOutThickness * GearDensity * Math.Pow(10, -3) / 4;
            double JIN = GIN * Math.Pow(GearInDiameter, 2) / 8;
            // The load-side gear's inertia is already multiplied by r² here, so it is not scaled
            // again below.
            double JOUT = GOUT * Math.Pow(GearOutDiameter, 2) / 8 * Math.Pow(GearInDiameter / GearOutDiameter, 2);

            //获取计算结果
            datadeli.JL = dataacc.JL * Math.Pow(GearInDiameter / GearOutDiameter, 2) + JIN + JOUT;
            // For example, diameters 20 and 60 with Rm 0.9 turn TF 9 into 3.33, and V 100 below
            // becomes 300.
            datadeli.TF = dataacc.TF * (GearInDiameter / (GearOutDiameter * Rm));
            datadeli.TU = dataacc.TU * (GearInDiameter / (GearOutDiameter * Rm));
            datadeli.TH = dataacc.TH * (GearInDiameter * Rm / GearOutDiameter);
            datadeli.V = dataacc.V * (GearOutDiameter / GearInDiameter);
            // Uses the incoming load-side V, before the ratio is applied.
            datadeli.B = kg / dataacc.V + dataacc.B;
            //传出结果
            delivery = datadeli;
            p.SetVal("输入侧齿轮质量", GIN);
            p.SetVal("输入侧齿轮惯量", JIN);
            p.SetVal("负载侧齿轮质量", GOUT);
            p.SetVal("负载侧齿轮惯量", JOUT);
        }
    }
}
