/*
 * Timer callback that locks the engine passed as context, skips the run when polling is inhibited,
 * and otherwise snapshots the polled watch list. Outside the lock, for each watch whose images()
 * list is not empty, it passes every PRO_oPendingImages entry to notifyImage and then clears the
 * images. It then calls notifyPolled on every watch in the snapshot.
 */
namespace com.prideren.omne.ose;

using System.Collections;
using System.Threading;
using OMCallback = com.prideren.omne.om.OMCallback;
using OMException = com.prideren.omne.om.OMException;
using OMTimerCallback = com.prideren.omne.om.OMTimerCallback;

/// <summary> Timer handler to compact messages.
/// 
/// </summary>
public class CompactTimerCB : OMTimerCallback, OMCallback
{
    public void OMcall(string sDeviceName, System.Object oContext)
    {
        OmneStreamEngine oOse = (OmneStreamEngine)oContext;
        IList oWatchList;
        int iNumWatches;

        lock (oOse)
        {
            if (oOse.pollingInhibited())
            {
                // Inhibited so exit
                return;
            }

            // Make a copy of the watch list since it may change.
            oWatchList = new System.Collections.ArrayList(oOse.PRO_oPolledWatches);
            iNumWatches = oWatchList.Count;
        }

        // Working from the snapshot lets watches be added or removed during the callbacks without
        // disturbing this loop, and the engine lock is not held while they run.
        for (int iIndx = 0; iIndx < iNumWatches; iIndx++)
        {
            WatchInfo oWatch = (WatchInfo)oWatchList[iIndx];
            if (oWatch.images().Count > 0)
            {
                for (int i = 0; i < oWatch.PRO_oPendingImages.Count; i++)
                {
                    oWatch.notifyImage((com.prideren.omne.om.OMByteBuffer)oWatch.PRO_oPendingImages[i]);
                }
                oWatch.clearImages();
            }
            oWatch.notifyPolled();
        }
    }
}
