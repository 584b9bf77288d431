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
    /// Class representing an SSL/TLS network client stream.
    /// </summary>
    public class OMSslClientStream : OMStream
	{


        //////////////////////////////////////////////////////////////
        // protected fields
        //
	
        protected internal Socket    PRO_oSocket;
	
        protected internal X509CertificateCollection    PRO_oCerts;
	
        protected internal String                       PRO_sSubject;
        //////////////////////////////////////////////////////////////


        //////////////////////////////////////////////////////////////
        // constructors
        //
    
        /// <summary>
        /// Construct an instance of the class <code>OMSslClientStream</code>.
        /// </summary>
        /// <param name="sHostName">the name of the host to connect.</param>
        /// <param name="iPort">the port to which to connect. Must be in the interval [0,65535].</param>
        /// <param name="sProxyHost">the host name of the proxy server or null if none.</param>
        /// <param name="iProxyPort">the proxy server port, in the interval [0, 65535], used if the <code>sProxy</code> parameter is not null</param>
        /// <param name="sName">the stream name</param>
        /// <param name="sAuthName">the string to be sent to the server to request client authentication; ignored if 
        /// <code>iAuthFlag</code> is <code>OMAuth.PASS_NONE</code>, in which case it may be null.</param> 
        /// <param name="iAuthFlag">the client authentication flag</param>
        /// <param name="iEncoding">the stream encoding</param>
        /// <param name="sCertFile">the client certificate file or null if one is not required by the server.
        /// Because server certificates can be easily forged anyone could connect to the server pretending to be 
        /// you. Thus, if <code>sCertFile</code> is null, the value of the <code>iAuthFlag</code> should be 
        /// <code>OMTags.PASS_NONE</code>. The client certificate file (PKCS#12 format including all extra CA 
        /// certs) should be provided to enable client authentication.
        /// </param>
        /// <param name="sCertName">expected authenticated peer name, as specified in the server certificate stored
        /// in its certificate file. If a certificate file is specified, this field cannot be null and must match the
        /// SubjectName (CN) in the server's certificate file.</param>
        /// <exception cref="OMException">Thrown when a communication or other error occurs.</exception>
        /// <exception cref="ArgumentException">Thrown when a parameter value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown when a parameter is <code>"null"</code> when it cannot be.</exception>
        /// <exception cref="System.Net.Sockets.SocketException">Thrown when a communication error occurs.</exception>
        /// <exception cref="IOException">Thrown when an I/O error occurs.</exception>
        /// <seealso cref="OMMisc.OMcreateAuthRequest"/>
        /// <seealso cref="OMMisc.OMverifyAuthResponse"/>
        /// <seealso cref="OMTags.OM_PASS_NORMAL"/>
        /// <seealso cref="OMTags.OM_PASS_NONE"/>
        /// <since>1.1</since>
        public OMSslClientStream(System.String sHostName, int iPort, System.String sProxyHost, int 
            iProxyPort, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding, System.String 
            sCertFile, System.String sCertName) : base()
        {
            if ((sHostName == null) || (sName == null) || (sCertName == null))
                throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "OMSslClientStream");
            if (iPort < 0 || iPort > 65535)
                throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "OMSslClientStream");
            if (sProxyHost != null)
                if ((iProxyPort < 0) || (iProxyPort > 65535))
                    throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "OMSslClientStream");

            if (iAuthFlag == OMTags.OM_PASS_NORMAL)
            {
                if (sAuthName == null)
                    throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "OMSslClientStream");
            }
            else if (iAuthFlag != OMTags.OM_PASS_NONE)
                throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "OMSslClientStream");
		
            PRO_sSubject = sCertName;
            try
            {		
                SslCnnctTask rtCnnct;
                long lTimeOut;
                if ((lTimeOut = timeOutRequired()) > 0)
                {
                    if (OMMisc.OMisInHostsBlackList(sHostName))
                        throw OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "OMSslClientStream");
                    rtCnnct = new SslCnnctTask(sHostName, iPort, sProxyHost, iProxyPort, sCertFile, this);
                    if ((PRO_oSocket = rtCnnct.runTask(lTimeOut)) == null)
                    {
                        if (rtCnnct.timedOut())
                            OMMisc.OMaddToHostsBlackList(sHostName);
                        throw OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "initClientStream");
                    }
                }
                else
                {
                    PRO_oSocket = createSocket(sHostName, iPort, sProxyHost, iProxyPort, sCertFile);
                }
                initSslClientStream(sName, sAuthName, iAuthFlag, iEncoding);
            }
            catch (OMException ex)
            {
                throw OMErrors.OMappend(ex, OMErrors.CONN_GROUP_ERROR, this, "OMSslClientStream");
            }
        }
		//////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////
		// public methods
		//

        /// <summary>
        /// Close the stream.
        /// This method does nothing if the stream is already closed.
        /// </summary>
        /// <exception cref="OMException">Thrown when a communication or other error occurs.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when there is a reference to an object whose reference count 
        /// has reached zero.</exception>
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
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMcloseStream");
            }
            catch (System.ObjectDisposedException)
            {
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMcloseStream");
            }
        }

	
        /// <summary>
        /// Disable the receiver end.
        /// This method does nothing if the socket of this stream is already closed.
        /// </summary>
        /// <exception cref="OMException">Thrown when a communication or other error occurs.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when there is a reference to an object whose reference count 
        /// has reached zero.</exception>
        public virtual  void  OMstopInput()
		{
			try
			{
				if (PRO_oSocket != null)
					PRO_oSocket.Shutdown(System.Net.Sockets.SocketShutdown.Receive);
			}
			catch (SocketException)
			{
				throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMstopInput");
			}
			catch (System.ObjectDisposedException)
			{
				throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMstopInput");
			}
		}


        /// <summary>
        /// Disable the sender end.
        /// This method does nothing if the socket of this stream is already closed.
        /// </summary>
        /// <exception cref="OMException">Thrown when a communication or other error occurs.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when there is a reference to an object whose reference count 
        /// has reached zero.</exception>
        public virtual  void  OMstopOutput()
		{
			try
			{
				if (PRO_oSocket != null)
					PRO_oSocket.Shutdown(System.Net.Sockets.SocketShutdown.Send);
			}
			catch (SocketException)
			{
				throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMstopOutput");
			}
			catch (System.ObjectDisposedException)
			{
				throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMstopOutput");
			}
		}
		//////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////
		// protected/friendly methods
		//

        /// <summary>
        /// Negotiate with a proxy the server to connect to the target host.
        /// </summary>
        /// <seealso cref="OMHttp"/>
        protected void connectProxy(Socket oSocket, System.String sHost, int iPort)
        {
            OMHttp bfHttp;
            OMByteBuffer bfRes = new OMByteBuffer(128);
            Stream bfProxyOut;
            String sProxyOut = (bfHttp = new OMHttp()).OMgetProxyRqHdr(sHost, iPort);

            bfProxyOut = new NetworkStream(oSocket);

            /* send request */
			byte [] bufReq = new byte[sProxyOut.Length];
			for (int i = 0, len = sProxyOut.Length; i < len; i++)
				bufReq[i] = (byte) sProxyOut[i];
            
			bfProxyOut.Write(bufReq, 0, bufReq.Length);
            
            /* wait for reply */
            do
            {
                int bufLen, physLen, cnt;
				String sResp;
				String code;
                if ((bufLen = bfRes.OMgetCurLen()) == (physLen = bfRes.OMgetPhysLen()))
                {
                    bfRes.OMgrow(128);
                    physLen = bfRes.OMgetPhysLen();
                }
                
				if ((cnt = bfProxyOut.Read(bfRes.OMgetData(), bufLen, physLen - bufLen)) == 0)
                    throw (new IOException());
                
                bfRes.OMsetCurLen(bufLen + cnt);
				sResp = bfRes.OMgetDataString();
                if (bfHttp.OMcheckProxyRp(sResp))
                    return;

                if ((code = bfHttp.OMgetCode()) == null || code.CompareTo("200") == 0)
                    continue;
                
                /* tunnelling call failed */
                throw (new IOException());
            }
            while (true);
        }

	 
        /// <summary>
        /// Create a rendezvous socket.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when a parameter value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown when a parameter is <code>"null"</code> when it cannot be.</exception>
        /// <exception cref="System.Net.Sockets.SocketException">Thrown when a communication error occurs.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when there is a reference to an object whose reference count 
        /// has reached zero.</exception>
        /// <exception cref="IOException">Thrown when an I/O error occurs.</exception>
        /// <param name="sHost">the name of the host to connect.</param>
        /// <param name="iPort">the port to which to connect.</param>
        /// <param name="sProxy">the host name of the proxy server or null if none.</param>
        /// <param name="iProxyPort">the proxy server port used if the <code>sProxy</code> parameter is not null</param>
        /// <param name="sCertFile">file containing client certificates</param>
        /// <since>1.1</since>
        protected internal virtual Socket createSocket(System.String sHost, int iPort, System.String sProxy, int iProxyPort, System.String sCertFile)
        {
            Socket oSocket = null;

            try
            {
                oSocket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                if (sProxy != null)
                {
                    oSocket.Connect(sProxy, iProxyPort);						
                    connectProxy(oSocket, sHost, iPort);
                }
                else 
                {
                    oSocket.Connect(sHost, iPort);
                }
            }
            catch (SocketException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "initClientStream");
            }
            catch (ArgumentException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "initClientStream");
            }
            catch (ObjectDisposedException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "initClientStream");
            }
            catch (System.IO.IOException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CONNECT_ERROR, this, "initClientStream");
            }
            try
            {
                PRO_oCerts = new X509CertificateCollection();
				if (sCertFile != null)
				{
					X509Certificate2 cert = new X509Certificate2(sCertFile, "", X509KeyStorageFlags.UserKeySet);

					PRO_oCerts.Add(cert);
				}
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "createSocket");
            }
            catch (ArgumentNullException)
                {
                    throw OMErrors.OMcreate(OMErrors.ILLEGAL_ARG, this, "createSocket");
                }
			catch (System.IO.IOException)
			{
				extinguish();
				throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "createSocket");
			}
            return oSocket;
        }

	 
        /// <summary>
        /// Initialize the <code>OMSslClientStream</code>.
        /// </summary>
        /// <param name="sName">the stream name</param>
        /// <param name="sAuthName">the string to be sent to the server to request client authentication; ignored if 
        /// <code>iAuthFlag</code> is <code>OMAuth.PASS_NONE</code>, in which case it may be null.</param> 
        /// <param name="iAuthFlag">the client authentication flag</param>
        /// <param name="iEncoding">the stream encoding</param>
        /// <exception cref="ArgumentException">Thrown when a parameter value is invalid.</exception>
        /// <exception cref="IOException">Thrown when an I/O error occurs.</exception>
        /// <since>1.1</since>
        protected internal virtual void initSslClientStream(System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
        {
            System.Net.Security.SslStream oSslStrm = null;

            System.Security.Authentication.SslProtocols oSslProtocols = System.Security.Authentication.SslProtocols.None;            

            try
            {
                oSslStrm = new System.Net.Security.SslStream(new System.Net.Sockets.NetworkStream(PRO_oSocket), false, new RemoteCertificateValidationCallback(validate));
                oSslStrm.AuthenticateAsClient(PRO_sSubject, PRO_oCerts, oSslProtocols, true);
                OMsetName(sName);
			
                if ((iEncoding != OMTags.OM_ENCODE_FASTBIN) && (iEncoding != OMTags.OM_ENCODE_PLAIN) && (iEncoding != OMTags.OM_ENCODE_COMPRSD))
                    throw OMErrors.OMcreate(OMErrors.BAD_PORT, this, "initSslClientStream");
                initEncoding(iEncoding);
                initOMRawStream(new System.IO.StreamReader(oSslStrm), new System.IO.StreamWriter(oSslStrm));
                setAddresses((IPEndPoint)PRO_oSocket.LocalEndPoint, ((IPEndPoint)(PRO_oSocket.RemoteEndPoint)));
                if (iAuthFlag == OMTags.OM_PASS_NORMAL)
                {
                    if (iEncoding == OMTags.OM_ENCODE_FASTBIN)
                    {
                        putMsgNoLoc(OMMisc.OMcreateAuthRequest(sAuthName));
                        if (!OMMisc.OMverifyAuthResponse(getMsgNoLoc()))
                            throw OMErrors.OMcreate(OMErrors.RENEGOTIATION_FAILED, this, "initClientStream");
                    }
                    else
                    {
                        OMputMessage(OMMisc.OMcreateAuthRequest(sAuthName));
                        if (!OMMisc.OMverifyAuthResponse(OMgetMessage()))
                            throw OMErrors.OMcreate(OMErrors.RENEGOTIATION_FAILED, this, "initClientStream");
                    }
			
                }
            }
            catch (ArgumentException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMSslClientStream");
            }
            catch (IOException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.CLOSE_ERROR, this, "OMSslClientStream");
            }
            catch (AuthenticationException)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.RENEGOTIATION_FAILED, this, "OMSslClientStream");
            }
            catch (OMException ex)
            {
                extinguish();
                throw ex;
            }
        }
		//////////////////////////////////////////////////////////////


        //////////////////////////////////////////////////////////////
        // internal methods
        //

        protected internal bool validate(System.Object oSender, X509Certificate oCert, X509Chain oChain, SslPolicyErrors oErrors)
        {
            string[] asNames;
            string sCname, sEntry;
            char[] cSplit = { ',' };

            bool bTrusted = false;
            X509Certificate2 oTmpCert;

            bool bTrace = false;
            if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION"))
            {
                OMMisc.OMtrace("\n<Certificate>\n" + oCert);
                OMMisc.OMtrace("\nCert chain\n");
                dumpChain(oChain);
                OMMisc.OMtrace("\nPolicy errors -> " + oErrors);
                bTrace = true;
            }

            sCname = new X509Certificate2(oCert).GetNameInfo(X509NameType.SimpleName, false);
            sEntry = (sCname != null) ? sCname : "";
            if (bTrace)
                OMMisc.OMtrace("certificate common name " + sEntry);

            asNames = PRO_sSubject.Split(cSplit);

            if ((asNames == null) || (asNames.Length == 0))
            {
                asNames = new string[1];
                asNames[0] = PRO_sSubject;
            }

            for (int i = 0 ; i < asNames.Length ; i++)
            {
                if (asNames[i].CompareTo(sEntry) == 0)
                {
                    if (bTrace)
                        OMMisc.OMtrace("subject " + asNames[i] + " matches");
                    bTrusted = true;
                    break;
                }
            }

            if (!bTrusted)
            {
                if (bTrace)
                    OMMisc.OMtrace("subject does not match cert CN " + sEntry);
                return false;
            }

            if ((oErrors == SslPolicyErrors.None) || (oErrors == SslPolicyErrors.RemoteCertificateNameMismatch))
                return true;

            if ((oErrors == SslPolicyErrors.RemoteCertificateChainErrors) && (oChain.ChainPolicy.RevocationMode != X509RevocationMode.Offline))
            {
                if (bTrace)
                    OMMisc.OMtrace("attempting to build trust chain without revocation check...");

                // In Java when the certificate is loaded from a .jks file the corresponding X509Certificate2
                // has a private key bun no public key. To be able to build a trust chain without a rivocation check,
                // must reconstruct an X509Certificate2 from the certificate...

                oTmpCert = new X509Certificate2(oCert);
                X509Chain oTmpChain = new X509Chain();
                oTmpChain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreEndRevocationUnknown;
                oTmpChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
                oTmpChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreRootRevocationUnknown;

                if (oTmpChain.Build(oTmpCert))
                {
                    if (bTrace)
                    {
                        OMMisc.OMtrace("succeeded to build trust chain");
                    }
                    return true;
                }
                else
                {
                    if (bTrace)
                        OMMisc.OMtrace("failed to build trust chain");
                }
            }

            return false;
        }


        protected internal void dumpChain(X509Chain ch)
        {
            OMMisc.OMtrace("         Chain revocation flag : " + ch.ChainPolicy.RevocationFlag);
            OMMisc.OMtrace("         Chain revocation mode : " + ch.ChainPolicy.RevocationMode);
            OMMisc.OMtrace("       Chain verification flag : " + ch.ChainPolicy.VerificationFlags);
            OMMisc.OMtrace("       Chain verification time : " + ch.ChainPolicy.VerificationTime);
            OMMisc.OMtrace("           Chain status length : " + ch.ChainStatus.Length);
            OMMisc.OMtrace("Chain application policy count : " + ch.ChainPolicy.ApplicationPolicy.Count);
            OMMisc.OMtrace("Chain certificate policy count : " + ch.ChainPolicy.CertificatePolicy.Count);

            OMMisc.OMtrace("Chain Element Information");
            OMMisc.OMtrace("      Number of chain elements : " + ch.ChainElements.Count);
            foreach (X509ChainElement element in ch.ChainElements)
            {
                OMMisc.OMtrace("            Element issuer name : " + element.Certificate.Issuer);
                OMMisc.OMtrace("Element certificate valid until : " + element.Certificate.NotAfter);
                OMMisc.OMtrace("   Element certificate is valid : " + element.Certificate.Verify());
                OMMisc.OMtrace("    Element error status length : " + element.ChainElementStatus.Length);
                OMMisc.OMtrace("            Element information : " + element.Information);
                OMMisc.OMtrace("   Number of element extensions : " + element.Certificate.Extensions.Count);

                if (ch.ChainStatus.Length > 1)
                {
                    for (int index = 0; index < element.ChainElementStatus.Length; index++)
                    {
                        OMMisc.OMtrace(element.ChainElementStatus[index].Status.ToString());
                        OMMisc.OMtrace(element.ChainElementStatus[index].StatusInformation);
                    }
                }
            }
        }
        
        /// <summary>
        /// Shutdown all streams and release all resources.
        /// </summary>
        protected internal virtual void extinguish()
        {
            try
            {
                OMcloseStream();
            }
            catch (System.Exception)
            {
            }
        }

        private System.String getCanonicalName(System.String sName, bool bTrace)
        {
            // split certificate into components
            char[] cSplit1 = { ',' };
            char[] cSplit2 = { '=' };
            String[] asComponents = sName.Split(cSplit1);

            if (bTrace)
            {
                foreach (String sComponent in asComponents)
                    OMMisc.OMtrace("certificate component " + sComponent);
            }
            // analyse the components
            foreach (String sComponent in asComponents)
            {
                String[] asParts = sComponent.Split(cSplit2);
                if ((asParts.Length == 2) && (asParts[0].Trim().CompareTo("CN") == 0))
                    return asParts[1];
            }

            return "";
        }
		//////////////////////////////////////////////////////////////

    }
}
