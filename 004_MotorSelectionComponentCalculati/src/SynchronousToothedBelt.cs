/*
 * Reflects RotatingData from the driven pulley back to the drive pulley of a toothed belt. Both
 * pulleys share one density; their disc inertias are computed, with the driven one already scaled
 * by (drive/driven)², and the belt mass is added at the drive radius. Torques scale by the
 * diameter ratio with efficiency, speed by its inverse, and B passes through. Masses and inertias
 * are stored on p, the driven inertia in its scaled form.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 同步齿型带计算部件类
    /// </summary>
    [Serializable]
    class SynchronousToothedBelt : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算
            
            //获取该部件参数
            double beltPulleyDensity = p.GetVal("滑轮密度");
            double driveHeight = p.GetVal("驱动滑轮厚度");
            double driveDiameter = p.GetVal("驱动滑轮直径");
            double drivenHeight = p.GetVal("从动滑轮厚度");
            double drivenDiameter = p.GetVal("从动滑轮直径");
            double EfficiencyRate = p.GetVal("传输效率");
            double beltMass = p.GetVal("传送带质量");
            
            //驱动滑轮质量
            double m_Driving = Math.PI * Math.Pow(driveDiameter, 2) * driveHeight * beltPulleyDensity * Math.Pow(10, -3) / 4;
            //从动滑轮质量
            double m_Driven = Math.PI * Math.Pow(drivenDiameter, 2) * drivenHeight * beltPulleyDensity * Math.Pow(10, -3) / 4;
            //驱动滑轮惯量
            double I_G_Driving = m_Driving * Math.Pow(driveDiameter, 2) / 8;
            //从动滑轮惯量
            double I_G_Driven = m_Driven * Math.Pow(drivenDiameter, 2) / 8 * Math.Pow(driveDiameter / drivenDiameter, 2);

            // With drive 5 and driven 10, an input JL of 40 becomes 40·0.25=10, and then both
            // pulleys and the belt term are added.
            output.JL = input.JL*Math.Pow(driveDiameter/drivenDiameter,2)+I_G_Driving+I_G_Driven +beltMass*Math.Pow(driveDiameter,2)/4;
            output.TF = input.TF *(driveDiameter / (drivenDiameter *EfficiencyRate)) ;
            output.TU = input.TU * (driveDiameter / (drivenDiameter * EfficiencyRate));
            output.TH = input.TH * (driveDiameter * EfficiencyRate / drivenDiameter);
            // V scales by driven/drive, so 100 becomes 200 for the pulleys above.
            output.V = input.V*(drivenDiameter / driveDiameter);
            output.B = input.B;

            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("输入侧齿轮质量", m_Driving);
            p.SetVal("输入侧齿轮惯量", I_G_Driving);
            p.SetVal("负载侧齿轮质量", m_Driven);
            p.SetVal("负载侧齿轮惯量", I_G_Driven);
        }
    }
}
