using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages {
  // Routine to display the pages with help information in the encyclopedia
  public class display_enc_page_info : OMPage
  {
    /// <summary>
    /// Declares the one optional request field this page reads; the text is help output only and is
    /// not parsed here.
    /// </summary>
    public display_enc_page_info() : base()
    {
      string sHelpString = "[MNM_ENC_NAME 1 data]\n";
      base.OMsetHelp(sHelpString);
    }

    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {

      StringBuilder oData = new StringBuilder(8192);
      OMNM oNM = new OMNM();
      string sName = "";
      OMEnc oEnc = null;
      System.Collections.IEnumerator oEncIter = null;
      bool bSpecifiedEnc = false;
      
      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;

      // find the value of the specified encyclopaedia name in the NM
      if(oReadNM.OMgetFieldCount(OMDefines.MNM_ENC_NAME) > 0) {
        // Only reached when the field is present, so getParam finds at least one value.
        sName = OMPage.getParam(oReadNM, OMDefines.MNM_ENC_NAME);
        // A name that matches no encyclopaedia is rejected instead of falling back to listing
        // every one.
        if((oEnc = oVerse.OMgetEnc(sName)) == null)
          throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_enc_page_info");
        bSpecifiedEnc = true;
      }

      // dump the encyclopaedia information
      if(bSpecifiedEnc)
        dumpSpecifiedEncInfo(oEnc, oData);
      else {
        // search all the encyclopaedias defined and dump them all
        oEncIter = oVerse.OMgetEncList().GetEnumerator();
        // Encyclopaedias that are not page encyclopaedias add nothing in dumpSpecifiedEncInfo, yet
        // each still adds a blank line here.
        while(oEncIter.MoveNext()) {
          oEnc = (OMEnc) oEncIter.Current;
          dumpSpecifiedEncInfo(oEnc, oData);
          // append new line tp format in NM
          oData.Append("\n");
        }
      }

      // All text goes back as a single MNM_TEXT field, however many encyclopaedias were listed.
      oNM.OMaddData(OMDefines.MNM_TEXT, oData.ToString());
      oWriteMsg.OMappendMsg(oNM.OMwriteMsg());

    }

    // routine to dump information for the specified encyclopaedia
    protected internal virtual void dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData) {

      OMPageEnc oPageEnc;
      System.Collections.IEnumerator oPageIter;
      OMLexRefEntry oPageRef;
      string sPageName;
      
      // check the passed encyclopaedia is the right one
      if(oEnc.OMgetType() != OMDefines.OEM_PAGES)
        return;
      
      // The cast is safe only because of the type check above; other encyclopaedia types end up
      // with no entry at all.
      oPageEnc = (OMPageEnc) oEnc;

      // dump the help for all the pages in the encyclopaedia
      oData.Append(" Encyclopaedia Name : " + oPageEnc.OMgetName() + "\n");
      oData.Append("\n");
      
      // GetEnumerator on a list that exists never returns null, so the "No help" line shows only
      // if this test changes.
      if((oPageIter = oPageEnc.OMgetPageList().GetEnumerator()) != null) {
        while(oPageIter.MoveNext()) {
          sPageName = (string) oPageIter.Current;
          try {
            // A page whose reference lookup fails is skipped, so one bad page does not stop the
            // rest of the listing.
            oPageRef = oPageEnc.OMgetPageRef(sPageName);
          } catch(OMException) {
            continue;
          }
          oData.Append("                   Page : " + oPageRef.OMgetLexRef() + "\n");
          oData.Append("       Permission Level : " + oPageRef.OMgetPermissionLevel().ToString() + "\n");
          oData.Append("           Page Routine : " + oPageRef.OMgetPage() + "\n");
          oData.Append("          Page Help Fmt : " + oPageRef.OMgetHelp() + "\n");
          oData.Append("\n");
        }
      }
      else
        oData.Append(" No help specified for this encyclopaedia.\n");
      
    }
    
  }
}
