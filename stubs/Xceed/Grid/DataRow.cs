// Stands in for the Xceed Grid control's DataRow (a small replacement written from 007's calls): a
// row of data. A grid makes its data rows from its DataRowTemplate; a data row gets a copy of each
// of its grid's detail grid templates.
using System.Drawing;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public class DataRow : CellRow
    {
        private readonly DetailGridList m_details = new DetailGridList();

        public DataRow()
        {
        }

        protected DataRow(DataRow template) : base(template)
        {
            BackgroundImageStyle = template.BackgroundImageStyle;
        }

        protected internal override Row CreateInstance()
        {
            return new DataRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new DataCell(parentColumn);
        }

        public DetailGridList DetailGrids { get { return m_details; } }

        public ImageStyle BackgroundImageStyle { get; set; }

        protected internal override void PaintBackground(GridPaintEventArgs e)
        {
            using (SolidBrush oBrush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(oBrush, e.ClientRectangle);
            if (BackgroundImage != null) PaintImage(e.Graphics, BackgroundImage, e.ClientRectangle, BackgroundImageStyle);
        }
    }
}
