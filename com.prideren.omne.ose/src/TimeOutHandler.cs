/*
 * Timeout observer that takes the WatchInfo stored as the timed-out OMRequest's context and calls
 * its notifyTimeOut.
 */
namespace com.prideren.omne.ose;

////////////////////////////////////////
using Observable = com.prideren.omne.om.Observable;
using Observer = com.prideren.omne.om.Observer;


/// <summary> Timeout handler for data requests.
/// 
/// </summary>
public class TimeOutHandler : Observer
{
    public TimeOutHandler() : base()
    {
    }
    public void  update(Observable oRq, System.Object oArg)
    {

        ((WatchInfo)((com.prideren.omne.om.OMRequest) oRq).OMgetContext()).notifyTimeOut();
    }
}
