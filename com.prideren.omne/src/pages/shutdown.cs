using System;
using System.Threading;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    class Atropos
    {
        OMNEVerse PRI_oVerse;
        
        internal Atropos(OMNEVerse oVerse)
        {
            PRI_oVerse = oVerse;
        }
        
        public void Snipper()
        {
            try
            {
                OMMisc.OMpause(1000);
                
                PRI_oVerse.OMshutdown();
            }
            catch (OMException e)
            {
            }
        }
    }
    
    public class shutdown : OMPage
    {
        public shutdown()
        {
        }
        
        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            OMNM oCmdNM = new OMNM();

            oCmdNM.OMaddData(OMField.MNM_TEXT, "So long, then....\n");
            oWriteMsg.OMappendMsg(oCmdNM.OMwriteMsg());
            
            oCmdNM = new OMNM();
            oCmdNM.OMaddData(OMField.OMNE_COMMAND, "shutdown");
            oCmdNM.OMaddField(OMField.OMNE_DEVICE_NOTIFICATION);
            oWriteMsg.OMappendMsg(oCmdNM.OMwriteMsg());
            
            // we don't care if broadcast fails
            try
            {
                oVerse.OMsendMessage(sDeviceName, oWriteMsg);
            }
            //If this fails, whatever, we're shutting down anyway
            catch (Exception oEx)
            {
            }

            //thread is necessary to kill this thread before shuting down the verse
            //otherwise the thread hangs around for awhile and doesn't get reused
            //and causes the remote_process to reuse the host:port pair

            Thread oSnipper = new Thread(new ThreadStart(new Atropos(oVerse).Snipper));
            oSnipper.Start();
        }
    }
}
