/*
 * Static delegate hooks that the host assigns; FFT and MechanicalProConfig call GetDeviceInfo and
 * GetMaxSpeed through them, and an unassigned hook throws NullReferenceException when invoked.
 */
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{
    public class MachPropertiesComm
    {
        public static Utility.Func<byte, string> GetMaxSpeed;
        public static System.Action<string> ShowFilePath;
        public static Utility.Func<string> GetFileName;
        public static System.Action<bool> SetRealTimeMonitorState;
        public static Utility.Action<byte, SampData> SetSampData;
        public static Utility.Func<MechSampData> GetMechSampData;
        public static System.Action<string> OpenFile;
        public static Utility.Func<DeviceInfo> GetDeviceInfo;
    }
}
