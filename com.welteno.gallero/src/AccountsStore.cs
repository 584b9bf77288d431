using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards; // for CollectionCard

using com.prideren.omne;
using com.prideren.omne.om;

namespace com.welteno.gallero {
  /// <summary> Container class for holding underlying data store </summary>
  [Serializable]
  public class AccountsStore: CommonStore<String, AccountRecord> {

    /// <summary>Dictionary of RMS Active Accounts</summary>
    System.Collections.Generic.Dictionary<String, String> PRI_oRMSActive = new System.Collections.Generic.Dictionary<String, String>();

    /// <summary>Dictionary of Active Accounts</summary>
    System.Collections.Generic.Dictionary<String, String> PRI_oActive = new System.Collections.Generic.Dictionary<String, String>(50000);

    /// <summary>Dictionary of InActive Accounts</summary>
    System.Collections.Generic.Dictionary<String, String> PRI_oInactive = new System.Collections.Generic.Dictionary<String, String>(50000);

    /// <summary>Dictionary of Accounts by FCM.IB</summary>
    System.Collections.Generic.Dictionary<String, AccData> PRI_oFCMIB = new System.Collections.Generic.Dictionary<String, AccData>();

    /// <summary> Event fired when account get its first RMS Profile so value and format can be calculated </summary>
    public event Action<String> OnAccountRMSActive;

    /// <summary>
    /// Each row pairs a local field number with a server field id of the kind read through
    /// OMgetFieldCount and OMgetDataString. One server id can feed two local fields, as 56977 does
    /// for 45 and 50.
    /// </summary>
    public static readonly int[,] PUB_iFieldMapBRD = new Int32[,]  { 
       { 4, 54013}, //buy power
       { 6, 54014}, //net liquid
       {15, 54260}, //open orders
       {16, 54261}, //cumulative quanity
       {17, 54262}, //number of orders
       {29, 56965}, //current pos qty
       {25, 56961}, //total pos qty
       {26, 56962}, //long pos qty
       {27, 56963}, //short pos qty
       {28, 56964}, //net pos qty
       {34, 54041}, //open pnl
       {33, 54037}, //open long pnl
       {31, 54038}, //open short pnl
       {32, 54042}, //open dvp long pnl
       {35, 56967}, //open dv long pnl
       {38, 56970}, //avg open trade price
       {39, 56971}, //avg open trade price marg
       {41, 50142}, //qty multiplier
       {42, 56989}, //unrealized open pnl
       {45, 56977}, //traded pnl
       {50, 56977}, //sum pnl
       {51, 57013}, //commissions
       {52, 57014}, //hard fees
       {53, 57015}, //soft fees
       {59, 57009}, //total pnl
       {61, 57105}, //order bp requirement
       {62, 57106}, //dayorders bp requirement
       {63, 57107}, //position bp requirement
       {65, 57111}, //offlinepnl
       {66, 31035}, //AL SSM
       {67, 57113}, //paybackamount
       {69, 31040}, //USR DEF3
       {135, 31047}, //USR DEF4
       {74, 57950}, //realized PNL
       {75, 31036}, //TOTAL PNL AL
       {76, 31037}, //TIME  AL
       {77, 31039}, //FLAT AL
       {96, 31038}, //AUTO LIQUIDATE_THRESHOLD
       {111, 53076}, //MARGIN_BALANCE
       {142, 53557}, //MARGIN_BALANCE_EXCESS_NEGATIVE
       {143, 53536}, //MARGIN_BALANCE_CURRENCY
       {113, 31049}, //CASH_ON_HAND
       {123, 53562}, //CASH_IN_LIEU
       {124, 53563}, //MARGIN_BALANCE_DAY_OF
       {125, 53564}, //MARGIN_BALANCE_OVERNIGHT
       {126, 57956}, //PNL_DAY_MTM_LAST_TRADE
       {127, 57957}, //PNL_DAY_MTM
       {128, 57954}, //PNL_DAY_LAST_TRADE
       {129, 57955}, //PNL_DAY
       {130, 57155}, //COMMISSIONS_ACCRUED
       {131, 57181}, //EXCHANGE_FEES_ACCRUED
       {133, 57958}, //MARGIN_BALANCE_ADJUSTMENT
       {134, 57182}, //CLEARING_FEES_ACCRUED
       {144, 57400}, //MTM_ACCOUNT_ZOMBOVIEW  
       {145, 57403}, //TRADE_ACTIVITY_LOG_ZOMBOVIEW
       {146, 57404}, //OPEN_POSITION_ZOMBOVIEW
       {156, 57185}, //NET_QUANTITY
       {157, 53545}, //AVAILABLE_FUNDS
       {158, 53559}, //MARGIN_BALANCE_RY
       {159, 53558}, //MARGIN_BALANCE_EXCESS_POSITIVE
       {160, 53537}, //ADMIN_OVERRIDING_MARGIN_PERCENTAGE
       {161, 57114}, //CEPMCHECK
       {162, 57189}, //ADDITIONAL_WORKING_BP
       {171, 53590}, //ROUND_TURN_FEES
       {172, 53591}, //NET_INTEREST_PERCENT_ADJUSTED
       {173, 53592}, //MARGIN_MANAGER_MARGIN_INFO
       {174, 53593}  //MARGIN_MANAGER_NET_CASH
    };

