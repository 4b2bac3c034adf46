/*
 * Carries a sampling setup and its results as event arguments: channel groups with their
 * configuration, colours, selection and station numbers, plus trigger settings and the sampled
 * values. TranToConfig flattens this into a new Config, copying the scalar settings and taking the
 * channel selection from the Config passed in. It pads every channel group to four entries.
 * CheckData reports whether key settings are missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 机械特性采集参数配置的信息结构
    /// </summary>
    public class SampConfigAndData : EventArgs
    {
        /// <summary>
        /// 采样采集参数，是搜集软件和实时采样的定义的结构
        /// </summary>
        public List<List<int>> ChannelConfig = new List<List<int>>();

        /// <summary>
        /// 通道对应曲线的颜色信息
        /// </summary>
        public List<List<String>> ChannelColor = new List<List<String>>();

        /// <summary>
        /// 通道对应的选中状态
        /// </summary>
        public List<List<bool>> ChannelState = new List<List<bool>>();
        public List<VCInfo> VirtualDataList = new List<VCInfo>();
        /// <summary>
        /// 采集的采集版本
        /// </summary>
        public int Ver
        { get; set; }
        /// <summary>
        /// 通过采集模式是进行实时采集还是歌曲采集
        /// </summary>
        public Int32 SampMode
        { get; set; }

        /// <summary>
        /// 采集轴的选择
        /// </summary>
        public int SampAxis
        { get; set; }

        /// <summary>
        /// 采集时得到数据的显示通道定义
        /// </summary>
        public List<List<int>> DisplayAxis = new List<List<int>>();

        /// <summary>
        /// 采集的频率
        /// </summary>
        public String SampFreq
        { get; set; }

        /// <summary>
        /// 采集的次数
        /// </summary>
        public String SampTimes
        { get; set; }

        /// <summary>
        /// 采集与频率与时间有关
        /// </summary>
        public String SampRatio
        { get; set; }
        /// <summary>
        /// 采集通道的配置信息
        /// </summary>
        public List<List<Int16>> StationNo = new List<List<Int16>>();

        /// <summary>
        /// 采集通道的选择，什么也不采，在采集通道上采集
        /// </summary>
        public Int16 TrigChannel
        { get; set; }
        
        /// <summary>
        /// 获取采集的值
        /// </summary>
        public String TrigThreshold
        { get; set; }

        /// <summary>
        /// 采集的条件，获取采集的值是大于还是小于
        /// </summary>
        public Int32 TrigCondition
        { get; set; }

        /// <summary>
        /// 采样的数据
        /// </summary>
        public List<List<double>> SampData = new List<List<double>>();

        /// <summary>
        /// 判断采集的配置数据和结果数据是否为空值
        /// </summary>
        /// <returns></returns>
        public bool CheckData()
        {
            //采集的结果值与采集配置的信息
            if (SampFreq != null/*采集的频率值*/ && SampMode != 0/*采集的模式*/ && SampRatio != null/*采集与频率有关，不能为空值*/ && SampTimes != null/*采集的次数值*/)
                return false;
            // Reached when any of the four settings is unset. The method returns false only when
            // SampFreq, SampRatio and SampTimes are all non-null and SampMode is nonzero, so a
            // fresh instance gives true.
            return true;
        }

        /// <summary>
        /// 将采集的配置信息传到Config中，与硬件匹配互通
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public Config TranToConfig(Config s)
        {
            // s supplies only SamplingChannal and is only read; the result is a new Config.
            var con = new Config
            {
                SamplingFre = SampFreq,
                SamplingNum = SampTimes,
                SamplingMode = SampMode,
                SampleAxis = SampAxis,
                SamplingRatio = SampRatio,
                TriggerChannel = TrigChannel,
                TriggerThreshold = TrigThreshold,
                TriggerCondition = TrigCondition,
                SamplingChannal = s.SamplingChannal
            };
            // Each colour group is appended and then padded up to four with the HTML form of
            // Color.Transparent (T): groups [a,b] and [c,d,e,f] become a, b, T, T, c, d, e, f.
            ChannelColor.ForEach(item =>
            {
                con.ChannelColor.AddRange(item);
                if (item.Count == 4) return;
                // The bound 4 - item.Count stays fixed because item does not grow, so padding
                // stops at exactly four. A group longer than four is copied whole with no padding,
                // which shifts the slots of later groups.
                for (int i = 0; i < 4 - item.Count; i++)
                {
                    con.ChannelColor.Add(ColorTranslator.ToHtml(Color.Transparent));
                }
            });
            ChannelConfig.ForEach(item =>
            {
                // Values are cast to Int16 one by one, and short groups are padded with 0 in the
                // same way as the colours.
                con.ChannelConfig.AddRange(item.ConvertAll(val => (Int16)val));
                if (item.Count == 4) return;
                for (int i = 0; i < 4 - item.Count; i++)
                {
                    con.ChannelConfig.Add(0);
                }
            });
            StationNo.ForEach(item =>
            {
                // Station numbers get the same four-slot padding with 0. When every group has at
                // most four entries, the three flattened lists line up group by group.
                con.ChannelStationNo.AddRange(item);
                if (item.Count == 4) return;
                for (int i = 0; i < 4 - item.Count; i++)
                {
                    con.ChannelStationNo.Add(0);
                }
            });
            return con;
        }
    }

    /// <summary>
    /// 用来描述RealTimeDisplayCtrl页面图层中，与曲线显示相关的属性值：曲线颜色，曲线是否显示，显示在图像的哪个轴等
    /// </summary>
    public class CurveAttribute : EventArgs
    {
        /// <summary>
        /// 指定画出的页面
        /// </summary>
        public int PaneIndex
        { set; get; }

        /// <summary>
        /// 指定显示曲线的序号
        /// </summary>
        public int CurveIndex
        { set; get; }
        /// <summary>
        /// 指定画出的曲线颜色
        /// </summary>
        public Color CurveColor
        { set; get; }
        /// <summary>
        /// 曲线是否显示的标志
        /// </summary>
        public bool ShowState { set; get; }
        /// <summary>
        /// 曲线是显示在第一个轴上还是第二个轴上
        /// </summary>
        public int DisplayIndex { set; get; }
    }
}
