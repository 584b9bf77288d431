using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace com.welteno.gallero
{
    /// <summary>
    /// The class which holds the application level settings.
    /// </summary>
    [Serializable()]
    public class GlobalOptions : ICloneable, IExtractable
    {
        #region Private variables

        // General options
        private Font PRI_oGridFont;
        /// <summary>
        /// Field order has no effect on the exported list, which follows the public properties
        /// instead. The class is marked Serializable, so binary serialization writes these private
        /// fields by name. Renaming a field changes that serialized form independently of the
        /// property list.
        /// </summary>
        private Color PRI_oBidColor;
        private Color PRI_oAskColor;
        private bool PRI_bPullOrderConf;
        private bool PRI_bExitPositionConf;
        private bool PRI_bConfirmOrderConf;
        private bool PRI_bConfirmCloseWindow;
        private bool PRI_bPullOrderConfOB;
        private int PRI_iFillAlertStayDelay;
        private int PRI_iRMSWarningStayDelay;
        private int PRI_iAdminAlertStayDelay;
        private int PRI_iOrderAlertStayDelay;
        private int PRI_iPlaceOrderAlertStayDelay;
        private bool PRI_bOrderAlertSuppress;
        private bool PRI_bPlaceOrderAlertSuppress;
        private bool PRI_bRMSWarningSuppress;
        private bool PRI_bFillAlertSuppress;
        private bool PRI_bSuppressScrollbars;
        private bool PRI_bResizeChildren;
        private bool PRI_bDeleteContractConf;
        private int PRI_iMinColWidthGrid;
        private byte PRI_iFillAlertStack;
        private byte PRI_iRMSWarningStack;
        private byte PRI_iAdminAlertStack;
        private byte PRI_iOrderAlertStack;
        private byte PRI_iPlaceOrderAlertStack;
        private bool PRI_bCloseAllBefore;
        private bool PRI_bShowOrderStatusMain;
        private bool PRI_bShowOrderStatusOB;
        private bool PRI_bMakeAsChild;
        private string PRI_sFillAlertSound;
        private string PRI_sRMSWarningSound;
        private string PRI_sOrderAlertSound;
        private string PRI_sAdminAlertSound;
        private string PRI_sPlaceOrderAlertSound;
        private string PRI_sSentimentAlertSound;
        private string PRI_sLowSentimentAlertSound;
        private string PRI_sRejOrderAlertSound;
        private string PRI_sRejAtExchOrderAlertSound;
        private string PRI_sCancelOrderAlertSound;
        private string PRI_sLEDYellowAlertSound;
        private string PRI_sRMSThBrAlertSound;
        private string PRI_sRMSThBrWarningSound;
        private bool PRI_bBindPOToQB;
        private double PRI_dAlertQL;
        private double PRI_dWarningQL;
        private bool PRI_bSuppressExceptionAlert;
        private bool PRI_bPolled;
        private int PRI_iPollFreq;
        private int PRI_iMaxUpdates;
        private bool PRI_bPolledOB;
        private int PRI_iPollFreqOB;
        private int PRI_iMaxUpdatesOB;
        private bool PRI_bHideSizes;
        private bool PRI_bDisableTips;
        private bool PRI_bDisplayMessageRates;
        private int PRI_iRatePeriod1;
        private int PRI_iRatePeriod2;
        private int PRI_iRatePeriod3;
        private bool PRI_bRatePeriod1;
        private bool PRI_bRatePeriod2;
        private bool PRI_bRatePeriod3;
        private bool PRI_bShowSystemName;
        private bool PRI_bShowMarketModeOp;
        private bool PRI_bPolledCH;
        private int PRI_iPollFreqCH;
        private int PRI_iMaxUpdatesCH;
        private Color PRI_oRiskPositiveColorCH;
        private Color PRI_oRiskZeroColorCH;
        private Color PRI_oRiskNegativeColorCH;
        private Color PRI_oAvgOpenFillPriceColorCH;
        private bool PRI_bAutoSetDefaultQty;
        private bool PRI_bRetainDrawings;
        private HistColor PRI_oHistogramColor;
        private Color PRI_HistogramColorStart;
        private Color PRI_HistogramColorEnd;
        private string PRI_sLangCode;
        private bool PRI_bDefaultLngSelected;
        private bool PRI_bAdaptivePerformance;
        private bool PRI_bRecommendedPerf;
        private bool PRI_bWarnIfOrdersOrPositions;
        private bool PRI_bRecommendedNewWindowBehavior;
        private bool PRI_bHighlightBracket;
        private Color PRI_oBracketEntryColor;
        private Color PRI_oBracketStopColor;
        private Color PRI_oBracketTargetColor;
        private bool PRI_bSaveLoginInfo;
        private Color PRI_oHighSentimentRowColor;
        private Color PRI_oNegativeSentimentRowColor;
        private bool PRI_bAutoUpdate;
        private double PRI_dAlertOPL;
        private double PRI_dWarningOPL;
        private double PRI_dAlertPL;
        private double PRI_dWarningPL;
        private string PRI_sSearchScope;
        private byte PRI_iAutoLiqAlertStack;
        private int PRI_iAutoLiqAlertStayDelay;
        private string PRI_sAutoLiqAlertSound;
        private bool PRI_bDecimalPricesOnly;
        private bool PRI_bFullScreenControls;
        private bool PRI_bPriceAlertSuppress;
        private byte PRI_iPriceAlertStack;
        private int PRI_iPriceAlertStayDelay;
        private string PRI_sPriceUpAlertSound;
        private string PRI_sPriceDownAlertSound;
        private bool PRI_bShowUserInfoMain;
        private bool PRI_bShowSysInfoMain;
        private Color PRI_oNegativeColor;
        private bool PRI_bHotRefreshWindow;
        private System.Windows.Forms.Keys PRI_oHotRefreshWindow;
        private bool PRI_bKeepSelection;
        private bool PRI_bSLAlertSuppress;

        private Color PRI_oTickNegativeColor;
        private Color PRI_oTickPositiveColor;
        private Color PRI_oHighColor;
        private Color PRI_oLowColor;
        private Color PRI_oNetChangeNegativeColor;
        private Color PRI_oNetChangePositiveColor;

        // Quote Board Mini settings
        private Color PRI_oTickNegativeColorMQ;
        private Color PRI_oTickPositiveColorMQ;
        private Color PRI_oHighColorMQ;
        private Color PRI_oLowColorMQ;
        private Color PRI_oNetChangeNegativeColorMQ;
        private Color PRI_oNetChangePositiveColorMQ;

        // Order actions keys
        private bool PRI_bHotCancelWO;
        private System.Windows.Forms.Keys PRI_oHotCancelWO;
        private bool PRI_bHotCancelWOAndExit;
        private System.Windows.Forms.Keys PRI_oHotCancelWOAndExit;
        private bool PRI_bHotToolbarMenu;
        private System.Windows.Forms.Keys PRI_oHotToolbarMenu;
        private bool PRI_bHotRowContextMenu;
        private System.Windows.Forms.Keys PRI_oHotRowContextMenu;
        private bool PRI_bHotSHSymbolTree;
        private System.Windows.Forms.Keys PRI_oHotSHSymbolTree;
        private bool PRI_bHotPullOrder;
        private System.Windows.Forms.Keys PRI_oHotPullOrder;
        private bool PRI_bHotSHWorkingOrders;
        private System.Windows.Forms.Keys PRI_oHotSHWorkingOrders;
        private bool PRI_bHotExitPosition;
        private System.Windows.Forms.Keys PRI_oHotExitPosition;
        private bool PRI_bHotSHFills;
        private System.Windows.Forms.Keys PRI_oHotSHFills;
        private bool PRI_bHotInsertRow;
        private System.Windows.Forms.Keys PRI_oHotInsertRow;
        private bool PRI_bHotInsertLabel;
        private System.Windows.Forms.Keys PRI_oHotInsertLabel;
        private bool PRI_bHotDeleteRow;
        private System.Windows.Forms.Keys PRI_oHotDeleteRow;
        private bool PRI_bHotColContMenu;
        private System.Windows.Forms.Keys PRI_oHotColContMenu;
        private bool PRI_bHotColAddRemove;
        private System.Windows.Forms.Keys PRI_oHotColAddRemove;
        private bool PRI_bHotColSizeFit;
        private System.Windows.Forms.Keys PRI_oHotColSizeFit;
        private bool PRI_bHotColSizeContent;
        private System.Windows.Forms.Keys PRI_oHotColSizeContent;
        private bool PRI_bHotColSizeHeader;
        private System.Windows.Forms.Keys PRI_oHotColSizeHeader;
        private bool PRI_bModPlaceOrder;
        private System.Windows.Forms.Keys PRI_oModPlaceOrder;

        // Ordering keys
        private bool PRI_bHotBuyLim;
        private System.Windows.Forms.Keys PRI_oHotBuyLim;
        private bool PRI_bHotSellLim;
        private System.Windows.Forms.Keys PRI_oHotSellLim;
        private bool PRI_bHotBuyMkt;
        private System.Windows.Forms.Keys PRI_oHotBuyMkt;
        private bool PRI_bHotSellMkt;
        private System.Windows.Forms.Keys PRI_oHotSellMkt;
        private bool PRI_bHotSizeUp;
        private System.Windows.Forms.Keys PRI_oHotSizeUp;
        private bool PRI_bHotSizeDown;
        private System.Windows.Forms.Keys PRI_oHotSizeDown;
        private bool PRI_bHotPriceUp;
        private System.Windows.Forms.Keys PRI_oHotPriceUp;
        private bool PRI_bHotPriceDown;
        private System.Windows.Forms.Keys PRI_oHotPriceDown;
        private bool PRI_bHotQtyOB;
        private System.Windows.Forms.Keys PRI_oHotQtyOB;

        // Order Book keys
        private bool PRI_bHotCanAllOB;
        private System.Windows.Forms.Keys PRI_oHotCanAllOB;
        private bool PRI_bHotCanFltnOB;
        private System.Windows.Forms.Keys PRI_oHotCanFltnOB;
        private bool PRI_bHotRevPosOB;
        private System.Windows.Forms.Keys PRI_oHotRevPosOB;
        private bool PRI_bHotBuyMktOB;
        private System.Windows.Forms.Keys PRI_oHotBuyMktOB;
        private bool PRI_bHotSellMktOB;
        private System.Windows.Forms.Keys PRI_oHotSellMktOB;
        private bool PRI_bHotJoinBidOB;
        private System.Windows.Forms.Keys PRI_oHotJoinBidOB;
        private bool PRI_bHotJoinAskOB;
        private System.Windows.Forms.Keys PRI_oHotJoinAskOB;
        private bool PRI_bHotJoinAskBidOB;
        private System.Windows.Forms.Keys PRI_oHotJoinAskBidOB;
        private bool PRI_bHotBuyAskOB;
        private System.Windows.Forms.Keys PRI_oHotBuyAskOB;
        private bool PRI_bHotSellBidOB;
        private System.Windows.Forms.Keys PRI_oHotSellBidOB;
        private bool PRI_bHotCenterLTP;
        private System.Windows.Forms.Keys PRI_oHotCenterLTP;

        // Order Book settings
        private bool PRI_bModifyPriceConfOB;
        private bool PRI_bAutoCenterOB;
        private int PRI_iAutoCenterOB;
        private Color PRI_oLTPColor;
        private Color PRI_oBestBuyColor;
        private Color PRI_oBestSellColor;
        private Color PRI_oAvgFillColor;
        private Color PRI_oInactivePriceColor;
        private Color PRI_oSettlementColor;
        private Color PRI_oIndicatorPriceColor;
        private Color PRI_oOptionsBoardBidColor;
        private Color PRI_oOptionsBoardAskColor;
        private bool PRI_bShowSettlementOB;
        private Color PRI_oLeanPriceColor;
        private bool PRI_bShowLeanPriceOB;
        private Color PRI_oVwapColor;
        private bool PRI_bShowVwapOB;
        private Color PRI_oMPHistColor;
        private Color PRI_oMPVAColor;
        private Color PRI_oMPPOCColor;
        private Color PRI_oMPvPOCColor;
        private Color PRI_oMPOpenColor;

        // Alert color ranges
        private double PRI_dHighLossFrom;
        private double PRI_dHighLossTo;
        private double PRI_dModerateFrom;
        private double PRI_dModerateTo;
        private double PRI_dProfitFrom;
        private double PRI_dProfitTo;
        private double PRI_dHighLossFromAB;
        private double PRI_dHighLossToAB;
        private double PRI_dModerateFromAB;
        private double PRI_dModerateToAB;
        private double PRI_dProfitFromAB;
        private double PRI_dProfitToAB;
        private double PRI_dHighLossFromNOV;
        private double PRI_dHighLossToNOV;
        private double PRI_dModerateFromNOV;
        private double PRI_dModerateToNOV;
        private double PRI_dProfitFromNOV;
        private double PRI_dProfitToNOV;
        private double PRI_dHighLossFromAM;
        private double PRI_dHighLossToAM;
        private double PRI_dModerateFromAM;
        private double PRI_dModerateToAM;
        private double PRI_dProfitFromAM;
        private double PRI_dProfitToAM;
        private double PRI_dHighLossFromSM;
        private double PRI_dHighLossToSM;
        private double PRI_dModerateFromSM;
        private double PRI_dModerateToSM;
        private double PRI_dProfitFromSM;
        private double PRI_dProfitToSM;
        private double PRI_dFrequency;
        private int PRI_iHighLossFreq;
        private int PRI_iModerateFreq;
        private int PRI_iProfitFreq;

        // Alert colors
        private Color PRI_oHighLossColor;
        private Color PRI_oModerateColor;
        private Color PRI_oProfitColor;

        // Alert no position color
        private Color PRI_oHighLossNoPosColor;

        // Status colors
        private Color PRI_oNeutralColor;
        private Color PRI_oBuyColor;
        private Color PRI_oSellColor;
        private Color PRI_oFilledColor;
        private Color PRI_oCancelledColor;
        private Color PRI_oRejectedColor;
        private Color PRI_oStoppedColor;
        private Color PRI_oFailedColor;
        private Color PRI_oFillBuyColor;
        private Color PRI_oFillSellColor;
        private Color PRI_oBorrowableColor;
        private Color PRI_oNotBorrowableColor;
        private Color PRI_oTradedBeforeTimeColor;
        private Color PRI_oTradedAtTimeColor;
        private Color PRI_oTradedAfterTimeColor;
        private int PRI_iTradeHistoryInterval;

        private Color PRI_oNetQtyPositiveColor;
        private Color PRI_oNetQtyNegativeColor;
        private Color PRI_oNetQtyZeroColor;
        private Color PRI_oRMSAccountColor;
        private Color PRI_oRMSSymbolColor;
        private Color PRI_oInactiveAreaColor;
        private Color PRI_oInactiveAccountColor;

        /** When true it will auto remove inactive accounts from Risk Manager. */
        private bool PRI_bHideInactriveAccounts;

        /** Completed order statuses. */
        private Color PRI_oPFBCColor;
        private Color PRI_oPFBRColor;
        private Color PRI_oPFBFColor;
        private Color PRI_oTUIColor;

        // Separators
        private char PRI_cSymbolSeparator;
        private bool PRI_bHideSpreadPos;

        // Other settings
        private bool PRI_bExitAppConf;
        private bool PRI_bSaveSettings;

        // Grid color
        private Color PRI_oGridColor;

        // Misc
        private bool PRI_bHideFocusOnQty;
        private bool PRI_bCloseWhenDone;

        // AutoLiq alerts
        private bool PRI_bAutoLiqAlertSuppress;
        private bool PRI_bAutoLiqEarlyWarningSuppress;

        // Split volume colors.
        private Color PRI_oBidVolumeColor;
        private Color PRI_oAskVolumeColor;

        #endregion

        #region IExtractable Members

        /// <summary>
        /// Extract application level options to an arraylist.
        /// </summary>
        /// <returns></returns>
        public ArrayList ExtractProps()
        {
            // Builds a positional snapshot of every public property. The reading happens between
            // GlobalOptionsToBase and GlobalOptionsToAdaptive.
            try
            {
                // The list gets one entry per public property, in the positions InstillProps
                // expects.
                ArrayList oList = new ArrayList();
                // GetType returns the runtime type. An instance of a derived class therefore
                // exports that class's properties as well, and its list does not line up position
                // for position with a plain GlobalOptions.
                Type sType = this.GetType();
                // Positions in the list follow the order in which GetProperties returns this
                // type's public properties. InstillProps maps entries back by that same index.
                // Adding, removing, renaming or moving a public property can shift every later
                // position, so a list saved before such a change lands on the wrong properties
                // when it is restored. Browsable, Category, Description and DisplayName play no
                // part in this: properties hidden from the grid are exported like the rest.
                PropertyInfo[] oProps = sType.GetProperties();
                // The values are read after GlobalOptionsToBase has run on this instance with
                // false as its second argument. The list therefore holds the state that call
                // leaves behind, not the state the caller last saw.
                OmneConnDetails.GlobalOptionsToBase(this, false);
                foreach (PropertyInfo pi in oProps)
                {
                    // GetValue boxes the Color, Keys, bool, byte, char, int and double values, so
                    // later changes to this object do not alter those entries. Font and string
                    // entries refer to the same instances this object holds. Every getter here
                    // only returns its field, so nothing is converted on the way out, including
                    // MaxUpdates.
                    oList.Add(pi.GetValue(this, null));
                }
                // GlobalOptionsToAdaptive runs only after every property has been read. If
                // GetValue throws partway through, control goes to the catch and this call is
                // skipped. The instance is then left in the state GlobalOptionsToBase put it in.
                OmneConnDetails.GlobalOptionsToAdaptive(this);
                return oList;
            }
            catch (Exception e)
            {
                // Any exception is logged and null is returned instead of a partial list. Callers
                // have to check for null before saving the result. Passing that null straight to
                // InstillProps throws inside its try, which is logged and leaves every property
                // unchanged.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Instill(assign) properties from an arraylist to the global optioins object.
        /// </summary>
        /// <param name="oList"></param>
        public void InstillProps(ArrayList oList)
        {
            // Restores a list produced by ExtractProps, with entry i going to the property at
            // position i. Entries are applied one at a time through the setters. A few settings
            // are then adjusted from others, and GlobalOptionsToAdaptive runs again for the
            // application-wide instance only.
            try
            {
                // Runtime type again, so the positions match the ones ExtractProps produced for an
                // object of the same type.
                Type sType = this.GetType();
                PropertyInfo[] oProps = sType.GetProperties();
                // A list shorter than the property count is accepted, and properties past its end
                // keep the values they already had. For example, 200 entries against 210
                // properties leave the last 10 untouched. An empty list assigns nothing but still
                // runs the adjustments below. A null list throws on Count; the exception is caught
                // and logged, and no property changes.
                for (int i = 0; i < oList.Count; i++)
                {
                    // A list longer than the property count stops at the first extra entry. This
                    // is a return, not a break, so the extra entries are dropped. The
                    // RecommendedPerf, RecommendedNewWindowBehavior and GlobalOptionsToAdaptive
                    // steps below are also not run for such a list.
                    if (i >= oProps.Length) { return; }
                    // Each value goes through its property's setter, so MaxUpdates rescales here
                    // exactly as it does on any other set. If an entry's runtime type does not fit
                    // its property, SetValue throws; an int where a byte is expected is one case.
                    // The catch then logs the error. Properties before that index keep their new
                    // values, while the rest of the list and every step below are skipped. Nothing
                    // is rolled back.
                    oProps[i].SetValue(this, oList[i], null);
                }

                // This is checked after the loop, so it sees the RecommendedPerf value just
                // restored, wherever that property sits in the list.
                if (!RecommendedPerf)
                {
                    // When RecommendedPerf is false after the restore, the chart polling settings
                    // from the list are replaced by fixed values: 4 for MaxUpdatesCH and 250 for
                    // PollFrequencyCH. Whatever the list carried for those two properties is
                    // discarded.
                    MaxUpdatesCH = 4;
                    PollFrequencyCH = 250;
                }

                // A restored RecommendedNewWindowBehavior of false forces MakeAsChild to false,
                // overriding the MakeAsChild entry from the list. When it is true, MakeAsChild
                // keeps the list's value.
                if (!RecommendedNewWindowBehavior) MakeAsChild = false;

                // GlobalOptions declares no == operator, so this is a reference comparison. The
                // block runs only when restoring into the very instance held in
                // AppMain.PUB_oGlobalOptions, not into a clone or any other copy.
                if (this == AppMain.PUB_oGlobalOptions)
                {
                    // Runs after the two adjustments above, so it sees the forced chart polling
                    // values and the forced MakeAsChild.
                    OmneConnDetails.GlobalOptionsToAdaptive(this);

                    // All three conditions must hold: inactive accounts are not hidden, login has
                    // completed, and AccountsResponse.RqInactiveSent is false. Restoring options
                    // before login completes does not reach the call below.
                    if (!HideInactiveAccounts && AppMain.PUB_bLoginComplete && !AccountsResponse.RqInactiveSent)
                    {
                        Preferences.ShowRestartOptionIfRequired();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown. A caller cannot tell from the call itself
                // whether the list was applied in full.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region General settings

        /// <summary>
        /// Gets or sets the font used by the grids.
        /// </summary>
        [Browsable(false), Category("General"), Description("Font used by the grids.")]
        public Font GridFont
        {
            get { return this.PRI_oGridFont; }
            // Font is a reference type. ExtractProps, Clone and this setter all share the instance
            // rather than copy it. Browsable(false) hides the property from the grid, but it is
            // still exported and restored with the others.
            set { this.PRI_oGridFont = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a bid(buy) window.
        /// </summary>
        [Category("General"), Description("Backcolor of a bid(buy) window.")]
        public Color BidColor
        {
            get { return this.PRI_oBidColor; }
            // Color is a struct, so the value is copied in and out, and a field never assigned
            // holds Color.Empty. Color properties without Browsable(false) appear in the property
            // grid under their Category and Description.
            set { this.PRI_oBidColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of an ask(sell) window.
        /// </summary>
        [Category("General"), Description("Backcolor of an ask(sell) window.")]
        public Color AskColor
        {
            get { return this.PRI_oAskColor; }
            set { this.PRI_oAskColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a buy order row in order book and working orders. 
        /// </summary>
        [Category("Working Orders and Fills"), Description("Backcolor of a buy order row.")]
        public Color BuyColor
        {
            get { return this.PRI_oBuyColor; }
            set { this.PRI_oBuyColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a sell order row in order book and working orders. 
        /// </summary>
        [Category("Working Orders and Fills"), Description("Backcolor of a sell order row.")]
        public Color SellColor
        {
            get { return this.PRI_oSellColor; }
            set { this.PRI_oSellColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a rejected order row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a rejected order row.")]
        public Color RejectedOrderColor
        {
            get { return this.PRI_oRejectedColor; }
            set { this.PRI_oRejectedColor = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the bid/ask price/size cell if it is increased compared to the last value.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor of the bid/ask price/size cell if it is increased compared to the last value.")]
        public Color HighColor
        {
            get { return this.PRI_oHighColor; }
            set { this.PRI_oHighColor = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the bid/ask price/size cell if it is decreased compared to the last value.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor of the bid/ask price/size cell if it is decreased compared to the last value.")]
        public Color LowColor
        {
            get { return this.PRI_oLowColor; }
            set { this.PRI_oLowColor = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the bid/ask price/size cell if it is not changed compared to the last value.
        /// </summary>
        [Browsable(false), Category("Quote Board"), Description("Forecolor of the bid/ask price/size cell if it is not changed compared to the last value.")]
        public Color NeutralColor
        {
            get { return this.PRI_oNeutralColor; }
            set { this.PRI_oNeutralColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the last price cell in the order book.
        /// </summary>
        [Category("Order Book"), Description("Backcolor of the last price cell.")]
        public Color LastPriceColor
        {
            get { return this.PRI_oLTPColor; }
            set { this.PRI_oLTPColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the best buy price cells in the order book.
        /// </summary>
        [Category("Order Book"), Description("Backcolor of the best buy price cells.")]
        public Color BestBuyColor
        {
            get { return this.PRI_oBestBuyColor; }
            set { this.PRI_oBestBuyColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the best sell price cells in the order book.
        /// </summary>
        [Category("Order Book"), Description("Backcolor of the best sell price cells.")]
        public Color BestSellColor
        {
            get { return this.PRI_oBestSellColor; }
            set { this.PRI_oBestSellColor = value; }
        }

        /// <summary>
        /// Gets or sets the basic color shade of the histogram.
        /// </summary>
        [Browsable(false), Category("Order Book"), Description("The basic color shade of the histogram.")]
        public HistColor HistogramColor
        {
            get { return this.PRI_oHistogramColor; }
            // Exported and restored like the other properties even though it is hidden from the
            // grid. The matching list entry must be a HistColor, or SetValue throws during
            // InstillProps.
            set { this.PRI_oHistogramColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the position row if the net quantity is positive.
        /// </summary>
        [Category("Positions"), Description("Backcolor of the position row if the net quantity is positive.")]
        public Color NetQuantityPositiveColor
        {
            get { return this.PRI_oNetQtyPositiveColor; }
            set { this.PRI_oNetQtyPositiveColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the position row if the net quantity is negative.
        /// </summary>
        [Category("Positions"), Description("Backcolor of the position row if the net quantity is negative.")]
        public Color NetQuantityNegativeColor
        {
            get { return this.PRI_oNetQtyNegativeColor; }
            set { this.PRI_oNetQtyNegativeColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the position row if the net quantity is zero.
        /// </summary>
        [Category("Positions"), Description("Backcolor of the position row if the net quantity is zero.")]
        public Color NetQuantityZeroColor
        {
            get { return this.PRI_oNetQtyZeroColor; }
            set { this.PRI_oNetQtyZeroColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the account rows.
        /// </summary>
        [Category("Edit Risk Params"), Description("Backcolor of the account rows.")]
        public Color AccountColor
        {
            get { return this.PRI_oRMSAccountColor; }
            set { this.PRI_oRMSAccountColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the product rows.
        /// </summary>
        [Category("Edit Risk Params"), Description("Backcolor of the product rows.")]
        public Color ProductColor
        {
            get { return this.PRI_oRMSSymbolColor; }
            set { this.PRI_oRMSSymbolColor = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor used by the grids.
        /// </summary>
        [Browsable(false), Category("General"), Description("Forecolor used by the grids.")]
        public Color GridColor
        {
            get { return this.PRI_oGridColor; }
            set { this.PRI_oGridColor = value; }
        }

        /// <summary>
        /// When true will prompt user before pulling an order.
        /// </summary>
        [Browsable(false)]
        public bool PullOrderConfirmation
        {
            get { return this.PRI_bPullOrderConf; }
            set { this.PRI_bPullOrderConf = value; }
        }

        /// <summary>
        /// When true will prompt user before exiting a position.
        /// </summary>
        [Browsable(false)]
        public bool ExitPositionConfirmation
        {
            get { return this.PRI_bExitPositionConf; }
            set { this.PRI_bExitPositionConf = value; }
        }

        /// <summary>
        /// When true, will prompt user to confirm placement of a new order.
        /// </summary>
        [Browsable(false)]
        public bool ConfirmOrderConfirmation
        {
            get { return this.PRI_bConfirmOrderConf; }
            set { this.PRI_bConfirmOrderConf = value; }
        }

        /// <summary>
        /// Gets or sets the alert stay delay for the fill alerts.
        /// </summary>
        [Browsable(false)]
        public int FillAlertStayDelay
        {
            get { return this.PRI_iFillAlertStayDelay; }
            // Stored as given. Nothing here rejects zero or negative values, and the same is true
            // of the other StayDelay properties.
            set { this.PRI_iFillAlertStayDelay = value; }
        }

        /// <summary>
        /// Gets or sets the stay delay for the RMS warning alerts.
        /// </summary>
        [Browsable(false)]
        public int RMSWarningStayDelay
        {
            get { return this.PRI_iRMSWarningStayDelay; }
            set { this.PRI_iRMSWarningStayDelay = value; }
        }

        /// <summary>
        /// Gets or sets the stay delay for the admin alerts.
        /// </summary>
        [Browsable(false)]
        public int AdminAlertStayDelay
        {
            get { return this.PRI_iAdminAlertStayDelay; }
            set { this.PRI_iAdminAlertStayDelay = value; }
        }

        /// <summary>
        /// When true it will not show the RMS Warning alert window.
        /// </summary>
        [Browsable(false)]
        public bool SuppressRMSWarning
        {
            get { return this.PRI_bRMSWarningSuppress; }
            set { this.PRI_bRMSWarningSuppress = value; }
        }

        /// <summary>
        /// When true it will not show the fill alert.
        /// </summary>
        [Browsable(false)]
        public bool SuppressFillAlert
        {
            get { return this.PRI_bFillAlertSuppress; }
            set { this.PRI_bFillAlertSuppress = value; }
        }

        /// <summary>
        /// Gets or sets the default column width for the grid.
        /// </summary>
        [Browsable(false)]
        public int GridMinColWidth
        {
            get { return this.PRI_iMinColWidthGrid; }
            set { this.PRI_iMinColWidthGrid = value; }
        }

        /// <summary>
        /// When true will suppress the scrollbars for all grids.
        /// </summary>
        [Browsable(false)]
        public bool SuppressScrollBars
        {
            get { return this.PRI_bSuppressScrollbars; }
            set { this.PRI_bSuppressScrollbars = value; }
        }

        /// <summary>
        /// When true will resize the windows(children) in the minimized state.
        /// </summary>
        [Browsable(false)]
        public bool ResizeChildren
        {
            get { return this.PRI_bResizeChildren; }
            set { this.PRI_bResizeChildren = value; }
        }

        /// <summary>
        /// When true will confirm before deleting a contract.
        /// </summary>
        [Browsable(false)]
        public bool DeleteContractConfirmation
        {
            get { return this.PRI_bDeleteContractConf; }
            set { this.PRI_bDeleteContractConf = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of fill alert window.
        /// </summary>
        [Browsable(false)]
        public byte FillAlertStack
        {
            get { return this.PRI_iFillAlertStack; }
            // Declared as byte, so the restored list entry must be a byte: an int entry makes
            // SetValue throw in InstillProps. The range is 0 to 255. The same holds for the other
            // Stack properties.
            set { this.PRI_iFillAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of RMS warning alert window.
        /// </summary>
        [Browsable(false)]
        public byte RMSWarningStack
        {
            get { return this.PRI_iRMSWarningStack; }
            set { this.PRI_iRMSWarningStack = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of admin alert window.
        /// </summary>
        [Browsable(false)]
        public byte AdminAlertStack
        {
            get { return this.PRI_iAdminAlertStack; }
            set { this.PRI_iAdminAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the alert stay delay for the order alerts.
        /// </summary>
        [Browsable(false)]
        public int OrderAlertStayDelay
        {
            get { return this.PRI_iOrderAlertStayDelay; }
            set { this.PRI_iOrderAlertStayDelay = value; }
        }

        /// <summary>
        /// When true it will not show the order alerts.
        /// </summary>
        [Browsable(false)]
        public bool SuppressOrderAlert
        {
            get { return this.PRI_bOrderAlertSuppress; }
            set { this.PRI_bOrderAlertSuppress = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of order alerts.
        /// </summary>
        [Browsable(false)]
        public byte OrderAlertStack
        {
            get { return this.PRI_iOrderAlertStack; }
            set { this.PRI_iOrderAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a filled order row in completed orders.
        /// </summary>
        [Browsable(false), Category("Completed Orders"), Description("Backcolor of a filled order row.")]
        public Color FilledOrderColor
        {
            get { return this.PRI_oFilledColor; }
            set { this.PRI_oFilledColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a cancelled order row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a cancelled order row.")]
        public Color CancelledOrderColor
        {
            get { return this.PRI_oCancelledColor; }
            set { this.PRI_oCancelledColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a stopped order row in completed orders.
        /// </summary>
        [Browsable(false), Category("Completed Orders"), Description("Backcolor of a stopped order row.")]
        public Color StoppedOrderColor
        {
            get { return this.PRI_oStoppedColor; }
            set { this.PRI_oStoppedColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a failed order row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a failed order row.")]
        public Color FailedOrderColor
        {
            get { return this.PRI_oFailedColor; }
            set { this.PRI_oFailedColor = value; }
        }

        /// <summary>
        /// gets or sets the location of the fill alert sound file.
        /// </summary>
        [Browsable(false)]
        public string FillAlertSound
        {
            get { return this.PRI_sFillAlertSound; }
            // Holds whatever string is assigned, null included. A null entry in a restored list
            // sets null here, and the same applies to the other sound paths.
            set { this.PRI_sFillAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the RMS warning alert sound file.
        /// </summary>
        [Browsable(false)]
        public string RMSWarningSound
        {
            get { return this.PRI_sRMSWarningSound; }
            set { this.PRI_sRMSWarningSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the order alert sound file.
        /// </summary>
        [Browsable(false)]
        public string OrderAlertSound
        {
            get { return this.PRI_sOrderAlertSound; }
            set { this.PRI_sOrderAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the admin alert sound file.
        /// </summary>
        [Browsable(false)]
        public string AdminAlertSound
        {
            get { return this.PRI_sAdminAlertSound; }
            set { this.PRI_sAdminAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the from value for High Loss openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossFrom
        {
            get { return this.PRI_dHighLossFrom; }
            // Stored as given. Nothing in this class checks that From is not above To, or that the
            // High Loss, Moderate and Profit ranges do not overlap. The same holds for the AB,
            // NOV, AM and SM sets.
            set { this.PRI_dHighLossFrom = value; }
        }

        /// <summary>
        /// Gets or sets the to value for High Loss openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossTo
        {
            get { return this.PRI_dHighLossTo; }
            set { this.PRI_dHighLossTo = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Moderate openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateFrom
        {
            get { return this.PRI_dModerateFrom; }
            set { this.PRI_dModerateFrom = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Moderate openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateTo
        {
            get { return this.PRI_dModerateTo; }
            set { this.PRI_dModerateTo = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Profit openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitFrom
        {
            get { return this.PRI_dProfitFrom; }
            set { this.PRI_dProfitFrom = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Profit openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitTo
        {
            get { return this.PRI_dProfitTo; }
            set { this.PRI_dProfitTo = value; }
        }

        /// <summary>
        /// Gets or sets the alerting frequency for High Loss openPL alert.
        /// </summary>
        [Browsable(false)]
        public int HighLossFreq
        {
            get { return this.PRI_iHighLossFreq; }
            set { this.PRI_iHighLossFreq = value; }
        }

        /// <summary>
        /// Gets or sets the alerting frequency for Moderate openPL alert.
        /// </summary>
        [Browsable(false)]
        public int ModerateFreq
        {
            get { return this.PRI_iModerateFreq; }
            set { this.PRI_iModerateFreq = value; }
        }

        /// <summary>
        /// Gets or sets the alerting frequency for Profit openPL alert.
        /// </summary>
        [Browsable(false)]
        public int ProfitFreq
        {
            get { return this.PRI_iProfitFreq; }
            set { this.PRI_iProfitFreq = value; }
        }

        /// <summary>
        /// Gets or sets the alert color for High Loss openPL alert.
        /// </summary>
        [Category("RMS System"), Description("Color when the account is in its alert limit.")]
        public Color AlertColor
        {
            get { return this.PRI_oHighLossColor; }
            set { this.PRI_oHighLossColor = value; }
        }

        /// <summary>
        /// Gets or sets the alert color for Moderate openPL alert.
        /// </summary>
        [Category("RMS System"), Description("Color when the account is in its warning limit.")]
        public Color WarningColor
        {
            get { return this.PRI_oModerateColor; }
            set { this.PRI_oModerateColor = value; }
        }

        /// <summary>
        /// Gets or sets the alert color for Profit openPL alert.
        /// </summary>
        [Category("RMS System"), Description("Color when the account is in its normal limit.")]
        public Color NormalColor
        {
            get { return this.PRI_oProfitColor; }
            set { this.PRI_oProfitColor = value; }
        }

        /// <summary>
        /// When true will prompt user before pulling an order placed through a pod.
        /// </summary>
        [Browsable(false)]
        public bool PullOrderConfirmationOB
        {
            get { return this.PRI_bPullOrderConfOB; }
            set { this.PRI_bPullOrderConfOB = value; }
        }

        /// <summary>
        /// When true it will set the buy-sell symbol for pod.
        /// </summary>
        [Browsable(false)]
        public bool BindPlaceOrderToQB
        {
            get { return this.PRI_bBindPOToQB; }
            set { this.PRI_bBindPOToQB = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a filled buy order row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a filled buy order row.")]
        public Color FilledBuyOrderColor
        {
            get { return this.PRI_oFillBuyColor; }
            set { this.PRI_oFillBuyColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a filled sell order row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a filled sell order row.")]
        public Color FilledSellOrderColor
        {
            get { return this.PRI_oFillSellColor; }
            set { this.PRI_oFillSellColor = value; }
        }

        /// <summary>
        /// Gets or sets the frequency of notifications.
        /// </summary>
        [Browsable(false)]
        public double Frequency
        {
            get { return this.PRI_dFrequency; }
            set { this.PRI_dFrequency = value; }
        }

        /// <summary>
        /// When true will close all before creating a new one.
        /// </summary>
        [Browsable(false)]
        public bool CloseAllBefore
        {
            get { return this.PRI_bCloseAllBefore; }
            set { this.PRI_bCloseAllBefore = value; }
        }

        /// <summary>
        /// When true makes a Chart Tool window as a child of the Main.
        /// </summary>
        [Browsable(false)]
        public bool MakeAsChild
        {
            get { return this.PRI_bMakeAsChild; }
            // A value set here or restored from a list does not survive InstillProps when
            // RecommendedNewWindowBehavior ends up false.
            set { this.PRI_bMakeAsChild = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to buy lim/stop lim.
        /// </summary>
        [Browsable(false)]
        public bool HotBuyLimEnabled
        {
            get { return this.PRI_bHotBuyLim; }
            // The flag and HotBuyLimKey are separate properties and separate list entries.
            // Clearing the flag leaves the key value in place. The same pairing holds for every
            // Enabled and Key pair in this class.
            set { this.PRI_bHotBuyLim = value; }
        }

        /// <summary>
        /// Gets or sets the hot buy lim key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotBuyLimKey
        {
            get { return this.PRI_oHotBuyLim; }
            // Keys is a flags enum, so one value can combine a key code with modifier flags such
            // as Keys.Control. Nothing here stops two actions from being given the same key.
            set { this.PRI_oHotBuyLim = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to sell lim/mit.
        /// </summary>
        [Browsable(false)]
        public bool HotSellLimEnabled
        {
            get { return this.PRI_bHotSellLim; }
            set { this.PRI_bHotSellLim = value; }
        }

        /// <summary>
        /// Gets or sets the hot sell lim key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSellLimKey
        {
            get { return this.PRI_oHotSellLim; }
            set { this.PRI_oHotSellLim = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to buy mkt.
        /// </summary>
        [Browsable(false)]
        public bool HotBuyMktEnabled
        {
            get { return this.PRI_bHotBuyMkt; }
            set { this.PRI_bHotBuyMkt = value; }
        }

        /// <summary>
        /// Gets or sets the hot buy mkt key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotBuyMktKey
        {
            get { return this.PRI_oHotBuyMkt; }
            set { this.PRI_oHotBuyMkt = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to sell mkt.
        /// </summary>
        [Browsable(false)]
        public bool HotSellMktEnabled
        {
            get { return this.PRI_bHotSellMkt; }
            set { this.PRI_bHotSellMkt = value; }
        }

        /// <summary>
        /// Gets or sets the hot sell mkt key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSellMktKey
        {
            get { return this.PRI_oHotSellMkt; }
            set { this.PRI_oHotSellMkt = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to cancel working orders.
        /// </summary>
        [Browsable(false)]
        public bool HotCancelWOEnabled
        {
            get { return this.PRI_bHotCancelWO; }
            set { this.PRI_bHotCancelWO = value; }
        }

        /// <summary>
        /// Gets or sets the hot cancel working orders key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotCancelWOKey
        {
            get { return this.PRI_oHotCancelWO; }
            set { this.PRI_oHotCancelWO = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to cancel working orders and exit the position.
        /// </summary>
        [Browsable(false)]
        public bool HotCancelWOAndExitEnabled
        {
            get { return this.PRI_bHotCancelWOAndExit; }
            set { this.PRI_bHotCancelWOAndExit = value; }
        }

        /// <summary>
        /// Gets or sets the hot cancel working orders and exit the position key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotCancelWOAndExitKey
        {
            get { return this.PRI_oHotCancelWOAndExit; }
            set { this.PRI_oHotCancelWOAndExit = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to display chart toolbar menu.
        /// </summary>
        [Browsable(false)]
        public bool HotToolbarMenuEnabled
        {
            get { return this.PRI_bHotToolbarMenu; }
            set { this.PRI_bHotToolbarMenu = value; }
        }

        /// <summary>
        /// Gets or sets the hot chart toolbar menu key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotToolbarMenuKey
        {
            get { return this.PRI_oHotToolbarMenu; }
            set { this.PRI_oHotToolbarMenu = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to display chart row context menu.
        /// </summary>
        [Browsable(false)]
        public bool HotRowContextMenuEnabled
        {
            get { return this.PRI_bHotRowContextMenu; }
            set { this.PRI_bHotRowContextMenu = value; }
        }

        /// <summary>
        /// Gets or sets the hot chart row context menu key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotRowContextMenuKey
        {
            get { return this.PRI_oHotRowContextMenu; }
            set { this.PRI_oHotRowContextMenu = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to show symbol tree.
        /// </summary>
        [Browsable(false)]
        public bool HotSHSymbolTreeEnabled
        {
            get { return this.PRI_bHotSHSymbolTree; }
            set { this.PRI_bHotSHSymbolTree = value; }
        }

        /// <summary>
        /// Gets or sets the hot show symbol tree key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSHSymbolTreeKey
        {
            get { return this.PRI_oHotSHSymbolTree; }
            set { this.PRI_oHotSHSymbolTree = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to Pull Selected Order.
        /// </summary>
        [Browsable(false)]
        public bool HotPullOrderEnabled
        {
            get { return this.PRI_bHotPullOrder; }
            set { this.PRI_bHotPullOrder = value; }
        }

        /// <summary>
        /// Gets or sets the hot Pull Selected Order key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotPullOrderKey
        {
            get { return this.PRI_oHotPullOrder; }
            set { this.PRI_oHotPullOrder = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to show working orders.
        /// </summary>
        [Browsable(false)]
        public bool HotSHWorkingOrdersEnabled
        {
            get { return this.PRI_bHotSHWorkingOrders; }
            set { this.PRI_bHotSHWorkingOrders = value; }
        }

        /// <summary>
        /// Gets or sets the hot show working orders key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSHWorkingOrdersKey
        {
            get { return this.PRI_oHotSHWorkingOrders; }
            set { this.PRI_oHotSHWorkingOrders = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to exit position.
        /// </summary>
        [Browsable(false)]
        public bool HotExitPositionEnabled
        {
            get { return this.PRI_bHotExitPosition; }
            set { this.PRI_bHotExitPosition = value; }
        }

        /// <summary>
        /// Gets or sets the hot exit position key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotExitPositionKey
        {
            get { return this.PRI_oHotExitPosition; }
            set { this.PRI_oHotExitPosition = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to show fills.
        /// </summary>
        [Browsable(false)]
        public bool HotSHFillsEnabled
        {
            get { return this.PRI_bHotSHFills; }
            set { this.PRI_bHotSHFills = value; }
        }

        /// <summary>
        /// Gets or sets the hot show fills key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSHFillsKey
        {
            get { return this.PRI_oHotSHFills; }
            set { this.PRI_oHotSHFills = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to insert a new row.
        /// </summary>
        [Browsable(false)]
        public bool HotInsertRowEnabled
        {
            get { return this.PRI_bHotInsertRow; }
            set { this.PRI_bHotInsertRow = value; }
        }

        /// <summary>
        /// Gets or sets the hot insert row key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotInsertRowKey
        {
            get { return this.PRI_oHotInsertRow; }
            set { this.PRI_oHotInsertRow = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to insert a new label row.
        /// </summary>
        [Browsable(false)]
        public bool HotInsertLabelEnabled
        {
            get { return this.PRI_bHotInsertLabel; }
            set { this.PRI_bHotInsertLabel = value; }
        }

        /// <summary>
        /// Gets or sets the hot insert label key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotInsertLabelKey
        {
            get { return this.PRI_oHotInsertLabel; }
            set { this.PRI_oHotInsertLabel = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to delete(remove) a row.
        /// </summary>
        [Browsable(false)]
        public bool HotDeleteRowEnabled
        {
            get { return this.PRI_bHotDeleteRow; }
            set { this.PRI_bHotDeleteRow = value; }
        }

        /// <summary>
        /// Gets or sets the hot delete(remove) row key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotDeleteRowKey
        {
            get { return this.PRI_oHotDeleteRow; }
            set { this.PRI_oHotDeleteRow = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to display column right-click menu.
        /// </summary>
        [Browsable(false)]
        public bool HotColContMenuEnabled
        {
            get { return this.PRI_bHotColContMenu; }
            set { this.PRI_bHotColContMenu = value; }
        }

        /// <summary>
        /// Gets or sets the hot column right-click menu key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotColContMenuKey
        {
            get { return this.PRI_oHotColContMenu; }
            set { this.PRI_oHotColContMenu = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to show the Column Picker.
        /// </summary>
        [Browsable(false)]
        public bool HotColAddRemoveEnabled
        {
            get { return this.PRI_bHotColAddRemove; }
            set { this.PRI_bHotColAddRemove = value; }
        }

        /// <summary>
        /// Gets or sets the hot Column Picker key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotColAddRemoveKey
        {
            get { return this.PRI_oHotColAddRemove; }
            set { this.PRI_oHotColAddRemove = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to size to fit.
        /// </summary>
        [Browsable(false)]
        public bool HotColSizeFitEnabled
        {
            get { return this.PRI_bHotColSizeFit; }
            set { this.PRI_bHotColSizeFit = value; }
        }

        /// <summary>
        /// Gets or sets the hot size to fit key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotColSizeFitKey
        {
            get { return this.PRI_oHotColSizeFit; }
            set { this.PRI_oHotColSizeFit = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to size column to content.
        /// </summary>
        [Browsable(false)]
        public bool HotColSizeContentEnabled
        {
            get { return this.PRI_bHotColSizeContent; }
            set { this.PRI_bHotColSizeContent = value; }
        }

        /// <summary>
        /// Gets or sets the hot size column to content key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotColSizeContentKey
        {
            get { return this.PRI_oHotColSizeContent; }
            set { this.PRI_oHotColSizeContent = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to size column to header.
        /// </summary>
        [Browsable(false)]
        public bool HotColSizeHeaderEnabled
        {
            get { return this.PRI_bHotColSizeHeader; }
            set { this.PRI_bHotColSizeHeader = value; }
        }

        /// <summary>
        /// Gets or sets the hot size column to header key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotColSizeHeaderKey
        {
            get { return this.PRI_oHotColSizeHeader; }
            set { this.PRI_oHotColSizeHeader = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to increment the order size.
        /// </summary>
        [Browsable(false)]
        public bool HotSizeUpEnabled
        {
            get { return this.PRI_bHotSizeUp; }
            set { this.PRI_bHotSizeUp = value; }
        }

        /// <summary>
        /// Gets or sets the hot order size increment key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSizeUpKey
        {
            get { return this.PRI_oHotSizeUp; }
            set { this.PRI_oHotSizeUp = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to decrement the order size.
        /// </summary>
        [Browsable(false)]
        public bool HotSizeDownEnabled
        {
            get { return this.PRI_bHotSizeDown; }
            set { this.PRI_bHotSizeDown = value; }
        }

        /// <summary>
        /// Gets or sets the hot order size decrement key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSizeDownKey
        {
            get { return this.PRI_oHotSizeDown; }
            set { this.PRI_oHotSizeDown = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to increment the order price.
        /// </summary>
        [Browsable(false)]
        public bool HotPriceUpEnabled
        {
            get { return this.PRI_bHotPriceUp; }
            set { this.PRI_bHotPriceUp = value; }
        }

        /// <summary>
        /// Gets or sets the hot order price increment key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotPriceUpKey
        {
            get { return this.PRI_oHotPriceUp; }
            set { this.PRI_oHotPriceUp = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to decrement the order price.
        /// </summary>
        [Browsable(false)]
        public bool HotPriceDownEnabled
        {
            get { return this.PRI_bHotPriceDown; }
            set { this.PRI_bHotPriceDown = value; }
        }

        /// <summary>
        /// Gets or sets the hot order price decrement key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotPriceDownKey
        {
            get { return this.PRI_oHotPriceDown; }
            set { this.PRI_oHotPriceDown = value; }
        }

        /// <summary>
        /// Gets or sets the from value for High Loss active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossFromAB
        {
            get { return this.PRI_dHighLossFromAB; }
            set { this.PRI_dHighLossFromAB = value; }
        }

        /// <summary>
        /// Gets or sets the to value for High Loss active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossToAB
        {
            get { return this.PRI_dHighLossToAB; }
            set { this.PRI_dHighLossToAB = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Moderate active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateFromAB
        {
            get { return this.PRI_dModerateFromAB; }
            set { this.PRI_dModerateFromAB = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Moderate active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateToAB
        {
            get { return this.PRI_dModerateToAB; }
            set { this.PRI_dModerateToAB = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Profit active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitFromAB
        {
            get { return this.PRI_dProfitFromAB; }
            set { this.PRI_dProfitFromAB = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Profit active openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitToAB
        {
            get { return this.PRI_dProfitToAB; }
            set { this.PRI_dProfitToAB = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a Partially Filled Balance Cancelled row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a Partially Filled Balance Cancelled row.")]
        public Color PFBCOrderColor
        {
            get { return this.PRI_oPFBCColor; }
            set { this.PRI_oPFBCColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a Partially Filled Balance Rejected row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a Partially Filled Balance Rejected row.")]
        public Color PFBROrderColor
        {
            get { return this.PRI_oPFBRColor; }
            set { this.PRI_oPFBRColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a Partially Filled Balance Failed row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a Partially Filled Balance Failed row.")]
        public Color PFBFOrderColor
        {
            get { return this.PRI_oPFBFColor; }
            set { this.PRI_oPFBFColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of a Trade Under Investigation row in completed orders.
        /// </summary>
        [Category("Completed Orders"), Description("Backcolor of a Trade Under Investigation row.")]
        public Color TUIOrderColor
        {
            get { return this.PRI_oTUIColor; }
            set { this.PRI_oTUIColor = value; }
        }

        /// <summary>
        /// Gets or sets the alert color for High Loss openPL alert when account has no position openPL.
        /// </summary>
        [Category("RMS System"), Description("Color of an alert account after all positions are closed.")]
        public Color AlertNoPositionColor
        {
            get { return this.PRI_oHighLossNoPosColor; }
            set { this.PRI_oHighLossNoPosColor = value; }
        }

        /// <summary>
        /// Gets or sets the from value for High Loss no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossFromNOV
        {
            get { return this.PRI_dHighLossFromNOV; }
            set { this.PRI_dHighLossFromNOV = value; }
        }

        /// <summary>
        /// Gets or sets the to value for High Loss no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossToNOV
        {
            get { return this.PRI_dHighLossToNOV; }
            set { this.PRI_dHighLossToNOV = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Moderate no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateFromNOV
        {
            get { return this.PRI_dModerateFromNOV; }
            set { this.PRI_dModerateFromNOV = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Moderate no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateToNOV
        {
            get { return this.PRI_dModerateToNOV; }
            set { this.PRI_dModerateToNOV = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Profit no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitFromNOV
        {
            get { return this.PRI_dProfitFromNOV; }
            set { this.PRI_dProfitFromNOV = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Profit no openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitToNOV
        {
            get { return this.PRI_dProfitToNOV; }
            set { this.PRI_dProfitToNOV = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to modify and place order.
        /// </summary>
        [Browsable(false)]
        public bool ModPlaceOrderEnabled
        {
            get { return this.PRI_bModPlaceOrder; }
            set { this.PRI_bModPlaceOrder = value; }
        }

        /// <summary>
        /// Gets or sets the hot modify and place key value.
        /// </summary>
        [Browsable(false)]
        public Keys ModPlaceOrderKey
        {
            get { return this.PRI_oModPlaceOrder; }
            set { this.PRI_oModPlaceOrder = value; }
        }

        /// <summary>
        /// Gets or sets the from value for High Loss maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossFromAM
        {
            get { return this.PRI_dHighLossFromAM; }
            set { this.PRI_dHighLossFromAM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for High Loss maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossToAM
        {
            get { return this.PRI_dHighLossToAM; }
            set { this.PRI_dHighLossToAM = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Moderate maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateFromAM
        {
            get { return this.PRI_dModerateFromAM; }
            set { this.PRI_dModerateFromAM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Moderate maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateToAM
        {
            get { return this.PRI_dModerateToAM; }
            set { this.PRI_dModerateToAM = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Profit maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitFromAM
        {
            get { return this.PRI_dProfitFromAM; }
            set { this.PRI_dProfitFromAM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Profit maximum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitToAM
        {
            get { return this.PRI_dProfitToAM; }
            set { this.PRI_dProfitToAM = value; }
        }

        /// <summary>
        /// Gets or sets the from value for High Loss minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossFromSM
        {
            get { return this.PRI_dHighLossFromSM; }
            set { this.PRI_dHighLossFromSM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for High Loss minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double HighLossToSM
        {
            get { return this.PRI_dHighLossToSM; }
            set { this.PRI_dHighLossToSM = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Moderate minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateFromSM
        {
            get { return this.PRI_dModerateFromSM; }
            set { this.PRI_dModerateFromSM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Moderate minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ModerateToSM
        {
            get { return this.PRI_dModerateToSM; }
            set { this.PRI_dModerateToSM = value; }
        }

        /// <summary>
        /// Gets or sets the from value for Profit minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitFromSM
        {
            get { return this.PRI_dProfitFromSM; }
            set { this.PRI_dProfitFromSM = value; }
        }

        /// <summary>
        /// Gets or sets the to value for the Profit minimum openPL filter.
        /// </summary>
        [Browsable(false)]
        public double ProfitToSM
        {
            get { return this.PRI_dProfitToSM; }
            set { this.PRI_dProfitToSM = value; }
        }

        /// <summary>
        /// Gets or sets the Inactive area color of RMS and Options Board.
        /// </summary>
        [Category("General"), Description("Color of the inactive area in Edit Risk Param and Options Board.")]
        public Color InactiveAreaColor
        {
            get { return this.PRI_oInactiveAreaColor; }
            set { this.PRI_oInactiveAreaColor = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of an inactive account.
        /// </summary>
        [Category("RMS System"), Description("Backcolor of an inactive account.")]
        public Color InactiveAccountColor
        {
            get { return this.PRI_oInactiveAccountColor; }
            set { this.PRI_oInactiveAccountColor = value; }
        }

        /// <summary>
        /// When true it will auto remove inactive accounts from Risk Manager.
        /// </summary>
        [Browsable(false)]
        public bool HideInactiveAccounts
        {
            get { return this.PRI_bHideInactriveAccounts; }
            // On the application-wide instance, InstillProps consults this when deciding whether
            // to call Preferences.ShowRestartOptionIfRequired.
            set { this.PRI_bHideInactriveAccounts = value; }
        }

        /// <summary>
        /// Gets or sets the character which seperates the symbol and expiration.
        /// </summary>
        [Browsable(false)]
        public char SymbolSeparator
        {
            get { return this.PRI_cSymbolSeparator; }
            // The restored list entry must be a char; a one-character string makes SetValue throw
            // in InstillProps.
            set { this.PRI_cSymbolSeparator = value; }
        }

        /// <summary>
        /// When true will hide the spread legs in position box.
        /// </summary>
        [Browsable(false)]
        public bool HideSpreadPos
        {
            get { return this.PRI_bHideSpreadPos; }
            set { this.PRI_bHideSpreadPos = value; }
        }

        /// <summary>
        /// When true will prompt user to before modifying the price.
        /// </summary>
        [Browsable(false)]
        public bool ModifyPriceConfOB
        {
            get { return this.PRI_bModifyPriceConfOB; }
            set { this.PRI_bModifyPriceConfOB = value; }
        }

        /// <summary>
        /// When true will auto-center the Order Book.
        /// </summary>
        [Browsable(false)]
        public bool AutoCenterOB
        {
            get { return this.PRI_bAutoCenterOB; }
            set { this.PRI_bAutoCenterOB = value; }
        }

        /// <summary>
        /// Gets or sets the auto-center interval of Order Book.
        /// </summary>
        [Browsable(false)]
        public int AutoCenterOBInterval
        {
            get { return this.PRI_iAutoCenterOB; }
            set { this.PRI_iAutoCenterOB = value; }
        }

        /// <summary>
        /// When true will prompt user to confirm the exit of application.
        /// </summary>
        [Browsable(false)]
        public bool ExitAppConfirmation
        {
            get { return this.PRI_bExitAppConf; }
            set { this.PRI_bExitAppConf = value; }
        }

        /// <summary>
        /// when true will save the application settings without prompt.
        /// </summary>
        [Browsable(false)]
        public bool SaveSettingsbyDefault
        {
            get { return this.PRI_bSaveSettings; }
            set { this.PRI_bSaveSettings = value; }
        }

        /// <summary>
        /// Gets or sets the backcolor of the prices in Order Book which are not in the high-low range.
        /// </summary>
        [Category("Order Book"), Description("Backcolor of the prices which are not in the high-low range.")]
        public Color InactivePriceColor
        {
            get { return this.PRI_oInactivePriceColor; }
            set { this.PRI_oInactivePriceColor = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to auto center at LTP in Order Book.
        /// </summary>
        [Browsable(false)]
        public bool HotCenterLTPEnabled
        {
            get { return this.PRI_bHotCenterLTP; }
            set { this.PRI_bHotCenterLTP = value; }
        }

        /// <summary>
        /// Gets or sets the hot center at LTP key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotCenterLTPKey
        {
            get { return this.PRI_oHotCenterLTP; }
            set { this.PRI_oHotCenterLTP = value; }
        }

        /// <summary>
        /// Gets or sets the alert quantity limit for positions.
        /// </summary>
        [Browsable(false)]
        public double AlertQL
        {
            get { return this.PRI_dAlertQL; }
            set { this.PRI_dAlertQL = value; }
        }

        /// <summary>
        /// Gets or sets the warning quantity limit for positions.
        /// </summary>
        [Browsable(false)]
        public double WarningQL
        {
            get { return this.PRI_dWarningQL; }
            set { this.PRI_dWarningQL = value; }
        }

        /// <summary>
        /// Gets or sets the color of the AvgOpenFillPrice cell in the ladder.
        /// </summary>
        [Category("Order Book"), Description("Color of the Average Open Fill Price cell in the ladder.")]
        public Color AvgOpenFillPriceColor
        {
            get { return this.PRI_oAvgFillColor; }
            set { this.PRI_oAvgFillColor = value; }
        }

        /// <summary>
        /// When true it will enable the DOM polling.
        /// </summary>
        [Browsable(false)]
        public bool Polled
        {
            get { return this.PRI_bPolled; }
            set { this.PRI_bPolled = value; }
        }

        /// <summary>
        /// gets or sets the polling frequency of DOM.
        /// </summary>
        [Browsable(false)]
        public int PollFrequency
        {
            get { return this.PRI_iPollFreq; }
            // Stored as given. Only MaxUpdates rescales incoming values.
            set { this.PRI_iPollFreq = value; }
        }

        /// <summary>
        /// gets or sets the maximum updates value for DOM polling.
        /// </summary>
        [Browsable(false)]
        public int MaxUpdates
        {
            get { return this.PRI_iMaxUpdates; }
            set
            {
                // 1001 maps to 101, where plain integer division would give 100. Any other value
                // above 101 is divided by 10 once and the remainder is dropped. So 500 becomes 50,
                // 1000 becomes 100 and 1015 becomes 101. 2000 becomes 200, which is still above
                // 101 because only one division is applied.
                if (value == 1001) value = 101;
                else if (value > 101) value = value / 10;
                // Values of 101 or less, including zero and negatives, are stored unchanged.
                // InstillProps sets this property through the setter, so an exported value up to
                // 101 restores as it was. A stored 200, however, would come back as 20.
                this.PRI_iMaxUpdates = value;
            }
        }

        /// <summary>
        /// When true it will enable the DOM polling for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool PolledOB
        {
            get { return this.PRI_bPolledOB; }
            set { this.PRI_bPolledOB = value; }
        }

        /// <summary>
        /// gets or sets the polling frequency of DOM for OrderBook.
        /// </summary>
        [Browsable(false)]
        public int PollFrequencyOB
        {
            get { return this.PRI_iPollFreqOB; }
            set { this.PRI_iPollFreqOB = value; }
        }

        /// <summary>
        /// gets or sets the maximum updates value for DOM polling for OrderBook.
        /// </summary>
        [Browsable(false)]
        public int MaxUpdatesOB
        {
            get { return this.PRI_iMaxUpdatesOB; }
            // Unlike MaxUpdates, this setter stores any value as given, so 1001 stays 1001.
            set { this.PRI_iMaxUpdatesOB = value; }
        }

        /// <summary>
        /// When true it will hide all sizes for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HideSizesOB
        {
            get { return this.PRI_bHideSizes; }
            set { this.PRI_bHideSizes = value; }
        }

        /// <summary>
        /// When true it will disable tooltips for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool DisableTipsOB
        {
            get { return this.PRI_bDisableTips; }
            set { this.PRI_bDisableTips = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to cancel all orders for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotCancelAllOBEnabled
        {
            get { return this.PRI_bHotCanAllOB; }
            set { this.PRI_bHotCanAllOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot cancel all key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotCancelAllOBKey
        {
            get { return this.PRI_oHotCanAllOB; }
            set { this.PRI_oHotCanAllOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to cancel and flatten position for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotCancelFlattenOBEnabled
        {
            get { return this.PRI_bHotCanFltnOB; }
            set { this.PRI_bHotCanFltnOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot cancel and flatten key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotCancelFlattenOBKey
        {
            get { return this.PRI_oHotCanFltnOB; }
            set { this.PRI_oHotCanFltnOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to reverse position for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotReversePosOBEnabled
        {
            get { return this.PRI_bHotRevPosOB; }
            set { this.PRI_bHotRevPosOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot reverse position key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotReversePosOBKey
        {
            get { return this.PRI_oHotRevPosOB; }
            set { this.PRI_oHotRevPosOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to buy mkt for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotBuyMarketOBEnabled
        {
            get { return this.PRI_bHotBuyMktOB; }
            set { this.PRI_bHotBuyMktOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot buy mkt key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotBuyMarketOBKey
        {
            get { return this.PRI_oHotBuyMktOB; }
            set { this.PRI_oHotBuyMktOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to sell mkt for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotSellMarketOBEnabled
        {
            get { return this.PRI_bHotSellMktOB; }
            set { this.PRI_bHotSellMktOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot sell mkt key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSellMarketOBKey
        {
            get { return this.PRI_oHotSellMktOB; }
            set { this.PRI_oHotSellMktOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to join bid for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotJoinBidOBEnabled
        {
            get { return this.PRI_bHotJoinBidOB; }
            set { this.PRI_bHotJoinBidOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot join bid key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotJoinBidOBKey
        {
            get { return this.PRI_oHotJoinBidOB; }
            set { this.PRI_oHotJoinBidOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to join ask for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotJoinAskOBEnabled
        {
            get { return this.PRI_bHotJoinAskOB; }
            set { this.PRI_bHotJoinAskOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot join ask key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotJoinAskOBKey
        {
            get { return this.PRI_oHotJoinAskOB; }
            set { this.PRI_oHotJoinAskOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to buy at ask for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotBuyAskOBEnabled
        {
            get { return this.PRI_bHotBuyAskOB; }
            set { this.PRI_bHotBuyAskOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot buy at ask key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotBuyAskOBKey
        {
            get { return this.PRI_oHotBuyAskOB; }
            set { this.PRI_oHotBuyAskOB = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to sell at bid for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotSellBidOBEnabled
        {
            get { return this.PRI_bHotSellBidOB; }
            set { this.PRI_bHotSellBidOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot sell at bid key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotSellBidOBKey
        {
            get { return this.PRI_oHotSellBidOB; }
            set { this.PRI_oHotSellBidOB = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the last trade price, last trade size, net change, % change and trade volume
        /// cells if the net change is negative.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor of the last trade price, last trade size, net change, % change and trade volume if the net change is negative.")]
        public Color NetChangeNegativeColor
        {
            get { return this.PRI_oNetChangeNegativeColor; }
            set { this.PRI_oNetChangeNegativeColor = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the last trade price, last trade size, net change, % change and trade volume
        /// cells if the net change is positive.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor of the last trade price, last trade size, net change, % change and trade volume if the net change is positive.")]
        public Color NetChangePositiveColor
        {
            get { return this.PRI_oNetChangePositiveColor; }
            set { this.PRI_oNetChangePositiveColor = value; }
        }

        /// <summary>
        /// When true it will enable the notification of message rates.
        /// </summary>
        [Browsable(false)]
        public bool DisplayMsgRates
        {
            get { return this.PRI_bDisplayMessageRates; }
            set { this.PRI_bDisplayMessageRates = value; }
        }

        /// <summary>
        /// Gets or sets the first message rate compare period in seconds.
        /// </summary>
        [Browsable(false)]
        public int RatePeriod1
        {
            get { return this.PRI_iRatePeriod1; }
            set { this.PRI_iRatePeriod1 = value; }
        }

        /// <summary>
        /// Gets or sets the second message rate compare period in seconds.
        /// </summary>
        [Browsable(false)]
        public int RatePeriod2
        {
            get { return this.PRI_iRatePeriod2; }
            set { this.PRI_iRatePeriod2 = value; }
        }

        /// <summary>
        /// Gets or sets the third message rate compare period in seconds.
        /// </summary>
        [Browsable(false)]
        public int RatePeriod3
        {
            get { return this.PRI_iRatePeriod3; }
            set { this.PRI_iRatePeriod3 = value; }
        }

        /// <summary>
        /// Gets or sets the message rate display flag for the first time period.
        /// </summary>
        [Browsable(false)]
        public bool DisplayRatePeriod1
        {
            get { return this.PRI_bRatePeriod1; }
            set { this.PRI_bRatePeriod1 = value; }
        }

        /// <summary>
        /// Gets or sets the message rate display flag for the second time period.
        /// </summary>
        [Browsable(false)]
        public bool DisplayRatePeriod2
        {
            get { return this.PRI_bRatePeriod2; }
            set { this.PRI_bRatePeriod2 = value; }
        }

        /// <summary>
        /// Gets or sets the message rate display flag for the third time period.
        /// </summary>
        [Browsable(false)]
        public bool DisplayRatePeriod3
        {
            get { return this.PRI_bRatePeriod3; }
            set { this.PRI_bRatePeriod3 = value; }
        }

        /// <summary>
        /// When true shows the system name instead of company name. effective only for multi-system login.
        /// </summary>
        [Browsable(false)]
        public bool ShowSystemName
        {
            get { return this.PRI_bShowSystemName; }
            set { this.PRI_bShowSystemName = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the Borrowable type symbols.
        /// </summary>
        [Category("Easy to Borrow List"), Description("Color of the borrowable symbols.")]
        public Color BorrowableColor
        {
            get { return this.PRI_oBorrowableColor; }
            set { this.PRI_oBorrowableColor = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the NotBorrowable type symbols.
        /// </summary>
        [Category("Easy to Borrow List"), Description("Color of the not borrowable symbols.")]
        public Color NotBorrowableColor
        {
            get { return this.PRI_oNotBorrowableColor; }
            set { this.PRI_oNotBorrowableColor = value; }
        }

        /// <summary>
        /// gets or sets the suppression of exception alert. applicable only if UserAlertsRequired present.
        /// </summary>
        [Browsable(false)]
        public bool SuppressExceptionAlert
        {
            get { return this.PRI_bSuppressExceptionAlert; }
            set { this.PRI_bSuppressExceptionAlert = value; }
        }

        /// <summary>
        /// Color if the trade happened before the comparing time.
        /// </summary>
        [Category("Trade History"), Description("Color if the trade happened before the comparing time.")]
        public Color TradedBeforeTimeColor
        {
            get { return this.PRI_oTradedBeforeTimeColor; }
            set { this.PRI_oTradedBeforeTimeColor = value; }
        }

        /// <summary>
        /// Color if the trade happened at the comparing time.
        /// </summary>
        [Category("Trade History"), Description("Color if the trade happened at the comparing time.")]
        public Color TradedAtTimeColor
        {
            get { return this.PRI_oTradedAtTimeColor; }
            set { this.PRI_oTradedAtTimeColor = value; }
        }

        /// <summary>
        /// Color if the trade happened after the comparing time.
        /// </summary>
        [Category("Trade History"), Description("Color if the trade happened after the comparing time.")]
        public Color TradedAfterTimeColor
        {
            get { return this.PRI_oTradedAfterTimeColor; }
            set { this.PRI_oTradedAfterTimeColor = value; }
        }

        /// <summary>
        /// The interval in seconds to highligh trades in trade history.
        /// </summary>
        [Browsable(false)]
        public int TradedHistoryInterval
        {
            get { return this.PRI_iTradeHistoryInterval; }
            set { this.PRI_iTradeHistoryInterval = value; }
        }

        /// <summary>
        /// When true it will select all text when buy/sell symbol gets the focus.
        /// </summary>
        [Browsable(false)]
        public bool HideFocusOnQty
        {
            get { return this.PRI_bHideFocusOnQty; }
            set { this.PRI_bHideFocusOnQty = value; }
        }

        /// <summary>
        /// When true it will close the window after executing V action.
        /// </summary>
        [Browsable(false)]
        public bool CloseWhenDone
        {
            get { return this.PRI_bCloseWhenDone; }
            set { this.PRI_bCloseWhenDone = value; }
        }

        /// <summary>
        /// When true showrs order status of clicked row in the Main window.
        /// </summary>
        [Browsable(false)]
        public bool ShowOrderStatusMain
        {
            get { return this.PRI_bShowOrderStatusMain; }
            set { this.PRI_bShowOrderStatusMain = value; }
        }

        /// <summary>
        /// When true showrs order status of clicked row in the Order Board.
        /// </summary>
        [Browsable(false)]
        public bool ShowOrderStatusOB
        {
            get { return this.PRI_bShowOrderStatusOB; }
            set { this.PRI_bShowOrderStatusOB = value; }
        }

        /// <summary>
        /// When true it will prompt user before closing the window.
        /// </summary>
        [Browsable(false)]
        public bool ConfirmCloseWindow
        {
            get { return this.PRI_bConfirmCloseWindow; }
            set { this.PRI_bConfirmCloseWindow = value; }
        }

        /// <summary>
        /// When true it will enable the hot key to join ask/bid for OrderBook.
        /// </summary>
        [Browsable(false)]
        public bool HotJoinAskBidOBEnabled
        {
            get { return this.PRI_bHotJoinAskBidOB; }
            set { this.PRI_bHotJoinAskBidOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot join ask/bid key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotJoinAskBidOBKey
        {
            get { return this.PRI_oHotJoinAskBidOB; }
            set { this.PRI_oHotJoinAskBidOB = value; }
        }

        /// <summary>
        /// When true shows the market mode in options.
        /// </summary>
        [Browsable(false)]
        public bool ShowMarketModeInOptions
        {
            get { return this.PRI_bShowMarketModeOp; }
            set { this.PRI_bShowMarketModeOp = value; }
        }

        /// <summary>
        /// When true it will enable the DOM polling for the chart.
        /// </summary>
        [Browsable(false)]
        public bool PolledCH
        {
            get { return this.PRI_bPolledCH; }
            set { this.PRI_bPolledCH = value; }
        }

        /// <summary>
        /// gets or sets the polling frequency of DOM for the chart.
        /// </summary>
        [Browsable(false)]
        public int PollFrequencyCH
        {
            get { return this.PRI_iPollFreqCH; }
            // Stored as given. InstillProps overwrites it with 250 whenever RecommendedPerf is
            // false after a restore.
            set { this.PRI_iPollFreqCH = value; }
        }

        /// <summary>
        /// gets or sets the maximum updates value for DOM polling for the chart.
        /// </summary>
        [Browsable(false)]
        public int MaxUpdatesCH
        {
            get { return this.PRI_iMaxUpdatesCH; }
            // Stored as given. InstillProps overwrites it with 4 whenever RecommendedPerf is false
            // after a restore.
            set { this.PRI_iMaxUpdatesCH = value; }
        }

        /// <summary>
        /// when true, will highlight bracket entry order and its related bracket stop and target legs.
        /// </summary>
        [Browsable(false)]
        public bool HighlightBracketEnabled
        {
            get { return this.PRI_bHighlightBracket; }
            set { this.PRI_bHighlightBracket = value; }
        }

        /// <summary>
        /// Gets or sets the color to highlight bracket entries in Order Book.
        /// </summary>
        [Category("Order Book"), Description("Highlight color of the bracket entry order.")]
        public Color BracketEntryColor
        {
            get { return this.PRI_oBracketEntryColor; }
            set { this.PRI_oBracketEntryColor = value; }
        }

        /// <summary>
        /// Gets or sets the color to highlight bracket stops in Order Book.
        /// </summary>
        [Category("Order Book"), Description("Highlight color of the bracket stop order.")]
        public Color BracketStopColor
        {
            get { return this.PRI_oBracketStopColor; }
            set { this.PRI_oBracketStopColor = value; }
        }

        /// <summary>
        /// Gets or sets the color to highlight bracket targets in Order Book.
        /// </summary>
        [Category("Order Book"), Description("Highlight color of the bracket target order.")]
        public Color BracketTargetColor
        {
            get { return this.PRI_oBracketTargetColor; }
            set { this.PRI_oBracketTargetColor = value; }
        }

        /// <summary>
        /// gets or sets the suppression of place order alert.
        /// </summary>
        [Browsable(false)]
        public bool SuppressPlaceOrderAlert
        {
            get { return this.PRI_bPlaceOrderAlertSuppress; }
            set { this.PRI_bPlaceOrderAlertSuppress = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of place order alert window.
        /// </summary>
        [Browsable(false)]
        public byte PlaceOrderAlertStack
        {
            get { return this.PRI_iPlaceOrderAlertStack; }
            set { this.PRI_iPlaceOrderAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the alert stay delay for the place order alerts.
        /// </summary>
        [Browsable(false)]
        public int PlaceOrderAlertStayDelay
        {
            get { return this.PRI_iPlaceOrderAlertStayDelay; }
            set { this.PRI_iPlaceOrderAlertStayDelay = value; }
        }

        /// <summary>
        /// gets or sets the location of the place order alert sound file.
        /// </summary>
        [Browsable(false)]
        public string PlaceOrderAlertSound
        {
            get { return this.PRI_sPlaceOrderAlertSound; }
            set { this.PRI_sPlaceOrderAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the high sentiment symbol alert sound file.
        /// </summary>
        [Browsable(false)]
        public string SentimentAlertSound
        {
            get { return this.PRI_sSentimentAlertSound; }
            set { this.PRI_sSentimentAlertSound = value; }
        }

        /// <summary>
        /// When true it will save login information.
        /// </summary>
        [Browsable(false)]
        public bool SaveLoginInfo
        {
            get { return this.PRI_bSaveLoginInfo; }
            set { this.PRI_bSaveLoginInfo = value; }
        }

        /// <summary>
        /// gets or sets the location of the low sentiment symbol alert sound file.
        /// </summary>
        [Browsable(false)]
        public string NegativeSentimentAlertSound
        {
            get { return this.PRI_sLowSentimentAlertSound; }
            set { this.PRI_sLowSentimentAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the background row color for the high sentimentsymbols.
        /// </summary>
        [Browsable(false), Category("Sentiment Scanner"), Description("Color of the high sentiment symbols.")]
        public Color HighSentimentColor
        {
            get { return this.PRI_oHighSentimentRowColor; }
            set { this.PRI_oHighSentimentRowColor = value; }
        }

        /// <summary>
        /// Gets or sets the background row color for the negative sentiment symbols.
        /// </summary>
        [Browsable(false), Category("Sentiment Scanner"), Description("Color of the negative sentiment symbols.")]
        public Color NegativeSentimentColor
        {
            get { return this.PRI_oNegativeSentimentRowColor; }
            set { this.PRI_oNegativeSentimentRowColor = value; }
        }

        /// <summary>
        /// gets or sets the location of the rejected order alert sound file.
        /// </summary>
        [Browsable(false)]
        public string RejRMSAlertSound
        {
            get { return this.PRI_sRejOrderAlertSound; }
            set { this.PRI_sRejOrderAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the rejected at exchange (system) order alert sound file.
        /// </summary>
        [Browsable(false)]
        public string RejExchangeAlertSound
        {
            get { return this.PRI_sRejAtExchOrderAlertSound; }
            set { this.PRI_sRejAtExchOrderAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the cancelled order alert sound file.
        /// </summary>
        [Browsable(false)]
        public string CancelOrderAlertSound
        {
            get { return this.PRI_sCancelOrderAlertSound; }
            set { this.PRI_sCancelOrderAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the LED yellow alert sound file.
        /// </summary>
        [Browsable(false)]
        public string LEDYellowAlertSound
        {
            get { return this.PRI_sLEDYellowAlertSound; }
            set { this.PRI_sLEDYellowAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the application symbol search scope.
        /// </summary>
        [Browsable(false)]
        public string SearchScope
        {
            get { return this.PRI_sSearchScope; }
            set { this.PRI_sSearchScope = value; }
        }

        /// <summary>
        /// When true the user will be notified at login if an updated version is available.
        /// </summary>
        [Browsable(false)]
        public bool AutoUpdate
        {
            get { return this.PRI_bAutoUpdate; }
            set { this.PRI_bAutoUpdate = value; }
        }

        /// <summary>
        /// Gets or sets the start color of the histogram.
        /// </summary>
        [Category("Order Book"), Description("Start color of the Histogram.")]
        public Color HistogramStartColor
        {
            get { return this.PRI_HistogramColorStart; }
            set { this.PRI_HistogramColorStart = value; }
        }

        /// <summary>
        /// Gets or sets the end color of the histogram.
        /// </summary>
        [Category("Order Book"), Description("End color of the Histogram.")]
        public Color HistogramEndColor
        {
            get { return this.PRI_HistogramColorEnd; }
            set { this.PRI_HistogramColorEnd = value; }
        }

        /// <summary>
        /// Gets or sets the language code.
        /// </summary>
        [Browsable(false)]
        public string LanguageCode
        {
            get { return this.PRI_sLangCode; }
            // Stored as given, null or empty included. Nothing here validates the code.
            set { this.PRI_sLangCode = value; }
        }

        /// <summary>
        /// When true shows the settlement in order book.
        /// </summary>
        [Browsable(false)]
        public bool ShowSettlementOB
        {
            get { return this.PRI_bShowSettlementOB; }
            set { this.PRI_bShowSettlementOB = value; }
        }

        /// <summary>
        /// Gets or sets the color of the Settlment/Close Price cell in the ladder.
        /// </summary>
        [Category("Order Book"), Description("Color of the Settlement/Close Price cell in the ladder.")]
        public Color SettlementColor
        {
            get { return this.PRI_oSettlementColor; }
            set { this.PRI_oSettlementColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the Opening/Closing Indicator Price cell in the ladder.
        /// </summary>
        [Category("Order Book"), Description("Color of the Opening/Closing Indicator Price cell in the ladder.")]
        public Color IndicatorPriceColor
        {
            get { return this.PRI_oIndicatorPriceColor; }
            set { this.PRI_oIndicatorPriceColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the Bid column in the Options Board.
        /// </summary>
        [Category("Options Board"), Description("Color of the Bid column in the Options Board.")]
        public Color OptionsBoardBidColor
        {
            get { return this.PRI_oOptionsBoardBidColor; }
            set { this.PRI_oOptionsBoardBidColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the Ask column in the Options Board.
        /// </summary>
        [Category("Options Board"), Description("Color of the Ask column in the Options Board.")]
        public Color OptionsBoardAskColor
        {
            get { return this.PRI_oOptionsBoardAskColor; }
            set { this.PRI_oOptionsBoardAskColor = value; }
        }

        /// <summary>
        /// when false will show language dialog at login.
        /// </summary>
        [Browsable(false)]
        public bool DefaultLanguageSelected
        {
            get { return this.PRI_bDefaultLngSelected; }
            set { this.PRI_bDefaultLngSelected = value; }
        }

        /// <summary>
        /// when true it will adapt to client performance.
        /// </summary>
        [Browsable(false)]
        public bool AdaptivePerformance
        {
            get { return this.PRI_bAdaptivePerformance; }
            set { this.PRI_bAdaptivePerformance = value; }
        }

        /// <summary>
        /// Gets or sets the alert openPL value.
        /// </summary>
        [Browsable(false)]
        public double AlertOPL
        {
            get { return this.PRI_dAlertOPL; }
            set { this.PRI_dAlertOPL = value; }
        }

        /// <summary>
        /// Gets or sets the warning openPL value.
        /// </summary>
        [Browsable(false)]
        public double WarningOPL
        {
            get { return this.PRI_dWarningOPL; }
            set { this.PRI_dWarningOPL = value; }
        }

        /// <summary>
        /// Gets or sets the alert PL value.
        /// </summary>
        [Browsable(false)]
        public double AlertPL
        {
            get { return this.PRI_dAlertPL; }
            set { this.PRI_dAlertPL = value; }
        }

        /// <summary>
        /// Gets or sets the warning PL value.
        /// </summary>
        [Browsable(false)]
        public double WarningPL
        {
            get { return this.PRI_dWarningPL; }
            set { this.PRI_dWarningPL = value; }
        }

        /// <summary>
        /// gets or sets the location of the RMS alert sound file.
        /// </summary>
        [Browsable(false)]
        public string RMSThBrAlertSound
        {
            get { return this.PRI_sRMSThBrAlertSound; }
            set { this.PRI_sRMSThBrAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the RMS warning alert sound file.
        /// </summary>
        [Browsable(false)]
        public string RMSThBrWarningSound
        {
            get { return this.PRI_sRMSThBrWarningSound; }
            set { this.PRI_sRMSThBrWarningSound = value; }
        }

        /// <summary>
        /// Gets or sets the color of the Lean Price cell in the ladder.
        /// </summary>
        [Category("Order Book"), Description("Color of the Lean Price.")]
        public Color LeanPriceColor
        {
            get { return this.PRI_oLeanPriceColor; }
            set { this.PRI_oLeanPriceColor = value; }
        }

        /// <summary>
        /// When true shows the Lean Price in order book.
        /// </summary>
        [Browsable(false)]
        public bool ShowLeanPriceOB
        {
            get { return this.PRI_bShowLeanPriceOB; }
            set { this.PRI_bShowLeanPriceOB = value; }
        }

        /// <summary>
        /// when true it will enable the hot key to ask quantity.
        /// </summary>
        [Browsable(false)]
        public bool HotQtyOBEnabled
        {
            get { return this.PRI_bHotQtyOB; }
            set { this.PRI_bHotQtyOB = value; }
        }

        /// <summary>
        /// Gets or sets the hot order quantity key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotQtyOBKey
        {
            get { return this.PRI_oHotQtyOB; }
            set { this.PRI_oHotQtyOB = value; }
        }

        /// <summary>
        /// Gets or sets the color of the VWAP cell in the ladder.
        /// </summary>
        [Category("Order Book"), Description("Color of the VWAP cell in the ladder.")]
        public Color VWAPColor
        {
            get { return this.PRI_oVwapColor; }
            set { this.PRI_oVwapColor = value; }
        }

        /// <summary>
        /// When true shows the VWAP in order book.
        /// </summary>
        [Browsable(false)]
        public bool ShowVwapOB
        {
            get { return this.PRI_bShowVwapOB; }
            set { this.PRI_bShowVwapOB = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the bid/ask price/size cell if it is increased compared to the last value.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor of the bid/ask price/size cell if it is increased compared to the last value."), DisplayName("HighColor")]
        public Color HighColorMQ
        {
            get { return this.PRI_oHighColorMQ; }
            // DisplayName gives this the same label as HighColor, so the property grid tells the
            // two apart only by the Quote Board Mini category. The other MQ colors carry the same
            // kind of label.
            set { this.PRI_oHighColorMQ = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the bid/ask price/size cell if it is decreased compared to the last value.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor of the bid/ask price/size cell if it is decreased compared to the last value."), DisplayName("LowColor")]
        public Color LowColorMQ
        {
            get { return this.PRI_oLowColorMQ; }
            set { this.PRI_oLowColorMQ = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the last trade price, last trade size, net change, % change and trade volume
        /// cells if the net change is negative.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor of the last trade price, last trade size, net change, % change and trade volume if the net change is negative."), DisplayName("NetChangeNegativeColor")]
        public Color NetChangeNegativeColorMQ
        {
            get { return this.PRI_oNetChangeNegativeColorMQ; }
            set { this.PRI_oNetChangeNegativeColorMQ = value; }
        }

        /// <summary>
        /// Gets or sets the forecolor of the last trade price, last trade size, net change, % change and trade volume
        /// cells if the net change is positive.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor of the last trade price, last trade size, net change, % change and trade volume if the net change is positive."), DisplayName("NetChangePositiveColor")]
        public Color NetChangePositiveColorMQ
        {
            get { return this.PRI_oNetChangePositiveColorMQ; }
            set { this.PRI_oNetChangePositiveColorMQ = value; }
        }

        /// <summary>
        /// when true will recommended performance.
        /// </summary>
        [Browsable(false)]
        public bool RecommendedPerf
        {
            get { return this.PRI_bRecommendedPerf; }
            // InstillProps reads this after all entries are applied. A false value there replaces
            // the restored MaxUpdatesCH and PollFrequencyCH.
            set { this.PRI_bRecommendedPerf = value; }
        }

        /// <summary>
        /// When true will wanr user if there are working orders or positions.
        /// </summary>
        [Browsable(false)]
        public bool WarnIfOrdersOrPositions
        {
            get { return this.PRI_bWarnIfOrdersOrPositions; }
            set { this.PRI_bWarnIfOrdersOrPositions = value; }
        }

        /// <summary>
        /// when true will use the recommended new window behavior (True for all windows excluding OrderBook and ChartTool).
        /// </summary>
        [Browsable(false)]
        public bool RecommendedNewWindowBehavior
        {
            get { return this.PRI_bRecommendedNewWindowBehavior; }
            // InstillProps reads this after all entries are applied. A false value there forces
            // MakeAsChild to false.
            set { this.PRI_bRecommendedNewWindowBehavior = value; }
        }

        /// <summary>
        /// gets or sets the suppression of AutoLiq alert.
        /// </summary>
        [Browsable(false)]
        public bool SuppressAutoLiqAlert
        {
            get { return this.PRI_bAutoLiqAlertSuppress; }
            set { this.PRI_bAutoLiqAlertSuppress = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of AutoLiq alert window.
        /// </summary>
        [Browsable(false)]
        public byte AutoLiqAlertStack
        {
            get { return this.PRI_iAutoLiqAlertStack; }
            set { this.PRI_iAutoLiqAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the AutoLiq stay delay for the alerts.
        /// </summary>
        [Browsable(false)]
        public int AutoLiqAlertStayDelay
        {
            get { return this.PRI_iAutoLiqAlertStayDelay; }
            set { this.PRI_iAutoLiqAlertStayDelay = value; }
        }

        /// <summary>
        /// gets or sets the location of the AutoLiq alert sound file.
        /// </summary>
        [Browsable(false)]
        public string AutoLiqAlertSound
        {
            get { return this.PRI_sAutoLiqAlertSound; }
            set { this.PRI_sAutoLiqAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the inclusion of all decimals in ratio symbols.
        /// </summary>
        [Browsable(false)]
        public bool DecimalPricesOnly
        {
            get { return this.PRI_bDecimalPricesOnly; }
            set { this.PRI_bDecimalPricesOnly = value; }
        }

        /// <summary>
        /// gets or sets the suppression of price alert.
        /// </summary>
        [Browsable(false)]
        public bool SuppressPriceAlert
        {
            get { return this.PRI_bPriceAlertSuppress; }
            set { this.PRI_bPriceAlertSuppress = value; }
        }

        /// <summary>
        /// Gets or sets the tiling behavior of price alert window.
        /// </summary>
        [Browsable(false)]
        public byte PriceAlertStack
        {
            get { return this.PRI_iPriceAlertStack; }
            set { this.PRI_iPriceAlertStack = value; }
        }

        /// <summary>
        /// Gets or sets the stay delay for the price alerts.
        /// </summary>
        [Browsable(false)]
        public int PriceAlertStayDelay
        {
            get { return this.PRI_iPriceAlertStayDelay; }
            set { this.PRI_iPriceAlertStayDelay = value; }
        }

        /// <summary>
        /// gets or sets the location of the price up alert sound file.
        /// </summary>
        [Browsable(false)]
        public string PriceUpAlertSound
        {
            get { return this.PRI_sPriceUpAlertSound; }
            set { this.PRI_sPriceUpAlertSound = value; }
        }

        /// <summary>
        /// gets or sets the location of the price down alert sound file.
        /// </summary>
        [Browsable(false)]
        public string PriceDownAlertSound
        {
            get { return this.PRI_sPriceDownAlertSound; }
            set { this.PRI_sPriceDownAlertSound = value; }
        }

        /// <summary>
        /// when true display user info in main window.
        /// </summary>
        [Browsable(false)]
        public bool ShowUserInfoMain
        {
            get { return this.PRI_bShowUserInfoMain; }
            set { this.PRI_bShowUserInfoMain = value; }
        }

        /// <summary>
        /// when true display system name in main window.
        /// </summary>
        [Browsable(false)]
        public bool ShowSystemNameMain
        {
            get { return this.PRI_bShowSysInfoMain; }
            set { this.PRI_bShowSysInfoMain = value; }
        }

        /// <summary>
        /// Gets or sets the Bid volume color.
        /// </summary>
        [Category("Order Book"), Description("Forecolor of the Bid Volume cell.")]
        public Color SplitVolumeBidColor
        {
            get { return this.PRI_oBidVolumeColor; }
            set { this.PRI_oBidVolumeColor = value; }
        }

        /// <summary>
        /// Gets or sets the Ask volume color.
        /// </summary>
        [Category("Order Book"), Description("Forecolor of the Ask Volume cell.")]
        public Color SplitVolumeAskColor
        {
            get { return this.PRI_oAskVolumeColor; }
            set { this.PRI_oAskVolumeColor = value; }
        }

        /// <summary>
        /// When true enhance the controls to full screen(e.g. error prompt dialog).
        /// </summary>
        [Browsable(false)]
        public bool FullScreenControls
        {
            get { return this.PRI_bFullScreenControls; }
            set { this.PRI_bFullScreenControls = value; }
        }

        /// <summary>
        /// Gets or sets the Negative color used when screens show negative values.
        /// </summary>
        [Category("RMS System"), Description("Forecolor of the negative numbers.")]
        public Color NegativeNumberColor
        {
            get { return this.PRI_oNegativeColor; }
            set { this.PRI_oNegativeColor = value; }
        }

        /// <summary>
        /// When true it will refresh the window with hotkey.
        /// </summary>
        [Browsable(false)]
        public bool HotRefreshWindowEnabled
        {
            get { return this.PRI_bHotRefreshWindow; }
            set { this.PRI_bHotRefreshWindow = value; }
        }

        /// <summary>
        /// Gets or sets the hot refresh window key value.
        /// </summary>
        [Browsable(false)]
        public Keys HotRefreshWindowKey
        {
            get { return this.PRI_oHotRefreshWindow; }
            set { this.PRI_oHotRefreshWindow = value; }
        }

        /// <summary>
        /// Forecolor when the tick is negative.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor when the tick is negative."), DisplayName("TickNegativeColor")]
        public Color TickNegativeColor
        {
            get { return this.PRI_oTickNegativeColor; }
            set { this.PRI_oTickNegativeColor = value; }
        }

        /// <summary>
        /// Forecolor when the tick is positive.
        /// </summary>
        [Category("Quote Board"), Description("Forecolor when the tick is positive."), DisplayName("TickPositiveColor")]
        public Color TickPositiveColor
        {
            get { return this.PRI_oTickPositiveColor; }
            set { this.PRI_oTickPositiveColor = value; }
        }

        /// <summary>
        /// Forecolor when the tick is negative.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor when the tick is negative."), DisplayName("TickNegativeColor")]
        public Color TickNegativeColorMQ
        {
            get { return this.PRI_oTickNegativeColorMQ; }
            // Shares the label TickNegativeColor with the Quote Board property through
            // DisplayName. In code, the two are told apart only by the MQ suffix.
            set { this.PRI_oTickNegativeColorMQ = value; }
        }

        /// <summary>
        /// Forecolor when the tick is positive.
        /// </summary>
        [Category("Quote Board Mini"), Description("Forecolor when the tick is positive."), DisplayName("TickPositiveColor")]
        public Color TickPositiveColorMQ
        {
            get { return this.PRI_oTickPositiveColorMQ; }
            set { this.PRI_oTickPositiveColorMQ = value; }
        }

        /// <summary>
        /// Market Profile - Volume histogram color.
        /// </summary>
        [Category("Order Book"), Description("Market Profile - Volume histogram color."), DisplayName("MarketProfile HistogramColor")]
        public Color MarketProfileHistColor
        {
            get { return this.PRI_oMPHistColor; }
            set { this.PRI_oMPHistColor = value; }
        }

        /// <summary>
        /// Market Profile - Value Area color.
        /// </summary>
        [Category("Order Book"), Description("Market Profile - Value Area color."), DisplayName("MarketProfile VAColor")]
        public Color MarketProfileVAColor
        {
            get { return this.PRI_oMPVAColor; }
            set { this.PRI_oMPVAColor = value; }
        }

        /// <summary>
        /// Market Profile - Price of Control indicator color.
        /// </summary>
        [Category("Order Book"), Description("Market Profile - Price of Control indicator color."), DisplayName("MarketProfile POCColor")]
        public Color MarketProfilePOCColor
        {
            get { return this.PRI_oMPPOCColor; }
            set { this.PRI_oMPPOCColor = value; }
        }

        /// <summary>
        /// Market Profile - Volume Price of Control indicator color.
        /// </summary>
        [Category("Order Book"), Description("Market Profile - Volume Price of Control indicator color."), DisplayName("MarketProfile vPOCColor")]
        public Color MarketProfilevPOCColor
        {
            get { return this.PRI_oMPvPOCColor; }
            set { this.PRI_oMPvPOCColor = value; }
        }

        /// <summary>
        /// Market Profile - Open Price color.
        /// </summary>
        [Category("Order Book"), Description("Market Profile - Open Price color."), DisplayName("MarketProfile OpenPriceColor")]
        public Color MarketProfileOpenColor
        {
            get { return this.PRI_oMPOpenColor; }
            set { this.PRI_oMPOpenColor = value; }
        }

        /// <summary>
        /// when true will set the selection state if relationship remains after order fills or cancel (bracket or exit together)
        /// </summary>
        [Browsable(false)]
        public bool KeepSelection
        {
            get { return this.PRI_bKeepSelection; }
            set { this.PRI_bKeepSelection = value; }
        }

        /// <summary>
        /// gets or sets the suppression of SelLoadAlert related relationship break
        /// </summary>
        [Browsable(false)]
        public bool SuppressSelLoadAlert
        {
            get { return this.PRI_bSLAlertSuppress; }
            set { this.PRI_bSLAlertSuppress = value; }
        }

        /// <summary>
        /// Forecolor of P&L, Position, Account Balance when positive
        /// </summary>
        [Category("Chart"), Description("Forecolor of P&&L, Position, Account Balance when positive."), DisplayName("RiskPositiveColor")]
        public Color RiskPositiveColorCH
        {
            get { return this.PRI_oRiskPositiveColorCH; }
            // DisplayName drops the CH suffix for the grid. Code still has to use the property
            // name.
            set { this.PRI_oRiskPositiveColorCH = value; }
        }

        /// <summary>
        /// Forecolor of P&L, Position, Account Balance when negative
        /// </summary>
        [Category("Chart"), Description("Forecolor of P&&L, Position, Account Balance when negative."), DisplayName("RiskNegativeColor")]
        public Color RiskNegativeColorCH
        {
            get { return this.PRI_oRiskNegativeColorCH; }
            set { this.PRI_oRiskNegativeColorCH = value; }
        }

        /// <summary>
        /// Forecolor of P&L, Position, Account Balance when 0
        /// </summary>
        [Category("Chart"), Description("Forecolor of P&&L, Position, Account Balance when 0."), DisplayName("RiskZeroColor")]
        public Color RiskZeroColorCH
        {
            get { return this.PRI_oRiskZeroColorCH; }
            set { this.PRI_oRiskZeroColorCH = value; }
        }

        /// <summary>
        /// Forecolor of Avg Open Fill Price
        /// </summary>
        [Category("Chart"), Description("Forecolor of Avg Open Fill Price."), DisplayName("AvgOpenFillPriceColor")]
        public Color AvgOpenFillPriceColorCH
        {
            get { return this.PRI_oAvgOpenFillPriceColorCH; }
            // Shown as AvgOpenFillPriceColor in the Chart category, which is the same label the
            // grid gives AvgOpenFillPriceColor under Order Book. They are separate settings with
            // separate fields.
            set { this.PRI_oAvgOpenFillPriceColorCH = value; }
        }

        /// <summary>
        /// When true it will autoset price/quantity back to global settings when symbol changes in chart when using
        /// Order Book quantity key
        /// </summary>
        [Browsable(false)]
        public bool AutoSetDefaultQty
        {
            get { return this.PRI_bAutoSetDefaultQty; }
            set { this.PRI_bAutoSetDefaultQty = value; }
        }

        /// <summary>
        /// When true it keep chart drawings AskLine,BidLine,TradeLine when symbol/exchange changes in OrderBook
        /// </summary>
        [Browsable(false)]
        public bool RetainDrawingsChart
        {
            get { return this.PRI_bRetainDrawings; }
            set { this.PRI_bRetainDrawings = value; }
        }

        /// <summary>
        /// When true it will not show the AutoLiq early warning.
        /// </summary>
        [Browsable(false)]
        public bool SuppressAutoLiqWarning
        {
            get { return this.PRI_bAutoLiqEarlyWarningSuppress; }
            set { this.PRI_bAutoLiqEarlyWarningSuppress = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a shallow copy of the Options object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Returns a shallow copy of the options. The result has to be cast back to
            // GlobalOptions by the caller.
            try
            {
                // MemberwiseClone copies every field as it stands. Color, Keys, bool, byte, char,
                // int and double fields become independent copies. The Font and the string fields
                // refer to the same instances as the original. A clone is a different reference
                // from AppMain.PUB_oGlobalOptions, so InstillProps on a clone skips
                // GlobalOptionsToAdaptive and the restart check.
                return MemberwiseClone();
            }
            catch (Exception e)
            {
                // Failures are logged and null is returned, so callers need to check the result
                // before casting and using it.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        #endregion
    }
}
