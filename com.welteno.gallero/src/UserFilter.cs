/*
 * Shows a reusable popup that lists every user name from AppMain.PUB_oUsers as a checkable row, so
 * the caller can pick which users a filter keeps. The caller passes the current filter to
 * SelectUsers before showing the form: the first call builds the rows through PopulateUsers, and
 * later calls only reset the check marks. Check changes enable Apply, and Apply or OK hand the
 * checked names to OnApplyFilter, while Cancel hands the snapshot from SetOrgFilters to
 * OnCancelFilter. Closing is cancelled and the form is only hidden; BeforeCloseForm clears the
 * callbacks every time, so they must be set again before each showing. A search box highlights
 * matching rows, and Enter in that box steps through the matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace com.welteno.gallero
{
    public class UserFilter : Popup
    {
        private PanelWithBorder PRI_oPanel1;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;
        private Button PRI_oBnApply;
        private System.ComponentModel.Container components = null;
        private ListViewCS PRI_oLvUsers;
        private ColumnHeader PRI_oLvhUsers = null;
        private LinkLabelEx PRI_oLblDeselectAll;
        private LinkLabelEx PRI_oLblSelectAll;

        /// <summary>
        /// Receives the Tag of each checked row, and each Tag is the user name string set in
        /// PopulateUsers or OnUserAdded.
        /// </summary>
        public delegate void ApplyFilter(ArrayList oList);
        public ApplyFilter OnApplyFilter = null;
        /// <summary>
        /// Receives the copies stored by SetOrgFilters, so the caller can restore the filters it
        /// had before the popup opened.
        /// </summary>
        public Action<List<ArrayList>> OnCancelFilter = null;
        /// <summary>
        /// Invoked once by BeforeCloseForm on each close and then set to null.
        /// </summary>
        public MethodInvoker OnUsrFilterClosing = null;

        /// <summary>
        /// CompareValues items from StringFilter.getCompareParams; PUB_oValue1 of each is read as a
        /// user name to check.
        /// </summary>
        private ArrayList PRI_oUsrFilter = null;
        /// <summary>
        /// One shallow copy per list passed to SetOrgFilters, with null entries kept so positions
        /// match the arguments.
        /// </summary>
        public List<ArrayList> PRI_oOrgFilters = null;

        /// <summary>
        /// Maps a user name to its row, for finding rows by name and for skipping names OnUserAdded
        /// already shows.
        /// </summary>
        private Dictionary<string, ListViewItem> PRI_oUsers = new Dictionary<string, ListViewItem>();

        /// <summary>
        /// True while LvCheckedChanged is attached to ItemCheck, so the handler is attached only
        /// once and can be detached before the code changes check marks itself.
        /// </summary>
        private bool PRI_bItemCheck = false;
        /// <summary>
        /// Set when a row gains or loses its "checked" marker sub-item; ApplySettings sorts the
        /// list and clears it.
        /// </summary>
        private bool PRI_bResort = false;

        /// <summary>
        /// Set at the start of PopulateUsers; before that, SelectUsers builds the rows and
        /// OnUserAdded does nothing.
        /// </summary>
        private bool PRI_bUsrsLoaded = false;
        private PanelWithBorder PRI_oPnlSearch;
        private TextBoxEx PRI_oTxtSearch;
        /// <summary>
        /// Rows that match the current search, in list order, which Navigate cycles through.
        /// </summary>
        private List<ListViewItem> PRI_oLvSelList = new List<ListViewItem>();
        /// <summary>
        /// Row that LvEnter selects when the list gets focus; set by searching or Navigate.
        /// </summary>
        private ListViewItem PRI_oLvSel = null;
        /// <summary>
        /// Index into PRI_oLvSelList of the highlighted current match, or -1 when nothing matches.
        /// </summary>
        private int PRI_iSel = 0;

        public UserFilter() : base()
        {
            try
            {
                InitializeComponent();

                IconForm.SetIcon(this);

                // Dispose removes this subscription; a new delegate with the same target and
                // method compares equal, so the removal matches.
                AppMain.PUB_oOrderStore.OnUserAdded += new OrderStore.UserHandler(OnUserAdded);

                // Both link labels are AutoSize, so Deselect All is placed 2 pixels after the
                // measured right edge of Select All.
                PRI_oLblDeselectAll.Left = PRI_oLblSelectAll.Right + 2;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Sets the checks to match oUsrFilter; null leaves every row unchecked.
        /// </summary>
        public void SelectUsers(StringFilter oUsrFilter)
        {
            try
            {
                if (oUsrFilter != null)
                {
                    PRI_oUsrFilter = oUsrFilter.getCompareParams();
                }
                else
                {
                    PRI_oUsrFilter = null;
                }

                // Clearing the text runs TxtSearchChanged only if the text was not already empty,
                // so the loop below resets the row colours in either case.
                PRI_oTxtSearch.Text = string.Empty;

                if (!PRI_bUsrsLoaded)
                {
                    PopulateUsers();
                }
                else
                {
                    foreach(ListViewItem oLvi in PRI_oLvUsers.Items)
                    {
                        oLvi.BackColor = Color.White;
                    }


                    // Detached so the unchecking and rechecking below neither enable Apply nor run
                    // the marker removal in LvCheckedChanged; FrmVisibleChanged attaches it again
                    // when the form is shown.
                    if (PRI_bItemCheck)
                    {
                        PRI_oLvUsers.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                        PRI_bItemCheck = false;
                    }

                    // Indices are copied first because unchecking a row changes CheckedIndices
                    // while it is being read.
                    ArrayList oCheckIndexes = new ArrayList();

                    foreach (int iIndex in PRI_oLvUsers.CheckedIndices)
                    {
                        oCheckIndexes.Add(iIndex);
                    }

                    for (int iCount = 0;  iCount < oCheckIndexes.Count; iCount++)
                    {
                        ListViewItem oLvi = PRI_oLvUsers.Items[(int)oCheckIndexes[iCount]];
                        oLvi.Checked = false;

                        // Drops the "checked" marker so the row no longer counts as applied.
                        if (oLvi.SubItems.Count > 1)
                        {
                            oLvi.SubItems.RemoveAt(1);
                        }
                    }

                    if (PRI_oUsrFilter != null)
                    {
                        for (int iCount = 0; iCount < PRI_oUsrFilter.Count; iCount++)
                        {
                            string sUser = ((CompareValues)PRI_oUsrFilter[iCount]).PUB_oValue1 as string;
                            // Names in the filter that have no row are ignored.
                            if (PRI_oUsers.ContainsKey(sUser))
                            {
                                ListViewItem oCheckedLvi = PRI_oUsers[sUser];
                                // Keeps a single marker when the filter names the same user twice.
                                if (oCheckedLvi.SubItems.Count < 2)
                                {
                                    oCheckedLvi.SubItems.Add("checked");
                                }
                                oCheckedLvi.Checked = true;
                            }
                        }
                    }
                    // The list now matches the filter, so there is nothing to apply yet.
                    PRI_oBnApply.Enabled = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Stores copies of the caller's filter lists so Cancel can give them back; the lists are
        /// copied, their items are shared.
        /// </summary>
        public void SetOrgFilters(params ArrayList[] oLists)
        {
            try
            {
                PRI_oOrgFilters = new List<ArrayList>();

                foreach(ArrayList oList in oLists)
                {
                    if (oList != null)
                    {
                        PRI_oOrgFilters.Add((ArrayList)oList.Clone());
                    }
                    else
                    {
                        PRI_oOrgFilters.Add(oList);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Undoes the subscription made in the constructor.
                AppMain.PUB_oOrderStore.OnUserAdded -= new OrderStore.UserHandler(OnUserAdded);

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
                // base.Dispose also runs in the catch, so an error here still disposes the form.
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);

                base.Dispose(bDisposing);
            }
        }//eom

        /// <summary>
        /// Lays out the list over the whole form, with the search panel and the button panel docked
        /// along the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFilter));
            this.PRI_oPanel1 = new PanelWithBorder();
            PRI_oLblDeselectAll = new LinkLabelEx();
            PRI_oLblSelectAll = new LinkLabelEx();
            this.PRI_oBnOK = new System.Windows.Forms.Button();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oLvUsers = new com.welteno.gallero.ListViewCS();
            this.PRI_oLvhUsers = new System.Windows.Forms.ColumnHeader();
            PRI_oPnlSearch = new PanelWithBorder();
            PRI_oTxtSearch = new TextBoxEx();
            this.PRI_oPanel1.SuspendLayout();
            PRI_oPnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPanel1
            // 
            this.PRI_oPanel1.Angle = 90;
            this.PRI_oPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPanel1.BackgroundImage")));
            this.PRI_oPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPanel1.BellShape = false;
            this.PRI_oPanel1.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPanel1.Controls.Add((System.Windows.Forms.Control)PRI_oLblDeselectAll);
            this.PRI_oPanel1.Controls.Add((System.Windows.Forms.Control)PRI_oLblSelectAll);
            this.PRI_oPanel1.Controls.Add((System.Windows.Forms.Control)this.PRI_oBnOK);
            this.PRI_oPanel1.Controls.Add((System.Windows.Forms.Control)this.PRI_oBnCancel);
            this.PRI_oPanel1.Controls.Add((System.Windows.Forms.Control)this.PRI_oBnApply);
            this.PRI_oPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPanel1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.PRI_oPanel1.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.PRI_oPanel1.Location = new System.Drawing.Point(0, 379);
            this.PRI_oPanel1.ManualRepaint = false;
            this.PRI_oPanel1.Name = "PRI_oPanel1";
            this.PRI_oPanel1.Size = new System.Drawing.Size(336, 30);
            this.PRI_oPanel1.TabIndex = 2;
            // 
            // PRI_oLblDeselectAll
            // 
            PRI_oLblDeselectAll.AutoSize = true;
            PRI_oLblDeselectAll.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblDeselectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oLblDeselectAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            PRI_oLblDeselectAll.Location = new System.Drawing.Point(61, 10);
            PRI_oLblDeselectAll.Name = "PRI_oLblDeselectAll";
            PRI_oLblDeselectAll.ShowFocusRect = true;
            PRI_oLblDeselectAll.Size = new System.Drawing.Size(63, 16);
            PRI_oLblDeselectAll.TabIndex = 11;
            PRI_oLblDeselectAll.TabStop = true;
            PRI_oLblDeselectAll.Text = "Deselect All";
            PRI_oLblDeselectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            PRI_oLblDeselectAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            PRI_oLblDeselectAll.OnEnterPressed += new MethodInvoker(LblDeslectAllEnterPressed);
            PRI_oLblDeselectAll.Click += new System.EventHandler(LblDeselectAllClick);
            // 
            // PRI_oLblSelectAll
            // 
            PRI_oLblSelectAll.AutoSize = true;
            PRI_oLblSelectAll.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oLblSelectAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            PRI_oLblSelectAll.Location = new System.Drawing.Point(5, 10);
            PRI_oLblSelectAll.Name = "PRI_oLblSelectAll";
            PRI_oLblSelectAll.ShowFocusRect = true;
            PRI_oLblSelectAll.Size = new System.Drawing.Size(50, 16);
            PRI_oLblSelectAll.TabIndex = 10;
            PRI_oLblSelectAll.TabStop = true;
            PRI_oLblSelectAll.Text = "Select All";
            PRI_oLblSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            PRI_oLblSelectAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            PRI_oLblSelectAll.OnEnterPressed += new MethodInvoker(LblSelectAllEnterPressed);
            PRI_oLblSelectAll.Click += new System.EventHandler(LblSelectAllClick);
            // 
            // PRI_oBnOK
            // 
            this.PRI_oBnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnOK.Location = new System.Drawing.Point(168, 8);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnOK.TabIndex = 0;
            this.PRI_oBnOK.Text = "&OK";
            this.PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(224, 8);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnCancel.TabIndex = 1;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnApply.Enabled = false;
            this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnApply.Location = new System.Drawing.Point(280, 8);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnApply.TabIndex = 2;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // PRI_oLvUsers
            // 
            this.PRI_oLvUsers.AllowRowReorder = true;
            this.PRI_oLvUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oLvUsers.CheckBoxes = true;
            this.PRI_oLvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PRI_oLvhUsers});
            this.PRI_oLvUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oLvUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.PRI_oLvUsers.HideSelection = false;
            this.PRI_oLvUsers.Location = new System.Drawing.Point(0, 0);
            this.PRI_oLvUsers.Name = "PRI_oLvUsers";
            this.PRI_oLvUsers.Size = new System.Drawing.Size(336, 339);
            this.PRI_oLvUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PRI_oLvUsers.TabIndex = 1;
            this.PRI_oLvUsers.UseCompatibleStateImageBehavior = false;
            this.PRI_oLvUsers.View = System.Windows.Forms.View.Details;
            this.PRI_oLvUsers.VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            this.PRI_oLvUsers.Enter += new System.EventHandler(LvEnter);
            // 
            // PRI_oLvhUsers
            // 
            this.PRI_oLvhUsers.Width = 175;
            // 
            // PRI_oPnlSearch
            // 
            PRI_oPnlSearch.Angle = 90;
            PRI_oPnlSearch.BackColor = System.Drawing.Color.White;
            PRI_oPnlSearch.BackgroundImageLayout = ImageLayout.Stretch;
            PRI_oPnlSearch.BellShape = false;
            PRI_oPnlSearch.BorderColor = Color.Empty;
            PRI_oPnlSearch.Controls.Add(PRI_oTxtSearch);
            PRI_oPnlSearch.Dock = DockStyle.Bottom;
            PRI_oPnlSearch.GradientColor1 = Color.Empty;
            PRI_oPnlSearch.GradientColor2 = Color.Empty;
            PRI_oPnlSearch.Location = new Point(0, 339);
            PRI_oPnlSearch.ManualRepaint = false;
            PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            PRI_oPnlSearch.Size = new System.Drawing.Size(336, 40);
            PRI_oPnlSearch.TabIndex = 0;
            // 
            // PRI_oTxtSearch
            // 
            PRI_oTxtSearch.AntiAlias = false;
            PRI_oTxtSearch.BackColor = System.Drawing.Color.White;
            PRI_oTxtSearch.DoubleFormat = null;
            PRI_oTxtSearch.Font = new Font("Trebuchet MS", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            PRI_oTxtSearch.ForeColor = System.Drawing.Color.Black;
            PRI_oTxtSearch.Hint = "Search";
            PRI_oTxtSearch.IsNegative = false;
            PRI_oTxtSearch.IsNumber = false;
            PRI_oTxtSearch.IsReal = false;
            PRI_oTxtSearch.Location = new System.Drawing.Point(21, 6);
            PRI_oTxtSearch.Name = "PRI_oTxtSearch";
            PRI_oTxtSearch.SelectAllOnEnter = true;
            PRI_oTxtSearch.Size = new System.Drawing.Size(289, 25);
            PRI_oTxtSearch.TabIndex = 0;
            PRI_oTxtSearch.TextChanged += new System.EventHandler(TxtSearchChanged);
            // 
            // UserFilter
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(336, 409);
            this.Controls.Add((System.Windows.Forms.Control)this.PRI_oLvUsers);
            this.Controls.Add((System.Windows.Forms.Control)PRI_oPnlSearch);
            this.Controls.Add((System.Windows.Forms.Control)this.PRI_oPanel1);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Filter Users";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPanel1.ResumeLayout(false);
            this.PRI_oPanel1.PerformLayout();
            PRI_oPnlSearch.ResumeLayout(false);
            PRI_oPnlSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Rebuilds the rows from AppMain.PUB_oUsers, checks the users in PRI_oUsrFilter and sets
        /// the list width from the widest name.
        /// </summary>
        private void PopulateUsers()
        {
            try
            {
                PRI_bUsrsLoaded = true;

                PRI_oLvUsers.AllowRowReorder = false;
                PRI_oLvUsers.Items.Clear();
                PRI_oUsers.Clear();
                PRI_oLvUsers.BeginUpdate();
                // With sorting off, rows are added in the order of AppMain.PUB_oUsers.Keys;
                // OnVisibleChanged later installs the Sorter.
                PRI_oLvUsers.Sorting = SortOrder.None;

                // Lower bound on the measured width; if every name is narrower, the list ends up
                // 158 + 17 = 175 pixels wide.
                int iMaxSize = 158;
                // A temporary ComboBox supplies a Graphics object for measuring the names.
                ComboBox oCb = new ComboBox();
                Graphics oG = oCb.CreateGraphics();

                // Detached so checking the filtered users below does not enable Apply.
                if (PRI_bItemCheck)
                {
                    PRI_oLvUsers.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                    PRI_bItemCheck = false;
                }

                for (int iCount = 0; iCount < AppMain.PUB_oUsers.Count; iCount++)
                {
                    string sUser = AppMain.PUB_oUsers.Keys[iCount];

                    // Null or empty names get no row.
                    if (!string.IsNullOrEmpty(sUser))
                    {
                        ListViewItem oLvi = new ListViewItem(sUser);

                        oLvi.Tag = sUser;

                        PRI_oLvUsers.Items.Add(oLvi);

                        PRI_oUsers.Add(sUser, oLvi);

                        // For example, a name measuring 203.6 pixels gives 203, which raises
                        // iMaxSize from 158 to 203 and later sets the width to 220.
                        int iCurrSize = (int)oG.MeasureString(sUser, PRI_oLvUsers.Font).Width;

                        if (iCurrSize > iMaxSize)
                        {
                            iMaxSize = iCurrSize;
                        }//eof
                    }
                }

                if (PRI_oUsrFilter != null)
                {
                    for (int iCount = 0; iCount < PRI_oUsrFilter.Count; iCount++)
                    {
                        string sUser = ((CompareValues)PRI_oUsrFilter[iCount]).PUB_oValue1 as string;
                        if (PRI_oUsers.ContainsKey(sUser))
                        {
                            ListViewItem oCheckedLvi = PRI_oUsers[sUser];
                            // The second sub-item marks a row whose check has been applied;
                            // SelectUsers, LvCheckedChanged and ApplySettings add or remove it.
                            oCheckedLvi.SubItems.Add("checked");
                            oCheckedLvi.Checked = true;
                        }
                    }
                }

                oG.Dispose();

                // Width is the widest name plus 17 pixels.
                PRI_oLvUsers.Width = iMaxSize + 17;
                PRI_oLvUsers.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Sends the names of all checked rows to OnApplyFilter and marks the newly checked rows as
        /// applied.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                ArrayList oList = new ArrayList();

                foreach (ListViewItem oItem in PRI_oLvUsers.CheckedItems)
                {
                    oList.Add(oItem.Tag);

                    // Only rows checked since the last apply lack the marker; unchecked rows lost
                    // theirs in LvCheckedChanged.
                    if (oItem.SubItems.Count < 2)
                    {
                        oItem.SubItems.Add("checked");
                        PRI_bResort = true;
                    }
                }

                if (OnApplyFilter != null)
                {
                    OnApplyFilter(oList);
                }

                // Re-sorts only when a marker was added here or removed in LvCheckedChanged.
                if (PRI_bResort)
                {
                    PRI_oLvUsers.Sort();
                    PRI_bResort = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void BnApplyClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                ApplySettings();

                // Disabled until the next user change of a check mark.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Fired from OrderStore (OnUserAdded).
        /// </summary>
        public void OnUserAdded(int iIndex, string sUser)
        {
            try
            {
                // Rows are not built yet, and PopulateUsers will read this user from the full list
                // later.
                if (!PRI_bUsrsLoaded)
                {
                    return;
                }

                if (Disposing || IsDisposed)
                {
                    return;
                }

                if (PRI_oLvUsers != null)
                {
                    // Names already shown are skipped, so repeated notices add nothing.
                    if (!PRI_oUsers.ContainsKey(sUser))
                    {
                        ListViewItem oLvi = new ListViewItem(sUser);
                        oLvi.Tag = sUser;

                        // An index past the end appends; for example, index 5 with 3 rows adds the
                        // row as the fourth.
                        if (iIndex < PRI_oLvUsers.Items.Count)
                        {
                            PRI_oLvUsers.Items.Insert(iIndex, oLvi);
                        }
                        else
                        {
                            PRI_oLvUsers.Items.Add(oLvi);
                        }

                        PRI_oUsers.Add(sUser, oLvi);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void BnOKClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // An enabled Apply means there are unapplied check changes, so they are sent
                // before closing.
                if (PRI_oBnApply.Enabled)
                {
                    ApplySettings();
                }
                // Close goes through FrmClosing, which only hides the form.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Clears the per-showing state and callbacks, then tells the caller the popup is closing.
        /// </summary>
        private void BeforeCloseForm()
        {
            try
            {
                PRI_oUsrFilter = null;
                PRI_oOrgFilters = null;

                // Detached so later code-driven check changes while hidden do not enable Apply.
                if (PRI_bItemCheck)
                {
                    PRI_oLvUsers.ItemCheck -= new ItemCheckEventHandler(LvCheckedChanged);
                    PRI_bItemCheck = false;
                }

                Owner = null;

                OnApplyFilter = null;
                OnCancelFilter = null;

                // Called before being cleared, so the caller hears of each close once.
                if (OnUsrFilterClosing != null)
                {
                    OnUsrFilterClosing();
                }
                OnUsrFilterClosing = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void BnCancelClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Returns the filters saved by SetOrgFilters; the rows keep their current checks
                // until the next SelectUsers resets them.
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
        }//eom

        /// <summary>
        /// ItemCheck fires before the check changes, so oArgs.NewValue holds the state being set.
        /// </summary>
        private void LvCheckedChanged(object oSender, System.Windows.Forms.ItemCheckEventArgs oArgs)
        {
            try
            {
                PRI_oBnApply.Enabled = true;

                ListViewItem oItem = PRI_oLvUsers.Items[oArgs.Index];

                // Unchecking drops the applied marker so the Sorter no longer treats the row as
                // applied; checking adds no marker until ApplySettings.
                if (oArgs.NewValue == CheckState.Unchecked && oItem.SubItems.Count > 1)
                {
                    oItem.SubItems.RemoveAt(1);
                    PRI_bResort = true;
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void FrmLoad(object oSender, EventArgs e)
        {

        }//eom

        /// <summary>
        /// When shown, sorts the rows and puts focus on the first row with nothing selected.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            try
            {
                base.OnVisibleChanged(e);
                if (Visible)
                {
                    // The Sorter is installed on the first showing, and WinForms sorts the list
                    // when the sorter is set; later showings call Sort directly.
                    if (!(PRI_oLvUsers.ListViewItemSorter is Sorter))
                    {
                        PRI_oLvUsers.ListViewItemSorter = new Sorter();
                    }
                    else
                    {
                        PRI_oLvUsers.Sort();
                    }

                    if (PRI_oLvUsers.Items.Count > 0)
                    {
                        PRI_oLvUsers.Items[0].EnsureVisible();
                        PRI_oLvUsers.SelectedItems.Clear();
                        PRI_oLvUsers.Items[0].Focused = true;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Attached to the list's VisibleChanged but tests the form's Visible; attaches the check
        /// handler and moves focus to the search box.
        /// </summary>
        private void FrmVisibleChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (Visible)
                {
                    if (!PRI_bItemCheck)
                    {
                        // Attached only while shown, so check changes made by SelectUsers and
                        // PopulateUsers before showing do not enable Apply.
                        PRI_oLvUsers.ItemCheck += new ItemCheckEventHandler(LvCheckedChanged);
                        PRI_bItemCheck = true;
                    }

                    PRI_oTxtSearch.Select();
                    PRI_oTxtSearch.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Every close is turned into a hide, so the same instance and its rows are kept for the
        /// next showing.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                BeforeCloseForm();

                Visible = false;

                // Cancelling the close keeps the form alive; only Dispose releases it.
                oArgs.Cancel = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// With the check handler attached, each changed row enables Apply, and each unchecked row
        /// loses its applied marker.
        /// </summary>
        private void SelectAllLv(bool bChecked)
        {
            try
            {
                for (int iCount = 0, iLen = PRI_oLvUsers.Items.Count; iCount < iLen; iCount++)
                {
                    PRI_oLvUsers.Items[iCount].Checked = bChecked;
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void LblSelectAllClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                SelectAllLv(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        private void LblDeselectAllClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                SelectAllLv(false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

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
        }//eom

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
        }//eom

        /// <summary>
        /// The query is lowered here and each row text is lowered in SearchItem, so matching
        /// ignores case.
        /// </summary>
        private void TxtSearchChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_oLvSel = SearchItem(PRI_oTxtSearch.Text.ToLower());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Colours every row that contains sQuery, records the matches in PRI_oLvSelList and
        /// returns the first match, or null.
        /// </summary>
        private ListViewItem SearchItem(string sQuery)
        {
            try
            {
                ListViewItem oLviFirst = null;
                bool bFirstFound = false;

                PRI_oLvUsers.SelectedItems.Clear();
                PRI_oLvSelList.Clear();
                PRI_iSel = -1;

                foreach (ListViewItem oLvi in PRI_oLvUsers.Items)
                {
                    // An empty query matches nothing, so all rows turn white and null is returned.
                    if (sQuery.Length > 0 && oLvi.Text.ToLower().Contains(sQuery))
                    {
                        oLvi.BackColor = Color.Moccasin;
                        PRI_oLvSelList.Add(oLvi);

                        // For example, "an" over "Anna", "Bob", "Dan" marks Anna and Dan, gives
                        // Anna the stronger colour, sets PRI_iSel to 0 and returns Anna.
                        if (!bFirstFound)
                        {
                            oLvi.EnsureVisible();

                            oLviFirst = oLvi;
                            bFirstFound = true;
                            PRI_iSel = 0;
                            oLvi.BackColor = Color.FromArgb(255, 205, 117);
                        }
                    }
                    else
                    {
                        oLvi.BackColor = Color.White;
                    }
                }

                return oLviFirst;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }

        }

        /// <summary>
        /// On focus entering the list, selects the pending match, then clears it so later focus
        /// entries do not select it again.
        /// </summary>
        private void LvEnter(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oLvSel != null)
                {
                    PRI_oLvUsers.SelectedItems.Clear();

                    PRI_oLvSel.Selected = true;
                    PRI_oLvSel.Focused = true;

                    PRI_oLvSel = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        /// <summary>
        /// Moves the strong highlight to the next match, wrapping to the first; with 3 matches and
        /// PRI_iSel at 2, it goes to 0.
        /// </summary>
        private void Navigate()
        {
            try
            {
                // With no matches PRI_iSel is -1, and returning here keeps it from being used as
                // an index.
                if (PRI_oLvSelList.Count == 0)
                {
                    return;
                }

                PRI_iSel++;

                if (PRI_iSel >= PRI_oLvSelList.Count)
                {
                    PRI_iSel = 0;
                }

                PRI_oLvSelList[PRI_iSel].EnsureVisible();

                PRI_oLvSel = PRI_oLvSelList[PRI_iSel];

                PRI_oLvSel.BackColor = Color.FromArgb(255, 205, 117);

                // Returns the previous current match to the plain match colour, so only one row
                // has the strong colour.
                foreach (ListViewItem oLvi in PRI_oLvSelList)
                {
                    if (oLvi != PRI_oLvSel && oLvi.BackColor == Color.FromArgb(255, 205, 117))
                    {
                        oLvi.BackColor = Color.Moccasin;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//eom

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message oMsg, Keys oKeyData)
        {
            try
            {
                // Enter in the search box steps through matches; returning true stops it from also
                // pressing the OK AcceptButton, while Enter elsewhere reaches the base and does.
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
    }
}
