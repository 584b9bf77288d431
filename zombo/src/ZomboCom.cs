/*
 * Client side of the link: the constructor opens a client stream to a hub, at loopback unless an
 * address is given, announces its own name and then starts a background reader thread. The reader
 * pulls messages from the stream until it gets null or an OMException, and passes each sub-message
 * to the callback under the stream's name. send writes a structured message as it is, and sendRaw
 * wraps the bytes in a single block field first.
 */
using System.Threading;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace zombo {
  public class
  ZomboCom : OMPrimal {

    internal OMClientStream _oSock;
    internal ZomboReader _oReader;
    internal string _sName;
    internal int    _iPort;
    internal ZomboCb _oCb;

    public
    ZomboCom(string sHub, string sName, int iPort, ZomboCb oCb) : this(sHub, sName, "127.0.0.1", iPort, oCb) { }

    public
    ZomboCom(string sHub, string sName, string sAddr, int iPort, ZomboCb oCb) {

      _sName = sName;
      _iPort = iPort;
      _oCb = oCb;

      _oSock = new OMClientStream(sAddr, iPort, null, 0, sName, sHub, 6, 1);

      OMNM oName = new OMNM();
	  oName.OMaddData(0, "zombocom_set_name");
	  oName.OMaddData(10000, sName);
	  // The name goes out before the reader starts: field 0 holds the operation and field 10000
	  // the name, which is how the hub's service callback reads them.
	  _oSock.OMputBuf(oName.OMwriteBuf());

	  _oReader = new ZomboReader(_oSock, _oCb);
      Thread oThread = new Thread(_oReader.Run);
      oThread.Name = "zombocom";
      OMMisc.OMaddToProcGroup(oThread);
      oThread.Priority = OMTags.DEFAULT_PRIORITY;
      oThread.IsBackground = true;
      oThread.Start();
    }

    public void
    send(OMNM oNm) {

      _oSock.OMputBuf(oNm.OMwriteBuf());
    }

    public void
    sendRaw(byte[] ayArr) {

      OMNM oNm = new OMNM();
      oNm.OMaddData(OMFieldIds.MNM_BLOCK, ayArr);

      _oSock.OMputBuf(oNm.OMwriteBuf());
    }

  }

  internal class
  ZomboReader {

    internal OMClientStream _oSock;
    internal ZomboCb _oCb;

    internal
    ZomboReader(OMClientStream oSock, ZomboCb oCb) {

      _oSock = oSock;
      _oCb = oCb;
    }

    internal void
    Run() {

      bool   bDone = false;
      OMMessage oMsg;
      OMNM     oNm;
      OMByteBuffer oBb;

      while (!bDone) {
        try {

          if ((oMsg = _oSock.OMgetMessage()) == null) {
            break;
          }

          oNm = new OMNM(oMsg);

          bool b = oNm.OMfirst();
          while (b) {

          // A sub-message with any block field is delivered as the bytes of its first block only,
          // and the rest of it is not passed on.
          if (oNm.OMgetFieldCount(OMFieldIds.MNM_BLOCK) == 0) {
	        _oCb.call(_oSock.OMgetName(), oNm);
	      } else {
            oBb = oNm.OMgetDataItem(OMFieldIds.MNM_BLOCK, 0);
            _oCb.call(_oSock.OMgetName(), oBb.OMgetData());
          }

            b = oNm.OMnext();
          }

        } catch (OMException oEx) {
          OMMisc.OMtrace(oEx.OMgetErrorText());
          break;
        }
      }
    }

  }

}
