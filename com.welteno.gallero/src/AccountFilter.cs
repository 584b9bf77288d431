/*
 * Shows a checkbox list of accounts from which the user picks the accounts to filter on, with an
 * optional keyword and a search box that highlights matching rows. One shared form is handed out
 * by the static Instance methods, which load the list from AppMain and pre-check the entries of a
 * StringFilter. Apply and OK pass the checked account ids and the keyword to the OnApplyFilter
 * callback. Cancel passes the snapshot taken by SetOrgFilters to OnCancelFilter. The account store
 * sends notifications that add, rename or remove rows while the form lives. A form that is not
 * closable is hidden rather than closed, so it can be used again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace com.welteno.gallero
{
    /// <summary>
    /// Account filter class
    /// </summary>
    public class AccountFilter : Popup, INotification
    {
        private PanelWithBorder PRI_oPanel1;
        private System.Windows.Forms.Button PRI_oBnOK;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private System.Windows.Forms.Button PRI_oBnApply;
        private System.ComponentModel.Container components = null;
        private ListViewCS PRI_oLvAccounts;
        private System.Windows.Forms.ColumnHeader PRI_oLvhAccounts;
        private PanelWithBorder PRI_oPnlKeyword;
        private TextBoxEx PRI_oTxtKeyword;
        private System.Windows.Forms.CheckBox PRI_oChkKeyword;
        private LinkLabelEx PRI_oLblDeselectAll;
        private LinkLabelEx PRI_oLblSelectAll;
        /// <summary>
        /// Called by ApplySettings with the raw account ids of the checked rows and the trimmed
        /// keyword, or null when no keyword is in use. BeforeCloseForm clears it.
        /// </summary>
        public ApplyFilter OnApplyFilter;
        /// <summary>
        /// Called on Cancel with PRI_oOrgFilters, but only when SetOrgFilters has filled that list.
        /// </summary>
        public Action<List<ArrayList>> OnCancelFilter;
        /// <summary>
        /// Snapshot of the filter lists taken by SetOrgFilters. The first Instance overload and
        /// BeforeCloseForm reset it to null, and null skips the Cancel callback.
        /// </summary>
        public List<ArrayList> PRI_oOrgFilters;
        /// <summary>
        /// CompareValues entries taken from the StringFilter. Exact entries check rows;
        /// partial-match entries fill the keyword box.
        /// </summary>
        private ArrayList PRI_oAccFilter = null;
        public MethodInvoker OnAccFilterClosing;
        /// <summary>
        /// The single shared form. Dispose resets it so the next Instance call builds a new one.
        /// </summary>
        private static AccountFilter PRI_oInstance;
        /// <summary>
        /// Maps each raw account id (the row's Tag) to its row, so filters and notifications find
        /// rows without scanning. It must be kept in step with the ListView's Items.
        /// </summary>
        private Dictionary<string, ListViewItem> PRI_oAccounts = new Dictionary<string, ListViewItem>();
        /// <summary>
        /// True while LvCheckedChanged is attached to ItemCheck. It prevents a second subscription
        /// and lets code detach the handler before changing checks itself.
        /// </summary>
        private bool PRI_bItemCheck = false;
        /// <summary>
        /// Set when a row's "checked" marker subitem is added or removed, so the list is sorted
        /// again afterwards.
        /// </summary>
        private bool PRI_bResort = false;
        /// <summary>
        /// Set only by the overload of PopulateAccounts that takes no arguments. Until it is set,
        /// SelectAccounts does a full load and OnGenNotify ignores notifications.
        /// </summary>
        private bool PRI_bAccLoaded = false;
        /// <summary>
        /// When false, closing is cancelled and the form is hidden instead, so the instance stays
        /// alive.
        /// </summary>
        private bool PRI_bClosable;
        private PanelWithBorder PRI_oPnlSearch;
        private TextBoxEx PRI_oTxtSearch;
        /// <summary>
        /// The search match that LvEnter selects the next time the list gets focus. It is then
        /// cleared.
        /// </summary>
        private ListViewItem PRI_oLvSel = null;
        /// <summary>
        /// Every row that matched the last search, in list order. Navigate cycles through it.
        /// </summary>
        private List<ListViewItem> PRI_oLvSelList = new List<ListViewItem>();
        /// <summary>
        /// Index into PRI_oLvSelList of the current match, or -1 after a search that found nothing.
        /// </summary>
        private int PRI_iSel;

        /// <summary>
        /// Builds the controls and registers with the account store so OnGenNotify receives account
        /// changes. The Deselect All link is then placed 2 pixels right of the auto-sized Select
        /// All link, so the two links never overlap. Errors are only logged, which can leave a
        /// half-built form.
        /// </summary>
        public AccountFilter(bool bClosable)
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                PRI_bClosable = bClosable;

                PRI_oLblDeselectAll.Left = PRI_oLblSelectAll.Right + 2;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shows or hides both select links and the keyword controls together. When hidden, only
        /// row checks and search remain.
        /// </summary>
        public void SetSelectAll(bool bEnable)
        {
            try
            {
                PRI_oLblSelectAll.Visible = bEnable;
                PRI_oLblDeselectAll.Visible = bEnable;
                PRI_oChkKeyword.Visible = bEnable;
                PRI_oTxtKeyword.Visible = bEnable;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Select accounts for the given filter
        /// </summary>
        public void SelectAccounts(StringFilter oAccFilter)
        {
            try
            {
                // TextChanged is detached while the box is cleared, so TxtChanged does not enable
                // Apply or tick the keyword checkbox for a change made by code.
                PRI_oTxtKeyword.TextChanged -= TxtChanged;
                PRI_oTxtKeyword.Text = "";
                PRI_oTxtKeyword.TextChanged += TxtChanged;
                PRI_oChkKeyword.Checked = false;
                if (oAccFilter != null)
                {
                    PRI_oAccFilter = oAccFilter.getCompareParams();
                }
                else
                {
                    PRI_oAccFilter = null;
                }
                PRI_oTxtSearch.Text = string.Empty;

                // The first call does a full load, which applies PRI_oAccFilter itself, so the
                // reset steps below are not needed.
                if (!PRI_bAccLoaded)
                {
                    PopulateAccounts();
                    return;
                }

                //deselect
                foreach (ListViewItem oLvi in PRI_oLvAccounts.Items)
                {
                    // Clears the search highlight colours left by SearchItem, since the search
                    // text was just emptied.
                    oLvi.BackColor = Color.White;
                }
                if (PRI_bItemCheck)
                {
                    // ItemCheck is detached so that the check changes below do not enable Apply or
                    // strip markers. FrmVisibleChanged attaches it again when the form is shown.
                    PRI_oLvAccounts.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                    PRI_bItemCheck = false;
                }
                // The checked indices are copied first, because unchecking rows while enumerating
                // CheckedIndices would change the collection being enumerated.
                ArrayList oArr = new ArrayList();
                foreach (int index in PRI_oLvAccounts.CheckedIndices)
                {
                    oArr.Add(index);
                }
                for (int i = 0; i < oArr.Count; ++i)
                {
                    ListViewItem oItem = PRI_oLvAccounts.Items[(int)oArr[i]];
                    oItem.Checked = false;
                    if (oItem.SubItems.Count > 1)
                    {
                        // Removes the "checked" marker subitem, so only rows of the new filter
                        // carry it.
                        oItem.SubItems.RemoveAt(1);
                    }
                }

                if (PRI_oAccFilter != null)
                {
                    //select
                    for (int i = 0; i < PRI_oAccFilter.Count; i++)
                    {
                        CompareValues oV = (CompareValues)PRI_oAccFilter[i];
                        string sValue = oV.PUB_oValue1 as string;
                        // A partial-match entry sets the keyword rather than checking a row. If
                        // there are several, the last one wins.
                        if (oV.PUB_bPartialMatch)
                        {
                            PRI_oChkKeyword.Checked = true;
                            PRI_oTxtKeyword.TextChanged -= TxtChanged;
                            PRI_oTxtKeyword.Text = sValue;
                            PRI_oTxtKeyword.TextChanged += TxtChanged;
                            continue;
                        }
                        // Ids that have no row in the list are skipped without error.
                        if (PRI_oAccounts.ContainsKey(sValue))
                        {
                            ListViewItem oItem = PRI_oAccounts[sValue];
                            if (oItem.SubItems.Count < 2)
                            {
                                oItem.SubItems.Add("checked");
                            }
                            oItem.Checked = true;
                        }
                    }
                }
                // The form now shows exactly what the filter holds, so nothing is waiting to be
                // applied.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the shared form and creates it on first use. On later calls bClosable is
        /// ignored. A visible instance is hidden first, so showing it again runs the VisibleChanged
        /// setup. A null filter keeps the previous PRI_oAccFilter, which BeforeCloseForm sets to
        /// null on close. Returns null if an exception is logged.
        /// </summary>
        public static AccountFilter Instance(StringFilter oAccFilter, bool bClosable)
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new AccountFilter(bClosable);
                }
                else
                {
                    PRI_oInstance.Visible = false;
                }
                if (oAccFilter != null)
                {
                    PRI_oInstance.PRI_oAccFilter = oAccFilter.getCompareParams();
                }
                PRI_oInstance.PopulateAccounts();
                // Earlier Cancel snapshots are dropped. The caller must call SetOrgFilters after
                // this if Cancel is to restore anything.
                PRI_oInstance.PRI_oOrgFilters = null;
                PRI_oInstance.PRI_oBnApply.Enabled = false;
                return PRI_oInstance;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Works like the other overload, but lists only the accounts that GetAccountsIB returns
        /// for sIBID. It leaves PRI_oOrgFilters as it was and does not set PRI_bAccLoaded.
        /// </summary>
        public static AccountFilter Instance(StringFilter oAccFilter, string sIBID, bool bClosable)
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new AccountFilter(bClosable);
                }
                else
                {
                    PRI_oInstance.Visible = false;
                }
                if (oAccFilter != null)
                {
                    PRI_oInstance.PRI_oAccFilter = oAccFilter.getCompareParams();
                }
                PRI_oInstance.PopulateAccounts(sIBID);
                PRI_oInstance.PRI_oBnApply.Enabled = false;
                return PRI_oInstance;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Stores a shallow copy of each list, so later changes to the caller's lists do not alter
        /// the snapshot. Null lists are kept as null entries, so each position still matches its
        /// argument. For example, (a, null, b) is stored as [copy of a, null, copy of b].
        /// </summary>
        public void SetOrgFilters(params ArrayList[] oLists)
        {
            try
            {
                PRI_oOrgFilters = new List<ArrayList>();
                foreach (ArrayList oArr in oLists)
                {
                    if (oArr != null)
                    {
                        PRI_oOrgFilters.Add(oArr.Clone() as ArrayList);
                    }
                    else
                    {
                        PRI_oOrgFilters.Add(oArr);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Unregisters first, so the store stops sending notifications to a form that is
                // going away.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                try
                {
                    PRI_oLvSelList.Clear();
                    PRI_oLvSel = null;
                }
                catch { }
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                // Clearing the static reference makes the next Instance call build a new form.
                PRI_oInstance = null;
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // base.Dispose still runs after a logged error, so the form's handles are
                // released.
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Designer layout: an OK/Cancel/Apply bar, a keyword panel and a search panel are docked
        /// at the bottom, and the account list fills the rest. OK and Cancel are the Accept and
        /// Cancel buttons, so Enter and Escape trigger them. ItemCheck is not wired here;
        /// FrmVisibleChanged attaches it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountFilter));
            PRI_oPanel1 = new PanelWithBorder();
            PRI_oLblDeselectAll = new LinkLabelEx();
            PRI_oLblSelectAll = new LinkLabelEx();
            PRI_oBnOK = new System.Windows.Forms.Button();
            PRI_oBnCancel = new System.Windows.Forms.Button();
            PRI_oBnApply = new System.Windows.Forms.Button();
            PRI_oLvAccounts = new ListViewCS();
            PRI_oLvhAccounts = new System.Windows.Forms.ColumnHeader();
            PRI_oPnlKeyword = new PanelWithBorder();
            PRI_oTxtKeyword = new TextBoxEx();
            PRI_oChkKeyword = new System.Windows.Forms.CheckBox();
            PRI_oPnlSearch = new PanelWithBorder();
            PRI_oTxtSearch = new TextBoxEx();
            PRI_oPanel1.SuspendLayout();
            PRI_oPnlKeyword.SuspendLayout();
            PRI_oPnlSearch.SuspendLayout();
            SuspendLayout();
            // 
            // PRI_oPanel1
            // 
            PRI_oPanel1.Angle = 90;
            PRI_oPanel1.BackColor = System.Drawing.SystemColors.Control;
            PRI_oPanel1.BackgroundImage = (System.Drawing.Image)resources.GetObject("PRI_oPanel1.BackgroundImage");
            PRI_oPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPanel1.BellShape = false;
            PRI_oPanel1.BorderColor = Color.Empty;
            PRI_oPanel1.Controls.Add(PRI_oLblDeselectAll);
            PRI_oPanel1.Controls.Add(PRI_oLblSelectAll);
            PRI_oPanel1.Controls.Add(PRI_oBnOK);
            PRI_oPanel1.Controls.Add(PRI_oBnCancel);
            PRI_oPanel1.Controls.Add(PRI_oBnApply);
            PRI_oPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            PRI_oPanel1.GradientColor1 = Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            PRI_oPanel1.GradientColor2 = Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            PRI_oPanel1.Location = new System.Drawing.Point(0, 391);
            PRI_oPanel1.ManualRepaint = false;
            PRI_oPanel1.Name = "PRI_oPanel1";
            PRI_oPanel1.Size = new System.Drawing.Size(336, 26);
            PRI_oPanel1.TabIndex = 3;
            // 
            // PRI_oLblDeselectAll
            // 
            PRI_oLblDeselectAll.AutoSize = true;
            PRI_oLblDeselectAll.BackColor = Color.Transparent;
            PRI_oLblDeselectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oLblDeselectAll.LinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblDeselectAll.Location = new System.Drawing.Point(61, 6);
            PRI_oLblDeselectAll.Name = "PRI_oLblDeselectAll";
            PRI_oLblDeselectAll.ShowFocusRect = true;
            PRI_oLblDeselectAll.Size = new System.Drawing.Size(63, 16);
            PRI_oLblDeselectAll.TabIndex = 9;
            PRI_oLblDeselectAll.TabStop = true;
            PRI_oLblDeselectAll.Text = "Deselect All";
            PRI_oLblDeselectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            PRI_oLblDeselectAll.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblDeselectAll.OnEnterPressed += LblDeslectAllEnterPressed;
            PRI_oLblDeselectAll.Click += LblDeselectAllClick;
            // 
            // PRI_oLblSelectAll
            // 
            PRI_oLblSelectAll.AutoSize = true;
            PRI_oLblSelectAll.BackColor = Color.Transparent;
            PRI_oLblSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oLblSelectAll.LinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblSelectAll.Location = new System.Drawing.Point(5, 6);
            PRI_oLblSelectAll.Name = "PRI_oLblSelectAll";
            PRI_oLblSelectAll.ShowFocusRect = true;
            PRI_oLblSelectAll.Size = new System.Drawing.Size(50, 16);
            PRI_oLblSelectAll.TabIndex = 8;
            PRI_oLblSelectAll.TabStop = true;
            PRI_oLblSelectAll.Text = "Select All";
            PRI_oLblSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            PRI_oLblSelectAll.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblSelectAll.OnEnterPressed += LblSelectAllEnterPressed;
            PRI_oLblSelectAll.Click += LblSelectAllClick;
            // 
            // PRI_oBnOK
            // 
            PRI_oBnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oBnOK.Location = new System.Drawing.Point(168, 4);
            PRI_oBnOK.Name = "PRI_oBnOK";
            PRI_oBnOK.Size = new System.Drawing.Size(54, 20);
            PRI_oBnOK.TabIndex = 0;
            PRI_oBnOK.Text = "&OK";
            PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oBnCancel.Location = new System.Drawing.Point(224, 4);
            PRI_oBnCancel.Name = "PRI_oBnCancel";
            PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
            PRI_oBnCancel.TabIndex = 1;
            PRI_oBnCancel.Text = "&Cancel";
            PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnApply
            // 
            PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBnApply.Enabled = false;
            PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oBnApply.Location = new System.Drawing.Point(280, 4);
            PRI_oBnApply.Name = "PRI_oBnApply";
            PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
            PRI_oBnApply.TabIndex = 2;
            PRI_oBnApply.Text = "&Apply";
            PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // PRI_oLvAccounts
            // 
            PRI_oLvAccounts.AllowRowReorder = true;
            PRI_oLvAccounts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            PRI_oLvAccounts.CheckBoxes = true;
            PRI_oLvAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            PRI_oLvhAccounts});
            PRI_oLvAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
            PRI_oLvAccounts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            PRI_oLvAccounts.HideSelection = false;
            PRI_oLvAccounts.Location = new System.Drawing.Point(0, 0);
            PRI_oLvAccounts.Name = "PRI_oLvAccounts";
            PRI_oLvAccounts.Size = new System.Drawing.Size(336, 316);
            PRI_oLvAccounts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            PRI_oLvAccounts.TabIndex = 1;
            PRI_oLvAccounts.UseCompatibleStateImageBehavior = false;
            PRI_oLvAccounts.View = System.Windows.Forms.View.Details;
            PRI_oLvAccounts.SizeChanged += LvSizeChanged;
            PRI_oLvAccounts.Enter += LvEnter;
            // 
            // PRI_oLvhAccounts
            // 
            PRI_oLvhAccounts.Width = 315;
            // 
            // PRI_oPnlKeyword
            // 
            PRI_oPnlKeyword.Angle = 90;
            PRI_oPnlKeyword.BackColor = Color.FromArgb(234, 234, 234);
            PRI_oPnlKeyword.BackgroundImageLayout = ImageLayout.Stretch;
            PRI_oPnlKeyword.BellShape = false;
            PRI_oPnlKeyword.BorderColor = Color.Empty;
            PRI_oPnlKeyword.Controls.Add(PRI_oTxtKeyword);
            PRI_oPnlKeyword.Controls.Add(PRI_oChkKeyword);
            PRI_oPnlKeyword.Dock = DockStyle.Bottom;
            PRI_oPnlKeyword.GradientColor1 = Color.Empty;
            PRI_oPnlKeyword.GradientColor2 = Color.Empty;
            PRI_oPnlKeyword.Location = new System.Drawing.Point(0, 356);
            PRI_oPnlKeyword.ManualRepaint = false;
            PRI_oPnlKeyword.Name = "PRI_oPnlKeyword";
            PRI_oPnlKeyword.Size = new System.Drawing.Size(336, 35);
            PRI_oPnlKeyword.TabIndex = 2;
            // 
            // PRI_oTxtKeyword
            // 
            PRI_oTxtKeyword.AntiAlias = false;
            PRI_oTxtKeyword.DoubleFormat = null;
            PRI_oTxtKeyword.Hint = null;
            PRI_oTxtKeyword.IsNegative = false;
            PRI_oTxtKeyword.IsNumber = false;
            PRI_oTxtKeyword.IsReal = false;
            PRI_oTxtKeyword.Location = new System.Drawing.Point(137, 8);
            PRI_oTxtKeyword.Name = "PRI_oTxtKeyword";
            PRI_oTxtKeyword.SelectAllOnEnter = true;
            PRI_oTxtKeyword.Size = new System.Drawing.Size(173, 20);
            PRI_oTxtKeyword.TabIndex = 0;
            PRI_oTxtKeyword.TextChanged += TxtChanged;
            // 
            // PRI_oChkKeyword
            // 
            PRI_oChkKeyword.AutoSize = true;
            PRI_oChkKeyword.BackColor = Color.Transparent;
            PRI_oChkKeyword.Location = new System.Drawing.Point(6, 9);
            PRI_oChkKeyword.Name = "PRI_oChkKeyword";
            PRI_oChkKeyword.Size = new System.Drawing.Size(115, 20);
            PRI_oChkKeyword.TabIndex = 1;
            PRI_oChkKeyword.Text = "Filter by Keyword";
            PRI_oChkKeyword.UseVisualStyleBackColor = false;
            PRI_oChkKeyword.Click += ChkCliked;
            // 
            // PRI_oPnlSearch
            // 
            PRI_oPnlSearch.Angle = 90;
            PRI_oPnlSearch.BackColor = Color.White;
            PRI_oPnlSearch.BackgroundImageLayout = ImageLayout.Stretch;
            PRI_oPnlSearch.BellShape = false;
            PRI_oPnlSearch.BorderColor = Color.Empty;
            PRI_oPnlSearch.Controls.Add(PRI_oTxtSearch);
            PRI_oPnlSearch.Dock = DockStyle.Bottom;
            PRI_oPnlSearch.GradientColor1 = Color.Empty;
            PRI_oPnlSearch.GradientColor2 = Color.Empty;
            PRI_oPnlSearch.Location = new System.Drawing.Point(0, 316);
            PRI_oPnlSearch.ManualRepaint = false;
            PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            PRI_oPnlSearch.Size = new System.Drawing.Size(336, 40);
            PRI_oPnlSearch.TabIndex = 0;
            // 
            // PRI_oTxtSearch
            // 
            PRI_oTxtSearch.AntiAlias = false;
            PRI_oTxtSearch.BackColor = Color.White;
            PRI_oTxtSearch.DoubleFormat = null;
            PRI_oTxtSearch.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            PRI_oTxtSearch.ForeColor = Color.Black;
            PRI_oTxtSearch.Hint = "Search";
            PRI_oTxtSearch.IsNegative = false;
            PRI_oTxtSearch.IsNumber = false;
            PRI_oTxtSearch.IsReal = false;
            PRI_oTxtSearch.Location = new System.Drawing.Point(21, 6);
            PRI_oTxtSearch.Name = "PRI_oTxtSearch";
            PRI_oTxtSearch.SelectAllOnEnter = true;
            PRI_oTxtSearch.Size = new System.Drawing.Size(289, 25);
            PRI_oTxtSearch.TabIndex = 0;
            PRI_oTxtSearch.TextChanged += TxtSearchChanged;
            // 
            // AccountFilter
            // 
            AcceptButton = PRI_oBnOK;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = PRI_oBnCancel;
            ClientSize = new System.Drawing.Size(336, 417);
            Controls.Add(PRI_oLvAccounts);
            Controls.Add(PRI_oPnlSearch);
            Controls.Add(PRI_oPnlKeyword);
            Controls.Add(PRI_oPanel1);
            ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AccountFilter";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "Filter Accounts";
            Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            Load += new System.EventHandler(this.FrmLoad);
            VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            PRI_oPanel1.ResumeLayout(false);
            PRI_oPanel1.PerformLayout();
            PRI_oPnlKeyword.ResumeLayout(false);
            PRI_oPnlKeyword.PerformLayout();
            PRI_oPnlSearch.ResumeLayout(false);
            PRI_oPnlSearch.PerformLayout();
            ResumeLayout(false);

        }

        /// <summary>
        /// Load accounts to listview.
        /// </summary>
        private void PopulateAccounts()
        {
            // Rebuilds every row from AppMain.GetAllAccounts, resets the id-to-row map, then
            // applies PRI_oAccFilter.
            try
            {
                string[] sNames;
                string sName;
                ListViewItem oLvi;
                CompareValues oV;
                int iWidth = 158;
                Graphics oGrp;
                int iTmp;
                PRI_bAccLoaded = true;
                sNames = AppMain.GetAllAccounts();
                // Drag reordering of rows is switched off once the full list is loaded.
                PRI_oLvAccounts.AllowRowReorder = false;
                PRI_oLvAccounts.Items.Clear();
                PRI_oAccounts.Clear();


                PRI_oLvAccounts.BeginUpdate();
                // Sorting is turned off while rows are added, so they keep the order of the
                // account array. OnVisibleChanged sorts them later.
                PRI_oLvAccounts.Sorting = System.Windows.Forms.SortOrder.None;
                string sDispName;

                // The temporary ComboBox exists only to provide a Graphics object for
                // MeasureString. That Graphics is disposed after the loops.
                ComboBox oDummySuperBTest = new ComboBox();
                oGrp = oDummySuperBTest.CreateGraphics();
                // ItemCheck is detached so that checking filter rows below does not enable Apply
                // or remove the markers just added.
                if (PRI_bItemCheck)
                {
                    PRI_oLvAccounts.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                    PRI_bItemCheck = false;
                }
                for (int i = 0; i < sNames.Length; i++)
                {
                    sName = sNames[i];
                    sDispName = AppMain.GetFormattedAccountId(sName);
                    oLvi = new ListViewItem(sDispName);
                    oLvi.Tag = sName;
                    PRI_oLvAccounts.Items.Add(oLvi);
                    // A duplicate id throws here. The catch block then ends the update and logs,
                    // and the rows that follow are not loaded.
                    PRI_oAccounts.Add(sName, oLvi);
                    iTmp = (int)oGrp.MeasureString(sDispName, PRI_oLvAccounts.Font).Width;
                    if (iTmp > iWidth)
                    {
                        iWidth = iTmp;
                    }
                }

                // Exact entries check their row and give it the "checked" marker subitem. A
                // partial-match entry puts its text in the keyword box, with TextChanged detached
                // so Apply stays disabled.
                if (PRI_oAccFilter != null)
                {
                    for (int i = 0; i < PRI_oAccFilter.Count; i++)
                    {
                        oV = (CompareValues)PRI_oAccFilter[i];
                        sName = oV.PUB_oValue1 as string;
                        if (oV.PUB_bPartialMatch)
                        {
                            PRI_oChkKeyword.Checked = true;
                            PRI_oTxtKeyword.TextChanged -= TxtChanged;
                            PRI_oTxtKeyword.Text = sName;
                            PRI_oTxtKeyword.TextChanged += TxtChanged;
                            continue;
                        }
                        if (PRI_oAccounts.ContainsKey(sName))
                        {
                            oLvi = PRI_oAccounts[sName];
                            oLvi.SubItems.Add("checked");
                            oLvi.Checked = true;
                        }
                    }
                }
                oGrp.Dispose();
                PRI_oLvAccounts.EndUpdate();
            }
            catch (Exception oEx)
            {
                // EndUpdate is called again here so that an exception does not leave the ListView
                // with painting suspended.
                PRI_oLvAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Load accounts by IB to listview.
        /// </summary>
        private void PopulateAccounts(string sIBID)
        {
            try
            {
                string[] sNames;
                string sName;
                ListViewItem oLvi;
                CompareValues oV;
                int iWidth = 158;
                Graphics oGrp;
                int iTmp;

                PRI_oLvAccounts.Items.Clear();
                PRI_oAccounts.Clear();


                // The keyword is reset before the filter is applied, so a keyword from an earlier
                // filter does not carry over.
                PRI_oTxtKeyword.TextChanged -= TxtChanged;
                PRI_oTxtKeyword.Text = "";
                PRI_oTxtKeyword.TextChanged += TxtChanged;
                PRI_oChkKeyword.Checked = false;
                PRI_oLvAccounts.BeginUpdate();
                PRI_oLvAccounts.Sorting = System.Windows.Forms.SortOrder.None;
                string sDispName;

                ComboBox oDummySuperBTest = new ComboBox();
                oGrp = oDummySuperBTest.CreateGraphics();

                if (PRI_bItemCheck)
                {
                    PRI_oLvAccounts.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                    PRI_bItemCheck = false;
                }
                // Only the accounts that the store returns for this sIBID are listed.
                sNames = AppMain.PUB_oAccountStore.GetAccountsIB(sIBID);
                for (int i = 0; i < sNames.Length; i++)
                {
                    sDispName = AppMain.GetFormattedAccountId(sNames[i]);
                    oLvi = new ListViewItem(sDispName);
                    oLvi.Tag = sNames[i];
                    PRI_oLvAccounts.Items.Add(oLvi);
                    PRI_oAccounts.Add(sNames[i], oLvi);
                    iTmp = (int)oGrp.MeasureString(sDispName, PRI_oLvAccounts.Font).Width;
                    if (iTmp > iWidth)
                    {
                        iWidth = iTmp;
                    }
                }

                if (PRI_oAccFilter != null)
                {
                    for (int i = 0; i < PRI_oAccFilter.Count; i++)
                    {
                        oV = (CompareValues)PRI_oAccFilter[i];
                        sName = oV.PUB_oValue1 as string;
                        if (oV.PUB_bPartialMatch)
                        {
                            PRI_oChkKeyword.Checked = true;
                            PRI_oTxtKeyword.TextChanged -= TxtChanged;
                            PRI_oTxtKeyword.Text = sName;
                            PRI_oTxtKeyword.TextChanged += TxtChanged;
                            continue;
                        }
                        if (PRI_oAccounts.ContainsKey(sName))
                        {
                            oLvi = PRI_oAccounts[sName];
                            oLvi.SubItems.Add("checked");
                            oLvi.Checked = true;
                        }
                    }
                }
                oGrp.Dispose();
                // The column is sized to the widest measured name plus 17, and it is never less
                // than 158 + 17 = 175. For example, a widest width of 200 gives 217.
                PRI_oLvhAccounts.Width = iWidth + 17;
                PRI_oLvAccounts.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Send selected account to central filter
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                // Gathers the raw ids from each row's Tag, not the formatted display text.
                List<string> oList = new List<string>();
                string sKw = null;

                foreach (ListViewItem oLvi in PRI_oLvAccounts.CheckedItems)
                {
                    oList.Add(oLvi.Tag as string);
                    if (oLvi.SubItems.Count < 2)
                    {
                        // Rows checked since the last apply get the marker now, and a re-sort is
                        // flagged.
                        oLvi.SubItems.Add("checked");
                        PRI_bResort = true;
                    }
                }
                // The keyword is sent only when the checkbox is ticked and the trimmed text is not
                // empty. For example, "  ab " is sent as "ab", and "   " is sent as null.
                if (PRI_oChkKeyword.Checked && PRI_oTxtKeyword.Text.Trim().Length != 0)
                {
                    sKw = PRI_oTxtKeyword.Text.Trim();
                }
                if (OnApplyFilter != null)
                {
                    OnApplyFilter(oList, sKw);
                }
                // The list is re-sorted after the callback, and only when a marker changed.
                if (PRI_bResort)
                {
                    PRI_oLvAccounts.Sort();
                    PRI_bResort = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Apply button clicked and send filter settings to order book
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ApplySettings();
                // Apply stays disabled until a check, the keyword checkbox or the keyword text
                // changes again.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds a row for an unknown id, unchecked and without a marker. For an id already listed,
        /// it refreshes the display text only when bModify is true, and otherwise does nothing.
        /// </summary>
        private void AddNewItem(string sKey, bool bModify = false)
        {
            try
            {
                if (PRI_oLvAccounts == null)
                {
                    return;
                }
                ListViewItem oItem;
                
                string sDispName;
                
                if (!PRI_oAccounts.ContainsKey(sKey))
                {
                    sDispName = AppMain.GetFormattedAccountId(sKey);
                    oItem = new ListViewItem(sDispName);
                    oItem.Tag = sKey;
                    PRI_oLvAccounts.Items.Add(oItem);
                    PRI_oAccounts.Add(sKey, oItem);
                }
                else if (bModify)
                {
                    oItem =  PRI_oAccounts[sKey];
                    sDispName = AppMain.GetFormattedAccountId(sKey);
                    oItem.Text = sDispName;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes the row and its map entry. An unknown id is ignored.
        /// </summary>
        private void RemoveItem(string sKey)
        {
            try
            {
                if (PRI_oLvAccounts == null)
                {
                    return;
                }
                if (PRI_oAccounts.ContainsKey(sKey))
                {
                    ListViewItem oItem = PRI_oAccounts[sKey];
                    PRI_oAccounts.Remove(sKey);
                    if (oItem != null)
                    {
                        PRI_oLvAccounts.Items.Remove(oItem);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This needed to implement this interface.
        /// </summary>
        /// <returns></returns>
        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// Notification function once an account is added or modified, update the list.
        /// </summary>
        /// <param name="oMsg">Notification message wrapper.</param>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                // Notifications that arrive before a full load, or while the form is being
                // disposed, are dropped.
                string sKey = oMsg.sKey;

                if (!PRI_bAccLoaded)
                {
                    return;
                }

                if (Disposing || IsDisposed)
                {
                    return;
                }

                switch (oMsg.iMessage)
                {
                    // Code 109 adds the id if it is missing.
                    case 109:
                        AddNewItem(sKey);
                        break;
                    // Code 110 applies only to a NotifyMsgAcc. Activation or a name change adds
                    // the row or refreshes its text. Inactivation removes the row, but only when
                    // the main frame allows inactive accounts to be hidden.
                    case 110:
                        NotifyMsgAcc oAccMsg;
                        if ((oAccMsg = oMsg as NotifyMsgAcc) != null)
                        {
                            if (oAccMsg.bActivated || oAccMsg.bNameChanged)
                            {
                                AddNewItem(sKey, true);
                            }
                            else if (oAccMsg.bInActivated && AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                            {
                                RemoveItem(sKey);
                            }
                        }
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// OK button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnOKClick(object sender, EventArgs e)
        {
            try
            {
                // An enabled Apply button means there are changes not yet applied, so they are
                // sent before the form closes.
                if (PRI_oBnApply.Enabled)
                {//unapplied filter selections
                    ApplySettings();
                }
                // Close raises Closing, and FrmClosing then runs BeforeCloseForm.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Detaches the callbacks and filter state so a later caller of Instance starts fresh.
        /// OnAccFilterClosing is called once and then cleared. A non-closable form is hidden here,
        /// because FrmClosing cancels the close.
        /// </summary>
        public void BeforeCloseForm()
        {
            try
            {
                PRI_oAccFilter = null;
                PRI_oOrgFilters = null;
                if (PRI_bItemCheck)
                {
                    // The handler is detached here; FrmVisibleChanged attaches it again on the
                    // next show.
                    PRI_oLvAccounts.ItemCheck -= LvCheckedChanged;
                    PRI_bItemCheck = false;
                }
                this.Owner = null;
                OnApplyFilter = null;
                OnCancelFilter = null;
                if (OnAccFilterClosing != null)
                {
                    OnAccFilterClosing();
                }
                OnAccFilterClosing = null;
                if (!PRI_bClosable)
                {
                    this.Visible = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancel clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The caller's original filters are restored only when SetOrgFilters was called
                // since the last Instance call.
                if (PRI_oOrgFilters != null && OnCancelFilter != null)
                {
                    OnCancelFilter(PRI_oOrgFilters);
                }
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fill account lisview selection changed.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void LvCheckedChanged(object oSender, ItemCheckEventArgs oArgs)
        {
            // ItemCheck fires before the check state changes, so NewValue holds the state being
            // applied.
            try
            {
                PRI_oBnApply.Enabled = true;
                ListViewItem oItem = PRI_oLvAccounts.Items[oArgs.Index];
                // NewValue 0 is CheckState.Unchecked. Unchecking removes the "checked" marker and
                // flags a re-sort, which ApplySettings performs.
                if ((int)oArgs.NewValue == 0 && oItem.SubItems.Count > 1)
                {
                    oItem.SubItems.RemoveAt(1);
                    PRI_bResort = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Form is loaded.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
        }

        protected override void OnVisibleChanged(EventArgs oArgs)
        {
            try
            {
                // The base call raises VisibleChanged, so FrmVisibleChanged runs before the
                // sorting below.
                base.OnVisibleChanged(oArgs);
                if (Visible)
                {
                    // On the first show, assigning the Sorter sorts the list. Later shows call
                    // Sort directly.
                    if (!(PRI_oLvAccounts.ListViewItemSorter is Sorter))
                    {
                        PRI_oLvAccounts.ListViewItemSorter = new Sorter(); //call only first time.
                    }
                    else
                    {
                        PRI_oLvAccounts.Sort();
                    }
                    // Scrolls to the top and puts focus on the first row without selecting it. An
                    // empty list is skipped.
                    if (PRI_oLvAccounts.Items.Count > 0)
                    {
                        PRI_oLvAccounts.Items[0].EnsureVisible();
                        PRI_oLvAccounts.SelectedItems.Clear();
                        PRI_oLvAccounts.Items[0].Focused = true;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Visibility is changed
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (Visible)
                {
                    // A re-sort flag left from a previous show is cleared.
                    PRI_bResort = false;
                    // The flag guards against attaching the handler twice, which would run it
                    // twice for each check.
                    if (!PRI_bItemCheck)
                    {
                        PRI_oLvAccounts.ItemCheck += new ItemCheckEventHandler(LvCheckedChanged);
                        PRI_bItemCheck = true;
                    }
                    // Focus goes to the search box, so typing starts a search at once.
                    PRI_oTxtSearch.Select();
                    PRI_oTxtSearch.Focus();
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Closing the form.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                BeforeCloseForm();
               
                // Cancelling the close keeps a non-closable form alive. BeforeCloseForm has
                // already hidden it, and Instance reuses it.
                if (!PRI_bClosable)
                {
                    oArgs.Cancel = true;                    
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LvSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Leaves 21 pixels, so the single column fits without horizontal scrolling. For
                // example, a list 336 pixels wide gives 315, the designer's width.
                PRI_oLvhAccounts.Width = PRI_oLvAccounts.Width - 21;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChkCliked(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only typing by the user reaches this handler, because code detaches it when it sets the
        /// text. Typing ticks the keyword checkbox, so the keyword is used on apply.
        /// </summary>
        private void TxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oBnApply.Enabled)
                {
                    PRI_oBnApply.Enabled = true;
                }
                if (!PRI_oChkKeyword.Checked)
                {
                    PRI_oChkKeyword.Checked = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Each Checked assignment raises ItemCheck while the handler is attached. This enables
        /// Apply and, on uncheck, removes markers.
        /// </summary>
        private void SelectAllLv(bool bChecked)
        {
            try
            {
                for (int i = 0, iCount = PRI_oLvAccounts.Items.Count; i < iCount; i++)
                {
                    PRI_oLvAccounts.Items[i].Checked = bChecked;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblSelectAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SelectAllLv(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblDeselectAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SelectAllLv(false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblSelectAllEnterPressed()
        {
            try
            {
                SelectAllLv(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblDeslectAllEnterPressed()
        {
            try
            {
                SelectAllLv(false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSearchChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // The query is lower-cased here, and SearchItem lower-cases each row's text, so
                // matching ignores case. The first match is kept for LvEnter.
                PRI_oLvSel = SearchItem(PRI_oTxtSearch.Text.ToLower());

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clears the selection and the earlier matches. Then each row whose text contains the
        /// query is tinted Moccasin and recorded. The first match gets the stronger orange, is
        /// scrolled into view, sets the index to 0 and is returned. For example, "12" over "A12",
        /// "B3", "C12" records [A12, C12] and returns A12. An empty query whitens every row and
        /// returns null.
        /// </summary>
        private ListViewItem SearchItem(string sQuery)
        {
            try
            {
                ListViewItem oItem = null;
                bool bMatch = false;
                PRI_oLvAccounts.SelectedItems.Clear();
                PRI_oLvSelList.Clear();
                PRI_iSel = -1;
                foreach (ListViewItem oLvItem in PRI_oLvAccounts.Items)
                {
                    if (sQuery.Length != 0 && oLvItem.Text.ToLower().Contains(sQuery))
                    {
                        oLvItem.BackColor = Color.Moccasin;
                        PRI_oLvSelList.Add(oLvItem);
                        if (!bMatch)
                        {
                            oLvItem.EnsureVisible();
                            oItem = oLvItem;
                            bMatch = true;
                            PRI_iSel = 0;
                            oLvItem.BackColor = Color.FromArgb(255, 205, 117);
                        }
                    }
                    else
                    {
                        oLvItem.BackColor = Color.White;
                    }
                }
                return oItem;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// When the list gets focus, the remembered match is selected and focused once, and then
        /// cleared.
        /// </summary>
        private void LvEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oLvSel != null)
                {
                    PRI_oLvAccounts.SelectedItems.Clear();
                    PRI_oLvSel.Selected = true;
                    PRI_oLvSel.Focused = true;
                    PRI_oLvSel = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Navigate()
        {
            try
            {

                // With no matches, Enter does nothing.
                if(PRI_oLvSelList.Count == 0)
                {
                    return;
                }
                // The index moves to the next match and wraps at the end. With 2 matches it goes
                // 0, 1, 0.
                PRI_iSel++;
                if (PRI_iSel >= PRI_oLvSelList.Count)
                {
                    PRI_iSel = 0;
                }
                PRI_oLvSelList[PRI_iSel].EnsureVisible();
                PRI_oLvSel = PRI_oLvSelList[PRI_iSel];
                PRI_oLvSel.BackColor = Color.FromArgb(255, 205, 117);

                // The previous current match goes back to the lighter tint, so only one row shows
                // the strong colour.
                foreach (ListViewItem oLvItem in PRI_oLvSelList)
                {
                    if (!ReferenceEquals(oLvItem,PRI_oLvSel) && oLvItem.BackColor == Color.FromArgb(255, 205, 117))
                    {
                        oLvItem.BackColor = Color.Moccasin;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message"></see>, passed by reference, that represents the Win32 message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"></see> values that represents the key to process.</param>
        /// <returns>
        /// true if the keystroke was processed and consumed by the control; otherwise, false to allow further processing.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // Enter in the search box moves to the next match and is consumed, so the OK
                // button is not triggered. Every other key takes the default path.
                if (oKeyData == Keys.Return && PRI_oTxtSearch.Focused)
                {
                    Navigate();
                    return true;
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch
            {
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
        }

        /// <summary>
        /// Delegate for applying the selected accounts and keyword.
        /// </summary>
        public delegate void ApplyFilter(List<string> oList, string sKw);
    }
}
