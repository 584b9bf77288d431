using System;
using System.Collections;
using System.Text;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.prideren.welteno.plugin
{
    ////////////////////////////////////////////////////
    //
    // class ElneVo
    //

    //   MNM session object.
    //
    public class ElneVo : OMPrimal
    {
        //////////////////////////////////////////////////
        //
        // constants
        //
        public const String DEFAULT_KEY = "rpi";
        public const String ELNEVO_VERSION = "1.7.0.0";

        // member variable
        internal OMNEVerse _oVerse;
        /// <summary>
        /// Used by stop and waitForStop so a waiting thread can block until shutdown is signalled.
        /// </summary>
        internal OMRendezvous _oRndv;
        /// <summary>
        /// Holds PluginConn entries. It only grows, and lookups by session name take the first
        /// match, so a duplicate name is never reached.
        /// </summary>
        internal IList _oConns;
        internal PluginLoginCb _oLoginCb;
        internal PluginDisconnectCb _oDscnnctCb;
        internal Object _oLoginCtx;
        internal Object _oDscnnctCtx;

        ////////////////////////////////////////////////////
        //
        // Constructor. Uses a "rpi" for the key.
        //
        // @exception OMException
        //
        public ElneVo(OMNEVerse oVerse) : this(oVerse, DEFAULT_KEY)
        {
        }

        ////////////////////////////////////////////////////
        //
        // Constructor
        //
        // @param key the key
        //
        // @exception OMException
        //
        public ElneVo(OMNEVerse oVerse, String sKey)
        {
            _oVerse = oVerse;
            _oConns = new ArrayList();

            // Both encyclopaedias are named by fixed strings that startEngine passes again to
            // OMaddConnector; the names must stay the same in both places.
            OMEnc oCbEnc = _oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");
            OMEnc oPageEnc = _oVerse.OMgetPageEnc("pages_encyclopaedia");

            _oRndv = new OMRendezvous();

            try
            {
                // Error 8 is treated as already present, so a second ElneVo in the same verse
                // does not fail here.
                oCbEnc.OMaddPackage("com.prideren.welteno.plugin");
            }
            catch (OMException oExp1)
            {
                if (oExp1.OMgetLastError() != 8)
                    throw oExp1;
            }

            // These callback refs are added without the error-8 guard, so adding them twice throws
            // unless the encyclopaedia ignores duplicates. The addIfAbsent calls below repeat them
            // under the guard.
            oCbEnc.OMaddPageRef("elnevo_connector_cb");
            oCbEnc.OMaddPageRef("elnevo_service_cb");
            oCbEnc.OMaddPageRef("elnevo_finish_open_cb");
            oCbEnc.OMaddPageRef("elnevo_start_close_cb");

            addIfAbsent(oCbEnc, "elnevo_connector_cb");
            addIfAbsent(oCbEnc, "elnevo_service_cb");
            addIfAbsent(oCbEnc, "elnevo_finish_open_cb");
            addIfAbsent(oCbEnc, "elnevo_start_close_cb");

            try
            {
                oPageEnc.OMaddPackage("com.prideren.welteno.plugin");
            }
            catch (OMException oExp2)
            {
                if (oExp2.OMgetLastError() != 8)
                    throw oExp2;
            }

            // Add the pages here, and if already present then don't worry.
            addIfAbsent(oPageEnc, "display_elnevo_info");
            addIfAbsent(oPageEnc, "display_elnevo_device");
            addIfAbsent(oPageEnc, "stop_elnevo");
            addIfAbsent(oPageEnc, "drop_elnevo_device");
            addIfAbsent(oPageEnc, "start_elnevo_connector");
            addIfAbsent(oPageEnc, "stop_elnevo_connector");
            addIfAbsent(oPageEnc, "disable_elnevo_connector");
            addIfAbsent(oPageEnc, "enable_elnevo_connector");

            // The pages find this object through the key, so it must be stored before any page can
            // run against it.
            oVerse.OMstoreObject(sKey, this);

            OMMisc.OMappendVersion("ElneVo", ELNEVO_VERSION);
        }

        ////////////////////////////////////////////////////
        //
        // addIfAbsent - Add lexicon page to encylopaedia if
        //               it is absent.
        //
        // @param oEnc - the enc
        // @param sLexref - the lexicon page
        //
        // @exception OMException
        //
        protected internal void addIfAbsent(OMEnc oEnc, String sLexRef)
        {
            try
            {
                oEnc.OMaddPageRef(sLexRef);
            }
            catch (OMException oExp)
            {
                if (oExp.OMgetLastError() != 8)
                    throw oExp;
            }
        }

        ////////////////////////////////////////////////////
        //
        // setLoginHandler - Defines a callback that will be driven
        //                   when a login is accepted or rejected.
        //
        // @param oLoginCb - the callback
        // @param oLoginCtx - the callback context
        //
        public void setLoginHandler(PluginLoginCb oCb, Object oCtx)
        {
            _oLoginCb = oCb;
            _oLoginCtx = oCtx;
        }

        ////////////////////////////////////////////////////
        //
        // setDisconnectHandler - Defines a callback that will be driven
        //                        when a plugin device is disconnected/removed.
        //
        // @param oDscnnctCb - the callback
        // @param oDscnnctCtx - the callback context
        //
        public void setDisconnectHandler(PluginDisconnectCb oCb, Object oCtx)
        {
            _oDscnnctCb = oCb;
            _oDscnnctCtx = oCtx;
        }

        /* ----------------------------------------------------------------
         * The following routines will manage the OmneStreamEngine
         * objects that are used to accept streaming connections and spawn
         * MNM sessions from the connection.
         *
         */

        ////////////////////////////////////////////////////
        //
        // setEngine - define an engine
        //
        // @param oEngine - the engine
        // @param sName - the session name
        // @param sCnnctr - the connector name used for the session
        // @param sCertFile - the file that contains the certificate
        //                    (NULL if the connector is not secured with SSL)
        // @param iEncoding - the encoding to use for messages on this connector
        //                    (ONM_MSG_DEFAULT_TRANSPORT, ONM_MSG_TRANSPORT_BER,
        //                     ONM_MSG_TRANSPORT_PERL,  etc...)
        //
        // @exception OMException
        //
        public void setEngine(OmneStreamEngine oEngine, String sName, String sCnnctr, String sCertFile, int iEncoding)
        {
            lock (this)
            {
                // The connector is only recorded; it is not opened until startEngine is called
                // with the session name.
                _oConns.Add(new PluginConn(this, oEngine, sCnnctr, sName, sCnnctr, sCertFile, iEncoding));
            }
        }

        ////////////////////////////////////////////////////
        //
        // setEngine - Configures an engine to be started.
        //             This will define a new connector.
        //
        // @param oEngine - the engine
        // @param sName - the session name that will be associated with
        //                this engine. The name will be used for the
        //                connector name.
        // @param sCnnctr - a logical name for the connector. This would provide
        //                  a logical indication of the connector and can
        //                  be made identical to the session name.
        // @param sCnnctrAddr - the connector address (such as localhost:8883)
        // @param sCertFile - the file that contains the certificate
        //                    (NULL if the connector is not secured with SSL)
        // @param iEncoding - the encoding to use for messages on this connector
        //                    (ONM_MSG_DEFAULT_TRANSPORT, ONM_MSG_TRANSPORT_BER,
        //                     ONM_MSG_TRANSPORT_PERL,  etc...)
        //
        // @exception OMException
        //
        public void setEngine(OmneStreamEngine oEngine, String sName,
                              String sCnnctr, String sCnnctrAddr, String sCertFile,
                              int iEncoding)
        {
            lock (this)
            {
                _oConns.Add(new PluginConn(this, oEngine, sCnnctr, sName, sCnnctrAddr, sCertFile, iEncoding));
            }
        }

        ////////////////////////////////////////////////////
        //
        // startEngine - Starts the connector associated with the  engine.
        //
        // @param sName - the session name that will be associated with
        //                this engine.
        //
        // @exception OMException
        //
        public void startEngine(String sName)
        {
            lock (this)
            {
                // findConn returns null for an unknown name, so an unknown name raises a
                // NullReferenceException here.
                PluginConn oConn = findConn(sName);
                if (oConn._bUp)
                    return;

                // Conn params
                OmneStreamEngine oEngine = oConn._oEngine;
                String sCnnctr = oConn._sCnnctr;
                String sCnnctrAddr = oConn._sCnnctrAddr;

                // A null certificate file selects a plain connector; any other value selects SSL.
                if (oConn._sCertFile == null)
                    _oVerse.OMaddConnector(sCnnctr, sCnnctrAddr, null,
                                           "callbacks_encyclopaedia", "pages_encyclopaedia",
                                           "elnevo_connector_cb", "elnevo_service_cb",
                                           null, null, oConn._iEncoding, oConn);
                else
                    _oVerse.OMaddSslConnector(sCnnctr, sCnnctrAddr, null,
                                              "callbacks_encyclopaedia", "pages_encyclopaedia",
                                              "elnevo_connector_cb", "elnevo_service_cb",
                                              null, null, oConn._sCertFile, oConn._iEncoding, oConn);

                // Always open and enable.
                _oVerse.OMopenConnector(sCnnctr);
                // Open comes before enable, so the connector exists before it accepts sessions.
                _oVerse.OMenableConnector(sCnnctr);

                // Both flags are set only after the server calls succeed, so a failure leaves the
                // connection marked down.
                oConn._bUp = true;
                oConn._bEnabled = true;
            }
        }

        ////////////////////////////////////////////////////
        //
        // disableEngine - Leaves the engine open, but stops
        //                 new sessions from entering. Used
        //                 when the engine is temporarily
        //                 disabled.
        //
        // @param sName - the session name that will be associated with
        //                this engine.
        //
        // @exception OMException
        //
        public void disableEngine(String sName)
        {
            lock (this)
            {
                PluginConn oConn = findConn(sName);
                // Disabling twice is harmless because this check returns early; the flag alone
                // decides.
                if (!oConn._bEnabled)
                    return;

                OmneStreamEngine oEngine = oConn._oEngine;
                String sCnnctr = oConn._sCnnctr;

                _oVerse.OMdisableConnector(sCnnctr);

                oConn._bEnabled = false;
            }
        }

        ////////////////////////////////////////////////////
        //
        // enableEngine - To be used after disableEngine to
        //                reenable the engine and allow new
        //                sessions to be connected.
        //
        // @param sName - the session name that will be associated with
        //                this engine.
        //
        // @exception OMException
        //
        public void enableEngine(String sName)
        {
            lock (this)
            {
                PluginConn oConn = findConn(sName);
                if (oConn._bEnabled)
                    return;

                OmneStreamEngine oEngine = oConn._oEngine;
                String sCnnctr = oConn._sCnnctr;

                _oVerse.OMenableConnector(sCnnctr);

                oConn._bEnabled = true;
            }
        }

        ////////////////////////////////////////////////////
        //
        // stopEngine - Shuts down the connector and its connections.
        //
        // @param sName - the session name that will be associated with
        //                this engine.
        //
        // @exception OMException
        //
        public void stopEngine(String sName)
        {
            lock (this)
            {
                PluginConn oConn = findConn(sName);
                // A connector that is not up is skipped, so stop can walk every connection without
                // errors.
                if (!oConn._bUp)
                    return;

                OMMisc.OMtrace("stopping connector " + sName);

                // Each teardown step is tried separately and only traced on failure, so a failing
                // step does not block the rest.
                try
                {
                    _oVerse.OMdisableConnector(oConn._sCnnctr);
                }
                catch (OMException oExp1)
                {
                    OMMisc.OMtrace("OMdisableConnector error " + oExp1);
                    OMMisc.OMtrace(Environment.StackTrace);
                }

                try
                {
                    _oVerse.OMcloseConnector(oConn._sCnnctr);
                }
                catch (OMException oExp2)
                {
                    OMMisc.OMtrace("OMcloseConnector error " + oExp2);
                    OMMisc.OMtrace(Environment.StackTrace);
                }

                try
                {
                    _oVerse.OMremoveConnector(oConn._sCnnctr);
                }
                catch (OMException oExp3)
                {
                    OMMisc.OMtrace("OMremoveConnector error " + oExp3);
                    OMMisc.OMtrace(Environment.StackTrace);
                }
                
                // Stopping the PluginConn closes every device it holds, which drives the
                // disconnect callback for each one.
                if (oConn._bUp)
                    oConn.stop();

                oConn._bUp = false;
                oConn._bEnabled = false;

                OMMisc.OMtrace("stopped connector " + sName);
            }
        }

        /// <summary>
        /// Like stopEngine but leaves the connector registered, so openAndEnableEngine can reopen
        /// it without adding it again.
        /// </summary>
        public void closeAndDisableEngine(String sName)
        {
            lock (this)
            {
                PluginConn oConn = findConn(sName);
                if (!oConn._bUp)
                    return;

                OMMisc.OMtrace("stopping connector " + sName);

                try
                {
                    _oVerse.OMdisableConnector(oConn._sCnnctr);
                }
                catch (OMException oExp1)
                {
                    OMMisc.OMtrace("OMdisableConnector error " + oExp1);
                    OMMisc.OMtrace(Environment.StackTrace);
                }

                try
                {
                    _oVerse.OMcloseConnector(oConn._sCnnctr);
                }
                catch (OMException oExp2)
                {
                    OMMisc.OMtrace("OMcloseConnector error " + oExp2);
                    OMMisc.OMtrace(Environment.StackTrace);
                }

                if (oConn._bUp)
                    oConn.stop();

                oConn._bUp = false;
                oConn._bEnabled = false;

                OMMisc.OMtrace("stopped connector " + sName);
            }
        }

        /// <summary>
        /// Reopens a connector closed by closeAndDisableEngine. A connector never added through
        /// startEngine has nothing to open.
        /// </summary>
        public void openAndEnableEngine(String sName)
        {
            lock (this)
            {
                PluginConn oConn = findConn(sName);
                if (oConn._bUp)
                    return;

                // Conn params
                OmneStreamEngine oEngine = oConn._oEngine;
                String sCnnctr = oConn._sCnnctr;
                String sCnnctrAddr = oConn._sCnnctrAddr;

                // Always open and enable.
                _oVerse.OMopenConnector(sCnnctr);
                _oVerse.OMenableConnector(sCnnctr);

                oConn._bUp = true;
                oConn._bEnabled = true;
            }
        }

        ////////////////////////////////////////////////////
        //
        // stop - Stops the entire aggregation of engines and connectors.
        //        This can be queried using waitForStop.
        //
        // @exception OMException
        //
        public void stop()
        {
            lock (this)
            {
                // stopEngine re-enters the lock on this, which is allowed because C# monitors are
                // reentrant.
                foreach (PluginConn oConn in _oConns)
                    stopEngine(oConn._sName);

                // Releases a thread blocked in waitForStop; the exact meaning of the OMsignal
                // arguments belongs to OMRendezvous.
                if (_oRndv != null)
                    _oRndv.OMsignal(0, 1, true);
            }
        }

        ////////////////////////////////////////////////////
        //
        // waitForStop - Waits for the stop to be completed
        //
        // @exception OMException
        //
        public void waitForStop()
        {
            // This call blocks until stop signals, so it must not be called while holding the lock
            // on this.
            _oRndv.OMsignal(1, 0, false);
        }

        /**
         * Device routines
         */
        internal PluginDevice findDevice(String sDv)
        {
            // The ElneVo lock is taken before the connection lock; other code that takes both
            // locks must use the same order to avoid deadlock.
            lock (this)
            {
                foreach (PluginConn oConn in _oConns)
                {
                    if (oConn._bUp)
                    {
                        lock (oConn)
                        {
                            if (oConn._oDevices.Contains(sDv))
                                return (PluginDevice)oConn._oDevices[sDv];
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// An unknown device is ignored silently, unlike PluginConn.stopDevice, which throws.
        /// </summary>
        public void stopDevice(String sDv)
        {
            lock (this)
            {
                PluginDevice oDv = findDevice(sDv);
                if (oDv != null)
                    oDv.stop();
            }
        }

        /**
         * Information
         */
        public override String ToString()
        {
            return desc("line");
        }

        /// <summary>
        /// Pass "line", "detail" or "inline"; any other value falls back to the wider detail column
        /// layout.
        /// </summary>
        public String desc(String sDesc)
        {
            StringBuilder oBuf = new StringBuilder();

            oBuf.Append("\n" +
                                   "                  <ElneVo>\n\n");
            foreach (PluginConn oConn in _oConns)
            {
                oBuf.Append(oConn.desc(sDesc) + "\n");
                if (sDesc.CompareTo("detail") == 0)
                    oBuf.Append("\n");
            }

            return oBuf.ToString();
        }


        /// <summary>
        /// Uses an ordinal-style CompareTo; a null name throws, and no match returns null.
        /// </summary>
        private PluginConn findConn(String sName)
        {
            foreach (PluginConn oConn in _oConns)
            {
                if (oConn._sName.CompareTo(sName) == 0)
                    return oConn;
            }

            return null;
        }

        protected virtual void Finalizer()
        {
            _oVerse.OMremoveObject(this);
        }
    }





    /// <summary>
    /// One configured connector: its engine, address, certificate and the devices currently
    /// connected through it.
    /// </summary>
    internal class PluginConn
    {
        internal ElneVo _oRoot;

        internal OmneStreamEngine _oEngine;
        internal IDictionary _oDevices;

        internal String _sName;
        internal String _sCnnctr;
        internal String _sCnnctrAddr;
        internal String _sCertFile;
        internal int _iEncoding;
        /// <summary>
        /// _bUp means added and open; _bEnabled means new sessions are accepted. Enabled without up
        /// never occurs.
        /// </summary>
        internal bool _bUp;
        internal bool _bEnabled;

        /// <summary>
        /// These counters only ever increase; added minus removed should equal the current device
        /// count.
        /// </summary>
        internal long _lDvsAdded;
        internal long _lDvsRemoved;

        internal PluginConn(ElneVo oRoot)
        {
            _oRoot = oRoot;
        }

        internal PluginConn(ElneVo oRoot, OmneStreamEngine oEngine,
				    String sCnnctr,
                  String sName, String sCnnctrAddr, 
                  String sCertFile, int iEncoding)
        {
            _oRoot = oRoot;
            _oEngine = oEngine;
            _sCnnctr = sCnnctr;
            _sCnnctrAddr = sCnnctrAddr;
            _sCertFile = sCertFile;
            _iEncoding = iEncoding;

            _sName = sName;

            // The table is synchronized, but iterating it is not, so iteration must hold the lock
            // on this connection.
            _oDevices = Hashtable.Synchronized(new Hashtable());
        }


        //////////////////////////////////////////////////
        //
        // stop
        //
        public void stop()
        {
            lock (this)
            {
                closeDvs();
            }
        }

        public void stopDevice(String sDv)
        {
            lock (this)
            {
                PluginDevice oDv = getDevice(sDv);
                if (oDv == null)
                    throw OMErrors.OMcreate(7, this, "stopDevice");
                oDv.stop();
            }
        }

        /// <summary>
        /// Reusing a name replaces the old device without stopping it, yet the added counter still
        /// increases.
        /// </summary>
        public void addDevice(String sDv)
        {
            lock (this)
            {
                _oDevices[sDv] = new PluginDevice(sDv, this);
                _lDvsAdded++;
            }
        }

        internal PluginDevice getDevice(String sDv)
        {
            lock (this)
                return (PluginDevice)_oDevices[sDv];
        }

        public void removeDevice(String sDv)
        {
            lock (this)
            {
                _oDevices.Remove(sDv);
                _lDvsRemoved++;
            }
        }

        internal void closeDvs()
        {
            // Devices are copied to a list first because PluginDevice.stop removes itself from
            // _oDevices, which would break a live enumerator.
            IEnumerator oEnum = _oDevices.Keys.GetEnumerator();
            IList oList = new ArrayList();

            // Go through and shut all of the devices down.
            while (oEnum.MoveNext())
            {
                String sDv = (String)oEnum.Current;
                PluginDevice oDv = (PluginDevice)_oDevices[sDv];
                oList.Add(oDv);
            }

            foreach (Object o in oList)
                ((PluginDevice)o).stop();

            // Each stop has already removed its own device; this Clear only removes entries whose
            // stop threw part way.
            _oDevices.Clear();
        }

        /**
         * Information
         */
        public override String ToString()
        {
            return desc("line");
        }

        public String desc(String sDesc)
        {
            IEnumerator oEnum;
            PluginDevice oDv;
            StringBuilder oBuf = new StringBuilder();
            String sFmt;
            String sDv;

            long lRqs = 0;
            long lRps = 0;
            long lRpMsgs = 0;
            long lElseMsgs = 0;

            // A connection without an engine prints "n/a", so desc never dereferences a null
            // engine.
            if (_oEngine == null)
                return "n/a";

            if (sDesc.CompareTo("line") == 0)
                sFmt = "{0,21} {1} : {2} {3} ({4} {5}) -> {6}";
            else if (sDesc.CompareTo("inline") == 0)
                sFmt = "{0} {1} : {2} {3} ({4} {5}) -> {6}";
            else
                sFmt = "{0,17} {1} : {2} {3} ({4} {5}) -> {6}";

            // Status shows [U] for up and enabled, [-] for up and disabled, [D] for down. For
            // example, 1 device prints "1 device".
            oBuf.Append(String.Format(sFmt, _sName, (_bUp) ? ((_bEnabled) ? "[U]" : "[-]") : "[D]", _oEngine.ToString(), (_sCnnctr == null) ? "" : ": " + _sCnnctr, _oDevices.Count, (_oDevices.Count == 1) ? "device" : "devices", (_oEngine.getCurTransport() == null) ? "<disconnected>" : _oEngine.getCurTransport()));

            // Only "detail" sums per-device counters. These sums cover current devices only, so
            // counts from removed devices are lost.
            if (sDesc.CompareTo("detail") == 0)
            {
                oEnum = _oDevices.Keys.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    sDv = (String)oEnum.Current;
                  oDv = (PluginDevice)_oDevices[sDv];

                  lRqs += oDv._lRqs;
                  lRps += oDv._lRps;
                  lRpMsgs += oDv._lRpMsgs;
                  lElseMsgs += oDv._lElseMsgs;
                }

                oBuf.Append(String.Format("\n" + "        Devices added : {0,12}\n" + "      Devices removed : {1,12}\n" + "\n" + "             Requests : {2,12}\n" + "            Responses : {3,12}\n" + "         Rsp messages : {4,12}\n" + "        Else messages : {5,12}", _lDvsAdded, _lDvsRemoved, lRqs, lRps, lRpMsgs, lElseMsgs));

                oEnum = _oDevices.Keys.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    oBuf.Append("\n" + ((PluginDevice)_oDevices[(String)oEnum.Current]).desc(sDesc));
                }
            }

            return oBuf.ToString();
        }
    }


    /// <summary>
    /// One connected client device: its pending requests, active watches and traffic counters.
    /// </summary>
    internal class PluginDevice
    {
        internal PluginConn _oConn;

        internal PluginRqCb _oRqCb;
        internal PluginWatchCb _oWatchCb;

        internal FldComparator _oFldCmp;

        internal String _sDv;
        internal IList _oRqs;
        internal IList _oSubs;

        internal long _lRqs;
        internal long _lBadRqs;
        internal long _lRpMsgs;
        internal long _lRps;
        internal long _lWatchesAdded;
        internal long _lWatchesRemoved;
        internal long _lElseMsgs;
        internal long _lRqsIgnored;
        internal long _lWatchesIgnored;

        internal bool _bPermitted;

        /// <summary>
        /// A value of -1 means no sequence number has been assigned yet.
        /// </summary>
        internal long _lSeqNum;

        internal PluginDevice(String sDv, PluginConn oConn)
        {
            _sDv = sDv;
            _oConn = oConn;
            _oRqs = new ArrayList();
            _oSubs = new ArrayList();

            _oRqCb = new PluginRqCb(this);
            _oWatchCb = new PluginWatchCb(this);

            _oFldCmp = new FldComparator();

            // Devices start without login permission until a login is accepted.
            _bPermitted = false;
            _lSeqNum = -1;
        }

        //
        // addWatch - Adds the given watch context to the list of current watches.
        //
        // @param oWatchCtx - the context
        //
        internal void addWatch(PluginWatchCtx oWatchCtx)
        {
            lock (this)
            {
                _oSubs.Add(oWatchCtx);
                _lWatchesAdded++;
            }
        }

        //
        // findWatch - Look for a specific watch context. We need to use the field
        //             array to retrieve it. We will achieve this based on the field
        //             array and not rely upon the watch object, since it can change
        //             with cancels, etc...
        //
        // @param oFldArr - the fields
        //
        // @return oWatchCtx the context. NULL implies not found
        //
        internal PluginWatchCtx findWatch(OMField[] oFldArr)
        {
            lock (this)
            {
                foreach (PluginWatchCtx oCtx in _oSubs)
                {
                    // Watches are matched by equal field arrays, element by element in order, not
                    // by object identity, so the same fields in a different order count as a
                    // different watch.
                    if (oFldArr.Length == oCtx._oFldArr.Length)
                    {
                        bool bEqual = true;

                        for (int i = 0; i < oFldArr.Length; i++)
                        {
                            if (_oFldCmp.Compare(oFldArr[i], oCtx._oFldArr[i]) != 0)
                            {
                                bEqual = false;
                                break;
                            }
                        }

                        if (bEqual)
                        {
                            return oCtx;
                        }
                    }
                }

                return null;
            }
        }

        //
        // removeWatch - Removes a watch context
        //
        // @param oWatch - the watch
        //
        internal void removeWatch(PluginWatchCtx oWatchCtx)
        {
            lock (this)
            {
                _oSubs.Remove(oWatchCtx);
                _lWatchesRemoved++;
            }
        }

        //
        // stop - Shuts down the RequestResponse device.
        //
        internal void stop()
        {
            lock (this)
            {
            // Cancel all watches.
            OMNEVerse oVerse = _oConn._oRoot._oVerse;

            // The status message is sent before input and output are disabled, since nothing can
            // be sent afterwards.
            OMMessage oStatus = new OMMessage(new byte[1] { 88 });

            // Send failure is ignored because the client may already be gone.
            try
            {
                oVerse.OMsendMessage(_sDv, oStatus);
            }
            catch (OMException oExp1)
            {
            }

            try
            {
                oVerse.OMdisableInput(_sDv);
            }
            catch (OMException oExp)
            {
                OMMisc.OMtrace(Environment.StackTrace);
            }

            try
            {
                oVerse.OMdisableOutput(_sDv);
            }
            catch (OMException oExp)
            {
                OMMisc.OMtrace(Environment.StackTrace);
            }

            try
            {
                oVerse.OMcloseServer(_sDv);
            }
            catch (OMException oExp)
            {
                OMMisc.OMtrace(Environment.StackTrace);
            }

            try
            {
                oVerse.OMremoveServer(_sDv);
            }
            catch (OMException oExp)
            {
                OMMisc.OMtrace(Environment.StackTrace);
            }

            // Watches are removed from the engine before the device leaves its connection, so the
            // engine never holds watches for an unknown device.
            clean();
            _oConn.removeDevice(_sDv);

            // The disconnect callback runs last, while the device lock is still held, so the
            // handler must not call back into this device from another thread.
            if (_oConn._oRoot._oDscnnctCb != null)
                _oConn._oRoot._oDscnnctCb.handleDisconnect(_sDv,
                                                           _oConn._oRoot._oDscnnctCtx);
            }

        }

        //////////////////////////////////////////////////
        //
        // Information
        //
        public override String ToString()
        {
            return desc("line");
        }

        public String desc(String sDesc)
        {
            StringBuilder oBuf = new StringBuilder();

            if (sDesc.CompareTo("line") == 0)
            {
                oBuf.Append(String.Format("   Plugin device : {0} ({1} rqs, {2} rps)", _sDv, _lRqs, _lRps));
            }
            else if (sDesc.CompareTo("detail") == 0)
            {
                oBuf.Append(String.Format("\n" + "          Plugin conn : {0}\n" + "        Plugin device : {1}\n" + "      Login accepted  : {2}\n" + "        Rqs in flight : {3,12}\n" + "             Requests : {4,12}\n" + "         Bad requests : {5,12}\n" + "            Responses : {6,12}\n" + "        Response msgs : {7,12}\n" + "     \n" + "        Watches added : {8,12}\n" + "      Watches removed : {9,12}\n" + "      Watches current : {10,12}\n" + "            Else msgs : {11,12}\n" + "\n" + "     Requests ignored : {12,12}\n" + "      Watches ignored : {13,12}\n", _oConn.desc("inline"), _sDv, (_bPermitted) ? "true" : "false", _oRqs.Count, _lRqs, _lBadRqs, _lRps, _lRpMsgs, _lWatchesAdded, _lWatchesRemoved, (_lWatchesAdded - _lWatchesRemoved), _lElseMsgs, _lRqsIgnored, _lWatchesIgnored));

            }
            else if (sDesc.CompareTo("all") == 0)
            {
                oBuf.Append(String.Format("\n" + "     Plugin conn : {0}\n" + "   Plugin device : {1}\n" + " Login accepted  : {2}\n" + "   Rqs in flight : {3,12}\n" + "        Requests : {4,12}\n" + "    Bad requests : {5,12}\n" + "       Responses : {6,12}\n" + "   Response msgs : {7,12}\n" + "\n" + "   Watches added : {8,12}\n" + " Watches removed : {9,12}\n" + " Watches current : {10,12}\n" + "\n" + "       Else msgs : {11,12}\n" + "\n" + "Requests ignored : {12,12}\n" + " Watches ignored : {13,12}\n", _oConn.desc("inline"), _sDv, (_bPermitted) ? "true" : "false", _oRqs.Count, _lRqs, _lBadRqs, _lRps, _lRpMsgs, _lWatchesAdded, _lWatchesRemoved, (_lWatchesAdded - _lWatchesRemoved), _lElseMsgs, _lRqsIgnored, _lWatchesIgnored));

                if (_oRqs.Count > 0)
                    oBuf.Append("\n\n        <Pending Requests>\n\n");

                foreach (OMRequest oRequest in _oRqs)
                {
                    try
                    {
                        oRequest.OMdump(false, oBuf);
                    }
                    catch (OMException oExp2)
                    {
                        oBuf.Append("PluginDevice desc failed");
                    }
                }

                if (_oSubs.Count > 0)
                {
                    // The leading blank lines are added only when no request section came first,
                    // so the two headings are spaced the same.
                    if (_oRqs.Count > 0)
                        oBuf.Append("        <Current Watches>\n\n");
                    else
                        oBuf.Append("\n\n        <Current Watches>\n\n");
                }

                foreach (PluginWatchCtx oCtx in _oSubs)
                {

                    try
                    {
                        oCtx._oWatch.dump(oBuf, true, true);
                    }
                    catch (OMException oExp3)
                    {
                        oBuf.Append("PluginDevice desc failed");
                    }
                }
            }

            return oBuf.ToString();
        }

        //
        // clean - Flushes local information and cancels existing
        //         subscriptions without an engine.
        //
        internal void clean()
        {
            lock (this)
            {
            _oRqs.Clear();

            // A failure to remove one watch is traced and the loop continues, so the rest are
            // still cancelled before the list is cleared.
            foreach (PluginWatchCtx oWatchCtx in _oSubs)
            {
                try
                {
                    _oConn._oEngine.removeWatch(oWatchCtx._oWatch);
                }
                catch (OMException oExp)
                {
                    OMMisc.OMtrace(Environment.StackTrace);
                }
            }

            _oSubs.Clear();
            }
        }
    }
}
