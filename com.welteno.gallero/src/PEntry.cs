/*
 * Shows a small borderless topmost entry box that gates a set of tools behind a typed value, with
 * four timers driving its lifetime. Loading starts a 15-second timeout and a 17-second killer. On
 * Enter, a matching hash sets the flag chosen by the AuthoredObject and starts a shrinking success
 * animation; anything else starts a fading failure animation. When the success animation ends, the
 * form turns invisible, opens the chosen tool, and the killer closes it later. Escape or losing
 * focus closes it early.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for PEntry.
    /// </summary>
    public class PEntry : KeyForm
    {
        private System.Windows.Forms.Timer PRI_oTmSuccess;
        private System.Windows.Forms.Timer PRI_oTmTimeout;
        private System.Windows.Forms.Timer PRI_oTmKiller;
        private System.Windows.Forms.Timer PRI_oTmFailure;
        private PanelWithBorder PRI_oPnlEntry;
        private TextBoxEx PRI_oTxtEntry;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set once the form is finishing (success animation done, failure fade done, or an error).
        /// After that, Enter, the timeout and deactivation no longer act on it.
        /// </summary>
        private bool PRI_bClosed;
        /// <summary>
        /// Optional value handed unchanged to the RefData constructor in ShowRefData; may be null.
        /// </summary>
        private string PRI_sToken;
        /// <summary>
        /// Chooses which authorization flag a correct entry sets and which tool opens afterwards.
        /// </summary>
        private AuthoredObject PRI_oAuthored;

        public PEntry(AuthoredObject oAuthored, string sToken = null)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                PRI_oAuthored = oAuthored;

                PRI_sToken = sToken;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // All four timers are stopped first so none of their tick handlers fire while the
                // form is being torn down.
                PRI_oTmFailure.Enabled = false;
                PRI_oTmKiller.Enabled = false;
                PRI_oTmSuccess.Enabled = false;
                PRI_oTmTimeout.Enabled = false;
                if( bDisposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( bDisposing );
            }            
            catch
            {
                // If stopping the timers or disposing the components throws, the base class is
                // still disposed.
                base.Dispose( bDisposing );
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PEntry));
            this.PRI_oPnlEntry = new PanelWithBorder();
            this.PRI_oTxtEntry = new TextBoxEx();
            this.PRI_oTmSuccess = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmTimeout = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmKiller = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmFailure = new System.Windows.Forms.Timer(this.components);
            this.PRI_oPnlEntry.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlEntry
            // 
            this.PRI_oPnlEntry.Angle = 90;
            this.PRI_oPnlEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlEntry.BackgroundImage")));
            this.PRI_oPnlEntry.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlEntry.BellShape = false;
            this.PRI_oPnlEntry.BorderColor = Color.LightSkyBlue;
            this.PRI_oPnlEntry.Controls.Add(this.PRI_oTxtEntry);
            this.PRI_oPnlEntry.Dock = DockStyle.Fill;
            this.PRI_oPnlEntry.GradientColor1 = Color.DodgerBlue;
            this.PRI_oPnlEntry.GradientColor2 = Color.Blue;
            this.PRI_oPnlEntry.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlEntry.ManualRepaint = false;
            this.PRI_oPnlEntry.Name = "PRI_oPnlEntry";
            this.PRI_oPnlEntry.Size = new System.Drawing.Size(224, 39);
            this.PRI_oPnlEntry.TabIndex = 1;
            // 
            // PRI_oTxtEntry
            // 
            this.PRI_oTxtEntry.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            this.PRI_oTxtEntry.AntiAlias = false;
            this.PRI_oTxtEntry.BackColor = Color.White;
            this.PRI_oTxtEntry.BorderStyle = BorderStyle.None;
            this.PRI_oTxtEntry.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.PRI_oTxtEntry.ForeColor = Color.Black;
            this.PRI_oTxtEntry.IsNegative = false;
            this.PRI_oTxtEntry.IsNumber = false;
            this.PRI_oTxtEntry.IsReal = false;
            this.PRI_oTxtEntry.Location = new System.Drawing.Point(7, 9);
            this.PRI_oTxtEntry.Multiline = false;
            this.PRI_oTxtEntry.Name = "PRI_oTxtEntry";
            this.PRI_oTxtEntry.PasswordChar = '|';
            this.PRI_oTxtEntry.SelectAllOnEnter = true;
            this.PRI_oTxtEntry.Size = new System.Drawing.Size(210, 20);
            this.PRI_oTxtEntry.TabIndex = 0;
            this.PRI_oTxtEntry.TextAlign = HorizontalAlignment.Center;
            this.PRI_oTxtEntry.KeyPress += new KeyPressEventHandler(this.TxtEntryKeyPress);
            // 
            // PRI_oTmSuccess
            // 
            this.PRI_oTmSuccess.Interval = 15;
            this.PRI_oTmSuccess.Tick += new EventHandler(this.TmSuccessTick);
            // 
            // PRI_oTmTimeout
            // 
            this.PRI_oTmTimeout.Interval = 15000;
            this.PRI_oTmTimeout.Tick += new EventHandler(this.TmTimeoutTick);
            // 
            // PRI_oTmKiller
            // 
            this.PRI_oTmKiller.Interval = 17000;
            this.PRI_oTmKiller.Tick += new EventHandler(this.TmKillerTick);
            // 
            // PRI_oTmFailure
            // 
            this.PRI_oTmFailure.Interval = 1;
            this.PRI_oTmFailure.Tick += new EventHandler(this.TmFailureTick);
            // 
            // PEntry
            // 
            this.BackColor = Color.MediumSlateBlue;
            this.ClientSize = new System.Drawing.Size(224, 39);
            this.ControlBox = false;
            this.Controls.Add(this.PRI_oPnlEntry);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PEntry";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.TopMost = true;
            this.TransparencyKey = Color.MediumSlateBlue;
            this.Deactivate += new EventHandler(this.FrmDeactivate);
            this.Load += new EventHandler(this.FrmLoad);
            this.PRI_oPnlEntry.ResumeLayout(false);
            this.PRI_oPnlEntry.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void TmSuccessTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Phase one, every 15 ms tick: height drops by 2 and top moves down by 1, so the
                // box collapses toward its vertical middle. From the designed 39 pixels, 18 ticks
                // bring it to 3.
                if (this.Height > 3)
                {
                    this.Height -= 2;
                    this.Top += 1;
                }
                else
                {
                    // Phase two, once the box is flat: width drops by 12 and left moves right by 6
                    // to stay centred, while opacity falls by 0.025 per tick.
                    if (this.Width > 3)
                    {
                        this.Width -= 12;
                        this.Left += 6;
                        this.Opacity -= 0.025;
                    }
                    else
                    {
                        // The flag is set before any tool opens. When the new window takes focus,
                        // FrmDeactivate then sees the form as finished and leaves it alone, and
                        // the killer timer closes it instead.
                        PRI_bClosed = true;

                        PRI_oTmSuccess.Stop();

                        if (PRI_oTmTimeout.Enabled)
                        {
                            PRI_oTmTimeout.Stop();
                        }
                        this.Opacity = 0.0;
                        // Enabling a killer that is already running does not restart it, so it
                        // fires on its original schedule counted from load.
                        if (!PRI_oTmKiller.Enabled)
                        {
                            PRI_oTmKiller.Enabled = true;
                        }
                       

                        // The flag set on Enter is checked again before opening. RefData uses its
                        // own flag, while every other case here checks Console.Authored.
                        switch (PRI_oAuthored)
                        {
                            case AuthoredObject.RefData:
                                {
                                    if (!RefData.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {   
                                        ShowRefData();
                                    }                                       
                                }
                                break;
                            case AuthoredObject.Console:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {  
                                        Console.ShowConsole();
                                    }                                        
                                }
                                break;
                            case AuthoredObject.Log:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {                                        
                                        LogRR.ShowLog();
                                    }                                 
                                }
                                break;
                            case AuthoredObject.ChannelInfo:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {                                        
                                       ChannelInfo.ShowInfo();
                                    }                                        
                                }
                                break;
                            case AuthoredObject.MktMaker:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {   
                                        // A new MarketMaker window is created on each successful
                                        // entry.
                                        new MarketMaker().Show();
                                    }                                     
                                }
                                break;
                            
                            case AuthoredObject.Chart:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {                                        
                                        MainFrame.ShowTimeBarInDebugMode();
                                    }                                      
                                }
                                break;
                            case AuthoredObject.ConnStats:
                                {
                                    if (!Console.Authored)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {
                                        ConnectionStats.ShowInfo();
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
                // Any failure during the animation ends it by marking the form finished and
                // closing it.
                PRI_bClosed = true;
                Close();
            }
        }

        /// <summary>
        /// Opens a RefData window centred over this entry box and owned by the main frame. X is
        /// this form's left plus half its width minus half the new window's width. For example, 100
        /// + 224/2 - 600/2 = -88; that is negative, so X falls back to this form's left of 100. Y
        /// is derived the same way. Errors are ignored, so nothing opens if construction fails.
        /// </summary>
        private void ShowRefData()
        {
            try
            {
                RefData oRefData = new RefData(PRI_sToken);                
                int iLocX = Location.X + this.Width/2 - oRefData.Width / 2;
                if(iLocX < 0)
                    iLocX = Location.X;

                int iLocY = Location.Y  + this.Height / 2 - oRefData.Height / 2;
                if (iLocY < 0)
                    iLocY = Location.Y;

                oRefData.Location = new Point(iLocX, iLocY);
                // Setting the main frame as owner keeps the window above that frame and closes or
                // minimizes it along with the frame.
                oRefData.Owner = AppMain.PUB_oMainFrame;
                oRefData.Show();
            }            
            catch
            {
            }
        }

        private void TxtEntryKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                // Enter is acted on only while no animation is running and the form is not
                // finishing, so repeated presses cannot restart or reverse a result.
                if ((oArgs.KeyChar == '\r') && (!PRI_oTmSuccess.Enabled) &&
                    (!PRI_bClosed) && (!PRI_oTmFailure.Enabled))
                {
                     // The entered text is run through AppMain's hash-and-format helper and the
                     // result is compared with a fixed formatted hash; the plain text itself is
                     // never compared.
                     if (AppMain.EncryptDatatoMd5HashAndFormat(PRI_oTxtEntry.Text) == "45-79-3D-86-2E-E4-9F-F7-75-9C-F6-C5-E3-5A-B7-CB")
                     {
                         // The flags are static members of the target classes, so a successful
                         // entry outlives this form.
                         switch (PRI_oAuthored)
                         {
                             case AuthoredObject.RefData:
                                 {
                                     RefData.Authored = true;
                                 }
                                 break;
                             // ChartDev and all the tool cases share the single Console.Authored
                             // flag.
                             case AuthoredObject.ChartDev:
                             case AuthoredObject.Console:
                             case AuthoredObject.Log:                             
                             case AuthoredObject.MktMaker:
                             case AuthoredObject.Chart:
                             case AuthoredObject.ChannelInfo:
						     case AuthoredObject.ConnStats:
                                 {
                                     Console.Authored = true;
                                 }
                                 break;                      
                         }
                        PRI_oTmSuccess.Start();
                     }
                     else
                     {
                         // A wrong value starts the fade-out, after which the form closes.
                         PRI_oTmFailure.Start();
                     }
                }
            }
            catch
            {
                PRI_bClosed = true;
                Close();
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Both timers start with the form, so the killer caps its life at about 17 seconds
                // unless it is closed sooner.
                PRI_oTmTimeout.Start();
                PRI_oTmKiller.Start();
            }
            catch
            {
                PRI_bClosed = true;
                Close();
            }
        }

        private void TmTimeoutTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Stopped first so the timeout acts only once.
                PRI_oTmTimeout.Stop();

                // After 15 seconds without a correct entry, the same fade used for a wrong value
                // starts. If the success animation is already running, it is left to finish.
                if ((!PRI_oTmSuccess.Enabled) && (!PRI_bClosed))
                {
                    PRI_oTmFailure.Start();
                }
            }
            catch
            {
                PRI_bClosed = true;
                Close();                
            }
        }

        private void FrmDeactivate(object oSender, EventArgs oArgs)
        {
            try
            {
                // Clicking away while the form is not finishing stops every timer and closes it.
                // This also happens mid success animation, in which case the chosen tool is not
                // opened even though its flag is already set.
                if (!PRI_bClosed)
                {
                    if (PRI_oTmSuccess.Enabled)
                    {
                        PRI_oTmSuccess.Stop();
                    }

                    if (PRI_oTmTimeout.Enabled)
                    {
                        PRI_oTmTimeout.Stop();
                    }

                    if (PRI_oTmKiller.Enabled)
                    {
                        PRI_oTmKiller.Stop();
                    }

                    if (PRI_oTmFailure.Enabled)
                    {
                        PRI_oTmFailure.Stop();
                    }

                    Close();
                }
            }
            catch
            {
                PRI_bClosed = true;
                Close();
            }
        }

        private void TmKillerTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Whatever state the form is in, the killer stops all other timers and closes it.
                PRI_oTmKiller.Stop();

                if (PRI_oTmSuccess.Enabled)
                {
                    PRI_oTmSuccess.Stop();
                }

                if (PRI_oTmTimeout.Enabled)
                {
                    PRI_oTmTimeout.Stop();
                }

                if (PRI_oTmFailure.Enabled)
                {
                    PRI_oTmFailure.Stop();
                }

                Close();
            }
            catch
            {
                PRI_bClosed = true;
                Close();
            }
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // Ctrl+V is reported as handled, so pasting into the entry box is blocked and the
                // value has to be typed.
                if (oKeyData == (Keys.Control | Keys.V))
                {
                    return true;
                }

                // Escape closes the box at any stage, including during an animation.
                if (oKeyData == Keys.Escape)
                {
                    Close();
                    return true;
                }
                
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch
            {
                PRI_bClosed = true;
                Close();
                return true;
            }
        }

        private void TmFailureTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Each 1 ms tick lowers opacity by 0.025. Starting from full opacity, about 40
                // ticks pass before it drops below 0.025 and the form closes.
                Opacity -= 0.025;

                if (Opacity < 0.025)
                {
                    PRI_oTmFailure.Stop();

                    PRI_bClosed = true;
                    Close();
                }
            }
            catch
            {
                PRI_bClosed = true;
                Close();
            }
        }
    }
}
