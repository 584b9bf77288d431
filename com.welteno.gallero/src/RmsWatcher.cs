/*
 * Receives watch callbacks, picks the message to process, and routes it by which field IDs it
 * contains to updaters that merge message fields into the application's shared stores: IB, FCM and
 * CF limits and their product variants, accounts and positions. Type 2 callbacks are de-duplicated
 * against the connection's stream sequence number. That number is kept in the instance and later
 * stamped onto changed account records. Most updaters follow one pattern: build a store key from
 * message fields, look up the record, copy values through a two-column field map (column 1 is the
 * message field ID, column 0 the record index), then write the record back with Add. Every method
 * catches its own exceptions and sends them to the application log, so a bad message is logged and
 * skipped rather than thrown to the caller.
 */
using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Collections;
using System.Collections.Generic;
using com.prideren.omne;
using System.Linq;

namespace com.welteno.gallero
{
    /// <summary>
    /// Watch callback whose single piece of state is the last stream sequence number it handled.
    /// </summary>
    [Serializable]
    public class RMSWatcher : WatchCb
    {
        /// <summary>
        /// Last stream sequence number seen on a type 2 callback. It starts at -1, so the first
        /// such callback is processed unless the stream itself reports -1. UpdateAccountPNL copies
        /// it into changed account records.
        /// </summary>
        long PRI_iSeqNo = -1;

