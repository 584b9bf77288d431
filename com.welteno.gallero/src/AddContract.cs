using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Symbol search: looks contracts up by symbol or description on one exchange or on all, and
    /// hands the chosen contract's token to OnSelectSymbol (or copies it to the clipboard when
    /// CopyOnly is set).
    /// </summary>
    public class AddContract : Phoenix, RqCb
    {
        public delegate void SelectSymbol(string sToken);

        /// <summary>
        /// Called with the token (AppMain.generateToken(exchange, symbol)) of the chosen contract.
        /// </summary>
        public SelectSymbol OnSelectSymbol;

        private const string ALL_EXCHANGES = "All Exchanges";

        private bool PRI_bCopyOnly;
        private bool PRI_bKeepOpen;
        private bool PRI_bCloseAllSubscribed;
        private List<OMRequest> PRI_oRqs = new List<OMRequest>();
        private ComboBox PRI_oCmbExchange;
        private TextBox PRI_oTxtSearch;
        private Button PRI_oBnSearch;
        private ListView PRI_oLvResults;
        private Button PRI_oBnAdd;
        private Button PRI_oBnClose;
        private Label PRI_oLblStatus;

        public AddContract()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                PopulateExchanges();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// When set, the chosen token is copied to the clipboard instead of being handed over.
        /// </summary>
        public bool CopyOnly
        {
            get { return PRI_bCopyOnly; }
            set
            {
                PRI_bCopyOnly = value;
                PRI_oBnAdd.Text = value ? "&Copy" : "&Add";
            }
        }

        /// <summary>
        /// Closes this window with the others when the main window closes all windows.
        /// </summary>
        public void SetCloseAllClick()
        {
            try
            {
                if (!PRI_bCloseAllSubscribed)
                {
                    MainFrame.OnCloseAll += new MethodInvoker(Close);
                    PRI_bCloseAllSubscribed = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A synthetic is built from several legs, so the window stays open after each one is
        /// added. bUnderWraps: the caller keeps the window hidden.
        /// </summary>
        public void SetForSynthetic(bool bUnderWraps)
        {
            try
            {
                PRI_bKeepOpen = true;
                ShowInTaskbar = !bUnderWraps;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateExchanges()
        {
            try
            {
                PRI_oCmbExchange.Items.Add(ALL_EXCHANGES);
                if (AppMain.PUB_oExchangeStore != null)
                {
                    string[] sKeys = AppMain.PUB_oExchangeStore.GetKeys();
                    if (sKeys != null)
                    {
                        Array.Sort(sKeys);
                        PRI_oCmbExchange.Items.AddRange(sKeys);
                    }
                }
                PRI_oCmbExchange.SelectedIndex = 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Search()
        {
            try
            {
                string sText = PRI_oTxtSearch.Text.Trim();
                if (sText.Length == 0)
                    return;

                CancelRequests();
                PRI_oLvResults.Items.Clear();

                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = ClientRequests.MRV_SEARCH_SYM_BY_DESC;
                AddParam(oRi, 3, sText);
                string sExchange = PRI_oCmbExchange.SelectedItem as string;
                if (sExchange != null && sExchange != ALL_EXCHANGES)
                    AddParam(oRi, MnmIds.MNM_EXCHANGE, sExchange);

                OMRequest oRequest;
                if (AppMain.PUB_oOmneConn.putBRDRequest(oRi, this, null, out oRequest) == 1)
                {
                    lock (PRI_oRqs)
                    {
                        PRI_oRqs.Add(oRequest);
                    }
                    PRI_oLblStatus.Text = "Searching...";
                }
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

        private void CancelRequests()
        {
            lock (PRI_oRqs)
            {
                foreach (OMRequest oRequest in PRI_oRqs)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oRequest);
                }
                PRI_oRqs.Clear();
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);

                if (iStatus == 1 && oMnm.OMgetFieldCount(MnmIds.MNM_SYMBOL) > 0)
                {
                    // One contract per message; the request stays open for more. The contract is
                    // kept in the market store, where the windows look the chosen token up.
                    string sSymbol = oMnm.OMgetDataString(MnmIds.MNM_SYMBOL, 0);
                    string sExchange = oMnm.OMgetDataString(MnmIds.MNM_EXCHANGE, 0);
                    string sToken = AppMain.generateToken(sExchange, sSymbol);
                    MarketRecord oRec;
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                        oRec = new MarketRecord();
                    MarketDataStore.UpdateMarketRecord(ref oRec, ref sToken, oMnm);
                    AppMain.PUB_oMarketStore.AddSilent(sToken, oRec);

                    BeginInvoke(new Action<string, string, string, string>(AddResult),
                        sSymbol, sExchange, oRec.Get(MarketDataPositions.SYMBOL_NAME), sToken);
                    return;
                }

                AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                lock (PRI_oRqs)
                {
                    PRI_oRqs.Remove(oOMReq);
                }
                BeginInvoke(new Action<string>(OnFinished), iStatus == 0 ? sMsg : null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddResult(string sSymbol, string sExchange, string sDesc, string sToken)
        {
            try
            {
                ListViewItem oItem = new ListViewItem(new string[] { sSymbol, sExchange, sDesc });
                oItem.Tag = sToken;
                PRI_oLvResults.Items.Add(oItem);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnFinished(string sError)
        {
            try
            {
                PRI_oLblStatus.Text = PRI_oLvResults.Items.Count + " contract(s) found.";
                if (sError != null)
                    AppMain.pMessage(sError, MessageBoxIcon.Error);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddSelected()
        {
            try
            {
                if (PRI_oLvResults.SelectedItems.Count == 0)
                    return;

                string sToken = (string)PRI_oLvResults.SelectedItems[0].Tag;

                if (PRI_bCopyOnly)
                {
                    Clipboard.SetText(PRI_oLvResults.SelectedItems[0].Text);
                    return;
                }

                if (OnSelectSymbol != null)
                    OnSelectSymbol(sToken);

                if (!PRI_bKeepOpen)
                    Close();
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
                CancelRequests();
                if (PRI_bCloseAllSubscribed)
                {
                    MainFrame.OnCloseAll -= new MethodInvoker(Close);
                    PRI_bCloseAllSubscribed = false;
                }
                OnSelectSymbol = null;
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            PRI_oCmbExchange = new ComboBox();
            PRI_oTxtSearch = new TextBox();
            PRI_oBnSearch = new Button();
            PRI_oLvResults = new ListView();
            PRI_oBnAdd = new Button();
            PRI_oBnClose = new Button();
            PRI_oLblStatus = new Label();
            SuspendLayout();

            PRI_oCmbExchange.DropDownStyle = ComboBoxStyle.DropDownList;
            PRI_oCmbExchange.Location = new Point(8, 10);
            PRI_oCmbExchange.Size = new Size(120, 21);

            PRI_oTxtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oTxtSearch.Location = new Point(134, 10);
            PRI_oTxtSearch.Size = new Size(226, 20);
            PRI_oTxtSearch.KeyDown += (oSender, oArgs) => { if (oArgs.KeyCode == Keys.Enter) { oArgs.SuppressKeyPress = true; Search(); } };

            PRI_oBnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PRI_oBnSearch.Location = new Point(366, 9);
            PRI_oBnSearch.Size = new Size(75, 23);
            PRI_oBnSearch.Text = "&Search";
            PRI_oBnSearch.Click += (oSender, oArgs) => Search();

            PRI_oLvResults.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            PRI_oLvResults.Columns.Add("Symbol", 110);
            PRI_oLvResults.Columns.Add("Exchange", 80);
            PRI_oLvResults.Columns.Add("Description", 230);
            PRI_oLvResults.FullRowSelect = true;
            PRI_oLvResults.HideSelection = false;
            PRI_oLvResults.Location = new Point(8, 38);
            PRI_oLvResults.MultiSelect = false;
            PRI_oLvResults.Size = new Size(433, 230);
            PRI_oLvResults.View = View.Details;
            PRI_oLvResults.ItemActivate += (oSender, oArgs) => AddSelected();

            PRI_oLblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PRI_oLblStatus.AutoSize = true;
            PRI_oLblStatus.Location = new Point(8, 281);

            PRI_oBnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnAdd.Location = new Point(285, 276);
            PRI_oBnAdd.Size = new Size(75, 23);
            PRI_oBnAdd.Text = "&Add";
            PRI_oBnAdd.Click += (oSender, oArgs) => AddSelected();

            PRI_oBnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnClose.DialogResult = DialogResult.Cancel;
            PRI_oBnClose.Location = new Point(366, 276);
            PRI_oBnClose.Size = new Size(75, 23);
            PRI_oBnClose.Text = "Close";
            PRI_oBnClose.Click += (oSender, oArgs) => Close();

            CancelButton = PRI_oBnClose;
            ClientSize = new Size(449, 307);
            Controls.Add(PRI_oCmbExchange);
            Controls.Add(PRI_oTxtSearch);
            Controls.Add(PRI_oBnSearch);
            Controls.Add(PRI_oLvResults);
            Controls.Add(PRI_oLblStatus);
            Controls.Add(PRI_oBnAdd);
            Controls.Add(PRI_oBnClose);
            MinimumSize = new Size(360, 220);
            Name = "AddContract";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Search Symbol";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
