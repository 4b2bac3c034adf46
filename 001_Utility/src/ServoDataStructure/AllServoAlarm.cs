/*
 * Holds the servo alarm types, which ReadFromXml swaps for the list returned by the
 * Comm.GetAllServoAlarm delegate for AlarmInfo.xml.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class AllServoAlarm
    {
        [XmlArrayItem]public List<ServoAlarmType> AlarmLists = new List<ServoAlarmType>();

        public AllServoAlarm() { }

        public void ReadFromXml()
        {
            AlarmLists = Comm.GetAllServoAlarm.Invoke("AlarmInfo.xml").AlarmLists;
        }
    }
}
