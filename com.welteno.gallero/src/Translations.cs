/*
 * Shows a read-only window with a fixed list of English key strings in one column and, where one
 * exists, their translation for a single language in the other. The constructor first builds the
 * designer controls. It then creates and styles the grid, adds the Key and Value columns, attaches
 * the cell editors and handlers, resolves the language code, fills the shared key array once and
 * populates the rows. These steps run in a set order because each one uses the grid or columns
 * made by the step before it. Rows whose key has no translation, or every row when the language is
 * unknown, keep an empty Value cell.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// Modeless key/translation viewer; each error inside its methods is logged through
    /// AppMain.PUB_oCommonFuns.addToLog instead of being thrown to the caller.
    /// </summary>
    [System.Serializable]
    public class Translations : KeyForm
    {
        private System.ComponentModel.IContainer components;
        private Button PRI_oBnClose;
        private GridEx PRI_oGrid;
        /// <summary>
        /// Hidden, read-only text box used as the cell editor control for the Value column.
        /// </summary>
        private AlphaText PRI_oTxtData;
        /// <summary>
        /// Hidden, read-only text box used as the cell editor control for the Key column.
        /// </summary>
        private AlphaText PRI_oTxtField; 
        /// <summary>
        /// Static, so one key list is shared by every instance and built only by the first
        /// constructor that finds it null; each entry becomes one grid row and is also the lookup
        /// key into the language dictionary.
        /// </summary>
        private static string[] PRI_sREF;
        /// <summary>
        /// Stays null when no display name is passed, which makes PopulateValues show English keys
        /// only.
        /// </summary>
        private string PRI_sLangCode;

        public Translations(string sLangDisplay)
        {
            // If any step throws, the remaining steps are skipped and the form opens with whatever
            // was built so far.
            try
            {
                this.InitializeComponent();
                IconForm.SetIcon(this);

                // Passed by ref because InitCommonGrid assigns a new GridEx to the field; InitGrid
                // and InitEvents both depend on it existing.
                this.InitCommonGrid(ref this.PRI_oGrid);

                this.InitGrid();

                this.InitEvents();

                // With a null display name the title stays "Key Reference" from
                // InitializeComponent and no language code is set.
                if (sLangDisplay != null)
                {
                    this.Text = "Key Reference for " + sLangDisplay;
                    this.PRI_sLangCode = Localized.GetCode(sLangDisplay);
                }

                if (PRI_sREF == null)
                {
                    this.InitREF(); // english keys
                }

                this.PopulateValues();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Row order here does not matter for display, because the Key column sorts ascending; an
        /// entry listed twice would appear as two rows.
        /// </summary>
        void InitREF()
        {
            try
            {
                PRI_sREF = new string[]{ 
                "Account", "Account Name", "Qty Ratio", "Net Change", "% Change",
                "Bid Size", "Bid Price", "Last Trade Price", "Last Trade Size", "Ask Size", "Ask Price", "Low Price", 
                "High Price", "Open Price", "Close Trade Price", "Trade Volume", "Update Time", "Market Mode", 
                "Prev Day Volume", "Volume Bought", "Volume Sold", "Settlement Price", "Last Mid Price", 
                "Open Mid Price", "High Mid Price", "Low Mid Price", "Close Mid Price", "Net Change Mid Price",
                "% Change Mid Price", "Symbol", "Exchange", "Product", "Description", "Expiration Month", 
                "Expiration Time", "Net Tick Change", "Bid Count", "Offer Price", "Offer Size", 
                "Ask Count", "Projected Settlement Price", "Preliminary Settlement Price", "Open Interest",
                "VWAP", "Instrument Type", "Strike Price", "Put Call Indicator", "Underlying Symbol",
                "Settlement Date", "Opening Price Indicator", "Closing Price Indicator", "Option Delta", 
                "Msgs/Sec", "Screen Delta",                
                //-----------------------
                "Bid Qty", "Bid", "Ask", "Ask Qty", "Last", "Volume", "Percent Change", "Strike", 
                "Cancel", "Ratio", "Qty", "Price", "Expiry", "Mid", "Modify", "Status", "Buy/Sell", "Qty To Fill",
                "Max Show Qty", "Price Type", "Limit Price", "Qty Filled", "Qty Working", "Order Number",
                "Original Sequence Number", "Current Sequence Number", "User Id", "Exchange Order Id",
                "Stop Price", "Duration", "Avg Fill Price", "Position Disposition", "IB Id", "FCM Id", 
                "Trigger Exchange", "Trigger Symbol", "Trigger Condition", "Compare Field", "Application",
                "Version", "Origin", "Release At Time", "Cancel After", "Originator User Id",
                "Originator Application", "Originator Version", "Library", "Library Version", "Create Time",
                "Elapsed Time (Sec)", "Welteno Platform Transit Time (µs)", "Exchange Fee", "Routing Instructions",
                "Clearing Firm", "Liquidity Indicator", "Executing Venue", "Trail By Field", "Trail By Ticks",
                "Manual/Auto", "Release At Market Mode", "Cancel At Time", "Trade Route", "Originator Window Name" ,
                "Exchange Gateway Device Name" ,"Exchange Gateway Unique Name", "Release When", "User Tag",
                "Limit Price Field", "Limit Price Ticks", "Stop Price Field", "Stop Price Ticks",
                "Trailing Stop Trigger Ticks", "Bracket Type", "Linked OCO Orders", 
                "Bracket Entry Order Number", "Source", "Indicator Id", "Exchange Gateway Hold Status",
                "Remarks", "Order Status", "Commission", "Additional Commission", "SEC Fee",
                "Total NSCC DTC Fee", "Total Commission", "Total Fill Size for Commission",
                "Avg Fill Price for Commission", "Total Exchange Fee for Commission", "Single Ticket Commission",
                "Profit/Loss", "Stops", "If Touched", "Limit Orders", "SM", "SL", "T", "Series", "Current Bar", 
                "Last Bar", "Realtime Bar", "Dummy", "Exit Position", "Net Quantity", "Buy Quantity", "Sell Quantity", "Last Price", 
                "Open Profit/Loss", "Closed Profit/Loss", "Total Profit/Loss", "Account Balance", "Open Profit/Loss Qty", "Closed Profit/Loss Qty", 
                "Buy Average Price", "Sell Average Price", "Avg Open Fill Price", "Account Currency", 
                "Open Long Options Value", "Open Short Options Value", "Closed Options Value", 
                "Fill Id", "Fill Size","Fill Price", "Exchange Access Fee", "Fill Time Stamp", "Pull All & Exit", 
                "Long Exposure", "Short Exposure", "P&L", "Cash On Hand", "%Max Allowable Loss", 
                "Working Buy Qty", "Fill Buy Qty", "Working Sell Qty", "Fill Sell Qty", 
                "Net Position", "Risk Algorithm", "Available Margin", "Min Account Balance","Buy Limit", 
                "Sell Limit", "Loss Limit", "Max Order Qty", "Min Margin Balance", "Reserved Buying Power",
                "Used Buying Power", "Available Buying Power", "Commission Structure", 
                "Buying Power Multiplier", "Pattern Day Trader Threshold", "Buy Long Factor", 
                "Sell Short Factor", "Cash On Hand (Previous EOD)", "Reserved Cash for Options",
                "Auto Liquidate", "Pull All", "IB", "IB Name", "Max Buy Exposure", "Max Sell Exposure", 
                "Exposure Status", "Buy Exposure", "Sell Exposure","Image", "Order Update Time", 
                "Order Duration", "Weight", "Welteno Date/Time", "Source Date (ccyymmdd)","JOP Date (ccyymmdd)",
                "Welteno Date (ccyymmdd)", "Source Time (hhmmss)", "JOP Time (hhmmss)", "Welteno Time (hhmmss)",
                "Source ssboe", "JOP ssboe", "Welteno ssboe", "Source ns", "JOP ns", "Welteno µs",
                "Trade Price", "Trade Size","Bought/Sold", "Trade Condition", "Aggressor Exchange Order Id", 
                "Date/Time", "Contract Name", "Alert", "Drip Id", "Interval", "Start Time", "End Time",
                "Price Field", "Price Ticks", "Qty Available", "Qty Needed", "Borrowable?", 
                "Restriction", "Document","Type", "Published", "Submit By", "Date", "Qty Cancelled", 
                "Qty Open", "Total Qty Filled", "Total Qty To Fill", "Internal Message Creator", 
                "Window Name", "Report?", "Max Long Exposure", "Max Short Exposure", "Limits Enforcement",
                "High Loss", "Moderate", "Profit", "No Position", "FCM","Net Open Value Limit", "Cumulative Position Limit", 
                "Commission Fill Rate", "Buy Long Margin Rate", "Sell Short Margin Rate",
                "Buy Margin Percentage", "Sell Margin Percentage", "Broker Dealer Commission", 
                "Total SEC Fee", "Physical Qty Filled", "Exchange Timestamp"};
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds every row from PRI_sREF, restoring the scroll position and current row by index
        /// afterwards.
        /// </summary>
        void PopulateValues()
        {
            try
            {
                DataRow oRow;
                Int32 iReselectFirst = -1;
                Int32 iReselectLast = -1;

                bool bUseEnglish = false;
                Dictionary<string, string> oNLS = null;

                // Indices are captured before the clear because the row objects are discarded by
                // it.
                if (this.PRI_oGrid.FirstVisibleRow != null)
                    iReselectFirst = this.PRI_oGrid.FirstVisibleRow.Index;

                if (this.PRI_oGrid.CurrentRow != null)
                    iReselectLast = this.PRI_oGrid.CurrentRow.Index;

                this.PRI_oGrid.DataRows.Clear();

                if (Localized.PUB_oLocalizedAll == null)
                    bUseEnglish = true;

                if (!bUseEnglish)
                {
                    // The null test comes first, so the dictionary is never searched with a
                    // missing code.
                    if (this.PRI_sLangCode == null || !Localized.PUB_oLocalizedAll.ContainsKey(this.PRI_sLangCode))
                        bUseEnglish = true;
                }

                // oNLS is assigned only on this path, so the later ContainsKey test is reached
                // only when it is non-null.
                if (!bUseEnglish)
                    oNLS = Localized.PUB_oLocalizedAll[this.PRI_sLangCode];

                // add to grid for all keys
                foreach (string sKey in PRI_sREF)
                {
                    oRow = this.PRI_oGrid.DataRows.AddNew();
                    // Cell 0 is the Key column and cell 1 the Value column, matching the order in
                    // which InitGrid adds them.
                    oRow.Cells[0].Value = sKey;

                    // display NLS where available
                    if (!bUseEnglish && oNLS.ContainsKey(sKey))
                        oRow.Cells[1].Value = oNLS[sKey];

                    // Commits the new row to the grid before the next one is added.
                    oRow.EndEdit();
                }

                // An index beyond the new row count falls back to scrolling to the top, e.g. a
                // saved index of 250 with fewer rows.
                if (iReselectFirst != -1 && iReselectFirst < this.PRI_oGrid.DataRows.Count)
                    this.PRI_oGrid.FirstVisibleRow = this.PRI_oGrid.DataRows[iReselectFirst];
                else
                    this.PRI_oGrid.Scroll(ScrollDirection.ScrollFirstVisible);

                if (iReselectLast != -1 && iReselectLast < this.PRI_oGrid.DataRows.Count)
                    this.PRI_oGrid.CurrentRow = this.PRI_oGrid.DataRows[iReselectLast];
                else if (this.PRI_oGrid.DataRows.Count > 0)
                    this.PRI_oGrid.CurrentRow = this.PRI_oGrid.GetSortedDataRows(false)[0];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces whatever the ref holds; the grid is not added to Controls here, because
        /// InitEvents does that after Init.
        /// </summary>
        void InitCommonGrid(ref GridEx oGrid)
        {
            try
            {
                oGrid = new GridEx();
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Gray;
                oGrid.VtLine = true;
                oGrid.VtFreq = 1;
                oGrid.VtColor = Color.LightGray;
                oGrid.HzLine = true;
                oGrid.HzFreq = 1;
                oGrid.HzColor = Color.LightGray;
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.ForeColor = Color.Black;
                // Takes the form's font, so this must run after InitializeComponent.
                oGrid.Font = this.Font;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void InitGrid()
        {
            try
            {
                // InitEvents later reads this header back as FixedHeaderRows[0] to style its
                // cells.
                this.PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // need to sort on load
                ColumnEx oCol = new ColumnEx("Key");
                oCol.Width = 250;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                // Only the Key column has a sort direction, which keeps rows alphabetical by key
                // after each repopulation.
                oCol.SortDirection = Xceed.Grid.SortDirection.Ascending;
                oCol.DataComparer = new CompareString();
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Value");
                oCol.Width = 250;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCol.DataComparer = new CompareString();
                this.PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void InitEvents()
        {
            try
            {
                // The template is set before the editors and handlers, because rows added by
                // PopulateValues are created from it.
                this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
                this.PRI_oGrid.DataRowTemplate.Height = 18;
                // Rows cannot be selected; the current row is still set directly in
                // PopulateValues.
                this.PRI_oGrid.DataRowTemplate.CanBeSelected = false;

                // Columns are addressed by index, so these rely on InitGrid having added Key then
                // Value.
                this.PRI_oGrid.Columns[0].CellEditor = new CustomEditor(this.PRI_oTxtField, "Text", true);
                this.PRI_oGrid.Columns[1].CellEditor = new CustomEditor(this.PRI_oTxtData, "Text", true);

                // this must remain after cell setup
                foreach (Cell oCell in this.PRI_oGrid.DataRowTemplate.Cells)
                {
                    // Attached to the template cells, so the handler reaches the cells of each row
                    // created later.
                    oCell.LeavingEdit += new LeavingEditEventHandler(this.oCell_LeavingEdit);
                }

                ColumnManagerRow oColumnManagerRow = this.PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;

                this.PRI_oGrid.DataRowTemplate.RowSelector.BackColor = System.Drawing.SystemColors.Control;
                oColumnManagerRow.RowSelector.BackColor = System.Drawing.SystemColors.Control;

                foreach (ColumnManagerCell cell in oColumnManagerRow.Cells)
                {
                    cell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
                    cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

                // Called only after columns, template and header styling are all in place, just
                // before the grid is shown.
                this.PRI_oGrid.Init();
                this.Controls.Add(this.PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Runs before the components are disposed, moving focus back to the main frame as
                // this window closes.
                MainFrame.SetFocus1();

                if (bDisposing && this.components != null)
                {
                    this.components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // The catch path still calls the base disposal, so the form's own cleanup runs
                // even if an earlier step throws.
                base.Dispose(bDisposing);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
#pragma warning disable 618
        void InitializeComponent()
        {
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oTxtData = new AlphaText();
            this.PRI_oTxtField = new AlphaText();
            this.SuspendLayout();
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(122, -100);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(54, 80);
            this.PRI_oBnClose.TabIndex = 20;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oTxtData
            // 
            this.PRI_oTxtData.BackAlpha = 0;
            this.PRI_oTxtData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.PRI_oTxtData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtData.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtData.ForeColor = System.Drawing.Color.Black;
            this.PRI_oTxtData.Location = new System.Drawing.Point(227, 306);
            this.PRI_oTxtData.Name = "PRI_oTxtData";
            this.PRI_oTxtData.ReadOnly = true;
            this.PRI_oTxtData.SelectAllOnEnter = false;
            this.PRI_oTxtData.Size = new System.Drawing.Size(145, 13);
            this.PRI_oTxtData.TabIndex = 21;
            this.PRI_oTxtData.TabStop = false;
            this.PRI_oTxtData.Visible = false;
            // 
            // PRI_oTxtField
            // 
            this.PRI_oTxtField.BackAlpha = 0;
            this.PRI_oTxtField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.PRI_oTxtField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtField.ForeColor = System.Drawing.Color.Black;
            this.PRI_oTxtField.Location = new System.Drawing.Point(224, 332);
            this.PRI_oTxtField.Name = "PRI_oTxtField";
            this.PRI_oTxtField.ReadOnly = true;
            this.PRI_oTxtField.SelectAllOnEnter = false;
            this.PRI_oTxtField.Size = new System.Drawing.Size(166, 13);
            this.PRI_oTxtField.TabIndex = 22;
            this.PRI_oTxtField.TabStop = false;
            this.PRI_oTxtField.Visible = false;
            // 
            // Translations
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.PRI_oBnClose;
            this.ClientSize = new System.Drawing.Size(534, 624);
            this.Controls.Add(this.PRI_oTxtField);
            this.Controls.Add(this.PRI_oTxtData);
            this.Controls.Add(this.PRI_oBnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Translations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Key Reference";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#pragma warning restore 618
        #endregion

        /// <summary>
        /// This button is the form's CancelButton and sits at a negative y position outside the
        /// client area, so pressing Escape triggers this close.
        /// </summary>
        void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs on the form's Load event, after the constructor has added the grid to Controls.
        /// </summary>
        void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // pass keyboard control to grid at start
                this.PRI_oGrid.Select();
                // Select and Focus are both called so the grid gets keyboard input as soon as the
                // form appears.
                this.PRI_oGrid.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shared by every cell through the row template.
        /// </summary>
        void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                // Cancel is set on each cell leaving edit, and both editor text boxes are
                // read-only, so the shown values can't be changed from this form.
                oArgs.Cancel = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
