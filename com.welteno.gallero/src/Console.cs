/*
 * A console window where the user types requests, picks a target domain from a popup menu, and
 * reads the responses in a read-only text pane. ShowConsole builds the form on its own background
 * STA thread. Pressing Enter sends the entry text and the domain (the button text without its
 * trailing '>') to ProcessRequest. ProcessRequest parses the text into an OMNM and passes it to
 * the connection object for that domain, with this form as the callback. Replies arrive through
 * notify or a synchronous call and reach the form's thread through HandleData. Ctrl+C sets a flag
 * that stops the listing of a reply's messages.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Implements RqCb through notify, which receives the replies to asynchronous requests that
    /// ProcessRequest sends with this form as the callback.
    /// </summary>
    [Serializable]
    public class Console : Phoenix, RqCb
    {
        private System.ComponentModel.IContainer components;
        private RichTextBox PRI_oTxtResponse;
        private Panel PRI_oPnlRequest;
        private ComboBoxEx PRI_oCbRequest;
        private ContextMenu PRI_oMnu;
        private MenuItemEx PRI_oMnuPriceFeed;
        private MenuItemEx PRI_oMnuLocal;
        private Button PRI_oBnDomain;
        private MenuItemEx PRI_oMnuHistory;
        private MenuItemEx PRI_oMnuOrder;
        private MenuItemEx PRI_oMnuIndicator;
        private MenuItemEx PRI_oMnuRepository;
        private MenuItem PRI_oMnuRMS;
        /// <summary>
        /// True while the response pane is empty, so the first echoed request gets no leading blank
        /// lines; "clear" sets it back to true.
        /// </summary>
        private bool PRI_bFirst = true;
        /// <summary>
        /// Set by Ctrl+C in ProcessDialogKey and cleared before each Enter request; HandleData
        /// stops adding reply messages while it is set.
        /// </summary>
        private bool PRI_bCancel;
        /// <summary>
        /// Restores the title after a reply has been written; note the trailing space.
        /// </summary>
        private const string CAPTION = "Welteno Console ";
        /// <summary>
        /// Static, so the value is shared by every console instance; nothing in this class reads
        /// it.
        /// </summary>
        private static bool PRI_bAuthored;
        public static bool Authored
        {
            get { return PRI_bAuthored;}
            set { PRI_bAuthored = value;}
        }
        /// <summary>
		/// Creates the Console Window object.
		/// </summary>
        private Console()
        {
            // If any step throws, the exception is logged and the later steps are skipped, so the
            // order icon, Order item, Local item, default check matters.
            try
            {
                InitializeComponent();
                this.Icon = new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(
                    "gallero.src.com.welteno.gallero.Resources.app_icon.ico"));
                SetOrder();
                SetAdmins();
                // Price Feed starts checked, matching the button's initial "Price Feed>" text.
                CheckThisItem(PRI_oMnuPriceFeed);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        void SetOrder()
        {
            try
            {
                // The Order item is built here rather than in the designer and inserted at
                // position 1, between Price Feed and History, which moves the later items down by
                // one.
                PRI_oMnuOrder = new MenuItemEx("Order>",
                                               new EventHandler(MnuMenuClick));
                PRI_oMnuOrder.RadioCheck = true;
                PRI_oMnu.MenuItems.Add(1, PRI_oMnuOrder);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        void SetAdmins()
        {
            try
            {
                string oLocal;
                // With an address, the item reads e.g. "host>", so choosing it gives the domain
                // "host" after the '>' is stripped, and ProcessRequest handles that in its default
                // branch; with no address the item is hidden.
                if ((oLocal = OmneConnDetails.LocalAddress) != null)
                    PRI_oMnuLocal.Text = oLocal + ">";
                else
                    PRI_oMnuLocal.Visible = false;
                // Sizes the button to its current text and places the entry panel after it.
                ReAlignEntry();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Public method for creation of console window
        /// </summary>
        public static void ShowConsole()
        {
            try
            {
                // A background thread does not keep the process alive on exit; WinForms controls
                // need an STA thread.
                Thread oThrd = new Thread(new ThreadStart(StartConsole));
                oThrd.IsBackground = true;
                oThrd.SetApartmentState(ApartmentState.STA);
                oThrd.Start();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        
        /// <summary>
        /// Creates, shows and runs the console on the current thread
        /// </summary>
        private static void StartConsole()
        {
            try
            {
                Console oCns = new Console();
                oCns.Show();
                // The form's handle belongs to this thread, which is why HandleData must marshal
                // calls onto it with BeginInvoke.
                AppMain.RunMessageLoop();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
	
        /// <summary>
        /// Localizes the console menu when a language is selected.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                LocalizeMenu(PRI_oMnu);
                base.OnSelectLanguage();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Exits the console's message loop and releases its resources.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Ends the message loop of the calling thread, the console's own thread; the catch
                // still calls base.Dispose so the form is released even if this step fails.
                Application.ExitThread();
                if (bDisposing && (components != null))
                    components.Dispose();
                base.Dispose(bDisposing);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); base.Dispose(bDisposing); }
        }

        #region Designer generated code
        /// <summary>
		/// This method is to initialize all the user interface controls.
        /// This is a private method use by only this class and is a part of inherited system.windows.forms.form
        /// class.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oTxtResponse = new System.Windows.Forms.RichTextBox();
			this.PRI_oPnlRequest = new System.Windows.Forms.Panel();
			this.PRI_oCbRequest = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oBnDomain = new System.Windows.Forms.Button();
			this.PRI_oMnu = new System.Windows.Forms.ContextMenu();
			this.PRI_oMnuPriceFeed = new com.welteno.gallero.MenuItemEx();
			this.PRI_oMnuHistory = new com.welteno.gallero.MenuItemEx();
			this.PRI_oMnuRepository = new com.welteno.gallero.MenuItemEx();
			this.PRI_oMnuIndicator = new com.welteno.gallero.MenuItemEx();
			this.PRI_oMnuLocal = new com.welteno.gallero.MenuItemEx();
			this.PRI_oMnuRMS = new System.Windows.Forms.MenuItem();
			this.PRI_oPnlRequest.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oTxtResponse
			// 

            this.PRI_oTxtResponse.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
			this.PRI_oTxtResponse.AutoWordSelection = true;
			this.PRI_oTxtResponse.BackColor = System.Drawing.Color.Black;
			this.PRI_oTxtResponse.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtResponse.Font = new System.Drawing.Font("Courier New", 9F);
			this.PRI_oTxtResponse.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oTxtResponse.HideSelection = false;
			this.PRI_oTxtResponse.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtResponse.Name = "PRI_oTxtResponse";
			this.PRI_oTxtResponse.ReadOnly = true;
			this.PRI_oTxtResponse.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.PRI_oTxtResponse.Size = new System.Drawing.Size(723, 475);
			this.PRI_oTxtResponse.TabIndex = 1;
			this.PRI_oTxtResponse.Text = "";
			// 
			// PRI_oPnlRequest
			// 
            this.PRI_oPnlRequest.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
			this.PRI_oPnlRequest.Controls.Add(this.PRI_oCbRequest);
			this.PRI_oPnlRequest.Location = new System.Drawing.Point(66, 487);
            this.PRI_oPnlRequest.Name = "PRI_oPnlRequest";
			this.PRI_oPnlRequest.Size = new System.Drawing.Size(654, 14);
			this.PRI_oPnlRequest.TabIndex = 0;
			// 
			// PRI_oCbRequest
			// 
            this.PRI_oCbRequest.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                 | System.Windows.Forms.AnchorStyles.Right));
			this.PRI_oCbRequest.AutoDropDown = false;
			this.PRI_oCbRequest.BackColor = System.Drawing.Color.Black;
			this.PRI_oCbRequest.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oCbRequest.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oCbRequest.IsNullable = false;
			this.PRI_oCbRequest.Location = new System.Drawing.Point(-3, -6);
			this.PRI_oCbRequest.MaxDropDownItems = 16;
            this.PRI_oCbRequest.Name = "PRI_oCbRequest";
			this.PRI_oCbRequest.Size = new System.Drawing.Size(709, 24);
			this.PRI_oCbRequest.TabIndex = 0;
			this.PRI_oCbRequest.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CbRequestKeyPress);
			// 
			// PRI_oBnDomain
			// 

            this.PRI_oBnDomain.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.PRI_oBnDomain.BackColor = System.Drawing.Color.Black;
			this.PRI_oBnDomain.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PRI_oBnDomain.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oBnDomain.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oBnDomain.Location = new System.Drawing.Point(3, 481);
            this.PRI_oBnDomain.Name = "PRI_oBnDomain";
			this.PRI_oBnDomain.Size = new System.Drawing.Size(60, 21);
			this.PRI_oBnDomain.TabIndex = 74;
			this.PRI_oBnDomain.TabStop = false;
			this.PRI_oBnDomain.Text = "Price Feed>";
			this.PRI_oBnDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oBnDomain.UseVisualStyleBackColor = false;
			this.PRI_oBnDomain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnDomainMouseDown);
			this.PRI_oBnDomain.MouseEnter += new System.EventHandler(this.BnDomainMouseEnter);
			this.PRI_oBnDomain.MouseLeave += new System.EventHandler(this.BnDomainMouseLeave);
			this.PRI_oBnDomain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnDomainMouseUp);
			// 
			// PRI_oMnu
			// 
			this.PRI_oMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.PRI_oMnuPriceFeed,
																					 this.PRI_oMnuHistory,
																					 this.PRI_oMnuRMS,
																					 this.PRI_oMnuRepository,
																					 this.PRI_oMnuIndicator,
																					 this.PRI_oMnuLocal});			
			// 
			// PRI_oMnuPriceFeed
			// 
			this.PRI_oMnuPriceFeed.AccessibleDescription = null;
			this.PRI_oMnuPriceFeed.Index = 0;
			this.PRI_oMnuPriceFeed.RadioCheck = true;
			this.PRI_oMnuPriceFeed.Text = "Price Feed>";
			this.PRI_oMnuPriceFeed.Click += new System.EventHandler(this.MnuMenuClick);
			// 
			// PRI_oMnuHistory
			// 
			this.PRI_oMnuHistory.AccessibleDescription = null;
			this.PRI_oMnuHistory.Index = 1;
			this.PRI_oMnuHistory.RadioCheck = true;
			this.PRI_oMnuHistory.Text = "History>";
			this.PRI_oMnuHistory.Click += new System.EventHandler(this.MnuMenuClick);
			// 
			// PRI_oMnuRepository
			// 
			this.PRI_oMnuRepository.AccessibleDescription = null;
			this.PRI_oMnuRepository.Index = 3;
			this.PRI_oMnuRepository.Text = "Repository>";
			this.PRI_oMnuRepository.Click += new System.EventHandler(this.MnuMenuClick);
			// 
			// PRI_oMnuIndicator
			// 
			this.PRI_oMnuIndicator.AccessibleDescription = null;
			this.PRI_oMnuIndicator.Index = 4;
			this.PRI_oMnuIndicator.RadioCheck = true;
			this.PRI_oMnuIndicator.Text = "Indicator>";
			this.PRI_oMnuIndicator.Visible = false;
			this.PRI_oMnuIndicator.Click += new System.EventHandler(this.MnuMenuClick);
			// 
			// PRI_oMnuLocal
			// 
			this.PRI_oMnuLocal.AccessibleDescription = null;
			this.PRI_oMnuLocal.Index = 5;
			this.PRI_oMnuLocal.RadioCheck = true;
			this.PRI_oMnuLocal.Text = "Local";
			this.PRI_oMnuLocal.Click += new System.EventHandler(this.MnuMenuClick);
			// 
			// PRI_oMnuRMS
			// 
			this.PRI_oMnuRMS.Index = 2;
			this.PRI_oMnuRMS.Text = "RMS>";
			this.PRI_oMnuRMS.Click += new EventHandler(MnuMenuClick);
			// 
			// Console
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(722, 507);
			this.Controls.Add(this.PRI_oBnDomain);
			this.Controls.Add(this.PRI_oPnlRequest);
			this.Controls.Add(this.PRI_oTxtResponse);
			this.ForeColor = System.Drawing.Color.White;
			this.KeyPreview = true;
			this.Name = "Console";
			this.Text = "Welteno Console";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.PRI_oPnlRequest.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// Upon load, the console window sets default focus to the command entry (placed at the bottom of the console window)
        /// for user convenience.
        /// </summary>
        private void FrmLoad(Object oSender, EventArgs oArgs)
        {
            try
            {
                // The Indicator item is hidden by default and is shown only if the indicator link
                // is up at load time; it is not checked again later.
                if (AppMain.PUB_oOmneConn.IsIndUp())
                    PRI_oMnuIndicator.Visible = true;
                PRI_oCbRequest.Focus();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        /// <summary>
        /// When the user enters a command in the entry, and hits the Enter key, this method is called.
        /// All request sent by the console window is handled here.
        /// Based on the Price Feed/History/Orders tab selected, the OMNMs are dispatched to different inteface
        /// for transmission.
        /// Inside the dispatch method, the OMNM is either sent asynchronous/synchronous. In asynchronous transmission
        /// model, the request is tagged a callback object. The response is handled at the callback.
        /// </summary>
        private void ProcessRequest(String sRequest, String sDomain)
        {
            try
            {
                OMNM oMnm;
                String sPageId = String.Empty;

                // Empty input is ignored and is not added to the history.
                if (sRequest.Length == 0)
                    return;
                // "clear" empties the pane, records the command in the history and resets the
                // first-line flag; it is never sent.
                if (sRequest == "clear")
                {
                    PRI_oTxtResponse.Clear();
                    HandleDosKey(sRequest);
                    PRI_bFirst = true;
                    return;
                }
                // Echoes the request, e.g. domain "History" and request "abc" give "History> abc"
                // first, then "\n\nHistory> abc" on later lines.
                if (PRI_bFirst)
                {
                    PRI_oTxtResponse.AppendText(sDomain + "> " + sRequest);
                    PRI_bFirst = false;
                }
                else
                {
                    PRI_oTxtResponse.AppendText("\n\n" + sDomain + "> " + sRequest);
                }
                try
                {
                    oMnm = new OMNM(sRequest); // To minimize data format errors we process OMNM
                    // and then send OMRequest
                }
                catch (Exception)
                {
                    // Parse failures are reported inline and are not added to the history, so only
                    // parsable requests reach the dropdown.
                    PRI_oTxtResponse.AppendText("\n\n" + sDomain + "< " +
                        "Request could not be translated into mnm format.");
                    return;
                }
                HandleDosKey(sRequest);
                // The named domains are sent asynchronously with this form as callback and the
                // domain string as context; notify uses the same strings to unregister the
                // request.
                switch (sDomain)
                {
                    case "Price Feed":
                        AppMain.PUB_oOmneConn.putBRDRequest(oMnm, this, sDomain);
                        break;
                    case "Order":
                        AppMain.PUB_oOmneConn.putINTRequestAndStore(oMnm, this, sDomain);
                        break;
                    case "History":
                        AppMain.PUB_oOmneConn.putHISRequest(oMnm, this, sDomain);
                        break;
                    case "RMS":
                        AppMain.PUB_oOmneConn.putRMSRequest(oMnm, this, sDomain);
                        break;
                    case "Indicator":
                        AppMain.PUB_oOmneConn.putINDRequest(oMnm, this, sDomain);
                        break;
                    case "Repository":
                        AppMain.PUB_oOmneConn.putREPRequest(oMnm, this, sDomain);
                        break;
                    default:
                        // Any other domain, such as a local address from the Local item, is sent
                        // synchronously: the first string of field 0, if present, is the page id,
                        // otherwise the page id is empty.
                        if (oMnm.OMgetFieldCount(0) > 0)
                            sPageId = oMnm.OMgetDataString(0, 0);
                        OMNM oResMnm = AppMain.PUB_oOmneConn.GetPageEncResponse(sPageId, oMnm);
                        HandleData(sDomain, oResMnm);
                        break;
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        /// <summary>
        /// Methods to keep the command history in the entry box.
        /// </summary>
        private void HandleDosKey(String sRequest)
        {
            try
            {
                // Removes an exact match and reinserts the request at the top, so the history has
                // no duplicates and the newest is first, e.g. [b, a] plus "a" gives [a, b];
                // FindStringExact ignores case, so "ABC" replaces "abc".
                int iStrExact;
                if ((iStrExact = PRI_oCbRequest.FindStringExact(sRequest)) != -1)
                    PRI_oCbRequest.Items.RemoveAt(iStrExact);
                PRI_oCbRequest.Items.Insert(0, sRequest);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void CbRequestKeyPress(Object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                // '\r' is Enter; clearing the cancel flag keeps an earlier Ctrl+C from hiding this
                // reply. The last character is cut from the button text, e.g. "Price Feed>"
                // becomes "Price Feed".
                if (oArgs.KeyChar == '\r')
                {
                    PRI_bCancel = false;
                    ProcessRequest(PRI_oCbRequest.Text, PRI_oBnDomain.Text.Substring(0, PRI_oBnDomain.Text.Length - 1));
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Matches this overload so BeginInvoke can call it again on the form's thread.
        /// </summary>
        private delegate void HandleDataDel(OMRequest oReq, OMNM oMnm);
        private void HandleData(OMRequest oReq, OMNM oMnm)
        {
            try
            {
                // If the form's handle doesn't exist (not yet shown or already destroyed), the
                // reply is dropped.
                if (!IsHandleCreated)
                    return;
                // notify may run on another thread; BeginInvoke queues the call to the form's
                // thread and returns at once.
                if (InvokeRequired)
                {
                    BeginInvoke(new HandleDataDel(HandleData), new Object[] { oReq, oMnm });
                    return;
                }
                int iRpCount;
                OMResponse oRp;
                OMNM oRMnm;
                StringBuilder oSb = new StringBuilder();
                // Only the first response of the request is shown; a request with no responses
                // shows nothing.
                if ((iRpCount = oReq.OMgetRpCount()) <= 0)
                    return;
                oRp = oReq.OMgetRp(0);
                Text = "Welteno Console (Processing Response...)";
                String sContext = oReq.OMgetContext() as String;
                IList oList = oRp.OMgetRpMsgs();
                // When the response has no messages, the OMNM handed to notify is dumped instead,
                // and the code message is skipped.
                if (oList.Count == 0 && oMnm != null)
                {
                    oMnm.OMdump(oSb);
                    PRI_oTxtResponse.AppendText("\n\n" + sContext + "<" + oSb.ToString());
                    Text = CAPTION;
                    return;
                }
                // Each message is added to the buffer with a "\n\n" + context + "<" prefix, and
                // the pane gets one append at the end; the cancel flag is checked before each
                // message.
                for (int i = 0; i < oList.Count; i++)
                {
                    if (PRI_bCancel)
                        break;
                    oRMnm = (OMNM)oList[i];
                    oSb.Append("\n\n" + sContext + "<");
                    oRMnm.OMdump(oSb);
                }
                if (!PRI_bCancel)
                {
                    // The response code message comes last and is left out if the output was
                    // cancelled.
                    oRMnm = oRp.OMgetRpCodeMsg();
                    oSb.Append("\n\n" + sContext + "<");
                    oRMnm.OMdump(oSb);
                }
                PRI_oTxtResponse.AppendText(oSb.ToString());
                PRI_oTxtResponse.ScrollToCaret();
                Text = CAPTION;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private delegate void HandleDataDelOmnm(string sContext, OMNM oMnm);
        /// <summary>
        /// Synchronous replies show only the first string of field 20008, if present; otherwise
        /// nothing is appended and only the title is restored.
        /// </summary>
        private void HandleData(string sContext, OMNM oMnm)
        {
            try
            {
                if (!IsHandleCreated)
                    return;
                if (InvokeRequired)
                {
                    BeginInvoke(new HandleDataDelOmnm(HandleData), new Object[] { sContext, oMnm });
                    return;
                }
                StringBuilder oSb = new StringBuilder();
                Text = "Welteno Console (Processing Response...)";

                if (oMnm != null && oMnm.OMgetFieldCount(20008) > 0)
                {
                    PRI_oTxtResponse.AppendText("\n\n" + sContext + "<\n" + oMnm.OMgetDataString(20008, 0));
                    PRI_oTxtResponse.ScrollToCaret();
                    Text = CAPTION;
                    return;
                }
                Text = CAPTION;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        /// <summary>
        /// ^C for cancelling the output of the current response
        /// </summary>
        protected override bool ProcessDialogKey(Keys oKeyData)
        {
            // Ctrl+C only raises the flag; the key still goes on to the base handling.
            if (oKeyData == (Keys.C | Keys.Control))
                PRI_bCancel = true;
            return base.ProcessDialogKey(oKeyData);
        }
        /// <summary>
        /// Once a response is back from OmneStreamEngine, this handler is called.
        /// We need to remove our object from registry.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                switch (oContext as String)
                {
                    case "Price Feed":
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                        break;
                    case "Order":
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        break;
                    case "History":
                        AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
                        break;
                    case "Indicator":
                        AppMain.PUB_oOmneConn.removeINDRequest(oOMReq);
                        break;
                    case "Repository":
                        AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
                        break;
                    case "RMS":
                        AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);
                        break;
                    default:
                        break;
                }
                HandleData(oOMReq, oMnm);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ReAlignEntry()
        {
            try
            {
                // Width is the measured text width plus 14 px, e.g. 80 gives 94; the panel then
                // starts 2 px right of the button and ends 6 px from the window's right edge.
                PRI_oBnDomain.Width = (int)PRI_oBnDomain.CreateGraphics().MeasureString(PRI_oBnDomain.Text,
                        PRI_oBnDomain.Font).Width + 14;
                PRI_oPnlRequest.Left = PRI_oBnDomain.Right + 2;
                PRI_oPnlRequest.Width = this.ClientRectangle.Width - PRI_oPnlRequest.Left - 6;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        
        /// <summary>
        /// Gives the menu radio behaviour: the given item is checked and every other top-level item
        /// is unchecked; a null item throws and is logged.
        /// </summary>
        private void CheckThisItem(MenuItem oThisItem)
        {
            try
            {
                oThisItem.Checked = true;
                for (int i = 0; i < PRI_oMnu.MenuItems.Count; i++)
                {
                    if (PRI_oMnu.MenuItems[i] != oThisItem)
                        PRI_oMnu.MenuItems[i].Checked = false;
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void MnuMenuClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                MenuItem oMnuItem = oSender as MenuItem;
                CheckThisItem(oMnuItem);
                // The item text, trailing '>' included, becomes the domain button text, and
                // CbRequestKeyPress later strips that '>'.
                PRI_oBnDomain.Text = oMnuItem.Text;
                ReAlignEntry();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnDomainClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbRequest.Focus();
                PRI_oMnu.Show(PRI_oBnDomain, new Point(0, PRI_oBnDomain.Height));
                PRI_oCbRequest.Focus();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnDomainMouseDown(Object oSender, MouseEventArgs oArgs)
        {
            // Hover and press show the Flat style; leaving the button restores Popup.
            try
            {
                ((Button)oSender).FlatStyle = FlatStyle.Flat;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnDomainMouseEnter(Object oSender, EventArgs oArgs)
        {
            try
            {
                ((Button)oSender).FlatStyle = FlatStyle.Flat;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnDomainMouseLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ((Button)oSender).FlatStyle = FlatStyle.Popup;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnDomainMouseUp(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Button oBn = ((Button)oSender);
                // Popup is restored only if the pointer was released outside the button; otherwise
                // the hover style stays.
                if (!oBn.ClientRectangle.Contains(oBn.PointToClient(Control.MousePosition)))
                    oBn.FlatStyle = FlatStyle.Popup;
             
                PRI_oCbRequest.Focus();
                // Opens the domain menu just below the button, in the button's coordinates, then
                // puts focus back on the entry so typing continues there.
                PRI_oMnu.Show(PRI_oBnDomain, new Point(0, PRI_oBnDomain.Height));
                PRI_oCbRequest.Focus();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

    }
}
