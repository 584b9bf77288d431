/*
 * Start-of-close callback that only casts its context to OmneStreamEngine, so a context of any
 * other type throws InvalidCastException.
 */
namespace com.prideren.omne.ose;


////////////////////////////////////////
using OMStdOpenCloseCB    = com.prideren.omne.callbacks.OMStdOpenCloseCB;

public class ose_start_close_callback:OMStdOpenCloseCB
{

    public ose_start_close_callback()
    {
    }
    
    public override void OMcall(System.String sDeviceName, System.Object oContext)
    {
        OmneStreamEngine oEngine = (OmneStreamEngine) oContext;
    }
}
