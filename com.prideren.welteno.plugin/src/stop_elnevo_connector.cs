/*
 * Admin page that fetches the ElneVo plug-in object stored under MNM_OBJECT_KEY and stops only the
 * connector engine named by MNM_GENERIC_PARAMETER, leaving the plug-in itself in place.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
    /*
    *******************************************************************************
    stop_elnevo_connector:
    *******************************************************************************
    */
    public class stop_elnevo_connector : OMPage
    {
        public stop_elnevo_connector()
            : base()
        {

            OMsetHelp("MNM_OBJECT_KEY 1 <key> [MNM_GENERIC_PARAMETER 1 <connector>");
        } //ctor


        public override void OMrunPage(OMNEVerse oVerse,
                                       string sDevice,
                                       OMNM oReadNm,
                                       OMMessage oWriteMsg,
                                       string sLang)
        {

            string sKey = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);
            string sName = OMPage.getParam(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER);

            // A key that names no object throws PAGE_OBJ_NOT_FOUND; an object of another type
            // fails the cast with InvalidCastException before stopEngine is reached.
            ElneVo oPlugin = (ElneVo)oVerse.OMfetchObject(sKey);
            if (oPlugin == null)
            {
                throw OMErrors.OMcreate((int)OMErrorId.PAGE_OBJ_NOT_FOUND,
                             this, "OMcall");
            }

            oPlugin.stopEngine(sName);

        }//OMrunPage

    }//stop_elnevo_connector
    //--------------------------------- EOF -----------------------------
}
