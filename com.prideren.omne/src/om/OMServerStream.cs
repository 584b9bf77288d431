using System;
using System;
using System.Net;
using System.Net.Sockets;
namespace com.prideren.omne.om
{

  /// <summary>
  /// OMServerStream is a connection-oriented, reliable service provided 
  /// over a raw, untyped TCP stream. This service is a trusted server stream.  
  /// OMServerStream is initialized with a socket that is connected to a peer.  
  /// 
  /// OMServerStream encapsulates 3 things in one: 
  ///  --  the notion of a TCP/IP socket
  ///  --  the notion of a serial port
  ///  --  the notion of an input and output iostream
  /// Each OMServerStream is also bufferend using OMStreamChannel.  There are actually
  /// 4 buffers allocated: one in OMIStream used to store the message sent by the
  /// client, one in OMOStream used to store the message being formed, and two  
  /// buffers used by OMStreamChannel.  The close() method will terminate all four
  /// objects.  This will terminate, in order, the StreamChannel, the OMServerStream, 
  /// the TCP socket, and the serial port. 
  /// </summary>
  ///
  /// <seealso cref="OMClientStream"> </seealso>
  /// <seealso cref="isys.OMStream"> </seealso>
  public class OMServerStream : OMStream
  {
    protected internal System.Net.Sockets.Socket PRO_oSocket; // socket

    /// <summary>
    /// Unauthenticated form; only a null socket is rejected here.
    /// </summary>
    public OMServerStream(System.Net.Sockets.Socket oSock, string sName, int iEncoding)
    {
      if (oSock == null) {
        throw OMErrors.OMcreate(OMStat.OM_INV_OBJ, this, "OMServerStream");
      }
      initServerStream(oSock, null, sName, OMTags.OM_AUTH_NONE, iEncoding);
    } // constructor

    /// <summary>
    /// ADD and MERGE need at least one name; any flag other than those and NONE is rejected before
    /// the socket is touched.
    /// </summary>
    public OMServerStream(System.Net.Sockets.Socket oSock, string[] asAuthNames, string sName, int iAuthFlag, int iEncoding)
    {
      if (sName == null) {
        throw OMErrors.OMcreate(OMStat.OM_INV_OBJ, this, "OMServerStream");
      }
      if ((iAuthFlag == OMTags.OM_AUTH_ADD) || (iAuthFlag == OMTags.OM_AUTH_MERGE)) {
        if (asAuthNames == null || asAuthNames.Length == 0) {
          throw OMErrors.OMcreate(OMStat.OM_INV_OBJ, this, "OMServerStream");
        }
      }
      else if (iAuthFlag != OMTags.OM_AUTH_NONE) {
        throw OMErrors.OMcreate(OMStat.OM_INV_ARG, this, "OMServerStream");
      }
      initServerStream(oSock, asAuthNames, sName, iAuthFlag, iEncoding);
    } // constructor

    protected internal OMServerStream()
    {
    } // constructor

    public System.Net.Sockets.Socket getSocket()
    {
      return PRO_oSocket;
    } // method getSocket

    //
    // OMcloseStream
    //
    public override void OMcloseStream()
    {
      try {
        if (PRO_oSocket != null) {
          PRO_oSocket.Close();
          PRO_oSocket = null;
        }
      }
      catch (System.IO.IOException) {
        throw OMErrors.OMcreate(OMStat.OM_NET_FAIL, this, "OMcloseStream");
      }
    } // method OMcloseStream

    //
    // initialize server stream
    //
    // to be overriden by subclasses for different stream types
    //
    protected internal virtual void initServerStream(System.Net.Sockets.Socket oSock, string[] asAuthNames, string sName, int iAuthFlag, int iEncoding)
    {
      System.Net.Sockets.NetworkStream oNetStream = null;
      string[] asNames = null;
      System.Net.IPEndPoint iep = null;
      try {
        PRO_oSocket = oSock;
        oNetStream = new System.Net.Sockets.NetworkStream(PRO_oSocket);
        OMsetName(sName);

        // Checked after the stream is created and named, so a bad encoding goes through the
        // OMException path and still closes the socket.
        if (iEncoding != OMTags.OM_ENCODED_BIN && iEncoding != OMTags.OM_ENCODED_VER && iEncoding != OMTags.OM_ENCODED_UNI) {
          throw OMErrors.OMcreate(OMStat.OM_INV_ARG, this, "initServerStream");
        }
        initEncoding(iEncoding);

        initOMRawStream(new System.IO.StreamReader(oNetStream), new System.IO.StreamWriter(oNetStream));
        setAddresses((System.Net.IPEndPoint)PRO_oSocket.LocalEndPoint, (System.Net.IPEndPoint)PRO_oSocket.RemoteEndPoint);

        // Fix for retrieving local machine and local machine host not working
        // under DOT NET framework since there is no direct Java equivalent
        iep = (System.Net.IPEndPoint)PRO_oSocket.LocalEndPoint;
        int iPort = iep.Port;
        // MERGE adds three names for this endpoint, built from the host name, the socket address
        // and the host address, each with the local port, to the caller's names; two given names
        // give a five-entry list.
        if (iAuthFlag != OMTags.OM_AUTH_NONE) {
          if (iAuthFlag == OMTags.OM_AUTH_MERGE) {
            int iTmp = asAuthNames.Length;
            asNames = new string[iTmp + 3];
            for (int i = 0; i < iTmp; i++) {
              asNames[i] = asAuthNames[i];
            }
            asNames[iTmp] = OMMisc.OMgetHostName() + ":" + iPort.ToString();
            asNames[iTmp + 1] = iep.Address.ToString() + ":" + iPort.ToString();
            asNames[iTmp + 2] = OMMisc.OMgetHostAddress() + ":" + iPort.ToString();
          }
          else if (iAuthFlag == OMTags.OM_AUTH_ADD) {
            asNames = asAuthNames;
          }
          // Reads the peer's first message as the auth request; the reply is always sent before a
          // failure closes the socket.
          if (OMMisc.OMverifyAuthRequest(OMgetMessage(), asNames)) {
            OMputMessage(OMMisc.OMcreateAuthResponse(true));
          }
          else {
            OMputMessage(OMMisc.OMcreateAuthResponse(false));
            extinguish();
            throw OMErrors.OMcreate(OMStat.OM_AUTH_FAIL, this, "initServerStream");
          }
        }
      }
      catch (System.ArgumentException) {
        extinguish();
        throw OMErrors.OMcreate(OMStat.OM_NET_FAIL, this, "initServerStream");
      }
      catch (System.IO.IOException) {
        extinguish();
        throw OMErrors.OMcreate(OMStat.OM_NET_FAIL, this, "initServerStream");
      }
      catch (OMException e) {
        if (e.OMgetFirstError() == OMStat.OM_AUTH_FAIL && PRO_oSocket != null) {
          // Sends a rejection only for an auth failure raised while the socket is still open,
          // so the peer receives a single negative response.
          OMputMessage(OMMisc.OMcreateAuthResponse(false));
        }
        extinguish();
        throw OMErrors.OMappend(e, OMStat.OM_AUTH_REJECT, this, "initServerStream");
      }
    } // method initServerStream

    //
    // College all memories used by this stream
    //
    protected internal virtual void extinguish()
    {
      try {
        OMcloseStream();

      }
      catch (Exception) {};

    } // method extinguish		
  } // class OMServerStream
} // namespace
