/*
 * Lists every host in the hosts black list under a fixed heading, for english requests only. Each
 * host shows its first and most recent encounter times and its encounter count.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMBlackHost = com.prideren.omne.om.OMBlackHost;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.pages {

  public class display_hosts_black_list : OMPage {

    public display_hosts_black_list() : base() {}

    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
                  
      StringBuilder oData = new StringBuilder(8192);
      OMNM oNMSend = new OMNM();
      // The list is fetched before the language check, so a non-english request still reads it but
      // returns without output.
      System.Collections.IList oList = OMMisc.OMgetHostsBlackList();

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;
      
      oData.Append("\t\t\t<Hosts Black List>\n");

      // An empty list yields only the heading line.
      for(int count=0; count < oList.Count; count++) {

        // Get black host object
        OMBlackHost oBlackHost = (OMBlackHost) oList[count];


        // Get times
        long fSeconds = oBlackHost.OMgetAddMillis() / 1000;
        // Millisecond timestamps are split into whole seconds, and the leftover milliseconds are
        // scaled to microseconds. For example, 1234567 ms gives 1234 seconds and 567000
        // microseconds.
        long fuSeconds = (oBlackHost.OMgetAddMillis() % 1000) * 1000;
 
        long lSeconds = oBlackHost.OMgetLastMillis() / 1000;
        long luSeconds = (oBlackHost.OMgetLastMillis() % 1000) * 1000;

        // Build string      
        oData.Append
          (
             "\n        Name of host : " + oBlackHost.OMgetHost() 
           + "\n  First time (ssboe) : " + fSeconds.ToString()
           + "\n  First time (usecs) : " + fuSeconds.ToString()
           + "\n Most recent (ssboe) : " + lSeconds.ToString()
           + "\n Most recent (usecs) : " + luSeconds.ToString()
           + "\n          Encounters : " + oBlackHost.OMgetEncounters().ToString()
           + "\n"
           );

      } // for
      
      OMPage.appendText(oWriteMsg, oNMSend, oData.ToString());

    }

  }

}
