/*
 * Drives the real-time monitor form against a stub servo drive with two stations, checking channel
 * setup, live sampling, enable buttons, recording, playback of saved records and CSV export. The
 * constructor starts the program on the stub, resets the static RtMonitorConfig so no channel
 * choice carries over between tests, and shows the singleton form. Dispose closes the form and
 * deletes the per-test temp folder. Private form members are reached by reflection through Field
 * and Call. Pump runs the message loop for a set time so timer-driven sampling and drawing can
 * happen. Dialogs and message boxes are answered through TestUi.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ServoMechanicalProperties;
using ServoWaveformCurve;
using ServoWaveformCurve.RealtimeMonitor;
using Stubs;
using Utility.ServoDataStructure;
using Xunit;
using ZedGraph;

namespace Tests
{
    public class RealTimeMonitorTests : IDisposable
    {
        /// <summary>
        /// Stub drive with stations 0 and 1. Its registers are written to set up conditions and
        /// read to see what the form wrote.
        /// </summary>
        private readonly ServoDrive _drive = new ServoDrive(2);
        private readonly RealTimeMonitor _form;
        /// <summary>
        /// Each test instance gets its own temp folder for record and CSV files, removed in
        /// Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public RealTimeMonitorTests()
        {
            Program.Start(_drive);
            Directory.CreateDirectory(_dir);
            // RtMonitorConfig is static, so it is reset here, before the form instance is obtained
            // and shown.
            RtMonitorConfig.RtSampleChannel.Clear();
            RtMonitorConfig.ChannelStationNo = new List<int> { 0, 0, 0, 0 };
            RtMonitorConfig.ChannelDisplayAxis.Clear();
            RtMonitorConfig.ChannelVisible.Clear();
            RtMonitorConfig.SampFreq = 200;
            RtMonitorConfig.SampTimes = 1000;
            // Instance is a shared form. After a Close, the closing test expects a later Instance
            // call to give a form that can be shown again.
            _form = RealTimeMonitor.Instance;
            _form.Show();
            Pump(150);
        }

        public void Dispose()
        {
            // A test may already have closed the form itself.
            if (!_form.IsDisposed) _form.Close();
            Directory.Delete(_dir, true);
        }

        private T Field<T>(string name)
        {
            // Reads a non-public instance field by name. A wrong name makes GetField return null,
            // and the call then throws a NullReferenceException.
            return (T)typeof(RealTimeMonitor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private void Call(string handler, object sender)
        {
            // Invokes a private event handler directly with EventArgs.Empty, for handlers that no
            // click reaches.
            typeof(RealTimeMonitor).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, new[] { sender, EventArgs.Empty });
        }

        /// <summary>
        /// Processes window messages, sleeping 5 ms between passes, until ms milliseconds have gone
        /// by on the stopwatch.
        /// </summary>
        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        private GraphPane Pane
        {
            get { return Field<ZedGraphControl>("zedGraphControl1").GraphPane; }
        }

        private void SetChannel(string box, string code)
        {
            ComboBox channel = Field<ComboBox>(box);
            channel.Text = code;
            // Setting Text raises no Leave event, so the leave handler is called directly to make
            // the form take the typed code.
            Call("channel_Leave", channel);
        }

        private void StartLive(params string[] codes)
        {
            _drive.Write(0, 0x2105, 1);
            string[] boxes = { "channelOne", "channelTwo" };
            for (int i = 0; i < codes.Length; i++) SetChannel(boxes[i], codes[i]);
            // After the channels are set, the start click and 400 ms of pumping let samples arrive
            // before the caller checks the curves.
            Field<Button>("StartBtn").PerformClick();
            Pump(400);
        }

        private string OpenRecord()
        {
            // Saves a one-channel, 50-point record whose values equal their indexes 0 to 49. It
            // then opens the record through the open button, answering the file dialog with its
            // path.
            string path = Path.Combine(_dir, "a.rsvm");
            RealTimeDatas datas = new RealTimeDatas { sampFreq = 100, times = 100, today = "2024-01-01" };
            datas.ChannelSet.AddRange(new[] { "770", "0", "0", "0" });
            datas.SampData.Add(Enumerable.Range(0, 50).Select(i => (double)i).ToList());
            new RealTimeDataSave().SaveSampleData(datas, path);
            TestUi.Run(() => Field<ToolStripButton>("toolOpen").PerformClick(), form => TestUi.AnswerDialog(form, path));
            return path;
        }

        [Theory]
        [InlineData(4, 2000)]
        [InlineData(0, 150)]
        public void ChannelGoesToItsStationAndTheRangeFollowsTheBaudCode(int baudCode, int freqMax)
        {
            // Per the inline data, baud code 4 on station 0 allows sampling up to 2000, and code 0
            // up to 150.
            _drive.Write(0, 0x070B, (ushort)baudCode);
            // With axis two set to index 1, channel two's code 0x302 must land in register 0x0801
            // of station 1, leave station 0 at 0, and be shown by its name.
            Field<ComboBox>("cbxAxisTwo").SelectedIndex = 1;
            SetChannel("channelTwo", "302");

            Assert.Equal(0x302, _drive.Read(1, 0x0801, 1)[0]);
            Assert.Equal(0, _drive.Read(0, 0x0801, 1)[0]);
            Assert.Equal("速度反馈(rpm)", Field<ComboBox>("channelTwo").Text);
            Assert.Equal(freqMax, Field<NumericUpDown>("nudSampleFre").Maximum);
        }

        [Fact]
        public void ClosingGivesTheDriveItsSamplingSetupBack()
        {
            // The constructor's form is closed first. Showing a new form must clear register
            // 0x0805 on station 0, and closing it must restore 0x1234.
            _form.Close();
            _drive.Write(0, 0x0805, 0x1234);
            RealTimeMonitor form = RealTimeMonitor.Instance;
            form.Show();
            Assert.Equal(0, _drive.Read(0, 0x0805, 1)[0]);
            form.Close();
            Assert.Equal(0x1234, _drive.Read(0, 0x0805, 1)[0]);
        }

        [Fact]
        public void StartDrawsTheAxisLiveAndStopStops()
        {
            StartLive("302", "203");

            Assert.Equal("停止", Field<Button>("StartBtn").Text);
            Assert.Equal(new[] { "速度反馈(rpm)", "电流指令(%)" }, Pane.CurveList.Select(c => c.Label.Text));
            IPointList speed = Pane.CurveList[0].Points;
            Assert.True(speed.Count > 10);
            // Consecutive live points are expected 0.01 apart on X, and the speed curve is
            // expected to rise over the run.
            Assert.Equal(0.01, speed[1].X - speed[0].X, 6);
            Assert.InRange(speed[speed.Count - 1].Y, speed[0].Y + 1, 1000);

            Field<Button>("StartBtn").PerformClick();
            // After stopping, the point count is taken, and it must not grow during 200 ms more of
            // pumping.
            int count = speed.Count;
            Pump(200);
            Assert.Equal(count, speed.Count);
            Assert.Equal("开始", Field<Button>("StartBtn").Text);
        }

        [Fact]
        public void StartWithoutChannelsAsksForOne()
        {
            // Starting with no channel set shows exactly one message and leaves the monitor flag
            // off.
            List<string> texts = TestUi.Messages(() => Field<Button>("StartBtn").PerformClick());

            Assert.Equal(new[] { "请选择需要监控的通道！" }, texts);
            Assert.False(RtMonitor.MonitorFlag);
        }

        [Fact]
        public void ColourVisibilityAndYAxisApplyToTheLiveCurves()
        {
            StartLive("302", "203");

            // The curve must take the colour button's new back colour, and that colour must differ
            // from red.
            TestUi.Run(() => Field<Button>("channel1color").PerformClick(), form => TestUi.AnswerDialog(form));
            // checkBox2 hides the second curve. comboBox1 at index 1 moves the first curve onto Y
            // axis 1, which then has to be visible.
            Field<CheckBox>("checkBox2").Checked = false;
            Field<ComboBox>("comboBox1").SelectedIndex = 1;

            Assert.NotEqual(Color.Red.ToArgb(), Pane.CurveList[0].Color.ToArgb());
            Assert.Equal(Field<Button>("channel1color").BackColor.ToArgb(), Pane.CurveList[0].Color.ToArgb());
            Assert.False(Pane.CurveList[1].IsVisible);
            Assert.Equal(1, Pane.CurveList[0].YAxisIndex);
            Assert.True(Pane.YAxisList[1].IsVisible);
        }

        [Fact]
        public void EnableButtonTogglesTheAxisAndShowsGreen()
        {
            // Each enable button serves one station, and index 1 is station 1. Pumping gives the
            // form time to act and repaint before the check.
            Button button = Field<List<Button>>("_enableButtons")[1];
            button.PerformClick();
            Pump(250);
            Assert.True(_drive.IsEnable(1));
            Assert.Equal(Color.Green, button.BackColor);

            button.PerformClick();
            Pump(250);
            Assert.False(_drive.IsEnable(1));
            Assert.Equal(SystemColors.Control, button.BackColor);
        }

        [Fact]
        public void EnableIsRefusedUnlessTheDriveAllowsIt()
        {
            Button button = Field<List<Button>>("_enableButtons")[0];
            // With register 0x0003 at 0, the click changes nothing and shows no message. At 2,
            // with IsTestEnable returning true for every slave, a message appears instead and the
            // axis still stays disabled.
            _drive.Write(0, 0x0003, 0);
            button.PerformClick();
            Assert.False(_drive.IsEnable(0));

            _drive.Write(0, 0x0003, 2);
            WaveformCurveComm.IsTestEnable = slave => true;
            Assert.Equal(new[] { "请先关闭使能" }, TestUi.Messages(() => button.PerformClick()));
            Assert.False(_drive.IsEnable(0));
        }

        [Fact]
        public void RecordSavesTheSampledDataToRsvm()
        {
            StartLive("302");
            ToolStripButton record = Field<ToolStripButton>("toolRecord");
            // The first click starts recording. The second stops it and confirms the save, then
            // the file dialog is answered with path and both message texts are collected.
            record.PerformClick();
            Pump(300);
            string path = Path.Combine(_dir, "r.rsvm");
            List<string> texts = new List<string>();
            TestUi.Run(() => record.PerformClick(), form => TestUi.IsMessage(form) ? TestUi.Answer(form, DialogResult.OK, texts) : TestUi.AnswerDialog(form, path));

            Assert.Equal(new[] { "确认保存录制?", "存储文件成功！" }, texts);
            RealTimeDataSave save = new RealTimeDataSave();
            save.ReadSampleData(path);
            // Channel code 0x302 is saved in decimal as 770 (3·256 + 2) in the first slot, with
            // the other three slots at 0.
            Assert.Equal(new[] { "770", "0", "0", "0" }, save.saveSampData[0].ChannelSet);
            Assert.True(save.saveSampData[0].SampData[0].Count > 10);
        }

        [Fact]
        public void EachRecordingStopsAtTenMinutesOfItsOwn()
        {
            StartLive("302");
            ToolStripButton record = Field<ToolStripButton>("toolRecord");
            // Each call to tmrRecord_Tick stands for one second of recording.
            Action<int> seconds = n =>
            {
                for (int i = 0; i < n; i++) Call("tmrRecord_Tick", null);
            };
            record.PerformClick();
            seconds(300);
            // The first recording runs 300 ticks, is stopped, and its save prompt is cancelled.
            TestUi.Messages(() => record.PerformClick(), DialogResult.Cancel);

            record.PerformClick();
            // The second recording must count from zero. 600 ticks raise nothing, and the 601st
            // ends it with the save prompt, returning the button to its idle text.
            Assert.Empty(TestUi.Messages(() => seconds(600), DialogResult.Cancel));
            Assert.Equal(new[] { "确认保存录制?" }, TestUi.Messages(() => seconds(1), DialogResult.Cancel));
            Assert.Equal("录制", record.Text);
        }

        [Fact]
        public void RecordOpensPlaysPausesAndCloses()
        {
            OpenRecord();
            // Opening the record draws all 50 points on one curve, labelled with the name for code
            // 770.
            Assert.Equal(50, Pane.CurveList.Single().Points.Count);
            Assert.Equal("速度反馈(rpm)", Pane.CurveList[0].Label.Text);

            ToolStripButton play = Field<ToolStripButton>("toolStop");
            // toolStop toggles playback: the first click plays and the second pauses.
            play.PerformClick();
            Pump(150);
            play.PerformClick();
            int count = Pane.CurveList[0].Points.Count;
            Pump(100);
            Assert.InRange(count, 1, 49);
            Assert.Equal(count, Pane.CurveList[0].Points.Count);
            // Record values equal their indexes, so the last shown point's Y is count - 1, which
            // shows playback ran in order from the first point.
            Assert.Equal(count - 1, Pane.CurveList[0].Points[count - 1].Y);

            // Closing the record empties the chart and re-enables live start.
            Field<ToolStripButton>("toolClose").PerformClick();
            Assert.Empty(Pane.CurveList);
            Assert.True(Field<Button>("StartBtn").Enabled);
        }

        [Fact]
        public void OpenIsRefusedWhileMonitoringAndForABadFile()
        {
            string bad = Path.Combine(_dir, "bad.rsvm");
            File.WriteAllText(bad, "not a record");
            List<string> texts = new List<string>();
            // A file that is not a record gives one message that starts with the open-error text.
            TestUi.Run(() => Field<ToolStripButton>("toolOpen").PerformClick(), form => TestUi.IsMessage(form) ? TestUi.Answer(form, DialogResult.OK, texts) : TestUi.AnswerDialog(form, bad));
            Assert.StartsWith("打开文件出错：", texts.Single());

            StartLive("302");
            // While live sampling runs, opening a record is refused with a message.
            Assert.Equal(new[] { "请先关闭实时采集！" }, TestUi.Messages(() => Field<ToolStripButton>("toolOpen").PerformClick()));
        }

        [Fact]
        public void UnknownNegativeChannelShownAsHexIsSaved()
        {
            ComboBox channel = new ComboBox();
            // Channel -5 has no known name. After JudgeSave reads the box back with index 0, the
            // first list must hold -5.
            CurveUtility.SetComboBoxText(channel, -5, null);
            List<List<int>> channels = new List<List<int>>();
            CurveUtility.JudgeSave(channels, new List<List<bool>>(), new List<List<string>>(), new List<List<int>>(), new List<List<short>>(), 0, channel, new Button(), new CheckBox(), new ComboBox());

            Assert.Equal(new[] { -5 }, channels[0]);
        }

        [Fact]
        public void MagnificationGoesBackToTheRightAxis()
        {
            ZedGraphControl zed = new ZedGraphControl();
            GraphPane pane = zed.GraphPane;
            // A second Y axis is added, then Y2's magnification 3 is captured, cleared, and
            // expected back after ChangeChartYAxis is applied with the captured list.
            pane.YAxisList.Add(new YAxis());
            pane.AddCurve("c", new PointPairList { { 0, 1 } }, Color.Red);
            pane.Y2Axis.IsVisible = true;
            pane.Y2Axis.Scale.Mag = 3;
            List<ServoWaveformCurve.Definition.MagInfo> mags = ZedGraphEvent.GetMagInfos(pane);
            pane.Y2Axis.Scale.Mag = 0;

            ZedGraphEvent.ChangeChartYAxis(zed, mags);
            Assert.Equal(3, pane.Y2Axis.Scale.Mag);
        }

        [Fact]
        public void ChartMenuExportsTheCurvesAsCsv()
        {
            ZedGraphControl zed = Field<ZedGraphControl>("zedGraphControl1");
            Func<ToolStripItem> export = () =>
            {
                // The context menu is shown before its export item is looked up by name, then
                // closed before the item is clicked.
                zed.ContextMenuStrip.Show(zed, new Point(50, 50));
                ToolStripItem item = zed.ContextMenuStrip.Items["export"];
                zed.ContextMenuStrip.Close();
                return item;
            };
            // With no curves on the chart, export only shows a message.
            Assert.Equal(new[] { "当前无可导出的数据！" }, TestUi.Messages(() => export().PerformClick()));

            OpenRecord();
            string csv = Path.Combine(_dir, "a.csv");
            TestUi.Run(() => export().PerformClick(), form => TestUi.AnswerDialog(form, csv));

            string[] lines = File.ReadAllLines(csv);
            // 50 data rows plus one header. Row 3 is sample index 2: count 3, 2/100 Hz = 20.0 ms,
            // and value 2.
            Assert.Equal(51, lines.Length);
            Assert.Equal("Count,Time/ms,速度反馈(rpm)", lines[0]);
            Assert.Equal("3,20.0,2", lines[3]);
        }
    }
}
