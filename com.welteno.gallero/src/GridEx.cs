/*
 * Extends the Xceed grid with a right-click column menu, per-column colour and font settings,
 * user-defined columns, type-ahead and find-box row search, clipboard copy and multi-row paste,
 * and a manual header-row sort for value-row layouts. InitGrid builds the manager row and columns
 * from saved SvGridData. Init then wires the manager cells, the search drop-down, language
 * translation and the line brushes, and most handlers depend on both having run. Selection is kept
 * in oSelRows across a sort. Nearly every method catches its own exceptions and logs them through
 * AppMain, so a failure ends only that step.
 */
using Xceed.Grid;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Linq;
using Xceed.Utils.Collections;
using Xceed.Grid.Collections;
using System.Text;

namespace com.welteno.gallero
{
    /// <summary>
    /// Flags such as IsValueRow, ColumnZero, ForceSort and ManagerRowLocation must be set before
    /// Init runs, because Init reads them once while attaching handlers and does not revisit them
    /// later.
    /// </summary>
    public class GridEx : GridControl, IGrid
    {
        #region Props

        /// <summary>
        /// Holds 100; besides its name, Init also uses it as the type-ahead timer interval in
        /// milliseconds.
        /// </summary>
        public const int GRID_MIN_HEIGHT = 100;

        private string PRI_sFriendlyName;
        /// <summary>
        /// Holds only 0 or 1, because the ColumnZero setter ignores other values. The fitting loops
        /// start at this column index, and a value of 1 makes Init pin the "Image" column to
        /// visible index 0.
        /// </summary>
        private int PRI_iColZero;
        private int PRI_iColMax;
        private bool PRI_bRestrictColumns;
        /// <summary>
        /// Set by TickMenuItem when the "Size Columns to Fit Window" item is ticked and cleared
        /// when it is unticked; RepositionColumns refits the columns only while it is true.
        /// </summary>
        private bool PRI_bFitWindow;
        private bool PRI_bImageColumn;
        /// <summary>
        /// Index into FixedHeaderRows of the column manager row; Init, WireForCustomColumn,
        /// UnWireForCustomColumn and OnSelectLanguage all index FixedHeaderRows with it.
        /// </summary>
        private int PRI_iManagerRowLocation;
        /// <summary>
        /// When true, rows live in HeaderRows as value rows and text rows instead of DataRows;
        /// search, copy, select-all, content fitting and the header-click sort all branch on it.
        /// </summary>
        private bool PRI_bValueRow;
        /// <summary>
        /// Raised by a left mouse-down on a manager cell in data-row mode; oDataCol_Sorted consumes
        /// it to restore the selection saved just before the sort.
        /// </summary>
        private bool PRI_bManMouseDown;
        /// <summary>
        /// When true, Init and the wiring methods attach oCell_Click to manager cells, which sorts
        /// header rows manually.
        /// </summary>
        private bool PRI_bForceSort;
        private bool PRI_bColEditable;
        private bool PRI_bInterceptArrow;
        private bool PRI_bStreamingOn;

        /// <summary>
        /// Remembers whether the open column colour picker edits fore or back colour, so the
        /// picker's Apply callback (oColorPickerApply) knows which one to change.
        /// </summary>
        private SvGridDataPos PRI_oApplyScope;

        private ToolStripMenuItem PRI_oMnuAddRemove;
        private ToolStripItem PRI_oMnuSepColCol1;
        private ToolStripItem PRI_oMnuSepColCol2;
        private ToolStripItem PRI_oMnuSepColCol3;
        private ToolStripItem PRI_oMnuSepCustom;
        private ToolStripMenuItem PRI_oMnuAddColumn;
        private ToolStripMenuItem PRI_oMnuUpdateColumn;
        private ToolStripMenuItem PRI_oMnuDeleteColumn;
        private ToolStripMenuItem PRI_oMnuForeColor;
        private ToolStripMenuItem PRI_oMnuBackColor;
        private ToolStripMenuItem PRI_oMnuFont;
        private ToolStripMenuItem PRI_oMnuBackColorReset;
        private ToolStripMenuItem PRI_oMnuForeColorReset;
        private ToolStripMenuItem PRI_oMnuFontReset;
        private ToolStripMenuItem PRI_oMnuSizeFit;
        private ToolStripMenuItem PRI_oMnuSizeContent;
        private ToolStripMenuItem PRI_oMnuSizeHeader;
        private ToolStripMenuItem PRI_oMnuWidth;
        private ToolStripMenuItem PRI_oMnuFind;
        private ToolStripMenuItem PRI_oMnuClear;

        private bool PRI_bDrawHzLine;
        private bool PRI_bDrawVtLine;
        /// <summary>
        /// Shifted by Ctrl+Up and Ctrl+Down in ProcessCmdKey and wrapped back to 0 when its
        /// magnitude reaches PRI_iHzFreq.
        /// </summary>
        private int PRI_iHzLineOffset;
        private int PRI_iVtLineOffset;

        private Timer PRI_oTimer;
        /// <summary>
        /// Counts 100 ms timer ticks since the last type-ahead key; at 8 ticks the typed prefix is
        /// discarded.
        /// </summary>
        private int PRI_iCount;
        private bool PRI_bDisableSortIndication;

        public static bool PUB_bCustomDraw = true;

        private bool PRI_bCustomRowThumb;
        private Search PRI_oSearch;
        private ToolStripControlHostEx PRI_oSearchHost;
        private ToolStripDropDown PRI_oSearchDp;
        /// <summary>
        /// True only while the search drop-down has turned HideSelection off; SearchDp_Closed uses
        /// it to switch HideSelection back on.
        /// </summary>
        private bool PRI_bResetToHideSelection;
        private bool PRI_bShowContextMenu = true;

        private Panel PRI_oPnlWidth;
        private Numeric PRI_oNmWidth;
        private ToolStripControlHostEx PRI_oWidthHost;

        /// <summary>
        /// Static, so one pause state is shared by every GridEx; the PauseStreaming setter raises
        /// OnPauseStreaming when it changes.
        /// </summary>
        private static bool PRI_bPauseStreaming;
        private bool PRI_bAttachToData = true;

        private bool PRI_bStreamHeader;
        /// <summary>
        /// Once ResetColumnSettingsForRO sets it, the Add/Remove menu item opens the read-only
        /// settings form, and RemoveClickHandlers detaches that handler instead of the normal one.
        /// </summary>
        private bool PRI_bReadOnlyCols;
        /// <summary>
        /// Becomes true after InitGrid has assigned the saved font to the grid, and is never reset.
        /// </summary>
        private bool PRI_bAppliedFont;

        /// <summary>
        /// Wrap limit for PRI_iHzLineOffset. With the default of 1, every Ctrl+Up or Ctrl+Down
        /// brings the offset straight back to 0.
        /// </summary>
        private int PRI_iHzFreq = 1;
        private int PRI_iVtFreq = 1;
        private Color PRI_oHzColor = Color.Gainsboro;
        private Color PRI_oVtColor = Color.Gainsboro;

        private ContextMenuStrip PRI_oMenu = new ContextMenuStrip();
        /// <summary>
        /// Upper-cased characters typed so far while a read-only cell is current; OnKeyPress
        /// matches rows against it as a prefix and Tm_Tick clears it.
        /// </summary>
        private string PRI_sSuggestedText = string.Empty;
        private int PRI_iStreamFreq = -1;
        private int PRI_iMidValue = -1;
        private int PRI_iMidColumn = -1;
        /// <summary>
        /// Reset to -1 together with iDelta by oCell_MouseUp; nothing else in this class reads or
        /// writes either field.
        /// </summary>
        private int iLastIndex = -1;
        private int iDelta = -1;
        /// <summary>
        /// Snapshot of the selected rows taken by SaveSelection and consumed, then set to null, by
        /// ReInstateSelection; it stays null when KeepSelection is off or nothing was selected.
        /// </summary>
        private List<Row> oSelRows;

        /// <summary>
        /// Static event, so a handler attached through any grid hears pause changes made from
        /// anywhere.
        /// </summary>
        public static event Action OnPauseStreaming;

        /// <summary>
        /// Raised with the new column's field name after it is inserted into Columns but before
        /// WireForCustomColumn runs.
        /// </summary>
        public event Action<string> OnCustomColumnAdded;
        public event Action<string> OnCustomColumnBeforeRemoved;
        public event Action<string> OnCustomColumnAfterRemoved;
        /// <summary>
        /// Raised only when a column's back colour is reset; the fore colour reset raises no event.
        /// </summary>
        public event Action<string> OnColBackColorReset;

        #endregion

        /// <summary>
        /// Read-only outside the class; InitGrid is the only place that sets the backing flag.
        /// </summary>
        public bool AppliedFont {
            #region AppliedFont
            get { 
                return PRI_bAppliedFont;
            }
            #endregion
        }

        #region Constructor

