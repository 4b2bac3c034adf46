/*
 * Loads a servo firmware update file into the shared static m_buffer and turns it into
 * FileDownLoadStruct entries that describe what to download and where. Old headerless bin files go
 * through ParseOldDsFile, which tries to locate the encoded DS5EFWINFO block at fixed addresses.
 * Newer files go through ParseDsFile, which checks the version and the trailing checksum, then
 * reads a file-information table and a segment table at offsets given in the header. GetDataFram
 * later cuts download frames out of the same m_buffer, so one of the parse methods must run first.
 */
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.Data.Servo;
using System;
using System.Collections.Generic;
using System.IO;

namespace MelteTor.UpdateProgress.AllInOneServoUpdate
{
    /// <summary>
    /// 伺服一些文件解析操作
    /// </summary>
    class AllInOneServoFile
    {
        /// <summary>
        /// Starts at 1048576 bytes. Because the field is static, once an oversized old file raises
        /// it to 1671168, it stays at that value for later calls.
        /// </summary>
        private static uint _maxLen = 0x100000;//文件最大长读
        /// <summary>
        /// Holds the whole loaded file. ParseOldDsFile and ParseDsFile replace it, and
        /// IsMatchDS5EFile, the table parsers and GetDataFram read from it.
        /// </summary>
        private static byte[] m_buffer;
        /// <summary>
        /// Highest header version ParseDsFile accepts; a file with version 2 or more is rejected.
        /// </summary>
        private const uint _fileVer = 1;
        /// <summary>
        /// Set from header offset 16 by ParseDsFile and reset to 0 for old files, which have no
        /// header.
        /// </summary>
        internal static uint DataOffsetAddr;
        /// <summary>
        /// ParseFileInformations sets IsDownload true only for entries whose key ("CPU&lt;n&gt;" or
        /// "FPGA") is in this list.
        /// </summary>
        internal static List<string> DownLoadCpu = new List<string> { "CPU1", "FPGA" };
        /// <summary>
        /// 解析旧的bin文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fmInfo"></param>
        /// <param name="secInfoLst"></param>
        /// <returns></returns>
        internal static UpdateErr ParseOldDsFile(string fileName, out DS5EFWINFO fmInfo, out List<SecInfo_Basic> secInfoLst)
        {
            fmInfo = new DS5EFWINFO();
            secInfoLst = new List<SecInfo_Basic>();
            SecInfo_Basic sec = new SecInfo_Basic();
            m_buffer = new byte[_maxLen];
            bool isNew = false;
            using (FileStream fsRead = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                bool IsAdd1M = false;
                if (fsRead.Length > _maxLen)
                {
                    // A file over 1 MiB gets a 1671168-byte buffer, made of 1048576 plus 622592.
                    _maxLen = 1048576 + 1024 * 608;
                    m_buffer = new byte[_maxLen];
                    IsAdd1M = true;
                }
                // Even the enlarged buffer cannot hold it, so the format is rejected.
                if (fsRead.Length > _maxLen) return UpdateErr.UnSupportFmFileFormat;

                fsRead.Read(m_buffer, 0, (int)fsRead.Length);
                // First tries the new-platform info address with the file loaded at offset 0. A
                // match marks the file as new, with FileAddr 0.
                if (!IsMatchDS5EFile(Appconfig.ServoDeviceNewPlatformInfoAreaStartAddr, out fmInfo))
                {
                    // An enlarged file is not tried at the shifted positions.
                    if (IsAdd1M) return UpdateErr.UnSupportFmFileFormat;
                    // Moves the data 8192 bytes higher, working from the top down so that each
                    // source byte is read before it is overwritten. The last 8192 bytes fall off
                    // the end, and the first 8192 keep their old contents.
                    for (var i = _maxLen - 1; i >= (8192); i--)
                    {
                        m_buffer[i] = m_buffer[i - 8192];
                    }
                    if (!IsMatchDS5EFile(Appconfig.ServoDeviceInfoAreaStartAddr, out fmInfo))
                    {
                        // Moves the data up another 8192 bytes, so the original byte at position p
                        // now sits at p + 16384. FileAddr records the total shift.
                        uint v = 8192;
                        for (var i = _maxLen - 1; i >= (16384); i--)
                        {
                            m_buffer[i] = m_buffer[i - v];
                        }
                        if (!IsMatchDS5EFile(Appconfig.ServoDeviceInfoAreaStartAddr, out fmInfo))
                            return UpdateErr.UnSupportFmFileFormat;
                        else
                            sec.FileAddr = 16384;
                    }
                    else
                        sec.FileAddr = 8192;
                }
                else
                {
                    isNew = true;
                    sec.FileAddr = 0;
                }
            }
            if (isNew)
            {
                // New-platform images load at memory address 131072. Section lengths are 692224
                // and 1671168 for the two Type/Series pairs, and 667647 otherwise.
                if (fmInfo.Type == 51 && fmInfo.Series == 5)
                {
                    sec.MemAddr = 1024 * 128;
                    sec.SecLen = 1024 * 676;
                }
                else if (fmInfo.Type == 51 && fmInfo.Series == 8)
                {
                    sec.MemAddr = 1024 * 128;
                    sec.SecLen = 1024 * 1632;
                }
                else
                {
                    sec.MemAddr = 1024 * 128;
                    sec.SecLen = 1024 * 651 + 1023;
                }

            }
            else
            {
                sec.MemAddr = sec.FileAddr;
                // Old images cover the 512 KiB area less the shift. For example, FileAddr 8192
                // gives 524287 − 8192 = 516095 bytes.
                sec.SecLen = (1024 * 512 - 1) - sec.FileAddr;
            }
            secInfoLst.Add(sec);
            return UpdateErr.Success;
        }
        /// <summary>
        /// 兼容旧bin文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileDowns"></param>
        /// <returns></returns>
        internal static UpdateErr ParseOldDsFile(string fileName, out List<FileDownLoadStruct> fileDowns)
        {
            fileDowns = new List<FileDownLoadStruct>();
            DS5EFWINFO fmInfo;
            List<SecInfo_Basic> secInfoLst;
            // Wraps the single section from the old-file parser in one executable entry for CPU 1.
            UpdateErr err = ParseOldDsFile(fileName, out fmInfo, out secInfoLst);
            if (err != UpdateErr.Success)
                return err;
            FileInfomation fileInfo = new FileInfomation
            {
                CPU = 1,
                CodeOffsetAddr = 0,
                FMAddr = Appconfig.ServoDeviceInfoAreaStartAddr,
                SegmentCount = (uint)secInfoLst.Count,
                SegmentIndex = 0,
                Type = 1,
                IsDownload = true
            };
            FileDownLoadStruct fileDown = new FileDownLoadStruct
            {
                FMInfo = fmInfo,
                SecList = secInfoLst,
                FileInfo = fileInfo,
                ServoType = (int)ServoType.DS5AUCTION
            };
            fileDowns.Add(fileDown);
            // Frames from old files are addressed directly within m_buffer, with no header data
            // offset.
            DataOffsetAddr = 0;
            return err;
        }




