/*
 * Handles the quantity drag-and-drop gestures, the P&L and balance caption modes, and the quote
 * figures shown in the order book grid's header row. A single left press records a point; moving
 * more than 3 pixels away starts a drag of a decimal quantity, and dropping it writes that value
 * into a Button or NumericUpDown. Clicking the P&L caption rotates its display mode, and
 * SetBalDisplay limits and rotates the balance mode by a text field of the account record. Quote
 * setters cache formatted strings in fields and invalidate header cells so the paint handlers
 * redraw them; the hold setters park values until a setter called with bFromHold clears them.
 * Every method catches its own exceptions and logs them through addToLog instead of throwing.
 */
using com.prideren.omne;
using com.prideren.omne.ose;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xceed.DockingWindows;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Accepts a drop only when the payload is a decimal; any other payload sets the effect to
        /// None, so the cursor shows the drop is refused. A Button target stores the value as its
        /// text and as a boxed decimal in Tag, which HandleNmDragMouseMove later unboxes to start a
        /// drag from that button, so Tag must stay a decimal. A NumericUpDown target takes the
        /// value directly; a value outside its Minimum..Maximum throws, and the catch only logs it.
        /// </summary>
        private void NmQty_DragDrop(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(decimal)))
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }

                decimal value = (decimal)oArgs.Data.GetData(typeof(decimal));
                // The "as" cast yields null for other control types, so control falls through to
                // the NumericUpDown check; any other sender type is ignored without error.
                System.Windows.Forms.Button button = oSender as System.Windows.Forms.Button;
                if (button != null)
                {
                    button.Text = value.ToString();
                    button.Tag = value;
                    return;
                }

                System.Windows.Forms.NumericUpDown numericUpDown = oSender as System.Windows.Forms.NumericUpDown;
                if (numericUpDown != null)
                {
                    numericUpDown.Value = value;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Only movement with the left button held is considered. The threshold test and the drag
        /// start happen in HandleNmDragMouseMove, and its return value is not used here.
        /// </summary>
        private void NmQty_MouseMove(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.HandleNmDragMouseMove(new System.Drawing.Point(oArgs.X, oArgs.Y), oSender);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Starts a drag once the pointer has moved more than 3 pixels on either axis from the
        /// point saved by NmQty_MouseDown. For example, a press at (10, 10) followed by a move to
        /// (14, 11) gives a horizontal distance of 4, which exceeds 3 and starts the drag, while a
        /// move to (12, 13) does not. Returns true when the threshold was crossed, and false
        /// otherwise or on an exception.
        /// </summary>
        private bool HandleNmDragMouseMove(System.Drawing.Point oPoint, object oSender)
        {
            try
            {
                // Point.Empty means no press is armed, so moves without a prior single left click,
                // or after MouseUp, never start a drag.
                if (this.PRI_oQtyXY != System.Drawing.Point.Empty && (System.Math.Abs(this.PRI_oQtyXY.X - oPoint.X) > 3 || System.Math.Abs(this.PRI_oQtyXY.Y - oPoint.Y) > 3))
                {
                    // The saved point is cleared before DoDragDrop, which does not return until
                    // the drag ends. Clearing it first means further move events from the same
                    // press cannot start a second drag.
                    this.PRI_oQtyXY = System.Drawing.Point.Empty;
                    System.Windows.Forms.Button button = oSender as System.Windows.Forms.Button;
                    if (button != null)
                    {
                        // Only Button senders carry a value to drag. For other senders the
                        // threshold is still consumed and true is returned without a drag.
                        // Unboxing Tag throws if it is not a decimal, and the catch then returns
                        // false.
                        button.DoDragDrop((decimal)button.Tag, System.Windows.Forms.DragDropEffects.Move);
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Arms the drag only for a single left click. The second press of a double-click has
        /// Clicks of 2, so it neither re-arms nor resets the saved point.
        /// </summary>
        private void NmQty_MouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Left && oArgs.Clicks == 1)
                {
                    this.PRI_oQtyXY = new System.Drawing.Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clearing the point on release disarms the threshold check in HandleNmDragMouseMove.
        /// </summary>
        private void NmQty_MouseUp(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                this.PRI_oQtyXY = System.Drawing.Point.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Control.MouseButtons reads the live button state. Leaving the control while the left
        /// button is still held therefore starts a drag of PRI_oNuQty's current value from its Nm
        /// control, with no movement threshold.
        /// </summary>
        private void NuQty_MouseLeave(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
                {
                    this.PRI_oNuQty.Nm.DoDragDrop(this.PRI_oNuQty.Value, System.Windows.Forms.DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clicking the P&amp;L caption advances to the next display mode and refreshes the
        /// caption.
        /// </summary>
        private void LblPNLClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                this.SetPNLDisplay(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Called with bRotate false to redraw the caption for the stored mode, and with true to
        /// step to the next mode first. Either way it ends by calling UpdatePNL, so the figure
        /// shown matches the new caption.
        /// </summary>
        private void SetPNLDisplay(bool bRotate)
        {
            try
            {
                string value = string.Empty;
                string sCurr = null;
                if (!MainFrame.IsEmpty(this.PRI_sAccKey))
                {
                    MainFrame.getAccountField(this.PRI_sAccKey, 46);
                }

                // Rotation order is Currency, Points, Ticks, Off and back to Currency. Only the
                // Off-to-Currency step flips PRI_bIsOpenPNL, so eight clicks pass through all four
                // modes once as open P&L and once as total P&L. For example, from Ticks with open
                // P&L, one click gives Off (still open) and the next gives Currency as total P&L.
                PNLDisplay oDisplay = this.PRI_oPNLDisplay;
                if (bRotate)
                {
                    switch (oDisplay)
                    {
                        case PNLDisplay.Currency:
                            oDisplay = PNLDisplay.Points;
                            break;
                        case PNLDisplay.Points:
                            oDisplay = PNLDisplay.Ticks;
                            break;
                        case PNLDisplay.Ticks:
                            oDisplay = PNLDisplay.Off;
                            break;
                        case PNLDisplay.Off:
                            oDisplay = PNLDisplay.Currency;
                            this.PRI_bIsOpenPNL = !this.PRI_bIsOpenPNL;
                            break;
                    }
                }

                // Each case writes the chosen mode back to PRI_oPNLDisplay. A currency code is
                // appended only in Currency mode and only when PRI_sAccCurr is known; otherwise
                // the caption carries "(CUR)" itself.
                switch (oDisplay)
                {
                    case PNLDisplay.Currency:
                        this.PRI_oPNLDisplay = PNLDisplay.Currency;
                        if (this.PRI_sAccCurr != null)
                        {
                            value = "P&L";
                            sCurr = this.PRI_sAccCurr;
                        }
                        else
                        {
                            value = "P&L (CUR)";
                        }
                        break;
                    case PNLDisplay.Points:
                        this.PRI_oPNLDisplay = PNLDisplay.Points;
                        value = "P&L (Points)";
                        break;
                    case PNLDisplay.Ticks:
                        this.PRI_oPNLDisplay = PNLDisplay.Ticks;
                        value = "P&L (Ticks)";
                        break;
                    case PNLDisplay.Off:
                        this.PRI_oPNLDisplay = PNLDisplay.Off;
                        value = "P&L (Off)";
                        break;
                }

                // The localization key is the whole English caption, such as "Open P&L (Points)"
                // or "Total P&L", so a new mode needs matching keys. The currency suffix is
                // appended after localization and stays untranslated. For example, with
                // PRI_sAccCurr "EUR" in Currency mode showing total P&L, the text is the localized
                // "Total P&L" followed by " (EUR)".
                if (this.PRI_bIsOpenPNL)
                {
                    this.PRI_oLblPNLC.Text = Localized.GetValue("Open " + value) + this.AppendCurrency(sCurr);
                }
                else
                {
                    this.PRI_oLblPNLC.Text = Localized.GetValue("Total " + value) + this.AppendCurrency(sCurr);
                }
                this.UpdatePNL();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns null rather than an empty string when there is no currency. C# concatenation
        /// treats null as empty, so callers that concatenate the result simply get no suffix.
        /// </summary>
        private string AppendCurrency(string sCurr)
        {
            try
            {
                if (sCurr == null)
                {
                    return null;
                }
                return " (" + sCurr + ")";
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Chooses which account figure the balance label describes, limited by the text in the
        /// record field read with Get(41). Without an account key, or without a record in
        /// PUB_oAccountStore, it returns before touching any label. With bRotate false it first
        /// forces the stored mode into the set that text allows; with true it steps to the next
        /// allowed mode.
        /// </summary>
        private void SetBalDisplay(bool bRotate)
        {
            try
            {
                string value = string.Empty;
                if (MainFrame.IsEmpty(this.PRI_sAccKey))
                {
                    return;
                }

                string text;
                AccountRecord value2;
                if (!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey, out value2))
                {
                    return;
                }

                text = value2.Get(41);
                // Normalising rules keyed on that text. The four margin values ("Maximum Available
                // Margin", "SMAC", "Margin and Quantity Limits", "SPAN") send any buying-power
                // mode back to AccountBalance. "Pattern Day Trader" sends margin modes to
                // AccountBalance and maps reserved or used buying power to AvailableBuyingPower.
                // Every other value, "Minimum Account Balance" included, keeps only AccountBalance
                // or Off.
                if (!bRotate)
                {
                    if (text == "Maximum Available Margin" || text == "SMAC" || text == "Margin and Quantity Limits" || text == "SPAN")
                    {
                        if (this.PRI_oBalDisplay == BalanceDisplay.ReservedBuyingPower || this.PRI_oBalDisplay == BalanceDisplay.UsedBuyingPower || this.PRI_oBalDisplay == BalanceDisplay.AvailableBuyingPower)
                        {
                            this.PRI_oBalDisplay = BalanceDisplay.AccountBalance;
                        }
                    }
                    else if (text == "Pattern Day Trader")
                    {
                        if (this.PRI_oBalDisplay == BalanceDisplay.BuyMarginBalance || this.PRI_oBalDisplay == BalanceDisplay.SellMarginBalance || this.PRI_oBalDisplay == BalanceDisplay.ReservedMargin || this.PRI_oBalDisplay == BalanceDisplay.AvailableMargin)
                        {
                            this.PRI_oBalDisplay = BalanceDisplay.AccountBalance;
                        }

                        if (this.PRI_oBalDisplay == BalanceDisplay.ReservedBuyingPower || this.PRI_oBalDisplay == BalanceDisplay.UsedBuyingPower)
                        {
                            this.PRI_oBalDisplay = BalanceDisplay.AvailableBuyingPower;
                        }
                    }
                    else if (text == "Minimum Account Balance")
                    {
                        if (this.PRI_oBalDisplay != BalanceDisplay.AccountBalance && this.PRI_oBalDisplay != BalanceDisplay.Off)
                        {
                            this.PRI_oBalDisplay = BalanceDisplay.AccountBalance;
                        }
                    }
                    else if (this.PRI_oBalDisplay != BalanceDisplay.AccountBalance && this.PRI_oBalDisplay != BalanceDisplay.Off)
                    {
                        this.PRI_oBalDisplay = BalanceDisplay.AccountBalance;
                    }
                }

                // For the margin values, rotation goes AccountBalance, AvailableMargin,
                // ReservedMargin, Off. For "Pattern Day Trader" it goes AccountBalance,
                // AvailableBuyingPower, Off, and for any other text AccountBalance, Off.
                // BuyMarginBalance and SellMarginBalance step to ReservedMargin just as
                // AvailableMargin does. ReservedBuyingPower and UsedBuyingPower have no case in
                // either switch, so such a stored mode passes through unchanged.
                BalanceDisplay oDisplay = this.PRI_oBalDisplay;
                if (bRotate)
                {
                    switch (oDisplay)
                    {
                        case BalanceDisplay.AccountBalance:
                            if (text == "Maximum Available Margin" || text == "SMAC" || text == "Margin and Quantity Limits" || text == "SPAN")
                            {
                                oDisplay = BalanceDisplay.AvailableMargin;
                            }
                            else if (text == "Pattern Day Trader")
                            {
                                oDisplay = BalanceDisplay.AvailableBuyingPower;
                            }
                            else
                            {
                                oDisplay = BalanceDisplay.Off;
                            }
                            break;
                        case BalanceDisplay.BuyMarginBalance:
                        case BalanceDisplay.SellMarginBalance:
                        case BalanceDisplay.AvailableMargin:
                            oDisplay = BalanceDisplay.ReservedMargin;
                            break;
                        case BalanceDisplay.ReservedMargin:
                        case BalanceDisplay.AvailableBuyingPower:
                            oDisplay = BalanceDisplay.Off;
                            break;
                        case BalanceDisplay.Off:
                            oDisplay = BalanceDisplay.AccountBalance;
                            break;
                    }
                }

                // Buy and sell margin balance modes are stored back as AvailableMargin, so after
                // one refresh they collapse into that single mode.
                switch (oDisplay)
                {
                    case BalanceDisplay.AccountBalance:
                        this.PRI_oBalDisplay = BalanceDisplay.AccountBalance;
                        value = "Account Balance";
                        break;
                    case BalanceDisplay.BuyMarginBalance:
                    case BalanceDisplay.SellMarginBalance:
                    case BalanceDisplay.AvailableMargin:
                        this.PRI_oBalDisplay = BalanceDisplay.AvailableMargin;
                        value = "Available Margin";
                        break;
                    case BalanceDisplay.ReservedMargin:
                        this.PRI_oBalDisplay = BalanceDisplay.ReservedMargin;
                        value = "Reserved Margin";
                        break;
                    case BalanceDisplay.AvailableBuyingPower:
                        this.PRI_oBalDisplay = BalanceDisplay.AvailableBuyingPower;
                        value = "Available Buying Power";
                        break;
                    case BalanceDisplay.Off:
                        this.PRI_oBalDisplay = BalanceDisplay.Off;
                        value = "Account Balance (Off)";
                        break;
                }

                // Both labels are made visible on every pass that reaches this point. The
                // buying-power label is blanked before CalcBuyingPower receives the same account
                // record.
                this.PRI_oLblBalance.Visible = true;
                this.PRI_oLblBuyingPower.Visible = true;
                this.PRI_oLblBalance.Text = Localized.GetValue(value);
                this.PRI_oLblBuyingPower.Text = string.Empty;
                this.CalcBuyingPower(value2);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies a bid size update to the header. Null means no update and returns at once, as
        /// does any call made before the grid's window handle exists. Without a token, or with
        /// empty input, the cached PRI_sBidSize becomes empty. The column's SpreadsheetTitle is
        /// rewritten only when flushing a held value or clearing; other updates just invalidate the
        /// header cell, so BidSize_Paint can draw PRI_sBidSize when totals are shown.
        /// </summary>
        private void SetBidSize(string sBidSize, bool bFromHold = false)
        {
            try
            {
                if (sBidSize == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sBidSize.Length != 0)
                {
                    this.PRI_sBidSize = sBidSize;
                }
                else
                {
                    this.PRI_sBidSize = string.Empty;
                }

                // bFromHold marks this call as the flush of a value parked by SetBidSizeHold, so
                // the parked copy is dropped once it has been applied.
                if (bFromHold)
                {
                    this.PRI_sBidSizeHold = null;
                }

                if (bFromHold || this.PRI_sBidSize.Length == 0)
                {
                    (this.PRI_oGrid.Columns[GDHBIDVOLUME] as ColumnEx).SpreadsheetTitle = this.PRI_sBidSize;
                }
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHBIDVOLUME].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same rules as SetBidSize, applied to the ask size column, PRI_sAskSize and the hold set
        /// by SetAskSizeHold.
        /// </summary>
        private void SetAskSize(string sAskSize, bool bFromHold = false)
        {
            try
            {
                if (sAskSize == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sAskSize.Length != 0)
                {
                    this.PRI_sAskSize = sAskSize;
                }
                else
                {
                    this.PRI_sAskSize = string.Empty;
                }

                if (bFromHold)
                {
                    this.PRI_sAskSizeHold = null;
                }
                if (bFromHold || this.PRI_sAskSize.Length == 0)
                {
                    (this.PRI_oGrid.Columns[GDHASKVOLUME] as ColumnEx).SpreadsheetTitle = this.PRI_sAskSize;
                }
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHASKVOLUME].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same rules as SetBidSize, applied to the bid count column; BidCount_Paint draws the
        /// cached PRI_sBidCount when totals are shown.
        /// </summary>
        private void SetBidCount(string sBidCount, bool bFromHold = false)
        {
            try
            {
                if (sBidCount == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sBidCount.Length != 0)
                {
                    this.PRI_sBidCount = sBidCount;
                }
                else
                {
                    this.PRI_sBidCount = string.Empty;
                }

                if (bFromHold)
                {
                    this.PRI_sBidCountHold = null;
                }
                if (bFromHold || this.PRI_sBidCount.Length == 0)
                {
                    (this.PRI_oGrid.Columns[GDHBIDCOUNT] as ColumnEx).SpreadsheetTitle = this.PRI_sBidCount;
                }
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHBIDCOUNT].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same rules as SetBidSize, applied to the ask count column, PRI_sAskCount and the hold
        /// set by SetAskCountHold.
        /// </summary>
        private void SetAskCount(string sAskCount, bool bFromHold = false)
        {
            try
            {
                if (sAskCount == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sAskCount.Length != 0)
                {
                    this.PRI_sAskCount = sAskCount;
                }
                else
                {
                    this.PRI_sAskCount = string.Empty;
                }

                if (bFromHold)
                {
                    this.PRI_sAskCountHold = null;
                }
                if (bFromHold || this.PRI_sAskCount.Length == 0)
                {
                    (this.PRI_oGrid.Columns[GDHASKCOUNT] as ColumnEx).SpreadsheetTitle = this.PRI_sAskCount;
                }
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHASKCOUNT].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Updates either or both header figures in one call; a null argument leaves that figure
        /// untouched. The price header cell is repainted only if at least one figure was given, and
        /// the tooltip is redrawn when in full-screen mode with an active tooltip. Unlike
        /// UpdateNetChangeAndTotalVol, it reformats the net change even when it is unchanged and
        /// does not touch the price column's SpreadsheetTitle.
        /// </summary>
        private void SetNetChangeAndTotalVol(string sNetChange, string sTotalVolume, bool bFromHold = false)
        {
            try
            {
                bool flag = false;
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (sNetChange != null)
                {
                    if (this.PRI_sToken != null && sNetChange.Length != 0)
                    {
                        // The shown text comes from CalTick formatting for the token, but the sign
                        // test uses the raw input. A raw value starting with "-" gives a red
                        // brush; anything else, zero included, gives green, with "+" prefixed when
                        // the formatted text lacks one. So raw "-0.5" paints red, and raw "0.5"
                        // paints green with a leading plus.
                        this.PRI_sNetChange = CalTick.GetInTickFormatForNetChange(this.PRI_sToken, sNetChange);
                        if (sNetChange.StartsWith("-"))
                        {
                            this.PRI_oNetChangeBrush = System.Drawing.Brushes.Red;
                        }
                        else
                        {
                            this.PRI_oNetChangeBrush = System.Drawing.Brushes.Green;
                            if (!this.PRI_sNetChange.StartsWith("+"))
                            {
                                this.PRI_sNetChange = "+" + this.PRI_sNetChange;
                            }
                        }
                    }
                    else
                    {
                        this.PRI_sNetChange = string.Empty;
                    }

                    if (bFromHold)
                    {
                        this.PRI_sNetChangeHold = null;
                    }
                    flag = true;
                }
                if (sTotalVolume != null)
                {
                    if (this.PRI_sToken != null && sTotalVolume.Length != 0)
                    {
                        // PRI_sTotVolumeAPI keeps the raw volume string, while PRI_sTotVolume
                        // holds the form returned by MarketDataStore.GetDisplayVolume. Both are
                        // emptied together when there is no token or no input.
                        this.PRI_sTotVolumeAPI = sTotalVolume;
                        this.PRI_sTotVolume = MarketDataStore.GetDisplayVolume(this.PRI_sToken, sTotalVolume, false);
                    }
                    else
                    {
                        this.PRI_sTotVolume = string.Empty;
                        this.PRI_sTotVolumeAPI = string.Empty;
                    }

                    if (bFromHold)
                    {
                        this.PRI_sTotVolumeHold = null;
                    }
                    flag = true;
                }
                if (flag)
                {
                    if (this.PRI_bFullScreen && this.PRI_oToolTip.Active)
                    {
                        this.ShowToolTip();
                    }
                    (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells["Price"].Invalidate();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Variant that skips the net change work when the raw string equals the last one kept in
        /// PRI_sNetChangeRaw, so a repeated identical value causes no reformat and no repaint.
        /// Total volume is still applied on every non-null call and is also written to the price
        /// column's SpreadsheetTitle.
        /// </summary>
        private void UpdateNetChangeAndTotalVol(string sNetChange, string sTotalVolume, bool bFromHold = false)
        {
            try
            {
                bool flag = false;
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (sNetChange != null && sNetChange != this.PRI_sNetChangeRaw)
                {
                    // The raw value is cached before the token check, so the comparison above is
                    // against the last input received, not the last formatted text.
                    this.PRI_sNetChangeRaw = sNetChange;
                    if (this.PRI_sToken != null && sNetChange.Length != 0)
                    {
                        this.PRI_sNetChange = CalTick.GetInTickFormatForNetChange(this.PRI_sToken, sNetChange);
                        if (sNetChange.StartsWith("-"))
                        {
                            this.PRI_oNetChangeBrush = System.Drawing.Brushes.Red;
                        }
                        else
                        {
                            this.PRI_oNetChangeBrush = System.Drawing.Brushes.Green;
                            if (!this.PRI_sNetChange.StartsWith("+"))
                            {
                                this.PRI_sNetChange = "+" + this.PRI_sNetChange;
                            }
                        }
                    }
                    else
                    {
                        this.PRI_sNetChange = string.Empty;
                    }

                    if (bFromHold)
                    {
                        this.PRI_sNetChangeHold = null;
                    }
                    flag = true;
                }
                if (sTotalVolume != null)
                {
                    if (this.PRI_sToken != null && sTotalVolume.Length != 0)
                    {
                        this.PRI_sTotVolumeAPI = sTotalVolume;
                        this.PRI_sTotVolume = MarketDataStore.GetDisplayVolume(this.PRI_sToken, sTotalVolume, false);
                    }
                    else
                    {
                        this.PRI_sTotVolume = string.Empty;
                        this.PRI_sTotVolumeAPI = string.Empty;
                    }

                    if (bFromHold)
                    {
                        this.PRI_sTotVolumeHold = null;
                    }
                    flag = true;
                    (this.PRI_oGrid.Columns[GDHPRICE] as ColumnEx).SpreadsheetTitle = this.PRI_sTotVolume;
                }
                if (flag)
                {
                    if (this.PRI_bFullScreen && this.PRI_oToolTip.Active)
                    {
                        this.ShowToolTip();
                    }
                    (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHPRICE].Invalidate();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Single-field form of the net change update. The tooltip refresh happens before the hold
        /// is cleared, and the price header cell is repainted on every non-null call once the
        /// handle exists.
        /// </summary>
        private void SetNetChange(string sNetChange, bool bFromHold = false)
        {
            try
            {
                if (sNetChange == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sNetChange.Length != 0)
                {
                    this.PRI_sNetChange = CalTick.GetInTickFormatForNetChange(this.PRI_sToken, sNetChange);
                    if (sNetChange.StartsWith("-"))
                    {
                        this.PRI_oNetChangeBrush = System.Drawing.Brushes.Red;
                    }
                    else
                    {
                        this.PRI_oNetChangeBrush = System.Drawing.Brushes.Green;
                        if (!this.PRI_sNetChange.StartsWith("+"))
                        {
                            this.PRI_sNetChange = "+" + this.PRI_sNetChange;
                        }
                    }
                }
                else
                {
                    this.PRI_sNetChange = string.Empty;
                }

                if (this.PRI_bFullScreen && this.PRI_oToolTip.Active)
                {
                    this.ShowToolTip();
                }
                if (bFromHold)
                {
                    this.PRI_sNetChangeHold = null;
                }
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells["Price"].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Single-field total volume update. Unlike the combined setters, it always rewrites the
        /// price column's SpreadsheetTitle and repaints that header cell.
        /// </summary>
        private void SetTotVolume(string sTotalVolume, bool bFromHold = false)
        {
            try
            {
                if (sTotalVolume == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (this.PRI_sToken != null && sTotalVolume.Length != 0)
                {
                    this.PRI_sTotVolumeAPI = sTotalVolume;
                    this.PRI_sTotVolume = MarketDataStore.GetDisplayVolume(this.PRI_sToken, sTotalVolume, false);
                }
                else
                {
                    this.PRI_sTotVolume = string.Empty;
                    this.PRI_sTotVolumeAPI = string.Empty;
                }

                if (bFromHold)
                {
                    this.PRI_sTotVolumeHold = null;
                }

                (this.PRI_oGrid.Columns[GDHPRICE] as ColumnEx).SpreadsheetTitle = this.PRI_sTotVolume;
                (this.PRI_oGrid.FixedHeaderRows[0] as CellRow).Cells[GDHPRICE].Invalidate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Moves the lean-price highlight in the price column. The argument acts only as a trigger:
        /// null returns, an empty string removes the highlight, and otherwise the value applied is
        /// PRI_sLeanPriceHold as set by SetLeanPriceHold. Nothing happens before PRI_bFilled is
        /// set, or when the held value already equals the current one.
        /// </summary>
        private void SetLeanPrice(string sLeanPrice)
        {
            try
            {
                if (sLeanPrice == null)
                {
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                if (!this.PRI_bFilled)
                {
                    return;
                }

                if (this.PRI_sLeanPrice == this.PRI_sLeanPriceHold)
                {
                    return;
                }

                this.PRI_sLeanPrice = this.PRI_sLeanPriceHold;
                // Each cell is invalidated before its handler is removed. The repaint runs later,
                // after the removal, so the cell redraws without the highlight. PRI_sLeanPriceQ is
                // reset so the next non-empty lean price is not taken for the current one.
                if (sLeanPrice.Length == 0)
                {
                    if (this.PRI_oLeanCell != null)
                    {
                        this.PRI_oLeanCell.Invalidate();
                        this.PRI_oLeanCell.Paint -= this.OnLeanCell_Paint;
                        this.PRI_oLeanCell = null;
                    }

                    if (this.PRI_oLeanNextCell != null)
                    {
                        this.PRI_oLeanNextCell.Invalidate();
                        this.PRI_oLeanNextCell.OnBorderPaint -= this.OnLBorderPaint;
                        this.PRI_oLeanNextCell = null;
                    }

                    this.PRI_sLeanPriceQ = string.Empty;
                    return;
                }

                // The price is converted to the tick key used by PRI_oTags; an unchanged key means
                // the highlight already sits on the right row. The key is saved before the lookup,
                // so a price with no matching row leaves the previous highlight where it was.
                string leanPriceInTicks = CalTick.GetLeanPriceInTicks(this.PRI_sToken, this.PRI_sLeanPrice, false);
                if (this.PRI_sLeanPriceQ == leanPriceInTicks)
                {
                    return;
                }
                this.PRI_sLeanPriceQ = leanPriceInTicks;

                if (PRI_oTags.TryGetValue(leanPriceInTicks, out CustomDataRow oRow))
                {
                    if (this.PRI_oLeanCell != null)
                    {
                        this.PRI_oLeanCell.Invalidate();
                        this.PRI_oLeanCell.Paint -= this.OnLeanCell_Paint;
                        this.PRI_oLeanCell = null;
                    }

                    if (this.PRI_oLeanNextCell != null)
                    {
                        this.PRI_oLeanNextCell.Invalidate();
                        this.PRI_oLeanNextCell.OnBorderPaint -= this.OnLBorderPaint;
                        this.PRI_oLeanNextCell = null;
                    }

                    // The lean row's price cell receives the Paint handler, and the price cell of
                    // the row at Index - 1 receives the border handler. That neighbour is set only
                    // when Index - 1 is greater than zero, so for rows 0 and 1 only the lean cell
                    // itself is marked.
                    this.PRI_oLeanCell = (CustomDataCell)oRow.Cells[GDHPRICE];
                    this.PRI_oLeanCell.Paint += this.OnLeanCell_Paint;
                    this.PRI_oLeanCell.Invalidate();

                    var nNextIndex = oRow.Index - 1;
                    if (nNextIndex > 0)
                    {
                        this.PRI_oLeanNextCell = this.PRI_oGrid.DataRows[nNextIndex].Cells[GDHPRICE] as CustomDataCell;
                        this.PRI_oLeanNextCell.OnBorderPaint += this.OnLBorderPaint;
                        this.PRI_oLeanNextCell.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The hold setters only park the latest value and do no UI work. The matching setter
        /// called with bFromHold true later clears the parked value.
        /// </summary>
        private void SetAskSizeHold(string sAskSize)
        {
            try
            {
                this.PRI_sAskSizeHold = sAskSize;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetBidSizeHold(string sBidSize)
        {
            try
            {
                this.PRI_sBidSizeHold = sBidSize;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetAskCountHold(string sAskCount)
        {
            try
            {
                this.PRI_sAskCountHold = sAskCount;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetBidCountHold(string sBidCount)
        {
            try
            {
                this.PRI_sBidCountHold = sBidCount;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetNetChangeHold(string sNetChange)
        {
            try
            {
                this.PRI_sNetChangeHold = sNetChange;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetTotVolumeHold(string sTotVolume)
        {
            try
            {
                this.PRI_sTotVolumeHold = sTotVolume;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// SetLeanPrice reads this held value, not its own argument, as the lean price to apply.
        /// </summary>
        private void SetLeanPriceHold(string sLeanPrice)
        {
            try
            {
                this.PRI_sLeanPriceHold = sLeanPrice;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetVwapHold(string sVwap)
        {
            try
            {
                this.PRI_sVwapHold = sVwap;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shades bid cells beyond the configured depth. With PRI_bMaxLevels on and PRI_iMaxBid not
        /// -1, rows whose index is greater than PRI_iMaxBid are filled with the global bid colour,
        /// provided the book type is ImplicitOnly or the cell holds a non-empty string. For
        /// example, with PRI_iMaxBid at 10, row 11 is shaded and row 10 is not.
        /// </summary>
        private void oBidCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                if (this.PRI_bMaxLevels && this.PRI_iMaxBid != -1 && this.PRI_iMaxBid < ((oSender as Cell).ParentRow as DataRow).Index && (this.PRI_oBookType == BookType.ImplicitOnly || !string.IsNullOrEmpty((oSender as Cell).Value as string)))
                {
                    // The fill starts at the origin and reaches 5 pixels past the reported display
                    // size in both width and height.
                    System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, oArgs.DisplayRectangle.Width + 5, oArgs.DisplayRectangle.Height + 5);
                    oArgs.Graphics.FillRectangle(new System.Drawing.SolidBrush(AppMain.PUB_oGlobalOptions.BidColor), rectangle);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Mirror of oBidCell_Paint for asks, except that the shaded rows are those whose index is
        /// below PRI_iMaxAsk. For example, with PRI_iMaxAsk at 5, rows 0 to 4 are filled with the
        /// ask colour.
        /// </summary>
        private void oAskCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                if (this.PRI_bMaxLevels && this.PRI_iMaxAsk != -1 && this.PRI_iMaxAsk > ((oSender as Cell).ParentRow as DataRow).Index && (this.PRI_oBookType == BookType.ImplicitOnly || !string.IsNullOrEmpty((oSender as Cell).Value as string)))
                {
                    System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, oArgs.DisplayRectangle.Width + 5, oArgs.DisplayRectangle.Height + 5);
                    oArgs.Graphics.FillRectangle(new System.Drawing.SolidBrush(AppMain.PUB_oGlobalOptions.AskColor), rectangle);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oCountCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                _ = this.PRI_bShowDepth;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Draws the bid volume header. Without PRI_bShowTotal it draws the column's DisplayTitle
        /// using the cell's own string format; with it, it draws the cached PRI_sBidSize in bold,
        /// centred vertically. The layout rectangle is the column's width and one pixel shorter
        /// than the header row.
        /// </summary>
        private void BidSize_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                System.Drawing.Rectangle layoutRectangle = new System.Drawing.Rectangle(oArgs.ClientRectangle.Location.X, oArgs.ClientRectangle.Location.Y, this.PRI_oGrid.Columns["Bid Volume"].Width, this.PRI_oGrid.FixedHeaderRows[0].Height - 1);
                if (!this.PRI_bShowTotal)
                {
                    oArgs.Graphics.DrawString((this.PRI_oGrid.Columns["Bid Volume"] as ColumnEx).DisplayTitle, this.PRI_oGrid.Font, System.Drawing.Brushes.Black, layoutRectangle, (oSender as ManagerCell).GetStringFormatToPaint());
                }
                else
                {
                    // PRI_oTxtNetFormat is static, so setting LineAlignment here changes it for
                    // every instance of the form and every other code path that shares it.
                    NewNewOrderBook.PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    oArgs.Graphics.DrawString(this.PRI_sBidSize, new System.Drawing.Font(this.PRI_oGrid.Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, layoutRectangle, NewNewOrderBook.PRI_oTxtNetFormat);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same layout and branching as BidSize_Paint for the bid count column, drawing
        /// PRI_sBidCount when totals are shown.
        /// </summary>
        private void BidCount_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                System.Drawing.Rectangle layoutRectangle = new System.Drawing.Rectangle(oArgs.ClientRectangle.Location.X, oArgs.ClientRectangle.Location.Y, this.PRI_oGrid.Columns["Bid Count"].Width, this.PRI_oGrid.FixedHeaderRows[0].Height - 1);
                if (!this.PRI_bShowTotal)
                {
                    oArgs.Graphics.DrawString((this.PRI_oGrid.Columns["Bid Count"] as ColumnEx).DisplayTitle, this.PRI_oGrid.Font, System.Drawing.Brushes.Black, layoutRectangle, (oSender as ManagerCell).GetStringFormatToPaint());
                }
                else
                {
                    NewNewOrderBook.PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    oArgs.Graphics.DrawString(this.PRI_sBidCount, new System.Drawing.Font(this.PRI_oGrid.Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, layoutRectangle, NewNewOrderBook.PRI_oTxtNetFormat);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
