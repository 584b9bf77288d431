/*
 * Hub side of the link. The constructor registers four callback classes, then adds, opens and
 * enables a connector on an address and port, with the hub itself as the context for every
 * callback. For each accepted connection, the connector callback checks the device state and then
 * attaches, opens and enables a server stream. The open and close callbacks add or remove that
 * device's ZomboCon entry. The service callback handles show, set_name and send itself and passes
 * other sub-messages to the user callback through callZombo. Devices are indexed by device string
 * and, once they announce one, by name.
 */
using System;
using System.Collections;
using System.Text;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace zombo {

  /// <summary>
  /// Runs when the connector accepts a connection; oCtx is the ZomboHub given to OMaddConnector.
  /// </summary>
  public class
  zombocom_connector_cb : OMStdCnnctrCB {

    public zombocom_connector_cb() {}

    public override void
    OMcall(string sDv, OMServerStream oServer, object oCtx) {

      ZomboHub oHub = (ZomboHub) oCtx;

      string sSrvr = oServer.OMgetName();

      int iSt = 8;
      int iInpCmds = 3;
      // The server is attached only if the device is found in the given state; otherwise an error
      // with code 6 is thrown and nothing is added.
      if (this.PRO_oVerse.OMgetDeviceInState (sDv, iSt, iInpCmds, false) == null)   {
         throw OMErrors.OMcreate(6, this, "OMcall");
      }

      // These callback names must match the page refs registered in the ZomboHub constructor, and
      // oCtx is passed on so that the service and open/close callbacks also receive the hub.
      this.PRO_oVerse.OMaddServer(
		  sSrvr, sDv, PRO_sStreamEnc,
		  "callbacks_encyclopaedia", "zombocom_service_cb", "zombocom_finish_open_cb", null, "zombocom_start_close_cb", oCtx, OMTags.ADMIN_PRIORITY);

      this.PRO_oVerse.OMopenServer(sSrvr, oServer);

      this.PRO_oVerse.OMenableOutput(sSrvr);
      this.PRO_oVerse.OMenableInput(sSrvr);

    }
  }

  /// <summary>
  /// Runs once the server stream is open and records the device as a connection that has no name
  /// yet.
  /// </summary>
  public class
  zombocom_finish_open_cb : OMStdOpenCloseCB {

    public zombocom_finish_open_cb() {}

    public override void
    OMcall(string sDv, object oCtx) {

      ZomboHub oHub = (ZomboHub) oCtx;

      int iSt = 8;
      int iOutpCmds = 2;
      if (this.PRO_oVerse.OMgetDeviceInState (sDv, iSt, iOutpCmds, false) == null)   {
         throw OMErrors.OMcreate(6, this, "OMcall");
      }

      oHub.addZombo(sDv);
    }
  }

  /// <summary>
  /// Handles every sub-message of a received message, taking the operation name from field 0.
  /// </summary>
  public class
  zombocom_service_cb : OMStdStreamCB {

    public zombocom_service_cb() {}

    public override void
    OMcall(string sDv, OMMessage oMsg, object oCtx) {

      ZomboHub oHub = (ZomboHub) oCtx;

      OMNM oNm = new OMNM(oMsg);

      bool b =  oNm.OMfirst();
      while (b) {

        // A sub-message with an empty or unknown operation goes to the user callback, but only if
        // the device is known; see callZombo.
        string sOp = oNm.OMgetDataString(0, 0);
		if (!OMPage.empty(sOp)) {

		  if (sOp.CompareTo("zombocom_show") == 0) {
		    OMMisc.OMtrace(oHub.ToString());

		  } else if (sOp.CompareTo("zombocom_set_name") == 0) {
		    doSetName(oHub, sDv, oNm);

		  } else if (sOp.CompareTo("zombocom_send") == 0) {
		    doSend(oHub, oNm);

		  } else {
		    oHub.callZombo(sDv, oNm);
		  }
		} else {
		    oHub.callZombo(sDv, oNm);
		}
        b = oNm.OMnext();
      }
    }

    private void
    doSend(ZomboHub oHub, OMNM oNm) {

      // Forwards the message to the device named in field 10000; nothing is sent if that name is
      // empty or has not been announced.
      string sName = oNm.OMgetDataString(10000, 0);
      if (!OMPage.empty(sName)) {
        oHub.send(sName, oNm);
      }
    }

    private void
    doSetName(ZomboHub oHub, string sDv, OMNM oNm) {

      // An empty name is ignored, so the device keeps any name it had before.
      string sName = oNm.OMgetDataString(10000, 0);
      if (!OMPage.empty(sName)) {
        oHub.setName(sDv, sName);
      }
    }

  }

  /// <summary>
  /// Runs as a server stream starts closing and drops the device's entry along with its name
  /// mapping.
  /// </summary>
  public class
  zombocom_start_close_cb : OMStdOpenCloseCB {

    public zombocom_start_close_cb() {}

    public override void
    OMcall(string sDv, object oCtx) {

      ZomboHub oHub = (ZomboHub) oCtx;

      int iSt = 8;
      int iOutpCmds = 2;
      if (this.PRO_oVerse.OMgetDeviceInState (sDv, iSt, iOutpCmds, false) == null)   {
         throw OMErrors.OMcreate(6, this, "OMcall");
      }

      oHub.delZombo(sDv);
    }
  }

  public class
  ZomboHub : OMPrimal {

    public const string
    ZOMBOHUB_VERSION = "1.0.0.0";

    internal OMNEVerse _oVerse;

    internal string _sName;
    internal string _sAddr;
    internal ZomboCb _oCb;

    /// <summary>
    /// Both tables hold the same ZomboCon objects, one keyed by device string and one by announced
    /// name. They are synchronized tables, but every update that spans both also takes lock(this).
    /// </summary>
    internal IDictionary _oDvsByAddr;
    internal IDictionary _oDvsByName;

    /// <summary>
    /// Running totals shown by ToString; the current count is _oDvsByAddr.Count.
    /// </summary>
    internal int _iDvsAdded;
    internal int _iDvsRemoved;

    public
    ZomboHub(OMNEVerse oVerse, string sName, int iPort, ZomboCb oCb) : this(oVerse, sName, "127.0.0.1", iPort, oCb) { }

    public
    ZomboHub(OMNEVerse oVerse, string sName, string sAddr, int iPort, ZomboCb oCb) {

      _oVerse = oVerse;

      _sName = sName;
      _sAddr = sAddr + ":" + Convert.ToString(iPort);

      _oDvsByAddr = Hashtable.Synchronized(new Hashtable());
      _oDvsByName = Hashtable.Synchronized(new Hashtable());

      _oCb = oCb;

      // The four callback classes are registered by name in the zombo package, so the verse can
      // find them under the names used in OMaddConnector and OMaddServer.
      OMEnc oCbEnc = _oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");
      OMPageEnc oPrEnc = _oVerse.OMgetPageEnc("pages_encyclopaedia");

      oCbEnc.OMaddPackage("zombo");
      oPrEnc.OMaddPackage("zombo");

      oCbEnc.OMaddPageRef("zombocom_connector_cb");
      oCbEnc.OMaddPageRef("zombocom_service_cb");
      oCbEnc.OMaddPageRef("zombocom_finish_open_cb");
      oCbEnc.OMaddPageRef("zombocom_start_close_cb");

      _oVerse.OMaddConnector(_sName, _sAddr, null, "callbacks_encyclopaedia", "pages_encyclopaedia", "zombocom_connector_cb", "zombocom_service_cb", null, null, 1, this);

      _oVerse.OMopenConnector(_sName);
      _oVerse.OMenableConnector(_sName);

    }

    /// <summary>
    /// Does nothing if no device has announced sName.
    /// </summary>
    public void
    send(string sName, OMNM oNm) {

      lock (this) {

        OMByteBuffer oBb = oNm.OMwriteBuf();

        ZomboCon oCon = findByName(sName);
        if (oCon != null) {
          _oVerse.OMsendMessage(oCon._sServer, new OMMessage(oBb));
          oCon._iMsgsSent++;
        }
      }
    }

    /// <summary>
    /// Serialises the message once and sends it to each open device. A failure for one device is
    /// swallowed so the others still receive it. The return value counts successful sends: with 3
    /// devices and one failure it is 2.
    /// </summary>
    public int
    broadcast(OMNM oNm) {

      lock (this) {

        OMMessage oMsg = new OMMessage(oNm.OMwriteBuf());
        IEnumerator oDvs = _oDvsByAddr.Keys.GetEnumerator();
        int iSent = 0;

        while(oDvs.MoveNext()) {

          string sAddr = (string) oDvs.Current;
          ZomboCon oCon = (ZomboCon) _oDvsByAddr[sAddr];
          try {
            _oVerse.OMsendMessage(oCon._sServer, oMsg);
            oCon._iMsgsSent++;
            iSent++;
          } catch (OMException) {}
        }

        return iSent;
      }
    }

    public void
    sendRaw(string sName, byte[] ayArr) {

      lock (this) {

        OMNM oNm = new OMNM();

        ZomboCon oCon = findByName(sName);
        if (oCon != null) {
          oNm.OMaddData(OMFieldIds.MNM_BLOCK, ayArr);
          _oVerse.OMsendMessage(oCon._sServer, new OMMessage(oNm.OMwriteBuf()));
          oCon._iMsgsSent++;
        }
      }
    }

    public int
    broadcastRaw(byte[] ayArr) {

      lock (this) {

        IEnumerator oDvs = _oDvsByAddr.Keys.GetEnumerator();
        int iSent = 0;

        while(oDvs.MoveNext()) {

          string sAddr = (string) oDvs.Current;
          ZomboCon oCon = (ZomboCon) _oDvsByAddr[sAddr];
          try {
            // Unlike broadcast, a new message is built for each device.
            OMNM oNm = new OMNM();
            oNm.OMaddData(OMFieldIds.MNM_BLOCK, ayArr);
            _oVerse.OMsendMessage(oCon._sServer, new OMMessage(oNm.OMwriteBuf()));
            oCon._iMsgsSent++;
            iSent++;
          } catch (OMException) {}
        }

        return iSent;
      }
    }

    /// <summary>
    /// Returns one entry per open device, which is null for a device that has not announced a name.
    /// </summary>
    public IList
    listDevices() {

      lock (this) {

        IList oDevs = new ArrayList();
        IEnumerator oAdrs = _oDvsByAddr.Keys.GetEnumerator();

        while (oAdrs.MoveNext()) {
          string sAddr = (string) oAdrs.Current;
          ZomboCon oCon = (ZomboCon) _oDvsByAddr[sAddr];
          oDevs.Add(oCon._sName);
        }

        return oDevs;
      }
    }

    /// <summary>
    /// Disables, closes and removes the connector in that order, without taking the lock.
    /// </summary>
    public void
    close() {

      _oVerse.OMdisableConnector(_sName);
      _oVerse.OMcloseConnector(_sName);
      _oVerse.OMremoveConnector(_sName);
    }

    internal void
    addZombo(string sDv) {

      lock (this) {

        // A device string seen again replaces the earlier entry and is counted again.
        ZomboCon oCon = new ZomboCon(sDv);
        _oDvsByAddr[sDv] = oCon;
        _iDvsAdded++;
      }
    }

    internal void
    delZombo(string sDv) {

      lock (this) {

        ZomboCon oCon = findByAddr(sDv);
        if (oCon != null) {

          _oDvsByAddr.Remove(sDv);

          // The name entry is removed only while it still points to this connection, so a newer
          // connection that took the same name keeps it.
          if (oCon._sName != null && _oDvsByName[oCon._sName] == oCon) {
            _oDvsByName.Remove(oCon._sName);
          }

          _iDvsRemoved++;
        }
      }
    }

    internal void
    setName(string sDv, string sName) {

      lock (this) {

        ZomboCon oCon = findByAddr(sDv);

        if (oCon != null)
        {
          oCon._sName = sName;
          // If another device later announces the same name, it takes over this mapping.
          _oDvsByName[sName] = oCon;
        }
      }
    }

    public override string
    ToString() {


      // Lists the verse, name, address and counters, then one line per open device.
      StringBuilder sb = new StringBuilder();
      IEnumerator oAddrs = _oDvsByAddr.Keys.GetEnumerator();

      sb.Append("\t\t<ZomboHub> " + ZOMBOHUB_VERSION + "\n\n");

      sb.Append(string.Format(
        "OmneVerse : {0}\n     Name : {1}\n  Address : {2}\n    Added : {3}\n  Removed : {4}\n  Current : {5}\n\n",
		new object[] {
		((object) _oVerse).ToString(), _sName, _sAddr, _iDvsAdded, _iDvsRemoved, _oDvsByAddr.Count }));

	  while (oAddrs.MoveNext()) {
        string sAddr = (string) oAddrs.Current;
        ZomboCon oCon = (ZomboCon) _oDvsByAddr[sAddr];
        sb.Append(oCon.ToString() + "\n");
      }

      return sb.ToString();
    }

    /// <summary>
    /// Counts one received message per call, for the current sub-message only, and only for known
    /// devices.
    /// </summary>
    internal void
    callZombo(string sDv, OMNM oNm) {

      // Messages from a device that is not in the table are dropped without calling the callback.
      ZomboCon oCon = findByAddr(sDv);

      if (oCon != null) {
        oCon._iMsgsRcvd++;

          // The same rule as the client reader applies: any block field means only the first
          // block's bytes are delivered.
          if (oNm.OMgetFieldCount(OMFieldIds.MNM_BLOCK) == 0) {
	        _oCb.call(sDv, oNm);
	      } else {
            OMByteBuffer oBb = oNm.OMgetDataItem(OMFieldIds.MNM_BLOCK, 0);
            _oCb.call(sDv, oBb.OMgetData());
          }
      }
    }

    private ZomboCon
    findByName(string sName) {
      // The Hashtable indexer returns null for a missing key, which is why callers check for null.
      return (ZomboCon) _oDvsByName[sName];
    }

    private ZomboCon
    findByAddr(string sAddr) {
      return (ZomboCon) _oDvsByAddr[sAddr];
    }

  }

  /// <summary>
  /// Per-connection record holding the server name used for sending, the announced name and the
  /// message counters.
  /// </summary>
  internal class
  ZomboCon {

     internal string _sServer;

     internal string _sName;

     internal int _iMsgsRcvd;
     internal int _iMsgsSent;

     internal
     ZomboCon(string sServer) {

        _sServer = sServer;
     }

     public override string
     ToString() {

       StringBuilder sb = new StringBuilder();

       // For example, server s1 named alpha with 4 sent and 2 received prints s1(alpha)
       // right-aligned in 40 characters, then "sent      4, rcvd      2".
       sb.Append(string.Format("{0,40} : sent {1,6}, rcvd {2,6}",
	                          (_sName == null ? _sServer : _sServer + "(" + _sName + ")"), _iMsgsSent, _iMsgsRcvd));
       return sb.ToString();
    }

  }

}
