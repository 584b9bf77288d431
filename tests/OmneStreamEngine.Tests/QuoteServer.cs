using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.omne.om;

namespace OmneStreamEngine.Tests
{
    /// <summary>
    /// A back end on this machine built from the core's server stream: answers "get_quote" and the
    /// "snapshot" image request, and sends one update for the subscribed symbol after the image (or,
    /// with PRI_bUpdateOnSubscribe, right after the "subscribe"). It keeps the request name of every
    /// message it gets and the texts the engine answers its own requests with.
    /// </summary>
    class QuoteServer
    {
        internal readonly TcpListener PRI_oListener = new TcpListener(IPAddress.Loopback, 0);
        internal OMServerStream PRI_oStream;
        internal readonly System.Collections.Queue PRI_oRequests = System.Collections.Queue.Synchronized(new System.Collections.Queue());
        internal readonly System.Text.StringBuilder PRI_oTexts = new System.Text.StringBuilder();
        string PRI_sSubscribed;
        internal bool PRI_bUpdateOnSubscribe;

        internal QuoteServer()
        {
            PRI_oListener.Start();
            Thread oThread = new Thread(Run);
            oThread.IsBackground = true;
            oThread.Start();
        }

        internal string Address
        {
            get { return "127.0.0.1:" + ((IPEndPoint)PRI_oListener.LocalEndpoint).Port; }
        }

        void Run()
        {
            try
            {
                PRI_oStream = new OMServerStream(PRI_oListener.AcceptSocket(), new string[] { "quotes" }, "quotes",
                                                 OMTags.OM_AUTH_MERGE, OMTags.OM_ENCODED_BIN);
                OMMessage oMsg;
                while ((oMsg = PRI_oStream.OMgetMessage()) != null)
                {
                    OMNM oNm = new OMNM(oMsg);
                    for (bool b = oNm.OMfirst(); b; b = oNm.OMnext())
                    {
                        answer(oNm);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        void answer(OMNM oNm)
        {
            string sRq = oNm.OMgetDataString(OMFieldIds.MNM_REQUEST, 0);
            OMNM oRp = new OMNM();

            if (sRq != null)
            {
                PRI_oRequests.Enqueue(oNm.OMcopy());
            }
            for (int i = 0; i < oNm.OMgetFieldCount(OMFieldIds.MNM_TEXT); i++)
            {
                lock (PRI_oTexts)
                {
                    PRI_oTexts.Append(oNm.OMgetDataString(OMFieldIds.MNM_TEXT, i));
                }
            }

            if (sRq == "subscribe")
            {
                PRI_sSubscribed = oNm.OMgetDataString(OMFieldIds.MNM_SYMBOL, 0);
                if (PRI_bUpdateOnSubscribe)
                {
                    sendUpdate();
                }
                return;
            }
            if (sRq != "get_quote" && sRq != "snapshot")
            {
                return;
            }
            oRp.OMaddData(OMFieldIds.MNM_RESPONSE, sRq);
            oRp.OMaddData(OMFieldIds.MNM_SYMBOL, oNm.OMgetDataString(OMFieldIds.MNM_SYMBOL, 0));
            oRp.OMaddData(6, "100");
            // the reply echoes the request's keys (the engine's is the last)
            oNm.OMcopyField(oRp, OMFieldIds.MNM_USER_MSG);
            PRI_oStream.OMputBuf(oRp.OMwriteBuf());

            if (sRq == "snapshot" && PRI_sSubscribed != null)
            {
                sendUpdate();
            }
        }

        void sendUpdate()
        {
            Push(PRI_sSubscribed, "101");
        }

        internal void Push(string sSymbol, string sValue)
        {
            OMNM oUpdate = new OMNM();
            oUpdate.OMaddData(OMFieldIds.MNM_SYMBOL, sSymbol);
            oUpdate.OMaddData(6, sValue);
            PRI_oStream.OMputBuf(oUpdate.OMwriteBuf());
        }

        /// <summary>
        /// Sends the engine a request, as the router does for a service the engine registered.
        /// </summary>
        internal void Ask(string sRq)
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(OMFieldIds.MNM_REQUEST, sRq);
            PRI_oStream.OMputBuf(oRq.OMwriteBuf());
        }

        internal void Stop()
        {
            try
            {
                PRI_oStream.OMcloseStream();
            }
            catch (Exception)
            {
            }
            PRI_oListener.Stop();
        }
    }
}
