using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ServoNetworkDebug.DataGridViewEx.ColumnEx
{
    public class DataGridViewCheckBoxCellEx : DataGridViewCheckBoxCell
    {
        // Properties
        public bool Checked
        {
            // Convert.ToBoolean turns a null Value into false, so a new row reads unchecked.
            get { return Convert.ToBoolean(this.Value); }
            set { this.Value = value; }
        }

        internal DataGridViewCheckBoxColumnEx OwningColumnEx
        {
            get { return this.OwningColumn as DataGridViewCheckBoxColumnEx; }
        }

        internal DataGridViewEx DataGridViewEx
        {
            get { return this.DataGridView as DataGridViewEx; }
        }

        // Methods
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Hit area is fixed in cell-relative pixels, so clicks outside this box, even inside
            // the cell, do not toggle.
            Rectangle checkBoxArea = new Rectangle(5, 3, 15, 14);
            if (!checkBoxArea.Contains(e.Location))
            {
                return;
            }
            // A gray back colour marks a cell as disabled; it is checked on the cell's own style,
            // not the inherited one.
            if (this.DataGridViewEx[e.ColumnIndex, e.RowIndex].Style.BackColor == Color.Gray)
            {
                return;
            }
            // A click on the current cell starts an edit holding the old value; commit it first so
            // it cannot overwrite the toggle later.
            this.DataGridView.EndEdit();
            this.Checked = !this.Checked;
            // Notifies the grid after the toggle so the header checkbox tracks the rows.
            this.DataGridViewEx.OnCheckBoxCellCheckedChange(e.ColumnIndex, e.RowIndex, this.Checked);
            base.OnMouseClick(e);
        }

        // OnMouseClick already toggles; the stock toggle here would undo it on commit.
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
        }
    }
}
