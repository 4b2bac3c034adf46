/*
 * Starts the program against a two-axis stub drive and checks two things: parameter reads and
 * writes issued through InteractiveInterface land in that drive's registers, and the
 * mechanical-property window builds one tab per axis.
 */
using System.Collections.Generic;
using System.Linq;
using ServoMechanicalProperties;
using Stubs;
using Utility;
using Utility.ServoDataStructure;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ServoStartTests
    {
        private readonly ServoDrive _drive = new ServoDrive(2);

        /// <summary>
        /// xUnit builds a new instance for each fact, so every test gets a fresh drive.
        /// </summary>
        public ServoStartTests()
        {
            Program.Start(_drive);
        }

        [Fact]
        public void ParameterHooksLandInTheDriveRegisters()
        {
            InteractiveInterface.WriteSingleParam(1, new ServoParaVal("P2-71", 1234));
            Assert.Equal(1234, _drive.Read(1, 0x0247, 1)[0]);
            // The write goes only to axis 1's registers, so axis 0 at the same address stays 0.
            Assert.Equal(0, _drive.Read(0, 0x0247, 1)[0]);

            _drive.Write(1, 0x0245, 0x1001);
            InteractiveInterface.WriteMultParam(1, new List<ServoParaVal> { new ServoParaVal("P2-69.1", 1) });
            // Only bits 4–7 change: 0x1001 with field 1 set to 1 becomes 0x1011.
            Assert.Equal(0x1011, _drive.Read(1, 0x0245, 1)[0]);

            InteractiveInterface.WriteSingleParam(1, new ServoParaVal("P0-34～P0-35", 0x12345));
            // The 32-bit value is split low word first: 0x2345 goes to 0x0022 and 0x0001 to
            // 0x0023.
            Assert.Equal(new short[] { 0x2345, 0x0001 }, _drive.Read(1, 0x0022, 2));

            List<ServoParaVal> read = InteractiveInterface.ReadMultParam(1, new[] { "P2-71", "P2-69.3", "P0-34～P0-35" }.Select(o => new ServoParaVal(o, 0)).ToList());
            // P2-69.3 reads bits 12–15 of 0x1011, which hold 1.
            Assert.Equal(new[] { 1234, 1, 0x12345 }, read.Select(o => o.Value));
            Assert.All(read, o => Assert.Equal(1, o.AxisNum));
            Assert.Equal(1, InteractiveInterface.ReadSingleParam(1, new ServoParaVal("P2-69.0", 0)).Value);
        }

        [Fact]
        public void WindowHasOneTabPerAxis()
        {
            MechanicalPropertyForm form = MechanicalPropertyForm.Instance;
            form.Show();
            System.Windows.Forms.TabControl tabs = form.Controls.OfType<System.Windows.Forms.TabControl>().Single();
            Assert.Equal(new[] { "Axis-1", "Axis-2" }, tabs.TabPages.Cast<System.Windows.Forms.TabPage>().Select(o => o.Text));
            form.Close();
        }
    }
}
