/*
 * A price alert window that slides up from the bottom of the working area, stays for a while, then
 * slides down and closes, stacking with other alerts that share a PriceAlertHome. Becoming visible
 * parks it just below the working area and starts PRI_oTmPop, which raises it to the slot given by
 * its serial number. PRI_oTmStayDelay then counts ticks up to STAYDELAY, and PRI_oTmUnPop lowers
 * it off screen and closes it. While leaving, it calls the home's AlertNumberChange and AlertDown
 * for its layer. Its OnSerialNumberChange and OnPopUpDown handlers, wired to the home's events in
 * SetDetails, let other alerts on the same layer shift down into the freed space, so SetDetails
 * must run before the window is shown.
 */
namespace com.welteno.gallero
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Description of a Single Alerted Price.
    /// </summary>
    [Serializable]
    public class PriceAlert : Phoenix
    {
        #region VARIABLES

        // Required designer variable.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer PRI_oTmPop;
        private System.Windows.Forms.RichTextBox PRI_oTxtMessage;
        private System.Windows.Forms.Timer PRI_oTmUnPop;
        /// <summary>
        /// Ticks counted by the stay-delay timer; SetDuplicateText resets it to 0 so a repeated
        /// alert stays for the full delay again.
        /// </summary>
        private int PRI_iCount;
        /// <summary>
        /// Number of stay-delay ticks, not milliseconds, the alert stays up; read once in the
        /// constructor and left at 0 if InitializeComponent throws first.
        /// </summary>
        private readonly int STAYDELAY;
        /// <summary>
        /// Stacking group shared with other alerts of the same home; both event handlers ignore
        /// calls for other layers.
        /// </summary>
        private int PRI_iLayer;
        /// <summary>
        /// Pixels slid down so far by the unpop timer; AlertDown is raised only while this is at
        /// most the window height.
        /// </summary>
        private int PRI_iHeight;
        /// <summary>
        /// Slot counted from the bottom, starting at 1; the resting Top is WorkingArea.Bottom minus
        /// Height times this.
        /// </summary>
        private int PRI_iSerialNo;
        /// <summary>
        /// Set once the pop timer snaps the window into its slot; cleared on a serial number change
        /// so that OnPopUpDown will move it down.
        /// </summary>
        private bool PRI_bSetPosition;
        /// <summary>
        /// Set once the home's events are unhooked, so DestroyInBetween does not unhook them a
        /// second time.
        /// </summary>
        private bool PRI_bUnwiredEvents;
        /// <summary>
        /// Set once this alert has called AlertDown, so DestroyInBetween calls it only if the
        /// slide-down never did.
        /// </summary>
        private bool PRI_bAlertDown;
        /// <summary>
        /// Times this alert was raised, starting at 1, and shown in brackets in the title.
        /// </summary>
        private int PRI_iDuplicate = 1;
        private string PRI_sKey;
        private System.Windows.Forms.Timer PRI_oTmStayDelay;
        private PriceAlertHome PRI_oAlertHome;
        #endregion

        #region Properties

        /// <summary>
        /// Field for holding the instance of the Message field.
        /// </summary>
        public string Message
        {
            get
            {
                return PRI_oTxtMessage.Text;
            }
        }

        /// <summary>
        /// Field for holding the instance of the Key field.
        /// </summary>
        public string Key
        {
            get
            {
                return this.PRI_sKey;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for PriceAlert.
        /// </summary>
        public PriceAlert()
        {
            try
            {
                InitializeComponent();

                STAYDELAY = AppMain.PUB_oGlobalOptions.PriceAlertStayDelay;
            }
            catch (Exception p_oException)
            {
                // The exception is logged and swallowed, so the object is still created.
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Method for Setting Alert Details.
        /// </summary>
        public void SetDetails(PriceAlertHome p_oAlertHome, int p_iSerialNo, int p_iLayer, string p_sKey, string p_sText, bool p_bUp)
        {
            try
            {
                PRI_iSerialNo = p_iSerialNo;
                PRI_iLayer = p_iLayer;
                PRI_oAlertHome = p_oAlertHome;
                // Each call adds one more subscription to both home events.
                PRI_oAlertHome.OnAlertDown += new PriceAlertHome.PopUpDown(OnPopUpDown);
                PRI_oAlertHome.OnAlertNumberChange += new PriceAlertHome.PopUpNumberChange(OnSerialNumberChange);
                PRI_sKey = p_sKey;
                this.Text = "Price Alert";
                PRI_oTxtMessage.Text = p_sText;
                PRI_oTxtMessage.BackColor = Color.Black;

                // A rise uses the global positive net-change colour, and anything else uses the
                // negative one.
                if (p_bUp)
                {
                    PRI_oTxtMessage.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                }
                else
                {
                    PRI_oTxtMessage.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Method for setting duplicate text.
        /// </summary>
        public bool SetDuplicateText()
        {
            try
            {
                // An alert that is already sliding away is not reused; false tells the caller it
                // was not updated.
                if (PRI_oTmUnPop.Enabled)
                {
                    return false;
                }

                // Restarting the stay count keeps the alert up for the full delay. Starting from
                // 1, the first call sets the title to "Price Alert[2]".
                PRI_iCount = 0;
                this.PRI_iDuplicate++;
                this.Text = "Price Alert" + "[" + this.PRI_iDuplicate.ToString() + "]";
                return true;
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
                return false;
            }
        }
        #endregion

        #region Private Functions

        #region Event Methods

        /// <summary>
        /// Event fires when the serial number changes.
        /// </summary>
        private void OnSerialNumberChange(int p_iLayer)
        {
            try
            {
                if (PRI_iLayer != p_iLayer)
                {
                    return;
                }

                // Another alert on the layer has left, so this one drops one slot. For example,
                // serial 3 becomes 2, and its target Top moves down by one window height. The
                // serial never goes below 1.
                PRI_iSerialNo--;

                if (PRI_iSerialNo == 0)
                {
                    PRI_iSerialNo = 1;
                }

                // Clearing this lets OnPopUpDown step the window down toward its new slot.
                PRI_bSetPosition = false;
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Event fires when pop up goes down.
        /// </summary>
        private void OnPopUpDown(int p_iLayer)
        {
            try
            {
                if (PRI_iLayer != p_iLayer)
                {
                    return;
                }

                // Ignored while this alert is still rising or falling on its own timers.
                if (PRI_oTmUnPop.Enabled || PRI_oTmPop.Enabled)
                {
                    return;
                }

                if (PRI_bSetPosition == false)
                {
                    // Moves 2 pixels per AlertDown call and stops once its bottom is within 2
                    // pixels of the working area bottom.
                    if (this.Bottom < SystemInformation.WorkingArea.Bottom - 2)
                    {
                        this.Top = this.Top + 2;
                    }
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }
        #endregion

        #region GUI Edits

        /// <summary>
        /// Control Method for pop up form based on Timer.
        /// </summary>
        private void TmPopTick(object p_oSender, EventArgs p_oArgs)
        {
            try
            {
                // Climbs 2 pixels per tick. With Bottom 1000, Height 50 and serial 2, the target
                // is 900: Top goes 902, 900, 898, and the next tick snaps it back to 900.
                if (this.Top >= SystemInformation.WorkingArea.Bottom - this.Height * PRI_iSerialNo)
                {
                    this.Top = this.Top - 2;
                }
                else
                {
                    this.Top = SystemInformation.WorkingArea.Bottom - this.Height * PRI_iSerialNo;
                    PRI_bSetPosition = true;
                    PRI_oTmPop.Enabled = false;
                    // Rising is done, so the stay-delay timer starts counting ticks.
                    PRI_oTmStayDelay.Enabled = true;
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Method to Close a Pop-Up in middle.
        /// </summary>
        private void DestroyInBetween()
        {
            try
            {
                PRI_oTmPop.Enabled = false;
                PRI_oTmUnPop.Enabled = false;
                this.PRI_oTmStayDelay.Enabled = false;
                // Skipped if the end of the stay delay already unhooked the events.
                if (PRI_bUnwiredEvents == false)
                {
                    PRI_oAlertHome.OnAlertDown -= new PriceAlertHome.PopUpDown(OnPopUpDown);
                    PRI_oAlertHome.OnAlertNumberChange -= new PriceAlertHome.PopUpNumberChange(OnSerialNumberChange);
                    PRI_bUnwiredEvents = true;
                }

                PRI_oAlertHome.AlertNumberChange(PRI_iLayer);
                PRI_oAlertHome.PUB_oLastAlert.Remove(this);
                // Runs only when the slide-down never called AlertDown, for example when the
                // window is closed while rising or staying.
                if (PRI_bAlertDown == false)
                {
                    PRI_oAlertHome.AlertDown(PRI_iLayer);
                    PRI_bAlertDown = true;
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Control Method for which Pop Should be closed.
        /// </summary>
        private void TmUnPopTick(object p_oSender, EventArgs p_oArgs)
        {
            try
            {
                // While the mouse is inside the window bounds, the slide-down pauses.
                if (Control.MousePosition.Y > this.Top)
                {
                    if (Control.MousePosition.Y < this.Bottom)
                    {
                        if (Control.MousePosition.X > this.Left)
                        {
                            if (Control.MousePosition.X < this.Right)
                            {
                                return;
                            }
                        }
                    }
                }

                // Checks against the primary monitor height rather than the working area. The
                // window keeps falling until its top passes 5 pixels above the screen bottom, and
                // then it closes.
                if (this.Top <= SystemInformation.PrimaryMonitorSize.Height - 5)
                {
                    PRI_iHeight = PRI_iHeight + 2;
                    this.Top = this.Top + 2;

                    // AlertDown is raised on each of the first Height/2 ticks. With Height 50 that
                    // is 25 calls, so alerts on the layer with a cleared position step down 2
                    // pixels each, 50 in all.
                    if (PRI_iHeight <= this.Height)
                    {
                        PRI_oAlertHome.AlertDown(PRI_iLayer);
                        PRI_bAlertDown = true;
                    }
                }
                else
                {
                    PRI_oTmUnPop.Enabled = false;
                    // Closing raises FrmClosing, which runs DestroyInBetween.
                    this.Close();
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool p_bDisposing)
        {
            try
            {
                // Drops the home reference; the events are not unhooked here.
                PRI_oAlertHome = null;

                if (p_bDisposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(p_bDisposing);
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
                // base.Dispose still runs when the cleanup above throws.
                base.Dispose(p_bDisposing);
            }
        }

        /// <summary>
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PRI_oTmPop = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmStayDelay = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTxtMessage = new System.Windows.Forms.RichTextBox();
            this.PRI_oTmUnPop = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // PRI_oTmPop
            this.PRI_oTmPop.Interval = 1;
            this.PRI_oTmPop.Tick += new System.EventHandler(this.TmPopTick);

            // PRI_oTmStayDelay
            this.PRI_oTmStayDelay.Interval = 1;
            this.PRI_oTmStayDelay.Tick += new System.EventHandler(this.TmStayDelayTick);

            // PRI_oTxtMessage
            this.PRI_oTxtMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oTxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oTxtMessage.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtMessage.ForeColor = System.Drawing.Color.Red;
            this.PRI_oTxtMessage.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtMessage.Name = "PRI_oTxtMessage";
            this.PRI_oTxtMessage.ReadOnly = true;
            this.PRI_oTxtMessage.Size = new System.Drawing.Size(186, 34);
            this.PRI_oTxtMessage.TabIndex = 0;
            this.PRI_oTxtMessage.TabStop = false;
            this.PRI_oTxtMessage.Text = "";

            // PRI_oTmUnPop
            this.PRI_oTmUnPop.Interval = 1;
            this.PRI_oTmUnPop.Tick += new System.EventHandler(this.TmUnPopTick);

            // PriceAlert
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(186, 34);
            this.Controls.Add(this.PRI_oTxtMessage);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriceAlert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Price Alert";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Event fires when the timer ticks.
        /// </summary>
        private void TmStayDelayTick(object p_oSender, EventArgs p_oArgs)
        {
            try
            {
                PRI_iCount++;
                // Ends the stay once the tick count passes STAYDELAY, or early if the window's
                // bottom lies more than 5 pixels below the working area bottom.
                if (PRI_iCount > STAYDELAY || this.Bottom > SystemInformation.WorkingArea.Bottom + 5)
                {
                    // Unhooked before falling, so this alert stops reacting to renumbering and
                    // AlertDown from the others.
                    PRI_oAlertHome.OnAlertDown -= new PriceAlertHome.PopUpDown(OnPopUpDown);
                    PRI_oAlertHome.OnAlertNumberChange -= new PriceAlertHome.PopUpNumberChange(OnSerialNumberChange);
                    PRI_bUnwiredEvents = true;
                    this.PRI_oTmStayDelay.Enabled = false;
                    PRI_iCount = 0;
                    PRI_iHeight = 0;
                    // Renumbering happens at the start of the slide-down, before TmUnPopTick
                    // starts raising AlertDown.
                    PRI_oAlertHome.AlertNumberChange(PRI_iLayer);
                    PRI_oAlertHome.PUB_oLastAlert.Remove(this);
                    PRI_oTmUnPop.Enabled = true;
                }
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Event fires when the form is closing.
        /// </summary>
        private void FrmClosing(object p_oSender, CancelEventArgs p_oArgs)
        {
            try
            {
                // Every close, including one by the user, runs the same cleanup, and the close is
                // never cancelled.
                DestroyInBetween();
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }

        /// <summary>
        /// Event fires when the form visibility changes.
        /// </summary>
        private void FrmVisibleChanged(object p_oSender, EventArgs p_oArgs)
        {
            try
            {
                // Parks the window at the right edge with its top on the working area bottom,
                // which is the starting point for the pop timer.
                this.SetDesktopLocation(SystemInformation.WorkingArea.Right - this.Size.Width, SystemInformation.WorkingArea.Bottom);
                // Passes the window's current bounds to SetWindowPos, so the call leaves its
                // position and size unchanged.
                User32Local.SetWindowPos((int)this.Handle, -1, this.Left, this.Top, this.Width, this.Height, 16);
                // Runs on every visibility change and restarts the rise from the parked point.
                PRI_oTmPop.Enabled = true;
            }
            catch (Exception p_oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(p_oException);
            }
        }
        #endregion
        #endregion
    }
}
