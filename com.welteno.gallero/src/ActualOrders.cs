/*
 * Shows recent orders in two grids, one for working orders and one for completed orders, with each
 * grid narrowed by its own list of filters. Every constructor builds the controls, fills the
 * account and user combos with the fixed " ALL" and "Filtered" entries, and then either restores
 * saved window data or sets up default grids and filters. Loading the form runs CommonInit, which
 * fills both grids from the global order store once that store reports its working orders
 * complete. FrmLoad then registers the window with the store for later notifications. A static
 * instance counter, shared by all windows of this type, numbers each new window.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using System.Drawing;
using Xceed.Editors;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	//summary
	//Class that holds list of orders. Can act as a window and show orders from all accounts or only orders of a particular account
	//name
	//ActualOrders
	[Serializable]
    public partial class ActualOrders : SavableForm, 
                                RqCb, 
                                INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
	{
        /// <summary>
        /// Shared by every window of this type. Constructors that build a fresh window increment it
        /// and show the new value as the window count. ApplyWindowData, when restoring an unclosed
        /// window, raises it to the saved count if that is higher. For example, a current value of
        /// 1 and a saved count of 3 give 3, so the next fresh window is numbered 4.
        /// </summary>
        public static int PUB_iInstanceCount = 0;
        #region Overrides
        public override string GetWindowName()
        {
            return "Recent Orders";
        }
        /// <summary>
        /// Link mode, entered through TryLink, keeps the window out of saving.
        /// </summary>
        public override bool DoNotSave()
        {
            return PRI_bLink;
        }
        #endregion Overrides

		System.ComponentModel.IContainer components;
        ComboBoxEx PRI_oCbAccounts;
        System.Windows.Forms.Label PRI_oLblAccounts;
        
        System.Windows.Forms.Label PRI_oLblScrollMax1;
        System.Windows.Forms.ImageList PRI_oIm;
        System.Windows.Forms.Splitter PRI_oSpr2;

        GridEx PRI_oGdWO;
		GridEx PRI_oGdCO;
        System.Windows.Forms.Button PRI_oBnAccountFilter;
        ContextMenuStripEx PRI_oMnuOrder;

        System.Drawing.Point PRI_oMouseLocation = new Point();
        ToolStripMenuItem PRI_oMnuManualCancel;
        ToolStripMenuItem PRI_oMnuModifyOrder;
        bool PRI_bCanBringIntoViewCO;
        bool PRI_bCanBringIntoViewWO;
        PanelWithBorder PRI_oPnlCOControl;
        Panel PRI_oPnlWOC;
        Label PRI_oLblCOCount;
        Button PRI_oBnCOFilter;
        Label PRI_oLblCO;
        Label PRI_oLblWOCount;
        Button PRI_oBnWOFilter;
        Label PRI_oLblWO;
        Panel PRI_oPnlCOC;
        PanelWithBorder PRI_oPnlWOControl;
        ToolBarButton PRI_oTbnFetchAll;
        MenuItemEx PRI_oMnuSep4;
        MenuItemEx PRI_oMnuFetchAll;
        System.Windows.Forms.Button PRI_oBnUserFilter;
        ComboBoxEx PRI_oCbUsers;
        System.Windows.Forms.Label PRI_oLblUsers;
        ToolStripMenuItem PRI_oMnuCancelOrder;
        ToolStripMenuItem PRI_oMnuShowOrderBook;
        ToolStripMenuItem PRI_oMnuHistory;
        ToolStripMenuItem PRI_oMnuIBDash;
        ToolStripMenuItem PRI_oMnuViewPos;
        ImageList PRI_oImFilter;
        ToolStripMenuItem PRI_oMnuFilter;
        ToolStripMenuItem PRI_oMnuQB;
        ToolStripMenuItem PRI_oMnuSep12;
        ToolStripMenuItem PRI_oMnuCancelOrder2;
        ToolStripMenuItem PRI_oMnuOH;
        ContextMenuStripEx PRI_oMnuOrder2;
        ToolStripMenuItem PRI_oMnuSep23;
        ToolStripMenuItem PRI_oMnuManCancel2;
        ToolStripMenuItem PRI_oMnuQuoteBoard2;
        ToolStripMenuItem PRI_oMnuMktHistory;
        System.Windows.Forms.ToolBarButton PRI_oTbnTab;
        System.Windows.Forms.TabControl PRI_oTbOrders;
        System.Windows.Forms.TabPage PRI_oTbnWorking;
        System.Windows.Forms.TabPage PRI_oTbnCompleted;
        System.Windows.Forms.Button PRI_oBnFilter;
        System.Windows.Forms.Button PRI_oBnSLeft;
        System.Windows.Forms.ToolStripMenuItem PRI_oMnuTimeBar;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep5;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep8;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep26;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep22;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep24;
        System.Windows.Forms.ToolStripMenuItem PRI_oMnuDisableUserWO;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep60;
        System.Windows.Forms.ToolStripMenuItem PRI_oMnuDisableUserCO;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep70;
        LabelEx PRI_oLblDownArrow;
        ToolStripMenuItem PRI_oMnuRecentOrders;
        ToolStripMenuItem PRI_oMnuRecentOrders2;
        System.Windows.Forms.ToolStripSeparator PRI_oMnuSep25;
        System.Windows.Forms.ToolStripMenuItem PRI_oMnuCreateOCO;
        System.Windows.Forms.ToolStripMenuItem PRI_oMnuModifyExtra;
        LinkLabelEx PRI_oLblMax;
        PanelWithBorder PRI_oPnlLink;
        Label PRI_oLblMsg;
        CustomButton PRI_oBnLink;
        ToolStripMenuItem PRI_oMnuAOOH;
        ToolStripMenuItem PRI_oMnuAOOH2;
        PanelWithBorder panel1;
        ToolStripMenuItem PRI_oMnuOrderFlow;

        /// <summary>
        /// Keyword filter list; it is replaced by a clone of the saved list only when the saved
        /// data holds one.
        /// </summary>
        ArrayList PRI_oFilterKw;
        /// <summary>
        /// Static across all windows. While it is false, FrmLoad shows the fetch-all menu and
        /// toolbar items and subscribes to WOResponse.OnFetchAll.
        /// </summary>
        public static bool PUB_oFetchAll;
        bool PRI_bElapsedOn;
        System.Windows.Forms.Timer PRI_oTmScroll;

        /// <summary>
        /// The working-order and completed-order filter lists are separate. SetAccount appends to
        /// both, and ApplyWindowData replaces both with clones of the saved lists.
        /// </summary>
        ArrayList PRI_oFilterWO = new ArrayList();
        ArrayList PRI_oFilterCO = new ArrayList();
        /// <summary>
        /// Height fractions for the two grids, 0.5 each by default. ApplyWindowData overwrites them
        /// only when the saved data holds both values.
        /// </summary>
        float PRI_fGrid1HeightPc = 0.5f;
        float PRI_fGrid2HeightPc = 0.5f;
        /// <summary>
        /// String-keyed row tables, pre-sized to 1000 entries for working orders and 10000 for
        /// completed orders.
        /// </summary>
        Dictionary<string, DataRow> PRI_oTagListWO = new Dictionary<string, DataRow>(1000);
        Dictionary<string, DataRow> PRI_oTagListCO = new Dictionary<string, DataRow>(10000);
        /// <summary>
        /// Pending saved scroll positions, where -1 means none is pending. ApplyWindowData sets
        /// them for unclosed windows, and FrmLoad consumes them and resets them to -1.
        /// </summary>
        int PRI_iSvScrollPosWO = -1;
        int PRI_iSvScrollPosCO = -1;

		//summary
		//Constructor
		//name
		//ActualOrders
		public ActualOrders()
		{
			// The combos are filled before ApplyWindowData so that its saved selections have
			// entries to match. Saved data is applied with false, which strips account, user and
			// tree filters and skips restoring selections, scroll positions and the count. Without
			// saved data the default grids and filters are built instead. Either way the instance
			// count is incremented afterwards. Any exception is logged, and the form may be left
			// partly set up.
			try
			{
				InitializeComponent();
                CommonConstructorItems();

                SetInfoPanel();
				
				PopulateAccount();
                PopulateUsers();
				SvWindowData oData = AppMain.GetWindowModel(this.GetType());
				if (oData != null)
				{
					ApplyWindowData(oData, false);
				}
				else
				{
					InitGrid();
					InitiateFilterWO();
					InitiateFilterCO();
                    SetDefaultParent();
				}
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
        }

        public ActualOrders(bool bAttached)
        {
            // Same sequence as the parameterless constructor, except that the attached flag is
            // passed through to CommonConstructorItems.
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);

                SetInfoPanel();

                PopulateAccount();
                PopulateUsers();
                SvWindowData oData = AppMain.GetWindowModel(this.GetType());
                if (oData != null)
                {
                    ApplyWindowData(oData, false);
                }
                else
                {
                    InitGrid();
                    InitiateFilterWO();
                    InitiateFilterCO();
                    SetDefaultParent();
                }
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }
        
		//summary
		//Constructor
		//name
		//ActualOrders
		public ActualOrders(SvWindowData oSvData)
		{
			// Restores an unclosed window by passing true to ApplyWindowData. The instance counter
			// is not incremented here; ApplyWindowData takes the window count from the saved data
			// instead.
			try
			{
				InitializeComponent();
                CommonConstructorItems();

                SetInfoPanel();

                PopulateAccount();
                PopulateUsers();

				ApplyWindowData(oSvData, true);
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        public ActualOrders(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            // Restores an unclosed window like the previous constructor, then records it as a
            // saved window under the given key, which may be null.
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);

                SetInfoPanel();

                PopulateAccount();
                PopulateUsers();

                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public ActualOrders(string sAccKey, bool bIsMdiChild) : this()
        {
            // The chained parameterless constructor has already run the full default setup,
            // including the count increment. An empty account key leaves the window unfiltered.
            try
            {
                HandleInheritedParent(bIsMdiChild);
                if (!MainFrame.IsEmpty(sAccKey))
                {
                    SetAccount(sAccKey, null);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public ActualOrders(string sAccKey, string sToken, bool bIsMdiChild) : this()
        {
            // Filters only when both the account key and the token are non-empty. An account key
            // without a token applies no filter at all.
            try
            {
                HandleInheritedParent(bIsMdiChild);
                if (!MainFrame.IsEmpty(sAccKey) && !MainFrame.IsEmpty(sToken))
                {
                    SetAccount(sAccKey, sToken);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            // The base setup runs first, and then auto-save is enabled and the tick period is set
            // to 60.
            try
            {
                base.CommonConstructorItems(bAttached);
                AutoSaveAvailable = true;
                PRI_iCSVTmTickPeriod = 60;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        bool PRI_bTabbed = false;
        /// <summary>
        /// Set by ApplyWindowData from saved data and read by CommonInit to restore tabbed mode and
        /// the selected tab. The index stays 0 when no saved index exists.
        /// </summary>
        bool PRI_bSvTabbed = false;
        int PRI_iSvTabIndex;
        public void SetAccount(string sAccKey, string sToken = null)
        {
            // Switches the account combo to "Filtered" and appends one StringFilter to each grid's
            // list. Each filter holds a CompareValues whose two values are both the account key,
            // positioned at ACCOUNT_KEY. Each grid gets its own filter objects, so changing one
            // list's filter leaves the other untouched. A token adds a second pair positioned at
            // USER_MSG. Nothing is cleared first, so SetAccount("A1", "T") adds two filters to
            // each list, and a repeat call adds two more.
            try
            {
                PRI_oCbAccounts.SelectedItem = "Filtered";
                PRI_oBnAccountFilter.Visible = true;
                StringFilter oFilte = new StringFilter();
                CompareValues oCompVal = new CompareValues();
                oCompVal.PUB_oValue1 = sAccKey;
                oCompVal.PUB_oValue2 = sAccKey;
                oFilte.Add(oCompVal);
                oFilte.setPosition(OrderDataPositions.ACCOUNT_KEY);
                PRI_oFilterWO.Add(oFilte);
                oFilte = new StringFilter();
                oCompVal = new CompareValues();
                oCompVal.PUB_oValue1 = sAccKey;
                oCompVal.PUB_oValue2 = sAccKey;
                oFilte.Add(oCompVal);
                oFilte.setPosition(OrderDataPositions.ACCOUNT_KEY);
                PRI_oFilterCO.Add(oFilte);
                if (sToken != null)
                {
                    oFilte = new StringFilter();
                    oCompVal = new CompareValues();
                    oCompVal.PUB_oValue1 = sToken;
                    oCompVal.PUB_oValue2 = sToken;
                    oFilte.Add(oCompVal);
                    oFilte.setPosition(OrderDataPositions.USER_MSG);
                    PRI_oFilterWO.Add(oFilte);
                    oFilte = new StringFilter();
                    oCompVal = new CompareValues();
                    oCompVal.PUB_oValue1 = sToken;
                    oCompVal.PUB_oValue2 = sToken;
                    oFilte.Add(oCompVal);
                    oFilte.setPosition(OrderDataPositions.USER_MSG);
                    PRI_oFilterCO.Add(oFilte);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public override void SetWindowText()
        {
            try
            {
                // The title is regenerated only when none is set, or when it is still "Actual
                // Orders" and the user did not choose it, so a user-defined title is kept.
                if (PRI_sTitle == null || (PRI_sTitle == "Actual Orders" && !PRI_bTitleUserDefined))
                {
                    PRI_sTitle = GetWindowNameCover();
                }
                this.Text = GenerateWindowText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        protected override void CommonInit()
        {
            // Events are wired first and tabbed mode is restored before the grids fill. The grids
            // are filled only if the store already reports working orders complete, and the
            // completed grid is capped at MAX_ROWS. Filters are then checked for both grids. The
            // combos default to " ALL" only when nothing is selected, so a selection restored from
            // saved data survives. The base initialisation runs last.
            try
            {
                InitEvents();
                if (PRI_bSvTabbed)
                {
                    ToggleTab();
                    PRI_oTbOrders.SelectedIndex = PRI_iSvTabIndex;
                }
                if (AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                {
                    InfoText = "Loading orders...";
                    doPopulateWO();
                    doPopulateCO(MAX_ROWS);
                    InfoText = null;
                }
                CheckFilter(PRI_oFilterWO, FilterTypes.WorkingOrder);
                CheckFilter(PRI_oFilterCO, FilterTypes.CompletedOrder);
                if (PRI_oCbAccounts.Items.Count > 0 && PRI_oCbAccounts.SelectedItem == null)
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                }
                if (PRI_oCbUsers.Items.Count > 0 && PRI_oCbUsers.SelectedItem == null)
                {
                    PRI_oCbUsers.SelectedItem = " ALL";
                }
                base.CommonInit();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        void SetNewColumnNames()
        {
            // The guard checks only the working grid. If it already has "Limit Price", the
            // completed-grid renames are skipped as well, which makes a second call a no-op. The
            // two grids get different rename sets: only the working grid renames "Lots", and only
            // the completed grid renames "Order Size Filled".
            try
            {
                if (PRI_oGdWO.Columns.IndexOf("Limit Price") != -1)
                {
                    return;
                }
                MainFrame.ChangeColumnName(PRI_oGdWO, "Price", "Limit Price");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Lots", "Qty To Fill");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Order Type", "Price Type");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Order Retention", "Order Duration");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Average Fill Price", "Avg Fill Price");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Open Close", "Position Disposition");

                MainFrame.ChangeColumnName(PRI_oGdCO, "Price", "Limit Price");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Type", "Price Type");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Retention", "Order Duration");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Avg. Price", "Avg Fill Price");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Open Close", "Position Disposition");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Size Filled", "Qty Filled");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Row cap passed to doPopulateCO in CommonInit.
        /// </summary>
        const int MAX_ROWS = 10000; 
        int PRI_iLast;

        
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            // The extended data is read before the base data is applied, and each grid is built
            // from its own saved grid data before its columns are renamed. Several values are cast
            // without a null check, including the heights, the visibility flag and, for unclosed
            // windows, the instance count. A missing entry throws, is logged, and leaves the rest
            // unapplied.
            try
            {
                SvAOData oSvAOData = (SvAOData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                SvGridData oWOData = (SvGridData)oSvAOData[SvAODataPos.WOGrid];
                PRI_oGdWO.InitGrid(oWOData, oSvData);
                SvGridData oCOData = (SvGridData)oSvAOData[SvAODataPos.COGrid];
                PRI_oGdCO.InitGrid(oCOData, oSvData);
                SetNewColumnNames();
                if (bIsUnclosedWindow)
                {
                    // Keeps the counter at the higher value. For example, a current 2 and a saved
                    // 5 give 5.
                    if (PUB_iInstanceCount < (int)oSvAOData[SvAODataPos.InstanceCount])
                    {
                        PUB_iInstanceCount = (int)oSvAOData[SvAODataPos.InstanceCount];
                    }
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                    {
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    }
                    else
                    {
                        // Without a stored window count, the count is taken from the saved window
                        // text.
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));
                    }
                    if(oWOData[SvGridDataPos.ScrollPos] != null)
                    {
                        PRI_iSvScrollPosWO = (int)oWOData[SvGridDataPos.ScrollPos];
                    }
                    if (oCOData[SvGridDataPos.ScrollPos] != null)
                    {
                        PRI_iSvScrollPosCO = (int)oCOData[SvGridDataPos.ScrollPos];
                    }
                    // The selections are restored before the filter buttons are shown, because the
                    // buttons follow the resulting combo text.
                    PRI_oCbAccounts.SelectedItem = oSvAOData[SvAODataPos.Account];
                    PRI_oCbUsers.SelectedItem = oSvAOData[SvAODataPos.User];
                    if(PRI_oCbAccounts.Text == "Filtered")
                    {
                        PRI_oBnAccountFilter.Visible = true;
                    }
                    if (PRI_oCbUsers.Text == "Filtered")
                    {
                        PRI_oBnUserFilter.Visible = true;
                    }
                }
                // The lists are copied so that later additions do not alter the saved data.
                // ArrayList.Clone is shallow, so the filter objects themselves are shared.
                PRI_oFilterWO = (ArrayList)((ArrayList)oSvAOData[SvAODataPos.WOFilter]).Clone();
                PRI_oFilterCO = (ArrayList)((ArrayList)oSvAOData[SvAODataPos.COFilter]).Clone();
                if (oSvAOData[SvAODataPos.FilterKw] != null)
				{
					PRI_oFilterKw = (ArrayList)((ArrayList)oSvAOData[SvAODataPos.FilterKw]).Clone();
				}
                // A window built from a model has its account, user and tree filters removed, so
                // it does not inherit another window's scoping. A restored window keeps them, and
                // its keyword filter is reconciled at ACCOUNT_KEY instead. Status filters are
                // cleared in both cases.
                if (!bIsUnclosedWindow)
				{
					RemoveAccFilter(PRI_oFilterWO);
					RemoveAccFilter(PRI_oFilterCO);
					RemoveUserFilter(PRI_oFilterWO);
					RemoveUserFilter(PRI_oFilterCO);
					ClearTreeFilters();
				}
                else
				{
					FixKwFilter(OrderDataPositions.ACCOUNT_KEY, PRI_oFilterWO, ref PRI_oFilterKw);
					FixKwFilter(OrderDataPositions.ACCOUNT_KEY, PRI_oFilterCO, ref PRI_oFilterKw);
				}
				ClearStatusFilters();
				SetWindowParams(oSvData);

                // The panel height is set before CalcPcIndep, and the saved fractions then
                // override the split through RepositionSplitter.
                PRI_oPnlWOC.Height = (int)oSvAOData[SvAODataPos.WOHeight];
                CalcPcIndep();
                if (oSvAOData[SvAODataPos.Grid1Pc] != null && oSvAOData[SvAODataPos.Grid2Pc] != null)
                {
                    PRI_fGrid1HeightPc = (float)oSvAOData[SvAODataPos.Grid1Pc];
                    PRI_fGrid2HeightPc = (float)oSvAOData[SvAODataPos.Grid2Pc];
                    RepositionSplitter();
                }
 
                // A hidden working-order panel also hides the splitter and switches the toggle
                // button and arrow captions.
                if (!(bool)oSvAOData[SvAODataPos.WOVisible])
                {
                    PRI_oPnlWOC.Visible = false;
                    PRI_oSpr2.Visible = false;
                    PRI_oBnSLeft.Text = "˟";
                    PRI_oLblDownArrow.Text = "v v v";
                }
                // Tabbed mode is only recorded here; CommonInit applies it once events are wired.
                if (oSvAOData[SvAODataPos.Tabbed] != null && ((bool) oSvAOData[SvAODataPos.Tabbed]))
                {
                    PRI_bSvTabbed = true;
                    if (oSvAOData[SvAODataPos.SelectedIndex] != null)
                    {
                        PRI_iSvTabIndex = (int)oSvAOData[SvAODataPos.SelectedIndex];
                    }
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //summary
		//Event handler invoked when the form is loaded
		//name
		//FrmLoad
		public void FrmLoad(Object oSender, EventArgs oArgs)
		{
			// CommonInit runs first so the grids are filled before anything below uses them. User
			// type "3", compared as a string, hides the manual-cancel and disable-user items with
			// their separators and renames the dashboard item. The saved scroll positions are
			// restored only after population, when rows exist, and are reset so they apply only
			// once. Registration with the order store comes last, after the initial fill.
			try
			{
                CommonInit();
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
                {
                    PRI_oMnuManualCancel.Visible = false;
                    PRI_oMnuManCancel2.Visible = false;
                    PRI_oMnuIBDash.Text = "Trader Dashboard";
                    PRI_oMnuDisableUserCO.Visible = false;
                    PRI_oMnuDisableUserWO.Visible = false;
                    PRI_oMnuSep60.Visible = false;
                    PRI_oMnuSep70.Visible = false;
                }
                if (!PUB_oFetchAll)
				{
					PRI_oMnuFetchAll.Visible = true;
					PRI_oTbnFetchAll.Visible = true;
					PRI_oMnuSep4.Visible = true;
					WOResponse.OnFetchAll += new MethodInvoker(OnFetchAll);
				}
                PRI_oMnuTimeBar.Visible = true;
                PRI_oMnuOrderFlow.Visible = false;
                PRI_oGdWO.Select();
                PRI_oGdWO.Focus();
                if (PRI_iSvScrollPosWO != -1)
                {
                    BestEffortScrollWO();
                    PRI_iSvScrollPosWO = -1;
                }
                if(PRI_iSvScrollPosCO != -1)
                {
                    BestEffortScrollCO();
                    PRI_iSvScrollPosCO = -1;
                }
                CheckAndSubscribeToElapsedTime();
                AppMain.PUB_oOrderStore.AddToNotifyList(this);
                AppMain.PUB_oOrderStore.OnWOComplete += new MethodInvoker(OnWOComplete);
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        public override bool ToggleFullScreen(Control oControl = null, int iIndex = -1)
        {
            // Refused while in link mode, returning false without toggling.
            try
            {
                if (!PRI_bLink)
                {
                    return base.ToggleFullScreen(oControl, iIndex);
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false; ;
            }
        }

        bool PRI_bLink;
        public void TryLink()
        {
            // Full screen is toggled before PRI_bLink is set, because the override refuses to
            // toggle once link mode is on. All working rows are then selected, and the link panel
            // is moved into the grid's parent and docked at the bottom. Savable-form features are
            // disabled, and the panel and then the grid are brought to the front.
            try
            {
                ToggleFullScreen(null, 0);
                for (int i = 0; i < PRI_oGdWO.DataRows.Count; i++)
                {
                    PRI_oGdWO.SelectedRows.Add(PRI_oGdWO.DataRows[i]);
                }
                PRI_bLink = true;
                PRI_oPnlLink.Visible = true;
                PRI_oGdWO.Parent.Controls.Add(PRI_oPnlLink);
                PRI_oPnlLink.Dock = DockStyle.Bottom;
                DisableSavableFormFeatures();
                PRI_oPnlLink.BringToFront();
                PRI_oGdWO.BringToFront();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

    
        public override void UpdateSettings()
        {
            // Reapplies row colours after a settings change. Each row's Tag must be a TagValue, or
            // the cast throws and the rest is logged and skipped.
            try
            {
                for (int i = 0; i < PRI_oGdWO.DataRows.Count; i++)
                {
                    // Working-order rows take the buy colour for a buy (as ApplyRowColorWO gave
                    // them). Every other type gets the sell colour.
                    if (((TagValue)PRI_oGdWO.DataRows[i].Tag).PUB_oOrderType == OrderType.Buy)
                    {
                        PRI_oGdWO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    }
                    else
                    {
                        PRI_oGdWO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                    }
                }
                for (int i = 0; i < PRI_oGdCO.DataRows.Count; i++)
                {
                    // Sell and SellShort share the sell colour. Completed rows of any type not
                    // listed here keep their current colour.
                    switch (((TagValue)PRI_oGdCO.DataRows[i].Tag).PUB_oOrderType)
                    {
                        case OrderType.Buy:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                            break;
                        case OrderType.Sell:
                        case OrderType.SellShort:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                            break;
                        case OrderType.FilledBuy:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.FilledBuyOrderColor;
                            break;
                        case OrderType.FilledSell:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.FilledSellOrderColor;
                            break;
                        case OrderType.Cancelled:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor;
                            break;
                        case OrderType.Rejected:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.RejectedOrderColor;
                            break;
                        case OrderType.Stopped:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.StoppedOrderColor;
                            break;
                        case OrderType.Failed:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.FailedOrderColor;
                            break;
                        case OrderType.PFBC:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.PFBCOrderColor;
                            break;
                        case OrderType.PFBR:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.PFBROrderColor;
                            break;
                        case OrderType.PFBF:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.PFBFOrderColor;
                            break;
                        case OrderType.TUI:
                            PRI_oGdCO.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.TUIOrderColor;
                            break;
                    }
                }
                // The base update runs after both grids are recoloured.
                base.UpdateSettings();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }
        

		//summary
		//Method to populate account numbers to the account combo
		//name
		//PopulateAccount
		void PopulateAccount()
		{
			// The account combo ends up holding exactly " ALL" and "Filtered". The leading space
			// in " ALL" must match the same string used in CommonInit when selecting the default.
			try
			{
				if(PRI_oCbAccounts != null)
				{
					PRI_oCbAccounts.Items.Clear();
				}

				PRI_oCbAccounts.Items.Add(" ALL");
				PRI_oCbAccounts.Items.Add("Filtered");
			}
			catch(System.Exception role)
			{
				PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(role);
			}
        }

        //summary
        //Method to populate user numbers to the user combo
        //name
        //PopulateUsers
        void PopulateUsers()
        {
            try
            {
                // Fills the user combo with the same two entries. BeginUpdate and EndUpdate
                // suppress redrawing while it changes.
                if (PRI_oCbUsers != null)
                {
                    PRI_oCbUsers.Items.Clear();
                }
                PRI_oCbUsers.BeginUpdate();
                PRI_oCbUsers.Items.Add(" ALL");
                PRI_oCbUsers.Items.Add("Filtered"); ;
                PRI_oCbUsers.EndUpdate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

		
		///  =========================///
		/// Update Count Methods   ///
		/// ========================///

		//summary
		//Method to update the count of working orders or completed orders
		//name
		//UpdateCount
        public void UpdateCount(int iCount, CountType oCountType)
		{
			// Builds "(shown/total)", where the total comes from the order store. For example,
			// iCount 12 with 40 working orders gives "(12/40)" on the label and "Working  (12/40)"
			// on the tab. Count types not listed change nothing.
			try
			{
                string sCount;
                switch(oCountType)
                {
                    case CountType.WorkingOrders:
                        sCount = "(" + iCount.ToString() + "/" + AppMain.PUB_oOrderStore.Working.ToString() + ")";
                        PRI_oLblWOCount.Text = sCount;
                        PRI_oTbnWorking.Text = "Working  " + sCount;
                        PRI_oTbOrders.ItemSize = PRI_oTbOrders.ItemSize;
                        break;
                    case CountType.CompletedOrders:
                        sCount = "(" + iCount.ToString() + "/" + AppMain.PUB_oOrderStore.Completed.ToString() + ")";
                        PRI_oLblCOCount.Text = sCount;
                        PRI_oTbnCompleted.Text = "Completed  " + sCount;
                        PRI_oTbOrders.ItemSize = PRI_oTbOrders.ItemSize;
						break;
                }
			}
			catch(Exception role)
			{
                AppMain.PUB_oCommonFuns.addToLog(role);
            }
        }

		///  =========================///
		/// Toolbar Button Handling   ///
		/// ========================///

		//summary
		//Method to handle Tools Menu button clicks
		//name
		//TbTMButtonClick
		private void TbTMButtonClick(object oSender, System.Windows.Forms.ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				// Buttons are matched by their tooltip text, so changing a tooltip stops its
				// action. Buttons with unknown text are ignored.
				switch(oArgs.Button.ToolTipText)
				{
					case "Fetch Today's Orders":
						FetchAll();
						break;
					case "Toggle tabbed mode":
						ToggleTab();
						break;
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

    }

}
