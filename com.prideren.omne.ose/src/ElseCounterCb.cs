namespace com.prideren.omne.ose;

using OMNM = com.prideren.omne.om.OMNM;

/// <summary> The station engine ElseCounter callback handler.
/// 
/// </summary>
public class ElseCounterCb : WatchCb
{
    /// <summary>
    /// The context must be the ElseCounter that this callback updates.
    /// </summary>
    public void notify(OMNM oNm, int iType, WatchInfo oWatch, System.Object oContext)
    {

        ((ElseCounter)oContext).inc(oNm);
    }
}
