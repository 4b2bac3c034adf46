/*
 * Shows a servo's measured frequency response as gain and phase charts on log frequency axes, can
 * overlay a previous measurement for comparison, and lets the user edit five notch filters on the
 * drive. InitForm must run before any user interaction, because it stores the MechanicalProConfig
 * and slave address that every chart, cursor and write handler reads. smoothNumer_ValueChanged
 * (also reached through SmoothNumer) mean-filters the sampled data and redraws both charts through
 * DrawChart and the Y-range helpers. In cursor mode, left clicks draw a vertical line on both
 * charts and keep the points in _mouseClick. ShowVal then snaps those points to the nearest
 * sampled frequency and fills the readout boxes. The notch controls read, write and reset four
 * drive parameters per filter through InteractiveInterface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;
using ZedGraph;

namespace ServoMechanicalProperties
{
    public partial class MechanicalPropertyControl : UserControl
    {
        public MechanicalPropertyControl()
        {
            // InitializeComponent must come first, because it creates the gain and phase chart
            // controls that InitAllControls configures and that the click handlers are attached
            // to.
            InitializeComponent();
            InitAllControls();
            gain.MouseClick += gain_MouseClick;
            phase.MouseClick += phase_MouseClick;
        }

        #region ***InitForm***

        /// <summary>
        /// Initialization parameters
        /// </summary>
        /// <param name="config"></param>
        /// <param name="slaveAdd"></param>
        public void InitForm(MechanicalProConfig config, byte slaveAdd)
        {
            // Every chart handler dereferences _mConfig.SamplingData, so they can only run safely
            // after this assignment.
            _mConfig = config;
            _slaveAdd = slaveAdd;
            
            // Only the enable-state codes and the frequency codes are checked for existence here.
            // The attenuation and bandwidth codes are used later without this check.
            bool paramsExist = _notchFilter.TrueForAll(o => InteractiveInterface.IsExistParam(o)) 
                                && _notchFilterFre.TrueForAll(o => InteractiveInterface.IsExistParam(o));
            btnWrite.Enabled = paramsExist;
            cbxNotchfilter.Enabled = paramsExist;
            txtFreq.Enabled = paramsExist;
            btnErase.Enabled = paramsExist;
            btnPoleZero.Enabled = paramsExist;
            // The combo box is filled only when the parameters exist and the port is open.
            // Otherwise it stays empty and disabled, so no filter index can be selected.
            if (!paramsExist || !InteractiveInterface.IsSerialPortOpen()) return; 
            InitComboBox();
        }
        #endregion

        #region ***zedgraph***

        /// <summary>
        /// The four lists are parallel. Entry i (0 to 4) holds the enable-state, frequency,
        /// attenuation and bandwidth codes of notch filter i, and i comes from the combo item value
        /// set in InitComboBox.
        /// </summary>
        private readonly List<string> _notchFilter = new List<string> { "P2-69.0", "P2-69.1", "P2-69.3", "P2-70.0", "P2-70.1" };
        private readonly List<string> _notchFilterFre = new List<string> { "P2-71", "P2-74", "P2-77", "P2-80", "P2-83" };
        private readonly List<string> _notchAttenuation = new List<string> { "P2-73", "P2-76", "P2-79", "P2-82", "P2-85" };
        private readonly List<string> _notchBandwidth = new List<string> { "P2-72", "P2-75", "P2-78", "P2-81", "P2-84" };
        /// <summary>
        /// Set by InitForm. Null until then.
        /// </summary>
        private MechanicalProConfig _mConfig;
        /// <summary>
        /// The chart last touched by a mouse-up or by the reset-scale menu item. z_ResetScale acts
        /// on this chart.
        /// </summary>
        private ZedGraphControl _zed;
        private byte _slaveAdd;
        /// <summary>
        /// Holds the most recent GetParamInfo result. btnWrite_Click overwrites it before each
        /// range check.
        /// </summary>
        private RealParaItem _paramInfo = new RealParaItem();
        /// <summary>
        /// Cursor positions in pixels. Index 0 is the point on the gain chart and index 1 the point
        /// on the phase chart. The list is empty until the first cursor click, and each click
        /// handler replaces it with exactly two points.
        /// </summary>
        private List<PointF> _mouseClick = new List<PointF>();
        /// <summary>
        /// Initialize graph
        /// </summary>
        private void InitAllControls()
        {
            Initzedgraph(gain);
            Initzedgraph(phase);
        }
        /// <summary>
        /// Initialize graph display
        /// </summary>
        /// <param name="z"></param>
        private void Initzedgraph(ZedGraphControl z)
        {
            // Shared setup for both charts. DrawChart later sets the axis type, range and grid on
            // each redraw.
            GraphPane myPane = z.GraphPane;
            myPane.Chart.Fill = new Fill(Color.WhiteSmoke); //The background color of the coordinate system area
            myPane.Title.IsVisible = false; //If it's invisible, it cannot be viewed through the drop-down menu of the right-click mouse
            myPane.Legend.IsVisible = false; //If it's invisible, it cannot be viewed through the drop-down menu of the right-click mouse
            myPane.XAxis.Title.Text = "[hz]"; //X axis unit
            myPane.XAxis.Scale.FontSpec.Size = 13;
            myPane.XAxis.Title.FontSpec.Size = 13;
            myPane.Legend.FontSpec.Size = 13;
            myPane.YAxis.Scale.FontSpec.Size = 13;
            // Both charts share the same menu and mouse-up handlers, which use the sender to tell
            // them apart.
            z.ContextMenuBuilder += zed_ContextMenuBuilder;
            z.MouseUpEvent += z_MouseUpEvent;//graph mouse click info
        }
        /// <summary>
        /// Plot resets the width ratio
        /// </summary>
        private void z_ResetScale(object sender, EventArgs e)
        {
            // Relies on _zed having been set by the menu item's click lambda just before this
            // call.
            GraphPane myPane = _zed.GraphPane;
            // Min and Max both start at 1. Max is then raised to the largest final X of any curve,
            // so the axis runs from 1 up to the highest last frequency. This indexes Points[Count
            // - 1], so every curve must hold at least one point.
            myPane.XAxis.Scale.Max = 1; //Set scale reset to 1 to reset
            myPane.XAxis.Scale.Min = 1;
            myPane.CurveList.ForEach(curve =>
            {
                if (curve.Points[curve.Points.Count - 1].X > myPane.XAxis.Scale.Max) //Find out the maximum value of x-axis data and resize it 
                    myPane.XAxis.Scale.Max = curve.Points[curve.Points.Count - 1].X;
            });
            // Turning off auto scaling keeps the limits just set when AxisChange runs below.
            myPane.XAxis.Scale.MaxAuto = false;
            myPane.XAxis.Scale.MinAuto = false;
            AdjustYAxisScaleRange(myPane);
            _zed.AxisChange();
            _zed.Refresh();
        }
        /// <summary>
        /// Graph mouse up event
        /// </summary>
        private bool z_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Recording the sender lets z_ResetScale know which chart to act on.
            _zed = sender;
            if (checkBox1.Checked)
            {
                return false;
            }
            // The cursor lines are painted straight onto the control with CreateGraphics. With
            // cursor mode off, this refresh repaints both charts without them.
            gain.Refresh();
            phase.Refresh();
            // Returns false in both branches, so ZedGraph's own mouse-up handling still runs.
            return false;
        }
        private void zedGraph_Resize(object sender, EventArgs e)
        {
            // Raised by both charts through the designer wiring, so the sender is whichever chart
            // was resized.
            ZedGraphControl z = (ZedGraphControl)sender;
            SetZedChartRect(z);
        }
        /// <summary>
        /// Set paint area size
        /// </summary>
        /// <param name="z"></param>
        private void SetZedChartRect(ZedGraphControl z)
        {
            // Worked example: a pane 1000 wide and 400 high gives a plot area at (50, 9.2) that is
            // 930 wide and 340 high.
            RectangleF rect = new RectangleF(z.GraphPane.Rect.Width * 0.05f,//X-axis drawing area left margin
                z.GraphPane.Rect.Height * 0.023f, //y-axis area upper margin
                z.GraphPane.Rect.Width * 0.93f, //Spacing area length
                z.GraphPane.Rect.Height * 0.85f); //The length of height
            // Skipping an unchanged rect avoids a needless AxisChange and repaint on every resize
            // event.
            if (z.GraphPane.Chart.Rect == rect) return;
            z.GraphPane.Chart.Rect = rect;
            z.AxisChange();
            z.Invalidate();
        }
        /// <summary>
        /// Figure right-click menu event text
        /// </summary>
        private void zed_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // Items are matched by their ZedGraph name. Hidden items get fixed text that is not
            // passed through Lang.Tr, and visible items get translated text.
            foreach (ToolStripMenuItem item in menuStrip.Items)
            {
                switch (item.Name)
                {
                    case "copy":
                        item.Visible = false;
                        item.Text = "复制";
                        break;
                    case "page_setup":
                        item.Visible = false;
                        item.Text = "页面设置";
                        break;
                    case "print":
                        item.Visible = false;
                        item.Text = "打印";
                        break;
                    case "save_as":
                        item.Text = Lang.Tr("另存图表");
                        break;
                    case "export":
                        item.Visible = false;
                        item.Text = Lang.Tr("导出数据");
                        break;
                    case "set_default":
                        item.Text = Lang.Tr("还原至原始缩放比例");
                        // The lambda stores the chart that built the menu in _zed before
                        // resetting, because z_ResetScale reads the chart from that field and not
                        // from its arguments.
                        item.Click += (s, e) => { _zed = sender; z_ResetScale(s, e); };
                        break;
                    case "show_val":
                        item.Text = Lang.Tr("显示节点数值");
                        break;
                    case "undo_all":
                        item.Visible = false;
                        item.Text = "还原缩放/移动";
                        break;
                    case "unzoom":
                        item.Text = Lang.Tr("还原至上一次缩放比例");
                        break;
                    case "vertical_zoom":
                        item.Text = Lang.Tr("纵向缩放");
                        break;
                    case "horizontal_zoom":
                        item.Text = Lang.Tr("横向缩放");
                        break;
                    case "show_cursorval":
                        item.Visible = false;
                        item.Text = "显示游标数值";
                        break;
                }
            }
        }
        /// <summary>
        /// Click the event for the cursor display checkbox
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            // With no sampled data there is no cursor to draw or read, so the click changes
            // nothing beyond the check state.
            if (_mConfig.SamplingData.DataSampled.Count == 0) return;
            if (!checkBox1.Checked)
            {
                // Unchecking removes the painted cursor lines by repainting. _mouseClick is kept,
                // so checking the box again restores the same cursor.
                gain.Refresh();
                phase.Refresh();
            }
            else
            {
                // Both click handlers add exactly two points, so indexes 0 and 1 are present
                // whenever the list is non-empty.
                if (_mouseClick.Count > 0)
                {
                    using (Graphics gcGainGraph = gain.CreateGraphics())
                    using (Graphics gcPhaseGraph = phase.CreateGraphics())
                    using (Pen myPen = new Pen(Color.Gray)) //Specify cursor brush properties
                    {
                        RectangleF rectGainGraph = gain.GraphPane.Chart.Rect;
                        RectangleF rectPhaseGraph = phase.GraphPane.Chart.Rect;
                        DrawCursor(_mouseClick[0], myPen, rectGainGraph, gcGainGraph);
                        DrawCursor(_mouseClick[1], myPen, rectPhaseGraph, gcPhaseGraph);
                    }
                    ShowVal(new List<ZedGraphControl> { gain, phase });
                }
            }
        }
        /// <summary>
        /// Gain Graph Mouse Click Event
        /// </summary>
        private void gain_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks do nothing without data, with a button other than left, or while cursor mode
            // is off.
            if (_mConfig.SamplingData.DataSampled.Count == 0) return;
            if (e.Button != MouseButtons.Left || checkBox1.Checked == false) return;
            using (Graphics gcGainGraph = gain.CreateGraphics())
            using (Graphics gcPhaseGraph = phase.CreateGraphics())
            using (Pen myPen = new Pen(Color.Gray) {DashStyle = DashStyle.Solid}) //Specify cursor brush properties
            {
                RectangleF rectGainGraph = gain.GraphPane.Chart.Rect; //Specify the scope of the cursor
                RectangleF rectPhaseGraph = phase.GraphPane.Chart.Rect; //Specify the scope of the cursor
                // Only clicks inside the gain plot area count. A click outside it leaves the
                // previous cursor and _mouseClick unchanged.
                if (!rectGainGraph.Contains(e.Location)) return; //Cursor Drawing Range
                // The refresh erases the old lines before the new ones are drawn. The new list is
                // filled after the drawing block.
                _mouseClick = new List<PointF>();
                gain.Refresh();
                phase.Refresh();
                DrawCursor(new PointF(e.X, e.Y), myPen, rectGainGraph, gcGainGraph);
                // The phase cursor uses the click's X and the top of the phase plot area, so both
                // lines sit at the same pixel column.
                DrawCursor(new PointF(e.X, phase.GraphPane.Chart.Rect.Y), myPen, rectPhaseGraph, gcPhaseGraph);
            }
            _mouseClick.Add(new PointF(e.X, e.Y));
            // Keeps the order gain then phase, which AchieveVals pairs index by index with the
            // list { gain, phase }.
            _mouseClick.Add(new PointF(e.X, phase.GraphPane.Chart.Rect.Y));
            ShowVal(new List<ZedGraphControl> { gain, phase });
        }
        /// <summary>
        /// Phase Diagram Mouse Click Event
        /// </summary>
        private void phase_MouseClick(object sender, MouseEventArgs e)
        {
            if (_mConfig.SamplingData.DataSampled.Count == 0) return;
            if (e.Button != MouseButtons.Left || checkBox1.Checked == false) return;
            // Mirror of gain_MouseClick. Here the first Graphics and rectangle belong to the phase
            // chart, and the click must fall inside the phase plot area.
            using (Graphics gcGainGraph = phase.CreateGraphics())
            using (Graphics gcPhaseGraph = gain.CreateGraphics())
            using (Pen myPen = new Pen(Color.Gray) {DashStyle = DashStyle.Solid}) //Specify cursor brush properties
            {
                RectangleF rectGainGraph = phase.GraphPane.Chart.Rect; //Specify the scope of the cursor
                RectangleF rectPhaseGraph = gain.GraphPane.Chart.Rect; //Specify the scope of the cursor
                if (!rectGainGraph.Contains(e.Location)) return; //Cursor Drawing Range
                _mouseClick = new List<PointF>();
                gain.Refresh();
                phase.Refresh();
                DrawCursor(new PointF(e.X, e.Y), myPen, rectGainGraph, gcGainGraph);
                DrawCursor(new PointF(e.X, gain.GraphPane.Chart.Rect.Y), myPen, rectPhaseGraph, gcPhaseGraph);
            }
            // Added in gain-then-phase order, like gain_MouseClick. The gain point takes the
            // click's X and the top of the gain plot area.
            _mouseClick.Add(new PointF(e.X, gain.GraphPane.Chart.Rect.Y));
            _mouseClick.Add(new PointF(e.X, e.Y));
            ShowVal(new List<ZedGraphControl> { gain, phase });
        }
        #endregion

        #region ***Load mechanical characteristics form data***
        /// <summary>
        /// Smoothing multiple update
        /// </summary>
        public void SmoothNumer()
        {
            // Lets other code redraw the charts with the current smoothing, for example after new
            // sampling data is stored in the config.
            smoothNumer_ValueChanged(null, null);
        }
        /// <summary>
        /// Data smoothing event
        /// </summary>
        private void smoothNumer_ValueChanged(object sender, EventArgs e)
        {
            // Returns when there are no series at all or every series is empty.
            if (_mConfig.SamplingData.DataSampled.Count == 0 || (_mConfig.SamplingData.DataSampled.FindAll(data => data.Count > 0).Count == 0)) return;
            SampData mbuff = _mConfig.SamplingData; //Sampling data
            mbuff.DataSampled.ForEach(o =>
            {
                // The filter window is Value * 2 - 1. Maximum is raised so the window can reach a
                // series' length. For example, a series of 51 points with Maximum 10 has 51 > 19,
                // so Maximum becomes 26 and the window can reach 51. Maximum is only ever raised
                // here, apart from the cap below.
                if (o.Count > ((int)smoothNumer.Maximum * 2 - 1))
                    smoothNumer.Maximum = ((decimal)(o.Count + 1)) / 2; //Setting dynamic range based on the amount of sampled data
            });
            // A cap of 100 limits the window to 199 points.
            if (smoothNumer.Maximum > 100) smoothNumer.Maximum = 100;
            // The window is always odd: the default Value of 8 gives 15, and the minimum Value of
            // 1 gives 1. Entry 0 of the result is plotted on the gain chart and entry 1 on the
            // phase chart.
            List<List<double>> gainPhaseBuff = _mConfig.MeanFilter(mbuff.DataSampled,(int)smoothNumer.Value * 2 - 1); //Mean Filter
            // A non-empty previous measurement selects the two-curve DrawChart overload. The
            // previous data is filtered with the same window.
            if (_mConfig.LastSamplingData.DataSampled.Count != 0)
            {
                SampData mbuffLast = _mConfig.LastSamplingData; //Sampling data last time
                mbuffLast.DataSampled.ForEach(o =>
                {
                    if (o.Count > ((int)smoothNumer.Maximum * 2 - 1))
                        smoothNumer.Maximum = ((decimal)(o.Count + 1)) / 2; //Setting dynamic range based on the amount of sampled data
                });
                if (smoothNumer.Maximum > 100) smoothNumer.Maximum = 100;
                List<List<double>> gainPhaseBuffLast = _mConfig.MeanFilter(mbuffLast.DataSampled,(int)smoothNumer.Value * 2 - 1); //Mean Filter Last Time
                // Index 2 selects the gain name and color in SampData, and index 3 in the next
                // line selects the phase ones.
                DrawChart(gain, mbuff, gainPhaseBuff[0], mbuffLast, gainPhaseBuffLast[0], 2);
                DrawChart(phase, mbuff, gainPhaseBuff[1], mbuffLast, gainPhaseBuffLast[1], 3);
            }
            else
            {
                DrawChart(gain, mbuff, gainPhaseBuff[0], 2);
                DrawChart(phase, mbuff, gainPhaseBuff[1], 3);
            }
        }
        #endregion

        #region ***Mechanical characteristic control parameter input check control events***

        /// <summary>
        /// Button Click Entry Event
        /// </summary>
        private void txtFreq_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key is handled. An empty box shows an error, and otherwise focus
            // moves away to the group box.
            if (e.KeyCode != Keys.Return) return;
            if (String.IsNullOrEmpty(((TextBox)sender).Text))
            {
                Util.ShowErrMsg(Lang.Tr("输入值不能为空！请重新输入"));
            }
            else groupBox5.Focus();
        }

        /// <summary>
        /// Input control
        /// </summary>
        private void txtFreq_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (char 8) are accepted. ShortcutsEnabled is off in the
            // designer, so clipboard shortcuts cannot insert other text.
            e.Handled = !(char.IsNumber(e.KeyChar) || e.KeyChar == (char)8);
        }
        #endregion

        /// <summary>
        /// Write parameter button click event
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            // All three notch buttons check the port first and only show a message when it is
            // closed.
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            try
            {
                // The three fields are checked in order, and the first empty one stops the write
                // with its own message.
                if (String.IsNullOrEmpty(txtFreq.Text))
                {
                    Util.ShowErrMsg(Lang.Tr("陷波频率输入值不能为空！请重新输入"));
                    return;
                }
                if (String.IsNullOrEmpty(txtDamping.Text))
                {
                    Util.ShowErrMsg(Lang.Tr("陷波衰减输入值不能为空！请重新输入"));
                    return;
                }
                if (String.IsNullOrEmpty(txtBandwidth.Text))
                {
                    Util.ShowErrMsg(Lang.Tr("陷波带宽输入值不能为空！请重新输入"));
                    return;
                }
                // The combo item value is the filter index and selects the parameter codes from
                // the parallel lists.
                int index = Util.GetCombBoxItemValue(cbxNotchfilter, cbxNotchfilter.Text);//index：取值0~4，代表5个陷波器
                _paramInfo = InteractiveInterface.GetParamInfo(_notchFilterFre[index]);
                int notchFilterFre;
                // Both bounds are inclusive and come from the drive's parameter table for the
                // selected filter. Text that is not an int counts as out of range.
                if (!int.TryParse(txtFreq.Text, out notchFilterFre) || notchFilterFre > _paramInfo.Max || notchFilterFre < _paramInfo.Min)
                {
                    Util.ShowErrMsg(Lang.Tr("陷波频率设置值超出范围！！！"));
                    return;
                }
                _paramInfo = InteractiveInterface.GetParamInfo(_notchAttenuation[index]);
                int damping;
                // Same inclusive, table-based check as the frequency above. For example, if the
                // table gave Min 0 and Max 100, then "100" passes and "101" or "abc" is rejected.
                if (!int.TryParse(txtDamping.Text, out damping) || damping > _paramInfo.Max || damping < _paramInfo.Min)
                {
                    Util.ShowErrMsg(Lang.Tr("陷波衰减设置值超出范围！！！"));
                    return;
                }
                _paramInfo = InteractiveInterface.GetParamInfo(_notchBandwidth[index]);
                int bandwidth;
                if (!int.TryParse(txtBandwidth.Text, out bandwidth) || bandwidth > _paramInfo.Max || bandwidth < _paramInfo.Min)
                {
                    Util.ShowErrMsg(Lang.Tr("陷波带宽设置值超出范围！！！"));
                    return;
                }
                // Yields the same index as the one read above, since the selection cannot change
                // during this handler.
                int combBox = Util.GetCombBoxItemValue(cbxNotchfilter, cbxNotchfilter.Text);
                // Writing 1 to the enable-state code sets the filter to the state that
                // cbxNotchfilter_SelectedIndexChanged reads back as on.
                var mbuf = new List<ServoParaVal>
                {
                    new ServoParaVal(_notchFilter[combBox], 1), new ServoParaVal(_notchFilterFre[combBox], notchFilterFre),
                    new ServoParaVal(_notchAttenuation[combBox], damping), new ServoParaVal(_notchBandwidth[combBox], bandwidth)
                };
                // The drive is written first. The same list is then passed to UpdateMultParams and
                // Notify.
                InteractiveInterface.WriteMultParam(_slaveAdd, mbuf);
                InteractiveInterface.UpdateMultParams(_slaveAdd, mbuf);
                InteractiveInterface.Notify();
                Util.ShowInfoMsg(Lang.Tr("参数写入成功！"));
                // Set only after every call above returns. An exception leaves the label as it
                // was.
                lblState.Text = Lang.Tr("开启");
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown, so it still reaches the WinForms
                // event dispatcher.
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Button events cleared
        /// </summary>
        private void btnErase_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            try
            {
                // Erasing needs no input checks: it writes 0 to the enable state and each
                // parameter's table default.
                int combBox = Util.GetCombBoxItemValue(cbxNotchfilter, cbxNotchfilter.Text);
                List<ServoParaVal> mbuf = new List<ServoParaVal>
                {
                    new ServoParaVal(_notchFilter[combBox], 0), new ServoParaVal(_notchFilterFre[combBox], InteractiveInterface.GetParamInfo(_notchFilterFre[combBox]).DefaultValue),
                    new ServoParaVal(_notchAttenuation[combBox],InteractiveInterface.GetParamInfo(_notchAttenuation[combBox]).DefaultValue),new ServoParaVal(_notchBandwidth[combBox], InteractiveInterface.GetParamInfo(_notchBandwidth[combBox]).DefaultValue)
                };
                InteractiveInterface.WriteMultParam(_slaveAdd, mbuf); //clear parameters
                InteractiveInterface.UpdateMultParams(_slaveAdd, mbuf);
                InteractiveInterface.Notify();
                Util.ShowInfoMsg(Lang.Tr("参数擦除成功！"));
                // The boxes then show the same defaults that were just written, so the screen
                // matches the drive.
                txtFreq.Text = InteractiveInterface.GetParamInfo(_notchFilterFre[combBox]).DefaultValue.ToString();
                txtDamping.Text = InteractiveInterface.GetParamInfo(_notchAttenuation[combBox]).DefaultValue.ToString();
                txtBandwidth.Text = InteractiveInterface.GetParamInfo(_notchBandwidth[combBox]).DefaultValue.ToString();
                lblState.Text = Lang.Tr("关闭");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// The item values 0 to 4 line up with the positions in the four parallel parameter lists.
        /// </summary>
        private void InitComboBox()
        {
            List<ItemStruct> mlist = new List<ItemStruct>
            {
                new ItemStruct(Lang.Tr("第一陷波器"), 0),
                new ItemStruct(Lang.Tr("第二陷波器"), 1),
                new ItemStruct(Lang.Tr("第三陷波器"), 2),
                new ItemStruct(Lang.Tr("第四陷波器"), 3),
                new ItemStruct(Lang.Tr("第五陷波器"), 4)
            };
            Util.InitCombox(cbxNotchfilter, mlist);
            // Selects the first filter so the combo box starts with a filter chosen.
            Util.SetUIControl(cbxNotchfilter, 0);
        }
        /// <summary>
        /// Combobox event trigger
        /// </summary>
        private void cbxNotchfilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each value is read from the drive. On a failure the fields are emptied, so no
                // value of the previous filter can be written to this one.
                int index = Util.GetCombBoxItemValue(cbxNotchfilter, cbxNotchfilter.Text); //index：取值0~4，代表5个陷波器
                // Leaves _paramInfo holding the selected filter's frequency info. btnWrite_Click
                // replaces it anyway before its own checks.
                _paramInfo = InteractiveInterface.GetParamInfo(_notchFilterFre[index]);
                ServoParaVal freqPara = new ServoParaVal(_notchFilterFre[index], 0); //fre(notch filter frequency)
                freqPara = InteractiveInterface.ReadSingleParam(_slaveAdd, freqPara);
                txtFreq.Text = freqPara.Value.ToString();
                ServoParaVal dampPara = new ServoParaVal(_notchAttenuation[index], 0); //Attenuation
                dampPara = InteractiveInterface.ReadSingleParam(_slaveAdd, dampPara);
                txtDamping.Text = dampPara.Value.ToString();
                ServoParaVal widthPara = new ServoParaVal(_notchBandwidth[index], 0); //Bandwidth
                widthPara = InteractiveInterface.ReadSingleParam(_slaveAdd, widthPara);
                txtBandwidth.Text = widthPara.Value.ToString();
                ServoParaVal statePara = new ServoParaVal(_notchFilter[index], 0); //Notch Case
                statePara = InteractiveInterface.ReadSingleParam(_slaveAdd, statePara);
                // Only the value 1 shows the filter as on. Any other value shows it as off.
                lblState.Text = statePara.Value == 1 ? Lang.Tr("开启") : Lang.Tr("关闭");
            }
            catch (Exception)
            {
                // The state label is not reset here, so after a failure it keeps the text of the
                // previously shown filter.
                txtFreq.Clear();
                txtDamping.Clear();
                txtBandwidth.Clear();
            }
        }

        #region ***Cover***
        /// <summary>
        /// Single frequency domain diagram drawing
        /// </summary>
        /// <param name="z">graph control</param>
        /// <param name="data">Sampling Data</param>
        /// <param name="datalist">Gain or Phase</param>
        /// <param name="index"> </param>
        private void DrawChart(ZedGraphControl z, SampData data, List<double> datalist, int index)
        {
            // Removing the old curves makes each redraw replace the plot instead of adding to it.
            z.GraphPane.CurveList.Clear(); //Initialization
            GraphPane myPane = z.GraphPane;
            myPane.YAxis.IsVisible = true;
            myPane.XAxis.Scale.IsUseTenPower = false; //Is it a power of ten for the abscissa value
            myPane.XAxis.Scale.FontSpec.Size = 13;
            myPane.XAxis.Title.FontSpec.Size = 13;
            myPane.XAxis.MajorGrid.IsVisible = true; //Grid
            myPane.XAxis.MinorGrid.DashOn = myPane.XAxis.MajorGrid.DashOn;
            myPane.XAxis.MinorGrid.DashOff = myPane.XAxis.MajorGrid.DashOff;
            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.Legend.FontSpec.Size = 13;
            //Add Y-axis scale label
            myPane.YAxis.Title.Text = data.Names[index].Replace("|", "");
            List<PointPairList> mlist = new List<PointPairList>();
            PointPairList list1 = new PointPairList();


            // The log axis starts at 10 and ends at the last sampled frequency.
            myPane.XAxis.Scale.Min = 10;
            myPane.XAxis.Scale.Max = data.Frequence[data.Frequence.Count - 1];
            myPane.XAxis.Type = AxisType.Log;//use log

            // One point per filtered value, so Frequence must have at least as many entries as
            // datalist.
            for (int i = 0; i < datalist.Count; i++)
            {
                list1.Add(data.Frequence[i], Math.Round(datalist[i], 3)); //3bit after the decimal point
            }
            mlist.Add(list1);
            string[] dps = data.Names[index].Split('|');
            string tName = dps[0] + dps[1];
            // The curve color comes from Colors[index] as an HTML color string.
            LineItem curve1 = myPane.AddCurve(tName, list1, ColorTranslator.FromHtml( data.Colors[index]), SymbolType.Circle);

            AdjustYAxisScaleRange(myPane); //Make the longitudinal display area suitable
            curve1.Symbol.Fill = new Fill(Color.White);
            z.AxisChange();
            z.Refresh();
        }
        /// <summary>
        /// Dual-frequency domain charting
        /// </summary>
        private void DrawChart(ZedGraphControl z, SampData data, List<double> datalist, SampData dataLast, List<double> datalistLast, int index)
        {
            z.GraphPane.CurveList.Clear(); //Initialization  
            GraphPane myPane = z.GraphPane;
            myPane.YAxis.IsVisible = true;
            myPane.XAxis.Scale.IsUseTenPower = false; //Is it a power of ten for the abscissa value
            myPane.XAxis.Scale.FontSpec.Size = 13;
            myPane.XAxis.Title.FontSpec.Size = 13;
            myPane.XAxis.MajorGrid.IsVisible = true; //Grid
            myPane.XAxis.MinorGrid.DashOn = myPane.XAxis.MajorGrid.DashOn;
            myPane.XAxis.MinorGrid.DashOff = myPane.XAxis.MajorGrid.DashOff;
            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.Legend.FontSpec.Size = 13;
            //Add Y-axis scale label
            myPane.YAxis.Title.Text = data.Names[index].Replace("|", "");
            List<PointPairList> mlist = new List<PointPairList>();
            PointPairList list1 = new PointPairList();


            myPane.XAxis.Scale.Min = 10;
            // The axis ends at the larger of the two final frequencies, so neither curve is cut
            // off on the right.
            myPane.XAxis.Scale.Max = ((data.Frequence[data.Frequence.Count - 1] > dataLast.Frequence[dataLast.Frequence.Count - 1])) ? data.Frequence[data.Frequence.Count - 1] : dataLast.Frequence[dataLast.Frequence.Count - 1];

            myPane.XAxis.Type = AxisType.Log;

            PointPairList list2 = new PointPairList();
            // The previous measurement may hold fewer or more points than the current one.
            for (int i = 0; i < datalist.Count; i++)
            {
                list1.Add(data.Frequence[i], Math.Round(datalist[i], 3)); //3bit after the decimal point
            }
            for (int i = 0; i < datalistLast.Count; i++)
            {
                list2.Add(dataLast.Frequence[i], Math.Round(datalistLast[i], 3));
            }
            mlist.Add(list1);
            mlist.Add(list2);
            string[] dpns = data.Names[index].Split('|');
            string tName = dpns[0] + dpns[1];
            LineItem curve1 = myPane.AddCurve(tName, list1, ColorTranslator.FromHtml(data.Colors[index]), SymbolType.Circle);
            // The previous measurement is drawn in red with filled symbols, and the current one in
            // its own color with white-filled symbols. Both curves share the same label.
            LineItem curve2 = myPane.AddCurve(tName, list2, ColorTranslator.FromHtml("Red"), SymbolType.Circle);
            // Drawing a comparison turns the checkbox on, so the red curve is visible and ShowVal
            // fills the previous-value boxes.
            lastCheckBox.Checked = true;
            AdjustYAxisScaleRange(myPane); //Make the longitudinal display area suitable
            curve1.Symbol.Fill = new Fill(Color.White);
            curve2.Symbol.Fill = new Fill(Color.Red);
            z.AxisChange();
            z.Refresh();
        }

        /// <summary>
        /// Adjust Y-axis scaling
        /// </summary>
        /// <param name="myPane"></param>
        private void AdjustYAxisScaleRange(GraphPane myPane)
        {
            // With no curves the existing Y scale is left as it is.
            if (myPane.CurveList.Count == 0) return;
            double max, min;
            int mag;
            List<CurveItem> curves = myPane.CurveList;
            // The magnitude returned through mag is not applied to the axis here.
            GetYAxisRange(curves, out max, out min, out mag);
            myPane.YAxis.Scale.Max = max;
            myPane.YAxis.Scale.Min = min;
        }
        /// <summary>
        /// Get the Y-axis range:get the range of the y-axis in the area, as well as the power of magnitude
        /// </summary>
        /// <param name="curves"></param>
        /// <param name="tMax"></param>
        /// <param name="tMin"></param>
        /// <param name="mag"></param>
        private void GetYAxisRange(List<CurveItem> curves, out double tMax, out double tMin, out int mag)
        {
            // If every curve is empty, the defaults 1 and 0 remain, and the zero check below turns
            // the minimum into -0.1.
            mag = -1;
            tMin = 0;
            tMax = 1;
            int index = 0;
            for (int i = 0; i < curves.Count; i++)
            {
                if (curves[i].Points.Count == 0) continue; //Deal with empty curves
                double max, min;
                GetCurveYAxisRange(curves[i], out max, out min);
                // The first non-empty curve seeds the range. Later curves only widen it.
                if (index++ == 0)
                {
                    tMax = max;
                    tMin = min;
                }
                if (max > tMax) tMax = max;
                if (min < tMin) tMin = min;
            }

            // Replacing exact zeros keeps Math.Log10 in CalSuitableRange away from zero and gives
            // a flat curve at 0 some height.
            if (tMax == 0)
                tMax = 0.1;
            if (tMin == 0)
                tMin = -0.1;
            CalSuitableRange(ref mag, ref tMax, ref tMin);
        }
        /// <summary>
        /// Obtain the maximum range of single curve Y axis
        /// </summary>
        /// <param name="c"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        private void GetCurveYAxisRange(CurveItem c, out double max, out double min)
        {
            // Callers skip empty curves, so Points[0] exists here.
            max = c.Points[0].Y;
            min = c.Points[0].Y;
            for (int i = 0; i < c.Points.Count; i++)
            {
                if (c.Points[i].Y > max)
                    max = c.Points[i].Y;
                if (c.Points[i].Y < min)
                    min = c.Points[i].Y;
            }
        }
        /// <summary>
        /// Calculate a suitable Y-axis range
        /// </summary>
        /// <param name="mag"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        private void CalSuitableRange(ref int mag, ref double max, ref double min)
        {

            var mid = (max + min) / 2; //Vertical midline
            // Only an order of magnitude of 5 or more in either direction sets mag. Smaller ranges
            // leave it at -1.
            var log1 = Math.Floor(Math.Log10(Math.Abs(max))); //Find orders of magnitude
            var log2 = Math.Floor(Math.Log10(Math.Abs(min)));
            var logmax = Math.Max(log1, log2);
            if (Math.Abs(logmax) >= 5)
            {
                mag = (int)logmax;
            }
            // Example: max 20 and min -40 give mid -10 and a gap of 3, so the range becomes -43 to
            // 23. Equal limits give a zero gap, which becomes 0.5: 5 and 5 give 4.5 to 5.5.
            var mid_gap = 0.05 * Math.Abs((max - min)); //Draw a 5% blank space up and down
            if (Math.Abs(mid_gap) <= 0) mid_gap = 0.5;
            double maxPlus = max + mid_gap;
            double minPlus = min - mid_gap;

            double diff = maxPlus - minPlus;
            // Re-centering on mid gives the same limits as max + gap and min - gap, since the
            // padding is added equally on both sides.
            max = mid + diff / 2;
            min = mid - diff / 2;
        }
        /// <summary>
        /// Draw a cursor
        /// </summary>
        /// <param name="e"></param>
        /// <param name="pen"></param>
        /// <param name="rect"></param>
        /// <param name="gc"></param>
        private static void DrawCursor(PointF e, Pen pen, RectangleF rect, Graphics gc)
        {
            // The line spans the full plot height at the click's X. It is painted outside the
            // chart model, so the next repaint erases it.
            gc.DrawLine(pen, e.X, rect.Top, e.X, rect.Bottom);
        }
        /// <summary>
        /// Display the value bound by the cursor
        /// </summary>
        private void ShowVal(IList<ZedGraphControl> z)
        {
            List<double> datas;
            List<int> indexes;
            // datas[0] and indexes[0] belong to the gain point, and datas[1] and indexes[1] to the
            // phase point.
            AchieveVals(z, out datas, out indexes);
            freqtbx.Text = datas[0].ToString(CultureInfo.CurrentCulture);
            textBox1.Text = datas[1].ToString(CultureInfo.CurrentCulture);
            // The filter is rerun with the current smoothing, so the readouts match the plotted
            // curves.
            List<List<double>> gainPhaseBuff = _mConfig.MeanFilter(_mConfig.SamplingData.DataSampled,(int)smoothNumer.Value * 2 - 1);
            double gainValue = Math.Round(gainPhaseBuff[0][indexes[0]], 3);
            double phaseValue = Math.Round(gainPhaseBuff[1][indexes[1]], 3);
            // A NaN from the filter is shown as "0.000".
            gaintbx.Text = (double.IsNaN(gainValue)) ? "0.000" : gainValue.ToString(CultureInfo.CurrentCulture);
            phasetbx.Text = (double.IsNaN(phaseValue)) ? "0.000" : phaseValue.ToString(CultureInfo.CurrentCulture);
            if (lastCheckBox.Checked && (_mConfig.LastSamplingData.DataSampled.Count != 0))
            {
                List<double> lastDatas;
                List<int> lastIndexes;
                LastAchieveVals(z, out lastDatas, out lastIndexes);
                lastFreqtbx.Text = lastDatas[0].ToString(CultureInfo.CurrentCulture);
                lastFreq.Text = lastDatas[1].ToString(CultureInfo.CurrentCulture);
                List<List<double>> lastGainPhaseBuff = _mConfig.MeanFilter(_mConfig.LastSamplingData.DataSampled,(int)smoothNumer.Value * 2 - 1);
                double lastGainValue;
                // The cursor index comes from the previous data's frequencies. If it lies past the
                // end of the filtered previous list, 0 is shown instead of reading out of range.
                if (lastIndexes[0] >= lastGainPhaseBuff[0].Count)
                {
                    lastIndexes[0] = lastGainPhaseBuff[0].Count - 1;
                    lastGainValue = 0;
                }
                else
                {
                    lastGainValue = Math.Round(lastGainPhaseBuff[0][lastIndexes[0]], 3);
                }
                double lastPhaseValue;
                if (lastIndexes[1] >= lastGainPhaseBuff[1].Count)
                {
                    lastIndexes[1] = lastGainPhaseBuff[1].Count - 1;
                    lastPhaseValue = 0;
                }
                else
                {
                    lastPhaseValue = Math.Round(lastGainPhaseBuff[1][lastIndexes[1]], 3);
                }
                lastGaintbx.Text = (double.IsNaN(lastGainValue)) ? "0.000" : lastGainValue.ToString(CultureInfo.CurrentCulture);
                lastPhasetbx.Text = (double.IsNaN(lastPhaseValue)) ? "0.000" : lastPhaseValue.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                // With the comparison hidden or missing, the previous-value boxes are emptied
                // rather than left stale.
                lastFreqtbx.Clear();
                lastGaintbx.Clear();
                lastFreq.Clear();
                lastPhasetbx.Clear();
            }
        }
        /// <summary>
        /// Acquire coordinates
        /// </summary>
        private static double Coordinate(ZedGraphControl c, PointF p)
        {
            double result = 0;
            PointF pt = p;
            // Finds the pane whose plot area holds the point. Without one the result is 0.
            GraphPane pane = c.MasterPane.FindChartRect(pt);
            if (pane == null) return result;
            double x, y;
            // Converts the pixel position to axis values. Only the X value, the frequency, is
            // used, rounded to 3 decimals.
            pane.ReverseTransform(pt, out x, out y);
            result = Math.Round(x, 3);
            return result;
        }
        /// <summary>
        /// Get the point corresponding to the location of the cursor
        /// </summary>
        private void AchieveVals(IList<ZedGraphControl> z, out List<double> datas, out List<int> indexes)
        {
            datas = new List<double>();
            indexes = new List<int>();
            for (int i = 0; i < _mouseClick.Count; i++)
            {
                double x = Coordinate(z[i], _mouseClick[i]);
                int index = 0;
                //The specific values can be affined, which is rounded here
                for (int k = 0; k < (_mConfig.SamplingData.Frequence.Count - 1); k++)
                {
                    // The loop does not break. Once x is snapped, a later bracket that starts at
                    // the snapped value keeps the same x and index. Example with frequencies 10,
                    // 20 and 40: x = 27 lies in 20 to 40 with midpoint 30, so it snaps to 20 at
                    // index 1. x = 35 snaps to 40 at index 2. x = 15 ties at its midpoint and
                    // snaps up to 20.
                    if (_mConfig.SamplingData.Frequence[k] <= x && x <= _mConfig.SamplingData.Frequence[k + 1])
                    {
                        var nearerLower = x < (_mConfig.SamplingData.Frequence[k + 1] + _mConfig.SamplingData.Frequence[k]) / 2;
                        x = (nearerLower) ? _mConfig.SamplingData.Frequence[k] : _mConfig.SamplingData.Frequence[k + 1];
                        index = (nearerLower) ? k : k + 1;
                    }
                }
                // An x outside every bracket keeps its raw value and gets index 0.
                datas.Add(x);
                indexes.Add(index);
            }
        }
        /// <summary>
        /// Get Last Time Cursor Location Point
        /// </summary>
        /// <param name="z"></param>
        /// <param name="datas"></param>
        /// <param name="indexes"></param>
        private void LastAchieveVals(IList<ZedGraphControl> z, out List<double> datas, out List<int> indexes)
        {
            datas = new List<double>();
            indexes = new List<int>();
            for (int i = 0; i < _mouseClick.Count; i++)
            {
                // Uses the same cursor pixels and the same snapping as AchieveVals, but against
                // the previous measurement's frequencies, which may differ from the current ones.
                double x = Coordinate(z[i], _mouseClick[i]);
                int index = 0;
                //The specific values can be affined, which is rounded here
                for (int k = 0; k < (_mConfig.LastSamplingData.Frequence.Count - 1); k++)
                {
                    if (_mConfig.LastSamplingData.Frequence[k] <= x && x <= _mConfig.LastSamplingData.Frequence[k + 1])
                    {
                        var nearerLower = x < (_mConfig.LastSamplingData.Frequence[k + 1] + _mConfig.LastSamplingData.Frequence[k]) / 2;
                        x = (nearerLower) ? _mConfig.LastSamplingData.Frequence[k] : _mConfig.LastSamplingData.Frequence[k + 1];
                        index = (nearerLower) ? k : k + 1;
                    }
                }
                datas.Add(x);
                indexes.Add(index);
            }
        }
        /// <summary>
        /// Display data comparison
        /// </summary>
        private void lastCheckBox_Click(object sender, EventArgs e)
        {
            // Both measurements must hold data before the comparison can be toggled.
            if (_mConfig.SamplingData.DataSampled.Count == 0) return;
            if (_mConfig.LastSamplingData.DataSampled.Count == 0) return;
            GraphPane gainPane = gain.GraphPane;
            GraphPane phasePane = phase.GraphPane;
            // Two curves exist only after the comparison overload of DrawChart, which draws both
            // charts together. The phase pane is therefore taken to hold two curves as well.
            if (gainPane.CurveList.Count == 2)
            {
                gainPane.CurveList[1].IsVisible = lastCheckBox.Checked;
                phasePane.CurveList[1].IsVisible = lastCheckBox.Checked;
                gain.AxisChange();
                gain.Invalidate();
                phase.AxisChange();
                phase.Invalidate();
            }
        }
        #endregion

        public static double[] _poleZero = { 100, 400, 1000, 2000 };
        /// <summary>
        /// Pole Zero Editing Button
        /// </summary>
        private void btnPoleZero_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            // The shared form is disposed when it belongs to another slave address, before the new
            // address is stored and the form is shown.
            if (PoleZeroForm.SlaveAdd != _slaveAdd) PoleZeroForm.Instance.Dispose();
            PoleZeroForm.SlaveAdd = _slaveAdd;
            PoleZeroForm.Instance.Show();
            // Setting TopMost on and then off brings the form to the front without keeping it
            // above other windows.
            PoleZeroForm.Instance.TopMost = true;
            PoleZeroForm.Instance.TopMost = false;
        }
    }
}
