/*
 * Describes a connected servo by series code, serial-type code, type string and firmware string.
 * Answers model and firmware checks against the ServoModel and SerialType enums. Firmware strings
 * are compared as hex numbers in most checks and as ordinal strings in Check2. IsSameModel decides
 * whether two devices match and, as a side effect, sets isDS5CWithDS5C1.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class DeviceInfo
    {
        /// <summary>
        /// 自由定义伺服类型为String
        /// </summary>
        public string Servotype;
        /// <summary>
        /// 预定义的伺服型号
        /// </summary>
        public int ServoModelVal;
        /// <summary>
        /// 系列号
        /// </summary>
        public int Servoseries;
        public int SerialNo;
        /// <summary>
        /// 伺服厂商固件桢定义内容
        /// </summary>
        public string Firmversion;
        /// <summary>
        /// 出厂日期
        /// </summary>
        public string Hardversion;
        /// <summary>
        /// 电机运行总时间
        /// </summary>
        public string Runtime;
        /// <summary>
        /// 电机运行动作时间
        /// </summary>
        public string CurrentRunningTime;
        /// <summary>
        /// 供电频率
        /// </summary>
        public string Powfrequency;
        /// <summary>
        /// 固有频率
        /// </summary>
        public int NaturalFrequency;
        /// <summary>
        /// 总线轴数
        /// </summary>
        public int ZJNum;
        /// <summary>
        /// 电机出厂信息
        /// </summary>
        public Dictionary<byte, MotorBasicInfo> MotorBasicInfos;
        /// <summary>
        /// Written by IsSameModel through IsSameSerialType's out parameter, so it reflects the last
        /// comparison made.
        /// </summary>
        public bool isDS5CWithDS5C1;

        /// <summary>
        /// 新老版本比较
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static int Compare(string A, string B)
        {
            // Both strings are parsed as hex, so "3A00" compared with "3800" returns 1. A string
            // that is not hex throws FormatException.
            int a = Convert.ToInt32(A, 16);
            int b = Convert.ToInt32(B, 16);
            if (a == b)
                return 0;
            if (a > b)
                return 1;
            return -1;
        }

        public bool IsDS5C
        {
            get { return Servoseries == (int)ServoModel.DS5C && SerialNo == (int)SerialType.Normal; }
        }

        public bool IsDM5C
        {
            get { return Servoseries == (int)ServoModel.DM5C && SerialNo == (int)SerialType.OneForNAxis; }
        }
        public bool IsDM6C_S
        {
            get { return Servoseries == (int)ServoModel.DM6C_S && SerialNo == (int)SerialType.OneForNAxis; }
        }

        /// <summary>
        /// Checks the series and serial type only. The instance overload below also requires
        /// firmware above 0x3802 for DS5L1S.
        /// </summary>
        public static bool AddUp(int servoseries, int serialType)
        {
            return ((servoseries == (int)ServoModel.DS5L2 || servoseries == (int)ServoModel.DS5L1S) && serialType == (int)SerialType.Normal);
        }
        public bool AddUp()
        {

            return (Servoseries == (int)ServoModel.DS5L2 && SerialNo == (int)SerialType.Normal)
                || (Servoseries == (int)ServoModel.DS5L1S && Convert.ToInt16(Firmversion, 16) > Convert.ToInt16("3802", 16)
                && SerialNo == (int)SerialType.Normal);
        }

        public bool IsDS5L2
        {
            get { return (Servoseries == (int)ServoModel.DS5L2) && (SerialNo == (int)SerialType.Normal); }
        }

        public bool IsDS5K2
        {
            get { return (Servoseries == (int)ServoModel.DS5K2) && SerialNo == (int)SerialType.Normal; }
        }

        public bool IsDS5C2
        {
            get { return (Servoseries == (int)ServoModel.DS5C2) && (SerialNo == (int)SerialType.Normal); }
        }

        public bool IsDS5C2_FS
        {
            get { return Servoseries == (int)ServoModel.DS5C2_FS && (SerialNo == (int)SerialType.Normal); }
        }

        /// <summary>
        /// All but one of these require the Normal serial type; IsDM6C_S requires OneForNAxis. The
        /// static overload below checks the series code only.
        /// </summary>
        public bool IsDS5C2OfTheSameKind
        {
            get { return (IsDS5C2 || IsDS5C5 || IsDS5K2 || IsDM6C_S) || IsDS5C2_FS; }
        }

        public static bool IsDS5C2ofTheSameKind(int servoseries)
        {
            switch (servoseries)
            {
                case (int)ServoModel.DS5C2:
                case (int)ServoModel.DS5C5:
                case (int)ServoModel.DS5K2:
                case (int)ServoModel.DM6C_S:
                case (int)ServoModel.DS5C2_FS:
                    return true;
            }
            return false;
        }

        public bool IsDS5C5
        {
            get { return (Servoseries == (int)ServoModel.DS5C5) && (SerialNo == (int)SerialType.Normal); }
        }

        public bool IsDS5C1_
        {
            get { return (Servoseries == (int)ServoModel.DS5C1_) && (SerialNo == (int)SerialType.Normal); }
        }

        public bool IsProhibitParamsModify
        {
            get
            {
                // DF3E has the same code, 0x01, as DM5F, so this matches any series 0x01 with the
                // LowPressure serial type. The DS5N branch also needs firmware of at least 0x3770.
                return (Servoseries == (int)ServoModel.DF3E && SerialNo == (int)SerialType.LowPressure)
                    || (((Servoseries == (int)ServoModel.DS5N) && SerialNo == (int)SerialType.Normal) &&
                            (Convert.ToInt16(Firmversion, 16) >= Convert.ToInt16("3770", 16)));
            }
        }

        public bool IsShowNewParamStatus
        {
            get
            {
                // The DS5C branch is tested first. DS5C's code is above DS5B, so without this
                // order it would fall into the general branch with its 0x3700 threshold.
                if ((Servoseries == ((int)ServoModel.DS5C) && SerialNo == (int)SerialType.Normal))
                    return (Convert.ToInt16(Firmversion, 16) >= Convert.ToInt16("3670", 16));
                if (Servoseries >= (int)ServoModel.DS5B || SerialNo > (int)SerialType.Normal)
                    return (Convert.ToInt16(Firmversion, 16) >= Convert.ToInt16("3700", 16) ||
                        Firmversion == "3640");
                // Reached only for series below DS5B with the Normal serial type, or below Normal.
                // True when the series is at most DS3E_L and the serial type is exactly Normal.
                return Servoseries <= (int)ServoModel.DS3E_L && SerialNo == (int)SerialType.Normal;
            }
        }
        public bool IsNormalDs5()
        {
            // True for a non-empty type string with a series above DS3E_L (0x1F) or any serial
            // type other than Normal.
            return !String.IsNullOrEmpty(Servotype) && ((Servoseries > (int)ServoModel.DS3E_L) || (SerialNo != (int)SerialType.Normal));
        }
        public bool IsMultiAxisModel()
        {
            return !String.IsNullOrEmpty(Servotype) && SerialNo == (int)SerialType.OneForNAxis;
        }

        public bool Check2()
        {
            // Firmware is compared as an ordinal string, not as hex. Series at or above DS5B, or a
            // serial type above Normal, need at least "3630". Lower series with Normal need at
            // least "3270". An empty Servotype is always false.
            return !String.IsNullOrEmpty(Servotype) && (((Servoseries >= (int)ServoModel.DS5B || SerialNo > (int)SerialType.Normal) &&
                    String.Compare(Firmversion, "3630", StringComparison.Ordinal) >= 0)
                              || (Servoseries < (int)ServoModel.DS5B && SerialNo == (int)SerialType.Normal &&
                                (String.Compare(Firmversion, "3270", StringComparison.Ordinal) >= 0)));
        }

        /// <summary>
        /// 是否兼容比较
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public bool IsSameModel(DeviceInfo deviceInfo)
        {
            //ds5c与ds5c1要同时兼容
            bool ifIsSameType = IsSameSerialType(deviceInfo.Servotype, out isDS5CWithDS5C1);
            // The roles are swapped here: the other device's IsSameSerialNum is given this
            // device's series, so a Servoseries of 0 on the other device matches anything.
            bool ifIsSameNumber = deviceInfo.IsSameSerialNum(Servoseries);
            // A SerialNo of 0 on the other device is treated as matching any serial type, but a 0
            // on this device is not.
            return (ifIsSameType && ifIsSameNumber) && (SerialNo == deviceInfo.SerialNo || deviceInfo.SerialNo == 0);
        }
        /// <summary>
        /// 通讯驱动型号及轴数一绿
        /// </summary>
        /// <param name="lastSerialNum"></param>
        /// <returns></returns>
        public bool IsSameSerialNum(int lastSerialNum)
        {
            // Matches equal codes, a zero series on this device, or either pair DS5L/DS5L1 and
            // DS5C/DS5C1 in any order.
            return lastSerialNum == Servoseries || Servoseries == 0 ||
                    ((lastSerialNum == (int)ServoModel.DS5L1 || lastSerialNum == (int)ServoModel.DS5L) && (Servoseries == (int)ServoModel.DS5L1 || Servoseries == (int)ServoModel.DS5L)) ||
                    ((lastSerialNum == (int)ServoModel.DS5C || lastSerialNum == (int)ServoModel.DS5C1) && (Servoseries == (int)ServoModel.DS5C || Servoseries == (int)ServoModel.DS5C1));
        }
        /// <summary>
        /// 比较一下伺服型号，主要是老的DS5C与DS5C1以及DS5L与DS5L1的兼容
        /// </summary>
        /// <param name="serialtwo"></param>
        /// <param name="isDS5CWithDS5C1">ds5c与ds5c1要同时兼容，设一个中间变量</param>
        /// <returns></returns>
        public bool IsSameSerialType(String serialtwo, out bool isDS5CWithDS5C1)
        {
            string tstr = Servotype;
            string bstr = serialtwo;
            isDS5CWithDS5C1 = false;
            // Two empty types match, and exactly one empty type never matches.
            if (String.IsNullOrEmpty(tstr) && String.IsNullOrEmpty(bstr))
                return true;
            if (String.IsNullOrEmpty(tstr) && !String.IsNullOrEmpty(bstr))
                return false;
            if (!String.IsNullOrEmpty(tstr) && String.IsNullOrEmpty(bstr))
                return false;
            if (Servotype.Contains("DS5L") && serialtwo.Contains("DS5L"))
            {
                tstr = Servotype.Replace("DS5L1", "DS5L");
                bstr = serialtwo.Replace("DS5L1", "DS5L");
            }
            // Example: "DS5C1-A" against "DS5C-A" become "DS5C-A" on both sides, so the method
            // returns true with the flag set. The flag stays false when both or neither contain
            // DS5C1.
            if (Servotype.Contains("DS5C") && serialtwo.Contains("DS5C"))
            {
                tstr = Servotype.Replace("DS5C1", "DS5C");
                bstr = serialtwo.Replace("DS5C1", "DS5C");
                if ((Servotype.Contains("DS5C1") && (!serialtwo.Contains("DS5C1"))) ||
                        ((!Servotype.Contains("DS5C1")) && serialtwo.Contains("DS5C1")))
                {
                    isDS5CWithDS5C1 = true;
                }
            }
            return tstr.Equals(bstr);
        }

        public bool IsDS5CToDS5C1(DeviceInfo deviceInfo)
        {
            // True only for a DS5C against a DS5C1, in either direction, where each side's serial
            // type is Normal or 0.
            return (deviceInfo.Servoseries == (int)ServoModel.DS5C && (deviceInfo.SerialNo == (int)SerialType.Normal || deviceInfo.SerialNo == 0)
                    && Servoseries == (int)ServoModel.DS5C1 && (SerialNo == (int)SerialType.Normal || SerialNo == 0))
                    || (deviceInfo.Servoseries == (int)ServoModel.DS5C1 && (deviceInfo.SerialNo == (int)SerialType.Normal || deviceInfo.SerialNo == 0)
                    && Servoseries == (int)ServoModel.DS5C && (SerialNo == (int)SerialType.Normal || SerialNo == 0));
        }
        /// <summary>
        /// 所有具有热功率的参数，其值由P0-2修改才生效，此时需要刷新
        /// </summary>
        /// <param name="ver1"></param>
        /// <returns></returns>
        public bool IsThermalPowerParas(string ver1)
        {
            // Only the first three characters of each version are read as hex and compared with
            // 0x374. Both strings need at least three characters. Example: "3750" gives 0x375,
            // which is at or above, and "3700" gives 0x370, which is below.
            bool isver1Above374 = Convert.ToInt16(ver1.Substring(0, 3), 16) >= Convert.ToInt16("374", 16);
            bool isver2Above374 = Convert.ToInt16(Firmversion.Substring(0, 3), 16) >= Convert.ToInt16("374", 16);
            bool isSameVersion = isver1Above374 == isver2Above374;
            // True when the two versions fall on opposite sides of 0x374 and the series is at
            // least DS5 or the serial type is above Normal.
            return (Servoseries >= (int)ServoModel.DS5 || SerialNo > (int)SerialType.Normal) && !isSameVersion;
        }

        /// <summary>
        /// Some names share a code: DF3E and DM5F are both 0x01, and DS5 and DS3ZJ are both 0x32.
        /// Comparisons against either name give the same result.
        /// </summary>
        public enum ServoModel
        {
            DS5B = 0x33,
            DS5L = 0x34,
            DS5E = 0x35,
            DS5C = 0x36,
            DS5C1 = 0x3B,
            DS5F = 0x37,
            DS5K = 0x38,
            DS5K1 = 0x3A,
            DS5L1 = 0x39,
            DF3E = 0x01,
            DS5 = 0x32,
            DS3ZJ = 0x32,
            DS3 = 0x1E,
            DS3E_L = 0x1F,
            DM5F = 0x01,
            DM5K = 0x02,
            DM5C = 0x03,
            DM6C_S = 0x05,
            DS5N = 0x3C,
            DS5P = 0x40,
            DS5L2 = 0x3D,
            DS5C2 = 0x3F,
            DS5C1_ = 0x3E,
            DS5C5 = 0x41,
            DS5K2 = 0x42,
            DS5L1S = 0x43,
            DS5C2_FS = 0x44
        }

        public enum SerialType
        {
            Normal = 0x31,
            LowPressure = 0x32,
            OneForNAxis = 0x33
        }

        public enum PUParaNumberAddress
        {
            /// <summary>
            /// Values run one apart from 0x1E01, in declaration order.
            /// </summary>
            P0 = 0x1E01,
            P1 = 0x1E02,
            P2 = 0x1E03,
            P3 = 0x1E04,
            P4 = 0x1E05,
            P5 = 0x1E06,
            P6 = 0x1E07,
            P7 = 0x1E08,
            P8 = 0x1E09,
            P9 = 0x1E0A,
            PA = 0x1E0B,
            PB = 0x1E0C,
            PC = 0x1E0D,
            PD = 0x1E0E,
            PE = 0x1E0F,
            PF = 0x1E10,
            Ux = 0x1E11,
            U0 = 0x1E12,
            U1 = 0x1E13,
            U2 = 0x1E14,
            U3 = 0x1E15,
            U4 = 0x1E16,
            U5 = 0x1E17
        }

        public enum PGroupParameter
        {
            /// <summary>
            /// Each P group is its index times 0x100; for example, PA is 10*0x100 = 0xA00. U0 to U5
            /// continue from 0x1000.
            /// </summary>
            P0 = 0x00,
            P1 = 0x100,
            P2 = 0x200,
            P3 = 0x300,
            P4 = 0x400,
            P5 = 0x500,
            P6 = 0x600,
            P7 = 0x700,
            P8 = 0x800,
            P9 = 0x900,
            PA = 0xA00,
            PB = 0xB00,
            PC = 0xC00,
            PD = 0xD00,
            PE = 0xE00,
            PF = 0xF00,
            U0 = 0x1000,
            U1 = 0x1100,
            U2 = 0x1200,
            U3 = 0x1300,
            U4 = 0x1400,
            U5 = 0x1500
        }
    }
}
