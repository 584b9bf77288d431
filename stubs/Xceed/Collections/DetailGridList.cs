// Stands in for the Xceed Grid control's DetailGridList (a small replacement written from 007's
// calls): a grid's detail grid templates, or the detail grids a data row holds.
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;

namespace Xceed.Grid.Collections
{
    public class DetailGridList : IEnumerable<DetailGrid>
    {
        private readonly DetailGrid m_templatesOf;
        private readonly List<DetailGrid> m_list = new List<DetailGrid>();

        /// <summary>The detail grids of a data row.</summary>
        internal DetailGridList()
        {
        }

        /// <summary>The detail grid templates of a grid.</summary>
        internal DetailGridList(DetailGrid oGroup)
        {
            m_templatesOf = oGroup;
        }

        public int Count { get { return m_list.Count; } }

        public DetailGrid this[int index] { get { return m_list[index]; } }

        public void Add(DetailGrid detailGrid)
        {
            m_list.Add(detailGrid);
            if (m_templatesOf != null) detailGrid.m_templateOf = m_templatesOf;
        }

        public void Clear()
        {
            m_list.Clear();
        }

        internal void AddInternal(DetailGrid detailGrid)
        {
            m_list.Add(detailGrid);
        }

        public IEnumerator<DetailGrid> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
