/*
 * Holds a monitor entry's Chinese and English display names and the serial numbers that belong to
 * it, as an XML-serializable record.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 用来显示在监视界面下拉框中显示监视名称对应所有相关的serialNumber的类，也可用来读取下拉框需要显示的参数
    /// </summary>
    public class MonitorSNXml
    {
        public string Name
        {
            get;
            set;
        }
        public string Name_En
        {
            get;
            set;
        }
        [XmlArrayItem(typeof(string))]
        public List<string> AllSNs = new List<string>();
    }
}
