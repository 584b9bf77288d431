// Stands in for the trading back end and the licence server that 007 logs in to: one listener a
// port on this machine (order, RMS, price, history and optional repository and event-trade links,
// the licence server, and sinks for the other addresses of the settings), the sessions they
// accept, the dispatcher, the order book and the market. It starts no OMNEVerse.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using com.prideren.omne.om;

namespace stubs.server
{
    public class Server
    {
        public const string ORDER = "order";
        public const string RMS = "rms";
        public const string PRICE = "price";
        public const string HISTORY = "history";
        public const string INDICATOR = "indicator";

        public readonly ServerData Data;
        public readonly Dispatcher Dispatcher;
        public readonly OrderBook Book;
        public readonly Market Market;
        public readonly Copier Copier;
        public bool Quiet;

        private readonly List<TcpListener> PRI_oListeners = new List<TcpListener>();
        private readonly List<Session> PRI_oSessions = new List<Session>();

        public Server(ServerData oData)
        {
            Data = oData;
            Market = new Market(this);
            Book = new OrderBook(this);
            Copier = new Copier(this);
            Dispatcher = new Dispatcher(this);
        }

        public void Start()
        {
            IPAddress oAddr = IPAddress.Parse(Data.Address);
            // Mono sets up its certificate and TLS providers under two locks taken in either order: a
            // client's SslStream in this process beside the indicator link's first certificate load
            // deadlocked, so the certificate is loaded once here, before any link opens.
            if (!String.IsNullOrEmpty(Data.Certificate))
                new X509Certificate2(Data.Certificate, "").Dispose();

            foreach (KeyValuePair<string, int> oPort in Data.Ports)
            {
                TcpListener oListener = new TcpListener(oAddr, oPort.Value);
                oListener.Start();
                PRI_oListeners.Add(oListener);

                string sLink = oPort.Key;
                Thread oThread = new Thread(() => Accept(oListener, sLink));
                oThread.IsBackground = true;
                oThread.Name = sLink + ":" + oPort.Value;
                oThread.Start();
                Log("listening on " + Data.Address + ":" + oPort.Value + " (" + sLink + ")");
            }
            Market.Start();
            Dispatcher.Start();
        }

        public void Stop()
        {
            Market.Stop();
            Dispatcher.Stop();
            foreach (TcpListener oListener in PRI_oListeners)
            {
                oListener.Stop();
            }
            foreach (Session oSession in Sessions())
            {
                oSession.Close();
            }
        }

        private void Accept(TcpListener oListener, string sLink)
        {
            try
            {
                while (true)
                {
                    Socket oSocket = oListener.AcceptSocket();
                    Session oSession = new Session(this, sLink, oSocket);
                    lock (PRI_oSessions)
                    {
                        PRI_oSessions.Add(oSession);
                    }
                    Thread oThread = new Thread(oSession.Run);
                    oThread.IsBackground = true;
                    oThread.Name = sLink + " session";
                    oThread.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        public void Remove(Session oSession)
        {
            lock (PRI_oSessions)
            {
                PRI_oSessions.Remove(oSession);
            }
        }

        public List<Session> Sessions()
        {
            lock (PRI_oSessions)
            {
                return new List<Session>(PRI_oSessions);
            }
        }

        /// <summary>
        /// Sends an update to every logged-in connection of the link whose user sees the account.
        /// </summary>
        public void SendToAccount(string sLink, Account oAccount, OMNM oNm)
        {
            foreach (Session oSession in Sessions())
            {
                if (oSession.Link == sLink && oSession.User != null && Data.AccountsOf(oSession.User).Contains(oAccount))
                {
                    oSession.Send(oNm);
                }
            }
        }

        public void Log(string sText)
        {
            if (!Quiet)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sText);
            }
        }
    }
}
