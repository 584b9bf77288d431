/*
 * Shows a borderless startup splash window on its own background STA thread with its own message
 * loop, displaying the application name, a build stamp taken from the entry assembly file's last
 * write time, and a status line. Other threads reach it only through static members: ShowSplash
 * starts the thread, SetStatus stores text in a static field, and CloseForm sets a static flag
 * and, once the window has a handle, starts the fade-out timer on the splash thread. A 50 ms
 * polling timer copies the status text to the label and starts the fade-out when the flag is set.
 * When the fade-out reaches zero opacity, ExitSplash closes the form and Dispose ends the splash
 * thread's message loop. A double left-click, the Cancel menu item or Escape kills the whole
 * process.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.prideren.omne;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Single-instance form: the constructor is private, and the only instance is created by
    /// ShowForm and published in PRI_oSplash.
    /// </summary>
    [Serializable]
    public class Splash : Phoenix
    {

        // State Varaibles //
        private Panel PRI_oPnlSplash;

        private Label PRI_oLblAppName;

        private Label PRI_oLblStatus;

        private Label PRI_oLblBuildCap;

        private Label PRI_oLblBuild;

        private Label PRI_oLblVersion;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Timer PRI_oTimer;

        /// <summary>
        /// Fade-out timer at 50 ms; each tick lowers Opacity by PRI_dOpacityDecrement until
        /// ExitSplash runs.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTmClose;

        /// <summary>
        /// Polling timer started by the constructor at 50 ms; it ticks only once the splash
        /// thread's message loop is running.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTmIntTimer;

        /// <summary>
        /// Fade-in timer at 20 ms; each tick raises Opacity by PRI_dOpacityIncrement.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTmOpen;

        private ContextMenuStrip PRI_oMnuCxt;

        private ToolStripMenuItem PRI_oMnuCancel;

        /// <summary>
        /// Written on the splash thread by ShowForm and cleared by ExitSplash; while non-null,
        /// ShowSplash does nothing and LastLocation returns the window's position.
        /// </summary>
        private static Splash PRI_oSplash;

        private const int TIMER_INTERVAL = 50;

        /// <summary>
        /// Written by SetStatus on any thread and read only by TmInt_Tick on the splash thread, so
        /// a new status shows up within about one 50 ms tick.
        /// </summary>
        private static string PRI_sStatus = null;

        /// <summary>
        /// Set by CloseForm, cleared by ShowSplash. The splash thread starts the fade-out on its
        /// next 50 ms tick, so a close asked before the window exists is not lost.
        /// </summary>
        private static bool PRI_bClose = false;

        /// <summary>
        /// Starting from 0, opacity goes 0.4, 0.8, then past 1 on the third 20 ms tick, where
        /// TmOpenTick stops and clamps it.
        /// </summary>
        private double PRI_dOpacityIncrement = 0.4;

        /// <summary>
        /// From full opacity, twelve 50 ms ticks leave about 0.04 and the thirteenth reaches zero,
        /// so the fade-out lasts roughly 0.65 s.
        /// </summary>
        private double PRI_dOpacityDecrement = 0.08;

        //**********************************************************************
        // Private Constructor
        //
        private Splash()
        {
            try
            {
                // Manually added as to not load any other Components...
                InitializeComponent();
                // load all external resources
                LoadIcons();
   
                try
                {
                    // The stamp is the year without a leading zero plus two-digit month and day;
                    // if there is no entry assembly or the file can't be read, the label falls
                    // back to zeros.
                    FileInfo AssemblyFI = new FileInfo(Assembly.GetEntryAssembly().Location);

                    DateTime dtAssemblyL = AssemblyFI.LastWriteTime;

                    PRI_oLblBuildCap.Text = "Build " + " " + dtAssemblyL.ToString("yMMdd");
                }
                catch
                {
                    PRI_oLblBuildCap.Text = "Build " + " " + "00000";
                }

                // Set Application Name
                PRI_oLblAppName.Text = AppMain.PUE_sAPP_NAME + " " + "Version " + " " + AppMain.PUE_sFRD_TITLE_REVISION_NUMBER;

                // Runs after the label texts are set, because the AutoSize widths it centres on
                // depend on those texts.
                SetCenter();

                Text = AppMain.PUE_sAPP_NAME + " " + AppMain.PUE_sFRD_TITLE_REVISION_NUMBER + "  " + "Login";
                PRI_oTmIntTimer.Interval = TIMER_INTERVAL;
                PRI_oTmIntTimer.Start();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        //**********************************************************************
        // Public Properties
        //


        // Singleton GetSplash
        //
        public static Splash SplashForm
        {
            get {  return PRI_oSplash; }
        }

        //**********************************************************************
        // Public Methods
        //

        // ShowSplash
        //
        public static void ShowSplash()
        {
            try
            {
                // already showing
                if (PRI_oSplash != null)
                    return; 

                // Clears any earlier close request so a new splash isn't faded out on its first
                // polling tick.
                PRI_bClose = false;

                // run the form  -  in its own thread.
                Thread oThread = new Thread(new ThreadStart(ShowForm));
                // set background mode
                oThread.IsBackground = true;
                // Windows Forms needs an STA thread; as a background thread it can't keep the
                // process alive after the main thread ends.
                oThread.TrySetApartmentState(ApartmentState.STA);
                oThread.Start();
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }


        //**********************************************************************
        // Private Methods
        //

        // ShowForm
        //
        private static void ShowForm()
        {
            try
            {
                try
                {
                    // The constructor catches its own errors; if construction still fails, the
                    // next line throws and the outer handler logs it silently.
                    PRI_oSplash = new Splash();
                }
                catch { }

                // set owner
                PRI_oSplash.Owner = new IconForm();
                PRI_oSplash.Text = AppMain.PUE_sAPP_NAME + " " + AppMain.PUE_sFRD_TITLE_REVISION_NUMBER + "  " + "Login";
                // Application.Run blocks this thread until Dispose calls Application.ExitThread,
                // after which the thread ends.
                PRI_oSplash.Show();

                // To make sure the window isn't hung. The splash is the loop's form: under Mono,
                // Application.ExitThread (Dispose) on a loop with no form quits the first UI thread's loop.
                Application.Run(PRI_oSplash);
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLogSilent(oException, true);
            }
        }

        // TmOpenTick
        //
        private void TmOpenTick(object oSender, EventArgs oArgs)
        {
            try
            {
                Opacity += PRI_dOpacityIncrement;
                if (Opacity >= 1)
                {
                    PRI_oTmOpen.Stop();
                    Opacity = 1;
                    // Called only after the fade-in completes, bringing the now fully visible
                    // splash to the front.
                    Activate();
                }
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }        

        // SetCenter
        //
        private void SetCenter()
        {
            try
            {
                // Centres each label on the form: with a width of 422 and a label width of 123,
                // Left = 211 - 61.5 = 149.5, truncated to 149.
                int iWidth = PRI_oLblAppName.Width;
                PRI_oLblAppName.Left = (int)((Width / 2f) - (iWidth / 2f));
                iWidth = PRI_oLblBuildCap.Width;
                PRI_oLblBuildCap.Left = (int)((Width / 2f) - (iWidth / 2f));
            }
            catch (Exception oException)
            {               
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }

        }

        // LoadIcons
        //
        protected void LoadIcons()
        {
            try
            {

                Assembly aAssem = Assembly.GetEntryAssembly();

                // Without an entry assembly, the background image set by InitializeComponent
                // stays.
                if (aAssem == null)
                    return;

                // If the resource name is missing, the stream is null and the Bitmap constructor
                // throws; that is logged and the designer image stays.
                PRI_oPnlSplash.BackgroundImage = new Bitmap(aAssem.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Splash.Splash_Pro.png"));
            }
            catch (Exception oException)
            {               
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        // Dispose
        //
        protected override void Dispose(bool bDisposing)
        {
            // Close leads here on the splash thread; ExitThread is called first so Application.Run
            // in ShowForm returns and the thread can end.
            try
            {
                // always exit...
                Application.ExitThread();

                if (bDisposing && (components != null)) 
                {
                    // Disposes the timers created with this container, including the polling and
                    // fade-in timers that ExitSplash does not stop.
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // Runs base disposal even when something earlier failed.
                base.Dispose(bDisposing);
            }
        }

        // InitializeComponent
        //
        // Editing this method *WILL* cause problems...
        //
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this.PRI_oPnlSplash = new System.Windows.Forms.Panel();
            this.PRI_oLblVersion = new System.Windows.Forms.Label();
            this.PRI_oLblBuild = new System.Windows.Forms.Label();
            this.PRI_oLblBuildCap = new System.Windows.Forms.Label();
            this.PRI_oLblAppName = new System.Windows.Forms.Label();
            this.PRI_oLblStatus = new System.Windows.Forms.Label();
            this.PRI_oTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmClose = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmIntTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oMnuCxt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PRI_oMnuCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oTmOpen = new System.Windows.Forms.Timer(this.components);
            this.PRI_oMnuCxt.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlSplash
            // 
            this.PRI_oPnlSplash.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlSplash.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlSplash.BackgroundImage")));
            this.PRI_oPnlSplash.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlSplash.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PRI_oPnlSplash.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlSplash.Name = "PRI_oPnlSplash";
            this.PRI_oPnlSplash.Size = new System.Drawing.Size(424, 272);
            this.PRI_oPnlSplash.TabIndex = 0;
            this.PRI_oPnlSplash.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oLblVersion
            // 
            this.PRI_oLblVersion.AutoSize = true;
            this.PRI_oLblVersion.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblVersion.ForeColor = System.Drawing.Color.Gainsboro;
            this.PRI_oLblVersion.Location = new System.Drawing.Point(244, 214);
            this.PRI_oLblVersion.Name = "PRI_oLblVersion";
            this.PRI_oLblVersion.Size = new System.Drawing.Size(54, 16);
            this.PRI_oLblVersion.TabIndex = 11;
            this.PRI_oLblVersion.Text = "1.1.0.0-A";
            this.PRI_oLblVersion.Visible = false;
            this.PRI_oLblVersion.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oLblBuild
            // 
            this.PRI_oLblBuild.AutoSize = true;
            this.PRI_oLblBuild.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBuild.ForeColor = System.Drawing.Color.Gainsboro;
            this.PRI_oLblBuild.Location = new System.Drawing.Point(212, 228);
            this.PRI_oLblBuild.Name = "PRI_oLblBuild";
            this.PRI_oLblBuild.Size = new System.Drawing.Size(38, 16);
            this.PRI_oLblBuild.TabIndex = 10;
            this.PRI_oLblBuild.Text = "50101";
            this.PRI_oLblBuild.Visible = false;
            this.PRI_oLblBuild.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oLblBuildCap
            // 
            this.PRI_oLblBuildCap.AutoSize = true;
            this.PRI_oLblBuildCap.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBuildCap.ForeColor = System.Drawing.Color.Gainsboro;
            this.PRI_oLblBuildCap.Location = new System.Drawing.Point(176, 228);
            this.PRI_oLblBuildCap.Name = "PRI_oLblBuildCap";
            this.PRI_oLblBuildCap.Size = new System.Drawing.Size(34, 16);
            this.PRI_oLblBuildCap.TabIndex = 9;
            this.PRI_oLblBuildCap.Text = "Build ";
            this.PRI_oLblBuildCap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oLblAppName
            // 
            this.PRI_oLblAppName.AutoSize = true;
            this.PRI_oLblAppName.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAppName.ForeColor = System.Drawing.Color.Gainsboro;
            this.PRI_oLblAppName.Location = new System.Drawing.Point(122, 214);
            this.PRI_oLblAppName.Name = "PRI_oLblAppName";
            this.PRI_oLblAppName.Size = new System.Drawing.Size(123, 16);
            this.PRI_oLblAppName.TabIndex = 0;
            this.PRI_oLblAppName.Text = "Welteno Trader Version";
            this.PRI_oLblAppName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oLblStatus
            // 
            this.PRI_oLblStatus.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblStatus.ForeColor = System.Drawing.Color.Gainsboro;
            this.PRI_oLblStatus.Location = new System.Drawing.Point(12, 246);
            this.PRI_oLblStatus.Name = "PRI_oLblStatus";
            this.PRI_oLblStatus.Size = new System.Drawing.Size(396, 20);
            this.PRI_oLblStatus.TabIndex = 1;
            this.PRI_oLblStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            // 
            // PRI_oTimer
            // 
            this.PRI_oTimer.Interval = 25;
            // 
            // PRI_oTmClose
            // 
            this.PRI_oTmClose.Interval = TIMER_INTERVAL;
            this.PRI_oTmClose.Tick += new System.EventHandler(this.TmCloseTick);
            // 
            // PRI_oTmIntTimer
            // 
            this.PRI_oTmIntTimer.Tick += new System.EventHandler(this.TmInt_Tick);
            // 
            // PRI_oMnuCxt
            // 
            this.PRI_oMnuCxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuCancel});
            this.PRI_oMnuCxt.Name = "PRI_oMnuCxt";
            this.PRI_oMnuCxt.Size = new System.Drawing.Size(111, 26);
            // 
            // PRI_oMnuCancel
            // 
            this.PRI_oMnuCancel.Name = "PRI_oMnuCancel";
            this.PRI_oMnuCancel.Size = new System.Drawing.Size(110, 22);
            this.PRI_oMnuCancel.Text = "Cancel";
            this.PRI_oMnuCancel.Click += new System.EventHandler(this.MnuCancelClick);
            // 
            // PRI_oTmOpen
            // 
            this.PRI_oTmOpen.Interval = 20;
            this.PRI_oTmOpen.Tick += new System.EventHandler(this.TmOpenTick);
            // 
            // Splash
            // 
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.BackgroundImage = global::gallero.Properties.Resources.Splash;
            this.ClientSize = new System.Drawing.Size(422, 270);
            this.Controls.Add(this.PRI_oLblVersion);
            this.Controls.Add(this.PRI_oLblBuildCap);
            this.Controls.Add(this.PRI_oLblAppName);
            this.Controls.Add(this.PRI_oLblBuild);
            this.Controls.Add(this.PRI_oLblStatus);
            this.Controls.Add(this.PRI_oPnlSplash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oMnuCxt.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // SetStatus (Static)
        //
        public static void SetStatus(string sNewStatus)
        {
            try
            {
                // Only stores the text, so this is callable from any thread without Invoke;
                // TmInt_Tick moves it onto the label.
                PRI_sStatus = sNewStatus;

                OmneConnDetails.LogIfEnabled(sNewStatus);
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        // FrmLoad
        //
        private void FrmLoad(object oSender, System.EventArgs oArgs)
        {
        }

        // BnEscClick
        //
        private void BnEscClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Stops the 25 ms timer before ExitSplash; ExitSplash also stops and disposes it.
                if ( PRI_oTimer.Enabled )
                {
                    PRI_oTimer.Stop( );
                }

                ExitSplash();
            }
            catch (Exception oException)
            {               
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        // CloseForm
        //
        public static void CloseForm()
        {
            try
            {
                // The flag is set before any check, so a request made before the window exists is
                // picked up later by TmInt_Tick.
                PRI_bClose = true;
                if (PRI_oSplash == null || !PRI_oSplash.IsHandleCreated)
                    return;

                // Called from another thread, this re-posts itself to the splash thread without
                // waiting; that second run finds InvokeRequired false and starts the timer.
                if (PRI_oSplash.InvokeRequired)
                {
                    PRI_oSplash.BeginInvoke(new MethodInvoker(Splash.CloseForm));
                    return;
                }

                // TmInt_Tick may also start this timer; starting a running timer leaves it
                // running, so the fade-out isn't restarted.
                PRI_oSplash.PRI_oTmClose.Start();
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }


        // TimerTick
        //
        private void TimerTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Moves the status label one pixel left per tick while the absolute value of its
                // Left is below its width minus 15, otherwise places it at the panel's width minus
                // 2; with the designer width of 396 the threshold is 381.
                if (Math.Abs(PRI_oLblStatus.Left) < PRI_oLblStatus.Width - 15)
                {
                    PRI_oLblStatus.Left --;
                }
                else
                {
                    PRI_oLblStatus.Left = PRI_oPnlSplash.Width - 2;
                }
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        // TmCloseTick
        //
        private void TmCloseTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                Opacity -= PRI_dOpacityDecrement;
                if (Opacity <= 0)
                {
                    // ExitSplash stops and disposes this timer, so the fade-out ends here.
                    ExitSplash();
                }
            }
            catch (Exception oException)
            {               
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }        

        // ExitSplash
        //
        private void ExitSplash()
        {
            try
            {
                // The timers are stopped before Close so that none ticks while the form is being
                // disposed.
                PRI_oTimer.Stop();
                PRI_oTimer.Dispose();

                PRI_oTmClose.Stop();
                PRI_oTmClose.Dispose();

                Close();
                // Cleared after Close so that ShowSplash can show a new splash. While it is null,
                // CloseForm only notes the request and LastLocation returns Point.Empty.
                PRI_oSplash = null;
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        // TmInt_Tick
        //
        private void TmInt_Tick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // A null status leaves the label empty.
                PRI_oLblStatus.Text = PRI_sStatus;
                // Starts the fade-out on every tick while the flag is set; starting a running
                // timer has no extra effect.
                if (PRI_bClose)
                    PRI_oTmClose.Start();
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }


        // LastLocation
        //
        public static Point LastLocation
        {
            get
            {
                // Reads the static field without Invoke, so a caller on another thread gets
                // Point.Empty once ExitSplash has cleared it.
                if (PRI_oSplash != null)
                    return PRI_oSplash.Location;
                else
                    return Point.Empty;
            }
        }

        // FrmMouseDown
        //
        private void FrmMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // This handler is attached to the panel and every label, so a double left-click
                // anywhere on the splash ends the process at once, without any shutdown code
                // running.
                if ((oArgs.Button == MouseButtons.Left) && oArgs.Clicks == 2)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else if ((oArgs.Button == MouseButtons.Right) && (oArgs.Clicks == 1))
                {
                    // A single right-click opens the Cancel menu at the cursor, converted to panel
                    // coordinates.
                    PRI_oMnuCxt.Show(PRI_oPnlSplash, PRI_oPnlSplash.PointToClient(Cursor.Position));
                }
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);

                return;
            }
        }

        // MnuCancelClick
        //
        private void MnuCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Cancel ends the process at once, the same as a double left-click or Escape.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog( oException );

                return;
            }
        }

        // ProcessCmdKey
        //
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message oMsg, Keys oKeyData)
        {
            try
            {

                // Escape kills the process; every other key goes to the base handling.
                if (oKeyData == Keys.Escape)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    return true;
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oException)
            {                
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // On error the key is reported as handled so it isn't processed further.
                return true;
            }
        }
    }


}
