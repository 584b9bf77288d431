/*
 * Runs the server-side life of plug-in devices on an Omne connector. elnevo_connector_cb accepts a
 * connection, checks the device and connector, and adds a server whose service, finish-open and
 * close callbacks are named, by string, as the other three classes here. elnevo_finish_open_cb
 * then adds the device to the PluginConn, elnevo_service_cb handles each request (login,
 * subscribe, unsubscribe, or anything else forwarded to the engine), and elnevo_start_close_cb
 * cleans up and removes the device. Each callback casts its oCtx to PluginConn, and the connector
 * callback passes its own context on to OMaddServer.
 */
using System;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.omne.callbacks;


namespace com.prideren.welteno.plugin
{
    /*
    *******************************************************************************
    elnevo_connector_cb:
        - Open Callback -

    Called within the Omne Verse openConnector() function and used to finalize
    the opening of the connector.

    Server name = device name.
    *******************************************************************************
    */
    public class elnevo_connector_cb : OMStdCnnctrCB
    {
        public elnevo_connector_cb()
            : base()
        {
        } //ctor


        /// <summary>
        /// Rejects the connection unless the device is both admin-enabled and running; a disabled
        /// connector also rejects it, but only after a one-second pause.
        /// </summary>
        public override void OMcall(string sDv,
                                    OMServerStream oServer,
                                    Object oCtx)
        {

            PluginConn  oConn = (PluginConn)oCtx;
            string sSvr = oServer.OMgetName();

            int enState = (int)AdminState.ADMIN_ENABLED;
            int rqState = (int)RqState.RQCTL_RUNNING;
            if (base.PRO_oVerse.OMgetDeviceInState(sDv, enState, rqState, false) == null)
            {
                throw OMErrors.OMcreate((int) OMErrorId.CB_CALL_FAILED_G, this,"OMcall");
            }
            if (oConn._bEnabled == false)
            {
                OMMisc.OMpause(1000);
                throw OMErrors.OMcreate((int) OMErrorId.CB_CALL_FAILED_G_PLUS,
                             this,"OMcall (service disabled)");
            }

            // add the server to this gateway device.
            base.PRO_oVerse.OMaddServer(sSvr, sDv, PRO_sStreamEnc,
                                    "callbacks_encyclopaedia",
                                    "elnevo_service_cb",
                                    "elnevo_finish_open_cb",
                                    null,
                                    "elnevo_start_close_cb",
                                    oCtx,
                                    OMTags.ADMIN_PRIORITY);

            // Opens the server just added on the incoming stream, then turns on its output before
            // its input.
            base.PRO_oVerse.OMopenServer(sSvr, oServer);
            // output first: the plug-in's first request (its login) is answered as soon as it is read
            base.PRO_oVerse.OMenableOutput(sSvr);
            base.PRO_oVerse.OMenableInput(sSvr);

        }//OMcall

    }//elnevo_connector_cb
    //--------------------------------- EOF -----------------------------


    /*
    *******************************************************************************
    elnevo_finish_open_cb:
        - Open Callback -

    Called from the device manager once the device has been opened.

    Inform the connector that the device has been opened so that it can add it 
    to its list of PluginDevices. Also validate the connector.

    Server name = device name.
    *******************************************************************************
    */
    public class elnevo_finish_open_cb : OMStdOpenCloseCB
    {
        public elnevo_finish_open_cb()
            : base()
        {
        } //ctor


        /// <summary>
        /// Fails unless the device is admin-opened and ready; a disabled connector fails it after a
        /// one-second pause, so in either case the device is never added.
        /// </summary>
        public override void OMcall(string sDv, Object oCtx)
        {

            PluginConn  oConn = (PluginConn)oCtx;
            PluginDevice oDev = oConn.getDevice(sDv);
            
            int enState = (int)AdminState.ADMIN_OPENED;
            int rqState = (int)RqState.RQCTL_READY;
            if (base.PRO_oVerse.OMgetDeviceInState(sDv, enState, rqState, false) == null)
            {
                throw OMErrors.OMcreate((int) OMErrorId.CB_CALL_FAILED_G, this,"OMcall");
            }
            if (oConn._bEnabled == false)
            {
                OMMisc.OMpause(1000);
                throw OMErrors.OMcreate((int) OMErrorId.CB_CALL_FAILED_G_PLUS,
                             this,"OMcall (connector disabled)");
            }
            // add the device to this connector's collection of devices.
            oConn.addDevice(sDv);

        }//OMcall

    }//elnevo_finish_open_cb
    //--------------------------------- EOF -----------------------------