    public static readonly int[,] PUB_iFieldMapRR = new Int32[,]  { 
       { 1, 54002}, //login id
       {24, 54008}, //account type
       { 4, 54013}, //buy power
       {40, 56972}, //max usable bp
       {20, 54009}, //account currency
       {21, 54035}, //bp available
       {22, 54019}, //login alias
       {23, 10105}, //user NAME
       {36, 56968}, //avg position price
       {38, 56970}, //avg open trade price
       {39, 56971}, //avg open trade price marg
       {36, 56968}, //avg position price
       {15, 54260}, //open orders
       {16, 54261}, //cumulative quanity
       {17, 54262}, //number of orders
       {29, 56965}, //current pos qty
       {25, 56961}, //total pos qty
       {26, 56962}, //long pos qty
       {27, 56963}, //short pos qty
       {28, 56964}, //net pos qty
       {34, 54041}, //open pnl
       {33, 54037}, //open long pnl
       {31, 54038}, //open short pnl
       {32, 54042}, //open dvp long pnl
       {35, 56967}, //open dv long pnl
       {41, 50142}, //qty multiplier
       {42, 56989}, //unrealized open pnl
       {45, 56977}, //traded pnl
       {46, 54383}, //paypct
       {50, 56977}, //sum pnl
       {51, 57013}, //commissions
       {52, 57014}, //hard fees
       {53, 57015}, //soft fees
       {54, 57027}, //cumulative day vol
       {55, 57016}, //clearing fees
       {56, 57017}, //exchange fees
       {57, 57018}, //opening fees
       {58, 57019}, //closing fees
       {59, 57009}, //total pnl
       {61, 57105}, //order bp requirement
       {62, 57106}, //dayorders bp requirement
       {63, 57107}, //position bp requirement
       {65, 57111}, //offlinepnl
       {66, 31035}, //AL SSM
       {67, 57113}, //paybackamount
       {68, 57028}, //net volume
       {69, 31040}, //USR DEF3
       {135, 31047}, //USR DEF4
       {64, 57110}, //clearingpnl
       {155, 57184}, //limit per order
       {156, 57185}, //netquantity
       {70, 54774}, //priceFormat
       {71, 53368}, //instru dv
       {72, 53369}, //instru cp
       {73, 53370}, //instru cp currcode
       {74, 57950}, //realized PNL
       {75, 31036}, //TOTAL PNL AL
       {76, 31037}, //TIME  AL
       {77, 31039}, //FLAT AL
       {96, 31038}, //AUTO LIQUIDATE_THRESHOLD
       {78, 53377}, //PROFIT_VALUE_PCT
       {80, 57406}, //PNL_DAY_XM
       {81, 57407}, //PNL_DAY_MTM_LAST_TRADE_XM
       {82, 57408}, //PNL_DAY_MTM_XM
       {83, 57409}, //PNL_DAY_LAST_TRADE_XM
       {84, 57410}, //PNL_DAY_XM_XM
       {85, 57411}, //COMMISSIONS_ACCRUED_XM
       {86, 57412}, //EXCHANGE_FEES_ACCRUED_XM
       {87, 57417}, //MARGIN_BALANCE_ADJUSTMENT_XM
       {88, 57418}, //CLEARING_FEES_ACCRUED_XM
       {89, 53380},
       {90, 53381},
       {97, 53384},
       {99, 53386},
       {98, 53385},
       {104, 53388},
       {110, 53387},
       {111, 53076}, //MARGIN_BALANCE
       {142, 53557}, //MARGIN_BALANCE_EXCESS_NEGATIVE
       {143, 53536}, //MARGIN_BALANCE_CURRENCY
       {113, 31049}, //CASH_ON_HAND
       {115, 53077}, //CEPM_CC
       {116, 53078}, //CEPM_DV
       {117, 53079}, //CEPM_BU
       {147, 53566}, //BASE_CURR_CONVERT_TO_USD_FACTOR	
       {148, 53567}, //BASE_CURR_CONVERT_FROM_USD_FACTOR	
       {118, 53546}, //ACCRUED_INTEREST
       {119, 53547}, //ACCRUED_INTEREST_BASE_CURRENCY
       {120, 53548}, //ACCRUED_INTEREST_CURRENCY
       {121, 53549}, //INTEREST_TYPE
       {122, 53550}, //INTEREST_VALUE_TYPE
       {123, 53562}, //CASH_IN_LIEU
       {124, 53563}, //MARGIN_BALANCE_DAY_OF
       {125, 53564}, //MARGIN_BALANCE_OVERNIGHT
       {126, 57956}, //PNL_DAY_MTM_LAST_TRADE
       {127, 57957}, //PNL_DAY_MTM
       {128, 57954}, //PNL_DAY_LAST_TRADE
       {129, 57955}, //PNL_DAY
       {130, 57155}, //COMMISSIONS_ACCRUED
       {131, 57181}, //EXCHANGE_FEES_ACCRUED
       {133, 57958}, //MARGIN_BALANCE_ADJUSTMENT
       {134, 57182}, //CLEARING_FEES_ACCRUED
       {144, 57400}, //MTM_ACCOUNT_ZOMBOVIEW  
       {145, 57403}, //TRADE_ACTIVITY_LOG_ZOMBOVIEW
       {146, 57404}, //OPEN_POSITION_ZOMBOVIEW
       {149, 53570}, //NET_INTEREST_ADJUSTMENT_AMOUNT
       {157, 53545}, //AVAILABLE_FUNDS
       {158, 53559}, //MARGIN_BALANCE_RY
       {159, 53558}, //MARGIN_BALANCE_EXCESS_POSITIVE
       {160, 53537}, //ADMIN_OVERRIDING_MARGIN_PERCENTAGE
       {161, 57114}, //CEPMCHECK
       {162, 57189}, //ADDITIONAL_WORKING_BP
       {171, 53590}, //ROUND_TURN_FEES
       {172, 53591}, //NET_INTEREST_PERCENT_ADJUSTED
       {173, 53592}, //MARGIN_MANAGER_MARGIN_INFO
       {174, 53593}  //MARGIN_MANAGER_NET_CASH
      
    };

    /// <summary>
    /// Some names here use other server ids than in the BRD and RR tables. For example,
    /// MARGIN_BALANCE is 53552 here but 53076 there.
    /// </summary>
    public static readonly int[,] PUB_iFieldMapRMS = new Int32[,] {
      {20, 54009}, //account currency
      {21, 54035}, //bp available
      {22, 54019}, //login alias
      {23, 10105}, //user NAME
      {15, 54260}, //open orders
      {16, 54261}, //cumulative quanity
      {17, 54262}, //number of orders
      {29, 56965}, //current pos qty
      {36, 56968}, //avg position price
      {38, 56970}, //avg open trade price
      {39, 56971}, //avg open trade price marg
      {43, 56988}, //open pnl withhout unrealized
      {44, 56976}, //traded pnl
      {54, 57027}, //cumulative day vol
      {55, 57016}, //clearing fees
      {56, 57017}, //exchange fees
      {57, 57018}, //opening fees
      {58, 57019}, //closing fees
      {59, 57009}, //total pnl
      {64, 57110}, //clearingpnl
      {155, 57184}, //limit per order
      {68, 57028}, //net volume
      {70, 54774}, //priceFormat
      {71, 53368}, //instru dv
      {72, 53369}, //instru cp
      {73, 53370}, //instru cp currcode
      {78, 53377}, //profit pct
      {66, 31035}, //AL SSM
      {75, 31036}, //total pnl al ssm
      {76, 31037}, //time al ssm
      {77, 31039}, //flat al ssm
      {96, 31038}, //auto_liq
      {91, 31041}, //prod al ssm
      {92, 53530}, //prod profit_pct
      {93, 53531}, //prod loss_pct
      {94, 53532}, //prod liq_dv_amt
      {95, 53533}, //prod liq_va_amt
      {79, 31042}, //prod time al ssm

      {105, 53540}, //admin defined product, alert threshold trigger enable flag	
      {106, 53541}, //admin defined product, profit percent(s), of current open position's pnl	
      {107, 53542}, //admin defined product, loss percent(s), of current open position's pnl	
      {108, 53543}, //admin defined product, liquidation (dollar value) amount, when this amount is met, auto-liquidate will start	
      {109, 53544}, //admin defined product, alert execution time	
      {89, 53380}, //PROFIT_VALUE_PCT
      {90, 53381}, //prod time al desc
      {97, 53384}, //time al localtime
      {99, 53386}, //flat al ssm
      {98, 53385}, //flat al localtime
      {100, 31043}, //USR DEF5
      {101, 31044}, //USR DEF6
      {102, 31045}, //USR DEF7
      {103, 31046}, //USR DEF8
      {115, 53077}, //CEPM_CC
      {116, 53078}, //CEPM_DV
      {117, 53079}, //CEPM_BU
      {147, 53566}, //BASE_CURR_CONVERT_TO_USD_FACTOR	
      {148, 53567}, //BASE_CURR_CONVERT_FROM_USD_FACTOR	
      {136, 31048}, //CASH_ON_HAND
      {137, 53552}, //MARGIN_BALANCE
      {138, 53535}, //MARGIN_BALANCE_CURRENCY
      {139, 53565}, //NET_LIQUID_VALUE
      {140, 53551}, //ACCOUNT_BALANCE
      {141, 53534}, //ADMIN_DEFINED_ALERT_THRESHOLD

      {151, 53571}, //MTM_ZOMBOVIEW
      {152, 53572}, //TRADE_ACTIVITY_LOG_ZOMBOVIEW
      {153, 53573} //OPEN_POSITION_ZOMBOVIEW
    };

