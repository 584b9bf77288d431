// Stands in for the trading back end and the licence server that 007 logs in to: one accepted
// connection. A link connection authenticates as 003's OMServerStream does, then each message read
// (an OMNM, several may come in one frame) goes to the dispatcher; replies and updates go back
// framed by the same stream class. The licence connection gets its refusal and is closed; a sink
// connection is read and dropped.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using com.prideren.omne.om;

namespace stubs.server
{
    public class Session
    {
        public readonly Server Server;
        public readonly string Link;
        public User User;
        // price link: the symbols ("exchange|symbol") this connection subscribed to
        public readonly HashSet<string> Subscriptions = new HashSet<string>();

        private readonly Socket PRI_oSocket;
        private OMServerStream PRI_oStream;

        public Session(Server oServer, string sLink, Socket oSocket)
        {
            Server = oServer;
            Link = sLink;
            PRI_oSocket = oSocket;
        }

        public void Run()
        {
            try
            {
                int iPort = ((IPEndPoint)PRI_oSocket.LocalEndPoint).Port;
                string sName = Link + ":" + iPort;

                if (Link == ServerData.LICENCE || Link == ServerData.SINK)
                {
                    PRI_oStream = new OMServerStream(PRI_oSocket, sName, OMTags.OM_ENCODED_BIN);
                }
                else if (Link == Server.INDICATOR)
                {
                    // 007 always opens the indicator link with TLS and mode 2 (the deflated
                    // encoding), and authenticates as on the other links
                    PRI_oStream = new OMSslServerStream(PRI_oSocket, new string[] { "localhost:" + iPort, Server.Data.Address + ":" + iPort },
                                                        sName, OMTags.OM_AUTH_MERGE, Server.Data.Certificate, OMTags.OM_ENCODE_PLAIN);
                }
                else
                {
                    // the client authenticates with its connect point ("host:port"); MERGE adds this
                    // machine's names with the port to the ones given
                    PRI_oStream = new OMServerStream(PRI_oSocket, new string[] { "localhost:" + iPort, Server.Data.Address + ":" + iPort },
                                                     sName, OMTags.OM_AUTH_MERGE, OMTags.OM_ENCODED_BIN);
                }

                OMMessage oMsg;
                bool bFirst = true;

                while ((oMsg = PRI_oStream.OMgetMessage()) != null)
                {
                    if (Link == ServerData.SINK)
                    {
                        byte[] ay = oMsg.OMgetData();
                        if (bFirst && oMsg.OMgetMsgLen() >= 2 && ay[0] == OMTags.AUTH_REQUEST[0] && ay[1] == OMTags.AUTH_REQUEST[1])
                        {
                            PRI_oStream.OMputMessage(OMMisc.OMcreateAuthResponse(true));
                        }
                        bFirst = false;
                        continue;
                    }

                    OMNM oNm = new OMNM(oMsg);
                    for (bool bMore = oNm.OMfirst(); bMore; bMore = oNm.OMnext())
                    {
                        OMNM oOne = oNm.OMcopy();

                        if (Link == ServerData.LICENCE)
                        {
                            Refuse(oOne);
                            return;
                        }
                        Server.Dispatcher.Handle(this, oOne);
                    }
                }
            }
            catch (Exception oEx)
            {
                Server.Log(Link + ": connection ended: " + oEx.Message);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// The licence server's answer: always a refusal, a reply with a non-zero response code.
        /// </summary>
        private void Refuse(OMNM oRq)
        {
            OMNM oRp = new OMNM();
            oRp.OMaddData(OMFieldIds.MNM_RESPONSE, oRq.OMgetDataString(0, 0) ?? "");
            oRp.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "13");
            oRp.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "licence refused");
            Send(oRp);
            Server.Log("licence: refused " + oRq.OMgetDataString(OMFieldIds.MNM_APPLICATION_NAME, 0));
        }

        public void Send(OMNM oNm)
        {
            try
            {
                lock (this)
                {
                    if (PRI_oStream != null)
                    {
                        PRI_oStream.OMputMessage(oNm.OMwriteMsg());
                    }
                }
            }
            catch (Exception oEx)
            {
                Server.Log(Link + ": send failed: " + oEx.Message);
                Close();
            }
        }

        public void Close()
        {
            lock (this)
            {
                try
                {
                    if (PRI_oStream != null)
                    {
                        PRI_oStream.OMcloseStream();
                    }
                    else
                    {
                        PRI_oSocket.Close();
                    }
                }
                catch (Exception)
                {
                }
                PRI_oStream = null;
            }
            Server.Remove(this);
        }
    }
}
