/*
 * Exercises the mechanical-property form and its dialogs against a two-axis ServoDrive. The tests
 * cover a measurement through the configuration dialog that fills the gain chart, the refusal
 * paths and register restore on cancel, overlaying a previous curve, saving and reopening, notch
 * filter read, write and erase, the pole-zero window, and chart smoothing and cursors. Message
 * boxes and dialogs that open during a click are handled by callbacks passed to TestUi. Dispose
 * closes every open form, including the pole-zero window and any reopened instance, so no window
 * stays open into the next test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ServoMechanicalProperties;
using Stubs;
using Utility;
using Utility.ServoDataStructure;
using Xunit;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace Tests
{
    public class MechanicalPropertyTests : IDisposable
    {
        private readonly ServoDrive _drive = new ServoDrive(2);
        private readonly MechanicalPropertyForm _form;

        public MechanicalPropertyTests()
        {
            Program.Start(_drive);
            _form = MechanicalPropertyForm.Instance;
            _form.Show();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
        }

        private static T Find<T>(Control root, string name, int index = 0) where T : Control
        {
            // index picks among several controls with one name, such as the second tab's button or
            // the second gain chart.
            return (T)root.Controls.Find(name, true)[index];
        }

        private ToolStripItem Tool(string name)
        {
            return Find<ToolStrip>(_form, "toolStrip1").Items[name];
        }

        /// <summary>
        /// Measures axis 0 at the shortest sample interval; onEnabled sees the dialog after Enable.
        /// </summary>
        private List<string> Measure(Action<Form> onEnabled = null)
        {
            List<string> messages = new List<string>();
            TestUi.Run(() => Tool("tsbtnDetermination").PerformClick(), f =>
            {
                // Message boxes are answered OK and their text is collected. Any form other than
                // the configuration dialog returns false and is left alone.
                if (TestUi.IsMessage(f)) return TestUi.Answer(f, DialogResult.OK, messages);
                if (!(f is MechanicalProConfigForm)) return false;
                Find<ComboBox>(f, "cbxSampleIntreval").SelectedIndex = 0;
                Find<Button>(f, "btnEnable").PerformClick();
                // Enable is clicked before the callback, so onEnabled can read the registers set
                // on Enable and watch the button colour. btnForward is clicked after it.
                if (onEnabled != null) onEnabled(f);
                Find<Button>(f, "btnForward").PerformClick();
                return true;
            });
            return messages;
        }

        private static PointPairList Curve(ZedGraphControl z)
        {
            // Throws if the chart has no curve, so it is used only after a measurement or an open.
            return (PointPairList)z.GraphPane.CurveList[0].Points;
        }

        [Fact]
        public void MeasureShowsTheDriveResonance()
        {
            short[] setup = null;
            bool green = false;
            Measure(f =>
            {
                // A snapshot of the registers as they stand once Enable has been handled. It is
                // compared with the expected list after the run.
                setup = new ushort[] { 0x0B00, 0x0B06, 0x0811, 0x0B08, 0x0B09, 0x0B0A, 0x0B0B, 0x210E, 0x2105, 0x0817 }
                    .Select(a => _drive.Read(0, a, 1)[0]).ToArray();
                // Waits up to 50 × 10 ms = 500 ms for the button to turn green, pumping messages
                // so the colour change can apply.
                for (int i = 0; i < 50 && !green; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    green = Find<Button>(f, "btnEnable").BackColor == Color.Green;
                }
            });
            Assert.Equal(new short[] { 7, 3, 1, 10, 8000, 100, 512, 5, 1, 100 }, setup);
            Assert.True(green);
            Assert.False(_drive.IsEnable(0));
            // The highest gain between 420 and 1000 on the X axis must sit in 475–525. The second
            // gain chart stays empty.
            PointPair peak = Curve(Find<ZedGraphControl>(_form, "gain")).Where(p => p.X > 420 && p.X < 1000).OrderBy(p => p.Y).Last();
            Assert.InRange(peak.X, 475, 525);
            Assert.Empty(Find<ZedGraphControl>(_form, "gain", 1).GraphPane.CurveList);
        }

        [Fact]
        public void MeasureChecksPortAlarmAndZeroClampAndKeepsP823OnCancel()
        {
            // With the port closed, the click gives only the offline message.
            _drive.PortOpen = false;
            Assert.Equal(new[] { "离线状态无法进行此操作。" }, TestUi.Messages(() => Tool("tsbtnDetermination").PerformClick()));
            _drive.PortOpen = true;
            _drive.Write(0, 0x0817, 30);
            _drive.Write(1, 0x0817, 40);
            _drive.Write(1, 0x0811, 4);
            // Distinct values on both axes make the restore visible. 0x1100 on axis 0 makes the
            // first Enable meet the alarm message.
            _drive.Write(0, 0x1100, 0x210);
            List<string> messages = new List<string>();
            TestUi.Run(() => Tool("tsbtnDetermination").PerformClick(), f =>
            {
                if (TestUi.IsMessage(f)) return TestUi.Answer(f, DialogResult.OK, messages);
                if (!(f is MechanicalProConfigForm)) return false;
                Find<Button>(f, "btnEnable").PerformClick();
                // With 0x1100 cleared and 0x1016 set to 2, the second Enable gets the zero-clamp
                // message instead. Clearing that lets the remaining four clicks through.
                _drive.Write(0, 0x1100, 0);
                _drive.Write(0, 0x1016, 2);
                Find<Button>(f, "btnEnable").PerformClick();
                _drive.Write(0, 0x1016, 0);
                for (int i = 0; i < 4; i++) Find<Button>(f, "btnEnable").PerformClick();
                // Switching to axis 1 and closing without measuring must put axis 0's 0x0817 back
                // to 30 and keep axis 1's 40 and 4.
                Find<ComboBox>(f, "cbxAxis").SelectedIndex = 1;
                f.Close();
                return true;
            });
            Assert.Equal(new[] { "当前轴1处于报警无法进行后续操作！", "当前轴1处于零箝位模式下无法对速度环进行扫频，请退出该模式后重试！" }, messages);
            Assert.Equal(30, _drive.Read(0, 0x0817, 1)[0]);
            Assert.Equal(new short[] { 40, 4 }, new[] { _drive.Read(1, 0x0817, 1)[0], _drive.Read(1, 0x0811, 1)[0] });
            Assert.False(_drive.IsEnable(0));
        }

        [Fact]
        public void MeasureOverlaysAShorterPreviousMeasurement()
        {
            // The DS5L2 run gives 2048 points and the DS5C2 run 4096. The newer curve comes first,
            // and the shorter earlier one is kept beside it.
            _drive.Identity.Servoseries = (int)DeviceInfo.ServoModel.DS5L2;
            Measure();
            _drive.Identity.Servoseries = (int)DeviceInfo.ServoModel.DS5C2;
            Measure();
            CurveList curves = Find<ZedGraphControl>(_form, "gain").GraphPane.CurveList;
            Assert.Equal(new[] { 4096, 2048 }, curves.Select(c => c.Points.Count));
        }

        [Fact]
        public void SaveAndOpenShowTheSameCurves()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                // Saving with no measurement only shows the no-data message.
                Assert.Equal(new[] { "当前无可保存的数据！" }, TestUi.Messages(() => Tool("tsbtnSave").PerformClick()));
                Measure();
                List<PointPair> measured = Curve(Find<ZedGraphControl>(_form, "gain")).ToList();
                string multi = Path.Combine(dir, "multi.svp");
                TestUi.Run(() => Tool("tsbtnSave").PerformClick(), f => TestUi.AnswerDialog(f, multi));

                object saved = new MechSampData();
                // The saved file holds two MechDatas. The first is written alone as well, so
                // opening is checked for both a multi-entry and a single-entry file.
                Assert.True(XMLFile.Read(ref saved, multi));
                Assert.Equal(2, ((MechSampData)saved).MechDatas.Count);
                string single = Path.Combine(dir, "single.svp");
                XMLFile.Write(((MechSampData)saved).MechDatas[0], single);
                foreach (string file in new[] { multi, single })
                {
                    // The re-shown instance starts with an empty chart, so any curve after Open
                    // comes only from the file.
                    MechanicalPropertyForm.Instance.Dispose();
                    MechanicalPropertyForm.Instance.Show();
                    Assert.Empty(Find<ZedGraphControl>(MechanicalPropertyForm.Instance, "gain").GraphPane.CurveList);
                    TestUi.Run(() => Find<ToolStrip>(MechanicalPropertyForm.Instance, "toolStrip1").Items["tsbtnOpen"].PerformClick(), f => TestUi.AnswerDialog(f, file));
                    Assert.Equal(file, MechanicalPropertyForm.Instance.Text);
                    // Opening sets the title to the file path. Y values are compared at six
                    // decimals, so only small round-trip differences are tolerated.
                    Assert.Equal(measured.Select(p => Math.Round(p.Y, 6)), Curve(Find<ZedGraphControl>(MechanicalPropertyForm.Instance, "gain")).Select(p => Math.Round(p.Y, 6)));
                }

                string other = Path.Combine(dir, "other.svp");
                // A readable XML file of another type gets only the format error message.
                XMLFile.Write(new ItemStruct(), other);
                List<string> messages = new List<string>();
                TestUi.Run(() => Find<ToolStrip>(MechanicalPropertyForm.Instance, "toolStrip1").Items["tsbtnOpen"].PerformClick(),
                    f => TestUi.AnswerDialog(f, other) || TestUi.IsMessage(f) && TestUi.Answer(f, DialogResult.OK, messages));
                Assert.Equal(new[] { "该图表数据格式不正确，请重新选择文件！" }, messages);
            }
            finally
            {
                // Runs even when an assertion fails, so the form is closed and the temp folder
                // removed.
                MechanicalPropertyForm.Instance.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NotchFilterReadsWritesAndErases()
        {
            // With selection index 1, these seeds show as frequency 800 from 0x024A, width 3 from
            // 0x024B and depth 10 from 0x024C, with the state on.
            _drive.Write(0, 0x0245, 0x0010);
            _drive.Write(0, 0x024A, 800);
            _drive.Write(0, 0x024B, 3);
            _drive.Write(0, 0x024C, 10);
            ComboBox notch = Find<ComboBox>(_form, "cbxNotchfilter");
            notch.SelectedIndex = 1;
            TextBox freq = Find<TextBox>(_form, "txtFreq"), depth = Find<TextBox>(_form, "txtDamping"), width = Find<TextBox>(_form, "txtBandwidth");
            Assert.Equal(new[] { "800", "10", "3", "开启" }, new[] { freq.Text, depth.Text, width.Text, Find<Label>(_form, "lblState").Text });

            // 6000 is refused with the range message.
            freq.Text = "6000";
            Assert.Equal(new[] { "陷波频率设置值超出范围！！！" }, TestUi.Messages(() => Find<Button>(_form, "btnWrite").PerformClick()));
            freq.Text = "1200";
            depth.Text = "20";
            width.Text = "5";
            // 0x0245 is cleared first so the write can be seen setting 0x0010 again. The eight
            // registers then hold 1200, width 5 and depth 20 at 0x024A to 0x024C.
            _drive.Write(0, 0x0245, 0);
            Assert.Equal(new[] { "参数写入成功！" }, TestUi.Messages(() => Find<Button>(_form, "btnWrite").PerformClick()));
            Assert.Equal(new short[] { 0x0010, 0, 0, 0, 0, 1200, 5, 20 }, _drive.Read(0, 0x0245, 8));

            // Erase leaves 5000, 2 and 0 with the bit cleared, and the boxes and state label
            // follow.
            Assert.Equal(new[] { "参数擦除成功！" }, TestUi.Messages(() => Find<Button>(_form, "btnErase").PerformClick()));
            Assert.Equal(new short[] { 0, 0, 0, 0, 0, 5000, 2, 0 }, _drive.Read(0, 0x0245, 8));
            Assert.Equal(new[] { "5000", "0", "2", "关闭" }, new[] { freq.Text, depth.Text, width.Text, Find<Label>(_form, "lblState").Text });
        }

        [Fact]
        public void PoleZeroWindowWritesTheAxisOfItsTab()
        {
            // Tab 1 belongs to axis 1, so the second button of that name opens the window for axis
            // 1, and axis 0 must stay untouched.
            Find<TabControl>(_form, "tabControl1").SelectedIndex = 1;
            Find<Button>(_form, "btnPoleZero", 1).PerformClick();
            PoleZeroForm pole = PoleZeroForm.Instance;
            Find<Button>(pole, "btnOpen").PerformClick();
            Assert.Equal(0x0100, _drive.Read(1, 0x0E01, 1)[0]);
            System.Action<string, string> type = (box, text) =>
            {
                Find<TextBox>(pole, box).Text = text;
                // OnKeyUp is protected, so reflection raises it with Enter to commit the typed
                // value.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<TextBox>(pole, box), new object[] { new KeyEventArgs(Keys.Enter) });
            };
            type("txtPoleOne", "150");
            Assert.Equal(new[] { "写入参数成功" }, TestUi.Messages(() => Find<Button>(pole, "btnWrite").PerformClick()));
            // Only the first value becomes 150. The other three keep 400, 1000 and 2000, and axis
            // 0's block stays zero.
            Assert.Equal(new short[] { 150, 400, 1000, 2000 }, _drive.Read(1, 0x0E30, 4));
            Assert.Equal(new short[] { 0, 0, 0, 0 }, _drive.Read(0, 0x0E30, 4));
            // 70000 is refused with the range message and the registers keep their values. 2000 is
            // typed back afterwards.
            type("txtZeroPointTwo", "70000");
            Assert.Equal(new[] { "输入的值需在有效范围内" }, TestUi.Messages(() => Find<Button>(pole, "btnWrite").PerformClick()));
            Assert.Equal(new short[] { 150, 400, 1000, 2000 }, _drive.Read(1, 0x0E30, 4));
            type("txtZeroPointTwo", "2000");

            Find<TextBox>(pole, "txtTorque").Text = "3000";
            Assert.Equal(new[] { "转矩指令滤波时间常数设置值超出范围！！！" }, TestUi.Messages(() => Find<Button>(pole, "btnTorque").PerformClick()));
            // An out-of-range torque value, a fractional one and non-numeric speed text each get a
            // range message.
            Find<TextBox>(pole, "txtTorque").Text = "1.5";
            Assert.Equal(new[] { "转矩指令滤波时间常数设置值超出范围！！！" }, TestUi.Messages(() => Find<Button>(pole, "btnTorque").PerformClick()));
            Find<TextBox>(pole, "txtSpeed").Text = "abc";
            Assert.Equal(new[] { "速度检测滤波设置值超出范围！！！" }, TestUi.Messages(() => Find<Button>(pole, "btnSpeed").PerformClick()));
            Find<TextBox>(pole, "txtSpeed").Text = "250";
            TestUi.Messages(() => Find<Button>(pole, "btnSpeed").PerformClick());
            Assert.Equal(250, _drive.Read(1, 0x010C, 1)[0]);

            // In the last filter control, ticking the checkbox sets 0x0010 in 0x0246, and the
            // first NumericUpDown's 700 lands in 0x0253 once its button is clicked.
            ResonanceSuppressionFilter filter = pole.Controls.Find("tabPanel", false)[0].Controls.OfType<ResonanceSuppressionFilter>().Last();
            filter.Controls[0].Controls[0].Controls.OfType<CheckBox>().Single().Checked = true;
            filter.Controls[0].Controls[0].Controls.OfType<NumericUpDown>().First().Value = 700;
            TestUi.Messages(() => filter.Controls[0].Controls[0].Controls.OfType<Button>().Single().PerformClick());
            Assert.Equal(0x0010, _drive.Read(1, 0x0246, 1)[0]);
            Assert.Equal(700, _drive.Read(1, 0x0253, 1)[0]);

            pole.Close();
            // After closing, the static field holds axis 1's four written values.
            Assert.Equal(new double[] { 150, 400, 1000, 2000 }, MechanicalPropertyControl._poleZero);
        }

        [Fact]
        public void ChartToolsSmoothAndReadTheCursor()
        {
            // Two measurements give the chart a current and a previous curve, so the last-curve
            // cursor boxes have data.
            Measure();
            Measure();
            ZedGraphControl gain = Find<ZedGraphControl>(_form, "gain");
            List<double> smooth = Curve(gain).Select(p => p.Y).ToList();
            // Setting smoothing to 1 must change the first curve's Y values.
            Find<NumericUpDown>(_form, "smoothNumer").Value = 1;
            Assert.NotEqual(smooth, Curve(gain).Select(p => p.Y));

            Find<CheckBox>(_form, "checkBox1").Checked = true;
            Find<CheckBox>(_form, "lastCheckBox").Checked = true;
            RectangleF chart = gain.GraphPane.Chart.Rect;
            // OnMouseClick is protected, so reflection clicks at the chart's horizontal centre, 10
            // px below its top. Both cursors must report the same frequency between 10 and 8000,
            // and non-empty gains.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(gain, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)(chart.X + chart.Width / 2), (int)(chart.Y + 10), 0) });
            double freq = double.Parse(Find<TextBox>(_form, "freqtbx").Text);
            Assert.InRange(freq, 10, 8000);
            Assert.Equal(freq, double.Parse(Find<TextBox>(_form, "lastFreqtbx").Text));
            Assert.NotEqual("", Find<TextBox>(_form, "gaintbx").Text);
            Assert.NotEqual("", Find<TextBox>(_form, "lastGaintbx").Text);
        }
    }
}
