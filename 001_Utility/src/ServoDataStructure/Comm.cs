/*
 * Static delegate slots through which the data classes load their XML-backed objects. The host
 * assigns them. Callers such as AllServoAlarm.ReadFromXml call Invoke directly, so a slot left
 * unassigned makes that call throw NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace Utility.ServoDataStructure
{
    public class Comm
    {
        public static Func<string, AllXmlParameter> GetAllXmlParameter;
        public static Func<string, AllServoAlarm> GetAllServoAlarm;
        public static Func<string, AllMonitorType> GetAllMonitorType;
        public static Func<string, List<ServoSerial>> GetServoSerial;
        public static Func<string, List<OverseasServoSerial>> GetOverseasServoSerial;
        public static Func<string, string, AutoTuneParas> GetAutoTuneParas;
        public static Func<string, ParmGroupChildNode> GetParmGroupChildNode;
        public static Func<string, RTMonitorFreq> GetRtMonitorFreq;
        public static Func<string, SampRegConfig> GetSampRegConfig;
        public static Func<string, VersionDifferernceXml> GetVersionDifferernce;
    }
}
