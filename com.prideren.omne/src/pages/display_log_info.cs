/*
 * Returns the logger's dump. OMMisc.OMgetLogger().OMdump writes into an empty buffer, which
 * appendText places in a new NM on the write message. This page reads no request parameters and
 * checks no language.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.pages {
  public class display_log_info : OMPage {

    public display_log_info() : base() { }
      
    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang) {
      OMNM oNM = new OMNM();
      StringBuilder oData = new StringBuilder();

      // get log dump
      OMMisc.OMgetLogger().OMdump(oData);
      
      // place result in write message
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

  }
}
