/*
 * Keeps the signed-in user's exchange entitlements in a shared static sorted list and answers
 * whether an exchange may be used. RqGetEntitlements clears the list and then either completes the
 * entitlement step at once, when the feature is disabled or data is denied, or sends a list
 * request whose replies come back through notify. Each reply record goes to HandleEntitlements,
 * which adds or removes one exchange and raises the matching event. When the request ends,
 * SubscribeForExchange registers for later changes through a separate handler. The static
 * validators and IsLevel2Disabled read only PUB_bSupported and the list, so while PUB_bSupported
 * is false they accept any non-null exchange.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    [Serializable]
    public class EntitlementInfo : RqCb
    {
        /// <summary>
        /// When false, the validators accept any non-null exchange and IsLevel2Disabled reports
        /// false; RqGetEntitlements sets it true before any reply arrives, and notify sets it back
        /// to false when the server answers with an unknown-request or bad-input error.
        /// </summary>
        public static bool PUB_bSupported;

        /// <summary>
        /// Maps exchange name to a bool that is true unless field 53217 was present with a value
        /// other than "enabled"; IsLevel2Disabled reads the bool, while the validators only test
        /// whether the key exists.
        /// </summary>
        public static SortedList PUB_oExchanges = new SortedList();

        public delegate void EntitlementHandler(string sExchange);
        /// <summary>
        /// Raised from HandleEntitlements once per processed record, even when the exchange was
        /// already present or already absent.
        /// </summary>
        public static event EntitlementHandler OnEntitlementAdded;
        public static event EntitlementHandler OnEntitlementRemoved;


        /// <summary>
        /// Returns 1 when the request was sent or no request is needed, and 0 only when an
        /// exception was logged; CompleteEntitlements is called directly on the early exits and
        /// from notify otherwise.
        /// </summary>
        public int
        RqGetEntitlements()
        {
            OmneRequestInfo oRqInfo;
            OmneRequestParams oRqParams;

            try
            {
                // Refresh elements to empty
                EntitlementInfo.PUB_oExchanges.Clear();

                // With the list cleared and PUB_bSupported false, every later ValidateExchange
                // call with a non-null name returns true.
                if (EntitlementStatusInfo.PUB_bEnabled == false)
                {
                    PUB_bSupported = false;
                    AppMain.PUB_oMainFrame.CompleteEntitlements();
                    return 1;
                }

                // Support stays on but the list stays empty, so plain lookups fail and only the
                // firm-level fallback can admit an exchange.
                if (AppMain.PUB_oOmneConn.DenyData == true)
                {
                    PUB_bSupported = true;
                    AppMain.PUB_oMainFrame.CompleteEntitlements();
                    return 1;
                }

                // Set before sending, so until replies arrive lookups run against the emptied list
                // instead of allowing everything.
                PUB_bSupported = true;

                oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = "list_exchange_permissions";

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54220;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.MKT.sUser;

                oRqInfo.PUB_oRequestParams.Add(oRqParams);
                // Passing this makes notify the callback for the reply.
                AppMain.PUB_oOmneConn.putBRDINTRequest(oRqInfo, this, null);

                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// A null name is rejected before the lookup because SortedList.ContainsKey throws on a
        /// null key.
        /// </summary>
        public static bool
        ValidateExchange(string sExchange)
        {
            try
            {
                if (sExchange == null)
                {
                    return false;
                }

                if (PUB_bSupported == false)
                {
                    return true;
                }

                return EntitlementInfo.PUB_oExchanges.ContainsKey(sExchange);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Same as the one-argument ValidateExchange except that an empty string is also rejected
        /// before the lookup.
        /// </summary>
        public static bool
        ValidateExchangeVer2(string sExchange)
        {
            try
            {
                if (string.IsNullOrEmpty(sExchange))
                    return false;

                if (PUB_bSupported == false)
                {
                    return true;
                }

                return PUB_oExchanges.ContainsKey(sExchange);
            }
            catch (System.Exception oEx)
            {

                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Consults EntitlementFirmInfo.ValidateExchange, with no upper-case retry, only when the
        /// exchange is missing from the user's own list.
        /// </summary>
        public static bool
        ValidateExchange(string sExchange, bool bSpecialValidate)
        {
            try
            {
                if (sExchange == null)
                {
                    return false;
                }

                if (PUB_bSupported == false)
                {
                    return true;
                }

                if (EntitlementInfo.PUB_oExchanges.ContainsKey(sExchange))
                {
                    return true;
                }

                return EntitlementFirmInfo.ValidateExchange(ref sExchange, false);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Returns true only for an exchange that is in the list with its bool false; null,
        /// unsupported or unlisted exchanges all give false.
        /// </summary>
        public static bool
        IsLevel2Disabled(string sExchange)
        {
            try
            {
                if (sExchange == null)
                {
                    return false;
                }

                if (PUB_bSupported == false)
                {
                    return false;
                }

                if (EntitlementInfo.PUB_oExchanges.ContainsKey(sExchange) == false)
                {
                    return false;
                }

                return (((bool)EntitlementInfo.PUB_oExchanges[sExchange]) == false);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// sExchange may be rewritten to the upper-case form that matched, and sRequest becomes
        /// sSpecialRequest only when the firm-level check admits the exchange. Example: passing
        /// "abc" with bTryUpper true and "ABC" in the list sets sExchange to "ABC", returns true
        /// and leaves sRequest as sNormalRequest.
        /// </summary>
        public static bool
        ValidateExchange(ref string sExchange, bool bTryUpper, bool bSpecialValidate, string sNormalRequest, string sSpecialRequest, out string sRequest)
        {
            string sTempExch;

            // Assigned before the try so the out parameter holds a value on every return path,
            // including the catch.
            sRequest = sNormalRequest;

            try
            {
                if (sExchange == null)
                {
                    return false;
                }

                if (PUB_bSupported == false)
                {
                    return true;
                }

                if (EntitlementInfo.PUB_oExchanges.ContainsKey(sExchange))
                {
                    return true;
                }

                if (bTryUpper == true)
                {
                    sTempExch = sExchange.ToUpper();

                    if (EntitlementInfo.PUB_oExchanges.ContainsKey(sTempExch))
                    {
                        sExchange = sTempExch;
                        return true;
                    }
                }

                // The name is passed by ref here too, so the firm check may also change sExchange.
                if (EntitlementFirmInfo.ValidateExchange(ref sExchange, bTryUpper))
                {
                    sRequest = sSpecialRequest;
                    return true;
                }

                return false;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Reply callback for list_exchange_permissions. Check results 0 and -1 end the request and
        /// complete the entitlement step; any other result is treated as one exchange record for
        /// HandleEntitlements.
        /// </summary>
        public void
        notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRet;
                string sStatus;
                string sError;

                iRet = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sStatus);

                if (iRet == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdIntRequest(oOMReq);

                    sError = oMnm.OMgetDataString(32766, 0);

                    // An unknown-request or bad-input error turns entitlements off so all
                    // exchanges validate; any other error still subscribes for later updates.
                    if (sError == StringTable.UNKNOWN_REQUEST || sError == StringTable.BAD_INPUT)
                    {
                        PUB_bSupported = false;
                    }
                    else
                    {
                        SubscribeForExchange();
                    }

                    // BeginInvoke queues CompleteEntitlements on the main frame's UI thread
                    // instead of running it on the callback's thread.
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteEntitlements));
                    return;
                }
                else if (iRet == -1)
                {
                    // The -1 case subscribes and completes without touching PUB_bSupported.
                    AppMain.PUB_oOmneConn.removeBrdIntRequest(oOMReq);
                    SubscribeForExchange();
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteEntitlements));
                    return;
                }

                HandleEntitlements(oMnm);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only index 0 of each field is read, so each message updates at most one exchange, and a
        /// message without field 10101 is ignored.
        /// </summary>
        public static void
        HandleEntitlements(OMNM oMnm)
        {
            try
            {
                string sExchange;
                bool bActive = true;

                if (oMnm.OMgetFieldCount(10101) > 0)
                {
                    sExchange = oMnm.OMgetDataString(10101, 0);

                    // Field 53400 equal to "enabled" adds or overwrites the entry; any other value
                    // removes it.
                    if (oMnm.OMgetDataString(53400, 0) == "enabled")
                    {
                        if (oMnm.OMgetFieldCount(53217) > 0)
                        {
                            if (oMnm.OMgetDataString(53217, 0) != "enabled")
                            {
                                bActive = false;
                            }
                        }

                        // Indexer assignment overwrites an existing entry, whereas SortedList.Add
                        // would throw on a duplicate key.
                        EntitlementInfo.PUB_oExchanges[sExchange] = bActive;

                        if (OnEntitlementAdded != null)
                        {
                            OnEntitlementAdded(sExchange);
                        }
                    }
                    else
                    {
                        // SortedList.Remove leaves the list unchanged for a missing key, and the
                        // removed event is still raised.
                        EntitlementInfo.PUB_oExchanges.Remove(sExchange);

                        if (OnEntitlementRemoved != null)
                        {
                            OnEntitlementRemoved(sExchange);
                        }
                    }
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Subscribes on the user name in field 31003 with fields 53400 and 10101 left null;
        /// updates go to AppMain.PUB_oIntElseRoutineHandler rather than to this class, and the
        /// returned WatchInfo is not kept.
        /// </summary>
        public static void
        SubscribeForExchange()
        {
            int[] iFields;
            string[] sValues;
            WatchInfo oInfo;

            try
            {
                // Fields and values pair up by position, so both arrays need the same length and
                // order.
                iFields = new int[] { 31003, 
                                              53400, 
                                              10101 };
                sValues = new string[] { AppMain.PUB_oLoginDetails.MKT.sUser,
                                                 null,
                                                 null };

                AppMain.PUB_oOmneConn.SubscribeToInt(iFields, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
