/*
 * Holds the program's settings as static fields that every caller shares, loaded from and saved to
 * one INI file at Utility.ConfigIniPath as GB2312 text. Init must run before any field is read,
 * because until then strings are null and numbers are 0. SaveConfigToFile writes back the tool
 * mode and the port, baud rate, IP and station settings. SetToolMode and SetLang instead write one
 * key straight to the file without touching the fields, so their change shows only after the next
 * Init. The Tool value also names the INI section that holds the File path, so each tool mode
 * keeps its own file.
 */
using System;
using System.IO;
using System.Text;

namespace MelteTor.Common
{
    class Appconfig
    {
        /// <summary>
        /// 语言
        /// English Simplified_Chinese Traditional_Chinese Japanese
        /// </summary>
        internal static string Language;

        /// <summary>
        /// 升级工具 Download是下载 Upload是上传
        /// </summary>
        internal static string Tool;

        /// <summary>
        /// log是否记录的标记 0：不记录 1：记录
        /// </summary>
        internal static int LogMode;

        /// <summary>
        /// 伺服设备自定义内存排布信息区起始地址
        /// </summary>
        internal static uint ServoDeviceInfoAreaStartAddr;

        /// <summary>
        /// 伺服设备新版自定义内存排布信息区起始地址
        /// </summary>
        internal static uint ServoDeviceNewPlatformInfoAreaStartAddr;

        /// <summary>
        /// 下载文件路径
        /// </summary>
        internal static string File;

        /// <summary>
        /// PLC COM端口
        /// </summary>
        internal static string PLCCOMPort;

        /// <summary>
        /// PLC COM端口波特率
        /// </summary>
        internal static int PLCBaudrate;

        /// <summary>
        /// 伺服 COM端口
        /// </summary>
        internal static string ServoCOMPort;

        /// <summary>
        /// 伺服 COM端口波特率
        /// </summary>
        internal static int ServoBaudrate;

        /// <summary>
        /// 伺服 轴数
        /// </summary>
        internal static int ServoCPUCount;

        /// <summary>
        /// PLC远程IP
        /// </summary>
        internal static string RemoteIP;

        /// <summary>
        /// 本地IP
        /// </summary>
        internal static string LocalIP;

        /// <summary>
        /// PLC下载方式 0：标准 1：离线
        /// </summary>
        internal static int PLC_DownloadMode;

        /// <summary>
        /// 跳过版本检查
        /// </summary>
        internal static bool PLC_NoVerCheck;

        /// <summary>
        /// 下载超时跳过回读
        /// </summary>
        internal static bool PLC_NoReadTimeOut;

        /// <summary>
        /// 项目说明
        /// </summary>
        internal static string PLC_SecDescription;

        /// <summary>
        /// PLCBoot波特率
        /// </summary>
        internal static int PLCBootBaudRate;
        /// <summary>
        /// PLCBoot远程IP
        /// </summary>
        internal static string PLCBootIP;

        /// <summary>
        /// LD COM端口
        /// </summary>
        internal static string LDCOMPort;

        /// <summary>
        /// LD设备 IP
        /// </summary>
        internal static string LDIP;

        /// <summary>
        /// Step COM端口
        /// </summary>
        internal static string SDCOMPort;

        /// <summary>
        /// Step COM端口波特率
        /// </summary>
        internal static int SDBaudrate;

        /// <summary>
        /// FC COM端口（EtherCAT）
        /// </summary>
        internal static string FCCOMPort;

        /// <summary>
        /// FC COM端口波特率
        /// </summary>
        internal static int FCBaudrate;

        /// <summary>
        /// FC COM端口（Can）
        /// </summary>
        internal static string VfdCanOpenComPort;

        /// <summary>
        /// FC COM端口波特率
        /// </summary>
        internal static int VfdCanOpenBaudrate;

        /// <summary> 伺服电机下载端口 </summary>
        internal static string ServoMotorComPort;

        /// <summary> 伺服电机下载端口通讯波特率 </summary>
        internal static int ServoMotorBaudRate;

        /// <summary> 伺服电机下载的设备站号 </summary>
        internal static int ServoMotorStationNo;

        /// <summary> 伺服面板下载端口 </summary>
        internal static string ServoPanelComPort;

        /// <summary> 伺服面板通讯波特率 </summary>
        internal static int ServoPanelBaudRate;

        /// <summary> 第三方变频器下载端口 </summary>
        internal static string VFDComPort;

        /// <summary> 第三方变频器通讯波特率 </summary>
        internal static int VFDBaudRate;

        /// <summary> 伺服一体机下载端口 </summary>
        internal static string AllInOneServoComPort;

