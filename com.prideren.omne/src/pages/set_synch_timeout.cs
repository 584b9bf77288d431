/*
 * Parses OMNE_SYNCH_TIME_OUT as a 64-bit integer and passes it to OMMisc.OMsetSynchTimeOut. Text
 * that is not a number makes Int64.Parse throw its own exception rather than one from OMErrors.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_synch_timeout : OMPage
    {
        public set_synch_timeout() {
            OMsetHelp("MNM_TIME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            long lSynchTimeOut =
                Int64.Parse(getParam(oReadNM, OMField.OMNE_SYNCH_TIME_OUT));
            
            // Zero is accepted; only a negative value throws OME_INVALID_VALUE.
            if (lSynchTimeOut < 0)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                       "set_synch_timeout");
            }

            OMMisc.OMsetSynchTimeOut(lSynchTimeOut);
        }
    }
}
