/*
 * Types for chained part calculations. Each IDataProcess takes the previous part's output, updates
 * its Part and passes data on. Part stores doubles by name and reads unset names as 0. There are
 * also rotating and linear motion data records and a gravity constant.
 */
using System;
using System.Collections.Generic;

namespace MotorSelection.Definition.Class
{
    /// <summary>
    /// 部件计算接口：accept为上一部件的传递数据，delivery为本部件传给下一部件的数据
    /// </summary>
    public interface IDataProcess
    {
        void Calculation(object accept, ref Part p, out object delivery);
    }

    /// <summary>
    /// 部件物性，按名称存取，未设置的名称取0
    /// </summary>
    [Serializable]
    public class Part
    {
        private readonly Dictionary<string, double> values = new Dictionary<string, double>();

        public double GetVal(string name)
        {
            double value;
            // TryGetValue sets value to 0 when the name is missing.
            values.TryGetValue(name, out value);
            return value;
        }

        public void SetVal(string name, double value)
        {
            // The indexer adds a new name or overwrites an existing one.
            values[name] = value;
        }
    }

    /// <summary>
    /// 旋转运动类型数据
    /// </summary>
    [Serializable]
    public class RotatingData
    {
        public double JL, TF, TU, TH, V, B;
    }

    /// <summary>
    /// 直线运动类型数据
    /// </summary>
    [Serializable]
    public class LinearMotionData
    {
        public double WA, WJ, U, H, F, V, A, B;
    }

    public static class DataInteraction
    {
        /// <summary>
        /// 重力加速度，m/s²
        /// </summary>
        public const double G = 9.8;
    }
}
