/*
 * Shows a pop-up message in the bottom-right corner of the working area that slides up into a
 * stacked slot, waits, then slides down and closes. Three timers run in turn: the pop timer raises
 * the window to its slot, the stay-delay timer counts ticks, and the un-pop timer lowers it while
 * the cursor is not over it. A home object groups alerts by layer. Each alert subscribes to its
 * home's events in SetDetails and tells the home when it starts going down and when it leaves, so
 * other alerts in the same layer can renumber and drift down. Closing at any point stops the
 * timers and makes any home calls not yet made.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class AutoLiqAlert : Phoenix
    {
        #region Constructor
        /// <summary>
        /// Any failure is logged and swallowed, so the form is still created and STAYDELAY may stay
        /// 0.
        /// </summary>
        public AutoLiqAlert()
        {
            try
            {
                InitializeComponent();
                STAYDELAY = AppMain.PUB_oGlobalOptions.AutoLiqAlertStayDelay;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion Constructor

        #region PublicProperties
        public string Message
        {
            get
            {
                return PRI_oTxtMessage.Text;
            }
        }

        /// <summary>
        /// Null until SetDetails has run.
        /// </summary>
        public string Key
        {
            get
            {
                return PRI_sKey;
            }
        }
        #endregion PublicProperties

        #region PrivateDeclarations
        /// <summary>
        /// Starts at 1, so the first repeat titles the window with [2].
        /// </summary>
        private int PRI_iDuplicate = 1;
        /// <summary>
        /// Stay-delay ticks counted so far; a repeat resets it, which keeps the alert up longer.
        /// </summary>
        private int PRI_iCount;
        /// <summary>
        /// AdminHome and OrderAlert set their own delay and title.
        /// </summary>
        protected int STAYDELAY;
        protected string PRI_sTitle = "Auto Liquidate Alert";
        /// <summary>
        /// Home events carrying any other layer are ignored.
        /// </summary>
        private int PRI_iLayer;
        /// <summary>
        /// Pixels moved down while leaving; AlertDown calls stop once this passes Height.
        /// </summary>
        private int PRI_iHeight;
        /// <summary>
        /// Stack slot, 1 being lowest; the slot's Top is WorkingArea.Bottom minus Height times this
        /// number.
        /// </summary>
        private int PRI_iSerialNo;
        /// <summary>
        /// Set when the pop timer snaps the window into its slot; a renumber clears it so
        /// OnPopUpDown may move the window down.
        /// </summary>
        private bool PRI_bSetPosition;
        /// <summary>
        /// With PRI_bAlertDown, keeps DestroyInBetween from repeating home calls that the timers
        /// already made.
        /// </summary>
        private bool PRI_bUnwiredEvents;
        private bool PRI_bAlertDown;
        private string PRI_sKey;
        private AutoLiqAlertHome PRI_oAlertHome;
        #endregion PrivateDeclarations

        #region PublicMethods
        /// <summary>
        /// The home must be stored before the overload runs, because WireHome subscribes to its
        /// events.
        /// </summary>
        public void SetDetails(AutoLiqAlertHome oAlertHome, int iSerialNo, int iLayer, string sKey, string sText)
        {
            PRI_oAlertHome = oAlertHome;
            SetDetails(iSerialNo, iLayer, sKey, sText);
        }

        protected void SetDetails(int iSerialNo, int iLayer, string sKey, string sText)
        {
            try
            {
                PRI_iSerialNo = iSerialNo;
                PRI_iLayer = iLayer;
                WireHome(true);
                PRI_sKey = sKey;
                // Resets the title, dropping any duplicate suffix.
                Text = PRI_sTitle;
                PRI_oTxtMessage.Text = sText;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns false once the alert has started sliding down, so the caller knows this window
        /// can no longer take the repeat.
        /// </summary>
        public bool SetDuplicateText()
        {
            try
            {
                if (PRI_oTmUnPop.Enabled)
                {
                    return false;
                }

                PRI_iCount = 0;
                PRI_iDuplicate++;
                Text = PRI_sTitle + "[" + PRI_iDuplicate + "]";
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion PublicMethods

        #region PrivateMethods
        /// <summary>
        /// The alert home's calls; AdminHome and OrderAlert make them on their own homes.
        /// </summary>
        protected virtual void WireHome(bool bWire)
        {
            if (bWire)
            {
                PRI_oAlertHome.OnAlertDown += OnPopUpDown;
                PRI_oAlertHome.OnAlertNumberChange += OnSerialNumberChange;
            }
            else
            {
                PRI_oAlertHome.OnAlertDown -= OnPopUpDown;
                PRI_oAlertHome.OnAlertNumberChange -= OnSerialNumberChange;
            }
        }

        /// <summary>
        /// Called on every un-pop tick for the first Height pixels of descent, and once more on
        /// close if it never was.
        /// </summary>
        protected virtual void HomeAlertDown(int iLayer)
        {
            PRI_oAlertHome.AlertDown(iLayer);
        }

        /// <summary>
        /// Removes this alert from the home's last-alert list so it is no longer found as a target
        /// for repeats.
        /// </summary>
        protected virtual void HomeAlertGone(int iLayer)
        {
            PRI_oAlertHome.AlertNumberChange(iLayer);
            PRI_oAlertHome.PUB_oLastAlert.Remove(this);
        }

        protected void OnSerialNumberChange(int iLayer)
        {
            try
            {
                if (PRI_iLayer != iLayer)
                {
                    return;
                }

                // Moves one slot lower, never below 1: serial 3 becomes 2, and serial 1 becomes 0
                // and is reset to 1.
                if (--PRI_iSerialNo == 0)
                {
                    PRI_iSerialNo = 1;
                }

                PRI_bSetPosition = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected void OnPopUpDown(int iLayer)
        {
            try
            {
                if (PRI_iLayer != iLayer)
                {
                    return;
                }

                // Windows still rising or leaving are moved only by their own timers.
                if (PRI_oTmUnPop.Enabled || PRI_oTmPop.Enabled)
                {
                    return;
                }

                if (!PRI_bSetPosition)
                {
                    // Drifts 2 px per event, stopping 2 px above the working-area bottom.
                    if (Bottom < SystemInformation.WorkingArea.Bottom - 2)
                    {
                        Top += 2;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TmPopTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Example: with Bottom 1040, Height 120 and serial 2 the slot is 800; Top steps
                // 1040, 1038, down to 798, then snaps to 800.
                if (Top >= SystemInformation.WorkingArea.Bottom - (Height * PRI_iSerialNo))
                {
                    Top -= 2;
                }
                else
                {
                    Top = SystemInformation.WorkingArea.Bottom - (Height * PRI_iSerialNo);
                    PRI_bSetPosition = true;
                    PRI_oTmPop.Enabled = false;
                    PRI_oTmStayDelay.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Closing may come during any phase, so every timer is stopped first.
        /// </summary>
        private void DestroyInBetween()
        {
            try
            {
                PRI_oTmPop.Enabled = false;
                PRI_oTmUnPop.Enabled = false;
                PRI_oTmStayDelay.Enabled = false;
                // A stay delay that ran out has already unwired the home and told it the alert is
                // gone.
                if (!PRI_bUnwiredEvents)
                {
                    WireHome(false);
                    PRI_bUnwiredEvents = true;
                    HomeAlertGone(PRI_iLayer);
                }

                if (!PRI_bAlertDown)
                {
                    HomeAlertDown(PRI_iLayer);
                    PRI_bAlertDown = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TmUnPopTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The cursor strictly inside the window pauses the descent.
                if (Control.MousePosition.Y > Top)
                {
                    if (Control.MousePosition.Y < Bottom)
                    {
                        if (Control.MousePosition.X > Left)
                        {
                            if (Control.MousePosition.X < Right)
                            {
                                return;
                            }
                        }
                    }
                }

                // Goes by the primary monitor's full height, not the working area, so the window
                // slides fully off-screen before closing.
                if (Top <= SystemInformation.PrimaryMonitorSize.Height - 5)
                {
                    PRI_iHeight += 2;
                    Top += 2;
                    // Example: with Height 120, the first 60 ticks each tell the home the alert is
                    // going down.
                    if (PRI_iHeight <= Height)
                    {
                        HomeAlertDown(PRI_iLayer);
                        PRI_bAlertDown = true;
                    }
                }
                else
                {
                    PRI_oTmUnPop.Enabled = false;
                    Close();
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
                // The home reference is dropped; events were already unwired by the stay-delay
                // timer or the close.
                PRI_oAlertHome = null;
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Base disposal still runs when the cleanup above throws.
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            PRI_oTmPop = new System.Windows.Forms.Timer(components);
            PRI_oTmStayDelay = new System.Windows.Forms.Timer(components);
            PRI_oTxtMessage = new RichTextBox();
            PRI_oTmUnPop = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // PRI_oTmPop
            // 
            PRI_oTmPop.Interval = 1;
            PRI_oTmPop.Tick += TmPopTick;
            // 
            // PRI_oTmStayDelay
            // 
            PRI_oTmStayDelay.Interval = 1;
            PRI_oTmStayDelay.Tick += TmStayDelayTick;
            // 
            // PRI_oTxtMessage
            // 
            PRI_oTxtMessage.BackColor = Color.Khaki;
            PRI_oTxtMessage.BorderStyle = BorderStyle.None;
            PRI_oTxtMessage.Dock = DockStyle.Fill;
            PRI_oTxtMessage.Location = new Point(0, 0);
            PRI_oTxtMessage.Name = "PRI_oTxtMessage";
            PRI_oTxtMessage.ReadOnly = true;
            PRI_oTxtMessage.Size = new Size(213, 105);
            PRI_oTxtMessage.TabIndex = 0;
            PRI_oTxtMessage.TabStop = false;
            PRI_oTxtMessage.Text = "";
            // 
            // PRI_oTmUnPop
            // 
            PRI_oTmUnPop.Interval = 1;
            PRI_oTmUnPop.Tick += TmUnPopTick;
            // 
            // AutoLiqAlert
            // 
            BackColor = SystemColors.Control;
            ClientSize = new Size(213, 105);
            Controls.Add(PRI_oTxtMessage);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AutoLiqAlert";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Auto Liquidate Alert";
            Closing += FrmClosing;
            VisibleChanged += FrmVisibleChanged;
            ResumeLayout(false);
        }

        private void TmStayDelayTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Counts ticks, not milliseconds; an alert pushed more than 5 px below the working
                // area also starts leaving.
                if (++PRI_iCount > STAYDELAY || Bottom > SystemInformation.WorkingArea.Bottom + 5)
                {
                    WireHome(false);
                    PRI_bUnwiredEvents = true;
                    PRI_oTmStayDelay.Enabled = false;
                    PRI_iCount = 0;
                    PRI_iHeight = 0;
                    HomeAlertGone(PRI_iLayer);
                    // Unwiring before the un-pop starts means renumbers and drift from other
                    // alerts no longer move this window.
                    PRI_oTmUnPop.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                // Also runs after the un-pop timer calls Close, when only the timer stop has any
                // effect.
                DestroyInBetween();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Places the top edge at the working-area bottom, right-aligned, so the pop timer
                // starts from just below the visible area.
                SetDesktopLocation((SystemInformation.WorkingArea.Right - Size.Width),SystemInformation.WorkingArea.Bottom);
                User32Local.SetWindowPos(Handle.ToInt32(), -1, Left, Top, Width, Height, 0x0010);
                PRI_oTmPop.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private System.Windows.Forms.Timer PRI_oTmPop;
        private RichTextBox PRI_oTxtMessage;
        private System.Windows.Forms.Timer PRI_oTmUnPop;
        private System.Windows.Forms.Timer PRI_oTmStayDelay;
        private System.ComponentModel.IContainer components;
        #endregion PrivateMethods
    }
}
