using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Request callback that sends the login-info request or requests, handles their replies in
    /// notify, and fills the shared AppMain.PUB_oLoginDetails object and its MKT counterpart. Once
    /// every expected reply has been handled, it registers the post-login subscriptions. The two
    /// counters below tie one RqGetLoginInfo call to the replies that complete it.
    /// </summary>
    [Serializable()]
    public class LoginInfo : RqCb
    {
        /// <summary>
        /// Number of order or price replies in the current round that passed the initial checks in
        /// notify. It is incremented before UpdateData runs, so a reply that UpdateData rejects is
        /// still counted.
        /// </summary>
        private int iCameCount = 0;
        /// <summary>
        /// Number of login-info requests sent by the last RqGetLoginInfo call: 1 normally, or 2
        /// when a separate market user needs its own request. notify compares it with iCameCount to
        /// decide when every reply is in.
        /// </summary>
        private int iRqCount = 0; 

        // This function requests that the Minion sends back the login info. 
        public int RqGetLoginInfo(bool bProceed)
        {
            // The bProceed flag sets the reply context and decides whether a second request is
            // sent. The method returns 1 after the requests are queued, or 0 if anything throws,
            // after logging the exception.
            try
            {
                // Both counters are reset before any request goes out, so the completeness check
                // in notify only counts replies from this round and not from an earlier login.
                iCameCount = 0;
                iRqCount = 0;
                object oContext;

                // The same request object is passed to both the INT and the BRD send. Only the
                // context differs between them, and that context is what notify uses to route each
                // reply.
                OmneRequestInfo oRqInf = new OmneRequestInfo();
                oRqInf.PUB_sRequestName = ClientRequests.CLNT_GET_LOGIN_INFO;

                //if user wants to proceed with login with current orders loaded.
                //dont process this reply for setting selected to be the load on order setting

                if (bProceed)
                    oContext = LoginDetails.REQUEST_CONTXT_LOGIN_ORDER;
                else
                    oContext = LoginDetails.REQUEST_CONTXT_DUMMY_LOGIN;

                // Passing this as the callback makes the reply arrive in notify together with
                // oContext. With the dummy context, notify discards the reply straight away and
                // neither counter changes for it.
                AppMain.PUB_oOmneConn.putINTRequest(oRqInf, this, oContext);

                // Counted after the send call returns. If putINTRequest throws, iRqCount stays 0
                // and the method returns 0.
                iRqCount++;

                //if Differnt user config is enabled we need to do a get login info for 
                //mkt connection as well
                if (bProceed && AppMain.PUB_oOmneConn.IsDifferentUser())
                {
                    // The price context sends the second reply into the else branch of notify,
                    // which updates PUB_oLoginDetails.MKT instead of the order details.
                    oContext = LoginDetails.REQUEST_CONTXT_LOGIN_PRICE;
                    AppMain.PUB_oOmneConn.putBRDRequest(oRqInf, this, oContext);
                    // With two requests outstanding, SubscribeAfterLogin waits until both replies
                    // have been handled, in whichever order they arrive.
                    iRqCount++;
                }

                return 1;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return 0;
            }
        }

        /// <summary>
        /// Copies user type, FCM id and IB id from the reply into oLoginDetails. A field missing
        /// from the reply leaves the previous value in place. bTrader is only ever set to true
        /// here, never reset to false.
        /// </summary>
        public static void UpdateUserType(LoginDetails oLoginDetails, OMNM oMnm)
        {
            try
            {
                // The field count is checked before reading element 0, so OMgetDataString is only
                // called for a field that is present.
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_type_user_key) > 0)//User type
                {
                    //3 is trader, 2 is safe, 1 is fcm demo, 0 is no data
                    oLoginDetails.sUserType = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_type_user_key, 0);
                    // sUserType is a string and is compared with the trader constant. This is the
                    // same value that the switch statements in the subscribe methods below branch
                    // on.
                    if (oLoginDetails.sUserType == LoginDetails.USER_COMP_TRADER)
                        oLoginDetails.bTrader = true;
                }

                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key) > 0) //fcm id
                {
                    oLoginDetails.sFCMID = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key) > 0)  //ib id
                {
                    oLoginDetails.sIBID = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key, 0);
                } 
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Copies the personal and account fields, one by one, from the reply into oLoginDetails.
        /// Each field is written only when the reply carries it, so a partial reply updates only
        /// what it contains. An exception part way through leaves the earlier fields already
        /// written.
        /// </summary>
        public static void UpdateUserInfo(LoginDetails oLoginDetails, OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_first_name_user_key) > 0)
                {
                    oLoginDetails.sFirstName = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_first_name_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_last_name_user_key) > 0)
                {
                    oLoginDetails.sLastName = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_last_name_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_country_user_key) > 0)
                {
                    oLoginDetails.sCountry = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_country_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_state_user_key) > 0)
                {
                    oLoginDetails.sState = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_state_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_1_user_key) > 0)
                {
                    oLoginDetails.sAddr1 = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_1_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_2_user_key) > 0)
                {
                    oLoginDetails.sAddr2 = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_2_user_key, 0);
                }
                // The third address line is stored as the city, and the three phone fields go to
                // sPhone_M, sPhone_W and sPhone_R in that order.
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_3_user_key) > 0)  //city
                {
                    oLoginDetails.sAddrCity = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_address_3_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_1_user_key) > 0)  //Phone 1
                {
                    oLoginDetails.sPhone_M = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_1_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_2_user_key) > 0)  //phone2
                {
                    oLoginDetails.sPhone_W = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_2_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_3_user_key) > 0)  
                {
                    oLoginDetails.sPhone_R = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_phone_3_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_zipcode_user_key) > 0)
                {
                    oLoginDetails.sAddrZip = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_zipcode_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_user_email_user_key) > 0)
                {
                    oLoginDetails.sEmail = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_user_email_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_login_expiration_user_key) > 0)
                {
                    oLoginDetails.sLoginExpiration = oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_login_expiration_user_key, 0);
                }
                if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_trade_copier_status_key) > 0)
                {
                    // The case-insensitive compare makes "Enabled" and "ENABLED" count as on. Any
                    // other value, including an empty string, sets bTradeCopy to false rather than
                    // leaving it unchanged.
                    oLoginDetails.bTradeCopy = String.Compare(oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_trade_copier_status_key, 0), "enabled", true) == 0;
                }

            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Picks which details object receives the session counts. For a single user, one reply
        /// fills both the order details (from the plain keys) and MKT (from the _mkt keys). For
        /// different users, only the object for oType is updated. Any other connection type returns
        /// with nothing changed.
        /// </summary>
        public static void UpdateUserSession(ConnectionType oType,OMNM oMnm)
        {
            try
            {
                LoginDetails oLoginDetails, oMktLoginDetails;
                // In the single-user branch, MKT is read without a null check. If it is null
                // there, the exception is caught and logged before any session field is written.
                if (AppMain.PUB_oOmneConn.IsDifferentUser() == false)
                {
                    oLoginDetails = AppMain.PUB_oLoginDetails;
                    oMktLoginDetails = AppMain.PUB_oLoginDetails.MKT;
                }
                else
                {
                    if (oType == ConnectionType.Order)
                    {
                        oLoginDetails = AppMain.PUB_oLoginDetails;
                        oMktLoginDetails = null;
                    }
                    else if (oType == ConnectionType.Price)
                    {
                        oLoginDetails = null;
                        oMktLoginDetails = AppMain.PUB_oLoginDetails.MKT;
                    }
                    else
                        return;
                }

                // Either reference can be null here only in the different-user branch. That is how
                // a reply on one connection is kept from touching the other connection's details.
                if (oLoginDetails != null)
                {
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_max) > 0)
                    {    // Max sessions
                        oLoginDetails.sSessionsMax = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_max, 0);
                    }
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_current) > 0)
                    {     //Current
                        oLoginDetails.sSessionsCur = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_current, 0);
                    }
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_peak) > 0)
                    {    //Peak
                        oLoginDetails.sSessionsPk = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_peak, 0);
                    }
                }
                // The market object is filled from the _mkt-suffixed keys, not from the plain keys
                // used just above.
                if (oMktLoginDetails != null)
                {
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_max_mkt) > 0)
                    {    // Max sessions
                        oMktLoginDetails.sSessionsMax = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_max_mkt, 0);
                    }
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_current_mkt) > 0)
                    {     //Current
                        oMktLoginDetails.sSessionsCur = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_current_mkt, 0);
                    }
                    if (oMnm.OMgetFieldCount(Mnemonics.UserMnemonics.MNM_user_sessions_peak_mkt) > 0)
                    {    //Peak
                        oMktLoginDetails.sSessionsPk = oMnm.OMgetDataString(Mnemonics.UserMnemonics.MNM_user_sessions_peak_mkt, 0);
                    }
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Applies one login reply to oLoginDetails. It returns false when the user type marks a
        /// bad login or when anything throws, and notify then stops before counting completion. The
        /// user type must be read first, because the bad-login check below depends on it.
        /// </summary>
        private bool UpdateData(LoginDetails oLoginDetails, ConnectionType oType, OMNM oMnm)
        {
            try
            {
                UpdateUserType(oLoginDetails, oMnm);
                UpdateUserInfo(oLoginDetails, oMnm);
                // UpdateUserSession does not use oLoginDetails. It chooses its own targets from
                // oType and the different-user setting.
                UpdateUserSession(oType, oMnm);

                if (oType == ConnectionType.Order)
                {
                    // Only the order connection's reply applies SetSelLoadOnEffective, so the
                    // market reply never changes that setting.
                    oLoginDetails.SetSelLoadOnEffective();
                }

                //if user type is returned as 0 then user is not authentic 
                if (oLoginDetails.sUserType == LoginDetails.USER_BAD_LOGIN.ToString())
                {
                    // BeginInvoke queues CloseConnectionAndEnableLogin on the main frame's thread,
                    // with null and the message as its two string arguments, and returns without
                    // waiting for it to run.
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string>(AppMain.PUB_oOmneConn.CloseConnectionAndEnableLogin), null, "Permission denied ");
                    return false; 
                }

                return true;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// Handles every reply sent with this object as its callback. The steps run in this order:
        /// dummy replies are dropped, doInitialCheck runs, logout replies are announced, the reply
        /// is counted and applied, and subscriptions are made once all replies are in.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                // This is returned before doInitialCheck, so a dummy-context reply triggers no
                // error dialog, no request removal and no counting.
                if (oContext.ToString() == LoginDetails.REQUEST_CONTXT_DUMMY_LOGIN)
                    return;

                String sErrorMsg;
                int iResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorMsg);

                // A result of 0 means a fatal check failure: the error is shown and the
                // application exits without processing the reply further.
                if (iResult == 0)
                {
                    AppMain.pMessage(sErrorMsg, MessageBoxIcon.Error);
                    MainFrame.ApplicationExitNoOSE(true);
                    return;
                }
                else if (iResult == -1) //doInitialCheck returns -1 for warning messages
                {
                    // The request is removed from the connection it was sent on. A price-context
                    // request went out through putBRDRequest, so it is removed from the BRD list.
                    // Every other request is removed from the INT list.
                    if (oContext.ToString() == LoginDetails.REQUEST_CONTXT_LOGIN_PRICE)
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    }
                    return;
                }
                if (oContext.ToString() == LoginDetails.REQUEST_CONTXT_LOGOUT)
                {
                    AppMain.pMessage("You have been logged out at " + DateTime.Now.ToString(), MessageBoxIcon.Information);
                    return;
                }

                // From here on, the reply is counted toward iRqCount whether or not UpdateData
                // accepts it.
                iCameCount++;
                // The as-cast yields null for a context that is not a string, so every context
                // other than the order one, including null, falls into the price branch.
                if (oContext as String == LoginDetails.REQUEST_CONTXT_LOGIN_ORDER)
                {
                    if (UpdateData(AppMain.PUB_oLoginDetails, ConnectionType.Order, oMnm) == false)
                        return;

                    // Unlike the trade-copier flag, this is an exact, case-sensitive match with
                    // "enabled". The flag is only ever set here, never cleared.
                    if (oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_read_only_user_key) > 0 &&
                        oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_read_only_user_key, 0) == "enabled")
                    {
                        AppMain.PUB_oLoginDetails.bReadOnlyUser = true;
                    }

                    if(oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_max_ops_user_key) > 0)//limit for throttling
                    {
                        try
                        {

                            // Int32.TryParse writes 0 to iPulseOrderLimit when the text does not
                            // parse, so a malformed value replaces any earlier limit with 0.
                            Int32.TryParse(oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_max_ops_user_key, 0), out AppMain.PUB_oLoginDetails.iPulseOrderLimit);
                        }
                        catch { }
                    }
                }
                else //price info
                {
                    if (UpdateData(AppMain.PUB_oLoginDetails.MKT, ConnectionType.Price, oMnm) == false)
                        return;
                }

                // Example: with a separate market user, iRqCount is 2. The first reply brings
                // iCameCount to 1, which does not match, so the method returns. The second reply
                // brings it to 2 and subscribes. With one user, the first reply is enough.
                if (iRqCount != iCameCount)
                    return;

                SubscribeAfterLogin();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        
        /// <summary>
        /// Registers every post-login subscription, then queues CompleteUserInfo on the main frame.
        /// It must run after UpdateData, because the subscription values come from sUser, sFCMID,
        /// sIBID and sUserType on PUB_oLoginDetails.
        /// </summary>
        private static void SubscribeAfterLogin()
        {
            try
            {
                SubscribeForUserId();

                SubscribeForEvt();

                SubscribeForLogout();

                SubscribeForPNLThresholds();

                SubscribeForSaveSettings();

                SubscribeForRestriction();

                SubscribeForSMACProducts();

                SubscribeForNoTradeSymbols();

                SubscribeForLanguage();

                // The order user's modification and session subscriptions go over INT. The market
                // user's are added below only when the two users differ.
                SubscribeForUserMod(AppMain.PUB_oLoginDetails.sUser, ConnectionType.Order);

                SubscribeForUserSession(AppMain.PUB_oLoginDetails.sUser, ConnectionType.Order);

                if (AppMain.PUB_oOmneConn.IsDifferentUser())
                {
                    SubscribeForUserMod(AppMain.PUB_oLoginDetails.MKT.sUser, ConnectionType.Price);

                    SubscribeForUserSession(AppMain.PUB_oLoginDetails.MKT.sUser, ConnectionType.Price);
                }

                // Queued with BeginInvoke, so CompleteUserInfo runs on the main frame's thread
                // after all the subscribe calls above have returned.
                AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteUserInfo));
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Registers four BRD subscriptions for the given product id, each paired with a different
        /// tick-table field, and delivers them all to the tick-table watcher.
        /// </summary>
        public static void SubscribeForTickTable(string sTickType)
        {
            try 
            {
                WatchInfo oWatchInfo;
                // The mnemonic and value arrays are paired by position: index 0 carries sTickType
                // for the product id key, and index 1 carries null for the tick field. The same
                // pairing applies to every subscription in this class.
                int[] iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_product_id_brd, Mnemonics.TickTableMnemonics.MNM_tick_level };
                string[] sValues = new string[2] { sTickType, null };

                AppMain.PUB_oOmneConn.SubscribeToBrdU(iMnemonics, sValues, AppMain.PUB_oTickTableWatcher,null,out oWatchInfo);

                iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_product_id_brd, Mnemonics.TickTableMnemonics.MNM_tick_increment_key };

                AppMain.PUB_oOmneConn.SubscribeToBrdU(iMnemonics, sValues, AppMain.PUB_oTickTableWatcher, null, out oWatchInfo);

                iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_product_id_brd, Mnemonics.TickTableMnemonics.MNM_tick_per_increment };

                AppMain.PUB_oOmneConn.SubscribeToBrdU(iMnemonics, sValues, AppMain.PUB_oTickTableWatcher, null, out oWatchInfo);


                iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_product_id_brd, Mnemonics.TickTableMnemonics.MNM_tick_price };
                sValues = new string[2] { sTickType, null };

                AppMain.PUB_oOmneConn.SubscribeToBrdU(iMnemonics, sValues, AppMain.PUB_oTickTableWatcher, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes on INT to the user id field, keyed by the order user name. Updates go to the
        /// INT routine handler with no context.
        /// </summary>
        private static void SubscribeForUserId()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.UserMnemonics.MNM_user_user_id };
                string[] sValues = new string[2] { AppMain.PUB_oLoginDetails.sUser, null };

                AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes to user-modification updates for sUser over INT for the order connection, or
        /// over BRD for the price connection. The connection type is passed as the context so that
        /// the shared user watcher can tell the two apart.
        /// </summary>
        private static void SubscribeForUserMod(string sUser, ConnectionType oType)
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.UserMnemonics.MNM_trading_politics };
                // The second value filters the trading-politics field with the modify-user request
                // name, while the first value selects the user.
                string[] sValues = new string[2] { sUser, ClientRequests.MAITRE_MOD_USER };

                if (oType == ConnectionType.Order)
                {
                    AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oUserWatcher, oType, out oWatchInfo);
                }
                else
                {
                    AppMain.PUB_oOmneConn.SubscribeToBrd(iMnemonics, sValues, AppMain.PUB_oUserWatcher, oType, out oWatchInfo, false);
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Sets up two subscriptions on the chosen connection for the same user: one to the _mkt
        /// current-sessions field and one to the plain current-sessions field. Both reach the user
        /// watcher with the connection type as context.
        /// </summary>
        private static void SubscribeForUserSession(string sUser, ConnectionType oType)
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.UserMnemonics.MNM_user_sessions_current_mkt };
                string[] sValues = new string[2] { sUser, null };

                if (oType == ConnectionType.Order)
                {
                    AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oUserWatcher, ConnectionType.Order, out oWatchInfo);
                    // Only the mnemonic array is replaced for the second subscription. sValues is
                    // reused, so both subscriptions filter on the same user.
                    iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.UserMnemonics.MNM_user_sessions_current };

                    AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oUserWatcher, ConnectionType.Order, out oWatchInfo);
                }
                else
                {
                    AppMain.PUB_oOmneConn.SubscribeToBrd(iMnemonics, sValues, AppMain.PUB_oUserWatcher,ConnectionType.Price, out oWatchInfo, false);
                    iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.UserMnemonics.MNM_user_sessions_current };
                    AppMain.PUB_oOmneConn.SubscribeToBrd(iMnemonics, sValues, AppMain.PUB_oUserWatcher, ConnectionType.Price, out oWatchInfo, false);

                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes to connectivity messages, message severity and event errors in a single EVT
        /// subscription, with no filter value for any of the three keys.
        /// </summary>
        private static void SubscribeForEvt( )
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[3] { Mnemonics.LoginMnemonics.MNM_login_connectivity_message, Mnemonics.MessageMnemonics.MNM_message_severity, Mnemonics.InitialRoutineMnemonics.PLD_EVT_ERROR };
                string[] sSubScribeValues = new string[]{null, null, null};

                AppMain.PUB_oOmneConn.SubscribeToEvt(iMnemonics, sSubScribeValues, AppMain.PUB_oEVTElseRoutineHandler, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes to logout notices on INT for the order user, then on BRD and HIS for the
        /// market user. When MKT is null, the order user is used for all three subscriptions.
        /// </summary>
        private static void SubscribeForLogout()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[2] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.LoginMnemonics.MNM_login_logout };
                string[] sValues = new string[2] { AppMain.PUB_oLoginDetails.sUser, null };

                AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);

                // The shared sValues array is changed after the INT call, so the BRD and HIS
                // subscriptions carry the market user name.
                if (AppMain.PUB_oLoginDetails.MKT != null)
                    sValues[0] = AppMain.PUB_oLoginDetails.MKT.sUser;

                AppMain.PUB_oOmneConn.SubscribeToBrd(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo, false);

                AppMain.PUB_oOmneConn.SubscribeToHis(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes on RMS to the account field with a null value and routes updates to the RMS
        /// routine handler.
        /// </summary>
        private static void SubscribeForPNLThresholds()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[1] { Mnemonics.RmsAccountMnemonics.MNM_rms_account };
                string[] sValues = new string[1] { null };

                AppMain.PUB_oOmneConn.SubscribeToRMS(iMnemonics, sValues, AppMain.PUB_oRMSElseRoutineHandler, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        public static void SubscribeForRestriction()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[2] { Mnemonics.RestrictionsMnemonics.MNM_restriction_keys, Mnemonics.RestrictionsMnemonics.MNM_restriction_value };
                // A new string array has both elements null, so neither the restriction key nor
                // the restriction value is given a filter value.
                string[] sValues = new string[2];

                AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes to product trading rights scoped by the user's company. An FCM demo account
        /// is keyed by its FCM id only, while trader and safe users are keyed by both FCM and IB
        /// ids. Any other user type, including no data, gets no subscription.
        /// </summary>
        public static void SubscribeForSMACProducts()
        {
            try
            {
                WatchInfo oWatchInfo;

                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case LoginDetails.USER_COMP_FCM_DEMO_ACCOUNT:
                        {
                            int[] iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_product_trading_rights_on_user_key };
                            string[] sValues = new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null };

                            AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
                        }
                        break;
                    case LoginDetails.USER_COMP_TRADER:
                    case LoginDetails.USER_COMP_SAFE:
                        {
                            int[] iMnemonics = new int[3] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_product_trading_rights_on_user_key };
                            string[] sValues = new string[3] { AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, null };

                            AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Follows the same user-type branching as SubscribeForSMACProducts, but for the
        /// no-trade-symbol control field. It relies on sFCMID and sIBID having been filled by
        /// UpdateUserType.
        /// </summary>
        public static void SubscribeForNoTradeSymbols()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics;
                string[] sValues;

                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case LoginDetails.USER_COMP_FCM_DEMO_ACCOUNT:
                        {
                            iMnemonics = new int[2] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.UserMnemonics.MNM_no_trade_symbol_control };
                            sValues = new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null };
                            AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
                        }
                        break;
                    case LoginDetails.USER_COMP_TRADER:
                    case LoginDetails.USER_COMP_SAFE:
                        {
                            iMnemonics = new int[3] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key, Mnemonics.UserMnemonics.MNM_no_trade_symbol_control };
                            sValues = new string[3] { AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, null };
                            AppMain.PUB_oOmneConn.SubscribeToInt(iMnemonics, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes on REP to the user-settable and on/off language settings for a fixed site
        /// identifier. Updates are delivered to the callback held by Localized rather than to an
        /// AppMain handler.
        /// </summary>
        public static void SubscribeForLanguage()
        {
            try
            {
                WatchInfo oWatchInfo;
                int[] iMnemonics = new int[3] { Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier, Mnemonics.SsoMnemonics.MNM_mtrdr_i18_user_settable_key, Mnemonics.SsoMnemonics.MNM_mtrdr_i18_on_off_key };
                string[] sSubValues = new string[3] { "Welteno Trader Pro", null, null };

                AppMain.PUB_oOmneConn.SubscribeToRep(iMnemonics, sSubValues, Localized.PUB_oRqCB, null, out oWatchInfo);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Sends an "antisubscribe" request on INT with the FCM id, the fixed site identifier and
        /// empty IB, fill-id and ticker-plant values. The reply goes to the SilentRRStub callback
        /// with no context. It is called only for FCM demo accounts.
        /// </summary>
        private static void AntiSubscribeIBSettingsForFCM()
        {
            try
            {
                OmneRequestInfo oRqInf = new OmneRequestInfo();
                oRqInf.PUB_sRequestName = "antisubscribe";

                OmneRequestParams oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key;
                oRqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInf.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key;
                // The IB id is an empty string rather than the stored sIBID, so the request is
                // scoped to the FCM with no IB.
                oRqParams.PUB_sValue = string.Empty;
                oRqInf.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier;
                oRqParams.PUB_sValue = "Welteno Trader Pro";
                oRqInf.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = Mnemonics.SsoMnemonics.MNM_mtrdr_selected_fill_id;
                oRqParams.PUB_sValue = string.Empty; 
                oRqInf.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = Mnemonics.MarketDataMnemonics.MNM_ticker_plant_key;
                oRqParams.PUB_sValue = string.Empty;
                oRqInf.PUB_oRequestParams.Add(oRqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oRqInf, SilentRRStub.PRI_oRqcb, null);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Subscribes to saved settings at each scope the user type has: FCM with IB, FCM only, and
        /// finally the user itself. For FCM demo accounts, the IB-level subscription is replaced by
        /// an antisubscribe request.
        /// </summary>
        private static void SubscribeForSaveSettings()
        {
            try
            {
                WatchInfo oWatchInfo;
                // The delegate passes the captured oWatchInfo as the out argument, so each call
                // overwrites it and only the last call's value remains.
                Action<int[], string[]> SubscribeInt = delegate(int[] iKeys, string[] sValues)
                {
                    AppMain.PUB_oOmneConn.SubscribeToInt(iKeys, sValues, AppMain.PUB_oIntElseRoutineHandler, null, out oWatchInfo);
                };

                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case LoginDetails.USER_COMP_SAFE:
                    case LoginDetails.USER_COMP_TRADER:
                        {     // FCM, FCM/IB
                            // Trader and safe users get two settings subscriptions: the first also
                            // keyed by IB id, the second keyed by FCM id only.
                            SubscribeInt(new int[] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_ib_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier, Mnemonics.SsoMnemonics.MNM_mtrdr_selected_fill_id, Mnemonics.MarketDataMnemonics.MNM_ticker_plant_key},
                                      new string[] { AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, "Welteno Trader Pro", null, null });
                            SubscribeInt(new int[] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier, Mnemonics.SsoMnemonics.MNM_mtrdr_selected_fill_id, Mnemonics.MarketDataMnemonics.MNM_ticker_plant_key },
                                 new string[] { AppMain.PUB_oLoginDetails.sFCMID, "Welteno Trader Pro", null, null });
                        }
                        break;
                    case LoginDetails.USER_COMP_FCM_DEMO_ACCOUNT:
                        {     // FCM	
                            SubscribeInt(new int[] { Mnemonics.SsoMnemonics.MNM_mtrdr_fcm_id_user_key, Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier, Mnemonics.SsoMnemonics.MNM_mtrdr_selected_fill_id, Mnemonics.MarketDataMnemonics.MNM_ticker_plant_key },
                                       new string[] { AppMain.PUB_oLoginDetails.sFCMID, "Welteno Trader Pro", null, null });
                            // This runs after the FCM-level subscription, sending the
                            // antisubscribe request for the IB-level settings.
                            AntiSubscribeIBSettingsForFCM();
                        }
                        break;
                    default:
                        // This returns instead of breaking, so an unrecognised user type also
                        // skips the user-level subscription below.
                        return;
                }
                // This is reached only for the three known user types. It adds the user-level
                // settings subscription, keyed by the order user name.
                SubscribeInt(new int[] { Mnemonics.UserMnemonics.MNM_user_user_int, Mnemonics.SsoMnemonics.MNM_mtrdr_site_identifier, Mnemonics.SsoMnemonics.MNM_mtrdr_selected_fill_id, Mnemonics.MarketDataMnemonics.MNM_ticker_plant_key },
                        new string[] { AppMain.PUB_oLoginDetails.sUser, "Welteno Trader Pro", null, null });
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
    }
}
