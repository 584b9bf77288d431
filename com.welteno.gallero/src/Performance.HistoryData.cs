/*
 * Turns incoming trade messages into performance totals and shows them in a grid with account,
 * position and fill levels. HandleData copies each message's fields into a TradeRecord and queues
 * it in PRI_oTrades. HandleDataEnd later drains that queue, adding each trade into a per-symbol
 * SymPRF, a per-account AccPRF and the overall PRI_oSummPRF. It then refreshes either every
 * account row or one account's rows. HandleTrade does the same adding for a single trade straight
 * away. MnuGetMoreClick asks for the next page of one account from its stored iStart offset, and
 * ShowMsg shows a busy label and disables the fetch controls until it is called again with null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.DockingWindows;
using Microsoft.VisualBasic;

namespace com.welteno.gallero
{
    public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region member functions

        #region accounts

        /// <summary>
        /// Uses BeginInvoke, so the calling thread does not wait for the UI update. A sUsrMsg of
        /// "batch" refreshes every account row; any other value refreshes only the row for
        /// sAccKeyEnd and its expanded detail. sStartIndex is not read here.
        /// </summary>
        void HandleDataEnd(string sAccKeyEnd, string sUsrMsg, string sStartIndex)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string, string, string>(HandleDataEnd), new object[] { sAccKeyEnd, sUsrMsg, sStartIndex });
                    return;
                }

                ShowMsg("Loading data...");
                // Lets the "Loading data..." label paint before the loop runs.
                Application.DoEvents();
                // Returning here leaves the queued trades in PRI_oTrades, so a later call still
                // adds them.
                if (!PRI_oGrid.IsHandleCreated) return;

                TradeRecord oTrade = null;
                string sAccKey = null;
                string sToken = null;

                AccPRF oAccPRF;
                SymPRF oSymPRF;
                DataRow oAccRow;
                DataRow oPosRow;

                for (int i = 0; i < PRI_oTrades.Count; i++)
                {
                    oTrade = PRI_oTrades[i];
                    // Index 23 holds the account key and index 22 the symbol token, both written
                    // by HandleData. They are the dictionary keys for every level.
                    sAccKey = oTrade.Get(23);
                    sToken = oTrade.Get(22);

                    if (!PRI_oAccsPRF.TryGetValue(sAccKey, out oAccPRF))
                    {
                        oAccPRF = new AccPRF(sAccKey);
                        PRI_oAccsPRF.Add(sAccKey, oAccPRF);
                    }

                    // Each account counts the trades it receives. The counter lives on the AccPRF,
                    // so it carries over from one call to the next.
                    oAccPRF.iCameCount++;
                    // Paging: once the count passes PRI_iMAX_REC, that trade is not added to any
                    // total. Instead bShowMore is set, iStart moves on a page, and the counter
                    // restarts. With PRI_iMAX_REC = 100 and 101 trades for one account, trades 1
                    // to 100 are added, and trade 101 moves iStart from 0 to 100.
                    if (oAccPRF.iCameCount > PRI_iMAX_REC)
                    {
                        oAccPRF.bShowMore = true;
                        oAccPRF.iStart += PRI_iMAX_REC;
                        oAccPRF.iCameCount = 0;
                    }
                    else
                    {
                        oAccPRF.bShowMore = false;
                        if (!oAccPRF.oSymbols.TryGetValue(sToken, out oSymPRF))
                        {
                            // Fields 19 and 20 of the first trade seen for this token become the
                            // position's symbol and exchange.
                            oSymPRF = new SymPRF(sAccKey, sToken, oTrade.Get(19), oTrade.Get(20));
                            oAccPRF.oSymbols.Add(sToken, oSymPRF);
                        }

                        oSymPRF.oFills.Add(oTrade);
                        // The same trade is added at symbol, account and grand-total level, so the
                        // three levels stay consistent.
                        CalculatePRF(oTrade, oSymPRF.oPRF);
                        CalculatePRF(oTrade, oAccPRF.oPRF);
                        CalculatePRF(oTrade, PRI_oSummPRF);
                    }
                }

                if (PRI_oTrades.Count != 0)
                {
                    SetPRF(PRI_oSummPRF, PRI_oRowSummary);
                }

                if (PRI_oRowSummary != null)
                {
                    // The first cell of the summary row is relabelled each time, whether or not
                    // any trades came in.
                    PRI_oRowSummary.Cells[0].Value = (object)"Total for all accounts";
                }

                // Emptying the queue stops the next HandleDataEnd call from adding these trades a
                // second time.
                PRI_oTrades.Clear();

                if (sUsrMsg == "batch")
                {
                    foreach (DataRow oRow in PRI_oGrid.DataRows)
                    {
                        // Each account row's Tag holds its account key. Rows whose key has no
                        // AccPRF are left unchanged.
                        sAccKey = oRow.Tag as string;
                        if (!PRI_oAccsPRF.TryGetValue(sAccKey, out oAccPRF)) continue;
                        SetPRF(oAccPRF.oPRF, oRow);
                    }

                    foreach (DataRow oRow in PRI_oGrid.DataRows)
                    {
                        if (oRow.DetailGrids[0].DataRows.Count == 0) break;
                    }

                    ApplyExpanded();

                    if (PRI_oGrid.CurrentRow != null)
                    {
                        // The Get More link's visibility follows the paging flag of whichever
                        // account row is currently selected.
                        string sCurAccKey = GetAccKey(true);
                        sAccKey = sCurAccKey;
                        if (sCurAccKey != null && PRI_oAccsPRF.TryGetValue(sAccKey, out oAccPRF))
                        {
                            PRI_oLblGetMore.Visible = oAccPRF.bShowMore;
                        }
                    }

                    ShowMsg(null);
                    return;
                }

                // Single-account path: nothing is refreshed if no trades have ever been added for
                // sAccKeyEnd.
                if (!PRI_oAccsPRF.TryGetValue(sAccKeyEnd, out oAccPRF)) return;
                
                // PRI_oTagList maps account keys to their grid rows.
                if (!PRI_oTagList.TryGetValue(sAccKeyEnd, out oAccRow))
                {
                    ShowMsg(null);
                    return;
                }
                SetPRF(oAccPRF.oPRF, oAccRow);

                if (PRI_oGrid.CurrentRow != null && oAccPRF.sAccKey == GetAccKey(true))
                {
                    PRI_oLblGetMore.Visible = oAccPRF.bShowMore;
                }

                // A collapsed account row needs no position or fill refresh, so the method stops
                // after updating the account totals.
                if (oAccRow.DetailGrids[0].Collapsed)
                {
                    ShowMsg(null);
                    return;
                }

                foreach (SymPRF oSym in oAccPRF.oSymbols.Values)
                {
                    // PRI_oTagListPos is keyed by sPosKey. A missing position row is created by
                    // doPopulatePos instead of being updated.
                    if (!PRI_oTagListPos.TryGetValue(oSym.sPosKey, out oPosRow))
                    {
                        doPopulatePos(oAccRow, oSym, null);
                        continue;
                    }

                    SetPRF(oSym.oPRF, oPosRow);
                    if (oPosRow.DetailGrids[0].Collapsed) continue;

                    doPopulateFill(oPosRow);
                }

                ShowMsg(null);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds one trade at once, without queueing and without the paging counter. Trades rejected
        /// by CanShowCurrent are ignored. It then refreshes the summary row, the account row, and
        /// the trade's position row when that row is visible.
        /// </summary>
        void HandleTrade(TradeRecord oTrade)
        {
            try
            {
                if (oTrade == null) return;
                if (!CanShowCurrent(oTrade)) return;

                string sAccKey = oTrade.Get(23), sToken = oTrade.Get(22);

                AccPRF oAccPRF;
                if (!PRI_oAccsPRF.TryGetValue(sAccKey, out oAccPRF))
                {
                    oAccPRF = new AccPRF(sAccKey);
                    PRI_oAccsPRF.Add(sAccKey, oAccPRF);
                }

                SymPRF oSymPRF;
                if (!oAccPRF.oSymbols.TryGetValue(sToken, out oSymPRF))
                {
                    oSymPRF = new SymPRF(sAccKey, sToken, oTrade.Get(19), oTrade.Get(20));
                    oAccPRF.oSymbols.Add(sToken, oSymPRF);
                }

                oSymPRF.oFills.Add(oTrade);
                CalculatePRF(oTrade, oSymPRF.oPRF);
                CalculatePRF(oTrade, oAccPRF.oPRF);
                CalculatePRF(oTrade, PRI_oSummPRF); 

                if (PRI_oRowSummary != null)
                {
                    SetPRF(PRI_oSummPRF, PRI_oRowSummary);
                }

                // Always finds the entry, because it was added above if it was missing.
                if (PRI_oAccsPRF.TryGetValue(sAccKey, out oAccPRF))
                {
                    DataRow oAccRow;
                    if (!PRI_oTagList.TryGetValue(sAccKey, out oAccRow)) return;

                    SetPRF(oAccPRF.oPRF, oAccRow);
                    if (oAccRow.DetailGrids[0].Collapsed) return;

                    DataRow oPosRow;
                    SymPRF oSymPRF1;
                    // Looks up the same token read earlier, which gives back the SymPRF that just
                    // received the trade.
                    if (!oAccPRF.oSymbols.TryGetValue(oTrade.Get(22), out oSymPRF1)) return;

                    if (!PRI_oTagListPos.TryGetValue(oSymPRF1.sPosKey, out oPosRow))
                    {
                        doPopulatePos(oAccRow, oSymPRF1, null);
                        return;
                    }

                    SetPRF(oSymPRF1.oPRF, oPosRow);
                    if (oPosRow.DetailGrids[0].Collapsed) return;

                    doPopulateFill(oPosRow);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Uses Invoke rather than BeginInvoke, so the caller waits until the trade has been queued
        /// on the UI thread. HandleDataEnd reads the queue on that same thread.
        /// </summary>
        void HandleData(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<OMNM>(HandleData), new object[] { oMnm });
                    return;
                }

                TradeRecord oTrade;
                string sSymbol, sJustAccKey;
                sJustAccKey = sSymbol = string.Empty;
                string sAssetName = string.Empty;
                string sProductCode = string.Empty;
                string sExDestination = string.Empty;
                string sContractKey = string.Empty;

                int iFieldCount;
                int[,] aryFieldMap = TradeRecord.PUB_iFieldMapBRD;

                sJustAccKey = AppMain.GenerateAccKey(oMnm);

                // A message missing any of these three fields is dropped, and no trade is queued
                // for it.
                if (oMnm.OMgetFieldCount(10101) > 0
                  && oMnm.OMgetFieldCount(10100) > 0
                  && oMnm.OMgetFieldCount(57405) > 0)
                {
                    // Symbol
                    sAssetName = oMnm.OMgetDataString(10101, 0);
                    sProductCode = oMnm.OMgetDataString(10100, 0);
                    sSymbol = AppMain.generateToken(sAssetName, sProductCode);
                    // Exchange
                    sExDestination = oMnm.OMgetDataString(57405, 0);
                }
                else
                {
                    return;
                }

                sContractKey = sJustAccKey + sSymbol;

                oTrade = new TradeRecord();

                // Each row i of the field map pairs a TradeRecord index [i,0] with a message field
                // id [i,1]. Only fields present in the message are copied, using their first
                // occurrence.
                iFieldCount = aryFieldMap.GetLength(0);
                for (int i = 0; i < iFieldCount; i++)
                {
                    if (oMnm.OMgetFieldCount(aryFieldMap[i, 1]) > 0)
                    {
                        oTrade.Set(aryFieldMap[i, 0], oMnm.OMgetDataString(aryFieldMap[i, 1], 0));
                    }
                }

                // Indices 25 and 26 receive date-times converted from the raw values at indices 14
                // and 16.
                oTrade.Set(25, AppMain.GetDateTimeFromBOE(oTrade.Get(14)));
                oTrade.Set(26, AppMain.GetDateTimeFromBOE(oTrade.Get(16)));
                // Indices 22 and 23 are overwritten with the computed token and account key, which
                // the aggregation uses as keys.
                oTrade.Set(22, sSymbol);
                oTrade.Set(23, sJustAccKey);

                PRI_oTrades.Add(oTrade);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Holds one account's totals, its positions keyed by token, and its paging state. iStart
        /// is the offset the Get More link sends, and iCameCount counts trades since the last page
        /// boundary.
        /// </summary>
        public class AccPRF
        {
            public AccPRF(string sAccKey)
            {
                this.sAccKey = sAccKey;
            }

            public string sAccKey;
            public bool bShowMore;
            public int iStart;
            public int iCameCount;
            public PRF oPRF = new PRF();
            public Dictionary<string, SymPRF> oSymbols = new Dictionary<string, SymPRF>();
        }

        /// <summary>
        /// Holds one position's totals and fills. sPosKey joins account key and token, so "A1" and
        /// "XYZ" give "A1XYZ", the key used in PRI_oTagListPos.
        /// </summary>
        public class SymPRF
        {
            public SymPRF(string sAccKey, string sToken, string sSymbol, string sExchange)
            {
                this.sAccKey = sAccKey;
                this.sToken = sToken;
                this.sSymbol = sSymbol;
                this.sExchange = sExchange;
                this.sPosKey = sAccKey + sToken;
            }

            public string sAccKey;
            public string sToken;
            public string sPosKey;
            public string sSymbol;
            public string sExchange;
            public PRF oPRF = new PRF();
            /// <summary>
            /// Collects every trade added to this position. Trades past the page limit are not
            /// included.
            /// </summary>
            public List<TradeRecord> oFills = new List<TradeRecord>();
        }
        #endregion

        #region get more for Account


        /// <summary>
        /// Requests the next page for the selected account, starting at its iStart. From and to
        /// dates are sent as yyyyMMdd only when their flags are set; otherwise null is sent. If
        /// PRI_iRqCount is still 0 after the request, the busy message is cleared here.
        /// </summary>
        void MnuGetMoreClick(object oSender, System.Windows.Forms.LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                AccPRF oAccPRF;
                string sFrom = null;
                string sTo = null;

                if (PRI_oGrid.CurrentRow != null && (oAccPRF = GetAccPRF(PRI_oGrid.CurrentRow.Tag)) != null)
                {
                    ShowMsg("Fetching data...");

                    if (PRI_bFrom)
                    {
                        sFrom = PRI_oFrom.ToString("yyyyMMdd");
                    }
                    if (PRI_bTo)
                    {
                        sTo = PRI_oTo.ToString("yyyyMMdd");
                    }

                    GetPerfHistory(oAccPRF.sAccKey, "single", sFrom, sTo, oAccPRF.iStart);
                    if (PRI_iRqCount == 0)
                    {
                        ShowMsg(null);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Marshals to the UI thread. Any non-empty text shows the label and disables the fetch
        /// panel and Get More link; null or empty hides it and enables both again.
        /// </summary>
        void ShowMsg(string sMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string>(ShowMsg), new object[] { sMsg });
                    return;
                }

                if (!string.IsNullOrEmpty(sMsg))
                {
                    PRI_oLblMsg.Text = sMsg;
                    PRI_oLblMsg.Visible = true;
                    PRI_oPnlGet.Enabled = false;
                    PRI_oLblGetMore.Enabled = false;
                }
                else
                {
                    PRI_oLblMsg.Text = sMsg;
                    PRI_oLblMsg.Visible = false;
                    PRI_oPnlGet.Enabled = true;
                    PRI_oLblGetMore.Enabled = true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        #region trader/branch

        /// <summary>
        /// The from-date picker is only editable while its checkbox is ticked.
        /// </summary>
        void ChkFromChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_oDtpFrom.Enabled = PRI_oChkFrom.Checked;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The to-date picker is only editable while its checkbox is ticked.
        /// </summary>
        void ChkToChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_oDtpTo.Enabled = PRI_oChkTo.Checked;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// In trader mode the panel is left as it is. Otherwise its width ends 12 pixels past the
        /// filter button when that button is visible, or past the account combo when it is not.
        /// </summary>
        void AdjustPanel()
        {
            try
            {
                if (PRI_bTrader)
                {
                    return;
                }

                if (!PRI_oBnAccountFilter.Visible)
                {
                    PRI_oPnlAcc.Width = PRI_oCbAccounts.Right + 12;
                }
                else
                {
                    PRI_oPnlAcc.Width = PRI_oBnAccountFilter.Right + 12;
                }

                PRI_oPnlAcc.Invalidate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        void BnFilterVisibleChanged(object oSender, EventArgs oArgs)
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// Running totals for one level (symbol, account or summary), updated by CalculatePRF and
        /// written to a row by SetPRF.
        /// </summary>
        public class PRF
        {
            public PRF() { }

            public double PRI_dCommission;
            public double PRI_dTradePNL;
            public double PRI_dNetPNL;
            public int PRI_iTotTrades;
            public int PRI_iWinTrades;
            public int PRI_iLossTrades;
            public int PRI_iScrapTrades;
            public int PRI_iTicksMade;
        }

        enum Alert { Red, Yellow, Green };
    }
}
