/*
 * Binds the native soem.dll EtherCAT calls for finding and opening adapters, scanning slaves,
 * reading slave records, writing aliases, FoE batch writing and closing. All use the cdecl
 * convention except the print-info call. EtherCATSlaveInfo mirrors the slave record that comes
 * back by value, and GetString turns its fixed name buffer into text. SOEM_InitAdapterAndScanSlave
 * chains the open and scan steps, building the device name from a fixed prefix plus the caller's
 * adapter ID.
 */
using System;
using System.Runtime.InteropServices;

namespace MelteTor.EtherCATUpgrade.Dll
{
    /// <summary>
    /// Field order and types must match the native slave record, since ECT_SlaveInfo returns it by
    /// value and a struct's fields are laid out sequentially by default.
    /// </summary>
    public struct EtherCATSlaveInfo
    {
        public uint VendorID;
        public uint ProductCode;
        public uint RevisionNum;
        public ushort EepromAlias;
        public byte Enable;
        /// <summary>
        /// Inline 128-byte buffer that holds the product name bytes inside the struct itself, not
        /// as a separate reference.
        /// </summary>
        public unsafe fixed byte ProductName[128];

        /// <summary>
        /// ProductName
        /// </summary>
        /// <returns></returns>
        public unsafe string GetString()
        {
            string value;
            // The buffer is pinned to take its address, because the struct may sit inside a
            // movable heap object.
            fixed (byte* tmp = this.ProductName)
            {
                var arr = new byte[128];
                Marshal.Copy((IntPtr)tmp, arr, 0, 128);

                // Decodes all 128 bytes as UTF-8 and trims only trailing NUL characters, so a name
                // that fills the buffer keeps every byte and a shorter name loses its zero
                // padding.
                value = System.Text.Encoding.UTF8.GetString(arr).TrimEnd('\0');
            }
            return value;
        }

    }

    public partial class DllImportLib
    {
        /// <summary>
        /// Prefix joined to the adapter ID to form the device name for ECT_Init, so an ID such as
        /// {ABC} becomes \Device\NPF_{ABC}.
        /// </summary>
        private const string _deviceID = @"\Device\NPF_";

        #region  adapter和网卡初始化扫描

        /// <summary>
        /// 扫描（获取）网卡信息
        /// </summary>
        /// <returns></returns>
        [DllImport("soem.dll", EntryPoint = "ECT_Find_Adapters", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ECT_Find_Adapters();

        /// <summary>
        /// 初始化网卡
        /// </summary>
        /// <param name="ifname"></param>
        /// <returns></returns>
        [DllImport("soem.dll", EntryPoint = "ECT_Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_Init(string ifname);

        /// <summary>
        /// 扫描连接车站
        /// </summary>
        /// <param name="ifname"></param>
        /// <returns></returns>
        [DllImport("soem.dll", EntryPoint = "ECT_Config_Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_Config_Init(byte ifname);

        /// <summary>
        /// 获取slave个数
        /// </summary>
        /// <returns></returns>
        [DllImport("soem.dll", EntryPoint = "ECT_SlaveCount", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_SlaveCount();

        /// <summary>
        /// 获取slave基本信息
        /// </summary>
        /// <param name="slaveStation"></param>
        /// <returns></returns>
        [DllImport("soem.dll", EntryPoint = "ECT_SlaveInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern EtherCATSlaveInfo ECT_SlaveInfo(ushort slaveStation);

        /// <summary>
        /// 释放网卡adapter
        /// </summary>
        /// <param name="adapter"></param>
        [DllImport("soem.dll", EntryPoint = "ECT_Free_Adapters", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ECT_Free_Adapters(IntPtr adapter);

        [DllImport("soem.dll", EntryPoint = "ECT_WriteEepromAlias", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_WriteEepromAlias(ushort slaveStation, ushort alias);

        #endregion

        #region 升级bin文件

        /// <summary>
        /// The slave station list crosses as a raw pointer, so the caller must keep that memory
        /// fixed for the call, with slaveSum giving its element count.
        /// </summary>
        [DllImport("soem.dll", EntryPoint = "ECT_FoeWriteBatchUp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_FoeWriteBatchUp(string filepath, uint pass, IntPtr slaveStationArray, ushort slaveSum);

        [DllImport("soem.dll", EntryPoint = "ECT_FoeWriteProcess", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ECT_FoeWriteProcess();

        #endregion

        /// <summary>
        /// 释放网卡连接
        /// </summary>
        [DllImport("soem.dll", EntryPoint = "ECT_Close", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ECT_Close();

        [DllImport("soem.dll", EntryPoint = "ECT_GetPrintInfo")]
        public static extern void ECT_GetPrintInfo(IntPtr value);

        /// <summary>
        /// Returns 0 when the adapter opened and slaves were found, -1 for an empty ID or a failed
        /// open, and -2 when the scan found nothing.
        /// </summary>
        public static int SOEM_InitAdapterAndScanSlave(string netWorkId)
        {
            if (string.IsNullOrEmpty(netWorkId))
                return -1;

            var adapterId = string.Format("{0}{1}", _deviceID, netWorkId);
            // A positive native result means the adapter opened; zero or negative returns -1
            // before any slave scan.
            if (ECT_Init(adapterId) > 0)
            {
                Console.WriteLine("open ifname succeed\n");
            }
            else
            {
                Console.WriteLine("open ifname failed\n");
                return -1;
            }

            // Runs only after the adapter opened; a non-positive result means no slaves were found
            // and returns -2.
            if (ECT_Config_Init(0) > 0)
            {
                Console.WriteLine("Find Slave In Link \n");
            }
            else
            {
                Console.WriteLine("Find Slave failed\n");
                return -2;
            }

            return 0;
        }
    }
}
