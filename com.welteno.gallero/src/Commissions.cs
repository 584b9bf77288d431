/*
 * Shows a window for browsing commission templates: a combo of template names, fee labels, and a
 * grid of share-count tiers. ShowForm keeps one shared instance in AppMain, records which template
 * to preselect, and sends a template request. Replies come back through notify. Each record is
 * merged into the shared AppMain.PUB_oCommissionTemplates list by PopulateLevels, and the closing
 * return code makes doPopulate fill the combo. Choosing a template, either by the user or from the
 * pending name, runs SelectTemplate, which rewrites the labels through SetMainRowData and rebuilds
 * the grid rows. Most methods catch and log their own exceptions instead of passing them to the
 * caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using Xceed.Grid;

namespace com.welteno.gallero {
    /// <summary>
    /// The form is itself the callback object handed to putINTRequest, which is why replies to its
    /// template request arrive in notify.
    /// </summary>
    [Serializable]
    public class Commissions : KeyForm, com.prideren.omne.ose.RqCb {
        /// <summary>
        /// Built in code rather than by the designer: InitGrid adds its header row and columns,
        /// InitCommonGrid styles it, and InitEvents places it inside PRI_oPnlLevelGd.
        /// </summary>
        GridEx PRI_oGdLevel = new GridEx();
        private IContainer components;
        private ComboBox PRI_oCbName;
        private Panel PRI_oPnlMain;
        private Panel PRI_oPnlTop;
        private Panel PRI_oPnlMainGd;
        private Panel PRI_oPnlLevelGd;
        private Panel PRI_oPnlLevel;
        private Label PRI_oLblOrderFee;
        private Label PRI_oLblMinTktFee;
        private Label PRI_oLblSECFee;
        private Label PRI_oLblNSCCFee;
        private Label PRI_oLblPerShareFee;
        private Label PRI_oLblPerOrderFee;
        private Panel PRI_oPnlBottom;
        private Panel PRI_oPnlBottomData;
        private Label PRI_oLblNSCCFee2;
        private Label PRI_oLblSECFee2;
        private Label PRI_oLblMinTicketFee;
        private Label PRI_oLblTicketFee;
        private Label PRI_oLblPerShare;
        private Label PRI_oLblPerTicket;
        private GroupBoxEx PRI_oGpAddlComm;
        private Label PRI_oLblName;
        private Label PRI_oLblMaxTicketFee;
        private Label PRI_oLblMaxTktFee;
        /// <summary>
        /// Holds the name passed to ShowForm until the template reply has been handled; doPopulate
        /// applies it and resets it to null, so null means nothing is pending.
        /// </summary>
        private string PRI_sSelTemplate;
        /// <summary>
        /// InitGrid must run before InitEvents, because the header styling in InitCommonGrid only
        /// applies when a header row already exists.
        /// </summary>
        public Commissions() {
            // InitializeComponent has to come first, because InitEvents works on the panels it
            // creates. If a step throws, the later steps are skipped and the exception is only
            // logged, so the constructor still returns a window.
            try {
                InitializeComponent();
                InitGrid();
                InitEvents();
                IconForm.SetIcon(this);
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reuses one shared window. Each call re-requests the templates and remembers the template
        /// to show once the reply is in.
        /// </summary>
        public static void ShowForm(string sTemplate, Form oForm) {
            try {
                // A disposed window clears this reference in Dispose, so a null here also covers a
                // window that was closed.
                if (AppMain.PUB_oCommissions == null)
                {
                    AppMain.PUB_oCommissions = new Commissions();
                }
                // The calling form becomes the owner each time; FrmClosing removes the link again.
                AppMain.PUB_oCommissions.Owner = oForm;
                AppMain.PUB_oCommissions.PRI_sSelTemplate = sTemplate;
                // The request is sent on every call, even when the window is already open, so the
                // list and combo are refreshed from a new reply each time.
                AppMain.PUB_oCommissions.RqGetTemplates();
                // Placement must be computed here because InitializeComponent sets StartPosition
                // to Manual, so Windows will not position the window itself.
                SetCenter(oForm, AppMain.PUB_oCommissions);
                AppMain.PUB_oCommissions.Show();
                AppMain.PUB_oCommissions.Select();
                AppMain.PUB_oCommissions.Focus();
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Centers on the screen holding the parent. With a working area of 1920x1040 and a form of
        /// 430x490, this gives Bounds.X + 745 and Bounds.Y + 275.
        /// </summary>
        private static void SetCenter(Control oPControl, Form oThis) {
            try {
                Screen oScreen = Screen.FromControl(oPControl);
                // The offsets use integer division, so halves are truncated: a form 431 pixels
                // wide gives 431 / 2 = 215. A form bigger than the working area gets a negative
                // offset and starts left of or above the screen's origin.
                oThis.Location = new Point(oScreen.Bounds.X + (oScreen.WorkingArea.Width / 2 - oThis.Width / 2), oScreen.Bounds.Y + (oScreen.WorkingArea.Height / 2 - oThis.Height / 2));
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void InitGrid() {
            try {
                ColumnEx oColumnEx;

                // SelectTemplate writes to cells by index 0, 1 and 2, so the order in which these
                // columns are added must match Min Shares, Max Shares and Per Share Commission.
                PRI_oGdLevel.FixedHeaderRows.Add(new MgrRow());
                oColumnEx = new ColumnEx("Min Shares");
                oColumnEx.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                // The three columns of 125 pixels each add up to 375, which is narrower than the
                // 400-pixel panel the grid fills.
                oColumnEx.Width = 125;
                PRI_oGdLevel.Columns.Add(oColumnEx);
                oColumnEx = new ColumnEx("Max Shares");
                oColumnEx.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumnEx.Width = 125;
                PRI_oGdLevel.Columns.Add(oColumnEx);
                oColumnEx = new ColumnEx("Per Share Commission");
                oColumnEx.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumnEx.Width = 125;
                PRI_oGdLevel.Columns.Add(oColumnEx);

            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Run once, from InitEvents, after InitGrid has built the header row and columns.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid) {
            try {
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.FromArgb(64, 64, 64);
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.BackColor = Color.Black;
                oGrid.ForeColor = Color.White;
                oGrid.RowSelectorPane.Visible = false;
                // Read-only cells and rows that cannot be selected make the grid display-only. The
                // only way to change its contents is through SelectTemplate.
                oGrid.ReadOnly = true;

                // Only the first fixed header row is styled, and only if it is a column manager
                // row.
                if (oGrid.FixedHeaderRows.Count > 0) {
                    Xceed.Grid.ColumnManagerRow oCmr = oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                    oCmr.ForeColor = Color.Black;
                    oCmr.Height = 18;
                    foreach (ColumnManagerCell oCmCell in oCmr.Cells) {
                        oCmCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    }
                }
                // These settings go on the template, so every row that SelectTemplate later
                // creates with DataRows.AddNew is also unselectable and 20 pixels high.
                oGrid.DataRowTemplate.CanBeSelected = false;
                oGrid.DataRowTemplate.Height = 20;
                // Init is called last, after all the settings above are in place.
                oGrid.Init();
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void InitEvents() {
            try {
                InitCommonGrid(PRI_oGdLevel);
                // All panels and the grid share the one bitmap loaded here.
                PRI_oPnlTop.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg"));
                PRI_oPnlMain.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oPnlLevel.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oPnlLevelGd.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oPnlBottom.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oGdLevel.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                // Only the grid stretches the shared image to its own size; the panels keep their
                // default image layout.
                PRI_oGdLevel.BackgroundImageStyle = Xceed.Grid.ImageStyle.Stretch;

                // InitCommonGrid set Dock to Fill earlier, so adding the grid here makes it fill
                // this panel.
                PRI_oPnlLevelGd.Controls.Add(PRI_oGdLevel);

                // The paint handler is hooked on the data row template's cells.
                foreach (Cell oCell in PRI_oGdLevel.DataRowTemplate.Cells) {
                    // The template only has cells once InitGrid has added the columns, so this
                    // loop depends on InitGrid having run first.
                    oCell.Paint += new GridPaintEventHandler(oCell_Paint);
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// The "as string" casts turn a missing or non-string entry into null, and a Label shows
        /// null Text as empty. SelectTemplate relies on this when it passes a new CommissionData to
        /// blank every label.
        /// </summary>
        private void SetMainRowData(CommissionData oData) {
            try {
                PRI_oLblOrderFee.Text = oData[CommissionPos.OrderFee] as string;
                PRI_oLblMinTktFee.Text = oData[CommissionPos.MinTicketFee] as string;
                PRI_oLblSECFee.Text = oData[CommissionPos.SECFee] as string;
                PRI_oLblNSCCFee.Text = oData[CommissionPos.NSCCFee] as string;
                PRI_oLblPerShareFee.Text = oData[CommissionPos.ExtraCommPerShare] as string;
                PRI_oLblPerOrderFee.Text = oData[CommissionPos.ExtraCommPerOrder] as string;
                // A "percent" type (any letter case) marks the maximum as a percentage, so "2.5"
                // is shown as "2.5%". Any other type shows the bare value.
                if (string.Compare(oData[CommissionPos.MaxTicketType] as string, "percent", true) == 0) {
                    PRI_oLblMaxTktFee.Text = (oData[CommissionPos.MaxTicketFee] as string) + "%";
                } else {
                    // A null or missing type also lands here, since it never compares equal to
                    // "percent".
                    PRI_oLblMaxTktFee.Text = oData[CommissionPos.MaxTicketFee] as string;
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
#region "Designer"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="bDisposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool bDisposing) {
            // Clearing the shared reference makes the next ShowForm build a new window instead of
            // reusing a disposed one.
            try {
                // The reference is cleared before the base dispose runs, so it is reset even if
                // the dispose call below throws.
                AppMain.PUB_oCommissions = null;
                if (bDisposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // Base cleanup still runs when the code above throws.
                base.Dispose(bDisposing);
            }
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.PRI_oPnlMain = new Panel();
            this.PRI_oPnlMainGd = new Panel();
            this.PRI_oLblMaxTicketFee = new Label();
            this.PRI_oLblMaxTktFee = new Label();
            this.PRI_oLblNSCCFee2 = new Label();
            this.PRI_oLblSECFee2 = new Label();
            this.PRI_oLblMinTicketFee = new Label();
            this.PRI_oLblTicketFee = new Label();
            this.PRI_oLblNSCCFee = new Label();
            this.PRI_oLblSECFee = new Label();
            this.PRI_oLblMinTktFee = new Label();
            this.PRI_oLblOrderFee = new Label();
            this.PRI_oCbName = new ComboBox();
            this.PRI_oLblName = new Label();
            this.PRI_oPnlTop = new Panel();
            this.PRI_oPnlLevel = new Panel();
            this.PRI_oPnlLevelGd = new Panel();
            this.PRI_oPnlBottom = new Panel();
            this.PRI_oPnlBottomData = new Panel();
            this.PRI_oGpAddlComm = new GroupBoxEx();
            this.PRI_oLblPerShare = new Label();
            this.PRI_oLblPerTicket = new Label();
            this.PRI_oLblPerShareFee = new Label();
            this.PRI_oLblPerOrderFee = new Label();
            this.PRI_oPnlMain.SuspendLayout();
            this.PRI_oPnlMainGd.SuspendLayout();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlLevel.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.PRI_oPnlBottomData.SuspendLayout();
            this.PRI_oGpAddlComm.SuspendLayout();
            base.SuspendLayout();
            // 
            // PRI_oPnlMain
            // 
            this.PRI_oPnlMain.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlMain.Controls.Add(this.PRI_oPnlMainGd);
            this.PRI_oPnlMain.Dock = DockStyle.Top;
            this.PRI_oPnlMain.Location = new System.Drawing.Point(0, 60);
            this.PRI_oPnlMain.Name = "PRI_oPnlMain";
            this.PRI_oPnlMain.Size = new System.Drawing.Size(424, 89);
            this.PRI_oPnlMain.TabIndex = 3;
            // 
            // PRI_oPnlMainGd
            // 
            this.PRI_oPnlMainGd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlMainGd.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblMaxTicketFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblMaxTktFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblNSCCFee2);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblSECFee2);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblMinTicketFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblTicketFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblNSCCFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblSECFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblMinTktFee);
            this.PRI_oPnlMainGd.Controls.Add(this.PRI_oLblOrderFee);
            this.PRI_oPnlMainGd.Location = new System.Drawing.Point(24, 0);
            this.PRI_oPnlMainGd.Name = "PRI_oPnlMainGd";
            this.PRI_oPnlMainGd.Size = new System.Drawing.Size(400, 89);
            this.PRI_oPnlMainGd.TabIndex = 0;
            // 
            // PRI_oLblMaxTicketFee
            // 
            this.PRI_oLblMaxTicketFee.AutoSize = true;
            this.PRI_oLblMaxTicketFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMaxTicketFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblMaxTicketFee.Location = new System.Drawing.Point(5, 54);
            this.PRI_oLblMaxTicketFee.Name = "PRI_oLblMaxTicketFee";
            this.PRI_oLblMaxTicketFee.Size = new System.Drawing.Size(118, 16);
            this.PRI_oLblMaxTicketFee.TabIndex = 8;
            this.PRI_oLblMaxTicketFee.Text = "Maximum Ticket Fee";
            this.PRI_oLblMaxTicketFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblMaxTktFee
            // 
            this.PRI_oLblMaxTktFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMaxTktFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblMaxTktFee.Location = new System.Drawing.Point(118, 54);
            this.PRI_oLblMaxTktFee.Name = "PRI_oLblMaxTktFee";
            this.PRI_oLblMaxTktFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblMaxTktFee.TabIndex = 9;
            this.PRI_oLblMaxTktFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblNSCCFee2
            // 
            this.PRI_oLblNSCCFee2.AutoSize = true;
            this.PRI_oLblNSCCFee2.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblNSCCFee2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblNSCCFee2.Location = new System.Drawing.Point(220, 30);
            this.PRI_oLblNSCCFee2.Name = "PRI_oLblNSCCFee2";
            this.PRI_oLblNSCCFee2.Size = new System.Drawing.Size(82, 16);
            this.PRI_oLblNSCCFee2.TabIndex = 3;
            this.PRI_oLblNSCCFee2.Text = "NSCC DTC Fee";
            this.PRI_oLblNSCCFee2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblSECFee2
            // 
            this.PRI_oLblSECFee2.AutoSize = true;
            this.PRI_oLblSECFee2.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSECFee2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblSECFee2.Location = new System.Drawing.Point(252, 6);
            this.PRI_oLblSECFee2.Name = "PRI_oLblSECFee2";
            this.PRI_oLblSECFee2.Size = new System.Drawing.Size(50, 16);
            this.PRI_oLblSECFee2.TabIndex = 2;
            this.PRI_oLblSECFee2.Text = "SEC Fee";
            this.PRI_oLblSECFee2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblMinTicketFee
            // 
            this.PRI_oLblMinTicketFee.AutoSize = true;
            this.PRI_oLblMinTicketFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMinTicketFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblMinTicketFee.Location = new System.Drawing.Point(8, 30);
            this.PRI_oLblMinTicketFee.Name = "PRI_oLblMinTicketFee";
            this.PRI_oLblMinTicketFee.Size = new System.Drawing.Size(115, 16);
            this.PRI_oLblMinTicketFee.TabIndex = 1;
            this.PRI_oLblMinTicketFee.Text = "Minimum Ticket Fee";
            this.PRI_oLblMinTicketFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblTicketFee
            // 
            this.PRI_oLblTicketFee.AutoSize = true;
            this.PRI_oLblTicketFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTicketFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblTicketFee.Location = new System.Drawing.Point(57, 6);
            this.PRI_oLblTicketFee.Name = "PRI_oLblTicketFee";
            this.PRI_oLblTicketFee.Size = new System.Drawing.Size(66, 16);
            this.PRI_oLblTicketFee.TabIndex = 0;
            this.PRI_oLblTicketFee.Text = "Ticket Fee";
            this.PRI_oLblTicketFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblNSCCFee
            // 
            this.PRI_oLblNSCCFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblNSCCFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblNSCCFee.Location = new System.Drawing.Point(298, 30);
            this.PRI_oLblNSCCFee.Name = "PRI_oLblNSCCFee";
            this.PRI_oLblNSCCFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblNSCCFee.TabIndex = 7;
            this.PRI_oLblNSCCFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblSECFee
            // 
            this.PRI_oLblSECFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSECFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblSECFee.Location = new System.Drawing.Point(298, 6);
            this.PRI_oLblSECFee.Name = "PRI_oLblSECFee";
            this.PRI_oLblSECFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblSECFee.TabIndex = 6;
            this.PRI_oLblSECFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblMinTktFee
            // 
            this.PRI_oLblMinTktFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMinTktFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblMinTktFee.Location = new System.Drawing.Point(118, 30);
            this.PRI_oLblMinTktFee.Name = "PRI_oLblMinTktFee";
            this.PRI_oLblMinTktFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblMinTktFee.TabIndex = 5;
            this.PRI_oLblMinTktFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblOrderFee
            // 
            this.PRI_oLblOrderFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblOrderFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblOrderFee.Location = new System.Drawing.Point(118, 6);
            this.PRI_oLblOrderFee.Name = "PRI_oLblOrderFee";
            this.PRI_oLblOrderFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblOrderFee.TabIndex = 4;
            this.PRI_oLblOrderFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oCbName
            // 
            this.PRI_oCbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbName.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oCbName.Location = new System.Drawing.Point(160, 18);
            this.PRI_oCbName.MaxDropDownItems = 16;
            this.PRI_oCbName.Name = "PRI_oCbName";
            this.PRI_oCbName.Size = new System.Drawing.Size(206, 24);
            this.PRI_oCbName.Sorted = true;
            this.PRI_oCbName.TabIndex = 0;
            this.PRI_oCbName.SelectionChangeCommitted += new System.EventHandler(this.CbTemplateCommitted);
            // 
            // PRI_oLblName
            // 
            this.PRI_oLblName.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblName.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblName.Location = new System.Drawing.Point(25, 22);
            this.PRI_oLblName.Name = "PRI_oLblName";
            this.PRI_oLblName.Size = new System.Drawing.Size(120, 14);
            this.PRI_oLblName.TabIndex = 26;
            this.PRI_oLblName.Text = "Commission Structure";
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Controls.Add(this.PRI_oCbName);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblName);
            this.PRI_oPnlTop.Dock = DockStyle.Top;
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            this.PRI_oPnlTop.Size = new System.Drawing.Size(424, 60);
            this.PRI_oPnlTop.TabIndex = 27;
            // 
            // PRI_oPnlLevel
            // 
            this.PRI_oPnlLevel.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlLevel.Controls.Add(this.PRI_oPnlLevelGd);
            this.PRI_oPnlLevel.Dock = DockStyle.Fill;
            this.PRI_oPnlLevel.Location = new System.Drawing.Point(0, 149);
            this.PRI_oPnlLevel.Name = "PRI_oPnlLevel";
            this.PRI_oPnlLevel.Size = new System.Drawing.Size(424, 201);
            this.PRI_oPnlLevel.TabIndex = 28;
            // 
            // PRI_oPnlLevelGd
            // 
            this.PRI_oPnlLevelGd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlLevelGd.Location = new System.Drawing.Point(24, 0);
            this.PRI_oPnlLevelGd.Name = "PRI_oPnlLevelGd";
            this.PRI_oPnlLevelGd.Size = new System.Drawing.Size(400, 201);
            this.PRI_oPnlLevelGd.TabIndex = 1;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oPnlBottomData);
            this.PRI_oPnlBottom.Dock = DockStyle.Bottom;
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 350);
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(424, 112);
            this.PRI_oPnlBottom.TabIndex = 29;
            // 
            // PRI_oPnlBottomData
            // 
            this.PRI_oPnlBottomData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlBottomData.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlBottomData.Controls.Add(this.PRI_oGpAddlComm);
            this.PRI_oPnlBottomData.Location = new System.Drawing.Point(24, 0);
            this.PRI_oPnlBottomData.Name = "PRI_oPnlBottomData";
            this.PRI_oPnlBottomData.Size = new System.Drawing.Size(400, 112);
            this.PRI_oPnlBottomData.TabIndex = 1;
            // 
            // PRI_oGpAddlComm
            // 
            this.PRI_oGpAddlComm.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpAddlComm.Controls.Add(this.PRI_oLblPerShare);
            this.PRI_oGpAddlComm.Controls.Add(this.PRI_oLblPerTicket);
            this.PRI_oGpAddlComm.Controls.Add(this.PRI_oLblPerShareFee);
            this.PRI_oGpAddlComm.Controls.Add(this.PRI_oLblPerOrderFee);
            this.PRI_oGpAddlComm.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oGpAddlComm.Location = new System.Drawing.Point(0, 14);
            this.PRI_oGpAddlComm.Name = "PRI_oGpAddlComm";
            this.PRI_oGpAddlComm.Size = new System.Drawing.Size(180, 80);
            this.PRI_oGpAddlComm.TabIndex = 0;
            this.PRI_oGpAddlComm.TabStop = false;
            this.PRI_oGpAddlComm.Text = "Additional Commissions";
            // 
            // PRI_oLblPerShare
            // 
            this.PRI_oLblPerShare.AutoSize = true;
            this.PRI_oLblPerShare.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerShare.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblPerShare.Location = new System.Drawing.Point(32, 48);
            this.PRI_oLblPerShare.Name = "PRI_oLblPerShare";
            this.PRI_oLblPerShare.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblPerShare.TabIndex = 8;
            this.PRI_oLblPerShare.Text = "Per Share";
            this.PRI_oLblPerShare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblPerTicket
            // 
            this.PRI_oLblPerTicket.AutoSize = true;
            this.PRI_oLblPerTicket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerTicket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblPerTicket.Location = new System.Drawing.Point(28, 22);
            this.PRI_oLblPerTicket.Name = "PRI_oLblPerTicket";
            this.PRI_oLblPerTicket.Size = new System.Drawing.Size(64, 16);
            this.PRI_oLblPerTicket.TabIndex = 7;
            this.PRI_oLblPerTicket.Text = "Per Ticket";
            this.PRI_oLblPerTicket.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblPerShareFee
            // 
            this.PRI_oLblPerShareFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerShareFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblPerShareFee.Location = new System.Drawing.Point(86, 48);
            this.PRI_oLblPerShareFee.Name = "PRI_oLblPerShareFee";
            this.PRI_oLblPerShareFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblPerShareFee.TabIndex = 10;
            this.PRI_oLblPerShareFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblPerOrderFee
            // 
            this.PRI_oLblPerOrderFee.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerOrderFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblPerOrderFee.Location = new System.Drawing.Point(86, 22);
            this.PRI_oLblPerOrderFee.Name = "PRI_oLblPerOrderFee";
            this.PRI_oLblPerOrderFee.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblPerOrderFee.TabIndex = 9;
            this.PRI_oLblPerOrderFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Commissions
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            base.ClientSize = new System.Drawing.Size(424, 462);
            base.Controls.Add(this.PRI_oPnlLevel);
            base.Controls.Add(this.PRI_oPnlBottom);
            base.Controls.Add(this.PRI_oPnlMain);
            base.Controls.Add(this.PRI_oPnlTop);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Commissions";
            base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Commissions";
            base.Closing += new CancelEventHandler(this.FrmClosing);
            base.Load += new EventHandler(this.FrmLoad);
            this.PRI_oPnlMain.ResumeLayout(false);
            this.PRI_oPnlMainGd.ResumeLayout(false);
            this.PRI_oPnlMainGd.PerformLayout();
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlLevel.ResumeLayout(false);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottomData.ResumeLayout(false);
            this.PRI_oGpAddlComm.ResumeLayout(false);
            this.PRI_oGpAddlComm.PerformLayout();
            base.ResumeLayout(false);
        }

#endregion
        /// <summary>
        /// Clears the shared list first so records from an earlier opening are not mixed with the
        /// new reply. The user's account type decides which templates come back.
        /// </summary>
        public void RqGetTemplates() {
            try {
                // The list lives on AppMain rather than on the form, so it outlasts this window
                // and is rebuilt with every request.
                AppMain.PUB_oCommissionTemplates.Clear();
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "get_commission_templates";
                OmneRequestParams oParams = new OmneRequestParams();
                // The user type goes in the parameter keyed 54036.
                oParams.PUB_iMnmIdKey = 54036;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                // The form is passed as the callback and "KOI" as the context, which notify
                // compares against before acting on a reply.
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, "KOI");
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Callback for the template request. The context is the tag given to putINTRequest, so
        /// only replies tagged "KOI" are acted on here.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext) {
            try {                
                string sErrMsg;
                int iRetCode;
                // The context is the same object given to putINTRequest; here it is turned back
                // into a string so it can be compared with "KOI".
                string sReq = oContext.ToString();

                // The return code chosen here decides which of the branches below handles the
                // message.
                iRetCode = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sErrMsg);

                // A return code of 0 ends handling with nothing done. On -1 the combo is rebuilt
                // from the collected templates. Any other code means the message carries one
                // record to merge.
                if (iRetCode == 0) {
                    return;
                } else if (iRetCode == -1) {
                    if (sReq == "KOI") {
                        doPopulate();
                    }

                    return;
                }

                if (sReq == "KOI") {
                    PopulateLevels(oMnm);
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Fills the combo from the shared list, then applies the template passed to ShowForm. The
        /// template is applied only once, so a later reply does not override the user's choice.
        /// </summary>
        private void doPopulate() {
            try {
                // BeginInvoke queues the call without waiting, since nothing on the callback
                // thread needs the result.
                if (InvokeRequired) {
                    this.BeginInvoke(new MethodInvoker(doPopulate));
                    return;
                }
                // The items are cleared first so that repeated ShowForm calls do not list the same
                // name twice. Because the combo is Sorted, names appear in alphabetical order
                // whatever the list's order is.
                PRI_oCbName.Items.Clear();
                // The names are the list's keys, read by position.
                for (int iInd = 0; iInd < AppMain.PUB_oCommissionTemplates.Count; iInd++) {
                    PRI_oCbName.Items.Add(AppMain.PUB_oCommissionTemplates.GetKey(iInd));
                }
                if (PRI_sSelTemplate != null) {
                    SelectTemplate(PRI_sSelTemplate);
                    PRI_sSelTemplate = null;
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Merges one reply record into the shared template list. A record carrying 57031 is one
        /// share-count tier. A record carrying 57030 holds the template's fees. Any other record
        /// only makes sure the template entry exists.
        /// </summary>
        private void PopulateLevels(OMNM oMnm) {
            try {
                // Invoke waits until the merge has finished on the UI thread, so this record is
                // stored before the callback thread handles the next message, such as the -1 that
                // fills the combo.
                if (this.InvokeRequired) {                    
                    this.Invoke(new OmnmWrap(PopulateLevels), new object[] { oMnm });
                    return;
                }
                string sTemplateName;
                // Records without a template name are dropped, because there is no key to file
                // them under.
                if (oMnm.OMgetFieldCount(57029) > 0) {
                    // Only the first value of field 57029 is used as the name.
                    sTemplateName = oMnm.OMgetDataString(57029, 0);
                } else {
                    return;
                }

                CommissionData oTemplate;
                // The entry is created on the first record of any kind for a name, so tier and fee
                // records may arrive in either order.
                if (!AppMain.PUB_oCommissionTemplates.ContainsKey(sTemplateName)) {
                    oTemplate = new CommissionData();
                    AppMain.PUB_oCommissionTemplates[sTemplateName] = oTemplate;
                } else {
                    oTemplate = AppMain.PUB_oCommissionTemplates[sTemplateName] as CommissionData;
                }

                if (oMnm.OMgetFieldCount(57031) > 0) {
                    string sMaxShares;
                    SortedList oLevels;
                    // Tiers are keyed by this string in a SortedList, so the grid shows them in
                    // string order: "1000" sorts before "500". A repeated key overwrites that
                    // tier's fields in place instead of adding a row.
                    sMaxShares = oMnm.OMgetDataString(54244, 0);
                    
                    // The tier list is created only when the template's first tier record arrives.
                    // A template with fees and no tiers keeps null here, which SelectTemplate
                    // checks for.
                    if (oTemplate[CommissionPos.Levels] == null) {
                        oLevels = new SortedList();
                        oTemplate[CommissionPos.Levels] = oLevels;
                    } else {
                        oLevels = oTemplate[CommissionPos.Levels] as SortedList;
                    }
                    CommissionData oLevel;
                    if (!oLevels.ContainsKey(sMaxShares)) {
                        oLevel = new CommissionData();
                        oLevels[sMaxShares] = oLevel;
                    } else {
                        oLevel = oLevels[sMaxShares] as CommissionData;
                    }
                    // The values are stored exactly as the strings in the message; nothing is
                    // parsed or checked as a number.
                    oLevel[CommissionPos.MinShares] = oMnm.OMgetDataString(57032, 0);
                    oLevel[CommissionPos.MaxShares] = oMnm.OMgetDataString(57033, 0);
                    oLevel[CommissionPos.PerShareFee] = oMnm.OMgetDataString(57031, 0);
                } else if (oMnm.OMgetFieldCount(57030) > 0) {
                    // A fee record writes all eight fields, so a later fee record for the same
                    // template replaces every value from the earlier one.
                    oTemplate[CommissionPos.OrderFee] = oMnm.OMgetDataString(57030, 0);
                    oTemplate[CommissionPos.MinTicketFee] = oMnm.OMgetDataString(57034, 0);
                    oTemplate[CommissionPos.SECFee] = oMnm.OMgetDataString(57035, 0);
                    oTemplate[CommissionPos.NSCCFee] = oMnm.OMgetDataString(57036, 0);
                    oTemplate[CommissionPos.ExtraCommPerShare] = oMnm.OMgetDataString(57037, 0);
                    oTemplate[CommissionPos.ExtraCommPerOrder] = oMnm.OMgetDataString(57038, 0);
                    oTemplate[CommissionPos.MaxTicketFee] = oMnm.OMgetDataString(57115, 0);
                    oTemplate[CommissionPos.MaxTicketType] = oMnm.OMgetDataString(57116, 0);
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void CbTemplateCommitted(object oSender, System.EventArgs oArgs) {
            try {
                // The combo is a DropDownList, so the user can only commit a name that doPopulate
                // added.
                SelectTemplate(PRI_oCbName.SelectedItem as string);                
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Blanks the grid, the fee labels and the combo first, so a null or unknown name leaves
        /// nothing from the previously shown template.
        /// </summary>
        private void SelectTemplate(string sTemplate) {
            try {
                PRI_oGdLevel.DataRows.Clear();
                SetMainRowData(new CommissionData());
                PRI_oCbName.SelectedItem = null;

                if (sTemplate == null) {
                    return;
                }

                CommissionData oData;
                if (AppMain.PUB_oCommissionTemplates.ContainsKey(sTemplate)) {
                    oData = AppMain.PUB_oCommissionTemplates[sTemplate] as CommissionData;
                } else {
                    return;
                }

                // The selection is set again only after the name has been found, so an unknown
                // name leaves the combo empty.
                PRI_oCbName.SelectedItem = sTemplate;
                SetMainRowData(oData);
                // A template that has fees but no tier records shows its labels and an empty grid.
                SortedList oLevels = oData[CommissionPos.Levels] as SortedList;
                if (oLevels == null) {
                    return;
                }

                for (int i = 0; i < oLevels.Count; i++) {
                    // GetByIndex returns the tiers in the SortedList's key order, which is string
                    // order.
                    oData = oLevels.GetByIndex(i) as CommissionData;
                    Xceed.Grid.DataRow dr;
                    // A new row takes its height, selection setting and Paint handlers from the
                    // data row template set up earlier.
                    dr = PRI_oGdLevel.DataRows.AddNew();
                    // Cells are addressed by position, matching the column order from InitGrid: 0
                    // is Min Shares, 1 is Max Shares, 2 is Per Share Commission.
                    dr.Cells[0].Value = oData[CommissionPos.MinShares] as string;
                    dr.Cells[1].Value = oData[CommissionPos.MaxShares] as string;
                    // An empty maximum is shown as an open-ended tier, with a larger font so the
                    // symbol is readable. Other cells go back to the grid font.
                    if (MainFrame.IsEmpty(dr.Cells[1].Value)) {
                        dr.Cells[1].Value = "∞";
                        // The size is raised by 6 points over the cell's current font; a 9-point
                        // font, for example, becomes 15 points.
                        dr.Cells[1].Font = new Font(dr.Cells[1].Font.Name, dr.Cells[1].Font.Size+6f, FontStyle.Regular);
                    } else {
                        dr.Cells[1].ResetFont();
                    }
                    dr.Cells[2].Value = oData[CommissionPos.PerShareFee] as string;
                    // Commits the new row to the grid.
                    dr.EndEdit();
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Draws a 1-pixel line in the grid line color down the left edge of the first visible
        /// column. It is 2 pixels taller than the cell so the line has no gaps between rows.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                // VisibleIndex 0 is the leftmost column on display, so in each row only one cell
                // draws the line. With the columns from InitGrid, that cell is Min Shares.
                if ((oSender as Cell).ParentColumn.VisibleIndex == 0) {
                    // The rectangle starts at the cell's own origin, so the line sits on the left
                    // edge of that cell.
                    oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGdLevel.GridLineColor), 0, 0, 1, oArgs.ClientRectangle.Height + 2);
                }
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Hooked to Load in InitializeComponent but has an empty body, so loading adds nothing
        /// beyond what the constructor set up.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs) {
        }
        /// <summary>
        /// The close is not cancelled. The grid and selection are cleared, and the owner link is
        /// dropped before the window goes away.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs) {
            // Passing null blanks the grid, the labels and the combo before returning, since no
            // template lookup takes place.
            try {
                SelectTemplate(null);
                // This goes through the shared reference, which ShowForm sets to the window it
                // shows.
                AppMain.PUB_oCommissions.Owner = null;                
            } catch (System.Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
