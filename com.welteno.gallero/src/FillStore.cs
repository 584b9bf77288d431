/*
 * Extends the generic store for fill records. Add notifies every registered listener with message
 * code 101 and the record, SetFillId groups fill keys under a fill id in PUB_oFills, and Clear
 * empties that grouping along with the records. IsSod is static and reads from the
 * application-wide AppMain.PUB_oFillStore, not from any particular instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    [Serializable]
    public class FillStore : CommonStore<string, FillRecord>
    {
        /// <summary>
        /// Static two-column integer table whose rows are not sorted by either column.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] {
            {2, 54008},
            {8, 10101},
            {9, 49238},
            {10, 54013},
            {11, 10307},
            {12, 10308},
            {13, 54014},
            {16, 10300},
            {19, 12005},
            {20, 10304},
            {21, 749},
            {24, 12016},
            {31, 12003},
            {32, 31003},
            {44, 10100},
            {54, 54572},
            {55, 54570},
            {56, 50100},
            {59, 22},
            {60, 30},
            {57, 25},
            {58, 31},
            {61, 54119},	
            {62, 16},
            {63, 6},
            {3, 54495},
            {4, 54496},
            {5, 54671},
            {1, 54770},
            {6, 12008},
            {7, 10306},
            {15, 49247},
            {14, 54384},
            {50, 67},
        };
        

        public FillStore()
            : base()
        {
        }
        public FillStore(int iSize)
            : base(iSize)
        {
        }
        /// <summary>
        /// Maps each fill id to a SortedList whose keys are that id's fill keys. The values are
        /// always null, so each list works as a sorted set.
        /// </summary>
        public Hashtable PUB_oFills = new Hashtable();
        /// <summary>
        /// A null sFillId is ignored. A repeated fill key collapses into one entry, and a null
        /// sFillKey makes SortedList throw, which is logged.
        /// </summary>
        public void SetFillId(string sFillId, string sFillKey)
        {
            try
            {
                if (sFillId == null)
                    return;

                SortedList oFills;
                if (!PUB_oFills.ContainsKey(sFillId))
                {
                    oFills = new SortedList();
                    PUB_oFills.Add(sFillId, oFills);
                }
                else
                {
                    oFills = PUB_oFills[sFillId] as SortedList;
                }
                oFills[sFillKey] = null;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Returns true only when the fill exists in AppMain.PUB_oFillStore and its field 53 equals
        /// "sod" exactly, with case counted.
        /// </summary>
        public static bool IsSod(string sKey)
        {
            try
            {
                if (sKey == null)
                    return false;

                FillRecord oFill;
                if (AppMain.PUB_oFillStore.Contains(sKey, out oFill))
                    return oFill.Get(53) == "sod";

                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        /// <summary>
        /// The record is stored before the listeners run, so they can read it back. A listener that
        /// throws stops the listeners after it. base.Add logs its own exceptions, so the listeners
        /// are still called when storing fails.
        /// </summary>
        public override void Add(string sKey, FillRecord oValue)
        {
            try
            {
                NotifyMsg oNotify = new NotifyMsg();
                oNotify.sKey = sKey;
                oNotify.oRec = oValue;
                oNotify.iMessage = 101;
                base.Add(sKey, oValue);
                for (int i = 0; i < PRO_oGenNotList.Count; i++)
                    PRO_oGenNotList[i].OnGenNotify(oNotify);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Only the id grouping and the records are emptied; the listener list is kept.
        /// </summary>
        public override void Clear()
        {
            try
            {
                PUB_oFills.Clear();
                base.Clear();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
    }
}
