/*
 * Reads a drive's sample buffer and handles its settings through InteractiveInterface register
 * reads and writes. It also converts between sample bytes and numbers by data type. The static
 * SampMaxNumber is shared state and must hold the byte count before ReadData runs.
 * GetTriggerThreshold turns text into two 16-bit words by the trigger channel's type, and
 * ByteConvert does the reverse for buffer bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 采样数据类型
    /// </summary>
    public enum SampleDataType
    {
        FLOAT,
        IQ16,
        IQ24,
        IQ31,
        INT32,
        UINT32,
        DOUBLE,
        INT64,
        UINT64
    }

    /// <summary>
    /// 驱动器采样缓存的配置和读取
    /// </summary>
    public class SampleConfig
    {
        /// <summary>
        /// 采样缓存的起始寄存器地址
        /// </summary>
        public const ushort SampBufAddress = 0x8000;

        /// <summary>
        /// 本次读取的字节数
        /// </summary>
        public static int SampMaxNumber;

        public static void SampleReset(byte slaveAdd)
        {
            // Writes 0 and then 1, so the register ends at 1 after a 0-to-1 step even when it
            // already held 1.
            InteractiveInterface.WriteSingleRegister(slaveAdd, 0x2E02, 0);
            InteractiveInterface.WriteSingleRegister(slaveAdd, 0x2E02, 1);
        }

        public static int GetByteNum(byte slaveAdd)
        {
            // The result depends only on the device-kind check: 65536 bytes when it is true, else
            // 32768.
            return InteractiveInterface.IsDS5C2OfTheSameKind() ? 65536 : 32768;
        }

        /// <summary>
        /// 该站P8-00～P8-15中设置的采样通道数
        /// </summary>
        public static int GetSampleChannel(byte slaveAdd)
        {
            // A channel counts when its register is non-zero, so the result is 0 to 16; for
            // example {3,0,5,0,…} gives 2.
            return InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x0800, 16).Count(value => value != 0);
        }

        /// <summary>
        /// 触发阈值按触发通道的数据类型转成字节，低字、高字分别写P8-20、P8-21
        /// </summary>
        public static short[] GetTriggerThreshold(short triggerChannel, string val)
        {
            // double.Parse follows the current culture and throws on text that is not a number.
            double value = double.Parse(val);
            byte[] data;
            switch (GetDataTypeByChannelType(triggerChannel))
            {
                case SampleDataType.FLOAT:
                    data = BitConverter.GetBytes((float)value);
                    break;
                case SampleDataType.IQ16:
                    data = BitConverter.GetBytes((int)(value * 65536.0));
                    break;
                case SampleDataType.IQ24:
                    data = BitConverter.GetBytes((int)(value * 16777216.0));
                    break;
                case SampleDataType.IQ31:
                    data = BitConverter.GetBytes((int)(value * 2147483648.0));
                    break;
                case SampleDataType.DOUBLE:
                    data = BitConverter.GetBytes(value);
                    break;
                default:
                    data = BitConverter.GetBytes((long)value);
                    break;
            }
            // The low word comes from bytes 0–1 and the high word from bytes 2–3. For example,
            // IQ16 with 1.5 gives 98304 = 0x00018000, so the words are -32768 (0x8000) and 1.
            return new[] { BitConverter.ToInt16(data, 0), BitConverter.ToInt16(data, 2) };
        }

        public static SampleDataType GetDataTypeByChannelType(short channel)
        {
            return SampleDataType.FLOAT;
        }

        public static int GetLengthByDataType(SampleDataType type)
        {
            // Relies on enum order: DOUBLE, INT64 and UINT64 come after all the 4-byte types, so
            // they get 8 and the rest get 4.
            return type >= SampleDataType.DOUBLE ? 8 : 4;
        }

        public static List<byte> ReadData(byte slaveAdd, Action<int> processbarNotify)
        {
            // SampMaxNumber counts bytes and each register holds 2, so 32768 bytes reads 16384
            // registers. An odd count drops its last byte in the integer division.
            short[] data = InteractiveInterface.ReadHoldingRegistersWithAc(slaveAdd, SampBufAddress, (ushort)(SampMaxNumber / 2), processbarNotify);
            // Each register becomes two bytes in BitConverter's machine order, and register order
            // is kept.
            return data.SelectMany(BitConverter.GetBytes).ToList();
        }

        /// <summary>
        /// Decodes from offset 0, so data needs at least 4 bytes, or 8 for DOUBLE, INT64 and
        /// UINT64. IQ types are fixed-point: IQ16 raw 98304 / 65536 gives 1.5f.
        /// </summary>
        public static void ByteConvert(out object value, byte[] data, SampleDataType type)
        {
            switch (type)
            {
                case SampleDataType.IQ16:
                    value = (float)(BitConverter.ToInt32(data, 0) / 65536.0);
                    break;
                case SampleDataType.IQ24:
                    value = (float)(BitConverter.ToInt32(data, 0) / 16777216.0);
                    break;
                case SampleDataType.IQ31:
                    value = (float)(BitConverter.ToInt32(data, 0) / 2147483648.0);
                    break;
                case SampleDataType.INT32:
                    value = BitConverter.ToInt32(data, 0);
                    break;
                case SampleDataType.UINT32:
                    value = BitConverter.ToUInt32(data, 0);
                    break;
                case SampleDataType.DOUBLE:
                    value = BitConverter.ToDouble(data, 0);
                    break;
                case SampleDataType.INT64:
                    value = BitConverter.ToInt64(data, 0);
                    break;
                case SampleDataType.UINT64:
                    value = BitConverter.ToUInt64(data, 0);
                    break;
                default:
                    value = BitConverter.ToSingle(data, 0);
                    break;
            }
        }
    }
}
