/*
 * Computes one solid cylinder's mass and disc inertia from its density, thickness and outer
 * diameter, adds the inertia to the incoming JL, passes the other RotatingData fields through, and
 * saves mass and inertia on p after delivery is set.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 圆柱惯量负载计算部件类
    /// </summary>
    [Serializable]
    class SingleCylindricalInertiaLoad : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();

            //计算
            
            //获取本部件物性
            double density = p.GetVal("密度");
            double height = p.GetVal("厚度");
            double outerDiameter = p.GetVal("外径");

            //本部件质量
            double m = Math.PI * Math.Pow(outerDiameter, 2) * height * density * Math.Pow(10, -3) / 4;
            //本部件惯量
            double I = m * Math.Pow(outerDiameter, 2) / 8;

            // D=10, h=2 and ρ=7.9 give m ≈ 1.241 and I ≈ 1.241·100/8 ≈ 15.51.
            output.JL = input.JL + I;
            output.TF = input.TF;
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存总质量
            p.SetVal("质量", m);
            p.SetVal("惯量", I);
        }
    }
}
