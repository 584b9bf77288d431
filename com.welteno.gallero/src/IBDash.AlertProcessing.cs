/*
 * Sorts account records into red, yellow, green and gray alert levels by comparing numeric account
 * fields with thresholds from the global options, and shows the result on the dashboard grid and
 * four counter text boxes. The static Process methods only compute a level, store it on the
 * account and raise a flag; the instance Process methods colour a row directly through UpdateCell,
 * which keeps a per-box set of account keys. UpdateNumbers and RemoveRowMinusOne keep integer
 * counters in step with the level stored in each row's alert-state cell tag, and the cell's column
 * index has to be cached by MarkAccess before any of them run. Notifications are not handled at
 * once: OnGenNotify collects account keys in PRI_oBuffer, and on each OnTime tick HandleTimer
 * processes every buffered key once and empties the buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
namespace com.welteno.gallero {
    public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable {
        /// <summary>
        /// Takes the larger of two used/base percentages and grades it against AlertQL and
        /// WarningQL, both tested with greater-than. Example: base 200 and used 150 give 75, base
        /// 100 and used 80 give 80, so 80 is used; with AlertQL 90 and WarningQL 70 the result is
        /// Yellow when the position field parses to nonzero. A level above green with zero position
        /// becomes Gray instead. bNewRY is only ever set to true and never cleared here, so the
        /// caller must reset it. The level is stored on the account as well as returned.
        /// </summary>
        public static RMSAlertType ProcessQLNew(AccountRecord oAcc, ref bool bNewRY) {
            try {
                string sBase1, sBase2, sUsed1, sUsed2;
                double dBase1, dBase2, dUsed1, dUsed2, dPercent2;
                string sPosition;
                // double.MinValue marks "no percentage yet"; it stays so only when both bases are
                // zero, and the check further down treats that case as Green.
                double dPercent = double.MinValue;
                sBase1 = oAcc.Get(20);
                sBase2 = oAcc.Get(21);
                sUsed1 = oAcc.Get(34);
                sUsed2 = oAcc.Get(32);
                sPosition = oAcc.Get(26);
                // Any one of the four fields being empty is enough to report Green without parsing
                // anything.
                if (sBase1.Length == 0 || sBase2.Length == 0 || sUsed1.Length == 0 || sUsed2.Length == 0) {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return oAcc.PUB_oAlertQL;
                }
                dBase1 = MainFrame.GetParsedDouble(sBase1);
                dBase2 = MainFrame.GetParsedDouble(sBase2);
                dUsed1 = MainFrame.GetParsedDouble(sUsed1);
                dUsed2 = MainFrame.GetParsedDouble(sUsed2);
                if (dBase1 != 0d) {
                    dPercent = dUsed1 / dBase1 * 100d;
                }
                if (dBase2 != 0d) {
                    dPercent2 = dUsed2 / dBase2 * 100d;
                    // When only the second base is nonzero, any real percentage beats
                    // double.MinValue, so the second value is taken on its own.
                    if (dPercent2 > dPercent) {
                        dPercent = dPercent2;
                    }
                }
                if (dPercent == double.MinValue) {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                    return oAcc.PUB_oAlertQL;
                }
                // -1 means the position field hasn't been parsed yet; it is parsed only when a
                // threshold is crossed, so Green results never read it.
                int iPosition = -1;
                if (dPercent > AppMain.PUB_oGlobalOptions.AlertQL) {
                    // The cast truncates toward zero, so a position text such as "0.4" counts as
                    // zero and gives Gray.
                    if ((iPosition = (int)MainFrame.GetParsedDouble(sPosition)) != 0) {
                        oAcc.PUB_oAlertQL = RMSAlertType.Red;
                        bNewRY = true;
                    } else {
                        oAcc.PUB_oAlertQL = RMSAlertType.Gray;
                    }
                } else if (dPercent > AppMain.PUB_oGlobalOptions.WarningQL) {
                    // iPosition is still -1 whenever this branch runs, because only the alert
                    // branch assigns it, so the position is parsed here.
                    if (iPosition == -1) {
                        iPosition = (int)MainFrame.GetParsedDouble(sPosition);
                    }
                    if (iPosition != 0) {
                        oAcc.PUB_oAlertQL = RMSAlertType.Yellow;
                        bNewRY = true;
                    } else {
                        oAcc.PUB_oAlertQL = RMSAlertType.Gray;
                    }
                } else {
                    oAcc.PUB_oAlertQL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertQL;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return oAcc.PUB_oAlertQL;
            }
        }
        /// <summary>
        /// Grades one field against AlertOPL and WarningOPL with less-than, so a low value is the
        /// bad case, the reverse of the percentage test above. Example: with AlertOPL -500 and
        /// WarningOPL -100, a value of -300 is Yellow when the position is nonzero and Gray when it
        /// is zero; -50 is Green. An empty field is Green. Like the other static graders, it writes
        /// the level to the account and sets bNewRY only for Red or Yellow.
        /// </summary>
        public static RMSAlertType ProcessOPL(AccountRecord oAcc, ref bool bNewRY) {
            try {
                string sValue = oAcc.Get(25);
                double dValue;
                string sPosition = oAcc.Get(26);
                if (sValue.Length != 0) {
                    dValue = MainFrame.GetParsedDouble(sValue);
                    int iPosition = -1;
                    // The alert test runs first, so if AlertOPL is set above WarningOPL every
                    // value below AlertOPL is Red and the yellow band can't be reached.
                    if (dValue < AppMain.PUB_oGlobalOptions.AlertOPL) {
                        if ((iPosition = (int)MainFrame.GetParsedDouble(sPosition)) != 0) {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Red;
                            bNewRY = true;
                        } else {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Gray;
                        }
                    } else if (dValue < AppMain.PUB_oGlobalOptions.WarningOPL) {
                        if (iPosition == -1) {
                            iPosition = (int)MainFrame.GetParsedDouble(sPosition);
                        }
                        if (iPosition != 0) {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Yellow;
                            bNewRY = true;
                        } else {
                            oAcc.PUB_oAlertOPL = RMSAlertType.Gray;
                        }
                    } else {
                        oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                    }
                } else {
                    oAcc.PUB_oAlertOPL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertOPL;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return oAcc.PUB_oAlertOPL;
            }
        }
        /// <summary>
        /// Same less-than grading as ProcessOPL, but on a different account field with AlertPL and
        /// WarningPL, storing into PUB_oAlertPL. A value equal to a threshold falls into the milder
        /// band because the tests are strict.
        /// </summary>
        public static RMSAlertType ProcessPL(AccountRecord oAcc, ref bool bNewRY) {
            try {
                string sValue = oAcc.Get(17);
                double dValue;
                string sPosition = oAcc.Get(26);
                if (sValue.Length != 0) {
                    dValue = MainFrame.GetParsedDouble(sValue);
                    int iPosition = -1;
                    if (dValue < AppMain.PUB_oGlobalOptions.AlertPL) {
                        if ((iPosition = (int)MainFrame.GetParsedDouble(sPosition)) != 0) {
                            oAcc.PUB_oAlertPL = RMSAlertType.Red;
                            bNewRY = true;
                        } else {
                            oAcc.PUB_oAlertPL = RMSAlertType.Gray;
                        }
                    } else if (dValue < AppMain.PUB_oGlobalOptions.WarningPL) {
                        if (iPosition == -1) {
                            iPosition = (int)MainFrame.GetParsedDouble(sPosition);
                        }
                        if (iPosition != 0) {
                            oAcc.PUB_oAlertPL = RMSAlertType.Yellow;
                            bNewRY = true;
                        } else {
                            oAcc.PUB_oAlertPL = RMSAlertType.Gray;
                        }
                    } else {
                        oAcc.PUB_oAlertPL = RMSAlertType.Green;
                    }
                } else {
                    oAcc.PUB_oAlertPL = RMSAlertType.Green;
                }
                return oAcc.PUB_oAlertPL;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return oAcc.PUB_oAlertPL;
            }
        }
        /// <summary>
        /// Returns Red if any position listed for the account has a nonzero whole quantity, and
        /// Gray when the list is null, empty or holds only zero or empty quantities. Only the keys
        /// of the account's sorted list are used; each is looked up in the shared position store.
        /// </summary>
        private static RMSAlertType FurtherProcessAlert(AccountRecord oAcc) {
            try {
                int iQty;
                string sQty;
                PositionRecord oPos;
                SortedList<string, string> oPositions;
                // A null position list means there is nothing to check, so the account is treated
                // as having no open position.
                if ((oPositions = oAcc.PUB_oPositions) == null) {
                    return RMSAlertType.Gray;
                }
                for (int i = 0; i < oPositions.Count; i++) {
                    // The lookup's return value is not tested, so the loop reads the quantity from
                    // whatever record the store hands back.
                    AppMain.PUB_oPositionStore.Contains(oPositions.Keys[i], out oPos);
                    sQty = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sQty)) {
                        // The quantity is truncated to an int before the zero test, so a quantity
                        // between -1 and 1 counts as zero.
                        iQty = (int)MainFrame.GetParsedDouble(sQty);
                        if (iQty != 0) {
                            return RMSAlertType.Red;
                        }
                    }
                }
                return RMSAlertType.Gray;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return RMSAlertType.Gray;
            }
        }
        /// <summary>
        /// Colours a row from a profit/loss value and a percentage loss, which is negated before
        /// comparison so that a larger loss gives a more negative number. Only a negative
        /// profit/loss is graded; zero, positive or empty inputs colour the row Normal. Example
        /// with HighLossTo -10 and ProfitFrom -2: a percentage of 12 becomes -12 and reaches the
        /// alert band, 1 becomes -1 and is green, 5 becomes -5 and is yellow. In the alert band the
        /// row is red only if the account holds a nonzero position, otherwise the no-position grey.
        /// </summary>
        private void ProcessPcLoss(CellRow oRow, string sAccKey, AccountRecord oAcc, string sPNL, string sPcLoss) {
            try {
                if (sPNL.Length != 0 && sPcLoss.Length != 0) {
                    double dPNL = MainFrame.GetParsedDouble(sPNL);
                    double dPcLoss = -MainFrame.GetParsedDouble(sPcLoss);
                    if (dPNL < 0d) {
                        // The high-loss test is checked first, so it wins over the profit test if
                        // the two thresholds overlap.
                        if (dPcLoss <= AppMain.PUB_oGlobalOptions.HighLossTo) {
                            if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                                UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                            } else {
                                UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                            }
                        } else if (dPcLoss >= AppMain.PUB_oGlobalOptions.ProfitFrom) {
                            UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                        } else {
                            UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                        }
                    } else {
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    }
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Grades the account balance with less-than-or-equal against HighLossToAB and
        /// greater-than-or-equal against ProfitFromAB, yellow in between; an empty value is green.
        /// A value equal to either threshold is caught by that threshold, the alert one first.
        /// </summary>
        private void ProcessAccBal(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAccBal) {
            try {
                if (sAccBal.Length != 0) {
                    double dAccBal = MainFrame.GetParsedDouble(sAccBal);
                    if (dAccBal <= AppMain.PUB_oGlobalOptions.HighLossToAB) {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        } else {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    } else if (dAccBal >= AppMain.PUB_oGlobalOptions.ProfitFromAB) {
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    } else {
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Same three-band grading as ProcessAccBal, using HighLossToNOV and ProfitFromNOV on the
        /// value passed in. Alert-band rows go red or grey depending on whether the account has a
        /// nonzero position.
        /// </summary>
        private void ProcessNOV(CellRow oRow, string sAccKey, AccountRecord oAcc, string sNOV) {
            try {
                if (sNOV.Length != 0) {
                    double dNOV = MainFrame.GetParsedDouble(sNOV);
                    if (dNOV <= AppMain.PUB_oGlobalOptions.HighLossToNOV) {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        } else {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    } else if (dNOV >= AppMain.PUB_oGlobalOptions.ProfitFromNOV) {
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    } else {
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Same three-band grading, with HighLossToAM and ProfitFromAM as the limits for the value
        /// passed in.
        /// </summary>
        private void ProcessAM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAM) {
            try {
                if (sAM.Length != 0) {
                    double dAM = MainFrame.GetParsedDouble(sAM);
                    if (dAM <= AppMain.PUB_oGlobalOptions.HighLossToAM) {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        } else {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    } else if (dAM >= AppMain.PUB_oGlobalOptions.ProfitFromAM) {
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    } else {
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Same three-band grading, with HighLossToSM and ProfitFromSM as the limits for the value
        /// passed in.
        /// </summary>
        private void ProcessSM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sSM) {
            try {
                if (sSM.Length != 0) {
                    double dSM = MainFrame.GetParsedDouble(sSM);
                    if (dSM <= AppMain.PUB_oGlobalOptions.HighLossToSM) {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                            UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                        } else {
                            UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                        }
                    } else if (dSM >= AppMain.PUB_oGlobalOptions.ProfitFromSM) {
                        UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    } else {
                        UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                    }
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Computes the same larger-of-two percentage as ProcessQLNew but colours the row instead
        /// of returning a level. Unlike ProcessQLNew, only the alert band looks at positions; the
        /// warning band is always yellow here whether or not a position is open. Empty fields, or
        /// both bases zero, colour the row green.
        /// </summary>
        private void ProcessQL(CellRow oRow, string sAccKey, AccountRecord oAcc) {
            try {
                string sBase1, sBase2, sUsed1, sUsed2;
                double dBase1, dBase2, dUsed1, dUsed2, dPercent2;
                double dPercent = double.MinValue;
                sBase1 = oAcc.Get(20);
                sBase2 = oAcc.Get(21);
                sUsed1 = oAcc.Get(34);
                sUsed2 = oAcc.Get(32);
                if (sBase1.Length == 0 || sBase2.Length == 0 || sUsed1.Length == 0 || sUsed2.Length == 0) {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }
                dBase1 = MainFrame.GetParsedDouble(sBase1);
                dBase2 = MainFrame.GetParsedDouble(sBase2);
                dUsed1 = MainFrame.GetParsedDouble(sUsed1);
                dUsed2 = MainFrame.GetParsedDouble(sUsed2);
                if (dBase1 != 0d) {
                    dPercent = dUsed1 / dBase1 * 100d;
                }
                if (dBase2 != 0d) {
                    dPercent2 = dUsed2 / dBase2 * 100d;
                    if (dPercent2 > dPercent) {
                        dPercent = dPercent2;
                    }
                }
                if (dPercent == double.MinValue) {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                    return;
                }
                // Strict greater-than: a percentage exactly equal to AlertQL falls to the warning
                // test, and one equal to WarningQL is green.
                if (dPercent > AppMain.PUB_oGlobalOptions.AlertQL) {
                    if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
                        UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
                    } else {
                        UpdateCell(oRow, PRI_oTxtGrey, sAccKey, AppMain.PUB_oGlobalOptions.AlertNoPositionColor);
                    }
                } else if (dPercent > AppMain.PUB_oGlobalOptions.WarningQL) {
                    UpdateCell(oRow, PRI_oTxtYellow, sAccKey, AppMain.PUB_oGlobalOptions.WarningColor);
                } else {
                    UpdateCell(oRow, PRI_oTxtGreen, sAccKey, AppMain.PUB_oGlobalOptions.NormalColor);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Colour counterpart of FurtherProcessAlert: AlertColor when some listed position has a
        /// nonzero whole quantity, otherwise AlertNoPositionColor, which is also returned on a null
        /// list or an exception. Callers compare the result with AlertColor to choose between the
        /// red and grey boxes.
        /// </summary>
        private Color FurtherProcessHighLossColor(string sAccKey, AccountRecord oAcc) {
            try {
                int iQty;
                string sQty;
                PositionRecord oPos;
                SortedList<string, string> oPositions;
                if ((oPositions = oAcc.PUB_oPositions) == null) {
                    return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
                }
                for (int i = 0; i < oPositions.Count; i++) {
                    AppMain.PUB_oPositionStore.Contains(oPositions.Keys[i], out oPos);
                    sQty = oPos.Get(9);
                    if (!MainFrame.IsEmpty(sQty)) {
                        iQty = (int)MainFrame.GetParsedDouble(sQty);
                        if (iQty != 0) {
                            return AppMain.PUB_oGlobalOptions.AlertColor;
                        }
                    }
                }
                return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
            }
        }
        /// <summary>
        /// Decrements a counter and shows it in the box, resetting the box to the system control
        /// colour when it reaches zero. A counter that would go below zero is held at 0 and the box
        /// text is left unchanged.
        /// </summary>
        private void UpdateTextBoxMinusOne(ref int iCount, System.Windows.Forms.TextBox oBox) {
            try {
                iCount = iCount - 1;
                if (iCount < 0) {
                    iCount = 0;
                    return;
                }
                if (iCount == 0 && oBox.BackColor != SystemColors.Control) {
                    oBox.BackColor = SystemColors.Control;
                }
                oBox.Text = iCount.ToString();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Increments a counter and shows it, paints both the box and the row in the given colour,
        /// and writes sValue into the row's alert-state cell. The colour assignments are skipped
        /// when they already match.
        /// </summary>
        private void UpdateTextBoxPlusOne(ref int iCount, System.Windows.Forms.TextBox oBox, CellRow oRow, Color oColor, string sValue) {
            try {
                iCount = iCount + 1;
                oBox.Text = iCount.ToString();
                if (oBox.BackColor != oColor) {
                    oBox.BackColor = oColor;
                }
                if (oRow.BackColor != oColor) {
                    oRow.BackColor = oColor;
                }
                // GDHALERTSTATE must already hold the column index set by MarkAccess, or this
                // indexes the wrong cell.
                oRow.Cells[GDHALERTSTATE].Value = sValue;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Caches the index of the "Alert State" column; every method here that reads or writes
        /// Cells[GDHALERTSTATE] relies on this having run first.
        /// </summary>
        private void MarkAccess() {
            try {
                GDHALERTSTATE = PRI_oGrid.Columns.IndexOf("Alert State");
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Walks every data row. When negative-value colours changed, each row is recoloured
        /// through UpdateNegColor, and the summary row, if shown, is recoloured inside the same
        /// loop, so once per data row. When alert colours changed, each row that has a stored level
        /// is repainted with that level's current option colour; rows with no tag keep their
        /// colour.
        /// </summary>
        private void UpdateRMSColors(bool bChanged, bool bNegChanged) {
            try {
                Xceed.Grid.DataRow oRow;
                int iCount = PRI_oGrid.DataRows.Count;
                for (int i = 0; i < iCount; i++) {
                    oRow = PRI_oGrid.DataRows[i];
                    if (bNegChanged) {
                        UpdateNegColor(oRow);
                        if (PRI_bSummary) {
                            UpdateNegColor(PRI_oSRow);
                        }
                    }
                    // The tag is the level written by UpdateNumbers, so the row colour follows the
                    // stored level rather than the cell's text.
                    if (bChanged && oRow.Cells[GDHALERTSTATE].Tag != null) {
                        switch ((RMSAlertType)oRow.Cells[GDHALERTSTATE].Tag) {
                        case RMSAlertType.Red:
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
                            break;
                        case RMSAlertType.Yellow:
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
                            break;
                        case RMSAlertType.Green:
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
                            break;
                        case RMSAlertType.Gray:
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
                            break;
                        }
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Brings the four counter boxes' back colours in line with the current option colours and
        /// returns true if at least one box had to change. Returns false when nothing changed or
        /// when an exception is logged.
        /// </summary>
        private bool UpdateRMSBoxColors() {
            try {
                bool bChanged = false;
                if (PRI_oTxtRed.BackColor != AppMain.PUB_oGlobalOptions.AlertColor) {
                    PRI_oTxtRed.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
                    bChanged = true;
                }
                if (PRI_oTxtYellow.BackColor != AppMain.PUB_oGlobalOptions.WarningColor) {
                    PRI_oTxtYellow.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
                    bChanged = true;
                }
                if (PRI_oTxtGreen.BackColor != AppMain.PUB_oGlobalOptions.NormalColor) {
                    PRI_oTxtGreen.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
                    bChanged = true;
                }
                if (PRI_oTxtGrey.BackColor != AppMain.PUB_oGlobalOptions.AlertNoPositionColor) {
                    PRI_oTxtGrey.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
                    bChanged = true;
                }
                return bChanged;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        /// <summary>
        /// Moves a row from its previous level to oType: the old level's counter is decremented,
        /// the tag is replaced, and the new level's counter, box and row colour are updated. If the
        /// tag already holds oType nothing happens, so repeated calls with the same level do not
        /// inflate the counts. A row with no tag is treated as new, gets no decrement, and never
        /// plays a sound.
        /// </summary>
        private void UpdateNumbers(CellRow oRow, AccountRecord oAcc, bool bNewRY, RMSAlertType oType) {
            try {
                object oTag;
                RMSAlertType oOldType;
                bool bHadType;
                if ((oTag = oRow.Cells[GDHALERTSTATE].Tag) != null) {
                    oOldType = (RMSAlertType)oTag;
                    if (oOldType == oType) {
                        return;
                    }
                    bHadType = true;
                } else {
                    // Green is only a placeholder; bHadType false keeps it from being decremented
                    // or used in the sound tests.
                    oOldType = RMSAlertType.Green;
                    bHadType = false;
                }
                if (bHadType) {
                    switch (oOldType) {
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
                // The tag is set before the increment so a later call sees the new level even if
                // the box update fails.
                oRow.Cells[GDHALERTSTATE].Tag = oType;
                switch (oType) {
                case RMSAlertType.Green:
                    UpdateTextBoxPlusOne(ref PRI_iGreen, PRI_oTxtGreen, oRow, AppMain.PUB_oGlobalOptions.NormalColor, "2");
                    break;
                case RMSAlertType.Gray:
                    UpdateTextBoxPlusOne(ref PRI_iGray, PRI_oTxtGrey, oRow, AppMain.PUB_oGlobalOptions.AlertNoPositionColor, "3");
                    break;
                case RMSAlertType.Yellow:
                    UpdateTextBoxPlusOne(ref PRI_iYellow, PRI_oTxtYellow, oRow, AppMain.PUB_oGlobalOptions.WarningColor, "1");
                    // The warning sound plays only when the row had a level before, that level was
                    // not Red, and the account does not already report yellow. Example: Green to
                    // Yellow can sound; Red to Yellow never does.
                    if (bHadType && oOldType != RMSAlertType.Red && !oAcc.IsAlreadyYellow()) {
                        MainFrame.doPlaySound("Yellow accounts in RMS warning threshold");
                    }
                    break;
                case RMSAlertType.Red:
                    UpdateTextBoxPlusOne(ref PRI_iRed, PRI_oTxtRed, oRow, AppMain.PUB_oGlobalOptions.AlertColor, "0");
                    // The alert sound plays on a change to Red from any earlier level, unless the
                    // account already reports red.
                    if (bHadType && !oAcc.IsAlreadyRed()) {
                        MainFrame.doPlaySound("Red accounts in RMS alert threshold");
                    }
                    break;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Paints a row and records the account key in the chosen box's key set, kept in the box's
        /// Tag, with the box showing the set's size. The key is then removed from the first other
        /// box in PRI_oPnlText that holds it, whose count is refreshed and whose colour is reset
        /// when it empties. This keeps each key in at most one box, and the loop relies on that by
        /// stopping at the first match. Inactive accounts are hidden when hiding is allowed, and a
        /// hidden account is taken out of this box's set instead of being added.
        /// </summary>
        private void UpdateCell(Row oRow, System.Windows.Forms.TextBox oText, string sAccKey, Color oColor) {
            try {
                Hashtable oKeys;
                bool bHidden = false;
                if (AppMain.PUB_oAccountStore.IsInactive(sAccKey)) {
                    // The inactive colour is set first, but the assignment below replaces it
                    // whenever oColor differs.
                    oRow.BackColor = AppMain.PUB_oGlobalOptions.InactiveAccountColor;
                    if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts()) {
                        oRow.Visible = false;
                        bHidden = true;
                    } else {
                        oRow.Visible = true;
                    }
                } else if (!oRow.Visible) {
                    oRow.Visible = true;
                }
                if (oRow.BackColor != oColor) {
                    oRow.BackColor = oColor;
                }
                oKeys = oText.Tag as Hashtable;
                // A new set is attached to the box only when the key is added; for a hidden
                // account the box keeps no set and shows 0.
                if (oKeys == null) {
                    oKeys = new Hashtable();
                    if (!bHidden) {
                        oKeys.Add(sAccKey, null);
                        oText.Tag = oKeys;
                    }
                } else if (bHidden) {
                    oKeys.Remove(sAccKey);
                } else {
                    // A key already in this box means the account hasn't changed box, so the
                    // counts and colours are left as they are.
                    if (oKeys.ContainsKey(sAccKey)) {
                        return;
                    }
                    oKeys.Add(sAccKey, null);
                }
                oText.Text = oKeys.Count.ToString();
                if (oText.BackColor != oColor) {
                    oText.BackColor = oColor;
                }
                foreach (System.Windows.Forms.Control oControl in PRI_oPnlText.Controls) {
                    if (oControl != oText) {
                        oKeys = oControl.Tag as Hashtable;
                        if (oKeys != null && oKeys.ContainsKey(sAccKey)) {
                            oKeys.Remove(sAccKey);
                            oControl.Text = oKeys.Count.ToString();
                            if (oKeys.Count == 0) {
                                oControl.BackColor = SystemColors.Control;
                            }
                            return;
                        }
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Decides whether an account should stay in the grid. When inactive accounts may be hidden
        /// and this one is inactive, its row is taken out of the counters, the grid, the tag list
        /// and the account list, and false is returned so the caller does not buffer it. Otherwise
        /// true is returned; an exception also returns false.
        /// </summary>
        private bool UpdateActiveInactive(string sAccKey) {
            try {
                if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts()) {
                    if (AppMain.PUB_oAccountStore.IsInactive(sAccKey)) {
                        Xceed.Grid.DataRow oRow;
                        if (PRI_oTagList.TryGetValue(sAccKey, out oRow)) {
                            // The counter must be decremented while the row still carries its
                            // level tag, before the row is removed from the grid.
                            RemoveRowMinusOne(oRow);
                            PRI_oGrid.DataRows.Remove(oRow);
                            PRI_oTagList.Remove(sAccKey);
                            PRI_oAccounts.Remove(sAccKey);
                        }
                        return false;
                    }
                    return true;
                }
                return true;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        /// <summary>
        /// Undoes a row's contribution to the level counters by decrementing the counter named by
        /// its tag. A row with no tag was never counted and is left alone.
        /// </summary>
        private void RemoveRowMinusOne(Xceed.Grid.DataRow oRow) {
            try {
                object oTag;
                if ((oTag = oRow.Cells[GDHALERTSTATE].Tag) != null) {
                    switch ((RMSAlertType)oTag) {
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
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Always returns null.
        /// </summary>
        public string GetToken() {
            return null;
        }
        /// <summary>
        /// Runs ProcessAccountData once for each key collected since the last tick, then empties
        /// the buffer. If processing throws part way through, the error is logged and Clear is
        /// skipped, so all buffered keys are processed again on the next tick.
        /// </summary>
        public void HandleTimer() {
            try {
                foreach (string sAccKey in PRI_oBuffer.Keys) {
                    ProcessAccountData(sAccKey);
                }
                PRI_oBuffer.Clear();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// The base handler runs before the buffer is drained.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond) {
            try {
                base.OnTime(sTime, iLastSecond);
                HandleTimer();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Routes notifications by message number. Several numbers only add the key to PRI_oBuffer,
        /// so any number of notifications for one account between ticks leads to a single
        /// ProcessAccountData call. Messages arriving while the form is closing, or before
        /// PRI_sIBID is set, are dropped.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg) {
            try {
                string sKey = oMsg.sKey;
                if (this.Disposing || this.IsDisposed) {
                    return;
                }
                if (PRI_sIBID == null) {
                    return;
                }
                switch (oMsg.iMessage) {
                case 107:
                case 108:
                case 111:
                case 132:
                case 145:
                    // The buffer is used as a set of keys; its values stay null.
                    if (!PRI_oBuffer.ContainsKey(sKey)) {
                        PRI_oBuffer.Add(sKey, null);
                    }
                    break;
                case 140:
                    UpdateLastTradeTime(sKey);
                    break;
                case 109:
                case 110:
                case 146:
                    // UpdateActiveInactive runs first, so an account whose row it has just removed
                    // is not buffered.
                    if (UpdateActiveInactive(sKey) && !PRI_oBuffer.ContainsKey(sKey)) {
                        PRI_oBuffer.Add(sKey, null);
                    }
                    break;
                case 115:
                case 127:
                    // Only notifications for this dashboard's own key refresh the limits row.
                    if (sKey == PRI_sIBKey) {
                        UpdateIBLimits();
                    }
                    break;
                case 116:
                    AddIB(sKey);
                    break;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Refreshes the limits row from the store's current record for PRI_sIBKey and commits the
        /// edit. It does nothing if the store has no such record, and it expects the limits grid to
        /// already hold at least one row.
        /// </summary>
        private void UpdateIBLimits() {
            try {
                Xceed.Grid.DataRow oRow;
                IBRecord oIB;
                if (!AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIB)) {
                    return;
                }
                // The first data row is the one refreshed.
                oRow = PRI_oGdIB.DataRows[0];
                PopulateRowIB(PRI_sIBKey, oIB, oRow, true);
                // EndEdit is called after PopulateRowIB so the refreshed values are committed to
                // the row.
                oRow.EndEdit();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
