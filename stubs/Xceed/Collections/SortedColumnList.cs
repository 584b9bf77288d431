// Stands in for the Xceed Grid control's SortedColumnList (a small replacement written from 007's
// calls): the columns a grid sorts its data rows by, first one first, each in its SortDirection.
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class SortedColumnList : IEnumerable<Column>
    {
        private readonly DetailGrid m_group;
        private readonly List<Column> m_list = new List<Column>();

        internal SortedColumnList(DetailGrid oGroup)
        {
            m_group = oGroup;
        }

        public int Count { get { return m_list.Count; } }

        public Column this[int index] { get { return m_list[index]; } }

        public int IndexOf(Column column)
        {
            return m_list.IndexOf(column);
        }

        /// <summary>Sorts by one more column, named by its field name, ascending or descending.</summary>
        public void Add(string fieldName, bool ascending)
        {
            Column column = m_group.Columns[fieldName];
            column.SetSortDirectionQuietly(ascending ? SortDirection.Ascending : SortDirection.Descending);
            if (!m_list.Contains(column)) m_list.Add(column);
            m_group.OnSortChanged();
        }

        /// <summary>Sorts by one more column; an unsorted column sorts ascending.</summary>
        public void Add(Column column)
        {
            if (m_list.Contains(column)) return;
            m_list.Add(column);
            if (column.SortDirection == SortDirection.None) column.SetSortDirectionQuietly(SortDirection.Ascending);
            m_group.OnSortChanged();
        }

        /// <summary>Sorts by one more column, ascending or descending.</summary>
        public void Add(Column column, bool ascending)
        {
            column.SetSortDirectionQuietly(ascending ? SortDirection.Ascending : SortDirection.Descending);
            if (!m_list.Contains(column)) m_list.Add(column);
            m_group.OnSortChanged();
        }

        public void Clear()
        {
            Column[] oColumns = m_list.ToArray();
            m_list.Clear();
            foreach (Column oColumn in oColumns) oColumn.SetSortDirectionQuietly(SortDirection.None);
            m_group.OnSortChanged();
        }

        internal void Remove(Column column)
        {
            if (m_list.Remove(column))
            {
                column.SetSortDirectionQuietly(SortDirection.None);
                m_group.OnSortChanged();
            }
        }

        internal void AddInternal(Column column)
        {
            m_list.Add(column);
        }

        /// <summary>A column's SortDirection was set: None leaves the sort, another joins it.</summary>
        internal void OnDirectionChanged(Column column)
        {
            if (column.SortDirection == SortDirection.None) m_list.Remove(column);
            else if (!m_list.Contains(column)) m_list.Add(column);
            m_group.OnSortChanged();
        }

        public IEnumerator<Column> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
