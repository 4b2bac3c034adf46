/*
 * Holds the servo and motor serial numbers of a parameter comparison and the DifParaData entries
 * it produced, in XML-serializable form.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class ParaCompareResults
    {
        /// <summary>
        /// 记录伺服序列号
        /// </summary>
        public string ServoSerial;
        /// <summary>
        /// 记录电机序列号
        /// </summary>
        public string MotoSerial;
        /// <summary>
        /// 用来记录相同和不同的参数数据的数据结构
        /// </summary>
        [XmlArrayItem(typeof(DifParaData))]
        public List<DifParaData> Group = new List<DifParaData>();
    }
}
