/*
 * Renders and drives the two order grids of the ActualOrders form, PRI_oGdWO and PRI_oGdCO. It
 * turns raw OrderRecord fields into cell text, colours rows by side or by status, and sorts field
 * positions into updatable, price and volume groups. GetColumnDataCO writes Status text whose
 * exact wording ApplyRowColorCO later matches, so the two must change together. The splitter
 * handlers keep the panels' height fractions in PRI_fGrid1HeightPc and PRI_fGrid2HeightPc, and the
 * filter handlers open the account and user filter windows shared through AppMain, pointing their
 * callbacks at this form each time. ProcessCmdKey sends hotkeys to Try helpers that act on the
 * current row of whichever grid has focus.
 */
using com.prideren.omne;


using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


using Xceed.Grid;
using Xceed.Grid.Collections;

using com.prideren.welteno;

namespace com.welteno.gallero
{
    public partial class ActualOrders : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissNotification
        , ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Functions to maintain appearance

        /// <summary>
        /// Styles a row of the WO grid and reports its side. The first two cells get background
        /// images from PRI_oIm, so that image list needs at least four entries. The back colour
        /// then comes from the Buy/Sell cell. Any exception, including a cell value that is not a
        /// string, is logged and the row is reported as OrderType.None.
        /// </summary>
        private OrderType ApplyRowColorWO(CellRow oRow)
        {
            try
            {
                // The direct casts throw if either cell holds a non-string value, and the catch
                // block then returns None.
                string sBSI = (string)oRow.Cells["Buy/Sell"].Value;
                string m_oOrderNumber = (string)oRow.Cells["Order Number"].Value;

                // An empty order number selects images 1 and 3 for cells 0 and 1; any other value
                // selects images 0 and 2.
                if(MainFrame.IsEmpty(m_oOrderNumber))
                {
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[1];
                    oRow.Cells[1].BackgroundImage = PRI_oIm.Images[3];
                }
                else
                {
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                    oRow.Cells[1].BackgroundImage = PRI_oIm.Images[2];
                }

                // The comparison ignores case, so "b" and "B" both mean buy. Every other non-null
                // value, "S" or not, is coloured and reported as Sell. A null value leaves the
                // back colour unchanged and returns None.
                if(sBSI != null)
                {
                    if(String.Compare(sBSI, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    else
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                }
                return OrderType.None;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return OrderType.None;
            }
        }

        /// <summary>
        /// Reads the side from the Buy/Sell cell using the same rules as the second half of
        /// ApplyRowColorWO. Despite the name, it also sets the row's back colour to the buy or sell
        /// colour, but it leaves the cell images alone.
        /// </summary>
        private OrderType GetCurrentOrderTypeWO(CellRow oRow)
        {
            try
            {
                string sBSI = (string)oRow.Cells["Buy/Sell"].Value;
                if(sBSI != null)
                {
                    if(String.Compare(sBSI, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    else
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                }
                return OrderType.None;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return OrderType.None;
            }
        }

        /// <summary>
        /// Colours a row of the CO grid. Status takes priority over side: a recognised status text
        /// picks its own colour from the global options. The row falls back to plain buy/sell
        /// colouring only when the status is empty or is not one of the listed texts, such as
        /// "Unknown", "System rejected the request" or "OCO Cancelled".
        /// </summary>
        private OrderType ApplyRowColorCO(CellRow oRow)
        {
            try
            {
                string sStatus = (string)oRow.Cells["Status"].Value;
                string sBSI = (string)oRow.Cells["Buy/Sell"].Value;

                if(!MainFrame.IsEmpty(sStatus))
                {
                    // These case labels must match, character for character, the texts that
                    // GetColumnDataCO puts into the Status column. If one side is reworded without
                    // the other, that status silently falls through to buy/sell colouring.
                    switch(sStatus)
                    {
                        case "Filled":
                            // A null Buy/Sell value compares unequal to "B", so a filled order
                            // with no side is coloured and reported as FilledSell.
                            if(String.Compare(sBSI, "B", true) == 0)
                            {
                                oRow.BackColor = AppMain.PUB_oGlobalOptions.FilledBuyOrderColor;
                                return OrderType.FilledBuy;
                            }
                            else
                            {
                                oRow.BackColor = AppMain.PUB_oGlobalOptions.FilledSellOrderColor;
                                return OrderType.FilledSell;
                            }

                        case "Cancelled":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor;
                            return OrderType.Cancelled;

                        // Manual and ordinary cancels share the cancelled colour and type. Only
                        // the displayed text tells them apart.
                        case "Manually Cancelled":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor;
                            return OrderType.Cancelled;

                        case "Rejected":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.RejectedOrderColor;
                            return OrderType.Rejected;

                        case "Stopped":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.StoppedOrderColor;
                            return OrderType.Stopped;

                        case "Failed":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.FailedOrderColor;
                            return OrderType.Failed;

                        case "Partially Filled, Balance Cancelled":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.PFBCOrderColor;
                            return OrderType.PFBC;

                        case "Partially Filled, Balance Rejected":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.PFBROrderColor;
                            return OrderType.PFBR;

                        case "Partially Filled, Balance Failed":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.PFBFOrderColor;
                            return OrderType.PFBF;

                        case "Trade Under Investigation":
                            oRow.BackColor = AppMain.PUB_oGlobalOptions.TUIOrderColor;
                            return OrderType.TUI;
                    }
                }
                // This fallback uses the same side rules as ApplyRowColorWO: "B" in any case means
                // Buy, any other non-null value means Sell, and null means None.
                if(sBSI != null)
                {
                    if(String.Compare(sBSI, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    else
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                }
                return OrderType.None;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return OrderType.None;
            }
        }

        /// <summary>
        /// Converts a field code into a label. For example, "22" becomes "Bid Price" and "54909"
        /// becomes "Lean Price". Any code not listed, including one that is already a label, is
        /// returned unchanged. A null input falls to the default branch and comes back as null.
        /// </summary>
        public static string GetDisplayField(string sAPIField)
        {
            try
            {
                switch(sAPIField)
                {
                    case "22":
                        return "Bid Price";
                    case "25":
                        return "Offer Price";
                    case "6":
                        return "Last Price";
                    case "54909":
                        return "Lean Price";
                    default:
                        return sAPIField;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return sAPIField;
            }
        }

        /// <summary>
        /// Builds the display text for one WO grid cell. When iPosition is -1 the value is derived
        /// from the column name. Otherwise it is the raw record value at iPosition, reformatted for
        /// a few positions. An empty result means nothing to show, and an exception is logged and
        /// also yields an empty string.
        /// </summary>
        private string GetColumnDataWO(OrderRecord oOrder, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sData = String.Empty;
                string sValue = String.Empty;

                // This is the derived-column branch. Column names not matched below leave sData
                // empty, so the method returns String.Empty.
                if(iPosition == -1)
                {
                    switch(sFieldName)
                    {
                        case "Compare Field":
                            // These four columns store a field code in the record and show its
                            // label. For example, a value of "25" at position 90 is displayed as
                            // "Offer Price". An empty stored value skips the lookup.
                            sData = oOrder.Get(90);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Trail By Field":
                            sData = oOrder.Get(138);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Limit Price Field":
                            sData = oOrder.Get(156);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Stop Price Field":
                            sData = oOrder.Get(158);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        // Market columns are looked up by the row's token rather than read from
                        // the order record itself.
                        case "Expiry":
                            sData = MainFrame.getMarketField(sToken, 2);
                            break;
                        case "Product":
                            sData = MainFrame.getMarketField(sToken, 27);
                            break;
                        case "Description":
                            sData = MainFrame.getMarketField(sToken, 32);
                            break;
                        // The account name is found through the value at record position 69, which
                        // is then used as the key for getAccountField.
                        case "Account Name":
                            sData = MainFrame.getAccountField(oOrder.Get(69), 1);
                            break;
                    }

                    if(sData.Length != 0)
                    {
                        sValue = sData;
                    }
                }
                else
                {
                    // This is the raw-position branch. An empty raw value skips all formatting and
                    // returns an empty string.
                    sData = oOrder.Get(iPosition);
                    if(sData.Length != 0)
                    {
                        string sStatus;
                        switch(iPosition)
                        {
                            case 109:
                                sValue = EZPlaceOrder.GetDisplayTradingVenue(oOrder.Get(7), oOrder.Get(35), sData);
                                break;

                            // When the value at position 27 is exactly "open pending", the volume
                            // is taken from position 58 instead. If that value is empty, the cell
                            // stays blank.
                            case 25:
                                sStatus = oOrder.Get(27);
                                if(sStatus == "open pending")
                                    sData = oOrder.Get(58);

                                if(sData.Length == 0)
                                    break;

                                sValue = MarketDataStore.GetDisplayVolume(sToken, sData, false);
                                break;

                            case 23:
                                // Positions 23, 46 and 29 are the ones IsPriceFieldWO reports as
                                // prices. The formatting here and that list must stay in step.
                                sValue = CalTick.GetInTickFormat(sToken, sData);
                                break;

                            case 46:
                                sValue = CalTick.GetInQFormatRounded(sToken, sData);
                                break;

                            case 29:
                                // If position 91 holds a value, that value replaces sToken as the
                                // key for tick formatting. Otherwise the row's own token is used.
                                sStatus = oOrder.Get(91);
                                if(sStatus.Length != 0)
                                    sValue = CalTick.GetInTickFormat(sStatus, sData);
                                else
                                    sValue = CalTick.GetInTickFormat(sToken, sData);
                                break;

                            // Together with 25, these are the positions IsVolumeFieldWO reports as
                            // volumes.
                            case 51:
                            case 56:
                                sValue = MarketDataStore.GetDisplayVolume(sToken, sData, false);
                                break;

                            // Any other position is shown exactly as stored.
                            default:
                                sValue = sData;
                                break;
                        }
                    }
                }

                return sValue;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// Builds the display text for one CO grid cell, in the same two modes as GetColumnDataWO.
        /// It differs in three ways: it adds a derived Status column, it does not treat 56 as a
        /// volume, and position 25 is never swapped for 58.
        /// </summary>
        private string GetColumnDataCO(OrderRecord oOrder, string sFieldName, string sToken, int iPosition)
        {
            string sData = String.Empty;
            string sValue = String.Empty;

            try
            {
                if(iPosition == -1)
                {
                    switch(sFieldName)
                    {
                        case "Compare Field":
                            sData = oOrder.Get(90);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Trail By Field":
                            sData = oOrder.Get(138);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Limit Price Field":
                            sData = oOrder.Get(156);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        case "Stop Price Field":
                            sData = oOrder.Get(158);
                            if(sData.Length == 0)
                                break;

                            sData = GetDisplayField(sData);
                            break;
                        // Maps the status code at position 67 to the text shown in the Status
                        // column. That text is also what ApplyRowColorCO switches on to choose the
                        // row colour.
                        case "Status":
                            {
                                string orderStatus = oOrder.Get(67);

                                switch(orderStatus)
                                {
                                    case "F":
                                        sData = "Filled";
                                        break;

                                    case "PFBC":
                                        sData = "Partially Filled, Balance Cancelled";
                                        break;

                                    case "PFBR":
                                        sData = "Partially Filled, Balance Rejected";
                                        break;

                                    case "PFBF":
                                        sData = "Partially Filled, Balance Failed";
                                        break;

                                    case "C":
                                        // A cancel whose trade route is exactly "manual" is shown
                                        // as "Manually Cancelled", which ApplyRowColorCO colours
                                        // the same as a plain cancel.
                                        if(oOrder.GetTradeRoute() == "manual")
                                            sData = "Manually Cancelled";
                                        else
                                            sData = "Cancelled";
                                        break;

                                    case "R":
                                        sData = "Rejected";
                                        break;

                                    case "S":
                                        sData = "Stopped";
                                        break;

                                    case "FA":
                                        sData = "Failed";
                                        break;

                                    case "U":
                                        sData = "Unknown";
                                        break;

                                    case "TUI":
                                        sData = "Trade Under Investigation";
                                        break;

                                    case "SYS":
                                        sData = "System rejected the request";
                                        break;

                                    case "OCOC":
                                        sData = "OCO Cancelled";
                                        break;
                                    // An unrecognised or empty code leaves the Status cell blank,
                                    // and the row is then coloured by side.
                                    default:
                                        sData = String.Empty;
                                        break;
                                }
                            }
                            break;
                        case "Expiry":
                            sData = MainFrame.getMarketField(sToken, 2);
                            break;
                        case "Product":
                            sData = MainFrame.getMarketField(sToken, 27);
                            break;
                        case "Description":
                            sData = MainFrame.getMarketField(sToken, 32);
                            break;
                        case "Account Name":
                            sData = MainFrame.getAccountField(oOrder.Get(69), 1);
                            break;
                    }

                    if(sData.Length != 0)
                    {
                        sValue = sData;
                    }
                }
                else
                {
                    sData = oOrder.Get(iPosition);
                    if(sData.Length != 0)
                    {
                        string sStatus;
                        switch(iPosition)
                        {
                            case 109:
                                sValue = EZPlaceOrder.GetDisplayTradingVenue(oOrder.Get(7), oOrder.Get(35), sData);
                                break;
                            case 23:
                                sValue = CalTick.GetInTickFormat(sToken, sData);
                                break;

                            case 46:
                                sValue = CalTick.GetInQFormatRounded(sToken, sData);
                                break;

                            case 29:
                                sStatus = oOrder.Get(91);
                                if(sStatus.Length != 0)
                                    sValue = CalTick.GetInTickFormat(sStatus, sData);
                                else
                                    sValue = CalTick.GetInTickFormat(sToken, sData);
                                break;

                            // Unlike the WO version, 56 is not formatted as a volume here. This
                            // matches IsVolumeFieldCO.
                            case 25:
                            case 51:
                                sValue = MarketDataStore.GetDisplayVolume(sToken, sData, false);
                                break;

                            default:
                                sValue = sData;
                                break;
                        }
                    }
                }

                return sValue;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return String.Empty;
            }
        }

        // Some fields are not updated using Order record. Indicate whether that's the case here...
        private static bool IsUpdatableFieldWO(int iPosition)
        {
            try
            {
                // Converting an int with Convert.ToInt32 returns it unchanged. Five positions are
                // excluded here: 7, 63, 40, 30 and 2.
                switch(Convert.ToInt32(iPosition))
                {
                    case 7:
                    case 63:
                    case 40:
                    case 30:
                    case 2:
                        return false;
                    default:
                        return true;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        // Some fields are not updated using Order record. Indicate whether that's the case here...
        private static bool IsUpdatableFieldCO(int iPosition)
        {
            try
            {
                // Positions 50 and 19 are excluded on top of the five in IsUpdatableFieldWO.
                switch(Convert.ToInt32(iPosition))
                {
                    case 7:
                    case 50:
                    case 63:
                    case 40:
                    case 19:
                    case 30:
                    case 2:
                        return false;
                    default:
                        return true;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// These are the positions GetColumnDataWO formats through CalTick: 23, 29 and 46.
        /// </summary>
        private static bool IsPriceFieldWO(int iPosition)
        {
            try
            {
                switch(iPosition)
                {
                    case 23:
                    case 29:
                    case 46:
                        return true;
                    default:
                        return false;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// These are the positions GetColumnDataWO formats through
        /// MarketDataStore.GetDisplayVolume.
        /// </summary>
        private static bool IsVolumeFieldWO(int iPosition)
        {
            try
            {
                switch(iPosition)
                {
                    case 25:
                    case 51:
                    case 56:
                        return true;
                    default:
                        return false;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// This is the same position list as IsPriceFieldWO, kept separately for the CO grid.
        /// </summary>
        private static bool IsPriceFieldCO(int iPosition)
        {
            try
            {
                switch(iPosition)
                {
                    case 23:
                    case 29:
                    case 46:
                        return true;
                    default:
                        return false;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false; ;
            }
        }

        /// <summary>
        /// This list leaves out 56, matching the volume cases in GetColumnDataCO.
        /// </summary>
        private static bool IsVolumeFieldCO(int iPosition)
        {
            try
            {
                switch(iPosition)
                {
                    case 25:
                    case 51:
                        return true;
                    default:
                        return false;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        #endregion

        #region Splitter Functions

        /// <summary>
        /// Stores each panel's share of their combined height. The two fractions add up to 1.
        /// </summary>
        private void CalcPc()
        {
            try
            {
                // The cast makes this float division. For example, heights of 300 and 100 give
                // 0.75 and 0.25. If both heights are zero, the result is NaN instead of an
                // exception.
                PRI_fGrid1HeightPc = (float)PRI_oPnlWOC.Height / (PRI_oPnlWOC.Height + PRI_oPnlCOC.Height);
                PRI_fGrid2HeightPc = (float)PRI_oPnlCOC.Height / (PRI_oPnlWOC.Height + PRI_oPnlCOC.Height);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Works like CalcPc, but takes the second panel's height from what is left of the client
        /// area rather than from the panel itself.
        /// </summary>
        private void CalcPcIndep()
        {
            try
            {
                // The remaining height is the client height minus the header, WO control, WO panel
                // and CO control heights. For example, 800 − (40 + 30 + 300 + 30) = 400, which
                // gives fractions of 300/700 and 400/700.
                int PRI_iPanelHeight = (this.ClientRectangle.Height - (PRI_oPnlHeader.Height + PRI_oPnlWOControl.Height + PRI_oPnlWOC.Height + PRI_oPnlCOControl.Height));
                PRI_fGrid1HeightPc = (float)PRI_oPnlWOC.Height / (PRI_oPnlWOC.Height + PRI_iPanelHeight);
                PRI_fGrid2HeightPc = (float)PRI_iPanelHeight / (PRI_oPnlWOC.Height + PRI_iPanelHeight);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Each time the splitter moves, the stored height fractions are refreshed.
        /// </summary>
        private void SprMoved(object oSender, SplitterEventArgs oArgs)
        {
            try
            {
                CalcPc();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// This splitter changes column layout rather than the stored height fractions.
        /// </summary>
        private void Spr1SplitterMoved(object oSender, SplitterEventArgs oArgs)
        {
            try
            {
                RepositionColumns();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region Filter Functions

        /// <summary>
        /// Opens the account filter window that AppMain shares between forms. If the window is
        /// already open for this form, it is only focused, so its current selection is kept.
        /// </summary>
        private void ShowAccountFilter()
        {
            try
            {
                StringFilter oAccFilter = null;

                // A window that is visible but owned by another form falls through. It is closed
                // and taken over by this form below.
                if((AppMain.PUB_oAccFilter.Visible == true) && (AppMain.PUB_oAccFilter.Owner == this))
                {
                    AppMain.PUB_oAccFilter.Select();
                    AppMain.PUB_oAccFilter.Focus();
                    return;
                }

                // Finds the filter on position 69 in the WO filter list. The loop does not stop
                // early, so the last match wins. If nothing matches, SelectAccounts receives null.
                for(int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    if(((BaseFilter)PRI_oFilterWO[i]).getPosition() == 69)
                    {
                        oAccFilter = (StringFilter)PRI_oFilterWO[i];
                    }
                }

                // Lets the previous owner run its close handling before the callbacks are
                // replaced.
                if(AppMain.PUB_oAccFilter.Visible == true)
                    AppMain.PUB_oAccFilter.BeforeCloseForm();

                // The callbacks are replaced, not added to, so from now on only this form receives
                // apply, cancel and close notifications.
                AppMain.PUB_oAccFilter.OnApplyFilter = new AccountFilter.ApplyFilter(ApplyAccountFilter);
                AppMain.PUB_oAccFilter.OnCancelFilter = OnCancelAccountFilter;
                AppMain.PUB_oAccFilter.OnAccFilterClosing = OnAccountFilterClose;

                AppMain.PUB_oAccFilter.Owner = this;
                AppMain.PUB_oAccFilter.TopMost = this.TopMost;

                AppMain.PUB_oAccFilter.SelectAccounts(oAccFilter);
                AppMain.PUB_oAccFilter.Location = AppMain.GetScreenLoc(PRI_oCbAccounts);
                AppMain.PUB_oAccFilter.Visible = true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// When the account window closes with no account filter set, the combo and filter button
        /// go back to their unfiltered state.
        /// </summary>
        private void OnAccountFilterClose()
        {
            try
            {
                if(IsAccountFilterSet() == false)
                {
                    // " ALL" with its leading space must match the combo item exactly, or the
                    // selection does not change.
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    PRI_oBnAccountFilter.Visible = false;
                }
                if(AppMain.PUB_oAccFilter != null)
                    AppMain.PUB_oAccFilter.TopMost = false;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens the shared user filter window. Unlike the account version, there is no ownership
        /// or visibility check: the callbacks are always re-pointed at this form and Show() is
        /// called again.
        /// </summary>
        private void ShowUserFilter()
        {
            try
            {
                StringFilter oUsrFilter = null;
                // Looks for the filter on position 45. As with accounts, the last match wins and
                // null is passed on if there is none.
                for(int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    if(((BaseFilter)PRI_oFilterWO[i]).getPosition() == 45)
                    {
                        oUsrFilter = (StringFilter)PRI_oFilterWO[i];
                    }
                }

                AppMain.PUB_oUsrFilter.OnApplyFilter = new UserFilter.ApplyFilter(ApplyUserFilter);
                AppMain.PUB_oUsrFilter.OnCancelFilter = OnCancelUserFilter;
                AppMain.PUB_oUsrFilter.OnUsrFilterClosing = OnUserFilterClose;
                AppMain.PUB_oUsrFilter.SelectUsers(oUsrFilter);

                AppMain.PUB_oUsrFilter.TopMost = this.TopMost;
                AppMain.PUB_oUsrFilter.Location = AppMain.GetScreenLoc(PRI_oCbUsers);
                AppMain.PUB_oUsrFilter.Show();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void OnUserFilterClose()
        {
            try
            {
                // Resets the user combo and hides its button when no user filter remains.
                if(IsUserFilterSet() == false)
                {
                    PRI_oCbUsers.SelectedItem = " ALL";
                    PRI_oBnUserFilter.Visible = false;
                }
                if(AppMain.PUB_oUsrFilter != null)
                    AppMain.PUB_oUsrFilter.TopMost = false;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnAccountFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The button opens the same window as the account path through ShowAccountFilter,
                // including the focus-only shortcut.
                ShowAccountFilter();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnUserFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ShowUserFilter();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region Function to handle context menu

        /// <summary>
        /// With more than one selected row in the WO grid, all of them are cancelled manually.
        /// Otherwise a single ManualCancel window opens for the current row.
        /// </summary>
        private void MnuManualCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if(PRI_oGdWO.SelectedRows.Count > 1)
                {
                    ManualCancelAllSelectedOrders();
                    return;
                }
                ManualCancel oMC = new ManualCancel();
                oMC.Owner = this;
                oMC.Show();
                // The order key comes from the current row's TagValue. A missing tag throws here
                // and is only logged, with the window already shown.
                oMC.SetOrderId((string)((TagValue)PRI_oGdWO.CurrentRow.Tag).PUB_oKey);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuModifyOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // ShowModifyOrder receives null if the current row is not a CellRow, because the
                // as-cast produces null instead of failing.
                if(PRI_oGdWO.CurrentRow != null && PRI_oGdWO.CurrentRow.Tag != null)
                    ShowModifyOrder(PRI_oGdWO.CurrentRow as CellRow);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        /// <summary>
        /// Sets PRI_bCanBringIntoViewCO to true only when the first visible row is one of the first
        /// five rows in sorted order, which means the grid is scrolled near its top.
        /// </summary>
        private void GdCOFirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ReadOnlyDataRowList oRowList = PRI_oGdCO.GetSortedDataRows(true);
                // The loop is capped at five rows, so the check costs the same however long the
                // grid is.
                for(int i = 0; i < oRowList.Count && i < 5; i++)
                {
                    if(oRowList[i] == PRI_oGdCO.FirstVisibleRow)
                    {
                        PRI_bCanBringIntoViewCO = true;
                        return;
                    }
                }
                PRI_bCanBringIntoViewCO = false;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// This is the WO grid's version of the same near-top check, and it stores the result in
        /// PRI_bCanBringIntoViewWO.
        /// </summary>
        private void GdWOFirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ReadOnlyDataRowList oRowList = PRI_oGdWO.GetSortedDataRows(true);
                for(int i = 0; i < oRowList.Count && i < 5; i++)
                {
                    if(oRowList[i] == PRI_oGdWO.FirstVisibleRow)
                    {
                        PRI_bCanBringIntoViewWO = true;
                        return;
                    }
                }
                PRI_bCanBringIntoViewWO = false;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblDownArrowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SHWO();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Shows or hides the WO panel and its splitter. The arrow label's text is the only record
        /// of which state the panel is in, so that text must stay exactly as set here.
        /// </summary>
        private void SHWO()
        {
            try
            {
                if(PRI_oLblDownArrow.Text == "v v v")
                {
                    PRI_oBnSLeft.Text = "á";
                    PRI_oPnlWOC.Visible = true;
                    PRI_oSpr2.Visible = true;
                    // The splitter is repositioned after the panel is made visible, while its size
                    // still takes part in layout.
                    RepositionSplitter();

                    PRI_oLblDownArrow.Text = "^ ^ ^";
                    // Each BringToFront call puts its control above the ones raised before it, so
                    // this order fixes the controls' final z-order.
                    PRI_oPnlWOC.BringToFront();
                    PRI_oSpr2.BringToFront();
                    PRI_oLblDownArrow.BringToFront();
                    PRI_oPnlCOControl.BringToFront();
                    PRI_oPnlCOC.BringToFront();
                    HandleBringIntoViewWO();
                }
                else
                {
                    // The hide branch only toggles visibility and text. The splitter position and
                    // height fractions are kept for the next time the panel is shown.
                    PRI_oBnSLeft.Text = "â";
                    PRI_oPnlWOC.Visible = false;
                    PRI_oSpr2.Visible = false;
                    PRI_oLblDownArrow.Text = "v v v";
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region Overriden Functions

        /// <summary>
        /// Handles hotkeys before the focused control sees them. The configurable hotkeys are
        /// checked first, so a custom key that matches one of the fixed combinations below takes
        /// that hotkey's action instead.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // A Try helper that returns false leaves the key unhandled. Its result is returned
                // directly, so base.ProcessCmdKey is not called in that case.
                if(oKeyData == (Keys)AppMain.PUB_oGlobalOptions.HotPullOrderKey && AppMain.PUB_oGlobalOptions.HotPullOrderEnabled)
                {
                    return TryPullOrder();
                }
                if(oKeyData == (Keys)AppMain.PUB_oGlobalOptions.HotSHWorkingOrdersKey && AppMain.PUB_oGlobalOptions.HotSHWorkingOrdersEnabled)
                {
                    SHWO();
                    return true;
                }
                if(oKeyData == (Keys)AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }
                if(oKeyData == (Keys.Control | Keys.I))
                {
                    return TryIBDash();
                }
                if(oKeyData == (Keys.Control | Keys.H))
                {
                    return TryOH(false);
                }
                // Comparisons use exact equality, so Ctrl+Shift+M and Ctrl+M lead to different
                // actions, as do Shift+Delete and Delete.
                if(oKeyData == (Keys.Shift | Keys.Control | Keys.M))
                {
                    return TryOH(true);
                }
                if(oKeyData == (Keys.Control | Keys.D))
                {
                    return TryTradeHistory();
                }
                if(oKeyData == (Keys.Control | Keys.B))
                {
                    return TryOB();
                }
                if(oKeyData == (Keys.Control | Keys.P))
                {
                    return TryPA();
                }
                if(oKeyData == (Keys.Control | Keys.O))
                {
                    return TryAO();
                }
                if(oKeyData == (Keys.Control | Keys.Q))
                {
                    return TryQB(null);
                }
                if(oKeyData == (Keys.Control | Keys.M))
                {
                    return TryModifyOrder();
                }
                if(oKeyData == (Keys.Shift | Keys.Delete))
                {
                    return TryManualCancel();
                }
                if(oKeyData == (Keys.Control | Keys.F | Keys.Shift))
                {
                    return TryFilter();
                }
                if(oKeyData == Keys.Delete)
                {
                    return TryCancelOrder();
                }

                // Keys that match none of the checks above get the default processing.
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // After an error the key is reported as handled, so it is not passed on to the
                // focused control.
                return true;
            }
        }

        /// <summary>
        /// Opens IBDash for the account of the current row in whichever grid has focus. It returns
        /// false, leaving the key unhandled, when no grid is focused or there is no current row,
        /// cell or tag.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                Row oRowWO = null;
                Xceed.Grid.Cell oCell = null;
                GridEx oGrid = null;

                if(PRI_oGdWO.Focused == true)
                {
                    oGrid = PRI_oGdWO;
                }
                else if(PRI_oGdCO.Focused == true)
                {
                    oGrid = PRI_oGdCO;
                }
                else
                    return false;

                oRowWO = oGrid.CurrentRow;
                if(oRowWO == null)
                    return false;

                oCell = oGrid.CurrentCell;
                if(oCell == null)
                    return false;


                // The selection is narrowed to the current row so that the grid highlights the row
                // being acted on.
                oGrid.SelectedRows.Clear();
                oGrid.SelectedRows.Add(oRowWO);
                oGrid.CurrentRow = oRowWO;

                TagValue oTAG;
                if((oTAG = oRowWO.Tag as TagValue) == null)
                {
                    return false;
                }

                IBDash oIB;
                // The account id is read from the order's position 69. Account field 6 of that id
                // goes to the IBDash constructor, and the id itself is then preselected.
                string sAccountID = MainFrame.getOrderField(oTAG.PUB_oKey as String, 69);
                oIB = new IBDash(MainFrame.getAccountField(sAccountID, 6), Attached);
                oIB.SetAccountSelection(sAccountID);
                oIB.Show();


                return true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Opens order history for the current row, following the same focus and row checks as
        /// TryIBDash. Ctrl+H passes bActualMessage as false, and Ctrl+Shift+M passes it as true.
        /// </summary>
        private bool TryOH(bool bActualMessage)
        {
            try
            {
                Row oRowWO = null;
                Xceed.Grid.Cell oCell = null;
                GridEx oGrid = null;

                if(PRI_oGdWO.Focused == true)
                {
                    oGrid = PRI_oGdWO;
                }
                else if(PRI_oGdCO.Focused == true)
                {
                    oGrid = PRI_oGdCO;
                }
                else
                    return false;

                oRowWO = oGrid.CurrentRow;
                if(oRowWO == null)
                    return false;

                oCell = oGrid.CurrentCell;
                if(oCell == null)
                    return false;


                oGrid.SelectedRows.Clear();
                oGrid.SelectedRows.Add(oRowWO);
                oGrid.CurrentRow = oRowWO;

                TagValue oTAG;
                if((oTAG = oRowWO.Tag as TagValue) == null)
                {
                    return false;
                }

                // The tag's completed flag is passed through, so the history can tell which grid
                // the row came from.
                ShowOrderHistory(oTAG.PUB_oKey as String, oTAG.PUB_bCompleted, bActualMessage);
                return true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Opens trade history for the current row's order. It returns false if the grid checks
        /// fail or the order is not found in AppMain.PUB_oOrderStore.
        /// </summary>
        private bool TryTradeHistory()
        {
            Row oRowWO = null;
            Xceed.Grid.Cell oCell = null;
            GridEx oGrid = null;

            try
            {
                if(PRI_oGdWO.Focused == true)
                {
                    oGrid = PRI_oGdWO;
                }
                else if(PRI_oGdCO.Focused == true)
                {
                    oGrid = PRI_oGdCO;
                }
                else
                    return false;

                oRowWO = oGrid.CurrentRow;
                if(oRowWO == null)
                    return false;

                oCell = oGrid.CurrentCell;
                if(oCell == null)
                    return false;


                oGrid.SelectedRows.Clear();
                oGrid.SelectedRows.Add(oRowWO);
                oGrid.CurrentRow = oRowWO;

                TagValue oTAG;
                if((oTAG = oRowWO.Tag as TagValue) == null)
                {
                    return false;
                }

                OrderRecord oOR;
                if(AppMain.PUB_oOrderStore.Contains(oTAG.PUB_oKey as String, out oOR) == false)
                {
                    return false;
                }

                string sDateTime;
                // The time passed on depends on the focused column. The Create Time column uses
                // position 128, falling back to 39 when that is empty. Every other column uses 39.
                switch(oCell.FieldName)
                {
                    case "Create Time":
                        sDateTime = oOR.Get(128);
                        if(sDateTime.Length == 0)
                        {
                            sDateTime = oOR.Get(39);
                        }
                        break;
                    default:
                        sDateTime = oOR.Get(39);
                        break;
                }

                // Trade history is opened with the values at positions 63 and 7, the chosen time,
                // and this form's Attached value.
                ShowTradeHistory(
                    oOR.Get(63),
                    oOR.Get(7),
                    sDateTime,
                    Attached);
                return true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }
        #endregion
    }
}
