/*
 * Shows an editable "easy to borrow" list in an Xceed grid and sends the user's changes back to
 * the server. On load, GetList sends one list request with context KOI. notify then buffers each
 * record in PRI_oEtoBList, and on completion AfterPopulateList turns the buffer into data rows and
 * subscribes to live updates. Each update reaches the notify overload for watches, is passed to
 * the UI thread as a WM_ETOB_DATA message through WndProc, and is applied by HandleData. Edits to
 * data rows and footer entry rows are collected in PRI_oModList, keyed by the token made from the
 * symbol; Submit sends them, Cancel Changes restores them from cell Tags, and templates save or
 * load the rows as CSV.
 */
using Microsoft.VisualBasic;
using Xceed.Utils.Collections;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
  [Serializable()]
  public class EasyToBorrow : SavableForm, ISavable, IUpdateSettings, RqCb, WatchCb
  {
    #region "Variables"
    /// <summary>
    /// Designer container; the tooltip is created in it, and Dispose releases it when disposing.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// The grid is created with the form, but its columns come either from InitGrid or from a saved
    /// model through ApplyWindowData.
    /// </summary>
    private GridEx PRI_oGrid { get; set; } = new GridEx();
    /// <summary>
    /// Token of each list symbol mapped to the row that shows it. UpdateRow fills it, and
    /// HandleData, OnSymbolSearch and RetrieveTemplate use it to find an existing row instead of
    /// adding a duplicate.
    /// </summary>
    private Dictionary<string, CellRow> PRI_oTags { get; } = new Dictionary<string, CellRow>();
    /// <summary>
    /// Rows with unsubmitted changes, keyed by token; being a SortedList, Submit walks them in key
    /// order. A non-empty list is what enables Submit and Cancel Changes, and HandleData removes an
    /// entry once the server broadcast for that symbol arrives.
    /// </summary>
    private SortedList<string, CellRow> PRI_oModList { get; } = new SortedList<string, CellRow>();
    /// <summary>
    /// Data-row index to scroll to after the list is built; -1 means there is none. ApplyWindowData
    /// sets it only for a restored unclosed window, and AfterPopulateList uses it once and resets
    /// it.
    /// </summary>
    private int PRI_iSvScrollPos = -1;
    /// <summary>
    /// Records received while the list request is still running; PopulateList() turns them into
    /// rows and then empties the list.
    /// </summary>
    private List<EtoBData> PRI_oEtoBList { get; } = new List<EtoBData>();
    /// <summary>
    /// Context strings passed with each request; notify compares them with oContext.ToString() to
    /// route the response.
    /// </summary>
    private const string ADD = "Add";
    private const string ADD_ON_DEL = "Add On Del";
    private const string KOI = "KOI";
    private const string DEL = "Delete";
    private const string DEL_ADD = "DeleteAndAdd";
    /// <summary>
    /// Standard Windows message ids, used in WndProc to end cell editing when the user clicks
    /// elsewhere on the form.
    /// </summary>
    private const int WM_PARENTNOTIFY = 0x0210;
    private const int WM_LBUTTONDOWN = 0x0201;
    /// <summary>
    /// Private message id in the application-defined range above WM_USER (0x0400); it carries one
    /// watch update to the UI thread.
    /// </summary>
    private const int WM_ETOB_DATA = 0x0402;
    /// <summary>
    /// Set by SetAccess; decides whether quantities and Borrowable can be edited and whether an
    /// entry row is offered.
    /// </summary>
    private bool PRI_bEditable = false;
    /// <summary>
    /// Created in InitEvents; lookups started from the grid report back through OnSymbolSearch with
    /// the row as context.
    /// </summary>
    private SymbolFinder PRI_oSymFinder;
    /// <summary>
    /// Handle of the live subscription; null whenever the window is not subscribed.
    /// </summary>
    private WatchInfo PRI_oWatch;
    /// <summary>
    /// Last update request sent by Submit; it is removed before the next submit and when the window
    /// closes.
    /// </summary>
    private OMRequest PRI_oUpdRR;
    private Panel PRI_oPnlGrid;
    private Panel PRI_oPnlBottom;
    private Panel PRI_oPnlMiddle;
    private LinkLabel PRI_oLblCancel;
    private Button PRI_oBnSubmit;
    private ComboBoxEx PRI_oCbBorrowable;
    private ToolTip PRI_oTool;
    #endregion

    #region "Override Methods"
    /// <summary>
    /// Returns the window name
    /// </summary>
    /// <returns></returns>
    /// <remarks></remarks>
    public override string GetWindowName()
    {
      // SaveTemplate also builds its default file name from this text.
      return "Easy to Borrow List";
    }
    #endregion
    #region "notify"
    /// <summary>
    /// Response callback for the list and update requests. doInitialCheckMRV gives a result code,
    /// and the branch taken depends on that code together with the request context.
    /// </summary>
    public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
    {
      try
      {
        string sMsg;
        // sMsg receives the text that the default branch shows to the user.
        int iRetVal = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sMsg);
        if (iRetVal == 0)
        {
          switch (oContext.ToString())
          {
            // Code 0 for the list request only adds the entry row and clears the status text. It
            // does not build rows from the buffer.
            case KOI:
              EtoBFinished();
              break;
            case ADD_ON_DEL:
              var oRcvOMNM = oOMReq.OMgetRqNM();
              break;
            default:
              // Update responses use the context "Add", which no case matches, so a code-0 reply
              // to Submit is shown here as a stop message.
              AppMain.pMessage(sMsg, MessageBoxIcon.Stop);
              break;
          }
        }
        else if (iRetVal == -1)
        {
          switch (oContext.ToString())
          {
            case DEL:
              var oRcvOMNM = oOMReq.OMgetRqNM();
              break;
            case DEL_ADD:
              // Just the delete was executed. Add the modified values
              var oRcvOMNM1 = oOMReq.OMgetRqNM();
              break;
            // Code -1 for the list request means the list is complete, and the buffered records
            // become grid rows.
            case KOI:
              AfterPopulateList();
              break;
          }

        }
        else if (oContext.ToString() == KOI)
        {
          PopulateList(oMnm);
        }
      }
      catch (Exception oExcep)
      {
        // Like every method here, exceptions are logged and not rethrown, so a failure leaves the
        // window running with partial state.
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Buffers one list record on the UI thread. Invoke waits until the record has been appended,
    /// and records arrive before the completion callback, which uses BeginInvoke.
    /// </summary>
    private void PopulateList(OMNM oMnm)
    {
      try
      {
        if (this.InvokeRequired)
          Invoke(new OmnmWrap(PopulateList), new object[] { oMnm });
        else
        {
          // check if the Handle is created. It may be so that while handling data,
          // the window was closing
          if (PRI_oGrid.IsHandleCreated == false)
            return;
          // Messages without a symbol field give null and are dropped.
          EtoBData oData;
          if ((oData = GetEtoBData(oMnm)) != null)
            PRI_oEtoBList.Add(oData);
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Turns one message into an EtoBData record. It reads index 0 of each field and needs field
    /// 10100, the symbol. The token comes from AppMain.generateToken with an empty first argument,
    /// which is the same call used everywhere else here, so tokens from server data and from typed
    /// symbols match.
    /// </summary>
    private EtoBData GetEtoBData(OMNM oMnm)
    {
      try
      {
        // A message with no symbol field is not a list record; returning null makes callers skip
        // it.
        if (oMnm.OMgetFieldCount(10100) == 0)
          return null;

        EtoBData oData = new EtoBData();

        string sExchSymbol = oMnm.OMgetDataString(10100, 0);
        string sToken = AppMain.generateToken(string.Empty, sExchSymbol);
        oData[EtoBDataPos.Symbol] = sExchSymbol;
        oData[EtoBDataPos.Token] = sToken;
        oData[EtoBDataPos.Description] = oMnm.OMgetDataString(3, 0);
        oData[EtoBDataPos.QtyAvailable] = oMnm.OMgetDataString(54613, 0);
        oData[EtoBDataPos.QtyUsed] = oMnm.OMgetDataString(54614, 0);
        oData[EtoBDataPos.Borrowable] = oMnm.OMgetDataString(10353, 0);
        return oData;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        return null;
      }

    }
    /// <summary>
    /// Update the required row 
    /// </summary>
    /// <param name="oRow"></param>
    /// <param name="oData"></param>
    /// <remarks></remarks>
    private void UpdateRow(DataRow oRow, EtoBData oData)
    {
      try
      {
        // Cells are addressed by column field name, so these strings must match the names given in
        // InitGrid.
        oRow.Cells["Symbol"].Value = oData[EtoBDataPos.Symbol];
        oRow.Cells["Description"].Value = oData[EtoBDataPos.Description];
        // Each quantity is stored in both Value and Tag; the Tag keeps the last server value that
        // Cancel Changes copies back after an unsubmitted edit.
        oRow.Cells["Qty Available"].Tag = oRow.Cells["Qty Available"].Value = oData[EtoBDataPos.QtyAvailable];
        oRow.Cells["Qty Used"].Tag = oRow.Cells["Qty Used"].Value = oData[EtoBDataPos.QtyUsed];

        // The server value is matched without regard to case: "Enabled" becomes "Yes" on
        // BorrowableColor, and "disabled" becomes "No" on NotBorrowableColor. Any other value
        // leaves the cell and the colour as they were.
        string sVal = oData[EtoBDataPos.Borrowable];
        if (sVal != null)
        {
          switch (sVal.ToLower())
          {
            case "enabled":
              oRow.Cells["Borrowable?"].Tag = oRow.Cells["Borrowable?"].Value
                = "Yes";
              (oRow as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
              break;
            case "disabled":
              oRow.Cells["Borrowable?"].Tag = oRow.Cells["Borrowable?"].Value
                = "No";
              MarkInactiveRow(oRow);
              break;
          }
        }
        // A non-null row Tag marks a row as a list row; the LeavingEdit handlers treat a null Tag
        // as an entry row. The indexer replaces any earlier row held for the same token.
        sVal = oData[EtoBDataPos.Token];
        oRow.Tag = sVal;
        PRI_oTags[sVal] = oRow;
        // Commits the cell changes so the grid re-sorts and displays the new values.
        oRow.EndEdit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Same as the EtoBData overload, but it reads straight from a message with the symbol and
    /// token supplied by the caller. Borrowable is updated only when field 10353 is present, so a
    /// partial message keeps the row's current state.
    /// </summary>
    private void UpdateRow(DataRow oRow, OMNM oMnm, string sSymbol, string sToken)
    {
      try
      {
        oRow.Cells["Symbol"].Value = sSymbol;
        oRow.Cells["Description"].Value = oMnm.OMgetDataString(3, 0);
        oRow.Cells["Qty Available"].Tag = oRow.Cells["Qty Available"].Value = oMnm.OMgetDataString(54613, 0);
        oRow.Cells["Qty Used"].Tag = oRow.Cells["Qty Used"].Value = oMnm.OMgetDataString(54614, 0);

        if (oMnm.OMgetFieldCount(10353) > 0)
        {
          string sVal = oMnm.OMgetDataString(10353, 0);
          if (sVal != null)
          {
            switch (sVal.ToLower())
            {
              case "enabled":
                oRow.Cells["Borrowable?"].Tag = oRow.Cells["Borrowable?"].Value
                  = "Yes";
                (oRow as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
                break;
              case "disabled":
                oRow.Cells["Borrowable?"].Tag = oRow.Cells["Borrowable?"].Value
                  = "No";
                MarkInactiveRow(oRow);
                break;
            }
          }
        }
        oRow.Tag = sToken;
        PRI_oTags[sToken] = oRow;
        oRow.EndEdit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Applies the not-borrowable colour; UpdateRow, Cancel Changes and UpdateSettings use it to
    /// keep "No" rows visibly distinct.
    /// </summary>
    private void MarkInactiveRow(DataRow oRow)
    {
      try
      {
        (oRow as GridElement).BackColor = AppMain.PUB_oGlobalOptions.NotBorrowableColor;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Returns a footer entry row where a new symbol can be typed. If the last footer row still has
    /// an empty Symbol cell it is reused, so repeated calls never stack blank rows. For example,
    /// after OnSymbolSearch fills row 1, a call appends row 2. Returns null if creation fails.
    /// </summary>
    private CellRow AddABlankRow()
    {
      try
      {
        int iCount;
        ValueRow oRow;
        if ((iCount = PRI_oGrid.FooterRows.Count) > 0)
        {
          oRow = PRI_oGrid.FooterRows[iCount - 1] as ValueRow;
          if (MainFrame.IsEmpty(oRow.Cells[0].Value))
            return oRow;
        }
        // Entry rows get InitCommonEvents but not ApplyEvents, so unlike data rows their Symbol
        // cell stays editable.
        oRow = new CustomValueRow();
        PRI_oGrid.FooterRows.Add(oRow);
        InitCommonEvents(oRow);
        oRow.EndEdit();
        return oRow;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        return null;
      }
    }
    #endregion
    #region "EasyToBorrow Constructor"
    /// <summary>
    /// Default constructor. If a saved model exists for this window type, it is applied as a fresh
    /// window (false), so no saved scroll position is restored; otherwise the columns are built and
    /// the default docking is used. SetAccess runs before anything reads PRI_bEditable.
    /// </summary>
    public EasyToBorrow()
    {
      try
      {
        // initialize the controls defined in the designer code
        InitializeComponent();
        // do the control / variable initialization which are common across all constructors
        CommonConstructorItems();
        // set the information panel controls
        SetInfoPanel();
        // determine the user's access to this window
        SetAccess();
        // populate the type combo
        PopulateTypes();
        // Try to get the window model for this window type
        SvWindowData oWindowData = AppMain.GetWindowModel(this.GetType());
        // Use the default constructor
        if (oWindowData != null)
          ApplyWindowData(oWindowData, false);
        else
        // The model is not available - initialize and set the snapped region to the default
        {
          // Without a model the columns must be created here; InitEvents later calls InitGrid only
          // if the Description column is still missing.
          InitGrid();
          SetDefaultParent();
        }
        SetWindowText();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Reopens an unclosed window from saved data; passing true lets ApplyWindowData restore the
    /// saved scroll position.
    /// </summary>
    public EasyToBorrow(SvWindowData oSvData)
    {
      try
      {
        // initialize the controls defined in the designer code
        InitializeComponent();
        // do the control / variable initialization which are common across all constructors
        CommonConstructorItems();
        // set the information panel controls
        SetInfoPanel();
        // determine the user's access to this window
        SetAccess();
        // populate the type combo
        PopulateTypes();
        // apply the given window data
        ApplyWindowData(oSvData, true);
        SetWindowText();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// The titlebar and the scrollbar were removed. 
    /// sSaveKey is used for launching this window from a workspace. Creates a
    /// save and a close button at runtime. This way the window can be saved by the users
    /// This is done at runtime, because the save and close buttons are useless in normal cases
    /// </summary>
    /// <param name="oSvData"></param>
    /// <param name="bAttached"></param>
    /// <param name="sSaveKey"></param>
    /// <remarks></remarks>
    public EasyToBorrow(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
    {
      // Same as the saved-data constructor, but bAttached goes to the base set-up, and
      // SetAsASavedWindow then applies sSaveKey and the saved-window layout before the title is
      // set.
      try
      {
        // initialize the controls defined in the designer code
        InitializeComponent();
        // do the control / variable initialization which are common across all constructors
        CommonConstructorItems(bAttached);
        // set the information panel controls
        SetInfoPanel();
        // determine the user's access to this window
        SetAccess();
        // populate the type combo
        PopulateTypes();
        // apply the given window data
        ApplyWindowData(oSvData, true);
        // remove the controlbox and the scrollbars. Also create the save and close buttons
        // at run-time
        SetAsASavedWindow(sSaveKey, true);
        SetWindowText();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// The base set-up runs first because AddTbButtons adds to PRI_oTbSettings and PRI_oMnuTool
    /// from the base form.
    /// </summary>
    protected override void CommonConstructorItems(bool? bAttached = null)
    {
      try
      {
        base.CommonConstructorItems(bAttached);
        AddTbButtons();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// These are the exact strings UpdateRow writes and GetAPIBorrowable maps back, so the editor,
    /// display and submit stay consistent.
    /// </summary>
    private void PopulateTypes()
    {
      try
      {
        PRI_oCbBorrowable.Items.Clear();
        PRI_oCbBorrowable.Items.Add("Yes");
        PRI_oCbBorrowable.Items.Add("No");
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// The extended data is expected to be an SvCommonWindowData whose Grid entry is the SvGridData
    /// written by GetExtendedData.
    /// </summary>
    protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
    {
      try
      {
        // apply the modified window rect / save key etc
        SvGridData oGridData;
        SvCommonWindowData oCommonData = 
          (SvCommonWindowData)oSvData[SvWindowDataPos.ExtendedData];
        base.ApplyWindowData(oSvData, bIsUnclosedWindow);

        // apply the extended data
        oGridData = (SvGridData)oCommonData[SvCommonWindowPos.Grid];
        PRI_oGrid.InitGrid(oGridData, oSvData);
        // The scroll position is only stored here because the rows do not exist yet;
        // AfterPopulateList applies it once the list is built.
        if (bIsUnclosedWindow == true && oGridData[SvGridDataPos.ScrollPos] != null)
          PRI_iSvScrollPos = ((int)oGridData[SvGridDataPos.ScrollPos]);
        SetWindowParams(oSvData);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Load the icons to be used in the title bar and the toolbar
    /// </summary>
    /// <remarks></remarks>
    protected override void LoadIcons()
    {
      try
      {
        // The two icons are appended after the base images, and AddTbButtons refers to image
        // indexes 8 and 9 for the template buttons, so those indexes depend on how many images
        // come before them.
        PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream
       ("gallero.src.com.welteno.gallero.Resources.Header_Easy_To_Borrow.png"));
        base.LoadIcons();
        PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream
       ("gallero.src.com.welteno.gallero.Resources.save_data.ico")));
        PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream
       ("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Scrolls only when the saved index is inside the current row count and that row is visible.
    /// For example, with a saved index of 40 and 25 rows, nothing happens.
    /// </summary>
    private void BestEffortScroll()
    {
      try
      {
        if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos && PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
          PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }

    }
    /// <summary>
    /// Counterpart of ApplyWindowData: packs the grid's state under the Grid key so a later
    /// ApplyWindowData can read it back. Returns null on failure.
    /// </summary>
    public SvData GetExtendedData()
    {
      try
      {
        SvCommonWindowData oCommonData = new SvCommonWindowData();
        oCommonData[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
        return oCommonData;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        return null;
      }
    }
    #endregion
    /// <summary>
    /// Drops any earlier list request before sending a new one. The KOI context sends every
    /// response to the list branches of notify.
    /// </summary>
    private void GetList()
    {

      try
      {
        RemoveRequest(ref PRI_oRequest);
        OmneRequestInfo oOru = new OmneRequestInfo();
        oOru.PUB_sRequestName = "get_easy_to_borrow_list";
        object oContext = KOI;
        if (AppMain.PUB_oOmneConn.putINTRequest(oOru, this, oContext, out PRI_oRequest) == 1)
        {
          // The status text is set only when putINTRequest reports 1; AfterPopulateList or
          // EtoBFinished clear it later.
          InfoText = "Getting the easy to borrow list...";
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #region "Init Grid"
    /// <summary>
    /// Builds the header row and the five columns. Their names are the field names used by all cell
    /// lookups, and Symbol must stay first because several methods treat Cells[0] as the symbol.
    /// </summary>
    private void InitGrid()
    {
      try
      {
        PRI_oGrid.FixedHeaderRows.Clear();
        PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
        ColumnEx oColRes;
        // Symbol
        oColRes = new ColumnEx("Symbol");
        oColRes.VerticalAlignment = VerticalAlignment.Center;
        oColRes.Width = 150;
        PRI_oGrid.Columns.Add(oColRes);
        // Description
        oColRes = new ColumnEx("Description");
        oColRes.VerticalAlignment = VerticalAlignment.Center;
        oColRes.Width = 200;
        PRI_oGrid.Columns.Add(oColRes);
        // Qty Available
        oColRes = new ColumnEx("Qty Available");
        oColRes.VerticalAlignment = VerticalAlignment.Center;
        oColRes.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
        oColRes.Width = 110;
        // A decimal comparer sorts the quantity text as numbers rather than as strings.
        oColRes.DataComparer = new CompareDecimalPNL();
        PRI_oGrid.Columns.Add(oColRes);
        // Qty Needed
        oColRes = new ColumnEx("Qty Used");
        // Only the header text differs; code still addresses this column as "Qty Used".
        oColRes.Title = "Qty Needed";
        oColRes.VerticalAlignment = VerticalAlignment.Center;
        oColRes.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
        oColRes.Width = 110;
        oColRes.DataComparer = new CompareDecimalPNL();
        PRI_oGrid.Columns.Add(oColRes);
        // Borrowable?
        oColRes = new ColumnEx("Borrowable?");
        oColRes.VerticalAlignment = VerticalAlignment.Center;
        oColRes.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        oColRes.Width = 110;
        PRI_oGrid.Columns.Add(oColRes);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "WndProc"
    /// <summary>
    /// Handles two messages: a click on a child control that should end cell editing, and the
    /// private message that carries a watch update.
    /// </summary>
    protected override void WndProc(ref Message oMsg)
    {
      try
      {
        switch (oMsg.Msg)
        {
          case WM_PARENTNOTIFY:
            // A left click outside any grid cell while a cell is current ends its edit and clears
            // the current cell and row, so no editor stays open behind the click.
            if (oMsg.WParam.ToInt32() == WM_LBUTTONDOWN)
            {
              // If a cell is being edited, then simply cancel the editing
              if (PRI_oGrid.CurrentCell != null)
              {
                if (PRI_oGrid.GetVisualGridElementAtPoint(PRI_oGrid.PointToClient(Control.MousePosition)) is Cell == false)
                {
                  if (PRI_oGrid.CurrentCell.IsBeingEdited == true)
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                  PRI_oGrid.CurrentCell = null;
                  PRI_oGrid.CurrentRow = null;
                }
              }
            }
            break;

          // LParam holds a GCHandle allocated in the watch notify; the message is recovered and
          // the handle freed here, once per message, before the data is applied.
          case WM_ETOB_DATA:
            {
              GCHandle oHdl = (GCHandle)oMsg.LParam;
              OMNM oMnm = (OMNM)oHdl.Target;
              oHdl.Free();
              HandleData(oMnm);
            }
            // Returning skips base.WndProc, because this private message is fully handled here.
            return;
        }
        base.WndProc(ref oMsg);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "Grid Initialization Functions"

    /// <summary>
    /// Initial settings to the GridEx control
    /// </summary>
    /// <param name="oGrid">Grid control</param>
    /// <remarks></remarks>
    private void InitCommonGrid(GridEx oGrid)
    {
      try
      {
        // hide various properties on the grid
        oGrid.RowSelectorPane.Visible = false;
        // Fills the host panel, and transparent grid lines with no border leave the layout to the
        // colours set below.
        oGrid.Dock = DockStyle.Fill;
        oGrid.GridLineBackColor = Color.Transparent;
        oGrid.GridLineColor = Color.Transparent;
        oGrid.BorderStyle = BorderStyle.None;
        oGrid.BackColor = Color.Silver;
        // MouseDown event handler is added, since this can be used to end editing
        oGrid.MouseDown += FrmMouseDown;

        // grid data row's template which contains overall properties of the grid
        oGrid.DataRowTemplate = new CustomDataRow();
        // Default colours and grid lines apply only when PRI_bIsSvSDataExists is false, so saved
        // appearance settings are not overwritten.
        if (PRI_bIsSvSDataExists == false)
        {
          oGrid.ForeColor = Color.Gold;
          oGrid.VtColor = Color.FromArgb(128, 0, 0);
          oGrid.HzColor = Color.FromArgb(128, 0, 0);
          // show vertical gridlines
          oGrid.VtLine = false;
          // show horizontal gridlines
          oGrid.HzLine = true;
          // frequency of vertical gridlines
          oGrid.VtFreq = 1;
          // frequency of horizontal gridlines
          oGrid.HzFreq = 3;
        }

        //Setting sorting on grid .
        //Sorting on the Easy to borrow? column followed by the Symbol column
        PRI_oGrid.SortedColumns.Clear();
        // The flag is the ascending switch, as PopulateList's restore shows: Borrowable? sorts
        // descending, so "Yes" rows come before "No" rows, and then by Symbol A to Z.
        PRI_oGrid.SortedColumns.Add(PRI_oGrid.Columns["Borrowable?"], false);
        PRI_oGrid.SortedColumns.Add(PRI_oGrid.Columns["Symbol"], true);

        // change the colors of the header rows
        if (oGrid.FixedHeaderRows.Count > 0)
        {
          oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "Window Events"
    /// <summary>
    /// Remove the open requests
    /// </summary>
    /// <remarks></remarks>
    protected override void UnSubscribeOnClose()
    {
      try
      {
        // Closing detaches the symbol finder, drops both outstanding requests and the
        // subscription, and then lets the base clean up before the tooltip is disposed.
        PRI_oSymFinder.OnSymbolSearch -= OnSymbolSearch;
        RemoveRequest(ref PRI_oRequest);
        RemoveRequest(ref PRI_oUpdRR);
        ChangeSubCount(WatchNature.UnSubscribe);
        base.UnSubscribeOnClose();
        PRI_oTool.Dispose();
        PRI_oGrid.MouseMove -= oGrid_MouseMove;
 
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    protected override void Dispose(bool bDisposing)
    {
      try
      {
        // base.Dispose is called on both the normal and the exception path, so the form is
        // disposed even if releasing the container fails.
        if (bDisposing && components is object)
        {
          components.Dispose();
        }
        base.Dispose(bDisposing);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        base.Dispose(bDisposing);
      }
    }
    #endregion
    #region "InitializeComponent"
    /// <summary>
    /// Designer layout. The Borrowable combo is hidden and serves only as the source of the grid's
    /// cell editor. Submit and Cancel Changes start disabled until a row is marked for change, and
    /// the Load and MouseDown handlers are attached here.
    /// </summary>
    private void InitializeComponent()
    {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasyToBorrow));
            this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
            this.PRI_oCbBorrowable = new gallero.ComboBoxEx();
            this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
            this.PRI_oLblCancel = new System.Windows.Forms.LinkLabel();
            this.PRI_oBnSubmit = new System.Windows.Forms.Button();
            this.PRI_oPnlMiddle = new System.Windows.Forms.Panel();
            this.PRI_oTool = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlGrid.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.PRI_oPnlMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Size = new System.Drawing.Size(430, 34);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            this.PRI_oImTbButtons.Images.SetKeyName(5, "");
            this.PRI_oImTbButtons.Images.SetKeyName(6, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(715, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(216, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(499, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(216, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 672);
            this.PRI_oSbMain.Size = new System.Drawing.Size(715, 22);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbBorrowable);
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(16, 0);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(699, 606);
            this.PRI_oPnlGrid.TabIndex = 28;
            // 
            // PRI_oCbBorrowable
            // 
            this.PRI_oCbBorrowable.AutoDropDown = true;
            this.PRI_oCbBorrowable.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oCbBorrowable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbBorrowable.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbBorrowable.IsNullable = false;
            this.PRI_oCbBorrowable.Location = new System.Drawing.Point(153, 207);
            this.PRI_oCbBorrowable.MaxDropDownItems = 16;
            this.PRI_oCbBorrowable.Name = "PRI_oCbBorrowable";
            this.PRI_oCbBorrowable.Size = new System.Drawing.Size(166, 24);
            this.PRI_oCbBorrowable.TabIndex = 3;
            this.PRI_oCbBorrowable.Visible = false;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblCancel);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnSubmit);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 646);
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(715, 26);
            this.PRI_oPnlBottom.TabIndex = 29;
            // 
            // PRI_oLblCancel
            // 
            this.PRI_oLblCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblCancel.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCancel.Enabled = false;
            this.PRI_oLblCancel.Location = new System.Drawing.Point(14, 6);
            this.PRI_oLblCancel.Name = "PRI_oLblCancel";
            this.PRI_oLblCancel.Size = new System.Drawing.Size(84, 14);
            this.PRI_oLblCancel.TabIndex = 3;
            this.PRI_oLblCancel.TabStop = true;
            this.PRI_oLblCancel.Text = "Cancel Changes";
            this.PRI_oLblCancel.VisitedLinkColor = System.Drawing.Color.Blue;
            this.PRI_oLblCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblCancelMouseUp);
            // 
            // PRI_oBnSubmit
            // 
            this.PRI_oBnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSubmit.Enabled = false;
            this.PRI_oBnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSubmit.Location = new System.Drawing.Point(647, 2);
            this.PRI_oBnSubmit.Name = "PRI_oBnSubmit";
            this.PRI_oBnSubmit.Size = new System.Drawing.Size(62, 20);
            this.PRI_oBnSubmit.TabIndex = 2;
            this.PRI_oBnSubmit.Text = "Submit";
            this.PRI_oBnSubmit.Click += new System.EventHandler(this.BnSubmitClick);
            // 
            // PRI_oPnlMiddle
            // 
            this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlMiddle.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlMiddle.Name = "PRI_oPnlMiddle";
            this.PRI_oPnlMiddle.Size = new System.Drawing.Size(715, 606);
            this.PRI_oPnlMiddle.TabIndex = 30;
            // 
            // EasyToBorrow
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(715, 716);
            this.Controls.Add(this.PRI_oPnlMiddle);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.Header = true;
            this.Name = "EasyToBorrow";
            this.Text = "Easy to Borrow for ";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlMiddle, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            this.PRI_oPnlGrid.ResumeLayout(false);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlMiddle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    #endregion
    #region "Modify the Grid / Data handling"
    /// <summary>
    /// Applies one live update to the grid on the UI thread. It finds or creates the target row,
    /// fills it from the message, and clears the pending-change state for that symbol.
    /// </summary>
    private void HandleData(OMNM oMnm)
    {
      try
      {
        string sExchSymbol, sToken;
        if (oMnm.OMgetFieldCount(10100) > 0)
        {
          sExchSymbol = oMnm.OMgetDataString(10100, 0);
        }
        else
          return;
        sToken = AppMain.generateToken(string.Empty, sExchSymbol);

        DataRow oRow;
        CellRow oBlankRow;
        bool bModify = false;
        // A pending entry for this token means the server confirmed a change. For example, after
        // "XYZ" was typed in an entry row and submitted, its broadcast removes the mark, turns the
        // footer row into a new data row and ensures a fresh entry row.
        if (PRI_oModList.ContainsKey(sToken))
        {
          oBlankRow = PRI_oModList[sToken];
          PRI_oModList.Remove(sToken);
          // A pending data row is simply reused; only a footer entry row has to be replaced by a
          // real data row.
          if ((oRow = oBlankRow as DataRow) == null)
          {
            PRI_oGrid.FooterRows.Remove(oBlankRow);
            oRow = PRI_oGrid.DataRows.AddNew();
          }
          AddABlankRow();
          bModify = true;
        }
        else if (PRI_oTags.ContainsKey(sToken))
        {
          oRow = PRI_oTags[sToken] as DataRow;
        }
        else
        {
          // A symbol not yet in the list is added as a new data row; UpdateRow then registers its
          // token in PRI_oTags.
          oRow = PRI_oGrid.DataRows.AddNew();
        }

        // Once nothing is pending, Submit and Cancel Changes are disabled again.
        if (PRI_oModList.Count == 0)
        {
          PRI_oBnSubmit.Enabled = false;
          PRI_oLblCancel.Enabled = false;
        }
        EtoBData oData;
        if ((oData = GetEtoBData(oMnm)) != null)
          UpdateRow(oRow, oData);

        // After a confirmed change the first entry row is scrolled into view, so the user can go
        // on adding symbols.
        if (bModify && PRI_oGrid.FooterRows.Count > 0)
          PRI_oGrid.FooterRows[0].BringIntoView();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Build the grid from the received list and subscribe to the updates
    /// </summary>
    /// <remarks></remarks>
    private void AfterPopulateList()
    {
      try
      {
        // BeginInvoke queues the rebuild on the UI thread without blocking the request thread.
        if (this.InvokeRequired)
          BeginInvoke(new MethodInvoker(AfterPopulateList));
        else
        {
          PopulateList();
          if (PRI_bEditable == true)
            AddABlankRow();
          InfoText = string.Empty;
          // Subscribing only after the rows exist means updates are matched against a filled
          // PRI_oTags instead of adding duplicate rows.
          ChangeSubCount(WatchNature.Subscribe);
          // The saved scroll position is used once and then reset to -1, so later rebuilds do not
          // jump back to it.
          if (PRI_iSvScrollPos != -1)
          {
            BestEffortScroll();
            PRI_iSvScrollPos = -1;
          }
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Finish the list request
    /// </summary>
    /// <remarks></remarks>
    private void EtoBFinished()
    {
      try
      {
        // Only adds the entry row and clears the status text; the buffered records are left for
        // AfterPopulateList.
        if (this.InvokeRequired)
          BeginInvoke(new MethodInvoker(EtoBFinished));
        else
        {
          if (PRI_bEditable == true)
            AddABlankRow();
          InfoText = string.Empty;
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }

    }
    /// <summary>
    /// Builds data rows from PRI_oEtoBList in one batch. The sort columns and directions are saved
    /// and removed first, rows are added inside BeginInit/EndInit, and the sorts are put back
    /// afterwards. With the default sort the saved pairs are (Borrowable?, false) and (Symbol,
    /// true).
    /// </summary>
    private void PopulateList()
    {
      try
      {
        DataRow oRow;
        ArrayList oCols = new ArrayList();
        ArrayList oDir = new ArrayList();
        // Without a window handle nothing changes and the buffer is kept.
        if (PRI_oGrid.IsHandleCreated == false)
          return;
        InfoText = "Loading...";
        // save the sorted columns
        for (var iPos = 0; iPos < PRI_oGrid.SortedColumns.Count; iPos++)
        {
          oCols.Add(PRI_oGrid.SortedColumns[iPos]);
          oDir.Add(PRI_oGrid.SortedColumns[iPos].SortDirection == SortDirection.Ascending);
        }
        // clear the sorts and restore the old sorts after building the rows
        PRI_oGrid.SortedColumns.Clear();
        PRI_oGrid.BeginInit();

        for (var iPos = 0; iPos < PRI_oEtoBList.Count; iPos++)
        {
          oRow = PRI_oGrid.DataRows.AddNew();
          UpdateRow(oRow, PRI_oEtoBList[iPos]);
        }
        // Restore the sorts
        for (var iPos = 0; iPos < oCols.Count; iPos++)
          PRI_oGrid.SortedColumns.Add(oCols[iPos] as Column, (bool)oDir[iPos]);
        oDir.Clear();
        oCols.Clear();
        // The buffer is emptied only after every record has become a row.
        PRI_oEtoBList.Clear();
        PRI_oGrid.EndInit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        // EndInit is called on the failure path as well, so the grid does not stay in its init
        // state.
        PRI_oGrid.EndInit();
      }

    }
    #endregion
    #region "Subscribe / UnSubscribe"
    /// <summary>
    /// Change the subscription count
    /// </summary>
    /// <param name="oWatch">Subscription type</param>
    /// <remarks></remarks>
    private void ChangeSubCount(WatchNature oWatch)
    {
      // Subscribes to updates on fields 54612, 10100 and 10353, filtered on the login FCM id for
      // the first field; updates arrive through the watch notify. Unsubscribing needs a stored
      // handle and clears it, so a second unsubscribe does nothing.
      try
      {
        if (oWatch == WatchNature.Subscribe)
        {
          AppMain.PUB_oOmneConn.SubscribeToInt(new[] { 54612, 10100, 10353 },
       new[] { AppMain.PUB_oLoginDetails.sFCMID, null, null }, this, null, out PRI_oWatch);

        }
        else
        {
          if (PRI_oWatch != null)
          {
            AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatch);
            PRI_oWatch = null;
          }
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion

    /// <summary>
    /// Format the text as required the window basis the selected language
    /// </summary>
    /// <remarks></remarks>
    protected override void OnSelectLanguage()
    {
      try
      {
        // The Cancel Changes link is localized here, before the base localizes the common
        // controls.
        Phoenix.LocalizeControl2(PRI_oLblCancel, false, false);
        base.OnSelectLanguage();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Do the initialization
    /// </summary>
    /// <remarks></remarks>
    protected override void CommonInit()
    {
      try
      {
        // InitEvents sets up the grid and puts it on the panel before the tooltip is attached to
        // it and before the base set-up runs.
        InitEvents();
        InitToolTip(PRI_oTool);
        base.CommonInit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #region "Event Handlers"
    /// <summary>
    /// Show the window, by initializing the vars on the window and sending the list request
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void FrmLoad(object oSender, EventArgs oArgs)
    {
      try
      {
        CommonInit();
        // BeginInvoke sends the list request only after the Load event has finished.
        BeginInvoke(new MethodInvoker(GetList));
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// If the user clicked on the window, and the grid has an active cell being edited
    /// simply end the editing
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void FrmMouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Only the left button ends a current edit; other buttons leave it open.
        if (oArgs.Button != MouseButtons.Left)
          return;
        if (PRI_oGrid.CurrentCell != null)
          if (PRI_oGrid.CurrentCell.IsBeingEdited == true)
            PRI_oGrid.CurrentCell.LeaveEdit(true);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Checks an edited quantity and marks the row for change. Text that int.Parse rejects cancels
    /// leaving the edit, so for example "12a" keeps the editor open; "-5" parses and is accepted.
    /// Empty text is accepted.
    /// </summary>
    private void oQty_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
    {

      try
      {
        string sValue;
        Cell oCell;
        CellRow oRow;
        int iQty = 0;
        oCell = oSender as Cell;
        oRow = oCell.ParentRow;
        sValue = oArgs.NewValue as string;
        try
        {
          if (MainFrame.IsEmpty(sValue) == false)
            iQty = int.Parse(sValue);
        }
        catch
        {
          oArgs.Cancel = true;
          return;
        }
        // The cell still holds the old value during LeavingEdit, so an unchanged entry marks
        // nothing.
        if (sValue == oCell.Value as string)
          return;
        // On an entry row the mark needs the Symbol cell's Tag to be empty, meaning OnSymbolSearch
        // left no error text; existing list rows are always marked.
        if (oRow.Tag == null)
        // new row = Cell 0 should be empty
        {
          if (MainFrame.IsEmpty(oRow.Cells[0].Tag) == true)
            MarkRowForModification(oRow, true);
        }
        else
          MarkRowForModification(oRow, true);

      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Adds a row to PRI_oModList or removes it, keyed by the token of its Symbol cell. A row with
    /// no symbol is ignored. Marking an already-marked symbol changes nothing, and removing the
    /// last entry disables Submit and Cancel Changes.
    /// </summary>
    private void MarkRowForModification(CellRow oRow, bool bMark)
    {
      try
      {
        string sSymbol = oRow.Cells[0].Value as string;
        if (MainFrame.IsEmpty(sSymbol))
          return;
        string sToken = AppMain.generateToken(string.Empty, sSymbol);
        if (bMark == true)
        {
          if (PRI_oModList.ContainsKey(sToken) == false)
          {
            // Green marks a pending row until HandleData or UpdateSettings recolours it.
            PRI_oModList.Add(sToken, oRow);
            (oRow as GridElement).BackColor = Color.Green;

            PRI_oBnSubmit.Enabled = true;
            PRI_oLblCancel.Enabled = true;
          }
        }
        else
        {
          if (PRI_oModList.ContainsKey(sToken))

            PRI_oModList.Remove(sToken);
          if (PRI_oModList.Count == 0)
          {
            PRI_oBnSubmit.Enabled = false;
            PRI_oLblCancel.Enabled = false;
          }
          (oRow as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }


    /// <summary>
    /// Send a market search on the given symbol
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oSymbol_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
    {

      // Starts a symbol lookup for an entry row. Data rows keep a non-null Tag and are skipped,
      // and their Symbol cell is read-only anyway.
      try
      {
        string sSymbol;
        Cell oCell = oSender as Cell;
        // get the corresponding cell and row
        CellRow oRow = oCell.ParentRow;
        sSymbol = oArgs.NewValue as string;
        // identical to old value
        if (sSymbol == oCell.Value as string)
          return;
        // new row?
        if (oRow.Tag == null)
        {
          // not empty
          if (MainFrame.IsEmpty(sSymbol) == false)
            ValidateSymbol(sSymbol, oRow);
          // empty 
          else
            MarkRowForModification(oRow, false);
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }

    }
    private void ValidateSymbol(string sSymbol, Row oRow)
    {
      try
      {
        // The row is passed as context, so OnSymbolSearch receives a CellRow and takes its
        // entry-row path.
        PRI_oSymFinder.FindSymbol(sSymbol, oRow, true, false);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Show a vertical line in the first column of a row when it is selected
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oCellZero_Paint(object oSender, GridPaintEventArgs oArgs)
    {
      try
      {
        // All cells share this handler, but only the first visible column draws a 1-pixel line in
        // the vertical grid-line colour, at x = -2 and 2 pixels taller than the cell.
        if ((oSender as Cell).ParentColumn.VisibleIndex == 0)
          oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGrid.VtColor), -2, 0, 1, oArgs.ClientRectangle.Height + 2);

      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    private void oQty_MouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Left clicks open the editor of a quantity cell.
        if (oArgs.Button == MouseButtons.Left)
          (oSender as Cell).EnterEdit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Cancel the modifications done on this table
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void LblCancelMouseUp(object oSender, MouseEventArgs oArgs)
    {
      try
      {
          // Only data rows are restored; the Tags hold the last server values written by
          // UpdateRow.
          for (int iPos = 0; iPos < PRI_oGrid.DataRows.Count; iPos++)
          {
            DataRow oRow = PRI_oGrid.DataRows[iPos];
            for (int iCol = 1; iCol < oRow.Cells.Count; iCol++)
              if (oRow.Cells[iCol].FieldName != "Description")
                oRow.Cells[iCol].Value = oRow.Cells[iCol].Tag as string;
            // Cancel Changes copies each cell from column 1 on, except Description, back from its Tag, then restores
            // the colour from Borrowable. All entry rows and pending marks are dropped, and one
            // blank entry row is added back.
            if ((string)oRow.Cells["Borrowable?"].Value == "No")
              MarkInactiveRow(oRow);
            else
              (oRow as GridElement).ResetBackColor();
          }

        // Entry rows and all pending marks are discarded. With no footer rows left, AddABlankRow
        // always creates a new one.
        PRI_oGrid.FooterRows.Clear();
        PRI_oModList.Clear();
        AddABlankRow();
        PRI_oLblCancel.Enabled = false;
        PRI_oBnSubmit.Enabled = false;

      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Remove a Request
    /// </summary>
    /// <param name="oRq">Request to be removed</param>
    /// <remarks></remarks>
    private void RemoveRequest(ref OMRequest oRq)
    {
      try
      {
        // Taking the field by ref lets the caller's request field be cleared; a null request is
        // ignored.
        if (oRq is object)
        {
          AppMain.PUB_oOmneConn.removeINTRequest(oRq);
          oRq = null;
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Send the list to FCM
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void BnSubmitClick(object oSender, EventArgs oArgs)
    {
      try
      {
        // Sends one update request for each pending row, with the symbol (10100), quantity
        // available (54613) and borrowable flag (10353); Qty Used is not sent. The keys are copied
        // first, so the loop walks a fixed snapshot. Pending marks stay until HandleData sees the
        // server broadcast for each symbol.
        RemoveRequest(ref PRI_oUpdRR);
        string[] sKey;
        OmneRequestInfo oOru;
        OmneRequestParams oOrp;
        CellRow oRow;
        sKey = new string[PRI_oModList.Keys.Count];
        PRI_oModList.Keys.CopyTo(sKey, 0);
        for (int iPos = 0; iPos < PRI_oModList.Count; iPos++)
        {
          oRow = PRI_oModList[sKey[iPos]];
          oOru = new OmneRequestInfo();
          oOru.PUB_sRequestName = "update_easy_to_borrow_list";
          oOrp = new OmneRequestParams();
          oOrp.PUB_iMnmIdKey = 10100;
          oOrp.PUB_sValue = oRow.Cells["Symbol"].Value as string;
          oOru.PUB_oRequestParams.Add(oOrp);
          oOrp = new OmneRequestParams();
          oOrp.PUB_iMnmIdKey = 54613;
          oOrp.PUB_sValue = GetAPIAvailQty(oRow.Cells["Qty Available"].Value as string);
          oOru.PUB_oRequestParams.Add(oOrp);
          oOrp = new OmneRequestParams();
          oOrp.PUB_iMnmIdKey = 10353;
          oOrp.PUB_sValue = GetAPIBorrowable(oRow.Cells["Borrowable?"].Value as string);
          oOru.PUB_oRequestParams.Add(oOrp);
          // The "Add" context sends code-0 replies to the default branch of notify, which shows
          // the server message.
          var oContext = ADD;
          AppMain.PUB_oOmneConn.putINTRequest(oOru, this, oContext, out PRI_oUpdRR);
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Inverse of UpdateRow's mapping: only "Yes" becomes "enabled"; "No", null or any other text
    /// becomes "disabled".
    /// </summary>
    private string GetAPIBorrowable(string sValue)
    {
      try
      {
        if (sValue == "Yes")
          return "enabled";
        return "disabled";
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        return "disabled";
      }

    }
    private string GetAPIAvailQty(string sValue)
    {
      try
      {
        // An empty quantity cell is sent as an empty string instead of null.
        if (sValue == null)
          return string.Empty;
        return sValue;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
        return "disabled";
      }

    }
    /// <summary>
    /// Set the tag on the current grid row
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oBorrowable_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
    {

      // Marks a changed Borrowable value. On an entry row the cell's error tag and colour from
      // OnSymbolSearch ("Borrowable is empty") are cleared first, and the row is marked only if
      // its symbol was accepted (Tag empty) and is not blank.
      try
      {
        string sValue;
        Cell oCell = oSender as Cell;
        CellRow oRow = oCell.ParentRow;
        sValue = oArgs.NewValue as string;
        // same as old value
        if (sValue == oCell.Value as string)
          return;
        // new row?
        if (oRow.Tag == null)
        {
          oCell.Tag = null;
          ((GridElement)oCell).ResetBackColor();
          if (MainFrame.IsEmpty(oRow.Cells[0].Tag) == true && MainFrame.IsEmpty(oRow.Cells[0].Value) == false)
            MarkRowForModification(oRow, true);

        }
        else
          MarkRowForModification(oRow, true);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }

    }
    /// <summary>
    /// Update the grid based on the symbol return data
    /// </summary>
    /// <param name="sToken"></param>
    /// <param name="oContext"></param>
    /// <remarks></remarks>
    private void OnSymbolSearch(string sToken, object oContext)
    {
      // Receives a lookup result. If the context is not a CellRow, the lookup was not started from
      // an entry row, and only the Description of an existing row is refreshed. If it is a row,
      // the result is checked and either written to the entry row or shown as an error on its
      // Symbol cell.
      try
      {
        MarketRecord oRec;
        CellRow oRow;
        // symbol addition / modification from the table
        if ((oRow = oContext as CellRow) == null)
        {
          // symbol not found? don't do anything
          if (sToken == null)
            return;

          // mod / add from the order manager?
          if (PRI_oTags.ContainsKey(sToken) && AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
          {
            oRow = PRI_oTags[sToken];
            oRow.Cells["Description"].Value = oRec.Get(MarketDataPositions.SYMBOL_NAME);
          }
          return;
        }

        // not a valid row
        if (PRI_oGrid.FooterRows.Contains(oRow) == false)
          return;
        // grab the cell[0]
        Cell oCell = oRow.Cells[0];
        // symbol not found
        if (sToken == null)
        {
          // to avoid the editing end from starting all over again
          MarkRowForModification(oRow, false);
          oCell.BackColor = Color.DarkRed;
          oCell.Tag = "Invalid symbol";
        }
        else
        {
          // if for any reason not found in the marketstore item
          if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec) == false)
          {
            // to avoid the editing end from starting all over again
            MarkRowForModification(oRow, false);
            oCell.BackColor = Color.DarkRed;
            oCell.Tag = "Invalid symbol";
            return;
          }
          // check whether it is already present, this is the case when 100 records need to be
          // added, and they are delayed, and in the meanwhile this page is being sent
          // as query ( invalid) and there is an addition from the RMS window
          string sExchSymbol = oRec.Get(MarketDataPositions.SYMBOL);
          string sRecvToken = AppMain.generateToken(string.Empty, sExchSymbol);
          if (PRI_oTags.ContainsKey(sRecvToken) || PRI_oModList.ContainsKey(sRecvToken))
          {
            oCell.Value = oRec.Get(MarketDataPositions.SYMBOL);
            MarkRowForModification(oRow, false);
            oCell.BackColor = Color.DarkRed;
            oCell.Tag = "Symbol already added";

            return;
          }
          oCell.ResetBackColor();
          oCell.Tag = null;
          oCell.Value = oRec.Get(MarketDataPositions.SYMBOL);
          oRow.Cells["Description"].Value = oRec.Get(MarketDataPositions.SYMBOL_NAME);
          // A new entry row is offered as soon as one symbol is accepted.
          AddABlankRow();
          // A row is marked only once Borrowable has a value; otherwise the cell is flagged, and
          // oBorrowable_LeavingEdit marks the row when the user picks a value.
          if (MainFrame.IsEmpty(oRow.Cells["Borrowable?"].Value))
          {
            oRow.Cells["Borrowable?"].BackColor = Color.DarkRed;
            oRow.Cells["Borrowable?"].Tag = "Borrowable is empty";
          }
          else
          {
            MarkRowForModification(oRow, true);
            oRow.EndEdit();
          }
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    private void BnCloseClick(object oSender, EventArgs oArgs)
    {
      try
      {
        // Closes the form; UnSubscribeOnClose then drops the requests and the subscription.
        Close();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "Init Events / CommonEvents / ApplyEvents"
    /// <summary>
    /// common events to be applied on the grid
    /// </summary>
    /// <remarks></remarks>
    private void InitEvents()
    {
      // Creates the columns if the saved model brought none, then the finder and the grid
      // settings; InitCommonGrid needs the columns because it sorts by name. The data row template
      // gets the shared events and then the access-based read-only rules. The grid is initialized
      // before it is placed on the panel.
      try
      {
        if (PRI_oGrid.Columns.IndexOf("Description") == -1) InitGrid();
        PRI_oSymFinder = new SymbolFinder(true);
        PRI_oSymFinder.OnSymbolSearch += OnSymbolSearch;
        InitCommonGrid(PRI_oGrid);
        // The fixed header row added by InitGrid is used as a ColumnManagerRow; its cells are
        // aligned to the bottom and centre.
        var oMgRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
        // set the header row height
        oMgRow.Height = 22;
        // initialize the column managers so that they are bottom aligned
        foreach (ColumnManagerCell oCol in oMgRow.Cells)
        {
          oCol.VerticalAlignment = VerticalAlignment.Bottom;
          oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
        }
        // Grid Background image
        PRI_oPnlTop.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream
       ("gallero.src.com.welteno.gallero.Resources.background.jpg"));
        // One background image is shared by the panels and the grid.
        PRI_oPnlBottom.BackgroundImage = PRI_oPnlTop.BackgroundImage;
        PRI_oPnlMiddle.BackgroundImage = PRI_oPnlTop.BackgroundImage;
        PRI_oGrid.BackgroundImage = PRI_oPnlTop.BackgroundImage;
        PRI_oGrid.BackgroundImageStyle = ImageStyle.Stretch;
        PRI_oGrid.BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
        PRI_oGrid.MouseMove += oGrid_MouseMove;
        InitCommonEvents(PRI_oGrid.DataRowTemplate);
        ApplyEvents(PRI_oGrid.DataRowTemplate);
        foreach (var oCell in PRI_oGrid.DataRowTemplate.Cells)
          (oCell as VisualGridElement).Paint += oCellZero_Paint;
        // necessary for the grid to display properly
        PRI_oGrid.Init();
        PRI_oPnlGrid.Controls.Add(PRI_oGrid);
        AddToGrids(PRI_oGrid);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Initialize common grid events which are applied for Footer and row templates
    /// </summary>
    /// <param name="oRow"></param>
    /// <remarks></remarks>
    private void InitCommonEvents(CellRow oRow)
    {
      // Settings shared by data rows and entry rows: they cannot be selected, use a fixed height
      // and the borrowable colour, Qty Used is read-only, and Borrowable uses the hidden combo as
      // its editor. Every cell gets the mouse and key handlers, and the three editable columns get
      // their LeavingEdit checks.
      try
      {
        oRow.CanBeSelected = false;
        oRow.Height = 20;
        (oRow as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
        (oRow as GridElement).VerticalAlignment = VerticalAlignment.Center;
        oRow.Cells["Qty Used"].ReadOnly = true;
        // symbol cell - paint the cells to indicate selection
        (oRow.Cells["Symbol"] as VisualGridElement).Paint += oCellZero_Paint;
        //Easy tob borrow column is a combo box, so support binary search by pressing letter 
        oRow.Cells["Borrowable?"].CellEditor = new CustomEditor(PRI_oCbBorrowable.GetCellEditor(), "Text", true);
        foreach (Cell oCell in oRow.Cells)
        {
            (oCell as VisualGridElement).MouseMove += oCell_MouseMove;
            (oCell as VisualGridElement).MouseDown += oCell_MouseDown;
            (oCell as VisualGridElement).KeyDown += oCell_KeyDown;
        }
        // Symbol - search for the symbol and populate the first row if none exists
        oRow.Cells["Symbol"].LeavingEdit += oSymbol_LeavingEdit;
        // Qty available - if none, then add a new row
        oRow.Cells["Qty Available"].LeavingEdit += oQty_LeavingEdit;
        // easy to borrow - if none, then add a row
        oRow.Cells["Borrowable?"].LeavingEdit += oBorrowable_LeavingEdit;
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Determine the accessible functionality basis the access level
    /// </summary>
    /// <remarks></remarks>
    private void SetAccess()
    {
      try
      {
        // User type "3" gets a read-only window without the Submit/Cancel panel; any other value,
        // including null, may edit.
        switch (AppMain.PUB_oLoginDetails.sUserType)
        {
          case "3":
            // Access Level:3
            PRI_bEditable = false;
            PRI_oPnlBottom.Visible = false;
            break;
          default:
            PRI_bEditable = true;
            PRI_oPnlBottom.Visible = true;
            break;
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    /// <summary>
    /// Apply the events to the frozen and normal rows 
    /// </summary>
    /// <param name="oRow"></param>
    /// <remarks></remarks>
    private void ApplyEvents(Xceed.Grid.DataRow oRow)
    {
      try
      {
        // Read-only rules for data rows: Symbol and Description never change. Qty Available and
        // Borrowable are editable only for editable users; for user type "3" all cells end up
        // read-only, as Qty Used already is.
        foreach (Cell oCell in oRow.Cells)
        {
          switch (oCell.FieldName)
          {
            case "Symbol":
            case "Description":
              oCell.ReadOnly = true;
              break;
            case "Qty Available":
              if (PRI_bEditable == true)
                break;
              oCell.ReadOnly = true;
              break;
            case "Borrowable?":
              if (PRI_bEditable == false)
                oCell.ReadOnly = true;
              break;
            default:
              break;
          }
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "Public notify"
    /// <summary>
    /// Watch callback for one update. SendMessage waits until WndProc has handled the message, and
    /// the GCHandle keeps the message reachable until WndProc frees it. Without a window handle the
    /// update is dropped.
    /// </summary>
    public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
    {
      try
      {
        if (IsHandleCreated)
          User32Local.SendMessage(Handle, WM_ETOB_DATA, (IntPtr)IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    #region "Tool Tip"
    private void InitToolTip(ToolTip oTip)
    {
      try
      {
        // Delays in milliseconds. The tip is primed on the grid with a space and then deactivated;
        // the mouse-move handlers decide what is shown later.
        oTip.AutomaticDelay = 500;
        oTip.AutoPopDelay = 10000;
        oTip.InitialDelay = 500;
        oTip.ReshowDelay = 100;
        oTip.ShowAlways = true;
        oTip.Active = true;
        // initialize the tip with a space string
        oTip.SetToolTip(PRI_oGrid, " ");
        oTip.Active = false;

      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// VIsualGridElement is the core for a cell. It is mostly used to show tooltip about the grid
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Data cells show no tip. Their Tags hold the last server values, not messages, so only
        // entry-row cells show Tag text such as "Invalid symbol".
        if (oSender is DataCell)
        // number cells are ignored
        {
          AppMain.ShowToolTip(PRI_oTool, PRI_oGrid);
          return;
        }
        Cell oCell = oSender as Cell;
        if (oCell.Tag is object)
          AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, (oCell.Tag as string));
        else
          AppMain.ShowToolTip(PRI_oTool, PRI_oGrid);

      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Hide Tooltips if the mouse is in the grid but not on a cell
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oGrid_MouseMove(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Any move over the grid outside a cell calls ShowToolTip with no text.
        AppMain.ShowToolTip(PRI_oTool, PRI_oGrid);
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Open the editor of an editable cell when it is clicked
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        Cell oCell = oSender as Cell;
        // Any mouse button opens the editor of an editable cell.
        if (oCell.ReadOnly == false)
          oCell.EnterEdit();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    /// <summary>
    /// Open the editor of an editable cell when Enter is pressed
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    private void oCell_KeyDown(object oSender, KeyEventArgs oArgs)
    {
      try
      {
        // Only Return opens the editor from the keyboard.
        if (oArgs.KeyCode == Keys.Return)
        {
          Cell oCell = oSender as Cell;
          if (oCell.ReadOnly == false)
            oCell.EnterEdit();
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
    public override void UpdateSettings()
    {
      try
      {
        // Reapplies colours after the global options change: "No" rows get the not-borrowable
        // colour, and every other data row has its own colour reset, including green pending rows,
        // which stay in PRI_oModList.
        PRI_oGrid.BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
          DataRow oRow;
          for (int iPos = 0; iPos < PRI_oGrid.DataRows.Count; iPos++)
          {
            oRow = PRI_oGrid.DataRows[iPos];
            if ((string)oRow.Cells["Borrowable?"].Value == "No")
              MarkInactiveRow(oRow);
            else
              (oRow as GridElement).ResetBackColor();
          }
        // Entry rows exist only for editable users, so only then are their colours reset.
        if (PRI_bEditable == true)
        {
          for (int iPos = 0; iPos < PRI_oGrid.FooterRows.Count; iPos++)
            (PRI_oGrid.FooterRows[iPos] as GridElement).ResetBackColor();
        }
        base.UpdateSettings();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    #region "TB Button"
    private ToolBarButton PRI_oTbnSaveTemplate;
    private ToolBarButton PRI_oTbnRetrieveTemplate;
    private MenuItemEx PRI_oMnuSaveTemplate;
    private MenuItemEx PRI_oMnuRetrieveTemplate;
    private MenuItemEx PRI_oMnuSep5;
    /// <summary>
    /// Static, so every instance of this window shares one dialog, and each new window's
    /// AddTbButtons replaces it.
    /// </summary>
    private static OpenFileDialog PRI_oOpenFileDiag;




    /// <summary>
    /// Adds the Save and Retrieve template buttons and menu items. Image indexes 8 and 9 assume the
    /// images added by LoadIcons, and the menu indexes 11 to 13 place the items in the base tools
    /// menu. Any exception here is swallowed without logging.
    /// </summary>
    private void AddTbButtons()
    {
      try
      {
        // Create new ToolBarButtons.
        PRI_oTbnSaveTemplate = new ToolBarButton();
        PRI_oTbnRetrieveTemplate = new ToolBarButton();
        PRI_oMnuSaveTemplate = new MenuItemEx();
        PRI_oMnuRetrieveTemplate = new MenuItemEx();
        PRI_oMnuSep5 = new MenuItemEx();
        PRI_oOpenFileDiag = new OpenFileDialog();


        // Set the properties for the new ToolBarButtons.
        PRI_oTbnSaveTemplate.ImageIndex = 8;
        PRI_oTbnSaveTemplate.Name = "PRI_oTbnSaveTemplate";
        PRI_oTbnSaveTemplate.ToolTipText = "Save Template";

        PRI_oTbnRetrieveTemplate.ImageIndex = 9;
        PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
        PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";

        // Configure the Menuitem.
        PRI_oMnuSep5.AccessibleDescription = null;
        PRI_oMnuSep5.Index = 11;
        PRI_oMnuSep5.Text = "-";

        PRI_oMnuSaveTemplate.AccessibleDescription = null;
        PRI_oMnuSaveTemplate.Index = 12;
        PRI_oMnuSaveTemplate.Text = "&Save Template";
        PRI_oMnuSaveTemplate.Click += new System.EventHandler(this.MnuSaveRMSTemplateClick);

        PRI_oMnuRetrieveTemplate.AccessibleDescription = null;
        PRI_oMnuRetrieveTemplate.Index = 13;
        PRI_oMnuRetrieveTemplate.Text = "&Retrieve Template";
        PRI_oMnuRetrieveTemplate.Click += new System.EventHandler(this.MnuRetrieveTemplateClick);

        // Set the the number of columns in where the toolbar is going to show the
        // ToolBarButtons
        PRI_oTbSettings.Buttons.AddRange(new ToolBarButton[] { PRI_oTbnSaveTemplate, PRI_oTbnRetrieveTemplate });

        PRI_oTbSettings.ImageList = PRI_oImTbButtons;
        PRI_oTbSettings.Size = new System.Drawing.Size(374, 42);

        PRI_oMnuTool.MenuItems.AddRange(new MenuItem[] { PRI_oMnuSep5, PRI_oMnuSaveTemplate, PRI_oMnuRetrieveTemplate });
      }
      catch
      {
      }
    }

    /// <summary>
    /// Handles the underlying actions that are executed when the button is pressed
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    /// <remarks></remarks>
    protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
    {
      try
      {
        // Buttons are told apart by their tooltip text, so these strings must match the
        // ToolTipText set in AddTbButtons.
        switch (oArgs.Button.ToolTipText)
        {
          case "Save Template":
            {
              SaveTemplate();
              break;
            }

          case "Retrieve Template":
            {
              RetrieveTemplate();
              break;
            }
          default:
            {
              base.TbButtonClick(oSender, oArgs);
              break;
            }
        }
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    #endregion

    #region "Other Methods"

    private void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
    {
      try
      {
        RetrieveTemplate();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    private void MnuSaveRMSTemplateClick(object oSender, EventArgs oArgs)
    {
      try
      {
        SaveTemplate();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    public void SaveTemplate()
    {
      try
      {
        // Uses the shared save dialog from Phoenix with a CSV filter and a default name built from
        // GetWindowName.
        Phoenix.PRI_oSaveFileDiag.Filter = "csv files (*.csv)|*.csv";
        Phoenix.PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName(GetWindowName());
        if (Phoenix.PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
        {
          return;
        }
        string oData;
        // Only data rows are written; entry rows and unsubmitted new symbols are not included.
        oData = PRI_oGrid.CopyAsCSV(PRI_oGrid.DataRows);
        var oFileWriter = new StreamWriter(Phoenix.PRI_oSaveFileDiag.FileName);
        oFileWriter.Write(oData);
        oFileWriter.Flush();
        oFileWriter.Close();
      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }

    public void RetrieveTemplate()
    {
      try
      {
        // Loads a CSV template into the grid as pending changes. The first non-empty line must be
        // a header starting with "Symbol". Each later line either updates the row already holding
        // that symbol, after confirmation, or creates a new entry row. Changed rows are marked
        // green and added to PRI_oModList, ready for Submit.
        ConfirmDialog oConfirm = new ConfirmDialog();
        DialogResult oDialogResult = DialogResult.Cancel;
        string oData;
        string[] oDataArr, sCols;
        bool bHeader = false;
        string sToken;
        CellRow oRow;
        int[] iColMap = null;
        //open the file dialog and select the template file
        if (PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
        {
          return;
        }
        using (var oReader = new StreamReader(PRI_oOpenFileDiag.FileName))
        {
        while (oReader.Peek() >= 0)
        {
          oData = oReader.ReadLine();
          if (!string.IsNullOrEmpty(oData))
          {
            if (bHeader == false)
            {
              sCols = oData.Split(',');
              // A header with fewer than two fields, or one not starting with "Symbol", stops the
              // load before any row changes.
              if (sCols.Length < 2 || (sCols[0] != "Symbol"))
              {
                AppMain.pMessage("Invalid template");
                return;
              }
              // Maps each CSV column after the first to a grid column index, or -1 if the grid has
              // no such column. With the columns in InitGrid order, "Symbol,Qty
              // Available,Borrowable?" gives [0, 2, 4]; slot 0 is unused because the symbol is
              // handled separately.
              iColMap = new int[sCols.Length];
              for (int iPos = 1; iPos < sCols.Length; iPos++)
                iColMap[iPos] = PRI_oGrid.Columns.IndexOf(sCols[iPos]);
              bHeader = true;
            }
            else
            {
              oDataArr = oData.Split(',');
              if (oData.Length < 2 || string.IsNullOrEmpty(oDataArr[0]))
                continue;
              sToken = AppMain.generateToken(string.Empty, oDataArr[0]);
              var bMod = false;
              // Check if any Row is available with the token
              if (PRI_oTags.TryGetValue(sToken, out oRow))
              {
                // if the previous was answered as cancel, it will express in the next step.
                if (oDialogResult != DialogResult.No && oDialogResult != DialogResult.Yes)
                  oDialogResult = oConfirm.Show("Overwrite the settings for " + oDataArr[0] + "?");
                if (oDialogResult == DialogResult.Cancel)
                  continue;
                else if (oDialogResult == DialogResult.No)
                  continue;
              }
              else if (PRI_oModList.TryGetValue(sToken, out oRow) == false)
              {
                // New symbols go into an entry row without the lookup that typing a symbol starts,
                // so they are not checked against the market store here.
                oRow = AddABlankRow();
                oRow.Cells[0].Value = oDataArr[0];
                bMod = true;
              }
              // Only writable cells whose text differs are changed, so data-row Symbol and
              // Description and every Qty Used value are never overwritten from the file.
              for (int iPos = 1; iPos < oDataArr.Length; iPos++)
              {
                //the same column on the CSV may not be present in the current grid
                if (iColMap != null && iPos < iColMap.Length && iColMap[iPos] != -1 && oRow.Cells[iColMap[iPos]].ReadOnly == false && oRow.Cells[iColMap[iPos]].Value as string != oDataArr[iPos])
                {
                  oRow.Cells[iColMap[iPos]].Value = oDataArr[iPos];
                  bMod = true;
                }
              }
              if (bMod == true)
              {
                (oRow as GridElement).BackColor = System.Drawing.Color.Green;
                // Indexing instead of Add lets a symbol already pending be updated again without a
                // duplicate-key error.
                PRI_oModList[sToken] = oRow;
                //Modification on data is on a CellRow, so EndEdit is required
                oRow.EndEdit();
              }
            }
          }
        }
        }

        // Buttons are enabled once any change is pending, including ones made before this load.
        if (PRI_oModList.Count > 0)
        {
          PRI_oBnSubmit.Enabled = true;
          PRI_oLblCancel.Enabled = true;
        }



      }
      catch (Exception oExcep)
      {
        AppMain.PUB_oCommonFuns.addToLog(oExcep);
      }
    }
    #endregion
  }
}
