using System;
using System.Collections;
using System.Net;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Turns the address of a device into a host and port.
    /// <para>Address forms: "1.2.3.4:port" (OS address), "host:port" (host address), "name" (asked
    /// of the location brokers in MML_LOC_BROK_ADDR) and "name@domain" (the domain servers in
    /// MML_DMN_SRVR_ADDR name the brokers of the domain first). Lists are host:port separated by
    /// ','.</para>
    /// <para>Brokers and domain servers speak OMNM: a "ping"; "resolve", "update" and "delete" with
    /// the name in MNM_DEVICE_NAME and the address in MNM_PHYSICAL_DEVICE_NAME; "list_brokers"
    /// with MNM_DOMAIN_NAME, answered with the brokers' addresses in MNM_PHYSICAL_DEVICE_NAME.
    /// Every reply carries MNM_RESPONSE and the code in MNM_RESPONSE_CODE. A lookup waits
    /// MML_LBI_TIMEOUT milliseconds, or the synch time-out when that is not set.</para>
    /// </summary>
    public class OMResolver : OMPrimal
    {
        public const string RQ_PING = "ping";
        public const string RQ_RESOLVE = "resolve";
        public const string RQ_UPDATE = "update";
        public const string RQ_DELETE = "delete";
        public const string RQ_LIST_BROKERS = "list_brokers";

        protected internal string PRO_sEnvKey;
        protected internal double PRO_dTimeOffSet;
        protected internal int PRO_iTimeOffSets;

        public OMResolver(string sEnvKey)
        {
            if (sEnvKey == null)
            {
                throw OMErrors.OMcreate(11, this, "OMResolver");
            }
            PRO_sEnvKey = sEnvKey;
        }

        /// <summary>
        /// Null when a name cannot be resolved.
        /// </summary>
        public virtual OMAddress OMresolveAddr(string sAddr)
        {
            OMAddress oAddr = OMresolveAddrType(sAddr);

            switch (oAddr.OMgetType())
            {
                case OMAddress.OS_ADDR_TYPE:
                case OMAddress.HOST_ADDR_TYPE:
                    return oAddr;

                case OMAddress.MLB_ADDR_TYPE:
                    return resolveWithBrokers(addrList(OMMisc.OMgetEnv(PRO_sEnvKey, "MML_LOC_BROK_ADDR")), sAddr);

                case OMAddress.DMN_ADDR_TYPE:
                    LbiCtxt oDsCtxt = newCtxt(addrList(OMMisc.OMgetEnv(PRO_sEnvKey, "MML_DMN_SRVR_ADDR")));
                    if (!oDsCtxt.runTask(LbiCtxt.LBI_TASK_DS, oAddr.OMgetDomain(), new TaskState(LbiCtxt.LBI_TASK_DS)))
                    {
                        return null;
                    }
                    return resolveWithBrokers(oDsCtxt.oLbList, oAddr.OMgetName());
            }
            return null;
        }

        protected internal virtual OMAddress resolveWithBrokers(IList oBrokers, string sName)
        {
            LbiCtxt oCtxt = newCtxt(oBrokers);

            if (!oCtxt.runTask(LbiCtxt.LBI_TASK_LB_RES, sName, new TaskState(LbiCtxt.LBI_TASK_LB_RES)))
            {
                return null;
            }
            return oCtxt.oDvAddr;
        }

        private LbiCtxt newCtxt(IList oServers)
        {
            string sProxy = OMMisc.OMgetEnv(PRO_sEnvKey, "MML_REP_PROXY_ADDR");
            string sProxyHost = null;
            int iProxyPort = 0;

            if (sProxy != null && sProxy.Length > 0)
            {
                OMAddress oProxy = OMresolveAddrType(sProxy);
                sProxyHost = oProxy.OMgetMachine();
                iProxyPort = oProxy.OMgetPort();
            }
            string sTimeOut = OMMisc.OMgetEnv(PRO_sEnvKey, "MML_LBI_TIMEOUT");
            long lTimeOut = OMMisc.OMgetSynchTimeOut();

            if (sTimeOut != null && sTimeOut.Length > 0)
            {
                lTimeOut = Convert.ToInt64(sTimeOut);
            }
            return new LbiCtxt(this, lTimeOut, oServers, sProxyHost, iProxyPort);
        }

        private static IList addrList(string sAddrs)
        {
            IList oList = new ArrayList();

            if (sAddrs != null)
            {
                foreach (string sAddr in sAddrs.Split(','))
                {
                    if (sAddr.Trim().Length > 0)
                    {
                        oList.Add(OMresolveAddrType(sAddr.Trim()));
                    }
                }
            }
            return oList;
        }

        public virtual double OMtimeOffset()
        {
            return PRO_dTimeOffSet;
        }

        public virtual int OMtimeOffsets()
        {
            return PRO_iTimeOffSets;
        }

        public static OMAddress OMresolveAddrType(string sAddr)
        {
            return parseAddr(sAddr);
        }

        /// <summary>
        /// The address form of the text, without asking anyone; the name is the text itself.
        /// </summary>
        internal static OMAddress parseAddr(string sAddr)
        {
            OMAddress oAddr = new OMAddress();
            int iAt, iColon;

            if (sAddr == null)
            {
                throw OMErrors.OMcreate(11, "OMResolver", "parseAddr");
            }
            sAddr = sAddr.Trim();
            oAddr.OMsetName(sAddr);

            if ((iAt = sAddr.IndexOf('@')) >= 0)
            {
                oAddr.OMsetName(sAddr.Substring(0, iAt));
                oAddr.OMsetDomain(sAddr.Substring(iAt + 1));
                oAddr.OMsetType(OMAddress.DMN_ADDR_TYPE);
            }
            else if ((iColon = sAddr.LastIndexOf(':')) > 0)
            {
                string sHost = sAddr.Substring(0, iColon);
                int iPort;
                IPAddress oIp;

                if (!Int32.TryParse(sAddr.Substring(iColon + 1), out iPort))
                {
                    throw OMErrors.OMcreate(6, "OMResolver", "parseAddr");
                }
                oAddr.OMsetPort(iPort);
                if (IPAddress.TryParse(sHost, out oIp))
                {
                    oAddr.OMsetAddress(sHost);
                    oAddr.OMsetInetAddr(oIp);
                    oAddr.OMsetType(OMAddress.OS_ADDR_TYPE);
                }
                else
                {
                    oAddr.OMsetHost(sHost);
                    oAddr.OMsetType(OMAddress.HOST_ADDR_TYPE);
                }
            }
            else if (sAddr.Length > 0)
            {
                oAddr.OMsetType(OMAddress.MLB_ADDR_TYPE);
            }
            return oAddr;
        }

        internal virtual bool isTraced()
        {
            return OMMisc.OMisEnvYes("MML_TRACE_RESOLVER");
        }

        internal virtual bool ping(OMStream oStream)
        {
            send(oStream, RQ_PING, null, null, null);
            return parseResp(recvMLBResponse(oStream));
        }

        internal virtual OMAddress resolveWithBroker(OMStream oStream, OMAddress oResource)
        {
            send(oStream, RQ_RESOLVE, oResource.OMgetName(), null, null);

            OMNM oRp = recvMLBResponse(oStream);
            string sAddr;

            if (!parseResp(oRp) || (sAddr = oRp.OMgetDataString(OMFieldIds.MNM_PHYSICAL_DEVICE_NAME, 0)) == null)
            {
                throw OMErrors.OMcreate(7, this, "resolveWithBroker");
            }

            OMAddress oAddr = parseAddr(sAddr);
            oAddr.OMsetName(oResource.OMgetName());
            return oAddr;
        }

        internal virtual void sendUpdateReq(OMStream oStream, string sName, string sAddr)
        {
            send(oStream, RQ_UPDATE, sName, sAddr, null);
        }

        internal virtual void sendDeleteReq(OMStream oStream, string sName)
        {
            send(oStream, RQ_DELETE, sName, null, null);
        }

        internal virtual void sendDomainReq(OMStream oStream, string sDomain)
        {
            send(oStream, RQ_LIST_BROKERS, null, null, sDomain);
        }

        internal virtual OMNM recvMLBResponse(OMStream oStream)
        {
            return recv(oStream);
        }

        internal virtual OMNM recvDMNResponse(OMStream oStream)
        {
            return recv(oStream);
        }

        internal virtual bool parseResp(OMNM oRp)
        {
            if (oRp == null || oRp.OMgetFieldCount(OMFieldIds.MNM_RESPONSE) == 0)
            {
                return false;
            }
            string sCode = oRp.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0);
            return sCode == null || sCode.Length == 0 || sCode.CompareTo("0") == 0;
        }

        internal virtual void parseDomainResp(OMNM oRp, IList oBrokers)
        {
            if (!parseResp(oRp))
            {
                throw OMErrors.OMcreate(7, this, "parseDomainResp");
            }
            for (int i = 0, n = oRp.OMgetFieldCount(OMFieldIds.MNM_PHYSICAL_DEVICE_NAME); i < n; i++)
            {
                oBrokers.Add(parseAddr(oRp.OMgetDataString(OMFieldIds.MNM_PHYSICAL_DEVICE_NAME, i)));
            }
        }

        internal virtual void extinguish(OMStream oStream)
        {
            try
            {
                if (oStream != null)
                {
                    oStream.OMcloseStream();
                }
            }
            catch (Exception)
            {
            }
        }

        private void send(OMStream oStream, string sRq, string sName, string sAddr, string sDomain)
        {
            OMNM oNm = new OMNM();

            oNm.OMaddData(OMFieldIds.MNM_REQUEST, sRq);
            if (sName != null)
            {
                oNm.OMaddData(OMFieldIds.MNM_DEVICE_NAME, sName);
            }
            if (sAddr != null)
            {
                oNm.OMaddData(OMFieldIds.MNM_PHYSICAL_DEVICE_NAME, sAddr);
            }
            if (sDomain != null)
            {
                oNm.OMaddData(OMFieldIds.MNM_DOMAIN_NAME, sDomain);
            }
            oStream.OMputMessage(oNm.OMwriteMsg());
        }

        private OMNM recv(OMStream oStream)
        {
            OMMessage oMsg = oStream.OMgetMessage();

            return oMsg == null ? null : new OMNM(oMsg);
        }
    }
}
