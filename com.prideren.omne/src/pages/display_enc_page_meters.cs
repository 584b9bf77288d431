using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages {
  // Routine to display the pages counters in the encyclopedia
  public class display_enc_page_meters : OMPage
  {
    /// <summary>
    /// Same optional encyclopaedia filter as the info page; the lifetime switch goes in
    /// MNM_GENERIC_PARAMETER but is not listed in this help text.
    /// </summary>
    public display_enc_page_meters() : base()
    {
      string sHelpString = "[MNM_ENC_NAME 1 data]\n";
      base.OMsetHelp(sHelpString);
    }

    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {

      StringBuilder oData = new StringBuilder(8192);
      OMNM oNM = new OMNM();
      string sName = "";
      string sInfo = "";
      OMEnc oEnc = null;
      System.Collections.IEnumerator oEncIter = null;
      bool bSpecifiedEnc = false;
      bool bLifeTime = false;

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;

      // find the value of the information param
      sInfo = OMPage.getOptParam(oReadNM, OMDefines.MNM_GENERIC_PARAMETER);
      // Only the exact lower-case word "lifetime" turns on lifetime counters; any other value, or
      // none, gives current counters.
      if(!OMPage.empty(sInfo) && (sInfo.CompareTo("lifetime") == 0))
        bLifeTime = true;
      
      // find the value of the specified encyclopaedia name in the NM
      if(oReadNM.OMgetFieldCount(OMDefines.MNM_ENC_NAME) > 0) {
        sName = OMPage.getParam(oReadNM, OMDefines.MNM_ENC_NAME);
        // An unknown name throws instead of dumping all encyclopaedias.
        if((oEnc = oVerse.OMgetEnc(sName)) == null)
          throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_enc_page_meters");
        bSpecifiedEnc = true;
      }

      // dump the encyclopaedia meters
      if(bSpecifiedEnc)
        oEnc.OMshowMeters(oData, bLifeTime);
      else {
        // search all the encyclopaedias defined and dump them all
        oEncIter = oVerse.OMgetEncList().GetEnumerator();
        // Each encyclopaedia writes its own text, so the layout between entries is decided by
        // OMshowMeters, not by this page.
        while(oEncIter.MoveNext()) {
          ((OMEnc) oEncIter.Current).OMshowMeters(oData, bLifeTime);
        }
      }

      oNM.OMaddData(OMDefines.MNM_TEXT, oData.ToString());
      oWriteMsg.OMappendMsg(oNM.OMwriteMsg());

    }
    
  }
}
