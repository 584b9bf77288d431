/*
 * Returns the event listing kept by the verse. OMdisplayEvents writes into a buffer, and
 * appendText sends it back in a new NM on the write message. This page checks no language and
 * reads no parameters.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;

namespace com.prideren.omne.pages {
  public class display_events : OMPage {

    public display_events() : base() { }
      
    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang) {
      OMNM oNM = new OMNM();
      StringBuilder oData = new StringBuilder();

      // output events
      oVerse.OMdisplayEvents(oData);
      
      // place result in write message
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }
    
  }
}
