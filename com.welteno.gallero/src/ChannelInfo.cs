using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Channel Info: each link of the connection (orders, RMS, market data, history, indicator)
    /// with its connect point and current state, refreshed once a second. One instance;
    /// PUB_bIsOn tells whether it is open.
    /// </summary>
    public class ChannelInfo : Phoenix
    {
        public static bool PUB_bIsOn;
        private static ChannelInfo PRI_oInstance;

        private System.ComponentModel.IContainer components;
        private ListView PRI_oLv;
        private Timer PRI_oTm;

        public static void ShowInfo()
        {
            try
            {
                if (PRI_oInstance == null || PRI_oInstance.IsDisposed)
                {
                    PRI_oInstance = new ChannelInfo();
                }
                PRI_oInstance.Show();
                PRI_oInstance.BringToFront();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static void CloseForm()
        {
            try
            {
                if (PRI_oInstance != null)
                {
                    PRI_oInstance.Close();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private ChannelInfo()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                RefreshLinks();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void RefreshLinks()
        {
            try
            {
                OmneConnDetails oConn = AppMain.PUB_oOmneConn;
                PRI_oLv.BeginUpdate();
                PRI_oLv.Items.Clear();
                if (!oConn.DenyOrder)
                {
                    AddLink("Order", ConfiguationSettings.ORD.CONNECTPOINTORDERS, oConn.INTStatus);
                    AddLink("RMS", ConfiguationSettings.ORD.CONNECTPOINTRMS, oConn.RMSStatus);
                }
                if (!oConn.DenyData)
                {
                    AddLink("Price", ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA, oConn.MarketStatus);
                    AddLink("History", ConfiguationSettings.MKT.CONNECTPOINTHISTORY, oConn.HISStatus);
                }
                if (!string.IsNullOrEmpty(ConfiguationSettings.MKT.CONNECTPOINTINDICATOR))
                {
                    AddLink("Indicator", ConfiguationSettings.MKT.CONNECTPOINTINDICATOR, oConn.INDStatus);
                }
                PRI_oLv.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddLink(string sName, string sConnectPoint, int iStatus)
        {
            string sState;
            switch (iStatus)
            {
                case (int)OSE_ConnectionState.STATE_CONNECTED: sState = "Connected"; break;
                case (int)OSE_ConnectionState.STATE_CLOSED: sState = "Closed"; break;
                case (int)OSE_ConnectionState.STATE_BROKEN: sState = "Broken"; break;
                default: sState = "Connecting (" + iStatus + ")"; break;
            }
            ListViewItem oItem = new ListViewItem(new string[] { sName, sConnectPoint, sState });
            if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                oItem.ForeColor = Color.Red;
            PRI_oLv.Items.Add(oItem);
        }

        private void FrmVisibleChanged(object oSender, EventArgs oArgs)
        {
            PUB_bIsOn = Visible;
            PRI_oTm.Enabled = Visible;
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                PUB_bIsOn = false;
                PRI_oTm.Enabled = false;
                if (PRI_oInstance == this)
                    PRI_oInstance = null;
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            PRI_oLv = new ListView();
            PRI_oTm = new Timer(components);
            SuspendLayout();

            PRI_oLv.Columns.Add("Channel", 90);
            PRI_oLv.Columns.Add("Connect Point", 220);
            PRI_oLv.Columns.Add("State", 120);
            PRI_oLv.Dock = DockStyle.Fill;
            PRI_oLv.FullRowSelect = true;
            PRI_oLv.View = View.Details;

            PRI_oTm.Interval = 1000;
            PRI_oTm.Tick += (oSender, oArgs) => RefreshLinks();

            ClientSize = new Size(440, 160);
            Controls.Add(PRI_oLv);
            Name = "ChannelInfo";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Channel Info";
            VisibleChanged += FrmVisibleChanged;
            ResumeLayout(false);
        }
    }
}
