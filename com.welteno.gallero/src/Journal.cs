/*
 * Shows a profit-and-loss history for one account in a grid, filled from a server request that
 * covers a time window around a chosen moment. Fetch builds the request from the account record
 * and the picker's time plus or minus the seconds box, then sends it with this form as the
 * callback. Each data reply reaching notify is parsed into an RRData and buffered on the UI
 * thread. When the final reply arrives, doPopulateFromRR adds a column for every field not yet
 * shown, adds one row per buffered reply and sorts by date/time. A timer animates the status label
 * while work is in progress and clears it a few seconds after it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
  /// <summary>
  /// Implements the request callback through notify, so replies for the request sent by Fetch come
  /// back to this form.
  /// </summary>
  public class Journal : KeyForm, com.prideren.omne.ose.RqCb
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button PRI_oBnCancel;
    private System.Windows.Forms.Label PRI_oLbl;
    private System.Windows.Forms.Label PRI_oLblMsg;
    public ComboBoxSearchable PRI_oCbCopyTo;
    public ComboBoxSearchable PRI_oCbCopyFrom;
    private PanelWithBorder PRI_oPnlGrid;
    public PanelWithBorder PRI_oPnlGet;
    private System.Windows.Forms.RadioButton PRI_oRdFreeze;
    private System.Windows.Forms.RadioButton PRI_oRdFreezeAt;
    private System.Windows.Forms.Label PRI_oLblBxt;
    private System.Windows.Forms.Button PRI_oBnGet;
    private System.Windows.Forms.Label PRI_oLblFetch;
    private TimeControl PRI_oDtp;
    private Numeric PRI_oNmSecs;
    private System.Windows.Forms.Label PRI_oLblSecs;
    private System.Windows.Forms.Label PRI_oLblMsg1;
    /// <summary>
    /// Ticks every 600 ms to drive TmTick, which animates or clears the status text.
    /// </summary>
    private System.Windows.Forms.Timer PRI_oTmWaiting;
    private PanelWithBorder PRI_oPnlBottom;
    private PanelWithBorder PRI_oPnlTop;
    private System.Windows.Forms.Button PRI_oBnClose;
    /// <summary>
    /// Set to true only by CloseConfirm.
    /// </summary>
    public bool PRI_bClosable;
    private string PRI_sAccKey;
    /// <summary>
    /// The request currently outstanding; Fetch removes it before sending a new one, and notify
    /// removes it when the reply stream ends.
    /// </summary>
    private OMRequest PRI_oRq;
    /// <summary>
    /// Trailing dots appended to PRI_sMsg by TmTick; cycles through "", ".", "..", "...".
    /// </summary>
    private string PRI_sExt;
    private string PRI_sMsg;
    /// <summary>
    /// True from a successful send until ShowFinishMsg runs; it decides whether the timer animates
    /// or counts down.
    /// </summary>
    private bool PRI_bInProgresss;
    /// <summary>
    /// Tick counter for clearing a finished message; 0 means no countdown is running.
    /// </summary>
    private int PRI_iTm;

    public GridEx PRI_oGrid = new GridEx();
    Dictionary<int, ColumnInfo> PRI_oFieldList = new Dictionary<int, ColumnInfo>(); //mnmId, ColumnInfo, These are those mnms with value.
    /// <summary>
    /// Static and shared by every Journal instance; read here only to name columns before FieldHash
    /// is tried.
    /// </summary>
    public static Dictionary<int, ColumnInfo> PUB_oColumns = new Dictionary<int, ColumnInfo>();//All the activity Mnms
    /// <summary>
    /// Every field column this form has registered, in the order first seen, then sorted by display
    /// name at load time; it is kept across fetches so existing grid columns are not added twice.
    /// </summary>
    List<ColumnInfo> PRI_oColList = new List<ColumnInfo>();
    /// <summary>
    /// Replies buffered for the current fetch; cleared by Fetch and after a successful load.
    /// </summary>
    List<RRData> PRI_oRRList = new List<RRData>();

    /// <summary>
    /// InitGrid must run before InitEvents because StylizeGrid reads the header row that InitGrid
    /// adds, and InitializeComponent must run first because InitEvents places the grid in a
    /// designer panel.
    /// </summary>
    public Journal(string sAccKey)
    {
      try
      {
        //
        // The InitializeComponent() call is required for Windows Forms designer support.
        //
        InitializeComponent();
        InitGrid();
        InitEvents();

        PRI_sAccKey = sAccKey;
        // Centres the Close button: with a client width of 1135 and a button width of 105 the left
        // edge is 567.5 - 52.5 = 515.
        this.PRI_oBnClose.Left = (int)((double)this.ClientSize.Width / 2.0 - (double)this.PRI_oBnClose.Width / 2.0);
        // Needs PRI_sAccKey set on the line above, since it looks up the account to build the
        // window title.
        PopulateData();
        PRI_oNmSecs.Value = 10;
        PRI_oNmSecs.Nm.Minimum = 1;
        PRI_oNmSecs.Nm.Maximum = 1000;
        InitDtp2(PRI_oDtp);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Shows a date-only format while the value is set and two window messages are sent to the
    /// picker's handle, then switches to a full date and time format.
    /// </summary>
    void InitDtp2(TimeControl oDtp)
    {
      try
      {
        oDtp.Dtp.Format = DateTimePickerFormat.Custom;
        oDtp.Dtp.CustomFormat = "yyyy-MM-dd";
        oDtp.Dtp.MouseWheel += DtMouseWheel;

        oDtp.Dtp.Value = DateTime.Now;
        SendMessage(oDtp.Dtp.Handle, 0x201, 0, "");
        SendMessage(oDtp.Dtp.Handle, 0x202, 0, "");
        oDtp.Dtp.CustomFormat = "yyyy-MM-dd HH:mm:ss";
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Turns wheel movement into Up or Down keystrokes sent to the focused control, so the wheel
    /// steps the picker's value; positive delta steps up.
    /// </summary>
    void DtMouseWheel(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        if (oArgs.Delta > 0)
        {
          SendKeys.Send("{UP}");
        }
        else
        {
          SendKeys.Send("{DOWN}");
        }
      }
      catch
      {
      }
    }

    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);

    /// <summary>
    /// Sets the title only when the account is found in the store; otherwise the form keeps an
    /// empty title.
    /// </summary>
    void PopulateData()
    {
      try
      {
        AccountRecord oOrderRec;
        if (!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey, out oOrderRec))
        {
          return;
        }
        this.Text = "P&L History - " + AppMain.GetFormattedAccountId(PRI_sAccKey);
        PRI_oDtp.Dtp.Value = DateTime.Now;
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    void InitEvents()
    {
      try
      {
        // Runs after InitGrid has added the header row and date/time column, because StylizeGrid
        // casts FixedHeaderRows[0] to MgrRow.
        InitCommonGrid(PRI_oGrid);
        PRI_oGrid.Init();
        PRI_oGrid.DataRowTemplate = new CustomDataRow(); ;
        PRI_oGrid.DataRowTemplate.CanBeSelected = true;
        PRI_oGrid.DataRowTemplate.MinHeight = 17;
        PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
        PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
        PRI_oGrid.DataRowTemplate.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
        StylizeGrid(PRI_oGrid);

        PRI_oGrid.FirstVisibleColumnChanged += new EventHandler(Gd_FirstVisibleColumnChanged);

        PRI_oPnlGrid.Controls.Add(PRI_oGrid);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Keeps column 0, the date/time column, at the first visible position while the grid scrolls
    /// sideways, by moving it to the VisibleIndex of whichever column is now first.
    /// </summary>
    void Gd_FirstVisibleColumnChanged(object sender, EventArgs e)
    {
      try
      {
        int iNewIndex;
        Xceed.Grid.Column oColumn = PRI_oGrid.Columns[0];

        if (PRI_oGrid.FirstVisibleColumn == null)
          return;

        if (oColumn.Visible)
        {
          iNewIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
          oColumn.VisibleIndex = iNewIndex;
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Marshals onto the UI thread with a blocking Invoke, then parses one reply and shows it
    /// straight away as a new row, adding any new columns first.
    /// </summary>
    void HandleData(OMNM oMnm)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new Action<OMNM>(HandleData), oMnm);
          return;
        }

        if (!this.IsHandleCreated)
          return;

        int iStartCol;
        RRData oData = ProcessData(oMnm, out iStartCol);
        if (oData == null) return;

        AddColAndRow(oData, iStartCol);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// iStartCol is the index in PRI_oColList of the first column registered by this reply, or -1
    /// when it brought no new fields; columns from there to the end are created if the grid does
    /// not have them yet.
    /// </summary>
    void AddColAndRow(RRData oData, int iStartCol)
    {
      try
      {
        ColumnEx oColumn;
        int iIndex;
        ColumnManagerRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;

        if (iStartCol != -1)
        {
          for (int i = iStartCol; i < PRI_oColList.Count; i++)
          {
            if (PRI_oGrid.Columns.IndexOf(PRI_oColList[i].sField) == -1)
            {
              oColumn = new ColumnEx(PRI_oColList[i].sField);
              oColumn.Title = PRI_oColList[i].sFieldName;
              oColumn.Visible = true;
              oColumn.DefaultVisibility = true;
              oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
              oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
              oColumn.Width = 100;
              oColumn.Tag = PRI_oColList[i].iField;
              

              iIndex = PRI_oGrid.Columns.Add(oColumn);
              ColumnManagerCell oMgrCell = oMgrRow.Cells[iIndex] as ColumnManagerCell;
              oMgrCell.ForeColor = Color.SkyBlue;
              oMgrCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
              oMgrCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;

              PRI_oGrid.WireEvents(oMgrCell);
            }
          }
        }

        AddRow(oData, false);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// bRR is true for rows loaded from the buffer. When it is false and the top sorted row is also
    /// the first visible row, the new row is scrolled into view after it is committed.
    /// </summary>
    void AddRow(RRData oData, bool bRR = true)
    {
      try
      {
        
        bool bAutoScroll = false;
        if (!bRR)
        {
          ReadOnlyDataRowList oToClear = PRI_oGrid.GetSortedDataRows(true);
          if (oToClear.Count != 0 && oToClear[0] == PRI_oGrid.FirstVisibleRow)
          { bAutoScroll = true; }
        } 

        DataRow oRow = PRI_oGrid.DataRows.AddNew();

        // Highlights rows whose time string equals the picked time that Fetch stored in the
        // picker's Tag.
        if (PRI_oDtp.Tag as string == oData.sTime)
        {
          oRow.ForeColor = Color.LightGreen;
        }
        // If the reply had no microseconds field, the text ends with a bare ".".
        oRow.Cells["Welteno Date/Time"].Value = AppMain.GetDateTimeFromBOE(oData.sTime) + "." + oData.sUsecs;
        Cell oCell;
        for (int i = 0; i < oData.oFields.Count; i++)
        {
          // The column must already exist; both add paths create columns before adding rows.
          oCell = oRow.Cells[PRI_oFieldList[oData.oFields[i].iField].sField];
          // Repeated items of one field share one cell: items "A" and "B" become "A, B".
          if (!String.IsNullOrEmpty(oCell.Value as String))
          {
            oCell.Value = oCell.Value as String + ", " + oData.oFields[i].sValue;
          }
          else
          {
            oCell.Value = oData.oFields[i].sValue;
          }         
        }
        oRow.Tag = oData;
        
        oRow.EndEdit();
        if (bAutoScroll)
        {
          oRow.BringIntoView();
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Walks every field of the reply, registering unseen fields as columns and copying each item's
    /// text into a FieldItem. Returns null if any step throws, and callers then drop the reply.
    /// </summary>
    RRData ProcessData(OMNM oMnm, out int iStartCol)
    {
      iStartCol = -1;
      try
      {
        RRData oData = new RRData();
        oData.oFields = new List<FieldItem>();
        string sColumn, sText;
        ColumnInfo oCol;
        IList oFieldList = oMnm.OMgetFieldList();
        IList oItems;
        int iField;
        for (int i = 0; i < oFieldList.Count; i++)
        {
          iField = (int)oFieldList[i];
          oItems = oMnm.OMgetFieldItems(iField);

          // A column name is chosen in order: the shared PUB_oColumns entry, a formatted FieldHash
          // name, or the numeric field id itself.
          if (!PRI_oFieldList.TryGetValue(iField, out oCol))
          {
            if (Journal.PUB_oColumns.TryGetValue(iField, out oCol))
            {
              sColumn = oCol.sFieldName;
            }
            else
            {
              if (FieldHash.PUB_oFieldHash.TryGetValue(iField, out sText))
              {
                sColumn = GetFieldNameDisplay(sText);
              oCol = new ColumnInfo(iField, sColumn);
              }
              else
              {
                sColumn = iField.ToString();
                oCol = new ColumnInfo(iField, sColumn);
              }
            }

            PRI_oFieldList[iField] = oCol;
            PRI_oColList.Add(oCol);
            // Only the first new field sets iStartCol, so it marks where this reply's new columns
            // begin.
            if (iStartCol == -1)
            {
              iStartCol = PRI_oColList.Count - 1;
            }
          }

          for (int j = 0; j < oItems.Count; j++)
          {
            sText = ((OMField)oItems[j]).OMgetDataString();
            oData.oFields.Add(new FieldItem(iField, sText));
          }
        }

        // The time comes from the first item of field 50100; microseconds are read only when that
        // time is present.
        if (oMnm.OMgetFieldCount(50100)> 0)
        {
          oData.sTime = oMnm.OMgetDataString(50100, 0);
          if (oMnm.OMgetFieldCount(50101) > 0)
          {
            oData.sUsecs = oMnm.OMgetDataString(50101, 0);
          }
        }

        return oData;
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); return null; }
    }

    /// <summary>
    /// Removes the first "MNM_", turns underscores into spaces and title-cases the lower-cased
    /// text: "MNM_ORDER_ID" becomes "Order Id". If this throws, the input is returned unchanged.
    /// </summary>
    public static string GetFieldNameDisplay(string sText)
    {
      try
      {        
        int iIndex = sText.IndexOf("MNM_");
        if (iIndex != -1)
        {
          sText = sText.Remove(iIndex, "MNM_".Length);
        }

        return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(sText.Replace('_', ' ').ToLower());
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); return sText; }
    }

    /// <summary>
    /// doInitialCheck decides the reply kind: 0 or -1 ends the stream, so the request is removed
    /// and the load is posted; any other value treats the reply as data and buffers it.
    /// </summary>
    public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
    {
      try
      {
        string sRtnCd;
        int iRtn = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sRtnCd);
        if (iRtn == 0)
        {
          AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);
          // On 0 the string from field 32766 is passed on as a code; any non-null code is shown as
          // an error instead of loading rows.
          doPopulateFromRR(oMnm.OMgetDataString(32766, 0));
          return;
        }
        else if (iRtn == -1)
        {
          AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);
          doPopulateFromRR(null);
          return;
        }

        HandleDataRR(oMnm);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    void ShowFinishMsg(string sMsg)
    {
      try
      {
        PRI_bInProgresss = false;
        UpdateMsg(sMsg);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Posted with BeginInvoke so the callback thread is not held while the whole grid loads. A
    /// non-null sCode reports an error and leaves the buffer untouched; null loads the buffer.
    /// </summary>
    void doPopulateFromRR(string sCode)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.BeginInvoke(new Action<string>(doPopulateFromRR), sCode);
          return;
        }

        if (!this.IsHandleCreated)
          return;

        if (sCode != null)
        {
          int iErrorId;
          // A code that does not parse leaves iErrorId at 0 and falls to the default message,
          // which shows the raw code.
          int.TryParse(sCode, out iErrorId);

          switch (iErrorId)
          {
            case 13:
              AppMain.pMessage("Permission denied");
              ShowFinishMsg(" ");
              break;
            case 6:
            case 14:
              AppMain.pMessage("Not supported");
              ShowFinishMsg(" ");
              break;
            case 7:
              ShowFinishMsg("No records found.");
              break;
            default:
              AppMain.pMessage("Failed with error " + sCode);
              ShowFinishMsg(" ");
              break;
          }          
          return;
        }

        if (PRI_oRRList.Count == 0)
        {
          ShowFinishMsg("No records found.");
          return;
        }

        SetMsg("Loading " + PRI_oRRList.Count + " records");        
        // Lets the label repaint before the UI thread is busy loading rows.
        Application.DoEvents();

        PRI_oGrid.BeginInit();
        // Sorting is cleared during the bulk add and restored after EndInit, where the false
        // argument gives descending date/time order.
        PRI_oGrid.SortedColumns.Clear();
        ColumnManagerRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
        // Sorts column registrations by display name so new columns are added alphabetically;
        // columns already in the grid keep their place.
        SortGrid();

        ColumnEx oColumn;
        int iIndex;
        for (int i = 0; i < PRI_oColList.Count; i++)
        {
          if (PRI_oGrid.Columns.IndexOf(PRI_oColList[i].sField) == -1)
          {
            oColumn = new ColumnEx(PRI_oColList[i].sField);
            oColumn.Title = PRI_oColList[i].sFieldName;
            oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
            oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            oColumn.Width = 100;
            oColumn.Tag = PRI_oColList[i].iField;
            oColumn.Width = 100;

            iIndex = PRI_oGrid.Columns.Add(oColumn);
            ColumnManagerCell oMgrCell = oMgrRow.Cells[iIndex] as ColumnManagerCell;
            oMgrCell.ForeColor = Color.SkyBlue;
            oMgrCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
            oMgrCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;

            PRI_oGrid.WireEvents(oMgrCell);
          }
        }

        for (int i = 0; i < PRI_oRRList.Count; i++)
        {
          AddRow(PRI_oRRList[i]);
        }
        PRI_oGrid.EndInit();
        PRI_oGrid.SortedColumns.Add("Welteno Date/Time", false);
        PRI_oGrid.SelectedRows.Clear();
        ShowFinishMsg(PRI_oRRList.Count + " records loaded.");
        // Emptied only after a successful load; on an exception the buffer remains until the next
        // Fetch.
        PRI_oRRList.Clear();
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex);
        // Ends the grid's init state even after a failure, and the message counts rows actually in
        // the grid rather than buffered replies.
        PRI_oGrid.EndInit();
        ShowFinishMsg(PRI_oGrid.DataRows.Count + " records loaded.");
      }      
    }

    void SortGrid()
    {
      try
      {
        PRI_oColList.Sort((oX, oY) => oX.sFieldName.CompareTo(oY.sFieldName));
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Uses a blocking Invoke, so the reply is buffered before notify returns to its caller. The
    /// first buffered reply also switches the status text to "Processing".
    /// </summary>
    void HandleDataRR(OMNM oMnm)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new Action<OMNM>(HandleDataRR), oMnm);
          return;
        }

        if (PRI_oRRList.Count == 0) {
          SetMsg("Processing");
          Application.DoEvents();
        }

        if (!this.IsHandleCreated)
          return;

        int iStartCol;
        RRData oData = ProcessData(oMnm, out iStartCol);
        if (oData == null) return;

        PRI_oRRList.Add(oData);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    protected override void OnDeactivate(EventArgs oArgs)
    {
      base.OnDeactivate(oArgs);
    }

    /// <summary>
    /// Adds the custom header row and the date/time column before anything else touches the grid;
    /// StylizeGrid and Gd_FirstVisibleColumnChanged both rely on them.
    /// </summary>
    void InitGrid()
    {
      try
      {
        PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
        ColumnEx oColumn = new ColumnEx("Welteno Date/Time");
        oColumn.Title = "Welteno Date/Time" + StringTable.TIMEZONE;
        oColumn.BaseText = "Welteno Date/Time";
        oColumn.AdditionalText = StringTable.TIMEZONE;
        oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Top;
        oColumn.SortDirection = SortDirection.Descending;
        oColumn.Width = 170;
        PRI_oGrid.Columns.Add(oColumn);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    void InitCommonGrid(GridEx oGrid)
    {
      try
      {
        oGrid.Dock = DockStyle.Fill;
        oGrid.BorderStyle = BorderStyle.None;
        PRI_oGrid.SelectionMode = SelectionMode.MultiExtended;
        oGrid.MouseDown += FrmMouseDown;
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// On right-click, makes the clicked cell and its row current.
    /// </summary>
    void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        if (oArgs.Button == MouseButtons.Right)
        {
          GridEx grid;
          Cell oCell = oSender as Cell;
          grid = oCell.GridControl as GridEx;
          grid.CurrentRow = (Xceed.Grid.Row)oCell.ParentRow;
          grid.CurrentCell = oCell;
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// A left click on the grid ends any edit in progress on the current cell, passing true to
    /// LeaveEdit.
    /// </summary>
    void FrmMouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        if (oArgs.Button != MouseButtons.Left)
          return;

        if (this.PRI_oGrid.CurrentCell != null && this.PRI_oGrid.CurrentCell.IsBeingEdited)
        {
          this.PRI_oGrid.CurrentCell.LeaveEdit(true);
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Paint handlers are attached only to template cells that exist at this point, which include
    /// the date/time column from InitGrid.
    /// </summary>
    void StylizeGrid(GridEx oGrid)
    {
      try
      {       
        oGrid.Font = new Font(Font, FontStyle.Bold);
        oGrid.BackColor = Color.Black;
        oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
        oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
        oGrid.VtLine = true;
        oGrid.HzLine = true;
        oGrid.CustomRowThumb = true;
        oGrid.DataRowTemplate.CanBeSelected = true;
        oGrid.RowSelectorPane.BackColor = oGrid.BackColor;

        MgrRow oMgrRow = oGrid.FixedHeaderRows[0] as MgrRow;
        oMgrRow.MinHeight = 30;
        oMgrRow.SetNewTheme(true);
        oGrid.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;
        oMgrRow.RowSelector.Paint += RowSelector_Paint2;

        foreach (ColumnManagerCell oCell in oMgrRow.Cells)
        {
          oCell.ForeColor = Color.SkyBlue;
        }

        foreach (Cell oCell in ((DataRow)oGrid.DataRowTemplate).Cells)
        {
          oCell.Paint += oCell_Paint;
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// When vertical lines are on, draws a 1-pixel line in the grid-line colour down the left edge
    /// of cells in the first visible column.
    /// </summary>
    void oCell_Paint(object sender, GridPaintEventArgs e)
    {
      try
      {
        Cell oCell = sender as Cell;

        if (this.PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0)
        {
          using (SolidBrush pen = new SolidBrush(PRI_oGrid.VtColor))
          {
            e.Graphics.FillRectangle(pen, 0, 0, 1, e.ClientRectangle.Height);
          }
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Detaches the row-selector paint handlers that StylizeGrid attached; called from Dispose.
    /// </summary>
    void UnstylizeGrid(GridEx oGrid)
    {
      try
      {
        MgrRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;
        oGrid.DataRowTemplate.RowSelector.Paint -= RowSelector_Paint;
        oMgrRow.RowSelector.Paint -= RowSelector_Paint2;
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Paints the header row's selector with the grid background, reaching 2 pixels above and below
    /// its client area.
    /// </summary>
    void RowSelector_Paint2(object sender, GridPaintEventArgs e)
    {
      try
      {
        Brush b = new SolidBrush(PRI_oGrid.BackColor);
        Rectangle r = new Rectangle(0, -2, e.ClientRectangle.Width, e.ClientRectangle.Height + 4);
        e.Graphics.FillRectangle(b, r);
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Paints every row selector with the background, and for the current row draws a triangle
    /// filled with a yellow bell-shaped gradient: in a 20 by 17 selector its corners are (2,2),
    /// (14,8) and (2,15).
    /// </summary>
    void RowSelector_Paint(object sender, GridPaintEventArgs e)
    {
      try
      {
        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        RowSelector oRowSelector = sender as RowSelector;
        DataRow oRow = oRowSelector.Row as DataRow;

        // Fill the entire client rectangle with the grid background.
        Brush b = new SolidBrush(PRI_oGrid.BackColor);
        Rectangle r = new Rectangle(-2, -2, e.ClientRectangle.Width + 2, e.ClientRectangle.Height + 4);
        e.Graphics.FillRectangle(b, r);
        if (oRow.IsCurrent)
        {
          r = new Rectangle(-1, 0, (int)((double)e.ClientRectangle.Width / 2), e.ClientRectangle.Height);
          System.Drawing.Drawing2D.LinearGradientBrush b2 = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.Yellow, PRI_oGrid.BackColor, 90);
          b2.SetSigmaBellShape(0.5f, 0.5f);
          e.Graphics.FillPolygon(b2, new Point[] { new Point(2, 2), new Point(e.ClientRectangle.Width - 6, (int)((double)e.ClientRectangle.Height / 2)), new Point(2, e.ClientRectangle.Height - 2) });
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Detaches handlers and hands focus back to the owner before base disposal; failures are
    /// logged rather than thrown.
    /// </summary>
    protected override void Dispose(bool bDisposing)
    {
      try
      {
        UnstylizeGrid(PRI_oGrid);
        PRI_oGrid.FirstVisibleColumnChanged -= Gd_FirstVisibleColumnChanged;
        if (Owner != null)
        {
          Owner.Select();
          Owner.Focus();
          Owner = null;
        }
        if (bDisposing)
        {
          if (components != null)
          {
            components.Dispose();
          }
        }
        base.Dispose(bDisposing);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Journal));
      this.PRI_oBnCancel = new System.Windows.Forms.Button();
      this.PRI_oCbCopyTo = new com.welteno.gallero.ComboBoxSearchable();
      this.PRI_oLbl = new System.Windows.Forms.Label();
      this.PRI_oLblMsg = new System.Windows.Forms.Label();
      this.PRI_oCbCopyFrom = new com.welteno.gallero.ComboBoxSearchable();
      this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oPnlGet = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oNmSecs = new com.welteno.gallero.Numeric();
      this.PRI_oLblSecs = new System.Windows.Forms.Label();
      this.PRI_oDtp = new com.welteno.gallero.TimeControl();
      this.PRI_oRdFreeze = new System.Windows.Forms.RadioButton();
      this.PRI_oRdFreezeAt = new System.Windows.Forms.RadioButton();
      this.PRI_oLblBxt = new System.Windows.Forms.Label();
      this.PRI_oBnGet = new System.Windows.Forms.Button();
      this.PRI_oLblFetch = new System.Windows.Forms.Label();
      this.PRI_oLblMsg1 = new System.Windows.Forms.Label();
      this.PRI_oTmWaiting = new System.Windows.Forms.Timer(this.components);
      this.PRI_oBnClose = new System.Windows.Forms.Button();
      this.PRI_oPnlBottom = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oPnlTop = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oPnlGet.SuspendLayout();
      this.PRI_oPnlBottom.SuspendLayout();
      this.PRI_oPnlTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oBnCancel
      // 
      this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnCancel.Location = new System.Drawing.Point(1207, 688);
      this.PRI_oBnCancel.Name = "PRI_oBnCancel";
      this.PRI_oBnCancel.Size = new System.Drawing.Size(74, 24);
      this.PRI_oBnCancel.TabIndex = 3;
      this.PRI_oBnCancel.Text = "&Close";
      this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
      // 
      // PRI_oCbCopyTo
      // 
      this.PRI_oCbCopyTo.AutoDropDown = false;
      this.PRI_oCbCopyTo.FormattingEnabled = true;
      this.PRI_oCbCopyTo.IsNullable = false;
      this.PRI_oCbCopyTo.Location = new System.Drawing.Point(33, 112);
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
      this.PRI_oLbl.Location = new System.Drawing.Point(31, 93);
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
      this.PRI_oLblMsg.Location = new System.Drawing.Point(10, 149);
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
      this.PRI_oCbCopyFrom.Location = new System.Drawing.Point(32, 111);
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
      this.PRI_oPnlGrid.Angle = 90;
      this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
      this.PRI_oPnlGrid.BellShape = false;
      this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 74);
      this.PRI_oPnlGrid.ManualRepaint = false;
      this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
      this.PRI_oPnlGrid.Size = new System.Drawing.Size(1135, 617);
      this.PRI_oPnlGrid.TabIndex = 1;
      // 
      // PRI_oPnlGet
      // 
      this.PRI_oPnlGet.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.PRI_oPnlGet.Angle = 90;
      this.PRI_oPnlGet.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlGet.BellShape = false;
      this.PRI_oPnlGet.BorderColor = System.Drawing.Color.DimGray;
      this.PRI_oPnlGet.Controls.Add(this.PRI_oNmSecs);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oLblSecs);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oDtp);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oRdFreeze);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oRdFreezeAt);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oLblBxt);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oBnGet);
      this.PRI_oPnlGet.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGet.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGet.Location = new System.Drawing.Point(365, 17);
      this.PRI_oPnlGet.ManualRepaint = false;
      this.PRI_oPnlGet.Name = "PRI_oPnlGet";
      this.PRI_oPnlGet.Size = new System.Drawing.Size(407, 47);
      this.PRI_oPnlGet.TabIndex = 0;
      // 
      // PRI_oNmSecs
      // 
      this.PRI_oNmSecs.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmSecs.DecimalPlaces = 0;
      this.PRI_oNmSecs.FocusOnUpDown = false;
      this.PRI_oNmSecs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmSecs.FormatString = null;
      this.PRI_oNmSecs.FormatText = false;
      this.PRI_oNmSecs.HandleMouseEnter = false;
      this.PRI_oNmSecs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmSecs.Location = new System.Drawing.Point(179, 14);
      this.PRI_oNmSecs.Name = "PRI_oNmSecs";
      this.PRI_oNmSecs.ReadOnly = false;
      this.PRI_oNmSecs.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmSecs.SelectAllOnEnter = false;
      this.PRI_oNmSecs.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmSecs.TabIndex = 1;
      this.PRI_oNmSecs.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblSecs
      // 
      this.PRI_oLblSecs.AutoSize = true;
      this.PRI_oLblSecs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblSecs.Location = new System.Drawing.Point(241, 18);
      this.PRI_oLblSecs.Name = "PRI_oLblSecs";
      this.PRI_oLblSecs.Size = new System.Drawing.Size(48, 16);
      this.PRI_oLblSecs.TabIndex = 42;
      this.PRI_oLblSecs.Text = "seconds";
      // 
      // PRI_oDtp
      // 
      this.PRI_oDtp.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtp.Location = new System.Drawing.Point(26, 12);
      this.PRI_oDtp.Name = "PRI_oDtp";
      this.PRI_oDtp.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtp.Size = new System.Drawing.Size(131, 26);
      this.PRI_oDtp.TabIndex = 0;
      // 
      // PRI_oRdFreeze
      // 
      this.PRI_oRdFreeze.AutoSize = true;
      this.PRI_oRdFreeze.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdFreeze.ForeColor = System.Drawing.Color.White;
      this.PRI_oRdFreeze.Location = new System.Drawing.Point(203, 420);
      this.PRI_oRdFreeze.Name = "PRI_oRdFreeze";
      this.PRI_oRdFreeze.Size = new System.Drawing.Size(59, 20);
      this.PRI_oRdFreeze.TabIndex = 2;
      this.PRI_oRdFreeze.Text = "always";
      this.PRI_oRdFreeze.UseVisualStyleBackColor = false;
      // 
      // PRI_oRdFreezeAt
      // 
      this.PRI_oRdFreezeAt.AutoSize = true;
      this.PRI_oRdFreezeAt.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdFreezeAt.ForeColor = System.Drawing.Color.White;
      this.PRI_oRdFreezeAt.Location = new System.Drawing.Point(84, 422);
      this.PRI_oRdFreezeAt.Name = "PRI_oRdFreezeAt";
      this.PRI_oRdFreezeAt.Size = new System.Drawing.Size(88, 20);
      this.PRI_oRdFreezeAt.TabIndex = 3;
      this.PRI_oRdFreezeAt.Text = "beginning at";
      this.PRI_oRdFreezeAt.UseVisualStyleBackColor = false;
      // 
      // PRI_oLblBxt
      // 
      this.PRI_oLblBxt.AutoSize = true;
      this.PRI_oLblBxt.Font = new System.Drawing.Font("Trebuchet MS", 12F);
      this.PRI_oLblBxt.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblBxt.Location = new System.Drawing.Point(163, 13);
      this.PRI_oLblBxt.Name = "PRI_oLblBxt";
      this.PRI_oLblBxt.Size = new System.Drawing.Size(18, 22);
      this.PRI_oLblBxt.TabIndex = 39;
      this.PRI_oLblBxt.Text = "±";
      // 
      // PRI_oBnGet
      // 
      this.PRI_oBnGet.BackColor = System.Drawing.Color.Violet;
      this.PRI_oBnGet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnGet.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
      this.PRI_oBnGet.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnGet.Location = new System.Drawing.Point(304, 12);
      this.PRI_oBnGet.Name = "PRI_oBnGet";
      this.PRI_oBnGet.Size = new System.Drawing.Size(79, 26);
      this.PRI_oBnGet.TabIndex = 2;
      this.PRI_oBnGet.Text = "&Fetch";
      this.PRI_oBnGet.UseVisualStyleBackColor = false;
      this.PRI_oBnGet.Click += new System.EventHandler(this.BnFetchClick);
      // 
      // PRI_oLblFetch
      // 
      this.PRI_oLblFetch.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.PRI_oLblFetch.AutoSize = true;
      this.PRI_oLblFetch.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblFetch.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblFetch.Location = new System.Drawing.Point(379, 9);
      this.PRI_oLblFetch.Name = "PRI_oLblFetch";
      this.PRI_oLblFetch.Size = new System.Drawing.Size(31, 16);
      this.PRI_oLblFetch.TabIndex = 188;
      this.PRI_oLblFetch.Text = "Time";
      // 
      // PRI_oLblMsg1
      // 
      this.PRI_oLblMsg1.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.PRI_oLblMsg1.AutoSize = true;
      this.PRI_oLblMsg1.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMsg1.ForeColor = System.Drawing.Color.PeachPuff;
      this.PRI_oLblMsg1.Location = new System.Drawing.Point(787, 35);
      this.PRI_oLblMsg1.Name = "PRI_oLblMsg1";
      this.PRI_oLblMsg1.Size = new System.Drawing.Size(11, 16);
      this.PRI_oLblMsg1.TabIndex = 189;
      this.PRI_oLblMsg1.Text = " ";
      // 
      // PRI_oTmWaiting
      // 
      this.PRI_oTmWaiting.Interval = 600;
      this.PRI_oTmWaiting.Tick += new System.EventHandler(this.TmTick);
      // 
      // PRI_oBnClose
      // 
      this.PRI_oBnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.PRI_oBnClose.BackColor = System.Drawing.Color.DarkSeaGreen;
      this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
      this.PRI_oBnClose.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnClose.Location = new System.Drawing.Point(532, 5);
      this.PRI_oBnClose.Name = "PRI_oBnClose";
      this.PRI_oBnClose.Size = new System.Drawing.Size(105, 26);
      this.PRI_oBnClose.TabIndex = 2;
      this.PRI_oBnClose.Text = "&Close";
      this.PRI_oBnClose.UseVisualStyleBackColor = false;
      this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
      // 
      // PRI_oPnlBottom
      // 
      this.PRI_oPnlBottom.Angle = 90;
      this.PRI_oPnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage")));
      this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlBottom.BellShape = false;
      this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnClose);
      this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PRI_oPnlBottom.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlBottom.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 691);
      this.PRI_oPnlBottom.ManualRepaint = false;
      this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
      this.PRI_oPnlBottom.Size = new System.Drawing.Size(1135, 36);
      this.PRI_oPnlBottom.TabIndex = 190;
      // 
      // PRI_oPnlTop
      // 
      this.PRI_oPnlTop.Angle = 90;
      this.PRI_oPnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.PRI_oPnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlTop.BackgroundImage")));
      this.PRI_oPnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlTop.BellShape = false;
      this.PRI_oPnlTop.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlTop.Controls.Add(this.PRI_oLblMsg1);
      this.PRI_oPnlTop.Controls.Add(this.PRI_oLblFetch);
      this.PRI_oPnlTop.Controls.Add(this.PRI_oPnlGet);
      this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlTop.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlTop.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
      this.PRI_oPnlTop.ManualRepaint = false;
      this.PRI_oPnlTop.Name = "PRI_oPnlTop";
      this.PRI_oPnlTop.Size = new System.Drawing.Size(1135, 74);
      this.PRI_oPnlTop.TabIndex = 191;
      // 
      // Journal
      // 
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.CancelButton = this.PRI_oBnCancel;
      this.ClientSize = new System.Drawing.Size(1135, 727);
      this.Controls.Add(this.PRI_oPnlGrid);
      this.Controls.Add(this.PRI_oCbCopyFrom);
      this.Controls.Add(this.PRI_oLblMsg);
      this.Controls.Add(this.PRI_oLbl);
      this.Controls.Add(this.PRI_oCbCopyTo);
      this.Controls.Add(this.PRI_oBnCancel);
      this.Controls.Add(this.PRI_oPnlBottom);
      this.Controls.Add(this.PRI_oPnlTop);
      this.DoubleBuffered = true;
      this.ForeColor = System.Drawing.Color.White;
      this.KeyPreview = true;
      this.Name = "Journal";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
      this.Load += new System.EventHandler(this.FrmLoad);
      this.PRI_oPnlGet.ResumeLayout(false);
      this.PRI_oPnlGet.PerformLayout();
      this.PRI_oPnlBottom.ResumeLayout(false);
      this.PRI_oPnlTop.ResumeLayout(false);
      this.PRI_oPnlTop.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    void BnCancelClick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.Close();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Drops the owner before closing, so Dispose does not return focus to it.
    /// </summary>
    public void CloseConfirm()
    {
      try
      {
        Owner = null;
        PRI_bClosable = true;
        Close();
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    void FrmClosing(object oSender, FormClosingEventArgs oArgs)
    {
    }

    /// <summary>
    /// Focuses the grid and, when there are rows, scrolls to the first sorted row, clears the
    /// selection and makes that row current.
    /// </summary>
    public void Init()
    {
      try
      {
        PRI_oGrid.Select();
        PRI_oGrid.Focus();
        if (PRI_oGrid.DataRows.Count != 0)
        {
          ReadOnlyDataRowList oNetCalls = PRI_oGrid.GetSortedDataRows(false);
          if (oNetCalls.Count != 0)
          {
            oNetCalls[0].BringIntoView();
            PRI_oGrid.SelectedRows.Clear();
            PRI_oGrid.CurrentRow = oNetCalls[0];
          }
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    void FrmLoad(object oSender, EventArgs oArgs)
    {
    }

    void BnCloseClick(object oSender, EventArgs oArgs)
    {
      Close();
    }

    /// <summary>
    /// Clearing through UpdateMsg while no work is in progress restarts the countdown at 1; TmTick
    /// then sets it to 0.
    /// </summary>
    void ResetMsg()
    {
      try
      {
        PRI_sExt = "";
        PRI_sMsg = "";
        UpdateMsg("");
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Starts the label at two dots and enables the timer, which keeps the dots moving while
    /// PRI_bInProgresss is true.
    /// </summary>
    void SetMsg(string sMsg)
    {
      try
      {
        PRI_sExt = "..";
        PRI_sMsg = sMsg;
        UpdateMsg(PRI_sMsg + PRI_sExt);
        PRI_oTmWaiting.Enabled = true;
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Clears buffered replies and grid rows but keeps the columns, cancels any earlier request and
    /// resets the label. It returns silently if the account is no longer in the store.
    /// </summary>
    void BnFetchClick(object oSender, EventArgs oArgs)
    {
      try
      {
        PRI_oRRList.Clear();
        PRI_oGrid.DataRows.Clear();
        if (PRI_oRq != null)
        {
          AppMain.PUB_oOmneConn.removeRMSRequest(PRI_oRq);
          PRI_oRq = null;
        }
        PRI_bInProgresss = false;
        ResetMsg();

        AccountRecord oOrderRec;
        if (!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey, out oOrderRec))
        {
          return;
        }

        OmneRequestInfo oRequestInfo = new OmneRequestInfo();
        oRequestInfo.PUB_sRequestName = "ojr_read_pnl";
        OmneRequestParams oRRPara;

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 54013;
        // Values 4, 6 and 24 are read from the account record and sent under the ids they are
        // paired with.
        oRRPara.PUB_sValue = oOrderRec.Get(4);
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 54014;
        oRRPara.PUB_sValue = oOrderRec.Get(6);
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 54008;
        oRRPara.PUB_sValue = oOrderRec.Get(24);
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 32762;
        oRRPara.PUB_sValue = 54013.ToString();
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 32762;
        oRRPara.PUB_sValue = 54014.ToString();
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 32762;
        oRRPara.PUB_sValue = 54008.ToString();
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 32762;
        oRRPara.PUB_sValue = 54008.ToString();
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 53002;
        // Window start is the picked time minus the seconds value: 10:00:00 with 10 seconds gives
        // 09:59:50; with 0 both ends are the picked time.
        oRRPara.PUB_sValue = PRI_oNmSecs.Nm.Value != 0 ?
          AppMain.getSsboeFromDate(PRI_oDtp.Dtp.Value.AddSeconds((double)(-(int)PRI_oNmSecs.Nm.Value))) :
          AppMain.getSsboeFromDate(PRI_oDtp.Dtp.Value);         
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        oRRPara = new OmneRequestParams();
        oRRPara.PUB_iMnmIdKey = 53003;
        // Window end is the picked time plus the same seconds, so 10:00:00 with 10 seconds gives
        // 10:00:10.
        oRRPara.PUB_sValue = PRI_oNmSecs.Nm.Value != 0 ?
          AppMain.getSsboeFromDate(PRI_oDtp.Dtp.Value.AddSeconds((int)PRI_oNmSecs.Nm.Value)) :
          AppMain.getSsboeFromDate(PRI_oDtp.Dtp.Value);
        oRequestInfo.PUB_oRequestParams.Add(oRRPara);

        // Stored in the same form as reply times so AddRow can highlight rows at exactly the
        // picked time.
        PRI_oDtp.Tag = AppMain.getSsboeFromDate(PRI_oDtp.Dtp.Value);

        // Only a return of 1 marks the fetch as running; otherwise the label stays blank.
        if (AppMain.PUB_oOmneConn.putRMSRequest(oRequestInfo, this, null, out PRI_oRq) == 1)
        {
          PRI_bInProgresss = true;
          SetMsg("Fetching");
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// Every label change made while no work is running restarts the clear-out countdown at 1.
    /// </summary>
    void UpdateMsg (string sMsg)
    {
      try
      {
        PRI_oLblMsg1.Text = sMsg;

        if (!PRI_bInProgresss)
        {
          PRI_iTm = 1;
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// While in progress, each tick advances the dots to the next of four states. Otherwise a
    /// running countdown goes from 1 to 9 over eight ticks, about 4.8 seconds, then clears the
    /// message.
    /// </summary>
    void TmTick(object oSender, EventArgs oArgs)
    {
      try
      {
        if (PRI_bInProgresss)
        {
          switch (PRI_sExt)
          {
            case "":
              PRI_sExt = ".";
              UpdateMsg(PRI_sMsg + PRI_sExt);
              break;
            case ".":
              PRI_sExt = "..";
              UpdateMsg(PRI_sMsg + PRI_sExt);
              break;
            case "..":
              PRI_sExt = "...";
              UpdateMsg(PRI_sMsg + PRI_sExt);
              break;
            case "...":
              PRI_sExt = "";
              UpdateMsg(PRI_sMsg + PRI_sExt);
              break;
          }
        }
        else
        {
          if (PRI_iTm != 0)
          {
            PRI_iTm = PRI_iTm + 1;
            if (PRI_iTm > 8)
            {
              ResetMsg();
              // Must come after ResetMsg, which sets the counter back to 1 through UpdateMsg;
              // leaving it there would restart the countdown forever.
              PRI_iTm = 0;
            }
          }
        }
      }
      catch (Exception ex)
      { AppMain.PUB_oCommonFuns.addToLog(ex); }
    }

    /// <summary>
    /// One reply turned into one row; sTime and sUsecs stay null when the reply lacks those fields.
    /// </summary>
    public class RRData
    {
      public string sTime;
      public string sUsecs;
      public List<FieldItem> oFields;
    }

    /// <summary>
    /// sField is the field id as text and serves as the grid column key, while sFieldName is the
    /// column title: id 123 gives the key "123".
    /// </summary>
    public class ColumnInfo
    {
      public int iField;      
      public string sField;
      public string sFieldName;

      public ColumnInfo(int iField, string sFieldName)
      {
        this.iField = iField;
        this.sField = iField.ToString();
        this.sFieldName = sFieldName;
      }
    }

    /// <summary>
    /// One item of one field; a field with several items yields several FieldItems with the same
    /// id.
    /// </summary>
    public class FieldItem
    {
      public int iField;
      public string sValue;
      public FieldItem(int iField, string sValue)
      {
        this.iField = iField;
        this.sValue = sValue;
      }
    }
  }
}
