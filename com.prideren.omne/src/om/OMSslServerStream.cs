/*
 * Wraps an already accepted socket in a server-side TLS stream and, when asked, runs a client name
 * check over it. Both constructors check their arguments and hand off to initSslServerStream. That
 * method loads the server certificate, completes the handshake, sets up the encoding and a
 * reader/writer pair over the encrypted stream, and records both endpoints. The name check runs
 * only after this, because it reads a request and writes a reply through the message methods that
 * the raw stream setup makes usable. Any failure closes the stream through extinguish before an
 * error is thrown.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace com.prideren.omne.om
{
	/// <summary>
    /// Class representing an SSL network stream created by a server.
	/// </summary>
    public class OMSslServerStream : OMServerStream
	{
		//////////////////////////////////////////////////////////////
		// protected fields
		//
        
        protected internal X509Certificate      PRO_oCert;
		//////////////////////////////////////////////////////////////


        //////////////////////////////////////////////////////////////
        // constructors
        //

        /// <summary>
        /// Constructor for a stream created by a server and requesting to be accepted, without further 
        /// authentication checks.
        /// </summary>
        /// <param name="oSock">connected socket</param>
        /// <param name="sName">stream name</param>
        /// <param name="sCertFile">the certificate file name</param>
        /// <param name="iEncoding">the stream encoding</param>
        /// <since>1.1</since>
        public OMSslServerStream(Socket oSock, System.String sName, System.String sCertFile, int iEncoding): base()
        {
            // Only the socket is checked here. With OM_PASS_NONE and null names,
            // initSslServerStream skips the name check entirely.
            if (oSock == null)
                throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "OMSslServerStream");

            initSslServerStream(oSock, null, sName, OMTags.OM_PASS_NONE, sCertFile, iEncoding);
        }

        public OMSslServerStream(Socket oSock,System.String[] asAuthNames, System.String sName, int iAuthFlag, System.String sCertFile, int iEncoding): base()
        {
            if (sName == null)
                throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "OMSslServerStream");

            // Both strong modes need at least one client name to compare against. OM_PASS_NONE
            // accepts null names, and any other flag is rejected with the BAD_PORT code.
            if ((iAuthFlag == OMTags.OM_PASS_STRONG) || (iAuthFlag == OMTags.OM_PASS_STRONG_COMPATIBILITY))
            {
                if ((asAuthNames == null) || (asAuthNames.Length == 0))
                    throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "OMSslServerStream");
            }
            else if (iAuthFlag != OMTags.OM_PASS_NONE)
                throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "OMSslServerStream");

            initSslServerStream(oSock, asAuthNames, sName, iAuthFlag, sCertFile, iEncoding);
        }
		//////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////
		// protected/friendly methods
		//

        /// <summary>
        /// Creates a server stream for the remote connection.
        /// </summary>
        /// <param name="asAuthNames">
        /// Array of strings depending upon the authentication scheme - ignored if no authentication required. Authentication does not always require client names, e.g., 
        /// smartcard.
        /// </param>
        /// <param name="sCertFile">the certificate file name</param>
        /// <param name="sName">the stream name</param>
        /// <param name="iAuthFlag">the authentication flag</param>
        /// <param name="iEncoding">the stream encoding</param>
        /// <exception cref="ArgumentException">Thrown when a parameter value is invalid.</exception>
        /// <exception cref="IOException">Thrown when an I/O error occurs.</exception>
        /// <since>1.1</since>
        protected internal virtual void initSslServerStream(Socket oSock, System.String[] asAuthNames, System.String sName, int iAuthFlag, System.String sCertFile, int iEncoding)
        {
            System.Net.Security.SslStream oSslStrm = null;
            System.String[] asNames = null;

            try
            {
                PRO_oSocket = oSock;

                // The certificate file is opened with an empty password and its key is put in the
                // user key set. A bad or unreadable file raises CryptographicException, which the
                // catch below rethrows unchanged after closing the stream.
                PRO_oCert = new X509Certificate2(sCertFile, "", X509KeyStorageFlags.UserKeySet);
                oSslStrm = new System.Net.Security.SslStream(new System.Net.Sockets.NetworkStream(PRO_oSocket), false);
                // The handshake presents only the server certificate; this call does not ask the
                // client for a certificate.
                oSslStrm.AuthenticateAsServer(PRO_oCert);
                OMsetName(sName);

                // The encoding is checked only after the handshake, so a bad value is found after
                // a full TLS negotiation has already taken place.
                if ((iEncoding != OMTags.OM_ENCODE_FASTBIN) && (iEncoding != OMTags.OM_ENCODE_PLAIN) && (iEncoding != OMTags.OM_ENCODE_COMPRSD))
                    throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "initServerStream");
                initEncoding(iEncoding);
                initOMRawStream(new System.IO.StreamReader(oSslStrm), new System.IO.StreamWriter(oSslStrm));
                setAddresses((IPEndPoint)PRO_oSocket.LocalEndPoint,
                    ((IPEndPoint)(PRO_oSocket.RemoteEndPoint)));
                // The local port is read here so that the compatibility mode can build host:port
                // names from it.
                int iPort = ((IPEndPoint)PRO_oSocket.LocalEndPoint).Port;

                if (iAuthFlag != OMTags.OM_PASS_NONE)
                {
                    if (iAuthFlag == OMTags.OM_PASS_STRONG_COMPATIBILITY)
                    {
						int actualLen = 0;
                        int protLen = asAuthNames.Length;
                        // Two extra slots hold the local host name and the local address, each
                        // followed by the port. For names {"a","b"} and port 5000 the list becomes
                        // a, b, name:5000, address:5000.
                        asNames = new System.String[protLen + 2];
                        for (int i = 0; i < protLen; i++) {
							asNames[actualLen] = asAuthNames[i];
							actualLen++;
						}
						asNames[actualLen] = OMMisc.OMgetHostName() + ":" + iPort;
                        asNames[actualLen + 1] = OMMisc.OMgetHostAddress() + ":" + iPort;
                    }
                    else if (iAuthFlag == OMTags.OM_PASS_STRONG)
                    {
                        asNames = asAuthNames;
                    }

                    // The client must send its auth request first. A verdict is written back
                    // either way, and on a mismatch the stream is then closed.
                    if (OMMisc.OMverifyAuthRequest(OMgetMessage(), asNames))
                        OMputMessage(OMMisc.OMcreateAuthResponse(true));
                    else
                    {
                        OMputMessage(OMMisc.OMcreateAuthResponse(false));
                        extinguish();
                        throw OMErrors.OMcreate(OMErrors.RENEGOTIATION_FAILED, this, "initSslServerStream");
                    }
                }
            }
            catch (ArgumentException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "initSslServerStream");
            }
            catch (IOException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "initSslServerStream");
            }
            catch (AuthenticationException)
            {
                extinguish();
                throw;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                extinguish();
                throw;
            }
            catch (OMException ex)
            {
                // An OM error whose first code is RENEGOTIATION_FAILED gets a negative auth
                // response sent before closing, as long as the socket field is still set. Every OM
                // error is closed and rethrown with an added code.
                if (ex.OMgetFirstError() == OMErrors.RENEGOTIATION_FAILED && PRO_oSocket != null)
                    OMputMessage(OMMisc.OMcreateAuthResponse(false));
                extinguish();
                throw OMErrors.OMappend(ex, 1011, this, "initSslServerStream");
            }
        }
		//////////////////////////////////////////////////////////////
    }
}