        /// <summary> 伺服一体机通讯波特率 </summary>
        internal static int AllInOneServoBaudRate;

        /// <summary> 伺服一体机从站站号 </summary>
        internal static int AllInOneServoStationNo;

        /// <summary> EtherCAT从站网口 </summary>
        internal static string EtherCATSlaveAdapter;
        
        /// <summary>
        /// EtherCAT从站 Station ID
        /// </summary>
        internal static UInt16[] EtherCATSlaveStationId;

        /// <summary>
        /// 初始化各变量
        /// </summary>
        internal static void Init()
        {
            // Each call builds a new reader on the shared path, so calling Init again reloads the
            // fields from whatever the file holds at that moment.
            IniClass ini = new IniClass(Utility.ConfigIniPath, System.Text.Encoding.GetEncoding("gb2312"));

            // String settings are read with an empty-string fallback as the third argument.
            Language = ini.ReadValue("AppConfig", "Language", "");
            Tool = ini.ReadValue("AppConfig", "Tool", "");
            // Only a value of 1 turns on UI logging in Log.WriteUILog; 0, 2 or any other number
            // leaves it off.
            LogMode = ini.ReadIntValue("AppConfig", "LogMode ");
            // The int that is read is cast to uint, so a negative value wraps: -1 becomes
            // 0xFFFFFFFF, while 0x1000 stays 0x1000. The same holds for the new-platform address
            // below.
            ServoDeviceInfoAreaStartAddr = (uint)ini.ReadIntValue("AppConfig", "ServoDeviceInfoAreaStartAddr ");
            ServoDeviceNewPlatformInfoAreaStartAddr = (uint)ini.ReadIntValue("AppConfig", "ServoDeviceNewPlatformInfoAreaStartAddr ");

            // Tool must already be loaded, because its value is the section name. With Tool =
            // Download the path comes from the File key of the [Download] section, and Upload
            // keeps a separate path in [Upload].
            File = ini.ReadValue(Tool, "File", "");

            PLCCOMPort = ini.ReadValue("PLC", "Port", "");
            PLCBaudrate = ini.ReadIntValue("PLC", "Baudrate");

            ServoCOMPort = ini.ReadValue("Servo", "Port", "");
            ServoBaudrate = ini.ReadIntValue("Servo", "Baudrate");
            // After Init, ServoCPUCount is never 0, because a read of 0 is raised to one axis.
            // Other values, negative ones included, pass through unchanged.
            ServoCPUCount = ini.ReadIntValue("Servo", "CPUCount");
            if (ServoCPUCount == 0)
                ServoCPUCount = 1;

            RemoteIP = ini.ReadValue("PLC", "RemoteIP", "");
            LocalIP = ini.ReadValue("PLC", "LocalIP", "");
            // Per the field's note, 0 selects standard download and 1 offline; the number is
            // stored as read with no range check.
            PLC_DownloadMode = ini.ReadIntValue("PLC", "DownloadMode");
            // Only 1 gives true for these two flags; 0, 2 or any other value gives false.
            PLC_NoVerCheck = (ini.ReadIntValue("PLC", "NoVerCheck ") == 1 ? true : false);
            PLC_NoReadTimeOut = (ini.ReadIntValue("PLC", "NoReadTimeOut ") == 1 ? true : false);
            // Read with ReadStrValue, which takes no fallback argument, unlike the ReadValue calls
            // around it.
            PLC_SecDescription = ini.ReadStrValue("PLC", "SecDescription");

            // The PLCBoot settings, like the LogMode, address and flag settings above, are only
            // loaded here; SaveConfigToFile does not write them.
            PLCBootBaudRate = ini.ReadIntValue("PLCBootConfig", "Baudrate ");
            PLCBootIP = ini.ReadValue("PLCBootConfig", "IP ", "");

            LDCOMPort = ini.ReadValue("LD", "Port", "");
            LDIP = ini.ReadValue("LD", "LDIP ", "");

            SDCOMPort = ini.ReadValue("StepDriver", "Port", "");
            SDBaudrate = ini.ReadIntValue("StepDriver", "Baudrate ");

            FCCOMPort = ini.ReadValue("VFDEtherCAT", "Port", "");
            FCBaudrate = ini.ReadIntValue("VFDEtherCAT", "Baudrate ");

            VfdCanOpenComPort = ini.ReadValue("VFDCANopen", "Port", "");
            VfdCanOpenBaudrate = ini.ReadIntValue("VFDCANopen", "Baudrate ");

            ServoMotorComPort = ini.ReadValue("ServoMotor", "Port", "");
            ServoMotorBaudRate = ini.ReadIntValue("ServoMotor", "Baudrate ");
            ServoMotorStationNo = ini.ReadIntValue("ServoMotor", "StationNo ");

            ServoPanelComPort = ini.ReadValue("ServoPanel", "Port", "");
            ServoPanelBaudRate = ini.ReadIntValue("ServoPanel", "Baudrate ");

            VFDComPort = ini.ReadValue("VFD", "Port", "");
            VFDBaudRate = ini.ReadIntValue("VFD", "Baudrate ");

            AllInOneServoComPort = ini.ReadValue("AllInOneServo", "Port", "");
            AllInOneServoBaudRate = ini.ReadIntValue("AllInOneServo", "Baudrate ");
            AllInOneServoStationNo = ini.ReadIntValue("AllInOneServo", "StationNo ");

            EtherCATSlaveAdapter = ini.ReadValue("EtherCATSlave", "Adapter", "");
        }

