/*
 * Holds every monitor group for the monitor-type drop-down, stored as XML array items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 监视界面下拉框的所有监视名称
    /// </summary>
    public class AllMonitorType
    {
        [XmlArrayItem(typeof(MonitorSNXml))]
        public List<MonitorSNXml> MonitorTypes = new List<MonitorSNXml>();
    }
}
