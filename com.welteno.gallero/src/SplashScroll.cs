/*
 * Shows a borderless, always-on-top splash popup with the app name, build number and a scrolling
 * line of connection settings. The settings text comes from GetSomeData and AppendSomeData, which
 * the static methods can also build as multi-line text. The expected order is constructor, then
 * SetData, then ShowForm. SetData fills and sizes the text and starts the scroll timer, and
 * ShowForm starts the fade-in timer. TimerTick and the panel mouse handlers share PRI_bCantScroll,
 * PRI_bForward and PRI_iPrevX, so dragging the text sets the direction the timer then keeps
 * scrolling in. Escape, a left double-click or the hidden cancel button close the form.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using STOCKCHARTXLib;

namespace com.welteno.gallero
{
  [Serializable]
  public class SplashScroll : Popup
  {
    /// <summary>
    /// Set true on mouse down in the panel and false on mouse up; while true, TimerTick returns
    /// without moving the status text.
    /// </summary>
    private bool   PRI_bCantScroll;
    /// <summary>
    /// Last mouse X seen on the panel, used by PnlMouseMove to turn a drag into a pixel delta.
    /// </summary>
    private int    PRI_iPrevX;
    /// <summary>
    /// Scroll direction: false moves the status text one pixel left per tick, true one pixel right;
    /// set by the sign of the last nonzero drag delta.
    /// </summary>
    private bool   PRI_bForward;
    /// <summary>
    /// When true, Dispose unsubscribes Updater_OnStatus from Updater.OnStatus and clears the flag.
    /// </summary>
    private bool   PRI_bUpdateSub;
    /// <summary>
    /// Opacity added per fade-in tick; the constructor replaces this with 0.25.
    /// </summary>
    private double PRI_dOpacityIncrement = 0.2;

    /// <summary>
    /// Constructor
    /// </summary>
    public SplashScroll()
    {
      // Any failure is logged and not rethrown, so construction still completes.
      try
      {
        InitializeComponent();

        LoadIcons();       

        PRI_oTxtAppName.Text = "Welteno Trader Pro Version " + " " + AppMain.APP_VERSION;
        
        PRI_oTxtBuild.Text = "Build " + " " + AppMain.PUB_sBuild;

        // Starting from 0, four ticks of 0.25 reach full opacity, about 80 ms at the 20 ms
        // interval.
        PRI_dOpacityIncrement = 0.25;

        // Created outside InitializeComponent with no container, so it is not part of components;
        // Dispose disables it explicitly.
        PRI_oTmOpen = new Timer();
        PRI_oTmOpen.Interval = 20;
        PRI_oTmOpen.Tick += new System.EventHandler(this.TmOpenTick);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Show text at center
    /// </summary>
    private void SetCenter()
    {
      try
      {
        // Centers on the form: left = form width / 2 - control width / 2, e.g. 422 and 162 give
        // 211 - 81 = 130. SetWidth must run first so the widths match the measured text.
        int iWidth = PRI_oTxtAppName.Width;
        PRI_oTxtAppName.Left = (int)((this.Width / 2.0) - (iWidth / 2.0));

        iWidth = PRI_oTxtBuild.Width;
        PRI_oTxtBuild.Left = (int)((this.Width / 2.0) - (iWidth / 2.0));
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Calculare width
    /// </summary>
    /// <param name="oTxtBox"></param>
    private void SetWidth(TextBox oTxtBox)
    {
      try
      {
        /// Mesure the width of the text, so this is for the moving
        int iIndex = -1, iMaxLength = 0;
        // Picks the line with the most characters; on a tie the first one wins. With no lines,
        // iIndex stays -1 and the width is left unchanged.
        for(int i = 0 ; i < oTxtBox.Lines.Length; i++)
        {
          if(iMaxLength < oTxtBox.Lines[i].Length)
          {
            iMaxLength = oTxtBox.Lines[i].Length;
            iIndex     = i;
          }
        }
        if(iIndex == -1)
        {
          return;
        }

        // Measures only that line in the box's own font and truncates to whole pixels. The line
        // with the most characters is not always the widest when drawn.
        Graphics g = oTxtBox.CreateGraphics();
        oTxtBox.Width = (int)g.MeasureString(oTxtBox.Lines[iIndex], oTxtBox.Font).Width;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Prepare the space
    /// </summary>
    /// <param name="bNewLine"></param>
    public static void SetSpace(StringBuilder oText, bool bNewLine, bool b2Lines = false)
    {
      try
      {
        // Inline mode separates items with four spaces; newline mode uses one line break, or two
        // when b2Lines is set for gaps between sections.
        if(!bNewLine)
        {
          oText.Append("    ");
        }
        else
        {
          oText.Append(Environment.NewLine);

          if(b2Lines)
          {
            oText.Append(Environment.NewLine);
          }
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Get some blabla
    /// </summary>
    /// <param name="bNewLine"></param>
    /// <returns></returns>
    public static StringBuilder GetSomeData(bool bNewLine = false)
    {
      try
      {
        // The capacity of 2000 is only a starting size; the builder grows if the text is longer.
        StringBuilder oText = new StringBuilder(2000);

        // Each section is added only when the connection does not deny it, so the text may hold
        // orders, market data, both or neither.
        if(!AppMain.PUB_oOmneConn.DenyOrder)
        {
          oText.Append("[Orders] ");
          AppendSomeData(oText, ConfiguationSettings.ORD, bNewLine);
        }

        if(!AppMain.PUB_oOmneConn.DenyData)
        {
          SetSpace(oText, bNewLine, true);
          oText.Append("[Market Data] ");
          AppendSomeData(oText, ConfiguationSettings.MKT, bNewLine);
        }

        SetSpace(oText, bNewLine, true);
        oText.Append("Admin Socket: ");
        oText.Append(ConfiguationSettings.ADMIN_SOCKET + "@" + ConfiguationSettings.MKT.MML_DOMAIN_NAME);

        // The user message is included only in newline mode.
        if (bNewLine)
        {
          SetSpace(oText, bNewLine);
          oText.Append("User Msg: ");
          oText.Append(ConfiguationSettings.USER_MSG);
        }

        if (OmneConnDetails.LocalAddress != null)
        {
          SetSpace(oText, bNewLine);
          oText.Append("Local Address: ");
          oText.Append(OmneConnDetails.LocalAddress);
        }

        SetSpace(oText, bNewLine);
        oText.Append("Auto Log File: ");

        // A null or empty log name shows "not set"; otherwise the path is LOGPATH + name +
        // ".cur.txt".
        if (!string.IsNullOrEmpty(ConfiguationSettings.AUTO_LOG_FILE))
        {
          oText.Append(StringTable.LOGPATH + ConfiguationSettings.AUTO_LOG_FILE + ".cur.txt");
        }
        else
        {
          oText.Append("not set");
        }

        return oText;
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        // On any exception the caller gets an empty builder rather than partial text.
        return new StringBuilder();
      }
    }

    /// <summary>
    /// Append data
    /// </summary>
    /// <param name="oText"></param>
    /// <param name="oCfg"></param>
    /// <param name="bNewLine"></param>
    public static void AppendSomeData(StringBuilder oText, ConfiguationSettings oCfg, bool bNewLine)
    {
      try
      {
        // Every entry is preceded by SetSpace, so the first one is also separated from the section
        // header.
        SetSpace(oText, bNewLine);
        oText.Append("Order: ");
        oText.Append(oCfg.CONNECTPOINTORDERS);

        SetSpace(oText, bNewLine);
        oText.Append("Price: ");
        oText.Append(oCfg.CONNECTPOINTMARKETDATA);

        SetSpace(oText, bNewLine);
        oText.Append("RMS: ");
        oText.Append(oCfg.CONNECTPOINTRMS);

        SetSpace(oText, bNewLine);
        oText.Append("History: ");
        oText.Append(oCfg.CONNECTPOINTHISTORY);

        // These three entries appear only when their connect point is not null.
        if(oCfg.CONNECTPOINTEVT != null)
        {
          SetSpace(oText, bNewLine);
          oText.Append("EventTrade: ");
          oText.Append(oCfg.CONNECTPOINTEVT);
        }

        if(oCfg.CONNECTPOINTINDICATOR != null)
        {
          SetSpace(oText, bNewLine);
          oText.Append("Indicator: ");
          oText.Append(oCfg.CONNECTPOINTINDICATOR);
        }

        if(oCfg.CONNECTPOINTREP != null)
        {
          SetSpace(oText, bNewLine);
          oText.Append("Repository: ");
          oText.Append(oCfg.CONNECTPOINTREP);
        }

        SetSpace(oText, bNewLine);
        oText.Append("Admin: ");
        oText.Append(oCfg.ADMIN_CLIENT);
        
        SetSpace(oText, bNewLine);
        oText.Append("Device Timeout: ");

        // A timeout counted as empty by MainFrame.IsEmpty shows "default"; otherwise it shows the
        // value with "ms".
        if(!MainFrame.IsEmpty(oCfg.MML_DV_OPEN_TIMEOUT))
        {
          oText.Append(oCfg.MML_DV_OPEN_TIMEOUT);
          oText.Append("ms");
        }
        else
        {
          oText.Append("default");
        }

        SetSpace(oText, bNewLine);
        oText.Append("LBI Timeout: ");

        if(!MainFrame.IsEmpty(oCfg.MML_LBI_TIMEOUT))
        {
          oText.Append(oCfg.MML_LBI_TIMEOUT);
          oText.Append("ms");
        }
        else
        {
          oText.Append("default");
        }

        SetSpace(oText, bNewLine);
        oText.Append("Domain: ");
        oText.Append(oCfg.MML_DOMAIN_NAME);

        SetSpace(oText, bNewLine);
        oText.Append("Domain Server: ");
        oText.Append(oCfg.MML_DMN_SRVR_ADDR);     
        // This break is appended whatever bNewLine is, so even inline text spans several lines.
        // The status box is multiline, and SetWidth measures the longest line for that reason.
        oText.Append(Environment.NewLine);
        oText.Append("License Server: ");
        oText.Append(oCfg.MML_LIC_SRVR_ADDR);     

        SetSpace(oText, bNewLine);
        oText.Append("Location Broker: ");
        oText.Append(oCfg.MML_LOC_BROK_ADDR);

        SetSpace(oText, bNewLine);
        oText.Append("Logger: ");
        oText.Append(oCfg.MML_LOGGER_ADDR);   
        
        SetSpace(oText, bNewLine);
        oText.Append("Log Type: ");
        oText.Append(oCfg.MML_LOG_TYPE);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Set data
    /// </summary>
    public void SetData()
    {
      try
      {
        #region Allow ESC at any control

        // With KeyPreview and PRI_oBnEsc as CancelButton, Escape from any control clicks that
        // button, and BnEscClick closes the form.
        KeyPreview   = true;
        CancelButton = PRI_oBnEsc;

        #endregion

        // Uses inline mode, so each section runs along one scrolling line until the hard break
        // before the license server.
        PRI_oTxtStatus.Text = GetSomeData().ToString();

        SetWidth(PRI_oTxtStatus);
        SetWidth(PRI_oTxtAppName);
        SetWidth(PRI_oTxtBuild);

        /// Start it at the center
        SetCenter();

        /// Timer
        PRI_oTimer.Interval = 20;
        // Each call attaches another TimerTick handler, so calling SetData twice would move the
        // text two pixels per tick. The 20 ms interval replaces the designer's 25.
        PRI_oTimer.Tick += new System.EventHandler(this.TimerTick);
        PRI_oTimer.Start();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Show form
    /// </summary>
    public void ShowForm()
    {
      try
      {
        // Opacity is set to 0 before Show so the form appears invisible; TmOpenTick then raises
        // it.
        this.Opacity = 0;
        base.Show();
        PRI_oTmOpen.Start();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Load Icons
    /// </summary>
    protected void LoadIcons()
    {
      try
      {
        // Loads the background from an embedded resource by its manifest name. If no resource has
        // that name, the stream is null, the Bitmap constructor throws, and the panel keeps no
        // image after the error is logged.
        PRI_oPnlSplash.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Splash.Splash_Pro.png"));
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Dsipose the window
    /// </summary>
    /// <param name="bDisposing"></param>
    protected override void Dispose(bool bDisposing)
    {
      try
      {
        // Both timers are disabled before the controls are disposed, so no Tick runs against
        // disposed controls.
        if (PRI_bUpdateSub)
        {
          Updater.OnStatus -= new Action<string, bool>(Updater_OnStatus);
          PRI_bUpdateSub = false;
        }

        PRI_oTimer.Enabled   = false;
        PRI_oTmOpen.Enabled  = false;
        
        #region CODE - Generated

        if (bDisposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(bDisposing);

        #endregion
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
        // base.Dispose still runs when cleanup throws.
        base.Dispose(bDisposing);
      }
    }

    #region CODE : Generated

    private PanelWithBorder PRI_oPnlSplash;
    private AlphaText PRI_oTxtStatus;
    private AlphaText PRI_oTxtBuild;
    private AlphaText PRI_oTxtAppName;
    private System.Windows.Forms.Button PRI_oBnEsc;
    private System.Windows.Forms.Timer PRI_oTimer;
    private Timer PRI_oTmOpen;
    private IContainer components;
    private LinkLabelEx PRI_oLblUpdate;
    private AlphaText PRI_oLblMessage;
    private System.Windows.Forms.Label PRI_oLblBeta;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.PRI_oPnlSplash = new PanelWithBorder();
      this.PRI_oTxtAppName = new AlphaText();
      this.PRI_oLblMessage = new AlphaText();
      this.PRI_oLblBeta = new System.Windows.Forms.Label();
      this.PRI_oLblUpdate = new LinkLabelEx();
      this.PRI_oTxtBuild = new AlphaText();
      this.PRI_oTxtStatus = new AlphaText();
      this.PRI_oBnEsc = new System.Windows.Forms.Button();
      this.PRI_oTimer = new System.Windows.Forms.Timer(this.components);
      this.PRI_oPnlSplash.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oPnlSplash
      // 
      this.PRI_oPnlSplash.Angle = 90;
      this.PRI_oPnlSplash.BellShape = false;
      this.PRI_oPnlSplash.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlSplash.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oTxtAppName);
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oLblMessage);
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oLblBeta);
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oLblUpdate);
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oTxtBuild);
      this.PRI_oPnlSplash.Controls.Add(this.PRI_oTxtStatus);
      this.PRI_oPnlSplash.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oPnlSplash.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlSplash.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlSplash.Location = new System.Drawing.Point(0, 0);
      this.PRI_oPnlSplash.ManualRepaint = false;
      this.PRI_oPnlSplash.Name = "PRI_oPnlSplash";
      this.PRI_oPnlSplash.Size = new System.Drawing.Size(422, 268);
      this.PRI_oPnlSplash.TabIndex = 0;
      this.PRI_oPnlSplash.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlMouseDown);
      this.PRI_oPnlSplash.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PnlMouseMove);
      this.PRI_oPnlSplash.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PnlMouseUp);
      // 
      // PRI_oTxtAppName
      // 
      this.PRI_oTxtAppName.BackAlpha = 0;
      this.PRI_oTxtAppName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
      this.PRI_oTxtAppName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtAppName.ForeColor = System.Drawing.Color.Gainsboro;
      this.PRI_oTxtAppName.Location = new System.Drawing.Point(134, 208);
      this.PRI_oTxtAppName.Name = "PRI_oTxtAppName";
      this.PRI_oTxtAppName.ReadOnly = true;
      this.PRI_oTxtAppName.SelectAllOnEnter = false;
      this.PRI_oTxtAppName.Size = new System.Drawing.Size(162, 13);
      this.PRI_oTxtAppName.TabIndex = 0;
      this.PRI_oTxtAppName.TabStop = false;
      this.PRI_oTxtAppName.Text = "Welteno Trader Version 3.15.0.0";
      // 
      // PRI_oLblMessage
      // 
      this.PRI_oLblMessage.BackAlpha = 0;
      this.PRI_oLblMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
      this.PRI_oLblMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oLblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.PRI_oLblMessage.ForeColor = System.Drawing.Color.GreenYellow;
      this.PRI_oLblMessage.Location = new System.Drawing.Point(5, 179);
      this.PRI_oLblMessage.MinimumSize = new System.Drawing.Size(0, 16);
      this.PRI_oLblMessage.Name = "PRI_oLblMessage";
      this.PRI_oLblMessage.ReadOnly = true;
      this.PRI_oLblMessage.SelectAllOnEnter = false;
      this.PRI_oLblMessage.Size = new System.Drawing.Size(413, 16);
      this.PRI_oLblMessage.TabIndex = 12;
      this.PRI_oLblMessage.Visible = false;
      // 
      // PRI_oLblBeta
      // 
      this.PRI_oLblBeta.AutoSize = true;
      this.PRI_oLblBeta.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblBeta.Font = new System.Drawing.Font("Trebuchet MS", 5.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.PRI_oLblBeta.ForeColor = System.Drawing.Color.OrangeRed;
      this.PRI_oLblBeta.Location = new System.Drawing.Point(386, 202);
      this.PRI_oLblBeta.Name = "PRI_oLblBeta";
      this.PRI_oLblBeta.Size = new System.Drawing.Size(24, 9);
      this.PRI_oLblBeta.TabIndex = 11;
      this.PRI_oLblBeta.Text = "BETA!";
      this.PRI_oLblBeta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.PRI_oLblBeta.Visible = false;
      // 
      // PRI_oLblUpdate
      // 
      this.PRI_oLblUpdate.ActiveLinkColor = System.Drawing.Color.SandyBrown;
      this.PRI_oLblUpdate.AutoSize = true;
      this.PRI_oLblUpdate.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblUpdate.LinkColor = System.Drawing.Color.GreenYellow;
      this.PRI_oLblUpdate.Location = new System.Drawing.Point(296, 206);
      this.PRI_oLblUpdate.Name = "PRI_oLblUpdate";
      this.PRI_oLblUpdate.ShowFocusRect = true;
      this.PRI_oLblUpdate.Size = new System.Drawing.Size(100, 16);
      this.PRI_oLblUpdate.TabIndex = 10;
      this.PRI_oLblUpdate.TabStop = true;
      this.PRI_oLblUpdate.Text = "Check for updates";
      this.PRI_oLblUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.PRI_oLblUpdate.Visible = false;
      this.PRI_oLblUpdate.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblUpdateEnterPressed);
      this.PRI_oLblUpdate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblUpdateMouseUp);
      // 
      // PRI_oTxtBuild
      // 
      this.PRI_oTxtBuild.BackAlpha = 0;
      this.PRI_oTxtBuild.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
      this.PRI_oTxtBuild.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtBuild.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oTxtBuild.ForeColor = System.Drawing.Color.Gainsboro;
      this.PRI_oTxtBuild.Location = new System.Drawing.Point(188, 222);
      this.PRI_oTxtBuild.Name = "PRI_oTxtBuild";
      this.PRI_oTxtBuild.ReadOnly = true;
      this.PRI_oTxtBuild.SelectAllOnEnter = false;
      this.PRI_oTxtBuild.Size = new System.Drawing.Size(56, 13);
      this.PRI_oTxtBuild.TabIndex = 9;
      this.PRI_oTxtBuild.TabStop = false;
      this.PRI_oTxtBuild.Text = "Build 70107 ";
      // 
      // PRI_oTxtStatus
      // 
      this.PRI_oTxtStatus.BackAlpha = 0;
      this.PRI_oTxtStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
      this.PRI_oTxtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.PRI_oTxtStatus.ForeColor = System.Drawing.Color.Gainsboro;
      this.PRI_oTxtStatus.Location = new System.Drawing.Point(320, 235);
      this.PRI_oTxtStatus.MinimumSize = new System.Drawing.Size(0, 16);
      this.PRI_oTxtStatus.Multiline = true;
      this.PRI_oTxtStatus.Name = "PRI_oTxtStatus";
      this.PRI_oTxtStatus.ReadOnly = true;
      this.PRI_oTxtStatus.SelectAllOnEnter = false;
      this.PRI_oTxtStatus.Size = new System.Drawing.Size(344, 33);
      this.PRI_oTxtStatus.TabIndex = 0;
      this.PRI_oTxtStatus.TabStop = false;
      this.PRI_oTxtStatus.Text = "Order Connect Point : dd_simc. Market Connect Point : ggYY";
      // 
      // PRI_oBnEsc
      // 
      this.PRI_oBnEsc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnEsc.Location = new System.Drawing.Point(324, 30);
      this.PRI_oBnEsc.Name = "PRI_oBnEsc";
      this.PRI_oBnEsc.Size = new System.Drawing.Size(3, 3);
      this.PRI_oBnEsc.TabIndex = 12;
      this.PRI_oBnEsc.Click += new System.EventHandler(this.BnEscClick);
      // 
      // PRI_oTimer
      // 
      this.PRI_oTimer.Interval = 25;
      // 
      // SplashScroll
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(422, 268);
      this.Controls.Add(this.PRI_oPnlSplash);
      this.Controls.Add(this.PRI_oBnEsc);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.Name = "SplashScroll";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.TopMost = true;
      this.Load += new System.EventHandler(this.FrmLoad);
      this.PRI_oPnlSplash.ResumeLayout(false);
      this.PRI_oPnlSplash.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Display new information anytime
    /// </summary>
    /// <param name="sText"></param>
    public void UpdateSplashStatus(string sText)
    {
      try
      {
        // Replaces the scrolling text without calling SetWidth, so the box keeps its earlier
        // width. Update forces a repaint at once rather than waiting for the message loop.
        PRI_oTxtStatus.Text = sText;
        PRI_oPnlSplash.Update();
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    #endregion
    
    #region Events

    /// <summary>
    /// On form load
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void FrmLoad(object oSender, EventArgs oArgs)
    {
      try
      {
        // The self-update check starts only when a market-data repository connect point is
        // configured.
        if (!string.IsNullOrEmpty(ConfiguationSettings.MKT.CONNECTPOINTREP))
        {
          AppMain.CanSelfUpdate(true);
        }
        
        PRI_oPnlSplash.Update();
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// On Update status
    /// </summary>
    /// <param name="sMessage"></param>
    /// <param name="bFinished"></param>
    private void Updater_OnStatus(string sMessage, bool bFinished)
    {
      try
      {
        // The first message replaces empty text; later ones are appended after a space, so
        // messages build up on one line.
        if (PRI_oLblMessage.Text.Length == 0)
        {
          PRI_oLblMessage.Text = sMessage;
        }
        else
        {
          PRI_oLblMessage.AppendText(" " + sMessage);
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// On Button Cancel clicked
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void BnEscClick(object oSender, EventArgs oArgs)
    {
      try
      {
        // Stops the scroll timer before closing.
        if (PRI_oTimer.Enabled)
        {
          PRI_oTimer.Stop();
        }
        
        Close();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Update Status
    /// </summary>
    private void UpdateStatus()
    {
      try
      {
        // A null status leaves the label as it is; otherwise the label shows the status and
        // becomes visible.
        if (Updater.PUB_sStatus != null)
        {
          PRI_oLblMessage.Text = Updater.PUB_sStatus;
          PRI_oLblMessage.Visible = true;
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }
    
    /// <summary>
    /// On Timer Tick
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void TimerTick(object oSender, EventArgs oArgs)
    {
      try
      {
        // Scrolling pauses while a mouse button is held on the panel.
        if (PRI_bCantScroll)
        {
          return;
        }
       
        // Control the mouse is in the panel
        Point ptPanel = PRI_oPnlSplash.PointToClient(Control.MousePosition);
        // It also pauses while the pointer is inside a strip as wide as the panel at the height of
        // the status text, so the text holds still while the user is over it.
        Rectangle rtPanel = new Rectangle(0, PRI_oTxtStatus.Top, PRI_oPnlSplash.Width, PRI_oTxtStatus.Height);
        if (rtPanel.Contains(ptPanel))
        {
          return;
        }

        // Scroll it, go backward
        if (!PRI_bForward)
        {
          // One pixel per tick, about 50 pixels per second at a 20 ms interval.
          PRI_oTxtStatus.Left--;
        }
        // Scroll it, go forward
        else
        {
          PRI_oTxtStatus.Left++;
        }

        // Set back it a greater than the width to the initial position
        if (!PRI_bForward)
        {
          // Moving left, once the text is fully off the left edge it restarts at the form's right
          // edge. E.g. with width 344, Left -345 becomes 422. A drag past the right edge snaps it
          // back to that edge.
          if (PRI_oTxtStatus.Left < -PRI_oTxtStatus.Width)
          {
            PRI_oTxtStatus.Left = this.Width;
          }
          else if (PRI_oTxtStatus.Left > this.Width)
          {
            PRI_oTxtStatus.Left = this.Width;
          }
        }
        // Set back it a greater than the width to the initial position
        else
        {
          // Moving right, text past the right edge restarts at -Width so it slides in from the
          // left. Text fully off the left edge, after a drag, restarts at the right edge.
          if (PRI_oTxtStatus.Left < -PRI_oTxtStatus.Width)
          {
            PRI_oTxtStatus.Left = this.Width;
          }
          else if (PRI_oTxtStatus.Left > this.Width)
          {
            PRI_oTxtStatus.Left = -PRI_oTxtStatus.Width;
          }
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Panle mouse down
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void PnlMouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Any mouse down pauses scrolling until PnlMouseUp; a left double-click also closes the
        // form.
        PRI_bCantScroll = true;

        if(oArgs.Clicks == 2 && oArgs.Button == MouseButtons.Left)
        {
          // If the timer didn't stop, we have to stop it and close the splash
          if(PRI_oTimer.Enabled)
          {
            PRI_oTimer.Stop();
          }

          Close();
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Panel Mouse up
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void PnlMouseUp(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        PRI_bCantScroll = false;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Panle mouse move
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void PnlMouseMove(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // If move with left mouse button, simply update the position
        if(oArgs.Button == MouseButtons.Left)
        {
          // The delta is taken from the last X, e.g. previous 100 and now 94 give -6. The text
          // moves 6 pixels left and the direction becomes backward. A zero delta keeps the
          // direction.
          int iPos = oArgs.X - PRI_iPrevX;
          PRI_oTxtStatus.Left += iPos;
          PRI_iPrevX = oArgs.X;

          // Check if user move backward
          if(iPos < 0)
          {
            PRI_bForward = false;
          }
          // Chech if user move forward
          else if(iPos > 0)
          {
            PRI_bForward = true;
          }

          PRI_oTxtStatus.Update();
        }
        // Otherwise, only set it as previous, this is to simulate mouse move
        else
        {
          // Without a button, only the X is tracked, so the first drag step gives a small delta
          // and not a jump from a stale position.
          PRI_iPrevX = oArgs.X;
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Open timer
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void TmOpenTick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.Opacity += PRI_dOpacityIncrement;

        // Once opacity reaches 1, the timer stops, opacity is set to exactly 1, and the form is
        // activated so it takes focus only when fully visible.
        if(this.Opacity >= 1)
        {
          PRI_oTmOpen.Stop();
          this.Opacity = 1;
          this.Activate();
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }
    
    /// <summary>
    /// Check update
    /// </summary>
    private void CheckUpdate()
    {
      try
      {
        // If we're in the middle of update, pretend it's a full upgrade
        if(Updater.PUB_bChecking)
        {
          // While a check is already running, the label is cleared and the version is requested
          // again without touching AutoClose.
          PRI_oLblMessage.Text    = string.Empty;
          PRI_oLblMessage.Visible = true;
          Updater.RqGetVersion(false, false);
          return;
        }
        
        // AutoClose is off only while RqGetVersion runs; if that call throws, the catch skips the
        // reset and AutoClose stays false.
        AutoClose = false;
        PRI_oLblMessage.Text = string.Empty;
        PRI_oLblMessage.Visible = true;
        Updater.RqGetVersion(false, false);
        AutoClose = true;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// On LblUpdate enter pressed
    /// </summary>
    private void LblUpdateEnterPressed()
    {
      try
      {
        // Pressing Enter on the update link and releasing the mouse on it both lead to
        // CheckUpdate.
        CheckUpdate();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// On LblUpdate Mouse Up
    /// </summary>
    /// <param name="oSender"></param>
    /// <param name="oArgs"></param>
    private void LblUpdateMouseUp(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        CheckUpdate();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }
    #endregion
  }
}
