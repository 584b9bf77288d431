// Stands in for the Xceed Grid control's ColumnList (a small replacement written from 007's calls):
// a grid's columns, in the order they were added (Index), with their display order (VisibleIndex).
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class ColumnList : Xceed.Utils.Collections.ListBase, IEnumerable<Column>
    {
        private readonly DetailGrid m_group;
        private readonly List<Column> m_list = new List<Column>();
        private readonly List<Column> m_order = new List<Column>();

        internal ColumnList(DetailGrid oGroup)
        {
            m_group = oGroup;
        }

        public override int Count { get { return m_list.Count; } }

        public Column this[int index] { get { return m_list[index]; } }

        /// <summary>The column with this field name, or null.</summary>
        public Column this[string fieldName]
        {
            get
            {
                foreach (Column oColumn in m_list)
                {
                    if (oColumn.FieldName == fieldName) return oColumn;
                }
                return null;
            }
        }

        public int IndexOf(Column column)
        {
            return m_list.IndexOf(column);
        }

        /// <summary>The index of the column with this field name, or -1.</summary>
        public int IndexOf(string fieldName)
        {
            return m_list.FindIndex(c => c.FieldName == fieldName);
        }

        public bool Contains(Column column)
        {
            return m_list.Contains(column);
        }

        public int Add(Column column)
        {
            Insert(m_list.Count, column);
            return m_list.IndexOf(column);
        }

        public void Insert(int index, Column column)
        {
            AddInternal(index, column);
            m_group.OnColumnsChanged();
        }

        internal void AddInternal(int index, Column column)
        {
            column.m_group = m_group;
            m_list.Insert(index, column);
            int iOrder = column.m_visibleIndex >= 0 && column.m_visibleIndex <= m_order.Count ? column.m_visibleIndex : m_order.Count;
            m_order.Insert(iOrder, column);
        }

        public void Remove(Column column)
        {
            if (!m_list.Remove(column)) return;
            m_order.Remove(column);
            column.m_visibleIndex = -1;
            m_group.SortedColumns.Remove(column);
            column.m_group = null;
            m_group.OnColumnsChanged();
        }

        public void RemoveAt(int index)
        {
            Remove(m_list[index]);
        }

        public void Clear()
        {
            foreach (Column oColumn in m_list.ToArray())
            {
                m_list.Remove(oColumn);
                m_order.Remove(oColumn);
                m_group.SortedColumns.Remove(oColumn);
                oColumn.m_group = null;
            }
            m_group.OnColumnsChanged();
        }

        public Column GetColumnAtVisibleIndex(int visibleIndex)
        {
            if (visibleIndex < 0 || visibleIndex >= m_order.Count) return null;
            return m_order[visibleIndex];
        }

        internal int VisibleIndexOf(Column column)
        {
            return m_order.IndexOf(column);
        }

        /// <summary>Moves a column in the display order; the columns between shift by one.</summary>
        internal bool MoveToVisibleIndex(Column column, int visibleIndex)
        {
            int iOld = m_order.IndexOf(column);
            if (iOld < 0) return false;
            if (visibleIndex < 0) visibleIndex = 0;
            if (visibleIndex >= m_order.Count) visibleIndex = m_order.Count - 1;
            if (iOld == visibleIndex) return false;
            m_order.RemoveAt(iOld);
            m_order.Insert(visibleIndex, column);
            int iFrom = System.Math.Min(iOld, visibleIndex), iTo = System.Math.Max(iOld, visibleIndex);
            for (int i = iFrom; i <= iTo; i++) m_order[i].RaiseVisibleIndexChanged();
            return true;
        }

        /// <summary>The columns in display order.</summary>
        internal List<Column> DisplayOrder { get { return m_order; } }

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
