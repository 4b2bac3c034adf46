/*
 * Stateless numeric helper for curve data.
 */
using System.Collections.Generic;

namespace ServoWaveformCurve.Definition
{
    public static class DataAlgorithm
    {
        /// <summary>
        /// 一阶差分乘以系数k，结果比输入少一个点
        /// </summary>
        public static List<double> First_Order_Difference(List<double> data, double k)
        {
            // Each output is k times the step from the previous point. For example, [1, 3, 6] with
            // k = 2 gives [4, 6]. Empty or single-point input returns an empty list.
            List<double> result = new List<double>();
            for (int i = 1; i < data.Count; i++)
            {
                result.Add((data[i] - data[i - 1]) * k);
            }
            return result;
        }
    }
}
