/*
 * Drives a chirp (swept-sine) measurement on a servo with the slave address given at construction,
 * and processes the captured waveform. PbChirpSignalConfig and InitAndEnable write the sweep
 * settings and mode through InteractiveInterface. StartSweepFreq blocks for TotalTime and then
 * calls ResetAndReadData, which stops the sweep, fills SamplingData.DataSampled with one list per
 * sampled channel, and clears the control registers. DataProcess needs at least two channel lists:
 * it replaces them with FFT gain and phase, keeps the raw samples in Dada_Refer1/2 so
 * SaveDataProcess can restore them, and optionally fills Frequence.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Utility.ServoDataStructure;
using Utility;

namespace ServoMechanicalProperties
{
    public class MechanicalProConfig
    {
        internal const int MaxSampBuf = 32768;//为读缓存的物理大小

        #region pb指令枚举
        /// <summary>
        /// 正弦清频参数设置到寄存器中的地址
        /// </summary>
        private enum ChirpSignalAdd
        {
            PB_00 = 0X0B00,//参数
            PB_06 = 0X0b06,//单位设定,
            PB_08 = 0X0b08,//指令
            F1_14 = 0X210E,//测量方式设定
            F1_05 = 0X2105,//启动测量

            P8_00 = 0X0800,//设置输出信号
            P8_17 = 0X0811,//采样间隔
            P8_23 = 0X0817,//采样开始
        }
        /// <summary>
        /// 测量方式
        /// </summary>
        public enum MeasureMode
        {
            FCODE_CHIRP_INIT_ICMD_IFB = 2,         //电流指令扰动;电流反馈
            FCODE_CHIRP_INIT_ICMD_VFB = 3,         //电流指令扰动;速度反馈
            FCODE_CHIRP_INIT_VCMD_IFB = 4,         //速度指令扰动;电流反馈
            FCODE_CHIRP_INIT_VCMD_VFB = 5,         //速度指令扰动;速度反馈
        }
        /// <summary>
        /// 正弦清频单位设定
        /// </summary>
        public enum MeasureUnit
        {
            Velocity = 3,
            Current = 5
        }
        /// <summary>
        /// 测量方式赋值
        /// </summary>
        public short Mode;
        #endregion
        #region Mech配置参数
        public short SampleInterval;
        public short SignalUnit;
        public short StartFreq;
        public short StopFreq;
        public short Amplitude;
        /// <summary>
        /// Used both as the Thread.Sleep duration in milliseconds and as the fourth sweep register.
        /// InitData does not set it, so it stays 0 until a caller assigns it.
        /// </summary>
        public int TotalTime;
        #endregion


        #region 变量定义
        /// <summary>
        /// 设备从机地址
        /// </summary>
        private readonly byte _slaveAdd;
        /// <summary>
        /// 采样数据结构
        /// </summary>
        public SampData SamplingData = new SampData();
        /// <summary>
        /// 保存上一时刻的采样数据
        /// </summary>
        public SampData LastSamplingData = new SampData();
        #endregion
        /// <summary>
        /// 机械参数配置
        /// </summary>
        /// <param name="slaveAdd"></param>
        public MechanicalProConfig(byte slaveAdd)
        {
            // InitData does not touch _slaveAdd, so calling it before the assignment is harmless.
            InitData();
            _slaveAdd = slaveAdd;
        }
        #region 配置机械参数
        /// <summary>
        /// 初始化值
        /// </summary>
        private void InitData()
        {
            SampleInterval = 0x09;
            SignalUnit = (short)MeasureUnit.Velocity;
            StartFreq = 10;
            StopFreq = 1000;
            Amplitude = 30;
            Mode = (short)MeasureMode.FCODE_CHIRP_INIT_ICMD_IFB;
        }
        /// <summary>
        /// 配置正弦清频参数
        /// </summary>
        public void PbChirpSignalConfig()
        {
            // Every register is written to _slaveAdd. Negative shorts wrap when cast to ushort;
            // for example, -1 is sent as 65535.
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_00, 0x07);

            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_06, (ushort)SignalUnit);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.P8_17, (ushort)SampleInterval);

            // A single multi-register write fills four consecutive registers starting at PB_08.
            // TotalTime keeps only its low 16 bits, so 70000 would be sent as 4464.
            InteractiveInterface.WriteMultipleRegisters(_slaveAdd, (ushort)ChirpSignalAdd.PB_08,
                new[] { (ushort)StartFreq, (ushort)StopFreq, (ushort)Amplitude, (ushort)TotalTime });
        }
        /// <summary>
        /// 初始化机械参数和使能控制键
        /// </summary>
        public void InitAndEnable()
        {
            // Resets sampling, then writes 1 and then Mode to the measurement-mode register. After
            // a 100 ms pause it writes 1 to the start register.
            SampleConfig.SampleReset(_slaveAdd);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 1);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, (ushort)Mode);
            Thread.Sleep(100);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_05, 1);
        }
        #endregion
        #region 软件回零
        /// <summary>
        /// 开始扫频采样,读取波管数据并写入表格,完成清频寄存器的状态复位
        /// </summary>
        /// <param name="slaveAdd"></param>
        /// <param name="data"></param>
        /// <param name="isForward"></param>
        /// <param name="processbarNotify"></param>
        public void StartSweepFreq(byte slaveAdd, SampData data, bool isForward, Action<int> processbarNotify)
        {

            // Writes 6 to the mode register, then blocks the calling thread for TotalTime
            // milliseconds before reading, so a TotalTime of 0 reads back immediately.
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 6);
            //回零时间内完成扫频+读取数据
            Thread.Sleep(TotalTime);
            ResetAndReadData(slaveAdd, data, isForward, processbarNotify);
        }
        /// <summary>
        /// 清频完成
        /// </summary>
        /// <param name="slaveAdd"></param>
        /// <param name="data"></param>
        /// <param name="isForward">波形采样方向标志位</param>
        /// <param name="processbarNotify">进度条显示</param>
        public void ResetAndReadData(byte slaveAdd, SampData data, bool isForward, Action<int> processbarNotify)
        {
            //清频完成
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_05, 0);
            // The start register is cleared and then left for one second before the mode register
            // is zeroed. Only after that is the waveform read, and the registers are reset
            // afterwards. The samples go into SamplingData.
            Thread.Sleep(1000);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 0);
            //读取采到的波形并显示出来
            ReadSampleData(slaveAdd, SamplingData, processbarNotify);
            //复位各项参数
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 7);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_00, 0);
            InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_06, 0);
        }
        #endregion

        #region 清频复位
        /// <summary>
        /// 正弦清频复位
        /// </summary>
        public void Reset()
        {
            // Returns silently when the serial port is closed. Any exception from the register
            // writes is logged, not rethrown, so callers get no signal that the reset failed.
            try
            {
                if (!InteractiveInterface.IsSerialPortOpen())
                {
                    return;
                }
                //清频马上初始化,无需等待
                InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_05, 0);
                Thread.Sleep(100);
                InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 0);
                InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.F1_14, 7);
                InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_00, 0);
                InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)ChirpSignalAdd.PB_06, 0);
            }
            catch (Exception exception)
            {
                InteractiveInterface.LogPrinting(
                    string.Format("{0}\n{1}", exception.Message, exception.StackTrace));
            }
        }
        #endregion
        #region 数据处理
        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearData()
        {
            // When samples exist, channels 0 and 1 and Frequence are copied into fresh lists in
            // LastSamplingData, so the clears below do not empty the saved copy. The copy needs at
            // least two channel lists.
            if (SamplingData.DataSampled.Count != 0)
            {
                LastSamplingData.DataSampled.Clear();
                LastSamplingData.Frequence.Clear();
                var list = new List<double>();
                list.AddRange(SamplingData.DataSampled[0]);
                LastSamplingData.DataSampled.Add(list);
                list = new List<double>();
                list.AddRange(SamplingData.DataSampled[1]);
                LastSamplingData.DataSampled.Add(list);
                LastSamplingData.Frequence.AddRange(SamplingData.Frequence);
            }
            SamplingData.Dada_Refer1.Clear();
            SamplingData.Dada_Refer2.Clear();
            SamplingData.DataSampled.Clear();
            SamplingData.Frequence.Clear();
        }
        /// <summary>
        /// 读取采样数据
        /// </summary>
        private void ReadSampleData(byte slaveAdd, SampData data, Action<int> processbarNotify)
        {
            // Appends one new list per channel to DataSampled without clearing it first, so
            // earlier lists stay in front unless ClearData ran beforehand.
            SampleConfig.SampMaxNumber = SampleConfig.GetByteNum(_slaveAdd);
            var dataList = data.DataSampled;
            for (int i = 0; i < data.SampleChannel.Count; i++)
            {
                dataList.Add(new List<double>());
            }

            var channelByteLength = new int[data.SampleChannel.Count];
            for (var i = 0; i < data.SampleChannel.Count; i++)
            {
                channelByteLength[i] = SampleConfig.GetLengthByDataType(
                    SampleConfig.GetDataTypeByChannelType(data.SampleChannel[i]));
            }
            var length = 0;
            for (var i = 0; i < channelByteLength.Length; i++)
            {
                length += channelByteLength[i];
            }
            //目前用到的通道是两个
            var temLength = new int[channelByteLength.Length];
            Array.Copy(channelByteLength, 0, temLength, 0, channelByteLength.Length);
            // Turns the per-channel byte sizes into running end offsets within one record. For
            // example, sizes [4, 4] give offsets [4, 8] and a record length of 8.
            for (var i = 0; i < temLength.Length; i++)
            {
                if (i != 0)
                {
                    temLength[i] += temLength[i - 1];
                }
            }
            var temData = SampleConfig.ReadData(_slaveAdd, processbarNotify).ToArray();
            // Only whole records are decoded. Each channel's value is read from the 4 bytes that
            // end at its offset, so with offsets [4, 8], record i reads bytes 8i..8i+3 and
            // 8i+4..8i+7.
            for (var i = 0; i < (temData.Length) / length; i++)//一个Cycle对应一个数据容器
            {
                for (var j = 0; j < channelByteLength.Length; j++)
                {
                    if (i * length + temLength[j] <= temData.Length)//保存
                    {
                        var tempByteList = new[]
                        {
                            temData[i*length+temLength[j]-4],
                            temData[i*length+temLength[j]-3],
                            temData[i*length+temLength[j]-2],
                            temData[i*length+temLength[j]-1]
                        };
                        object tempData;
                        SampleConfig.ByteConvert(out tempData, tempByteList,
                            SampleConfig.GetDataTypeByChannelType(data.SampleChannel[j]));
                        // The converted object is turned into a double through its string form, so
                        // it must format as a parsable number.
                        dataList[j].Add(double.Parse(tempData.ToString()));
                    }
                }
            }
            // Only the first two channels are checked, so at least two must be configured. A
            // channel whose id is 1595 or 1576 is scaled by the GetMaxSpeed result times 1.1, and
            // that string must parse as an integer.
            for (int i = 0; i < 2; i++)
            {
                if (data.SampleChannel[i] == 1595 || data.SampleChannel[i] == 1576)
                {
                    var maxSpeed = Convert.ToInt32(MachPropertiesComm.GetMaxSpeed(slaveAdd));
                    for (int j = 0; j < dataList[i].Count; j++)
                    {
                        dataList[i][j] = dataList[i][j] * maxSpeed * 1.1;
                    }
                }
            }
        }



        /// <summary>
        /// 保存数据处理
        /// </summary>
        public void SaveDataProcess()
        {
            // Rebuilds DataSampled from the raw copies made in DataProcessByFft, replacing the
            // gain and phase lists with the original two channels.
            SamplingData.DataSampled.Clear();
            var tempData = new List<double>();
            tempData.AddRange(SamplingData.Dada_Refer1);
            SamplingData.DataSampled.Add(tempData);
            tempData = new List<double>();
            tempData.AddRange(SamplingData.Dada_Refer2);
            SamplingData.DataSampled.Add(tempData);
        }

        /// <summary>
        /// 文件读取数据（Pb04，Pb09）
        /// </summary>
        public void DataProcess(bool isCalcFrequence)
        {
            // The FFT result replaces DataSampled, so calling this twice would transform gain and
            // phase instead of samples. When isCalcFrequence is true, the frequency axis is
            // computed from the device's NaturalFrequency divided by SampleInterval.
            DataProcessByFft();
            if (isCalcFrequence)
            {
                var deviceInfo = MachPropertiesComm.GetDeviceInfo();
                // The cast to double comes first, so a SampleInterval of 0 gives an infinite
                // frequency instead of an exception. With the default interval of 9, the axis
                // spans NaturalFrequency/9/2.
                SamplingData.Frequence = FFT.Frequency((double)(deviceInfo.NaturalFrequency) / SampleInterval);
            }
        }



        /// <summary>
        /// FFT计算一次得到多个Y值
        /// </summary>
        private void DataProcessByFft()//保存数据0，1的
        {
            // data keeps a reference to the raw lists, so the FFT still reads samples after
            // DataSampled is reassigned.
            var data = SamplingData.DataSampled;
            //生成FFT计算结果 
            SamplingData.Dada_Refer1.Clear();
            SamplingData.Dada_Refer2.Clear();
            SamplingData.Dada_Refer1.AddRange(SamplingData.DataSampled[0]);
            SamplingData.Dada_Refer2.AddRange(SamplingData.DataSampled[1]);
            // Assigns a new list holding gain in dB at [0] and phase in degrees at [1].
            SamplingData.DataSampled = FFT.DataProcessing_FFT(data[0].ToArray(), data[1].ToArray());
        }
        #region 幅值补正
        /// <summary>
        /// 幅值补正
        /// </summary>
        /// <param name="data"></param>
        /// <param name="span"> 样本量 </param>
        public List<List<double>> MeanFilter(List<List<double>> data, int span)
        {
            // Smooths only lists 0 and 1. ToArray passes copies, so the NaN zeroing inside
            // MovingAverage does not alter the input lists.
            return new List<List<double>> { new List<double>(FFT.MovingAverage(data[0].ToArray(), span)), new List<double>(FFT.MovingAverage(data[1].ToArray(), span)) };
        }
        #endregion
        #endregion
    }
}
