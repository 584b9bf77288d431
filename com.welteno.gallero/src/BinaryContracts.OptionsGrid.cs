/*
 * Builds and maintains the options grid of the binary contracts form, where each data row stands
 * for one strike: call columns sit left of the "Strike" column and put columns to its right, with
 * the same captions plus a trailing space. AddContractToOptionsGrid turns stored symbol/exchange
 * pairs into market tokens and fills a row. OnGenNotify then routes market-store notifications to
 * UpdateCallRow and UpdatePutRow through the token-to-row maps. Cell mouse handlers start drags,
 * open the context menu or place orders through ShowPlaceOrder. ClearOptGrid unsubscribes and
 * resets all shared maps and cached factors so the next load starts fresh, and GetExtendedData
 * captures the form's settings for saving.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using com.prideren.omne;
using com.prideren.omne.om;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
	public partial class BinaryContracts : TradableForm, global::com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region " Private Methods "

        /// <summary>
        /// Scrolls the grid so the row at PRI_iLastIndex sits near the middle of the visible area.
        /// Example: grid height 330, header 30 and rows 20 high give 15 visible rows; index 40
        /// gives Math.Round(32.5), which rounds to even, so row 32 becomes the first visible row.
        /// </summary>
        private void PositionCenter()
        {
            try
            {

                double dCent = 0;
                int iStart = 0;
                // Placeholder height only; it is replaced by the first data row's real height
                // before use.
                double dRowHgt = 30;
                if (PRI_oGdOptions.DataRows.Count == 0) return;
                // -1 is the reset value set by ClearOptGrid, meaning there is no row to centre. An
                // index past the end is skipped as well.
                if (PRI_iLastIndex == -1 || PRI_iLastIndex >= PRI_oGdOptions.DataRows.Count) return;
                dCent = PRI_iLastIndex;

                dRowHgt = PRI_oGdOptions.DataRows[0].Height;
                // Counts how many data rows fit below the fixed header. The result can be
                // fractional, which is why it is kept as a double.
                double dRows = (PRI_oGdOptions.Height - PRI_oGdOptions.FixedHeaderRows[0].Height) / dRowHgt;
                iStart = (int)Math.Round(dCent - dRows / 2);
                // Near the top, the computed start can be negative, and then the grid is not
                // scrolled at all.
                if (iStart >= 0 && iStart < PRI_oGdOptions.DataRows.Count) PRI_oGdOptions.FirstVisibleRow = (Xceed.Grid.Row)PRI_oGdOptions.DataRows[iStart];
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }



        /// <summary>
        /// Fills one strike row from the call and put maps keyed by strike price. A map value
        /// starts as a string array of symbol then exchange and is replaced here by the generated
        /// token. A later call for the same strike therefore finds a string, the "as string[]" cast
        /// yields null, and the setup inside is skipped while the cell colours stay as they are.
        /// </summary>
        private void AddContractToOptionsGrid(double dPrice, CellRow oRow)
        {
            try
            {


                string sSymbol = null;
                string sExchange = null;

                string[] aData;

                string sCToken = null;
                string sPToken = null;
                MarketRecord oRecord

                ;

                // Without a call at this strike, the call Bid/Ask cells get the inactive colour
                // further down instead of the bid/ask colours.
                if (PRI_oCallOptions.ContainsKey(dPrice))
                {
                    aData = PRI_oCallOptions[dPrice] as string[];
                    if (aData != null)
                    {
                        sSymbol = aData[0];
                        sExchange = aData[1];

                        sCToken = AppMain.generateToken(sExchange, sSymbol);
                        // From here on, this map entry holds the token, which the mouse handlers
                        // and GetTokens read back with "as string".
                        PRI_oCallOptions[dPrice] = sCToken;

                        if (AppMain.PUB_oMarketStore.Contains(sCToken, out oRecord))
                        {
                            // The first call record found applies the strike factor to
                            // PRI_dStrikes. It passes true, so the underlying's last price is not
                            // re-set from this setup path. A null PRI_dSF2Q is the only thing that
                            // lets this happen, so the factor is applied once per load.
                            if (PRI_dSF2Q == null) SetStrikeF2Q(oRecord, true);

                            UpdateCallRow(sCToken, oRecord, oRow);
                        }

                        // Only the first two tokens added, call or put, join the set that
                        // SetMarketMode follows. OnGenNotify reruns SetMarketMode when one of
                        // those tokens updates.
                        if (PRI_oModeOptions.Count < 2)
                        {
                            PRI_oModeOptions.Add(sCToken, null);
                            SetMarketMode();
                        }

                        AddToCallRTagList(sExchange, sSymbol, sCToken, oRow);


                        // Unspaced captions are the call side; the put side below uses the same
                        // captions with a trailing space.
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oRow.Cells["Bid"].ForeColor = Color.Black;
                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                        oRow.Cells["Ask"].ForeColor = Color.Black;

                    }
                }
                else
                {
                    oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                }
                if (PRI_oPutOptions.ContainsKey(dPrice))
                {
                    aData = PRI_oPutOptions[dPrice] as string[];
                    if (aData != null)
                    {
                        sSymbol = aData[0];
                        sExchange = aData[1];

                        sPToken = AppMain.generateToken(sExchange, sSymbol);
                        PRI_oPutOptions[dPrice] = sPToken;
                        if (AppMain.PUB_oMarketStore.Contains(sPToken, out oRecord)) UpdatePutRow(sPToken, oRecord, oRow);
                        if (PRI_oModeOptions.Count < 2)
                        {
                            PRI_oModeOptions.Add(sPToken, null);
                            SetMarketMode();
                        }

                        AddToPutRTagList(sExchange, sSymbol, sPToken, oRow);


                        oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oRow.Cells["Bid "].ForeColor = Color.Black;
                        oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                        oRow.Cells["Ask "].ForeColor = Color.Black;
                    }
                }
                else
                {
                    oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                }

                // Commits the cell edits made on this row.
                oRow.EndEdit();

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }



        #endregion

        #region " Protected Methods "

        /// <summary>
        /// Localizes the grid context menu before the base form localizes its own controls.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(PRI_oMnuGrid);

                base.OnSelectLanguage();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Loads the header and scroll button images from embedded resources, then the base icons,
        /// then the context menu icons by menu name.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                //**************************************************
                // Set Header Images
                //**************************************************
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Binary_Contracts.png"));
                PRI_oBnSLeft.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.left.png"));
                PRI_oBnSRight.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.right.png"));

                base.LoadIcons();

                try
                {
                    MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[] { PRI_oMnuOB });
                    MainFrame.SetMenuIcon("Quote Board", new ToolStripMenuItem[] { PRI_oMnuQB });
                    MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { PRI_oMnuAO });
                    MainFrame.SetMenuIcon("Positions", new ToolStripMenuItem[] { PRI_oMnuPositions });

                    // A user type of "3" gets the icon under the "Trader Dashboard" name and every
                    // other type under "IB Dashboard". Both go onto the same menu item.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });

                    }
                }
                catch (Exception err)
                {
                    AppMain.PUB_oCommonFuns.addToLog(err);

                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        #endregion

        #region " ISavable Methods "

        /// <summary>
        /// Captures the form's current settings into an SvOpBData for saving. It returns null if
        /// anything throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvOpBData sdData = new SvOpBData();

                sdData[SvOpBDataPos.InstanceCount] = OptionsBoard.PUB_iInstanceCount;
                // The account is saved by its key, looked up from the displayed text, not by the
                // text itself.
                if (!MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem))
                    sdData[SvOpBDataPos.Account] = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                sdData[SvOpBDataPos.LimitRadio] = PRI_oRdLimit.Checked;
                sdData[SvOpBDataPos.MarketRadio] = PRI_oRdMarket.Checked;
                sdData[SvOpBDataPos.ConfirmOrder] = PRI_oChkOrderConfirm.Checked;
                sdData[SvOpBDataPos.OrderSize] = PRI_oNmQty.Value;

                // Each combo is saved only when something is selected, so an unselected combo
                // leaves its slot unset rather than storing empty text.
                if (PRI_oCbDuration.SelectedIndex != -1) sdData[SvOpBDataPos.OrderDuration] = PRI_oCbDuration.Text;
                if (PRI_oCbExchange.SelectedIndex != -1) sdData[SvOpBDataPos.Exchange] = PRI_oCbExchange.Text;
                if (PRI_oCbProduct.SelectedIndex != -1) sdData[SvOpBDataPos.Product] = PRI_oCbProduct.SelectedKey;
                if (PRI_oCbType.SelectedIndex != -1) sdData[SvOpBDataPos.Type] = PRI_oCbType.Text;
                if (PRI_oCbPeriod.SelectedIndex != -1) sdData[SvOpBDataPos.Period] = PRI_oCbPeriod.Text;

                // The expiry is saved as the key behind the selected tab, and only while the
                // expiry tabs are visible.
                if (PRI_oTbExpiry.Visible && PRI_oTbExpiry.SelectedIndex != -1)
                    sdData[SvOpBDataPos.Expiry] = PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string;


                sdData[SvOpBDataPos.OptionsGrid] = MainFrame.GetSvGridData(PRI_oGdOptions);
                sdData[SvOpBDataPos.UnderlyingGrid] = MainFrame.GetSvGridData(PRI_oGdU);
                // When the max-show option is hidden, fixed values false and zero are stored
                // instead of whatever the hidden controls hold.
                if (PRI_oChkMaxShowQty.Visible)
                {
                    sdData[SvOpBDataPos.UseShowMaxQty] = PRI_oChkMaxShowQty.Checked;
                    sdData[SvOpBDataPos.ShowMaxQty] = PRI_oNmMaxShowQty.Value;
                }
                else
                {
                    sdData[SvOpBDataPos.UseShowMaxQty] = false;
                    sdData[SvOpBDataPos.ShowMaxQty] = decimal.Zero;
                }
                sdData[SvOpBDataPos.ParamsVisible] = PRI_oPnlControls.Visible;
                sdData[SvOpBDataPos.UserTag] = PRI_oCbUserTag.Text;

                sdData[SvOpBDataPos.Collapsed] = PRI_bCollapsed;
                sdData[SvOpBDataPos.HideAccId] = PRI_bHideAccId;

                return sdData;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
                return null;
            }

        }

        #endregion


        #region " ITradable Methods "
        /// <summary>
        /// Always returns null, so this form reports no single instrument token.
        /// </summary>
        public string GetToken() { return null; }

        #endregion

        #region " INotification Methods"
        /// <summary>
        /// Dispatches notifications by message code. Codes 109 and 110 add or modify an account in
        /// the account combo. Codes 113 and 104 refresh the call or put row owned by the token in
        /// sKey. Codes 129 and 128 refresh route and exchange.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;

                MarketRecord oOpt;

                switch (oMsg.iMessage)
                {
                    case 109: PRI_oComboAcc.AddAccount(sKey, PRI_sAccKey, false, null); break;
                    case 110: PRI_oComboAcc.ModifyAccount(sKey, PRI_sAccKey, oMsg); break;
                    // Before the grid has a window handle, row updates are dropped. A token
                    // missing from the market store is dropped too.
                    case 113: if (!PRI_oGdOptions.IsHandleCreated) return;

                              if (!AppMain.PUB_oMarketStore.Contains(sKey, out oOpt)) return;

                              // A token is looked up as a call first. Only the call branch
                              // re-formats the shared Strike cell and may apply the strike factor,
                              // passing false so the last price is re-set too.
                              if (PRI_oCallOptionsR.ContainsKey(sKey))
                              {
                                  FormatStrikePrice(PRI_oCallOptionsR[sKey] as CellRow, sKey, oOpt);
                                  if (PRI_dSF2Q == null) SetStrikeF2Q(oOpt, false);

                                  UpdateCallRow(sKey, oOpt, PRI_oCallOptionsR[sKey] as CellRow);
                              }
                              else if (PRI_oPutOptionsR.ContainsKey(sKey))
                              {
                                  UpdatePutRow(sKey, oOpt, PRI_oPutOptionsR[sKey] as CellRow);
                              }

                              if (PRI_oModeOptions.ContainsKey(sKey)) SetMarketMode();

                              break;

                    // Same as 113 without strike formatting or the strike factor step.
                    case 104: if (!PRI_oGdOptions.IsHandleCreated) return;

                              if (!AppMain.PUB_oMarketStore.Contains(sKey, out oOpt)) return;

                              if (PRI_oCallOptionsR.ContainsKey(sKey))
                              {
                                  UpdateCallRow(sKey, oOpt, PRI_oCallOptionsR[sKey] as CellRow);
                              }
                              else if (PRI_oPutOptionsR.ContainsKey(sKey))
                              {
                                  UpdatePutRow(sKey, oOpt, PRI_oPutOptionsR[sKey] as CellRow);
                              }

                              if (PRI_oModeOptions.ContainsKey(sKey)) SetMarketMode();

                              break;

                    case 129: UpdateRoute(sKey); break;


                    case 128: UpdateExchange(sKey); break;

                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }



        /// <summary>
        /// Caches record field 52 as PRI_dF2Q when it is non-empty. SetStrikeF2Q uses it as a
        /// fallback.
        /// </summary>
        private void SetF2Q(MarketRecord oRec)
        {
            try
            {
                string sF2Q = oRec.Get(52);

                if (sF2Q.Length > 0) PRI_dF2Q = double.Parse(sF2Q);

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Chooses the strike factor from field 66 of the record, then the cached PRI_dF2Q, then 1.
        /// It multiplies every entry of PRI_dStrikes by that factor. Example: a factor of 0.01
        /// turns a strike of 5000 into 50. Each call multiplies again, so callers only call while
        /// PRI_dSF2Q is null.
        /// </summary>
        private void SetStrikeF2Q(MarketRecord oRec, bool bDoNotSetLastPrice = false)
        {
            try
            {
                string sF2Q = oRec.Get(52);
                string sSF2Q = oRec.Get(66);
                if (sSF2Q.Length == 0) sSF2Q = "";

                if (sSF2Q.Length > 0)
                {
                    PRI_dSF2Q = double.Parse(sSF2Q);
                }
                else if (PRI_dF2Q != null) PRI_dSF2Q = PRI_dF2Q;
                else PRI_dSF2Q = 1;

                for (int i = 0; i < PRI_dStrikes.Length; i++) PRI_dStrikes[i] = PRI_dStrikes[i] * (double)PRI_dSF2Q;

                // True from AddContractToOptionsGrid. In that case the underlying trade price is
                // left alone here.
                if (bDoNotSetLastPrice) return;

                if (PRI_sLastPrice != null) SetUTradePrice(PRI_sLastPrice);

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }

        /// <summary>
        /// Refreshes the put columns, from PRI_iPutStart to the last column. Each column's Tag
        /// holds an int field id that GetColumnData turns into display text for this token.
        /// </summary>
        private void UpdatePutRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {

                string sData;
                int iObEnum;

                // An empty Strike Tag means the strike has never been formatted for this row.
                if (oRow.Cells["Strike"].Tag == null) FormatStrikePrice(oRow, sToken, oMktData);

                for (int i = PRI_iPutStart; i < PRI_oGdOptions.Columns.Count; ++i)

                {

                    iObEnum = (int)PRI_oGdOptions.Columns[i].Tag;

                    sData = GetColumnData(sToken, oMktData, iObEnum);

                    // A cell is written only when its text actually differs.
                    if (sData != (string)oRow.Cells[i].Value) oRow.Cells[i].Value = sData;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }



        /// <summary>
        /// Formats the Strike cell using the option record. The cell's Tag keeps the raw strike
        /// text from the first call, so every re-format starts from the raw value and not from an
        /// already formatted one.
        /// </summary>
        private void FormatStrikePrice(CellRow oRow, string sToken, MarketRecord oOptData)
        {
            try
            {
                Cell oStrCell = oRow.Cells["Strike"];

                string sStrike, sNet;

                if (oStrCell.Tag == null)
                {
                    sNet = oStrCell.Value as string;
                    oStrCell.Tag = sNet;
                }
                else
                {
                    sNet = oStrCell.Tag as string;
                }

                // Fills the underlying's digit count on first use. The comparison below needs it.
                SetUnderData();

                if (PRI_sUnderToken != null)

                {

                    string dSF2Q = oOptData.Get(66);

                    // When the underlying carries more digits than the option, null is passed as
                    // the last argument; otherwise the option's field 58 is passed. A null
                    // PRI_iUnderQDigits makes this comparison false, so it takes the field 58
                    // branch.
                    if (PRI_iUnderQDigits > oOptData.QDigits)

                    {

                        sStrike = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sNet, dSF2Q,

                                       null);

                    }

                    else

                    {

                        sStrike = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sNet, dSF2Q,

                                      oOptData.Get(58));

                    }

                }

                else

                {

                    // Without an underlying token, the strike is formatted against the option's
                    // own token.
                    sStrike = CalTick.GetInTickFormatOp(sToken, sNet, null);

                }

                oStrCell.Value = sStrike;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }

        }

        /// <summary>
        /// Caches the underlying record's QDigits once. It does nothing while there is no
        /// underlying token or once a value is cached. If the record is not in the store yet,
        /// nothing is cached, so a later call tries again.
        /// </summary>
        private void SetUnderData()
        {
            try
            {
                if (PRI_sUnderToken == null) return;

                if (PRI_iUnderQDigits != null) return;

                MarketRecord oRec;

                if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out oRec)) return;

                PRI_iUnderQDigits = oRec.QDigits;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }

        }


        /// <summary>
        /// Variant used for call rows. It formats the strike against the option token only and
        /// keeps the same raw-value caching in the cell Tag.
        /// </summary>
        private void FormatStrikePrice(CellRow oRow, string sToken)
        {
            try
            {
                Cell oStrCell = oRow.Cells["Strike"];

                string sStrike, sNet;

                if (oStrCell.Tag == null)
                {
                    sNet = oStrCell.Value as string;
                    oStrCell.Tag = sNet;
                }
                else
                {
                    sNet = oStrCell.Tag as string;
                }

                sStrike = CalTick.GetInTickFormatOp(sToken, sNet, null);

                oStrCell.Value = sStrike;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }

        }
        /// <summary>
        /// Refreshes the call columns, 0 up to but not including PRI_iCallEnd, in the same way
        /// UpdatePutRow refreshes the put side.
        /// </summary>
        private void UpdateCallRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                string sData;
                int iObEnum;

                if (oRow.Cells["Strike"].Tag == null) FormatStrikePrice(oRow, sToken);

                for (int i = 0; i < PRI_iCallEnd; ++i)

                {
                    iObEnum = (int)PRI_oGdOptions.Columns[i].Tag;

                    sData = GetColumnData(sToken, oMktData, iObEnum);

                    if (sData != (string)oRow.Cells[i].Value) oRow.Cells[i].Value = sData;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }

        #endregion

        #region " Component Events "

        /// <summary>
        /// Returns true only for field positions 5, 7, 9, 14, 49 and 86 to 88. None of these
        /// overlap with IsPriceField.
        /// </summary>
        private static bool IsVolumeField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 5:
                    case 7:
                    case 9:
                    case 14:
                    case 49:
                    case 86:
                    case 87:
                    case 88: return true;
                }

                return false;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
                return false;
            }
        }

        /// <summary>
        /// Returns true only for field positions 4, 6, 8, 10 to 13, 15 and 50.
        /// </summary>
        private static bool IsPriceField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 15:
                    case 50: return true;
                }

                return false;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

                return false;
            }
        }
        /// <summary>
        /// Resets the grid for a new load. Every subscription in PRI_oSubs is dropped first,
        /// passing each key and its string value, because PRI_oSubs is cleared further down.
        /// </summary>
        private void ClearOptGrid()
        {
            try
            {
                for (int i = 0; i < PRI_oSubs.Count; i++)
                    ChangeOptSubCount(PRI_oSubs.GetKey(i) as string, PRI_oSubs[PRI_oSubs.GetKey(i)] as string, WatchNature.UnSubscribe);

                PRI_sExpiry = null;
                PRI_sExpiryDate = null;

                PRI_oTxtExpiry.Text = string.Empty;

                ClearUnderlyingRow();

                PRI_iNextIndex = -1;
                PRI_iLastIndex = -1;

                PRI_sLastPrice = null;
                PRI_oLastLoc = LastLoc.None;

                // The underlying is removed from the tag list only if its row was tagged, using
                // the symbol and exchange still held in the fields.
                if (PRI_oRow.Tag != null) RemoveFromTagList(PRI_sSymbol, PRI_sExchange);

                PRI_oSubs.Clear();

                // Nulling PRI_dSF2Q lets the next load apply the strike factor again through
                // AddContractToOptionsGrid or OnGenNotify.
                PRI_dStrikes = null;
                PRI_dF2Q = null;
                PRI_dSF2Q = null;

                PRI_oPutOptionsR.Clear();
                PRI_oCallOptionsR.Clear();
                PRI_oStrikes.Clear();
                PRI_oPutOptions.Clear();
                PRI_oCallOptions.Clear();
                PRI_oModeOptions.Clear();

                PRI_oGdOptions.DataRows.Clear();
                // Runs after the mode set is emptied, so the mode is recomputed with no tokens.
                SetMarketMode();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
        /// <summary>
        /// Accepts a drop only when the data is a DragDropData, and then always as a move.
        /// </summary>
        private void oOptCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                oArgs.Effect = DragDropEffects.Move;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Clearing the press point stops MouseMove from starting a drag after the button is
        /// released.
        /// </summary>
        private void oOptCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// A right click makes the clicked cell current before showing the context menu, so
        /// GetTokens later reads this cell. A left double click opens the order book path through
        /// TryOB. A left single click records the press point for dragging, and clicking a Bid or
        /// Ask cell places an order.
        /// </summary>
        private void oOptCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {

                Cell oOptCell = (Cell)oSender;
                CellRow oRow = oOptCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oGdOptions.CurrentCell = oOptCell;
                    PRI_oGdOptions.CurrentRow = oRow;
                    PRI_oGdSel = PRI_oGdOptions;
                    PRI_oMnuGrid.Show(PRI_oGdOptions, PRI_oGdOptions.PointToClient(Control.MousePosition));
                    return;
                }

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdOptions;
                    TryOB();
                }

                // A double click ends here after TryOB, so it never places an order.
                if (oArgs.Button != MouseButtons.Left || oArgs.Clicks > 1) return;


                // Rows of this grid carry their strike price as a double Tag, which is the key
                // into the call and put maps.
                double dStrike = (double)oRow.Tag;

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)

                {

                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);

                }

                string sToken;

                switch (oOptCell.FieldName)

                {

                    // Clicking a Bid cell passes bIsBid true and IsBuy false. Clicking an Ask cell
                    // passes the opposite.
                    case "Bid":

                        if (!PRI_oCallOptions.ContainsKey(dStrike)) break;

                        sToken = PRI_oCallOptions[dStrike] as string;

                        ShowPlaceOrder(sToken, true, false);

                        break;

                    case "Ask":

                        if (!PRI_oCallOptions.ContainsKey(dStrike)) break;

                        sToken = PRI_oCallOptions[dStrike] as string;

                        ShowPlaceOrder(sToken, false, true);

                        break;

                    case "Bid ":

                        if (!PRI_oPutOptions.ContainsKey(dStrike)) break;

                        sToken = PRI_oPutOptions[dStrike] as string;

                        ShowPlaceOrder(sToken, true, false);

                        break;

                    case "Ask ":

                        if (!PRI_oPutOptions.ContainsKey(dStrike)) break;

                        sToken = PRI_oPutOptions[dStrike] as string;

                        ShowPlaceOrder(sToken, false, true);

                        break;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }


        /// <summary>
        /// Collects the tokens behind the selected grid's current cell. A string row Tag is taken
        /// as the sole token. A strike Tag yields the call token for cells at or left of the Strike
        /// column and the put token for cells at or right of it, so a Strike cell yields both. It
        /// returns false when nothing is found.
        /// </summary>
        private bool GetTokens(out ArrayList oList)

        {

            oList = new ArrayList();

            try

            {

                if (PRI_oGdSel == null) return false;



                Cell oCell = PRI_oGdSel.CurrentCell;

                if (oCell == null) return false;



                CellRow oRow = oCell.ParentRow;

                if (oRow.Tag == null) return false;



                if (oRow.Tag is string)
                {

                    oList.Add(oRow.Tag);

                    return true;

                }



                double dStrike = (double)oRow.Tag;

                // Column indexes are always read from the options grid. This holds even when
                // PRI_oGdSel is a different grid, in which case the current cell's column is still
                // compared with the options grid's Strike column.
                if (oCell.ParentColumn.Index <= PRI_oGdOptions.Columns["Strike"].Index && PRI_oCallOptions.ContainsKey(dStrike))

                    oList.Add(PRI_oCallOptions[dStrike] as string);



                if (oCell.ParentColumn.Index >= PRI_oGdOptions.Columns["Strike"].Index && PRI_oPutOptions.ContainsKey(dStrike))

                    oList.Add(PRI_oPutOptions[dStrike] as string);



                if (oList.Count == 0) return false;



                return true;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
                return false;
            }
        }

        /// <summary>
        /// Starts a drag once the left button has moved at least 4 pixels on either axis from the
        /// press point. The press point is cleared first so one press starts at most one drag.
        /// </summary>
        private void oOptCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (PRI_oMouseLocation == Point.Empty) return;

                if (oArgs.Button != MouseButtons.Left) return;

                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4) return;

                PRI_oMouseLocation = Point.Empty;

                DragDropData oData;

                Cell oCell = (Cell)oSender;

                CellRow oRow = oCell.ParentRow;

                double dStrike = (double)oRow.Tag;

                string sToken = null;

                string sSymbol = null;

                // Captions with a trailing space belong to the put side. Any other column,
                // including Strike, does not drag.
                switch (oCell.FieldName)
                {
                    case "Symbol":
                    case "Bid":
                    case "Bid Qty":
                    case "Ask":
                    case "Ask Qty":
                    case "Last":
                    case "Net Change":
                    case "Volume":
                    case "Open Interest":
                        if (PRI_oCallOptions.ContainsKey(dStrike))
                        {
                            sToken = PRI_oCallOptions[dStrike] as string;
                            sSymbol = oRow.Cells["Symbol"].Value as string;
                        }
                        break;
                    case "Symbol ":
                    case "Bid ":
                    case "Bid Qty ":
                    case "Ask ":
                    case "Ask Qty ":
                    case "Last ":
                    case "Net Change ":
                    case "Volume ":
                    case "Open Interest ":
                        if (PRI_oPutOptions.ContainsKey(dStrike))
                        {
                            sToken = PRI_oPutOptions[dStrike] as string;
                            sSymbol = oRow.Cells["Symbol "].Value as string;
                        }
                        break;
                    default: return;
                }

                if (sToken == null || sSymbol == null) return;

                // The drag carries the symbol, the exchange combo text, "symbol.exchange", the
                // token and this window's handle.
                oData = new DragDropData(sSymbol, PRI_oCbExchange.Text, sSymbol + "." + PRI_oCbExchange.Text, sToken, 0, Handle.ToInt32());

                PRI_oGdOptions.DoDragDrop(oData, DragDropEffects.Move);

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);

            }
        }



        /// <summary>
        /// Places an order for the token at the clicked side. With Limit selected, the price comes
        /// from record field 4 for a bid click and field 6 otherwise. Market orders carry an empty
        /// price. An order goes through the EZPlaceOrder dialog when confirmation is on, or when
        /// confirmation is off and no limit price exists. Otherwise it is checked and sent
        /// directly.
        /// </summary>
        private void ShowPlaceOrder(string sToken, bool bIsBid, bool IsBuy)
        {
            try
            {
                MarketRecord oRec;

                string sSubType;
                string sPrice = string.Empty;
                bool bIsMarket = false;

                // Both a selected account entry and a resolved account key are required.
                if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
                {
                    AppMain.pMessage("Select an Account");
                    PRI_oCbAccounts.Select();
                    PRI_oCbAccounts.Focus();
                    return;
                }

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec)) return;

                sSubType = PRI_oRdLimit.Checked ? "L" : "M";

                if (sSubType == "L")
                {

                    if (bIsBid) sPrice = oRec.Get(4);
                    else sPrice = oRec.Get(6);

                    // An empty limit price with confirmation off sends the order to the dialog
                    // below instead of sending it without a price.
                    if (!PRI_oChkOrderConfirm.Checked && MainFrame.IsEmpty(sPrice)) bIsMarket = true;
                }

                if (PRI_oChkOrderConfirm.Checked || (sSubType == "L" && bIsMarket))
                {
                    EZPlaceOrder oConfirm = new EZPlaceOrder();
                    oConfirm.Location = Control.MousePosition;
                    oConfirm.CloseAfter = true;
                    // Minus one is passed for the max-show quantity when that option is off or
                    // hidden.
                    oConfirm.Initialize(PRI_sAccKey, sSubType, sToken, PRI_oNmQty.Value, (PRI_oNmMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked) ? PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, sPrice, null, PRI_oCbDuration.Text, GetRoute(), IsBuy, false, false, null, null, null, null, null, null, GetVenueFromToken(sToken), GetWindowName(), TopMost);
                    oConfirm.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, false);
                    oConfirm.SetupForUnpatendedOB();
                    if (PRI_oChkUserTag.Checked) oConfirm.SetUserTag(PRI_oCbUserTag.Text);
                    oConfirm.Show();
                }
                else
                {
                    // Direct sending requires a duration, a positive order size and, when tagging
                    // is on, a non-empty tag. Each failed check shows a message and, for the first
                    // two, focuses the control at fault.
                    if (MainFrame.IsEmpty(PRI_oCbDuration.Text))
                    {
                        AppMain.pMessage("Exchange not available");
                        PRI_oCbDuration.Select();
                        PRI_oCbDuration.Focus();
                        return;
                    }

                    if (PRI_oNmQty.Value <= decimal.Zero)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        PRI_oNmQty.Select();
                        PRI_oNmQty.Focus();
                        return;
                    }

                    if (!PRI_oChkOrderConfirm.Checked && PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(PRI_oCbUserTag.Text))
                    {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }

                    AppMain.PUB_oConfirmOrder.initialize(sSubType, sToken, PRI_oNmQty.Value, (PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked) ? PRI_oNmMaxShowQty.Value : decimal.MinusOne, decimal.MinusOne, false, CalTick.GetInTickFormat(sToken, sPrice), PRI_sAccKey, PRI_oCbDuration.Text, IsBuy, false, GetVenueFromToken(sToken), GetRoute(), false, null, 0, GetWindowName());
                    if (PRI_oChkUserTag.Checked) AppMain.PUB_oConfirmOrder.SetUserTag(PRI_oCbUserTag.Text);
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
        /// <summary>
        /// Handles a committed selection in a combo by passing it to GetInformation. A sender that
        /// is not a ComboBox arrives there as null.
        /// </summary>
        private void CbSelectionCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                GetInformation(oSender as ComboBox);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        #endregion
    }
}
