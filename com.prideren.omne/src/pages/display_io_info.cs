/*
 * Reports configuration and live state for the I/O devices and connectors in the verse's device
 * list. OMrunPage picks at most one filter from the request, trying device name, then aka, group
 * name and category, and walks the device list comparing that field. With no filter, every device
 * is visited. Each visited device whose type is an I/O device or connector is formatted by
 * dumpSpecifiedDeviceInfo into one shared buffer, which is sent back with appendText. Only english
 * requests get output.
 */
using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages {
  // Routine to display the configuration information of all the aplications.
  public class display_io_info : OMPage
  {
    public display_io_info() : base()
    {
      string sHelpString = "[MNM_DEVICE_NAME 1 data]"
                         + " [MNM_DEVICE_AKA 1 data]"
                         + " [MNM_GROUP_NAME 1 data]"
                         + " [MNM_DEVICE_CATEGORY 1 data]";
      base.OMsetHelp(sHelpString);
    }

    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {

      StringBuilder oData = new StringBuilder(8192);
      OMNM oNM = new OMNM();
      OMDeviceInfo oDvInfo = null;
      System.Collections.IEnumerator oDeviceIter = null;
      string sVal = "";
      string sTemp = null;
      int iType = 0;
      int iField = -1;
      bool bSpecifiedDevice = false;
      bool bDevice = false;
      bool bFinished = false;
      bool bFirst = false;

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;

      // find name of device to use if present, otherwise dump all internal apps

      // find the device with the given name category
      if(!bDevice) {
        // Only the first non-empty parameter in this order is used, and later ones are ignored.
        // For example, a request with both an aka and a category filters on the aka alone.
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_DEVICE_NAME);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_DEVICE_NAME;
          // bFirst is set only for a name filter. With a name, the walk ends at the first device
          // whose name matches; aka, group and category filters keep scanning for every match.
          bFirst = true;
          bDevice = true;
        }
      }
      
      // find the device with the given aka
      if(!bDevice) {
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_DEVICE_AKA);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_DEVICE_AKA;
          bFirst = false;
          bDevice = true;
        }
      }
      
      // find the device with the given group name
      if(!bDevice) {
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_GROUP_NAME);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_GROUP_NAME;
          bFirst = false;
          bDevice = true;
        }
      }
      
      // find the device with the given category
      if(!bDevice) {
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_DEVICE_CATEGORY);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_DEVICE_CATEGORY;
          bFirst = false;
          bDevice = true;
        }
      }
        
      // dump device information
      oDeviceIter = oVerse.OMgetDeviceList().GetEnumerator();
      // bFinished is tested before MoveNext, so the enumerator is not advanced again once a name
      // match has been handled.
      while((!bFinished) && (oDeviceIter.MoveNext())) {
        oDvInfo = (OMDeviceInfo)oDeviceIter.Current;
        // check for device specified
        if(bDevice) {
          // Matching uses String.CompareTo, which is culture-sensitive. A device whose selected
          // field is null never matches, because any string compares greater than null.
          switch(iField) {
            case OMDefines.MNM_DEVICE_NAME:
              // get device name
              sTemp = oDvInfo.OMgetDeviceName();
              break;

            case OMDefines.MNM_DEVICE_AKA:
              // get device aka
              sTemp = oDvInfo.OMgetAka();
              break;

            case OMDefines.MNM_GROUP_NAME:
              // get group name
              sTemp = oDvInfo.OMgetGroupName();
              break;

            case OMDefines.MNM_DEVICE_CATEGORY:
              // get category name
              sTemp = oDvInfo.OMgetCategory();
              break;

            default:
              throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_io_info");
          } // switch
          // decide if to present device
          if(sVal.CompareTo(sTemp) == 0)
            bSpecifiedDevice = true;
          else
            bSpecifiedDevice = false;
        }
        else
          bSpecifiedDevice = true;
        if(bSpecifiedDevice) {
          // get device type  
          iType = oDvInfo.OMgetType();
          // The type test comes after the match. A name that belongs to a device of another type
          // therefore ends the walk with nothing printed.
          if((iType == OMDefines.OMT_IODEVICE) || (iType == OMDefines.OMT_CONNECTOR))
            dumpSpecifiedDeviceInfo(oDvInfo, oData);
          if(bFirst)
            bFinished = true;
        }
      }
      
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

    // routine to dump information for the specified device
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData) {
      int iType = 0;
      int iIOType = 0;
      int iState = 0;
      OMConnectorInfo oCnInfo = null;
      OMIODeviceInfo oIODeviceInfo = null;
      OMStatus oInputState = null;
      OMStatus oOutputState = null;
      OMAddress oLocalAddress = null;
      OMAddress oPeerAddress = null;
      string sInputState = null;
      string sOutputState = null;
      string sInputRcvry = null;
      string sOutputRcvry = null;
      string sIOType = null;
      string sWrapOnSend = "n/a";

      // The aka is added in parentheses only when it is non-null and non-empty; otherwise the name
      // line ends right after the name.
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
      string sAka = oDvInfo.OMgetAka();
      string szAka = sAka;
      if((sAka != null) && (szAka.Length != 0))
        oData.Append(" (" + szAka + ")\n");
      else
        oData.Append("\n");
      
      // The state decides whether addresses and statuses are read at all. Undefined or stopped
      // devices print a blank Io Type, leave both addresses empty and show both states as
      // disabled.
      iType = oDvInfo.OMgetType();
      iState = oDvInfo.OMgetState();
      
      switch(iType) {
        case OMDefines.OMT_IODEVICE:
          oIODeviceInfo = (OMIODeviceInfo) oDvInfo;
          iIOType = oIODeviceInfo.OMgetIOType();
          // Recovery flags are read whatever the device state is.
          if(oIODeviceInfo.OMgetInputRcvry())
            sInputRcvry = "enabled";
          else
            sInputRcvry = "disabled";
          if(oIODeviceInfo.OMgetOutputRcvry())
            sOutputRcvry = "enabled";
          else
            sOutputRcvry = "disabled";
          if((iState == OMDefines.IOD_UNDEF_STATE) || (iState == OMDefines.IOD_STOP)) {
            sIOType = "";
          }
          else {
            // Each I/O kind fills only the fields that apply. Client and server sockets set both
            // addresses, both statuses and wrap-on-send. An input file sets only the input status.
            // An output file sets the output status and wrap-on-send. Any other kind leaves
            // sIOType null, which concatenates as empty text.
            switch(iIOType) {
              case OMDefines.IOD_CLIENT:
                sIOType = "socket client";
                oLocalAddress = oIODeviceInfo.OMgetStreamMeters().OMgetLocalAddress();
                oPeerAddress = oIODeviceInfo.OMgetStreamMeters().OMgetPeerAddress();
                oInputState = oIODeviceInfo.OMgetInputStatus();
                oOutputState = oIODeviceInfo.OMgetOutputStatus();
                if(oIODeviceInfo.OMgetIODevice().OMwrapOnSend()) {
                  sWrapOnSend = "yes";
                }
                else {
                  sWrapOnSend = "no";
                }
                break;
              case OMDefines.IOD_SERVER:
                sIOType = "socket server";
                oLocalAddress = oIODeviceInfo.OMgetStreamMeters().OMgetLocalAddress();
                oPeerAddress = oIODeviceInfo.OMgetStreamMeters().OMgetPeerAddress();
                oInputState = oIODeviceInfo.OMgetInputStatus();
                oOutputState = oIODeviceInfo.OMgetOutputStatus();
                if(oIODeviceInfo.OMgetIODevice().OMwrapOnSend()) {
                  sWrapOnSend = "yes";
                }
                else {
                  sWrapOnSend = "no";
                }
                break;
              case OMDefines.IOD_READ_FILE:
                sIOType = "input file";
                oInputState = oIODeviceInfo.OMgetInputStatus();
                break;
              case OMDefines.IOD_WRITE_FILE:
                sIOType = "output file";
                oOutputState = oIODeviceInfo.OMgetOutputStatus();
                if(oIODeviceInfo.OMgetIODevice().OMwrapOnSend()) {
                  sWrapOnSend = "yes";
                }
                else {
                  sWrapOnSend = "no";
                }
                break;
            } // switch iIOType
          }
          break;

        // Connectors show output recovery as disabled in every case. A local address and the
        // connector's status, shown as the input state, are read only when the state is neither
        // IOD_UNDEF_STATE nor CND_STOP.
        case OMDefines.OMT_CONNECTOR:
          oCnInfo = (OMConnectorInfo) oDvInfo;
          if(oCnInfo.OMgetEnableStateRcvry())
            sInputRcvry = "enabled";
          else
            sInputRcvry = "disabled";
          sOutputRcvry = "disabled";
          if((iState == OMDefines.IOD_UNDEF_STATE) || (iState == OMDefines.CND_STOP)) {
            sIOType = "";
          }
          else {
            sIOType = "socket connector";
            // The device meters are cast to OMConnectorMeters to reach the local address. No peer
            // address is read for connectors, so that line prints empty.
            oLocalAddress = ((OMConnectorMeters)oCnInfo.OMgetDeviceMeters()).OMgetLocalAddress();
            oInputState = oCnInfo.OMgetStatus();
          }
          break;
      } // switch
      
      oData.Append("               Io Type : " + sIOType + "\n");
      // Addresses print as host(address):port. A null address leaves the label with no value.
      if(oLocalAddress != null)
        oData.Append("         Local Address : " + oLocalAddress.OMgetHost()
                   + "(" + oLocalAddress.OMgetAddress() + ")"
                   + ":" + oLocalAddress.OMgetPort().ToString() + "\n");
      else
        oData.Append("         Local Address :\n");
      if(oPeerAddress != null)
        oData.Append("          Peer Address : " + oPeerAddress.OMgetHost()
                   + "(" + oPeerAddress.OMgetAddress() + ")"
                   + ":" + oPeerAddress.OMgetPort().ToString() + "\n");
      else
        oData.Append("          Peer Address :\n");
      // A missing status object is shown as disabled, the same as a status that reports not
      // enabled.
      if(oInputState != null) {
        if(oInputState.OMisEnabled())
          sInputState = "enabled";
        else
          sInputState = "disabled";
      }
      else
        sInputState = "disabled";
      if(oOutputState != null) {
        if(oOutputState.OMisEnabled())
          sOutputState = "enabled";
        else
          sOutputState = "disabled";
      }
      else
        sOutputState = "disabled";
      oData.Append("           Input State : " + sInputState + "\n");
      oData.Append("          Output State : " + sOutputState + "\n");
      oData.Append("  Recovery Input State : " + sInputRcvry + "\n");
      oData.Append(" Recovery Output State : " + sOutputRcvry + "\n");
      // Blocking mode and execution quantum are printed as n/a in every case. Wrap-on-send keeps
      // its n/a default for connectors, read files and stopped devices.
      oData.Append("         Blocking Mode : n/a\n");
      oData.Append("     Execution Quantum : n/a\n");
      oData.Append("          Wrap On Send : " + sWrapOnSend + "\n");
      // A blank line separates consecutive device blocks in the shared buffer.
      oData.Append("\n");
    }
    
  }
}
