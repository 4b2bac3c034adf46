/*
 * Holds one Bode-plot data set: the axis number, labels and colours for four curves, the sampled
 * channels, reference data, the sampled value lists and their frequencies.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 伯德图数据，包括4组数据点，
    /// </summary>
    public class SampData
    {
        /// <summary>
        /// 在机械特性采样中，用来记录与轴相关的数据
        /// </summary>
        public int AxisNum;
        /// <summary>
        /// Checks only the outer list, so one or more empty inner lists still count as data.
        /// </summary>
        public bool IsDataEmpty()
        {
            return this.DataSampled.Count == 0;
        }

        /// <summary>
        /// 数据采样中的构成曲线的4条线的颜色
        /// </summary>
        public readonly string[] Colors = { "Blue", "Blue", "Blue", "Blue" };

        /// <summary>
        /// 构成曲线的名字
        /// </summary>
        public string[] Names = { "", "", "Gain |[db]", "Phase|[deg]" };

        /// <summary>
        /// 采集的数据的采集数量写入到了SampleChannal中
        /// </summary>
        public List<short> SampleChannel = new List<short>();

        public List<double> Dada_Refer1 = new List<double>();

        public List<double> Dada_Refer2 = new List<double>();
        
        /// <summary>
        /// 保存与采集频率有关的数据
        /// </summary>
        public List<List<double>> DataSampled = new List<List<double>>();

        
        /// <summary>
        /// 采集的频率段
        /// </summary>
        public List<double> Frequence = new List<double>();
    }
}
