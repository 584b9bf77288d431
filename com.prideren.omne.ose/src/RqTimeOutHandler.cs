namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMRequest = com.prideren.omne.om.OMRequest;
using Observable = com.prideren.omne.om.Observable;
using Observer = com.prideren.omne.om.Observer;


/// <summary> Request timeout handler.
/// 
/// </summary>
public class RqTimeOutHandler : Observer
{
    public RqTimeOutHandler() : base()
    {
    }
    /// <summary>
    /// Called when a non-watch request times out; the observer argument must be the request's RqCb.
    /// </summary>
    public void  update(Observable oRq, System.Object oArg)
    {

        OMRequest oStdRq = (OMRequest) oRq;
        RqCb oCb = (RqCb) oArg;

        // Call the callback object notify method with a null response.
        // This means a timeout occurred.
        try
        {
            // A null response is how the callback tells a timeout from a real reply, so callbacks
            // must accept a null message.
            oCb.notify(oStdRq, null, null);
        }
        catch (OMException poExc)
        {
            // Exceptions are procesed in the completion handler.  Catch
            // here to handle in update method
        }
    }
}
