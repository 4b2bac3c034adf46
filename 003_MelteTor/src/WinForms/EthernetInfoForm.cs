/*
 * Shows scanned Ethernet devices in a list box and returns the one chosen. Rows are added in
 * devList order, so the selected row index maps straight back to _devList.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelteTor.WinForms
{
    /// <summary>
    /// 扫描到的以太网设备
    /// </summary>
    public class DeviceInfo
    {
        public string LocalIp;
        public string LocalNetworkName;
        public string DevId;
        public string DevIp;
        public string DevName;
    }

    /// <summary>
    /// Picks one scanned device; the first is selected at start.
    /// </summary>
    public class EthernetInfoForm : Form
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy. Row i stands for _devList[i], so later
        /// changes to that list shift the mapping.
        /// </summary>
        private readonly List<DeviceInfo> _devList;
        private readonly ListBox lbxDev = new ListBox();

        public EthernetInfoForm(List<DeviceInfo> devList)
        {
            _devList = devList;
            // Setting DialogResult on each button closes the modal dialog with that result.
            Button btnOK = new Button { Name = "btnOK", Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Name = "btnCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(btnCancel);
            // Right-to-left flow puts Cancel, added first, at the right edge and OK to its left.
            buttons.Controls.Add(btnOK);
            lbxDev.Name = "lbxDev";
            lbxDev.Dock = DockStyle.Fill;
            foreach (DeviceInfo dev in devList)
                lbxDev.Items.Add(string.Format("{0}  {1}  {2}  ({3} {4})", dev.DevName, dev.DevIp, dev.DevId, dev.LocalNetworkName, dev.LocalIp));
            if (lbxDev.Items.Count > 0)
                lbxDev.SelectedIndex = 0;
            Controls.Add(lbxDev);
            // The list is added before the bottom panel, so the panel docks first and the list
            // fills the rest.
            Controls.Add(buttons);
            Text = "选择设备";
            ClientSize = new Size(400, 180);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public DeviceInfo GetSelectedDevice()
        {
            // Null when nothing is selected, which is the case when the list is empty.
            return lbxDev.SelectedIndex < 0 ? null : _devList[lbxDev.SelectedIndex];
        }
    }
}
