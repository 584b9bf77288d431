using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook
    {
        /// <summary>
        /// Hidden window that brings the order book's feed callbacks onto the UI thread. The
        /// watchers and handlers send it a window message whose lParam is a GCHandle to the
        /// message, request or watch; the handle is freed here on every path.
        /// </summary>
        public class TSwitch : Form
        {
            public const int WM_BRD = 1026;
            public const int WM_AGG = 1027;
            public const int WM_RQ_IMAGE = 1028;
            public const int WM_MBO_IMAGE = 1029;
            public const int WM_MBO_UPDATE = 1032;
            public const int WM_MP = 1033;
            public const int WM_CURR = 1035;
            public const int WM_BRACKET = 1051;

            private NewNewOrderBook PRI_oBook;

            public TSwitch(NewNewOrderBook oBook)
            {
                PRI_oBook = oBook;
                // The handle must exist before any watcher posts to it; the window is never shown.
                CreateHandle();
            }

            protected override void Dispose(bool bDisposing)
            {
                PRI_oBook = null;
                base.Dispose(bDisposing);
            }

            protected override void WndProc(ref Message oMsg)
            {
                try
                {
                    switch (oMsg.Msg)
                    {
                        case WM_BRD:
                        case WM_AGG:
                        case WM_MBO_UPDATE:
                        case WM_CURR:
                        case WM_BRACKET:
                            {
                                GCHandle oGch = (GCHandle)oMsg.LParam;
                                OMNM oMnm = (OMNM)oGch.Target;
                                oGch.Free();
                                if (PRI_oBook == null || PRI_oBook.IsDisposed)
                                {
                                    return;
                                }
                                switch (oMsg.Msg)
                                {
                                    case WM_BRD: PRI_oBook.HandleData(oMnm); break;
                                    case WM_AGG: PRI_oBook.HandleDataAgg(oMnm); break;
                                    case WM_MBO_UPDATE: PRI_oBook.HandleMBO(oMnm); break;
                                    case WM_CURR: PRI_oBook.HandleDataCurr(oMnm); break;
                                    default:
                                        // Stops carry field 54466; everything else is a target.
                                        if (oMnm.OMgetFieldCount(54466) > 0)
                                        {
                                            PRI_oBook.HandleBracketStop(oMnm, false);
                                        }
                                        else
                                        {
                                            PRI_oBook.HandleBracketTarget(oMnm, false);
                                        }
                                        break;
                                }
                            }
                            return;

                        case WM_RQ_IMAGE:
                        case WM_MBO_IMAGE:
                            {
                                GCHandle oGch = (GCHandle)oMsg.LParam;
                                WatchInfo oWatch = (WatchInfo)oGch.Target;
                                oGch.Free();
                                if (PRI_oBook == null || PRI_oBook.IsDisposed)
                                {
                                    return;
                                }
                                if (oMsg.Msg == WM_RQ_IMAGE)
                                {
                                    PRI_oBook.HandleDataRR(oWatch);
                                }
                                else
                                {
                                    MBOPrice oPrice;
                                    PRI_oBook.HandleMBORR(oWatch, out oPrice);
                                    PRI_oBook.ProcessCachedMBOAndUpdate(oPrice);
                                }
                            }
                            return;

                        case WM_MP:
                            {
                                GCHandle oGch = (GCHandle)oMsg.LParam;
                                object[] oArgs = (object[])oGch.Target;
                                oGch.Free();
                                if (PRI_oBook == null || PRI_oBook.IsDisposed)
                                {
                                    return;
                                }
                                PRI_oBook.HandleMPRR((OMRequest)oArgs[0], (OMNM)oArgs[1]);
                            }
                            return;
                    }
                    base.WndProc(ref oMsg);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        }
    }
}
