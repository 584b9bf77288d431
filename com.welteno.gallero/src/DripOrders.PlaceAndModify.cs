/*
 * Builds an order record from the form's controls, wraps it with schedule settings in a DripOrder
 * and hands both to the connection's placeOrder. It also converts between wall-clock times and
 * seconds past UTC midnight, rebuilds DripOrder changes from edited grid rows, routes keyboard
 * shortcuts to grid actions, and keeps the bracket combo and the shared PRI_sBracket name in step.
 * PlaceOrder2 reads the form fields PRI_sExchange, PRI_sAccKey and PRI_sBracket, and the bracket
 * handlers here set or clear PRI_sBracket before any later placement reads it. Times travel as
 * seconds-from-midnight strings in both placement and modification. Many methods log exceptions
 * through addToLog instead of rethrowing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    public partial class DripOrders : SavableForm, ISavable, IUpdateSettings
    {
        #region PlaceOrder

        /// <summary>
        /// Fills a new OrderRecord step by step and returns early with a pMessage when the symbol,
        /// transaction type, account or bracket check fails, so nothing is sent in those cases.
        /// Only a return value of 1 from placeOrder produces the status line. mQty becomes the
        /// single string sMaxQty, which is written to three fields (25, 20 and 56).
        /// </summary>
        private void PlaceOrder2(string sToken, string sTextPrice, string sOrderPrice, string sOrderSTPPrice,
                                    string sTrigToken, string sTxnType, decimal mQty)
        {
            try
            {
                OrderRecord oOrder = null;
                string sOrderType = string.Empty;

                string sTxnSign;
                // decimal.ToString keeps the value's scale and uses the current culture, so 100m
                // gives "100" and 100.50m gives "100.50".
                string sMaxQty = mQty.ToString();
				
				oOrder = new OrderRecord();

				MarketRecord oMarket;
				// The symbol must already be in the market store. oMarket is reused later for
				// RealSymbol, so this lookup has to stay ahead of those steps.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
				{
                    // Copies field 27 of the market record into field 32 of the order unchanged.
                    string sPriceMult = oMarket.Get(27);
				    string sRealToken = oMarket.RealSymbol;

				    oOrder.Set(32, sPriceMult);
                }
				else
				{
                    pMessage("Add this symbol to Quoteboard first");
                    return;
                }

                ExchangeRecord oExch;
                // If the exchange key is not found there is no message: the route and duration
                // fields stay unset and placement goes on.
                if (AppMain.PUB_oExchangeStore.Contains(PRI_sExchKey, out oExch))
                {
                    oOrder.Set(35, PRI_oCbRoute.Text);

                    // The duration text "IOC" is sent as "OC", and any other text is sent
                    // verbatim. Field 24 is "0" in both branches.
                    switch (PRI_oCbOrderDuration.Text)
                    {
                        case "IOC":
                            oOrder.Set(28, (string) "OC");
                            oOrder.Set(24, (string) "0");
                            break;
                        default:
                            oOrder.Set(28, PRI_oCbOrderDuration.Text);
                            oOrder.Set(24, (string) "0");
                            break;
                    }
                }

                oOrder.Set(25, (string) sMaxQty);

                // One generated ID is written to two fields, so both carry the same value.
                string sUniqID = MainFrame.GetUniqueID();
                oOrder.Set(68, (string) sUniqID);
                oOrder.Set(97, (string) sUniqID);

                // Each of these three optional settings is written only when its control is above
                // zero. A value of 0 leaves the field unset on the order.
                if (PRI_oNmCancelAfter.Value > 0)
                {
                    oOrder.Set(113, PRI_oNmCancelAfter.Text);
                }

                if (PRI_oNmMktAfter.Value > 0)
                {
                    oOrder.Set(170, PRI_oNmMktAfter.Text);
                }

                if (PRI_oNmMaxShowQty.Value > 0)
                {
                    oOrder.Set(108, PRI_oNmMaxShowQty.Value.ToString());
                }

                // Any text other than the four listed, including an empty one, shows a message,
                // focuses the combo and returns. The partly filled record is then discarded
                // unsent.
                switch (sTxnType)
                {
                    case "Buy":
                        sTxnSign = "B";
                        break;
                    case "Sell":
                        sTxnSign = "S";
                        break;
                    case "Sell Short":
                        sTxnSign = "SS";
                        break;
                    case "Sell Short Exempt":
                        sTxnSign = "SSE";
                        break;
                    default:
                        pMessage("Select a transaction type");
                        GiveFocus(PRI_oCbTxnType);
                        return;
                }
                // For these three exchange codes the venue comes from PRI_oCbVenue, unless the
                // order type text starts with "Peg", in which case it comes from PRI_oCbVenue2.
                // For the next two codes it always comes from PRI_oCbVenue2. Field 109 is set only
                // when the chosen box has a selected item, and it is never set for other
                // exchanges.
                if (PRI_sExchange == "BATS" || PRI_sExchange == "EDGX" || PRI_sExchange == "BYX")
                {
                    if (!PRI_oCbOrderType.Text.StartsWith("Peg"))
                    {
                        if (PRI_oCbVenue.SelectedItem != null)
                            oOrder.Set(109,
                                       EZPlaceOrder.GetAPITradingVenue(PRI_sExchange, PRI_oCbRoute.Text,
                                                                       PRI_oCbVenue.SelectedItem as string));
                    }
                    else
                    {
                        if (PRI_oCbVenue2.SelectedItem != null)
                            oOrder.Set(109,
                                       EZPlaceOrder.GetAPITradingVenue(PRI_sExchange, PRI_oCbRoute.Text,
                                                                       PRI_oCbVenue2.SelectedItem as string));
                    }
                }
                else if (PRI_sExchange == "CBOE" || PRI_sExchange == "CBSX")
                {
                    if (PRI_oCbVenue2.SelectedItem != null)
                        oOrder.Set(109,
                                   EZPlaceOrder.GetAPITradingVenue(PRI_sExchange, PRI_oCbRoute.Text,
                                                                   PRI_oCbVenue2.SelectedItem as string));
                }

                // SelectedItem.ToString throws when nothing is selected; the outer catch logs it
                // and nothing is sent. Limit clears the stop price, Market and Market to Limit
                // clear both prices, and the Peg types clear only the limit price and set field
                // 110 to "I". An unlisted text leaves sOrderType empty and keeps both prices as
                // passed in.
                switch (PRI_oCbOrderType.SelectedItem.ToString())
                {
                    case "Limit":
                        sOrderType = "L";
                        sOrderSTPPrice = string.Empty;
                        break;
                    case "Market":
                        sOrderType = "M";
                        sOrderPrice = string.Empty;
                        sOrderSTPPrice = string.Empty;
                        break;
                    case "Market to Limit":
                        sOrderType = "MTL";
                        sOrderPrice = string.Empty;
                        sOrderSTPPrice = string.Empty;
                        break;
                    case "Peg to NBBO Market":
                        sOrderType = "PegNBBOMkt";
                        sOrderPrice = string.Empty;
                        oOrder.Set(110, (string) "I");
                        break;
                    case "Peg to NBBO Inside":
                        sOrderType = "PegNBBOInside";
                        sOrderPrice = string.Empty;
                        oOrder.Set(110, (string) "I");
                        break;
                    case "Peg to NBBO Midpoint":
                        sOrderType = "PegNBBOMid";
                        sOrderPrice = string.Empty;
                        oOrder.Set(110, (string) "I");
                        break;
                    case "Peg to NBBO Alternate Midpoint":
                        sOrderType = "PegNBBOAltMid";
                        sOrderPrice = string.Empty;
                        oOrder.Set(110, (string) "I");
                        break;
                }

                AccountRecord oAccount;
                
                // The null test comes first, so Contains is never called with a null key.
                if (PRI_sAccKey == null || !AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccount))
                {
                    pMessage("No details exist for the selected account");
                    return;
                }

                // Three account-record fields are copied into the order as they stand.
                oOrder.Set(2, oAccount.Get(24));
                oOrder.Set(1, oAccount.Get(2));
                oOrder.Set(12, (string)oAccount.Get(6));

                oOrder.Set(69, (string) PRI_sAccKey);
                oOrder.Set(148, (string) GetWindowName());

                oOrder.Set(7, (string) PRI_sExchange);
				// This uses the oMarket found at the start. That is why the earlier not-found
				// branch has to return.
				oOrder.Set(63, oMarket.RealSymbol);
                oOrder.Set(19, (string) sTxnSign);
                oOrder.Set(30, (string) sOrderType);
                oOrder.Set(23, (string) sOrderPrice);
                oOrder.Set(20, (string) sMaxQty);
                oOrder.Set(29, (string) sOrderSTPPrice);
                oOrder.Set(42, (string) PRI_sExchange);
                oOrder.Set(40, (string)sToken);
                oOrder.Set(45, (string) AppMain.PUB_oLoginDetails.sUser);
                oOrder.Set(9, (string) AppMain.PUB_oLoginDetails.sFCMID);

                oOrder.Set(56, (string) sMaxQty);

                // The bracket is checked only by name against the template store, and the name
                // itself is what goes to placeOrder. A null PRI_sBracket skips the check and means
                // no bracket.
                if (PRI_sBracket != null)
                {
                    if (!AppMain.PUB_oBracketTemplates.ContainsKey(PRI_sBracket))
                    {
                        pMessage("The selected bracket template does not exist");
                        return;
                    }
                }

                oOrder.Set(27, "oco pending");

                DripOrder oDrip = new DripOrder();

                // Schedule settings. Start and end times become seconds after UTC midnight. Total
                // quantity and order count are written only when above zero, and the limit field
                // and ticks only while the limit panel is visible.
                oDrip[DripDataPos.Interval] = PRI_oNmDpInterval.Text;
                // For example, a picker showing 09:30:00 in a zone at UTC-5 becomes 14:30 UTC,
                // which gives "52200".
                oDrip[DripDataPos.StartSSM] = GetSecondsFromMidnightUTC(PRI_oDtpDpFrom.Dtp.Value).ToString();
                oDrip[DripDataPos.EndSSM] = GetSecondsFromMidnightUTC(PRI_oDtpDpTo.Dtp.Value).ToString();
                if (PRI_oNmMaxQty.Value > 0)
                {
                    oDrip[DripDataPos.TotalQty] = PRI_oNmMaxQty.Value.ToString();
                }
                if (PRI_oNmMaxOrd.Value > 0)
                {
                    oDrip[DripDataPos.NumOrders] = PRI_oNmMaxOrd.Value.ToString();
                }
                if (PRI_oPnlDpLimit.Visible)
                {
                    oDrip[DripDataPos.LimitField] = EZPlaceOrder.GetFieldAPI(PRI_oCbDpPriceField.Text);
                    oDrip[DripDataPos.LimitTicks] = PRI_oNmDpTicks.Value.ToString();
                }

                // The DripOrder carries the order record and is passed to placeOrder as oRef, next
                // to the callback OrderRRStub.RqCB.
                oDrip.PUB_oOrder = oOrder;

                object oRef = oDrip;

                // placeOrder's return value is compared with 1. Any other value shows no status
                // here, and r is not read afterwards.
                com.prideren.omne.om.OMRequest r;
                // try and place the order
                if (AppMain.PUB_oOmneConn.placeOrder(oOrder, true, PRI_sBracket, PRI_oRdBracketDynamic.Checked, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB, oRef, out r, false, null) == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Drip Order sent. ", ConfirmOrder.GetStatusText(oOrder), false);
                }
            }
            catch (Exception oEx)
            {
                // A failure anywhere above is only logged. The user gets no message and nothing
                // further is sent.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Time Conversion

        /// <summary>
        /// Parses exactly two-digit 24-hour "HH:mm:ss" text, so "9:30:00" or an empty string fails
        /// and yields 0. That is the same result as a real UTC midnight. The date part becomes
        /// today's, and the value is then passed to the DateTime overload.
        /// </summary>
        public static int GetSecondsFromMidnightUTC(string sHHmmss)
        {
            try
            {
                DateTime dt = DateTime.ParseExact(sHHmmss, "HH:mm:ss", null);

                return GetSecondsFromMidnightUTC(dt);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// ConvertTimeToUtc treats Local and Unspecified values as local time and leaves Utc values
        /// unchanged. Only the time of day of the converted moment is kept, and fractions are
        /// truncated, so the result is 0 to 86399. For example, 01:00 local at UTC+2 is 23:00 UTC
        /// on the previous day, which gives 82800. A conversion that throws, such as for a local
        /// time that does not exist, returns 0.
        /// </summary>
        public static int GetSecondsFromMidnightUTC(DateTime oTimeLocal)
        {
            try
            {
                DateTime dtUTC = TimeZoneInfo.ConvertTimeToUtc(oTimeLocal);

                int iSecondsFromMidnightLocal = (int)(dtUTC - dtUTC.Date).TotalSeconds;

                return iSecondsFromMidnightLocal;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// The inverse of the conversion above. An empty input gives an empty string, and a
        /// non-integer input throws inside and also gives an empty string. The seconds are added to
        /// today's UTC date, converted to local time and formatted, so 52200 at UTC-5 shows
        /// "09:30:00". Today's offset is used, and values of 86400 or more roll into the next day
        /// with only the time shown.
        /// </summary>
        public static string GetTimeFromSecondsFromMidnightUTC(string sSSM_UTC)
        {
            try
            {
                if (MainFrame.IsEmpty(sSSM_UTC))
                {
                    return string.Empty;
                }

                int ssm_utc = int.Parse(sSSM_UTC);

                DateTime utc_now = DateTime.UtcNow.Date;

                DateTime ssm_utc_time = utc_now.AddSeconds((double)ssm_utc);

                DateTime local_time = ssm_utc_time.ToLocalTime();

                return local_time.ToString("HH:mm:ss");
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same conversion returning the DateTime, with the current local date. If AddSeconds or
        /// the conversion throws, DateTime.Now is returned instead.
        /// </summary>
        public static DateTime GetTimeFromSecondsFromMidnightUTC(int iSSM_UTC)
        {
            try
            {
                DateTime utc_now = DateTime.UtcNow.Date;

                DateTime ssm_utc_time = utc_now.AddSeconds((double)iSSM_UTC);

                DateTime local_time = ssm_utc_time.ToLocalTime();

                return local_time;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        #endregion

        #region Resize

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                FixRight();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FixRight()
        {
            try
            {
               
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmResizeEnd(object oSender, EventArgs oArgs)
        {
            
        }

        #endregion

        private void BnCancelChangesClick(object oSender, EventArgs oArgs)
        {
            
        }

        /// <summary>
        /// Acts through the static DripOrder.DisableAllDripOrders, so the result does not depend on
        /// which grid row is selected.
        /// </summary>
        private void BnDisableAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DripOrder.DisableAllDripOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// For every key in PRI_oDridFields, restores the row cell's value from its Tag and resets
        /// its back colour. The try encloses the whole loop, so an exception on one field leaves
        /// the later fields as they were.
        /// </summary>
        private void ResetModFields(CellRow oRow)
        {
            try
            {
                for (int i = 0; i < PRI_oDridFields.Count; i++)
                {
                    Cell oCell = oRow.Cells[PRI_oDridFields.Keys[i]];
                    oCell.Value = oCell.Tag;
                    oCell.ResetBackColor();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnSubmitChangesClick(object oSender, EventArgs oArgs)
        {
            
        }

        /// <summary>
        /// Like the disable handler, this goes through a static DripOrder method and ignores the
        /// grid selection.
        /// </summary>
        private void BnEnableAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DripOrder.EnableAllDripOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// For each row in PRI_oModList, builds a fresh DripOrder holding only the ID and schedule
        /// fields, read from cells by column caption, and passes it to ModifyDripOrder. A cell
        /// value that is not a string reads as null, and an unparsable time is sent as "0". The try
        /// encloses the loop, so one failing row stops every row after it.
        /// </summary>
        private void ModifyDripOrders()
        {
            try
            {
                for (int i = 0; i < PRI_oModList.Count; i++)
                {
                    CellRow oRow = PRI_oModList.Values[i];

                    DripOrder oModDrip = new DripOrder();
                    oModDrip[DripDataPos.DripId] = oRow.Cells["Drip Id"].Value as string;
                    oModDrip[DripDataPos.Interval] = oRow.Cells["Interval"].Value as string;
                    oModDrip[DripDataPos.StartSSM] = GetSecondsFromMidnightUTC(oRow.Cells["Start Time"].Value as string).ToString() as string;
                    oModDrip[DripDataPos.EndSSM] = GetSecondsFromMidnightUTC(oRow.Cells["End Time"].Value as string).ToString() as string;

                    string sEnd = oRow.Cells["End At Qty"].Value as string;

                    // A blank, zero or non-numeric quantity is written as an empty string rather
                    // than left unset. The same rule applies to the order count below.
                    if (IsGreaterThanZero(sEnd))
                    {
                        oModDrip[DripDataPos.TotalQty] = sEnd;
                    }
                    else
                    {
                        oModDrip[DripDataPos.TotalQty] = string.Empty;
                    }

                    sEnd = oRow.Cells["End At Order"].Value as string;

                    if (IsGreaterThanZero(sEnd))
                    {
                        oModDrip[DripDataPos.NumOrders] = sEnd;
                    }
                    else
                    {
                        oModDrip[DripDataPos.NumOrders] = string.Empty;
                    }

                    oModDrip[DripDataPos.LimitField] = EZPlaceOrder.GetFieldAPI(oRow.Cells["Price Field"].Value as string);
                    oModDrip[DripDataPos.LimitTicks] = oRow.Cells["Price Ticks"].Value as string;

                    DripOrder.ModifyDripOrder(oModDrip);
                } 
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns true only for text that parses as a decimal above zero under the current
        /// culture. For example, "2.5" gives true, while "0", "-5", "abc", null and "" give false.
        /// </summary>
        private bool IsGreaterThanZero(string sValue)
        {
            try
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    return false;
                }

                decimal val;

                if (!decimal.TryParse(sValue, out val))
                {
                    return false;
                }

                return val > 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private void LblMoreMouseUp(object oSender, MouseEventArgs oArgs)
        {

        }

        private void LblMoreEnterPressed()
        {

        }
        
        private void ToggleMoreOptions(bool bMoreOptions)
        {
            try
            {
                PRI_oPnlDpMore.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }        

        #region Keyboard Shortcuts       

        /// <summary>
        /// Delete goes to TryDeleteRow, Ctrl+D to TryEnDisRow, and the configured hot key to
        /// TryRowContextMenu, but only when that option is enabled. The helper's bool is returned
        /// as the handled flag, and other keys go to the base class. Because Delete and Ctrl+D are
        /// tested first, a hot key set to either of them never opens the menu. An exception returns
        /// true, so the key is treated as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == Keys.Delete)
                {
                    return TryDeleteRow();
                }
                else if (oKeyData == (Keys.D | Keys.Control))
                {
                    return TryEnDisRow();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Returns false, so the key is reported as unhandled, when the grid lacks focus or has no
        /// current row. Otherwise the menu opens at the current cell's top-left corner, or just
        /// right of the row selector when no cell is current. It returns true even if ShowGridMenu
        /// then declines to show the menu.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                if (!PRI_oGrid.Focused)
                {
                    return false;
                }

                Row oCurrRow = PRI_oGrid.CurrentRow;

                if (oCurrRow == null)
                {
                    return false;
                }

                Cell oCurrCell = PRI_oGrid.CurrentCell;

                if (oCurrCell != null)
                {
                    ShowGridMenu(new Point(oCurrCell.Bounds.X, oCurrCell.Bounds.Y));
                }
                else
                {
                    ShowGridMenu(new Point(oCurrRow.RowSelector.Bounds.Width, oCurrRow.Bounds.Y));
                }                
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void ShowGridMenu(Point oPoint)
        {
            try
            {
                // Rows whose Tag is null never get the context menu.
                if (PRI_oGrid.CurrentRow == null || PRI_oGrid.CurrentRow.Tag == null)
                {
                    return;
                }
                PRI_oMnuCxt.Show(PRI_oGrid, oPoint);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetNmDecimals(int iPrecision, decimal mIncrement)
        {
            try
            {
                // Both the order-size and max-show-quantity inputs get the same precision and
                // step.
                PRI_oNuOrderSize.SetDecimals(iPrecision, mIncrement);
                PRI_oNmMaxShowQty.SetDecimals(iPrecision, mIncrement);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// An empty token resets to 0 decimals with a step of 1, and an unknown token leaves both
        /// controls unchanged. When the market's field 29 is "Equity" and VolIncrement is 1, the
        /// step becomes 100 with the market's own precision, so precision 0 gives (0, 100). Every
        /// other market uses its VolPrecision and VolIncrement.
        /// </summary>
        private void SetNmDecimals(string sToken)
        {
            try
            {
                if (MainFrame.IsEmpty(sToken))
                {
                    SetNmDecimals(0, 1);
                    return;
                }

                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
                {
                    return;
                }

                if (oMarket.VolIncrement == 1 && oMarket.Get(29) == "Equity")
                {
                    SetNmDecimals(oMarket.VolPrecision, 100);
                    return;
                }

                SetNmDecimals(oMarket.VolPrecision, oMarket.VolIncrement);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Enter Key Methods

        /// <summary>
        /// Returns the text of the venue combo that applies to the exchange, or null for unlisted
        /// exchanges and on any exception. For the three codes that share a branch, a type starting
        /// with "Peg" reads PRI_oCbVenue2. Any other type breaks out of the switch and reads
        /// PRI_oCbVenue.
        /// </summary>
        public string GetVenue(string sExchange)
        {
            try
            {
                switch (sExchange)
                {
                    case "ARCA":
                        return PRI_oCbVenue.Text;
                    case "BATS":
                    case "BYX":
                    case "EDGX":
                        if (PRI_oCbOrderType.Text.StartsWith("Peg"))
                        {
                            return PRI_oCbVenue2.Text;
                        }
                        break;
                    case "CBOE":
                    case "CBSX":
                        return PRI_oCbVenue2.Text;
                    default:
                        return null;
                }

                return PRI_oCbVenue.Text;
            }
            catch
            {
                return null;
            }
        }
  

        /// <summary>
        /// The venue text is read before PopulateVenue, which receives both venue combos.
        /// EnDisVenue then gets that earlier value; swapping the first two calls would hand it
        /// whatever the boxes hold after PopulateVenue.
        /// </summary>
        private void CbRouteCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                string sVenue = GetVenue(PRI_sExchange); // get the venue of the selected exchange, we need it to re-select the last venue selected for this exchange
                EZPlaceOrder.PopulateVenue(PRI_sExchange, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, false);
                EnDisVenue(PRI_sExchange, sVenue);

                EnableLink(PRI_oCbOrderDuration);
                EnableLink(PRI_oCbRoute);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbAccountDropDownClosed(object oSender, EventArgs oArgs)
        {
            try
            {
                EnableLink(PRI_oCbAccounts);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        /// <summary>
        /// PRI_sBracket changes only when a choice is committed, and PlaceOrder2 reads that stored
        /// name rather than the combo text.
        /// </summary>
        private void CbBracketCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_sBracket = PRI_oCbBracket.Text;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sorting is turned off while items are added, then turned on and the saved bracket
        /// selected, all inside Begin/EndUpdate. EndUpdate is also called on error so the combo keeps
        /// redrawing.
        /// </summary>
        private void PopulateBracket()
        {
            try
            {
                PRI_oCbBracket.Items.Clear();
                PRI_oCbBracket.BeginUpdate();
                PRI_oCbBracket.Sorted = false;

                for (int i = 0; i < AppMain.PUB_oBracketTemplates.Count; i++)
                {
                    PRI_oCbBracket.Items.Add(AppMain.PUB_oBracketTemplates.GetKey(i));
                }

                PRI_oCbBracket.Sorted = true;

                if (!MainFrame.IsEmpty(PRI_sBracket))
                {
                    PRI_oCbBracket.SelectedItem = PRI_sBracket;
                }
                PRI_oCbBracket.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                PRI_oCbBracket.EndUpdate();
            }
        }

        private void OnBracketAdded(string sBracket)
        {
            try
            {
                // FindStringExact ignores case, so a name that differs only in case from an
                // existing item is not added. While Sorted is true, Add inserts the new item in
                // sorted position.
                if (PRI_oCbBracket.FindStringExact(sBracket) == -1)
                {
                    PRI_oCbBracket.Items.Add(sBracket);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removing a name that is not in the list does nothing. Clearing a matching PRI_sBracket
        /// stops PlaceOrder2 from sending a name the template store may no longer hold, which would
        /// make it refuse the order.
        /// </summary>
        private void OnBracketRemoved(string sBracket)
        {
            try
            {
                PRI_oCbBracket.Items.Remove(sBracket);

                if (PRI_sBracket == sBracket)
                {
                    PRI_sBracket = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnBracketConfigClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // A new Bracket window is created and filled when none exists or its handle has
                // not been created. The current combo text is preselected only while that window
                // is hidden, so an editor that is already open keeps its own selection.
                if (AppMain.PUB_oBracket == null || !AppMain.PUB_oBracket.IsHandleCreated)
                {
                    AppMain.PUB_oBracket = new Bracket();
                    AppMain.PUB_oBracket.PopulateBrackets();
                }

                if (!AppMain.PUB_oBracket.Visible && PRI_oCbBracket.Text.Length != 0)
                {
                    AppMain.PUB_oBracket.SetBracket(PRI_oCbBracket.Text);
                }

                AppMain.PUB_oBracket.FocusOnClose(Screen.FromControl(this));
                AppMain.PUB_oBracket.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The panel's visibility follows the checkbox. While unchecked, PRI_sBracket is null, so
        /// PlaceOrder2 skips the template check and passes no bracket to placeOrder.
        /// </summary>
        private void ChkBracketCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlBracket.Visible = PRI_oChkBracket.Checked;

                if (PRI_oChkBracket.Checked)
                {
                    PRI_sBracket = PRI_oCbBracket.Text;
                }
                else
                {
                    PRI_sBracket = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
