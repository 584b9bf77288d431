/*
 * Opens a TCP connection on a separate background thread, either directly or through a proxy, so
 * that the caller can give up after a timeout. runTask starts Run and then blocks on a rendezvous
 * that Run signals in its finally block, whether the connect succeeded or failed. Run stores the
 * socket in a field only after a successful connect, so runTask returns null both on failure and
 * on timeout, and timedOut tells the two apart. Errors become OMException objects that are used
 * only for the trace line and never reach the caller.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.om
{
    internal class CnnctTask
    {
        internal CnnctTask(string  sHost,
                           int    iPort,
                           string  sProxyHost,
                           int    iProxyPort,
                           OMClientStream oStr)
        {
            this.sHost = sHost;
            this.iPort = iPort;
            this.sProxyHost = sProxyHost;
            this.iProxyPort = iProxyPort;
            this.oStr = oStr;

            oRvd = new OMRendezvous();

            bTimedOut = false;
        }

        public bool timedOut()
        {
            return bTimedOut;
        }

        /// <summary>
        /// A timeout of zero or less waits without limit for Run to signal. With a positive
        /// timeout, bTimedOut is set when the timed wait returns false.
        /// </summary>
        public Socket runTask(long lTimeOut)
        {
            Thread oThread = new Thread(new ThreadStart(Run));
	        oThread.Name = "connect task";
            OMMisc.OMaddToProcGroup(oThread);
            oThread.Priority = OMTags.DEFAULT_PRIORITY;
            oThread.IsBackground = true;
            oThread.Start();

			if (lTimeOut > 0)
			{
                if (!oRvd.OMsignalTimed(1, 0, false, lTimeOut))
                {
                    bTimedOut = true;
                }
            }
			else
			{
                oRvd.OMsignal(1, 0, false);
			}

            return oSock;
        }

        internal void Run()
        {
            Socket oSock = null;
            OMException oException = null;

            if (oStr.PRO_bTrace)
            {
                OMMisc.OMtrace("running connect task for " +
                               sHost + ":" + iPort);
            }

            try
            {
                oSock = new Socket(
                    AddressFamily.InterNetwork,
                    SocketType.Stream,
                    ProtocolType.Tcp);

                // With a proxy, the TCP connection goes to the proxy, and the owning stream's
                // connectProxy then asks it to tunnel to the real host and port. A failed tunnel
                // surfaces as an IOException.
                if (sProxyHost != null)
                {
                    oSock.Connect(sProxyHost, iProxyPort);
                    oStr.connectProxy(oSock, sHost, iPort);
                }
                else
                {
                    oSock.Connect(sHost, iPort);
                }

                // The field is set only after the connect and any proxy handshake have finished,
                // so runTask never returns a half-connected socket.
                this.oSock = oSock;

                if (oStr.PRO_bTrace)
                {
                    OMMisc.OMtrace("connect task for " +
                                   sHost + ":" + iPort + " complete");
                }
            }
            catch (SocketException)
            {
                oException =
                    OMErrors.OMcreate(1, this, "runTask");
            }
            catch (ArgumentNullException)
            {
                oException =
                    OMErrors.OMcreate(6, this, "runTask");
            }
            catch (ArgumentException)
            {
                oException =
                    OMErrors.OMcreate(6, this, "runTask");
            }
            catch (ObjectDisposedException)
            {
                oException =
                    OMErrors.OMcreate(1, this, "runTask");
            }
            catch (IOException)
            {
                oException =
                    OMErrors.OMcreate(1, this, "runTask");
            }
            catch (SecurityException)
            {
                oException =
                    OMErrors.OMcreate(1003, this, "runTask");
            }
            finally
            {
                // Signalled in finally so that the waiting caller wakes on every outcome,
                // including exceptions not caught above.
                oRvd.OMsignal(0, 1, true);

                if (oStr.PRO_bTrace)
                {
                    OMMisc.OMtrace("finished connect task for " +
                                   sHost + ":" + iPort +
                                   ((oException != null) ?
                                        ("\n" + oException + "\n") :
                                        "\n"));
                }

                OMMisc.OMremoveFromProcGroup(
                    Thread.CurrentThread);
            }
        }

        private string sHost;

        private string sProxyHost;

        private int iPort;

        private int iProxyPort;

        private OMRendezvous oRvd;

        private Socket oSock;

        private OMClientStream oStr;

        /// <summary>
        /// Set only by runTask; Run never reads it.
        /// </summary>
        private bool bTimedOut;
    }
}
