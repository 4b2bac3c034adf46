/*
 * Adds the torque of an external force at a distance to both TU and TH of the incoming
 * RotatingData, passing JL, TF, V and B through into a new object.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 旋转外力计算部件类
    /// </summary>
    [Serializable]
    class RotatingExternalForceComponent : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();
            
            //计算
            
            //获取该部件的外部作用力，作用点距离
            double distanceOfActionPoint= p.GetVal("作用点距离");
            double F = p.GetVal("外力");

            output.JL = input.JL;
            output.TF = input.TF;
            // The added term is DataInteraction.G·F·distance·10⁻²; TU and TH get the same
            // increment, and a zero distance leaves both unchanged.
            output.TU = input.TU + DataInteraction.G * F * distanceOfActionPoint * Math.Pow(10, -2);
            output.TH = input.TH + DataInteraction.G * F * distanceOfActionPoint * Math.Pow(10, -2);
            output.V = input.V;
            output.B = input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
