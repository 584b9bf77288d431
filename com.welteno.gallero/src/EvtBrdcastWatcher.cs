/*
 * Watches an event stream and forwards its notifications to the main window, and helps with order
 * records and timing. notify passes only type-2 notifications whose stream sequence number has
 * changed, wrapping the message in a GCHandle and sending its pointer with window message 1044.
 * HandleData copies two message fields onto every stored order whose basket ID the message lists.
 * CalDelta returns the gap between two timestamps in microseconds.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class EvtBrdcastWatcher : com.prideren.omne.ose.WatchCb
    {
        /// <summary>
        /// Starts at -1, so the first notify goes through unless the stream itself reports -1.
        /// </summary>
        public long PRI_iSeqNo = -1;
        private static long iSeqNo;

        public void notify(com.prideren.omne.om.OMNM oMnmMain, int iType, com.prideren.omne.ose.WatchInfo oWatch, System.Object oContext)
        {
            try
            {
                com.prideren.omne.om.OMNM oMnm = null;

                // Types other than 1 and 2 still record the sequence number below, then return
                // because oMnm stays null.
                switch (iType)
                {
                    case 2:
                        oMnm = oMnmMain;
                        break;

                    case 1:
                        return;
                }

                // iSeqNo is static and shared by all instances, while PRI_iSeqNo is per instance.
                iSeqNo = AppMain.PUB_oOmneConn.GetEvtStreamSequenceNo();
                if (PRI_iSeqNo == iSeqNo)
                    return;
                PRI_iSeqNo = iSeqNo;

                if (oMnm == null)
                    return;

                // The handle keeps oMnm reachable after this method returns, and is not freed
                // here.
                IntPtr iptrNotif = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(oMnm);

                // SendMessage is synchronous, so the window handles the message before notify
                // returns.
                User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1044, IntPtr.Zero, iptrNotif);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static void HandleData(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                // Records are stamped only when all five fields are present.
                if ((oMnm.OMgetFieldCount(54102) > 0) &&
                    (oMnm.OMgetFieldCount(56979) > 0) &&
                    (oMnm.OMgetFieldCount(50100) > 0) &&
                    (oMnm.OMgetFieldCount(50101) > 0) &&
                    (oMnm.OMgetFieldCount(10300) > 0))
                {
                    // Fields 50100 and 50101 are always read at index 0, so every matched record
                    // gets the same values.
                    int iNumRecs = oMnm.OMgetFieldCount(10300);
                    for (int i = 0; i < iNumRecs; i++)
                    {
                        string sBasketID = oMnm.OMgetDataString(10300, i);
                        OrderRecord oOrderRecord;
                        if (AppMain.PUB_oOrderStore.Contains(sBasketID, out oOrderRecord))
                        {
                            oOrderRecord.Set(132, oMnm.OMgetDataString(50100, 0));
                            oOrderRecord.Set(133, oMnm.OMgetDataString(50101, 0));
                            // Adds the updated record under its existing basket ID.
                            AppMain.PUB_oOrderStore.Add(sBasketID, oOrderRecord);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static decimal CalDelta(System.DateTime oDT2, System.DateTime oDT1, string sUsec2, string sUsec1)
        {
            try
            {
                // Microseconds times 10 gives 100 ns ticks, for example "250" gives 2500 ticks.
                DateTime oStartTime = oDT1.AddTicks(int.Parse(sUsec1) * 10);
                DateTime oEndTime = oDT2.AddTicks(int.Parse(sUsec2) * 10);
                TimeSpan oDelta = oEndTime - oStartTime;

                // Ticks divided by 10 gives microseconds, for example a 1 ms gap of 10000 ticks
                // gives 1000.
                decimal delta = decimal.Divide(oDelta.Ticks, System.Convert.ToDecimal(10));

                return delta;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // A number that fails to parse is logged and gives 0.
                return 0;
            }
        }
    }
}
