using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 根据不同的通道个数设置监视波形到显示最小和最大频率之间的关系
    /// </summary>
    public class RTMonitorFreq
    {

        /// <summary>
        /// 记录了波特率每个时间之间数据的包数
        /// </summary>
        public List<BaundRate> BaudRates = new List<BaundRate>();

        /// <summary>
        /// 读取定义的频率配置文件
        /// </summary>
        public void Read()
        {
            // A null result throws instead of leaving BaudRates unchanged.
            // BaudRates is replaced, not merged; each BaundRate carries its own Infos list of
            // channel counts and frequency limits.
            BaudRates = Comm.GetRtMonitorFreq("RTSampFreq.xml").BaudRates;
        }
    }

    /// <summary>
    /// 波特率包含的信息，量化了波特率，采样频率和通道之间的关系
    /// </summary>
    public class BaundRate
    {
        /// <summary>
        /// 串口的波特率值
        /// </summary>
        public int BaundRateNum
        { get; set; }
        /// <summary>
        /// 波特率的名称
        /// </summary>
        public string BaundRateStr
        { get; set; }

        /// <summary>
        /// 不同的波特率对应的信息数据结构
        /// </summary>
        public List<Info> Infos = new List<Info>();
    }

    /// <summary>
    /// 不同的波特率对应的通道数，采样频率，最大范围值(不包含最大值，最大范围值指实际可取最大值加1)
    /// </summary>
    public class Info
    {
        /// <summary>
        /// 监视通道数
        /// </summary>
        public int ChannelNum
        { get; set; }
        
        /// <summary>
        /// 对应监视通道数的最小频率
        /// </summary>
        public int FreqMin
        { get; set; }

        /// <summary>
        /// 对应监视通道数的最大频率
        /// </summary>
        public int FreqMax
        { get; set; }
    }
}
