/*
 * Handles user interaction with the chart on the TimeBars form. Menu commands query or edit series
 * values, start drawing studies or change background colours, and the chart control's mouse, key
 * and paint events are handled here too. Double-clicking, deleting or right-clicking a horizontal
 * line whose key is in PRI_oOrders goes to PullOrder or ModifyOrder, which first use
 * PRI_oBracketLegs to map a bracket leg to its original bracket. Mouse moves turn a pixel Y into a
 * tick-formatted price through GetTradePriceAtY and show it on the crosshairs. Selection state
 * (PRI_sSelectedObject, PRI_oSelectedObjectType, PRI_bSeriesSelected) is set elsewhere and read by
 * several handlers, so the selection must be current before they run.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using OSE = com.prideren.omne.ose;
namespace com.welteno.gallero {
	public partial class TimeBars : SavableForm, ISavable, INotification, ICHNotify, OSE.RqCb, OSE.WatchCb {

        /// <summary>
        /// Asks for a series name and reports that series' maximum, or an error when the chart
        /// returns NULL_VALUE for the name.
        /// </summary>
        private void mnuGetMax_Click(object sender, EventArgs e)
        {
            DialogResult oResult;
            string sSeriesName = InputBox.ShowInputBox(TopMost, false, "Get Max Value", "Series name:", CLOSE, out oResult);
            // Cancelling or closing the input box ends the command without querying the chart.
            if (oResult != DialogResult.OK)
            {
                return;
            }
            double dValue = PRI_oChart.GetMaxValue(sSeriesName);
            if (dValue == NULL_VALUE)
            {
                AppMain.pMessage(sSeriesName + " is not a valid series");
            }
            else
            {
                AppMain.pMessage(dValue.ToString());
            }
        }

        /// <summary>
        /// Same flow as mnuGetMax_Click, but reports the series minimum.
        /// </summary>
        private void mnuGetMin_Click(object sender, EventArgs e)
        {
            DialogResult oResult;
            string sSeriesName = InputBox.ShowInputBox(TopMost, false, "Get Min Value", "Series name:", CLOSE, out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            
            double dValue = PRI_oChart.GetMinValue(sSeriesName); ;
            if (dValue == NULL_VALUE)
            {
                AppMain.pMessage(sSeriesName + " is not a valid series");
            }
            else
            {
                AppMain.pMessage(dValue.ToString());
            }
        }

        /// <summary>
        /// Asks for a series name and then a record number, and reports the series value at that
        /// record. The record prompt starts at "10".
        /// </summary>
        private void mnuGetSeriesValue_Click(object sender, EventArgs e)
        {
            DialogResult oResult;
            string sSeriesName = InputBox.ShowInputBox(TopMost, false, "Series Value", "Series name:", CLOSE, out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            
            string sRecord = InputBox.ShowInputBox(TopMost, true, "Series Value", "Record number:", "10", out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            // An empty record entry counts as record 0.
            if (sRecord == "")
            {
                sRecord = "0";
            }
            // The text is parsed as a double and then cast, so a fractional entry is truncated.
            // For example, "12.7" becomes 12. Non-numeric text makes double.Parse throw, and this
            // handler has no catch of its own.
            int iRec = (int)double.Parse(sRecord);
            double dValue = PRI_oChart.GetValue(sSeriesName, iRec);
            if (dValue == NULL_VALUE)
            {
                AppMain.pMessage("No value returned");
            }
            else
            {
                AppMain.pMessage(dValue.ToString());
            }
        }

        /// <summary>
        /// Overwrites one point of a series. The user picks a series and a record, and is shown
        /// that record's current value as the default for the new value. The edit is applied by
        /// date, not by record index.
        /// </summary>
        private void mnuSetValue_Click(object sender, EventArgs e)
        {
            DialogResult oResult;
            string sSeriesName = InputBox.ShowInputBox(TopMost, false, "Series Value", "Series name:", CLOSE, out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            
            string sRecord = InputBox.ShowInputBox(TopMost, true, "Series Value", "Record number:", "10", out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            if (sRecord == "")
            {
                sRecord = "0";
            }
            int iRec = (int)double.Parse(sRecord);
            // The current value only seeds the next prompt. A NULL_VALUE result is not checked
            // here and is shown as the default text.
            double dValue = PRI_oChart.GetValue(sSeriesName, iRec);
            
            string sNewValue = InputBox.ShowInputBox(TopMost, true, "Series Value", "New value:", dValue.ToString(), out oResult);
            if (oResult != DialogResult.OK)
            {
                return;
            }
            // An empty entry writes 0 into the series.
            if (sNewValue == "")
            {
                sNewValue = "0";
            }

            double dNewValue = double.Parse(sNewValue);

            // EditValue takes a date, so the record number is first turned into that record's date
            // in the same series.
            double dJDate = PRI_oChart.GetJDate(sSeriesName, iRec);

            PRI_oChart.EditValue(sSeriesName, dJDate, dNewValue);

            // Redraw so the edited point shows.
            doUpdateChart(false);
        }

        /// <summary>
        /// Computes an indicator value by adding a temporary series named "SMA" and reading its
        /// last record. The series is removed again before the result is shown.
        /// </summary>
        private void mnuIndicatorValue_Click(object sender, EventArgs e)
        {
            try
            {
                // The add fails if a series named "SMA" is already on the chart. The handler then
                // reports this and stops, leaving that series untouched.
                PRI_oChart.AddIndicatorSeries(STOCKCHARTXLib.Indicator.MovingAverage, "SMA", 0, false);
            }
            catch
            {
                AppMain.pMessage("Could not create indicator - may already exist");
                return;
            }
            // Property 1 gets the CLOSE series and property 2 gets 8, before the chart is updated
            // so the indicator is computed from those settings.
            PRI_oChart.set_IndPropStr("SMA", 1, CLOSE);
            PRI_oChart.set_IndPropInt("SMA", 2, 8);
            
            doUpdateChart(false);

            // RecordCount is used as the record index, so the value read belongs to the last
            // record.
            double dValue = (double)PRI_oChart.GetValue("SMA", PRI_oChart.RecordCount);
            
            // The temporary series is removed before NULL_VALUE is checked, so the chart is left
            // without it either way.
            PRI_oChart.RemoveSeries("SMA");

            if (dValue == NULL_VALUE)
            {
                AppMain.pMessage("No value returned");
            }
            else
            {
                AppMain.pMessage("SMA = " + dValue.ToString());
            }

        }

        /// <summary>
        /// Cancels a working order, or discards an unconfirmed OCO order, for the key of a chart
        /// line. A key found in PRI_oBracketLegs is replaced first by field 147 of the saved leg
        /// record. All later lookups, the confirmation text and the pull request then use that
        /// replacement key. Exceptions are written to the log.
        /// </summary>
        private void PullOrder(string sKey)
        {
            try
            {
                OrderRecord oSavedBracket;
                if (PRI_oBracketLegs.TryGetValue(sKey, out oSavedBracket))
                { //target or stop, use original bracket
                    sKey = oSavedBracket.Get(147);
                }
                OrderRecord oOrd;
                // Orders known to the order store are pulled through the connection. Keys found
                // only in PRI_oOCO take the local removal branch below.
                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrd))
                {
                    AccountRecord oAcct;
                    string orderEntityType = oOrd.Get(93);
                    AppMain.PUB_oAccountStore.Contains(oOrd.Get(69), out oAcct);
                    // Orders that are no longer working are left alone, with no message.
                    if (!AppMain.PUB_oOrderStore.IsWorking(sKey))
                    {
                        return;
                    }
                    // The OK/Cancel prompt only appears when the order-confirm checkbox is ticked.
                    // Otherwise the pull is sent at once.
                    if (Def.PRI_oChkOrderConfirm.Checked)
                    {
                        if (AppMain.pMessage("Pull order: " + sKey + "?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    // The request is built from order fields 2 and 69 (the latter used to find the
                    // account record), account field 6 and the login details. Only a return value
                    // of 1 is written to the pull log.
                    if (AppMain.PUB_oOmneConn.pullSingleOrder(oOrd.Get(2), AppMain.PUB_oLoginDetails.sFCMID,
                        oAcct.Get(6), AppMain.PUB_oLoginDetails.sUserType, sKey, GetWindowName(), this, "None") == 1)
                    {
                        CommonRRStub.PullOrderLog(oOrd, sKey, GetWindowName());
                    }
                }
                else if (PRI_oOCO.ContainsKey(sKey))
                {
                    if (Def.PRI_oChkOrderConfirm.Checked)
                    {
                        if (AppMain.pMessage("Remove order?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    // Unconfirmed OCO orders only live in PRI_oOCO, so removal is done locally
                    // through RemoveOCOOrder with no request sent.
                    RemoveOCOOrder(sKey, true);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Pulls the order behind a double-clicked line. The currently selected object is used, not
        /// the item in the event arguments, so the selection must already point at the clicked
        /// line.
        /// </summary>
        private void Ch_ItemDoubleClick(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_ItemDoubleClickEvent oArgs)
        {
            try
            {
                if (PRI_sSelectedObject != null)
                {
                    switch (PRI_oSelectedObjectType)
                    {
                        case (STOCKCHARTXLib.ObjectType.HLine):
                            if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                            {
                                // The crosshairs are hidden before the pull starts, so they don't
                                // stay drawn while the confirmation prompt is open.
                                ShowCrossHairs(false);
                                PullOrder(PRI_sSelectedObject);
                            }
                            break;
                        // A dynamic line's name carries the order key before its first '-'. For
                        // example, "ORD7-2" is checked against PRI_oOrders as "ORD7".
                        case (STOCKCHARTXLib.ObjectType.DynamicHLine):
                            string[] sSplit;
                            sSplit = PRI_sSelectedObject.Split(new char[] { '-' });
                            if (sSplit.Length > 0)
                            {
                                if (PRI_oOrders.ContainsKey(sSplit[0]))
                                {
                                    PullOrder(sSplit[0]);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes the selected series or object. Some selections are turned into other actions
        /// instead: the volume series toggles off, order lines pull their order, and the bid, ask,
        /// trade and AOFP lines switch off their display. The chart is redrawn after a removal.
        /// </summary>
        private void DeleteSelected()
        {
            try
            {
                if (PRI_sSelectedObject != null)
                {
                    if (PRI_bSeriesSelected)
                    {
                        // Volume is not removed as a series unless PRI_bSpecialLoaded is set.
                        // Instead it goes through ToggleVolumeSeries, and the method returns
                        // before the redraw.
                        if (!PRI_bSpecialLoaded && PRI_sSelectedObject == VOLUME)
                        {
                            ToggleVolumeSeries();
                            return;
                        }
                        else
                        {
                            PRI_oChart.RemoveSeries(PRI_sSelectedObject);
                        }
                    }
                    else
                    {
                        switch (PRI_oSelectedObjectType)
                        {
                            case (STOCKCHARTXLib.ObjectType.HLine):
                                // An order line is not deleted directly. PullOrder handles it and
                                // returns early, so the line stays until the order state changes.
                                if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                                {
                                    PullOrder(PRI_sSelectedObject);
                                    return;
                                }
                                else
                                {
                                    // User trend lines are also tracked in PRI_oTrendLines, so the
                                    // entry is dropped there before the chart object is removed
                                    // below.
                                    if (PRI_oTrendLines.ContainsKey(PRI_sSelectedObject))
                                    {
                                        PRI_oTrendLines.Remove(PRI_sSelectedObject);
                                    }
                                    else if (PRI_sSelectedObject == BID_TREND)
                                    {
                                        // For each price line, both the show flag and the update
                                        // flag are cleared and the menu item is unchecked. Leaving
                                        // the update flag set would keep feeding a line that has
                                        // been removed.
                                        PRI_bShowBid = false;
                                        PRI_bUpdateBid = false;
                                        PRI_oMnuShowBid.Checked = false;
                                    }
                                    else if (PRI_sSelectedObject == ASK_TREND)
                                    {
                                        PRI_bShowAsk = false;
                                        PRI_bUpdateAsk = false;
                                        PRI_oMnuShowAsk.Checked = false;
                                    }
                                    else if (PRI_sSelectedObject == TRD_TREND)
                                    {
                                        PRI_bShowTrd = false;
                                        PRI_bUpdateTrd = false;
                                        PRI_oMnuShowTrd.Checked = false;
                                    }
                                    else if (PRI_sSelectedObject == AOFP_TREND)
                                    {
                                        PRI_bShowAOFP = false;
                                        PRI_bUpdateAOFP = false;
                                        PRI_oMnuShowAOFP.Checked = false;
                                    }
                                }
                                break;
                            case (STOCKCHARTXLib.ObjectType.DynamicHLine):
                                string[] sSplit;
                                sSplit = PRI_sSelectedObject.Split(new char[] { '-' });
                                if (sSplit.Length > 0)
                                {
                                    if (PRI_oOrders.ContainsKey(sSplit[0]))
                                    {
                                        PullOrder(sSplit[0]);
                                        return;
                                    }
                                }
                                break;
                        }
                        // Reached for any non-order object, including dynamic lines whose prefix
                        // is not an order key. It removes the object from the chart itself.
                        PRI_oChart.RemoveObject(PRI_oSelectedObjectType, PRI_sSelectedObject);
                    }
                    doUpdateChart(true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Syncs the Solid, Dash and Dot menu checks with the line style of the selected object or
        /// series. Style 0 checks Solid, 1 checks Dash and 2 checks Dot. Any other value leaves the
        /// three checks as they were.
        /// </summary>
        private void SetObjectType()
        {
            try
            {
                int iStyle = 0;
                if (!PRI_bSeriesSelected)
                {
                    iStyle = PRI_oChart.get_ObjectStyle(PRI_oSelectedObjectType, PRI_sSelectedObject);
                }
                else
                {
                    iStyle = PRI_oChart.get_SeriesStyle(PRI_sSelectedObject);
                }
                switch (iStyle)
                {
                    case 0: PRI_oMnuStyleSolid.Checked = true;
                        PRI_oMnuStyleDash.Checked = false;
                        PRI_oMnuStyleDot.Checked = false; break;
                    case 1: PRI_oMnuStyleSolid.Checked = false;
                        PRI_oMnuStyleDash.Checked = true;
                        PRI_oMnuStyleDot.Checked = false; break;
                    case 2: PRI_oMnuStyleSolid.Checked = false;
                        PRI_oMnuStyleDash.Checked = false;
                        PRI_oMnuStyleDot.Checked = true; break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens order modification for the key of a chart line. It builds a one-entry list whose
        /// key and order type depend on where the key is found. PRI_oOCO is checked before
        /// PRI_oBracketLegs, so a key in both is treated as an unconfirmed OCO.
        /// </summary>
        private void ModifyOrder(string sKey)
        {
            try
            {
                OrderRecord oBracket;
                SortedList<string, OBOrderType> oList = new SortedList<string, OBOrderType>();
                if (PRI_oOCO.ContainsKey(sKey))
                {
                    oList.Add(sKey, OBOrderType.UnConfirmedOCO);
                }
                else if (PRI_oBracketLegs.TryGetValue(sKey, out oBracket))
                { //target or stop, modify original bracket
                    // A bracket leg is modified through field 147 of its record, marked Regular.
                    // sKey itself is still passed to ToggleOrderModify as the first argument.
                    oList.Add(oBracket.Get(147), OBOrderType.Regular);
                }
                else
                {
                    oList.Add(sKey, OBOrderType.Regular);
                }
                // The third argument is null, and the list always holds exactly one entry.
                ToggleOrderModify(sKey, oList, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Handles a right-click on a chart item. SetSelected runs first so the selection fields
        /// describe the clicked item. A right-click on an order line opens order modification.
        /// Anything else shows the chart context menu with the weight and the price under the
        /// cursor filled in.
        /// </summary>
        private void Ch_ItemRightClick(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_ItemRightClickEvent oArgs)
        {
            try
            {
                SetSelected(oArgs.name, oArgs.objectType, false);
                System.Drawing.Point oLocation;
                int iWgt;

                if (!string.IsNullOrEmpty(PRI_sSelectedObject))
                {
                    switch (PRI_oSelectedObjectType)
                    {
                        case (STOCKCHARTXLib.ObjectType.HLine):
                            if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                            {
                                // The order line is made non-selectable before modification opens.
                                PRI_oChart.set_ObjectSelectable(STOCKCHARTXLib.ObjectType.HLine, PRI_sSelectedObject, false);
                                ModifyOrder(PRI_sSelectedObject);
                                return;
                            }
                            break;
                        case (STOCKCHARTXLib.ObjectType.DynamicHLine):
                            string[] sSplit;
                            sSplit = PRI_sSelectedObject.Split(new char[] { '-' });
                            if (sSplit.Length > 0)
                            {
                                if (PRI_oOrders.ContainsKey(sSplit[0]))
                                {
                                    // For a dynamic line, the HLine named by the prefix (the order
                                    // key) is the one made non-selectable, not the dynamic line
                                    // itself.
                                    PRI_oChart.set_ObjectSelectable(STOCKCHARTXLib.ObjectType.HLine, sSplit[0], false);
                                    ModifyOrder(sSplit[0]);
                                    return;
                                }
                            }
                            break;
                    }
                }

                // The menu setup runs only when PRI_oCxtChart2 is not already visible, so a second
                // right-click while it is open changes nothing.
                if (!PRI_oCxtChart2.Visible)
                {
                    iWgt = GetObjectWeight();
                    // A weight of 0 or less leaves the numeric control at its previous value.
                    if (iWgt > 0)
                    {
                        PRI_oNmWeight.Value = iWgt;
                    }

                    oLocation = PRI_oChart.PointToClient(Control.MousePosition);
                    // A price is only computed when the cursor lies strictly between 0 and the
                    // bottom Y of panel 0. Elsewhere the right-click price is cleared so menu
                    // actions see no price.
                    if (oLocation.Y < PRI_oChart.get_PanelY2(ZERO) && oLocation.Y > ZERO)
                    {
                        PRI_sRightClickPrice = GetTradePriceAtY(oLocation.Y);
                    }
                    else
                    {
                        PRI_sRightClickPrice = string.Empty;
                    }

                    // Every order line is made non-selectable while the menu is open. PRI_oOrders
                    // is indexed through Keys because it is a sorted list.
                    for (int iCount = 0; iCount < PRI_oOrders.Count; iCount++)
                    {
                        PRI_oChart.set_ObjectSelectable(STOCKCHARTXLib.ObjectType.HLine, PRI_oOrders.Keys[iCount], false);
                    }
                    PRI_oCxtChart2.Show(PRI_oChart, oLocation);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the price one tick step (iTicks is ONE) above or below oPrice, as computed by
        /// CalTick for PRI_sToken. It returns an empty string when fewer than iTicks results come
        /// back, and oPrice unchanged if CalTick throws.
        /// </summary>
        private string GetNextTick(string oPrice, bool bPositive)
        {
            try
            {
                int iTicks = ONE;
                List<string> oRetVal;
                CalTick.GetTicksFromTick(PRI_sToken, iTicks, oPrice, bPositive, out oRetVal);
                if (MainFrame.IsEmpty(oRetVal) || oRetVal.Count < iTicks)
                {
                    return string.Empty;
                }
                return oRetVal[ZERO];
            }
            catch
            {
                return oPrice;
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the form. Ctrl+I, Ctrl+O, Ctrl+Q, Ctrl+P and Ctrl+B call
        /// TryIBDash, TryAO, TryQB, TryPA and TryOB. Ctrl with plus or minus zooms. Left and Right
        /// scroll the chart. The key is then still passed to base.ProcessCmdKey, so these shortcuts
        /// don't mark it handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // In debug mode every shortcut is bypassed and the key goes straight to the base
                // class.
                if (PRI_bDebugMode)
                {
                    return base.ProcessCmdKey(ref oMsg, oKeyData);
                }

                if (oKeyData == (Keys.I | Keys.Control))
                {
                    TryIBDash();
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    TryAO();
                }
                else if (oKeyData == (Keys.Q | Keys.Control))
                {
                    TryQB();
                }
                else if (oKeyData == (Keys.P | Keys.Control))
                {
                    TryPA();
                }
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    TryOB();
                }
                else if (oKeyData == (Keys.Add | Keys.Control) || oKeyData == (Keys.Oemplus | Keys.Control))
                {
                    ZoomChart(true);
                }
                else if (oKeyData == (Keys.Subtract | Keys.Control) || oKeyData == (Keys.OemMinus | Keys.Control))
                {
                    ZoomChart(false);
                }
                else if (oKeyData == Keys.Left)
                {
                    // Arrow keys only scroll when the chart has focus, so arrows used in other
                    // controls on the form are left alone.
                    if (PRI_oChart.Focused)
                    {
                        MoveChart(true);
                    }
                }
                else if (oKeyData == Keys.Right)
                {
                    if (PRI_oChart.Focused)
                    {
                        MoveChart(false);
                    }
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Returning true after an exception tells WinForms the key was handled, so it is
                // not processed further.
                return true;
            }
        }

        /// <summary>
        /// Chart mouse-move event. The record and Y are stored in PRI_iCurrentRecOnLastMouseMove
        /// and PRI_iCurrentYOnLastMouseMove before the work is passed to the overload that takes
        /// plain values.
        /// </summary>
        private void Ch_MouseMoveEvent(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_MouseMoveEvent oArgs)
        {
            try
            {
                PRI_iCurrentRecOnLastMouseMove = oArgs.record;
                PRI_iCurrentYOnLastMouseMove = oArgs.y;
                Ch_MouseMoveEvent(oArgs.record, oArgs.y, Control.MousePosition);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Updates the crosshairs, price labels and bar info for a record, a Y pixel and a screen
        /// position. Nothing happens while the crosshair tool is off, stuck or the user is drawing.
        /// When an order line is selected and dragged with the left button, a move drag-drop is
        /// started instead. All exceptions are swallowed silently.
        /// </summary>
        private void Ch_MouseMoveEvent(int iRecord, int iY, System.Drawing.Point oMousePosition)
        {
            try
            {
                BarData oData = null;
                if (PRI_bCrossHairsToolEnabled && !PRI_bCrossHairsToolStuck && !PRI_bUserDrawing)
                {
                    // An empty SelectedKey means nothing is being held, so the crosshairs follow
                    // the cursor.
                    if (PRI_oChart.SelectedKey == string.Empty)
                    {
                        string sPrice;
                        System.Drawing.Point oPoint = PRI_oPnlChart.PointToClient(oMousePosition);
                        // Records are 1-based: record n reads PRI_oData[n - 1]. A record past the
                        // end of the data is clamped to the chart's last record. The crosshair X
                        // is then pinned to that record's pixel, so the vertical line stops at the
                        // newest bar.
                        if (PRI_oData.Count >= iRecord)
                        {
                            PRI_iCurrentRec = iRecord;
                            oData = PRI_oData[iRecord - ONE];
                        }
                        else
                        {
                            PRI_iCurrentRec = PRI_oChart.RecordCount;
                            oData = PRI_oData[PRI_iCurrentRec - ONE];
                            oPoint.X = PRI_oChart.GetXPixel(PRI_oChart.RecordCount);
                        }
                        // Inside panel 0 the price is snapped to ticks and, in trade mode, copied
                        // to the order-price labels. Outside it, the raw Y value is shown with two
                        // decimals and the labels are cleared.
                        if (iY < PRI_oChart.get_PanelY2(ZERO) && iY > ZERO)
                        {
                            sPrice = GetTradePriceAtY(iY);
                            if (PRI_bTrade)
                            {
                                SetTradePrice(sPrice);
                            }
                        }
                        else
                        {
                            sPrice = PRI_oChart.GetYValueByPixel(iY).ToString("0.00");
                            if (PRI_bTrade)
                            {
                                SetTradePrice(string.Empty);
                            }
                        }

                        ShowMouseOverInfo(oPoint, sPrice, oData);

                    }
                    else if (PRI_oOrders.ContainsKey(PRI_oChart.SelectedKey) && Control.MouseButtons == MouseButtons.Left && Control.MousePosition != PRI_oPrevPoint)
                    {
                        PRI_oChart.DoDragDrop(PRI_oChart.SelectedKey, DragDropEffects.Move);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws the crosshair labels. The horizontal line always gets the price. In trade mode
        /// with no mouse button down, only the horizontal crosshair is shown and the price is saved
        /// for a later right-click; the vertical line and price box are skipped. Otherwise the
        /// vertical line, the crosshairs and the price box are updated.
        /// </summary>
        private void ShowMouseOverInfo(System.Drawing.Point oPoint, string sTradePrice, BarData oData)
        {
            try
            {
                SetCrossHz(oPoint.Y, sTradePrice);
                if (Control.MouseButtons == MouseButtons.None && PRI_bTrade)
                {
                    PRI_sRightClickPrice = sTradePrice;
                    ShowCrossHairsHz(true, true);
                    return;
                }
                if (oData != null)
                {
                    // The object casts compare references, so "Realtime" is shown only when oData
                    // is the very bar object held in PRI_oPropBar. Any other bar shows its Time.
                    if ((object)oData == (object)PRI_oPropBar)
                    {
                        SetCrossVt(oPoint.X, "Realtime");
                    }
                    else
                    {
                        SetCrossVt(oPoint.X, oData.Time);
                    }
                }
                if (!PRI_bCrossHairs)
                {
                    ShowCrossHairs(true);
                }
                if (oData != null)
                {
                    ShowLeftClickBox(PRI_iCurrentRec);
                }
            }
            catch { }
        }

        private void PositionPriceInfo()
        {
            try
            {
            }
            catch { }
        }

        /// <summary>
        /// Fills the price-info grid for a record. In normal mode the grid is always filled and
        /// then shown if PRI_bShowPriceInfo is set. In compact mode it is filled only when
        /// PRI_bShowPriceInfo is set, and ShowPriceInfo is not called.
        /// </summary>
        private void ShowLeftClickBox(int iRecord)
        {
            try
            {
                if (!PRI_bCompactMode)
                {
                    PRI_iCurrBar = iRecord;
                    PRI_oPriceInfo.PopulateValues(iRecord, PRI_oPriceInfo.CURR);
                    if (PRI_bShowPriceInfo)
                    {
                        ShowPriceInfo(true);
                    }
                }
                else if (PRI_bShowPriceInfo)
                {
                    PRI_iCurrBar = iRecord;
                    PRI_oPriceInfo.PopulateValues(iRecord, PRI_oPriceInfo.CURR);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Estimates a price for pixel Y by linear interpolation over the visible range of all
        /// series in panel 0. It takes the highest visible maximum and lowest visible minimum,
        /// divides the range by the panel height, and counts down from the top. For example, with
        /// max 110, min 100, Y1 0 and Y2 200, each pixel is 0.05, so Y 40 gives 110 - 2 = 108. It
        /// returns 0 on any exception.
        /// </summary>
        private double GetTradePriceAtYAlt(int iY)
        {
            try
            {
                string sKey;
                double dMax = double.MinValue;
                double dMin = double.MaxValue;
                double dSerMax, dSerMin, dRowSize;
                int iPanel;
                for (int i = 0, iCount = PRI_oChart.SeriesCount; i < iCount; i++)
                {
                    sKey = PRI_oChart.get_SeriesName(i);
                    iPanel = PRI_oChart.GetPanelBySeriesName(sKey); //get series panel for each key
                    // Only series in panel 0 count. Series in other panels have their own scales
                    // and would distort the range.
                    if (iPanel == ZERO)
                    {
                        dSerMax = PRI_oChart.GetVisibleMaxValue(sKey);
                        dSerMin = PRI_oChart.GetVisibleMinValue(sKey);
                        if (dMax < dSerMax)
                        {
                            dMax = dSerMax;
                        }
                        if (dMin > dSerMin)
                        {
                            dMin = dSerMin;
                        }
                    }
                }

                dRowSize = (dMax - dMin) / (PRI_oChart.get_PanelY2(ZERO) - PRI_oChart.get_PanelY1(ZERO));

                // iY is used as an offset from the top of the panel without subtracting PanelY1.
                return (dMax - iY * dRowSize);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a Y pixel to a tick-formatted price string for PRI_sRealToken. A chart value of
        /// exactly 0 is treated as no value, and GetTradePriceAtYAlt's estimate is used instead.
        /// The result is divided by PRI_dF2Q before formatting, so with PRI_dF2Q of 2 a chart value
        /// of 2150.5 is formatted as 1075.25. It returns an empty string on any exception.
        /// </summary>
        private string GetTradePriceAtY(int iY)
        {
            try
            {
                double dValue = PRI_oChart.GetYValueByPixel(iY);
                if (dValue == 0)
                {
                    dValue = GetTradePriceAtYAlt(iY);
                }
                dValue = dValue / PRI_dF2Q;
                string sTick = CalTick.GetAvgPriceInTicks(PRI_sRealToken, dValue.ToString());
                return sTick;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same conversion as GetTradePriceAtY(int), but it also returns the divided numeric value
        /// through dValue, which is 0 when an exception occurs.
        /// </summary>
        private string GetTradePriceAtY(int iY, out double dValue)
        {
            try
            {
                dValue = PRI_oChart.GetYValueByPixel(iY);
                if (dValue == 0)
                {
                    dValue = GetTradePriceAtYAlt(iY);
                }
                dValue = dValue / PRI_dF2Q;
                string sTick = CalTick.GetAvgPriceInTicks(PRI_sRealToken, dValue.ToString());
                return sTick;
            }
            catch
            {
                dValue = 0;
                return string.Empty;
            }
        }

        /// <summary>
        /// Formats a chart value the caller already has, dividing it by PRI_dF2Q, instead of
        /// reading a value from a Y pixel.
        /// </summary>
        private string GetTradePriceAtY(int iY, double dValueIn, out double dValue)
        {
            try
            {
                dValue = dValueIn / PRI_dF2Q;
                string sTick = CalTick.GetAvgPriceInTicks(PRI_sRealToken, dValue.ToString());
                return sTick;
            }
            catch
            {
                dValue = 0;
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one price to the limit, trigger and touch labels together, so the three
        /// order-price fields always match after a crosshair move. An empty string clears all
        /// three.
        /// </summary>
        private void SetTradePrice(string sValue)
        {
            try
            {
                PRI_oLblLimitPrice.Text = sValue;
                PRI_oLblTrigPrice.Text = sValue;
                PRI_oLblTouchPrice.Text = sValue;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// On each chart repaint, the last-tick marker of the TRADE series is redrawn at
        /// PRI_dTrade, and that value is stored as PRI_dTradeDisplay. Indicator last ticks are
        /// redrawn only when PRI_oIndBySymbol has entries.
        /// </summary>
        private void Ch_PaintEvent(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_PaintEvent oArgs)
        {
            try
            {
                PRI_oChart.ShowLastTick(TRADE, PRI_dTrade);
                PRI_dTradeDisplay = PRI_dTrade;

                if (PRI_oIndBySymbol.Count > ZERO)
                {
                    ShowIndicatorLastTick();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuGradientTopClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetGradientTop();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Lets the user pick the top gradient colour, starting from the current one. Pure black is
        /// replaced with RGB(1,1,1) before it is compared or stored. If the pick matches the bottom
        /// colour, the whole background is set through SetBackColor with the colour as the dialog
        /// returned it. Otherwise only the top end changes, and a bottom end that is exactly black
        /// is moved to RGB(1,1,1) too.
        /// </summary>
        private void SetGradientTop()
        {
            try
            {
                PUB_oColor.Color = PRI_oChart.BackGradientTop;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    Color oSelectedColor = PUB_oColor.Color;
                    if (oSelectedColor == Color.Black)
                    {
                        oSelectedColor = Color.FromArgb(1, 1, 1);
                    }
                    if (oSelectedColor == PRI_oChart.BackGradientBottom)
                    {
                        // SetBackColor receives PUB_oColor.Color, not oSelectedColor, so a black
                        // pick reaches it as true black.
                        SetBackColor(PUB_oColor.Color);
                    }
                    else
                    {
                        // The colour is set on the chart and also kept in PRI_oChartGradientTop,
                        // so the stored value matches what is drawn.
                        PRI_oChart.BackGradientTop = oSelectedColor;
                        PRI_oChartGradientTop = oSelectedColor;
                        if (PRI_oChart.BackGradientBottom == Color.Black)
                        {
                            PRI_oChart.BackGradientBottom = PRI_oChartGradientBottom = Color.FromArgb(1, 1, 1);
                        }
                    }
                    doUpdateChart(true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuGradientBottomClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetGradientBottom();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Mirror of SetGradientTop for the bottom end. The bottom colour also becomes the chart
        /// back colour, the price-info grid background, PRI_oChartBackColor and the back colour of
        /// PRI_oChartX.PRI_oBottom, so all of these follow the lower gradient.
        /// </summary>
        private void SetGradientBottom()
        {
            try
            {
                PUB_oColor.Color = PRI_oChart.BackGradientBottom;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    Color oSelectedColor = PUB_oColor.Color;
                    if (oSelectedColor == Color.Black)
                    {
                        oSelectedColor = Color.FromArgb(1, 1, 1);
                    }
                    if (oSelectedColor == PRI_oChart.BackGradientTop)
                    {
                        SetBackColor(PUB_oColor.Color);
                    }
                    else
                    {
                        PRI_oChart.ChartBackColor = oSelectedColor;
                        PRI_oPriceInfo.GridBackColor = oSelectedColor;
                        PRI_oChartBackColor = oSelectedColor;
                        PRI_oChart.BackGradientBottom = oSelectedColor;
                        PRI_oChartGradientBottom = oSelectedColor;
                        PRI_oChartX.PRI_oBottom.BackColor = oSelectedColor;
                        if (PRI_oChart.BackGradientTop == Color.Black)
                        {
                            PRI_oChart.BackGradientTop = PRI_oChartGradientTop = Color.FromArgb(1, 1, 1);
                        }
                    }
                    doUpdateChart(true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens the colour dialog twice in a row, for the top and then the bottom of the
        /// value-view gradient. Each pick is applied on its own, so cancelling the first still
        /// opens the second. Each dialog starts from whatever colour it last held. The chart is
        /// redrawn even if both are cancelled.
        /// </summary>
        private void MnuGradientValueViewClick(object oSender, EventArgs oArgs)
        {
            if (PUB_oColor.ShowDialog() == DialogResult.OK)
            {
                PRI_oChart.ValueViewGradientTop = PUB_oColor.Color;
            }

            if (PUB_oColor.ShowDialog() == DialogResult.OK)
            {
                PRI_oChart.ValueViewGradientBottom = PUB_oColor.Color;
            }

            doUpdateChart(false);
        }

        /// <summary>
        /// Asks the chart to list its series. The names are delivered through Ch_EnumSeriesEvent.
        /// </summary>
        private void MnuSeriesNamesClick(object oSender, EventArgs oArgs)
        {
            PRI_oChart.EnumSeries();
        }

        private void Ch_EnumSeriesEvent(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_EnumSeriesEvent oArgs)
        {
        }

        /// <summary>
        /// Each drawing command sets PRI_bUserDrawing before the chart enters drawing mode. While
        /// it is set, Ch_MouseMoveEvent leaves the crosshairs alone. The object name is made unique
        /// with DateTime.Now.ToString(), so two objects of one kind drawn within the same clock
        /// string would get the same name.
        /// </summary>
        private void MnuTrendLineClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.AddUserTrendLine("Trend Line " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The solid ellipse uses the same study type as the outline one. Its name differs only by
        /// the " Solid" suffix.
        /// </summary>
        private void MnuSolidEllipseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                string sSolid = " Solid";
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.EllipseStudy, "Ellipse " + DateTime.Now.ToString() + sSolid);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuOutlineEllipseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.EllipseStudy, "Ellipse " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuRectangleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.RectangleStudy, "Rectangle " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuSolidRectangleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                string sSolid = " Solid";
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.RectangleStudy, "Rectangle " + DateTime.Now.ToString() + sSolid);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Makes the same call as MnuRectangleClick, so outline and plain rectangles are created
        /// alike. Only the solid variant adds " Solid" to the name.
        /// </summary>
        private void MnuOutlineRectangleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.RectangleStudy, "Rectangle " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuSpeedLinesClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.SpeedLinesStudy, "Speed Lines " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuGannFanClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.GannFanStudy, "Gann Fan " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same drawing-mode pattern as the other study commands, using a different study type and
        /// name prefix.
        /// </summary>
        private void MnuFibonacciArcsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.ArcsStudy, "Fibonacci Arcs " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuFibonacciFanClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.FibFanStudy, "Fibonacci Fan " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuFibonacciRetracementsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.FibRetracementsStudy, "Fibonacci Retracements " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuFibonacciTimeZonesClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.FibTimeZonesStudy, "Fibonacci Time Zones " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same drawing-mode pattern, using the Tirone study type with a timestamped name.
        /// </summary>
        private void MnuTironeLevelsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.TironeStudy, "Tirone Levels " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuQuadrantLinesClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.QuadrantLinesStudy, "Quadrant Lines " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuRaffRegressionClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.RaffRegressionStudy, "Raff Regression " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same drawing-mode pattern. The standard-error channel study is named with the "Error
        /// Channels" prefix.
        /// </summary>
        private void MnuErrorChannelsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bUserDrawing = true;
                PRI_oChart.DrawLineStudy(STOCKCHARTXLib.StudyType.StdErrChannelStudy, "Error Channels " + DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
	}
}
