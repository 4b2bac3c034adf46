/*
 * Converts RotatingData from the parent into LinearMotionData across a pinion: JL plus the gear
 * inertia is turned into WJ by 4/D², torques are turned back into F, U and H, and speed is scaled
 * by π·D·10/60. WA is replaced by the rack mass rather than added to. Gear mass and inertia are
 * saved on p.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 齿轮（齿条-水平）计算部件类
    /// </summary>
    [Serializable]
    class RackGearLevel : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            LinearMotionData output = new LinearMotionData();
            //计算

            //获取该部件参数
            double gearDensity = p.GetVal("齿轮密度");
            double gearHeight = p.GetVal("齿轮厚度");
            double gearDiameter = p.GetVal("齿轮直径");
            double EfficiencyRate = p.GetVal("传输效率");
            double BackLash = p.GetVal("反向间隙系数");
            double rackMass = p.GetVal("齿条质量");
            //齿轮质量
            double m_G = Math.PI * Math.Pow(gearDiameter, 2) * gearHeight * gearDensity * Math.Pow(10, -3) / 4;
            //齿轮惯性矩
            double I_G = Math.PI * Math.Pow(gearDiameter, 4) * gearHeight * gearDensity * Math.Pow(10, -3) / 32;

            // A gearDiameter of zero makes every division by D or D² infinite or NaN instead of
            // throwing.
            output.WJ = (input.JL+I_G) * 4 / Math.Pow(gearDiameter, 2);
            output.WA = rackMass;
            output.F = input.TF*2 / (EfficiencyRate * DataInteraction.G * gearDiameter * Math.Pow(10, -2));
            output.U = input.TU*2 / (DataInteraction.G * gearDiameter * Math.Pow(10, -2) * EfficiencyRate);
            output.H = input.TH*2 * EfficiencyRate / (DataInteraction.G * gearDiameter * Math.Pow(10, -2));
            output.V = input.V * Math.PI * gearDiameter * 10 / 60;
            // A and B both divide by input.V, and A also folds in the incoming B; a zero V gives
            // infinity or NaN.
            output.A = input.B + BackLash /input.V;
            output.B = BackLash * Math.PI*gearDiameter / (input.V*360);

            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;

            //保存物性
            p.SetVal("齿轮质量", m_G);
            p.SetVal("齿轮惯量", I_G);
         }
    }
}
