/*
 * Builds a checkbox column whose header is the extended select-all header cell and whose cell
 * template is the extended checkbox cell, so rows added later get cells of that type.
 */
using System.Windows.Forms;

namespace ServoNetworkDebug.DataGridViewEx.ColumnEx
{
    public class DataGridViewCheckBoxColumnEx : DataGridViewCheckBoxColumn
    {
        // Properties
        public DataGridViewCheckBoxColumnHeaderCellEx HeaderCellEx
        {
            get
            {
                return this.HeaderCell as DataGridViewCheckBoxColumnHeaderCellEx;
            }
        }

        public bool IsCheckedAll
        {
            get
            {
                // Indeterminate counts as not all checked, giving false.
                return (this.HeaderCellEx.CheckedAllState == CheckState.Checked);
            }
        }

        // Constructors
        public DataGridViewCheckBoxColumnEx()
        {
            this.HeaderCell = new DataGridViewCheckBoxColumnHeaderCellEx();
            this.CellTemplate = new DataGridViewCheckBoxCellEx();
        }
    }

}
