/*
 * Drives a fill-history form: it refreshes localized text and settings, recomputes per-row alert
 * state from the account store, saves its state, fills the IB selector, and defines the columns of
 * the fill grid, the IB grid and a one-column trade grid. The chosen text of PRI_oCbAlertBy picks
 * the per-row processing in UpdateSettings2 and the enum that GetAlgorithm returns.
 * UpdateSettings2 writes PRI_oRiskAlgorithm, and GetExtendedData saves it. PRI_sIBKey and
 * PRI_sIBID are shared by doPopulateIBs, SelectIB, UpdateIBLimits_old and GetExtendedData. Most
 * methods catch their own exceptions and log them through AppMain.PUB_oCommonFuns.addToLog rather
 * than rethrow.
 */
namespace com.welteno.gallero
{
    public partial class FillHistory : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Localizes the account-properties menu, the IB menu and the IB exposure label, then lets
        /// the base class localize the rest of the form.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(this.PRI_oMnuAccProps);
                Phoenix.LocalizeControl(this.PRI_oMnuIB);
                Phoenix.LocalizeControl2(this.PRI_oLblIBExposure, true, false);
                // The base call sits inside the same try, so if any localization call above
                // throws, the base localization for this pass is skipped and only the log entry
                // remains.
                base.OnSelectLanguage();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// The flags are checked in order of precedence. An account change rebuilds everything
        /// through doPopulate. An alert-by change only reruns doPopulateAlerts. The base handler
        /// runs only when neither flag is set, so neither of the first two paths reaches it.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                if (Preferences.AccountChanged)
                    this.doPopulate();
                else if (Preferences.AlertByChanged)
                    this.doPopulateAlerts();
                else
                    base.UpdateSettings();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// The grid is rebuilt from the account store before the base notification runs, so the
        /// base handler sees the repopulated rows.
        /// </summary>
        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                this.doPopulate();
                base.OnInactiveAccountsFetched();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public void doPopulateAlerts()
        {
        }

        public void doPopulateAlerts(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc = null)
        {
        }
        
