/*
 * Keeps order records and puts each stored key in a working set or a completed set, depending on
 * whether field 27 reads "complete". It attaches or detaches the record's timer as the key moves
 * between sets. Until WOComplete sets PUB_bWOCompleted, Add stores without notifying; after that,
 * it raises OnUserAdded for new users and notifies listeners with message code 100. Order keys
 * waiting on a token are queued with AddToSymMissingOrders and released on the main frame's thread
 * by HandleSymMissingOrders. Static helpers compare message sequence numbers, derive a create time
 * and a latency field from a message, and keep a shared set of user tags.
 */
using com.prideren.omne.om;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The working and completed views are filtered with FilterDataWO/FilterDataCO and
    /// QualifyWO/QualifyCO, which run the base filter rules over that set's keys only.
    /// </summary>
    [Serializable]
    public class OrderStore : CommonStore<string, OrderRecord>
    {
        /// <summary>
        /// Static two-column integer table. A first-column value can appear in more than one row
        /// (66 and 153 each do), and so can a second-column value (49247).
        /// </summary>
        public static readonly int[,] PUB_iFieldMap = new int[,] { 
            {2, 54008},
            {7, 10101},
            {9, 54013},
            {12, 54014},
            {15, 10300},
            {18, 10333},
            {19, 12003},
            {23, 10306},
            {25, 12004},
            {27, 10303},
            {28, 12005},
            {29, 49247},
            {30, 12008},
            {35, 12016},
            {45, 31003},
            {46, 10322},
            {50, 49238},
            {51, 10308},
            {56, 10304},
            {58, 12027},
            {63, 10100},
            {64, 49247},
            {39, 50100},
            {65, 50101},
            {66, 20008},
            {66, 54806},
            {67, 49273},
            {70, 49264},
            {88, 54452},
            {87, 54451},
            {89, 54453},
            {90, 54454},
            {93, 54481},
            {94, 54482},
            {95, 30002},
            {96, 31804},
            {97, 54120},
            {98, 54486},
            {101, 54494},
            {102, 54495},
            {103, 54496},
            {104, 30007},
            {105, 31805},
            {108, 54190},
            {113, 54488},
            {144, 57085},
            {145, 57086},
            {116, 54591},
            {109, 54569},
            {117, 12002},
            {118, 57040},
            {119, 57041},
            {120, 57042},
            {121, 57043},
            {122, 57044},
            {123, 57045},
            {124, 57046},
            {125, 57047},
            {128, 56956},
            {129, 53184},
            {111, 54572},
            {131, 57049},
            {138, 57065},
            {139, 57064},
            {140, 54490},
            {142, 54710},
            {99, 54487},
            {114, 54549},
            {143, 57084},
            {147, 54497},
            {148, 54629},
            {149, 54671},
            {150, 57087},
            {151, 57089},
            {152, 57088},
            {153, 57099},
            {153, 57104},
            {155, 54119},
            {156, 57120},
            {157, 57121},
            {158, 57122},
            {159, 57123},
            {161, 57124},
            {162, 10358},
            {165, 54490},
            {170, 57128},
            {171, 57133},
            {172, 57134},
            {174, 57150},
            {175, 54856},
            {177, 54130},
            {178, 49294},                                                
            {179, 56969},
            {180, 56961},
            {181, 54262},
            {182, 56963},
            {183, 56971},
            {184, 56970},
            {187, 56977},
            {188, 57950},
            {190, 57170},
            {191, 57172},
            {192, 53392},
            {193, 57953},
            {194, 53085},
            {195, 53088},                        
            {198, 12047},
            {199, 53647},
            {201, 54004}
        };
        /// <summary>
        /// Same layout as PUB_iFieldMap. The values 45, 66, 153, 167 and 169 each appear in the
        /// first column of more than one row.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapOH = new int[,] {
            {15, 10300},
            {23, 10306},
            {63, 10100},
            {30, 12008},
            {45, 31003},
            {45, 54247},
            {48, 10318},
            {50, 49238},
            {46, 10322},
            {52, 10307},
            {56, 10304},
            {64, 49247},
            {66, 20008},
            {66, 54806},
            {43, 10311},
            {19, 12003},
            {35, 54054},
            {95, 30002},
            {96, 31804},
            {101, 54494},
            {102, 54495},
            {103, 54496},
            {104, 30007},
            {105, 31805},
            {108, 54190},
            {111, 54572},
            {112, 54570},
            {39, 50100},
            {65, 50101},
            {131, 57049},
            {136, 22},
            {137, 30},
            {134, 25},
            {135, 31},
            {141, 57025},
            {148, 54629},
            {149, 54671},
            {28, 12005},
            {153, 57099},
            {153, 57104},
            {166, 50400},
            {167, 50401},
            {167, 50404},
            {168, 50600},
            {169, 50601},
            {169, 50604},
            {122, 57044},
            {176, 16},
            {179, 56969},
            {196, 6},
            {198, 12047},
            {201, 54004}
        };

        /// <summary>
        /// These static events are shared by every OrderStore. They are raised only when AddUserTag
        /// or DeleteUserTag actually changes the tag set.
        /// </summary>
        public static event Action<string> OnUserTagAdded;
        public static event Action<string> OnUserTagDeleted;

        /// <summary>
        /// Keys of completed orders, used as a set (the values are null). Add keeps a key in at
        /// most one of this set and PRI_oWorking.
        /// </summary>
        private Dictionary<string, string> PRI_oCompleted = new Dictionary<string, string>(10000);
        /// <summary>
        /// Keys of orders whose field 27 reads anything other than "complete".
        /// </summary>
        private Dictionary<string, string> PRI_oWorking = new Dictionary<string, string>(1000);
        /// <summary>
        /// Maps a token to the order keys queued under it by AddToSymMissingOrders; duplicate keys
        /// are kept.
        /// </summary>
        private Dictionary<string, List<string>> PRI_oSymMissing = new Dictionary<string, List<string>>();
        /// <summary>
        /// Static, so all instances share one tag set. Clear on any instance empties it without
        /// raising OnUserTagDeleted.
        /// </summary>
        public static Hashtable PUB_oOrderUserTags = new Hashtable();

        /// <summary>
        /// These receivers are told about every token passed to doHandleSymMissingOrders. Clear
        /// empties this list, so they have to register again after it.
        /// </summary>
        private List<IMissToOtherStore> PRI_oOtherStores = new List<IMissToOtherStore>();

        /// <summary>
        /// WOComplete sets this last. While it is false, Add neither raises OnUserAdded nor
        /// notifies listeners.
        /// </summary>
        public bool PUB_bWOCompleted = false;
        /// <summary>
        /// Both WOComplete and WOCompleteLocal set this. While it is false, HandleSymMissingOrders
        /// discards a token's queued keys instead of delivering them.
        /// </summary>
        public bool PUB_bWORRCompleted = false;

        public delegate void UserHandler(int iIndex, string sUser);
        /// <summary>
        /// iIndex is the user's position in AppMain.PUB_oUsers just after the user was added.
        /// </summary>
        public event UserHandler OnUserAdded;
        public event MethodInvoker OnWOComplete;

        public OrderStore()
            : base()
        {
        }
        public OrderStore(int iSize)
            : base(iSize)
        {
        }
        /// <summary>
        /// Called on each tick of MessageInterchange's timer.
        /// </summary>
        public void ProcessQueue()
        {
        }
        /// <summary>
        /// Duplicates are ignored, so a store registered twice is still called only once per token.
        /// </summary>
        public void AddToOtherStoreList(IMissToOtherStore oOtherStore)
        {
            try
            {
                if (PRI_oOtherStores != null && !PRI_oOtherStores.Contains(oOtherStore))
                    PRI_oOtherStores.Add(oOtherStore);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        public void RemoveFromOtherStoreList(IMissToOtherStore oOtherStore)
        {
            try
            {
                if (PRI_oOtherStores != null)
                    PRI_oOtherStores.Remove(oOtherStore);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Sets only PUB_bWORRCompleted and raises OnWOComplete. PUB_bWOCompleted keeps its value,
        /// so Add keeps storing without notifications.
        /// </summary>
        public void WOCompleteLocal()
        {
            try
            {
                PUB_bWORRCompleted = true;
                if (OnWOComplete != null)
                    OnWOComplete();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// The order of steps matters. Cached messages are processed while PUB_bWOCompleted is
        /// still false, so anything they store through Add raises no per-order notifications.
        /// OnWOComplete runs next, and only then does the flag turn on and the login check run.
        /// </summary>
        public void WOComplete()
        {
            try
            {
                PUB_bWORRCompleted = true;
                AppMain.PUB_oMainFrame.UpdateStatusLogin("Processing cached orders...", "", false, false);
                AppMain.PUB_oIntElseRoutineHandler.ProcessCachedMnms();
                AppMain.PUB_oMainFrame.UpdateStatusLogin("All orders fetched. Loading...", "", false, false);
                if (OnWOComplete != null)
                    OnWOComplete();
                PUB_bWOCompleted = true;
                AppMain.PUB_oMainFrame.DecideIfLoginComplete();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        public bool IsWorking(string sKey)
        {
            try
            {
                if (sKey != null)
                    return PRI_oWorking.ContainsKey(sKey);

                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        public bool IsCompleted(string sKey)
        {
            try
            {
                if (sKey != null)
                    return PRI_oCompleted.ContainsKey(sKey);

                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        /// <summary>
        /// Counts keys in the working set, not stored records. Records stored with AddSilent or
        /// AddSpl are in neither set.
        /// </summary>
        public int Working
        {
            get { return PRI_oWorking.Count; }
        }
        public int Completed
        {
            get { return PRI_oCompleted.Count; }
        }

        /// <summary>
        /// A null tag makes Hashtable throw. That exception, and any exception from a handler, is
        /// swallowed without logging.
        /// </summary>
        public static void AddUserTag(string sItem)
        {
            try
            {
                if (!PUB_oOrderUserTags.ContainsKey(sItem))
                {
                    PUB_oOrderUserTags.Add(sItem, null);
                    if (OnUserTagAdded != null)
                        OnUserTagAdded(sItem);
                }
            }
            catch { }
        }
        public static void DeleteUserTag(string sItem)
        {
            try
            {
                if (PUB_oOrderUserTags.ContainsKey(sItem))
                {
                    PUB_oOrderUserTags.Remove(sItem);
                    if (OnUserTagDeleted != null)
                        OnUserTagDeleted(sItem);
                }
            }
            catch { }
        }
        /// <summary>
        /// Empties all bookkeeping, including the static user tags and the other-store
        /// registrations, and then the records. The listener list is kept.
        /// </summary>
        public override void Clear()
        {
            try
            {
                PRI_oCompleted.Clear();
                PRI_oWorking.Clear();
                PRI_oSymMissing.Clear();
                PRI_oOtherStores.Clear();
                PUB_oOrderUserTags.Clear();
                base.Clear();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Drops the key from both sets only; the record stays stored until the base Remove is
        /// called. FilterDataWO/CO look up every key of their set in storage, so a key still in a
        /// set after its record is removed makes that filter return 0.
        /// </summary>
        public void RemoveInternal(string sKey)
        {
            try
            {
                PRI_oWorking.Remove(sKey);
                PRI_oCompleted.Remove(sKey);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Before PUB_bWORRCompleted is set, the token's queue is discarded here, so only the other
        /// stores are told. Example: after load, with keys "A" and "B" queued under "T", both keys
        /// go to every IMissNotification listener and the queue for "T" is removed. The other
        /// stores receive "T" in either case.
        /// </summary>
        public void HandleSymMissingOrders(string sToken)
        {
            try
            {
                if (!PUB_bWORRCompleted)
                {
                    PRI_oSymMissing.Remove(sToken);
                }
                if (PRI_oSymMissing.ContainsKey(sToken) || PRI_oOtherStores.Count != 0)
                {
                    AppMain.PUB_oMainFrame.Invoke(new Action<string>(doHandleSymMissingOrders), sToken);
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Listeners that do not implement IMissNotification are skipped. The queue entry is
        /// removed after delivery, so a later call with the same token delivers nothing unless new
        /// keys were queued.
        /// </summary>
        public void doHandleSymMissingOrders(string sToken)
        {
            try
            {
                if (PRI_oSymMissing.ContainsKey(sToken))
                {
                    IMissNotification oNotifyReceiver;
                    List<string> sDeleters = PRI_oSymMissing[sToken];
                    for (int i = 0; i < PRO_oGenNotList.Count; i++)
                    {
                        oNotifyReceiver = PRO_oGenNotList[i] as IMissNotification;
                        if (oNotifyReceiver != null)
                            oNotifyReceiver.OnMissNotify(sDeleters);
                    }
                    PRI_oSymMissing.Remove(sToken);
                }

                for (int i = 0; i < PRI_oOtherStores.Count; i++)
                {
                    PRI_oOtherStores[i].OnMissToOtherStore(sToken);
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// The token's list is created on first use, and later keys are appended to it.
        /// </summary>
        public void AddToSymMissingOrders(string sToken, string sKey)
        {
            try
            {
                List<string> sKeys;
                if (PRI_oSymMissing.ContainsKey(sToken))
                {
                    sKeys = PRI_oSymMissing[sToken];
                }
                else
                {
                    sKeys = new List<string>();
                    PRI_oSymMissing.Add(sToken, sKeys);
                }
                sKeys.Add(sKey);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Unknown keys are ignored. Re-adding the order through Add moves it to the completed set,
        /// detaches its timer and, after load, notifies listeners.
        /// </summary>
        public void MarkAsFailed(string sKey, string sRemarks)
        {
            try
            {
                OrderRecord oOrder;
                if (!Contains(sKey, out oOrder))
                    return;

                oOrder.Set(27, "complete");
                oOrder.Set(67, "FA");
                oOrder.Set(66, sRemarks);
                Add(sKey, oOrder);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Works like MarkAsFailed with the code "OCOC" and no remark, so field 66 keeps its value.
        /// </summary>
        public void MarkAsOCOCancelled(string sKey)
        {
            try
            {
                OrderRecord oOrder;
                if (!Contains(sKey, out oOrder))
                    return;

                oOrder.Set(27, "complete");
                oOrder.Set(67, "OCOC");
                Add(sKey, oOrder);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Returns true only when the message is strictly older than what the order already holds.
        /// It compares message field 50100 with order field 39 first, and on a tie compares 50101
        /// with field 65. A missing value on either side, or a value that cannot be parsed
        /// (logged), returns false. Examples: 12 against 15 gives true; 15 against 15 with 3
        /// against 7 gives true; 15 against 15 with 7 against 7 gives false.
        /// </summary>
        public static bool IfNewMessageIsOld(OMNM oMnm, OrderRecord oOrder)
        {
            try
            {
                int iSeqNoNew, iSeqNoOld, iMicroNew, iMicroOld;
                if (oMnm.OMgetFieldCount(50100) > 0)
                {
                    iSeqNoNew = Convert.ToInt32(oMnm.OMgetDataString(50100, 0));
                }
                else
                {
                    return false;
                }

                string sSeqNoOld;
                if ((sSeqNoOld = oOrder.Get(39)).Length != 0)
                {
                    iSeqNoOld = Convert.ToInt32(sSeqNoOld);
                }
                else
                {
                    return false;
                }

                if (iSeqNoNew < iSeqNoOld)
                {
                    return true;
                }
                else if (iSeqNoNew > iSeqNoOld)
                {
                    return false;
                }

                if (oMnm.OMgetFieldCount(50101) > 0)
                {
                    iMicroNew = Convert.ToInt32(oMnm.OMgetDataString(50101, 0));
                }
                else
                {
                    return false;
                }

                string sMicroOld;
                if ((sMicroOld = oOrder.Get(65)).Length != 0)
                {
                    iMicroOld = Convert.ToInt32(sMicroOld);
                }
                else
                {
                    return false;
                }

                if (iMicroNew < iMicroOld)
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        /// <summary>
        /// Finds orders left waiting and marks them failed. It snapshots the working keys first
        /// because Add moves keys out of PRI_oWorking during the loop. It works on
        /// AppMain.PUB_oOrderStore, which need not be this instance. An exception ends the rest of
        /// the pass.
        /// </summary>
        public void ClearWaitingWO()
        {
            try
            {
                if (PRI_oWorking.Count == 0) return;
                string[] sIDs = new string[PRI_oWorking.Count];
                PRI_oWorking.Keys.CopyTo(sIDs, 0);
                OrderRecord oO;
                for (int i = 0; i < sIDs.Length; i++)
                {
                    if (AppMain.PUB_oOrderStore.Contains(sIDs[i], out oO))
                    {
                        // Only orders with an empty field 15 whose field 27 exactly matches this
                        // waiting text are marked failed.
                        if (String.IsNullOrEmpty(oO.Get(15)) && oO.Get(27) == "waiting for infrastructure acknowledgement") 
                        {
                            oO.Set(27, "complete");
                            oO.Set(67, "FA");
                            oO.Set(66, "Failed to send");
                            AppMain.PUB_oOrderStore.Add(sIDs[i], oO);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Stores through the base Add, so it skips the working and completed sets, the timer and
        /// user registration. It notifies listeners with code 100 even before PUB_bWOCompleted is
        /// set, and the message carries the key but no record.
        /// </summary>
        public void AddSpl(string sKey, OrderRecord oValue)
        {
            try
            {
                base.Add(sKey, oValue);
                NotifyMsg oNotify = new NotifyMsg();
                oNotify.sKey = sKey;
                oNotify.iMessage = 100;
                for (int i = 0; i < PRO_oGenNotList.Count; i++)
                    PRO_oGenNotList[i].OnGenNotify(oNotify);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Example: key "A1" first arrives with field 27 "open", so it enters the working set and
        /// its timer is attached. A later copy reading "complete" moves it to the completed set and
        /// detaches the timer. A further "complete" copy changes neither the sets nor the timer.
        /// </summary>
        public override void Add(string sKey, OrderRecord oValue)
        {
            try
            {
                OrderRecord oOrder = oValue;
                string sCompleteStatus = oOrder.Get(27);
                if (sCompleteStatus == "complete")
                {
                    if (!PRI_oCompleted.ContainsKey(sKey))
                    {
                        PRI_oCompleted.Add(sKey, null);
                        oOrder.RemoveFromTimer();
                    }
                    PRI_oWorking.Remove(sKey);
                }
                else
                {
                    if (!PRI_oWorking.ContainsKey(sKey))
                    {
                        PRI_oWorking.Add(sKey, null);
                        oOrder.AttachToTimer();
                    }
                    PRI_oCompleted.Remove(sKey);
                }

                // Field 45 gives the user. A user not yet in AppMain.PUB_oUsers is added even
                // during load, but OnUserAdded fires only after PUB_bWOCompleted is set.
                string sUser = oOrder.Get(45);
                if (!AppMain.PUB_oUsers.ContainsKey(sUser))
                {
                    AppMain.PUB_oUsers.Add(sUser, null);
                    if (PUB_bWOCompleted && OnUserAdded != null)
                        OnUserAdded(AppMain.PUB_oUsers.IndexOfKey(sUser), sUser);
                }

                base.Add(sKey, oValue);
                // The notification carries only the key, so listeners read the record back from
                // the store; that is why base.Add runs first.
                if (PUB_bWOCompleted)
                {
                    NotifyMsg oNotify = new NotifyMsg();
                    oNotify.sKey = sKey;
                    oNotify.iMessage = 100;
                    for (int i = 0; i < PRO_oGenNotList.Count; i++)
                        PRO_oGenNotList[i].OnGenNotify(oNotify);
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// A listener that throws stops the listeners after it.
        /// </summary>
        private void NotifyAll(NotifyMsg oNotify)
        {
            try
            {
                for (int i = 0; i < PRO_oGenNotList.Count; i++)
                    PRO_oGenNotList[i].OnGenNotify(oNotify);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Returns a snapshot of any dictionary's keys, so the dictionary can change while the
        /// array is in use. A failure, such as a null argument, returns an empty array and is not
        /// logged.
        /// </summary>
        public string[] GetKeys(Dictionary<string, string> oHash)
        {
            try
            {
                string[] sKeys = new string[oHash.Count];
                oHash.Keys.CopyTo(sKeys, 0);
                return sKeys;
            }
            catch
            {
                return new string[0];
            }
        }
        /// <summary>
        /// Returns true only for keys in the working set that also pass Qualify.
        /// </summary>
        public bool QualifyWO(string sKey, ArrayList aBFParams, ArrayList aBFParamsCxt)
        {
            try
            {
                if (sKey == null || !PRI_oWorking.ContainsKey(sKey))
                    return false;

                return Qualify(sKey, aBFParams, aBFParamsCxt);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true only for keys in the completed set that also pass Qualify.
        /// </summary>
        public bool QualifyCO(string sKey, ArrayList aBFParams, ArrayList aBFParamsCxt)
        {
            try
            {
                if (sKey == null || !PRI_oCompleted.ContainsKey(sKey))
                    return false;

                return Qualify(sKey, aBFParams, aBFParamsCxt);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        public int FilterDataCO(ArrayList oFilterList, out List<string> sKeys, ArrayList oFilterListCxt)
        {
            return FilterData(GetKeys(PRI_oCompleted), oFilterList, out sKeys, oFilterListCxt);
        }
        public int FilterDataWO(ArrayList oFilterList, out List<string> sKeys, ArrayList oFilterListCxt = null)
        {
            return FilterData(GetKeys(PRI_oWorking), oFilterList, out sKeys, oFilterListCxt);
        }
        /// <summary>
        /// Builds "Order &lt;id&gt;: &lt;status&gt;" with the status in lower case. Completed
        /// orders take their status from IntBrdcastWatcher.GetCompletedOrderStatus and other orders
        /// from field 27; an unknown id gives an empty string. Example: working order "A1" with
        /// field 27 "Open" gives "Order A1: open".
        /// </summary>
        public string GetStatusDisplay(string sOrderId)
        {
            try
            {
                OrderRecord oOrderRec;
                string sStatus = String.Empty;
                if (Contains(sOrderId, out oOrderRec))
                {
                    if (IsCompleted(sOrderId))
                    {
                        sStatus = "Order " + sOrderId + ": " + IntBrdcastWatcher.GetCompletedOrderStatus(oOrderRec).ToLower();
                    }
                    else
                    {
                        sStatus = "Order " + sOrderId + ": " + oOrderRec.Get(27).ToLower();
                    }
                }
                return sStatus;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// System.Windows.Forms.Timer raises Tick through the message loop, so once PUB_oTimer is
        /// started, ProcessQueue on the application-wide order store runs on the UI thread every
        /// 100 ms.
        /// </summary>
        private class MessageInterchange : Phoenix
        {
            public System.Windows.Forms.Timer PUB_oTimer;

            public MessageInterchange()
            {
                try
                {
                    PUB_oTimer = new System.Windows.Forms.Timer();
                    PUB_oTimer.Interval = 100;
                    PUB_oTimer.Tick += new EventHandler(Tm_Tick);
                }
                catch (Exception Ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(Ex);
                }
            }
            private void Tm_Tick(Object oSender, EventArgs oArgs)
            {
                try
                {
                    AppMain.PUB_oOrderStore.ProcessQueue();
                }
                catch (Exception Ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(Ex);
                }
            }
        }

        /// <summary>
        /// Sets the create time from message field 56956 when AppMain.GetPureDateTimeFromBOE
        /// returns something other than DateTime.MinValue, and also writes it to field 107 as
        /// "yyyy-MM-dd HH:mm:ss". Then, only when fields 56957, 54307 and 54308 are all present, it
        /// writes a latency figure to field 130.
        /// </summary>
        public static void SetCreateTimeAndLatency(OrderRecord oOrder, OMNM oMnm)
        {
            try
            {
                DateTime dt;
                string sSec, sBase, sNano;
                string sDate = oMnm.OMgetDataString(56956, 0);
                dt = AppMain.GetPureDateTimeFromBOE(sDate);
                if (dt != DateTime.MinValue)
                {
                    oOrder.SetCreateTime(dt);
                    oOrder.Set(107, dt.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                if (oMnm.OMgetFieldCount(56957) == 0
                    || oMnm.OMgetFieldCount(54307) == 0
                    || oMnm.OMgetFieldCount(54308) == 0)
                {
                    return;
                }

                sSec = oMnm.OMgetDataString(56957, 0);
                sBase = oMnm.OMgetDataString(54307, 0);
                sNano = oMnm.OMgetDataString(54308, 0);

                decimal dTime1, dTime2, dDiff;
                dDiff = 0;
                bool bChange = false;
                try
                {
                    // The fraction strings are joined as text, so their digit count sets the
                    // scale. With 56956 "100", 56957 "5", 54307 "100" and 54308 "25", the two
                    // values are 100.5 and 100.25, and the difference scaled by 1,000,000 gives
                    // 250000.
                    dTime1 = decimal.Parse(sDate + "." + sSec, CultureInfo.InvariantCulture);
                    dTime2 = decimal.Parse(sBase + "." + sNano, CultureInfo.InvariantCulture);
                    dDiff = dTime1 - dTime2;
                    dDiff *= 1000000;
                    bChange = true;
                }
                catch
                { }

                // A parse failure leaves bChange false and field 130 unchanged. Truncate cuts
                // toward zero, so a negative difference keeps its sign.
                if (bChange)
                {
                    oOrder.Set(130, decimal.Truncate(dDiff).ToString());
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
    }
}
