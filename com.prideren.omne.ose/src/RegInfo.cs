/*
 * Holds a service registration's service name, page and rule. The constructor throws error 6 for a
 * null service, a null page, or a rule other than 1, 2 or 3.
 */
namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMErrors = com.prideren.omne.om.OMErrors;


/// <summary> RegInfo class.
/// 
/// </summary>
public class RegInfo
{
    private string PRI_sSrvc;
    private string PRI_sPage;
    private int PRI_iRule;

    ////////////////////////////////////////
    public RegInfo(string sSrvc, string sPage, int iRule)
    {

        ////////////////////////////////////////
        if ((sSrvc == null) || (sPage == null) || ((iRule != 1) && (iRule != 2) && (iRule != 3)))
        {
            // Rule codes 4 and 5, which register_service can also produce, are rejected here.
            throw OMErrors.OMcreate(6, this, "RegInfo");
        }

        PRI_sSrvc = sSrvc;
        PRI_sPage = sPage;
        PRI_iRule = iRule;
    }

    ////////////////////////////////////////
    public string getSrvc()
    {

        return PRI_sSrvc;
    }

    ////////////////////////////////////////
    public string getPage()
    {

        return PRI_sPage;
    }

    ////////////////////////////////////////
    public int getRule()
    {

        return PRI_iRule;
    }
}
