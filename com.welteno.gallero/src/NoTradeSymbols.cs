/*
 * Shows and edits the list of symbols that may not be traded, at one of three levels: FCM, IB or a
 * single account. The level comes from which of the account key and IB id is set, and the login
 * user type then decides whether the window is read-only. On load the form registers with that
 * level's no-trade store and sends a get request. Each reply is stored and its key cached in
 * `notify`, and the grid rows are built once the final reply arrives. Edits, product-tree
 * double-clicks and XML templates set a change flag on the first cell of a row, and Apply sends
 * every flagged row to the server for the current level.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    /// <summary>
    ///
    /// No Trade Symbol
    ///
    /// </summary>
    [Serializable]
    public class NoTradeSymbols : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        #region Common to Window

        /// <summary>
        /// returns the window name depending on lvl
        /// </summary>
        /// <returns></returns>
        public override string GetWindowName()
        {
            // Always asks for the detailed form, so the title carries the level word, for example
            // "Edit IB No Trade Symbols".
            return GetWindowName(PRI_oNTSLevel, true);
        }

        /// <summary>
        /// static function to avail accross classes
        /// </summary>
        /// <param name="oNTSLevel"></param>
        /// <param name="bDetailed"></param>
        /// <returns></returns>
        public static string GetWindowName(NTSLevel oNTSLevel, bool bDetailed = true)
        {
            // Returned unchanged only when the code below throws, so callers still get a usable
            // title.
            string sName = "No Trade Symbols";

            try
            {
                // The short form drops the level word and gives just "View No Trade Symbols" or
                // "Edit No Trade Symbols".
                if (!bDetailed)
                {
                    // The assignments inside the conditional only produce the chosen string, and
                    // that string is what is returned.
                    return IsReadOnly(oNTSLevel) ? sName = "View No Trade Symbols" : sName = "Edit No Trade Symbols";
                }

                string sLevel;

                // Any level other than FCM and IB, Account included, falls to the default and gets
                // the word "Account ".
                switch (oNTSLevel)
                {
                    case NTSLevel.FCM:
                        sLevel = "FCM ";
                        break;

                    case NTSLevel.IB:
                        sLevel = "IB ";
                        break;

                    default:
                        sLevel = "Account ";
                        break;
                }

                // Example: a user of type "2" opening the Account level gets IsReadOnly false, so
                // the result is "Edit Account No Trade Symbols".
                return IsReadOnly(oNTSLevel) ? sName = "View " + sLevel + "No Trade Symbols" : sName = "Edit " + sLevel + "No Trade Symbols";
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return sName;
        }

        /// <summary>
        /// static to avail across classes
        /// </summary>
        /// <param name="oNTSLevel"></param>
        /// <returns></returns>
        public static bool IsReadOnly(NTSLevel oNTSLevel)
        {
            // Decided only by the login user type and the level, so every window of the same level
            // shows the same mode to a given user.
            try
            {
                // User types are compared as strings: "1" may edit every level, "2" only the
                // Account level, and every other value is view-only.
                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case "1": // admin
                        return false;

                    // An IB-type user gets write access only at Account level, and FCM and IB
                    // lists are read-only for them.
                    case "2": // ib
                        if (oNTSLevel == NTSLevel.Account)
                            return false;
                        else
                            return true;

                    // Any user type not listed above, including an empty or unknown one, opens the
                    // window read-only.
                    default: // use level defaults to emp & bp users
                        return true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            // Reached only after an exception, so a failure falls back to read-only rather than to
            // edit mode.
            return true;
        }

        /// <summary>
        /// Runs once per process, so all windows of this type share one open dialog with one FileOk
        /// validator attached.
        /// </summary>
        static NoTradeSymbols()
        {
            try
            {
                PRI_oOpenFileDiag = new OpenFileDialog();
                PRI_oOpenFileDiag.Filter = "xml files (*.xml)|*.xml";
                PRI_oOpenFileDiag.RestoreDirectory = true;
                // The validator runs before the dialog closes, so a non-template file can be
                // refused while the user is still in the dialog.
                PRI_oOpenFileDiag.FileOk += new CancelEventHandler(OpenDialogFileOk);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Common to Window

        #region Data

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel PRI_oPnlAccount;
        private Numeric PRI_oNmLimit;
        private System.Windows.Forms.Splitter PRI_oSprTreeView;
        private LabelEx PRI_oLblArrow;
        private System.Windows.Forms.TreeView PRI_oTvProducts;
        private System.Windows.Forms.ToolBarButton PRI_oTbnSaveTemplate;
        private System.Windows.Forms.ToolBarButton PRI_oTbnRetrieveTemplate;
        private MenuItemEx PRI_oMnuSaveTemplate;
        private MenuItemEx PRI_oMnuRetrieveTemplate;
        private System.Windows.Forms.Panel PRI_oPnlProduct;
        private GridEx PRI_oGdKey;
        private GridEx PRI_oGdProduct;
        private System.Windows.Forms.Splitter PRI_oSprAccount;
        private MenuItemEx PRI_oMnuSep5;
        private ComboBoxEx PRI_oCbKey;
        private ComboBoxEx PRI_oCbEnforce;
        private PanelWithBorder PRI_oPnlControls;
        private System.Windows.Forms.Button PRI_oBnOK;
        private System.Windows.Forms.Button PRI_oBnApply;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private Numeric PRI_oNmAccBal;
        private Numeric PRI_oNmMul;
        private LinkLabelEx PRI_oLblArrow2;

        /// <summary>
        /// Together with PRI_sAccKey this decides the level in ApplyPrevilege: an account key wins,
        /// otherwise an IB id gives IB level, otherwise the level is FCM.
        /// </summary>
        private string PRI_sIBId;
        private string PRI_sAccKey;
        /// <summary>
        /// Set in ApplyPrevilege from IsReadOnly, and read by the setup code to hide the tree, the
        /// templates and the buttons, and to skip edit handlers.
        /// </summary>
        private bool PRI_bReadOnly;
        /// <summary>
        /// Static and created in the static constructor, so every instance shares it and its FileOk
        /// handler.
        /// </summary>
        private static OpenFileDialog PRI_oOpenFileDiag;
        private NTSLevel PRI_oNTSLevel;
        /// <summary>
        /// Created in FrmLoad and unsubscribed in UnSubscribeOnClose; its search results come back
        /// through OnSymbolSearch.
        /// </summary>
        private SymbolFinder PRI_oSymFinder;

        /// <summary>
        /// Used as a sorted set: only the keys matter and the values stay null, so repeated keys
        /// collapse into one combo entry.
        /// </summary>
        private SortedList PRI_oKeyData = new SortedList(); // key, acc
        /// <summary>
        /// Store keys gathered from each data reply; ProcessCached turns them into rows once the
        /// final reply arrives, then empties the list.
        /// </summary>
        private List<string> PRI_oCached = new List<string>();
        /// <summary>
        /// Maps a symbol token to its grid row, so a reply or template for a known token updates
        /// that row instead of adding a second one.
        /// </summary>
        private Dictionary<string, CellRow> PRI_oTagList = new Dictionary<string, CellRow>();

        // hold on to this until bestefforts scroll is complete
        private int PRI_iSvScrollPos = -1;

        #endregion Data

        #region Constructors

        /// <summary>
        /// First-open constructor: takes the IB id and account key from the caller, then either
        /// applies a saved layout model or builds the grid columns from scratch.
        /// </summary>
        public NoTradeSymbols(string sIBId, string sAccKey, bool bIsMdiChild)
        {
            try
            {
                InitializeComponent();

                PRI_sIBId = sIBId;
                PRI_sAccKey = sAccKey;

                // A layout model saved for this form type is reused. Its ids are not copied,
                // because ApplyWindowData is called with false.
                SvWindowData oDt = AppMain.GetWindowModel(GetType());

                if (oDt != null)
                {
                    ApplyWindowData(oDt, false);
                }
                else
                {
                    // Without a saved model the columns are built here. InitEvents rebuilds them
                    // later if either grid is still empty.
                    InitGrid();
                    SetDefaultParent();
                }

                // Must run after the ids are assigned, because ApplyPrevilege inside it reads them
                // to pick the level.
                SetCommonCtr();
                PopulateKeys();
                PopulateTypes();
                SetWindowText();
                // Docks the form into the main frame or leaves it free, according to the caller's
                // flag.
                AttachOrDetach(bIsMdiChild);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// called when a window is restored poition and size wise
        /// </summary>
        /// <param name="oSvData"></param>
        public NoTradeSymbols(SvWindowData oSvData)
        {
            try
            {
                // Restore constructor: ApplyWindowData with true also reloads the IB id, the
                // account key and the saved scroll position before the level is worked out.
                InitializeComponent();

                ApplyWindowData(oSvData, true);
                SetCommonCtr();
                PopulateKeys();
                PopulateTypes();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// called when a window is restored position wise and when a window has no position variables saved
        /// </summary>
        /// <param name="oSvData"></param>
        /// <param name="bAttached"></param>
        public NoTradeSymbols(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                // Same restore path as the constructor above, plus an explicit attach state and
                // registration under the given save key.
                ApplyWindowData(oSvData, true);
                SetCommonCtr(bAttached);
                // Marks the form as a saved window under sSaveKey so it can be found again when
                // layouts are saved.
                SetAsASavedWindow(sSaveKey, true);
                PopulateKeys();
                PopulateTypes();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// set common ctor items
        /// </summary>
        /// <param name="bAttached"></param>
        private void SetCommonCtr(bool? bAttached = null)
        {
            try
            {
                // The override runs ApplyPrevilege before the base steps, so the level and
                // read-only flag are set by the time the info panel and load code use them.
                CommonConstructorItems(bAttached);
                // After the info panel, the product tree is emptied, because PopulateProduct and
                // PopulateProduct2 do nothing while the tree already holds nodes.
                SetInfoPanel();

                // tmp fix if init twice
                PRI_oTvProducts.Nodes.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// overrided from SavableForm to add a line
        /// </summary>
        /// <param name="bAttached"></param>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                // Level and read-only mode are settled first, then the shared base constructor
                // work runs.
                ApplyPrevilege();
                base.CommonConstructorItems(bAttached);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// apply previlege on lvl and toggle edit mode
        /// </summary>
        private void ApplyPrevilege()
        {
            try
            {
                // Example: an account key "A1" with IB id "IB7" gives Account level, because the
                // account key is tested first; both empty gives FCM.
                if (!string.IsNullOrEmpty(PRI_sAccKey))
                    PRI_oNTSLevel = NTSLevel.Account;
                else if (!string.IsNullOrEmpty(PRI_sIBId))
                    PRI_oNTSLevel = NTSLevel.IB;
                else
                    PRI_oNTSLevel = NTSLevel.FCM;

                // Recomputed on every call, so restoring saved ids in ApplyWindowData also updates
                // the edit mode.
                PRI_bReadOnly = IsReadOnly(PRI_oNTSLevel);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// override and apply saved data
        /// </summary>
        /// <param name="oSvData"></param>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The extended data must be the SvEditRiskParamData that GetExtendedData writes;
                // any other type throws here and the whole restore is logged and skipped.
                SvEditRiskParamData oEditRiskParam = (SvEditRiskParamData)oSvData[SvWindowDataPos.ExtendedData];
                PRI_oGdKey.InitGrid((SvGridData)oEditRiskParam[SvEditRiskParamDataPos.AccountGrid], oSvData); // total risk should init at last or if required after products
                SvGridData oProductGrid = (SvGridData)oEditRiskParam[SvEditRiskParamDataPos.ProductGrid];
                PRI_oGdProduct.InitGrid(oProductGrid, oSvData);

                // Only a window that was open when the layout was saved restores its ids and
                // scroll position. A first-open window keeps the ids its caller passed.
                if (bIsUnclosedWindow)
                {
                    PRI_sAccKey = (string)oEditRiskParam[SvEditRiskParamDataPos.AccountKey];
                    PRI_sIBId = (string)oEditRiskParam[SvEditRiskParamDataPos.IB];

                    // Held in PRI_iSvScrollPos until ProcessCached has filled the rows, since
                    // scrolling an empty grid would have no effect.
                    if (oProductGrid[SvGridDataPos.ScrollPos] != null)
                        PRI_iSvScrollPos = (int)oProductGrid[SvGridDataPos.ScrollPos];
                }

                // Run again because the saved ids above may have changed the level and therefore
                // the edit mode.
                ApplyPrevilege();

                // Tree visibility and width are restored only for editable windows; CommonInit
                // hides the tree anyway in read-only mode.
                if (!PRI_bReadOnly)
                {
                    if (oEditRiskParam[SvEditRiskParamDataPos.TvVisible] != null)
                    {
                        if (!((bool)oEditRiskParam[SvEditRiskParamDataPos.TvVisible]))
                        {
                            PRI_oTvProducts.Visible = false;
                            PRI_oLblArrow.Text = ">>>";
                        }
                    }

                    // Width is restored only when it was saved, so a layout without it keeps the
                    // designer width of 198.
                    if (oEditRiskParam[SvEditRiskParamDataPos.TvWidth] != null)
                        PRI_oTvProducts.Width = (int)oEditRiskParam[SvEditRiskParamDataPos.TvWidth];
                }

                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                SetWindowParams(oSvData);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// set window text depending on lvl
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                if (!string.IsNullOrEmpty(PRI_sIBId) || !string.IsNullOrEmpty(PRI_sAccKey))
                {
                    // A null title is rebuilt as the plain name plus " - " plus the display key; a
                    // title equal to the plain name gets the suffix appended; any other title,
                    // such as a user-defined one, is left as it is.
                    if (PRI_sTitle == null)
                        PRI_sTitle = GetWindowNameCover() + " - " + GetDisplayKey();
                    else if (PRI_sTitle == GetWindowNameCover())
                        PRI_sTitle = PRI_sTitle + " - " + GetDisplayKey();
                }

                base.SetWindowText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// from account id or ib id depending on lvl
        /// </summary>
        /// <returns></returns>
        private string GetDisplayKey()
        {
            try
            {
                // IB level shows the IB id, Account level shows field 24 of the account via
                // MainFrame.getAccountField, and FCM shows the login's FCM id.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.IB:
                        return PRI_sIBId;

                    case NTSLevel.Account:
                        return MainFrame.getAccountField(PRI_sAccKey, 24);

                    default:
                        return AppMain.PUB_oLoginDetails.sFCMID;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            // Only reached after an exception, so the title gets an empty key rather than failing.
            return string.Empty;
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only the managed path releases designer components; finalizer calls skip them.
                if (disposing && (components != null))
                    components.Dispose();

                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Called again in the catch so the form is still disposed even when releasing
                // components throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// called on closing
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // Drops the pending get request, so notify is not called back on a closed form.
                if (PRI_oRequest != null) // dnt remove, mandatory
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);

                // Every subscription made in FrmLoad is undone here, so static events and stores
                // hold no reference to the closed form.
                MarketDataStore.OnProductFinished -= OnProductFinished;
                EntitlementInfo.OnEntitlementAdded -= OnEntitlementAdded;

                if (PRI_oSymFinder != null)
                {
                    PRI_oSymFinder.OnSymbolSearch -= OnSymbolSearch;
                }

                // Mirrors the switch in FrmLoad: the form leaves the notify list of the same
                // level's store it joined.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.Account:
                        AppMain.PUB_oNTSStoreAcc.RemoveFromNotifyList(this);
                        break;

                    case NTSLevel.IB:
                        AppMain.PUB_oNTSStoreIB.RemoveFromNotifyList(this);
                        break;

                    case NTSLevel.FCM:
                        AppMain.PUB_oNTSStoreFCM.RemoveFromNotifyList(this);
                        break;
                }

                base.UnSubscribeOnClose();
                // The key grid's handler comes from the designer and the product grid's from
                // InitEvents; both are removed here.
                PRI_oGdKey.KeyDown -= Grid_KeyDown;
                PRI_oGdProduct.KeyDown -= Grid_KeyDown;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Constructors

        #region Common Initialize

        /// <summary>
        /// on form load
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Grids and handlers are built first, so the store notifications that follow have
                // rows to update.
                CommonInit();

                // Joins the notify list of the store for the current level; OnGenNotify then
                // receives that store's changes.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.Account:
                        AppMain.PUB_oNTSStoreAcc.AddToNotifyList(this);
                        break;

                    case NTSLevel.IB:
                        AppMain.PUB_oNTSStoreIB.AddToNotifyList(this);
                        break;

                    case NTSLevel.FCM:
                        AppMain.PUB_oNTSStoreFCM.AddToNotifyList(this);
                        break;
                }

                // Clearing a non-custom title lets SetWindowText rebuild it with the current
                // display key.
                if (!PRI_bTitleUserDefined)
                    PRI_sTitle = null;

                // Sends the get request for the level; replies arrive in notify.
                ProcessKey();
                MarketDataStore.OnProductFinished += OnProductFinished;
                EntitlementInfo.OnEntitlementAdded += OnEntitlementAdded;

                PRI_oSymFinder = new SymbolFinder(true);
                PRI_oSymFinder.OnSymbolSearch += OnSymbolSearch;

                // Read-only windows only hide the template commands. Editable ones post the tree
                // fill so it runs after the Load handler returns.
                if (PRI_bReadOnly)
                {
                    DisableTemplates();
                }
                else
                {
                    // BeginInvoke queues the call, so the tree is filled after the form has
                    // finished loading.
                    BeginInvoke(new MethodInvoker(PopulateProduct));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// callback on symbol search, for to generate token, resp arrives at the OnGenNotify call back thru store
        /// </summary>
        /// <param name="sToken"></param>
        /// <param name="oContext"></param>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                MarketRecord oStore;

                // The context is the row passed to FindSymbol in ValidateSymbol; any other object
                // is ignored.
                if (!(oContext is CellRow oRow))
                {
                    return;
                }

                // The row may have been removed while the search ran, and then the result is
                // dropped.
                if (!PRI_oGdProduct.HeaderRows.Contains(oRow))
                {
                    return;
                }

                // A null token, or one missing from the market store, marks the row invalid, which
                // colours both cells and clears its change flag.
                if (sToken == null || !AppMain.PUB_oMarketStore.Contains(sToken, out oStore))
                {
                    MarkRowValid(oRow, false);
                    return;
                }

                ProcessSymbol(sToken, oRow);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// disable templates
        /// </summary>
        private void DisableTemplates()
        {
            try
            {
                // Visibility is captured before hiding, so the system menu is rebuilt only when
                // the menu items were visible.
                bool bUpdateMenu = PRI_oMnuRetrieveTemplate.Visible;

                PRI_oTbnSaveTemplate.Visible = false;
                PRI_oTbnRetrieveTemplate.Visible = false;
                PRI_oMnuSep5.Visible = false;
                PRI_oMnuRetrieveTemplate.Visible = false;
                PRI_oMnuSaveTemplate.Visible = false;

                if (bUpdateMenu)
                    RedoSysMenu();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// override and init grid
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                // Apply starts disabled; edits, tree adds, validated symbols and templates switch
                // it on.
                PRI_oBnApply.Enabled = false;
                InitEvents();

                AddToGrids(PRI_oGdKey);
                AddToGrids(PRI_oGdProduct);

                // Read-only mode hides the tree, its splitter and arrows, the template buttons and
                // the OK/Apply/Cancel panel.
                if (PRI_bReadOnly)
                {
                    PRI_oTvProducts.Visible = false;
                    PRI_oLblArrow.Visible = false;
                    PRI_oLblArrow2.Visible = false;
                    PRI_oSprTreeView.Visible = false;
                    PRI_oTbnSaveTemplate.Visible = false;
                    PRI_oTbnRetrieveTemplate.Visible = false;
                    PRI_oPnlControls.Visible = false;

                    // Without saved size data the form loses the tree's width. Example: the
                    // designer width of 714 minus a tree of 198 gives 516, and then SetMinWidth
                    // may widen it again.
                    if (!PRI_bIsSvSDataExists)
                    {
                        Width -= PRI_oTvProducts.Width;
                        SetMinWidth();
                    }

                    // Both grids become read-only except the first cell of the key row.
                    SetGridsToReadOnly();
                }

                base.CommonInit();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// nts to appear fully on screen
        /// </summary>
        private void SetMinWidth()
        {
            try
            {
                // Maps the settings toolbar's position into this form's client coordinates to find
                // where its right edge falls.
                Point oPt = PRI_oTbSettings.PointToScreen(PRI_oTbSettings.Location);
                oPt = PointToClient(oPt);

                // Example: with x at 332 and a toolbar 374 wide the minimum is 332 + 374 - 50 =
                // 656, so a narrower form is widened to 656.
                int iMinWidth = oPt.X + PRI_oTbSettings.Width - 50;

                if (Width < iMinWidth)
                {
                    Width = iMinWidth;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// set icons also for toolbar
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                string sImage;

                // The header image depends on the level: FCM, IB, or the account image for every
                // other level.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.FCM:
                        sImage = "Header_FCM_NoTrade_Symbols.png";
                        break;

                    case NTSLevel.IB:
                        sImage = "Header_IB_NoTrade_Symbols.png";
                        break;

                    default:
                        sImage = "Header_Account_NoTrade_Symbols.png";
                        break;
                }

                // The resource name is the embedded-resource prefix plus the chosen file name, so
                // renaming an image breaks this lookup.
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header." + sImage));

                base.LoadIcons();

                // The save and retrieve toolbar buttons use ImageIndex 8 and 9, so these two icons
                // must be added after base.LoadIcons, in this order.
                PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.save_data.ico"))); // 8
                PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico"))); // 9
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// after products and route requests are loaded into treeview node
        /// </summary>
        private void PopulateProduct()
        {
            try
            {
                // The tree is filled only once, only for editable windows, and only after the main
                // frame reports products loaded; later calls return early.
                if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
                    return;

                if (PRI_bReadOnly)
                    return;

                if (PRI_oTvProducts.Nodes.Count > 0)
                    return;

                // When products are not yet loaded nothing happens now, and OnProductFinished
                // calls back in when they are.
                if (!AppMain.PUB_oMainFrame.IsProductsLoaded())
                    return;

                // The product nodes are fetched on a pool thread, and GetClone hands them back to
                // the UI thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetClone));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private delegate void PopulateProductDel(TreeNode oNode);

        /// <summary>
        /// Runs on the UI thread through BeginInvoke, so it checks the handle, disposal and an
        /// already-filled tree again, since any of these may have changed after posting.
        /// </summary>
        private void PopulateProduct2(TreeNode oNode)
        {
            try
            {
                if (!IsHandleCreated)
                    return;

                if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
                    return;

                if (PRI_oTvProducts.Nodes.Count > 0)
                    return;

                PRI_oTvProducts.BeginUpdate();

                // Only top-level children of the fetched node whose text passes
                // EntitlementInfo.ValidateExchange are added to the tree.
                for (int i = 0; i < oNode.Nodes.Count; ++i)
                {
                    if (EntitlementInfo.ValidateExchange(oNode.Nodes[i].Text, true))
                        PRI_oTvProducts.Nodes.Add(oNode.Nodes[i]);
                }

                PRI_oTvProducts.EndUpdate();
            }
            catch (Exception e)
            {
                // Also ends the update in the catch, so the tree is not left with painting
                // suspended after an error.
                PRI_oTvProducts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// make clone of tree node
        /// </summary>
        /// <param name="oObj"></param>
        private void GetClone(object oObj)
        {
            try
            {
                // Called on the pool thread; the result is posted to PopulateProduct2, since tree
                // controls must be touched on the UI thread.
                TreeNode oNode = AppMain.PUB_oMainFrame.GetProductNodes();
                BeginInvoke(new PopulateProductDel(PopulateProduct2), new Object[] { oNode });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// to interface
        /// </summary>
        public void ProductFinished()
        {
        }

        /// <summary>
        /// for each type of route/product requests
        /// </summary>
        public void OnProductFinished()
        {
            try
            {
                // Raised for each finished route or product request; PopulateProduct returns early
                // once the tree holds nodes.
                PopulateProduct();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Common Initialize

        #region InitializeComponent

        /// <summary>
        /// Builds the designer layout: the product tree with its splitter and arrow label, a hidden
        /// account panel with the key grid, the product panel and grid, and an OK/Apply/Cancel
        /// strip. PRI_oCbEnforce stays hidden and is lent to the Status column as its editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NoTradeSymbols));
            this.PRI_oGdKey = new GridEx();
            this.PRI_oPnlProduct = new System.Windows.Forms.Panel();
            this.PRI_oNmMul = new Numeric();
            this.PRI_oNmAccBal = new Numeric();
            this.PRI_oNmLimit = new Numeric();
            this.PRI_oCbKey = new ComboBoxEx();
            this.PRI_oPnlAccount = new System.Windows.Forms.Panel();
            this.PRI_oSprTreeView = new System.Windows.Forms.Splitter();
            this.PRI_oTvProducts = new System.Windows.Forms.TreeView();
            this.PRI_oLblArrow = new LabelEx();
            this.PRI_oTbnSaveTemplate = new System.Windows.Forms.ToolBarButton();
            this.PRI_oTbnRetrieveTemplate = new System.Windows.Forms.ToolBarButton();
            this.PRI_oMnuSaveTemplate = new MenuItemEx();
            this.PRI_oMnuRetrieveTemplate = new MenuItemEx();
            this.PRI_oGdProduct = new GridEx();
            this.PRI_oSprAccount = new System.Windows.Forms.Splitter();
            this.PRI_oMnuSep5 = new MenuItemEx();
            this.PRI_oCbEnforce = new ComboBoxEx();
            this.PRI_oPnlControls = new PanelWithBorder();
            this.PRI_oBnOK = new System.Windows.Forms.Button();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oLblArrow2 = new LinkLabelEx();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdKey)).BeginInit();
            this.PRI_oPnlProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdProduct)).BeginInit();
            this.PRI_oPnlControls.SuspendLayout();
            this.SuspendLayout();
            //
            // PRI_oTbSettings
            //
            this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] { this.PRI_oTbnSaveTemplate, this.PRI_oTbnRetrieveTemplate });
            this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSettings.Size = new System.Drawing.Size(374, 42);
            //
            // PRI_oImTbButtons
            //
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            //
            // PRI_oPnlTop
            //
            this.PRI_oPnlTop.Size = new System.Drawing.Size(714, 40);
            //
            // PRI_oPnlToolbar
            //
            this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(382, 40);
            //
            // PRI_oPnlHeader
            //
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
            //
            // PRI_oMnuTool
            //
            this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSep5,
            this.PRI_oMnuSaveTemplate,
            this.PRI_oMnuRetrieveTemplate});
            //
            // PRI_oSbMain
            //
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 645);
            this.PRI_oSbMain.Size = new System.Drawing.Size(714, 22);
            //
            // PRI_oSbpText
            //
            this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpText.Width = 10;
            //
            // PRI_oLblPBO
            //
            this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 485);
            //
            // PRI_oLblTPBR
            //
            this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 484);
            //
            // PRI_oLblSearchClose
            //
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(312, 10);
            //
            // PRI_oGdKey
            //
            this.PRI_oGdKey.AttachToData = true;
            this.PRI_oGdKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdKey.ColumnMax = 0;
            this.PRI_oGdKey.ColumnZero = 0;
            this.PRI_oGdKey.CustomRowThumb = false;
            this.PRI_oGdKey.DisableSortIndication = false;
            this.PRI_oGdKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdKey.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGdKey.ForceSort = false;
            this.PRI_oGdKey.FriendlyName = "Account Settings";
            this.PRI_oGdKey.GridLineBackColor = System.Drawing.Color.White;
            this.PRI_oGdKey.GridLineColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdKey.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdKey.HzFreq = 1;
            this.PRI_oGdKey.HzLine = true;
            this.PRI_oGdKey.HzLineOffset = 0;
            this.PRI_oGdKey.ImageColumn = false;
            this.PRI_oGdKey.InterceptArrow = true;
            this.PRI_oGdKey.IsColumnEditable = false;
            this.PRI_oGdKey.IsValueRow = true;
            this.PRI_oGdKey.Location = new System.Drawing.Point(564, 17);
            this.PRI_oGdKey.ManagerRowLocation = 0;
            this.PRI_oGdKey.MidColumn = -1;
            this.PRI_oGdKey.MidValue = -1;
            this.PRI_oGdKey.Name = "PRI_oGdKey";
            this.PRI_oGdKey.RestrictColumns = false;
            this.PRI_oGdKey.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.PRI_oGdKey.ShowContextMenu = true;
            this.PRI_oGdKey.StreamHeader = false;
            this.PRI_oGdKey.StreamingOn = false;
            this.PRI_oGdKey.TabIndex = 0;
            this.PRI_oGdKey.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdKey.VtFreq = 1;
            this.PRI_oGdKey.VtLine = true;
            this.PRI_oGdKey.VtLineOffset = 0;
            this.PRI_oGdKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            //
            // PRI_oPnlProduct
            //
            this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmMul);
            this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmAccBal);
            this.PRI_oPnlProduct.Controls.Add(this.PRI_oNmLimit);
            this.PRI_oPnlProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlProduct.Location = new System.Drawing.Point(206, 131);
            this.PRI_oPnlProduct.Name = "PRI_oPnlProduct";
            this.PRI_oPnlProduct.Size = new System.Drawing.Size(508, 490);
            this.PRI_oPnlProduct.TabIndex = 2;
            //
            // PRI_oNmMul
            //
            this.PRI_oNmMul.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmMul.DecimalPlaces = 0;
            this.PRI_oNmMul.FocusOnUpDown = false;
            this.PRI_oNmMul.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmMul.FormatString = null;
            this.PRI_oNmMul.FormatText = false;
            this.PRI_oNmMul.HandleMouseEnter = false;
            this.PRI_oNmMul.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmMul.Location = new System.Drawing.Point(520, 144);
            this.PRI_oNmMul.Name = "PRI_oNmMul";
            this.PRI_oNmMul.ReadOnly = false;
            this.PRI_oNmMul.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmMul.SelectAllOnEnter = false;
            this.PRI_oNmMul.Size = new System.Drawing.Size(114, 20);
            this.PRI_oNmMul.TabIndex = 7;
            this.PRI_oNmMul.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmMul.Visible = false;
            //
            // PRI_oNmAccBal
            //
            this.PRI_oNmAccBal.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmAccBal.DecimalPlaces = 0;
            this.PRI_oNmAccBal.FocusOnUpDown = false;
            this.PRI_oNmAccBal.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmAccBal.FormatString = null;
            this.PRI_oNmAccBal.FormatText = false;
            this.PRI_oNmAccBal.HandleMouseEnter = false;
            this.PRI_oNmAccBal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmAccBal.Location = new System.Drawing.Point(516, 120);
            this.PRI_oNmAccBal.Name = "PRI_oNmAccBal";
            this.PRI_oNmAccBal.ReadOnly = false;
            this.PRI_oNmAccBal.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmAccBal.SelectAllOnEnter = false;
            this.PRI_oNmAccBal.Size = new System.Drawing.Size(114, 20);
            this.PRI_oNmAccBal.TabIndex = 5;
            this.PRI_oNmAccBal.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmAccBal.Visible = false;
            //
            // PRI_oNmLimit
            //
            this.PRI_oNmLimit.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmLimit.DecimalPlaces = 0;
            this.PRI_oNmLimit.FocusOnUpDown = false;
            this.PRI_oNmLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmLimit.FormatString = null;
            this.PRI_oNmLimit.FormatText = false;
            this.PRI_oNmLimit.HandleMouseEnter = false;
            this.PRI_oNmLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmLimit.Location = new System.Drawing.Point(514, 98);
            this.PRI_oNmLimit.Name = "PRI_oNmLimit";
            this.PRI_oNmLimit.ReadOnly = false;
            this.PRI_oNmLimit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmLimit.SelectAllOnEnter = false;
            this.PRI_oNmLimit.Size = new System.Drawing.Size(122, 20);
            this.PRI_oNmLimit.TabIndex = 1;
            this.PRI_oNmLimit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmLimit.Visible = false;
            //
            // PRI_oCbKey
            //
            this.PRI_oCbKey.AutoDropDown = true;
            this.PRI_oCbKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbKey.IsNullable = false;
            this.PRI_oCbKey.Location = new System.Drawing.Point(630, 170);
            this.PRI_oCbKey.MaxDropDownItems = 16;
            this.PRI_oCbKey.Name = "PRI_oCbKey";
            this.PRI_oCbKey.Size = new System.Drawing.Size(121, 24);
            this.PRI_oCbKey.TabIndex = 0;
            this.PRI_oCbKey.TabStop = false;
            this.PRI_oCbKey.Visible = false;
            this.PRI_oCbKey.SelectionChangeCommitted += new System.EventHandler(this.CbKeyCommitted);
            //
            // PRI_oPnlAccount
            //
            this.PRI_oPnlAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlAccount.Location = new System.Drawing.Point(206, 40);
            this.PRI_oPnlAccount.Name = "PRI_oPnlAccount";
            this.PRI_oPnlAccount.Size = new System.Drawing.Size(508, 88);
            this.PRI_oPnlAccount.TabIndex = 1;
            this.PRI_oPnlAccount.Visible = false;
            //
            // PRI_oSprTreeView
            //
            this.PRI_oSprTreeView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oSprTreeView.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oSprTreeView.Location = new System.Drawing.Point(198, 40);
            this.PRI_oSprTreeView.Name = "PRI_oSprTreeView";
            this.PRI_oSprTreeView.Size = new System.Drawing.Size(3, 605);
            this.PRI_oSprTreeView.TabIndex = 24;
            this.PRI_oSprTreeView.TabStop = false;
            //
            // PRI_oTvProducts
            //
            this.PRI_oTvProducts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTvProducts.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oTvProducts.HideSelection = false;
            this.PRI_oTvProducts.Indent = 19;
            this.PRI_oTvProducts.Location = new System.Drawing.Point(0, 40);
            this.PRI_oTvProducts.Name = "PRI_oTvProducts";
            this.PRI_oTvProducts.Size = new System.Drawing.Size(198, 605);
            this.PRI_oTvProducts.TabIndex = 0;
            this.PRI_oTvProducts.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TvAfterExpand);
            this.PRI_oTvProducts.DoubleClick += new System.EventHandler(this.TvProductsDoubleClick);
            //
            // PRI_oLblArrow
            //
            this.PRI_oLblArrow.Cursor = System.Windows.Forms.Cursors.PanWest;
            this.PRI_oLblArrow.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oLblArrow.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblArrow.Location = new System.Drawing.Point(201, 40);
            this.PRI_oLblArrow.Name = "PRI_oLblArrow";
            this.PRI_oLblArrow.Size = new System.Drawing.Size(5, 605);
            this.PRI_oLblArrow.TabIndex = 25;
            this.PRI_oLblArrow.Text = "<<<";
            this.PRI_oLblArrow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblArrow.Visible = false;
            this.PRI_oLblArrow.Click += new System.EventHandler(this.LblArrowClick);
            //
            // PRI_oTbnSaveTemplate
            //
            this.PRI_oTbnSaveTemplate.ImageIndex = 8;
            this.PRI_oTbnSaveTemplate.Name = "PRI_oTbnSaveTemplate";
            this.PRI_oTbnSaveTemplate.ToolTipText = "Save Template";
            //
            // PRI_oTbnRetrieveTemplate
            //
            this.PRI_oTbnRetrieveTemplate.ImageIndex = 9;
            this.PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
            this.PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";
            //
            // PRI_oMnuSaveTemplate
            //
            this.PRI_oMnuSaveTemplate.AccessibleDescription = null;
            this.PRI_oMnuSaveTemplate.Index = 12;
            this.PRI_oMnuSaveTemplate.Text = "&Save Template";
            this.PRI_oMnuSaveTemplate.Click += new System.EventHandler(this.MnuSaveRMSTemplateClick);
            //
            // PRI_oMnuRetrieveTemplate
            //
            this.PRI_oMnuRetrieveTemplate.AccessibleDescription = null;
            this.PRI_oMnuRetrieveTemplate.Index = 13;
            this.PRI_oMnuRetrieveTemplate.Text = "&Retrieve Template";
            this.PRI_oMnuRetrieveTemplate.Click += new System.EventHandler(this.MnuRetrieveTemplateClick);
            //
            // PRI_oGdProduct
            //
            this.PRI_oGdProduct.AttachToData = true;
            this.PRI_oGdProduct.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdProduct.ColumnMax = 0;
            this.PRI_oGdProduct.ColumnZero = 0;
            this.PRI_oGdProduct.CustomRowThumb = false;
            this.PRI_oGdProduct.DisableSortIndication = false;
            this.PRI_oGdProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGdProduct.ForceSort = false;
            this.PRI_oGdProduct.FriendlyName = "Product Settings";
            this.PRI_oGdProduct.GridLineBackColor = System.Drawing.Color.White;
            this.PRI_oGdProduct.GridLineColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdProduct.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdProduct.HzFreq = 1;
            this.PRI_oGdProduct.HzLine = true;
            this.PRI_oGdProduct.HzLineOffset = 0;
            this.PRI_oGdProduct.ImageColumn = false;
            this.PRI_oGdProduct.InterceptArrow = true;
            this.PRI_oGdProduct.IsColumnEditable = false;
            this.PRI_oGdProduct.IsValueRow = true;
            this.PRI_oGdProduct.Location = new System.Drawing.Point(677, 17);
            this.PRI_oGdProduct.ManagerRowLocation = 0;
            this.PRI_oGdProduct.MidColumn = -1;
            this.PRI_oGdProduct.MidValue = -1;
            this.PRI_oGdProduct.Name = "PRI_oGdProduct";
            this.PRI_oGdProduct.RestrictColumns = false;
            this.PRI_oGdProduct.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGdProduct.ShowContextMenu = true;
            this.PRI_oGdProduct.StreamHeader = false;
            this.PRI_oGdProduct.StreamingOn = false;
            this.PRI_oGdProduct.TabIndex = 1;
            this.PRI_oGdProduct.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdProduct.VtFreq = 1;
            this.PRI_oGdProduct.VtLine = true;
            this.PRI_oGdProduct.VtLineOffset = 0;
            //
            // PRI_oSprAccount
            //
            this.PRI_oSprAccount.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oSprAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oSprAccount.Location = new System.Drawing.Point(206, 128);
            this.PRI_oSprAccount.Name = "PRI_oSprAccount";
            this.PRI_oSprAccount.Size = new System.Drawing.Size(508, 3);
            this.PRI_oSprAccount.TabIndex = 26;
            this.PRI_oSprAccount.TabStop = false;
            this.PRI_oSprAccount.Visible = false;
            //
            // PRI_oMnuSep5
            //
            this.PRI_oMnuSep5.AccessibleDescription = null;
            this.PRI_oMnuSep5.Index = 11;
            this.PRI_oMnuSep5.Text = "-";
            //
            // PRI_oCbEnforce
            //
            this.PRI_oCbEnforce.AutoDropDown = true;
            this.PRI_oCbEnforce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbEnforce.IsNullable = false;
            this.PRI_oCbEnforce.Location = new System.Drawing.Point(628, 204);
            this.PRI_oCbEnforce.MaxDropDownItems = 16;
            this.PRI_oCbEnforce.Name = "PRI_oCbEnforce";
            this.PRI_oCbEnforce.Size = new System.Drawing.Size(121, 24);
            this.PRI_oCbEnforce.TabIndex = 82;
            this.PRI_oCbEnforce.TabStop = false;
            this.PRI_oCbEnforce.Visible = false;
            //
            // PRI_oPnlControls
            //
            this.PRI_oPnlControls.Angle = 90;
            this.PRI_oPnlControls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlControls.BellShape = false;
            this.PRI_oPnlControls.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnOK);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnApply);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnCancel);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblArrow2);
            this.PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlControls.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlControls.GradientColor2 = System.Drawing.SystemColors.Control;
            this.PRI_oPnlControls.Location = new System.Drawing.Point(206, 621);
            this.PRI_oPnlControls.ManualRepaint = false;
            this.PRI_oPnlControls.Name = "PRI_oPnlControls";
            this.PRI_oPnlControls.Size = new System.Drawing.Size(508, 24);
            this.PRI_oPnlControls.TabIndex = 83;
            //
            // PRI_oBnOK
            //
            this.PRI_oBnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnOK.Location = new System.Drawing.Point(388, 2);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Size = new System.Drawing.Size(58, 20);
            this.PRI_oBnOK.TabIndex = 1;
            this.PRI_oBnOK.Text = "&OK";
            this.PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
            //
            // PRI_oBnApply
            //
            this.PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnApply.Location = new System.Drawing.Point(448, 2);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(58, 20);
            this.PRI_oBnApply.TabIndex = 0;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            //
            // PRI_oBnCancel
            //
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(328, 2);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(58, 20);
            this.PRI_oBnCancel.TabIndex = 2;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            //
            // PRI_oLblArrow2
            //
            this.PRI_oLblArrow2.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblArrow2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblArrow2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblArrow2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblArrow2.Location = new System.Drawing.Point(3, 4);
            this.PRI_oLblArrow2.Name = "PRI_oLblArrow2";
            this.PRI_oLblArrow2.ShowFocusRect = true;
            this.PRI_oLblArrow2.Size = new System.Drawing.Size(22, 15);
            this.PRI_oLblArrow2.TabIndex = 8;
            this.PRI_oLblArrow2.TabStop = true;
            this.PRI_oLblArrow2.Text = "<<";
            this.PRI_oLblArrow2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblArrow2.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblArrow2.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblArrowEnterPressed);
            this.PRI_oLblArrow2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblArrowMouseUp);
            //
            // NoTradeSymbols
            //
            this.ClientSize = new System.Drawing.Size(714, 689);
            this.Controls.Add(this.PRI_oCbEnforce);
            this.Controls.Add(this.PRI_oPnlProduct);
            this.Controls.Add(this.PRI_oPnlControls);
            this.Controls.Add(this.PRI_oSprAccount);
            this.Controls.Add(this.PRI_oPnlAccount);
            this.Controls.Add(this.PRI_oLblArrow);
            this.Controls.Add(this.PRI_oSprTreeView);
            this.Controls.Add(this.PRI_oTvProducts);
            this.Controls.Add(this.PRI_oCbKey);
            this.Header = true;
            this.Name = "NoTradeSymbols";
            this.Text = "No Trade Symbols";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oCbKey, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oTvProducts, 0);
            this.Controls.SetChildIndex(this.PRI_oSprTreeView, 0);
            this.Controls.SetChildIndex(this.PRI_oLblArrow, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlAccount, 0);
            this.Controls.SetChildIndex(this.PRI_oSprAccount, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlProduct, 0);
            this.Controls.SetChildIndex(this.PRI_oCbEnforce, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdKey)).EndInit();
            this.PRI_oPnlProduct.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdProduct)).EndInit();
            this.PRI_oPnlControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion InitializeComponent

        #region Menu & Common Event Handlers

        /// <summary>
        /// on selecting language
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                // Localizes the tool menu, which includes the three template entries added in
                // InitializeComponent, before the base localization runs.
                Phoenix.LocalizeMenu(PRI_oMnuTool);

                base.OnSelectLanguage();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// after config win
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                // The key row takes the account colour from global options, so a change in the
                // settings window shows here at once.
                if (PRI_oGdKey.HeaderRows.Count > 0)
                    PRI_oGdKey.HeaderRows[0].BackColor = AppMain.PUB_oGlobalOptions.AccountColor;

                base.UpdateSettings();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for interface
        /// </summary>
        /// <returns></returns>
        public SvData GetExtendedData() // normally called from form_closing
        {
            try
            {
                // Fills the same positions that ApplyWindowData reads back, so the grids, ids and
                // tree state come back when the layout is restored.
                SvEditRiskParamData oEditRiskParam = new SvEditRiskParamData();
                oEditRiskParam[SvEditRiskParamDataPos.AccountGrid] = MainFrame.GetSvGridData(PRI_oGdKey);
                oEditRiskParam[SvEditRiskParamDataPos.ProductGrid] = MainFrame.GetSvGridData(PRI_oGdProduct);
                oEditRiskParam[SvEditRiskParamDataPos.IB] = PRI_sIBId;
                oEditRiskParam[SvEditRiskParamDataPos.AccountKey] = PRI_sAccKey;
                oEditRiskParam[SvEditRiskParamDataPos.TvVisible] = PRI_oTvProducts.Visible;
                oEditRiskParam[SvEditRiskParamDataPos.TvWidth] = PRI_oTvProducts.Width;
                return oEditRiskParam;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Null on failure, so the caller gets no extended data rather than a partial one.
                return null;
            }
        }

        #endregion Menu & Common Event Handlers

        #region INotification for PRI_oRequest

        /// <summary>
        /// show message on the main frame thread
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="oIcon"></param>
        public static void ShowMessage(string sMessage, MessageBoxIcon oIcon)
        {
            try
            {
                // notify may run off the UI thread, so the message is re-posted to the main
                // frame's thread before it is shown.
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, MessageBoxIcon>(ShowMessage), new object[] { sMessage, oIcon });
                    return;
                }

                AppMain.pMessage(sMessage, oIcon);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for errors and success
        /// </summary>
        /// <param name="oOMReq"></param>
        /// <param name="oMnm"></param>
        /// <param name="oContext"></param>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sError;
                // The result is 0 for an error reply, -1 for the final reply, and anything else
                // for a data reply.
                int iNotifyResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);

                if (iNotifyResult == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    // Field 32766 holds the server's error text, which is compared below with the
                    // bad-input and unknown-request strings.
                    string sErrText = oMnm.OMgetDataString(32766, 0);

                    // Checks run in order: read-only user, then a "permission denied" error, then
                    // unsupported requests, and otherwise the raw error text is shown.
                    if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                    {
                        ShowMessage("Read Only User", MessageBoxIcon.Warning);
                    }
                    else if (sError.Contains("permission denied"))
                    {
                        ShowMessage("Permission Denied", MessageBoxIcon.Warning);
                    }
                    else if (sErrText == StringTable.BAD_INPUT || sErrText == StringTable.UNKNOWN_REQUEST)
                    {
                        ShowMessage("Not supported.", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowMessage(sError, MessageBoxIcon.Error);
                    }

                    return;
                }

                if (iNotifyResult == -1)
                {
                    // The request is finished, so it is removed before the cached keys are turned
                    // into rows.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    // The context is the string given to putINTRequest by the GetNTS methods.
                    string sType = (string)oContext;

                    if (sType == "gui_get_rms_products_all")
                    {
                        ProcessCached();
                    }

                    return;
                }

                string sRepType = (string)oContext;

                // Data replies are stored only while the window handle exists, and rows are built
                // later by ProcessCached.
                if (sRepType == "gui_get_rms_products_all" && IsHandleCreated)
                {
                    UpdateSymbolSettings(oMnm);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// when all reps arrive
        /// </summary>
        private void ProcessCached()
        {
            try
            {
                // The final reply may arrive on another thread, so the work is re-posted to the
                // form's UI thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(ProcessCached));
                    return;
                }

                if (!IsHandleCreated)
                    return;

                // Rows are built without per-row sorting (bSort false) and sorted once afterwards,
                // which avoids a re-sort for each reply.
                for (int i = 0; i < PRI_oCached.Count; ++i)
                {
                    UpdateSymbols(PRI_oCached[i], false, false);
                }

                SetSortDirection();

                // No cached keys means the server returned nothing, so the info text says no
                // symbols are configured.
                if (PRI_oCached.Count > 0)
                    InfoText = null;
                else
                    InfoText = "No symbols configured.";

                PRI_oCached.Clear();

                // A saved scroll position is applied only once and then reset to -1, so later
                // refreshes start at the top row.
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll(); // needed even in empty cached
                    PRI_iSvScrollPos = -1;
                }
                else
                {
                    if (PRI_oGdProduct.HeaderRows.Count > 0)
                        PRI_oGdProduct.HeaderRows[0].BringIntoView();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// called for each rep, emoritably in async
        /// </summary>
        /// <param name="oMnm"></param>
        public void UpdateSymbolSettings(OMNM oMnm)
        {
            try
            {
                // Stores one data reply: builds the level key and the symbol token, merges the
                // reply's fields into the store record, and caches the store key.
                NoTradeSymbolRecord oUdPri;
                NoTradeSymbolStore oStore;
                string sKey, sToken, sSymbol, sExchange, sAccKey;
                int[,] iFields = NoTradeSymbolStore.PUB_iFieldMapRR;

                // The key follows the level: Account uses AppMain.GenerateAccKey, IB joins fields
                // 54013 and 54014, and FCM uses field 54013 alone.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.Account:
                        oStore = AppMain.PUB_oNTSStoreAcc;
                        sKey = AppMain.GenerateAccKey(oMnm);
                        break;

                    case NTSLevel.IB:
                        oStore = AppMain.PUB_oNTSStoreIB;
                        sKey = oMnm.OMgetDataString(54013, 0) + oMnm.OMgetDataString(54014, 0);
                        break;

                    default:
                        oStore = AppMain.PUB_oNTSStoreFCM;
                        sKey = oMnm.OMgetDataString(54013, 0);
                        break;
                }

                // Fields 10100 and 10101 are joined into the token that identifies the symbol
                // within the level key.
                sSymbol = oMnm.OMgetDataString(10100, 0);
                sExchange = oMnm.OMgetDataString(10101, 0);

                sToken = AppMain.generateToken(sSymbol, sExchange);

                // The store key is the level key followed by the token; for example level key "K"
                // and token "T" give "KT".
                sAccKey = sKey + sToken;

                // An existing record is reused, so any field this reply lacks keeps its earlier
                // value.
                if (!oStore.Contains(sAccKey, out oUdPri))
                    oUdPri = new NoTradeSymbolRecord();

                // When field 54008 is present, record field 5 takes the level key built above.
                if (oMnm.OMgetFieldCount(54008) > 0)
                {
                    oUdPri.Set(5, sKey);
                }

                // Each row of the map pairs a record index [i,0] with a message field [i,1]; only
                // fields present in the reply are copied.
                int iLoop = iFields.GetLength(0);

                // assign values from mnm
                for (int i = 0; i < iLoop; ++i)
                {
                    if (oMnm.OMgetFieldCount(iFields[i, 1]) > 0)
                        oUdPri.Set(iFields[i, 0], oMnm.OMgetDataString(iFields[i, 1], 0));
                }

                // The record goes into the store here, and its key is cached until the final reply
                // triggers ProcessCached.
                oStore.AddSilent(sAccKey, oUdPri);
                PRI_oCached.Add(sAccKey);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion INotification for PRI_oRequest

        #region Misc

        /// <summary>
        /// customize grid for required columns
        /// </summary>
        private void InitGrid()
        {
            try
            {
                // Column order matters elsewhere: on the product grid, cell 0 is Symbol, cell 1
                // Exchange and column 2 Status, and other code addresses them by index.
                ColumnEx oColumn;

                ColumnManagerRow oMgrAcc = new MgrRow();
                PRI_oGdKey.FixedHeaderRows.Add(oMgrAcc);
                oColumn = new ColumnEx("FCM");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.Width = 160; // to ocupy full space
                // CompareString makes sorting compare the cell values as strings.
                oColumn.DataComparer = new CompareString();
                PRI_oGdKey.Columns.Add(oColumn);

                ColumnManagerRow oMgr = new MgrRow();
                PRI_oGdProduct.FixedHeaderRows.Add(oMgr);
                oColumn = new ColumnEx("Symbol");
                oColumn.Width = 120;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                PRI_oGdProduct.Columns.Add(oColumn);

                oColumn = new ColumnEx("Exchange");
                oColumn.Width = 120;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.DataComparer = new CompareString();
                PRI_oGdProduct.Columns.Add(oColumn);

                oColumn = new ColumnEx("Status");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.Width = 120;
                oColumn.DataComparer = new CompareString();
                PRI_oGdProduct.Columns.Add(oColumn);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for future, there was a column addition
        /// </summary>
        private void UpgradeColumns()
        {
        }

        /// <summary>
        /// Clear column type and column
        /// </summary>
        /// <param name="oGd"></param>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                // Header rows go before columns, so the column manager row does not outlive the
                // columns it shows.
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// initialize nms props/validation
        /// </summary>
        private void InitNms()
        {
            try
            {
                // Sets the ranges of the hidden numeric controls: limits and balances 0 to
                // 999999999999, and the multiplier at least 1.
                PRI_oNmLimit.Nm.Maximum = 999999999999;
                PRI_oNmLimit.Nm.Minimum = 0;

                PRI_oNmAccBal.Nm.DecimalPlaces = 2;
                PRI_oNmAccBal.Nm.Maximum = 999999999999;
                PRI_oNmAccBal.Nm.Minimum = 0;

                PRI_oNmMul.Nm.DecimalPlaces = 2;
                PRI_oNmMul.Nm.Maximum = 999999999999;
                PRI_oNmMul.Nm.Minimum = 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// called on first time or at saved data setup failure
        /// </summary>
        private void InitEvents()
        {
            try
            {
                // If either grid came back from saved data without columns, both are cleared and
                // rebuilt, so the index-based cell access elsewhere holds.
                if (PRI_oGdKey.Columns.Count == 0 || PRI_oGdProduct.Columns.Count == 0)
                {
                    PRI_oGdKey.FixedHeaderRows.Clear();
                    PRI_oGdKey.Columns.Clear();
                    PRI_oGdProduct.FixedHeaderRows.Clear();
                    PRI_oGdProduct.Columns.Clear();

                    InitGrid();

                    // The product header row is 30 high when the columns are rebuilt.
                    if (PRI_oGdProduct.FixedHeaderRows.Count > 0)
                        PRI_oGdProduct.FixedHeaderRows[0].Height = 30;
                }

                UpgradeColumns();
                InitNms();

                SetRowThumb(PRI_oGdKey);
                SetRowThumb(PRI_oGdProduct);

                // The key grid holds one value row, coloured and wired by ApplyEventsForKey.
                ValueRow oValueRow = new CustomValueRow();
                oValueRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                PRI_oGdKey.HeaderRows.Add(oValueRow);
                ApplyEventsForKey(oValueRow);

                // The first cell shows the IB id or account field only at IB or Account level; at
                // FCM level it is left unset.
                if (!string.IsNullOrEmpty(PRI_sIBId) || !string.IsNullOrEmpty(PRI_sAccKey))
                {
                    oValueRow.Cells[0].Value = GetDisplayKey();
                }

                SetCellEditors(oValueRow);

                // The product grid's KeyDown is wired here; the key grid's comes from the
                // designer.
                PRI_oGdProduct.KeyDown += new KeyEventHandler(Grid_KeyDown);

                // Editable windows get one blank entry row at the bottom of the product grid;
                // symbols typed into it are validated and a new blank row follows.
                if (!PRI_bReadOnly)
                {
                    if (!PRI_oGdProduct.ReadOnly)
                    {
                        oValueRow = new CustomValueRow();
                        PRI_oGdProduct.HeaderRows.Add(oValueRow);
                        ApplyEventsForProduct(oValueRow);
                        oValueRow.EndEdit();
                    }
                }

                PRI_oGdKey.Init();
                PRI_oGdProduct.Init();

                // Without saved data the product grid starts without grid lines.
                if (!PRI_bIsSvSDataExists)
                {
                    PRI_oGdProduct.VtLine = false;
                    PRI_oGdProduct.HzLine = false;
                }

                ChangeDefaults();

                // The key grid sits in the account panel, which stays hidden, while the product
                // grid fills the product panel.
                PRI_oPnlAccount.Controls.Add(PRI_oGdKey);
                PRI_oPnlAccount.Visible = false;

                PRI_oPnlProduct.Controls.Add(PRI_oGdProduct);
                PRI_oGdProduct.BringToFront();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// dropdown for controls
        /// </summary>
        /// <param name="oRow"></param>
        private void SetCellEditors(CellRow oRow)
        {
            try
            {
                // The Status column (index 2) edits through the hidden PRI_oCbEnforce, whose items
                // are "Enabled" and "Disabled" from PopulateTypes.
                if (PRI_oGdProduct.Columns.Count > 2)
                    PRI_oGdProduct.Columns[2].CellEditor = new CustomEditor(PRI_oCbEnforce.GetCellEditor(), "Text", true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// as the name
        /// </summary>
        private void SetGridsToReadOnly()
        {
            try
            {
                // Both grids become read-only, but the key row's first cell stays editable.
                CellRow oRow = null;

                PRI_oGdKey.ReadOnly = true;
                PRI_oGdProduct.ReadOnly = true;

                if (PRI_oGdKey.HeaderRows.Count > 0)
                    oRow = PRI_oGdKey.HeaderRows[0] as CellRow;

                if (oRow != null)
                {
                    oRow.Cells[0].ReadOnly = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// remove existing if any and readd event handlers
        /// </summary>
        /// <param name="oRow"></param>
        private void ApplyEventsForKey(CellRow oRow)
        {
            try
            {
                // The row is sized, coloured and made current before the read-only check, so
                // read-only windows look the same.
                oRow.MinHeight = 25;

                oRow.BackColor = AppMain.PUB_oGlobalOptions.AccountColor;

                if (oRow.Cells.Count > 0)
                {
                    PRI_oGdKey.CurrentCell = oRow.Cells[0];
                }

                // Read-only windows get no edit handlers on the key row.
                if (PRI_bReadOnly)
                    return;

                // disable cell
                foreach (Cell oCell in oRow.Cells)
                {
                    // Named exposure and buying-power cells are locked and greyed, "Symbol" is
                    // left alone, and every other cell gets default-filling and limit handlers.
                    switch (oCell.FieldName)
                    {
                        case "Symbol":
                            break;

                        case "Buy Exposure":
                        case "Sell Exposure":
                        case "Working Buy Qty":
                        case "Working Sell Qty":
                        case "Reserved Buying Power":
                        case "Used Buying Power":
                        case "Available Buying Power":
                            SetReadOnly(oCell);
                            break;

                        default:
                            {
                                oCell.EnteringEdit += new EnteringEditEventHandler(oCell_EnteringEdit);
                                oCell.LeavingEdit += new LeavingEditEventHandler(oLimit_LeavingEdit);
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// remove existing if any and readd event handlers
        /// </summary>
        /// <param name="oRow"></param>
        private void ApplyEventsForProduct(CellRow oRow)
        {
            try
            {
                // Product rows start light steel blue, the colour used for Enabled; UpdateSymbols
                // and the Status handlers recolour them.
                oRow.MinHeight = 21;
                oRow.BackColor = Color.LightSteelBlue;

                if (PRI_bReadOnly)
                    return;

                // A grid that is read-only through its own setting also gets no handlers.
                if (PRI_oGdProduct.ReadOnly)
                    return;

                // fill only one of the cell at a time other cell will be filled automatically
                foreach (Cell oCell in oRow.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        // Symbol and Exchange cells are validated on leaving edit and removed when
                        // left empty; other cells, such as Status, go through oLimit_LeavingEdit.
                        case "Exchange":
                        case "Symbol":
                            oCell.LeavingEdit += new LeavingEditEventHandler(oSymbol_LeavingEdit);
                            oCell.EditLeft += new EditLeftEventHandler(oSymbol_EditLeft);
                            break;

                        default:
                            oCell.LeavingEdit += new LeavingEditEventHandler(oLimit_LeavingEdit);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// if cell is left blank, set to a default value - only for limits
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                // An empty cell of a named field opens with a default in its editor; for example
                // an empty "Sell Short Factor" starts at "1.25".
                Cell oCell = (Cell)oSender;

                switch (oCell.FieldName)
                {
                    case "Buying Power Multiplier":
                        if (MainFrame.IsEmpty(oCell.Value))
                            oArgs.CellEditor.SetControlValue("4.00", null);
                        break;

                    case "Pattern Day Trader Threshold":
                        if (MainFrame.IsEmpty(oCell.Value))
                            oArgs.CellEditor.SetControlValue("25000", null);
                        break;

                    case "Buy Long Factor":
                        if (MainFrame.IsEmpty(oCell.Value))
                            oArgs.CellEditor.SetControlValue("1.00", null);
                        break;

                    case "Sell Short Factor":
                        if (MainFrame.IsEmpty(oCell.Value))
                            oArgs.CellEditor.SetControlValue("1.25", null);
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// search for heeader row and retrive index - for msg options
        /// </summary>
        /// <param name="oRow"></param>
        /// <returns></returns>
        private int GetIndex(Row oRow)
        {
            try
            {
                // Compares row references, so the index is the row's position among header rows,
                // or -1 when the row is not in the product grid.
                for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; ++i)
                {
                    if (PRI_oGdProduct.HeaderRows[i] == oRow)
                        return i;
                }

                return -1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return -1;
        }

        /// <summary>
        /// populatewithaccounts for combo boxex
        /// </summary>
        private void PopulateKeys()
        {
            try
            {
                // Keys from the FCM store go through the sorted list, so the combo is sorted
                // without duplicates; for example "B", "A", "B" gives A, B.
                string[] sKeys = AppMain.PUB_oFCMStore.GetKeys();

                PRI_oCbKey.Items.Clear();

                for (int i = 0; i < sKeys.Length; ++i)
                {
                    // The indexer adds a missing key or overwrites an existing one, so a duplicate
                    // does not throw as SortedList.Add would.
                    PRI_oKeyData[sKeys[i]] = null;
                }

                for (int i = 0; i < PRI_oKeyData.Count; ++i)
                {
                    PRI_oCbKey.Items.Add(PRI_oKeyData.GetKey(i));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// populate types for combo boxes
        /// </summary>
        private void PopulateTypes()
        {
            try
            {
                // These two strings are the only Status values; oLimit_LeavingEdit and
                // RetrieveTemplate colour rows by comparing with "Enabled".
                PRI_oCbEnforce.Items.Clear();
                PRI_oCbEnforce.Items.Add("Enabled");
                PRI_oCbEnforce.Items.Add("Disabled");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Misc

        #region RR Set and Get Methods

        /// <summary>
        /// send set request for account
        /// </summary>
        private void SetKeyLevel()
        {
            try
            {
                // Sends the key row through SilentRRStub only when its first cell's Tag is true.
                if (PRI_oGdKey.HeaderRows.Count == 0)
                    return;

                CellRow oRow = PRI_oGdKey.HeaderRows[0] as CellRow;

                if (oRow == null)
                    return;

                if (oRow.Cells[0].Tag is bool && (bool)oRow.Cells[0].Tag)
                {
                    SilentRRStub.UpdateFCMLimits(oRow);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// returns 0 for empty cells
        /// </summary>
        /// <param name="oCell"></param>
        /// <returns></returns>
        private string GetData(Cell oCell)
        {
            try
            {
                // A read-only cell gives "0"; a non-empty string is returned as is; otherwise the
                // default of a Numeric editor is returned, and any other editor gives "0".
                if (oCell.ReadOnly)
                    return "0";

                if (oCell.Value is string sData && !MainFrame.IsEmpty(sData))
                    return sData;

                // empty
                if (oCell.CellEditor.Control is Numeric oNm)
                    return oNm.DefaultValue;
                else
                    return "0";
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return "0";
        }

        /// <summary>
        /// returns empty for empty cells
        /// </summary>
        /// <param name="oCell"></param>
        /// <returns></returns>
        private string GetDataElseEmpty(Cell oCell)
        {
            try
            {
                // Same checks as GetData, but every empty or read-only case gives an empty string.
                if (oCell.ReadOnly)
                    return string.Empty;

                if (oCell.Value is string sData && !MainFrame.IsEmpty(sData))
                    return sData;

                return string.Empty;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// send set request for product
        /// </summary>
        private void SetProductLevel()
        {
            try
            {
                CellRow oRow;
                Cell oCell;

                // A row is sent only when its first cell has Tag true and a non-empty value; the
                // blank entry row and rows marked invalid are skipped.
                for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; ++i)
                {
                    oRow = (CellRow)PRI_oGdProduct.HeaderRows[i];
                    oCell = oRow.Cells[0];

                    // bool - value changed, !empty - updation or insertion
                    if (oCell.Tag is bool && (bool)oCell.Tag && !MainFrame.IsEmpty(oCell.Value))
                    {
                        // IB sends with the IB id and Account with the account key, and any other
                        // level uses the FCM call.
                        switch (PRI_oNTSLevel)
                        {
                            case NTSLevel.IB:
                                CommonRRStub.UpdateNTSIB(PRI_sIBId, oRow);
                                break;

                            case NTSLevel.Account:
                                CommonRRStub.UpdateNTSAcc(PRI_sAccKey, oRow);
                                break;

                            default:
                                CommonRRStub.UpdateNTSFCM(oRow);
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// apply settings
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                // Changed rows are sent first, then the key row's change flag and the first
                // product row's flag are set back to false.
                SetProductLevel();

                ((CellRow)PRI_oGdKey.HeaderRows[0]).Cells[0].Tag = false;
                CellRow oRow;

                for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; ++i)
                {
                    oRow = (CellRow)PRI_oGdProduct.HeaderRows[0]; // intentially header rows 0
                    oRow.Cells[0].Tag = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// get request for fcm
        /// </summary>
        public void GetNTSFCM()
        {
            try
            {
                // Asks for the FCM list with field 54013 set to the login's FCM id. The context
                // string routes replies in notify, and the request is kept in PRI_oRequest for
                // removal on close.
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "get_no_trade_fcm";
                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, "gui_get_rms_products_all", out PRI_oRequest);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// get rr for ib
        /// </summary>
        public void GetNTSIB()
        {
            try
            {
                // Without an IB id no request is sent and the grid stays empty.
                if (string.IsNullOrEmpty(PRI_sIBId))
                    return;

                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "get_no_trade_ib";
                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54014;
                oParams.PUB_sValue = PRI_sIBId;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, "gui_get_rms_products_all", out PRI_oRequest);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// get rr for account
        /// </summary>
        public void GetNTSAccount()
        {
            try
            {
                if (string.IsNullOrEmpty(PRI_sAccKey))
                    return;

                // The account must be in the account store; its values 6 and 24 are sent as fields
                // 54014 and 54008 next to the FCM id.
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out AccountRecord oAccData))
                    return;

                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "get_no_trade_account";
                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54014;
                oParams.PUB_sValue = oAccData.Get(6);
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54008;
                oParams.PUB_sValue = oAccData.Get(24);
                oReqInfo.PUB_oRequestParams.Add(oParams);
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, "gui_get_rms_products_all", out PRI_oRequest);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// process for key while refreshing
        /// </summary>
        private void ProcessKey()
        {
            try
            {
                // Picks the get request for the current level, as in FrmLoad and RefreshAllData.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.Account:
                        GetNTSAccount();
                        break;

                    case NTSLevel.IB:
                        GetNTSIB();
                        break;

                    default:
                        GetNTSFCM();
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion RR Set and Get Methods

        #region Misc Handlers

        /// <summary>
        /// reset backcolor
        /// </summary>
        /// <param name="oCell"></param>
        private void SetReadOnly(Cell oCell)
        {
            try
            {
                // Runs only once per cell, so a cell already read-only keeps its current colour.
                if (!oCell.ReadOnly)
                {
                    oCell.ReadOnly = true;
                    oCell.BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// show/hide treeview on arrow click
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void LblArrowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Shows or hides the tree, sets the arrow text to match, and repositions the
                // columns for the new width.
                if (!PRI_oTvProducts.Visible)
                {
                    PRI_oTvProducts.Visible = true;
                    PRI_oLblArrow.Text = "<<<";
                    RepositionColumns();
                }
                else
                {
                    PRI_oTvProducts.Visible = false;
                    PRI_oLblArrow.Text = ">>>";
                    RepositionColumns();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// automatic after expanding the first node of tree card[so that nx time dnt require the same click agn]
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TvAfterExpand(object oSender, TreeViewEventArgs oArgs)
        {
            try
            {
                if (oArgs.Node == null)
                    return;

                // A top-level node with a single child expands its whole subtree in one step.
                if (MainFrame.NodeLevel(oArgs.Node) == 0 && oArgs.Node.Nodes.Count == 1)
                {
                    oArgs.Node.ExpandAll();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// generate template for exch node or double click on any symbol from tree
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TvProductsDoubleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTvProducts.SelectedNode != null)
                {
                    // && binds tighter than ||: a level-1 node other than "All Products", or any
                    // level-2 node, is accepted, and its Tag holds the token.
                    if (MainFrame.NodeLevel(PRI_oTvProducts.SelectedNode) == 1 && PRI_oTvProducts.SelectedNode.Text != "All Products" || MainFrame.NodeLevel(PRI_oTvProducts.SelectedNode) == 2)
                    {
                        if (PRI_oTvProducts.SelectedNode.Tag != null)
                        {
                            TryAddContractToGridFromProduct(PRI_oTvProducts.SelectedNode.Tag.ToString());
                        }
                        else
                        {
                            AppMain.pMessage("Select a token");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// add product
        /// </summary>
        /// <param name="sToken"></param>
        private void TryAddContractToGridFromProduct(string sToken)
        {
            try
            {
                // Uses only the last product row, the blank entry row, and does nothing once both
                // its symbol and exchange are filled.
                if (PRI_oGdProduct.ReadOnly)
                    return;

                CellRow oRow = null;

                if (PRI_oGdProduct.HeaderRows.Count > 0)
                    oRow = PRI_oGdProduct.HeaderRows[PRI_oGdProduct.HeaderRows.Count - 1] as CellRow;
                else
                    return;

                if (!string.IsNullOrEmpty(oRow.Cells[0].Value as string) && !string.IsNullOrEmpty(oRow.Cells[1].Value as string))
                {
                    return;
                }

                if (!AppMain.PUB_oProductStore.Contains(sToken, out ProductRecord oProd))
                {
                    return;
                }

                // Product record values 1 and 0 give the symbol and exchange that are then
                // validated like typed input.
                string sSymbol = oProd.Get(1);
                string sExchange = oProd.Get(0);

                TryAddSymbolToGrid(sSymbol, sExchange, oRow);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// backup method
        /// </summary>
        /// <param name="sToken"></param>
        /// <param name="sSymbol"></param>
        /// <param name="sExchange"></param>
        private void AddContractToGrid(string sToken, string sSymbol, string sExchange)
        {
            try
            {
                // Fills the last row, or a new row when the last row already holds a value, with
                // Status "Enabled" and the change flag set, then adds a new blank entry row.
                CellRow oRow = null;

                oRow = (CellRow)PRI_oGdProduct.HeaderRows[PRI_oGdProduct.HeaderRows.Count - 1];

                if (!MainFrame.IsEmpty(oRow.Cells[0].Value) || !MainFrame.IsEmpty(oRow.Cells[1].Value))
                {
                    oRow = new CustomValueRow();
                    PRI_oGdProduct.HeaderRows.Add(oRow);
                    ApplyEventsForProduct(oRow);
                }

                oRow.Cells[0].Value = sSymbol;
                oRow.Cells[1].Value = sExchange;
                oRow.Cells[2].Value = "Enabled";
                // Tag true marks the row for SetProductLevel on the next Apply.
                oRow.Cells[0].Tag = true; // force to fire appy event

                if (!PRI_oTagList.ContainsKey(sToken))
                {
                    PRI_oTagList.Add(sToken, oRow);
                }

                oRow = new CustomValueRow();
                PRI_oGdProduct.HeaderRows.Add(oRow);
                ApplyEventsForProduct(oRow);
                oRow.EndEdit();

                PRI_oBnApply.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for prevent adding same product more than once
        /// </summary>
        /// <param name="sSymbol"></param>
        /// <param name="sExchange"></param>
        /// <returns></returns>
        private bool SymbolAlreadyAdded(string sSymbol, string sExchange)
        {
            try
            {
                CellRow oRow;

                // Compares without case, so "abc" on "xyz" matches an existing "ABC" on "XYZ";
                // every product row is checked.
                for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; ++i)
                {
                    oRow = (CellRow)PRI_oGdProduct.HeaderRows[i];

                    if (string.Compare((string)oRow.Cells[0].Value, sSymbol, true) == 0 && string.Compare((string)oRow.Cells[1].Value, sExchange, true) == 0)
                        return true;
                }

                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return false;
        }

        /// <summary>
        /// hide when close is pressed
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected override void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                // A cancel from the base check stops closing outright.
                if (FormClosingCancelled())
                {
                    oArgs.Cancel = true;
                    return;
                }

                // Closing by any route other than the close button is cancelled, and the form is
                // made fully transparent instead.
                if (!PRI_bCloseButton)
                {
                    oArgs.Cancel = true;
                }

                Opacity = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// update rows on account change
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="bSort"></param>
        /// <param name="bRMS"></param>
        private void UpdateSymbols(string sKey, bool bSort, bool bRMS)
        {
            try
            {
                CellRow oRow;
                Row oFirstVisibleRow = null;
                NoTradeSymbolStore oStore;
                NoTradeSymbolRecord oUdParam;

                // Reads the store for the current level; a key missing from it leaves the grid
                // unchanged.
                switch (PRI_oNTSLevel)
                {
                    case NTSLevel.Account:
                        oStore = AppMain.PUB_oNTSStoreAcc;
                        break;

                    case NTSLevel.IB:
                        oStore = AppMain.PUB_oNTSStoreIB;
                        break;

                    default:
                        oStore = AppMain.PUB_oNTSStoreFCM;
                        break;
                }

                // only up symbol
                if (!oStore.Contains(sKey, out oUdParam))
                    return;

                // The first visible row is remembered, so the view stays in place after the
                // re-sort below.
                if (bSort)
                {
                    oFirstVisibleRow = PRI_oGdProduct.FirstVisibleRow;
                }

                // An editable grid with no rows first gets a blank entry row, so the insert below
                // has a row to go in front of.
                if (!PRI_oGdProduct.ReadOnly && PRI_oGdProduct.HeaderRows.Count == 0)
                {
                    oRow = new CustomValueRow();
                    PRI_oGdProduct.HeaderRows.Add(oRow); // 0 index for empty cells update
                    ApplyEventsForProduct(oRow);
                }

                // The token is built from record values 3 and 2; a token already in PRI_oTagList
                // reuses its row.
                string sToken = AppMain.generateToken(oUdParam.Get(3), oUdParam.Get(2));

                if (PRI_oTagList.ContainsKey(sToken))
                {
                    oRow = PRI_oTagList[sToken]; // replace old record with whatever is recived
                }
                else
                {
                    oRow = new CustomValueRow();

                    // In editable grids new rows go in front of the trailing blank entry row; in
                    // read-only grids they are appended.
                    if (!PRI_oGdProduct.ReadOnly)
                        PRI_oGdProduct.HeaderRows.Insert(PRI_oGdProduct.HeaderRows.Count - 1, oRow);
                    else
                        PRI_oGdProduct.HeaderRows.Add(oRow);

                    ApplyEventsForProduct(oRow);
                    PRI_oTagList.Add(sToken, oRow);
                }

                oRow.Cells["Symbol"].Value = oUdParam.Get(2);
                oRow.Cells["Exchange"].Value = oUdParam.Get(3);

                // The server value is lowercase: "enabled" gives Enabled on blue, "disabled" gives
                // Disabled on pink, and anything else gives an empty status on pink.
                switch (oUdParam.Get(4))
                {
                    case "enabled":
                        oRow.Cells["Status"].Value = "Enabled";
                        oRow.BackColor = Color.LightSteelBlue;
                        break;

                    case "disabled":
                        oRow.Cells["Status"].Value = "Disabled";
                        oRow.BackColor = Color.LightPink;
                        break;

                    default:
                        oRow.Cells["Status"].Value = string.Empty;
                        oRow.BackColor = Color.LightPink;
                        break;
                }

                // Committed and then locked, so symbol and exchange of server rows cannot be
                // edited; only Status stays editable.
                GridEx.CommitEdit(oRow);
                oRow.Cells["Symbol"].ReadOnly = true;
                oRow.Cells["Exchange"].ReadOnly = true;

                // Single notifications re-sort and restore the view here, while a batch from
                // ProcessCached sorts once at the end.
                if (bSort)
                {
                    SetSortDirection();

                    if (oFirstVisibleRow != null)
                        PRI_oGdProduct.FirstVisibleRow = oFirstVisibleRow;

                    InfoText = null; // for all
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// hack to enable sorting direction indication
        /// </summary>
        private void SetSortDirection()
        {
            try
            {
                // Setting the direction to None and then back makes the grid re-sort and redraw
                // its indicator; with no sorted column the first column is sorted ascending.
                if (!PRI_oGdProduct.IsHandleCreated)
                {
                    return;
                }

                SortDirection oSortDir;
                Column oCol;

                if (PRI_oGdProduct.SortedColumns.Count > 0)
                {
                    oCol = PRI_oGdProduct.SortedColumns[0];
                    oSortDir = oCol.SortDirection;
                }
                else if (PRI_oGdProduct.Columns.Count > 0)
                {
                    oCol = PRI_oGdProduct.Columns[0];
                    oSortDir = SortDirection.Ascending;
                }
                else
                    return;

                oCol.SortDirection = SortDirection.None;
                oCol.SortDirection = oSortDir;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Misc Handlers

        #region Common To Both

        /// <summary>
        /// Refresh all product data including exchange node
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="bRMS"></param>
        private void UpdateKey(string sKey, bool bRMS)
        {
        }

        /// <summary>
        /// Interface - no use
        /// </summary>
        /// <returns></returns>
        public string GetToken()
        {
            // Always null; the method exists for the interface.
            return null;
        }

        #endregion Common To Both

        #region INotify for PRI_oConTables

        /// <summary>
        /// on userkit updation or from rm
        /// </summary>
        /// <param name="oMsg"></param>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;

                // Notifications can arrive during or after disposal, and are ignored then.
                if (Disposing || IsDisposed)
                    return;

                // Messages 141, 142 and 143 each refresh the row for the store key in the message,
                // with sorting.
                switch (oMsg.iMessage)
                {
                    case 141:
                    case 142:
                    case 143:
                        UpdateSymbols(sKey, true, false);
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion INotify for PRI_oConTables

        #region Delegate binding Version1

        /// <summary>
        /// only dispose on close
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                // Header cells in both grids are aligned bottom-centre, and their height is set to
                // 30 only when no saved data exists.
                ColumnManagerRow oRow = PRI_oGdKey.FixedHeaderRows[0] as ColumnManagerRow;

                if (!PRI_bIsSvSDataExists)
                    oRow.Height = 30;

                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

                oRow = PRI_oGdProduct.FixedHeaderRows[0] as ColumnManagerRow;

                if (!PRI_bIsSvSDataExists)
                    oRow.Height = 30;

                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Delegate binding Version1

        #region Template

        /// <summary>
        /// for toolbar customization
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try
            {
                // Buttons are matched by tooltip text, so these strings must match the ToolTipText
                // set in InitializeComponent.
                switch (oArgs.Button.ToolTipText)
                {
                    case "Save Template":
                        SaveTemplate();
                        break;

                    case "Retrieve Template":
                        RetrieveTemplate();
                        break;

                    default:
                        base.TbButtonClick(oSender, oArgs);
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// to save
        /// </summary>
        public void SaveTemplate()
        {
            try
            {
                // block accnt grid - dnt save
                if (PRI_oGdProduct.HeaderRows.Count == 0)
                    return;

                CellRow oRow = null;

                // The first row fetched here is replaced by the row in each loop pass before it is
                // used.
                if (PRI_oGdProduct.HeaderRows.Count > 0)
                {
                    oRow = (CellRow)PRI_oGdProduct.HeaderRows[0]; // type not defined
                }
                else
                    return;

                // The save dialog is shared through Phoenix. The suggested name is
                // "NoTradeSymbols-" plus the display key, formatted by
                // MainFrame.GetFormattedFileName.
                Phoenix.PRI_oSaveFileDiag.Filter = "xml files (*.xml)|*.xml";
                Phoenix.PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName("NoTradeSymbols-" + GetDisplayKey());

                if (Phoenix.PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
                    return;

                Cell oCell;
                string sData;

                // A null encoding makes XmlTextWriter write UTF-8.
                XmlTextWriter myXmlTextWriter = new XmlTextWriter(Phoenix.PRI_oSaveFileDiag.FileName, null);
                myXmlTextWriter.Formatting = Formatting.Indented;
                myXmlTextWriter.WriteStartDocument();

                myXmlTextWriter.WriteStartElement("Template");

                for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oRow = (CellRow)PRI_oGdProduct.HeaderRows[i];

                    // Only rows whose first cell has a value are written, which leaves out the
                    // blank entry row.
                    if (!MainFrame.IsEmpty(oRow.Cells[0].Value))
                    {
                        myXmlTextWriter.WriteStartElement("Symbol");

                        for (int j = 0; j < oRow.Cells.Count; j++)
                        {
                            oCell = oRow.Cells[j];

                            if (oCell.Value == null)
                                sData = string.Empty;
                            else
                                sData = oCell.Value as string;

                            // Each cell becomes a child element named after its field without
                            // spaces, for example
                            // <Symbol><Symbol>..</Symbol><Exchange>..</Exchange><Status>Enabled</Status></Symbol>.
                            myXmlTextWriter.WriteElementString(oCell.FieldName.Replace(" ", ""), sData);
                        }

                        myXmlTextWriter.WriteEndElement();
                    }
                }

                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteEndDocument();
                myXmlTextWriter.Flush();
                myXmlTextWriter.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Retrieve template
        /// </summary>
        public void RetrieveTemplate()
        {
            // Reads the template as a stream; iIndexForTemplate counts the position of the current
            // child within each Symbol element.
            try
            {
                string sValue;
                string sExchange = null;
                XmlTextReader myXmlTextReader = null;
                CellRow oRow = null;
                int iIndexForTemplate = 0;
                int iIndex = 0;
                ConfirmDialog oConfirmDialog = new ConfirmDialog();
                DialogResult oAnswer = DialogResult.Cancel;

                if (PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
                    return;

                // New rows are inserted from the last row's index, in front of the trailing blank
                // entry row, and iIndex advances so file order is kept.
                if (PRI_oGdProduct.HeaderRows.Count > 0)
                {
                    iIndex = PRI_oGdProduct.HeaderRows.Count - 1;
                }

                myXmlTextReader = new XmlTextReader(PRI_oOpenFileDiag.FileName);
                // DTDs are refused, so the reader does not process document type declarations in
                // the template.
                myXmlTextReader.DtdProcessing = DtdProcessing.Prohibit;

                while (myXmlTextReader.Read())
                {
                    switch (myXmlTextReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // A Symbol start element resets the position; an empty child element
                            // has no text node, so the position moves on here instead.
                            if (myXmlTextReader.Name == "Symbol")
                                iIndexForTemplate = 0;
                            else if (myXmlTextReader.IsEmptyElement)
                                iIndexForTemplate = iIndexForTemplate + 1;
                            break;

                        case XmlNodeType.Text:
                            // The first text value in a Symbol element is kept in sExchange and
                            // the position moves to 1.
                            if (iIndexForTemplate == 0) // Symol
                            {
                                sExchange = myXmlTextReader.Value;
                                iIndexForTemplate += 1;
                            }
                            else
                            {
                                // The second text value is combined with sExchange into a token;
                                // an empty token skips the rest of this element by clearing oRow.
                                if (iIndexForTemplate == 1)
                                {
                                    sValue = myXmlTextReader.Value;

                                    string sToken = AppMain.generateToken(sValue, sExchange);

                                    if (MainFrame.IsEmpty(sToken))
                                    {
                                        oRow = null;
                                        iIndexForTemplate = iIndexForTemplate + 1;
                                        break;
                                    }

                                    // An unknown token gets a new row, registered in PRI_oTagList
                                    // and inserted at iIndex.
                                    if (!PRI_oTagList.ContainsKey(sToken))
                                    {
                                        oRow = new CustomValueRow();
                                        PRI_oTagList.Add(sToken, oRow);
                                        PRI_oGdProduct.HeaderRows.Insert(iIndex++, oRow);
                                        ApplyEventsForProduct(oRow);
                                    }
                                    else
                                    {
                                        // The overwrite question is asked for the first duplicate,
                                        // and a Yes or No answer is reused for later duplicates,
                                        // while Cancel leaves oAnswer as Cancel so the next
                                        // duplicate asks again.
                                        if (oAnswer != DialogResult.No && oAnswer != DialogResult.Yes)
                                        {
                                            oAnswer = oConfirmDialog.Show("Overwrite the settings for " + sExchange + "?");
                                        }

                                        // No or Cancel skips this element's values by clearing
                                        // oRow.
                                        if (oAnswer == DialogResult.Cancel || oAnswer == DialogResult.No)
                                        {
                                            oRow = null;
                                            iIndexForTemplate = iIndexForTemplate + 1;
                                            break;
                                        }

                                        oRow = PRI_oTagList[sToken];
                                    }

                                    // The row gets the change flag and Apply is enabled, so Apply
                                    // sends rows taken from a template.
                                    PRI_oBnApply.Enabled = true;
                                    oRow.Cells[0].Tag = true;
                                    oRow.Cells[0].Value = sExchange;
                                }

                                // Writes the value into the cell at the current position; values
                                // past the row's last cell are dropped.
                                if (oRow != null && iIndexForTemplate < oRow.Cells.Count)
                                {
                                    oRow.Cells[iIndexForTemplate].Value = myXmlTextReader.Value;

                                    // A Status value colours the row: "Enabled" blue, anything
                                    // else pink.
                                    if (oRow.Cells[iIndexForTemplate].FieldName == "Status")
                                    {
                                        if (myXmlTextReader.Value == "Enabled")
                                        {
                                            oRow.BackColor = Color.LightSteelBlue;
                                        }
                                        else
                                        {
                                            oRow.BackColor = Color.LightPink;
                                        }
                                    }
                                }

                                iIndexForTemplate = iIndexForTemplate + 1;
                            }

                            break;
                    }
                }

                myXmlTextReader.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// accept/apply button
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Apply is disabled before sending, so a second click cannot send the same rows
                // again.
                if (PRI_oBnApply.Enabled)
                {
                    PRI_oBnApply.Enabled = false;
                    ApplySettings();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// IF IB TRADER LAUNCHES THE WINDOW - DO NOT ENABLE OK WITHOUT SAVING
        /// HENCE TOOGLING APPLY ON CONTROL CHANGE BUT NEVER OFF
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Pending changes are applied only when Apply is enabled; either way the form then
                // closes.
                if (PRI_oBnApply.Enabled)
                {
                    ApplySettings();
                }

                Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// cancel button
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// when user selects a diff key - from combo
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void CbKeyCommitted(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// user moves from one key to other
        /// </summary>
        private void RefreshAllData()
        {
            try
            {
                // Clears the rows, the token map and the cache, so the coming replies rebuild the
                // grid from scratch.
                if (!PRI_bTitleUserDefined)
                    PRI_sTitle = null;

                // clear all symbol rows and prepare for new set
                PRI_oGdProduct.HeaderRows.Clear();
                PRI_oTagList.Clear();
                PRI_oCached.Clear();

                InfoText = null;

                // Editable grids get their blank entry row back before the request is sent.
                if (!PRI_oGdProduct.ReadOnly)
                {
                    CellRow oRow = new CustomValueRow();
                    PRI_oGdProduct.HeaderRows.Add(oRow);
                    ApplyEventsForProduct(oRow);
                }

                PRI_oBnApply.Enabled = false;
                ProcessKey();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for readonly cases
        /// </summary>
        /// <param name="oGrid"></param>
        private void CancelEdit(GridEx oGrid)
        {
            try
            {
                // An edit that was started on a read-only cell is ended without keeping its value.
                Cell oCell = oGrid.CurrentCell;

                if (oCell == null)
                    return;

                if (oCell.IsBeingEdited && oCell.ReadOnly)
                    oCell.LeaveEdit(false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// for changing symbols/exchange in grid
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void oSymbol_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                // A value equal to the old one after trimming changes nothing.
                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;
                object oNewValue = oArgs.NewValue;

                if (oCell.Value != null && oNewValue != null && oCell.Value.ToString().Trim() == oNewValue.ToString().Trim())
                    return;

                // The row's change flag is cleared until validation succeeds, and
                // MarkRowValid(true) sets it again.
                oRow.Cells[0].Tag = false;

                // Clearing a cell removes the row's token from PRI_oTagList, and the cell turns
                // tomato while its partner still has a value.
                if (MainFrame.IsEmpty(oNewValue))
                {
                    // fire data for cell with null value too
                    if (!MainFrame.IsEmpty(oCell.Value))
                    {
                        // The token is built from the current exchange and symbol values, before
                        // the cleared value is committed.
                        string sToken = AppMain.generateToken(oRow.Cells[1].Value as string, oRow.Cells[0].Value as string);

                        if (PRI_oTagList.ContainsKey(sToken))
                        {
                            PRI_oTagList.Remove(sToken);
                        }
                    }

                    if (oCell.FieldName == "Symbol")
                    {
                        if (!MainFrame.IsEmpty(oRow.Cells["Exchange"].Value as string))
                        {
                            oCell.BackColor = Color.Tomato;
                        }
                        else
                        {
                            oCell.ResetBackColor();
                        }
                    }
                    else
                    {
                        if (!MainFrame.IsEmpty(oRow.Cells["Symbol"].Value as string))
                        {
                            oCell.BackColor = Color.Tomato;
                        }
                        else
                        {
                            oCell.ResetBackColor();
                        }
                    }

                    return;
                }

                string sSymbolx;
                string sExchangex;

                // Editing Symbol while Exchange is empty stops here; validation waits until both
                // are given.
                if (oCell.FieldName == "Symbol")
                {
                    sSymbolx = oNewValue as string;
                    sExchangex = oRow.Cells[1].Value as string;

                    if (MainFrame.IsEmpty(sExchangex))
                        return;
                }
                else
                {
                    sSymbolx = oRow.Cells[0].Value as string;
                    sExchangex = oNewValue as string;
                }

                // A pair already in the grid is refused, and both cells turn tomato.
                if (SymbolAlreadyAdded(sSymbolx, sExchangex))
                {
                    AppMain.pMessage("Symbol aleady added", MessageBoxIcon.Information);
                    oRow.Cells[0].BackColor = Color.Tomato;
                    oRow.Cells[1].BackColor = Color.Tomato;
                    return;
                }

                oArgs.NewValue = oNewValue.ToString(); // not required - as CompareString() - rendering as object
                TryAddSymbolToGrid(sSymbolx, sExchangex, oRow);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// validate symb to product
        /// </summary>
        /// <param name="sSymbol"></param>
        /// <param name="sExchange"></param>
        /// <param name="oRow"></param>
        private void TryAddSymbolToGrid(string sSymbol, string sExchange, CellRow oRow)
        {
            try
            {
                // A pair found in the market store is handled at once; otherwise the SymbolFinder
                // is asked, and its answer comes back through OnSymbolSearch.
                string sToken = AppMain.generateToken(sExchange, sSymbol);

                if (AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    ProcessSymbol(sToken, oRow);
                }
                else
                {
                    ValidateSymbol(sSymbol, sExchange, oRow);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// extracted - common proc after success - cache/xmfl
        /// </summary>
        /// <param name="sToken"></param>
        /// <param name="oRow"></param>
        private void ProcessSymbol(string sToken, CellRow oRow)
        {
            try
            {
                CellRow oNewRow;
                MarketRecord oTable;

                // The cells are overwritten with market record values 1 and 0, so the row shows
                // the stored form of the symbol and exchange.
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oTable))
                {
                    oRow.Cells[0].Value = oTable.Get(1);
                    oRow.Cells[1].Value = oTable.Get(0);
                }
                else
                {
                    return;
                }

                if (!PRI_oTagList.ContainsKey(sToken))
                {
                    PRI_oTagList.Add(sToken, oRow);
                }

                // When the validated row is the last row, a new blank entry row is added, so the
                // grid keeps one row for typing.
                if (GetIndex(oRow) == PRI_oGdProduct.HeaderRows.Count - 1)
                {
                    oNewRow = new CustomValueRow();
                    PRI_oGdProduct.HeaderRows.Add(oNewRow);
                    ApplyEventsForProduct(oNewRow);
                    oNewRow.EndEdit();
                }

                PRI_oBnApply.Enabled = true;
                MarkRowValid(oRow, true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// mark if required to avoid saving of invalid cells to db
        /// </summary>
        /// <param name="oRow"></param>
        /// <param name="bValid"></param>
        private void MarkRowValid(CellRow oRow, bool bValid)
        {
            try
            {
                // Invalid rows turn tomato and lose their change flag so Apply skips them; valid
                // rows get their colours reset and the flag set.
                if (!bValid)
                {
                    oRow.Cells[0].BackColor = Color.Tomato;
                    oRow.Cells[1].BackColor = Color.Tomato;
                    oRow.Cells[0].Tag = false; // force to remove this irrelevent cell & have avoided form saving it on bnapply
                }
                else
                {
                    oRow.Cells[0].ResetBackColor();
                    oRow.Cells[1].ResetBackColor();
                    oRow.Cells[0].Tag = true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// check validity for symbol bloomberg
        /// </summary>
        /// <param name="sSymbol"></param>
        /// <param name="sExchange"></param>
        /// <param name="oRow"></param>
        private void ValidateSymbol(string sSymbol, string sExchange, Row oRow)
        {
            try
            {
                // A false return from FindSymbol marks the row invalid now; otherwise the result
                // arrives later in OnSymbolSearch with this row as context.
                if (!PRI_oSymFinder.FindSymbol(sSymbol, sExchange, oRow, true, false))
                    MarkRowValid(oRow as CellRow, false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// check validity for product bloomberg
        /// </summary>
        /// <param name="sProduct"></param>
        /// <returns></returns>
        private bool ValidateProduct(string sProduct)
        {
            try
            {
                // Checks the product name against the keys of the product store's map.
                return AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// get exchange for symbol
        /// </summary>
        /// <param name="sProduct"></param>
        /// <returns></returns>
        private string GetExchange(string sProduct)
        {
            try
            {
                // Tries the exact product name first and then its upper-case form; an unknown
                // product gives an empty string.
                if (AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct))
                    return AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct] as string;

                // in case of changed symbol from trader - TEM - TECCLTEM
                if (AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct.ToUpper()))
                    return AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct.ToUpper()] as string;

                return string.Empty;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// check whether both product and exchange are valid
        /// </summary>
        /// <param name="sProduct"></param>
        /// <param name="sExchange"></param>
        /// <returns></returns>
        private bool ValidateProduct(string sProduct, string sExchange)
        {
            try
            {
                // An unknown product fails at once.
                if (!AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct))
                    return false; // invalid symb

                string sVendorExchange;

                // When the mapped exchange differs, the pair must still exist in the product store
                // as a token for the product to count as valid.
                if (AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct] as string != sExchange)
                {
                    sVendorExchange = AppMain.generateToken(sExchange, sProduct);

                    if (!AppMain.PUB_oProductStore.Contains(sVendorExchange))
                        return false; // invalid exchange
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return false;
        }

        /// <summary>
        /// validation for nm changes - via limits
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void oLimit_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                string sValue;

                // dnt allow -ve for any limits now

                if (oArgs.CellEditor.Control is Numeric oNm)
                {
                    // Minus signs are removed, so a typed "-25" is stored as "25".
                    sValue = oNm.Text;

                    if (sValue.IndexOf('-') != -1)
                        oArgs.NewValue = sValue.Replace("-", "");
                    else
                        oArgs.NewValue = sValue;
                }

                // only allow fire if modified
                if ((string)oCell.Value != (string)oArgs.NewValue && !MainFrame.IsEmpty(oCell.ParentRow.Cells[0].Value))
                {
                    // A changed value on a row with a symbol enables Apply and flags the row, and
                    // edits on the blank entry row do not.
                    PRI_oBnApply.Enabled = true;
                    oCell.ParentRow.Cells[0].Tag = true;
                }

                // The Status cell recolours the row at once: "Enabled" blue, anything else pink.
                if (oCell.FieldName == "Status")
                {
                    if (oArgs.NewValue as string == "Enabled")
                    {
                        oCell.ParentRow.BackColor = Color.LightSteelBlue;
                    }
                    else
                    {
                        oCell.ParentRow.BackColor = Color.LightPink;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// removed when both are empty - tab away of recently added row
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void oSymbol_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;

                // KeyDown is detached while the row may be removed and attached again afterwards,
                // so the grid's key handler does not run during the removal.
                PRI_oGdProduct.KeyDown -= new KeyEventHandler(Grid_KeyDown);
                // A row other than the last whose symbol and exchange are both empty is removed;
                // the blank entry row always stays.
                if (oRow != PRI_oGdProduct.LastHeaderRow && MainFrame.IsEmpty(oCell.Value) && MainFrame.IsEmpty(OtherCell(oCell).Value))
                {
                    oRow.Remove();
                }
                PRI_oGdProduct.KeyDown += new KeyEventHandler(Grid_KeyDown);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// get the other cell Symbol/Exchange
        /// </summary>
        /// <param name="oCell"></param>
        /// <returns></returns>
        private Cell OtherCell(Cell oCell)
        {
            // Any cell that is not "Symbol" is treated as Exchange and gets the Symbol cell back.
            if (oCell.FieldName == "Symbol")
                return oCell.ParentRow.Cells["Exchange"];
            else
                return oCell.ParentRow.Cells["Symbol"];
        }

        /// <summary>
        /// handle keyboard strokes when grid has focus
        /// already implemented in grid hides grid content when using shortcuts
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void Grid_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                ValueRow oRow;
                Xceed.Grid.Cell oCell;
                int iRow, iVIndex;

                // Moves between editable cells of both grids: Tab and arrows skip read-only cells,
                // and the edge of one grid leads into the other.
                GridEx pPreGrid = (GridEx)oSender;
                GridEx pPostGrid;

                {
                    // The other grid is the key grid when the key came from the product grid, and
                    // the product grid otherwise.
                    if (pPreGrid == PRI_oGdProduct) pPostGrid = PRI_oGdKey; else pPostGrid = PRI_oGdProduct;
                }

                if (pPreGrid.CurrentCell == null)
                    return;

                // Custom moves apply only while a cell is being edited; otherwise only Enter is
                // handled.
                if (pPreGrid.CurrentCell.IsBeingEdited)
                {
                    //tab/ right key
                    if (oArgs.KeyData == Keys.Tab || oArgs.KeyData == Keys.Right)
                    {
                        // Tab or Right looks for the next editable cell to the right, then in the
                        // next row, then in the other grid's first row.
                        oRow = (ValueRow)pPreGrid.CurrentRow;
                        iRow = pPreGrid.HeaderRows.IndexOf(oRow);
                        iVIndex = pPreGrid.CurrentColumn.VisibleIndex;
                        oArgs.Handled = true;

                        // lefts
                        if (iVIndex < pPreGrid.Columns.Count - 1)
                        {
                            // Example: with 3 columns and the caret in visible column 0, visible
                            // columns 1 and 2 are checked in order.
                            for (int i = 1; i < pPreGrid.Columns.Count - iVIndex; i++)
                            {
                                oCell = oRow.Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(iVIndex + i).Index];

                                if (!oCell.ReadOnly)
                                {
                                    pPreGrid.CurrentCell = oCell;
                                    pPreGrid.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }

                        // lower row column 0
                        if (iRow < pPreGrid.HeaderRows.Count - 1)
                        {
                            // Scans the next row from visible column 0 for the first editable
                            // cell.
                            for (int i = 0; i < pPreGrid.HeaderRows.Count; i++)
                            {
                                oCell = ((CellRow)pPreGrid.HeaderRows[iRow + 1]).Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(i).Index];

                                if (!oCell.ReadOnly)
                                {
                                    pPreGrid.CurrentCell = oCell;
                                    pPreGrid.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }

                        // lower grid
                        for (int i = 0; i < pPostGrid.Columns.Count; i++)
                        {
                            // A row still being edited is ended before focus jumps to the other
                            // grid.
                            oRow = pPreGrid.CurrentRow as ValueRow;

                            if (oRow != null && oRow.IsBeingEdited)
                            {
                                oRow.EndEdit();
                            }

                            // Uses the first row of the other grid.
                            oCell = ((CellRow)pPostGrid.HeaderRows[0]).Cells[pPostGrid.Columns.GetColumnAtVisibleIndex(i).Index];

                            if (!oCell.ReadOnly)
                            {
                                pPostGrid.CurrentCell = oCell;
                                pPostGrid.CurrentCell.EnterEdit();
                                return;
                            }
                        }
                    }
                    else if (oArgs.KeyData == (Keys.Shift | Keys.Tab) || oArgs.KeyData == Keys.Left)
                    {
                        // Shift+Tab or Left mirrors the forward case: cells to the left, then the
                        // previous row from its last column, then the other grid's last row.
                        oRow = (ValueRow)pPreGrid.CurrentRow;
                        iRow = pPreGrid.HeaderRows.IndexOf(oRow);
                        iVIndex = pPreGrid.CurrentColumn.VisibleIndex;
                        oArgs.Handled = true;

                        // lefts
                        if (iVIndex > 0)
                        {
                            for (int i = 1; i <= iVIndex; i++)
                            {
                                oCell = oRow.Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(iVIndex - i).Index];

                                if (!oCell.ReadOnly)
                                {
                                    pPreGrid.CurrentCell = oCell;
                                    pPreGrid.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }

                        // top row last column
                        if (iRow > 0)
                        {
                            // Scans the previous row from the last visible column leftwards.
                            for (int i = 1; i <= pPreGrid.Columns.Count; i++)
                            {
                                oCell = ((CellRow)pPreGrid.HeaderRows[iRow - 1]).Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(pPreGrid.Columns.Count - i).Index];

                                if (!oCell.ReadOnly)
                                {
                                    pPreGrid.CurrentCell = oCell;
                                    pPreGrid.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }

                        // top grid last column
                        for (int i = 1; i <= pPostGrid.Columns.Count; i++)
                        {
                            oRow = pPreGrid.CurrentRow as ValueRow;

                            if (oRow != null && oRow.IsBeingEdited)
                            {
                                oRow.EndEdit();
                            }

                            // Uses the last row of the other grid, from its last visible column.
                            oCell = ((CellRow)pPostGrid.HeaderRows[pPostGrid.HeaderRows.Count - 1]).Cells[pPostGrid.Columns.GetColumnAtVisibleIndex(pPostGrid.Columns.Count - i).Index];

                            if (!oCell.ReadOnly)
                            {
                                pPostGrid.CurrentCell = oCell;
                                pPostGrid.CurrentCell.EnterEdit();
                                return;
                            }
                        }
                    }
                    else if (oArgs.KeyData == Keys.Up)
                    {
                        // Up and Down keep the same visible column and move only when a row exists
                        // in that direction; a read-only target leaves the caret where it is.
                        oRow = (ValueRow)pPreGrid.CurrentRow;
                        iRow = pPreGrid.HeaderRows.IndexOf(oRow);
                        iVIndex = pPreGrid.CurrentColumn.VisibleIndex;

                        if (iRow > 0)
                        {
                            oCell = ((CellRow)pPreGrid.HeaderRows[iRow - 1]).Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(iVIndex).Index];

                            if (!oCell.ReadOnly)
                            {
                                pPreGrid.CurrentCell = oCell;
                                pPreGrid.CurrentCell.EnterEdit();
                            }

                            oArgs.Handled = true;
                        }
                    }
                    else if (oArgs.KeyData == Keys.Down)
                    {
                        oRow = (ValueRow)pPreGrid.CurrentRow;
                        iRow = pPreGrid.HeaderRows.IndexOf(oRow);
                        iVIndex = pPreGrid.CurrentColumn.VisibleIndex;

                        if (iRow < pPreGrid.HeaderRows.Count - 1)
                        {
                            oCell = ((CellRow)pPreGrid.HeaderRows[iRow + 1]).Cells[pPreGrid.Columns.GetColumnAtVisibleIndex(iVIndex).Index];

                            if (!oCell.ReadOnly)
                            {
                                pPreGrid.CurrentCell = oCell;
                                pPreGrid.CurrentCell.EnterEdit();
                            }

                            oArgs.Handled = true;
                        }
                    }
                }
                else // below is to accept the change as soon as enter is pressed
                {
                    // Outside edit mode, Enter starts editing the current cell when it is
                    // editable.
                    if (oArgs.KeyData == Keys.Return && !pPreGrid.CurrentCell.ReadOnly)
                    {
                        pPreGrid.CurrentCell.EnterEdit();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// filter
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private static void OpenDialogFileOk(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                // The extension check ignores case, so ".XML" is accepted.
                FileInfo oFileInfo = new FileInfo(((OpenFileDialog)oSender).FileName);

                if (string.Compare(oFileInfo.Extension, ".xml", true) != 0)
                {
                    AppMain.pMessage("Not a valid template file");
                    oArgs.Cancel = true;
                    return;
                }

                XmlTextReader myXmlTextReader = new XmlTextReader(((OpenFileDialog)oSender).FileName);
                myXmlTextReader.DtdProcessing = DtdProcessing.Prohibit;

                try
                {
                    // The document must open with a Template root element; anything else keeps the
                    // dialog open with a message.
                    myXmlTextReader.ReadStartElement("Template");
                }
                catch
                {
                    AppMain.pMessage("Not a valid template file");
                    oArgs.Cancel = true;
                    myXmlTextReader.Close();
                }

                // The reader is closed on every path before the dialog closes.
                myXmlTextReader.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// retrieve template menu
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveTemplate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// save template menu
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuSaveRMSTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveTemplate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// move account combo over the first grid row
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void GdAccountPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                // Places the key combo over the "Account" cell of the key row.
                if (PRI_oGdKey.HeaderRows.Count > 0)
                {
                    PRI_oCbKey.Bounds = ((CellRow)PRI_oGdKey.HeaderRows[0]).Cells["Account"].Bounds;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// after the window is completely layed out to screen
        /// </summary>
        private void BestEffortScroll()
        {
            try
            {
                // Scrolls only when the saved index is still within the rows and that row is
                // visible; otherwise the view is left as it is.
                if (PRI_oGdProduct.HeaderRows.Count > PRI_iSvScrollPos &&
                    PRI_oGdProduct.HeaderRows[PRI_iSvScrollPos].Visible)
                {
                    PRI_oGdProduct.FirstVisibleRow = PRI_oGdProduct.HeaderRows[PRI_iSvScrollPos];
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// mouseup for order
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void LblCommissionsMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Opens the commissions form with the template from GetCommissionTemplate, which
                // returns null.
                Commissions.ShowForm(GetCommissionTemplate(), this);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblCommissionsEnterPressed()
        {
            try
            {
                Commissions.ShowForm(GetCommissionTemplate(), this);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private Point FindCenter()
        {
            // Gives the centre of the form in its parent's coordinates; for example location (100,
            // 50) and size 700×600 give (450, 350).
            return new Point(Location.X + Width / 2, Location.Y + Height / 2);
        }

        private string GetCommissionTemplate()
        {
            try
            {
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

            return null;
        }

        /// <summary>
        /// for adding new exchange node - products srv is active
        /// </summary>
        /// <param name="sExchange"></param>
        private void OnEntitlementAdded(string sExchange)
        {
            try
            {
                // Works only after the tree has been filled; the new exchange goes under the first
                // top-level node, which is expanded and sorted.
                if (PRI_oTvProducts.Nodes.Count > 0)
                {
                    AppMain.PUB_oMainFrame.CheckAndAddTree(PRI_oTvProducts.Nodes[0], sExchange);
                    PRI_oTvProducts.Nodes[0].Expand();
                    PRI_oTvProducts.Sorted = true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Template

        #region Misc

        /// <summary>
        /// for triggering lvl change event
        /// </summary>
        /// <param name="oGd"></param>
        private void GridLeaveEdit(GridControl oGd)
        {
            try
            {
                // Ends the edit and keeps the value, so the cell's LeavingEdit handlers run.
                if (oGd.CurrentCell != null && oGd.CurrentCell.IsBeingEdited)
                {
                    oGd.CurrentCell.LeaveEdit(true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// override to trap lmb clicks on title bar
        /// </summary>
        /// <param name="oMsg"></param>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case 0x210: //WM_PARENTNOTIFY
                        {
                            // Only a left-button-down reported by a child control is handled;
                            // other parent notifications pass straight to the base.
                            if (oMsg.WParam.ToInt32() == 0x201/*WM_LBUTTONDOWN*/)
                            {
                                Control oActiveControl;

                                // A click outside the focused control clears focus and commits
                                // edits in both grids, so pending cell values are validated before
                                // the click takes effect.
                                if ((oActiveControl = ActiveControl) != null)
                                {
                                    // ignore focus change of control if it contains the mouse pointer
                                    if (!oActiveControl.ClientRectangle.Contains(oActiveControl.PointToClient(MousePosition)))
                                    {
                                        ActiveControl = null;
                                        GridLeaveEdit(PRI_oGdKey);
                                        GridLeaveEdit(PRI_oGdProduct);
                                    }
                                }
                            }
                        }
                        break;
                }

                base.WndProc(ref oMsg);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// mouseup for arrow control
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void LblArrowMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Flips the tree's visibility for a mouse click, and LblArrowEnterPressed does the
                // same from the keyboard.
                ToggleTv(!PRI_oTvProducts.Visible);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblArrowEnterPressed()
        {
            try
            {
                ToggleTv(!PRI_oTvProducts.Visible);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// compressed handler to avail through mouse/keyboard
        /// </summary>
        /// <param name="bVisible"></param>
        private void ToggleTv(bool bVisible)
        {
            try
            {
                // Hiding sets the splitter width to 0, so no gap is left where the tree was;
                // showing restores a width of 5.
                if (bVisible)
                {
                    PRI_oTvProducts.Visible = true;
                    PRI_oSprTreeView.Width = 5;
                    PRI_oLblArrow.Text = "<<<";
                    PRI_oLblArrow2.Text = "<<";
                    RepositionColumns();
                }
                else
                {
                    PRI_oTvProducts.Visible = false;
                    PRI_oSprTreeView.Width = 0;
                    PRI_oLblArrow.Text = ">>>";
                    PRI_oLblArrow2.Text = ">>";
                    RepositionColumns();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// emulation
        /// </summary>
        /// <param name="oGd"></param>
        private void SetRowThumb(GridControl oGd)
        {
            try
            {
                // Expects the grid to have a fixed header row already, so it must run after the
                // columns are built.
                oGd.RowSelectorPane.BackColor = Color.Transparent;
                oGd.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                oGd.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion Misc
    }
}
