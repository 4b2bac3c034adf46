/*
 * Lets the user pick an axis and a monitor type, shows that type's serial numbers as check boxes,
 * and adds or removes entries in FreeMonitorManager.FreeMonitor when an item is checked or
 * unchecked. Init must run first to fill both boxes and _monitorTypes. Selecting a type rebuilds
 * the list, and RefreshControl marks the items found in GetMonitorParaFunc's list, so that
 * delegate must be set before Init. The _refreshing flag keeps those marks from being taken as
 * user changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoMonitor.FreeMonitor
{
    /// <summary>
    /// 描述：选择轴和监视量，勾选即加入监视列表，取消勾选即移出
    /// </summary>
    public class EditMonitorControl : UserControl
    {
        #region 属性
        /// <summary>
        /// 获取监视列表
        /// </summary>
        public System.Func<ThreadSafeList<ServoParaVal>> GetMonitorParaFunc;
        private readonly ComboBox cbxAxis = new ComboBox { Name = "cbxAxis", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly ComboBox cbxType = new ComboBox { Name = "cbxType", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly CheckedListBox clbParas = new CheckedListBox { Name = "clbParas", CheckOnClick = true, Dock = DockStyle.Fill };
        /// <summary>
        /// Indexed by each cbxType item's Value, so the combo order and this list must stay in
        /// step.
        /// </summary>
        private List<MonitorSNXml> _monitorTypes = new List<MonitorSNXml>();
        /// <summary>
        /// True while RefreshControl sets check marks. clbParas_ItemCheck ignores changes during
        /// that time.
        /// </summary>
        private bool _refreshing;
        #endregion

        #region 构造函数
        public EditMonitorControl()
        {
            // Labels go in column 0, the combos in the 140-pixel column 1, and the check list
            // fills column 2 across all three rows.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            panel.Controls.Add(new Label { Text = Lang.Tr("轴号"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            panel.Controls.Add(cbxAxis, 1, 0);
            panel.Controls.Add(new Label { Text = Lang.Tr("监视类型"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            panel.Controls.Add(cbxType, 1, 1);
            panel.Controls.Add(clbParas, 2, 0);
            panel.SetRowSpan(clbParas, 3);
            Controls.Add(panel);
            // An axis change keeps the serial-number list and only redoes the check marks.
            cbxAxis.SelectedIndexChanged += (sender, e) => RefreshControl();
            cbxType.SelectedIndexChanged += cbxType_SelectedIndexChanged;
            clbParas.ItemCheck += clbParas_ItemCheck;
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 填充轴号和监视类型
        /// </summary>
        public void Init()
        {
            List<ItemStruct> axes = new List<ItemStruct>();
            // Shows 1-based names, so slave 0 appears as "Axis-1", while the value stays the slave
            // number.
            InteractiveInterface.GetAxisCount().ForEach(slave => axes.Add(new ItemStruct(string.Format("Axis-{0}", slave + 1), slave)));
            cbxAxis.InitCombox(axes);
            // Filling cbxAxis above has already run RefreshControl, but the check list was empty
            // then, so nothing was marked.
            _monitorTypes = Comm.GetAllMonitorType("AllMonitorType.xml").MonitorTypes;
            List<ItemStruct> types = new List<ItemStruct>();
            for (int i = 0; i < _monitorTypes.Count; i++)
                types.Add(new ItemStruct(Lang.Nation == Lang.N_ZH ? _monitorTypes[i].Name : _monitorTypes[i].Name_En, i));
            cbxType.InitCombox(types);
        }

        /// <summary>
        /// 按监视列表刷新勾选状态
        /// </summary>
        public void RefreshControl()
        {
            // Gives -1 when no axis is selected, so no entry matches and every item is cleared.
            int slave = cbxAxis.GetCombBoxItemValue();
            _refreshing = true;
            for (int i = 0; i < clbParas.Items.Count; i++)
            {
                string serialNumber = ((ItemStruct)clbParas.Items[i]).StrValue;
                // SetItemChecked raises ItemCheck, which is why _refreshing is set around the
                // loop. An item is checked when any entry matches both the serial number and the
                // axis.
                clbParas.SetItemChecked(i, GetMonitorParaFunc().FindIndex(item => item.SerialNumber == serialNumber && item.AxisNum == slave) != -1);
            }
            _refreshing = false;
        }
        #endregion

        #region 界面事件
        private void cbxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            clbParas.Items.Clear();
            foreach (string serialNumber in _monitorTypes[cbxType.GetCombBoxItemValue()].AllSNs)
                clbParas.Items.Add(new ItemStruct(serialNumber + " " + InteractiveInterface.GetParamInfo(serialNumber).Name, serialNumber));
            RefreshControl();
        }

        private void clbParas_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_refreshing)
                return;
            // ItemCheck fires before the state changes, so e.NewValue tells add from remove. The
            // entry is built with value 0 and the selected axis.
            ServoParaVal para = new ServoParaVal(((ItemStruct)clbParas.Items[e.Index]).StrValue, 0, cbxAxis.GetCombBoxItemValue());
            if (e.NewValue == CheckState.Checked)
                FreeMonitorManager.FreeMonitor.Add(para);
            else
                FreeMonitorManager.FreeMonitor.Del(para);
        }
        #endregion
    }
}
