/*
 * Stores a sampling setup: channel lists plus trigger and rate settings as public fields.
 * InitChannelConfig resets the 16 channel slots and fills each slot from the P8-00 block of the
 * first listed slave that gives it a non-zero value. ChannelStationNo records which slave that
 * was.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class Config
    {
        [XmlArrayItem(typeof(string))]
        public List<string> SamplingChannal = new List<string>();
        [XmlArrayItem(typeof(string))]
        public List<string> ChannelColor = new List<string>();
        [XmlArrayItem(typeof(short))]
        public List<short> ChannelConfig = new List<short>();
        [XmlArrayItem(typeof(short))]
        public List<short> ChannelStationNo = new List<short>();

        public string Name;
        public string SamplingRatio;
        public int SamplingMode;
        public int SampleAxis;
        public string SamplingFre;
        public string SamplingNum;
        public short TriggerChannel;
        public string TriggerThreshold;
        public int TriggerCondition;

        public void InitChannelConfig(List<byte> slaveAdds, Dictionary<int, List<ServoParaVal>> pgroupInfo)
        {
            Func<byte, string, List<short>> channelValues = (slaveAdd, param) =>
            {
                // pgroupInfo must hold every slave address in slaveAdds, or the indexer throws
                // KeyNotFoundException. A missing P8-00 yields an empty list.
                int index = pgroupInfo[slaveAdd].FindIndex(item => item.SerialNumber == param);
                if (index == -1) return new List<short>();
                // Takes the 16 consecutive values starting at P8-00, so at least 16 entries must
                // follow it. Otherwise GetRange throws.
                return pgroupInfo[slaveAdd].GetRange(index, 16).ConvertAll(item => (short)item.Value);
            };

            ChannelConfig.Clear();
            ChannelStationNo.Clear();
            // Both lists always end with exactly 16 entries, whatever they held before.
            for (int j = 0; j < 16; j++)
            {
                ChannelConfig.Add(0);
                ChannelStationNo.Add(0);
            }

            slaveAdds.ForEach(slaveAdd =>
            {
                List<short> temp = channelValues(slaveAdd, "P8-00");
                for (int j = 0; j < 16 && j < temp.Count; j++)
                {
                    // The first slave in slaveAdds order that has a non-zero value wins. Example:
                    // slave 1 gives channel 3 the value 5 and slave 2 gives it 7; channel 3
                    // becomes 5 with station 1.
                    if (ChannelConfig[j] == 0 && temp[j] != 0)
                    {
                        ChannelConfig[j] = temp[j];
                        ChannelStationNo[j] = slaveAdd;
                    }
                }
            });
        }
    }
}
