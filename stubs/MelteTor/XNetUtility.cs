// Stand-in for the XNetSocketClient library's XNetUtility: device id bytes as text (hex digits).
using System;

namespace XNetSocketClient
{
    public static class XNetUtility
    {
        /// <summary>
        /// The meaning of the flag is unknown; it is ignored.
        /// </summary>
        public static void ToDevIDString(bool flag, byte[] id, out string devId)
        {
            devId = BitConverter.ToString(id).Replace("-", "");
        }
    }
}
