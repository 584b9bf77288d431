/*
 * Drives the menus and display refresh of a bar-chart form. It shows or hides look-back choices
 * and checks chart-type, line-style and order-style items to match the form's current chart
 * settings, and it applies colour, style and weight picks to the selected chart series or object.
 * HandleTimer is the periodic refresh path: it acts on update flags raised elsewhere, redraws the
 * bid, ask, trade and AOFP displays, and merges cached bars, the in-progress bar and cached orders
 * into the chart. UpdateUpdateFrequency registers the form for timer callbacks when the global
 * option says data is polled, and unregisters it otherwise. Selection state in
 * PRI_sSelectedObject, PRI_bSeriesSelected and PRI_oSelectedObjectType is shared by the Set and
 * Get object helpers, and values picked for the four trend lines are also copied into per-trend
 * fields. Each method catches its own exceptions and writes them to the common log instead of
 * passing them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Windows.Forms;
using Xceed.Grid;
using STOCKCHARTXLib;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
  public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
  {
    /// <summary>
    /// Sets each look-back item's Visible state from its integer Tag and from the current chart
    /// type and bar size, and checks the item whose tag equals PRI_iLookBack.
    /// </summary>
    private void EnDisShortLookBack(bool bEnable)
    {
      try
      {
        int iLookBack;
        ToolStripItem oToolStripItem;
        bool bEnab = false;
        // The last two drop-down items fall outside the loop and keep whatever state they have.
        // Items with no Tag are skipped.
        for (int iIdx = 0; iIdx < PRI_oMnuLookBack.DropDownItems.Count-2; iIdx++)
        {
          oToolStripItem = PRI_oMnuLookBack.DropDownItems[iIdx];
          if (oToolStripItem.Tag == null)
            continue;
          iLookBack = Convert.ToInt32(oToolStripItem.Tag);
          // A tag of 0 marks a special entry, and that entry itself is not changed. Instead the
          // item just above it (index iIdx - 1) is shown only when bars are coarse enough. For
          // example, tick bars with PRI_iTicks of 25 show it, while 10 or fewer hide it.
          if (iLookBack == 0)
          {
            switch (this.PRI_oChartType)
            {
              case ChartType.TimeBar:
                if (PRI_oChartType2 == ChartType2.SecondBars &&
                  PRI_iInterval <= 10)
                  bEnab = false;
                else
                  bEnab = true;
                break;
              case ChartType.TickBar:
                if (PRI_iTicks <= 10)
                  bEnab = false;
                else
                  bEnab = true;
                break;
              case ChartType.RangeBar:
                if (PRI_iRangeTicks <= 1)
                  bEnab = false;
                else
                  bEnab = true;
                break;
              case ChartType.VolumeBar:
                if (PRI_iVolume <= 10)
                  bEnab = false;
                else
                  bEnab = true;
                break;
            }
            this.PRI_oMnuLookBack.DropDownItems[iIdx - 1].Visible =
              bEnab;
          }
          else
          {
            // Non-zero tags are look-back spans compared against FIVE_YR. Very fine bars show only
            // tags above FIVE_YR: second bars with an interval of 10 or less, 10 or fewer ticks or
            // volume, or a range of 1 tick or less. Otherwise the allowed window starts at a
            // minimum that grows with bar size. For hourly bars, a tag of 3 is hidden and 30 is
            // shown as long as it does not exceed FIVE_YR.
            switch (PRI_oChartType)
            {
              case ChartType.TimeBar:
                switch (PRI_oChartType2)
                {
                  case ChartType2.SecondBars:
                    if (PRI_iInterval <= 10)
                      bEnab = iLookBack > FIVE_YR;
                    else
                      bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                    break;
                  case ChartType2.MinuteBars:
                    bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                    break;
                  case ChartType2.HourlyBars:
                    bEnab = iLookBack >= 7 && iLookBack <= FIVE_YR;
                    break;
                  case ChartType2.DailyBars:
                    bEnab = iLookBack >= 30 && iLookBack <= FIVE_YR;
                    break;
                  case ChartType2.WeeklyBars:
                    bEnab = iLookBack >= 90 && iLookBack <= FIVE_YR;
                    break;
                  default:
                    break;
                }
                
                break;
              case ChartType.TickBar:
                if (PRI_iTicks <= 10)
                  bEnab = iLookBack > FIVE_YR;
                else
                  bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                break;
              case ChartType.RangeBar:
                if (PRI_iRangeTicks <= 1)
                  bEnab = iLookBack > FIVE_YR;
                else
                  bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                break;
              case ChartType.VolumeBar:
                if (PRI_iVolume <= 10)
                  bEnab = iLookBack > FIVE_YR;
                else
                  bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                break;
              default:
                bEnab = iLookBack >= 1 && iLookBack <= FIVE_YR;
                break;
            }
            // The checkmark follows PRI_iLookBack even when the item has just been hidden. The
            // cast assumes every tagged item in this range is a ToolStripMenuItem.
            oToolStripItem.Visible = bEnab;
            if (iLookBack == PRI_iLookBack)
              ((ToolStripMenuItem)oToolStripItem).Checked = true;
            else
              ((ToolStripMenuItem)oToolStripItem).Checked = false;
          }
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// The item keyed "close" reads CLOSE unless the chart is daily and the symbol type is not
    /// "Equity", in which case it reads SETT. Nothing happens when the menu has no such item.
    /// </summary>
    private void AdjustPriceMenuForDailyBars()
    {
      try
      {
        if (PRI_oMnuPrice.DropDownItems.ContainsKey("close"))
        {
          if (!PRI_bDaily||PRI_sSymbolType=="Equity")
            PRI_oMnuPrice.DropDownItems["close"].Text = CLOSE;
          else
            PRI_oMnuPrice.DropDownItems["close"].Text = SETT;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Sizes the vertical price label from the horizontal one and centres it on the vertical
    /// crosshair panel. For example, a horizontal label 56 wide on second bars gives (56 - 6) * 1.4
    /// = 70, and Left becomes the crosshair Left minus 35. Daily bars give 50 * 1.85 = 92.5, which
    /// the int cast truncates to 92. Minute and other intraday time bars use a factor of 1.
    /// </summary>
    private void AdjustLabelVt()
    {
      try
      {
        double dWidth;
        switch (PRI_oChartType)
        {
          case ChartType.DOMBar:
          case ChartType.TickBar:
          case ChartType.VolumeBar:
          case ChartType.RangeBar:
            dWidth = 1.4;
            break;
          case ChartType.TimeBar:
            if (PRI_bDaily)
              dWidth = 1.85;
            else
              if (PRI_bSecond)
                dWidth = 1.4;
              else
                dWidth = 1;
            break;
          case ChartType.ScalpBar:
            dWidth = 1.4;
            break;
          default:
            dWidth = 1.4;
            break;
        }
        this.PRI_oPnlPriceVt.Width = (int)((PRI_oPnlPriceHz.Width - 6) * (dWidth));
        this.PRI_oPnlPriceVt.Left =
          (int)Math.Round(PRI_oPnlCrossVt.Left - PRI_oPnlPriceVt.Width / 2.0);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Returns the global polled option, or false if reading it throws.
    /// </summary>
    public static Boolean IsPolled()
    {
      try
      {
        return AppMain.PUB_oGlobalOptions.PolledCH;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Pushes the in-progress bar PRI_oPropBar to the chart, then refreshes the price-info panel.
    /// When PRI_bNewPropBar is set the bar is appended; otherwise the last record is edited in
    /// place.
    /// </summary>
    private void UpdatePropBar()
    {
      try
      {
        bool bAtEnd = false;
        // Whether the user was on the last record is sampled before any change. On the append path
        // it stays false, so the CURR values are refreshed only after an in-place edit made while
        // the last bar was current.
        if (!PRI_bNewPropBar)
          bAtEnd = (PRI_iCurrBar == PRI_oChart.RecordCount);
        if (PRI_bNewPropBar)
        {
          // Appending adds the bar to both the data list and the chart and sets PRI_bPropAdded.
          // Clearing PRI_bNewPropBar makes the next call edit instead of append.
          PRI_oData.Add(PRI_oPropBar);
          PopulateChart(PRI_oPropBar);
          PRI_bPropAdded = true;
          PRI_bNewPropBar = false;
        }
        else
        {
          // Both the edit and fake flags are cleared, so HandleTimer will not call this again
          // until a flag is raised anew.
          EditChart(PRI_oPropBar, 0, false, true);
          PRI_bEditPropBar = false;
          PRI_bFakePropBar = false;
        }
        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.RLT);
        if (bAtEnd)
          PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
      }
      catch(Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Skips the display and chart work while the form is in edit mode, but pending order updates
    /// override edit mode. The underlying's market data is refreshed either way.
    /// </summary>
    public void HandleTimer()
    {
      try
      {
        if (!IsInEditModeIgnoringTiedToTimer() || PRI_bUpdateOrders)
        {
          UpdateNetChange();
          // Each of the four display blocks follows the same pattern. The show flag gates the
          // work, and the redraw runs only when the displayed value differs from the latest one.
          // The update flag is cleared either way, so repeated ticks at an unchanged price cost
          // nothing.
          if (PRI_bShowBid && PRI_bUpdateBid)
          {
            if (PRI_dBidDisplay != PRI_dBid)
              UpdateBid();
            PRI_bUpdateBid = false;
          }
          if (PRI_bShowAsk && PRI_bUpdateAsk)
          {
            if (PRI_dAskDisplay != PRI_dAsk)
              UpdateAsk();
            PRI_bUpdateAsk = false;
          }
          if (PRI_bShowTrd && PRI_bUpdateTrd)
          {
            if (PRI_dTradeDisplayTrend != PRI_dTrade)
              UpdateTrd();
            PRI_bUpdateTrd = false;
          }
          if (PRI_bShowAOFP && PRI_bUpdateAOFP)
          {
            if (PRI_dAOFPDisplay != PRI_dAOFP)
              UpdateAOFP();
            PRI_bUpdateAOFP = false;
          }
          // Cached bars, the in-progress bar and the second fill/order cache are merged only while
          // the last record is visible; when the view is scrolled back they are left queued.
          // Pending orders are processed in both branches.
          if (PRI_oChart.LastVisibleRecord == PRI_oChart.RecordCount)
          {
            if (PRI_oBarCache.Count > 0)
              ProcessBarCache();
            if (PRI_bNewPropBar || PRI_bEditPropBar)
              UpdatePropBar();
            if (PRI_bUpdateOrders)
            {
              ProcessFillAndOrderCache();
              PRI_bUpdateOrders = false;
            }
            ProcessFillOrderCache2();
          }
          else if (PRI_bUpdateOrders)
          {
            ProcessFillAndOrderCache();
            PRI_bUpdateOrders = false;
          }
          // A new trade forces a chart redraw only when the shown trade value differs from the
          // latest trade.
          if (PRI_bNewTrade)
          {
            if (PRI_dTradeDisplay != PRI_dTrade)
              PRI_oChart.Update();
            PRI_bNewTrade = false;
          }
        }
        if (PRI_bUpdateMktData)
        {
          UpdateUnderlying();
          PRI_bUpdateMktData = false;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Keeps timer registration in step with the polled option, and PRI_bTiedToTimer prevents
    /// registering twice. On leaving polled mode, the form is removed from notifications and
    /// HandleTimer runs once more, so flags raised since the last tick are acted on before the tie
    /// is dropped.
    /// </summary>
    private void UpdateUpdateFrequency()
    {
      try
      {
        if (IsPolled())
        {
          if (!PRI_bTiedToTimer)
          {
            AppMain.PUB_oOmneConn.AddToCHNotify(this);
            PRI_bTiedToTimer = true;
          }
        }
        else if (PRI_bTiedToTimer)
        {
          AppMain.PUB_oOmneConn.RemoveFromCHNotify(this);
          HandleTimer();
          PRI_bTiedToTimer = false;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Re-applies global settings in this order: polling mode, row colours, the average-price label
    /// colour and the three risk labels, and finally the base form settings.
    /// </summary>
    public override void UpdateSettings()
    {
      try
      {
        UpdateUpdateFrequency();
        com.welteno.gallero.EquityOptions.UpdateColors(PRI_oRow);
        PRI_oLblAvgPrice.ForeColor = AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColorCH;
        ApplyLblForeColors(PRI_oLblBuyingPower);
        ApplyLblForeColors(PRI_oLblPosition);
        ApplyLblForeColors(PRI_oLblPNL);
        base.UpdateSettings();
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }
    /// <summary>
    /// Picks the label colour from the text's first character. "-12.50" gets the negative colour,
    /// any text starting with "0" gets the zero colour, and anything else, including empty text,
    /// gets the positive colour.
    /// </summary>
    private void ApplyLblForeColors(Label oLbl)
    {
      try
      {
        if(oLbl.Text.StartsWith("-"))
          oLbl.ForeColor = AppMain.PUB_oGlobalOptions.RiskNegativeColorCH;
        else if (oLbl.Text.StartsWith("0"))
          oLbl.ForeColor = AppMain.PUB_oGlobalOptions.RiskZeroColorCH;
        else
          oLbl.ForeColor = AppMain.PUB_oGlobalOptions.RiskPositiveColorCH;
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Keeps the filter panel as wide as the time filter control whenever that control resizes.
    /// </summary>
    private void TmFilterSizeChanged(object oSender, System.EventArgs oArgs)
    {
      try
      {
        PRI_oPnlFilter.Width = PRI_oTmFilter.Width;
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    #region Charting

    #region Object Menu

    /// <summary>
    /// With no object selected, a click in the upper half of the chart panel edits the top gradient
    /// and one in the lower half edits the bottom gradient. On a 400-pixel panel, a mouse Y of 150
    /// is below 200 and picks the top. The mouse position is read when the handler runs. With an
    /// object selected, its colour is edited instead.
    /// </summary>
    private void MnuChartColorClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (string.IsNullOrEmpty(PRI_sSelectedObject))
        {
          if (PRI_oPnlChart.PointToClient(Control.MousePosition).Y < PRI_oPnlChart.Height / 2.0)
            SetGradientTop();
          else
            SetGradientBottom();
        }
        else
          SetObjectColor();
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuTRINDClick(object oSender, EventArgs oArgs)
    {

    }

    /// <summary>
    /// Snapshots each indicator in PRI_oIndBySymbol as a five-item list: lines by field,
    /// auto-delete lines, source, symbol and indicator id. SetLinesByFieldData reads the items back
    /// by the same positions, so the two orders must stay in step. Returns null if anything throws.
    /// </summary>
    private ArrayList GetLinesByFieldData()
    {
      try
      {
        ArrayList oOuter = new ArrayList();
        ArrayList oInner;
        Indicator3 oInd;
        for (int i = 0; i < this.PRI_oIndBySymbol.Count; ++i)
        {
          oInner = new ArrayList();
          oInd = this.PRI_oIndBySymbol.Values[i];
          oInner.Add(oInd.PRI_oLinesByField);
          oInner.Add(oInd.AutoDeleteLine);
          oInner.Add(oInd.Source);
          oInner.Add(oInd.Symbol);
          oInner.Add(oInd.IndicatorId);
          oOuter.Add(oInner);
        }
        return oOuter;
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
        return null;
      }
    }

    /// <summary>
    /// Rebuilds indicators from that list. Missing or wrongly typed lists become empty lists
    /// through the as casts. An entry without a symbol is dropped, and a later entry with the same
    /// symbol replaces an earlier one. PRI_bSvIndicator is set only when the list has at least one
    /// entry.
    /// </summary>
    private void SetLinesByFieldData(ArrayList oOuter)
    {
      try
      {
        if (oOuter == null || oOuter.Count == 0)
          return; //just for old bookmarks
        PRI_bSvIndicator = true;
        ArrayList oInner;
        Indicator3 oInd;
        for (int i = 0; i < oOuter.Count; ++i )
        {
          oInner = (ArrayList)oOuter[i];
          oInd = new Indicator3();

          oInd.PRI_oLinesByField = 
            oInner[0] as SortedList<string, List<string>>;
          oInd.AutoDeleteLine = 
            oInner[1] as SortedList<string, string>;
          oInd.Source = oInner[2] as String;
          oInd.Symbol = oInner[3] as String;
          oInd.IndicatorId = oInner[4] as string;
          if (oInd.PRI_oLinesByField == null)
            oInd.PRI_oLinesByField = new SortedList<string, List<string>>();
          if (oInd.AutoDeleteLine == null)
            oInd.AutoDeleteLine = new SortedList<string, string>();
          if(oInd.Symbol != null)
            PRI_oIndBySymbol[oInd.Symbol] = oInd;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }
    #endregion Object Menu
    #region Drawing
    #region mnuTrendLine
    /// <summary>
    /// Sets PRI_bUserDrawing, then starts a free-hand study whose name carries the current time.
    /// </summary>
    private void FreeHand()
    {
      try 
      { 
        PRI_bUserDrawing = true;
        PRI_oChart.DrawLineStudy(StudyType.stFreehand, "Free Hand " + DateTime.Now.ToString());
      }
      catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
    }
    private void MnuFreeHandClick(object oSender, EventArgs oArgs)
    {
      try
      {
        FreeHand();
      }
      catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
    }
    #endregion

    /// <summary>
    /// Opens the colour dialog seeded with the current line colour. On OK, the choice goes to the
    /// chart line colour, the menu item's text colour and PRI_oChartDrawingColor. Pure black is
    /// first swapped for RGB(1,1,1), so this handler never passes Color.Black on.
    /// </summary>
    private void MnuDrawingColorClick(object oSender, EventArgs oArgs)
    {
      try
      {
        PUB_oColor.Color = PRI_oChart.LineColor;
        if (PUB_oColor.ShowDialog() == DialogResult.OK)
        {
          Color oC = PUB_oColor.Color;
          if (oC == Color.Black)
            oC = Color.FromArgb(1, 1, 1);
          PRI_oChart.LineColor = oC;
          PRI_oMnuDrawingColor.ForeColor = oC;
          PRI_oChartDrawingColor = oC;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    #endregion Drawing
    #region Series Menu
    private void ChangeWeight(int iWeight)
    {
    }

    private void CbSeriesWeightTextChanged(object oSender, EventArgs oArgs)
    {
    }

    /// <summary>
    /// The four series style handlers pass 0 for solid, 1 for dash, 2 for dot and 3 for dash-dot to
    /// SetObjectStyle.
    /// </summary>
    private void MnuStyleSolidClick(object oSender, EventArgs oArgs)
    {
      try
      {
        SetObjectStyle(0);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuStyleDashClick(object oSender, EventArgs oArgs)
    {
      try
      {
        SetObjectStyle(1);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuStyleDotClick(object oSender, EventArgs oArgs)
    {
      try
      {
        SetObjectStyle(2);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuStyleDashDotClick(object oSender, EventArgs oArgs)
    {
      try
      {
        SetObjectStyle(3);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    #endregion Series Menu

    /// <summary>
    /// Makes a drop-down act as a radio group, comparing items by reference. If the clicked item is
    /// already checked, it returns false without changes. Otherwise it checks that item, unchecks
    /// its siblings and returns true so the caller applies the new setting. Every drop-down item is
    /// cast to ToolStripMenuItem, and a failure is logged and returns false.
    /// </summary>
    private bool HandleMenuItem(ToolStripMenuItem oItem, ToolStripMenuItem oParent)
    {
      try
      {
        if (oItem.Checked)
          return false;
        foreach (ToolStripMenuItem oCurrItem in oParent.DropDownItems)
        {
          if (((object)oCurrItem) == ((object)oItem))
            oCurrItem.Checked = true;
          else
            oCurrItem.Checked = false;
        }
        return true;
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
        return false;
      }
    }

    /// <summary>
    /// Each order-line style handler sets PRI_oOrderStyle and redraws orders only when
    /// HandleMenuItem reports a change, so re-clicking the checked style does nothing.
    /// </summary>
    private void MnuOrdStyleSolidClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (HandleMenuItem(oSender as ToolStripMenuItem, this.PRI_oMnuOrderStyle))
        {
          PRI_oOrderStyle = LineStyle.Solid;
          RefreshOrders();
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuOrdStyleDashClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (HandleMenuItem(oSender as ToolStripMenuItem, this.PRI_oMnuOrderStyle))
        {
          PRI_oOrderStyle = LineStyle.Dash;
          RefreshOrders();
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuOrdStyleDotClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (HandleMenuItem(oSender as ToolStripMenuItem, this.PRI_oMnuOrderStyle))
        {
          PRI_oOrderStyle = LineStyle.Dot;
          RefreshOrders();
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuOrdStyleDashDotClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (HandleMenuItem(oSender as ToolStripMenuItem, PRI_oMnuOrderStyle))
        {
          PRI_oOrderStyle = LineStyle.DashDot;
          RefreshOrders();
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Stores the hide-empty choice, mirrors it into the checkbox and reapplies filtering. Time
    /// bars go through the time filter; every other chart type goes through the empty-bar filter.
    /// </summary>
    private void ToggleEmptyBars(bool bHideEmptyBars)
    {
      try
      {
        PRI_bHideEmpties = bHideEmptyBars;
        PRI_oChkHideEmptyBars.Checked = PRI_bHideEmpties;
        switch (PRI_oChartType)
        {
          case ChartType.TimeBar:
            doApplyTimeFilter(true);
            break;
          default:
            doApplyEmptyFilter();
            break;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuHideEmptyClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ToggleEmptyBars(!PRI_bHideEmpties);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Shared gate for chart-type clicks. It returns false for a null item, or for one whose key
    /// text matches the chart-type menu's, so re-selecting the current type does nothing. Otherwise
    /// it copies the item's text to the menu, stores its key text in the menu's Tag and refreshes
    /// the count. It then returns true only when the item carries a Tag.
    /// </summary>
    private bool SetMenuText(ToolStripItem oItem)
    {
      try
      {
        if (oItem == null)
          return false;
        if (Phoenix.GetKeyText(PRI_oMnuChartType) == Phoenix.GetKeyText(oItem))
          return false;
        AssignText(this.PRI_oMnuChartType, oItem);
        PRI_oMnuChartType.Tag = Phoenix.GetKeyText(oItem);
        UpdateWholeCount(false);
        return oItem.Tag != null;
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
        return false;
      }
    }

    /// <summary>
    /// The item's Tag is cast directly to ChartType, and no sub-type is passed here.
    /// </summary>
    private void MnuChartStyleClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ToolStripItem oItem = oSender as ToolStripItem;
        if (oItem == null)
          return;
        if (!SetMenuText(oItem))
          return;
        ChangeChartType((ChartType)oItem.Tag, null, false);
        
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// All five time-bar handlers share one pattern: SetMenuText must accept the item, then the
    /// chart switches to time bars with that item's fixed sub-type.
    /// </summary>
    private void MnuSecondBarClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (!SetMenuText(oSender as ToolStripItem))
          return;
        ChangeChartType(ChartType.TimeBar, ChartType2.SecondBars, false);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuMinuteBarClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (!SetMenuText(oSender as ToolStripItem))
          return;
        ChangeChartType(ChartType.TimeBar, ChartType2.MinuteBars, false);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuHourlyBarClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (!SetMenuText(oSender as ToolStripItem))
          return;
        ChangeChartType(ChartType.TimeBar, ChartType2.HourlyBars, false);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuDailyBarClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (!SetMenuText(oSender as ToolStripItem))
          return;
        ChangeChartType(ChartType.TimeBar, ChartType2.DailyBars, false);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    private void MnuWeeklyBarClick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (!SetMenuText(oSender as ToolStripItem))
          return;
        ChangeChartType(ChartType.TimeBar, ChartType2.WeeklyBars, false);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Syncs check marks with PRI_oChartType, skipping items without a Tag. For time bars, the
    /// sub-type decides which TimeBar-tagged item is checked. With HourlyBars, only
    /// PRI_oMnuHourlyBars ends up checked and the other time-bar items are cleared.
    /// </summary>
    private void CheckChartType()
    {
      try
      {
        for (int iIdx = 0; iIdx < PRI_oMnuChartType.DropDownItems.Count; iIdx++)
        {
          ToolStripMenuItem oItem = PRI_oMnuChartType.DropDownItems[iIdx] as ToolStripMenuItem;
          if (oItem == null || oItem.Tag == null)
            continue;
          ChartType oType = (ChartType)oItem.Tag;
          bool bCheck = false;
          if (oType == PRI_oChartType)
          {
            if (PRI_oChartType == ChartType.TimeBar)
            {
              switch (PRI_oChartType2)
              {
                case ChartType2.DailyBars:
                  if (((Object)oItem) == ((Object)PRI_oMnuDailyBars))
                    bCheck = true;
                  break;
                case ChartType2.HourlyBars:
                  if (((Object)oItem) == ((Object)PRI_oMnuHourlyBars))
                    bCheck = true;
                  break;
                case ChartType2.MinuteBars:
                  if (((Object)oItem) == ((Object)PRI_oMnuMinuteBars))
                    bCheck = true;
                  break;
                case ChartType2.SecondBars:
                  if (((Object)oItem) == ((Object)PRI_oMnuSecondBars))
                    bCheck = true;
                  break;
                case ChartType2.WeeklyBars:
                  if (((Object)oItem) == ((Object)PRI_oMnuWeeklyBars))
                    bCheck = true;
                  break;

                default:
                  break;
              }
            }
            else
              bCheck = true;
          }
          oItem.Checked = bCheck;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    #region Updates

    /// <summary>
    /// Edits the selected item's colour through the dialog. Series colours go through OLE
    /// conversion in both directions, and the price-info panel is recalculated afterwards. For
    /// other objects, if the object is one of the four trend lines, the new colour is also kept in
    /// the matching trend field.
    /// </summary>
    private void SetObjectColor()
    {
      try
      {
        if (string.IsNullOrEmpty(PRI_sSelectedObject))
          return;
        Color oColor;
        if (PRI_bSeriesSelected)
        {
          PUB_oColor.Color = ColorTranslator.FromOle(PRI_oChart.get_SeriesColor(PRI_sSelectedObject));
          if (PUB_oColor.ShowDialog() == DialogResult.OK)
          {
            oColor = PUB_oColor.Color;
            PRI_oChart.set_SeriesColor(PRI_sSelectedObject, ColorTranslator.ToOle(oColor));
            PRI_oPriceInfo.Recalculate(false);
          }
        }
        else
        {
          PUB_oColor.Color = PRI_oChart.get_ObjectColor(PRI_oSelectedObjectType, PRI_sSelectedObject);
          if (PUB_oColor.ShowDialog() == DialogResult.OK)
          {
            oColor = PUB_oColor.Color;
            PRI_oChart.set_ObjectColor(PRI_oSelectedObjectType, PRI_sSelectedObject, (uint)ColorTranslator.ToOle(oColor));

            if (PRI_sSelectedObject == ASK_TREND)
              PRI_oAskColor = oColor;
            else if (PRI_sSelectedObject == BID_TREND)
              PRI_oBidColor = oColor;
            else if (PRI_sSelectedObject == TRD_TREND)
              PRI_oTrdColor = oColor;
            else if (PRI_sSelectedObject == AOFP_TREND)
              PRI_oAOFPColor = oColor;
          }
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Applies a line style to the selected series or object, and does nothing without a selection.
    /// For the four trend lines, the value is also kept in the matching style field.
    /// </summary>
    private void SetObjectStyle(int iStyle)
    {
      try
      {
        if (string.IsNullOrEmpty(PRI_sSelectedObject))
          return;
        if (PRI_bSeriesSelected)
          PRI_oChart.set_SeriesStyle(PRI_sSelectedObject, iStyle);
        else
        {
          PRI_oChart.set_ObjectStyle(PRI_oSelectedObjectType, PRI_sSelectedObject, iStyle);
          if (PRI_sSelectedObject == ASK_TREND)
            PRI_iAskStyle = iStyle;
          else if (PRI_sSelectedObject == BID_TREND)
            PRI_iBidStyle = iStyle;
          else if (PRI_sSelectedObject == TRD_TREND)
            PRI_iTrdStyle = iStyle;
          else if (PRI_sSelectedObject == AOFP_TREND)
            PRI_iAOFPStyle = iStyle;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Works like SetObjectStyle but for weights. It returns early when the chart already reports
    /// the requested weight, so neither the chart nor the trend fields are touched.
    /// </summary>
    private void SetObjectWeight(int iWeight)
    {
      try
      {
        if (string.IsNullOrEmpty(PRI_sSelectedObject))
          return;
        if (GetObjectWeight() == iWeight)
          return;
        if (PRI_bSeriesSelected)
          PRI_oChart.set_SeriesWeight(PRI_sSelectedObject, iWeight);
        else
        {
          PRI_oChart.set_ObjectWeight(PRI_oSelectedObjectType, PRI_sSelectedObject, iWeight);
          if (PRI_sSelectedObject == ASK_TREND)
            PRI_iAskWeight = iWeight;
          else if (PRI_sSelectedObject == BID_TREND)
            PRI_iBidWeight = iWeight;
          else if (PRI_sSelectedObject == TRD_TREND)
            PRI_iTrdWeight = iWeight;
          else if (PRI_sSelectedObject == AOFP_TREND)
            PRI_iAOFPWeight = iWeight;
        }
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }

    /// <summary>
    /// Reads the selected series or object weight from the chart. It returns 1 when nothing is
    /// selected or the read throws.
    /// </summary>
    private int GetObjectWeight()
    {
      try
      {
        if (string.IsNullOrEmpty(PRI_sSelectedObject))
          return 1;
        if (PRI_bSeriesSelected)
          return PRI_oChart.get_SeriesWeight(PRI_sSelectedObject);
        return PRI_oChart.get_ObjectWeight(PRI_oSelectedObjectType, PRI_sSelectedObject);
      }
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
        return 1;
      }
    }

    #endregion Updates

    #endregion
  }
}
