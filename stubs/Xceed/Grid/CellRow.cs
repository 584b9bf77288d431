// Stands in for the Xceed Grid control's CellRow (a small replacement written from 007's calls): a
// row holding one cell per column of its grid.
using System.Collections.Generic;
using System.Drawing;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public abstract class CellRow : Row
    {
        private readonly CellList m_cells = new CellList();

        protected CellRow()
        {
        }

        protected CellRow(RowSelector rowSelector) : base(rowSelector)
        {
        }

        protected CellRow(CellRow template) : base(template)
        {
            foreach (Cell oCell in template.m_cells)
            {
                Cell oCopy = oCell.CreateInstance();
                oCopy.m_row = this;
                m_cells.AddInternal(oCopy);
            }
        }

        /// <summary>Makes this row's cell for a column.</summary>
        protected internal abstract Cell CreateCell(Column parentColumn);

        public CellList Cells { get { return m_cells; } }

        public bool IsBeingEdited
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null && oGrid.EditedCell != null && oGrid.EditedCell.ParentRow == this;
            }
        }

        /// <summary>Ends the edit of any cell of the row, keeping the value typed.</summary>
        public virtual void EndEdit()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null && oGrid.EditedCell != null && oGrid.EditedCell.ParentRow == this)
                oGrid.EditedCell.LeaveEdit(true);
        }

        public override int GetFittedHeight(AutoHeightMode mode)
        {
            int iHeight = Font.Height + 5;
            foreach (Cell oCell in m_cells)
            {
                if (oCell.Visible && oCell.Font.Height + 5 > iHeight) iHeight = oCell.Font.Height + 5;
            }
            return iHeight;
        }

        internal override void Attach(DetailGrid oGroup, IRowContainer oList, Dictionary<Column, Column> oMap)
        {
            base.Attach(oGroup, oList, oMap);
            SyncCells(oMap);
        }

        /// <summary>
        /// Gives the row exactly one cell per column of its grid, in column order: cells copied from
        /// a template keep their place (moved to the copied column when a map is given), missing
        /// ones come from CreateCell.
        /// </summary>
        internal void SyncCells(Dictionary<Column, Column> oMap)
        {
            if (m_group == null) return;
            List<Cell> oOld = new List<Cell>(m_cells);
            if (oMap != null)
            {
                foreach (Cell oCell in oOld)
                {
                    Column oNew;
                    if (oCell.m_column != null && oMap.TryGetValue(oCell.m_column, out oNew)) oCell.m_column = oNew;
                }
            }
            List<Cell> oNewList = new List<Cell>();
            foreach (Column oColumn in m_group.Columns)
            {
                Cell oFound = null;
                foreach (Cell oCell in oOld)
                {
                    if (oCell.m_column == oColumn) { oFound = oCell; break; }
                }
                if (oFound == null)
                {
                    oFound = CreateCell(oColumn);
                    oFound.m_column = oColumn;
                }
                oFound.m_row = this;
                oNewList.Add(oFound);
            }
            m_cells.SetAll(oNewList);
        }

        internal void OnCellValueChanged(Cell oCell)
        {
            if (m_group != null) m_group.OnCellValueChanged(oCell);
        }
    }
}
