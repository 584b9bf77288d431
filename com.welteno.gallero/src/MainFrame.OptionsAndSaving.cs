/*
 * Sets up the main window's option defaults and the menu handlers for options, tools, and saving
 * or restoring settings. SetDefaultOptions is static and writes a full set of colors, thresholds,
 * alert settings and hot keys into a GlobalOptions object it is given. The menu handlers either
 * open forms or hand off to save and retrieve routines. Saving to file writes GetAppData, or one
 * window's GetSvWindowData, through a BinaryFormatter to a name cleaned by GetFormattedFileName,
 * while the network paths go through SaveWindows, GetUserSettings and RetrieveWindows. Each method
 * ends in a catch-all that logs through AppMain.PUB_oCommonFuns.addToLog, so failures do not
 * propagate to callers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections;

using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.Principal;


using Xceed.Grid;
using com.prideren.omne.ose;
using com.prideren.omne;

namespace com.welteno.gallero
{
    public partial class MainFrame : KeyForm, RqCb
    {
        #region DEFAULT OPTION DECLARATIONS
        /// <summary>
        /// Sets the default options in the global options object
        /// </summary>
        public static void SetDefaultOptions(GlobalOptions oOptions)
        {
            // Assigns a value to every option in sequence with no condition, so calling it on an
            // existing options object overwrites whatever was there. If one assignment throws, the
            // catch logs it and the method returns, leaving the earlier assignments done and the
            // later ones untouched.
            try
            {

                // The base size of 8.25 passes through Phoenix.ProcessConstFontSize before the
                // font is built, and GraphicsUnit.Point makes the result a point size rather than
                // pixels; the final false leaves the vertical font flag off.
                oOptions.GridFont = new Font("Trebuchet MS", Phoenix.ProcessConstFontSize(8.25f), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)), false);

                // Bid and ask colors match the buy and sell, filled order, net quantity and
                // options board pairs set further down, so fresh options show the same blue and
                // pink pairing throughout.
                oOptions.BidColor = Color.LightSteelBlue;
                oOptions.AskColor = Color.LightPink;
                oOptions.HideInactiveAccounts = true;
                oOptions.DecimalPricesOnly = false;
                oOptions.SymbolSeparator = '.';
                oOptions.KeepSelection = true;
                oOptions.HideSpreadPos = true;
                // Three polling groups are set: the main one, the OB-suffixed one and the
                // CH-suffixed one. The CH group polls less often, 250 against 100, and caps its
                // updates at 4 rather than 10.
                oOptions.Polled = true;
                oOptions.PollFrequency = 100;   // In milliseconds
                oOptions.MaxUpdates = 10;
                oOptions.PolledOB = true;
                oOptions.PollFrequencyOB = 100;
                oOptions.MaxUpdatesOB = 10;
                oOptions.PolledCH = true;
                oOptions.PollFrequencyCH = 250;
                oOptions.MaxUpdatesCH = 4;
                oOptions.RecommendedPerf = false;
                oOptions.RecommendedNewWindowBehavior = false;
                oOptions.DisplayRatePeriod1 = true;
                oOptions.DisplayRatePeriod2 = true;
                oOptions.DisplayRatePeriod3 = true;
                // The three rate periods rise as 5, 10 and 30, and all three are displayed by
                // default.
                oOptions.RatePeriod1 = 5;
                oOptions.RatePeriod2 = 10;
                oOptions.RatePeriod3 = 30;
                oOptions.ShowSystemName = true;
                oOptions.ShowUserInfoMain = true;
                oOptions.ShowSystemNameMain = true;
                oOptions.FullScreenControls = false;
                oOptions.HideFocusOnQty = false;
                oOptions.CloseWhenDone = true;
                oOptions.AutoSetDefaultQty = false;
                oOptions.RetainDrawingsChart = false;
                oOptions.AutoUpdate = true;
                oOptions.ShowOrderStatusMain = false;
                oOptions.ShowOrderStatusOB = false;
                oOptions.ConfirmCloseWindow = false;
                oOptions.ShowMarketModeInOptions = true;
                oOptions.ShowSettlementOB = true;
                oOptions.ShowLeanPriceOB = true;
                oOptions.ShowVwapOB = true;
                oOptions.SaveLoginInfo = false;

                oOptions.BuyColor = Color.LightSteelBlue;
                oOptions.SellColor = Color.LightPink;

                #region order.book
                // A null LanguageCode with DefaultLanguageSelected false means the defaults choose
                // no language.
                oOptions.LanguageCode = null;
                oOptions.DefaultLanguageSelected = false;
                oOptions.AdaptivePerformance = true;

                // The PFBC, PFBR and PFBF colors repeat the cancelled, rejected and failed colors
                // in that same order.
                oOptions.CancelledOrderColor = Color.PowderBlue;
                oOptions.RejectedOrderColor = Color.PaleGoldenrod;
                oOptions.FailedOrderColor = Color.LightCoral;
                oOptions.FilledBuyOrderColor = Color.LightSteelBlue;
                oOptions.FilledSellOrderColor = Color.LightPink;
                oOptions.PFBCOrderColor = Color.PowderBlue;
                oOptions.PFBROrderColor = Color.PaleGoldenrod;
                oOptions.PFBFOrderColor = Color.LightCoral;
                oOptions.TUIOrderColor = Color.Red;
                oOptions.HighColor = Color.Red;
                oOptions.LowColor = Color.Blue;
                oOptions.NeutralColor = Color.Black;
                oOptions.NetChangeNegativeColor = Color.Red;
                oOptions.NetChangePositiveColor = Color.Green;
                oOptions.TickNegativeColor = Color.Red;
                oOptions.TickPositiveColor = Color.Green;

                // The MQ variants keep the same reds as the plain set but use LimeGreen for the
                // positive colors and DeepSkyBlue instead of Blue for the low color.
                oOptions.HighColorMQ = Color.Red;
                oOptions.LowColorMQ = Color.DeepSkyBlue;
                oOptions.NetChangeNegativeColorMQ = Color.Red;
                oOptions.NetChangePositiveColorMQ = Color.LimeGreen;
                oOptions.TickNegativeColorMQ = Color.Red;
                oOptions.TickPositiveColorMQ = Color.LimeGreen;

                oOptions.LastPriceColor = Color.Tomato;
                oOptions.BestBuyColor = Color.CornflowerBlue;
                oOptions.BestSellColor = Color.PaleVioletRed;
                oOptions.HistogramColor = HistColor.Blue;
                oOptions.InactivePriceColor = Color.DimGray;
                oOptions.AvgOpenFillPriceColor = Color.Blue;
                // Highlighting of brackets starts off, although the bracket entry, stop and target
                // colors below are still filled in.
                oOptions.HighlightBracketEnabled = false;

                oOptions.BracketEntryColor = Color.SaddleBrown;
                oOptions.BracketStopColor = Color.DarkRed;
                oOptions.BracketTargetColor = Color.DarkGreen;

                oOptions.HistogramStartColor = Color.Gray;
                oOptions.HistogramEndColor = Color.White;
                oOptions.SettlementColor = Color.Goldenrod;
                oOptions.IndicatorPriceColor = Color.ForestGreen;
                oOptions.LeanPriceColor = Color.Yellow;
                oOptions.VWAPColor = Color.DarkViolet;

                oOptions.SplitVolumeBidColor = Color.CornflowerBlue;
                oOptions.SplitVolumeAskColor = Color.HotPink;

                oOptions.HighSentimentColor = Color.LimeGreen;
                oOptions.NegativeSentimentColor = Color.Red;

                oOptions.MarketProfilePOCColor = Color.Red;
                oOptions.MarketProfilevPOCColor = Color.DodgerBlue;
                oOptions.MarketProfileOpenColor = Color.Magenta;

                oOptions.NetQuantityPositiveColor = Color.LightSteelBlue;
                oOptions.NetQuantityNegativeColor = Color.LightPink;
                oOptions.NetQuantityZeroColor = Color.White;

                oOptions.AccountColor = Color.LightPink;
                oOptions.ProductColor = Color.LightSteelBlue;
                oOptions.AlertColor = Color.LightCoral;
                oOptions.WarningColor = Color.PaleGoldenrod;
                oOptions.NormalColor = Color.PaleGreen;
                oOptions.AlertNoPositionColor = Color.DarkGray;
                oOptions.InactiveAccountColor = Color.White;

                oOptions.NegativeNumberColor = Color.Crimson;
                oOptions.BorrowableColor = Color.Black;
                // Color.FromArgb with three arguments takes red, green and blue and sets alpha to
                // fully opaque, so this is an opaque dark gray.
                oOptions.NotBorrowableColor = Color.FromArgb(64, 64, 64);

                oOptions.TradedBeforeTimeColor = Color.PaleGoldenrod;
                oOptions.TradedAtTimeColor = Color.LightSalmon;
                oOptions.TradedAfterTimeColor = Color.PaleGreen;

                oOptions.GridColor = Color.Black;
                oOptions.InactiveAreaColor = Color.DarkGray;

                oOptions.OptionsBoardBidColor = Color.LightSteelBlue;
                oOptions.OptionsBoardAskColor = Color.LightPink;

                oOptions.AvgOpenFillPriceColorCH = Color.Blue;

                oOptions.RiskPositiveColorCH = Color.LimeGreen;
                oOptions.RiskZeroColorCH = Color.White;
                oOptions.RiskNegativeColorCH = Color.Red;

                // Within this group, every confirmation starts on except ModifyPriceConfOB, which
                // is the only one left off.
                oOptions.PullOrderConfirmation = true;
                oOptions.ExitPositionConfirmation = true;
                oOptions.ConfirmOrderConfirmation = true;
                oOptions.DeleteContractConfirmation = true;
                oOptions.PullOrderConfirmationOB = true;
                oOptions.ModifyPriceConfOB = false;
                #endregion

                #region alerts

                // All seven stay delays share the value 1000: fill, RMS warning, admin, order,
                // place order, AutoLiq and price.
                oOptions.FillAlertStayDelay = 1000;
                oOptions.RMSWarningStayDelay = 1000;
                oOptions.AdminAlertStayDelay = 1000;
                oOptions.OrderAlertStayDelay = 1000;
                oOptions.PlaceOrderAlertStayDelay = 1000;

                oOptions.AutoLiqAlertStayDelay = 1000;
                oOptions.PriceAlertStayDelay = 1000;

                // SuppressExceptionAlert and SuppressAutoLiqAlert are the only two suppression
                // flags in this block set to true; every other alert and warning is shown by
                // default.
                oOptions.SuppressRMSWarning = false;
                oOptions.SuppressFillAlert = false;

                oOptions.SuppressOrderAlert = false;
                oOptions.SuppressExceptionAlert = true;
                oOptions.SuppressPlaceOrderAlert = false;

                oOptions.SuppressAutoLiqAlert = true;

                oOptions.SuppressPriceAlert = false;

                oOptions.SuppressSelLoadAlert = false;
                oOptions.SuppressAutoLiqWarning = false;

                oOptions.GridMinColWidth = 12;
                oOptions.SuppressScrollBars = true;

                oOptions.ResizeChildren = true; // flag to resize children after load
                #endregion

                // Each of the same seven alert types that has a stay delay above also gets a stack
                // depth of 6.
                oOptions.FillAlertStack = 6;
                oOptions.RMSWarningStack = 6;
                oOptions.AdminAlertStack = 6;
                oOptions.OrderAlertStack = 6;
                oOptions.PlaceOrderAlertStack = 6;
                oOptions.AutoLiqAlertStack = 6;
                oOptions.PriceAlertStack = 6;

                oOptions.BindPlaceOrderToQB = false;
                // With CloseAllBefore true, RetrieveFromNetwork and RetrieveFromFile pass
                // CloseAllWindows as the step run on the open windows. Turning it off switches the
                // network path to UnmarkAllWindows and leaves the file path with no action at all.
                oOptions.CloseAllBefore = true;
                oOptions.MakeAsChild = true;

                #region Order.board
                oOptions.AutoCenterOB = false;
                // The interval is set even though AutoCenterOB starts off, so switching centering
                // on later uses 3 unless it is changed.
                oOptions.AutoCenterOBInterval = 3;
                #endregion

                oOptions.ExitAppConfirmation = true;
                oOptions.WarnIfOrdersOrPositions = true;

                oOptions.SaveSettingsbyDefault = true;
                oOptions.HideSizesOB = true;
                oOptions.DisableTipsOB = true;

                #region sound option declaration
                // Every alert sound starts as null; only LEDYellowAlertSound and the two sentiment
                // sounds below receive StringTable values.
                oOptions.FillAlertSound = null;
                oOptions.OrderAlertSound = null;
                oOptions.CancelOrderAlertSound = null;
                oOptions.PlaceOrderAlertSound = null;
                oOptions.RejRMSAlertSound = null;
                oOptions.RejExchangeAlertSound = null;
                oOptions.AdminAlertSound = null;
                oOptions.RMSWarningSound = null;
                oOptions.AutoLiqAlertSound = null;
                oOptions.PriceUpAlertSound = null;
                oOptions.PriceDownAlertSound = null;

                oOptions.RMSThBrAlertSound = null;
                oOptions.RMSThBrWarningSound = null;

                oOptions.LEDYellowAlertSound = StringTable.SLOW_COMPUTER;
                #endregion

                oOptions.SearchScope = "All Instruments";

                oOptions.SentimentAlertSound = StringTable.SENTIMENTSOUNDPATH;
                oOptions.NegativeSentimentAlertSound = StringTable.NEG_SENTIMENTSOUNDPATH;

                #region Rms options
                // Each RMS set is a chain of three bands running from negative to positive
                // infinity, with each To equal to the next From, so any value falls somewhere in
                // the chain. The plain set splits at -50 and 0, so for example -20 lies between
                // ModerateFrom -50 and ModerateTo 0. The AB, NOV, AM and SM sets split at 0 and
                // 1000 instead.
                oOptions.HighLossFrom = Double.NegativeInfinity;
                oOptions.HighLossTo = -50;
                oOptions.ModerateFrom = -50;
                oOptions.ModerateTo = 0;
                oOptions.ProfitFrom = 0;
                oOptions.ProfitTo = Double.PositiveInfinity;

                oOptions.HighLossFromAB = Double.NegativeInfinity;
                oOptions.HighLossToAB = 0d;
                oOptions.ModerateFromAB = 0d;
                oOptions.ModerateToAB = 1000;
                oOptions.ProfitFromAB = 1000d;
                oOptions.ProfitToAB = Double.PositiveInfinity;

                oOptions.HighLossFromNOV = Double.NegativeInfinity;
                oOptions.HighLossToNOV = 0d;
                oOptions.ModerateFromNOV = 0d;
                oOptions.ModerateToNOV = 1000;
                oOptions.ProfitFromNOV = 1000d;
                oOptions.ProfitToNOV = Double.PositiveInfinity;

                oOptions.HighLossFromAM = Double.NegativeInfinity;
                oOptions.HighLossToAM = 0;
                oOptions.ModerateFromAM = 0d;
                oOptions.ModerateToAM = 1000;
                oOptions.ProfitFromAM = 1000d;
                oOptions.ProfitToAM = Double.PositiveInfinity;

                oOptions.HighLossFromSM = Double.NegativeInfinity;
                oOptions.HighLossToSM = 0;
                oOptions.ModerateFromSM = 0d;
                oOptions.ModerateToSM = 1000;
                oOptions.ProfitFromSM = 1000d;
                oOptions.ProfitToSM = Double.PositiveInfinity;
                #endregion

                #region Qualifying Level and Alerts Area

                // Alert levels sit beyond the warning levels. The QL alert at 90 is above its
                // warning at 75, and the OPL and PL alerts at -1000 are below their warnings at
                // -500.
                oOptions.AlertQL = 90;
                oOptions.WarningQL = 75;
                oOptions.AlertOPL = -1000;
                oOptions.WarningOPL = -500;
                oOptions.AlertPL = -1000;
                oOptions.WarningPL = -500;
                oOptions.Frequency = 1;

                #endregion

                #region hot keys

                // Hot keys come as pairs of an enabled flag and a key, and every one starts
                // enabled. The defaults do not keep keys unique: Delete serves pull order, exit
                // position and delete row, and F3 serves both the OB sell bid and the column
                // context menu. Oemplus and OemMinus serve both the size and price steps, and the
                // main and OB sets reuse F12, F2, F9, F6, Add and Subtract.
                oOptions.HotBuyLimEnabled = true;
                oOptions.HotBuyLimKey = Keys.Add;
                oOptions.HotSellLimEnabled = true;
                oOptions.HotSellLimKey = Keys.Subtract;
                oOptions.HotBuyMktEnabled = true;
                oOptions.HotBuyMktKey = Keys.F9;
                oOptions.HotSellMktEnabled = true;
                oOptions.HotSellMktKey = Keys.F6;
                oOptions.HotCancelWOEnabled = true;
                oOptions.HotCancelWOKey = Keys.F12;
                oOptions.HotCancelWOAndExitEnabled = true;
                oOptions.HotCancelWOAndExitKey = Keys.F2;
                oOptions.HotCenterLTPEnabled = true;
                // Modifiers are OR-ed onto a key code, so Keys.Space | Keys.Control means
                // Ctrl+Space.
                oOptions.HotCenterLTPKey = Keys.Space | Keys.Control;
                oOptions.HotToolbarMenuEnabled = true;
                oOptions.HotToolbarMenuKey = Keys.F5;
                oOptions.HotRowContextMenuEnabled = true;
                oOptions.HotRowContextMenuKey = Keys.Apps;
                oOptions.HotRefreshWindowEnabled = true;
                oOptions.HotRefreshWindowKey = Keys.F10;
                oOptions.HotSHSymbolTreeEnabled = true;
                oOptions.HotSHSymbolTreeKey = Keys.T | Keys.Alt;
                oOptions.HotPullOrderEnabled = true;
                oOptions.HotPullOrderKey = Keys.Delete;
                oOptions.HotSHWorkingOrdersEnabled = true;
                oOptions.HotSHWorkingOrdersKey = Keys.W | Keys.Alt;
                oOptions.HotExitPositionEnabled = true;
                oOptions.HotExitPositionKey = Keys.Delete;
                oOptions.HotSHFillsEnabled = true;
                oOptions.HotSHFillsKey = Keys.F | Keys.Alt;
                oOptions.HotInsertRowEnabled = true;
                oOptions.HotInsertRowKey = Keys.Insert;
                oOptions.HotInsertLabelEnabled = true;
                // The non-modifier flags OR together into one key code value, so this stands for a
                // single key combined with Alt, not for several buttons pressed at once.
                oOptions.HotInsertLabelKey = Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Alt;
                oOptions.HotDeleteRowEnabled = true;
                oOptions.HotDeleteRowKey = Keys.Delete;

                oOptions.HotCancelAllOBEnabled = true;
                oOptions.HotCancelAllOBKey = Keys.F12;
                oOptions.HotCancelFlattenOBEnabled = true;
                oOptions.HotCancelFlattenOBKey = Keys.F2;
                oOptions.HotReversePosOBEnabled = true;
                oOptions.HotReversePosOBKey = Keys.F2 | Keys.Shift;
                oOptions.HotBuyMarketOBEnabled = true;
                oOptions.HotBuyMarketOBKey = Keys.F9;
                oOptions.HotSellMarketOBEnabled = true;
                oOptions.HotSellMarketOBKey = Keys.F6;
                oOptions.HotJoinBidOBEnabled = true;
                oOptions.HotJoinBidOBKey = Keys.Add;
                oOptions.HotJoinAskOBEnabled = true;
                oOptions.HotJoinAskOBKey = Keys.Subtract;
                oOptions.HotJoinAskBidOBEnabled = true;
                oOptions.HotJoinAskBidOBKey = Keys.Multiply;
                oOptions.HotBuyAskOBEnabled = true;
                oOptions.HotBuyAskOBKey = Keys.F8;
                oOptions.HotSellBidOBEnabled = true;
                oOptions.HotSellBidOBKey = Keys.F3;
                oOptions.HotQtyOBEnabled = true;
                oOptions.HotQtyOBKey = Keys.Q | Keys.Alt;
                oOptions.HotColContMenuEnabled = true;
                oOptions.HotColContMenuKey = Keys.F3; // default
                oOptions.HotColAddRemoveEnabled = true;
                // As with the insert label key, each of these four OR-ed combinations reduces to
                // one key code plus Alt. They differ only in their low flags, so each yields a
                // different key.
                oOptions.HotColAddRemoveKey = Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                oOptions.HotColSizeFitEnabled = true;
                oOptions.HotColSizeFitKey = Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                oOptions.HotColSizeContentEnabled = true;
                oOptions.HotColSizeContentKey = Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                oOptions.HotColSizeHeaderEnabled = true;
                oOptions.HotColSizeHeaderKey = Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt;

                oOptions.HotSizeUpEnabled = true;
                oOptions.HotSizeUpKey = Keys.Oemplus;
                oOptions.HotSizeDownEnabled = true;
                oOptions.HotSizeDownKey = Keys.OemMinus;

                oOptions.HotPriceUpEnabled = true;
                oOptions.HotPriceUpKey = Keys.Oemplus;
                oOptions.HotPriceDownEnabled = true;
                oOptions.HotPriceDownKey = Keys.OemMinus;

                oOptions.ModPlaceOrderEnabled = true;
                // ModPlaceOrderKey holds a modifier on its own, Keys.Control, rather than a key
                // code.
                oOptions.ModPlaceOrderKey = Keys.Control;

                #endregion

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion //DEFAULT DECLARATION

        #region UI Helper methods
        

        private void MnuOptionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The preferences window receives a clone of AppMain.PUB_oGlobalOptions, not the
                // shared instance itself.
                GlobalOptions oOptions = (GlobalOptions) AppMain.PUB_oGlobalOptions.Clone();
                Preferences oPref = Preferences.Instance(oOptions);
                // As an owned form, the window is kept above the main frame and is minimized and
                // closed along with it.
                oPref.Owner = this;

                // Show returns at once because the window is modeless; Select and Focus then move
                // input to it.
                oPref.Show();
                oPref.Select();
                oPref.Focus();
                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Gets a display value in the exchange's API format corresponding to a tick price value
        /// </summary>
        /// <param name="sToken">Agnostic token to which the price corresponds</param>
        /// <param name="sTickPrice">Tick price corresponding to the token</param>
        /// <returns>Value in API format for display</returns>
        public static string GetInAPIFormat(string sToken, string sTickPrice)
        {
            try
            {
                string sValue;
                // CalTick fills sValue through its out parameter. A null result becomes an empty
                // string, and so does any exception, so callers always get a non-null string.
                CalTick.GetAPIFromTick(sToken, sTickPrice, out sValue);
                return (sValue != null) ? sValue : string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }
        public static string GetInAPIFormatFromValue(string sToken, string sTickPrice)
        {
            try
            {
                List<string> oValues;
                // Only the first entry of the list from GetAPIFromTickValue is returned; a null or
                // empty list, or an exception, yields an empty string.
                CalTick.GetAPIFromTickValue(sToken, sTickPrice, out oValues);
                return (oValues != null && oValues.Count > 0) ? oValues[0] : string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }
        #endregion


        private void oColorPickerApply(Object oSender, EventArgs oArgs)
        {
            try
            {
                // The picker's color goes to every grid in PRI_oGrids. PRI_oGdData decides whether
                // it sets the fore color or the back color; any other value changes nothing.
                ColorPicker oPicker = oSender as ColorPicker;
                foreach (GridEx oGrd in PRI_oGrids)
                {
                    switch (PRI_oGdData)
                    {
                        case SvGridDataPos.ForeColor:
                            oGrd.ForeColor = oPicker.Color;
                            break;
                        case SvGridDataPos.BackColor:
                            // Transparent is never applied as a back color, so picking it leaves
                            // each grid's current background in place.
                            if (oPicker.Color != Color.Transparent)
                            {
                                oGrd.BackColor = oPicker.Color;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oFontDialogApply(Object oSender, EventArgs oArgs)
        {
            try
            {
                foreach (GridEx oGrd in PRI_oGrids)
                {
                    // The sender is cast to FontDialog and its font is given to every grid in
                    // PRI_oGrids. A sender of another type throws InvalidCastException, which the
                    // catch logs.
                    oGrd.Font = ((FontDialog)oSender).Font;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region main Menu.top

        private void MnuManualFillsClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                // SetManualFill is called before Show so the window is configured before it
                // appears. Unlike the manual cancel window below, this one is given no Owner.
                EZPlaceOrder oEz = new EZPlaceOrder();
                oEz.SetManualFill();
                oEz.Show();
                oEz.Select();
                oEz.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuManualCancelClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                ManualCancel oMC = new ManualCancel();
                oMC.Owner = this;
                oMC.Show();
                oMC.Select();
                oMC.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuRMSClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                string userType = AppMain.PUB_oLoginDetails.sUserType;
                // Only user types "2" and "3" open IBDash; "1", null or any other value opens
                // FCMDash. For example, "3" fails the first test and opens an IBDash for
                // AppMain.PUB_oLoginDetails.sIBID.
                if (userType == "1" || (userType != "2" && userType != "3"))
                {
                    FCMDash fcmDash = new FCMDash();
                    fcmDash.Show();
                }
                else
                {
                    IBDash ibDash = new IBDash(AppMain.PUB_oLoginDetails.sIBID);
                    ibDash.Show();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuOrderBookClick(Object oSender, EventArgs oArgs)
        {

            try
            {
                // The book is created and shown through ShowContained with no reference kept, so
                // each click builds a new instance.
                new NewNewOrderBook().ShowContained();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        private void MnuLogClick(Object oSender, EventArgs oArgs)
        {
            try
            {

                // When Console.Authored is false, a PEntry for AuthoredObject.Log is shown instead
                // of the log, with null as its second argument. LogRR.ShowLog runs directly only
                // when Authored is true.
                bool bAutho = Console.Authored;
                if (bAutho == false)
                {
                    PEntry oEntry = new PEntry(AuthoredObject.Log, null);
                    oEntry.Show();
                }
                else
                {
                    LogRR.ShowLog();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuAlertHistoryClick(Object oSender, EventArgs oArgs)
        {

            try
            {
                // A new AlertHistory is built when none exists or when the stored one has no
                // window handle. That covers a window that was closed, and so disposed, as well as
                // one never shown. Otherwise the same instance is shown again.
                if (AppMain.PUB_oAlertHistory == null || !AppMain.PUB_oAlertHistory.IsHandleCreated)
                {
                    AppMain.PUB_oAlertHistory = new AlertHistory();
                }
                AppMain.PUB_oAlertHistory.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }


        }

        private void MnuSaveSettingsToFileClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                SaveSettingsToFile();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuSaveSettingsToNetworkClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                // Network saving goes through SaveWindows with SaveOptions.Save instead of the
                // file serializer used by the file menu item.
                SaveWindows(SaveOptions.Save);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SaveSettingsToFile()
        {
            try
            {
                // The steps run in order: choose a name, open the stream, serialize, close. The
                // stream is declared outside the inner try blocks so that the serialization catch
                // can close it.
                FileStream oFStream;
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                SaveFileDialog oDialog = new SaveFileDialog();
                oDialog.Filter = "Welteno Files(*.rmc)|*.rmc";
                oDialog.DefaultExt = ".rmc";
                oDialog.AddExtension = true;
                // The suggested name is GenerateDefaltFileName passed through
                // GetFormattedFileName, so characters not allowed in file names are stripped
                // before the dialog shows it.
                oDialog.FileName = GetFormattedFileName(GenerateDefaltFileName());
                // Cancelling the dialog returns before any file is created.
                if (oDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // FileMode.Create makes a new file or truncates an existing one. If opening
                    // fails, the error is logged and nothing is written.
                    oFStream = new FileStream(oDialog.FileName, FileMode.Create);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    return;
                }
                try
                {
                    // The whole GetAppData result is written as one BinaryFormatter object graph
                    // into a .rmc file, the same filter RetrieveFromFile offers when opening.
                    oBinaryFormatter.Serialize(oFStream, GetAppData());
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    // On a serialization failure the stream is closed before returning, so the
                    // file handle is released.
                    oFStream.Close();
                    return;
                }
                oFStream.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void SaveSettingsToFile(string sFileName)
        {
            try
            {
                FileStream oFStream;
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                try
                {

                    // This overload takes the path from the caller, with no dialog and no name
                    // cleanup, then follows the same open, serialize and close sequence as the
                    // dialog version.
                    oFStream = new FileStream(sFileName, FileMode.Create);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    return;
                }
                try
                {
                    oBinaryFormatter.Serialize(oFStream, GetAppData());
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    oFStream.Close();
                    return;
                }
                oFStream.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static string GetFormattedFileName(string sFileName)
        {
            try
            {
                // Two passes strip characters: first every character Path.GetInvalidFileNameChars
                // reports, then the fixed set of ?, *, :, / and backslash. Each inner loop removes
                // one occurrence per turn until IndexOf returns -1, so all repeats go; for example
                // "EUR/USD: Day" becomes "EURUSD Day".
                IEnumerable<char> oDisallowedCharactersAnyFile = Path.GetInvalidFileNameChars();
                IEnumerable<char> oDisallowedCharactersSpecificFile = new char[] { '?', '*', ':', '/', '\\' };

                string sFormattedFileName = sFileName;
                int nFoundAt;

                foreach (char cToken in oDisallowedCharactersAnyFile)
                {
                    do
                    {
                        nFoundAt = sFormattedFileName.IndexOf(cToken);
                        if (nFoundAt != -1)
                        {
                            sFormattedFileName = sFormattedFileName.Remove(nFoundAt, 1);
                        }

                    } while (nFoundAt != -1);
                }

                foreach (char cToken in oDisallowedCharactersSpecificFile)
                {
                    do
                    {
                        nFoundAt = sFormattedFileName.IndexOf(cToken);
                        if (nFoundAt != -1)
                        {
                            sFormattedFileName = sFormattedFileName.Remove(nFoundAt, 1);
                        }

                    } while (nFoundAt != -1);
                }

                try
                {
                    // Building a FileInfo serves only as a check. If the cleaned name is still
                    // rejected, such as an empty string left after stripping, the method returns
                    // null instead of the name.
                    FileInfo oFI = new FileInfo(sFormattedFileName);
                }
                catch
                {
                    return null;
                }

                return sFormattedFileName;
            }
            catch (Exception oEx)
            {
                // A null input makes IndexOf throw, which lands here and also returns null.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        public void SaveWindowToFile(SavableForm oForm)
        {
            try
            {
                FileStream oFStream;

                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                SaveFileDialog oDialog = new SaveFileDialog();
                oDialog.Filter = "Welteno Window Files(*.rmw)|*.rmw";
                oDialog.DefaultExt = ".rmw";
                oDialog.AddExtension = true;
                // The window's Title supplies the suggested name. Only that one form's
                // GetSvWindowData is serialized, to a .rmw file, rather than the whole application
                // data.
                oDialog.FileName = GetFormattedFileName(oForm.Title);
                if (oDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    oFStream = new FileStream(oDialog.FileName, FileMode.Create);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    return;
                }
                try
                {
                    oBinaryFormatter.Serialize(oFStream, GetSvWindowData(oForm));

                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    oFStream.Close();
                    return;
                }
                oFStream.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuRetrieveFromFileClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveFromFile();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuRetrieveFromNetworkClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateStatusLogin("Getting user settings...", "", false, false);
                // The buffer is reset to null before the request, so the retrieval begins without
                // earlier buffered data.
                PRI_oBuffer = null;
                GetUserSettings(RetrieveOptions.Retrieve);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void RetrieveFromNetworkInterim(bool bDoNotKill)
        {
            try
            {
                // Public entry point for the private RetrieveFromNetwork, which would otherwise
                // default bDoNotKill to false.
                RetrieveFromNetwork(bDoNotKill);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        } 

        private void RetrieveFromNetwork(bool bDoNotKill = false)
        {
            try
            {
                // The action chosen here is passed to RetrieveWindows along with HideLaunchBar.
                // With CloseAllBefore off, open windows are unmarked rather than closed.
                Action oCompleteCloseAllWindows;
                if (AppMain.PUB_oGlobalOptions.CloseAllBefore)
                {
                    oCompleteCloseAllWindows = CloseAllWindows;
                }
                else
                {
                    oCompleteCloseAllWindows = UnmarkAllWindows;
                }
                RetrieveWindows(oCompleteCloseAllWindows, HideLaunchBar, bDoNotKill);
                // ReopenWindows works on PRI_oSvAppData by reference after RetrieveWindows
                // returns, with both flags true. Activate then brings the main frame forward, and
                // the success message is reached only when no earlier step throws.
                ReopenWindows(ref PRI_oSvAppData, true, true);
                Activate();
                UpdateStatusLogin("Successfully retrieved user settings...", "", false, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void RetrieveFromFile()
        {
            try
            {
                OpenFileDialog oDialog;
                // The action stays null when CloseAllBefore is off, unlike RetrieveFromNetwork,
                // which passes UnmarkAllWindows in that case.
                Action oCompleteCloseAllWindows = null;

                oDialog = new OpenFileDialog();
                oDialog.Filter = "Welteno Files(*.rmc)|*.rmc";
                // Cancelling the dialog returns before any window is touched.
                if (oDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (AppMain.PUB_oGlobalOptions.CloseAllBefore)
                {
                    oCompleteCloseAllWindows = CloseAllWindows;
                }

                // The chosen path and the close action go to the RetrieveFromFile overload that
                // takes both.
                RetrieveFromFile(oDialog.FileName, oCompleteCloseAllWindows);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

    }
}
