/*
 * Edits one account's auto-liquidate criteria in a grid, with one row per entry of
 * StringTable.ALC. GetData rebuilds the rows and calls GetCriteria, which sends a get request and
 * subscribes to updates. Replies come through both notify overloads: GetRow buffers each record
 * under a lock, and GetFinish moves the records onto the UI thread, matching rows by name. Edits
 * set PRI_oBnOK.Tag. SetCriteria validates the rows and sends one set request per row, and
 * SetFinish reports success once every reply is counted. Closing usually only hides the form, so
 * one instance is reused.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Resources;

using Xceed.Grid;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero {
    /// <summary>
    /// RqCb receives replies to this form's own requests and WatchCb receives subscription updates.
    /// Either notify overload may run off the UI thread, so all grid and label work is marshalled
    /// through GetFinish, SetFinish and ShowError.
    /// </summary>
    public class ALCriteria : Form, RqCb, WatchCb {
        //========================================
        //Private Data
        private CustomButton PRI_oBnOK;
        private CustomButton PRI_oBnCancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel PRI_oPnlGrid;
        private System.Windows.Forms.Label PRI_oLblMsg;
        private System.Windows.Forms.Panel PRI_oPnlBottom;
        private CustomButton PRI_oBnHelp;

        /// <summary>
        /// Chosen by SetLevel. It selects the get and set request names, and together with
        /// PRI_sAccKey it lets GetData skip a reload when called again with the same pair.
        /// </summary>
        private AutoLiqLevel PRI_oLevel;

        /// <summary>
        /// Key into AppMain.PUB_oAccountStore. When it is empty or not found there, GetCriteria and
        /// SetCriteria return without sending anything.
        /// </summary>
        private string PRI_sAccKey;

        private System.Windows.Forms.ImageList PRI_oIm;
        /// <summary>
        /// Created by InitCommonGrid through its ref parameter rather than by InitializeComponent.
        /// </summary>
        public GridEx PRI_oGrid;

        /// <summary>
        /// Subscription opened by GetCriteria. ClearRequests unsubscribes it and sets it to null,
        /// so a reload does not leave two watches open.
        /// </summary>
        private WatchInfo PRI_oWatch;

        /// <summary>
        /// Every request sent by GetCriteria and SetCriteria, kept so ClearRequests can remove any
        /// that are still outstanding.
        /// </summary>
        private List<OMRequest> PRI_oRequests = new List<OMRequest>();
        /// <summary>
        /// Set replies counted during the current save. SetFinish runs when this count reaches
        /// PRI_iReqCount, and both counters are reset to zero at the start of each save's send
        /// loop.
        /// </summary>
        private int PRI_iRRCount;
        private int PRI_iReqCount;

        /// <summary>
        /// Template mode has three effects: CanCheck lets any row be ticked, SetLevel uses the
        /// template title for FCM, and TmCloseTick sets Closable so the form truly closes.
        /// </summary>
        private bool PRI_bTemplate;

        /// <summary>
        /// While false, FrmClosing cancels each close and hides the form instead, keeping its rows
        /// for the next GetData call.
        /// </summary>
        public bool Closable { get; set; }

        /// <summary>
        /// Interval of 600 ms. SetFinish starts it after a successful save, and TmCloseTick then
        /// closes the form.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTmClose;

        /// <summary>
        /// Records parsed from replies or passed to Populate but not yet shown. GetRow and Populate
        /// fill it under a lock on the list itself, and GetFinish drains it.
        /// </summary>
        private List<Data> PRI_oData = new List<Data>();

        /// <summary>
        /// Maps each criteria name to its row and is filled by AddRow. GetFinish, CanCheck and
        /// ToggleImage look rows up here, so a record whose name is not in StringTable.ALC matches
        /// no row.
        /// </summary>
        private Dictionary<string, CellRow> PRI_oTags = new Dictionary<string, CellRow>();

        /// <summary>
        /// Background for editable cells that are empty in a ticked row when Save is pressed.
        /// </summary>
        private Color PRI_oErrColor = Color.PaleGoldenrod;

        //========================================
        public ALCriteria(bool bTemplate = false) {
            // The order matters. InitCommonGrid reads the form's font, which InitializeComponent
            // sets. LoadIcons must fill PRI_oIm before InitEvents adds rows that take their images
            // from it.
            try {
                InitializeComponent();

                InitCommonGrid(ref PRI_oGrid);

                LoadIcons();

                InitEvents();

                // Stored after the rows are built; nothing in row creation reads it.
                PRI_bTemplate = bTemplate;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void SetAccKey(string sAccKey) {
            try {
                PRI_sAccKey = sAccKey;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void SetLevel(AutoLiqLevel oLevel) {
            try {
                PRI_oLevel = oLevel;

                // For FCM and IB, a login user type of "3" makes the form view-only: the grid is
                // read-only, Save is hidden, and Cancel becomes a centred Close button. The User
                // level changes only the title.
                switch (PRI_oLevel) {
                    case AutoLiqLevel.FCM:
                        if (AppMain.PUB_oLoginDetails.sUserType != "3") {
                            if (!PRI_bTemplate) {
                                Text = "Set Auto Liquidate Criteria (FCM Admin)";
                            } else {
                                Text = "Set Auto Liquidate Criteria (FCM Admin) - Update Template Values";
                            }
                            PRI_oGrid.ReadOnly = false;
                            PRI_oBnOK.Visible = true;
                            PRI_oBnCancel.Text = "&Cancel";
                            // Save starts at the centre and Cancel ends 8 pixels left of it. For
                            // example, with Width 576 and 73-pixel buttons, Cancel.Left = 288 - 73
                            // - 8 = 207, so Cancel ends at 280 and Save starts at 280 + 8 = 288.
                            PRI_oBnCancel.Left = Width / 2 - PRI_oBnCancel.Width - 8;
                            PRI_oBnOK.Left = PRI_oBnCancel.Right + 8;
                        } else {
                            Text = "View Auto Liquidate Criteria (FCM Admin)";
                            PRI_oGrid.ReadOnly = true;
                            PRI_oBnOK.Visible = false;
                            PRI_oBnCancel.Text = "&Close";
                            // Centres the lone button using integer division. For example, with
                            // Width 576: 288 - 73 / 2 = 288 - 36 = 252.
                            PRI_oBnCancel.Left = Width / 2 - PRI_oBnCancel.Width / 2;
                        }
                    break;
                    case AutoLiqLevel.IB:
                        if (AppMain.PUB_oLoginDetails.sUserType != "3") {
                            Text = "Set Auto Liquidate Criteria (IB Admin)";
                            PRI_oGrid.ReadOnly = false;
                            PRI_oBnOK.Visible = true;
                            PRI_oBnCancel.Text = "&Cancel";
                            PRI_oBnCancel.Left = Width / 2 - PRI_oBnCancel.Width - 8;
                            PRI_oBnOK.Left = PRI_oBnCancel.Right + 8;
                        } else {
                            Text = "View Auto Liquidate Criteria (FCM Admin)";
                            PRI_oGrid.ReadOnly = true;
                            PRI_oBnOK.Visible = false;
                            PRI_oBnCancel.Text = "&Close";
                            PRI_oBnCancel.Left = Width / 2 - PRI_oBnCancel.Width / 2;
                        }
                    break;
                    case AutoLiqLevel.User:
                        Text = "Set Auto Liquidate Criteria (Trader)";
                    break;
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void GetData(AutoLiqLevel oLevel, string sAccKey) {
            try {
                // Nothing is reloaded when both the level and the account are unchanged, so
                // reopening the hidden form keeps its rows and any unsaved edits.
                if (PRI_oLevel == oLevel && PRI_sAccKey == sAccKey) {
                    return;
                }

                SetLevel(oLevel);

                // Discards the previous account's requests, its buffered records and its
                // subscription before the grid is rebuilt.
                ClearRequests();

                PRI_sAccKey = sAccKey;
                // The rows are recreated from StringTable.ALC, which also drops the Data tags left
                // by the previous account.
                PRI_oGrid.HeaderRows.Clear();
                PRI_oGrid.DataRows.Clear();

                foreach (string sCriteria in StringTable.ALC) {
                    AddRow(sCriteria);
                }
                GetCriteria();

                // The form starts with nothing to save, so SetCriteria just closes it until an
                // edit sets the tag to true.
                PRI_oBnOK.Tag = false;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        protected void LoadIcons() {
            try {
                // Index 0 is the unticked image and index 1 the ticked one; UpdateRow, ApplyEvents
                // and ToggleImage rely on this order.
                PRI_oIm.Images.Clear();
                PRI_oIm.Images.Add(new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.tick-off.png")));
                PRI_oIm.Images.Add(new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.tick-on.png")));
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void InitCommonGrid(ref GridEx oGd) {
            try {
                // The ref parameter lets this method create the grid and store it directly into
                // PRI_oGrid.
                oGd = new GridEx();
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.Transparent;
                oGd.GridLineColor = Color.Transparent;
                oGd.BorderStyle = BorderStyle.None;
                oGd.BackColor = SystemColors.Window;
                oGd.ForeColor = Color.Black;
                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.VtColor = Color.FromArgb(255, 91, 164, 246);
                oGd.HzColor = Color.FromArgb(255, 91, 164, 246);
                // Uses the form's font name, so this must run after InitializeComponent has set
                // the form font.
                oGd.Font = new Font(Font.Name, 9);
                oGd.VtFreq = 1;
                oGd.HzFreq = 1;
                oGd.HideSelection = false;
                oGd.CustomRowThumb = false;
                oGd.RowSelectorPane.Visible = false;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void InitGrid() {
            try {
                // InitEvents later sets the height of this header row through FixedHeaderRows[0].
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // Column order is relied on elsewhere: index 0 holds the tick image with its bool
                // state in Tag, and index 1 holds the criteria name. Other cells are found by
                // column name, so renaming a column means changing every lookup.
                var oCol = new ColumnEx("Image");
                oCol.MaxWidth = 27;
                oCol.MinWidth = 27;
                oCol.Title = string.Empty;
                oCol.DisplayTitle = "Select";
                oCol.CanBeSorted = false;
                oCol.CanBeGrouped = false;
                oCol.ReadOnly = true;
                oCol.ImageColumn = true;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Auto Liquidate Criteria");
                oCol.Width = 250;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCol.CanBeSorted = false;
                PRI_oGrid.Columns.Add(oCol);

                // Editable numeric column; oCell_LeavingEdit rejects text that does not parse as a
                // double.
                oCol = new ColumnEx("Auto Liquidate Threshold");
                oCol.Width = 120;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCol.CanBeSorted = false;
                PRI_oGrid.Columns.Add(oCol);


                oCol = new ColumnEx("Auto Liquidate Max Min Account Balance");
                oCol.Width = 130;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCol.CanBeSorted = false;
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void InitEvents() {
            try
            {
                // The columns and the row template must exist before AddRow runs, because each new
                // row takes its cells from them.
                InitGrid();
                PRI_oGrid.Init();

                // The grid fills PRI_oPnlGrid because InitCommonGrid docked it with
                // DockStyle.Fill.
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);

                PRI_oGrid.DataRowTemplate = new CustomDataRow();

                PRI_oGrid.DataRowTemplate.MinHeight = 27;
                PRI_oGrid.DataRowTemplate.CanBeSelected = false;

                // Clicks that land on the grid, rather than on a cell, are used to commit a
                // pending edit.
                PRI_oGrid.Click += new EventHandler(oGrid_Click);

                foreach (string sCriteria in StringTable.ALC) {
                    AddRow(sCriteria);
                }

                // This is the header row that InitGrid added.
                PRI_oGrid.FixedHeaderRows[0].MinHeight = 33;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oGrid_Click(object oSender, EventArgs oArgs) {
            try {
                // Committing here runs oCell_LeavingEdit, so the numeric check and the dirty flag
                // apply before the user moves on.
                if (PRI_oGrid.CurrentCell != null && PRI_oGrid.CurrentCell.IsBeingEdited) {
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void GetCriteria() {
            try {
                OmneRequestInfo oInfo;
                OmneRequestParams oPrm;
                AccountRecord oRecord;
                OMRequest oReq;

                Data oData;

                string sCb = null;

                // Without an account key or a matching account record, the rows are neither reset
                // nor requested.
                if (String.IsNullOrEmpty(PRI_sAccKey)) {
                    return;
                }

                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oRecord)) {
                    return;
                }

                PRI_oLblMsg.Visible = false;

                // Before asking again, each row is redrawn from its last stored Data. A row with
                // no stored Data gets an empty Data carrying only its name, which unticks it and
                // blanks both values.
                foreach (CellRow oRow in PRI_oGrid.DataRows) {
                    oData = oRow.Cells["Auto Liquidate Criteria"].Tag as Data;
                    if (oData != null) {
                        UpdateRow(oRow, oData);
                    } else {
                        oData = new Data();
                        oData.sCriteria = oRow.Cells["Auto Liquidate Criteria"].Value as string;
                        UpdateRow(oRow, oData);
                    }

                    // Read-only cells keep the panel colour set by AddRow, so only editable cells
                    // have their error highlight reset.
                    if (!oRow.Cells["Auto Liquidate Threshold"].ReadOnly) {
                        oRow.Cells["Auto Liquidate Threshold"].ResetBackColor();
                    }
                    if (!oRow.Cells["Auto Liquidate Max Min Account Balance"].ReadOnly) {
                        oRow.Cells["Auto Liquidate Max Min Account Balance"].ResetBackColor();
                    }
                }

                oInfo = new OmneRequestInfo();
                // The set request name chosen here becomes the fourth watched value in the
                // subscription below, next to the three account values.
                switch (PRI_oLevel) {
                    case AutoLiqLevel.FCM:
                        oInfo.PUB_sRequestName = "get_fcm_multiple_liquidation_criteria";
                        sCb = "set_fcm_multiple_liquidation_criteria";
                    break;
                    case AutoLiqLevel.IB:
                        oInfo.PUB_sRequestName = "get_ib_multiple_liquidation_criteria";
                        sCb = "set_ib_multiple_liquidation_criteria";
                    break;
                    case AutoLiqLevel.User:
                        oInfo.PUB_sRequestName = "get_user_multiple_liquidation_criteria";
                        sCb = "set_user_multiple_liquidation_criteria";
                    break;
                }
                oPrm = new OmneRequestParams();
                // The same three account fields, under the same keys, go into both the get request
                // and the subscription.
                oPrm.PUB_iMnmIdKey = 54013;
                oPrm.PUB_sValue = oRecord.Get(4);
                oInfo.PUB_oRequestParams.Add(oPrm);

                oPrm = new OmneRequestParams();
                oPrm.PUB_iMnmIdKey = 54014;
                oPrm.PUB_sValue = oRecord.Get(6);
                oInfo.PUB_oRequestParams.Add(oPrm);

                oPrm = new OmneRequestParams();
                oPrm.PUB_iMnmIdKey = 54008;
                oPrm.PUB_sValue = oRecord.Get(24);
                oInfo.PUB_oRequestParams.Add(oPrm);

                // The request is tracked so ClearRequests can remove it if the form is reloaded
                // before the reply arrives.
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out oReq);
                PRI_oRequests.Add(oReq);

                // Updates from this subscription arrive through the WatchCb overload of notify,
                // which passes them through GetRow and GetFinish just like request replies.
                AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 
                        54013,
                        54014,
                        54008,
                        54288
                    }, new string[] {
                        oRecord.Get(4),
                        oRecord.Get(6),
                        oRecord.Get(24),
                        sCb
                    },
                    this,
                    null, out PRI_oWatch);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void SetCriteria() {
            try {
                OmneRequestInfo oInfo;
                OmneRequestParams oPrm;
                AccountRecord oRecord;
                OMRequest oReq;
                Cell oCell;

                bool bError = false;

                // PRI_oBnOK.Tag is the dirty flag, set by ToggleImage, oCell_LeavingEdit and
                // Populate. With no changes, Save just closes the form.
                if (!(bool)PRI_oBnOK.Tag) {
                    Close();
                    return;
                }

                if (string.IsNullOrEmpty(PRI_sAccKey)) {
                    return;
                }

                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oRecord)) {
                    return;
                }

                // Only ticked rows are validated. An empty editable threshold or balance cell is
                // highlighted and blocks the save. For example, ticking Limited End of Day
                // Drawdown with a threshold but no balance blocks the save on the balance cell.
                foreach (CellRow oRow in PRI_oGrid.DataRows) {
                    if ((bool)oRow.Cells[0].Tag) {
                        oCell = oRow.Cells["Auto Liquidate Threshold"];
                        if (!oCell.ReadOnly) {
                            if (String.IsNullOrEmpty(oCell.Value as string)) {
                                oCell.BackColor = PRI_oErrColor;
                                bError = true;
                            } else {
                                oCell.ResetBackColor();
                            }
                        }

                        oCell = oRow.Cells["Auto Liquidate Max Min Account Balance"];
                        if (!oCell.ReadOnly && String.IsNullOrEmpty(oCell.Value as string)) {
                            if (String.IsNullOrEmpty(oCell.Value as string)) {
                                oCell.BackColor = PRI_oErrColor;
                                bError = true;
                            } else {
                                oCell.ResetBackColor();
                            }
                        }
                    }
                }

                // If any check failed, nothing is sent. Otherwise the label turns green with empty
                // text, and it stays green unless a reply fails, which SetFinish later checks.
                if (bError) {
                    ShowError("Required field is empty", false);
                    return;
                } else {
                    ShowNoError("");
                }

                // Both counters restart here so that replies from an earlier save cannot reach the
                // new total.
                PRI_iRRCount = 0;
                PRI_iReqCount = 0;
                foreach (CellRow oRow in PRI_oGrid.DataRows) {
                    // A row is sent when it is ticked or when the server reported it before (a
                    // Data tag on its criteria cell), so unticking a loaded criterion is sent as
                    // disabled. Example: three ticked rows plus one loaded but unticked row send
                    // four requests, leaving PRI_iReqCount at 4.
                    if ((bool)oRow.Cells[0].Tag || oRow.Cells["Auto Liquidate Criteria"].Tag != null) {
                        oInfo = new OmneRequestInfo();
                        PRI_iReqCount++;
                        switch (PRI_oLevel) {
                            case AutoLiqLevel.FCM:
                                oInfo.PUB_sRequestName = "set_fcm_multiple_liquidation_criteria";
                            break;
                            case AutoLiqLevel.IB:
                                oInfo.PUB_sRequestName = "set_ib_multiple_liquidation_criteria";
                            break;
                            case AutoLiqLevel.User:
                                oInfo.PUB_sRequestName = "set_user_multiple_liquidation_criteria";
                            break;
                        }
                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 54013;
                        oPrm.PUB_sValue = oRecord.Get(4);
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 54014;
                        oPrm.PUB_sValue = oRecord.Get(6);
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 54008;
                        oPrm.PUB_sValue = oRecord.Get(24);
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 53553;
                        // The same "enabled" text that UpdateRow compares against when the
                        // criterion is read back.
                        oPrm.PUB_sValue = ((bool)oRow.Cells[0].Tag) ? "enabled" : "disabled";
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 53554;
                        oPrm.PUB_sValue = oRow.Cells["Auto Liquidate Criteria"].Value as string;
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 53555;
                        oPrm.PUB_sValue = oRow.Cells["Auto Liquidate Threshold"].Value as string;
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        oPrm = new OmneRequestParams();
                        oPrm.PUB_iMnmIdKey = 53556;
                        oPrm.PUB_sValue = oRow.Cells["Auto Liquidate Max Min Account Balance"].Value as string;
                        oInfo.PUB_oRequestParams.Add(oPrm);

                        // Each set request is tracked like the get request, so ClearRequests can
                        // remove it.
                        AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out oReq);
                        PRI_oRequests.Add(oReq);
                    }
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext) {
            try {
                // BeginInvoke, which GetFinish relies on, needs a window handle, so updates that
                // arrive before the form's handle exists are skipped entirely.
                if (IsHandleCreated) {
                    GetRow(oMnm);

                    GetFinish();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext) {
            try {
                string sMsg;
                // The result picks one of three paths: 0 takes the error path, -1 ends a reply,
                // and any other value is treated as a data record.
                int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                string sCriteria;
                string sData;

                if (iRet == 0) {
                    // A failed request is removed at once. A failed set reply still counts toward
                    // PRI_iRRCount, but only the -1 path below can call SetFinish.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    sData = oOMReq.OMgetRequest();
                    if (sData == "set_fcm_multiple_liquidation_criteria" ||
                        sData == "set_ib_multiple_liquidation_criteria" ||
                        sData == "set_user_multiple_liquidation_criteria") {
                        PRI_iRRCount++;
                    }

                    // The criteria name is read from the request that was sent, so the message can
                    // name the row that failed.
                    sCriteria = oOMReq.OMgetRqNM().OMgetDataString(53554, 0);

                    // With more than two values under 32766, the check's own message is shown in a
                    // dialog; the "Must be valid criteria" case is shortened to "Not supported: "
                    // plus the name. Otherwise the label shows the text from
                    // CommonImpls.CheckError.
                    if (oMnm.OMgetFieldCount(32766) > 2) {
                        if (sMsg.Contains("Must be valid criteria")) {
                            ShowError("Not supported: " + sCriteria, true);
                        } else {
                            ShowError(sCriteria + "\n\n" + sMsg, true);
                        }
                    } else {
                        ShowError(sCriteria + "\n\n" + CommonImpls.CheckError(oOMReq), false);
                    }

                    return;
                } else if (iRet == -1) {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    sData = oOMReq.OMgetRequest();
                    switch (sData) {
                        case "get_fcm_multiple_liquidation_criteria":
                        case "get_ib_multiple_liquidation_criteria":
                        case "get_user_multiple_liquidation_criteria":
                            GetFinish();
                        break;

                        case "set_fcm_multiple_liquidation_criteria":
                        case "set_ib_multiple_liquidation_criteria":
                        case "set_user_multiple_liquidation_criteria":
                            PRI_iRRCount++;

                            // SetFinish runs when the counted replies equal the requests sent. For
                            // example, with PRI_iReqCount at 4, the fourth counted reply triggers
                            // it. If any row failed, ShowError has turned the label red, so no
                            // success is shown and the form stays open.
                            if (PRI_iRRCount == PRI_iReqCount) {
                                SetFinish();
                            }
                        break;
                    }

                    return;
                }

                // Records are buffered only for get replies and watched updates; GetFinish applies
                // them when the get request's -1 reply arrives.
                sData = oOMReq.OMgetRequest();
                if (sData == "get_fcm_multiple_liquidation_criteria" ||
                    sData == "get_ib_multiple_liquidation_criteria" ||
                    sData == "get_user_multiple_liquidation_criteria") {

                    GetRow(oMnm);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void ShowError() {
            try {
                if (InvokeRequired) {
                    BeginInvoke(new Action(ShowError));
                    return;
                }

                AppMain.pMessage("Auto Liquidate settings are not supported", MessageBoxIcon.Error);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void SetFinish() {
            try {
                if (InvokeRequired) {
                    // Re-posts itself onto the UI thread, because replies may arrive on another
                    // thread.
                    BeginInvoke(new Action(SetFinish));
                    return;
                }

                // A red label means some reply in this save failed, so success is shown only when
                // none did. Success clears the dirty flag and starts the 600 ms close timer.
                if (PRI_oLblMsg.ForeColor != Color.Red) {
                    ShowNoError("Settings saved successfully.");
                    PRI_oBnOK.Tag = false;
                    PRI_oTmClose.Enabled = true;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void GetFinish() {
            try {
                if (InvokeRequired) {
                    BeginInvoke(new Action(GetFinish));
                    return;
                }

                // Without a grid handle the buffer is left untouched, so the records stay queued
                // for a later GetFinish.
                if (!PRI_oGrid.IsHandleCreated) {
                    return;
                }

                // Takes the same lock as GetRow and Populate, so the buffer cannot change while it
                // is copied onto the rows and cleared.
                lock (PRI_oData) {
                    CellRow oRow;

                    foreach (Data i in PRI_oData) {
                        if (!String.IsNullOrEmpty(i.sCriteria)) {
                            // Each record is matched to its row by name and stored on the criteria
                            // cell, where GetCriteria, ResetData and SetCriteria find it later.
                            // Records with no name, or a name that matches no row, are discarded
                            // along with the rest.
                            if (PRI_oTags.TryGetValue(i.sCriteria, out oRow)) {
                                oRow.Cells["Auto Liquidate Criteria"].Tag = i;
                                UpdateRow(oRow, i);
                            }
                        }
                    }
                    PRI_oData.Clear();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private bool CanCheck(Data oData) {
            try {
                // In template mode any row may be ticked.
                if (PRI_bTemplate) {
                    return true;
                }

                CellRow oRow;
                // Outside template mode, Trailing Minimum Account Balance and its limited variant
                // may not both be ticked: a record enabling one is refused while the other row is
                // already ticked.
                if (oData.sCriteria == "Trailing Minimum Account Balance") {
                    if (PRI_oTags.TryGetValue("Limited Trailing Minimum Account Balance", out oRow)) {
                        if ((bool)oRow.Cells[0].Tag) {
                            return false;
                        }
                    }
                } else if (oData.sCriteria == "Limited Trailing Minimum Account Balance") {
                    if (PRI_oTags.TryGetValue("Trailing Minimum Account Balance", out oRow)) {
                        if ((bool)oRow.Cells[0].Tag) {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // If the check itself throws, the tick is allowed.
                return true;
            }
        }
        //========================================
        private void UpdateRow(CellRow oRow, Data oData) {
            try {
                // An enabled record refused by CanCheck leaves the tick cell as it was rather than
                // unticking it. Any value other than "enabled", including null, unticks the row.
                if (oData.sEnabled == "enabled") {
                    if (CanCheck(oData)) {
                        oRow.Cells[0].Tag = true;
                        oRow.Cells[0].BackgroundImage = PRI_oIm.Images[1];
                        oRow.Cells[0].Invalidate();
                    }
                } else {
                    oRow.Cells[0].Tag = false;
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                    oRow.Cells[0].Invalidate();
                }

                // Null values become empty strings, which SetCriteria's validation treats as
                // missing.
                if (oData.sThreshold != null) {
                    oRow.Cells["Auto Liquidate Threshold"].Value = oData.sThreshold;
                } else {
                    oRow.Cells["Auto Liquidate Threshold"].Value = String.Empty;
                }

                if (oData.sMinMax != null) {
                    oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oData.sMinMax;
                } else {
                    oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = String.Empty;
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills the form from a supplied list instead of a server reply. The records go through
        /// the same buffer and GetFinish, rows left without a Data tag are hidden, Save becomes
        /// Update, and the dirty flag is set so SetCriteria will send.
        /// </summary>
        public void Populate(List<Data> oList) {
            try {
                lock (PRI_oData) {
                    foreach (Data i in oList) {
                        PRI_oData.Add(i);
                    }
                }

                GetFinish();

                // A row stays visible only if its criteria cell holds a Data tag, which GetFinish
                // stores when a record matches the row.
                foreach (Xceed.Grid.DataRow oRow in PRI_oGrid.DataRows) {
                    if (((Xceed.Grid.CellRow)oRow).Cells["Auto Liquidate Criteria"].Tag == null) {
                        oRow.Visible = false;
                    } else {
                        oRow.Visible = true;
                    }
                }
                PRI_oBnOK.Text = "&Update";
                PRI_oBnOK.Tag = true;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void GetRow(OMNM oMnm) {
            try {
                // A message without a criteria name matches no row, so it is ignored.
                if (oMnm.OMgetFieldCount(53554) == 0) {
                    return;
                }

                Data oData = new Data();
                // Only the first value of each field is read, so one message yields at most one
                // record.
                oData.sCriteria = oMnm.OMgetDataString(53554, 0);
                oData.sEnabled = oMnm.OMgetDataString(53553, 0);
                oData.sThreshold = oMnm.OMgetDataString(53555, 0);
                oData.sMinMax = oMnm.OMgetDataString(53556, 0);

                // Callbacks may run on other threads, so the buffer is only changed under its
                // lock.
                lock (PRI_oData) {
                    PRI_oData.Add(oData);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void AddRow(string sCriteria) {
            try {
                CellRow oRow = PRI_oGrid.DataRows.AddNew();

                oRow.Cells[0].BackgroundImage = PRI_oIm.Images[1];
                // The tick state is kept in Tag as a bool and starts false; SetCriteria, CanCheck
                // and ToggleImage cast it directly.
                oRow.Cells[0].Tag = false;
                oRow.Cells[1].Value = sCriteria;
                // Every cell after the name starts as an empty string, which SetCriteria reports
                // as missing if the row is ticked.
                for (int i = 2; i < oRow.Cells.Count; i++) {
                    oRow.Cells[i].Value = string.Empty;
                }

                // ApplyEvents also sets the tick cell's image to index 0, replacing the image set
                // above, so a new row shows as unticked.
                ApplyEvents(oRow);
                // Only the two limited criteria use a max/min balance. For all others that cell is
                // read-only and painted in the bottom panel's colour, and the ReadOnly checks
                // elsewhere stop that colour from being reset.
                if (sCriteria != "Limited Trailing Minimum Account Balance" && sCriteria != "Limited End of Day Drawdown") {
                    Cell oCell = oRow.Cells["Auto Liquidate Max Min Account Balance"];
                    oCell.ReadOnly = true;
                    oCell.BackColor = PRI_oPnlBottom.BackColor;
                }
                // Always Liquidate takes no threshold, so its threshold cell is locked the same
                // way.
                if (sCriteria == "Always Liquidate") {
                    Cell oCell = oRow.Cells["Auto Liquidate Threshold"];
                    oCell.ReadOnly = true;
                    oCell.BackColor = PRI_oPnlBottom.BackColor;
                }

                // The indexer overwrites, so if a name appeared twice in StringTable.ALC, only its
                // last row could be found by name.
                PRI_oTags[sCriteria] = oRow;

                oRow.EndEdit();
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void ApplyEvents(CellRow oRow) {
            try {
                oRow.BackColor = Color.Honeydew;

                // A mouse click, Return or Space on the tick cell all toggle it through
                // ToggleImage.
                oRow.Cells[0].Click += new EventHandler(oCellImage_Click);
                oRow.Cells[0].KeyDown += new KeyEventHandler(oCellImage_KeyDown);

                oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                oRow.Cells[0].Paint += new GridPaintEventHandler(oCell_Paint);

                // Both editable value columns share one handler for the numeric check and the
                // dirty flag.
                oRow.Cells["Auto Liquidate Threshold"].LeavingEdit += new LeavingEditEventHandler(oCell_LeavingEdit);
                oRow.Cells["Auto Liquidate Max Min Account Balance"].LeavingEdit += new LeavingEditEventHandler(oCell_LeavingEdit);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oCellImage_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;

                oArgs.Graphics.DrawImageUnscaled(PRI_oIm.Images[0], oArgs.ClientRectangle);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void ShowError(string sMsg, bool bModal) {
            try {
                // Re-posts itself with the same arguments when called from a reply thread.
                if (InvokeRequired) {
                    BeginInvoke(new Action<string, bool>(ShowError), sMsg, bModal);
                    return;
                }

                // The label turns red before anything else; SetFinish reads this colour to tell a
                // failed save from a successful one.
                PRI_oLblMsg.ForeColor = Color.Red;
                // A modal message goes to a dialog and leaves the label's previous text in place.
                // Otherwise the text "bad input" is shown as "Not Supported".
                if (bModal) {
                    AppMain.pMessage(sMsg);
                }
                else if (sMsg == "bad input") {
                    PRI_oLblMsg.Text = "Not Supported";
                } else {
                    PRI_oLblMsg.Text = sMsg;
                }
                PRI_oLblMsg.Visible = true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void ShowNoError(string sMsg) {
            try {
                // Setting the colour to green is what lets SetFinish report success. Unlike
                // ShowError this method does not marshal, and its callers shown here all run on
                // the UI thread.
                PRI_oLblMsg.ForeColor = Color.Green;
                PRI_oLblMsg.Text = sMsg;
                PRI_oLblMsg.Visible = true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oCellImage_KeyDown(object oSender, KeyEventArgs oArgs) {
            try {
                // Return and Space give keyboard users the same toggle as a mouse click.
                if (oArgs.KeyCode == Keys.Return || oArgs.KeyCode == Keys.Space) {
                    ToggleImage(oSender as Cell);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oCellImage_Click(object oSender, EventArgs oArgs) {
            try {
                ToggleImage(oSender as Cell);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void ToggleImage(Cell oCell) {
            try {
                // In view mode the grid is read-only, so toggling is blocked and the form cannot
                // become dirty.
                if (PRI_oGrid.ReadOnly) {
                    return;
                }

                // Unticking clears any highlight on the row's editable cells, because an unticked
                // row is no longer validated.
                if ((bool)oCell.Tag) {
                    oCell.Tag = false;
                    oCell.BackgroundImage = PRI_oIm.Images[0];
                    if (!oCell.ParentRow.Cells["Auto Liquidate Threshold"].ReadOnly) {
                        oCell.ParentRow.Cells["Auto Liquidate Threshold"].ResetBackColor();
                    }
                    if (!oCell.ParentRow.Cells["Auto Liquidate Max Min Account Balance"].ReadOnly) {
                        oCell.ParentRow.Cells["Auto Liquidate Max Min Account Balance"].ResetBackColor();
                    }
                } else {
                    // Ticking clears a highlight only where a value is already filled in; an empty
                    // cell keeps its highlight until it is filled or the row is saved.
                    oCell.Tag = true;
                    oCell.BackgroundImage = PRI_oIm.Images[1];

                    Cell oTemp;

                    oTemp = oCell.ParentRow.Cells["Auto Liquidate Threshold"];
                    if (!string.IsNullOrEmpty(oTemp.Value as string)) {
                        oTemp.ResetBackColor();
                    }

                    oTemp = oCell.ParentRow.Cells["Auto Liquidate Max Min Account Balance"];
                    if (!oTemp.ReadOnly && !string.IsNullOrEmpty(oTemp.Value as string)) {
                        oTemp.ResetBackColor();
                    }

                    // The trailing-minimum and end-of-day-drawdown criteria each have a limited
                    // counterpart, and ticking one row unticks its counterpart.
                    string sCriteria = oCell.ParentRow.Cells["Auto Liquidate Criteria"].Value as string;
                    Cell oOther = null;
                    CellRow oRow;
                    if (sCriteria == "Trailing Minimum Account Balance") {
                        if (PRI_oTags.TryGetValue("Limited Trailing Minimum Account Balance", out oRow)) {
                            oOther = oRow.Cells[0];
                        }
                    } else if (sCriteria == "Limited Trailing Minimum Account Balance") {
                        if (PRI_oTags.TryGetValue("Trailing Minimum Account Balance", out oRow)) {
                            oOther = oRow.Cells[0];
                        }
                    } else if (sCriteria == "End of Day Drawdown") {
                        if (PRI_oTags.TryGetValue("Limited End of Day Drawdown", out oRow)) {
                            oOther = oRow.Cells[0];
                        }
                    } else if (sCriteria == "Limited End of Day Drawdown") {
                        if (PRI_oTags.TryGetValue("End of Day Drawdown", out oRow)) {
                            oOther = oRow.Cells[0];
                        }
                    }

                    if (oOther != null) {
                        oOther.Tag = false;
                        oOther.BackgroundImage = PRI_oIm.Images[0];
                        if (!oOther.ParentRow.Cells["Auto Liquidate Threshold"].ReadOnly) {
                            oOther.ParentRow.Cells["Auto Liquidate Threshold"].ResetBackColor();
                        }
                        if (!oOther.ParentRow.Cells["Auto Liquidate Max Min Account Balance"].ReadOnly) {
                            oOther.ParentRow.Cells["Auto Liquidate Max Min Account Balance"].ResetBackColor();
                        }
                    }
                }
                // Any toggle, on or off, marks the form dirty for SetCriteria.
                PRI_oBnOK.Tag = true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;

                double d;
                // NewValue is the text about to be committed; the cell still holds its old value
                // at this point.
                string sTemp = oArgs.NewValue as string;

                if (!String.IsNullOrEmpty(sTemp)) {
                    oCell.ResetBackColor();
                }
                // A non-empty value that double.TryParse rejects cancels the end of the edit,
                // keeping the user in the cell. For example, "12.5" passes and "abc" does not,
                // while an empty value is always accepted. Parsing follows the current culture.
                if (!String.IsNullOrEmpty(sTemp) && !double.TryParse(sTemp, out d)) {
                    oArgs.Cancel = true;
                    return;
                }

                // Only accepted values set the dirty flag.
                PRI_oBnOK.Tag = true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //========================================
        protected override void OnDeactivate(EventArgs oArgs) {
            try {
                base.OnDeactivate(oArgs);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void CenterForm() {
            CenterToScreen();
        }
        //========================================
        public void ClearRequests() {
            try {
                // Removes every tracked request, drops the buffered records and ends the
                // subscription, so nothing from an earlier load stays pending. GetData and Dispose
                // both call this.
                foreach (OMRequest oRequest in PRI_oRequests) {
                    AppMain.PUB_oOmneConn.removeINTRequest(oRequest);
                }
                PRI_oRequests.Clear();

                PRI_oData.Clear();

                if (PRI_oWatch != null) {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                    PRI_oWatch = null;
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        protected override void Dispose(bool bDisposing) {
            try {
                // Requests and the subscription are released before the grid they would update is
                // emptied.
                ClearRequests();

                PRI_oGrid.HeaderRows.Clear();
                PRI_oGrid.DataRows.Clear();
                PRI_oGrid.FixedHeaderRows.Clear();

                PRI_oTags.Clear();

                // Detaches the click handler that InitEvents attached.
                PRI_oGrid.Click -= new EventHandler(oGrid_Click);

                // Clears Owner, so the form no longer refers to its owner window.
                Owner = null;

                if (bDisposing && components != null) {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // base.Dispose still runs if the cleanup above throws, so the form's own resources
                // are released either way.
                base.Dispose(bDisposing);
            }
        }
        //========================================

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            PRI_oBnOK = new com.welteno.gallero.CustomButton();
            PRI_oBnCancel = new com.welteno.gallero.CustomButton();
            PRI_oPnlGrid = new System.Windows.Forms.Panel();
            PRI_oIm = new System.Windows.Forms.ImageList(this.components);
            PRI_oLblMsg = new System.Windows.Forms.Label();
            PRI_oPnlBottom = new System.Windows.Forms.Panel();
            PRI_oBnHelp = new com.welteno.gallero.CustomButton();
            PRI_oTmClose = new System.Windows.Forms.Timer(this.components);
            PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnOK
            // 
            PRI_oBnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            PRI_oBnOK.BackColor = System.Drawing.Color.DodgerBlue;
            PRI_oBnOK.FlatStyle = false;
            PRI_oBnOK.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oBnOK.ForeColor = System.Drawing.Color.White;
            PRI_oBnOK.Location = new System.Drawing.Point(307, 6);
            PRI_oBnOK.Name = "PRI_oBnOK";
            PRI_oBnOK.Operation = null;
            PRI_oBnOK.Size = new System.Drawing.Size(73, 30);
            PRI_oBnOK.TabIndex = 1;
            PRI_oBnOK.Text = "&Save";
            PRI_oBnOK.Click += new System.EventHandler(this.BnSaveClick);
            // 
            // PRI_oBnCancel
            // 
            PRI_oBnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            PRI_oBnCancel.BackColor = System.Drawing.Color.Silver;
            PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PRI_oBnCancel.FlatStyle = false;
            PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oBnCancel.ForeColor = System.Drawing.Color.White;
            PRI_oBnCancel.Location = new System.Drawing.Point(224, 6);
            PRI_oBnCancel.Name = "PRI_oBnCancel";
            PRI_oBnCancel.Operation = null;
            PRI_oBnCancel.Size = new System.Drawing.Size(73, 30);
            PRI_oBnCancel.TabIndex = 2;
            PRI_oBnCancel.Text = "&Cancel";
            PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oPnlGrid
            // 
            PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            PRI_oPnlGrid.Location = new System.Drawing.Point(21, 6);
            PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            PRI_oPnlGrid.Size = new System.Drawing.Size(555, 421);
            PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oIm
            // 
            PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            PRI_oIm.ImageSize = new System.Drawing.Size(27, 27);
            PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblMsg
            // 
            PRI_oLblMsg.AutoSize = true;
            PRI_oLblMsg.ForeColor = System.Drawing.Color.Green;
            PRI_oLblMsg.Location = new System.Drawing.Point(23, 15);
            PRI_oLblMsg.Name = "PRI_oLblMsg";
            PRI_oLblMsg.Size = new System.Drawing.Size(0, 16);
            PRI_oLblMsg.TabIndex = 3;
            PRI_oLblMsg.Visible = false;
            // 
            // PRI_oPnlBottom
            // 
            PRI_oPnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            PRI_oPnlBottom.Controls.Add(PRI_oBnHelp);
            PRI_oPnlBottom.Controls.Add(PRI_oBnOK);
            PRI_oPnlBottom.Controls.Add(PRI_oLblMsg);
            PRI_oPnlBottom.Controls.Add(PRI_oBnCancel);
            PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            PRI_oPnlBottom.Location = new System.Drawing.Point(0, 437);
            PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            PRI_oPnlBottom.Size = new System.Drawing.Size(576, 42);
            PRI_oPnlBottom.TabIndex = 1;
            // 
            // PRI_oBnHelp
            // 
            PRI_oBnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBnHelp.BackColor = System.Drawing.Color.DodgerBlue;
            PRI_oBnHelp.CornerRadius = 50;
            PRI_oBnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oBnHelp.FlatStyle = true;
            PRI_oBnHelp.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oBnHelp.ForeColor = System.Drawing.Color.White;
            PRI_oBnHelp.Location = new System.Drawing.Point(21, 12);
            PRI_oBnHelp.Name = "PRI_oBnHelp";
            PRI_oBnHelp.Operation = null;
            PRI_oBnHelp.RoundCorners = com.welteno.gallero.Corners.All;
            PRI_oBnHelp.Size = new System.Drawing.Size(21, 19);
            PRI_oBnHelp.TabIndex = 35;
            PRI_oBnHelp.Text = "?";
            PRI_oBnHelp.Visible = false;
            PRI_oBnHelp.Click += new System.EventHandler(BnHelpClick);
            // 
            // PRI_oTmClose
            // 
            PRI_oTmClose.Interval = 600;
            PRI_oTmClose.Tick += new System.EventHandler(this.TmCloseTick);
            // 
            // ALCriteria
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            CancelButton = PRI_oBnCancel;
            ClientSize = new System.Drawing.Size(576, 479);
            this.Controls.Add(PRI_oPnlBottom);
            this.Controls.Add(PRI_oPnlGrid);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "ALCriteria";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Auto Liquidate Criteria";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            Load += new System.EventHandler(this.FrmLoad);
            PRI_oPnlBottom.ResumeLayout(false);
            PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }
        //========================================
        private void BnSaveClick(object oSender, EventArgs oArgs) {
            try {
                // DialogResult is set before SetCriteria runs, whether or not anything is sent.
                DialogResult = DialogResult.OK;
                SetCriteria();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void BnCancelClick(object oSender, EventArgs oArgs) {
            try {
                // Because Closable is usually false, this Close only hides the form through
                // FrmClosing.
                DialogResult = DialogResult.Cancel;
                Close();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        public void ResetData() {
            // Restores each row to its last stored Data, or to blank and unticked, discarding
            // unsaved edits without asking the server. Unlike GetCriteria, it leaves error
            // highlights as they are.
            try {
                Data oData;

                foreach (CellRow oRow in PRI_oGrid.DataRows) {
                    oData = oRow.Cells["Auto Liquidate Criteria"].Tag as Data;
                    if (oData != null) {
                        UpdateRow(oRow, oData);
                    } else {
                        oData = new Data();
                        oData.sCriteria = oRow.Cells["Auto Liquidate Criteria"].Value as string;
                        UpdateRow(oRow, oData);
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void FrmClosing(object oSender, FormClosingEventArgs oArgs) {
            try {
                // Unless Closable is set, closing becomes hiding, so the same instance and its
                // loaded rows are reused; focus then returns to the owner.
                if (!Closable) {
                    Hide();
                    oArgs.Cancel = true;

                    if (Owner != null) {
                        Owner.Focus();
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void TmCloseTick(object oSender, EventArgs oArgs) {
            try {
                // Stopped first so the timer fires only once per successful save.
                PRI_oTmClose.Enabled = false;
                // Template forms may truly close; other forms are only hidden by FrmClosing.
                if (PRI_bTemplate) {
                    Closable = true;
                }

                Close();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void BnHelpClick(object oSender, EventArgs oArgs) {
            try {
                // Opens the help page from the application's startup folder through the shell. The
                // button is hidden by default.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\auto_liq_criteria.htm");
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //========================================
        private void FrmLoad(object oSender, EventArgs oArgs) {
        }
        //========================================

        public class Data {
            /// <summary>
            /// One criterion as received or supplied, with all values kept as strings. sEnabled is
            /// compared with "enabled", and a null threshold or balance is shown as empty.
            /// </summary>
            public string sCriteria;
            public string sEnabled;
            public string sThreshold;
            public string sMinMax;
        }
    }
}
