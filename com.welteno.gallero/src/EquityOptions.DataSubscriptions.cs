/*
 * Keeps the equity-options board in step with the market. It builds the strike grid for the
 * selected product, routes incoming OMNM messages into put and call cells, adjusts subscription
 * counts and sends the requests for exchanges and expiries. Product selection fills
 * PRI_oMnuProduct from PRI_oOptByProduct, and both click handlers clear the grid and call
 * PopulateData(OptData). That method adds one row per strike and registers each put and call token
 * in PRI_oPutTags and PRI_oCallTags. HandleDataOptions finds rows only through those dictionaries,
 * so a message reaches the grid only after PopulateData has registered its token. Most methods
 * catch exceptions and log them through addToLog rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;


using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using Xceed.Grid.Serialization;
using Xceed.Grid.Editors;
using AxSTOCKCHARTXLib;

namespace com.welteno.gallero
{
    public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Methods

        #region Updation

        /// <summary>
        /// Shows the underlying as symbol, then the global SymbolSeparator, then exchange; symbol
        /// X, separator "." and exchange E give "X.E". Tag keeps a copy of the composed text, and
        /// SetTextBox then resizes the panel to fit it.
        /// </summary>
        private void UpdateUSymbol()
        {
            try
            {
                PRI_oTxtSymbol.Text = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
                SetTextBox();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sizes the symbol panel to the measured width of its text, never narrower than 120, and
        /// places the description label just right of it. The gap is 8 when the text is wider than
        /// 120 and 4 otherwise. For text measuring 150.7 the cast truncates to 150, so the panel
        /// becomes 150 wide and the label starts at its right edge plus 8.
        /// </summary>
        private void SetTextBox()
        {
            try
            {
                int iWidth;
                // The Graphics object is disposed by the using block once the width has been
                // measured.
                using (Graphics g = PRI_oTxtSymbol.CreateGraphics())
                {
                    iWidth = (int)g.MeasureString(PRI_oTxtSymbol.Text, PRI_oTxtSymbol.Font).Width;
                    if (iWidth > 120)
                    {
                        PRI_oPnlSymbol.Width = iWidth;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 8;
                    }
                    else
                    {
                        PRI_oPnlSymbol.Width = 120;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 4;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the label for a product entry. It looks the product up in the product store under
        /// a token built from PRI_sOptExchange and the product, and appends the record's value at
        /// index 2 after " - " when that value is non-empty. Product P with stored value D yields
        /// "P - D". Otherwise, or on any exception, the bare product name is returned.
        /// </summary>
        private string GetPDesc(string sProduct)
        {
            try
            {
                string sToken = AppMain.generateToken(PRI_sOptExchange, sProduct);
                ProductRecord oProductRec;
                if (AppMain.PUB_oProductStore.Contains(sToken, out oProductRec))
                {
                    string sDesc = oProductRec.Get(2);
                    if (!String.IsNullOrEmpty(sDesc))
                    {
                        return sProduct + " - " + sDesc;
                    }
                }
                return sProduct;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return sProduct;
            }
        }

        /// <summary>
        /// Entry point for an incoming option message. It filters the message, finds the grid row
        /// for its instrument and hands off to the range overload with the column span of the put
        /// or call side.
        /// </summary>
        private void HandleDataOptions(OMNM oMnm)
        {
            try
            {
                // Messages whose field 67 is not the currently loaded PRI_sExpiryDate are dropped
                // before anything else is read.
                if (oMnm.OMgetDataString(67, 0) != PRI_sExpiryDate) return;
                string sCallPut = oMnm.OMgetDataString(109, 0);
                string sSymbol = oMnm.OMgetDataString(10100, 0);
                string sExchange = oMnm.OMgetDataString(10101, 0);
                // The same token built from exchange and symbol keys both the market store and the
                // put/call row dictionaries filled in PopulateData.
                string sMatchKey = AppMain.generateToken(sExchange, sSymbol);
                CellRow oRow;
                MarketRecord oRec;
                // Without a market record there is nothing to pass to the formatting helpers, so
                // the message is ignored.
                if (!AppMain.PUB_oMarketStore.Contains(sMatchKey, out oRec))
                {
                    return;
                }

                // Both the field 1026 value and the exchange must match the board's
                // PRI_sRealSymbol and PRI_sOptExchange; messages for another underlying or
                // exchange are ignored.
                if (PRI_sRealSymbol != oMnm.OMgetDataString(1026, 0) ||
                    PRI_sOptExchange != sExchange)
                {
                    return;
                }

                // Any value other than the PUT and CALL constants matches no case, so the message
                // is ignored.
                switch (sCallPut)
                {
                    case PUT:
                        if (PRI_oPutTags.TryGetValue(sMatchKey, out oRow))
                        {
                            // The put loop starts one column past PRI_iPutStart and runs up to
                            // PRI_iTotalCol exclusive. The call loop starts at column 1, skipping
                            // column 0, and stops before PRI_iCallEnd.
                            HandleDataOptions(oMnm, oRow, oRec, PRI_iPutStart + 1, PRI_iTotalCol);
                        }
                        break;
                    case CALL:
                        if (PRI_oCallTags.TryGetValue(sMatchKey, out oRow))
                        {
                            HandleDataOptions(oMnm, oRow, oRec, 1, PRI_iCallEnd);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Fills each cell in the given column range with the message field that matches its
        /// column's PUB_iTag, formatted against the market record. Columns whose tag has no case
        /// are left untouched. For most tags the cell is only overwritten when the message carries
        /// that field (field count above zero), so a partial update keeps earlier values.
        /// </summary>
        private void HandleDataOptions(OMNM oMnm, CellRow oRow, MarketRecord oRec, int iStart, int iEnd)
        {
            try
            {
                for (int i = iStart; i < iEnd; i++)
                {
                    // Each column in the range is expected to be a ColumnEx; its tag selects which
                    // message field fills the cell.
                    switch ((oRow.Cells[i].ParentColumn as ColumnEx).PUB_iTag)
                    {
                        case 5:
                            if (oMnm.OMgetFieldCount(30) > 0)
                            {
                                // Tags 5, 7 and 14 are formatted by
                                // MarketDataStore.GetDisplayVolume with false as the last
                                // argument; tags 4, 6, 8, 13, 15 and 50 go through CalTick
                                // instead.
                                oRow.Cells[i].Value = MarketDataStore.GetDisplayVolume(oRec, oMnm.OMgetDataString(30, 0), false);
                            }
                            break;
                        case 4:
                            if (oMnm.OMgetFieldCount(22) > 0)
                            {
                                oRow.Cells[i].Value = CalTick.GetInTickFormat(oRec, oMnm.OMgetDataString(22, 0));
                            }
                            break;
                        case 6:
                            if (oMnm.OMgetFieldCount(25) > 0)
                            {
                                // Tag 6 uses the CalTick overload that takes an extra true flag,
                                // unlike tags 4, 8, 13 and 50.
                                oRow.Cells[i].Value = CalTick.GetInTickFormat(oRec, true, oMnm.OMgetDataString(25, 0));
                            }
                            break;
                        case 7:
                            if (oMnm.OMgetFieldCount(31) > 0)
                            {
                                oRow.Cells[i].Value = MarketDataStore.GetDisplayVolume(oRec, oMnm.OMgetDataString(31, 0), false);
                            }
                            break;
                        case 8:
                            if (oMnm.OMgetFieldCount(6) > 0)
                            {
                                oRow.Cells[i].Value = CalTick.GetInTickFormat(oRec, oMnm.OMgetDataString(6, 0));
                            }
                            break;
                        case 15:
                            if (oMnm.OMgetFieldCount(11) > 0)
                            {
                                // Tag 15 uses the separate net-change formatter of CalTick.
                                oRow.Cells[i].Value = CalTick.GetInTickFormatForNetChange(oRec, oMnm.OMgetDataString(11, 0));
                            }
                            break;
                        case 14:
                            if (oMnm.OMgetFieldCount(32) > 0)
                            {
                                oRow.Cells[i].Value = MarketDataStore.GetDisplayVolume(oRec, oMnm.OMgetDataString(32, 0), false);
                            }
                            break;
                        case 13:
                            if (oMnm.OMgetFieldCount(21) > 0)
                            {
                                oRow.Cells[i].Value = CalTick.GetInTickFormat(oRec, oMnm.OMgetDataString(21, 0));
                            }
                            break;
                        case 50:
                            if (oMnm.OMgetFieldCount(70) > 0)
                            {
                                // The formatted field 70 value has the raw text of field 54637
                                // appended directly, with no separator.
                                oRow.Cells[i].Value = CalTick.GetInTickFormat(oRec, oMnm.OMgetDataString(70, 0)) +
                                    oMnm.OMgetDataString(54637, 0);
                            }
                            break;
                        case 61:
                            // Tags 61, 92 and 112 copy the raw string without checking the field
                            // count, so these cells are rewritten by every message that reaches
                            // this row.
                            oRow.Cells[i].Value = oMnm.OMgetDataString(56, 0);
                            break;
                        case 92:
                            oRow.Cells[i].Value = oMnm.OMgetDataString(54696, 0);
                            break;
                        case 112:
                            oRow.Cells[i].Value = oMnm.OMgetDataString(53354, 0);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Radio-button form of the product picker. It adds one auto-sized white RadioButton per
        /// product to PRI_oPnlFlow and checks the saved or first product. It then sizes the product
        /// panel to the flow panel and loads the selected product's data.
        /// </summary>
        private void PopulateData_Old()
        {
            try
            {
                if (InvokeRequired)
                {
                    System.Windows.Forms.MethodInvoker oCallBack = delegate
                    {
                        PopulateData();
                    };
                    try
                    {
                        // Any exception from the marshalled call is swallowed without logging, and
                        // this thread returns either way.
                        Invoke(oCallBack);
                    }
                    catch
                    {
                    }
                    return;
                }

                // Nothing is built before the grid has a handle, and nothing here retries later.
                if (!PRI_oGrid.IsHandleCreated) return;

                RadioButton oRd;
                string sProduct;

                int iIndex = -1;

                if (PRI_oOptByProduct.Count == 0) return;

                if (PRI_sSvProduct != null)
                {
                    iIndex = PRI_oOptByProduct.IndexOfKey(PRI_sSvProduct);
                    PRI_sSvProduct = null;
                }

                if (iIndex == -1) iIndex = 0;

                for (int i = 0; i < PRI_oOptByProduct.Count; i++)
                {
                    oRd = new RadioButton();
                    oRd.AutoSize = true;
                    // Only the right margin is changed, to 16, to space the buttons apart in the
                    // flow panel.
                    oRd.Margin = new Padding(oRd.Margin.Left, oRd.Margin.Top, 16, oRd.Margin.Bottom);
                    oRd.Click += oRdProduct_Click;
                    sProduct = PRI_oOptByProduct.Keys[i];
                    oRd.Text = GetPDesc(sProduct);
                    oRd.Tag = sProduct;
                    oRd.ForeColor = Color.White;
                    // With UseMnemonic off, an ampersand in a product label is shown as text
                    // rather than treated as an access key.
                    oRd.UseMnemonic = false;
                    PRI_oPnlFlow.Controls.Add(oRd);
                    if (i == iIndex) oRd.Checked = true;
                }

                // The product panel grows to the flow panel's bottom edge so that every added
                // button stays visible.
                PRI_oPnlProduct.Height = PRI_oPnlFlow.Bottom;
                PositionProductFlow();
                PRI_oPnlFlow.Visible = true;
                PRI_sSelProduct = PRI_oOptByProduct.Keys[iIndex];
                PopulateData(PRI_oOptByProduct.Values[iIndex]);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the product drop-down menu from PRI_oOptByProduct and loads the grid for one
        /// product. It must run on the UI thread, so a call from another thread re-invokes the
        /// method there and returns. Items are added in the list's key order, and the item at the
        /// chosen index is shown through SelectProduct. PRI_sSelProduct is set before
        /// PopulateData(OptData), so the click handlers can recognise a repeat selection.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                if (InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the method, and any exception from
                    // it is swallowed here.
                    MethodInvoker oCallBack = PopulateData;
                    try
                    {                        
                        Invoke(oCallBack);
                    }
                    catch
                    {
                    }
                    return;
                }

                if (!PRI_oGrid.IsHandleCreated) return;

                ToolStripMenuItem oItem;
                string sProduct;

                int iIndex = -1;

                // With no products there is nothing to list, and the label and grid are left as
                // they are.
                if (PRI_oOptByProduct.Count == 0) return;

                // A saved product name is used once and then cleared, so later refills start at
                // the first product. IndexOfKey gives -1 for a missing name, which falls back to
                // index 0 below. Saved "B" with keys A, B, C gives index 1; saved "Z" gives 0.
                if (PRI_sSvProduct != null)
                {
                    iIndex = PRI_oOptByProduct.IndexOfKey(PRI_sSvProduct);
                    PRI_sSvProduct = null;
                }

                if (iIndex == -1) iIndex = 0;

                for (int i = 0; i < PRI_oOptByProduct.Count; i++)
                {
                    sProduct = PRI_oOptByProduct.Keys[i];
                    // Text holds the GetPDesc label while Tag holds the bare product key, so
                    // oMnuProduct_Click compares and looks up by key.
                    oItem = new ToolStripMenuItem(GetPDesc(sProduct), null, oMnuProduct_Click);
                    oItem.Tag = sProduct;
                    PRI_oMnuProduct.Items.Add(oItem);
                    if (i == iIndex)
                    {
                        SelectProduct(oItem);
                    }
                }
                PRI_oLblProduct.Visible = true;

                PRI_sSelProduct = PRI_oOptByProduct.Keys[iIndex];
                PopulateData(PRI_oOptByProduct.Values[iIndex]);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows the chosen item's label, ticks the item and centers the label on the form: a form
        /// 800 wide and a label 200 wide give Left = 400 - 100 = 300. It does not untick other
        /// items; oMnuProduct_Click does that.
        /// </summary>
        private void SelectProduct(ToolStripMenuItem oItem)
        {
            try
            {
                PRI_oLblProduct.Text = oItem.Text;
                oItem.Checked = true;
                PRI_oLblProduct.Left = (int)(this.Width / 2d - PRI_oLblProduct.Width / 2d);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Adds one grid row for each strike of the product that has a put or a call in the active
        /// style, in ascending order or in descending order when PRI_bDescending is set. The
        /// American and European radio buttons are shown according to what the product offers, and
        /// the checked one picks which EquityOptPos slots are read. Each side's symbol, token,
        /// bid/ask colours and row registration are set here, and the side is seeded from the
        /// market store when a record already exists. The kept strikes end up in PRI_dStrikes,
        /// which UpdateTradeLoc needs.
        /// </summary>
        private void PopulateData(OptData oOptData)
        {
            try
            {
                PRI_oRdAmerican.Visible = oOptData.PRI_bAmericanExists;
                PRI_oRdEuropean.Visible = oOptData.PRI_bEuropeanExists;
                // When only one style exists it is checked; when both exist the current choice
                // stays; when neither exists neither button is changed.
                if (oOptData.PRI_bAmericanExists && !oOptData.PRI_bEuropeanExists) PRI_oRdAmerican.Checked = true;
                else if (!oOptData.PRI_bAmericanExists && oOptData.PRI_bEuropeanExists) PRI_oRdEuropean.Checked = true;
                Xceed.Grid.DataRow oDtRow;
                double dStrikPrice;
                EquityOptData oEqOptData;
                string sSymbol, sToken;
                Cell oCell;
                MarketRecord oRec;
                EquityOptPos ePut, eCall, ePutToken, eCallToken;
                // The European slots are used whenever American is not checked, including when
                // neither button is checked.
                if (PRI_oRdAmerican.Checked)
                {
                    ePut = EquityOptPos.Put;
                    eCall = EquityOptPos.Call;
                    ePutToken = EquityOptPos.PutToken;
                    eCallToken = EquityOptPos.CallToken;
                    PRI_bEuropean = false;
                }
                else
                {
                    ePut = EquityOptPos.PutE;
                    eCall = EquityOptPos.CallE;
                    ePutToken = EquityOptPos.PutTokenE;
                    eCallToken = EquityOptPos.CallTokenE;
                    PRI_bEuropean = true;
                }
                int iIdx;
                List<double> oStrikes = new List<double>();
                // j stays fixed at the last index. With PRI_bDescending the index runs from j down
                // to 0, so for 3 strikes it visits 2, 1, 0. Otherwise it follows the options
                // list's key order.
                for (int i = 0, j = (oOptData.PRI_oOptions.Count - 1); i <= j; i++)
                {
                    if (!PRI_bDescending) iIdx = i;
                    else iIdx = j - i;
                    dStrikPrice = oOptData.PRI_oOptions.Keys[iIdx];
                    oEqOptData = oOptData.PRI_oOptions[dStrikPrice];
                    // Strikes with neither a put nor a call in the selected style get no row and
                    // are left out of PRI_dStrikes.
                    if (oEqOptData[ePut] != null || oEqOptData[eCall] != null)
                    {
                        oStrikes.Add(dStrikPrice);
                        oDtRow = PRI_oGrid.DataRows.AddNew();
                        // The row Tag keeps the numeric strike, while the Strike cell shows its
                        // string form.
                        oDtRow.Tag = dStrikPrice;
                        // Only the Strike cell gets the custom border painter, and that cell is
                        // expected to be a CustomDataCell.
                        foreach (Cell oC in oDtRow.Cells)
                        {
                            if (oC.FieldName == "Strike")
                            {
                                (oC as CustomDataCell).OnBorderPaint += oStrikPrice_OnBorderPaint;
                            }
                        }
                        oDtRow.Cells["Strike"].Value = dStrikPrice.ToString();
                        if ((sSymbol = oEqOptData[ePut] as string) != null)
                        {
                            sToken = oEqOptData[ePutToken] as string;
                            // Put-side columns use the call-side names with a trailing space
                            // ("Symbol ", "Bid ", "Ask "), and that space is what tells the two
                            // sides apart.
                            oCell = oDtRow.Cells["Symbol "];
                            oCell.Value = sSymbol;
                            oCell.Tag = sToken;
                            // Only the first two tokens seen, put or call, go into
                            // PRI_oModeOptions, and SetMarketMode runs after each of those
                            // additions.
                            if (PRI_oModeOptions.Count < 2)
                            {
                                PRI_oModeOptions.Add(sToken);
                                SetMarketMode();
                            }
                            oDtRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardBidColor;
                            oDtRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardAskColor;
                            // Registering the row under its token lets HandleDataOptions find it
                            // when a message for that instrument arrives.
                            PRI_oPutTags[sToken] = oDtRow;
                            // Values already in the market store are applied at once instead of
                            // waiting for the next message.
                            if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                            {
                                UpdatePutRow(sToken, oRec, oDtRow);
                            }
                        }
                        else
                        {
                            // A strike with no put shows the put bid/ask cells in the inactive
                            // colour.
                            oDtRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                            oDtRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        }
                        if ((sSymbol = oEqOptData[eCall] as string) != null)
                        {
                            sToken = oEqOptData[eCallToken] as string;
                            oCell = oDtRow.Cells["Symbol"];
                            oCell.Value = sSymbol;
                            oCell.Tag = sToken;
                            if (PRI_oModeOptions.Count < 2)
                            {
                                PRI_oModeOptions.Add(sToken);
                                SetMarketMode();
                            }
                            oDtRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardBidColor;
                            oDtRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardAskColor;
                            PRI_oCallTags[sToken] = oDtRow;
                            if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                            {
                                UpdateCallRow(sToken, oRec, oDtRow);
                            }
                        }
                        else
                        {
                            oDtRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                            oDtRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        }
                        // EndEdit commits the new row after all its cells are set.
                        oDtRow.EndEdit();
                    }
                }
                // PRI_dStrikes is replaced rather than appended to, so it holds only this fill's
                // strikes, in the same order as the grid rows.
                PRI_dStrikes = new double[oStrikes.Count];
                oStrikes.CopyTo(PRI_dStrikes);
                // The board returns to normal call/put captions, then UpdateTradeLoc runs
                // unforced, so the underlying price is applied only if it differs from
                // PRI_sLastPrice.
                ForBinaryOptions(false);
                UpdateTradeLoc(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reloads the grid for a clicked product radio button, and clicking the product already
        /// selected does nothing. The grid is cleared only when the product is found in
        /// PRI_oOptByProduct.
        /// </summary>
        private void oRdProduct_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                RadioButton oRd = oSender as RadioButton;
                if (oRd.Tag as string == PRI_sSelProduct) return;
                PRI_sSelProduct = oRd.Tag as string;
                OptData oOptData;
                if (PRI_oOptByProduct.TryGetValue(PRI_sSelProduct, out oOptData))
                {
                    ClearOptGrid(true, false);
                    PopulateData(oOptData);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Menu counterpart of the radio handler. It ticks the clicked item through SelectProduct,
        /// unticks all others, then clears the grid and fills it for the product if the product is
        /// listed. A click on the product already shown returns before anything changes.
        /// </summary>
        private void oMnuProduct_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripMenuItem oItem = oSender as ToolStripMenuItem;
                if (oItem.Tag as string == PRI_sSelProduct) return;
                PRI_sSelProduct = oItem.Tag as string;

                OptData oOptData;

                // The loop casts each entry to ToolStripMenuItem, so the menu must hold only such
                // items.
                foreach (ToolStripMenuItem oElelemnt in PRI_oMnuProduct.Items)
                {
                    if (oElelemnt == oItem)
                    {
                        SelectProduct(oItem);
                    }
                    else
                        oElelemnt.Checked = false;
                }

                if (PRI_oOptByProduct.TryGetValue(PRI_sSelProduct, out oOptData))
                {
                    ClearOptGrid(true, false);
                    PopulateData(oOptData);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Switches the header captions and the visibility of put-side columns between binary mode
        /// and normal mode. Because of the CallCaption check, a repeat call with the mode already
        /// shown returns at once and leaves the columns alone. Columns from PRI_iPutStart to the
        /// last one are affected.
        /// </summary>
        private void ForBinaryOptions(bool bBinary)
        {
            try
            {
                ColumnEx oCol;
                // The first fixed header row is expected to be the CustomColumnManagerRow that
                // draws the Calls/Puts captions.
                CustomColumnManagerRow oMngRow = PRI_oGrid.FixedHeaderRows[0] as CustomColumnManagerRow;
                if (bBinary)
                {
                    if (oMngRow.CallCaption == "Binary Options") return;
                    oMngRow.CallCaption = "Binary Options";
                    oMngRow.PutCaption = "";
                    // Invalidate repaints the header so the new captions appear.
                    oMngRow.Invalidate();
                }
                else
                {
                    if (oMngRow.CallCaption == "Calls") return;
                    oMngRow.CallCaption = "Calls";
                    oMngRow.PutCaption = "Puts";
                    oMngRow.Invalidate();
                }
                // Only the binary mode hides the put-side columns. Going back to the normal mode
                // restores each column's default visibility.
                for (int i = PRI_iPutStart; i < PRI_oGrid.Columns.Count; i++)
                {
                    oCol = PRI_oGrid.Columns[i] as ColumnEx;
                    if (bBinary)
                    {
                        oCol.DoNotShow = true;
                        oCol.Visible = false;
                    }
                    else
                    {
                        oCol.DoNotShow = false;
                        oCol.Visible = oCol.DefaultVisibility;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Passes the underlying's field 8 value to SetUTradePrice, but only when a strike list and
        /// an underlying token exist. Unforced, it calls only when the value differs from
        /// PRI_sLastPrice, and an empty value is never applied, even when forced. With
        /// PRI_sLastPrice "10.5", a field value of "10.5" is skipped unless bForce is true, while
        /// "10.6" goes through.
        /// </summary>
        private void UpdateTradeLoc(bool bForce = false)
        {
            try
            {
                if (PRI_dStrikes == null) return;
                if (PRI_dStrikes.Length == 0) return;
                if (PRI_sUnderToken == null) return;
                string sLtp = MainFrame.getMarketField(PRI_sUnderToken, 8);
                if (sLtp.Length != 0 && (sLtp != PRI_sLastPrice || bForce))
                {
                    SetUTradePrice(sLtp);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void AddToCallRTagList(string sExchange, string sSymbol, string sToken, Row oRow)
        {
        }

        /// <summary>
        /// Applies oWatch to the underlying's subscriptions: first the overall count for the
        /// instrument, then one call per listed field id with false as the flag. The market record
        /// looked up under the exchange/symbol token is passed to every call.
        /// </summary>
        private void ChangeUSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                string sMatchKey = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oRec;
                AppMain.PUB_oMarketStore.Contains(sMatchKey, out oRec);

                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, oWatch);

                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 22, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 25, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 12, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 13, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 64, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 1379, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 32, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 19, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 11, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 70, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 54776, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 54823, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 54824, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 54825, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, 54826, false, oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Changes the image-only subscription for the symbol, then one filtered subscription per
        /// listed field id through the local ChangeSubCount helper.
        /// </summary>
        private void ChangeOptSubCount_New(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                MainFrame.ChangeSubCountImageOnly(sSymbol, sExchange, oWatch);
                ChangeSubCount(sSymbol, sExchange, 22, oWatch);
                ChangeSubCount(sSymbol, sExchange, 25, oWatch);
                ChangeSubCount(sSymbol, sExchange, 6, oWatch);
                ChangeSubCount(sSymbol, sExchange, 64, oWatch);
                ChangeSubCount(sSymbol, sExchange, 32, oWatch);
                ChangeSubCount(sSymbol, sExchange, 11, oWatch);
                ChangeSubCount(sSymbol, sExchange, 21, oWatch);
                ChangeSubCount(sSymbol, sExchange, 70, oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Changes a subscription on PRI_sOptExchange filtered by field 1026 = PRI_sRealSymbol and
        /// field 67 = PRI_sExpiryDate, plus iExtraField paired with null. The field-id and value
        /// arrays are matched by position. No symbol is passed, so the filter selects what is
        /// counted rather than a single instrument.
        /// </summary>
        private void ChangeSubCount(string sSymbol, string sExchange, int iExtraField, WatchNature oWatch)
        {
            try
            {
                MainFrame.ChangeSubCount(null, PRI_sOptExchange,
                    new int[] { 1026, 67, iExtraField },
                    new string[] { PRI_sRealSymbol, PRI_sExpiryDate, null }, false, oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Uses the same filter on fields 1026 and 67 as ChangeSubCount, but for the given symbol
        /// and exchange and with true as the flag instead of false.
        /// </summary>
        private void ChangeOptSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                MainFrame.ChangeSubCount(sSymbol, sExchange, new int[] { 1026, 67 },
                    new string[] { PRI_sRealSymbol, PRI_sExpiryDate },
                    true, oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void AddToPutRTagList(string sExchange, string sSymbol, string sToken, Row oRow)
        {
        }

        #endregion

        #region Data Req

        /// <summary>
        /// Clears the exchange combo box and sends the mrv_underlying_wpc request with field 1026 =
        /// PRI_sRealSymbol and the tag "gui_get_exchanges". GetExpiries sends the same request
        /// name, differing only in its tag and an extra 10101 parameter. The combo is emptied
        /// before the reply arrives.
        /// </summary>
        private void GetOptExchanges()
        {
            try
            {
                PRI_oCbExchange.Items.Clear();
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_underlying_wpc";
                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 1026;
                oParams.PUB_sValue = PRI_sRealSymbol;
                oReq.PUB_oRequestParams.Add(oParams);
                // PRI_oRequest is overwritten by each request, while PRI_oRqs keeps every non-null
                // handle.
                AppMain.PUB_oOmneConn.putBRDRequest(oReq, this, "gui_get_exchanges", out PRI_oRequest);
                if (PRI_oRequest != null) PRI_oRqs.Add(PRI_oRequest);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same request as GetOptExchanges plus a second parameter 10101 = PRI_sOptExchange, so
        /// PRI_sOptExchange must be set first. The "gui_get_expiries" tag marks this reply.
        /// </summary>
        private void GetExpiries()
        {
            try
            {
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_underlying_wpc";
                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 1026;
                oParams.PUB_sValue = PRI_sRealSymbol;
                oReq.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10101;
                oParams.PUB_sValue = PRI_sOptExchange;
                oReq.PUB_oRequestParams.Add(oParams);
                AppMain.PUB_oOmneConn.putBRDRequest(oReq, this, "gui_get_expiries", out PRI_oRequest);
                if (PRI_oRequest != null) PRI_oRqs.Add(PRI_oRequest);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Asks the symbol finder for the exchanges of PRI_sRealSymbol; unlike the two requests
        /// above, no request handle is kept here.
        /// </summary>
        private void GetUnderlyingExchanges()
        {
            try
            {
                PRI_oSymbolFinder.FindExchanges(PRI_sRealSymbol, null, true, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        #endregion
    }
}