    /*
    *******************************************************************************
    elnevo_service_cb:
        - Watch message callback -

    Read the request or subscribe/unsubscribe request that was received from the 
    device coming into the plugin.

        * If the device is not permitted, ignore the message.
        
        * If it's a request,
            if the name is "welteno_login", attempt to validate the request
            
            else it is forwarded on to the core

        * If it's a subscribe/unsubscribe,
            derive the qualifying data, then
            add or remove the watch on the core

    Server name = device name.
    *******************************************************************************
    */
    public class elnevo_service_cb : OMStdRqRpCB
    {
        /// <summary>
        /// Scratch arrays filled by setupWatch and read right after it by the subscribe and
        /// unsubscribe branches; being instance state, each call overwrites what the previous
        /// request left.
        /// </summary>
        private OMField[]           _oFldArr;
        private string[]            _asDataArr;
        private int[]               _aiFldArr;
        /// <summary>
        /// Orders _oFldArr at the end of setupWatch.
        /// </summary>
        private FldComparator       _oFldCmp;

        public elnevo_service_cb()
            : base()
        {
            _oFldCmp = new FldComparator();

        } //ctor


        /// <summary>
        /// Dispatches on the request name after returning with only a trace if the context or
        /// device is null. Only the login branch sets _bPermitted; until a login returns 0, every
        /// other request is dropped, and dropped subscribes and forwarded requests are counted as
        /// ignored.
        /// </summary>
        public override void OMhandleRequest(string sDv,
                                             string sRq,
                                             OMNM oReadNm,
                                             Object oCtx)
        {

            PluginConn  oConn    = (PluginConn)oCtx;
            if (oConn == null)
            {
                OMMisc.OMtrace("null connector for rq " + sRq);
                return;
            }
            
            OMNEVerse        oVerse  = oConn._oRoot._oVerse;
            OmneStreamEngine oEngine = oConn._oEngine;
            PluginDevice     oDev    = oConn.getDevice(sDv);
            if (oDev == null)
            {
                OMMisc.OMtrace("null plugin device for rq " + sRq);
                return;
            }

            
            if (sRq.CompareTo("welteno_login") == 0) //****** login ******//
            {
                // The reply is built from the login request and sent whatever the status, so the
                // plug-in gets the result before a refused device is stopped.
                OMRspCtx oRc = new OMRspCtx(oReadNm);
                OMNM     oWriteNm = new OMNM();
                int iStatus;
                // With no login callback set, every login succeeds with status 0.
                if (oConn._oRoot._oLoginCb == null)
                {
                    iStatus = 0;
                }
                else
                {
                    iStatus = oConn._oRoot._oLoginCb.handleLogin(sDv, oReadNm,  oConn._oRoot._oLoginCtx);
                }
                oRc.OMaddRspFlds(oWriteNm);
                oRc.OMfinishRsp(oVerse, oWriteNm, sDv, iStatus);

                oDev._lRqs++;
                oVerse.OMsendMessage(sDv, oWriteNm.OMwriteMsg());
                // Status 0 permits the device's later requests; any other value pauses one second
                // and stops the device, discarding any exception stop throws.
                if (iStatus == 0)
                {
                    oDev._bPermitted = true;
                }
                else
                {
                    OMMisc.OMpause(1000);
                    try { oDev.stop(); }
                    catch (Exception) { }
                }
            }
            else if (sRq.CompareTo("subscribe") == 0) //****** subscribe ******//
            {
                if (oDev._bPermitted == false)
                {
                    oDev._lWatchesIgnored++;
                    return;
                }
                // setupWatch returns false when the message has no watchable field, and then the
                // subscribe is ignored without a reply.
                if (!setupWatch(oReadNm))
                {
                    return;
                }
                // If this device already holds a watch on the same sorted field array, no second
                // engine watch is added, so a repeated subscribe changes nothing.
                PluginWatchCtx oCtx2 = oDev.findWatch(_oFldArr);
                if (oCtx2 == null)
                {
                    // The engine reports matches to the device's PluginWatchCb, with this callback
                    // object passed as context.
                    WatchInfo oWatch = oEngine.addWatch(_aiFldArr,
                                            _asDataArr,
                                            oDev._oWatchCb,
                                            this,
                                            false);
                    oDev.addWatch(new PluginWatchCtx(oWatch, _oFldArr));
                }
                // The scratch arrays are cleared; the field array lives on only in a newly stored
                // PluginWatchCtx.
                _oFldArr = null;
                _aiFldArr = null;
                _asDataArr = null;
            }
            else if (sRq.CompareTo("unsubscribe") == 0) //***** unsubscribe *****//
            {
                if (oDev._bPermitted == false)
                {
                    return;
                }
                if (!setupWatch(oReadNm))
                {
                    return;
                }
                // Unsubscribe matches on the same sorted field array; an unknown field set is
                // ignored, and the engine watch is removed before the device forgets it.
                PluginWatchCtx oCtx2 = oDev.findWatch(_oFldArr);
                if (oCtx2 != null)
                {
                    // remove the watch from the core
                    oEngine.removeWatch(oCtx2._oWatch);
                    oDev.removeWatch(oCtx2);
                }
            }
            else //************ forward to core **************//
            {
                // Counted as a request even when it is then ignored for lack of permission.
                oDev._lRqs++;
                if (oDev._bPermitted == false) //*** if we are not permitted
                {
                    oDev._lRqsIgnored++;
                    return;
                }
                OMRequest oRq = null;
                try
                {
                    // The engine takes the request without storing it; the device keeps it in
                    // _oRqs until PluginRqCb sees it done and removes it.
                    oRq = oEngine.addRqDontStore(oReadNm, oDev._oRqCb, oDev);
                    oDev._oRqs.Add(oRq);
                }
                catch (OMException)
                {
                    // A request the engine rejects with OMException is answered at once with
                    // status 11 instead of being queued.
                    oDev._lBadRqs++;
                    OMRspCtx oRc1 = new OMRspCtx(oReadNm);
                    OMNM oWriteNm = new OMNM();
                    oRc1.OMaddRspFlds(oWriteNm);
                    oRc1.OMfinishRsp(oVerse, oWriteNm, sDv, 11);
                    oVerse.OMsendMessage(sDv, oWriteNm.OMwriteMsg());
                }
           }
        } //OMhandleRequest


