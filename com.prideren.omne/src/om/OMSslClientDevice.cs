/*
 * Builds a client device that talks to one server over an SSL client stream. The constructor
 * registers the device with the base class as an SSL client device, then runs initSslClientDevice.
 * That method resolves the server name and optional proxy name and opens an OMSslClientStream with
 * the certificate file and name from the device info. It then wraps the stream in an output device
 * and an input device that share one rendezvous before OMopenIO starts them. If a step throws
 * OMException, the device info is set to the error state and extinguish closes whatever was
 * already built.
 */
using System;
using System;
namespace com.prideren.omne.om
{
  using com.prideren.omne;

  /// <summary>
  /// OMSslClientDevice is a client of a request/response service.  It is 
  /// initialized with an address of a server, and builds a connection 
  /// to that server for business. 
  /// </summary>
  ///
  /// <seealso cref="OMClientStream"> </seealso>
  /// <seealso cref="OMIODevice"> </seealso>
  /// <seealso cref="OMDevice"> </seealso>
  public class OMSslClientDevice : OMIODevice
  {
    protected internal OMSslClientStream PRO_oClientStream; // client stream

    /// <summary>
    /// This constructs an OMSslClientDevice connected to the given physical name.
    /// </summary>
    protected internal OMSslClientDevice(string sName, string sPhysicalName, string sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, object oContext, OMNotifier oController, OMSslDeviceInfo oDeviceInfo, int iEncoding) : base(OMTags.OM_SSL_CLIENT_DEVICE, sName, sPhysicalName, oCallback, oController, oContext)
    {
      initSslClientDevice(sName, sPhysicalName, sProxyAddr, oCallback, oFinishOpen, oContext, oDeviceInfo, iEncoding);
    } // constructor

    //
    // OMpreNotify
    //
    public override void OMpreNotify(string sDeviceName)
    {
      try {
        // Input on the stream is stopped first, and any failure is ignored so the base
        // notification always runs.
        PRO_oClientStream.OMstopInput();

      }
      catch (Exception) {};
      base.OMpreNotify(sDeviceName);
    } // method OMpreNotify

    //
    // set client stream
    //
    protected internal virtual void setClientStream(OMSslClientStream oStream)
    {
      if (oStream == null) {
        throw OMErrors.OMcreate(OMStat.OM_INV_OBJ, this, "setClientStream");
      }
      PRO_oClientStream = oStream;
    } // method setClientStream

    //
    // initialization
    //
    protected internal virtual void initSslClientDevice(string sName, string sPhysicalName, string sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, object oContext, OMSslDeviceInfo oDeviceInfo, int iEncoding)
    {
      if (oDeviceInfo == null) {
        throw OMErrors.OMcreate(OMStat.OM_INV_OBJ, this, "initSslClientDevice");
      }
      try {
        OMResolver oResolver;
        OMAddress oLoc, oProxy;
        OMRendezvous oRvd;
        oRvd = new OMRendezvous();
        // Resolver scoped by the device info's env key; its time offsets are copied into the
        // device info right after the lookup, before the result is checked for null.
        oResolver = new OMResolver(oDeviceInfo.OMgetEnvKey());
        oLoc = oResolver.OMresolveAddr(sPhysicalName);
        oDeviceInfo.PRO_iTimeOffSets = oResolver.OMtimeOffsets();
        oDeviceInfo.PRO_dTimeOffSet = oResolver.OMtimeOffset();
        if (oLoc == null) {
          throw OMErrors.OMcreate(OMStat.OM_NO_ADDR_INFO, this, "initSslClientDevice");
        }
        string sHost;
        // Uses the resolved numeric address if present, otherwise falls back to the host name.
        if (oLoc.OMgetAddress() == null) {
          sHost = oLoc.OMgetHost();
        }
        else {
          sHost = oLoc.OMgetAddress();
        }
        string sProxyHost;
        int iProxyPort;
        // Without a proxy address, the stream gets a null proxy host and port zero.
        if (sProxyAddr != null) {
          oProxy = oResolver.OMresolveAddr(sProxyAddr);
          if (oProxy == null) {
            throw OMErrors.OMcreate(OMStat.OM_NO_ADDR_INFO, this, "initSslClientDevice");
          }
          if (oProxy.OMgetAddress() == null) {
            sProxyHost = oProxy.OMgetHost();
            iProxyPort = oProxy.OMgetPort();
          }
          else {
            sProxyHost = oProxy.OMgetAddress();
            iProxyPort = oProxy.OMgetPort();
          }
        }
        else {
          sProxyHost = null;
          iProxyPort = 0;
        }
        // Set before the stream is built, so a failure from here on moves the info from IOINIT to
        // ERROR.
        oDeviceInfo.OMsetState(OMDeviceInfo.OM_DVINFO_IOINIT);
        PRO_oClientStream = new OMSslClientStream(sHost, oLoc.OMgetPort(), sProxyHost, iProxyPort, sName, oLoc.OMgetName(), OMTags.OM_AUTH_DFLT, iEncoding, oDeviceInfo.OMgetCertFile(), oDeviceInfo.OMgetCertName());
        // Both devices share the client stream and the rendezvous oRvd, which OMopenIO also
        // receives.
        PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oClientStream, this, oDeviceInfo, oRvd, true);
        PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oClientStream, this, oDeviceInfo, oRvd, true, true);
        OMopenIO(oDeviceInfo, oFinishOpen, oRvd, oContext);
      }
      catch (OMException e) {
        oDeviceInfo.OMsetState(OMDeviceInfo.OM_DVINFO_ERROR);
        extinguish();
        // Rethrown with OM_DV_INIT_FAIL appended to the caught error.
        throw OMErrors.OMappend(e, OMStat.OM_DV_INIT_FAIL, this, "initSslClientDevice");
      }
    } // method initSslClientDevice

    protected internal override void triggerRelease()
    {
      try {
        // Release is requested by queuing a destroy request; an OMException from queuing is
        // ignored.
        OMqueueMessage(OMMisc.OMcreateDestroyRequest());
      }
      catch (OMException) {
      }
    } // method triggerRelease

    /// <summary>
    /// Closes the input device, the output device and then the stream, each in its own try, so an
    /// exception in one still lets the later closes run. Clearing the stream field makes a second
    /// call skip the stream close.
    /// </summary>
    protected internal virtual void extinguish()
    {
      try {
        PRO_oInputDevice.OMclose();
      }
      catch (Exception) {};

      try {
        PRO_oOutputDevice.OMclose();
      }
      catch (Exception) {};

      try {
        if (PRO_oClientStream != null) {
          PRO_oClientStream.OMcloseStream();
          PRO_oClientStream = null;
        }
      }
      catch (Exception) {};

    } // method extinguish
  } // class OMSslClientDevice
} // namespace
