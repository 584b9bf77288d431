/*
 * Abstract base for engine pages: the constructor sets the page category, and getEngine resolves
 * the engine that a request names.
 */
namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using OMMessage = com.prideren.omne.om.OMMessage;

using OmneChannel = com.prideren.omne.omnechannel.OmneChannel;

using System;


/// <summary> StdPage to handle common functions for extendedd pages.
/// 
/// </summary>
public abstract class OmneStreamEnginePage:OMPage
{
    
    public OmneStreamEnginePage() : base()
    {
        PRO_sCategory = "OmneStreamEngine.NET";
    }
    
    
    /// <summary> Find the current engine.
    /// 
    /// </summary>
    /// <param name="oVerse">
    /// @return 
    /// </param>
    /// <throws>  OMException </throws>
    protected internal OmneStreamEngine getEngine(OMNEVerse oVerse, OMNM oNm)
    {
        OmneStreamEngine oVE;
        
        ////////////////////////////////////////
        string sEngine = (string) OMPage.getParam(oNm, 23001);
        // The engine is fetched from the verse under the name in parameter 23001 plus the suffix
        // ":OmneStreamEngine", so a name of "ose" is fetched as "ose:OmneStreamEngine".
        object oObj = (object) oVerse.OMfetchObject(sEngine + ":OmneStreamEngine");
        if (oObj == null)
        {
            // A missing object raises error 7, and an object of another type raises error 6 at the
            // cast below, so callers get either an engine or an exception.
            throw OMErrors.OMcreate(7, this, "getEngine");
        }
        
        try
        {
            oVE = (OmneStreamEngine) oObj;
        }
        catch (System.InvalidCastException cce)
        {
            throw OMErrors.OMcreate(6, this, "getEngine");
        }
        
        return oVE;
    }
}
