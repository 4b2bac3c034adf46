/*
 * Adds the value stored on the part under "惯量" to JL of the incoming RotatingData and copies TF,
 * TU, TH, V and B unchanged into a new RotatingData returned through delivery; the part is only
 * read, never written.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 惯量直接输入计算部件类
    /// </summary>
    [Serializable]
    class InertiaDirectInput : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;
            //输出
            RotatingData output = new RotatingData();
            //计算
            //获取输入惯量
            double I = p.GetVal("惯量");
            // accept must box a RotatingData: another type throws at the cast, and null throws by
            // the time JL is read.
            output.JL = input.JL + I;
            output.TF = input.TF;
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
