/*
 * Adds any missing grid columns to PRI_oGdU, and handles mouse, keyboard and zoom input on the
 * stock chart: crosshairs, one-click orders, dragging horizontal lines, scrolling and the blinking
 * order button. Left-button down decides what a press means (order click, crosshair tool or panel
 * resizing), and left-button up reads and clears those flags, so the two handlers work as a pair.
 * PRI_oPrevPoint, recorded on button down, lets SetSelected tell a drag of a horizontal line from
 * a plain click. Keyboard moves go through PRI_iCurrentRec and PRI_iCurrentY. Any move that
 * scrolls the chart turns on PRI_oTmTrend while trend lines or bid, ask, trade or AOFP overlays
 * are shown.
 */
using Xceed.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;
using Xceed.Grid;
using Xceed.Editors;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb
    {
        /// <summary>
        /// Adds columns that are not yet in PRI_oGdU, in groups. Each group is checked only through
        /// its first column: if that column exists, the whole group is skipped, even when later
        /// members of the group are absent. Every column added here starts hidden with
        /// DefaultVisibility false, and each has its own distinct Tag number, so calling this again
        /// on a grid that already has the columns changes nothing.
        /// </summary>
        private void UpgradeColumns()
        {
            try
            {
                ColumnEx oCol;
                // Sentinel for the three volume columns; "Volume Bought" and "Volume Sold" are
                // added only when "Prev Day Volume" is missing.
                if (PRI_oGdU.Columns.IndexOf("Prev Day Volume") == -1)
                {
                    oCol = new ColumnEx("Prev Day Volume");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 86;
                    // Sorting on this column goes through CompareDecimal rather than the grid's
                    // default comparison.
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Volume Bought");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 87;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Volume Sold");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 88;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                if (PRI_oGdU.Columns.IndexOf("Settlement Price") == -1)
                {
                    // Unlike its neighbours, Settlement Price sets no DataComparer, so it keeps
                    // whatever comparison the grid uses by default.
                    oCol = new ColumnEx("Settlement Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Tag = 50;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Width = 100;
                    PRI_oGdU.Columns.Add(oCol);
                }

                // "Last Mid Price" stands for all five mid-price columns (Last, Open, High, Low,
                // Close), which are appended in that order.
                if (PRI_oGdU.Columns.IndexOf("Last Mid Price") == -1)
                {
                    oCol = new ColumnEx("Last Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 93;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Open Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 94;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("High Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 95;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Low Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 96;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Close Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 97;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                // The net and percent mid-price change columns are added as a pair, keyed on the
                // net column.
                if (PRI_oGdU.Columns.IndexOf("Net Change Mid Price") == -1)
                {
                    oCol = new ColumnEx("Net Change Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 98;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("% Change Mid Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 99;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                // Keyed on the CI_VWAP constant rather than a literal, so the same name is used
                // for both the check and the new column; "VWAP Long" is added with it.
                if (PRI_oGdU.Columns.IndexOf(CI_VWAP) == -1)
                {
                    oCol = new ColumnEx(CI_VWAP);
                    oCol.Width = 62;
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 64;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("VWAP Long");
                    oCol.Width = 110;
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 115;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                // Session Type and Trading Venue hold text and sort with CompareString;
                // Consolidated Volume, added between them, sorts as a decimal.
                if (PRI_oGdU.Columns.IndexOf("Session Type") == -1)
                {
                    oCol = new ColumnEx("Session Type");
                    oCol.Width = 80;
                    oCol.Tag = 134;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Consolidated Volume");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 90;
                    oCol.Tag = 135;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Trading Venue");
                    oCol.Width = 80;
                    oCol.Tag = 136;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Add(oCol);
                }

                if (PRI_oGdU.Columns.IndexOf("Tick") == -1)
                {
                    oCol = new ColumnEx("Tick");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 70;
                    oCol.Tag = 24;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                if (PRI_oGdU.Columns.IndexOf("Previous Day's Adjusted Close Price") == -1)
                {
                    oCol = new ColumnEx("Previous Day's Adjusted Close Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 130;
                    oCol.Tag = 137;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }

                if (PRI_oGdU.Columns.IndexOf("Net Tick Change") == -1)
                {
                    oCol = new ColumnEx("Net Tick Change");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 54;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 100;
                    oCol.DataComparer = new CompareDecimal();
                    // Net Tick Change is placed right after "Percent Change" when that column
                    // exists. For example, with Percent Change at index 5 the new column is
                    // inserted at 6 and its VisibleIndex is also set to 6, so the collection order
                    // and the display order agree. Without Percent Change it is appended at the
                    // end.
                    int iIdxPChag = PRI_oGdU.Columns.IndexOf("Percent Change");
                    if (iIdxPChag != -1)
                    {
                        PRI_oGdU.Columns.Insert(iIdxPChag + 1, oCol);
                        oCol.VisibleIndex = iIdxPChag + 1;
                    }
                    else
                    {
                        PRI_oGdU.Columns.Add(oCol);
                    }
                }

                if (PRI_oGdU.Columns.IndexOf("Consolidated Trade Size") == -1)
                {
                    oCol = new ColumnEx("Consolidated Trade Size");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Width = 80;
                    oCol.Tag = 138;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }
            }
            catch (Exception oE)
            {
                // A failure is only logged, so columns added before the failing step stay in the
                // grid.
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// When "Symbol" is missing, inserts seven identifying columns at the front of PRI_oGdU,
        /// all hidden. Columns already in the grid move right by seven places. Only "Symbol" is
        /// checked, so the other six are added or skipped together with it.
        /// </summary>
        private void UpgradeColumnsU()
        {
            try
            {
                if (PRI_oGdU.Columns.IndexOf("Symbol") == -1)
                {
                    ColumnEx oCol;
                    // Starts at -1 so that the pre-increment in each Insert gives positions 0 to
                    // 6, in the order the columns appear below.
                    int iIdxCol = -1;
                    oCol = new ColumnEx("Symbol");
                    oCol.Width = 106;
                    oCol.Tag = 1;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    // VisibleIndex is set after each insert so the display order matches the
                    // insertion position.
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Exchange");
                    oCol.Width = 58;
                    oCol.Tag = 0;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Product");
                    oCol.Width = 58;
                    oCol.Tag = 27;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Description");
                    oCol.Width = 180;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 32;
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Expiry");
                    oCol.Width = 70;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 2;
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Expiration Date");
                    oCol.Width = 70;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 116;
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;

                    oCol = new ColumnEx("Expiration Time");
                    oCol.Width = 70;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = 76;
                    PRI_oGdU.Columns.Insert(++iIdxCol, oCol);
                    oCol.VisibleIndex = iIdxCol;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Ends the gesture that Ch_OnLButtonDown began. The resize flag is copied and then cleared
        /// at once, so it lasts for exactly one press whatever happens next.
        /// </summary>
        private void Ch_OnLButtonUp(object oSender, EventArgs oArgs)
        {
            try
            {
                bool bTmpPanRes = PRI_bPanelResizing;
                PRI_bPanelResizing = false;

                // A crosshair tool switched on by the button-down is switched off again on
                // release, so the crosshairs hide unless they are stuck (ShowCrossHairs refuses to
                // hide them while PRI_bCrossHairsToolStuck is set).
                if (PRI_bCrossHairsToolEnabled)
                {
                    PRI_bCrossHairsToolEnabled = false;
                    PRI_bCrossHairs = false;
                    ShowCrossHairs(PRI_bCrossHairs);
                }

                // After a panel resize with the volume chart set to hidden, the volume panel is
                // disabled again. BeginInvoke posts the call, so it runs only after this mouse
                // handler has returned.
                if (bTmpPanRes && PRI_bHideVolumeChart)
                {
                    BeginInvoke(new Action<bool>(EnDisVolumePanel), new object[] { false });
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// A press either places a pending one-click order or sets the state that Ch_OnLButtonUp
        /// later reads. The order branch needs all of these: the crosshair tool enabled, no drawing
        /// in progress, trading allowed, a pending one-click type and a non-empty price saved in
        /// PRI_sRightClickPrice.
        /// </summary>
        private void Ch_OnLButtonDown(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bCrossHairsToolEnabled && !PRI_bUserDrawing && PRI_bTrade && PRI_oOneClick != OneClick.None && !string.IsNullOrEmpty(PRI_sRightClickPrice))
                {
                    // With false, EnDisButtonAnimation does not read its button argument; it stops
                    // whichever button the timer is blinking and restores its caption.
                    EnDis1ClickCrossHairs(false);
                    EnDisButtonAnimation(PRI_oBn1BuyLimit, false);
                    switch (PRI_oOneClick)
                    {
                        case OneClick.BuyLimit:
                            HandleOrders(ChartOrderType.Limit, true, "Buy ", "Click", PRI_sRightClickPrice);
                            // Resetting to None makes the one-click order fire only once; the
                            // early return skips the crosshair handling below for this press.
                            PRI_oOneClick = OneClick.None;
                            return;
                        case OneClick.SellLimit:
                            HandleOrders(ChartOrderType.Limit, false, "Sell ", "Click", PRI_sRightClickPrice);
                            PRI_oOneClick = OneClick.None;
                            return;
                        case OneClick.BuyStop:
                            HandleOrders(ChartOrderType.Stop, true, "Buy ", "Click", PRI_sRightClickPrice);
                            PRI_oOneClick = OneClick.None;
                            return;
                        case OneClick.SellStop:
                            HandleOrders(ChartOrderType.Stop, false, "Sell ", "Click", PRI_sRightClickPrice);
                            PRI_oOneClick = OneClick.None;
                            return;
                        case OneClick.BuyIfT:
                            HandleOrders(ChartOrderType.IfTouched, true, "Buy ", "Click", PRI_sRightClickPrice);
                            PRI_oOneClick = OneClick.None;
                            return;
                        case OneClick.SellIfT:
                            HandleOrders(ChartOrderType.IfTouched, false, "Sell ", "Click", PRI_sRightClickPrice);
                            PRI_oOneClick = OneClick.None;
                            return;
                    }
                }

                // Any other press unsticks the crosshairs and records the mouse position, which
                // SetSelected compares against to detect that a horizontal line was dragged.
                CrossHairsStuck = false;
                PRI_oPrevPoint = MousePosition;
                // Only on empty chart space (no selected key) with no drawing in progress: the
                // default cursor starts the crosshair tool, and any other cursor marks the press
                // as a panel resize for Ch_OnLButtonUp.
                if (!PRI_bCrossHairsToolEnabled && !PRI_bUserDrawing && PRI_oChart.SelectedKey == "")
                {
                    if (Cursor.Current == Cursors.Default)
                    {
                        PRI_bCrossHairsToolEnabled = true;
                    }
                    else
                    {
                        PRI_bPanelResizing = true;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Starts or stops the caption blink on one button. The PRI_oTmButton timer's Tag holds the
        /// button being blinked, and that button's Operation property holds its real caption while
        /// its Text alternates.
        /// </summary>
        private void EnDisButtonAnimation(CustomButton oCToEnable, bool bEnable)
        {
            try
            {
                CustomButton oTmpTag;
                if (bEnable)
                {
                    // Before switching to a new button, the old one gets its caption back so it is
                    // not left blank. Because this restore runs before Operation is copied below,
                    // enabling the same button twice while its text is blanked still saves the
                    // real caption.
                    if (PRI_oTmButton.Tag != null)
                    {
                        if ((oTmpTag = PRI_oTmButton.Tag as CustomButton) != null)
                        {
                            oTmpTag.Text = oTmpTag.Operation;
                        }
                    }
                    // Passing null here clears the Tag but still starts the timer; TmButtonTick
                    // then has nothing to change.
                    PRI_oTmButton.Tag = oCToEnable;
                    if (oCToEnable != null)
                    {
                        // The caption is saved into Operation before the first tick can blank
                        // Text.
                        oCToEnable.Operation = oCToEnable.Text;
                    }

                    if (!PRI_oTmButton.Enabled)
                    {
                        PRI_oTmButton.Start();
                    }
                }
                else
                {
                    // The timer is stopped before the caption is restored, so no tick can blank it
                    // again afterwards.
                    if (PRI_oTmButton.Enabled)
                    {
                        PRI_oTmButton.Stop();
                    }

                    if (PRI_oTmButton.Tag != null)
                    {
                        if ((oTmpTag = PRI_oTmButton.Tag as CustomButton) != null)
                        {
                            oTmpTag.Text = oTmpTag.Operation;
                        }
                        PRI_oTmButton.Tag = null;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Each timer tick swaps the tagged button's text between its saved Operation caption and
        /// an empty string, which makes the button blink.
        /// </summary>
        private void TmButtonTick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTmButton.Tag != null)
                {
                    CustomButton oTmpTag;
                    if ((oTmpTag = PRI_oTmButton.Tag as CustomButton) != null)
                    {
                        if (oTmpTag.Text == oTmpTag.Operation)
                        {
                            oTmpTag.Text = "";
                        }
                        else
                        {
                            oTmpTag.Text = oTmpTag.Operation;
                        }
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Shows or hides all four crosshair panels (horizontal and vertical lines and their price
        /// labels). PRI_oPnlCrossHz.Visible stands for the whole set. PRI_bCrossHairs records the
        /// request even when nothing changes.
        /// </summary>
        private void ShowCrossHairs(bool bShow)
        {
            try
            {
                PRI_bCrossHairs = bShow;
                // Showing needs the tool to be enabled or stuck; a request to show while neither
                // holds is ignored.
                if (!PRI_oPnlCrossHz.Visible && bShow && (PRI_bCrossHairsToolEnabled || PRI_bCrossHairsToolStuck))
                {
                    PRI_oPnlCrossHz.Visible = true;
                    PRI_oPnlCrossVt.Visible = true;
                    PRI_oPnlPriceHz.Visible = true;
                    PRI_oPnlPriceVt.Visible = true;
                    // The price-info box appears only outside compact mode and only when the
                    // PRI_bShowPriceInfo setting is on.
                    if (!PRI_bCompactMode && PRI_bShowPriceInfo)
                    {
                        ShowPriceInfo(true);
                    }
                    // Panels are raised in this order so the price labels lie above the lines, and
                    // the price-info box, raised last, lies above everything.
                    PRI_oPnlCrossHz.BringToFront();
                    PRI_oPnlCrossVt.BringToFront();
                    PRI_oPnlPriceVt.BringToFront();
                    PRI_oPnlPriceHz.BringToFront();
                    if (PRI_oPriceInfo.Visible)
                    {
                        PRI_oPriceInfo.BringToFront();
                    }
                }
                else if (PRI_oPnlCrossHz.Visible && !bShow && !PRI_bCrossHairsToolStuck)
                {
                    CrossHairsEnabled = false;
                    PRI_oPnlCrossHz.Visible = false;
                    PRI_oPnlCrossVt.Visible = false;
                    PRI_oPnlPriceHz.Visible = false;
                    PRI_oPnlPriceVt.Visible = false;
                    ShowPriceInfo(false);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// The horizontal-only form of ShowCrossHairs. With bShowHzLine false, only the price label
        /// is shown. Unlike ShowCrossHairs, it ignores the stuck flag.
        /// </summary>
        private void ShowCrossHairsHz(bool bShow, bool bShowHzLine = true)
        {
            try
            {
                PRI_bCrossHairs = bShow;
                // The show check reads the line's visibility, but the hide check below reads the
                // label's. With the line suppressed, a repeated show call runs again, and a hide
                // call still works because the label is visible.
                if (!PRI_oPnlCrossHz.Visible && bShow && PRI_bCrossHairsToolEnabled)
                {
                    PRI_oPnlCrossHz.Visible = bShowHzLine;
                    PRI_oPnlPriceHz.Visible = true;
                    PRI_oPnlCrossHz.BringToFront();
                    PRI_oPnlPriceHz.BringToFront();
                    if (PRI_oPriceInfo.Visible)
                    {
                        PRI_oPriceInfo.BringToFront();
                    }
                }
                else if (PRI_oPnlPriceHz.Visible && !bShow)
                {
                    CrossHairsEnabled = false;
                    PRI_oPnlCrossHz.Visible = false;
                    PRI_oPnlPriceHz.Visible = false;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Passes false for the left-click flag, so selecting a series this way never starts the
        /// drag handling of a horizontal line.
        /// </summary>
        private void Ch_SelectSeries(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_SelectSeriesEvent oArgs)
        {
            try
            {
                SetSelected(oArgs.name, STOCKCHARTXLib.ObjectType.ObjectTypeSeries, false);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Passes true, so a left click on a horizontal line can count as a drag in SetSelected.
        /// </summary>
        private void Ch_ItemLeftClick(object oSender, AxSTOCKCHARTXLib._DStockChartXEvents_ItemLeftClickEvent oArgs)
        {
            try
            {
                SetSelected(oArgs.name, oArgs.objectType, true);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Records the selected chart object and its type in PRI_sSelectedObject and
        /// PRI_oSelectedObjectType, which HandleTrendMove and the delete key read later.
        /// </summary>
        private void SetSelected(string sSelectedObject, STOCKCHARTXLib.ObjectType oSelectedObjectType, bool bLeftClick)
        {
            try
            {
                PRI_sSelectedObject = sSelectedObject;
                PRI_oSelectedObjectType = oSelectedObjectType;
                switch (PRI_oSelectedObjectType)
                {
                    // The series type and all four indicator types set PRI_bSeriesSelected; every
                    // other type clears it.
                    case STOCKCHARTXLib.ObjectType.ObjectTypeSeries:
                    case STOCKCHARTXLib.ObjectType.ObjectTypeIndicatorT1:
                    case STOCKCHARTXLib.ObjectType.ObjectTypeIndicatorT2:
                    case STOCKCHARTXLib.ObjectType.ObjectTypeIndicatorS:
                    case STOCKCHARTXLib.ObjectType.ObjectTypeIndicatorO:
                        PRI_bSeriesSelected = true;
                        break;
                    case STOCKCHARTXLib.ObjectType.ObjectTypeTrendT1:
                        PRI_bSeriesSelected = false;
                        // A horizontal line counts as moved only on a left click where the mouse
                        // is no longer at the point recorded on button-down; a click without
                        // movement just selects it.
                        if (bLeftClick && MousePosition != PRI_oPrevPoint)
                        {
                            HandleTrendMove();
                        }
                        break;
                    default:
                        PRI_bSeriesSelected = false;
                        break;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Handles a horizontal line that was dragged. The bid, ask and trade lines are handed to
        /// their own update methods. Any other line must be a key of PRI_oTrendLines, which maps a
        /// line name to its price. The user is then asked to confirm the new value, and the lines
        /// are redrawn from the dictionary.
        /// </summary>
        private void HandleTrendMove()
        {
            try
            {
                if (PRI_sSelectedObject == BID_TREND)
                {
                    UpdateBid();
                    return;
                }
                if (PRI_sSelectedObject == ASK_TREND)
                {
                    UpdateAsk();
                    return;
                }
                if (PRI_sSelectedObject == TRD_TREND)
                {
                    UpdateTrd();
                    return;
                }

                if (PRI_oTrendLines.Count == 0)
                {
                    return;
                }
                if (!PRI_oTrendLines.ContainsKey(PRI_sSelectedObject))
                {
                    return;
                }
                double dOldPrice;
                // The price under the mouse's Y position is read, converted to the API format for
                // PRI_sToken and parsed. If the text does not parse, the method stops without
                // redrawing.
                string sOldPrice = GetTradePriceAtY(PRI_oChart.PointToClient(MousePosition).Y, out double dNewPrice);
                DialogResult oDsr;
                string sTmpPrice = MainFrame.GetInAPIFormat(PRI_sToken, sOldPrice);
                if (!double.TryParse(sTmpPrice, out dOldPrice))
                {
                    return;
                }
                // Exact double comparison: a drag that ends at the stored price is treated as no
                // move, and the lines are only redrawn.
                if (dOldPrice == PRI_oTrendLines[PRI_sSelectedObject])
                {
                    UpdateTrendLines();
                    return;
                }
                // Lines whose name is also a key of PRI_oOrders leave here without a prompt.
                if (PRI_oOrders.ContainsKey(PRI_sSelectedObject))
                {
                    return;
                }
                // The prompt's default is the dragged price scaled by PRI_dF2Q. Cancelling redraws
                // the lines from the unchanged dictionary, which puts the line back at its stored
                // price.
                sOldPrice = InputBox.ShowInputBox(TopMost, true, "Horizontal Line", "Set at value:", (dOldPrice * PRI_dF2Q).ToString(), out oDsr);
                if (oDsr != DialogResult.OK)
                {
                    UpdateTrendLines();
                    return;
                }
                // An empty entry becomes "0", so clearing the box sets the line to zero.
                if (sOldPrice == "")
                {
                    sOldPrice = "0";
                }
                // Text that does not parse as a number returns without redrawing.
                if (!double.TryParse(sOldPrice, out dOldPrice))
                {
                    return;
                }
                string sFmtdVal;
                sFmtdVal = MainFrame.GetInAPIFormat(PRI_sToken, sOldPrice);
                double dFmtdVal;
                // dFmtdVal serves only to check that the API-formatted text parses; the value
                // stored below is the one parsed from the user's text.
                if (!double.TryParse(sFmtdVal, out dFmtdVal))
                {
                    return;
                }
                PRI_oTrendLines[PRI_sSelectedObject] = dOldPrice;
                UpdateTrendLines();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void Ch_PreviewKeyDown(object oSender, PreviewKeyDownEventArgs oArgs)
        {
            try
            {
                ChHandleKeyDown(oArgs.KeyCode);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Changes the number of bars shown, but only while the max checkbox is ticked. Zooming in
        /// (bPlus true) lowers the count by the spin control's increment only while the count is
        /// above that increment. With Increment 10, a count of 15 goes to 5, and at 5 the test 5
        /// &gt; 10 fails, so the count never drops to zero. Zooming out raises the count while it
        /// is still below RecordCount; the test comes before the step, so with count 95,
        /// RecordCount 100 and Increment 10 the step is still taken.
        /// </summary>
        private void ZoomChart(bool bPlus)
        {
            try
            {
                if (!bPlus)
                {
                    if (PRI_oChkMax.Checked && PRI_oNmMax.Value < PRI_oChart.RecordCount)
                    {
                        PRI_oNmMax.Value += PRI_oNmMax.Nm.Increment;
                        UpdateMaxText(); UpdateMax();
                    }
                }
                else
                {
                    if (PRI_oChkMax.Checked && PRI_oNmMax.Value > PRI_oNmMax.Nm.Increment)
                    {
                        PRI_oNmMax.Value -= PRI_oNmMax.Nm.Increment;
                        UpdateMaxText(); UpdateMax();
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Escape unsticks the crosshairs and Delete removes the selected object. Left and Right
        /// move the vertical crosshair by one record while its price label is visible, and
        /// otherwise scroll the chart. Up and Down move the horizontal crosshair by one pixel
        /// whether or not it is showing. All other keys are ignored.
        /// </summary>
        private void ChHandleKeyDown(Keys oKeyCode)
        {
            try
            {
                switch (oKeyCode)
                {
                    case Keys.Escape:
                        CrossHairsStuck = false;
                        break;
                    case Keys.Delete:
                        DeleteSelected();
                        break;
                    case Keys.Left:
                        if (PRI_oPnlPriceVt.Visible)
                        {
                            MoveCrossHairVt(PRI_iCurrentRec - 1);
                        }
                        else
                        {
                            MoveChart(true);
                        }
                        break;

                    case Keys.Right:
                        if (PRI_oPnlPriceVt.Visible)
                        {
                            MoveCrossHairVt(PRI_iCurrentRec + 1);
                        }
                        else
                        {
                            MoveChart(false);
                        }
                        break;
                    case Keys.Up:
                        MoveCrossHairHz(PRI_iCurrentY - 1);
                        break;
                    case Keys.Down:
                        MoveCrossHairHz(PRI_iCurrentY + 1);
                        break;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// iRecord is one-based: record n is PRI_oData[n - 1]. A value outside 1..Count returns
        /// before any state changes, so arrow keys stop at either end of the data.
        /// </summary>
        private void MoveCrossHairVt(int iRecord)
        {
            try
            {
                BarData oBar;
                int iX;
                bool bFoundScrollAction = false;
                if (iRecord > 0 && iRecord <= PRI_oData.Count)
                {
                    PRI_iCurrentRec = iRecord;
                    oBar = PRI_oData[iRecord - 1];
                    PRI_dCurrentX = oBar.jDate;
                }
                else
                {
                    return;
                }

                // A record just outside the visible range scrolls the chart by one record.
                // PRI_bScrollByKB is set before the scroll call, so it is already true while the
                // chart handles that scroll.
                if (PRI_iCurrentRec < PRI_oChart.FirstVisibleRecord)
                {
                    PRI_bScrollByKB = true;
                    bFoundScrollAction = true;
                    PRI_oChart.ScrollLeft(1);
                }
                else if (PRI_iCurrentRec > PRI_oChart.LastVisibleRecord)
                {
                    PRI_bScrollByKB = true;
                    bFoundScrollAction = true;
                    PRI_oChart.ScrollRight(1);
                }
                // The X position is measured from the first visible record, which is read after
                // any scroll above, so the line lands correctly inside the shifted view.
                iX = PRI_oChart.GetXPixel(PRI_iCurrentRec) - PRI_oChart.GetXPixel(PRI_oChart.FirstVisibleRecord);
                // The casts to object force a reference comparison: only the very instance held in
                // PRI_oPropBar is labelled "Realtime". Every other bar shows its own time.
                if ((object)oBar == (object)PRI_oPropBar)
                {
                    SetCrossVt(iX, "Realtime");
                }
                else
                {
                    SetCrossVt(iX, oBar.Time);
                }

                ShowLeftClickBox(PRI_iCurrentRec);

                // After a scroll, PRI_oTmTrend is enabled when any trend line or bid, ask, trade
                // or AOFP overlay is shown.
                if (bFoundScrollAction)
                {
                    if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                    {
                        if (!PRI_oTmTrend.Enabled)
                        {
                            PRI_oTmTrend.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Scrolls the view two records per key press and does nothing while the crosshairs are
        /// stuck. bFoundScrollAction is always true once the stuck check has passed, so the timer
        /// check below always runs.
        /// </summary>
        private void MoveChart(bool bLeft)
        {
            try
            {
                bool bFoundScrollAction = false;
                if (PRI_bCrossHairsToolStuck)
                {
                    return;
                }
                if (bLeft)
                {
                    PRI_bScrollByKB = true;
                    bFoundScrollAction = true;
                    PRI_oChart.ScrollLeft(2);
                }
                else
                {
                    PRI_bScrollByKB = true;
                    bFoundScrollAction = true;
                    PRI_oChart.ScrollRight(2);
                }

                if (bFoundScrollAction)
                {
                    if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                    {
                        if (!PRI_oTmTrend.Enabled)
                        {
                            PRI_oTmTrend.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Y is clamped to the bottom of panel 0, and PRI_iCurrentY is stored before the range
        /// check. The check is strict at both ends, so the clamped value itself returns without
        /// moving the line. For example, with a panel bottom of 400, an input of 401 is clamped and
        /// stored as 400, but 400 &lt; 400 fails and the label stays where it was. An input of 0 or
        /// less is stored the same way without an update.
        /// </summary>
        private void MoveCrossHairHz(int iY)
        {
            try
            {
                if (iY > PRI_oChart.get_PanelY2(0))
                {
                    iY = PRI_oChart.get_PanelY2(0);
                }
                PRI_iCurrentY = iY;
                string sPrice;
                if (iY < PRI_oChart.get_PanelY2(0) && iY > 0)
                {
                    // PRI_dCurrentY receives the price for this pixel through the out argument.
                    sPrice = GetTradePriceAtY(iY, out PRI_dCurrentY);
                }
                else
                {
                    return;
                }

                SetCrossHz(iY, sPrice);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Keeps the horizontal crosshair at the same pixel after the price scale changes and
        /// updates only its price label. If the chart returns 0 for that pixel, GetTradePriceAtYAlt
        /// supplies the value. The label is rewritten only when the price differs from
        /// PRI_dCurrentY.
        /// </summary>
        private void ReAdjustHzScale()
        {
            try
            {
                double dNewVal = PRI_oChart.GetYValueByPixel(PRI_iCurrentY);
                if (dNewVal == 0)
                {
                    dNewVal = GetTradePriceAtYAlt(PRI_iCurrentY);
                }

                if (PRI_dCurrentY != dNewVal)
                {
                    string sPrice = GetTradePriceAtY(PRI_iCurrentY, dNewVal, out PRI_dCurrentY);
                    PRI_oLblPriceHz.Text = sPrice;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// The opposite approach to ReAdjustHzScale: it keeps the price and moves the line to that
        /// price's new pixel in panel 0. It returns early when the pixel has not changed and clamps
        /// only at the panel bottom. It passes null as the label text.
        /// </summary>
        private void ReAdjustHzScale_Org()
        {
            try
            {
                int iTmpY = PRI_oChart.GetYPixel(0, PRI_dCurrentY);
                if (iTmpY == PRI_iCurrentY)
                {
                    return;
                }
                if (iTmpY > PRI_oChart.get_PanelY2(0))
                {
                    iTmpY = PRI_oChart.get_PanelY2(0);
                }
                PRI_iCurrentY = iTmpY;
                SetCrossHz(iTmpY, null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
    }
}
