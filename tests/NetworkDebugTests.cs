/*
 * Exercises three parts of the network-debug code: a checkbox column whose header box ticks or
 * clears the rows, the per-station nickname file, and two sort comparers. ClickGrid subclasses the
 * grid to inject left clicks and to read back the header state and the row ticks. WithGrid hosts
 * the grid in a shown form with three rows, because cell display rectangles need a laid-out,
 * visible control. The nickname test writes a file under the application's lib folder. In finally
 * it deletes that file, and the folder too if the test created it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ServoNetworkDebug;
using ServoNetworkDebug.DataGridViewEx.ColumnEx;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Exposes the protected mouse handlers so tests can click at pixel positions without a real
    /// pointer.
    /// </summary>
    public class ClickGrid : ServoNetworkDebug.DataGridViewEx.DataGridViewEx
    {
        // Mono raises the left button's events in this order.
        public void ClickAt(Point p)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            OnMouseDown(e);
            OnMouseClick(e);
            OnMouseUp(e);
            // Runs queued messages so any work posted by the handlers finishes before the
            // assertions.
            Application.DoEvents();
        }

        public void ClickCell(int row)
        {
            Rectangle r = GetCellDisplayRectangle(0, row, false);
            // The offset 12,10 inside the 25-pixel-wide first column is the point the row tests
            // treat as a click on the box.
            ClickAt(new Point(r.X + 12, r.Y + 10));
        }

        public CheckState Header
        {
            get { return ((DataGridViewCheckBoxColumnEx)Columns[0]).HeaderCellEx.CheckedAllState; }
        }

        public bool[] Ticks()
        {
            // Commits any pending cell edit so Checked reflects the last click.
            EndEdit();
            return Rows.Cast<DataGridViewRow>().Select(r => ((DataGridViewCheckBoxCellEx)r.Cells[0]).Checked).ToArray();
        }
    }

    public class NetworkDebugTests
    {
        private static void WithGrid(Action<ClickGrid> test)
        {
            using (var form = new Form { Width = 300, Height = 200 })
            {
                // The add-row line and row headers are off, so there are exactly three rows and
                // the check column starts at the left edge, which the click offsets depend on.
                var grid = new ClickGrid { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
                grid.Columns.Add(new DataGridViewCheckBoxColumnEx { Width = 25 });
                grid.Columns.Add("name", "name");
                for (int i = 0; i < 3; i++) grid.Rows.Add(false, "slave" + i);
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                test(grid);
            }
        }

        [Fact]
        public void HeaderBoxTicksAndClearsEveryEditableRow()
        {
            WithGrid(grid =>
            {
                // Row 1 is read-only, so ticking and clearing all rows from the header must pass
                // it by, giving true, false, true.
                grid.Rows[1].Cells[0].ReadOnly = true;
                // Row index -1 gives the rectangle of the column header cell.
                Rectangle h = grid.GetCellDisplayRectangle(0, -1, false);
                Point centre = new Point(h.X + h.Width / 2, h.Y + h.Height / 2);

                grid.ClickAt(centre);
                Assert.Equal(CheckState.Checked, grid.Header);
                Assert.Equal(new[] { true, false, true }, grid.Ticks());

                // A click at the header's corner, away from its box, must leave the header state
                // unchanged.
                grid.ClickAt(new Point(h.X + 1, h.Y + 1));
                Assert.Equal(CheckState.Checked, grid.Header);

                grid.ClickAt(centre);
                // The read-only row was never ticked, so clearing leaves all three false.
                Assert.Equal(CheckState.Unchecked, grid.Header);
                Assert.Equal(new[] { false, false, false }, grid.Ticks());
            });
        }

        [Fact]
        public void RowTicksSetHeaderCheckedIndeterminateOrUnchecked()
        {
            WithGrid(grid =>
            {
                // One of three rows ticked gives Indeterminate, none gives Unchecked, and all
                // three give Checked.
                grid.ClickCell(0);
                Assert.Equal(CheckState.Indeterminate, grid.Header);
                grid.ClickCell(0);
                Assert.Equal(CheckState.Unchecked, grid.Header);
                grid.ClickCell(1);
                Assert.Equal(new[] { false, true, false }, grid.Ticks());

                grid.ClickCell(0);
                grid.ClickCell(2);
                Assert.Equal(CheckState.Checked, grid.Header);
                Assert.Equal(new[] { true, true, true }, grid.Ticks());

                // A grey-backed row's box is expected to ignore clicks. A click at 22,19 in row 1
                // is expected to miss its box. So all rows stay ticked and the header stays
                // Checked.
                grid.Rows[2].Cells[0].Style.BackColor = Color.Gray;
                grid.ClickCell(2);
                Rectangle r = grid.GetCellDisplayRectangle(0, 1, false);
                grid.ClickAt(new Point(r.X + 22, r.Y + 19));
                Assert.Equal(new[] { true, true, true }, grid.Ticks());
                Assert.Equal(CheckState.Checked, grid.Header);
            });
        }

        [Fact]
        public void NicknamesAreWrittenReadBackAndReplacedByStation()
        {
            string lib = Path.Combine(Application.StartupPath, "lib");
            string file = Path.Combine(lib, "ServoAllSlaveStationNicknames.xml");
            bool libExisted = Directory.Exists(lib);
            // No nickname file may exist beforehand, since the finally block deletes it whatever
            // happens.
            Assert.False(File.Exists(file));
            var drive = new DeviceInfo { Servotype = "DS5C-20P1", ServoModelVal = 7, Servoseries = 0x36, SerialNo = 0x31, Firmversion = "3800" };
            try
            {
                var names = new ServoAllSlaveStationNicknames();
                names.UpdateSlaveName(new SlaveName(1, "feeder", drive));
                names.UpdateSlaveName(new SlaveName(2, "press", drive));
                names.Write();

                var loaded = new ServoAllSlaveStationNicknames();
                loaded.Read();
                Assert.Equal(new[] { "feeder", "press" }, loaded.SlaveDataList.Select(s => s.GetNickName()));
                // TheSame matches on the station number and the drive's details. A different
                // station or a different firmware value gives false.
                Assert.True(loaded.SlaveDataList[0].TheSame(1, drive));
                Assert.False(loaded.SlaveDataList[0].TheSame(2, drive));
                Assert.False(loaded.SlaveDataList[0].TheSame(1, new DeviceInfo { Servotype = "DS5C-20P1", Firmversion = "3810" }));

                // Updating station 2 replaces its name rather than adding a third entry, so there
                // is one name per station.
                loaded.UpdateSlaveName(new SlaveName(2, "cutter", drive));
                loaded.Write();
                var again = new ServoAllSlaveStationNicknames();
                again.Read();
                Assert.Equal(new[] { "1:feeder", "2:cutter" }, again.SlaveDataList.Select(s => s.SlaveStationNo + ":" + s.GetNickName()));
            }
            finally
            {
                File.Delete(file);
                if (!libExisted && Directory.Exists(lib)) Directory.Delete(lib);
            }
        }

        [Fact]
        public void WriteOrderPutsOtherGroupsFirstThenP5ThenP520Reversed()
        {
            // Expected order puts groups other than P5 first, then P5 entries by number, with
            // P5-202, P5-201 and P5-200 last in descending order.
            var paras = new[] { "P5-201", "P0-01", "P5-10", "P5-202", "P1-02", "P5-03", "P5-200" }
                .Select(s => new ServoParaVal(s, 0)).ToList();
            paras.Sort(NetworkUtility.SortWriteParams);
            Assert.Equal(new[] { "P0-01", "P1-02", "P5-03", "P5-10", "P5-202", "P5-201", "P5-200" }, paras.Select(p => p.SerialNumber));
        }

        [Fact]
        public void ChangedParametersSortInNaturalOrderKeepingEqualNames()
        {
            // AxisNum 0 to 3 tags each entry so the final order can be read back.
            var list = new List<PropertyChanges>
            {
                new PropertyChanges("P2-10", false, 0), new PropertyChanges("P2-9", false, 1),
                new PropertyChanges("P2-00.1", false, 2), new PropertyChanges("P2-9", true, 3),
            };
            NetworkUtility.SortList(ref list);
            // Natural order gives P2-00.1, then P2-9, then P2-10. The two P2-9 entries keep their
            // original order, 1 before 3.
            Assert.Equal(new[] { 2, 1, 3, 0 }, list.Select(p => p.AxisNum));
        }
    }
}
