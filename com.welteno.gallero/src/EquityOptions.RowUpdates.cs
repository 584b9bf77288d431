/*
 * Turns market-data and account notifications into updates of an options board's grids and
 * controls, and saves the board's state. OnGenNotify is the entry point: it dispatches each
 * message by type, finds the option's call or put row through the token-to-row maps, and refreshes
 * that row's cells with UpdateCallRow, UpdatePutRow and FormatStrikePrice. PopulateRow and
 * UpdateRow fill an underlying row. They keep the previous values in a Deltas object stored in one
 * cell's Tag, and pass them to the static SetCellColor overloads so that up and down moves are
 * coloured. GetColumnDataU turns raw field strings into display text, and GetExtendedData captures
 * control state for saving.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        /// <summary>
        /// Scrolls the options grid so that the row at PRI_iLastIndex sits about mid-view. It
        /// estimates how many rows fit from the first data row's height and the grid height minus
        /// the first fixed header row. Example: index 50, row height 20, grid height 420 and header
        /// 20 give 400 / 20 = 20 rows, so the first visible row becomes round(50 - 10) = 40.
        /// </summary>
        void PositionCenter()
        {
            try
            {
                // An empty grid has no DataRows[0] to measure, so stop here.
                if (PRI_oGrid.DataRows.Count == 0)
                {
                    return;
                }
                // -1 means no row is remembered, and an index past the end can be left over after
                // the grid is rebuilt with fewer rows.
                if (PRI_iLastIndex == -1 || PRI_iLastIndex >= PRI_oGrid.DataRows.Count)
                {
                    return;
                }
                double iFirstElement = PRI_iLastIndex;

                double iVCount = 30;
                iVCount = PRI_oGrid.DataRows[0].Height;
                // The row height is a double, so the division is done in floating point and a
                // partial row counts as a fraction.
                double iRows = (PRI_oGrid.Height - PRI_oGrid.FixedHeaderRows[0].Height) / iVCount;

                // Math.Round rounds halves to even by default, so 2.5 becomes 2.
                int iFirstVisible = (int)Math.Round(iFirstElement - (iRows / 2d));
                // Near the top the result goes negative (index 5 with 20 rows gives -5), and then
                // the current scroll position is kept.
                if (iFirstVisible >= 0 && iFirstVisible < PRI_oGrid.DataRows.Count)
                {
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[iFirstVisible];
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void AddContractToOptionsGrid(double dPrice, CellRow oRow)
        {
        }

        protected override void OnSelectLanguage()
        {
            try
            {

                // Localizes the grid's context menu first, then lets the base form localize its
                // own controls.
                Phoenix.LocalizeControl(PRI_oMnuGrid);
                base.OnSelectLanguage();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Loads the header background and the scroll-button images from embedded resources, then
        /// sets the menu icons. If a resource name is not found, GetManifestResourceStream returns
        /// null and the Bitmap constructor throws. The outer catch then logs it, and the remaining
        /// images, base.LoadIcons and the menu icons are all skipped.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                System.IO.Stream oTemp;
                oTemp = AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Options_Board.png");
                PRI_oPnlHeader.BackgroundImage = new Bitmap(oTemp);

                oTemp = AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.left.png");
                PRI_oBnSLeft.Image = new Bitmap(oTemp);

                oTemp = AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.right.png");
                PRI_oBnSRight.Image = new Bitmap(oTemp);

                base.LoadIcons();

                // Menu icons sit in their own try, so a failure here is logged after the images
                // and the base icons have already been applied.
                try
                {
                    MainFrame.SetMenuIcon("Order Book", PRI_oMnuOB);
                    MainFrame.SetMenuIcon("Quote Board", PRI_oMnuQB);
                    MainFrame.SetMenuIcon("Recent Orders", PRI_oMnuAO);
                    MainFrame.SetMenuIcon("Positions", PRI_oMnuPositions);
                    // User type "3" shows the trader dashboard icon on the shared dashboard menu
                    // item; every other type shows the IB dashboard icon.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", PRI_oMnuIBDash);
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", PRI_oMnuIBDash);
                    }
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds a snapshot of the board's settings and grid layouts for saving, as an SvOpBData
        /// keyed by SvOpBDataPos. Some keys are written only when their control holds a value, so a
        /// reader must allow them to be absent. Any exception is logged and null is returned in
        /// place of partial data.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvOpBData oData = new SvOpBData();
                oData[SvOpBDataPos.InstanceCount] = OptionsBoard.PUB_iInstanceCount;
                // The account is stored by its key, looked up from the selected display text, and
                // is left out when nothing is selected.
                if (!MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem))
                {
                    oData[SvOpBDataPos.Account] = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                }
                oData[SvOpBDataPos.LimitRadio] = PRI_oRdLimit.Checked;
                oData[SvOpBDataPos.MarketRadio] = PRI_oRdMarket.Checked;
                oData[SvOpBDataPos.ConfirmOrder] = PRI_oChkOrderConfirm.Checked;
                oData[SvOpBDataPos.OrderSize] = PRI_oNmQty.Value;
                if (PRI_oCbDuration.SelectedIndex != -1)
                {
                    oData[SvOpBDataPos.OrderDuration] = PRI_oCbDuration.Text;
                }
                // Expiry and product are saved together, and only while the expiry tabs are shown
                // and one is selected. This keeps the pair consistent on restore.
                if (PRI_oTbExpiry.Visible && PRI_oTbExpiry.SelectedIndex != -1)
                {
                    oData[SvOpBDataPos.Expiry] = PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string; ;
                    oData[SvOpBDataPos.Product] = PRI_sSelProduct;
                }
                oData[SvOpBDataPos.OptionsGrid] = MainFrame.GetSvGridData(PRI_oGrid);
                oData[SvOpBDataPos.UnderlyingGrid] = MainFrame.GetSvGridData(PRI_oGdU);
                // The saved text is symbol, separator, exchange, and it is written only once an
                // underlying token is set.
                if (PRI_sUnderToken != null)
                {
                    oData[SvOpBDataPos.TokenText] = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;
                }
                // When the max-show controls are hidden, fixed values false and 0 are saved, so
                // these keys are always present.
                if (PRI_oChkMaxShowQty.Visible)
                {
                    oData[SvOpBDataPos.UseShowMaxQty] = PRI_oChkMaxShowQty.Checked;
                    oData[SvOpBDataPos.ShowMaxQty] = PRI_oNmMaxShowQty.Value;
                }
                else
                {
                    oData[SvOpBDataPos.UseShowMaxQty] = false;
                    oData[SvOpBDataPos.ShowMaxQty] = (decimal)0;
                }
                if (PRI_oCbExchange.Text.Length > 0)
                {
                    oData[SvOpBDataPos.UExchange] = PRI_oCbExchange.Text;
                }
                oData[SvOpBDataPos.ParamsVisible] = PRI_oPnlControls.Visible;
                oData[SvOpBDataPos.EuropeanSelected] = PRI_bEuropean;
                oData[SvOpBDataPos.UserTag] = PRI_oCbUserTag.Text;
                oData[SvOpBDataPos.VolumeSeparators] = PRI_bSeparators;

                oData[SvOpBDataPos.Collapsed] = PRI_bCollapsed;
                oData[SvOpBDataPos.HideAccId] = PRI_bHideAccId;

                return oData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Returns a fixed identifier string for this window type, the same for every instance.
        /// </summary>
        public string GetToken()
        {
            return "Options Board";
        }

        /// <summary>
        /// Handles one notification by its iMessage code, with oMsg.sKey as the account,
        /// instrument, route or exchange key. Message codes not listed fall to default and are
        /// ignored. Exceptions from any handler are logged and not rethrown, so one bad message
        /// does not stop later ones.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sToken = oMsg.sKey;
                switch (oMsg.iMessage)
                {
                    case NotifyMsg.ACCOUNTNEW:
                        PRI_oComboAcc.AddAccount(sToken, PRI_sAccKey);
                        break;
                    case NotifyMsg.ACCOUNTMOD:
                        PRI_oComboAcc.ModifyAccount(sToken, PRI_sAccKey, oMsg);
                        break;
                    // Full market image: the record is always read from the shared market store by
                    // token, and nothing is done if it is absent.
                    case NotifyMsg.MRKT_IMG:
                        {
                            // Skips the update until the grid's window handle exists, so cells are
                            // not written before the control is created.
                            if (!PRI_oGrid.IsHandleCreated)
                            {
                                return;
                            }
                            MarketRecord oOptData;
                            if (!AppMain.PUB_oMarketStore.Contains(sToken, out oOptData))
                            {
                                return;
                            }
                            CellRow oRow;
                            // The call map is checked before the put map, so a token present in
                            // both only updates the call side. Call rows are always re-formatted
                            // for strike here; put rows format the strike only inside
                            // UpdatePutRow.
                            if (PRI_oCallTags.TryGetValue(sToken, out oRow))
                            {

                                FormatStrikePrice(oRow, sToken, oOptData);
                                UpdateCallRow(sToken, oOptData, oRow);

                            }
                            else if (PRI_oPutTags.TryGetValue(sToken, out oRow))
                            {
                                UpdatePutRow(sToken, oOptData, oRow);
                            }
                            // Tokens in PRI_oModeOptions also drive the board's market-mode
                            // display, so it is refreshed after the row.
                            if (PRI_oModeOptions.Contains(sToken))
                            {
                                SetMarketMode();
                            }
                            break;
                        }
                    // Incremental update: the record attached to the message is used when it is a
                    // MarketRecord, and otherwise the store copy.
                    case NotifyMsg.MRKT_INFO:
                        {
                            if (!PRI_oGrid.IsHandleCreated)
                            {
                                return;
                            }
                            MarketRecord oMktData = oMsg.oRec as MarketRecord;
                            if (oMktData == null)
                            {
                                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                                {
                                    return;
                                }
                            }
                            // Only options of the expiry currently shown are applied, and any
                            // record with a different expiry date is dropped.
                            if (PRI_sExpiryDate != oMktData.Get(MarketDataPositions.EXPIRY_DATE))
                            {
                                return;
                            }
                            CellRow oRow;
                            if (PRI_oCallTags.TryGetValue(sToken, out oRow))
                            {
                                UpdateCallRow(sToken, oMktData, oRow);
                            }
                            else if (PRI_oPutTags.TryGetValue(sToken, out oRow))
                            {
                                UpdatePutRow(sToken, oMktData, oRow);
                            }
                            if (PRI_oModeOptions.Contains(sToken))
                            {
                                SetMarketMode();
                            }
                            break;
                        }
                    // Re-sends the current watch to the connection for polling; it does nothing if
                    // no watch has been set up.
                    case NotifyMsg.OPT_POLL:
                        {
                            if (PRI_oWatch != null)
                            {
                                AppMain.PUB_oOmneConn.SetBRDPollOpt(PRI_oWatch);
                            }
                            break;
                        }
                    case NotifyMsg.ROUTENEW:
                        {
                            UpdateRoute(sToken);
                            break;
                        }
                    case NotifyMsg.EXCHNEW:
                        {
                            UpdateExchange(sToken);
                            break;
                        }
                    default:
                        return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Refreshes the put side of an option row: every cell from PRI_iPutStart up to
        /// PRI_iTotalCol (exclusive). Each column's Tag must hold a boxed int field id. A different
        /// Tag makes the unboxing cast throw, which is logged and stops the row partway.
        /// </summary>
        private void UpdatePutRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                // The cell just before the put range is checked, and FormatStrikePrice runs only
                // while its Tag is still null.
                if (oRow.Cells[PRI_iPutStart - 1].Tag == null)
                {
                    FormatStrikePrice(oRow, sToken, oMktData);
                }

                for (int iIndex = PRI_iPutStart; iIndex < PRI_iTotalCol; iIndex++)
                {
                    Cell oCell = oRow.Cells[iIndex];
                    int iFieldId = (int)oCell.ParentColumn.Tag;
                    string sResult = GetColumnData(sToken, oMktData, oCell.FieldName, iFieldId);
                    oCell.Value = sResult;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Sets the "Strike" cell's display text from its raw strike string. The raw value is
        /// cached in the cell's Tag on first use, so later calls always format from the original
        /// text and never from already-formatted output.
        /// </summary>
        private void FormatStrikePrice(CellRow oRow, string sToken, MarketRecord oOptData)
        {
            try
            {
                Cell oStrikeCell = oRow.Cells["Strike"];

                string sFormatted;
                string sStrPrice;

                if (oStrikeCell.Tag == null)
                {
                    sStrPrice = oStrikeCell.Value as string;
                    oStrikeCell.Tag = sStrPrice;
                }
                else
                {
                    sStrPrice = oStrikeCell.Tag as string;
                }
                // Ensures PRI_iUnderQDigits is loaded before it is compared below.
                SetUnderData();
                if (PRI_sUnderToken != null)
                {
                    string sUnderPrice = oOptData.Get(MarketDataPositions.STRIKE_FPRICE_TO_QPRICE);
                    // With an underlying, the strike is formatted against the option's
                    // strike-to-quote price field. If the underlying has more quote digits than
                    // the option, no format string is passed. Otherwise the option's QFORMAT is
                    // passed, which also happens while PRI_iUnderQDigits is still null, because a
                    // lifted comparison with null is false.
                    if (PRI_iUnderQDigits > oOptData.QDigits)
                    {
                        sFormatted = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sStrPrice, sUnderPrice, null);
                    }
                    else
                    {
                        {
                            sFormatted = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sStrPrice, sUnderPrice,
                                oOptData.Get(MarketDataPositions.QFORMAT));
                        }
                    }
                }
                else
                {
                    // Without an underlying token, the strike is formatted with the option's own
                    // token.
                    sFormatted = CalTick.GetInTickFormatOp(sToken, sStrPrice);
                }
                oStrikeCell.Value = sFormatted;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Loads the underlying's quote digit count into PRI_iUnderQDigits once. It does nothing
        /// without an underlying token or when the value is already set. While the underlying is
        /// not yet in the market store the field stays null, so every later call retries.
        /// </summary>
        private void SetUnderData()
        {
            try
            {
                if (PRI_sUnderToken == null)
                {
                    return;
                }
                if (PRI_iUnderQDigits != null)
                {
                    return;
                }
                MarketRecord oUnderData;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out oUnderData))
                {
                    return;
                }
                PRI_iUnderQDigits = oUnderData.QDigits;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Refreshes the call side of an option row: cells 0 up to PRI_iCallEnd (exclusive), in the
        /// same way as UpdatePutRow.
        /// </summary>
        private void UpdateCallRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                if (oRow.Cells[PRI_iPutStart - 1].Tag == null)
                {
                    FormatStrikePrice(oRow, sToken, oMktData);
                }
                for (int iIndex = 0; iIndex < PRI_iCallEnd; iIndex++)
                {
                    Cell oCell = oRow.Cells[iIndex];
                    int iFieldId = (int)oCell.ParentColumn.Tag;
                    string sResult = GetColumnData(sToken, oMktData, oCell.FieldName, iFieldId);
                    oCell.Value = sResult;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Joins two strings for display. Example: ("ABC", "123") gives "ABC, 123", ("", "123")
        /// gives "123", ("ABC", "") gives "ABC", and two empties give an empty string. Emptiness is
        /// decided by MainFrame.IsEmpty.
        /// </summary>
        public static string AorB(string sA, string sB)
        {
            try
            {
                bool bIsEmpty;
                if (!(bIsEmpty = MainFrame.IsEmpty(sA)))
                {
                    if (!MainFrame.IsEmpty(sB))
                    {
                        return sA + ", " + sB;
                    }
                }
                if (!bIsEmpty)
                {
                    return sA;
                }
                if (!MainFrame.IsEmpty(sB))
                {
                    return sB;
                }
                return string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }
        /// <summary>
        /// Fills an underlying row from scratch for a newly selected token. It first hides and
        /// clears the expiry tabs, then sets the description label and every cell, seeding the
        /// per-row Deltas and each cell's previous value for later UpdateRow calls. The row's Tag
        /// is set to the token last, so it is assigned only after every cell was written without
        /// error.
        /// </summary>
        private void PopulateRow(string sToken, CellRow oRow)
        {
            try
            {
                try
                {
                    // The handler is detached while the tabs are cleared, so clearing them does
                    // not run TbSelectedIndexChanged, and then it is reattached. Errors here are
                    // ignored so the row is still populated.
                    PRI_oTbExpiry.SelectedIndexChanged -= TbSelectedIndexChanged;
                    PRI_oTbExpiry.Visible = false;
                    PRI_oTbExpiry.TabPages.Clear();
                    PRI_oTbExpiry.SelectedIndexChanged += TbSelectedIndexChanged;
                }
                catch { }
                MarketRecord oMktData;
                // When the token is not in the market store, the method returns with the tabs
                // already cleared and the row unchanged.
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }
                PRI_oLblDesc.Text = AorB(oMktData.Get(MarketDataPositions.SYMBOL_NAME), oMktData.Get(MarketDataPositions.TOKEN));
                bool bFirst = false;
                // Deltas holding the previous tick, bid and ask values lives in the Tag of the
                // GDHOFFERPRICE cell, one instance per row. It is created on first use.
                Deltas oDeltas = oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
                if (oDeltas == null)
                {
                    oDeltas = new Deltas();
                    oRow.Cells[GDHOFFERPRICE].Tag = oDeltas;
                }
                string sResult = oMktData.Get(MarketDataPositions.NET_CHANGE);
                // Only the first character (the sign) of net change is kept. bFirst marks that
                // there is a sign to colour the net-change-related cells with.
                if (sResult.Length > 0)
                {
                    oDeltas.cLastNetChange = sResult[0];
                    bFirst = true;
                }
                CustomValueCell oCell;
                int iFieldPos;
                Color oNewColor;
                // The loop runs over the underlying grid's column count, and each cell is expected
                // to be a CustomValueCell. A field position of -1 marks a column with no market
                // field.
                for (int iIndex = 0, iColumnCount = PRI_oGdU.Columns.Count; iIndex < iColumnCount; iIndex++)
                {
                    oCell = oRow.Cells[iIndex] as CustomValueCell;
                    iFieldPos = (int)oCell.ParentColumn.Tag;
                    if (iFieldPos == -1) { continue; }
                    sResult = oMktData.Get(iFieldPos);
                    switch (iFieldPos)
                    {
                        case 8:
                        case 9:
                        case 14:
                        case MarketDataPositions.NET_CHANGE:
                        case 61:
                        case 100:
                            if (bFirst)
                            {
                                SetCellColorNC(oDeltas, oRow, iIndex);
                            }
                            break;
                        // On first population the Deltas value is null, so a lifted comparison
                        // fails both ways and SetCellColor takes its equal branch. The value is
                        // stored as a baseline and the colour is reset.
                        case MarketDataPositions.TRADE_TICK:
                            SetCellColor(sResult, ref oDeltas.sTick, oCell, oRow);
                            break;
                        case MarketDataPositions.ASK_PRICE:
                            SetCellColor(sResult, ref oDeltas.dAskPrice, oCell, oRow);
                            break;
                        case MarketDataPositions.ASK_SIZE:
                            SetCellColor(sResult, ref oDeltas.iAskSize, oCell, oRow);
                            break;
                        case MarketDataPositions.BID_PRICE:
                            SetCellColor(sResult, ref oDeltas.dBidPrice, oCell, oRow);
                            break;
                        case MarketDataPositions.BID_SIZE:
                            SetCellColor(sResult, ref oDeltas.iBidSize, oCell, oRow);
                            break;
                        case MarketDataPositions.MARKET_MODE:
                            oNewColor = GetMarketModeColor(oMktData.Get(MarketDataPositions.MARKET_MODE));
                            if (oCell.ForeColor != oNewColor)
                            {
                                oCell.ForeColor = oNewColor;
                            }
                            break;
                    }

                    // The raw string is kept so that UpdateRow can tell whether this field
                    // changed.
                    oCell.PUB_sPrevValue = sResult;

                    oCell.Value = GetColumnDataU(sToken, oMktData, sResult, iFieldPos);
                }
                oRow.Tag = sToken;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies an incremental update to an underlying row, touching only fields whose raw
        /// string differs from the cell's PUB_sPrevValue. The net-change-related cells are
        /// recoloured only when the sign character changes, for example from '+' to '-'. Bid/ask
        /// cells that did not change lose their highlight, so an up or down colour lasts for a
        /// single update.
        /// </summary>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                Color oNewColor;
                Deltas oDeltas = oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
                if (oDeltas == null)
                {
                    oDeltas = new Deltas();
                    oRow.Cells[GDHOFFERPRICE].Tag = oDeltas;
                }
                string cNetChange = oMktData.Get(MarketDataPositions.NET_CHANGE);
                if (cNetChange.Length > 0 && oDeltas.cLastNetChange != cNetChange[0])
                {
                    oDeltas.cLastNetChange = cNetChange[0];

                    // SetCellColorNC ignores negative indexes, so a GDH column constant of -1 is
                    // skipped.
                    SetCellColorNC(oDeltas, oRow, GDHLASTPRICE);
                    SetCellColorNC(oDeltas, oRow, GDHLASTSIZE);
                    SetCellColorNC(oDeltas, oRow, GDHNETCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHPCCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHTICKCHANGE);
                    SetCellColorNC(oDeltas, oRow, GDHTOTALVOL);
                }

                CustomValueCell oCell;
                int iFieldPos;
                string sResult;

                for (int iIndex = 0, iColumnCount = PRI_oGdU.Columns.Count; iIndex < iColumnCount; iIndex++)
                {
                    oCell = oRow.Cells[iIndex] as CustomValueCell;
                    iFieldPos = (int)oCell.ParentColumn.Tag;
                    // IsUpdatableField returns true for every position, so only -1 columns are
                    // skipped.
                    if (iFieldPos == -1 || !IsUpdatableField(iFieldPos))
                    {
                        continue;
                    }

                    sResult = oMktData.Get(iFieldPos);

                    if (sResult != oCell.PUB_sPrevValue)
                    {
                        switch (iFieldPos)
                        {
                            // For this field, a non-empty value that differs from PRI_sLastPrice
                            // is passed to SetUTradePrice, but only once PRI_dStrikes exists.
                            case 8:
                                if (PRI_dStrikes != null)
                                {
                                    string sLastPrice = oMktData.Get(iFieldPos);
                                    if (sLastPrice.Length != 0 && sLastPrice != PRI_sLastPrice)
                                    {
                                        SetUTradePrice(sLastPrice);
                                    }
                                }
                                break;
                            case MarketDataPositions.TRADE_TICK:
                                SetCellColor(sResult, ref oDeltas.sTick, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_PRICE:
                                SetCellColor(sResult, ref oDeltas.dAskPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_SIZE:
                                SetCellColor(sResult, ref oDeltas.iAskSize, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_PRICE:
                                SetCellColor(sResult, ref oDeltas.dBidPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_SIZE:
                                SetCellColor(sResult, ref oDeltas.iBidSize, oCell, oRow);
                                break;
                            case MarketDataPositions.MARKET_MODE:
                                oNewColor = GetMarketModeColor(oMktData.Get(MarketDataPositions.MARKET_MODE));
                                if (oCell.ForeColor != oNewColor)
                                {
                                    oCell.ForeColor = oNewColor;
                                }
                                break;
                        }

                        oCell.PUB_sPrevValue = sResult;

                        oCell.Value = GetColumnDataU(sToken, oMktData, sResult, iFieldPos);
                    }
                    else
                    {
                        // With an unchanged value, only the bid/ask price and size cells fall
                        // through to reset their colour; every other field moves on to the next
                        // column.
                        switch (iFieldPos)
                        {
                            case MarketDataPositions.BID_PRICE:
                            case MarketDataPositions.BID_SIZE:
                            case MarketDataPositions.ASK_SIZE:
                            case MarketDataPositions.ASK_PRICE:
                                break;
                            default:
                                continue;
                        }

                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Colours one cell by the net-change sign stored in Deltas and tags it NetChangeDown or
        /// NetChangeUp. Only '-' counts as negative, so '+', a digit or the default char all give
        /// the positive colour.
        /// </summary>
        public static void SetCellColorNC(Deltas oDeltas, CellRow oRow, int iIndex)
        {
            try
            {
                if (iIndex < 0)
                {
                    return;
                }
                Cell oCell = oRow.Cells[iIndex];
                if (oDeltas.cLastNetChange == '-')
                {
                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColorMQ;
                    oCell.Tag = MarketPrice.NetChangeDown;
                }
                else
                {
                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColorMQ;
                    oCell.Tag = MarketPrice.NetChangeUp;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Compares an integer field with its previous value and colours the cell: lower gives
        /// LowColorMQ and tag Low, higher gives HighColorMQ and tag High, and otherwise the colour
        /// is reset and tagged Static. The previous value is updated by ref in each parsed case.
        /// Example: prev 100 and "120" give High with prev 120, then "120" again resets. An
        /// unparsable string changes nothing, and prev stays as it was.
        /// </summary>
        public static void SetCellColor(string sValue,
            ref int? iPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                MarketPrice oPrice;
                int iResult;
                if (int.TryParse(sValue, out iResult))
                {
                    // With iPrevValue null, both lifted comparisons are false, so the first value
                    // goes to the equal branch and becomes the baseline.
                    if (iResult < iPrevValue)
                    {
                        iPrevValue = iResult;
                        oPrice = MarketPrice.Low;
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.LowColorMQ)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.LowColorMQ;
                            oCell.Tag = oPrice;
                        }
                    }
                    else if (iResult > iPrevValue)
                    {
                        iPrevValue = iResult;
                        oPrice = MarketPrice.High;
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.HighColorMQ)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.HighColorMQ;
                            oCell.Tag = oPrice;
                        }
                    }
                    else
                    {
                        iPrevValue = iResult;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same rules as the integer overload, using double values for prices. Example: prev 10.5
        /// and "10.25" give Low with prev 10.25. An unparsable string leaves the cell and prev
        /// untouched.
        /// </summary>
        public static void SetCellColor(string sValue,
            ref double? dPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                MarketPrice oPrice;
                double dResult;
                if (double.TryParse(sValue, out dResult))
                {
                    if (dResult < dPrevValue)
                    {
                        dPrevValue = dResult;
                        oPrice = MarketPrice.Low;
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.LowColorMQ)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.LowColorMQ;
                            oCell.Tag = oPrice;
                        }
                    }
                    else if (dResult > dPrevValue)
                    {
                        dPrevValue = dResult;
                        oPrice = MarketPrice.High;
                        if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.HighColorMQ)
                        {
                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.HighColorMQ;
                            oCell.Tag = oPrice;
                        }
                    }
                    else
                    {
                        dPrevValue = dResult;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Colours a tick cell from the sign of its text, but only when the text differs from the
        /// previous one, which is updated by ref. A leading '-' gives the negative tick colour and
        /// tag TickDown. Anything else, including an empty string, gives the positive colour and
        /// TickUp.
        /// </summary>
        public static void SetCellColor(string sValue, ref string sPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                if (sValue == sPrevValue)
                {
                    return;
                }
                sPrevValue = sValue;
                if (!string.IsNullOrEmpty(sValue) && sValue[0] == '-')
                {
                    if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickNegativeColorMQ)
                    {
                        oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickNegativeColorMQ;
                        oCell.Tag = MarketPrice.TickDown;
                    }
                }
                else
                {
                    if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickPositiveColorMQ)
                    {
                        oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickPositiveColorMQ;
                        oCell.Tag = MarketPrice.TickUp;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns a raw field string into display text according to the kind of field at iPosition.
        /// An empty input gives an empty string. Price fields go through the CalTick formatter
        /// chosen for that field, and if formatting throws, the raw string is shown. Volume fields
        /// use the separator setting, timestamps are converted, and every other field is shown raw.
        /// </summary>
        public string GetColumnDataU(string sToken, MarketRecord oMktData, string sResult, int iPosition)
        {
            try
            {
                string sFinalResult = string.Empty;
                if (sResult.Length != 0)
                {
                    {
                        if (IsPriceField(iPosition))
                        {
                            try
                            {
                                switch (iPosition)
                                {
                                    case MarketDataPositions.STRIKE_PRICE:
                                        sFinalResult = CalTick.GetInTickFormatOp(sToken, sResult);
                                        break;
                                    case MarketDataPositions.ASK_PRICE:
                                        sFinalResult = CalTick.GetInTickFormat(sToken, true, sResult);
                                        break;
                                    case 100:
                                        sFinalResult = CalTick.GetPriceInTicks(sToken, sResult);
                                        break;
                                    case MarketDataPositions.NET_CHANGE:
                                        sFinalResult = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                        break;
                                    case MarketDataPositions.SETTLEMENT_PRICE:
                                        sFinalResult = CalTick.GetInTickFormat(sToken, sResult);
                                        // The settlement price type value is appended directly
                                        // after the formatted price.
                                        sFinalResult += oMktData.Get(MarketDataPositions.SETTLEMENT_PRC_TYPE);
                                        break;
                                    case MarketDataPositions.LEAN_PRICE:
                                    case MarketDataPositions.VWAP_LONG:
                                        sFinalResult = CalTick.GetInLFormat(sToken, sResult);
                                        break;
                                    default:
                                        sFinalResult = CalTick.GetInTickFormat(sToken, sResult);
                                        break;
                                }
                            }
                            catch
                            {
                                sFinalResult = sResult;
                            }
                        }
                        else if (IsVolumeField(iPosition))
                        {
                            sFinalResult = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                        }
                        else if (iPosition == MarketDataPositions.TIMESTAMP)
                        {
                            sFinalResult = AppMain.GetDateTimeFromBOE(sResult);
                        }
                        else if (iPosition == MarketDataPositions.SYMBOL)
                        {
                            sFinalResult = sResult;
                        }
                        else
                        {
                            sFinalResult = sResult;
                        }
                    }
                }

                return sFinalResult;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true for every position; the catch branch is never reached.
        /// </summary>
        public static bool IsUpdatableField(int iPosition)
        {
            try
            {
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Colours a cell from a direction flag: "-1" gives the low colour at brightness 0.5 and
        /// tag Low, "1" gives the high colour at brightness 0.5 and tag High. Any other value
        /// resets the colour to the row's and tags it Static.
        /// </summary>
        public void SetCellColor(string sField, Cell oCell, CellRow oRow)
        {
            try
            {
                Color oNewColor;
                MarketPrice oPrice;
                if (sField == "-1")
                {
                    oNewColor = AppMain.PUB_oGlobalOptions.LowColor;
                    oPrice = MarketPrice.Low;
                    if (oCell.ForeColor != oNewColor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oNewColor, 0.5);
                        oCell.Tag = oPrice;
                    }
                }
                else if (sField == "1")
                {
                    oNewColor = AppMain.PUB_oGlobalOptions.HighColor;
                    oPrice = MarketPrice.High;
                    if (oCell.ForeColor != oNewColor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oNewColor, 0.5);
                        oCell.Tag = oPrice;
                    }
                }
                else
                {
                    if (oCell.ForeColor != oRow.ForeColor)
                    {
                        oCell.ResetForeColor();
                        oCell.Tag = MarketPrice.Static;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the midpoint of two price strings, formatted for the token by
        /// CalTick.GetInQPlus1Format. Example: "10.5" and "11" give 10.75 before formatting. Either
        /// string failing to parse, or any exception, gives an empty string.
        /// </summary>
        public static string GetTheo(string sToken, string sPrice1, string sPrice2)
        {
            try
            {
                decimal dResult1;
                if (!decimal.TryParse(sPrice1, out dResult1))
                {
                    return string.Empty;
                }
                else
                {
                    decimal dResult2;
                    if (!decimal.TryParse(sPrice2, out dResult2))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        // Decimal arithmetic keeps the halving exact, for example 21.5 / 2 =
                        // 10.75.
                        return CalTick.GetInQPlus1Format(sToken, ((dResult1 + dResult2) / 2).ToString());
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same midpoint as the token overload, but computed in double and formatted from the
        /// market record. Unparsable input or any exception gives an empty string.
        /// </summary>
        public static string GetTheo(MarketRecord oMktData, string sPrice1, string sPrice2)
        {
            try
            {
                double dResult1;
                if (!double.TryParse(sPrice1, out dResult1))
                {
                    return string.Empty;
                }
                else
                {
                    double dResult2;
                    if (!double.TryParse(sPrice2, out dResult2))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return CalTick.GetInQPlus1Format(oMktData, ((dResult1 + dResult2) / 2d).ToString());
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
