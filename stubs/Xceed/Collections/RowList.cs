// Stands in for the Xceed Grid control's RowList (a small replacement written from 007's calls): a
// grid's header or footer rows.
using System;
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class RowList : Xceed.Utils.Collections.ListBase, IEnumerable<Row>, IRowContainer, IList
    {
        private readonly DetailGrid m_group;
        private readonly List<Row> m_list = new List<Row>();

        internal RowList(DetailGrid oGroup)
        {
            m_group = oGroup;
        }

        public override int Count { get { return m_list.Count; } }

        public Row this[int index] { get { return m_list[index]; } }

        public int IndexOf(Row row)
        {
            return m_list.IndexOf(row);
        }

        public bool Contains(Row row)
        {
            return m_list.Contains(row);
        }

        public void Add(Row row)
        {
            Insert(m_list.Count, row);
        }

        public void Insert(int index, Row row)
        {
            InsertWithMap(index, row, null);
            m_group.OnRowsChanged();
        }

        internal void InsertWithMap(int index, Row row, Dictionary<Column, Column> oMap)
        {
            if (row.m_list != null) row.m_list.RemoveRow(row);
            m_list.Insert(index, row);
            row.Attach(m_group, this, oMap);
        }

        public void Remove(Row row)
        {
            if (!m_list.Remove(row)) return;
            row.Detach();
            m_group.OnRowsChanged();
        }

        void IRowContainer.RemoveRow(Row row)
        {
            Remove(row);
        }

        public void Clear()
        {
            foreach (Row oRow in m_list.ToArray())
            {
                m_list.Remove(oRow);
                oRow.Detach();
            }
            m_group.OnRowsChanged();
        }

        #region IList (read through it; the grid changes the list)

        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return true; } }
        object IList.this[int index] { get { return m_list[index]; } set { throw new NotSupportedException(); } }
        int IList.Add(object value) { throw new NotSupportedException(); }
        bool IList.Contains(object value) { return ((IList)m_list).Contains(value); }
        int IList.IndexOf(object value) { return ((IList)m_list).IndexOf(value); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return m_list; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)m_list).CopyTo(array, index); }

        #endregion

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