        /// <summary>
        /// Picks the message by callback type. Type 1 takes the first message of the first reply to
        /// the watch's request, type 2 uses the message passed in, and any other type is ignored.
        /// Only type 2 is filtered by sequence number; type 1 callbacks are always handled and
        /// leave PRI_iSeqNo unchanged.
        /// </summary>
        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, object oContext)
        {

            try
            {
                OMNM oMnm = null;
                OMResponse oRsp = null;
                long lRMSSeqNo;

                switch (iType)
                {
                    case 1:
                        oRsp = oWatch.getRqObj().OMgetRp(0);
                        IList oList = oRsp.OMgetRpMsgs();
                        oMnm = (OMNM)oList[0];
                        break;

                    case 2:
                        oMnm = oMnmMain;
                        break;

                    default:
                        return;
                }
                if (iType == 2)
                {
                    // Drops a repeat: if the stream reports the same number as last time (41 then
                    // 41 again), nothing is done. A new value such as 42 is stored before
                    // HandleData runs, so the account updates below stamp 42.
                    lRMSSeqNo = AppMain.PUB_oOmneConn.GetRMSStreamSequenceNo();
                    if (this.PRI_iSeqNo == lRMSSeqNo) return;
                    else this.PRI_iSeqNo = lRMSSeqNo;
                }
                HandleData(oMnm);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Dispatches on the first matching field test in this order, so each message takes at most
        /// one branch chain. For example, a message carrying both 53005 and 54262 only updates
        /// thresholds. Fields 54263 and 53378 lead to the same symbol update. In the 57408 and
        /// 54260 branches, field 10100 decides between the symbol variant and the account variant.
        /// </summary>
        public void HandleData(OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(53005) > 0)
                {
                    UpdateThresholds(oMnm);
                }
                else if (oMnm.OMgetFieldCount(54262) > 0)
                {
                    UpdateAccountPNL(oMnm);
                }
                else if (oMnm.OMgetFieldCount(57408) > 0)//for symbol performs
                {
                    if (oMnm.OMgetFieldCount(10100) > 0)
                        UpdateSymbolPrf(oMnm);
                    else
                        UpdateAccountPerf(oMnm);    //account performs
                }
                else if (oMnm.OMgetFieldCount(57405) > 0)//for fill performs
                {
                    UpdateFillPrf(oMnm);
                }
                else if (oMnm.OMgetFieldCount(54263) > 0)
                {
                    UpdateSymbolPNL(oMnm);
                }
                else if (oMnm.OMgetFieldCount(53378) > 0)
                {
                    UpdateSymbolPNL(oMnm);
                }
                else if (oMnm.OMgetFieldCount(54260) > 0)//for broadcast
                {
                    if (oMnm.OMgetFieldCount(10100) > 0)
                        UpdateSymbolPNL(oMnm);      // instrument pnl
                    else
                        UpdateAccountPNL(oMnm);     //account pnl
                }
                else if ((oMnm.OMgetFieldCount(54014) > 0)
                                         && ((oMnm.OMgetFieldCount(57007) > 0) || (oMnm.OMgetFieldCount(57008) > 0)))
                {
                    // In the limit branches, field 749 selects the product-level record instead of
                    // the plain limit record.
                    if (oMnm.OMgetFieldCount(749) > 0) UpdateIBProductLimits(oMnm);
                    else UpdateIBLimits(oMnm);
                }
                else if ((oMnm.OMgetFieldCount(53184) > 0 &&
                          oMnm.OMgetFieldCount(54013) > 0) && ((oMnm.OMgetFieldCount(57007) > 0) || (oMnm.OMgetFieldCount(57008) > 0)))
                {
                    // The two ID checks are independent. When both 53184 and 54013 equal the
                    // login's sFCMID, the FCM updater and then the CF updater both run on the same
                    // message; when neither matches, nothing is updated.
                    if (oMnm.OMgetDataString(53184, 0) == AppMain.PUB_oLoginDetails.sFCMID)
                    {
                        if (oMnm.OMgetFieldCount(749) > 0) UpdateFCMProductLimits(oMnm);
                        else UpdateFCMLimits(oMnm);
                    }
                    if (oMnm.OMgetDataString(54013, 0) == AppMain.PUB_oLoginDetails.sFCMID)
                    {
                        if (oMnm.OMgetFieldCount(749) > 0) UpdateCFProductLimits(oMnm);
                        else UpdateCFLimits(oMnm);
                    }
                }

            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Updates only an IB record already in the store, keyed by the token of fields 54013 and
        /// 54014. A message lacking either field, or naming an unknown key, is ignored. A map row
        /// is copied only when the message has that field and its value is non-empty, so blank
        /// values leave the stored value in place.
        /// </summary>
        static void UpdateIBLimits(OMNM oMnm)
        {
            try
            {
                IBRecord oIBRecord; string sKey, csKey, ssKey, sValue;
                int[,] iFidMaps = IBStore.PUB_iFieldMapBRD; int iSize;
                if (oMnm.OMgetFieldCount(54013) > 0 && oMnm.OMgetFieldCount(54014) > 0)
                {
                    ssKey = oMnm.OMgetDataString(54013, 0); //orgid
                    csKey = oMnm.OMgetDataString(54014, 0); //fcmid
                    sKey = AppMain.generateToken(ssKey, csKey);
                    if (!AppMain.PUB_oIBStore.Contains(sKey, out oIBRecord))
                        return;
                }
                else
                    return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iFidMaps[i, 1]) > 0)
                    {
                        sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                        if (sValue.Length > 0)
                        {
                            oIBRecord.Set(iFidMaps[i, 0], sValue);
                        }
                    }
                }
                // Written back with Add whether or not any row was copied.
                AppMain.PUB_oIBStore.Add(sKey, oIBRecord, 127);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Same existing-record-only update as UpdateIBLimits, but the key adds fields 10101 and
        /// 749 to the two IDs. Values are read without a field-count check, and rows whose value is
        /// null or empty are skipped.
        /// </summary>
        static void UpdateIBProductLimits(OMNM oMnm)
        {
            try
            {
                IBProductRecord oIBProductRecord; string sKey, csKey, ssKey, productCode, instrument, sValue;
                int[,] iFidMaps = IBProductStore.PUB_iFieldMapBRD; int iSize;
                if (oMnm.OMgetFieldCount(54013) > 0 && oMnm.OMgetFieldCount(54014) > 0)
                {
                    ssKey = oMnm.OMgetDataString(54013, 0); //orgid
                    csKey = oMnm.OMgetDataString(54014, 0); //fcmid
                    instrument = oMnm.OMgetDataString(10101, 0); //instrument exchange
                    productCode = oMnm.OMgetDataString(749, 0);
                    sKey = AppMain.generateToken(new string[] { ssKey, csKey, instrument, productCode });
                    if (!AppMain.PUB_oIBProductStore.Contains(sKey, out oIBProductRecord))
                        return;
                }
                else
                    return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null && sValue.Length > 0)
                    {
                        oIBProductRecord.Set(iFidMaps[i, 0], sValue);
                    }
                }
                AppMain.PUB_oIBProductStore.Add(sKey, oIBProductRecord, 124);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Copies each present field into its account index, but only when it differs from the
        /// stored value, and then marks the record affected. Field 31050 is converted by
        /// GetDateTimeFromBOE before the comparison, so it is compared in the same converted form
        /// it is stored in. Criteria are recalculated and the record written back only if at least
        /// one value changed. A message without field 54008 or for an unknown account is ignored.
        /// </summary>
        public static void UpdateAccountAuoLiqValue(OMNM oMnm)
        {
            try
            {
                AccountRecord oAccRecord; bool bAffected;
                string sKey, sValue;
                if (oMnm.OMgetFieldCount(54008) > 0) sKey = AppMain.GenerateAccKey(oMnm);
                else return;
                if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccRecord)) return;
                bAffected = false;
                if (oMnm.OMgetFieldCount(31040) > 0)
                {
                    sValue = oMnm.OMgetDataString(31040, 0);
                    if (oAccRecord.Get(69) != sValue) { oAccRecord.Set(69, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53545) > 0)
                {
                    sValue = oMnm.OMgetDataString(53545, 0);
                    if (oAccRecord.Get(157) != sValue) { oAccRecord.Set(157, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(31047) > 0)
                {
                    sValue = oMnm.OMgetDataString(31047, 0);
                    if (oAccRecord.Get(135) != sValue) { oAccRecord.Set(135, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53559) > 0)
                {
                    sValue = oMnm.OMgetDataString(53559, 0);
                    if (oAccRecord.Get(158) != sValue) { oAccRecord.Set(158, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53558) > 0)
                {
                    sValue = oMnm.OMgetDataString(53558, 0);
                    if (oAccRecord.Get(159) != sValue) { oAccRecord.Set(159, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53537) > 0)
                {
                    sValue = oMnm.OMgetDataString(53537, 0);
                    if (oAccRecord.Get(160) != sValue) { oAccRecord.Set(160, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(31049) > 0)
                {
                    sValue = oMnm.OMgetDataString(31049, 0);
                    if (oAccRecord.Get(113) != sValue) { oAccRecord.Set(113, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(31050) > 0)
                {
                    sValue = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(31050, 0));
                    if (oAccRecord.Get(114) != sValue) { oAccRecord.Set(114, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53590) > 0)
                {
                    sValue = oMnm.OMgetDataString(53590, 0);
                    if (oAccRecord.Get(171) != sValue) { oAccRecord.Set(171, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53591) > 0)
                {
                    sValue = oMnm.OMgetDataString(53591, 0);
                    if (oAccRecord.Get(172) != sValue) { oAccRecord.Set(172, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53592) > 0)
                {
                    sValue = oMnm.OMgetDataString(53592, 0);
                    if (oAccRecord.Get(173) != sValue) { oAccRecord.Set(173, sValue); bAffected = true; }
                }
                if (oMnm.OMgetFieldCount(53593) > 0)
                {
                    sValue = oMnm.OMgetDataString(53593, 0);
                    if (oAccRecord.Get(174) != sValue) { oAccRecord.Set(174, sValue); bAffected = true; }
                }
                if (bAffected)
                {
                    AccCriteriaResponse.CalculateCri2(oAccRecord);
                    AppMain.PUB_oAccountStore.Add(sKey, oAccRecord, 132);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Unlike the value update, this sets fields 149 and 150 without comparing. Once the
        /// account is found it always writes the record back, even if neither field is present.
        /// </summary>
        public static void UpdateAccountAuoLiqStatus(OMNM oMnm)
        {
            try
            {
                AccountRecord oAccRecord; string sKey;
                if (oMnm.OMgetFieldCount(54008) > 0) sKey = AppMain.GenerateAccKey(oMnm);
                else return;
                if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccRecord)) return;
                if (oMnm.OMgetFieldCount(53570) > 0)
                {
                    oAccRecord.Set(149, oMnm.OMgetDataString(53570, 0));
                }
                if (oMnm.OMgetFieldCount(53568) > 0)
                {
                    oAccRecord.Set(150, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(53568, 0)));
                }
                AppMain.PUB_oAccountStore.Add(sKey, oAccRecord, 145);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Compares message values with the record only until the first difference; after that,
        /// every remaining non-null value is set without comparison, which gives the same result.
        /// For example, with map rows A, B and C where A matches and B differs: A is left alone, B
        /// is set and the flag raised, and C is set directly.
        /// </summary>
        public void UpdateAccountPNL(OMNM oMnm)
        {
            try
            {
                AccountRecord oAccRecord; string sKey, sValue;
                int iSize;
                int[,] iFidMaps = AccountsStore.PUB_iFieldMapBRD;
                bool bIsChanged = false;
                if (oMnm.OMgetFieldCount(54008) > 0) sKey = AppMain.GenerateAccKey(oMnm);
                else return;
                if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccRecord)) return;

                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null)
                    {
                        if (!bIsChanged)
                        {
                            if (sValue != oAccRecord.Get(iFidMaps[i, 0]))
                            {
                                oAccRecord.Set(iFidMaps[i, 0], sValue);
                                bIsChanged = true;
                            }
                        }
                        else
                        {
                            oAccRecord.Set(iFidMaps[i, 0], sValue);
                        }
                    }
                }
                // SetRMSActive sits on the left of the &&, so it runs on every message. The method
                // stops only when it returns false and no value changed; otherwise the record is
                // written back.
                if (!AppMain.PUB_oAccountStore.SetRMSActive(sKey, oAccRecord) && !bIsChanged) return;
                if (bIsChanged)
                {
                    // Stamps the number that notify stored for the current type 2 callback.
                    // Criteria are recalculated only when IBDash.PUB_iCalcCri is positive.
                    oAccRecord.PUB_lLastSq = PRI_iSeqNo;
                    if (IBDash.PUB_iCalcCri > 0)
                        AccCriteriaResponse.CalculateCri2(oAccRecord);
                }
                AppMain.PUB_oAccountStore.Add(sKey, oAccRecord, 107);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Same compare-until-first-change merge as UpdateAccountPNL, using the performance field
        /// map, but it neither stamps the sequence number nor recalculates criteria.
        /// </summary>
        public void UpdateAccountPerf(OMNM oMnm)
        {
            try
            {
                AccountRecord oAccRecord; string sKey, sValue;
                int iSize;
                int[,] iFidMaps = AccountsStore.PUB_iFieldMapPRF;
                bool bIsChanged = false;
                if (oMnm.OMgetFieldCount(54008) > 0) sKey = AppMain.GenerateAccKey(oMnm);
                else return;
                if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccRecord)) return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null)
                    {
                        if (!bIsChanged)
                        {
                            if (sValue != oAccRecord.Get(iFidMaps[i, 0]))
                            {
                                oAccRecord.Set(iFidMaps[i, 0], sValue);
                                bIsChanged = true;
                            }
                        }
                        else
                        {
                            oAccRecord.Set(iFidMaps[i, 0], sValue);
                        }
                    }
                }
                if (!AppMain.PUB_oAccountStore.SetRMSActive(sKey, oAccRecord) && !bIsChanged) return;
                AppMain.PUB_oAccountStore.Add(sKey, oAccRecord, 133);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /**
         * This function will set the free margin(FID 56991), excess margin(FID 56992) to account.
         * @param : OMNM oMnm, AccRecord oAcc.
         * @return : void.
         **/
        public static void SetAvailableMargin(OMNM oMnm, AccountRecord oAcc)
        {
            try
            {
                string strFreeMargin = null, strExcessMargin = null;
                double dFreeMargin = 0.0, dExcessMargin = 0.0;
                bool bFreeMargin = false, bExcessMargin = false;

                if (oMnm.OMgetFieldCount(56991) > 0)
                {
                    strFreeMargin = oMnm.OMgetDataString(56991, 0);
                    try
                    {
                        if (strFreeMargin.Length > 0)
                        {
                            dFreeMargin = Convert.ToDouble(strFreeMargin);
                            bFreeMargin = true;
                        }
                    }
                    catch { ; }
                }
                if (oMnm.OMgetFieldCount(56992) > 0)
                {
                    strExcessMargin = oMnm.OMgetDataString(56992, 0);
                    try
                    {
                        if (strExcessMargin.Length > 0)
                        {
                            dExcessMargin = Convert.ToDouble(strExcessMargin);
                            bExcessMargin = true;
                        }
                    }
                    catch { ; }
                }
                if (bFreeMargin && bExcessMargin)
                {
                    if (dFreeMargin > dExcessMargin) oAcc.Set(50, strExcessMargin);
                    else oAcc.Set(50, strFreeMargin);
                }
                else if (bFreeMargin) oAcc.Set(50, strFreeMargin);
                else if (bExcessMargin) oAcc.Set(50, strExcessMargin);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// The position key is the account key followed by the exchange-symbol token, so one
        /// account's positions share a prefix. A message without both 10101 and 10100 is ignored. A
        /// missing position is created with field 27 holding the token, and its key is registered
        /// with a null value in the account's PUB_oPositions when the account exists.
        /// </summary>
        public static void UpdateSymbolPNL(OMNM oMnm)
        {
            try
            {
                PositionRecord oPos; SortedList<string, string> oAccPnL;
                string sKey, csKey, sPosKey, sValue;
                AccountRecord oAcc = null;
                string sSymbol = string.Empty, sExchange = string.Empty;
                int[,] iFidMap = PositionStore.PUB_iFieldMap; int iSize;
                csKey = AppMain.GenerateAccKey(oMnm);
                if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(10100) > 0)
                {
                    sExchange = oMnm.OMgetDataString(10101, 0);
                    sSymbol = oMnm.OMgetDataString(10100, 0);
                    sKey = AppMain.generateToken(sExchange, sSymbol);
                }
                else return;
                sPosKey = csKey + sKey;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos))
                {
                    oPos = new PositionRecord();
                    oPos.Set(27, sKey);
                    if (AppMain.PUB_oAccountStore.Contains(csKey, out oAcc))
                    {
                        oAccPnL = oAcc.PUB_oPositions;
                        oAccPnL[sPosKey] = null;
                    }
                }

                iSize = iFidMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMap[i, 1], 0);
                    if (sValue != null)
                    {
                        oPos.Set(iFidMap[i, 0], oMnm.OMgetDataString(iFidMap[i, 1], 0));
                    }
                }
                // PUB_oAtleastOne tracks positions that pass IsValidPosition. The first valid
                // message for a key records the position's field 35 as PUB_sLastPosProd, later
                // valid ones leave it as is, and an invalid message removes the key.
                if (AppMain.PUB_oAccountStore.Contains(csKey, out oAcc))
                {
                    if (RMSProductResponse.IsValidPosition(oMnm))
                    {
                        if (!oAcc.PUB_oAtleastOne.ContainsKey(sPosKey))
                        {
                            oAcc.PUB_sLastPosProd = oPos.Get(35);
                            oAcc.PUB_oAtleastOne[sPosKey] = oAcc.PUB_sLastPosProd;
                        }
                    }
                    else
                    {
                        oAcc.PUB_oAtleastOne.Remove(sPosKey);
                    }
                }
                // If the exchange fails the entitlement check, fields 10, 12, 24, 50, 51 and 52
                // are blanked after the copy, so values just taken from the message are cleared.
                if (!EntitlementInfo.ValidateExchange(oMnm.OMgetDataString(10101, 0)))
                {
                    oPos.Set(10, string.Empty);
                    oPos.Set(12, string.Empty);
                    oPos.Set(24, string.Empty);
                    oPos.Set(50, string.Empty);
                    oPos.Set(51, string.Empty);
                    oPos.Set(52, string.Empty);
                }
                oPos.Set(36, csKey);
                // Links the position only once; later updates keep the existing linked record.
                if (oPos.LinkedRecord == null)
                {
                    IntBrdcastWatcher.SetLinkedRecord(csKey, oPos);
                }
                // A newly created position reaches the store only here, after all its fields are
                // set.
                AppMain.PUB_oPositionStore.Add(sPosKey, oPos);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Same create-or-update path as UpdateSymbolPNL, using the performance field map but
        /// without the valid-position tracking or entitlement blanking.
        /// </summary>
        public static void UpdateSymbolPrf(OMNM oMnm)
        {
            try
            {
                PositionRecord oPos; SortedList<string, string> oAccPnL;
                string sKey, csKey, sPosKey, sValue;
                AccountRecord oAcc = null;
                string sSymbol = string.Empty, sExchange = string.Empty;
                int[,] iFidMap = PositionStore.PUB_iFieldMapPRF; int iSize;
                csKey = AppMain.GenerateAccKey(oMnm);
                if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(10100) > 0)
                {
                    sExchange = oMnm.OMgetDataString(10101, 0);
                    sSymbol = oMnm.OMgetDataString(10100, 0);
                    sKey = AppMain.generateToken(sExchange, sSymbol);
                }
                else return;
                sPosKey = csKey + sKey;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos))
                {
                    oPos = new PositionRecord();
                    oPos.Set(27, sKey);
                    if (AppMain.PUB_oAccountStore.Contains(csKey, out oAcc))
                    {
                        oAccPnL = oAcc.PUB_oPositions;
                        oAccPnL[sPosKey] = null;
                    }
                }

                iSize = iFidMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMap[i, 1], 0);
                    if (sValue != null)
                    {
                        oPos.Set(iFidMap[i, 0], sValue);
                    }
                }
                oPos.Set(36, csKey);
                if (oPos.LinkedRecord == null)
                {
                    IntBrdcastWatcher.SetLinkedRecord(csKey, oPos);
                }
                AppMain.PUB_oPositionStore.Add(sPosKey, oPos, 134);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Records a fill only against a position already in the store; unlike the symbol updaters,
        /// it never creates one. A new TradeRecord is built for each message from the fields
        /// present. Fields 25 and 26 are derived from fields 14 and 16 through GetDateTimeFromBOE,
        /// and fields 22 and 23 hold the symbol token and the account key.
        /// </summary>
        public static void UpdateFillPrf(OMNM oMnm)
        {
            try {
                PositionRecord oPos; string sKey, csKey, sPosKey; string sSymbol = string.Empty, sExchange = string.Empty;
                TradeRecord oFill; int[,] iFidMap = TradeRecord.PUB_iFieldMapBRD; int iSize;
                csKey = AppMain.GenerateAccKey(oMnm);
                if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(10100) > 0)
                {
                    sExchange = oMnm.OMgetDataString(10101, 0);
                    sSymbol = oMnm.OMgetDataString(10100, 0);
                    sKey = AppMain.generateToken(sExchange, sSymbol);
                }
                else return;
                sPosKey = csKey + sKey;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos))
                {
                    return;
                }
                oFill = new TradeRecord();
                iSize = iFidMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iFidMap[i, 1]) > 0)
                    {
                        oFill.Set(iFidMap[i, 0], oMnm.OMgetDataString(iFidMap[i, 1], 0));
                    }
                }
                oFill.Set(25, AppMain.GetDateTimeFromBOE(oFill.Get(14)));
                oFill.Set(26, AppMain.GetDateTimeFromBOE(oFill.Get(16)));
                oFill.Set(22, sKey);
                oFill.Set(23, csKey);
                // The fill is added to the position in place, so the store is notified with the
                // fill rather than having the position re-added.
                oPos.AddTrade(oFill, true);
                AppMain.PUB_oPositionStore.Notify(sPosKey, oFill, 135);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Sets field 54 to the sum of fields 56 and 55 with two decimals, so "12.5" and "-2.25"
        /// give "10.25". If either value does not parse, field 54 is left as it is.
        /// </summary>
        public static void HandleRM(PositionRecord oPos)
        {
            try
            {
                double dMTM, dVarMgn;
                if (Double.TryParse(oPos.Get(56), out dMTM) &&
                    Double.TryParse(oPos.Get(55), out dVarMgn))
                {
                    oPos.Set(54, (dMTM + dVarMgn).ToString("0.00"));
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Returns true when field 21, or failing that field 23, is non-empty and not the exact
        /// string "0". The test is textual, so "0.00" counts as non-zero. Any exception is logged
        /// and yields false.
        /// </summary>
        static bool FormatRecord(PositionRecord oPos)
        {
            try
            {
                string sValue;
                sValue = oPos.Get(21);
                if (sValue.Length == 0 || sValue=="0")
                {
                    sValue = oPos.Get(23);
                    if (sValue.Length == 0 || sValue == "0")
                        return false;
                }
                return true;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return false;}
        }

        /// <summary>
        /// Only the first item of field 10012 is used, as the frequency. The global Frequency is
        /// set to its integer part when it differs (2.7 becomes 2), while in shared mode
        /// RMS_FREQUENCY keeps the full value's string, "2.7".
        /// </summary>
        static void UpdateThresholds(OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(53005) > 0)
                {
                    IList oThresholds = oMnm.OMgetFieldItems(53005);
                    IList oTimes = oMnm.OMgetFieldItems(10012);
                    double _dFrequency = MainFrame.GetParsedDouble(((OMField)oTimes[0]).OMgetDataString());
                    if (AppMain.PUB_oGlobalOptions.Frequency != _dFrequency)
                    {
                        AppMain.PUB_oGlobalOptions.Frequency = (int)_dFrequency;
                    }
                    if (ConfiguationSettings.IS_RMS_SHARED)
                    {
                        ConfiguationSettings.RMS_FREQUENCY = _dFrequency.ToString();
                    }
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Keyed by field 54013 alone. Unlike the IB and product updaters, it creates a missing
        /// record, so the first message for an ID adds it to the store. Only non-empty values are
        /// copied.
        /// </summary>
        static void UpdateFCMLimits(OMNM oMnm)
        {
            try
            {
                FCMRecord oFCMRecord; string csKey; string sValue;
                int[,] iFidMaps = FCMStore.PUB_iFieldMapRR; int iSize;
                if (oMnm.OMgetFieldCount(54013) > 0)
                {
                    csKey = oMnm.OMgetDataString(54013, 0);
                    if (!AppMain.PUB_oFCMStore.Contains(csKey, out oFCMRecord))
                    {
                        oFCMRecord = new FCMRecord();
                    }
                }
                else return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null && sValue.Length > 0)
                    {
                        oFCMRecord.Set(iFidMaps[i, 0], sValue);
                    }
                }
                AppMain.PUB_oFCMStore.Add(csKey, oFCMRecord, 125);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// The key joins fields 54013, 10101 and 749. Only an existing product record is updated,
        /// and only non-empty values are copied.
        /// </summary>
        static void UpdateFCMProductLimits(OMNM oMnm)
        {
            try
            {
                FCMProductRecord oFCMProductRecord; string csKey; string sValue;
                int[,] iFidMaps = FCMProductStore.PUB_iFieldMapBRD; int iSize;
                if (oMnm.OMgetFieldCount(54013) > 0)
                {
                    csKey = AppMain.generateToken(new string[] { oMnm.OMgetDataString(54013, 0),oMnm.OMgetDataString(10101,0),oMnm.OMgetDataString(749, 0)});
                    if (!AppMain.PUB_oFCMProductStore.Contains(csKey, out oFCMProductRecord))
                        return;
                }
                else return;

                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null && sValue.Length > 0)
                    {
                        oFCMProductRecord.Set(iFidMaps[i, 0], sValue);
                    }
                }
                AppMain.PUB_oFCMProductStore.Add(csKey, oFCMProductRecord, 122);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Mirrors UpdateFCMLimits but is keyed by field 53184 and writes to the CF store, creating
        /// the record if it is absent.
        /// </summary>
        static void UpdateCFLimits(OMNM oMnm)
        {
            try
            {
                CFRecord oCFRecord; string csKey; string sValue;
                int[,] iFidMaps = CFStore.PUB_iFieldMapRR; int iSize;
                if (oMnm.OMgetFieldCount(53184) > 0)
                {
                    csKey = oMnm.OMgetDataString(53184, 0);
                    if (!AppMain.PUB_oCFStore.Contains(csKey, out oCFRecord))
                    {
                        oCFRecord = new CFRecord();
                    }
                }
                else return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null && sValue.Length > 0)
                    {
                        oCFRecord.Set(iFidMaps[i, 0], sValue);
                    }
                }
                AppMain.PUB_oCFStore.Add(csKey, oCFRecord, 126);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Mirrors UpdateFCMProductLimits with field 53184 as the first key part, updating only
        /// existing CF product records.
        /// </summary>
        static void UpdateCFProductLimits(OMNM oMnm)
        {
            try
            {
                CFProductRecord oCFProductRecord; string csKey; string sValue;
                int[,] iFidMaps = CFProductStore.PUB_iFieldMapBRD; int iSize;
                if (oMnm.OMgetFieldCount(53184) > 0)
                {
                    csKey = AppMain.generateToken(new string[] { oMnm.OMgetDataString(53184, 0), oMnm.OMgetDataString(10101,0), oMnm.OMgetDataString(749, 0) });
                    if (!AppMain.PUB_oCFProductStore.Contains(csKey, out oCFProductRecord))
                        return;
                }
                else return;
                iSize = iFidMaps.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    sValue = oMnm.OMgetDataString(iFidMaps[i, 1], 0);
                    if (sValue != null && sValue.Length > 0)
                    {
                        oCFProductRecord.Set(iFidMaps[i, 0], sValue);
                    }
                }
                AppMain.PUB_oCFProductStore.Add(csKey, oCFProductRecord, 123);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
    }
}