        /// <summary>
        /// Decodes sizeof(DS5EFWINFO) bytes at startAddr into fmInfo and accepts the result only if
        /// its Type is a defined DevTypeServo value.
        /// </summary>
        private static unsafe bool IsMatchDS5EFile(uint startAddr, out DS5EFWINFO fmInfo)
        {
            fmInfo = new DS5EFWINFO();
            int len = sizeof(DS5EFWINFO);
            byte[] tmpBuffer = new byte[len];
            for (uint i = startAddr; i < startAddr + len; i++)
            {
                int x = m_buffer[i];
                // Rotates each byte right by 3 within 8 bits, since the cast keeps only the low
                // byte. For example, 0x08 becomes 0x01 and 0x01 becomes 0x20.
                x = (x >> 3) | (x << 5);
                tmpBuffer[i - startAddr] = (byte)x;
            }
            unsafe
            {
                fixed (byte* b = tmpBuffer)
                {
                    // Reinterprets the decoded bytes as the struct through a pinned pointer.
                    fmInfo = (*(DS5EFWINFO*)b);
                }
            }

            if (!Enum.IsDefined(typeof(DevTypeServo), fmInfo.Type))
                return false;
            return true;
        }
        /// <summary>
        /// Decodes the same way as IsMatchDS5EFile. ParseDsFile calls it with an address worked out
        /// from the header and the file-information table.
        /// </summary>
        private static unsafe bool IsMatchDS5EFile2(uint startAddr, out DS5EFWINFO fmInfo)
        {

            fmInfo = new DS5EFWINFO();

            int len = sizeof(DS5EFWINFO);
            byte[] tmpBuffer = new byte[len];
            for (uint i = startAddr; i < startAddr + len; i++)
            {
                int x = m_buffer[i];
                x = (x >> 3) | (x << 5);
                tmpBuffer[i - startAddr] = (byte)x;
            }
            unsafe
            {
                fixed (byte* b = tmpBuffer)
                {
                    fmInfo = (*(DS5EFWINFO*)b);
                }
            }

            if (!Enum.IsDefined(typeof(DevTypeServo), fmInfo.Type))
                return false;
            return true;
        }

