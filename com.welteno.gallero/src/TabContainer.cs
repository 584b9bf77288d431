/*
 * Hosts several SavableForm children as tabs in one window. Each child is turned into a
 * borderless, non-top-level control docked in PRI_oPnlWindow and paired with a TabPage in two
 * dictionaries that are always updated together. A selection change shows the chosen form and
 * hides the one shown before it, moves the header image, title and full-screen handling to the new
 * form, and closes forms whose tabs were removed earlier. Saved state round-trips through
 * GetExtendedData, which stores each tab's window data and the selected index, and through
 * ApplyWindowData and RecreateTabs, which rebuild hidden pages and leave PnlWindowVisibleChanged
 * to show the saved tab. Shortcut keys and the tab context menu lead to add, clone, close and
 * close-others, and removing the last tab closes the whole container.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xceed.Grid;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;



namespace com.welteno.gallero
{
    public partial class TabContainer : SavableForm, ISavable, IUpdateSettings
    {
        #region Public Fields
        #region Constant
        public const int WM_THEMECHANGED = 0x031A;
        #endregion
        #endregion

        #region PRI Properties
        /// <summary>
        /// Type used to build a new tab in AddAPage(). The form constructor sets it from the given
        /// form, and RecreateTabs sets it to each restored tab's type, so after a restore it holds
        /// the last restored tab's type. The "Restore Original Template" toolbar command also
        /// passes it.
        /// </summary>
        private System.Type PRI_oLastType;
        /// <summary>
        /// Index of the tab that the context-menu and shortcut commands act on, or -1 for none. It
        /// is set by the right-click hit test, by a mouse-down on the strip panel, or by
        /// Ctrl+Shift+F4 and Ctrl+D from the selected index. CloseOther, Duplicate and
        /// BnCloseTabClick reset it to -1.
        /// </summary>
        private int PRI_iLastIndex;
        /// <summary>
        /// Upper limit in pixels on each tab's width in FixSize. It equals the 160 set for ItemSize
        /// in the designer.
        /// </summary>
        private const int MAX_WIDTH = 160;
        /// <summary>
        /// Set the first time PnlWindowVisibleChanged finds a selected tab with no saved selection
        /// pending, so that repair runs only once per window.
        /// </summary>
        private bool PRI_bOneTimeSizeFix;
        /// <summary>
        /// Set just before the container closes itself after its last tab is gone. FrmClosing then
        /// skips the base closing logic, because CanCloseWindow has already asked the user.
        /// </summary>
        private bool PRI_bNoConfirmClose;

        /// <summary>
        /// Maps each tab page to the form it shows. Every key in this map is a value in
        /// PRI_oPageListRev and the other way round.
        /// </summary>
        Dictionary<TabPage, SavableForm> PRI_oPageList = new Dictionary<TabPage, SavableForm>();
        /// <summary>
        /// Reverse map, used by FrmChild_TextChanged to find the tab of a form that raised an
        /// event.
        /// </summary>
        Dictionary<SavableForm, TabPage> PRI_oPageListRev = new Dictionary<SavableForm, TabPage>();
        /// <summary>
        /// Forms whose tabs were removed while other tabs remained. They stay in the window panel
        /// until ShowSelectedTabContent closes them and removes them from it.
        /// </summary>
        List<SavableForm> PRI_oRemoveList = new List<SavableForm>();

        /// <summary>
        /// Selected index read from saved data. It waits here until the window panel becomes
        /// visible, and -1 means nothing is pending.
        /// </summary>
        int PRI_iSvSelTab = -1;


        #endregion

        #region Constructor & Destruction
        /// <summary>
        /// Build a tab container with one page
        /// </summary>
        /// <param name="oForm"></param>
        public TabContainer(SavableForm oForm)
        {
            // Any exception in setup is logged and the constructor returns normally, so the window
            // can still appear with some setup missing.
            try
            {
                InitializeComponent();

                // The override sets a property on PRI_oTbContainer, so it must run after
                // InitializeComponent.
                CommonConstructorItems();

                // Apply the same theme as the AppMain
                CommonInit();

                // Initialize fields
                PRI_oLastType = oForm.GetType();
                if (PRI_oLastType == null)
                    return;

                // The container takes over the child's attach/detach override.
                SetAttachedDetachedOverride(oForm.GetAttachedDetachedOverride());


                // A stored model for this child type sets the container's layout. Without one, the
                // attach state and the size are copied from the form instead.
                SvWindowData oSvData = AppMain.GetWindowModel(PRI_oLastType);
                if (oSvData != null)
                {
                    // false means this is not a window being restored, so ApplyWindowData only
                    // applies layout and builds no tabs.
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    // The argument is the inverse of the form's Attached flag: true when the form
                    // is detached, false when it is attached.
                    if (oForm.Attached)
                        HandleAttachRelease(false);
                    else
                        HandleAttachRelease(true);

                    Size = oForm.Size;
                }
                Icon = oForm.Icon;

                // The designer adds one page that is in neither dictionary. Clearing it first
                // means every page in the control came through AddAPage, so lookups by SelectedTab
                // find a form.
                PRI_oTbContainer.TabPages.Clear();
                AddAPage(oForm);
                // true makes FixSize widen the tab strip and work out tab widths for the single
                // tab.
                FixSize(true);

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Restores a whole container, tabs included, from saved data. true marks it as a window
        /// being restored.
        /// </summary>
        public TabContainer(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems();

                // Apply the same theme as the AppMain
                CommonInit();

                PRI_oTbContainer.TabPages.Clear();
                ApplyWindowData(oSvData, true);
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Like the constructor above, but the attach override goes to CommonConstructorItems and
        /// an optional save key is kept.
        /// </summary>
        public TabContainer(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems(bAttached);

                // Apply the same theme as the AppMain
                CommonInit();

                PRI_oTbContainer.TabPages.Clear();

                // Only a non-empty key replaces PRI_sSaveKey, yet SetAsASavedWindow gets the key
                // as passed, even when it is null or empty.
                if (!string.IsNullOrEmpty(sSaveKey))
                {
                    this.PRI_sSaveKey = sSaveKey;
                }
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds to the base setup. Being virtual, it can run before InitializeComponent only if the
        /// base class calls it, which the constructors here do not.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                base.CommonConstructorItems(bAttached);

                PRI_oTbContainer.AccessibleDefaultActionDescription = "Click to switch tabs";

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Save Functions

        /// <summary>
        /// Apply the saved setting data to the window
        /// </summary>
        /// <param name="oSvData">The saved setting data</param>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // Read before the base call. The as cast gives null when the slot holds something
                // else, and then no tabs are rebuilt.
                SvCommonWindowData oSvCommonData = oSvData[SvWindowDataPos.ExtendedData] as SvCommonWindowData;

                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                // Tabs and the selected index are restored only for a window being restored. A
                // window built from a model gets layout only.
                if (bIsUnclosedWindow && oSvCommonData != null)
                {
                    if (oSvCommonData[SvCommonWindowPos.WindowData] != null)
                    {
                        // The stored list is cast to ArrayList directly, so a different collection
                        // type throws and the exception is logged.
                        RecreateTabs((ArrayList)oSvCommonData[SvCommonWindowPos.WindowData]);
                    }
                    if (oSvCommonData[SvCommonWindowPos.SelectedIndex] != null)
                    {
                        // Kept so PnlWindowVisibleChanged can select it again once the panel is
                        // shown. RecreateTabs left the selection at -1, so this call is what first
                        // picks a tab.
                        this.PRI_iSvSelTab = (int)oSvCommonData[SvCommonWindowPos.SelectedIndex];
                        SelectATab(this.PRI_iSvSelTab);
                    }
                }
                // Runs after the tabs exist, so window parameters are applied to a filled
                // container.
                SetWindowParams(oSvData);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds one hidden page for each saved entry that names a type. Names ending in
        /// "OrderBookDynamic" are redirected to NewNewOrderBook. Each type is resolved with
        /// Type.GetType, which without an assembly-qualified name searches only the calling
        /// assembly and the core library, and entries it cannot resolve are skipped. Each type
        /// needs a constructor that takes one SvWindowData.
        /// </summary>
        private void RecreateTabs(ArrayList oTabList)
        {
            try
            {
                SavableForm oForm;
                string sName;
                // The foreach casts each element to SvWindowData. A wrong element or a failing
                // constructor throws, the catch below ends the loop, and later tabs are not
                // rebuilt.
                foreach (SvWindowData oNestedSvData in oTabList)
                {
                    if (oNestedSvData[SvWindowDataPos.WindowType] != null)
                    {
                        sName = (string)oNestedSvData[SvWindowDataPos.WindowType];
                        if (sName.EndsWith("OrderBookDynamic"))
                            sName = typeof(NewNewOrderBook).FullName;
                        PRI_oLastType = Type.GetType(sName);
                        if (PRI_oLastType != null)
                        {
                            oForm = (SavableForm)Activator.CreateInstance(PRI_oLastType, new object[] { oNestedSvData });
                            AddAHiddenPage(oForm);
                            // We select the tab at the end of the processing when pnl visible is changed.
                        }
                    }
                }
                // Leaves no tab selected after all pages are added. ApplyWindowData and
                // PnlWindowVisibleChanged then pick the saved tab.
                PRI_oTbContainer.SelectedIndex = -1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Passes the settings update to each child in tab order, then to the base. Exceptions are
        /// swallowed without logging, and a page missing from the map ends the loop before the base
        /// call.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                for (int i = 0; i < PRI_oTbContainer.TabPages.Count; i++)
                {
                    PRI_oPageList[PRI_oTbContainer.TabPages[i]].UpdateSettings();
                }
                base.UpdateSettings();
            }
            catch
            { ;}
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Empties only the bookkeeping collections. The hosted forms are neither closed nor
        /// disposed here.
        /// </summary>
        private void Clear()
        {
            try
            {
                PRI_oPageList.Clear();
                PRI_oPageListRev.Clear();
                PRI_oRemoveList.Clear();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clear runs first. If it or components.Dispose throws, the catch still calls base.Dispose
        /// after logging.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                Clear();
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        #endregion

        #region Event Handler

        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ShowSelectedTabContent();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The order matters: visible children are recorded first, then the newly selected form is
        /// shown, and only then is the recorded set hidden. The panel is therefore never empty
        /// between the two steps. Only SavableForm children are hidden and unbound. Other controls
        /// in the record stay visible.
        /// </summary>
        private void ShowSelectedTabContent()
        {
            try
            {

                List<Control> oChildControlsToHide = new List<Control>();
                SavableForm oForm = null;
                for (int i = 0; i < PRI_oPnlWindow.Controls.Count; i++)
                {
                    if (PRI_oPnlWindow.Controls[i].Visible)
                        oChildControlsToHide.Add(PRI_oPnlWindow.Controls[i]);
                }

                if (PRI_oTbContainer.SelectedTab != null)
                {
                    if (PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    {
                        oForm = PRI_oPageList[PRI_oTbContainer.SelectedTab];
                        // Moves the header image and full-screen handling to the new form. The
                        // hiding loop below calls UnbindHeader for the old one.
                        BindHeader(oForm);
                        oForm.Visible = true;

                        // Bug fix - 032: OB: In each tab of an OB the full screen button acts independently
                        ToggleFullScreen(oForm.FullScreen);
                        // Listeners get the form cast to NewNewOrderBook, which is null when the
                        // tab holds another form type.
                        if (OnOBActivated != null)
                            OnOBActivated(oForm as NewNewOrderBook);
                    }
                }

                for (int i = 0; i < oChildControlsToHide.Count; i++)
                {
                    SavableForm oSavableForm = oChildControlsToHide[i] as SavableForm;
                    if (oSavableForm != null)
                    {
                        oSavableForm.Visible = false;
                        UnbindHeader(oSavableForm);
                    }
                }

                // Forms queued by RemoveAPage are closed and taken out of the panel only after the
                // new selection is showing.
                for (int i = 0; i < PRI_oRemoveList.Count; i++)
                {
                    oForm = PRI_oRemoveList[i];
                    if (oForm != null)
                    {
                        oForm.Close();
                        PRI_oPnlWindow.Controls.Remove(oForm);
                    }
                }

                FixSize(false);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Hides every control in the panel without unbinding headers. PnlWindowVisibleChanged uses
        /// it before it selects a saved tab.
        /// </summary>
        private void HideAllTabContent()
        {
            try
            {
                for (int i = 0; i < PRI_oPnlWindow.Controls.Count; i++)
                {
                    PRI_oPnlWindow.Controls[i].Visible = false;
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns at once when there are no tabs, and with false it changes nothing. With true it
        /// makes the strip two pixels wider than the form. It then shares the space left of the add
        /// button, less 6 pixels, evenly among the tabs, with MAX_WIDTH as the cap.
        /// </summary>
        private void FixSize(bool bChangeSize)
        {
            try
            {
                int iLeft;
                if ((iLeft = PRI_oTbContainer.TabCount - 1) < 0)
                    return;

                if (bChangeSize)
                {
                    PRI_oTbContainer.Width = Width + 2;

                    // Example with the add button at x=546: 3 tabs give (546-6)/3 = 180, which is
                    // capped to 160. 5 tabs give 540/5 = 108, and 7 give 77.14, which is cut to
                    // 77.
                    double dTemp = (PRI_oBnAdd.Left - 6d) / PRI_oTbContainer.TabCount;
                    if (dTemp > MAX_WIDTH)
                        dTemp = MAX_WIDTH;

                    if (PRI_oTbContainer.TabCount != 0)
                        PRI_oTbContainer.ItemSize = new Size((int)dTemp, PRI_oTbContainer.ItemSize.Height);

                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Handles both the "+" button and the "New tab" menu item.
        /// </summary>
        private void BnAddClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AddAPage();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Needs PRI_oLastType and a public parameterless constructor on that type. If either is
        /// missing, no tab is added, and a failing constructor is logged.
        /// </summary>
        private void AddAPage()
        {
            try
            {
                if (PRI_oLastType == null)
                    return;
                SavableForm oForm = (SavableForm)Activator.CreateInstance(PRI_oLastType);
                AddAPage(oForm);
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Moves to the next tab and wraps from the last to the first; with 4 tabs, index 3 goes to
        /// 0. Setting SelectedIndex raises SelectedIndexChanged, which shows the content.
        /// </summary>
        private bool SelectNextPage()
        {
            try
            {
                int iPage;
                if (PRI_oTbContainer.SelectedIndex == PRI_oTbContainer.TabPages.Count - 1)
                    iPage = 0;
                else
                    iPage = PRI_oTbContainer.SelectedIndex + 1;

                PRI_oTbContainer.SelectedIndex = iPage;
                return true;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Moves to the previous tab and wraps from the first to the last; with 4 tabs, index 0
        /// goes to 3.
        /// </summary>
        private bool SelectPrevPage()
        {
            try
            {
                int iPage;
                if (PRI_oTbContainer.SelectedIndex == 0)
                    iPage = PRI_oTbContainer.TabPages.Count - 1;
                else
                    iPage = PRI_oTbContainer.SelectedIndex - 1;

                PRI_oTbContainer.SelectedIndex = iPage;
                return true;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// When the container closes itself after losing its last tab, the base handler is skipped
        /// entirely, so none of its closing logic runs.
        /// </summary>
        protected override void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                if (PRI_bNoConfirmClose)
                    return;

                base.FrmClosing(oSender, oArgs);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Closes the selected tab. The context-menu "Close tab" item closes the tab in
        /// PRI_iLastIndex instead.
        /// </summary>
        private void BnRemoveClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RemoveCurrentPage();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Asks only when the ConfirmCloseWindow option is on, and returns false only when the user
        /// picks Cancel. With the option off, or after any exception, it returns true and the close
        /// goes ahead.
        /// </summary>
        private bool CanCloseWindow()
        {
            try
            {
                if (AppMain.PUB_oGlobalOptions.ConfirmCloseWindow && AppMain.pMessage(String.Concat(
                    "Any data entered since you last saved settings will be lost when the window is closed.", "\n",
                    "Are you sure want to close the " + GetWindowName() + "?"
                    ), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Confirmation is asked only for the last tab, because removing it closes the whole
        /// container. PRI_bNoConfirmClose is then set so FrmClosing does not ask a second time.
        /// </summary>
        private void RemoveCurrentPage()
        {
            try
            {
                if (PRI_oTbContainer.SelectedTab == null)
                    return;

                if (PRI_oTbContainer.TabCount == 1 && !CanCloseWindow())
                {
                    return;
                }

                RemoveAPage(PRI_oTbContainer.SelectedTab);
                if (PRI_oTbContainer.TabCount == 0)
                {
                    this.PRI_bNoConfirmClose = true;
                    Close();
                    return;
                }
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The tab context menu is localized before the base localizes everything else.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeMenu(PRI_oMnuTab);
                base.OnSelectLanguage();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        [DllImport("uxtheme.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool IsAppThemed();

        private void DecideTheme()
        {
        }

        protected override void CommonInit()
        {
            try
            {
                PRI_oTs.Visible = false;
                base.CommonInit();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Create & Remove Tab
        /// <summary>
        /// Collapses the PRI_oSbpHIS status-bar panel. MinWidth is zeroed first because a panel
        /// does not take a Width below its MinWidth, and AutoSize None stops the width from being
        /// recomputed.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oSbpHIS != null)
                {
                    PRI_oSbpHIS.MinWidth = 0;
                    PRI_oSbpHIS.AutoSize = StatusBarPanelAutoSize.None;
                    PRI_oSbpHIS.Width = 0;
                }
                // BeginInvoke queues the call on the UI thread to run after this load handler
                // returns.
                BeginInvoke(new MethodInvoker(DecideTheme));
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns the form into a borderless child that fills the panel, registers it, selects its
        /// tab and loads it. TopLevel must be false before the form goes into
        /// PRI_oPnlWindow.Controls, because Windows Forms refuses to add a top-level form to
        /// another control. The form shown before stays visible until the new one has loaded.
        /// </summary>
        private void AddAPage(SavableForm oForm)
        {
            try
            {
                TabPage oTabPage;
                SavableForm oTempForm = null;

                oTabPage = new TabPageEx(oForm.Title);
                oForm.FormBorderStyle = FormBorderStyle.None;
                oForm.Dock = DockStyle.Fill;
                LeaveMdiParent(oForm);
                oForm.TopLevel = false;
                oForm.Contained = true;
                oForm.ContainerForm = this;


                // Both maps are filled before the tab is selected, because selecting raises
                // SelectedIndexChanged, and ShowSelectedTabContent looks the form up by tab. A
                // form already hosted makes the second Add throw, and the page is not added.
                PRI_oPageList.Add(oTabPage, oForm);
                PRI_oPageListRev.Add(oForm, oTabPage);

                // The previously selected form is unbound here, but it is hidden only at the end,
                // once the new form is loaded.
                if (PRI_oTbContainer.SelectedTab != null)
                {
                    if (PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    {
                        oTempForm = PRI_oPageList[PRI_oTbContainer.SelectedTab];
                        UnbindHeader(oTempForm);
                    }
                }

                // The tab is added before the form goes into the panel, and the form is in the
                // panel before it is selected below.
                PRI_oTbContainer.TabPages.Add(oTabPage);
                PRI_oPnlWindow.Controls.Add(oForm);

                // The caption comes from GetTabText, not the Title given to the TabPageEx
                // constructor. The TextChanged handler keeps the caption current afterwards.
                oTabPage.Text = oForm.GetTabText();
                oForm.TextChanged += new EventHandler(FrmChild_TextChanged);

                PRI_oTbContainer.SelectedTab = oTabPage;

                BindHeader(oForm);

                oForm.Visible = true;
                // FrmLoad runs after the form is docked, visible and bound to the header.
                oForm.FrmLoad();

                if (oTempForm != null)
                    oTempForm.Visible = false;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Mono leaves the MDI window manager of a form hooked to its size, location, text, visible and
        /// close events, where it throws once the form has no MDI parent: its handlers go first.
        /// </summary>
        internal static void LeaveMdiParent(Form oForm)
        {
            // Reads the form's private "window_manager" field through reflection. Where the field
            // does not exist, GetField returns null, the ?. gives null, and only MdiParent is
            // cleared. Handler names are built from event names: "SizeChanged" becomes
            // "FormSizeChangedHandler", while "Closed" maps to "FormClosed". CreateDelegate throws
            // if such a method is missing, and the exception goes to the caller's catch because
            // there is no try here.
            object oWm = typeof(Form).GetField("window_manager", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oForm);
            if (oWm != null && oWm.GetType().Name == "MdiWindowManager")
                foreach (string sEvent in new[] { "SizeChanged", "LocationChanged", "TextChanged", "VisibleChanged", "Closed" })
                    typeof(Form).GetEvent(sEvent).RemoveEventHandler(oForm, Delegate.CreateDelegate(typeof(EventHandler), oWm, sEvent == "Closed" ? "FormClosed" : "Form" + sEvent + "Handler"));
            oForm.MdiParent = null;
        }

        /// <summary>
        /// Sets a form up like AddAPage, but neither selects its tab nor binds the header.
        /// RecreateTabs uses it so restored tabs load without each one being shown in turn.
        /// </summary>
        private void AddAHiddenPage(SavableForm oForm)
        {
            try
            {
                TabPage oTabPage;

                oTabPage = new TabPageEx(oForm.Title);
                oForm.FormBorderStyle = FormBorderStyle.None;
                oForm.Dock = DockStyle.Fill;
                LeaveMdiParent(oForm);
                oForm.TopLevel = false;
                oForm.Contained = true;
                oForm.ContainerForm = this;


                PRI_oPageList.Add(oTabPage, oForm);
                PRI_oPageListRev.Add(oForm, oTabPage);
                PRI_oTbContainer.TabPages.Add(oTabPage);
                PRI_oPnlWindow.Controls.Add(oForm);

                oTabPage.Text = oForm.GetTabText();
                oForm.TextChanged += new EventHandler(FrmChild_TextChanged);

                // The form loads first and is then hidden. It stays hidden until its tab is
                // selected.
                oForm.FrmLoad();
                oForm.Visible = false;

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Indexes outside the tab range are ignored. Beyond setting the selection, it binds the
        /// header and shows the form itself. That matters because SelectedIndexChanged does not
        /// fire when the tab is already selected, so ShowSelectedTabContent would not run.
        /// </summary>
        private void SelectATab(int iIndex)
        {
            try
            {
                if (iIndex < 0 || iIndex >= PRI_oTbContainer.TabPages.Count)
                    return;

                TabPage oTabPage = PRI_oTbContainer.TabPages[iIndex];

                PRI_oTbContainer.SelectedTab = oTabPage;

                SavableForm oSavForm = PRI_oPageList[oTabPage];
                BindHeader(oSavForm);

                oSavForm.Visible = true;
                ToggleFullScreen(oSavForm.FullScreen);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets only the selection. Any display change relies on SelectedIndexChanged firing.
        /// </summary>
        private void SelectTabOnly(int iIndex)
        {
            try
            {
                if (iIndex < 0 || iIndex >= PRI_oTbContainer.TabPages.Count)
                    return;

                TabPage oTabPage = PRI_oTbContainer.TabPages[iIndex];
                PRI_oTbContainer.SelectedTab = oTabPage;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Container shortcuts come first. When a shortcut matches but its tab-count test fails,
        /// the key goes to the base, not to the child, because the forwarding branch runs only when
        /// no shortcut matched. Any other key goes to the selected form's FeedProcessCmdKey, and
        /// its result counts only if it reports the key handled. An exception marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == (Keys.T | Keys.Control))
                {
                    AddAPage();
                    return true;
                }
                else if (oKeyData == (Keys.Tab | Keys.Control))
                {
                    if (this.PRI_oTbContainer.TabCount > 1)
                    {
                        this.SelectNextPage();
                        return true;
                    }
                }
                else if (oKeyData == (Keys.Tab | Keys.Shift | Keys.Control))
                {
                    if (this.PRI_oTbContainer.TabCount > 1)
                    {
                        this.SelectPrevPage();
                        return true;
                    }
                }
                else if (oKeyData == (Keys.F4 | Keys.Control))
                {
                    RemoveCurrentPage();
                    return true;
                }
                else if (oKeyData == (Keys.F4 | Keys.Shift | Keys.Control))
                {
                    if (this.PRI_oTbContainer.TabPages.Count > 1)
                    {
                        this.PRI_iLastIndex = this.PRI_oTbContainer.SelectedIndex;
                        CloseOther();
                        return true;
                    }
                }
                else if (oKeyData == (Keys.D | Keys.Control))
                {
                    if (this.PRI_oTbContainer.TabPages.Count > 1)
                    {
                        this.PRI_iLastIndex = this.PRI_oTbContainer.SelectedIndex;
                        Duplicate();
                        return true;
                    }
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotRefreshWindowKey && AppMain.PUB_oGlobalOptions.HotRefreshWindowEnabled)
                {
                    if (TryRefreshWindow())
                    {
                        return true;
                    }
                }
                else
                {
                    if (this.PRI_oTbContainer.SelectedTab != null)
                    {
                        bool bHandled;
                        SavableForm oSavForm = null;
                        if (this.PRI_oPageList.ContainsKey(this.PRI_oTbContainer.SelectedTab))
                        {
                            oSavForm = this.PRI_oPageList[this.PRI_oTbContainer.SelectedTab];
                        }

                        if (oSavForm != null)
                        {
                            bool bResult = oSavForm.FeedProcessCmdKey(oKeyData, out bHandled);
                            if (bHandled)
                                return bResult;
                        }
                    }
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// The button is recognised by its tooltip text. The restore command applies the default
        /// model of PRI_oLastType to the container's own settings and skips the base handler.
        /// </summary>
        protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try
            {
                string sToolTips = oArgs.Button.ToolTipText;
                if (sToolTips == "Restore Original Template as Default")
                {
                    AppMain.ApplyDefaultModel(PRI_oSaveSettingsSolo, PRI_oLastType);
                    return;
                }

                base.TbButtonClick(oSender, oArgs);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Saves the selected child's settings and window data as the model for the child's type,
        /// not the container's. With no selected, registered tab it does nothing.
        /// </summary>
        protected override void MnuSetAsDefaultTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTbContainer.SelectedTab == null)
                    return;
                if (!PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    return;

                SavableForm oSF = PRI_oPageList[PRI_oTbContainer.SelectedTab];


                AppMain.SaveModel(oSF.GetSaveSettingsSolo(), MainFrame.GetSvWindowData(oSF)
                    , oSF.GetType(), false);

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies the default model of the selected child's type to that child only.
        /// </summary>
        protected override void MnuResetToDefaultTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTbContainer.SelectedTab == null)
                    return;
                if (!PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    return;

                SavableForm oSF = PRI_oPageList[PRI_oTbContainer.SelectedTab];
                AppMain.ApplyDefaultModel(oSF.GetSaveSettingsSolo(), oSF.GetType());
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the selected child's active grid, or null when no registered tab is selected or
        /// a call fails.
        /// </summary>
        public override GridEx GetActiveGrid()
        {
            try
            {
                if (PRI_oTbContainer.SelectedTab == null)
                    return null;
                if (!PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    return null;

                SavableForm oSF = PRI_oPageList[PRI_oTbContainer.SelectedTab];

                return oSF.GetActiveGrid();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }

        }

        /// <summary>
        /// Toggles full screen on the selected child. If the child then raises OnFullScreenChanged,
        /// the container follows through FrmChild_OnFullScreenChanged.
        /// </summary>
        protected override void MnuFcreenClick(object oSender, EventArgs oArgs)
        {
            try
            {

                if (PRI_oTbContainer.SelectedTab == null)
                    return;
                if (!PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    return;

                SavableForm oSF = PRI_oPageList[PRI_oTbContainer.SelectedTab];
                oSF.ToggleFullScreen(null, -1);

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only the selected tab's grids are returned. An empty list stands for no selection and
        /// for any failure.
        /// </summary>
        public override List<GridEx> GetGrids()
        {
            try
            {
                if (PRI_oTbContainer.SelectedTab == null ||
                    !PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    return new List<GridEx>();

                if (PRI_oPageList.Count > 0)
                    return PRI_oPageList[PRI_oTbContainer.SelectedTab].GetGrids();
                else
                    return new List<GridEx>();
            }
            catch
            {
                return new List<GridEx>();
            }
        }
        #endregion

        #region Header Hiding Function

        /// <summary>
        /// Copies the child's header bitmap into the container's header and turns off the child's
        /// own header. It also updates the window title unless the user set one. Each call adds one
        /// OnFullScreenChanged subscription.
        /// </summary>
        private void BindHeader(SavableForm oForm)
        {
            try
            {
                if (oForm == null)
                    return;

                PRI_oPnlHeader.BackgroundImage = oForm.GetHeaderBitmap();
                oForm.Header = false;
                RefitAllBGs();

                if (!TitleUserDefined)
                {
                    SetTitle(oForm);
                    base.SetWindowText();
                }

                oForm.OnFullScreenChanged += new EventHandler(FrmChild_OnFullScreenChanged);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes one full-screen subscription. A new delegate with the same target and method
        /// matches the stored one, so -= works. The header image is left until the next BindHeader.
        /// </summary>
        private void UnbindHeader(SavableForm oForm)
        {
            try
            {
                if (oForm == null)
                    return;

                oForm.OnFullScreenChanged -= new EventHandler(FrmChild_OnFullScreenChanged);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Helper
        /// <summary>
        /// Null pages and pages not in the map are ignored. With other tabs left, the form is only
        /// queued, and it stays in the panel until the next ShowSelectedTabContent run, which comes
        /// when a later selection change occurs. The last form is unhooked, hidden, closed and
        /// removed at once. A queued form keeps its TextChanged handler, but FrmChild_TextChanged
        /// ignores it because the reverse map no longer holds it.
        /// </summary>
        private void RemoveAPage(TabPage oPage)
        {
            try
            {
                if (oPage == null)
                    return;

                if (!PRI_oPageList.ContainsKey(oPage))
                    return;

                SavableForm oForm = PRI_oPageList[oPage];
                // do not dispose a form right away... It may be inside the PRI_oRemove. It 
                // will be removed when the active form changes.
                // temporary form is supposed to show a hollow gray space, similar to a slowly refreshing window.
                if (PRI_oTbContainer.TabPages.Count > 1)
                {
                    PRI_oRemoveList.Add(oForm);
                }
                else
                {
                    // if this is the last form, then just get rid of it.
                    oForm.TextChanged -= new EventHandler(FrmChild_TextChanged);
                    oForm.Visible = false;
                    oForm.Close();
                    PRI_oPnlWindow.Controls.Remove(oForm);
                }

                PRI_oPageList.Remove(oPage);
                PRI_oPageListRev.Remove(oForm);
                PRI_oTbContainer.TabPages.Remove(oPage);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Skipped while minimized, so the tab widths worked out for the restored size are kept.
        /// </summary>
        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (WindowState != FormWindowState.Minimized)
                {
                    FixSize(true);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Title

        /// <summary>
        /// Sets PRI_sTitle from the save name and the form's names. With no save name, a child
        /// named "Quotes" gives "Quotes - ES" for title "ES", and "Quotes" for an empty or null
        /// title. A title that equals the name once trimmed is kept as given. With save name
        /// "Desk1" the same cases give "Desk1 - ES", "Desk1" and "Desk1".
        /// </summary>
        private void SetTitle(SavableForm oForm)
        {
            try
            {
                string sContainerName = GetSaveName();
                string sChildName, sChildTitle;
                if (String.IsNullOrEmpty(sContainerName))
                {
                    sChildName = oForm.GetWindowName();
                    if (oForm.Title != null && oForm.Title.Trim() == sChildName)
                    {
                        PRI_sTitle = oForm.Title;
                    }
                    else
                    {
                        sChildTitle = oForm.Title;
                        if (!String.IsNullOrEmpty(sChildTitle))
                            sChildName += " - ";
                        PRI_sTitle = sChildName + sChildTitle;
                    }
                }
                else
                {
                    sChildName = oForm.GetWindowName();
                    if (oForm.Title != null && oForm.Title.Trim() == sChildName)
                    {
                        PRI_sTitle = sContainerName;
                    }
                    else
                    {
                        sChildTitle = oForm.Title;
                        if (!String.IsNullOrEmpty(sChildTitle))
                            sContainerName += " - ";
                        PRI_sTitle = sContainerName + sChildTitle;
                    }
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// PRI_sTitle is worked out only while it is null: first from the selected child, then from
        /// GetWindowNameCover as a fallback.
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                if (PRI_sTitle == null)
                {
                    if (PRI_oTbContainer.SelectedTab != null &&
                        PRI_oPageList.ContainsKey(PRI_oTbContainer.SelectedTab))
                    {
                        SavableForm oForm = PRI_oPageList[PRI_oTbContainer.SelectedTab];
                        SetTitle(oForm);
                    }
                    if (PRI_sTitle == null)
                    {
                        PRI_sTitle = GetWindowNameCover();
                    }

                }
                base.SetWindowText();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A sender that is not a SavableForm makes ContainsKey throw on null, and the exception is
        /// logged. The window title follows the child only for the selected tab and only when the
        /// user has not set a title, while the tab caption is always refreshed.
        /// </summary>
        private void FrmChild_TextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                TabPage oPage;
                SavableForm oForm = oSender as SavableForm;
                if (PRI_oPageListRev.ContainsKey(oForm))
                {
                    oPage = PRI_oPageListRev[oForm];
                    if (oPage == PRI_oTbContainer.SelectedTab && !TitleUserDefined)
                    {
                        SetTitle(oForm);
                        base.SetWindowText();
                    }
                    oPage.Text = oForm.GetTabText();
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region FullScreen

        /// <summary>
        /// Keeps the container's full-screen state in step with the child that raised the event.
        /// </summary>
        private void FrmChild_OnFullScreenChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SavableForm oForm = oSender as SavableForm;
                if (oForm != null)
                {
                    ToggleFullScreen(oForm.FullScreen);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// Clones the tab in PRI_iLastIndex, as set by the mouse-down handlers when the menu
        /// opened.
        /// </summary>
        private void MnuDuplicateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Duplicate();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the current one. Entering full screen
        /// hides the top panel and the tab strip. Leaving it shows the strip again, shows the top
        /// panel unless the banner is hidden, and recomputes tab widths. The result is true on
        /// every path.
        /// </summary>
        public bool ToggleFullScreen(bool bFullScreen)
        {
            try
            {
                if (bFullScreen && !PRI_bFullScreen)
                {
                    this.PRI_bFullScreen = true;
                    this.PRI_oPnlTop.Visible = false;
                    this.PRI_oPnlTabContainer.Visible = false;
                }
                else if (!bFullScreen && PRI_bFullScreen)
                {
                    this.PRI_bFullScreen = false;
                    this.PRI_oPnlTop.Visible = !GetHideBanner();
                    this.PRI_oPnlTabContainer.Visible = true;
                    FixSize(true);
                }
                return true;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Each mouse-down clears the target index. A right-click asks the native control which tab
        /// lies under the point, and that index is stored. The menu is attached only when the index
        /// is a real tab, so the menu commands act on the tab that was clicked, not necessarily the
        /// selected one.
        /// </summary>
        private void Tb_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_iLastIndex = -1;
                if (oArgs.Button == MouseButtons.Right)
                {
                    TCHITTESTINFO ohh = new TCHITTESTINFO(oArgs.X, oArgs.Y);
                    PRI_iLastIndex = SendMessage(PRI_oTbContainer.Handle, TCM_HITTEST, IntPtr.Zero, ref ohh);
                    if (PRI_iLastIndex >= 0 && PRI_iLastIndex < PRI_oTbContainer.TabPages.Count)
                    {
                        TabPage oTh = PRI_oTbContainer.TabPages[PRI_iLastIndex];
                        PRI_oTbContainer.ContextMenu = PRI_oMnuTab;
                    }
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Laid out like the native hit-test structure, a point of two ints followed by the flags.
        /// The message writes flags back, so the value set in the constructor is only a starting
        /// value.
        /// </summary>
        struct TCHITTESTINFO
        {
            public Point pt;
            public TCHITTESTFLAGS flags;

            public TCHITTESTINFO(int x, int y)
            {
                this.pt = new Point(x, y);
                //"Determines where on the tab the cursor is. It can be one or more of the following values." -MSDN
                this.flags = TCHITTESTFLAGS.TCHT_ONITEM;
            }
        }
        [Flags]
        enum TCHITTESTFLAGS
        {
            TCHT_NOWHERE = 0x0001,
            TCHT_ONITEMICON = 0x0002,
            TCHT_ONITEMLABEL = 0x0004,
            TCHT_ONITEM = TCHT_ONITEMICON | TCHT_ONITEMLABEL
        }
        /// <summary>
        /// Tab-control hit-test message. Sent with SendMessage, it returns the index of the tab at
        /// the point, or -1 when there is none.
        /// </summary>
        const int TCM_HITTEST = 0x130D;
        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref TCHITTESTINFO lParam);

        /// <summary>
        /// Detaches the menu on every mouse-up, so a later right-click outside any tab gets no tab
        /// menu from the control.
        /// </summary>
        private void Tb_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oTbContainer.ContextMenu = null;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Any click on the strip panel makes the selected tab the target. It hides "Close other
        /// tabs" when there are fewer than two tabs and leaves the menu attached to the panel.
        /// </summary>
        private void PnlTabMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.PRI_iLastIndex = this.PRI_oTbContainer.SelectedIndex;
                if (this.PRI_oTbContainer.TabPages.Count < 2)
                {
                    PRI_oMnuCloseOther.Visible = false;
                }
                else
                {
                    PRI_oMnuCloseOther.Visible = true;
                }
                PRI_oPnlTabContainer.ContextMenu = PRI_oMnuTab;

            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuCloseOtherClick(object oSender, EventArgs oArgs)
        {
            try
            {
                CloseOther();
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Asks for confirmation when more than one tab would be affected, then removes every tab
        /// except the target. After each removal i steps back because the list shifts. Example:
        /// with tabs [A,B,C] and B kept, i=0 removes A to give [B,C], i returns to 0 and keeps B,
        /// then i=1 removes C. Forms removed this way stay queued until the selection next changes.
        /// </summary>
        private void CloseOther()
        {
            try
            {
                if (this.PRI_iLastIndex < 0 || this.PRI_iLastIndex >= this.PRI_oTbContainer.TabPages.Count)
                    return;

                if (PRI_oTbContainer.TabCount > 1 && !CanCloseWindow())
                {
                    return;
                }


                TabPage oPage = this.PRI_oTbContainer.TabPages[this.PRI_iLastIndex];

                for (int i = 0; i < this.PRI_oTbContainer.TabPages.Count; i++)
                {
                    if (this.PRI_oTbContainer.TabPages[i] != oPage)
                    {
                        this.RemoveAPage(this.PRI_oTbContainer.TabPages[i]);
                        i--;
                    }
                }
                this.PRI_iLastIndex = -1;
                if (PRI_oTbContainer.TabCount == 0)
                {
                    this.PRI_bNoConfirmClose = true;
                    Close();
                    return;
                }
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds a new form of the same type from the source form's current window data, through
        /// its one-argument constructor. It then adds and selects it as a new tab.
        /// </summary>
        private void Duplicate()
        {
            try
            {
                if (this.PRI_iLastIndex < 0 || this.PRI_iLastIndex >= this.PRI_oTbContainer.TabPages.Count)
                    return;

                TabPage oPage = this.PRI_oTbContainer.TabPages[this.PRI_iLastIndex];
                SavableForm oSF = PRI_oPageList[oPage];
                SavableForm oForm = (SavableForm)Activator.CreateInstance(oSF.GetType(), new object[] { MainFrame.GetSvWindowData(oSF) });
                AddAPage(oForm);
                this.PRI_iLastIndex = -1;
                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Closes the tab in PRI_iLastIndex. Confirmation is asked only when it is the last tab. If
        /// a tab other than the selected one was closed, the earlier selection is set again,
        /// because the removal may have moved it.
        /// </summary>
        private void BnCloseTabClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_iLastIndex < 0 || PRI_iLastIndex >= PRI_oTbContainer.TabPages.Count)
                    return;

                if (PRI_oTbContainer.TabCount == 1 && !CanCloseWindow())
                {
                    return;
                }

                TabPage oSelectedTab = PRI_oTbContainer.SelectedTab;
                TabPage oTab = PRI_oTbContainer.TabPages[PRI_iLastIndex];
                RemoveAPage(oTab);
                this.PRI_iLastIndex = -1;
                if (PRI_oTbContainer.TabCount == 0)
                {
                    this.PRI_bNoConfirmClose = true;
                    Close();
                    return;
                }
                if (oSelectedTab != oTab)
                    PRI_oTbContainer.SelectedTab = oSelectedTab;

                FixSize(true);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region SaveView
        /// <summary>
        /// Passes the status-bar setting to every child in tab order.
        /// </summary>
        public override void StatusBar(bool bVisible)
        {
            try
            {
                SavableForm oForm;
                for (int i = 0; i < PRI_oTbContainer.TabPages.Count; i++)
                {
                    oForm = PRI_oPageList[PRI_oTbContainer.TabPages[i]];
                    oForm.StatusBar(bVisible);
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Packs the window data of each ISavable child, in tab order, together with the selected
        /// index. ApplyWindowData and RecreateTabs read back the same pair. Children with no data
        /// are left out. Any exception returns null.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SavableForm oForm;
                SvWindowData oSvData;
                ArrayList oTabList = new ArrayList();
                SvCommonWindowData oSvCommonData = new SvCommonWindowData();
                for (int i = 0; i < PRI_oTbContainer.TabPages.Count; i++)
                {
                    oForm = PRI_oPageList[PRI_oTbContainer.TabPages[i]];
                    if (oForm is ISavable)
                    {
                        oSvData = MainFrame.GetSvWindowData(oForm);
                        if (oSvData != null)
                            oTabList.Add(oSvData);
                    }
                }
                oSvCommonData[SvCommonWindowPos.WindowData] = oTabList;
                oSvCommonData[SvCommonWindowPos.SelectedIndex] = PRI_oTbContainer.SelectedIndex;
                return oSvCommonData;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Uses the selected child's window name, and falls back to the base name when nothing
        /// registered is selected or a call fails.
        /// </summary>
        public override string GetWindowName()
        {
            try
            {
                if (this.PRI_oTbContainer.SelectedTab == null ||
                    !this.PRI_oPageList.ContainsKey(this.PRI_oTbContainer.SelectedTab))
                    return base.GetWindowName();

                SavableForm oForm = this.PRI_oPageList[this.PRI_oTbContainer.SelectedTab];
                return oForm.GetWindowName();
            }
            catch
            {
                return base.GetWindowName();
            }
        }

        /// <summary>
        /// When MainFrame.IsOriginallyEmpty treats the base title as empty, GetWindowNameCover is
        /// used instead.
        /// </summary>
        public override string Title
        {
            get
            {
                string sTitle = base.Title;
                if (MainFrame.IsOriginallyEmpty(sTitle))
                {
                    return GetWindowNameCover();
                }

                return sTitle;
            }
        }

        /// <summary>
        /// On becoming visible after a restore, it hides every child and shows the saved tab, then
        /// clears the pending index. Otherwise, once per window, a selected tab whose form is still
        /// hidden is shown and the sizes are recomputed. A selected tab missing from the map throws
        /// in the indexer, and the exception is logged.
        /// </summary>
        private void PnlWindowVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oPnlWindow.Visible)
                {
                    if (PRI_iSvSelTab != -1)
                    {
                        HideAllTabContent();
                        SelectATab(PRI_iSvSelTab);
                        PRI_iSvSelTab = -1;
                    }
                    else if (PRI_oTbContainer.SelectedTab != null && !PRI_bOneTimeSizeFix)
                    {
                        PRI_bOneTimeSizeFix = true;
                        SavableForm oSavForm = this.PRI_oPageList[PRI_oTbContainer.SelectedTab];
                        if (oSavForm?.Visible == false)
                        {
                            SelectATab(PRI_oTbContainer.SelectedIndex);
                            FixSize(true);
                        }
                    }
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the selected child as a NewNewOrderBook, or null when no tab is selected or the
        /// child is of another type.
        /// </summary>
        private NewNewOrderBook GetActiveOB()
        {
            try
            {
                if (this.PRI_oTbContainer.SelectedTab != null)
                {
                    return this.PRI_oPageList[this.PRI_oTbContainer.SelectedTab] as NewNewOrderBook;
                }
                return null;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        /// <summary>
        /// Raises the shared event with this container's selected order book, which may be null.
        /// </summary>
        private void FrmActivated(object oSender, EventArgs oArgs)
        {
            try
            {
                if (OnOBActivated != null)
                    OnOBActivated(GetActiveOB());
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Static, so one set of listeners serves every container. They hear about activations and
        /// tab changes from all of them, and the event keeps its subscribers reachable for as long
        /// as they stay subscribed.
        /// </summary>
        public static event Action<NewNewOrderBook> OnOBActivated;
    }
}
