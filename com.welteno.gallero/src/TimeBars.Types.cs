/*
 * Nested helper types for the TimeBars chart form, plus the callback classes that carry data to
 * it. HisWatcher, GenWatcher and TimeZoneRqHandler run as connection callbacks. Each pins the
 * incoming OMNM in a GCHandle and passes it to a form handle with SendMessage and a fixed message
 * code. TSwitch's WndProc handles those codes on the window's thread: it unwraps the message,
 * frees the handle and calls the matching TimeBars handler, chosen by which fields the message
 * carries. DelayedRqHandler keeps a static per-exchange table filled by one history request. That
 * table is only read back after the completion notification, and Clear resets it. Indicator3
 * indexes line names by field without duplicates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification

    {
        private class LO
        {
            public double dHightPrice;
            public double dLowPrice;

            /// <summary>
            /// Per-key double values; nothing in this class fills it, so the owning form manages
            /// its contents.
            /// </summary>
            public Dictionary<string,double> oOrders = new Dictionary<string,double>();

            public string sKey;
            public Color oColor;
            public int iRec;
        };

        public class BracketOrder
        {
            public int iOriginalQty;
            /// <summary>
            /// Starts at zero and is meant to be counted up against iOriginalQty by whoever updates
            /// this order.
            /// </summary>
            public int iQtyReleased = 0;
            public double dPrice;
            public string sEntryOrderId;
            public string sOrderType;
            /// <summary>
            /// -1 is the default until a level is assigned.
            /// </summary>
            public int iLevel = -1;
        };

        private class TrendVals
        {
            /// <summary>
            /// Plain pair holder: a starting record index and the value at the end of the span.
            /// </summary>
            public TrendVals(int iStartRec, double dEndVal)
            {
                this.iStartRec = iStartRec;
                this.dEndVal = dEndVal;
            }

            public int iStartRec;
            public double dEndVal;
        }

        public class BarType
        {
            public string sR_Get;
            public string sR_Publish;
            public string sR_UnPublish;
            public string sR_Custom_Get;
            public string sR_Custom_Publish;
            public string sR_Custom_UnPublish;
            public int iMnm;
            public object oValue;
            public int iBase;
        }

        public class SSMInfo
        {
            public string sKey;
            public string sTimeZone;
            public int iStartSSM;
            public int iEndSSM;
        }

        /// <summary>
        /// Both volume menu handlers differ only in the first argument to SetVolType. Exceptions
        /// are logged here so a menu click never propagates one into the message loop.
        /// </summary>
        private void MnuVolExchClicked(Object oSender, EventArgs oArgs)
        {
            try
            {
                SetVolType(false, true);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void MnuVolConClicked(Object oSender, EventArgs oArgs)
        {
            try
            {
                SetVolType(true, true);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Builds a new window of the runtime type, so a subclass clones as itself, and passes the
        /// saved window data as its constructor argument. The constructor must accept that
        /// argument, or Activator.CreateInstance throws and the error is only logged. The two
        /// branches build the form the same way and differ only in how it is shown.
        /// </summary>
        protected override void CloneWindow()
        {
            try
            {               
                if (PRI_bDebugMode)
                {
                    TimeBars oForm = (TimeBars)Activator.CreateInstance(this.GetType(), MainFrame.GetSvWindowData(this));
                    oForm.ShowInDebugMode(true);
                }
                else
                {
                    TimeBars oForm = (TimeBars)Activator.CreateInstance(this.GetType(), MainFrame.GetSvWindowData(this));
                    oForm.ShowAsCloned();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// None is pinned to zero so a default-initialised field means no one-click mode.
        /// </summary>
        private enum OneClick { None = 0, BuyLimit, SellLimit, BuyStop, SellStop, BuyIfT, SellIfT };

        private enum Operation { None, Add, Modify, Remove };

        private enum ColorPlaces { Empty, WindowTop, WindowBottom, ChartHeaderTop, ChartHeaderBottom, TradebarTop, TradebarBottom }
        
        private enum ChartOrderType { Market, Limit, Stop, IfTouched, Ask, Bid, AskBid }
        public enum LineStyle { Solid, Dash, Dot, DashDot }

        /// <summary>
        /// Menu handler with an empty body; clicking it does nothing.
        /// </summary>
        private void MnuOrderFlowClick(object oSender, EventArgs oArgs)
        {
        }

        private class IndProp
        {
            public int iIndex;
            public bool bOverlay;
            public IndProp(int iIndex)
            {
                this.iIndex = iIndex;
            }
        }

        /// <summary>
        /// PRI_oLinesByField keeps, for each field name, the list of line names attached to it;
        /// Add, Remove and Count keep that index without duplicate lines and without empty lists.
        /// </summary>
        public class Indicator3
        {
            public bool IsAdded;
            public string Source;
            public string Symbol;
            public string IndicatorId;
            public SortedList<string, List<string>> PRI_oLinesByField = new SortedList<string, List<string>>();
            public Dictionary<string, Data<double, IndDataPos>> IndHash = new Dictionary<string, Data<double, IndDataPos>>();
            /// <summary>
            /// The capacity of 10000 only presizes the list to avoid regrowth; it is not a limit on
            /// how many entries it can hold.
            /// </summary>
            public List<Data<double, IndDataPos>> IndData = new List<Data<double, IndDataPos>>(10000);
            public List<Data<double, IndDataPos>> IndCache = new List<Data<double, IndDataPos>>(10000);
            public List<WatchInfo> IndWatches = new List<WatchInfo>();
            public SortedList<string, string> AutoDeleteLine = new SortedList<string, string>();

            /// <summary>
            /// Returns the live list, not a copy, so changes a caller makes to it alter the index
            /// directly; a field that was never added, or whose lines were all removed, gives null
            /// rather than an empty list.
            /// </summary>
            public List<string> this[string sField]
            {
                get
                {
                    if(PRI_oLinesByField.ContainsKey(sField))
                    {
                        return PRI_oLinesByField[sField];
                    }                    
                    return null;
                }
            }

            /// <summary>
            /// Creates the field's list on first use; a line already present for that field is not
            /// added again, so adding L to field F twice leaves F with one L.
            /// </summary>
            public void Add(string sField, string sLine)
            {
                try
                {                    
                    List<string> oList;
                    if (!PRI_oLinesByField.ContainsKey(sField))
                    {
                        oList = new List<string>();
                        PRI_oLinesByField[sField] = oList;
                    }
                    else
                    {
                        oList = PRI_oLinesByField[sField];
                    }

                    if (!oList.Contains(sLine))
                    {
                        oList.Add(sLine);
                    }
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

            /// <summary>
            /// When the last line of a field is removed, the field key itself is dropped, so the
            /// indexer returns null and HasLines no longer sees it; an unknown field or line is
            /// ignored.
            /// </summary>
            public void Remove(string sField, string sLine)
            {
                try
                {                    
                    if (!(PRI_oLinesByField.ContainsKey(sField)))
                    {
                        return;
                    }

                    List<string> oList = PRI_oLinesByField[sField];
                    oList.Remove(sLine);
                    if (oList.Count == 0)
                    {
                        PRI_oLinesByField.Remove(sField);
                    }
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

            /// <summary>
            /// Removes the line from every field. The loop runs backwards because Remove(field,
            /// line) may delete the key and shift later indices. For example, with keys A and B
            /// each holding only L, a forward loop would remove A at i=0, then stop because Count
            /// became 1, leaving B. Going backwards removes B at i=1 and then A at i=0.
            /// </summary>
            public void Remove(string sLine)
            {
                try
                {
                    for (int i = PRI_oLinesByField.Count - 1; i >= 0; i--)
                    {
                        Remove(PRI_oLinesByField.Keys[i], sLine);
                    }
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

            /// <summary>
            /// Because Remove drops empty lists, any key present normally means true. The count
            /// check still guards against a list emptied through the indexer.
            /// </summary>
            public bool HasLines()
            {
                try
                {
                    for (int i = 0; i < PRI_oLinesByField.Count; i++)
                    {
                        if (PRI_oLinesByField.Values[i].Count > 0)
                        {                            
                            return true;
                        }
                    }

                    return false;
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    return false;
                }
            }

            /// <summary>
            /// Gives 0 for a field that is not present, and also on any exception.
            /// </summary>
            public int Count(string sField)
            {
                try
                {
                    if (!(PRI_oLinesByField.ContainsKey(sField)))
                    {
                        return 0;
                    }

                    List<string> oList = PRI_oLinesByField[sField];
                    return oList.Count;
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                    return 0;
                }
            }

        }

        delegate void TrindHandler(string sSymbol, string sSource, string sIndicator, bool bInvertSentt, List<IndDataPos> oSelected);

        /// <summary>
        /// Hidden window whose message loop receives the data that the callback classes post, so
        /// that TimeBars handlers run on this window's thread.
        /// </summary>
        public class TSwitch : Form
        {
            private TimeBars PRI_oTimeBars;
            public TSwitch(TimeBars oTimeBars)
            {
                PRI_oTimeBars = oTimeBars;
            }

            /// <summary>
            /// Clears the back-reference before base disposal so the form is no longer reachable
            /// through this window.
            /// </summary>
            protected override void Dispose(bool bDisposing)
            {
                PRI_oTimeBars = null;
                base.Dispose(bDisposing);
            }

            protected override void WndProc(ref Message oMsg)
            {
                try
                {
                    // Each custom case takes a GCHandle from LParam that the sender allocated, and
                    // frees it right after reading the target. The early returns come after Free,
                    // so skipping a message still releases its handle.
                    int iMsgCode = oMsg.Msg;

                    switch (iMsgCode)
                    {
                        case 1026:
                            GCHandle oGch = (GCHandle)oMsg.LParam;
                            OMNM oNmMain = (OMNM)oGch.Target;
                            oGch.Free();
                            // Once the form has flagged its watch as removed, late data messages
                            // are dropped after their handle is freed.
                            if (PRI_oTimeBars.PRI_bWatchRemoved)
                            {
                                return;
                            }

                            // Dispatch depends on which fields are present. A message with 19100
                            // but no 19111 goes to HandleData. Any message with 19111 goes to
                            // EndOfTimeBarMarker, even if it also has 19100. Only when neither
                            // applies does a 19202 field route it to HandleDataRange, and anything
                            // else is ignored.
                            if (oNmMain.OMgetFieldCount(19100) > 0 && oNmMain.OMgetFieldCount(19111) == 0)
                            {
                                PRI_oTimeBars.HandleData(oNmMain);
                            }
                            else if (oNmMain.OMgetFieldCount(19111) > 0)
                            {
                                PRI_oTimeBars.EndOfTimeBarMarker(oNmMain);
                            }
                            else if (oNmMain.OMgetFieldCount(19202) > 0)
                            {
                                PRI_oTimeBars.HandleDataRange(oNmMain);
                            }

                            break;

                        case 1051:
                            GCHandle oOrdGch = (GCHandle)oMsg.LParam;
                            OMNM oOrdMnm = (OMNM)oOrdGch.Target;
                            oOrdGch.Free();
                            // Order messages are gated on the watch list being non-empty rather
                            // than on PRI_bWatchRemoved. Field 54466 picks the stop handler; every
                            // other order message goes to the target handler.
                            if (PRI_oTimeBars.PRI_oIntWatches.Count == 0)
                            {
                                return;
                            }

                            if (oOrdMnm.OMgetFieldCount(54466) > 0)
                            {
                                PRI_oTimeBars.HandleBracketStop(oOrdMnm, false);
                            }

                            else
                            {
                                PRI_oTimeBars.HandleBracketTarget(oOrdMnm, false);
                            }
                            break;
                        case 1047:
                            GCHandle oIndGch = (GCHandle)oMsg.LParam;
                            OMNM oIndMnm = (OMNM)oIndGch.Target;
                            oIndGch.Free();
                            if (PRI_oTimeBars.PRI_bWatchRemoved)
                            {
                                return;
                            }
                            if (oIndMnm.OMgetFieldCount(57703) > 0)
                            {
                                PRI_oTimeBars.HandleIndicator(oIndMnm);
                            }
                            break;
                        case 1045:
                            GCHandle oHisGch = (GCHandle)oMsg.LParam;
                            OMNM oPeriodMnm = (OMNM)oHisGch.Target;
                            oHisGch.Free();
                            if (PRI_oTimeBars.PRI_bWatchRemoved)
                            {
                                return;
                            }
                            PRI_oTimeBars.HandleTrade(oPeriodMnm, false);
                            break;

                        case 1031:
                            GCHandle oImageGch = (GCHandle)oMsg.LParam;
                            OMNM oLastImageMnm = (OMNM)oImageGch.Target;
                            oImageGch.Free();
                            if (PRI_oTimeBars.PRI_bWatchRemoved)
                            {
                                return;
                            }
                            // Same handler as code 1045, with the second argument true for the
                            // image sent by GenWatcher's type-1 branch and false for the stream
                            // updates.
                            PRI_oTimeBars.HandleTrade(oLastImageMnm, true);
                            break;
                        case 1030:
                            GCHandle oGchTimeZone = (GCHandle)oMsg.LParam;
                            OMNM oTimeZoneMnm = (OMNM)oGchTimeZone.Target;
                            oGchTimeZone.Free();
                            if (PRI_oTimeBars.PRI_bWatchRemoved)
                            {
                                return;
                            }
                            PRI_oTimeBars.HandleTimeZone(oTimeZoneMnm);
                            break;
                        // Codes not handled here go to the default window procedure; a thrown
                        // exception is logged and the message is not passed on.
                        default: base.WndProc(ref oMsg);
                            break;
                    }
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
            }
        }
    }

    public class BarData
    {
        public string sTimebarMarker;
        /// <summary>
        /// Of the fields below, only sTimebarMarker and the open, high, low, close, volume and
        /// trade counts appear in ToString.
        /// </summary>
        public double jDate;
        public double NumTrades;
        public double OpenPrice;
        public double HighPrice;
        public double LowPrice;
        public double ClosePrice;
        public double VWAP;
        public double Volume;
        public double BidVolume;
        public double AskVolume;
        public string Date;
        public string Time;
        public int SSBODay;
        public long Ticks;
        public string DisplayDate;
        public Color Color;
        public DateTime Dt;
        public bool IsEmpty;
        public bool IsModify;
        public string sMessage;

        /// <summary>
        /// Multi-line text, one labelled value per line, starting with a newline.
        /// </summary>
        public override string ToString()
        {
            return "\nTime   : " + sTimebarMarker +
                   "\nOpen   : " + OpenPrice +
                   "\nHigh   : " + HighPrice +
                   "\nLow    : " + LowPrice +
                   "\nClose  : " + ClosePrice +
                   "\nVolume : " + Volume +
                   "\nTrades : " + NumTrades;
        }

        public double ConVolume = 0.000000001;
    }

    /// <summary>
    /// Forwards history-stream notifications to the parent form's window as message 1026.
    /// </summary>
    public class HisWatcher : WatchCb
    {
        private Form PRI_oParent;
        private long PRI_iSeqNo = -1;
        public HisWatcher(Form oForm)
        {
            PRI_oParent = oForm;
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                // The connection's current history-stream sequence number is compared with the
                // last one this instance forwarded. A repeat notification with the same number is
                // skipped, so each sequence number reaches the form at most once per watcher.
                long iSeqNo = AppMain.PUB_oOmneConn.GetHisStreamSequenceNo();
                if (PRI_iSeqNo == iSeqNo)
                {
                    return;
                }
                PRI_iSeqNo = iSeqNo;

                // SendMessage is synchronous, so the callback waits until the window procedure has
                // read the message and freed the handle. If the handle is not created yet, the
                // message is dropped and nothing is allocated.
                if (PRI_oParent.IsHandleCreated)
                {
                    User32Local.SendMessage(PRI_oParent.Handle, 1026, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }


    public class HTMLHelpCtl
    {
        /// <summary>
        /// P/Invoke to the ANSI HtmlHelp entry point. The default DllImport marshalling passes the
        /// file string as ANSI, and the window handle is taken as an int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA")]
        public static extern int HtmlHelp(int hwndCaller, string file, int command, int data);
    }

    /// <summary>
    /// All state is static, so one delayed-exchange table and at most one outstanding request are
    /// shared by the whole application.
    /// </summary>
    public class DelayedRqHandler : RqCb
    {
        private static bool PRI_bGood;
        private static OMRequest PRI_oRequestDl;
        private static bool PRI_bDelayedRqSent;
        public static event Action OnDelayedCompleted;

        /// <summary>
        /// PRI_bDelayedRqSent makes later calls return at once until Clear resets it, so the
        /// request is sent only once per session.
        /// </summary>
        public static void GetDelayedList()
        {
            try
            {
                if (PRI_bDelayedRqSent)
                {
                    return;
                }
                PRI_bDelayedRqSent = true;
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "mrv_exchange_show_tree_all";

                AppMain.PUB_oOmneConn.putHISRequest(oReqInfo, new DelayedRqHandler(), null, out PRI_oRequestDl);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The return value of doInitialCheck decides the path. A value of 0 drops the request
        /// without completing. A value of -1 drops it and runs OnComplete, which enables lookups.
        /// Any other value keeps the request and records the message if it names an exchange in
        /// field 10101.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                String sErr;
                int arrIntclearFlag = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErr);
                string sReq = oOMReq.OMgetRequest();
                
                if (arrIntclearFlag == 0)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
                    PRI_oRequestDl = null;
                    return;
                }
                else if (arrIntclearFlag == -1)
                {                        
                    AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
                    PRI_oRequestDl = null;
                    OnComplete();
                    return;
                }

                if(oMnm.OMgetFieldCount(10101) > 0)
                {
                    HandleData(oMnm);
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static void RemoveRequest()
        {
            try
            {
                if (PRI_oRequestDl != null)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequestDl);
                    PRI_oRequestDl = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Invoke is synchronous and moves the write onto the main frame's thread, so the
        /// dictionary is only written there. A message for an exchange already present replaces its
        /// earlier entry.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.Invoke(new Action<OMNM>(HandleData), oMnm);
                    return;
                }
                string sExchange = oMnm.OMgetDataString(10101, 0);

                DelayedInfo oDelayed = new DelayedInfo();
                // Each optional field is copied only when present, so a missing one leaves the
                // entry's member null.
                if (oMnm.OMgetFieldCount(54934) > 0)
                {
                    oDelayed.sIsDelayed = oMnm.OMgetDataString(54934, 0);
                }
                if (oMnm.OMgetFieldCount(54937) > 0)
                {
                    oDelayed.sOriginalExchange = oMnm.OMgetDataString(54937, 0);
                }

                PRI_oDelayed[sExchange] = oDelayed;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns false until the completion notification has set PRI_bGood, for a null or unknown
        /// exchange, and for any flag other than a case-insensitive "yes", so "YES" counts but "y"
        /// does not.
        /// </summary>
        public static bool IsDelayed(string sExchange)
        {
            try
            {
                if (sExchange == null || !PRI_bGood)
                {
                    return false;
                }

                DelayedInfo oDelayed;

                if (PRI_oDelayed.TryGetValue(sExchange, out oDelayed))
                {
                    if (String.Compare(oDelayed.sIsDelayed, "yes", true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Gives null before completion, for a null or unknown exchange, or when the entry had no
        /// field 54937.
        /// </summary>
        public static String GetNonDelayedExchange(string sExchange)
        {
            try
            {
                if (sExchange == null || !PRI_bGood)
                {
                    return null;
                }

                DelayedInfo oDelayed;

                if (PRI_oDelayed.TryGetValue(sExchange, out oDelayed))
                {
                    return oDelayed.sOriginalExchange;
                }

                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// BeginInvoke queues the call without waiting, and the flag is set before subscribers run,
        /// so their handlers can already query IsDelayed.
        /// </summary>
        private void OnComplete()
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action(OnComplete));
                    return;
                }
                PRI_bGood = true;
                if (OnDelayedCompleted != null)
                {
                    OnDelayedCompleted();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public class DelayedInfo
        {
            public string sOriginalExchange;
            public string sIsDelayed;             
        }

        private static Dictionary<String, DelayedInfo> PRI_oDelayed = new Dictionary<string, DelayedInfo>();

        /// <summary>
        /// Resets the sent flag, the ready flag and the table so GetDelayedList can send again. It
        /// leaves PRI_oRequestDl as is; dropping a pending request is done by RemoveRequest.
        /// </summary>
        public static void Clear()
        {
            try
            {
                PRI_bDelayedRqSent = false;
                PRI_bGood = false;
                PRI_oDelayed.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

    }


    /// <summary>
    /// Forwards watch notifications to the parent window. Type 1 sends the first reply of the
    /// watch's request as message 1031, only if this watcher was built to fetch the image. Type 2
    /// sends the stream update itself as message 1045.
    /// </summary>
    public class GenWatcher : WatchCb
    {
        private Form PRI_oParent;
        private bool PRI_bImage;
        private long PRI_iSeqNo = -1;
        /// <summary>
        /// These three are static and so are shared by every GenWatcher instance, unlike
        /// PRI_iSeqNo, which is per instance.
        /// </summary>
        static OMResponse oNmRsp = null;
        static IList oRpList = null;
        static long iSeqNo = 0;

        public GenWatcher(Form oForm, bool bGetImage)
        {
            PRI_oParent = oForm;
            PRI_bImage = bGetImage;
        }

        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, Object oContext)
        {
            switch (iType)
            {
                case 1:
                    {
                        oNmRsp = oWatch.getRqObj().OMgetRp(0);
                        oRpList = oNmRsp.OMgetRpMsgs();
                        // Only the first reply message is forwarded; an empty reply list sends
                        // nothing.
                        if (oRpList.Count > 0)
                        {
                            OMNM oMnm = (OMNM)oRpList[0];
                            oNmRsp = null;
                            oRpList = null;

                            if (PRI_bImage && PRI_oParent.IsHandleCreated)
                            {
                                User32Local.SendMessage(PRI_oParent.Handle, 1031, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                            }
                        }
                    }
                    break;

                case 2:
                    // Same deduplication as HisWatcher but on the broadcast stream's sequence
                    // number: an unchanged number since this watcher's last send skips the
                    // message.
                    iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                    if (PRI_iSeqNo == iSeqNo)
                    {
                        break;
                    }
                    PRI_iSeqNo = iSeqNo;

                    if (PRI_oParent.IsHandleCreated)
                    {
                        User32Local.SendMessage(PRI_oParent.Handle, 1045, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnmMain));
                    }
                    break;
            }
        } 
    }

    public class TimeZoneRqHandler : RqCb
    {
        private Form PRI_oForm;
        public TimeZoneRqHandler(Form oForm)
        {
            PRI_oForm = oForm;
        }

        /// <summary>
        /// Both doInitialCheck results 0 and -1 remove the request and stop. Other results
        /// continue, and the message is forwarded as code 1030 only when fields 54680, 54681 and
        /// 54682 are all present.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                String sErr;
                int arrIntclearFlag = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErr);
                string sReq = oOMReq.OMgetRequest();
                if (arrIntclearFlag == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    return;
                }
                else if (arrIntclearFlag == -1)
                {                    
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    return;
                }

                if(oMnm.OMgetFieldCount(54680)==0 || oMnm.OMgetFieldCount(54681) == 0
                    || oMnm.OMgetFieldCount(54682) == 0)
                {
                    return;
                }

                if (PRI_oForm.IsHandleCreated)
                {
                    User32Local.SendMessage(PRI_oForm.Handle, 1030, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