        /// <summary>
        /// 保存至配置文件
        /// </summary>
        internal static void SaveConfigToFile()
        {
            // Writes Tool first and then File under the section Tool names. If Tool was changed in
            // memory before saving, File is stored under the new tool's section. Language,
            // LogMode, the info-area addresses, the PLC check flags, SecDescription and the
            // PLCBoot settings are not written by this method.
            IniClass ini = new IniClass(Utility.ConfigIniPath, System.Text.Encoding.GetEncoding("gb2312"));

            ini.WriteValue("AppConfig", "Tool", Tool);

            ini.WriteValue("PLC", "Port", PLCCOMPort);
            // Integer settings go through a WriteValue overload that takes an int, so no string
            // conversion happens here.
            ini.WriteValue("PLC", "BaudRate", PLCBaudrate);

            ini.WriteValue("Servo", "Port", ServoCOMPort);
            ini.WriteValue("Servo", "BaudRate", ServoBaudrate);
            ini.WriteValue("Servo", "CPUCount", ServoCPUCount);

            ini.WriteValue("PLC", "RemoteIP", RemoteIP);
            ini.WriteValue("PLC", "LocalIP", LocalIP);
            ini.WriteValue("PLC", "DownloadMode", PLC_DownloadMode);

            // With Tool = Upload this saves the path under [Upload] and leaves the [Download] path
            // as it was.
            ini.WriteValue(Tool, "File", File);

            ini.WriteValue("LD", "Port", LDCOMPort);
            ini.WriteValue("LD", "LDIP", LDIP);

            ini.WriteValue("StepDriver", "Port", SDCOMPort);
            ini.WriteValue("StepDriver", "BaudRate", SDBaudrate);

            ini.WriteValue("VFDEtherCAT", "Port", FCCOMPort);
            ini.WriteValue("VFDEtherCAT", "BaudRate", FCBaudrate);

            ini.WriteValue("VFDCANopen", "Port", VfdCanOpenComPort);
            ini.WriteValue("VFDCANopen", "BaudRate", VfdCanOpenBaudrate);

            ini.WriteValue("ServoMotor", "Port", ServoMotorComPort);
            ini.WriteValue("ServoMotor", "BaudRate", ServoMotorBaudRate);
            ini.WriteValue("ServoMotor", "StationNo", ServoMotorStationNo);

            ini.WriteValue("ServoPanel", "Port", ServoPanelComPort);
            ini.WriteValue("ServoPanel", "BaudRate", ServoPanelBaudRate);

            ini.WriteValue("VFD", "Port", VFDComPort);
            ini.WriteValue("VFD", "BaudRate", VFDBaudRate);

            ini.WriteValue("AllInOneServo", "Port", AllInOneServoComPort);
            ini.WriteValue("AllInOneServo", "BaudRate", AllInOneServoBaudRate);
            ini.WriteValue("AllInOneServo", "StationNo", AllInOneServoStationNo);

            ini.WriteValue("EtherCATSlave", "Adapter", EtherCATSlaveAdapter);
        }

        /// <summary>
        /// Writes the tool mode straight to the file but leaves the Tool field as it is. Tool, and
        /// the File section it selects, change in memory only after Init runs again.
        /// </summary>
        internal static void SetToolMode(string mode)
        {
            IniClass ini = new IniClass(Utility.ConfigIniPath, System.Text.Encoding.GetEncoding("gb2312"));
            ini.WriteValue("AppConfig", "Tool", mode);
        }

        /// <summary>
        /// Like SetToolMode, this updates only the file; the Language field keeps its old value
        /// until the next Init.
        /// </summary>
        internal static void SetLang(string nation)
        {
            IniClass ini = new IniClass(Utility.ConfigIniPath, System.Text.Encoding.GetEncoding("gb2312"));
            ini.WriteValue("AppConfig", "Language", nation);
        }
    }
}
