// Stands in for the Xceed Grid control's SelectedRowList (a small replacement written from 007's
// calls): the rows selected in a grid; a change raises the grid's SelectedRowsChanged.
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class SelectedRowList : IEnumerable<Row>
    {
        private readonly GridControl m_grid;
        private readonly List<Row> m_list = new List<Row>();

        internal SelectedRowList(GridControl oGrid)
        {
            m_grid = oGrid;
        }

        public int Count { get { return m_list.Count; } }

        public Row this[int index] { get { return m_list[index]; } }

        public bool Contains(Row row)
        {
            return m_list.Contains(row);
        }

        /// <summary>Selects a row, unless it can not be selected.</summary>
        public void Add(Row row)
        {
            if (row == null || !row.CanBeSelected || m_list.Contains(row)) return;
            m_list.Add(row);
            m_grid.OnSelectionChanged();
        }

        public void Remove(Row row)
        {
            if (m_list.Remove(row)) m_grid.OnSelectionChanged();
        }

        public void Clear()
        {
            if (m_list.Count == 0) return;
            m_list.Clear();
            m_grid.OnSelectionChanged();
        }

        internal void SetOnly(Row row)
        {
            if (m_list.Count == 1 && m_list[0] == row) return;
            m_list.Clear();
            if (row != null && row.CanBeSelected) m_list.Add(row);
            m_grid.OnSelectionChanged();
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
