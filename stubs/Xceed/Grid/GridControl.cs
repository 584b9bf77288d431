// Stands in for the Xceed Grid control's GridControl (a small replacement written from 007's
// calls), built on a WinForms Control. It keeps columns, header, data and footer rows (its own in
// a master DetailGrid), draws the visible rows and cells, scrolls, selects rows, moves the current
// cell, sorts by the sorted columns, edits cells and passes the mouse, keyboard and drag events on
// to the element under them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public class GridControl : Control, ISupportInitialize
    {
        private const int EXPANDER_WIDTH = 14;
        private const int RESIZE_MARGIN = 3;

        /// <summary>One row placed on screen.</summary>
        private sealed class Line
        {
            public Row Row;
            public DetailGrid Group;
            public int Indent;
            public int ExpanderX = -1;
        }

        private readonly DetailGrid m_master;
        private readonly RowList m_fixedHeaderRows, m_fixedFooterRows;
        private readonly RowSelectorPane m_pane;
        private readonly SelectedRowList m_selectedRows;
        private readonly VScrollBar m_vScroll;
        private readonly HScrollBar m_hScroll;
        private readonly List<Line> m_placed = new List<Line>();
        private readonly List<VisualGridElement> m_placedElements = new List<VisualGridElement>();
        private Rectangle m_scrollArea;
        private int m_firstLine;
        private int m_hOffset;
        private int m_initCount;
        private Row m_currentRow;
        private Cell m_currentCell;
        private Row m_anchorRow;
        private Row m_lastFirstVisibleRow;
        private Column m_lastFirstVisibleColumn;
        private BorderStyle m_borderStyle = BorderStyle.Fixed3D;
        private GridScrollBars m_scrollBars = GridScrollBars.Both;
        private ImageStyle m_backgroundImageStyle = ImageStyle.Stretch;
        private Color m_gridLineColor = SystemColors.Control;
        private Color m_selectionBackColor = SystemColors.Highlight;
        private Color m_inactiveSelectionBackColor = SystemColors.InactiveCaption;
        private bool m_readOnly;
        private VisualGridElement m_hover, m_pressed, m_dragOver;
        private Column m_resizing;
        private int m_resizeStartX, m_resizeStartWidth;
        private Cell m_editCell;
        private CellEditorManager m_editEditor;

        public event EventHandler CurrentRowChanged;
        public event EventHandler FirstVisibleRowChanged;
        public event EventHandler FirstVisibleColumnChanged;
        public event EventHandler SelectedRowsChanged;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            m_master = new DetailGrid();
            m_master.m_owner = this;
            m_fixedHeaderRows = new RowList(m_master);
            m_fixedFooterRows = new RowList(m_master);
            m_pane = new RowSelectorPane(this);
            m_selectedRows = new SelectedRowList(this);
            m_vScroll = new VScrollBar();
            m_vScroll.Visible = false;
            m_vScroll.Scroll += delegate { SetFirstLine(m_vScroll.Value); };
            m_hScroll = new HScrollBar();
            m_hScroll.Visible = false;
            m_hScroll.Scroll += delegate { SetHorizontalOffset(m_hScroll.Value); };
            Controls.Add(m_vScroll);
            Controls.Add(m_hScroll);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            HideSelection = true;
            SelectionMode = SelectionMode.One;
            ShowFocusRectangle = true;
        }

        #region Content

        public ColumnList Columns { get { return m_master.Columns; } }

        public ReadOnlyDataRowList DataRows { get { return m_master.DataRows; } }

        public DataRow DataRowTemplate
        {
            get { return m_master.DataRowTemplate; }
            set { m_master.DataRowTemplate = value; }
        }

        public RowList HeaderRows { get { return m_master.HeaderRows; } }

        public RowList FooterRows { get { return m_master.FooterRows; } }

        public RowList FixedHeaderRows { get { return m_fixedHeaderRows; } }

        public RowList FixedFooterRows { get { return m_fixedFooterRows; } }

        public SortedColumnList SortedColumns { get { return m_master.SortedColumns; } }

        public DetailGridList DetailGridTemplates { get { return m_master.DetailGridTemplates; } }

        public RowSelectorPane RowSelectorPane { get { return m_pane; } }

        public SelectedRowList SelectedRows { get { return m_selectedRows; } }

        public ReadOnlyDataRowList GetSortedDataRows(bool recursive)
        {
            return m_master.GetSortedDataRows(recursive);
        }

        /// <summary>Gives every data row a copy of each detail grid template it lacks.</summary>
        public void UpdateDetailGrids()
        {
            UpdateDetailGrids(m_master);
            OnGridLayoutChanged();
        }

        private static void UpdateDetailGrids(DetailGrid oGroup)
        {
            foreach (DataRow oRow in oGroup.DataRows)
            {
                oGroup.CreateDetailGrids(oRow);
                foreach (DetailGrid oDetail in oRow.DetailGrids) UpdateDetailGrids(oDetail);
            }
        }

        #endregion

        #region Settings

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; Invalidate(); }
        }

        public Color GridLineColor
        {
            get { return m_gridLineColor; }
            set { m_gridLineColor = value; Invalidate(); }
        }

        public Color GridLineBackColor { get; set; }

        public DashStyle GridLineStyle { get; set; }

        public BorderStyle BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; OnGridLayoutChanged(); }
        }

        public GridScrollBars ScrollBars
        {
            get { return m_scrollBars; }
            set { m_scrollBars = value; OnGridLayoutChanged(); }
        }

        public ImageStyle BackgroundImageStyle
        {
            get { return m_backgroundImageStyle; }
            set { m_backgroundImageStyle = value; Invalidate(); }
        }

        public bool HideSelection { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public Color SelectionBackColor
        {
            get { return m_selectionBackColor; }
            set { m_selectionBackColor = value; Invalidate(); }
        }

        public Color InactiveSelectionBackColor
        {
            get { return m_inactiveSelectionBackColor; }
            set { m_inactiveSelectionBackColor = value; Invalidate(); }
        }

        internal Color SelectionForeColor { get { return SystemColors.HighlightText; } }

        internal Color InactiveSelectionForeColor { get { return SystemColors.ControlText; } }

        public bool ShowFocusRectangle { get; set; }

        public bool ShowTreeLines { get; set; }

        public Xceed.UI.UIStyle UIStyle { get; set; }

        /// <summary>Whether a row is drawn in the selection colours.</summary>
        internal bool ShowsSelection(Row oRow)
        {
            if (!m_selectedRows.Contains(oRow)) return false;
            return !HideSelection || Focused || ContainsFocus;
        }

        #endregion

        #region Init

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            if (m_initCount == 0) OnGridLayoutChanged();
        }

        internal void OnGridLayoutChanged()
        {
            if (m_initCount > 0 || IsDisposed) return;
            Invalidate();
        }

        /// <summary>Lays the grid out again now, so every element's Bounds is current.</summary>
        public void UpdateRectangles()
        {
            LayoutGrid();
            Invalidate();
        }

        #endregion

        #region Current cell, row and selection

        public Row CurrentRow
        {
            get { return m_currentRow; }
            set
            {
                if (value == m_currentRow) return;
                if (m_currentCell != null && m_currentCell.ParentRow != value) m_currentCell = null;
                SetCurrent(value, m_currentCell != null ? m_currentCell : CellOfColumn(value, CurrentColumn));
            }
        }

        public Cell CurrentCell
        {
            get { return m_currentCell; }
            set
            {
                if (value == m_currentCell) return;
                SetCurrent(value == null ? m_currentRow : value.ParentRow, value);
            }
        }

        public Column CurrentColumn
        {
            get { return m_currentCell == null ? null : m_currentCell.ParentColumn; }
            set
            {
                Cell oCell = CellOfColumn(m_currentRow, value);
                if (oCell != null) CurrentCell = oCell;
            }
        }

        /// <summary>The grid (master or detail) holding the current row.</summary>
        public DetailGrid CurrentGrid
        {
            get { return m_currentRow == null ? m_master : m_currentRow.ParentGrid; }
        }

        private static Cell CellOfColumn(Row oRow, Column oColumn)
        {
            CellRow oCellRow = oRow as CellRow;
            if (oCellRow == null || oColumn == null) return null;
            return oCellRow.Cells[oColumn];
        }

        private void SetCurrent(Row oRow, Cell oCell)
        {
            if (m_editCell != null && m_editCell != oCell)
            {
                m_editCell.LeaveEdit(true);
                if (m_editCell != null) return;
            }
            bool bRowChanged = oRow != m_currentRow;
            m_currentRow = oRow;
            m_currentCell = oCell;
            Invalidate();
            if (bRowChanged)
            {
                EventHandler oHandler = CurrentRowChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
        }

        internal void OnSelectionChanged()
        {
            Invalidate();
            EventHandler oHandler = SelectedRowsChanged;
            if (oHandler != null) oHandler(this, EventArgs.Empty);
        }

        internal void OnRowRemoved(Row oRow)
        {
            if (m_editCell != null && m_editCell.ParentRow == oRow) EndCellEdit();
            if (m_selectedRows.Contains(oRow)) m_selectedRows.Remove(oRow);
            if (m_currentRow == oRow) SetCurrent(null, null);
            if (m_hover != null && (m_hover == oRow || (m_hover is Cell && ((Cell)m_hover).ParentRow == oRow))) m_hover = null;
            if (m_pressed != null && (m_pressed == oRow || (m_pressed is Cell && ((Cell)m_pressed).ParentRow == oRow))) m_pressed = null;
        }

        #endregion

        #region Layout

        private IEnumerable<Line> FixedLines(RowList oRows)
        {
            foreach (Row oRow in oRows)
            {
                if (oRow.Visible) yield return new Line { Row = oRow, Group = m_master, Indent = MasterIndent };
            }
        }

        private int MasterIndent { get { return m_master.DetailGridTemplates.Count > 0 ? EXPANDER_WIDTH : 0; } }

        /// <summary>The rows that scroll, in display order: headers, sorted data rows with their open detail grids, footers.</summary>
        private List<Line> ScrollLines()
        {
            List<Line> oLines = new List<Line>();
            AddLines(m_master, 0, oLines);
            return oLines;
        }

        private void AddLines(DetailGrid oGroup, int iIndent, List<Line> oLines)
        {
            int iExpander = oGroup.DetailGridTemplates.Count > 0 || HasDetails(oGroup) ? EXPANDER_WIDTH : 0;
            int iContent = iIndent + iExpander;
            foreach (Row oRow in oGroup.HeaderRows)
                if (oRow.Visible) oLines.Add(new Line { Row = oRow, Group = oGroup, Indent = iContent });
            foreach (DataRow oRow in oGroup.SortedRows())
            {
                if (!oRow.Visible) continue;
                Line oLine = new Line { Row = oRow, Group = oGroup, Indent = iContent };
                if (oRow.DetailGrids.Count > 0) oLine.ExpanderX = iIndent;
                oLines.Add(oLine);
                foreach (DetailGrid oDetail in oRow.DetailGrids)
                {
                    if (oDetail.Collapsed || !oDetail.Visible) continue;
                    if (oDetail.TopMargin.Visible && oDetail.TopMargin.Height > 0)
                        oLines.Add(new Line { Row = oDetail.TopMargin, Group = oDetail, Indent = iContent });
                    AddLines(oDetail, iContent, oLines);
                    if (oDetail.BottomMargin.Visible && oDetail.BottomMargin.Height > 0)
                        oLines.Add(new Line { Row = oDetail.BottomMargin, Group = oDetail, Indent = iContent });
                }
            }
            foreach (Row oRow in oGroup.FooterRows)
                if (oRow.Visible) oLines.Add(new Line { Row = oRow, Group = oGroup, Indent = iContent });
        }

        private static bool HasDetails(DetailGrid oGroup)
        {
            foreach (DataRow oRow in oGroup.DataRows) if (oRow.DetailGrids.Count > 0) return true;
            return false;
        }

        private Rectangle InnerClient
        {
            get
            {
                Rectangle r = ClientRectangle;
                int b = m_borderStyle == BorderStyle.None ? 0 : (m_borderStyle == BorderStyle.FixedSingle ? 1 : 2);
                r.Inflate(-b, -b);
                return r;
            }
        }

        private int ColumnsWidth(DetailGrid oGroup)
        {
            int iWidth = 0;
            foreach (Column oColumn in oGroup.Columns.DisplayOrder) if (oColumn.Visible) iWidth += oColumn.Width;
            return iWidth;
        }

        private int PaneWidth { get { return m_pane.Visible ? m_pane.Width : 0; } }

        /// <summary>Places the fixed rows, the scrolled rows that fit, their cells and selectors, and sets the scroll bars.</summary>
        private void LayoutGrid()
        {
            foreach (VisualGridElement oElement in m_placedElements) oElement.m_bounds = Rectangle.Empty;
            m_placedElements.Clear();
            m_placed.Clear();
            Rectangle oClient = InnerClient;
            List<Line> oLines = ScrollLines();
            int iFixedTop = 0, iFixedBottom = 0;
            foreach (Line oLine in FixedLines(m_fixedHeaderRows)) iFixedTop += oLine.Row.Height;
            foreach (Line oLine in FixedLines(m_fixedFooterRows)) iFixedBottom += oLine.Row.Height;

            int iContentWidth = PaneWidth + MasterIndent + ColumnsWidth(m_master);
            bool bV = false, bH = false;
            for (int iPass = 0; iPass < 2; iPass++)
            {
                int iAvailHeight = oClient.Height - iFixedTop - iFixedBottom - (bH ? m_hScroll.Height : 0);
                int iTotal = 0;
                foreach (Line oLine in oLines) iTotal += oLine.Row.Height;
                bV = m_scrollBars == GridScrollBars.ForcedVertical
                    || ((m_scrollBars == GridScrollBars.Vertical || m_scrollBars == GridScrollBars.Both) && iTotal > iAvailHeight);
                bH = (m_scrollBars == GridScrollBars.Horizontal || m_scrollBars == GridScrollBars.Both)
                    && iContentWidth > oClient.Width - (bV ? m_vScroll.Width : 0);
            }
            int iRight = oClient.Right - (bV ? m_vScroll.Width : 0);
            int iBottom = oClient.Bottom - (bH ? m_hScroll.Height : 0);
            int iViewWidth = iRight - oClient.Left;

            if (!bH) m_hOffset = 0;
            m_hOffset = Math.Max(0, Math.Min(m_hOffset, Math.Max(0, iContentWidth - iViewWidth)));
            if (m_firstLine > oLines.Count - 1) m_firstLine = Math.Max(0, oLines.Count - 1);
            if (!bV) m_firstLine = 0;

            int y = oClient.Top;
            foreach (Line oLine in FixedLines(m_fixedHeaderRows)) { Place(oLine, y, oClient.Left, iRight); y += oLine.Row.Height; }
            m_scrollArea = Rectangle.FromLTRB(oClient.Left, y, iRight, iBottom - iFixedBottom);
            int iVisibleLines = 0;
            for (int i = m_firstLine; i < oLines.Count && y < m_scrollArea.Bottom; i++)
            {
                Line oLine = oLines[i];
                Place(oLine, y, oClient.Left, iRight);
                y += oLine.Row.Height;
                if (y <= m_scrollArea.Bottom) iVisibleLines++;
            }
            y = iBottom - iFixedBottom;
            foreach (Line oLine in FixedLines(m_fixedFooterRows)) { Place(oLine, y, oClient.Left, iRight); y += oLine.Row.Height; }

            m_vScroll.Visible = bV;
            if (bV)
            {
                m_vScroll.Bounds = new Rectangle(iRight, oClient.Top, m_vScroll.Width, iBottom - oClient.Top);
                m_vScroll.Minimum = 0;
                m_vScroll.LargeChange = Math.Max(1, iVisibleLines);
                m_vScroll.Maximum = Math.Max(0, oLines.Count - 1);
                m_vScroll.Value = Math.Min(m_firstLine, m_vScroll.Maximum);
            }
            m_hScroll.Visible = bH;
            if (bH)
            {
                m_hScroll.Bounds = new Rectangle(oClient.Left, iBottom, iViewWidth, m_hScroll.Height);
                m_hScroll.Minimum = 0;
                m_hScroll.LargeChange = Math.Max(1, iViewWidth);
                m_hScroll.SmallChange = 20;
                m_hScroll.Maximum = Math.Max(0, iContentWidth - 1);
                m_hScroll.Value = Math.Min(m_hOffset, m_hScroll.Maximum);
            }
            RaiseFirstVisibleChanges();
        }

        private void Place(Line oLine, int y, int iLeft, int iRight)
        {
            Row oRow = oLine.Row;
            int iHeight = oRow.Height;
            int iSelectorLeft = iLeft + oLine.Indent;
            int iCellsLeft = iSelectorLeft + PaneWidth;
            oRow.m_bounds = new Rectangle(iCellsLeft, y, Math.Max(0, iRight - iCellsLeft), iHeight);
            m_placedElements.Add(oRow);
            if (m_pane.Visible && oRow.RowSelector.Visible)
            {
                oRow.RowSelector.m_bounds = new Rectangle(iSelectorLeft, y, m_pane.Width, iHeight);
                m_placedElements.Add(oRow.RowSelector);
            }
            CellRow oCellRow = oRow as CellRow;
            if (oCellRow != null)
            {
                int x = iCellsLeft - m_hOffset;
                foreach (Column oColumn in oLine.Group.Columns.DisplayOrder)
                {
                    if (!oColumn.Visible) continue;
                    Cell oCell = oCellRow.Cells[oColumn];
                    if (oCell != null && x + oColumn.Width > iCellsLeft && x < iRight)
                    {
                        oCell.m_bounds = new Rectangle(x, y, oColumn.Width, iHeight);
                        m_placedElements.Add(oCell);
                    }
                    x += oColumn.Width;
                }
            }
            m_placed.Add(oLine);
        }

        private void RaiseFirstVisibleChanges()
        {
            Row oFirst = FirstVisibleRow;
            if (oFirst != m_lastFirstVisibleRow)
            {
                m_lastFirstVisibleRow = oFirst;
                EventHandler oHandler = FirstVisibleRowChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
            Column oColumn = FirstVisibleColumn;
            if (oColumn != m_lastFirstVisibleColumn)
            {
                m_lastFirstVisibleColumn = oColumn;
                EventHandler oHandler = FirstVisibleColumnChanged;
                if (oHandler != null) oHandler(this, EventArgs.Empty);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            OnGridLayoutChanged();
        }

        #endregion

        #region Scrolling

        /// <summary>The first row shown in the scrolled part of the grid.</summary>
        public Row FirstVisibleRow
        {
            get
            {
                List<Line> oLines = ScrollLines();
                return m_firstLine < oLines.Count ? oLines[m_firstLine].Row : null;
            }
            set
            {
                List<Line> oLines = ScrollLines();
                for (int i = 0; i < oLines.Count; i++)
                {
                    if (oLines[i].Row == value) { SetFirstLine(i); return; }
                }
            }
        }

        /// <summary>The first column (in display order) shown at the left of the grid.</summary>
        public Column FirstVisibleColumn
        {
            get
            {
                int x = 0;
                foreach (Column oColumn in m_master.Columns.DisplayOrder)
                {
                    if (!oColumn.Visible) continue;
                    if (x + oColumn.Width > m_hOffset) return oColumn;
                    x += oColumn.Width;
                }
                return null;
            }
            set
            {
                int x = 0;
                foreach (Column oColumn in m_master.Columns.DisplayOrder)
                {
                    if (oColumn == value) { SetHorizontalOffset(x); return; }
                    if (oColumn.Visible) x += oColumn.Width;
                }
            }
        }

        private void SetFirstLine(int iLine)
        {
            if (iLine < 0) iLine = 0;
            if (iLine == m_firstLine) return;
            m_firstLine = iLine;
            LayoutGrid();
            Invalidate();
        }

        private void SetHorizontalOffset(int iOffset)
        {
            if (iOffset < 0) iOffset = 0;
            if (iOffset == m_hOffset) return;
            m_hOffset = iOffset;
            if (m_editCell != null) m_editCell.LeaveEdit(true);
            LayoutGrid();
            Invalidate();
        }

        /// <summary>Scrolls one column to the left or right (ScrollFirstVisible: back to the first column).</summary>
        public void Scroll(ScrollDirection direction)
        {
            List<int> oStarts = new List<int>();
            int x = 0;
            foreach (Column oColumn in m_master.Columns.DisplayOrder)
            {
                if (!oColumn.Visible) continue;
                oStarts.Add(x);
                x += oColumn.Width;
            }
            switch (direction)
            {
                case ScrollDirection.Left:
                case ScrollDirection.LineLeft:
                case ScrollDirection.ColumnToLeft:
                    for (int i = oStarts.Count - 1; i >= 0; i--)
                        if (oStarts[i] < m_hOffset) { SetHorizontalOffset(oStarts[i]); return; }
                    SetHorizontalOffset(0);
                    break;
                case ScrollDirection.Right:
                case ScrollDirection.LineRight:
                case ScrollDirection.ColumnToRight:
                    foreach (int iStart in oStarts)
                        if (iStart > m_hOffset) { SetHorizontalOffset(iStart); return; }
                    break;
                default:
                    SetHorizontalOffset(0);
                    break;
            }
        }

        internal void BringElementIntoView(GridElement oElement)
        {
            Row oRow = oElement as Row;
            Cell oCell = oElement as Cell;
            if (oCell != null) oRow = oCell.ParentRow;
            if (oRow == null) return;
            if (oRow.ParentGrid != null && oRow.ParentGrid.ParentDataRow != null)
            {
                for (DetailGrid oGroup = oRow.ParentGrid; oGroup != null && oGroup.ParentDataRow != null; oGroup = oGroup.ParentDataRow.ParentGrid)
                    oGroup.Collapsed = false;
            }
            LayoutGrid();
            List<Line> oLines = ScrollLines();
            int iIndex = oLines.FindIndex(l => l.Row == oRow);
            if (iIndex >= 0)
            {
                if (iIndex < m_firstLine) SetFirstLine(iIndex);
                else
                {
                    int iHeight = 0;
                    int iFirst = iIndex;
                    while (iFirst >= 0 && iHeight + oLines[iFirst].Row.Height <= m_scrollArea.Height)
                    {
                        iHeight += oLines[iFirst].Row.Height;
                        iFirst--;
                    }
                    if (m_firstLine < iFirst + 1) SetFirstLine(iFirst + 1);
                }
            }
            if (oCell != null && oCell.ParentColumn != null)
            {
                int x = 0;
                foreach (Column oColumn in oCell.ParentGrid.Columns.DisplayOrder)
                {
                    if (oColumn == oCell.ParentColumn) break;
                    if (oColumn.Visible) x += oColumn.Width;
                }
                int iView = m_scrollArea.Width - PaneWidth - MasterIndent;
                if (x < m_hOffset) SetHorizontalOffset(x);
                else if (x + oCell.ParentColumn.Width > m_hOffset + iView) SetHorizontalOffset(x + oCell.ParentColumn.Width - iView);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!m_vScroll.Visible) return;
            int iLine = m_firstLine - Math.Sign(e.Delta) * 3;
            SetFirstLine(Math.Max(0, Math.Min(iLine, m_vScroll.Maximum - m_vScroll.LargeChange + 1)));
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            LayoutGrid();
            Graphics g = e.Graphics;
            using (SolidBrush oBrush = new SolidBrush(BackColor))
                g.FillRectangle(oBrush, ClientRectangle);
            if (BackgroundImage != null) VisualGridElement.PaintImage(g, BackgroundImage, InnerClient, m_backgroundImageStyle);
            Rectangle oInner = InnerClient;
            foreach (Line oLine in m_placed)
            {
                Rectangle oClip = m_scrollArea;
                if (m_fixedHeaderRows.Contains(oLine.Row) || m_fixedFooterRows.Contains(oLine.Row)) oClip = oInner;
                PaintLine(g, oLine, Rectangle.Intersect(oClip, e.ClipRectangle));
            }
            if (m_borderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            else if (m_borderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            base.OnPaint(e);
        }

        private void PaintLine(Graphics g, Line oLine, Rectangle oClip)
        {
            if (oClip.IsEmpty) return;
            Row oRow = oLine.Row;
            Rectangle oRowClip = Rectangle.Intersect(oClip, oRow.m_bounds);
            oRow.RenderPhase(g, VisualGridElement.PHASE_BACKGROUND, oClip);
            CellRow oCellRow = oRow as CellRow;
            if (oCellRow != null)
            {
                foreach (Cell oCell in oCellRow.Cells)
                {
                    if (oCell.m_bounds.IsEmpty || !oCell.Visible) continue;
                    oCell.Render(g, oRowClip);
                    if (oCell == m_currentCell && ShowFocusRectangle && Focused && m_editCell == null)
                    {
                        Rectangle r = Rectangle.Intersect(oCell.m_bounds, oRowClip);
                        if (!r.IsEmpty) ControlPaint.DrawFocusRectangle(g, new Rectangle(oCell.m_bounds.X, oCell.m_bounds.Y, oCell.m_bounds.Width - 1, oCell.m_bounds.Height - 1));
                    }
                }
            }
            oRow.RenderPhase(g, VisualGridElement.PHASE_PAINT, oClip);
            oRow.RenderPhase(g, VisualGridElement.PHASE_BORDERS, oClip);
            if (m_pane.Visible && oRow.RowSelector.Visible) oRow.RowSelector.Render(g, oClip);
            if (oLine.ExpanderX >= 0) PaintExpander(g, oLine, oClip);
        }

        private void PaintExpander(Graphics g, Line oLine, Rectangle oClip)
        {
            DataRow oRow = (DataRow)oLine.Row;
            Rectangle oBox = ExpanderBox(oLine);
            GraphicsState oState = g.Save();
            g.SetClip(oClip, CombineMode.Intersect);
            g.FillRectangle(SystemBrushes.Window, oBox);
            g.DrawRectangle(SystemPens.ControlDark, oBox);
            int yMid = oBox.Top + oBox.Height / 2, xMid = oBox.Left + oBox.Width / 2;
            g.DrawLine(SystemPens.ControlText, oBox.Left + 2, yMid, oBox.Right - 2, yMid);
            if (AllCollapsed(oRow)) g.DrawLine(SystemPens.ControlText, xMid, oBox.Top + 2, xMid, oBox.Bottom - 2);
            g.Restore(oState);
        }

        private Rectangle ExpanderBox(Line oLine)
        {
            Rectangle r = oLine.Row.m_bounds;
            int x = InnerClient.Left + oLine.ExpanderX + (EXPANDER_WIDTH - 9) / 2;
            return new Rectangle(x, r.Top + (r.Height - 9) / 2, 8, 8);
        }

        private static bool AllCollapsed(DataRow oRow)
        {
            foreach (DetailGrid oDetail in oRow.DetailGrids) if (!oDetail.Collapsed) return false;
            return true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        #region Hit testing and mouse

        /// <summary>The cell, row selector or row at a point of the grid's client area, or null.</summary>
        public VisualGridElement GetVisualGridElementAtPoint(Point point)
        {
            LayoutGrid();
            for (int i = m_placed.Count - 1; i >= 0; i--)
            {
                Row oRow = m_placed[i].Row;
                if (m_pane.Visible && oRow.RowSelector.Visible && oRow.RowSelector.m_bounds.Contains(point)) return oRow.RowSelector;
                if (!oRow.m_bounds.Contains(point)) continue;
                CellRow oCellRow = oRow as CellRow;
                if (oCellRow != null)
                {
                    foreach (Cell oCell in oCellRow.Cells)
                        if (oCell.m_bounds.Contains(point) && oCell.Visible) return oCell;
                }
                return oRow;
            }
            return null;
        }

        private Line LineAt(Point point)
        {
            foreach (Line oLine in m_placed)
            {
                Rectangle r = oLine.Row.m_bounds;
                if (point.Y >= r.Top && point.Y < r.Bottom) return oLine;
            }
            return null;
        }

        private Column ResizableColumnAt(Point point, VisualGridElement oElement)
        {
            ColumnManagerCell oCell = oElement as ColumnManagerCell;
            if (oCell == null || oCell.ParentColumn == null) return null;
            if (point.X >= oCell.m_bounds.Right - RESIZE_MARGIN) return oCell.ParentColumn;
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus && !Focused && m_editCell == null) Focus();
            VisualGridElement oElement = GetVisualGridElementAtPoint(e.Location);
            if (m_editCell != null && oElement != m_editCell)
            {
                m_editCell.LeaveEdit(true);
                if (m_editCell != null) return;
            }
            Line oLine = LineAt(e.Location);
            if (oLine != null && oLine.ExpanderX >= 0 && e.Button == MouseButtons.Left)
            {
                Rectangle oBox = ExpanderBox(oLine);
                oBox.Inflate(3, 3);
                if (oBox.Contains(e.Location))
                {
                    DataRow oRow = (DataRow)oLine.Row;
                    bool bExpand = AllCollapsed(oRow);
                    foreach (DetailGrid oDetail in oRow.DetailGrids) oDetail.Collapsed = !bExpand;
                    return;
                }
            }
            m_pressed = oElement;
            Column oResize = e.Button == MouseButtons.Left ? ResizableColumnAt(e.Location, oElement) : null;
            if (oResize != null)
            {
                m_resizing = oResize;
                m_resizeStartX = e.X;
                m_resizeStartWidth = oResize.Width;
                m_pressed = null;
                return;
            }
            m_wasCurrent = oElement != null && oElement == m_currentCell;
            Row oTarget = oElement is Cell ? ((Cell)oElement).ParentRow : (oElement is RowSelector ? ((RowSelector)oElement).Row : oElement as Row);
            if (oTarget != null && !(oTarget is ColumnManagerRow))
            {
                if (oTarget.CanBeCurrent)
                {
                    Cell oCell = oElement as Cell;
                    if (oCell != null && !oCell.CanBeCurrent) oCell = null;
                    SetCurrent(oTarget, oCell ?? CellOfColumn(oTarget, CurrentColumn));
                }
                if (e.Button == MouseButtons.Left || !m_selectedRows.Contains(oTarget)) Select(oTarget, ModifierKeys);
            }
            if (oElement != null) oElement.RaiseMouseDown(e);
            base.OnMouseDown(e);
        }

        private bool m_wasCurrent;

        /// <summary>Selects a row as a click with these modifier keys does under the selection mode.</summary>
        private void Select(Row oRow, Keys oModifiers)
        {
            if (!oRow.CanBeSelected || SelectionMode == SelectionMode.None) return;
            bool bMulti = SelectionMode == SelectionMode.MultiExtended || SelectionMode == SelectionMode.MultiSimple;
            if (SelectionMode == SelectionMode.MultiSimple || (bMulti && (oModifiers & Keys.Control) != 0))
            {
                if (m_selectedRows.Contains(oRow)) m_selectedRows.Remove(oRow);
                else m_selectedRows.Add(oRow);
                m_anchorRow = oRow;
            }
            else if (bMulti && (oModifiers & Keys.Shift) != 0 && m_anchorRow != null)
            {
                List<Line> oLines = ScrollLines();
                int a = oLines.FindIndex(l => l.Row == m_anchorRow), b = oLines.FindIndex(l => l.Row == oRow);
                if (a < 0 || b < 0) { m_selectedRows.SetOnly(oRow); return; }
                m_selectedRows.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++)
                    if (oLines[i].Row is DataRow) m_selectedRows.Add(oLines[i].Row);
            }
            else
            {
                m_selectedRows.SetOnly(oRow);
                m_anchorRow = oRow;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_resizing != null)
            {
                m_resizing.Width = Math.Max(1, m_resizeStartWidth + e.X - m_resizeStartX);
                return;
            }
            VisualGridElement oElement = GetVisualGridElementAtPoint(e.Location);
            Cursor = ResizableColumnAt(e.Location, oElement) != null ? Cursors.VSplit : Cursors.Default;
            SetHover(oElement);
            if (oElement != null) oElement.RaiseMouseMove(e);
            base.OnMouseMove(e);
        }

        private void SetHover(VisualGridElement oElement)
        {
            if (oElement == m_hover) return;
            VisualGridElement oOld = m_hover;
            m_hover = oElement;
            if (oOld != null) oOld.OnMouseLeave(EventArgs.Empty);
            if (oElement != null) oElement.OnMouseEnter(EventArgs.Empty);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetHover(null);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_resizing != null)
            {
                m_resizing = null;
                return;
            }
            VisualGridElement oElement = GetVisualGridElementAtPoint(e.Location);
            if (oElement != null) oElement.RaiseMouseUp(e);
            VisualGridElement oPressed = m_pressed;
            m_pressed = null;
            if (oElement != null && oElement == oPressed && e.Button == MouseButtons.Left)
            {
                ColumnManagerCell oHeader = oElement as ColumnManagerCell;
                if (oHeader != null && oHeader.ParentColumn != null && oHeader.ParentColumn.CanBeSorted) SortBy(oHeader.ParentColumn);
                oElement.RaiseClick();
                Cell oCell = oElement as Cell;
                if (oCell != null && m_wasCurrent && oCell == m_currentCell && !(oCell is ColumnManagerCell)) oCell.EnterEdit();
            }
            base.OnMouseUp(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            VisualGridElement oElement = GetVisualGridElementAtPoint(PointToClient(MousePosition));
            if (oElement != null)
            {
                oElement.RaiseDoubleClick();
                Cell oCell = oElement as Cell;
                if (oCell != null && oCell == m_currentCell && !(oCell is ColumnManagerCell) && m_editCell == null) oCell.EnterEdit();
            }
            base.OnDoubleClick(e);
        }

        /// <summary>A click on a column header: sorts by that column alone, or flips its direction.</summary>
        private void SortBy(Column oColumn)
        {
            DetailGrid oGroup = oColumn.ParentGrid;
            if (oGroup == null) return;
            if (oColumn.SortDirection == SortDirection.None)
            {
                if ((ModifierKeys & Keys.Control) == 0) oGroup.SortedColumns.Clear();
                oColumn.SortDirection = SortDirection.Ascending;
            }
            else
            {
                oColumn.SortDirection = oColumn.SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            VisualGridElement oElement = GetVisualGridElementAtPoint(PointToClient(new Point(e.X, e.Y)));
            if (oElement != m_dragOver && m_dragOver != null && m_dragOver.AllowDrop) m_dragOver.RaiseDragLeave();
            m_dragOver = oElement;
            if (oElement != null && oElement.AllowDrop) oElement.RaiseDragOver(e);
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            VisualGridElement oElement = GetVisualGridElementAtPoint(PointToClient(new Point(e.X, e.Y)));
            m_dragOver = null;
            if (oElement != null && oElement.AllowDrop) oElement.RaiseDragDrop(e);
            base.OnDragDrop(e);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            if (m_dragOver != null && m_dragOver.AllowDrop) m_dragOver.RaiseDragLeave();
            m_dragOver = null;
            base.OnDragLeave(e);
        }

        #endregion

        #region Keyboard

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (m_currentCell != null) m_currentCell.RaiseKeyDown(e);
            if (e.Handled) return;
            if (m_currentRow != null) m_currentRow.RaiseKeyDown(e);
            if (e.Handled) return;
            switch (e.KeyCode)
            {
                case Keys.Up: MoveCurrentRow(-1, e.Modifiers); e.Handled = true; break;
                case Keys.Down: MoveCurrentRow(1, e.Modifiers); e.Handled = true; break;
                case Keys.PageUp: MoveCurrentRow(-Math.Max(1, m_vScroll.LargeChange), e.Modifiers); e.Handled = true; break;
                case Keys.PageDown: MoveCurrentRow(Math.Max(1, m_vScroll.LargeChange), e.Modifiers); e.Handled = true; break;
                case Keys.Left: MoveCurrentColumn(-1); e.Handled = true; break;
                case Keys.Right: MoveCurrentColumn(1); e.Handled = true; break;
                case Keys.F2:
                    if (m_currentCell != null) m_currentCell.EnterEdit();
                    e.Handled = true;
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || m_currentCell == null || m_editCell != null || char.IsControl(e.KeyChar)) return;
            m_currentCell.EnterEdit();
            if (m_editCell != null && m_editEditor != null)
            {
                TextBoxBase oText = m_editEditor.Control as TextBoxBase;
                if (oText != null)
                {
                    oText.Text = e.KeyChar.ToString();
                    oText.SelectionStart = oText.Text.Length;
                }
                e.Handled = true;
            }
        }

        private void MoveCurrentRow(int iStep, Keys oModifiers)
        {
            List<Line> oLines = ScrollLines();
            int iIndex = oLines.FindIndex(l => l.Row == m_currentRow);
            int iTarget = iIndex;
            int iDirection = Math.Sign(iStep);
            int iRemaining = Math.Abs(iStep);
            for (int i = iIndex + iDirection; i >= 0 && i < oLines.Count && iRemaining > 0; i += iDirection)
            {
                if (oLines[i].Row.CanBeCurrent && !(oLines[i].Row is ColumnManagerRow)) { iTarget = i; iRemaining--; }
            }
            if (iTarget < 0 || iTarget == iIndex) return;
            Row oRow = oLines[iTarget].Row;
            SetCurrent(oRow, CellOfColumn(oRow, CurrentColumn));
            Select(oRow, oModifiers & Keys.Shift);
            oRow.BringIntoView();
        }

        private void MoveCurrentColumn(int iStep)
        {
            CellRow oRow = m_currentRow as CellRow;
            if (oRow == null || oRow.ParentGrid == null) return;
            List<Column> oOrder = oRow.ParentGrid.Columns.DisplayOrder;
            int i = m_currentCell == null ? (iStep > 0 ? -1 : oOrder.Count) : oOrder.IndexOf(m_currentCell.ParentColumn);
            for (i += iStep; i >= 0 && i < oOrder.Count; i += iStep)
            {
                Cell oCell = oRow.Cells[oOrder[i]];
                if (oOrder[i].Visible && oCell != null && oCell.CanBeCurrent)
                {
                    CurrentCell = oCell;
                    oCell.BringIntoView();
                    return;
                }
            }
        }

        #endregion

        #region Editing

        internal Cell EditedCell { get { return m_editCell; } }

        internal CellEditorManager EditedEditor { get { return m_editEditor; } }

        /// <summary>Shows the editor's control over the cell, holding the cell's value.</summary>
        internal void BeginCellEdit(Cell oCell, CellEditorManager oEditor)
        {
            if (m_currentCell != oCell) SetCurrent(oCell.ParentRow, oCell);
            oCell.BringIntoView();
            LayoutGrid();
            m_editCell = oCell;
            m_editEditor = oEditor;
            Control oControl = oEditor.Control;
            oEditor.SetControlValue(oCell.Value, oCell);
            Rectangle r = oCell.m_bounds;
            Borders oB = oCell.Borders;
            oControl.Bounds = new Rectangle(r.X, r.Y, Math.Max(1, r.Width - oB.Right), Math.Max(1, r.Height - oB.Bottom));
            if (oControl.Parent != this) Controls.Add(oControl);
            oControl.PreviewKeyDown += Editor_PreviewKeyDown;
            oControl.KeyDown += Editor_KeyDown;
            oControl.Leave += Editor_Leave;
            oControl.Visible = true;
            oControl.BringToFront();
            oControl.Focus();
            Invalidate();
        }

        /// <summary>Hides the editor's control.</summary>
        internal void EndCellEdit()
        {
            if (m_editEditor == null) { m_editCell = null; return; }
            Control oControl = m_editEditor.Control;
            oControl.PreviewKeyDown -= Editor_PreviewKeyDown;
            oControl.KeyDown -= Editor_KeyDown;
            oControl.Leave -= Editor_Leave;
            bool bHadFocus = oControl.ContainsFocus;
            m_editCell = null;
            m_editEditor = null;
            oControl.Visible = false;
            Controls.Remove(oControl);
            if (bHadFocus && CanFocus) Focus();
            Invalidate();
        }

        private void Editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab) e.IsInputKey = true;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            Cell oCell = m_editCell;
            if (oCell == null) return;
            if (e.KeyCode == Keys.Enter) { oCell.LeaveEdit(true); e.Handled = true; e.SuppressKeyPress = true; }
            else if (e.KeyCode == Keys.Escape) { oCell.LeaveEdit(false); e.Handled = true; e.SuppressKeyPress = true; }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            if (m_editCell != null) m_editCell.LeaveEdit(true);
        }

        #endregion
    }
}
