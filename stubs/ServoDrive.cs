// Stand-in for the servo drive behind the serial link (the real drive is hardware and is not rebuilt here).
// Each axis is a plain register map: a read returns what was last written, or the power-on value (0 unless set
// below). On top of that it computes what a drive would answer: the indirect read FE-04 -> UF-09, the motion
// monitors of an enabled axis (U0 registers) and the sample buffer of the chirp measurement, recorded from what
// was written through a small motor-and-load model with one resonance, and the real-time sampling: after the
// sample reset FE-02 one frame every P8-17 drive cycles into a ring of P8-18 frames at 0x8000, a frame holding the
// non-zero channels of P8-00～P8-15 as floats taken from the motion monitors; FE-03 counts the frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Utility.ServoDataStructure;

namespace Stubs
{
    public class ServoDrive
    {
        public readonly DeviceInfo Identity = new DeviceInfo
        {
            Servotype = "DS5C2", Servoseries = (int)DeviceInfo.ServoModel.DS5C2, SerialNo = (int)DeviceInfo.SerialType.Normal,
            Firmversion = "3800", NaturalFrequency = 16000
        };

        public int RatedSpeed = 3000;
        public bool PortOpen = true;
        public double ResonanceFrequency = 500;

        private readonly Dictionary<byte, Axis> _axes = new Dictionary<byte, Axis>();

        // sampling channel codes (config/SampRegVal.xml) and the monitor each one takes its value from
        private static readonly Dictionary<ushort, ushort> Channels = new Dictionary<ushort, ushort>
        {
            { 0x0301, 0x1001 }, { 0x0302, 0x1000 }, { 0x0203, 0x1002 }, { 0x4401, 0x105E }, { 0x4404, 0x1039 }
        };

        private class Axis
        {
            public readonly Dictionary<ushort, ushort> Regs = new Dictionary<ushort, ushort>();
            public readonly ushort[] Buffer = new ushort[0x8000];
            public readonly Stopwatch Clock = new Stopwatch();
            public readonly Stopwatch Sampling = new Stopwatch();
            public ushort ChirpMode;
            public long Frames;
        }

        public ServoDrive(int axisCount)
        {
            for (byte i = 0; i < axisCount; i++)
            {
                _axes[i] = new Axis();
                _axes[i].Regs[0x0003] = 2;
                _axes[i].Regs[0x070B] = 4; //P7-11 波特率 115200
            }
        }

        public List<byte> Slaves
        {
            get { return new List<byte>(_axes.Keys); }
        }

        public bool IsEnable(byte slave)
        {
            return Read(slave, 0x2105, 1)[0] == 1;
        }

        public bool IsAlarm(byte slave)
        {
            return Read(slave, 0x1100, 1)[0] != 0;
        }

        public short[] Read(byte slave, ushort start, ushort count)
        {
            lock (_axes)
            {
                Axis axis = _axes[slave];
                short[] data = new short[count];
                for (int i = 0; i < count; i++)
                {
                    data[i] = (short)Get(axis, (ushort)(start + i));
                }
                return data;
            }
        }

        public void Write(byte slave, ushort address, ushort value)
        {
            lock (_axes)
            {
                Axis axis = _axes[slave];
                axis.Regs[address] = value;
                if (address == 0x2105)
                {
                    if (value == 1) axis.Clock.Restart();
                    else axis.Clock.Reset();
                }
                if (address == 0x210E && value >= 2 && value <= 5) axis.ChirpMode = value;
                if (address == 0x210E && value == 6 && axis.Clock.IsRunning) RecordChirp(axis);
                if (address == 0x2E02 && value == 1)
                {
                    axis.Sampling.Restart();
                    axis.Frames = 0;
                }
            }
        }

        private ushort Get(Axis axis, ushort address)
        {
            if (address >= 0x8000) return axis.Buffer[address - 0x8000];
            if (address == 0x1F09) return Get(axis, Get(axis, 0x2E04));
            if (address == 0x2E03) return Sample(axis);
            double t = axis.Clock.Elapsed.TotalSeconds;
            if (address >= 0x1000 && address <= 0x1002) return (ushort)(short)Monitor(address, t);
            if (address >= 0x1039 && address <= 0x103C) return Word((long)Monitor(0x1039, t), address - 0x1039);
            if (address >= 0x105E && address <= 0x1061) return Word((long)Monitor(0x105E, t), address - 0x105E);
            ushort value;
            return axis.Regs.TryGetValue(address, out value) ? value : (ushort)0;
        }

