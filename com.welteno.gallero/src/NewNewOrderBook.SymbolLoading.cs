/*
 * Part of an order-book form that sets up its icons, button operations and size menu during
 * construction, and loads a symbol into the form from a MarketRecord in AppMain.PUB_oMarketStore.
 * A symbol reaches the form by two paths: ProcessToken parses typed "symbol/exchange" text, while
 * AddSymbol1 serves search results and the AddContract dialog. Both paths unsubscribe the previous
 * symbol, copy the record's fields into the form's working and display state, and finish in
 * AddSymbol2. OnTime drives periodic work: ladder auto-centering, day rollover, status-label reset
 * and mode blinking. Every method catches its own exceptions and logs them, and methods returning
 * bool return false on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero {
	public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify {
		/// <summary>
		/// The bitmaps and icons are read from manifest resources of AppMain.PUB_oAssembly. The two
		/// tradebar icons are appended after base.LoadIcons, so their image-list positions follow
		/// whatever the base adds. The same dashboard menu item gets the "Trader Dashboard" icon
		/// for user type "3" and the "IB Dashboard" icon otherwise.
		/// </summary>
		protected override void LoadIcons() {
			try {
				PRI_oStop = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.stop.png"));
				PRI_oHand = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.hand.png"));
				PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Order_Book.png"));
				base.LoadIcons();
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.show_tradebar.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.hide_tradebar.ico")));
				try {
					MainFrame.SetMenuIcon("Charts", new ToolStripMenuItem[] { PRI_oMnuChart });
					MainFrame.SetMenuIcon("Positions", new ToolStripMenuItem[] { PRI_oMnuPositions });
					MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { PRI_oMnuAO });
					MainFrame.SetMenuIcon("Quote Board", new ToolStripMenuItem[] { PRI_oMnuQB });
					MainFrame.SetMenuIcon("Market Data Trade History", new ToolStripMenuItem[] { PRI_oMnuTradeHistory });
					MainFrame.SetMenuIcon("Options Board", new ToolStripMenuItem[] { PRI_oMnuOptionsBoard });
					MainFrame.SetMenuIcon("Add Symbol", new ToolStripMenuItem[] { PRI_oMnuSearch });
					if (AppMain.PUB_oLoginDetails.sUserType == "3") {
						MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
					} else {
						MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
					}
				} catch (Exception LOEx_Ex) {
					AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void InitLinks() {
			try {
				// Each control is placed 5 pixels right of the previous one's right edge. The
				// order matters because each line reads the Left value the line before it just
				// set.
				PRI_oLblParams.Left = PRI_oLblMoreOptions.Right + 5;
				PRI_oLblStatistics.Left=PRI_oLblParams.Right+5;
				PRI_oLblMP.Left=PRI_oLblStatistics.Right+5;
				PRI_oBnLink.Left=PRI_oLblMP.Right+5;
				PRI_oLblLegend.Visible = false;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}

		protected override void CommonConstructorItems(bool? bAttached = null) {
			try {
				// Attach mode is applied before icons and backgrounds are loaded and fitted.
				SetAttachedDetachedOverride(bAttached);
				LoadIcons();
				RefitAllBGs();
				SetupSizeMenu();
				SetDefaultButtonTag();
				InitLinks();
				DoubleBuffered = true;
				PRI_oGrid.StreamFrequency = 1000;
				// Each trade button carries an operation code, and the same five codes are
				// registered in PRI_oBnOperations.
				PRI_oBnReverse.Operation = "REV_POS";
				PRI_oBnBuyMarket.Operation = "BUY_MKT";
				PRI_oBnCancelAll.Operation = "CAN_ALL";
				PRI_oBnSellMarket.Operation = "SELL_MKT";
				PRI_oBnPullExit.Operation = "CAN_FLT";
				PRI_oVibrato = new Vibrato();
				PRI_oBnOperations.Add("REV_POS");
				PRI_oBnOperations.Add("BUY_MKT");
				PRI_oBnOperations.Add("CAN_ALL");
				PRI_oBnOperations.Add("SELL_MKT");
				PRI_oBnOperations.Add("CAN_FLT");
				// Button layout metrics are taken from the reverse button. For example, reverse
				// Right 80 and buy-market Left 85 give a gap PRI_iBnDelta of 5.
				PRI_oBnSize = PRI_oBnReverse.Size;
				PRI_oBnOffset = PRI_oBnReverse.Location;
				PRI_iBnDelta = PRI_oBnBuyMarket.Left - PRI_oBnReverse.Right;
				// The TSwitch is built with this form and given focus. CurrWatcher in
				// SubscribeToCurrency is constructed with this same instance.
				PRI_oTSwitch = new TSwitch(this);
				PRI_oTSwitch.Select();
				PRI_oTSwitch.Focus();
				PRI_oBookKeeper.enableDeltas();
				PRI_oGpQty.AccessibleDefaultActionDescription = "Qty";
				PRI_oLblPNLC.AccessibleDefaultActionDescription = "Click to change P&L display";
				PRI_oLblBalance.AccessibleDefaultActionDescription = "Click to change Account Balance display";
				PRI_oLblDesc.AccessibleDefaultActionDescription = "Click to enter Symbol.Exchange";
				PRI_oLblPosition.AccessibleDefaultActionDescription = string.Empty;
				PRI_oLblPNL.AccessibleDefaultActionDescription = string.Empty;
				PRI_oLblAvgPrice.AccessibleDefaultActionDescription = string.Empty;
				PRI_oLblBuyingPower.AccessibleDefaultActionDescription = string.Empty;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void SetupSizeMenu() {
			try {
				// The size panel is hosted inside the size menu's dropdown with negative padding
				// and margin, so it sits flush. A 1-pixel label is added after it.
				PRI_oSizeHost = new ToolStripControlHostEx(PRI_oPnlSetSize);
				PRI_oSizeHost.AutoSize = false;
				PRI_oSizeHost.Padding = new Padding(-1);
				PRI_oSizeHost.Margin = new Padding(-1);
				PRI_oMnuSetSize.DropDown.Items.Add(PRI_oSizeHost);
				ToolStripLabel LOTsl_TempLabel = new ToolStripLabel();
				LOTsl_TempLabel.Height = 1;
				PRI_oMnuSetSize.DropDown.Items.Add(LOTsl_TempLabel);
				// Sizes are limited to 1..100.
				PRI_oNmSetSize.Nm.Maximum = 100;
				PRI_oNmSetSize.Nm.Minimum = 1;
				PRI_oNmSetSize.Nm.TextChanged += new EventHandler(NmTextChanged);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		/// <summary>
		/// This handler and the three that follow all do the same thing: resize the right-clicked
		/// button, but only while its context menu is open.
		/// </summary>
		private void NmTextChanged(object oSender, EventArgs oArgs) {
			try {
				if (!PRI_oMnuCxtButton.Visible) {
					return;
				}
				SetButtonSize(PRI_oNmSetSize.Value);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void NmSizeKeyPress(object oSender, KeyPressEventArgs oArgs) {
			try {
				if (!PRI_oMnuCxtButton.Visible) {
					return;
				}
				SetButtonSize(PRI_oNmSetSize.Value);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void NmSizeKeyDown(object oSender, KeyEventArgs oArgs) {
			try {
				if (!PRI_oMnuCxtButton.Visible) {
					return;
				}
				SetButtonSize(PRI_oNmSetSize.Value);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void NmSizeValueChanged(object oSender, EventArgs oArgs) {
			try {
				if (!PRI_oMnuCxtButton.Visible) {
					return;
				}
				SetButtonSize(PRI_oNmSetSize.Value);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		/// <summary>
		/// The context menu's Tag holds the button the menu was opened on. If the Tag is not a
		/// Button, nothing changes.
		/// </summary>
		private void SetButtonSize(decimal mSize) {
			try {
				if (!PRI_oMnuCxtButton.Visible) {
					return;
				}
				Button LOBn_TempBt;
				if ((LOBn_TempBt=PRI_oMnuCxtButton.Tag as Button)!=null) {
					ApplyButtonBase(LOBn_TempBt, mSize);
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		/// <summary>
		/// Fill amounts are price times quantity from position fields 21×4 (buy) and 23×7 (sell).
		/// If the token is not in the market store, the previous amounts stay.
		/// </summary>
		private void CalculateFillBuySellAmt(PositionRecord oPo) {
			try {
				MarketRecord LOMR_TempRecord;
				if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out LOMR_TempRecord)) {
					return;
				}
				// Rounding digits are QDigits+2 (2 is used when QDigits is null), clamped to 4..6.
				// For example, QDigits 0 gives 4, QDigits 3 gives 5, and QDigits 5 gives 7, which
				// is clamped to 6.
				int LINI_TempQDigits=LOMR_TempRecord.QDigits!=null?LOMR_TempRecord.QDigits.GetValueOrDefault():2;
				LINI_TempQDigits+=2;
				if (LINI_TempQDigits<4) {
					LINI_TempQDigits=4;
				} else if (LINI_TempQDigits>6) {
					LINI_TempQDigits=6;
				}
				PRI_mFillBuyAmt=Math.Round(MainFrame.GetParsedDecimal(oPo.Get(21))*MainFrame.GetParsedDecimal(oPo.Get(4)),LINI_TempQDigits);
				PRI_mFillSellAmt=Math.Round(MainFrame.GetParsedDecimal(oPo.Get(23))*MainFrame.GetParsedDecimal(oPo.Get(7)),LINI_TempQDigits);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void CalculateConversionFactor() {
			try {
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		/// <summary>
		/// This only acts on the current token (PRI_sCurrToken). It returns true only when a
		/// non-empty field parses to a value different from the stored factor. Falling back to a
		/// default never counts as an update.
		/// </summary>
		private bool SetConversionFactor(String sToken) {
			try {
				if (PRI_sCurrToken!=sToken) {
					return false;
				}
				MarketRecord LOMR_TempRecord;
				if (!AppMain.PUB_oMarketStore.Contains(sToken,out LOMR_TempRecord)) {
					return false;
				}
				bool LOBN_TempIsUpdated=false;
				String LONST_Value=LOMR_TempRecord.Get(4);
				decimal LOM_TempConvFact;
				if (LONST_Value.Length!=0) {
					LOM_TempConvFact=MainFrame.GetParsedDecimal(LONST_Value);
					if (LOM_TempConvFact!=PRI_mConvFactorL) {
						PRI_mConvFactorL=LOM_TempConvFact;
						LOBN_TempIsUpdated=true;
					}
				} else {
					// An empty field resets the factor to 1.
					PRI_mConvFactorL=1;
				}
				LONST_Value=LOMR_TempRecord.Get(6);
				if (LONST_Value.Length!=0) {
					LOM_TempConvFact=MainFrame.GetParsedDecimal(LONST_Value);
					if (LOM_TempConvFact!=PRI_mConvFactorS) {
						PRI_mConvFactorS=LOM_TempConvFact;
						LOBN_TempIsUpdated=true;
					}
				}else {
					PRI_mConvFactorS=1;
				}
				// The F factor is read last because its fallback averages the L and S factors just
				// set. For example, L 1.2 and S 1.4 give F 1.3.
				LONST_Value=LOMR_TempRecord.Get(8);
				if (LONST_Value.Length!=0) {
					LOM_TempConvFact=MainFrame.GetParsedDecimal(LONST_Value);
					if (LOM_TempConvFact!=PRI_mConvFactorF) {
						PRI_mConvFactorF=LOM_TempConvFact;
						LOBN_TempIsUpdated=true;
					}
				} else {
					PRI_mConvFactorF=(PRI_mConvFactorL+PRI_mConvFactorS)/2;
				}
				return LOBN_TempIsUpdated;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				return false;
			}
		}
		private void SubscribeToCurrency(String sToken) {
			try {
				MarketRecord LOMR_TempRecord;
				if (!AppMain.PUB_oMarketStore.Contains(sToken,out LOMR_TempRecord)) {
					return;
				}
				// The watcher is created once and reused for later subscriptions.
				if (PRI_oCurr==null) {
					PRI_oCurr=new CurrWatcher(PRI_oTSwitch);
				}
				WatchInfo LOWI_TempInfo;
				// This subscribes to field 10100 of the record's symbol (field 1) with an image
				// request. The returned WatchInfo is kept in PRI_oWatches.
				AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100 }, new String[] { LOMR_TempRecord.Get(1) },PRI_oCurr, ClientRequests.CLNT_IMAGE_RQ, null,out LOWI_TempInfo, 1);
				PRI_oWatches.Add(LOWI_TempInfo);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
    /// <summary>
    /// Search results take the same path as the AddContract dialog.
    /// </summary>
    public override void AddSearchAndFoundToken(String sToken) {
			try {
				AddSymbol1(sToken);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void AddSymbol1(String sToken) {
			try {
        
        // The unsubscribe happens before the store lookup. If the token is not found, the old
        // symbol is already unsubscribed and no other field changes.
        if (!MainFrame.IsEmpty(PRI_sSymbol)) {
					ChangeSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.UnSubscribe);
				}
				MarketRecord LOMR_TempRecord = null;
				
        if (!AppMain.PUB_oMarketStore.Contains(sToken, out LOMR_TempRecord))
        {
          return;
        }
				// For a fake record, the working symbol, exchange and token come from
				// RealSymbol/RealExchange, while the display fields below keep the record's own
				// fields 1 and 0. The display token can therefore differ from PRI_sToken, and
				// ChangeFrontMonth relies on that difference.
				if (LOMR_TempRecord.IsFake()) {
					PRI_sSymbol=LOMR_TempRecord.RealSymbol;
					PRI_sExchange=LOMR_TempRecord.RealExchange;
					PRI_sToken=AppMain.generateToken(PRI_sExchange, PRI_sSymbol);
				} else {
					PRI_sSymbol=LOMR_TempRecord.Get(1);
					PRI_sExchange=LOMR_TempRecord.Get(0);
					PRI_sToken=sToken;
				}
				PRI_sTitle=null;
				PRI_sSymbolDisplay=LOMR_TempRecord.Get(1);
				PRI_sExchangeDisplay=LOMR_TempRecord.Get(0);
				PRI_sTokenDisplay=AppMain.generateToken(PRI_sExchangeDisplay,PRI_sSymbolDisplay);
				PRI_sExpiry=LOMR_TempRecord.Get(2);
				PRI_sSymbolDesc=LOMR_TempRecord.Get(32);
				// MBO availability is a case-insensitive "yes" in field 106. Volume display needs
				// a non-empty field 73.
				PRI_bMBOAvailable=String.Compare(LOMR_TempRecord.Get(106),"yes",true)==0;
				PRI_bDispVol=LOMR_TempRecord.Get(73).Length!=0;
				if(!PRI_bMBOAvailable) {
					OmneConnDetails.LogIfEnabled("MBO not available for "+PRI_sSymbol);
				}
				if (LOMR_TempRecord.Get(29)=="Equity") {
					PRI_bIsEquity=true;
				} else {
					PRI_bIsEquity=false;
				}

        AddSymbol2();
      } catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		/// <summary>
		/// This reloads the typed text with a forced ProcessToken only when the display token's
		/// record is fake and its RealSymbol no longer matches the working symbol. It returns true
		/// when that reload happened.
		/// </summary>
		private bool ChangeFrontMonth() {
			try {
				if (PRI_sTokenDisplay==null) {
					return false;
				}
				MarketRecord LOMR_TempRecord;
				if (!AppMain.PUB_oMarketStore.Contains(PRI_sTokenDisplay,out LOMR_TempRecord)) {
					return false;
				}
				if(!LOMR_TempRecord.IsFake()) {
					return false;
				}
				if(LOMR_TempRecord.RealSymbol==PRI_sSymbol) {
					return false;
				}
				ProcessToken(PRI_oTxtSymbol.Text,true);
				return true;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				return false;
			}
		}
		/// <summary>
		/// A changed description updates the label and then checks whether the fake record now
		/// resolves to a different real symbol.
		/// </summary>
		private bool UpdateSymbolDesc(String sNewDesc) {
			try {
				if (PRI_sSymbolDesc!=sNewDesc) {
					PRI_sSymbolDesc=sNewDesc;
					PRI_oLblDesc.Text=PRI_sSymbolDesc;
					return ChangeFrontMonth();
				}
				return false;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				return false;
			}
		}
		/// <summary>
		/// Each call moves the first visible row one step from PRI_iCurr toward PRI_iToGo (-1 means
		/// unset). It does nothing while overlays or the grid menu are shown, depth is hidden, or
		/// the user holds the left button on the vertical scroll part.
		/// </summary>
		private void FluctuateLadder() {
			try {
				if (PRI_iCurr == -1 || PRI_iToGo == -1) {
					return;
				}
				if(!PRI_oGrid.IsHandleCreated) {
					return;
				}
				if (!PRI_bShowDepth) {
					return;
				}
				if (PRI_oOrderModifyDp.Visible) {
					return;
				}
				if (PRI_oStatisticsDp.Visible || PRI_oFrozenDp.Visible) {
					return;
				}
				Control LOC_TempPaintingStructure=PRI_oGrid.GetChildAtPoint(PRI_oGrid.PointToClient(MousePosition));
				if(LOC_TempPaintingStructure!=null) {
					if(MouseButtons==MouseButtons.Left) {
						if (LOC_TempPaintingStructure.AccessibleName == "Vertical")
						{
							return;
						}
					}
				}
				if(PRI_oMnuGrid.Visible) {
					return;
				}
				// In semi-static mode, nothing moves while the center row is inside the visible
				// window. For example, first row 10 and 20 rows per page give a window of 10..27.
				// Once the center row leaves that window, PRI_bCurrOutside skips this check until
				// PRI_iCurr reaches PRI_iToGo.
				if (PRI_bSemiStatic&&!PRI_bCurrOutside&&PRI_dCenter!=0) {
					int LINI_TempFirst=((DataRow)PRI_oGrid.FirstVisibleRow).Index;
					int LINI_TempCenter=(int)Math.Round(PRI_dCenter);
					if(LINI_TempFirst<=LINI_TempCenter&&(LINI_TempFirst+((int)Math.Round(PRI_dRowNum)-2))>LINI_TempCenter) {
						return;
					}
					PRI_bCurrOutside=true;
				}
				if (PRI_iToGo<PRI_iCurr) {
					PRI_iCurr--;
				}else if (PRI_iToGo>PRI_iCurr) {
					PRI_iCurr++;
				}else {
					PRI_bCurrOutside=false;
					return;
				}
				// A pending center request replaces the scroll step with one DoPositionLTP call,
				// then clears itself.
				if (PRI_bDoCenter) {
					DoPositionLTP();
					PRI_bDoCenter=false;
					return;
				}
				// The range check keeps the DataRows index valid.
				if (PRI_iCurr>=0&&PRI_iCurr<PRI_iRows) {
					PRI_oGrid.FirstVisibleRow=(Row)PRI_oGrid.DataRows[PRI_iCurr];
				}
				if (PRI_oToolTip.Active) {
					ShowToolTip();
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}

		/// <summary>
		/// When the form is frozen and the truncated second-of-day equals PRI_iFreezeAt, this
		/// repositions on the last traded price and calls ToggleFrozen(true).
		/// </summary>
		private bool RevalidateFreezeAt() {
			try {
				if (!PRI_bFrozen) {
					return false;
				}
				int LINI_TempSeconds=(int)DateTime.Now.TimeOfDay.TotalSeconds;
				if (PRI_iFreezeAt==LINI_TempSeconds) {
					DoPositionLTP();
					ToggleFrozen(true);
					return true;
				}
				return false;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				return false;
			}
		}
		private void doFreezeAt(bool bFrozen)
		{
			try
			{
				int LINI_TempSeconds=(int)DateTime.Now.TimeOfDay.TotalSeconds;
				if (PRI_iFreezeAt==LINI_TempSeconds) {
					DoPositionLTP();
					ToggleFrozen(true);
				} else if (bFrozen) {
					int LINI_TempStart;
					// The freeze window end is PRI_iFreezeAt+PRI_iFreezeFor, wrapped past
					// MP_SEC_DAY. Without wrap (start<end), the form unfreezes when now is outside
					// [start,end). For example, start 36000 and duration 600 give end 36600, so
					// 37000 unfreezes and 36300 stays frozen.
					LINI_TempStart=PRI_iFreezeAt+PRI_iFreezeFor;
					if(LINI_TempStart>MP_SEC_DAY) {
						LINI_TempStart-=MP_SEC_DAY;
					}
					if (PRI_iFreezeAt<LINI_TempStart) {
						if (LINI_TempSeconds<PRI_iFreezeAt||LINI_TempSeconds >= LINI_TempStart) {
							ToggleFrozen(false);
						}
					} else if (LINI_TempSeconds <= PRI_iFreezeAt&&LINI_TempSeconds >= LINI_TempStart) {
						ToggleFrozen(false);
					}
				}
			}
			catch (Exception LOEx_Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}

		protected override void OnTime(String sTime, int iLastSecond) {
			try {
				// Ticks are ignored until the grid handle exists and while the form is being
				// disposed.
				if(!PRI_oGrid.IsHandleCreated) {
					return;
				}
				if(Disposing) {
					return;
				}
				base.OnTime(sTime, iLastSecond);
				if (PRI_oToday!=null) {
					MP LOMP_TempOut;
					// On a day change with no TPOs yet, only the title and stored day are
					// refreshed. Otherwise a new MP column bar is added, and PRI_iToday is not
					// updated here.
					if (PRI_iToday!=DateTime.Now.Day) {
						if(PRI_oToday.PRI_iTPOCount==0) {
							UpdateTodayTitle();
							PRI_iToday=DateTime.Now.Day;
						}else{
							AddMPColumnNewBar(out LOMP_TempOut);
						}
					}
				}

        if (PRI_oAnalytics.PRI_oChkAutoCenter.Checked) {
          FluctuateLadder();
        }
        // Depth is shown again once the mouse leaves the grid's display rectangle.
        if (!PRI_oGrid.DisplayRectangle.Contains(PRI_oGrid.PointToClient(MousePosition)) && !PRI_bShowDepth) {
          ShowHideDepth(true);
        }
        // PRI_iStatus counts ticks after a status message. Starting from 0, the fourth tick makes
        // it 4, which restores the book-type text and sets it back to -1, the idle value.
        if (PRI_iStatus!=-1) {
					++PRI_iStatus;
					if (PRI_iStatus>3) {
						switch (PRI_oBookType) {
							case BookType.ImplicitOnly:
								PRI_oLblStatus.Text="Implicit Book";
								break;
							case BookType.ExplicitOnly:
								PRI_oLblStatus.Text="Explicit Book";
								break;
							default:
								PRI_oLblStatus.Text=String.Empty;
								break;
						}
						PRI_iStatus=-1;
					}
				}
				// The mode text toggles between shown and blank on each tick.
				if (PRI_bBlink) {
					if (PRI_bBlinkOnOff) {
						PRI_oSbpMode.Text=PRI_sMode;
						PRI_oTsMode.Text=PRI_sMode;
					} else {
						PRI_oSbpMode.Text=String.Empty;
						PRI_oTsMode.Text=String.Empty;
					}
					PRI_bBlinkOnOff=!PRI_bBlinkOnOff;
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}

		protected override void OnStatusChange(int iStatus, int iType, String sMessage) {
			try {
				// Status 3 and status 4 both mark a broadcast disconnect only for type 0. The base
				// handler runs in every case.
				switch (iStatus) {
				case 3:
					if (iType == 0)
					{
						OnDisconnectBRD();
					}
					break;
				case 4:
					if (iType == 0)
					{
						OnDisconnectBRD();
					}
					break;
				}				
				base.OnStatusChange(iStatus,iType,sMessage);
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void OnDisconnectBRD() {
			try {
				PRI_bFirstTime2=true;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void SelectAccount() {
			try {
				PRI_oCbAccounts.Select();
				PRI_oCbAccounts.Focus();
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void ShowAddContract() {
			try {
				// The dialog is non-modal and owned by this form, and its symbol choice is routed
				// to AddSymbol1.
				AddContract LOAC_TempOpen=new AddContract();
				LOAC_TempOpen.Owner=this;
				LOAC_TempOpen.OnSelectSymbol=new AddContract.SelectSymbol(AddSymbol1);
				LOAC_TempOpen.Select();
				LOAC_TempOpen.Focus();
				LOAC_TempOpen.Show();
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		protected void SetIBId(String sIBId) {
			try {
				if (sIBId==PRI_sIBId) {
					return;
				}
				PRI_sIBId=sIBId;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		protected bool SetExchKey(String sExchange) {
			try {
				// The IB id is refreshed from the account key before the key is built.
				SetIBId(EZPlaceOrder.GetIBId(PRI_sAccKey));
				String LSTR_TempKey;
				// The key is null when either the IB id or the exchange is null. Otherwise it
				// combines the FCM id, IB id and exchange. The method returns true only when the
				// key changed.
				if(PRI_sIBId==null||sExchange==null) {
					LSTR_TempKey=null;
				}else{
					LSTR_TempKey=AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID,PRI_sIBId,sExchange);
				}
				if (PRI_sExchKey!=LSTR_TempKey) {
					PRI_sExchKey=LSTR_TempKey;
					return true;
				}
				return false;
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
				return false;
			}
		}
		private void SetNmDecimals(String sToken) {
			try {
				// With no token, the quantity editors take whole numbers in steps of 1.
				if(MainFrame.IsEmpty(sToken)) {
					PRI_oNuQty.SetDecimals(0,1);
					Def.PRI_oNmMaxShowQty.SetDecimals(0,1);
					SetDefaultNumPad(1);
					if(PRI_oOBOrder!=null) {
						PRI_oOBOrder.PRI_oNmOrder.SetDecimals(0,1);
					}
					return;
				}
				MarketRecord LOMR_TempRecord;
				// A token that is missing from the store leaves the editors unchanged.
				if (!AppMain.PUB_oMarketStore.Contains(sToken, out LOMR_TempRecord))
				{
					return;
				}

        // An equity with a volume increment of exactly 1 steps by 100, and its numpad defaults to
        // 100. Other records use their own precision and increment.
        if(LOMR_TempRecord.VolIncrement==decimal.One&&LOMR_TempRecord.Get(29)=="Equity") {
					PRI_oNuQty.SetDecimals(LOMR_TempRecord.VolPrecision,(decimal)100);
					Def.PRI_oNmMaxShowQty.SetDecimals(LOMR_TempRecord.VolPrecision,(decimal)100);
					if(PRI_oOBOrder!=null) {
						PRI_oOBOrder.PRI_oNmOrder.SetDecimals(LOMR_TempRecord.VolPrecision,(decimal)100);
					}
					SetDefaultNumPad(100);
					return;
				}
				SetDefaultNumPad(1);
				PRI_oNuQty.SetDecimals(LOMR_TempRecord.VolPrecision,LOMR_TempRecord.VolIncrement);
				Def.PRI_oNmMaxShowQty.SetDecimals(LOMR_TempRecord.VolPrecision,LOMR_TempRecord.VolIncrement);
				if(PRI_oOBOrder!=null) {
					PRI_oOBOrder.PRI_oNmOrder.SetDecimals(LOMR_TempRecord.VolPrecision,LOMR_TempRecord.VolIncrement);
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
		private void ProcessToken(String sTokenText, bool bForceUpdate) {
			try {
				String LSTR_TempExch=String.Empty;
				String LSTR_TempSym=String.Empty;
				String LSTR_TempToken=String.Empty;
				bool LBOOL_TempInvalid=false;
				
				// Text equal to the text box's Tag is skipped unless the update is forced.
				if(!bForceUpdate && PRI_oTxtSymbol.Tag as String==sTokenText) {
					return;
				}
				MarketRecord LOMR_TempRecord;
				if (!MainFrame.IsEmpty(sTokenText)) {
					// The text must split into exactly two non-empty parts, symbol then exchange.
					// The token is generated exchange-first.
					String[] LOSA_TempParsed=MainFrame.Split(sTokenText);
					if(LOSA_TempParsed.Length==2) {
						LSTR_TempSym=LOSA_TempParsed[0];
						LSTR_TempExch=LOSA_TempParsed[1];
						if (LSTR_TempSym.Length==0||LSTR_TempExch.Length==0) {
							LBOOL_TempInvalid=true;
						}
					} else {
						LBOOL_TempInvalid=true;
					}
				}
				if (!LBOOL_TempInvalid && !MainFrame.IsEmpty(sTokenText)) {
					LSTR_TempToken = AppMain.generateToken(LSTR_TempExch, LSTR_TempSym);
				}
				// The old symbol is unsubscribed before a reset or a load from the market store. A
				// symbol search leaves that to AddSymbol1 when it answers.
				if (!MainFrame.IsEmpty(PRI_sSymbol) && (MainFrame.IsEmpty(LSTR_TempToken) || AppMain.PUB_oMarketStore.Contains(LSTR_TempToken, out LOMR_TempRecord))){
					ChangeSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.UnSubscribe);
				}
				// Both empty and malformed text reset the screen. The flag tells ResetScreen which
				// of the two cases it is.
				if (MainFrame.IsEmpty(sTokenText))
				{
					ResetScreen(LBOOL_TempInvalid);
				}
				else if (LBOOL_TempInvalid)
				{
					ResetScreen(LBOOL_TempInvalid);
				}
				else if (!MainFrame.IsEmpty(LSTR_TempToken))
				{
					if (AppMain.PUB_oMarketStore.Contains(LSTR_TempToken, out LOMR_TempRecord))
					{
						if (LOMR_TempRecord.IsFake())
						{
							PRI_sSymbol = LOMR_TempRecord.RealSymbol;
							PRI_sExchange = LOMR_TempRecord.RealExchange;
							PRI_sToken = AppMain.generateToken(PRI_sExchange, PRI_sSymbol);
						}
						else
						{
							PRI_sSymbol = LSTR_TempSym;
							PRI_sExchange = LSTR_TempExch;
							PRI_sToken = LSTR_TempToken;
						}

						// Unlike AddSymbol1, the display fields come from the typed text rather
						// than from record fields 1 and 0.
						PRI_sSymbolDisplay = LSTR_TempSym;
						PRI_sExchangeDisplay = LSTR_TempExch;
						PRI_sTokenDisplay = AppMain.generateToken(LSTR_TempExch, LSTR_TempSym);
						PRI_sTitle=null;
						PRI_sExpiry =LOMR_TempRecord.Get(2);
						PRI_sSymbolDesc = LOMR_TempRecord.Get(32);
						PRI_bMBOAvailable = String.Compare(LOMR_TempRecord.Get(106), "yes", true) == 0;
						if (!PRI_bMBOAvailable)
						{
							OmneConnDetails.LogIfEnabled("MBO not available for " + PRI_sSymbol);
						}
						PRI_bDispVol = LOMR_TempRecord.Get(73).Length != 0;
						if (LOMR_TempRecord.Get(29) == "Equity")
						{
							PRI_bIsEquity = true;
						}
						else
						{
							PRI_bIsEquity = false;
						}

						AddSymbol2();
            PRI_oCbAccounts.Focus();
					}else if(!PRI_bSymRqSent){
						PRI_bSymRqSent=PRI_oSymbolFinder.FindSymbol(LSTR_TempSym,LSTR_TempExch,null,true,false);
						PRI_oCbAccounts.Focus();
					}
				}
			} catch (Exception LOEx_Ex) {
				AppMain.PUB_oCommonFuns.addToLog(LOEx_Ex);
			}
		}
  }
}