        public override void OMhandleResponse(string sDv,
                                              string sRp,
                                              OMNM oReadNm,
                                              Object oCtx)
        {
           // not valid for this service.
        } //OMhandleResponse


        public override void OMhandleElse(string sDv, OMNM oReadNm, Object oCtx)
        {
           // not valid for this service.
        } //OMhandleElse


        //------------------------------------------------------------------
        // Support methods
        //------------------------------------------------------------------

        internal bool setupWatch(OMNM oNm)
        {
            // Builds the watch in two passes over the message: the first counts custom watch
            // fields and non-reserved fields to size the arrays, the second fills them. A custom
            // watch field adds the field id written in its data, with no value; any other
            // non-reserved field adds its own id and, if non-empty, its data. For fields id 0, a
            // custom watch field holding "17", and public fields 250 = "X" and 300 empty (both
            // outside the reserved range), the size is 3, _aiFldArr is [17, 250, 300] and
            // _asDataArr is [null, "X", null].
            OMField oFld;
            int iComCnt = 0, iPublicCnt = 0, iSize;
            int i = 0;

            oFld = oNm.OMgetFirstField();
            while (oFld != null)
            {
                if (oFld.OMgetFieldId() == OMTags.MNM_CUSTOM_WATCH_FIELD_ID)
                    iComCnt++;
                else if(!isReserved(oFld.OMgetFieldId()))
                    iPublicCnt++;
                oFld = oNm.OMgetNextField();
            }
            iSize = iComCnt + iPublicCnt;
            // A message with only reserved fields returns false and allocates nothing.
            if (iSize == 0)
                return (false);

            _oFldArr   = new OMField[iSize];
            _asDataArr = new String[iSize];
            _aiFldArr  = new int[iSize];

            oFld = oNm.OMgetFirstField();
            while (oFld != null)
            {
                if (oFld.OMgetFieldId() == OMTags.MNM_CUSTOM_WATCH_FIELD_ID)
                {
                    // Convert.ToInt32 throws FormatException on data that is not a decimal
                    // integer, and nothing here catches it.
                    iSize = System.Convert.ToInt32(oFld.OMgetDataString());
                    _aiFldArr[i]  = iSize;
                    _asDataArr[i] = null;
                    _oFldArr[i]   = new OMField(_aiFldArr[i]);
                    i++;
                }
                else if (!isReserved(oFld.OMgetFieldId()))
                {
                    _aiFldArr[i] = oFld.OMgetFieldId();
                    if (oFld.OMgetCurLen() > 0)
                    {
                        _asDataArr[i] = oFld.OMgetDataString();
                        _oFldArr[i] = new OMField(_aiFldArr[i], _asDataArr[i]);
                    }
                    else
                    {
                        _asDataArr[i] = null;
                        _oFldArr[i] = new OMField(_aiFldArr[i]);
                    }
                    i++;
                }
                oFld  = oNm.OMgetNextField();
            }
            // Only _oFldArr is sorted, by FldComparator; _aiFldArr and _asDataArr keep message
            // order, so after sorting their indexes need not line up with it.
            Array.Sort(_oFldArr, 0, _oFldArr.Length, _oFldCmp);
            return (true);
        }