        // The motion monitors at t seconds after the enable (t = 0: not enabled)
        private static double Monitor(ushort address, double t)
        {
            double w = 2 * Math.PI / 4;
            switch (address)
            {
                case 0x1000: //U0-00 电机转速 rpm
                    return Math.Round(1000 * Math.Sin(w * Math.Max(0, t - 0.01)));
                case 0x1001: //U0-01 速度指令 rpm
                    return Math.Round(1000 * Math.Sin(w * t));
                case 0x1002: //U0-02 转矩指令 %
                    return Math.Round(t > 0 ? 20 * Math.Cos(w * t) : 0);
                case 0x1039: //U0-57～U0-60 反馈脉冲
                    return Pulses(t, 0.01);
                case 0x105E: //U0-94～U0-97 指令脉冲
                    return Pulses(t, 0);
            }
            return 0;
        }

        // Records the frames due since the last call (at most one ring's worth) and returns their count
        private ushort Sample(Axis axis)
        {
            List<ushort> channels = new List<ushort>();
            for (ushort address = 0x0800; address < 0x0810; address++)
            {
                if (Get(axis, address) != 0) channels.Add(Get(axis, address));
            }
            if (channels.Count == 0) return (ushort)axis.Frames;
            double period = Math.Max(1, (int)Get(axis, 0x0811)) / (double)Identity.NaturalFrequency;
            int depth = Math.Max(1, Math.Min(Get(axis, 0x0812), 0x8000 / (2 * channels.Count)));
            double elapsed = axis.Sampling.Elapsed.TotalSeconds, now = axis.Clock.Elapsed.TotalSeconds;
            long due = (long)(elapsed / period);
            for (axis.Frames = Math.Max(axis.Frames, due - depth); axis.Frames < due; axis.Frames++)
            {
                double t = axis.Clock.IsRunning ? Math.Max(0, now - (elapsed - axis.Frames * period)) : 0;
                for (int i = 0; i < channels.Count; i++)
                {
                    ushort monitor;
                    Store(axis, (int)(axis.Frames % depth * channels.Count + i) * 2, Channels.TryGetValue(channels[i], out monitor) ? Monitor(monitor, t) : 0);
                }
            }
            return (ushort)axis.Frames;
        }

        // 10000 pulses per revolution of the speed profile 1000·sin(2πt/4) rpm, integrated from the enable
        private static long Pulses(double t, double lag)
        {
            double w = 2 * Math.PI / 4;
            return t == 0 ? 0 : (long)Math.Round(1000 / 60.0 * 10000 / w * (1 - Math.Cos(w * (t - lag))));
        }

        private static ushort Word(long value, int index)
        {
            return (ushort)(value >> (16 * index));
        }

        /// <summary>
        /// Chirp from PB-08 to PB-09 Hz with amplitude PB-10 over PB-11 ms, one sample every P8-17 drive cycles.
        /// Modes 2/3 command the current (%), 4/5 the speed (rpm) through a P speed loop; the load is a second
        /// inertia on a spring. Channel 0 is the command, channel 1 the current (modes 2, 4) or the motor speed
        /// (3, 5); speeds are per unit of 1.1 times the rated speed.
        /// </summary>
        private void RecordChirp(Axis axis)
        {
            int cycles = Identity.IsDS5C2OfTheSameKind ? 8192 : 4096;
            int divisor = Math.Max(1, (int)Get(axis, 0x0811));
            double dt = 1.0 / Identity.NaturalFrequency, f0 = Get(axis, 0x0B08), f1 = Get(axis, 0x0B09);
            double amplitude = Get(axis, 0x0B0A), total = Math.Max(1, (int)Get(axis, 0x0B0B)) / 1000.0;
            double wr = 2 * Math.PI * ResonanceFrequency, k = wr * wr / 4, c = 0.05 * Math.Sqrt(k);
            double speed1 = 0, speed2 = 0, twist = 0, scale = RatedSpeed * 1.1;
            bool speedCommand = axis.ChirpMode >= 4, speedFeedback = axis.ChirpMode == 3 || axis.ChirpMode == 5;
            for (int i = 0, n = 0; i < cycles; n++)
            {
                double t = n * dt;
                double command = t < total ? amplitude * Math.Sin(2 * Math.PI * (f0 * t + (f1 - f0) * t * t / (2 * total))) : 0;
                double torque = speedCommand ? 0.628 * (command - speed1) : command;
                double spring = k * twist + c * (speed1 - speed2);
                speed1 += (1000 * torque - spring) / 0.5 * dt;
                speed2 += spring / 0.5 * dt;
                twist += (speed1 - speed2) * dt;
                if (n % divisor != 0) continue;
                Store(axis, i * 4, speedCommand ? command / scale : command);
                Store(axis, i * 4 + 2, speedFeedback ? speed1 / scale : torque);
                i++;
            }
        }

        private static void Store(Axis axis, int index, double value)
        {
            byte[] bytes = BitConverter.GetBytes((float)value);
            axis.Buffer[index] = BitConverter.ToUInt16(bytes, 0);
            axis.Buffer[index + 1] = BitConverter.ToUInt16(bytes, 2);
        }
    }
}
