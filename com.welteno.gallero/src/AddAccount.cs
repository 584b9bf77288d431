/*
 * Provides a popup dialog that looks up accounts on the server, by user id or by account text, and
 * lets the user pick some of them. Search sends a request through AppMain.PUB_oOmneConn with this
 * form as the callback. notify routes each reply in one of two ways: data messages go to
 * HandleDataAlt or HandleDataNew, which fill the form's own PUB_oAccountStoreRef; a finished or
 * empty request goes to InformUserAccFetch, which moves to the UI thread and calls
 * PopulateAccounts to rebuild the rows. The list view runs in virtual mode over PRI_oAccounts, a
 * key-sorted map, so a row index is the position of a key in that map and VirtualListSize must be
 * reset whenever the map changes. OK, Apply and double-click hand the keys of the selected rows to
 * OnApplyFilter, while change messages from AppMain's account store arrive through OnGenNotify to
 * add, update or remove rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Popup form that receives account-store change messages through OnGenNotify once the
    /// constructor registers it with AppMain's store, and receives server replies through notify
    /// for every request it puts on the connection.
    /// </summary>
    public class AddAccount : Popup, INotification, RqCb
    {
        private IContainer components;
        /// <summary>
        /// Virtual-mode list view: it owns no rows itself and asks LvRetriveVItem for row i, which
        /// returns the i-th value of PRI_oAccounts, so VirtualListSize has to be set to
        /// PRI_oAccounts.Count after every add, remove or clear.
        /// </summary>
        private ListViewCS PRI_oLvAccounts;
        private System.Windows.Forms.ColumnHeader PRI_oLvhAccounts;
        private PanelWithBorder PRI_oPnlKeyword;
        private TextBoxEx PRI_oTxtKeyword;
        private System.Windows.Forms.CheckBox PRI_oChkKeyword;
        private CustomButton PRI_oBnSearch;
        private System.Windows.Forms.RadioButton PRI_oRdAccount;
        private System.Windows.Forms.RadioButton PRI_oRdUser;
        private System.Windows.Forms.Button PRI_oBnApply;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private CustomButton PRI_oBnOK;
        private LinkLabelEx PRI_oLblDeselectAll;
        private LinkLabelEx PRI_oLblFilter;
        private LinkLabelEx PRI_oLblSelectAll;
        private System.Windows.Forms.Button PRI_oBnNext;
        private System.Windows.Forms.Button PRI_oBnPrev;
        private PanelWithBorder PRI_oPanel1;
        private System.Windows.Forms.Panel PRI_oPnlNext;
        private System.Windows.Forms.Label PRI_oLblMsg;
        /// <summary>
        /// Rows whose text contains the current search text, kept in PRI_oAccounts order; PRI_iSel
        /// indexes into it when Return cycles through the hits.
        /// </summary>
        private List<ListViewItem> PRI_oLvSelList = new List<ListViewItem>();

        /// <summary>
        /// Callback signature used by ApplySettings, which passes the keys of the selected rows in
        /// key order.
        /// </summary>
        public delegate void ApplyFilter(List<string> oList, string sKw);
      

        /// <summary>
        /// BeforeCloseForm sets this to null, so whoever shows the dialog again has to attach it
        /// again before OK, Apply or double-click can report anything.
        /// </summary>
        public ApplyFilter OnApplyFilter;
        /// <summary>
        /// Invoked by BeforeCloseForm and then set to null, so it runs at most once per attachment.
        /// </summary>
        public MethodInvoker OnAccFilterClosing;

        /// <summary>
        /// CompareValues conditions taken from the filter given to SelectAccounts: a partial-match
        /// condition fills the keyword box, and any other condition marks the row whose key equals
        /// its value.
        /// </summary>
        private ArrayList PRI_oAccFilter = null;
        private bool PRI_bItemCheck = false;
        private bool PRI_bResort = false;
        /// <summary>
        /// Set by PopulateAccounts; while false, OnGenNotify ignores store messages, and
        /// SelectAccounts and Init build the rows from scratch instead of reusing them.
        /// </summary>
        private bool PRI_bAccLoaded = false;
        /// <summary>
        /// When false, closing only hides the form: FrmClosing cancels the close and
        /// BeforeCloseForm sets Visible to false. Dispose sets it to true before its own call to
        /// BeforeCloseForm.
        /// </summary>
        private bool PRI_bClosable = false;
        /// <summary>
        /// Rows by account key; SortedList keeps the keys in order, so ApplySettings, RedrawItems,
        /// the search helpers and LvRetriveVItem can all treat a list view index as a position in
        /// Keys or Values.
        /// </summary>
        private SortedList<string, ListViewItem> PRI_oAccounts = new SortedList<string, ListViewItem>();
        /// <summary>
        /// Local store filled from search replies and read by PopulateAccounts; it is separate from
        /// AppMain.PUB_oAccountStoreRef and is cleared before each user or account search.
        /// </summary>
        public AccountsStore PUB_oAccountStoreRef = new AccountsStore();
        private PanelWithBorder PRI_oPnlSearch;
        private TextBoxEx PRI_oTxtSearch;

        /// <summary>
        /// Search hit that LvEnter selects and focuses the next time the list gets focus; it is set
        /// back to null once used.
        /// </summary>
        ListViewItem PRI_oLvSel = null;
        /// <summary>
        /// Position of the highlighted hit inside PRI_oLvSelList, or -1 when there are no hits.
        /// </summary>
        int PRI_iSel = -1;
        //IMPORTANT: The same dialog is used for filtering as well as loading down the accounts.
        //Request Id only identifies the IB whose Account List is being requested
        //FCM Ids can vary but will be the same for any IB Id requested on one dialog
        //Accounts cannot be just stored in a map keyed by Account Id alone coz Fcm Ids in the
        //Login response will not match requested Fcm Id in case of Ib user. (Client bug)
        //So accounts possess both required paramters at the time of creation.
        //So the Ib Id needs to be kept track so that the results dont send across duplicates.
        //Eg, as a sales person for IB H, when i log in and click on Account List, I get A,B entries - this is right coz i can filter using these options.
        //When i log in as a user for IB H, I get Account List dialog where I am shown ALL entries possessed by that IB H: A,B,C
        private string PRI_sIBId = null;
        /// <summary>
        /// Zero-based result page of a single-text account search; the request offset is this times
        /// MAX_RESULT, so page 2 asks from offset 1000.
        /// </summary>
        private int PRI_iCurrPage = 0;
        /// <summary>
        /// Value of field 20031 parsed from the last data reply. Non-zero on page 0 makes
        /// InformUserAccFetch show the paging buttons; zero makes it disable Next.
        /// </summary>
        private int PRI_iMoreData = 0;
        /// <summary>
        /// The one outstanding user, account-info or single-text request; ClearRequests removes it
        /// from the connection.
        /// </summary>
        OMRequest PRI_oRequest = null;
        /// <summary>
        /// One request per term of a comma-separated account search, so ClearRequests can remove
        /// all of them.
        /// </summary>
        List<OMRequest> PRI_oRequests = new List<OMRequest>();
        /// <summary>
        /// Public flag that only LblFilterClick changes: it is turned on after the user confirms
        /// and turned off at once.
        /// </summary>
        public bool PUB_bClear = false;
        /// <summary>
        /// Page size sent with a single-text account search, and the step used to work out the
        /// offset.
        /// </summary>
        const int MAX_RESULT = 500;
        /// <summary>
        /// Number of terms sent by the comma-separated search; notify informs the UI once
        /// PRI_iRpCount reaches it.
        /// </summary>
        int PRI_iRqCount = 0;
        /// <summary>
        /// Completion and no-data replies counted for the comma-separated search; reset to 0 each
        /// time that search starts.
        /// </summary>
        int PRI_iRpCount = 0;

        public AddAccount(bool bClosable)
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                // Registers for OnGenNotify callbacks; Dispose takes the form off the notify list
                // again.
                AppMain.PUB_oAccountStoreRef.AddToNotifyList(this);
                PRI_bClosable = bClosable;
                // Puts the Deselect All link 2 pixels to the right of Select All, whatever width
                // Select All took after AutoSize.
                PRI_oLblDeselectAll.Left = PRI_oLblSelectAll.Right + 2;

                // Centres the Load button on the form width: with a Width of 474 and a button 114
                // wide, Left becomes 237 - 57 - 2 = 178.
                this.PRI_oBnOK.Left = (int)(this.Width / 2.0 - this.PRI_oBnOK.Width / 2.0) - 2;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs on the UI thread after a request finishes. A reply whose user or account text
        /// (field 32760 from the reply, which the requests fill with the search box text) no longer
        /// matches the box is dropped, so a late answer to an earlier search does not refill the
        /// list. An error is shown and the already emptied list stays empty; otherwise the list is
        /// rebuilt from PUB_oAccountStoreRef.
        /// </summary>
        private void OnUserAccountsFetched(string sUserOrAccount, string sError)
        {
            try
            {
                if (PRI_oTxtSearch.Text != sUserOrAccount)
                {
                    return;
                }

                if (sError != null)
                {
                    AppMain.pMessage(sError);
                    return;
                }

                {
                    PRI_oLblMsg.Visible = false;
                    // PopulateAccounts also sets PRI_bAccLoaded, which lets store change messages
                    // reach the list from now on.
                    PopulateAccounts();
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region Properties
        public bool Closable
        {
            get { return PRI_bClosable; }
            set { PRI_bClosable = value; }
        }
        public bool AccountsLoaded
        {
            get { return PRI_bAccLoaded; }
            set { PRI_bAccLoaded = value; }
        }
        #endregion

        /// <summary>
        /// Loads a saved account filter into the dialog. If the rows are not built yet,
        /// PopulateAccounts builds them and marks the filter itself. Otherwise the existing rows
        /// are reset and marked again here. A null filter clears every mark.
        /// </summary>
        public void SelectAccounts(StringFilter oAccFilter)
        {
            try
            {
                
                // The handler is detached while the box is cleared, because TxtChanged would
                // otherwise enable Apply and tick the keyword box for a change the user never
                // made.
                this.PRI_oTxtKeyword.TextChanged -= new EventHandler(TxtChanged);
                this.PRI_oTxtKeyword.Text = "";
                this.PRI_oTxtKeyword.TextChanged += new EventHandler(TxtChanged);
                // Unticked here and ticked again only if the new filter holds a partial-match
                // condition.
                PRI_oChkKeyword.Checked = false;

                if (oAccFilter != null)
                {
                    PRI_oAccFilter = oAccFilter.getCompareParams();
                    
                }
                else
                {
                    PRI_oAccFilter = null;
                }
                this.PRI_oTxtSearch.Text = string.Empty; //Clear the text - to avoid misunderstanding of loaded accounts for the other user's text
                // If this dialog is already loaded with accounts of a different IB - re-populate with current IB.
                if (!PRI_bAccLoaded)
                {
                    PopulateAccounts();
                    return;
                }

                //Existing items needs to be unchecked and the current filter items set to be checked.
                foreach (ListViewItem oLvItem in this.PRI_oLvAccounts.Items)
                    oLvItem.BackColor = Color.White;

                // The checked indices are copied first, because unchecking an item while
                // enumerating CheckedIndices would change that collection during the loop.
                ArrayList oCheckedIndices = new ArrayList();

                foreach (int i in this.PRI_oLvAccounts.CheckedIndices)
                    oCheckedIndices.Add(i);

                for (int i = 0; i < oCheckedIndices.Count; i++)
                {
                    ListViewItem oLvItem = this.PRI_oLvAccounts.Items[(int)oCheckedIndices[i]];
                    oLvItem.Checked = false;

                    // Drops the "checked" sub-item added when a row was marked, so the loop below
                    // can add it again only for rows in the new filter.
                    if (oLvItem.SubItems.Count > 1)
                        oLvItem.SubItems.RemoveAt(1);
                }


                if (PRI_oAccFilter != null)
                {
                    // Conditions are applied in order. A partial-match value goes into the keyword
                    // box, so the last such value wins. An exact value marks the row with that
                    // key, and values without a row in the current list are skipped.
                    for (int i = 0; i < PRI_oAccFilter.Count; i++)
                    {
                        CompareValues oCondition = (CompareValues)PRI_oAccFilter[i];
                        string sValue = oCondition.PUB_oValue1 as string;
                        if (oCondition.PUB_bPartialMatch)
                        {
                            PRI_oChkKeyword.Checked = true;
                            {
                                this.PRI_oTxtKeyword.TextChanged -= new EventHandler(TxtChanged);
                                this.PRI_oTxtKeyword.Text = sValue;
                                this.PRI_oTxtKeyword.TextChanged += new EventHandler(TxtChanged);
                            }
                        }

                        else
                        {
                            if (PRI_oAccounts.ContainsKey(sValue))
                            {
                                ListViewItem oLvItem = PRI_oAccounts[sValue];
                                // The count check keeps a row marked by an earlier filter from
                                // getting a second "checked" sub-item.
                                if(oLvItem.SubItems.Count<2)
                                    oLvItem.SubItems.Add("checked");


                                oLvItem.Checked = true;
                            }
                        }
                    }
                }

                // Apply starts disabled because the dialog now shows exactly the filter that was
                // passed in.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Final step of a request. A call from another thread is re-posted to the main frame's
        /// thread with BeginInvoke and the method returns at once. The error text is wrapped by
        /// mode: in user mode "E" becomes "User not found (E)", and in a single account search it
        /// becomes "No accounts found (E)". A comma-separated search keeps E as it is.
        /// </summary>
        private void InformUserAccFetch(string sError, string sUserOrAccount, bool bMulti = false)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    // BeginInvoke only queues the call, so the connection thread that delivered
                    // the reply is not held up by UI work.
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string, bool>(InformUserAccFetch), new object[] { sError, sUserOrAccount, bMulti });
                    return;
                }

                PRI_oLblMsg.Visible = false;

                if (sError != null)
                {
                    if (PRI_oRdUser.Checked)
                    {
                        sError = "User not found (" + sError + ")";
                    }
                    else if (!bMulti)
                    {
                        sError = "No accounts found (" + sError + ")";
                    }
                }

                // After a comma-separated search, an empty local store is reported as "No accounts
                // found" even when no reply carried an error.
                if (bMulti && this.PUB_oAccountStoreRef.GetCount() == 0)
                {
                    sError = "No accounts found";
                }

                OnUserAccountsFetched(sUserOrAccount, sError);

                if (!bMulti)
                {
                    // Only page 0 shows the buttons here, with Next enabled and Prev disabled. On
                    // later pages the Next and Prev handlers have already set them.
                    if (PRI_iMoreData != 0)
                    {
                        if (PRI_iCurrPage == 0)
                        {
                            EnDisNext(true);

                        }
                    }
                    else
                    {
                        // No more data means this is the last page, so Next is disabled and focus
                        // moves to Prev so that it does not sit on a disabled button.
                        if (PRI_oBnNext.Visible && PRI_oBnNext.Enabled)
                        {
                            PRI_oBnNext.Enabled = false;
                            PRI_oBnPrev.Select();
                            PRI_oBnPrev.Focus();
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Switches the dialog to another IB and empties the rows, the search hits and the paging.
        /// The local store and PRI_bAccLoaded are left as they are, so a later Init with the same
        /// IB id does not rebuild the rows.
        /// </summary>
        public void ResetSearch(string sIBID)
        {
            try
            {
                PRI_sIBId = sIBID;
                this.PRI_oAccounts.Clear();
                this.PRI_oLvAccounts.SelectedIndices.Clear();
                PRI_oLvSelList.Clear();
                // VirtualListSize drops to 0 as soon as the map is cleared, so the list view never
                // asks LvRetriveVItem for an index that no longer exists.
                PRI_oLvAccounts.VirtualListSize = 0;
                PRI_iCurrPage = 0;
                PRI_iMoreData = 0;
                // Hides both paging buttons without changing their Enabled state.
                EnDisNext(false);
                this.PRI_oTxtSearch.Text = "";
                this.PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        public void CenterScreen()
        {
            try
            {
                // The call sits in the same try and log pattern as the rest of the form, so a
                // failure is logged and not thrown to the caller.
                this.CenterToScreen();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //Account filter has to be initilazed every time account filter dialog is loaded.
        public void Init(string sIBID)
        {
            try
            {
                // Rows are rebuilt when none were built yet or when the IB id differs from the one
                // stored. The new id is stored after the rebuild; PopulateAccounts does not read
                // it.
                if (!PRI_bAccLoaded || //Should always be loaded. Only then this function is called.
                    PRI_sIBId != sIBID) //Whenever user changes, this has to be true.
                {
                    PopulateAccounts();
                    PRI_sIBId = sIBID;
                }

                // Apply starts disabled each time the dialog is set up.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Takes every outstanding request of this form off the connection. It runs before each new
        /// user, account-info or single-text request, and on Dispose.
        /// </summary>
        private void ClearRequests()
        {
            try
            {
                if(PRI_oRequest!=null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }

                if(PRI_oRequests!=null)
                {
                    // Removes each request of a comma-separated search before the list is emptied,
                    // so PRI_oRequests never keeps requests that are no longer on the connection.
                    for(int i=0;i<PRI_oRequests.Count;i++)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequests[i]);
                    PRI_oRequests.Clear();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// The inner catch swallows any failure in the form's own cleanup, so that components and
        /// the base form are still disposed.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                try
                {
                    // Requests are removed first, before the store registration and the rows they
                    // would update.
                    ClearRequests();
                    AppMain.PUB_oAccountStoreRef.RemoveFromNotifyList(this);
                    PRI_bAccLoaded = false;
                    PRI_oLvSelList.Clear();
                    PRI_oLvSel = null;
                    this.PRI_oLvAccounts.Items.Clear();
                    this.PRI_oAccounts.Clear();
                    this.PRI_oLvAccounts.SelectedIndices.Clear();
                    this.PRI_oLvSelList.Clear();
                    // PRI_bClosable is set to true before BeforeCloseForm runs, so disposal does
                    // not end in BeforeCloseForm setting Visible to false.
                    PRI_bClosable = true;
                    this.BeforeCloseForm();
                }
                catch { }
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }

                
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // The base class is still disposed when the code above throws.
                base.Dispose(bDisposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager oResources = new System.ComponentModel.ComponentResourceManager(typeof(AddAccount));
            this.PRI_oLvAccounts = new ListViewCS();
            this.PRI_oLvhAccounts = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.PRI_oPnlKeyword = new PanelWithBorder();
            this.PRI_oTxtKeyword = new TextBoxEx();
            this.PRI_oChkKeyword = new System.Windows.Forms.CheckBox();
            this.PRI_oPnlSearch = new PanelWithBorder();
            this.PRI_oBnSearch = new CustomButton();
            this.PRI_oRdAccount = new System.Windows.Forms.RadioButton();
            this.PRI_oRdUser = new System.Windows.Forms.RadioButton();
            this.PRI_oTxtSearch = new TextBoxEx();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnOK = new CustomButton();
            this.PRI_oLblDeselectAll = new LinkLabelEx();
            this.PRI_oLblFilter = new LinkLabelEx();
            this.PRI_oLblSelectAll = new LinkLabelEx();
            this.PRI_oBnNext = new System.Windows.Forms.Button();
            this.PRI_oBnPrev = new System.Windows.Forms.Button();
            this.PRI_oPanel1 = new PanelWithBorder();
            this.PRI_oPnlNext = new System.Windows.Forms.Panel();
            this.PRI_oLblMsg = new System.Windows.Forms.Label();
            this.PRI_oPnlKeyword.SuspendLayout();
            this.PRI_oPnlSearch.SuspendLayout();
            this.PRI_oPanel1.SuspendLayout();
            this.PRI_oPnlNext.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oLvAccounts
            // 
            this.PRI_oLvAccounts.AllowRowReorder = true;
            this.PRI_oLvAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLvAccounts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oLvAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PRI_oLvhAccounts});
            this.PRI_oLvAccounts.FullRowSelect = true;
            this.PRI_oLvAccounts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.PRI_oLvAccounts.HideSelection = false;
            this.PRI_oLvAccounts.Location = new System.Drawing.Point(15, 3);
            this.PRI_oLvAccounts.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.PRI_oLvAccounts.Name = "PRI_oLvAccounts";
            this.PRI_oLvAccounts.Size = new System.Drawing.Size(441, 417);
            this.PRI_oLvAccounts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PRI_oLvAccounts.TabIndex = 2;
            this.PRI_oLvAccounts.UseCompatibleStateImageBehavior = false;
            this.PRI_oLvAccounts.View = System.Windows.Forms.View.Details;
            this.PRI_oLvAccounts.VirtualMode = true;
            this.PRI_oLvAccounts.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.LvDrawItem);
            this.PRI_oLvAccounts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvCheckedChanged);
            this.PRI_oLvAccounts.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.LvRetriveVItem);
            this.PRI_oLvAccounts.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.LvSearchVItem);
            this.PRI_oLvAccounts.SizeChanged += new System.EventHandler(this.LvSizeChanged);
            this.PRI_oLvAccounts.Enter += new System.EventHandler(this.LvEnter);
            this.PRI_oLvAccounts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LvMouseClick);
            this.PRI_oLvAccounts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LvMouseDoubleClick);
            // 
            // PRI_oLvhAccounts
            // 
            this.PRI_oLvhAccounts.Width = 315;
            // 
            // PRI_oPnlKeyword
            // 
            this.PRI_oPnlKeyword.Angle = 90;
            this.PRI_oPnlKeyword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.PRI_oPnlKeyword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlKeyword.BellShape = false;
            this.PRI_oPnlKeyword.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlKeyword.Controls.Add(this.PRI_oTxtKeyword);
            this.PRI_oPnlKeyword.Controls.Add(this.PRI_oChkKeyword);
            this.PRI_oPnlKeyword.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlKeyword.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlKeyword.Location = new System.Drawing.Point(0, 429);
            this.PRI_oPnlKeyword.ManualRepaint = false;
            this.PRI_oPnlKeyword.Name = "PRI_oPnlKeyword";
            this.PRI_oPnlKeyword.Size = new System.Drawing.Size(443, 35);
            this.PRI_oPnlKeyword.TabIndex = 2;
            this.PRI_oPnlKeyword.Visible = false;
            // 
            // PRI_oTxtKeyword
            // 
            this.PRI_oTxtKeyword.AntiAlias = false;
            this.PRI_oTxtKeyword.DoubleFormat = null;
            this.PRI_oTxtKeyword.Hint = null;
            this.PRI_oTxtKeyword.IsNegative = false;
            this.PRI_oTxtKeyword.IsNumber = false;
            this.PRI_oTxtKeyword.IsReal = false;
            this.PRI_oTxtKeyword.Location = new System.Drawing.Point(137, 8);
            this.PRI_oTxtKeyword.Name = "PRI_oTxtKeyword";
            this.PRI_oTxtKeyword.SelectAllOnEnter = true;
            this.PRI_oTxtKeyword.Size = new System.Drawing.Size(173, 20);
            this.PRI_oTxtKeyword.TabIndex = 0;
            this.PRI_oTxtKeyword.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oChkKeyword
            // 
            this.PRI_oChkKeyword.AutoSize = true;
            this.PRI_oChkKeyword.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkKeyword.Location = new System.Drawing.Point(6, 9);
            this.PRI_oChkKeyword.Name = "PRI_oChkKeyword";
            this.PRI_oChkKeyword.Size = new System.Drawing.Size(115, 20);
            this.PRI_oChkKeyword.TabIndex = 1;
            this.PRI_oChkKeyword.Text = "Filter by Keyword";
            this.PRI_oChkKeyword.UseVisualStyleBackColor = false;
            this.PRI_oChkKeyword.Click += new System.EventHandler(this.ChkCliked);
            // 
            // PRI_oPnlSearch
            // 
            this.PRI_oPnlSearch.Angle = 90;
            this.PRI_oPnlSearch.BackColor = System.Drawing.Color.White;
            this.PRI_oPnlSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlSearch.BellShape = false;
            this.PRI_oPnlSearch.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oBnSearch);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oLblMsg);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oRdAccount);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oRdUser);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oTxtSearch);
            this.PRI_oPnlSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlSearch.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlSearch.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlSearch.Location = new System.Drawing.Point(0, 423);
            this.PRI_oPnlSearch.ManualRepaint = false;
            this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            this.PRI_oPnlSearch.Size = new System.Drawing.Size(458, 50);
            this.PRI_oPnlSearch.TabIndex = 3;
            // 
            // PRI_oBnSearch
            // 
            this.PRI_oBnSearch.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.PRI_oBnSearch.BackColor = System.Drawing.Color.LimeGreen;
            this.PRI_oBnSearch.BackgroundImage = global::gallero.Properties.Resources.Splash;
            this.PRI_oBnSearch.CornerRadius = 100;
            this.PRI_oBnSearch.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PRI_oBnSearch.Font = new System.Drawing.Font("Segoe UI Emoji", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnSearch.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSearch.Location = new System.Drawing.Point(383, 10);
            this.PRI_oBnSearch.Name = "PRI_oBnSearch";
            this.PRI_oBnSearch.Operation = null;
            this.PRI_oBnSearch.RoundCorners = Corners.All;
            this.PRI_oBnSearch.Size = new System.Drawing.Size(64, 29);
            this.PRI_oBnSearch.TabIndex = 3;
            this.PRI_oBnSearch.Text = "🔎";
            this.PRI_oBnSearch.Click += new System.EventHandler(this.BnLoadUserAccClick);
            // 
            // PRI_oRdAccount
            // 
            this.PRI_oRdAccount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.PRI_oRdAccount.AutoSize = true;
            this.PRI_oRdAccount.Location = new System.Drawing.Point(307, 25);
            this.PRI_oRdAccount.Name = "PRI_oRdAccount";
            this.PRI_oRdAccount.Size = new System.Drawing.Size(67, 20);
            this.PRI_oRdAccount.TabIndex = 2;
            this.PRI_oRdAccount.Text = "Account";
            this.PRI_oRdAccount.UseVisualStyleBackColor = true;
            this.PRI_oRdAccount.CheckedChanged += new System.EventHandler(this.RdCheckedChanged);
            // 
            // PRI_oRdUser
            // 
            this.PRI_oRdUser.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.PRI_oRdUser.AutoSize = true;
            this.PRI_oRdUser.Checked = true;
            this.PRI_oRdUser.Location = new System.Drawing.Point(307, 6);
            this.PRI_oRdUser.Name = "PRI_oRdUser";
            this.PRI_oRdUser.Size = new System.Drawing.Size(49, 20);
            this.PRI_oRdUser.TabIndex = 1;
            this.PRI_oRdUser.TabStop = true;
            this.PRI_oRdUser.Text = "User";
            this.PRI_oRdUser.UseVisualStyleBackColor = true;
            this.PRI_oRdUser.CheckedChanged += new System.EventHandler(this.RdCheckedChanged);
            // 
            // PRI_oTxtSearch
            // 
            this.PRI_oTxtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oTxtSearch.AntiAlias = false;
            this.PRI_oTxtSearch.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtSearch.DoubleFormat = null;
            this.PRI_oTxtSearch.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtSearch.ForeColor = System.Drawing.Color.Black;
            this.PRI_oTxtSearch.Hint = "User Id";
            this.PRI_oTxtSearch.IsNegative = false;
            this.PRI_oTxtSearch.IsNumber = false;
            this.PRI_oTxtSearch.IsReal = false;
            this.PRI_oTxtSearch.Location = new System.Drawing.Point(20, 13);
            this.PRI_oTxtSearch.Name = "PRI_oTxtSearch";
            this.PRI_oTxtSearch.SelectAllOnEnter = true;
            this.PRI_oTxtSearch.Size = new System.Drawing.Size(279, 25);
            this.PRI_oTxtSearch.TabIndex = 0;
            this.PRI_oTxtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TxtSearchKeyUp);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnApply.Enabled = false;
            this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnApply.Location = new System.Drawing.Point(402, 28);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnApply.TabIndex = 2;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Visible = false;
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(346, 27);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnCancel.TabIndex = 1;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Visible = false;
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnOK
            // 
            this.PRI_oBnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oBnOK.BackColor = System.Drawing.Color.RoyalBlue;
            this.PRI_oBnOK.CornerRadius = 100;
            this.PRI_oBnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PRI_oBnOK.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnOK.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnOK.Location = new System.Drawing.Point(177, 12);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Operation = null;
            this.PRI_oBnOK.RoundCorners = Corners.All;
            this.PRI_oBnOK.Size = new System.Drawing.Size(114, 29);
            this.PRI_oBnOK.TabIndex = 0;
            this.PRI_oBnOK.Text = "&Load";
            this.PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
            // 
            // PRI_oLblDeselectAll
            // 
            this.PRI_oLblDeselectAll.AutoSize = true;
            this.PRI_oLblDeselectAll.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblDeselectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblDeselectAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblDeselectAll.Location = new System.Drawing.Point(61, 6);
            this.PRI_oLblDeselectAll.Name = "PRI_oLblDeselectAll";
            this.PRI_oLblDeselectAll.ShowFocusRect = true;
            this.PRI_oLblDeselectAll.Size = new System.Drawing.Size(63, 16);
            this.PRI_oLblDeselectAll.TabIndex = 9;
            this.PRI_oLblDeselectAll.TabStop = true;
            this.PRI_oLblDeselectAll.Tag2 = null;
            this.PRI_oLblDeselectAll.Text = "Deselect All";
            this.PRI_oLblDeselectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblDeselectAll.Visible = false;
            this.PRI_oLblDeselectAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblDeselectAll.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblDeslectAllEnterPressed);
            this.PRI_oLblDeselectAll.Click += new System.EventHandler(this.LblDeselectAllClick);
            // 
            // PRI_oLblFilter
            // 
            this.PRI_oLblFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oLblFilter.AutoSize = true;
            this.PRI_oLblFilter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblFilter.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblFilter.Location = new System.Drawing.Point(306, 19);
            this.PRI_oLblFilter.Name = "PRI_oLblFilter";
            this.PRI_oLblFilter.ShowFocusRect = true;
            this.PRI_oLblFilter.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblFilter.TabIndex = 10;
            this.PRI_oLblFilter.TabStop = true;
            this.PRI_oLblFilter.Tag2 = null;
            this.PRI_oLblFilter.Text = "Clear [Off]";
            this.PRI_oLblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblFilter.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblFilter.Click += new System.EventHandler(this.LblFilterClick);
            // 
            // PRI_oLblSelectAll
            // 
            this.PRI_oLblSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oLblSelectAll.AutoSize = true;
            this.PRI_oLblSelectAll.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblSelectAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblSelectAll.Location = new System.Drawing.Point(112, 19);
            this.PRI_oLblSelectAll.Name = "PRI_oLblSelectAll";
            this.PRI_oLblSelectAll.ShowFocusRect = true;
            this.PRI_oLblSelectAll.Size = new System.Drawing.Size(50, 16);
            this.PRI_oLblSelectAll.TabIndex = 8;
            this.PRI_oLblSelectAll.TabStop = true;
            this.PRI_oLblSelectAll.Tag2 = null;
            this.PRI_oLblSelectAll.Text = "Select All";
            this.PRI_oLblSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblSelectAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblSelectAll.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblSelectAllEnterPressed);
            this.PRI_oLblSelectAll.Click += new System.EventHandler(this.LblSelectAllClick);
            // 
            // PRI_oBnNext
            // 
            this.PRI_oBnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnNext.Enabled = false;
            this.PRI_oBnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNext.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnNext.Location = new System.Drawing.Point(34, 1);
            this.PRI_oBnNext.Name = "PRI_oBnNext";
            this.PRI_oBnNext.Size = new System.Drawing.Size(33, 22);
            this.PRI_oBnNext.TabIndex = 1;
            this.PRI_oBnNext.Text = ">";
            this.PRI_oBnNext.Visible = false;
            this.PRI_oBnNext.Click += new System.EventHandler(this.BnNextClick);
            // 
            // PRI_oBnPrev
            // 
            this.PRI_oBnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnPrev.Enabled = false;
            this.PRI_oBnPrev.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnPrev.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnPrev.Location = new System.Drawing.Point(1, 1);
            this.PRI_oBnPrev.Name = "PRI_oBnPrev";
            this.PRI_oBnPrev.Size = new System.Drawing.Size(33, 22);
            this.PRI_oBnPrev.TabIndex = 0;
            this.PRI_oBnPrev.Text = "<";
            this.PRI_oBnPrev.Visible = false;
            this.PRI_oBnPrev.Click += new System.EventHandler(this.BnPrevClick);
            // 
            // PRI_oPanel1
            // 
            this.PRI_oPanel1.Angle = 90;
            this.PRI_oPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPanel1.BackgroundImage = ((System.Drawing.Image)(oResources.GetObject("PRI_oPanel1.BackgroundImage")));
            this.PRI_oPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPanel1.BellShape = false;
            this.PRI_oPanel1.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPanel1.Controls.Add(this.PRI_oLblSelectAll);
            this.PRI_oPanel1.Controls.Add(this.PRI_oLblFilter);
            this.PRI_oPanel1.Controls.Add(this.PRI_oLblDeselectAll);
            this.PRI_oPanel1.Controls.Add(this.PRI_oBnOK);
            this.PRI_oPanel1.Controls.Add(this.PRI_oBnCancel);
            this.PRI_oPanel1.Controls.Add(this.PRI_oBnApply);
            this.PRI_oPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPanel1.GradientColor1 = System.Drawing.SystemColors.Control;
            this.PRI_oPanel1.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.PRI_oPanel1.Location = new System.Drawing.Point(0, 473);
            this.PRI_oPanel1.ManualRepaint = false;
            this.PRI_oPanel1.Name = "PRI_oPanel1";
            this.PRI_oPanel1.Size = new System.Drawing.Size(458, 50);
            this.PRI_oPanel1.TabIndex = 4;
            // 
            // PRI_oPnlNext
            // 
            this.PRI_oPnlNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlNext.Controls.Add(this.PRI_oBnNext);
            this.PRI_oPnlNext.Controls.Add(this.PRI_oBnPrev);
            this.PRI_oPnlNext.Location = new System.Drawing.Point(367, 397);
            this.PRI_oPnlNext.Name = "PRI_oPnlNext";
            this.PRI_oPnlNext.Size = new System.Drawing.Size(68, 24);
            this.PRI_oPnlNext.TabIndex = 5;
            // 
            // PRI_oLblMsg
            // 
            this.PRI_oLblMsg.AutoSize = true;
            this.PRI_oLblMsg.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.PRI_oLblMsg.Location = new System.Drawing.Point(400, -6);
            this.PRI_oLblMsg.Name = "PRI_oLblMsg";
            this.PRI_oLblMsg.Size = new System.Drawing.Size(32, 18);
            this.PRI_oLblMsg.TabIndex = 6;
            this.PRI_oLblMsg.Text = "●●●";
            this.PRI_oLblMsg.Visible = false;
            // 
            // AddAccount
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.AutoClose = false;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(458, 523);
            this.Controls.Add(this.PRI_oPnlNext);
            this.Controls.Add(this.PRI_oLvAccounts);
            this.Controls.Add(this.PRI_oPnlSearch);
            this.Controls.Add(this.PRI_oPnlKeyword);
            this.Controls.Add(this.PRI_oPanel1);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddAccount";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Load Accounts";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            this.PRI_oPnlKeyword.ResumeLayout(false);
            this.PRI_oPnlKeyword.PerformLayout();
            this.PRI_oPnlSearch.ResumeLayout(false);
            this.PRI_oPnlSearch.PerformLayout();
            this.PRI_oPanel1.ResumeLayout(false);
            this.PRI_oPanel1.PerformLayout();
            this.PRI_oPnlNext.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

      

        /// <summary>
        /// Rebuilds every row from the local PUB_oAccountStoreRef. Each key becomes one row showing
        /// the formatted account id, with the key kept in the row's Tag. The map sorts the keys, so
        /// keys "B" and "A" end up as rows 0 = "A" and 1 = "B". The saved filter is applied
        /// afterwards, and PRI_bAccLoaded is set first so store messages are accepted from then on.
        /// </summary>
        private void PopulateAccounts()
        {
            try
            {
                PRI_bAccLoaded = true;
                string[] oKeys = PUB_oAccountStoreRef.GetKeys();
                
                //Lv.Sorting may be null while populate gets called and sorting event is raised too.
                PRI_oLvAccounts.AllowRowReorder = false;

                this.PRI_oAccounts.Clear();
                // Deselect all the items so that when sorting event is triggered all checked items will be retrieved
                this.PRI_oLvAccounts.SelectedIndices.Clear();
                PRI_oLvSelList.Clear();
                // The row count is zero while the map is refilled and is set once at the end, so
                // the list view never reads a half-built map.
                PRI_oLvAccounts.VirtualListSize = 0;

                // Pairs with an EndUpdate both after the loop and in the catch, so the list view
                // is not left frozen when the rebuild fails.
                this.PRI_oLvAccounts.BeginUpdate();

                {
                    AccountRecord oAcc;
                    for (int i = 0; i < oKeys.Length; i++)
                    {
                        // The key comes from GetKeys on the same store, so the lookup fills oAcc
                        // for the formatted text.
                        PUB_oAccountStoreRef.Contains(oKeys[i], out oAcc);
                        string s =AppMain.GetFormattedAccountIdRef(oAcc);
                        ListViewItem oLvItem = new ListViewItem(s);
                        oLvItem.Tag = oKeys[i];

                        this.PRI_oAccounts.Add(oKeys[i], oLvItem);
                    }
                }
                // Only now does the list view learn the new row count.
                PRI_oLvAccounts.VirtualListSize = PRI_oAccounts.Count;
                //Show previously saved items as checked.
                if (PRI_oAccFilter != null)
                    for (int i = 0; i < PRI_oAccFilter.Count; i++)
                    {
                        CompareValues oCondition = (CompareValues)PRI_oAccFilter[i];
                        string sValue = oCondition.PUB_oValue1 as string;
                        // Same filter handling as in SelectAccounts: a partial match sets the
                        // keyword box with TextChanged detached, and an exact match marks the row
                        // with that key.
                        if(oCondition.PUB_bPartialMatch)
                        {
                            PRI_oChkKeyword.Checked = true;
                            {
                                this.PRI_oTxtKeyword.TextChanged -= new EventHandler(TxtChanged);
                                this.PRI_oTxtKeyword.Text = sValue;
                                this.PRI_oTxtKeyword.TextChanged += new EventHandler(TxtChanged);
                            }
                        }
                        else
                        {
                            if (PRI_oAccounts.ContainsKey(sValue))
                            {
                                ListViewItem oLvItem = PRI_oAccounts[sValue];
                                oLvItem.SubItems.Add("checked");

                                oLvItem.Checked = true;
                            }
                        }
                        
                    }

                

                this.PRI_oLvAccounts.EndUpdate();
            }
            catch (Exception oEx)
            {
                this.PRI_oLvAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes every row whose key is also a key of IBDash.PUB_oAccs; keys without a row are
        /// skipped.
        /// </summary>
        public void SetCheckedItems()
        {
            try
            {
                ListViewItem oLvItem = null;
                List<int> oIndices = new List<int>();

                foreach (string sKey in IBDash.PUB_oAccs.Keys)
                {
                    if (PRI_oAccounts.TryGetValue(sKey, out oLvItem))
                    {
                        PRI_oAccounts.Remove(sKey);
                    }
                }

                // The selection is cleared because removing rows shifts the indices, and an old
                // selected index would then point at a different account.
                PRI_oLvAccounts.SelectedIndices.Clear();
                PRI_oLvAccounts.VirtualListSize = PRI_oAccounts.Count;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns the selected virtual indices into account keys by position in the sorted map: with
        /// keys A, B, C and rows 0 and 2 selected, the list is [A, C]. The list is passed to
        /// OnApplyFilter when a handler is attached, even when it is empty.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                List<string> oList = new List<string>();
                string sKw = null;


                // Reads SelectedIndices and not SelectedItems, which gives positions that map
                // straight onto PRI_oAccounts.Keys.
                for (int i = 0; i < PRI_oLvAccounts.SelectedIndices.Count; i++)
                {
                    oList.Add(PRI_oAccounts.Keys[PRI_oLvAccounts.SelectedIndices[i]]);
                }

                if (this.OnApplyFilter != null)
                    this.OnApplyFilter(oList, sKw);

                if (PRI_bResort)
                {
                    PRI_bResort = false;
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Apply stays disabled until the keyword box or its check box changes again.
                this.ApplySettings();
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Adds or refreshes one row from a store change message. A null record is looked up in
        /// AppMain's store, and an unknown key ends the call. An account whose IB differs from the
        /// dialog's IB is ignored. A new key adds a row and grows the list. An existing key is
        /// updated only when bModify is set, so a repeated add does nothing.
        /// </summary>
        private void AddNewItem(string sKey, AccountRecord oAcc, bool bModify = false)
        {
            try
            {
                if (this.PRI_oLvAccounts == null) return;

                // The lookup only runs when no record came with the message; otherwise the record
                // given is used as is.
                if (oAcc == null && !AppMain.PUB_oAccountStoreRef.Contains(sKey, out oAcc))
                    return;

                // A null PRI_sIBId accepts accounts of any IB.
                if (this.PRI_sIBId != null && PRI_sIBId != oAcc.Get((int)AccountField.AccountIb))
                    return;

                ListViewItem oLvItem;

                if (!PRI_oAccounts.ContainsKey(sKey))
                {
                    oLvItem = new ListViewItem(AppMain.GetFormattedAccountIdRef(oAcc));
                    oLvItem.Tag = sKey;
                    PRI_oAccounts.Add(sKey, oLvItem);
                    // Growing VirtualListSize makes the list view fetch the new row, which the
                    // sorted map may have put in the middle.
                    PRI_oLvAccounts.VirtualListSize = PRI_oAccounts.Count;
                }
                else if (bModify)
                {
                    oLvItem = PRI_oAccounts[sKey];
                    oLvItem.Text = AppMain.GetFormattedAccountIdRef(oAcc);
                    // A virtual list view does not notice a changed item text on its own, so the
                    // row is redrawn by key.
                    RedrawItems(oLvItem.Tag as string);
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes the row for a key that is present; an unknown key changes nothing.
        /// </summary>
        private void RemoveItem(string sKey)
        {
            try
            {
                if (this.PRI_oLvAccounts == null) return;
                if (PRI_oAccounts.ContainsKey(sKey))
                {
                    ListViewItem oLvItem = PRI_oAccounts[sKey];
                    PRI_oAccounts.Remove(sKey);
                    // Shrinks the list view so it stops asking for the old last index.
                    PRI_oLvAccounts.VirtualListSize = PRI_oAccounts.Count;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public string GetToken()
        {
            // Returns null as this form's notification token.
            return null;
        }
        /// <summary>
        /// Handles change messages from AppMain's account store. Messages are ignored until the
        /// rows are built and once the form is being disposed. Code 109 adds a row. Code 110 with a
        /// NotifyMsgAcc updates the row on activation or rename, or removes it on inactivation when
        /// the main frame allows hiding inactive accounts. Other codes are ignored.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                if (!PRI_bAccLoaded)
                    return;
                if (this.Disposing || this.IsDisposed)
                    return;   //Requests coming back
                int iMsg = oMsg.iMessage;
                switch (iMsg)
                {
                    case 109:
                        this.AddNewItem(sKey, oMsg.oRec as AccountRecord);
                        break;
                    case 110:
                        NotifyMsgAcc oMsgAcc = oMsg as NotifyMsgAcc;
                        if (oMsgAcc != null)
                        {
                            // Activation and rename go through AddNewItem with bModify set, which
                            // adds the row if it is missing and refreshes its text if it exists.
                            if (oMsgAcc.bActivated || oMsgAcc.bNameChanged)
                                this.AddNewItem(sKey, oMsg.oRec as AccountRecord, true);
                            else if (oMsgAcc.bInActivated && AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                                this.RemoveItem(sKey);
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
        /// The selection is always reported, even an empty one, but the dialog only closes when at
        /// least one row is selected.
        /// </summary>
        private void BnOKClick(object sender, EventArgs e)
        {
            try
            {
                this.ApplySettings();
                if (this.PRI_oLvAccounts.SelectedIndices.Count > 0)
                    Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Runs on every close and on Dispose. It drops the filter, the owner and OnApplyFilter, so
        /// the next use has to set them again. It calls OnAccFilterClosing once, then hides the
        /// form when it is not closable.
        /// </summary>
        public void BeforeCloseForm()
        {
            try
            {
                PRI_oAccFilter = null;
                Owner = null;
                OnApplyFilter = null;

                if (OnAccFilterClosing != null)
                    OnAccFilterClosing();

                OnAccFilterClosing = null;

                if (!PRI_bClosable)
                {
                    // A form that is not closable is only hidden; FrmClosing also cancels the
                    // close for the same case.
                    Visible = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Close goes through FrmClosing, so a form that is not closable ends up hidden,
                // not closed.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        private void LvCheckedChanged(object oSender, ItemCheckEventArgs oArgs)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Font.OriginalFontName differs from Name when the requested font was replaced by another.
        /// The search button would then show the emoji glyph in a font that may lack it, so it
        /// takes the Load button's font and the text "&amp;Get".
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_oBnSearch.Font.OriginalFontName != this.PRI_oBnSearch.Font.Name)
                {
                    this.PRI_oBnSearch.Font = this.PRI_oBnOK.Font;
                    this.PRI_oBnSearch.Text = "&Get";
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void OnVisibleChanged(EventArgs oArgs)
        {
            try
            {
                // The base call raises VisibleChanged, which runs FrmVisibleChanged.
                base.OnVisibleChanged(oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Each time the form is shown, the busy label is hidden, the search box gets focus and the
        /// paging buttons are hidden. PRI_iCurrPage is not reset here; Search resets it.
        /// </summary>
        private void FrmVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.Visible)
                {
                    PRI_bResort = false;
                    PRI_oLblMsg.Visible = false;
                    PRI_oTxtSearch.Select();
                    PRI_oTxtSearch.Focus();
                    this.EnDisNext(false); //Hide << and > >
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// BeforeCloseForm runs before the close is cancelled, so callbacks fire even when the form
        /// only hides.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                this.BeforeCloseForm();
                if (!PRI_bClosable)
                    oArgs.Cancel = true;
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
                // The single column follows the list width minus 21 pixels, so a 441-pixel list
                // gets a 420-pixel column.
                PRI_oLvhAccounts.Width = this.PRI_oLvAccounts.Width - 21;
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
                // Any click on the keyword check box counts as a change worth applying.
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only user edits of the keyword reach this handler, because code that sets the text
        /// detaches it first. An edit enables Apply and ticks the keyword box, since a typed
        /// keyword implies filtering by it.
        /// </summary>
        private void TxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oBnApply.Enabled)
                    PRI_oBnApply.Enabled = true;

                if (!PRI_oChkKeyword.Checked)
                    PRI_oChkKeyword.Checked = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Selects or deselects every row by index. In virtual mode each Items[i] is fetched
        /// through LvRetriveVItem.
        /// </summary>
        private void SelectAllLv(bool bChecked)
        {
            try
            {
                for (int i = 0, iCnt = PRI_oLvAccounts.Items.Count; i < iCnt; i++)
                    PRI_oLvAccounts.Items[i].Selected = bChecked;

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// The Select All link runs the same code for a click and, through
        /// LblSelectAllEnterPressed, for the Enter key.
        /// </summary>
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
        /// <summary>
        /// The Deselect All link mirrors Select All, with a click and the Enter key both clearing
        /// every row's selection.
        /// </summary>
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
        /// <summary>
        /// Clears the selection and highlights the rows that contain the search text, ignoring
        /// case, and remembers the first hit so that LvEnter can select it.
        /// </summary>
        private void TxtSearchChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oLvAccounts.SelectedIndices.Clear();
                PRI_oLvSel = SearchItemNew(PRI_oTxtSearch.Text.ToLower()); //don't ensure visible
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Highlights matches by walking the list view's Items. The query must already be lower
        /// case, because only the row text is lowered. An empty query paints every row white and
        /// returns null. The first hit is scrolled into view, painted in the darker orange and
        /// returned, and every other hit is painted Moccasin and added to PRI_oLvSelList.
        /// </summary>
        private ListViewItem SearchItem(string sQuery)
        {
            try
            {
                ListViewItem oSel = null;
                bool bSel = false;

                PRI_oLvAccounts.SelectedItems.Clear();
                PRI_oLvSelList.Clear();
                PRI_iSel = -1;

                foreach (ListViewItem oLvItem in PRI_oLvAccounts.Items)
                {
                    if (sQuery.Length != 0 && oLvItem.Text.ToLower().Contains(sQuery))
                    {
                        oLvItem.BackColor = Color.Moccasin;
                        PRI_oLvSelList.Add(oLvItem);
                        if (!bSel)
                        {
                            oLvItem.EnsureVisible();
                            oSel = oLvItem;
                            bSel = true;
                            PRI_iSel = 0;
                            oLvItem.BackColor = Color.FromArgb(255, 205, 117);
                        }
                    }
                    else
                        oLvItem.BackColor = Color.White;
                }

                return oSel;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        /// <summary>
        /// Same highlighting as SearchItem, but it reads PRI_oAccounts directly and does not fetch
        /// virtual items or scroll per hit. With hits at rows 5 and 9, row 5 is painted dark
        /// orange, row 9 Moccasin, and PRI_iSel is 0.
        /// </summary>
        private ListViewItem SearchItemNew(string sQuery)
        {
            try
            {
                ListViewItem oLvItem;
                ListViewItem oSel = null;
                bool bSel = false;

                PRI_oLvSelList.Clear();
                PRI_iSel = -1;

                for (int i = 0; i < PRI_oAccounts.Count; i++)
                {
                    oLvItem = PRI_oAccounts.Values[i];
                    if (sQuery.Length != 0 && oLvItem.Text.ToLower().Contains(sQuery))
                    {
                        oLvItem.BackColor = Color.Moccasin;
                        PRI_oLvSelList.Add(oLvItem);
                        if (!bSel)
                        {
                            oSel = oLvItem;
                            bSel = true;
                            PRI_iSel = 0;
                            oLvItem.BackColor = Color.FromArgb(255, 205, 117);
                        }
                    }
                    else
                        oLvItem.BackColor = Color.White;
                }

                // Back colours on virtual items only show after a redraw, so the view scrolls to
                // the first hit and repaints it and up to 20 rows after it.
                if (PRI_oLvSelList.Count > 0)
                    RedrawItems(PRI_oLvSelList[PRI_iSel].Tag as string,20); //Redraw on search to paint colours.

                return oSel;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Returns the first position at or after iStart whose lowered row text contains the query,
        /// which is used as given. It returns -1 for no match, an empty query or any exception.
        /// </summary>
        private int SearchItemNewIndex(int iStart, string sQuery)
        {
            try
            {
                ListViewItem oLvItem;
                for (int i = iStart; i < PRI_oAccounts.Count; i++)
                {
                    oLvItem = PRI_oAccounts.Values[i];
                    if (sQuery.Length != 0 && oLvItem.Text.ToLower().Contains(sQuery))
                        return i;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Hands the remembered search hit to the list when the list gets focus, making it the only
        /// selected and focused row.
        /// </summary>
        private void LvEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oLvSel!=null)
                {
                    PRI_oLvAccounts.SelectedIndices.Clear();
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

        /// <summary>
        /// Scrolls the row with the given key into view and repaints it and up to iCount rows after
        /// it, clamped to the last row. With 10 rows, index 8 and iCount 20, the end becomes 9;
        /// with iCount 0, only the row itself is repainted. An empty or unknown key does nothing.
        /// </summary>
        private void RedrawItems(string sKey, int iCount=0)
        {
            try
            {
                if (string.IsNullOrEmpty(sKey))
                    return;

                int iIndex = PRI_oAccounts.IndexOfKey(sKey);
                if (iIndex != -1)
                {
                    PRI_oLvAccounts.EnsureVisible(iIndex);

                    int iEnd;
                    
                    // The end index never passes Count - 1, which RedrawItems on the list view
                    // would reject.
                    if (iIndex + iCount >= PRI_oAccounts.Count)
                    {
                        iCount = PRI_oAccounts.Count - iIndex;
                        iEnd = iIndex + iCount - 1;
                    }

                    else
                        iEnd = iIndex + iCount;
                    PRI_oLvAccounts.RedrawItems(iIndex, iEnd, true);
                }                    
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Moves the highlight to the next search hit and wraps at the end: with 3 hits and
        /// PRI_iSel 2, it goes back to 0. The hit is kept in PRI_oLvSel so that entering the list
        /// selects it.
        /// </summary>
        private void Navigate()
        {
            try
            {

                if (PRI_oLvSelList.Count == 0)
                    return;
                PRI_iSel++;
                if (PRI_iSel >= PRI_oLvSelList.Count)
                    PRI_iSel = 0;

                PRI_oLvSel = PRI_oLvSelList[PRI_iSel];
                // The new current hit gets the darker orange; the loop below returns the previous
                // one to Moccasin.
                PRI_oLvSel.BackColor = Color.FromArgb(255, 205, 117);

                //Repaint others back to Moccasin
                foreach (ListViewItem oLvItem in PRI_oLvSelList)
                    if (oLvItem != PRI_oLvSel && oLvItem.BackColor == Color.FromArgb(255, 205, 117))
                        oLvItem.BackColor = Color.Moccasin;

                // The row is repainted so the colour change shows in the virtual list.
                RedrawItems(PRI_oLvSelList[PRI_iSel].Tag as string);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Return in the search box cycles through the search hits. Returning true keeps that
        /// key-down from reaching the AcceptButton (Load). The key-up still reaches TxtSearchKeyUp,
        /// which starts a search.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == Keys.Return && PRI_oTxtSearch.Focused)
                {
                    Navigate();
                    return true;
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch
            {
                // Any failure falls back to the default key handling.
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
        }
        /// <summary>
        /// Hands the list view the row at the requested position in the sorted map. The bounds
        /// check covers requests that arrive while VirtualListSize is ahead of the map.
        /// </summary>
        private void LvRetriveVItem(object oSender, RetrieveVirtualItemEventArgs oArgs)
        {
            try
            {
                if (oArgs.ItemIndex < PRI_oAccounts.Count)
                    oArgs.Item = PRI_oAccounts.Values[oArgs.ItemIndex];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Raised when the list view looks for a row by text. An empty text is skipped, and Index
        /// is set only when a match exists at or after StartIndex.
        /// </summary>
        private void LvSearchVItem(object oSender, SearchForVirtualItemEventArgs oArgs)
        {
            try
            {
                if (!string.IsNullOrEmpty(oArgs.Text)) //When null searching is useless
                {
                    int iIndex = SearchItemNewIndex(oArgs.StartIndex, oArgs.Text);
                    if (iIndex != -1)
                        oArgs.Index = iIndex;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LvDrawItem(object oSender, DrawListViewItemEventArgs oArgs)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void LvMouseClick(object oSender, MouseEventArgs oArgs)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Double-click reports the selection and closes without checking that anything is
        /// selected; a form that is not closable is hidden.
        /// </summary>
        private void LvMouseDoubleClick(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.ApplySettings();
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnLoadUserAccClick(object oSender, EventArgs oArgs)
        {
            try
            { 
                Search();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Starts a new search from the text box. Blank or whitespace-only text shows a prompt that
        /// depends on the User or Account choice, returns focus to the box and sends nothing.
        /// Otherwise paging goes back to page 0, the busy label is shown and a user or account
        /// request goes out.
        /// </summary>
        private void Search()
        {
            try
            {
            PRI_oLblMsg.Visible = false;
            if (PRI_oTxtSearch.Text.Trim().Length==0) {
                if(PRI_oRdUser.Checked)
                AppMain.pMessage("Enter a valid User Id");
                else
                    AppMain.pMessage("Enter a search text");
            PRI_oTxtSearch.Select();
            PRI_oTxtSearch.Focus();
                return;
            }

                PRI_iCurrPage = 0;
                PRI_iMoreData = 0;
                EnDisNext(false);
                // The busy label is hidden again by HandleDataNew or InformUserAccFetch.
                PRI_oLblMsg.Visible = true;

                if (PRI_oRdUser.Checked) {
                    RqGetUserAccounts(PRI_sIBId, PRI_oTxtSearch.Text);
                }
                else {
                    RqSearchAccount();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }
        /// <summary>
        /// Asks the server for the accounts of one user. The local store, the rows and the old
        /// requests are cleared first, so results of different searches never mix. Replies come
        /// back to notify tagged "account_info_user", which sends data to HandleDataAlt. It returns
        /// 1 once the request has been handed to the connection and 0 if an exception occurred.
        /// </summary>
        public int RqGetUserAccounts(string sIBId, string sUser)
        {
            try
            {
                PUB_oAccountStoreRef.Clear();
                this.PRI_oLvAccounts.SelectedIndices.Clear();
                this.PRI_oLvSelList.Clear();
                this.PRI_oAccounts.Clear();
                PRI_oLvAccounts.VirtualListSize = 0;
                
                ClearRequests();

                OmneRequestInfo oMyRequestInfo = new OmneRequestInfo();
                oMyRequestInfo.PUB_sRequestName = ClientRequests.CLNT_LS_ACC_FOR_USR;

                // A null login FCM id or IB id is sent as an empty string.
                OmneRequestParams oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54013; oParams.PUB_sValue = (AppMain.PUB_oLoginDetails.sFCMID == null) ? "" : AppMain.PUB_oLoginDetails.sFCMID; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54014; oParams.PUB_sValue = (sIBId == null) ? "" : sIBId; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams(); //Trader/Sales
                { oParams.PUB_iMnmIdKey = 54036; oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54220; oParams.PUB_sValue = sUser; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                // The search text is sent in field 32760 as well, and notify reads that field back
                // from the reply to match it against the text box.
                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 32760, PUB_sValue = sUser };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                // The new request replaces PRI_oRequest, which ClearRequests emptied above.
                AppMain.PUB_oOmneConn.putINTRequest(oMyRequestInfo, this, "account_info_user", out PRI_oRequest);
                
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Requests the info of one account under the same "account_info_user" tag, so its data
        /// also goes to HandleDataAlt. Unlike RqGetUserAccounts, it leaves the stores and rows as
        /// they are and sends null FCM or IB ids as given.
        /// </summary>
        public int RqGetAccountInfo(string sIBId, string sAccount)
        {
            try
            {
                ClearRequests();

                OmneRequestInfo oMyRequestInfo = new OmneRequestInfo();
                oMyRequestInfo.PUB_sRequestName = ClientRequests.CLNT_GET_ACC_INFO;

                OmneRequestParams oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54008; oParams.PUB_sValue = sAccount; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54013; oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54014; oParams.PUB_sValue = sIBId; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                { oParams.PUB_iMnmIdKey = 54036; oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType; }
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 32760, PUB_sValue = sAccount };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                AppMain.PUB_oOmneConn.putINTRequest(oMyRequestInfo, this, "account_info_user", out PRI_oRequest);

                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }


        /// <summary>
        /// Returns the trimmed, non-empty terms of a comma-separated text, or null unless there are
        /// at least two. For example "a, b" gives [a, b], "a,,b" gives [a, b], and "a," or "a"
        /// gives null, which makes the caller run a single search instead.
        /// </summary>
        private List<string> GetCSVList(string sTxt)
        {
            try
            {
                if (string.IsNullOrEmpty(sTxt)) return null;

                string[] s1 = sTxt.Split(new char[] { ','});
                if (s1.Length <= 1) return null;
                List<string> oList = new List<string>();
                string s2;
                foreach(string s in s1)
                {
                    s2 = s.Trim();
                    if(!string.IsNullOrEmpty(s2))
                    oList.Add(s2);
                }

                if (oList.Count <= 1) return null;

                return oList;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Searches account ids for the text in the box. The local store, the rows and the old
        /// requests are cleared first. Two or more comma-separated terms go to the per-term
        /// overload. Otherwise one "search_account" request goes out with the text wrapped in
        /// asterisks, a page size and an offset: text "12" on page 1 is sent as "*12*" with offset
        /// 500.
        /// </summary>
        public int RqSearchAccount()
        {
            try
            {
                PUB_oAccountStoreRef.Clear();
                this.PRI_oLvAccounts.SelectedIndices.Clear();
                this.PRI_oLvSelList.Clear();
                this.PRI_oAccounts.Clear();
                PRI_oLvAccounts.VirtualListSize = 0;

                ClearRequests();

                List<string> oCSV = GetCSVList(PRI_oTxtSearch.Text);

                //Unified search
                if (oCSV != null)
                {
                    // The per-term search sends no offset, so its results are not paged.
                    return RqSearchAccount(oCSV);
                }

                OmneRequestInfo oMyRequestInfo = new OmneRequestInfo();

                oMyRequestInfo.PUB_sRequestName = "omd_get_acct_ids";

                // Sent as "*" + text + "*", matching the text anywhere in the account id.
                OmneRequestParams oParams = new OmneRequestParams() { PUB_iMnmIdKey = 20008, PUB_sValue = "*" + PRI_oTxtSearch.Text + "*" };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 54013, PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 54014, PUB_sValue = PRI_sIBId };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 32760, PUB_sValue = PRI_oTxtSearch.Text };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                
                oParams = new OmneRequestParams() {PUB_iMnmIdKey = 54020, PUB_sValue = MAX_RESULT.ToString() };
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);
                // The offset is worked out from PRI_iCurrPage, so Next and Prev only change the
                // page and call this method again.
                oParams = new OmneRequestParams() { PUB_iMnmIdKey = 53002, PUB_sValue = (PRI_iCurrPage * MAX_RESULT).ToString()};
                oMyRequestInfo.PUB_oRequestParams.Add(oParams);
                

                AppMain.PUB_oOmneConn.putINTRequest(oMyRequestInfo, this, "search_account", out PRI_oRequest);

                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Sends one "search_account_multi" request per term, each asking for a single result, and
        /// resets the counters so notify informs the UI once after the last reply. The caller has
        /// already cleared the stores and the old requests.
        /// </summary>
        public int RqSearchAccount(List<string> oList)
        {
            try
            {
                // The expected reply count is the number of terms.
                PRI_iRqCount = oList.Count;
                PRI_iRpCount = 0;

                for (int i = 0; i < oList.Count; i++)
                {
                    OmneRequestInfo oMyRequestInfo = new OmneRequestInfo();

                    oMyRequestInfo.PUB_sRequestName = "omd_get_acct_ids";

                    // Each term is sent as written, without the asterisks the single search adds.
                    OmneRequestParams oParams = new OmneRequestParams() { PUB_iMnmIdKey = 20008, PUB_sValue = oList[i] };
                    oMyRequestInfo.PUB_oRequestParams.Add(oParams);


                    oParams = new OmneRequestParams() { PUB_iMnmIdKey = 54013, PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID };
                    oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams() { PUB_iMnmIdKey = 54014, PUB_sValue = PRI_sIBId };
                    oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams() { PUB_iMnmIdKey = 32760, PUB_sValue = PRI_oTxtSearch.Text };
                    oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams()
                    {
                        PUB_iMnmIdKey = 54020,
                        PUB_sValue = "1"
                    }; //Returns the matching chunk.
                    oMyRequestInfo.PUB_oRequestParams.Add(oParams);

                    // Only requests the connection accepted are kept for ClearRequests.
                    if (AppMain.PUB_oOmneConn.putINTRequest(oMyRequestInfo, this, "search_account_multi", out OMRequest oRq) == 1)
                        PRI_oRequests.Add(oRq);

                }
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Callback for every reply to this form's requests, using the context tag given when the
        /// request was put. On status 0 the request is removed and InformUserAccFetch gets fields
        /// 32766 and 32760 as error and echo text. On status -1 or a no-data message the request is
        /// removed and the UI is informed with no error. Any other status counts as a data message
        /// for HandleDataAlt or HandleDataNew, and the request stays on the connection.
        /// </summary>
        public void notify(com.prideren.omne.om.OMRequest oOMReq, com.prideren.omne.om.OMNM oMnm, Object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);

                if (iStatus == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    switch (oContext as string)
                    {
                        case "account_info_user":
                        case "search_account":
                            // The single user, account-info or account search ends with one UI
                            // update.
                            InformUserAccFetch(oMnm.OMgetDataString(32766, 0), oMnm.OMgetDataString(32760, 0), false);
                            break;
                        case "search_account_multi":
                            // Each finished term is counted; with 3 terms, only the third
                            // completion updates the UI, and earlier ones return without informing
                            // it.
                            PRI_iRpCount++;
                            if (PRI_iRpCount >= PRI_iRqCount)
                                InformUserAccFetch(oMnm.OMgetDataString(32766, 0), oMnm.OMgetDataString(32760, 0), true);
                            break;
                    }
                    return;
                }
                //else Error
                if (iStatus == -1 || sMsg == StringTable.NODATA)
                {
                    // No data is not an error here: the UI is informed with a null error, so
                    // PopulateAccounts runs, or the multi search reports an empty store.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    switch (oContext as string)
                    {
                        case "account_info_user":
                        case "search_account":
                            InformUserAccFetch(null, oMnm.OMgetDataString(32760, 0), false);
                            break;
                        case "search_account_multi":
                            PRI_iRpCount++;
                            if (PRI_iRpCount >= PRI_iRqCount)
                                InformUserAccFetch(null, oMnm.OMgetDataString(32760, 0), true);
                            break;
                    }
                    return;
                }

                // Data messages add to the local store only; the rows are rebuilt later, when the
                // completion reaches InformUserAccFetch.
                switch (oContext as string)
                {
                    case "account_info_user":
                        HandleDataAlt(oMnm);
                        break;
                    case "search_account":
                        HandleDataNew(oMnm);
                        break;
                    case "search_account_multi":
                        HandleDataNew(oMnm);
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Turns one reply message into one account in the local store. It returns when the form
        /// has no window handle, and otherwise moves onto the UI thread with a blocking Invoke. The
        /// message must carry both the IB id and the account id. Only the first value of each field
        /// is used, the name is optional, and a status, when present, is passed to AppMain's store
        /// through SetStatusRef.
        /// </summary>
        private void HandleDataAlt(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                if (!this.IsHandleCreated)
                    return;

                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<com.prideren.omne.om.OMNM>(HandleDataAlt), new object[] { oMnm });
                    return;
                }


                if (oMnm.OMgetFieldCount(54014) > 0 && oMnm.OMgetFieldCount(54008) > 0)
                {
                    string sIBId = oMnm.OMgetDataString(54014, 0);
                    string sAccountId = oMnm.OMgetDataString(54008, 0);
                    // The key is built from the IB id in the reply, not from PRI_sIBId; an empty
                    // key skips the message.
                    string sKey = AppMain.GenerateAccKey(sIBId, sAccountId);

                    if (string.IsNullOrEmpty(sKey))
                        return;

                    AccountRecord oAccountRecord = new AccountRecord();
                    oAccountRecord.Set((int)AccountField.AccountIb, sIBId);
                    oAccountRecord.Set((int)AccountField.AccountId, sAccountId);
                    if (oMnm.OMgetFieldCount(54002) > 0)
                    {
                        oAccountRecord.Set((int)AccountField.Name, oMnm.OMgetDataString(54002, 0));
                    }

                    // The formatted id is built after the IB, the id and the optional name are
                    // set, because it is derived from the record.
                    oAccountRecord.Set((int)AccountField.FormattedAccountId, AppMain.CreateFormattedAccountId(oAccountRecord));

                    if (oMnm.OMgetFieldCount(54003) > 0)
                    {
                        string st= oMnm.OMgetDataString(54003, 0);
                        AppMain.PUB_oAccountStoreRef.SetStatusRef(sKey, oAccountRecord, st, null);
                    }
                    PUB_oAccountStoreRef.Add(sKey, oAccountRecord);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Adds every account id in a search reply to the local store. All of them are filed under
        /// the dialog's own IB id, since this reply only carries ids. It also reads the more-data
        /// flag for paging.
        /// </summary>
        private void HandleDataNew(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                if (!IsHandleCreated)
                    return;

                if (this.InvokeRequired)
                {
                    //If its already invoking this will report - "Asynchronous operation cannot be started. Did you Dispose of the object prematurely."
                    //In that case, it would be better to block and wait until BeginInvoke returns. But Invoke will never return. So check handle created and invoke required
                    Invoke(new Action<com.prideren.omne.om.OMNM>(HandleDataNew), new object[] { oMnm });
                    return;
                }
                // The busy label is hidden as soon as data starts arriving.
                PRI_oLblMsg.Visible = false;

                for (int i = 0, iCount = oMnm.OMgetFieldCount(54008); i < iCount; i++)
                {
                    string sAccountId = oMnm.OMgetDataString(54008, i);
                    // Account ids that produce an empty key are skipped.
                    string sKey = AppMain.GenerateAccKey(PRI_sIBId, sAccountId);
                    if (!string.IsNullOrEmpty(sKey))
                    {
                        AccountRecord oAccountRecord = new AccountRecord();
                        oAccountRecord.Set((int)AccountField.AccountIb, PRI_sIBId);
                        oAccountRecord.Set((int)AccountField.AccountId, sAccountId);
                        PUB_oAccountStoreRef.Add(sKey, oAccountRecord);
                    }
                }
                if (oMnm.OMgetFieldCount(20031) > 0)
                {
                    //Determines whether another page is visible
                    string sMoreData = oMnm.OMgetDataString(20031, 0);
                    if (!string.IsNullOrEmpty(sMoreData))
                    {
                        // int.TryParse leaves 0 when the text is not a number, which later hides
                        // paging. When the field is absent, the previous value is kept; Search
                        // resets it to 0, while Next and Prev do not.
                        int.TryParse(sMoreData, out PRI_iMoreData);
                    }

                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSearchKeyUp(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    // Return in the search box starts a search on key-up, after ProcessCmdKey has
                    // already used the key-down to cycle the highlights.
                    Search();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSearchKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
        }

        /// <summary>
        /// Toggles PUB_bClear. Turning it on needs an OK in the confirmation box, and Cancel leaves
        /// it off. Turning it off happens at once. The link text and colour show the current state.
        /// </summary>
        private void LblFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PUB_bClear)
                {
                    if (AppMain.pMessage(string.Concat("Clear other accounts in the IB Dashboard?"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                        return;

                    PUB_bClear = true; PRI_oLblFilter.Text = "Clear [On]"; PRI_oLblFilter.LinkColor = Color.DeepPink;
                }
                else
                {
                    PUB_bClear = false; PRI_oLblFilter.Text = "Clear [Off]"; PRI_oLblFilter.LinkColor = Color.FromArgb(0, 70, 213);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so it runs for the one that was unchecked and the
        /// one that was checked. Either way the hint follows whichever is now checked.
        /// </summary>
        private void RdCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oRdAccount.Checked)
                    PRI_oTxtSearch.Hint = "Search Account";
                else
                    PRI_oTxtSearch.Hint = "User Id";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// false hides both paging buttons and leaves their Enabled state alone. true shows them in
        /// first-page state, with Next enabled and Prev disabled.
        /// </summary>
        private void EnDisNext(bool bEnable)
        {
            try
            {
                PRI_oBnNext.Visible = bEnable;
                PRI_oBnPrev.Visible = bEnable;
                if (bEnable)
                {
                    PRI_oBnNext.Enabled = true;
                    PRI_oBnPrev.Enabled = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Goes back one page and searches again. On page 0 it does nothing. Going from page 1 to 0
        /// disables Prev and requests offset 0, and Next is enabled again because an earlier page
        /// always has a following one. The search reads the text box again, so editing it between
        /// pages changes the query.
        /// </summary>
        private void BnPrevClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_iCurrPage <= 0)
                    return;
                PRI_iCurrPage--;

                if(PRI_iCurrPage<=0)
                {
                    PRI_oBnPrev.Enabled = false;
                }
                
                if(!PRI_oBnNext.Enabled)
                {
                    PRI_oBnNext.Enabled = true;
                }
                

                RqSearchAccount();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Moves forward one page and searches again without checking PRI_iMoreData: going from
        /// page 0 to 1 requests offset 500. When the reply reports no more data, InformUserAccFetch
        /// disables Next.
        /// </summary>
        private void BnNextClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_iCurrPage++;
                PRI_oBnPrev.Enabled = true;
                RqSearchAccount();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }

}