        internal static UpdateErr ParseDsFile(string fileName, out List<FileDownLoadStruct> fileDowns)
        {
            fileDowns = new List<FileDownLoadStruct>();
            m_buffer = File.ReadAllBytes(fileName);
            // Header layout: version at 0, servo type at 4, file-info table offset at 8, segment
            // table offset at 12, data offset at 16.
            uint fileVer = BitConverter.ToUInt32(m_buffer, 0);
            if (fileVer > _fileVer) return UpdateErr.UnSupportFmFileFormat;
            byte crc, sum;
            // CRC16 covers every byte except the last two. The file must end with the sum byte and
            // then the crc byte.
            Utility.CRC16(m_buffer, m_buffer.Length - 2, out crc, out sum);
            if (m_buffer[m_buffer.Length - 2] != sum || m_buffer[m_buffer.Length - 1] != crc)
                return UpdateErr.UnSupportFmFileFormat;
            //解析文件头
            uint servoType = BitConverter.ToUInt32(m_buffer, 4);
            uint fileInfoOffsetAddr = BitConverter.ToUInt32(m_buffer, 8);
            uint segmentOffsetAddr = BitConverter.ToUInt32(m_buffer, 12);
            uint dataOffsetAddr = BitConverter.ToUInt32(m_buffer, 16);
            DataOffsetAddr = dataOffsetAddr;

            List<FileInfomation> fileInfoLst = ParseFileInformations(fileInfoOffsetAddr);
            List<SecInfo_Basic> secInfoLst = ParseDownloadSection(segmentOffsetAddr);
            for (int i = 0; i < fileInfoLst.Count; i++)
            {
                FileDownLoadStruct item = new FileDownLoadStruct
                {
                    FileInfo = fileInfoLst[i],
                    ServoType = (ushort)servoType,
                };
                // SecList is set only when SegmentIndex + SegmentCount fits inside the segment
                // table. Otherwise it keeps its default value.
                if (secInfoLst.Count >= fileInfoLst[i].SegmentIndex + fileInfoLst[i].SegmentCount)
                    item.SecList = secInfoLst.GetRange((int)fileInfoLst[i].SegmentIndex, (int)fileInfoLst[i].SegmentCount);
                // For Type 1 entries, the firmware info block is found at the data offset plus the
                // code offset plus FMAddr. For example, 0x100 + 0x20 + 0x400 gives 0x520. If it
                // fails to decode, the whole file is rejected.
                if (fileInfoLst[i].Type == 1 &&
                    !IsMatchDS5EFile2(dataOffsetAddr + fileInfoLst[i].CodeOffsetAddr + fileInfoLst[i].FMAddr, out item.FMInfo))
                {
                    return UpdateErr.UnSupportFmFileFormat;
                }
                fileDowns.Add(item);
            }
            return UpdateErr.Success;
        }
        /// <summary>
        /// 解析伺服分段信息
        /// </summary>
        /// <param name="segmentOffsetAddr"></param>
        /// <returns></returns>
        private static List<SecInfo_Basic> ParseDownloadSection(uint segmentOffsetAddr)
        {
            // The table begins with a 4-byte count, followed by 12-byte records holding FileAddr,
            // MemAddr and SecLen. For example, with the table at 0x40, record 2 starts at 0x40 + 4
            // + 24 = 0x5C.
            uint segmentCount = BitConverter.ToUInt32(m_buffer, (int)segmentOffsetAddr);
            List<SecInfo_Basic> secInfoLst = new List<SecInfo_Basic>();
            int offsetAddr = (int)segmentOffsetAddr + 4;
            for (int i = 0; i < segmentCount; i++)
            {
                SecInfo_Basic item = new SecInfo_Basic
                {
                    FileAddr = BitConverter.ToUInt32(m_buffer, offsetAddr + i * 12),
                    MemAddr = BitConverter.ToUInt32(m_buffer, offsetAddr + 4 + i * 12),
                    SecLen = BitConverter.ToUInt32(m_buffer, offsetAddr + 8 + i * 12)
                };
                secInfoLst.Add(item);
            }
            return secInfoLst;
        }
        /// <summary>
        /// 解析文件信息
        /// </summary>
        /// <param name="fileInfoOffsetAddr"></param>
        /// <returns></returns>
        private static List<FileInfomation> ParseFileInformations(uint fileInfoOffsetAddr)
        {
            // The table begins with a 4-byte count, followed by 24-byte records of six uint32
            // fields. Record i starts at fileInfoOffsetAddr + 4 + 24·i.
            uint containFileInfoCount = BitConverter.ToUInt32(m_buffer, (int)fileInfoOffsetAddr);
            List<FileInfomation> fileInfoLst = new List<FileInfomation>();
            int offsetAddr = (int)fileInfoOffsetAddr + 4;
            for (int i = 0; i < containFileInfoCount; i++)
            {
                FileInfomation item = new FileInfomation
                {
                    Type = BitConverter.ToUInt32(m_buffer, offsetAddr + i * 24),//0=数据，1=执行程序
                    SegmentIndex = BitConverter.ToUInt32(m_buffer, offsetAddr + 4 + i * 24),
                    SegmentCount = BitConverter.ToUInt32(m_buffer, offsetAddr + 8 + i * 24),
                    CPU = BitConverter.ToUInt32(m_buffer, offsetAddr + 12 + i * 24),
                    CodeOffsetAddr = BitConverter.ToUInt32(m_buffer, offsetAddr + 16 + i * 24),//遵循文件头解析出DataOffsetAddr
                    FMAddr = BitConverter.ToUInt32(m_buffer, offsetAddr + 20 + i * 24)
                };
                // Executable entries are keyed by their CPU number, and every other type is keyed
                // as "FPGA".
                string tempKey = item.Type == 1 ? string.Format("CPU{0}", item.CPU) : "FPGA";
                item.IsDownload = DownLoadCpu.Contains(tempKey);
                fileInfoLst.Add(item);
            }
            // Copies entry 0 once for each additional CPU, adding i to its CPU number. For
            // example, with ServoCPUCount 3 and CPU 1, it adds CPU2 and CPU3, which the default
            // DownLoadCpu list marks as not downloaded. An empty table with ServoCPUCount above 1
            // makes fileInfoLst[0] throw.
            for (int i = 1; i < Appconfig.ServoCPUCount; i++)
            {
                FileInfomation item = new FileInfomation
                {
                    Type = fileInfoLst[0].Type,//0=数据，1=执行程序
                    SegmentIndex = fileInfoLst[0].SegmentIndex,
                    SegmentCount = fileInfoLst[0].SegmentCount,
                    CPU = fileInfoLst[0].CPU + (uint)i,
                    CodeOffsetAddr = fileInfoLst[0].CodeOffsetAddr,
                    FMAddr = fileInfoLst[0].FMAddr
                };
                string tempKey = item.Type == 1 ? string.Format("CPU{0}", item.CPU) : "FPGA";
                item.IsDownload = DownLoadCpu.Contains(tempKey);
                fileInfoLst.Add(item);
            }
            return fileInfoLst;
        }
        /// <summary>
        /// 升级时升级包长度
        /// </summary>
        /// <param name="fileDown"></param>
        /// <returns></returns>
        internal static uint GetPackLenByBootVer(FileDownLoadStruct fileDown)
        {
            ushort tmp_bootVer = fileDown.ModelInfo.BootVersion;
            // The variant needs a match on all three of Type, Series and HwVersion.
            bool isRaldeDex = fileDown.ModelInfo.Type == (ushort)ServoType.DS5B && fileDown.ModelInfo.Series == (ushort)DevSerServoB.RALDEDEX && fileDown.ModelInfo.HwVersion == (ushort)DevHvServoB.RALDEDEX_V2;//该伺服是JBH的变种，伺服的版本号是03(如果是01会强制升级)
            // A boot version above 4, or the RALDEDEX V2 variant, takes 256-byte frames; all
            // others take 128.
            if (tmp_bootVer > 4 || isRaldeDex)//原来的版本号
                return 256;
            return 128;
        }

