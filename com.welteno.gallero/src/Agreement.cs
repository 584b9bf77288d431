/*
 * Shows the agreements held in RepositoryInfo.PUB_oAgreements in one of two modes: a grid listing
 * them, or the text of a single agreement with controls to accept it. The constructors build the
 * grid, then SetWindowType picks the mode, and SetupAgreement subscribes to the repository events
 * and fills the grid through OnAcceptedList. In list mode, making a row current calls
 * ShowAgreement, and clicking, double clicking or pressing a key on a row opens a second Agreement
 * in single mode for that row's id. In single mode the accept button turns on only once the text
 * has been scrolled to its end or fits fully, and BnAcceptClick sends RqAccept. The OnAccepted
 * callback closes the single window whose id was accepted, and Dispose removes the static event
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
    /// <summary>
    /// One instance per window. The list window and every single-agreement window opened from it
    /// each subscribe separately to the static RepositoryInfo events, and each reacts only to the
    /// ids its mode cares about.
    /// </summary>
    [Serializable]
    public class Agreement : Phoenix, IAppWindow
    {

    #region Variables

        private IComponent components;
        private PanelWithBorder PRI_oPnlList;
        private PanelWithBorder PRI_oPnlGrid;
        private System.Windows.Forms.Button PRI_oBnContinue;
        private System.Windows.Forms.Button PRI_oBnCancelList;
        /// <summary>
        /// Holds the agreement text. Its scroll position decides when the accept button turns on,
        /// and its Print method drives paging in oDoc_PrintPage.
        /// </summary>
        private RichTextBoxPrint PRI_oTxt;
        private System.Windows.Forms.Button PRI_oBnCancelAg;
        private System.Windows.Forms.Splitter PRI_oSpr;
        /// <summary>
        /// Not created by InitializeComponent: InitCommonGrid creates it through a ref parameter,
        /// and InitEvents adds it to PRI_oPnlGrid at the end.
        /// </summary>
        private GridEx PRI_oGrid;
        private PanelWithBorder PRI_oPnlGdTop;
        private PanelWithBorder PRI_oPnlAg;
        /// <summary>
        /// Its Tag holds a bool. True means not yet accepted, so scrolling may turn the button on.
        /// False means already accepted. It is null until ShowAgreement first runs, which is why
        /// EnDisIAgree and TxtVScroll test for null before unboxing.
        /// </summary>
        private System.Windows.Forms.Button PRI_oBnAccept;
        /// <summary>
        /// Link that shows and hides the Optional rows. In login list mode, SetWindowType appends
        /// the count of unsigned optional agreements to its text.
        /// </summary>
        private LinkLabelEx PRI_oLblParams;
        /// <summary>
        /// Capacity panel, shown only in single mode for the two self-certification request values.
        /// BnAcceptClick and EnDisIAgree read its Visible flag to decide whether a capacity choice
        /// is part of accepting.
        /// </summary>
        private PanelWithBorder PRI_oPnlProf;
        private System.Windows.Forms.RadioButton PRI_oRdNonProf;
        private System.Windows.Forms.RadioButton PRI_oRdProf;
        private PanelWithBorder PRI_oPnlProfInside;
        private System.Windows.Forms.Button PRI_oBnPrint;
        private PanelWithBorder PRI_oPnlAgreement;
        private System.Windows.Forms.RadioButton PRI_oRdRetail;

        // 5-feb-2015 allow selection based on status

        private const string NON_PROF = "Non-Professional";
        /// <summary>
        /// These three strings serve as the radio button captions, as the capacity sent with
        /// RqAccept, and as the values compared with UsageCapacity for an accepted agreement.
        /// Editing one changes all three uses.
        /// </summary>
        private const string PROF = "Professional";
        private const string RETAIL = "Retail";

        /// <summary>
        /// Login mode. AddARow leaves out accepted agreements and hides optional rows, and
        /// ShowAgreement titles the window "Unsigned Agreements".
        /// </summary>
        private bool PRI_bLogin;
        /// <summary>
        /// Starts false. Each link click flips it and applies it to every Optional row, so the
        /// first click shows the rows that login mode hid.
        /// </summary>
        private bool PRI_bOptionalOn;
        /// <summary>
        /// In single mode this comes from the constructor and filters OnAccepted and OnText. In
        /// list mode ShowAgreement overwrites it with the current row's id, and the cell handlers
        /// then open that id.
        /// </summary>
        private string PRI_sId;
        /// <summary>
        /// Character index where the next printed page starts. oDoc_BeginPrint resets it so every
        /// print job begins at the first character.
        /// </summary>
        private int PRI_iCheckPoint;

        public static Agreement PUB_oAgreementL;

        /// <summary>
        /// When set to false, FrmClosed does not call AppMain.RemoveWindow for this window.
        /// </summary>
        public bool Removable
        {
            get { return this.PRI_bRemovable; }
            set { this.PRI_bRemovable = value; }
        }
        private bool PRI_bRemovable = true;

        /// <summary>
        /// Maps an agreement id, which is also the row's Tag, to its DataRow. OnAcceptedList
        /// rebuilds it together with the grid, and SelectSomething and ShowAgreement use it to find
        /// the row for an id.
        /// </summary>
        private Hashtable PRI_oTags = new Hashtable();
        /// <summary>
        /// True means list mode. Only the three-argument constructor calls SetWindowType, which
        /// sets this and subscribes to the repository events.
        /// </summary>
        bool PRI_bList = true;
        #endregion

    #region Constructor

        /// <summary>
        /// InitCommonGrid must run before InitGrid and InitEvents because it creates PRI_oGrid. Any
        /// exception is logged, and the window goes on partly built.
        /// </summary>
        public Agreement()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                InitCommonGrid(ref this.PRI_oGrid);
                InitGrid();
                InitEvents();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #region Constructor (bool, bool, string)

        /// <summary>
        /// Chains to the parameterless constructor first, so the grid exists before SetWindowType
        /// lays out panels and loads rows. A null sId lets SelectSomething choose the row itself.
        /// </summary>
        public Agreement(bool bList, bool bLogin, string sId = null) :
            this()
        {
            try
            {
                SetWindowType(bList, bLogin, sId);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        public void RemoveBeforeCloseHandler() { return; }

    #endregion

        /// <summary>
        /// List mode shows the grid panel with the bottom Close bar. Single mode shows the text
        /// panel with the Print/Close/Accept bar, and also the capacity panel for
        /// self-certification requests. The form height is then summed from the panels that are
        /// showing.
        /// </summary>
        private void SetWindowType(bool bList, bool bLogin, string sId)
        {
            try
            {
                this.PRI_bList = bList;
                this.PRI_bLogin = bLogin;
                this.PRI_sId = sId;

                if (this.PRI_bList)
                {
                    PRI_oPnlGrid.Visible = true;
                    PRI_oPnlGdTop.Visible = false;
                    PRI_oPnlAgreement.Visible = false;

                    PRI_oPnlList.Visible = true;
                    PRI_oPnlAg.Visible = false;
                    PRI_oPnlProf.Visible = false;

                    // For example, with the designer sizes this is 170 + 36 + 100 = 306 pixels.
                    this.Height = PRI_oPnlGrid.Height + PRI_oPnlList.Height + 100;

                    this.PRI_oPnlGrid.Dock = DockStyle.Fill;
                    // A Fill-docked control takes the space left by controls behind it in z-order.
                    // Bringing the grid to the front last lets the bottom list bar be laid out
                    // first, and the grid fills the rest.
                    this.PRI_oPnlList.BringToFront();
                    this.PRI_oPnlGrid.BringToFront();

                    if (this.PRI_bLogin && RepositoryInfo.PUB_iOptionalUnsigned > 0)
                    {
                        // For example, with three unsigned optional agreements the link reads
                        // "Optional Agreements (3)".
                        PRI_oLblParams.Text += " (" + RepositoryInfo.PUB_iOptionalUnsigned + ")";
                        PRI_oLblParams.Visible = true;
                    }
                }
                else
                {
                    PRI_oPnlGrid.Visible = false;
                    PRI_oPnlGdTop.Visible = false;
                    PRI_oPnlAgreement.Visible = true;

                    PRI_oPnlList.Visible = false;
                    PRI_oPnlAg.Visible = true;

                    if (sId != null && RepositoryInfo.PUB_oAgreements.ContainsKey(sId))
                    {
                        // Only these two request values get the capacity choice and a Submit
                        // caption. Every other agreement keeps "I Agree" and no panel.
                        if (RepositoryInfo.PUB_oAgreements[sId][RepPos.AcceptRequest] == "set_welteno_market_data_self-certification_status" ||
                            RepositoryInfo.PUB_oAgreements[sId][RepPos.AcceptRequest] == "set_welteno_market_data_self-certification_status_pnr")
                        {
                            PRI_oPnlProf.Visible = true;
                            PRI_oBnAccept.Text = "&Submit";
                        }


                    }

                    // With the designer sizes this is 434 + 5 + 36 = 475. PRI_oPnlGdTop is hidden
                    // but its height is still counted, and the capacity panel adds 30 more, giving
                    // 505.
                    this.Height = PRI_oPnlAgreement.Height + PRI_oPnlGdTop.Height + PRI_oPnlAg.Height;

                    if (PRI_oPnlProf.Visible)
                    {
                        this.Height += PRI_oPnlProf.Height;

                    }

                    this.Width -= 100;
                }
                // Runs in both modes. Even with the grid hidden, single mode relies on
                // OnAcceptedList filling it. SelectSomething then makes the row for PRI_sId
                // current, which fires GdCurrentRowChanged, so ShowAgreement loads the text.
                SetupAgreement();

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        #region Init Grid

        /// <summary>
        /// The field names given here are the keys that AddARow, SelectSomething, ShowAgreement and
        /// LblOptClicked use to reach cells, so renaming a column means changing those lookups too.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                // InitEvents and UnstylizeGrid cast FixedHeaderRows[0] to ColumnManagerRow and to
                // MgrRow, so this row must stay first.
                this.PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx c;

                c = new ColumnEx("Id"); c.Width = 30; c.HorizontalAlignment = HorizontalAlignment.Center; PRI_oGrid.Columns.Add(c);

                c = new ColumnEx("Document"); c.Width = 300; c.HorizontalAlignment = HorizontalAlignment.Left; PRI_oGrid.Columns.Add(c);
                c = new ColumnEx("Type"); c.Width = 80; c.HorizontalAlignment = HorizontalAlignment.Center; PRI_oGrid.Columns.Add(c);
                // The three date columns get a CompareDate comparer. Published sorts descending,
                // which sets the order that GetSortedDataRows returns in SelectSomething.
                c = new ColumnEx("Published"); c.Width = 80; c.HorizontalAlignment = HorizontalAlignment.Center; c.DataComparer = new CompareDate();
                c.SortDirection = SortDirection.Descending;
                PRI_oGrid.Columns.Add(c);

                c = new ColumnEx("Submit By"); c.Width = 120; c.HorizontalAlignment = HorizontalAlignment.Center; c.DataComparer = new CompareDate(); PRI_oGrid.Columns.Add(c);
                c = new ColumnEx("Status"); c.Width = 175; c.HorizontalAlignment = HorizontalAlignment.Center; PRI_oGrid.Columns.Add(c);
                c = new ColumnEx("Date"); c.Width = 80; c.HorizontalAlignment = HorizontalAlignment.Center; c.DataComparer = new CompareDate(); PRI_oGrid.Columns.Add(c);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Settings and handlers placed on DataRowTemplate are carried into every row that AddARow
        /// later creates, so they must be in place before any rows are added. Header row handlers
        /// can only be attached after Init.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                this.PRI_oGrid.DataRowTemplate = new CustomDataRow();

                PRI_oGrid.DataRowTemplate.CanBeSelected = false;
                PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
                PRI_oGrid.DataRowTemplate.MinHeight = 17;

                SetRowThumb(PRI_oGrid);

                // this sets the event handlers in the code editor
                // for controls that exist before PRI_oGrid.Init()
                foreach (DataCell b in PRI_oGrid.DataRowTemplate.Cells)
                {
                    b.AllowDrop = true;
                    b.VerticalAlignment = VerticalAlignment.Center;
                    b.CanBeCurrent = false;

                    // 19-mar-2014
                    string fld = b.FieldName;
                    // Only Document cells act as links: a hand cursor on hover and opening on a
                    // single click. Every other cell opens on a double click.
                    if (fld == "Document")
                    {
                        b.MouseLeave += new EventHandler(oCell_MouseLeave);
                        b.MouseEnter += new EventHandler(oCell_MouseEnter);
                        b.Click += new EventHandler(oCell_Click);
                    }
                    else
                    {
                        b.DoubleClick += new EventHandler(oCell_DoubleClick);

                    }
                }

                // Any key pressed on a row opens the agreement, whichever key it is.
                PRI_oGrid.DataRowTemplate.KeyDown += (new System.Windows.Forms.KeyEventHandler(oCell_KeyDown));

                // This handler is what drives ShowAgreement. OnAcceptedList detaches it while
                // rebuilding rows.
                this.PRI_oGrid.CurrentRowChanged += new EventHandler(GdCurrentRowChanged);

                PRI_oGrid.Init();

                ColumnManagerRow manger = this.PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                PRI_oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
                manger.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);
                // The header row is 28 pixels high and transparent, so the panel bitmap set by
                // Bracket.SetGridBitmap shows through.
                this.PRI_oGrid.FixedHeaderRows[0].Height = 28;

                (this.PRI_oGrid.FixedHeaderRows[0] as MgrRow).SetTransparent(true);

                // this sets the event handlers and format in the coding for controls
                // that exist after PRI_oGrid.Init()
                foreach (ColumnManagerCell c in manger.Cells)
                {
                    c.VerticalAlignment = VerticalAlignment.Bottom; c.HorizontalAlignment = HorizontalAlignment.Center;
                }

                manger.Font = new Font(this.PRI_oGrid.Font, FontStyle.Bold);

                this.PRI_oPnlGrid.Controls.Add(PRI_oGrid);

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens a new single-mode, non-login window for PRI_sId, which ShowAgreement has set to
        /// the current row's id. The new window copies this window's TopMost setting.
        /// </summary>
        private void oCell_KeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
        {
            try
            {
                // 4-aug-2014
                Agreement oAgree = new Agreement(false, false, this.PRI_sId);
                oAgree.TopMost = this.TopMost;
                oAgree.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same as oCell_KeyDown, reached by double clicking any cell other than Document.
        /// </summary>
        private void oCell_DoubleClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // 4-aug-2014
                Agreement oAgree = new Agreement(false, false, this.PRI_sId);
                oAgree.TopMost = this.TopMost;
                oAgree.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The hand cursor appears only while the pointer is over a Document cell, and
        /// oCell_MouseLeave restores the default.
        /// </summary>
        private void oCell_MouseEnter(object oSender, System.EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.Cursor = Cursors.Hand;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        /// <summary>
        /// Same as oCell_KeyDown, reached by a single click on a Document cell.
        /// </summary>
        private void oCell_Click(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // 4-aug-2014
                Agreement oAgree = new Agreement(false, false, this.PRI_sId);
                oAgree.TopMost = this.TopMost;
                oAgree.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void oCell_MouseMove(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                this.Cursor = Cursors.Hand;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void oCell_MouseLeave(object oSender, System.EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Paints the header row's selector white, with the rectangle extended 2 pixels above and
        /// below the client area so no edge of the default look remains.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Rectangle rect;
                Brush oBr = new SolidBrush(Color.White);

                // Clear the row selectot background
                rect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBr, rect);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Clears each row selector to white, then for the current row only draws a right-pointing
        /// triangle. For a 20x17 selector the points are (2,2), (14,8) and (2,15), since 17/2.0 =
        /// 8.5 truncates to 8.
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                RowSelector rSel = oSender as RowSelector;
                DataRow oRow = rSel.Row as DataRow;

                Brush oBr = new SolidBrush(Color.White);
                Rectangle rect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);

                // Clear the row selectot background

                oArgs.Graphics.FillRectangle(oBr, rect);

                LinearGradientBrush gradientBrush;

                if (oRow.IsCurrent)
                {

                    rect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2), oArgs.ClientRectangle.Height);
                    // The gradient runs vertically across half the selector width.
                    // SetSigmaBellShape(0.5F, 0.5F) places the yellow peak at the middle of the
                    // rectangle at half strength, shading back to olive at both ends.
                    gradientBrush = new LinearGradientBrush(rect, Color.Olive, Color.Yellow, 90f);
                    gradientBrush.SetSigmaBellShape(0.5F, 0.5F);

                    oArgs.Graphics.FillPolygon(gradientBrush, new Point[]
                    {
                        new Point(2, 2),
                        new Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)),
                        new Point(2, oArgs.ClientRectangle.Height - 2)
                    });

                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region private void GdCurrentRowChanged

        /// <summary>
        /// The row Tag is the agreement id that AddARow stored. A null current row, as during
        /// clearing, is ignored.
        /// </summary>
        private void GdCurrentRowChanged(object Sender, EventArgs arg)
        {
            try
            {
                if (this.PRI_oGrid.CurrentRow != null)
                {
                    this.ShowAgreement(this.PRI_oGrid.CurrentRow.Tag as string);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        /// <summary>
        /// Transparent selectors let the white fill and triangle drawn by the two paint handlers
        /// stand alone.
        /// </summary>
        private void SetRowThumb(GridControl oGd)
        {
            try
            {
                oGd.RowSelectorPane.BackColor = Color.Transparent;
                oGd.DataRowTemplate.RowSelector.BackColor = Color.Transparent;
                oGd.FixedHeaderRows[0].RowSelector.BackColor = Color.Transparent;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces the caller's field through ref, then makes the grid read-only with no grid
        /// lines. CustomRowThumb goes with the custom selector painting.
        /// </summary>
        private void InitCommonGrid(ref GridEx oGd)
        {
            try
            {
                oGd = new GridEx();
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.Transparent;
                oGd.GridLineColor = Color.WhiteSmoke;
                oGd.BorderStyle = BorderStyle.None;
                oGd.BackColor = SystemColors.Window;
                oGd.ForeColor = Color.Black;

                // 24-aug-2014
                oGd.VtLine = false;
                oGd.HzLine = false;
                oGd.VtColor = Color.WhiteSmoke;
                oGd.HzColor = Color.WhiteSmoke;
                oGd.VtFreq = 1;
                oGd.HzFreq = 1;
                oGd.ReadOnly = true;
                oGd.HideSelection = false;

                oGd.CustomRowThumb = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        /// <summary>
        /// The events are static, so each one keeps a reference to this window until Dispose
        /// removes the handlers. The direct OnAcceptedList call performs the first load.
        /// </summary>
        public void SetupAgreement()
        {
            try
            {
                RepositoryInfo.OnAccepted += OnAccepted;
                RepositoryInfo.OnAcceptedList += OnAcceptedList;
                RepositoryInfo.OnText += OnText;
                OnAcceptedList();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region private void AddARow

        /// <summary>
        /// Builds one grid row from a repository entry. Login mode leaves out accepted agreements
        /// entirely and hides optional ones until the link is clicked. "yes" is compared
        /// case-insensitively, so "YES" also counts as Mandatory.
        /// </summary>
        private void AddARow(Data<string,RepPos> oData)
        {
            try
            {
                // 22-aug-2014 - for now only display unsigned
                // agreements in login mode.
                if (PRI_bLogin && !String.IsNullOrEmpty(oData[RepPos.SsboeAccD]))
                {
                    return;
                }


                DataRow r = this.PRI_oGrid.DataRows.AddNew();
                r.Cells["Id"].Value = oData[RepPos.Id];
                r.Cells["Document"].Value = oData[RepPos.Title];
                r.Cells["Document"].Font = new Font(this.PRI_oGrid.Font, FontStyle.Underline);

                if (String.Compare(oData[RepPos.Mandatory], "yes", true) == 0)
                {
                    r.Cells["Type"].Value = "Mandatory";
                }
                else
                {
                    r.Cells["Type"].Value = "Optional";

                    if ( PRI_bLogin )
                        r.Visible = false;
                }
                r.Cells["Published"].Value = oData[RepPos.SsboePubD];
                r.Cells["Submit By"].Value = oData[RepPos.SsboeInForceD];

                Cell c = r.Cells["Status"];

                // An accepted row shows Acceptance, plus ": " and the capacity when there is one,
                // in green. For example, Acceptance "A" with UsageCapacity "Retail" gives "A:
                // Retail", and the Date column gets the acceptance date.
                if (!String.IsNullOrEmpty(oData[RepPos.SsboeAccD]))
                {
                    if (!MainFrame.IsEmpty(oData[RepPos.UsageCapacity]))
                    {
                        c.Value = oData[RepPos.Acceptance] + ": " + oData[RepPos.UsageCapacity];
                    }
                    else
                    {
                        c.Value = oData[RepPos.Acceptance];
                    }



                    c.ForeColor = Color.Green;
                    c.ResetFont();

                    c = r.Cells["Date"];
                    c.Value = oData[RepPos.SsboeAccD];

                }
                else
                {
                    DateTime dtVal;

                    // Unaccepted rows whose Submit By date parses as dd-MMM-yyyy in the current
                    // culture and is strictly before today show "Prior to Next Login". A date
                    // equal to today, or text that does not parse, is left as given.
                    if (!String.IsNullOrEmpty(oData[RepPos.SsboeInForceD]) &&
                        DateTime.TryParseExact(oData[RepPos.SsboeInForceD], "dd-MMM-yyyy", null, System.Globalization.DateTimeStyles.None, out dtVal))
                    {
                        if (DateTime.Today > dtVal)
                        {
                            r.Cells["Submit By"].Value = "Prior to Next Login";

                        }
                    }
                    // A red Type colour marks an unaccepted mandatory row. SelectSomething
                    // searches for exactly this colour, so the colour serves as the flag.
                    if (String.Compare(oData[RepPos.Mandatory], "yes", true) == 0)
                    {
                        r.Cells["Type"].ForeColor = Color.Red;
                    }
                }

                // The same id goes into the row Tag and the PRI_oTags key. EndEdit commits the row
                // that AddNew left in edit.
                r.Tag = oData[RepPos.Id];
                r.EndEdit();

                this.PRI_oTags[r.Tag] = r;

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        // 5-feb-2015 on Accept Handler
        private void OnAccepted(string sId)
        {
            // A single-mode window closes only when its own id is reported accepted and ignores
            // other ids. The list window re-shows the accepted id, which refreshes that row's
            // status and sets PRI_sId to it.
            try
            {
                if (this.PRI_bList == false)
                {
                    if (sId == this.PRI_sId)
                    {
                        this.Close();
                    }
                    return;
                }

                this.ShowAgreement(sId);

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // load this text from handler
        private void OnText(string sId)
        {
            // Only a single-mode window showing the same id reloads its text. The title, buttons
            // and grid row are left unchanged.
            try
            {
                if (this.PRI_bList)
                    return;

                if (sId != this.PRI_sId)
                    return;

                this.ShowText(sId);

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region private void OnAccepted*/Repository.OnAccepted

        // callback if handler detects we need to update
        // our list
        private void OnAcceptedList()
        {
            // Detaching CurrentRowChanged keeps Clear and AddNew from calling ShowAgreement for
            // every change. After reattaching, SelectSomething makes a single row current, which
            // shows one agreement.
            try
            {
                this.PRI_oGrid.CurrentRowChanged -= new EventHandler(GdCurrentRowChanged);

                this.PRI_oGrid.DataRows.Clear();
                this.PRI_oTags.Clear();

                for (int i = 0; i < RepositoryInfo.PUB_oAgreements.Count; i++)
                {
                    AddARow(RepositoryInfo.PUB_oAgreements.Values[i]);
                }

                // Rows are added in the key order of PUB_oAgreements. The grid then shows them in
                // its own sort order.
                PRI_oGrid.ClearAllSelection();


                this.PRI_oGrid.CurrentRowChanged += new EventHandler(GdCurrentRowChanged);
                this.SelectSomething();

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Picks the current row in priority order: the row for PRI_sId, then the first visible red
        /// mandatory row in sorted order, then the first visible row. If no row is visible, nothing
        /// is selected and the text stays empty.
        /// </summary>
        private void SelectSomething()
        {
            try
            {
                if (this.PRI_sId != null && this.PRI_oTags.ContainsKey(this.PRI_sId))
                {
                    this.PRI_oGrid.CurrentRow = this.PRI_oTags[this.PRI_sId] as DataRow;
                    return;
                }

                // Sorted rows follow the grid sort. Published descending puts the newest
                // agreements first.
                ReadOnlyDataRowList lst = this.PRI_oGrid.GetSortedDataRows(false);

                foreach (DataRow x in lst)
                {
                    if (x.Cells["Type"].ForeColor == Color.Red && x.Visible)
                    {
                        PRI_oGrid.CurrentRow = x;
                        return;
                    }
                }

                foreach (DataRow x in lst)
                {

                    // only if everything is read, no mandatory and optional remain
                    // unread.
                    if (x.Visible)
                    {

                        // show the last item.
                        PRI_oGrid.CurrentRow = x;
                        return;
                    }

                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        #endregion
        /// <summary>
        /// Centres three radios across the form width, keeping the spacing they already have. With
        /// the designer sizes: gap = 442 - 431 = 11, total = 85 + 108 + 54 + 22 = 269, start = 452
        /// - 134.5, truncated to 317. NonProf then sits at 413 and Retail at 532.
        /// </summary>
        private void Center3Radios()
        {
            try
            {
                int gap = this.PRI_oRdNonProf.Left - this.PRI_oRdProf.Right;
                int totWidth = this.PRI_oRdProf.Width + this.PRI_oRdNonProf.Width + this.PRI_oRdRetail.Width + (2 * gap);
                int midPt = (int)(this.ClientRectangle.Width / 2.0 - totWidth / 2.0);
                this.PRI_oRdProf.Left = midPt;
                this.PRI_oRdNonProf.Left = this.PRI_oRdProf.Right + gap;
                this.PRI_oRdRetail.Left = this.PRI_oRdNonProf.Right + gap;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            
        }

        /// <summary>
        /// Same as Center3Radios without Retail. Total = 85 + 108 + 11 = 204, so with a 904-pixel
        /// client Prof starts at 452 - 102 = 350.
        /// </summary>
        private void Center2Radios()
        {
            try
            {
                int gap = this.PRI_oRdNonProf.Left - this.PRI_oRdProf.Right;
                int totWidth = this.PRI_oRdProf.Width + this.PRI_oRdNonProf.Width + gap;
                int midPt = (int)(this.ClientRectangle.Width / 2.0 - totWidth / 2.0);
                this.PRI_oRdProf.Left = midPt;
                this.PRI_oRdNonProf.Left = this.PRI_oRdProf.Right + gap;

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region private bool ShowAgreement

        /// <summary>
        /// Returns false for a null key, an empty store or an unknown id. Otherwise it loads the
        /// text, sets the title and the accept state, and syncs the matching grid row.
        /// </summary>
        private bool ShowAgreement(string sKey)
        {
            try
            {
                if (sKey == null)
                {
                    return false;
                }

                Data<string,RepPos> oData;
                SortedList<string, Data<string, RepPos>> oAgreements = RepositoryInfo.PUB_oAgreements;

                if (oAgreements.Count == 0)
                {
                    return false;
                }

                if (!oAgreements.ContainsKey(sKey))
                {
                    return false;
                }

                oData = oAgreements[sKey];

                PRI_sId = oData[RepPos.Id];

                if (this.PRI_bList)
                {
                    if (PRI_bLogin)
                        this.Text = "Unsigned Agreements";
                    else
                        this.Text = "Agreements & Documents";
                }
                else
                {
                    this.Text = oData[RepPos.Title];
                }

                if (String.IsNullOrEmpty(oData[RepPos.Agreement]) &&
                    !PRI_bList)
                {
                    // Only a single window requests text it does not yet have. The returned text
                    // arrives through OnText.
                    AppMain.PUB_oRepositoryHandler.RqGetAgreement(PRI_sId);
                }

                PRI_oTxt.Text = String.Empty;

                if (String.Compare(oData[RepPos.Format], "rtf", true) == 0)
                {
                    PRI_oTxt.Rtf = oData[RepPos.Agreement];
                }
                else
                {
                    PRI_oTxt.Text = oData[RepPos.Agreement];
                }

                // Keeps lines clear of the scroll bar. For example, 884 - 20 - 17 = 847 pixels
                // when the scroll bar is 17 wide.
                PRI_oTxt.RightMargin = PRI_oTxt.Width - 20 - SystemInformation.VerticalScrollBarWidth;

                // The button always starts disabled here. The Tag tells EnDisIAgree and TxtVScroll
                // whether scrolling may turn it on.
                PRI_oBnAccept.Enabled = false;

                if (String.IsNullOrEmpty(oData[RepPos.SsboeAcc]))
                {
                    PRI_oBnAccept.Tag = true;
                }
                else // already accepted, no need to accept again
                {
                    PRI_oBnAccept.Tag = false;
                    PRI_oBnAccept.Visible = false;
                    // Close takes the Accept button's place, so an already accepted window shows
                    // only Print and Close.
                    PRI_oBnCancelAg.Location = PRI_oBnAccept.Location;

                    // Restores the capacity that was accepted and locks the panel. For the plain
                    // request, a capacity other than the two leaves both radios unchecked. For the
                    // pnr request, any value other than the two checks Retail.
                    switch (oData[RepPos.AcceptRequest])
                    {
                        case "set_welteno_market_data_self-certification_status":
                            if (oData[RepPos.UsageCapacity] == NON_PROF)
                            {
                                this.PRI_oRdNonProf.Checked = true;
                            }
                            else
                            {
                                if (oData[RepPos.UsageCapacity] == PROF)
                                {
                                    this.PRI_oRdProf.Checked = true;
                                }
                            }

                            PRI_oPnlProf.Enabled = false;
                            break;
                        case "set_welteno_market_data_self-certification_status_pnr":
                            if (oData[RepPos.UsageCapacity] == NON_PROF)
                            {
                                this.PRI_oRdNonProf.Checked = true;
                            }
                            else
                            {
                                if (oData[RepPos.UsageCapacity] == PROF)
                                {
                                    this.PRI_oRdProf.Checked = true;
                                }
                                else
                                {
                                    this.PRI_oRdRetail.Checked = true;
                                }
                            }

                            PRI_oPnlProf.Enabled = false;
                            break;
                    }
                }

                // Only the pnr request offers Retail, so the layout switches between two and three
                // centred radios.
                switch (oData[RepPos.AcceptRequest])
                {
                    case "set_welteno_market_data_self-certification_status":
                        this.PRI_oRdRetail.Visible = false;
                        Center2Radios();
                        break;
                    case "set_welteno_market_data_self-certification_status_pnr":
                        this.PRI_oRdRetail.Visible = true;
                        Center3Radios();
                        break;
                }

                // Brings the list row up to date after an acceptance. Accepted rows get the green
                // status and the date, and the Type colour is reset, which clears the red flag
                // SelectSomething looks for. Unaccepted mandatory rows are marked red again.
                if (PRI_oTags.ContainsKey(sKey))
                {
                    DataRow r = PRI_oTags[sKey] as DataRow;
                    Cell c = r.Cells["Status"];

                    if (c.Value as string != oData[RepPos.SsboeAccD])
                    {
                        if (!String.IsNullOrEmpty(oData[RepPos.SsboeAccD]))
                        {
                            if (!MainFrame.IsEmpty(oData[RepPos.UsageCapacity]))
                            {
                                c.Value = oData[RepPos.Acceptance] + ": " + oData[RepPos.UsageCapacity];
                            }
                            else
                            {
                                c.Value = oData[RepPos.Acceptance];
                            }

                            c.ForeColor = Color.Green;
                            c.ResetFont();

                            c = r.Cells["Date"];
                            c.Value = oData[RepPos.SsboeAccD];

                            r.Cells["Type"].ResetForeColor();
                        }
                        else
                        {
                            if ( String.Compare(oData[RepPos.Mandatory], "yes", true) == 0)
                                r.Cells["Type"].ForeColor = Color.Red;
                        }
                    }

                }

                // Run here so that text fitting fully in the box turns the button on at once,
                // without any scrolling.
                EnDisIAgree();

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Returns true even after an exception. None of the shown callers read the result.
                return true;
            }
        }
        #endregion

        #region GetRichTextBoxScrolPos

        /// <summary>
        /// Returns how far the text is scrolled as 0 to 100, -1 when all of it fits, and 0 for
        /// empty text or an error. Example: top.Y = -400 and last-line top bottom.Y = 387 with a
        /// 400-high client give gap1 = 400 and gap2 = 387, so 103.4 is clamped to 100.
        /// </summary>
        private static double GetRichTextBoxScrolPos(RichTextBox oTxt)
        {
            try
            {
                if (oTxt.TextLength == 0) return 0; // empty text is at the beginning

                Point top = oTxt.GetPositionFromCharIndex(0); // top-left corner
                Point bottom = oTxt.GetPositionFromCharIndex(oTxt.TextLength - 1); // bottom-right corner

                int gap1 = -top.Y;
                // This difference does not change with scrolling. It is the span from the first
                // line's top to the last line's top, less the visible height, so it is the scroll
                // distance measured to the last line's top.
                int gap2 = bottom.Y - top.Y - oTxt.ClientSize.Height;

                if (gap2 <= 0)
                    return -1; // text is fully visible

                double percent = 100.0 * gap1 / gap2;

                if (percent < 0) percent = 0;
                if (percent > 100) percent = 100;

                return percent;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region private bool ShowText
        /// <summary>
        /// Does the same lookups as ShowAgreement but only refills the text box. Enabling the
        /// accept button is left to later scrolling or resizing.
        /// </summary>
        private bool ShowText(string sKey)
        {
            // if ShowText is called as the result of keystroke on an item,
            // the key may change, and this string will no longer represent
            // the item.
            try
            {
                if (sKey == null)
                {
                    return false;
                }

                Data<string, RepPos> oData;
                SortedList<string, Data<string, RepPos>> oAgreements = RepositoryInfo.PUB_oAgreements;

                if (oAgreements.Count == 0)
                {
                    return false;
                }

                if (!oAgreements.ContainsKey(sKey))
                {
                    return false;
                }

                oData = oAgreements[sKey];

                if (String.Compare(oData[RepPos.Format], "rtf", true) == 0)
                {
                    PRI_oTxt.Rtf = oData[RepPos.Agreement];
                }
                else
                {
                    PRI_oTxt.Text = oData[RepPos.Agreement];
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }
        #endregion

        #region protected override void Dispose
        /// <summary>
        /// The static repository events must be detached so they stop holding and calling a
        /// disposed window. The grid handlers and paint handlers are removed before the base class
        /// disposes the controls.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                RepositoryInfo.OnAcceptedList -= OnAcceptedList;
                RepositoryInfo.OnAccepted -= OnAccepted;
                RepositoryInfo.OnText -= OnText;

                this.PRI_oGrid.DataRowTemplate.KeyDown -= new System.Windows.Forms.KeyEventHandler(oCell_KeyDown);
                this.PRI_oGrid.CurrentRowChanged -= new EventHandler(GdCurrentRowChanged);

                UnstylizeGrid(PRI_oGrid);

                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void InitializeComponent

        /// <summary>
        /// The order of Controls.Add sets the docking. Later-added controls are docked first, so
        /// the grid, splitter and top strip stack at the top, the button bars and capacity panel
        /// stack at the bottom, and the agreement panel fills the rest. Both Cancel and Close in
        /// single mode share BnCancelClick, and the text box's VScroll feeds TxtVScroll.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agreement));
            PRI_oTxt = new RichTextBoxPrint();
            PRI_oPnlList = new com.welteno.gallero.PanelWithBorder();
            PRI_oBnContinue = new System.Windows.Forms.Button();
            PRI_oBnCancelList = new System.Windows.Forms.Button();
            this.PRI_oLblParams = new com.welteno.gallero.LinkLabelEx();
            this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oSpr = new System.Windows.Forms.Splitter();
            this.PRI_oPnlGdTop = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlAg = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oBnPrint = new System.Windows.Forms.Button();
            this.PRI_oBnCancelAg = new System.Windows.Forms.Button();
            this.PRI_oBnAccept = new System.Windows.Forms.Button();
            this.PRI_oPnlProf = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlProfInside = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oRdRetail = new System.Windows.Forms.RadioButton();
            this.PRI_oRdNonProf = new System.Windows.Forms.RadioButton();
            this.PRI_oRdProf = new System.Windows.Forms.RadioButton();
            this.PRI_oPnlAgreement = new com.welteno.gallero.PanelWithBorder();


            this.PRI_oPnlList.SuspendLayout();
            this.PRI_oPnlAg.SuspendLayout();
            this.PRI_oPnlProf.SuspendLayout();
            this.PRI_oPnlProfInside.SuspendLayout();
            PRI_oPnlAgreement.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTxt
            // 
            this.PRI_oTxt.BackColor = System.Drawing.Color.White;
            this.PRI_oTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oTxt.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxt.Location = new System.Drawing.Point(20, 20);
            this.PRI_oTxt.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.PRI_oTxt.Name = "PRI_oTxt";
            this.PRI_oTxt.ReadOnly = true;
            this.PRI_oTxt.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.PRI_oTxt.Size = new System.Drawing.Size(884, 394);
            this.PRI_oTxt.TabIndex = 1;
            this.PRI_oTxt.Text = "";
            this.PRI_oTxt.VScroll += new System.EventHandler(this.TxtVScroll);
            // 
            // PRI_oPnlList
            // 
            this.PRI_oPnlList.Angle = 90;
            this.PRI_oPnlList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlList.BackgroundImage")));
            this.PRI_oPnlList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlList.BellShape = false;
            this.PRI_oPnlList.BorderColor = System.Drawing.Color.Silver;
            this.PRI_oPnlList.Controls.Add(this.PRI_oBnContinue);
            this.PRI_oPnlList.Controls.Add(this.PRI_oBnCancelList);
            this.PRI_oPnlList.Controls.Add(this.PRI_oLblParams);
            this.PRI_oPnlList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlList.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlList.GradientColor2 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlList.Location = new System.Drawing.Point(0, 640);
            this.PRI_oPnlList.ManualRepaint = false;
            this.PRI_oPnlList.Name = "PRI_oPnlList";
            this.PRI_oPnlList.Size = new System.Drawing.Size(904, 36);
            this.PRI_oPnlList.TabIndex = 5;
            // 
            // PRI_oBnContinue
            // 
            this.PRI_oBnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnContinue.Location = new System.Drawing.Point(814, 3);
            this.PRI_oBnContinue.Name = "PRI_oBnContinue";
            this.PRI_oBnContinue.Size = new System.Drawing.Size(84, 30);
            this.PRI_oBnContinue.TabIndex = 1;
            this.PRI_oBnContinue.Text = "&Close";
            this.PRI_oBnContinue.UseVisualStyleBackColor = true;
            this.PRI_oBnContinue.Click += new System.EventHandler(this.BnContinueClick);
            // 
            // PRI_oBnCancelList
            // 
            this.PRI_oBnCancelList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancelList.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancelList.Location = new System.Drawing.Point(726, 3);
            this.PRI_oBnCancelList.Name = "PRI_oBnCancelList";
            this.PRI_oBnCancelList.Size = new System.Drawing.Size(84, 30);
            this.PRI_oBnCancelList.TabIndex = 2;
            this.PRI_oBnCancelList.Text = "&Cancel";
            this.PRI_oBnCancelList.UseVisualStyleBackColor = true;
            this.PRI_oBnCancelList.Visible = false;
            this.PRI_oBnCancelList.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // LblParams
            // 
            this.PRI_oLblParams.AutoSize = true;
            this.PRI_oLblParams.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblParams.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblParams.LinkColor = System.Drawing.Color.DodgerBlue;
            this.PRI_oLblParams.Location = new System.Drawing.Point(6, 10);
            this.PRI_oLblParams.Name = "PRI_oLblParams";
            this.PRI_oLblParams.ShowFocusRect = true;
            this.PRI_oLblParams.Size = new System.Drawing.Size(111, 16);
            this.PRI_oLblParams.TabIndex = 0;
            this.PRI_oLblParams.TabStop = true;
            this.PRI_oLblParams.Tag2 = null;
            this.PRI_oLblParams.Text = "Optional Agreements";
            this.PRI_oLblParams.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblParams.Visible = false;
            this.PRI_oLblParams.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblParams.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblOptClicked);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Silver;
            this.PRI_oPnlGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGrid.BackgroundImage")));
            this.PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.LightBlue;
            this.PRI_oPnlGrid.Cursor = System.Windows.Forms.Cursors.Default;
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(904, 170);
            this.PRI_oPnlGrid.TabIndex = 0;
            this.PRI_oPnlGrid.Visible = false;
            // 
            // PRI_oSpr
            // 
            this.PRI_oSpr.BackColor = System.Drawing.Color.Gainsboro;
            this.PRI_oSpr.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oSpr.Location = new System.Drawing.Point(0, 170);
            this.PRI_oSpr.Name = "PRI_oSpr";
            this.PRI_oSpr.Size = new System.Drawing.Size(904, 1);
            this.PRI_oSpr.TabIndex = 3;
            this.PRI_oSpr.TabStop = false;
            this.PRI_oSpr.Visible = false;
            // 
            // PRI_oPnlGdTop
            // 
            this.PRI_oPnlGdTop.Angle = 90;
            this.PRI_oPnlGdTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGdTop.BackgroundImage")));
            this.PRI_oPnlGdTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlGdTop.BellShape = false;
            this.PRI_oPnlGdTop.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGdTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlGdTop.GradientColor1 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlGdTop.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oPnlGdTop.Location = new System.Drawing.Point(0, 171);
            this.PRI_oPnlGdTop.ManualRepaint = false;
            this.PRI_oPnlGdTop.Name = "PRI_oPnlGdTop";
            this.PRI_oPnlGdTop.Size = new System.Drawing.Size(904, 5);
            this.PRI_oPnlGdTop.TabIndex = 4;
            // 
            // PRI_oPnlAg
            // 
            this.PRI_oPnlAg.Angle = 90;
            this.PRI_oPnlAg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlAg.BackgroundImage")));
            this.PRI_oPnlAg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlAg.BellShape = false;
            this.PRI_oPnlAg.BorderColor = System.Drawing.Color.Silver;
            this.PRI_oPnlAg.Controls.Add(this.PRI_oBnPrint);
            this.PRI_oPnlAg.Controls.Add(this.PRI_oBnCancelAg);
            this.PRI_oPnlAg.Controls.Add(this.PRI_oBnAccept);
            this.PRI_oPnlAg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlAg.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlAg.GradientColor2 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlAg.Location = new System.Drawing.Point(0, 676);
            this.PRI_oPnlAg.ManualRepaint = false;
            this.PRI_oPnlAg.Name = "PRI_oPnlAg";
            this.PRI_oPnlAg.Size = new System.Drawing.Size(904, 36);
            this.PRI_oPnlAg.TabIndex = 4;
            this.PRI_oPnlAg.Visible = false;
            // 
            // PRI_oBnPrint
            // 
            this.PRI_oBnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oBnPrint.Location = new System.Drawing.Point(6, 3);
            this.PRI_oBnPrint.Name = "PRI_oBnPrint";
            this.PRI_oBnPrint.Size = new System.Drawing.Size(84, 30);
            this.PRI_oBnPrint.TabIndex = 3;
            this.PRI_oBnPrint.Text = "&Print";
            this.PRI_oBnPrint.UseVisualStyleBackColor = true;
            this.PRI_oBnPrint.Click += new System.EventHandler(this.BnPrintClick);
            // 
            // PRI_oBnCancelAg
            // 
            this.PRI_oBnCancelAg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancelAg.Location = new System.Drawing.Point(726, 3);
            this.PRI_oBnCancelAg.Name = "PRI_oBnCancelAg";
            this.PRI_oBnCancelAg.Size = new System.Drawing.Size(84, 30);
            this.PRI_oBnCancelAg.TabIndex = 2;
            this.PRI_oBnCancelAg.Text = "&Close";
            this.PRI_oBnCancelAg.UseVisualStyleBackColor = true;
            this.PRI_oBnCancelAg.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnAccept
            // 
            this.PRI_oBnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnAccept.Location = new System.Drawing.Point(813, 3);
            this.PRI_oBnAccept.Name = "PRI_oBnAccept";
            this.PRI_oBnAccept.Size = new System.Drawing.Size(84, 30);
            this.PRI_oBnAccept.TabIndex = 1;
            this.PRI_oBnAccept.Text = "I &Agree";
            this.PRI_oBnAccept.UseVisualStyleBackColor = true;
            this.PRI_oBnAccept.Click += new System.EventHandler(this.BnAcceptClick);
            // 
            // PRI_oPnlProf
            // 
            this.PRI_oPnlProf.Angle = 90;
            this.PRI_oPnlProf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlProf.BellShape = false;
            this.PRI_oPnlProf.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlProf.Controls.Add(this.PRI_oPnlProfInside);
            this.PRI_oPnlProf.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlProf.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlProf.GradientColor2 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlProf.Location = new System.Drawing.Point(0, 610);
            this.PRI_oPnlProf.ManualRepaint = false;
            this.PRI_oPnlProf.Name = "PRI_oPnlProf";
            this.PRI_oPnlProf.Size = new System.Drawing.Size(904, 30);
            this.PRI_oPnlProf.TabIndex = 2;
            this.PRI_oPnlProf.Visible = false;
            // 
            // PRI_oPnlProfInside
            // 
            this.PRI_oPnlProfInside.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlProfInside.Angle = 90;
            this.PRI_oPnlProfInside.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlProfInside.BackgroundImage")));
            this.PRI_oPnlProfInside.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlProfInside.BellShape = false;
            this.PRI_oPnlProfInside.BorderColor = System.Drawing.Color.Silver;
            this.PRI_oPnlProfInside.Controls.Add(this.PRI_oRdRetail);
            this.PRI_oPnlProfInside.Controls.Add(this.PRI_oRdNonProf);
            this.PRI_oPnlProfInside.Controls.Add(this.PRI_oRdProf);
            this.PRI_oPnlProfInside.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlProfInside.GradientColor2 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlProfInside.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlProfInside.ManualRepaint = false;
            this.PRI_oPnlProfInside.Name = "PRI_oPnlProfInside";
            this.PRI_oPnlProfInside.Size = new System.Drawing.Size(904, 31);
            this.PRI_oPnlProfInside.TabIndex = 6;
            // 
            // PRI_oRdRetail
            // 
            this.PRI_oRdRetail.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PRI_oRdRetail.AutoSize = true;
            this.PRI_oRdRetail.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdRetail.Location = new System.Drawing.Point(561, 6);
            this.PRI_oRdRetail.Name = "PRI_oRdRetail";
            this.PRI_oRdRetail.Size = new System.Drawing.Size(54, 20);
            this.PRI_oRdRetail.TabIndex = 2;
            this.PRI_oRdRetail.TabStop = true;
            this.PRI_oRdRetail.Text = RETAIL;
            this.PRI_oRdRetail.UseVisualStyleBackColor = false;
            this.PRI_oRdRetail.CheckedChanged += new System.EventHandler(this.RdCheckedChanged);
            // 
            // PRI_oRdNonProf
            // 
            this.PRI_oRdNonProf.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PRI_oRdNonProf.AutoSize = true;
            this.PRI_oRdNonProf.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdNonProf.Location = new System.Drawing.Point(442, 6);
            this.PRI_oRdNonProf.Name = "PRI_oRdNonProf";
            this.PRI_oRdNonProf.Size = new System.Drawing.Size(108, 20);
            this.PRI_oRdNonProf.TabIndex = 1;
            this.PRI_oRdNonProf.TabStop = true;
            this.PRI_oRdNonProf.Text = NON_PROF;
            this.PRI_oRdNonProf.UseVisualStyleBackColor = false;
            this.PRI_oRdNonProf.CheckedChanged += new System.EventHandler(this.RdCheckedChanged);
            // 
            // PRI_oRdProf
            // 
            this.PRI_oRdProf.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PRI_oRdProf.AutoSize = true;
            this.PRI_oRdProf.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdProf.Location = new System.Drawing.Point(346, 6);
            this.PRI_oRdProf.Name = "PRI_oRdProf";
            this.PRI_oRdProf.Size = new System.Drawing.Size(85, 20);
            this.PRI_oRdProf.TabIndex = 0;
            this.PRI_oRdProf.TabStop = true;
            this.PRI_oRdProf.Text = PROF;
            this.PRI_oRdProf.UseVisualStyleBackColor = false;
            this.PRI_oRdProf.CheckedChanged += new System.EventHandler(this.RdCheckedChanged);
            // 
            // PRI_oPnlAgreement
            // 
            this.PRI_oPnlAgreement.Angle = 90;
            this.PRI_oPnlAgreement.BackColor = System.Drawing.Color.White;
            this.PRI_oPnlAgreement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlAgreement.BellShape = false;
            this.PRI_oPnlAgreement.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlAgreement.Controls.Add(PRI_oTxt);
            this.PRI_oPnlAgreement.Cursor = System.Windows.Forms.Cursors.Default;
            this.PRI_oPnlAgreement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlAgreement.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlAgreement.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlAgreement.Location = new System.Drawing.Point(0, 176);
            this.PRI_oPnlAgreement.ManualRepaint = false;
            this.PRI_oPnlAgreement.Name = "PRI_oPnlAgreement";
            this.PRI_oPnlAgreement.Padding = new System.Windows.Forms.Padding(20, 20, 0, 20);
            this.PRI_oPnlAgreement.Size = new System.Drawing.Size(904, 434);
            this.PRI_oPnlAgreement.TabIndex = 1;
            this.PRI_oPnlAgreement.Visible = false;
            // 
            // Agreement
            // 
            this.CancelButton = this.PRI_oBnCancelList;
            this.ClientSize = new System.Drawing.Size(904, 712);

            this.Controls.Add(this.PRI_oPnlAgreement);
            this.Controls.Add(this.PRI_oPnlProf);
            this.Controls.Add(this.PRI_oPnlList);

            this.Controls.Add(this.PRI_oPnlAg);
            this.Controls.Add(this.PRI_oPnlGdTop);
            this.Controls.Add(this.PRI_oSpr);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Name = "Agreement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Agreements & Documents";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmClosed);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Resize += new System.EventHandler(this.FrmResize);
            this.PRI_oPnlList.ResumeLayout(false);
            this.PRI_oPnlList.PerformLayout();
            this.PRI_oPnlAg.ResumeLayout(false);
            this.PRI_oPnlProf.ResumeLayout(false);
            this.PRI_oPnlProfInside.ResumeLayout(false);
            this.PRI_oPnlProfInside.PerformLayout();
            PRI_oPnlAgreement.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
#region private void BnAcceptClick
        /// <summary>
        /// Sends the acceptance with the chosen capacity when the panel is showing; if no radio is
        /// checked the choice falls through to Retail. The window stays open here and closes in
        /// OnAccepted when that event reports this id.
        /// </summary>
        private void BnAcceptClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_sId != null)
                {
                    if (PRI_oPnlProf.Visible)
                    {
                        AppMain.PUB_oRepositoryHandler.RqAccept(PRI_sId, PRI_oRdProf.Checked ? PROF : (PRI_oRdNonProf.Checked ? NON_PROF : RETAIL));
                    }
                    else
                    {
                        AppMain.PUB_oRepositoryHandler.RqAccept(PRI_sId, null);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void BnContinueClick
        private void BnContinueClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void BnCancelClick
        private void BnCancelClick ( object oSender, EventArgs oArgs )
        {
            try
            {
                this.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void Form1_Load

        /// <summary>
        /// Registers the window with AppMain, which FrmClosed undoes when Removable is true, and
        /// sets the grid panel bitmap once the form exists.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                AppMain.AddWindow(this);

                Bracket.SetGridBitmap(PRI_oGrid, PRI_oPnlGrid, PRI_oPnlGrid);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void FrmResize

        /// <summary>
        /// Resizing can make the whole text fit, so the right margin is recomputed and EnDisIAgree
        /// is run again to pick up a -1 result.
        /// </summary>
        private void FrmResize(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_oTxt.Visible)
                {
                    PRI_oTxt.RightMargin = PRI_oTxt.Width - 20 - SystemInformation.VerticalScrollBarWidth;
                }

                EnDisIAgree();

                Bracket.SetGridBitmap(PRI_oGrid, PRI_oPnlGrid, PRI_oPnlGrid);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void EnDisIAgree

        /// <summary>
        /// Acts only while the button is disabled and its Tag is true. It turns the button on once
        /// the scroll position passes 99 percent or the text fits fully. With the capacity panel
        /// showing, Professional or Non-Professional must also be checked.
        /// </summary>
        private void EnDisIAgree()
        {
            try
            {
                if (PRI_oBnAccept.Enabled == false &&
                    PRI_oBnAccept.Tag != null &&
                    (bool)PRI_oBnAccept.Tag)
                {
                    double pct = GetRichTextBoxScrolPos(this.PRI_oTxt);

                    double dPct = pct;

                    // -1 means done
                    if (pct > 99.0 || dPct == -1)
                    {
                        if (PRI_oPnlProf.Visible)
                        {
                            if (this.PRI_oRdProf.Checked ||
                                this.PRI_oRdNonProf.Checked)
                            {
                                PRI_oBnAccept.Enabled = true;
                            }
                        }
                        else
                        {
                            PRI_oBnAccept.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void UnstylizeGrid
        /// <summary>
        /// Removes the two paint handlers that InitEvents attached to the row selectors.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid)
        {
            try
            {
                // Grid Generic Objects
                ColumnManagerRow manger = this.PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;

                // Clear the row selector style
                PRI_oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
                manger.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region private void TxtVScroll

        /// <summary>
        /// The same check as EnDisIAgree, run on every vertical scroll of the text, without the
        /// fits-fully case.
        /// </summary>
        private void TxtVScroll(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oBnAccept.Enabled == false &&
                    PRI_oBnAccept.Tag != null &&
                    (bool)PRI_oBnAccept.Tag)
                {

                    if (GetRichTextBoxScrolPos(this.PRI_oTxt) > 99.0)
                    {
                        if (PRI_oPnlProf.Visible)
                        {
                            if (this.PRI_oRdProf.Checked ||
                                this.PRI_oRdNonProf.Checked)
                            {
                                PRI_oBnAccept.Enabled = true;
                            }
                        }
                        else
                        {
                            PRI_oBnAccept.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region LblOptClicked
        /// <summary>
        /// Finds rows by the Type cell text "Optional" and shows or hides them all together,
        /// following PRI_bOptionalOn.
        /// </summary>
        private void LblOptClicked(object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                // 2014oct07 reverse logic.
                PRI_bOptionalOn = !PRI_bOptionalOn;

                foreach(DataRow r in PRI_oGrid.DataRows)
                {
                    string tp = r.Cells["Type"].Value as string;
                    if ( tp == "Optional")
                    {
                        r.Visible = PRI_bOptionalOn;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region RdCheckedChanged
        /// <summary>
        /// Any change of the capacity choice turns the button on, without the scroll check used
        /// elsewhere. When ShowAgreement checks a radio for an accepted agreement this also fires,
        /// but the button is hidden then.
        /// </summary>
        private void RdCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnAccept.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new PrintDocument for each print and uses the shared Phoenix print dialog.
        /// Printing starts only when the dialog returns OK.
        /// </summary>
        private void BnPrintClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PrintDocument oDoc = new PrintDocument();
                oDoc.BeginPrint += new PrintEventHandler(oDoc_BeginPrint);
                oDoc.PrintPage += new PrintPageEventHandler(oDoc_PrintPage);

                Phoenix.PRI_oPrintDiag.Document = oDoc;
                if (Phoenix.PRI_oPrintDiag.ShowDialog() == DialogResult.OK)
                {
                    oDoc.Print();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        #region oDoc_PrintPage
        /// <summary>
        /// Prints from the checkpoint to the end of the text and stores the returned index as the
        /// next page's start. Another page is requested while that index is below TextLength.
        /// </summary>
        private void oDoc_PrintPage(object oSender, PrintPageEventArgs oArgs)
        {
            try
            {
                // https://msdn.microsoft.com/en-us/library/d6d4yyds%28v=vs.80%29.aspx
                PRI_iCheckPoint = this.PRI_oTxt.Print(PRI_iCheckPoint, PRI_oTxt.TextLength, oArgs);

                if (PRI_iCheckPoint < PRI_oTxt.TextLength)
                {
                    oArgs.HasMorePages = true;
                }
                else
                {
                    oArgs.HasMorePages = false;
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region oDoc_BeginPrint

        /// <summary>
        /// Resets the checkpoint so a repeated print starts again at the first character.
        /// </summary>
        private void oDoc_BeginPrint(object oSender, PrintEventArgs oArgs)
        {
            try
            {
                PRI_iCheckPoint = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        #endregion

        #region FrmClosed
        /// <summary>
        /// Removes the window from AppMain only when Removable is true.
        /// </summary>
        private void FrmClosed(object oSender, FormClosedEventArgs oArgs)
        {
            try
            {
                if (this.PRI_bRemovable)
                {
                    AppMain.RemoveWindow(this);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

            }
        }
        #endregion

    }
}