    /// <summary>
    /// Rows 80 to 88 also appear in PUB_iFieldMapRR with the same ids.
    /// </summary>
    public static readonly int[,] PUB_iFieldMapPRF = new Int32[,] {
      {80, 57406}, //PNL_DAY_XM
      {81, 57407}, //PNL_DAY_MTM_LAST_TRADE_XM
      {82, 57408}, //PNL_DAY_MTM_XM
      {83, 57409}, //PNL_DAY_LAST_TRADE_XM
      {84, 57410}, //PNL_DAY_XM_XM
      {85, 57411}, //COMMISSIONS_ACCRUED_XM
      {86, 57412}, //EXCHANGE_FEES_ACCRUED_XM
      {87, 57417}, //MARGIN_BALANCE_ADJUSTMENT_XM
      {88, 57418}  //CLEARING_FEES_ACCRUED_XM
    };

    #region GetBasicFuns
    /// <summary> Default Constructor </summary>
    public AccountsStore() : base() { }

    /// <summary> Constructor for initial capacity </summary>
    /// <param name="iSize"> Specified Intial Capacity </param>
    public AccountsStore(Int32 iSize) : base(iSize) { }
    #endregion GetBasicFuns

    public const int SEC_PER_DAY = 60 * 60 * 24;
    /// <summary>
    /// 600 seconds. Buckets this near or nearer trigger IsMatchThenShowAlerts, and the remaining
    /// time is shown in whole minutes.
    /// </summary>
    public const int AL_ALERT_PD = 60 * 10; //alert 10 mins ahead

