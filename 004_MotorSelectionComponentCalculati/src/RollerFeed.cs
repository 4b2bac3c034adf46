/*
 * Converts LinearMotionData into RotatingData through a drive roller working against a driven
 * roller. Each roller's mass and disc inertia come from its own diameter, thickness and density;
 * the feed workpiece mass and incoming masses are reflected through the drive diameter, and the
 * workpiece tension is added to U and H before they become TU and TH. No friction coefficient is
 * read, so TF comes from F alone. Roller masses and inertias are stored on p after delivery.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 滚轮型输送计算部件类
    /// </summary>
    [Serializable]
    class RollerFeed : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算
            
            //获取该部件参数
            double driveDensity = p.GetVal("驱动滚轮密度");
            double drivenDensity = p.GetVal("从动滚轮密度");
            double driveHeight = p.GetVal("驱动滚轮厚度");
            double driveDiameter = p.GetVal("驱动滚轮直径");
            double drivenHeight = p.GetVal("从动滚轮厚度");
            double drivenDiameter = p.GetVal("从动滚轮直径");
            double workTension = p.GetVal("工件张力");
            double workMass = p.GetVal("进给工件质量");
            double EfficiencyRate = p.GetVal("传输效率");

            //驱动滚轮质量
            double m_G_Drive = Math.PI * Math.Pow(driveDiameter, 2) * driveHeight * driveDensity * Math.Pow(10, -3) / 4;
            //从动滚轮质量
            double m_G_Driven = Math.PI * Math.Pow(drivenDiameter, 2) * drivenHeight * drivenDensity * Math.Pow(10, -3) / 4;

            //驱动滚轮惯量
            double I_G_Drive= m_G_Drive*Math.Pow(driveDiameter, 2)/8;
            //从动滚轮惯量
            double I_G_Driven = m_G_Driven * Math.Pow(drivenDiameter, 2) / 8;

            // The incoming and workpiece masses are reflected through the drive radius. The driven roller's
            // inertia is scaled by (Dd/Dn)^2 because the two rollers share the surface speed.
            output.JL = (input.WA + workMass + input.WJ) * Math.Pow(driveDiameter, 2) / 4 + 
                I_G_Drive + I_G_Driven*Math.Pow(driveDiameter/drivenDiameter,2);
            output.TF = input.F * DataInteraction.G * driveDiameter * Math.Pow(10, -2) / (2 * EfficiencyRate);
            // Tension enters U and H here, but not F.
            output.TU = (input.U + workTension) * DataInteraction.G * driveDiameter * Math.Pow(10, -2) / (2 * EfficiencyRate);
            output.TH = (input.H + workTension) * DataInteraction.G * driveDiameter * Math.Pow(10, -2) * EfficiencyRate / 2;
            // Speed divides by π·D·10 of the drive roller: V=300 and D=5 give 18000/157.08 ≈
            // 114.6.
            output.V = input.V * 60 / (Math.PI * driveDiameter * 10);
            // B takes the incoming A directly, with no backlash term.
            output.B = input.A;

            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("驱动滑轮重量", m_G_Drive);
            p.SetVal("驱动滑轮惯量", I_G_Drive);
            p.SetVal("从动滑轮重量", m_G_Driven);
            p.SetVal("从动滑轮惯量", I_G_Driven);
        }
    }
}
