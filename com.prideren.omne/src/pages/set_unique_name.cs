/*
 * Sets the verse's unique name from MNM_UNIQUE_NAME. Because the optional getter is used, a
 * request without the field still calls OMsetUniqueName, passing whatever getOptParam yields for a
 * missing field.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_unique_name : OMPage
    {
        public set_unique_name() {
            OMsetHelp("MNM_UNIQUE_NAME 1 data\n");
        }
        
        public override void OMrunPage(OMNEVerse oVerse,
                                       String sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            String sUniqueName = "";
            
            sUniqueName = getOptParam(oReadNM, OMField.MNM_UNIQUE_NAME);

            oVerse.OMsetUniqueName(sUniqueName);
        }
    }
}
