/*
 * Drives the order-book window's grid display and its reaction to account, order and position
 * changes. The paint handler draws a volume bar behind a cell and the width handler keeps related
 * columns the same width. UpdateSettings re-applies global display options to columns, rows,
 * labels and the update mode; UpdateUpdateFrequency registers or unregisters the form for
 * order-book notifications. OnGenNotify routes incoming messages by code. Order messages go to
 * UpdateOrders, which moves order keys among PRI_oLimitList, PRI_oStopList and PRI_oTouchList and
 * adds, reprices or removes each order's per-price MBO entry; position messages go to UpdatePNL.
 * Most methods catch and log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using Xceed.Grid;
using Xceed.Editors;
using Xceed.Grid.Editors;

#pragma warning disable

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {

        #region Layout
        /// <summary>
        /// Draws a bar behind the cell whose length is the row's volume, taken from the Tag of the
        /// row's GDHTOTALVOL cell, relative to PRI_oBookKeeper.volAtMax(). The cell's number is
        /// then painted over it. If histogram-with-volume is off, the volume tag is null, the
        /// maximum is zero or less, or the volume is above the maximum, only the number is painted.
        /// </summary>
        private           void oH2Cell_Paint( object oSender, GridPaintEventArgs oArgs )
        {
            try {
                // A sender that is not a Cell gives null here; the exception that follows is
                // caught and logged below.
                Cell        oCell       = oSender as Cell;
                if ( !PRI_bHistogramWithVol ) {
                    if ( oCell.Tag != null ) {
                        PaintNumber( oCell, oArgs );
                    }
                    return;
                }
                // The bar length comes from the row's total-volume cell, not from this cell's own
                // value, so every cell painted by this handler shows that row's volume.
                Cell        oVolCell    = oCell.ParentRow.Cells[GDHTOTALVOL];
                if ( oVolCell.Tag == null ) {
                    if ( oCell.Tag != null ) {
                        PaintNumber( oCell, oArgs );
                    }
                    return;
                }
                // The Tag must hold a boxed long. A tag of any other type throws
                // InvalidCastException when unboxed, and that exception is logged.
                long        iVol        = ( long )oVolCell.Tag;
                long        iVolAtMax   = PRI_oBookKeeper.volAtMax();
                // A non-positive maximum would divide by zero or give a negative ratio in the
                // width calculation below, so no bar is drawn.
                if ( iVolAtMax <= 0 ) {
                    if ( oCell.Tag != null ) {
                        PaintNumber( oCell, oArgs );
                    }
                    return;
                }
                // A ratio above 1 would give a bar longer than the space allowed for it, so such
                // rows show only the number.
                if ( iVol > iVolAtMax ) {
                    if ( oCell.Tag != null ) {
                        PaintNumber( oCell, oArgs );
                    }
                    return;
                }
                Rectangle   oRect;
                // The bar may fill only three quarters of the cell. For a 100-pixel cell, the
                // space is 100 - round(25) = 75; a volume of 40 against a maximum of 80 gives
                // round(0.5 * 75) = 38 pixels.
                int         iWidth      = ( int ) oArgs.ClientRectangle.Width;
                iWidth                  -= ( int )Math.Round( iWidth * ( 1.0d / 4.0d ) );
                int         iPaintWidth = ( int )Math.Round( ( ( double )iVol / ( double )iVolAtMax ) * iWidth );
                // A bar that rounds to zero width, or a cell with no height, draws nothing, and
                // the number is still painted.
                if ( iPaintWidth > 0 ) {
                    if ( oArgs.ClientRectangle.Height > 0 ) {
                        // When the start and end colours are equal, a plain solid fill is used.
                        // Otherwise a horizontal gradient (angle 0) runs from the start colour to
                        // the end colour across the bar's own width.
                        if ( AppMain.PUB_oGlobalOptions.HistogramStartColor == AppMain.PUB_oGlobalOptions.HistogramEndColor ) {
                            oArgs.Graphics.FillRectangle( new SolidBrush( AppMain.PUB_oGlobalOptions.HistogramStartColor ), 0, 0, iPaintWidth, oArgs.ClientRectangle.Height );
                        }
                        else {
                            // The gradient rectangle starts at x = -1, while the solid fill starts
                            // at x = 0.
                            oRect = new Rectangle( -1, 0, iPaintWidth, oArgs.ClientRectangle.Height ); 
                            LinearGradientBrush i_oBrush = new LinearGradientBrush( oRect, AppMain.PUB_oGlobalOptions.HistogramStartColor, AppMain.PUB_oGlobalOptions.HistogramEndColor, 0.0F, true );
                            oArgs.Graphics.FillRectangle( i_oBrush, oRect );
                        }
                    }
                }
                // The number is painted after the bar so that it stays visible on top of it.
                if ( oCell.Tag != null ) {
                    PaintNumber( oCell, oArgs );
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Keeps column widths in step. The four profit/loss columns share one width, and the
        /// Volume and Total Volume columns share another. Whichever column the user resizes becomes
        /// the source width for the others in its group.
        /// </summary>
        private void oCol_WidthChanged( object sender, EventArgs e )
        {
            try {
                Column  oCol    = sender as Column;
                Column  oOther;
                // Field names that differ only by a trailing space are separate columns. A resize
                // of any column not listed here changes nothing else.
                switch ( oCol.FieldName ) {
                case "Profit/Loss" :
                    oOther          = PRI_oGrid.Columns["Profit/Loss "];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L"];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L "];
                    oOther.Width    = oCol.Width;
                    break;
                case "Profit/Loss " :
                    oOther          = PRI_oGrid.Columns["Profit/Loss"];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L"];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L "];
                    oOther.Width    = oCol.Width;
                    break;
                case "Open P&L" :
                    oOther          = PRI_oGrid.Columns["Profit/Loss"];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Profit/Loss "];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L "];
                    oOther.Width    = oCol.Width;
                    break;
                case "Open P&L " :
                    oOther          = PRI_oGrid.Columns["Profit/Loss"];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Profit/Loss "];
                    oOther.Width    = oCol.Width;
                    oOther          = PRI_oGrid.Columns["Open P&L"];
                    oOther.Width    = oCol.Width;
                    break;
                case "Volume":
                    oOther          = PRI_oGrid.Columns["Total Volume"];
                    oOther.Width    = oCol.Width;
                    break;
                case "Total Volume":
                    oOther          = PRI_oGrid.Columns["Volume"];
                    oOther.Width    = oCol.Width;
                    break;
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Sets column titles to their defaults. The QP title depends on PRI_oMBODisplay: the four
        /// order-based modes get the "Orders" title, and every other mode gets the "Quantity"
        /// title.
        /// </summary>
        private void ChangeDefaults()
        {
            try {
                PRI_oGrid.Columns["S"].Title                        = "SM";
                switch ( PRI_oMBODisplay ) {
                case MBODisplay.Orders:
                case MBODisplay.OrderHistogram:
                case MBODisplay.OrderHistogramAhead:
                case MBODisplay.OrderHistogramAheadBack:
                    PRI_oGrid.Columns["QP"].Title                   = "QP – Orders";
                    break;
                default:
                    PRI_oGrid.Columns["QP"].Title                   = "QP – Quantity";
                    break;
                }
                // The two volume columns keep their field names; only their displayed names change
                // through MainFrame.ChangeColumnName.
                MainFrame.ChangeColumnName( PRI_oGrid, "Bid Vol", "Bid Volume" );
                MainFrame.ChangeColumnName( PRI_oGrid, "Ask Vol", "Ask Volume" );
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }

        }

        /// <summary>
        /// Only a right click opens the grid menu. Control.MousePosition is in screen coordinates,
        /// so it is converted to grid client coordinates before the menu is shown.
        /// </summary>
        private void Gd_MouseDown( Object sender, MouseEventArgs e )
        {
            try {
                if ( e.Button == MouseButtons.Right ) {
                    PRI_oMnuGrid.Show( PRI_oGrid, PRI_oGrid.PointToClient( MousePosition ) );
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Makes any control a drop target for the quantity drag handlers. Only Buttons also get
        /// the mouse move, down and up handlers. Calling this twice on the same control adds every
        /// handler a second time.
        /// </summary>
        private void AssignQtyDragEvents( Control oControl )
        {
            try {
                oControl.AllowDrop  = true;
                oControl.DragOver   += new DragEventHandler( NmQty_DragOver );
                oControl.DragDrop   += new DragEventHandler( NmQty_DragDrop );
                if ( oControl is Button ) {
                    oControl.MouseMove  += new MouseEventHandler ( NmQty_MouseMove );
                    oControl.MouseDown  += new MouseEventHandler ( NmQty_MouseDown );
                    oControl.MouseUp    += new MouseEventHandler ( NmQty_MouseUp );
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }
        #endregion

        #region Initialization & Updation
        /// <summary>
        /// Resets the book: the book keeper is cleared and its deltas are switched back on, then
        /// each of the first PRI_iRows rows loses its displayed bid and ask values and its stored
        /// total-volume tag.
        /// </summary>
        private void ClearBook()
        {
            try {
                PRI_oBookKeeper.clear();
                PRI_oBookKeeper.enableDeltas();
                Cell    oCell;
                for ( int i = 0; i < PRI_iRows; i++ ) {
                    oCell           = ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells["Bid Volume"];
                    // A value that is not a string reads as null through the as cast and counts as
                    // empty, so that cell is left alone. The count cell is cleared only together
                    // with a non-empty volume cell.
                    if ( !String.IsNullOrEmpty( oCell.Value as String ) ) {
                        oCell.Value = String.Empty;
                        oCell.ResetBackColor();
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells["Bid Count"].Value  = String.Empty;
                    }
                    oCell           = ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells["Ask Volume"];
                    if ( !String.IsNullOrEmpty( oCell.Value as String ) ) {
                        oCell.Value = String.Empty;
                        oCell.ResetBackColor();
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells["Ask Count"].Value  = String.Empty;
                    }
                    oCell           = ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells["Total Volume"];
                    // Only cells that still hold a tag are cleared and invalidated, so rows that
                    // are already empty cause no repaint.
                    if ( oCell.Tag != null ) {
                        oCell.Tag   = null;
                        oCell.Invalidate();
                    }
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }
        /// <summary>
        /// Adds two colours channel by channel and caps each channel at 220; the result is fully
        /// opaque. For example, (200,50,10) plus (100,30,0) gives (220,80,10). Because of the cap,
        /// Convert.ToByte never gets a value above 255.
        /// </summary>
        public System.Drawing.Color colorMixer(Color c1, Color c2) {
            int r = Math.Min(c1.R + c2.R, 220);
            int g = Math.Min(c1.G + c2.G, 220);
            int b = Math.Min(c1.B + c2.B, 220);
            return Color.FromArgb(Convert.ToByte(r), Convert.ToByte(g), Convert.ToByte(b));
        }
        /// <summary>
        /// Gives the bid and ask volume columns their default background colours from the global
        /// options.
        /// </summary>
        private void UpdateColColors() {
            try {
                PRI_oGrid.Columns["Bid Volume"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                PRI_oGrid.Columns["Ask Volume"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }

        /// <summary>
        /// Restores the default background colour for one volume column. Any field name other than
        /// the two handled below is ignored.
        /// </summary>
        private void OnColBackColorReset( string sFieldName )
        {
            try {
                switch ( sFieldName ) {
                case "Bid Volume" :
                    PRI_oGrid.Columns[sFieldName].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                    break;
                case "Ask Volume" :
                    PRI_oGrid.Columns[sFieldName].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                    break;
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }
        /// <summary>
        /// Re-applies all display options after the settings change. It refreshes cell colours,
        /// highlighted cells, the symbol text, the update mode, shortcuts, the status label and the
        /// legend, and then runs the base form's settings update.
        /// </summary>
        public override void UpdateSettings()
        {
            try {
                UpdateColColors();
                for ( int i = 0; i < PRI_iRows; i++ ) {
                    // Bid volume cells that hold a value get the best-buy colour; empty ones go
                    // back to the column default that was just set above.
                    if ( String.IsNullOrEmpty( ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHBIDVOLUME].Value as String ) ) {
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHBIDVOLUME].ResetBackColor();
                    }
                    else {
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHBIDVOLUME].BackColor  = AppMain.PUB_oGlobalOptions.BestBuyColor;
                    }
                    if ( String.IsNullOrEmpty( ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHASKVOLUME].Value as String ) ) {
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHASKVOLUME].ResetForeColor();
                    }
                    else {
                        ( ( CellRow )PRI_oGrid.DataRows[i] ).Cells[GDHASKVOLUME].BackColor  = AppMain.PUB_oGlobalOptions.BestSellColor;
                    }
                }
                // PRI_iLast is checked against the row range before use, so a value of -1 or one
                // outside the grid leaves no row highlighted as the last price.
                if ( PRI_iLast >= 0 && PRI_iLast < PRI_iRows ) {
                    ( ( CellRow )PRI_oGrid.DataRows[PRI_iLast] ).Cells["Price"].BackColor          = AppMain.PUB_oGlobalOptions.LastPriceColor;
                }
                UpdateMPColors();
                // For each element of PRI_oMPs, the rows at PRI_iPOC and PRI_ivPOC in column
                // PRI_iCol are invalidated so they repaint with the new colours. Each row index is
                // checked against the grid first.
                foreach (MP i_oMP in PRI_oMPs)
                {
                    if ( i_oMP.PRI_iPOC >= 0 && i_oMP.PRI_iPOC < PRI_iRows ) {
                        ( ( CellRow )PRI_oGrid.DataRows[i_oMP.PRI_iPOC] ).Cells[i_oMP.PRI_iCol].Invalidate();
                    }
                    if ( i_oMP.PRI_ivPOC >= 0 && i_oMP.PRI_ivPOC < PRI_iRows ) {
                        ( ( CellRow )PRI_oGrid.DataRows[i_oMP.PRI_ivPOC] ).Cells[i_oMP.PRI_iCol].Invalidate();
                    }
                }
                // The label always uses the current separator. The symbol text is rebuilt only
                // when a contract token is loaded, and the same text is stored in its Tag.
                PRI_oLblSymbol.Text                                 = "Symbol" + AppMain.PUB_oGlobalOptions.SymbolSeparator + "Exchange";
                if ( !MainFrame.IsEmpty( PRI_sToken ) ) {
                    PRI_oTxtSymbol.Text                             = PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchangeDisplay;
                    PRI_oTxtSymbol.Tag                              = PRI_oTxtSymbol.Text;
                }
                PRI_oLblAvgPrice.ForeColor                          = AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColor;
                if ( PRI_oOpenCell != null ) {
                    PRI_oOpenCell.Invalidate();
                }
                if ( PRI_oSettCell != null ) {
                    PRI_oSettCell.Invalidate();
                }
                if ( PRI_oAvgCell != null ) {
                    PRI_oAvgCell.Invalidate();
                }
                if ( PRI_oVwapCell != null ) {
                    PRI_oVwapCell.Invalidate();
                }
                if ( PRI_oLeanCell != null ) {
                    PRI_oLeanCell.Invalidate();
                }
                if ( PRI_oLeanNextCell != null ) {
                    PRI_oLeanNextCell.Invalidate();
                }
                PRI_oGrid.Columns["Bid Vol"].ForeColor              = AppMain.PUB_oGlobalOptions.SplitVolumeBidColor;
                PRI_oGrid.Columns["Ask Vol"].ForeColor              = AppMain.PUB_oGlobalOptions.SplitVolumeAskColor;
                // The account list is reloaded only when Preferences reports an account change.
                if ( Preferences.AccountChanged ) {
                    PopulateAccount();
                }
                doUpdateOrderColors();
                UpdateUpdateFrequency();
                UpdateHighLow();
                SetMenuItemShortcuts();
                // When order status is hidden, the label is emptied and PRI_iStatus is set to -1.
                if ( !AppMain.PUB_oGlobalOptions.ShowOrderStatusOB ) {
                    PRI_oLblStatus.Text                             = String.Empty;
                    PRI_iStatus                                     = -1;
                }
                // The quantity control's HandleMouseEnter setting follows the HideFocusOnQty
                // option.
                PRI_oNuQty.HandleMouseEnter                         = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
                // A visible Total Volume column is hidden and shown again so the grid rebuilds how
                // it is displayed. A hidden column stays hidden.
                if ( PRI_bHistogram ) {
                    Xceed.Grid.Column   oTotalVol   = PRI_oGrid.Columns["Total Volume"];
                    if ( oTotalVol.Visible ) {
                        oTotalVol.Visible           = false;
                        oTotalVol.Visible           = true;
                    }
                }
                InitLegend ( false );
                // The base update runs last, after this window's own changes.
                base.UpdateSettings();
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// When inactive accounts arrive, the account list is reloaded before the base handling
        /// runs.
        /// </summary>
        protected override void OnInactiveAccountsFetched()
        {
            try {
                PopulateAccount();
                base.OnInactiveAccountsFetched();
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Switches between polled and non-polled updating. PRI_bTiedToTimer records whether the
        /// form is registered, so AddToOBNotify and RemoveFromOBNotify run once per change of mode,
        /// and repeated calls in the same mode do nothing. Both directions call
        /// HandleTimerManual(false). Entering polled mode also runs UpdateHighLowPlus first.
        /// </summary>
        private void UpdateUpdateFrequency()
        {
            try {
                if ( IsPolled() ) {
                    if ( !PRI_bTiedToTimer ) {
                        UpdateHighLowPlus();
                        HandleTimerManual( false );
                        AppMain.PUB_oOmneConn.AddToOBNotify( this );
                        PRI_bTiedToTimer                    = true;
                    }
                }
                else {
                    if ( PRI_bTiedToTimer ) {
                        AppMain.PUB_oOmneConn.RemoveFromOBNotify( this );
                        HandleTimerManual( false );
                        PRI_bTiedToTimer        = false;
                    }
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Aggregated configuration forces non-polled mode whatever the PolledOB option says. Any
        /// exception while reading the settings also gives false.
        /// </summary>
        public static bool IsPolled()
        {
            try {
                if (ConfiguationSettings.IS_AGGREGATED)
                {
                    return false;
                }
                return AppMain.PUB_oGlobalOptions.PolledOB;
            }
            catch {
                return false;
            }
        }
        #endregion

        #region INotification
        /// <summary>
        /// Along with the base behaviour, applies the colour to the first fixed header row of a
        /// GridEx, when it has one.
        /// </summary>
        protected override void ApplyForeColor( Control oControl, Color oColor )
        {
            try {
                GridEx  oGrid   = oControl as GridEx;
                if ( oGrid.FixedHeaderRows.Count > 0 ) {
                    oGrid.FixedHeaderRows[0].ForeColor  = oColor;
                }
                base.ApplyForeColor( oControl, oColor );
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        public void ContractRemoved( object oToken, string sText )
        {
            try {
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        public void ContractAdded( object oToken )
        {
        }

        private void ProcessLimitOrder( string sKey, OrderRecord i_oOrder, OrderState oState )
        {
            try {
                String  sValue  = i_oOrder.Get( 27 );
                if ( sValue == "complete"  || 
                     sValue == "modified"  || 
                     sValue == "open"      || 
                     sValue == "partial"   || 
                     sValue == "trigger pending" ||
                     sValue == "modified, trigger pending" ) {}
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Every instance returns the same fixed token string.
        /// </summary>
        public string GetToken()
        {
            return "Order Book";
        }

        /// <summary>
        /// Routes a notification by its code. 100 and 102 update orders and P&amp;L, and only when
        /// a contract token is loaded. 109 and 110 add or change an account in the combo box. 107
        /// and 111 recompute buying power, and only for the selected account with a stored record.
        /// 128 and 129 update the exchange and the route. Any other code is ignored.
        /// </summary>
        public void OnGenNotify( NotifyMsg oMsg )
        {
            try {
                switch ( oMsg.iMessage ) {
                case 100 :
                    if ( !MainFrame.IsEmpty( PRI_sToken ) ) {
                        UpdateOrders( oMsg.sKey );
                    }
                    break;
                case 102 :
                    if ( !MainFrame.IsEmpty( PRI_sToken ) ) {
                        UpdatePNL( oMsg.sKey, false );
                    }
                    break;
                case 109 :
                    PRI_oComboAcc.AddAccount( oMsg.sKey, PRI_sAccKey, false, null );
                    break;
                case 110 :
                    PRI_oComboAcc.ModifyAccount( oMsg.sKey, PRI_sAccKey, oMsg );
                    break;
                case 107 :
                case 111 :
                    AccountRecord i_oAccRec;
                    if ( PRI_sAccKey == oMsg.sKey ) {
                        if ( AppMain.PUB_oAccountStore.Contains( oMsg.sKey, out i_oAccRec ) ) {
                            CalcBuyingPower( i_oAccRec );
                        }
                    }
                    break;
                case 129 :
                    Def.UpdateRoute( oMsg.sKey );
                    break;
                case 128 : 
                    UpdateExchange( oMsg.sKey );
                    break;
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }
        #endregion

        #region OB Updation

        /// <summary>
        /// Does nothing until the grid has a window handle. The order matters: PrepareFillPrices
        /// runs before FillPrices, and only then is the timer handled with true. Exceptions here
        /// are discarded without logging.
        /// </summary>
        private void CreateBook()
        {
            try {
                if ( !PRI_oGrid.IsHandleCreated ) {
                    return;
                }
                PrepareFillPrices();
                FillPrices();
                HandleTimerManual( true );
            }
            catch {
            }
        }

        /// <summary>
        /// Removes one order from its per-price MBO entry. Records whose field 35 is "simulator"
        /// are skipped. An exchange order id is required, and so is a price, taken from sOrderPrice
        /// when given or else from field iPricePos. Each missing item stops the removal and is
        /// logged.
        /// </summary>
        private void RemoveMBOOrder( OrderRecord i_oRec, int iPricePos, string sOrderPrice = null )
        {
            try {
                if ( i_oRec.Get( 35 ) == "simulator" )
                    return;

                String  sExchOrDer;
                if ( ( sExchOrDer = GetExchOrderId( i_oRec ) ).Length == 0 ) {
                    OmneConnDetails.LogIfEnabled( "MBO remove order: exch order id is empty " + i_oRec.Get( 16 ) );
                    return;
                }
                String  sPriceS;
                // A null sOrderPrice means the price is read from the record. A non-null empty
                // string means the caller supplied the price but it is blank, so the removal
                // stops.
                if (sOrderPrice != null)
                {
                    if (string.IsNullOrEmpty(sOrderPrice))
                    {
                        OmneConnDetails.LogIfEnabled("MBO remove order: price is empty " + i_oRec.Get(16));
                        return;
                    }
                    sPriceS = sOrderPrice;
                }
                else if ( ( sPriceS = i_oRec.Get( iPricePos ) ).Length == 0 ) {
                    OmneConnDetails.LogIfEnabled( "MBO remove order: price is empty " + i_oRec.Get( 16 ) );
                    return;
                }
                // If no MBOPrice exists for that price string, nothing is removed and the miss is
                // logged.
                MBOPrice    oMBOPrice   = GetMBOPrice( sPriceS );
                if ( oMBOPrice != null ) {
                    RemoveMBOOrder( oMBOPrice, sExchOrDer );
                }
                else {
                    OmneConnDetails.LogIfEnabled( sPriceS + " MBO remove order: price not found " + i_oRec.Get( 16 ) );
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Moves an order's MBO entry when its price changes. PRI_oOrderPrices holds the last price
        /// for each key. If the new price differs, the entry is removed at the old price (passed
        /// directly, so -1 is never used as a field index) and added at the new one. Keys with no
        /// stored price are left alone.
        /// </summary>
        private void HandleMBOModify( String sKey, String sNewPrice, OrderRecord i_oOrder )
        {
            try {
                String  sOldPrice;
                if ( PRI_oOrderPrices.TryGetValue( sKey, out sOldPrice ) ) {
                    if ( sNewPrice != sOldPrice ) {
                        RemoveMBOOrder( i_oOrder, -1, sOldPrice );
                        GetMBO( sNewPrice, sKey, GetExchOrderId( i_oOrder ), i_oOrder.Get( 19 ) );
                    }
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Uses field 199 as the exchange order id and falls back to field 50 when 199 is null or
        /// empty. An exception gives an empty string, which RemoveMBOOrder treats as a missing id.
        /// </summary>
        private String GetExchOrderId( OrderRecord i_oOrder )
        {
            try {
                return String.IsNullOrEmpty( i_oOrder.Get( 199 ) ) ? i_oOrder.Get( 50 ) : i_oOrder.Get( 199 );
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
                return  String.Empty;
            }
        }

        /// <summary>
        /// Handles an order change for this window's account. Field 91 gives the stop token and
        /// field 40 the limit token. Each branch acts only when the relevant token equals
        /// PRI_sToken, files the key in the touch, stop or limit dictionary, keeps the MBO entry at
        /// the matching price field, and then redraws through doUpdateOrders.
        /// </summary>
        private void UpdateOrders( String sKey )
        {
            try {
                String      sLimitToken, sStopToken;
                OrderRecord i_oOrder;
                if ( AppMain.PUB_oOrderStore.Contains( sKey, out i_oOrder ) ) {
                    sStopToken          = i_oOrder.Get( 91 );
                    sLimitToken         = i_oOrder.Get( 40 );
                    if ( i_oOrder.Get( 69 ) == PRI_sAccKey ) {
                        String  sValue  = i_oOrder.Get( 27 );
                        switch ( sValue ) {
                        // A trigger-pending order with a stop token goes into the touch list;
                        // without one, it goes into the stop list. Either way, its MBO entry is
                        // created once at the price in field 29. The ContainsKey checks keep
                        // Dictionary.Add from throwing on a repeated update.
                        case "trigger pending" :
                            if ( sStopToken.Length != 0 ) {
                                if ( sStopToken == PRI_sToken ) {
                                    if ( !PRI_oTouchList.ContainsKey( sKey ) ) {
                                        PRI_oTouchList.Add( sKey, null );
                                        GetMBO( sKey, i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            else {
                                if ( sLimitToken == PRI_sToken ) {
                                    if ( !PRI_oStopList.ContainsKey( sKey ) ) {
                                        PRI_oStopList.Add( sKey, null );
                                        GetMBO( sKey, i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            break;
                        // An order seen for the first time is added as in the trigger-pending
                        // case. A known order is repriced from field 29. If its stop token no
                        // longer matches this book but the key is still in the touch list, the key
                        // and its MBO entry are removed.
                        case "modified, trigger pending" :
                            if ( sStopToken.Length != 0 ) {
                                if ( sStopToken == PRI_sToken ) {
                                    if ( !PRI_oTouchList.ContainsKey( sKey ) ) {
                                        PRI_oTouchList.Add( sKey, null );
                                        GetMBO( sKey, i_oOrder, 29 );
                                    }
                                    else {
                                        HandleMBOModify( sKey, i_oOrder.Get( 29 ), i_oOrder );
                                    }
                                    doUpdateOrders();
                                }
                                else if ( PRI_oTouchList.ContainsKey( sKey ) ) {
                                    if ( PRI_oTouchList.Remove( sKey ) ) {
                                        RemoveMBOOrder( i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            else {
                                if ( sLimitToken == PRI_sToken ) {
                                    if ( !PRI_oStopList.ContainsKey( sKey ) ) {
                                        PRI_oStopList.Add( sKey, null );
                                        GetMBO( sKey, i_oOrder, 29 );
                                    }
                                    else {
                                        HandleMBOModify( sKey, i_oOrder.Get( 29 ), i_oOrder );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            break;
                        // The first open update moves the key into the limit list and out of the
                        // stop and touch lists. GetMBO at field 23 runs on every open update, not
                        // only the first.
                        case "open" : 
                            bool        bWasTouchList   = false;
                            if ( sLimitToken == PRI_sToken ) {
                                if ( !PRI_oLimitList.ContainsKey( sKey ) ) {
                                    PRI_oLimitList.Add( sKey, null );
                                    PRI_oStopList.Remove( sKey );
                                    bWasTouchList       = PRI_oTouchList.Remove( sKey );
                                }
                                GetMBO( sKey, i_oOrder, 23 );
                                doUpdateOrders();
                            }
                            if ( sStopToken.Length != 0 ) {
                                if ( sStopToken == PRI_sToken ) {
                                    // bWasTouchList is needed because the first block may already
                                    // have removed the key. For example, if both tokens match and
                                    // the key was in the touch list, the first Remove returns true
                                    // and a second Remove would return false; the flag still lets
                                    // the old stop-price entry at field 29 be removed.
                                    if ( bWasTouchList || PRI_oTouchList.Remove( sKey ) ) {
                                        RemoveMBOOrder( i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            break;
                        // The key is added to the limit list without creating an MBO entry, and
                        // any touch-list entry is removed along with its MBO entry.
                        case "release pending" : 
                            if ( sLimitToken == PRI_sToken ) {
                                if ( !PRI_oLimitList.ContainsKey( sKey ) ) {
                                    PRI_oLimitList.Add( sKey, null );
                                }
                                doUpdateOrders();
                            }
                            if ( sStopToken.Length != 0 ) {
                                if ( sStopToken == PRI_sToken ) {
                                    if ( PRI_oTouchList.Remove( sKey ) ) {
                                        RemoveMBOOrder( i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            break;
                        // These states change no list or MBO entry; they only redraw.
                        case "partial" : 
                        case "modified, release pending" :
                            if ( sLimitToken == PRI_sToken ) {
                                doUpdateOrders();
                            }
                            break;
                        // The price field follows the list the key is in: field 23 for limit
                        // orders and field 29 for stop orders.
                        case "modified" :
                            if ( sLimitToken == PRI_sToken ) {
                                if ( PRI_oLimitList.ContainsKey( sKey ) ) {
                                    HandleMBOModify( sKey, i_oOrder.Get( 23 ), i_oOrder );
                                }
                                else if ( PRI_oStopList.ContainsKey( sKey ) ) {
                                    HandleMBOModify( sKey, i_oOrder.Get( 29 ), i_oOrder );
                                }
                                doUpdateOrders();
                            }
                            break;
                        // A completed order leaves every list. Its MBO entry is removed at the
                        // price field that matches each list it was in. When PRI_sLastRevPosId has
                        // entries, ResetRevPos is also called with field 97.
                        case "complete":
                            if ( sStopToken.Length != 0 ) {
                                if ( sStopToken == PRI_sToken ) {
                                    if ( PRI_oTouchList.Remove( sKey ) ) {
                                        RemoveMBOOrder( i_oOrder, 29 );
                                    }
                                    doUpdateOrders();
                                }
                            }
                            if ( sLimitToken == PRI_sToken ) {
                                if (PRI_sLastRevPosId.Count > 0) {
                                    ResetRevPos(i_oOrder.Get(97));
                                }
                                if ( PRI_oLimitList.Remove( sKey ) ) {
                                    RemoveMBOOrder( i_oOrder, 23 );
                                }
                                if ( PRI_oStopList.Remove( sKey ) ) {
                                    RemoveMBOOrder( i_oOrder, 29 );
                                }
                                doUpdateOrders();
                            }
                            break;
                        }
                    }
                }
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }

        /// <summary>
        /// Recomputes position and P&amp;L for this window. The record is either passed in or
        /// looked up by key. It must match the account in field 36 and the token in field 27, and
        /// nothing happens while PRI_bWaitToGetConv is set.
        /// </summary>
        private void UpdatePNL( String sKey, bool bForce, PositionRecord i_oPosRec = null )
        {
            try {
                if ( i_oPosRec == null && !AppMain.PUB_oPositionStore.Contains( sKey, out i_oPosRec ) ) {
                    return;
                }
                if ( i_oPosRec.Get( 36 ) != PRI_sAccKey || i_oPosRec.Get( 27 ) != PRI_sToken ) {
                    return;
                }
                if ( PRI_bWaitToGetConv ) {
                    return;
                }
                CalculateFillBuySellAmt( i_oPosRec );
                decimal i_mCurrQty                          = 0;
                decimal i_mCurrQtyImplied                   = 0;
                // A quantity that fails to parse is logged and left at 0, which can still count as
                // a position change below.
                try {
                    i_mCurrQty              = MainFrame.GetParsedDecimal( i_oPosRec.Get( 9 ) );
                }
                catch {
                    OmneConnDetails.LogIfEnabled( "Unexpected error1a in P&L calc" );
                }
                try {
                    i_mCurrQtyImplied               = MainFrame.GetParsedDecimal( i_oPosRec.Get( 57 ) );
                    // The implied position is stored on every call that gets past the filters,
                    // whether or not anything else changed.
                    if ( PRI_mCurrPositionImp != i_mCurrQtyImplied ) {
                        PRI_mCurrPositionImp        = i_mCurrQtyImplied;
                    }
                }
                catch {
                    OmneConnDetails.LogIfEnabled( "Unexpected error1b in P&L calc" );
                }
                // The P&L is recalculated only when the quantity, the fill strings (fields 21 and
                // 23) or the closed P&L string (field 11) differ from the cached values, or when
                // bForce is set. The cached strings are refreshed at once.
                if ( i_mCurrQty != PRI_mCurrPosition || PRI_sFillBuy != i_oPosRec.Get( 21 ) || PRI_sFillSell != i_oPosRec.Get( 23 ) || PRI_sClosePNL != i_oPosRec.Get( 11 ) || bForce ) {
                    PRI_sFillBuy                            = i_oPosRec.Get( 21 );
                    PRI_sFillSell                           = i_oPosRec.Get( 23 );
                    PRI_sClosePNL                           = i_oPosRec.Get( 11 );
                    decimal i_mCurrOpenPnL                  = 0;
                    decimal i_mCurrClosePnL                 = 0;
                    try {
                        i_mCurrOpenPnL                      = MainFrame.GetParsedDecimal( i_oPosRec.Get( 43 ) );
                        i_mCurrClosePnL                     = MainFrame.GetParsedDecimal( PRI_sClosePNL );
                    }
                    catch {
                        OmneConnDetails.LogIfEnabled( "Unexpected error2 in P&L calc" );
                    }
                    bool i_bChanged;
                    // A change in quantity is logged: as "New" with fields 25 and 26 when not
                    // forced, and as "Setting" when forced. SetPosition then shows either the
                    // actual or the implied quantity, depending on PRI_oPosDisplay.
                    if ( i_mCurrQty != PRI_mCurrPosition ) {
                        i_bChanged                          = true;
                        if ( !bForce )
                            OmneConnDetails.LogIfEnabled( "New Position " + PRI_sSymbol + " " + i_mCurrQty + ", old " + PRI_mCurrPosition
                                                          + ", at " + i_oPosRec.Get( 25 ) + "." + i_oPosRec.Get( 26 ) );
                        else
                            OmneConnDetails.LogIfEnabled( "Setting Position " + PRI_sSymbol + " " + i_mCurrQty );
                        PRI_mCurrPosition                   = i_mCurrQty;
                        SetPosition( PRI_oPosDisplay == PosDisplay.Actual ? i_mCurrQty : i_mCurrQtyImplied );
                    }
                    else {
                        i_bChanged                          = false;
                    }
                    String  sAmt;
                    // A positive closed P&L takes the amount from field 48; zero or a loss takes
                    // it from field 49.
                    if ( i_mCurrClosePnL > 0 ) {
                        sAmt                                = i_oPosRec.Get( 48 );
                    }
                    else {
                        sAmt                                = i_oPosRec.Get( 49 );
                    }
                    // The amount defaults to 1 and stays 1 when the field is empty or cannot be
                    // parsed.
                    decimal i_mAmt                          = decimal.One;
                    if ( !MainFrame.IsEmpty( sAmt ) ) {
                        try {
                            i_mAmt                          = decimal.Parse( sAmt, System.Globalization.NumberStyles.Float );
                        }
                        catch {}
                    }
                    // The two market values are loaded when either one is zero, because then their
                    // product is zero; for example, 0 and 12.5 give 0 and trigger a load. If the
                    // market record is missing, they stay zero and the load is tried again on the
                    // next call.
                    if ( PRI_mFtoQ * PRI_mSinglePoint == 0 ) {
                        MarketRecord    i_oMktRec;
                        if ( AppMain.PUB_oMarketStore.Contains( PRI_sToken, out i_oMktRec ) ) {
                            PRI_mFtoQ       = MainFrame.GetParsedDecimal( i_oMktRec.Get( 52 ) );
                            PRI_mSinglePoint= MainFrame.GetParsedDecimal( i_oMktRec.Get( 68 ) );
                        }
                    }
                    UpdatePNLGd( i_mCurrQty, i_mCurrClosePnL, i_mCurrOpenPnL, i_mAmt, i_bChanged );
                }
                // The top part is refreshed on every call that passes the filters, even when
                // nothing changed.
                UpdateTopPart( false );
            }
            catch ( Exception oExcep ) {
                AppMain.PUB_oCommonFuns.addToLog( oExcep );
            }
        }
        #endregion
    }
}
