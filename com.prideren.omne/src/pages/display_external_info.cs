using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages {
  // Routine to display the external information for this application
  public class display_external_info : OMPage
  {
    public display_external_info() : base()
    {
      // Only the first non-empty filter is used, checked in this order: name, aka, group,
      // category.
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
      string sVal = "";
      string sTemp = null;
      OMDeviceInfo oDvInfo = null;
      System.Collections.IEnumerator oDeviceIter = null;
      int iField = -1;
      bool bSpecifiedDevice = false;
      bool bDevice = false;
      bool bFinished = false;
      bool bFirst = false;

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;

      // find name of device to use if present, otherwise dump all internal apps that are
      // external devices

      // find the device with the given name category
      if(!bDevice) {
        // Matching on name stops after the first hit (bFirst), because a name is assumed to pick
        // out one device.
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_DEVICE_NAME);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_DEVICE_NAME;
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
      // When bFinished is set by a name match, the loop stops at the first matching device even if
      // it is not an external device.
      while((!bFinished) && (oDeviceIter.MoveNext())) {
        oDvInfo = (OMDeviceInfo)oDeviceIter.Current;
        // check for device specified
        if(bDevice) {
          // iField is only ever one of the four cases below; the default branch guards against a
          // mismatch between the filter chosen and the switch.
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
              // Unreachable unless a new filter field is added above without a matching case here.
              throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_external_info");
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
          // A matching device that is not an external device gives no output, so a filter can
          // return an empty report.
          if(oDvInfo.OMgetType() == OMDefines.OMT_EXT_DEVICE)
            dumpSpecifiedDeviceInfo(oDvInfo, oData);
          // For a name lookup, the first device with that name ends the search.
          if(bFirst)
            bFinished = true;
        } // if
      } // while
      
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());

    }

    // routine to dump information for the specified device
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData) {
      OMStatus oState = null;
      string sExtRoutine = null;
      string sExtParam = null;
      
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName() + "\n");
      // The cast relies on the caller passing only OMT_EXT_DEVICE entries.
      OMExtDeviceInfo oExtDeviceInfo = (OMExtDeviceInfo)oDvInfo;
      oState = oExtDeviceInfo.OMgetStatus();
      // A null status is shown as disabled, the same as an explicitly disabled one.
      if(oState != null) {
        if(oState.OMisEnabled())
          oData.Append("                   State : enabled\n");
        else
          oData.Append("                   State : disabled\n");
      }
      else
        oData.Append("                   State : disabled\n");
      sExtRoutine = oExtDeviceInfo.OMgetExtObject();
      sExtParam = oExtDeviceInfo.OMgetExtParam();
      // A null routine or parameter is printed as an empty field, so the column layout is always
      // kept.
      if(sExtRoutine != null)
        oData.Append("         External Device : " + sExtRoutine + "\n");
      else
        oData.Append("         External Device :\n");
      if(sExtParam != null)
        oData.Append("        Device Parameter : " + sExtParam + "\n");
      else
        oData.Append("        Device Parameter :\n");
      oData.Append("\n");
    }
    
  }
}
