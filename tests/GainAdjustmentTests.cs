/*
 * Checks that TuningData.ReadParaTune fills TuningConfiguration.DefaultParaTune for each listed
 * axis of a two-axis ServoDrive and reports progress through its callback.
 */
using System.Collections.Generic;
using System.Linq;
using ServoGainAdjustment;
using ServoMechanicalProperties;
using Stubs;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    public class GainAdjustmentTests
    {
        [Fact]
        public void ReadParaTuneReadsEveryAxisThroughTheIndirectRegister()
        {
            ServoDrive drive = new ServoDrive(2);
            Program.Start(drive);
            drive.Write(0, 0x0100, 55);
            drive.Write(0, 0x0200, 0x4321);
            drive.Write(0, 0x0121, 0xFFFB);
            drive.Write(1, 0x0255, 7);
            int progress = 0;

            // The seeded values show the mapping: P1-00 is register 0x0100, and the low byte gives
            // the index, so 0x0121 is P1-33 and 0x0255 is P2-85.
            TuningData.ReadParaTune(new List<byte> { 0, 1 }, n => progress += n);

            // 122 is 61 parameters per axis times two axes, which matches the count checked next.
            Assert.Equal(122, progress);
            Dictionary<string, int> axis0 = TuningConfiguration.DefaultParaTune[0].ToDictionary(o => o.SerialNumber, o => o.Value);
            Dictionary<string, int> axis1 = TuningConfiguration.DefaultParaTune[1].ToDictionary(o => o.SerialNumber, o => o.Value);
            Assert.Equal(61, axis0.Count);
            // 0x4321 splits into nibbles 1 to 4, low nibble first, for P2-00.0 to .3, and 0xFFFB
            // reads back as -5.
            Assert.Equal(new[] { 55, 1, 2, 3, 4, -5, 0 }, new[] { "P1-00", "P2-00.0", "P2-00.1", "P2-00.2", "P2-00.3", "P1-33", "P2-85" }.Select(o => axis0[o]));
            Assert.Equal(new[] { 0, 0, 7 }, new[] { "P1-00", "P2-00.3", "P2-85" }.Select(o => axis1[o]));
        }
    }
}
