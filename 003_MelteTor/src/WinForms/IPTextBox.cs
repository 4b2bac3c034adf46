/*
 * A four-box IPv4 address editor as a user control, one octet per box, all sharing the same key
 * handlers. Key presses move focus between boxes on '.', arrow keys, backspace, or when a box
 * reaches three digits. After each key release, every box is cleared if non-numeric or clamped to
 * 0–255. The Text property joins the boxes with dots and splits a dotted string back into them,
 * and Paint draws the dot marks between boxes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MelteTor.WinForms
{
    public partial class IPTextBox : UserControl
    {
        public IPTextBox()
        {
            InitializeComponent();
        }

        public string Text
        {
            get
            {
                string ip1 = txtIP1.Text.Trim(),
                        ip2 = txtIP2.Text.Trim(),
                        ip3 = txtIP3.Text.Trim(),
                        ip4 = txtIP4.Text.Trim();

                if (string.IsNullOrEmpty(ip1)) ip1 = "0";
                if (string.IsNullOrEmpty(ip2)) ip2 = "0";
                if (string.IsNullOrEmpty(ip3)) ip3 = "0";
                if (string.IsNullOrEmpty(ip4)) ip4 = "0";

                return ip1 + "." + ip2 + "." + ip3 + "." + ip4;
            }
            set
            {
                // Null or empty becomes "...", which splits into four empty strings and clears
                // every box. Any value must contain at least three dots or the indexing below
                // throws; parts after the fourth are ignored.
                if (string.IsNullOrEmpty(value)) value = "...";
                string[] IPs = value.Split(new char[] { '.' });
                txtIP1.Text = IPs[0];
                txtIP2.Text = IPs[1];
                txtIP3.Text = IPs[2];
                txtIP4.Text = IPs[3];
            }
        }

        /// <summary>
        /// The last box returns itself, so moving forward from it leaves focus in place;
        /// PrevTextBox does the same for the first box.
        /// </summary>
        private TextBox NextTextBox(TextBox txt)
        {
            if (txt == txtIP1)
                return txtIP2;
            else if (txt == txtIP2)
                return txtIP3;
            else if (txt == txtIP3)
                return txtIP4;
            else
                return txt;
        }
        private TextBox PrevTextBox(TextBox txt)
        {
            if (txt == txtIP2)
                return txtIP1;
            else if (txt == txtIP3)
                return txtIP2;
            else if (txt == txtIP4)
                return txtIP3;
            else
                return txt;
        }
        /// <summary>
        /// Spaces are removed first, and anything that is not an integer, including an empty box,
        /// is cleared. Out-of-range values are clamped with the caret moved to the end, so "300"
        /// becomes "255" and "-5" becomes "0". In-range text such as "007" is left as typed.
        /// </summary>
        private void FixValue(TextBox txt)
        {
            string s = txt.Text.Replace(" ", "");
            int n;
            if (!int.TryParse(s, out n))
            {
                txt.Text = "";
                return;
            }
            if (n < 0)
            {
                n = 0;
                txt.Text = n.ToString();
                txt.SelectionStart = txt.Text.Length;
                return;
            }
            if (n > 255)
            {
                n = 255;
                txt.Text = n.ToString();
                txt.SelectionStart = txt.Text.Length;
                return;
            }
        }
        private void IPTextBox_Paint(object sender, PaintEventArgs e)
        {
            // Draws through CreateGraphics rather than e.Graphics and disposes it here. For txtIP1
            // (right edge 20, bottom 15) the black mark runs from (22,11) to (23,11); only three
            // boxes get a mark.
            Graphics g = this.CreateGraphics();
            Pen pen = new Pen(Color.Black, 1);
            g.DrawLine(pen, txtIP1.Right + 2, txtIP1.Bottom - 4, txtIP1.Right + 3, txtIP1.Bottom - 4);
            g.DrawLine(pen, txtIP2.Right + 2, txtIP2.Bottom - 4, txtIP2.Right + 3, txtIP2.Bottom - 4);
            g.DrawLine(pen, txtIP3.Right + 2, txtIP3.Bottom - 4, txtIP3.Right + 3, txtIP3.Bottom - 4);

            pen.Color = Color.White;
            g.DrawLine(pen, txtIP1.Right + 2, txtIP1.Bottom - 4, txtIP1.Right + 2, txtIP1.Bottom - 5);
            g.DrawLine(pen, txtIP2.Right + 2, txtIP2.Bottom - 4, txtIP2.Right + 2, txtIP2.Bottom - 5);
            g.DrawLine(pen, txtIP3.Right + 2, txtIP3.Bottom - 4, txtIP3.Right + 2, txtIP3.Bottom - 5);
            pen.Dispose();
            g.Dispose();
        }
        private void txtIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 用小数点移动焦点
            TextBox txtIP = sender as TextBox;
            if (e.KeyChar == '.')
            {
                e.Handled = true;
                // The '.' is always swallowed. Focus advances only when the caret is past the
                // start and the box is not wholly selected, so '.' in an empty box does nothing.
                if (txtIP.SelectionStart > 0 && txtIP.SelectionLength != txtIP.TextLength)
                {
                    TextBox cur = NextTextBox(txtIP);
                    cur.Focus();
                    cur.SelectAll();
                }
            }
        }
        private void txtIP_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txtIP = sender as TextBox;
            if (txtIP.SelectionStart == txtIP.Text.Length && e.KeyCode == Keys.Right)
            {// 光标在末尾时，按右移键，移到下一个框
                TextBox cur = NextTextBox(txtIP);
                cur.Focus();
                cur.SelectionStart = 0;
            }
            else if (txtIP.SelectionStart == 0 && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Back))
            {// 光标在开头时，按左移键或退格键，移到上一个框
                TextBox cur = PrevTextBox(txtIP);
                cur.Focus();
                cur.SelectionStart = cur.Text.Length;
            }
        }
        private void txtIP_KeyUp(object sender, KeyEventArgs e)
        {
            // A numeric-keypad decimal release skips both clamping and auto-advance.
            if (e.KeyCode == Keys.Decimal) return;

            TextBox txtIP = sender as TextBox;
            // All four boxes are re-checked, not just the sender.
            FixValue(txtIP1);
            FixValue(txtIP2);
            FixValue(txtIP3);
            FixValue(txtIP4);
            // 满了自动跳到下一个框，但按退格、左右移键、Tab和小数点不跳
            if (txtIP.Text.Length == 3 && e.KeyCode != Keys.Left && e.KeyCode != Keys.Back && e.KeyCode != Keys.Right && e.KeyCode != Keys.Tab && e.KeyCode != Keys.OemPeriod)
            {
                // Selecting the next box's contents lets further typing overwrite the old octet.
                TextBox cur = NextTextBox(txtIP);
                cur.Focus();
                cur.SelectAll();
            }
        }
    }
}
