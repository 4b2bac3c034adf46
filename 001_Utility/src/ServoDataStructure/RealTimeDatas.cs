/*
 * Stores monitor captures. RealTimeDatas is one capture with its timing, channel and axis settings
 * and its per-channel sample lists. RealTimeDataSave keeps a list of captures and reads or writes
 * the whole list as one XML file. Saving appends to the in-memory list and rewrites the file, so
 * earlier captures survive only if ReadSampleData loaded them first.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 为了显示在监视对应的波形图，含有波形图信息及波形图显示设置信息，这是针对一个通道的数据结构
    /// </summary>
    public class RealTimeDatas
    {
        /// <summary>
        /// 监视发送的时间点
        /// </summary>
        public decimal sampFreq
        { get; set; }
        
        /// <summary>
        /// 监视进行的次数
        /// </summary>
        public decimal times
        { get; set; }
        /// <summary>
        /// 时
        /// </summary>
        public int hour
        { get; set; }
        /// <summary>
        /// 分
        /// </summary>
        public int min
        { get; set; }
        /// <summary>
        /// 秒
        /// </summary>
        public int sec
        { get; set; }
        /// <summary>
        /// 2014-6-12
        /// </summary>
        public string today
        { get; set; }

        /// <summary>
        /// 监视通道曲线的配置
        /// </summary>
        public List<string> ChannelSet = new List<string>();

        /// <summary>
        /// 监视曲线轴的配置
        /// </summary>
        public List<int> AxisSet = new List<int>();

        /// <summary>
        /// 监视波形的数据，与上面每个List<doubel>队列为一个监视数据的通道对应，其中数据组中每一个数据与ChannelSet下对应的List项对应为一个通道
        /// </summary>
        public List<List<double>> SampData = new List<List<double>>();
    }

    /// <summary>
    /// 将ChannelSet中的信息读入到结构的list类型SampData，将AxisSet中得到的信息写入到结构的List类型AxisSet，将监视的数据保存到文件中，便于后续读取使用，这是监视信息的保存
    /// </summary>
    public class RealTimeDataSave
    {
        /// <summary>
        /// 监视发送的时间条数
        /// </summary>
        public List<RealTimeDatas> saveSampData = new List<RealTimeDatas>();

        /// <summary>
        /// 读取监视信息的文件，将监视数据恢复到List结构的saveSampData中
        /// </summary>
        public void ReadSampleData(string filepath)
        {
            // Passing this makes the serializer target RealTimeDataSave; on any read failure the
            // current list is kept.
            object temp = this;
            if (!XMLFile.Read(ref temp, filepath))
                return;
            RealTimeDataSave loaded = temp as RealTimeDataSave;
            if (loaded == null)
                return;
            // The loaded list replaces the current one rather than extending it.
            saveSampData = loaded.saveSampData;
        }

        /// <summary>
        /// 保存监视信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="filepath"></param>
        public void SaveSampleData(RealTimeDatas data, string filepath)
        {
            //保存新的数据至链表尾部
            saveSampData.Add(data);

            // The file is removed and written again with the full list, so it holds every capture
            // in this instance, not just the new one.
            if (File.Exists(filepath))
                File.Delete(filepath);
            XMLFile.Write(this, filepath);
        }
    }
}
