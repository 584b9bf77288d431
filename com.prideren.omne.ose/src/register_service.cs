/*
 * Page that registers a service with the engine named in the request. It fills in defaults for the
 * optional page, help and rule before calling registerSrvc.
 */
namespace com.prideren.omne.ose;

using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using OMMessage = com.prideren.omne.om.OMMessage;


/// <summary> Station engine page to register service
/// 
/// </summary>
public class register_service:OmneStreamEnginePage
{
    public register_service():base()
    {


        OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 <engine> MNM_LEXICAL_REFERENCE 1 <ref> [MNM_PAGE_ROUTINE_NAME 1 <page>] [MNM_HELP 1 <help>] [MNM_RULE 1 <forward_round_robin|forward_all|forward_all_and_cascade|forward_best_route|forward_journal>]\n");
    }

    /// <summary> Get station engine and invoke station engine's registerSrvc method
    /// with correct arguments.
    /// </summary>
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName,
                                  OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    {
        string sRef, sHelp, sPage, sRule;
        int iRule;

        OmneStreamEngine engine = getEngine(oVerse, oReadNM);
        // Parameter 10016 is required, while 10017, help and 10025 are optional. An empty page
        // falls back to the reference, so registering "quotes" with no page uses page "quotes".
        sRef = OMPage.getParam(oReadNM, 10016);
        sPage = OMPage.getOptParam(oReadNM, 10017);
        sHelp = OMPage.getOptParam(oReadNM, com.prideren.omne.om.OMFieldIds.MNM_HELP);
        sRule = OMPage.getOptParam(oReadNM, 10025);

        if (OMPage.empty(sPage))
        {
            sPage = sRef;
        }

        if (OMPage.empty(sHelp))
        {
            sHelp = "No help specified.";
        }

        // Rule names map to codes: none or forward_all gives 1, forward_round_robin 2,
        // forward_all_and_cascade 3, forward_best_route 4 and forward_journal 5. The comparison is
        // case-sensitive, so "Forward_All" falls through to the error.
        if (OMPage.empty(sRule))
        {
            iRule = 1;
        }
        else if (sRule.CompareTo("forward_round_robin") == 0)
        {
            iRule = 2;
        }
        else if (sRule.CompareTo("forward_all") == 0)
        {
            iRule = 1;
        }
        else if (sRule.CompareTo("forward_all_and_cascade") == 0)
        {
            iRule = 3;
        }
        else if (sRule.CompareTo("forward_best_route") == 0)
        {
            iRule = 4;
        }
        else if (sRule.CompareTo("forward_journal") == 0)
        {
            iRule = 5;
        }
        else
        {
            // Any other rule name throws error 6 after the engine lookup but before registerSrvc
            // is called.
            throw OMErrors.OMcreate(6, this, "register_service");
        }

        engine.registerSrvc(sRef, sPage, sHelp, iRule);
    }
}
