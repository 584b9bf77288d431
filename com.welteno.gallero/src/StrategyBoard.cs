using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Strategy board: an exchange-listed strategy (spread) on its first row and its legs, with
    /// their ratios, below it, all with live quotes. The legs come from the strategy lookup
    /// (MRV_STRATEGY_KOI); a double-click on a row opens an order ticket for that contract and the
    /// board's account.
    /// </summary>
    [Serializable]
    public class StrategyBoard : SavableForm, ISavable, RqCb, INotification
    {
        private System.ComponentModel.IContainer components;
        private Panel PRI_oPnlSymbol;
        private Label PRI_oLblSymbol;
        private TextBox PRI_oTxtSymbol;
        private Button PRI_oBnSearch;
        private Label PRI_oLblAccount;
        protected Panel PRI_oPnlGrid;
        protected GridEx PRI_oGrid = new GridEx();

        /// <summary>
        /// Account the orders from this board go to; null lets the order window choose.
        /// </summary>
        private string PRI_sAccKey;
        private string PRI_sToken;
        private OMRequest PRI_oRequest;
        /// <summary>
        /// Rows by contract token, and the tokens this board subscribed.
        /// </summary>
        private Dictionary<string, Xceed.Grid.DataRow> PRI_oRows = new Dictionary<string, Xceed.Grid.DataRow>();
        private List<string> PRI_oSubscribed = new List<string>();

        #region Constructors
        public StrategyBoard()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                ApplyModel();
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public StrategyBoard(bool bAttached)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                ApplyModel();
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public StrategyBoard(string sAccKey, bool bAttached) : this(bAttached)
        {
            try
            {
                SetAccount(sAccKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public StrategyBoard(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                ApplyWindowData(oSvData, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public StrategyBoard(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The window model saved for this kind of window gives the layout; without one the
        /// default columns are built.
        /// </summary>
        private void ApplyModel()
        {
            SvWindowData oData = AppMain.GetWindowModel(GetType());
            if (oData != null)
            {
                ApplyWindowData(oData, false);
            }
            else
            {
                InitGrid();
                SetDefaultParent();
            }
        }
        #endregion

        public override string GetWindowName()
        {
            return "Strategies";
        }

        /// <summary>
        /// Quote columns of a strategy grid keep the board colours: only their font can be changed.
        /// </summary>
        public static void StrategyGdDisableColColors(GridEx oGd)
        {
            try
            {
                (oGd.Columns["Bid"] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
                (oGd.Columns["Ask"] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region Saving
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                SvCommonWindowData oCommonData = (SvCommonWindowData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                PRI_oGrid.InitGrid((SvGridData)oCommonData[SvCommonWindowPos.Grid], oSvData);
                // The strategy shown is reopened only with a window that was left open.
                if (bIsUnclosedWindow && oCommonData[SvCommonWindowPos.Symbol] != null)
                {
                    PRI_sToken = (string)oCommonData[SvCommonWindowPos.Symbol];
                }
                SetWindowParams(oSvData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public SvData GetExtendedData()
        {
            try
            {
                SvCommonWindowData oCommonData = new SvCommonWindowData();
                oCommonData[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                oCommonData[SvCommonWindowPos.Symbol] = PRI_sToken;
                return oCommonData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        #endregion

        #region Grid
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.Columns.Clear();
                PRI_oGrid.FixedHeaderRows.Clear();
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
                AddColumn("Symbol", 110, Xceed.Grid.HorizontalAlignment.Left);
                AddColumn("Exchange", 70, Xceed.Grid.HorizontalAlignment.Left);
                AddColumn("Description", 180, Xceed.Grid.HorizontalAlignment.Left);
                AddColumn("Ratio", 50, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Bid Qty", 70, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Bid", 80, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Ask", 80, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Ask Qty", 70, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Last", 80, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Net Change", 80, Xceed.Grid.HorizontalAlignment.Right);
                AddColumn("Volume", 80, Xceed.Grid.HorizontalAlignment.Right);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddColumn(string sName, int iWidth, Xceed.Grid.HorizontalAlignment oAlign)
        {
            ColumnEx oCol = new ColumnEx(sName);
            oCol.Width = iWidth;
            oCol.HorizontalAlignment = oAlign;
            oCol.VerticalAlignment = VerticalAlignment.Center;
            PRI_oGrid.Columns.Add(oCol);
        }

        private void InitEvents()
        {
            try
            {
                if (PRI_oGrid.Columns.IndexOf("Ratio") == -1) InitGrid();
                PRI_oGrid.ReadOnly = true;
                PRI_oGrid.Dock = DockStyle.Fill;
                StrategyGdDisableColColors(PRI_oGrid);
                PRI_oGrid.DoubleClick += GdDoubleClick;
                PRI_oGrid.Init();
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
                AddToGrids(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private Xceed.Grid.DataRow AddRow(string sToken, string sRatio)
        {
            Xceed.Grid.DataRow oRow;
            if (PRI_oRows.TryGetValue(sToken, out oRow))
                return oRow;

            string[] sParts = AppMain.getTextFromToken(sToken);
            oRow = PRI_oGrid.DataRows.AddNew();
            oRow.Cells["Exchange"].Value = sParts[0];
            oRow.Cells["Symbol"].Value = sParts[1];
            oRow.Cells["Ratio"].Value = sRatio;
            oRow.EndEdit();
            oRow.Tag = sToken;
            PRI_oRows[sToken] = oRow;

            Subscribe(sToken);
            return oRow;
        }

        private void UpdateRow(MarketRecord oRec)
        {
            Xceed.Grid.DataRow oRow;
            if (oRec == null || !PRI_oRows.TryGetValue(oRec.Get(MarketDataPositions.TOKEN), out oRow))
                return;

            oRow.Cells["Description"].Value = oRec.Get(MarketDataPositions.SYMBOL_NAME);
            oRow.Cells["Bid Qty"].Value = oRec.Get(MarketDataPositions.BID_SIZE);
            oRow.Cells["Bid"].Value = oRec.Get(MarketDataPositions.BID_PRICE);
            oRow.Cells["Ask"].Value = oRec.Get(MarketDataPositions.ASK_PRICE);
            oRow.Cells["Ask Qty"].Value = oRec.Get(MarketDataPositions.ASK_SIZE);
            oRow.Cells["Last"].Value = oRec.Get(MarketDataPositions.LAST_TRADE_PRICE);
            oRow.Cells["Net Change"].Value = oRec.Get(MarketDataPositions.NET_CHANGE);
            oRow.Cells["Volume"].Value = oRec.Get(MarketDataPositions.TOTAL_TRADED_VOLUME);
        }
        #endregion

        #region Strategy
        /// <summary>
        /// Shows the strategy sToken (a token made by AppMain.generateToken(exchange, symbol)) and
        /// asks for its legs. sDisplayToken names it in the symbol box.
        /// </summary>
        public void OpenAStrategy(string sToken, string sDisplayToken)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string, string>(OpenAStrategy), sToken, sDisplayToken);
                    return;
                }

                string[] sParts = AppMain.getTextFromToken(sToken);
                if (sParts == null || sParts.Length < 2)
                    return;

                Clear();
                PRI_sToken = sToken;
                string[] sShown = AppMain.getTextFromToken(sDisplayToken) ?? sParts;
                PRI_oTxtSymbol.Text = sShown[1] + AppMain.PUB_oGlobalOptions.SymbolSeparator + sShown[0];

                AddRow(sToken, string.Empty);

                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = ClientRequests.MRV_STRATEGY_KOI;
                AddParam(oRi, (int)OmneFieldDictionary.FIELD.EXCHANGE, sParts[0]);
                AddParam(oRi, (int)OmneFieldDictionary.FIELD.SYMBOL, sParts[1]);
                AddParam(oRi, (int)OmneFieldDictionary.FIELD.SEARCH_CONDITION, (54326).ToString());
                AppMain.PUB_oOmneConn.putBRDRequest(oRi, this, null, out PRI_oRequest);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static void AddParam(OmneRequestInfo oRi, int iMnmId, string sValue)
        {
            OmneRequestParams oRp = new OmneRequestParams();
            oRp.PUB_iMnmIdKey = iMnmId;
            oRp.PUB_sValue = sValue;
            oRi.PUB_oRequestParams.Add(oRp);
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);

                if (iStatus == 1 && oMnm.OMgetFieldCount(54461) > 0)
                {
                    // One leg per message: its symbol, exchange and ratio.
                    string sLeg = AppMain.generateToken(oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(54461, 0));
                    string sRatio = oMnm.OMgetFieldCount(54156) > 0 ? oMnm.OMgetDataString(54156, 0) : string.Empty;
                    BeginInvoke(new Func<string, string, Xceed.Grid.DataRow>(AddRow), sLeg, sRatio);
                    return;
                }

                AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                if (oOMReq == PRI_oRequest)
                    PRI_oRequest = null;
                if (iStatus == 0 && !AppMain.PUB_oOmneConn.DenyData)
                    AppMain.pMessage(sMsg, MessageBoxIcon.Error);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Subscribe(string sToken)
        {
            string[] sParts = AppMain.getTextFromToken(sToken);
            MarketRecord oRec;
            if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
            {
                oRec = new MarketRecord();
                oRec.Set(MarketDataPositions.EXCHANGE, sParts[0]);
                oRec.Set(MarketDataPositions.SYMBOL, sParts[1]);
                oRec.Set(MarketDataPositions.TOKEN, sToken);
                AppMain.PUB_oMarketStore.AddSilent(sToken, oRec);
            }
            MainFrame.ChangeSubCount(sParts[1], sParts[0], oRec, WatchNature.Subscribe);
            PRI_oSubscribed.Add(sToken);
            UpdateRow(oRec);
        }

        private void Clear()
        {
            if (PRI_oRequest != null)
            {
                AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                PRI_oRequest = null;
            }
            foreach (string sToken in PRI_oSubscribed)
            {
                string[] sParts = AppMain.getTextFromToken(sToken);
                MarketRecord oRec;
                AppMain.PUB_oMarketStore.Contains(sToken, out oRec);
                MainFrame.ChangeSubCount(sParts[1], sParts[0], oRec, WatchNature.UnSubscribe);
            }
            PRI_oSubscribed.Clear();
            PRI_oRows.Clear();
            PRI_oGrid.DataRows.Clear();
            PRI_sToken = null;
        }

        private void SetAccount(string sAccKey)
        {
            PRI_sAccKey = sAccKey;
            PRI_oLblAccount.Text = sAccKey == null ? string.Empty : "Account: " + AppMain.GetFormattedAccountId(sAccKey);
        }

        public override void SetWindowText()
        {
            try
            {
                base.SetWindowText();
                if (PRI_sToken != null && !PRI_bTitleUserDefined)
                    Text = Text + " - " + PRI_oTxtSymbol.Text;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region INotification
        public string GetToken()
        {
            return PRI_sToken;
        }

        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                if (oMsg.iMessage != NotifyMsg.MRKT_INFO && oMsg.iMessage != NotifyMsg.MRKT_IMG)
                    return;
                if (oMsg.sKey == null || !PRI_oRows.ContainsKey(oMsg.sKey))
                    return;
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<MarketRecord>(UpdateRow), oMsg.oRec as MarketRecord);
                    return;
                }
                UpdateRow(oMsg.oRec as MarketRecord);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Events
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                InitEvents();
                CommonInit();
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                if (PRI_sToken != null)
                    OpenAStrategy(PRI_sToken, PRI_sToken);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void UnSubscribeOnClose()
        {
            try
            {
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                Clear();
                base.UnSubscribeOnClose();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Typed text is "symbol" plus the symbol separator plus "exchange".
        /// </summary>
        public override void ProcessSymbolDotExchange(string sSymDotExchange)
        {
            try
            {
                int iSep = sSymDotExchange.LastIndexOf(AppMain.PUB_oGlobalOptions.SymbolSeparator);
                if (iSep <= 0 || iSep == sSymDotExchange.Length - 1)
                    return;
                string sToken = AppMain.generateToken(sSymDotExchange.Substring(iSep + 1), sSymDotExchange.Substring(0, iSep));
                OpenAStrategy(sToken, sToken);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            if (oArgs.KeyCode == Keys.Enter)
            {
                oArgs.SuppressKeyPress = true;
                ProcessSymbolDotExchange(PRI_oTxtSymbol.Text.Trim().ToUpper());
            }
        }

        private void BnSearchClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AddContract oAdd = new AddContract();
                oAdd.Owner = this;
                oAdd.OnSelectSymbol = sToken => OpenAStrategy(sToken, sToken);
                oAdd.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GdDoubleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGrid.CurrentRow as Xceed.Grid.DataRow;
                if (oRow == null || oRow.Tag == null)
                    return;

                EZPlaceOrder oOrder = new EZPlaceOrder();
                oOrder.CloseAfter = true;
                oOrder.ManualPrice = false;
                oOrder.Initialize(PRI_sAccKey, string.Empty, (string)oRow.Tag, decimal.Zero, decimal.MinusOne, decimal.MinusOne, false, string.Empty, string.Empty, string.Empty, string.Empty, true, false, false, null, null, null, null, null, null, null, GetWindowName(), TopMost);
                if (PRI_sAccKey != null)
                    oOrder.SetOneAccountOnly(PRI_sAccKey, AppMain.GetFormattedAccountId(PRI_sAccKey), false);
                oOrder.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            PRI_oPnlSymbol = new Panel();
            PRI_oLblSymbol = new Label();
            PRI_oTxtSymbol = new TextBox();
            PRI_oBnSearch = new Button();
            PRI_oLblAccount = new Label();
            PRI_oPnlGrid = new Panel();
            PRI_oPnlSymbol.SuspendLayout();
            SuspendLayout();

            PRI_oLblSymbol.AutoSize = true;
            PRI_oLblSymbol.Location = new Point(6, 8);
            PRI_oLblSymbol.Text = "Strategy:";

            PRI_oTxtSymbol.Location = new Point(64, 5);
            PRI_oTxtSymbol.Size = new Size(160, 20);
            PRI_oTxtSymbol.KeyDown += TxtSymbolKeyDown;

            PRI_oBnSearch.Location = new Point(230, 4);
            PRI_oBnSearch.Size = new Size(60, 22);
            PRI_oBnSearch.Text = "Search";
            PRI_oBnSearch.Click += BnSearchClick;

            PRI_oLblAccount.AutoSize = true;
            PRI_oLblAccount.Location = new Point(300, 8);

            PRI_oPnlSymbol.Controls.Add(PRI_oLblSymbol);
            PRI_oPnlSymbol.Controls.Add(PRI_oTxtSymbol);
            PRI_oPnlSymbol.Controls.Add(PRI_oBnSearch);
            PRI_oPnlSymbol.Controls.Add(PRI_oLblAccount);
            PRI_oPnlSymbol.Dock = DockStyle.Top;
            PRI_oPnlSymbol.Height = 30;

            PRI_oPnlGrid.Dock = DockStyle.Fill;

            ClientSize = new Size(900, 300);
            Controls.Add(PRI_oPnlGrid);
            Controls.Add(PRI_oPnlSymbol);
            Controls.SetChildIndex(PRI_oPnlSymbol, 0);
            Controls.SetChildIndex(PRI_oPnlGrid, 0);
            Name = "StrategyBoard";
            Text = "Strategies";
            Load += FrmLoad;
            PRI_oPnlSymbol.ResumeLayout(false);
            PRI_oPnlSymbol.PerformLayout();
            ResumeLayout(false);
        }
    }
}
