/*
 * Device types whose settings can be edited, matched by name from the command line, plus a PLC
 * file section descriptor.
 */
namespace MelteTor.Data
{
    /// <summary>
    /// 下载的设备类型
    /// </summary>
    public enum E_ProgressType
    {
        Servo,
        PLC,
        LD,
        StepDriver,
        VFDEtherCAT,
        ServoMotor,
        VFDCANopen,
        ServoPanel,
        VFD,
        AllInOneServo
    }

    /// <summary>
    /// PLC文件的段信息
    /// </summary>
    public class SecInfo_V2
    {
        public uint SecDescript;
    }
}
