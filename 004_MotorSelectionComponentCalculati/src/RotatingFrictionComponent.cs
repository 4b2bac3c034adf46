/*
 * Adds a friction torque, built from the part's "摩擦力" and "作用点距离" values, to TF only, and copies
 * the other RotatingData fields unchanged into the delivered object.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 旋转摩擦计算部件类
    /// </summary>
    [Serializable]
    class RotatingFrictionComponent : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算
            
            //获取本部件摩擦负载
            double frictionLoad = p.GetVal("摩擦力");
            //作用点距离
            double distanceOfActionPoint = p.GetVal("作用点距离");

            output.JL = input.JL;
            // The increment is DataInteraction.G·load·distance·10⁻², so a load of 2 at distance 5
            // adds DataInteraction.G·0.1; TU and TH are untouched.
            output.TF = input.TF + DataInteraction.G * frictionLoad * distanceOfActionPoint * Math.Pow(10, -2);
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

        }
    }
}
