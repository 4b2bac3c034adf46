/*
 * Holds serializable records for servo parameter files and XML configuration, and turns XML
 * parameter definitions into runtime items. SaveSevroPgroupData stores device identity plus three
 * flat value lists (normal, user and CanOpen), with each value tagged by its axis. SetGroupVals
 * flattens per-axis dictionaries into those lists and the Get methods regroup them.
 * VersionDifferernceXml follows BasedVer links between firmware versions to gather property
 * changes for one servo series. XMLParaItem.ConvertParam parses a definition's text fields into a
 * RealParaItem, then derives its description, Modbus address, combo choices, bit range and fit
 * modes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// Because the lists are flat, the AxisNum inside each ServoParaVal is the only record of which
    /// axis a value belongs to.
    /// </summary>
    [Serializable]
    public class SaveSevroPgroupData
    {
        /// <summary>
        /// 伺服机型
        /// </summary>
        public string SevroSerial;
        public int ServoSerialNum;
        public int ServoSerialNo;
        public string MotorCode;
        public string MotorType;
        /// <summary>
        /// 固件版本
        /// </summary>
        public string FileVersion;

        public int Ver;
        /// <summary>
        /// 常规参数组
        /// </summary>
        [XmlArrayItem(typeof(ServoParaVal))]
        public List<ServoParaVal> Group = new List<ServoParaVal>();
        /// <summary>
        /// 用户参数组
        /// </summary>
        public List<ServoParaVal> UParaVals = new List<ServoParaVal>();
        /// <summary>
        /// CanOpen 配置参数组
        /// </summary>
        public List<ServoParaVal> CanOpenConfig = new List<ServoParaVal>();




        /// <summary>
        /// Init sets only the identity fields, and SetGroupVals then replaces all three lists, so
        /// nothing from earlier lists survives.
        /// </summary>
        public void Clone(DeviceInfo device, Dictionary<int, List<ServoParaVal>> pDatas, Dictionary<int, List<ServoParaVal>> uDatas,
            Dictionary<int, List<ServoParaVal>> pdoDatas)
        {
            Init(device);
            SetGroupVals(pDatas, uDatas, pdoDatas);
        }
        /// <summary>
        /// Leaves the value lists untouched. Motor codes and models are joined in MotorBasicInfos
        /// enumeration order with a full-width semicolon, so codes A and B give "A；B". With
        /// MotorBasicInfos null, both end up as empty strings.
        /// </summary>
        public void Init(DeviceInfo device)
        {
            SevroSerial = device.Servotype;
            ServoSerialNum = device.Servoseries;
            ServoSerialNo = device.SerialNo;
            MotorCode = "";
            MotorType = "";
            List<string> codes = new List<string>();
            List<string> types = new List<string>();
            if (device.MotorBasicInfos != null)
            {
                foreach (var value in device.MotorBasicInfos.Values)
                {
                    codes.Add(value.Motorcode);
                    types.Add(value.Motormodel);
                }
            }
            MotorCode = string.Join("；", codes.ToArray());
            MotorType = string.Join("；", types.ToArray());
            FileVersion = device.Firmversion;
        }

        /// <summary>
        /// Regroups Group by AxisNum, keeping the same objects rather than copies. Within one axis,
        /// a repeated SerialNumber is skipped, so the first entry wins: [P0-01=5 on axis 0, P0-01=7
        /// on axis 0, P0-01=3 on axis 1] gives {0: [P0-01=5], 1: [P0-01=3]}. Group must not be
        /// null.
        /// </summary>
        public Dictionary<int, List<ServoParaVal>> GetGroupVals()
        {
            Dictionary<int, List<ServoParaVal>> paramList= new Dictionary<int, List<ServoParaVal>>();
            
            for (int i=0;i < Group.Count; i++)
            {
                if (!paramList.ContainsKey(Group[i].AxisNum)) paramList.Add(Group[i].AxisNum, new List<ServoParaVal>());

                if (paramList[Group[i].AxisNum].Exists(o => o.SerialNumber == Group[i].SerialNumber)) continue;
                paramList[Group[i].AxisNum].Add(Group[i]);
            }
            
            return paramList;
        }
        /// <summary>
        /// Same regrouping for UParaVals. A null list gives a dictionary with no axes. An empty
        /// list gives an empty list for each axis found in Group, so callers indexing by those axes
        /// still find a key.
        /// </summary>
        public Dictionary<int, List<ServoParaVal>> GetUGroupVals()
        {
            Dictionary<int, List<ServoParaVal>> paramList = new Dictionary<int, List<ServoParaVal>>();
            if (UParaVals == null) return paramList;
            if (UParaVals.Count == 0)
            {
                for (int i = 0; i < Group.Count; i++)
                {
                    if (paramList.ContainsKey(Group[i].AxisNum)) continue;
                    paramList.Add(Group[i].AxisNum, new List<ServoParaVal>());
                }
            }

            for (int i = 0; i < UParaVals.Count; i++)
            {
                if (!paramList.ContainsKey(UParaVals[i].AxisNum)) paramList.Add(UParaVals[i].AxisNum, new List<ServoParaVal>());

                if (paramList[UParaVals[i].AxisNum].Exists(o => o.SerialNumber == UParaVals[i].SerialNumber)) continue;
                paramList[UParaVals[i].AxisNum].Add(UParaVals[i]);
            }

            return paramList;
        }

        /// <summary>
        /// Mirrors GetUGroupVals for CanOpenConfig, including the empty per-axis lists seeded from
        /// Group when CanOpenConfig is empty.
        /// </summary>
        public Dictionary<int, List<ServoParaVal>> GetCanOpenValues()
        {
            Dictionary<int, List<ServoParaVal>> paramList= new Dictionary<int, List<ServoParaVal>>();
            if (CanOpenConfig == null) return paramList;
            if (CanOpenConfig.Count == 0)
            {
                for (int i = 0; i < Group.Count; i++)
                {
                    if (paramList.ContainsKey(Group[i].AxisNum)) continue;
                    paramList.Add(Group[i].AxisNum, new List<ServoParaVal>());
                }
            }

            for (int i = 0; i < CanOpenConfig.Count; i++)
            {
                if (!paramList.ContainsKey(CanOpenConfig[i].AxisNum)) paramList.Add(CanOpenConfig[i].AxisNum, new List<ServoParaVal>());

                if (paramList[CanOpenConfig[i].AxisNum].Exists(o => o.SerialNumber == CanOpenConfig[i].SerialNumber)) continue;
                paramList[CanOpenConfig[i].AxisNum].Add(CanOpenConfig[i]);
            }

            return paramList;
        }

        /// <summary>
        /// Replaces all three lists with new ServoParaVal objects, so later edits to the
        /// dictionaries' items do not reach this object. A null dictionary throws when its Keys are
        /// read.
        /// </summary>
        public void SetGroupVals(Dictionary<int, List<ServoParaVal>> pDatas, Dictionary<int, List<ServoParaVal>> uDatas, Dictionary<int, List<ServoParaVal>> pdoDatas)
        {
            Func<Dictionary<int, List<ServoParaVal>>, List<ServoParaVal>> flatten = resourceDictionary =>
            {
                List<ServoParaVal> list = new List<ServoParaVal>();
                foreach (int key in resourceDictionary.Keys)
                {
                    // The dictionary key, not the source AxisNum, becomes the saved axis: a value
                    // filed under key 1 is stored with AxisNum 1 whatever it held before.
                    List<ServoParaVal> tempList =
                        resourceDictionary[key].ConvertAll(o => new ServoParaVal
                        {
                            SerialNumber = o.SerialNumber,
                            Value = o.Value,
                            AxisNum = key
                        });
                    list.AddRange(tempList);
                }

                return list;
            };

            Group=flatten(pDatas);
            UParaVals=flatten(uDatas);
            CanOpenConfig=flatten(pdoDatas);
        }
    }

    
    public class ServoAlarmType
    {
        public string ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorReason { get; set; }
        public string ErrorResolvent { get; set; }

        public string ErrorDescription_En { get; set; }
        public string ErrorReason_En { get; set; }
        public string ErrorResolvent_En { get; set; }
    }
    /// <summary>
    /// Public fields and a parameterless constructor suit XmlSerializer, which needs that
    /// constructor to create instances while reading.
    /// </summary>
    [Serializable]
    public class ServoParaVal
    {
        public string SerialNumber;
        public int Value;
        public int AxisNum;

        public ServoParaVal() { }

        public ServoParaVal(string serialNumber, int val)
        {
            SerialNumber = serialNumber;
            Value = val;
        }

        public ServoParaVal(string serialNumber, int val,int axisNum)
        {
            this.SerialNumber = serialNumber;
            this.Value = val;
            this.AxisNum = axisNum;
        }

        /// <summary>
        /// True only when both carry the same SerialNumber and different values. AxisNum is
        /// ignored, a different SerialNumber gives false, and a null param throws.
        /// </summary>
        public bool IsUnEqualValue(ServoParaVal param)
        {
            return SerialNumber == param.SerialNumber && Value != param.Value;
        }
    }
    /// <summary>
    /// DeepClone returns a ServoParaVals typed as List. Each non-null entry becomes a new
    /// ServoParaVal with the same three fields, so editing the copy's items leaves this list's
    /// items unchanged.
    /// </summary>
    public class ServoParaVals:List<ServoParaVal>
    {
        public List<ServoParaVal> DeepClone()
        {
            ServoParaVals copy = new ServoParaVals();
            foreach (ServoParaVal item in this)
            {
                // Null entries stay null in place, so indexes in the copy line up with the source.
                copy.Add(item == null ? null : new ServoParaVal(item.SerialNumber, item.Value, item.AxisNum));
            }
            return copy;
        }
    }
    public class ServoStatusRegister
    {
        public string SerialNumber { get; set; }
        public string NumberInfo { get; set; }
        public string NumberInfo_En { get; set; }
        [XmlArrayItem(typeof(StatusValue))]
        public List<StatusValue> StatusValue = new List<StatusValue>();
    }
    /// <summary>
    /// 伺服型号
    /// </summary>
    public class ServoType
    {
        public string Name { get; set; }
        public int ModelVal { get; set; }
        public string OverseasName { get; set; }
    }

    /// <summary>
    /// 伺服机种
    /// </summary>
    public class ServoSerial
    {
        /// <summary>
        /// 机种名
        /// </summary>
        public string SerialName { get; set; }
        //机种值
        public short SerialVal { get; set; }
        //机种类型
        public short SerialType { get; set; }
        //特殊类型
        public short SpecialNum { get; set; }
        /// <summary>
        /// 固件版本
        /// </summary>
        [XmlArrayItem(typeof(string))]
        public List<string> FileVersions = new List<string>();
        /// <summary>
        /// 机种下对应的型号
        /// </summary>
        [XmlArrayItem(typeof(ServoType))]
        public List<ServoType> Types = new List<ServoType>();
    }

    /// <summary>
    /// 伺服机种
    /// </summary>
    public class OverseasServoSerial
    {
        /// <summary>
        /// 机种名
        /// </summary>
        public string SerialName { get; set; }
        /// <summary>
        /// 机种名
        /// </summary>
        public string OverseasSerialName { get; set; }
        //机种值
        public short SerialVal { get; set; }
        //机种类型
        public short SerialType { get; set; }
        //特殊类型
        public short SpecialNum { get; set; }
        /// <summary>
        /// 固件版本
        /// </summary>
        [XmlArrayItem(typeof(string))]
        public List<string> FileVersions = new List<string>();
        /// <summary>
        /// 机种下对应的型号
        /// </summary>
        [XmlArrayItem(typeof(ServoType))]
        public List<ServoType> Types = new List<ServoType>();
    }
    public class StatusValue
    {
        public int Value { get; set; }
        public string Commentate { get; set; }
        public string Commentate_En { get; set; }
        public string Classified { get; set; }
        public string Classified_En { get; set; }
    }
    public enum GroupParams
    {
        /// <summary>
        /// 概览
        /// </summary>
        OverView,
        /// <summary>
        /// 功能参数组
        /// </summary>
        FunctionalGroup,
        /// <summary>
        /// 增益调整组
        /// </summary>
        GainAdjustment,
        /// <summary>
        /// 通讯配置
        /// </summary>
        CanOpenConfig
    }

    public enum ParameterType
    {
        /// <summary>
        /// 常规参数
        /// </summary>
        Normal,
        /// <summary>
        /// CanOpen参数
        /// </summary>
        CanOpen
    }
    /// <summary>
    /// Each ParaChanges entry supplies the ServoSerial, BasedVer and PropertyChangesParas that
    /// GetAllPropertyChangedParas reads when this Firmversion is the start of a walk.
    /// </summary>
    public class VersionDifferernce
    {
        public string Firmversion { get; set; }
        [XmlArrayItem(typeof(ParaChanges))]
        public List<ParaChanges> AdjustmentParas = new List<ParaChanges>();
    }

    public class VersionDifferernceXml
    {
        /// <summary>
        /// Replaces Versions with those of the object Comm.GetVersionDifferernce returns for
        /// VersionMapping.xml. Until this runs, GetAllPropertyChangedParas searches an empty list
        /// and returns nothing.
        /// </summary>
        public void ReadVersionDifferernce()
        {
            this.Versions = Comm.GetVersionDifferernce("VersionMapping.xml").Versions;
        }

        /// <summary>
        /// 两个版本之间的调整项
        /// </summary>
        /// <param name="startVer">起始固件版本</param>
        /// <param name="endVer">结束固件版本</param>
        /// <returns>返回集合</returns>
        public List<PropertyChanges> GetAllPropertyChangedParas(string startVer, string endVer, string currentType)
        {
            // Orders the pair so startVer is the one CompareNameDelegate does not rank below
            // endVer, so the walk starts at the higher version and steps back through BasedVer
            // links.
            int ret = Util.CompareNameDelegate(startVer, endVer);
            if (ret < 0)
            {
                string temp = startVer;
                startVer = endVer;
                endVer = temp;
            }

            List<PropertyChanges> paras = new List<PropertyChanges>();
            foreach (var item in Versions)
            {
                // Reaching endVer ends the recursion with no changes. Because this test sits
                // inside the loop, an empty Versions list also returns empty.
                if (startVer == endVer)
                {
                    return paras;
                }

                if (item.Firmversion != startVer)
                {
                    continue;
                }

                //根据配置文件，在原来的配置基础上进行修改
                foreach (var change in item.AdjustmentParas)
                {
                    if (change.ServoSerial != currentType)
                    {
                        continue;
                    }
                    // The base chain's changes are added before this version's own, so older
                    // changes come first. Example, with V3 based on V2, V2 based on V1, and V3
                    // ranked above V1: (V1, V3) swaps to (V3, V1), recurses to (V2, V1), then to
                    // (V1, V1), which returns empty. The result is V2's changes followed by V3's.
                    // Every entry that matches startVer and the series contributes.
                    paras.AddRange(GetAllPropertyChangedParas(change.BasedVer, endVer, currentType));
                    change.PropertyChangesParas.ForEach(member =>paras.Add(member));
                }
            }

            return paras;
        }
        [XmlArrayItem(typeof(VersionDifferernce))]
        public List<VersionDifferernce> Versions = new List<VersionDifferernce>();
    }

    /// <summary>
    /// DefaultValue, Min and Max stay as text here and are parsed only in ConvertParam, as hex when
    /// IsHex is set.
    /// </summary>
    public class XMLParaItem
    {
        public string SerialNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public string DefaultValue { get; set; }
        public bool IsHex { get; set; }
        public bool IsUnsigned { get; set; }
        public bool IsWR { get; set; }
        public bool Hide { get; set; }
        public string Min { get; set; }
        public string Max { get; set; }
        public string ComBoxName { get; set; }
        public int ChangeState { get; set; }
        public string FitMode { get; set; }
        public int AxisFitMode { get; set; }

        /// <summary>
        /// The object initializer parses the values, then the helpers fill in the rest in order.
        /// Any exception shows a message box and is rethrown with throw, which keeps its original
        /// stack trace.
        /// </summary>
        public RealParaItem ConvertParam(Func<string, int, int> func, List<string> alarmList)
        {
            try
            {
                // A null Unit becomes "-". A unit with a newline after its first character takes
                // the first line under N_ZH and the second otherwise, so "A\nB" gives A or B.
                // Numbers parse as hex when IsHex is set, so "FF" is 255; otherwise they parse as
                // decimal, and a null string parses as 0. Every '~' in SerialNumber becomes the
                // full-width '～' that the later helpers split on.
                var parmItem= new RealParaItem
                {
                    SerialNumber = (SerialNumber).Replace("~", "～"),
                    Name = Lang.Tr(this.Name),
                    Unit = Unit==null?"-": Unit.IndexOf("\n", StringComparison.Ordinal) > 0 ? Lang.Nation == Lang.N_ZH ? (Unit).Split('\n')[0] : (Unit).Split('\n')[1] : (Unit),
                    DefaultValue = this.IsHex ? Convert.ToInt32(DefaultValue, 16) : Convert.ToInt32(DefaultValue),
                    Min = this.IsHex ? Convert.ToInt32(Min, 16) : Convert.ToInt32(Min),
                    Max = this.IsHex ? Convert.ToInt32(Max, 16) : Convert.ToInt32(Max),
                    IsHex = this.IsHex,
                    IsUnsigned = IsUnsigned,
                    ChangeState = ChangeState,
                    IsWR = IsWR,
                    Hide = Hide,
                    Type = ParameterType.Normal,
                };


                // Outside N_ZH, these replace the listed Chinese unit words in the already chosen
                // unit text. The tests read the raw Unit, while the edits apply to parmItem.Unit.
                if (Lang.Nation!=Lang.N_ZH&&Unit!=null&&Unit.Contains("圈"))
                {
                    parmItem.Unit = parmItem.Unit.Replace("圈", "circle");
                }
                if (Lang.Nation!=Lang.N_ZH&&Unit!=null&&Unit.Contains("个"))
                {
                    parmItem.Unit = parmItem.Unit.Replace("个", "number");
                }
                if (Lang.Nation!=Lang.N_ZH&&Unit!=null&&Unit.Contains("摄氏度"))
                {
                    parmItem.Unit = parmItem.Unit.Replace("摄氏度", "℃");
                }

                // func receives the full-width serial and the XML AxisFitMode, and its result
                // replaces AxisFitMode on the item.
                parmItem.AxisFitMode = func(parmItem.SerialNumber, AxisFitMode);

                GetDescription(parmItem);

                GetAddress(parmItem);

                GetComboxStruct(parmItem);

                GetStartBitAndLength(parmItem,alarmList);

                GetFitMod(parmItem);

                return parmItem;
            }
            catch (Exception)
            {
                MessageBox.Show("报错了");
                throw;
            }
        }

        /// <summary>
        /// Leaves Description unset when it is empty. Otherwise it prefixes the translated label
        /// and joins the translated text's lines with \r\n.
        /// </summary>
        private void GetDescription(RealParaItem item)
        {
            if (string.IsNullOrEmpty(Description)) return;
            item.Description = $"{Lang.Tr("注释：")}{string.Join("\r\n", Lang.Tr(Description).Split('\n'))}";
        }
        /// <summary>
        /// For the high byte, the first letter P, U or F maps to 0, 1 or 2, is followed by the
        /// second character, and the pair is read as hex. For the low byte, the digits after the
        /// dash are read as decimal. So U1-12 gives 0x11 &lt;&lt; 8 + 12 = 4364, and P0-05 gives 5.
        /// Any other first letter adds no digit, leaving the second character alone as the high
        /// byte.
        /// </summary>
        private void GetAddress(RealParaItem item)
        {
            string valStr = "";
            switch (SerialNumber[0])
            {
                case 'P':
                    valStr = "0";
                    break;
                case 'U':
                    valStr = "1";
                    break;
                case 'F':
                    valStr = "2";
                    break;
            }
            valStr += SerialNumber[1];

            ushort address = Convert.ToByte(valStr, 16);

            address <<= 8;
            // Three digits are read when a sixth character exists and is not '.' or '～', as in
            // P0-100; otherwise two are read. The decimal value is written as hex and parsed back
            // as a byte, so any value above 255 throws OverflowException.
            string tempNumber = item.SerialNumber.Length > 5 && (item.SerialNumber.Substring(5, 1) != ".") && (item.SerialNumber.Substring(5, 1) != "～") ? Convert.ToString((long)Convert.ToUInt32(SerialNumber.Substring(3, 3)), 16) : Convert.ToString((long)Convert.ToUInt32(SerialNumber.Substring(3, 2)), 16);
            address += Convert.ToByte(tempNumber, 16);
            item.ModbusAddress = address;
        }

        /// <summary>
        /// With a null ComBoxName or a single row, the existing Items stay. Otherwise Items is
        /// rebuilt with one entry per row. Each entry's text is the space-stripped row, and its
        /// value is the number before the first '-', '：' or ':', or the whole row when no separator
        /// follows the first character. So "0:Off" gives 0, and with IsHex set "A:x" gives 10.
        /// </summary>
        private void GetComboxStruct(RealParaItem item)
        {
            if (ComBoxName == null) return;
            var rows = Lang.Tr(ComBoxName).Split('\n');
            if (rows.Length <= 1) return;
            item.Items.Clear();
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = rows[i].Replace(" ", "");
                // A row that is empty after stripping spaces ends the list, keeping the items
                // already added and ignoring the rows after it.
                if (rows[i] == "") return;
                string tempStr = rows[i];
                int nPos = tempStr.IndexOfAny(new char[] { '-', '：', ':' });
                int intValue = nPos > 0 ? (tempStr.Substring(0, 1) != "\n" ? (this.IsHex ? Convert.ToInt32(tempStr.Substring(0, nPos), 16) : Convert.ToInt32(tempStr.Substring(0, nPos))) : (this.IsHex ? Convert.ToInt32(tempStr.Substring(1, nPos - 1), 16) : Convert.ToInt32(tempStr.Substring(1, nPos - 1)))) : (tempStr.Substring(0, 1) != "\n" ? (this.IsHex ? Convert.ToInt32(tempStr, 16) : Convert.ToInt32(tempStr)) : (this.IsHex ? Convert.ToInt32(tempStr.Substring(1, tempStr.Length - 1), 16) : Convert.ToInt32(tempStr.Substring(1, tempStr.Length - 1))));
                item.Items.Add(new ItemStruct(tempStr, intValue));
            }

        }
        /// <summary>
        /// 得到起始位和长度
        /// </summary>
        private void GetStartBitAndLength(RealParaItem item,List<string> alarmList)
        {
            if (SerialNumber.Contains("~"))
            {
                item.SerialNumber = this.SerialNumber.Replace("~", "～");
            }
            // After upper-casing, '.' and '～' split the serial. A single part leaves StartBit and
            // BitLength as they were. P0-01.2 gives one nibble, with StartBit 8 and BitLength 4.
            // P0-01.1～3 gives nibbles 1 to 3, with StartBit 4 and BitLength 12. A range like
            // P0-01～P0-02, whose second part is as long as the first, gives StartBit 0 and
            // BitLength 32.
            string[] paramNumber = (item.SerialNumber).ToUpper().Split(new char[] { '.', '～' });
            if (paramNumber.Length > 1)
            {
                item.StartBit = paramNumber.Length == 3 ? Convert.ToInt32(paramNumber[1]) * 4 : (paramNumber[1].Length < paramNumber[0].Length ? Convert.ToInt32(paramNumber[1]) * 4 : 0);
                item.BitLength = paramNumber.Length == 3 ? (Convert.ToInt32(paramNumber[2]) - Convert.ToInt32(paramNumber[1]) + 1) * 4 : (paramNumber[1].Length < paramNumber[0].Length ? 4 : 32);
            }
            // These two named ranges are set to 64 bits, overriding the 32 set just above.
            if (paramNumber.Length > 1 && ((paramNumber[0] == "U0-57" && paramNumber[1] == "U0-60") || (paramNumber[0] == "U0-94" && paramNumber[1] == "U0-97")))
            {
                item.StartBit = 0;
                item.BitLength = 64;
            }
            // Serials in alarmList override both cases above: 12 bits from bit 0, with IsHex
            // cleared. A null alarmList throws here.
            if (alarmList.Contains(item.SerialNumber))
            {
                item.StartBit = 0;
                item.BitLength = 12;
                item.IsHex = false;
            }
        }

        /// <summary>
        /// Parses the '|'-separated pieces as integers into item.FitMode and skips pieces that fail
        /// to parse, so "1|x|3" adds 1 and 3. A null FitMode adds nothing.
        /// </summary>
        private void GetFitMod(RealParaItem item)
        {
            if (FitMode == null) return;
            var strings = FitMode.Split(new char[]{'|'});
            foreach (var str in strings)
            {
                if (int.TryParse(str,out var val))item.FitMode.Add(val);
            }
        }
    }
}
