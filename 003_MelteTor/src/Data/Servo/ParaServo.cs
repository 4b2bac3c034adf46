/*
 * Declares a record of eleven unsigned 16-bit words holding firmware type, series, code, system
 * and hardware versions, compatibility limits, two model words and build date, plus device-type
 * codes 0x11 to 0x13 stored as ushort.
 */
using System;

namespace MelteTor.Data.Servo
{
        internal struct DS5ENEWFWINFO
        {
            internal UInt16 FW_Type;
            internal UInt16 Series;
            internal UInt16 FW_Code;
            internal UInt16 SysVersion;
            internal UInt16 HwVersion;
            internal UInt16 HwCompatibleMinVersion;
            internal UInt16 SuitableToolVersion;
            internal UInt16 ModelLow;
            internal UInt16 ModelHigh;
            internal UInt16 BuildYear;
            internal UInt16 BuildMonthDay;
        }

        internal enum DevNewTypeServo : ushort
        {
            Type_DS1L = 0x0011,
            Type_DF5E = 0x0012,
            Type_iMF5N = 0x0013,
        }
}
