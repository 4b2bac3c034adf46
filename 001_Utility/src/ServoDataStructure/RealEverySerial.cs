/*
 * Pairs a sampling address string with the name and value items that SampRegConfig.ConvertItem
 * builds for it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// RealRegConfig的Serials中对应的值，每个RealEverySerial代表一个指令类型，
    /// </summary>
    public class RealEverySerial
    {
        public string Serial; //采样地址：Sample地址
        /// <summary>
        /// 为了与指令的类型匹配 
        /// </summary> 
        public List<ItemStruct> CombReg = new List<ItemStruct>();
    }
}
