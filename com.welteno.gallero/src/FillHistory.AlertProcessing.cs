using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class FillHistory : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
    {
        // ==========================================================================
        // Validation of a Position
        // ==========================================================================
        #region VALIDATION
        private bool ValidatePosition(string sKey)
        {
            // Returns true only when the key is found in the position store and the exchange read
            // from field 2 of that position passes EntitlementInfo.ValidateExchange; a missing key
            // or any exception gives false.
            try
            {
                PositionRecord Pos;

                // Pos is read only on the success path, because a miss returns before Pos is used.
                if (!AppMain.PUB_oPositionStore.Contains(sKey, out Pos))
                    return (false);

                return (EntitlementInfo.ValidateExchange(Pos.Get(2)));
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and reported as an invalid position instead of reaching
                // the caller.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return (false);
            }
        }
        #endregion

        // ==========================================================================
        // Process Accounts
        // ==========================================================================
        #region ACCOUNT
        private static void ProcessCellValue(Xceed.Grid.Cell oCell, string sValue)
        {
            // Keeps a running total in the cell's Tag and shows its integer part as the cell text.
            // Example: Tag 10.0 and sValue "2.7" give Tag 12.7 and text "12"; an empty sValue
            // leaves the total as it is but still rewrites the text.
            try
            {
                double dTmp = 0;

                // The Tag must already hold a boxed double; any other Tag, null included, makes
                // this unboxing throw, which is logged and leaves the cell untouched.
                dTmp = (double)oCell.Tag;
                if (sValue.Length != 0)
                {
                    dTmp += System.Convert.ToDouble(sValue);
                }
                oCell.Tag = dTmp;
                // The cast truncates toward zero, so a total of -2.7 shows as "-2", while the full
                // fractional total stays in the Tag for the next addition.
                oCell.Value = ((int)dTmp).ToString();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        // ==========================================================================
        // Process RMS Alert
        // ==========================================================================
        #region RMS
        public static RMSAlertType ProcessAL(AccountRecord oAcc, ref bool bNewRY)
        {
            try
            {
                // Grades the account on two fields: only a negative field 17 leads to grading, and
                // then the negated field 29 is compared with HighLossTo and then ModerateTo. The
                // result is stored in PUB_oAlertAL and returned; if either field is empty, or
                // field 17 is zero or positive, the state is Green.
                string sTmpAL;
                double dTmpAL;
                string sTmpPL;

                sTmpAL = oAcc.Get(17);
                sTmpPL = oAcc.Get(29);
                string sTmpRY = oAcc.Get(26);

                if (sTmpAL.Length != 0 && sTmpPL.Length != 0)
                {
                    dTmpAL = MainFrame.GetParsedDouble(sTmpAL);
                    // Negating field 29 turns a stored 12 into -12 before comparison; were
                    // HighLossTo -10, that value would fall in the first, most severe branch.
                    var dbTmp = -MainFrame.GetParsedDouble(sTmpPL);

                    // The -1 marks that field 26 has not been parsed yet, so the field is parsed
                    // only in a branch that needs it.
                    int iTryRY = -1;
                    if (dTmpAL < 0)
                    {
                        // The first passing test wins, so a value below both HighLossTo and
                        // ModerateTo is graded by this branch; both tests are strict, so a value
                        // equal to HighLossTo moves on to the ModerateTo test.
                        if (dbTmp < AppMain.PUB_oGlobalOptions.HighLossTo)
                        {
                            // Field 26 is parsed and truncated to int; any nonzero result, such as
                            // 3 or -1, gives Red, while 0 or a value like 0.4 (truncated to 0)
                            // gives Gray.
                            if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Red;
                                // bNewRY is only ever set to true in these methods, never cleared,
                                // so one flag passed through several Process calls ends up true if
                                // any of them produced Red or Yellow.
                                bNewRY = true;
                            }
                            else
                            {
                                oAcc.PUB_oAlertAL = RMSAlertType.Gray;
                            }
                        }
                        else if (dbTmp < AppMain.PUB_oGlobalOptions.ModerateTo)
                        {
                            if (iTryRY == -1)
                                iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                            // Same rule as the Red branch: a nonzero field 26 makes the state
                            // Yellow and raises bNewRY, zero gives Gray.
                            if (iTryRY != 0)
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
                            oAcc.PUB_oAlertAL = RMSAlertType.Green;
                        }
                    }
                    else
                    {
                        // Field 17 at zero or above means no grading: the account is Green
                        // whatever field 29 holds.
                        oAcc.PUB_oAlertAL = RMSAlertType.Green;
                    }
                }
                else
                {
                    oAcc.PUB_oAlertAL = RMSAlertType.Green;
                }
                return (oAcc.PUB_oAlertAL);
            }
            catch (System.Exception e)
            {
                // On an exception the account keeps whatever alert value it already had, and that
                // value is returned.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertAL);
        }

        public static RMSAlertType ProcessAB(AccountRecord oAcc, ref bool bNewRY)
        {
            // Grades field 38 directly, with no negation, against HighLossToAB and then
            // ModerateToAB, storing the result in PUB_oAlertAB. Example: were HighLossToAB -500
            // and ModerateToAB 0, a field 38 of -200 fails the first test, passes the second, and
            // a field 26 of 1 gives Yellow, while a field 26 of 0 gives Gray.
            try
            {
                string sTmpAB;
                double dTmpAB;

                sTmpAB = oAcc.Get(38); 
                string sTmpRY = oAcc.Get(26);

                if (sTmpAB.Length != 0)
                {
                    dTmpAB = MainFrame.GetParsedDouble(sTmpAB);  

                    int iTryRY = -1;
                    // Comparisons are strict, so a value exactly equal to HighLossToAB falls
                    // through to the ModerateToAB test.
                    if (dTmpAB < AppMain.PUB_oGlobalOptions.HighLossToAB)
                    {
                        if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAB = RMSAlertType.Gray;
                        }
                    }
                    else if (dTmpAB < AppMain.PUB_oGlobalOptions.ModerateToAB)
                    {
                        if (iTryRY == -1)
                            iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                        if (iTryRY != 0)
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
                        oAcc.PUB_oAlertAB = RMSAlertType.Green;
                    }
                }
                else
                {
                    // An empty field 38 counts as no risk and field 26 is never parsed.
                    oAcc.PUB_oAlertAB = RMSAlertType.Green;
                }

                return (oAcc.PUB_oAlertAB);
            }
            catch (System.Exception e)
            {
                // As in the other graders, a failure leaves PUB_oAlertAB at its previous value.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertAB);
        }

        public static RMSAlertType ProcessAMNew(AccountRecord oAcc, ref bool bNewRY)
        {
            // Same two-threshold grading as ProcessAB, but for field 50 against HighLossToAM and
            // ModerateToAM, stored in PUB_oAlertAM; an empty field 50 gives Green without parsing
            // field 26.
            try
            {
                string sTmpAM;
                double dTmpAM;

                sTmpAM = oAcc.Get(50); 
                string sTmpRY = oAcc.Get(26);

                if (sTmpAM.Length != 0)
                {
                    dTmpAM = MainFrame.GetParsedDouble(sTmpAM);

                    int iTryRY = -1;
                    // A value equal to HighLossToAM is not below it, so it is tested against
                    // ModerateToAM instead.
                    if (dTmpAM < AppMain.PUB_oGlobalOptions.HighLossToAM)
                    {
                        if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertAM = RMSAlertType.Gray;
                        }
                    }
                    else if (dTmpAM < AppMain.PUB_oGlobalOptions.ModerateToAM)
                    {
                        if (iTryRY == -1)
                            iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                        if (iTryRY != 0)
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
                        oAcc.PUB_oAlertAM = RMSAlertType.Green;
                    }
                }
                else
                {
                    oAcc.PUB_oAlertAM = RMSAlertType.Green;
                }

                return (oAcc.PUB_oAlertAM);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertAM);
        }

        public static RMSAlertType ProcessQLNew(AccountRecord oAcc, ref bool bNewRY)
        {
            // Grades a percentage instead of a raw amount: the larger of field 34 as a share of
            // field 20 and field 32 as a share of field 21, each times 100. Here higher is worse,
            // so the tests use greater-than against AlertQL and then WarningQL, and the result
            // goes to PUB_oAlertQL.
            try
            {
                string sTmpMaxOrderQty, sTmpMaxOrderQtyPAA, sTmpBuyOrderQty, sTmpSellOrderQty, sTmpRY;

                double dTmpMaxOrderQty, dTmpBuyOrderQty, dTmpSellOrderQty, dTmpTemp;
                double dTmpMaxOrderQtyPAA;

                // double.MinValue marks that no ratio has been computed yet; it survives only if
                // both divisors below are zero.
                double dMoqQL = double.MinValue;

                sTmpMaxOrderQty = oAcc.Get(20);
                sTmpBuyOrderQty = oAcc.Get(21);
                sTmpSellOrderQty = oAcc.Get(34);
                sTmpMaxOrderQtyPAA = oAcc.Get(32);

                sTmpRY = oAcc.Get(26);

                // All four quantity fields must be present; if any is empty the account is Green
                // and field 26 is never parsed.
                if(sTmpMaxOrderQty.Length == 0 || sTmpBuyOrderQty.Length == 0 ||
                    sTmpSellOrderQty.Length == 0 || sTmpMaxOrderQtyPAA.Length == 0)
                {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return (oAcc.PUB_oAlertQL);
                }

                dTmpMaxOrderQty = MainFrame.GetParsedDouble(sTmpMaxOrderQty);
                dTmpBuyOrderQty = MainFrame.GetParsedDouble(sTmpBuyOrderQty);
                dTmpSellOrderQty = MainFrame.GetParsedDouble(sTmpSellOrderQty);
                dTmpMaxOrderQtyPAA = MainFrame.GetParsedDouble(sTmpMaxOrderQtyPAA);

                // Division is skipped when field 20 is zero. Example: field 34 = 50 and field 20 =
                // 200 give 25.
                if(dTmpMaxOrderQty != 0)
                    dMoqQL = dTmpSellOrderQty / dTmpMaxOrderQty * 100;

                if (dTmpBuyOrderQty != 0)
                {
                    // Continuing the example, field 32 = 40 and field 21 = 100 give 40, which
                    // beats 25, so 40 is graded; when field 20 was zero this ratio replaces the
                    // MinValue marker.
                    dTmpTemp = dTmpMaxOrderQtyPAA / dTmpBuyOrderQty * 100;
                    if (dTmpTemp > dMoqQL) dMoqQL = dTmpTemp;
                }

                // Both field 20 and field 21 were zero, so there is no ratio to grade and the
                // account is Green.
                if (dMoqQL == double.MinValue)
                {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return (oAcc.PUB_oAlertQL);
                }

                int iTryRY = -1;
                // Were AlertQL 80 and WarningQL 50, the 40 from the example would be Green, 60
                // Yellow or Gray, and 90 Red or Gray, the colour again depending on whether field
                // 26 truncates to nonzero.
                if (dMoqQL > AppMain.PUB_oGlobalOptions.AlertQL)
                {
                    if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Red;
                        bNewRY = true;
                    }
                    else
                    {
                        oAcc.PUB_oAlertQL = RMSAlertType.Gray;
                    }
                }
                else if (dMoqQL > AppMain.PUB_oGlobalOptions.WarningQL)
                {
                    if (iTryRY == -1)
                        iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                    if (iTryRY != 0)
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

                return (oAcc.PUB_oAlertQL);
                
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertQL);
        }

        public static RMSAlertType ProcessOPL(AccountRecord oAcc, ref bool bNewRY)
        {
            // Grades field 25 against AlertOPL and then WarningOPL with strict less-than tests,
            // storing Red, Yellow, Gray or Green in PUB_oAlertOPL; field 26 decides between the
            // coloured state and Gray as in the other static graders.
            try
            {
                string sTmpOpl;
                double dTmpOpl;

                sTmpOpl = oAcc.Get(25);
                string sTmpRY = oAcc.Get(26);

                // An empty field 25 is treated as no risk.
                if (sTmpOpl.Length != 0)
                {
                    dTmpOpl = MainFrame.GetParsedDouble(sTmpOpl);

                    int iTryRY = -1;
                    // A value equal to AlertOPL is not below it and is graded against WarningOPL.
                    if (dTmpOpl < AppMain.PUB_oGlobalOptions.AlertOPL)
                    {
                        if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Gray;
                        }
                    }
                    else if (dTmpOpl < AppMain.PUB_oGlobalOptions.WarningOPL)
                    {
                        if (iTryRY == -1)
                            iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                        if (iTryRY != 0)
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
                        oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                    }
                }
                else
                {
                    oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                }

                return (oAcc.PUB_oAlertOPL);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertOPL);
        }

        public static RMSAlertType ProcessPL(AccountRecord oAcc, ref bool bNewRY)
        {
            // Grades field 17, the same field ProcessAL uses as its sign test, against AlertPL and
            // WarningPL and stores the result in PUB_oAlertPL. Example: were AlertPL -1000 and
            // WarningPL -200, a field 17 of -300 fails the first test, passes the second, and
            // becomes Yellow if field 26 is nonzero or Gray if it is zero.
            try
            {
                string sTmpPl;
                double dTmpPl;

                sTmpPl = oAcc.Get(17);
                string sTmpRY = oAcc.Get(26);

                if (sTmpPl.Length != 0)
                {
                    dTmpPl = MainFrame.GetParsedDouble(sTmpPl);

                    int iTryRY = -1;
                    if (dTmpPl < AppMain.PUB_oGlobalOptions.AlertPL)
                    {
                        if ((iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY)) != 0)
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Red;
                            bNewRY = true;
                        }
                        else
                        {
                            oAcc.PUB_oAlertPL = RMSAlertType.Gray;
                        }
                    }
                    else if (dTmpPl < AppMain.PUB_oGlobalOptions.WarningPL)
                    {
                        if (iTryRY == -1)
                            iTryRY = (int)MainFrame.GetParsedDouble(sTmpRY);

                        if (iTryRY != 0)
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
                        oAcc.PUB_oAlertPL = RMSAlertType.Green;
                    }
                }
                else
                {
                    oAcc.PUB_oAlertPL = RMSAlertType.Green;
                }

                return (oAcc.PUB_oAlertPL);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (oAcc.PUB_oAlertPL);
        }

        private static RMSAlertType FurtherProcessAlert(AccountRecord oAcc)
        {
            // Returns Red as soon as any position listed for the account has a field 9 that is not
            // empty and truncates to a nonzero int, and Gray otherwise, including when the account
            // has no position list. The loop stops at the first match.
            try
            {
                int iRY;
                string sTmpRY;
                PositionRecord oPos;
                System.Collections.Generic.SortedList<string, string> slPositions;

                slPositions = oAcc.PUB_oPositions;
                if (slPositions == null)
                    return (RMSAlertType.Gray);

                for (int i = 0; i < slPositions.Count; i++)
                {
                    // Each key of the account's SortedList is looked up in the shared position
                    // store in key order; any exception while reading a position is logged and the
                    // result becomes Gray.
                    AppMain.PUB_oPositionStore.Contains(slPositions.Keys[i], out oPos);
                    sTmpRY = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sTmpRY))
                    {
                        // A field 9 of 0.7 truncates to 0 and does not count; 2 or -2 does.
                        iRY = (int)MainFrame.GetParsedDouble(sTmpRY);
                        if (iRY != 0)
                        {
                            return (RMSAlertType.Red);
                        }
                    }
                }
                return (RMSAlertType.Gray);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (RMSAlertType.Gray);
        }

        #endregion

        // ==========================================================================
        // Add or Update an account
        // ==========================================================================
        #region UPDATE

        private void ProcessPcLoss(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc, string sPNL, string sPcLoss)
        {
            try
            {
                // Only a negative sPNL is graded; then the negated sPcLoss is compared with
                // HighLossTo (at or below is high loss) and ProfitFrom (at or above is Green),
                // anything between being Yellow. Empty inputs, or an sPNL of zero or more, give
                // Green.
                if(sPNL.Length != 0 && sPcLoss.Length != 0)
                {
                    double dPNL = MainFrame.GetParsedDouble(sPNL);
                    double dPcLoss = -MainFrame.GetParsedDouble(sPcLoss);

                    if (dPNL < 0)
                    {
                        // The high-loss test runs first, so if the thresholds overlap a value
                        // meeting both counts as high loss. Example: sPcLoss "15" becomes -15;
                        // were HighLossTo -10 it is high loss, were it -20 with ProfitFrom -5 it
                        // is Yellow.
                        if (dPcLoss <= AppMain.PUB_oGlobalOptions.HighLossTo)
                        {
                            //Red
                            if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                            {
                                // FurtherProcessHighLossColor returns AlertColor only when one of
                                // the account's positions has a nonzero field 9; that case uses
                                // the red counter, and every other case falls to the grey counter
                                // with AlertNoPositionColor.
                                UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                            }
                            else //Light Red
                            {
                                UpdateCell(oRow, PRI_oTxtGrey,sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                            }
                        }
                        else if (dPcLoss >= AppMain.PUB_oGlobalOptions.ProfitFrom)
                        {
                            //Green
                            UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                        }
                        else
                        {
                            //Yellow
                            UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);                            
                        }
                    }
                    else
                    {
                        //Green
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey,AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
        private void ProcessAccBal(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc, string sAccBal)
        {
            // Grades sAccBal directly against HighLossToAB and ProfitFromAB with inclusive bounds:
            // at or below the first is red or grey, at or above the second is Green, between is
            // Yellow, and an empty value is Green.
            try
            {
                if (sAccBal.Length != 0)
                {
                    double dAccBal = MainFrame.GetParsedDouble(sAccBal);

                    // Unlike the strict test in ProcessAB, this test is inclusive, so a balance
                    // exactly at HighLossToAB already counts as high loss here.
                    if (dAccBal <= AppMain.PUB_oGlobalOptions.HighLossToAB)
                    {
                        //Red
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else //Light Red
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dAccBal >= AppMain.PUB_oGlobalOptions.ProfitFromAB)
                    {
                        //Green
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        //Yellow
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
        private void ProcessNOV(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc, string sNOV)
        {
            // Same inclusive three-way grading as ProcessAccBal, applied to sNOV with
            // HighLossToNOV and ProfitFromNOV; the red-or-grey split again comes from
            // FurtherProcessHighLossColor scanning the account's positions.
            try
            {
                if (sNOV.Length != 0)
                {
                    double dNOV = MainFrame.GetParsedDouble(sNOV);

                    if (dNOV <= AppMain.PUB_oGlobalOptions.HighLossToNOV)
                    {
                        //Red
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else //Light Red
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dNOV >= AppMain.PUB_oGlobalOptions.ProfitFromNOV)
                    {
                        //Green
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        //Yellow
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
        private void ProcessAM(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc, string sAM)
        {
            // Same grading for sAM against HighLossToAM and ProfitFromAM. Example: were those -100
            // and 100, sAM "-100" is red or grey, "0" is Yellow and "100" is Green.
            try
            {
                if (sAM.Length != 0)
                {
                    double dAM = MainFrame.GetParsedDouble(sAM);

                    if (dAM <= AppMain.PUB_oGlobalOptions.HighLossToAM)
                    {
                        //Red
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else //Light Red
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dAM >= AppMain.PUB_oGlobalOptions.ProfitFromAM)
                    {
                        //Green
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        //Yellow
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ProcessSM(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc, string sSM)
        {
            // Same grading for sSM against HighLossToSM and ProfitFromSM; an empty sSM skips
            // parsing and goes straight to the green counter.
            try
            {
                if (sSM.Length != 0)
                {
                    double dSM = MainFrame.GetParsedDouble(sSM);

                    if (dSM <= AppMain.PUB_oGlobalOptions.HighLossToSM)
                    {
                        //Red
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                        else //Light Red
                        {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    }
                    else if (dSM >= AppMain.PUB_oGlobalOptions.ProfitFromSM)
                    {
                        //Green
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                    else
                    {
                        //Yellow
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ProcessQL(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc)
        {
            // Computes the same percentage as ProcessQLNew from fields 20, 21, 32 and 34, but
            // routes the account to a counter box instead of storing an alert state: above AlertQL
            // is red or grey by the position check, above WarningQL is Yellow with no further
            // check, otherwise Green.
            try
            {
                string sTmpMaxOrderQty, sTmpMaxOrderQtyPAA, sTmpBuyOrderQty, sTmpSellOrderQty;

                double dTmpMaxOrderQty, dTmpBuyOrderQty, dTmpSellOrderQty, dTmpTemp;
                double dTmpMaxOrderQtyPAA;

                double dMoqQL = double.MinValue;

                sTmpMaxOrderQty = oAcc.Get(20);
                sTmpBuyOrderQty = oAcc.Get(21);
                sTmpSellOrderQty = oAcc.Get(34);
                sTmpMaxOrderQtyPAA = oAcc.Get(32);

                // Any missing quantity field gives Green straight away.
                if (sTmpMaxOrderQty.Length == 0 || sTmpBuyOrderQty.Length == 0 ||
                    sTmpSellOrderQty.Length == 0 || sTmpMaxOrderQtyPAA.Length == 0)
                {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }
                dTmpMaxOrderQty = MainFrame.GetParsedDouble(sTmpMaxOrderQty);
                dTmpBuyOrderQty = MainFrame.GetParsedDouble(sTmpBuyOrderQty);
                dTmpSellOrderQty = MainFrame.GetParsedDouble(sTmpSellOrderQty);
                dTmpMaxOrderQtyPAA = MainFrame.GetParsedDouble(sTmpMaxOrderQtyPAA);

                if (dTmpMaxOrderQty != 0)
                    dMoqQL = dTmpSellOrderQty / dTmpMaxOrderQty * 100;


                if (dTmpBuyOrderQty != 0)
                {
                    dTmpTemp = dTmpMaxOrderQtyPAA / dTmpBuyOrderQty * 100;
                    if (dTmpTemp > dMoqQL) dMoqQL = dTmpTemp;
                }

                // Both divisors were zero, so no percentage exists and the account counts as
                // Green.
                if (dMoqQL == double.MinValue)
                {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }

                // Strict greater-than: a percentage exactly equal to AlertQL is tested against
                // WarningQL instead.
                if (dMoqQL > AppMain.PUB_oGlobalOptions.AlertQL)
                {
                    //Red
                    if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                    {
                        UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                    }
                    else //Light Red
                    {
                        UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor );
                    }
                }
                else if (dMoqQL > AppMain.PUB_oGlobalOptions.WarningQL)
                {
                    //Yellow
                    UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                }
                else
                {
                    //Green
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private static bool IsVolumeField(int iPosition)
        {
            // Reports whether a field position is one of a fixed set of eleven (15, 16, 20, 21,
            // 23, 26 and 31 to 35); every other position, negative ones included, gives false.
            try
            {
                switch (iPosition)
                {
                    case 15:
                    case 16:
                    case 20:
                    case 21:
                    case 23:
                    case 26:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    {
                        return (true);
                    }
                    default:
                    {
                        return (false);
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return(false);
        }

        #endregion

        // ==========================================================================
        // Update the grid when PNL data has been updated
        // ==========================================================================
        #region PNL

        private void ProcessAccountData(string sAccKey, bool bPNL = false)
        {
            // Adds the account to the grid or refreshes its row, but only after it passes each
            // view filter in turn: RMS-active mode, hidden inactive accounts, the filter list
            // holding at least three entries, and the account store's Qualify check against that
            // filter and keyword.
            try
            {
                if (PRI_oGrid.InvokeRequired)
                {
                    // Invoke runs this same method synchronously on the grid's thread with the
                    // same arguments and blocks until it finishes, so the grid and counters are
                    // touched only on that thread.
                    PRI_oGrid.Invoke(new Action<string, bool>(ProcessAccountData), new object[] { sAccKey, bPNL });
                    return;
                }

                // Before the grid has a window handle there is nothing to draw into, so the update
                // is dropped, not queued.
                if (!PRI_oGrid.IsHandleCreated)
                    return;

                // In RMS-active mode, accounts the store does not report as RMS-active are
                // skipped; with HideInactiveAccounts set, inactive accounts are skipped too.
                if (PRI_bRMSActive && !AppMain.PUB_oAccountStore.IsRMSActive(sAccKey)) return;
                if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts && AppMain.PUB_oAccountStore.IsInactive(sAccKey)) return;

                // With fewer than three filter entries no row is added or refreshed.
                if (PRI_oFilter.Count < 3) return;

                if (!AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw)) return;

                // PRI_oTagList maps account keys to their grid rows; a key not yet present gets a
                // new row, the view is scrolled, and the call ends there.
                if (!PRI_oTagList.ContainsKey(sAccKey))
                {
                    AddNewAccount(sAccKey);
                    HandleBringIntoView();
                    return;
                }
                else
                {
                    // With bPNL set, an existing row is left as it is, and only new accounts are
                    // added.
                    if (!bPNL)
                    {
                        DataRow oRow = PRI_oTagList[sAccKey];
                        AccountRecord oAcc;
                        AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                        PopulateRow(sAccKey, oRow, oAcc);
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        // ==========================================================================
        // Process Row
        // ==========================================================================
        #region ROWS
        private void PopulateRow(string sAccKey, CellRow oRow, AccountRecord oAcc)
        {
            try
            {

            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        // ==========================================================================
        // Update alert counters and Active/Inactive accounts
        // ==========================================================================
        #region CHECKBOX
        private void UpdateNumbers(CellRow oRow, AccountRecord oAcc, bool bNewRY, RMSAlertType oType)
        {
            // Moves an account between the per-state counters when its alert state changes, using
            // the "Alert State" cell's Tag as the record of what was counted last time. Later
            // calls return at once if the state is unchanged; otherwise they decrement the old
            // state's counter, store the new state and increment the new one.
            try
            {
                object oTemp;
                RMSAlertType PRI_oBefore;
                bool bChange;

                // A null Tag means the row has never been counted, so there is nothing to subtract
                // and no sound is played.
                if ((oTemp = oRow.Cells["Alert State"].Tag) != null)
                {
                    PRI_oBefore = (RMSAlertType)oTemp;
                    if (PRI_oBefore == oType)
                        return;
                    bChange = true;
                }
                else
                {
                    PRI_oBefore = RMSAlertType.Green;
                    bChange = false;
                }

                if (bChange)
                {
                    switch (PRI_oBefore)
                    {
                        case (RMSAlertType.Green):
                            UpdateTextBoxMinusOne(ref PRI_iGreen, PRI_oTxtGreen);
                            break;
                        case (RMSAlertType.Gray):
                            UpdateTextBoxMinusOne(ref PRI_iGray, PRI_oTxtGrey);
                            break;
                        case (RMSAlertType.Red):
                            UpdateTextBoxMinusOne(ref PRI_iRed, PRI_oTxtRed);
                            break;
                        case (RMSAlertType.Yellow):
                            UpdateTextBoxMinusOne(ref PRI_iYellow, PRI_oTxtYellow);
                            break;
                    }
                }
                // The new state is stored before incrementing, so a later call with the same state
                // returns early and never counts the row twice.
                oRow.Cells["Alert State"].Tag = oType;

                switch (oType)
                {
                    case (RMSAlertType.Green):
                        // The string passed here becomes the "Alert State" cell value: "0" for
                        // Red, "1" for Yellow, "2" for Green and "3" for Gray, so sorting on that
                        // cell puts Red first, then Yellow, Green and Gray.
                        UpdateTextBoxPlusOne(ref PRI_iGreen, PRI_oTxtGreen, oRow, AppMain.PUB_oGlobalOptions.NormalColor, "2");
                        break;
                    case (RMSAlertType.Gray):
                        UpdateTextBoxPlusOne(ref PRI_iGray, PRI_oTxtGrey,oRow, AppMain.PUB_oGlobalOptions.AlertNoPositionColor, "3");
                        break;
                    case (RMSAlertType.Yellow):
                        UpdateTextBoxPlusOne(ref PRI_iYellow, PRI_oTxtYellow, oRow, AppMain.PUB_oGlobalOptions.WarningColor, "1");
                        // The warning sound plays only on a change into Yellow from Green or Gray,
                        // and only if oAcc.IsAlreadyYellow() is false; a drop from Red to Yellow
                        // stays silent.
                        if (bChange && PRI_oBefore != RMSAlertType.Red && !oAcc.IsAlreadyYellow())
                            MainFrame.doPlaySound("Yellow accounts in RMS warning threshold");
                        break;
                    case (RMSAlertType.Red):
                        UpdateTextBoxPlusOne(ref PRI_iRed, PRI_oTxtRed, oRow, AppMain.PUB_oGlobalOptions.AlertColor, "0");
                        // The alert sound plays on any change into Red unless oAcc.IsAlreadyRed()
                        // returns true; the first classification of a row never plays it because
                        // bChange is false.
                        if (bChange && !oAcc.IsAlreadyRed())
                            MainFrame.doPlaySound("Red accounts in RMS alert threshold");
                        break;
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void UpdateCell(Row oRow, System.Windows.Forms.TextBox oText, string sAccKey, System.Drawing.Color oColor)
        {
            // Keeps an account counted in one counter box. Each box's Tag holds a Hashtable of the
            // account keys it counts, and the box text shows how many there are; this call adds
            // sAccKey to oText, recolours oText, then takes the key out of the first other box in
            // PRI_oPnlText that held it.
            try
            {
                Hashtable oHT;
                bool bToRemove = false;

                // Inactive accounts get the inactive colour; when such accounts are hidden, the
                // row is hidden and the key is taken out of oText's table instead of being added.
                if (AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.InactiveAccountColor;
                    if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                    {
                        oRow.Visible = false;
                        bToRemove = true;
                    }
                    else
                    {
                        oRow.Visible = true;
                    }
                }
                else
                {
                    if (!oRow.Visible)
                        oRow.Visible = true;
                }
                oHT = oText.Tag as Hashtable;
                // The Hashtable is created on the first account for this box; its values are null
                // because only the key set matters.
                if (oHT == null)
                {
                    if (!bToRemove)
                    {
                        oHT = new Hashtable();
                        oHT.Add(sAccKey, null);
                        oText.Tag = oHT;
                    }
                }
                else
                {
                    if (bToRemove)
                    {
                        oHT.Remove(sAccKey);
                    }
                    else
                    {
                        // Already counted in this box: nothing changes, and the early return also
                        // skips the search of the other boxes, since the key was taken out of them
                        // when it was added here.
                        if (oHT.ContainsKey(sAccKey))
                            return;
                        oHT.Add(sAccKey, null);
                    }
                }

                // The box text is the number of keys in its table, not the integer counters that
                // UpdateNumbers keeps and writes into the same boxes.
                oText.Text = oHT.Count.ToString();

                if (oText.BackColor != oColor)
                    oText.BackColor = oColor;

                // Other boxes in the panel lose this key; the loop returns after the first hit,
                // relying on the key having been in at most one other box. A box emptied this way
                // goes back to the default control colour.
                foreach (System.Windows.Forms.Control oControl in PRI_oPnlText.Controls)
                {
                    if (oControl == oText)
                        continue;

                    oHT = oControl.Tag as Hashtable;
                    if (oHT == null)
                        continue;

                    if (oHT.ContainsKey(sAccKey))
                    {
                        oHT.Remove(sAccKey);
                        oControl.Text = oHT.Count.ToString();
                        if (oHT.Count == 0)
                        {
                            oControl.BackColor = System.Drawing.SystemColors.Control;
                        }
                        return;
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private bool UpdateActiveInactive(string sAccKey)
        {
            // Returns whether the account should stay in the grid: false when inactive accounts
            // are hidden and this one is inactive, true otherwise, and false after any exception.
            try
            {
                if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                {
                    if (AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                    {
                        DataRow oRow;
                        if (PRI_oTagList.TryGetValue(sAccKey, out oRow))
                        {
                            // The counters are adjusted while the row is still in the grid and in
                            // PRI_oTagList; the row is then removed from the grid, from
                            // PRI_oTagList and from PRI_oAccounts.
                            RemoveRowMinusOne(oRow);
                            PRI_oGrid.DataRows.Remove(oRow);
                            PRI_oTagList.Remove(sAccKey);
                            PRI_oAccounts.Remove(sAccKey);
                        }
                        return (false);
                    }
                    else
                    {
                        return (true);
                    }
                }
                else
                {
                    return (true);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (false);
        }

        private void UpdateTextBoxMinusOne(ref int iCount, System.Windows.Forms.TextBox oBox)
        {
            // Decrements a state counter passed by reference and shows it in oBox; at zero the box
            // returns to the default control colour.
            try
            {
                iCount--;
                // A decrement below zero is clamped to zero, and the box text is left as it was.
                if (iCount < 0)
                {
                    iCount = 0; // To address a fluke, where it can get to a situation where it goes into negative.
                    return;
                }
                if (iCount == 0)
                {
                    if (oBox.BackColor != System.Drawing.SystemColors.Control)
                    {
                        oBox.BackColor = System.Drawing.SystemColors.Control;
                    }
                }
                oBox.Text = iCount.ToString();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void UpdateTextBoxPlusOne(ref int iCount,System.Windows.Forms.TextBox oBox, CellRow oRow, System.Drawing.Color oColor, string sValue)
        {
            // Increments the counter, shows it in oBox, colours the box if needed, and writes
            // sValue into the row's "Alert State" cell; for example, a counter at 4 becomes 5 and
            // oBox shows "5".
            try
            {
                iCount++;
                oBox.Text = iCount.ToString();
                if (oBox.BackColor != oColor)
                {
                    oBox.BackColor = oColor;
                }
                oRow.Cells["Alert State"].Value = sValue;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private System.Drawing.Color FurtherProcessHighLossColor(string sAccKey, AccountRecord oAcc)
        {
            // Colour counterpart of FurtherProcessAlert: AlertColor if any of the account's
            // positions has a non-empty field 9 that truncates to a nonzero int, and
            // AlertNoPositionColor otherwise, when the account has no position list, or after an
            // exception. The instance graders compare the result with AlertColor to choose between
            // the red and the grey counter box.
            try
            {
                int iRY;
                string sTmpRY;
                PositionRecord oPos;
                System.Collections.Generic.SortedList<string, string> slPositions;

                slPositions = oAcc.PUB_oPositions;
                if (slPositions == null)
                    return (AppMain.PUB_oGlobalOptions.AlertNoPositionColor);

                for (int i = 0; i < slPositions.Count; i++)
                {
                    // Positions are read in the key order of the account's SortedList, and the
                    // scan stops at the first qualifying one.
                    AppMain.PUB_oPositionStore.Contains(slPositions.Keys[i], out oPos);
                    sTmpRY = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sTmpRY))
                    {
                        iRY = (int)MainFrame.GetParsedDouble(sTmpRY);
                        if (iRY != 0)
                        {
                            return (AppMain.PUB_oGlobalOptions.AlertColor);
                        }
                    }
                }
                return (AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return (AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
        }
        #endregion
    }
}
