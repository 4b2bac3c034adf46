using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 多级圆柱惯量负载计算部件类
    /// </summary>
    [Serializable]
    class MultiectionCylindricalInertiaLoad : IDataProcess
    {
        /// <summary>
        /// Models a stepped shaft of up to three coaxial solid cylinders. A section with zero
        /// thickness or diameter adds no mass and no inertia.
        /// </summary>
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();

            //计算
            
            //获取本部件物性
            double density = p.GetVal("密度");
            // Each section needs both its thickness and its outer diameter. The sections are
            // summed independently, so their order does not matter.
            double height_First = p.GetVal("第一段厚度");
            double outerDiameter_First = p.GetVal("第一段外径");
            double height_Second = p.GetVal("第二段厚度");
            double outerDiameter_Second = p.GetVal("第二段外径");
            double height_Third = p.GetVal("第三段厚度");
            double outerDiameter_Third = p.GetVal("第三段外径");

            //各段质量
            double m_First = Math.PI * Math.Pow(outerDiameter_First, 2) * height_First * density * Math.Pow(10, -3) / 4;
            // Solid cylinder mass: pi*D^2/4*h*density*1e-3. For example, D=10, h=2 and density 7.9
            // give about 1.241.
            double m_Second = Math.PI * Math.Pow(outerDiameter_Second, 2) * height_Second * density * Math.Pow(10, -3) / 4;
            double m_Third = Math.PI * Math.Pow(outerDiameter_Third, 2) * height_Third * density * Math.Pow(10, -3) / 4;

            //本部件惯量
            double I = m_First * Math.Pow(outerDiameter_First, 2) / 8 +
                m_Second * Math.Pow(outerDiameter_Second, 2) / 8 +
                m_Third * Math.Pow(outerDiameter_Third, 2) / 8;

            // Each section uses the solid-disc inertia m*D^2/8, so the example section gives
            // 1.241*100/8, about 15.5.
            output.JL = input.JL + I;
            output.TF = input.TF;
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存总质量
            p.SetVal("质量", m_First + m_Second + m_Third);
            // Saves the total mass and inertia on the part for display. This happens after
            // delivery is set, so the output does not depend on it.
            p.SetVal("惯量", I);

        }
    }
}
