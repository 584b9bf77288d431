/*
 * Reports read and write counters for the I/O devices in the verse's device list. It uses lifetime
 * meters when the generic parameter is exactly "lifetime" and current stream meters otherwise.
 * Device selection uses a single filter: name, then aka, group and category, and a name match ends
 * the walk. Each selected I/O device or connector gets a block from dumpSpecifiedDeviceInfo, and
 * the shared buffer is returned through appendText, for english requests only.
 */
using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages {
  // Routine to display device I/O counters
  public class display_io_meters : OMPage
  {
    public display_io_meters() : base()
    {
      string sHelpString = "[MNM_DEVICE_NAME 1 data]"
                         + " [MNM_DEVICE_AKA 1 data]"
                         + " [MNM_GROUP_NAME 1 data]"
                         + " [MNM_DEVICE_CATEGORY 1 data] [MNM_GENERIC_PARAMETER 1 <lifetime>]";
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
      string sInfo = null;
      int iType = 0;
      int iField = -1;
      bool bSpecifiedDevice = false;
      bool bDevice = false;
      bool bFinished = false;
      bool bFirst = false;
      bool bLifeTime = false;

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;
      
      // check if counting since device creation
      sInfo = OMPage.getOptParam(oReadNM, OMDefines.MNM_GENERIC_PARAMETER);
      // Any other value keeps the current counters, including an empty one or one in a different
      // case such as "Lifetime".
      if(!OMPage.empty(sInfo) && (sInfo.CompareTo("lifetime") == 0))
        bLifeTime = true;
      
      // find name of device to use if present, otherwise dump all apps

      // find the device with the given name category
      if(!bDevice) {
        // An empty value counts as absent and the next field is tried. Only the first non-empty
        // field filters.
        sVal = OMPage.getOptParam(oReadNM, OMDefines.MNM_DEVICE_NAME);
        if(sVal.Length != 0) {
          iField = OMDefines.MNM_DEVICE_NAME;
          // Only a name filter sets bFirst, so the loop stops after the first device with that
          // name; other filters print every match.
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
      // With no filter, bDevice stays false and every device in the list is considered.
      while((!bFinished) && (oDeviceIter.MoveNext())) {
        oDvInfo = (OMDeviceInfo)oDeviceIter.Current;
        // check for device specified
        if(bDevice) {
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
              throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_io_meters");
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
          // The type test runs after a match, so a name match on another type of device ends the
          // loop without printing a block.
          if((iType == OMDefines.OMT_IODEVICE) || (iType == OMDefines.OMT_CONNECTOR))
            dumpSpecifiedDeviceInfo(oDvInfo, oData, bLifeTime);
          if(bFirst)
            bFinished = true;
        }
      }
      
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());

    }
    
    // routine to dump information for the specified device
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData, bool bLifeTime) {
      int iType = 0;
      int iIOType = 0;
      int iState = 0;
      OMIODeviceInfo oIODeviceInfo = null;
      OMStreamMeters oStreamMeters = null;
      string sAka = null;
      string szAka = null;
      long lFlushes = 0;
      long lBytesRead = 0;
      long lLReads = 0;
      long lPReads = 0;
      long lBytesWritten = 0;
      long lLWrites = 0;
      long lPWrites = 0;
      
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
      sAka = oDvInfo.OMgetAka();
      szAka = sAka;
      if((sAka != null) && (szAka.Length != 0))
        oData.Append(" (" + szAka + ")\n");
      else
        oData.Append("\n");
      
      // Counters are read only from an I/O device whose state is defined and whose kind is client,
      // server, read file or write file. A stopped device still reports its counters.
      iType = oDvInfo.OMgetType();
      // iState is read from the base device record for both kinds, but it is only compared against
      // IOD_UNDEF_STATE.
      iState = oDvInfo.OMgetState();
      
      switch(iType) {
        case OMDefines.OMT_IODEVICE:
          oIODeviceInfo = (OMIODeviceInfo) oDvInfo;
          iIOType = oIODeviceInfo.OMgetIOType();
          if((iState != OMDefines.IOD_UNDEF_STATE)
            && ((iIOType == OMDefines.IOD_CLIENT)
              || (iIOType == OMDefines.IOD_SERVER)
              || (iIOType == OMDefines.IOD_READ_FILE)
              || (iIOType == OMDefines.IOD_WRITE_FILE))) {
            if(bLifeTime)
              oStreamMeters = oIODeviceInfo.OMgetLifeTimeMeters();
            else
              oStreamMeters = oIODeviceInfo.OMgetStreamMeters();
          }
          break;

        case OMDefines.OMT_CONNECTOR:
          // there are no current meters defined for the connector
          break;

      } // switch

      // When no meters were chosen, all counters stay zero. Connectors and I/O devices that don't
      // qualify therefore print a block of zeros.
      if(oStreamMeters != null) {
        // Bytes received and bytes sent are shown as Bytes Read and Bytes Written.
        lBytesRead = oStreamMeters.OMgetBytesRecv();
        lLReads = oStreamMeters.OMgetLogicalReads();
        lPReads = oStreamMeters.OMgetPhysicalReads();
        lBytesWritten = oStreamMeters.OMgetBytesSent();
        lLWrites = oStreamMeters.OMgetLogicalWrites();
        lPWrites = oStreamMeters.OMgetPhysicalWrites();
      } // if
      
      // An undefined state replaces all the counter lines with a single notice.
      if(iState == OMDefines.IOD_UNDEF_STATE) {
        oData.Append("      currently undefined\n");
      } // if
      else {
        // Each counter is converted to decimal text and passed to OMrightAdjust with a width of 14
        // after its label, then the line is ended.
        oData.Append("                Flushes :");
        string szTemp = System.Convert.ToString(lFlushes);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("             Bytes Read :");
        szTemp = System.Convert.ToString(lBytesRead);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("          Logical Reads :");
        szTemp = System.Convert.ToString(lLReads);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("         Physical Reads :");
        szTemp = System.Convert.ToString(lPReads);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("          Bytes Written :");
        szTemp = System.Convert.ToString(lBytesWritten);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("         Logical Writes :");
        szTemp = System.Convert.ToString(lLWrites);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
        oData.Append("        Physical Writes :");
        szTemp = System.Convert.ToString(lPWrites);
        oData.Append(OMMisc.OMrightAdjust(szTemp, 14));
        oData.Append("\n");
      } // else
      // The trailing blank line separates device blocks, and it is added after the undefined
      // notice too.
      oData.Append("\n");
    }
    
  }
}
