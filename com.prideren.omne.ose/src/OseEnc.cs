namespace com.prideren.omne.ose;




using OMErrors            = com.prideren.omne.om.OMErrors;
using OMException         = com.prideren.omne.om.OMException;
using OMFieldIds          = com.prideren.omne.om.OMFieldIds;
using OMLexedEnc          = com.prideren.omne.om.OMLexedEnc;
using OMNEVerse           = com.prideren.omne.om.OMNEVerse;

using OmneChannel         = com.prideren.omne.omnechannel.OmneChannel;


/// <summary> A lexically scoped encoding that also gives the page access to
/// an OmneChannel and OmneStreamEngine.
/// </summary>
public class OseEnc : OMLexedEnc
{
    /// <summary>
    /// Field ids of the service registration requests and of the watch records saveWatches writes
    /// (RqInfo and WatchInfo write the same ids).
    /// </summary>
    public const int PG_SERVICE_REQ   = OMFieldIds.MNM_REQUEST;
    public const int PG_SERVICE_ID    = OMFieldIds.MNM_LEX_REF;
    public const int PG_RULE_TYPE     = OMFieldIds.MNM_RULE;
    public const int PG_GROUP_ID      = OMFieldIds.MNM_HOT_SPARE_GROUP;
    public const int PG_TYPE_ID       = OMFieldIds.MNM_DATA_TYPE;
    public const int PG_TYPE_INFO     = OMFieldIds.MNM_GENERIC_PARAMETER;
    public const int PG_WATCH_KEY_ID  = OMFieldIds.MNM_OBJECT_KEY;

    /// <summary> Permission level of the page refs the engine adds with a plain text help. </summary>
    public const int OMPAGE_INFO_IS_TEXT = OMLexedEnc.MIN_PERMISSION_LEVEL;

    //////////////////////////////////////// 
    public OseEnc(OMNEVerse oController, System.String sName):base(oController, sName)
    {
        // The base constructor already ran; this call also clears the channel and engine.
        initOMLexedEnc();
    }

    /// <summary> Specify the channel/engine
    /// 
    /// </summary>
    public virtual void  setChannel(OmneChannel oChannel)
    {
        PRO_oChannel = oChannel;
    }

    public virtual void  setEngine(OmneStreamEngine oEngine)
    {
        PRO_oEngine = oEngine;
    }
    
    /// <summary>
    /// A cached page gets the current channel and engine injected on every fetch, so changes made
    /// through setChannel or setEngine reach pages already cached.
    /// </summary>
    protected override object getCachedObject(System.String sPage)
    {
        object oPage = base.getCachedObject(sPage);

        if (oPage == null)
        {
            // A cache miss passes null through so the base class can create the page.
            return oPage;
        }

        OseStdPage oOsePage;
        try
        {
            oOsePage = (OseStdPage) oPage;
        }
        catch (System.InvalidCastException e)
        {
            // Every page under this encoding must be an OseStdPage.
            throw OMErrors.OMcreate(6, this, "getCachedObj");
        }
        oOsePage.setChannel(PRO_oChannel);
        oOsePage.setEngine(PRO_oEngine);

        return oOsePage;
    }
    
    /// <summary>
    /// New instances get the same injection as cached ones, and must also be OseStdPage.
    /// </summary>
    protected override System.Object createInstance(System.String sPackage, System.String sPage)
    {
        object oPage = base.createInstance(sPackage, sPage);

        OseStdPage oOsePage;
        try
        {
            oOsePage = (OseStdPage) oPage;
        }
        catch (System.InvalidCastException e)
        {
            throw OMErrors.OMcreate(6, this, "createInstance");
        }
        oOsePage.setChannel(PRO_oChannel);
        oOsePage.setEngine(PRO_oEngine);

        return oOsePage;
    }

    //////////////////////////////////////// 
    protected override void  initOMLexedEnc()
    {
        // Base state is reset first, then the fields this class adds.
        base.initOMLexedEnc();

        PRO_oChannel = null;
        PRO_oEngine  = null;
    }
    

    protected internal OmneChannel PRO_oChannel;
    protected internal OmneStreamEngine PRO_oEngine;
}
