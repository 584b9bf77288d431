// Stands in for the Xceed Grid control's Row (a small replacement written from 007's calls): a
// horizontal band of a grid with its row selector. Rows made from a template are copies made by
// CreateInstance.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
    /// <summary>A list that holds rows of a grid.</summary>
    internal interface IRowContainer
    {
        int IndexOf(Row oRow);
        void RemoveRow(Row oRow);
    }

    public abstract class Row : VisualGridElement
    {
        internal DetailGrid m_group;
        internal IRowContainer m_list;
        private RowSelector m_selector;
        private int m_height = -1;
        private int m_minHeight;
        private int m_maxHeight = -1;
        private bool m_canBeSelected = true;
        private bool? m_canBeCurrent;

        protected Row() : this(new RowSelector())
        {
        }

        protected Row(RowSelector rowSelector)
        {
            m_selector = rowSelector ?? new RowSelector();
            m_selector.m_row = this;
        }

        protected Row(Row template) : base(template)
        {
            m_selector = template.m_selector.CreateInstance(this);
            m_selector.m_row = this;
            m_height = template.m_height;
            m_minHeight = template.m_minHeight;
            m_maxHeight = template.m_maxHeight;
            m_canBeSelected = template.m_canBeSelected;
            m_canBeCurrent = template.m_canBeCurrent;
        }

        /// <summary>Makes a copy of this row (template).</summary>
        protected internal abstract Row CreateInstance();

        internal Row CreateCopy()
        {
            return CreateInstance();
        }

        public RowSelector RowSelector { get { return m_selector; } }

        public override DetailGrid ParentGrid { get { return m_group; } }

        internal override GridElement AmbientParent { get { return m_group; } }

        public int Index
        {
            get
            {
                if (m_list != null) return m_list.IndexOf(this);
                return -1;
            }
        }

        public virtual int Height
        {
            get
            {
                int iHeight = m_height >= 0 ? m_height : GetFittedHeight(AutoHeightMode.AutoGrow);
                if (iHeight < m_minHeight) iHeight = m_minHeight;
                if (m_maxHeight >= 0 && iHeight > m_maxHeight) iHeight = m_maxHeight;
                return iHeight;
            }
            set
            {
                m_height = value;
                OnLayoutChanged();
            }
        }

        public void ResetHeight()
        {
            Height = -1;
        }

        public int MinHeight
        {
            get { return m_minHeight; }
            set { m_minHeight = value; OnLayoutChanged(); }
        }

        public int MaxHeight
        {
            get { return m_maxHeight; }
            set { m_maxHeight = value; OnLayoutChanged(); }
        }

        public virtual int GetFittedHeight(AutoHeightMode mode)
        {
            return Font.Height + 5;
        }

        public bool CanBeSelected
        {
            get { return m_canBeSelected; }
            set { m_canBeSelected = value; }
        }

        protected virtual bool DefaultCanBeCurrent { get { return true; } }

        public bool CanBeCurrent
        {
            get { return m_canBeCurrent.HasValue ? m_canBeCurrent.Value : DefaultCanBeCurrent; }
            set { m_canBeCurrent = value; }
        }

        public bool IsCurrent
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null && oGrid.CurrentRow == this;
            }
        }

        public bool IsSelected
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null && oGrid.SelectedRows.Contains(this);
            }
            set
            {
                GridControl oGrid = GridControl;
                if (oGrid == null || value == IsSelected) return;
                if (value) oGrid.SelectedRows.Add(this);
                else oGrid.SelectedRows.Remove(this);
            }
        }

        /// <summary>Takes the row out of the grid.</summary>
        public virtual void Remove()
        {
            if (m_list != null) m_list.RemoveRow(this);
        }

        /// <summary>Called when the row joins a grid (master or detail).</summary>
        internal virtual void Attach(DetailGrid oGroup, IRowContainer oList, System.Collections.Generic.Dictionary<Column, Column> oMap)
        {
            m_group = oGroup;
            m_list = oList;
        }

        internal virtual void Detach()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null) oGrid.OnRowRemoved(this);
            m_group = null;
            m_list = null;
        }
    }
}
