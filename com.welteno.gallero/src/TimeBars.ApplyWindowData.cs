/*
 * Restores a TimeBars chart window from a saved SvWindowData record and the SvTimeBarData block
 * nested in its ExtendedData slot. ApplyWindowData lets the base form apply the common data first,
 * then copies each extended entry that is not null into a field, a menu check mark or a control,
 * and calls refresh helpers where a value has one. Restoring an unclosed window also brings back
 * symbol, instance and window counts, drawn lines and the saved time filter; a window opened from
 * a new tab only gets account and order defaults from that branch. CopyTrend and
 * GetSvChartType2FromInterval are helpers used during that pass, and SetWindowParams runs last.
 * Any exception is logged and ends the restore wherever it happened.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using com.prideren.omne.om;
using com.welteno.gallero;

namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify , com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb
	{
		/// <summary>
		/// Unboxing casts such as (int) or (bool) need the stored object to be exactly that type,
		/// so a saved entry of another type throws InvalidCastException, which the catch at the end
		/// logs, leaving every later setting, SetWindowParams included, unapplied.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{							
				// If the ExtendedData slot is null this cast yields null, and the first index
				// below throws, which the outer catch logs with nothing beyond the base data
				// applied.
				SvTimeBarData oExtenData = (SvTimeBarData)oSvData[SvWindowDataPos.ExtendedData];
	
				// The base form applies the shared window data before any chart-specific value is
				// touched.
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);
	
                // Saved grid layout goes to PRI_oGdU together with the whole window data; without
                // one, InitGridU builds the grid from scratch.
                if (oExtenData[SvTimeBarDataPos.Grid] != null)
                {
					PRI_oGdU.InitGrid((SvGridData)oExtenData[SvTimeBarDataPos.Grid], oSvData);
                }
                else
                {
					InitGridU();
                }

                // The series grid has no fallback: when nothing was saved the price info panel
                // keeps its current grid.
                if (oExtenData[SvTimeBarDataPos.SeriesGrid] != null)
                {
					PRI_oPriceInfo.SetSeriesGridData((SvGridData)oExtenData[SvTimeBarDataPos.SeriesGrid], oSvData);
                }

                // Compact mode is only ever switched on here; a saved false or a missing entry
                // leaves the panel as it is.
                if (oExtenData[SvTimeBarDataPos.PriceInfoCompactMode] != null && (bool)oExtenData[SvTimeBarDataPos.PriceInfoCompactMode] == true)
                    PRI_oPriceInfo.ToggleCompact(true, true);

                if (bIsUnclosedWindow == false)
                {   //from a new tab, second window
                    if (oExtenData[SvTimeBarDataPos.Account] != null)
                    {
                        // The saved account key is kept only if the account store still holds it
                        // and it is not inactive; otherwise the key is reset to null so later code
                        // sees no account.
                        PRI_sAccKey = (string)oExtenData[SvTimeBarDataPos.Account];
                        if (AppMain.PUB_oAccountStore.Contains(PRI_sAccKey)
                            && AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey) == false)
                        {
                            // Selects the account in the combo box by its formatted id, then calls
                            // EnDisAccountSelection(false) and SetAccountCurrency for that
                            // account.
                            PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                            EnDisAccountSelection(false);
                            SetAccountCurrency();
                        }
                        else
                        {
                            PRI_sAccKey = null;
                        }
                    }

                    // Order duration, default quantity and order size land in the PRI_*Sv* fields;
                    // they are stored only, with no control updated at this point.
                    if (oExtenData[SvTimeBarDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oExtenData[SvTimeBarDataPos.OrderDuration];

                    if (oExtenData[SvTimeBarDataPos.DefaultQty] != null)
                        PRI_mSvDefQty = (decimal)oExtenData[SvTimeBarDataPos.DefaultQty];

                    if (oExtenData[SvTimeBarDataPos.OrderSize] != null)
                        PRI_mSvQty = (decimal)oExtenData[SvTimeBarDataPos.OrderSize];

                    if (oExtenData[SvTimeBarDataPos.Bracket] != null)
                    {
                        // Bracket is both stored and pushed into the bracket combo box, so the
                        // saved string must match one of its items to show as selected.
                        PRI_sBracket = (string)oExtenData[SvTimeBarDataPos.Bracket];
                        PRI_oCbBracket.SelectedItem = PRI_sBracket;
                    }

                    // The show-max flag and its quantity are read as separate entries, so either
                    // can be restored without the other.
                    if (oExtenData[SvTimeBarDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oExtenData[SvTimeBarDataPos.UseShowMaxQty];

                    if (oExtenData[SvTimeBarDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oExtenData[SvTimeBarDataPos.ShowMaxQty];

                    // Route and trading venue are kept only as strings in the PRI_sSv fields.
                    if (oExtenData[SvTimeBarDataPos.Route] != null)
                        PRI_sSvRoute = (string)oExtenData[SvTimeBarDataPos.Route];

                    if (oExtenData[SvTimeBarDataPos.TradingVenue] != null)
                        PRI_sSvVenue = (string)oExtenData[SvTimeBarDataPos.TradingVenue];
                }
                else
                {   //from unclosed window, first window 

                	// The saved InstanceCount is cast without a null check, so it must be present
                	// as an int here. The shared counter only ever rises: current 3 with saved 5
                	// becomes 5, while saved 2 leaves it at 3.
                	if( PUB_iInstanceCount < (int)oExtenData[SvTimeBarDataPos.InstanceCount] )
     					PUB_iInstanceCount = (int)oExtenData[SvTimeBarDataPos.InstanceCount];

                    // A saved window count is used directly; otherwise the count is parsed out of
                    // the saved window text by ExtractWindowCountFromText.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    else
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text])); 

                    // The exchange is read only when a symbol was saved, and both go into PRI_sSv
                    // fields, not the live symbol.
                    if (oExtenData[SvTimeBarDataPos.Symbol] != null)    
                    {
                    
                        PRI_sSvExchange = (string)oExtenData[SvTimeBarDataPos.Exchange];
                        PRI_sSvSymbol = (string)oExtenData[SvTimeBarDataPos.Symbol];
	                }	
 

                    if (oExtenData[SvTimeBarDataPos.MainSeriesHidden] != null)
                    {
                        // Only a true value changes the menu; a saved false leaves the check mark
                        // of PRI_oMnuHideMainSeries untouched.
                        PRI_bMainSeriesHidden = (bool)oExtenData[SvTimeBarDataPos.MainSeriesHidden];

                        //refer to MainFrame.CreateAndDisplayWindowFromConfig, hide the series without actual count, this boolean is just to remind the menu
                        if (PRI_bMainSeriesHidden)
                            PRI_oMnuHideMainSeries.Checked = true;


                    }

                    if (oExtenData[SvTimeBarDataPos.StaleWindow] != null)   //for server
                    {
                        // PRI_bStaleWindow is taken as saved when present and left unchanged
                        // otherwise.
                        PRI_bStaleWindow = (bool)oExtenData[SvTimeBarDataPos.StaleWindow];                        
                    }

                    // Same account check as the other branch: a key missing from the store or
                    // inactive is cleared to null.
                    if (oExtenData[SvTimeBarDataPos.Account] != null)
                    {
                        PRI_sAccKey = (string)oExtenData[SvTimeBarDataPos.Account];
                        if (AppMain.PUB_oAccountStore.Contains(PRI_sAccKey)
                            && AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey) == false)
                        {
                            PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                            EnDisAccountSelection(false);
                            SetAccountCurrency();
                        }
                        else
                        {
                            PRI_sAccKey = null;
                        }
                    }

                    // The order defaults below are restored the same way as in the other branch,
                    // into the same fields.
                    if (oExtenData[SvTimeBarDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oExtenData[SvTimeBarDataPos.OrderDuration];

                    if (oExtenData[SvTimeBarDataPos.DefaultQty] != null)
                        PRI_mSvDefQty = (decimal)oExtenData[SvTimeBarDataPos.DefaultQty];

                    if (oExtenData[SvTimeBarDataPos.OrderSize] != null)
                        PRI_mSvQty = (decimal)oExtenData[SvTimeBarDataPos.OrderSize];

                    if (oExtenData[SvTimeBarDataPos.Bracket] != null)
                    {
                        PRI_sBracket = (string)oExtenData[SvTimeBarDataPos.Bracket];
                        PRI_oCbBracket.SelectedItem = PRI_sBracket;
                    }

                    if (oExtenData[SvTimeBarDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oExtenData[SvTimeBarDataPos.UseShowMaxQty];

                    if (oExtenData[SvTimeBarDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oExtenData[SvTimeBarDataPos.ShowMaxQty];

                    if (oExtenData[SvTimeBarDataPos.Route] != null)
                        PRI_sSvRoute = (string)oExtenData[SvTimeBarDataPos.Route];

                    if (oExtenData[SvTimeBarDataPos.TradingVenue] != null)
                        PRI_sSvVenue = (string)oExtenData[SvTimeBarDataPos.TradingVenue];

                    // Per-symbol indicator lines are handed to SetLinesByFieldData; the as-cast
                    // passes null if the entry is not an ArrayList.
                    if (oExtenData[SvTimeBarDataPos.IndBySymbol] != null)
                        SetLinesByFieldData(oExtenData[SvTimeBarDataPos.IndBySymbol] as ArrayList);

                    // The saved dictionary object itself becomes PRI_oSymbolByLine, replacing the
                    // current map rather than merging into it.
                    if (oExtenData[SvTimeBarDataPos.SymbolByLine] != null)
                        PRI_oSymbolByLine = (Dictionary<string, string>)oExtenData[SvTimeBarDataPos.SymbolByLine];

                    // Inverted lines likewise replace PRI_oInvLines wholesale.
                    if (oExtenData[SvTimeBarDataPos.InvertedLines] != null)
                        PRI_oInvLines = (Dictionary<string, string>)oExtenData[SvTimeBarDataPos.InvertedLines];

                    // Trend lines, unlike the two maps above, are merged into the existing
                    // PRI_oTrendLines by CopyTrend.
                    if (oExtenData[SvTimeBarDataPos.TrendLines] != null)
                        CopyTrend(oExtenData[SvTimeBarDataPos.TrendLines]);
                    // The two Ssboe bounds are restored one by one, so a saved From without a To
                    // leaves the old To in place.
                    if (oExtenData[SvTimeBarDataPos.SsboeFrom] != null) PRI_iSsboeFrom = (int)oExtenData[SvTimeBarDataPos.SsboeFrom];
                    if (oExtenData[SvTimeBarDataPos.SsboeTo] != null) PRI_iSsboeTo = (int)oExtenData[SvTimeBarDataPos.SsboeTo];
                    // The saved list of VWAP lines replaces PRI_oCIVWAP as the same object.
                    if (oExtenData[SvTimeBarDataPos.VWAPLines] != null) PRI_oCIVWAP = (List<string>)oExtenData[SvTimeBarDataPos.VWAPLines];
				}            
                

                // From here on both kinds of window restore the same settings.
                if (oExtenData[SvTimeBarDataPos.ConfirmOrder] != null)
                        Def.PRI_oChkOrderConfirm.Checked = (bool)oExtenData[SvTimeBarDataPos.ConfirmOrder];                        

				// Only the value 1 checks the touch-limit radio button; 0 or any other number
				// leaves the radio group as it is.
				if (oExtenData[SvTimeBarDataPos.TouchLimit] != null && (int)oExtenData[SvTimeBarDataPos.TouchLimit] == 1)
					Def.PRI_oRdTouchLimit.Checked = true;

				// Stop-limit follows the same rule: 1 checks its radio, other values do nothing.
				if (oExtenData[SvTimeBarDataPos.StopLimit] != null && (int)oExtenData[SvTimeBarDataPos.StopLimit] == 1)
					Def.PRI_oRdStopLimit.Checked = true;

				// Here the test is reversed: a saved 0 checks the static bracket radio, any other
				// value leaves it.
				if (oExtenData[SvTimeBarDataPos.DynamicBracket] != null && (int)oExtenData[SvTimeBarDataPos.DynamicBracket] == 0)
					Def.PRI_oRdBracketStatic.Checked = true;

				// A true flag opens the trade bar through ToggleTrade(true) and ticks its check
				// box; false leaves the trade bar as it is.
				if (oExtenData[SvTimeBarDataPos.TradeBar] != null && (bool)oExtenData[SvTimeBarDataPos.TradeBar])
				{
					ToggleTrade(true);
					PRI_oChkShowTrade.Checked = true; 
				}

				if (oExtenData[SvTimeBarDataPos.IsOpenPNL] != null)
					PRI_bIsOpenPNL = (bool)oExtenData[SvTimeBarDataPos.IsOpenPNL];
					
				if (oExtenData[SvTimeBarDataPos.PNLDisplay]!= null)
				{
					// The stored int is cast to the PNLDisplay enum before SetPNLDisplay(false)
					// applies it.
					PRI_oPNLDisplay = (PNLDisplay)((int)oExtenData[SvTimeBarDataPos.PNLDisplay]);
					SetPNLDisplay( false );
				}

				if (oExtenData[SvTimeBarDataPos.BalDisplay]!= null)
				{
					// Balance display is restored the same way as PNL display, from an int to
					// BalanceDisplay.
					PRI_oBalDisplay = (BalanceDisplay)((int)oExtenData[SvTimeBarDataPos.BalDisplay]);
					SetBalDisplay( false );
				}
				
				// The vertical and horizontal grid flags each drive their own menu check mark.
				if (oExtenData[SvTimeBarDataPos.VtGrid] != null)
				{
					PRI_bVtGrid = (bool)oExtenData[SvTimeBarDataPos.VtGrid];
					PRI_oMnuGridVt.Checked = PRI_bVtGrid;
				}
				
				if (oExtenData[SvTimeBarDataPos.HzGrid] != null)
				{
					PRI_bHzGrid = (bool)oExtenData[SvTimeBarDataPos.HzGrid];
					PRI_oMnuGridHz.Checked = PRI_bHzGrid;
				}

				// PRI_iLookBack set here is the value later passed to SetDefaultLookBack when no
				// ChartType2 was saved.
				if (oExtenData[SvTimeBarDataPos.LookBack]!= null)
					PRI_iLookBack = (int)oExtenData[SvTimeBarDataPos.LookBack];
				
				if (oExtenData[SvTimeBarDataPos.Interval] != null)
				{
					// The saved interval is forwarded to the price info panel with the current
					// PRI_bSecond; the saved IsSecond entry is read further down.
					PRI_iInterval = (int)oExtenData[SvTimeBarDataPos.Interval];
					PRI_oPriceInfo.SetInterval(PRI_iInterval, PRI_bSecond);
				}

				if (oExtenData[SvTimeBarDataPos.PriceStyle] != null)
					PRI_iPriceStyle  = (int)oExtenData[SvTimeBarDataPos.PriceStyle];

				if (oExtenData[SvTimeBarDataPos.SeriesType]!= null)
				{
					PRI_iSeriesType = (int)oExtenData[SvTimeBarDataPos.SeriesType];
					
					// A saved series type of -1 is replaced with 501; any other value is kept as
					// saved.
					if (PRI_iSeriesType == -1)
						PRI_iSeriesType = 501;
                }
                
               if (oExtenData[SvTimeBarDataPos.ThreeDStyle]!= null)
                {
                	PRI_bThreeDStyle = (bool)oExtenData[SvTimeBarDataPos.ThreeDStyle];
                	PRI_oMnu3D.Checked = PRI_bThreeDStyle;
                }

                if (oExtenData[SvTimeBarDataPos.WickWidth] != null)
					PRI_iWickWidth = (int)oExtenData[SvTimeBarDataPos.WickWidth];

                if (oExtenData[SvTimeBarDataPos.RightDrawingSpace] != null)
					PRI_iRightDrawingSpace = (int)oExtenData[SvTimeBarDataPos.RightDrawingSpace];
				
				// The saved alignment is always stored, but only 1 switches the menus to left; any
				// other value leaves both alignment menus as they were.
				if (oExtenData[SvTimeBarDataPos.ScaleAlign] != null)
				{
					PRI_iScaleAlign = (int)oExtenData[SvTimeBarDataPos.ScaleAlign];
					if (PRI_iScaleAlign == 1)
					{
						PRI_oMnuScaleAlignLeft.Checked = true;
						PRI_oMnuScaleAlignRight.Checked = false;
                    }
				}

				// The colour entries below are stored in fields only; nothing here repaints with
				// them.
				if (oExtenData[SvTimeBarDataPos.UpColor] != null)
					PRI_oUpColor = (Color)oExtenData[SvTimeBarDataPos.UpColor];

				if (oExtenData[SvTimeBarDataPos.DownColor] != null)
					PRI_oDownColor = (Color)oExtenData[SvTimeBarDataPos.DownColor];

				if (oExtenData[SvTimeBarDataPos.WickColor] != null)
					PRI_oWickColor = (Color)oExtenData[SvTimeBarDataPos.WickColor];

				if (oExtenData[SvTimeBarDataPos.TickerColor] != null)
					PRI_oTickerColor = (Color)oExtenData[SvTimeBarDataPos.TickerColor];

                if (oExtenData[SvTimeBarDataPos.HzSeparators] != null)
                {
                    PRI_bHzSeparators = (bool)oExtenData[SvTimeBarDataPos.HzSeparators];
                    PRI_oMnuPanelSep.Checked = PRI_bHzSeparators;
                }

				if (oExtenData[SvTimeBarDataPos.ChartGridColor] != null)
					PRI_oChartGridColor = (Color)oExtenData[SvTimeBarDataPos.ChartGridColor];

                if (oExtenData[SvTimeBarDataPos.ChartForeColor] != null)
                    PRI_oChartForeColor = (Color)oExtenData[SvTimeBarDataPos.ChartForeColor];

                if (oExtenData[SvTimeBarDataPos.ChartBackColor] != null)
                    PRI_oChartBackColor = (Color)oExtenData[SvTimeBarDataPos.ChartBackColor];

                if (oExtenData[SvTimeBarDataPos.ChartGradientTop] != null)
					PRI_oChartGradientTop = (Color)oExtenData[SvTimeBarDataPos.ChartGradientTop];

				if (oExtenData[SvTimeBarDataPos.ChartGradientBottom] != null)
					PRI_oChartGradientBottom = (Color)oExtenData[SvTimeBarDataPos.ChartGradientBottom];

                if (oExtenData[SvTimeBarDataPos.ChartDrawingColor] != null)
                {
					PRI_oChartDrawingColor = (Color)oExtenData[SvTimeBarDataPos.ChartDrawingColor];
					// The drawing colour is also shown as the text colour of its menu item.
					PRI_oMnuDrawingColor.ForeColor = PRI_oChartDrawingColor;
                }
                
				if (oExtenData[SvTimeBarDataPos.DisplayTitles] != null)
				{
					PRI_bDisplayTitles = (bool)oExtenData[SvTimeBarDataPos.DisplayTitles];
					PRI_oMnuDisplayTitles.Checked = PRI_bDisplayTitles;
				}

				// The apply-max check box and the record count are independent entries.
				if (oExtenData[SvTimeBarDataPos.ApplyMaxRecords] != null)
					PRI_oChkMax.Checked = (bool)oExtenData[SvTimeBarDataPos.ApplyMaxRecords];

				if (oExtenData[SvTimeBarDataPos.MaxRecords] != null)
				{
					// PRI_iVisibleRecords goes into PRI_oNmMax and UpdateMaxText then runs with
					// the new count.
					PRI_iVisibleRecords = (int)oExtenData[SvTimeBarDataPos.MaxRecords];
					PRI_oNmMax.Value = PRI_iVisibleRecords;
					UpdateMaxText();
				}

                // Only a saved false is acted on, clearing both the flag and its check box; a
                // saved true or missing entry keeps whatever was already set.
                if (oExtenData[SvTimeBarDataPos.HideEmptyBars] != null && (bool)oExtenData[SvTimeBarDataPos.HideEmptyBars] == false)
                {
                    PRI_bHideEmpties = false;
                    PRI_oChkHideEmptyBars.Checked = false;
                }

                if (oExtenData[SvTimeBarDataPos.ApplyTimeFilter] != null)
                {
                    // The filter flag is mirrored into the time filter check box and copied to
                    // PRI_bSvFilterTime.
                    PRI_bFilterTime = (bool)oExtenData[SvTimeBarDataPos.ApplyTimeFilter];
                    PRI_oTmFilter.PRI_oChkFilter.Checked = PRI_bFilterTime;

                    PRI_bSvFilterTime = PRI_bFilterTime;
                }

                ChartType2 eSvChartType2;
                // ChartType2 is fixed here, before any bar-size value is read, and is used only
                // when ChangeChartType runs below. Without a saved one it is derived from
                // PRI_iInterval, which may already hold the saved Interval.
                if (oExtenData[SvTimeBarDataPos.ChartType2] != null)
                    eSvChartType2 = (ChartType2)oExtenData[SvTimeBarDataPos.ChartType2];
                else
                    eSvChartType2 = GetSvChartType2FromInterval(PRI_iInterval);

                if (oExtenData[SvTimeBarDataPos.IsSecond] != null)
                {
                    PRI_bSecond = (bool)oExtenData[SvTimeBarDataPos.IsSecond];
                }


                // Hour, minute and second intervals each refresh their own label once stored.
                if (oExtenData[SvTimeBarDataPos.HourInterval] != null)
                {
					PRI_iHour = (int)oExtenData[SvTimeBarDataPos.HourInterval];
					UpdateHourLabel();
                }

				if (oExtenData[SvTimeBarDataPos.MinuteInterval] != null)
				{
					PRI_iMinute = (int)oExtenData[SvTimeBarDataPos.MinuteInterval];
					UpdateMinuteLabel();
				}

				if (oExtenData[SvTimeBarDataPos.SecondInterval] != null)
				{
					PRI_iSecond = (int)oExtenData[SvTimeBarDataPos.SecondInterval];
					UpdateSecondLabel();
				}

				// The look-back values for each bar kind are plain stores with no label refresh.
				if (oExtenData[SvTimeBarDataPos.LBSecond] != null)
					PRI_iLBSecond = (int)oExtenData[SvTimeBarDataPos.LBSecond];

				if (oExtenData[SvTimeBarDataPos.LBSecond11] != null)
					PRI_iLBSecond11 = (int)oExtenData[SvTimeBarDataPos.LBSecond11];

				if (oExtenData[SvTimeBarDataPos.LBMinute] != null)
					PRI_iLBMinute = (int)oExtenData[SvTimeBarDataPos.LBMinute];

				if (oExtenData[SvTimeBarDataPos.LBHour] != null)
					PRI_iLBHour = (int)oExtenData[SvTimeBarDataPos.LBHour];

				if (oExtenData[SvTimeBarDataPos.LBDaily] != null)
					PRI_iLBDaily = (int)oExtenData[SvTimeBarDataPos.LBDaily];

				if (oExtenData[SvTimeBarDataPos.LBWeek] != null)
					PRI_iLBWeekly = (int)oExtenData[SvTimeBarDataPos.LBWeek];

				if (oExtenData[SvTimeBarDataPos.LBTick] != null)
					PRI_iLBTick = (int)oExtenData[SvTimeBarDataPos.LBTick];

				if (oExtenData[SvTimeBarDataPos.LBRange] != null)
					PRI_iLBRange = (int)oExtenData[SvTimeBarDataPos.LBRange];

				if (oExtenData[SvTimeBarDataPos.LBVolume] != null)
					PRI_iLBVolume = (int)oExtenData[SvTimeBarDataPos.LBVolume];

				if (oExtenData[SvTimeBarDataPos.LBTick1] != null)
					PRI_iLBTick1 = (int)oExtenData[SvTimeBarDataPos.LBTick1];
				
				if (oExtenData[SvTimeBarDataPos.LBRange1] != null)
					PRI_iLBRange1 = (int)oExtenData[SvTimeBarDataPos.LBRange1];
				
				if (oExtenData[SvTimeBarDataPos.LBVolume1] != null)
					PRI_iLBVolume1 = (int)oExtenData[SvTimeBarDataPos.LBVolume1];

                // Range ticks, tick count and volume per bar each update their matching label
                // after being stored.
                if (oExtenData[SvTimeBarDataPos.RangeTicks] != null)
                {
                    PRI_iRangeTicks = (int)oExtenData[SvTimeBarDataPos.RangeTicks];
					UpdateRangeTickLabel();
                }
				
				if (oExtenData[SvTimeBarDataPos.Ticks] != null)
				{
					PRI_iTicks = (int)oExtenData[SvTimeBarDataPos.Ticks];
					UpdateTickLabel();
				}

				if (oExtenData[SvTimeBarDataPos.Volume] != null)
				{
					PRI_iVolume = (int)oExtenData[SvTimeBarDataPos.Volume];
					UpdateVolumeLabel();
				}

                // The chart type is applied after every interval, look-back and bar-size field
                // above has been set, then Daily and the menu text follow from the result.
                if (oExtenData[SvTimeBarDataPos.ChartType] != null)
                {
					ChangeChartType( (ChartType)oExtenData[SvTimeBarDataPos.ChartType], eSvChartType2, true);
					Daily = IsDaily();
					SetMenuText();
                }

                // The null test is on the saved entry, not on eSvChartType2, so this runs whenever
                // the ChartType2 came from GetSvChartType2FromInterval.
                if (oExtenData[SvTimeBarDataPos.ChartType2] == null)
                {//for server
                    SetDefaultLookBack(PRI_iLookBack);
                }

				
				// Failures in the Kagi, Renko and point-and-figure sizes are logged here and skip
				// only the rest of this block; the restore carries on after it.
				try
				{
					// A saved double size wins; the older int entry is used only when the double
					// is missing and the stored object is an int, so any other type leaves the
					// size unchanged.
					if (oExtenData[SvTimeBarDataPos.KagRevSizeD] != null)
					{
						PRI_dKagRevSize = (double)oExtenData[SvTimeBarDataPos.KagRevSizeD];
					}
					else if(oExtenData[SvTimeBarDataPos.KagRevSize] != null && oExtenData[SvTimeBarDataPos.KagRevSize] is int)
					{
						PRI_dKagRevSize = (int)oExtenData[SvTimeBarDataPos.KagRevSize];
					}

					if (oExtenData[SvTimeBarDataPos.KagPcPt] != null)
						PRI_iKagPcPt = (int)oExtenData[SvTimeBarDataPos.KagPcPt];
					
					if (oExtenData[SvTimeBarDataPos.RenBoxSizeD] != null)
					{

						PRI_dRenBoxSize = (double)oExtenData[SvTimeBarDataPos.RenBoxSizeD];
						// The size is truncated to an int only for this test: a saved 0.5 gives 0
						// and becomes 1, while 2.7 gives 2 and stays 2.7.
						if ((int)PRI_dRenBoxSize == 0)
						{
							PRI_dRenBoxSize = 1;
						}

					}
					else if(oExtenData[SvTimeBarDataPos.RenBoxSize] != null && oExtenData[SvTimeBarDataPos.RenBoxSize] is int)
					{
						PRI_dRenBoxSize = (int)oExtenData[SvTimeBarDataPos.RenBoxSize];
					}
					
					if (oExtenData[SvTimeBarDataPos.PFBoxSizeD] != null)
					{

						PRI_dPFBoxSize = (double)oExtenData[SvTimeBarDataPos.PFBoxSizeD];
						// Point-and-figure box size gets the same guard: any saved double whose
						// whole part is 0 becomes 1.
						if ((int)PRI_dPFBoxSize == 0)
						{
							PRI_dPFBoxSize = 1;
						}
					}
					else if(oExtenData[SvTimeBarDataPos.PFBoxSize] != null && oExtenData[SvTimeBarDataPos.PFBoxSize] is int)
					{
						PRI_dPFBoxSize = (int)oExtenData[SvTimeBarDataPos.PFBoxSize];
					}
					
					// PFRevSize, read last, is skipped if any size above threw.
					if (oExtenData[SvTimeBarDataPos.PFRevSize] != null)
						PRI_iPFRevSize = (int)oExtenData[SvTimeBarDataPos.PFRevSize];
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}

				if (oExtenData[SvTimeBarDataPos.TLBLine] != null)
					PRI_iTLBLine = (int)oExtenData[SvTimeBarDataPos.TLBLine];

				if (oExtenData[SvTimeBarDataPos.HideFills] != null)
				{
					// Fills and orders are stored as hide flags, so their show menu items get the
					// inverse value.
					PRI_bHideFills = (bool)oExtenData[SvTimeBarDataPos.HideFills];
					PRI_oMnuShowFills.Checked = (!PRI_bHideFills);
				}

				if (oExtenData[SvTimeBarDataPos.HideOrders] != null)
				{
					PRI_bHideOrders = (bool)oExtenData[SvTimeBarDataPos.HideOrders];
					PRI_oMnuShowOrders.Checked = (!PRI_bHideOrders);
				}

				// Bid, ask, trade and AOFP visibility each set their field and the matching menu
				// check.
				if (oExtenData[SvTimeBarDataPos.ShowBid] != null)
				{
					PRI_bShowBid = (bool)oExtenData[SvTimeBarDataPos.ShowBid];
					PRI_oMnuShowBid.Checked = PRI_bShowBid;
				}
				
				if (oExtenData[SvTimeBarDataPos.ShowAsk] != null)
				{
					PRI_bShowAsk = (bool)oExtenData[SvTimeBarDataPos.ShowAsk];
					PRI_oMnuShowAsk.Checked = PRI_bShowAsk;
				}
				
				if (oExtenData[SvTimeBarDataPos.ShowTrd] != null)
				{
					PRI_bShowTrd = (bool)oExtenData[SvTimeBarDataPos.ShowTrd];
					PRI_oMnuShowTrd.Checked = PRI_bShowTrd;
				}

				if (oExtenData[SvTimeBarDataPos.ShowAOFP] != null)
				{
					PRI_bShowAOFP = (bool)oExtenData[SvTimeBarDataPos.ShowAOFP];
					PRI_oMnuShowAOFP.Checked = PRI_bShowAOFP;
				}

				// Weight, colour and style for each line are stored separately, so any one can be
				// missing without affecting the others.
				if (oExtenData[SvTimeBarDataPos.BidWeight] != null)
					PRI_iBidWeight = (int)oExtenData[SvTimeBarDataPos.BidWeight];
				
				if (oExtenData[SvTimeBarDataPos.BidColor] != null)
					PRI_oBidColor = (Color)oExtenData[SvTimeBarDataPos.BidColor];

				if (oExtenData[SvTimeBarDataPos.BidStyle] != null)
					PRI_iBidStyle = (int)oExtenData[SvTimeBarDataPos.BidStyle];
				
				if (oExtenData[SvTimeBarDataPos.TrdWeight] != null)
					PRI_iTrdWeight = (int)oExtenData[SvTimeBarDataPos.TrdWeight];
				
				if (oExtenData[SvTimeBarDataPos.TrdColor] != null)
					PRI_oTrdColor = (Color)oExtenData[SvTimeBarDataPos.TrdColor];

				if (oExtenData[SvTimeBarDataPos.TrdStyle] != null)
					PRI_iTrdStyle= (int)oExtenData[SvTimeBarDataPos.TrdStyle];
				
				if (oExtenData[SvTimeBarDataPos.AskWeight] != null)
					PRI_iAskWeight = (int)oExtenData[SvTimeBarDataPos.AskWeight];
				
				if (oExtenData[SvTimeBarDataPos.AskColor]!= null)
					PRI_oAskColor = (Color)oExtenData[SvTimeBarDataPos.AskColor];

				if (oExtenData[SvTimeBarDataPos.AskStyle]!= null)
					PRI_iAskStyle = (int)oExtenData[SvTimeBarDataPos.AskStyle];
				
				if (oExtenData[SvTimeBarDataPos.AOFPWeight] != null)
					PRI_iAOFPWeight = (int)oExtenData[SvTimeBarDataPos.AOFPWeight];
				
				if (oExtenData[SvTimeBarDataPos.AOFPColor]!= null)
					PRI_oAOFPColor = (Color)oExtenData[SvTimeBarDataPos.AOFPColor];

				if (oExtenData[SvTimeBarDataPos.AOFPStyle]!= null)
					PRI_iAOFPStyle = (int)oExtenData[SvTimeBarDataPos.AOFPStyle];
				
				// The saved retracement list and the per-line retracement map replace the current
				// ones as the same objects.
				if (oExtenData[SvTimeBarDataPos.Retracements]!= null)
					PRI_oRetracement = (SortedList<double, string>)oExtenData[SvTimeBarDataPos.Retracements];

                if (oExtenData[SvTimeBarDataPos.RetraceList] != null)
                    PRI_oRetraceList = (Dictionary<string, SortedList<double, string>>)oExtenData[SvTimeBarDataPos.RetraceList];

				if (oExtenData[SvTimeBarDataPos.LineStyle] != null)
                {
					// The order line style is stored, then SetLineStyleMenuItem updates
					// PRI_oMnuOrderStyle with it.
					PRI_oOrderStyle = (LineStyle)oExtenData[SvTimeBarDataPos.LineStyle];
                    SetLineStyleMenuItem(PRI_oMnuOrderStyle, PRI_oOrderStyle);
                }

				// Fill and order price hiding each set their field and a check mark with the same
				// sense, unlike the show menus above.
				if (oExtenData[SvTimeBarDataPos.HideFillPrices] != null)
				{
					PRI_bHideFillPrices = (bool)oExtenData[SvTimeBarDataPos.HideFillPrices];
					PRI_oMnuHideFillPrice.Checked = PRI_bHideFillPrices;
				}
				
				if (oExtenData[SvTimeBarDataPos.HideOrderPrices]!= null)
				{
					PRI_bHideOrderPrices = (bool)oExtenData[SvTimeBarDataPos.HideOrderPrices];
					PRI_oMnuHideOrderPrice.Checked = PRI_bHideOrderPrices;
				}

				// A saved time filter is restored only for an unclosed window; a new tab always
				// gets the window's own setup from SetUpTimeFilter.
				if(bIsUnclosedWindow)
				{
                    // Both bounds must be present; if either is missing, SetUpTimeFilter runs
                    // instead.
                    if (oExtenData[SvTimeBarDataPos.TimeFrom] != null && oExtenData[SvTimeBarDataPos.TimeTo] != null)
                    {
                        PRI_iSecondsFrom = (int)oExtenData[SvTimeBarDataPos.TimeFrom];
                        PRI_iSecondsTo = (int)oExtenData[SvTimeBarDataPos.TimeTo];
						// Each bound is rebased by GetSecondsFromMidnight with the saved time
						// zone, which the as-cast turns into null when missing or not a string.
						PRI_iSecondsFrom = GetSecondsFromMidnight(PRI_iSecondsFrom, oExtenData[SvTimeBarDataPos.TimeZone] as string);
                        PRI_iSecondsTo = GetSecondsFromMidnight(PRI_iSecondsTo, oExtenData[SvTimeBarDataPos.TimeZone] as string);
                        // InitValidation runs before ApplyTimeFilter, once both converted bounds
                        // are stored.
                        InitValidation();
                        ApplyTimeFilter();

						// PRI_bSvTimeZone marks that the filter came from saved data.
						PRI_bSvTimeZone = true;

						// DisableResetTime is read only on this path, so a window without saved
						// bounds keeps its current value.
						if (oExtenData[SvTimeBarDataPos.DisableResetTime] != null)
							PRI_bDisableResetTime = (bool)oExtenData[SvTimeBarDataPos.DisableResetTime];
					}
                    else
                        SetUpTimeFilter();
                }
				else
                	SetUpTimeFilter();

				if((MainFrame.CompareRetrievedVersion(oSvData[SvWindowDataPos.Version] as string, "10.16.0.0")<=0) &&
					oExtenData[SvTimeBarDataPos.ChartData] != null) //server deprecated the ChartData after 10.15
				{
					PRI_oSvRawData = (byte[])oExtenData[SvTimeBarDataPos.ChartData];
				}

                // Each panel's bottom gradient colour is read without a check whenever its top
                // colour exists, so the pair must be saved together.
                if (oExtenData[SvTimeBarDataPos.BarGradientTop] != null)
                {
					// The background image is cleared before the two gradient colours are set;
					// SetBorder runs only for this panel.
					PRI_oPnlChartTool2.BackgroundImage = null;
					PRI_oPnlChartTool2.GradientColor1 = (Color)oExtenData[SvTimeBarDataPos.BarGradientTop];
					PRI_oPnlChartTool2.GradientColor2 = (Color)oExtenData[SvTimeBarDataPos.BarGradientBottom];
					SetBorder();
				}

				if (oExtenData[SvTimeBarDataPos.TradebarGradientTop] != null)
                {
					PRI_oPnlTrade.BackgroundImage = null;
					PRI_oPnlTrade.GradientColor1 = (Color)oExtenData[SvTimeBarDataPos.TradebarGradientTop];
					PRI_oPnlTrade.GradientColor2 = (Color)oExtenData[SvTimeBarDataPos.TradebarGradientBottom];
				}

				if (oExtenData[SvTimeBarDataPos.WindowGradientTop] != null)
                {
					PRI_oPnlControls.BackgroundImage = null;
					PRI_oPnlControls.GradientColor1 = (Color)oExtenData[SvTimeBarDataPos.WindowGradientTop];
					PRI_oPnlControls.GradientColor2 = (Color)oExtenData[SvTimeBarDataPos.WindowGradientBottom];
				}

                // Both always-show menu items take the same flag.
                if (oExtenData[SvTimeBarDataPos.AlwaysShowPriceInfo] != null)
                {
                    PRI_bShowPriceInfo = (bool)oExtenData[SvTimeBarDataPos.AlwaysShowPriceInfo];
                    PRI_oMnuAlwaysShow.Checked = PRI_bShowPriceInfo;
                    PRI_oMnuAlwaysShow2.Checked = PRI_bShowPriceInfo;
                }

                if (oExtenData[SvTimeBarDataPos.PriceInfoLocation] != null)
                {
                    // The location is kept in PRI_oSvPriceInfoLocation and also moved onto the
                    // price info panel at once.
                    PRI_oSvPriceInfoLocation = (Point)oExtenData[SvTimeBarDataPos.PriceInfoLocation];
                    PRI_oPriceInfo.Location = PRI_oSvPriceInfoLocation;
                }

				// Buy and sell trailing settings on Def are restored one control at a time, each
				// only if saved.
				if (oExtenData[SvTimeBarDataPos.TrCheckedBuy] != null)
                    Def.PRI_oChkTrBuy.Checked = (bool)oExtenData[SvTimeBarDataPos.TrCheckedBuy];

				if (oExtenData[SvTimeBarDataPos.TrCheckedSell] != null)
                    Def.PRI_oChkTrSell.Checked = (bool)oExtenData[SvTimeBarDataPos.TrCheckedSell];

				// The combo boxes receive the saved object as their SelectedItem, so it must equal
				// one of their items to be selected.
				if (oExtenData[SvTimeBarDataPos.TrFieldBuy] != null)
					Def.PRI_oCbTrFieldBuy.SelectedItem = oExtenData[SvTimeBarDataPos.TrFieldBuy];

				if (oExtenData[SvTimeBarDataPos.TrFieldSell] != null)
					Def.PRI_oCbTrFieldSell.SelectedItem = oExtenData[SvTimeBarDataPos.TrFieldSell];

				// The tick counts are stored as decimal and assigned to the Value of the two Def
				// controls.
				if (oExtenData[SvTimeBarDataPos.TrTicksBuy] != null)
					Def.PRI_oNmTrTicksBuy.Value = (decimal)oExtenData[SvTimeBarDataPos.TrTicksBuy];

				if (oExtenData[SvTimeBarDataPos.TrTicksSell] != null)
					Def.PRI_oNmTrTicksSell.Value = (decimal)oExtenData[SvTimeBarDataPos.TrTicksSell];

				if (oExtenData[SvTimeBarDataPos.MoreInfoVisible] != null)
				{
					bool bMoreInfoVisible = (bool)oExtenData[SvTimeBarDataPos.MoreInfoVisible];
					// More-info visibility is passed to ToggleMoreInfo with the saved value, true
					// or false.
					ToggleMoreInfo(bMoreInfoVisible);
				}

                // Compact mode, like the price info compact mode, is only switched on, never off.
                if (oExtenData[SvTimeBarDataPos.CompactMode] != null && (bool)oExtenData[SvTimeBarDataPos.CompactMode] == true)
                    ToggleCompactMode(true);

                if (oExtenData[SvTimeBarDataPos.HideVolumnePanel] != null && (bool)oExtenData[SvTimeBarDataPos.HideVolumnePanel] == true)
                {
                    // The saved hide flag is set before ToggleVolumeSeries, which runs once and
                    // only when the saved value is true.
                    PRI_bSvHideVolume = true;
                    ToggleVolumeSeries();
                }

                // Up/down volume colouring is only enabled here, never disabled.
                if (oExtenData[SvTimeBarDataPos.VolumeUpDownCol] != null && (bool)oExtenData[SvTimeBarDataPos.VolumeUpDownCol] == true)
                    EnableVolUpDownCol();

                if (oExtenData[SvTimeBarDataPos.BuyOrderColor] != null)
                    PRI_oBuyColor = (Color)oExtenData[SvTimeBarDataPos.BuyOrderColor];

                if (oExtenData[SvTimeBarDataPos.SellOrderColor] != null)
                    PRI_oSellColor = (Color)oExtenData[SvTimeBarDataPos.SellOrderColor];

                // The scale bounds and delta ticks are stored without any redraw.
                if (oExtenData[SvTimeBarDataPos.MaxScale] != null)
                    PRI_dMax = (double)oExtenData[SvTimeBarDataPos.MaxScale];

                if (oExtenData[SvTimeBarDataPos.MinScale] != null)
                    PRI_dMin = (double)oExtenData[SvTimeBarDataPos.MinScale];

                if (oExtenData[SvTimeBarDataPos.DeltaTicks] != null)
                    PRI_iDTicks = (int)oExtenData[SvTimeBarDataPos.DeltaTicks];

                if (oExtenData[SvTimeBarDataPos.VolumeSeparators] != null)
                {
                    PRI_bSeparators = (bool)oExtenData[SvTimeBarDataPos.VolumeSeparators];
                    PRI_oMnuShowSepVol.Checked = PRI_bSeparators;
                }

                if (oExtenData[SvTimeBarDataPos.VolumeTypeCon] != null)
                {
                    // Contract volume and exchange volume are shown by two menu items checked
                    // opposite to each other.
                    PRI_bVolTypeCon = (bool)oExtenData[SvTimeBarDataPos.VolumeTypeCon];
                    PRI_oMnuVolExch.Checked = (!PRI_bVolTypeCon);
                    PRI_oMnuVolCon.Checked = PRI_bVolTypeCon;
                }

                // Window parameters are applied last, after every extended value above is in
                // place; any earlier exception skips this call.
                SetWindowParams(oSvData);

            }
            catch (Exception oException)
            {
                // The error is logged and not rethrown, so the window stays open with whatever was
                // restored before the failure.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }


        }

        /// <summary>
        /// Takes in the trend lines a saved window kept (name and price offset).
        /// </summary>
        private void CopyTrend(object oSaved)
        {
            // Anything other than a SortedList of string to double turns into null here and
            // nothing is copied.
            SortedList<string, double> oLines = oSaved as SortedList<string, double>;
            if (oLines == null)
            {
                return;
            }
            foreach (KeyValuePair<string, double> oLine in oLines)
            {
                // Entries overwrite a trend line with the same name and add new ones; lines not in
                // the saved list are kept.
                PRI_oTrendLines[oLine.Key] = oLine.Value;
            }
        }

        /// <summary>
        /// The bar size of a window saved before the bar size was kept, from its interval in
        /// minutes: a day (1440) is daily, whole hours are hourly, anything else minute bars.
        /// </summary>
        private ChartType2 GetSvChartType2FromInterval(int iInterval)
        {
            // Anything of a day or more is daily, so both 1440 and 2880 give DailyBars.
            if (iInterval >= 60 * 24)
            {
                return ChartType2.DailyBars;
            }
            // Whole hours only: 120 gives HourlyBars, while 90 leaves 30 and falls through to
            // MinuteBars, as do 45 and 0.
            if (iInterval >= 60 && iInterval % 60 == 0)
            {
                return ChartType2.HourlyBars;
            }
            return ChartType2.MinuteBars;
        }

        /// <summary>
        /// Turns on up/down volume colouring in the chart and ticks its menu item; nothing here
        /// turns it off again.
        /// </summary>
        private void EnableVolUpDownCol()
        {
            PRI_oChart.UseVolumeUpDownColors = true;
            PRI_oMnuVolUpDownCol.Checked = true;
        }
	}
}