        /// <summary>
        /// Hands this row, the red text box, the account key and the global alert colour to
        /// UpdateCell. Any exception from that call is logged and not rethrown.
        /// </summary>
        private void MarkRedAlert(Xceed.Grid.CellRow oRow, string sAccKey)
        {
            try
            {
                this.UpdateCell(oRow, this.PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Classifies one alert. Only Red returns true. Yellow and Gray set their ref flag and
        /// return false. Any other type changes nothing and returns false. The flags are only ever
        /// set and never cleared, so a caller can start both at false and feed in many alerts. For
        /// example, Yellow, then Gray, then Red leaves bYellow and bGray true, and the third call
        /// returns true.
        /// </summary>
        public static bool ProcessAlert(RMSAlertType oType, ref bool bYellow, ref bool bGray)
        {
            try
            {
                switch (oType)
                {
                    case RMSAlertType.Red:
                        return true;
                    case RMSAlertType.Yellow:
                        {
                            bYellow = true;
                            break;
                        }
                    case RMSAlertType.Gray:
                        {
                            bGray = true;
                            break;
                        }
                }
                // Reached by Yellow, Gray and every type the switch does not name.
                return false;
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Recomputes alert state for every data row under the algorithm named by the alert-by
        /// combo text. The text boxes are reset first. Each row's Tag holds the account key used to
        /// fetch the AccountRecord, whose fields are then passed to the matching Process method. If
        /// the text matches no case, only the reset happens.
        /// </summary>
        public void UpdateSettings2()
        {
            try
            {
                this.ResetAllTextBoxes();
                // With no DataRows collection, the method stops after the reset and leaves
                // PRI_oRiskAlgorithm unchanged.
                if (this.PRI_oGrid.DataRows == null)
                    return;
                switch (this.PRI_oCbAlertBy.Text)
                {
                    // Both labels share the max-loss path: each row gets the account's PnL and
                    // MaxLoss fields.
                    case "%Max Allowable Loss":
                    case "Net Open Value":
                        {
                            for (int x = 0; x < this.PRI_oGrid.DataRows.Count; x++)
                            {
                                Xceed.Grid.CellRow oRow = (Xceed.Grid.CellRow)this.PRI_oGrid.DataRows[x];
                                AccountRecord oAcc;
                                string sAccKey = oRow.Tag as string;
                                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                                this.ProcessPcLoss(oRow, sAccKey, oAcc, oAcc.Get((int)AccountField.PnL), oAcc.Get((int)AccountField.MaxLoss));
                                // The algorithm is assigned inside the loop. An empty grid
                                // therefore leaves PRI_oRiskAlgorithm at its previous value, which
                                // GetExtendedData then saves.
                                this.PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
                            }
                            break;
                        }

                    case "Account Balance":
                        {
                            for (int x = 0; x < this.PRI_oGrid.DataRows.Count; x++)
                            {
                                Xceed.Grid.CellRow oRow = (Xceed.Grid.CellRow)this.PRI_oGrid.DataRows[x];
                                AccountRecord oAcc;
                                string sAccKey = oRow.Tag as string;
                                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                                this.ProcessAccBal(oRow, sAccKey, oAcc, oAcc.Get((int)AccountField.AccountBalance));
                                this.PRI_oRiskAlgorithm = RiskAlgorithmNew.AccountBalance;
                            }
                            break;
                        }

                    // All three margin labels take the same path and read only the AvailableMargin
                    // field, whichever side was chosen.
                    case "Buy Margin":
                    case "Sell Margin":
                    case "Available Margin":
                        {
                            for (int x = 0; x < this.PRI_oGrid.DataRows.Count; x++)
                            {
                                Xceed.Grid.CellRow oRow = (Xceed.Grid.CellRow)this.PRI_oGrid.DataRows[x];
                                AccountRecord oAcc;
                                string sAccKey = oRow.Tag as string;
                                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                                this.ProcessAM(oRow, sAccKey, oAcc, oAcc.Get((int)AccountField.AvailableMargin));
                                this.PRI_oRiskAlgorithm = RiskAlgorithmNew.AvailableMargin;
                            }
                            break;
                        }

                    // ProcessQL receives the whole record and no single field value, unlike the
                    // other three paths.
                    case "Quantity Limits":
                        {
                            for (int x = 0; x < this.PRI_oGrid.DataRows.Count; x++)
                            {
                                Xceed.Grid.CellRow oRow = (Xceed.Grid.CellRow)this.PRI_oGrid.DataRows[x];
                                AccountRecord oAcc;
                                string sAccKey = oRow.Tag as string;
                                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                                this.ProcessQL(oRow, sAccKey, oAcc);
                                this.PRI_oRiskAlgorithm = RiskAlgorithmNew.QuantityLimits;
                            }
                            break;
                        }
                }
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Maps the alert-by text to the RiskAlgorithm enum. This differs from the RiskAlgorithmNew
        /// mapping in UpdateSettings2: the margin labels give PatternDayTrader, and Quantity Limits
        /// gives AllowAll. Unknown or empty text returns null. Any exception also returns null, and
        /// nothing is logged.
        /// </summary>
        private RiskAlgorithm? GetAlgorithm()
        {
            try
            {
                switch (this.PRI_oCbAlertBy.Text)
                {
                    case "%Max Allowable Loss":
                        return RiskAlgorithm.MaxLoss;

                    case "Account Balance":
                        return RiskAlgorithm.AccountBalance;

                    case "Net Open Value":
                        return RiskAlgorithm.MaxLoss;

                    case "Buy Margin":
                    case "Sell Margin":
                    case "Available Margin":
                        return RiskAlgorithm.PatternDayTrader;

                    case "Quantity Limits":
                        return RiskAlgorithm.AllowAll;

                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Snapshots the form's state into an SvIBDashData indexed by SvIBDashDataPos: the static
        /// instance count, both grids as converted by MainFrame.GetSvGridData, the IB and account
        /// selection, the filters, the risk algorithm as an int, the two flags and the checked
        /// state of six menu items. On any exception the error is logged and null is returned, so
        /// callers must accept a null result.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvIBDashData oData = new SvIBDashData();
                oData[SvIBDashDataPos.InstanceCount] = IBDash.PUB_iInstanceCount;
                oData[SvIBDashDataPos.Grid] = MainFrame.GetSvGridData(this.PRI_oGrid);
                oData[SvIBDashDataPos.IBGrid] = MainFrame.GetSvGridData(this.PRI_oGdIB);
                oData[SvIBDashDataPos.IB] = this.PRI_sIBID;
                oData[SvIBDashDataPos.Account] = this.PRI_oCbAccounts.SelectedItem;
                oData[SvIBDashDataPos.Filter] = this.PRI_oFilter;
                oData[SvIBDashDataPos.FilterKw] = this.PRI_oFilterKw;
                oData[SvIBDashDataPos.RiskAlgorithm] = (int)this.PRI_oRiskAlgorithm;
                oData[SvIBDashDataPos.IBExposureVisible] = this.PRI_bIBExposure;
                oData[SvIBDashDataPos.RMSActiveEnabled] = this.PRI_bRMSActive;
                oData[SvIBDashDataPos.ALChecked] = this.PRI_oMnuAL.Checked;
                oData[SvIBDashDataPos.ABChecked] = this.PRI_oMnuAB.Checked;
                oData[SvIBDashDataPos.AMChecked] = this.PRI_oMnuAM.Checked;
                oData[SvIBDashDataPos.QLChecked] = this.PRI_oMnuQL.Checked;
                oData[SvIBDashDataPos.OPLChecked] = this.PRI_oMnuOPL.Checked;
                oData[SvIBDashDataPos.PLChecked] = this.PRI_oMnuPL.Checked;
                return oData;
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the IB combo from every key in the IB store. Each entry also goes into
        /// PRI_oComboIB as a key/value pair, so a display string can be traced back to its store
        /// key. After the refill, the previously chosen IB is reselected when a key is set.
        /// </summary>
        private void doPopulateIBs()
        {
            try
            {
                // Nothing is cleared or added until the grid's window handle exists, so calling
                // this earlier leaves the combo as it was.
                if (!this.PRI_oGrid.IsHandleCreated) return;
                this.PRI_oCbIB.Items.Clear();
                string[] keys = AppMain.PUB_oIBStore.GetKeys();
                for (int z = 0; z < keys.Length; z++)
                {
                    IBRecord oIb;
                    AppMain.PUB_oIBStore.Contains(keys[z], out oIb);
                    string sIB = oIb.Get((int)IBDataPos.IBID);
                    SingleRecord oRec = new SingleRecord();

                    // For ID "IB7" with name "North", the entry reads "IB7 (North)". With an empty
                    // or null name, it is just "IB7".
                    if (string.IsNullOrEmpty(oIb.Get((int)IBDataPos.IBNAME)))
                        oRec.Value = sIB;
                    else
                        oRec.Value = sIB + " (" + oIb.Get((int)IBDataPos.IBNAME) + ")";

                    oRec.Key = keys[z];
                    this.PRI_oComboIB.Add(oRec);
                    this.PRI_oCbIB.Items.Add(oRec.Value);
                }
                // SelectIB matches on the exact display string, so it must run after the items are
                // added.
                if (this.PRI_sIBKey != null)
                    this.SelectIB();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Adds one IB by store key unless an identical display string is already listed. Unlike
        /// doPopulateIBs, the name part is always appended, so an empty name yields "IB7 ()".
        /// </summary>
        private void AddIB(string sKey)
        {
            try
            {
                if (!this.PRI_oGrid.IsHandleCreated)
                    return;
                IBRecord oIb;
                AppMain.PUB_oIBStore.Contains(sKey, out oIb);
                string sIB = oIb.Get((int)IBDataPos.IBID);
                SingleRecord oRec = new SingleRecord();
                oRec.Value = sIB + " (" + oIb.Get((int)IBDataPos.IBNAME) + ")";
                oRec.Key = sKey;
                // FindStringExact returns -1 when no item matches exactly. Only then are both the
                // pair list and the combo extended, which keeps repeated calls from adding
                // duplicates.
                if (this.PRI_oCbIB.FindStringExact(oRec.Value) == -1)
                {
                    this.PRI_oComboIB.Add(oRec);
                    this.PRI_oCbIB.Items.Add(oRec.Value);
                }
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shows the IB text on the cover label, raises that label above its siblings, and places
        /// the account filter label 8 pixels to its right with its bottom one pixel above the
        /// cover's bottom. For a cover with Right 200 and Bottom 40 and a filter label 15 high, the
        /// filter label goes to Left 208, Top 24.
        /// </summary>
        private void SetIBNameCoverText(string sDisplay)
        {
            try
            {
                PRI_oLblIBNameCover.Text = sDisplay;
                this.PRI_oLblIBNameCover.BringToFront();
                this.PRI_oLblFilterAcc.Left = PRI_oLblIBNameCover.Right + 8;
                this.PRI_oLblFilterAcc.Top = PRI_oLblIBNameCover.Bottom - PRI_oLblFilterAcc.Height - 1;
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Tries to reselect the stored IB by rebuilding its display string from PRI_sIBID and the
        /// store's name. On an exact match, it selects the item, refreshes the title and cover
        /// text, and returns. Otherwise the IB id and key are cleared, the title is dropped unless
        /// PRI_bTitleUserDefined is set, and the title is refreshed.
        /// </summary>
        private void SelectIB()
        {
            try
            {
                IBRecord oIb;
                if (AppMain.PUB_oIBStore.Contains(this.PRI_sIBKey, out oIb))
                {
                    string sItem = this.PRI_sIBID + " (" + oIb.Get((int)IBDataPos.IBNAME) + ")";
                    if (this.PRI_oCbIB.FindStringExact(sItem) != -1)
                    {
                        PRI_oCbIB.SelectedItem = sItem;
                        this.SetWindowText();
                        this.SetIBNameCoverText(this.PRI_sIBID);
                        return;
                    }
                }
                // This reset runs both when the key is absent from the store and when the rebuilt
                // string is not in the combo.
                this.PRI_sIBID = null;
                this.PRI_sIBKey = null;
                if (!this.PRI_bTitleUserDefined)
                    this.PRI_sTitle = null;
                this.SetWindowText();
                // With exactly one IB available, it is picked automatically, and the commit
                // handler runs as though the user had chosen it.
                if (this.PRI_oCbIB.Items.Count == 1)
                {
                    this.PRI_oCbIB.SelectedIndex = 0;
                    this.OnIBSelectionComitted();
                }
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Copies the selected IB's limits, exposures and working quantities from the IB store into
        /// the labels. The limits flag goes through GetDisplayLimitsFlag rather than being shown
        /// raw. It returns without change for a trader login, for no selected IB key, or for a key
        /// missing from the store.
        /// </summary>
        private void UpdateIBLimits_old()
        {
            try
            {
                // The login's user type is kept as a string, so it is compared with the decimal
                // text of the enum's integer value.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)UserType.Trader).ToString())
                    return;
                if (this.PRI_sIBKey == null)
                    return;
                IBRecord oIb;
                if (!AppMain.PUB_oIBStore.Contains(this.PRI_sIBKey, out oIb))
                    return;
                this.PRI_oLblBuyLimit.Text = oIb.Get((int)IBDataPos.BUY_LIMIT);
                this.PRI_oLblSellLimit.Text = oIb.Get((int)IBDataPos.SELL_LIMIT);
                this.PRI_oLblLimitStatus.Text = this.GetDisplayLimitsFlag(oIb.Get((int)IBDataPos.IB_LIMITS_FLAG));
                this.PRI_oLblBuyExp.Text = oIb.Get((int)IBDataPos.TOTAL_BUY_EXPOSURE);
                this.PRI_oLblSellExp.Text = oIb.Get((int)IBDataPos.TOTAL_SELL_EXPOSURE);
                this.PRI_oLblWBuyQty.Text = oIb.Get((int)IBDataPos.ORDER_BUY_QTY);
                this.PRI_oLblWSellQty.Text = oIb.Get((int)IBDataPos.ORDER_SELL_QTY);
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Suffixes the title with " - " and the IB text only when the title is null or equals the
        /// bare cover name. A title that already has a suffix, or differs from the cover name, is
        /// kept. For cover "Fills" and IB "IB7", the title becomes "Fills - IB7". The base class
        /// then applies PRI_sTitle.
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                string sIB = "";
                if (!MainFrame.IsEmpty(sIB))
                {
                    if (this.PRI_sTitle == null)
                        this.PRI_sTitle = this.GetWindowNameCover() + " - " + sIB;
                    else if (this.PRI_sTitle == this.GetWindowNameCover())
                        this.PRI_sTitle = this.PRI_sTitle + " - " + sIB;
                }
                base.SetWindowText();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Defines the fill grid after first building the IB grid. Columns are added in display
        /// order. Each column's Tag is the FillDataPositions index cast to int. Numeric columns get
        /// decimal comparers, Fill Time gets a date comparer, and Expiry and Trade Date use
        /// CompareDecimalPNLNew.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                // InitGridIB catches and logs its own exceptions, so a failure there does not stop
                // the fill grid from being built.
                this.InitGridIB();
                ColumnEx oCol;
                // Header row height is 32 here and 30 for the IB and trade grids.
                Xceed.Grid.ColumnManagerRow mgr = new MgrRow();
                this.PRI_oGrid.FixedHeaderRows.Add(mgr);
                mgr.Height = 32;

                // Account sorts ascending and Order Number descending. Both directions are set
                // when the columns are created.
                oCol = new ColumnEx("Account");
                oCol.Tag = (int)FillDataPositions.ACCOUNT_ID;
                oCol.Width = 120;
                oCol.SortDirection = Xceed.Grid.SortDirection.Ascending;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("IB Id");
                oCol.Width = 100;
                oCol.Tag = (int)FillDataPositions.IB_ID;
                // Hidden columns set both Visible and DefaultVisibility to false, so they start
                // hidden and also count as hidden by default.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Id");
                oCol.Width = 87;
                oCol.Tag = (int)FillDataPositions.FILL_ID;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                // The Order Number column is bound to BASKET_ID and compared as a decimal, so
                // "100" sorts after "99" rather than between "10" and "11".
                oCol = new ColumnEx("Order Number");
                oCol.Width = 100;
                oCol.Tag = (int)FillDataPositions.BASKET_ID;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.SortDirection = Xceed.Grid.SortDirection.Descending;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Order Id");
                oCol.Width = 80;
                oCol.Tag = (int)FillDataPositions.EXCHANGE_ORDER_ID;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Buy/Sell");
                oCol.Width = 33;
                oCol.Tag = (int)FillDataPositions.TRANSACTION_TYPE;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Symbol");
                oCol.Width = 110;
                oCol.Tag = (int)FillDataPositions.SYMBOL;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Expiry");
                oCol.Width = 64;
                oCol.Tag = (int)FillDataPositions.EXPIRATION_DATE;
                oCol.DataComparer = new CompareDecimalPNLNew();
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange");
                oCol.Width = 56;
                oCol.Tag = (int)FillDataPositions.EXCHANGE;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Product");
                oCol.Width = 56;
                oCol.Tag = (int)FillDataPositions.PRODUCT_CODE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Size");
                oCol.Width = 48;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = (int)FillDataPositions.FILL_SIZE;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Price");
                oCol.Width = 66;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = (int)FillDataPositions.FILL_PRICE;
                oCol.DataComparer = new CompareDecimalPNL();
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Liquidity Indicator");
                oCol.Width = 80;
                oCol.Tag = (int)FillDataPositions.TRADE_LIQUIDITY_INDICATOR;
                oCol.DataComparer = new CompareStringPNL();
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange Access Fee");
                oCol.Width = 80;
                oCol.Tag = (int)FillDataPositions.EXCH_FEE;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                // Fill Time uses CompareDatePNL so that it sorts by date rather than by text.
                oCol = new ColumnEx("Fill Time");
                oCol.Width = 120;
                oCol.Tag = (int)FillDataPositions.FILL_TIME;
                oCol.DataComparer = new CompareDatePNL();
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Date");
                oCol.Width = 64;
                oCol.Tag = (int)FillDataPositions.TRADE_DATE;
                oCol.DataComparer = new CompareDecimalPNLNew();
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Price Type");
                oCol.Width = 64;
                oCol.Tag = (int)FillDataPositions.PRICE_TYPE;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Org Price Type");
                oCol.Width = 64;
                oCol.Tag = (int)FillDataPositions.ORIG_PRICE_TYPE;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Limit Price");
                oCol.Width = 75;
                oCol.Tag = (int)FillDataPositions.PRICE_TO_FILL;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Stop/Trigger Price");
                oCol.Width = 75;
                oCol.Tag = (int)FillDataPositions.TRIGGER_PRICE;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Application");
                oCol.Width = 150;
                oCol.Tag = (int)FillDataPositions.ORDER_ORIGINATOR_APP_NAME;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Version");
                oCol.Width = 64;
                oCol.Tag = (int)FillDataPositions.ORDER_ORIGINATOR_APP_VERSION;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Window Name");
                oCol.Width = 200;
                oCol.Tag = (int)FillDataPositions.ORIGINATOR_WINDOW_NAME;
                oCol.DefaultVisibility = false;
                oCol.Visible = false;
                this.PRI_oGrid.Columns.Add(oCol);

                // User Id stays visible, like Account, Order Number, Buy/Sell, Symbol, Exchange,
                // Fill Size, Fill Price, Fill Time and Trade Date.
                oCol = new ColumnEx("User Id");
                oCol.Width = 100;
                oCol.Tag = (int)FillDataPositions.USER;
                this.PRI_oGrid.Columns.Add(oCol);

                // Order Tag is bound to USER_ORIGIN and starts hidden.
                oCol = new ColumnEx("Order Tag");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 125;
                oCol.Tag = (int)FillDataPositions.USER_ORIGIN;
                this.PRI_oGrid.Columns.Add(oCol);
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Gives the trade grid a 30-pixel header row and a single Order Number column whose Tag is
        /// -1 instead of a data position.
        /// </summary>
        private void InitGridTrd()
        {
            try
            {
                ColumnEx oCol;
                Xceed.Grid.ColumnManagerRow mgr = new MgrRow();
                this.PRI_oGdTrd.FixedHeaderRows.Add(mgr);
                mgr.Height = 30;

                oCol = new ColumnEx("Order Number");
                oCol.Tag = -1;
                this.PRI_oGdTrd.Columns.Add(oCol);
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }
        /// <summary>
        /// Defines the IB grid. Pull All comes first with Tag -1. The IB id and name columns are
        /// hidden. Each remaining column is bound through an IBDataPos index and uses
        /// CompareDecimal. Amounts are right-aligned.
        /// </summary>
        private void InitGridIB()
        {
            try
            {
                ColumnEx oCol;
                Xceed.Grid.ColumnManagerRow mgr = new MgrRow();
                this.PRI_oGdIB.FixedHeaderRows.Add(mgr);
                mgr.Height = 30;

                oCol = new ColumnEx("Pull All");
                oCol.Tag = -1;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("IB");
                oCol.Width = 150;
                oCol.Tag = (int)IBDataPos.IBID;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("IB Name");
                oCol.Width = 150;
                oCol.Tag = (int)IBDataPos.IBNAME;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGdIB.Columns.Add(oCol);
                
                // Max Buy Exposure and the columns after it read the same IBDataPos fields that
                // UpdateIBLimits_old copies into the labels.
                oCol = new ColumnEx("Max Buy Exposure");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.BUY_LIMIT; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Max Sell Exposure");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.SELL_LIMIT; 
                this.PRI_oGdIB.Columns.Add(oCol);


                // Exposure Status is centred, and it holds the raw IB_LIMITS_FLAG value, where the
                // label path passes that flag through GetDisplayLimitsFlag first.
                oCol = new ColumnEx("Exposure Status");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.IB_LIMITS_FLAG; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Buy Exposure");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.TOTAL_BUY_EXPOSURE; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Sell Exposure");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.TOTAL_SELL_EXPOSURE; 
                this.PRI_oGdIB.Columns.Add(oCol);


                oCol = new ColumnEx("Working Buy Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.ORDER_BUY_QTY; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Working Sell Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.ORDER_SELL_QTY; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Cash On Hand");
                oCol.Width = 72;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.CASH_ON_HAND; 
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Buying Power Multiplier");
                oCol.Width = 75;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.BUYING_POWER_FACTOR; 
                this.PRI_oGdIB.Columns.Add(oCol);

                // The label says Pattern Day Trader Threshold, but the column is bound to
                // BUYING_POWER_THRESHOLD.
                oCol = new ColumnEx("Pattern Day Trader Threshold");
                oCol.Width = 100;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.BUYING_POWER_THRESHOLD;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Buy Long Factor");
                oCol.Width = 71;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.BUY_LONG_MULTIPLIER;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Sell Short Factor");
                oCol.Width = 71;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.SELL_SHORT_MULTIPLIER;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Reserved Buying Power");
                oCol.Width = 75;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.RESERVED_BUYING_POWER;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Used Buying Power");
                oCol.Width = 70;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.USED_BUYING_POWER;
                this.PRI_oGdIB.Columns.Add(oCol);

                oCol = new ColumnEx("Available Buying Power");
                oCol.Width = 75;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                oCol.Tag = (int)IBDataPos.AVAILABLE_BUYING_POWER;
                this.PRI_oGdIB.Columns.Add(oCol);
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void UpgradeColumns()
        {
        }

        /// <summary>
        /// Removes the fixed header rows, including the MgrRow that the Init methods add, and all
        /// columns. An Init method can then run again on this grid without stacking a second header
        /// row or repeating columns.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (System.Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }
    }
}
