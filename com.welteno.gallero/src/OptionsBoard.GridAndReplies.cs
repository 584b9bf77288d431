/*
 * Builds and fills a grid that shows an option chain: call columns on the left, a Strike column in
 * the middle, and put columns on the right that repeat the call names with a trailing space.
 * Replies to broadcast requests arrive in notify. Key-list replies go to HandleDataKeys, which
 * fills the exchange and product combos and the expiry tabs. Per-contract replies go to
 * HandleData, which collects calls, puts and strikes into shared lists. GetOptionsForExpiry resets
 * the strike list before it requests a chain, and PopulateData builds the grid rows once notify
 * sees the chain request end. UnSubscribeOnClose drops every pending request and notify
 * registration.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class OptionsBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        /// <summary>
        /// Defines every grid column once, in display order: fifteen call-side columns, then
        /// Strike, then fourteen put-side columns. Cells are later found by these exact names, so a
        /// renamed or reordered column breaks UpdateSettings and PopulateData lookups.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                // The fixed header row is added before any column exists.
                PRI_oGdOptions.FixedHeaderRows.Add(new MgrRow());

                // Complete Columns I
                ColumnEx col = new ColumnEx("Symbol");
                col.VerticalAlignment = VerticalAlignment.Center;
                // Tag holds a number per column, and the put-side copy of each field reuses the
                // same Tag as its call-side twin.
                col.Tag = 1;
                // Hidden columns also get DefaultVisibility false, so they start hidden and stay
                // hidden when visibility is reset to defaults.
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 110;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Bid Qty");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 5;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Bid");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 4;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Mid");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                // Mid is the only column tagged -1.
                col.Tag = -1;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );
            

                col = new ColumnEx("Ask");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 6;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Ask Qty");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 7;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Last");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 8;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                

                col = new ColumnEx("Net Change");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 15;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Volume");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 14;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Close Trade Price");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 13;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Settlement Price");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 50;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Open Interest");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 63;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Percent Change");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 61;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 95;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Option Delta");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 92;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Implied Volatility");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 112;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );

                // Strike has no Tag, unlike the other columns, and is left aligned. It separates
                // the call block from the put block, and PopulateData writes the strike value into
                // it.
                col = new ColumnEx("Strike");
                col.HorizontalAlignment = HorizontalAlignment.Left;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                // Complete Columns II
                col = new ColumnEx("Symbol ");
                // The put side starts here. Each name ends in a space so it differs from its
                // call-side twin; UpdateSettings addresses put cells as "Bid " and "Ask " with
                // that space.
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 1;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 110;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Bid Qty ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 5;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Bid ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 4;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Mid ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = -1;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Ask ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 6;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Ask Qty ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 7;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Last ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 8;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Net Change ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 15;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Volume ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 14;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 60;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Close Trade Price ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 13;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Settlement Price ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 50;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Open Interest ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 63;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Percent Change ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 61;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 95;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Option Delta ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 92;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 80;
                PRI_oGdOptions.Columns.Add( col );

                col = new ColumnEx("Implied Volatility ");
                col.HorizontalAlignment = HorizontalAlignment.Center;
                col.VerticalAlignment = VerticalAlignment.Center;
                col.Tag = 112;
                col.Visible = false;
                col.DefaultVisibility = false;
                col.Width = 100;
                PRI_oGdOptions.Columns.Add( col );
            }
            catch (Exception oException)
            {
                // A throw part-way through is only logged, which leaves the grid with just the
                // columns added up to that point.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Tears down the form's live links before the base class runs its own close logic: grid
        /// rows, store notifications, broadcast requests, then event handlers.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // The column count is reset before the grid is cleared.
                PRI_iTotalCol = 0;
                ClearOptGrid(false,true); // to remove all notify instances from market store on exit

                // The form unregisters itself from the account, market and exchange stores. The
                // separate underlying notifier PRI_oUNotifier is also removed from the market
                // store.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList( this );
                AppMain.PUB_oMarketStore.RemoveFromNotifyList ( this );
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oUNotifier);
                AppMain.PUB_oExchangeStore.RemoveFromNotifyList( this );

                // Each broadcast request still tracked in PRI_oRqs is withdrawn from the
                // connection. The list is then cleared so no later code touches stale requests.
                for (int iLoop = 0; iLoop < PRI_oRqs.Count; iLoop++)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRqs[iLoop]);
                }
                PRI_oRqs.Clear();
                
                base.UnSubscribeOnClose();

                // Handlers are detached only after base.UnSubscribeOnClose returns.
                PRI_oGdU.SizeChanged -= PRI_oGdU_SizeChanged;
                PRI_oGdOptions.BackColorChanged -= oGrid_BackColorChanged;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Disposes the designer components when called with bDisposing true, then defers to the
        /// base class.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // If disposing the components throws, the error is logged and base.Dispose is
                // still reached.
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Refills the account combo while keeping the user's choice.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                // The current selection is read before PopulateAccounts refills the list, and put
                // back afterwards when there was one.
                string sAccount = PRI_oCbAccounts.SelectedItem as string;
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);

                if (sAccount != null)
                {
                    PRI_oCbAccounts.SelectedItem = sAccount;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Applies global display options to the form: last-price colours, Bid/Ask cell colours per
        /// strike row, the account list, and the market-mode status panel.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                PRI_oLastCol1 = AppMain.PUB_oGlobalOptions.LastPriceColor;
                // The second last-price colour is the same colour passed through ModifyBrightness
                // with factor 0.5.
                PRI_oLastCol2 = RGBHSL.ModifyBrightness(AppMain.PUB_oGlobalOptions.LastPriceColor, 0.5);

                CellRow oRow;
                double dStrike;
                // Walks every strike and reads its grid row from PRI_oStrikes. This expects each
                // entry to already hold the CellRow that PopulateData stored there.
                for(int iLoop = 0; iLoop < PRI_oStrikes.Count; iLoop++)
                {
                    dStrike = (double)PRI_oStrikes.GetKey(iLoop);
                    oRow = PRI_oStrikes[dStrike] as CellRow;

                    // A strike with no call contract gets InactiveAreaColor on the call-side Bid
                    // and Ask cells. Otherwise it gets the normal bid and ask colours.
                    if (!PRI_oCallOptions.ContainsKey(dStrike))
                    {
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                    else
                    {
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                    }

                    // The same rule applies to puts, using the space-suffixed put-side column
                    // names.
                    if (!PRI_oPutOptions.ContainsKey(dStrike))
                    {
                        oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                    else
                    {
                        oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                    }

                }

                // The account combo is refilled only when Preferences reports that accounts
                // changed.
                if (Preferences.AccountChanged)
                {
                    PopulateAccount();
                }

                PRI_oTsMode.Visible = AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions;
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
                {
                    PRI_oSbpMode.Width = 0;
                    // The panel right after the mode panel is sized with it: 0 when hidden, 4 when
                    // shown.
                    this.PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 0;
                    PRI_iLEDWidth = PRI_iLEDWidthOrg;
                }
                else
                {
                    PRI_oSbpMode.Width = 100;
                    this.PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 4;
                    // The LED width grows by the mode panel's width when the panel is shown. For
                    // example, an original width w becomes w + 100, and it returns to w when the
                    // panel is hidden.
                    PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
                }

                // The PRI_oRow colours are refreshed before the base class applies its own
                // settings.
                EquityOptions.UpdateColors(PRI_oRow);

                base.UpdateSettings();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When inactive accounts arrive, the account combo is rebuilt, keeping the selection,
        /// before the base handler runs.
        /// </summary>
        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                PopulateAccount();

                base.OnInactiveAccountsFetched();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Pins a column to its own position: any change of VisibleIndex is undone by setting it
        /// back to the column's Index. A sender that is not a Column makes the cast null, and the
        /// resulting exception is logged.
        /// </summary>
        private void oCol_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oColumn = oSender as Column;
                oColumn.VisibleIndex = oColumn.Index;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Callback for every broadcast request this form issued. doInitialCheck classifies the
        /// reply, and then the request name decides where the data goes.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sLog;
                int iRetValue;
                // The request name is the first data string of the request's own message. It is
                // compared with the two request constants below.
                string sRequest = oOMReq.OMgetRqNM().OMgetDataString(0, 0);

                // doInitialCheck returns a status code and fills sLog with a message for the error
                // path.
                iRetValue = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sLog);

                // Status 0: the request is withdrawn and untracked. An error box is shown unless
                // the connection has DenyData set.
                if (iRetValue == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);

                    if (!AppMain.PUB_oOmneConn.DenyData)
                    {
                        AppMain.pMessage(sLog, MessageBoxIcon.Error);
                    }
                    return;
                }
                else if (iRetValue == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);
                    if (sRequest == CLNT_MRV_OPT_EXP_DATE_SHOW_TREE_KOI)
                    {
                        PopulateData();
                    }
                    return;
                }

                // Any other status carries data. Chain replies are handled only if they have field
                // 10100; expiry-date replies always go to HandleDataKeys, which sorts out which
                // list they carry.
                if (sRequest == CLNT_MRV_OPT_EXP_DATE_SHOW_TREE_KOI)
                {
                    if (oMnm.OMgetFieldCount(10100) > 0)
                    {
                        HandleData(oMnm);
                    }
                }
                else if (sRequest == CLNT_MRV_OPT_EXP_DATE)
                {
                    HandleDataKeys(oMnm);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Stores one contract from a chain reply under its strike in the call or put list, and
        /// records the strike. No grid rows are created here; that waits for PopulateData.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                // Broadcast callbacks may arrive off the UI thread, so the call is re-run on the
                // form's thread. Any exception from Invoke is swallowed.
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new OmnmWrap(HandleData), new object[] { oMnm });
                    }
                    catch {}
                    return;
                }

                // Replies whose expiry in field 67 differs from the current PRI_sExpiry are
                // ignored, which discards late data from a previously selected expiry.
                if (oMnm.OMgetDataString(67, 0) != PRI_sExpiry)
                {
                    return;
                }

                string sStrike = oMnm.OMgetDataString(66, 0);
                string sCallPut = oMnm.OMgetDataString(109, 0);
                double dStrike = Convert.ToDouble(sStrike);
                // Each contract is kept as a pair: field 10100 at index 0 and field 10101 at index
                // 1.
                string[] sValue = new string[2];
                sValue[0] = oMnm.OMgetDataString(10100, 0);
                sValue[1] = oMnm.OMgetDataString(10101, 0);

                // The first reply carrying field 1026 while no underlying token is set passes that
                // value and sValue[1] to ProcessToken. Later replies skip this step because the
                // token is then set.
                if (PRI_sUnderToken == null
                    && oMnm.OMgetFieldCount(1026) > 0)
                {
                    ProcessToken(oMnm.OMgetDataString(1026, 0), sValue[1]);
                }

                // Only the first contract per strike and side is kept, and repeats for the same
                // strike are ignored.
                if (sCallPut == PUT)
                {
                    if (!PRI_oPutOptions.ContainsKey(dStrike))
                    {
                        PRI_oPutOptions.Add(dStrike, sValue);
                    }
                }
                else if (sCallPut == CALL)
                {
                    if (!PRI_oCallOptions.ContainsKey(dStrike))
                    {
                        PRI_oCallOptions.Add(dStrike, sValue);
                    }
                }
                else
                {
                    // NOTE: This is for binary options.
                    // Stored as in Call direction (Up arrow)
                    if (!PRI_oCallOptions.ContainsKey(dStrike))
                    {
                        PRI_oCallOptions.Add(dStrike, sValue);
                    }
                }

                // The strike is added with a null value as a placeholder. PopulateData replaces it
                // with the grid row for that strike.
                if (!PRI_oStrikes.ContainsKey(dStrike))
                {
                    PRI_oStrikes.Add(dStrike, null);
                } 
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Handles one reply type that can carry three different key lists. The first field present
        /// decides the list: 67 means expiries, else 749 means products, else 10101 means
        /// exchanges.
        /// </summary>
        private void HandleDataKeys(OMNM oMnm)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new OmnmWrap(HandleDataKeys), new object[] { oMnm }); 
                    }
                    catch {}
                    return;
                }

                // Nothing is done until the grid has a window handle.
                if (!PRI_oGdOptions.IsHandleCreated)
                {
                    return;
                }

                int iExpiryCnt;
                if ((iExpiryCnt = oMnm.OMgetFieldCount(67)) > 0)
                {
                    // An expiry list is used only when its exchange and product match the current
                    // combo selections, so replies for an earlier selection are dropped.
                    if (oMnm.OMgetDataString(10101, 0) != PRI_oCbExchange.Text || oMnm.OMgetDataString(749, 0) != PRI_oCbProduct.SelectedKey)
                    {
                        return;
                    }

                    string sKey, sValue;
                    // New expiries are keyed by the raw date text and mapped to a display label
                    // made by PRI_oDateFormater. Keys already present are skipped.
                    for (int i = 0; i < iExpiryCnt; i++)
                    {
                        sKey = oMnm.OMgetDataString(67, i);
                        if (PRI_oExpiries.ContainsKey(sKey))
                            continue;
                        sValue = PRI_oDateFormater.GetFormatted(sKey, "dd-MMM-yy", "MMM-yy");
                        PRI_oExpiries.Add(sKey, sValue);
                    }

                    // Bound Problem - may receive this multiple times. 
                    if (PRI_oTbExpiry.TabPages.Count > 0)
                    {
                        PRI_oTbExpiry.TabPages.Clear();
                    }

                    // Tabs are rebuilt in the collection's index order, so a tab index equals an
                    // expiry index. GetOptionsForExpiry depends on this when it reads
                    // GetKey(SelectedIndex).
                    for (int i = 0; i < PRI_oExpiries.Count; i++)
                    {
                        PRI_oTbExpiry.TabPages.Add(new TabPage(PRI_oExpiries.GetByIndex(i) as string));
                    }
                    // No tab is selected after a rebuild, so no chain is requested until an expiry
                    // is restored or picked.
                    PRI_oTbExpiry.SelectedIndex = -1;
                    PRI_oTbExpiry.Visible = true;

                    // A saved expiry is restored only if it appears in the list, and it is cleared
                    // after one use so later replies do not reselect it.
                    if (!MainFrame.IsEmpty(PRI_sSvExpiry)
                        && PRI_oExpiries.ContainsKey(PRI_sSvExpiry))
                    {
                        PRI_oTbExpiry.SelectedIndex = PRI_oExpiries.IndexOfKey(PRI_sSvExpiry);
                        PRI_sSvExpiry = null;
                    }
                } 
                else if ((iExpiryCnt = oMnm.OMgetFieldCount(749)) > 0)
                {
                    if (oMnm.OMgetDataString(10101, 0) != PRI_oCbExchange.Text)
                    {
                        return;
                    }

                    // Sorting is switched off while products are added and back on afterwards.
                    PRI_oCbProduct.Sorted = false;
                    String sValue, sToken;
                    ProductRecord poRd;
                    for (int i = 0; i < iExpiryCnt; i++)
                    {
                        sValue = oMnm.OMgetDataString(749, i);
                        sToken = AppMain.generateToken(PRI_oCbExchange.Text, sValue);
                        // A product known to the product store is shown as its code plus " - "
                        // plus field 2 of its record. Otherwise the bare code is shown.
                        if (AppMain.PUB_oProductStore.Contains(sToken, out poRd))
                        {
                            PRI_oCbProduct.Add(sValue, sValue + " - " + poRd.Get(2));
                        }
                        else
                        {
                            PRI_oCbProduct.Add(sValue, sValue);
                        }
                    }
                    PRI_oCbProduct.Sorted = true;
                    // A saved product is selected once and cleared, and GetInformation then
                    // continues from the product to the next step.
                    if (!MainFrame.IsEmpty(PRI_sSvProduct))
                    {
                        PRI_oCbProduct.SelectItem(PRI_sSvProduct);
                        PRI_sSvProduct = null;
                        GetInformation(this.PRI_oCbProduct);
                    }

                }
                else if ((iExpiryCnt = oMnm.OMgetFieldCount(10101)) > 0)
                {
                    PRI_oCbExchange.Sorted = false;
                    String sValue;
                    for (int i = 0; i < iExpiryCnt; i++)
                    {
                        sValue = oMnm.OMgetDataString(10101, i);
                        // An exchange is added only if EntitlementInfo accepts it and the combo
                        // does not already contain that exact text.
                        if (EntitlementInfo.ValidateExchange(sValue)
                            && PRI_oCbExchange.FindStringExact(sValue) == -1)
                        {
                            PRI_oCbExchange.Items.Add(sValue);
                        }                        
                    }
                    PRI_oCbExchange.Sorted = true;

                    // A saved exchange is restored once, cleared, and followed by GetInformation
                    // for the exchange combo.
                    if (!MainFrame.IsEmpty(PRI_sSvExchange))
                    {
                        PRI_oCbExchange.SelectedItem = PRI_sSvExchange;
                        PRI_sSvExchange = null;
                        this.GetInformation(this.PRI_oCbExchange);
                    }

                    // With exactly one exchange and nothing chosen, that exchange is selected
                    // automatically and its information is requested. For example, Items.Count 1
                    // with empty Text leads to SelectedIndex 0.
                    if (PRI_oCbExchange.Items.Count == 1 && PRI_oCbExchange.Text.Length == 0)
                    {
                        PRI_oCbExchange.SelectedIndex = 0;
                        GetInformation(this.PRI_oCbExchange);
                    }

                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Starts loading the chain for the selected expiry tab: it cancels any earlier chain
        /// request, clears the grid, resets the strike list and issues a new request.
        /// </summary>
        private void GetOptionsForExpiry()
        {
            try
            {
                // SelectedIndex -1 means no expiry, which is the state left after HandleDataKeys
                // rebuilds the tabs.
                if (PRI_oTbExpiry.SelectedIndex == -1)
                {
                    return;
                }

                // The previous chain request is withdrawn and untracked so its replies stop
                // arriving.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRqs.Remove(PRI_oRequest);
                    PRI_oRequest = null;
                }

                if (PRI_oTbExpiry.Visible)
                {
                    ClearOptGrid(false, true);
                    // The strike list order chosen here, descending through DescComparer or
                    // default ascending, becomes the row order when PopulateData walks it. Both
                    // lists start with capacity 500.
                    if (PRI_bDescending)
                    {
                        PRI_oStrikes = new SortedList(new DescComparer(), 500);//Descending Order Price
                    }
                    else
                    {
                        PRI_oStrikes = new SortedList(500); // Ascending Order Price
                    }

                    // The request uses the exchange text, the product key, and the expiry key at
                    // the selected tab index.
                    if (PRI_oCbExchange.Text != null && PRI_oCbProduct.SelectedKey != null)
                    {
                        GetOptions(
                            PRI_oCbExchange.Text, 
                            PRI_oCbProduct.SelectedKey, 
                            PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Turns the strikes collected by HandleData into grid rows, one per strike, in
        /// PRI_oStrikes order. It runs on the UI thread and only once the grid has a handle.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new MethodInvoker(PopulateData));
                    }
                    catch { }
                    return;
                }

                if (!PRI_oGdOptions.IsHandleCreated)
                {
                    return;
                }

                // PRI_dStrikes is rebuilt to the strike count and filled in row order, so index i
                // matches the i-th row.
                PRI_dStrikes = new double[PRI_oStrikes.Count];
                DataRow oRow;
                double dStrike;
                for (int iLoop = 0; iLoop < PRI_oStrikes.Count; iLoop++)
                {
                    oRow = PRI_oGdOptions.DataRows.AddNew() as DataRow;
                    dStrike = (double)PRI_oStrikes.GetKey(iLoop);
                    // Each row's Tag holds its strike value.
                    oRow.Tag = dStrike;

                    // Register OnBorderPaint event on the strike cell
                    foreach (Cell oCell in oRow.Cells)
                    {
                        if (oCell.FieldName == "Strike")
                            (oCell as CustomDataCell).OnBorderPaint += new CustomDataCell.BorderPaintEventHandler(oStrikPrice_OnBorderPaint);
                    }

                    PRI_dStrikes[iLoop] = dStrike;
                    // The null placeholder from HandleData is replaced by the row, which lets
                    // UpdateSettings find each strike's row.
                    PRI_oStrikes[dStrike] = oRow;
                    oRow.Cells["Strike"].Value = dStrike.ToString();

                    // AddContractToOptionsGrid then fills the contract data for this strike into
                    // the row.
                    AddContractToOptionsGrid(dStrike, oRow);
                }
                
                // An empty put list switches the grid to binary-option mode, since HandleData
                // files contracts that are neither call nor put under the call side.
                ForBinaryOptions(PRI_oPutOptions.Count == 0);
                UpdateTradeLoc();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
