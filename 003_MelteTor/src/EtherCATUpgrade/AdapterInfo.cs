/*
 * Plain data holders for EtherCAT work: one struct names a network adapter for display and
 * selection, and one class records a slave node's identity, display name, enable and check flags,
 * version and raw native slave info.
 */
using MelteTor.EtherCATUpgrade.Dll;

namespace MelteTor.EtherCATUpgrade
{
    public struct EtherCATAdapter
    {
        public string Showname { get; set; } // Display name
        public string Desc { get; set; } // Description
        public string Name { get; set; } // Name
        public string ID { get; set; } // ID
        public bool IsReceiveOnly { get; set; } // Loopback interface
    }

    public class AdapterInfo
    {
        private bool _isNodeCheck;
        public ushort NodeIndex; //site
        public uint VendorID;
        public uint ProductCode;
        public string ShowXMLName;
        public ushort StaticId;
        public bool IsEnable;
        public string Version;
        /// <summary>
        /// Copy of the native slave record from ECT_SlaveInfo; its product name is read through
        /// GetString.
        /// </summary>
        public EtherCATSlaveInfo Slaveinfo;

        public bool IsNodeCheck
        {
            get { return _isNodeCheck; }
            set { _isNodeCheck = value; }
        }
    }
}
