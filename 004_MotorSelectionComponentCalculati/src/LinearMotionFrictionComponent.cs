/*
 * Copies the incoming LinearMotionData into a new instance and adds the part's "摩擦力" value to F
 * only, leaving every other field, including U and H, as received.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 直线运动摩擦计算部件类
    /// </summary>
    [Serializable]
    class LinearMotionFrictionComponent : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            LinearMotionData output = new LinearMotionData();

            //计算

            //获取本部件摩擦负载
            double frictionLoad = p.GetVal("摩擦力");

            output.WA = input.WA;
            output.WJ = input.WJ;
            output.U = input.U;
            output.H = input.H;
            // Added as stored, with no clamping or sign handling: F=4 and a stored 1.5 give 5.5.
            output.F = input.F + frictionLoad;
            output.V = input.V;
            output.A = input.A;
            output.B = input.B;

            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
