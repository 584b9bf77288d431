/*
 * Keeps an option chain grid and an underlying row in step with market data, and exports the
 * form's settings and legs. OnGenNotify receives notifications keyed by account or token and
 * routes them to account, route and exchange updates, or to UpdateCallRow and UpdatePutRow, which
 * turn market record fields into cell text through GetColumnData. UpdateRow_Org passes new trade
 * prices to SetUTradePrice, which locates the price among the sorted strikes in PRI_dStrikes and
 * keeps PRI_iLastIndex, PRI_iNextIndex and PRI_oLastLoc as shared state. UpdateInCash then shades
 * call and put cells on either side of that index, and PositionCenter scrolls to it when the first
 * price arrives. Most methods log exceptions through AppMain.PUB_oCommonFuns instead of throwing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        /// <summary>
        /// Scrolls PRI_oGrid so the strike row at PRI_iLastIndex sits about mid-view. It does this
        /// by making the row half a screen above that index the first visible row.
        /// </summary>
        private void PositionCenter()
        {
            try
            {
                // With no data rows there is no row height to measure, so nothing is done.
                if (PRI_oGrid.DataRows.Count == 0)
                {
                    return;
                }
                // With no marker yet, or a marker one past the last strike, there is no row to
                // centre on.
                if (PRI_iLastIndex == -1 || PRI_iLastIndex >= PRI_oGrid.DataRows.Count)
                {
                    return;
                }
                double high = (double)PRI_iLastIndex;
                double height = PRI_oGrid.DataRows[0].Height;
                // Visible rows are the grid height minus the first fixed header row, divided by
                // the first data row's height. Example: height 420, header 20 and row height 20
                // give 20 visible rows.
                double visibleRows = (PRI_oGrid.Height - PRI_oGrid.FixedHeaderRows[0].Height) / height;
                // With index 40 and 20 visible rows the first visible row is round(40 - 10) = 30.
                // Math.Round rounds halves to even, so 29.5 becomes 30 and 30.5 also becomes 30.
                int row = (int)Math.Round((double)(high - (visibleRows / 2.0)));
                // An index less than half a screen from the top gives a negative row, and the
                // scroll position is then left alone.
                if ((row >= 0) && (row < PRI_oGrid.DataRows.Count))
                {
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[row];
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void AddContractToOptionsGrid(double dPrice, CellRow oRow)
        {
        }

        /// <summary>
        /// Reloads the image list, the header background and the two scroll button images from
        /// embedded resources, then lets the base class load its own images, then sets menu icons
        /// by name.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                // Clearing first keeps a repeated call from adding a second copy of the pull
                // button icon.
                PRI_oIm.Images.Clear();
                // A missing resource gives a null stream, which the Icon and Bitmap constructors
                // reject. The resulting exception skips the remaining images and base.LoadIcons
                // and is logged by the outer catch.
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Synthetic_Strategies.png"));
                PRI_oBnSLeft.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.left.png"));
                PRI_oBnSRight.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.right.png"));
                base.LoadIcons();
                // Has its own try, so a failure while setting menu icons is logged separately from
                // the image loading.
                try
                {
                    MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[] { PRI_oMnuOB });
                    MainFrame.SetMenuIcon("Quote Board", new ToolStripMenuItem[] { PRI_oMnuQB });
                    MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { PRI_oMnuAO });
                    MainFrame.SetMenuIcon("Positions", new ToolStripMenuItem[] { PRI_oMnuPositions });
                    // The same menu item gets a different icon name depending on whether the
                    // login's user type is "3".
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                }
                catch (Exception exception)
                {
                    AppMain.PUB_oCommonFuns.addToLog(exception);
                }
            }
            catch (Exception exception2)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception2);
            }
        }

        /// <summary>
        /// Captures the form's state into an SvOpBData keyed by SvOpBDataPos. Optional entries are
        /// left unset when their control has no selection, and null is returned if any step throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvOpBData data = new SvOpBData();
                data[SvOpBDataPos.InstanceCount] = OptionsBoard.PUB_iInstanceCount;
                // The account is stored by the key PRI_oComboAcc maps the displayed text to, not
                // by the text itself.
                if (!MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem))
                {
                    data[SvOpBDataPos.Account] = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                }
                data[SvOpBDataPos.LimitRadio] = PRI_oRdLimit.Checked;
                data[SvOpBDataPos.MarketRadio] = PRI_oRdMarket.Checked;
                data[SvOpBDataPos.ConfirmOrder] = PRI_oChkOrderConfirm.Checked;
                data[SvOpBDataPos.OrderSize] = PRI_oNmQty.Value;
                if (PRI_oCbDuration.SelectedIndex != -1)
                {
                    data[SvOpBDataPos.OrderDuration] = PRI_oCbDuration.Text;
                }
                // Expiry and product are written only together, and only when the expiry tabs are
                // visible and one of them is selected.
                if (PRI_oTbExpiry.Visible && PRI_oTbExpiry.SelectedIndex != -1)
                {
                    data[SvOpBDataPos.Expiry] = PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string;
                    data[SvOpBDataPos.Product] = PRI_sSelProduct;
                }
                // Both grids' layouts go through the same MainFrame.GetSvGridData helper.
                data[SvOpBDataPos.OptionsGrid] = MainFrame.GetSvGridData(PRI_oGrid);
                data[SvOpBDataPos.UnderlyingGrid] = MainFrame.GetSvGridData(PRI_oGdU);
                // The token text is rebuilt from symbol, the global symbol separator and exchange,
                // and only while an underlying token is set.
                if (PRI_sUnderToken != null)
                {
                    data[SvOpBDataPos.TokenText] = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange;
                }
                // When the max show quantity controls are hidden, explicit false and zero are
                // stored rather than leaving the entries out.
                if (PRI_oChkMaxShowQty.Visible)
                {
                    data[SvOpBDataPos.UseShowMaxQty] = PRI_oChkMaxShowQty.Checked;
                    data[SvOpBDataPos.ShowMaxQty] = PRI_oNmMaxShowQty.Value;
                }
                else
                {
                    data[SvOpBDataPos.UseShowMaxQty] = false;
                    data[SvOpBDataPos.ShowMaxQty] = decimal.Zero;
                }
                // An empty exchange box leaves the UExchange entry unset.
                if (PRI_oCbExchange.Text.Length != 0)
                {
                    data[SvOpBDataPos.UExchange] = PRI_oCbExchange.Text;
                }
                data[SvOpBDataPos.ParamsVisible] = PRI_oPnlControls.Visible;
                data[SvOpBDataPos.EuropeanSelected] = PRI_bEuropean;
                data[SvOpBDataPos.VolumeSeparators] = PRI_bSeparators;
                data[SvOpBDataPos.Collapsed] = PRI_bCollapsed;
                return data;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Builds one SvSymbolData per header row of PRI_oGrid whose Tag is a token found in the
        /// market store. Contract and exchange come from record fields 1 and 0, and the ratio from
        /// the row's Ratio cell. Rows without a token, or with an unknown token, are skipped, and
        /// the list follows header row order.
        /// </summary>
        private ArrayList GetLegs()
        {
            try
            {
                ArrayList list = new ArrayList();
                foreach (CellRow row in PRI_oGrid.HeaderRows)
                {
                    string tag = row.Tag as string;
                    string iToken = tag;
                    MarketRecord oMktData;
                    if ((tag != null) && AppMain.PUB_oMarketStore.Contains(iToken, out oMktData))
                    {
                        // int.Parse throws on a null, empty or non-numeric Ratio cell. The catch
                        // then returns null for the whole list rather than a partial one.
                        int ratio = int.Parse(row.Cells["Ratio"].Value as string);
                        SvSymbolData data = new SvSymbolData();
                        data[SvSymbolDataPos.Contract] = oMktData.Get(1);
                        data[SvSymbolDataPos.Exchange] = oMktData.Get(0);
                        data[SvSymbolDataPos.Token] = iToken;
                        data[SvSymbolDataPos.Ratio] = ratio;
                        list.Add(data);
                    }
                }
                return list;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// Dispatches a notification by its message code. Depending on the code, sKey is used as an
        /// account key or as a market token. Codes not listed here, along with 0x6f, 0x70 and 130,
        /// do nothing.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sToken = oMsg.sKey;
                MarketRecord oMktData;
                switch (oMsg.iMessage)
                {
                    // Code 0x6d adds the account to PRI_oComboAcc, and code 110 modifies it using
                    // the whole message.
                    case 0x6d:
                        PRI_oComboAcc.AddAccount(sToken, PRI_sAccKey, false, null);
                        return;

                    case 110:
                        PRI_oComboAcc.ModifyAccount(sToken, PRI_sAccKey, oMsg);
                        return;

                    // Code 0x71 reformats a call row's strike before refreshing the row, while
                    // code 0x68 below refreshes without that step. Both wait until the grid's
                    // window handle exists and the token is in the market store.
                    case 0x71:
                        if (!PRI_oGrid.IsHandleCreated)
                        {
                            return;
                        }
                        if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                        {
                            return;
                        }
                        // Call rows are checked first, so a token present in both PRI_oCallTags
                        // and PRI_oPutTags updates only its call row.
                        if (PRI_oCallTags.ContainsKey(sToken))
                        {
                            // After this call RowSelector.Tag is set, so UpdateCallRow does not
                            // format the strike a second time.
                            FormatStrikePrice(PRI_oCallTags[sToken] as CellRow, sToken);
                            UpdateCallRow(sToken, oMktData, PRI_oCallTags[sToken] as CellRow);
                            return;
                        }
                        if (PRI_oPutTags.ContainsKey(sToken))
                        {
                            // For a put row, UpdatePutRow formats the strike itself, but only
                            // while the row's strike has not yet been formatted.
                            UpdatePutRow(sToken, oMktData, PRI_oPutTags[sToken] as CellRow);
                        }
                        return;

                    case 0x68:
                        if (!PRI_oGrid.IsHandleCreated)
                        {
                            return;
                        }
                        if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                        {
                            return;
                        }
                        if (PRI_oCallTags.ContainsKey(sToken))
                        {
                            UpdateCallRow(sToken, oMktData, PRI_oCallTags[sToken] as CellRow);
                            return;
                        }
                        if (PRI_oPutTags.ContainsKey(sToken))
                        {
                            UpdatePutRow(sToken, oMktData, PRI_oPutTags[sToken] as CellRow);
                        }
                        return;

                    // The polling option is reapplied only when a watch object exists.
                    case 0x83:
                        if (PRI_oWatch != null)
                        {
                            AppMain.PUB_oOmneConn.SetBRDPollOpt(PRI_oWatch);
                        }
                        return;

                    case 0x81:
                        UpdateRoute(sToken);
                        return;

                    case 0x80:
                        UpdateExchange(sToken);
                        return;

                    // These codes are received but deliberately ignored by this form.
                    case 0x6f:
                    case 0x70:
                    case 130:
                        return;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Refreshes the put half of a strike row: every column from PRI_iPutStart to the last
        /// column. Each column's Tag is the market record position passed to GetColumnData.
        /// </summary>
        private void UpdatePutRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                // A null RowSelector.Tag means the Strike cell still holds its raw text, so it is
                // formatted once here.
                if (oRow.RowSelector.Tag == null)
                {
                    FormatStrikePrice(oRow, sToken);
                }
                int column = PRI_iPutStart;
                int count = PRI_oGrid.Columns.Count;
                while (column < count)
                {
                    // The unboxing cast needs an int Tag on every column in this range. A missing
                    // Tag throws, and the catch then leaves the later columns of the row
                    // unchanged.
                    int tag = (int)PRI_oGrid.Columns[column].Tag;
                    string text = GetColumnData(sToken, oMktData, PRI_oGrid.Columns[column].FieldName, tag);
                    // Only text that differs is written, so unchanged cells are not reassigned on
                    // every notification.
                    if (text != ((string)oRow.Cells[column].Value))
                    {
                        oRow.Cells[column].Value = text;
                    }
                    column++;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Formats the Strike cell with the token's tick format, always starting from the raw
        /// strike text. The first call saves the raw value in RowSelector.Tag, and later calls
        /// reformat from that saved text, so a value is never formatted twice. A non-null
        /// RowSelector.Tag is what the row update methods read as "strike already formatted".
        /// </summary>
        private void FormatStrikePrice(CellRow oRow, string sToken)
        {
            try
            {
                string text;
                Cell cell = oRow.Cells["Strike"];
                if (oRow.RowSelector.Tag == null)
                {
                    text = cell.Value as string;
                    oRow.RowSelector.Tag = text;
                }
                else
                {
                    text = oRow.RowSelector.Tag as string;
                }
                string formatted = CalTick.GetInTickFormatOp(sToken, text, null);
                cell.Value = formatted;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Does the same job as UpdatePutRow for the call half of the row: columns 0 up to, but not
        /// including, PRI_iCallEnd. Columns from PRI_iCallEnd up to PRI_iPutStart are written by
        /// neither method.
        /// </summary>
        private void UpdateCallRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                if (oRow.RowSelector.Tag == null)
                {
                    FormatStrikePrice(oRow, sToken);
                }
                int column = 0;
                while (true)
                {
                    if (column >= PRI_iCallEnd)
                    {
                        break;
                    }
                    int tag = (int)PRI_oGrid.Columns[column].Tag;
                    string text = GetColumnData(sToken, oMktData, PRI_oGrid.Columns[column].FieldName, tag);
                    if (text != ((string)oRow.Cells[column].Value))
                    {
                        oRow.Cells[column].Value = text;
                    }
                    column++;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Refreshes a row of the underlying grid PRI_oGdU from a market record. Each column's Tag
        /// selects the field; tags 4 to 7 take high/low colours from fields 0x22 to 0x25;
        /// price-like tags take a colour from the sign of field 15; and tag 8 also moves the strike
        /// marker.
        /// </summary>
        private void UpdateRow_Org(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                MarketPrice style;
                Color foreColor;
                // Field 15 is read once, before the loop. A leading "-" picks the negative colour
                // and NetChangeDown for every sign-coloured column of the row. Any other text,
                // including empty, picks the positive ones.
                string data = oMktData.Get(15);
                if (data.StartsWith("-"))
                {
                    foreColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    style = MarketPrice.NetChangeDown;
                }
                else
                {
                    foreColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    style = MarketPrice.NetChangeUp;
                }
                int column = 0;
                int count = PRI_oGdU.Columns.Count;
                while (column < count)
                {
                    int tag = (int)PRI_oGdU.Columns[column].Tag;
                    // IsUpdatableField returns true for every position, so every column passes
                    // this test.
                    if (IsUpdatableField(tag))
                    {
                        Cell cell = oRow.Cells[column];
                        // The cell's own FieldName is passed, which only matters for the computed
                        // Mid columns.
                        data = GetColumnData(sToken, oMktData, oRow.Cells[column].FieldName, tag);
                        switch (tag)
                        {
                            case 4:
                                SetCellColor(oMktData.Get(0x22), cell, oRow);
                                break;

                            case 5:
                                SetCellColor(oMktData.Get(0x23), cell, oRow);
                                break;

                            case 6:
                                SetCellColor(oMktData.Get(0x24), cell, oRow);
                                break;

                            case 7:
                                SetCellColor(oMktData.Get(0x25), cell, oRow);
                                break;

                            case 8:
                                // The marker moves only once strikes are loaded, and only for a
                                // non-empty price that differs from the last one handed on. This
                                // means repeated identical trades do not rerun the strike search.
                                if (PRI_dStrikes != null)
                                {
                                    string text = oMktData.Get(tag);
                                    if ((text.Length != 0) && (text != PRI_sLastPrice))
                                    {
                                        SetUTradePrice(text);
                                    }
                                }
                                // Colour and style Tag are changed together, and only when the
                                // colour actually differs.
                                if (cell.ForeColor != foreColor)
                                {
                                    cell.ForeColor = foreColor;
                                    cell.Tag = style;
                                }
                                break;

                            case 9:
                            case 14:
                            case 15:
                            case 0x3d:
                                if (cell.ForeColor != foreColor)
                                {
                                    cell.ForeColor = foreColor;
                                    cell.Tag = style;
                                }
                                break;

                            // Tag 0x3e is coloured from its own field through GetMarketModeColor,
                            // independently of the field 15 sign.
                            case 0x3e:
                                Color marketModeColor = GetMarketModeColor(oMktData.Get(0x3e));
                                if (cell.ForeColor != marketModeColor)
                                {
                                    cell.ForeColor = marketModeColor;
                                }
                                break;
                        }
                        // The cell value is written after its colour, and only when the text
                        // changed.
                        if (data != ((string)cell.Value))
                        {
                            cell.Value = data;
                        }
                    }
                    column++;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Joins two descriptions with ", " when both are non-empty, otherwise returns whichever is
        /// non-empty, or string.Empty when neither is. Example: ("A", "B") gives "A, B", ("", "B")
        /// gives "B", and ("A", "") gives "A".
        /// </summary>
        public static string AorB(string sA, string sB)
        {
            try
            {
                bool flag;
                // flag records whether sA is empty and is reused below. When sA is empty, the &&
                // stops before sB is tested.
                if (!(flag = MainFrame.IsEmpty(sA)) && !MainFrame.IsEmpty(sB))
                {
                    return (sA + ", " + sB);
                }
                if (!flag)
                {
                    return sA;
                }
                if (MainFrame.IsEmpty(sB))
                {
                    return string.Empty;
                }
                return sB;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills a row of PRI_oGdU for a newly chosen token and sets the description label. It uses
        /// the same field rules as UpdateRow_Org, but brightens colours by PRI_iLightFactor through
        /// RGBHSL.SetBrightness and does not move the strike marker.
        /// </summary>
        private void PopulateRow_Org(string sToken, CellRow oRow)
        {
            try
            {
                MarketPrice style;
                Color descColor;
                Color foreColor;
                // The expiry tabs are hidden and cleared before the lookup, so they end up empty
                // even when the token is missing and the method returns early.
                PRI_oTbExpiry.Visible = false;
                PRI_oTbExpiry.TabPages.Clear();
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }
                // The label shows fields 0x20 and 2 joined by AorB, or whichever of them is
                // present.
                PRI_oLblDesc.Text = AorB(oMktData.Get(0x20), oMktData.Get(2));
                string data = oMktData.Get(15);
                if (data.StartsWith("-"))
                {
                    foreColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    style = MarketPrice.NetChangeDown;
                }
                else
                {
                    foreColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    style = MarketPrice.NetChangeUp;
                }
                int column = 0;
                while (column < PRI_oGdU.Columns.Count)
                {
                    int tag = (int)PRI_oGdU.Columns[column].Tag;
                    Cell cell = oRow.Cells[column];
                    switch (tag)
                    {
                        case 4:
                            SetCellColor(oMktData.Get(0x22), cell, oRow);
                            break;

                        case 5:
                            SetCellColor(oMktData.Get(0x23), cell, oRow);
                            break;

                        case 6:
                            SetCellColor(oMktData.Get(0x24), cell, oRow);
                            break;

                        case 7:
                            SetCellColor(oMktData.Get(0x25), cell, oRow);
                            break;

                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 0x3d:
                            if (cell.ForeColor != foreColor)
                            {
                                cell.ForeColor = RGBHSL.SetBrightness(foreColor, PRI_iLightFactor);
                                cell.Tag = style;
                            }
                            break;

                        case 0x3e:
                            {
                                descColor = GetMarketModeColor(oMktData.Get(0x3e));
                                if (cell.ForeColor != descColor)
                                {
                                    cell.ForeColor = descColor;
                                }
                                break;
                            }
                    }
                    // Every column is filled here; there is no IsUpdatableField test as in
                    // UpdateRow_Org.
                    data = GetColumnData(sToken, oMktData, cell.FieldName, tag);
                    if (data != ((string)cell.Value))
                    {
                        cell.Value = data;
                    }
                    column++;
                }
                // The token goes into the row's Tag only after every column is filled, so an
                // exception midway leaves the previous Tag in place.
                oRow.Tag = sToken;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Returns true for any position.
        /// </summary>
        public static bool IsUpdatableField(int iPosition)
        {
            return true;
        }

        /// <summary>
        /// Maps the text "-1" to the brightened low colour with MarketPrice.Low, and "1" to the
        /// brightened high colour with MarketPrice.High. Any other text, empty included, returns
        /// the cell to the row colour with MarketPrice.Static.
        /// </summary>
        public void SetCellColor(string sField, Cell oCell, CellRow oRow)
        {
            try
            {
                Color lowColor;
                if (sField == "-1")
                {
                    lowColor = AppMain.PUB_oGlobalOptions.LowColor;
                    MarketPrice price = MarketPrice.Low;
                    if (oCell.ForeColor != lowColor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(lowColor, PRI_iLightFactor);
                        oCell.Tag = price;
                    }
                }
                else if (sField == "1")
                {
                    lowColor = AppMain.PUB_oGlobalOptions.HighColor;
                    MarketPrice style = MarketPrice.High;
                    if (oCell.ForeColor != lowColor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(lowColor, PRI_iLightFactor);
                        oCell.Tag = style;
                    }
                }
                else if (oCell.ForeColor != oRow.ForeColor)
                {
                    oCell.ResetForeColor();
                    oCell.Tag = MarketPrice.Static;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Turns one market record field into display text. The column Tag gives the field
        /// position, and the field name is used only for computed columns. Empty raw data gives
        /// string.Empty; other data is formatted as a price, a volume or a date, or returned as is.
        /// Being static, it reads no form state.
        /// </summary>
        private static string GetColumnData(string sToken, MarketRecord oMktData, string sFieldName, int iPosition)
        {
            try
            {
                string data = null;
                string result = string.Empty;
                // Position -1 marks a column with no record field. Only "Mid" and "Mid " produce
                // text, computed by GetTheo from fields 4 and 6; the trailing space marks the put
                // column, as with "Bid " and "Ask " in UpdateInCash. Any other such column is
                // blank.
                if (iPosition == -1)
                {
                    if ((sFieldName == "Mid") || (sFieldName == "Mid "))
                    {
                        return GetTheo(sToken, oMktData.Get(4), oMktData.Get(6));
                    }
                    return result;
                }
                data = oMktData.Get(iPosition);
                if (!MainFrame.IsEmpty(data))
                {
                    if (IsPriceField(iPosition))
                    {
                        try
                        {
                            // Positions 0x4d, 6, 15, 50 and 0x73 each use their own tick
                            // formatter, and every other price field uses the plain one.
                            switch (iPosition)
                            {
                                case 0x4d:
                                    result = CalTick.GetInTickFormatOp(sToken, data, null);
                                    break;

                                case 6:
                                    result = CalTick.GetInTickFormat(sToken, true, data);
                                    break;

                                case 15:
                                    result = CalTick.GetInTickFormatForNetChange(sToken, data);
                                    break;

                                case 50:
                                    result = CalTick.GetInTickFormat(sToken, data);
                                    // Field 50 gets the raw text of field 0x33 appended directly
                                    // after the formatted value, with no separator.
                                    result = result + oMktData.Get(0x33);
                                    break;

                                case 0x73:
                                    result = CalTick.GetInLFormat(sToken, data);
                                    break;

                                default:
                                    result = CalTick.GetInTickFormat(sToken, data);
                                    break;
                            }
                        }
                        catch
                        {
                            // If a formatter throws, the raw text is shown instead of blanking the
                            // cell.
                            result = data;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        // Volume fields are formatted by MarketDataStore.GetDisplayVolume, which
                        // also receives the whole record.
                        result = MarketDataStore.GetDisplayVolume(oMktData, data, false);
                    }
                    else if (iPosition == 0x12)
                    {
                        // Position 0x12 is converted by AppMain.GetDateTimeFromBOE.
                        result = AppMain.GetDateTimeFromBOE(data);
                    }
                    else
                    {
                        result = data;
                    }
                }
                return result;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Records a new underlying trade price and moves the strike marker. PRI_iLastIndex is the
        /// strike row the price sits at, PRI_oLastLoc tells whether it is on that strike (Full) or
        /// at an edge (Top/Bottom), and PRI_iNextIndex is a neighbouring row that is also
        /// invalidated. Known boundary and neighbour cases are handled in place, and any other move
        /// falls back to a binary search. UpdateInCash runs only after a search or after landing on
        /// a strike.
        /// </summary>
        private void SetUTradePrice(string sPrice)
        {
            try
            {
                bool bSearch = false;
                bool bOnStrike = false;
                bool bFirstPrice = false;
                if (PRI_sLastPrice == null)
                {
                    bFirstPrice = true;
                }
                PRI_sLastPrice = sPrice;
                int iMaxIndex = PRI_dStrikes.Length - 1;
                double dPrice = Convert.ToDouble(sPrice);
                // An empty strike array stops here, after the price has been stored.
                if (iMaxIndex < 0)
                {
                    return;
                }
                if (PRI_iLastIndex != -1)
                {
                    // For a price above the first strike while the marker is on row 0: if the
                    // location is already Top nothing changes; otherwise it becomes Top and the
                    // checks below continue.
                    if ((PRI_iLastIndex == 0) && (dPrice > PRI_dStrikes[0]))
                    {
                        if (PRI_oLastLoc == LastLoc.Top)
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Top;
                    }
                    // This is the mirror case at the last strike, using Bottom.
                    if ((PRI_iLastIndex >= iMaxIndex) && (dPrice < PRI_dStrikes[iMaxIndex]))
                    {
                        if (PRI_oLastLoc == LastLoc.Bottom)
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Bottom;
                    }
                    // iPrevIndex is the row before the marker, clamped to 0 so that row 0 is
                    // compared with itself.
                    int iPrevIndex = PRI_iLastIndex - 1;
                    if (iPrevIndex < 0)
                    {
                        iPrevIndex = 0;
                    }
                    // An index past the last strike, as left by a search for a price beyond every
                    // strike, always forces a new search.
                    if (PRI_iLastIndex > iMaxIndex)
                    {
                        bSearch = true;
                    }
                    else if ((dPrice < PRI_dStrikes[iPrevIndex]) && (dPrice > PRI_dStrikes[PRI_iLastIndex]))
                    {
                        if (PRI_oLastLoc == LastLoc.Top)
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Top;
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        PRI_iNextIndex = iPrevIndex;
                    }
                    else if (dPrice == PRI_dStrikes[iPrevIndex])
                    {
                        InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        PRI_iLastIndex = iPrevIndex;
                        PRI_oLastLoc = LastLoc.Full;
                        bOnStrike = true;
                    }
                    else if (dPrice == PRI_dStrikes[PRI_iLastIndex])
                    {
                        if (PRI_oLastLoc == LastLoc.Full)
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Full;
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        bOnStrike = true;
                    }
                    else
                    {
                        bSearch = true;
                    }
                }
                else
                {
                    bSearch = true;
                }
                if (bSearch)
                {
                    InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                    InvalidatePreviousCell(ref PRI_iNextIndex);
                    IComparer comparer;
                    int iFound;
                    // Descending strikes use PRI_oDescCompare; a null comparer makes
                    // Array.BinarySearch use the default ascending comparison.
                    if (PRI_bDescending)
                    {
                        comparer = PRI_oDescCompare;
                    }
                    else
                    {
                        comparer = null;
                    }
                    // A negative result is the bitwise complement of the insertion point. With
                    // ascending strikes 100, 105, 110: price 107 gives ~2, so the marker goes to
                    // row 2 at Top with neighbour row 1; price 105 is found at row 1 and marked
                    // Full; price 120 gives row 3, one past the last strike.
                    if ((iFound = Array.BinarySearch(PRI_dStrikes, dPrice, comparer)) < 0)
                    {
                        PRI_oLastLoc = LastLoc.Top;
                        PRI_iLastIndex = ~iFound;
                        // At insertion point 0 there is no row before it, so PRI_iNextIndex is not
                        // set here.
                        if (PRI_iLastIndex > 0)
                        {
                            PRI_iNextIndex = PRI_iLastIndex - 1;
                        }
                    }
                    else
                    {
                        PRI_oLastLoc = LastLoc.Full;
                        PRI_iLastIndex = iFound;
                    }
                }
                InvalidateCell(PRI_iLastIndex);
                InvalidateCell(PRI_iNextIndex);
                if (bSearch | bOnStrike)
                {
                    UpdateInCash();
                }
                // Centring happens only for the first price the form receives, so later moves do
                // not scroll the grid.
                if (bFirstPrice)
                {
                    PositionCenter();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shades PRI_oGrid cells for strikes sorted in descending order. Rows above PRI_iLastIndex
        /// get call cells reset and put cells shaded; rows from PRI_iLastIndex down get call cells
        /// shaded and put cells reset. PRI_oLastLoc is not consulted.
        /// </summary>
        private void UpdateInCashDescending()
        {
            try
            {
                if (PRI_iLastIndex == -1)
                {
                    return;
                }
                int iCallBid;
                int iCallAsk;
                int iPutBid;
                int iPutAsk;
                // Each Bid/Ask index is stored negated when its column is not clickable. A
                // clickable Bid or Ask column is never recoloured below, while a non-clickable one
                // is shaded along with its side but never reset.
                if (IsClickable("Bid"))
                {
                    iCallBid = PRI_oGrid.Columns.IndexOf("Bid");
                }
                else
                {
                    iCallBid = -PRI_oGrid.Columns.IndexOf("Bid");
                }
                if (IsClickable("Ask"))
                {
                    iCallAsk = PRI_oGrid.Columns.IndexOf("Ask");
                }
                else
                {
                    iCallAsk = -PRI_oGrid.Columns.IndexOf("Ask");
                }
                if (IsClickable("Bid "))
                {
                    iPutBid = PRI_oGrid.Columns.IndexOf("Bid ");
                }
                else
                {
                    iPutBid = -PRI_oGrid.Columns.IndexOf("Bid ");
                }
                if (IsClickable("Ask "))
                {
                    iPutAsk = PRI_oGrid.Columns.IndexOf("Ask ");
                }
                else
                {
                    iPutAsk = -PRI_oGrid.Columns.IndexOf("Ask ");
                }
                // The shade comes from colorMixer, given the grid's back colour and a dark grey of
                // 0x40 in each channel.
                Color color = colorMixer(PRI_oGrid.BackColor, Color.FromArgb(0x40, 0x40, 0x40));
                int row = 0;
                int rowCount = PRI_oGrid.DataRows.Count;
                int columnCount = PRI_oGrid.Columns.Count;
                while (row < rowCount)
                {
                    int column;
                    if (row < PRI_iLastIndex)
                    {
                        for (column = 0; column < columnCount; column++)
                        {
                            // Columns from PRI_iCallEnd up to PRI_iPutStart match neither branch
                            // and keep their colour.
                            if ((column >= PRI_iCallEnd) || ((column != -iCallBid) && (column != -iCallAsk)))
                            {
                                if ((column < PRI_iCallEnd) && (column != iCallBid) && (column != iCallAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].ResetBackColor();
                                }
                                else if ((column >= PRI_iPutStart) && (column != iPutBid) && (column != iPutAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].BackColor = color;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (column = 0; column < columnCount; column++)
                        {
                            if ((column < PRI_iCallEnd) && (column != iCallBid) && (column != iCallAsk))
                            {
                                PRI_oGrid.DataRows[row].Cells[column].BackColor = color;
                            }
                            else if ((column < PRI_iPutStart) || ((column != -iPutBid) && (column != -iPutAsk)))
                            {
                                if ((column >= PRI_iPutStart) && (column != iPutBid) && (column != iPutAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].ResetBackColor();
                                }
                            }
                        }
                    }
                    row++;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Applies the same shading for ascending strikes, handing off to UpdateInCashDescending
        /// when PRI_bDescending is set. Rows after PRI_iLastIndex, and the marker row itself unless
        /// the price is exactly on its strike, get call cells reset and put cells shaded; the other
        /// rows get the reverse. Example with strikes 100, 105, 110: price 107 (row 2, Top) shades
        /// calls on rows 0 and 1 and puts on row 2.
        /// </summary>
        private void UpdateInCash()
        {
            try
            {
                // With no marker yet, no shading is done and existing colours stay.
                if (PRI_iLastIndex == -1)
                {
                    return;
                }
                if (PRI_bDescending)
                {
                    UpdateInCashDescending();
                    return;
                }
                int iCallBid;
                int iCallAsk;
                int iPutBid;
                int iPutAsk;
                // The sign of each index encodes clickability in the same way as in
                // UpdateInCashDescending, with the same effect on Bid and Ask cells.
                if (IsClickable("Bid"))
                {
                    iCallBid = PRI_oGrid.Columns.IndexOf("Bid");
                }
                else
                {
                    iCallBid = -PRI_oGrid.Columns.IndexOf("Bid");
                }
                if (IsClickable("Ask"))
                {
                    iCallAsk = PRI_oGrid.Columns.IndexOf("Ask");
                }
                else
                {
                    iCallAsk = -PRI_oGrid.Columns.IndexOf("Ask");
                }
                if (IsClickable("Bid "))
                {
                    iPutBid = PRI_oGrid.Columns.IndexOf("Bid ");
                }
                else
                {
                    iPutBid = -PRI_oGrid.Columns.IndexOf("Bid ");
                }
                if (IsClickable("Ask "))
                {
                    iPutAsk = PRI_oGrid.Columns.IndexOf("Ask ");
                }
                else
                {
                    iPutAsk = -PRI_oGrid.Columns.IndexOf("Ask ");
                }
                Color color = colorMixer(PRI_oGrid.BackColor, Color.FromArgb(0x40, 0x40, 0x40));
                // Rows are walked from last to first. Each cell's result depends only on its own
                // row and column, so the order does not change the outcome.
                int row = PRI_oGrid.DataRows.Count - 1;
                int columnCount = PRI_oGrid.Columns.Count;
                while (row >= 0)
                {
                    int column;
                    // With price 105 on row 1 (Full), row 1 takes the else branch and its calls
                    // are shaded; with price 107 on row 2 (Top), row 2 takes this branch and its
                    // puts are shaded.
                    if ((row > PRI_iLastIndex) || ((row == PRI_iLastIndex) && (PRI_oLastLoc != LastLoc.Full)))
                    {
                        for (column = 0; column < columnCount; column++)
                        {
                            if ((column >= PRI_iCallEnd) || ((column != -iCallBid) && (column != -iCallAsk)))
                            {
                                if ((column < PRI_iCallEnd) && (column != iCallBid) && (column != iCallAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].ResetBackColor();
                                }
                                else if ((column >= PRI_iPutStart) && (column != iPutBid) && (column != iPutAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].BackColor = color;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (column = 0; column < columnCount; column++)
                        {
                            if ((column < PRI_iCallEnd) && (column != iCallBid) && (column != iCallAsk))
                            {
                                PRI_oGrid.DataRows[row].Cells[column].BackColor = color;
                            }
                            else if ((column < PRI_iPutStart) || ((column != -iPutBid) && (column != -iPutAsk)))
                            {
                                if ((column >= PRI_iPutStart) && (column != iPutBid) && (column != iPutAsk))
                                {
                                    PRI_oGrid.DataRows[row].Cells[column].ResetBackColor();
                                }
                            }
                        }
                    }
                    row--;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }
    }
}
