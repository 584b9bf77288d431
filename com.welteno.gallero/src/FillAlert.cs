namespace com.welteno.gallero
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Fill Alert for Account
    /// </summary>
    [Serializable()]
    public class FillAlert : Phoenix, IUpdateSettings
    {

        #region -Attributes & Constants
        /// <summary>
        /// Counted in ticks of PRI_oTmStayDelay, not in milliseconds. The interval is 1, but
        /// Windows Forms timers fire much less often than that, so the real stay depends on the
        /// tick rate. If reading the option throws in the constructor, this stays 0 and the alert
        /// starts leaving on the first stay tick.
        /// </summary>
        private readonly int STAYDELAY;

        #endregion

        #region -Attributes

        /// <summary>
        /// Whether buy or sell . true mean buy and false means sell.
        /// </summary>
        bool PRI_bIsBuy = false;
        /// <summary>
        /// Tick counter
        /// </summary>
        int PRI_iCount = 0;
        /// <summary>
        /// Layer for multiple fill alert
        /// </summary>
        int PRI_iLayer = 0;
        /// <summary>
        /// Height to decrement from For minimized condition
        /// </summary>
        int PRI_iHeight = 0;
        /// <summary>
        /// Serial no for current fill alert from last
        /// </summary>
        int PRI_iSerialNo = 0;
        /// <summary>
        /// Already adjusted top or not
        /// </summary>
        bool PRI_bSetPosition = false;
        /// <summary>
        /// Events Unwired or not
        /// </summary>
        bool PRI_bUnwiredEvents = false;
        /// <summary>
        /// Whether the up tick done for the alert instance
        /// </summary>
        bool PRI_bAlertDown = false;

        #endregion

        #region -Properties
        public string FillText
        {
            get
            {
                return PRI_oTxtFill.Text;
            }
        }

        string PRI_sAccount = "";

        public string Account
        {
            get
            {
                return PRI_sAccount;
            }
        }

        int PRI_iDuplicate = 1;

        #endregion

        #region -Declaration

        System.Windows.Forms.Timer PRI_oTmUnPop;
        System.Windows.Forms.Timer PRI_oTmPop;
        System.Windows.Forms.Timer PRI_oTmStayDelay;
        RichTextBox PRI_oTxtFill;

        AlertHome PRI_oAlertHome;

        private System.ComponentModel.IContainer components = null;

        #region -Constructor

        public FillAlert()
        {
            try
            {
                InitializeComponent();
                STAYDELAY = AppMain.PUB_oGlobalOptions.FillAlertStayDelay;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        #endregion

        #region -Functions
        /// <summary>
        /// This function Set the duplicate text
        /// </summary>
        /// <returns></returns>
        public bool SetDuplicateText()
        {
            try
            {
                // Once the alert is sliding away it no longer accepts repeats, and the false
                // return leaves the caller to show a new alert. Otherwise resetting the count
                // restarts the stay delay.
                if (PRI_oTmUnPop.Enabled == true)
                    return false;
                PRI_iCount = 0;
                PRI_iDuplicate++;
                // The first repeat shows "[2]", because the counter starts at 1.
                this.Text = "Fill for Account: " + PRI_sAccount + "[" + PRI_iDuplicate.ToString() + "]";
                return true;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
                return false;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {

                // Drops the reference to the alert home so the disposed alert does not keep it
                // reachable.
                PRI_oAlertHome = null;
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PRI_oTmUnPop = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmPop = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmStayDelay = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTxtFill = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            //
            // PRI_oTmUnPop
            //
            this.PRI_oTmUnPop.Interval = 1;
            this.PRI_oTmUnPop.Tick += new System.EventHandler(this.TmUnPopTick);
            //
            // PRI_oTmPop
            //
            this.PRI_oTmPop.Interval = 1;
            this.PRI_oTmPop.Tick += new System.EventHandler(this.TmPopTick);
            //
            // PRI_oTmStayDelay
            //
            this.PRI_oTmStayDelay.Interval = 1;
            this.PRI_oTmStayDelay.Tick += new System.EventHandler(this.TmStayDelayTick);
            //
            // PRI_oTxtFill
            //
            this.PRI_oTxtFill.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtFill.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oTxtFill.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtFill.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtFill.Name = "PRI_oTxtFill";
            this.PRI_oTxtFill.ReadOnly = true;
            this.PRI_oTxtFill.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.PRI_oTxtFill.Size = new System.Drawing.Size(186, 34);
            this.PRI_oTxtFill.TabIndex = 0;
            this.PRI_oTxtFill.TabStop = false;
            this.PRI_oTxtFill.Text = "";
            this.PRI_oTxtFill.WordWrap = false;
            //
            // FillAlert
            //
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(186, 34);
            this.Controls.Add(this.PRI_oTxtFill);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FillAlert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Fill Alert";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This function update the setting of alert as per colors in settings
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                if (PRI_bIsBuy == true)
                {
                    this.PRI_oTxtFill.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    this.PRI_oTxtFill.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }


        /// <summary>
        /// This function set the attributes that are used to display contents. 
        /// </summary>
        ///<param name="oAlertHome">reference to Alert Home containing this Alert</param> 
        ///<param name="iSerialNo">Serial no of the fill alert</param> 
        ///<param name="iLayer">Layer of Fill Alert</param> 
        ///<param name="sText">Fill message</param> 
        ///<param name="sAccount">Account for which fill came</param> 
        ///<param name="bIsBuy">Whether to buy/sell</param> 
        public void SetDetails(AlertHome oAlertHome, int iSerialNo, int iLayer, string sText, string sAccount, bool bIsBuy)
        {
            try
            {
                PRI_iSerialNo = iSerialNo;
                PRI_iLayer = iLayer;
                // SetDetails must run before the form is shown. The pop timer started on show and
                // the close path both use PRI_oAlertHome.
                PRI_oAlertHome = oAlertHome;
                PRI_oAlertHome.OnAlertDown += new AlertHome.PopUpDown(OnPopUpDown);
                PRI_oAlertHome.OnAlertNumberChange += new AlertHome.PopUpNumberChange(OnSerialNumberChange);
                PRI_bIsBuy = bIsBuy;
                if (PRI_bIsBuy == true)
                {
                    this.PRI_oTxtFill.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    this.PRI_oTxtFill.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
                PRI_sAccount = sAccount;
                this.Text = "Fill for Account: " + PRI_sAccount;
                PRI_oTxtFill.Text = sText;

            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }


        /// <summary>
        /// This function set the serial nos of fill alerts in the current layer
        /// </summary>
        /// <param name="iLayer">Layer of changed fill alert</param>
        private void OnSerialNumberChange(int iLayer)
        {
            try
            {
                if (PRI_iLayer != iLayer)
                    return;
                // An alert lower in the same layer has left, so this one moves down one slot. The
                // floor of 1 keeps the target top from being the working-area bottom, where the
                // alert would sit off screen.
                PRI_iSerialNo--;
                if (PRI_iSerialNo == 0)
                    PRI_iSerialNo = 1;

                // Cleared so OnPopUpDown will slide this alert down to its new slot.
                PRI_bSetPosition = false;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }



        /// <summary>
        /// This function called when actual status bar at bottom pops down (up tick)
        /// </summary>
        /// <param name="iLayer">Layer of actual status bar</param>
        private void OnPopUpDown(int iLayer)
        {
            try
            {
                if (PRI_iLayer != iLayer)
                    return;

                if (PRI_oTmUnPop.Enabled == true)
                    return;

                if (PRI_oTmPop.Enabled == true)
                    return;

                if (PRI_bSetPosition == false)
                {
                    // Alerts are ignored while they slide in or out, or once they are seated. The
                    // 2 px margin stops an alert whose bottom is already within 2 px of the
                    // working-area bottom.
                    if (this.Bottom < SystemInformation.WorkingArea.Bottom - 2)
                        this.Top += 2;
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Timer for impulsive pop up
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TmPopTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Slides up 2 px per tick to its slot, counted from the bottom by serial number.
                // Example: working-area bottom 1040 and height 40 give a top of 1000 for serial 1
                // and 960 for serial 2.
                if (this.Top > SystemInformation.WorkingArea.Bottom - this.Height * PRI_iSerialNo)
                {
                    this.Top -= 2;
                }
                else
                {
                    // Snaps to the exact top, because 2 px steps can overshoot the target by 1 px.
                    this.Top = SystemInformation.WorkingArea.Bottom - this.Height * PRI_iSerialNo;
                    // reference Fill alert serial no from last
                    PRI_bSetPosition = true;
                    PRI_oTmPop.Enabled = false;
                    PRI_oTmStayDelay.Enabled = true;
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Unwire Events and Set Alert Down values
        /// </summary>
        private void DestroyInBetween()
        {
            try
            {
                PRI_oTmPop.Enabled = false;
                PRI_oTmUnPop.Enabled = false;
                PRI_oTmStayDelay.Enabled = false;

                if (PRI_bUnwiredEvents == false)
                {
                    PRI_oAlertHome.OnAlertDown -= new AlertHome.PopUpDown(OnPopUpDown);
                    PRI_oAlertHome.OnAlertNumberChange -= new AlertHome.PopUpNumberChange(OnSerialNumberChange);
                    PRI_bUnwiredEvents = true;
                    // Raised here only when the stay-delay path, which unwires the events, has not.
                    PRI_oAlertHome.AlertNumberChange(PRI_iLayer);
                }
                PRI_oAlertHome.PUB_oLastAlert.Remove(this);
                // AlertDown is raised here only if the slide-away never raised it.
                if (PRI_bAlertDown == false)
                {
                    PRI_oAlertHome.AlertDown(PRI_iLayer);
                    PRI_bAlertDown = true;
                }

            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }


        /// <summary>
        /// Timer for Un pop tick
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TmUnPopTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Stop the un tick while the mouse is on the form
                if (MousePosition.Y > Top && MousePosition.Y < Bottom && MousePosition.X > Left && MousePosition.X < Right)
                    return;

                // PrimaryMonitorSize is used here, not WorkingArea. The alert keeps dropping past
                // a bottom taskbar until it is within 5 px of the screen edge, and then it closes.
                if (this.Top <= SystemInformation.PrimaryMonitorSize.Height - 5)
                {
                    PRI_iHeight += 2;
                    this.Top += 2;
                    // AlertDown is raised once for every 2 px this alert drops, until it has
                    // dropped its own height. An alert above that is waiting for a new slot moves
                    // 2 px per call, so in total it falls about one alert height.
                    if (PRI_iHeight <= this.Height)
                    {
                        // tell all to up their height within serial no
                        PRI_oAlertHome.AlertDown(PRI_iLayer);
                        PRI_bAlertDown = true;
                    }
                }
                else
                {
                    PRI_oTmUnPop.Enabled = false;
                    this.Close();
                }

            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Timer for Stay delay
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TmStayDelayTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_iCount++;
                // The alert also leaves early if something has pushed its bottom more than 5 px
                // below the working area.
                if (PRI_iCount > STAYDELAY || this.Bottom > SystemInformation.WorkingArea.Bottom + 5)
                {
                    // The alert unsubscribes before sliding away, so the other alerts' movement no
                    // longer shifts it.
                    PRI_oAlertHome.OnAlertDown -= new AlertHome.PopUpDown(OnPopUpDown);
                    PRI_oAlertHome.OnAlertNumberChange -= new AlertHome.PopUpNumberChange(OnSerialNumberChange);
                    PRI_bUnwiredEvents = true;

                    PRI_oTmStayDelay.Enabled = false;
                    PRI_iCount = 0;
                    // Reset because the slide-away counts the pixels it drops from zero.
                    PRI_iHeight = 0;

                    // The remaining alerts in this layer drop their serial number, and the alert
                    // is removed from PUB_oLastAlert so no more repeats merge into it.
                    PRI_oAlertHome.AlertNumberChange(PRI_iLayer);

                    PRI_oAlertHome.PUB_oLastAlert.Remove(this);

                    PRI_oTmUnPop.Enabled = true;
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }
        #endregion

        #region -Events

        /// <summary>
        /// Bring down from last in the same layer
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                // bring down the alert from last in current layer
                DestroyInBetween();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Move form upwards
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmVisibleChanged(object oSender, System.EventArgs oArgs)
        {

            try
            {
                // Starts at the bottom-right corner, just below the working area, so TmPopTick can
                // slide it up into view.
                SetDesktopLocation(SystemInformation.WorkingArea.Right - this.Size.Width, SystemInformation.WorkingArea.Bottom);
                // The -1 places the window above non-topmost windows, and 0x0010 keeps it from
                // taking focus.
                User32Local.SetWindowPos((int)this.Handle, -1, this.Left, this.Top, this.Width, this.Height, 0x0010);
                PRI_oTmPop.Enabled = true;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        #endregion


        #endregion
    }
}
