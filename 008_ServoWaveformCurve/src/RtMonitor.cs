/*
 * Runs real-time monitoring across one or more drives. It saves and restores the P8 sampling
 * parameters, writes channels, frame interval and ring depth, then resets the curves. A background
 * ReadData loop pulls new frames into per-curve Pending lists under a lock, and the UI's Refresh
 * moves them onto the graph and scrolls the X axis. Sample_TimesAndIntervals must run before
 * InitMonitor, since both the curve capacity and the X values use the frame period it sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;
using ZedGraph;

namespace ServoWaveformCurve
{
    /// <summary>
    /// 实时监控的采样：每个通道的代码写入所在站的P8-00～P8-03，帧间隔P8-17（驱动器周期数）、缓存帧数P8-18。
    /// 采样复位（FE-02）后，驱动器每帧把各非零通道的值（float）循环写入0x8000起的缓存，FE-03为复位以来的帧数。
    /// 后台线程读取新帧，界面定时器把读到的点加到曲线上。
    /// </summary>
    public static class RtMonitor
    {
        /// <summary>
        /// These two lists run in parallel by curve index: the channel code and the station of each
        /// curve. ReadFrames picks curves by comparing RtSampleAxis with the slave address.
        /// </summary>
        public static List<short> RtSampleChannel = new List<short>();
        public static List<int> RtSampleAxis = new List<int>();
        public static RTMonitorFreq RtFreq = new RTMonitorFreq();
        /// <summary>
        /// Both flags are volatile because the UI thread sets them while the reader thread polls
        /// them.
        /// </summary>
        public static volatile bool MonitorFlag;
        public static volatile bool ThreadFlag;
        public static bool IsChangeYAxisColor;

        private const ushort FrameCountAddress = 0x2E03;
        internal const double Window = 5;
        /// <summary>
        /// Saved P8 values per slave, restored by WriteHistoryConfig.
        /// </summary>
        private static readonly Dictionary<byte, List<ServoParaVal>> HistoryConfig = new Dictionary<byte, List<ServoParaVal>>();
        /// <summary>
        /// The last frame count already read from each slave. It is unwrapped past 16 bits and
        /// reset to 0 by InitMonitor.
        /// </summary>
        private static readonly Dictionary<byte, int> Frames = new Dictionary<byte, int>();
        /// <summary>
        /// One list of unread points per curve, filled by the reader thread and drained by Refresh.
        /// This lock also guards the curve and list setup.
        /// </summary>
        private static readonly List<PointPairList> Pending = new List<PointPairList>();
        private static double _framePeriod = 1;
        private static int _depth = 1;
        /// <summary>
        /// Generation counter; each ReadData call takes a new number, and older loops stop when
        /// theirs no longer matches.
        /// </summary>
        private static int _reader;

        public static void InitHistoryConfig(List<byte> slaveAdds)
        {
            RtFreq.Read();
            HistoryConfig.Clear();
        }

        /// <summary>
        /// 保存驱动器原有的采样参数P8-00～P8-19，关闭窗口时WriteHistoryConfig写回
        /// </summary>
        public static void ReadHistoryConfig(List<byte> slaveAdds)
        {
            // P8-00 to P8-19 are 20 parameters, read as one batch per slave.
            slaveAdds.ForEach(slaveAdd => HistoryConfig[slaveAdd] = InteractiveInterface.ReadMultParam(slaveAdd,
                Enumerable.Range(0, 20).Select(i => new ServoParaVal($"P8-{i:D2}", 0)).ToList()));
        }

        public static void WriteHistoryConfig(List<byte> slaveAdds)
        {
            if (!InteractiveInterface.IsSerialPortOpen()) return;
            // Only slaves whose settings were saved are restored, and nothing is written when the
            // port is closed.
            slaveAdds.FindAll(HistoryConfig.ContainsKey).ForEach(slaveAdd => InteractiveInterface.WriteMultParam(slaveAdd, HistoryConfig[slaveAdd]));
        }

        /// <summary>
        /// 实时监控只用P8-00～P8-03，其余通道清零
        /// </summary>
        public static void ClearChannel(List<byte> slaveAdds)
        {
            slaveAdds.ForEach(slaveAdd =>
            {
                for (int i = 4; i < 16; i++) InteractiveInterface.WriteSingleParam(slaveAdd, new ServoParaVal($"P8-{i:D2}", 0));
            });
        }

        /// <summary>
        /// 通道index的代码写入站station的P8-index，其它站的同一通道清零
        /// </summary>
        public static void SetChannelVal(List<byte> slaveAdds, ComboBox channel, int index, int station)
        {
            short value = CurveUtility.GetChannelConfigVal(channel);
            // Only the chosen station gets the code. Every other slave gets 0 in the same channel,
            // so the channel is sampled on one drive only.
            slaveAdds.ForEach(slaveAdd => InteractiveInterface.WriteSingleParam(slaveAdd, new ServoParaVal($"P8-{index:D2}", slaveAdd == station ? value : 0)));
        }

        /// <summary>
        /// 采样频率是所有通道每秒的点数之和：帧间隔 = 固有频率 × 通道数 / 采样频率；缓存帧数 = 采样次数 / 通道数
        /// </summary>
        public static void Sample_TimesAndIntervals(List<byte> slaveAdds)
        {
            int channels = Math.Max(1, RtSampleChannel.Count);
            int frequency = WaveformCurveComm.GetDeviceInfo().NaturalFrequency;
            // Example with a natural frequency of 16000, two channels and SampFreq 200: interval =
            // 16000 × 2 / 200 = 160 cycles, so the frame period is 0.01 s. The depth is then 1000
            // / 2 = 500 frames. Integer division rounds down, and zero results are raised to 1.
            int interval = Math.Max(1, frequency * channels / RtMonitorConfig.SampFreq);
            _framePeriod = interval / (double)frequency;
            _depth = Math.Max(1, RtMonitorConfig.SampTimes / channels);
            slaveAdds.ForEach(slaveAdd =>
            {
                InteractiveInterface.WriteSingleParam(slaveAdd, new ServoParaVal("P8-17", interval));
                InteractiveInterface.WriteSingleParam(slaveAdd, new ServoParaVal("P8-18", _depth));
            });
        }

        public static void InitMonitor(List<byte> slaveAdds, ZedGraphControl z, List<RollingPointPairList> lists, CurveAttr attr)
        {
            GraphPane pane = z.GraphPane;
            lock (Pending)
            {
                pane.CurveList.Clear();
                lists.Clear();
                Pending.Clear();
                for (int i = 0; i < attr.Names.Count; i++)
                {
                    // Each curve holds two windows of points plus one. With a period of 0.01 s
                    // that is 1001, after which the oldest points roll out.
                    lists.Add(new RollingPointPairList((int)(2 * Window / _framePeriod) + 1));
                    pane.AddCurve(attr.Names[i], lists[i], attr.Colors[i], SymbolType.None).IsVisible = attr.Shown[i];
                    Pending.Add(new PointPairList());
                }
                slaveAdds.ForEach(slaveAdd => Frames[slaveAdd] = 0);
            }
            pane.XAxis.Title.Text = "/s";
            pane.XAxis.Title.IsVisible = true;
            pane.XAxis.Scale.Min = 0;
            pane.XAxis.Scale.Max = Window;
            pane.XAxis.Scale.MinorStep = 0.1;
            pane.XAxis.Scale.MajorStep = 1;
            RefreshYAxes(pane, attr.Names, attr.DisplayAxis, attr.Colors);
            ZedGraphResetScale(z, true);
        }

        /// <summary>
        /// 后台读取：ThreadFlag为真时循环，MonitorFlag为真时读取各站的新帧；再次启动时旧的循环退出
        /// </summary>
        public static void ReadData(object slaveAdds)
        {
            // Increment and compare make a restarted loop take over, without two readers filling
            // Pending together.
            int reader = Interlocked.Increment(ref _reader);
            while (ThreadFlag && reader == _reader)
            {
                try
                {
                    // The lock is held across the device reads, so Refresh never sees half of a
                    // frame batch.
                    lock (Pending)
                    {
                        if (MonitorFlag) ((List<byte>)slaveAdds).ForEach(ReadFrames);
                    }
                }
                catch (Exception ex)
                {
                    // A failed read is logged and retried on the next pass, 20 ms later.
                    InteractiveInterface.LogPrinting(ex.Message);
                }
                Thread.Sleep(20);
            }
        }

        private static void ReadFrames(byte slaveAdd)
        {
            List<int> curves = Enumerable.Range(0, RtSampleAxis.Count).Where(i => RtSampleAxis[i] == slaveAdd).ToList();
            if (curves.Count == 0) return;
            // Each channel value is a float spread over two registers.
            int done = Frames[slaveAdd], words = curves.Count * 2;
            // The device counter is 16 bits. Adding the wrapped difference keeps the count
            // growing: done = 65530 and a register value of 4 give 65530 + 10 = 65540.
            int count = done + (ushort)(InteractiveInterface.ReadHoldingRegisters(slaveAdd, FrameCountAddress, 1)[0] - done);
            // Frames older than one ring depth have already been overwritten, so reading starts at
            // count − depth at the earliest.
            for (int frame = Math.Max(done, count - _depth); frame < count;)
            {
                // The read stops at the end of the ring. With depth 500, frame 498 and count 503,
                // it reads slots 498 to 499 first, then slots 0 to 2.
                int slot = frame % _depth, n = Math.Min(count - frame, _depth - slot);
                byte[] data = InteractiveInterface.ReadHoldingRegisters(slaveAdd, (ushort)(SampleConfig.SampBufAddress + slot * words), (ushort)(n * words))
                    .SelectMany(BitConverter.GetBytes).ToArray();
                for (int i = 0; i < n * curves.Count; i++)
                {
                    // Value i belongs to curve curves[i mod k] and frame frame + i / k, where k is
                    // the curve count. X is the frame number times the period, in seconds since
                    // the sample reset.
                    Pending[curves[i % curves.Count]].Add((frame + i / curves.Count) * _framePeriod, BitConverter.ToSingle(data, i * 4));
                }
                frame += n;
            }
            Frames[slaveAdd] = count;
        }

        /// <summary>
        /// 采集中把读到的点交给addValue，X轴跟随最新的点（宽Window秒），再由refreshMath调整坐标
        /// </summary>
        public static void Refresh(List<ZedGraphControl> zeds, Utility.Action<int, double[], double[]> addValue, Utility.Action refreshMath)
        {
            if (!MonitorFlag) return;
            List<PointPairList> points;
            lock (Pending)
            {
                // The points are copied and cleared under the lock and drawn outside it, which
                // keeps the reader thread waiting only briefly.
                points = Pending.ConvertAll(list => new PointPairList(list));
                Pending.ForEach(list => list.Clear());
            }
            double last = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].Count == 0) continue;
                addValue(i, points[i].Select(p => p.X).ToArray(), points[i].Select(p => p.Y).ToArray());
                last = Math.Max(last, points[i][points[i].Count - 1].X);
            }
            zeds.ForEach(z =>
            {
                Scale scale = z.GraphPane.XAxis.Scale;
                // The axis scrolls only when the newest point passes one major step before the
                // right edge. For example, with Max 5 and a step of 1, a last X of 4.3 gives the
                // range 0.3 to 5.3.
                if (last <= scale.Max - scale.MajorStep) return;
                scale.Max = last + scale.MajorStep;
                scale.Min = scale.Max - Window;
            });
            refreshMath();
        }

        /// <summary>
        /// 实时采集时禁止缩放和平移（每次刷新都会重设坐标范围）
        /// </summary>
        public static void EnableControlAttr(bool isMonitoring, ZedGraphControl z)
        {
            z.IsEnableHZoom = z.IsEnableVZoom = !isMonitoring;
            z.IsEnableHPan = z.IsEnableVPan = !isMonitoring;
        }

        /// <summary>
        /// isCenter时Y轴按曲线数据重新定范围，X轴范围由调用者设定
        /// </summary>
        public static void ZedGraphResetScale(ZedGraphControl z, bool isCenter)
        {
            // Y ranges are refitted to the data, then the axes are recomputed and a redraw is
            // requested.
            if (isCenter) ZedGraphEvent.AdjustYAxisScaleRange(z.GraphPane, true);
            z.AxisChange();
            z.Invalidate();
        }

        /// <summary>
        /// 曲线i画在第displayAxis[i]个Y轴上；有可见曲线的Y轴才显示，标题和颜色取其第一条曲线
        /// </summary>
        public static void RefreshYAxes(GraphPane pane, List<string> names, List<int> displayAxis, List<Color> colors)
        {
            // The loop is bounded by both counts, so a short displayAxis list leaves the remaining
            // curves on their current axes.
            for (int i = 0; i < pane.CurveList.Count && i < displayAxis.Count; i++)
            {
                pane.CurveList[i].YAxisIndex = displayAxis[i];
            }
            ZedGraphEvent.SetPanelYAxisState(pane);
        }
    }
}
