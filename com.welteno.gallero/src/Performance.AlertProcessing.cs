/*
 * Classifies trading accounts into red, yellow, gray and green alert states and keeps the
 * Performance grid's colored count boxes in step with them. The static Process* methods read
 * numbered fields from an AccountRecord, store a result in one of its PUB_oAlert* fields, and set
 * bNewRY on red or yellow. The instance Process* methods color a grid row through UpdateCell,
 * which keeps a Hashtable of account keys in each count box's Tag. UpdateNumbers keeps integer
 * counters in step using the previous state held in the "Alert State" cell's Tag.
 * ProcessAccountData is the entry point, and it filters accounts on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using System.Windows.Forms;
using com.prideren.omne.ose;
using com.welteno.gallero;
using Excel = Microsoft.Office.Interop.Excel;
using Xceed.Grid;
using Xceed.Grid.Printing;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using System.Dynamic;

namespace com.welteno.gallero
{
    public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Handles an update for one account. It runs on the grid's UI thread, drops accounts that
        /// fail any display filter, and then either adds a row for an unseen account or refreshes
        /// the existing row. When bPNL is true an existing row is left untouched, so that path only
        /// ever adds new accounts.
        /// </summary>
        private void     ProcessAccountData(string sAccKey, bool bPNL = false)
        {
            try
            {
                // A call from another thread is re-dispatched with Invoke, which blocks the caller
                // until the UI thread has run this same method with the same arguments. The return
                // then stops the off-thread call from touching the grid.
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new Action<string, bool>(ProcessAccountData), sAccKey, bPNL);
                    return;
                }
                // Without a window handle the grid cannot be updated and Invoke cannot marshal to
                // it, so updates that arrive before the handle exists are dropped.
                if(!PRI_oGrid.IsHandleCreated)
                    return;
                // With the RMS view active, only accounts that the store reports as RMS-active are
                // shown.
                if (PRI_bRMSActive && !AppMain.PUB_oAccountStore.IsRMSActive(sAccKey))
                    return;
                if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts && AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                    return;
                // With fewer than three entries in PRI_oFilter every account is skipped, so
                // nothing is added until the filter holds at least three.
                if (PRI_oFilter.Count < 3)
                {
                    return;
                }
                // Qualify decides from the filter and its keyword list whether this account
                // belongs in the view.
                if (!AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw))
                    return;
                // PRI_oTagList maps account keys to their grid rows, and a missing key means the
                // account has no row yet.
                if (!PRI_oTagList.ContainsKey(sAccKey))
                {
                    AddNewAccount(sAccKey);
                    // Called only after a new row is added, never on a refresh of an existing row.
                    HandleBringIntoView();
                }
                else
                {
                    if (!bPNL)
                    {
                        DataRow row = PRI_oTagList[sAccKey];

                        // The lookup fills acc with the store's record for the key, and
                        // PopulateRow then rewrites the row's cells from it.
                        AppMain.PUB_oAccountStore.Contains(sAccKey, out AccountRecord acc);
                        PopulateRow(sAccKey, row, acc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so it does not reach the caller or the
                // Invoke dispatcher.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Accumulates a running total in a cell. Tag must already hold a boxed double, sValue is
        /// added to it, and the cell shows the total truncated toward zero. For example, Tag 10.7
        /// plus "2.5" gives 13.2, which is stored back in Tag and shown as "13". An empty sValue
        /// leaves the total unchanged but still rewrites the text.
        /// </summary>
        static void ProcessCellValue(Cell oCell, string sValue)
        {
            try
            {
                double dAmount = 0;
                // The unboxing cast throws if Tag is null or not a double. The exception is logged
                // and the cell keeps its old value.
                dAmount = (double)oCell.Tag;
                if (sValue.Length != 0)
                {
                    dAmount += Convert.ToDouble(sValue);
                }
                oCell.Tag = dAmount;
                oCell.Value = ((int)dAmount).ToString();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Classifies an account by field 17 and field 29 into PUB_oAlertAL and returns that value.
        /// An alert is possible only when field 17 is negative. Field 29 is then negated and
        /// compared, strictly, with HighLossTo for red and ModerateTo for yellow. Red or yellow
        /// becomes gray when field 26 truncates to zero. bNewRY is only ever set to true, so a
        /// caller can accumulate it across several checks.
        /// </summary>
        public static RMSAlertType ProcessAL(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string sAcBl = (string)oAcc.Get(17);
                double dParseValue;
                string sPNL = oAcc.Get(29);
                string sOpenPosition = oAcc.Get(26);
                if (sAcBl.Length != 0 && sPNL.Length != 0)
                {
                    dParseValue = MainFrame.GetParsedDouble(sAcBl);
                    // Negating flips the sign of field 29 before the comparison. For example,
                    // "250" becomes -250, and with HighLossTo at -200 that lands in the red
                    // branch.
                    double dPNL = -MainFrame.GetParsedDouble(sPNL);
                    // The value -1 marks field 26 as not yet parsed. It is parsed only inside an
                    // alert branch, so green results never read it.
                    int iOpenPosition = -1;
                    if (dParseValue < 0)
                    {
                        if (dPNL < AppMain.PUB_oGlobalOptions.HighLossTo)
                        {
                            // High loss
                            iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition); // needed for warning color, if nothing yellow
                            // A nonzero open-position count keeps red, and zero gives gray
                            // instead. The cast truncates, so 0.6 counts as zero.
                            if (iOpenPosition != 0)
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Red;
                                bNewRY = true;
                            }
                            else
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Gray;
                            }
                        }
                        else if (dPNL < AppMain.PUB_oGlobalOptions.ModerateTo)
                        {
                            // Warning
                            if (iOpenPosition == -1)
                                iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                            if (iOpenPosition != 0)
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Yellow;
                                bNewRY = true;
                            }
                            else
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Gray;
                            }
                        }
                        else
                        {
                            // No alert
                            oAcc.PUB_oAlertAL = RMSAlertType.Green;
                        }
                    }
                    else
                    {
                        // No alert
                        oAcc.PUB_oAlertAL = RMSAlertType.Green;
                    }
                }
                else
                {
                    // No alert
                    oAcc.PUB_oAlertAL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertAL;
            }
            catch (Exception ex)
            {
                // On failure the stored field is returned as it stands, which is the earlier
                // evaluation's value unless the exception came after the new value was set.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertAL;
            }
        }
        /// <summary>
        /// Uses the same red, yellow, gray and green scheme as ProcessAL on field 38 alone, against
        /// HighLossToAB and ModerateToAB, and keeps the result in PUB_oAlertAB. Lower values are
        /// worse: below HighLossToAB is red, below ModerateToAB is yellow, and anything else is
        /// green. An empty field is green.
        /// </summary>
        public static RMSAlertType ProcessAB(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string sAcBl = (string)oAcc.Get(38);
                double dParseValue;
                string sOpenPosition = oAcc.Get(26);
                if (sAcBl.Length != 0)
                {
                    dParseValue = MainFrame.GetParsedDouble(sAcBl);
                    int iOpenPosition = -1;
                    // The comparison is strict, so a value exactly equal to HighLossToAB falls
                    // through to the warning test.
                    if (dParseValue < AppMain.PUB_oGlobalOptions.HighLossToAB)
                    {
                        // High loss
                        iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition); // needed for warning color, if nothing yellow
                        // Zero open positions in field 26 turns red into gray, and bNewRY is left
                        // as it was.
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Gray;
                        }
                    }
                    else if (dParseValue < AppMain.PUB_oGlobalOptions.ModerateToAB)
                    {
                        // Warning
                        if (iOpenPosition == -1)
                            iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Yellow;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Gray;
                        }
                    }
                    else
                    {
                        // No alert
                        oAcc.PUB_oAlertAB = RMSAlertType.Green;
                    }
                }
                else
                {
                    // No alert
                    oAcc.PUB_oAlertAB = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertAB;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertAB;
            }

        }
        /// <summary>
        /// Classifies field 50 into PUB_oAlertAM with strict less-than tests against HighLossToAM
        /// and ModerateToAM. HighLossToAM is shared with the row-coloring ProcessAM, which tests
        /// inclusively and uses ProfitFromAM instead of ModerateToAM.
        /// </summary>
        public static RMSAlertType ProcessAMNew(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string new_Acct_marginrate = (string)oAcc.Get(50);
                double new_Acct_marginrate_val;
                string sOpenPosition = oAcc.Get(26);
                // An empty field yields green without reading thresholds or field 26.
                if (new_Acct_marginrate.Length != 0)
                {
                    new_Acct_marginrate_val = MainFrame.GetParsedDouble(new_Acct_marginrate);
                    int iOpenPosition = -1;
                    if (new_Acct_marginrate_val < AppMain.PUB_oGlobalOptions.HighLossToAM)
                    {
                        // High loss
                        iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition); // needed for warning color, if nothing yellow
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Gray;
                        }
                    }
                    else if (new_Acct_marginrate_val < AppMain.PUB_oGlobalOptions.ModerateToAM)
                    {
                        // Warning
                        if (iOpenPosition == -1)
                            iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Yellow;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Gray;
                        }
                    }
                    else
                    {
                        // No alert
                        oAcc.PUB_oAlertAM = RMSAlertType.Green;
                    }
                }
                else
                {
                    // No alert
                    oAcc.PUB_oAlertAM = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertAM;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertAM;
            }

        }
        /// <summary>
        /// Computes a percentage ratio and classifies it into PUB_oAlertQL. Unlike the loss checks
        /// above, higher values are worse here. All four source fields must be non-empty, otherwise
        /// the result is green.
        /// </summary>
        public static RMSAlertType ProcessQLNew(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string sADMA, sADB, sGRMA, sGRMO;
                double dADMA, dADB, dGRMA, dGRMO, dAlert = double.MinValue;

                // These four fields feed two ratios: field 34 over field MAX_ROWS, and field 32
                // over field 21.
                sADMA = oAcc.Get(MAX_ROWS);
                sADB = oAcc.Get(21);
                sGRMA = oAcc.Get(34);
                sGRMO = oAcc.Get(32);
                string sOpenPosition = oAcc.Get(26);
                if (sADMA.Length == 0 || sADB.Length == 0 || sGRMA.Length == 0 || sGRMO.Length == 0)
                {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return oAcc.PUB_oAlertQL;
                }
                dADMA = MainFrame.GetParsedDouble(sADMA);
                dADB = MainFrame.GetParsedDouble(sADB);
                dGRMA = MainFrame.GetParsedDouble(sGRMA);
                dGRMO = MainFrame.GetParsedDouble(sGRMO);

                // Each ratio is computed only when its divisor is nonzero, and the larger ratio
                // wins. For example, 30 over 200 gives 15 and 50 over 250 gives 20, so dAlert is
                // 20. Seeding with double.MinValue lets any computed ratio, even a negative one,
                // replace the seed.
                if (dADMA != 0)
                {
                    dAlert = dGRMA / dADMA * 100;
                }
                if (dADB != 0)
                {
                    double dAlert1 = dGRMO / dADB * 100;
                    if (dAlert1 > dAlert)
                    {
                        dAlert = dAlert1;
                    }
                }
                // If dAlert still holds the seed, both divisors were zero and no ratio exists, so
                // the account is green.
                if (dAlert == double.MinValue)
                {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return oAcc.PUB_oAlertQL;
                }

                int iOpenPosition = -1;
                // Strictly above AlertQL is red, or gray with no open positions. Strictly above
                // WarningQL is yellow. With WarningQL at 50 and AlertQL at 80, the 20 from the
                // example stays green.
                if (dAlert > AppMain.PUB_oGlobalOptions.AlertQL)
                {
                    iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                    if (iOpenPosition != 0)
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Red;
                        bNewRY = true;
                    }
                    else
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Gray;
                    }
                }
                else if (dAlert > AppMain.PUB_oGlobalOptions.WarningQL)
                {

                    if (iOpenPosition == -1)
                        iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                    if (iOpenPosition != 0)
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Yellow;
                        bNewRY = true;
                    }
                    else
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Gray;
                    }
                }
                else
                {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertQL;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertQL;
            }
        }
        /// <summary>
        /// Classifies field 25 against AlertOPL and WarningOPL into PUB_oAlertOPL, where lower
        /// values are worse and both tests are strict. Empty data is green, and zero open positions
        /// in field 26 turns red or yellow into gray.
        /// </summary>
        public static RMSAlertType ProcessOPL(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string sOpenPL = (string)oAcc.Get(25);
                double dParseValue;
                string sOpenPosition = oAcc.Get(26);
                if (sOpenPL.Length != 0)
                {
                    dParseValue = MainFrame.GetParsedDouble(sOpenPL);
                    int iOpenPosition = -1;
                    // With AlertOPL at -1000 and WarningOPL at -500, a value of -700 misses the
                    // first test and is yellow. The value -1000 itself is also yellow, because the
                    // test is strict.
                    if (dParseValue < AppMain.PUB_oGlobalOptions.AlertOPL)
                    {
                        // High loss
                        iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition); // needed for warning color, if nothing yellow
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Gray;
                        }
                    }
                    else if (dParseValue < AppMain.PUB_oGlobalOptions.WarningOPL)
                    {
                        // Warning
                        if (iOpenPosition == -1)
                            iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Yellow;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Gray;
                        }
                    }
                    else
                    {
                        // No alert
                        oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                    }
                }
                else
                {
                    // No alert
                    oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertOPL;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertOPL;
            }
        }
        /// <summary>
        /// Works like ProcessOPL but reads field 17, the same field ProcessAL uses as its sign
        /// gate. It compares that field with AlertPL and WarningPL and stores the result in
        /// PUB_oAlertPL.
        /// </summary>
        public static RMSAlertType ProcessPL(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                string sAcBl = (string)oAcc.Get(17);
                double dParseValue;
                string sOpenPosition = oAcc.Get(26);
                if (sAcBl.Length != 0)
                {
                    dParseValue = MainFrame.GetParsedDouble(sAcBl);
                    int iOpenPosition = -1;
                    // With AlertPL below WarningPL, values between the two are yellow and values
                    // at or above WarningPL are green.
                    if (dParseValue < AppMain.PUB_oGlobalOptions.AlertPL)
                    {
                        // High loss
                        iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition); // needed for warning color, if nothing yellow
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Gray;
                        }
                    }
                    else if (dParseValue < AppMain.PUB_oGlobalOptions.WarningPL)
                    {
                        // Warning
                        if (iOpenPosition == -1)
                            iOpenPosition = (int)MainFrame.GetParsedDouble(sOpenPosition);
                        if (iOpenPosition != 0)
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Yellow;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Gray;
                        }
                    }
                    else
                    {
                        // No alert
                        oAcc.PUB_oAlertPL = RMSAlertType.Green;
                    }
                }
                else
                {
                    // No alert
                    oAcc.PUB_oAlertPL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertPL;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return oAcc.PUB_oAlertPL;
            }
        }
        /// <summary>
        /// Returns red if any of the account's positions has a nonzero value in field 9, and gray
        /// otherwise. It is the enum counterpart of FurtherProcessHighLossColor. Each key in
        /// PUB_oPositions is looked up in the position store. A null list, only empty or zero
        /// values, or any exception gives gray.
        /// </summary>
        static RMSAlertType FurtherProcessAlert(AccountRecord oAcc)
        {
            try
            {
                int iPSPos;
                string sPSPos;
                PositionRecord oPos;
                SortedList<string, string> prList = oAcc.PUB_oPositions;
                if (prList == null)
                {
                    return RMSAlertType.Gray;
                }
                for (int i = 0; i < prList.Count; i++)
                {
                    AppMain.PUB_oPositionStore.Contains(prList.Keys[i], out oPos);
                    sPSPos = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sPSPos))
                    {
                        // Truncation to int means a field 9 value of 0.5 counts as zero and does
                        // not make the account red.
                        iPSPos = (int)MainFrame.GetParsedDouble(sPSPos);
                        if (iPSPos != 0)
                        {
                            // The loop stops at the first nonzero position, so later positions are
                            // not read.
                            return RMSAlertType.Red;
                        }
                    }
                }
                return RMSAlertType.Gray;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return RMSAlertType.Gray;
            }
        }



        /// <summary>
        /// Colors a row from sPNL and sPcLoss by putting its account into one of the count boxes
        /// through UpdateCell. Only a negative sPNL can lead to an alert. sPcLoss is then negated
        /// and tested inclusively: at or below HighLossTo is high loss, at or above ProfitFrom is
        /// green, and anything between is yellow. An empty input is green.
        /// </summary>
        void ProcessPcLoss(CellRow oRow, string sAccKey, AccountRecord oAcc, string sPNL, string sPcLoss)
        {
            try
            {
                if (sPNL.Length != 0 && sPcLoss.Length != 0)
                {
                    double dPNL = MainFrame.GetParsedDouble(sPNL);
                    // For example, "300" becomes -300, which is high loss when HighLossTo is -250.
                    // With ProfitFrom at -100, a negated value of -50 is green.
                    double dLoss = -(MainFrame.GetParsedDouble(sPcLoss));
                    if (dPNL < 0)
                    {
                        if (dLoss <= AppMain.PUB_oGlobalOptions.HighLossTo)
                        {
                            // High loss
                            if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                            {
                                UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                            }
                            else
                            {
                                UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                            }
                        }
                        else if (dLoss >= AppMain.PUB_oGlobalOptions.ProfitFrom)
                        {
                            // Profit
                            UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                        }
                        else
                        {
                            // Warning
                            UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                        }
                    }
                    else
                    {
                        // No alert
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                }
                else
                {
                    // No alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Applies the same three-band coloring as ProcessPcLoss directly to sAccBal, using
        /// HighLossToAB and ProfitFromAB with inclusive bounds. An empty string counts as no alert.
        /// </summary>
        void ProcessAccBal(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAccBal)
        {
            try
            {
                if (sAccBal.Length != 0)
                {
                    double dParseValue = MainFrame.GetParsedDouble(sAccBal);
                    // The test is inclusive, unlike the strict test ProcessAB applies against the
                    // same HighLossToAB. A value exactly on the threshold is therefore high loss
                    // here but a warning there.
                    if (dParseValue <= AppMain.PUB_oGlobalOptions.HighLossToAB)
                    {
                        // High loss
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dParseValue >= AppMain.PUB_oGlobalOptions.ProfitFromAB)
                    {
                        // Profit
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        // Warning
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    // No alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Applies three-band coloring to sNOV with HighLossToNOV and ProfitFromNOV. At or below
        /// the first is high loss, at or above the second is green, and anything between is yellow.
        /// </summary>
        void ProcessNOV(CellRow oRow, string sAccKey, AccountRecord oAcc, string sNOV)
        {
            try
            {
                if (sNOV.Length != 0)
                {
                    double dParseValue = MainFrame.GetParsedDouble(sNOV);
                    // With HighLossToNOV at 0 and ProfitFromNOV at 1000, a value of 400 is yellow,
                    // 0 is high loss and 1000 is green.
                    if (dParseValue <= AppMain.PUB_oGlobalOptions.HighLossToNOV)
                    {
                        // High loss
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dParseValue >= AppMain.PUB_oGlobalOptions.ProfitFromNOV)
                    {
                        // Profit
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        // Warning
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    // No alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Row-coloring counterpart of ProcessAMNew for sAM. It uses inclusive bounds, HighLossToAM
        /// and ProfitFromAM, and routes the result through UpdateCell instead of storing an alert
        /// type.
        /// </summary>
        void ProcessAM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAM)
        {
            try
            {
                if (sAM.Length != 0)
                {
                    double dParseValue = MainFrame.GetParsedDouble(sAM);
                    if (dParseValue <= AppMain.PUB_oGlobalOptions.HighLossToAM)
                    {
                        // High loss
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dParseValue >= AppMain.PUB_oGlobalOptions.ProfitFromAM)
                    {
                        // Profit
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        // Warning
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    // No alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Applies three-band coloring to sSM with HighLossToSM and ProfitFromSM, following the
        /// same inclusive pattern as ProcessAM.
        /// </summary>
        void ProcessSM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sSM)
        {
            try
            {
                if (sSM.Length != 0)
                {
                    double dParseValue = MainFrame.GetParsedDouble(sSM);
                    if (dParseValue <= AppMain.PUB_oGlobalOptions.HighLossToSM)
                    {
                        // High loss
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dParseValue >= AppMain.PUB_oGlobalOptions.ProfitFromSM)
                    {
                        // Profit
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        // Warning
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    // No alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Row-coloring counterpart of ProcessQLNew. It uses the same two ratios and takes the
        /// larger, but sends the result to the count boxes through UpdateCell. Unlike ProcessQLNew,
        /// the warning band is yellow regardless of open positions, and only the alert band checks
        /// positions to choose between red and grey.
        /// </summary>
        void ProcessQL(CellRow oRow, string sAccKey, AccountRecord oAcc)
        {
            try
            {
                string sADMA, sADB, sGRMA, sGRMO;
                double dADMA, dADB, dGRMA, dGRMO, dAlert = double.MinValue;

                sADMA = oAcc.Get(MAX_ROWS);
                sADB = oAcc.Get(21);
                sGRMA = oAcc.Get(34);
                sGRMO = oAcc.Get(32);
                if (sADMA.Length == 0 || sADB.Length == 0 || sGRMA.Length == 0 || sGRMO.Length == 0)
                {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }
                dADMA = MainFrame.GetParsedDouble(sADMA);
                dADB = MainFrame.GetParsedDouble(sADB);
                dGRMA = MainFrame.GetParsedDouble(sGRMA);
                dGRMO = MainFrame.GetParsedDouble(sGRMO);

                if (dADMA != 0)
                {
                    dAlert = dGRMA / dADMA * 100;
                }
                if (dADB != 0)
                {
                    double dAlert1 = dGRMO / dADB * 100;
                    if (dAlert1 > dAlert)
                    {
                        dAlert = dAlert1;
                    }
                }
                // Both divisors being zero leaves the seed in place, and the row is colored green.
                if (dAlert == double.MinValue)
                {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }
                if (dAlert > AppMain.PUB_oGlobalOptions.AlertQL)
                {
                    // Alert
                    if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                    {
                        UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                    }
                    else
                    {
                        UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                    }
                }
                else if (dAlert > AppMain.PUB_oGlobalOptions.WarningQL)
                {
                    // Warning
                    UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                }
                else
                {
                    // No Alert
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Decides whether an account has any open position. It looks up every key in
        /// PUB_oPositions in the position store and returns AlertColor at the first one whose field
        /// 9 truncates to a nonzero integer. A null list, no such position, or an exception returns
        /// AlertNoPositionColor. Callers compare the result with AlertColor to choose between the
        /// red and grey boxes.
        /// </summary>
        Color FurtherProcessHighLossColor(string sAccKey, AccountRecord oAcc)
        {
            try
            {
                int iPSPos;
                string sPSPos;
                PositionRecord oPos;
                SortedList<string, string> prList = oAcc.PUB_oPositions;
                if (prList == null)
                {
                    return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
                }
                for (int i = 0; i < prList.Count; i++)
                {
                    AppMain.PUB_oPositionStore.Contains(prList.Keys[i], out oPos);
                    sPSPos = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sPSPos))
                    {
                        iPSPos = (int)MainFrame.GetParsedDouble(sPSPos);
                        if (iPSPos != 0)
                        {
                            return AppMain.PUB_oGlobalOptions.AlertColor;
                        }
                    }
                }
                return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
            }

        }



        /// <summary>
        /// Decrements a color counter and shows it in its box. A count that would go negative is
        /// reset to zero and the text is left as it was. For example, 1 becomes 0, the box shows
        /// "0" and returns to the control color, while 0 becomes -1 and is put back to 0 with no
        /// text change.
        /// </summary>
        void UpdateTextBoxMinusOne(ref int iCount, TextBox oBox)
        {
            try
            {
                iCount = iCount - 1;
                if (iCount < 0)
                {
                    iCount = 0;
                    return;
                }
                if (iCount == 0)
                {
                    if (oBox.BackColor != SystemColors.Control)
                    {
                        oBox.BackColor = SystemColors.Control;
                    }
                }
                oBox.Text = iCount.ToString();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Increments a color counter, shows it, paints the box with oColor and writes sValue into
        /// the row's "Alert State" cell. The background is assigned only when it differs from
        /// oColor.
        /// </summary>
        void UpdateTextBoxPlusOne(ref int iCount, TextBox oBox, CellRow oRow, Color oColor, string sValue)
        {
            try
            {
                iCount = iCount + 1;
                oBox.Text = iCount.ToString();
                if (oBox.BackColor != oColor)
                {
                    oBox.BackColor = oColor;
                }
                oRow.Cells["Alert State"].Value = sValue;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Moves a row between the four integer counters when its alert type changes. The previous
        /// type is kept in the Tag of the row's "Alert State" cell. An unchanged type returns at
        /// once, a changed one decrements the old counter, and a null Tag is a first classification
        /// that only increments. The cell values written are "0" for red, "1" for yellow, "2" for
        /// green and "3" for gray.
        /// </summary>
        void UpdateNumbers(CellRow oRow, AccountRecord oAcc, bool bNewRY, RMSAlertType oType)
        {
            try
            {
                object oTag = oRow.Cells["Alert State"].Tag;
                bool bCheck = false;
                RMSAlertType sOldColor;
                if (oTag != null)
                {
                    sOldColor = (RMSAlertType)oTag;
                    if (sOldColor == oType)
                    {
                        // Returning here stops a row that is re-evaluated with the same result
                        // from being counted twice.
                        return;
                    }
                    bCheck = true;
                }
                else
                {
                    // This placeholder is never used to decrement, because bCheck stays false on
                    // this path.
                    sOldColor = RMSAlertType.Green;
                }
                if (bCheck)
                {
                    switch (sOldColor)
                    {
                        case RMSAlertType.Green:
                            UpdateTextBoxMinusOne(ref PRI_iGreen, PRI_oTxtGreen);
                            break;
                        case RMSAlertType.Gray:
                            UpdateTextBoxMinusOne(ref PRI_iGray, PRI_oTxtGrey);
                            break;
                        case RMSAlertType.Yellow:
                            UpdateTextBoxMinusOne(ref PRI_iYellow, PRI_oTxtYellow);
                            break;
                        case RMSAlertType.Red:
                            UpdateTextBoxMinusOne(ref PRI_iRed, PRI_oTxtRed);
                            break;
                    }
                }
                // The new type is stored before incrementing, so the next call compares against
                // it.
                oRow.Cells["Alert State"].Tag = oType;
                switch (oType)
                {
                    case RMSAlertType.Green:
                        UpdateTextBoxPlusOne(ref PRI_iGreen, PRI_oTxtGreen, oRow, AppMain.PUB_oGlobalOptions.NormalColor, "2");
                        break;
                    case RMSAlertType.Gray:
                        UpdateTextBoxPlusOne(ref PRI_iGray, PRI_oTxtGrey, oRow, AppMain.PUB_oGlobalOptions.AlertNoPositionColor, "3");
                        break;
                    case RMSAlertType.Yellow:
                        UpdateTextBoxPlusOne(ref PRI_iYellow, PRI_oTxtYellow, oRow, AppMain.PUB_oGlobalOptions.WarningColor, "1");
                        // The yellow sound plays only for a row that already had a state other
                        // than red, so a drop from red to yellow and a row's first appearance are
                        // silent. IsAlreadyYellow can suppress it further.
                        if (bCheck && sOldColor != RMSAlertType.Red)
                        {
                            if (!oAcc.IsAlreadyYellow())
                            {
                                MainFrame.doPlaySound("Yellow accounts in RMS warning threshold");
                            }
                        }
                        break;
                    case RMSAlertType.Red:
                        UpdateTextBoxPlusOne(ref PRI_iRed, PRI_oTxtRed, oRow, AppMain.PUB_oGlobalOptions.AlertColor, "0");
                        // Red sounds on a change into red from a known earlier state unless
                        // IsAlreadyRed returns true. A row first seen as red plays nothing.
                        if (bCheck)
                        {
                            if (!oAcc.IsAlreadyRed())
                            {
                                MainFrame.doPlaySound("Red accounts in RMS alert threshold");
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Keeps each count box in PRI_oPnlText tagged with a Hashtable of account keys, so each
        /// box's text is the number of accounts in its set. It first applies inactive styling to
        /// the row. It then adds the key to oText's set, or removes it when the row is hidden.
        /// Finally it removes the key from the first other box that still holds it.
        /// </summary>
        void UpdateCell(Row oRow, TextBox oText, string sAccKey, Color oColor)
        {
            try
            {
                Hashtable hs;
                bool bChecked = false;
                // Inactive accounts get the inactive fore color. With HideInactiveAccounts set
                // they are also hidden, and bChecked records that the key must leave the count
                // instead of joining it.
                if (AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.InactiveAccountColor;
                    if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                    {
                        oRow.Visible = false;
                        bChecked = true;
                    }
                    else
                    {
                        oRow.Visible = true;
                    }
                }
                else if (!oRow.Visible)
                {
                    oRow.Visible = true;
                }
                hs = oText.Tag as Hashtable;
                // A box with no set yet gets a new one seeded with this key. For a hidden account
                // no set is created and the method returns.
                if (hs == null)
                {
                    if (bChecked)
                    {
                        return;
                    }
                    hs = new Hashtable();
                    hs.Add(sAccKey, null);
                    oText.Tag = hs;
                }
                else
                {
                    if (bChecked)
                    {
                        hs.Remove(sAccKey);
                    }
                    else
                    {
                        // A key already in this box means the account has not changed color, so
                        // the method returns without touching the other boxes.
                        if (hs.ContainsKey(sAccKey))
                            return;
                        hs.Add(sAccKey, null);
                    }

                }
                // Text and background are set after a removal too, so the box keeps oColor even
                // when its count drops to zero.
                oText.Text = hs.Count.ToString();
                if (oText.BackColor != oColor)
                {
                    oText.BackColor = oColor;
                }
                // The scan stops at the first other box that holds the key. That box drops the
                // key, shows its new count, and returns to the control color when it empties. For
                // example, an account moving from yellow to red is added to the red set and then
                // removed from the yellow set.
                foreach (Control var in PRI_oPnlText.Controls)
                {
                    if (var != oText)
                    {
                        hs = var.Tag as Hashtable;
                        if (hs != null)
                        {
                            if (hs.ContainsKey(sAccKey))
                            {
                                hs.Remove(sAccKey);
                                var.Text = hs.Count.ToString();
                                if (hs.Count == 0)
                                {
                                    var.BackColor = SystemColors.Control;
                                }
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Returns whether the account should stay in the grid. When inactive accounts are hidden
        /// and this one is inactive, its row is removed together with its entries in PRI_oTagList
        /// and PRI_oAccounts, and false is returned. Otherwise it returns true, and an exception
        /// also yields false.
        /// </summary>
        bool UpdateActiveInactive(string sAccKey)
        {
            try
            {
                if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                {
                    if (AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                    {
                        DataRow row;
                        // An inactive account without a row still returns false, so the caller can
                        // skip adding it.
                        if (PRI_oTagList.TryGetValue(sAccKey, out row))
                        {
                            // RemoveRowMinusOne is called before the row leaves the grid and the
                            // key maps, so it still sees the row in place.
                            RemoveRowMinusOne(row);
                            PRI_oGrid.DataRows.Remove(row);
                            PRI_oTagList.Remove(sAccKey);
                            PRI_oAccounts.Remove(sAccKey);
                        }
                        return false;
                    }
                    else
                        return true;
                }

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }


    }
}
