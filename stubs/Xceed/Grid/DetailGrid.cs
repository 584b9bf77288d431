// Stands in for the Xceed Grid control's DetailGrid (a small replacement written from 007's calls):
// a grid of columns and rows. A GridControl keeps its own rows in one (its master grid); a data
// row holds a copy of each detail grid template of its grid, shown below it unless collapsed.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public class DetailGrid : GroupBase, ISupportInitialize
    {
        internal GridControl m_owner;
        internal DataRow m_parentRow;
        internal DetailGrid m_templateOf;
        private ColumnList m_columns;
        private ReadOnlyDataRowList m_dataRows;
        private RowList m_headerRows, m_footerRows;
        private SortedColumnList m_sortedColumns;
        private DetailGridList m_templates;
        private DataRow m_template;
        private List<DataRow> m_sorted;
        private bool m_collapsed;
        private Row m_topMargin = new MarginRow(), m_bottomMargin = new MarginRow();

        public event EventHandler CollapsedChanged;

        public DetailGrid()
        {
            InitLists();
            DataRowTemplate = new DataRow();
        }

        private void InitLists()
        {
            m_columns = new ColumnList(this);
            m_dataRows = new ReadOnlyDataRowList(this);
            m_headerRows = new RowList(this);
            m_footerRows = new RowList(this);
            m_sortedColumns = new SortedColumnList(this);
            m_templates = new DetailGridList(this);
            m_sorted = null;
            m_topMargin.m_group = this;
            m_bottomMargin.m_group = this;
        }

        /// <summary>The GridControl that shows this grid, if any yet.</summary>
        internal GridControl OwnerControl
        {
            get
            {
                if (m_owner != null) return m_owner;
                if (m_parentRow != null && m_parentRow.ParentGrid != null) return m_parentRow.ParentGrid.OwnerControl;
                if (m_templateOf != null) return m_templateOf.OwnerControl;
                return null;
            }
        }

        public override DetailGrid ParentGrid { get { return m_parentRow == null ? null : m_parentRow.ParentGrid; } }

        internal override GridElement AmbientParent { get { return null; } }

        public DataRow ParentDataRow { get { return m_parentRow; } }

        public ColumnList Columns { get { return m_columns; } }

        public ReadOnlyDataRowList DataRows { get { return m_dataRows; } }

        public RowList HeaderRows { get { return m_headerRows; } }

        public RowList FooterRows { get { return m_footerRows; } }

        public SortedColumnList SortedColumns { get { return m_sortedColumns; } }

        public DetailGridList DetailGridTemplates { get { return m_templates; } }

        public DataRow DataRowTemplate
        {
            get { return m_template; }
            set
            {
                m_template = value;
                if (value != null) value.Attach(this, null, null);
            }
        }

        /// <summary>The empty row shown above the detail grid.</summary>
        public Row TopMargin { get { return m_topMargin; } }

        /// <summary>The empty row shown below the detail grid.</summary>
        public Row BottomMargin { get { return m_bottomMargin; } }

        public bool ShowTreeLines { get; set; }

        public override bool Collapsed
        {
            get { return m_collapsed; }
            set
            {
                if (m_collapsed == value) return;
                m_collapsed = value;
                EventHandler oHandler = CollapsedChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
                OnLayoutChanged();
            }
        }

        public void BeginInit()
        {
            GridControl oGrid = OwnerControl;
            if (oGrid != null) oGrid.BeginInit();
        }

        public void EndInit()
        {
            GridControl oGrid = OwnerControl;
            if (oGrid != null) oGrid.EndInit();
        }

        /// <summary>The data rows in display order (by the sorted columns); recursive adds each row's detail rows after it.</summary>
        public override ReadOnlyDataRowList GetSortedDataRows(bool recursive)
        {
            List<DataRow> oRows = new List<DataRow>();
            foreach (DataRow oRow in SortedRows())
            {
                oRows.Add(oRow);
                if (!recursive) continue;
                foreach (DetailGrid oDetail in oRow.DetailGrids) oRows.AddRange(oDetail.GetSortedDataRows(true).Items);
            }
            return new ReadOnlyDataRowList(oRows);
        }

        /// <summary>The data rows sorted by the sorted columns' comparers (ties keep their order); kept until a change.</summary>
        internal List<DataRow> SortedRows()
        {
            if (m_sorted != null) return m_sorted;
            List<DataRow> oRows = new List<DataRow>(m_dataRows.Items);
            if (m_sortedColumns.Count > 0)
            {
                Column[] oColumns = new List<Column>(m_sortedColumns).ToArray();
                Dictionary<DataRow, int> oPos = new Dictionary<DataRow, int>();
                for (int i = 0; i < oRows.Count; i++) oPos[oRows[i]] = i;
                oRows.Sort(delegate (DataRow a, DataRow b)
                {
                    foreach (Column oColumn in oColumns)
                    {
                        int iIndex = m_columns.IndexOf(oColumn);
                        if (iIndex < 0) continue;
                        object x = iIndex < a.Cells.Count ? a.Cells[iIndex].Value : null;
                        object y = iIndex < b.Cells.Count ? b.Cells[iIndex].Value : null;
                        int c = oColumn.DataComparer != null ? oColumn.DataComparer.Compare(x, y) : CompareValues(x, y);
                        if (c != 0) return oColumn.SortDirection == SortDirection.Descending ? -c : c;
                    }
                    return oPos[a].CompareTo(oPos[b]);
                });
            }
            m_sorted = oRows;
            return m_sorted;
        }

        private static int CompareValues(object x, object y)
        {
            bool bNullX = x == null || x is DBNull, bNullY = y == null || y is DBNull;
            if (bNullX || bNullY) return bNullX == bNullY ? 0 : (bNullX ? -1 : 1);
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Every cell row of this grid: template, headers, footers and data rows.</summary>
        internal IEnumerable<CellRow> AllCellRows()
        {
            if (m_template != null) yield return m_template;
            foreach (Row oRow in m_headerRows) if (oRow is CellRow) yield return (CellRow)oRow;
            foreach (Row oRow in m_footerRows) if (oRow is CellRow) yield return (CellRow)oRow;
            foreach (DataRow oRow in m_dataRows) yield return oRow;
            if (m_owner != null)
            {
                foreach (Row oRow in m_owner.FixedHeaderRows) if (oRow is CellRow) yield return (CellRow)oRow;
                foreach (Row oRow in m_owner.FixedFooterRows) if (oRow is CellRow) yield return (CellRow)oRow;
            }
        }

        internal void OnColumnsChanged()
        {
            foreach (CellRow oRow in new List<CellRow>(AllCellRows())) oRow.SyncCells(null);
            m_sorted = null;
            OnLayoutChanged();
        }

        internal void OnRowsChanged()
        {
            OnLayoutChanged();
        }

        internal void OnDataRowsChanged()
        {
            m_sorted = null;
            OnLayoutChanged();
        }

        internal void OnSortChanged()
        {
            m_sorted = null;
            OnLayoutChanged();
        }

        internal void OnCellValueChanged(Cell oCell)
        {
            if (oCell.ParentRow is DataRow && oCell.ParentColumn != null && m_sortedColumns.IndexOf(oCell.ParentColumn) >= 0)
            {
                m_sorted = null;
                OnLayoutChanged();
            }
        }

        /// <summary>Gives a new data row a copy of each detail grid template it does not have yet.</summary>
        internal void CreateDetailGrids(DataRow oRow)
        {
            for (int i = oRow.DetailGrids.Count; i < m_templates.Count; i++)
                oRow.DetailGrids.AddInternal(m_templates[i].CloneFor(oRow));
        }

        /// <summary>A copy of this template for a data row: same type and settings, its own columns and rows.</summary>
        internal DetailGrid CloneFor(DataRow oParentRow)
        {
            DetailGrid oCopy = (DetailGrid)MemberwiseClone();
            oCopy.m_owner = null;
            oCopy.m_templateOf = null;
            oCopy.m_parentRow = oParentRow;
            oCopy.m_topMargin = m_topMargin.CreateCopy();
            oCopy.m_bottomMargin = m_bottomMargin.CreateCopy();
            oCopy.InitLists();
            Dictionary<Column, Column> oMap = new Dictionary<Column, Column>();
            foreach (Column oColumn in m_columns)
            {
                Column oNew = oColumn.CloneForGroup();
                oNew.m_visibleIndex = -1;
                oMap[oColumn] = oNew;
                oCopy.m_columns.AddInternal(oCopy.m_columns.Count, oNew);
            }
            oCopy.m_columns.DisplayOrder.Clear();
            foreach (Column oColumn in m_columns.DisplayOrder) oCopy.m_columns.DisplayOrder.Add(oMap[oColumn]);
            foreach (Column oColumn in m_sortedColumns) oCopy.m_sortedColumns.AddInternal(oMap[oColumn]);
            DataRow oTemplate = (DataRow)m_template.CreateCopy();
            oCopy.m_template = oTemplate;
            oTemplate.Attach(oCopy, null, oMap);
            foreach (Row oRow in m_headerRows) oCopy.m_headerRows.InsertWithMap(oCopy.m_headerRows.Count, oRow.CreateCopy(), oMap);
            foreach (Row oRow in m_footerRows) oCopy.m_footerRows.InsertWithMap(oCopy.m_footerRows.Count, oRow.CreateCopy(), oMap);
            foreach (DetailGrid oDetail in m_templates) oCopy.m_templates.Add(oDetail);
            return oCopy;
        }
    }
}
