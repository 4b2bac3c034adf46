/*
 * General setting enumerations: soft reset as OFF, ON or Boot, and update rules as Default or New.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using MelteTor.EtherCATUpgrade;

namespace MelteTor.Data
{
    #region 通用信息
        
        public enum E_SoftReset
        {
            OFF,
            ON,
            Boot
        }

        public enum E_UpdateRules
        {
            Default,
            New
        }
    #endregion
}
