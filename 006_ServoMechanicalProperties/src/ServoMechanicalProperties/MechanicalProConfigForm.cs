/*
 * Edits per-axis sweep settings for a frequency-response test, enables the selected drive axis,
 * runs the sweep and puts the drive's parameters back afterwards. On Load, InitAllControls fills
 * the axis, sample-interval, signal-unit and amplitude controls from the drive and device info,
 * then DataToUi shows the stored settings of the selected axis, and ReadHistoryConfig takes a
 * snapshot of that axis's P8-00 to P8-19 (plus P3-09 and P3-10 on later firmware) and P8-23. The
 * Enable button toggles on the drive's enable state: enabling copies the controls into Config,
 * forces P8-23 to 100 and starts the chirp setup, while disabling writes the snapshot back.
 * Forward runs the sweep and sets DialogResult, and FormClosing discards unconfirmed settings and
 * restores the snapshot. Config and SlaveAdd both read cbxAxis, so everything follows the current
 * axis selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{
    public partial class MechanicalProConfigForm : Form
    {
        #region Field

        /// <summary>
        /// Caller's list, kept by reference so the caller sees every change; entries are matched to
        /// axes by their position in cbxAxis.
        /// </summary>
        private readonly List<MechanicalProConfig> _configList;

        /// <summary>
        /// Returns the stored settings for the selected axis and creates them on first use. With
        /// nothing selected, it selects the first axis as a side effect.
        /// </summary>
        private MechanicalProConfig Config
        {
            get
            {
                int index = cbxAxis.SelectedIndex;
                if (index == -1)
                {
                    cbxAxis.SelectedIndex = 0;
                    index = 0;
                }

                // A position already in the list returns its stored settings; otherwise a new
                // entry is built for the current slave address and appended.
                if (index < _configList.Count)
                {
                    return _configList[index];
                }

                MechanicalProConfig config = new MechanicalProConfig(SlaveAdd);
                _configList.Add(config);
                return config;
            }
        }

        /// <summary>
        /// Slave address of the selected axis, taken from the item value set in InitAxis, so
        /// "Axis1" gives address 0. A result of -1 means nothing is selected, in which case the
        /// first item is selected and 0 is used.
        /// </summary>
        private byte SlaveAdd
        {
            get
            {
                var axis = Util.GetCombBoxItemValue(cbxAxis);
                if (axis == -1)
                {
                    cbxAxis.SelectedIndex = 0;
                    axis = 0;
                }

                return (byte)axis;
            }
        }

        /// <summary>
        /// Combo box position, which is also the index of the axis's entry in the config list.
        /// </summary>
        internal int SelectedAxisIndex => cbxAxis.SelectedIndex;

        /// <summary>
        /// P8-23 as it was on the drive before this form forced it; written back on disable and on
        /// closing.
        /// </summary>
        private int _beforeSampPercent;

        /// <summary>
        /// Reused for every read and write of P8-23; the value 100 here is replaced by the drive's
        /// value before Enable writes 100 again.
        /// </summary>
        private ServoParaVal _sampPercentPara = new ServoParaVal("P8-23", 100);

        /// <summary>
        /// Parameter snapshot restored on disable and close. It holds placeholder zeros until
        /// ReadHistoryConfig replaces it with values read from the drive.
        /// </summary>
        private List<ServoParaVal> _historyConfig=new List<ServoParaVal>();

        #endregion

        public MechanicalProConfigForm(List<MechanicalProConfig> config)
        {
            // Only the designer layout is built here; filling the controls needs the drive, so
            // that waits for Load.
            InitializeComponent();
            _configList = config;
        }

        #region Init

        private void InitAllControls()
        {
            // InitAxis must run first, because every later step reads SlaveAdd or Config from the
            // axis selection.
            InitAxis();
            InitSampleInterval();
            InitSignalUnit();
            InitAmplitude();
            InitHistoryConfig();
            // Attached only after InitAxis has selected the first axis, so that selection does not
            // trigger DataToUi and ReadHistoryConfig before the other controls are filled.
            cbxAxis.SelectedIndexChanged += cbxAxis_SelectedIndexChanged;
            DataToUi();
            // Called directly so the stop-frequency limit and total time match whatever interval
            // DataToUi left selected, whether or not setting the selection raised the event.
            cbxSampleInterval_SelectedIndexChanged(null,null);
            // From here the Enable button's colour tracks the drive's enable state.
            tmrEnableStatus.Start();
        }

        private void InitSampleInterval()
        {
            // Only the first branch that matches is used, so the order of the tests decides which
            // list a device gets.
            var info = MachPropertiesComm.GetDeviceInfo();

            #region DS5-AH DS5-4H DS5-6H

            // Because this test runs first, any series below 51 with serial number 49 ends up
            // here, including series 1, which a later branch also names.
            if (info.Servoseries < 51 && info.SerialNo == 49)
            {
                #region DS5-7H

                if (info.Servoseries == 31)
                {
                    var items = new[]
                    {
                        new ItemStruct("1",1),
                        new ItemStruct("2",2),
                        new ItemStruct("3",3),
                        new ItemStruct("4",4),
                        new ItemStruct("6",6),
                        new ItemStruct("8",8),
                        new ItemStruct("10",10),
                        new ItemStruct("12",12),
                        new ItemStruct("24",24),
                        new ItemStruct("40",40),
                        new ItemStruct("60",60),
                        new ItemStruct("120",120),
                        new ItemStruct("240",240),
                    };
                    cbxSampleIntreval.InitCombox(items);
                }
                else
                {
                    var items = new[]
                    {
                        new ItemStruct("1",1),
                        new ItemStruct("2",2),
                        new ItemStruct("4",4),
                        new ItemStruct("8",8),
                        new ItemStruct("10",10),
                        new ItemStruct("20",20),
                        new ItemStruct("40",40),
                        new ItemStruct("80",80)
                    };
                    cbxSampleIntreval.InitCombox(items); 
                }

                #endregion
            }

            #endregion

            #region 5-8H

            else if ((info.Servoseries == 54 || info.Servoseries == 59) && info.SerialNo == 49 &&
                InteractiveInterface.IsLaterVersion("3770"))
            {
                    // Used only when the firmware is later than 3770; otherwise the device falls
                    // through to the later branches.
                    var items = new[]
                    {
                        new ItemStruct("6",6),
                        new ItemStruct("9",9),
                        new ItemStruct("10",10),
                        new ItemStruct("18",18),
                        new ItemStruct("36",36),
                        new ItemStruct("60",60),
                        new ItemStruct("90",90),
                        new ItemStruct("180",180),
                        new ItemStruct("360",360)
                    };
                cbxSampleIntreval.InitCombox(items);
            }

            #endregion

            #region 5-9H

            else if ((info.Servoseries == 60 || info.Servoseries == 1) &&
                Convert.ToInt16(info.Firmversion, 16) >= 0x3791)
            {
                // The firmware string is read as hexadecimal, so "3791" gives 0x3791 and passes
                // the test.
                var items = new[]
                    {
                        new ItemStruct("1",1),
                        new ItemStruct("2",2),
                        new ItemStruct("3",3),
                        new ItemStruct("4",4),
                        new ItemStruct("6",6),
                        new ItemStruct("10",10),
                        new ItemStruct("15",15),
                        new ItemStruct("30",30),
                        new ItemStruct("60",60),
                        new ItemStruct("100",100),
                        new ItemStruct("150",150),
                        new ItemStruct("300",300)
                    };
                cbxSampleIntreval.InitCombox(items);
            }
            #endregion

            #region 5C

            else if (info.IsDS5C2OfTheSameKind || info.AddUp())
            {
                try
                {
                    // Collects up to ten divisors of the natural frequency, starting at 1,
                    // stopping once frequency / divisor drops below 50. For 16000 this gives 1, 2,
                    // 4, 5, 8, 10, 16, 20, 25, 32.
                    var items = new List<int>();
                    int naturalFrequency = info.NaturalFrequency;
                    int divData = 1;
                    for (int i = 0; i < 10; i++)
                    {
                        // The limit uses integer division on the next candidate before the divisor
                        // search, and a zero frequency gives an empty list.
                        if (naturalFrequency == 0 ||naturalFrequency / divData < 50)
                        {
                            break;
                        }

                        // Moves upward until it finds a divisor; this always ends because the
                        // frequency divides itself.
                        while (true)
                        {
                            if (naturalFrequency % divData == 0)
                            {
                                items.Add(divData);
                                divData++;
                                break;
                            }

                            divData++;
                        }
                    }

                    var si = new ItemStruct[items.Count];
                    for (var i = 0; i < si.Length; i++)
                    {
                        si[i] = new ItemStruct(items[i].ToString(), items[i]);
                    }

                    cbxSampleIntreval.InitCombox(si);
                }
                catch (Exception ex)
                {
                    // Shows the error with a translated prefix; the combo box keeps whatever items
                    // it had before.
                    Util.ShowErrMsg(Lang.Tr("固定功率段报错：") + ex.Message);
                }
            }
            #endregion

            #region Ds5-C1周波
            else if (info.IsDS5C1_)
            {
                var items = new[]
                    {
                        new ItemStruct("1",1),
                        new ItemStruct("2",2),
                        new ItemStruct("3",3),
                        new ItemStruct("4",4),
                        new ItemStruct("6",6),
                        new ItemStruct("10",10),
                        new ItemStruct("15",15),
                        new ItemStruct("30",30),
                        new ItemStruct("60",60),
                        new ItemStruct("100",100),
                        new ItemStruct("150",150),
                        new ItemStruct("300",300)
                    };
                cbxSampleIntreval.InitCombox(items);
            }
            #endregion

            #region DS5-D5
            else if ((info.Servoseries == 64 || info.Servoseries == 75) && info.SerialNo == 49)
            {

                // For these series the smallest interval offered is 6.
                var items = new[]
                    {
                        new ItemStruct("6",6),
                        new ItemStruct("10",10),
                        new ItemStruct("15",15),
                        new ItemStruct("30",30),
                        new ItemStruct("60",60),
                        new ItemStruct("100",100),
                        new ItemStruct("150",150),
                        new ItemStruct("300",300)
                    };
                cbxSampleIntreval.InitCombox(items);
            }
            #endregion

            else
            {
                var items = new[]
                    {
                        new ItemStruct("1",1),
                        new ItemStruct("2",2),
                        new ItemStruct("3",3),
                        new ItemStruct("4",4),
                        new ItemStruct("6",6),
                        new ItemStruct("9",9),
                        new ItemStruct("10",10),
                        new ItemStruct("18",18),
                        new ItemStruct("36",36),
                        new ItemStruct("60",60),
                        new ItemStruct("90",90),
                        new ItemStruct("180",180),
                        new ItemStruct("360",360)
                    };
                cbxSampleIntreval.InitCombox(items);
            }
            // The default is the second entry, for example 2 in the 1, 2, 3 list or 9 in the 6, 9,
            // 10 list.
            cbxSampleIntreval.SelectedIndex = 1;
        }

        private void InitSignalUnit()
        {
            // Item values are the MeasureUnit numbers, which DataToUi, GetVal and the unit handler
            // compare against.
            var items = new[]
            {
                new ItemStruct(Lang.Tr("电流(%)"), (int)MechanicalProConfig.MeasureUnit.Current),
                new ItemStruct(Lang.Tr("速度(rpm)"), (int)MechanicalProConfig.MeasureUnit.Velocity)
            };
            cbxSingnalUnit.InitCombox(items);
            // Index 1 is velocity; the designer-wired handler then shows the rpm amplitude box and
            // the speed radio buttons.
            cbxSingnalUnit.SelectedIndex = 1;
        }

        private void InitAmplitude()
        {
            // An axis in alarm keeps the designer maximum of 1000 for the rpm amplitude; otherwise
            // the drive's maximum speed, parsed as an integer, becomes the limit.
            if (!InteractiveInterface.IsAlarm(SlaveAdd))
            {
                nudAmplitudeOne.Maximum = int.Parse(MachPropertiesComm.GetMaxSpeed(SlaveAdd));
            }
        }

        private void InitHistoryConfig()
        {
            // Twenty entries named P8-00 to P8-19; the zeros are only placeholders until values
            // are read from the drive.
            for (int i = 0; i < 20; i++)
            {
                _historyConfig.Add(new ServoParaVal($"P8-{i:D2}", 0));
            }

            if (!InteractiveInterface.IsLaterVersion("3730"))
            {
                return;
            }

            // The same two parameters that Enable sets to 0 on this firmware, so the snapshot can
            // restore them.
            _historyConfig.Add(new ServoParaVal("P3-09", 0));
            _historyConfig.Add(new ServoParaVal("P3-10", 0));
        }

        private void InitAxis()
        {
            // With no axis source the combo box stays empty.
            if(InteractiveInterface.GetAxisCount==null)
                return;

            //获得当前轴数
            var items =
                InteractiveInterface.GetAxisCount().ConvertAll(obj => new ItemStruct(
                    $"{(Lang.Nation == "zh-CHS" ? "轴" : "Axis")}{obj + 1}", obj));
            // Display text numbers axes from 1, while each item value is the zero-based number
            // that SlaveAdd returns.
            cbxAxis.InitCombox(items);
            cbxAxis.SelectedIndex = 0;
        }

        #endregion

        #region EventFun

        private void MechanicalProConfigForm_Load(object sender, EventArgs e)
        {
            // The snapshot is read after the controls are set up, because it needs the selected
            // axis.
            InitAllControls();
            ReadHistoryConfig();
        }

        private void MechanicalProConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first so the tick no longer queries the drive while the form closes.
            tmrEnableStatus.Stop();
            //不更改轴配置
            if (DialogResult != DialogResult.OK)
            {
                // Without an OK result the selected axis's settings are reset, so a cancelled
                // dialog does not keep the edits.
                Config.Reset();
            }

            if (!InteractiveInterface.IsSerialPortOpen())
            {
                return;
            }

            // Restores the snapshot and P8-23 only when the serial port is open.
            InteractiveInterface.WriteMultParam(SlaveAdd, _historyConfig);
            _sampPercentPara.Value = _beforeSampPercent;
            InteractiveInterface.WriteSingleParam(SlaveAdd, _sampPercentPara);
        }

        private void cbxAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the newly selected axis's stored settings and takes a fresh snapshot of that
            // axis's parameters.
            DataToUi();
            ReadHistoryConfig();
        }

        private void cbxSampleInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The stop-frequency limit and the total time are both worked out from the interval
            // value of the selected item.
            SetMaxStopFreq(Util.GetCombBoxItemValue(cbxSampleIntreval, cbxSampleIntreval.Text));
            SetTotalTime(Util.GetCombBoxItemValue(cbxSampleIntreval, cbxSampleIntreval.Text));
        }

        private void cbxSignalUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Util.GetCombBoxItemValue(cbxSingnalUnit, cbxSingnalUnit.Text) == (int)MechanicalProConfig.MeasureUnit.Velocity) //选择速度指令
            {
                // Velocity uses the box limited by the drive's maximum speed; current uses the box
                // with a maximum of 500.
                nudAmplitudeOne.Visible = true;
                nudAmplitudeTwo.Visible = false;
                // A splitter distance of 0 collapses the pane with the current-command radio
                // buttons, leaving the speed pair visible; the form width does the opposite.
                splMode.SplitterDistance = 0;
                ChangeSignalAmplitudeLabelText("(rpm)");
            }
            else //选择电流指令
            {
                nudAmplitudeTwo.Visible = true;
                nudAmplitudeOne.Visible = false;
                splMode.SplitterDistance = splMode.Width;
                ChangeSignalAmplitudeLabelText("(%)");
            }
        }

        #endregion

        #region FunBtnEvent

        private void btnEnable_Click(object sender, EventArgs e)
        {
            // The toggle refuses to do anything while the axis is in alarm.
            if (InteractiveInterface.IsAlarm(SlaveAdd))
            {
                Util.ShowInfoMsg(Lang.Tr($"当前轴{SlaveAdd+1}处于报警无法进行后续操作！"));
                return;
            }

            //零箝位模式下设置测速模式不会启动
            if ((InteractiveInterface.ReadSingleParam(SlaveAdd, new ServoParaVal("U0-22", 0)).Value>>1 & 1) == 1 && cbxSingnalUnit.Text==Lang.Tr("速度(rpm)"))
            {
                Util.ShowInfoMsg(Lang.Tr($"当前轴{SlaveAdd+1}处于零箝位模式下无法对速度环进行扫频，请退出该模式后重试！"));
                return;
            }

            // Not enabled yet: validate, store the settings, save and force P8-23, then configure
            // and enable. Otherwise the same click undoes all of this.
            if (!InteractiveInterface.IsEnable(SlaveAdd))
            {
                if (Util.IsNullOrEmpty(nudStopFreq, Lang.Tr("终止频率不能设置为空！")) ||
                Util.IsNullOrEmpty(nudAmplitudeOne, Lang.Tr("信号幅值不能设置为空！")) ||
                Util.IsNullOrEmpty(nudAmplitudeTwo, Lang.Tr("信号幅值不能设置为空！")))
                {
                    return;
                }

                // Must come before PbChirpSignalConfig so the chirp setup uses the values now in
                // the controls.
                UiToData();
                InteractiveInterface.BlankingLabel(sender, e);
                Config.ClearData();

                // The object returned by the read replaces the field, and its value is kept so it
                // can be restored later.
                _sampPercentPara = InteractiveInterface.ReadSingleParam(SlaveAdd, _sampPercentPara);
                _beforeSampPercent = _sampPercentPara.Value;
                _sampPercentPara.Value = 100;
                InteractiveInterface.WriteSingleParam(SlaveAdd, _sampPercentPara);

                #region    升级设置
                //速度模式下设置陷波器处于单段模式

                if (InteractiveInterface.IsLaterVersion("3730"))
                {
                    var paras = new List<ServoParaVal>
                    {
                        new ServoParaVal("P3-09", 0),
                        new ServoParaVal("P3-10", 0)
                    };
                    InteractiveInterface.WriteMultParam(SlaveAdd, paras);
                }

                #endregion

                // Once enabled, only Forward is usable and the settings are locked until the next
                // click.
                Config.PbChirpSignalConfig();
                Config.InitAndEnable();
                btnForward.Enabled = true;
                grpTestCondition.Enabled = false;
                grpTestMode.Enabled = false;
            }
            else
            {
                grpTestCondition.Enabled = true;
                grpTestMode.Enabled = true;
                btnForward.Enabled = false;
                Config.Reset();
                // The axis gets its saved parameters back, so the next Enable or another axis
                // starts from them.
                InteractiveInterface.WriteMultParam(SlaveAdd, _historyConfig);
                _sampPercentPara.Value = _beforeSampPercent;
                InteractiveInterface.WriteSingleParam(SlaveAdd, _sampPercentPara);
            }
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            // The shared timer is stopped during the sweep and always reopened in the finally
            // block.
            InteractiveInterface.CloseTimer();
            var isSuccessful = true;
            try
            {
                prgRead.Value = 0;
                prgRead.Visible = true;
                Cursor = Cursors.WaitCursor;

                ForwardDetermination();

                btnEnable.Enabled = true;
                MachPropertiesComm.SetRealTimeMonitorState(false);
            }
            catch (Exception ex)
            {
                // After logging, the exception is rethrown; the finally block still restores the
                // UI and marks the result as Cancel.
                Console.WriteLine(ex);
                isSuccessful = false;
                throw;
            }
            finally
            {
                btnForward.Enabled = false;
                InteractiveInterface.OpenTimer();
                Cursor = Cursors.Arrow;
                prgRead.Visible = false;
                MachPropertiesComm.SetRealTimeMonitorState(true);
                // Setting DialogResult on a form shown with ShowDialog closes it, so a finished
                // sweep ends the dialog and FormClosing keeps the settings only when the result is
                // OK.
                DialogResult = isSuccessful ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        #endregion

        private void tmrEnableStatus_Tick(object sender, EventArgs e)
        {
            // The null check covers a missing enable query, which leaves the default colour.
            btnEnable.BackColor = InteractiveInterface.IsEnable != null && InteractiveInterface.IsEnable(SlaveAdd)
                ? Color.Green
                : SystemColors.Control;
        }

        /// <summary>
        /// 进度条通知
        /// </summary>
        private void ProgressBarNotify(int value)
        {
            // Adds the increment but stops at Maximum; for example 16000 + 500 against 16384 sets
            // the bar to 16384.
            if (prgRead.Value + value <= prgRead.Maximum)
            {
                prgRead.Value += value;
                return;
            }

            prgRead.Value = prgRead.Maximum;
        }

        #region PublicFunc

        private void ForwardDetermination()
        {
            // The progress scale is 16384, which is the limit ProgressBarNotify clamps to.
            prgRead.Maximum = 16384;
            prgRead.Value = 0;
            Config.StartSweepFreq(SlaveAdd, Config.SamplingData, true, ProgressBarNotify);
        }

        /// <summary>
        /// Derives the highest stop frequency from the natural frequency and the interval, then
        /// moves the current value to that maximum, so every interval change resets the stop
        /// frequency.
        /// </summary>
        private void SetMaxStopFreq(int interval)
        {
            var info = MachPropertiesComm.GetDeviceInfo();
            int stopFreq;
            
            if (info.AddUp() || info.IsDS5C2OfTheSameKind)
            {
                // These devices get half the per-interval rate with no cap; for example 16000 / 2
                // / 2 = 4000.
                stopFreq = info.NaturalFrequency / interval / 2;
            }
            else
            {
                stopFreq = info.NaturalFrequency / interval;
                // Other devices are capped at 2000: 16000 / 2 = 8000, half of that is 4000, so
                // 2000 is used.
                stopFreq = stopFreq / 2 > 2000 ? 2000 : stopFreq / 2;
            }
          
            nudStopFreq.Maximum = stopFreq;
            nudStopFreq.Value = nudStopFreq.Maximum;
        }

        private void SetTotalTime(int interval)
        {
            var info = MachPropertiesComm.GetDeviceInfo();
            int totalTime;
            if (info.IsDS5C2OfTheSameKind)
            {
                // 8192 divided by samples per millisecond; for example natural frequency 16000 and
                // interval 2 give 8 per millisecond, so 8192 / 8 = 1024.
                totalTime = (int)Math.Floor(8192.0 / (info.NaturalFrequency / 1000.0 / interval));
            }
            else
            {
                // 4096 divided by samples per millisecond. The same example gives 512.
                totalTime = (int)Math.Floor(4096.0 / (info.NaturalFrequency / 1000.0 / interval));
            }

            txtTotalTime.Text = totalTime.ToString();
        }

        private void ChangeSignalAmplitudeLabelText(string unit)
        {
            // The label text must contain '(', since everything before the first one is kept and
            // the new unit is appended, for example "Amplitude(%)" becomes "Amplitude(rpm)".
            var index = lblSignalaAplitude.Text.IndexOf('(');
            var text = lblSignalaAplitude.Text;
            var subtext = text.Substring(0, index);
            lblSignalaAplitude.Text = $"{subtext}{unit}";
        }

        private void DataToUi()
        {
            // Setting the unit can raise its handler, which updates the amplitude boxes and the
            // splitter to match.
            Util.SetUIControl(cbxSampleIntreval, Config.SampleInterval);
            Util.SetUIControl(cbxSingnalUnit, Config.SignalUnit);

            // Only the radio pair for the stored unit is set; the other pair keeps its current
            // state.
            if (Config.SignalUnit == (short)MechanicalProConfig.MeasureUnit.Current)
            {
                rdoCurrentOrderOne.Checked = Config.Mode == (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_ICMD_IFB;
                rdoCurrentOrderTwo.Checked = !(Config.Mode == (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_ICMD_IFB);
            }
            else
            {
                rdoSpeedOrderOne.Checked = Config.Mode == (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_VCMD_IFB;
                rdoSpeedOrderTwo.Checked = !(Config.Mode == (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_VCMD_IFB);
            }

            Util.SetUIControl(nudStopFreq, Config.StopFreq);
        }

        private void UiToData()
        {
            Config.SampleInterval = (short)Util.GetCombBoxItemValue(cbxSampleIntreval, cbxSampleIntreval.Text);
            Config.SignalUnit = (short)Util.GetCombBoxItemValue(cbxSingnalUnit, cbxSingnalUnit.Text);
            // The start frequency and total time are parsed from read-only boxes, and the total
            // time is the value SetTotalTime last wrote.
            Config.StartFreq = short.Parse(txtStartFreq.Text);
            Config.StopFreq = (short)nudStopFreq.Value;
            Config.TotalTime = int.Parse(txtTotalTime.Text);

            // Mode, amplitude and sampling channels come from the unit and radio choices, handled
            // in GetVal.
            GetVal(Config);
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="config"></param>
        private void GetVal(MechanicalProConfig config)
        {
            // The first channel is the command, and the second follows the feedback radio button.
            // Each feedback channel and its entry in Names change together, so a new option has to
            // update both.
            if (Util.GetCombBoxItemValue(cbxSingnalUnit, cbxSingnalUnit.Text) == (int)MechanicalProConfig.MeasureUnit.Velocity)
            {
                config.Amplitude = (short)nudAmplitudeOne.Value;
                config.Mode = rdoSpeedOrderOne.Checked ? (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_VCMD_IFB : (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_VCMD_VFB;
                config.SamplingData.SampleChannel = rdoSpeedOrderOne.Checked ? new List<short> {1595, 517} : new List<short> {1595, 1576};
                config.SamplingData.Names[0] = Lang.Tr("速度指令|[rpm]");
                config.SamplingData.Names[1] = rdoSpeedOrderOne.Checked ? Lang.Tr("电流反馈|[%]") : Lang.Tr("速度反馈|[rpm]");
            }
            else
            {
                config.Amplitude = (short)nudAmplitudeTwo.Value;
                config.Mode = rdoCurrentOrderOne.Checked ? (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_ICMD_IFB : (short)MechanicalProConfig.MeasureMode.FCODE_CHIRP_INIT_ICMD_VFB;
                config.SamplingData.SampleChannel = rdoCurrentOrderOne.Checked ? new List<short> { 515, 517 } : new List<short> { 515, 1576 };
                config.SamplingData.Names[0] = Lang.Tr("电流指令|[%]");
                config.SamplingData.Names[1] = rdoCurrentOrderOne.Checked ? Lang.Tr("电流反馈|[%]") : Lang.Tr("速度反馈|[rpm]");
            }
        }

        private void ReadHistoryConfig()
        {
            // With the port closed the previous snapshot is kept, which on first load means the
            // placeholder zeros.
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                return;
            }
            // The list is replaced by the values read from the drive for the selected axis, which
            // are what FormClosing writes back. It is read again when the axis changes.
            _historyConfig = InteractiveInterface.ReadMultParam(SlaveAdd, _historyConfig);
            // P8-23 is read here too, so closing restores it even when Enable was never used.
            _beforeSampPercent = InteractiveInterface.ReadSingleParam(SlaveAdd, _sampPercentPara).Value;
        }
        #endregion
    }
}
