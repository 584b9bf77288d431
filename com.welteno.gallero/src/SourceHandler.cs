using System;
using System.Collections.Generic;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// The indicator sources: the catalog IndicatorInfo reads (sources, their indicators and
    /// symbols), the login to a source on the indicator link, and the accounts that lead or follow
    /// an indicator. A catalog row or account update names its source in MNM_SOURCE and its
    /// indicator in MNM_INDICATOR.
    /// </summary>
    public static class SourceHandler
    {
        private const int FLD_NAME = MnmIds.MNM_SYSTEM_NAME;
        private const int FLD_QTY_ROUNDING = 57125;
        private const string RQ_ENABLE_FOLLOWING = "enable_indicator_following";
        private const string RQ_DISABLE_FOLLOWING = "disable_indicator_following";
        private const string RQ_ENABLE_LEADING = "enable_indicator_leading";
        private const string RQ_DISABLE_LEADING = "disable_indicator_leading";

        /// <summary>
        /// Sources by id, in id order.
        /// </summary>
        public static SortedList<string, SourceData> PUB_oSources = new SortedList<string, SourceData>();

        /// <summary>
        /// Raised on the UI thread when the login to a source succeeds.
        /// </summary>
        public static event Action<string> OnLoginSuccess;

        /// <summary>
        /// Raised when an account starts or stops leading or following an indicator: source,
        /// indicator, the indicator and the account's data.
        /// </summary>
        public static event Action<string, string, SourceIndData, SourceIndAccData> OnSrcIndAcc;

        private static readonly Dictionary<string, LoginDetails> PRI_oLogins = new Dictionary<string, LoginDetails>();

        private class Responder : RqCb
        {
            public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
            {
                try
                {
                    string sErrMsg;
                    int iResult = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrMsg);
                    if (iResult == 0 || iResult == -1)
                        AppMain.PUB_oOmneConn.removeINDRequest(oOMReq);
                    if (iResult == 0 && !string.IsNullOrEmpty(sErrMsg))
                        AppMain.pMessage(sErrMsg, System.Windows.Forms.MessageBoxIcon.Error);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        }

        private static readonly Responder PRI_oResponder = new Responder();

        /// <summary>
        /// One row of the source catalog: a source, or an indicator of a source, or a symbol of an
        /// indicator.
        /// </summary>
        public static void HandleData(OMNM oMnm)
        {
            try
            {
                string sSource = Get(oMnm, MnmIds.MNM_SOURCE);
                if (sSource == null)
                    return;
                SourceData oSource;
                lock (PUB_oSources)
                {
                    if (!PUB_oSources.TryGetValue(sSource, out oSource))
                    {
                        oSource = new SourceData();
                        oSource.SourceId = sSource;
                        oSource.SourceName = sSource;
                        PUB_oSources.Add(sSource, oSource);
                    }
                }

                string sIndicator = Get(oMnm, MnmIds.MNM_INDICATOR);
                if (sIndicator == null)
                {
                    string sName = Get(oMnm, FLD_NAME);
                    if (sName != null)
                        oSource.SourceName = sName;
                    string sLF = Get(oMnm, MnmIds.MNM_SOURCE_LEADER_FOLLOWER);
                    if (sLF != null)
                        oSource.IsLeaderFollower = string.Compare(sLF, "enabled", true) == 0;
                    string sType = Get(oMnm, MnmIds.MNM_LEADER_FOLLOWER_TYPE);
                    if (sType != null)
                        SetLF(oSource, sType);
                    return;
                }

                SourceIndData oInd = GetIndicator(oSource, sIndicator);
                string sIndName = Get(oMnm, FLD_NAME);
                if (sIndName != null)
                    oInd.IndicatorName = sIndName;
                string sIndLF = Get(oMnm, MnmIds.MNM_SOURCE_LEADER_FOLLOWER);
                if (sIndLF != null)
                    oInd.SourceLF = sIndLF;

                string sSymbol = Get(oMnm, MnmIds.MNM_INDICATOR_SYMBOL);
                if (sSymbol != null)
                {
                    LinkedSymbol oLinked = new LinkedSymbol();
                    oLinked.sSymbol = Get(oMnm, 10100);
                    oLinked.sExchange = Get(oMnm, 10101);
                    oLinked.iPeriod = GetInt(oMnm, MnmIds.MNM_TIME_BAR_PERIOD);
                    oLinked.iLookBack = GetInt(oMnm, MnmIds.MNM_TIME_BAR_LOOKBACK_PERIOD);
                    oInd.PRI_oSymbols[sSymbol] = oLinked;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// An account's leader/follower status on an indicator changed (INT broadcast).
        /// </summary>
        public static void HandleSourceIndicatorAccount(OMNM oMnm)
        {
            try
            {
                string sSource = Get(oMnm, MnmIds.MNM_SOURCE);
                string sIndicator = Get(oMnm, MnmIds.MNM_INDICATOR);
                SourceData oSource;
                if (sSource == null || sIndicator == null || !PUB_oSources.TryGetValue(sSource, out oSource))
                    return;
                SourceIndData oInd = GetIndicator(oSource, sIndicator);
                string sAccKey = AppMain.GenerateAccKey(oMnm);

                SourceIndAccData oAcc = oInd.PRI_oEnabled[sAccKey] as SourceIndAccData;
                if (oAcc == null)
                {
                    oAcc = new SourceIndAccData();
                    oAcc.sAccKey = sAccKey;
                }
                oAcc.sLF = Get(oMnm, MnmIds.MNM_LEADER_FOLLOWER_TYPE) ?? oAcc.sLF;
                oAcc.sQtyMul = Get(oMnm, MnmIds.MNM_ORDER_QTY_MULTIPLIER) ?? oAcc.sQtyMul;
                oAcc.sQtyRnd = Get(oMnm, FLD_QTY_ROUNDING) ?? oAcc.sQtyRnd;
                oAcc.sMarketAfter = Get(oMnm, MnmIds.MNM_MARKET_ORDER_AFTER_SECS) ?? oAcc.sMarketAfter;

                if (string.Compare(Get(oMnm, MnmIds.MNM_LEADER_FOLLOWER_STATUS), "enabled", true) == 0)
                    oInd.PRI_oEnabled[sAccKey] = oAcc;
                else
                    oInd.PRI_oEnabled.Remove(sAccKey);

                Action<string, string, SourceIndData, SourceIndAccData> oHandler = OnSrcIndAcc;
                if (oHandler != null)
                    Raise(delegate { oHandler(sSource, sIndicator, oInd, oAcc); });
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static bool IsValidated(string sSource)
        {
            SourceData oSource;
            return sSource != null && PUB_oSources.TryGetValue(sSource, out oSource) && oSource.IsValidated;
        }

        /// <summary>
        /// Asks for the login to a source that is not logged in yet.
        /// </summary>
        public static void ValidateSource(string sSource, bool bTopMost)
        {
            try
            {
                if (sSource == null || IsValidated(sSource))
                    return;
                Login oLogin = LoginInd.ShowLoginSource(sSource, null);
                if (oLogin != null)
                    oLogin.TopMost = bTopMost;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Keeps the details of a login to a source until its reply comes.
        /// </summary>
        public static void SetLoginDetails(LoginDetails oData)
        {
            if (oData == null || oData.sSource == null)
                return;
            lock (PRI_oLogins)
                PRI_oLogins[oData.sSource] = oData;
        }

        /// <summary>
        /// The login to sSource succeeded: the source is validated, its login is kept among the
        /// recent source logins and its login window closes.
        /// </summary>
        public static void ReportLoginSuccess(string sSource)
        {
            try
            {
                SourceData oSource;
                if (sSource == null || !PUB_oSources.TryGetValue(sSource, out oSource))
                    return;
                oSource.IsValidated = true;
                LoginDetails oLogin;
                lock (PRI_oLogins)
                {
                    if (PRI_oLogins.TryGetValue(sSource, out oLogin))
                        PRI_oLogins.Remove(sSource);
                }
                if (oLogin != null)
                    OmneConnDetails.SetRecentLogin(true, oLogin, oLogin.bRemember);
                Raise(delegate
                {
                    LoginInd.CloseLoginSource(sSource);
                    Action<string> oHandler = OnLoginSuccess;
                    if (oHandler != null)
                        oHandler(sSource);
                });
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The contract an indicator symbol is drawn on, or null when the catalog has none.
        /// </summary>
        public static LinkedSymbol GetIndData(string sSource, string sIndicator, string sIndSymbol)
        {
            SourceData oSource;
            SourceIndData oInd;
            LinkedSymbol oLinked;
            if (sSource == null || sIndicator == null || sIndSymbol == null ||
                !PUB_oSources.TryGetValue(sSource, out oSource) ||
                !oSource.Indicators.TryGetValue(sIndicator, out oInd) ||
                !oInd.PRI_oSymbols.TryGetValue(sIndSymbol, out oLinked))
                return null;
            return oLinked;
        }

        public static int EnableFollowing(string sSource, string sIndicator, string sAccKey, string sQtyMul, string sQtyRnd, string sMarketAfter)
        {
            OmneRequestInfo oInfo = NewRequest(RQ_ENABLE_FOLLOWING, sSource, sIndicator, sAccKey);
            AddParam(oInfo, MnmIds.MNM_ORDER_QTY_MULTIPLIER, sQtyMul);
            AddParam(oInfo, FLD_QTY_ROUNDING, sQtyRnd);
            if (!string.IsNullOrEmpty(sMarketAfter))
                AddParam(oInfo, MnmIds.MNM_MARKET_ORDER_AFTER_SECS, sMarketAfter);
            return Send(oInfo);
        }

        public static int DisableFollowing(string sSource, string sIndicator, string sAccKey)
        {
            return Send(NewRequest(RQ_DISABLE_FOLLOWING, sSource, sIndicator, sAccKey));
        }

        public static int EnableLeading(string sSource, string sIndicator, string sAccKey)
        {
            return Send(NewRequest(RQ_ENABLE_LEADING, sSource, sIndicator, sAccKey));
        }

        public static int DisableLeading(string sSource, string sIndicator, string sAccKey)
        {
            return Send(NewRequest(RQ_DISABLE_LEADING, sSource, sIndicator, sAccKey));
        }

        private static OmneRequestInfo NewRequest(string sRequest, string sSource, string sIndicator, string sAccKey)
        {
            OmneRequestInfo oInfo = new OmneRequestInfo();
            oInfo.PUB_sRequestName = sRequest;
            AddParam(oInfo, MnmIds.MNM_SOURCE, sSource);
            AddParam(oInfo, MnmIds.MNM_INDICATOR, sIndicator);
            AddParam(oInfo, MnmIds.MNM_FCM_ID, AppMain.PUB_oLoginDetails.sFCMID);
            AddParam(oInfo, MnmIds.MNM_IB_ID, AppMain.GetAccountIBId(sAccKey));
            AddParam(oInfo, MnmIds.MNM_ACCOUNT_ID, AppMain.GetAccountId(sAccKey));
            return oInfo;
        }

        private static void AddParam(OmneRequestInfo oInfo, int iField, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iField;
            oParam.PUB_sValue = sValue;
            oInfo.PUB_oRequestParams.Add(oParam);
        }

        private static int Send(OmneRequestInfo oInfo)
        {
            try
            {
                return AppMain.PUB_oOmneConn.putINDRequest(oInfo, PRI_oResponder, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        private static SourceIndData GetIndicator(SourceData oSource, string sIndicator)
        {
            SourceIndData oInd;
            lock (oSource.Indicators)
            {
                if (!oSource.Indicators.TryGetValue(sIndicator, out oInd))
                {
                    oInd = new SourceIndData();
                    oInd.IndicatorId = sIndicator;
                    oSource.Indicators.Add(sIndicator, oInd);
                }
            }
            return oInd;
        }

        private static void SetLF(SourceData oSource, string sType)
        {
            oSource.LFName = sType;
            if (string.Compare(sType, "leader", true) == 0)
                oSource.LF = LFType.Leader;
            else if (string.Compare(sType, "follower", true) == 0)
                oSource.LF = LFType.Follower;
            else if (string.Compare(sType, "leader_follower", true) == 0)
                oSource.LF = LFType.LeaderFollower;
        }

        private static string Get(OMNM oMnm, int iField)
        {
            return oMnm.OMgetFieldCount(iField) > 0 ? oMnm.OMgetDataString(iField, 0) : null;
        }

        private static int? GetInt(OMNM oMnm, int iField)
        {
            int iValue;
            return int.TryParse(Get(oMnm, iField), out iValue) ? iValue : (int?)null;
        }

        private static void Raise(Action oAction)
        {
            MainFrame oFrame = AppMain.PUB_oMainFrame;
            if (oFrame != null && oFrame.IsHandleCreated && oFrame.InvokeRequired)
                oFrame.BeginInvoke(oAction);
            else
                oAction();
        }
    }
}
