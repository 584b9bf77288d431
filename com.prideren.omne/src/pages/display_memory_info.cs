using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMException = com.prideren.omne.om.OMException;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMDefines = com.prideren.omne.om.OMDefines;

namespace com.prideren.omne.pages {
  public class display_memory_info : OMPage {
    public display_memory_info() : base() { }
      
    public override void OMrunPage(OMNEVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang) {
      OMNM oNM = new OMNM();
      StringBuilder oData = new StringBuilder();
      System.Diagnostics.Process oProcess;
      String sVal;

      // Every figure is in bytes and aligned to 12 characters; values with more digits will push
      // the column out of line.
      try {
        /* Allocated bytes in .Net Memory Manager (Garbage Collector) */
        oProcess = System.Diagnostics.Process.GetCurrentProcess();

        /* Total GC Memory */
        sVal = System.GC.GetTotalMemory(false).ToString();
        oData.Append("Total Allocated GC Memory : ");
        oData.Append(OMMisc.OMrightAdjust(sVal, 12));
        oData.Append("\n");

        /* Virtual Memory */
        sVal = oProcess.VirtualMemorySize64.ToString();
        oData.Append("      Virtual Memory Size : ");
        oData.Append(OMMisc.OMrightAdjust(sVal, 12));
        oData.Append("\n");

        /* Working Set Memory */
        sVal = oProcess.WorkingSet64.ToString();
        oData.Append("         Working Set Size : ");
        oData.Append(OMMisc.OMrightAdjust(sVal, 12));
        oData.Append("\n");

        /* Peak Working Set Memory */
        sVal = oProcess.PeakWorkingSet64.ToString();
        oData.Append("    Peak Working Set Size : ");
        oData.Append(OMMisc.OMrightAdjust(sVal, 12));
        oData.Append("\n");

      }
      catch(Exception ex) {
        // this should never be happenning. This is the best we
        // can do, if we catch that we run out of memory
        throw OMErrors.OMcreate(OMDefines.OME_INTERNAL_ERROR, this, "display_memory_info : " + ex);
      }

      // place result in write message
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

  }
}
