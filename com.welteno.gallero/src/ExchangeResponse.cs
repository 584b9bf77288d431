/*
 * Requests the exchange route list from the server connection, handles the reply and merges each
 * route message into the shared exchange store. RqGetExchange queues a "get_exchange_routes"
 * request and passes this object as the callback. notify checks each reply and then does one of
 * three things: it exits the application, it finishes exchange setup and subscribes for live
 * updates, or it hands the message to Handledata. Handledata keeps one ExchangeRecord per
 * exchange, IB id and business type. It adds the route and its default cluster to that record and
 * stores the record with an action code.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable()]
    public class ExchangeResponse : RqCb
    {
        /// <summary>
        /// Returns 1 if the request was queued and 0 if queuing threw. The reply comes later
        /// through notify.
        /// </summary>
        public int RqGetExchange()
        {
            try
            {
                // For getting ExchangeRoutes
                OmneRequestInfo oRqti = new OmneRequestInfo();
                oRqti.PUB_sRequestName = "get_exchange_routes";
                AppMain.PUB_oOmneConn.putINTRequest(oRqti, this, null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
            return 1;
        }

        public static void SubscribeForExchange()
        {
            try
            {
                WatchInfo oWatch;
                string sIBID = null;

                // For user type "1" the value paired with field 54014 stays null. Other users pass
                // their own IB id for it.
                if (AppMain.PUB_oLoginDetails.sUserType != "1")
                {
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;
                }

                // Field ids and values pair by position: 54013 takes the FCM id, 54014 takes
                // sIBID, and the last three take null. These are the same fields that Handledata
                // requires.
                AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 54013, 54014, 10101, 12016, 31407 },
                    new string[] { AppMain.PUB_oLoginDetails.sFCMID, sIBID, null, null, null },
                    AppMain.PUB_oIntElseRoutineHandler,
                    null, out oWatch);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRetVal;
                string sReason;

                //If exchange information initial check is failed
                iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReason);
                if (iRetVal == 0)
                {
                    //Exit unless orders are denied, else continue without exchange information
                    if (AppMain.PUB_oOmneConn.DenyOrder == false)
                    {
                        AppMain.pMessage(sReason, MessageBoxIcon.Error);
                        MainFrame.ApplicationExitNoOSE(true);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        // BeginInvoke queues CompleteExchangeInfo on the main frame's UI thread
                        // instead of running it on this callback's thread.
                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteExchangeInfo));
                    }
                    return;
                }
                else if (iRetVal == -1)
                {
                    // A result of -1 closes the request. The request is removed, live route
                    // updates are subscribed and setup completes, and this message is not passed
                    // to Handledata.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    SubscribeForExchange();
                    AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteExchangeInfo));
                    return;
                }

                //Otherwise, process the msg now
                Handledata(oMnm);

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A message that lacks any of the five required fields is dropped without logging.
        /// </summary>
        public static void Handledata(OMNM oMnm)
        {
            try
            {
                ExchangeRecord oRec;
                string sExchCd, sBusType, sIbIDCd, sToken, sRouteCode, sDefClus;
                int iAct;
                string sPrimary = string.Empty;

                //Required fields not found, return
                if (oMnm.OMgetFieldCount(54013) == 0 ||
                    oMnm.OMgetFieldCount(54014) == 0 ||
                    oMnm.OMgetFieldCount(10101) == 0 ||
                    oMnm.OMgetFieldCount(31407) == 0 ||
                    oMnm.OMgetFieldCount(12016) == 0)
                    return;

                // Primary is Optional
                if (oMnm.OMgetFieldCount(54689) > 0)
                    sPrimary = oMnm.OMgetDataString(54689, 0);

                sExchCd = oMnm.OMgetDataString(54013, 0);
                sIbIDCd = oMnm.OMgetDataString(54014, 0);
                sBusType = oMnm.OMgetDataString(10101, 0);
                sRouteCode = oMnm.OMgetDataString(12016, 0);
                sDefClus = oMnm.OMgetDataString(31407, 0);

                //Generate token from Exchange, IBID, BUSTYPE to identify the exchange
                sToken = AppMain.generateToken(new[] { sExchCd, sIbIDCd, sBusType });

                // The token is built from exchange code, IB id and business type only, so several
                // routes of one exchange all land in the same record.
                if (AppMain.PUB_oExchangeStore.Contains(sToken, out oRec))
                {
                    //Already exists
                    //If ORDER ROUTE is "electronic", then change ORDER ROUTE to this route.
                    if (oRec.Get(ExchangeDataPos.ORDER_ROUTE) == "electronic")
                    {
                        // An existing record whose order route is still "electronic" takes the
                        // incoming route code instead.
                        oRec.Set(ExchangeDataPos.ORDER_ROUTE, sRouteCode);

                    }
                    // The action code is 128 for a new record, 129 for a route new to an existing
                    // record, and 130 for a route already known.
                    if (oRec.PUB_oRoutes.ContainsKey(sRouteCode) == false)
                    {
                        iAct = 129;
                    }
                    else
                        iAct = 130;
                }
                else
                {
                    //Create newly
                    oRec = new ExchangeRecord();
                    oRec.SetDurations(sBusType);
                    oRec.Set(ExchangeDataPos.EXCHANGE_CODE, sBusType);
                    oRec.Set(ExchangeDataPos.ORDER_ROUTE_MAN, "manual");
                    oRec.Set(ExchangeDataPos.ORDER_ROUTE, sRouteCode);
                    oRec.Set(ExchangeDataPos.FCM_ID, sExchCd);
                    oRec.Set(ExchangeDataPos.IB_ID, sIbIDCd);
                    iAct = 128;
                }

                if (sRouteCode == "electronic")
                    oRec.PUB_bHasElectronic = true;

                // The comparison ignores case, so "y" also marks this route as the default. If
                // field 54689 was absent, sPrimary stays empty and the default is left unchanged.
                if (string.Compare(sPrimary, "Y", true) == 0)
                    oRec.PUB_sDefault = sRouteCode;

                // The route map holds the default cluster for each route code. A repeated route
                // code overwrites its cluster and does not add a second entry.
                oRec.PUB_oRoutes[sRouteCode] = sDefClus;
                AppMain.PUB_oExchangeStore.Add(sToken, oRec, iAct);

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