        /// <summary>
        /// Sets the static custom-draw flag to true when the type is first used, the same value its
        /// initializer gives it.
        /// </summary>
        static GridEx()
        {
            #region cctor
            try
            {
                PUB_bCustomDraw = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Builds only the context menu; the caller must still run InitGrid and Init to create
        /// columns, wire the manager cells and set up search.
        /// </summary>
        public GridEx()
        {
            #region .ctor
            try
            {
                InitMenu();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        #endregion

        #region Custom Props

        public string FriendlyName
        {
            #region FriendlyName
            get { return PRI_sFriendlyName; }
            set { PRI_sFriendlyName = value; }
            #endregion
        }

        /// <summary>
        /// Any value outside 0..1 is dropped without notice, so the previous value is kept.
        /// </summary>
        public int ColumnZero
        {
            #region ColumnZero
            get { return PRI_iColZero; }
            set
            {
                if (value < 0 || value > 1)
                    return;

                PRI_iColZero = value;
            }
            #endregion
        }

        public int ColumnMax
        {
            #region ColumnMax
            get { return PRI_iColMax; }
            set
            {
                PRI_iColMax = value;
            }
            #endregion
        }

        public bool ImageColumn
        {
            #region ImageColumn
            get { return PRI_bImageColumn; }
            set { PRI_bImageColumn = value; }
            #endregion
        }

        public bool RestrictColumns
        {
            #region RestrictColumns
            get { return PRI_bRestrictColumns; }
            set { PRI_bRestrictColumns = value; }
            #endregion
        }

        public bool IsValueRow
        {
            #region IsValueRow
            get
            {
                return PRI_bValueRow;
            }
            set { PRI_bValueRow = value; }
            #endregion
        }

        public bool ForceSort
        {
            #region ForceSort
            get { return PRI_bForceSort; }
            set { PRI_bForceSort = value; }
            #endregion
        }

        public int ManagerRowLocation
        {
            #region ManagerRowLocation
            get { return PRI_iManagerRowLocation; }
            set
            {
                PRI_iManagerRowLocation = value;
            }
            #endregion
        }

        public bool IsColumnEditable
        {
            #region IsColumnEditable
            get { return PRI_bColEditable; }
            set { PRI_bColEditable = value; }
            #endregion
        }

        /// <summary>
        /// Returns null when there are no header rows; otherwise the last one in HeaderRows order.
        /// </summary>
        public Row LastHeaderRow
        {
            #region LastHeaderRow
            get
            {
                if (HeaderRows.Count > 0)
                    return HeaderRows[HeaderRows.Count - 1];
                return null;
            }
            #endregion
        }

        public bool InterceptArrow
        {
            #region InterceptArrow
            get { return PRI_bInterceptArrow; }
            set { PRI_bInterceptArrow = value; }
            #endregion
        }

        public bool HzLine
        {
            #region HzLine
            get { return PRI_bDrawHzLine; }
            set { PRI_bDrawHzLine = value; }
            #endregion
        }

        public bool VtLine
        {
            #region VtLine
            get { return PRI_bDrawVtLine; }
            set { PRI_bDrawVtLine = value; }
            #endregion
        }

        public int HzLineOffset
        {
            #region HzLineOffset
            get { return PRI_iHzLineOffset; }
            set { PRI_iHzLineOffset = value; }
            #endregion
        }

        public int VtLineOffset
        {
            #region VtLineOffset
            get { return PRI_iVtLineOffset; }
            set { PRI_iVtLineOffset = value; }
            #endregion
        }

        public bool AttachToData
        {
            #region AttachToData
            get { return PRI_bAttachToData; }
            set { PRI_bAttachToData = value; }
            #endregion
        }

        public int HzFreq
        {
            #region HzFreq
            get { return PRI_iHzFreq; }
            set { PRI_iHzFreq = value; }
            #endregion
        }

        public int VtFreq
        {
            #region VtFreq
            get { return PRI_iVtFreq; }
            set { PRI_iVtFreq = value; }
            #endregion
        }

        public int MidValue
        {
            #region MidValue
            get { return PRI_iMidValue; }
            set { PRI_iMidValue = value; }
            #endregion
        }

        public int StreamFrequency
        {
            #region StreamFrequency
            get { return PRI_iStreamFreq; }
            set { PRI_iStreamFreq = value; }
            #endregion
        }

        public int MidColumn
        {
            #region MidColumn
            get { return PRI_iMidColumn; }
            set { PRI_iMidColumn = value; }
            #endregion
        }

        public Color HzColor
        {
            #region HzColor
            get { return PRI_oHzColor; }
            set { PRI_oHzColor = value; }
            #endregion
        }

        public Color VtColor
        {
            #region VtColor
            get { return PRI_oVtColor; }
            set { PRI_oVtColor = value; }
            #endregion
        }

        public bool DisableSortIndication
        {
            #region DisableSortIndication
            get { return PRI_bDisableSortIndication; }
            set { PRI_bDisableSortIndication = value; }
            #endregion
        }

        public bool CustomRowThumb
        {
            #region CustomRowThumb
            get { return PRI_bCustomRowThumb; }
            set { PRI_bCustomRowThumb = value; }
            #endregion
        }

        public bool ShowContextMenu
        {
            #region ShowContextMenu
            get
            {
                return PRI_bShowContextMenu;
            }
            set { PRI_bShowContextMenu = value; }
            #endregion
        }

        /// <summary>
        /// Static, acting on the shared pause flag for all grids.
        /// </summary>
        public static bool PauseStreaming
        {
            #region PauseStreaming
            get { return PRI_bPauseStreaming; }
            set
            {
                // The event fires only on an actual change, so setting the same value twice raises
                // it once.
                if (PRI_bPauseStreaming != value)
                {
                    PRI_bPauseStreaming = value;
                    if (OnPauseStreaming != null)
                        OnPauseStreaming();
                }
            }
            #endregion
        }

        public bool StreamHeader
        {
            #region StreamHeader
            get { return PRI_bStreamHeader; }
            set { PRI_bStreamHeader = value; }
            #endregion
        }

        public bool StreamingOn
        {
            #region StreamingOn
            get
            {
                return PRI_bStreamingOn;
            }
            set { PRI_bStreamingOn = value; }
            #endregion
        }

        #endregion

        #region Column Related

        /// <summary>
        /// Returns the grid's own column list; the catch returns null only if reading Columns
        /// throws.
        /// </summary>
        public ColumnList GetColumns()
        {
            #region GetColumns
            try
            {
                return this.Columns;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Shows the separator and the create, update and delete column items; InitMenu hides them
        /// by default, and DecideMenuItems later limits update and delete to user-defined columns.
        /// </summary>
        public void EnableCustomColumns()
        {
            #region EnableCustomColumns
            try
            {
                PRI_oMnuSepCustom.Visible = true;
                PRI_oMnuAddColumn.Visible = true;
                PRI_oMnuUpdateColumn.Visible = true;
                PRI_oMnuDeleteColumn.Visible = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Called at the end of menu construction so custom-column items stay hidden until
        /// EnableCustomColumns is called.
        /// </summary>
        private void DisableCustomColumns()
        {
            #region DisableCustomColumns
            try
            {
                PRI_oMnuSepCustom.Visible = false;
                PRI_oMnuAddColumn.Visible = false;
                PRI_oMnuUpdateColumn.Visible = false;
                PRI_oMnuDeleteColumn.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Shows every colour and font item for the column, with each tick showing whether that
        /// setting is the column's own rather than inherited.
        /// </summary>
        public void EnableAllColumns(ColumnEx oCol)
        {
            #region EnableAllColumns
            try
            {
                PRI_oMnuSepColCol1.Visible = true;

                PRI_oMnuBackColor.Visible = true;
                // Ticked when the column has its own back colour, which InitGrid and the colour
                // picker record through BackColorUserDefined.
                PRI_oMnuBackColor.Checked = oCol.BackColorUserDefined;
                PRI_oMnuBackColorReset.Visible = true;

                PRI_oMnuSepColCol2.Visible = true;

                PRI_oMnuForeColor.Visible = true;
                PRI_oMnuForeColor.Checked = oCol.ForeColorUserDefined;
                PRI_oMnuForeColorReset.Visible = true;

                PRI_oMnuSepColCol3.Visible = true;

                PRI_oMnuFont.Visible = true;
                PRI_oMnuFont.Checked = !oCol.IsFontAmbient;
                PRI_oMnuFontReset.Visible = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Used for FontOnly columns: hides the back and fore colour items and their separators,
        /// and leaves only the font item and its reset.
        /// </summary>
        private void DisableColorColumns(ColumnEx oCol)
        {
            #region DisableColorColumns
            try
            {
                PRI_oMnuSepColCol1.Visible = false;

                PRI_oMnuBackColor.Visible = false;
                PRI_oMnuBackColorReset.Visible = false;

                PRI_oMnuSepColCol2.Visible = false;

                PRI_oMnuForeColor.Visible = false;
                PRI_oMnuForeColorReset.Visible = false;

                PRI_oMnuSepColCol3.Visible = true;

                PRI_oMnuFont.Visible = true;
                PRI_oMnuFont.Checked = !oCol.IsFontAmbient;
                PRI_oMnuFontReset.Visible = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Used for ColorOnly columns: both colour groups stay visible and the font group is
        /// hidden.
        /// </summary>
        private void DisableFontColumns(ColumnEx oCol)
        {
            #region DisableFontColumns
            try
            {
                PRI_oMnuSepColCol1.Visible = true;

                PRI_oMnuBackColor.Visible = true;
                PRI_oMnuBackColor.Checked = oCol.BackColorUserDefined;
                PRI_oMnuBackColorReset.Visible = true;

                PRI_oMnuSepColCol2.Visible = true;

                PRI_oMnuForeColor.Visible = true;
                PRI_oMnuForeColor.Checked = oCol.ForeColorUserDefined;
                PRI_oMnuForeColorReset.Visible = true;

                PRI_oMnuSepColCol3.Visible = false;

                PRI_oMnuFont.Visible = false;
                PRI_oMnuFontReset.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Used for BackColorOnly columns: only the back colour item, its reset and the first
        /// separator remain.
        /// </summary>
        private void DisableForeColorAndFontColumns(ColumnEx oCol)
        {
            #region DisableForeColorAndFontColumns
            try
            {
                PRI_oMnuSepColCol1.Visible = true;

                PRI_oMnuBackColor.Visible = true;
                PRI_oMnuBackColor.Checked = oCol.BackColorUserDefined;
                PRI_oMnuBackColorReset.Visible = true;

                PRI_oMnuSepColCol2.Visible = false;

                PRI_oMnuForeColor.Visible = false;
                PRI_oMnuForeColorReset.Visible = false;

                PRI_oMnuSepColCol3.Visible = false;

                PRI_oMnuFont.Visible = false;
                PRI_oMnuFontReset.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Clears selected rows and also the current cell and current row, unlike
        /// ClearSomeSelection; the Clear Selection menu item (F5) uses it.
        /// </summary>
        public void ClearAllSelection()
        {
            #region ClearAllSelection
            try
            {
                SelectedRows.Clear();
                CurrentCell = null;
                CurrentRow = null;
                Update();
                UpdateRectangles();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Clears only selected rows, keeping the current cell; a non-right mouse-down on the grid
        /// calls it.
        /// </summary>
        public void ClearSomeSelection()
        {
            #region ClearSomeSelection
            try
            {
                SelectedRows.Clear();
                Update();
                UpdateRectangles();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Refits column widths to the window only while fit-window mode is on; otherwise widths
        /// are left alone.
        /// </summary>
        public void RepositionColumns()
        {
            #region RepositionColumns
            try
            {
                if (PRI_bFitWindow)
                    FitWindow();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        public void UpdateDetail()
        {

        }

        /// <summary>
        /// Must run after InitGrid, because it looks up the manager row at ManagerRowLocation in
        /// FixedHeaderRows and attaches handlers to each of its cells and columns.
        /// </summary>
        public void Init()
        {
            #region Init
            try
            {
                // The timer drives type-ahead expiry: with a 100 ms interval and a limit of 8
                // ticks in Tm_Tick, a typed prefix lapses about 800 ms after the last key.
                PRI_oTimer = new Timer();
                PRI_oTimer.Interval = GRID_MIN_HEIGHT;
                PRI_oTimer.Tick += new System.EventHandler(Tm_Tick);

                this.UIStyle = (Xceed.UI.UIStyle)1;

                ColumnManagerRow oMgrRow;
                // Without a manager row at that position the method returns here, before the grid
                // mouse handler, search defaults, language subscription and brushes below are set
                // up.
                if (this.FixedHeaderRows.Count > PRI_iManagerRowLocation)
                    oMgrRow = (ColumnManagerRow)this.FixedHeaderRows[PRI_iManagerRowLocation];
                else
                    return;

                foreach (ColumnManagerCell oCell in oMgrRow.Cells)
                {
                    oCell.MouseEnter += new EventHandler(GdManCellMouseEnter);
                    oCell.MouseLeave += new EventHandler(GdManCellMouseLeave);
                    oCell.MouseDown += new MouseEventHandler(GdManCellMouseDown);

                    // In data-row mode the grid sorts itself, so the column's SortDirectionChanged
                    // event is used only to restore the selection afterwards.
                    if (!PRI_bValueRow)
                        oCell.ParentColumn.SortDirectionChanged += new EventHandler(oDataCol_Sorted);

                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oCell.ForeColor = Color.Black;
                    oCell.BackColor = SystemColors.Control;
                    // With ForceSort, clicking a manager cell runs the manual header-row sort in
                    // oCell_Click.
                    if (ForceSort)
                        oCell.Click += new EventHandler(oCell_Click);
                }

                ((Xceed.Grid.Row)oMgrRow).RowSelector.MouseDown += new MouseEventHandler(GdManCellMouseDown);
                // Handles right-click menus and selection clearing for clicks outside the manager
                // row.
                this.MouseDown += new MouseEventHandler(GridEx_MouseDown);

                // In value-row mode a column sort-direction change re-sorts HeaderRows through
                // oColumn_SortDirectionChanged.
                if (IsValueRow)
                    foreach (Column oCol in Columns)
                    {
                        oCol.SortDirectionChanged += new EventHandler(oColumn_SortDirectionChanged);
                    }

                // With a leading image column, each column's visible-index change is checked so
                // the "Image" column stays first.
                if (PRI_iColZero == 1)
                    for (int ii = 0; ii < Columns.Count; ii++)
                        Columns[ii].VisibleIndexChanged += GdColVisibleIndexChanged;

                InitSearchDefaults();

                // Subscribes to the static language event; OnSelectLanguage and Dispose remove the
                // subscription, since the static event keeps a reference to this grid.
                Localized.OnSelectLanguage += new Action(OnSelectLanguage);

                // If a language is already active, headers are translated now. BeginInvoke needs a
                // window handle, so before one exists the call waits for HandleCreated.
                if (Localized.PUB_sCurr != null)
                {
                    if (IsHandleCreated)
                        BeginInvoke(new Action(OnSelectLanguage));
                    else
                        this.HandleCreated += new EventHandler(GdHandleCreated);
                }

                // Builds the line brushes from the current HzLine, VtLine and colour settings.
                SetBrushes();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Runs when a column's sort direction changes in data-row mode. It restores the selection
        /// only if a left mouse-down on a manager cell led to the sort. BeginInvoke queues the
        /// restore to run after the current event handling finishes.
        /// </summary>
        private void oDataCol_Sorted(object oSender, EventArgs oArgs)
        {
            #region oDataCol_Sorted
            try
            {
                if (PRI_bManMouseDown)
                {
                    PRI_bManMouseDown = false;
                    BeginInvoke((Action)ReInstateSelection);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Copies the current selected rows into oSelRows for ReInstateSelection; the global
        /// KeepSelection option must be on, otherwise oSelRows is left untouched.
        /// </summary>
        public void SaveSelection()
        {
            #region SaveSelection
            try
            {
                if (!AppMain.PUB_oGlobalOptions.KeepSelection)
                    return;

                if (SelectedRows.Count > 0)
                {
                    oSelRows = new List<Row>();
                    for (int ii = 0; ii < SelectedRows.Count; ii++)
                        oSelRows.Add(SelectedRows[ii]);
                }
                else
                    oSelRows = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Makes the first saved row current, reselects all saved rows and scrolls the current row
        /// into view. When nothing was saved, the selection is cleared instead. The snapshot is
        /// always dropped afterwards, so each save is restored at most once.
        /// </summary>
        public void ReInstateSelection()
        {
            #region ReInstateSelection
            try
            {
                if (!AppMain.PUB_oGlobalOptions.KeepSelection)
                    return;

                if (oSelRows != null && oSelRows.Count > 0)
                {
                    // The current row is set before the selection is rebuilt, and it is the row
                    // that BringIntoView scrolls to below.
                    CurrentRow = oSelRows[0];
                    SelectedRows.Clear();

                    for (int ii = 0; ii < oSelRows.Count; ii++)
                        SelectedRows.Add(oSelRows[ii]);

                    CurrentRow.BringIntoView();

                }
                else
                    SelectedRows.Clear();

                // Drops the snapshot so a later sort without a new SaveSelection restores nothing.
                oSelRows = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private SolidBrush PRI_oVtBrush;
        private SolidBrush PRI_oHzBrush;

        public SolidBrush VtBrush
        {
            get { return PRI_oVtBrush; }
        }

        public SolidBrush HzBrush
        {
            get { return PRI_oHzBrush; }
        }

        /// <summary>
        /// Disposes any old brushes, then creates a brush only for each line kind that is switched
        /// on, so VtBrush or HzBrush is null while its line is off. The colour and line setters do
        /// not rebuild brushes, so call this after changing them.
        /// </summary>
        public void SetBrushes()
        {
            #region SetBrushes
            try
            {
                DisposeBrush();

                if (VtLine)
                    PRI_oVtBrush = new SolidBrush(PRI_oVtColor);

                if (HzLine)
                    PRI_oHzBrush = new SolidBrush(PRI_oHzColor);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Disposes each brush once and nulls the field, so repeated calls, including the one from
        /// Dispose, do nothing further.
        /// </summary>
        private void DisposeBrush()
        {
            #region DisposeBrush
            try
            {
                if (PRI_oVtBrush != null)
                {
                    PRI_oVtBrush.Dispose();
                    PRI_oVtBrush = null;
                }

                if (PRI_oHzBrush != null)
                {
                    PRI_oHzBrush.Dispose();
                    PRI_oHzBrush = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Gives a newly added column's manager cell the same mouse handlers, alignment and colours
        /// that Init gives the original cells, then translates its title. It throws, and the throw
        /// is logged, when the manager row or the cell for sFieldName is missing.
        /// </summary>
        public void WireForCustomColumn(string sFieldName)
        {
            #region WireForCustomColumn
            try
            {
                ColumnManagerRow oMgrRow = this.FixedHeaderRows[PRI_iManagerRowLocation] as ColumnManagerRow;
                ColumnManagerCell oCell = oMgrRow.Cells[sFieldName] as ColumnManagerCell;

                oCell.MouseEnter += new EventHandler(GdManCellMouseEnter);
                oCell.MouseLeave += new EventHandler(GdManCellMouseLeave);
                oCell.MouseDown += new MouseEventHandler(GdManCellMouseDown);

                oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oCell.ForeColor = Color.Black;
                oCell.BackColor = SystemColors.Control;

                if (ForceSort)
                    oCell.Click += new EventHandler(oCell_Click);

                // Looks the column up by the cell's field name so its TranslatedTitle follows the
                // current language.
                TranslateColumn(Columns[oCell.FieldName] as ColumnEx);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Chooses the source text in a fixed order: no active language clears TranslatedTitle;
        /// otherwise BaseText plus AdditionalText, then DisplayTitle, then Title with trailing
        /// spaces removed, then FieldName. For example, BaseText "Size" with AdditionalText " (KB)"
        /// becomes the translation of "Size" followed by " (KB)".
        /// </summary>
        public void TranslateColumn(ColumnEx oCol)
        {
            #region TranslateColumn
            try
            {
                if (Localized.PUB_sCurr == null)
                    oCol.TranslatedTitle = null;
                else if (oCol.BaseText != null)
                    oCol.TranslatedTitle = Localized.GetValue(oCol.BaseText) + oCol.AdditionalText;
                else if (oCol.DisplayTitle != null)
                    oCol.TranslatedTitle = Localized.GetValue(oCol.DisplayTitle);
                else
                {
                    string sTxt = (oCol.Title != null) ? oCol.Title.TrimEnd() : oCol.FieldName;
                    oCol.TranslatedTitle = Localized.GetValue(sTxt);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Detaches the handlers added by WireForCustomColumn. A new delegate to the same method on
        /// the same instance compares equal, so the -= removes the earlier subscription.
        /// </summary>
        public void UnWireForCustomColumn(string sFieldName)
        {
            #region UnWireForCustomColumn
            try
            {
                ColumnManagerRow oMgrRow = this.FixedHeaderRows[PRI_iManagerRowLocation] as ColumnManagerRow;
                ColumnManagerCell oCell = oMgrRow.Cells[sFieldName] as ColumnManagerCell;

                oCell.MouseEnter -= new EventHandler(GdManCellMouseEnter);
                oCell.MouseLeave -= new EventHandler(GdManCellMouseLeave);
                oCell.MouseDown -= new MouseEventHandler(GdManCellMouseDown);

                if (ForceSort)
                    oCell.Click -= new EventHandler(oCell_Click);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Fires once: it unsubscribes itself, then queues the header translation now that a handle
        /// exists for BeginInvoke.
        /// </summary>
        private void GdHandleCreated(object oSender, EventArgs oArgs)
        {
            #region GdHandleCreated
            try
            {
                this.HandleCreated -= new EventHandler(GdHandleCreated);
                this.BeginInvoke(new Action(OnSelectLanguage));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Re-translates every column title with the same order of preference as TranslateColumn,
        /// then invalidates the manager row so the headers repaint. The loop casts each column to
        /// ColumnEx, so a plain Column makes it throw and the exception is logged.
        /// </summary>
        protected void OnSelectLanguage()
        {
            #region OnSelectLanguage
            try
            {
                // A disposed grid can still be reached through the static language event; it
                // unsubscribes here and skips the work.
                if (this.IsDisposed || this.Disposing)
                {
                    Localized.OnSelectLanguage -= new Action(OnSelectLanguage);
                    return;
                }

                foreach (ColumnEx oCol in Columns)
                {
                    if (Localized.PUB_sCurr == null)
                        oCol.TranslatedTitle = null;
                    else if (oCol.BaseText != null)
                        oCol.TranslatedTitle = Localized.GetValue(oCol.BaseText) + oCol.AdditionalText;
                    else if (oCol.DisplayTitle != null)
                        oCol.TranslatedTitle = Localized.GetValue(oCol.DisplayTitle);
                    else
                    {
                        string sTxt = (oCol.Title != null) ? oCol.Title.TrimEnd() : oCol.FieldName;
                        oCol.TranslatedTitle = Localized.GetValue(sTxt);
                    }
                }
                this.FixedHeaderRows[this.ManagerRowLocation].Invalidate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Sets the current column and loads its width into the width box. The column must belong
        /// to CurrentGrid, which may be a detail grid rather than this one.
        /// </summary>
        private void SetCurrentCell(ColumnManagerCell oCell)
        {
            #region SetCurrentCell
            try
            {
                if (oCell != null && CurrentGrid != null && CurrentGrid.Columns.Contains(oCell.ParentColumn))
                {
                    this.CurrentColumn = oCell.ParentColumn;
                    // The width menu is not yet visible at this point, so the numeric box's
                    // ValueChanged handler ignores this value and the column is not resized.
                    PRI_oNmWidth.Value = CurrentColumn.Width;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// A right-click opens the context menu unless ShowContextMenu is false; any other button
        /// clears the row selection but keeps the current cell.
        /// </summary>
        private void GridEx_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            #region GridEx_MouseDown
            try
            {
                if (oArgs.Button == MouseButtons.Right)
                {
                    if (PRI_bShowContextMenu)
                        ShowMenu();
                }
                else
                    ClearSomeSelection();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Returns the first visible row's index in DataRows for a data row, or its position in
        /// HeaderRows for a value row. It returns -1 when no row is visible or the row is some
        /// other kind.
        /// </summary>
        public int GetScrollPos()
        {
            #region GetScrollPos
            try
            {
                if (this.FirstVisibleRow == null)
                    return -1;

                if (this.FirstVisibleRow is Xceed.Grid.DataRow)
                    return (this.FirstVisibleRow as Xceed.Grid.DataRow).Index;
                else if (this.FirstVisibleRow as Xceed.Grid.ValueRow != null)
                    return this.HeaderRows.IndexOf(this.FirstVisibleRow as Xceed.Grid.ValueRow);

                return -1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return -1;
            }
            #endregion
        }

        public void FixToolTip()
        {

        }

        /// <summary>
        /// Reflection-based teardown. It looks up private fields by name on the type one level
        /// above the runtime type, empties three manager objects field by field, and nulls several
        /// element references. If a field is missing, GetField returns null and the next call
        /// throws; the empty catch then ends the method, so the remaining fields are left as they
        /// are.
        /// </summary>
        private void doDisposeObjectCollection(object oObject)
        {

            #region doDisposeObjectCollection
            try
            {
                FieldInfo oField;
                BindingFlags oBindFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                Type oType = oObject.GetType();

                // Only one level up is read, so for a GridEx instance the fields are looked up on
                // GridControl.
                oType = oType.BaseType;

                oField = oType.GetField("m_scrollManager", oBindFlags);
                // Each manager's own fields are nulled first, and then the manager reference
                // itself is cleared.
                doDisposeObjectCollection2(oField.GetValue(oObject));
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_paintManager", oBindFlags);
                doDisposeObjectCollection2(oField.GetValue(oObject));
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_printManager", oBindFlags);
                doDisposeObjectCollection2(oField.GetValue(oObject));
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_dragDropGridElement", oBindFlags);
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_gridElementOnMouseDown", oBindFlags);
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_lastDragOverTarget", oBindFlags);
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_lastMouseMoveTarget", oBindFlags);
                oField.SetValue(oObject, null);

                oField = oType.GetField("m_rootGrid", oBindFlags);
                oField.SetValue(oObject, null);
            }
            catch
            { }

            #endregion
        }

        /// <summary>
        /// Sets every instance field that GetFields reports for the object's runtime type to null.
        /// The first failure ends the loop without notice.
        /// </summary>
        private void doDisposeObjectCollection2(object oObject)
        {
            #region doDisposeObjectCollection2
            try
            {
                FieldInfo[] oFields;
                Type oType = oObject.GetType();
                oFields = oType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                foreach (FieldInfo oField in oFields)
                    oField.SetValue(oObject, null);
            }
            catch
            { }
            #endregion
        }

        /// <summary>
        /// Tears down in a fixed order: menu and event handlers, the search and width hosts, grid
        /// contents, reflective clearing, then brushes. The cleanup runs whatever the value of
        /// bDisposing. Each stage has its own try so one failure does not skip the next, and
        /// base.Dispose runs even if everything above throws.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            #region Dispose
            try
            {
                // Menu handlers are detached before anything is cleared, so no menu click can
                // reach a half-disposed grid.
                RemoveClickHandlers();
                
                // Unsubscribing from the static language event releases the reference the event
                // holds to this grid.
                try
                {
                    Localized.OnSelectLanguage -= new Action(OnSelectLanguage);
                    if (PRI_oNmWidth != null)
                    {
                        PRI_oNmWidth.Nm.KeyPress -= new KeyPressEventHandler(NmWeightKeyPress);
                        PRI_oNmWidth.Nm.ValueChanged -= new EventHandler(NmWeightValueChanged);
                    }
                    if (PRI_oTimer != null)
                    {
                        PRI_oTimer.Enabled = false;
                        PRI_oTimer.Tick -= new System.EventHandler(Tm_Tick);
                    }
                }
                catch { }

                // The Next and Prev handlers are detached before the Search control is disposed.
                if (PRI_oSearch != null)
                {
                    PRI_oSearch.OnNext -= new Action(OnNext);
                    PRI_oSearch.OnPrev -= new Action(OnPrev);
                    PRI_oSearch.Dispose();
                    PRI_oSearch = null;
                }

                if (PRI_oSearchDp != null)
                {
                    PRI_oSearchDp.Closed -= new ToolStripDropDownClosedEventHandler(SearchDp_Closed);
                    PRI_oSearchDp.Dispose();
                }

                try
                {
                    if (PRI_oSearchHost != null)
                    {
                        PRI_oSearchHost.Dispose();
                        PRI_oSearchHost = null;
                    }
                    if (PRI_oWidthHost != null)
                    {
                        PRI_oWidthHost.Dispose();
                        PRI_oWidthHost = null;
                    }
                }
                catch
                { }

                // Scroll bars, selection and current cell go first, then every row collection and
                // the columns; the grid is left empty before reflection nulls its internals.
                try
                {
                    this.ScrollBars = Xceed.Grid.GridScrollBars.None;
                    SelectedRows.Clear();
                    CurrentCell = null;
                    CurrentRow = null;
                    if (oSelRows != null)
                    {
                        oSelRows.Clear();
                        oSelRows = null;
                    }
                    // Replaces the configured row template with a new empty DataRow so the grid
                    // stops holding the old one.
                    this.DataRowTemplate = new Xceed.Grid.DataRow();
                    this.FixedFooterRows.Clear();
                    this.FixedHeaderRows.Clear();
                    this.HeaderRows.Clear();
                    this.DataRows.Clear();
                    this.DetailGridTemplates.Clear();
                    this.Columns.Clear();
                }
                catch
                { }

                // Runs after the collections are empty, so nulling the managers does not affect
                // rows still on display.
                doDisposeObjectCollection(this);

                DisposeBrush();

            }
            catch
            { }

            // Outside the outer try, so base cleanup always happens.
            base.Dispose(bDisposing);

            #endregion
        }

        /// <summary>
        /// Removes the column with the given field name; an unknown name does nothing.
        /// </summary>
        public void RemoveColumn(string sColumn)
        {
            #region RemoveColumn
            try
            {
                int rslt;

                if ((rslt = this.Columns.IndexOf(sColumn)) != -1)
                    this.Columns.RemoveAt(rslt);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Keeps the column with field name "Image" at visible index 0 and pushes any other column
        /// dropped at 0 to 1. With ColumnZero 1, dragging column "Name" to the front leaves it at
        /// index 1. A sender that is not a ColumnEx throws on the field check, and the exception is
        /// logged.
        /// </summary>
        private void GdColVisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            #region GdColVisibleIndexChanged
            try
            {
                ColumnEx oCol = oSender as ColumnEx;
                if (oCol.FieldName == "Image")
                {
                    oCol.VisibleIndex = 0;
                }
                else
                    if (oCol.VisibleIndex == 0) 
                        oCol.VisibleIndex = 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// A left mouse-down on a manager cell in data-row mode saves the selection and flags that
        /// a sort may follow. A right mouse-down makes the cell's column current and opens the
        /// context menu; this path does not check ShowContextMenu.
        /// </summary>
        private void GdManCellMouseDown(object oSender, MouseEventArgs oArgs)
        {
            #region GdManCellMouseDown
            try
            {
                if (oArgs.Button == MouseButtons.Left && !PRI_bValueRow)
                {
                    SaveSelection();
                    PRI_bManMouseDown = true;
                }

                if (oArgs.Button == MouseButtons.Right)
                {
                    SetCurrentCell(oSender as ColumnManagerCell);
                    ShowMenu();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Builds the manager row and one ColumnEx per saved SvColumnData entry. It then applies
        /// the saved sort, and the grid font, colours and line settings. A null oSvData returns
        /// before anything is added. Columns are added between BeginInit and EndInit; an exception
        /// in between is logged by the catch and EndInit is not reached.
        /// </summary>
        public void InitGrid(SvGridData oSvData, SvWindowData oData)
        {
            #region InitGrid
            try
            {
                ColumnEx oCol;
                IComparer oComparer;
                Type oType;
                SvColumnData[] oCols;
                int iHeadRowHeight = 0;
                ColumnManagerRow oMgrRow;

                if (oSvData == null)
                    return;

                oMgrRow = new MgrRow();

                // A missing header height counts as 0, which leaves the row's default height alone
                // unless the default is below 0.
                if (oSvData[SvGridDataPos.HeaderHeight] != null)
                    iHeadRowHeight = (int)oSvData[SvGridDataPos.HeaderHeight];

                // Saved heights above 17 are applied with a minimum of 17; smaller ones only raise
                // the minimum. For example, 24 gives height 24 and minimum 17, while 12 changes
                // nothing if the row is already taller than 12.
                if (iHeadRowHeight > 17)
                {
                    oMgrRow.Height = iHeadRowHeight;
                    oMgrRow.MinHeight = 17;
                }
                else
                    if (oMgrRow.Height < iHeadRowHeight)
                        oMgrRow.MinHeight = iHeadRowHeight;

                // The manager row is added before columns exist; Init later finds it at
                // ManagerRowLocation.
                this.FixedHeaderRows.Add(oMgrRow);

                oCols = (SvColumnData[])oSvData[SvGridDataPos.Columns];

                this.BeginInit();

                for (int ii = 0; ii < oCols.Length; ii++)
                {
                    try
                    {
                        // The comparer is created from a type name. An unknown name, a failed
                        // construction or a type that is not an IComparer leaves oComparer null,
                        // and the column keeps its default comparer.
                        if (oCols[ii][SvColumnDataPos.DataComparer] != null)
                        {
                            oType = Type.GetType((string)oCols[ii][SvColumnDataPos.DataComparer]);

                            if (oType != null)
                                oComparer = (IComparer)Activator.CreateInstance(oType);
                            else
                                oComparer = null;
                        }
                        else
                            oComparer = null;
                    }
                    catch
                    {
                        oComparer = null;
                    }

                    oCol = new ColumnEx((string)oCols[ii][SvColumnDataPos.FieldName]);

                    if (oComparer != null)
                        oCol.DataComparer = oComparer;

                    // A saved title is used when columns are editable or, further down, when the
                    // column is user-defined; otherwise the column keeps the title it got from its
                    // field name.
                    if (PRI_bColEditable && oCols[ii][SvColumnDataPos.Title] != null)
                        oCol.Title = (string)oCols[ii][SvColumnDataPos.Title];

                    oCol.Width = (int)oCols[ii][SvColumnDataPos.Width];
                    oCol.Tag = oCols[ii][SvColumnDataPos.Tag];
                    oCol.Visible = (bool)oCols[ii][SvColumnDataPos.Visible];
                    oCol.HorizontalAlignment = (Xceed.Grid.HorizontalAlignment)oCols[ii][SvColumnDataPos.HorAlignment];
                    oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;

                    if (oCols[ii][SvColumnDataPos.Sortable] != null)
                        oCol.CanBeSorted = (bool)oCols[ii][SvColumnDataPos.Sortable];

                    if (oCols[ii][SvColumnDataPos.DefaultVisibility] != null)
                        oCol.DefaultVisibility = (bool)oCols[ii][SvColumnDataPos.DefaultVisibility];

                    if (oCols[ii][SvColumnDataPos.DoNotShow] != null)
                        oCol.DoNotShow = (bool)oCols[ii][SvColumnDataPos.DoNotShow];

                    if (oCols[ii][SvColumnDataPos.ImageColumn] != null)
                        oCol.ImageColumn = (bool)oCols[ii][SvColumnDataPos.ImageColumn];

                    if (oCols[ii][SvColumnDataPos.DisplayTitle] != null)
                        oCol.DisplayTitle = (string)oCols[ii][SvColumnDataPos.DisplayTitle];

                    if (oCols[ii][SvColumnDataPos.UserDefined] != null)
                        oCol.UserDefined = (bool)oCols[ii][SvColumnDataPos.UserDefined];

                    if ((oCol.UserDefined) && (oCols[ii][SvColumnDataPos.Title] != null))
                        oCol.Title = (string)oCols[ii][SvColumnDataPos.Title];

                    // A saved colour also marks the colour as user-defined, which ticks the
                    // matching menu item and allows a later reset.
                    if (oCols[ii][SvColumnDataPos.ForeColor] != null)
                    {
                        oCol.ForeColor = (Color)oCols[ii][SvColumnDataPos.ForeColor];
                        oCol.ForeColorUserDefined = true;
                    }

                    if (oCols[ii][SvColumnDataPos.BackColor] != null)
                    {
                        oCol.BackColor = (Color)oCols[ii][SvColumnDataPos.BackColor];
                        oCol.BackColorUserDefined = true;
                    }

                    if (oCols[ii][SvColumnDataPos.Font] != null)
                        oCol.Font = (Font)oCols[ii][SvColumnDataPos.Font];

                    // Visible index and sort direction are applied to each column as it is built,
                    // before it is added to Columns.
                    oCol.VisibleIndex = (int)oCols[ii][SvColumnDataPos.VisibleIndex];

                    oCol.SortDirection = (Xceed.Grid.SortDirection)oCols[ii][SvColumnDataPos.SortDirection];

                    // A column is pinned to 17 pixels, made unsortable and given an empty title
                    // when its own ImageColumn flag is set. The first column is also pinned when
                    // ColumnZero is 1 or the grid's ImageColumn flag is set.
                    if (ii == 0)
                    {
                        if (PRI_iColZero == 1 || PRI_bImageColumn)
                        {
                            oCol.CanBeSorted = false;
                            oCol.Title = "";
                            oCol.MaxWidth = 17;
                            oCol.MinWidth = 17;
                        }
                        else
                        {
                            if (oCol.ImageColumn)
                            {
                                oCol.CanBeSorted = false;
                                oCol.Title = "";
                                oCol.MaxWidth = 17;
                                oCol.MinWidth = 17;
                            }
                        }
                    }
                    else
                    {
                        if (oCol.ImageColumn)
                        {
                            oCol.CanBeSorted = false;
                            oCol.Title = "";
                            oCol.MaxWidth = 17;
                            oCol.MinWidth = 17;
                        }
                    }

                    this.Columns.Add(oCol);
                }

                // The sort is applied after the loop, because ApplySort skips any field name not
                // already in Columns.
                if (oSvData[SvGridDataPos.SortedColumns] != null)
                    ApplySort(oSvData[SvGridDataPos.SortedColumns] as SvColumnData[]);

                // The saved font is resolved against the window data before it is assigned, and
                // AppliedFont records that a font was set.
                this.Font = Phoenix.GetSvEffective(oData, (Font)oSvData[SvGridDataPos.Font]);
                PRI_bAppliedFont = true;
                                
                this.ForeColor = (Color)oSvData[SvGridDataPos.ForeColor];
                                
                if (oSvData[SvGridDataPos.BackColor] != null)
                    this.BackColor = (Color)oSvData[SvGridDataPos.BackColor];

                if (oSvData[SvGridDataPos.VtLine] != null)
                    VtLine = (bool)oSvData[SvGridDataPos.VtLine];

                if (oSvData[SvGridDataPos.HzLine] != null)
                    HzLine = (bool)oSvData[SvGridDataPos.HzLine];

                if (oSvData[SvGridDataPos.VtFreq] != null)
                    VtFreq = (int)oSvData[SvGridDataPos.VtFreq];

                if (oSvData[SvGridDataPos.HzFreq] != null)
                    HzFreq = (int)oSvData[SvGridDataPos.HzFreq];

                if (oSvData[SvGridDataPos.VtColor] != null)
                    VtColor = (Color)oSvData[SvGridDataPos.VtColor];

                if (oSvData[SvGridDataPos.HzColor] != null)
                    HzColor = (Color)oSvData[SvGridDataPos.HzColor];

                if (oSvData[SvGridDataPos.AttachToData] != null)
                    AttachToData = (bool)oSvData[SvGridDataPos.AttachToData];

                // EndInit is only reached when every step above succeeded.
                this.EndInit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Replaces the grid's sort with the saved list, in array order and ascending unless the
        /// entry says otherwise. A null or empty list returns before the existing sort is cleared.
        /// </summary>
        private void ApplySort(SvColumnData[] oSvData)
        {
            #region ApplySort
            try
            {
                if (oSvData == null || oSvData.Length == 0)
                    return;

                this.SortedColumns.Clear();

                SvColumnData oSvCol;
                string sName;
                Xceed.Grid.SortDirection eOrder;

                for (int ii = 0; ii < oSvData.Length; ii++)
                {
                    oSvCol = oSvData[ii];
                    sName = (string)oSvCol[SvColumnDataPos.FieldName];
                    eOrder = (Xceed.Grid.SortDirection)oSvCol[SvColumnDataPos.SortDirection];

                    // Field names that no longer exist are skipped, so removed columns do not
                    // break the restored sort.
                    if (this.Columns.IndexOf(sName) != -1)
                        this.SortedColumns.Add(sName, eOrder == Xceed.Grid.SortDirection.Ascending);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Chooses the menu items for the current column, then opens the menu at the mouse
        /// position. The screen point is converted to the parent's client coordinates because the
        /// menu is shown relative to Parent. Without a parent the conversion throws and the error
        /// is logged.
        /// </summary>
        protected void ShowMenu()
        {
            #region ShowMenu
            try
            {
                Point oPt;

                DecideMenuItems();
                oPt = Control.MousePosition;
                Rectangle rect = new Rectangle(oPt.X, oPt.Y, 0, 0);
                rect = this.Parent.RectangleToClient(rect);
                oPt.X = rect.Left;
                oPt.Y = rect.Top;

                PRI_oMenu.Show(this.Parent, oPt);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        public bool MenuVisible
        {
            get
            {
                return PRI_oMenu.Visible;
            }
        }

        /// <summary>
        /// Opens the menu at the row selector of the first fixed header row, in this grid's
        /// coordinates, for callers that have no mouse position; with no fixed header rows it does
        /// nothing.
        /// </summary>
        public void ShowMenuDef()
        {
            #region ShowMenuDef
            try
            {
                if (this.FixedHeaderRows.Count > 0)
                {
                    DecideMenuItems();
                    Point oPt = new Point(this.FixedHeaderRows[0].RowSelector.Bounds.X,
                                          this.FixedHeaderRows[0].RowSelector.Bounds.Y);
                    PRI_oMenu.Show(this, oPt);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Adjusts menu items to the current column. When CurrentColumn is not a ColumnEx it
        /// returns early and the menu keeps its previous item visibility.
        /// </summary>
        private void DecideMenuItems()
        {
            #region DecideMenuItems
            try
            {
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) == null)
                    return;

                // Only user-defined columns can be updated or deleted, whatever
                // EnableCustomColumns has shown.
                PRI_oMnuDeleteColumn.Visible = oCol.UserDefined;
                PRI_oMnuUpdateColumn.Visible = oCol.UserDefined;

                // FontOnly, ColorOnly and BackColorOnly each hide different groups; any other edit
                // mode shows every colour and font item.
                if (oCol.EditColumn == ColumnEdit.FontOnly)
                    DisableColorColumns(oCol);
                else if (oCol.EditColumn == ColumnEdit.ColorOnly)
                    DisableFontColumns(oCol);
                else if (oCol.EditColumn == ColumnEdit.BackColorOnly)
                    DisableForeColorAndFontColumns(oCol);
                else
                    EnableAllColumns(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Builds the width box (1 to 10000, no decimals) inside a panel hosted in the "Set Column
        /// Width" drop-down. InitMenu must have created PRI_oMnuWidth first.
        /// </summary>
        private void SetupWidthMenu()
        {
            #region SetupWidthMenu

            try
            {
                PRI_oPnlWidth = new Panel();

                PRI_oPnlWidth.BackColor = Color.Transparent;
                PRI_oPnlWidth.Location = new System.Drawing.Point(25, 52);
                PRI_oPnlWidth.Size = new System.Drawing.Size(76, 24);
                PRI_oPnlWidth.Visible = false;


                PRI_oNmWidth = new Numeric();

                PRI_oNmWidth.BackColor = System.Drawing.SystemColors.Control;
                PRI_oNmWidth.DecimalPlaces = 0;
                PRI_oNmWidth.FocusOnUpDown = false;
                PRI_oNmWidth.HandleMouseEnter = false;
                PRI_oNmWidth.Location = new System.Drawing.Point(6, 3);
                PRI_oNmWidth.SelectAllOnEnter = false;
                PRI_oNmWidth.Size = new System.Drawing.Size(57, 21);
                PRI_oNmWidth.Value = 0;
                PRI_oNmWidth.Nm.Minimum = 1;
                PRI_oNmWidth.Nm.Maximum = 10000;
                
                PRI_oPnlWidth.Controls.Add(PRI_oNmWidth);
                
                PRI_oWidthHost = new ToolStripControlHostEx(PRI_oPnlWidth);

                PRI_oWidthHost.AutoSize = false;
                PRI_oWidthHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oWidthHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oMnuWidth.DropDown.Items.Add(PRI_oWidthHost);

                // A one-pixel label added after the width host as a second drop-down item.
                ToolStripLabel oLbl = new ToolStripLabel();
                oLbl.Height = 1;
                PRI_oMnuWidth.DropDown.Items.Add(oLbl);

                PRI_oNmWidth.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(NmWeightKeyPress);
                PRI_oNmWidth.Nm.ValueChanged += new EventHandler(NmWeightValueChanged);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }


            #endregion
        }

        /// <summary>
        /// Typing in the width box resizes the current column, but only while the context menu is
        /// open.
        /// </summary>
        private void NmWeightKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            #region NmWeightKeyPress
            try
            {
                if (!PRI_oMenu.Visible)
                    return;

                SetCurrentColumnWidth((int)PRI_oNmWidth.Value);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Same as the key handler: the value is applied only while the menu is visible, which
        /// keeps programmatic assignments from resizing anything.
        /// </summary>
        private void NmWeightValueChanged(object oSender, EventArgs oArgs)
        {
            #region NmWeightValueChanged
            try
            {
                if (!PRI_oMenu.Visible)
                    return;

                SetCurrentColumnWidth((int)PRI_oNmWidth.Value);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// The width must be strictly greater than GridMinColWidth; with a minimum of 20, a width
        /// of 20 is ignored and 21 is applied.
        /// </summary>
        private void SetCurrentColumnWidth(int iWidth)
        {
            #region SetCurrentColumnWidth
            try
            {
                if (this.CurrentColumn != null && iWidth > AppMain.PUB_oGlobalOptions.GridMinColWidth)
                    this.CurrentColumn.Width = iWidth;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Adds the items in menu order: add/remove, the three colour and font groups, the hidden
        /// custom-column group, the sizing modes, width, clear selection and find. SetupWidthMenu
        /// needs PRI_oMnuWidth to exist, so it runs right after that item is added.
        /// </summary>
        private void InitMenu()
        {
            #region InitMenu
            try
            {
                PRI_oMnuAddRemove = new ToolStripMenuItem("Add/Remove Columns", null, new System.EventHandler(MnuAddRemoveColumns));
                PRI_oMenu.Items.Add(PRI_oMnuAddRemove);

                PRI_oMnuSepColCol1 = new ToolStripSeparator();
                PRI_oMenu.Items.Add(PRI_oMnuSepColCol1);

                PRI_oMnuBackColor = new ToolStripMenuItem("Column Backcolor", null, new System.EventHandler(MnuBackColorClick));
                PRI_oMenu.Items.Add(PRI_oMnuBackColor);
                
                PRI_oMnuBackColorReset = new ToolStripMenuItem("Reset Column Backcolor", null, new System.EventHandler(MnuBackColorResetClick));
                PRI_oMenu.Items.Add(PRI_oMnuBackColorReset);

                PRI_oMnuSepColCol2 = new ToolStripSeparator();
                PRI_oMenu.Items.Add(PRI_oMnuSepColCol2);

                PRI_oMnuForeColor = new ToolStripMenuItem("Column Forecolor", null, new System.EventHandler(MnuForeColorClick));
                PRI_oMenu.Items.Add(PRI_oMnuForeColor);

                PRI_oMnuForeColorReset = new ToolStripMenuItem("Reset Column Forecolor", null, new System.EventHandler(MnuForeColorResetClick));
                PRI_oMenu.Items.Add(PRI_oMnuForeColorReset);

                PRI_oMnuSepColCol3 = new ToolStripSeparator();
                PRI_oMenu.Items.Add(PRI_oMnuSepColCol3);

                PRI_oMnuFont = new ToolStripMenuItem("Column Font", null, new System.EventHandler(MnuColFontClick));
                PRI_oMenu.Items.Add(PRI_oMnuFont);

                PRI_oMnuFontReset = new ToolStripMenuItem("Reset Column Font", null, new System.EventHandler(MnuFontResetClick));
                PRI_oMenu.Items.Add(PRI_oMnuFontReset);

                PRI_oMnuSepCustom = new ToolStripSeparator();
                PRI_oMenu.Items.Add(PRI_oMnuSepCustom);

                PRI_oMnuAddColumn = new ToolStripMenuItem("Create New Column", null, new System.EventHandler(MnuAddColumnClick));
                PRI_oMenu.Items.Add(PRI_oMnuAddColumn);

                PRI_oMnuUpdateColumn = new ToolStripMenuItem("Update Column", null, new System.EventHandler(MnuUpdateColumnClick));
                PRI_oMenu.Items.Add(PRI_oMnuUpdateColumn);

                PRI_oMnuDeleteColumn = new ToolStripMenuItem("Delete Column", null, new System.EventHandler(MnuDeleteColumnClick));
                PRI_oMenu.Items.Add(PRI_oMnuDeleteColumn);

                // Hides the custom-column items, which EnableCustomColumns can show later.
                DisableCustomColumns();

                // Adding the string "-" to a ToolStrip item collection creates a separator.
                PRI_oMenu.Items.Add("-");

                PRI_oMnuSizeFit = new ToolStripMenuItem("Size Columns to Fit Window", null, new System.EventHandler(MnuSizeFitWindow));
                PRI_oMenu.Items.Add(PRI_oMnuSizeFit);

                this.PRI_oMnuSizeContent = new ToolStripMenuItem("Size Columns to Column Content", null, new System.EventHandler(MnuSizeColumnContent));
                PRI_oMenu.Items.Add(PRI_oMnuSizeContent);

                this.PRI_oMnuSizeHeader = new ToolStripMenuItem("Size Columns to Column Header", null, new System.EventHandler(MnuSizeColumnHeader));
                PRI_oMenu.Items.Add(PRI_oMnuSizeHeader);

                PRI_oMenu.Items.Add("-");

                PRI_oMnuWidth = new ToolStripMenuItem("Set Column Width");
                PRI_oMenu.Items.Add(PRI_oMnuWidth);

                SetupWidthMenu();

                PRI_oMenu.Items.Add("-");

                PRI_oMnuClear = new ToolStripMenuItem("Clear Selection", null, new System.EventHandler(MnuClearClick));
                // F5 is shown as the item's shortcut.
                PRI_oMnuClear.ShortcutKeys = Keys.F5;
                PRI_oMnuClear.ShowShortcutKeys = true;
                PRI_oMenu.Items.Add(PRI_oMnuClear);

                PRI_oMenu.Items.Add("-");

                PRI_oMnuFind = new ToolStripMenuItem("Find", null, new System.EventHandler(MnuFindClick));
                PRI_oMenu.Items.Add(PRI_oMnuFind);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Detaches whichever Add/Remove handler is attached, as recorded by PRI_bReadOnlyCols,
        /// along with the custom-column, colour, sizing and find handlers. Dispose calls it first.
        /// </summary>
        public void RemoveClickHandlers()
        {
            #region RemoveClickHandlers
            try
            {
                if (!PRI_bReadOnlyCols)
                    PRI_oMnuAddRemove.Click -= new System.EventHandler(MnuAddRemoveColumns);
                else
                    PRI_oMnuAddRemove.Click -= new System.EventHandler(MnuAddRemoveColumnsRO);

                PRI_oMnuAddColumn.Click -= new System.EventHandler(MnuAddColumnClick);
                PRI_oMnuUpdateColumn.Click -= new System.EventHandler(MnuUpdateColumnClick);
                PRI_oMnuDeleteColumn.Click -= new System.EventHandler(MnuDeleteColumnClick);

                PRI_oMnuForeColor.Click -= new System.EventHandler(MnuForeColorClick);
                PRI_oMnuBackColor.Click -= new System.EventHandler(MnuBackColorClick);

                PRI_oMnuSizeFit.Click -= new System.EventHandler(MnuSizeFitWindow);
                PRI_oMnuSizeContent.Click -= new System.EventHandler(MnuSizeColumnContent);
                PRI_oMnuSizeHeader.Click -= new System.EventHandler(MnuSizeColumnHeader);
                PRI_oMnuFind.Click -= new System.EventHandler(MnuFindClick);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// One-way switch: the first call swaps the Add/Remove handler for the read-only settings
        /// form, and later calls do nothing.
        /// </summary>
        public void ResetColumnSettingsForRO()
        {
            #region ResetColumnSettingsForRO
            try
            {
                if (!PRI_bReadOnlyCols)
                {
                    PRI_bReadOnlyCols = true;
                    PRI_oMnuAddRemove.Click -= new System.EventHandler(MnuAddRemoveColumns);
                    PRI_oMnuAddRemove.Click += new System.EventHandler(MnuAddRemoveColumnsRO);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        protected void MnuAddRemoveColumns(object oSender, EventArgs oEvntargs)
        {
            #region MnuAddRemoveColumns
            try
            {
                var frm = new GridColumnSettings(this);

                frm.Location = GetLoadablePoint(frm.Size);
                frm.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Places a form of the given size just above and left of the mouse and shifts it back
        /// inside the screen's working area. For example, mouse X 1900, working area 1920 wide and
        /// form width 300 give left 1890, overflow 270, so left becomes 1620. If anything throws,
        /// the raw mouse position is returned.
        /// </summary>
        public static Point GetLoadablePoint(System.Drawing.Size oSize)
        {
            #region GetLoadablePoint
            int iLeft;
            int iTop;
            int iDelta;
            Rectangle oBounds;
            Point oLoc;

            try
            {
                // Uses the working area of the screen under the mouse, so taskbars and multiple
                // monitors are taken into account.
                oBounds = Screen.GetWorkingArea(Control.MousePosition);
                oLoc = Control.MousePosition;
                iLeft = oLoc.X - 10;

                oLoc = Control.MousePosition;
                iTop = oLoc.Y - 6;

                // The shift is applied only when the edge overflows and the shifted position stays
                // positive; otherwise the form keeps its overflowing position.
                int iDelta1 = (iLeft + oSize.Width) - (oBounds.X + oBounds.Width);
                iDelta = iDelta1;

                if (iDelta1 > 0 && iLeft > iDelta) iLeft -= iDelta;

                int iDelta2 = (iTop + oSize.Height) - (oBounds.Y + oBounds.Height);
                iDelta = iDelta2;

                if (iDelta2 > 0 && iTop > iDelta) iTop -= iDelta;

                oLoc = new Point(iLeft, iTop);
            }
            catch
            {
                oLoc = Control.MousePosition;
            }

            return oLoc;
            #endregion
        }

        /// <summary>
        /// Same as MnuAddRemoveColumns but opens the read-only settings form;
        /// ResetColumnSettingsForRO attaches it.
        /// </summary>
        protected void MnuAddRemoveColumnsRO(object oSender, EventArgs oEvntargs)
        {
            #region MnuAddRemoveColumnsRO
            try
            {
                var frm = new GridColumnSettingsRO(this);

                frm.Location = GetLoadablePoint(frm.Size);
                frm.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Opens the column settings form centred on the grid's form as its owner, for callers that
        /// want no mouse positioning.
        /// </summary>
        public void ShowAddRemoveDef()
        {
            #region ShowAddRemoveDef
            try
            {
                var frm = new GridColumnSettings(this);

                frm.Owner = this.FindForm();
                frm.StartPosition = FormStartPosition.CenterParent;

                frm.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// The fit-window item toggles: unticked, it fits and ticks; ticked, it unticks and turns
        /// fit mode off without changing any widths.
        /// </summary>
        protected void MnuSizeFitWindow(object oSender, EventArgs oEvntargs)
        {
            #region MnuSizeFitWindow
            try
            {
                if (!PRI_oMnuSizeFit.Checked)
                    SizeFit();
                else
                {
                    PRI_oMnuSizeFit.Checked = false;
                    PRI_bFitWindow = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Fits once, then ticks the item, which turns on fit mode so RepositionColumns refits
        /// later.
        /// </summary>
        public void SizeFit()
        {
            #region SizeFit
            try
            {
                FitWindow();
                TickMenuItem(PRI_oMnuSizeFit);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        protected void MnuSizeColumnContent(object oSender, EventArgs oEvntargs)
        {
            #region MnuSizeColumnContent
            try
            {
                SizeContent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Fits widths to cell content from DataRows, or from value rows in HeaderRows when
        /// IsValueRow is set, then ticks the content item, which also turns fit-window mode off.
        /// </summary>
        public void SizeContent()
        {
            #region SizeContent
            try
            {
                if (!PRI_bValueRow)
                    FitContent();
                else
                    FitContentVR();

                TickMenuItem(PRI_oMnuSizeContent);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        protected void MnuSizeColumnHeader(object oSender, EventArgs oEvntargs)
        {
            #region MnuSizeColumnHeader
            try
            {
                SizeHeader();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Fits each column from ColumnZero onward to its header, then ticks the header item and
        /// turns fit-window mode off.
        /// </summary>
        public void SizeHeader()
        {
            #region SizeHeader
            try
            {
                FitHeader();
                TickMenuItem(PRI_oMnuSizeHeader);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Lets the user pick the first fixed header row's font. Apply updates it live through
        /// oFontDialogApply. The handler is detached after the dialog closes, whatever the result.
        /// </summary>
        protected void MnuFontColumnHeader(object oSender, EventArgs oEvntargs)
        {
            #region MnuFontColumnHeader

            try
            {
                FontDialog oFrm = new FontDialog();
                oFrm.Apply += new EventHandler(oFontDialogApply);
                oFrm.ShowApply = true;
                oFrm.AllowScriptChange = false;
                oFrm.Font = this.FixedHeaderRows[0].Font;

                // On Cancel the font stays whatever Apply last set, not necessarily the font the
                // dialog opened with.
                if (oFrm.ShowDialog() != DialogResult.Cancel)
                    this.FixedHeaderRows[0].Font = oFrm.Font;

                oFrm.Apply -= new EventHandler(oFontDialogApply);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        protected void MnuFindClick(object oSender, EventArgs oEvntargs)
        {
            #region MnuFindClick
            try
            {
                ShowSearch();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        protected void MnuClearClick(object oSender, EventArgs oEvntargs)
        {
            #region MnuClearClick
            try
            {
                ClearAllSelection();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void oFontDialogApply(object oSender, EventArgs oArgs)
        {
            #region oFontDialogApply
            try
            {
                this.FixedHeaderRows[0].Font = (oSender as FontDialog).Font;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Orders the header rows strictly between iStart and iEnd by the column's comparer, using
        /// pairwise swaps. For each position it swaps with every later row that compares out of
        /// order, so the smallest (ascending) or largest (descending) value settles there, at
        /// quadratic cost. The bounds are exclusive, so the TextRow boundary rows never move. A
        /// column with no comparer throws, and the exception is logged.
        /// </summary>
        private void Sort(int iStart, int iEnd, int iIndex, bool bAscending)
        {
            #region Sort
            try
            {
                if (bAscending)
                {
                    // Ascending swaps when the earlier value compares greater; the descending
                    // branch below swaps when it compares smaller.
                    for (int ii = iStart + 1; ii < iEnd; ii++)
                        for (int jj = ii + 1; jj < iEnd; jj++)
                            if (Columns[iIndex].DataComparer.Compare(((CellRow)HeaderRows[ii]).Cells[iIndex].Value,
                                                                     ((CellRow)HeaderRows[jj]).Cells[iIndex].Value) > 0)
                                ExchangeRows(ii, jj);
                }
                else
                {
                    for (int ii = iStart + 1; ii < iEnd; ii++)
                        for (int jj = ii + 1; jj < iEnd; jj++)
                            if (Columns[iIndex].DataComparer.Compare(((CellRow)HeaderRows[ii]).Cells[iIndex].Value,
                                                                     ((CellRow)HeaderRows[jj]).Cells[iIndex].Value) < 0)
                                ExchangeRows(ii, jj);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Swaps two header rows by removing and reinserting. With ii below jj this lands
        /// correctly: for [A,B,C] and (0,2), removing A and inserting at 2 gives [B,C,A]; removing
        /// C and inserting at 0 gives [C,B,A].
        /// </summary>
        private void ExchangeRows(int iSource, int iTarget)
        {
            #region ExchangeRows
            try
            {
                Row oTmpRowOne = HeaderRows[iSource];
                Row oTmpRowTwo = HeaderRows[iTarget];

                oTmpRowOne.Remove();
                HeaderRows.Insert(iTarget, oTmpRowOne);
                oTmpRowTwo.Remove();
                HeaderRows.Insert(iSource, oTmpRowTwo);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Value-row sort: text rows split HeaderRows into groups, and each group is sorted on its
        /// own by the column's new direction. The selection is saved before and restored after,
        /// since rows move. A direction other than ascending or descending leaves the order
        /// unchanged.
        /// </summary>
        private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
        {
            #region oColumn_SortDirectionChanged
            try
            {
                Column oCol = (Column)oSender;

                List<int> oList = new List<int>();

                SaveSelection();

                // The boundary list starts at -1 and ends at HeaderRows.Count so the first and
                // last groups are covered. For rows [V,V,T,V,V] it becomes [-1,2,5], giving groups
                // 0..1 and 3..4.
                oList.Add(-1);
                for (int ii = 0; ii < HeaderRows.Count; ii++)
                    if (HeaderRows[ii] is Xceed.Grid.TextRow)
                        oList.Add(ii);

                oList.Add(HeaderRows.Count);

                if (oCol.SortDirection == SortDirection.Ascending)
                {
                    for (int ii = 0; ii < oList.Count; ii++)
                        if (ii + 1 < oList.Count)
                            Sort(oList[ii], oList[ii + 1], oCol.Index, true);
                }
                else if (oCol.SortDirection == SortDirection.Descending)
                {
                    for (int ii = 0; ii < oList.Count; ii++)
                        if (ii + 1 < oList.Count)
                            Sort(oList[ii], oList[ii + 1], oCol.Index, false);
                }

                ReInstateSelection();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Gives every column from ColumnZero onward an equal share of the client width. Example:
        /// width 534 with no detail templates leaves 500. With 5 visible columns and ColumnZero 0
        /// each gets 100. With ColumnZero 1 and a 17-pixel first column, 483 is split four ways
        /// into 120. No visible columns makes the division throw, which is logged.
        /// </summary>
        private void FitWindow()
        {
            #region FitWindow
            try
            {
                int iMax = 0;
                int iWd;
                int iNewWd;

                for (int ii = 0; ii < Columns.Count; ii++)
                    if (Columns[ii].Visible)
                        iMax++;

                // Subtracts 51 pixels when detail grid templates exist and 34 otherwise.
                if (DetailGridTemplates.Count > 0)
                    iNewWd = this.ClientRectangle.Width - 51;
                else
                    iNewWd = this.ClientRectangle.Width - 34;

                // A leading fixed column is left out of the split and its width is taken off the
                // space shared out.
                if (PRI_iColZero != 0)
                {
                    iMax--;
                    iNewWd -= Columns[0].Width;
                }
                
                iWd = iNewWd / iMax;

                // Hidden columns in the range also receive the share, although only visible ones
                // were counted.
                for (int ii = PRI_iColZero; ii < Columns.Count; ii++)
                    ((ColumnEx)Columns[ii]).Width = iWd;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Sets each column from ColumnZero onward to the widest fitted width of its cells across
        /// DataRows; rows with too few cells are skipped. With no data rows the width becomes 0.
        /// </summary>
        private void FitContent()
        {
            #region FitContent
            try
            {
                int iCurr = 0;
                int iMax = 0;

                for (int ii = this.PRI_iColZero; ii < Columns.Count; ii++)
                {
                    iMax = 0;

                    for (int jj = 0; jj < DataRows.Count; jj++)
                        if (ii < DataRows[jj].Cells.Count)
                        {
                            iCurr = DataRows[jj].Cells[ii].GetFittedWidth();

                            if (iMax < iCurr)
                                iMax = iCurr;
                        }

                    ((ColumnEx)Columns[ii]).Width = iMax;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Like FitContent but measures value rows in HeaderRows, skipping text rows and other
        /// non-value rows.
        /// </summary>
        private void FitContentVR()
        {
            #region FitContentVR
            try
            {
                int iCurr = 0;
                int iMax = 0;

                for (int ii = this.PRI_iColZero; ii < Columns.Count; ii++)
                {
                    iMax = 0;

                    for (int jj = 0; jj < HeaderRows.Count; jj++)
                    {
                        ValueRow oRow = HeaderRows[jj] as ValueRow;
                        if (oRow != null)
                            if (ii < oRow.Cells.Count)
                            {
                                iCurr = oRow.Cells[ii].GetFittedWidth();

                                if (iMax < iCurr)
                                    iMax = iCurr;
                            }
                    }

                    ((ColumnEx)Columns[ii]).Width = iMax;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Sets each column from ColumnZero onward to the width the column itself reports as
        /// fitted, which does not depend on row content.
        /// </summary>
        private void FitHeader()
        {
            #region FitHeader
            try
            {
                int iNew = 0;
                for (int ii = PRI_iColZero; ii < Columns.Count; ii++)
                {
                    iNew = this.Columns[ii].GetFittedWidth();
                    ((ColumnEx)Columns[ii]).Width = iNew;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Works like a radio group: ticks oItem, unticks every other menu item, and sets
        /// fit-window mode only for the fit item.
        /// </summary>
        private void TickMenuItem(ToolStripItem oItem)
        {
            #region TickMenuItem
            try
            {
                for (int ii = 0; ii < PRI_oMenu.Items.Count; ii++)
                {
                    ToolStripMenuItem oMnu = PRI_oMenu.Items[ii] as ToolStripMenuItem;
                    if (oMnu != null)
                    {
                        if (oMnu == oItem)
                        {
                            oMnu.Checked = true;

                            // Fit mode is detected by the item's text, so that text must stay
                            // exactly as InitMenu sets it.
                            if (oMnu.Text == "Size Columns to Fit Window")
                                PRI_bFitWindow = true;
                            else
                                PRI_bFitWindow = false;
                        }
                        else
                            oMnu.Checked = false;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// With InterceptArrow on, arrow keys are not treated as input keys while the current cell
        /// is being edited. Otherwise the base decides. An exception counts as not an input key.
        /// </summary>
        protected override bool IsInputKey(Keys oKey)
        {
            #region IsInputKey
            try
            {
                if (PRI_bInterceptArrow)
                {
                    if (oKey == Keys.Up ||
                        oKey == Keys.Down ||
                        oKey == Keys.Left ||
                        oKey == Keys.Right)
                    {
                        if (CurrentCell != null && CurrentCell.IsBeingEdited)
                            return false;

                        return base.IsInputKey(oKey);
                    }
                }

                return base.IsInputKey(oKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }

            #endregion
        }

        private void GdManCellMouseEnter(object oSender, EventArgs oArgs)
        {
            #region GdManCellMouseEnter
            try
            {
                Cell oCell = (Cell)oSender;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void GdManCellMouseLeave(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Passes the opacity request to the owning form when it is a Phoenix; for any other form,
        /// or on error, nothing happens.
        /// </summary>
        private void HandleOpacity(bool bDecrement)
        {
            #region HandleOpacity
            try
            {
                Phoenix oP;

                if ((oP = FindForm() as Phoenix) != null)
                    oP.ChangeOpacity(bDecrement);

            }
            catch { }
            #endregion
        }

        /// <summary>
        /// Opens the search drop-down centred on the parent for the field GetFieldToSearch picks,
        /// labelled with its display title. It does nothing if search is already visible or no
        /// field can be found.
        /// </summary>
        private void ShowSearch()
        {
            #region ShowSearch

            try
            {
                string sField;
                string sTitle;

                if (!PRI_oSearch.Visible)
                {
                    if ((sField = GetFieldToSearch()) != null)
                    {
                        // DisplayTitle is preferred, with Title as the fallback when no display
                        // title is set.
                        sTitle = ((ColumnEx)(Columns[sField])).DisplayTitle; if (sTitle == null) sTitle = Columns[sField].Title;
                        PRI_oSearch.SearchIn(sTitle);
                    }
                    else
                        return;
                    
                    // HideSelection is switched off while searching and the change is recorded, so
                    // closing the drop-down restores it only if this code changed it.
                    if (HideSelection)
                    {
                        PRI_bResetToHideSelection = true;
                        HideSelection = false;
                    }

                    // Centres using the parent's size: a parent of 800x600 and a search box of
                    // 300x100 give the point (250, 250).
                    PRI_oSearchDp.Show(this, (int)(this.Parent.Width / 2.0 - PRI_oSearch.Width / 2.0), (int)(this.Parent.Height / 2.0 - PRI_oSearch.Height / 2.0));

                    PRI_oSearch.PRI_oPnlSearch.Visible = true;
                    PRI_oSearch.PRI_oTxtSearch.Text = "";
                    PRI_oSearch.PRI_oTxtSearch.Select();
                    PRI_oSearch.PRI_oTxtSearch.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Creates the Search control, hosts its panel in a drop-down and routes its Next and Prev
        /// requests to OnNext and OnPrev. Init calls it; until then PRI_oSearch is null.
        /// </summary>
        private void InitSearchDefaults()
        {
            #region InitSearchDefaults
            try
            {
                PRI_oSearch = new Search("");
                PRI_oSearchHost = new ToolStripControlHostEx(PRI_oSearch.PRI_oPnlSearch);

                PRI_oSearchHost.AutoSize = false;
                PRI_oSearchHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oSearchHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oSearchDp = new ToolStripDropDown();
                PRI_oSearchDp.Items.Add(PRI_oSearchHost);
                PRI_oSearchDp.Closed += new ToolStripDropDownClosedEventHandler(SearchDp_Closed);
                PRI_oSearchDp.Visible = false;

                PRI_oSearch.OnNext += new Action(OnNext);
                PRI_oSearch.OnPrev += new Action(OnPrev);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Restores HideSelection only when ShowSearch turned it off.
        /// </summary>
        private void SearchDp_Closed(object oSender, ToolStripDropDownClosedEventArgs oArgs)
        {
            #region SearchDp_Closed
            try
            {
                if (PRI_bResetToHideSelection)
                {
                    HideSelection = true;
                    PRI_bResetToHideSelection = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion

        }

        /// <summary>
        /// Finds the next matching visible row after the current one, makes it the single selection
        /// and moves the current cell to the searched field. The row is scrolled into view even
        /// when it cannot be selected or made current.
        /// </summary>
        private void OnNext()
        {
            #region OnNext
            try
            {
                CellRow oRow;
                string sField;

                // FindRow2 does not wrap, so past the last match nothing changes.
                if ((oRow = FindRow2(PRI_oSearch.PRI_oTxtSearch.Text, true)) != null)
                {
                    
                    if (oRow.CanBeSelected)
                    {
                        SelectedRows.Clear();
                        SelectedRows.Add(oRow);
                    }

                    // The searched field is worked out again here, so the current cell stays in
                    // the column being searched.
                    if (oRow.CanBeCurrent)
                        if ((sField = GetFieldToSearch()) != null)
                            this.CurrentCell = oRow.Cells[sField];

                    oRow.BringIntoView();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Mirror of OnNext that searches backwards from the row before the current one.
        /// </summary>
        private void OnPrev()
        {
            #region OnPrev
            try
            {
                CellRow oRow;
                string sField;

                if ((oRow = FindRow2(PRI_oSearch.PRI_oTxtSearch.Text, false)) != null)
                {
                    if (oRow.CanBeSelected)
                    {
                        SelectedRows.Clear();
                        SelectedRows.Add(oRow);
                    }

                    if (oRow.CanBeCurrent)
                        if ((sField = GetFieldToSearch()) != null)
                            this.CurrentCell = oRow.Cells[sField];

                    oRow.BringIntoView();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Handles grid shortcuts before normal key processing: Ctrl+F search, opacity, line
        /// offset, Enter to edit, copy, select-all, the configured centring hotkey and Escape. Each
        /// handled key returns true; anything else goes to the base. An exception is logged and the
        /// key counts as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            #region ProcessCmdKey
            try
            {
                if (oKeyData == (Keys.Control | Keys.F))
                {
                    ShowSearch();
                    return true;
                }
                else if (oKeyData == (Keys.Control | Keys.Shift | Keys.Space | Keys.Back))
                {
                    // Keys.Space | Keys.Back is 0x20 | 0x08 = 0x28, the value of Keys.Down, so
                    // this branch is Ctrl+Shift+Down and asks for an opacity change with
                    // bDecrement true.
                    HandleOpacity(true);
                    return true;
                }
                else if (oKeyData == (Keys.Control | Keys.Shift | Keys.Space | Keys.RButton | Keys.MButton))
                {
                    // Keys.Space | Keys.RButton | Keys.MButton is 0x20 | 0x02 | 0x04 = 0x26, the
                    // value of Keys.Up, so this branch is Ctrl+Shift+Up with bDecrement false.
                    HandleOpacity(false);
                    return true;
                }
                else if (oKeyData == (Keys.Control | Keys.Space | Keys.Back))
                {
                    // Ctrl+Down moves the horizontal line offset down by one and wraps at the
                    // frequency. With HzFreq 3 it goes 0, -1, -2, then back to 0 instead of -3.
                    PRI_iHzLineOffset--;

                    if (Math.Abs(PRI_iHzLineOffset) == PRI_iHzFreq)
                        PRI_iHzLineOffset = 0;

                    this.Refresh();
                    UpdateRectangles();
                    return true;
                }
                else if (oKeyData == (Keys.Control | Keys.Space | Keys.RButton | Keys.MButton))
                {
                    // Ctrl+Up moves the offset up and wraps at HzFreq: with 3 it goes 0, 1, 2,
                    // then back to 0.
                    PRI_iHzLineOffset++;

                    if (PRI_iHzLineOffset == PRI_iHzFreq)
                        PRI_iHzLineOffset = 0;

                    this.Refresh();
                    UpdateRectangles();
                    return true;
                }
                else if (oKeyData == Keys.Return)
                {
                    // Enter opens the editor on an editable current cell; if the cell is read-only
                    // or already editing, Enter goes to the base handler.
                    if (this.CurrentCell != null && !this.CurrentCell.ReadOnly && !this.CurrentCell.IsBeingEdited)
                    {
                        this.CurrentCell.EnterEdit();
                        return true;
                    }
                }
                else if (oKeyData == (Keys.Control | Keys.C))
                {
                    // Ctrl+C copies the selected rows; a false result (nothing to copy) lets the
                    // base handle the key.
                    return Copy();
                }
                else if (oKeyData == (Keys.Control | Keys.Shift | Keys.C))
                {   
                    return CopyCurrentCell();
                }
                else if (oKeyData == (Keys.Control | Keys.A))
                {
                    // Ctrl+A selects all rows only in MultiExtended selection mode; otherwise it
                    // falls through.
                    return SelectAll();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotCenterLTPKey && AppMain.PUB_oGlobalOptions.HotCenterLTPEnabled)
                {
                    // The key and whether it is active both come from the global options, so the
                    // shortcut changes without changes here.
                    return KeyForm.TryCenterLTP();
                }
                else if (oKeyData == Keys.Escape)
                {
                    // Escape cancels the cell edit without keeping the value and ends the row
                    // edit; with no edit in progress it goes to the base.
                    if (this.CurrentCell != null && this.CurrentCell.IsBeingEdited)
                    {
                        this.CurrentCell.LeaveEdit(false);
                        this.CurrentCell.ParentRow.EndEdit();
                        return true;
                    }
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
            #endregion
        }

        /// <summary>
        /// Copies the current cell's text to the clipboard, then pastes it into the same column of
        /// every selected row, filling the selection with one value. A cell value that is not a
        /// string is copied as an empty string. Returns false when nothing could be copied.
        /// </summary>
        public bool TryPastingCurrent()
        {
            #region TryPastingCurrent
            try
            {
                if (!CopyCurrentCell())
                    return false;

                return TryPasting();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
            #endregion
        }

        /// <summary>
        /// Pastes the clipboard's text into the current cell's column of each selected row.
        /// Read-only cells and rows without that column are skipped. Returns false with no
        /// selection, no current cell, an edit in progress or no string on the clipboard. The view
        /// and current cell are put back afterwards; an exception is logged and reported as true.
        /// </summary>
        public bool TryPasting()
        {
            #region TryPasting

            try
            { 
                    
                // An open editor would conflict with the edits below, so pasting is refused while
                // one is active.
                if ((this.SelectedRows.Count == 0) ||
                    (CurrentCell == null) ||
                     CurrentCell.IsBeingEdited
                )
                {
                    return false;
                }

                IDataObject oDataObj;

                // Only plain string clipboard data is used; other formats make the method return
                // false.
                if ((oDataObj = Clipboard.GetDataObject()) == null)
                    return false;

                if (!oDataObj.GetDataPresent(typeof(string)))
                    return false;

                string sText;
                if ((sText = (string)oDataObj.GetData(typeof(string))) == null)
                    return false;

                CellRow oRow;
                int iLookup = CurrentCell.ParentColumn.Index;
                Cell oCell;
                // The first visible row and current cell are recorded because each target cell is
                // brought into view and edited in turn.
                Row oOldCurr = FirstVisibleRow;
                Cell oOldCurrCell = CurrentCell;

                // The column is matched by index, not name, so each target row must have more
                // cells than that index.
                for (int ii = 0; ii < this.SelectedRows.Count; ii++)
                    if ((this.SelectedRows[ii] as CellRow != null) && (iLookup < (oRow = (CellRow)this.SelectedRows[ii]).Cells.Count))
                    {
                        oCell = oRow.Cells[iLookup];

                        if (!oCell.ReadOnly)
                        {
                            oCell.BringIntoView();
                            oCell.EnterEdit();

                            // An empty clipboard string goes into a ComboBox editor as a single
                            // space; other editors receive it unchanged.
                            if (string.IsNullOrEmpty(sText))
                                if (oCell.CellEditor.Control is System.Windows.Forms.ComboBox)
                                    oCell.CellEditor.SetControlValue(" ", null);
                                else 
                                    oCell.CellEditor.SetControlValue(sText, null);
                            else
                                oCell.CellEditor.SetControlValue(sText, null);

                            // Leaving edit with true commits the value to the cell.
                            oCell.LeaveEdit(true);
                        }
                    }

                // Scroll position and current cell are restored after every target has been
                // edited.
                this.FirstVisibleRow = oOldCurr;
                this.CurrentCell = oOldCurrCell;

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }

            #endregion
        }


        /// <summary>
        /// Copies the value in the open editor to the same column of every selected row. It needs
        /// at least two selected rows and a current cell in edit mode. The editor value is cast to
        /// string, so a value of another type is written as null.
        /// </summary>
        private bool TryPastingOnEnter()
        {
            #region TryPastingOnEnter

            try
            {
                // A single selected row has nothing to copy to, so it returns false.
                if (this.SelectedRows.Count < 2)
                    return false;

                Cell oEditCell;

                if (((oEditCell = this.CurrentCell) == null) || (!oEditCell.IsBeingEdited))
                    return false;

                if (oEditCell.CellEditor == null)
                    return false;

                string sText;
                CellRow oRow = oEditCell.ParentRow;
                int iLookup = oEditCell.ParentColumn.Index;

                sText = oEditCell.CellEditor.GetControlValue() as string;

                Row oOldCurr = FirstVisibleRow;
                Cell oOldCurrCell = CurrentCell;

                for (int ii = 0; ii < this.SelectedRows.Count; ii++)
                    if ((this.SelectedRows[ii] as CellRow != null) && (iLookup < (oRow = (CellRow)this.SelectedRows[ii]).Cells.Count))
                    {
                        oEditCell = oRow.Cells[iLookup];

                        if (!oEditCell.ReadOnly)
                        {
                            oEditCell.ParentRow.BringIntoView();
                            oEditCell.EnterEdit();
                            oEditCell.CellEditor.SetControlValue(sText, null);
                            oEditCell.LeaveEdit(true);
                        }
                    }

                this.FirstVisibleRow = oOldCurr;
                this.CurrentCell = oOldCurrCell;

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Blanks the current cell's column in each selected row, following the same rules, skips
        /// and view restore as TryPasting. ComboBox editors get a single space instead of an empty
        /// string.
        /// </summary>
        public bool TryClear()
        {
            #region TryClear

            try
            {


                if ((this.SelectedRows.Count == 0) ||
                    (CurrentCell == null) ||
                    CurrentCell.IsBeingEdited
                )
                {
                    return false;
                }

                CellRow oRow;
                int iLookup = CurrentCell.ParentColumn.Index;
                Cell oCell;
                Row oOldCurr = FirstVisibleRow;
                Cell oOldCurrCell = CurrentCell;

                for (int ii = 0; ii < this.SelectedRows.Count; ii++)
                    if ((this.SelectedRows[ii] as CellRow != null) && (iLookup < (oRow = (CellRow)this.SelectedRows[ii]).Cells.Count))
                    {
                        oCell = oRow.Cells[iLookup];

                        if (!oCell.ReadOnly)
                        {
                            oCell.BringIntoView();
                            oCell.EnterEdit();

                            if (oCell.CellEditor.Control is System.Windows.Forms.ComboBox)
                                oCell.CellEditor.SetControlValue(" ", null);
                            else
                                oCell.CellEditor.SetControlValue(string.Empty, null);

                            oCell.LeaveEdit(true);
                        }
                    }

                this.FirstVisibleRow = oOldCurr;
                this.CurrentCell = oOldCurrCell;

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }

            #endregion
        }


        /// <summary>
        /// Ends type-ahead after 8 ticks of 100 ms with no new key: it stops the timer and clears
        /// the typed prefix, so the next key starts a new search.
        /// </summary>
        private void Tm_Tick(object oSender, EventArgs oArgs)
        {
            #region Tm_Tick
            try
            {
                PRI_iCount++;

                if (PRI_iCount >= 8)
                {
                    PRI_oTimer.Stop();
                    PRI_iCount = 0;
                    PRI_sSuggestedText = string.Empty;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Type-ahead for read-only cells. Each key is upper-cased and added to the prefix, and the
        /// first visible row in the current column starting with it is selected and scrolled to.
        /// For example, typing "b" then "r" quickly searches "BR". A key that matches nothing
        /// restarts the prefix with that key alone, without searching again.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs oArgs)
        {
            #region OnKeyPress
            try
            {
                // Only a read-only current cell turns typing into search; on editable cells keys
                // go straight to the base.
                if (this.CurrentCell != null && this.CurrentCell.ReadOnly)
                {
                    PRI_sSuggestedText += Char.ToUpper(oArgs.KeyChar).ToString();

                    CellRow oRow;

                    if ((oRow = FindRow(PRI_sSuggestedText)) != null)
                    {
                        if (oRow.CanBeSelected)
                        {
                            this.SelectedRows.Clear();
                            this.SelectedRows.Add(oRow);
                        }

                        if (oRow.CanBeCurrent)
                            this.CurrentCell = oRow.Cells[this.CurrentCell.FieldName];

                        oRow.BringIntoView();
                        oArgs.Handled = true;
                    }
                    else
                        PRI_sSuggestedText = Char.ToUpper(oArgs.KeyChar).ToString();

                    // Each key resets the tick count, so the prefix lives until about 800 ms after
                    // the last key.
                    PRI_iCount = 0;

                    if (!PRI_oTimer.Enabled)
                        PRI_oTimer.Start();


                }

                if (!oArgs.Handled)
                    base.OnKeyPress(oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Returns the first visible row, in sorted display order, whose string value in the
        /// current cell's column starts with sText. Non-string values never match. In value-row
        /// mode it searches HeaderRows instead. Any error, including having no current cell,
        /// returns null.
        /// </summary>
        private CellRow FindRow(string sText)
        {
            #region FindRow

            try
            {
                if (PRI_bValueRow)
                    return FindValueRow(sText);

                string sFieldName = this.CurrentCell.FieldName;
                ReadOnlyDataRowList oDtRows = GetSortedDataRows(false);
                string sCurr;
                CellRow oRow;

                for (int ii = 0; ii < oDtRows.Count; ii++)
                {
                    oRow = oDtRows[ii];

                    // Rows without the field are skipped. sText is already upper case, so
                    // upper-casing the value makes the match ignore case.
                    if (oRow.Visible && oRow.Cells[sFieldName] != null)
                    {
                        sCurr = oRow.Cells[sFieldName].Value as string;

                        if (sCurr != null)
                            if (sCurr.ToUpper().StartsWith(sText))
                                return oRow;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Makes current the first column whose display title, or plain title when none is set,
        /// matches the pattern; any failure is ignored.
        /// </summary>
        private void FindNextMatch(ColumnList oCList, RowList oRList, string sPattern)
        {
            #region FindNextMatch

            try
            {
                ColumnEx oCol;
                string sTitle;

                for (int ii = 0; ii < oCList.Count; ii++)
                {
                    oCol = oCList[ii] as ColumnEx;
                    sTitle = oCol.DisplayTitle; if (sTitle == null) sTitle = oCol.Title;

                    if (Search.FindPattern(sTitle, sPattern))
                    {
                        this.CurrentColumn = oCol;
                        return;
                    }
                }
            }
            catch
            { }

            #endregion
        }

        /// <summary>
        /// Chooses the column to search in this order: current cell, current column, first visible
        /// column, then the first column. It returns null only when all of those fail, for example
        /// when there are no columns.
        /// </summary>
        private string GetFieldToSearch()
        {
            #region GetFieldToSearch
            try
            {
                if (CurrentCell != null)
                    return CurrentCell.FieldName;

                if (CurrentColumn != null)
                    return CurrentColumn.FieldName;

                if (FirstVisibleColumn != null)
                    return FirstVisibleColumn.FieldName;
                
                return Columns[0].FieldName;
            }
            catch
            {
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Searches sorted visible data rows for the pattern in the search field, starting one row
        /// after (bNext) or before the current row, without wrapping. For example, with the current
        /// row at index 4 a forward search starts at 5 and a backward one at 3. Value-row mode uses
        /// FindValueRow2.
        /// </summary>
        private CellRow FindRow2(string sText, bool bNext)
        {
            #region FindRow2

            try
            {
                if (PRI_bValueRow)
                    return FindValueRow2(sText, bNext);

                string sField;

                if ((sField = GetFieldToSearch()) == null)
                    return null;

                ReadOnlyDataRowList oDtRows = GetSortedDataRows(false);
                CellRow oRow;
                int iCurr;

                // A current row that is not among the data rows has index -1, so a forward search
                // starts at 0 and a backward one at -2, which finds nothing.
                if (this.CurrentRow != null)
                {
                    iCurr = oDtRows.IndexOf(this.CurrentRow as Xceed.Grid.DataRow);

                    if (bNext)
                        iCurr++;
                    else
                        iCurr--;
                }
                else
                    if (bNext)
                        iCurr = 0;
                    else
                        iCurr = oDtRows.Count - 1;

                // With no current row, a forward search starts at the first row and a backward one
                // at the last.
                if (bNext)
                {
                    for (int ii = iCurr; ii < oDtRows.Count; ii++)
                    {
                        oRow = oDtRows[ii];

                        if (oRow.Visible && Search.FindPattern(oRow.Cells[sField].Value as string, sText))
                            return oRow;
                    }
                }
                else
                {
                    for (int ii = iCurr; ii >= 0; ii--)
                    {
                        oRow = oDtRows[ii];

                        if (oRow.Visible && Search.FindPattern(oRow.Cells[sField].Value as string, sText))
                            return oRow;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Value-row version of FindRow: scans CellRows in HeaderRows for a string value starting
        /// with sText in the current cell's column; text rows are skipped.
        /// </summary>
        private CellRow FindValueRow(string sText)
        {
            #region FindValueRow

            try
            {
                string sFieldName = this.CurrentCell.FieldName;
                string sCurr;
                CellRow oRow;

                for (int ii = 0; ii < HeaderRows.Count; ii++)
                {
                    oRow = HeaderRows[ii] as CellRow;

                    if (oRow != null && oRow.Visible)
                    {
                        sCurr = oRow.Cells[sFieldName].Value as string;

                        if (sCurr != null)
                            if (sCurr.ToUpper().StartsWith(sText))
                                return oRow;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Value-row version of FindRow2: steps through HeaderRows from the row after or before the
        /// current one and matches only visible CellRows.
        /// </summary>
        private CellRow FindValueRow2(string sText, bool bNext)
        {
            #region FindValueRow2

            try
            {
                string sField;

                if ((sField = GetFieldToSearch()) == null)
                    return null;

                CellRow oRow;
                int iCurr;

                if (this.CurrentRow != null)
                {
                    iCurr = HeaderRows.IndexOf(this.CurrentRow as CellRow);

                    if (bNext)
                        iCurr++;
                    else
                        iCurr--;
                }
                else
                    if (bNext)
                        iCurr = 0;
                    else
                        iCurr = HeaderRows.Count - 1;

                if (bNext)
                {
                    for (int ii = iCurr; ii < HeaderRows.Count; ii++)
                    {
                        oRow = HeaderRows[ii] as CellRow;

                        if (oRow != null && oRow.Visible && Search.FindPattern(oRow.Cells[sField].Value as string, sText))
                            return oRow;
                    }
                }
                else
                {
                    for (int ii = iCurr; ii >= 0; ii--)
                    {
                        oRow = HeaderRows[ii] as CellRow;

                        if (oRow != null && oRow.Visible && Search.FindPattern(oRow.Cells[sField].Value as string, sText))
                            return oRow;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Selects every selectable row that belongs to this grid, not to detail grids, from
        /// HeaderRows in value-row mode or sorted data rows otherwise. It returns false only when
        /// the selection mode is not MultiExtended. The wait cursor is shown during the loop.
        /// </summary>
        private bool SelectAll()
        {
            #region SelectAll

            try
            {
                if (this.SelectionMode != System.Windows.Forms.SelectionMode.MultiExtended)
                    return false;

                this.SelectedRows.Clear();
                this.Cursor = Cursors.WaitCursor;

                ReadOnlyDataRowList oRows;

                if (PRI_bValueRow)
                {
                    Row oRow;

                    for (int ii = 0; ii < HeaderRows.Count; ii++)
                    {
                        oRow = HeaderRows[ii];

                        // Rows whose GridControl is not this grid are left out.
                        if (oRow.GridControl == this && oRow.CanBeSelected)
                            this.SelectedRows.Add(HeaderRows[ii]);
                    }
                }
                else
                {
                    oRows = this.GetSortedDataRows(true);
                    Row oRow;

                    for (int ii = 0; ii < oRows.Count; ii++)
                    {
                        oRow = oRows[ii];

                        if (oRow.GridControl == this && oRow.CanBeSelected)
                            this.SelectedRows.Add(oRows[ii]);
                    }
                }

                this.Cursor = Cursors.Default;
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                this.Cursor = Cursors.Default;
                return true;
            }

            #endregion
        }
        
        /// <summary>
        /// Copies the selected rows as tab-separated text, columns in visible order, each row
        /// ending in a newline; a text row contributes its text on its own line. Returns false with
        /// no selection, an edit in progress or no text produced. An exception is logged and
        /// returns true so the key is still consumed.
        /// </summary>
        public bool Copy()
        {
            #region Copy

            try
            {
                    
                if (this.SelectedRows.Count == 0)
                    return false;

                if ((CurrentCell != null) && CurrentCell.IsBeingEdited)
                    return false;

                this.Cursor = Cursors.WaitCursor;
                TextRow oTextRow;
                CellRow oRow;
                Column oCol;
                StringBuilder sText = new StringBuilder();

                // Rows are copied in selection order, not display order.
                for (int jj = 0; jj < this.SelectedRows.Count; jj++)
                    if ((oRow = this.SelectedRows[jj] as CellRow) == null)
                    {
                        if ((oTextRow = this.SelectedRows[jj] as TextRow) != null)
                        {
                            sText.Append(oTextRow.Text);
                            sText.Append('\n');
                        }
                    }
                    else
                    {
                        for (int ii = 0; ii < this.Columns.Count; ii++)
                        {
                            oCol = this.Columns.GetColumnAtVisibleIndex(ii);

                            // Columns whose minimum and maximum widths are equal are left out,
                            // such as the 17-pixel image columns pinned by InitGrid.
                            if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                            {
                                sText.Append(Format(oRow.Cells[oCol.Index].Value));
                                sText.Append('\t');
                            }
                        }

                        // Turns the row's trailing tab into a newline. Replace looks only at the
                        // last character, so if that is not a tab nothing changes.
                        sText.Replace('\t', '\n', sText.Length - 1, 1);
                    }

                if (sText.Length != 0)
                {
                    // The true argument keeps the data on the clipboard after the application
                    // exits.
                    Clipboard.SetDataObject(sText.ToString(), true);
                    this.Cursor = Cursors.Default;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                this.Cursor = Cursors.Default;
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Like Format, but strips commas from string values so they do not break CSV fields:
        /// "1,234" becomes "1234". Non-string values are converted with ToString unchanged, and
        /// null becomes an empty string.
        /// </summary>
        private static string FormatSansComma(object oValue)
        {
            #region FormatSansComma
            try
            {
                string sTmp = null;

                if (oValue != null)
                    sTmp = oValue as string;
                else
                    sTmp = string.Empty;

                if (sTmp != null)
                    return sTmp.Replace(",", "");

                return oValue.ToString();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
            #endregion
        }

        /// <summary>
        /// Builds unquoted CSV: a header line of field names for all columns, then one line per
        /// CellRow in oRows with every cell in cell order, hidden columns included. Commas are
        /// removed from each value. Entries that are not CellRows are skipped.
        /// </summary>
        public string CopyAsCSV(IList oRows)
        {
            #region CopyAsCSV
            try
            {
                this.Cursor = Cursors.WaitCursor;
                CellRow oRow;
                StringBuilder sText = new StringBuilder();

                for (int ii = 0; ii < this.Columns.Count; ii++)
                {
                    sText.Append(FormatSansComma(Columns[ii].FieldName));
                    sText.Append(',');
                }

                // Replaces the trailing comma of the header with the line break.
                sText.Replace(',', '\n', sText.Length - 1, 1);

                for (int jj = 0; jj < oRows.Count; jj++)
                    if ((oRow = oRows[jj] as CellRow) != null)
                    {
                        // Cells are written by cell index, not visible order, so the columns line
                        // up with the field-name header above.
                        for (int ii = 0; ii < oRow.Cells.Count; ii++)
                        {
                            sText.Append(FormatSansComma(oRow.Cells[ii].Value));
                            sText.Append(',');
                        }

                        sText.Replace(',', '\n', sText.Length - 1, 1);
                    }

                this.Cursor = Cursors.Default;
                return sText.ToString();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                this.Cursor = Cursors.Default;
                return string.Empty;
            }
            #endregion
        }

        /// <summary>
        /// Puts the current cell's value on the clipboard as text. A non-string value becomes an
        /// empty string. Returns false when there is no current cell or it is being edited.
        /// </summary>
        public bool CopyCurrentCell()
        {
            #region CopyCurrentCell
            try
            {
                if (CurrentCell != null)
                {
                    if (CurrentCell.IsBeingEdited)
                        return false;

                    string sText = CurrentCell.Value as string;
                    if (sText == null) sText = string.Empty;

                    Clipboard.SetDataObject(sText, true);
                    return true;
                }
                else
                    return false;

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                this.Cursor = Cursors.Default;
                return true;
            }
            #endregion
        }

        /// <summary>
        /// Appends a detail grid as quoted CSV. A title line is added only when its first header
        /// row is a column manager row. Sorted data rows follow, and each row's first detail grid
        /// is handled recursively, so nested levels come out depth-first under their parent row.
        /// </summary>
        private void CopyDetailGrid(DetailGrid oGrid, ref StringBuilder sText)
        {
            #region CopyDetailGrid
            try
            {
                if (oGrid.DataRows.Count == 0)
                    return;

                DataRow oRow;
                Column oCol;
                ReadOnlyDataRowList oDtRows;

                // Titles use the same filter as the values: visible columns whose min and max
                // widths differ.
                if (oGrid.HeaderRows.Count > 0 && oGrid.HeaderRows[0] is ColumnManagerRow)
                {
                    for (int ii = 0; ii < oGrid.Columns.Count; ii++)
                    {
                        oCol = oGrid.Columns.GetColumnAtVisibleIndex(ii);

                        if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                        {
                            sText.Append('\"');
                            sText.Append(oCol.Title);
                            sText.Append('\"');
                            sText.Append(',');
                        }
                    }

                    sText.Replace(',', '\n', sText.Length - 1, 1);
                }

                oDtRows = oGrid.GetSortedDataRows(true);

                for (int jj = 0; jj < oDtRows.Count; jj++)
                {
                    oRow = oDtRows[jj];

                    for (int ii = 0; ii < oGrid.Columns.Count; ii++)
                    {
                        oCol = oGrid.Columns.GetColumnAtVisibleIndex(ii);

                        if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                        {
                            sText.Append('\"');
                            sText.Append(Format(oRow.Cells[oCol.Index].Value));
                            sText.Append('\"');
                            sText.Append(',');
                        }
                    }

                    sText.Replace(',', '\n', sText.Length - 1, 1);

                    // Only the first detail grid of each row is copied, and only when it has data
                    // rows.
                    if (oRow.DetailGrids.Count > 0)
                        if (oRow.DetailGrids[0].DataRows.Count > 0)
                            CopyDetailGrid(oRow.DetailGrids[0], ref sText);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Builds quoted CSV of the whole grid: a title line, then value rows and text rows in
        /// value-row mode, or sorted visible data rows with their nested detail grids otherwise.
        /// Returns null if anything throws.
        /// </summary>
        public StringBuilder CopyAll()
        {
            #region CopyAll
            try
            {
                this.Cursor = Cursors.WaitCursor;
                TextRow oTextRow;
                CellRow oRow;
                DataRow oDtRow;
                Column oCol;
                StringBuilder sText = new StringBuilder();
                ReadOnlyDataRowList oDtRows;

                // Header cells use each column's Title, not its translated or display title.
                for (int jj = 0; jj < this.Columns.Count; jj++)
                {
                    oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                    if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                    {
                        sText.Append('\"');
                        sText.Append(oCol.Title);
                        sText.Append('\"');
                        sText.Append(',');
                    }
                }

                sText.Replace(',', '\n', sText.Length - 1, 1);

                // In value-row mode a text row becomes one quoted field on its own line.
                if (PRI_bValueRow)
                {
                    for (int ii = 0; ii < HeaderRows.Count; ii++)
                        if ((oRow = HeaderRows[ii] as CellRow) == null)
                        {
                            if ((oTextRow = HeaderRows[ii] as TextRow) != null)
                            {
                                sText.Append('\"');
                                sText.Append(oTextRow.Text);
                                sText.Append('\"');
                                sText.Append('\n');
                            }
                        }
                        else
                        {
                            for (int jj = 0; jj < this.Columns.Count; jj++)
                            {
                                oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                                if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                                {
                                    sText.Append('\"');
                                    sText.Append(Format(oRow.Cells[oCol.Index].Value));
                                    sText.Append('\"');
                                    sText.Append(',');
                                }
                            }

                            sText.Replace(',', '\n', sText.Length - 1, 1);
                        }
                }
                else
                {
                    // Only visible data rows are written; each is followed by its detail rows
                    // through CopyDetailGrid.
                    oDtRows = GetSortedDataRows(true);

                    for (int ii = 0; ii < oDtRows.Count; ii++)
                    {
                        oDtRow = oDtRows[ii];

                        if (oDtRow.Visible)
                        {
                            for (int jj = 0; jj < this.Columns.Count; jj++)
                            {
                                oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                                if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                                {
                                    sText.Append('\"');
                                    sText.Append(Format(oDtRow.Cells[oCol.Index].Value));
                                    sText.Append('\"');
                                    sText.Append(',');
                                }
                            }

                            sText.Replace(',', '\n', sText.Length - 1, 1);

                            // Detail rows follow their parent row directly, so parent and child
                            // lines are interleaved.
                            if (oDtRow.DetailGrids.Count > 0)
                                CopyDetailGrid(oDtRow.DetailGrids[0], ref sText);
                        }
                    }
                }

                this.Cursor = Cursors.Default;
                return sText;
            }
            catch (Exception oEx)
            {
                this.Cursor = Cursors.Default;
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Like CopyAll, but detail grids are expanded inline to only one level, with no detail
        /// title line and without checking that detail rows are visible.
        /// </summary>
        public StringBuilder CopyAll_Org()
        {
            #region CopyAll
            try
            {
                this.Cursor = Cursors.WaitCursor;
                TextRow oTextRow;
                CellRow oRow;
                DataRow oDtRow;
                DetailGrid oDtGrid;
                Column oCol;
                StringBuilder sText = new StringBuilder();

                ReadOnlyDataRowList oDtRows;

                for (int jj = 0; jj < this.Columns.Count; jj++)
                {
                    oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                    if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                    {
                        sText.Append('\"');
                        sText.Append(oCol.Title);
                        sText.Append('\"');
                        sText.Append(',');
                    }
                }

                sText.Replace(',', '\n', sText.Length - 1, 1);

                if (PRI_bValueRow)
                {
                    for (int ii = 0; ii < HeaderRows.Count; ii++)
                        if ((oRow = HeaderRows[ii] as CellRow) == null)
                        {
                            if ((oTextRow = HeaderRows[ii] as TextRow) != null)
                            {
                                sText.Append('\"');
                                sText.Append(oTextRow.Text);
                                sText.Append('\"');
                                sText.Append('\n');
                            }
                        }
                        else
                        {
                            for (int jj = 0; jj < this.Columns.Count; jj++)
                            {
                                oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                                if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                                {
                                    sText.Append('\"');
                                    sText.Append(Format(oRow.Cells[oCol.Index].Value));
                                    sText.Append('\"');
                                    sText.Append(',');
                                }
                            }

                            sText.Replace(',', '\n', sText.Length - 1, 1);
                        }
                }
                else
                {
                    oDtRows = GetSortedDataRows(true);

                    for (int ii = 0; ii < oDtRows.Count; ii++)
                    {
                        oDtRow = oDtRows[ii];

                        if (oDtRow.Visible)
                        {
                            for (int jj = 0; jj < this.Columns.Count; jj++)
                            {
                                oCol = this.Columns.GetColumnAtVisibleIndex(jj);

                                if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                                {
                                    sText.Append('\"');
                                    sText.Append(Format(oDtRow.Cells[oCol.Index].Value));
                                    sText.Append('\"');
                                    sText.Append(',');
                                }
                            }

                            sText.Replace(',', '\n', sText.Length - 1, 1);

                            // Only the first detail grid of each data row is copied. The loop
                            // reuses oDtRow for the detail rows, which is safe because the outer
                            // loop reassigns it on each pass.
                            if (oDtRow.DetailGrids.Count > 0)
                            {
                                oDtGrid = oDtRow.DetailGrids[0];

                                for (int jj = 0; jj < oDtGrid.DataRows.Count; jj++)
                                {
                                    oDtRow = oDtGrid.DataRows[jj];

                                    for (int kk = 0; kk < oDtGrid.Columns.Count; kk++)
                                    {
                                        oCol = oDtGrid.Columns.GetColumnAtVisibleIndex(kk);

                                        if ((oCol.MinWidth != oCol.MaxWidth) && oCol.Visible)
                                        {
                                            sText.Append('\"');
                                            sText.Append(Format(oDtRow.Cells[oCol.Index].Value));
                                            sText.Append('\"');
                                            sText.Append(',');
                                        }
                                    }

                                    sText.Replace(',', '\n', sText.Length - 1, 1);
                                }
                            }
                        }
                    }
                }

                this.Cursor = Cursors.Default;
                return sText;
            }
            catch (Exception oEx)
            {
                this.Cursor = Cursors.Default;
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Turns a cell value into text: null becomes empty, a string is returned as is, and
        /// anything else uses ToString.
        /// </summary>
        private static string Format(object oValue)
        {
            #region Format
            try
            {
                string sTmp = null;

                if (oValue != null)
                    sTmp = oValue as string;
                else
                    sTmp = string.Empty;

                if (sTmp != null)
                    return sTmp;

                return oValue.ToString();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }


            #endregion
        }

        /// <summary>
        /// Ends the row's edit unless the cell being edited in its grid belongs to this row, so an
        /// edit in progress in that row is not cut off. For example, with the current cell idle or
        /// in another row, EndEdit runs.
        /// </summary>
        public static void CommitEdit(CellRow oRow)
        {
            #region CommitEdit

            try
            {
                GridControl oOldGrid = oRow.GridControl;

                if (oOldGrid.CurrentCell == null)
                {
                    oRow.EndEdit();
                    return;
                }

                if (!oOldGrid.CurrentCell.IsBeingEdited)
                {
                    oRow.EndEdit();
                    return;
                }

                // Reached only while a cell is being edited, and that cell's row is compared with
                // oRow.
                if (!(oOldGrid.CurrentCell.ParentRow == oRow))
                    oRow.EndEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion

        }

        private void GdFirstVisibleRowChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ForceSort header click in value-row mode: sorts each text-row-bounded group of
        /// HeaderRows by the clicked column. The column's own InternalSortDirection drives it:
        /// Descending sorts ascending and records Ascending, and anything else sorts descending and
        /// records Descending. The selection is saved before and restored after.
        /// </summary>
        private void oCell_Click(object oSender, EventArgs oArgs)
        {
            #region oCell_Click
            try
            {
                // A click is ignored while the cursor shows anything other than the arrow (under
                // Mono the arrow reads as Cursors.Default).
                if (Cursor.Current != Cursors.Arrow && Cursor.Current != Cursors.Default)
                    return;

                // The cast requires ColumnEx columns; any other column type throws, and the
                // exception is logged.
                ColumnEx oCol = (ColumnEx)((ColumnManagerCell)oSender).ParentColumn;
                List<int> oList = new List<int>();

                SaveSelection();

                #region doSort

                // Same group boundaries as in oColumn_SortDirectionChanged: -1, each text row's
                // index, then the row count.
                oList.Add(-1);
                for (int ii = 0; ii < HeaderRows.Count; ii++)
                    if (HeaderRows[ii] is Xceed.Grid.TextRow)
                        oList.Add(ii);

                oList.Add(HeaderRows.Count);

                // The first click on a column that has never been sorted sorts descending.
                if (oCol.InternalSortDirection == SortDirection.Descending)
                {
                    for (int ii = 0; ii < oList.Count; ii++)
                        if (ii + 1 < oList.Count)
                            Sort(oList[ii], oList[ii + 1], oCol.Index, true);

                    oCol.InternalSortDirection = SortDirection.Ascending;
                }
                else
                {
                    for (int ii = 0; ii < oList.Count; ii++)
                        if (ii + 1 < oList.Count)
                            Sort(oList[ii], oList[ii + 1], oCol.Index, false);

                    oCol.InternalSortDirection = SortDirection.Descending;
                }

                #endregion

                ReInstateSelection();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Opens the add-column dialog prefilled with the current column's title. On OK it creates
        /// a 60-pixel, visible, user-defined column named after the chosen title, with a string
        /// comparer. It raises OnCustomColumnAdded, then wires the new manager cell. Cancelling
        /// adds nothing.
        /// </summary>
        private void MnuAddColumnClick(object oSender, EventArgs oArgs)
        {
            #region MnuAddColumnClick
            try
            {
                AddColumn oFrm;
                ColumnEx oCol;
                string sFieldName = string.Empty;

                // The current column's title becomes the dialog's starting name.
                if (CurrentColumn != null)
                    sFieldName = CurrentColumn.Title;

                oFrm = new AddColumn(this, sFieldName, Xceed.Grid.HorizontalAlignment.Default, false);

                if (oFrm.ShowDialog() != DialogResult.OK)
                    return;

                sFieldName = oFrm.Title;

                // The field name is the typed title, so IsValidColumn must reject names already
                // used as a field name or title.
                oCol = new ColumnEx(sFieldName);
                oCol.HorizontalAlignment = oFrm.Alignment;
                oCol.Width = 60;
                oCol.Visible = true;
                oCol.DefaultVisibility = true;
                oCol.Tag = -1;
                oCol.PUB_iTag = -1;
                oCol.DataComparer = new CompareString();
                oCol.UserDefined = true;

                // With a current column the new one is inserted at that column's index and placed
                // just after it in visible order; otherwise it is appended.
                if (CurrentColumn != null)
                {
                    this.Columns.Insert(CurrentColumn.Index, oCol);
                    oCol.VisibleIndex = CurrentColumn.VisibleIndex + 1;
                }
                else
                    this.Columns.Add(oCol);

                // Handlers run before the manager cell is wired and translated.
                if (OnCustomColumnAdded != null)
                    OnCustomColumnAdded(sFieldName);

                WireForCustomColumn(sFieldName);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// A name is valid only if no column uses it as a field name and none has it as a title.
        /// For example, "Total" is refused if an existing column is titled "Total" under another
        /// field name.
        /// </summary>
        public bool IsValidColumn(string sColumnName)
        {
            #region IsValidColumn
            try
            {
                if (this.Columns.IndexOf(sColumnName) == -1)
                {
                    for (int ii = 0; ii < this.Columns.Count; ii++)
                        if (this.Columns[ii].Title == sColumnName)
                            return false;
                }
                else
                    return false;
                
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Lets the user rename and realign the current user-defined column. The title is
        /// translated again after the change, and the field name is left as it was.
        /// </summary>
        protected void MnuUpdateColumnClick(object oSender, EventArgs oEvntargs)
        {
            #region MnuUpdateColumnClick
            try
            {
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) == null)
                    return;

                if (!oCol.UserDefined)
                    return;

                var frm = new AddColumn(this, oCol.Title, oCol.HorizontalAlignment, true);


                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The translation is redone because TranslatedTitle was built from the old
                    // title.
                    oCol.Title = frm.Title;
                    TranslateColumn(oCol);
                    oCol.HorizontalAlignment = frm.Alignment;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Removes the current user-defined column in a fixed order: unwire its manager cell, raise
        /// the before event, commit any open edit, remove the column, then raise the after event.
        /// </summary>
        private void MnuDeleteColumnClick(object oSender, EventArgs oArgs)
        {
            #region MnuDeleteColumnClick
            try
            {
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) != null)
                {
                    if (!oCol.UserDefined)
                        return;

                    // Handlers are detached while the manager cell can still be found by field
                    // name.
                    UnWireForCustomColumn(oCol.FieldName);

                    if (OnCustomColumnBeforeRemoved != null)
                        OnCustomColumnBeforeRemoved(oCol.FieldName);

                    // An open editor is committed before its column goes away.
                    if (CurrentCell != null && CurrentCell.IsBeingEdited)
                        CurrentCell.LeaveEdit(true);

                    Columns.Remove(oCol);

                    if (OnCustomColumnAfterRemoved != null)
                        OnCustomColumnAfterRemoved(oCol.FieldName);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuForeColorClick(object oSender, EventArgs oArgs)
        {
            #region MnuForeColorClick
            try
            {
                ShowColorDialogCol(SvGridDataPos.ForeColor);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuForeColorResetClick(object oSender, EventArgs oArgs)
        {
            #region MnuForeColorResetClick
            try
            {
                ResetColForeColor(CurrentColumn as ColumnEx);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuBackColorClick(object oSender, EventArgs oArgs)
        {
            #region MnuBackColorClick
            try
            {
                ShowColorDialogCol(SvGridDataPos.BackColor);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuBackColorResetClick(object oSender, EventArgs oArgs)
        {
            #region MnuBackColorResetClick
            try
            {
                ResetColBackColor(CurrentColumn as ColumnEx);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuColFontClick(object oSender, EventArgs oArgs)
        {
            #region MnuColFontClick
            try
            {
                ShowColFontDialog();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        private void MnuFontResetClick(object oSender, EventArgs oArgs)
        {
            #region MnuFontResetClick
            try
            {
                ResetFont(CurrentColumn as ColumnEx);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Opens a colour picker for the current column's fore or back colour, starting from its
        /// present colour. The choice is applied on OK and on each Apply press. The scope is saved
        /// in PRI_oApplyScope, where the Apply callback reads it.
        /// </summary>
        public void ShowColorDialogCol(SvGridDataPos oApplyScope)
        {
            #region ShowColorDialogCol
            try
            {
                ColorPicker oFrm;
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) == null)
                    return;

                oFrm = new ColorPicker(false);
                oFrm.OnApply += new ColorPicker.Apply(oColorPickerApply);

                if (oApplyScope == SvGridDataPos.ForeColor)
                    oFrm.Color = oCol.ForeColor;
                else
                    oFrm.Color = oCol.BackColor;

                // Must be set before ShowDialog, because Apply presses while the dialog is open
                // read this field.
                PRI_oApplyScope = oApplyScope;

                // Any result except Cancel applies the colour; on Cancel, colours already set with
                // Apply remain.
                if (oFrm.ShowDialog() != DialogResult.Cancel)
                    oColorPickerApply2(oFrm, oCol, oApplyScope);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Opens a font dialog for the current column, with Apply giving a live preview. OK applies
        /// the chosen font. Cancel resets the column to the ambient font, which also drops fonts
        /// set with Apply or set earlier.
        /// </summary>
        public void ShowColFontDialog()
        {
            #region ShowColFontDialog
            try
            {
                FontDialog oFrm;
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) == null)
                    return;

                oFrm = new FontDialog();
                oFrm.Apply += new EventHandler(OnColFontDialogApply);
                oFrm.ShowApply = true;
                oFrm.AllowScriptChange = false;
                oFrm.Font = oCol.Font;

                // OK reuses the Apply handler, so both paths set the font the same way.
                if (oFrm.ShowDialog() != DialogResult.Cancel)
                    OnColFontDialogApply(oFrm, new EventArgs());
                else
                    oCol.ResetFont();

                oFrm.Apply -= new EventHandler(OnColFontDialogApply);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Sets the dialog's font on whichever column is current when Apply is pressed.
        /// </summary>
        private void OnColFontDialogApply(object oSender, EventArgs oArgs)
        {
            #region OnColFontDialogApply
            try
            {
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) != null)
                {
                    FontDialog oDlg = oSender as FontDialog;
                    oCol.Font = oDlg.Font;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Applies the picked colour to the column and marks it user-defined. Picking Transparent
        /// resets the colour to the inherited one instead, so Transparent cannot be kept as a
        /// column colour.
        /// </summary>
        private void oColorPickerApply2(ColorPicker oColorPicker, ColumnEx oColumn, SvGridDataPos oApplyScope)
        {
            #region oColorPickerApply2
            try
            {
                switch (oApplyScope)
                {
                    case SvGridDataPos.ForeColor:
                        // Transparent means "reset" here.
                        if (oColorPicker.Color == Color.Transparent)
                            ResetColForeColor(oColumn);
                        else
                        {
                            oColumn.ForeColor = oColorPicker.Color;
                            oColumn.ForeColorUserDefined = true;
                        }
                        break;

                    case SvGridDataPos.BackColor:
                        if (oColorPicker.Color == Color.Transparent)
                            ResetColBackColor(oColumn);
                        else
                        {
                            oColumn.BackColor = oColorPicker.Color;
                            oColumn.BackColorUserDefined = true;
                        }
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }


        /// <summary>
        /// Returns the column to its inherited back colour, clears the user-defined mark and raises
        /// OnColBackColorReset with the field name. A null column does nothing.
        /// </summary>
        public void ResetColBackColor(ColumnEx oColumn)
        {
            #region ResetColBackColor
            try
            {
                if (oColumn != null)
                {
                    oColumn.ResetBackColor();
                    oColumn.BackColorUserDefined = false;

                    // Listeners receive the field name, for example to remove the saved colour.
                    if (OnColBackColorReset != null)
                        OnColBackColorReset(oColumn.FieldName);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Returns the column to its inherited fore colour and clears the mark; no event is raised.
        /// </summary>
        public void ResetColForeColor(ColumnEx oColumn)
        {
            #region ResetColForeColor
            try
            {
                if (oColumn != null)
                {
                    oColumn.ResetForeColor();
                    oColumn.ForeColorUserDefined = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Returns the column to the ambient font; a null column does nothing.
        /// </summary>
        public void ResetFont(ColumnEx oColumn)
        {
            #region ResetFont
            try
            {
                if (oColumn != null)
                    oColumn.ResetFont();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Picker Apply callback: applies the colour to the current column using the scope saved by
        /// ShowColorDialogCol.
        /// </summary>
        private void oColorPickerApply(object oSender, EventArgs oArgs)
        {
            #region oColorPickerApply
            try
            {
                ColumnEx oCol;

                if ((oCol = CurrentColumn as ColumnEx) == null)
                    return;

                ColorPicker oTmp = oSender as ColorPicker;

                oColorPickerApply2(oSender as ColorPicker, oCol, PRI_oApplyScope);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Colours every cell in column iIndex whose string value equals sTxt exactly, across
        /// DataRows or, in value-row mode, HeaderRows. It works only for user-defined columns and
        /// non-empty text. A null oColor sets the default Color value.
        /// </summary>
        protected void ApplyTextColorAll(int iIndex, string sTxt, TextEdit oEdit, Color? oColor = null)
        {
            #region ApplyTextColorAll
            try
            {
                if (string.IsNullOrEmpty(sTxt))
                    return;

                // Columns that are not user-defined are never recoloured by text.
                if ((Columns[iIndex] as ColumnEx).UserDefined == false)
                    return;

                IList oRows;

                if (IsValueRow)
                    oRows = this.HeaderRows;
                else
                    oRows = this.DataRows;

                CellRow oCellRow;

                // Non-CellRow rows and cells holding non-string values are skipped.
                for (int ii = 0; ii < oRows.Count; ii++)
                    if (((oRows[ii] as CellRow) != null) && ((oCellRow = (oRows[ii] as CellRow)).Cells[iIndex].Value as string) == sTxt)
                        switch (oEdit)
                        {
                            case TextEdit.ForeColor:
                                oCellRow.Cells[iIndex].ForeColor = oColor.GetValueOrDefault();
                                break;

                            case TextEdit.ResetForeColor:
                                oCellRow.Cells[iIndex].ResetForeColor();
                                break;

                            case TextEdit.BackColor:
                                oCellRow.Cells[iIndex].BackColor = oColor.GetValueOrDefault();
                                break;

                            case TextEdit.ResetBackColor:
                                oCellRow.Cells[iIndex].ResetBackColor();
                                break;
                        }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Applies the colours saved in oUserData for this cell's field and text. When bReset is
        /// set and no colour is stored for a side, that side returns to inherited. Without bReset,
        /// missing entries leave the cell as it is.
        /// </summary>
        public void ApplyCustomTextColor(Hashtable oUserData, Cell oCell, bool bReset = false)
        {
            #region ApplyCustomTextColor

            try
            {
                SvColumnData oData;

                // The lookup is keyed by the cell's current text, so editing the text changes
                // which colours apply.
                if (((oData = GetUserData(oUserData, oCell)) != null) && (oData[SvColumnDataPos.ForeColor] != null))
                    oCell.ForeColor = (Color)oData[SvColumnDataPos.ForeColor];
                else
                    if (bReset)
                        oCell.ResetForeColor();

                if (((oData = GetUserData(oUserData, oCell)) != null) && (oData[SvColumnDataPos.BackColor] != null))
                    oCell.BackColor = (Color)oData[SvColumnDataPos.BackColor];
                else
                    if (bReset)
                        oCell.ResetBackColor();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Records or clears a per-text colour in a two-level table: field name, then cell text,
        /// then SvColumnData. For example, field "Status", text "Open" and ForeColor Red store
        /// {"Status": {"Open": fore Red}}. The table and its inner tables are created as needed. An
        /// empty token does nothing.
        /// </summary>
        protected void SetUserData(ref Hashtable oUserData, string sFieldName, string sToken, TextEdit oEdit, object oItem = null)
        {
            #region SetUserData

            try
            {
                Hashtable oTbl;
                SvColumnData oColDta = null;

                // Only non-empty text can carry a colour.
                if (string.IsNullOrEmpty(sToken))
                    return;

                if (oUserData == null)
                    oUserData = new Hashtable();

                // Each field gets its own inner table, keyed by cell text.
                if (!oUserData.ContainsKey(sFieldName))
                {
                    oTbl = new Hashtable();
                    oUserData.Add(sFieldName, oTbl);
                }
                else
                    oTbl = (Hashtable)oUserData[sFieldName];

                if (oTbl.ContainsKey(sToken))
                    oColDta = (SvColumnData)oTbl[sToken];
                else
                {
                    // A reset for text with no entry returns without creating an empty one.
                    if (oEdit == TextEdit.ResetForeColor || oEdit == TextEdit.ResetBackColor)
                        return;

                    oColDta = new SvColumnData();
                    oTbl[(object)sToken] = (object)oColDta;
                }

                // A null stored value is replaced only in the local, so changes made after this
                // point are not kept in the table.
                if (oColDta == null)
                    oColDta = new SvColumnData();

                switch (oEdit)
                {
                    case TextEdit.ForeColor: oColDta[SvColumnDataPos.ForeColor] = oItem;
                        break;

                    case TextEdit.ResetForeColor:
                        oColDta[SvColumnDataPos.ForeColor] = null;

                        // When both sides are cleared the text entry is removed; the field's inner
                        // table stays even if it is now empty.
                        if (oColDta[SvColumnDataPos.ForeColor] == null && oColDta[SvColumnDataPos.BackColor] == null)
                            oTbl.Remove(sToken);

                        break;

                    case TextEdit.BackColor: oColDta[SvColumnDataPos.BackColor] = oItem;
                        break;

                    case TextEdit.ResetBackColor:
                        oColDta[SvColumnDataPos.BackColor] = null;

                        if (oColDta[SvColumnDataPos.ForeColor] == null && oColDta[SvColumnDataPos.BackColor] == null)
                            oTbl.Remove(sToken);

                        break;
                }


            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

            #endregion
        }

        /// <summary>
        /// Copies the two-level colour table into new tables with new SvColumnData objects. Only
        /// the fore and back colour slots are copied. A null table returns null.
        /// </summary>
        public Hashtable CloneUserData(Hashtable oUserData)
        {
            #region CloneUserData

            try
            {
                if (oUserData == null)
                    return null;

                SvColumnData oOldData, oNewData;
                Hashtable oSubOld, oSubNew;
                Hashtable oRetTable = new Hashtable();

                foreach (DictionaryEntry oEntry in oUserData)
                {
                    oSubOld = (Hashtable)oEntry.Value;

                    oSubNew = new Hashtable();
                    oRetTable.Add((string)oEntry.Key, oSubNew);

                    foreach (DictionaryEntry oSubEntry in oSubOld)
                    {
                        oOldData = (SvColumnData)oSubEntry.Value;
                        oNewData = new SvColumnData();

                        // Only these two slots are carried over into each new entry.
                        oNewData[SvColumnDataPos.ForeColor] = oOldData[SvColumnDataPos.ForeColor];
                        oNewData[SvColumnDataPos.BackColor] = oOldData[SvColumnDataPos.BackColor];

                        oSubNew.Add((string)oSubEntry.Key, oNewData);
                    }
                }

                return oRetTable;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Looks up the stored colours for the cell's field and string value. Returns null for
        /// empty or non-string values, an unknown field or unknown text.
        /// </summary>
        public SvColumnData GetUserData(Hashtable oUserData, Cell oCell)
        {
            #region GetUserData
            try
            {
                Hashtable oCache;
                string sValue;

                sValue = oCell.Value as string;
                // Empty text never has stored colours, matching SetUserData, which refuses empty
                // tokens.
                if (string.IsNullOrEmpty(sValue))
                    return null;

                if (oUserData == null ||
                    !oUserData.ContainsKey(oCell.FieldName))
                    return null;

                oCache = (Hashtable)oUserData[oCell.FieldName];

                if (oCache.ContainsKey(sValue))
                    return oCache[sValue] as SvColumnData;

                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Picker Apply callback for text fore colour: recolours every cell in the column with the
        /// current cell's text and stores the colour in the table kept in the picker's Tag.
        /// </summary>
        public void OnApplyTxtForeCol(object oSender, EventArgs oData)
        {
            #region OnApplyTxtForeCol
            try
            {
                if (CurrentCell == null)
                    return;

                ColorPicker oCP = (ColorPicker)oSender;
                // The Tag already holds the table made by MnuForeColorTextClick, so SetUserData
                // changes that shared table even though its ref argument is a local variable.
                Hashtable oUserData = (Hashtable)oCP.Tag;

                ApplyTextColorAll(CurrentCell.ParentColumn.Index, CurrentCell.Value as string, TextEdit.ForeColor, oCP.Color);
                SetUserData(ref oUserData, CurrentCell.FieldName, CurrentCell.Value as string, TextEdit.ForeColor, oCP.Color);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Back colour counterpart of OnApplyTxtForeCol.
        /// </summary>
        public void OnApplyTxtBackCol(object oSender, EventArgs oData)
        {
            #region OnApplyTxtBackCol
            try
            {
                if (CurrentCell == null)
                    return;

                ColorPicker oCP = (ColorPicker)oSender;
                Hashtable oUserData = (Hashtable)oCP.Tag;

                ApplyTextColorAll(CurrentCell.ParentColumn.Index, CurrentCell.Value as string, TextEdit.BackColor, oCP.Color);
                SetUserData(ref oUserData, CurrentCell.FieldName, CurrentCell.Value as string, TextEdit.BackColor, oCP.Color);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Opens a picker for the fore colour of every cell with the current cell's text, preset to
        /// any stored colour. Selection highlighting is hidden while it is open. OK applies through
        /// the Apply callback. On Cancel, if no colour was stored beforehand, the text's fore
        /// colour is reset, which also undoes Apply previews.
        /// </summary>
        public void MnuForeColorTextClick(ref Hashtable oUserData)
        {
            #region MnuForeColorTextClick
            try
            {
                ColorPicker oCP;
                // Stays true only when no fore colour was stored; then cancelling clears colours
                // set with Apply during the dialog.
                bool bReset = true;

                if (CurrentCell == null)
                    return;

                if (oUserData == null)
                    oUserData = new Hashtable();

                oCP = new ColorPicker(true);
                oCP.Tag = oUserData;
                oCP.OnApply += new ColorPicker.Apply(OnApplyTxtForeCol);

                SvColumnData oData = GetUserData(oUserData, CurrentCell);

                if (oData != null && oData[SvColumnDataPos.ForeColor] != null)
                {
                    oCP.Color = (Color)oData[SvColumnDataPos.ForeColor];
                    bReset = false;
                }

                // HideSelection is on only while the dialog is open and is switched off again
                // afterwards, whatever its earlier value.
                HideSelection = true;

                if (oCP.ShowDialog() != DialogResult.Cancel)
                    OnApplyTxtForeCol(oCP, new EventArgs());
                else if (bReset)
                    MnuResetColForeColorClick(ref oUserData);

                oCP.OnApply -= new ColorPicker.Apply(OnApplyTxtForeCol);
                HideSelection = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Back colour counterpart of MnuForeColorTextClick, with the same cancel and reset rules.
        /// </summary>
        public void MnuBackColorTextClick(ref Hashtable oUserData)
        {
            #region MnuBackColorTextClick
            try
            {
                ColorPicker oCP;
                bool bReset = true;

                if (CurrentCell == null)
                    return;

                if (oUserData == null)
                    oUserData = new Hashtable();

                oCP = new ColorPicker(true);
                oCP.Tag = oUserData;
                oCP.OnApply += new ColorPicker.Apply(OnApplyTxtBackCol);

                SvColumnData oData = GetUserData(oUserData, CurrentCell);

                if (oData != null && oData[SvColumnDataPos.BackColor] != null)
                {
                    oCP.Color = (Color)oData[SvColumnDataPos.BackColor];
                    bReset = false;
                }

                HideSelection = true;

                if (oCP.ShowDialog() != DialogResult.Cancel)
                    OnApplyTxtBackCol(oCP, new EventArgs());
                else if (bReset)
                    MnuResetColBackColorClick(ref oUserData);

                oCP.OnApply -= new ColorPicker.Apply(OnApplyTxtBackCol);
                HideSelection = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Resets the fore colour of every cell in the column that has the current cell's text, and
        /// removes the stored fore colour for that text.
        /// </summary>
        public void MnuResetColForeColorClick(ref Hashtable oUserData)
        {
            #region MnuResetColForeColorClick
            try
            {
                if (CurrentCell == null)
                    return;

                if (oUserData == null)
                    oUserData = new Hashtable();

                ApplyTextColorAll(CurrentCell.ParentColumn.Index, CurrentCell.Value as string, TextEdit.ResetForeColor);
                SetUserData(ref oUserData, CurrentCell.FieldName, CurrentCell.Value as string, TextEdit.ResetForeColor, null);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Back colour counterpart of MnuResetColForeColorClick.
        /// </summary>
        public void MnuResetColBackColorClick(ref Hashtable oUserData)
        {
            #region MnuResetColBackColorClick
            try
            {
                if (CurrentCell == null)
                    return;

                if (oUserData == null)
                    oUserData = new Hashtable();

                ApplyTextColorAll(CurrentCell.ParentColumn.Index, CurrentCell.Value as string, TextEdit.ResetBackColor);
                SetUserData(ref oUserData, CurrentCell.FieldName, CurrentCell.Value as string, TextEdit.ResetBackColor, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Sets iLastIndex and iDelta back to -1 when the mouse is released over a manager cell.
        /// </summary>
        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            #region oCell_MouseUp

            iLastIndex = -1;
            iDelta = -1;

            #endregion
        }

        /// <summary>
        /// Attaches the manager-cell mouse handlers to a cell supplied by the caller, adding the
        /// mouse-up reset and, with ForceSort, the sort click. Unlike WireForCustomColumn it does
        /// not change alignment or colours and does not translate the title.
        /// </summary>
        public void WireEvents(ColumnManagerCell oCell)
        {
            #region WireEvents
            try
            {
                oCell.MouseEnter += new EventHandler(GdManCellMouseEnter);
                oCell.MouseLeave += new EventHandler(GdManCellMouseLeave);
                oCell.MouseDown += new MouseEventHandler(GdManCellMouseDown);
                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);

                if (ForceSort)
                    oCell.Click += new EventHandler(oCell_Click);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }
    }
}
