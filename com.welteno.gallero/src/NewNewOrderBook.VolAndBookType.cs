/*
 * Handles the order-book grid's display switches: which volume column ("Volume" or "Total Volume")
 * is shown and whether it carries a histogram, which book (both, implicit only, explicit only) is
 * displayed, and a ring of four profit/loss columns swapped in one slot. Header clicks enter
 * through oMrgCell_MouseUp, which passes only a plain left click on to MrgCell_MouseUp, and that
 * method dispatches on the column's field name. The flags PRI_bHistogram and PRI_bHistogramWithVol
 * are shared by GetVolType, ApplyVolType and the click handler, so what GetVolType reports depends
 * on how the other two left them. The file also builds five drop-down panels, wires or unwires the
 * analytics panel's events, rebuilds market-profile TPO letters, and greys out or restores trading
 * buttons from menu toggles. Every method catches exceptions and logs them instead of passing them
 * to its caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Xceed.Grid;

using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using System.Linq;

namespace com.welteno.gallero {
    //handling of the trading book.
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract,IOBNotify {

        /// <summary>
        /// Works out the current VolType from which column is shown and from the two histogram
        /// flags. A shown GDHTOTALTRADEVOL column takes priority and yields a "_Best" type. A shown
        /// GDHTOTALVOL column yields one of three plain types. With neither column shown the result
        /// is Histogram.
        /// </summary>
        private VolType GetVolType() {
            try {
                // Both lookups use `as ColumnEx`. If the column is not a ColumnEx, reading
                // DoNotShow throws, and the catch below returns Histogram.
                if ((this.PRI_oGrid.Columns[GDHTOTALTRADEVOL] as ColumnEx).DoNotShow == false) {
                    // In this branch only PRI_bHistogramWithVol is read and PRI_bHistogram is
                    // ignored. For example, flags (histogram false, with-vol true) give
                    // Histogram_Numbers_Best.
                    if (this.PRI_bHistogramWithVol) {
                        return VolType.Histogram_Numbers_Best;
                    } else {
                        return VolType.Numbers_Best;
                    }
                } else if ((this.PRI_oGrid.Columns[GDHTOTALVOL] as ColumnEx).DoNotShow == false) {
                    // The order of the tests matters. Both flags set gives Histogram_Numbers.
                    // Histogram alone gives Histogram. With-vol set but histogram clear falls
                    // through to Numbers.
                    if (PRI_bHistogramWithVol && PRI_bHistogram) {
                        return VolType.Histogram_Numbers;
                    } else if (PRI_bHistogram) {
                        return VolType.Histogram;
                    } else {
                        return VolType.Numbers;
                    }
                } else {
                    return VolType.Histogram;
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Falls back to the same value as the neither-column branch.
                return VolType.Histogram;
            }
        }

        /// <summary>
        /// Sets the column pair and both flags for a chosen VolType. The two "_Best" types pass
        /// "Volume" first to EnableColumn, and the other three pass "Total Volume" first. A value
        /// not listed in the switch changes nothing.
        /// </summary>
        private void ApplyVolType(VolType oVolType) {
            try {
                switch (oVolType) {
                    case VolType.Histogram:
                        EnableColumn("Total Volume", "Volume");
                        PRI_bHistogram = true;
                        PRI_bHistogramWithVol = false;
                        break;
                    case VolType.Histogram_Numbers:
                        EnableColumn("Total Volume", "Volume");
                        PRI_bHistogram = true;
                        PRI_bHistogramWithVol = true;
                        break;
                    case VolType.Numbers:
                        EnableColumn("Total Volume", "Volume");
                        PRI_bHistogram = false;
                        PRI_bHistogramWithVol = false;
                        break;
                    // Gives the same flag values as Histogram_Numbers. The two cases differ only
                    // in the order of the column names.
                    case VolType.Histogram_Numbers_Best:
                        EnableColumn("Volume", "Total Volume");
                        PRI_bHistogram = true;
                        PRI_bHistogramWithVol = true;
                        break;
                    case VolType.Numbers_Best:
                        EnableColumn("Volume", "Total Volume");
                        PRI_bHistogram = false;
                        PRI_bHistogramWithVol = false;
                        break;
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the book type that follows PRI_oBookType in the cycle Both → ImplicitOnly →
        /// ExplicitOnly → Both, without storing it. ToggleBookType applies the result. Any unlisted
        /// value maps to Both.
        /// </summary>
        private BookType RotateBookType() {
            try {
                BookType oType = PRI_oBookType;
                switch (oType) {
                    case BookType.Both:
                        oType = BookType.ImplicitOnly;
                        break;
                    case BookType.ImplicitOnly:
                        oType = BookType.ExplicitOnly;
                        break;
                    case BookType.ExplicitOnly: 
                    default:
                        oType = BookType.Both;
                        break;
                }
                return oType;
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return BookType.Both;
            }
        }

        /// <summary>
        /// Stores a new book type, then sets the status label, the matching check box and
        /// PRI_iStatus to match it. Because of the early return, asking for the current type leaves
        /// the timer and the controls untouched.
        /// </summary>
        private void ToggleBookType(BookType oType) {
            try {
                if (oType == PRI_oBookType) {   // check if book type changed
                    return;
                }
                PRI_oBookType = oType;
                // This runs only on a real change, and before the labels are updated.
                if (PRI_bTiedToTimer) {
                    HandleTimerManual(false);
                }
                // Implicit and explicit books show their name in the status label and set
                // PRI_iStatus to 0. Both clears the label and sets PRI_iStatus to -1.
                if (PRI_oBookType == BookType.ImplicitOnly) {
                    PRI_oLblStatus.Text = "Implicit Book";
                    PRI_oChkImpBook.Checked = true;
                    PRI_iStatus = 0;
                } else if (PRI_oBookType == BookType.ExplicitOnly) {
                    PRI_oLblStatus.Text = "Explicit Book";
                    PRI_oChkExpBook.Checked = true;
                    PRI_iStatus = 0;
                } else {
                    PRI_oLblStatus.Text = string.Empty;
                    PRI_oChkImpExpBook.Checked = true;
                    PRI_iStatus = -1;
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Hides oColumn and shows the column named sFieldName in the same visible position.
        /// sFieldName must name a ColumnEx in the same grid. Otherwise the lookup fails after the
        /// source column is already hidden, and the exception is only logged.
        /// </summary>
        private void SwitchColumn(ColumnEx oColumn, String sFieldName) {
            try {
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.DefaultVisibility = false;

                // The position is read from the outgoing column before oColumn is reassigned to
                // the incoming one.
                int iIndex = oColumn.VisibleIndex;

                // From here on, oColumn refers to the target column, not the clicked one.
                oColumn = oColumn.ParentGrid.Columns[sFieldName] as ColumnEx;
                oColumn.VisibleIndex = iIndex;

                oColumn.Visible = true;
                oColumn.DoNotShow = false;
                oColumn.DefaultVisibility = true;
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Entry point for clicks on merged header cells, where the sender is the Cell. The column
        /// is resolved before the checks, so a sender that is not a Cell throws and is logged.
        /// </summary>
        private void oMrgCell_MouseUp(Object oSender, System.Windows.Forms.MouseEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;
                ColumnEx oColumn = oCell.ParentColumn as ColumnEx;

                // Ignores the click when the cursor is not the default arrow.
                if (System.Windows.Forms.Cursor.Current != Cursors.Default) {
                    return;
                }
                // Right and middle clicks never change the grid's display.
                if (oArgs.Button != MouseButtons.Left) {
                    return;
                }

                this.MrgCell_MouseUp(oColumn);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Dispatches a header click by field name. Unknown names do nothing.
        /// </summary>
        private void MrgCell_MouseUp(ColumnEx oColumn) {
            try {
                int iIndex;
                switch (oColumn.FieldName) {
                    // Each click on the price header moves one step around the book-type cycle.
                    case "Price":
                        ToggleBookType(RotateBookType());
                        break;
                    case "Bid Volume":
                    case "Ask Volume":
                    case "Bid Count":
                    case "Ask Count":
                        this.ToggleTotal();
                        break;
                    case "QP":
                        this.ToggleQP();
                        break;
                    // Four field names form a ring, two of them with a trailing space that is part
                    // of the name. Clicks move Profit/Loss → "Profit/Loss " → Open P&L → "Open P&L
                    // " → Profit/Loss, and each switch keeps the same grid slot.
                    case "Profit/Loss":
                        SwitchColumn(oColumn, "Profit/Loss ");
                        break;
                    case "Profit/Loss ":
                        SwitchColumn(oColumn, "Open P&L");
                        break;
                    case "Open P&L":
                        SwitchColumn(oColumn, "Open P&L ");
                        break;
                    case "Open P&L ":
                        SwitchColumn(oColumn, "Profit/Loss");
                        break;
                    // A two-step cycle. The first click sets the with-volume flag and redraws. The
                    // second clears the flag and replaces this column with "Total Volume" in the
                    // same slot.
                    case "Volume":
                        if (!PRI_bHistogramWithVol) {
                            PRI_bHistogramWithVol = true;
                            // Hiding and reshowing the column redraws it under the changed flag.
                            oColumn.Visible = false;
                            oColumn.Visible = true;
                        } else {
                            PRI_bHistogramWithVol = false;
                            oColumn.Visible = false;
                            oColumn.DoNotShow = true;
                            oColumn.DefaultVisibility = false;

                            // The same steps as SwitchColumn, written inline, with the flag reset
                            // placed before them.
                            iIndex = oColumn.VisibleIndex;
                            oColumn = oColumn.ParentGrid.Columns["Total Volume"] as ColumnEx;
                            oColumn.VisibleIndex = iIndex;

                            oColumn.Visible = true;
                            oColumn.DoNotShow = false;
                            oColumn.DefaultVisibility = true;
                        }
                        break;
                    // A three-step cycle on the flags (histogram, with-vol): (false, false) →
                    // (true, false) → (true, true). From there, a click resets both flags and
                    // swaps in "Volume". The state (false, true) also takes the reset branch.
                    case "Total Volume":
                        if (!PRI_bHistogram && !PRI_bHistogramWithVol) {
                            PRI_bHistogram = true;
                            oColumn.Visible = false;
                            oColumn.Visible = true;
                        } else if (PRI_bHistogram && !PRI_bHistogramWithVol) {
                            PRI_bHistogramWithVol = true;
                            oColumn.Visible = false;
                            oColumn.Visible = true;
                        } else {
                            PRI_bHistogram = false;
                            PRI_bHistogramWithVol = false;
                            oColumn.Visible = false;
                            oColumn.DoNotShow = true;
                            oColumn.DefaultVisibility = false;

                            iIndex = oColumn.VisibleIndex;
                            oColumn = oColumn.ParentGrid.Columns["Volume"] as ColumnEx;
                            oColumn.VisibleIndex = iIndex;

                            oColumn.Visible = true;
                            oColumn.DoNotShow = false;
                            oColumn.DefaultVisibility = true;
                        }
                        break;
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Shows an order's status message in the status label, but only when the global option
        /// allows it.
        /// </summary>
        private void OnOrderStatusChanged(String sOrderId, String sMessage) {
            try {
                if (!AppMain.PUB_oGlobalOptions.ShowOrderStatusOB) {
                    return;
                }
                OrderRecord oRec;
                // Orders not found in the store are ignored.
                if (AppMain.PUB_oOrderStore.Contains(sOrderId, out oRec)) {
                    // Fields 69 and 40 of the record are compared with this window's PRI_sAccKey
                    // and PRI_sToken. Only orders that match both fields update the label. String
                    // == compares by value.
                    if (oRec.Get(69) == PRI_sAccKey && oRec.Get(40) == this.PRI_sToken) {
                        PRI_oLblStatus.Text = sMessage;
                        // PRI_iStatus is set to 0 here too, as it is when a book name is shown.
                        PRI_iStatus = 0;
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The enabler menu item's current Checked state is passed as bEnable, and EnDisButton then
        /// sets that item's Checked to the inverse.
        /// </summary>
        private void MnuEnDisRevPosClick(Object oSender, EventArgs oArgs) {
            try {
                EnDisButton(PRI_oMnuEnDisRevPos.Checked, PRI_oMnuReversePos, PRI_oBnReverse, PRI_oMnuEnDisRevPos);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Enables or disables one trading function on both its menu item and its button. When
        /// disabling, it keeps the button's colour in the enabler item's Tag and paints the button
        /// gray. When enabling, it restores that colour if one was kept.
        /// </summary>
        private void EnDisButton(Boolean bEnable, ToolStripItem oFuncItem, CustomButton oFuncButton,
                                 System.Windows.Forms.ToolStripMenuItem oEnDisItem) {
            try {
                if (bEnable) {
                    //put it back to what it was before
                    if (oEnDisItem.Tag != null) {
                        oFuncButton.BackColor = (System.Drawing.Color)oEnDisItem.Tag;
                    }
                } else {
                    //disable it and make it gray
                    oEnDisItem.Tag = oFuncButton.BackColor;
                    // Disabling twice in a row stores Gray in Tag on the second call, so a later
                    // enable restores Gray.
                    oFuncButton.BackColor = System.Drawing.Color.Gray;
                }
                oFuncItem.Enabled = bEnable;
                oEnDisItem.Checked = !bEnable;
                // Only disabling hides the button and clears its Operation. Enabling does not show
                // the button again or set Operation in this method.
                if (!bEnable) {
                    oFuncButton.Visible = false;
                    oFuncButton.Operation = null;
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reprocesses the window's symbol when a new exchange entitlement arrives. The suffix
        /// compared against is "." plus the upper-cased exchange, so exchange "xyz" matches a
        /// symbol such as "abc.XYZ" or "abc.xyz". A null sExchange throws and is logged.
        /// </summary>
        private void OnEntitlementAdded(String sExchange) {
            try {
                String sVal;
                String sExch = "." + sExchange.ToUpper();

                sVal = this.PRI_oTxtSymbol.Text;
                // Before the book keeper is ready, only a symbol ending in the new exchange's
                // suffix is reprocessed.
                if (!PRI_oBookKeeper.ready()) {
                    if (!MainFrame.IsEmpty(sVal) && sVal.ToUpper().EndsWith(sExch)) {
                        ProcessToken(sVal, true);
                    }
                } else {
                    // After it is ready, the check uses this window's own PRI_sExchange, not the
                    // exchange that was added. The symbol is reprocessed when level 2 is not
                    // disabled and the order book is currently ignored.
                    bool bNoL2 = EntitlementInfo.IsLevel2Disabled(this.PRI_sExchange);
                    if (!bNoL2 && this.PRI_bIgnoreOrderBook) {
                        this.ProcessToken(this.PRI_oTxtSymbol.Text, true);
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Enables or disables the cancel-all menu item and button from the state of their enabler
        /// menu item.
        /// </summary>
        private void MnuEnDisCanAllClick(Object oSender, EventArgs oArgs) {
            try {
                EnDisButton(PRI_oMnuEnDisCanAll.Checked, PRI_oMnuCancelAll, PRI_oBnCancelAll, PRI_oMnuEnDisCanAll);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Handles the pull-and-exit button and the cancel-close menu item in the same way.
        /// </summary>
        private void MnuEnDisCanAllFltnClick(Object oSender, EventArgs oArgs) {
            try {
                EnDisButton(PRI_oMnuEnDisCanAllFltn.Checked, PRI_oMnuCanClose, PRI_oBnPullExit, PRI_oMnuEnDisCanAllFltn);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Handles the buy-at-market menu item and button in the same way.
        /// </summary>
        private void MnuEnDisBuyMktClick(Object oSender, EventArgs oArgs) {
            try {
                EnDisButton(PRI_oMnuEnDisBuyMkt.Checked, PRI_oMnuBuyMarket, PRI_oBnBuyMarket, PRI_oMnuEnDisBuyMkt);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Handles the sell-at-market menu item and button in the same way.
        /// </summary>
        private void MnuEnDisSellMktClick(Object oSender, EventArgs oArgs) {
            try {
                EnDisButton(PRI_oMnuEnDisSellMkt.Checked, PRI_oMnuSellMarket, PRI_oBnSellMarket, PRI_oMnuEnDisSellMkt);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The bool returned by TryChart is not used here.
        /// </summary>
        private void MnuChartClick(Object oSender, EventArgs oArgs) {
            try {
                this.TryChart();
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns ShowTimeBar's result for this window's display token, account and attached
        /// state. On an exception it logs and returns false.
        /// </summary>
        private bool TryChart() {
            try {
                return AppMain.PUB_oMainFrame.ShowTimeBar(this.PRI_sTokenDisplay, PRI_sAccKey, this.Attached, false);
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            return false;
        }

        /// <summary>
        /// Builds five drop-downs: order defaults, legend tracker, frozen, analytics statistics and
        /// order modify. Each one hosts a single panel in a ToolStripControlHostEx with AutoSize
        /// off and a padding and margin of -1 on every side. The tracker drop-down is the only one
        /// without a Closing handler, and only the statistics drop-down also handles Opening.
        /// </summary>
        private void SetupOrderDefaultsMenu() {
            try {
                PRI_oOrderHost = new ToolStripControlHostEx(PRI_oPnlOrderParams);
                PRI_oOrderHost.AutoSize = false;
                PRI_oOrderHost.Padding = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oOrderHost.Margin = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oOrderDp = new System.Windows.Forms.ToolStripDropDown();
                PRI_oOrderDp.Closing += new ToolStripDropDownClosingEventHandler(OrderDpClosing);
                PRI_oOrderDp.Items.Add(PRI_oOrderHost);
                // Each source panel is set invisible once it has been placed in its host.
                PRI_oPnlOrderParams.Visible = false;
                
                PRI_oTrackerHost = new ToolStripControlHostEx(PRI_oPnlLegendTracker);
                PRI_oTrackerHost.AutoSize = false;
                PRI_oTrackerHost.Padding = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oTrackerHost.Margin = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oTrackerDp = new System.Windows.Forms.ToolStripDropDown();
                PRI_oTrackerDp.Items.Add(PRI_oTrackerHost);
                PRI_oPnlLegendTracker.Visible = false;
                
                PRI_oFrozenHost = new ToolStripControlHostEx(PRI_oPnlFrozen);
                PRI_oFrozenHost.AutoSize = false;
                PRI_oFrozenHost.Padding = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oFrozenHost.Margin = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oFrozenDp = new System.Windows.Forms.ToolStripDropDown();
                PRI_oFrozenDp.Items.Add(PRI_oFrozenHost);
                PRI_oFrozenDp.Closing += new ToolStripDropDownClosingEventHandler(FrozenDpClosing);
                PRI_oPnlFrozen.Visible = false;
                
                // The Analytics control is created here, and its events are wired by
                // WrapAnalytics(true) before it is hosted. Later calls to WrapAnalytics therefore
                // need PRI_oAnalytics to be non-null.
                PRI_oAnalytics = new Analytics();
                WrapAnalytics(true);
                PRI_oStatisticsHost = new ToolStripControlHostEx(PRI_oAnalytics);
                PRI_oStatisticsHost.AutoSize = false;
                PRI_oStatisticsHost.Padding = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oStatisticsHost.Margin = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oStatisticsDp = new System.Windows.Forms.ToolStripDropDown();
                PRI_oStatisticsDp.Items.Add(PRI_oStatisticsHost);
                PRI_oStatisticsDp.Closing += new ToolStripDropDownClosingEventHandler(StatisticsDpClosing);
                PRI_oStatisticsDp.Opening += new CancelEventHandler(StatisticsDpOpening);
                
                PRI_oOrderModifyHost = new ToolStripControlHostEx(PRI_oPnlModifyOrder);
                PRI_oOrderModifyHost.AutoSize = false;
                PRI_oOrderModifyHost.Padding = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oOrderModifyHost.Margin = new System.Windows.Forms.Padding(-1, -1, -1, -1);
                PRI_oOrderModifyDp = new System.Windows.Forms.ToolStripDropDown();
                PRI_oOrderModifyDp.Items.Add(PRI_oOrderModifyHost);
                PRI_oOrderModifyDp.Closing += new ToolStripDropDownClosingEventHandler(OrderModifyDpClosing);
                PRI_oPnlModifyOrder.Visible = false;
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Subscribes (true) or unsubscribes (false) this form's handlers on the analytics panel's
        /// controls. The removal works because `-=` with a new delegate for the same instance and
        /// method removes an equal subscription. The two lists must name the same pairs. Calling
        /// with true twice subscribes twice, so the handlers would run twice per event.
        /// </summary>
        private void WrapAnalytics(bool bWrap) {
            try {
                if (bWrap) {   //wrap
                    // Three controls share RdAutoCenterClicked. Further down, the two value-area
                    // radios share RdValueAreaClicked and the two spacing radios share
                    // RdSpacingClicked.
                    PRI_oAnalytics.PRI_oChkAutoCenter.Click += new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oRdAlways.Click += new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oRdSometimes.Click += new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oChkLevels.Click += new System.EventHandler(this.ChkLevelsClick);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NmLevelsKeyPress);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NmLevelsKeyUp);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.ValueChanged += new System.EventHandler(this.NmLevelsValueChanged);
                    PRI_oAnalytics.PRI_oChkAccumulatedVol.Click += new System.EventHandler(this.ChkAccumulatedVolClick);
                    PRI_oAnalytics.PRI_oCbImpExp.SelectedIndexChanged += new System.EventHandler(this.CbImpExpIndexChanged);
                    PRI_oAnalytics.PRI_oCbTV.SelectedIndexChanged += new System.EventHandler(this.CbTvIndexChanged);
                    PRI_oAnalytics.PRI_oChkSplit.Click += new System.EventHandler(this.ChkSplitClicked);
                    PRI_oAnalytics.PRI_oTmFilter.PRI_oChkFilter.Click += new System.EventHandler(this.ChkFilterClicked);
                    PRI_oAnalytics.PRI_oTmFilter.Leave += new System.EventHandler(this.CtTimeLeave);
                    PRI_oAnalytics.PRI_oTmFilter.Enter += new System.EventHandler(this.CtTimeEnter);
                    PRI_oAnalytics.PRI_oTmFilter.PRI_oBnApply.Click += new System.EventHandler(this.TmBnApplyClick);
                    PRI_oAnalytics.PRI_oChkBars.Click += new System.EventHandler(this.ChkBarsClick);
                    PRI_oAnalytics.PRI_oChkShowOpen.Click += new System.EventHandler(this.ChkOpenClick);
                    PRI_oAnalytics.PRI_oNmTicks.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NmTicksKeyPress);
                    PRI_oAnalytics.PRI_oNmTicks.Nm.ValueChanged += new System.EventHandler(this.NmTicksValueChanged);
                    PRI_oAnalytics.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
                    PRI_oAnalytics.PRI_oNmLookback.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NmLookbackKeyPress);
                    PRI_oAnalytics.PRI_oNmLookback.Nm.ValueChanged += new System.EventHandler(this.NmLookbackValueChanged);
                    PRI_oAnalytics.PRI_oChkShowVol.Click += new System.EventHandler(this.ChkShowVolClicked);
                    PRI_oAnalytics.PRI_oChkShowTPO.Click += new System.EventHandler(this.ChkShowTPOClicked);
                    PRI_oAnalytics.PRI_oChkShowNum.Click += new System.EventHandler(this.ChkShowVolNumClicked);
                    PRI_oAnalytics.PRI_oChkBidAskDom.Click += new System.EventHandler(this.ChkBidAskDomClicked);
                    PRI_oAnalytics.PRI_oChkShowVPOC.Click += new System.EventHandler(this.ChkShowVPOCClicked);
                    PRI_oAnalytics.PRI_oChkShowPOC.Click += new System.EventHandler(this.ChkShowPOCClicked);
                    PRI_oAnalytics.PRI_oChkShowMid.Click += new System.EventHandler(this.ChkShowMidClicked);
                    PRI_oAnalytics.PRI_oChkShowVA.Click += new System.EventHandler(this.ChkShowValueAreaClicked);
                    PRI_oAnalytics.PRI_oNmShowVAPc.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NmValueAreaPcKeyPress);
                    PRI_oAnalytics.PRI_oNmShowVAPc.Nm.ValueChanged += new System.EventHandler(this.NmValueAreaPcValueChanged);
                    PRI_oAnalytics.PRI_oRdShowVAVol.Click += new System.EventHandler(this.RdValueAreaClicked);
                    PRI_oAnalytics.PRI_oRdShowVATPO.Click += new System.EventHandler(this.RdValueAreaClicked);
                    PRI_oAnalytics.PRI_oChkFixTPO.Click += new System.EventHandler(this.ChkFixTPOClicked);
                    PRI_oAnalytics.PRI_oTmFixTPODay.Dtp.ValueChanged += new System.EventHandler(this.DtpTPODayValueChanged);
                    PRI_oAnalytics.PRI_oTmFixTPONight.Dtp.ValueChanged += new System.EventHandler(this.DtpTPONightValueChanged);
                    PRI_oAnalytics.PRI_oRdAutoSpacing.Click += new System.EventHandler(this.RdSpacingClicked);
                    PRI_oAnalytics.PRI_oRdManualSpacing.Click += new System.EventHandler(this.RdSpacingClicked);
                    PRI_oAnalytics.PRI_oNmManualSpacing.Nm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NmSpacingKeyPress);
                    PRI_oAnalytics.PRI_oNmManualSpacing.Nm.ValueChanged += new System.EventHandler(this.NmSpacingValueChanged);
                } else {   //unwrap
                    PRI_oAnalytics.PRI_oChkAutoCenter.Click -= new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oRdAlways.Click -= new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oRdSometimes.Click -= new System.EventHandler(this.RdAutoCenterClicked);
                    PRI_oAnalytics.PRI_oChkLevels.Click -= new System.EventHandler(this.ChkLevelsClick);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.NmLevelsKeyPress);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.NmLevelsKeyUp);
                    PRI_oAnalytics.PRI_oNmLevels.Nm.ValueChanged -= new System.EventHandler(this.NmLevelsValueChanged);
                    PRI_oAnalytics.PRI_oChkAccumulatedVol.Click -= new System.EventHandler(this.ChkAccumulatedVolClick);
                    PRI_oAnalytics.PRI_oCbImpExp.SelectedIndexChanged -= new System.EventHandler(this.CbImpExpIndexChanged);
                    PRI_oAnalytics.PRI_oCbTV.SelectedIndexChanged -= new System.EventHandler(this.CbTvIndexChanged);
                    PRI_oAnalytics.PRI_oChkSplit.Click -= new System.EventHandler(this.ChkSplitClicked);
                    PRI_oAnalytics.PRI_oTmFilter.PRI_oChkFilter.Click -= new System.EventHandler(this.ChkFilterClicked);
                    PRI_oAnalytics.PRI_oTmFilter.Leave -= new System.EventHandler(this.CtTimeLeave);
                    PRI_oAnalytics.PRI_oTmFilter.Enter -= new System.EventHandler(this.CtTimeEnter);
                    PRI_oAnalytics.PRI_oTmFilter.PRI_oBnApply.Click -= new System.EventHandler(this.TmBnApplyClick);
                    PRI_oAnalytics.PRI_oChkBars.Click -= new System.EventHandler(this.ChkBarsClick);
                    PRI_oAnalytics.PRI_oChkShowOpen.Click -= new System.EventHandler(this.ChkOpenClick);
                    PRI_oAnalytics.PRI_oNmTicks.Nm.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.NmTicksKeyPress);
                    PRI_oAnalytics.PRI_oNmTicks.Nm.ValueChanged -= new System.EventHandler(this.NmTicksValueChanged);
                    PRI_oAnalytics.PRI_oBnApply.Click -= new System.EventHandler(this.BnApplyClick);
                    PRI_oAnalytics.PRI_oNmLookback.Nm.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.NmLookbackKeyPress);
                    PRI_oAnalytics.PRI_oNmLookback.Nm.ValueChanged -= new System.EventHandler(this.NmLookbackValueChanged);                    
                    PRI_oAnalytics.PRI_oChkShowVol.Click -= new System.EventHandler(this.ChkShowVolClicked);
                    PRI_oAnalytics.PRI_oChkShowTPO.Click -= new System.EventHandler(this.ChkShowTPOClicked);
                    PRI_oAnalytics.PRI_oChkShowNum.Click -= new System.EventHandler(this.ChkShowVolNumClicked);
                    PRI_oAnalytics.PRI_oChkBidAskDom.Click -= new System.EventHandler(this.ChkBidAskDomClicked);
                    PRI_oAnalytics.PRI_oChkShowVPOC.Click -= new System.EventHandler(this.ChkShowVPOCClicked);
                    PRI_oAnalytics.PRI_oChkShowPOC.Click -= new System.EventHandler(this.ChkShowPOCClicked);
                    PRI_oAnalytics.PRI_oChkShowMid.Click -= new System.EventHandler(this.ChkShowMidClicked);
                    PRI_oAnalytics.PRI_oChkShowVA.Click -= new System.EventHandler(this.ChkShowValueAreaClicked);
                    PRI_oAnalytics.PRI_oNmShowVAPc.Nm.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.NmValueAreaPcKeyPress);
                    PRI_oAnalytics.PRI_oNmShowVAPc.Nm.ValueChanged -= new System.EventHandler(this.NmValueAreaPcValueChanged);
                    PRI_oAnalytics.PRI_oRdShowVAVol.Click -= new System.EventHandler(this.RdValueAreaClicked);
                    PRI_oAnalytics.PRI_oRdShowVATPO.Click -= new System.EventHandler(this.RdValueAreaClicked);
                    PRI_oAnalytics.PRI_oChkFixTPO.Click -= new System.EventHandler(this.ChkFixTPOClicked);
                    PRI_oAnalytics.PRI_oTmFixTPODay.Dtp.ValueChanged -= new System.EventHandler(this.DtpTPODayValueChanged);
                    PRI_oAnalytics.PRI_oTmFixTPONight.Dtp.ValueChanged -= new System.EventHandler(this.DtpTPONightValueChanged);
                    PRI_oAnalytics.PRI_oRdAutoSpacing.Click -= new System.EventHandler(this.RdSpacingClicked);
                    PRI_oAnalytics.PRI_oRdManualSpacing.Click -= new System.EventHandler(this.RdSpacingClicked);
                    PRI_oAnalytics.PRI_oNmManualSpacing.Nm.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.NmSpacingKeyPress);
                    PRI_oAnalytics.PRI_oNmManualSpacing.Nm.ValueChanged -= new System.EventHandler(this.NmSpacingValueChanged);
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Rebuilds the TPO letters for one market-profile column. It does nothing unless PRI_bMP
        /// is set and both the top and bottom rows are known; -1 marks a row that is not set.
        /// </summary>
        private void UpdateTPO(MP oMP) {
            try {
                if (!PRI_bMP) {
                    return;
                }
                if (oMP.PRI_iBottomMP == -1 || oMP.PRI_iTopMP == -1) {
                    return;
                }
                // The row range is inclusive from top to bottom. If the top row is greater than
                // the bottom row, the loop does nothing.
                for (int i = oMP.PRI_iTopMP; i <= oMP.PRI_iBottomMP; i++) {
                    // Indices outside 0..PRI_iRows-1 are skipped, and the remaining rows are still
                    // processed.
                    if (i >= 0 && i < PRI_iRows) {  //check valid index
                        Cell oMPCell = (this.PRI_oGrid.DataRows[i] as CellRow).Cells[oMP.PRI_iCol];
                        MPData oData = oMPCell.Tag as MPData;
                        // Only cells whose Tag holds MPData are rebuilt. The data is cleared, then
                        // refilled from its oSSMs entries in order.
                        if (oData != null) {
                            oData.Clear();
                            for (int j = 0, l = oData.oSSMs.Count; j < l; j++) {
                                int iPeriod = GetPeriod(oData.oSSMs[j]);
                                // A -1 period ends the whole method. The current cell keeps its
                                // partly rebuilt data without a new Value, and the rows after it
                                // are not visited.
                                if (iPeriod == -1) {
                                    return;
                                }
                                char cChar;
                                // Normally the letter comes from the period. With PRI_bFixTPO set,
                                // it comes from the oSSMs value divided by MP_INVL.
                                if (!PRI_bFixTPO) {
                                    cChar = GetChar(iPeriod);
                                } else {
                                    cChar = GetChar(oData.oSSMs[j] / MP_INVL);
                                }
                                oData.AppendPeriod(iPeriod, cChar);
                            }
                            // The cell's displayed value is produced from the rebuilt data.
                            oMPCell.Value = GetMPCellValue(oData);
                        }
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Acts only when the check box differs from PRI_bShowVolHst, so a click that leaves the
        /// state unchanged does no work. On a real change it stores the new state and refreshes
        /// every profile in PRI_oMPs with UpdateMP(oMP, false).
        /// </summary>
        private void ChkShowVolClicked(Object oSender, EventArgs oArgs) {
            try {
                if (PRI_oAnalytics.PRI_oChkShowVol.Checked != PRI_bShowVolHst) {
                    PRI_bShowVolHst = PRI_oAnalytics.PRI_oChkShowVol.Checked;
                    foreach (MP oMP in this.PRI_oMPs) {
                        UpdateMP(oMP, false);
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Follows the same guard and refresh pattern for PRI_bShowTPO.
        /// </summary>
        private void ChkShowTPOClicked(Object oSender, EventArgs oArgs) {
            try {
                if (PRI_oAnalytics.PRI_oChkShowTPO.Checked != PRI_bShowTPO) {
                    PRI_bShowTPO = PRI_oAnalytics.PRI_oChkShowTPO.Checked;
                    foreach (MP oMP in this.PRI_oMPs) {
                        UpdateMP(oMP, false);
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Follows the same guard and refresh pattern for PRI_bShowVolNum, driven by the
        /// PRI_oChkShowNum check box.
        /// </summary>
        private void ChkShowVolNumClicked(Object oSender, EventArgs oArgs) {
            try {
                if (PRI_oAnalytics.PRI_oChkShowNum.Checked != PRI_bShowVolNum) {
                    PRI_bShowVolNum = PRI_oAnalytics.PRI_oChkShowNum.Checked;
                    foreach (MP oMP in this.PRI_oMPs) {
                        UpdateMP(oMP, false);
                    }
                }
            } catch (System.Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
