/*
 * Reads sampling register definitions from SampRegVal.xml and converts them into a RealRegConfig
 * for display. Each register's hex value text becomes a decimal string, paired with the name for
 * the current language. Every address keeps its registers in file order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 采样地址及其对应的名称，用于显示和写入的配置的过程
    /// </summary>
    public class SampRegConfig
    {
        /// <summary>
        /// 指令类型的数据结构
        /// </summary>
        [XmlArrayItem]
        public List<EverySerial> Serials = new List<EverySerial>();

        /// <summary>
        /// 读取采样和写入配置信息,显示采样地址以及其对应的名称
        /// </summary>
        public void ReadRegVal()
        {
            // A null result throws.
            Serials = Comm.GetSampRegConfig("SampRegVal.xml").Serials;
        }

        /// <summary>
        /// 将Serials的信息赋值到了RealEverySerial中,指令类型读入SampRegConfig
        /// </summary>
        /// <returns></returns>
        public RealRegConfig ConvertItem()
        {
            RealRegConfig temp = new RealRegConfig();
            for (int i = 0; i < Serials.Count; i++)
            {
                RealEverySerial everySerial = new RealEverySerial();
                for (int j = 0; j < Serials[i].Regs.Count; j++)
                {
                    // Name is used when Lang.Nation is Chinese, Name_En otherwise.
                    string keyStr = Lang.Nation == Lang.N_ZH ?
                        Serials[i].Regs[j].Name : Serials[i].Regs[j].Name_En;
                    string value = "";
                    // Val is read as hex: "10" gives 16, "800" gives 2048, "80A" gives 2058.
                    Int32 valueInt = Convert.ToInt32(Serials[i].Regs[j].Val, 16);

                    // Text that is not hex makes Convert.ToInt32 throw, which stops the whole
                    // conversion; "FFFFFFFF" gives -1.
                    value = valueInt.ToString();
                    everySerial.CombReg.Add(new ItemStruct(keyStr, value));
                }
                // Serial is copied unchanged, not parsed.
                everySerial.Serial = Serials[i].Serial;
                temp.Serials.Add(everySerial);

            }
            return temp;
        }
    }
}
