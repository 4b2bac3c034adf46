/*
 * Reads a fixed set of tuning parameters from each servo slave over Modbus and stores the values
 * per slave address in the shared TuningConfiguration.DefaultParaTune dictionary. For every slave,
 * a fresh list of named zero-valued entries is built, then each entry is filled by a register
 * write followed by a register read, with progress reported once per parameter.
 */
using System;
using System.Collections.Generic;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoGainAdjustment
{
    public class TuningData
    {
        public static void ReadParaTune(List<byte> slaveAdds, Action<int> processNotify)
        {
            // Replaced on every call, so values from earlier reads are discarded.
            TuningConfiguration.DefaultParaTune = new Dictionary<byte, List<ServoDataStructure.ServoParaVal>>();
            Utility.Func<byte, List<ServoDataStructure.ServoParaVal>> generatorParaTune = slaveAdd =>
                {
                    List<ServoDataStructure.ServoParaVal> paraVals = new List<ServoDataStructure.ServoParaVal>();

                    string[] protectParaNames = new[] { "P1-00", "P1-01", "P1-02", "P1-10", "P1-11", "P1-12", "P1-33", "P2-00.0", "P2-00.1", "P2-00.2", "P2-00.3", "P2-03.0", "P2-03.1", "P2-03.2", "P2-03.3", "P2-35", "P2-36", "P2-37", "P2-38", "P2-39", "P2-41", "P2-42" };
                    for (int i = 0; i < protectParaNames.Length; i++)
                    {
                        paraVals.Add(new ServoDataStructure.ServoParaVal(protectParaNames[i], 0));
                    }
                    // The hex strings parse to 47 and 86, so names run "P2-47" to "P2-85" (39
                    // entries), formatted from the decimal i.
                    for (int i = ushort.Parse("2f", System.Globalization.NumberStyles.AllowHexSpecifier); i < ushort.Parse("56", System.Globalization.NumberStyles.AllowHexSpecifier); i++)
                    {
                        paraVals.Add(new ServoDataStructure.ServoParaVal("P2-" + i, 0));
                    }
                    return paraVals;
                };
            Utility.Action<byte, int, List<ServoDataStructure.ServoParaVal>> readPara = (slaveAdd, __, paraVals) =>
                {
                    foreach (ServoDataStructure.ServoParaVal s in paraVals)
                    {
                        ServoDataStructure.RealParaItem realParaItem = InteractiveInterface.GetParamInfo(s.SerialNumber);
                        // The parameter's Modbus address must be written before the read, so that
                        // the following read returns that parameter's value.
                        InteractiveInterface.WriteSingleRegister(slaveAdd, 0x2e04, realParaItem.ModbusAddress);
                        short[] shorts = InteractiveInterface.ReadHoldingRegisters(slaveAdd, 0x1f09, 1);
                        if (realParaItem.BitLength != 0)
                        {
                            // For packed parameters, the value is cut down to its own bit field.
                            shorts[0] = ReadwriteOperation.BitRead(shorts[0], realParaItem.StartBit, realParaItem.BitLength);
                        }
                        // An unsigned cast keeps raw 0xFFFF as 65535 instead of -1.
                        s.Value = !realParaItem.IsUnsigned ? (int)shorts[0] : (ushort)shorts[0];

                        if (processNotify != null)
                            processNotify(1);
                    }
                    // For a duplicate slave address, the first list is kept, though the second is
                    // still read and still reports progress.
                    if (!TuningConfiguration.DefaultParaTune.ContainsKey(slaveAdd))
                        TuningConfiguration.DefaultParaTune.Add(slaveAdd, paraVals);
                };
            slaveAdds.ForEach(s =>
                {
                    // The count argument is ignored by readPara.
                    readPara(s, slaveAdds.Count, generatorParaTune(s));
                });
        }
    }
}
