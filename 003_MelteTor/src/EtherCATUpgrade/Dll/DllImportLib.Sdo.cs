/*
 * Declares P/Invoke entry points into CiA402Comm.dll for SDO writes and reads on a slave's object
 * index and sub-index; SdoRead takes bufSize by reference and fills a caller-allocated buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace MelteTor.EtherCATUpgrade.Dll
{
    partial class DllImportLib
    {
        [DllImport("CiA402Comm.dll")]
        internal static extern int SdoWrite(ushort slaveNo, ushort index, byte subIndex, bool completeAccess, int bufSize, IntPtr buffer, int timeout);
        [DllImport("CiA402Comm.dll")]
        internal static extern int SdoRead(ushort slaveNo, ushort index, byte subIndex, bool completeAccess, ref int bufSize, IntPtr buffer, int timeout);
    }
}
