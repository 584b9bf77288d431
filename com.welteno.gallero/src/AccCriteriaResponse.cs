/*
 * Loads an account's multiple-liquidation criteria over the Omne connection and turns them into
 * two values written to account fields 163 and 164. RqGetCriteria sends three requests (FCM, IB,
 * user) that share one fresh Criteria array as context. notify passes each data response through
 * HandleDataRR into UpdateCriteria, which fills that array. When the user request ends, FinishCri
 * installs the array on the account and runs CalculateCri2 on the thread that owns PUB_oIconForm.
 * HandleDataAcc fills the single selected criterion per level in PUB_oCrS, and HandleDataBrd
 * applies broadcast updates to the account's live array; CalculateCri2 reads both PUB_oCrS and
 * PUB_oCrM together.
 */
using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero {
    /// <summary>
    /// Passed as the callback object (this) to putINTRequest, so responses to the criteria requests
    /// come back through notify with the shared Criteria array as context. Every other member is
    /// static and works on AccountRecord objects looked up in PUB_oAccountStore.
    /// </summary>
    public class AccCriteriaResponse : RqCb {
        /// <summary>
        /// Calls various request to get account criteria information
        /// </summary>
        /// <param name="oAcc"></param>
        public void RqGetCriteria(AccountRecord oAcc) {
            // Builds one request with four parameters, then sends it three times under different
            // names. All three sends share the same parameter list and the same context array.
            try {
                OmneRequestInfo oOmneReq;
                OmneRequestParams oOmneReqParams;
                OMRequest oOMReq;
                // A new array rather than oAcc.PUB_oCrM, so the account keeps its current criteria
                // while responses arrive. FinishCri later replaces PUB_oCrM with this filled array
                // as a whole.
                Criteria[] oCrM = new Criteria[Criteria.CriteriaCount];
                string sAccKey;
                // The key is built from account fields 6 and 24, the same two values sent under
                // 54014 and 54008. It is also sent under 32760 so that notify can read it back
                // from the request and find the account again.
                sAccKey = AppMain.GenerateAccKey(oAcc.Get(6), oAcc.Get(24));
                oOmneReq = new OmneRequestInfo();
                oOmneReqParams = new OmneRequestParams();

                // Field 54013 carries the FCM id from the login details. The next two parameters
                // carry account fields 6 and 24.
                oOmneReqParams.PUB_iMnmIdKey = 54013;
                oOmneReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oOmneReq.PUB_oRequestParams.Add(oOmneReqParams);

                oOmneReqParams = new OmneRequestParams();
                oOmneReqParams.PUB_iMnmIdKey = 54014;
                oOmneReqParams.PUB_sValue = oAcc.Get(6);
                oOmneReq.PUB_oRequestParams.Add(oOmneReqParams);

                oOmneReqParams = new OmneRequestParams();
                oOmneReqParams.PUB_iMnmIdKey = 54008;
                oOmneReqParams.PUB_sValue = oAcc.Get(24);
                oOmneReq.PUB_oRequestParams.Add(oOmneReqParams);

                oOmneReqParams = new OmneRequestParams();
                oOmneReqParams.PUB_iMnmIdKey = 32760;
                oOmneReqParams.PUB_sValue = sAccKey;
                oOmneReq.PUB_oRequestParams.Add(oOmneReqParams);

                // The same oOmneReq object is reused for all three sends; only PUB_sRequestName
                // changes, so every request carries identical parameters.
                oOmneReq.PUB_sRequestName = "get_fcm_multiple_liquidation_criteria";
                AppMain.PUB_oOmneConn.putINTRequest(oOmneReq, this, oCrM, out oOMReq);

                oOmneReq.PUB_sRequestName = "get_ib_multiple_liquidation_criteria";
                AppMain.PUB_oOmneConn.putINTRequest(oOmneReq, this, oCrM, out oOMReq);

                // The user request is sent last, and notify only hands the array to FinishCri when
                // this request finishes.
                oOmneReq.PUB_sRequestName = "get_user_multiple_liquidation_criteria";
                AppMain.PUB_oOmneConn.putINTRequest(oOmneReq, this, oCrM, out oOMReq);
            }
            catch (Exception ex) {
                // Any exception is logged and swallowed. Requests already sent before the failure
                // are not withdrawn.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Notify Function for the multiple liquidation criteria responses
        /// </summary>
        /// <param name="oOMReq"></param>
        /// <param name="oMnm"></param>
        /// <param name="oContext"></param>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext) {
            // Handles each response to the three criteria requests. doInitialCheck classifies it:
            // iReturn 0 drops the request. iReturn -1, or a NODATA reason, ends the request and
            // may finish the whole exchange. Anything else with a criteria name in field 53554 is
            // parsed into the context array.
            try {
                int iReturn;
                string sReason;
                // sReason is only looked at when iReturn is not 0.
                iReturn = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReason);
                // On 0 the request is removed and nothing is stored or calculated, even for the
                // user request.
                if (iReturn == 0) {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                else if (iReturn == -1 || sReason == StringTable.NODATA) {
                    // Ending the FCM or IB request only removes it. Only the user request's end
                    // moves the collected data onto the account.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    // The account key is read from field 32760 of the request's own message, set
                    // in RqGetCriteria. The context is the shared array that the earlier FCM and
                    // IB responses have already filled.
                    if (oOMReq.OMgetRequest() == "get_user_multiple_liquidation_criteria" && oContext != null) {
                        FinishCri(oOMReq.OMgetRqNM().OMgetDataString(32760, 0), oContext as Criteria[]);
                    }
                    return;
                }
                // A response without field 53554 carries no criteria name and is ignored. The
                // request stays registered for later responses.
                if (oMnm.OMgetFieldCount(53554) > 0) {
                    // Multiple Simultaneous Criteria response
                    HandleDataRR(oMnm, oOMReq.OMgetRequest(), oContext as Criteria[]);
                }
            }
            catch (Exception ex) {
                // Exceptions are logged. The request is not removed here.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Trigger criteria calc when we get all the subscriptions
        /// </summary>
        /// <param name="sAccKey"></param>
        public static void FinishCri(string sAccKey, Criteria[] oCriM) {
            // Installs a fully received Criteria array on an account, recomputes fields 163 and
            // 164, and stores the account again. It can be called from any thread.
            try {
                // When called off the thread that owns PUB_oIconForm, the same call is queued
                // there with the same arguments and this call returns at once. The queued call
                // passes this check and runs the rest.
                if (AppMain.PUB_oIconForm.InvokeRequired) {
                    AppMain.PUB_oIconForm.BeginInvoke(new Action<string, Criteria[]>(FinishCri), sAccKey, oCriM);
                    return;
                }
                // A null array or key means there is nothing to install, so the account is left
                // unchanged.
                if (oCriM == null || sAccKey == null) {
                    return;
                }
                AccountRecord oAcc;
                // The account may no longer be in the store by the time the responses finish. In
                // that case the collected criteria are dropped.
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) {
                    return;
                }
                // Replaces the whole array, so any broadcast changes made to the old PUB_oCrM
                // while the requests were pending are lost.
                oAcc.PUB_oCrM = oCriM;
                CalculateCri2(oAcc);
                // The account is stored back only after CalculateCri2, so the values in fields 163
                // and 164 are already updated. ACCAUTOLIQTHLD is passed as the notify message.
                AppMain.PUB_oAccountStore.Add(sAccKey, oAcc, NotifyMsg.ACCAUTOLIQTHLD);
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Calls the calc function to recalculate criteria
        /// </summary>
        /// <param name="oAcc"></param>
        public static void RecalculateCri (AccountRecord oAcc) {
            // Recalculates without checking IBDash.PUB_iCalcCri, unlike CalculateCri.
            // CalculateCri2 already catches its own exceptions, so this catch only guards the call
            // itself.
            try {
                CalculateCri2(oAcc);
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Recalcualtes min liquidation price
        /// </summary>
        /// <param name="sAccKey"></param>
        public static void CalculateCri(string sAccKey) {
            // Looks up the account by key and recalculates it, but only while calculation is
            // switched on.
            try {
                // A PUB_iCalcCri of zero or less turns off recalculation here, in HandleDataBrd
                // and in broadcast HandleDataAcc calls.
                if (IBDash.PUB_iCalcCri <= 0) {
                    return;
                }
                AccountRecord oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) {
                    return;
                }
                CalculateCri2(oAcc);
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region Min Max
        static private double GetThMin(AccountRecord oAcc, int i) {
            // Returns the smallest threshold for criterion index i across the FCM, IB and user
            // levels, or double.MaxValue if none applies. Each level counts only when its PUB_oCrS
            // flag is enabled. If that level's single selected criterion equals i, its PUB_oCrS
            // threshold is used; otherwise the level's entry oCrM[i] is used when present and
            // enabled for that level. Example: FCM selects 3 with 500, and the user level selects
            // -1 with oCrM[3] user-enabled at 300, so i=3 gives 300.
            try {
                // double.MaxValue is the "nothing found" sentinel; callers test for it by exact
                // equality.
                double dMin = double.MaxValue;
                if (oAcc.PUB_oCrS.bFCMEnabled) {
                    if (oAcc.PUB_oCrS.iFCMCriteria == i) {
                        // NaN thresholds come from unparseable values in HandleDataAcc or
                        // UpdateCriteria. They are skipped rather than compared.
                        if (!double.IsNaN(oAcc.PUB_oCrS.dFCMThreshold) && dMin > oAcc.PUB_oCrS.dFCMThreshold) {
                            dMin = oAcc.PUB_oCrS.dFCMThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dFCMThreshold) && dMin > oAcc.PUB_oCrM[i].dFCMThreshold) {
                            dMin = oAcc.PUB_oCrM[i].dFCMThreshold;
                        }
                    }
                }
                if (oAcc.PUB_oCrS.bIBEnabled) {
                    if (oAcc.PUB_oCrS.iIBCriteria == i) {
                        if (!double.IsNaN(oAcc.PUB_oCrS.dIBThreshold) && dMin > oAcc.PUB_oCrS.dIBThreshold) {
                            dMin = oAcc.PUB_oCrS.dIBThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dIBThreshold) && dMin > oAcc.PUB_oCrM[i].dIBThreshold) {
                            dMin = oAcc.PUB_oCrM[i].dIBThreshold;
                        }
                    }
                }
                // A level whose selection is -1 ("Multiple Simultaneous Criteria" or an unknown
                // name) never equals i. Such a level therefore always falls through to its oCrM[i]
                // entry.
                if (oAcc.PUB_oCrS.bUsrEnabled) {
                    if (oAcc.PUB_oCrS.iUsrCriteria == i) {
                        if (!double.IsNaN(oAcc.PUB_oCrS.dUsrThreshold) && dMin > oAcc.PUB_oCrS.dUsrThreshold) {
                            dMin = oAcc.PUB_oCrS.dUsrThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dUsrThreshold) && dMin > oAcc.PUB_oCrM[i].dUsrThreshold) {
                            dMin = oAcc.PUB_oCrM[i].dUsrThreshold;
                        }
                    }
                }
                return dMin;
            }
            catch {
                return double.MaxValue;
            }
        }
        static private double GetThMax(AccountRecord oAcc, int i) {
            // Same level and selection rules as GetThMin, but keeps the largest threshold and uses
            // double.MinValue as the "nothing found" sentinel. CalculateCri2 uses it for criteria
            // 0 and 11.
            try {
                double dMax = double.MinValue;
                if (oAcc.PUB_oCrS.bFCMEnabled) {
                    if (oAcc.PUB_oCrS.iFCMCriteria == i) {
                        if (!double.IsNaN(oAcc.PUB_oCrS.dFCMThreshold) && dMax < oAcc.PUB_oCrS.dFCMThreshold) {
                            dMax = oAcc.PUB_oCrS.dFCMThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dFCMThreshold) && dMax < oAcc.PUB_oCrM[i].dFCMThreshold) {
                            dMax = oAcc.PUB_oCrM[i].dFCMThreshold;
                        }
                    }
                }
                if (oAcc.PUB_oCrS.bIBEnabled) {
                    if (oAcc.PUB_oCrS.iIBCriteria == i) {
                        if (!double.IsNaN(oAcc.PUB_oCrS.dIBThreshold) && dMax < oAcc.PUB_oCrS.dIBThreshold) {
                            dMax = oAcc.PUB_oCrS.dIBThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dIBThreshold) && dMax < oAcc.PUB_oCrM[i].dIBThreshold) {
                            dMax = oAcc.PUB_oCrM[i].dIBThreshold;
                        }
                    }
                }
                if (oAcc.PUB_oCrS.bUsrEnabled) {
                    if (oAcc.PUB_oCrS.iUsrCriteria == i) {
                        if (!double.IsNaN(oAcc.PUB_oCrS.dUsrThreshold) && dMax < oAcc.PUB_oCrS.dUsrThreshold) {
                            dMax = oAcc.PUB_oCrS.dUsrThreshold;
                        }
                    }
                    else if (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled) {
                        if (!double.IsNaN(oAcc.PUB_oCrM[i].dUsrThreshold) && dMax < oAcc.PUB_oCrM[i].dUsrThreshold) {
                            dMax = oAcc.PUB_oCrM[i].dUsrThreshold;
                        }
                    }
                }
                return dMax;
            }
            catch {
                // Any exception is treated as no threshold for i.
                return double.MinValue;
            }
        }
        static private double GetALTVMin(AccountRecord oAcc, int i, double dALTVFCM, double dALTVIB, double dALTVUsr) {
            try {
                double dMin = double.MinValue;
                if (oAcc.PUB_oCrS.bFCMEnabled) {
                    if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                        (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                        if (!double.IsNaN(dALTVFCM) && dMin > dALTVFCM) {
                            dMin = dALTVFCM;
                        }
                    }
                }
                if (oAcc.PUB_oCrS.bIBEnabled) {
                    if (oAcc.PUB_oCrS.iIBCriteria == i ||
                        (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                        if (!double.IsNaN(dALTVIB) && dMin > dALTVIB) {
                            dMin = dALTVIB;
                        }
                    }
                }
                if (oAcc.PUB_oCrS.bUsrEnabled) {
                    if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                        (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                        if (!double.IsNaN(dALTVUsr) && dMin > dALTVUsr) {
                            dMin = dALTVUsr;
                        }
                    }
                }
                return dMin;
            }
            catch {
                return double.MinValue;
            }
        }

        /// <summary>
        /// Old Function: same as CalculateCri2 except that the soft limit is counted from the minimum account balance
        /// using the lowest negated threshold
        /// </summary>
        /// <param name="oAcc"></param>
        public static void CalculateCri2_OldSLLCalc(AccountRecord oAcc) {
            // Computes the same two results as CalculateCri2 and writes them to the same fields
            // 163 and 164. The only difference is criterion 10: it needs a parsable field 17. It
            // negates each qualifying value from fields 171, 172 and 173, keeps the lowest, and
            // adds it to field 17. Every other case matches CalculateCri2 step for step.
            try {
                double dBalance, dLiqNetLiqv, dMinAccountBalance, dAvailableMarginLMB, dPeakLiqN, dPeakLiqP, dThMin, dValue, dMin = double.MaxValue;
                double dCPPMin = double.MaxValue;
                double dCPMin = double.MaxValue;
                // As in CalculateCri2, a missing or zero balance in field 26 clears both result
                // fields and stops.
                if (!double.TryParse(oAcc.Get(26), out dBalance) || dBalance == 0) {
                    oAcc.Set(163, string.Empty);
                    oAcc.Set(164, string.Empty);
                    return;
                }
                if (string.IsNullOrEmpty(oAcc.Get(38)) ||
                    !double.TryParse(oAcc.Get(38), out dLiqNetLiqv)) {
                    oAcc.Set(163, string.Empty);
                    oAcc.Set(164, string.Empty);
                    return;
                }
                if (!double.TryParse(oAcc.Get(17), out dMinAccountBalance)) {
                    dMinAccountBalance = double.NaN;
                }
                for (int i = 0; i < oAcc.PUB_oCrM.Length; i++) {
                    switch (i) {
                        case 0: // Minimum Account Balance
                            if ((dThMin = GetThMax(oAcc, i)) == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 11: // Minimum Available Margin
                            if (string.IsNullOrEmpty(oAcc.Get(74)) ||
                                !double.TryParse(oAcc.Get(74), out dAvailableMarginLMB)) {
                                continue;
                            }
                            if ((dThMin = GetThMax(oAcc, i)) == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dAvailableMarginLMB - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 1: // Percentage of Cash on Hand Lost
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue || string.IsNullOrEmpty(oAcc.Get(39))
                                || !double.TryParse(oAcc.Get(39), out dPeakLiqN)) {
                                continue;
                            }
                            dMin = dMinAccountBalance + dPeakLiqN * dThMin / 100;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 2: // Percentage of Margin Reserved Lost
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue || string.IsNullOrEmpty(oAcc.Get(74))
                                || !double.TryParse(oAcc.Get(74), out dPeakLiqP)) {
                                continue;
                            }
                            dMin = dMinAccountBalance + dPeakLiqP * dThMin / 100;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 3: // Loss Limit
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue) {
                                continue;
                            }
                            dMin = dMinAccountBalance + dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 10: // Soft Limit
                            // Unlike the newer calculation, criterion 10 is skipped when field 17
                            // does not parse.
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            dThMin = double.MaxValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(171), out dValue)) {
                                        // The value is negated before the minimum is taken.
                                        // Example: 171 = 1500 and 173 = 2000 become -1500 and
                                        // -2000; the lowest, -2000, added to a minimum balance of
                                        // 8000 gives 6000.
                                        dValue = -dValue;
                                        if (dThMin > dValue) {
                                            dThMin = dValue;
                                        }
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(172), out dValue)) {
                                        dValue = -dValue;
                                        if (dThMin > dValue) {
                                            dThMin = dValue;
                                        }
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(173), out dValue)) {
                                        dValue = -dValue;
                                        if (dThMin > dValue) {
                                            dThMin = dValue;
                                        }
                                    }
                                }
                            }
                            // No enabled level produced a parsable value, so criterion 10 does not
                            // contribute.
                            if (dThMin == double.MaxValue) {
                                continue;
                            }
                            dMin = dMinAccountBalance + dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 4: // Trailing Minimum Account Balance
                        case 5: // Limited Trailing Minimum Account Balance
                            dThMin = double.MinValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(69), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(157), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(135), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (dThMin == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 6: // End of Day Drawdown
                        case 7: // Limited End of Day Drawdown
                            dThMin = double.MinValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(158), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(159), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(160), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (dThMin == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 8: // Profit Limit
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue) {
                                continue;
                            }
                            dMin = dThMin - dMinAccountBalance;
                            if (dCPMin > dMin) dCPMin = dMin;
                            continue;
                        case 9: // Target Account Balance
                            break;
                        default:
                            continue;
                    }
                    // Reached only by criterion 9 through its break. The result is the threshold
                    // minus field 38, and it goes into the second result.
                    if ((dThMin = GetThMin(oAcc, i)) != double.MaxValue) {
                        dMin = dThMin - dLiqNetLiqv;
                        if (dCPMin > dMin) {
                            dCPMin = dMin;
                        }
                    }
                }

                // Sentinel values mean no criterion applied, so the field is cleared instead of
                // printing double.MaxValue.
                if (dCPPMin == double.MaxValue) {
                    oAcc.Set(163, string.Empty);
                }
                else {
                    oAcc.Set(163, dCPPMin.ToString("0.00"));
                }
                if (dCPMin == double.MaxValue) {
                    oAcc.Set(164, string.Empty);
                }
                else {
                    oAcc.Set(164, dCPMin.ToString("0.00"));
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// this work as follows:
        /// for Multiple Simultaneous Criteria any active criteria selected will be factored for liquidation whichever is closer
        /// </summary>
        /// <param name="oAcc"></param>
        public static void CalculateCri2(AccountRecord oAcc) {
            // Walks every criterion index and combines each applicable threshold with the
            // account's fields. It keeps the smallest result of two kinds: dCPPMin goes to field
            // 163 and dCPMin goes to field 164. Each field is written as text with two decimals,
            // or cleared when nothing applied. "Closer" therefore means the smallest computed
            // value wins across all active criteria and levels.
            try {
                // dMin holds one criterion's value; the two accumulators start at double.MaxValue
                // and only ever decrease.
                double dBalance, dLiqNetLiqv, dMinAccountBalance, dAvailableMarginLMB, dPeakLiqN, dPeakLiqP, dThMin, dValue, dMin = double.MaxValue;
                double dCPPMin = double.MaxValue;
                double dCPMin = double.MaxValue;
                // A balance in field 26 that is missing, unparsable or exactly 0 clears both
                // result fields and stops. Results computed earlier are not kept.
                if (!double.TryParse(oAcc.Get(26), out dBalance) || dBalance == 0) {
                    oAcc.Set(163, string.Empty);
                    oAcc.Set(164, string.Empty);
                    return;
                }
                // Field 38 is the base for most criteria. Without it nothing can be computed, so
                // both fields are cleared.
                if (string.IsNullOrEmpty(oAcc.Get(38)) ||
                    !double.TryParse(oAcc.Get(38), out dLiqNetLiqv)) {
                    oAcc.Set(163, string.Empty);
                    oAcc.Set(164, string.Empty);
                    return;
                }
                // Field 17 is optional. NaN marks it as missing, and criteria 1, 2, 3 and 8 are
                // then skipped while the rest still run.
                if (!double.TryParse(oAcc.Get(17), out dMinAccountBalance)) {
                    dMinAccountBalance = double.NaN;
                }
                // The loop bound is PUB_oCrM.Length, so a null array throws here and is logged,
                // leaving fields 163 and 164 as they were. Indexes above 11 fall into default and
                // are ignored, whatever the array length.
                for (int i = 0; i < oAcc.PUB_oCrM.Length; i++) {
                    switch (i) {
                        // Uses the largest threshold, not the smallest. Example: field 38 = 10000
                        // with thresholds 2000 (FCM) and 3000 (user) gives 3000, so 10000 - 3000 =
                        // 7000.
                        case 0: // Minimum Account Balance
                            // Account Criteria - Minimum Account Balance - (Liquidation Net Liquidity) - (Maximum Loss Limit or Soft Loss Limit Threshold)
                            if ((dThMin = GetThMax(oAcc, i)) == double.MinValue) {
                                continue;
                            }
                            // The result goes into the first accumulator, which becomes field 163.
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 11: // Minimum Available Margin
                            // Account Criteria - Minimum Available Margin - Available Margin - (Maximum Loss Limit or Soft Loss Limit)
                            if (string.IsNullOrEmpty(oAcc.Get(74)) ||
                                !double.TryParse(oAcc.Get(74), out dAvailableMarginLMB)) {
                                // Criterion 11 is skipped when field 74 is empty or does not
                                // parse.
                                continue;
                            }
                            if ((dThMin = GetThMax(oAcc, i)) == double.MinValue) {
                                continue;
                            }
                            // Example: field 38 = 10000, field 74 = 4000 and largest threshold
                            // 1000 give 10000 - 4000 - 1000 = 5000.
                            dMin = dLiqNetLiqv - dAvailableMarginLMB - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 1: // Percentage of Cash on Hand Lost
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            // Needs both the smallest threshold and a parsable field 39; if either
                            // is missing the criterion is skipped.
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue || string.IsNullOrEmpty(oAcc.Get(39))
                                || !double.TryParse(oAcc.Get(39), out dPeakLiqN)) {
                                continue;
                            }
                            // The threshold is a percentage of field 39. Example: field 17 = 8000,
                            // field 39 = 5000 and threshold 20 give 8000 + 5000 * 20 / 100 = 9000.
                            dMin = dMinAccountBalance + dPeakLiqN * dThMin / 100;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 2: // Percentage of Margin Reserved Lost
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue || string.IsNullOrEmpty(oAcc.Get(74))
                                || !double.TryParse(oAcc.Get(74), out dPeakLiqP)) {
                                continue;
                            }
                            // Same percentage rule as criterion 1, but applied to field 74.
                            // Example: field 17 = 8000, field 74 = 4000 and threshold 10 give
                            // 8400.
                            dMin = dMinAccountBalance + dPeakLiqP * dThMin / 100;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 3: // Loss Limit
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue) {
                                continue;
                            }
                            // Example: field 17 = 8000 with smallest threshold 1500 gives 9500.
                            dMin = dMinAccountBalance + dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 10: // Soft Limit
                            // Criterion 10 ignores the stored thresholds. For each level enabled
                            // in PUB_oCrS that selects 10, or whose oCrM[10] entry is enabled, it
                            // reads that level's account field (171 FCM, 172 IB, 173 user) and
                            // keeps the largest parsable value.
                            dThMin = double.MinValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(171), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(172), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(173), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (dThMin == double.MinValue) {
                                continue;
                            }
                            // Example: field 38 = 10000 with 171 = 1200 and 173 = 900 gives 10000
                            // - 1200 = 8800.
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 4: // Trailing Minimum Account Balance
                        case 5: // Limited Trailing Minimum Account Balance
                            // Criteria 4 and 5 share one rule. They take the largest parsable
                            // value among fields 69 (FCM), 157 (IB) and 135 (user) from the
                            // qualifying levels, and subtract it from field 38.
                            dThMin = double.MinValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(69), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(157), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(135), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            // No qualifying level had a parsable value, so the criterion
                            // contributes nothing.
                            if (dThMin == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        case 6: // End of Day Drawdown
                        case 7: // Limited End of Day Drawdown
                            // Criteria 6 and 7 share one rule with fields 158 (FCM), 159 (IB) and
                            // 160 (user). They use the same level test and the same largest-value
                            // choice as criteria 4 and 5.
                            dThMin = double.MinValue;
                            if (oAcc.PUB_oCrS.bFCMEnabled) {
                                if (oAcc.PUB_oCrS.iFCMCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bFCMEnabled)) {
                                    if (double.TryParse(oAcc.Get(158), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bIBEnabled) {
                                if (oAcc.PUB_oCrS.iIBCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bIBEnabled)) {
                                    if (double.TryParse(oAcc.Get(159), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (oAcc.PUB_oCrS.bUsrEnabled) {
                                if (oAcc.PUB_oCrS.iUsrCriteria == i ||
                                (oAcc.PUB_oCrM[i] != null && oAcc.PUB_oCrM[i].bUsrEnabled)) {
                                    if (double.TryParse(oAcc.Get(160), out dValue) && dThMin < dValue) {
                                        dThMin = dValue;
                                    }
                                }
                            }
                            if (dThMin == double.MinValue) {
                                continue;
                            }
                            dMin = dLiqNetLiqv - dThMin;
                            if (dCPPMin > dMin) dCPPMin = dMin;
                            continue;
                        // Profit limit feeds the second accumulator, which becomes field 164.
                        case 8: // Profit Limit
                            if (double.IsNaN(dMinAccountBalance)) {
                                continue;
                            }
                            if ((dThMin = GetThMin(oAcc, i)) == double.MaxValue) {
                                continue;
                            }
                            // Example: smallest threshold 12000 with field 17 = 8000 gives 12000 -
                            // 8000 = 4000.
                            dMin = dThMin - dMinAccountBalance;
                            if (dCPMin > dMin) dCPMin = dMin;
                            continue;
                        case 9: // Target Account Balance
                            // This break is the only path out of the switch that reaches the
                            // shared code below; every other case uses continue.
                            break;
                        default:
                            // Unknown indexes contribute to neither result.
                            continue;
                    }
                    // Example: target threshold 15000 with field 38 = 10000 gives 5000. Combined
                    // with a criterion 8 result of 4000, field 164 becomes "4000.00".
                    if ((dThMin = GetThMin(oAcc, i)) != double.MaxValue) {
                        dMin = dThMin - dLiqNetLiqv;
                        if (dCPMin > dMin) {
                            dCPMin = dMin;
                        }
                    }
                }

                // Example: criterion results of 7000, 5000 and 9000 leave dCPPMin at 5000, written
                // as "5000.00". The text is formatted with the current culture.
                if (dCPPMin == double.MaxValue) {
                    oAcc.Set(163, string.Empty);
                }
                else {
                    oAcc.Set(163, dCPPMin.ToString("0.00"));
                }
                if (dCPMin == double.MaxValue) {
                    oAcc.Set(164, string.Empty);
                }
                else {
                    oAcc.Set(164, dCPMin.ToString("0.00"));
                }
            }
            catch (Exception ex) {
                // On an exception the result fields keep whatever was last written, which may be
                // values from an earlier call or just the cleared state.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        /// <summary>
        /// Parse and Update criteria when we get data over RR
        /// </summary>
        /// <param name="oMnm"></param>
        /// <param name="oCrM"></param>
        public static void HandleDataRR(OMNM oMnm, string sRequest, Criteria[] oCrM) {
            // Writes a request-response into the array that travels with the request as context.
            // No calculation happens here; it waits for FinishCri once the user request ends.
            try {
                // A null context, for example from a request sent without an array, is ignored.
                if (oCrM != null) {
                    UpdateCriteria(oCrM, sRequest, oMnm);
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Parse and Update criteria when we get data over Broadcast
        /// </summary>
        /// <param name="oMnm"></param>
        public static void HandleDataBrd(OMNM oMnm, string sRequest) {
            // Applies a broadcast directly to the live PUB_oCrM of the account named by the
            // message. It then recalculates at once if calculation is switched on.
            try {
                AccountRecord oAcc;
                // The account key comes from the message itself. Broadcasts for accounts not in
                // the store are dropped.
                string sAccKey = AppMain.GenerateAccKey(oMnm);
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) {
                    return;
                }
                // Here the account's own array is changed in place, unlike request-responses,
                // which fill a separate array first.
                UpdateCriteria(oAcc.PUB_oCrM, sRequest, oMnm);
                if (IBDash.PUB_iCalcCri > 0) {
                    CalculateCri2(oAcc);
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns Int value for a criteria enum
        /// </summary>
        /// <param name="sCriteria"></param>
        /// <returns></returns>
        private static int GetCriteria(string sCriteria) {
            // Maps a criterion name from a message to the index used in Criteria arrays and
            // PUB_oCrS selections. Valid indexes run from 0 to 11, and -1 means "no single index".
            try {
                // A null name falls to default, since a switch on a null string matches no case
                // label.
                switch (sCriteria) {
                    case "Multiple Simultaneous Criteria":
                        // "Multiple Simultaneous Criteria" gives -1, which never equals a loop
                        // index. A level set to it is therefore judged only by its oCrM entries.
                        return -1;
                    case "Minimum Account Balance":
                        return 0;
                    case "Minimum Available Margin":
                        return 11;
                    case "Percentage of Cash on Hand Lost":
                        return 1;
                    case "Percentage of Margin Reserved Lost":
                        return 2;
                    case "Loss Limit":
                        return 3;
                    case "Soft Limit":
                        // "Soft Limit" and "Soft Loss Limit" both map to 10, so either spelling
                        // drives criterion 10.
                        return 10;
                    case "Soft Loss Limit":
                        return 10;
                    case "Profit Limit":
                        return 8;
                    case "Trailing Minimum Account Balance":
                        return 4;
                    case "Limited Trailing Minimum Account Balance":
                        return 5;
                    case "End of Day Drawdown":
                        return 6;
                    case "Limited End of Day Drawdown":
                        return 7;
                    case "Target Account Balance":
                        return 9;
                    default:
                        // Unknown names also give -1. UpdateCriteria ignores them, and in PUB_oCrS
                        // they act like the multiple setting.
                        return -1;
                }
            }
            catch {
                return -1;
            }
        }

        /// <summary>
        /// Parses and Updates Active criteria, called on s/b
        /// </summary>
        /// <param name="oMnm"></param>
        /// <param name="oAcc"></param>
        public static void HandleDataAcc(OMNM oMnm, AccountRecord oAcc = null, bool bBrd = false) {
            // Updates the single selected criterion of each level in PUB_oCrS: its index, its
            // enabled flag and its threshold. The account can be passed in or looked up by a key
            // built from the message.
            try {
                // Without an account, the key is built from the message. An account that is not in
                // the store ends the call.
                if (oAcc == null) {
                    string sAccKey = AppMain.GenerateAccKey(oMnm);
                    if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) {
                        return;
                    }
                }
                // A level is touched only when its criterion name field is present, so a message
                // for one level leaves the other two unchanged. Fields 31035 to 31037 belong to
                // FCM, 53540 to 53542 to IB and 53530 to 53532 to the user level.
                if (oMnm.OMgetFieldCount(31036) > 0) {
                    oAcc.PUB_oCrS.iFCMCriteria = GetCriteria(oMnm.OMgetDataString(31036, 0));
                    // Only the exact string "enabled" turns a level on; any other value, including
                    // an absent one, turns it off.
                    oAcc.PUB_oCrS.bFCMEnabled = oMnm.OMgetDataString(31035, 0) == "enabled";
                    // A failed TryParse writes 0 into the field first. It is then replaced with
                    // NaN so that GetThMin and GetThMax skip it instead of using 0.
                    if (!double.TryParse(oMnm.OMgetDataString(31037, 0), out oAcc.PUB_oCrS.dFCMThreshold)) {
                        oAcc.PUB_oCrS.dFCMThreshold = double.NaN;
                    }
                }
                if (oMnm.OMgetFieldCount(53541) > 0) {
                    oAcc.PUB_oCrS.iIBCriteria = GetCriteria(oMnm.OMgetDataString(53541, 0));
                    oAcc.PUB_oCrS.bIBEnabled = oMnm.OMgetDataString(53540, 0) == "enabled";
                    if (!double.TryParse(oMnm.OMgetDataString(53542, 0), out oAcc.PUB_oCrS.dIBThreshold)) {
                        oAcc.PUB_oCrS.dIBThreshold = double.NaN;
                    }
                }
                if (oMnm.OMgetFieldCount(53531) > 0) {
                    oAcc.PUB_oCrS.iUsrCriteria = GetCriteria(oMnm.OMgetDataString(53531, 0));
                    oAcc.PUB_oCrS.bUsrEnabled = oMnm.OMgetDataString(53530, 0) == "enabled";
                    if (!double.TryParse(oMnm.OMgetDataString(53532, 0), out oAcc.PUB_oCrS.dUsrThreshold)) {
                        oAcc.PUB_oCrS.dUsrThreshold = double.NaN;
                    }
                }
                // Recalculates only for broadcasts with calculation switched on. Callers passing
                // bBrd false must recalculate themselves if they need fresh results.
                if (bBrd && IBDash.PUB_iCalcCri > 0) {
                    CalculateCri2(oAcc);
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Parses and Updates a criteria
        /// </summary>
        /// <param name="oCrM"></param>
        /// <param name="sRq"></param>
        /// <param name="oMnm"></param>
        private static void UpdateCriteria(Criteria[] oCrM, string sRq, OMNM oMnm) {
            // Writes one criterion message into the array slot named by field 53554. The request
            // name decides which level's flag (53553) and threshold (53555) are set.
            try {
                // The index from GetCriteria is 0 to 11, so the array needs at least 12 slots. A
                // shorter array throws here, and the exception is logged.
                int iCriteria = GetCriteria(oMnm.OMgetDataString(53554, 0));
                // -1 covers both the multiple setting and unknown names; neither has a slot.
                if (iCriteria == -1) {
                    return;
                }
                // Slots are created lazily, so a null slot means no message has named that
                // criterion yet. GetThMin and GetThMax check for null before reading a slot.
                if (oCrM[iCriteria] == null) {
                    oCrM[iCriteria] = new Criteria();
                }
                // get_ and set_ names of a level update the same fields. An unmatched request name
                // leaves the slot created but with no level changed.
                switch (sRq) {
                    case "get_fcm_multiple_liquidation_criteria":
                    case "set_fcm_multiple_liquidation_criteria":
                        // is Procssed as  a string so converted to bool here
                        oCrM[iCriteria].bFCMEnabled = oMnm.OMgetDataString(53553, 0) == "enabled";
                        // An unparsable threshold becomes NaN, just as in HandleDataAcc, so it is
                        // skipped during calculation.
                        if (!double.TryParse(oMnm.OMgetDataString(53555, 0), out oCrM[iCriteria].dFCMThreshold)) {
                            oCrM[iCriteria].dFCMThreshold = double.NaN;
                        }
                        break;
                    // The IB level uses the same message fields, 53553 and 53555, and writes only
                    // the IB flag and threshold.
                    case "get_ib_multiple_liquidation_criteria":
                    case "set_ib_multiple_liquidation_criteria":
                        oCrM[iCriteria].bIBEnabled = oMnm.OMgetDataString(53553, 0) == "enabled";
                        if (!double.TryParse(oMnm.OMgetDataString(53555, 0), out oCrM[iCriteria].dIBThreshold)) {
                            oCrM[iCriteria].dIBThreshold = double.NaN;
                        }
                        break;
                    // The user level uses the same message fields and writes only the user flag
                    // and threshold.
                    case "get_user_multiple_liquidation_criteria":
                    case "set_user_multiple_liquidation_criteria":
                        oCrM[iCriteria].bUsrEnabled = oMnm.OMgetDataString(53553, 0) == "enabled";
                        if (!double.TryParse(oMnm.OMgetDataString(53555, 0), out oCrM[iCriteria].dUsrThreshold)) {
                            oCrM[iCriteria].dUsrThreshold = double.NaN;
                        }
                        break;
                }
            }
            catch (Exception ex) {
                // Exceptions, such as a null array from a broadcast account, are logged here, and
                // the caller carries on.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
