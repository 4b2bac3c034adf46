/*
 * Holds the flat list of servo parameter items and answers lookups by serial number. An exact
 * serial is returned as stored. A serial that only partly matches gets a newly built item: either
 * a bit field or one word cut out of a stored item, or several stored bit or word items merged
 * into one. ContainsParamName guards that partial path, and FindRelatedSN follows the same path as
 * FindParam but returns serials instead of items. ReadAllParaXml replaces the whole list, so
 * lookups only see items after it runs; AddRange appends without clearing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Linq;

namespace Utility.ServoDataStructure
{
    public class AllParameter
    {
        public string Name { get; set; }
        public string FileVersion { get; set; }
        /// <summary>
        /// Both counts run FindAll on every access and count only items whose Hide is false, so
        /// hidden items never add to either total.
        /// </summary>
        public int NormalCount
        {
            get { return _paras.FindAll(p => !p.Hide).Count; }
        }
        public int ParamCount
        {
            get { return _paras.FindAll(p => !p.Hide).Count; }
        }

        /// <summary>
        /// Exact serial wins at once. Otherwise the loop below either splits one stored item or
        /// gathers several to combine. Index 5 is the character right after a five-character serial
        /// such as P0-24, where a '.' marks a bit field and a '～' marks a double word.
        /// </summary>
        public RealParaItem FindParam(string serialNumber)
        {
            foreach (RealParaItem item in _paras)
            {
                if (item.SerialNumber == serialNumber)
                    return item;
            }
            // Rejects serials with no partial relative, so the index-5 checks below only run when
            // some containing pair with a separator exists.
            if(!ContainsParamName(serialNumber))
                throw new Exception(Lang.Tr("找不到参数：") + serialNumber);

            List<RealParaItem> relatedParam = new List<RealParaItem>();
            foreach (RealParaItem realParaItem in _paras)
            {
                // The requested serial is a part of one stored item: either a bit field of a
                // stored word (requested P0-24.1, stored P0-24) or one word of a stored double
                // word. A match here returns even if related items were already gathered earlier
                // in the loop.
                if ((serialNumber.Contains(realParaItem.SerialNumber) && serialNumber[5] == '.')
                    || (realParaItem.SerialNumber.Contains(serialNumber) && realParaItem.SerialNumber[5] == '～'))
                    return SplitParaItem(realParaItem, serialNumber);

                // The requested serial spans several stored items: either a word whose bit fields
                // are stored apart, or a double word whose words are stored apart. Hidden items
                // are kept here, unlike in FindRelatedSN.
                if ((realParaItem.SerialNumber.Contains(serialNumber) && realParaItem.SerialNumber[5] == '.')
                    || (serialNumber.Contains(realParaItem.SerialNumber) && serialNumber[5] == '～'))
                    relatedParam.Add(realParaItem);
            }
            // Items are passed in list order, which CombineBitValue and CombineWordValue depend on
            // for shift position and low/high word.
            if (relatedParam.Count != 0)
                return CombineParaItem(relatedParam, serialNumber);

            throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
        }

        /// <summary>
        /// Returns a one-element list for an exact or split match. For the combine case it returns
        /// every related serial, but hidden ones are left out, so the list can be shorter than the
        /// items FindParam would merge.
        /// </summary>
        public List<String> FindRelatedSN(string serialNumber)
        {
            List<string> sns = new List<string>();
            foreach (RealParaItem item in _paras)
            {
                if (item.SerialNumber == serialNumber)
                {
                    sns.Add(item.SerialNumber);
                    return sns;
                }
            }

            if (!ContainsParamName(serialNumber))
                throw new Exception(Lang.Tr("找不到参数：") + serialNumber);

            foreach (RealParaItem realParaItem in _paras)
            {
                if ((serialNumber.Contains(realParaItem.SerialNumber) && serialNumber[5] == '.') ||
                    (realParaItem.SerialNumber.Contains(serialNumber) && realParaItem.SerialNumber[5] == '～'))
                {
                    sns.Add(realParaItem.SerialNumber);
                    return sns;
                }


                if ((realParaItem.SerialNumber.Contains(serialNumber) && realParaItem.SerialNumber[5] == '.')
                    || (serialNumber.Contains(realParaItem.SerialNumber) && serialNumber[5] == '～'))
                {
                    // When all related items are hidden, sns stays empty and the method throws
                    // below.
                    if (!realParaItem.Hide)
                        sns.Add(realParaItem.SerialNumber);
                }
            }

            if (sns.Count != 0)
                return sns;

            throw new Exception(Lang.Tr("找不到参数：") + serialNumber);
        }

        /// <summary>
        /// 判断是否存在给定序列号的参数项名称
        /// </summary>
        /// <param name="serialNumber">参数序列号</param>
        /// <returns></returns>
        public bool ContainsParamName(string serialNumber)
        {
            foreach (RealParaItem p in _paras)
            {
                // An exact match is skipped; this method only reports partial relatives, and
                // FindParam and FindRelatedSN handle exact serials before calling it.
                if (p.SerialNumber != serialNumber)
                {
                    // The longer of the two serials must have a non-digit at index 5. This lets
                    // P0-24 relate to P0-24.1 but not to P0-241.
                    if (p.SerialNumber.Contains(serialNumber) && !Char.IsNumber(p.SerialNumber[5]))
                        return true;
                    if (serialNumber.Contains(p.SerialNumber) && !Char.IsNumber(serialNumber[5]))
                        return true;
                }
            }
            return false;
        }


        public enum ChangeState { RP, None, RST, RPRST };
        /// <summary>
        /// 根据给定的参数拆分得到的参数项目
        /// </summary>
        /// <param name="item"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private static RealParaItem SplitParaItem(RealParaItem item, string serialNumber)
        {
            // Metadata is copied from the source item; only the serial, the value range and the
            // bit position differ in the new item.
            RealParaItem para = new RealParaItem
            {
                SerialNumber = serialNumber,
                ModbusAddress = item.ModbusAddress,
                IsWR = item.IsWR,
                IsHex = item.IsHex,
                IsUnsigned = item.IsUnsigned,
                ChangeState = item.ChangeState,
                Unit = item.Unit,
                Hide = item.Hide
            };
            // Example: P0-24.1 splits to [P0-24, 1]. P0-24.1～3 splits to [P0-24, 1, 3]. A serial
            // with no separator gives one part.
            string[] sp = serialNumber.ToUpper().Split(new char[] { '.', '～' });
            if (serialNumber.Contains("."))             //是位参数
            {
                // The start and end digits are nibble indexes counted from the right. A single
                // index takes one nibble.
                para.DefaultValue = SplitToBitValue(item.DefaultValue.ToString(), int.Parse(sp[1]),
                    sp.Length > 2 ? int.Parse(sp[2]) : int.Parse(sp[1]));
                para.Min = SplitToBitValue(item.Min.ToString(), int.Parse(sp[1]),
                    sp.Length > 2 ? int.Parse(sp[2]) : int.Parse(sp[1]));
                para.Max = SplitToBitValue(item.Max.ToString(), int.Parse(sp[1]),
                    sp.Length > 2 ? int.Parse(sp[2]) : int.Parse(sp[1]));
            }
            else                             //是字参数
            {
                string[] itemParts = item.SerialNumber.ToUpper().Split(new char[] { '.', '～' });
                // Picks the low word (index 0) when the requested serial equals the first part of
                // the stored double-word serial, and the high word otherwise.
                para.DefaultValue = SplitToWordValue(item.DefaultValue, item.IsHex, para.SerialNumber == itemParts[0] ? 0 : 1);
                para.Min = SplitToWordValue(item.Min, item.IsHex, para.SerialNumber == itemParts[0] ? 0 : 1);
                para.Max = SplitToWordValue(item.Max, item.IsHex, para.SerialNumber == itemParts[0] ? 0 : 1);
            }

            if (sp.Length > 1)
            {
                // Positions are in bits, 4 per nibble index. Example: P0-24.2 gives StartBit 8 and
                // BitLength 4. P0-24.1～3 gives StartBit 4 and BitLength 12. When the second part
                // is not shorter than the first, the range is StartBit 0 and BitLength 32.
                para.StartBit = sp.Length == 3 ? Convert.ToInt32(sp[1]) * 4 :
                    (sp[1].Length < sp[0].Length ? Convert.ToInt32(sp[1]) * 4 : 0);
                para.BitLength = sp.Length == 3 ? (Convert.ToInt32(sp[2]) - Convert.ToInt32(sp[1]) + 1) * 4 :
                    (sp[1].Length < sp[0].Length ? 4 : 32);
            }
            return para;
        }

        /// <summary>
        /// The value is rendered as at least four hex digits, and the nibbles from startIndex to
        /// endIndex counting from the right are read back as an int. Example: 4660 gives "1234";
        /// start 1 and end 2 take "23", which returns 35.
        /// </summary>
        public static int SplitToBitValue(string value, int startIndex, int endIndex)
        {
            value = int.Parse(value).ToString("X4");
            string val = value.Substring(value.Length - endIndex - 1,
                endIndex - startIndex + 1);
            return Convert.ToInt32(val, 16);
        }

        /// <summary>
        /// Hex parameters split into 16-bit halves. Decimal parameters split at four decimal
        /// digits. Example: 123456 gives 3456 for index 0 and 12 for index 1.
        /// </summary>
        public static int SplitToWordValue(int value, bool isHex, int index)
        {
            return isHex ?
                (index == 0 ? value & 0xFFFF : ((value >> 16) & 0xFFFF)) :
                (index == 0 ? value % 10000 : value / 10000);
        }

        private static RealParaItem CombineParaItem(List<RealParaItem> items, string serialNumber)
        {
            RealParaItem para = new RealParaItem
            {
                SerialNumber = serialNumber,
                ModbusAddress = items[0].ModbusAddress,
                IsWR = items[0].IsWR,
                IsHex = items[0].IsHex,
                IsUnsigned = items[0].IsUnsigned,
                ChangeState = items[0].ChangeState,
                Unit = items[0].Unit,
                Hide = items[0].Hide
            };
            string[] sp = serialNumber.ToUpper().Split(new char[] { '.', '～' });
            // A serial without '～' names a word built from bit fields. Otherwise it names a double
            // word built from two words.
            if (!serialNumber.Contains("～"))
                CombineBitValue(items, para);
            else CombineWordValue(items, para);
            if (sp.Length > 1)
            {
                para.StartBit = sp.Length == 3 ? Convert.ToInt32(sp[1]) * 4 :
                    (sp[1].Length < sp[0].Length ? Convert.ToInt32(sp[1]) * 4 : 0);
                para.BitLength = sp.Length == 3 ? (Convert.ToInt32(sp[2]) - Convert.ToInt32(sp[1]) + 1) * 4 :
                    (sp[1].Length < sp[0].Length ? 4 : 32);
            }
            return para;
        }

        private static void CombineBitValue(List<RealParaItem> items, RealParaItem combinedItem)
        {
            // Each field is ORed in at its own StartBit, so the fields must not overlap.
            items.ForEach(item =>
            {
                combinedItem.DefaultValue = combinedItem.DefaultValue | (item.DefaultValue << item.StartBit);
                combinedItem.Min = combinedItem.Min | (item.Min << item.StartBit);
                combinedItem.Max = combinedItem.Max | (item.Max << item.StartBit);
            });
            // Nibbles above the last item, up to bit 16, get 0xF in Max only. Example: a last item
            // at StartBit 4 with BitLength 4 gives index 8, so nibbles 8 and 12 are set to F.
            int index = items[items.Count - 1].StartBit + items[items.Count - 1].BitLength;
            while (index < 16)
            {
                combinedItem.Max = combinedItem.Max | (0x0F << index);
                index += 4;
            }
        }

        private static void CombineWordValue(List<RealParaItem> items, RealParaItem combinedItem)
        {
            Debug.Assert(items.Count == 2);
            // items[0] is the low word and items[1] the high word, by list order. Hex values join
            // by a 16-bit shift. Decimal values join as high*10000+low, which reverses
            // SplitToWordValue.
            combinedItem.DefaultValue = items[0].IsHex ?
                (items[1].DefaultValue << 16 | items[0].DefaultValue) : (items[1].DefaultValue * 10000 + items[0].DefaultValue);
            combinedItem.Min = items[0].IsHex ?
                (items[1].Min << 16 | items[0].Min) : (items[1].Min * 10000 + items[0].Min);
            combinedItem.Max = items[0].IsHex ?
                (items[1].Max << 16 | items[0].Max) : (items[1].Max * 10000 + items[0].Max);
        }
        /// <summary>
        /// 查找含关键字的第一个参数
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public ServoParaVal FindFirstParam(string serial)
        {
            // Matching is by substring, so the key P0-2 also matches P0-20. The first such item in
            // list order is returned, with value 0.
            int index = _paras.FindIndex(item => item.SerialNumber.Contains(serial));
            if (index == -1) throw new Exception(Lang.Tr("找不到参数：") + serial);
            return new ServoParaVal(_paras[index].SerialNumber, 0);
        }

        /// <summary>
        /// 查找含关键字的第一个参数序列号
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public String FindFirstSerial(string serial)
        {
            int index = _paras.FindIndex(item => item.SerialNumber.Contains(serial));
            // Unlike FindFirstParam, a miss returns an empty string instead of throwing.
            return index == -1 ? String.Empty : _paras[index].SerialNumber;
        }

        /// <summary>
        /// 找出是否有参数
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool IsExist(string serialNumber)
        {
            return (_paras.Exists(p => p.SerialNumber == serialNumber));
        }


        /// <summary>
        /// 获取当前组下参数列表
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public List<String> GetParameterList(string serialNumber)
        {
            // Either serial may contain the other, so a group prefix or a full bit-field serial
            // both match.
            List<RealParaItem> paras = _paras.FindAll(item => (item.SerialNumber.Contains(serialNumber) ||
                serialNumber.Contains(item.SerialNumber)) && !item.Hide);
            return paras.Count == 0 ? new List<String>() : paras.ConvertAll(name => name.SerialNumber);
        }

        /// <summary>
        /// 根据参数序列号获取参数值列表
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public List<ServoParaVal> GetServoParaVal(int startIndex, int length, string str)
        {
            List<ServoParaVal> sequence = new List<ServoParaVal>();
            // Every item's serial must be at least startIndex+length long, or Substring throws
            // ArgumentOutOfRangeException. Hidden items are skipped.
            _paras.FindAll(item => item.SerialNumber.Substring(startIndex, length) == str && !item.Hide).
                ForEach(name => sequence.Add(new ServoParaVal(name.SerialNumber, 0)));
            return sequence;
        }

        /// <summary>
        /// 根据参数序列号找到对应的所有参数项序列号
        /// </summary>
        /// <param name="serialHead"></param>
        /// <returns></returns>
        public List<String> SerNumber(string serialHead)
        {
            List<RealParaItem> paras = _paras.FindAll(item => item.SerialNumber.Contains(serialHead)
                                                              && !item.Hide);
            return paras.Count == 0 ? new List<String>() : paras.ConvertAll(name => name.SerialNumber);
        }

        /// <summary>
        /// 根据加减速模式找到对应的所有参数项序列号
        /// </summary>
        /// <param name="fitMode"></param>
        /// <returns></returns>
        public List<String> SerNumber(int fitMode)
        {
            // Selects items whose FitMode collection holds the given mode. Hidden items are left
            // out.
            List<RealParaItem> paras = _paras.FindAll(item => item.FitMode.Contains(fitMode)
                                                              && !item.Hide);
            return paras.Count == 0 ? new List<String>() : paras.ConvertAll(name => name.SerialNumber);
        }

        /// <summary>
        /// 获取P5参数组20~69中的参数
        /// </summary>
        /// <returns></returns>
        public List<RealParaItem> GetTerminalSetParamList()
        {
            List<RealParaItem> list = new List<RealParaItem>();
            // Builds the keys P5-20 to P5-69, at most 50 of them. A key with no visible item at
            // StartBit 0 is skipped, so the result can be shorter.
            for (int i = 20; i < 70; i++)
            {
                string serialNumber = string.Format("P5-{0:D2}", i);
                int index = _paras.FindIndex(p => p.SerialNumber.Contains(serialNumber) 
                    && !p.Hide && p.StartBit == 0);
                if (index == -1)
                {
                    continue;
                }
                list.Add(_paras[index]);
            }
            return list;
        }

        #region 文件读取或写入
        /// <summary>
        /// 读取所有参数文件
        /// </summary>
        /// <param name="fileName"></param>
        public void ReadAllParaXml(string fileName)
        {
            // Clearing first makes each read replace the list instead of adding to it.
            _paras.Clear();
            AllXmlParameter xml = new AllXmlParameter();
            xml.ReadAllParaXml(fileName);
            Name = xml.Name;
            FileVersion = xml.FileVersion;

            // For the named multi-axis models, the serial numbers listed in fitModeOneSerials are
            // forced to fit mode 1. All other items keep the mode the XML gives them.
            Func<string, int, int> fitModeOf = (serial, axisFitMode) =>
            {
                    // The closure reads Name when it runs, so it sees the value set above. Because
                    // Exists uses Contains, bit-field serials such as P0-24.1 are forced as well.
                    if ((Name.Contains("DM5F") || Name.Contains("DM5K") || Name.Contains("DM5C")
                    || Name.Contains("DM6C_S")) && fitModeOneSerials.Exists(serial.Contains))
                    return 1;
                else return axisFitMode;
            };
            // The alarm list is rebuilt on each read: U1-00, U1-01, then U1-16 to U1-53, 40
            // serials in total.
            _alarmList = new List<string> { "U1-00", "U1-01" };
            for (int i = 16; i < 54; i++)
            {
                _alarmList.Add($"U1-{i:D2}");
            }
            // Each XML item is turned into a RealParaItem, with the fit-mode rule and alarm list
            // passed in.
            _paras.AddRange(xml.Paras.ConvertAll(item => item.ConvertParam(fitModeOf, _alarmList)));
        }

        private List<string> _alarmList = new List<string>();

        /// <summary>
        /// Shared by all instances and read only by the fit-mode closure in ReadAllParaXml.
        /// </summary>
        private static List<string> fitModeOneSerials = new List<string>
        {
            "P0-24", "P0-25", "P0-26", "P0-60", "P0-61",
            "P0-65", "P0-81", "P0-84", "P0-85"
        };

        /// <summary>
        /// 添加参数项
        /// </summary>
        /// <param name="list"></param>
        public void AddRange(List<RealParaItem> list)
        {
            // Appends as given, with no duplicate check. FindParam returns the first exact match
            // in list order.
            _paras.AddRange(list);
        }

        private List<RealParaItem> _paras = new List<RealParaItem>();
        #endregion
    }
}
