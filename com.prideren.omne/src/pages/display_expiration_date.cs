/*
 * Replies with one line holding the expiration date from OMPrimal, formatted by
 * OMMisc.OMgetFmtTime in the long time style. Request parameters and language are ignored.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMPrimal = com.prideren.omne.om.OMPrimal;
using OMDefines = com.prideren.omne.om.OMDefines;

namespace com.prideren.omne.pages {
  public class display_expiration_date : OMPage {

    public display_expiration_date() : base() { }
      
    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
      OMNM oNM = new OMNM();
      StringBuilder oData = new StringBuilder();
      DateTime oDate;

      // The date is read on every request, so the output follows whatever OMgetExpDate returns at
      // that moment.
      oDate = OMPrimal.OMgetExpDate();
      oData.Append("Expiration Date : " + OMMisc.OMgetFmtTime(oDate, OMDefines.OME_TIME_LONG) + "\n");
      
      // place result in write message
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

  }
}
