// Stands in for the Xceed Grid control's CellList (a small replacement written from 007's calls):
// a row's cells, one per column, reached by position or by field name.
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class CellList : IEnumerable<Cell>
    {
        private readonly List<Cell> m_list = new List<Cell>();

        internal CellList()
        {
        }

        public int Count { get { return m_list.Count; } }

        public Cell this[int index] { get { return m_list[index]; } }

        /// <summary>The cell under the column with this field name, or null.</summary>
        public Cell this[string fieldName]
        {
            get
            {
                foreach (Cell oCell in m_list)
                {
                    if (oCell.FieldName == fieldName) return oCell;
                }
                return null;
            }
        }

        public Cell this[Column column]
        {
            get
            {
                foreach (Cell oCell in m_list)
                {
                    if (oCell.ParentColumn == column) return oCell;
                }
                return null;
            }
        }

        public int IndexOf(Cell cell)
        {
            return m_list.IndexOf(cell);
        }

        /// <summary>The index of the cell under the column with this field name, or -1.</summary>
        public int IndexOf(string fieldName)
        {
            return m_list.FindIndex(c => c.FieldName == fieldName);
        }

        internal void AddInternal(Cell cell)
        {
            m_list.Add(cell);
        }

        internal void SetAll(List<Cell> oCells)
        {
            m_list.Clear();
            m_list.AddRange(oCells);
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
