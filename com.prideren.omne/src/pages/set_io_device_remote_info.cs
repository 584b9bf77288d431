/*
 * Page command that reads the request's field count under OMNE_ALL and returns without writing a
 * reply or changing any device.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_io_device_remote_info : OMPage
    {
        public set_io_device_remote_info()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            int iFld = oReadNM.OMgetFieldCount(OMField.OMNE_ALL);
        }
    }
}
