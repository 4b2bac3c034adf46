/*
 * Runs the live servo waveform monitor: it samples up to four channels from the connected slaves,
 * plots them on a ZedGraph chart, records them, saves and loads .rsvm files, plays them back and
 * exports CSV. Per-channel controls are kept in four index-aligned lists, where position i is
 * channel i, and RtMonitorConfig holds the persisted copy of their values. StartMonitor copies the
 * UI into RtMonitorConfig and RtMonitor and then starts tmrRefresh. Each refresh tick calls
 * RtMonitor.Refresh with AddValue, which extends the rolling curves and fills _saveRealTimeData
 * while recording is on. Playback runs the other way: RefreshForm turns a loaded RealTimeDatas
 * into _historyLists, and timeDraw replays those samples one index per tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace ServoWaveformCurve.RealtimeMonitor
{
    public partial class RealTimeMonitor : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Gates the color, visibility and display-axis handlers so they only touch curves that
        /// exist. Refresh, playback and DrawAllCurve set it to true; ChangeChannel and
        /// toolClose_Click set it to false.
        /// </summary>
        private bool _hasChart;
        /// <summary>
        /// Counts tmrRecord ticks (one per second) toward the 10-minute automatic recording stop.
        /// toolRecord_Click and toolClose_Click reset it to 0, and toolStop_Click stores
        /// Environment.TickCount in it.
        /// </summary>
        private int _tickStart;
        /// <summary>
        /// Index of the next sample that timeDraw_Tick will plot from every list in _historyLists.
        /// </summary>
        private int _playIndex;
        /// <summary>
        /// True while playback runs; DelayedTimerRestart checks it and leaves tmrRefresh stopped
        /// during playback.
        /// </summary>
        private bool _playFlag;
        /// <summary>
        /// While true, AddValue also appends every incoming sample to _saveRealTimeData.SampData.
        /// </summary>
        private bool _recordFlag;

        //用于单例模式
        private static RealTimeMonitor _mInstance;

        //用于关闭时定时器回调的标志
        private volatile bool _isClosing = false;

        /// <summary>
        /// Wall-clock time shown in the status bar; it starts at the recording start time, or at
        /// the file's stored time during playback.
        /// </summary>
        private DisplayTime _tmpDisplayTime;//用于界面显示时间
        /// <summary>
        /// Elapsed recording or playback time. Its Today field holds a day count as a decimal
        /// string, not a date.
        /// </summary>
        private DisplayTime _recordingTiming;//用于显示录制时长

        //刷新计数，每隔若干次做一次整体重绘
        private int _refreshCounter;
        /// <summary>
        /// Every 10th refresh tick only invalidates the chart instead of repainting it
        /// synchronously.
        /// </summary>
        private const int FULL_REFRESH_INTERVAL = 10;

        /// <summary>
        /// Hour, Min and Sec are advanced by hand in tmrRecord_Tick, with carries at 60 and 24.
        /// </summary>
        private struct DisplayTime
        {
            public string Today;
            public int Hour;
            public int Min;
            public int Sec;
        }

        /// <summary>
        /// Each read invokes the GetAxisCount delegate again, so callers get whatever slave
        /// addresses the delegate returns at that moment.
        /// </summary>
        private List<byte> SlaveAdds
        {
            get
            {
                return InteractiveInterface.GetAxisCount.Invoke();
            }
        }

        /// <summary>
        /// Channel code combo boxes, in the same order as _channelDisplayAxis, _channelStationNo,
        /// _channelColorBtn and _channelShow.
        /// </summary>
        private List<ComboBox> _channelSet = new List<ComboBox>();
        private List<ComboBox> _channelDisplayAxis = new List<ComboBox>();
        private List<ComboBox> _channelStationNo = new List<ComboBox>();
        private List<Button> _channelColorBtn = new List<Button>();
        private List<CheckBox> _channelShow = new List<CheckBox>();
        /// <summary>
        /// Rolling point lists that RtMonitor.InitMonitor receives and AddValue appends live
        /// samples to.
        /// </summary>
        private List<RollingPointPairList> _lists = new List<RollingPointPairList>();
        /// <summary>
        /// One list of recorded values per non-zero channel of the loaded file; playback and
        /// DrawAllCurve read from here.
        /// </summary>
        private readonly List<List<double>> _historyLists = new List<List<double>>();

        /// <summary>
        /// Acts as the buffer for a recording in progress and also holds the data of an opened
        /// file.
        /// </summary>
        private RealTimeDatas _saveRealTimeData = new RealTimeDatas();

        /// <summary>
        /// One button per slave; each Tag holds the slave address as a byte, which btnEnable_Click
        /// and tmrEnable_Tick cast back.
        /// </summary>
        private List<Button> _enableButtons = new List<Button>();

        /// <summary>
        /// Lazily creates the single form and creates a new one once the previous form has been
        /// disposed, which FormClosed does.
        /// </summary>
        public static RealTimeMonitor Instance
        {
            get
            {
                if (_mInstance == null || _mInstance.IsDisposed)
                {
                    _mInstance = new RealTimeMonitor();
                }
                return _mInstance;
            }
        }

        /// <summary>
        /// When set before the form loads, RealTimeMonitor_Load shows Datas from FilePath and then
        /// clears the flag.
        /// </summary>
        public bool IsOpenFile;

        public RealTimeDatas Datas;

        public string FilePath;

        /// <summary>
        /// InitEnableSetting runs first because it builds the per-slave enable buttons into
        /// gbxEnable. The settings controls start disabled when the serial port is closed.
        /// </summary>
        public RealTimeMonitor()
        {
            InitializeComponent();
            InitEnableSetting();
            InitAllControls();
            StartBtn.Text = Lang.Tr("开始");

            if (!InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                ChangeControlEnable(false);
            }
        }

        /// <summary>
        /// Exposes Change_RTControlsState so other code can subscribe it to connection-state
        /// changes.
        /// </summary>
        public EventHandler GetHandler()
        {
            return Change_RTControlsState;
        }

        /// <summary>
        /// An argument that is not a ControlEnableState counts as disabled. Only an enable event
        /// reloads the channel lists, so codes are re-read once the device is reachable.
        /// </summary>
        private void Change_RTControlsState(object sender, EventArgs e)
        {
            ControlEnableState ctrSts = e as ControlEnableState;
            ChangeControlEnable(ctrSts != null && ctrSts.EnableState);
            if (ctrSts == null || !ctrSts.EnableState)
                return;
            InitAllChannelComboBox();
        }

        #region 初始化函数

        /// <summary>
        /// The ValueChanged handlers are attached after InitSampleFreqAndTimes, so values loaded
        /// from config are applied without the frequency/time coupling adjusting them.
        /// </summary>
        private void InitAllControls()
        {
            InitAllChannelComboBox();
            InitChannelDisplayAxis();
            InitFormShow();
            InitAllChannelColorBtn();
            InitSampleFreqAndTimes();
            nudSampleFre.ValueChanged += nudSample_ValueChanged;
            nudSampleTime.ValueChanged += nudSample_ValueChanged;
            InitZedGraph(zedGraphControl1);
            RtMonitor.InitHistoryConfig(SlaveAdds);

            StartBtn.Focus();
        }

        /// <summary>
        /// 初始化ZedGraph的节点属性
        /// </summary>
        /// <param name="z"></param>
        private void InitZedGraph(ZedGraphControl z)
        {
            // Creates four Y axes in total: the original plus three hidden clones. Display-axis
            // values are later used directly as indexes into YAxisList, so they must stay in the
            // range 0 to 3.
            GraphPane g = z.GraphPane;
            g.Title.IsVisible = false;
            g.XAxis.Title.IsVisible = false;//不显示标题
            g.YAxis.Title.IsVisible = false;
            g.XAxis.Scale.FontSpec.Size = 7;
            g.XAxis.Title.FontSpec.Size = 7;
            g.YAxis.Scale.FontSpec.Size = 7;
            g.YAxis.Title.FontSpec.Size = 7;
            g.Legend.FontSpec.Size = 7;
            for (int i = 0; i < 3; i++)
            {
                // Cloning keeps the font sizes already set on the primary Y axis.
                g.YAxisList.Add(g.YAxis.Clone());
                g.YAxisList[i + 1].IsVisible = false;
            }
            g.YAxisList.ForEach(y =>
            {
                // Draws tick labels inside the plot area so the extra Y axes do not push the chart
                // inward.
                y.Scale.Align = AlignP.Inside;
                y.Scale.MinorStepAuto = true;
                y.Scale.MajorStepAuto = true;
                y.MinorTic.IsOpposite = false;
                y.MajorTic.IsOpposite = false;

            });

            //禁止默认菜单
            //由于菜单是右键显示，导致无法在另外的方法中禁掉菜单
            z.ContextMenuBuilder += z_ContextMenuBuilder;

            //显示鼠标点处的坐标值
            z.IsShowPointValues = true;

            // Starts with no curves; curves are only added by monitoring, DrawAllCurve or
            // SetPlaybackSettings.
            z.GraphPane.CurveList.Clear();
            z.AxisChange();
            z.Refresh();
        }

        /// <summary>
        /// 初始化所有的下拉选项
        /// </summary>
        private void InitAllChannelComboBox()
        {
            // The loop indexes channelSet directly, so RtSampleChannel is expected to hold no more
            // than four entries. Each value is shown as four hex digits; for example, 418 becomes
            // "01A2".
            List<ComboBox> channelSet = new List<ComboBox> { channelOne, channelTwo, channelThree, channelFour };
            InitControl.InitAllComboBox(channelSet);

            for (int i = 0; i < RtMonitorConfig.RtSampleChannel.Count; i++)
            {
                //由于falsh空间不够了，现在RtSampleChannel只存储对应的值，显示需要根据当前的下拉列表计算
                //RtMonitorConfig.RtSampleChannel[i] = 配置文件读取的，然后在实际设置确定的
                channelSet[i].Text = (RtMonitorConfig.RtSampleChannel[i]).ToString("X4"); //16进制写入
            }
            // Replaces the shared list so later handlers see these exact combo instances in
            // channel order.
            _channelSet = channelSet;
        }

        /// <summary>
        /// 初始化显示轴
        /// </summary>
        private void InitChannelDisplayAxis()
        {
            // Display-axis selectors; their values choose which of the four Y axes a curve uses.
            List<ComboBox> displayAxis = new List<ComboBox> { comboBox1, comboBox2, comboBox3, comboBox4 };
            InitControl.InitDisplayAxis(displayAxis);

            for (int i = 0; i < RtMonitorConfig.ChannelDisplayAxis.Count; i++)
            {
                displayAxis[i].SetUIControl(RtMonitorConfig.ChannelDisplayAxis[i]);
            }
            _channelDisplayAxis = displayAxis;
        }

        /// <summary>
        /// 初始化4个通道的颜色按钮
        /// </summary>
        private void InitAllChannelColorBtn()
        {
            // Color buttons and visibility check boxes are indexed like the channel combos; config
            // entries beyond four would overflow these lists.
            var color = new List<Button> { channel1color, channel2color, channel3color, channel4color };
            var display = new List<CheckBox> { checkBox1, checkBox2, checkBox3, checkBox4 };
            for (int i = 0; i < RtMonitorConfig.ChannelColor.Count; i++)
            {
                color[i].BackColor = RtMonitorConfig.ChannelColor[i];
            }

            for (int i = 0; i < RtMonitorConfig.ChannelVisible.Count; i++)
            {
                display[i].Checked = RtMonitorConfig.ChannelVisible[i];
            }
            _channelColorBtn = color;
            _channelShow = display;
        }

        /// <summary>
        /// 采样频率、采样次数控件初始化
        /// </summary>
        private void InitSampleFreqAndTimes()
        {
            // NumericUpDown throws ArgumentOutOfRangeException if a config value lies outside the
            // 1 to 65535 range set in the designer.
            nudSampleFre.Value = RtMonitorConfig.SampFreq;
            nudSampleTime.Value = RtMonitorConfig.SampTimes;
        }

        private void InitFormShow()
        {
            InitStationNo();
        }

        /// <summary>
        /// 初始化画线显示的轴
        /// </summary>
        private void InitStationNo()
        {
            // Station selectors pick which slave each channel samples from.
            List<ComboBox> stationNo = new List<ComboBox> { cbxAxisOne, cbxAxisTwo, cbxAxisThree, cbxAxisFour };
            InitControl.InitStationNo(stationNo);

            for (int i = 0; i < RtMonitorConfig.ChannelStationNo.Count; i++)
            {
                stationNo[i].SetUIControl(RtMonitorConfig.ChannelStationNo[i]);
                // A stored station that matches no list entry falls back to the first entry, so
                // GetCombBoxItemValue later has text to read.
                if (stationNo[i].SelectedIndex == -1)
                {
                    stationNo[i].SelectedIndex = 0;
                }
            }
            _channelStationNo = stationNo;
        }

        /// <summary>
        /// 获取录制的数据信息
        /// </summary>
        private void InitSaveData()
        {
            // Captures the recording's start time and sampling settings; these are stored in the
            // file and restored for playback.
            _saveRealTimeData = new RealTimeDatas
            {
                hour = _tmpDisplayTime.Hour,
                min = _tmpDisplayTime.Min,
                sec = _tmpDisplayTime.Sec,
                today = _tmpDisplayTime.Today,
                sampFreq = nudSampleFre.Value,
                times = nudSampleTime.Value,
            };

            // Adds one empty sample list per channel combo, keeping SampData and ChannelSet
            // aligned with channel order.
            _channelSet.ForEach(item =>
            {
                _saveRealTimeData.SampData.Add(new List<double>());
                //此处需要兼容之前保存下来的，包含这种名字的情况
                //取数据时，先取下拉数据，不存在才从配置文件中获得的数据
                //当结果不为0，且含有自定义的下拉表里，便保存那个下拉列表里面的名字
                //当结果不为0，但是没有在下拉表里面，就取到配置文件里面的名字（如果需要修改，需要连接下位机）
                //解决了兼容之前保存文件的问题
                //如果能够连接到通信，就将配置文件的名字改为当前的名字
                var channel = CurveUtility.IsExistNameInComboBox(item) ? short.Parse(item.GetUIControl()) : short.Parse(item.Text, NumberStyles.HexNumber);
                _saveRealTimeData.ChannelSet.Add(channel.ToString());
            });

            _channelStationNo.ForEach(item =>
            {
                if (string.IsNullOrEmpty(item.Text))
                    return;
                // Stations with empty text are skipped, so AxisSet can hold fewer than four
                // entries; LoadPlayData checks its count.
                _saveRealTimeData.AxisSet.Add(item.GetCombBoxItemValue(item.Text));
            });
        }

        /// <summary>
        /// 初始化4个轴的使能按钮
        /// </summary>
        private void InitEnableSetting()
        {
            // Rebuilds the enable area from scratch: one label and one button per slave, in the
            // order SlaveAdds returns.
            _enableButtons.Clear();

            TableLayoutPanel tmpPanel = new TableLayoutPanel()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = SlaveAdds.Count,
            };

            tmpPanel.Refresh();

            for (int i = 0; i < tmpPanel.ColumnStyles.Count; i++)
            {
                tmpPanel.ColumnStyles[i].SizeType = (i == 0) ? SizeType.AutoSize : SizeType.Percent;
            }

            for (int i = 0; i < tmpPanel.RowStyles.Count; i++)
            {
                tmpPanel.RowStyles[i].SizeType = SizeType.AutoSize;
            }

            // Scales the button size by the screen DPI; at 144 dpi, 78x23 becomes 117x34.
            float dpiY;
            using (Graphics g = this.CreateGraphics()) dpiY = g.DpiY;
            SlaveAdds.ForEach(slaveAddr =>
            {
                // IndexOf returns the first match, so the row is the address's first position in
                // the list.
                int index = SlaveAdds.IndexOf(slaveAddr);
                var tmpLabel = new Label()
                {
                    AutoSize = true,
                    Text = $"Axis-{index + 1}：",
                    Dock = DockStyle.None,
                    Anchor = AnchorStyles.Left,
                };

                // Buttons stay disabled until tmrEnable_Tick confirms the port is open. Only the
                // English UI auto-sizes them, to fit the longer caption.
                var tmpButton = new Button()
                {
                    Text = Lang.Nation == "zh-CHS" ? "软件使能" : "Software Enable",
                    Tag = slaveAddr,
                    Dock = DockStyle.None,
                    Enabled = false,
                    Anchor = AnchorStyles.Right, //居右显示
                    Margin = new Padding(1),//加果不设置上下左右间距，很难把4个轴挤到一个窗口。
                    BackColor = SystemColors.Control,
                    Size = new System.Drawing.Size((int)(78 * dpiY / 96), (int)(23 * dpiY / 96)),
                    AutoSize = Lang.Nation == "en",
                };

                tmpButton.Click += btnEnable_Click;
                _enableButtons.Add(tmpButton);
                tmpPanel.Controls.Add(tmpLabel, 0, index);
                tmpPanel.Controls.Add(tmpButton, 1, index);
            });

            // Clearing first replaces any panel from an earlier call instead of stacking a second
            // one.
            gbxEnable.Controls.Clear();
            gbxEnable.Controls.Add(tmpPanel);
        }
        #endregion

        #region 数据转化
        /// <summary>
        /// 界面数据转化到RtMonitorConfig
        /// </summary>
        private void UiToData()
        {
            // All five config lists are rebuilt from the controls, so each ends up with one entry
            // per channel combo, in channel order.
            RtMonitorConfig.RtSampleChannel.Clear();
            RtMonitorConfig.ChannelColor.Clear();
            RtMonitorConfig.ChannelVisible.Clear();
            RtMonitorConfig.ChannelDisplayAxis.Clear();
            RtMonitorConfig.ChannelStationNo.Clear();

            for (int i = 0; i < _channelSet.Count; i++)
            {
                //此处改为将实际的对象值传入RtSampleChannel
                RtMonitorConfig.RtSampleChannel.Add(CurveUtility.GetChannelConfigVal(_channelSet[i]));
                RtMonitorConfig.ChannelColor.Add(_channelColorBtn[i].BackColor);
                RtMonitorConfig.ChannelVisible.Add(_channelShow[i].Checked);
                RtMonitorConfig.ChannelDisplayAxis.Add(_channelDisplayAxis[i].GetCombBoxItemValue(_channelDisplayAxis[i].Text));
                RtMonitorConfig.ChannelStationNo.Add(_channelStationNo[i].GetCombBoxItemValue(_channelStationNo[i].Text));
            }
            // The casts drop any fractional part; the spin boxes use the designer's decimal
            // settings.
            RtMonitorConfig.SampFreq = (int)nudSampleFre.Value;
            RtMonitorConfig.SampTimes = (int)nudSampleTime.Value;
        }

        /// <summary>
        /// Keeps only channels with a non-zero code, paired with their station. For example, codes
        /// [418, 0, 3, 0] with stations [1, 1, 2, 1] give channels [418, 3] and axes [1, 2].
        /// </summary>
        private void SetRTMonitorInfo()
        {
            RtMonitor.RtSampleChannel.Clear();
            RtMonitor.RtSampleAxis.Clear();
            for (int i = 0; i < RtMonitorConfig.RtSampleChannel.Count; i++)
            {
                if (RtMonitorConfig.RtSampleChannel[i] != 0)
                {
                    RtMonitor.RtSampleChannel.Add(RtMonitorConfig.RtSampleChannel[i]);
                    RtMonitor.RtSampleAxis.Add(RtMonitorConfig.ChannelStationNo[i]);
                }
            }
        }
        #endregion

        #region 监听事件

        /// <summary>
        /// Registers the state handler, hands the recording buffer to the shared comm layer, and
        /// resets play, record and Y-axis color flags.
        /// </summary>
        private void RealTimeMonitor_Load(object sender, EventArgs e)
        {
            WaveformCurveComm.AddChangeRTControlsState.Invoke();
            WaveformCurveComm.SetRealData.Invoke(_saveRealTimeData);
            _playFlag = false;
            _recordFlag = false;
            RtMonitor.IsChangeYAxisColor = false;

            if (InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                // With the port open: restores the stored monitor config, writes each channel to
                // the device, clears the device channels, then starts the background reader with
                // ThreadFlag on and MonitorFlag off. MonitorFlag stays off until StartMonitor sets
                // it.
                RtMonitor.ReadHistoryConfig(SlaveAdds);
                for (int i = 0; i < _channelSet.Count; i++)
                {
                    ChangeChannel(_channelSet[i], _channelStationNo[i]);
                }
                // ChangeChannel sets _hasChart to false, so it is recomputed here from the curves
                // actually present.
                _hasChart = zedGraphControl1.GraphPane.CurveList.Count > 0;

                RtMonitor.ClearChannel(SlaveAdds);
                RtMonitor.MonitorFlag = false;
                RtMonitor.ThreadFlag = true;

                tmrEnable.Start();

                //监听使能
                ThreadPool.QueueUserWorkItem(RtMonitor.ReadData, SlaveAdds);
            }

            // A file requested before opening is shown after the live setup, so its data replaces
            // whatever the setup drew.
            if (IsOpenFile)
            {
                RefreshForm(Datas, FilePath);
                IsOpenFile = false;
            }
        }

        private void RealTimeMonitor_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 标记正在关闭，阻止定时器重启
            _isClosing = true;

            // Both timers stop before UiToData, so no tick runs against controls while the config
            // is being saved.
            InteractiveInterface.BlankingLabel?.Invoke(sender, e); //窗口关闭把主界面的开始扫描取消

            // 停止所有定时器
            tmrEnable.Stop();
            tmrRefresh.Stop();

            // The UI is copied into RtMonitorConfig and RtMonitor before WriteHistoryConfig, so
            // the history file gets the latest channel settings.
            UiToData();
            SetRTMonitorInfo();
            _saveRealTimeData.SampData.Clear();

            // Clearing ThreadFlag is what lets the ReadData loop started in Load exit.
            RtMonitor.MonitorFlag = false;
            RtMonitor.ThreadFlag = false;

            RtMonitor.WriteHistoryConfig(SlaveAdds);

            // Disposing the singleton makes the next Instance access create a new form.
            Instance.Dispose();//释放单例对象
        }

        /// <summary>
        /// Find(...)[0] expects ZedGraph's default menu to contain an item named "set_default"; its
        /// click is extended to rescale all axes.
        /// </summary>
        private void z_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            ToolStripMenuItem export = new ToolStripMenuItem { Name = "export" };
            export.Click += zedGraphControl1_ExportData;
            menuStrip.Items.Add(export);
            menuStrip.Items.Find("set_default", false)[0].Click += zedGraphControl1_ResetScale;
            ZedGraphEvent.ZedGraphMenuStyle(menuStrip);
        }

        //右键菜单的剧中按钮
        private void zedGraphControl1_ResetScale(object sender, EventArgs e)
        {
            RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
        }

        /// <summary>
        /// Repaints after zooming or panning. Returning false lets ZedGraph still run its own
        /// mouse-up handling.
        /// </summary>
        private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            zedGraphControl1.Refresh();
            return false;
        }

        private void zedGraphControl1_ExportData(object sender, EventArgs e)
        {
            // Only the first curve is checked for points, because WriteCsv builds its rows from
            // that curve.
            GraphPane pane = zedGraphControl1.GraphPane;
            //数据是否为0
            if (pane.CurveList.Count == 0 || pane.CurveList[0].Points.Count == 0)
            {
                Util.ShowInfoMsg(Lang.Tr("当前无可导出的数据！"));
                return;
            }

            SaveFileDialog file = new SaveFileDialog { Filter = "CSV|*.csv", FileName = WaveformCurveComm.GetSaveFileName.Invoke() };
            if (file.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            WriteCsv(file.FileName, pane.CurveList);
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// The Tag holds the slave address set in InitEnableSetting, so this sends a software
        /// enable to that slave only.
        /// </summary>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if (button == null)
                return;
            CurveUtility.SoftEnable((byte)button.Tag);
        }

        /// <summary>
        /// Runs at the WinForms Timer default interval of 100 ms. Buttons are enabled only while
        /// the port is open, and turn green while the slave reports it is enabled.
        /// </summary>
        private void tmrEnable_Tick(object sender, EventArgs e)
        {
            _enableButtons.ForEach(button =>
            {
                byte slaveAddr = (byte)button.Tag;
                button.Enabled = null != InteractiveInterface.IsSerialPortOpen && InteractiveInterface.IsSerialPortOpen.Invoke();
                button.BackColor = (null != InteractiveInterface.IsEnable && InteractiveInterface.IsEnable(slaveAddr)) ? Color.Green : SystemColors.Control;
            });
        }

        /// <summary>
        /// The button caption doubles as the state: the translated "开始" means idle, any other text
        /// means monitoring.
        /// </summary>
        private void StartBtn_Click(object sender, EventArgs e)
        {
            if (StartBtn.Text == Lang.Tr("开始"))
            {
                StartMonitor();
            }
            else
            {
                StopMonitor();
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the color unchanged; on OK, every plotted curve's color is
        /// re-read from all four buttons.
        /// </summary>
        private void ChannelColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (!dlg.ShowDialog().Equals(DialogResult.OK)) return;
            ((Button)sender).BackColor = dlg.Color;
            ChangeCurveColor();
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCurveVisible();
        }

        private void displayAxis_SelectedIndexChange(object sender, EventArgs e)
        {
            ChangeCurveDisplayAxis();
        }

        /// <summary>
        /// 站号修改时改变对应的通道
        /// </summary>
        private void stationNo_SelectedIndexChange(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen.Invoke()) return;

            ComboBox tmpCbbStationNo = (ComboBox)sender;
            int tmpIndex = _channelStationNo.IndexOf(tmpCbbStationNo);
            if (tmpIndex == -1)
                return;

            //修改当前通道
            ChangeChannel(_channelSet[tmpIndex], tmpCbbStationNo);
        }

        /// <summary>
        /// Accepts only a-f (97-102), A-F (65-70), characters Char.IsNumber treats as numeric, and
        /// backspace (8). Enter (13) is blocked from the text but moves focus to the chart, which
        /// fires channel_Leave and applies the code.
        /// </summary>
        private void channel_KeyPress(object sender, KeyPressEventArgs e)
        {
            //来设置只能输入哪些字符
            e.Handled = (e.KeyChar < 97 || e.KeyChar > 102) && (e.KeyChar < 65 || e.KeyChar > 70) && (!Char.IsNumber(e.KeyChar));//处理事件  
            if (e.KeyChar == 8)//这是允许输入退格键  
            {
                e.Handled = false;
            }
            if (e.KeyChar == 13)
            {
                zedGraphControl1.Focus();
            }
        }

        /// <summary>
        /// 通道输入框失去焦点时修改当前通道
        /// </summary>
        private void channel_Leave(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen.Invoke())
                return;

            ComboBox tmpCbbChannel = (ComboBox)sender;
            int tmpIndex = _channelSet.IndexOf(tmpCbbChannel);
            if (tmpIndex == -1)
                return;
            //修改当前通道
            ChangeChannel(tmpCbbChannel, _channelStationNo[tmpIndex]);
        }

        /// <summary>
        /// 采样频率、采样次数控件联动设置，保证采样频率 <= 采样次数
        /// </summary>
        private void nudSample_ValueChanged(object sender, EventArgs e)
        {
            if (nudSampleTime.Value < nudSampleFre.Value)
                nudSampleTime.Value = nudSampleFre.Value;
        }

        /// <summary>
        /// Loading is refused while live sampling runs, because the file replaces the chart and the
        /// channel settings.
        /// </summary>
        private void toolOpen_Click(object sender, EventArgs e)
        {
            if (RtMonitor.MonitorFlag)
            {
                Util.ShowInfoMsg(Lang.Tr("请先关闭实时采集！"));
                return;
            }

            RealTimeDataSave load = new RealTimeDataSave();
            OpenFileDialog file = new OpenFileDialog { Filter = "RSVM|*.rsvm", RestoreDirectory = true };
            if (file.ShowDialog() != DialogResult.OK) return;

            try
            {
                load.ReadSampleData(file.FileName);
                // Only the first record in the file is shown; any error in reading or drawing is
                // reported instead of thrown.
                RefreshForm(load.saveSampData[0], file.FileName);
            }
            catch (Exception ex)
            {
                Util.ShowErrMsg(Lang.Tr("打开文件出错：") + ex.Message);
            }
        }

        /// <summary>
        /// 加载采集数据并刷新界面
        /// </summary>
        /// <param name="sm">采集数据</param>
        /// <param name="fileName">采集数据路径</param>
        public void RefreshForm(RealTimeDatas sm, string fileName)
        {
            InitFormShow();
            _saveRealTimeData = sm;

            LoadPlayData();
            DrawAllCurve();
            toolStop.Enabled = true;//真要打开才允许播放
            ChangeControlEnable(false);
            toolStripFilePath.Text = $"{Lang.Tr("文件路径：")}{fileName}";
        }

        //关闭文件
        private void toolClose_Click(object sender, EventArgs e)
        {
            if (toolStripFilePath.Text != string.Empty)
            {
                ChangeControlEnable(true);
                toolStop.Enabled = false; //先关闭（打开文件才允许播放）
                toolStripTime.Text = string.Empty;
                toolStripRecordingTiming.Text = string.Empty;
                toolStripFilePath.Text = string.Empty;
                _saveRealTimeData = new RealTimeDatas();
            }
            if (_playFlag)
            {
                timeDraw.Stop();
                tmrRecord.Stop();
                toolStop.Text = Lang.Tr("播放");
                toolStop.Image = imageList1.Images[2];
                _playFlag = !_playFlag;
            }
            _hasChart = false;
            zedGraphControl1.GraphPane.CurveList.Clear();
            RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
            _tickStart = 0;
        }

        #region 播放、录制等功能
        /// <summary>
        /// Play/pause toggle. When the play index has reached the end, including right after
        /// DrawAllCurve, both clocks restart from the file's start time and empty curves are
        /// rebuilt.
        /// </summary>
        private void toolStop_Click(object sender, EventArgs e)
        {
            _tickStart = Environment.TickCount;
            _playFlag = !_playFlag;
            if (_playFlag)
            {
                if (_playIndex >= _historyLists[0].Count)
                {
                    _tmpDisplayTime.Today = _saveRealTimeData.today;
                    _tmpDisplayTime.Hour = _saveRealTimeData.hour;
                    _tmpDisplayTime.Min = _saveRealTimeData.min;
                    _tmpDisplayTime.Sec = _saveRealTimeData.sec;
                    _recordingTiming.Today = "0";
                    _recordingTiming.Hour = 0;
                    _recordingTiming.Min = 0;
                    _recordingTiming.Sec = 0;
                    _playIndex = 0;
                    zedGraphControl1.GraphPane.CurveList.Clear();
                    RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
                    SetPlaybackSettings();
                }
                //采样频率 / 采样通道个数，
                //比如录制的时候，采样通道为3，频率，100HZ /3 = 33.3 算不尽，锁步误差存在
                timeDraw.Interval = Math.Max(1, 1000 / Math.Max(1, (int)_saveRealTimeData.sampFreq / _saveRealTimeData.ChannelSet.FindAll(c => c != "0").Count));
                timeDraw.Start();
                tmrRecord.Start();
                toolStop.Text = Lang.Tr("暂停");
                toolStop.Image = imageList1.Images[1];
            }
            else
            {
                timeDraw.Stop();
                tmrRecord.Stop();
                toolStop.Text = Lang.Tr("播放");
                toolStop.Image = imageList1.Images[2];
            }
        }



        /// <summary>
        /// Recording starts only the clock and the buffer; samples arrive through AddValue while
        /// monitoring runs.
        /// </summary>
        private void toolRecord_Click(object sender, EventArgs e)
        {
            _recordFlag = !_recordFlag;
            if (_recordFlag)
            {
                _tmpDisplayTime.Today = System.DateTime.Today.ToString("yyyy-MM-dd");
                _tmpDisplayTime.Hour = System.DateTime.Now.Hour;
                _tmpDisplayTime.Min = System.DateTime.Now.Minute;
                _tmpDisplayTime.Sec = System.DateTime.Now.Second;

                //录时间初始化为0,重新开始记时
                _tickStart = 0;
                _recordingTiming.Today = "0";
                _recordingTiming.Hour = 0;
                _recordingTiming.Min = 0;
                _recordingTiming.Sec = 0;

                InitSaveData();
                toolRecord.Text = Lang.Tr("停止");
                tmrRecord.Start();
            }
            else
            {
                SaveRecord();
            }
        }

        /// <summary>
        /// Adds one sample per channel per tick at x = index / (frequency / channel count). For
        /// example, 100 Hz with 2 channels gives 50 samples per second, so index 25 is plotted at
        /// 0.5 s.
        /// </summary>
        private void timeDraw_Tick(object sender, EventArgs e)
        {
            if (zedGraphControl1.GraphPane.CurveList.Count <= 0) return;

            List<IPointListEdit> lists = new List<IPointListEdit>();
            for (int i = 0; i < _historyLists.Count; i++)
            {
                // Assumes the first _historyLists.Count curves belong to playback in the same
                // order; a curve that is not a LineItem with editable points skips the tick.
                LineItem li = zedGraphControl1.GraphPane.CurveList[i] as LineItem;
                if (li == null)
                    return;
                IPointListEdit list = li.Points as IPointListEdit;
                if (list == null)
                    return;
                lists.Add(list);
            }
            double xValue = _playIndex / (double)(nudSampleFre.Value / _historyLists.Count);
            for (int i = 0; i < _historyLists.Count; i++)
            {
                if (_playIndex < _historyLists[i].Count)
                {
                    lists[i].Add(xValue, _historyLists[i][_playIndex]);
                }
                else
                {
                    // Playback stops as soon as any channel runs out of samples.
                    timeDraw.Stop();
                    tmrRecord.Stop();
                    toolStop.Text = Lang.Tr("播放");
                    toolStop.Image = imageList1.Images[2];
                    _playFlag = false;
                }
            }
            _playIndex++;
            //自动移动x轴
            var tmpScale = zedGraphControl1.GraphPane.XAxis.Scale;
            // Scrolls once x passes the last major step. For example, Max 10 with step 1 and x
            // 9.02 gives Max 10.02 and Min 10.02 minus Window.
            if (xValue > tmpScale.Max - tmpScale.MajorStep)
            {
                tmpScale.Max = xValue + tmpScale.MajorStep;
                tmpScale.Min = tmpScale.Max - RtMonitor.Window;
            }
            _hasChart = true;
            RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
        }

        /// <summary>
        /// Ticks once per second (Interval 1000) during both recording and playback, advancing the
        /// wall clock and the elapsed clock together.
        /// </summary>
        private void tmrRecord_Tick(object sender, EventArgs e)
        {
            _tickStart += 1;
            _tmpDisplayTime.Sec += 1;

            if (_tmpDisplayTime.Sec >= 60)
            {
                _tmpDisplayTime.Sec = 0;
                _tmpDisplayTime.Min++;
            }
            if (_tmpDisplayTime.Min >= 60)
            {
                _tmpDisplayTime.Min = 0;
                _tmpDisplayTime.Hour++;
            }
            // The wall clock wraps at 24 h without advancing the date string; the elapsed clock
            // instead increments its day count.
            if (_tmpDisplayTime.Hour >= 24)
            {
                _tmpDisplayTime.Hour = 0;
            }
            toolStripTime.Text = $" {_tmpDisplayTime.Today} {_tmpDisplayTime.Hour:D2}:{_tmpDisplayTime.Min:D2}:{_tmpDisplayTime.Sec:D2}";




            _recordingTiming.Sec += 1;

            if (_recordingTiming.Sec >= 60)
            {
                _recordingTiming.Sec = 0;
                _recordingTiming.Min++;
            }
            if (_recordingTiming.Min >= 60)
            {
                _recordingTiming.Min = 0;
                _recordingTiming.Hour++;
            }
            if (_recordingTiming.Hour >= 24)
            {
                _recordingTiming.Hour = 0;
                _recordingTiming.Today = (int.Parse(_recordingTiming.Today) + 1).ToString();
            }
            // Elapsed time shows a day prefix only after the first full day, for example "1d
            // 02:03:04".
            toolStripRecordingTiming.Text = $" {(int.Parse(_recordingTiming.Today) > 0 ?  _recordingTiming.Today + "d": "")} {_recordingTiming.Hour:D2}:{_recordingTiming.Min:D2}:{_recordingTiming.Sec:D2}";

            //录制10分钟自动停止
            if (_tickStart <= 10 * 60 * 1000 / tmrRecord.Interval || !_recordFlag) return;

            _recordFlag = !_recordFlag;
            SaveRecord();
            _tickStart = 0;
        }
        #endregion

        #endregion

        #region RealTimeMonitor参数调整
        /// <summary>
        /// 更改选择的通道
        /// </summary>
        private void ChangeChannel(ComboBox channel, ComboBox axis)
        {
            var index = _channelSet.IndexOf(channel);
            int number = 0;
            try
            {
                number = axis.GetCombBoxItemValue(axis.Text);
            }
            catch (Exception)
            {
                return;
            }

            _hasChart = false;
            RtMonitor.SetChannelVal(SlaveAdds, channel, index, number);
            RtMonitorConfig.ChannelConfigName[index] = channel.Text;
            RtMonitorConfig.ChannelStationNo[index] = number;
            SetSampleFreMinAndMax(GetChannelNum());

            if (IsExist(channel, out int i))
            {
                channel.SelectedIndex = i;
            }

            StartBtn.Focus();
        }

        /// <summary>
        /// Matches the text first against item names, then as a hex code. For example, "FFFF" gives
        /// 65535, whose low 16 bits read as the short -1, which is then compared with each item's
        /// Value. Non-hex text that matches no name makes Convert.ToInt32 throw.
        /// </summary>
        private bool IsExist(ComboBox channel, out int index)
        {
            index = 0;

            foreach (ItemStruct item in channel.Items)
            {
                if (item.Name == channel.Text)
                {
                    index = channel.Items.IndexOf(item);
                    return true;
                }
            }

            //很多时候都是下位机修改的默认值，上位机的缓存名称会一致为默认的MODBUS格式名称，
            //此时需要调用配置文件中读取的值去匹配下拉列表中的值
            short value = BitConverter.ToInt16(BitConverter.GetBytes(Convert.ToInt32(channel.Text, 16)), 0);
            foreach (ItemStruct item in channel.Items)
            {
                if ((item.Value).ToString() == value.ToString())
                {
                    index = channel.Items.IndexOf(item);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 调整坐标轴
        /// </summary>
        private void RefreshMath()
        {
            //刷新所有轴
            RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
        }

        /// <summary>
        /// 添加值，如果在录制中，录制数据
        /// </summary>
        /// <param name="index">采样序号</param>
        /// <param name="x">x</param>
        /// <param name="data">数据</param>
        private void AddValue(int index, double[] x, double[] data)
        {
            _lists[index].Add(x, data);

            if (!_recordFlag)
                return;
            _saveRealTimeData.SampData[index].AddRange(data);
        }

        /// <summary>
        /// 停止监控
        /// </summary>
        private void StopMonitor()
        {
            StartBtn.Text = Lang.Tr("开始");
            ChangeControlEnable(true);
            RtMonitor.MonitorFlag = false;
            tmrRefresh.Stop();

            if (_recordFlag)
            {
                SaveRecord();
                _recordFlag = !_recordFlag;
            }
            RtMonitor.EnableControlAttr(false, zedGraphControl1);
            toolRecord.Enabled = false;
            toolClose.Enabled = true;
        }

        /// <summary>
        /// 开始监控
        /// </summary>
        private void StartMonitor()
        {
            InteractiveInterface.BlankingLabel?.Invoke(null, null);
            RtMonitor.EnableControlAttr(true, zedGraphControl1);
            ChangeControlEnable(false);
            StartBtn.Enabled = true; //不准操作开关，以免引发线程错误

            CurveUtility.SampleReset(SlaveAdds);
            UiToData();  //将控件结果转化为数据
            SetRTMonitorInfo();
            if (RtMonitor.RtSampleChannel.Count == 0)
            {
                Util.ShowInfoMsg(Lang.Tr("请选择需要监控的通道！"));
                ChangeControlEnable(true);
                return;
            }

            // Each channel is re-sent so the device matches the UI before sampling is configured.
            for (int i = 0; i < _channelSet.Count; i++)
            {
                ChangeChannel(_channelSet[i], _channelStationNo[i]);
            }

            RtMonitor.Sample_TimesAndIntervals(SlaveAdds);//采样次数和采样间隔设置
            RtMonitor.InitMonitor(SlaveAdds, zedGraphControl1, _lists, GetCurrentCurvesAttr());
            // Samples are reset again after InitMonitor, and the 50 ms sleep on the UI thread
            // gives that reset time to finish before MonitorFlag lets sampling start.
            CurveUtility.SampleReset(SlaveAdds);
            Thread.Sleep(50); //采样清零后要延时，保证波形清零成功后再发起采样。

            toolStripTime.Text = string.Empty;
            toolStripRecordingTiming.Text = string.Empty;
            toolRecord.Enabled = true;
            toolClose.Enabled = false;
            StartBtn.Text = Lang.Tr("停止");
            RtMonitor.MonitorFlag = true;
            tmrRefresh.Start();
        }

        /// <summary>
        /// 录制
        /// </summary>
        private void SaveRecord()
        {
            var tmpDialogResult = Util.ShowAskMsg(Lang.Tr("确认保存录制?"));
            tmrRecord.Stop();
            if (tmpDialogResult == DialogResult.OK)
            {
                SaveRecordFile();
            }
            toolRecord.Text = Lang.Tr("录制");
            toolStripTime.Text = string.Empty;
            toolStripRecordingTiming.Text = string.Empty;
        }

        /// <summary>
        /// Cancelling the dialog keeps the buffer. A successful save replaces it with an empty
        /// RealTimeDatas, so another save needs a new recording.
        /// </summary>
        private void SaveRecordFile()
        {
            RealTimeDataSave save = new RealTimeDataSave();
            saveFileDialog1.Filter = "RSVM|*.rsvm";
            saveFileDialog1.FileName = WaveformCurveComm.GetSaveFileName.Invoke();
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK || saveFileDialog1.FileName.Length <= 0)
            {
                return;
            }
            save.SaveSampleData(_saveRealTimeData, saveFileDialog1.FileName);
            _saveRealTimeData = new RealTimeDatas();
            Util.ShowInfoMsg(Lang.Tr("存储文件成功！"));
        }

        /// <summary>
        /// Restores controls from the loaded data. Codes with a known name select that entry;
        /// unknown codes show as hex, so "418" shows as "01A2".
        /// </summary>
        private void LoadPlayData()
        {
            _tmpDisplayTime.Hour = _saveRealTimeData.hour;
            _tmpDisplayTime.Min = _saveRealTimeData.min;
            _tmpDisplayTime.Sec = _saveRealTimeData.sec;
            _tmpDisplayTime.Today = _saveRealTimeData.today;

            //避免保存后下拉列表变化导致的下拉框显示的索引变化
            for (int i = 0; i < _channelSet.Count; i++)
            {
                var tmpChnVal = int.Parse(_saveRealTimeData.ChannelSet[i]);
                var tmpText = _channelSet[i].GetCombBoxItemName(tmpChnVal);
                if (string.IsNullOrEmpty(tmpText))
                {
                    _channelSet[i].Text = tmpChnVal.ToString("X4");
                }
                else
                {
                    _channelSet[i].SetUIControl(tmpChnVal);
                    _channelSet[i].Text = tmpText;
                }
            }

            for (int i = 0; i < _channelStationNo.Count; i++)
            {
                if (_saveRealTimeData.AxisSet.Count > i)
                {
                    _channelStationNo[i].SetUIControl(_saveRealTimeData.AxisSet[i]);
                }
            }
            // NumericUpDown throws if a stored value lies outside its current Minimum and Maximum,
            // which SetSampleFreMinAndMax may have narrowed.
            nudSampleTime.Value = _saveRealTimeData.times;
            nudSampleFre.Value = _saveRealTimeData.sampFreq;

            // Creates one history list per non-"0" channel, then copies SampData index i into
            // history index i, skipping empty sample lists.
            _historyLists.Clear();
            _saveRealTimeData.ChannelSet.FindAll(item => item != "0").ForEach(member =>
            {
                _historyLists.Add(new List<double>());
            });
            for (int i = 0; i < _saveRealTimeData.SampData.Count; i++)
            {
                if (_saveRealTimeData.SampData[i].Count == 0)
                    continue;
                _historyLists[i].AddRange(_saveRealTimeData.SampData[i]);
            }
        }

        /// <summary>
        /// LoadData，参数设置
        /// </summary>
        private void SetPlaybackSettings()
        {
            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
            zedGraphControl1.GraphPane.XAxis.Title.Text = "/s";
            zedGraphControl1.GraphPane.XAxis.Title.IsVisible = true;
            CurveAttr curves = GetCurrentCurvesAttr();

            for (int i = 0; i < curves.Names.Count; i++)
            {
                // Each playback curve keeps at most its latest 100000 points; older ones are
                // overwritten.
                var tmpRolling = new RollingPointPairList(100000);
                LineItem li = zedGraphControl1.GraphPane.AddCurve(curves.Names[i], tmpRolling, curves.Colors[i], SymbolType.None);
                li.IsVisible = curves.Shown[i];
            }
            RtMonitor.RefreshYAxes(zedGraphControl1.GraphPane, curves.Names, curves.DisplayAxis, curves.Colors);
            zedGraphControl1.GraphPane.XAxis.Scale.Max = RtMonitor.Window;
            zedGraphControl1.GraphPane.XAxis.Scale.Min = 0;
            zedGraphControl1.GraphPane.XAxis.Scale.MinorStep = 0.1;
            zedGraphControl1.GraphPane.XAxis.Scale.MajorStep = 1;
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// 设置曲线以及坐标轴等
        /// </summary>
        private void DrawAllCurve()
        {
            //打开文件函数
            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
            zedGraphControl1.GraphPane.XAxis.Title.Text = "/s";
            zedGraphControl1.GraphPane.XAxis.Title.IsVisible = true;
            double xmax = 0;

            CurveAttr curves = GetCurrentCurvesAttr();

            for (int i = 0; i < curves.Names.Count; i++)
            {
                var tmpList = new PointPairList();
                for (int j = 0; j < _historyLists[i].Count; j++)
                {
                    var xValue = j / (double)(nudSampleFre.Value / _historyLists.Count);
                    tmpList.Add(xValue, _historyLists[i][j]);
                    if (xmax < xValue)
                        xmax = xValue;
                }

                _playIndex = _historyLists[i].Count;
                LineItem li = zedGraphControl1.GraphPane.AddCurve(curves.Names[i], tmpList, curves.Colors[i], SymbolType.None);
                li.IsVisible = curves.Shown[i];
            }

            RtMonitor.RefreshYAxes(zedGraphControl1.GraphPane, curves.Names, curves.DisplayAxis, curves.Colors);
            // With no samples, the default window is shown. Otherwise there is a step of headroom
            // past the last point; that step is the value read before MajorStep is set to 1 below.
            zedGraphControl1.GraphPane.XAxis.Scale.Max = Math.Abs(xmax) <= 0 ? RtMonitor.Window : xmax + zedGraphControl1.GraphPane.XAxis.Scale.MajorStep;
            zedGraphControl1.GraphPane.XAxis.Scale.Min = 0;
            zedGraphControl1.GraphPane.XAxis.Scale.MinorStep = 0.1;
            zedGraphControl1.GraphPane.XAxis.Scale.MajorStep = 1;

            //包含剧中
            RtMonitor.ZedGraphResetScale(zedGraphControl1, true);
            _hasChart = zedGraphControl1.GraphPane.CurveList.Count > 0;
        }

        /// <summary>
        /// 获取当前显示的通道的attr
        /// </summary>
        private CurveAttr GetCurrentCurvesAttr()
        {
            CurveAttr attr = new CurveAttr();
            for (int i = 0; i < _channelSet.Count; i++)
            {
                if (_channelSet[i].Text != Lang.Tr("不采样"))
                {
                    attr.Names.Add(_channelSet[i].Text);
                    attr.Colors.Add(_channelColorBtn[i].BackColor);
                    attr.Shown.Add(_channelShow[i].Checked);
                    attr.DisplayAxis.Add(_channelDisplayAxis[i].GetCombBoxItemValue(_channelDisplayAxis[i].Text));
                }
            }
            return attr;
        }

        /// <summary>
        /// 改变颜色
        /// </summary>
        private void ChangeCurveColor()
        {
            // Without curves there is nothing to recolor; the next draw picks up the button colors
            // anyway.
            if (!_hasChart)
                return;
            var pane = zedGraphControl1.GraphPane;
            var attr = GetCurrentCurvesAttr();

            for (int i = 0; i < pane.CurveList.Count; i++)
            {
                // attr is indexed by curve position, which matches only because the curves were
                // added from the same GetCurrentCurvesAttr order.
                pane.CurveList[i].Color = attr.Colors[i];
            }
            RtMonitor.ZedGraphResetScale(zedGraphControl1, false);
        }

        /// <summary>
        /// 改变显示
        /// </summary>
        private void ChangeCurveVisible()
        {
            if (!_hasChart)
                return;
            GraphPane pane = zedGraphControl1.GraphPane;
            CurveAttr attr = GetCurrentCurvesAttr();

            for (int i = 0; i < pane.CurveList.Count; i++)
            {
                pane.CurveList[i].IsVisible = attr.Shown[i];

                pane.YAxisList[attr.DisplayAxis[i]].IsVisible = pane.CurveList.Exists(c => (c.YAxisIndex == attr.DisplayAxis[i]) && c.IsVisible);

            }
            RtMonitor.ZedGraphResetScale(zedGraphControl1, false);
        }

        /// <summary>
        /// 改变显示轴
        /// </summary>
        private void ChangeCurveDisplayAxis()
        {
            if (!_hasChart)
                return;
            GraphPane pane = zedGraphControl1.GraphPane;
            CurveAttr attr = GetCurrentCurvesAttr();
            RtMonitor.RefreshYAxes(pane, attr.Names, attr.DisplayAxis, attr.Colors);
            RtMonitor.ZedGraphResetScale(zedGraphControl1, false);
        }

        /// <summary>
        /// 拨码开关无效化
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeControlEnable(bool enable)
        {
            // 串口未打开，串口使能不激活
            if (!InteractiveInterface.IsSerialPortOpen.Invoke() && enable) return;

            channelOne.Enabled = enable;
            channelTwo.Enabled = enable;
            channelThree.Enabled = enable;
            channelFour.Enabled = enable;
            cbxAxisOne.Enabled = enable;
            cbxAxisTwo.Enabled = enable;
            cbxAxisThree.Enabled = enable;
            cbxAxisFour.Enabled = enable;
            nudSampleTime.Enabled = enable;
            nudSampleFre.Enabled = enable;
            StartBtn.Enabled = enable;
            if (!enable)
                return;
            StartBtn.Text = Lang.Tr("开始");
        }

        /// <summary>
        /// 获得正在录制的通道数量
        /// </summary>
        /// <returns></returns>
        private int GetChannelNum()
        {
            return _channelSet.FindAll(item => item.Text != Lang.Tr("不采样") && item.Text != "0" && item.Text != "0000").Count;
        }

        /// <summary>
        /// 根据通道数量获得该轴的采样频率范围
        /// </summary>
        /// <param name="channelNum">有效通道数目</param>
        private void SetSampleFreMinAndMax(int channelNum)
        {
            if (!InteractiveInterface.IsSerialPortOpen.Invoke()) return;

            var data = InteractiveInterface.ReadSingleParam.Invoke(0, new ServoParaVal("P7-11.0～1", 0));
            var freRange = RtMonitor.RtFreq.BaudRates.Find(item => item.BaundRateNum == data.Value).Infos.Find(item => item.ChannelNum == channelNum);

            if (freRange == null) return;

            nudSampleFre.Minimum = freRange.FreqMin;
            nudSampleFre.Maximum = freRange.FreqMax;
            nudSampleTime.Minimum = freRange.FreqMin;
            nudSampleTime.Maximum = freRange.FreqMax;
        }

        /// <summary>
        /// 写入数据到CSV文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="data">数据</param>
        private void WriteCsv(string path, CurveList data)
        {
            // Rows follow the first curve's point count, and points of longer curves beyond that
            // count are dropped. Count is 1-based, and the time column is the plotted x (s) in ms.
            // Encoding.Default writes in the system ANSI code page.
            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);//创建写入文件
            StreamWriter sw = new StreamWriter(fileStream, Encoding.Default);//创建写入流
            List<string> heads = new List<string> { "Count", "Time/ms" };
            // Header columns follow curve order, using each curve's label text.
            for (int i = 0; i < data.Count; i++)
            {
                heads.Add(data[i].Label.Text);
            }
            sw.WriteLine(string.Join(",", heads.ToArray()));//写入头部

            List<List<string>> list = new List<List<string>>();

            //Lists
            data.ForEach(item =>
            {
                for (int i = 0; i < item.Points.Count; i++)
                {
                    //每个采样点一行
                    if (item == data[0])
                        list.Add(new List<string>());

                    if (i >= list.Count)
                        break;

                    //第一列偏移量
                    if (item == data[0])
                        list[i].Add((i + 1).ToString());

                    //第二列时间戳
                    if (item == data[0])
                        list[i].Add((item.Points[i].X * 1000).ToString(i == 0 ? "0" : "0.0"));

                    //y轴
                    list[i].Add(Math.Round(item.Points[i].Y, Digits(item.GetYAxis(zedGraphControl1.GraphPane).Scale.Format), MidpointRounding.AwayFromZero).ToString());
                }
            });

            //写入
            list.ForEach(tmp =>
            {
                sw.WriteLine(string.Join(",", tmp.ToArray()));
            });
            sw.Close();//关闭流
        }

        /// <summary>
        /// 数值格式的小数位数：“0.00”取小数点后的位数，“f2”取其数字，其余（如默认的“g”）取15
        /// </summary>
        private static int Digits(string format)
        {
            int dot = format.IndexOf('.'), digits;
            if (dot >= 0) return Math.Min(15, format.Length - dot - 1);
            return format.Length > 1 && int.TryParse(format.Substring(1), out digits) ? Math.Min(15, digits) : 15;
        }

        /// <summary>
        /// Stops itself before refreshing and is restarted later from the thread pool, so a slow
        /// RtMonitor.Refresh never has ticks queued behind it.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // 如果正在关闭，直接返回
            if (_isClosing || this.IsDisposed)
                return;

            // 停止定时器
            tmrRefresh.Stop();

            try
            {
                _refreshCounter++;

                // 执行刷新操作
                RtMonitor.Refresh(new List<ZedGraphControl> { zedGraphControl1 }, AddValue, RefreshMath);
                _hasChart = true;

                // Invalidate queues a paint instead of painting immediately. The return still runs
                // the finally block, so the restart is scheduled on this path too.
                if (_refreshCounter % FULL_REFRESH_INTERVAL == 0)
                {
                    zedGraphControl1.Invalidate();
                    return;
                }
                zedGraphControl1.Refresh();
            }
            finally
            {
                // 只有在窗体未关闭时才重启定时器
                if (!_isClosing && !this.IsDisposed)
                {
                    // 异步重启，避免递归调用导致的问题
                    ThreadPool.QueueUserWorkItem(DelayedTimerRestart);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread: the 50 ms sleep plus the timer's own 50 ms interval spaces
        /// refreshes about 100 ms apart, plus the refresh time.
        /// </summary>
        private void DelayedTimerRestart(object state)
        {
            Thread.Sleep(50); // 短暂延迟确保操作完成

            if (_isClosing)
                return;

            // From the pool thread InvokeRequired is normally true, so the restart is marshalled
            // to the UI thread and every condition is checked again there.
            if (InvokeRequired)
            {
                BeginInvoke(new Utility.Action(() =>
                {
                    // Refresh is not restarted while playback is running, so live data and
                    // recorded data are never drawn onto the same curves, nor after StopMonitor.
                    if (!this.IsDisposed && !_isClosing && !_playFlag && RtMonitor.MonitorFlag && tmrRefresh != null)
                    {
                        tmrRefresh.Start();
                    }
                }));
            }
            else
            {
                // Same conditions as the marshalled branch, used when already on the UI thread.
                if (!this.IsDisposed && !_isClosing && !_playFlag && RtMonitor.MonitorFlag && tmrRefresh != null)
                {
                    tmrRefresh.Start();
                }
            }
        }
        #endregion
    }
}
