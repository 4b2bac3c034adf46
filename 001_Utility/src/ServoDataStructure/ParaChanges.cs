/*
 * Records, for an XML report, how a servo's parameter set differs from a base version: parameters
 * added, parameters removed, and parameters whose properties changed.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Utility.ServoDataStructure
{
    /// <summary>
    /// Every list starts empty rather than null, so callers can add entries without checking.
    /// </summary>
    public class ParaChanges
    {
        /// <summary>
        /// 基准伺服版本
        /// </summary>
        public string BasedVer { get; set; }
        /// <summary>
        /// 伺服序列号
        /// </summary>
        public string ServoSerial { get; set; }
        /// <summary>
        /// 增加参数列表
        /// </summary>
        [XmlArrayItem(typeof(string))]
        public List<string> IncreaseParas = new List<string>();
        /// <summary>
        /// 减少参数列表
        /// </summary>
        [XmlArrayItem(typeof(string))]
        public List<string> DecreaseParas = new List<string>();
        /// <summary>
        /// 属性变化的参数，包括长度非法，属性变化及取值范围变化
        /// </summary>
        [XmlArrayItem(typeof(PropertyChanges))]
        public List<PropertyChanges> PropertyChangesParas = new List<PropertyChanges>();
    }
}
