/*
 * Keeps position records keyed by string and tells registered listeners when records are added or
 * changed. Add and Notify send nothing until PUB_bPosCompleted is set, either by the constructor
 * or by PosComplete after OnPosComplete has run. Each notification is a NotifyMsg. On the main
 * frame's thread it goes straight to NotifyAll. From another thread it is passed to the frame's
 * window through SendMessage as a GCHandle. GetOpenPositions derives a count from the stored
 * records with a filter.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using com.prideren.omne.om;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable()]
    public class PositionStore : CommonStore<string, PositionRecord>
    {
        /// <summary>
        /// Table of integer pairs; readonly fixes only the reference, so callers can still change
        /// the array contents.
        /// </summary>
        public static readonly int[ , ] PUB_iFieldMap = new int[,]
		{
			{ 0, 10100 },
			{ 2, 10101 },
			{ 35, 749 },
			{ 3, 54260 },
			{ 6, 54261 },
			{ 12, 54263 },
			{ 17, 31003 },
			{ 18, 54014 },
			{ 19, 54013 },
			{ 20, 54043 },
			{ 21, 54041 },
			{ 33, 54037 },
			{ 34, 54038 },
			{ 22, 54044 },
			{ 23, 54042 },
			{ 4, 54374 },
			{ 7, 54375 },
			{ 24, 54263 },
			{ 25, 50100 },
			{ 26, 50101 },
			{ 32, 54008 },
			{ 39, 56965 },
			{ 10, 56961 },
			{ 37, 56962 },
			{ 11, 56963 },
			{ 38, 56964 },
			{ 9, 56967 },
			{ 43, 54434 },
			{ 49, 11011 },
			{ 48, 11010 },
			{ 50, 57105 },
			{ 51, 57106 },
			{ 52, 57107 },
			{ 53, 57044 },
			{ 54, 57950 },
			{ 55, 57951 },
			{ 56, 57952 },
			{ 57, 53378 },
			{ 58, 53379 },
			{ 70, 53391 },
			{ 76, 57956 },
			{ 77, 57957 },
			{ 78, 57954 },
			{ 79, 57955 },
			{ 80, 57155 },
			{ 82, 57958 },
			{ 85, 57187 }
		};

        /// <summary>
        /// Same two-column pair layout as PUB_iFieldMap, kept as a separate table.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRMS = new int[,]
		{
			{ 28, 54009 },
			{ 29, 54035 },
			{ 30, 54019 },
			{ 31, 10105 },
			{ 40, 56969 },
			{ 44, 57003 },
			{ 45, 57004 },
			{ 46, 53190 },
			{ 47, 53191 },
			{ 59, 31041 },
			{ 69, 31042 },
			{ 75, 53544 },
			{ 71, 31043 },
			{ 72, 31044 },
			{ 73, 31045 },
			{ 74, 31046 },
			{ 84, 57186 },
			{ 85, 57187 }
		};

        public static readonly int[,] PUB_iFieldMapPRF = new int[,]
		{
			{ 60, 57406 },
			{ 61, 57407 },
			{ 62, 57408 },
			{ 63, 57409 },
			{ 64, 57410 },
			{ 65, 57411 },
			{ 66, 57412 },
			{ 67, 57417 },
			{ 68, 57418 },
			{ 83, 54225 }
		};


        /// <summary>
        /// PUB_bPosCompleted gates every notification from Add and Notify, while
        /// PUB_bPosRRCompleted is set earlier in PosComplete, before OnPosComplete handlers run.
        /// </summary>
        public bool PUB_bPosCompleted;
        public bool PUB_bPosRRCompleted;

        /// <summary>
        /// Both flags start equal; passing true lets adds notify listeners at once instead of
        /// waiting for PosComplete.
        /// </summary>
        public PositionStore(int iSize, bool bPosComplete) : base(iSize)
        {
            try
            {
                PUB_bPosRRCompleted = PUB_bPosCompleted = bPosComplete;
            }
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Same as the sized constructor but uses the base class's parameterless constructor.
        /// </summary>
        public PositionStore(bool bPosComplete)
        {
            try
            {
                PUB_bPosRRCompleted = PUB_bPosCompleted = bPosComplete;
            }
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Raised by PosComplete between its two status updates.
        /// </summary>
        public event MethodInvoker OnPosComplete;
        /// <summary>
        /// Calls OnGenNotify on each listener in list order on the calling thread; since the catch
        /// sits outside the loop, an exception from one listener skips the remaining ones and is
        /// only logged.
        /// </summary>
        public void NotifyAll(NotifyMsg oMsg)
        {
            try
            {
                for (int i = 0; i < PRO_oGenNotList.Count; i++)
                {
                    PRO_oGenNotList[i].OnGenNotify(oMsg);
                }
            }
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        public void PosComplete()
        {
            try
            {
				PUB_bPosRRCompleted = true;
				AppMain.PUB_oMainFrame.UpdateStatusLogin("All positions fetched. Loading...", "", false, false);

				// Handlers see PUB_bPosRRCompleted true but PUB_bPosCompleted unchanged, so
				// records they add here raise no notifications; the flag is set afterwards, just
				// before the login check.
				if (OnPosComplete != null)
				{
					OnPosComplete();
				}
                AppMain.PUB_oMainFrame.UpdateStatusLogin("All positions loaded.", "", false, false);
				PUB_bPosCompleted = true;
				AppMain.PUB_oMainFrame.DecideIfLoginComplete();

			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Stores the record first, then announces it with message code 102 once loading is
        /// complete and at least one listener exists.
        /// </summary>
        public override void Add(string sKey, PositionRecord oValue)
        {
			try
			{
				base.Add(sKey, oValue);
				if (PUB_bPosCompleted)
				{
					if (PRO_oGenNotList.Count > 0)
					{
						NotifyMsg oMsg = new NotifyMsg();
						oMsg.sKey = sKey;
						oMsg.iMessage = 102;//Both
						// From another thread the message goes to the main frame's window through
						// SendMessage, which waits until the window has processed it, with the
						// NotifyMsg carried as a GCHandle cast to IntPtr.
						if (AppMain.PUB_oMainFrame.InvokeRequired)
						{
							User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1027, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
						}
						else
						{
							NotifyAll(oMsg);
						}
					}


				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }


        /// <summary>
        /// Same as Add, but the caller chooses the message code instead of 102.
        /// </summary>
        public void Add(string sKey, PositionRecord oValue, int iMsg)
        {
			try
			{
				base.Add(sKey, oValue);
				if (PUB_bPosCompleted)
				{
					if (PRO_oGenNotList.Count > 0)
					{
						NotifyMsg oMsg = new NotifyMsg();
						oMsg.sKey = sKey;
						oMsg.iMessage = iMsg;
						if (AppMain.PUB_oMainFrame.InvokeRequired)
						{
							User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1027, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
						}
						else
						{
							NotifyAll(oMsg);
						}
					}


				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Announces a key without touching storage, under the same completion and listener checks
        /// as Add.
        /// </summary>
        public void Notify(string sKey, int iMsg)
        {
			try
			{
				if (PUB_bPosCompleted)
				{
					if (PRO_oGenNotList.Count > 0)
					{
						NotifyMsg oMsg = new NotifyMsg();
						oMsg.sKey = sKey;
						oMsg.iMessage = iMsg;
						if (AppMain.PUB_oMainFrame.InvokeRequired)
						{
							User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1027, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
						}
						else
						{
							NotifyAll(oMsg);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Like Notify(sKey, iMsg) but also puts the record into the message for listeners.
        /// </summary>
        public void Notify(string sKey, BaseRecord oRec, int iMsg)
        {
			try
			{
				if (PUB_bPosCompleted)
				{
					if (PRO_oGenNotList.Count > 0)
					{
						NotifyMsg oMsg = new NotifyMsg();
						oMsg.sKey = sKey;
						oMsg.oRec = oRec;
						oMsg.iMessage = iMsg;
						if (AppMain.PUB_oMainFrame.InvokeRequired)
						{
							User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1027, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
						}
						else
						{
							NotifyAll(oMsg);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
        }

        /// <summary>
        /// Counts the stored records not returned by a filter with one integer comparison, both
        /// values 0, at position 9.
        /// </summary>
        public int GetOpenPositions()
        {
			try
			{
				CompareValues value = new CompareValues();
				value.PUB_oValue1 = 0;
				value.PUB_oValue2 = 0;
				IntFilter onTotalFilter = new IntFilter();
				onTotalFilter.Add(value);
				onTotalFilter.setPosition(9);
				ArrayList lstFilters = new ArrayList();
				lstFilters.Add(onTotalFilter);
				List<string> lstOrderIDs;
				// FilterData fills lstOrderIDs with the matching keys; only a return of 1 is
				// treated as success.
				int iRetVal = FilterData(lstFilters, out lstOrderIDs, null);
				if (iRetVal == 1)
				{
					// For example, 12 stored records with 5 matches give 7; equal or larger match
					// counts fall through to 0.
					if (PRO_oStorage.Count > lstOrderIDs.Count)
						return PRO_oStorage.Count - lstOrderIDs.Count;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
            // Reached when filtering fails, when no records are left unmatched, or after a logged
            // exception.
            return 0;
        }

    }
}
