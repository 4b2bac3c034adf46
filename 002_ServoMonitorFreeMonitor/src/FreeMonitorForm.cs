/*
 * Shows the free-monitor parameter list in a grid and keeps its value column current. The grid is
 * rebuilt from FreeMonitorManager.FreeMonitor.GetVal whenever the manager's list changes. The
 * toolbar deletes or reorders entries through the manager by passing the grid's current row index,
 * which equals the list index because rows are filled in list order. Loading checks the monitor
 * button, which starts background polling through CheckedChanged, and enables the refresh timer.
 * Each tick has the manager format the latest polled values and copies changed ones into the grid,
 * and closing the form stops polling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Utility;
using WeifenLuo.WinFormsUI.Docking;

namespace ServoMonitor.FreeMonitor
{
    /// <summary>
    /// 描述：自由监视器
    /// </summary>
    public partial class FreeMonitorForm : DockContent
    {
        #region 构造函数
        public FreeMonitorForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化DataGridView
        /// </summary>
        internal void InitDataGridView()
        {
            // Rows are cleared first so that a shorter list leaves no stale rows behind; with an
            // empty list the grid simply stays empty.
            dgvMonitor.Rows.Clear();
            List<FreeMonitorClass> localItems = FreeMonitorManager.FreeMonitor.GetVal();
            if (localItems.Count == 0)
                return;
            // Setting RowCount creates every row at once. Columns 0 to 4 hold axis label,
            // parameter number, name, value and unit, the layout the timer tick depends on when it
            // reads columns 0 and 1 and writes column 3.
            dgvMonitor.RowCount = localItems.Count;
            for (int i = 0; i < localItems.Count; i++)
            {
                dgvMonitor[0, i].Value = localItems[i].Axis;
                dgvMonitor[1, i].Value = localItems[i].SerialNumber;
                dgvMonitor[2, i].Value = localItems[i].Name;
                dgvMonitor[3, i].Value = localItems[i].Val;
                dgvMonitor[4, i].Value = localItems[i].Unit;
            }
        }
        #endregion

        #region 数据移动
        /// <summary>
        /// 移动监控参数
        /// </summary>
        private void MoveMonitorObject(FreeMonitorManager.MoveMode mode)
        {
            // With no current cell there is no row to move.
            if (dgvMonitor.CurrentCell == null)
                return;
            int columnIndex = dgvMonitor.CurrentCell.ColumnIndex;
            // The manager returns the new index, or the old one when the move is out of range,
            // such as Up on row 0. The move rebuilds the grid, so the cell is reselected in the
            // same column to keep the selection on the moved entry.
            int rowIndex = FreeMonitorManager.FreeMonitor.MoveMonitorObject(dgvMonitor.CurrentCell.RowIndex, mode);
            dgvMonitor.CurrentCell = dgvMonitor[columnIndex, rowIndex];
        }
        #endregion

        #region 界面刷新
        /// <summary>
        /// 界面刷新
        /// </summary>
        internal void RefreshForm()
        {
            editMonitorControl1.RefreshControl();
        }
        #endregion

        #region 界面事件
        /// <summary>
        /// 界面加载
        /// </summary>
        private void FreeMonitorForm_Load(object sender, EventArgs e)
        {
            InitDataGridView();
            // 赋值
            editMonitorControl1.GetMonitorParaFunc = FreeMonitorManager.FreeMonitor.MonitorList;
            editMonitorControl1.Init();
            // 初始化主动刷新
            tsbtnMonitor.Checked = true;
            tmrRefresh.Enabled = true;
        }
        /// <summary>
        /// 停止监控
        /// </summary>
        private void FreeMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Polling and grid refresh both stop before the form goes away; StopMonitor holds the
            // UI thread for 200 ms.
            FreeMonitorManager.FreeMonitor.StopMonitor();
            tmrRefresh.Enabled = false;
        }
        /// <summary>
        /// 开始/停止
        /// </summary>
        private void tsbtnMonitor_CheckedChanged(object sender, EventArgs e)
        {
            if (tsbtnMonitor.Checked)
            {
                FreeMonitorManager.FreeMonitor.StartMonitor();
            }
            else
            {
                FreeMonitorManager.FreeMonitor.StopMonitor();
            }
        }
        private void tsbtnMonitor_Click(object sender, EventArgs e)
        {
            // Flipping Checked raises CheckedChanged, which starts or stops polling, and the timer
            // is set to the same state so ticks stop while polling is off.
            tsbtnMonitor.Checked = !tsbtnMonitor.Checked;
            tmrRefresh.Enabled = tsbtnMonitor.Checked;
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void tsbtnDel_Click(object sender, EventArgs e)
        {
            // The current row index is passed as the list index; the manager ignores indexes out
            // of range.
            if (dgvMonitor.CurrentCell == null)
                return;
            FreeMonitorManager.FreeMonitor.Del(dgvMonitor.CurrentCell.RowIndex);
        }
        /// <summary>
        /// 全部删除
        /// </summary>
        private void tsbtnAllDel_Click(object sender, EventArgs e)
        {
            FreeMonitorManager.FreeMonitor.DelAll();
        }
        /// <summary>
        /// 上移
        /// </summary>
        private void tsbtnMoveUp_Click(object sender, EventArgs e)
        {
            MoveMonitorObject(FreeMonitorManager.MoveMode.Up);
        }
        /// <summary>
        /// 下移
        /// </summary>
        private void tsbtnMoveDown_Click(object sender, EventArgs e)
        {
            MoveMonitorObject(FreeMonitorManager.MoveMode.Down);
        }
        /// <summary>
        /// 置顶
        /// </summary>
        private void tsbtnMoveTop_Click(object sender, EventArgs e)
        {
            MoveMonitorObject(FreeMonitorManager.MoveMode.Top);
        }
        /// <summary>
        /// 置底
        /// </summary>
        private void tsbtnMoveBottom_Click(object sender, EventArgs e)
        {
            MoveMonitorObject(FreeMonitorManager.MoveMode.Bottom);
        }
        /// <summary>
        /// 刷新数值
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // When the serial port has closed, polling, the button and the timer are all switched
            // off, so monitoring must be restarted from the button.
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                FreeMonitorManager.FreeMonitor.StopMonitor();
                tsbtnMonitor.Checked = false;
                tmrRefresh.Enabled = false;
                return;
            }
            // FreeMonitorVals is rebuilt from the latest poll, then each grid row is matched to it
            // by axis label and parameter number text; rows not present in that poll are skipped.
            FreeMonitorManager.FreeMonitor.GetMonitorVal();
            for (int i = 0; i < dgvMonitor.RowCount; i++)
            {
                if (dgvMonitor[0, i].Value == null || dgvMonitor[1, i].Value == null)
                    continue;
                string serialNumber = dgvMonitor[1, i].Value.ToString();
                string axis = dgvMonitor[0, i].Value.ToString();
                int index = FreeMonitorManager.FreeMonitor.FreeMonitorVals.FindIndex(item => item.SerialNumber == serialNumber && item.Axis == axis);
                if (index == -1)
                    continue;
                // Only changed values are written, so unchanged cells are not rewritten on every
                // 200 ms tick.
                if (dgvMonitor[3, i].Value != null && dgvMonitor[3, i].Value.ToString() == FreeMonitorManager.FreeMonitor.FreeMonitorVals[index].Val)
                    continue;
                dgvMonitor[3, i].Value = FreeMonitorManager.FreeMonitor.FreeMonitorVals[index].Val;
            }
        }
        #endregion
    }
}
