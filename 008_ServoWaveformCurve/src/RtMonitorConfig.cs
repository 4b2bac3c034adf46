/*
 * Holds monitoring settings in static fields, so they outlive the window. The four-entry defaults
 * match the four channels P8-00 to P8-03.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ServoWaveformCurve
{
    /// <summary>
    /// 实时监控界面的设置，关闭窗口后保留，重新打开时还原
    /// </summary>
    public static class RtMonitorConfig
    {
        public static List<short> RtSampleChannel = new List<short>();
        /// <summary>
        /// One colour per channel, by index.
        /// </summary>
        public static List<Color> ChannelColor = new List<Color> { Color.Red, Color.Blue, Color.Green, Color.DarkOrange };
        public static List<bool> ChannelVisible = new List<bool>();
        public static List<int> ChannelDisplayAxis = new List<int>();
        public static List<int> ChannelStationNo = new List<int> { 0, 0, 0, 0 };
        public static List<string> ChannelConfigName = new List<string> { "", "", "", "" };
        /// <summary>
        /// Total points per second over all channels, and total samples. Sample_TimesAndIntervals
        /// turns these into the frame interval and ring depth.
        /// </summary>
        public static int SampFreq = 200;
        public static int SampTimes = 1000;
    }
}
