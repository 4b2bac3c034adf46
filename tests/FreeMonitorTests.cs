/*
 * Drives the free-monitor form through its real controls against a two-axis ServoDrive. It checks
 * how picked parameters become grid rows, how polling fills and freezes the value column, and how
 * delete, move and duplicate handling keep the grid and the monitor list in step. xUnit builds a
 * new instance per test, so the constructor shows the form each time, and Dispose clears the
 * monitor list and closes the form so rows do not carry into the next test. Pump runs the message
 * loop for a set time so refreshes land before the assertions.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ServoMechanicalProperties;
using ServoMonitor.FreeMonitor;
using Stubs;
using Utility;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    public class FreeMonitorTests : IDisposable
    {
        private readonly ServoDrive _drive = new ServoDrive(2);
        private readonly FreeMonitorForm _form;

        public FreeMonitorTests()
        {
            Program.Start(_drive);
            _drive.Write(0, 0x2105, 1);
            _drive.Write(1, 0x2105, 1);
            _form = FreeMonitorManager.FreeMonitor.Instance;
            _form.Show();
        }

        public void Dispose()
        {
            FreeMonitorManager.FreeMonitor.DelAll();
            _form.Close();
        }

        private T Find<T>(string name) where T : Control
        {
            // Single throws when the name matches no control or several, so a renamed or
            // duplicated control fails at lookup.
            return (T)_form.Controls.Find(name, true).Single();
        }

        private DataGridView Grid
        {
            get { return Find<DataGridView>("dgvMonitor"); }
        }

        private void Click(string button)
        {
            // Assumes the form has exactly one ToolStrip; PerformClick runs the item's handler on
            // this thread before returning.
            _form.Controls.OfType<ToolStrip>().Single().Items[button].PerformClick();
        }

        /// <summary>
        /// Picks the axis, then the monitor type listing the serial, and ticks (or unticks) it.
        /// </summary>
        private CheckedListBox Pick(int axis, string serialNumber, bool check = true)
        {
            Find<ComboBox>("cbxAxis").SelectedIndex = axis;
            ComboBox types = Find<ComboBox>("cbxType");
            CheckedListBox paras = Find<CheckedListBox>("clbParas");
            for (int i = 0; i < types.Items.Count; i++)
            {
                // Changing the type reloads clbParas, so each type's list is searched in turn and
                // the first one listing the serial is used.
                types.SelectedIndex = i;
                int index = paras.Items.Cast<ItemStruct>().ToList().FindIndex(o => o.StrValue == serialNumber);
                if (index == -1) continue;
                // The form's own check handler adds or removes the grid row; the manager is not
                // called directly.
                paras.SetItemChecked(index, check);
                return paras;
            }
            // No type lists the serial, so the test fails here instead of silently adding nothing.
            throw new ArgumentException(serialNumber);
        }

        private string[] Column(int column)
        {
            // Each cell is cast to string, and an empty grid gives an empty array.
            return Grid.Rows.Cast<DataGridViewRow>().Select(o => (string)o.Cells[column].Value).ToArray();
        }

        private static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents lets timer ticks and queued updates reach the grid; the 10 ms sleep
                // means the real wait can run about one sleep past the limit.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void PickerAddsAndRemovesParametersPerAxis()
        {
            Pick(0, "U0-00");
            Pick(0, "U0-02");
            Pick(1, "U0-00");
            Pick(1, "U0-57～U0-60");
            // Rows follow pick order across axes, and axis index 0 is labelled Axis-1.
            Assert.Equal(new[] { "Axis-1", "Axis-1", "Axis-2", "Axis-2" }, Column(0));
            Assert.Equal(new[] { "U0-00", "U0-02", "U0-00", "U0-57～U0-60" }, Column(1));
            Assert.Equal(new[] { "电机转速", "转矩指令", "电机转速", "反馈脉冲累计" }, Column(2));
            Assert.Equal(new[] { "rpm", "%", "rpm", "pulse" }, Column(4));

            // Unticking removes only axis 0's U0-00, so the same serial on Axis-2 stays.
            Pick(0, "U0-00", false);
            Assert.Equal(new[] { "U0-02", "U0-00", "U0-57～U0-60" }, Column(1));
            Assert.Equal(new[] { "Axis-1", "Axis-2", "Axis-2" }, Column(0));
        }

        [Fact]
        public void ValuesOfBothAxesAppearAndChange()
        {
            Pick(0, "U0-00");
            Pick(1, "U0-01");
            Pick(1, "U0-02");
            // Speed and torque fall steadily from t = 1 s to t = 2 s.
            Pump(1500);
            // Reads are taken at about 1.5 s and 2.1 s, inside and just past the falling stretch,
            // so all three rows must differ between them.
            string[] first = Column(3);
            Assert.All(first, o => Assert.False(string.IsNullOrEmpty(o)));
            Pump(600);
            string[] second = Column(3);
            Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(first[i], second[i]));
        }

        [Fact]
        public void PulseMonitorShowsTheFourWordsCombined()
        {
            Pick(1, "U0-94～U0-97");
            Pick(1, "U0-57～U0-60");
            // 65536 is one more than a single 16-bit word can hold, so every row passing it shows
            // that the words are combined.
            Pump(1600);
            // 1000·sin(2πt/4) rpm at 10000 pulses per revolution passes 65535 pulses after 0.8 s and peaks at 212207.
            Assert.All(Column(3), o => Assert.InRange(long.Parse(o), 65536, 212207));
        }

        [Fact]
        public void StopFreezesTheValuesAndStartResumes()
        {
            // The command pulses rise steadily for the first 2 s, then fall back symmetrically.
            Pick(0, "U0-94～U0-97");
            // At 700 ms the count is still rising, so any change after resuming shows that polling
            // restarted.
            Pump(700);
            ToolStripButton monitor = (ToolStripButton)_form.Controls.OfType<ToolStrip>().Single().Items["tsbtnMonitor"];
            // The first click unchecks the button, and the value must then hold for 800 ms.
            Click("tsbtnMonitor");
            Assert.False(monitor.Checked);
            string stopped = Column(3)[0];
            Pump(800);
            Assert.Equal(stopped, Column(3)[0]);
            Click("tsbtnMonitor");
            Assert.True(monitor.Checked);
            Pump(800);
            Assert.NotEqual(stopped, Column(3)[0]);
        }

        [Fact]
        public void DeleteRemovesTheCurrentRowThenAllAndIgnoresAnEmptyGrid()
        {
            Pick(0, "U0-00");
            Pick(0, "U0-01");
            CheckedListBox paras = Pick(1, "U0-01");
            // Going back to axis 0 reloads the shared clbParas with axis 0's picks, so the check
            // states asserted below are axis 0's.
            Find<ComboBox>("cbxAxis").SelectedIndex = 0;
            // Row 1 is axis 0's U0-01. Deleting it must also untick it in the picker while U0-00
            // stays ticked.
            Grid.CurrentCell = Grid[1, 1];
            Click("tsbtnDel");
            Assert.Equal(new[] { "U0-00", "U0-01" }, Column(1));
            Assert.Equal(new[] { "Axis-1", "Axis-2" }, Column(0));
            Assert.Equal(new[] { true, false }, new[] { 0, 1 }.Select(paras.GetItemChecked));

            Click("tsbtnAllDel");
            Assert.Equal(0, FreeMonitorManager.FreeMonitor.MonitorList().Count);
            Assert.Equal(0, Grid.RowCount);
            // Delete on an empty grid must leave it empty without throwing.
            Click("tsbtnDel");
            Assert.Equal(0, Grid.RowCount);
        }

        [Theory]
        [InlineData("tsbtnMoveUp", 1, "U0-01,U0-00,U0-02,U0-57～U0-60", 0)]
        [InlineData("tsbtnMoveDown", 1, "U0-00,U0-02,U0-01,U0-57～U0-60", 2)]
        [InlineData("tsbtnMoveTop", 2, "U0-02,U0-00,U0-01,U0-57～U0-60", 0)]
        [InlineData("tsbtnMoveBottom", 1, "U0-00,U0-02,U0-57～U0-60,U0-01", 3)]
        [InlineData("tsbtnMoveUp", 0, "U0-00,U0-01,U0-02,U0-57～U0-60", 0)]
        [InlineData("tsbtnMoveDown", 3, "U0-00,U0-01,U0-02,U0-57～U0-60", 3)]
        public void MoveKeepsTheSelectionOnTheMovedRow(string button, int row, string order, int newRow)
        {
            foreach (string serialNumber in new[] { "U0-00", "U0-01", "U0-02", "U0-57～U0-60" }) Pick(0, serialNumber);
            // The selection sits in column 2, so the test also checks that the column survives the
            // move.
            Grid.CurrentCell = Grid[2, row];
            Click(button);
            // The last two cases move past an end, so the order and the selected row stay
            // unchanged.
            Assert.Equal(order.Split(','), Column(1));
            Assert.Equal(newRow, Grid.CurrentCell.RowIndex);
            Assert.Equal(2, Grid.CurrentCell.ColumnIndex);
        }

        [Fact]
        public void DuplicateAddLeavesTheListUnchanged()
        {
            Pick(1, "U0-00");
            // Adding the same serial again through the manager must add neither a grid row nor a
            // list entry.
            FreeMonitorManager.FreeMonitor.Add(new ServoParaVal("U0-00", 0, 1));
            Assert.Equal(new[] { "U0-00" }, Column(1));
            Assert.Equal(1, FreeMonitorManager.FreeMonitor.MonitorList().Count);
        }

        [Fact]
        public void StopAndStartWithinOnePassLeaveOnePollLoop()
        {
            // The original static delegate is kept and called through, so values still flow while
            // axis-0 reads are counted.
            var read = InteractiveInterface.ReadMultParam;
            int reads = 0;
            InteractiveInterface.ReadMultParam = (slave, items) =>
            {
                if (slave == 0) Interlocked.Increment(ref reads);
                return read(slave, items);
            };
            Click("tsbtnMonitor");
            Click("tsbtnMonitor");
            // Counting starts only after the quick stop and start.
            Interlocked.Exchange(ref reads, 0);
            // At 400 ms per pass, 1800 ms allows about 4 to 5 axis-0 reads. Two running loops
            // would give about twice that, which is above the bound of 5.
            Pump(1800);
            // One loop reads each axis every 400 ms.
            Assert.InRange(reads, 1, 5);
        }

        [Fact]
        public void RefreshKeepsItsSnapshotWhenAPollShortensTheList()
        {
            Pick(0, "U0-00");
            Pick(0, "U0-01");
            Pump(1000);
            var read = InteractiveInterface.ReadMultParam;
            var info = InteractiveInterface.GetParamInfo;
            ManualResetEventSlim polled = new ManualResetEventSlim();
            bool shortened = false, armed = true;
            InteractiveInterface.ReadMultParam = (slave, items) =>
            {
                var vals = read(slave, items);
                // An axis-0 read of one item marks the list as shortened, and the next axis-1 read
                // signals that a full poll of that list has finished.
                if (slave == 0) shortened = items.Count == 1;
                else if (shortened) polled.Set();
                return vals;
            };
            // While the refresh is at its second row, the first row is deleted and a poll of the
            // shortened list completes.
            InteractiveInterface.GetParamInfo = serialNumber =>
            {
                if (armed && serialNumber == "U0-01")
                {
                    // armed makes the hook fire only once. Del(0) removes U0-00 partway through
                    // the refresh, the wait lets the shortened poll finish within 3 s, and the
                    // sleep gives its results time to be stored.
                    armed = false;
                    FreeMonitorManager.FreeMonitor.Del(0);
                    polled.Wait(3000);
                    Thread.Sleep(100);
                }
                return info(serialNumber);
            };
            // Runs on the test thread, so the GetParamInfo hook runs inline. The refresh must
            // still report both rows it started with.
            FreeMonitorManager.FreeMonitor.GetMonitorVal();
            Assert.Equal(new[] { "U0-00", "U0-01" }, FreeMonitorManager.FreeMonitor.FreeMonitorVals.Select(o => o.SerialNumber));
        }
    }
}