        /// <summary>
        /// Copies one frame of perLen bytes from m_buffer into packBuf and returns false without
        /// copying once fileAddr reaches secEndAddr. In that case packBuf is left as a zeroed
        /// array. The full perLen must still fit inside m_buffer, or Array.Copy throws.
        /// </summary>
        internal static bool GetDataFram(FileDownLoadStruct fileDown, uint perLen, uint fileAddr, uint secEndAddr, out byte[] packBuf)
        {
            ushort tmp_bootVer = fileDown.ModelInfo.BootVersion;
            bool isRaldeDex = fileDown.ModelInfo.Type == (ushort)ServoType.DS5B && fileDown.ModelInfo.Series == (ushort)DevSerServoB.RALDEDEX && fileDown.ModelInfo.HwVersion == (ushort)DevHvServoB.RALDEDEX_V2;//该伺服是JBH的变种，伺服的版本号是03
            // Boot versions up to 10 read frames straight from fileAddr.
            if (tmp_bootVer <= 10)//原来的版本号
            {
                packBuf = new byte[perLen];
                if (fileAddr < secEndAddr)
                {
                    Array.Copy(m_buffer, fileAddr, packBuf, 0, perLen);
                    return true;
                }
                return false;
            }
            // For later boot versions, the uint32 at header offset 8 sets an extra skip of 12 +
            // value·12 bytes. For example, a value of 3 with fileAddr 0x200 reads from 0x230.
            uint fileInfosLen = BitConverter.ToUInt32(m_buffer, 8);

            packBuf = new byte[perLen];
            if (fileAddr < secEndAddr)
            {
                Array.Copy(m_buffer, fileAddr + 12 + (fileInfosLen) * 12, packBuf, 0, perLen);
                return true;
            }
            return false;
        }
    }
}
