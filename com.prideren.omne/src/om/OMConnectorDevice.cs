using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A listener. While enabled its thread accepts connections; each one becomes a server stream
    /// (SSL when the connector has a certificate file) that has passed the authentication of the
    /// connector's names, and is handed to the connector callback, which makes a server device of
    /// it. A connector named by a plain name listens on a free port and registers its address
    /// with the location brokers of MML_LOC_BROK_ADDR.
    /// </summary>
    public class OMConnectorDevice : OMDevice
    {
        protected internal string PRO_sPhysicalName;
        protected internal OMConnectorCallback PRO_oCallback;
        protected internal object PRO_oContext;
        protected internal int PRO_iProtocol;
        protected internal string PRO_sCertFile;
        protected internal int PRO_iEncoding;
        protected internal TcpListener PRO_oListener;
        protected internal OMConnectorMeters PRO_oMeters;
        protected internal bool PRO_bRegistered;

        protected internal OMConnectorDevice(string sName, string sPhysicalName, OMConnectorCallback oCallback,
                                             object oContext, OMNotifier oController, OMConnectorInfo oDeviceInfo,
                                             OMRendezvous oLock, int iProtocol, string sCertFile, int iEncoding)
            : base(sName, (oDeviceInfo != null) ? oDeviceInfo.OMgetStatus() : new OMStatus(),
                   oController, oDeviceInfo, oLock, false)
        {
            if (sPhysicalName == null || oCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMConnectorDevice");
            }

            PRO_sPhysicalName = sPhysicalName;
            PRO_oCallback = oCallback;
            PRO_oContext = oContext;
            PRO_iProtocol = iProtocol;
            PRO_sCertFile = sCertFile;
            PRO_iEncoding = iEncoding;

            startThread(sName + ":connector", OMTags.SERVER_PRIORITY);
        }

        protected internal virtual string envKey()
        {
            return (PRO_oDeviceInfo != null) ? PRO_oDeviceInfo.OMgetEnvKey() : "system";
        }

        protected override void doOpen()
        {
            OMAddress oAddr = OMResolver.OMresolveAddrType(PRO_sPhysicalName);
            IPAddress oIp = oAddr.OMgetInetAddr();
            bool bNamed = (oAddr.OMgetType() == OMAddress.MLB_ADDR_TYPE);

            if (!bNamed && oAddr.OMgetType() != OMAddress.OS_ADDR_TYPE && oAddr.OMgetType() != OMAddress.HOST_ADDR_TYPE)
            {
                throw OMErrors.OMcreate(7, this, "doOpen");
            }

            try
            {
                PRO_oListener = new TcpListener((oIp != null) ? oIp : IPAddress.Any, bNamed ? 0 : oAddr.OMgetPort());
                PRO_oListener.Start();
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1, this, "doOpen [" + PRO_sPhysicalName + "]");
            }

            IPEndPoint oEndPoint = (IPEndPoint)PRO_oListener.LocalEndpoint;
            string sAddr = oEndPoint.Address.ToString();
            OMAddress oLocal = new OMAddress(sAddr, sAddr, oEndPoint.Port, oEndPoint.Address);
            oLocal.OMsetName(PRO_sPhysicalName);
            PRO_oMeters = new OMConnectorMeters(oLocal);

            if (bNamed)
            {
                PRO_bRegistered = register(LbiCtxt.LBI_TASK_LB_UPD, OMMisc.OMgetHostAddress() + ":" + oEndPoint.Port);
            }

            OMConnectorInfo oInfo = PRO_oDeviceInfo as OMConnectorInfo;
            if (oInfo != null)
            {
                oInfo.setDevice(this);
                oInfo.OMsetDeviceMeters(PRO_oMeters);
                oInfo.OMsetState(OMStatus.DEVICE_OPEN);
                oInfo.OMincOpenCount();
            }
        }

        /// <summary>
        /// Tells the location brokers, if any are set, where this connector listens (or that it
        /// is gone).
        /// </summary>
        protected internal virtual bool register(int iTask, string sAddr)
        {
            string sBrokers = OMMisc.OMgetEnv(envKey(), "MML_LOC_BROK_ADDR");
            IList oBrokers = new ArrayList();

            if (sBrokers == null)
            {
                return false;
            }
            foreach (string sBroker in sBrokers.Split(','))
            {
                if (sBroker.Trim().Length > 0)
                {
                    oBrokers.Add(OMResolver.OMresolveAddrType(sBroker.Trim()));
                }
            }

            LbiCtxt oCtxt = new LbiCtxt(new OMResolver(envKey()), OMMisc.OMgetSynchTimeOut(), oBrokers, null, 0);
            if (sAddr != null)
            {
                return oCtxt.runTask(iTask, PRO_sPhysicalName, sAddr, new TaskState(iTask));
            }
            return oCtxt.runTask(iTask, PRO_sPhysicalName, new TaskState(iTask));
        }

        protected override void doClose()
        {
            lock (this)
            {
                Monitor.PulseAll(this);
            }

            try
            {
                if (PRO_oListener != null)
                {
                    PRO_oListener.Stop();
                }
            }
            catch (SocketException)
            {
            }

            if (PRO_bRegistered)
            {
                try
                {
                    register(LbiCtxt.LBI_TASK_LB_DEL, null);
                }
                catch (OMException oE)
                {
                    OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") : " + oE);
                }
                PRO_bRegistered = false;
            }

            if (PRO_oDeviceInfo != null)
            {
                PRO_oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSED);
                PRO_oDeviceInfo.OMincCloseCount();
            }
        }

        public override void OMrun()
        {
            Socket oSock;

            lock (this)
            {
                if (!PRO_bOkToRun)
                {
                    return;
                }
                if (!PRO_oStatus.OMisEnabled())
                {
                    // connections wait in the backlog until the connector is enabled
                    Monitor.Wait(this);
                    return;
                }
            }

            try
            {
                oSock = PRO_oListener.AcceptSocket();
            }
            catch (Exception)
            {
                if (!PRO_bOkToRun)
                {
                    return;
                }
                throw;
            }

            if (!PRO_bOkToRun)
            {
                oSock.Close();
                return;
            }

            serve(oSock);
        }

        /// <summary>
        /// Authenticates the connection and hands it to the connector callback; a connection that
        /// fails either is closed and the connector goes on.
        /// </summary>
        protected internal virtual void serve(Socket oSock)
        {
            OMServerStream oServer = null;
            string sServer = PRO_sDeviceName + ":" + oSock.RemoteEndPoint;
            string[] asNames = new string[] { PRO_sDeviceName, PRO_sPhysicalName };

            try
            {
                if (PRO_sCertFile != null)
                {
                    oServer = new OMSslServerStream(oSock, asNames, sServer, OMTags.OM_AUTH_MERGE, PRO_sCertFile, PRO_iEncoding);
                }
                else
                {
                    oServer = new OMServerStream(oSock, asNames, sServer, OMTags.OM_AUTH_MERGE, PRO_iEncoding);
                }

                PRO_oCallback.OMcall(PRO_sDeviceName, oServer, PRO_oContext);
                PRO_oMeters.OMincSrvcCount();
            }
            catch (Exception oE)
            {
                PRO_oMeters.OMincUnsrvcCount();
                OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") refused " + sServer + " : " + oE);
                try
                {
                    if (oServer != null)
                    {
                        oServer.OMcloseStream();
                    }
                    else
                    {
                        oSock.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        protected internal override void enable()
        {
            lock (this)
            {
                base.enable();
                Monitor.PulseAll(this);
            }
        }
    }
}
