/*
 * Compares market data for the same symbols across several running copies of the application. One
 * copy acts as a hub through ZomboHub on ZOMBO_PORT, and the others connect to it as clients
 * through ZomboCom. The hub keeps the watched symbol list and broadcasts add and delete requests;
 * on each OnTime tick it sends every symbol's first-seen sequence number together with its local
 * tick time. Each client records when it saw each sequence number, turns the pair into an
 * ahead/behind delta and reports its stats back every tick. Messages that arrive on the messaging
 * thread are handed to the form's thread through window messages, and the static symbol collection
 * is locked wherever the subscription callback and the timer both touch it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Collections;
using zombo;

namespace com.welteno.gallero
{
  /// <summary>
  /// A single form instance is kept in PRI_oInstance, while most of the state is static so that
  /// timer, network and search callbacks can work on it without a form reference. The implemented
  /// interfaces route three kinds of input into this class: broadcast updates through notify, peer
  /// messages through call, and market store notifications through OnGenNotify.
  /// </summary>
  public class CompareMD : KeyForm, INotification, zombo.ZomboCb, com.prideren.omne.ose.WatchCb
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button PRI_oBnCancel;
    private CustomButton PRI_oBnSave;
    private System.Windows.Forms.Label PRI_oLbl;
    private System.Windows.Forms.Label PRI_oLblMsg;
    public ComboBoxSearchable PRI_oCbCopyTo;
    public ComboBoxSearchable PRI_oCbCopyFrom;
    private PanelWithBorder PRI_oPnlGrid;
    private CustomButton PRI_oBnNew;
    private System.Windows.Forms.LinkLabel PRI_oLblClear;
    private System.Windows.Forms.Panel PRI_oPnlSymbol;
    private TextBoxEx PRI_oTxtSymbol;
    /// <summary>
    /// txtMsg, txtDv and send start hidden; send_Click builds a raw message from txtMsg and
    /// addresses it with txtDv.
    /// </summary>
    private TextBox txtMsg;
    private TextBox txtDv;
    private Button send;
    private Label lblMsg;
    private ContextMenuStrip PRI_oMnuCxt;
    private ToolStripMenuItem PRI_oMnuDelete;
    private LinkLabel PRI_oLblCloseAll;
    private ToolStripSeparator PRI_oMnuSep;
    private ToolStripMenuItem PRI_oMnuRemRow;

    /// <summary>
    /// Holds one row per process id and symbol. Rows are found again through PRI_oTags, whose key
    /// is the process id text followed by the symbol token.
    /// </summary>
    public GridEx PRI_oGrid = new GridEx();

    /// <summary>
    /// Only CloseConfirm sets this flag, and it does so just before closing the form.
    /// </summary>
    public bool PRI_bClosable;

    /// <summary>
    /// The constructor is protected so that callers go through Instance or StartWriter. The order
    /// of the steps matters. The controls must exist before CommonConstructorItems positions them.
    /// InitGrid must add the columns before InitEvents retitles Update Time and applies the row
    /// template and the styling to them.
    /// </summary>
    protected CompareMD() {
      try {
        InitializeComponent();
        CommonConstructorItems();
        InitGrid();
        InitEvents();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Creates the form on the first call and returns the same object on later calls, until Dispose
    /// sets PRI_oInstance back to null. If construction throws, the error is logged and null is
    /// returned.
    /// </summary>
    public static CompareMD Instance() {
      try {
        if (PRI_oInstance == null)
          PRI_oInstance = new CompareMD();

        return PRI_oInstance;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
        return null;
      }
    }

    #region Common Constructor

    private void CommonConstructorItems() {
      try {
        // Centers the Compare button and then shifts it 2 pixels right. With the initial client
        // width of 849 and a button width of 107, this gives round(424.5 - 53.5) + 2 = 373.
        PRI_oBnNew.Left = (int)Math.Round(ClientSize.Width/2.0 - PRI_oBnNew.Width/2.0) + 2;
        PRI_oPnlSymbol.Left = (int)Math.Round(ClientSize.Width/2.0 - PRI_oPnlSymbol.Width/2.0) + 2;
        UpdateCloseAll();
        PRI_oBnNew.BringToFront();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Shows the number of tracked client processes in PRI_oPids, for example "Close Sessions (2)
    /// ". The label is then right-aligned 15 pixels from the form's edge, so the computed Left
    /// follows the width of the new text.
    /// </summary>
    private void UpdateCloseAll() {
      try {
        PRI_oLblCloseAll.Text = "Close Sessions (" + PRI_oPids.Count + ") ";
        PRI_oLblCloseAll.AutoSize = true;
        PRI_oLblCloseAll.Left = ClientSize.Width - PRI_oLblCloseAll.Width - 15;
        PRI_oLblCloseAll.Refresh();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Keeps "Update Time" as the column's base text and appends StringTable.TIMEZONE to its title.
    /// Nothing happens if InitGrid has not added that column.
    /// </summary>
    private void UpgradeColumns() {
      try {
        if (PRI_oGrid.Columns.IndexOf("Update Time") != -1) {
          ColumnEx clmnTime = PRI_oGrid.Columns["Update Time"] as ColumnEx;
          clmnTime.BaseText = "Update Time";
          clmnTime.AdditionalText = StringTable.TIMEZONE;
          clmnTime.Title = "Update Time" + StringTable.TIMEZONE;
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Prepares the grid in a fixed order: docking and the mouse handler, the column title, the
    /// grid's own Init, and then the row template. StylizeGrid has to run after the template is
    /// assigned, because it hooks paint and mouse events on the template's cells. The grid is added
    /// to its panel last.
    /// </summary>
    private void InitEvents() {
      try {
        InitCommonGrid(PRI_oGrid);
        UpgradeColumns();
        PRI_oGrid.Init();
        PRI_oGrid.DataRowTemplate = new CustomDataRow();
        PRI_oGrid.DataRowTemplate.CanBeSelected = false;
        PRI_oGrid.DataRowTemplate.MinHeight = 21;
        PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
        PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
        PRI_oGrid.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
        StylizeGrid(PRI_oGrid);
        PRI_oPnlGrid.Controls.Add(PRI_oGrid);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    #endregion

    /// <summary>
    /// When this flag is set, each pass of InitWriter runs the shared-memory close handshake
    /// instead of a normal write.
    /// </summary>
    private static bool PRI_bClearAll;

    /// <summary>
    /// Names the mutex that guards the memory-mapped file. InitCompareMD appends the hub's process
    /// id, so a hub and its clients open the same mutex.
    /// </summary>
    static string MTX = "GalleRoPro_md_mutex";
    private static CompareMD PRI_oInstance;

    /// <summary>
    /// Shared by every caller. Its OnSymbolSearch event feeds lookup results into the symbol list.
    /// </summary>
    private static SymbolFinder PRI_oSymbolFinder;
    /// <summary>
    /// InitWriter sets PRI_oWriter back to null when its loop ends. StartReader creates PRI_oReader
    /// only while it is still null.
    /// </summary>
    static Thread PRI_oWriter;
    static Thread PRI_oReader;

    /// <summary>
    /// Holds the state of one symbol and is serializable so that it can be written into the mapped
    /// file. On the hub, sSeqNo and iTicks hold the first sequence number seen since the last stats
    /// broadcast and the local tick count at which it arrived. On a client, oUpdates maps sequence
    /// numbers to local arrival ticks, and oRqUpdates maps sequence numbers to the hub's tick text;
    /// CalculateDelta pairs the two maps.
    /// </summary>
    [Serializable]
    public class MDSymbol
    {
      public string sMsgRate = string.Empty;
      public string sLatency = string.Empty;
      public string sUsecs = string.Empty;
      public string sSsboe = string.Empty;
      public string sDelta = string.Empty;

      public string sSymbol;
      public string sExchange;
      public string sToken;
      public string sSeqNo;
      public string sSeqNoMatch;
      public long iTicks;
      public Dictionary<string, long> oUpdates = new Dictionary<string, long>();
      public Dictionary<string, string> oRqUpdates = new Dictionary<string, string>();
      /// <summary>
      /// Of the three watch slots, only oWatch1 is set and cleared, by ChangeSubCount.
      /// </summary>
      public WatchInfo oWatch1;
      public WatchInfo oWatch2;
      public WatchInfo oWatch3;
    }

    [Serializable]
    public class MDSymbol2
    {
      /// <summary>
      /// Stores a tick count and the ssboe and usecs text, all given once through the constructor.
      /// </summary>
      public MDSymbol2(long iTicks, string sSsboe, string sUsecs) {
        this.iTicks = iTicks;
        this.sSsboe = sSsboe;
        this.sUsecs = sUsecs;
      }
      public string sUsecs;
      public string sSsboe;
      public long iTicks;
    }

    [Serializable]
    public class MDProcess
    {
      public string PRI_sPId;
      public string PRI_sSys;
      public string PRI_sGwy;
      public bool PRI_bClose;
      public KeyedCollectionEx<string, MDSymbol> PRI_oSymbols = new KeyedCollectionEx<string, MDSymbol>(delegate(MDSymbol oData) { return oData.sToken; });
    }

    [Serializable]
    public class MDWrap
    {
      public bool PRI_bClose;
      public int PRI_iCloseTimer;
      public KeyedCollectionEx<string, MDProcess> PRI_oMDList = new KeyedCollectionEx<string, MDProcess>(delegate(MDProcess oData) { return oData.PRI_sPId; });
    }

    /// <summary>
    /// The watched symbols of this process, keyed by token. On the hub this is the master list that
    /// clients are told about; on a client it mirrors what the hub asked for. notify,
    /// SendDataToHub, GetStatsClient, SendRqDataMsgToClients and OnTime lock this object, because
    /// broadcast callbacks and the timer both change its entries.
    /// </summary>
    private static KeyedCollectionEx<string, MDSymbol> PRI_oSymbols = new KeyedCollectionEx<string, MDSymbol>(delegate(MDSymbol oD) { return oD.sToken; });
    /// <summary>
    /// OnSymbolSearch resets this flag after each lookup result.
    /// </summary>
    static bool PRI_bSymRqSent;

    /// <summary>
    /// InitCompareMD creates at most one of these two objects per process: the hub when
    /// AppMain.PUB_sPId is null, and the client otherwise. Most methods decide their role by
    /// testing which of the two is non-null.
    /// </summary>
    static zombo.ZomboCom PRI_oZombo;
    static zombo.ZomboHub PRI_oZHub;
    /// <summary>
    /// Counts consecutive failed sends to the hub. A successful send resets it, SendDataToHub exits
    /// the application once the count passes 5, and SendCloseAllToClients only sends close_app
    /// while the count is 0.
    /// </summary>
    static int PRI_iFails;
    /// <summary>
    /// Holds the last broadcast stream sequence number that notify handled. A callback that reports
    /// the same number again is ignored.
    /// </summary>
    static long PRI_iSeqNo;
    static string PRI_sSeqNo;
    /// <summary>
    /// Lists the client processes known to the hub, keyed by process id. The value is the Zombo
    /// device name recorded on get_symbols, or null right after RunThisVersion has started the
    /// process. The count is shown in the Close Sessions label, and CloseAll kills every entry.
    /// </summary>
    static Dictionary<int, string> PRI_oPids = new Dictionary<int, string>();
    /// <summary>
    /// The hub's record of what each client reported. Grid rows for these records use the key pid +
    /// token.
    /// </summary>
    public static KeyedCollectionEx<string, MDProcess> PRI_oProcList = new KeyedCollectionEx<string, MDProcess>(delegate(MDProcess oData) { return oData.PRI_sPId; });

    /// <summary>
    /// Request names carried in the MNM_transaction_id field. HandleRequest switches on them
    /// differently depending on whether this process is a hub or a client.
    /// </summary>
    const string RQ_DESTROY_DEV = "destroy_device";
    const string RQ_ADD_SYMBOL = "add_symbol";
    const string RQ_DEL_SYMBOL = "delete_symbol";
    const string RQ_GET_SYMBOLS = "get_symbols";
    const string RQ_CLOSE_APP = "close_app";
    const string RQ_GET_STATS = "get_stats";

    /// <summary>
    /// Field ids used to read and build OMNM messages. call treats a message that has an
    /// MNM_transaction_id field as a request and any other message as a data report.
    /// </summary>
    const int MNM_transaction_id = 0;
    const int MNM_record_type = 6;
    const int MNM_symbol = 10100;
    const int MNM_exchange = 10101;
    const int MNM_req_response_timestamp = 10616;
    const int MNM_sequence_number = 12002;
    const int MNM_device_id = 31002;
    const int MNM_brokerage_service = 49500;
    const int MNM_market_data_feed_timestamp_ssboe = 50100;
    const int MNM_market_data_feed_timestamp_usecs = 50101;
    const int MNM_gateway = 53430;
    const int MNM_market_data_transit_time = 54269;
    const int MNM_ahead_behind = 57416;
    const int MNM_messages_per_second = 60200;

    /// <summary>
    /// This process's id as text. It is sent as the device id in every outgoing message and used as
    /// the pid prefix of this process's own grid rows.
    /// </summary>
    static string PRI_sPid;

    /// <summary>
    /// Sets the mapped file's capacity and the size of its single view, 40960 bytes each. Every
    /// read and write covers the view from offset 0, so the whole serialized MDWrap has to fit
    /// inside it.
    /// </summary>
    const int MMF_MAX_SIZE = 40960;
    const int MMF_VIEW_SIZE = 40960;

    /// <summary>
    /// The hub listens on this port and clients connect to it.
    /// </summary>
    const int ZOMBO_PORT = 3114;
    private Panel PRI_oPnlBottom;

    /// <summary>
    /// This default name is replaced by InitCompareMD with a name derived from the hub's pid.
    /// </summary>
    static string MMF_NAME = "GalleRoPro-mmf";

    /// <summary>
    /// Reads the current process id once. A failure here is swallowed, which is why InitCompareMD
    /// checks for null and reads the id again.
    /// </summary>
    static CompareMD() {
      try {
        PRI_sPid = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
      }
      catch { }
    }

    // Messaging
    public static void InitCompareMD(CompareMD oInstance) {
      // Chooses this process's role. Without AppMain.PUB_sPId it becomes the hub; with it, it
      // becomes a client of that host pid. Each branch only creates its object while it is still
      // null, so repeated calls from FrmLoad and StartWriter do not reconnect.
      try {
        if (PRI_sPid == null)
          PRI_sPid = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        if (AppMain.PUB_sPId == null) {
          if (PRI_oZHub == null) {
            try {
              // The hub is given the static PRI_oInstance as its callback target. If creation
              // fails, for example because the port is taken, the error is logged and shown, and
              // PRI_oZHub stays null, so this process takes neither role.
              PRI_oZHub = new zombo.ZomboHub(OmneConnDetails.GetOmneVerse(), PRI_sPid, ZOMBO_PORT, PRI_oInstance);
              OmneConnDetails.LogIfEnabled("Hub started..." + PRI_oZHub);
            }
            catch (Exception oEx) {
              AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
              AppMain.pMessage("Port is already in use");
            }
          }
        }
        else {
          if (PRI_oZombo == null) {
            // Handle exit scenario when host exits
            Process oProcess = GetProcessById(int.Parse(AppMain.PUB_sPId));
            if (oProcess == null) {
              OmneConnDetails.LogIfEnabled("Host not found, exiting...");
              MainFrame.ApplicationExitNoOSE(false);
              return;
            }
            oProcess.Exited += Host_Exited;
            try {
              PRI_oZombo = new zombo.ZomboCom(AppMain.PUB_sPId, PRI_sPid, ZOMBO_PORT, oInstance);
              OmneConnDetails.LogIfEnabled("Client created..." + PRI_oZombo);
            }
            catch (Exception oEx) {
              AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
              AppMain.pMessage("No host running");
            }
            // Asks the hub for its symbol list straight away. The hub records this client's pid
            // and replies with one add_symbol per symbol. If the client could not be created,
            // SendMsgToHub only logs the attempt.
            SendMsgToHub(RQ_GET_SYMBOLS);
          }
        }
        // The hub and its clients derive the mapped file name and the mutex name from the same
        // pid. For example, hub pid 4120 gives GalleRoPro-MMF-4120 and GalleRoPro_md_mutex4120 to
        // all of them.
        if (AppMain.PUB_sPId == null) {
          MMF_NAME = "GalleRoPro-MMF-" + PRI_sPid;
          MTX = "GalleRoPro_md_mutex" + PRI_sPid;
        }
        else {
          MMF_NAME = "GalleRoPro-MMF-" + AppMain.PUB_sPId;
          MTX = "GalleRoPro_md_mutex" + AppMain.PUB_sPId;
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// On the hub, broadcasts close_app to every client. On a client, tells the hub that this
    /// process is closing, but only while the last data send to the hub succeeded.
    /// </summary>
    public static void SendCloseAllToClients() {
      try {
        if (PRI_oZHub != null) SendMsgToClients(RQ_CLOSE_APP);
        else {
          if (PRI_iFails == 0) SendMsgToHub(RQ_CLOSE_APP);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Exits the client without further checks once the host process has ended.
    /// </summary>
    private static void Host_Exited(object oSender, EventArgs oArgs) {
      OmneConnDetails.LogIfEnabled("Host exited, exiting client");
      MainFrame.ApplicationExitNoOSE(false);
    }

    // Notification
    public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext) {
      // Called back by the broadcast subscription for one symbol; ChangeSubCount passes that
      // symbol's MDSymbol as the context. Both roles copy the feed timestamps into the symbol. The
      // hub keeps only the first sequence number seen since SendRqDataMsgToClients last cleared
      // sSeqNo, and stamps it with local DateTime ticks. A client records every sequence number
      // together with its arrival ticks in oUpdates, and a repeated number overwrites the earlier
      // time.
      try {
        long iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
        // PRI_iSeqNo is shared by all symbols, so any callback that arrives while the stream
        // sequence number has not moved since the previous callback returns here.
        if (PRI_iSeqNo == iSeqNo) return;
        PRI_iSeqNo = iSeqNo;
        lock (PRI_oSymbols) {
          MDSymbol oMDS = oContext as MDSymbol;
          if (oMDS == null) return;
          if (PRI_oZHub != null) {
            oMDS.sSsboe = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_ssboe, 0);
            oMDS.sUsecs = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_usecs, 0);
            // On the hub, a sequence number that is still pending is kept until
            // SendRqDataMsgToClients sends it and clears it. Later updates until then only refresh
            // the timestamps.
            if (oMDS.sSeqNo != null) return;
            if (oMnm.OMgetFieldCount(MNM_sequence_number) > 0) {
              oMDS.sSeqNo = oMnm.OMgetDataString(MNM_sequence_number, 0);
              oMDS.iTicks = DateTime.Now.Ticks;
            }
            else return;
          }
          else {
            oMDS.sSsboe = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_ssboe, 0);
            oMDS.sUsecs = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_usecs, 0);
            // On a client, the stored ticks are the other half of the pair that CalculateDelta
            // matches against the hub's time for the same sequence number.
            if (oMnm.OMgetFieldCount(MNM_sequence_number) > 0)
              oMDS.oUpdates[oMnm.OMgetDataString(MNM_sequence_number, 0)] = DateTime.Now.Ticks;
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLogSilent(ae, true);
      }
    }

    /// <summary>
    /// Maps a row key (pid text + token) to its grid row so that later updates reuse the row.
    /// DeleteRow, ClearAll and MnuRemRowClick remove keys together with their rows.
    /// </summary>
    private Dictionary<string, Xceed.Grid.DataRow> PRI_oTags = new Dictionary<string, Xceed.Grid.DataRow>();

    /// <summary>
    /// Runs on the form's thread through WndProc for messages that carry a transaction id. The
    /// sender's device id field is required, and a message without it is logged and dropped. The
    /// same request name means different things in each role: a client carries out commands from
    /// the hub, while the hub updates its bookkeeping about clients.
    /// </summary>
    private void HandleRequest(string sDv, OMNM oMnm) {
      try {
        string sPid = string.Empty;
        try {
          // lblMsg is hidden. Any failure while it shows the raw message text is ignored so that
          // the request is still handled.
          lblMsg.Text = oMnm.ToString();
        }
        catch { }
        if (oMnm.OMgetFieldCount(MNM_device_id) > 0) sPid = oMnm.OMgetDataString(MNM_device_id, 0);
        else {
          OmneConnDetails.LogIfEnabled("process id missing");
          return;
        }
        // Received initial request from app
        string sRequest = oMnm.OMgetDataString(MNM_transaction_id, 0);
        // Handle client
        if (PRI_oZombo != null) {
          // Client role: the hub asks for stats, sends the add or delete of a symbol, or announces
          // that it is closing.
          switch (sRequest) {
            case RQ_GET_STATS:
              // Stores the hub's tick times for the listed sequence numbers. The next
              // SendDataToHub call uses them in CalculateDelta.
              GetStatsClient(oMnm);
              break;

            case RQ_DESTROY_DEV:
              OmneConnDetails.LogIfEnabled("received host destroyed msg " + sPid + ", exiting client");
              MainFrame.ApplicationExitNoOSE(false);
              break;

            case RQ_ADD_SYMBOL:
              OmneConnDetails.LogIfEnabled("received add symbol from host " + sPid);
              // Starts a lookup; the symbol is added and subscribed later, when OnSymbolSearch
              // receives the result.
              FindSymbol(oMnm);
              break;

            case RQ_DEL_SYMBOL:
              OmneConnDetails.LogIfEnabled("received delete symbol from host " + sPid);
              DeleteSymbolClient(oMnm.OMgetDataString(MNM_symbol, 0), oMnm.OMgetDataString(MNM_exchange, 0));
              break;

            case RQ_CLOSE_APP:
              OmneConnDetails.LogIfEnabled("received close_app from host " + sPid + ", exiting");
              MainFrame.ApplicationExitNoOSE(false);
              break;
          }
        }
        // Handle host
        else if (PRI_oZHub != null) {
          // Hub role: the messages here come from clients.
          switch (sRequest) {
            case RQ_DESTROY_DEV:
              OmneConnDetails.LogIfEnabled("received client destroyed msg..." + sPid);
              break;

            case RQ_DEL_SYMBOL:
              OmneConnDetails.LogIfEnabled("received delete symbol from client..." + sPid);
              // Removes only the reporting client's copy of the symbol and its row; the hub's own
              // list is unchanged.
              DeleteSymbol(sPid, oMnm.OMgetDataString(MNM_symbol, 0), oMnm.OMgetDataString(MNM_exchange, 0));
              break;

            case RQ_CLOSE_APP:
              // Delete client from list
              OmneConnDetails.LogIfEnabled("received close_app from client " + sPid + ", deleting symbols");
              // Drops the client's process record and its PRI_oPids entry. Its grid rows stay
              // until they are removed with Remove Row, which MnuCxtOpening offers once the pid is
              // no longer tracked.
              DeleteSymbols(sPid);
              break;

            case RQ_GET_SYMBOLS:
              OmneConnDetails.LogIfEnabled("received get_symbols from client " + sPid);
              // Records the client's pid together with its Zombo device name sDv. A pid that
              // RunThisVersion added with a null name gets its name here. A pid that is not
              // numeric skips this bookkeeping but still receives the symbol list.
              int iPid = 0;
              if (Int32.TryParse(sPid, out iPid)) {
                if (!PRI_oPids.ContainsKey(iPid)) {
                  PRI_oPids.Add(iPid, sDv);
                  if (PRI_oInstance != null)
                    PRI_oInstance.UpdateCloseAll();
                }
                else
                  PRI_oPids[iPid] = sDv;
              }
              GetSymbolsToClient(sPid);
              break;
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Runs on the form's thread for messages without a transaction id, such as the reports that
    /// clients build in SendDataToHub. The fields are parallel repeated values, so the i-th symbol,
    /// exchange, transit time, rate, timestamps, delta and sequence number all describe one symbol.
    /// The sender's process record and symbol entry are created the first time they are seen;
    /// system and gateway come from the first value of each.
    /// </summary>
    private void HandleData(string sDv, OMNM oMnm) {
      try {
        if (oMnm.OMgetFieldCount(MNM_device_id) == 0) return;
        string sPid = oMnm.OMgetDataString(MNM_device_id, 0);

        int iSymbols;
        if ((iSymbols = oMnm.OMgetFieldCount(MNM_symbol)) == 0) return;
        for (int i = 0; i < iSymbols; i++) {
          string sSymbol = oMnm.OMgetDataString(MNM_symbol, i);
          string sExchange = oMnm.OMgetDataString(MNM_exchange, i);
          string sToken = AppMain.generateToken(sExchange, sSymbol);

          MDProcess oProc;
          if (!PRI_oProcList.TryGetValue(sPid, out oProc)) {
            oProc = new MDProcess();
            oProc.PRI_sPId = sPid;
            oProc.PRI_sSys = oMnm.OMgetDataString(MNM_brokerage_service, 0);
            oProc.PRI_sGwy = oMnm.OMgetDataString(MNM_gateway, 0);
            PRI_oProcList.Add(oProc);
          }

          MDSymbol oMDS;
          if (!oProc.PRI_oSymbols.TryGetValue(sToken, out oMDS)) {
            oMDS = new MDSymbol();
            oMDS.sSymbol = sSymbol;
            oMDS.sExchange = sExchange;
            oMDS.sToken = sToken;
            oProc.PRI_oSymbols.Add(oMDS);
          }
          // These values are overwritten on every report and then pushed to the row of this pid
          // and token.
          oMDS.sLatency = oMnm.OMgetDataString(MNM_market_data_transit_time, i);
          oMDS.sMsgRate = oMnm.OMgetDataString(MNM_messages_per_second, i);

          oMDS.sSsboe = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_ssboe, i);
          oMDS.sUsecs = oMnm.OMgetDataString(MNM_market_data_feed_timestamp_usecs, i);

          oMDS.sDelta = oMnm.OMgetDataString(MNM_ahead_behind, i);
          oMDS.sSeqNoMatch = oMnm.OMgetDataString(MNM_sequence_number, i);

          PopulateData(oProc, oMDS, i);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Pairs a sequence number that the hub reported (in oRqUpdates, as hub tick text) with this
    /// client's arrival ticks for the same number (in oUpdates). The result is the hub's ticks
    /// minus the client's, in seconds with six decimals. For example, a hub value of
    /// 638000000005000000 against a local 638000000000000000 differs by 5000000 ticks, which gives
    /// "0.500000". The first match in enumeration order wins; sSeqNoMatch records it and both maps
    /// are emptied.
    /// </summary>
    private static string CalculateDelta(MDSymbol oMDS) {
      try {
        bool bFound = false;
        string sEpochNanoSecs = string.Empty;
        if (oMDS.oRqUpdates.Count == 0) return string.Empty;
        long iTicks;
        foreach (KeyValuePair<string, string> oEntry in oMDS.oRqUpdates) {
          if (oMDS.oUpdates.TryGetValue(oEntry.Key, out iTicks)) {
            bFound = true;
            sEpochNanoSecs = TimeSpan.FromTicks(long.Parse(oEntry.Value) - iTicks).TotalSeconds.ToString("0.000000");
            oMDS.sSeqNoMatch = oEntry.Key;
            break;
          }
        }
        if (bFound) {
          oMDS.oUpdates.Clear();
          oMDS.oRqUpdates.Clear();
          return sEpochNanoSecs;
        }
        // Without a match, an empty string is returned and both maps keep their entries. When more
        // than 10000 local arrivals have piled up, both maps are reset.
        if (oMDS.oUpdates.Count > 10000) {
          oMDS.oUpdates.Clear();
          oMDS.oRqUpdates.Clear();
        }
        return sEpochNanoSecs;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
        return string.Empty;
      }
    }

    /// <summary>
    /// The client's side of each OnTime tick. It builds one message that carries system, gateway
    /// and device id once, then a group of repeated fields for each symbol, which HandleData reads
    /// on the hub. CalculateDelta runs inside the lock, so each tick uses up the pairs gathered
    /// since the previous tick. sSeqNoMatch is only added when it is set.
    /// </summary>
    private static void SendDataToHub() {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent data to hub");
          return;
        }
        OMNM oMnm = new OMNM();
        lock (PRI_oSymbols) {
          oMnm.OMaddData(MNM_brokerage_service, AppMain.PUB_oLoginDetails.MKT.sSystem);
          oMnm.OMaddData(MNM_gateway, AppMain.PUB_oLoginDetails.MKT.sGateway);
          oMnm.OMaddData(MNM_device_id, PRI_sPid);
          for (int i = 0; i < PRI_oSymbols.Count; i++) {
            oMnm.OMaddData(MNM_symbol, PRI_oSymbols[i].sSymbol);
            oMnm.OMaddData(MNM_exchange, PRI_oSymbols[i].sExchange);
            oMnm.OMaddData(MNM_market_data_transit_time, PRI_oSymbols[i].sLatency);
            oMnm.OMaddData(MNM_messages_per_second, PRI_oSymbols[i].sMsgRate);
            oMnm.OMaddData(MNM_market_data_feed_timestamp_ssboe, PRI_oSymbols[i].sSsboe);
            oMnm.OMaddData(MNM_market_data_feed_timestamp_usecs, PRI_oSymbols[i].sUsecs);
            oMnm.OMaddData(MNM_ahead_behind, CalculateDelta(PRI_oSymbols[i]));
            if (PRI_oSymbols[i].sSeqNoMatch != null) oMnm.OMaddData(MNM_sequence_number, PRI_oSymbols[i].sSeqNoMatch);
          }
        }
        try {
          // A successful send resets the failure count, and the sixth consecutive failure exits
          // the application. When there is no client object, nothing is sent and the count stays
          // unchanged.
          if (PRI_oZombo != null) {
            PRI_oZombo.send(oMnm);
            PRI_iFails = 0;
          }
        }
        catch (Exception oEx) {
          AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
          PRI_iFails++;
          if (PRI_iFails > 5) {
            OmneConnDetails.LogIfEnabled("5 fails, exiting...");
            MainFrame.ApplicationExitNoOSE(false);
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Sends a request about one symbol to the hub, with this process's pid as the device id. A
    /// failed send is logged and not counted in PRI_iFails.
    /// </summary>
    private static void SendMsgToHub(string sSymbol, string sExchange, string sRequest) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to hub: " + sRequest);
          return;
        }
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        oMnm.OMaddData(MNM_symbol, sSymbol);
        oMnm.OMaddData(MNM_exchange, sExchange);
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        try {
          if (PRI_oZombo != null) {
            PRI_oZombo.send(oMnm);
            OmneConnDetails.LogIfEnabled("Sent request to hub: " + oMnm);
          }
          else
            OmneConnDetails.LogIfEnabled("client is not initialized");
        }
        catch (Exception oEx) {
          AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Sends a request that carries only the request name and this process's pid, such as
    /// get_symbols or close_app.
    /// </summary>
    private static void SendMsgToHub(string sRequest) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to hub: " + sRequest);
          return;
        }
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        try {
          if (PRI_oZombo != null) {
            PRI_oZombo.send(oMnm);
            OmneConnDetails.LogIfEnabled("Sent request to hub: " + oMnm);
          }
          else
            OmneConnDetails.LogIfEnabled("client is not initialized");
        }
        catch (Exception oEx) {
          AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Sends a request about one symbol from the hub to a single client, addressed by the sPid text
    /// passed in.
    /// </summary>
    private static void SendMsgToClient(string sSymbol, string sExchange, string sRequest, string sPid) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to client: " + sRequest);
          return;
        }
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        oMnm.OMaddData(MNM_symbol, sSymbol);
        oMnm.OMaddData(MNM_exchange, sExchange);
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        try {
          if (PRI_oZHub != null) {
            PRI_oZHub.send(sPid, oMnm);
            OmneConnDetails.LogIfEnabled("Sent request to client: " + sPid + " - " + oMnm);
          }
          else
            OmneConnDetails.LogIfEnabled("hub is not initialized");
        }
        catch (Exception oEx) {
          AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    #region Call
    /// <summary>
    /// The Zombo callback, which arrives on the messaging thread. It wraps sDv and the message in
    /// GCHandles and passes them through SendMessage so they are handled on the form's thread, with
    /// WM_USER+25 for requests and WM_USER+2 for data. WndProc frees both handles. If no form
    /// instance exists, the message is dropped before any handle is allocated.
    /// </summary>
    public void call(string sDv, OMNM oMnm) {
      try {
        if (oMnm.OMgetFieldCount(MNM_transaction_id) > 0) {
          if (PRI_oInstance == null) return;
          User32Local.SendMessage(PRI_oInstance.Handle, (int)WindowMessage.WM_USER + 25, (IntPtr)GCHandle.Alloc(sDv), (IntPtr)GCHandle.Alloc(oMnm));
        }
        else {
          if (PRI_oInstance == null) return;
          User32Local.SendMessage(PRI_oInstance.Handle, (int)WindowMessage.WM_USER + 2, (IntPtr)GCHandle.Alloc(sDv), (IntPtr)GCHandle.Alloc(oMnm));
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Unpacks the handles that call allocated: LParam holds the OMNM and WParam holds the device
    /// name. Each handle is freed right after it is read. Every message, including these two, still
    /// goes on to the base handler.
    /// </summary>
    protected override void WndProc(ref Message oMsg) {
      try {
        switch (oMsg.Msg) {
          case ((int)WindowMessage.WM_USER + 2):
            GCHandle oHandle = (GCHandle)oMsg.LParam;
            OMNM oMnm = (OMNM) oHandle.Target;
            oHandle.Free();
            oHandle = (GCHandle)oMsg.WParam;
            string sDv = (string) oHandle.Target;
            oHandle.Free();
            HandleData(sDv, oMnm);
            break;
          case ((int)WindowMessage.WM_USER + 25):
            oHandle = (GCHandle)oMsg.LParam;
            oMnm = (OMNM)oHandle.Target;
            oHandle.Free();
            oHandle = (GCHandle)oMsg.WParam;
            sDv = (string)oHandle.Target;
            oHandle.Free();
            HandleRequest(sDv, oMnm);
            break;
        }
        base.WndProc(ref oMsg);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Byte-array payloads are accepted and ignored.
    /// </summary>
    public void call(string sDv, byte[] ayArr) {
    }
    #endregion

    /// <summary>
    /// Defines the columns by title. Later code addresses cells by exactly these strings (PID,
    /// Symbol, Exchange, Update Time and the rest), so renaming a column here breaks PopulateData,
    /// MnuDeleteClick and MnuCxtOpening. Update Time starts hidden.
    /// </summary>
    private void InitGrid() {
      try {
        PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
        ColumnEx oColumn = new ColumnEx("PID");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
        oColumn.Width = 50;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("System");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
        oColumn.Width = 150;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Gateway");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
        oColumn.Width = 100;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Symbol");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        oColumn.Width = 100;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Exchange");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        oColumn.Width = 60;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Update Time");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        oColumn.Visible = false;
        oColumn.DefaultVisibility = false;
        oColumn.Width = 170;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Sequence Number");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        oColumn.Width = 80;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Ahead/Behind (Seconds)");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
        oColumn.Width = 80;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Msgs/Sec");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
        oColumn.Width = 80;
        PRI_oGrid.Columns.Add(oColumn);
        oColumn = new ColumnEx("Market Data Transit Time (ms)");
        oColumn.VerticalAlignment = VerticalAlignment.Center;
        oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
        oColumn.Width = 100;
        PRI_oGrid.Columns.Add(oColumn);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Fills the panel, allows multi-row extended selection and hooks left clicks so that any cell
    /// edit is committed.
    /// </summary>
    private void InitCommonGrid(GridEx oGrid) {
      try {
        oGrid.Dock = DockStyle.Fill;
        oGrid.BorderStyle = BorderStyle.None;
        PRI_oGrid.SelectionMode = SelectionMode.MultiExtended;
        oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// On a right click, makes the clicked cell and its row current before showing the context
    /// menu, so that MnuCxtOpening and the menu handlers act on the row that was clicked.
    /// </summary>
    private void oCell_MouseDown(object oSender, MouseEventArgs oArgs) {
      try {
        if (oArgs.Button == MouseButtons.Right) {
          GridEx oGrid;
          Cell oCell = oSender as Cell;
          oGrid = oCell.GridControl as GridEx;
          oGrid.CurrentRow = oCell.ParentRow;
          oGrid.CurrentCell = oCell;
          PRI_oMnuCxt.Show(oGrid, oGrid.PointToClient(MousePosition));
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// A left click anywhere on the grid ends any edit in progress and commits its value.
    /// </summary>
    private void FrmMouseDown(object oSender, MouseEventArgs oArgs) {
      try {
        if (oArgs.Button != MouseButtons.Left) return;
        if (PRI_oGrid.CurrentCell != null && PRI_oGrid.CurrentCell.IsBeingEdited)
          PRI_oGrid.CurrentCell.LeaveEdit(true);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Applies the dark theme. FixedHeaderRows[0] is the MgrRow that InitGrid added, and its cells
    /// are colored sky blue.
    /// </summary>
    private void StylizeGrid(GridEx oGrid) {
      try {
        oGrid.Font = new Font(this.Font, FontStyle.Bold);
        oGrid.BackColor = Color.Black;
        oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
        // Uses dark gray for both the vertical and the horizontal grid lines.
        oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
        oGrid.VtLine = true;
        oGrid.HzLine = true;
        oGrid.CustomRowThumb = true;
        oGrid.DataRowTemplate.CanBeSelected = false;
        oGrid.RowSelectorPane.BackColor = oGrid.BackColor;
        MgrRow oRow = oGrid.FixedHeaderRows[0] as MgrRow;
        oRow.MinHeight = 30;
        oRow.SetNewTheme(true);
        oGrid.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;
        oRow.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);
        foreach (ColumnManagerCell oCell in oRow.Cells) {
          oCell.ForeColor = Color.SkyBlue;
        }
        // Every cell of the row template is read-only and gets the left-edge paint handler and the
        // right-click handler.
        foreach (Cell oCell in oGrid.DataRowTemplate.Cells) {
          oCell.Paint += oCell_Paint;
          oCell.MouseDown += oCell_MouseDown;
          oCell.ReadOnly = true;
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// In the first visible column, draws a 1-pixel vertical line in the grid line color along the
    /// cell's left edge, using the full height of the cell.
    /// </summary>
    private void oCell_Paint(object oSender, GridPaintEventArgs oArgs) {
      try {
        Cell oCell = oSender as Cell;
        if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0) {
          using (SolidBrush oBrush = new SolidBrush(PRI_oGrid.VtColor))
            oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Detaches the two row-selector paint handlers that StylizeGrid attached. Dispose calls it.
    /// </summary>
    private void UnstylizeGrid(GridEx oGrid) {
      try {
        MgrRow oRow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;
        oGrid.DataRowTemplate.RowSelector.Paint -= RowSelector_Paint;
        oRow.RowSelector.Paint -= RowSelector_Paint2;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Paints the header row selector in the grid background color. The rectangle reaches 2 pixels
    /// above and below the area to cover its edges.
    /// </summary>
    private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs) {
      try {
        Brush oBrush = new SolidBrush(PRI_oGrid.BackColor);
        Rectangle newRectangle = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);

        oArgs.Graphics.FillRectangle(oBrush, newRectangle);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Fills each data row selector with the background color. For the current row it also draws a
    /// right-pointing triangle with a vertical yellow-to-background bell gradient. For a 20x21 area
    /// the points are (2,2), (14,10) and (2,19).
    /// </summary>
    private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs) {
      try {
        oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        RowSelector oSelector = oSender as RowSelector;
        DataRow oRow = oSelector.Row as DataRow;
        Brush oBrush = new SolidBrush(PRI_oGrid.BackColor);
        Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
        oArgs.Graphics.FillRectangle(oBrush, oRect);
        if (oRow.IsCurrent) {
          oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
          LinearGradientBrush oGrBrush = new LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90);
          oGrBrush.SetSigmaBellShape(0.5f, 0.5f);
          oArgs.Graphics.FillPolygon(oGrBrush, new Point[] { new Point(2, 2),
              new Point(oArgs.ClientRectangle.Width - 6, (int) (oArgs.ClientRectangle.Height / 2.0)),
              new Point(2, oArgs.ClientRectangle.Height - 2) });
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    public string GetToken() {
      return null;
    }

    /// <summary>
    /// Sets the singleton to null first, so call and the static paths that check PRI_oInstance stop
    /// routing work to this form. It then detaches the search and timer handlers, drops the
    /// broadcast subscription of every symbol and removes the painting hooks before disposing the
    /// controls.
    /// </summary>
    protected override void Dispose(bool bDisposing) {
      try {
        PRI_oInstance = null;
        if (PRI_oSymbolFinder != null) PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
        OmneConnDetails.OnTime -= OnTime;
        UnSubscribe();
        UnstylizeGrid(PRI_oGrid);
        this.Owner = null;
        if (bDisposing && (components != null))
          components.Dispose();
        base.Dispose(bDisposing);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Creates and lays out the controls. The copy combo boxes, the Save button, the message boxes
    /// and the Send button all start hidden; the handlers wired here are defined further down.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.PRI_oBnCancel = new System.Windows.Forms.Button();
      this.PRI_oBnSave = new CustomButton();
      this.PRI_oCbCopyTo = new ComboBoxSearchable();
      this.PRI_oLbl = new System.Windows.Forms.Label();
      this.PRI_oLblMsg = new System.Windows.Forms.Label();
      this.PRI_oCbCopyFrom = new ComboBoxSearchable();
      this.PRI_oPnlGrid = new PanelWithBorder();
      this.PRI_oBnNew = new CustomButton();
      this.PRI_oLblClear = new System.Windows.Forms.LinkLabel();
      this.PRI_oPnlSymbol = new System.Windows.Forms.Panel();
      this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
      this.PRI_oTxtSymbol = new TextBoxEx();
      this.txtMsg = new System.Windows.Forms.TextBox();
      this.txtDv = new System.Windows.Forms.TextBox();
      this.send = new System.Windows.Forms.Button();
      this.lblMsg = new System.Windows.Forms.Label();
      this.PRI_oMnuCxt = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.PRI_oMnuDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuRemRow = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oLblCloseAll = new System.Windows.Forms.LinkLabel();
      this.PRI_oPnlSymbol.SuspendLayout();
      this.PRI_oMnuCxt.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oBnCancel
      // 
      this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnCancel.Location = new System.Drawing.Point(895, 395);
      this.PRI_oBnCancel.Name = "PRI_oBnCancel";
      this.PRI_oBnCancel.Size = new System.Drawing.Size(74, 24);
      this.PRI_oBnCancel.TabIndex = 3;
      this.PRI_oBnCancel.Text = "&Close";
      this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
      // 
      // PRI_oBnSave
      // 
      this.PRI_oBnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.PRI_oBnSave.BackColor = System.Drawing.Color.DeepSkyBlue;
      this.PRI_oBnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oBnSave.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnSave.Location = new System.Drawing.Point(531, 347);
      this.PRI_oBnSave.Name = "PRI_oBnSave";
      this.PRI_oBnSave.Operation = null;
      this.PRI_oBnSave.Size = new System.Drawing.Size(107, 25);
      this.PRI_oBnSave.TabIndex = 1;
      this.PRI_oBnSave.Text = "&Close";
      this.PRI_oBnSave.Visible = false;
      this.PRI_oBnSave.Click += new System.EventHandler(this.BnCloseClick);
      // 
      // PRI_oCbCopyTo
      // 
      this.PRI_oCbCopyTo.AutoDropDown = false;
      this.PRI_oCbCopyTo.FormattingEnabled = true;
      this.PRI_oCbCopyTo.IsNullable = false;
      this.PRI_oCbCopyTo.Location = new System.Drawing.Point(33, 106);
      this.PRI_oCbCopyTo.MaxDropDownItems = 12;
      this.PRI_oCbCopyTo.Name = "PRI_oCbCopyTo";
      this.PRI_oCbCopyTo.Size = new System.Drawing.Size(265, 24);
      this.PRI_oCbCopyTo.TabIndex = 0;
      this.PRI_oCbCopyTo.TabStop = false;
      this.PRI_oCbCopyTo.Tag2 = null;
      this.PRI_oCbCopyTo.Visible = false;
      // 
      // PRI_oLbl
      // 
      this.PRI_oLbl.AutoSize = true;
      this.PRI_oLbl.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLbl.ForeColor = System.Drawing.Color.DeepSkyBlue;
      this.PRI_oLbl.Location = new System.Drawing.Point(31, 88);
      this.PRI_oLbl.Name = "PRI_oLbl";
      this.PRI_oLbl.Size = new System.Drawing.Size(90, 16);
      this.PRI_oLbl.TabIndex = 7;
      this.PRI_oLbl.Text = "Copy To Account";
      // 
      // PRI_oLblMsg
      // 
      this.PRI_oLblMsg.AutoSize = true;
      this.PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMsg.ForeColor = System.Drawing.Color.Red;
      this.PRI_oLblMsg.Location = new System.Drawing.Point(10, 73);
      this.PRI_oLblMsg.Name = "PRI_oLblMsg";
      this.PRI_oLblMsg.Size = new System.Drawing.Size(97, 16);
      this.PRI_oLblMsg.TabIndex = 8;
      this.PRI_oLblMsg.Text = "Select an account";
      this.PRI_oLblMsg.Visible = false;
      // 
      // PRI_oCbCopyFrom
      // 
      this.PRI_oCbCopyFrom.AutoDropDown = false;
      this.PRI_oCbCopyFrom.FormattingEnabled = true;
      this.PRI_oCbCopyFrom.IsNullable = false;
      this.PRI_oCbCopyFrom.Location = new System.Drawing.Point(32, 106);
      this.PRI_oCbCopyFrom.MaxDropDownItems = 12;
      this.PRI_oCbCopyFrom.Name = "PRI_oCbCopyFrom";
      this.PRI_oCbCopyFrom.Size = new System.Drawing.Size(265, 24);
      this.PRI_oCbCopyFrom.TabIndex = 1;
      this.PRI_oCbCopyFrom.TabStop = false;
      this.PRI_oCbCopyFrom.Tag2 = null;
      this.PRI_oCbCopyFrom.Visible = false;
      // 
      // PRI_oPnlGrid
      // 
      this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oPnlGrid.Angle = 90;
      this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
      this.PRI_oPnlGrid.BellShape = false;
      this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 51);
      this.PRI_oPnlGrid.ManualRepaint = false;
      this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
      this.PRI_oPnlGrid.Size = new System.Drawing.Size(849, 328);
      this.PRI_oPnlGrid.TabIndex = 0;
      // 
      // PRI_oBnNew
      // 
      this.PRI_oBnNew.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.PRI_oBnNew.BackColor = System.Drawing.Color.DarkTurquoise;
      this.PRI_oBnNew.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnNew.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oBnNew.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnNew.Location = new System.Drawing.Point(346, 399);
      this.PRI_oBnNew.Name = "PRI_oBnNew";
      this.PRI_oBnNew.Operation = null;
      this.PRI_oBnNew.Size = new System.Drawing.Size(107, 25);
      this.PRI_oBnNew.TabIndex = 0;
      this.PRI_oBnNew.Text = "Com&pare";
      this.PRI_oBnNew.Click += new System.EventHandler(this.BnNewClick);
      // 
      // PRI_oLblClear
      // 
      this.PRI_oLblClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.PRI_oLblClear.AutoSize = true;
      this.PRI_oLblClear.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblClear.LinkColor = System.Drawing.Color.Cyan;
      this.PRI_oLblClear.Location = new System.Drawing.Point(11, 407);
      this.PRI_oLblClear.Name = "PRI_oLblClear";
      this.PRI_oLblClear.Size = new System.Drawing.Size(75, 16);
      this.PRI_oLblClear.TabIndex = 1;
      this.PRI_oLblClear.TabStop = true;
      this.PRI_oLblClear.Text = "Clear Symbols";
      this.PRI_oLblClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearAllClick);
      // 
      // PRI_oPnlSymbol
      // 
      this.PRI_oPnlSymbol.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.PRI_oPnlSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlSymbol.Controls.Add(this.PRI_oPnlBottom);
      this.PRI_oPnlSymbol.Controls.Add(this.PRI_oTxtSymbol);
      this.PRI_oPnlSymbol.Location = new System.Drawing.Point(359, 14);
      this.PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
      this.PRI_oPnlSymbol.Size = new System.Drawing.Size(154, 30);
      this.PRI_oPnlSymbol.TabIndex = 13;
      // 
      // PRI_oPnlBottom
      // 
      this.PRI_oPnlBottom.BackColor = System.Drawing.Color.Lime;
      this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 29);
      this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
      this.PRI_oPnlBottom.Size = new System.Drawing.Size(154, 1);
      this.PRI_oPnlBottom.TabIndex = 18;
      // 
      // PRI_oTxtSymbol
      // 
      this.PRI_oTxtSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oTxtSymbol.AntiAlias = true;
      this.PRI_oTxtSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oTxtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtSymbol.DoubleFormat = null;
      this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oTxtSymbol.ForeColor = System.Drawing.Color.PaleVioletRed;
      this.PRI_oTxtSymbol.Hint = "Symbol.Exchange";
      this.PRI_oTxtSymbol.IsNegative = false;
      this.PRI_oTxtSymbol.IsNumber = false;
      this.PRI_oTxtSymbol.IsReal = false;
      this.PRI_oTxtSymbol.Location = new System.Drawing.Point(2, 9);
      this.PRI_oTxtSymbol.Margin = new System.Windows.Forms.Padding(0);
      this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
      this.PRI_oTxtSymbol.SelectAllOnEnter = false;
      this.PRI_oTxtSymbol.Size = new System.Drawing.Size(150, 13);
      this.PRI_oTxtSymbol.TabIndex = 0;
      this.PRI_oTxtSymbol.Tag = "";
      this.PRI_oTxtSymbol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.PRI_oTxtSymbol.Enter += new System.EventHandler(this.TxtSymbolEnter);
      this.PRI_oTxtSymbol.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TxtSymbolKeyUp);
      this.PRI_oTxtSymbol.Leave += new System.EventHandler(this.TxtSymbolLeave);
      // 
      // txtMsg
      // 
      this.txtMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.txtMsg.Location = new System.Drawing.Point(570, 344);
      this.txtMsg.Name = "txtMsg";
      this.txtMsg.Size = new System.Drawing.Size(172, 20);
      this.txtMsg.TabIndex = 14;
      this.txtMsg.Visible = false;
      // 
      // txtDv
      // 
      this.txtDv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.txtDv.Location = new System.Drawing.Point(501, 344);
      this.txtDv.Name = "txtDv";
      this.txtDv.Size = new System.Drawing.Size(65, 20);
      this.txtDv.TabIndex = 15;
      this.txtDv.Visible = false;
      // 
      // send
      // 
      this.send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.send.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.send.Location = new System.Drawing.Point(745, 342);
      this.send.Name = "send";
      this.send.Size = new System.Drawing.Size(75, 23);
      this.send.TabIndex = 16;
      this.send.Text = "Send";
      this.send.UseVisualStyleBackColor = false;
      this.send.Visible = false;
      this.send.Click += new System.EventHandler(this.send_Click);
      // 
      // lblMsg
      // 
      this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblMsg.Location = new System.Drawing.Point(157, 322);
      this.lblMsg.Name = "lblMsg";
      this.lblMsg.Size = new System.Drawing.Size(664, 13);
      this.lblMsg.TabIndex = 17;
      this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lblMsg.Visible = false;
      // 
      // PRI_oMnuCxt
      // 
      this.PRI_oMnuCxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuDelete,
            this.PRI_oMnuSep,
            this.PRI_oMnuRemRow});
      this.PRI_oMnuCxt.Name = "PRI_oMnuCxt";
      this.PRI_oMnuCxt.Size = new System.Drawing.Size(151, 54);
      this.PRI_oMnuCxt.Opening += new System.ComponentModel.CancelEventHandler(this.MnuCxtOpening);
      // 
      // PRI_oMnuDelete
      // 
      this.PRI_oMnuDelete.Name = "PRI_oMnuDelete";
      this.PRI_oMnuDelete.Size = new System.Drawing.Size(150, 22);
      this.PRI_oMnuDelete.Text = "Delete Symbol";
      this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
      // 
      // PRI_oMnuSep
      // 
      this.PRI_oMnuSep.Name = "PRI_oMnuSep";
      this.PRI_oMnuSep.Size = new System.Drawing.Size(147, 6);
      // 
      // PRI_oMnuRemRow
      // 
      this.PRI_oMnuRemRow.Name = "PRI_oMnuRemRow";
      this.PRI_oMnuRemRow.Size = new System.Drawing.Size(150, 22);
      this.PRI_oMnuRemRow.Text = "Remove Row";
      this.PRI_oMnuRemRow.Click += new System.EventHandler(this.MnuRemRowClick);
      // 
      // PRI_oLblCloseAll
      // 
      this.PRI_oLblCloseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oLblCloseAll.AutoSize = true;
      this.PRI_oLblCloseAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblCloseAll.LinkColor = System.Drawing.Color.Cyan;
      this.PRI_oLblCloseAll.Location = new System.Drawing.Point(763, 407);
      this.PRI_oLblCloseAll.Name = "PRI_oLblCloseAll";
      this.PRI_oLblCloseAll.Size = new System.Drawing.Size(78, 16);
      this.PRI_oLblCloseAll.TabIndex = 2;
      this.PRI_oLblCloseAll.TabStop = true;
      this.PRI_oLblCloseAll.Text = "Close Sessions";
      this.PRI_oLblCloseAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblCloseAllClick);
      // 
      // CompareMD
      // 
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(849, 434);
      this.Controls.Add(this.PRI_oLblCloseAll);
      this.Controls.Add(this.PRI_oPnlSymbol);
      this.Controls.Add(this.PRI_oLblClear);
      this.Controls.Add(this.PRI_oBnNew);
      this.Controls.Add(this.PRI_oPnlGrid);
      this.Controls.Add(this.PRI_oCbCopyFrom);
      this.Controls.Add(this.PRI_oLblMsg);
      this.Controls.Add(this.PRI_oLbl);
      this.Controls.Add(this.PRI_oCbCopyTo);
      this.Controls.Add(this.PRI_oBnSave);
      this.Controls.Add(this.PRI_oBnCancel);
      this.Controls.Add(this.lblMsg);
      this.Controls.Add(this.send);
      this.Controls.Add(this.txtDv);
      this.Controls.Add(this.txtMsg);
      this.DoubleBuffered = true;
      this.ForeColor = System.Drawing.Color.White;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CompareMD";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Compare Market Data";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
      this.Load += new System.EventHandler(this.FrmLoad);
      this.PRI_oPnlSymbol.ResumeLayout(false);
      this.PRI_oPnlSymbol.PerformLayout();
      this.PRI_oMnuCxt.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Closing starts FrmClosing, which on the hub kills the tracked client processes.
    /// </summary>
    private void BnCancelClick(object oSender, EventArgs oArgs) {
      try {
        Close();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Detaches the owner and sets PRI_bClosable before closing the form.
    /// </summary>
    public void CloseConfirm() {
      try {
        this.Owner = null;
        PRI_bClosable = true;
        this.Close();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// On the hub, closing the form kills every tracked client process. On a client, CloseAll
    /// returns at once.
    /// </summary>
    private void FrmClosing(object oSender, FormClosingEventArgs oArgs) {
      try {
         CloseAll();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    
    /// <summary>
    /// Focuses the grid and, when it has rows, makes the first row in sorted order current and
    /// scrolls it into view, leaving no selected rows.
    /// </summary>
    public void Init() {
      try {
        PRI_oGrid.Select();
        PRI_oGrid.Focus();
        if (PRI_oGrid.DataRows.Count != 0) {
          Xceed.Grid.Collections.ReadOnlyDataRowList oSorted = PRI_oGrid.GetSortedDataRows(false);
          if (oSorted.Count != 0) {
            oSorted[0].BringIntoView();
            PRI_oGrid.SelectedRows.Clear();
            PRI_oGrid.CurrentRow = oSorted[0];
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// The order matters here. The symbol finder has to exist before InitCompareMD can lead to
    /// add_symbol handling and before the default lookup below, and InitCompareMD sets the role
    /// that the later lines test. The form also registers for market store notifications and the
    /// OnTime timer.
    /// </summary>
    private void FrmLoad(object oSender, EventArgs oArgs) {
      try {
        AppMain.PUB_oMarketStore.AddToNotifyList(this);
        OmneConnDetails.OnTime += OnTime;
        if (PRI_oSymbolFinder == null) PRI_oSymbolFinder = new SymbolFinder(true);
        InitCompareMD(this);
        PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
        // Starts with one default symbol search; the symbol is added once OnSymbolSearch receives
        // the result.
        FindSymbol("ES", "CME");
        if (PRI_oZombo != null) txtDv.Visible = false;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Receives a SymbolFinder result. A token known to the market store is added together with its
    /// record, which subscribes it. Otherwise the context, if there is one, is treated as a token
    /// and added without a record or a subscription.
    /// </summary>
    private static void OnSymbolSearch(string sToken, object oContext) {
      try {
        MarketRecord oMkt;
        if (sToken != null && AppMain.PUB_oMarketStore.Contains(sToken, out oMkt))
          AddToTagList(sToken, oMkt);
        else if (oContext != null) AddToTagList(oContext as string);
        PRI_bSymRqSent = false;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// The hidden Save button closes the form the same way the Close button does.
    /// </summary>
    private void BnCloseClick(object oSender, EventArgs oArgs) {
      try {
        Close();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    #region RunNewVersion 
    /// <summary>
    /// Starts the trader executable from the given folder with the given command line options.
    /// </summary>
    /// <param name="sPath">valid path of the installation folder</param>
    public static bool RunThisVersion(string sPath,
                                         string sUser,
                                         string sPwd,
                                         string sSystem,
                                         string sGateway,
                                         bool bAgg,
                                         bool bRemember,
                                         bool bSkipSettings,
                                         string sLogFile,
                                         bool bRunThisUpdate,
                                         string sVersion,
                                         bool bDisabled = false,
                                         string sUserMd = null,
                                         string sPwdMd = null,
                                         string sSystemMd = null,
                                         string sGatewayMd = null,
                                         bool bDisabledMd = false,
                                         bool IsHost = false,
                                         bool IsClient = false,
                                         bool bSelLoad = false,
                                         bool bAsAdmin = false,
                                         bool bSync = false,
                                         string sPId = null)
    {
      // Builds each option as its own quoted token, such as "/usr=name", separated by spaces. Only
      // non-null strings and true flags are added, and values go through EscapeArg. For example,
      // sSystem = My Sys with bSkipSettings gives "/sys=My Sys" "/skp=true". bAsAdmin only changes
      // how the process is started and is not passed on.
      try {
        // The executable is found by a fixed file name inside the sPath folder.
        ProcessStartInfo oPStart = new ProcessStartInfo(sPath + @"\" + "Welteno Trader Pro.exe");
        StringBuilder sbParm = new StringBuilder();

        if (sUser != null) {
          sbParm.Append('\"');
          sbParm.Append("/usr=");
          sbParm.Append(EscapeArg(sUser));
          sbParm.Append('\"');
        }

        if (sPwd != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/pwd=");
          sbParm.Append(EscapeArg(sPwd));
          sbParm.Append('\"');
        }

        if (sSystem != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/sys=");
          sbParm.Append(EscapeArg(sSystem));
          sbParm.Append('\"');
        }

        if (sGateway != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/gwy=");
          sbParm.Append(EscapeArg(sGateway));
          sbParm.Append('\"');
        }

        if (bAgg) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/agg=");
          sbParm.Append("true\"");
        }

        if (bRemember) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/rem=");
          sbParm.Append("true\"");
        }

        if (bSkipSettings) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/skp=");
          sbParm.Append("true\"");
        }

        if (sLogFile != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/log=");
          sbParm.Append(EscapeArg(sLogFile));
          sbParm.Append('\"');
        }

        if (bRunThisUpdate) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/rtu=");
          sbParm.Append("true\"");
        }

        if (sVersion != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/ver=");
          sbParm.Append(EscapeArg(sVersion));
          sbParm.Append('\"');
        }

        if (bDisabled) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/dis=");
          sbParm.Append("true\"");
        }
        

        if (sUserMd != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/usr_md=");
          sbParm.Append(EscapeArg(sUserMd));
          sbParm.Append('\"');
        }

        if (sPwdMd != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/pwd_md=");
          sbParm.Append(EscapeArg(sPwdMd));
          sbParm.Append('\"');
        }

        if (sSystemMd != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/sys_md=");
          sbParm.Append(EscapeArg(sSystemMd));
          sbParm.Append('\"');
        }

        if (sGatewayMd != null) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/gwy_md=");
          sbParm.Append(EscapeArg(sGatewayMd));
          sbParm.Append('\"');
        }

        if (bDisabledMd) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/dis_md=");
          sbParm.Append("true\"");
        }

        if (IsHost) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/host=");
          sbParm.Append("true\"");
        }

        if (IsClient) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/clnt=");
          sbParm.Append("true\"");
        }

        if (bSelLoad) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/sel_load=");
          sbParm.Append("true\"");
        }

        if (bSync) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/sync=");
          sbParm.Append("true\"");
        }

        if (!string.IsNullOrEmpty(sPId)) {
          sbParm.Append(" ");
          sbParm.Append('\"');
          sbParm.Append("/pid=");
          sbParm.Append(EscapeArg(sPId));
          sbParm.Append('\"');
        }

        oPStart.Arguments = sbParm.ToString();

        // The runas verb only takes effect with shell execute, so elevation turns it on; otherwise
        // the process is started directly.
        if (bAsAdmin) {
          oPStart.UseShellExecute = true;
          oPStart.Verb = "runas";
        }
        else oPStart.UseShellExecute =  false;

        // Each started process is tracked in PRI_oPids with a null device name until its
        // get_symbols request arrives. EnableRaisingEvents lets OnProcess_Exited remove the entry
        // when the process ends. Any failure to start is logged, and false is returned.
        Process oProcess = Process.Start(oPStart);
        PRI_oPids[oProcess.Id] = null;
        oProcess.Exited += OnProcess_Exited;
        oProcess.EnableRaisingEvents = true;
        if (PRI_oInstance != null) PRI_oInstance.UpdateCloseAll();
        return true;
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
        return false;
      }
    }

    // Escapes a value placed inside a quoted command line argument
    private static string EscapeArg(string sValue) {
      // Applies the Windows argument-parsing rule. Backslashes only matter before a quote or at
      // the end of the value, so they are counted in iSlashes until the next character decides how
      // to write them. Before a quote they are doubled and one more escapes the quote; before any
      // other character they stay as they are; at the end they are doubled so that the closing
      // quote is not escaped. For example, a"b\ becomes a\"b\\.
      StringBuilder sbValue = new StringBuilder();
      int iSlashes = 0;
      foreach (char cChar in sValue) {
        if (cChar == '\\') {
          iSlashes++;
          continue;
        }
        if (cChar == '\"') sbValue.Append('\\', iSlashes * 2 + 1);
        else sbValue.Append('\\', iSlashes);
        sbValue.Append(cChar);
        iSlashes = 0;
      }
      sbValue.Append('\\', iSlashes * 2);
      return sbValue.ToString();
    }

    /// <summary>
    /// Removes the ended process from PRI_oPids, logs it and refreshes the Close Sessions count.
    /// </summary>
    private static void OnProcess_Exited(object oSender, EventArgs oArgs) {
      try {
        Process oProcess = oSender as Process;
        PRI_oPids.Remove(oProcess.Id);
        OmneConnDetails.LogIfEnabled(oProcess.Id + " exited...");
        if (PRI_oInstance != null) PRI_oInstance.UpdateCloseAll();
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Starts another copy from this installation folder with the skip-settings and disabled flags,
    /// passing this process's id with /pid. InitCompareMD treats a process whose AppMain.PUB_sPId
    /// is set as a client of that pid.
    /// </summary>
    public static void StartNew() {
      try {
        String tmpDest = Application.StartupPath;
        RunThisVersion(tmpDest, null, null, null, null, false, false, true, null, false, null, true, null, null, null, null, false, false, false, false, false, false, Process.GetCurrentProcess().Id.ToString());
        OmneConnDetails.LogIfEnabled("Starting new client...");
      }

      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }
    #endregion

    /// <summary>
    /// The Compare button starts one more copy for comparison.
    /// </summary>
    private void BnNewClick(object oSender, EventArgs oArgs) {
      try {
        StartNew();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    private void button2_Click(object sender, EventArgs e) {
      StartWriter();
    }
    private void button1_Click(object sender, EventArgs e) {
      StartReader();
    }
    /// <summary>
    /// Sets the comparison up without the user opening the form. It needs market login details and
    /// a logged-in broadcast connection. It then makes sure a form instance exists with a created
    /// window handle, because call delivers every message through that handle. The first time
    /// through, it also creates the symbol finder, hooks the timer and sets up the role.
    /// </summary>
    public static void StartWriter() {
      try {
        if (AppMain.PUB_oLoginDetails == null || AppMain.PUB_oLoginDetails.MKT == null || AppMain.PUB_oOmneConn.LoggedInBRD != true) return;
        if (PRI_oInstance == null) {
          PRI_oInstance = new CompareMD();
          PRI_oInstance.Select();
          PRI_oInstance.Focus();
          IntPtr oIt = PRI_oInstance.Handle;
          // Reading Handle forces the window to be created, and the loop repeats the read until
          // IsHandleCreated reports true.
          while (!PRI_oInstance.IsHandleCreated) {
            oIt = PRI_oInstance.Handle;
          }
        }
        if (PRI_oSymbolFinder == null) {
          PRI_oSymbolFinder = new SymbolFinder(true);
          PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
          PRI_oInstance = new CompareMD();
          OmneConnDetails.OnTime += OnTime;
          OmneConnDetails.LogIfEnabled("Client timer created");
          InitCompareMD(PRI_oInstance);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Starts InitReader on a background thread at most once, so the thread does not keep the
    /// process alive.
    /// </summary>
    private void StartReader() {
      try {
        if (PRI_oReader == null) {
          PRI_oReader = new Thread(InitReader);
          PRI_oReader.IsBackground = true;
          PRI_oReader.Start();
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Adds each host token that is not in the local list and starts a lookup for it. The entry is
    /// added before the lookup, so a later pass does not request the same token again.
    /// </summary>
    private static void FindSymbols(KeyedCollectionEx<string, MDSymbol> oHostTokens) {
      try {
        if (oHostTokens.Count == 0) return;
        for (int i = 0; i < oHostTokens.Count; i++) {
          if (!PRI_oSymbols.Contains(oHostTokens[i].sToken)) {
            MDSymbol oMDS = new MDSymbol();
            oMDS.sSymbol = oHostTokens[i].sSymbol;
            oMDS.sExchange = oHostTokens[i].sExchange;
            oMDS.sToken = oHostTokens[i].sToken;
            PRI_oSymbols.Add(oMDS);
            PRI_oSymbolFinder.FindSymbol(oMDS.sSymbol, oMDS.sExchange, oMDS.sToken, true, false);
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Removal on the hub. The symbol is taken out of the master list and unsubscribed, the hub's
    /// own row (own pid + token) is deleted, and delete_symbol is broadcast. Client rows go away
    /// when each client echoes delete_symbol and HandleRequest calls DeleteSymbol for it.
    /// </summary>
    private static void DeleteSymbolHub(string sSymbol, string sExchange) {
      try {
        string sToken = AppMain.generateToken(sExchange, sSymbol);
        if (PRI_oZHub == null) return;
        MDSymbol oMDS;
        if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) return;
        PRI_oSymbols.Remove(sToken);
        ChangeSubCount(oMDS, WatchNature.UnSubscribe);
        if (PRI_oInstance != null) PRI_oInstance.DeleteRow(PRI_sPid + sToken);
        SendMsgToClients(sSymbol, sExchange, RQ_DEL_SYMBOL);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Stores the hub's tick text for each listed sequence number against the matching local
    /// symbol, for CalculateDelta on the next send. Processing stops at the first symbol that this
    /// client does not watch, so any later entries in the same message are skipped.
    /// </summary>
    private static void GetStatsClient(OMNM oMnm) {
      try {
        int iSymbols;
        if ((iSymbols = oMnm.OMgetFieldCount(MNM_symbol)) == 0) return;
        lock (PRI_oSymbols) {
          for (int i = 0; i < iSymbols; i++) {
            string sToken = AppMain.generateToken(oMnm.OMgetDataString(MNM_exchange, i), oMnm.OMgetDataString(MNM_symbol, i));
            string sSeqNo = oMnm.OMgetDataString(MNM_sequence_number, i);
            string sTime = oMnm.OMgetDataString(MNM_req_response_timestamp, i);
            MDSymbol oMDS;
            if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) return;
            oMDS.oRqUpdates[sSeqNo] = sTime;
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// The client's handling of the hub's delete_symbol: unsubscribe, ask DeleteRow to remove the
    /// row, then echo delete_symbol back so the hub drops this client's row. A token that is not in
    /// the list returns early, so no echo is sent for it.
    /// </summary>
    private static void DeleteSymbolClient(string sSymbol, string sExchange) {
      try {
        string sToken = AppMain.generateToken(sExchange, sSymbol);
        MDSymbol oMDS;
        if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) return;
        PRI_oSymbols.Remove(sToken);
        ChangeSubCount(oMDS, WatchNature.UnSubscribe);
        if (PRI_oInstance != null) PRI_oInstance.DeleteRow(sToken);
        SendMsgToHub(sSymbol, sExchange, RQ_DEL_SYMBOL);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Passing false keeps PRI_oPids unchanged, which CloseAll needs while it enumerates that
    /// dictionary.
    /// </summary>
    private static void DeleteProcess(string sPid, bool bRemPid = true) {
      try {
        DeleteSymbols(sPid, bRemPid);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Sends add_symbol once for each hub symbol to the client that asked, so the client builds the
    /// same watch list.
    /// </summary>
    private static void GetSymbolsToClient(string sPid) {
      try {
        for (int i = 0; i < PRI_oSymbols.Count; i++) {
          SendMsgToClient(PRI_oSymbols[i].sSymbol, PRI_oSymbols[i].sExchange, RQ_ADD_SYMBOL, sPid);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    
    /// <summary>
    /// Removes one client's copy of a symbol and the row with the key pid + token. Nothing happens
    /// for a pid that has no process record.
    /// </summary>
    private static void DeleteSymbol(string sPId, string sSymbol, string sExchange) {
      try {
        string sToken = AppMain.generateToken(sExchange, sSymbol);
        MDProcess oProc;
        if (!PRI_oProcList.TryGetValue(sPId, out oProc)) return;
        oProc.PRI_oSymbols.Remove(sToken);
        if (PRI_oInstance != null) PRI_oInstance.DeleteRow(sPId + sToken);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Removes a client's process record and, when bRemPid is true, its PRI_oPids entry and the
    /// count on the label. A pid that is not numeric throws in Int32.Parse after the record is
    /// gone, and the error is logged.
    /// </summary>
    private static void DeleteSymbols(string sPId, bool bRemPid = true) {
      try {
        MDProcess oProc;
        if (!PRI_oProcList.TryGetValue(sPId, out oProc)) return;
        PRI_oProcList.Remove(sPId);
        if (bRemPid)
          if (PRI_oPids.Remove(Int32.Parse(sPId)))
            if (PRI_oInstance != null) PRI_oInstance.UpdateCloseAll();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Removes the row and its key together, so PRI_oTags never points at a row that has been
    /// deleted.
    /// </summary>
    private void DeleteRow(string sToken) {
      try {
        DataRow oDr;
        if (PRI_oTags.TryGetValue(sToken, out oDr)) {
          PRI_oTags.Remove(sToken);
          PRI_oGrid.DataRows.Remove(oDr);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Starts a symbol lookup from the symbol and exchange fields of the message; the results
    /// arrive in OnSymbolSearch.
    /// </summary>
    private static void FindSymbol(OMNM oMnm) {
      try {
        int iSymbols = oMnm.OMgetFieldCount(MNM_symbol);
        for (int i = 0; i < iSymbols; i++) {
          FindSymbol(oMnm.OMgetDataString(MNM_symbol, 0), oMnm.OMgetDataString(MNM_exchange, 0));
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Starts a lookup and passes the generated token (exchange first, then symbol) along with the
    /// symbol and the exchange.
    /// </summary>
    private static void FindSymbol(string sSymbol, string sExchange) {
      try {
        PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, AppMain.generateToken(sExchange, sSymbol), true, false);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// A loop that publishes this process's symbols through the mapped file and sleeps 300 ms
    /// between passes. Each pass takes the named mutex, reads the whole view, deserializes the
    /// MDWrap, adds or refreshes this pid's MDProcess, serializes it back from offset 0 and
    /// releases the mutex. If the view cannot be deserialized, a hub starts with a fresh MDWrap
    /// while a client skips the pass. If the mapped file cannot be created or opened, the error is
    /// logged and the writer returns.
    /// </summary>
    private static void InitWriter() {
      try {
        MemoryMappedFile oMmf;
        try {
          oMmf = MemoryMappedFile.CreateOrOpen(MMF_NAME, MMF_MAX_SIZE, MemoryMappedFileAccess.ReadWrite);
        }
        catch (Exception oEx) {
          AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
          return;
        }
        MemoryMappedViewStream oVs = oMmf.CreateViewStream(0, MMF_VIEW_SIZE);
        BinaryFormatter oBF = new BinaryFormatter();
        Byte[] ayBytes = new Byte[MMF_VIEW_SIZE];
        while (true) {
          if (!oVs.CanRead) return;
          bool bNew;
          // The named mutex is opened again by MTX on every pass. bNew is not checked, so it makes
          // no difference whether this pass created the mutex.
          Mutex oMx = new Mutex(false, MTX, out bNew);
          bool bLkd;
          try {
            bLkd = oMx.WaitOne();
          }
          catch (AbandonedMutexException) {
            bLkd = true;
          }
          oVs.Seek(0, SeekOrigin.Begin);
          oVs.Read(ayBytes, 0, MMF_VIEW_SIZE);
          MDWrap oMDWrap;
          try {
            oMDWrap = (MDWrap)oBF.Deserialize(new MemoryStream(ayBytes));
            // Clear all symbols in shared memory
            if (AppMain.PUB_bPId) {
              if (oMDWrap.PRI_bClose) {
                oMDWrap.PRI_oMDList.Remove(PRI_sPid);
                WriteData(oMDWrap, oVs);
                if (bLkd) oMx.ReleaseMutex();
                PRI_oWriter = null;
                MainFrame.ApplicationExitNoOSE(false);
                return;
              }
            }
            else if (PRI_bClearAll) {
              oMDWrap.PRI_iCloseTimer++;
              if (!oMDWrap.PRI_bClose) {
                oMDWrap.PRI_bClose = true;
                oMDWrap.PRI_oMDList.Remove(PRI_sPid);
                WriteData(oMDWrap, oVs);
                if (bLkd) oMx.ReleaseMutex();
                Thread.Sleep(300);
                continue;
              }
              else if (oMDWrap.PRI_iCloseTimer >= 15 || oMDWrap.PRI_oMDList.Count == 0) {
                PRI_bClearAll = false;
                oMDWrap.PRI_bClose = false;
                oMDWrap.PRI_iCloseTimer = 0;
                oMDWrap.PRI_oMDList.Clear();
                WriteData(oMDWrap, oVs);
                if (bLkd) oMx.ReleaseMutex();
                PRI_oWriter = null;
                return;
              }
              else {
                WriteData(oMDWrap, oVs);
                if (bLkd) oMx.ReleaseMutex();
                Thread.Sleep(300);
                continue;
              }
            }
          }
          catch (Exception) {
            if (AppMain.PUB_sPId == null)
              oMDWrap = new MDWrap();
            else {
              if (bLkd) oMx.ReleaseMutex();
              Thread.Sleep(300);
              continue;
            }
          }
          MDProcess oProc;
          // Creates this pid's record the first time it is missing, filling system and gateway
          // from the market login.
          if (!oMDWrap.PRI_oMDList.TryGetValue(PRI_sPid, out oProc)) {
            oProc = new MDProcess();
            oProc.PRI_sPId = PRI_sPid;
            oProc.PRI_sSys = AppMain.PUB_oLoginDetails.MKT.sSystem;
            oProc.PRI_sGwy = AppMain.PUB_oLoginDetails.MKT.sGateway;
            oMDWrap.PRI_oMDList.Add(oProc);
          }

          // The hub publishes its master list directly. A client first resyncs from the host's
          // entry whenever that entry is non-empty and its count differs from the local count, and
          // then publishes its own list.
          if (AppMain.PUB_sPId == null) oProc.PRI_oSymbols = PRI_oSymbols;
          else {
            MDProcess oHostTokens;
            if (oMDWrap.PRI_oMDList.TryGetValue(AppMain.PUB_sPId, out oHostTokens)) {
              if (oHostTokens.PRI_oSymbols.Count != 0 && oHostTokens.PRI_oSymbols.Count != PRI_oSymbols.Count)
                FindSymbols(oHostTokens.PRI_oSymbols);
            }
            oProc.PRI_oSymbols = PRI_oSymbols;
          }
          WriteData(oMDWrap, oVs);
          if (AppMain.PUB_sPId != null) {
            try {
              oVs.Seek(0, SeekOrigin.Begin);
              oVs.Read(ayBytes, 0, MMF_VIEW_SIZE);
              BinaryFormatter oBfZ = new BinaryFormatter();
              oMDWrap = (MDWrap)oBfZ.Deserialize(new MemoryStream(ayBytes));
            }
            catch { }
          }
          if (bLkd) oMx.ReleaseMutex();
          Thread.Sleep(300);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    private static void ReleaseAndWait() {
    }

    private static void ReleaseAndNoWait() {
    }

    /// <summary>
    /// Serializes from offset 0 over the fixed-size view. Data larger than 40960 bytes makes the
    /// write fail, and the failure is logged.
    /// </summary>
    private static void WriteData(MDWrap oMDWrap, MemoryMappedViewStream oVS) {
      try {
        BinaryFormatter oBF = new BinaryFormatter();
        oVS.Seek(0, SeekOrigin.Begin);
        oBF.Serialize(oVS, oMDWrap);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    
    /// <summary>
    /// Waits one second, then retries every second until the mapped file exists. Each cycle it
    /// copies the view under the mutex, releasing it in finally, and deserializes the copy outside
    /// the lock so that parsing does not hold up the writers.
    /// </summary>
    private void InitReader() {
      try {
        MemoryMappedFile oMmf = null;
        System.Threading.Thread.Sleep(1000);
        do {
          try { oMmf = MemoryMappedFile.OpenExisting(MMF_NAME); }
          catch { System.Threading.Thread.Sleep(1000); }
        } while (oMmf == null);
        MemoryMappedViewStream oVs = oMmf.CreateViewStream(0, MMF_VIEW_SIZE);
        BinaryFormatter oBF = new BinaryFormatter();
        Byte[] ayBytes = new Byte[MMF_VIEW_SIZE];
        while (oVs.CanRead) {
          bool bNew;
          using (Mutex oMx = new Mutex(false, MTX, out bNew)) {
            bool bLkd = false;
            try {
              try {
                bLkd = oMx.WaitOne();
                if (!bLkd) throw new TimeoutException("Timeout waiting for MMF");
              }
              // -- thread terminated or process terminated or
              // -- owning thread terminated without releasing
              // -- exception 'AbandonedMutexException'
              // -- current thread is new owner
              catch (AbandonedMutexException) {
                bLkd = true;
              }
              oVs.Seek(0, SeekOrigin.Begin);
              oVs.Read(ayBytes, 0, MMF_VIEW_SIZE);
            }
            finally {
              if (bLkd) oMx.ReleaseMutex();
            }
          }
          MDWrap oMDWrap;
          try {
            oMDWrap = (MDWrap)oBF.Deserialize(new MemoryStream(ayBytes));
          }
          catch { }

          System.Threading.Thread.Sleep(1000);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Formats a feed timestamp as the text from AppMain.GetDateTimeFromBOE plus a fractional part:
    /// usecs after a dot, or .000000 when usecs is missing. It returns an empty string when ssboe
    /// is missing and the raw ssboe if formatting throws.
    /// </summary>
    private string GetFmtTime(string sSsboe, string sUsecs) {
      try {
        if (string.IsNullOrEmpty(sSsboe)) return string.Empty;
        string sTime = AppMain.GetDateTimeFromBOE(sSsboe);
        if (string.IsNullOrEmpty(sUsecs)) return sTime + ".000000";
        else return sTime + "." + sUsecs;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
        return sSsboe;
      }
    }

    /// <summary>
    /// Returns this process's timestamp minus the given list's timestamp for the symbol at the same
    /// index, reading each as ssboe.usecs. For example, 1700000010.25 minus 1700000010.0 gives
    /// "0.250000". The result is empty when the index is out of range, the tokens at that index
    /// differ, or either value does not parse.
    /// </summary>
    private string GetAB(KeyedCollectionEx<string, MDSymbol> oMDSymbols, int iIndex) {
      try {
        if (iIndex < PRI_oSymbols.Count &&
            PRI_oSymbols[iIndex].sToken == oMDSymbols[iIndex].sToken) {
          string sLatest = PRI_oSymbols[iIndex].sSsboe + "." + PRI_oSymbols[iIndex].sUsecs;
          string sPrevious = oMDSymbols[iIndex].sSsboe + "." + oMDSymbols[iIndex].sUsecs;
          double dLatest, dPrevious;
          if (Double.TryParse(sLatest, out dLatest) && Double.TryParse(sPrevious, out dPrevious)) {
            double dDelta = dLatest - dPrevious;
            return dDelta.ToString("0.000000");
          }
        }
        return string.Empty;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
        return string.Empty;
      }
    }

    /// <summary>
    /// Same difference as above, for a single symbol compared with this process's entry at iIndex.
    /// </summary>
    private string GetAB(MDSymbol oMDSymbol, int iIndex) {
      try {
        if (iIndex < PRI_oSymbols.Count &&
            PRI_oSymbols[iIndex].sToken == oMDSymbol.sToken) {
          string sLatest = PRI_oSymbols[iIndex].sSsboe + "." + PRI_oSymbols[iIndex].sUsecs;
          string sPrevious = oMDSymbol.sSsboe + "." + oMDSymbol.sUsecs;
          double dLatest, dPrevious;
          if (Double.TryParse(sLatest, out dLatest) && Double.TryParse(sPrevious, out dPrevious)) {
            double dDelta = dLatest - dPrevious;
            return dDelta.ToString("0.000000");
          }
        }
        return string.Empty;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
        return string.Empty;
      }
    }

    /// <summary>
    /// Shows this process's own symbols, using its own pid, system and gateway.
    /// </summary>
    private void PopulateData() {
      try {
        PopulateData(PRI_sPid, AppMain.PUB_oLoginDetails.MKT.sSystem, AppMain.PUB_oLoginDetails.MKT.sGateway, PRI_oSymbols);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Adds a row the first time a pid + token key is seen and fills its identity cells once. Later
    /// calls only refresh the update time, the rate and the transit time, and EndEdit commits each
    /// row's changes.
    /// </summary>
    private void PopulateData(string sPId, string sSystem, string sGateway, KeyedCollectionEx<string, MDSymbol> oMDSymbols) {
      try {
        for (int i = 0; i < oMDSymbols.Count; i++) {
          Xceed.Grid.DataRow oDr;
          string sToken = sPId + oMDSymbols[i].sToken;
          if (!PRI_oTags.TryGetValue(sToken, out oDr)) {
            oDr = PRI_oGrid.DataRows.AddNew();
            oDr.Cells["PID"].Value = sPId;
            oDr.Cells["System"].Value = sSystem;
            oDr.Cells["Gateway"].Value = sGateway;
            oDr.Cells["Symbol"].Value = oMDSymbols[i].sSymbol;
            oDr.Cells["Exchange"].Value = oMDSymbols[i].sExchange;
            PRI_oTags.Add(sToken, oDr);
            oDr.Tag = sToken;
          }

          oDr.Cells["Update Time"].Value = GetFmtTime(oMDSymbols[i].sSsboe, oMDSymbols[i].sUsecs);
          oDr.Cells["Msgs/Sec"].Value = oMDSymbols[i].sMsgRate;
          oDr.Cells["Market Data Transit Time (ms)"].Value = oMDSymbols[i].sLatency;
          oDr.EndEdit();
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Handles one symbol that a client reported, with the same row logic. The ahead/behind and
    /// sequence number cells are written only on the hub and only when the client sent a non-empty
    /// delta, so a row keeps its last delta between matches.
    /// </summary>
    private void PopulateData(MDProcess oMDP, MDSymbol oMDS, int iIndex) {
      try {
        Xceed.Grid.DataRow oDr;
        string sToken = oMDP.PRI_sPId + oMDS.sToken;
        if (!PRI_oTags.TryGetValue(sToken, out oDr)) {
          oDr = PRI_oGrid.DataRows.AddNew();
          oDr.Cells["PID"].Value = oMDP.PRI_sPId;
          oDr.Cells["System"].Value = oMDP.PRI_sSys;
          oDr.Cells["Gateway"].Value = oMDP.PRI_sGwy;
          oDr.Cells["Symbol"].Value = oMDS.sSymbol;
          oDr.Cells["Exchange"].Value = oMDS.sExchange;
          PRI_oTags.Add(sToken, oDr);
          oDr.Tag = sToken;
        }

        oDr.Cells["Update Time"].Value = GetFmtTime(oMDS.sSsboe, oMDS.sUsecs);
        oDr.Cells["Msgs/Sec"].Value = oMDS.sMsgRate;
        oDr.Cells["Market Data Transit Time (ms)"].Value = oMDS.sLatency;
        if (PRI_oZHub != null && !string.IsNullOrEmpty(oMDS.sDelta)) {
          oDr.Cells["Ahead/Behind (Seconds)"].Value = oMDS.sDelta;
          oDr.Cells["Sequence Number"].Value = oMDS.sSeqNoMatch;
        }
        oDr.EndEdit();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    protected override void OnDeactivate(EventArgs oArgs) {
      base.OnDeactivate(oArgs);
    }

    /// <summary>
    /// Drops the broadcast subscription of every watched symbol and lowers its Latency count.
    /// </summary>
    private static void UnSubscribe() {
      try {
        for (int i = 0; i < PRI_oSymbols.Count; i++) {
          ChangeSubCount(PRI_oSymbols[i], WatchNature.UnSubscribe);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Shows the last added symbol in the input box as symbol.exchange, in the same format the
    /// box's hint shows.
    /// </summary>
    private void UpdateSymbol(MDSymbol oMD) {
      try {
        PRI_oTxtSymbol.Text = oMD.sSymbol + "." + oMD.sExchange;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    #region WatchCb
    /// <summary>
    /// Refreshes the timestamps of a watched token from the market record, storing fields 18 and
    /// 119 as sSsboe and sUsecs. Tokens that are not watched are ignored.
    /// </summary>
    private void UpdateData(string sToken, MarketRecord oMkt) {
      try {
        MDSymbol oMDS;
        if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) return;
        oMDS.sSsboe = oMkt.Get(18);
        oMDS.sUsecs = oMkt.Get(119);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Resolves a token through the market store and continues with the symbol and exchange taken
    /// from the record.
    /// </summary>
    private void ChangeSubCount(string sToken, WatchNature oWatch) {
      try {
        MarketRecord oMkt;
        if (AppMain.PUB_oMarketStore.Contains(sToken, out oMkt)) ChangeSubCount(oMkt.Get(1), oMkt.Get(0), oWatch);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Continues only for a token that is in the watched list.
    /// </summary>
    private static void ChangeSubCount(string sSymbol, string sExchange, WatchNature oWatch) {
      try {
        string sToken = AppMain.generateToken(sExchange, sSymbol);

        MarketRecord oMkt;
        AppMain.PUB_oMarketStore.Contains(sToken, out oMkt);

        MDSymbol oMDS;
        if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) return;

        ChangeSubCount(oMDS, oWatch);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Raises or lowers the Latency counter for the symbol in both directions. Subscribing opens a
    /// broadcast watch on symbol and exchange with a null record type value, only when no watch
    /// exists, and passes the MDSymbol as the context that notify receives. Unsubscribing releases
    /// oWatch1 and clears it so that a later subscribe can open a new watch.
    /// </summary>
    private static void ChangeSubCount(MDSymbol oMDS, WatchNature oWatch) {
      try {
        Latency.ChangeElseCount(oMDS.sSymbol, oMDS.sExchange, oWatch);
        if (oWatch == WatchNature.Subscribe) {
          if (oMDS.oWatch1 == null) {
            if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { MNM_symbol, MNM_exchange, MNM_record_type },
                                                     new string[] { oMDS.sSymbol, oMDS.sExchange, null },
                                                     PRI_oInstance,
                                                     oMDS,
                                                     out oMDS.oWatch1, true) == 1) { }
          }
        }
        else if (oMDS.oWatch1 != null) {
          AppMain.PUB_oOmneConn.UnSubscribeToBrd(oMDS.oWatch1);
          oMDS.oWatch1 = null;
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Accepts typed text only when MainFrame.Split yields exactly two non-empty parts, symbol
    /// first and exchange second; anything else is ignored without a message. A token that is
    /// already in the market store is added at once unless it is already watched. Otherwise a
    /// lookup is started, and OnSymbolSearch adds the symbol later.
    /// </summary>
    private void ProcessToken(string sTokenText) {
      try {
        string sSymbol = string.Empty;
        string sExchange = string.Empty;
        string sToken = string.Empty;
        bool bError = false;
        if (!MainFrame.IsEmpty(sTokenText)) {
          string[] sList = MainFrame.Split(sTokenText);
          if (sList.Length == 2) {
            sSymbol = sList[0];
            sExchange = sList[1];
            if (sSymbol.Length == 0 || sExchange.Length == 0)
              bError = true;
          }
          else
            bError = true;
        }
        if (!bError && !MainFrame.IsEmpty(sTokenText))
          sToken = AppMain.generateToken(sExchange, sSymbol);
        if (!MainFrame.IsEmpty(sTokenText) && !bError && !MainFrame.IsEmpty(sToken)) {
          MarketRecord oMkt = null;
          if (AppMain.PUB_oMarketStore.Contains(sToken, out oMkt) == true) {
            if (PRI_oSymbols.Contains(sToken)) return;
            AddToTagList(sToken, oMkt);
          }
          else FindSymbol(sSymbol, sExchange);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Creates the entry if it is missing, taking symbol and exchange from the token text. With a
    /// market record, it refreshes symbol, exchange and timestamps from the record and subscribes;
    /// on the hub it also refreshes the grid and broadcasts add_symbol so the clients follow.
    /// Without a record, the entry stays unsubscribed.
    /// </summary>
    private static void AddToTagList(string sToken, MarketRecord oMkt = null) {
      try {
        MDSymbol oMDS;
        if (!PRI_oSymbols.TryGetValue(sToken, out oMDS)) {
          oMDS = new MDSymbol();
          PRI_oSymbols.Add(oMDS);
          oMDS.sToken = sToken;
          string[] sTexts;
          if ((sTexts = AppMain.getTextFromToken(sToken)) != null) {
            oMDS.sSymbol = sTexts[1];
            oMDS.sExchange = sTexts[0];
          }
        }
        if (oMkt != null) {
          oMDS.sSymbol = oMkt.Get(1);
          oMDS.sExchange = oMkt.Get(0);
          oMDS.sSsboe = oMkt.Get(18);
          oMDS.sUsecs = oMkt.Get(119);
          ChangeSubCount(oMDS, WatchNature.Subscribe);
          if (PRI_oZHub != null) {
            if (PRI_oInstance != null) PRI_oInstance.PopulateData();
            SendMsgToClients(oMkt.Get(1), oMkt.Get(0), RQ_ADD_SYMBOL);
          }
        }
        if (PRI_oInstance != null) PRI_oInstance.UpdateSymbol(oMDS);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Market store notification. Codes 104 and 113 both pass their record to UpdateData.
    /// </summary>
    public void OnGenNotify(NotifyMsg oMsg) {
      try {
        string sToken = oMsg.sKey as string;
        switch (oMsg.iMessage) {
          case 104:
          case 113:
            UpdateData(sToken, oMsg.oRec as MarketRecord);
            break;
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }

    }

    /// <summary>
    /// The timer heartbeat that drives the comparison. The per-second counters are rolled first so
    /// that this tick reports current rates. A client then reports to the hub, while the hub asks
    /// the clients to match the sequence numbers it captured and, when the form exists, refreshes
    /// its own rows under the symbol lock.
    /// </summary>
    protected static void OnTime(string sTime, int iLastSecond) {
      try {
        UpdateMsgsPerSec(iLastSecond);
        if (PRI_oZombo != null) {
          SendDataToHub();
        }
        else if (PRI_oZHub != null && PRI_oInstance != null) {
          SendRqDataMsgToClients();
          lock (PRI_oSymbols) {
            PRI_oInstance.PopulateData();
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    #endregion
    /// <summary>
    /// Rolls the Latency counters of each watched symbol once per new second. A PUB_iLastSec of -1
    /// only records the current second. After that, each new second saves the count and latency of
    /// the period just ended and resets the counter. Latency is shown in milliseconds; for example,
    /// 0.0042 becomes "4". Values are copied only when messages were counted, so a quiet symbol
    /// keeps its previous figures.
    /// </summary>
    private static void UpdateMsgsPerSec(int iLastSecond) {
      try {
        ElseCountWatcher oData;
        ElseCounter oElseCounter;
        MDSymbol oMDS;
        for (int i = 0; i < PRI_oSymbols.Count; i++) {
          oMDS = PRI_oSymbols[i];
          if (Latency.PUB_oElseCounter.TryGetValue(oMDS.sToken, out oData)) {
            oElseCounter = oData.ElseCounter;
            if (oData.PUB_iLastSec != iLastSecond) {
              if (oData.PUB_iLastSec == -1) {
                oData.PUB_iLastSec = iLastSecond;
                continue;
              }
              oData.PUB_iLastSec = iLastSecond;
              oData.PUB_iMessages = oElseCounter.messages();
              oData.PUB_dLatency = oElseCounter.latency();
              oElseCounter.reset();
            }
            if (oData.PUB_iMessages > 0)
            {
              oMDS.sMsgRate = oData.PUB_iMessages.ToString();
              oMDS.sLatency = (oData.PUB_dLatency * 1000).ToString("F0");
            }
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Returns null instead of throwing when no process has that id.
    /// </summary>
    private static Process GetProcessById(int iId) {
      try {
        return Process.GetProcessById(iId);
      }
      catch {
        return null;
      }
    }

    private void ClearAllClick(object oSender, LinkLabelLinkClickedEventArgs oArgs) {
      try {
        ClearAll();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    
    /// <summary>
    /// Hub only. The loop runs backwards because DeleteSymbolHub removes entries from PRI_oSymbols
    /// as it goes. All rows are cleared afterwards, including the clients' rows.
    /// </summary>
    private void ClearAll() {
      try {
        if (PRI_oZHub == null) return;
        for (int i = PRI_oSymbols.Count - 1; i >= 0; i--) {
          DeleteSymbolHub(PRI_oSymbols[i].sSymbol, PRI_oSymbols[i].sExchange);
        }
        PRI_oSymbols.Clear();
        PRI_oTags.Clear();
        PRI_oGrid.DataRows.Clear();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Hub only. Kills each tracked client that is still running and drops its process record,
    /// passing false so that PRI_oPids is not changed while the foreach enumerates it. The
    /// dictionary is cleared afterwards and the count is refreshed.
    /// </summary>
    private void CloseAll() {
      try {
        if (PRI_oZHub == null) return;
        Process oProcess;
        foreach (KeyValuePair<int, string> oDv in PRI_oPids) {
          if ((oProcess = GetProcessById(oDv.Key)) != null) oProcess.Kill();
          DeleteProcess(oDv.Key.ToString(), false);
        }
        PRI_oPids.Clear();
        if (PRI_oInstance != null) PRI_oInstance.UpdateCloseAll();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Broadcasts a request about one symbol to all connected clients.
    /// </summary>
    private static void SendMsgToClients(string sSymbol, string sExchange, string sRequest) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to client: " + sRequest);
          return;
        }
        if (PRI_oZHub == null) return;
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        oMnm.OMaddData(MNM_symbol, sSymbol);
        oMnm.OMaddData(MNM_exchange, sExchange);
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        if (PRI_oZHub != null) {
          PRI_oZHub.broadcast(oMnm);
          OmneConnDetails.LogIfEnabled("Sent request to clients - " + oMnm);
        }
        else
          OmneConnDetails.LogIfEnabled("hub is not initialized");
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Broadcasts a request with a single extra field of the caller's choice.
    /// </summary>
    private static void SendMsgToClients(int iMnmId, string sValue, string sRequest) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to client: " + sRequest);
          return;
        }
        if (PRI_oZHub == null) return;
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        oMnm.OMaddData(iMnmId, sValue);
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        if (PRI_oZHub != null) {
          PRI_oZHub.broadcast(oMnm);
          OmneConnDetails.LogIfEnabled("Sent request to clients - " + oMnm);
        }
        else
          OmneConnDetails.LogIfEnabled("hub is not initialized");
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Collects, for each symbol that notify has stamped since the last call, the symbol, exchange,
    /// sequence number and hub tick text as parallel repeated fields. sSeqNo is then cleared so
    /// that notify captures a fresh number. Nothing is sent when no symbol was stamped. Clients
    /// store these values in GetStatsClient.
    /// </summary>
    private static void SendRqDataMsgToClients() {
      try {
        OMNM oMnm = null;
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent data request to clients");
          return;
        }
        if (PRI_oZHub == null) return;
        lock (PRI_oSymbols) {
          for (int i = 0; i < PRI_oSymbols.Count; i++) {
            if (PRI_oSymbols[i].sSeqNo != null) {
              if (oMnm == null) oMnm = new OMNM();
              oMnm.OMaddData(MNM_symbol, PRI_oSymbols[i].sSymbol);
              oMnm.OMaddData(MNM_exchange, PRI_oSymbols[i].sExchange);
              oMnm.OMaddData(MNM_sequence_number, PRI_oSymbols[i].sSeqNo);
              oMnm.OMaddData(MNM_req_response_timestamp, PRI_oSymbols[i].iTicks.ToString());
              PRI_oSymbols[i].sSeqNo = null;
            }
          }
        }
        if (oMnm != null) {
          oMnm.OMaddData(MNM_transaction_id, RQ_GET_STATS);
          oMnm.OMaddData(MNM_device_id, PRI_sPid);
          SendMsgToClients(oMnm);
        }
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Broadcasts a message that has already been built, without adding fields or logging it.
    /// </summary>
    private static void SendMsgToClients(OMNM oMnm) {
      try {
        if (PRI_oZHub != null) {
          PRI_oZHub.broadcast(oMnm);
        }
        else
          OmneConnDetails.LogIfEnabled("hub is not initialized");
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Broadcasts a request that carries only its name and the hub's pid, such as close_app.
    /// </summary>
    private static void SendMsgToClients(string sRequest) {
      try {
        if (string.IsNullOrEmpty(PRI_sPid)) {
          OmneConnDetails.LogIfEnabled("Failed to sent request to client: " + sRequest);
          return;
        }
        if (PRI_oZHub == null) return;
        OMNM oMnm = new OMNM();
        oMnm.OMaddData(MNM_transaction_id, sRequest);
        oMnm.OMaddData(MNM_device_id, PRI_sPid);
        if (PRI_oZHub != null) {
          PRI_oZHub.broadcast(oMnm);
          OmneConnDetails.LogIfEnabled("Sent request to clients - " + oMnm);
        }
        else
          OmneConnDetails.LogIfEnabled("hub is not initialized");
      }
      catch (Exception oEx) {
        AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
      }
    }

    /// <summary>
    /// Only the Enter key submits the typed symbol.
    /// </summary>
    private void TxtSymbolKeyUp(object oSender, KeyEventArgs oArgs) {
      try {
        if (oArgs.KeyCode != Keys.Return) return;
        ProcessToken(PRI_oTxtSymbol.Text);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
    private void button3_Click(object sender, EventArgs e) {
      OMNM oMnm = new OMNM();
      oMnm.OMaddData(20008, "hello");
      if (PRI_oZombo != null) PRI_oZombo.send(oMnm);
      else for (int i = 0; i < PRI_oPids.Count; i++)
          PRI_oZHub.send(PRI_oPids[i].ToString(), oMnm);
    }

    /// <summary>
    /// Parses the hidden message box text into a message and sends it as it is: the hub sends it to
    /// the device named in txtDv, a client sends it to the hub. A parse error is shown to the user.
    /// </summary>
    private void send_Click(object sender, EventArgs e) {
      OMNM oTemp = null;
      try {
        oTemp = new OMNM(this.txtMsg.Text);
      }
      catch (Exception ex) {
        AppMain.pMessage(ex.Message);
      }

      if (PRI_oZHub != null)
        PRI_oZHub.send(this.txtDv.Text, oTemp);
      else
        PRI_oZombo.send(oTemp);
    }

    /// <summary>
    /// Hub only. Deletes the current row's symbol from the hub and every client through
    /// DeleteSymbolHub.
    /// </summary>
    private void MnuDeleteClick(object oSender, EventArgs oArgs) {
      try {
        CellRow oCr;
        if ((oCr = PRI_oGrid.CurrentRow as CellRow) != null) {
          if (PRI_oZHub != null) DeleteSymbolHub(oCr.Cells["Symbol"].Value as string, oCr.Cells["Exchange"].Value as string);
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    private void LblCloseAllClick(object oSender, LinkLabelLinkClickedEventArgs oArgs) {
      try {
        CloseAll();
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Removes only the row and its key. The process and symbol data stay, so a client that is
    /// still reporting gets a new row on its next report.
    /// </summary>
    private void MnuRemRowClick(object oSender, EventArgs oArgs) {
      try {
        if (PRI_oGrid.CurrentRow == null) return;
        PRI_oTags.Remove(PRI_oGrid.CurrentRow.Tag as string);
        PRI_oGrid.DataRows.Remove(PRI_oGrid.CurrentRow as DataRow);
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Hides Remove Row for the hub's own rows and for rows of clients still tracked in PRI_oPids,
    /// and offers it for numeric pids that are no longer tracked. With a pid that is not numeric,
    /// or no current row, the visibility from the previous opening stays.
    /// </summary>
    private void MnuCxtOpening(object oSender, System.ComponentModel.CancelEventArgs oArgs) {
      try {
        DataRow oDr;
        if ((oDr = PRI_oGrid.CurrentRow as DataRow) != null) {
          int iId;
          string sId = oDr.Cells["PID"].Value as string;
          if (sId == PRI_sPid) {
            PRI_oMnuSep.Visible = false;
            PRI_oMnuRemRow.Visible = false;
          }
          else if (Int32.TryParse(sId, out iId)) {
            if (PRI_oPids.ContainsKey(iId)) {
              PRI_oMnuSep.Visible = false;
              PRI_oMnuRemRow.Visible = false;
            }
            else {
              PRI_oMnuSep.Visible = true;
              PRI_oMnuRemRow.Visible = true;
            }
          }
        }
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Brightens the underline under the symbol box while the box has focus.
    /// </summary>
    private void TxtSymbolEnter(object oSender, EventArgs oArgs) {
      try {
        PRI_oPnlBottom.BackColor = Color.Lime;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }

    /// <summary>
    /// Dims the underline again when focus leaves the box.
    /// </summary>
    private void TxtSymbolLeave(object oSender, EventArgs oArgs) {
      try {
        PRI_oPnlBottom.BackColor = Color.LimeGreen;
      }
      catch (Exception ae) {
        AppMain.PUB_oCommonFuns.addToLog(ae);
      }
    }
  }
}
