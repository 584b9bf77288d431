/*
 * Assembles per-instrument tick increment tables from streamed rows. A begin marker (field 44002)
 * starts a fresh list, plain rows are appended to it, and an end marker (field 44003) replaces the
 * calculator's table in CalTick.PUB_oTickInc. Only instruments already listed there are handled.
 */
using System;
using System.Collections.Generic;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable]
    public class TickTableWatcher : WatchCb
    {
        /// <summary>
        /// Ignores null messages.
        /// </summary>
        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                if (oMnm != null)
                {
                    UpdateTickTable(oMnm);
                }
            }
            catch (System.Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Rows arriving without an earlier begin marker for their key are dropped, as is an end
        /// marker with no list collected. A second begin marker discards the rows gathered so far.
        /// Rows that GetHandledata turns into null are skipped.
        /// </summary>
        private void UpdateTickTable(OMNM oMnm)
        {
            try
            {
                string uniqueInstrumentKey = oMnm.OMgetDataString(54167, 0);
                if (!CalTick.PUB_oTickInc.ContainsKey(uniqueInstrumentKey))
                {
                    return;
                }
                // reset if begin indicator
                if (oMnm.OMgetFieldCount(44002) > 0)
                {
                    PRI_oLocalCache[uniqueInstrumentKey] = new List<TickIncData>();
                }
                // if normal rows
                else if (oMnm.OMgetFieldCount(44003) == 0)
                {
                    if (PRI_oLocalCache.ContainsKey(uniqueInstrumentKey))
                    {
                        List<TickIncData> tickSizeIncrementData = PRI_oLocalCache[uniqueInstrumentKey];
                        TickIncData inoutTickInc = TickTableFinder.GetHandledata(oMnm);
                        if (inoutTickInc != null)
                        {
                            tickSizeIncrementData.Add(inoutTickInc);
                        }
                    }
                }
                // on end indicator move the collected rows to the calculator
                else if (oMnm.OMgetFieldCount(44003) > 0 && PRI_oLocalCache.ContainsKey(uniqueInstrumentKey))
                {
                    List<TickIncData> tickSizeIncrementData = PRI_oLocalCache[uniqueInstrumentKey];
                    //move data from local to cal and release cache list
                    PRI_oLocalCache.Remove(uniqueInstrumentKey);
                    CalTick.PUB_oTickInc.Remove(uniqueInstrumentKey);
                    CalTick.PUB_oTickInc[uniqueInstrumentKey] = tickSizeIncrementData;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Per-instrument lists still being collected; an entry lives from its begin marker to its
        /// end marker.
        /// </summary>
        private Dictionary<string, List<TickIncData>> PRI_oLocalCache = new Dictionary<string, List<TickIncData>>();
    }
}
