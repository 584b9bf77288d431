/*
 * Handles the chart control's mouse, dialog and series events and the header grid's cells for this
 * form. A right-button press selects the clicked chart object. If that object is an order point,
 * or an order's scroller bar whose key starts with the order key, it opens order editing.
 * Otherwise it places the horizontal cross hair at the clicked price and queues the context menu.
 * Closing an indicator dialog, moving a series or deleting one updates the shared line and
 * indicator maps, then enables the series timer through RecalculateSeries. Grid cells start a
 * symbol drag once the pressed mouse moves past three pixels, and they accept symbol drops.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;
using STOCKCHARTXLib;
using AxSTOCKCHARTXLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, RqCb, WatchCb, ICHNotify
    {
        #region ChartX methods
        private void ChangeScroll(int iDelta)
        {
            try
            {
                if (iDelta < 0)
                {
                    int iLast = PRI_oChart.LastVisibleRecord;
                    int iCount = PRI_oChart.RecordCount;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void Chart_DragOver(object oSender, DragEventArgs oArgs)
        {
        }
        private void Chart_DragDrop(object oSender, DragEventArgs oArgs)
        {

        }
        

        private void Ch_OnRButtonUp(object sender, EventArgs e)
        {
            // The press is handled on a worker thread that waits 1000 ms before calling
            // OnRButtonUp. By then a menu queued by Ch_OnRButtonDown has normally been shown, and
            // the Visible check in OnRButtonUp stops a second Show.
            new Thread(() =>
            {
                Thread.Sleep(1000);
                OnRButtonUp();
            }).Start();
        }
        
        private void OnRButtonUp()
        {
            // Called from the worker thread, so it re-posts itself to the UI thread before
            // touching any control.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(OnRButtonUp));
                return;
            }
            // Selection is cleared to "" after opening an order, so a later release does not open
            // the same order again.
            if (PRI_sSelectedObject != null)
            {
                if (PRI_oSelectedObjectType == ObjectType.doDataPnt)
                {
                    if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                    {
                        BeginInvoke(new Action<string>(ModifyOrder), PRI_sSelectedObject);
                        PRI_sSelectedObject = "";
                        return;
                    }
                }
                else if (PRI_oSelectedObjectType == ObjectType.doScrollerBar)
                {
                    // Scroller bar keys carry the order key before the first '-'; for example
                    // "A1-top" is looked up as "A1".
                    var oSplit = PRI_sSelectedObject.Split('-');
                    if (oSplit.Length != 0 && PRI_oOrders.ContainsKey(oSplit[0]))
                    {
                        BeginInvoke(new Action<string>(ModifyOrder), oSplit[0]);
                        PRI_sSelectedObject = "";
                        return;
                    }
                }
            }
            if (!PRI_oCxtChart2.Visible)
            {
                // A zero or negative weight leaves the numeric control unchanged.
                int iWeight = GetObjectWeight();
                if (iWeight > 0)
                {
                    PRI_oNmWeight.Value = iWeight;
                }
                Point oPoint = PRI_oChart.PointToClient(System.Windows.Forms.Control.MousePosition);
                // Only a Y strictly between 0 and the bottom of panel 0 (the price panel) yields a
                // price; a click below it or above the chart stores an empty price.
                if (oPoint.Y < PRI_oChart.get_PanelY2(0) && oPoint.Y > 0)
                {
                    PRI_sRightClickPrice = GetTradePriceAtY(oPoint.Y);
                }
                else
                {
                    PRI_sRightClickPrice = string.Empty;
                }
                PRI_oCxtChart2.Show(PRI_oChart, oPoint);
            }
        }


        private void oc_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// When double clicked with nothing selected, toggles whether the chart cross hairs stick.
        /// </summary>
        private void Ch_DoubleClickEvent(object oSender, EventArgs oArgs)
        {
            if (string.IsNullOrEmpty(this.PRI_oChart.SelectedKey))
            {
                this.CrossHairsStuck = !this.CrossHairsStuck;
            }
        }
       
        private void Ch_OnRButtonDown(object oSender, EventArgs oArgs)
        {
            try
            {
                // The cursor position is read now, before the menu is queued, so the menu and the
                // cross hair use the point of the press.
                Point oPoint = PRI_oChart.PointToClient(System.Windows.Forms.Control.MousePosition);
                // SetSelected copies the chart's current selection into PRI_sSelectedObject and
                // PRI_oSelectedObjectType, which the checks below read.
                SetSelected(PRI_oChart.SelectedKey, (ObjectType)PRI_oChart.SelectedType, false);
                if (!string.IsNullOrEmpty(PRI_sSelectedObject))
                {
                    if (PRI_oSelectedObjectType == ObjectType.doDataPnt)
                    {
                        if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                        {
                            // The order's point is made unselectable before ModifyOrder runs, and
                            // the return skips the cross hair and the menu.
                            PRI_oChart.set_ObjectSelectable(ObjectType.doDataPnt, PRI_sSelectedObject, false);
                            ModifyOrder(PRI_sSelectedObject);
                            return;
                        }
                    }
                    else if (PRI_oSelectedObjectType == ObjectType.doScrollerBar)
                    {
                        var oSplit = PRI_sSelectedObject.Split('-');
                        if (oSplit.Length != 0 && PRI_oOrders.ContainsKey(oSplit[0]))
                        {
                            // For a scroller bar the data point named by the order key is the
                            // object made unselectable, not the bar itself.
                            PRI_oChart.set_ObjectSelectable(ObjectType.doDataPnt, oSplit[0], false);
                            ModifyOrder(oSplit[0]);
                            return;
                        }
                    }
                }
                // The cross hair only moves when a symbol token is loaded. A click inside the
                // price panel also unsticks the cross hairs and turns the cross hairs tool on.
                if (PRI_sToken != null)
                {
                    if (oPoint.Y < PRI_oChart.get_PanelY2(0) && oPoint.Y > 0)
                    {
                        this.CrossHairsStuck = false;
                        PRI_sRightClickPrice = GetTradePriceAtY(oPoint.Y);
                        SetCrossHz(oPoint.Y, PRI_sRightClickPrice);
                        PRI_bCrossHairsToolEnabled = true;
                        ShowCrossHairsHz(true, true);
                    }
                    else
                    {
                        PRI_sRightClickPrice = string.Empty;
                    }
                }
                PRI_oNmWeight.Value = GetObjectWeight();
                // Every order point is made unselectable before the menu opens. Doing it only for
                // the clicked order would leave the other points selectable.
                for (int iIndex = 0; iIndex < PRI_oOrders.Count; iIndex++)
                {
                    PRI_oChart.set_ObjectSelectable(ObjectType.doDataPnt, PRI_oOrders.Keys[iIndex], false);
                }
                // The menu is posted with BeginInvoke, so it is shown after this handler has
                // returned to the chart.
                BeginInvoke(new Action<Point>(ShowChartMenu), oPoint);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void ShowChartMenu(Point oPoint)
        {
            PRI_oCxtChart2.Show(PRI_oChart, (Point)oPoint);
        }

        #region Chart Properties

        private void ApplyDefChartProperties()
        {
            try
            {
                // Copies the form's stored appearance settings onto the chart and onto the cross
                // hair and price panels, so they all share the chart fore color.
                this.PRI_oChart.UpColor = this.PRI_oUpColor;
                this.PRI_oChart.DownColor = this.PRI_oDownColor;
                this.PRI_oChart.Gridcolor = this.PRI_oChartGridColor;
                // The separator color is derived from the grid color through
                // RGBHSL.ModifyBrightness with a factor of 1.5, so it follows any grid color
                // change.
                this.PRI_oChart.HorizontalSeparatorColor = RGBHSL.ModifyBrightness(this.PRI_oChart.Gridcolor, 1.5f);
                this.PRI_oChart.ChartForeColor = this.PRI_oChartForeColor;
                this.PRI_oChart.ChartBackColor = this.PRI_oChartBackColor;
                this.PRI_oPnlCrossHz.BackColor = this.PRI_oChartForeColor;
                this.PRI_oPnlCrossVt.BackColor = this.PRI_oChartForeColor;
                this.PRI_oPnlPriceHz.BackColor = this.PRI_oChartForeColor;
                this.PRI_oPnlPriceVt.BackColor = this.PRI_oChartForeColor;
                if (this.PRI_oPriceInfo != null)
                {
                    this.PRI_oPriceInfo.GridForeColor = this.PRI_oChartForeColor;
                }
                // If either gradient color is Color.Black, the chart and the bottom strip keep
                // their current gradient.
                if (PRI_oChartGradientTop != Color.Black && PRI_oChartGradientBottom != Color.Black)
                {
                    this.PRI_oChart.BackGradientTop = this.PRI_oChartGradientTop;
                    this.PRI_oChart.BackGradientBottom = this.PRI_oChartGradientBottom;
                    this.PRI_oChartX.PRI_oBottom.BackColor = PRI_oChartGradientBottom;
                }
                this.PRI_oChart.LineColor = this.PRI_oChartDrawingColor;
                this.PRI_oChart.HorizontalSeparators = this.PRI_bHzSeparators;
                this.PRI_oChart.ThreeDStyle = this.PRI_bThreeDStyle;
                this.PRI_oChart.RightDrawingSpacePixels = this.PRI_iRightDrawingSpace;
                // Price style and scale type are stored as integers and cast to the chart's enums
                // here, so the stored values must be valid members of those enums.
                this.PRI_oChart.PriceStyle = (PriceStyle)this.PRI_iPriceStyle;
                this.PRI_oChart.ScaleType = (STOCKCHARTXLib.ScaleType)this.PRI_iScaleType;
                this.PRI_oChart.Alignment = this.PRI_iScaleAlign;
                this.PRI_oChart.XGrid = this.PRI_bHzGrid;
                this.PRI_oChart.YGrid = this.PRI_bVtGrid;
                this.PRI_oChart.DisplayTitles = this.PRI_bDisplayTitles;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        #endregion Chart Properties

        #endregion ChartX events
        private void PRI_oChart_ItemMouseMove(object sender, _DStockChartXEvents_ItemMouseMoveEvent oArgs)
        {
            
        }

        /// <summary>
        /// Hide and cancel both mark the dialog closed; only hide applies pending changes and
        /// recalculates.
        /// </summary>
        private void Ch_HideDialog(object oSender, EventArgs oArgs)
        {
            SetDialogStatus(false, false);
        }

        private void Ch_DialogCancel(object oSender, EventArgs oArgs)
        {
            SetDialogStatus(false, true);
        }

        private void Ch_ShowDialog(object oSender, EventArgs oArgs)
        {
            SetDialogStatus(true, false);
        }
        private void SetDialogStatus(bool bVisible, bool bCancel)
        {

            try
            {
                // A call that asks for the state already held does nothing, so a second hide
                // cannot apply the pending CI twice.
                if (PRI_bDialogShown == bVisible)
                {
                    return;
                }
                PRI_bDialogShown = bVisible;
                if (!PRI_bDialogShown)
                {
                    // Every close sets PRI_bHold and releases the trapped mouse, whether or not it
                    // was cancelled.
                    PRI_bHold = true;
                    UnTrapMouse();
                }
                if (!PRI_bDialogShown)
                {
                    // A cancel drops the pending CI name and the reset request, so the processed
                    // index is kept.
                    if (bCancel)
                    {
                        if (PRI_sLastCI != null)
                        {
                            PRI_sLastCI = null;
                        }
                        PRI_bResetProcessedIndex = false;
                    }
                    else
                    {
                        if (PRI_sLastCI != null)
                        {
                            // The pending CI is added after this call returns, through
                            // BeginInvoke, and the name is cleared so it is added once.
                            BeginInvoke(new Action<string>(AddCI_Donchi2), PRI_sLastCI);
                            PRI_sLastCI = null;
                        }
                        if (PRI_bResetProcessedIndex)
                        {
                            PRI_bResetProcessedIndex = false;
                            // Clearing PRI_oProcessedTill makes the processed positions start over
                            // on the next recalculation.
                            PRI_oProcessedTill.Clear();
                        }
                    }
                }
                if (!PRI_bDialogShown && !bCancel)
                {
                    RecalculateSeries();
                }

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        private void AutoDeleteLine(Indicator3 oInd, string sParentLine)
        {
            try
            {
                // An indicator line without a companion entry in AutoDeleteLine is left alone.
                if (!oInd.AutoDeleteLine.ContainsKey(sParentLine))
                {
                    return;
                }
                string sLine = oInd.AutoDeleteLine[sParentLine];
                // The companion series is only removed from the chart while PRI_oSymbolByLine
                // still tracks it, so an already deleted companion is skipped.
                if (PRI_oSymbolByLine.ContainsKey(sLine))
                {
                    PRI_oChart.RemoveSeries(sLine);
                }

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void DeleteIndicatorSeries(string sSymbol, string sLine)
        {
            try
            {
                if (!PRI_oIndBySymbol.ContainsKey(sSymbol))
                {
                    return;
                }
                // Removes the line from the indicator and from both line maps. Once the indicator
                // has no lines left, its watches are unsubscribed through UnSubscribeToInd and the
                // indicator is dropped from PRI_oIndBySymbol.
                Indicator3 oInd = PRI_oIndBySymbol[sSymbol];
                oInd.Remove(sLine);
                PRI_oSymbolByLine.Remove(sLine);
                PRI_oInvLines.Remove(sLine);
                // Only lines whose name starts with "News Sentiment" take their companion line
                // with them.
                if ((sLine.StartsWith("News Sentiment")))
                {
                    AutoDeleteLine(oInd, sLine);
                }
                if (!oInd.HasLines())
                {
                    ClearWatches(oInd.IndWatches, AppMain.PUB_oOmneConn.UnSubscribeToInd);
                    PRI_oIndBySymbol.Remove(sSymbol);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        
        #region EventHandlers
        private void Ch_DeleteSeries(object oSender, _DStockChartXEvents_DeleteSeriesEvent oArgs)
        {
            try
            {
                if (PRI_oSymbolByLine.ContainsKey(oArgs.name))
                {
                    // Indicator lines are found by name in PRI_oSymbolByLine. VWAP and volume CI
                    // series are matched by name prefix, so one deleted series can clear entries
                    // in more than one list.
                    DeleteIndicatorSeries(PRI_oSymbolByLine[oArgs.name], oArgs.name);
                }
                if (oArgs.name.StartsWith(CI_VWAP))
                {
                    PRI_oCIVWAP.Remove(oArgs.name);
                }
                if (oArgs.name.StartsWith("Ask Volume") || oArgs.name.StartsWith("Bid Volume"))
                {
                    PRI_oCIVol.Remove(oArgs.name);
                }
                RecalculateSeries();
                // When the volume panel is hidden, the collapsed state is applied again after the
                // deletion.
                if (PRI_bHideVolumeChart)
                {
                    EnDisVolumePanel(false);
                }

                // With a special layout loaded, getting down to a single series resets the whole
                // screen.
                if (PRI_bSpecialLoaded && PRI_oChart.SeriesCount == 1)
                {
                    ResetScreen();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        #endregion EventHandlers


        #region Volume methods
        private void EnDisVolumePanel(bool bShow)
        {
            try
            {
                // The value returned here is the index of the volume panel, or -1 when no volume
                // series exists, in which case nothing changes.
                int iPanelCount = PRI_oChart.GetPanelBySeriesName(TimeBars.VOLUME);
                if (iPanelCount == -1)
                {
                    return;
                }
                if (!bShow)
                {
                    // Hiding sets the panel's top to its bottom, giving it zero height without
                    // removing it.
                    int iY2 = PRI_oChart.get_PanelY2(iPanelCount);
                    PRI_oChart.set_PanelY1(iPanelCount, iY2);
                    PRI_bHideVolumeChart = true;
                    PRI_bSvHideVolume = false;
                }
                else
                {
                    int iY1, iY2;
                    if (PRI_oChart.PanelCount == 2)
                    {
                        // With two panels the boundary is put at 80% of chart height; for a height
                        // of 500 the price panel ends and the volume panel starts at 400.
                        PRI_oChart.set_PanelY2(0, (int)(this.PRI_oChart.Height * 0.8));
                        PRI_oChart.set_PanelY1(iPanelCount, (int)(this.PRI_oChart.Height * 0.8));
                    }
                    else
                    {
                        // Otherwise the panel above volume gives up its lower half. For Y1 = 100
                        // and Y2 = 300, the middle is 100 and both panels meet at 200.
                        --iPanelCount;
                        iY1 = PRI_oChart.get_PanelY1(iPanelCount);
                        iY2 = PRI_oChart.get_PanelY2(iPanelCount);
                        int iMiddle = (int)((iY2 - iY1) / 2.0);
                        PRI_oChart.set_PanelY2(iPanelCount, iY1 + iMiddle);
                        PRI_oChart.set_PanelY1(iPanelCount + 1, iY1 + iMiddle);
                    }
                    PRI_bHideVolumeChart = false;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        #endregion Volume methods

        #region Public Methods
        public string GetSymbolForLine(string sLine)
        {
            try
            {
                // Returns the symbol that owns an indicator line. It returns null when the line is
                // not tracked, and also when the lookup throws.
                if (PRI_oSymbolByLine.ContainsKey(sLine))
                {
                    return (string)PRI_oSymbolByLine[sLine];
                }
                return null;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }
        #endregion Public Methods

        private void Ch_SeriesMoved(object oSender, _DStockChartXEvents_SeriesMovedEvent oArgs)
        {
            try
            {
                // Moving a volume CI series clears the processed positions so they are rebuilt;
                // any move also triggers a recalculation.
                if (PRI_oCIVol.Contains(oArgs.name))
                {
                    PRI_oProcessedTill.Clear();
                }
                RecalculateSeries();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void RecalculateSeries()
        {
            try
            {
                // The recalculation is not done here: it only enables PRI_oTmSeries, and calling
                // it again while the timer is enabled changes nothing.
                if (!this.PRI_oTmSeries.Enabled)
                {
                    this.PRI_oTmSeries.Enabled = true;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        private void ApplyUEvents(Row oRow)
        {
            try
            {
                // Styles one grid row as a read-only, unselectable, centered bold row and wires
                // every cell's mouse, drag and paint handlers.
                CellRow oNew = oRow as CellRow;
                oNew.CanBeSelected = false;
                oNew.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oNew.BackColor = Color.Transparent;
                oNew.ForeColor = Color.White;
                if (!PRI_bIsSvSDataExists)
                {
                    // Without saved grid data the row gets a fixed height of 20 and a Trebuchet MS
                    // 8.25 bold font scaled by Phoenix.ProcessConstFontSize.
                    oNew.Height = 10 + 10;
                    oNew.Font = new System.Drawing.Font("Trebuchet MS", Phoenix.ProcessConstFontSize((float)8.25), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    oNew.Font = new Font(oNew.Font, FontStyle.Bold);
                }
                if (oNew != null)
                {
                    // Each call adds the handlers again, so a row must pass through here only once
                    // or its cells will fire each handler twice.
                    foreach (Xceed.Grid.Cell oItem in oNew.Cells)
                    {
                        oItem.ReadOnly = true;
                        oItem.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        oItem.AllowDrop = true;
                        oItem.MouseMove += oCell_MouseMove;
                        oItem.MouseDown += oCell_MouseDown;
                        oItem.MouseUp += oCell_MouseUp;
                        oItem.DragOver += oCell_DragOver;
                        oItem.DragLeave += oCell_DragLeave;
                        oItem.DragDrop += oCell_DragDrop;
                        oItem.Paint += oCell_Paint;
                    }
                }

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        #region Grid

        private void oCell_MouseMove(Object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;
                // A drag is only considered while a symbol token is loaded and the left button is
                // held.
                if (!MainFrame.IsEmpty(PRI_sToken) && oArgs.Button == MouseButtons.Left)
                {
                    HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                // PRI_oMouseLocation is set by a single left press and cleared on release, so
                // Point.Empty means no press is pending.
                if (PRI_oMouseLocation != Point.Empty)
                {
                    // The drag starts once the cursor moves more than 3 pixels on either axis.
                    // From (10,10), the point (14,10) starts it but (13,12) does not.
                    if (Math.Abs(PRI_oMouseLocation.X - oPoint.X) >
                        3 ||
                        Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) >
                        3)
                    {
                        // The start point is cleared first, so one press starts at most one drag.
                        PRI_oMouseLocation = Point.Empty;
                        // The payload carries the symbol, the exchange, the two joined by the
                        // configured separator, the token and this window's handle, and the drag
                        // runs from the grid as a Move.
                        DragDropData oData = new DragDropData(PRI_sSymbol, PRI_sExchange, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange, PRI_sToken, 0, this.Handle.ToInt32());
                        (PRI_oGdU as Control).DoDragDrop(oData, DragDropEffects.Move);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = (Xceed.Grid.Cell)oSender;
                var oParentRow = oCell.ParentRow;
                // A right press makes the clicked cell and its row current before the grid menu is
                // shown at the cursor.
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    PRI_oGdU.CurrentCell = oCell;
                    PRI_oGdU.CurrentRow = oParentRow as Xceed.Grid.Row;
                    PRI_oMnuGrid.Show(PRI_oGdU, PRI_oGdU.PointToClient(System.Windows.Forms.Control.MousePosition));
                    return;
                }
                else if (oArgs.Button != System.Windows.Forms.MouseButtons.Left || oArgs.Clicks > 1)
                {
                    return;
                }
                else if (oArgs.Button == System.Windows.Forms.MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oCell_MouseUp(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Releasing before the cursor has moved three pixels clears the start point and
                // cancels the pending drag.
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oCell_DragOver(Object oSender, DragEventArgs oArgs)
        {
            try
            {
                // Drops are accepted only for DragDropData whose token is not null and not the
                // "Invalid Symbol.." marker; anything else shows no drop effect.
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }
                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }
                oArgs.Effect = System.Windows.Forms.DragDropEffects.Move;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oCell_DragDrop(Object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }
                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }
                // A valid drop loads the dragged symbol text through ProcessToken; a payload
                // without EnteredSym is accepted but does nothing.
                if (oData.EnteredSym != null)
                {
                    ProcessToken(oData.EnteredSym, true);
                }

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;
                // The vertical line is drawn only on cells of the first visible column, so it
                // marks the grid's left edge. The horizontal line is one pixel at the top of every
                // cell.
                if (PRI_oGdU.VtLine && oCell.ParentColumn == PRI_oGdU.FirstVisibleColumn)
                {
                    oArgs.Graphics.FillRectangle(new System.Drawing.SolidBrush(PRI_oGdU.VtColor), 0, 0, 1, oArgs.ClientRectangle.Height);
                }
                if (PRI_oGdU.HzLine)
                {
                    oArgs.Graphics.FillRectangle(new System.Drawing.SolidBrush(PRI_oGdU.HzColor), 0, 0, oArgs.ClientRectangle.Width, 1);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void oCell_DragLeave(object oSender, EventArgs oArgs)
        {
        }
        #endregion Grid
    }
}
