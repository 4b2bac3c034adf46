/*
 * Static delegate slots that the host application fills in, so this library can call back for
 * device info, sampled data, file names and UI state. Each one must be assigned before the code
 * that calls it runs.
 */
using System.Collections.Generic;
using Utility.ServoDataStructure;

namespace ServoWaveformCurve
{
    public class WaveformCurveComm
    {
        public static System.Action AddChangeRTControlsState;
        public static System.Action<RealTimeDatas> SetRealData;
        public static Utility.Func<string> GetSaveFileName;
        public static Utility.Func<byte, bool> IsTestEnable;
        public static Utility.Func<SampConfigAndData> GetSampData;
        public static System.Action<SampConfigAndData> SetSampData;
        public static System.Action<string> ShowFilePath;
        public static System.Action<List<VCInfo>> SetSampDataVirtualDataList;
        /// <summary>
        /// Read by Sample_TimesAndIntervals for the drive's natural frequency, in drive cycles per
        /// second.
        /// </summary>
        public static Utility.Func<DeviceInfo> GetDeviceInfo;
    }
}
