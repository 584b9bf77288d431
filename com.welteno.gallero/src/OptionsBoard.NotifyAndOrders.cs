/*
 * Drives the strike grid of an options board and the orders placed from it. Each data row's Tag
 * holds a strike price as a double, with call columns before the Strike column and put columns
 * after it; put cells use the same names plus a trailing space. Per-strike maps (PRI_oCallOptions,
 * PRI_oPutOptions) give the token for a strike, and token-keyed maps (PRI_oCallOptionsR,
 * PRI_oPutOptionsR) give the row for a token, so OnGenNotify can route market updates into
 * UpdateCallRow or UpdatePutRow. Mouse handlers turn bid/ask clicks into ShowPlaceOrder calls and
 * drags into DragDropData. Selection handlers move from exchange to product to expiry, clearing
 * the grid through ClearOptGrid before each new request. Almost every method catches its own
 * exceptions and passes them to addToLog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using com.prideren.omne.ose;

using Xceed.Grid;
using Xceed.Grid.Editors;


namespace com.welteno.gallero
{
    /// <summary>
    /// Class to show Options Board for Desktop version of Omne.
    /// </summary>
    public partial class OptionsBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region Other Methods

        /// <summary>
        /// Scrolls the options grid so the row at PRI_iLastIndex sits near the vertical middle. It
        /// assumes every row is as tall as the first data row. Example: grid height 330, header 30,
        /// row height 20 gives 15 visible rows; with last index 40, iPos = Math.Round(32.5) = 32,
        /// because Math.Round rounds halves to even, so row 32 becomes the first visible row.
        /// </summary>
        private void PositionCenter()
        {
            try
            {
                // Despite its name, dPrice holds a row height here. The starting value is replaced
                // before use, since an empty grid returns just below.
                double dPrice = 30;
                int iPos;

                if (PRI_oGdOptions.DataRows.Count == 0)
                {
                    return;
                }

                // A value of -1 means no row has been recorded. ClearOptGrid resets the index to
                // -1, so centering does nothing until it is set again.
                if (PRI_iLastIndex == -1 || PRI_iLastIndex >= PRI_oGdOptions.DataRows.Count)
                {
                    return;
                }

                dPrice = (PRI_oGdOptions.DataRows[0] as Row).Height;

                double dVisibleRows = (PRI_oGdOptions.Height - PRI_oGdOptions.FixedHeaderRows[0].Height) / dPrice;

                iPos = (int)Math.Round((PRI_iLastIndex - (dVisibleRows / 2)));

                // Near the top the result is negative and the grid is left where it is. Example:
                // index 5 with 15 visible rows gives Math.Round(-2.5) = -2.
                if (iPos >= 0 && iPos < PRI_oGdOptions.DataRows.Count)
                {
                    PRI_oGdOptions.FirstVisibleRow = (Row)PRI_oGdOptions.DataRows[iPos];
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the call and put halves of one strike row, keyed by dPrice. Each map value starts
        /// as a string array whose element 0 is a token part and element 1 is a contract. The value
        /// is then replaced by the generated token string, so a second call for the same strike
        /// gets null from "as string[]" and skips that side.
        /// </summary>
        private void AddContractToOptionsGrid(double dPrice, CellRow oRow)
        {
            try
            {
                string[] sExpiry;
                string sToken = null, sContract;

                if (PRI_oCallOptions.ContainsKey(dPrice))
                {
                    sExpiry = PRI_oCallOptions[dPrice] as string[];
                    if (sExpiry != null)
                    {
                        sToken = sExpiry[0];
                        sContract = sExpiry[1];

                        // The generated token replaces the array in the map. After this, the mouse
                        // handlers and GetTokens read the value for this strike as a plain token
                        // string.
                        sToken = AppMain.generateToken(sContract, sToken);
                        PRI_oCallOptions[dPrice] = sToken;

                        // If the market store already holds data for the token, the row is filled
                        // at once. Otherwise it stays blank until OnGenNotify delivers an update.
                        if (AppMain.PUB_oMarketStore.Contains(sToken, out var oMarketData))
                        {
                            UpdateCallRow(sToken, oMarketData, oRow);
                        }

                        // PRI_oModeOptions keeps at most two tokens, taken from the first
                        // contracts added. Example: if the first strike has both sides, the call
                        // token and then the put token fill it. OnGenNotify calls SetMarketMode
                        // again only for these tokens.
                        if (PRI_oModeOptions.Count < 2)
                        {
                            PRI_oModeOptions.Add(sToken);
                            SetMarketMode();
                        }

                        // The original array element 0 is passed along with the contract, not the
                        // generated token, together with the row.
                        AddToCallRTagList(sContract, sExpiry[0], sToken, oRow);

                        // The names without a trailing space are the call-side Bid and Ask cells.
                        // Only cells with a contract get the bid and ask colours.
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oRow.Cells["Bid"].ForeColor = Color.Black;

                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                        oRow.Cells["Ask"].ForeColor = Color.Black;
                    }
                }
                else
                {
                    // A strike with no call contract gets the inactive colour on its call Bid and
                    // Ask cells, and no token is stored for it.
                    oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                }

                if (PRI_oPutOptions.ContainsKey(dPrice))
                {
                    sExpiry = PRI_oPutOptions[dPrice] as string[];
                    if (sExpiry != null)
                    {
                        sToken = sExpiry[0];
                        sContract = sExpiry[1];

                        sToken = AppMain.generateToken(sContract, sToken);
                        PRI_oPutOptions[dPrice] = sToken;

                        if (AppMain.PUB_oMarketStore.Contains(sToken, out var oMarketData))
                        {
                            UpdatePutRow(sToken, oMarketData, oRow);
                        }

                        if (PRI_oModeOptions.Count < 2)
                        {
                            PRI_oModeOptions.Add(sToken);
                            SetMarketMode();
                        }

                        AddToPutRTagList(sContract, sExpiry[0], sToken, oRow);

                        // The trailing space selects the put-side column. Dropping it would
                        // recolour the call cells instead.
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

                // Commits the cell edits made above to the row. Every path through the try block
                // reaches this unless an exception is thrown.
                oRow.EndEdit();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #endregion

        #region Language

        /// <summary>
        /// Localizes the grid context menu itself, then lets the base class localize the rest of
        /// the form.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(PRI_oMnuGrid);

                base.OnSelectLanguage();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Loads the header and scroll-button images from embedded resource streams, then the base
        /// icons. If a resource stream fails, Bitmap construction throws and nothing after it runs,
        /// including base.LoadIcons.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Future_Options.png"));

                PRI_oBnSLeft.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.left.png"));
                PRI_oBnSRight.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.right.png"));

                base.LoadIcons();

                // This inner try lets a failure while setting menu icons be logged on its own,
                // after the images and base icons have already loaded.
                try
                {
                    MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[] { PRI_oMnuOB });
                    MainFrame.SetMenuIcon("Quote Board", new ToolStripMenuItem[] { PRI_oMnuQB });
                    MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { PRI_oMnuAO });
                    MainFrame.SetMenuIcon("Positions", new ToolStripMenuItem[] { PRI_oMnuPositions });

                    // The same menu item gets the "Trader Dashboard" icon when the login user type
                    // is the string "3", and the "IB Dashboard" icon otherwise.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #endregion

        #region Saveable Interface Methods

        /// <summary>
        /// Takes a snapshot of the board's settings into an SvOpBData indexed by SvOpBDataPos.
        /// Optional entries are left unset when their control has no selection. Returns null if any
        /// step throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvOpBData oData = new SvOpBData();

                oData[SvOpBDataPos.InstanceCount] = PUB_iInstanceCount;

                if (!MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem))
                {
                    // Stores the account key from PRI_oComboAcc, not the text shown in the combo.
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

                if (PRI_oCbExchange.SelectedIndex != -1)
                {
                    oData[SvOpBDataPos.Exchange] = PRI_oCbExchange.Text;
                }

                if (PRI_oCbProduct.SelectedIndex != -1)
                {
                    oData[SvOpBDataPos.Product] = PRI_oCbProduct.SelectedKey;
                }

                // The expiry key is saved only while the expiry tabs are visible. The tab index is
                // used as an index into PRI_oExpiries, so the tab order must match that
                // collection.
                if (PRI_oTbExpiry.Visible && PRI_oTbExpiry.SelectedIndex != -1)
                {
                    oData[SvOpBDataPos.Expiry] = PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string;
                }

                oData[SvOpBDataPos.OptionsGrid] = MainFrame.GetSvGridData(PRI_oGdOptions);

                oData[SvOpBDataPos.UnderlyingGrid] = MainFrame.GetSvGridData(PRI_oGdU);

                // When the max-show-quantity controls are hidden, false and zero are stored
                // instead of whatever the hidden controls hold.
                if (PRI_oChkMaxShowQty.Visible)
                {
                    oData[SvOpBDataPos.UseShowMaxQty] = PRI_oChkMaxShowQty.Checked;
                    oData[SvOpBDataPos.ShowMaxQty] = PRI_oNmMaxShowQty.Value;
                }
                else
                {
                    oData[SvOpBDataPos.UseShowMaxQty] = false;
                    oData[SvOpBDataPos.ShowMaxQty] = decimal.Zero;
                }

                oData[SvOpBDataPos.ParamsVisible] = PRI_oPnlControls.Visible;

                oData[SvOpBDataPos.Descending] = PRI_bDescending;

                oData[SvOpBDataPos.UserTag] = PRI_oCbUserTag.Text;

                oData[SvOpBDataPos.UserTagEnabled] = PRI_oChkUserTag.Checked;

                oData[SvOpBDataPos.VolumeSeparators] = PRI_bSeparators;
                oData[SvOpBDataPos.Collapsed] = PRI_bCollapsed;
                oData[SvOpBDataPos.HideAccId] = PRI_bHideAccId;

                return oData;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        #endregion

        #region INotification Interface Methods
        //----------------------------------------------------------
        // function : GetToken
        // input    : none
        // output   : null 
        //----------------------------------------------------------
        public string GetToken()
        {
            return null;
        }
        //----------------------------------------------------------
        // function : OnGenNotify
        // input    : NotifyMsg oMsg
        // output   : none 
        //----------------------------------------------------------
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                // The message key has different meanings by code. It is the account argument for
                // codes 109 and 110, the market token for 113 and 104, and the argument to
                // UpdateRoute or UpdateExchange for 129 and 128.
                string sToken = oMsg.sKey;
                MarketRecord oOptData;
                CellRow oRow;

                // Message codes not listed here are ignored.
                switch (oMsg.iMessage)
                {
                    case 109:
                        this.PRI_oComboAcc.AddAccount(sToken, PRI_sAccKey, false, null);
                        break;
                    case 110:
                        this.PRI_oComboAcc.ModifyAccount(sToken, PRI_sAccKey, oMsg);
                        break;

                    case 113:
                        // Market updates that arrive before the grid's window handle exists are
                        // dropped, not queued.
                        if (!PRI_oGdOptions.IsHandleCreated)
                        {
                            return;
                        }

                        // Code 113 always reads the record from the market store and ignores any
                        // record carried on the message.
                        if (!AppMain.PUB_oMarketStore.Contains(sToken, out oOptData))
                        {
                            return;
                        }

                        // The call map is checked first, so a token found there never reaches the
                        // put branch.
                        if (PRI_oCallOptionsR.TryGetValue(sToken, out oRow))
                        {
                            // For code 113 the strike text of a call row is reformatted before the
                            // row is filled. Put rows are formatted only through UpdatePutRow's
                            // null-Tag check.
                            FormatStrikePrice(oRow, sToken, oOptData);

                            UpdateCallRow(sToken, oOptData, oRow);
                        }
                        else if (PRI_oPutOptionsR.TryGetValue(sToken, out oRow))
                        {
                            UpdatePutRow(sToken, oOptData, oRow);
                        }

                        if (PRI_oModeOptions.Contains(sToken))
                        {
                            SetMarketMode();
                        }
                        break;
                    case 104:
                        if (!PRI_oGdOptions.IsHandleCreated)
                        {
                            return;
                        }

                        // Code 104 prefers the record carried on the message and falls back to the
                        // market store only when the message has none.
                        oOptData = oMsg.oRec as MarketRecord;

                        if (oOptData == null)
                        {
                            if (!AppMain.PUB_oMarketStore.Contains(sToken, out oOptData))
                            {
                                return;
                            }
                        }

                        if (PRI_oCallOptionsR.TryGetValue(sToken, out oRow))
                        {
                            UpdateCallRow(sToken, oOptData, oRow);
                        }
                        else if (PRI_oPutOptionsR.TryGetValue(sToken, out oRow))
                        {
                            UpdatePutRow(sToken, oOptData, oRow);
                        }

                        if (PRI_oModeOptions.Contains(sToken))
                        {
                            SetMarketMode();
                        }
                        break;

                    case 129:
                        UpdateRoute(sToken);
                        break;

                    case 128:
                        UpdateExchange(sToken);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the put columns from index PRI_iPutStart up to PRI_iTotalCol - 1. Each column's
        /// Tag must hold a boxed int field position, which GetColumnData uses with the field name
        /// to produce the cell text.
        /// </summary>
        private void UpdatePutRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                // A null Tag on the cell at PRI_iPutStart - 1 triggers strike formatting first.
                // FormatStrikePrice stores the raw strike text in the Strike cell's Tag on its
                // first run.
                if (oRow.Cells[PRI_iPutStart - 1].Tag == null)
                {
                    FormatStrikePrice(oRow, sToken, oMktData);
                }

                int iPos;

                Cell oCell;
                string sValue;

                for (int i = PRI_iPutStart; i < PRI_iTotalCol; i++)
                {
                    oCell = oRow.Cells[i];

                    // Unboxing throws if a column in this range has a Tag that is not an int. That
                    // ends the loop, leaves the remaining cells unchanged, and logs the exception.
                    iPos = (int)oCell.ParentColumn.Tag;

                    sValue = GetColumnData(sToken, oMktData, oCell.FieldName, iPos);

                    oCell.Value = sValue;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Formats the Strike cell of a row. On the first call the raw cell text is cached in the
        /// cell's Tag, and every later call formats from that cached text, not from the already
        /// formatted value.
        /// </summary>
        private void FormatStrikePrice(CellRow oRow, string sToken, MarketRecord oOptData)
        {
            try
            {
                Cell oCell;
                string sPriceVal, sPrice;

                oCell = oRow.Cells["Strike"];

                if (oCell.Tag == null)
                {
                    sPrice = oCell.Value as string;
                    oCell.Tag = sPrice;
                }
                else
                {
                    sPrice = oCell.Tag as string;
                }

                // Makes sure the underlying's quote digits are cached before they are compared
                // below.
                SetUnderData();

                if (PRI_sUnderToken != null)
                {
                    string sStrikePrice = oOptData.Get(66);

                    sPriceVal = oOptData.Get(58);

                    // With an underlying token, formatting uses the underlying's tick rules and
                    // option fields 66 and 58. Field 58 is passed as null only when both digit
                    // counts are known and the underlying's is larger. Example: underlying 4 and
                    // option 2 passes null, while an unknown count on either side passes field 58.
                    if (PRI_iUnderQDigits.HasValue && oOptData.QDigits.HasValue && PRI_iUnderQDigits > oOptData.QDigits)
                    {
                        sPrice = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sPrice, sStrikePrice, null);
                    }
                    else
                    {
                        sPrice = CalTick.GetInTickFormatStrike(PRI_sUnderToken, sPrice, sStrikePrice, sPriceVal);
                    }

                }
                else
                {
                    // Without an underlying token, the option's own token is used for formatting.
                    sPrice = CalTick.GetInTickFormatOp(sToken, sPrice, null);
                }

                oCell.Value = sPrice;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Caches the underlying's QDigits in PRI_iUnderQDigits. It returns early when there is no
        /// underlying token, when a value is already cached, or when the underlying is not in the
        /// market store yet, so later calls retry until the record appears.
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

                if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out var oMarketData))
                {
                    return;
                }

                PRI_iUnderQDigits = oMarketData.QDigits;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the call columns from index 0 up to PRI_iCallEnd - 1, with the same strike check
        /// and per-column field lookup as UpdatePutRow.
        /// </summary>
        private void UpdateCallRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                if (oRow.Cells[PRI_iPutStart - 1].Tag == null)
                {
                    FormatStrikePrice(oRow, sToken, oMktData);
                }

                int iPos;

                Cell oCell;
                string sValue;

                for (int i = 0; i < PRI_iCallEnd; i++)
                {
                    oCell = oRow.Cells[i];

                    iPos = (int)oCell.ParentColumn.Tag;

                    sValue = GetColumnData(sToken, oMktData, oCell.FieldName, iPos);

                    oCell.Value = sValue;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns true only for the eight positions listed and false for every other value,
        /// including negatives.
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
                    case 88:
                        return true;
                }

                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Returns true only for the twelve positions listed and false for any other value.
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
                    case 50:
                    case 64:
                    case 100:
                    case 115:
                        return true;
                }

                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Resets all per-expiry state so the grid can be filled for a new selection.
        /// </summary>
        private void ClearOptGrid(bool bFromCache = false, bool bRemoveWatch = true)
        {
            try
            {
                // Every subscription in PRI_oSubs is unsubscribed by key and value before the list
                // is cleared below. Passing false drops the entries without unsubscribing them.
                if (bRemoveWatch)
                {
                    for (int i = 0; i < PRI_oSubs.Count; i++)
                    {
                        ChangeOptSubCount(PRI_oSubs.GetKey(i) as string, PRI_oSubs[PRI_oSubs.GetKey(i)] as string, WatchNature.UnSubscribe);
                    }
                }

                PRI_sExpiry = null;

                PRI_oTxtExpiry.Text = string.Empty;

                ClearUnderlyingRow();

                // Setting both indices to -1 makes PositionCenter do nothing until a row index is
                // recorded again.
                PRI_iNextIndex = -1;

                PRI_iLastIndex = -1;

                PRI_sLastPrice = null;

                PRI_oLastLoc = LastLoc.None;

                // The tag list entry for PRI_sSymbol and PRI_sExchange is removed only when
                // PRI_oRow has a Tag.
                if (PRI_oRow.Tag != null)
                {
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);
                }

                PRI_oSubs.Clear();

                PRI_dStrikes = null;

                PRI_oPutOptionsR.Clear();

                PRI_oCallOptionsR.Clear();

                PRI_oStrikes.Clear();

                PRI_oPutOptions.Clear();

                PRI_oCallOptions.Clear();

                // Emptying the mode list lets the next AddContractToOptionsGrid calls choose fresh
                // tokens. SetMarketMode then runs once with the list empty.
                PRI_oModeOptions.Clear();

                PRI_oGdOptions.DataRows.Clear();

                SetMarketMode();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Accepts a drag over a cell only when it carries DragDropData, and offers the Move
        /// effect. Any other payload gets None.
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

                DragDropData oDragDropData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                oArgs.Effect = DragDropEffects.Move;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Clears the press point so a later MouseMove with no press cannot start a drag.
        /// </summary>
        private void oOptCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Handles three cases. Right-click selects the cell and opens the context menu, a left
        /// double-click centers or opens the order book, and a single left click on a Bid or Ask
        /// cell places an order.
        /// </summary>
        private void oOptCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;

                CellRow oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oGdOptions.CurrentCell = oCell;

                    PRI_oGdOptions.CurrentRow = oRow;

                    // PRI_oGdSel tells GetTokens and the menu actions which grid the selection
                    // belongs to.
                    PRI_oGdSel = PRI_oGdOptions;

                    // The separator and volume-separator entries are hidden whenever the menu is
                    // opened from this grid.
                    PRI_oMnuSep51.Visible = false;
                    PRI_oMnuShowSepVol.Visible = false;

                    PRI_oMnuGrid.Show(PRI_oGdOptions, PRI_oGdOptions.PointToClient(MousePosition));

                    return;
                }

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    // A double-click on the Strike cell recenters the grid. A double-click on any
                    // other cell tries to open the order book for the selection.
                    if (oCell.FieldName == "Strike")
                    {
                        PositionCenter();
                    }
                    else
                    {
                        PRI_oGdSel = PRI_oGdOptions;

                        TryOB();
                    }
                    return;
                }

                if (oArgs.Button != MouseButtons.Left || oArgs.Clicks > 1)
                {
                    return;
                }

                // The row Tag is unboxed as a double strike. A row with another kind of Tag throws
                // here, and the exception is logged.
                double dPrice = (double)oRow.Tag;

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    // The press point is recorded so MouseMove can tell a drag from a click.
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }

                string sToken;

                // Clicking a bid cell passes bIsBid true and IsBuy false, and clicking an ask cell
                // passes the opposite, so the bid sells and the ask buys. Names with a trailing
                // space are the put side.
                switch (oCell.FieldName)
                {
                    case "Bid":
                        if (!PRI_oCallOptions.ContainsKey(dPrice))
                        {
                            break;
                        }

                        sToken = PRI_oCallOptions[dPrice] as string;

                        ShowPlaceOrder(sToken, true, false);
                        break;
                    case "Ask":
                        if (!PRI_oCallOptions.ContainsKey(dPrice))
                        {
                            break;
                        }

                        sToken = PRI_oCallOptions[dPrice] as string;

                        ShowPlaceOrder(sToken, false, true);
                        break;
                    case "Bid ":
                        if (!PRI_oPutOptions.ContainsKey(dPrice))
                        {
                            break;
                        }

                        sToken = PRI_oPutOptions[dPrice] as string;

                        ShowPlaceOrder(sToken, true, false);
                        break;
                    case "Ask ":
                        if (PRI_oPutOptions.ContainsKey(dPrice))
                        {
                            sToken = PRI_oPutOptions[dPrice] as string;

                            ShowPlaceOrder(sToken, false, true);
                        }
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Collects the tokens for the current cell of PRI_oGdSel. oList is never null, and the
        /// method returns true only when at least one token was added.
        /// </summary>
        private bool GetTokens(out ArrayList oList)
        {
            oList = new ArrayList();

            try
            {
                if (PRI_oGdSel == null)
                {
                    return false;
                }

                if (!(PRI_oGdSel.CurrentCell is Cell oCell))
                {
                    return false;
                }

                CellRow oRow = oCell.ParentRow;

                if (oRow.Tag == null)
                {
                    return false;
                }

                // A row whose Tag is a string is itself the token, and no strike lookup is done.
                if (oRow.Tag is string)
                {
                    oList.Add(oRow.Tag);

                    return true;
                }

                double dPrice = (double)oRow.Tag;

                // The column index is compared with the options grid's Strike column. A cell on
                // the Strike column meets both tests, so it yields the call and the put tokens.
                // Example: with Strike at index 10, index 10 gives both, index 3 only the call,
                // index 12 only the put.
                if (oCell.ParentColumn.Index <= PRI_oGdOptions.Columns["Strike"].Index && PRI_oCallOptions.ContainsKey(dPrice))
                {
                    oList.Add(PRI_oCallOptions[dPrice] as string);
                }

                if (oCell.ParentColumn.Index >= PRI_oGdOptions.Columns["Strike"].Index && PRI_oPutOptions.ContainsKey(dPrice))
                {
                    oList.Add(PRI_oPutOptions[dPrice] as string);
                }

                if (oList.Count == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Starts a drag of an option's symbol and token once the left button, pressed on a cell,
        /// has moved far enough.
        /// </summary>
        private void oOptCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (PRI_oMouseLocation == Point.Empty || oArgs.Button != MouseButtons.Left)
                {
                    return;
                }

                // Movement under 4 pixels on both axes is not a drag. Example: a press at (10,10)
                // and a move to (13,12) is ignored, but a move to (14,10) starts the drag.
                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4)
                {
                    return;
                }

                // The press point is cleared before dragging, so one press starts at most one
                // drag.
                PRI_oMouseLocation = Point.Empty;

                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;

                double dPrice = (double)oRow.Tag;

                string sToken = null;
                string sSymbol = null;
                DragDropData oDragDropData;

                // Call-side names take the call token and call Symbol. The same names with a
                // trailing space take the put token and put Symbol. Any other column, such as
                // Strike, never drags.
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
                        if (PRI_oCallOptions.ContainsKey(dPrice))
                        {
                            sToken = PRI_oCallOptions[dPrice] as string;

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
                        if (PRI_oPutOptions.ContainsKey(dPrice))
                        {
                            sToken = PRI_oPutOptions[dPrice] as string;

                            sSymbol = oRow.Cells["Symbol "].Value as string;
                        }
                        break;
                    default:
                        return;
                }

                if (sToken == null || sSymbol == null)
                {
                    return;
                }

                // The key is the symbol and exchange text joined with a dot. Example: symbol ABC
                // on exchange XYZ gives "ABC.XYZ". The form's window handle is passed as an int.
                oDragDropData = new DragDropData(sSymbol, PRI_oCbExchange.Text, sSymbol + "." + PRI_oCbExchange.Text, sToken, 0, Handle.ToInt32());

                PRI_oGdOptions.DoDragDrop(oDragDropData, DragDropEffects.Move);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Places or prepares an order for a token. bIsBid picks the price field and IsBuy picks
        /// the side. Without a selected account it only prompts and focuses the account combo.
        /// </summary>
        private void ShowPlaceOrder(string sToken, bool bIsBid, bool IsBuy)
        {
            try
            {
                string sOrderType = null;
                string sPrice = string.Empty;

                bool bInfoOnly = false;

                if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
                {
                    AppMain.pMessage("Select an Account");

                    PRI_oCbAccounts.Select();

                    PRI_oCbAccounts.Focus();

                    return;
                }

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out var oMktData))
                {
                    return;
                }

                // A checked Limit radio gives a limit order priced from field 4 for a bid click
                // and field 6 otherwise. A market order keeps an empty price.
                sOrderType = PRI_oRdLimit.Checked ? "L" : "M";

                if (sOrderType == "L")
                {
                    if (bIsBid)
                    {
                        sPrice = oMktData.Get(4);
                    }
                    else
                    {
                        sPrice = oMktData.Get(6);
                    }

                    // A limit order with no price while confirmation is off sets bInfoOnly. The
                    // dialog is then shown instead of sending the order directly.
                    if (!PRI_oChkOrderConfirm.Checked && MainFrame.IsEmpty(sPrice))
                    {
                        bInfoOnly = true;
                    }
                }

                // With confirmation on, or for a limit order with no price, a prefilled order
                // dialog opens at the mouse. Otherwise the order goes straight out after the
                // checks below.
                if (PRI_oChkOrderConfirm.Checked || (sOrderType == "L" & bInfoOnly))
                {
                    EZPlaceOrder oEZPlaceOrder = new EZPlaceOrder();

                    oEZPlaceOrder.Location = MousePosition;

                    oEZPlaceOrder.CloseAfter = true;

                    // -1 is passed for the max-show quantity when it is not enabled.
                    oEZPlaceOrder.Initialize(PRI_sAccKey,
                                             sOrderType,
                                             sToken,
                                             PRI_oNmQty.Value,
                                             PRI_oNmMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1,
                                             -1,
                                             false,
                                             sPrice,
                                             null,
                                             PRI_oCbDuration.Text,
                                             GetRoute(),
                                             IsBuy,
                                             false,
                                             false,
                                             null,
                                             null, null, null, null, null,
                                             GetVenueFromToken(sToken),
                                             GetWindowName(), TopMost);

                    oEZPlaceOrder.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, false);

                    oEZPlaceOrder.SetupForUnpatendedOB();

                    if (PRI_oChkUserTag.Checked)
                    {
                        oEZPlaceOrder.SetUserTag(PRI_oCbUserTag.Text);
                    }

                    oEZPlaceOrder.Show();
                }
                else
                {
                    // An empty duration stops the direct order. The message shown says the
                    // exchange is not available.
                    if (MainFrame.IsEmpty(PRI_oCbDuration.Text))
                    {
                        AppMain.pMessage("Exchange not available");

                        PRI_oCbDuration.Select();

                        PRI_oCbDuration.Focus();

                        return;
                    }

                    // A direct order needs an order size above zero.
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

                    // The price is converted with CalTick.GetInTickFormat. For a market order it
                    // stays empty.
                    AppMain.PUB_oConfirmOrder.initialize(sOrderType,
                                                         sToken,
                                                         PRI_oNmQty.Value,
                                                         PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1,
                                                         -1,
                                                         false,
                                                         CalTick.GetInTickFormat(sToken, sPrice),
                                                         PRI_sAccKey,
                                                         PRI_oCbDuration.Text,
                                                         IsBuy,
                                                         false,
                                                         GetVenueFromToken(sToken),
                                                         GetRoute(),
                                                         false,
                                                         null,
                                                         decimal.Zero,
                                                         GetWindowName());

                    if (PRI_oChkUserTag.Checked)
                    {
                        AppMain.PUB_oConfirmOrder.SetUserTag(PRI_oCbUserTag.Text);
                    }

                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Passes the committed combo to GetInformation. A sender that is not a ComboBox becomes
        /// null and matches neither branch.
        /// </summary>
        private void CbSelectionCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                GetInformation(oSender as ComboBox);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Moves the selection one level down. A new exchange clears products, expiries and the
        /// grid, sets durations and requests products. A new product clears expiries and the grid
        /// and requests expiries.
        /// </summary>
        private void GetInformation(ComboBox oCombo)
        {
            try
            {
                // Any outstanding board request is removed from the connection and from PRI_oRqs
                // first, even when the combo text turns out empty.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);

                    PRI_oRqs.Remove(PRI_oRequest);
                }

                if (oCombo == PRI_oCbExchange)
                {

                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {
                        PRI_oProducts.Clear();

                        PRI_oCbProduct.Clear();

                        UpdateLink(PRI_oCbProduct);

                        // The expiry tabs are hidden before their pages are cleared, so
                        // TbSelectedIndexChanged, which acts only while they are visible, does not
                        // start an options request during clearing.
                        PRI_oTbExpiry.Visible = false;

                        PRI_oTbExpiry.TabPages.Clear();

                        PRI_oExpiries.Clear();

                        ClearOptGrid(false, true);

                        AssignDuration(oCombo.Text);

                        if (PRI_oCbExchange.Text != null)
                        {
                            GetProducts(PRI_oCbExchange.Text);
                        }
                    }

                }
                else if (oCombo == PRI_oCbProduct)
                {
                    if (!MainFrame.IsEmpty(oCombo.Text))
                    {
                        PRI_oTbExpiry.Visible = false;

                        PRI_oTbExpiry.TabPages.Clear();

                        PRI_oExpiries.Clear();

                        ClearOptGrid(false, true);

                        ActiveControl = PRI_oCbProduct;

                        if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                        {
                            GetExpiries(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Loads the options for the selected expiry tab. The tab index is used as an index into
        /// PRI_oExpiries to get the expiry key.
        /// </summary>
        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // An index of -1 means there is no tab to load.
                if (PRI_oTbExpiry.SelectedIndex == -1)
                {
                    return;
                }

                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);

                    PRI_oRqs.Remove(PRI_oRequest);
                }

                // Nothing reloads while the tabs are hidden, which is their state while exchange
                // or product changes clear them.
                if (PRI_oTbExpiry.Visible)
                {
                    ClearOptGrid(false, true);

                    if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                    {
                        GetOptions(PRI_oCbExchange.Text, PRI_oCbProduct.SelectedKey, PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void OnStatusOnOff(bool bBRDOnOff, bool bRMSOnOff)
        {
        }
        #endregion
    }
}
