/*
 * Runs the client stream's socket creation on a separate background thread so that the caller can
 * limit how long a connect may take. runTask starts the thread and waits on a rendezvous, with a
 * time limit or without one. Run creates the socket and signals that rendezvous in its finally
 * block, whatever the outcome. The caller gets the socket, or null when creation failed or the
 * wait ran out, and uses timedOut to tell those two cases apart.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using Thread = System.Threading.Thread;

namespace com.prideren.omne.om
{
    class SslCnnctTask
    {
		private String  sHost;
		private String  sProxyHost;
		private int     iPort;
		private int     iProxyPort;
		private OMRendezvous oRvd;
		private System.String sCertFile;
		private Socket  rtSocket;
        private OMSslClientStream oStr;
		private bool    bTimedOut;
		
		internal SslCnnctTask(String sHost, int iPort, String sProxyHost, int iProxyPort, System.String sCertFile, OMSslClientStream oStr)
		{
			this.sHost = sHost;
			this.iPort = iPort;
			this.sProxyHost = sProxyHost;
			this.iProxyPort = iProxyPort;
			this.sCertFile = sCertFile;
            this.oStr = oStr;
			oRvd = new OMRendezvous();
			bTimedOut = false;
		}

        public bool timedOut()
        {
            return bTimedOut;
        }

		public Socket runTask(long lTimeOut)
		{
			Thread cnnctThread;
			(cnnctThread = new Thread(Run)).Name = "connect task";

            OMMisc.OMaddToProcGroup(cnnctThread);
			cnnctThread.Priority = OMTags.DEFAULT_PRIORITY;
			// As a background thread it does not keep the process alive if a connect hangs.
			cnnctThread.IsBackground = true;
			cnnctThread.Start();//Start a thread for separate timeout

			/* wait till the thread is run */
			if (lTimeOut > 0) 
			{
				// A false result means the wait ran out before Run signalled. rtSocket is then
				// returned as it stands at that moment.
				if(!oRvd.OMsignalTimed(1, 0, false, lTimeOut))
					bTimedOut = true;
			}
			else 
			{
				oRvd.OMsignal(1, 0, false);
			}

			return rtSocket; 
		}

        internal void Run()
        {
            OMException ex = null;
			if (oStr.PRO_bTrace)
				OMMisc.OMtrace("running connect task for " + sHost + ":" + iPort);

            try
            {
                rtSocket = oStr.createSocket(sHost, iPort, sProxyHost, iProxyPort, sCertFile);

                if (oStr.PRO_bTrace)
					OMMisc.OMtrace("connect task for " + sHost + ":" + iPort + " complete");

                return;
            }
            catch (OMException e)
            {
                // Errors are kept in ex only for the trace message in finally. runTask sees any
                // failure only as a null socket.
                ex = e;
                return;
            }
            catch (System.Net.Sockets.SocketException)
            {
                ex = OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "Run");
                return;
            }
            catch (System.ArgumentNullException)
            {
                ex = OMErrors.OMcreate(OMErrors.BAD_PORT, this, "Run");
                return;
            }
            catch (System.ArgumentException)
            {
                ex = OMErrors.OMcreate(OMErrors.BAD_PORT, this, "Run");
                return;
            }
            catch (System.ObjectDisposedException)
            {
                ex = OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "Run");
                return;
            }
            catch (System.IO.IOException)
            {
                ex = OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "Run");
                return;
            }
            finally
            {
                // Signalling in finally wakes runTask on success and on every failure, whether
                // caught or not.
                oRvd.OMsignal(0, 1, true);

                if (oStr.PRO_bTrace)
					OMMisc.OMtrace("finished connect task for " + sHost + ":" + iPort + (ex != null ? "\n" + ex + "\n" : "\n"));

                OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
            }
        }
    }
}