    /// <summary>
    /// Brings the three account-level liquidation schedules into line with the fields present in
    /// oMnm. Level "1" is FCM, "2" is IB and "3" is Trd in the reverse index. Only the first value
    /// of each field is read. An exception is logged, and the levels already processed stay as they
    /// are.
    /// </summary>
    public void HandleALTimes(String sAccKey, AccountRecord oAcc, OMNM oMnm) {
      try {
        bool bSent = false;
        bool bEnDis = false;

        // Level "1" pairs server field 31035, kept in field 165, with 31041, kept in field 168.
        if (oMnm.OMgetFieldCount(31035) > 0) {
          bSent = true;
          oAcc.Set(165, oMnm.OMgetDataString(31035, 0));
        }

        if (oMnm.OMgetFieldCount(31041) > 0) {
          bSent = true;
          oAcc.Set(168, oMnm.OMgetDataString(31041, 0));
        }

        // Either field arriving is enough. The flag is then read back from field 165 and the time
        // from field 168, so a message carrying only one of them reuses the value stored earlier.
        // RemTimeAcc returns true only when the account already sits at the same time, and it
        // refreshes the flag in place. Otherwise any old entry is gone and AddTimeAcc places the
        // account at the new time. An empty field 168 leaves the account unscheduled at this
        // level, because AddTimeAcc rejects it.
        if (bSent) {
          // Only the exact text "enabled" counts as on. Any other value, including a different
          // case, is off.
          bEnDis = oAcc.Get(165) == "enabled";

          if (!AppMain.PUB_oAccountStore.RemTimeAcc(sAccKey, "1", oAcc.Get(168), bEnDis)) {
            AppMain.PUB_oAccountStore.AddTimeAcc(oAcc.Get(168), sAccKey, oAcc, "1", bEnDis);
          }
        }

        bSent = false;
        if (oMnm.OMgetFieldCount(53540) > 0) {
          bSent = true;
          oAcc.Set(166, oMnm.OMgetDataString(53540, 0));
        }

        if (oMnm.OMgetFieldCount(53544) > 0) {
          bSent = true;
          oAcc.Set(169, oMnm.OMgetDataString(53544, 0));
        }

        // Level "2" follows the same pattern, with the flag in field 166 and the time in field
        // 169.
        if (bSent) {
          bEnDis = oAcc.Get(166) == "enabled";

          if (!AppMain.PUB_oAccountStore.RemTimeAcc(sAccKey, "2", oAcc.Get(169), bEnDis)) {
            AppMain.PUB_oAccountStore.AddTimeAcc(oAcc.Get(169), sAccKey, oAcc, "2", bEnDis);
          }
        }

        bSent = false;
        if (oMnm.OMgetFieldCount(53530) > 0) {
          bSent = true;
          oAcc.Set(167, oMnm.OMgetDataString(53530, 0));
        }

        if (oMnm.OMgetFieldCount(31042) > 0) {
          bSent = true;
          oAcc.Set(170, oMnm.OMgetDataString(31042, 0));
        }

        // Level "3" follows the same pattern, with the flag in field 167 and the time in field
        // 170.
        if (bSent) {
          bEnDis = oAcc.Get(167) == "enabled";

          if (!AppMain.PUB_oAccountStore.RemTimeAcc(sAccKey, "3", oAcc.Get(170), bEnDis)) {
            AppMain.PUB_oAccountStore.AddTimeAcc(oAcc.Get(170), sAccKey, oAcc, "3", bEnDis);
          }
        }
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Product-level counterpart of HandleALTimes. The presence of fields 31041, 53544 and 31042 in
    /// oMnm only triggers each level. The product key (field 35) and the times (fields 59, 75, 69)
    /// are read from oRMSPos, so the position record must already hold the new values when this
    /// runs. Accounts not in the store are skipped.
    /// </summary>
    public void HandleALProdTimes(String sAccKey, PositionRecord oRMSPos, OMNM oMnm) {
      try {
        AccountRecord oAcc = null;

        if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) {
          return;
        }

        if (oMnm.OMgetFieldCount(31041) > 0) {
          if (!AppMain.PUB_oAccountStore.RemTimeAccProd(sAccKey, oRMSPos.Get(35), "1", oRMSPos.Get(59))) {
            AppMain.PUB_oAccountStore.AddTimeAccProd(oRMSPos.Get(59), sAccKey, oAcc, oRMSPos.Get(35), "1");
          }
        }

        if (oMnm.OMgetFieldCount(53544) > 0) {
          if (!AppMain.PUB_oAccountStore.RemTimeAccProd(sAccKey, oRMSPos.Get(35), "2", oRMSPos.Get(75))) {
            AppMain.PUB_oAccountStore.AddTimeAccProd(oRMSPos.Get(75), sAccKey, oAcc, oRMSPos.Get(35), "2");
          }
        }

        if (oMnm.OMgetFieldCount(31042) > 0) {
          if (!AppMain.PUB_oAccountStore.RemTimeAccProd(sAccKey, oRMSPos.Get(35), "3", oRMSPos.Get(69))) {
            AppMain.PUB_oAccountStore.AddTimeAccProd(oRMSPos.Get(69), sAccKey, oAcc, oRMSPos.Get(35), "3");
          }
        }
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    #region Abstract Funs

    /// <summary>
    /// Alert schedule. The key is seconds after local midnight (0 to 86399); the value holds the
    /// accounts due at that second, by account key. An account can sit in several buckets, with one
    /// ALAcc per bucket, each carrying only the levels and products set for that time.
    /// </summary>
    public SortedList<int, SortedList<string, ALAcc>> PRI_oALTimes = new SortedList<int, SortedList<String, ALAcc>>();
    /// <summary>
    /// Reverse index from the account key plus "FCM", "IB" or "Trd" (plus the product key for
    /// product entries) to the bucket key. It lets a level be found and moved without scanning
    /// PRI_oALTimes. This index and PRI_oALTimes must be changed together.
    /// </summary>
    public Dictionary<string, int> PRI_oALTimesRev = new Dictionary<string, int>();

    /// <summary>
    /// Puts the account into the bucket for sSsm at one level and records this in PRI_oALTimesRev.
    /// Returns false and changes nothing for an empty or non-numeric sSsm. Does not remove an
    /// earlier entry for the same level, so RemTimeAcc has to run first.
    /// </summary>
    public bool AddTimeAcc(String sSsm, string sAccKey, AccountRecord oAcc, string sLevel, bool bEnDis) {
      try {
        int iSsm;
        SortedList<String, ALAcc> oUsers;
        ALAcc oUser;

        if (String.IsNullOrEmpty(sSsm)) {
          return false;
        }

        if (!Int32.TryParse(sSsm, out iSsm)) {
          return false;
        }

        // sSsm is read as seconds after UTC midnight and turned into seconds after local midnight,
        // which is the key used in PRI_oALTimes. Example: 50400 (14:00 UTC) at UTC-5 becomes 09:00
        // local, key 32400. Values above 86399 or below zero roll into the next or previous day
        // and still give a key from 0 to 86399.
        DateTime oDate = DateTime.UtcNow;
        oDate = oDate.Date;
        oDate = oDate.AddSeconds(iSsm);
        oDate = oDate.ToLocalTime();
        iSsm = (int)(oDate.TimeOfDay.TotalSeconds);

        if (!PRI_oALTimes.TryGetValue(iSsm, out oUsers)) {
          oUsers = new SortedList<string, ALAcc>();
          PRI_oALTimes.Add(iSsm, oUsers);
        }

        if (!oUsers.TryGetValue(sAccKey, out oUser)) {
          oUser = new ALAcc(sAccKey, oAcc.Get(24));
          oUsers.Add(sAccKey, oUser);
        }

        switch (sLevel) {
          case "1":
            oUser.bFCM = true;
            oUser.bFCMEnDis = bEnDis;
            PRI_oALTimesRev[sAccKey + "FCM"] = iSsm;
            break;

          case "2":
            oUser.bIB = true;
            oUser.bIBEnDis = bEnDis;
            PRI_oALTimesRev[sAccKey + "IB"] = iSsm;
            break;

          case "3":
            oUser.bTrd = true;
            oUser.bTrdEnDis = bEnDis;
            PRI_oALTimesRev[sAccKey + "Trd"] = iSsm;
            break;
        }

        return true;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return false;
      }
    }

    /// <summary>
    /// Returns true only when the level is already scheduled at the time in sSsmNew, converted as
    /// in AddTimeAcc. The enable flag is then refreshed and nothing moves. In every other case it
    /// returns false: either the level is not scheduled, or it was scheduled at another time and
    /// has now been taken out. With no sSsmNew, iSsmNew stays -1, which never equals a key, so an
    /// existing entry is removed.
    /// </summary>
    public bool RemTimeAcc(string sAccKey, string sLevel, string sSsmNew = null, bool bEnDis = false) {
      try {
        string sKey = String.Empty;
        int iOldTime;
        SortedList<String, ALAcc> oUsers;
        ALAcc oUser;
        int iSsmNew = -1;

        switch (sLevel) {
          case "1":
            sKey = sAccKey + "FCM";
            break;
          case "2":
            sKey = sAccKey + "IB";
            break;
          case "3":
            sKey = sAccKey + "Trd";
            break;
        }

        if (!PRI_oALTimesRev.TryGetValue(sKey, out iOldTime)) {
          return false;
        }

        // The reverse entry points at a bucket that no longer exists. Dropping it lets the next
        // add start fresh.
        if (!PRI_oALTimes.TryGetValue(iOldTime, out oUsers)) {
          PRI_oALTimesRev.Remove(sKey);
          return false;
        }

        if (!oUsers.TryGetValue(sAccKey, out oUser)) {
          return false;
        }

        if (!string.IsNullOrEmpty(sSsmNew)) {
          if (Int32.TryParse(sSsmNew, out iSsmNew)) {
            DateTime oDate = DateTime.UtcNow;
            oDate = oDate.Date;
            oDate = oDate.AddSeconds(iSsmNew);
            oDate = oDate.ToLocalTime();
            iSsmNew = (int)(oDate.TimeOfDay.TotalSeconds);
          }
        }

        switch (sLevel) {
          case "1":
            if (iOldTime == iSsmNew) {
              oUser.bFCM = true;
              oUser.bFCMEnDis = bEnDis;
              return true;
            }
            oUser.bFCM = false;
            break;

          case "2":
            if (iOldTime == iSsmNew) {
              oUser.bIB = true;
              oUser.bIBEnDis = bEnDis;
              return true;
            }
            oUser.bIB = false;
            break;

          case "3":
            if (iOldTime == iSsmNew) {
              oUser.bTrd = true;
              oUser.bTrdEnDis = bEnDis;
              return true;
            }
            oUser.bTrd = false;
            break;
        }

        // The ALAcc leaves its bucket only when no level flag and no product remain. The bucket
        // goes once it is empty, so empty buckets are not left behind for the alert loop.
        PRI_oALTimesRev.Remove(sKey);
        if (!oUser.bFCM && !oUser.bIB && !oUser.bTrd && oUser.oFCMProducts.Count == 0 && oUser.oIBProducts.Count == 0 && oUser.oTrdProducts.Count == 0) {
          oUsers.Remove(sAccKey);
          if (oUsers.Count == 0) {
            PRI_oALTimes.Remove(iOldTime);
          }
        }
        return false;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return false;
      }
    }

    /// <summary>
    /// Product-level form of AddTimeAcc. The product joins the level list and oAllRMSProducts only
    /// if the level list lacks it. The reverse key ends with sProd, so each product keeps its own
    /// time.
    /// </summary>
    public bool AddTimeAccProd(String sSsm, string sAccKey, AccountRecord oAcc, String sProd, string sLevel) {
      try {
        int iSsm;
        SortedList<String, ALAcc> oUsers;
        ALAcc oUser;

        if (String.IsNullOrEmpty(sSsm)) {
          return false;
        }

        if (!Int32.TryParse(sSsm, out iSsm)) {
          return false;
        }

        DateTime oDate = DateTime.UtcNow;
        oDate = oDate.Date;
        oDate = oDate.AddSeconds(iSsm);
        oDate = oDate.ToLocalTime();
        iSsm = (int)(oDate.TimeOfDay.TotalSeconds);

        if (!PRI_oALTimes.TryGetValue(iSsm, out oUsers)) {
          oUsers = new SortedList<string, ALAcc>();
          PRI_oALTimes.Add(iSsm, oUsers);
        }

        if (!oUsers.TryGetValue(sAccKey, out oUser)) {
          oUser = new ALAcc(sAccKey, oAcc.Get(24));
          oUsers.Add(sAccKey, oUser);
        }

        switch (sLevel) {
          case "1":
            if (!oUser.oFCMProducts.Contains(sProd)) {
              oUser.oFCMProducts.Add(sProd);
              oUser.oAllRMSProducts.Add(sProd);
            }
            PRI_oALTimesRev[sAccKey + "FCM" + sProd] = iSsm;
            break;

          case "2":
            if (!oUser.oIBProducts.Contains(sProd)) {
              oUser.oIBProducts.Add(sProd);
              oUser.oAllRMSProducts.Add(sProd);
            }
            PRI_oALTimesRev[sAccKey + "IB" + sProd] = iSsm;
            break;

          case "3":
            if (!oUser.oTrdProducts.Contains(sProd)) {
              oUser.oTrdProducts.Add(sProd);
              oUser.oAllRMSProducts.Add(sProd);
            }
            PRI_oALTimesRev[sAccKey + "Trd" + sProd] = iSsm;
            break;
        }

        return true;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return false;
      }
    }

    /// <summary>
    /// Same contract as RemTimeAcc, for one product at one level. Returns true when the product is
    /// already at the time in sSsmNew, and re-adds it to the list if it is missing. Returns false
    /// otherwise.
    /// </summary>
    public bool RemTimeAccProd(string sAccKey, string sProd, string sLevel, string sSsmNew = null) {
      try {
        string sKey = string.Empty;
        int iOldTime;
        SortedList<String, ALAcc> oUsers;
        ALAcc oUser;
        int iSsmNew = -1;

        switch (sLevel) {
          case "1":
            sKey = sAccKey + "FCM" + sProd;
            break;
          case "2":
            sKey = sAccKey + "IB" + sProd;
            break;
          case "3":
            sKey = sAccKey + "Trd" + sProd;
            break;
        }

        if (!PRI_oALTimesRev.TryGetValue(sKey, out iOldTime)) {
          return false;
        }

        if (!PRI_oALTimes.TryGetValue(iOldTime, out oUsers)) {
          PRI_oALTimesRev.Remove(sKey);
          return false;
        }

        if (!oUsers.TryGetValue(sAccKey, out oUser)) {
          return false;
        }

        if (!String.IsNullOrEmpty(sSsmNew)) {
          if (Int32.TryParse(sSsmNew, out iSsmNew)) {
            DateTime oDate = DateTime.UtcNow;
            oDate = oDate.Date;
            oDate = oDate.AddSeconds(iSsmNew);
            oDate = oDate.ToLocalTime();
            iSsmNew = (int)(oDate.TimeOfDay.TotalSeconds);
          }
        }

        switch (sLevel) {
          case "1":
            if (iOldTime == iSsmNew) {
              if (!oUser.oFCMProducts.Contains(sProd)) {
                oUser.oFCMProducts.Add(sProd);
                oUser.oAllRMSProducts.Add(sProd);
              }
              return true;
            }
            else {
              if (oUser.oFCMProducts.Remove(sProd)) {
                //nothing
              }
              else {
                return false;
              }
            }
            break;

          case "2":
            if (iOldTime == iSsmNew) {
              if (!oUser.oIBProducts.Contains(sProd)) {
                oUser.oIBProducts.Add(sProd);
                oUser.oAllRMSProducts.Add(sProd);
              }
              return true;
            }
            else {
              if (oUser.oIBProducts.Remove(sProd)) {
                //nothing
              }
              else {
                return false;
              }
            }
            break;

          case "3":
            if (iOldTime == iSsmNew) {
              if (!oUser.oTrdProducts.Contains(sProd)) {
                oUser.oTrdProducts.Add(sProd);
                oUser.oAllRMSProducts.Add(sProd);
              }
              return true;
            }
            else {
              if (oUser.oTrdProducts.Remove(sProd)) {
                //nothing
              }
              else {
                return false;
              }
            }
            break;
        }

        PRI_oALTimesRev.Remove(sKey);

        // Runs after a level list has shrunk and before the emptiness check below.
        oUser.UpdateRMSProducts();

        if (!oUser.bFCM && !oUser.bIB && !oUser.bTrd && oUser.oFCMProducts.Count == 0 && oUser.oIBProducts.Count == 0 && oUser.oTrdProducts.Count == 0) {
          oUsers.Remove(sAccKey);
          if (oUsers.Count == 0) {
            PRI_oALTimes.Remove(iOldTime);
          }
        }
        return false;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return false;
      }
    }

    /// <summary>Function to Check if Key Exists in Collection</summary>
    /// <param name="sKey">Key</param>
    /// <returns></returns>
    public bool IsActive(String sKey) {
      try {
        // Checked here because Dictionary.ContainsKey throws on a null key.
        if (sKey == null)
          return false;
        return PRI_oActive.ContainsKey(sKey);
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return false;
      }
    }

    public static Int32 IsWithinFutureWindow(Int32 iCurrentSSM, Int32 iTargetSSM) {
      try {
        // Seconds from iCurrentSSM forward to iTargetSSM, wrapping past midnight. Both values must
        // lie in 0 to 86399, or the result can fall outside that range. Example: current 86000 and
        // target 200 give (200 - 86000 + 86400) % 86400 = 600. Equal times give 0, not a full day.
        return (iTargetSSM - iCurrentSSM + SEC_PER_DAY) % SEC_PER_DAY;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return 0;
      }
    }

    public void IsMatchThenShowAlerts() {
      try {
        if (PRI_oALTimes.Count == 0) {
          return;
        }

        // Local time of day, to match the local keys built from UTC seconds in AddTimeAcc and
        // AddTimeAccProd. Every call made while a bucket is in the window passes it to GetMsg
        // again; whether a repeat is shown depends on what GetMsg returns.
        int iCurrentSSM = (int)DateTime.Now.TimeOfDay.TotalSeconds;
        int iDiff;
        ALAcc oUser;
        SortedList<String, ALAcc> oUsers;
        string sMsg;

        for (int i = 0; i < PRI_oALTimes.Count; i++) {
          iDiff = IsWithinFutureWindow(iCurrentSSM, PRI_oALTimes.Keys[i]);
          // Only buckets 1 to 600 seconds ahead raise an alert. A bucket at exactly the current
          // second gives 0 and is passed over. The integer division rounds minutes down: 599
          // seconds shows as 9, and anything under 60 shows as 0.
          if (iDiff > 0 && iDiff <= AL_ALERT_PD) {
            oUsers = PRI_oALTimes.Values[i];
            iDiff /= 60;
            for (int j = 0; j < oUsers.Count; j++) {
              oUser = oUsers.Values[j];

              sMsg = oUser.GetMsg(iDiff, iCurrentSSM);
              if (!string.IsNullOrEmpty(sMsg)) {

                AppMain.PUB_oMainFrame.ShowAdminAlert(sMsg, null, oUser.sAccIdDisplay, 80);
              }
            }
          }
        }
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>Function to Check if Key Exists in Collection</summary>
    /// <param name="sKey">Key</param>
    /// <returns></returns>
    public bool IsInactive(String sKey) {
      try {
        if (sKey == null)
          return false;
        return PRI_oInactive.ContainsKey(sKey);
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return false;
      }
    }

    /// <summary>Function to Move from Inactive to Active and Vice Versa</summary>
    /// <param name="sKey">Key</param>
    public void SetStatus(String sKey, AccountRecord oAcc, String sStatus, NotifyMsgAcc oMsg = null) {
      try {
        oAcc.Set(30, sStatus); //account status

        String sIB = oAcc.Get(6); //IB
        // The group key is field 4 followed by field 6, with no separator. GetAccountsIB rebuilds
        // it from the login's FCM id plus the IB id, so only accounts whose field 4 equals that id
        // are found there. Groups are created on first use and removed only by Clear.
        String sRootKey = oAcc.Get(4) + sIB;

        AccData oData;
        if (!PRI_oFCMIB.ContainsKey(sRootKey)) {
          oData = new AccData();
          PRI_oFCMIB.Add(sRootKey, oData);
        }
        else {
          oData = PRI_oFCMIB[sRootKey];
        }
        Dictionary<string, string> PRI_oFCMIBActive = oData.PUB_oActive;
        Dictionary<string, string> PRI_oFCMIBInactive = oData.PUB_oInActive;

        // Any status other than exactly "inactive" is treated as active. The account is kept in
        // just one of the active and inactive sets, both overall and within its FCM+IB group. The
        // oMsg flags are set only on a real change.
        if (sStatus == "inactive") {
          //add inactive
          if (!PRI_oInactive.ContainsKey(sKey)) {
            PRI_oInactive.Add(sKey, null); //add to inactive
          }

          //remove active
          if (PRI_oActive.ContainsKey(sKey)) {
            PRI_oActive.Remove(sKey); //remove from active
            if (oMsg != null) {
              oMsg.bInActivated = true; //alert inactivated
            }
          }

          //add fcmib inactive
          if (!PRI_oFCMIBInactive.ContainsKey(sKey)) {
            PRI_oFCMIBInactive.Add(sKey, null); //add to inactive
          }

          //remove fcmib active
          if (PRI_oFCMIBActive.ContainsKey(sKey)) {
            PRI_oFCMIBActive.Remove(sKey); //remove from active
          }
        }
        else {
          //add active
          if (!PRI_oActive.ContainsKey(sKey)) {
            PRI_oActive.Add(sKey, null); //add to active
          }

          //remove inactive
          if (PRI_oInactive.ContainsKey(sKey)) {
            PRI_oInactive.Remove(sKey); //remove from inactive
            if (oMsg != null) {
              oMsg.bActivated = true; //alert activated
            }
          }

          //add fcmib active
          if (!PRI_oFCMIBActive.ContainsKey(sKey)) {
            PRI_oFCMIBActive.Add(sKey, null);
          }

          //remove fcmib inactive
          if (PRI_oFCMIBInactive.ContainsKey(sKey)) {
            PRI_oFCMIBInactive.Remove(sKey);
          }
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary>
    /// Same as SetStatus, but the FCM+IB groups are not touched. Accounts set only through here do
    /// not appear in GetAccountsIB or GetAccountsIBInactive.
    /// </summary>
    public void SetStatusRef(String sKey, AccountRecord oAcc, String sStatus, NotifyMsgAcc oMsg = null) {
      try {
        oAcc.Set(30, sStatus); //account status

        if (sStatus == "inactive") {
          //add inactive
          if (!PRI_oInactive.ContainsKey(sKey)) {
            PRI_oInactive.Add(sKey, null); //add to inactive
          }

          //remove active
          if (PRI_oActive.ContainsKey(sKey)) {
            PRI_oActive.Remove(sKey); //remove from active
            if (oMsg != null) {
              oMsg.bInActivated = true; //alert inactivated
            }
          }
        }
        else {
          //add active
          if (!PRI_oActive.ContainsKey(sKey)) {
            PRI_oActive.Add(sKey, null); //add to active
          }

          //remove inactive
          if (PRI_oInactive.ContainsKey(sKey)) {
            PRI_oInactive.Remove(sKey); //remove from inactive
            if (oMsg != null) {
              oMsg.bActivated = true; //alert activated
            }
          }
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary>To Retrieve Accounts for Specified IB</summary>
    /// <param name="sIBID">Specified IB Id.</param>
    /// <returns>All Accounts for Specified IB</returns>
    public string[] GetAccountsIB(String sIBID) {
      try {
        string sRootKey = AppMain.PUB_oLoginDetails.sFCMID + sIBID;
        if (!PRI_oFCMIB.ContainsKey(sRootKey)) {
          return new String[0];
        }

        AccData oData = PRI_oFCMIB[sRootKey];
        Dictionary<string, string> PRI_oFCMIBActive;
        // With inactive accounts hidden, only the active set is returned. Otherwise active keys
        // come first, then inactive ones. Each call returns a new array.
        if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts()) {
          PRI_oFCMIBActive = oData.PUB_oActive;
          String[] sAccounts = new String[PRI_oFCMIBActive.Count];
          PRI_oFCMIBActive.Keys.CopyTo(sAccounts, 0);
          return sAccounts;
        }

        Dictionary<string, string> PRI_oFCMIBInactive;
        PRI_oFCMIBActive = oData.PUB_oActive;
        PRI_oFCMIBInactive = oData.PUB_oInActive;

        String[] sAccounts1 = new String[PRI_oFCMIBActive.Count + PRI_oFCMIBInactive.Count];
        PRI_oFCMIBActive.Keys.CopyTo(sAccounts1, 0);
        PRI_oFCMIBInactive.Keys.CopyTo(sAccounts1, PRI_oFCMIBActive.Count);
        return sAccounts1;
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return new String[0];
      }
    }

    /// <summary>
    /// Function to Get Inactive Accounts for Specified IB
    /// </summary>
    /// <param name="sIBID">Specified IB Id.</param>
    /// <returns>Inactive Accounts for Specified IB</returns>
    public String[] GetAccountsIBInactive(String sIBID) {
      try {
        string sRootKey = AppMain.PUB_oLoginDetails.sFCMID + sIBID;
        if (!PRI_oFCMIB.ContainsKey(sRootKey)) {
          return new String[0];
        }

        AccData oData = PRI_oFCMIB[sRootKey];
        Dictionary<string, string> PRI_oFCMIBInactive = oData.PUB_oInActive;
        String[] sAccounts = new String[PRI_oFCMIBInactive.Count];
        PRI_oFCMIBInactive.Keys.CopyTo(sAccounts, 0);
        return sAccounts;
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return new String[0];
      }
    }


    /// <summary>To Clear all Data in Cache</summary>
    public override void Clear() {
      try {
        // The alert schedule and its reverse index are cleared together with the account sets, so
        // no scheduled entry is left pointing at a cleared account.
        PRI_oActive.Clear();
        PRI_oInactive.Clear();
        PRI_oFCMIB.Clear();
        PRI_oRMSActive.Clear();
        PRI_oALTimes.Clear();
        PRI_oALTimesRev.Clear();
        base.Clear();
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary> To Notify all General Listeners of a Message</summary>
    /// <param name="oMsg"> Message Specific to Account</param>
    public void NotifyAll(NotifyMsg oMsg) {
      try {
        int iMessage = oMsg.iMessage;
        // Message 109 for an inactive account is dropped while inactive accounts are hidden. All
        // other messages reach every listener.
        if (iMessage == 109 && AppMain.PUB_oMainFrame.CanHideInactiveAccounts() && IsInactive(oMsg.sKey)) {
          return;
        }

        for (int i = 0; i < PRO_oGenNotList.Count; i++) {
          PRO_oGenNotList[i].OnGenNotify(oMsg);
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    public String[] GetRMSActiveKeys() {
      try {
        String[] arrKeys = new String[PRI_oRMSActive.Count];
        PRI_oRMSActive.Keys.CopyTo(arrKeys, 0);
        return arrKeys;
      }
      catch {
        return new String[0];
      }
    }

    public bool CanRMSActive(AccountRecord oAcc) {
      try {
        // The account qualifies if any of fields 28, 26, 33 or 31 holds text other than exactly
        // "0". A value such as "0.0" counts as non-zero.
        if (oAcc.Get(28) != "0") {
          return true;
        }
        if (oAcc.Get(26) != "0") {
          return true;
        }
        if (oAcc.Get(33) != "0") {
          return true;
        }
        if (oAcc.Get(31) != "0") {
          return true;
        }

        return false;
      }
      catch {
        return false;
      }
    }

    /// <summary>Function to Mark Account as RMS Active</summary>
    /// <param name="sKey">Key</param>
    public bool SetRMSActive(string sKey, AccountRecord oAcc) {
      try {
        // One-way. Once RMSActive is set, later calls return false and the event is not raised
        // again for the account. The event runs on the calling thread.
        if (!oAcc.RMSActive) {
          if (!CanRMSActive(oAcc)) {
            return false;
          }

          PRI_oRMSActive[sKey] = null;
          oAcc.RMSActive = true;

          if (OnAccountRMSActive != null) {
            OnAccountRMSActive.Invoke(sKey);
          }

          return true;
        }
        return false;
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return false;
      }
    }

    /// <summary>Function to Mark Account as RMS Active</summary>
    /// <param name="sKey">Key</param>
    public void SetRMSActiveRR(string sKey, AccountRecord oAcc) {
      try {
        // Marks the account without the CanRMSActive test and without raising OnAccountRMSActive.
        PRI_oRMSActive[sKey] = null;
        oAcc.RMSActive = true;
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary>Function to Check if Key Exists in Collection</summary>
    /// <param name="sKey">Key</param>
    public bool IsRMSActive(string sKey) {
      try {
        // A null key makes ContainsKey throw; this is logged and reported as false.
        return PRI_oRMSActive.ContainsKey(sKey);
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return false;
      }
    }

    /// <summary> To Add Specified Value to Specified Key </summary>
    /// <param name="sKey"> Specified Key </param>
    /// <param name="oValue"> Specified Value </param>
    public void Add(String sKey, AccountRecord oValue, Int32 iMsg) {
      try {
        base.Add(sKey, oValue);
        // No message is built when nothing listens.
        if (PRO_oGenNotList.Count > 0) {
          NotifyMsg oMsg = new NotifyMsg();
          oMsg.sKey = sKey;
          oMsg.iMessage = iMsg;
          oMsg.oRec = oValue;
          if (AppMain.PUB_oMainFrame.InvokeRequired) { // sent from non-Main Thread
            // SendMessage blocks this thread until the main window has handled message 1032.
            // GCHandle.Alloc keeps oMsg reachable while only an IntPtr crosses the call. The
            // handle stays allocated until Free is called on it.
            User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1032, IntPtr.Zero, (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(oMsg));
          }
          else {
            NotifyAll(oMsg);
          }
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary> To Add Specified Value to Specified Key </summary>
    /// <param name="sKey"> Specified Key </param>
    /// <param name="oValue"> Specified Value </param>
    public void Add(String sKey, AccountRecord oValue, NotifyMsg oNotifyMsg) {
      try {
        base.Add(sKey, oValue);
        if (PRO_oGenNotList.Count > 0) {
          if (AppMain.PUB_oMainFrame.InvokeRequired) { // sent from non-Main Thread
            User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1032, IntPtr.Zero, (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(oNotifyMsg));
          }
          else {
            NotifyAll(oNotifyMsg);
          }
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }

    /// <summary> To Add Specified Value to Specified Key </summary>
    /// <param name="sKey"> Specified Key </param>
    /// <param name="oValue"> Specified Value </param>
    public void AddRef(String sKey, AccountRecord oValue, NotifyMsg oNotifyMsg) {
      try {
        base.Add(sKey, oValue);
        oNotifyMsg.oRec = oValue;

        if (PRO_oGenNotList.Count > 0) {
          if (AppMain.PUB_oMainFrame.InvokeRequired) { // sent from non-Main Thread
            // Uses message 1065 rather than 1032. oRec is set first, so listeners get the stored
            // record.
            User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1065, IntPtr.Zero, (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(oNotifyMsg));
          }
          else {
            NotifyAll(oNotifyMsg);
          }
        }
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
      }
    }
    #endregion Abstract Funs

    #region Helper Funs and Functions
    /// <summary> To Retrieve Active Keys from Current Store </summary>
    /// <returns> Array of Active Key Strings </returns>
    public String[] GetKeysActive() {
      try {
        String[] arrKeys = new String[PRI_oActive.Count];
        PRI_oActive.Keys.CopyTo(arrKeys, 0);
        return arrKeys;
      }
      catch {
        return new String[0];
      }
    }

    /// <summary> To Retrieve RMS Active Keys from Current Store </summary>
    /// <returns> Array of RMS Active Key Strings </returns>
    public String[] GetKeysRMSActive() {
      try {
        String[] arrKeys = new String[PRI_oRMSActive.Count];
        PRI_oRMSActive.Keys.CopyTo(arrKeys, 0);
        return arrKeys;
      }
      catch {
        return new String[0];
      }
    }

    /// <summary> To Filter Records based on Specified Attributes, Also Use to Retrieve Keys </summary>
    /// <param name="oFilterList">Filter List as ArrayList of Forder Object</param>
    /// <param name="sFilteredKeys">Filtered Keys Returned</param>
    /// <param name="oFilterListCxt">Used for Context Filtering like Symbol/Exchangge</param>
    /// <returns> Number of Records Filtered </returns>
    public Int32 FilterDataActive(ArrayList oFilterList, out List<String> sKeys, ArrayList oFilterListCxt) {
      return FilterData(GetKeysActive(), oFilterList, out sKeys, oFilterListCxt);
    }

    /// <summary> Function to Format Fields in Store </summary>
    /// <param name="sAccKey">Specified Account Key</param>
    /// <param name="sAPIVolume">Vol API passed by intializer</param>
    /// <returns>Formatted Vol for Display</returns>
    public static String GetDisplayVolume(string sAccKey, String sAPIVolume) {
      try {
        AccountRecord oAccountData;
        if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountData))
          return sAPIVolume;
        return GetDisplayVolume(oAccountData, sAPIVolume);
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return sAPIVolume;
      }
    }

    /// <summary> Function to Format Fields in Store </summary>
    /// <param name="sAccKey">Specified Account Key</param>
    /// <param name="sAPIVolume">Vol API passed by intializer</param>
    /// <returns>Formatted Vol for Display</returns>
    public static String GetDisplayVolume(AccountRecord oAccData, String sAPIVolume) {
      try {
        // The text is returned unchanged when field 49 is empty, the input is empty, or the input
        // is exactly "0". Parse failures are logged and also return the input.
        if (oAccData.Get(49).Length == 0)
          return sAPIVolume;
        if (sAPIVolume.Length == 0)
          return sAPIVolume;
        if (sAPIVolume == "0")
          return sAPIVolume;
        // Parsing uses the current culture. Decimal.Round rounds a midpoint to the even digit.
        // With multiplier 0.1 and precision 1, "25" gives 2.5 and "22.5" gives 2.25, which rounds
        // to 2.2.
        Decimal dVol = Decimal.Parse(sAPIVolume) * oAccData.VolMultiplier;
        dVol = Decimal.Round(dVol, oAccData.VolPrecision);
        return dVol.ToString();
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return sAPIVolume;
      }
    }

    /// <summary> Function to Format Fields in Store </summary>
    /// <param name="sAccKey">Specified Account Key</param>
    /// <param name="sDisplayVolume">Vol API passed by intializer</param>
    /// <returns>Formatted Vol for Display</returns>
    public static String GetAPIVolume(string sAccKey, String sDisplayVolume) {
      try {
        AccountRecord oAccountData;
        if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountData))
          return sDisplayVolume;
        return GetAPIVolume(oAccountData, sDisplayVolume);
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return sDisplayVolume;
      }
    }

    /// <summary> Function to Convert Back Volume from String to Proper API Format </summary>
    /// <param name="sAccKey">Specified Account Key</param>
    /// <param name="sDisplayVolume">Vol API passed by intializer</param>
    /// <returns>Formatted Vol for Display</returns>
    public static String GetAPIVolume(AccountRecord oAccData, String sDisplayVolume) {
      try {
        if (oAccData.Get(49).Length == 0)
          return sDisplayVolume;
        if (sDisplayVolume.Length == 0)
          return sDisplayVolume;
        if (sDisplayVolume == "0")
          return sDisplayVolume;
        // Inverse of GetDisplayVolume, truncated toward zero. With multiplier 0.1, "2.5" gives 25
        // and "2.55" also gives 25, since 25.5 is cut. A zero multiplier throws; the error is
        // logged and the input is returned.
        Decimal dAccSize = Decimal.Parse(sDisplayVolume) / oAccData.VolMultiplier;
        String sAccSize = Decimal.Truncate(dAccSize).ToString();
        return sAccSize;
      }
      catch (Exception oErr) {
        AppMain.PUB_oCommonFuns.addToLog(oErr);
        return sDisplayVolume;
      }
    }
    #endregion
  }
}