        /// <summary>
        /// Field id 0 and every id in the inclusive MNM reserved range are reserved, so such fields
        /// never become part of a watch.
        /// </summary>
        internal bool isReserved(int iFld)
        {
            if ((iFld == 0) || (iFld >= OMFieldIds.MNM_RSVD_MNM_MIN &&
                                iFld <= OMFieldIds.MNM_RSVD_MNM_MAX))
                return (true);
            return (false);
        }
    } //elnevo_service_cb
    //--------------------------------- EOF -----------------------------


    /*
    *******************************************************************************
    elnevo_start_close_cb:
        - Close Callback -

    Inform the connector to remove the device from its list of PluginDevices.

    Server name = device name.
    *******************************************************************************
    */
    public class elnevo_start_close_cb : OMStdOpenCloseCB
    {
        public elnevo_start_close_cb()
            : base()
        {
        } //ctor


        /// <summary>
        /// Requires the device to be admin-closed and ready. It then cleans the PluginDevice,
        /// removes it from the connector, and only after that calls the disconnect callback, if one
        /// is set, ignoring its return value.
        /// </summary>
        public override void OMcall(string sDv, Object oCtx)
        {

            PluginConn     oConn = (PluginConn)oCtx;
            PluginDevice oDev = oConn.getDevice(sDv);

            int enState = (int)AdminState.ADMIN_CLOSED;
            int rqState = (int)RqState.RQCTL_READY;
            if (base.PRO_oVerse.OMgetDeviceInState(sDv, enState, rqState, false) == null)
            {
                throw OMErrors.OMcreate((int) OMErrorId.CB_CALL_FAILED_G, this,"OMcall");
            }

            oDev.clean();
            oConn.removeDevice(sDv);
            if (oConn._oRoot._oDscnnctCb != null)
            {
                oConn._oRoot._oDscnnctCb.handleDisconnect(sDv, 
                                         oConn._oRoot._oDscnnctCtx);
            }
        }//OMcall

    }//elnevo_start_close_cb
    //--------------------------------- EOF -----------------------------
}
