/*
 * Lets the user pick an options strategy and submit it as a combo symbol. Choosing a StrategyType
 * clears the order grid PRI_oGdO and fills it with preset leg rows, each with a signed ratio. The
 * Create button checks the account, route and legs, then sends one combo-creation request: a fixed
 * block of parameters followed by four parameters per grid row. The nested notifier classes pass
 * market-data notifications for the underlying, the synthetic and the strategy legs back to the
 * form. TSwitch receives window messages that carry completed requests, reloads the option grid
 * from the responses and repopulates it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Public Nested Classes

        /// <summary>
        /// Groups option data: two flags for whether American and European style options exist, a
        /// string-to-string sorted map, and option records sorted by their double key.
        /// </summary>
        public class OptData
        {
            #region Public Fields

            public bool PRI_bAmericanExists;
            public bool PRI_bEuropeanExists;
            public SortedList<string, string> PRI_oModeOptions = new SortedList<string, string>();
            /// <summary>
            /// The 500 only presizes the list; a SortedList grows past its initial capacity when
            /// more entries are added.
            /// </summary>
            public SortedList<double, EquityOptData> PRI_oOptions = new SortedList<double, EquityOptData>(500);

            #endregion Public Fields
        }

        /// <summary>
        /// Pairs an array of strikes with a map of option records; the constructor stores both
        /// references as given, so later changes to the array or list are seen through this object.
        /// </summary>
        public class Strikes
        {
            #region Constructors and Destructors

            public Strikes(double[] dStrikes, SortedList<double, EquityOptData> oOptions)
            {
                this.dStrikes = dStrikes;
                this.oOptions = oOptions;
            }

            #endregion Constructors and Destructors

            #region Public Fields

            public double[] dStrikes;
            public SortedList<double, EquityOptData> oOptions;

            #endregion Public Fields
        }

        /// <summary>
        /// Holds a non-generic sorted list of expiries next to a dictionary that maps a string key
        /// to its Strikes.
        /// </summary>
        public class Expiries
        {
            #region Public Fields

            public SortedList oExpiries;
            public Dictionary<string, Strikes> oStrikes = new Dictionary<string, Strikes>();

            #endregion Public Fields
        }

        #endregion Public Nested Classes

        #region Private Methods

        /// <summary>
        /// Returns early when the type is unchanged, unless bForce is set. When unforced and legs
        /// exist, the user must confirm clearing them, or nothing changes. bForce skips both
        /// checks, so the Clear handlers use it to rebuild the current strategy's default rows.
        /// Each case adds rows with signed ratios; for example CallFly adds 1, -2 and 1 call rows.
        /// Custom has no case, so picking it leaves the grid empty after clearing.
        /// </summary>
        private void ChangeStrategy(StrategyType oType, bool bForce = false)
        {
            try
            {
                if (PRI_oStrategyType == oType && !bForce) return;
                if (PRI_oLegs.Count > 0 && !bForce)
                {
                    // A single leg that is the underlying itself does not count as a strategy, so
                    // switching from it needs no confirmation.
                    if (PRI_oLegs.Count != 1 || !PRI_oLegs.ContainsKey(PRI_sUnderToken))
                    {
                        if (AppMain.pMessage("Clear the existing strategy and continue?",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) != DialogResult.OK) return;
                    }
                }
                // SetStrategy must run before the switch, because the switch reads
                // PRI_oStrategyType rather than oType.
                SetStrategy(oType);
                // Existing rows are removed first so the new preset rows are not appended after
                // the old legs.
                ClearOrders(false);
                switch (PRI_oStrategyType)
                {
                    case StrategyType.CallSpread:
                        AddBasicOrderRow(-1, CALL);
                        AddBasicOrderRow(1, CALL);
                        break;
                    case StrategyType.PutSpread:
                        AddBasicOrderRow(-1, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    // For BuyWrite and MarriedPut, the stock row returned by AddBasicOrderRow for
                    // U is passed to ChangeSymbol; option rows are not.
                    case StrategyType.BuyWrite:
                        AddBasicOrderRow(-1, CALL);
                        ChangeSymbol(AddBasicOrderRow(1, U));
                        break;
                    case StrategyType.MarriedPut:
                        AddBasicOrderRow(1, PUT);
                        ChangeSymbol(AddBasicOrderRow(1, U));
                        break;
                    case StrategyType.Straddle:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(1, PUT);
                        break;
                    case StrategyType.Strangle:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(1, PUT);
                        break;
                    case StrategyType.CallTimeSpr:
                        AddBasicOrderRow(-1, CALL);
                        AddBasicOrderRow(1, CALL);
                        break;
                    case StrategyType.PutTimeSpr:
                        AddBasicOrderRow(-1, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    case StrategyType.CallFly:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(-2, CALL);
                        AddBasicOrderRow(1, CALL);
                        break;
                    case StrategyType.PutFly:
                        AddBasicOrderRow(1, PUT);
                        AddBasicOrderRow(-2, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    // Iron condor adds four rows: a bought and a sold call, then a sold and a
                    // bought put, with ratios 1, -1, -1, 1.
                    case StrategyType.IronCondor:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(-1, CALL);
                        AddBasicOrderRow(-1, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    case StrategyType.CallDouble:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(1, CALL);
                        break;
                    case StrategyType.PutDouble:
                        AddBasicOrderRow(1, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    case StrategyType.CallVertical:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(-1, CALL);
                        break;
                    case StrategyType.PutVertical:
                        AddBasicOrderRow(-1, PUT);
                        AddBasicOrderRow(1, PUT);
                        break;
                    // Ratio spreads sell twice the bought quantity, so a 1x2 call produces ratios
                    // 1 and -2.
                    case StrategyType.Call1x2Ratio:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(-2, CALL);
                        break;
                    case StrategyType.Put1x2Ratio:
                        AddBasicOrderRow(1, PUT);
                        AddBasicOrderRow(-2, PUT);
                        break;
                    case StrategyType.RiskReversal:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(-1, PUT);
                        break;
                    case StrategyType.Guts:
                        AddBasicOrderRow(1, CALL);
                        AddBasicOrderRow(1, PUT);
                        break;
                }
                // Makes the first leg row current when any row exists, then repaints the fixed
                // header row and refreshes the clickable colours for the new rows.
                if (((ListBase)PRI_oGdO.HeaderRows).Count > 0)
                    PRI_oGdO.CurrentRow = PRI_oGdO.HeaderRows[0];
                ((VisualGridElement)PRI_oGdO.FixedHeaderRows[0]).Invalidate();
                UpdateClickableColors();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void CreateStrategy()
        {
        }

        /// <summary>
        /// The combo-box handler casts SelectedIndex straight to this enum, so the member order
        /// must match the order of the combo items; for example index 4 selects CallTimeSpr and
        /// index 11 selects Custom.
        /// </summary>
        public enum StrategyType
        {
            CallSpread, PutSpread, BuyWrite, MarriedPut, CallTimeSpr, PutTimeSpr, CallFly,
            PutFly, Straddle, Strangle, IronCondor, Custom, CallDouble, PutDouble, CallVertical,
            PutVertical, Call1x2Ratio, Put1x2Ratio, RiskReversal, Guts
        }

        /// <summary>
        /// Holds one grid row's pricing: a limit, nullable ask, bid, sizes and theoretical price,
        /// so a value not yet received stays null rather than zero, plus the leg ratio.
        /// </summary>
        class CellData
        {
            public CellRow oRow;
            public double dLimit;
            public double? dAsk = null;
            public double? dBid = null;
            public int? iAskQ = null;
            public int? iBidQ = null;
            public double? dTheo = null;
            public int iRatio;
        }

        /// <summary>
        /// Pairs a leg's instrument token with its signed ratio.
        /// </summary>
        class LegRatio
        {
            public string sLegToken;
            public int iRatio;
        }

        /// <summary>
        /// Passes market-data notifications to the parent form. GetToken reads the parent's current
        /// underlying token on each call, so it follows underlying changes. Only message codes 104
        /// and 113 are acted on; they pass the message key to UpdateUnderlying. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        class UnderlyingNotifier : INotification
        {
            Strategies PRI_oParent;
            public UnderlyingNotifier(Strategies oWindow) { PRI_oParent = oWindow; }
            public string GetToken() { return PRI_oParent.PRI_sUnderToken; }
            public void OnGenNotify(NotifyMsg oMsg)
            {
                try
                {
                    switch (oMsg.iMessage)
                    {
                        case 104:
                        case 113:
                            PRI_oParent.UpdateUnderlying(oMsg.sKey);
                            break;
                    }
                }
                catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
            }
        }

        /// <summary>
        /// Works like the underlying notifier and also reports the underlying token. Codes 104 and
        /// 113 go to UpdateSynthetic with false as the second argument.
        /// </summary>
        class SyntheticNotifier : INotification
        {
            Strategies PRI_oParent;
            public SyntheticNotifier(Strategies oWindow) { PRI_oParent = oWindow; }
            public string GetToken() { return PRI_oParent.PRI_sUnderToken; }
            public void OnGenNotify(NotifyMsg oMsg)
            {
                try
                {
                    switch (oMsg.iMessage)
                    {
                        case 104:
                        case 113:
                            PRI_oParent.UpdateSynthetic(oMsg.sKey, false);
                            break;
                    }
                }
                catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
            }
        }

        /// <summary>
        /// Works like the other notifiers, but codes 104 and 113 go to UpdateStrategyLeg with the
        /// message key.
        /// </summary>
        class StrategyLegNotifier : INotification
        {
            Strategies PRI_oParent;
            public StrategyLegNotifier(Strategies oWindow) { PRI_oParent = oWindow; }
            public string GetToken() { return PRI_oParent.PRI_sUnderToken; }
            public void OnGenNotify(NotifyMsg oMsg)
            {
                try
                {
                    switch (oMsg.iMessage)
                    {
                        case 104:
                        case 113:
                            PRI_oParent.UpdateStrategyLeg(oMsg.sKey);
                            break;
                    }
                }
                catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
            }
        }

        private enum DropInsert { Up, Down, NA }
        private enum LastLoc { None, Top, Bottom, Full }

        /// <summary>
        /// Depends on the combo items being in the same order as StrategyType; unforced, so it
        /// returns at once when the index is unchanged.
        /// </summary>
        private void CbStrategyIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeStrategy((StrategyType)PRI_oCbStrategies.SelectedIndex);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void CbPriceTypeIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Only the exact item "Market" checks the market radio button; any other
                // selection, including none, checks the limit button.
                if (PRI_oCbPriceType.SelectedItem as string == "Market") PRI_oRdMarket.Checked = true;
                else PRI_oRdLimit.Checked = true;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void CbTxtTypeIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Recolours the place-order button for the new transaction type and shows the
                // order controls again.
                SetPlaceOrderColor(true);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// When disabled the button turns gray; when enabled it turns blue for "Buy" and crimson
        /// for any other transaction text. EnDisControls then toggles the panel.
        /// </summary>
        private void SetPlaceOrderColor(bool bEnable)
        {
            try
            {
                if (!bEnable)
                    PRI_oBnPlaceOrder.BackColor = Color.DimGray;
                else if (PRI_oCbTxnType.Text == "Buy")
                    PRI_oBnPlaceOrder.BackColor = Color.DodgerBlue;
                else
                    PRI_oBnPlaceOrder.BackColor = Color.Crimson;
                EnDisControls(bEnable);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// The order panel and the Create button are never visible together: enabling shows the
        /// panel and hides Create, and disabling does the reverse.
        /// </summary>
        private void EnDisControls(bool bEnable)
        {
            try
            {
                PRI_oPnlControls.Visible = bEnable;
                PRI_oBnCreate.Visible = !bEnable;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Forcing a rebuild of the current type skips the confirmation and restores that
        /// strategy's default legs.
        /// </summary>
        private void LblClearMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeStrategy(PRI_oStrategyType, true);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void LblClearEnterPressed()
        {
            try
            {
                ChangeStrategy(PRI_oStrategyType, true);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Ends editing in the order grid as soon as a drop-down editor closes.
        /// </summary>
        private void CbGdODropDownClosed(object oSender, EventArgs oAegs)
        {
            try
            {
                GridLeaveEdit(PRI_oGdO);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Cancel and Accept both only close the form; neither sends anything.
        /// </summary>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void BnAcceptClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void LblCreateClick(object oSender, MouseEventArgs oArgs)
        {

        }

        /// <summary>
        /// Checks run in this order, and each failure shows a message and returns with nothing
        /// sent: an account must be selected, the route must be non-empty and not "simulator",
        /// there must be at least two legs, and the strategy must not already exist. Then it builds
        /// one request named CREATE_SYMBOL with the header parameters and four parameters per grid
        /// row, and sends it with this form as the callback.
        /// </summary>
        private void CreateCustomStrategy()
        {
            try
            {
                if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
                {
                    AppMain.pMessage("Select an Account");
                    // After a missing account, the account combo is re-enabled with its linked
                    // control and focused so the user can pick one at once.
                    EnableControl(PRI_oCbAccounts, PRI_oControlToLink[PRI_oCbAccounts]);
                    PRI_oCbAccounts.Select();
                    PRI_oCbAccounts.Focus();
                    return;
                }
                string sIBId = AppMain.GetAccountIBId(PRI_sAccKey);
                if (string.IsNullOrEmpty(GetRoute()))
                {
                    AppMain.pMessage("Exchange not available");
                    return;
                }
                if (GetRoute() == "simulator")
                {
                    AppMain.pMessage("Not supported in Paper Trading");
                    return;
                }
                // The leg count is checked against PRI_oLegs, while the count that is sent and the
                // per-leg loop both use the grid's header rows.
                if (PRI_oLegs.Count == 0)
                {
                    AppMain.pMessage("No legs configured");
                    // Focus moves to the symbol box only when no symbol has been typed yet.
                    if (PRI_oTxtSymbol.Text.Length == 0) PRI_oTxtSymbol.Focus();
                    return;
                }
                else if (PRI_oLegs.Count == 1)
                {
                    AppMain.pMessage("At least 2 legs are required");
                    return;
                }
                // The label's Tag holds the symbol of the strategy already created; when the text
                // still matches it and is not the placeholder, creating it again is refused.
                if (PRI_oLblStrategySymbol.Text != "Strategy Symbol" &&
                    (PRI_oLblStrategySymbol.Tag as string) == PRI_oLblStrategySymbol.Text)
                {
                    AppMain.pMessage("Strategy already created");
                    return;
                }
                // Set before sending; it is the only state this method changes besides the request
                // fields.
                PRI_bSymRqOnceAgain = true;
                OmneRequestInfo oInp = new OmneRequestInfo();
                oInp.PUB_sRequestName = CREATE_SYMBOL;
                OmneRequestParams oOrp = new OmneRequestParams();
                // Header parameters are keyed by numeric field ids. Values come from the login
                // details, the account's IB id and account id, the fixed strings "M" and "COMBO",
                // the leg count, the option exchange, the route and the user type.
                oOrp.PUB_iMnmIdKey = 54013;
                oOrp.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54014;
                oOrp.PUB_sValue = sIBId;
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54008;
                oOrp.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54710;
                oOrp.PUB_sValue = "M";
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54139;
                oOrp.PUB_sValue = "COMBO";
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54351;
                // The leg count sent here is the number of header rows, which must match the
                // number of four-parameter groups added in the loop below.
                oOrp.PUB_sValue = ((ListBase)PRI_oGdO.HeaderRows).Count.ToString();
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 12021;
                oOrp.PUB_sValue = PRI_sOptExchange;
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 12016;
                oOrp.PUB_sValue = GetRoute();
                oInp.PUB_oRequestParams.Add(oOrp);
                oOrp = new OmneRequestParams();
                oOrp.PUB_iMnmIdKey = 54036;
                oOrp.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oInp.PUB_oRequestParams.Add(oOrp);
                decimal mQtyRatio;
                MarketRecord oMktData;
                // Each row adds its real symbol, market fields 75 and 29, and its signed ratio. If
                // GetLegInfo fails for any row, the whole method returns before putINTRequest, so
                // no partial request is sent.
                for (int i = 0; i < ((ListBase)PRI_oGdO.HeaderRows).Count; i++)
                {
                    if (!GetLegInfo(PRI_oGdO.HeaderRows[i] as CellRow, out mQtyRatio, out oMktData)) return;
                    oOrp = new OmneRequestParams();
                    oOrp.PUB_iMnmIdKey = 54326;
                    oOrp.PUB_sValue = oMktData.RealSymbol;
                    oInp.PUB_oRequestParams.Add(oOrp);

                    oOrp = new OmneRequestParams();
                    oOrp.PUB_iMnmIdKey = 54687;
                    oOrp.PUB_sValue = oMktData.Get(75);
                    oInp.PUB_oRequestParams.Add(oOrp);

                    oOrp = new OmneRequestParams();
                    oOrp.PUB_iMnmIdKey = 54463;
                    oOrp.PUB_sValue = oMktData.Get(29);
                    oInp.PUB_oRequestParams.Add(oOrp);

                    oOrp = new OmneRequestParams();
                    oOrp.PUB_iMnmIdKey = 54156;
                    // Positive ratios get an explicit plus sign, so 2 becomes "+2" while -2 stays
                    // "-2".
                    oOrp.PUB_sValue = mQtyRatio > 0 ? "+" + mQtyRatio.ToString() : mQtyRatio.ToString();
                    oInp.PUB_oRequestParams.Add(oOrp);
                }
                // The returned request is kept in PRI_oRequest and added to PRI_oRqs only when the
                // connection returned one.
                AppMain.PUB_oOmneConn.putINTRequest(oInp, this, null, out PRI_oRequest);
                if (PRI_oRequest != null) PRI_oRqs.Add(PRI_oRequest);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void CreateCustomStrategy_Old()
        {
            try
            {
                DateTime now = DateTime.MaxValue;
                AppMain.pMessage("Feature under construction");
                return;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Both out values get defaults before the try, so they are set on every return path: null
        /// market data and ratio 1. The checks run in order: the row Tag must hold the instrument
        /// token, the Ratio cell must parse, the token must be in the market store, its exchange
        /// must be entitled, and the put/call cell must be non-empty. Each failure except the parse
        /// shows a message and returns false.
        /// </summary>
        private bool GetLegInfo(CellRow oRow, out decimal mQtyRatio, out MarketRecord oMktData)
        {
            oMktData = null;
            mQtyRatio = 1;
            try
            {
                string sInstrumentToken;
                if ((sInstrumentToken = oRow.Tag as string) == null)
                {
                    AppMain.pMessage("Invalid Leg");
                    return false;
                }
                // int.Parse throws on a null or non-numeric cell; the catch logs it and returns
                // false without showing a message.
                mQtyRatio = int.Parse(oRow.Cells["Ratio"].Value as string);
                // A zero ratio returns true at once, skipping the later checks, so oMktData stays
                // null.
                if (mQtyRatio == 0) return true;
                if (!AppMain.PUB_oMarketStore.Contains(sInstrumentToken, out oMktData))
                {
                    AppMain.pMessage("Invalid Leg Symbol");
                    return false;
                }
                // Field 0 of the market record is the exchange value checked against entitlements
                // and shown in the message.
                string sExch = oMktData.Get(0);
                if (!EntitlementInfo.ValidateExchange(sExch))
                {
                    AppMain.pMessage("No entitlements for " + sExch + " market data");
                    return false;
                }
                decimal mQty = mQtyRatio * 1;
                string sPutCallInd = oRow.Cells["Put Call Indicator"].Value as string;
                if (string.IsNullOrEmpty(sPutCallInd))
                {
                    AppMain.pMessage("Specify leg type");
                    return false;
                }
                return true;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); return false; }
        }

        private void BnCreateClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                CreateCustomStrategy();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Opens a new StrategyBoard on the synthetic token, which is passed as both arguments, and
        /// shows it.
        /// </summary>
        private void LblStrategyLinkClicked(Object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                var oForm = new StrategyBoard(Attached);
                oForm.OpenAStrategy(PRI_sSynToken, PRI_sSynToken);
                oForm.Show();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Carries the string tokens and GUI order id for one item to add.
        /// </summary>
        public class ToAdd
        {
            public string sToken;
            public string sTrigToken;
            public string sGUIOrderId;
        }

        /// <summary>
        /// The timer disables itself first, so each enable produces one tick. Its Tag must be a
        /// string array; elements 1 and 2 are passed to the symbol finder, with CREATE_SYMBOL, as
        /// the request state. A shorter array throws, and the catch logs it.
        /// </summary>
        private void TmRqTick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oTmRq.Enabled = false;
                if (PRI_oTmRq.Tag is string[] oArgs2)
                    PRI_oSymbolFinder.FindSymbol(oArgs2[1], oArgs2[2], new string[] { CREATE_SYMBOL, oArgs2[1], oArgs2[2] }, false, false);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void MnuSepVolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetSeparators();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Each call flips the menu check, whether or not it came from the menu. Then, when the
        /// underlying token, its grid row and its market record all exist, it recomputes only the
        /// volume columns of the underlying row so they redraw with the current separator setting.
        /// </summary>
        protected override void SetSeparators()
        {
            try
            {
                base.SetSeparators();
                PRI_oMnuShowSepVol.Checked = !PRI_oMnuShowSepVol.Checked;
                if (PRI_sUnderToken == null || PRI_oRow == null) return;
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out oMktData)) return;
                // Starts at column 3, so the first three columns are never rewritten. A column Tag
                // of -1 marks a column with no market field.
                for (int i = 3; i < ((ListBase)PRI_oGdU.Columns).Count; ++i)
                {
                    int iFid = (int)PRI_oGdU.Columns[i].Tag;
                    CustomValueCell oCell = (CustomValueCell)PRI_oRow.Cells[i];
                    if (iFid != -1 && IsVolumeField(iFid))
                    {
                        string sValue = oMktData.Get(iFid);
                        oCell.Value = GetColumnDataU(PRI_sUnderToken, oMktData, sValue, iFid);
                    }
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void MnuProductClick(object oSender, EventArgs oArgs)
        {
            try
            {
                LblProductEnterPressed();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void LblProductEnterPressed()
        {
            try
            {
                Point pt = PRI_oLblProductList.PointToClient(MousePosition);
                // Opens the product menu under the label, at the mouse's horizontal position
                // within it.
                PRI_oMnuProduct.Show(PRI_oLblProductList, pt.X, PRI_oLblProductList.Height);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        #endregion Private Methods

        #region Private Classes

        /// <summary>
        /// A form used only to receive window messages on the UI thread. Dispose drops the
        /// reference to the parent form. Message 1026 passes data options to the broadcast watcher.
        /// Message 1031 carries a GCHandle to a completed request in LParam; the handle is freed
        /// right after its target is read, before any early return, so each handle is released
        /// once. Handled messages return without calling base.WndProc, and any other message goes
        /// to the base class.
        /// </summary>
        public class TSwitch : Form
        {
            Strategies PRI_oForm;
            public TSwitch(Strategies oForm)
            {
                this.PRI_oForm = oForm;
            }
            protected override void Dispose(bool bDisposing)
            {
                PRI_oForm = null;
                base.Dispose(bDisposing);
            }
            protected override void WndProc(ref Message oMsg)
            {
                try
                {
                    switch (oMsg.Msg)
                    {
                        case 1026:
                            BrdcastWatcher.HandleDataOptions(OptWatcher.oMnm);
                            return;
                        case 1031:
                            var oGCHndl = (System.Runtime.InteropServices.GCHandle)oMsg.LParam;
                            OMRequest oRequest = (OMRequest)oGCHndl.Target;
                            oGCHndl.Free();
                            if (PRI_oForm.PRI_bWatchRemoved) return;
                            if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oRequest.OMgetRqNM(), true);
                            // An empty response list returns before ClearOptGrid, so the existing
                            // option grid is kept.
                            if (oRequest.OMgetRpCount() == 0) return;
                            OMResponse oRes = oRequest.OMgetRp(0);
                            IList oList = oRes.OMgetRpMsgs();
                            if (oList.Count == 0) return;
                            PRI_oForm.ClearOptGrid(false, false, false);
                            for (int i = 0; i < oList.Count; i++)
                            {
                                var oMnm = (OMNM)oList[i];
                                if (LogRR.PUB_bIsOn) LogRR.UpdateLog(oMnm, false);
                                // Only messages that lack field 32766 but carry fields 10100,
                                // 10101, 66 and 109 are loaded into the form and into the
                                // broadcast watcher; the rest are only logged.
                                if (oMnm.OMgetFieldCount(32766) <= 0 &&
                                    oMnm.OMgetFieldCount(10100) != 0 &&
                                    oMnm.OMgetFieldCount(10101) != 0 &&
                                    oMnm.OMgetFieldCount(66) != 0 &&
                                    oMnm.OMgetFieldCount(109) != 0)
                                {
                                    PRI_oForm.HandleData(oMnm);
                                    BrdcastWatcher.HandleImgSilent(oMnm);
                                }
                            }
                            // The grid is populated once, after all messages are handled, rather
                            // than per message.
                            PRI_oForm.PopulateData();
                            return;
                    }
                    base.WndProc(ref oMsg);
                }
                catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
            }
        }

        #endregion Private Classes
    }
}
