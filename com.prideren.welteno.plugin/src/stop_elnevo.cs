/*
 * Admin page that fetches the ElneVo plug-in object stored under the MNM_OBJECT_KEY parameter and
 * stops the plug-in as a whole rather than a single connector.
 */
using com.prideren.omne;
using com.prideren.omne.om;


namespace com.prideren.welteno.plugin
{
    /*
    *******************************************************************************
    stop_elnevo:
    *******************************************************************************
    */
    public class stop_elnevo : OMPage
    {
        public stop_elnevo()
            : base()
        {
            OMsetHelp("MNM_OBJECT_KEY 1 <key>");
        } //ctor


        public override void OMrunPage(OMNEVerse oVerse,
                                       string sDevice,
                                       OMNM oReadNm,
                                       OMMessage oWriteMsg,
                                       string sLang)
        {

            string sKey = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);

            // A missing object throws PAGE_OBJ_NOT_FOUND; the device, write message and language
            // arguments are not used.
            ElneVo oPlugin = (ElneVo)oVerse.OMfetchObject(sKey);
            if (oPlugin == null)
            {
                throw OMErrors.OMcreate((int)OMErrorId.PAGE_OBJ_NOT_FOUND,
                            this, "OMcall");
            }
            oPlugin.stop();

        } //OMrunPage

    } //stop_elnevo
    //--------------------------------- EOF -----------------------------
}
