// Stands in for the Xceed Grid control's GridElement (a small replacement written from 007's
// calls): the settings every part of a grid shares. A colour, font, alignment or read-only flag
// left unset is taken from the element's ambient parent (cell -> column -> row -> grid).
using System;
using System.Drawing;

namespace Xceed.Grid
{
    public abstract class GridElement
    {
        private Color m_backColor = Color.Empty;
        private Color m_foreColor = Color.Empty;
        private Font m_font;
        private bool? m_readOnly;
        private HorizontalAlignment m_hAlign = HorizontalAlignment.Default;
        private VerticalAlignment? m_vAlign;
        private bool m_visible = true;

        protected GridElement()
        {
        }

        protected GridElement(GridElement template)
        {
            m_backColor = template.m_backColor;
            m_foreColor = template.m_foreColor;
            m_font = template.m_font;
            m_readOnly = template.m_readOnly;
            m_hAlign = template.m_hAlign;
            m_vAlign = template.m_vAlign;
            m_visible = template.m_visible;
        }

        public object Tag { get; set; }

        /// <summary>The element the unset settings come from.</summary>
        internal abstract GridElement AmbientParent { get; }

        /// <summary>The grid (master or detail) that holds the element.</summary>
        public abstract DetailGrid ParentGrid { get; }

        public GridControl GridControl
        {
            get
            {
                DetailGrid oGroup = ParentGrid;
                return oGroup == null ? null : oGroup.OwnerControl;
            }
        }

        public virtual Color BackColor
        {
            get { return m_backColor.IsEmpty ? DefaultBackColor : m_backColor; }
            set
            {
                if (m_backColor == value) return;
                m_backColor = value;
                OnBackColorChanged(EventArgs.Empty);
                InvalidateElement();
            }
        }

        public virtual bool IsBackColorAmbient { get { return m_backColor.IsEmpty; } }

        protected virtual Color DefaultBackColor
        {
            get
            {
                GridElement oParent = AmbientParent;
                if (oParent != null) return oParent.BackColor;
                GridControl oGrid = GridControl;
                return oGrid != null ? oGrid.BackColor : SystemColors.Window;
            }
        }

        protected virtual void OnBackColorChanged(EventArgs e)
        {
        }

        public void ResetBackColor()
        {
            BackColor = Color.Empty;
        }

        public virtual Color ForeColor
        {
            get
            {
                if (!m_foreColor.IsEmpty) return m_foreColor;
                return AmbientForeColor;
            }
            set
            {
                if (m_foreColor == value) return;
                m_foreColor = value;
                InvalidateElement();
            }
        }

        internal virtual Color AmbientForeColor
        {
            get
            {
                GridElement oParent = AmbientParent;
                if (oParent != null) return oParent.ForeColor;
                GridControl oGrid = GridControl;
                return oGrid != null ? oGrid.ForeColor : SystemColors.WindowText;
            }
        }

        internal bool IsForeColorSet { get { return !m_foreColor.IsEmpty; } }

        public void ResetForeColor()
        {
            ForeColor = Color.Empty;
        }

        public virtual Font Font
        {
            get { return m_font ?? AmbientFont; }
            set
            {
                m_font = value;
                InvalidateElement();
            }
        }

        internal virtual Font AmbientFont
        {
            get
            {
                GridElement oParent = AmbientParent;
                if (oParent != null) return oParent.Font;
                GridControl oGrid = GridControl;
                return oGrid != null ? oGrid.Font : Control_DefaultFont;
            }
        }

        internal static Font Control_DefaultFont { get { return System.Windows.Forms.Control.DefaultFont; } }

        internal bool IsFontSet { get { return m_font != null; } }

        internal bool IsReadOnlySet { get { return m_readOnly.HasValue; } }

        public void ResetFont()
        {
            Font = null;
        }

        public virtual bool ReadOnly
        {
            get
            {
                if (m_readOnly.HasValue) return m_readOnly.Value;
                return AmbientReadOnly;
            }
            set
            {
                bool bOld = ReadOnly;
                m_readOnly = value;
                if (bOld != value) OnReadOnlyChanged();
            }
        }

        internal virtual bool AmbientReadOnly
        {
            get
            {
                GridElement oParent = AmbientParent;
                if (oParent != null) return oParent.ReadOnly;
                GridControl oGrid = GridControl;
                return oGrid != null && oGrid.ReadOnly;
            }
        }

        internal virtual void OnReadOnlyChanged()
        {
        }

        public virtual HorizontalAlignment HorizontalAlignment
        {
            get
            {
                if (m_hAlign != HorizontalAlignment.Default) return m_hAlign;
                return AmbientHorizontalAlignment;
            }
            set
            {
                m_hAlign = value;
                InvalidateElement();
            }
        }

        internal virtual HorizontalAlignment AmbientHorizontalAlignment
        {
            get
            {
                GridElement oParent = AmbientParent;
                return oParent != null ? oParent.HorizontalAlignment : HorizontalAlignment.Left;
            }
        }

        public virtual VerticalAlignment VerticalAlignment
        {
            get
            {
                if (m_vAlign.HasValue) return m_vAlign.Value;
                return AmbientVerticalAlignment;
            }
            set
            {
                m_vAlign = value;
                InvalidateElement();
            }
        }

        internal bool IsVerticalAlignmentSet { get { return m_vAlign.HasValue; } }

        // Top unless set above: QuoteBoard.ApplyEvents takes a centred row for one it has wired.
        internal virtual VerticalAlignment AmbientVerticalAlignment
        {
            get
            {
                GridElement oParent = AmbientParent;
                // Xceed's own default is Top: QuoteBoard.ApplyEvents takes a centred row as already wired
                return oParent != null ? oParent.VerticalAlignment : VerticalAlignment.Top;
            }
        }

        public virtual bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value) return;
                m_visible = value;
                OnLayoutChanged();
            }
        }

        public virtual void BringIntoView()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null) oGrid.BringElementIntoView(this);
        }

        internal void InvalidateElement()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null) oGrid.Invalidate();
        }

        internal virtual void OnLayoutChanged()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null) oGrid.OnGridLayoutChanged();
        }
    }
}
