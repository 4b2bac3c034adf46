/*
 * Helper routines for a servo waveform sampling screen. They turn channel combo-box text into
 * 16-bit channel codes and back, build display names and virtual speed and acceleration curve
 * entries, save and load sampled data as .svm XML files, and send sampling settings to drives.
 * Settings reach each drive through ParaWriteUpData, which writes a parameter and then calls
 * UpdateSingleParams with the same value; the setting methods call Notify once after the loop over
 * axes. Sample data and device details are not kept here but fetched on each call through the
 * WaveformCurveComm and InteractiveInterface delegates. The JudgeSave helpers fill one chart's
 * parallel per-channel lists and all skip the same empty channels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;
using ServoWaveformCurve.Definition;

namespace ServoWaveformCurve
{
    public class CurveUtility
    {
        /// <summary>
        /// Sample buffer sizes for each drive series. MaxTimesByChannel divides the chosen one by
        /// the largest sampled curve count to get the points per curve.
        /// </summary>
        private static readonly int Ds3Ds3EMaxBuf = 8192;
        /// <summary>
        /// Used only for drives that report IsDS5C, and only when a curve count is known.
        /// </summary>
        private static readonly int Ds5CtMaxBuf = 24576;
        private static readonly int Ds5AftMaxBuf = 32768;
        private static readonly int Ds5C2MaxBuf = 65536;

        /// <summary>
        /// Values of magnitude 1 or more round to three decimals. Below 1 the decimals are
        /// |floor(log10)| + 3, so 0.00123 has floor(log10) = -3 and rounds to 6 decimals.
        /// </summary>
        public static double GetAccurateVal(double value)
        {
            // For zero, Log10 gives negative infinity, so n becomes infinity, rounding is skipped
            // and 0 is returned. NaN makes n NaN and also returns 0 after the reset below.
            double n = Math.Floor(Math.Log10(Math.Abs(value)));
            n = n > 0 ? 3 : (Math.Abs(n) + 3);
            if (double.IsInfinity(value) || double.IsNaN(value))
            {
                value = 0;
            }
            // Magnitudes below 1e-6 give n of 10 or more and come back unrounded; 1e-8 gives n =
            // 11.
            if (n < 10)
            {
                return Math.Round(value, (int)n);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Matches the typed text against item names. Each item is cast to ItemStruct, so a box
        /// holding another item type throws InvalidCastException.
        /// </summary>
        internal static bool IsExistNameInComboBox(ComboBox comb)
        {
            foreach (var item in comb.Items)
            {
                if (((ItemStruct)item).Name == comb.Text)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares string forms, so the Int16 5 matches any item whose Value prints as "5".
        /// </summary>
        internal static bool IsExistNameInComboBox(ComboBox comb, Int16 value)
        {
            foreach (ItemStruct item in comb.Items)
            {
                if (value.ToString() == item.Value.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empty text is first written back to the box as "0". Text that matches no item name is
        /// parsed as a hexadecimal Int16, so "FFFB" gives -5 and "4401" gives 17409. A matching
        /// name goes through Util.GetUIControl and is parsed as decimal.
        /// </summary>
        internal static Int16 GetChannelConfigVal(ComboBox channel)
        {
            if (string.IsNullOrEmpty(channel.Text))
            {
                channel.Text = "0";
            }
            if (IsExistNameInComboBox(channel) == false)
            {
                return Int16.Parse(channel.Text, System.Globalization.NumberStyles.HexNumber);
            }
            return Int16.Parse(Util.GetUIControl(channel));
        }

        /// <summary>
        /// Shows the item name for val, or its hex form when no item matches. For a negative code
        /// with no item, the callback runs first and the lookup is repeated, so a callback that
        /// adds the item gets its name shown.
        /// </summary>
        internal static void SetComboBoxText(ComboBox channel, Int16 val, Utility.Action action)
        {
            string s = Util.GetCombBoxItemName(channel, val);
            if (string.IsNullOrEmpty(s) && val < 0)
            {
                if (action != null)
                {
                    action.Invoke();
                }
                s = Util.GetCombBoxItemName(channel, val);
            }
            channel.Text = string.IsNullOrEmpty(s) ? val.ToString("X") : s;
        }

        /// <summary>
        /// Maps each chart's codes to names. The default list from
        /// InitControl.GetChannelConfigItems is fetched on every call but used only when items is
        /// null.
        /// </summary>
        internal static List<List<string>> ChannelConfig_Name(List<List<int>> val, List<ItemStruct> items)
        {
            List<ItemStruct> itemList = InitControl.GetChannelConfigItems();
            List<List<string>> names = new List<List<string>>();
            val.ForEach(item =>
            {
                names.Add(ChannelConfig_Name(item, items ?? itemList));
            });
            return names;
        }

        /// <summary>
        /// Virtual codes -770, -769 and -2 get their translated names, and every code is then
        /// looked up in items. A match adds the item name. A positive code found in no item adds
        /// four-digit hex, so 0x302 gives "0302". A zero or negative code not in items adds
        /// nothing, so the result can be shorter than val, and an empty items list names only
        /// virtual codes. A virtual code that is also in items gets two names.
        /// </summary>
        internal static List<string> ChannelConfig_Name(List<int> val, List<ItemStruct> items)
        {
            List<string> name = new List<string>();
            foreach (int channelVal in val)
            {
                if (channelVal == -770) { name.Add(Lang.Tr("速度反馈（虚拟通道RPM）")); }
                if (channelVal == -769) { name.Add(Lang.Tr("速度指令（虚拟通道RPM）")); }
                if (channelVal == -2) { name.Add(Lang.Tr("加速度（虚拟通道RPM/ms）")); }
                int index = 0;
                foreach (ItemStruct item in items)
                {
                    index++;
                    if (item.Value.ToString() == channelVal.ToString())
                    {
                        name.Add(item.Name);
                        break;
                    }
                    else if (index == items.Count && channelVal > 0)
                    {
                        name.Add(channelVal.ToString("X4"));
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Shows an info message and stops when there is no sample data or the data list is empty.
        /// </summary>
        internal static void Save(List<VCInfo> virtualDataList)
        {
            SampConfigAndData sampData = WaveformCurveComm.GetSampData.Invoke();
            if (sampData == null || sampData.SampData == null || sampData.SampData.Count == 0)
            {
                Util.ShowInfoMsg(Lang.Tr("当前无可保存的数据！"));
                return;
            }
            // This runs before the dialog, so the virtual curves and all-true channel states are
            // stored in the shared data even if the user cancels.
            HandleSaveData(virtualDataList);
            SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "SVM|*.svm", FileName = WaveformCurveComm.GetSaveFileName.Invoke() };
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            String path = saveFileDialog.FileName;
            // Any existing file is deleted before XMLFile.Write.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // Ver is the axis count from GetAxisCount minus one; two axes store 1.
            sampData.Ver = Utility.InteractiveInterface.GetAxisCount.Invoke().Count - 1;

            XMLFile.Write(sampData, path);
        }

        /// <summary>
        /// Returns true only when a file is chosen, reads as SampConfigAndData, passes CheckData
        /// and has been passed to SetSampData. Every other path returns false and leaves the shared
        /// data as it was.
        /// </summary>
        internal static bool OpenFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "SVM|*.svm" };
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            String path = openFileDialog.FileName;
            Object o = new SampConfigAndData();
            if (!XMLFile.Read(ref o, path))
            {
                return false;
            }
            if (!(o is SampConfigAndData data))
            {
                return false;
            }
            // Files without station numbers get a zero for each channel of four charts, sized from
            // ChannelConfig. ChannelConfig must therefore hold at least four chart lists, or the
            // indexer throws.
            if (data.StationNo == null || data.StationNo.Count == 0)
            {
                data.StationNo = new List<List<short>>();
                for (int i = 0; i < 4; i++)
                {
                    data.StationNo.Add(new List<short>());
                    for (short j = 0; j < data.ChannelConfig[i].Count; j++)
                    {
                        data.StationNo[i].Add(0);
                    }
                }
            }
            // A true result from CheckData marks the data as malformed, and the file is rejected.
            if (data.CheckData())
            {
                Util.ShowErrMsg(Lang.Tr("该图表数据格式不正确，请重新选择文件！"));
                return false;
            }

            WaveformCurveComm.SetSampData.Invoke(data);
            WaveformCurveComm.ShowFilePath.Invoke(path);
            return true;
        }

        /// <summary>
        /// Stores the virtual curves, then sets every entry of every chart's ChannelState to true.
        /// </summary>
        private static void HandleSaveData(List<VCInfo> virtualDataList)
        {
            WaveformCurveComm.SetSampDataVirtualDataList.Invoke(virtualDataList);
            foreach (var channelState in WaveformCurveComm.GetSampData.Invoke().ChannelState)
            {
                for (int i = 0; i < channelState.Count; i++)
                {
                    channelState[i] = true;
                }
            }
        }

        /// <summary>
        /// Builds the P8 code from index padded to two digits, so 5 gives "P8-05", and returns what
        /// GetParamInfo gives for it.
        /// </summary>
        public static RealParaItem ChannelParaData(ComboBox a, int index)
        {
            string paraString = string.Format("P8-{0}", index.ToString().PadLeft(2, '0'));
            return InteractiveInterface.GetParamInfo.Invoke(paraString);
        }

        /// <summary>
        /// The speed command item is offered only when a posinst code is selected, speed feedback
        /// only for posfeedb codes and acceleration only for speedfeed codes. Otherwise each is
        /// removed from every box.
        /// </summary>
        internal static void ResetChannel(List<ComboBox> channel, List<Int16> channelVal)
        {
            ItemStruct speedCommand = new ItemStruct(Lang.Tr("速度指令（虚拟通道RPM）"), Convert.ToString(-769));
            ItemStruct speedFeedback = new ItemStruct(Lang.Tr("速度反馈（虚拟通道RPM）"), Convert.ToString(-770));
            ItemStruct acceleration = new ItemStruct(Lang.Tr("加速度（虚拟通道RPM/ms）"), Convert.ToString(-2));
            List<int> posinst = new List<int>() { 0x4401, 0x4402, 0x1634, 0x644 };
            List<int> posfeedb = new List<int> { 0x4404, 0x4452 };
            List<int> speedfeed = new List<int> { 0x7302, 0x302 };

            AdjustChannelItem(channel, speedCommand, channelVal.Exists(item => posinst.Contains(item)));
            AdjustChannelItem(channel, speedFeedback, channelVal.Exists(item => posfeedb.Contains(item)));
            AdjustChannelItem(channel, acceleration, channelVal.Exists(item => speedfeed.Contains(item)));
        }

        /// <summary>
        /// A new ItemStruct is built on each call, so Contains and Remove find an item added
        /// earlier only if ItemStruct equality compares content.
        /// </summary>
        private static void AdjustChannelItem(List<ComboBox> channel, ItemStruct items, bool isAdd)
        {
            channel.ForEach(item =>
            {
                if (isAdd)
                {
                    if (!item.Items.Contains(items))
                    {
                        item.Items.Add(items);
                    }
                }
                else
                {
                    if (item.Items.Contains(items))
                    {
                        item.Items.Remove(items);
                    }
                }
            });
        }

        /// <summary>
        /// CurveIndex counts channels across all charts in order. With three channels in chart 0,
        /// the second channel of chart 1 gets index 4. axisNum must have the same shape as
        /// channelConfig.
        /// </summary>
        internal static List<VirtualCurveInfo> GetVirtualChannelIndexInCharts(List<List<int>> channelConfig, List<List<short>> axisNum)
        {
            List<VirtualCurveInfo> virtualCurveInfos = new List<VirtualCurveInfo>();
            int index = 0;
            for (int i = 0; i < channelConfig.Count; i++)
            {
                for (int j = 0; j < channelConfig[i].Count; j++)
                {
                    if (channelConfig[i][j] == -770)
                    {
                        virtualCurveInfos.Add(new VirtualCurveInfo { CurveIndex = index, CurveName = Lang.Tr("速度反馈（虚拟通道RPM）"), CurveVal = -770, CurveAxis = axisNum[i][j] });
                    }
                    if (channelConfig[i][j] == -769)
                    {
                        virtualCurveInfos.Add(new VirtualCurveInfo { CurveIndex = index, CurveName = Lang.Tr("速度指令（虚拟通道RPM）"), CurveVal = -769, CurveAxis = axisNum[i][j] });
                    }
                    if (channelConfig[i][j] == -2)
                    {
                        virtualCurveInfos.Add(new VirtualCurveInfo { CurveIndex = index, CurveName = Lang.Tr("加速度（虚拟通道RPM/ms）"), CurveVal = -2, CurveAxis = axisNum[i][j] });
                    }
                    index++;
                }
            }
            return virtualCurveInfos;
        }

        /// <summary>
        /// Stores the virtual channel code, its axis and DataAlgorithm.First_Order_Difference of
        /// the samples with factor k.
        /// </summary>
        internal static VCInfo AddVirtualData(short slaveAdd, short channel, List<double> virtualData, double k)
        {
            VCInfo vc = new VCInfo();
            vc.vcVal = channel;
            vc.vcData = DataAlgorithm.First_Order_Difference(virtualData, k);
            vc.Axis = slaveAdd;
            return vc;
        }

        /// <summary>
        /// The address equal to axis gets the value from c in P8-16, and every other address gets
        /// 1. Nothing is written when the serial port is closed.
        /// </summary>
        internal static void SamplingMode(List<byte> slaveAdds, Control c, int axis)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            int val = int.Parse(Util.GetUIControl(c));
            slaveAdds.ForEach(slaveAdd =>
            {
                int testVal = slaveAdd == axis ? val : 1;
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-16", testVal));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// Writes num to P8-23 on every listed axis. Like the other setters, it returns silently
        /// when the port is closed.
        /// </summary>
        internal static void SamplingRatio(List<byte> slaveAdds, int num)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            slaveAdds.ForEach(slaveAdd =>
            {
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-23", num));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// Writes num to P8-18 on every listed axis.
        /// </summary>
        internal static void SamplingNumber(List<byte> slaveAdds, int num)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            slaveAdds.ForEach(slaveAdd =>
            {
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-18", num));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// Writes val to P8-22 on every listed axis.
        /// </summary>
        internal static void TriggeringConditions(List<byte> slaveAdds, int val)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            slaveAdds.ForEach(slaveAdd =>
            {
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-22", val));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// SampleConfig.GetTriggerThreshold turns the threshold text into two 16-bit words. buf[0]
        /// is written as P8-20 and buf[1] as P8-21 on each axis.
        /// </summary>
        internal static void TriggerThreshold(List<byte> slaveAdds, Int16 triggerChannel, string val)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            Int16[] buf = SampleConfig.GetTriggerThreshold(triggerChannel, val);
            slaveAdds.ForEach(slaveAdd =>
            {
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-20", buf[0]));
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-21", buf[1]));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// num is parsed before the try, so non-numeric text throws to the caller. Any failure
        /// inside the try, such as a null device info, returns the requested value. When a curve
        /// count is known, the request is ignored and the depth is the buffer divided by that
        /// count: 8 curves on DS3 give 8192 / 8 = 1024.
        /// </summary>
        internal static int MaxTimesByChannel(List<byte> slaveAdds, string num)
        {
            int times;
            int value = System.Convert.ToInt32(num);
            try
            {
                DeviceInfo deviceInfo = WaveformCurveComm.GetDeviceInfo.Invoke();
                int maxCurveNum = 0;
                slaveAdds.ForEach(slaveAdd =>
                {
                    // The GetSampleChannel value is multiplied by four, and the largest result
                    // among the axes is kept.
                    int curveNum = CurveData.GetSampleChannel(slaveAdd) * 4;
                    if (curveNum > maxCurveNum)
                        maxCurveNum = curveNum;
                });

                //  5-202/5-205机器RAM大小：DS3与DS3E系列16k时，值为8192  复用中短时DC1为1948
                //  5-203/5-204      DS5C1值为24576  复用中短时DC1为6044， DS5,IC5为32768 复用中短时为11620
                //  5-203/5-204       DS5C2值为65536  复用中短时DC1为6044 ,控制指令196*4=784+减速停结束=32768
                bool isDS3 = (deviceInfo.Servotype != "" && deviceInfo.SerialNo == 0x31 && deviceInfo.Servoseries <= 31) || (deviceInfo.Servoseries == 50 && deviceInfo.ZJNum == 19);
                // With no channel count reported, the requested depth is capped at a quarter of
                // the series buffer.
                if (maxCurveNum == 0)
                {
                    // The caps are 2048 on DS3, 16384 on DS5C2-kind drives and 8192 otherwise. A
                    // smaller request is kept as is.
                    if (value > (isDS3 ? Ds3Ds3EMaxBuf / 4 : deviceInfo.IsDS5C2OfTheSameKind ? Ds5C2MaxBuf / 4 : Ds5AftMaxBuf / 4))
                    {
                        if (isDS3)
                        {
                            times = Ds3Ds3EMaxBuf / 4;
                        }
                        else if (deviceInfo.IsDS5C2OfTheSameKind)
                        {
                            times = Ds5C2MaxBuf / 4;
                        }
                        else
                        {
                            times = Ds5AftMaxBuf / 4;
                        }
                    }
                    else
                    {
                        times = value;
                    }
                }
                else if (deviceInfo.IsDS5C)
                {
                    // IsDS5C is tested before the DS3 and DS5C2 rules, so it wins: 12 curves give
                    // 24576 / 12 = 2048.
                    times = Ds5CtMaxBuf / maxCurveNum;
                }
                else
                {
                    times = (isDS3 ? Ds3Ds3EMaxBuf : (deviceInfo.IsDS5C2OfTheSameKind ? Ds5C2MaxBuf : Ds5AftMaxBuf)) / maxCurveNum;
                }

            }
            catch
            {
                times = value;
            }
            return times;
        }

        /// <summary>
        /// The interval is NaturalFrequency divided by the requested rate in integer division and
        /// is written as P8-17. With NaturalFrequency 10000, a request of 3000 gives 3. A request
        /// of zero throws DivideByZeroException.
        /// </summary>
        internal static void SamplingFrequency(List<byte> slaveAdds, string str)
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            DeviceInfo deviceInfo = WaveformCurveComm.GetDeviceInfo.Invoke();
            int interval = deviceInfo.NaturalFrequency / int.Parse(str);
            slaveAdds.ForEach(slaveAdd =>
            {
                ParaWriteUpData(slaveAdd, new ServoParaVal("P8-17", interval));
            });
            Utility.InteractiveInterface.Notify.Invoke();
        }

        /// <summary>
        /// Returns the rate the interval actually yields. With NaturalFrequency 10000, "3000" gives
        /// interval 3 and rate 3333, so "3333" comes back, while an exact divisor returns str
        /// unchanged. A request above NaturalFrequency makes the interval 0, and the second
        /// division throws.
        /// </summary>
        internal static string CheckFre(string str)
        {
            DeviceInfo deviceInfo = WaveformCurveComm.GetDeviceInfo.Invoke();
            int interval = deviceInfo.NaturalFrequency / int.Parse(str);
            int actFre = deviceInfo.NaturalFrequency / interval;
            if (int.Parse(str) != actFre)
            {
                return actFre.ToString();
            }
            return str;
        }

        private static void ParaWriteUpData(byte slaveAdd, ServoParaVal data)
        {
            Utility.InteractiveInterface.WriteSingleParam.Invoke(slaveAdd, data);
            Utility.InteractiveInterface.UpdateSingleParams.Invoke(slaveAdd, data);
        }

        /// <summary>
        /// Toggles register 0x2105, writing 0 when IsEnable reports enabled and 1 otherwise. It
        /// does so only when IsTestEnable is false and P0-03 reads back as 2; in every other case
        /// it returns without writing.
        /// </summary>
        internal static void SoftEnable(byte slaveAdd)
        {
            if (WaveformCurveComm.IsTestEnable.Invoke(slaveAdd))
            {
                Util.ShowInfoMsg(Lang.Tr("请先关闭使能"));
                return;
            }
            var baseMsg = Utility.InteractiveInterface.ReadSingleParam.Invoke(slaveAdd, new ServoParaVal("P0-03", 0x0));
            if (baseMsg.Value != 0x2)
            {
                return;
            }
            Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2105, (ushort)(Utility.InteractiveInterface.IsEnable.Invoke(slaveAdd) ? 0 : 1));
        }

        /// <summary>
        /// Pulses register 0x2E02 from 0 to 1 on every other listed axis first and on actSlaveAdd
        /// last. actSlaveAdd is pulsed even if it is not in the list, and the port state is not
        /// checked.
        /// </summary>
        internal static void SampleReset(List<byte> slaveAdds, int actSlaveAdd)
        {
            slaveAdds.ForEach(slaveAdd =>
            {
                if (slaveAdd != actSlaveAdd)
                {
                    Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2E02, 0);
                    Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2E02, 1);
                }
            });
            Utility.InteractiveInterface.WriteSingleRegister.Invoke((byte)actSlaveAdd, 0x2E02, 0);
            Utility.InteractiveInterface.WriteSingleRegister.Invoke((byte)actSlaveAdd, 0x2E02, 1);
        }
        /// <summary>
        /// Pulses 0x2E02 from 0 to 1 on each listed axis in list order.
        /// </summary>
        internal static void SampleReset(List<byte> slaveAdds)
        {
            slaveAdds.ForEach(slaveAdd =>
            {
                Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2E02, 0);
                Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2E02, 1);
            });
        }
        /// <summary>
        /// Writes 1 to register 0x2E01 on every axis from GetAxisCount.
        /// </summary>
        internal static void TrigManualMode()
        {
            if (!Utility.InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                return;
            }
            foreach (byte slaveAdd in Utility.InteractiveInterface.GetAxisCount.Invoke())
            {
                Utility.InteractiveInterface.WriteSingleRegister.Invoke(slaveAdd, 0x2E01, 1);
            }
        }
        /// <summary>
        /// Puts item at the top of the list. If an equal item exists and the user answers OK, the
        /// old entry is removed first; any other answer leaves the list unchanged.
        /// </summary>
        internal static void IsSameName(ComboBox a, ItemStruct item)
        {
            if (a.Items.Contains(item))
            {
                if (Util.ShowAskMsg(item.Name + Lang.Tr("已存在，重命名。是否覆盖保存？")) != DialogResult.OK)
                {
                    return;
                }
                a.Items.RemoveAt(a.Items.IndexOf(item));
                a.Items.Insert(0, item);
            }
            else
            {
                a.Items.Insert(0, item);
            }
        }

        /// <summary>
        /// lowVal fills bytes 0-1 and highVal bytes 2-3 of an eight-byte buffer in BitConverter
        /// byte order, and the rest stays zero. CurveData.ByteConvert then reads the buffer as the
        /// channel's sample type. Float and IQ types pass through ConvertSampleData in the read
        /// direction, and other types are printed directly.
        /// </summary>
        public static string GetTriggerThreshold(Int16 triggerChannel, Int16 lowVal, Int16 highVal)
        {
            byte[] val = new byte[8];
            Array.Copy(BitConverter.GetBytes(lowVal), 0, val, 0, 2);
            Array.Copy(BitConverter.GetBytes(highVal), 0, val, 2, 2);
            object buf;
            CurveData.ByteConvert(out buf, val, CurveData.GetDataTypeByChannelType(triggerChannel));
            switch (CurveData.GetDataTypeByChannelType(triggerChannel))
            {
                case SampleDataType.FLOAT:
                case SampleDataType.IQ16:
                case SampleDataType.IQ24:
                case SampleDataType.IQ31:
                    return ConvertSampleData((float)buf, triggerChannel, false).ToString();
                case SampleDataType.INT32:
                    return ((Int32)buf).ToString();
                case SampleDataType.UINT32:
                    return ((UInt32)buf).ToString();
                case SampleDataType.DOUBLE:
                    return ((double)buf).ToString();
                case SampleDataType.INT64:
                    return ((Int64)buf).ToString();
                case SampleDataType.UINT64:
                    return ((UInt64)buf).ToString();
                default:
                    return buf.ToString();
            }
        }


        /// <summary>
        /// The read direction (isWrite false) multiplies and the write direction divides, so a
        /// value converted both ways returns to its start. The listed speed codes scale by coef: on
        /// a normal DS5 with Maxspeed 3000, coef is 3300 and 0.5 reads as 1650. Those codes return
        /// from this block and never reach the factor-10 rule. Only the first motor entry supplies
        /// Maxspeed, and a null MotorBasicInfos leaves them unscaled.
        /// </summary>
        internal static float ConvertSampleData(float val, Int16 channelVal, bool isWrite)
        {
            DeviceInfo deviceInfo = WaveformCurveComm.GetDeviceInfo.Invoke();
            if (deviceInfo.MotorBasicInfos != null)
            {
                int maxSpeed = Convert.ToInt32(deviceInfo.MotorBasicInfos[0x0].Maxspeed);
                double coef = deviceInfo.IsNormalDs5() ? maxSpeed * 1.1 : 95.4929658551372;
                if (channelVal == 0x301 || channelVal == 0x302 || channelVal == 800 ||
                 channelVal == 0x7301 || channelVal == 0x7302 || channelVal == 0x7320 || channelVal == 0x628)
                {
                    if (!isWrite)
                    {
                        return (float)(val * coef);
                    }
                    else
                    {
                        return (float)(val / coef);
                    }
                }
            }
            // On drives that are neither DS5C2-kind nor AddUp, codes 0x502 and 0x7502 scale by 10,
            // so 12.3 reads as 123.
            if (!deviceInfo.IsDS5C2OfTheSameKind && !deviceInfo.AddUp())
            {
                if (channelVal == 0x502 || channelVal == 0x7502)
                {
                    if (!isWrite)
                    {
                        return val * 10;
                    }
                    return val / 10;
                }
            }
            return val;
        }

        /// <summary>
        /// index is the flat channel number: the chart is index / 4 and the slot is index % 4, so
        /// index 6 goes to chart 1, slot 2. Only one chart level is appended when one is missing,
        /// so indexes must come in order without skipping a whole chart. Each helper applies the
        /// same empty-channel rule, which keeps the five lists the same length.
        /// </summary>
        internal static void JudgeSave(List<List<int>> channel, List<List<bool>> display, List<List<string>> color, List<List<int>> displayAxis, List<List<short>> stationNo, int index, ComboBox channelBox, Button colorButton, CheckBox showBox, ComboBox stationNoBox)
        {
            int chartIndex = index / 4;
            if (channel.Count < chartIndex + 1)
            {
                channel.Add(new List<int>());
                color.Add(new List<string>());
                display.Add(new List<bool>());
                displayAxis.Add(new List<int>());
                stationNo.Add(new List<short>());
            }
            JudgeSave_Color(color[chartIndex], channelBox, colorButton);
            JudgeSave_Channel(channel[chartIndex], channelBox);
            JudgeSave_Display(display[chartIndex], channelBox, showBox);
            JudgeSave_AxisDisplay(displayAxis[chartIndex], channelBox, index);
            JudgeSave_StationNo(stationNo[chartIndex], channelBox, stationNoBox);
        }

        /// <summary>
        /// Here index is already the chart number, and displayAxis is neither extended nor filled.
        /// </summary>
        internal static void JudgeSave(List<List<int>> channel, List<List<bool>> display, List<List<string>> color, List<List<int>> displayAxis, List<List<short>> stationNo, int index, ComboBox channelBox, Button colorButton, CheckBox showBox, ComboBox d, ComboBox stationNoBox)
        {
            if (channel.Count < index + 1)
            {
                channel.Add(new List<int>());
                color.Add(new List<string>());
                display.Add(new List<bool>());
                stationNo.Add(new List<short>());
            }
            JudgeSave_Color(color[index], channelBox, colorButton);
            JudgeSave_Channel(channel[index], channelBox);
            JudgeSave_Display(display[index], channelBox, showBox);
            JudgeSave_StationNo(stationNo[index], channelBox, stationNoBox);
        }

        /// <summary>
        /// A channel is empty when its text is an unmatched "0" or a name whose item value is 0.
        /// Empty channels add nothing here or in the sibling helpers. The colour is stored through
        /// ColorTranslator.ToHtml.
        /// </summary>
        private static void JudgeSave_Color(ICollection<string> value, ComboBox channelBox, Button colorButton)
        {
            bool exist = IsExistNameInComboBox(channelBox);
            if ((!exist && channelBox.Text == "0") || (exist && Util.GetCombBoxItemValue(channelBox, channelBox.Text) == 0))
                return;
            value.Add(System.Drawing.ColorTranslator.ToHtml(colorButton.BackColor));
        }

        /// <summary>
        /// Adds the item value for a matched non-zero name, or the parsed hex text for unmatched
        /// text other than "0". The two conditions exclude each other, so at most one value is
        /// added. Unmatched text that is not hex throws FormatException.
        /// </summary>
        private static void JudgeSave_Channel(ICollection<int> value, ComboBox channelBox)
        {
            bool exist = IsExistNameInComboBox(channelBox);
            if (exist && Util.GetCombBoxItemValue(channelBox, channelBox.Text) != 0)
            {
                value.Add(Util.GetCombBoxItemValue(channelBox, channelBox.Text));
            }
            if (!exist && channelBox.Text != "0")
            {
                // Hex text is read as 16 bits, so "FFFB" from SetComboBoxText gives -5 again.
                value.Add(Convert.ToInt16(channelBox.Text, 16));
            }

        }

        /// <summary>
        /// Stores the checkbox state under the same empty-channel rule.
        /// </summary>
        private static void JudgeSave_Display(ICollection<bool> value, ComboBox channelBox, CheckBox showBox)
        {
            bool exist = IsExistNameInComboBox(channelBox);
            if ((!exist && channelBox.Text == "0") || (exist && Util.GetCombBoxItemValue(channelBox, channelBox.Text) == 0))
                return;
            value.Add(showBox.Checked);
        }

        /// <summary>
        /// The station number is the value of the selected item in stationNoBox, narrowed to short.
        /// </summary>
        private static void JudgeSave_StationNo(ICollection<short> value, ComboBox channelBox, ComboBox stationNoBox)
        {
            bool exist = IsExistNameInComboBox(channelBox);
            if ((!exist && channelBox.Text == "0") || (exist && Util.GetCombBoxItemValue(channelBox, channelBox.Text) == 0))
                return;
            value.Add((short)Util.GetCombBoxItemValue(stationNoBox, stationNoBox.Text));
        }

        /// <summary>
        /// Stores the channel's slot within its chart, from 0 to 3.
        /// </summary>
        private static void JudgeSave_AxisDisplay(ICollection<int> value, ComboBox channelBox, int i)
        {
            bool exist = IsExistNameInComboBox(channelBox);
            if ((!exist && channelBox.Text == "0") || (exist && Util.GetCombBoxItemValue(channelBox, channelBox.Text) == 0))
                return;
            value.Add(i % 4);
        }
    }
}
