namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMException = com.prideren.omne.om.OMException;
using Observable = com.prideren.omne.om.Observable;
using Observer = com.prideren.omne.om.Observer;


/// <summary> Flash thread timeout handler.
/// 
/// </summary>
public class FlashHandler : Observer
{
    private OmneStreamEngine PRI_oVE;

    /// <summary>
    /// The engine is kept so each flash can be rescheduled on its callout timer.
    /// </summary>
    public FlashHandler(OmneStreamEngine oVE) : base()
    {

        PRI_oVE = oVE;
    }

    ////////////////////////////////////////
    public void  update(Observable oRq, System.Object oArg)
    {

        Flasher flasherPendingWatch = (Flasher) oRq;
        WatchInfo oWatch = (WatchInfo) oArg;
        // Ticks minus the Unix-epoch offset, divided by 10000, gives milliseconds since 1970, the
        // unit of PRO_lLastMsg. The 10 ms slack stops a timer firing slightly early from keeping
        // the flash alive; e.g. with a 500 ms interval, a gap over 490 ms turns the flash off.
        if ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L - oWatch.PRO_lLastMsg > (oWatch.PRO_lFlashInterval - 10L))
        {
            // Last messsage was received too long ago
            oWatch.notifyFlashOff();
            // No reschedule here, so the flash timer stops until a new message starts it again.
            return ;
        }

        // Do a flash and reset the flash time
        oWatch.PRO_oFlasher.change();
        try
        {
            // Re-inserting re-arms the flasher for one more interval; each firing schedules only
            // the next one.
            PRI_oVE.PRO_oCallOut.OMinsert(oWatch.PRO_oFlasher, oWatch, false, oWatch.PRO_lFlashInterval);
        }
        catch (OMException poExc)
        {
            // Exceptions as not propagated.  Catch here
        }
    }
}
