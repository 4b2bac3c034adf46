/*
 * Describes one servo parameter for display and editing: its serial number, range, display format,
 * bus addresses and change state. ChangeStateColor picks a grid background from the axis mask, the
 * write flag and ChangeState. The two GetValue overloads convert between stored integers and
 * display text in hex, unsigned decimal or signed decimal. IsValueValid checks an edited grid cell
 * against Min and Max in the same format. ModbusAddressToSerialNum turns a 16-bit Modbus address
 * into a serial-number string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 将从xml文件的ItemStruct型的List类型与实际参数的信息结合找到参数信息对应的struct信息，通过这个RealParaItem类把PlcParam里的参数信息与allParameter里的参数通过serialNumber联系起来。
    /// </summary>
    public class RealParaItem
    {
        /// <summary>
        /// 参数对应的序列号
        /// </summary>
        public string SerialNumber
        { get; set; }
        /// <summary>
        /// 参数对应的名字
        /// </summary>
        public string Name
        { get; set; }
        /// <summary>
        /// 参数对应的说明信息
        /// </summary>
        public string Description
        { get; set; }
        /// <summary>
        /// 参数对应的单位
        /// </summary>
        public string Unit
        { get; set; }
        /// <summary>
        /// 设置默认值
        /// </summary>
        public int DefaultValue
        { get; set; }
        /// <summary>
        /// 十六进制显示
        /// </summary>
        public bool IsHex
        { get; set; }

        /// <summary>
        /// 非有符号显示
        /// </summary>
        public bool IsUnsigned
        { get; set; }
        /// <summary>
        /// 设置参数是否为只读
        /// </summary>
        public bool IsWR
        { get; set; }
        /// <summary>
        /// 设置参数范围，下限
        /// </summary>
        public int Min
        { get; set; }
        /// <summary>
        /// 设置参数范围，上限
        /// </summary>
        public int Max
        { get; set; }


        /// <summary>
        /// 参数变化的状态变量
        /// </summary>
        public int ChangeState
        {
            set;
            get;
        }

        /// <summary>
        /// 通过Modbus通信的地址值
        /// </summary>
        public UInt16 ModbusAddress
        {
            get;
            set;
        }

        /// <summary>
        /// CAN地址里的起始位（配置参数用）
        /// </summary>
        public int StartBit
        {
            get;
            set;
        }

        /// <summary>
        /// CAN地址里的bit长度（配置参数用）
        /// </summary>
        public int BitLength
        {
            get;
            set;
        }

        /// <summary>
        /// 参数是否显示的标志位
        /// </summary>
        public bool Hide
        {
            get;
            set;
        }
        
        /// <summary>
        /// 多轴参数查表时所用的中间量
        /// </summary>
        public List<int> FitMode = new List<int>();

        /// <summary>
        /// 多轴参数中的每个参数项的字段
        /// </summary>
        public List<ItemStruct> Items = new List<ItemStruct>();

        /// <summary>
        /// 参数多轴查表的编号
        /// </summary>
        public int AxisFitMode
        { get; set; }
       
        /// <summary>
        /// 单轴参数为通用，多轴参数为独有
        /// </summary>
        public ParameterType Type
        {
            get;
            set;
        }

        /// <summary>
        /// 获取制定背景颜色
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public Color ChangeStateColor(int offset,Func<bool> func)
        {
            //多轴查表判断
            if (AxisFitMode != 0 && !ReadwriteOperation.BitsRead((short)AxisFitMode, offset, 1)) return Color.FromArgb(187,225,215);

            //只读参数
            if (SerialNumber[0] != 'U' && !IsWR) return Color.Silver;

            // Reached only if the axis-mask and read-only checks above did not return; the
            // read-only check requires a non-empty SerialNumber. Colours by ChangeState: 1 white,
            // 0 Moccasin, 2 Thistle or LightPink depending on func, 3 LightPink, anything else
            // white. func is called only for state 2.
            switch (ChangeState)
            {
                case 1:
                    return Color.White;
                case 0:
                    return Color.Moccasin;
                case 2:
                    return func() ? Color.Thistle : Color.LightPink;//fun:ie不为0返回Color.Thistle;为0返回Color.LightPink
                case 3://知道是什么情况该说，应该不会存在3
                    return Color.LightPink;
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// Uses the same ChangeState mapping as the overload above, without the axis-mask and
        /// read-only checks.
        /// </summary>
        public Color ChangeStateColor(Func<bool> func)
        {
            switch (ChangeState)
            {
                case 1:
                    return Color.White;
                case 0:
                    return Color.Moccasin;
                case 2:
                    return func() ? Color.Thistle : Color.LightPink;
                case 3://知道是什么情况该说，应该不会存在3
                    return Color.LightPink;
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// 取值进行转换，传入10进制值，转换为用户界面设定的参数值，如10进制及16进制
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetValue(int value)
        {
            // Hex text uses lowercase digits padded to a minimum width. For value 10, a serial
            // number containing '.' gives "a", a CanOpen parameter gives "0000000a", and others
            // give "000a". Negative values print as eight-digit two's complement, so -1 gives
            // "ffffffff".
            if (IsHex)
            {
                if (SerialNumber.Contains("."))
                    return string.Format("{0:x1}", value);
                else if (Type == ParameterType.CanOpen)
                {
                    return string.Format("{0:x8}", value);
                }
                else
                {
                    return string.Format("{0:x4}", value);
                }
            }
            else if (IsUnsigned)
            {
                // Reinterprets the bits as unsigned, so -1 shows as 4294967295.
                return ((UInt32)value).ToString();
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// 与GetValue(int value)反向操作
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Int32 GetValue(String value)
        {
            // Hex text is read in base 16, so "ffffffff" returns -1 and round-trips with
            // GetValue(int); other text is read as decimal. Malformed text throws rather than
            // returning a default.
            return IsHex ? Convert.ToInt32(value, 16) : Convert.ToInt32(value);
        }

        /// <summary>
        /// 控件输入参数值的验证
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool IsValueValid(DataGridViewCell cell,out string errMsg)
        {
            // Format and range are checked first; on failure the parse helper sets errMsg.
            if (IsHex)
            {
                if (!HexValueParse(cell, out errMsg))
                    return false;
            }
            else
            {
                if (!DecValueParse(cell, out errMsg))
                    return false;
            }

            //这两个参数设置的值不能为10000的倍数，如果我们设置的新值是10000的倍数，我们认为该值超出了范围，出现错误
            if (SerialNumber == "P0-92～P0-93" || SerialNumber == "P0-94～P0-95")
            {
                // Zero counts as a multiple, so 0 is rejected just as 20000 is, while 20001
                // passes. The cell text is read as decimal here whatever IsHex is.
                int temp = Convert.ToInt32(cell.EditedFormattedValue.ToString());
                if (temp % 10000 == 0)
                {
                    errMsg = CellInputValueInvalid();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 解析Decimal参数值的错误信息
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool DecValueParse(DataGridViewCell cell, out string errMsg)
        {
            errMsg = "";
            // Parsing to long lets input beyond the Int32 range be reported as out of range rather
            // than as a format error, e.g. "3000000000" against a Max of 2147483647.
            long val = 0;
            if (!long.TryParse(cell.EditedFormattedValue.ToString(), out val))
            {
                errMsg = CellInputValueError();
                return false;
            }
            int min = Min;
            int max = Max;
            // Both bounds are inclusive: Min and Max themselves pass.
            if (val < min || val > max)
            {
                errMsg = CellInputValueOutRange();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 解析Hex参数值的错误信息
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool HexValueParse(DataGridViewCell cell, out string errMsg)
        {
            errMsg = "";
            long val;
            try
            {
                // Any conversion failure, such as "xyz", is reported as a format error.
                val = Convert.ToInt64(cell.EditedFormattedValue.ToString(), 16);
            }
            catch (Exception)
            {
                errMsg = CellInputValueError();
                return false;
            }
            var min = Min;
            // Max is reinterpreted as unsigned, so a Max of -1 allows entries up to 0xFFFFFFFF
            // (4294967295); Min stays signed.
            var max = Convert.ToInt64((UInt32)Max);
            if (val < min || val > max)
            {
                errMsg = CellInputValueOutRange();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 参数值超出范围时错误信息
        /// </summary>
        /// <returns></returns>
        private string CellInputValueOutRange()
        {
            // Messages go through Lang.Tr so they follow the current language.
            return Lang.Tr("设置值超出范围！！！");
        }
        /// <summary>
        /// 参数值设置错误时信息
        /// </summary>
        /// <returns></returns>
        private string CellInputValueError()
        {
            return Lang.Tr("设置值设置错误！！！");
        }
        /// <summary>
        /// 参数值不能够设置为10000的倍数时错误信息
        /// </summary>
        /// <returns></returns>
        private string CellInputValueInvalid()
        {
            return Lang.Tr("设置值不能够设置为10000的倍数");
        }

        public static string ModbusAddressToSerialNum(UInt16 val)
        {
            // X4 always gives exactly four uppercase hex digits for a UInt16, so str[0], str[1]
            // and the last two characters are always present.
            string str = val.ToString("X4");
            string serialNum = "";
            if (!string.IsNullOrEmpty(str))
            {
                // The first digit picks the prefix: 0 gives P, 1 gives U, 2 gives F, and any other
                // digit gives none.
                switch (str[0])
                {
                    case '0':
                        serialNum += "P";
                        break;
                    case '1':
                        serialNum += "U";
                        break;
                    case '2':
                        serialNum += "F";
                        break;
                    default:
                        break;
                }
                // The second hex digit is copied as is, and the last two digits become a two-digit
                // decimal: 0x1203 gives "U2-03", 0x0A1F gives "PA-31", and 0x3105 gives "1-05".
                serialNum += str[1];
                int addStr = Convert.ToInt32(str.Substring(2, 2), 16);
                serialNum += string.Format("-{0:D2}", addStr);
                return serialNum;
            }
            else
            {
                return str;
            }
        }

    }
}
