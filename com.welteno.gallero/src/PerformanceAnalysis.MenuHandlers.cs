/*
 * Menu, toolbar and mouse handlers for the performance analysis form's positions grid and fills
 * grid. Most actions follow one path: take the current row's TagValue key, look it up in
 * AppMain.PUB_oPositionStore or AppMain.PUB_oFillStore, and open another window (actual orders,
 * order book, time chart, dashboard, quote board, trade history) using fields read from that
 * record. Each Try* method returns false when it did nothing, so a caller can move on to another
 * handler; it returns true after acting, and also after logging an exception. The Mnu*Click
 * handlers do the same work but return nothing and log any failure. The file also opens the filter
 * dialogs, keeps the positions grid's scroll position through the PRI_bCanBringIntoViewPos flag,
 * and manages the per-column colour menu.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

namespace com.welteno.gallero {
  public partial class PerformanceAnalysis : SavableForm, RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable {
    /// <summary>
    /// Opens the actual-orders window for the account in position field 36. It returns silently
    /// when there is no current row, when the row tag is not a TagValue, or when the key is not in
    /// the position store. Unlike TryPosAO, it does not require the positions grid to have focus.
    /// </summary>
    void MnuAOClick(object oSender, EventArgs oArgs) {
				try {
          if (PRI_oGdPositions.CurrentRow == null) {
            return;
          }
          TagValue oPos = PRI_oGdPositions.CurrentRow.Tag as TagValue;
          if (oPos == null) {
            return;
          }
          PositionRecord oPosRec;
          if (!AppMain.PUB_oPositionStore.Contains(oPos.PUB_oKey as String, out oPosRec)) {
            return;
          }

          ActualOrders oAO = new ActualOrders(oPosRec.Get(36), Attached);
          oAO.Show();
        } catch (Exception oExc) {
				  AppMain.PUB_oCommonFuns.addToLog(oExc);
				}
		}
    /// <summary>
    /// Focus-gated version of MnuAOClick. A false result means nothing was opened. Because the
    /// catch returns true, an exception counts as handled and is only logged.
    /// </summary>
    bool TryPosAO() {
      try {
        if (!PRI_oGdPositions.Focused) {
          return false;
        }
        
        if (PRI_oGdPositions.CurrentRow == null) {
          return false;
        }
        TagValue oPos = PRI_oGdPositions.CurrentRow.Tag as TagValue;
        if (oPos == null) {
          return false;
        }
        PositionRecord oPosRec;
        if (!AppMain.PUB_oPositionStore.Contains(oPos.PUB_oKey as String, out oPosRec)) {
          return false;
        }

        ActualOrders oAO = new ActualOrders(oPosRec.Get(36), Attached);
        oAO.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}

    /// <summary>
    /// Opens an order book from fill fields 44, 52, 8 and 51, with null as the third argument. It
    /// uses ShowContained rather than Show, unlike the other windows opened here.
    /// </summary>
    void MnuFillOBClick(object oSender, EventArgs oArgs) {
		  try {
        if (PRI_oGdFills.CurrentRow == null) {
          return;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return;
        }
        if (oFill.PUB_oKey == null) {
          return;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return;
        }

        NewNewOrderBook oOB = new NewNewOrderBook(oFillRec.Get(44),
                                                  oFillRec.Get(52), 
                                                  null, 
                                                  oFillRec.Get(8), 
                                                  oFillRec.Get(51),
                                                  Attached);
        oOB.ShowContained();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Focus-gated version of MnuFillOBClick, with the same return convention as the other Try*
    /// methods.
    /// </summary>
    bool TryFillOB() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
        
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }

        NewNewOrderBook oOB = new NewNewOrderBook(oFillRec.Get(44),
                                                  oFillRec.Get(52), 
                                                  null, 
                                                  oFillRec.Get(8), 
                                                  oFillRec.Get(51),
                                                  Attached);
        oOB.ShowContained();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Opens a time chart from fill fields 52 and 51, passing false as the last argument. It
    /// returns false when the fills grid lacks focus or when no fill record matches the current
    /// row.
    /// </summary>
    bool TryFillTimeChart() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }

        AppMain.PUB_oMainFrame.ShowTimeBar(oFillRec.Get(52),
						                                     oFillRec.Get(51),
                                                 Attached,
                                                 false);
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
			  return true;
			}
    }
    /// <summary>
    /// Because TryFillTimeChart requires the fills grid to have focus and its result is ignored
    /// here, this menu item does nothing when that grid is not focused. MnuFillAOClick, by
    /// contrast, skips the focus check.
    /// </summary>
    void MnuFillTimeChartClick(object oSender, EventArgs oArgs) {
		  try {
        TryFillTimeChart();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Delegates to TryPosTimeChart and discards its result; only exceptions are logged here.
    /// </summary>
    void MnuPosTimeChartClick(object oSender, EventArgs oArgs) {
  		try {
        TryPosTimeChart();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Opens actual orders for the account in fill field 51. This handler has no focus check and no
    /// explicit null-key check before the store lookup.
    /// </summary>
    void MnuFillAOClick(object oSender, EventArgs oArgs) {
		  try {
        if (PRI_oGdFills.CurrentRow == null) {
          return;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return;
        }

        ActualOrders oAO = new ActualOrders(oFillRec.Get(51), Attached);
        oAO.Show();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Focus-gated version of MnuFillAOClick. It also rejects a null key before looking in the fill
    /// store.
    /// </summary>
    bool TryFillAO() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
        
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }

        ActualOrders oAO = new ActualOrders(oFillRec.Get(51), Attached);
        oAO.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Opens the dashboard for the position's account. The account id from field 36 is used twice:
    /// once to get field 6 through MainFrame.getAccountField for the constructor, and once to
    /// preselect the account.
    /// </summary>
    void MnuIBDashClick(object oSender, EventArgs oArgs) {
		  try {
        if (PRI_oGdPositions.CurrentRow == null) {
          return;
        }
        TagValue oPos = PRI_oGdPositions.CurrentRow.Tag as TagValue;
        if (oPos == null) {
          return;
        }
        PositionRecord oPosRec;
        if (!AppMain.PUB_oPositionStore.Contains(oPos.PUB_oKey as String, out oPosRec)) {
          return;
        }
     
        string sAccountId = oPosRec.Get(36);
        IBDash oIBDash = new IBDash(MainFrame.getAccountField(sAccountId, 6), Attached);
        // The selection is applied before Show, so the window opens with the account already
        // selected.
        oIBDash.SetAccountSelection(sAccountId);
        oIBDash.Show();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Focus-gated version of MnuIBDashClick that also rejects a null key.
    /// </summary>
    bool TryPosIBDash() {
      try {
        if (!PRI_oGdPositions.Focused) {
          return false;
        }
        
        if (PRI_oGdPositions.CurrentRow == null) {
          return false;
        }
        TagValue oPos = PRI_oGdPositions.CurrentRow.Tag as TagValue;
        if (oPos == null) {
          return false;
        }
        if (oPos.PUB_oKey == null) {
          return false;
        }
        PositionRecord oPosRec;
        if (!AppMain.PUB_oPositionStore.Contains(oPos.PUB_oKey as String, out oPosRec)) {
          return false;
        }
     
        string sAccountId = oPosRec.Get(36);
        IBDash oIBDash = new IBDash(MainFrame.getAccountField(sAccountId, 6), Attached);
        oIBDash.SetAccountSelection(sAccountId);
        oIBDash.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Dashboard for a fill's account, taken from fill field 51. Otherwise it follows the same
    /// steps as MnuIBDashClick.
    /// </summary>
    void MnuFillIBDashClick(object oSender, EventArgs oArgs) {
		  try {
        if (PRI_oGdFills.CurrentRow == null) {
          return;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return;
        }
        if (oFill.PUB_oKey == null) {
          return;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return;
        }
     
        string sAccountId = oFillRec.Get(51);
        IBDash oIBDash = new IBDash(MainFrame.getAccountField(sAccountId, 6), Attached);
        oIBDash.SetAccountSelection(sAccountId);
        oIBDash.Show();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Focus-gated version of MnuFillIBDashClick.
    /// </summary>
    bool TryFillIBDash() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
        
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }
     
        string sAccountId = oFillRec.Get(51);
        IBDash oIBDash = new IBDash(MainFrame.getAccountField(sAccountId, 6), Attached);
        oIBDash.SetAccountSelection(sAccountId);
        oIBDash.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
      }
		}
    /// <summary>
    /// Opens the fills filter through FillsFilter.Instance, passing the current fill filter and
    /// this form. The dialog is centred by AppMain.GetScreenMid relative to this form.
    /// </summary>
    void MnuFillsFilterClick(object oSender, EventArgs oArgs) {
		  try {
				FillsFilter oPosFilter = FillsFilter.Instance(PRI_oFilterFill, this);
				// Copying TopMost keeps the dialog from opening behind this form when this form is
				// topmost.
				oPosFilter.TopMost = TopMost;
				oPosFilter.Location = AppMain.GetScreenMid(this, oPosFilter);
				oPosFilter.Show();
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
    /// <summary>
    /// Same as the fills filter, but the position filter also receives the hide-flat flag
    /// PRI_bHideFlat.
    /// </summary>
    void MnuPosFilterClick(object oSender, EventArgs oArgs) {
		  try {
				PositionFilter oPosFilter = PositionFilter.Instance(PRI_oFilterPos, PRI_bHideFlat, this);
				oPosFilter.TopMost = TopMost;
				oPosFilter.Location = AppMain.GetScreenMid(this, oPosFilter);
				oPosFilter.Show();
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
    /// <summary>
    /// Focus-gated version of MnuPosFilterClick. It needs no row, because the filter applies to the
    /// whole grid.
    /// </summary>
    bool TryPosFilter() {
      try {
        if (!PRI_oGdPositions.Focused) {
          return false;
        }
				PositionFilter oPosFilter = PositionFilter.Instance(PRI_oFilterPos, PRI_bHideFlat, this);
				oPosFilter.TopMost = TopMost;
				oPosFilter.Location = AppMain.GetScreenMid(this, oPosFilter);
				oPosFilter.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Focus-gated version of MnuFillsFilterClick.
    /// </summary>
    bool TryFillsFilter() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
				FillsFilter oPosFilter = FillsFilter.Instance(PRI_oFilterFill, this);
				oPosFilter.TopMost = TopMost;
				oPosFilter.Location = AppMain.GetScreenMid(this, oPosFilter);
				oPosFilter.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Delegates to TryPosQB and discards its result, so nothing opens unless the positions grid
    /// has focus.
    /// </summary>
    void MnuQBPosClick(object oSender, EventArgs oArgs) {
		  try {
        TryPosQB();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Opens a quote board for the account in position field 36. It adds the contract from position
    /// field 27 to the board's grid before showing it.
    /// </summary>
    bool TryPosQB() {
      try {
        if (!PRI_oGdPositions.Focused) {
          return false;
        }
        
        if (PRI_oGdPositions.CurrentRow == null) {
          return false;
        }
        TagValue oPos = PRI_oGdPositions.CurrentRow.Tag as TagValue;
        string sAcctId;
        QuoteBoard oQB;
        if (oPos == null) {
          return false;
        }
        PositionRecord oPosRec;
        if (!AppMain.PUB_oPositionStore.Contains(oPos.PUB_oKey as String, out oPosRec)) {
          return false;
        }

        sAcctId = oPosRec.Get(36);
        oQB = new QuoteBoard(sAcctId, Attached);
        oQB.AddContractToGrid(oPosRec.Get(27));
        oQB.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}
    /// <summary>
    /// Delegates to TryFillQB and discards its result.
    /// </summary>
    void MnuFillQBClick(object oSender, EventArgs oArgs) {
		  try {
        TryFillQB();
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
    /// <summary>
    /// Fill variant of TryPosQB: the account comes from fill field 51 and the contract from fill
    /// field 52.
    /// </summary>
    bool TryFillQB() {
      try {
        if (!PRI_oGdFills.Focused) {
          return false;
        }
        
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }

        QuoteBoard oQB = new QuoteBoard(oFillRec.Get(51), Attached);
        oQB.AddContractToGrid(oFillRec.Get(52));
        oQB.Show();
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
        return true;
			}
		}

		
		/// <summary>
		/// Restores the saved scroll index PRI_iSvScrollPos only when the grid has more rows than
		/// that index and the row at that index is visible. For example, a saved index of 10 with 8
		/// data rows leaves the scroll position unchanged. Any failure is logged rather than shown.
		/// </summary>
		void BestEffortScroll() {
			try {
				if (PRI_oGdPositions.DataRows.Count > PRI_iSvScrollPos && PRI_oGdPositions.DataRows[PRI_iSvScrollPos].Visible) {
					PRI_oGdPositions.FirstVisibleRow = PRI_oGdPositions.DataRows[PRI_iSvScrollPos];
				}
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
    /// <summary>
    /// Brings the first visible row of GetSortedDataRows(true) into view. This runs only while
    /// PRI_bCanBringIntoViewPos is set, which GdPosFirstVisibleRowChanged does when the grid is
    /// scrolled near the top.
    /// </summary>
    void HandleBringIntoViewPos() {
		  try {
        if (!PRI_bCanBringIntoViewPos) {
          return;
        }

		    ReadOnlyDataRowList oRows = PRI_oGdPositions.GetSortedDataRows(true);
		  	// A hidden grid, or one with no rows, is left alone. The break ensures BringIntoView
		  	// is called for at most one row.
		  	if (oRows.Count > 0 && PRI_oGdPositions.Visible) {
		  		for (Int32 i = 0; i < oRows.Count; i++) {
		  			if (oRows[i].Visible) {
		  				oRows[i].BringIntoView();
		  				break;
		  			}
		  		}
		  	}

			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }   
		/// <summary>
		/// Brings oRow into view only when the grid is showing the top of its sorted rows. It finds
		/// the first visible sorted row other than oRow and checks whether that row is the grid's
		/// FirstVisibleRow. For example, with visible rows A, B, C and oRow = A: A is skipped, B is
		/// checked, and A is brought into view only if FirstVisibleRow is B. If FirstVisibleRow is
		/// C, nothing moves.
		/// </summary>
		void HandleBringIntoViewPos(Row oRow) {
			try {
				
				ReadOnlyDataRowList oRows = PRI_oGdPositions.GetSortedDataRows(false);
				if (PRI_oGdPositions.Visible) {
					for (Int32 i = 0; i < oRows.Count; i++) {
						if (oRows[i].Visible) {
							try {
								// Continue skips the break below, so the search moves past oRow to
								// the next visible row.
								if (oRows[i] == oRow)
									continue;
                
								if (oRows[i] == PRI_oGdPositions.FirstVisibleRow)
									oRow.BringIntoView();
							} catch (Exception) {
							}
							// Reached after the first visible row other than oRow, whether or not
							// the check matched or threw. The inner catch above drops any
							// exception without logging it.
							break;
						}
					}
				}

			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }
    /// <summary>
    /// Sets PRI_bCanBringIntoViewPos to true only when FirstVisibleRow is among the first five
    /// visible rows in sorted order. The loop stops after five visible rows, so a first visible row
    /// at position seven gives false. If an exception is thrown, the flag keeps its previous value.
    /// </summary>
    void GdPosFirstVisibleRowChanged(object oSender, EventArgs oArgs) {
			try {
			  int iVisibleRows = 0;
				ReadOnlyDataRowList oRows = PRI_oGdPositions.GetSortedDataRows(true);
				
				for (Int32 i = 0; i < oRows.Count && iVisibleRows < 5; i++) {
					if (!oRows[i].Visible) {
            continue;
          }
					iVisibleRows++;
          if (oRows[i] == PRI_oGdPositions.FirstVisibleRow) {
            PRI_bCanBringIntoViewPos = true;
            return;
          }
				}
        
        PRI_bCanBringIntoViewPos = false;
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
    /// <summary>
    /// Shows the trade history from fill fields 44, 8 and 56. Unlike the other fill Try* methods,
    /// it does not require the fills grid to have focus.
    /// </summary>
    bool TryTradeHistory() {
      try {
        if (PRI_oGdFills.CurrentRow == null) {
          return false;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return false;
        }
        if (oFill.PUB_oKey == null) {
          return false;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return false;
        }

        ShowTradeHistory(oFillRec.Get(44), 
                                               oFillRec.Get(8),
                                               oFillRec.Get(56),
                                               Attached);
        return true;
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
			  return true;
			}
    }
    /// <summary>
    /// Menu version of TryTradeHistory with the same checks, without a return value.
    /// </summary>
    void MnuTradeHistoryClick(object oSender, EventArgs oArgs) {
      try {
        if (PRI_oGdFills.CurrentRow == null) {
          return;
        }
        TagValue oFill = PRI_oGdFills.CurrentRow.Tag as TagValue;
        if (oFill == null) {
          return;
        }
        if (oFill.PUB_oKey == null) {
          return;
        }
        FillRecord oFillRec;
        if (!AppMain.PUB_oFillStore.Contains(oFill.PUB_oKey as String, out oFillRec)) {
          return;
        }

        ShowTradeHistory(oFillRec.Get(44), 
                                  oFillRec.Get(8),
                                  oFillRec.Get(56),
                                  Attached);
      } catch (Exception oExc) {
        AppMain.PUB_oCommonFuns.addToLog(oExc);
      }
		}
		/// <summary>
		/// Opens the filter that matches the selected tab: the position filter for the positions
		/// tab and the fills filter for the fills tab. Any other tab returns without showing
		/// anything.
		/// </summary>
		void BnFilterClick(object oSender, EventArgs oArgs) {
		  try {
				Form oFilter;
			  if (PRI_oTbPos.SelectedTab == PRI_oTbnPositions) {
          oFilter = PositionFilter.Instance(PRI_oFilterPos, PRI_bHideFlat, this);
        } else if (PRI_oTbPos.SelectedTab == PRI_oTbnFills) {
          oFilter = FillsFilter.Instance(PRI_oFilterFill, this);
        } else {
          return;      
        }
				oFilter.TopMost = TopMost;
				oFilter.Location = AppMain.GetScreenMid(this, oFilter);
				oFilter.Show();
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		
		/// <summary>
		/// Updates the filter button whenever the selected tab changes, so it matches the tab that
		/// BnFilterClick will act on.
		/// </summary>
		void TbSelectedIndexChanged(object oSender, EventArgs oArgs) {
			try {
				SetFilterButton();
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		void FrmSizeChanged(object oSender, EventArgs oArgs) {
		
		}
		#region Mouse Left Click / shrunk
    /// <summary>
    /// Calls SHFills(null) on a left-button press whose Clicks count is 2, which is the second
    /// press of a double click. Single clicks and other buttons are ignored.
    /// </summary>
    void PnlFillsMouseDown(object oSender, MouseEventArgs oArgs) {
		  try {
        if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2) {
          SHFills(null);
        }
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		#endregion
		/// <summary>
		/// Applies only to fill keys that FillStore.IsSod accepts. When the key is in the fill
		/// store, it opens EditSod as a modal dialog, so this handler does not return until that
		/// dialog closes.
		/// </summary>
		void MnuEditSodClick(object oSender, EventArgs oArgs) {
		  try {
		    CellRow oRow;
		    if ((oRow = PRI_oGdFills.CurrentRow as CellRow) == null) {
		      return;
		    }
        string sKey = (oRow.Tag as TagValue).PUB_oKey as String;
        if (!FillStore.IsSod(sKey)) {
          return;
        }
        FillRecord oRec;
		    if (AppMain.PUB_oFillStore.Contains(sKey, out oRec)) {
          // The title joins fill fields 51 and 52 with no separator between them.
          string sTitle = oRec.Get(51) + oRec.Get(52);
		    	new EditSod(sKey, sTitle).ShowDialog();
		    }
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		
    /// <summary>
    /// PRI_oUserData2 is passed by ref, so the grid method can replace the column user-data object,
    /// not just change it. The other three colour handlers below do the same.
    /// </summary>
    void MnuForeColorTextClick(object oSender, EventArgs oArgs) {
		  try {
        PRI_oGdPositions.MnuForeColorTextClick(ref PRI_oUserData2);
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }
		void MnuBackColorTextClick(object oSender, EventArgs oArgs) {
		  try {
        PRI_oGdPositions.MnuBackColorTextClick(ref PRI_oUserData2);
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }
		void MnuResetColForeColorClick(object oSender, EventArgs oArgs) {
		  try {
        PRI_oGdPositions.MnuResetColForeColorClick(ref PRI_oUserData2);
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }
		void MnuResetColBackColorClick(object oSender, EventArgs oArgs) {
		  try {
        PRI_oGdPositions.MnuResetColBackColorClick(ref PRI_oUserData2);
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
     }
    /// <summary>
    /// Sets up the positions context menu as it opens. The custom-colour submenu and its separator
    /// are shown only for user-defined columns.
    /// </summary>
    void MnuPosOpening(object oSender, CancelEventArgs oArgs) {
		  try {
        // The null-conditional operator makes a missing current cell give a null column, which
        // hides the submenu.
        ColumnEx oCol = PRI_oGdPositions.CurrentCell?.ParentColumn as ColumnEx;
        if (oCol != null && oCol.UserDefined) {
          PRI_oMnuCC.Visible = true;
          PRI_oMnuSepCCol.Visible = true;
          // With a cell value, the items are labelled with that value and enabled. Each check mark
          // shows whether the saved user data already holds a fore or back colour for the cell. An
          // empty cell gets plain labels and disabled items.
          if (PRI_oGdPositions.CurrentCell?.Value != null) {
            SvColumnData oData = PRI_oGdPositions.GetUserData(PRI_oUserData2, PRI_oGdPositions.CurrentCell);
            PRI_oMnuCCForeColTxt.Text = "Forecolor '" + PRI_oGdPositions.CurrentCell?.Value + "'";
            PRI_oMnuCCForeColTxt.Checked = (oData != null && oData[SvColumnDataPos.ForeColor] != null);
            PRI_oMnuCCBackColTxt.Text = "Backcolor '" + PRI_oGdPositions.CurrentCell?.Value + "'";
            PRI_oMnuCCBackColTxt.Checked = (oData != null && oData[SvColumnDataPos.BackColor] != null);

            PRI_oMnuCCForeColTxt.Enabled = true;
            PRI_oMnuCCBackColTxt.Enabled = true;
            PRI_oMnuCCResetForeCol.Enabled = true;
            PRI_oMnuCCResetBackCol.Enabled = true;
          } else {
            PRI_oMnuCCForeColTxt.Text = "Forecolor";
            PRI_oMnuCCBackColTxt.Text = "Backcolor";
            PRI_oMnuCCForeColTxt.Enabled = false;
            PRI_oMnuCCBackColTxt.Enabled = false;
            PRI_oMnuCCResetForeCol.Enabled = false;
            PRI_oMnuCCResetBackCol.Enabled = false;
          }
        } else {
          PRI_oMnuCC.Visible = false;
          PRI_oMnuSepCCol.Visible = false;
        }
			} catch (Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
    }
    void MnuOrderFlowClick(object oSender, EventArgs oArgs) {
    }
    void MnuOrderFlowFillClick(object oSender, EventArgs oArgs) {
    }
  }
}
