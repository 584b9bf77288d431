/*
 * Adds a set of trading-window features to one partial class of the order book form. A price
 * dialog lets the user type trade, lean, opening-indicator, average-fill, VWAP and settlement
 * prices, which are then pushed into the book and grid. Price alerts are kept in two sorted lists,
 * one for levels above the last trade and one for levels below, and each alert level is marked by
 * a paint handler hooked onto its grid price cell. Incoming prices are checked against both lists,
 * and matched levels are removed before a notice goes to the main frame. Further handlers paint
 * market-profile cells, rate-limit the exit-position button with a timer, toggle the account
 * panel, open a linked orders window and load the statistics drop-down from the form's fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Microsoft.VisualBasic;
using Xceed.Grid;
using static System.Convert;
using static System.IO.Path;
using static System.Math;
using static com.welteno.gallero.AppMain;
using static com.welteno.gallero.GlobalOptions;
using static com.welteno.gallero.MainFrame;
using MessageBox = System.Windows.Forms.MessageBox;
using static System.DateTime;
using static System.Drawing.Color;
using static System.Windows.Forms.HorizontalAlignment;
using static System.Windows.Forms.Application;

// ReSharper disable LoopCanBePartlyConvertedToQuery
// ReSharper disable AccessToModifiedClosure
// ReSharper disable TooWideLocalVariableScope
// ReSharper disable PossibleNullReferenceException
// ReSharper disable CollectionNeverUpdated.Global
// ReSharper disable RedundantBoolCompare
// ReSharper disable RedundantAssignment
// ReSharper disable RedundantTypeArgumentsOfMethod
#pragma warning disable 649

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        #region set price
        /// <summary>
        /// Opens a non-modal SetPrice dialog pre-filled from the grid's current average, last
        /// trade, lean, opening-indicator, VWAP and settlement cells; nothing happens until the
        /// book has been filled.
        /// </summary>
        void MnuSetPriceClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (!PRI_bFilled)
                    return;

                // A new dialog is created on every click, and its OK button is routed to
                // oPrice_OnOKClick, which reads the dialog back through the sender.
                var oPrice = new SetPrice();
                oPrice.OnOKClick += oPrice_OnOKClick;

                if (PRI_oAvgCell != null)
                    oPrice.PRI_oTxtAvgOpen.Text = PRI_oAvgCell.Value as string;

                // PRI_iLast is the display row of the last trade, and -1 means no trade row is
                // known, so the trade-price box stays blank.
                if (PRI_iLast != -1)
                    oPrice.PRI_oTxtTradePrice.Text = PRI_oGrid.DataRows[PRI_iLast].Cells["Price"].Value as string;

                if (PRI_oLeanCell != null)
                    oPrice.PRI_oTxtLeanPrice.Text = PRI_oLeanCell.Value as string;

                if (PRI_oOpenCell != null)
                    oPrice.PRI_oTxtOpeningInd.Text = PRI_oOpenCell.Value as string;

                if (PRI_oAvgCell != null)
                    oPrice.PRI_oTxtAvgOpen.Text = PRI_oAvgCell.Value as string;

                if (PRI_oVwapCell != null)
                    oPrice.PRI_oTxtVWAP.Text = PRI_oVwapCell.Value as string;

                if (PRI_oSettCell != null)
                    oPrice.PRI_oTxtSett.Text = PRI_oSettCell.Value as string;

                oPrice.Show();
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies each non-empty box of the SetPrice dialog to the book. Every value is first
        /// converted through GetInAPIFormat with the form's token, and a box whose conversion
        /// yields an empty string is skipped. The boxes are handled independently, so filling only
        /// VWAP changes only VWAP.
        /// </summary>
        void oPrice_OnOKClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // The sender is the dialog that raised OnOKClick, because MnuSetPriceClick
                // subscribes this handler on each dialog it creates.
                var oPrice = oSender as SetPrice;

                if (oPrice.PRI_oTxtTradePrice.Text.Length > 0) // trade
                {
                    string sPrice = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtTradePrice.Text);
                    if (sPrice.Length > 0)
                    {
                        double dPrice = ToDouble(sPrice);
                        // A typed trade price is fed to the bookkeeper as a trade of quantity 1 at
                        // that price.
                        PRI_oBookKeeper.updateTrade(dPrice, 1);
                    }
                }

                if (oPrice.PRI_oTxtLeanPrice.Text.Length > 0) //Lean price 
                {
                    string sPrice = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtLeanPrice.Text);
                    if (sPrice.Length > 0)
                    {
                        // The hold field is set first and then read back by SetLeanPrice, so the
                        // applied lean price is whatever SetLeanPriceHold stored.
                        SetLeanPriceHold(sPrice);
                        SetLeanPrice(PRI_sLeanPriceHold);
                    }
                }

                if (oPrice.PRI_oTxtOpeningInd.Text.Length > 0) // opening indicator
                {
                    string sOpeningInd = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtOpeningInd.Text);
                    if (sOpeningInd.Length > 0)
                    {
                        double dOpeningInd = ToDouble(sOpeningInd);
                        // The typed opening indicator is mapped to a display row through the
                        // bookkeeper's price-to-row lookup and then BookToDisplay.
                        int iOpenInd = BookToDisplay(PRI_oBookKeeper.row(dOpeningInd));
                        // Only a change of row triggers a redraw. A different price that falls on
                        // the same row leaves PRI_sOpenInd unchanged as well.
                        if (iOpenInd != PRI_iOpenInd) // row changed
                        {
                            PRI_sOpenInd = sOpeningInd;
                            // ClearOpenInd runs while PRI_iOpenInd still holds the previous row,
                            // and UpdateOpenInd runs only after the new row is stored.
                            ClearOpenInd();
                            PRI_iOpenInd = iOpenInd;
                            UpdateOpenInd();
                        }
                    }
                }

                if (oPrice.PRI_oTxtAvgOpen.Text.Length > 0) // avg fill price
                {
                    string sPrice = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtAvgOpen.Text);
                    if (sPrice.Length > 0)
                    {
                        UpdateAvgOpenFillPrice(sPrice);
                    }
                }

                if (oPrice.PRI_oTxtVWAP.Text.Length > 0) // VWAP
                {
                    string sVWAP = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtVWAP.Text);
                    if (sVWAP.Length > 0)
                    {
                        SetVwapHold(sVWAP);
                        UpdateVwap(PRI_sVwapHold);
                    }
                }

                if (oPrice.PRI_oTxtSett.Text.Length > 0) // settlement price
                {
                    string sSettPrice = GetInAPIFormat(PRI_sToken, oPrice.PRI_oTxtSett.Text);
                    if (sSettPrice.Length > 0)
                    {
                        UpdateSettPrice(sSettPrice);
                    }
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region exit pos button enabling
        /// <summary>
        /// Enables or disables the first CustomButton on the lower panel whose Operation is
        /// "CAN_FLT". Controls are scanned from last to first, and the loop stops at the first
        /// match, so only one such button is changed.
        /// </summary>
        void EnDisExitPosButton(bool bEnabled)
        {
            try
            {
                for(int i = PRI_oPnlDown.Controls.Count-1; i>=0; i-- )
                {
                    var oBtn = PRI_oPnlDown.Controls[i] as CustomButton;
                    if (oBtn != null && oBtn.Operation == "CAN_FLT")
                    {
                        oBtn.Enabled = bEnabled;
                        break;
                    }
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Passing false disables the exit-position button and starts PRI_oTmExitPos, and
        /// TmExitPosTick re-enables the button later. Passing true stops the timer and re-enables
        /// the button at once.
        /// </summary>
        void EnDisExitPos(bool bEnable)
        {
            try
            {
                if (!bEnable) // disable exit pos button for some time interval
                {
                    // While the timer is already running, another disable request is ignored, so
                    // the wait is not restarted by repeated calls.
                    if (!PRI_oTmExitPos.Enabled)
                    {
                        PRI_oTmExitPos.Enabled = true;
                        EnDisExitPosButton(false);
                    }
                }
                else // cancel the timer being running currently
                {
                    PRI_oTmExitPos.Enabled = false;
                    EnDisExitPosButton(true);
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fires once per delay: the timer is switched off here so it does not tick again until
        /// EnDisExitPos(false) starts it anew.
        /// </summary>
        void TmExitPosTick(object oSender, System.EventArgs oArgs) // stop the timer and enable the exit pos button after the delay
        {
            try
            {
                PRI_oTmExitPos.Enabled = false;
                EnDisExitPosButton(true);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region alert
        /// <summary>
        /// Reports whether the grid's current row carries a price alert in either list. sPrice
        /// receives the row's displayed price text whenever a current row exists, even when the
        /// result is false, and it stays null when there is no current row or the lookup throws.
        /// </summary>
        bool IsAlertHere(out string sPrice)
        {
            sPrice = null;
            try
            {
                DataRow oRow;

                if ((oRow = PRI_oGrid.CurrentRow as DataRow) == null)
                    return false;

                sPrice = oRow.Cells["Price"].Value as string;
                // Alerts are keyed by the bookkeeper's numeric price for the row, not by the
                // displayed text, so the display row is first mapped back to a book row.
                double dPrice = PRI_oBookKeeper.price(DisplayToBook(oRow.Index));

                if (!PRI_oPriceAlertUp.ContainsKey(dPrice) && !PRI_oPriceAlertDown.ContainsKey(dPrice))
                    return false;

                return true;
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        void MnuSetPriceAlertClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TrySetPriceAlert();
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Toggles an alert at the price of the grid's current row. Returns false when no data row
        /// is current, otherwise whatever TrySetPriceAlert2 returns.
        /// </summary>
        bool TrySetPriceAlert()
        {
            try
            {
                DataRow oRow;

                if ((oRow = PRI_oGrid.CurrentRow as DataRow) == null)
                    return false;

                double dPrice = PRI_oBookKeeper.price(DisplayToBook(oRow.Index));

                return TrySetPriceAlert2(dPrice);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Toggles an alert at dPrice: it adds one when the price has none and removes it from both
        /// lists when it has one. The price's row must be on screen, a last-trade row must be
        /// known, and the price must differ from the last trade, otherwise nothing changes and
        /// false is returned.
        /// </summary>
        bool TrySetPriceAlert2(double dPrice)
        {
            try
            {
                Cell oCell;
                // Converts the price to a display row and only accepts rows inside 0..PRI_iRows-1,
                // because the paint handler is hooked on that row's price cell.
                int iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));

                if (iRow >= 0 && iRow < PRI_iRows)
                    oCell = PRI_oGrid.DataRows[iRow].Cells["Price"];
                else
                    return false;

                if (PRI_iLast < 0 || PRI_iLast >= PRI_iRows)
                    return false;

                double dLastPrice = PRI_oBookKeeper.price(DisplayToBook(PRI_iLast));

                // An alert at the last traded price has no direction, so it is refused.
                if (dLastPrice == dPrice)
                    return false;

                if (!PRI_oPriceAlertUp.ContainsKey(dPrice) && !PRI_oPriceAlertDown.ContainsKey(dPrice))
                {
                    // The list is chosen by where the level sits relative to the last trade. For
                    // example, with a last trade at 100.5, an alert at 100.0 goes into the down
                    // list and is outlined in the negative net-change colour, while an alert at
                    // 101.0 goes into the up list.
                    if (dLastPrice > dPrice)
                    {
                        // Only the keys matter; the string value is stored as null.
                        PRI_oPriceAlertDown[dPrice] = null;
                        oCell.Paint += oAlertCell_DownPaint;
                    }
                    else
                    {
                        PRI_oPriceAlertUp[dPrice] = null;
                        oCell.Paint += oAlertCell_UpPaint;
                    }
                    // Forces the cell to repaint so the outline added by the paint handler shows
                    // immediately.
                    oCell.Invalidate();
                }
                else
                {
                    // The price is in exactly one list, so only the matching Remove succeeds and
                    // unhooks its handler; the other call finds no key and does nothing.
                    RemovePrice(PRI_oPriceAlertUp, dPrice, true);
                    RemovePrice(PRI_oPriceAlertDown, dPrice, false);
                }
                return true;
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Fires alerts that dPrice has reached. Up alerts trigger at or above their level and down
        /// alerts at or below it, and only one direction is handled per call, with the up list
        /// checked first.
        /// </summary>
        void CheckAlertHit(double dPrice)
        {
            try
            {
                // SortedList keeps keys ascending, so Keys[0] is the lowest up alert; if even that
                // is not reached, none is.
                if (PRI_oPriceAlertUp.Count > 0 && dPrice >= PRI_oPriceAlertUp.Keys[0])
                {
                    var oTemp = new List<double>();
                    oTemp.Add(PRI_oPriceAlertUp.Keys[0]);

                    // Walks upward while levels are still at or below dPrice. For example, with up
                    // alerts 101, 102 and 104 and a price of 102.5, the walk collects 101 and 102,
                    // then stops at 104.
                    for (int i = 1, j = PRI_oPriceAlertUp.Count; i < j; i++)
                    {
                        if (dPrice >= PRI_oPriceAlertUp.Keys[i])
                            oTemp.Add(PRI_oPriceAlertUp.Keys[i]);
                        else
                            break;
                    }

                    RemovePrices(PRI_oPriceAlertUp, oTemp, true);
                    // The notice uses the incoming price, not the alert level, and one notice is
                    // shown however many levels were collected.
                    ShowAlert(dPrice, true);
                }
                else if(PRI_oPriceAlertDown.Count > 0 && dPrice <= PRI_oPriceAlertDown.Keys[PRI_oPriceAlertDown.Count-1])
                {
                    var oTemp = new List<double>();
                    int iCount = PRI_oPriceAlertDown.Count - 1;
                    oTemp.Add(PRI_oPriceAlertDown.Keys[iCount]);

                    for (int i = iCount -1; i>=0; i--)
                    {
                        if (dPrice <= PRI_oPriceAlertDown.Keys[i])
                            oTemp.Add(PRI_oPriceAlertDown.Keys[i]);
                        else
                            break;
                    }

                    RemovePrices(PRI_oPriceAlertDown, oTemp, false);
                    ShowAlert(dPrice, false);
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends the symbol, the displayed price text of dPrice's row and the direction to the main
        /// frame. When the price's row is off screen, no notice is shown.
        /// </summary>
        void ShowAlert(double dPrice, bool bUp)
        {
            try
            {
                int row = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                if (row >= 0 && row < PRI_iRows)
                {
                    PUB_oMainFrame.ShowPriceAlert(PRI_oTxtSymbol.Text, PRI_oGrid.DataRows[row].Cells["Price"].Value as string, bUp);
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes each listed price from oList and unhooks the matching paint handler from its
        /// price cell. Prices that are not in the list are skipped, and a removed price whose row
        /// is off screen loses its key but has no cell to repaint.
        /// </summary>
        void RemovePrices(SortedList<double, string> oList, List<double> oPrices, bool bUp)
        {
            try
            {
                Cell oCell;
                int iRow;

                // oPrices is a separate list, so removing keys from oList inside this loop does
                // not disturb the enumeration.
                foreach (var dValue in oPrices)
                {
                    if (oList.Remove(dValue))
                    {
                        iRow = BookToDisplay(PRI_oBookKeeper.row(dValue));
                        if (iRow >= 0 && iRow < PRI_iRows)
                        {
                            oCell = PRI_oGrid.DataRows[iRow].Cells["Price"];
                            if (bUp)
                            {
                                oCell.Paint -= oAlertCell_UpPaint;
                            }
                            else
                            {
                                oCell.Paint -= oAlertCell_DownPaint;
                            }
                            oCell.Invalidate();
                        }
                    }
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Single-price form of RemovePrices: it does nothing when dPrice is not in oList, and it
        /// returns after removing the key when the row is off screen.
        /// </summary>
        void RemovePrice(SortedList<double, string> oList, double dPrice, bool bUp)
        {
            try
            {
                if (oList.Remove(dPrice))
                {
                    Cell oCell;
                    int iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                    if (iRow >= 0 && iRow < PRI_iRows)
                    {
                        oCell = PRI_oGrid.DataRows[iRow].Cells["Price"];
                    }
                    else
                        return;

                    if (bUp)
                    {
                        oCell.Paint -= oAlertCell_UpPaint;
                    }
                    else
                    {
                        oCell.Paint -= oAlertCell_DownPaint;
                    }

                    oCell.Invalidate();
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region MP highlight cell
        /// <summary>
        /// Cycles a manual colour mark on the current row's cell in the given profile's column:
        /// Empty goes to Red, Red to Lime and Lime back to Empty, and oMPCell_Paint draws it as an
        /// outline. It acts only when PRI_bMP is set and the cell holds MPData, and it returns
        /// false on every path.
        /// </summary>
        bool HighlightMPCell(MP oMP)
        {
            try
            {
                if (!PRI_bMP)
                    return false;

                DataRow oRow;
                if ((oRow = PRI_oGrid.CurrentRow as DataRow) == null)
                    return false;

                Cell oCell = oRow.Cells[oMP.PRI_iCol];

                var oData = oCell.Tag as MPData;
                if (oData == null)
                    return false;

                // A colour outside the three states is left as it is and the cell is not
                // invalidated.
                if (oData.oColor == Empty)
                {
                    oData.oColor = Red;
                    oCell.Invalidate();
                }
                else if (oData.oColor == Red)
                {
                    oData.oColor = Lime;
                    oCell.Invalidate();
                }
                else if (oData.oColor == Lime)
                {
                    oData.oColor = Empty;
                    oCell.Invalidate();
                }
                
                return false;
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion

        #region mp cell paint
        /// <summary>
        /// Paints one market-profile cell from its MPData and the column's MP in layers:
        /// background, then volume histogram, volume number and bid/ask bar, then TPO text or a POC
        /// fill, then the manual outline and finally the midpoint marker.
        /// </summary>
        void oMPCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                int iRow;
                var iVisualVol1 = 0;

                Cell oCell = oSender as Cell;

                var oLocalData = oCell.Tag as MPData;
                var oMP = oCell.ParentColumn.Tag as MP;

                if (oLocalData == null)
                    return;

                // The background is filled by hand, so the grid's own text and background are
                // covered by this painting.
                oArgs.Graphics.FillRectangle(new SolidBrush(oCell.BackColor), oArgs.ClientRectangle);

                // Base rectangle for the volume bars: shifted 2 px left, 5 px narrower and 4 px
                // taller than the cell's client area.
                var oVolRect = new Rectangle(oArgs.ClientRectangle.X - 2, oArgs.ClientRectangle.Y, oArgs.ClientRectangle.Width - 5, oArgs.ClientRectangle.Height + 4);
                iRow = oCell.ParentRow.Index;

                Color oColor;
                bool bPOCcell;
                // Colour choice: a row that is both POC and vPOC, with both shown, is LimeGreen.
                // Otherwise the POC or vPOC colour from global options is used, and any other row
                // keeps the cell's fore colour.
                if (iRow == oMP.PRI_iPOC && PRI_bShowPOC &&
                    iRow == oMP.PRI_ivPOC && PRI_bShowVPOC)
                {
                    oColor = LimeGreen;
                    bPOCcell = true;
                }
                else if (iRow == oMP.PRI_iPOC && PRI_bShowPOC)
                {
                    oColor = AppMain.PUB_oGlobalOptions.MarketProfilePOCColor;
                    bPOCcell = true;
                }
                else if (iRow == oMP.PRI_ivPOC && PRI_bShowVPOC)
                {
                    oColor = AppMain.PUB_oGlobalOptions.MarketProfilevPOCColor;
                    bPOCcell = true;
                }
                else
                {
                    oColor = oCell.ForeColor;
                    bPOCcell = false;
                }

                // Volume drawing needs a volume POC row, since that row's cell in the same column
                // supplies the maximum volume every bar is scaled against.
                if (oMP.PRI_ivPOC != -1)
                {
                    if (PRI_bShowVolHst || PRI_bShowVolNum || PRI_bBidAskDom)
                    {
                        //max is on row
                        Cell oCellMaxVol = ((CellRow) PRI_oGrid.DataRows[oMP.PRI_ivPOC]).Cells[oMP.PRI_iCol];
                        var oLocalDataMaxVol = (MPData) oCellMaxVol.Tag;
                        // Without data at the maximum row the whole paint stops here, so no TPO
                        // text, outline or midpoint is drawn either.
                        if (oLocalDataMaxVol == null)
                            return;

                        // Both volumes combine a stored part and a real-time part.
                        double dMaxVol = oLocalDataMaxVol.dVol + oLocalDataMaxVol.dVolRealTime;
                        double dActualVol = oLocalData.dVol + oLocalData.dVolRealTime;

                        if (PRI_bShowVolNum)
                        {
                            // Space for the number is reserved from the width of the maximum
                            // volume's text, so numbers on every row line up and the bar is
                            // shortened by the same amount.
                            iVisualVol1 = (int) (oArgs.Graphics.MeasureString(dMaxVol.ToString(),
                                PRI_oGrid.Font).Width + 1);
                            oVolRect.Width = oVolRect.Width - iVisualVol1;
                            StringFormat oFormat = oCell.GetStringFormatToPaint();
                            oFormat.Alignment = StringAlignment.Far;
                            // The number is right-aligned across the full column width, inside the
                            // strip removed from the bar rectangle.
                            oArgs.Graphics.DrawString(dActualVol.ToString(), PRI_oGrid.Font,
                                new SolidBrush(oColor),
                                new Rectangle(oArgs.ClientRectangle.X, oArgs.ClientRectangle.Y,
                                    oCell.ParentColumn.Width, oArgs.ClientRectangle.Height), oFormat);
                        }

                        if (PRI_bShowVolHst)
                        {
                            // The bar width is proportional to volume. For example, a volume of 50
                            // against a maximum of 200 with a 100 px rectangle gives Round(0.25 ×
                            // 100) = 25 px.
                            oVolRect.Width = (int) Round(dActualVol / dMaxVol * oVolRect.Width);
                            if (oVolRect.Width > 0)
                            {
                                // POC and vPOC rows draw their bar in the highlight colour chosen
                                // above; other rows use PRI_oMPColor.
                                if (bPOCcell)
                                {
                                    oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oVolRect);
                                }
                                else
                                    oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oMPColor), oVolRect);
                            }
                        }

                        if (PRI_bBidAskDom)
                        {
                            // When the histogram is hidden, the width is scaled here so the
                            // bid/ask bar still starts from the volume-proportional width.
                            if (!PRI_bShowVolHst)
                                oVolRect.Width = (int)Round(dActualVol / dMaxVol * oVolRect.Width);

                            double dBidAskOnePerc;

                            // dBidAskOnePerc becomes the bid share of bid plus ask volume, shifted
                            // by 0.5 so that a balanced row gives 0. For example, bid 30 and ask
                            // 10 give 30/40 − 0.5 = 0.25, and bid 10 and ask 30 give −0.25.
                            if (dActualVol != 0)
                            {
                                double dTempTotalDiff = oLocalData.dBidVol + oLocalData.dBidVolRealTime +
                                                        oLocalData.dAskVol + oLocalData.dAskVolRealTime;
                                if (dTempTotalDiff != 0)
                                {
                                    dBidAskOnePerc =
                                        (oLocalData.dBidVol + oLocalData.dBidVolRealTime) / dTempTotalDiff;
                                }
                                else
                                    dBidAskOnePerc = 0;

                                // The share is centered only when there is bid or ask volume.
                                if (dTempTotalDiff != 0)
                                {
                                    dBidAskOnePerc -= 0.5;
                                }
                            }
                            else
                                dBidAskOnePerc = 0;


                            // A positive value means bid-heavy and draws in the bid colour. The
                            // width is the value times the already scaled bar width, so 0.25 over
                            // a 40 px bar gives 10 px.
                            if (dBidAskOnePerc > 0)
                            {
                                oVolRect.Width = (int)Round(dBidAskOnePerc * oVolRect.Width);
                                if (oVolRect.Width > 0)
                                    oArgs.Graphics.FillRectangle(new SolidBrush(AppMain.PUB_oGlobalOptions.SplitVolumeBidColor), oVolRect);
                            }

                            else if (dBidAskOnePerc < 0)
                            {
                                // A negative value means ask-heavy, and its magnitude sets the
                                // width of the ask-coloured bar; a value of exactly 0 draws
                                // nothing.
                                oVolRect.Width = (int)Round(-dBidAskOnePerc * oVolRect.Width);
                                oArgs.Graphics.FillRectangle(new SolidBrush(AppMain.PUB_oGlobalOptions.SplitVolumeAskColor), oVolRect);
                            }
                        }
                    }
                }
                // TPO text is drawn across the column width minus any space reserved for the
                // volume number.
                if (PRI_bShowTPO)
                {
                    oVolRect = oArgs.ClientRectangle;
                    oVolRect.Width = oCell.ParentColumn.Width - iVisualVol1;
                    // When both bar mode and opening display are on, ExOpenData and then OpenData
                    // are drawn into the same rectangle, the second in the opening colour over the
                    // first.
                    if (PRI_bMPBars && PRI_bMPOpen)
                    {
                        oArgs.Graphics.DrawString(oLocalData.ExOpenData, oCell.Font,
                            new SolidBrush(PRI_bShowVolHst ? oCell.ForeColor : oColor), oVolRect,
                            oCell.GetStringFormatToPaint());
                        oArgs.Graphics.DrawString(oLocalData.OpenData, oCell.Font,
                            new SolidBrush(AppMain.PUB_oGlobalOptions.MarketProfileOpenColor), oVolRect,
                            oCell.GetStringFormatToPaint());
                    }
                    else
                        oArgs.Graphics.DrawString(PRI_bMPBars ? oLocalData.BarData : oLocalData.Data, oCell.Font,
                            new SolidBrush(PRI_bShowVolHst ? oCell.ForeColor : oColor), oVolRect,
                            oCell.GetStringFormatToPaint());
                }
                else if (bPOCcell && !PRI_bShowVolHst && !PRI_bShowVolNum)
                {
                    // With the bid/ask bar on, the fill starts 2 px left of the bar's right end
                    // and runs to the cell's right edge, so the bar stays visible.
                    if (!PRI_bBidAskDom)
                        oVolRect = oArgs.ClientRectangle;
                    else
                        oVolRect = new Rectangle(oVolRect.Width - 2, oVolRect.Y, oArgs.ClientRectangle.Width - oVolRect.Width + 2, oVolRect.Height);
                    oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oVolRect);
                }

                //paint for manual mp
                if (oLocalData.oColor != Empty)
                {
                    // Manual colour marks from HighlightMPCell are a 1 px outline around the whole
                    // cell.
                    oVolRect = new Rectangle(0, 0, oArgs.ClientRectangle.Width - 1, oArgs.ClientRectangle.Height - 1);
                    Pen oPen = new Pen(oLocalData.oColor, 1);
                    oArgs.Graphics.DrawRectangle(oPen, oVolRect);
                }

                //paint for center line in mypoc
                if (PRI_bShowMidPoint)
                {
                    // The midpoint marker is a 12 px gold box to the left of the volume-number
                    // strip. With no next row it spans the midpoint row, otherwise its lower half.
                    if (iRow == oMP.PRI_iMidMP)
                    {
                        if (oMP.PRI_iMidMPNext == -1)
                            oVolRect = new Rectangle(oArgs.ClientRectangle.Width - 2 - iVisualVol1 - 12, 1, 12,
                                oArgs.ClientRectangle.Height - 3);
                        else
                            oVolRect = new Rectangle(oArgs.ClientRectangle.Width - 2 - iVisualVol1 - 12,
                                oArgs.ClientRectangle.Height/2 + 2, 12, oArgs.ClientRectangle.Height);
                        oArgs.Graphics.DrawRectangle(Pens.Gold, oVolRect);
                    }
                    else if (iRow == oMP.PRI_iMidMPNext)
                    {
                        // On the row after the midpoint, the box covers the upper half, so the two
                        // halves together straddle the boundary between the rows.
                        oVolRect = new Rectangle(oArgs.ClientRectangle.Width - 2 - iVisualVol1 - 12, -1, 12,
                            oArgs.ClientRectangle.Height/2 - 1);
                        oArgs.Graphics.DrawRectangle(Pens.Gold, oVolRect);
                    }
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region alert cell paint

        /// <summary>
        /// Outlines a down-alert price cell 1 px inside its edges in the negative net-change
        /// colour; TrySetPriceAlert2 hooks it and the remove methods unhook it.
        /// </summary>
        void oAlertCell_DownPaint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                var oTempRect = new Rectangle(1, 1, oArgs.ClientRectangle.Width - 2, oArgs.ClientRectangle.Height - 2);
                var oPen = new Pen(AppMain.PUB_oGlobalOptions.NetChangeNegativeColor, 1);
                oArgs.Graphics.DrawRectangle(oPen, oTempRect);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Up-alert counterpart, drawn in the positive net-change colour.
        /// </summary>
        void oAlertCell_UpPaint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                var oTempRect = new Rectangle(1, 1, oArgs.ClientRectangle.Width - 2, oArgs.ClientRectangle.Height - 2);
                var oPen = new Pen(AppMain.PUB_oGlobalOptions.NetChangePositiveColor, 1);
                oArgs.Graphics.DrawRectangle(oPen, oTempRect);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Hide Acc Id
        /// <summary>
        /// The account panel is visible exactly when the hide menu item is unchecked.
        /// </summary>
        void ShowHideAccount()
        {
            try
            {
                if (!PRI_oMnuHideAccId.Checked)
                {
                    PRI_oPnlAccount.Visible = true;
                }
                else
                {
                    PRI_oPnlAccount.Visible = false;
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Flips the menu check by hand and then applies it to the account panel.
        /// </summary>
        void MnuHideAccIdClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_oMnuHideAccId.Checked = !PRI_oMnuHideAccId.Checked;
                ShowHideAccount();
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region linking

        /// <summary>
        /// Opens an orders window for the form's account key and token and asks it to link. It
        /// refuses with a message and focus change when the token is empty or unknown to the market
        /// store, or when no account is selected. True is returned after opening, and also when an
        /// exception is logged.
        /// </summary>
        public bool TryLink()
        {
            try
            {
                if (IsEmpty(PRI_sToken) || !PUB_oMarketStore.Contains(PRI_sToken))
                {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return false;
                }

                if (PRI_oCbAccounts.SelectedItem == null)
                {
                    AppMain.pMessage("Select an Account");
                    SelectAccount();
                    return false;
                }

                var oForm = new ActualOrders(PRI_sAccKey, PRI_sToken, false);
                // The orders window is opened 200 px high before it is shown and linked.
                oForm.Height = 200;
                oForm.Show();
                oForm.TryLink();

                return true;
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        void BnLinkClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryLink();
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region LblStatistics

        void LblStatisticsEnterPressed()
        {
            try {
                // The statistics label opens the statistics view with false, while the TPO labels
                // below pass true.
                ToggleStatistics(false, null);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void LblStatisticsMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleStatistics(false, null);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region LblTPO
        void LblTPOEnterPressed()
        {
            try
            {
                ToggleStatistics(true, null);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void LblTPOMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleStatistics(true, null);
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region statistics

        /// <summary>
        /// Runs as the statistics drop-down opens and copies the form's current settings into its
        /// controls. The form's frozen flag is saved in the panel's Tag and then forced on, and the
        /// depth is hidden while the panel is open.
        /// </summary>
        void StatisticsDpOpening(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                PRI_oAnalytics.Tag = PRI_bFrozen;
                PRI_bFrozen = true;

                ShowHideDepth(false);
                PRI_oAnalytics.PRI_oTmFilter.ToggleEditing(false);
                PRI_oAnalytics.PRI_oNmLookback.Value = PRI_iLookback;
                PRI_oAnalytics.PRI_oBnApply.Visible = false;

                PRI_oAnalytics.PRI_oChkLevels.Checked = PRI_bMaxLevels;
                PRI_oAnalytics.PRI_oNmLevels.Value = PRI_iMaxLevels;
                PRI_oAnalytics.PRI_oNmPriceLvl.Value = ROWS;

                PRI_oAnalytics.PRI_oChkAccumulatedVol.Checked = PRI_bShowTotal;
                // The book and volume type enums are shown by their integer value as the combo
                // index, so the combo item order must match the enum order.
                PRI_oAnalytics.PRI_oCbImpExp.SelectedIndex = (int)GetBookType();
                PRI_oAnalytics.PRI_oCbTV.SelectedIndex = (int)GetVolType();
                PRI_oAnalytics.PRI_oChkSplit.Checked = PRI_bSplit;

                PRI_oAnalytics.PRI_oTmFilter.PRI_oChkFilter.Checked = PRI_bMP;
                PRI_oAnalytics.PRI_oChkBars.Checked = PRI_bMPBars;
                PRI_oAnalytics.PRI_oChkShowOpen.Checked = PRI_bMPOpen;
                PRI_oAnalytics.PRI_oNmTicks.Value = PRI_iSplitTicks;

                PRI_oAnalytics.PRI_oChkShowVol.Checked = PRI_bShowVolHst;
                PRI_oAnalytics.PRI_oChkShowTPO.Checked = PRI_bShowTPO;
                PRI_oAnalytics.PRI_oChkShowNum.Checked = PRI_bShowVolNum;
                PRI_oAnalytics.PRI_oChkBidAskDom.Checked = PRI_bBidAskDom;
                PRI_oAnalytics.PRI_oChkShowVPOC.Checked = PRI_bShowVPOC;
                PRI_oAnalytics.PRI_oChkShowPOC.Checked = PRI_bShowPOC;

                PRI_oAnalytics.PRI_oChkShowMid.Checked = PRI_bShowMidPoint;

                PRI_oAnalytics.PRI_oChkShowVA.Checked = PRI_bShowVA;
                // The value-area fraction is shown as a whole percent, so 0.7 shows 70 and the
                // cast drops any fraction.
                PRI_oAnalytics.PRI_oNmShowVAPc.Value = (int)(PRI_dVA * 100);
                // Only the radio button for the active value-area basis is checked, and the other
                // is expected to clear as part of the same group.
                if (PRI_bTPOBasedVA)
                    PRI_oAnalytics.PRI_oRdShowVATPO.Checked = true;
                else
                    PRI_oAnalytics.PRI_oRdShowVAVol.Checked = true;

                PRI_oAnalytics.PRI_oChkFixTPO.Checked = PRI_bFixTPO;

                PRI_oAnalytics.SetDNValue(PRI_iSSMDay, PRI_iSSMNight, true);

                PRI_oAnalytics.PRI_oNmManualSpacing.Value = PRI_iSpacingCustom;
                // The manual spacing number is editable only when auto spacing is off.
                PRI_oAnalytics.PRI_oRdAutoSpacing.Checked = PRI_bSpacingAuto;
                PRI_oAnalytics.PRI_oRdManualSpacing.Checked = !PRI_bSpacingAuto;
                PRI_oAnalytics.PRI_oNmManualSpacing.Enabled = !PRI_bSpacingAuto;
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void RdAutoCenterClicked(object oSender, System.EventArgs oArgs)
        {
            try
            {
                ApplyFreezeSettings();
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The level handlers act only while the statistics drop-down is visible; otherwise changes
        /// made while the panel is loaded or closed are ignored.
        /// </summary>
        void ChkLevelsClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oStatisticsDp.Visible)
                {
                    ToggleLevels();
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// KeyPress, KeyUp and ValueChanged all call SetLevels, so typed digits and spinner changes
        /// alike update the levels.
        /// </summary>
        void NmLevelsKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                if (PRI_oStatisticsDp.Visible)
                {
                    SetLevels();
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void NmLevelsKeyUp(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (PRI_oStatisticsDp.Visible)
                {
                    SetLevels();
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void NmLevelsValueChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oStatisticsDp.Visible)
                {
                    SetLevels();
                }
            }
            catch (System.Exception oEx)
            {
                PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion


    }
}
