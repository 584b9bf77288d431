/*
 * Lists every entry of the verse's object store as a Key line and a Value line, with a blank line
 * between entries. The text is sent back with appendText, and no language is checked.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.pages {
  public class display_object_store : OMPage {
    public display_object_store() : base() { }
      
    public override void OMrunPage(OMNEVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang) {
      System.Collections.IDictionaryEnumerator oIter = null;
      StringBuilder oData = new StringBuilder();
      OMNM oNM = new OMNM();

      oIter = oVerse.OMgetObjectStore().GetEnumerator();
      while(oIter.MoveNext()) {
        // The null-conditional ToString turns a null key or value into empty text instead of
        // throwing.
        oData.Append("  Key : " + oIter.Key?.ToString() + "\n");
        oData.Append("Value : " + oIter.Value?.ToString() + "\n\n");
      }
       
      // place result in write message
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

  }
}
