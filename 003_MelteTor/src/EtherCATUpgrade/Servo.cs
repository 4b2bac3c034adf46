/*
 * Reads and writes blocks of 16-bit servo registers over EtherCAT through SDO object 0x5C00, used
 * as a mailbox. The register start address goes to sub-index 1, and an operate word combining read
 * or write with a word count goes to sub-index 2. The result comes back as a status word in
 * sub-index 3 and data words from sub-index 5 on. Public Read and Write split requests into chunks
 * of at most 32 words, and each chunk runs the fixed call sequence in ReadData or WriteData. Servo
 * model codes and XML-serializable series descriptions are declared alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using MelteTor.Data;
using MelteTor.EtherCATUpgrade.Dll;

namespace MelteTor.EtherCATUpgrade
{
    /// <summary>
    /// Some names share a value (DS5 and DS3ZJ are both 0x32, DF3E and DM5F are both 0x01), so
    /// converting one of these numbers back to a name cannot tell them apart.
    /// </summary>
    public enum ServoModel
    {
        DS5B = 0x33,
        DS5L = 0x34,
        DS5E = 0x35,
        DS5C = 0x36,
        DS5C1 = 0x3B,
        DS5F = 0x37,
        DS5K = 0x38,
        DS5K1 = 0x3A,
        DS5L1 = 0x39,
        DF3E = 0x1,
        DS5 = 0x32,
        DS3ZJ = 0x32,
        DS3 = 0x1E,
        DS3E_L = 0X1F,
        DM5F = 0x01,
        DM5K = 0x02, 
        DM5C = 0x03,
        DM6C_S = 0x05,
        DB6C_S = 0x08,
        DS5N = 0x3C,
        DS5P = 0x40,
        DS5L2 = 0x3D,
        DS5C2 = 0x3F,
        DS5C1_ = 0x3E,
        DS5C5  = 0x41,
        DS5K2 = 0x42,
        DS5L1S = 0x43,
        DS5C2_FS = 0x44,
        DS5C1S = 0x45,
    }

    public class ServoType
    {
        public string Name { get; set; }
        public int ModelVal { get; set; }
    }

    public class ServoSerial
    {
        public string SerialName { get; set; }

        public short SerialVal { get; set; }

        public short SerialType { get; set; }

        public short SpecialNum { get; set; }

        /// <summary>
        /// Both public lists start empty, and XmlArrayItem makes XmlSerializer write each entry as
        /// a string or ServoType element.
        /// </summary>
        [XmlArrayItem(typeof(String))]
        public List<string> FileVersions = new List<string>();
        
        [XmlArrayItem(typeof(ServoType))]
        public List<ServoType> Types = new List<ServoType>();
    }

    internal class EthernetComm
    {
        /// <summary>
        /// Sub-indexes of object 0x5C00; data words run from Data onward, so 32 words occupy
        /// sub-indexes 5 through 36.
        /// </summary>
        private enum ServoDataAccessSubIndex
        {
            StartAddr = 1,
            OperateWord = 2,
            ActState = 3,
            RemainLength = 4,
            Data = 5
        }

        /// <summary>
        /// Base values to which WriteOperateWord adds the word count.
        /// </summary>
        private enum OperateWordType
        {
            Read = 0x0300,
            Write = 0x1000
        }

        private const int Timeout = 700000;
        /// <summary>
        /// The full object is 36 words: four control words plus MaxDataLen data words, which is the
        /// 72-byte buffer read with complete access.
        /// </summary>
        private const int SubIndexCount = 36;
        /// <summary>
        /// Largest number of words moved per start-address and operate-word exchange; Read and
        /// Write chunk on this size.
        /// </summary>
        private const int MaxDataLen = 32;
        private const ushort ServoDataAccessObject = 0x5C00;

        /// <summary>
        /// Example: count 70 gives fullCount 2 and remainCount 6, so three passes read 32, 32 and 6
        /// words at address, address+32 and address+64; when count is a multiple of 32 the last
        /// pass asks for zero words.
        /// </summary>
        internal static ErrorCode Read(ushort slaveNo, byte axisNumber,
            ushort address, int count, out short[] value)
        {
            // If the read stops early, value stays a zero-filled array of the requested length.
            value = new short[count];
            int fullCount = count / MaxDataLen;
            int remainCount = count % MaxDataLen;
            List<short> iBuf = new List<short>();
            ErrorCode result = ErrorCode.Success;
            for (int i = 0; i <= fullCount; i++)
            {
                ushort startAddr = (ushort)(address + i * MaxDataLen);
                int dataLen = i == fullCount ? remainCount : MaxDataLen;
                short[] iResult;
                ErrorCode dataResult = ReadData(slaveNo, axisNumber,
                    startAddr, dataLen, out iResult);

                // A command error or an unresponsive slave aborts the whole read; any other chunk
                // error is kept (the first one wins) and reading continues.
                if (dataResult == ErrorCode.CommandError || dataResult == ErrorCode.NotResponding)
                    return dataResult;

                if (dataResult != ErrorCode.Success && result == ErrorCode.Success)
                {
                    result = dataResult;
                }
                // A failed chunk still yields a zero-filled array of its own length, so later
                // words keep their positions in the result.
                iBuf.AddRange(iResult);
            }
            value = iBuf.ToArray();
            return result;
        }

        /// <summary>
        /// Reads a single word; value stays 0 whenever the result is not Success.
        /// </summary>
        internal static ErrorCode Read(ushort slaveNo, byte axisNumber, ushort address, out short value)
        {
            value = 0;
            short[] readValue;
            ErrorCode result = ReadData(slaveNo, axisNumber, address, 1, out readValue);
            if (result != ErrorCode.Success) return result;
            value = readValue[0];
            return result;
        }
        
        /// <summary>
        /// Runs one mailbox read: start address, then the read operate word with the count, then
        /// one complete-access read returning status and data together. count must not exceed 32,
        /// because ReadActStateAndData holds only 32 data words.
        /// </summary>
        private static ErrorCode ReadData(ushort slaveNo, byte axisNumber,
            ushort address, int count, out short[] value)
        {
            value = new short[count];
            // 写入起始地址
            ErrorCode result = WriteStartAddress(slaveNo, address);
            if (result != ErrorCode.Success) return result;

            // 写入操作字
            result = WriteOperateWord(slaveNo, (ushort)OperateWordType.Read, count);
            if (result != ErrorCode.Success) return result;

            // 对上一条指令的返回值进行检测
            short actState;
            result = ReadActStateAndData(slaveNo, count, out actState, out value);
            if (result != ErrorCode.Success) return result;
            
            return ErrorCode.Success;
        }

        /// <summary>
        /// Uses the same 32-word chunks as Read but stops at the first failed chunk, so earlier
        /// chunks stay written to the servo; value must not be null.
        /// </summary>
        internal static ErrorCode Write(ushort slaveNo, byte axisNumber,
            ushort address, short[] value)
        {
            int fullCount = value.Length / MaxDataLen;
            int remainCount = value.Length % MaxDataLen;
            ErrorCode result = ErrorCode.Success;
            for (int i = 0; i <= fullCount; i++)
            {
                ushort startAddr = (ushort)(address + i * MaxDataLen);
                int count = i == fullCount ? remainCount : MaxDataLen;
                short[] temp = new short[count];
                Array.Copy(value, i * MaxDataLen, temp, 0, count);
                result = WriteData(slaveNo, axisNumber, startAddr, count, temp);
                if (result != ErrorCode.Success) return result;
            }
            return result;
        }

        internal static ErrorCode Write(ushort slaveNo, byte axisNumber,
            ushort address, short value)
        {
            return WriteData(slaveNo, axisNumber, address, 1, new[] { value });
        }

        /// <summary>
        /// Start address and data sub-indexes are filled before the write operate word is sent, and
        /// the status word is read only after it, so the status refers to that command.
        /// </summary>
        private static ErrorCode WriteData(ushort slaveNo, byte axisNumber,
            ushort address, int count, short[] value)
        {
            // 写入起始地址
            ErrorCode result = WriteStartAddress(slaveNo, address);
            if (result != ErrorCode.Success) return result;

            // 写入数据
            result = WriteData(slaveNo, value);
            if (result != ErrorCode.Success) return result;

            // 写入操作字
            result = WriteOperateWord(slaveNo, (ushort)OperateWordType.Write, count);
            if (result != ErrorCode.Success) return result;

            // 对上一条指令的返回值进行检测
            short actState;
            result = ReadActState(slaveNo, out actState);
            return result;
        }

        /// <summary>
        /// SdoRead returning -1 means a failed read and 0 no response; any other return counts as
        /// success and the two bytes are decoded in host byte order. Status words -1, -2 and -3 map
        /// to address/length, command and data-processing errors.
        /// </summary>
        private static ErrorCode ReadActState(ushort slaveNo, out short state)
        {
            state = 0;
            IntPtr pt = Marshal.AllocHGlobal(2);
            int bufSize = 2;
            int result = DllImportLib.SdoRead(slaveNo, ServoDataAccessObject,
                (byte)ServoDataAccessSubIndex.ActState, false, ref bufSize,
                pt, Timeout);

            if (result == -1)
            {
                Marshal.FreeHGlobal(pt);
                return ErrorCode.ReadActStateErr;
            }

            if (result == 0)
            {
                Marshal.FreeHGlobal(pt);
                return ErrorCode.NotResponding;
            }

            byte[] buf = new byte[2];
            Marshal.Copy(pt, buf, 0, 2);
            state = BitConverter.ToInt16(buf, 0);
            Marshal.FreeHGlobal(pt);

            if (state == -1)
            {
                return ErrorCode.InvalidAddressOrLength;
            }

            if (state == -2)
            {
                return ErrorCode.CommandError;
            }

            if (state == -3)
            {
                return ErrorCode.DataProcessingError;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// Reads the whole object from sub-index 1 with complete access into 72 bytes: start
        /// address at bytes 0-1, operate word at 2-3, status at 4-5, remaining length at 6-7 and
        /// data words from byte 8.
        /// </summary>
        private static ErrorCode ReadActStateAndData(ushort slaveNo, int count,
            out short state, out short[] data)
        {
            data = new short[count];
            state = 0;
            IntPtr pt = Marshal.AllocHGlobal(72);
            int bufSize = 72;
            int result = DllImportLib.SdoRead(slaveNo, ServoDataAccessObject,
                0x01, true, ref bufSize, pt, Timeout);
            if (result == -1)
            {
                Marshal.FreeHGlobal(pt);
                return ErrorCode.ReadActStateErr;
            }
            if (result == 0)
            {
                Marshal.FreeHGlobal(pt);
                return ErrorCode.NotResponding;
            }
            byte[] buf = new byte[72];
            Marshal.Copy(pt, buf, 0, 72);
            state = BitConverter.ToInt16(buf, 4);
            Marshal.FreeHGlobal(pt);

            if (state == -1)
            {
                return ErrorCode.InvalidAddressOrLength;
            }
            if (state == -2)
            {
                return ErrorCode.CommandError;
            }
            if (state == -3)
            {
                return ErrorCode.DataProcessingError;
            }

            // Word i sits at byte 8+2i; for count 32 the last word is bytes 70-71, the end of the
            // buffer.
            for (int i = 0; i < count; i++)
            {
                data[i] = BitConverter.ToInt16(buf, 8 + 2 * i);
            }
            return ErrorCode.Success;
        }

        private static ErrorCode WriteStartAddress(ushort slaveNo, ushort address)
        {
            var bytes = BitConverter.GetBytes(address);
            var addressPtr = BytesToIntPtr(bytes);
            int bufSize = 2;

            int result = DllImportLib.SdoWrite(slaveNo, ServoDataAccessObject,
                (byte)ServoDataAccessSubIndex.StartAddr, false, bufSize, addressPtr,
                Timeout);

            // The unmanaged copy is released right after the call and before the result is
            // checked, so every return path frees it.
            Marshal.FreeHGlobal(addressPtr);

            if (result == -1)
            {
                return ErrorCode.WriteStartAddressErr;
            }
            if (result == 0)
            {
                return ErrorCode.NotResponding;
            }
            return ErrorCode.Success;
        }

        private static ErrorCode WriteOperateWord(ushort slaveNo, ushort operateWord,
            int count)
        {
            // The operate word is the base plus count, so reading 6 words sends 0x0306 and writing
            // 32 words sends 0x1020.
            var bytes = BitConverter.GetBytes((ushort)(operateWord + count));
            var operateWordPtr = BytesToIntPtr(bytes);
            int bufSize = 2;
            int result = DllImportLib.SdoWrite(slaveNo, ServoDataAccessObject,
                (byte)ServoDataAccessSubIndex.OperateWord, false, bufSize,
                operateWordPtr, Timeout);
            Marshal.FreeHGlobal(operateWordPtr);
            if (result == -1)
            {
                return ErrorCode.WriteOperateWordErr;
            }

            if (result == 0)
            {
                return ErrorCode.NotResponding;
            }
            return ErrorCode.Success;
        }

        private static ErrorCode WriteData(ushort slaveNo, short[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                // Word i goes to its own sub-index Data+i as a separate 2-byte SDO write, and the
                // loop stops at the first failed write.
                byte subIndex = (byte)(ServoDataAccessSubIndex.Data + i);
                var data = BitConverter.GetBytes(value[i]);
                var buf = BytesToIntPtr(data);
                int bufSize = 2;
                int result = DllImportLib.SdoWrite(slaveNo, ServoDataAccessObject, subIndex, false,
                    bufSize, buf, Timeout);
                Marshal.FreeHGlobal(buf);
                if (result == -1)
                {
                    return ErrorCode.WriteDataErr;
                }

                if (result == 0)
                {
                    return ErrorCode.NotResponding;
                }
            }
            return ErrorCode.Success;
        }

        /// <summary>
        /// Returns memory from AllocHGlobal holding a copy of bytes; the caller must release it
        /// with FreeHGlobal.
        /// </summary>
        private static IntPtr BytesToIntPtr(byte[] bytes)
        {
            int size = bytes.Length;
            IntPtr pt = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, pt, size);
            return pt;
        }
    }
}
