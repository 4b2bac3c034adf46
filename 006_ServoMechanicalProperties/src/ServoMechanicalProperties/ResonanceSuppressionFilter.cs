/*
 * A control for one notch filter. InitForm binds it to a drive and four parameter names (enable,
 * frequency, bandwidth, depth) and disables it unless all of them exist. When the port is open, it
 * sets each input's range and loads the current values. The write button sends all four back,
 * passes them to UpdateMultParams and calls Notify. _values[i] always pairs with _params[i + 1].
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{
    /// <summary>
    /// 共振抑制滤波器：读写一个陷波器的使能、频率、带宽和深度
    /// </summary>
    public class ResonanceSuppressionFilter : UserControl
    {
        private byte _slaveAdd;
        private readonly List<string> _params = new List<string>();
        private readonly GroupBox _group = new GroupBox { Dock = DockStyle.Fill };
        private readonly CheckBox _chkEnable = new CheckBox { Text = Lang.Tr("使能"), AutoSize = true };
        private readonly List<NumericUpDown> _values = new List<NumericUpDown>();
        private readonly Button _btnWrite = new Button { Text = Lang.Tr("写入") };

        public ResonanceSuppressionFilter()
        {
            // Row 0 holds the enable box, rows 1–3 the three values and row 4 the button.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
            panel.Controls.Add(_chkEnable, 1, 0);
            string[] names = { Lang.Tr("频率(Hz)："), Lang.Tr("带宽："), Lang.Tr("深度：") };
            for (int i = 0; i < names.Length; i++)
            {
                panel.Controls.Add(new Label { Text = names[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i + 1);
                // Starts at 0..65535 until InitForm sets the parameter limits.
                _values.Add(new NumericUpDown { Maximum = 65535 });
                panel.Controls.Add(_values[i], 1, i + 1);
            }
            panel.Controls.Add(_btnWrite, 1, 4);
            _btnWrite.Click += btnWrite_Click;
            _group.Controls.Add(panel);
            Controls.Add(_group);
        }

        public void InitForm(byte slaveAdd, string enableParam, string freqParam, string bandwidthParam, string depthParam, string title)
        {
            _slaveAdd = slaveAdd;
            _group.Text = title;
            _params.AddRange(new[] { enableParam, freqParam, bandwidthParam, depthParam });
            // All four names must exist; otherwise the group is disabled and nothing is read.
            bool exist = _params.TrueForAll(o => InteractiveInterface.IsExistParam(o));
            _group.Enabled = exist;
            // When offline, the control is enabled but keeps the default ranges and zero values.
            if (!exist || !InteractiveInterface.IsSerialPortOpen()) return;
            for (int i = 0; i < _values.Count; i++)
            {
                RealParaItem item = InteractiveInterface.GetParamInfo(_params[i + 1]);
                // If Minimum goes above the current Maximum, NumericUpDown raises Maximum to
                // match, and the next line then sets the real limit.
                _values[i].Minimum = item.Min;
                _values[i].Maximum = item.Max;
            }
            // The reply is read by position, so vals[0] is the enable value and vals[i + 1]
            // matches _values[i].
            List<ServoParaVal> vals = InteractiveInterface.ReadMultParam(_slaveAdd, _params.ConvertAll(o => new ServoParaVal(o, 0)));
            // Only exactly 1 checks the box; any other value leaves it unchecked.
            _chkEnable.Checked = vals[0].Value == 1;
            for (int i = 0; i < _values.Count; i++)
            {
                // SetUIControl clamps the value into the range set above.
                _values[i].SetUIControl(vals[i + 1].Value);
            }
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            // When offline, a message is shown and nothing is written.
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            // Enable goes out as 1 or 0, followed by the three values in frequency, bandwidth,
            // depth order.
            List<ServoParaVal> mbuf = new List<ServoParaVal> { new ServoParaVal(_params[0], _chkEnable.Checked ? 1 : 0) };
            for (int i = 0; i < _values.Count; i++)
            {
                mbuf.Add(new ServoParaVal(_params[i + 1], (int)_values[i].Value));
            }
            InteractiveInterface.WriteMultParam(_slaveAdd, mbuf);
            InteractiveInterface.UpdateMultParams(_slaveAdd, mbuf);
            InteractiveInterface.Notify();
            Util.ShowInfoMsg(Lang.Tr("参数写入成功！"));
        }
    }
}
