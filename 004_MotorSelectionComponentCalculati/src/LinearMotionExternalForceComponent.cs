/*
 * Passes LinearMotionData through unchanged except that the part's "外力" value is added to both U
 * and H; the result is a new object, so the caller's input instance is left as it was.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 直线运动外力计算部件类
    /// </summary>
    [Serializable]
    class LinearMotionExternalForceComponent : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            LinearMotionData output = new LinearMotionData();

            //计算
            
            //获取该部件的外部作用力
            double F = p.GetVal("外力");

            output.WA = input.WA;
            output.WJ = input.WJ;
            // The same F goes into U and H, so U=2, H=3 and a stored force of 5 give U=7 and H=8.
            output.U = input.U + F;
            output.H = input.H+F;
            output.F = input.F;
            output.V = input.V;
            output.A = input.A;
            output.B = input.B;

            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
