using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// The chart's Sentiment Scanner: watches one indicator of one source (fields 10999 and 57703,
    /// as the chart's indicator watch) for every symbol and lists each symbol once with the latest
    /// sentiment values the updates carry (the chart's TRIND fields).
    /// </summary>
    public class NewsScanner : Form, WatchCb
    {
        private static readonly string[] PRI_aCaptions = { "News Sentiment", "Projected Volatility", "Projected Volume", "1 Day Sentiment", "7 Day Sentiment", "14 Day Sentiment", "30 Day Sentiment", "60 Day Sentiment", "90 Day Sentiment" };
        private static readonly int[] PRI_aFields = { 57700, 57702, 57701, 57707, 57708, 57709, 57710, 57711, 57712 };

        private string PRI_sSource;
        private string PRI_sIndicator;
        private ListView PRI_oLvSymbols;
        private WatchInfo PRI_oWatch;
        private Dictionary<string, ListViewItem> PRI_oRows = new Dictionary<string, ListViewItem>();

        public NewsScanner(string sSource, string sIndicator, string sAccKey, bool bAttached)
        {
            PRI_sSource = sSource;
            PRI_sIndicator = sIndicator;
            Text = "Sentiment Scanner - " + sSource;
            Width = 760;
            Height = 400;
            ShowInTaskbar = !bAttached;
            PRI_oLvSymbols = new ListView();
            PRI_oLvSymbols.Dock = DockStyle.Fill;
            PRI_oLvSymbols.View = View.Details;
            PRI_oLvSymbols.FullRowSelect = true;
            PRI_oLvSymbols.Columns.Add("Symbol", 90);
            foreach (string sCaption in PRI_aCaptions)
            {
                PRI_oLvSymbols.Columns.Add(sCaption, 72);
            }
            Controls.Add(PRI_oLvSymbols);
        }

        protected override void OnLoad(EventArgs oArgs)
        {
            base.OnLoad(oArgs);
            try
            {
                AppMain.PUB_oOmneConn.SubscribeToInd(new[] { 10100, 10999, 57703 }, new[] { null, PRI_sSource, PRI_sIndicator }, this, null, out PRI_oWatch);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs oArgs)
        {
            try
            {
                if (PRI_oWatch != null)
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToInd(PRI_oWatch);
                    PRI_oWatch = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            base.OnFormClosed(oArgs);
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                if (oMnm == null || !IsHandleCreated || IsDisposed)
                {
                    return;
                }
                BeginInvoke(new Action<OMNM>(ShowValues), oMnm.OMcopy());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ShowValues(OMNM oMnm)
        {
            try
            {
                string sSymbol = oMnm.OMgetDataString(10100, 0);
                if (string.IsNullOrEmpty(sSymbol))
                {
                    return;
                }
                ListViewItem oRow;
                if (!PRI_oRows.TryGetValue(sSymbol, out oRow))
                {
                    oRow = new ListViewItem(sSymbol);
                    for (int i = 0; i < PRI_aFields.Length; i++)
                    {
                        oRow.SubItems.Add(string.Empty);
                    }
                    PRI_oRows[sSymbol] = oRow;
                    PRI_oLvSymbols.Items.Add(oRow);
                }
                // A field missing from the update leaves its column as it was.
                for (int i = 0; i < PRI_aFields.Length; i++)
                {
                    if (oMnm.OMgetFieldCount(PRI_aFields[i]) > 0)
                    {
                        oRow.SubItems[i + 1].Text = oMnm.OMgetDataString(PRI_aFields[i], 0);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
