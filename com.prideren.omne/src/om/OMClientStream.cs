/*
 * Wraps a TCP socket as an OMStream for a client. Constructors that take a host validate their
 * arguments and call the host overload of initClientStream. That overload connects directly or
 * through a proxy, either inline or, when timeOutRequired is positive, through a CnnctTask with a
 * host blacklist. Both paths end in the socket overload, which checks the encoding, builds a
 * reader and writer over a NetworkStream, records the endpoints and, for auth flag 6, performs an
 * authentication exchange. Each failure caught there closes the socket through extinguish and is
 * rethrown as an OMException with a numeric code.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security;

using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.om
{
	public class OMClientStream : OMStream
    {
        /// <summary>
        /// The connected socket: null before connecting and after OMcloseStream.
        /// </summary>
        protected internal Socket PRO_oSocket;

        /// <summary> (Constructor for Omne Link Server / Omne Router).</summary>
        public OMClientStream(Socket oSock, string sName, int  iEncoding)
		{
			if ((oSock == null) || (sName == null))
			{
				throw OMErrors.OMcreate(11, this, "OMClientStream");
			}

			initClientStream(oSock, sName, null, 9, iEncoding);
		}

        public OMClientStream(Socket oSock,
        String   sName,
        String   sAuthName,
        int    iAuthFlag,
        int iEncoding)
		{
			if ((oSock == null) || (sName == null))
			{
				throw OMErrors.OMcreate(11, this, "OMClientStream");
			}

			// Only two auth flags are accepted. Flag 6 requires an auth name and triggers the
			// exchange in initClientStream, flag 9 skips it, and any other value is error 6.
			if (iAuthFlag == 6)
			{
				if (sAuthName == null)
				{
					throw OMErrors.OMcreate(11, this, "OMClientStream");
				}
			}
			else if (iAuthFlag != 9)
			{
				throw OMErrors.OMcreate(6, this, "OMClientStream");
			}

			initClientStream(oSock, sName, sAuthName, iAuthFlag, iEncoding);
		}

        /// <summary>
        /// Direct connection with no proxy and no authentication.
        /// </summary>
        public OMClientStream(System.String   sHostName,
					int    iPort,
					System.String   sName, int iEncoding)
		{
			if ((sHostName == null) || (sName == null))
			{
				throw OMErrors.OMcreate(11, this, "OMClientStream");
			}

			if ((iPort < 0) || (iPort > 65535))
			{
				throw OMErrors.OMcreate(6, this, "OMClientStream");
			}

			initClientStream(sHostName, iPort, null, 0,
							 sName, null, 9, iEncoding);
		}

        public OMClientStream(String   sHostName,
					int    iPort,
					String   sProxyHost,
					int    iProxyPort,
					String   sName,
					String   sAuthName,
					int    iAuthFlag,
					int iEncoding)
		{
			if ((sHostName == null) || (sName == null))
			{
				throw OMErrors.OMcreate(11, this, "OMClientStream");
			}

			if ((iPort < 0) || (iPort > 65535))
			{
				throw OMErrors.OMcreate(6, this, "OMClientStream");
			}

			// The proxy port is checked only when a proxy host is given; otherwise it is ignored.
			if (sProxyHost != null)
			{
				if ((iProxyPort < 0) || (iProxyPort > 65535))
				{
					throw OMErrors.OMcreate(6, this, "OMClientStream");
				}
			}

			if (iAuthFlag == 6)
			{
				if (sAuthName == null)
				{
					throw OMErrors.OMcreate(11, this, "OMClientStream");
				}
			}
			else if (iAuthFlag != 9)
			{
				throw OMErrors.OMcreate(6, this, "OMClientStream");
			}

			initClientStream(sHostName, iPort, sProxyHost, iProxyPort,
							 sName, sAuthName, iAuthFlag, iEncoding);
		}

        /// <summary>
        /// Clearing the field after closing makes a second call a no-op.
        /// </summary>
        public override void OMcloseStream()
        {
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Close();
                    PRO_oSocket = null;
                }
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "OMcloseStream");
            }
            catch (ObjectDisposedException)
            {
                throw OMErrors.OMcreate(1001, this, "OMcloseStream");
            }
        }

        /// <summary>
        /// Half-closes the socket: Shutdown Receive stops further reads while sends still work.
        /// OMstopOutput does the reverse for sends.
        /// </summary>
        public virtual void OMstopInput()
        {
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Shutdown(SocketShutdown.Receive);
                }
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "OMstopInput");
            }
            catch (ObjectDisposedException)
            {
                throw OMErrors.OMcreate(1001, this, "OMstopInput");
            }
            }

        public virtual void OMstopOutput()
        {
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Shutdown(SocketShutdown.Send);
                }
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "OMstopOutput");
            }
            catch (ObjectDisposedException)
            {
                throw OMErrors.OMcreate(1001, this, "OMstopOutput");
            }
        }

        protected internal virtual void initClientStream(System.String   sHostName,
                                                 int    iPort,
                                                 String   sProxyHost,
                                                 int    iProxyPort,
                                                 String   sName,
                                                 String   sAuthName,
                                                 int    iAuthFlag,
                                                 int   iEncoding)
        {
            try
            {
                long lTimeOut;

                // A positive timeout from timeOutRequired selects the threaded connect. Zero or
                // less connects inline and blocks for as long as the socket takes.
                if ((lTimeOut = timeOutRequired()) > 0)
                {
                    // Hosts that timed out before are refused at once with error 1 instead of
                    // waiting out another timeout.
                    if (OMMisc.OMisInHostsBlackList(sHostName))
                    {
                        throw OMErrors.OMcreate(1, this,
                                                "initClientStream [" +
                                                sHostName + ":" + iPort +
                                                ", (" + sName + ")]");
                    }

                    CnnctTask oTask = new CnnctTask(sHostName, iPort,
                                                        sProxyHost, iProxyPort,
                                                        this);

                    PRO_oSocket = oTask.runTask(lTimeOut);
                    // A null socket means the connect failed or timed out. Only a timeout
                    // blacklists the host, so a plain refusal can be retried.
                    if (PRO_oSocket == null)
                    {
                        if (oTask.timedOut())
                        {
                            OMMisc.OMaddToHostsBlackList(sHostName);
                        }
                        throw OMErrors.OMcreate(1, this,
                                                "initClientStream [" +
                                                sHostName + ":" + iPort +
                                                ", (" + sName + ")]");
                    }
                }
                else
                {
                    PRO_oSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    if (sProxyHost != null)
                    {
                        PRO_oSocket.Connect(sProxyHost, iProxyPort);
                        connectProxy(PRO_oSocket, sHostName, iPort);
                    }
                    else
                    {
                        PRO_oSocket.Connect(sHostName, iPort);
                    }
                }
            }
            catch (SocketException)
            {
                // Each handler closes whatever socket was already created before mapping the
                // exception. Network, disposed and I/O failures map to error 1, bad arguments to
                // 6, and security refusals to 1003.
                extinguish();
                throw OMErrors.OMcreate(1, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }
            catch (ArgumentNullException)
            {
                extinguish();
                throw OMErrors.OMcreate(6, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }
            catch (ArgumentException)
            {
                extinguish();
                throw OMErrors.OMcreate(6, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }
            catch (ObjectDisposedException)
            {
                extinguish();
                throw OMErrors.OMcreate(1, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }
            catch (IOException)
            {
                extinguish();
                throw OMErrors.OMcreate(1, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }
            catch (SecurityException)
            {
                extinguish();
                throw OMErrors.OMcreate(1003, this,
                                        "initClientStream [" +
                                        sHostName + ":" + iPort +
                                        ", (" + sName + ")]");
            }

            // With the socket connected, control passes to the socket overload to finish setup; a
            // failure caught there closes the socket too.
            initClientStream(PRO_oSocket, sName, sAuthName, iAuthFlag, iEncoding);
        }

        protected internal virtual void initClientStream(Socket oSock,
                                 String sName,
                                 String sAuthName,
                                 int    iAuthFlag,
                                 int   iEncoding)
		{
            NetworkStream oIOStream = null;

            // Encodings 1, 2 and 3 are the only ones accepted.
            if (iEncoding != 1
                && iEncoding != 2
                && iEncoding != 3)
            {
                throw OMErrors.OMcreate(6, this, "initClientStream");
            }

            initEncoding(iEncoding);

			try
			{
				PRO_oSocket = oSock;
				// Reader and writer share one NetworkStream over the socket, so both directions go
				// through the same connection.
				oIOStream = new NetworkStream(PRO_oSocket);

				OMsetName(sName);
                initOMRawStream(
                    new StreamReader(oIOStream),
                    new StreamWriter(oIOStream));
                // The endpoints are cast to IPEndPoint, which assumes an IP socket.
                setAddresses((IPEndPoint)PRO_oSocket.LocalEndPoint,
                    (IPEndPoint)PRO_oSocket.RemoteEndPoint);

				if (iAuthFlag == 6)
				{
					if (iEncoding == 3)
					{
						// not an OMmessage sent on wire, but this handshake is the first packet sent, and
						// there needs to be an exchange of control on who is deflating and who is inflating
						putMsgNoLoc(OMMisc.OMcreateAuthRequest(sAuthName));
						if (!OMMisc.OMverifyAuthResponse(getMsgNoLoc()))
						{
							throw OMErrors.OMcreate(1002, this, "initClientStream");
						}
					}
					else
					{
						// Other encodings send the request and read the reply as ordinary messages
						// through OMputMessage and OMgetMessage. A rejected reply is error 1002.
						OMputMessage(OMMisc.OMcreateAuthRequest(sAuthName));
						if (!OMMisc.OMverifyAuthResponse(OMgetMessage()))
						{
							throw OMErrors.OMcreate(1002, this, "initClientStream");
						}
					}
				}
			}
			catch (ArgumentException)
			{
				extinguish();
				throw OMErrors.OMcreate(1001, this, "initClientStream");
			}
			catch (IOException)
			{
				extinguish();
				throw OMErrors.OMcreate(1001, this, "initClientStream");
			}
			catch (OMException e)
			{
				// OM errors such as a failed authentication also close the socket and then
				// propagate unchanged.
				extinguish();
				throw e;
			}
		}

		// Required method for Proxy-Aware OMnetwork clients
        protected internal void connectProxy(Socket oSocket, String sHost, int iPort)
		{
            // Sends the proxy request header and reads the reply until OMHttp accepts it. Any
            // status other than 200, or the proxy closing the connection, becomes an IOException,
            // which callers map to an error code.
            OMHttp oHttp = new OMHttp();
            OMByteBuffer oBuf = new OMByteBuffer(128);
			System.IO.Stream oIO;
			String sProxyRqHdr, sRp, sCode;
			int iCurLen, iPhysLen, iNumRead;

            sProxyRqHdr = oHttp.OMgetProxyRqHdr(sHost, iPort);

			oIO = new NetworkStream(oSocket);
			byte[] sdata = new byte[sProxyRqHdr.Length];
            // Each char is narrowed to its low 8 bits, so the header is written unchanged only
            // when every char is below 256.
            for (int i = 0, l = sProxyRqHdr.Length; i < l; ++i)
            {
                sdata[i] = (byte)sProxyRqHdr[i];
            }
            oIO.Write(sdata,
                      0,
                      sdata.Length);

			do
			{
				iCurLen = oBuf.OMgetCurLen();
				iPhysLen = oBuf.OMgetPhysLen();
				// A full buffer is grown before reading so that each Read has free space. For
				// example, with a physical length of 128 and 128 bytes already read, OMgrow(128)
				// runs first.
				if (iCurLen == iPhysLen)
				{
					oBuf.OMgrow(128);
					iPhysLen = oBuf.OMgetPhysLen();
				}

				// borrow the input stream.
				iNumRead = oIO.Read(oBuf.OMgetData(),
								   iCurLen,
								   iPhysLen-iCurLen);

				// NetworkStream.Read returns 0, not -1, at end of stream, so a zero read means the
				// proxy closed the connection.
				if (iNumRead <= 0)
				{
					throw new System.IO.IOException();
				}
				oBuf.OMsetCurLen(iCurLen + iNumRead);

				// The whole accumulated reply is rechecked after every read, so a reply split
				// across several reads is still examined as a whole.
				sRp = oBuf.OMgetDataString();
				if (oHttp.OMcheckProxyRp(sRp))
				{
					return;
				}
				// While no status code has been parsed, or the code is 200 but the reply is not
				// yet accepted, the loop reads more. Any other code leaves the loop and throws.
				sCode = oHttp.OMgetCode();
			} while ((sCode == null) || (sCode.CompareTo("200") == 0));

			throw new System.IO.IOException();
		}

        /// <summary>
        /// Closes the stream and discards any error from the close, so the exception that triggered
        /// the cleanup is the one the caller sees.
        /// </summary>
        protected internal virtual void extinguish()
        {
            try
            {
                OMcloseStream();
            }
            catch (Exception)
            {}
        }
    }
}
