/*
 * A row selector that the grid can clone for each row and that paints no border of its own.
 */
namespace com.welteno.gallero
{
    using Xceed.Grid;

    public class RowSelect : RowSelector
    {
        public RowSelect()
        {
        }

        protected RowSelect(RowSelect template, Row parentRow) : base(template, parentRow)
        {
        }

        /// <summary>
        /// Clones this selector for a row through the template constructor.
        /// </summary>
        protected override RowSelector CreateInstance(Row oParentRow)
        {
            return new RowSelect(this, oParentRow);
        }

        protected override void PaintBackground(GridPaintEventArgs e)
        {
            base.PaintBackground(e);
        }

        /// <summary>
        /// Left empty, so no selector borders are drawn.
        /// </summary>
        protected override void PaintBorders(GridPaintEventArgs e)
        {
        }

        protected override void OnPaint(GridPaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
