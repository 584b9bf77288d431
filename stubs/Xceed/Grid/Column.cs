// Stands in for the Xceed Grid control's Column (a small replacement written from 007's calls): a
// field of the grid, with its title, width, visibility and place, the settings its cells take
// when they have none of their own, the comparer the grid sorts its values with and the editor
// its cells edit with.
using System;
using System.Collections;
using System.Drawing;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public class Column : GridElement
    {
        internal DetailGrid m_group;
        internal int m_visibleIndex = -1;
        private readonly string m_fieldName;
        private readonly Type m_dataType;
        private string m_title;
        private bool m_visible = true;
        private int m_width = 75;
        private int m_minWidth = 0;
        private int m_maxWidth = -1;
        private SortDirection m_sort = SortDirection.None;
        private CellEditorManager m_editor;

        public event EventHandler VisibleChanged;
        public event EventHandler VisibleIndexChanged;
        public event EventHandler WidthChanged;
        public event EventHandler SortDirectionChanged;

        public Column(string fieldName) : this(fieldName, typeof(object))
        {
        }

        public Column(string fieldName, Type dataType)
        {
            m_fieldName = fieldName;
            m_title = fieldName;
            m_dataType = dataType;
            CanBeSorted = true;
            CanBeGrouped = true;
        }

        public string FieldName { get { return m_fieldName; } }

        public Type DataType { get { return m_dataType; } }

        public string Title
        {
            get { return m_title; }
            set { m_title = value; InvalidateElement(); }
        }

        /// <summary>The grid (master or detail) the column belongs to.</summary>
        public override DetailGrid ParentGrid { get { return m_group; } }

        internal override GridElement AmbientParent { get { return null; } }

        public int Index { get { return m_group == null ? -1 : m_group.Columns.IndexOf(this); } }

        public override bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value) return;
                m_visible = value;
                OnLayoutChanged();
                EventHandler oHandler = VisibleChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>The column's place among the columns when shown; setting it moves the others along.</summary>
        public int VisibleIndex
        {
            get { return m_group == null ? m_visibleIndex : m_group.Columns.VisibleIndexOf(this); }
            set
            {
                if (m_group == null) { m_visibleIndex = value; return; }
                if (m_group.Columns.MoveToVisibleIndex(this, value)) OnLayoutChanged();
            }
        }

        internal void RaiseVisibleIndexChanged()
        {
            EventHandler oHandler = VisibleIndexChanged;
            if (oHandler != null) oHandler(this, EventArgs.Empty);
        }

        public int Width
        {
            get { return m_width; }
            set
            {
                int iWidth = value;
                if (iWidth < m_minWidth) iWidth = m_minWidth;
                if (m_maxWidth >= 0 && iWidth > m_maxWidth) iWidth = m_maxWidth;
                if (iWidth == m_width) return;
                m_width = iWidth;
                OnLayoutChanged();
                EventHandler oHandler = WidthChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
        }

        public int MinWidth
        {
            get { return m_minWidth; }
            set { m_minWidth = value; if (m_width < value) Width = value; }
        }

        /// <summary>-1 means no upper limit.</summary>
        public int MaxWidth
        {
            get { return m_maxWidth; }
            set { m_maxWidth = value; if (value >= 0 && m_width > value) Width = value; }
        }

        public IComparer DataComparer { get; set; }

        public bool CanBeSorted { get; set; }

        public bool CanBeGrouped { get; set; }

        /// <summary>The editor the column's cells edit with; a text box unless set.</summary>
        public CellEditorManager CellEditor
        {
            get
            {
                if (m_editor == null) m_editor = new CellEditorManager(new GridTextBox(), "Text");
                return m_editor;
            }
            set { m_editor = value; }
        }

        public SortDirection SortDirection
        {
            get { return m_sort; }
            set
            {
                if (m_sort == value) return;
                m_sort = value;
                if (m_group != null) m_group.SortedColumns.OnDirectionChanged(this);
                EventHandler oHandler = SortDirectionChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
        }

        internal void SetSortDirectionQuietly(SortDirection oDirection)
        {
            if (m_sort == oDirection) return;
            m_sort = oDirection;
            EventHandler oHandler = SortDirectionChanged;
            if (oHandler != null) oHandler(this, EventArgs.Empty);
        }

        /// <summary>The column's place in its grid's sorted columns, or -1.</summary>
        public int SortIndex
        {
            get { return m_group == null ? -1 : m_group.SortedColumns.IndexOf(this); }
        }

        public bool IsFontAmbient { get { return !IsFontSet; } }

        /// <summary>The width that shows the whole title and every value of the column.</summary>
        public int GetFittedWidth()
        {
            int iWidth = m_minWidth;
            if (m_group == null) return Math.Max(iWidth, m_width);
            foreach (CellRow oRow in m_group.AllCellRows())
            {
                int i = m_group.Columns.IndexOf(this);
                if (i >= 0 && i < oRow.Cells.Count) iWidth = Math.Max(iWidth, oRow.Cells[i].GetFittedWidth());
            }
            if (m_maxWidth >= 0 && iWidth > m_maxWidth) iWidth = m_maxWidth;
            return iWidth;
        }

        /// <summary>A copy for a detail grid made from a template (subclass settings included).</summary>
        internal Column CloneForGroup()
        {
            Column oCopy = (Column)MemberwiseClone();
            oCopy.m_group = null;
            return oCopy;
        }

        internal override void OnLayoutChanged()
        {
            if (m_group != null && m_group.OwnerControl != null) m_group.OwnerControl.OnGridLayoutChanged();
        }
    }
}
