/*
 * Extends DataGridView so that checkbox columns with the extended header cell act as select-all
 * controls. Header clicks go to that header cell. OnCheckAllCheckedChange pushes one value down to
 * every editable row, and OnCheckBoxCellCheckedChange, called after a single cell toggles,
 * rebuilds the header's Checked, Unchecked or Indeterminate state from all rows.
 */
namespace ServoNetworkDebug.DataGridViewEx
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ServoNetworkDebug.DataGridViewEx.ColumnEx;

    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
        }

        // Mono hands a header click only to this method, never to the header cell's OnMouseClick.
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Columns without the extended header cell give null here and go straight to the base
            // handler.
            DataGridViewCheckBoxColumnHeaderCellEx headerCell = Columns[e.ColumnIndex].HeaderCell as DataGridViewCheckBoxColumnHeaderCellEx;
            if (headerCell != null)
            {
                headerCell.OnCheckBoxMouseClick(e);
            }
            base.OnColumnHeaderMouseClick(e);
        }

        internal void OnCheckAllCheckedChange(int columnIndex, bool isCheckedAll)
        {
            foreach (DataGridViewRow dataGridViewRow in Rows)
            {
                // Ends any open edit, so a checkbox that is being edited is committed before its
                // row is compared and overwritten.
                EndEdit();
                DataGridViewCheckBoxCellEx dataGridViewCheckBoxCellEx =
                    dataGridViewRow.Cells[columnIndex] as DataGridViewCheckBoxCellEx;
                // A row is written only when its shown value differs and it is not read-only, so
                // read-only rows keep their value.
                if (Convert.ToBoolean(dataGridViewCheckBoxCellEx.EditedFormattedValue) != isCheckedAll &&
                    !dataGridViewCheckBoxCellEx.ReadOnly)
                {
                    dataGridViewCheckBoxCellEx.Value = isCheckedAll;
                }
            }
        }

        internal void OnCheckBoxCellCheckedChange(int columnIndex, int rowIndex, bool value)
        {
            bool anyChecked = false;
            bool anyUnchecked = false;
            foreach (DataGridViewRow row in base.Rows)
            {
                DataGridViewCheckBoxCellEx item = row.Cells[columnIndex] as DataGridViewCheckBoxCellEx;
                // A cell that is not the extended type stops the scan and leaves the header
                // unchanged.
                if (item == null)
                {
                    return;
                }
                // Both true gives Indeterminate.
                anyChecked = anyChecked | item.Checked;
                anyUnchecked = anyUnchecked | !item.Checked;
            }
            DataGridViewCheckBoxColumnHeaderCellEx headerCell =
                this.Columns[columnIndex].HeaderCell as DataGridViewCheckBoxColumnHeaderCellEx;
            if (headerCell == null)
            {
                return;
            }
            CheckState checkedAllState = headerCell.CheckedAllState;
            if (anyChecked)
            {
                // E.g. rows checked, checked, unchecked give Indeterminate; all checked gives
                // Checked; an empty grid leaves both flags false and gives Unchecked.
                headerCell.CheckedAllState = (!anyUnchecked ? CheckState.Checked :CheckState.Indeterminate);
            }
            else
            {
                headerCell.CheckedAllState = CheckState.Unchecked;
            }
            // Repaints the column only when the header state actually changed.
            if (checkedAllState != headerCell.CheckedAllState)
            {
                base.InvalidateColumn(columnIndex);
            }
        }
    }
}
