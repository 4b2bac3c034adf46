/*
 * Converts the linear load of a vertical conveyor belt into RotatingData at the drive pulley. It
 * casts the input to LinearMotionData, reads pulley, belt, table, friction and efficiency values
 * from the part, and returns a new RotatingData that a stage taking RotatingData can accept.
 * Pulley masses and inertias are written back to the part after the result is set.
 */
using System;
using System.Windows.Forms;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    [Serializable]
    class ConveyorBeltVertical : IDataProcess
    {
        //用于垂直方向输送带
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            LinearMotionData dataacc = (LinearMotionData)accept;
            RotatingData datadeli = new RotatingData();
            //获取参数
            double ddSpDe = p.GetVal("驱动滑轮密度");
            double dcSpDe = p.GetVal("从动滑轮密度");
            double CM = p.GetVal("传动带质量");
            double ddSpTh = p.GetVal("驱动滑轮厚度");
            double ddSpD = p.GetVal("驱动滑轮直径");
            double dcSpTh = p.GetVal("从动滑轮厚度");
            double dcSpD = p.GetVal("从动滑轮直径");
            double WT = p.GetVal("工作台质量");
            double u = p.GetVal("摩擦系数");
            double Rm = p.GetVal("传输效率");

            //计算中间值
            double WG = Math.PI * Math.Pow(ddSpD, 2) * ddSpTh * ddSpDe * Math.Pow(10, -3) / 4;
            double WF = Math.PI * Math.Pow(dcSpD, 2) * dcSpTh * dcSpDe * Math.Pow(10, -3) / 4;
            double JG = WG * Math.Pow(ddSpD, 2) / 8;
            double JF = WF * Math.Pow(dcSpD, 2) / 8;

            //获取计算结果
            datadeli.JL = (dataacc.WA + CM + WT + dataacc.WJ) * Math.Pow(ddSpD, 2) / 4 + JG + JF * Math.Pow(ddSpD / dcSpD, 2);
            // Unlike the level belt, friction torque is taken as an absolute value here, and the
            // moving mass is added to U and H.
            datadeli.TF = Math.Abs((dataacc.F + u * (dataacc.WA + WT + CM)) * DataInteraction.G * ddSpD * Math.Pow(10, -2) / (2 * Rm));
            datadeli.TU = (dataacc.U+dataacc.WA+WT) * DataInteraction.G * ddSpD * Math.Pow(10, -2) / (2 * Rm);
            datadeli.TH = (dataacc.H+dataacc.WA+WT)* DataInteraction.G * ddSpD * Math.Pow(10, -2) * Rm / 2;
            datadeli.V = dataacc.V * 60 / (Math.PI * ddSpD * 10);
            datadeli.B = dataacc.A;
            //传出结果
            delivery = datadeli;
            p.SetVal("驱动滑轮重量", WG);
            p.SetVal("驱动滑轮惯量", JG);
            p.SetVal("从动滑轮重量", WF);
            p.SetVal("从动滑轮惯量", JF);
        }
    }
}
