// Stands in for the Xceed Grid control's ReadOnlyDataRowList (a small replacement written from
// 007's calls): a grid's data rows (AddNew makes one from the DataRowTemplate), or a snapshot of
// them in sorted order.
using System;
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class ReadOnlyDataRowList : Xceed.Utils.Collections.ListBase, IEnumerable<DataRow>, IRowContainer, IList
    {
        private readonly DetailGrid m_group;
        private readonly List<DataRow> m_list;

        internal ReadOnlyDataRowList(DetailGrid oGroup)
        {
            m_group = oGroup;
            m_list = new List<DataRow>();
        }

        internal ReadOnlyDataRowList(List<DataRow> oSnapshot)
        {
            m_list = oSnapshot;
        }

        public override int Count { get { return m_list.Count; } }

        public DataRow this[int index] { get { return m_list[index]; } }

        public int IndexOf(DataRow row)
        {
            return m_list.IndexOf(row);
        }

        int IRowContainer.IndexOf(Row row)
        {
            return m_list.IndexOf(row as DataRow);
        }

        internal bool Contains(DataRow row)
        {
            return m_list.Contains(row);
        }

        /// <summary>Adds a copy of the grid's DataRowTemplate and returns it.</summary>
        public DataRow AddNew()
        {
            if (m_group == null) throw new InvalidOperationException("The list is read-only.");
            DataRow oRow = (DataRow)m_group.DataRowTemplate.CreateCopy();
            m_list.Add(oRow);
            oRow.Attach(m_group, this, null);
            m_group.CreateDetailGrids(oRow);
            m_group.OnDataRowsChanged();
            return oRow;
        }

        public void Remove(DataRow row)
        {
            if (m_group == null) throw new InvalidOperationException("The list is read-only.");
            if (!m_list.Remove(row)) return;
            row.Detach();
            m_group.OnDataRowsChanged();
        }

        void IRowContainer.RemoveRow(Row row)
        {
            Remove(row as DataRow);
        }

        public void RemoveAt(int index)
        {
            Remove(m_list[index]);
        }

        public void Clear()
        {
            if (m_group == null) throw new InvalidOperationException("The list is read-only.");
            DataRow[] oRows = m_list.ToArray();
            m_list.Clear();
            foreach (DataRow oRow in oRows) oRow.Detach();
            m_group.OnDataRowsChanged();
        }

        internal List<DataRow> Items { get { return m_list; } }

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

        public IEnumerator<DataRow> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
