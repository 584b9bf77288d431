using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Market maker dashboard: one contract's live inside market for one account, with buttons that
    /// join the bid (buy limit at the bid), join the ask (sell limit at the ask) or do both, and
    /// one that pulls the account's orders in the contract.
    /// </summary>
    [Serializable]
    public class MarketMaker : SavableForm, ISavable, INotification, RqCb
    {
        private System.ComponentModel.IContainer components;
        private Panel PRI_oPnlMain;
        private Label PRI_oLblSymbol;
        private TextBox PRI_oTxtSymbol;
        private Label PRI_oLblAccount;
        private ComboBox PRI_oCbAccount;
        private Label PRI_oLblQty;
        private NumericUpDown PRI_oNmQty;
        private Label PRI_oLblBid;
        private Label PRI_oLblAsk;
        private Label PRI_oLblLast;
        private Button PRI_oBnBid;
        private Button PRI_oBnAsk;
        private Button PRI_oBnBoth;
        private Button PRI_oBnPull;

        private string PRI_sSymbol;
        private string PRI_sExchange;
        private string PRI_sToken;
        private string PRI_sAccKey;
        /// <summary>
        /// Account keys in the order of the account list.
        /// </summary>
        private System.Collections.Generic.List<string> PRI_oAccKeys = new System.Collections.Generic.List<string>();

        public MarketMaker()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                SetDefaultParent();
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public MarketMaker(string sSymbol, string sExchange, string sAccKey, bool bAttached)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                SetDefaultParent();
                PRI_sAccKey = sAccKey;
                if (!string.IsNullOrEmpty(sSymbol) && !string.IsNullOrEmpty(sExchange))
                    PRI_sToken = AppMain.generateToken(sExchange, sSymbol);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public MarketMaker(SvWindowData oSvData)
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

        public MarketMaker(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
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

        public override string GetWindowName()
        {
            return "Market Maker";
        }

        #region Saving
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                SvCommonWindowData oCommonData = oSvData[SvWindowDataPos.ExtendedData] as SvCommonWindowData;
                if (oCommonData != null)
                {
                    PRI_sToken = oCommonData[SvCommonWindowPos.Symbol] as string;
                    PRI_sAccKey = oCommonData[SvCommonWindowPos.WindowData] as string;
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
                oCommonData[SvCommonWindowPos.Symbol] = PRI_sToken;
                oCommonData[SvCommonWindowPos.WindowData] = PRI_sAccKey;
                return oCommonData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        #endregion

        #region Contract and account
        private void PopulateAccounts()
        {
            try
            {
                PRI_oCbAccount.Items.Clear();
                PRI_oAccKeys.Clear();
                string[] sKeys = AppMain.PUB_oAccountStore.GetKeys();
                if (sKeys == null)
                    return;
                foreach (string sKey in sKeys)
                {
                    PRI_oAccKeys.Add(sKey);
                    PRI_oCbAccount.Items.Add(AppMain.GetFormattedAccountId(sKey));
                }
                PRI_oCbAccount.SelectedIndex = PRI_oAccKeys.IndexOf(PRI_sAccKey);
                if (PRI_oCbAccount.SelectedIndex < 0 && PRI_oCbAccount.Items.Count > 0)
                    PRI_oCbAccount.SelectedIndex = 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetContract(string sToken)
        {
            try
            {
                string[] sParts = AppMain.getTextFromToken(sToken);
                if (sParts == null || sParts.Length < 2)
                    return;

                UnSubscribe();

                PRI_sToken = sToken;
                PRI_sExchange = sParts[0];
                PRI_sSymbol = sParts[1];
                PRI_oTxtSymbol.Text = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;

                MarketRecord oRec;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                {
                    oRec = new MarketRecord();
                    oRec.Set(MarketDataPositions.EXCHANGE, PRI_sExchange);
                    oRec.Set(MarketDataPositions.SYMBOL, PRI_sSymbol);
                    oRec.Set(MarketDataPositions.TOKEN, sToken);
                    AppMain.PUB_oMarketStore.AddSilent(sToken, oRec);
                }
                MainFrame.ChangeSubCount(PRI_sSymbol, PRI_sExchange, oRec, WatchNature.Subscribe);
                ShowMarket(oRec);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UnSubscribe()
        {
            if (PRI_sSymbol == null)
                return;
            MarketRecord oRec;
            AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oRec);
            MainFrame.ChangeSubCount(PRI_sSymbol, PRI_sExchange, oRec, WatchNature.UnSubscribe);
            PRI_sSymbol = null;
            PRI_sExchange = null;
        }

        private void ShowMarket(MarketRecord oRec)
        {
            PRI_oLblBid.Text = "Bid: " + oRec.Get(MarketDataPositions.BID_SIZE) + " @ " + oRec.Get(MarketDataPositions.BID_PRICE);
            PRI_oLblAsk.Text = "Ask: " + oRec.Get(MarketDataPositions.ASK_PRICE) + " x " + oRec.Get(MarketDataPositions.ASK_SIZE);
            PRI_oLblLast.Text = "Last: " + oRec.Get(MarketDataPositions.LAST_TRADE_PRICE);
        }

        public override void ProcessSymbolDotExchange(string sSymDotExchange)
        {
            try
            {
                int iSep = sSymDotExchange.LastIndexOf(AppMain.PUB_oGlobalOptions.SymbolSeparator);
                if (iSep <= 0 || iSep == sSymDotExchange.Length - 1)
                    return;
                SetContract(AppMain.generateToken(sSymDotExchange.Substring(iSep + 1), sSymDotExchange.Substring(0, iSep)));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Orders
        /// <summary>
        /// Sends a day limit order at the current bid (buy) or ask (sell).
        /// </summary>
        private void Quote(bool bBuy)
        {
            try
            {
                MarketRecord oMarket;
                if (PRI_sToken == null || !AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket))
                {
                    AppMain.pMessage("Please choose a symbol first");
                    return;
                }
                string sPrice = oMarket.Get(bBuy ? MarketDataPositions.BID_PRICE : MarketDataPositions.ASK_PRICE);
                if (string.IsNullOrEmpty(sPrice))
                {
                    AppMain.pMessage("There is no " + (bBuy ? "bid" : "ask") + " to join");
                    return;
                }

                AccountRecord oAccount;
                if (PRI_sAccKey == null || !AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccount))
                {
                    AppMain.pMessage("No details exist for the selected account");
                    return;
                }

                ExchangeRecord oExch;
                if (!AppMain.PUB_oExchangeStore.Contains(PRI_sExchange, out oExch))
                {
                    AppMain.pMessage("Exchange parameters missing");
                    return;
                }

                string sQty = PRI_oNmQty.Value.ToString();
                string sUniqueID = MainFrame.GetUniqueID();
                OrderRecord oOrder = new OrderRecord();
                oOrder.Set(35, oExch.Get(ExchangeDataPos.ORDER_ROUTE));
                oOrder.Set(28, "DAY");
                oOrder.Set(24, "0");
                oOrder.Set(32, oMarket.Get(27));
                oOrder.Set(25, sQty);
                oOrder.Set(68, sUniqueID);
                oOrder.Set(97, sUniqueID);
                oOrder.Set(2, oAccount.Get(24));
                oOrder.Set(1, oAccount.Get(2));
                oOrder.Set(12, oAccount.Get(6));
                oOrder.Set(69, PRI_sAccKey);
                oOrder.Set(148, GetWindowName());
                oOrder.Set(7, PRI_sExchange);
                oOrder.Set(42, PRI_sExchange);
                oOrder.Set(63, oMarket.RealSymbol);
                oOrder.Set(40, PRI_sToken);
                oOrder.Set(19, bBuy ? "B" : "S");
                oOrder.Set(30, "L");
                oOrder.Set(23, sPrice);
                oOrder.Set(20, sQty);
                oOrder.Set(29, string.Empty);
                oOrder.Set(45, AppMain.PUB_oLoginDetails.sUser);
                oOrder.Set(9, AppMain.PUB_oLoginDetails.sFCMID);
                oOrder.Set(56, sQty);
                oOrder.Set(27, "waiting for infrastructure acknowledgement");
                AppMain.PUB_oOrderStore.Add(sUniqueID, oOrder);

                OMRequest oRequest;
                if (AppMain.PUB_oOmneConn.placeOrder(oOrder, true, null, true, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB, null, out oRequest, false, null) == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", ConfirmOrder.GetStatusText(oOrder), false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Pull()
        {
            try
            {
                AccountRecord oAccount;
                if (PRI_sSymbol == null || PRI_sAccKey == null || !AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccount))
                    return;

                if (AppMain.PUB_oOmneConn.pullOrders(oAccount.Get(24), PRI_sExchange, PRI_sSymbol, null,
                    AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, oAccount.Get(6),
                    GetWindowName(), null, this, "Pull") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + oAccount.Get(24), null, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iStatus == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sMsg, MessageBoxIcon.Error);
                }
                else if (iStatus == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                }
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
                if ((oMsg.iMessage != NotifyMsg.MRKT_INFO && oMsg.iMessage != NotifyMsg.MRKT_IMG) || oMsg.sKey != PRI_sToken)
                    return;
                MarketRecord oRec = oMsg.oRec as MarketRecord;
                if (oRec == null)
                    return;
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<MarketRecord>(ShowMarket), oRec);
                    return;
                }
                ShowMarket(oRec);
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
                CommonInit();
                PopulateAccounts();
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                if (PRI_sToken != null)
                    SetContract(PRI_sToken);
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
                UnSubscribe();
                base.UnSubscribeOnClose();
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

        private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    AddContract oAdd = new AddContract();
                    oAdd.Owner = this;
                    oAdd.OnSelectSymbol = SetContract;
                    oAdd.Show();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbAccountSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            int iIndex = PRI_oCbAccount.SelectedIndex;
            PRI_sAccKey = iIndex < 0 ? null : PRI_oAccKeys[iIndex];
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
            PRI_oPnlMain = new Panel();
            PRI_oLblSymbol = new Label();
            PRI_oTxtSymbol = new TextBox();
            PRI_oLblAccount = new Label();
            PRI_oCbAccount = new ComboBox();
            PRI_oLblQty = new Label();
            PRI_oNmQty = new NumericUpDown();
            PRI_oLblBid = new Label();
            PRI_oLblAsk = new Label();
            PRI_oLblLast = new Label();
            PRI_oBnBid = new Button();
            PRI_oBnAsk = new Button();
            PRI_oBnBoth = new Button();
            PRI_oBnPull = new Button();
            PRI_oPnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PRI_oNmQty).BeginInit();
            SuspendLayout();

            PRI_oLblSymbol.AutoSize = true;
            PRI_oLblSymbol.Location = new Point(8, 11);
            PRI_oLblSymbol.Text = "Symbol:";
            PRI_oTxtSymbol.Location = new Point(70, 8);
            PRI_oTxtSymbol.Size = new Size(150, 20);
            PRI_oTxtSymbol.KeyDown += TxtSymbolKeyDown;
            PRI_oTxtSymbol.MouseDown += TxtSymbolMouseDown;

            PRI_oLblAccount.AutoSize = true;
            PRI_oLblAccount.Location = new Point(8, 39);
            PRI_oLblAccount.Text = "Account:";
            PRI_oCbAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            PRI_oCbAccount.Location = new Point(70, 36);
            PRI_oCbAccount.Size = new Size(150, 21);
            PRI_oCbAccount.SelectedIndexChanged += CbAccountSelectedIndexChanged;

            PRI_oLblQty.AutoSize = true;
            PRI_oLblQty.Location = new Point(8, 67);
            PRI_oLblQty.Text = "Quantity:";
            PRI_oNmQty.Location = new Point(70, 64);
            PRI_oNmQty.Maximum = 1000000;
            PRI_oNmQty.Minimum = 1;
            PRI_oNmQty.Size = new Size(80, 20);
            PRI_oNmQty.Value = 1;

            PRI_oLblBid.AutoSize = true;
            PRI_oLblBid.ForeColor = Color.Blue;
            PRI_oLblBid.Location = new Point(240, 11);
            PRI_oLblAsk.AutoSize = true;
            PRI_oLblAsk.ForeColor = Color.Red;
            PRI_oLblAsk.Location = new Point(240, 39);
            PRI_oLblLast.AutoSize = true;
            PRI_oLblLast.Location = new Point(240, 67);

            PRI_oBnBid.Location = new Point(8, 96);
            PRI_oBnBid.Size = new Size(90, 23);
            PRI_oBnBid.Text = "Join Bid";
            PRI_oBnBid.Click += (oSender, oArgs) => Quote(true);
            PRI_oBnAsk.Location = new Point(104, 96);
            PRI_oBnAsk.Size = new Size(90, 23);
            PRI_oBnAsk.Text = "Join Ask";
            PRI_oBnAsk.Click += (oSender, oArgs) => Quote(false);
            PRI_oBnBoth.Location = new Point(200, 96);
            PRI_oBnBoth.Size = new Size(90, 23);
            PRI_oBnBoth.Text = "Quote Both";
            PRI_oBnBoth.Click += (oSender, oArgs) => { Quote(true); Quote(false); };
            PRI_oBnPull.Location = new Point(296, 96);
            PRI_oBnPull.Size = new Size(90, 23);
            PRI_oBnPull.Text = "Pull Orders";
            PRI_oBnPull.Click += (oSender, oArgs) => Pull();

            PRI_oPnlMain.Controls.Add(PRI_oLblSymbol);
            PRI_oPnlMain.Controls.Add(PRI_oTxtSymbol);
            PRI_oPnlMain.Controls.Add(PRI_oLblAccount);
            PRI_oPnlMain.Controls.Add(PRI_oCbAccount);
            PRI_oPnlMain.Controls.Add(PRI_oLblQty);
            PRI_oPnlMain.Controls.Add(PRI_oNmQty);
            PRI_oPnlMain.Controls.Add(PRI_oLblBid);
            PRI_oPnlMain.Controls.Add(PRI_oLblAsk);
            PRI_oPnlMain.Controls.Add(PRI_oLblLast);
            PRI_oPnlMain.Controls.Add(PRI_oBnBid);
            PRI_oPnlMain.Controls.Add(PRI_oBnAsk);
            PRI_oPnlMain.Controls.Add(PRI_oBnBoth);
            PRI_oPnlMain.Controls.Add(PRI_oBnPull);
            PRI_oPnlMain.Dock = DockStyle.Fill;

            ClientSize = new Size(400, 180);
            Controls.Add(PRI_oPnlMain);
            Controls.SetChildIndex(PRI_oPnlMain, 0);
            Name = "MarketMaker";
            Text = "Market Maker";
            Load += FrmLoad;
            PRI_oPnlMain.ResumeLayout(false);
            PRI_oPnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PRI_oNmQty).EndInit();
            ResumeLayout(false);
        }
    }
}
