/*
 * Adds to the order book form the handlers that switch its side panels and modes: one-click
 * trading shortcuts (join bid and ask, buy at ask, sell at bid), pop-up drop-downs for order
 * parameters, auto-center, statistics and order modification, inline editing of symbol and
 * account, the account-template mode, peg venue syncing, the MBO queue-position display and the
 * total-volume header columns. State is shared through instance fields. Def and PRI_oOBOrder come
 * from InitOrderDefaults, which must run before the parameter, peg and order-modify handlers touch
 * them. Flags such as PRI_bAccTemplate, PRI_bShowMore, PRI_bFrozen and PRI_oMBODisplay are read by
 * one method and flipped by another. Most methods wrap their body in a try/catch that logs through
 * addToLog and then returns false or a default, so a failing toggle leaves the form open and the
 * state partly changed.
 */
namespace com.welteno.gallero
{
    #region namespaces

    using System;
    using System.Collections;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Xceed.Grid;
    using Xceed.Grid.Editors;
    using Xceed.Grid.Collections;
    using Xceed.DockingWindows;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    #endregion
	public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings,
		IPopulateContract, IOBNotify
	{
          #region join

        /// <summary>
        /// Places a buy at the bid and then a sell at the ask, using the order type Def resolves
        /// for "L". It returns true once the buy call reports success, whatever the sell call
        /// returns. It returns false if the buy call fails or anything throws, and in that case the
        /// sell is never tried.
        /// </summary>
        public bool JoinBidAsk(string sMethod)
        {
            try
            {
                MnmStorage oBid;
                MnmStorage oAsk;
                // Storage objects are created only when neither OCO nor account-template mode is
                // on. In either of those modes null is passed, and the combined send below is
                // skipped.
                if (!PRI_bOCO && !PRI_bAccTemplate)
                {
                    oBid = new MnmStorage();
                    oAsk = new MnmStorage();
                }
                else
                {
                    oBid = null;
                    oAsk = null;
                }
                if (PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Bid, sMethod, 0, oBid))
                {
                    if (PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Ask, sMethod, 0, oAsk))
                    {
                        // Runs only when both calls left a message in their storage. The two
                        // messages are written into one buffer, buy first, and sent together as a
                        // single OMMessage instead of two separate sends.
                        if (oBid != null && oBid.oMnm != null && oAsk != null && oAsk.oMnm != null)
                        {
                            OMByteBuffer oBuf = new OMByteBuffer();
                            oBuf.OMappend(oBid.oMnm.OMwriteBuf());
                            oBuf.OMappend(oAsk.oMnm.OMwriteBuf());
                            AppMain.PUB_oOmneConn.SendOrder(new OMMessage(oBuf));
                        }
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
        /// The menu entry calls JoinBidAsk with a fixed method label. The boolean result is
        /// ignored.
        /// </summary>
        private void MnuJoinBidAskClick(Object oSender, EventArgs oArgs)
        {
            //We do not send an audit for this action, because it is generated with other events 
            try
            {
                JoinBidAsk("Join Bid & Ask, Menu");
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
        #region buy/sell at the market
        /// <summary>
        /// Public entry point for a buy at the ask price. The caller's sMethod label is passed
        /// through, the quantity argument is 0 and no storage is given, so the order goes out on
        /// its own.
        /// </summary>
        public void BuyAtAsk(string sMethod)
        {
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Ask, sMethod, 0, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same order as BuyAtAsk, but with a fixed menu label for the method.
        /// </summary>
        private void MnuBuyAtAskClick(Object oSender, EventArgs oArgs)
        {
            //We do not send an audit for this action, because it is generated with other events 
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Buy, BasePrice.Ask, "Buy At Ask, Menu", 0, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the clicked item's text followed by ", ", for example "Buy At Ask, ". If the
        /// sender is not a ToolStripItem, the cast throws and the catch returns an empty string, so
        /// callers never get null.
        /// </summary>
        private string GetMenuText(Object oSender)
        {
            //we just need the minimum, so we do not pass a lot of strings to the audit engine
            try
            {
                return ((ToolStripItem)oSender).Text + ", ";
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Mirror of BuyAtAsk: a sell priced off the bid, with the caller's method label, quantity
        /// 0 and no storage.
        /// </summary>
        public void SellAtBid(string sMethod)
        {
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Bid, sMethod, 0, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Menu version of SellAtBid with a fixed method label.
        /// </summary>
        private void MnuSellAtBidClick(Object oSender, EventArgs oArgs)
        {
            //We do not send an audit for this action, because it is generated with other events 
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("L"), TradeType.Sell, BasePrice.Bid,"Sell At Bid, Menu", 0, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
        #region order params
        /// <summary>
        /// A link click on the parameters label opens or closes the order-parameter drop-down
        /// through ToggleParams.
        /// </summary>
        private void LblParamClick(Object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                ToggleParams();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the embedded order-default form and the order-modify form, and borrows their
        /// panels for this form's drop-downs. It must run before ToggleParams,
        /// ChkPegCheckedChanged, ToggleOrderModify and any one-click order, because they all read
        /// Def or PRI_oOBOrder.
        /// </summary>
        private void InitOrderDefaults()
        {
            try
            {
                //keeping this as is, because there should be less confusion when the user went from the OB to 'set params'
                //also, less chance of a symbol has old params when using it on a different OB 
                //also, to avoid breaking the XML currently being saved
                Def = new OrderDefault();
                // A Form whose TopLevel is false can be hosted inside another control. Only its
                // panel is used here, stored in PRI_oPnlOrderParams.
                Def.TopLevel = false;
                PRI_oPnlOrderParams = Def.PRI_oPnlOrderParams;
                // The stop-default label and stop-type group are hidden, so this embedded view
                // shows no stop-type settings.
                Def.PRI_oLblStopDef.Visible = false;
                Def.PRI_oGpStopType.Visible = false;

                //issue here because there are default values tied to the control
                Def.PopulateTrailFields();
                Def.SetOrderParamWidth();
                // Wiring the peg checkbox here keeps this form's Buy and Sell captions and venue
                // combos in step whenever the check changes, including when LblGpPegMouseDown
                // flips it.
                Def.PRI_oChkPeg.CheckedChanged += new EventHandler(ChkPegCheckedChanged);
                // The order-modify form is named after this window. Its close and cancel-OCO
                // events are routed back to OBOrderOnClose and OBOrderOnCancelOCO.
                PRI_oOBOrder = new OBOrder(GetWindowName());
                PRI_oOBOrder.OnClose += OBOrderOnClose;
                PRI_oOBOrder.OnCancelOCO += OBOrderOnCancelOCO;
                PRI_oPnlModifyOrder = PRI_oOBOrder.PRI_oPnlModifyOrder;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Creates the auto-center form as a non-top-level host and keeps its panel as the content
        /// of the frozen drop-down that ToggleFrozen() shows.
        /// </summary>
        private void InitFrozen()
        {
            try
            {
                AutoCenterOB = new AutoCenter();
                AutoCenterOB.TopLevel = false;
                PRI_oPnlFrozen = AutoCenterOB.PRI_oPnlAutoCenter;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #region legend

        /// <summary>
        /// Copies the legend swatch colours from the global options each time it is called, so the
        /// colours match the options in force at that call. When bSetInfo is true (the default),
        /// the info label is also realigned.
        /// </summary>
        private void InitLegend(bool bSetInfo = true)
        {
            try
            {
                //user can change legend settings in the options forms, 
                //no need to refresh each OB when changing options
                PRI_oPnlLgLast.BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
                PRI_oPnlLgLean.BackColor = AppMain.PUB_oGlobalOptions.LeanPriceColor;
                PRI_oPnlLgClose.BackColor = AppMain.PUB_oGlobalOptions.SettlementColor;
                PRI_oPnlLgVWAP.BackColor = AppMain.PUB_oGlobalOptions.VWAPColor;
                PRI_oPnlLgOpening.BackColor = AppMain.PUB_oGlobalOptions.IndicatorPriceColor;
                PRI_oPnlLgAvgFill.BackColor = AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColor;
                if (bSetInfo)
                {
                    SetLegendInfo();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetLegendInfo()
        {
            try
            {
                // Right-aligns the info label inside the legend group. For example, a group Right
                // of 300 and a label width of 50 give Left = 300 - 50 - 2 = 248.
                PRI_oLblLgInfo.Left = PRI_oGpLgLegend.Right - PRI_oLblLgInfo.Width - 2;//the -2 for the margin
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #region freeze

        /// <summary>
        /// Applies the analytics panel's auto-center choices. An unchecked auto-center box freezes
        /// the book and a checked one unfreezes it; PRI_bFreezeAt is cleared in both cases. The
        /// semi-static timer runs only for "Sometimes" with auto-center on. If neither radio button
        /// is checked, the semi-static flag and timer keep their previous state.
        /// </summary>
        private void ApplyFreezeSettings()
        {
            try
            {
                if (!PRI_oAnalytics.PRI_oChkAutoCenter.Checked)
                {
                    PRI_bFreezeAt = false;
                    ToggleFrozen(true);
                }
                else
                {
                    PRI_bFreezeAt = false;
                    ToggleFrozen(false);
                }

                if (PRI_oAnalytics.PRI_oRdAlways.Checked)
                {
                    PRI_bSemiStatic = false;
                    PRI_oTmSemiStatic.Enabled = false;
                }
                else if (PRI_oAnalytics.PRI_oRdSometimes.Checked)
                {
                    PRI_bSemiStatic = true;
                    if (PRI_oAnalytics.PRI_oChkAutoCenter.Checked)
                    {
                        PRI_oTmSemiStatic.Enabled = true;
                    }
                    else
                    {
                        PRI_oTmSemiStatic.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Changes PRI_bFrozen only on a real transition and calls ShowHideDepth only then.
        /// Freezing passes false and unfreezing passes true. Repeated calls with the same value do
        /// nothing, so the depth display is not re-toggled.
        /// </summary>
        private void ToggleFrozen(bool bFreeze)
        {
            try
            {
                if (!bFreeze)
                {
                    if (PRI_bFrozen)
                    {
                        PRI_bFrozen = false;
                        ShowHideDepth(true);
                    }
                }
                else if (!PRI_bFrozen)
                {
                    PRI_bFrozen = true;
                    ShowHideDepth(false);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion free
        #region order modify        
        /// <summary>
        /// Raised by the order-modify form; forwards the key to RemoveOCOOrder with true as the
        /// second argument.
        /// </summary>
        private void OBOrderOnCancelOCO(String sKey)
        {
            try
            {                
                RemoveOCOOrder(sKey, true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// When the order-modify form signals close, its hosting drop-down is closed as well, so
        /// the two stay in step.
        /// </summary>
        private void OBOrderOnClose()
        {
            try
            {
                PRI_oOrderModifyDp.Close();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #region tabs
        /// <summary>
        /// Recomputes the parameter panel width before every open or close. It then opens the
        /// drop-down if it is hidden and closes it if it is shown.
        /// </summary>
        private void ToggleParams()
        {
            try
            {
                Def.SetOrderParamWidth();
                if (!PRI_oOrderDp.Visible)
                {
                    // The anchor is (2, label height + 1) in the label's own coordinates,
                    // converted to screen and then to this form. With a label 15 pixels high, the
                    // drop-down opens 2 pixels in from the label's left edge and 1 pixel below its
                    // bottom.
                    PRI_oOrderDp.Show(this, PointToClient(PRI_oLblParams.PointToScreen(new System.Drawing.Point(2, PRI_oLblParams.Height + 1))));
                    PRI_oPnlOrderParams.Visible = true;
                }
                else
                {
                    PRI_oOrderDp.Close();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the statistics drop-down at oPoint (screen coordinates) or at a default spot over
        /// the grid, or closes it if it is already visible. bTPO is applied to the analytics panel
        /// before it is shown.
        /// </summary>
        private void ToggleStatistics(bool bTPO, System.Drawing.Point? oPoint = null)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                {
                    System.Drawing.Point oPoint2;
                    if (oPoint.HasValue)
                    {
                        oPoint2 = oPoint.Value;
                    }
                    else
                    {
                        // Default X is twice the row-selector width minus half the analytics
                        // width, in grid coordinates. With a 20-pixel selector and a 200-pixel
                        // panel this is 40 - 100 = -60, so the panel is centred about 40 pixels
                        // from the grid's left edge. Y sits RANGE_TWO below the first fixed header
                        // row.
                        oPoint2 = PRI_oGrid.PointToScreen(new System.Drawing.Point(PRI_oGrid.RowSelectorPane.Width * 2 - PRI_oAnalytics.Width / 2,
                            PRI_oGrid.FixedHeaderRows[0].Height + RANGE_TWO));
                    }
                    // Dragging is turned off and the TPO mode is set before Show, so the panel is
                    // configured before it appears.
                    PRI_oAnalytics.EnDisDragging(false);
                    PRI_oAnalytics.EnDisTPO(bTPO);
                    PRI_oStatisticsDp.Show(this, PointToClient(new System.Drawing.Point(oPoint2.X, oPoint2.Y)));
                    PRI_oAnalytics.Visible = true;
                }
                else
                {
                    PRI_oStatisticsDp.Close();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Variant that works on the analytics panel directly instead of the drop-down. It decides
        /// by the panel's own Visible flag, places the panel at the point converted to this form's
        /// coordinates (the default X has no half-width offset), or hides it when it is already
        /// visible.
        /// </summary>
        private void ToggleStatistics_new(System.Drawing.Point? oPoint = null)
        {
            try
            {
                if (!PRI_oAnalytics.Visible)
                {
                    System.Drawing.Point oPoint2;
                    if (oPoint.HasValue)
                    {
                        oPoint2 = oPoint.Value;
                    }
                    else
                    {
                        oPoint2 = PRI_oGrid.PointToScreen(new System.Drawing.Point(PRI_oGrid.RowSelectorPane.Width * 2,
                            PRI_oGrid.FixedHeaderRows[0].Height + RANGE_TWO));
                    }
                    PRI_oAnalytics.Location = this.PointToClient(new System.Drawing.Point(oPoint2.X, oPoint2.Y));
                }
                else
                {
                    PRI_oAnalytics.Hide();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Parameterless overload: it only opens or closes the frozen/auto-center drop-down under
        /// its label, using the same (2, height + 1) anchor as ToggleParams. Unlike
        /// ToggleFrozen(bool), it does not change PRI_bFrozen.
        /// </summary>
        private void ToggleFrozen()
        {
            try
            {
                if (!PRI_oFrozenDp.Visible)
                {
                    PRI_oFrozenDp.Show(this, PointToClient(PRI_oLblFrozen.PointToScreen(new System.Drawing.Point(2, PRI_oLblFrozen.Height + 1))));
                    PRI_oPnlFrozen.Visible = true;
                }
                else
                {
                    PRI_oFrozenDp.Close();
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the order-modify drop-down at the mouse position inside the grid, or closes it if
        /// it is open. It returns true only when it opened; closing or an exception returns false.
        /// </summary>
        private bool ToggleOrderModify(SortedList<string, OBOrderType> oOrders = null, int? iBottom = null)
        {
            try
            {
                if (!PRI_oOrderModifyDp.Visible)
                {
                    var p = PRI_oGrid.PointToClient(Control.MousePosition);
                    // iBottom replaces only the vertical position; X still follows the mouse.
                    if (iBottom.HasValue)
                        p.Y = iBottom.Value;
                    // The orders, the OCO state and the current order-confirm setting are handed
                    // over before Show, so the form already holds them when it appears;
                    // SelectSomething runs last, after the panel is visible.
                    PRI_oOBOrder.SetOrders(oOrders, PRI_oOCO, Def.PRI_oChkOrderConfirm.Checked);                    
                    PRI_oOrderModifyDp.Show(PRI_oGrid, p);
                    PRI_oPnlModifyOrder.Visible = true;
                    PRI_oOBOrder.SelectSomething();
                    return true;

                }
                else
                {
                    PRI_oOrderModifyDp.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }
        #endregion
        #region show more
        /// <summary>
        /// Stores the new state, shows or hides the OCO and bracket groups, and resizes the quote
        /// bar so it ends 2 pixels below the lowest visible control. Collapsed, that is the "more
        /// options" label; expanded, it is the bracket group.
        /// </summary>
        private void ToggleMore(bool bShowMore)
        {
            try
            {
                PRI_bShowMore = bShowMore;
                if (!PRI_bShowMore)
                {
                    PRI_oGpOCO.Visible = false;
                    PRI_oGpBracket.Visible = false;
                    PRI_oPnlQuoteBar.Height = PRI_oLblMoreOptions.Bottom + 2;
                }
                else
                {
                    PRI_oGpOCO.Visible = true;
                    PRI_oGpBracket.Visible = true;
                    PRI_oPnlQuoteBar.Height = PRI_oGpBracket.Bottom + 2;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A mouse-up on the parameters label has the same effect as the link click.
        /// </summary>
        private void LblParamMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleParams();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A mouse-up on the frozen label opens or closes the auto-center drop-down.
        /// </summary>
        private void LblFrozenMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleFrozen();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Recomputes the conversion factor once currency selection finishes.
        /// </summary>
        private void OnCurrencyFinish()
        {
            try
            {
                CalculateConversionFactor();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
        #region symbol entry        

        /// <summary>
        /// Toggles based on whether the symbol text box is currently shown. With an empty
        /// description, EnDisSymbolEntry keeps the box shown either way.
        /// </summary>
        private void LblDescMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnDisSymbolEntry(!PRI_oTxtSymbol.Visible);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// With an empty description, the text box stays visible with a 3D border whatever bEnable
        /// is, because there is nothing else to show. Otherwise the description label and the
        /// symbol label with its text box replace each other, and focus goes to the box only when
        /// entry is enabled.
        /// </summary>
        private void EnDisSymbolEntry(bool bEnable)
        {
            //LblDesc shows the symbol description, which can be empty and tjen we need to use the lblSymbol and txtSymbol
            try
            {
                if (PRI_oLblDesc.Text.Length == 0)
                {
                    //there's no description, we should use the txtsymbol
                    PRI_oLblSymbol.Visible = true;
                    PRI_oTxtSymbol.Visible = true;
                    PRI_oLblDesc.Visible = false;
                    PRI_oTxtSymbol.BorderStyle = BorderStyle.Fixed3D;
                    PRI_oTxtSymbol.BackColor = SystemColors.ControlLightLight;
                }
                else
                {
                    //we have not enough space to show the description and the symbol
                    PRI_oLblSymbol.Visible = bEnable;
                    PRI_oTxtSymbol.Visible = bEnable;
                    PRI_oLblDesc.Visible = !bEnable;
                    if (bEnable)
                    {
                        PRI_oTxtSymbol.BorderStyle = BorderStyle.None;
                        PRI_oTxtSymbol.BackColor = SystemColors.ControlLightLight;
                        PRI_oTxtSymbol.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Passing false returns to the description when one exists. With an empty description the
        /// entry box stays visible.
        /// </summary>
        private void LblSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {//this is for when people click on the label without having an exchange/symbol in place
            try
            {
                EnDisSymbolEntry(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Empty handler; a mouse-down on the clear label does nothing.
        /// </summary>
        private void LblClearMouseDown(object oSender, MouseEventArgs oArgs)
        {
        }
        #endregion
        #region show more

        /// <summary>
        /// Flips the expanded state of the OCO and bracket area.
        /// </summary>
        private void LblShowMoreMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleMore(!PRI_bShowMore);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #region acc template

        /// <summary>
        /// The template button switches account-template mode through EnDisAccTemplate.
        /// </summary>
        private void BnAccTemplateClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAccTemplate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Turning the mode on first expands the options area so the template combo is visible. It
        /// then requires a selected template, and in OCO mode a nonzero ValidateAccTemplate result.
        /// On any failed check it returns with the mode still off. Turning the mode off has no
        /// checks.
        /// </summary>
        private void EnDisAccTemplate()
        {
            try
            {
                if (!PRI_bAccTemplate)
                {
                    if (!PRI_bShowMore)
                    {
                        ToggleMore(true);
                    }
                    if (MainFrame.IsEmpty(PRI_oCbAccTemp.SelectedItem))
                    {
                        AppMain.pMessage("Select an account template first");
                        PRI_oCbAccTemp.Focus();
                        return;
                    }
                    if (PRI_bOCO && ValidateAccTemplate() == 0)
                    {
                        return;
                    }
                    // The flag is set before UpdateAccountHeading because that method reads it.
                    // While the flag is on, JoinBidAsk passes no storage objects.
                    PRI_bAccTemplate = true;
                    PRI_oLblAccTemplate.Visible = true;
                    UpdateAccountHeading();
                    PRI_oBnAccTemp.Text = Localized.GetValueMnemonic("En&abled");
                    PRI_oBnAccTemp.BackColor = Color.LimeGreen;
                }
                else
                {
                    PRI_bAccTemplate = false;
                    PRI_oLblAccTemplate.Visible = false;
                    UpdateAccountHeading();
                    PRI_oBnAccTemp.Text = Localized.GetValueMnemonic("Dis&abled");
                    PRI_oBnAccTemp.BackColor = Color.IndianRed;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows a red notice in place of the "Account" heading while template mode is on, and
        /// restores the plain heading when it is off.
        /// </summary>
        private void UpdateAccountHeading()
        {
            try
            {
                if (PRI_bAccTemplate)
                {
                    PRI_oLblAccount.Text = "(Template is used for orders)";
                    PRI_oLblAccount.ForeColor = Color.Red;
                }
                else
                {
                    PRI_oLblAccount.Text = "Account";
                    PRI_oLblAccount.ForeColor = SystemColors.ControlText;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Entering the symbol label switches to symbol entry.
        /// </summary>
        private void LblSymbolEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisSymbolEntry(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Entering the account label switches to account selection.
        /// </summary>
        private void LblAccEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAccountSelection(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        /// <summary>
        /// With no account selected, the combo and its heading stay visible whatever bEnable is.
        /// Otherwise the combo and the read-only label replace each other. The template label is
        /// shown only in template mode while not editing. When editing ends, the label takes the
        /// selection; a non-string item gives null through the "as" cast.
        /// </summary>
        private void EnDisAccountSelection(bool bEnable)
        {
            try
            {
                if (PRI_oCbAccounts.SelectedItem == null)
                {
                    PRI_oCbAccounts.Visible = true;
                    PRI_oLblAccount.Visible = true;
                    PRI_oLblAcc.Visible = false;
                }
                else
                {
                    PRI_oCbAccounts.Visible = bEnable;
                    PRI_oLblAcc.Visible = !bEnable;
                    PRI_oLblAccount.Visible = bEnable;
                    if (PRI_bAccTemplate)
                    {
                        PRI_oLblAccTemplate.Visible = !bEnable;
                    }
                    if (bEnable)
                    {
                        PRI_oCbAccounts.Focus();
                    }
                    else
                    {
                        PRI_oLblAcc.Text = PRI_oCbAccounts.SelectedItem as string;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Leaving the combo ends editing and copies the selection into the label.
        /// </summary>
        private void CbAccountLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAccountSelection(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles based on whether the account combo is currently shown.
        /// </summary>
        private void LblAccMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnDisAccountSelection(!PRI_oCbAccounts.Visible);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// The keyboard Enter handlers below do what the matching mouse handlers do, but without
        /// their own try/catch.
        /// </summary>
        private void LblAccOnEnterPressed()
        {
            EnDisAccountSelection(true);
        }

        private void LblDescEnterPressed()
        {
            EnDisSymbolEntry(true);
        }

        private void LblShowMoreEnterPressed()
        {
            ToggleMore(!PRI_bShowMore);
        }

        private void LblParamsEnterPressed()
        {
            ToggleParams();
        }

        private void LblFrozenEnterPressed()
        {
            ToggleFrozen();
        }

        /// <summary>
        /// Shows the full account text as a tooltip only when the measured text is wider than the
        /// label, that is, when it is clipped. The setting checked first lets users turn these
        /// tooltips off.
        /// </summary>
        private void LblAccountMouseEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                if (AppMain.PUB_oGlobalOptions.DisableTipsOB)
                {
                    //customers can turn off these pop ups with a setting in the options form, "Disable Order Book Tooltips"
                    return;
                }
                {
                    using (System.Drawing.Graphics gx = PRI_oLblAcc.CreateGraphics())
                    {
                        // The measured float width is truncated to int before the comparison, so
                        // text that overflows by less than one pixel gets no tooltip.
                        if ((int)gx.MeasureString(PRI_oLblAcc.Text, PRI_oLblAcc.Font).Width > PRI_oLblAcc.Width)
                        {
                            PRI_oTpAccount.Active = true;
                            PRI_oTpAccount.SetToolTip(PRI_oLblAcc, PRI_oLblAcc.Text);
                        }
                    }
                }//for the gx to be disposed ASAP
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Closing the account combo's drop-down ends editing, like leaving the combo.
        /// </summary>
        private void OnCbAccountClosed(object oSender, System.EventArgs oArgs)
        {
            try
            {
                EnDisAccountSelection(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Checking the peg relabels the market buttons and menu items to "Pegged" and copies the
        /// venue from the first combo to the second. Unchecking restores the "Market" captions and
        /// copies the second venue back. In each direction, a missing selection falls back to the
        /// first item.
        /// </summary>
        private void ChkPegCheckedChanged(Object oSender, EventArgs oArgs)
        {
            //the peg changes the exchange/venue
            try
            {
                if (Def.PRI_oChkPeg.Checked)
                {
                    PRI_oBnSellMarket.Text = "Sell Pegged";
                    PRI_oBnBuyMarket.Text = "Buy Pegged";
                    PRI_oMnuSellMarket.Text = "Sell Pegged";
                    PRI_oMnuBuyMarket.Text = "Buy Pegged";
                    // SelectedItem is cleared before assigning, because on a ComboBox an assigned
                    // item that is not in the list leaves the old selection in place. After the
                    // clear, a missing venue leaves index -1, which the next check turns into
                    // index 0.
                    Def.PRI_oCbVenue2.SelectedItem = null;
                    Def.PRI_oCbVenue2.SelectedItem = Def.PRI_oCbVenue.SelectedItem;
                    if (Def.PRI_oCbVenue2.SelectedIndex == -1 && Def.PRI_oCbVenue2.Items.Count > 0)
                    {
                        Def.PRI_oCbVenue2.SelectedIndex = 0;
                    }
                }
                else
                {
                    PRI_oBnSellMarket.Text = "Sell Market";
                    PRI_oBnBuyMarket.Text = "Buy Market";
                    PRI_oMnuSellMarket.Text = "Sell Market";
                    PRI_oMnuBuyMarket.Text = "Buy Market";
                    // Copies back only when the peg combo has items; otherwise the first combo
                    // keeps its current selection.
                    if (Def.PRI_oCbVenue2.Items.Count > 0)
                    {
                        Def.PRI_oCbVenue.SelectedItem = null;
                        Def.PRI_oCbVenue.SelectedItem = Def.PRI_oCbVenue2.SelectedItem;
                    }
                    if (Def.PRI_oCbVenue.SelectedIndex == -1 && Def.PRI_oCbVenue.Items.Count > 0)
                    {
                        Def.PRI_oCbVenue.SelectedIndex = 0;
                    }
                    // If the combo still has no selection, the exchange decides which fixed entry
                    // to try: "BYX" gets its own entry and every other exchange gets the "BATS"
                    // one.
                    if (Def.PRI_oCbVenue.SelectedIndex == -1) // Sometimes the combo was empty..
                    {
                        if (PRI_sExchange == "BYX")
                        {
                            Def.PRI_oCbVenue.SelectedItem = "BYX, then All";
                        }
                        else
                        {
                            Def.PRI_oCbVenue.SelectedItem = "BATS, then All";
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
        /// Flipping Checked raises CheckedChanged, which runs ChkPegCheckedChanged through the
        /// handler wired in InitOrderDefaults.
        /// </summary>
        private void LblGpPegMouseDown(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Def.PRI_oChkPeg.Checked = !Def.PRI_oChkPeg.Checked;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clicking the balance label calls SetBalDisplay with true.
        /// </summary>
        private void LblBalanceClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                SetBalDisplay(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region MBO
        /// <summary>
        /// With an argument, it sets that display mode and returns early if the mode is unchanged.
        /// Histogram and Ahead variants are widened to their AheadBack form, so
        /// ToggleQP(QtyHistogram) from Orders ends at QtyHistogramAheadBack titled "QP – Quantity".
        /// With no argument it cycles Qty → Orders → QtyHistogramAheadBack →
        /// OrderHistogramAheadBack → Qty, and leaves any other value as it is. Every tracked price
        /// is then redrawn and the column retitled.
        /// </summary>
        private void ToggleQP(MBODisplay? oMBODisplay = null)
        {
            try
            {
                ColumnEx oColumn;
                if (oMBODisplay != null)
                {
                    if(oMBODisplay == PRI_oMBODisplay)
                        return;
                    PRI_oMBODisplay = oMBODisplay.Value;
                    switch (PRI_oMBODisplay)
                    {
                        case MBODisplay.QtyHistogram:
                        case MBODisplay.QtyHistogramAhead:
                            PRI_oMBODisplay = MBODisplay.QtyHistogramAheadBack;
                            break;
                        case MBODisplay.OrderHistogram:
                        case MBODisplay.OrderHistogramAhead:
                            PRI_oMBODisplay = MBODisplay.OrderHistogramAheadBack;
                            break;
                    }
                }
                else
                {
                    switch (PRI_oMBODisplay)
                    {
                        case MBODisplay.Qty:
                            PRI_oMBODisplay = MBODisplay.Orders;
                            break;
                        case MBODisplay.Orders:
                            PRI_oMBODisplay = MBODisplay.QtyHistogramAheadBack;
                            break;
                        case MBODisplay.QtyHistogramAheadBack:
                            PRI_oMBODisplay = MBODisplay.OrderHistogramAheadBack;
                            break;
                        case MBODisplay.OrderHistogramAheadBack:
                            PRI_oMBODisplay = MBODisplay.Qty;
                            break;
                    }
                }
                // Each MBO price cell is rewritten under the new mode before the title changes.
                for (int i = 0; i < PRI_oMBOPrices.Count; i++)
                {
                    UpdateMBOPrice(PRI_oMBOPrices[i]);
                }
                oColumn = PRI_oGrid.Columns["QP"] as ColumnEx;
                switch (PRI_oMBODisplay)
                {
                    case MBODisplay.Qty:
                    case MBODisplay.QtyHistogram:
                    case MBODisplay.QtyHistogramAhead:
                    case MBODisplay.QtyHistogramAheadBack:
                        oColumn.Title = "QP – Quantity";
                        PRI_oGrid.TranslateColumn(oColumn);//for the new title to be in the proper language
                        break;
                    case MBODisplay.Orders:
                    case MBODisplay.OrderHistogram:
                    case MBODisplay.OrderHistogramAhead:
                    case MBODisplay.OrderHistogramAheadBack:
                        oColumn.Title = "QP – Orders";
                        PRI_oGrid.TranslateColumn(oColumn);//for the new title to be in the proper language
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region MBO
        /// <summary>
        /// Writes one MBO price into the QP cell of its grid row. The price is mapped through the
        /// book keeper and BookToDisplay, and prices outside 0 to PRI_iRows - 1 (not on screen) are
        /// skipped. Side "B" gets the buy colour and any other side the sell colour; each colour is
        /// written only when it differs.
        /// </summary>
        private void UpdateMBOPrice(MBOPrice oPrice)
        {
            try
            {
                Cell oCell;
                int iRow = BookToDisplay(PRI_oBookKeeper.row(oPrice.dPriceAPI));
                if (iRow >= 0 && iRow < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[iRow].Cells["QP"];
                    if (oPrice.sSide == "B")
                    {
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.BuyColor)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        }
                    }
                    else
                    {
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.SellColor)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                        }
                    }

                    if (oCell.Tag == null)
                    {
                        oCell.Tag = oPrice;
                    }

                    String sAheadBack;
                    // Order modes show the orders-ahead text and quantity modes the quantity-ahead
                    // text. Any other mode returns here, before the value is written, so the cell
                    // keeps its old text.
                    switch (PRI_oMBODisplay)
                    {
                        case MBODisplay.Orders:
                        case MBODisplay.OrderHistogram:
                        case MBODisplay.OrderHistogramAhead:
                        case MBODisplay.OrderHistogramAheadBack:
                            sAheadBack = oPrice.GetOrdersAhead();
                            break;
                        case MBODisplay.Qty:
                        case MBODisplay.QtyHistogram:
                        case MBODisplay.QtyHistogramAhead:
                        case MBODisplay.QtyHistogramAheadBack:
                            sAheadBack = oPrice.GetQtyAhead();
                            break;
                        default:
                            return;
                    }

                    // After this step the cell's Tag holds this price when there is text to show
                    // and null when the text is empty, which keeps the tag tied to cells that show
                    // data.
                    if (string.IsNullOrEmpty(sAheadBack))
                    {
                        oCell.Tag = null;
                    }
                    else if (oCell.Tag != null)
                    {
                        oCell.Tag = oPrice;
                    }
                    oCell.Value = sAheadBack;
                    // Invalidate requests a repaint so the new value and colour are drawn.
                    oCell.Invalidate();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region total volume/count

        /// <summary>
        /// Flips PRI_bShowTotal and restyles the four volume and count headers. When totals are on,
        /// the header text is transparent and each column gets its stored size or count string as
        /// SpreadsheetTitle. When totals are off, the text is black and the titles are null.
        /// </summary>
        private void ToggleTotal()
        {
            try
            {
                PRI_bShowTotal = !PRI_bShowTotal;
                var oHeader = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                if (PRI_bShowTotal)
                {
                    oHeader.Cells["Bid Volume"].ForeColor = Color.Transparent;
                    oHeader.Cells["Ask Volume"].ForeColor = Color.Transparent;
                    oHeader.Cells["Bid Count"].ForeColor = Color.Transparent;
                    oHeader.Cells["Ask Count"].ForeColor = Color.Transparent;

                    (PRI_oGrid.Columns["Bid Volume"] as ColumnEx).SpreadsheetTitle = PRI_sBidSize;
                    (PRI_oGrid.Columns["Ask Volume"] as ColumnEx).SpreadsheetTitle = PRI_sAskSize;
                    (PRI_oGrid.Columns["Bid Count"] as ColumnEx).SpreadsheetTitle = PRI_sBidCount;
                    (PRI_oGrid.Columns["Ask Count"] as ColumnEx).SpreadsheetTitle = PRI_sAskCount;
                }
                else
                {
                    oHeader.Cells["Bid Volume"].ForeColor = Color.Black; 
                    oHeader.Cells["Ask Volume"].ForeColor = Color.Black;
                    oHeader.Cells["Bid Count"].ForeColor = Color.Black;
                    oHeader.Cells["Ask Count"].ForeColor = Color.Black;

                    (PRI_oGrid.Columns["Bid Volume"] as ColumnEx).SpreadsheetTitle = null;
                    (PRI_oGrid.Columns["Ask Volume"] as ColumnEx).SpreadsheetTitle = null;
                    (PRI_oGrid.Columns["Bid Count"] as ColumnEx).SpreadsheetTitle = null;
                    (PRI_oGrid.Columns["Ask Count"] as ColumnEx).SpreadsheetTitle = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// The combined implicit-and-explicit checkbox wins over the implicit-only one; for
        /// example, both checked gives Both. Neither checked gives ExplicitOnly, and an exception
        /// gives Both.
        /// </summary>
        private BookType GetBookType()
        {
            try
            {
                if (PRI_oChkImpExpBook.Checked)
                    return BookType.Both;
                if (PRI_oChkImpBook.Checked)
                    return BookType.ImplicitOnly;
                return BookType.ExplicitOnly;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return BookType.Both;
            }
        }

        /// <summary>
        /// If the new column is marked DoNotShow, the old column is hidden and marked DoNotShow,
        /// and the new column takes the old one's visible index and becomes shown by default.
        /// Otherwise the new column is set invisible and then visible again, ending visible with
        /// its flags unchanged.
        /// </summary>
        private void EnableColumn(String sNewField, String sOldFied)
        {
            try
            {
                var oNewColumn = PRI_oGrid.Columns[sNewField]  as ColumnEx;
                if(oNewColumn.DoNotShow)
                {
                    var oOldColumn = PRI_oGrid.Columns[sOldFied]  as ColumnEx;
                    oOldColumn.Visible = false;
                    oOldColumn.DoNotShow = true;
                    oOldColumn.DefaultVisibility = false;
                    var iSavedPosition = oOldColumn.VisibleIndex;
                    oNewColumn.VisibleIndex = iSavedPosition;
                    oNewColumn.Visible = true;
                    oNewColumn.DoNotShow = false;
                    oNewColumn.DefaultVisibility = true;
                }
                else
                {
                    oNewColumn.Visible = false;
                    oNewColumn.Visible = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

    }
}
