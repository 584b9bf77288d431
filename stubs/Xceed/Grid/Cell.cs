// Stands in for the Xceed Grid control's Cell (a small replacement written from 007's calls): one
// value of a row under a column. It paints its text with its colours and alignment, and edits
// through the column's (or its own) cell editor, raising EnteringEdit, LeavingEdit and EditLeft.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public abstract class Cell : CellElement
    {
        internal CellRow m_row;
        internal Column m_column;
        private object m_value;
        private CellEditorManager m_editor;
        private bool m_canBeCurrent = true;
        private bool m_leaving;

        public event EventHandler ValueChanged;
        public event EventHandler ReadOnlyChanged;
        public event EnteringEditEventHandler EnteringEdit;
        public event LeavingEditEventHandler LeavingEdit;
        public event EditLeftEventHandler EditLeft;

        protected Cell(Column parentColumn)
        {
            m_column = parentColumn;
        }

        protected Cell(Cell template) : base(template)
        {
            m_column = template.m_column;
            m_value = template.m_value;
            m_editor = template.m_editor;
            m_canBeCurrent = template.m_canBeCurrent;
            ValueChanged = template.ValueChanged;
            ReadOnlyChanged = template.ReadOnlyChanged;
            EnteringEdit = template.EnteringEdit;
            LeavingEdit = template.LeavingEdit;
            EditLeft = template.EditLeft;
        }

        /// <summary>Makes a copy of this cell (template) for a new row.</summary>
        protected internal abstract Cell CreateInstance();

        public CellRow ParentRow { get { return m_row; } }

        public Column ParentColumn { get { return m_column; } }

        public string FieldName { get { return m_column == null ? null : m_column.FieldName; } }

        public override DetailGrid ParentGrid { get { return m_row == null ? null : m_row.ParentGrid; } }

        internal override GridElement AmbientParent { get { return m_row; } }

        protected override Color DefaultBackColor
        {
            get
            {
                if (m_column != null && !m_column.IsBackColorAmbient) return m_column.BackColor;
                return base.DefaultBackColor;
            }
        }

        internal override Color AmbientForeColor
        {
            get
            {
                if (m_column != null && m_column.IsForeColorSet) return m_column.ForeColor;
                return base.AmbientForeColor;
            }
        }

        internal override Font AmbientFont
        {
            get
            {
                if (m_column != null && !m_column.IsFontAmbient) return m_column.Font;
                return base.AmbientFont;
            }
        }

        internal override bool AmbientReadOnly
        {
            get { return (m_column != null && m_column.IsReadOnlySet && m_column.ReadOnly) || base.AmbientReadOnly; }
        }

        internal override HorizontalAlignment AmbientHorizontalAlignment
        {
            get
            {
                if (m_column != null && m_column.HorizontalAlignment != HorizontalAlignment.Default) return m_column.HorizontalAlignment;
                return HorizontalAlignment.Left;
            }
        }

        internal override VerticalAlignment AmbientVerticalAlignment
        {
            get
            {
                if (m_column != null && m_column.IsVerticalAlignmentSet) return m_column.VerticalAlignment;
                return base.AmbientVerticalAlignment;
            }
        }

        internal override void OnReadOnlyChanged()
        {
            EventHandler oHandler = ReadOnlyChanged;
            if (oHandler != null) oHandler(this, EventArgs.Empty);
        }

        public override bool Visible
        {
            get { return base.Visible && (m_column == null || m_column.Visible); }
            set { base.Visible = value; }
        }

        public object Value
        {
            get { return m_value; }
            set
            {
                if (Equals(m_value, value)) return;
                m_value = value;
                if (m_row != null) m_row.OnCellValueChanged(this);
                EventHandler oHandler = ValueChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public CellEditorManager CellEditor
        {
            get
            {
                if (m_editor != null) return m_editor;
                return m_column == null ? null : m_column.CellEditor;
            }
            set { m_editor = value; }
        }

        public bool CanBeCurrent
        {
            get { return m_canBeCurrent; }
            set { m_canBeCurrent = value; }
        }

        public bool IsBeingEdited
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null && oGrid.EditedCell == this;
            }
        }

        internal override Color PaintBackColor
        {
            get
            {
                GridControl oGrid = GridControl;
                if (oGrid != null && m_row != null && oGrid.ShowsSelection(m_row))
                    return oGrid.Focused || oGrid.ContainsFocus ? oGrid.SelectionBackColor : oGrid.InactiveSelectionBackColor;
                return BackColor;
            }
        }

        internal override Color PaintForeColor
        {
            get
            {
                GridControl oGrid = GridControl;
                if (oGrid != null && m_row != null && oGrid.ShowsSelection(m_row))
                    return oGrid.Focused || oGrid.ContainsFocus ? oGrid.SelectionForeColor : oGrid.InactiveSelectionForeColor;
                return ForeColor;
            }
        }

        public virtual string GetTextToPaint()
        {
            if (m_value == null || m_value is DBNull) return string.Empty;
            return m_value.ToString();
        }

        public StringFormat GetStringFormatToPaint()
        {
            StringFormat oFormat = new StringFormat(StringFormatFlags.NoWrap);
            oFormat.Trimming = StringTrimming.EllipsisCharacter;
            oFormat.Alignment = ToStringAlignment(HorizontalAlignment);
            oFormat.LineAlignment = ToStringAlignment(VerticalAlignment);
            return oFormat;
        }

        internal static StringAlignment ToStringAlignment(HorizontalAlignment oAlign)
        {
            switch (oAlign)
            {
                case HorizontalAlignment.Center: return StringAlignment.Center;
                case HorizontalAlignment.Right:
                case HorizontalAlignment.Far: return StringAlignment.Far;
                default: return StringAlignment.Near;
            }
        }

        internal static StringAlignment ToStringAlignment(VerticalAlignment oAlign)
        {
            switch (oAlign)
            {
                case VerticalAlignment.Top: return StringAlignment.Near;
                case VerticalAlignment.Bottom: return StringAlignment.Far;
                default: return StringAlignment.Center;
            }
        }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            string sText = GetTextToPaint();
            if (string.IsNullOrEmpty(sText)) return;
            Rectangle r = e.DisplayRectangle;
            r.Inflate(-2, 0);
            using (StringFormat oFormat = GetStringFormatToPaint())
            using (SolidBrush oBrush = new SolidBrush(PaintForeColor))
                e.Graphics.DrawString(sText, Font, oBrush, r, oFormat);
        }

        public override Borders Borders { get { return new Borders(0, 0, 1, 1); } }

        public int GetFittedWidth()
        {
            string sText = GetTextToPaint();
            Borders oB = Borders;
            return TextRenderer.MeasureText(sText ?? string.Empty, Font).Width + 6 + oB.Left + oB.Right;
        }

        /// <summary>Starts editing the cell through its editor, unless it is read-only or an EnteringEdit handler cancels.</summary>
        public void EnterEdit()
        {
            GridControl oGrid = GridControl;
            if (oGrid == null || IsBeingEdited || ReadOnly || !Visible) return;
            if (oGrid.EditedCell != null)
            {
                oGrid.EditedCell.LeaveEdit(true);
                if (oGrid.EditedCell != null) return;
            }
            CellEditorManager oEditor = CellEditor;
            if (oEditor == null) return;
            EnteringEditEventArgs oArgs = new EnteringEditEventArgs(oEditor);
            EnteringEditEventHandler oHandler = EnteringEdit;
            if (oHandler != null) oHandler(this, oArgs);
            if (oArgs.Cancel) return;
            oGrid.BeginCellEdit(this, oEditor);
        }

        /// <summary>
        /// Ends editing. With commit, LeavingEdit sees the editor's value and may change it or cancel
        /// (the cell then stays in edit); the value is stored and EditLeft raised.
        /// </summary>
        public void LeaveEdit(bool commit)
        {
            GridControl oGrid = GridControl;
            if (oGrid == null || oGrid.EditedCell != this || m_leaving) return;
            CellEditorManager oEditor = oGrid.EditedEditor;
            if (commit)
            {
                LeavingEditEventArgs oArgs = new LeavingEditEventArgs(oEditor, oEditor.GetControlValue());
                LeavingEditEventHandler oHandler = LeavingEdit;
                // A LeavingEdit handler that ends its row's edit (QuoteBoard's) leaves this one to finish.
                m_leaving = true;
                try
                {
                    if (oHandler != null) oHandler(this, oArgs);
                }
                finally
                {
                    m_leaving = false;
                }
                if (oArgs.Cancel) return;
                oGrid.EndCellEdit();
                Value = ConvertValue(oArgs.NewValue);
            }
            else
            {
                oGrid.EndCellEdit();
            }
            EditLeftEventHandler oLeft = EditLeft;
            if (oLeft != null) oLeft(this, new EditLeftEventArgs());
        }

        private object ConvertValue(object oValue)
        {
            Type oType = m_column == null ? null : m_column.DataType;
            if (oValue == null || oType == null || oType == typeof(object) || oType.IsInstanceOfType(oValue)) return oValue;
            try
            {
                if (oValue is string && ((string)oValue).Length == 0 && oType != typeof(string)) return null;
                return Convert.ChangeType(oValue, oType);
            }
            catch (Exception)
            {
                return oValue;
            }
        }
    }
}
