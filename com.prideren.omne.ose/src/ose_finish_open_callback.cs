/*
 * Runs when the channel finishes opening, and does nothing if the engine has stopped or been
 * cleaned. Otherwise it asks to join the hot spare group if one is set. It then sends the login
 * when a login watch exists, or sends the watches and registrations directly.
 */
namespace com.prideren.omne.ose;



public class ose_finish_open_callback : com.prideren.omne.callbacks.OMStdOpenCloseCB
{
    public ose_finish_open_callback()
    {
    }
    
    public override void OMcall(string sDeviceName, object oContext)
    {
        OmneStreamEngine oEngine = (OmneStreamEngine) oContext;

        if (oEngine.stopped() || oEngine.cleaned())
        {
            return;
        }
        
        if (oEngine.PRO_sHotSpareGrp != null)
        {
            oEngine.PRO_oChannel.sendMsg(oEngine.buildAddHotSpareRq(oEngine.PRO_sHotSpareGrp));
        }
        if (oEngine.PRO_oLoginWatch != null)
        {
            oEngine.sendLogin();
        }
        else
        {
            // Send data watches and registrations
            // Do watches first since their "want refresh" flag is cleared.
            oEngine.sendWatches();
            oEngine.sendRegistrations();
        }
        oEngine.trace(20, "...sent intial login/watches/registrations");
    }
}
