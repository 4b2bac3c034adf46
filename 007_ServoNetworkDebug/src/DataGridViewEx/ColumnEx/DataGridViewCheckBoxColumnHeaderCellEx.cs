/*
 * Draws a check box in a column header in place of the header text and lets a left click on that
 * box toggle it between checked and unchecked. Each toggle is reported to the owning
 * DataGridViewEx through OnCheckAllCheckedChange, and then the header is repainted. The grid has
 * to call OnCheckBoxMouseClick on a header click. Painting reads CheckedAllState, and the click
 * handler writes it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ServoNetworkDebug.DataGridViewEx.CommonEx;

namespace ServoNetworkDebug.DataGridViewEx.ColumnEx
{
    /// <summary>
    /// 带"全选"复选框的列头
    /// </summary>
    public class DataGridViewCheckBoxColumnHeaderCellEx : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// The same size is used for drawing the box and for hit testing, so the clickable area
        /// matches the drawn box.
        /// </summary>
        private static readonly Size CheckBoxSize = new Size(13, 13);

        /// <summary>
        /// The click only ever sets Checked or Unchecked. An Indeterminate value can only be
        /// assigned from outside, and it is drawn as a mixed box.
        /// </summary>
        public CheckState CheckedAllState { get; set; }

        public override object Clone()
        {
            // The base clone does not carry this custom property, so it is copied by hand. Without
            // this, copies made by the grid would lose the state.
            var cell = (DataGridViewCheckBoxColumnHeaderCellEx)base.Clone();
            cell.CheckedAllState = CheckedAllState;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // ContentForeground is masked out, so the background and borders are drawn but the
            // header text is not. The check box then takes the text's place.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            Rectangle absRectangle;
            Rectangle box = RectangleCommon.GetSmallRectOfRectangle(cellBounds, CheckBoxSize, out absRectangle);
            CheckBoxState state = CheckedAllState == CheckState.Checked ? CheckBoxState.CheckedNormal
                : CheckedAllState == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal;
            CheckBoxRenderer.DrawCheckBox(graphics, box.Location, state);
        }

        /// <summary>
        /// 点击列头复选框：切换全选状态并同步各行（由DataGridViewEx.OnColumnHeaderMouseClick调用）
        /// </summary>
        internal void OnCheckBoxMouseClick(DataGridViewCellMouseEventArgs e)
        {
            DataGridViewEx dataGridViewEx = DataGridView as DataGridViewEx;
            Rectangle box;
            // The hit rectangle is built from a header-sized rectangle at the origin, because
            // e.Location is relative to the cell. Clicks outside it, and any clicks other than
            // left clicks, fall through to the return.
            RectangleCommon.GetSmallRectOfRectangle(new Rectangle(0, 0, OwningColumn.Width, dataGridViewEx.ColumnHeadersHeight), CheckBoxSize, out box);
            if (e.Button != MouseButtons.Left || !box.Contains(e.Location))
            {
                return;
            }
            // Anything other than Checked becomes Checked, so an indeterminate box turns fully
            // checked on the first click.
            CheckedAllState = CheckedAllState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            dataGridViewEx.OnCheckAllCheckedChange(ColumnIndex, CheckedAllState == CheckState.Checked);
            dataGridViewEx.InvalidateCell(this);
        }
    }
}
