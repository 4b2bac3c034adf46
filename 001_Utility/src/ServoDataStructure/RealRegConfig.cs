/*
 * Holds the sampling address list in display form. It is built by reading SampRegVal.xml through
 * SampRegConfig and converting each register value to decimal text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace Utility.ServoDataStructure
{
    /// <summary>
    ///为了与指令类型匹配
    /// </summary>
    public class RealRegConfig
    {
        /// <summary> 
        /// 指令类型的数据结构
        /// </summary>
        /// <returns></returns>
        public List<RealEverySerial> Serials = new List<RealEverySerial>();

        public void ReadSampRegs()
        {
            SampRegConfig reg = new SampRegConfig();
            reg.ReadRegVal();

            // Serials is replaced entirely, not merged.
            Serials = reg.ConvertItem().Serials;
        }

    }
}
