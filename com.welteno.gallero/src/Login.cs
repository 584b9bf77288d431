/*
 * A borderless login window that fades in and out and collects a user ID, password, system and
 * gateway. It validates them and then either relaunches another installed version or hands the
 * credentials to the connection object on the main frame's thread. One class serves three roles:
 * the plain orders login, a source login with its own recent list and a single source entry, and
 * an embedded market data pane that the orders form hosts as a child control and shows or hides
 * with Advanced. Recent logins feed the user box's autocomplete and refill password, system,
 * gateway and aggregation on a match. Choosing a system rebuilds the gateway list, and choosing a
 * gateway decides whether the aggregation toggle applies. The sub-form reaches back through Parent
 * for login, focus, tips and the parent's already-loaded systems and recent logins, and loads them
 * itself only when the parent's flags are not set.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using gallero.Properties;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;
#endregion

namespace com.welteno.gallero
{
/// <summary>
/// Login form for orders; when built with bAlternate it becomes the market data sub-form, hosted
/// inside the orders form with the orders form as its Parent.
/// </summary>
[Serializable]
public class Login : Phoenix
{
    #region Fields

    /// <summary>
    /// Owns the timers, tooltips, image list and context menus created in InitializeComponent;
    /// Dispose releases it only when disposing is true.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Sits at a negative location so it is never seen, but it is the form's CancelButton, so
    /// pressing Escape clicks it and runs BnCancelClick.
    /// </summary>
    private Button PRI_oBnCancel;
    /// <summary>
    /// Hidden legacy toolbar whose button click still runs doLogin; TraverseTabRev treats it as the
    /// step after the gateway when tabbing backwards.
    /// </summary>
    private ToolBar PRI_oTbBar;
    /// <summary>
    /// Cleared and refilled by LoadIcons, so the designer's image stream is replaced at
    /// construction.
    /// </summary>
    private ImageList PRI_oIm;
    private ToolBarButton PRI_oTbLogin;
    private Button PRI_oBnLogin;
    /// <summary>
    /// Right-click menu holding a single Cancel item, opened by ControlMouseDown and FrmMouseDown.
    /// </summary>
    private ContextMenuStripEx PRI_oMnuCxt;
    private ToolStripMenuItem PRI_oMnuCancel;
    private ComboBoxEx PRI_oCbSystem;
    private TextBoxEx PRI_oTxtUserId;
    /// <summary>
    /// Bordered outer box that frames the borderless inner password box; SetTextBox makes it pass
    /// focus on and removes it from the tab order.
    /// </summary>
    private TextBoxEx PRI_oTxtPasswordCover;
    private Label PRI_oLblPassword;
    private Label PRI_oLblSystem;
    private Label PRI_oLblUserId;
    private Label PRI_oLblOMNE;
    /// <summary>
    /// Error text written by SetMessage; in advanced mode, market data errors go to the sub-form's
    /// copy of this label instead.
    /// </summary>
    private LabelEx PRI_oLblFailed;
    /// <summary>
    /// Holds the inner password box and, until InitEye moves it, the eye link.
    /// </summary>
    private Panel PRI_oPnlPsswordCover;
    private TextBoxEx PRI_oTxtPassword;
    private PanelWithBorder PRI_oPnlTop1;
    private LinkLabelEx PRI_oLblSkipSettings;
    /// <summary>
    /// Link labelled Cancel; every path through it ends in ExitLogin.
    /// </summary>
    private LinkLabelEx PRI_oLblKill;
    /// <summary>
    /// Shows either a logging toggle or a support menu opener, chosen in the constructor from the
    /// automatic logging setting; the click handlers branch on its text.
    /// </summary>
    private LinkLabelEx PRI_oLblEnableLogging;
    private ToolTip PRI_oTip;
    /// <summary>
    /// Version menu filled by SetVersion; its item count decides whether the version link opens
    /// anything and whether the delete link may appear.
    /// </summary>
    private ContextMenuStripEx PRI_oCxtVersion;
    /// <summary>
    /// Text is the selected version's label and Tag is that version's install path, which doLogin
    /// and RunVersion compare with the startup path.
    /// </summary>
    private LinkLabelEx PRI_oLblVersion;
    /// <summary>
    /// Tag is true only while the selected version may be deleted, and collapsing Advanced reads it
    /// to decide whether to show the link again.
    /// </summary>
    private LinkLabelEx PRI_oLblDeleteVersion;
    private Label PRI_oLblGateway;
    private ComboBoxEx PRI_oCbGateway;
    /// <summary>
    /// Tag holds whether the current gateway supports aggregation, as a boxed bool; the Tab
    /// handlers and CbSystemOnVisibleChanged read it.
    /// </summary>
    private LinkLabelEx PRI_oLblAgg;
    /// <summary>
    /// Shown only in the sub-form, where it copies the orders pane's credentials into this pane.
    /// </summary>
    private LinkLabelEx PRI_oLblCopy;

    /// <summary>
    /// Each LinkedControl pairs an input with its label's vertical midpoint. They are created once,
    /// in SetLinkedControls, and the Tab handlers return false until then.
    /// </summary>
    private LinkedControl PRI_oUsr;
    private LinkedControl PRI_oPwd;
    private LinkedControl PRI_oSys;
    private LinkedControl PRI_oGwy;
    private Label label1;

    /// <summary>
    /// While true, closing the form does not exit the application. doLogin and doIndLogin set it
    /// before hiding the form, and EnableControls clears it again.
    /// </summary>
    private bool PRI_bDontExit;
    /// <summary>
    /// Set by a left button press on the top panel or error label, cleared on release;
    /// ControlMouseMove moves the window only while it is set.
    /// </summary>
    private bool PRI_bDragging;
    /// <summary>
    /// Cursor position relative to the dragged form's top-left corner, captured on mouse down so
    /// the grabbed point stays under the cursor.
    /// </summary>
    private Point PRI_oOffsetPoint;
    /// <summary>
    /// Working copy of the dragged form's bounds, moved in doMove and then assigned back to the
    /// form.
    /// </summary>
    private Rectangle PRI_oFormRect;
    /// <summary>
    /// Drag snapping distance in pixels. doMove resets its snap offset to zero on every move, so no
    /// snapping currently takes effect.
    /// </summary>
    private static int PRI_iStickGap = 10;

    /// <summary>
    /// True only when the constructor receives a source; many steps then skip system lists,
    /// gateways and the orders connection.
    /// </summary>
    private bool PRI_bIndLogin;
    /// <summary>
    /// Remember Me state; after login it decides whether the password boxes are kept, and it is
    /// passed on to the connection.
    /// </summary>
    private bool PRI_bRemember;
    /// <summary>
    /// True in the embedded market data sub-form; methods that must act on the orders form forward
    /// through Parent when it is set.
    /// </summary>
    private bool PRI_bAlternate;
    /// <summary>
    /// Aggregation toggle state; it only takes effect when the toggle is visible, as IsAggregated
    /// and doLogin check.
    /// </summary>
    private bool PRI_bAgg;
    /// <summary>
    /// Selective load flag, passed to the connection and to any relaunched version.
    /// </summary>
    private bool PRI_bSelAcc;

    private bool PRI_bActivateAdded;
    /// <summary>
    /// Key into SourceHandler.PUB_oSources; it is null for orders and market data logins.
    /// </summary>
    private string PRI_sSource;
    /// <summary>
    /// True while the password box holds a stored password the user has not edited; any edit, or a
    /// user or system change that no longer matches the saved login, clears it.
    /// </summary>
    private bool PRI_bSavedPwd;
    /// <summary>
    /// Set by any user edit to the password; restored passwords are written with the handler
    /// detached, so they leave it false. doLogin reads it to decide whether to wipe the boxes.
    /// </summary>
    private bool PRI_bPwdChanged;

    /// <summary>
    /// Keeps the Remember tip from reopening each time the password box is entered; every user ID
    /// change resets it.
    /// </summary>
    private bool PRI_bTipOnEnter;
    /// <summary>
    /// Filled by Updater.GetAvailableVersions and handed back to Updater.DeleteVersion.
    /// </summary>
    private string PRI_sUpdateVersion;

    /// <summary>
    /// Systems keyed by display name. The market data sub-form shares this instance with its parent
    /// when the parent has already loaded it.
    /// </summary>
    private KeyedCollectionEx<string, LoginSystem> PRI_oSystems;
    /// <summary>
    /// Gateway to select the next time the gateway list is rebuilt; CbSystemIndexChanged consumes
    /// it by setting it to null once it has been applied.
    /// </summary>
    private string PRI_sDefGateway;
    /// <summary>
    /// A null value means the default aggregation has already been applied once, or there was none.
    /// SetAgg sets it to null after its first use.
    /// </summary>
    private bool? PRI_bDefAgg;

    private ToolStrip PRI_oTbBar2;
    private ToolStripButton PRI_oTbnLogin2;
    private Panel PRI_oPnlTbBar2;
    /// <summary>
    /// Reveal-password link, moved inside the password box by InitEye.
    /// </summary>
    private LinkLabel PRI_oLblEye;
    private LinkLabelEx PRI_oLblSelAcc;

    /// <summary>
    /// Set by LoadSystems when the command line gives a user and system that exist in the list.
    /// OnLoad reads it and then clears it.
    /// </summary>
    private bool PRI_bFromCommandLine;

    /// <summary>
    /// Grey link colour for toggles that are off; public and static, so other code can use the same
    /// shade.
    /// </summary>
    public static Color PRI_oDisCol = Color.FromArgb(190, 190, 190);
    /// <summary>
    /// Link colour for toggles that are on.
    /// </summary>
    public static Color PRI_oEnCol = Color.Yellow;
    private Timer PRI_oTmOpen;
    /// <summary>
    /// Colour UnMarkPassword restores on the password link; MarkPassword uses gold instead.
    /// </summary>
    public static Color PRI_oTxtCol = Color.SandyBrown;
    
    private double PRI_dOpacityIncrement = .1;
    private double PRI_dOpacityDecrement = .08;
    private Point PRI_oFormOffsetPoint = Point.Empty;

    /// <summary>
    /// Allow Plug-ins state, meaningful in the sub-form; IsHost ignores it elsewhere.
    /// </summary>
    private bool PRI_bHost;
    /// <summary>
    /// Market data switched off in the sub-form; also suppresses the local gateway entry when
    /// gateways are listed.
    /// </summary>
    private bool PRI_bDenyData;
    /// <summary>
    /// Orders switched off in the orders form; validateInput then skips this pane's fields in
    /// advanced mode.
    /// </summary>
    private bool PRI_bDenyOrders;
    private Timer PRI_oTmClose;
    /// <summary>
    /// Set and cleared by SetAdvancedSettings; IsAdvancedOpen also requires the sub-form to be
    /// visible.
    /// </summary>
    private bool PRI_bAdvanced;
    /// <summary>
    /// Caption toggle whose text names the pane and its On or Off state; EnDisPnl1 never disables
    /// it, so a disabled pane can be turned back on.
    /// </summary>
    private LinkLabelEx PRI_oLblCxt;
    private LinkLabelEx PRI_oLblAdvanced;
    private LinkLabelEx PRI_oLblHost;
    private LinkLabelEx PRI_oLblDenyData;
    private LinkLabelEx PRI_oLblClient;
    /// <summary>
    /// Warning balloon for a user ID with a leading or trailing space; a non-null Tag means it is
    /// already showing.
    /// </summary>
    private ToolTip PRI_oBTip;
    private LinkLabelEx PRI_oLblWebApp;
    private LinkLabelEx PRI_oLblRemember;
    /// <summary>
    /// Balloon that suggests Remember Me once both fields are filled.
    /// </summary>
    private ToolTip PRI_oInfoTip;
    /// <summary>
    /// Market data sub-form. It is only created on the top-level orders form, never inside the
    /// sub-form.
    /// </summary>
    private Login PRI_oMktLogin;
    private ContextMenuStripEx PRI_oMnuSupport;
    private ToolStripMenuItem PRI_oMnuRqSupport;
    private ToolStripMenuItem PRI_oMnuLogFiles;
    /// <summary>
    /// When set, doLogin launches a fresh instance with all the entered values and exits this one.
    /// </summary>
    private bool PRI_bStartNew;

    /// <summary>
    /// These values follow the wtsapi32 notification API; WndProc's literal 0x2B1 equals
    /// WM_WTSSESSION_CHANGE, and the event codes 7 and 8 mark lock and unlock.
    /// </summary>
    private const int NOTIFY_FOR_ALL_SESSIONS = 1;
    private const int NOTIFY_FOR_THIS_SESSION = 0;
    private const int WM_WTSSESSION_CHANGE = 0x2B1;
    private const int SESSION_LOCK = 7;
    private const int SESSION_UNLOCK = 8;
    /// <summary>
    /// Mask applied by SetTextBox and restored when the eye is released.
    /// </summary>
    public const char PWD_CHAR = '●';

    /// <summary>
    /// Recent logins keyed by the token generateToken builds from a user ID; the constructor picks
    /// the source list or the orders list.
    /// </summary>
    private KeyedCollectionEx<string, Data<string, RecentLogins>> PRI_oRecent;
    /// <summary>
    /// Set to 1 once recent logins have loaded. The market data sub-form checks its parent's flag
    /// before loading them again itself.
    /// </summary>
    private int PRI_iGetRecentLogins;
    /// <summary>
    /// Set to 1 once systems have loaded, so the sub-form can reuse the parent's list and defaults
    /// instead of calling GetSystems a second time.
    /// </summary>
    private int PRI_iGetSystems;
    /// <summary>
    /// Defaults cached after GetSystems so the sub-form can copy them instead of calling it again.
    /// </summary>
    private string PRI_sDef_System;
    private string PRI_sDef_Gateway;
    private string PRI_sDef_OrdSystem;
    private string PRI_sDef_OrdGateway;
    #endregion

    #region Constructor and destructor

    /// <summary>
    /// Registered in the constructor and unregistered in FrmClosing; both calls catch
    /// DllNotFoundException.
    /// </summary>
    [DllImport("wtsapi32.dll")]
    private static extern bool WTSRegisterSessionNotification(IntPtr hWnd, int dwFlags);

    [DllImport("wtsapi32.dll")]
    private static extern bool WTSUnRegisterSessionNotification(IntPtr hWnd);

    #endregion

    #region Properties

    /// <summary>
    /// Lets callers outside this form keep a close from ending the application, through the same
    /// flag doLogin sets.
    /// </summary>
    public bool DontExit
    {
        get => PRI_bDontExit;
        set => PRI_bDontExit = value;
    }

    /// <summary>
    /// True in source login mode.
    /// </summary>
    public bool IndicatorLogin => PRI_bIndLogin;

    public string Source => PRI_sSource;

    /// <summary>
    /// ShowLogin assigns this after showing a reused window; doLogin reads it before any version
    /// relaunch.
    /// </summary>
    public bool StartNew
    {
        get => PRI_bStartNew;
        set => PRI_bStartNew = value;
    }
    
    #endregion


    #region Constructor and destructor

    /// <summary>
    /// sSource selects source login mode, which uses a separate recent list and starts with
    /// Remember on. bAlternate builds the embedded market data sub-form. Every failure in setup is
    /// logged rather than thrown, so the form may come up only partly initialized.
    /// </summary>
    public Login(string sSource = null, bool bAlternate = false, bool bStartNew = false)
    {
        try
        {
            // Source mode reads the source recent list and starts with Remember on, whatever the
            // application setting says.
            if (sSource != null)
            {
                PRI_sSource = sSource;
                PRI_oRecent = OmneConnDetails.PUB_oRecentLoginsInd;
                PRI_bIndLogin = true;
                PRI_bRemember = true;
            }
            else
            {
                // An orders login starts Remember from the application-wide setting, which OnLoad
                // may later override from the command line.
                PRI_oRecent = OmneConnDetails.PUB_oRecentLogins;
                PRI_bRemember = AppMain.PUB_bARemember;
            }

            // Must come before any control access below; until it runs, every control field is
            // null.
            InitializeComponent();

            // Must come after the mode branch above, because AssignSourceImage reads PRI_bIndLogin
            // and PRI_sSource to pick the splash.
            LoadIcons();
            PRI_bStartNew = bStartNew;
            // All toggles start grey, meaning off; the Set methods below recolour the ones that
            // are on.
            PRI_oLblKill.LinkColor = PRI_oDisCol;
            PRI_oLblHost.LinkColor = PRI_oDisCol;
            PRI_oLblEnableLogging.LinkColor = PRI_oDisCol;
            PRI_oLblVersion.LinkColor = PRI_oDisCol;
            PRI_oLblAgg.LinkColor = PRI_oDisCol;
            PRI_oLblSelAcc.LinkColor = PRI_oDisCol;

            // Places the web app link on the Remember row, right-aligned to the Cancel link's
            // right edge, which is the common right margin of the link column.
            PRI_oLblWebApp.Top = PRI_oLblRemember.Top;
            PRI_oLblWebApp.Left = PRI_oLblKill.Right - PRI_oLblWebApp.Width;
            // The market data sub-form is created only for a plain orders login. Without the
            // bAlternate check, each sub-form would build another sub-form without end.
            if (sSource == null && !bAlternate)
                InitMktLogin();
            // Centres the caption using the current form width; OnLoad centres it again after
            // layout.
            CenterCaption();

            // The form has no border, so this text is not drawn as a caption on the form itself.
            Text = " Welteno Trader Pro 17.109.0.0";

            // Makes the bordered outer box pass focus to the inner password box and applies the
            // mask character.
            SetTextBox(PRI_oTxtPasswordCover, PRI_oTxtPassword);

            // With automatic logging configured, the link opens a support menu;
            // LblEnableLoggingClick tells the two cases apart by this same text.
            if (ConfiguationSettings.IS_AUTO_LOG_SET)
            {
                PRI_oLblEnableLogging.Text = "Support";
                PRI_oLblEnableLogging.Visible = true;
                PRI_oTip.SetToolTip(PRI_oLblEnableLogging, "Get Support");
            }
            else
            {
                PRI_oLblEnableLogging.Text = "Log";
                PRI_oLblEnableLogging.Visible = true;
                PRI_oTip.SetToolTip(PRI_oLblEnableLogging, "Enable Connection Logging...");
            }

            // Assigned only here; nothing above reads it, and every call below branches on it.
            this.PRI_bAlternate = bAlternate;

            // These recolour and right-align the Remember and Skip links, then UnsetAdvanced hides
            // Advanced and moves both links up one row.
            SetRememberSettings();
            SetSkipSettings();
            UnsetAdvanced();
            if (!PRI_bAlternate)
            {
                // With bInit true, SetAdvancedSettings takes its collapse branch. This creates the
                // sub-form and hides it, leaving the form at its single-panel height.
                SetAdvancedSettings(true);
                SetEnableLogging();
                SetVersion();
            }
            else
            {
                // Turns off tab stops on links the sub-form shares with its parent, shows Copy and
                // Allow Plug-ins, and sets the caption to Market Data [On].
                SetAlternateSettings();
                    SetEnableLogging();
            }

            // Asks Windows for lock/unlock notices for this session only (flag 0). WndProc
            // repaints the inputs when one arrives. FrmClosing unregisters.
            // wtsapi32 is missing under Mono on Linux: there are no session notices there.
            try { WTSRegisterSessionNotification(Handle, 0); } catch (DllNotFoundException) { }

            // This is a one-shot handler that removes itself on first activation.
            // PRI_bActivateAdded tells Dispose whether it still needs to detach it.
            Activated += OnActivated;
            PRI_bActivateAdded = true;

            // Centers the logo horizontally and bottom-aligns it with the version link.
            PRI_oLblOMNE.Left = (int) (Width/2.0 - PRI_oLblOMNE.Width/2.0);
            PRI_oLblOMNE.Top = PRI_oLblVersion.Bottom - PRI_oLblOMNE.Height;

            // The panel is one pixel wider and taller than the login button, so the toolstrip's
            // edge is not clipped.
            PRI_oPnlTbBar2.Width = PRI_oTbnLogin2.Width + 1;
            PRI_oPnlTbBar2.Height += 1;
            PRI_oTbnLogin2.AutoToolTip = false;
            // Runs after the password box has its final size, because the eye takes its height and
            // right edge from that box.
            InitEye();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Moves the eye label into the password box itself, so it sits flush with the box's right edge
    /// and stretches to its full height.
    /// </summary>
    private void InitEye()
    {
        try
        {
            // Re-parenting makes the eye a child of the text box. With the designer sizes the box
            // sits at x 1 and is 160 wide, so Right is 161; minus the eye's 18 gives Left 143,
            // inside the box.
            PRI_oTxtPassword.Controls.Add(PRI_oLblEye);
            PRI_oLblEye.Height = PRI_oTxtPassword.Height;
            PRI_oLblEye.Left = PRI_oTxtPassword.Right - PRI_oLblEye.Width;
            PRI_oLblEye.ImageAlign = ContentAlignment.MiddleCenter;
            PRI_oLblEye.Top = 0;
            PRI_oLblEye.Cursor = Cursors.Default;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void OnActivated(object oSender, EventArgs oArgs)
    {
        try
        {
            // Unsubscribing inside the handler is what makes it run only once.
            Activated -= OnActivated;
            PRI_bActivateAdded = false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    

    /// <summary>
    /// Both steps depend on SetLinkedControls; PositionAgg returns early while PRI_oSys is still
    /// null.
    /// </summary>
    private void AlignLabelsOnce()
    {
        try
        {
            PositionAgg();
            PositionSelAcc();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Returns the vertical center in pixels. For example, Top 159 and Height 16 give 167.0. If the
    /// call throws, it falls back to Bottom.
    /// </summary>
    public static double GetMidPoint(Control oControl)
    {
        try
        {
            // Dividing by 2.0 keeps the half pixel, so an odd height yields a .5 midpoint.
            return oControl.Top + oControl.Height/2.0;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return oControl.Bottom;
        }
    }

    /// <summary>
    /// This runs only once. The second and later calls do nothing, because PRI_oUsr is no longer
    /// null. The password entry wraps both the inner box and its cover box and panel.
    /// </summary>
    private void SetLinkedControls()
    {
        try
        {
            if (PRI_oUsr == null)
            {
                // The user ID entry gets a bold font one point larger than the system picker's.
                PRI_oUsr = new LinkedControl(PRI_oTxtUserId,
                                             new Font(PRI_oCbSystem.Font.Name,
                                                      PRI_oCbSystem.Font.Size + 1,
                                                      FontStyle.Bold),
                                             GetMidPoint(PRI_oLblUserId), null);
                PRI_oPwd = new LinkedControl(PRI_oTxtPassword,
                                             PRI_oTxtPassword.Font,
                                             GetMidPoint(PRI_oLblPassword),
                                             null, PRI_oTxtPasswordCover, true, false,
                                             PRI_oPnlPsswordCover, PRI_oTxtPasswordCover);
                // The system and gateway entries take image index 1 from the list built in
                // LoadIcons, and the gateway entry reuses the system picker's font.
                PRI_oSys = new LinkedControl(PRI_oCbSystem, PRI_oCbSystem.Font, GetMidPoint(PRI_oLblSystem),
                                                 PRI_oIm.Images[1]);
                PRI_oGwy = new LinkedControl(PRI_oCbGateway, PRI_oCbSystem.Font, GetMidPoint(PRI_oLblGateway),
                                                 PRI_oIm.Images[1]);
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// WM_PARENTNOTIFY with a left button click: a click outside the focused input drops focus. An
    /// empty user or password box keeps focus, so the user can still type in it.
    /// </summary>
    protected override void WndProc(ref Message oMsg)
    {
        try
        {
            switch (oMsg.Msg)
            {
                case 0x0210:

                    // ToInt32 compares the whole WParam, so only a value that is exactly
                    // WM_LBUTTONDOWN matches.
                    if (oMsg.WParam.ToInt32() == (int)0x201 /*WM_LBUTTONDOWN*/)
                    {
                        var ctrl = ActiveControl;
                        //see if the click was outside of the bounds of the input
                        if (ctrl?.ClientRectangle.Contains(ctrl.PointToClient(Control.MousePosition)) == false)
                        {
                            if (ctrl == PRI_oTxtUserId && PRI_oTxtUserId.Text.Length == 0)
                            {
                                // Returning here skips base.WndProc for this message.
                                return;
                            }
                            if (ctrl == PRI_oTxtPassword && PRI_oTxtPassword.Text.Length == 0)
                            {
                                return;
                            }
                            // Clearing ActiveControl raises Leave on the focused box, which hides
                            // the space warning or the Remember tip.
                            this.ActiveControl = null;
                        }
                    }

                    break;
                // WM_WTSSESSION_CHANGE: on lock or unlock, the repaint is posted with BeginInvoke
                // instead of being drawn inside the message handler.
                case 0x2B1:
                    {
                        // For this message the session event code arrives in WParam, even though
                        // the variable is named lParam.
                        int lParam = oMsg.WParam.ToInt32();
                        // WTS_SESSION_CHANGE
                        if (lParam == SESSION_LOCK || lParam == SESSION_UNLOCK)
                        {
                            BeginInvoke(new MethodInvoker(DoRefresh));
                        }
                    }
                    break;
            }
            // Every other message, and these two once handled, still reach the base form.
            base.WndProc(ref oMsg);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Called through BeginInvoke after a session lock or unlock; it repaints the two text boxes
    /// and then the whole form.
    /// </summary>
    private void DoRefresh()
    {
        try
        {
            PRI_oTxtPassword.Refresh();
            PRI_oTxtUserId.Refresh();
            Refresh();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    /// <summary>
    /// Only in source login mode, and only for a known source. Uses the source's own image when it
    /// has one, otherwise the built-in source splash. It returns false when none of this applies,
    /// so LoadIcons uses the standard splash.
    /// </summary>
    private bool AssignSourceImage()
    {
        try
        {
            if (!PRI_bIndLogin) return false;

            // An unknown source key falls back to the standard splash in LoadIcons.
            if (!SourceHandler.PUB_oSources.ContainsKey(PRI_sSource))
                return false;

            SourceData lSource = SourceHandler.PUB_oSources[PRI_sSource];
            if (lSource.Login != null)
                PRI_oPnlTop1.BackgroundImage = lSource.Login;
            else
                PRI_oPnlTop1.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly
                    .GetManifestResourceStream(
                        "gallero.src.com.welteno.gallero.Images.Splash.Splash_Login_Ind.png"));
            return true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }
    
    protected void LoadIcons()
    {
        try
        {
            // Runs before the image list is rebuilt, so the splash is chosen even if the icon
            // loading below throws.
            if (!AssignSourceImage())
                PRI_oPnlTop1.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly
                    .GetManifestResourceStream(
                        "gallero.src.com.welteno.gallero.Images.Splash.Splash_Login_Pro.png"));
            // The order here is fixed. Index 0 is the login icon and index 1 is the down arrow
            // that SetLinkedControls passes for the system and gateway pickers.
            PRI_oIm.Images.Clear();
            PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly
                                                .GetManifestResourceStream(
                                                    "gallero.src.com.welteno.gallero.Resources.login.ico")));
            PRI_oIm.Images.Add(new Bitmap(AppMain.PUB_oAssembly
                                                  .GetManifestResourceStream(
                                                      "gallero.src.com.welteno.gallero.Images.General.PNG.arrow_down.png")));
            // Window icon; SetIcon loads the same resource again.
            Icon = new Icon(AppMain.PUB_oAssembly 
                                    .GetManifestResourceStream(
                                        "gallero.src.com.welteno.gallero.Resources.app_icon.ico"));
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Detaches the Activated handler if it never fired. If base.Dispose throws, the catch calls it
    /// a second time.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            try
            {
                if (PRI_bActivateAdded)
                {
                    Activated -= OnActivated;
                }
            }
            catch
            {
            }
            // Frees the container and everything created with it: timers, tooltips, image list and
            // menus.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Builds every control, wires their events and places them at fixed pixel coordinates inside
    /// SuspendLayout and ResumeLayout, so layout runs once at the end. The borderless password box
    /// sits in a panel over the bordered cover box, the eye starts as the panel's child until
    /// InitEye moves it, both timers tick every 20 ms, and the version and support menus are filled
    /// or shown later by the methods below.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var componentResourceManager = new ComponentResourceManager(typeof(Login));
        this.PRI_oBnCancel = new Button();
        this.PRI_oTbBar = new ToolBar();
        this.PRI_oTbLogin = new ToolBarButton();
        this.PRI_oIm = new ImageList(this.components);
        this.PRI_oBnLogin = new Button();
        this.PRI_oTmOpen = new Timer(this.components);
        this.PRI_oTmClose = new Timer(this.components);
        this.PRI_oMnuCxt = new ContextMenuStripEx(this.components);
        this.PRI_oMnuCancel = new ToolStripMenuItem();
        this.PRI_oCbSystem = new ComboBoxEx();
        this.PRI_oTxtUserId = new TextBoxEx();
        this.PRI_oTxtPasswordCover = new TextBoxEx();
        this.PRI_oLblPassword = new Label();
        this.PRI_oLblSystem = new Label();
        this.PRI_oLblUserId = new Label();
        this.PRI_oLblOMNE = new Label();
        this.PRI_oLblFailed = new LabelEx();
        this.PRI_oPnlPsswordCover = new Panel();
        this.PRI_oTxtPassword = new TextBoxEx();
        this.PRI_oLblEye = new LinkLabel();
        this.PRI_oPnlTop1 = new PanelWithBorder();
        this.PRI_oLblCopy = new LinkLabelEx();
        PRI_oLblSelAcc = new LinkLabelEx();
        label1 = new Label();
        PRI_oLblGateway = new Label();
        PRI_oCbGateway = new ComboBoxEx();
        PRI_oLblClient = new LinkLabelEx();
        PRI_oLblDenyData = new LinkLabelEx();
        PRI_oLblCxt = new LinkLabelEx();
        PRI_oLblAgg = new LinkLabelEx();
        PRI_oLblHost = new LinkLabelEx();
        PRI_oLblWebApp = new LinkLabelEx();
        PRI_oLblEnableLogging = new LinkLabelEx();
        PRI_oLblSkipSettings = new LinkLabelEx();
        PRI_oLblKill = new LinkLabelEx();
        PRI_oTip = new ToolTip(components);
        PRI_oLblVersion = new LinkLabelEx();
        PRI_oLblDeleteVersion = new LinkLabelEx();
        PRI_oCxtVersion = new ContextMenuStripEx(components);
        PRI_oLblAdvanced = new LinkLabelEx();
        PRI_oBTip = new ToolTip(components);
        PRI_oInfoTip = new ToolTip(components);
        PRI_oTbBar2 = new ToolStrip();
        PRI_oTbnLogin2 = new ToolStripButton();
        PRI_oPnlTbBar2 = new Panel();
        PRI_oLblRemember = new LinkLabelEx();
        PRI_oMnuSupport = new ContextMenuStripEx(components);
        PRI_oMnuRqSupport = new ToolStripMenuItem();
        PRI_oMnuLogFiles = new ToolStripMenuItem();
        this.PRI_oMnuCxt.SuspendLayout();
        this.PRI_oPnlPsswordCover.SuspendLayout();
        this.PRI_oPnlTop1.SuspendLayout();
        this.PRI_oTbBar2.SuspendLayout();
        this.PRI_oPnlTbBar2.SuspendLayout();
        this.PRI_oMnuSupport.SuspendLayout();
        this.SuspendLayout();
        // 
        // PRI_oBnCancel
        // 
        this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
        this.PRI_oBnCancel.FlatStyle = FlatStyle.System;
        this.PRI_oBnCancel.Font = new Font("Trebuchet MS", 8.25f);
        this.PRI_oBnCancel.Location = new Point(-114, -334);
        this.PRI_oBnCancel.Name = "PRI_oBnCancel";
        this.PRI_oBnCancel.Size = new Size(70, 24);
        this.PRI_oBnCancel.TabIndex = 4;
        this.PRI_oBnCancel.TabStop = false;
        this.PRI_oBnCancel.Text = "&Cancel";
        this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
        // 
        // PRI_oTbBar
        // 
        this.PRI_oTbBar.Appearance = ToolBarAppearance.Flat;
        this.PRI_oTbBar.Buttons.AddRange(
                                         new ToolBarButton[]
                                         {
                                             this.PRI_oTbLogin
                                         });
        this.PRI_oTbBar.Divider = false;
        this.PRI_oTbBar.Dock = DockStyle.None;
        this.PRI_oTbBar.DropDownArrows = true;
        this.PRI_oTbBar.ImageList = this.PRI_oIm;
        this.PRI_oTbBar.Location = new Point(313, 174);
        this.PRI_oTbBar.Name = "PRI_oTbBar";
        this.PRI_oTbBar.ShowToolTips = true;
        this.PRI_oTbBar.Size = new Size(70, 26);
        this.PRI_oTbBar.TabIndex = 2;
        this.PRI_oTbBar.TabStop = true;
        this.PRI_oTbBar.TextAlign = ToolBarTextAlign.Right;
        this.PRI_oTbBar.Visible = false;
        this.PRI_oTbBar.ButtonClick += new ToolBarButtonClickEventHandler(this.TbButtonClick);
        // 
        // PRI_oTbLogin
        // 
        this.PRI_oTbLogin.ImageIndex = 0;
        this.PRI_oTbLogin.Name = "PRI_oTbLogin";
        // 
        // PRI_oIm
        // 
        this.PRI_oIm.ImageStream = ((ImageListStreamer) (componentResourceManager.GetObject("PRI_oIm.ImageStream")));
        this.PRI_oIm.TransparentColor = Color.Transparent;
        this.PRI_oIm.Images.SetKeyName(0, "");
        this.PRI_oIm.Images.SetKeyName(1, "gear.png");
        // 
        // PRI_oBnLogin
        // 
        this.PRI_oBnLogin.FlatStyle = FlatStyle.System;
        this.PRI_oBnLogin.Location = new Point(-2, 172);
        this.PRI_oBnLogin.Name = "PRI_oBnLogin";
        this.PRI_oBnLogin.Size = new Size(68, 24);
        this.PRI_oBnLogin.TabIndex = 1;
        this.PRI_oBnLogin.TabStop = false;
        this.PRI_oBnLogin.Text = "&Login";
        this.PRI_oBnLogin.Click += new EventHandler(this.BnLoginClick);
        // 
        // PRI_oTmOpen
        // 
        this.PRI_oTmOpen.Interval = 20;
        this.PRI_oTmOpen.Tick += new EventHandler(this.TmOpenTick);
        // 
        // PRI_oTmClose
        // 
        this.PRI_oTmClose.Interval = 20;
        this.PRI_oTmClose.Tick += new EventHandler(this.TmCloseTick);
        // 
        // PRI_oMnuCxt
        // 
        this.PRI_oMnuCxt.Items.AddRange(
                                        new ToolStripItem[]
                                        {
                                            this.PRI_oMnuCancel
                                        });
        this.PRI_oMnuCxt.Name = "PRI_oMnuCxt";
        this.PRI_oMnuCxt.Size = new Size(111, 26);
        // 
        // PRI_oMnuCancel
        // 
        this.PRI_oMnuCancel.Name = "PRI_oMnuCancel";
        this.PRI_oMnuCancel.Size = new Size(110, 22);
        this.PRI_oMnuCancel.Text = "Cancel";
        this.PRI_oMnuCancel.Click += new EventHandler(this.MnuCancelClick);
        // 
        // PRI_oCbSystem
        // 
        this.PRI_oCbSystem.AutoDropDown = true;
        this.PRI_oCbSystem.BackColor = SystemColors.Window;
        this.PRI_oCbSystem.DropDownStyle = ComboBoxStyle.DropDownList;
        this.PRI_oCbSystem.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oCbSystem.IsNullable = false;
        this.PRI_oCbSystem.Location = new Point(123, 199);
        this.PRI_oCbSystem.MaxDropDownItems = 16;
        this.PRI_oCbSystem.Name = "PRI_oCbSystem";
        this.PRI_oCbSystem.Size = new Size(168, 24);
        this.PRI_oCbSystem.TabIndex = 5;
        this.PRI_oCbSystem.SelectedIndexChanged += new EventHandler(this.CbSystemIndexChanged);
        this.PRI_oCbSystem.SelectionChangeCommitted += new EventHandler(this.CbSystemCommitted);
        this.PRI_oCbSystem.VisibleChanged += new EventHandler(this.CbSystemVisibleChanged);
        // 
        // PRI_oTxtUserId
        // 
        this.PRI_oTxtUserId.AntiAlias = true;
        this.PRI_oTxtUserId.BackColor = SystemColors.Window;
        this.PRI_oTxtUserId.Cursor = Cursors.IBeam;
        this.PRI_oTxtUserId.DoubleFormat = null;
        this.PRI_oTxtUserId.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oTxtUserId.ForeColor = Color.SandyBrown;
        this.PRI_oTxtUserId.Hint = null;
        this.PRI_oTxtUserId.IsNegative = false;
        this.PRI_oTxtUserId.IsNumber = false;
        this.PRI_oTxtUserId.IsReal = false;
        this.PRI_oTxtUserId.Location = new Point(124, 157);
        this.PRI_oTxtUserId.Name = "PRI_oTxtUserId";
        this.PRI_oTxtUserId.SelectAllOnEnter = true;
        this.PRI_oTxtUserId.Size = new Size(166, 20);
        this.PRI_oTxtUserId.TabIndex = 0;
        this.PRI_oTxtUserId.TextChanged += new EventHandler(this.TxtUserIdTextChanged);
        this.PRI_oTxtUserId.Enter += new EventHandler(this.TxtUserIdEnter);
        this.PRI_oTxtUserId.Leave += new EventHandler(this.TxtUserIdLeave);
        this.PRI_oTxtUserId.PreviewKeyDown += new PreviewKeyDownEventHandler(this.TxtPreviewKeyDown);
        // 
        // PRI_oTxtPasswordCover
        // 
        this.PRI_oTxtPasswordCover.AntiAlias = false;
        this.PRI_oTxtPasswordCover.BackColor = Color.WhiteSmoke;
        this.PRI_oTxtPasswordCover.DoubleFormat = null;
        this.PRI_oTxtPasswordCover.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oTxtPasswordCover.Hint = null;
        this.PRI_oTxtPasswordCover.IsNegative = false;
        this.PRI_oTxtPasswordCover.IsNumber = false;
        this.PRI_oTxtPasswordCover.IsReal = false;
        this.PRI_oTxtPasswordCover.Location = new Point(124, 179);
        this.PRI_oTxtPasswordCover.Name = "PRI_oTxtPasswordCover";
        this.PRI_oTxtPasswordCover.PasswordChar = '\u0098';
        this.PRI_oTxtPasswordCover.SelectAllOnEnter = true;
        this.PRI_oTxtPasswordCover.Size = new Size(166, 20);
        this.PRI_oTxtPasswordCover.TabIndex = 3;
        // 
        // PRI_oLblPassword
        // 
        this.PRI_oLblPassword.BackColor = Color.Transparent;
        this.PRI_oLblPassword.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oLblPassword.ForeColor = Color.GreenYellow;
        this.PRI_oLblPassword.Location = new Point(41, 181);
        this.PRI_oLblPassword.Name = "PRI_oLblPassword";
        this.PRI_oLblPassword.Size = new Size(77, 16);
        this.PRI_oLblPassword.TabIndex = 3;
        this.PRI_oLblPassword.Text = "Password";
        this.PRI_oLblPassword.TextAlign = ContentAlignment.MiddleRight;
        this.PRI_oLblPassword.MouseDown += new MouseEventHandler(this.FrmMouseDown);
        // 
        // PRI_oLblSystem
        // 
        this.PRI_oLblSystem.BackColor = Color.Transparent;
        this.PRI_oLblSystem.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oLblSystem.ForeColor = Color.GreenYellow;
        this.PRI_oLblSystem.Location = new Point(47, 203);
        this.PRI_oLblSystem.Name = "PRI_oLblSystem";
        this.PRI_oLblSystem.Size = new Size(71, 16);
        this.PRI_oLblSystem.TabIndex = 5;
        this.PRI_oLblSystem.Text = "System";
        this.PRI_oLblSystem.TextAlign = ContentAlignment.MiddleRight;
        this.PRI_oLblSystem.MouseDown += new MouseEventHandler(this.FrmMouseDown);
        // 
        // PRI_oLblUserId
        // 
        this.PRI_oLblUserId.BackColor = Color.Transparent;
        this.PRI_oLblUserId.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oLblUserId.ForeColor = Color.GreenYellow;
        this.PRI_oLblUserId.Location = new Point(44, 159);
        this.PRI_oLblUserId.Name = "PRI_oLblUserId";
        this.PRI_oLblUserId.Size = new Size(74, 16);
        this.PRI_oLblUserId.TabIndex = 2;
        this.PRI_oLblUserId.Text = "User ID";
        this.PRI_oLblUserId.TextAlign = ContentAlignment.MiddleRight;
        this.PRI_oLblUserId.MouseDown += new MouseEventHandler(this.FrmMouseDown);
        // 
        // PRI_oLblOMNE
        // 
        this.PRI_oLblOMNE.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
        this.PRI_oLblOMNE.BackColor = Color.Transparent;
        this.PRI_oLblOMNE.Cursor = Cursors.Hand;
        this.PRI_oLblOMNE.Image = global::gallero.Properties.Resources.pbo_small;
        this.PRI_oLblOMNE.Location = new Point(156, 253);
        this.PRI_oLblOMNE.Name = "PRI_oLblOMNE";
        this.PRI_oLblOMNE.Size = new Size(110, 11);
        this.PRI_oLblOMNE.TabIndex = 6;
        this.PRI_oLblOMNE.Click += new EventHandler(this.LblOMNEClick);
        this.PRI_oLblOMNE.MouseDown += new MouseEventHandler(this.FrmMouseDown);
        // 
        // PRI_oLblFailed
        // 
        this.PRI_oLblFailed.BackColor = Color.Transparent;
        this.PRI_oLblFailed.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oLblFailed.ForeColor = Color.Tomato;
        this.PRI_oLblFailed.Location = new Point(316, 158);
        this.PRI_oLblFailed.Name = "PRI_oLblFailed";
        this.PRI_oLblFailed.Size = new Size(92, 76);
        this.PRI_oLblFailed.TabIndex = 8;
        this.PRI_oLblFailed.TextAlign = ContentAlignment.TopCenter;
        this.PRI_oLblFailed.UseMnemonic = false;
        this.PRI_oLblFailed.Visible = false;
        this.PRI_oLblFailed.MouseDown += new MouseEventHandler(this.ControlMouseDown);
        this.PRI_oLblFailed.MouseMove += new MouseEventHandler(this.ControlMouseMove);
        this.PRI_oLblFailed.MouseUp += new MouseEventHandler(this.ControlMouseUp);
        // 
        // PRI_oPnlPsswordCover
        // 
        this.PRI_oPnlPsswordCover.BackColor = Color.Transparent;
        this.PRI_oPnlPsswordCover.Controls.Add(this.PRI_oTxtPassword);
        this.PRI_oPnlPsswordCover.Controls.Add(this.PRI_oLblEye);
        this.PRI_oPnlPsswordCover.Location = new Point(125, 181);
        this.PRI_oPnlPsswordCover.Name = "PRI_oPnlPsswordCover";
        this.PRI_oPnlPsswordCover.Size = new Size(162, 16);
        this.PRI_oPnlPsswordCover.TabIndex = 3;
        // 
        // PRI_oTxtPassword
        // 
        this.PRI_oTxtPassword.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                          | AnchorStyles.Left)
                                                         | AnchorStyles.Right)));
        this.PRI_oTxtPassword.AntiAlias = false;
        this.PRI_oTxtPassword.BackColor = Color.WhiteSmoke;
        this.PRI_oTxtPassword.BorderStyle = BorderStyle.None;
        this.PRI_oTxtPassword.DoubleFormat = null;
        this.PRI_oTxtPassword.Font = new Font("Trebuchet MS", 11.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oTxtPassword.Hint = null;
        this.PRI_oTxtPassword.IsNegative = false;
        this.PRI_oTxtPassword.IsNumber = false;
        this.PRI_oTxtPassword.IsReal = false;
        this.PRI_oTxtPassword.Location = new Point(1, -3);
        this.PRI_oTxtPassword.Name = "PRI_oTxtPassword";
        this.PRI_oTxtPassword.PasswordChar = '●';
        this.PRI_oTxtPassword.SelectAllOnEnter = true;
        this.PRI_oTxtPassword.Size = new Size(160, 18);
        this.PRI_oTxtPassword.TabIndex = 3;
        this.PRI_oTxtPassword.EnabledChanged += new EventHandler(this.TxtPwdEnabledChanged);
        this.PRI_oTxtPassword.TextChanged += new EventHandler(this.TxtPwdTextChanged);
        this.PRI_oTxtPassword.Enter += new EventHandler(this.TxtPwdEnter);
        this.PRI_oTxtPassword.Leave += new EventHandler(this.TxtPwdLeave);
        // 
        // PRI_oLblEye
        // 
        this.PRI_oLblEye.BackColor = Color.Transparent;
        this.PRI_oLblEye.Image = ((Image) (componentResourceManager.GetObject("PRI_oLblEye.Image")));
        this.PRI_oLblEye.Location = new Point(144, 0);
        this.PRI_oLblEye.Name = "PRI_oLblEye";
        this.PRI_oLblEye.Size = new Size(18, 17);
        this.PRI_oLblEye.TabIndex = 4;
        this.PRI_oLblEye.MouseDown += new MouseEventHandler(this.LblEyeMouseDown);
        this.PRI_oLblEye.MouseEnter += new EventHandler(this.LblEyeMouseEnter);
        this.PRI_oLblEye.MouseLeave += new EventHandler(this.LblEyeMouseLeave);
        this.PRI_oLblEye.MouseUp += new MouseEventHandler(this.LblEyeMouseUp);
        // 
        // PRI_oPnlTop1
        // 
        this.PRI_oPnlTop1.Angle = 90;
        this.PRI_oPnlTop1.BackColor = Color.Transparent;
        this.PRI_oPnlTop1.BellShape = false;
        this.PRI_oPnlTop1.BorderColor = Color.Empty;
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblCopy);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblSelAcc);
        this.PRI_oPnlTop1.Controls.Add(this.label1);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oTxtUserId);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblGateway);
        this.PRI_oPnlTop1.Controls.Add(PRI_oCbGateway);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oPnlPsswordCover);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblUserId);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblSystem);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblPassword);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oTxtPasswordCover);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oCbSystem);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblClient);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblDenyData);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblCxt);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblAgg);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblFailed);
        this.PRI_oPnlTop1.Controls.Add(this.PRI_oLblOMNE);
        this.PRI_oPnlTop1.Controls.Add(PRI_oLblHost);
        this.PRI_oPnlTop1.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
        this.PRI_oPnlTop1.ForeColor = SystemColors.ControlText;
        this.PRI_oPnlTop1.GradientColor1 = Color.Empty;
        this.PRI_oPnlTop1.GradientColor2 = Color.Empty;
        this.PRI_oPnlTop1.Location = new Point(0, 0);
        this.PRI_oPnlTop1.ManualRepaint = false;
        this.PRI_oPnlTop1.Name = "PRI_oPnlTop1";
        this.PRI_oPnlTop1.Size = new Size(422, 270);
        this.PRI_oPnlTop1.TabIndex = 0;
        this.PRI_oPnlTop1.MouseDown += new MouseEventHandler(this.ControlMouseDown);
        this.PRI_oPnlTop1.MouseMove += new MouseEventHandler(this.ControlMouseMove);
        this.PRI_oPnlTop1.MouseUp += new MouseEventHandler(this.ControlMouseUp);
        // 
        // PRI_oLblCopy
        // 
        this.PRI_oLblCopy.ActiveLinkColor = Color.Yellow;
        this.PRI_oLblCopy.AutoSize = true;
        this.PRI_oLblCopy.BackColor = Color.Transparent;
        this.PRI_oLblCopy.Cursor = Cursors.Hand;
        this.PRI_oLblCopy.Font = new Font("Trebuchet MS", 12f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.PRI_oLblCopy.LinkArea = new LinkArea(0, 4);
        this.PRI_oLblCopy.LinkBehavior = LinkBehavior.NeverUnderline;
        this.PRI_oLblCopy.LinkColor = Color.DarkGray;
        this.PRI_oLblCopy.Location = new Point(3, 138);
        this.PRI_oLblCopy.Name = "PRI_oLblCopy";
        this.PRI_oLblCopy.Padding = new Padding(2, 0, 0, 2);
        this.PRI_oLblCopy.ShowFocusRect = true;
        this.PRI_oLblCopy.Size = new Size(35, 24);
        this.PRI_oLblCopy.TabIndex = 0;
        this.PRI_oLblCopy.TabStop = true;
        this.PRI_oLblCopy.Text = "=   ";
        this.PRI_oLblCopy.TextAlign = ContentAlignment.MiddleCenter;
        this.PRI_oTip.SetToolTip(this.PRI_oLblCopy, "Set as the same as Orders");
        this.PRI_oLblCopy.Visible = false;
        this.PRI_oLblCopy.OnEnterPressed += new MethodInvoker(this.LblCopyEnterPressed);
        this.PRI_oLblCopy.Click += new EventHandler(this.LblCopyClick);
        // 
        // PRI_oLblSelAcc
        // 
        PRI_oLblSelAcc.ActiveLinkColor = Color.Yellow;
        PRI_oLblSelAcc.AutoSize = true;
        PRI_oLblSelAcc.BackColor = Color.Transparent;
        PRI_oLblSelAcc.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        PRI_oLblSelAcc.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblSelAcc.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblSelAcc.Location = new Point(279, 140);
        PRI_oLblSelAcc.Name = "PRI_oLblSelAcc";
        PRI_oLblSelAcc.ShowFocusRect = true;
        PRI_oLblSelAcc.Size = new Size(114, 16);
        PRI_oLblSelAcc.TabIndex = 1;
        PRI_oLblSelAcc.TabStop = true;
        PRI_oLblSelAcc.Text = "Selective Load [Off]";
        PRI_oLblSelAcc.TextAlign = ContentAlignment.MiddleLeft;
        PRI_oLblSelAcc.OnEnterPressed += new MethodInvoker(this.LblSelAccEnterPressed);
        PRI_oLblSelAcc.Click += new EventHandler(this.LblSelAccClick);
        // 
        // label1
        // 
        this.label1.BackColor = Color.OliveDrab;
        this.label1.Cursor = Cursors.Hand;
        this.label1.Font = new Font("Cambria", 6.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = Color.White;
        this.label1.Location = new Point(379, 143);
        this.label1.Name = "label1";
        this.label1.Size = new Size(10, 11);
        this.label1.TabIndex = 19;
        this.label1.Text = "i";
        this.label1.TextAlign = ContentAlignment.MiddleCenter;
        this.label1.UseMnemonic = false;
        this.label1.Visible = false;
        // 
        // PRI_oLblGateway
        // 
        PRI_oLblGateway.BackColor = Color.Transparent;
        PRI_oLblGateway.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblGateway.ForeColor = Color.GreenYellow;
        PRI_oLblGateway.Location = new Point(49, 227);
        PRI_oLblGateway.Name = "PRI_oLblGateway";
        PRI_oLblGateway.Size = new Size(69, 16);
        PRI_oLblGateway.TabIndex = 10;
        PRI_oLblGateway.Text = "Gateway";
        PRI_oLblGateway.TextAlign = ContentAlignment.MiddleRight;
        // 
        // PRI_oCbGateway
        // 
        PRI_oCbGateway.AutoDropDown = true;
        PRI_oCbGateway.BackColor = SystemColors.Window;
        PRI_oCbGateway.DropDownStyle = ComboBoxStyle.DropDownList;
        PRI_oCbGateway.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oCbGateway.IsNullable = false;
        PRI_oCbGateway.Items.AddRange(new object[] {
            "Default"});
        PRI_oCbGateway.Location = new Point(123, 224);
        PRI_oCbGateway.MaxDropDownItems = 16;
        PRI_oCbGateway.Name = "PRI_oCbGateway";
        PRI_oCbGateway.Size = new Size(168, 24);
        PRI_oCbGateway.TabIndex = 8;
        PRI_oCbGateway.SelectedIndexChanged += new EventHandler(this.CbGatewayIndexChanged);
        // 
        // PRI_oLblClient
        PRI_oLblClient.ActiveLinkColor = Color.Yellow;
        PRI_oLblClient.AutoSize = true;
        PRI_oLblClient.BackColor = Color.Transparent;
        PRI_oLblClient.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        PRI_oLblClient.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblClient.Location = new Point(282, 87);
        PRI_oLblClient.Name = "PRI_oLblClient";
        PRI_oLblClient.ShowFocusRect = true;
        PRI_oLblClient.Size = new Size(71, 16);
        PRI_oLblClient.TabIndex = 18;
        PRI_oLblClient.TabStop = true;
        PRI_oLblClient.Text = "Act as Client";
        PRI_oLblClient.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblClient.Visible = false;
        PRI_oLblClient.OnEnterPressed += new MethodInvoker(this.LblClientEnterPressed);
        PRI_oLblClient.Click += new EventHandler(this.LblClientClicked);
        // 
        // PRI_oLblDenyData
        // 
        PRI_oLblDenyData.ActiveLinkColor = Color.Yellow;
        PRI_oLblDenyData.AutoSize = true;
        PRI_oLblDenyData.BackColor = Color.Transparent;
        PRI_oLblDenyData.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        PRI_oLblDenyData.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblDenyData.Location = new Point(154, 69);
        PRI_oLblDenyData.Name = "PRI_oLblDenyData";
        PRI_oLblDenyData.ShowFocusRect = true;
        PRI_oLblDenyData.Size = new Size(87, 16);
        PRI_oLblDenyData.TabIndex = 17;
        PRI_oLblDenyData.TabStop = true;
        PRI_oLblDenyData.Text = "No Market Data";
        PRI_oLblDenyData.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblDenyData.Visible = false;
        PRI_oLblDenyData.OnEnterPressed += new MethodInvoker(this.LblDenyEnterPressed);
        PRI_oLblDenyData.Click += new EventHandler(this.LblDenyClicked);
        // 
        // PRI_oLblCxt
        // 
        PRI_oLblCxt.ActiveLinkColor = Color.GreenYellow;
        PRI_oLblCxt.AutoSize = true;
        PRI_oLblCxt.BackColor = Color.Transparent;
        PRI_oLblCxt.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblCxt.ForeColor = Color.GreenYellow;
        PRI_oLblCxt.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblCxt.LinkColor = Color.GreenYellow;
        PRI_oLblCxt.Location = new Point(134, 140);
        PRI_oLblCxt.Name = "PRI_oLblCxt";
        PRI_oLblCxt.ShowFocusRect = true;
        PRI_oLblCxt.Size = new Size(118, 16);
        PRI_oLblCxt.TabIndex = 0;
        PRI_oLblCxt.TabStop = true;
        PRI_oLblCxt.Text = "Orders / Market Data";
        PRI_oLblCxt.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblCxt.OnEnterPressed += new MethodInvoker(this.LblCxtBottomEnterPressed);
        PRI_oLblCxt.Click += new EventHandler(this.LblCxtBottomClick);
        PRI_oLblCxt.MouseDown += new MouseEventHandler(this.CxtMouseMove);
        PRI_oLblCxt.MouseEnter += new EventHandler(this.CxtMouseEnter);
        PRI_oLblCxt.MouseLeave += new EventHandler(this.CxtMouseLeave);
        PRI_oLblCxt.MouseMove += new MouseEventHandler(this.CxtMouseMove);
        PRI_oLblCxt.MouseUp += new MouseEventHandler(this.CxtMouseMove);
        // 
        // PRI_oLblAgg
        // 
        PRI_oLblAgg.ActiveLinkColor = Color.Yellow;
        PRI_oLblAgg.AutoSize = true;
        PRI_oLblAgg.BackColor = Color.Transparent;
        PRI_oLblAgg.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblAgg.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblAgg.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblAgg.Location = new Point(282, 204);
        PRI_oLblAgg.Name = "PRI_oLblAgg";
        PRI_oLblAgg.ShowFocusRect = true;
        PRI_oLblAgg.Size = new Size(138, 16);
        PRI_oLblAgg.TabIndex = 7;
        PRI_oLblAgg.TabStop = true;
        PRI_oLblAgg.Text = "Aggregated Quotes [Off]";
        PRI_oLblAgg.TextAlign = ContentAlignment.MiddleLeft;
        PRI_oLblAgg.OnEnterPressed += new MethodInvoker(this.LblAggEnterPressed);
        PRI_oLblAgg.Click += new EventHandler(this.LblAggClick);
        // 
        // PRI_oLblHost
        // 
        PRI_oLblHost.ActiveLinkColor = Color.Yellow;
        PRI_oLblHost.AutoSize = true;
        PRI_oLblHost.BackColor = Color.Transparent;
        PRI_oLblHost.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblHost.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblHost.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblHost.Location = new Point(252, 140);
        PRI_oLblHost.Name = "PRI_oLblHost";
        PRI_oLblHost.ShowFocusRect = true;
        PRI_oLblHost.Size = new Size(110, 16);
        PRI_oLblHost.TabIndex = 0;
        PRI_oLblHost.TabStop = true;
        PRI_oLblHost.Text = "Allow Plug-ins [Off]";
        PRI_oLblHost.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblHost.Visible = false;
        PRI_oLblHost.OnEnterPressed += new MethodInvoker(this.LblHostEnterPressed);
        PRI_oLblHost.Click += new EventHandler(this.LblHostClick);
        // 
        // PRI_oLblWebApp
        // 
        PRI_oLblWebApp.ActiveLinkColor = Color.Fuchsia;
        PRI_oLblWebApp.BackColor = Color.Transparent;
        PRI_oLblWebApp.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
        PRI_oLblWebApp.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblWebApp.LinkColor = Color.FromArgb(255, 128, 255);
        PRI_oLblWebApp.Location = new Point(303, 51);
        PRI_oLblWebApp.Name = "PRI_oLblWebApp";
        PRI_oLblWebApp.ShowFocusRect = true;
        PRI_oLblWebApp.Size = new Size(113, 16);
        PRI_oLblWebApp.TabIndex = 7;
        PRI_oLblWebApp.TabStop = true;
        PRI_oLblWebApp.Text = "Try Web App";
        PRI_oLblWebApp.TextAlign = ContentAlignment.MiddleRight;
        PRI_oTip.SetToolTip(PRI_oLblWebApp, "Try new web app for traders");
        PRI_oLblWebApp.OnEnterPressed += new MethodInvoker(this.LbTryWebEnterPressed);
        PRI_oLblWebApp.Click += new EventHandler(this.LblWebAppClick);
        // 
        // PRI_oLblEnableLogging
        // 
        PRI_oLblEnableLogging.ActiveLinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblEnableLogging.AutoSize = true;
        PRI_oLblEnableLogging.BackColor = Color.Transparent;
        PRI_oLblEnableLogging.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (238)));
        PRI_oLblEnableLogging.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblEnableLogging.LinkColor = Color.DarkGray;
        PRI_oLblEnableLogging.Location = new Point(6, 249);
        PRI_oLblEnableLogging.Name = "PRI_oLblEnableLogging";
        PRI_oLblEnableLogging.ShowFocusRect = true;
        PRI_oLblEnableLogging.Size = new Size(27, 16);
        PRI_oLblEnableLogging.TabIndex = 8;
        PRI_oLblEnableLogging.TabStop = true;
        PRI_oLblEnableLogging.Text = "Log";
        PRI_oLblEnableLogging.TextAlign = ContentAlignment.MiddleRight;
        PRI_oTip.SetToolTip(PRI_oLblEnableLogging, "Enable Connection Logging...");
        PRI_oLblEnableLogging.Visible = false;
        PRI_oLblEnableLogging.OnEnterPressed += new MethodInvoker(this.LblEnableLoggingEnterPressed);
        PRI_oLblEnableLogging.Click += new EventHandler(this.LblEnableLoggingClick);
        // 
        // PRI_oLblSkipSettings
        // 
        PRI_oLblSkipSettings.ActiveLinkColor = Color.Yellow;
        PRI_oLblSkipSettings.BackColor = Color.Transparent;
        PRI_oLblSkipSettings.Cursor = Cursors.Hand;
        PRI_oLblSkipSettings.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblSkipSettings.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblSkipSettings.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblSkipSettings.Location = new Point(313, 87);
        PRI_oLblSkipSettings.Name = "PRI_oLblSkipSettings";
        PRI_oLblSkipSettings.ShowFocusRect = true;
        PRI_oLblSkipSettings.Size = new Size(103, 16);
        PRI_oLblSkipSettings.TabIndex = 5;
        PRI_oLblSkipSettings.TabStop = true;
        PRI_oLblSkipSettings.Text = "Skip Settings";
        PRI_oLblSkipSettings.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblSkipSettings.OnEnterPressed += new MethodInvoker(this.LblSkipEnterPressed);
        PRI_oLblSkipSettings.Click += new EventHandler(this.LblSkipClick);
        // 
        // PRI_oLblKill
        // 
        PRI_oLblKill.BackColor = Color.Transparent;
        PRI_oLblKill.Cursor = Cursors.Hand;
        PRI_oLblKill.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblKill.ForeColor = SystemColors.ControlText;
        PRI_oLblKill.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblKill.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblKill.Location = new Point(349, 119);
        PRI_oLblKill.Name = "PRI_oLblKill";
        PRI_oLblKill.ShowFocusRect = true;
        PRI_oLblKill.Size = new Size(67, 16);
        PRI_oLblKill.TabIndex = 3;
        PRI_oLblKill.TabStop = true;
        PRI_oLblKill.Text = "Cancel";
        PRI_oLblKill.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblKill.OnEnterPressed += new MethodInvoker(this.LblKillEnterPressed);
        PRI_oLblKill.Click += new EventHandler(this.LblKillClick);
        // 
        // PRI_oTip
        // 
        PRI_oTip.Popup += new PopupEventHandler(this.TipShown);
        // 
        // PRI_oLblVersion
        // 
        PRI_oLblVersion.ActiveLinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblVersion.BackColor = Color.Transparent;
        PRI_oLblVersion.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
        PRI_oLblVersion.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblVersion.LinkColor = Color.FromArgb(94, 94, 94);
        PRI_oLblVersion.Location = new Point(324, 249);
        PRI_oLblVersion.Name = "PRI_oLblVersion";
        PRI_oLblVersion.ShowFocusRect = true;
        PRI_oLblVersion.Size = new Size(88, 16);
        PRI_oLblVersion.TabIndex = 9;
        PRI_oLblVersion.TabStop = true;
        PRI_oLblVersion.Text = "11.12.12 Special";
        PRI_oLblVersion.TextAlign = ContentAlignment.MiddleRight;
        PRI_oTip.SetToolTip(PRI_oLblVersion, "Switch to a different version");
        PRI_oLblVersion.OnEnterPressed += new MethodInvoker(this.LblVersionEnterPressed);
        PRI_oLblVersion.Click += new EventHandler(this.LblVersionClick);
        // 
        // PRI_oLblDeleteVersion
        // 
        PRI_oLblDeleteVersion.ActiveLinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblDeleteVersion.BackColor = Color.Transparent;
        PRI_oLblDeleteVersion.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
        PRI_oLblDeleteVersion.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblDeleteVersion.LinkColor = Color.FromArgb(192, 192, 0);
        PRI_oLblDeleteVersion.Location = new Point(410, 240);
        PRI_oLblDeleteVersion.Name = "PRI_oLblDeleteVersion";
        PRI_oLblDeleteVersion.ShowFocusRect = true;
        PRI_oLblDeleteVersion.Size = new Size(40, 16);
        PRI_oLblDeleteVersion.TabIndex = 10;
        PRI_oLblDeleteVersion.TabStop = true;
        PRI_oLblDeleteVersion.Text = "x";
        PRI_oLblDeleteVersion.TextAlign = ContentAlignment.MiddleLeft;
        PRI_oTip.SetToolTip(PRI_oLblDeleteVersion, "Delete the selected update");
        PRI_oLblDeleteVersion.OnEnterPressed += new MethodInvoker(this.LblDeleteVersionEnterPressed);
        PRI_oLblDeleteVersion.Click += new EventHandler(this.LblDeleteVersionClick);
        // 
        // PRI_oCxtVersion
        // 
        PRI_oCxtVersion.MaximumSize = new Size(0, 300);
        PRI_oCxtVersion.Name = "PRI_oMnuCxt";
        PRI_oCxtVersion.Size = new Size(61, 4);
        // 
        // PRI_oLblAdvanced
        // 
        PRI_oLblAdvanced.ActiveLinkColor = Color.Yellow;
        PRI_oLblAdvanced.BackColor = Color.Transparent;
        PRI_oLblAdvanced.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblAdvanced.Location = new Point(288, 103);
        PRI_oLblAdvanced.Name = "PRI_oLblAdvanced";
        PRI_oLblAdvanced.ShowFocusRect = true;
        PRI_oLblAdvanced.Size = new Size(128, 16);
        PRI_oLblAdvanced.TabIndex = 4;
        PRI_oLblAdvanced.TabStop = true;
        PRI_oLblAdvanced.Text = "Advanced";
        PRI_oLblAdvanced.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblAdvanced.OnEnterPressed += new MethodInvoker(this.LblAdvancedEnterPressed);
        PRI_oLblAdvanced.Click += new EventHandler(this.LblAdvancedClick);
        // 
        // PRI_oBTip
        // 
        PRI_oBTip.AutoPopDelay = 5000;
        PRI_oBTip.BackColor = Color.PapayaWhip;
        PRI_oBTip.InitialDelay = 0;
        PRI_oBTip.IsBalloon = true;
        PRI_oBTip.ReshowDelay = 0;
        PRI_oBTip.ToolTipIcon = ToolTipIcon.Warning;
        PRI_oBTip.ToolTipTitle = "Whitespace Character";
        // 
        // PRI_oInfoTip
        // 
        PRI_oInfoTip.AutoPopDelay = 5000;
        PRI_oInfoTip.BackColor = Color.PapayaWhip;
        PRI_oInfoTip.InitialDelay = 0;
        PRI_oInfoTip.IsBalloon = true;
        PRI_oInfoTip.ReshowDelay = 0;
        PRI_oInfoTip.ToolTipIcon = ToolTipIcon.Info;
        PRI_oInfoTip.ToolTipTitle = "Remember Me";
        // 
        // PRI_oTbBar2
        // 
        PRI_oTbBar2.BackColor = Color.Transparent;
        PRI_oTbBar2.Dock = DockStyle.None;
        PRI_oTbBar2.Font = new Font("Trebuchet MS", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oTbBar2.GripMargin = new Padding(0);
        PRI_oTbBar2.GripStyle = ToolStripGripStyle.Hidden;
        PRI_oTbBar2.Items.AddRange(new ToolStripItem[] {
            PRI_oTbnLogin2});
        PRI_oTbBar2.Location = new Point(0, 0);
        PRI_oTbBar2.Name = "PRI_oTbBar2";
        PRI_oTbBar2.Size = new Size(62, 25);
        PRI_oTbBar2.TabIndex = 2;
        PRI_oTbBar2.TabStop = true;
        PRI_oTbBar2.Enter += new EventHandler(this.TsLoginEnter);
        PRI_oTbBar2.Leave += new EventHandler(this.TsLoginLeave);
        PRI_oTbBar2.MouseEnter += new EventHandler(this.TsLoginEnter);
        PRI_oTbBar2.MouseLeave += new EventHandler(this.TsLoginLeave);
        // 
        // PRI_oTbnLogin2
        // 
        PRI_oTbnLogin2.ForeColor = Color.GreenYellow;
        PRI_oTbnLogin2.Image = ((Image)(componentResourceManager.GetObject("PRI_oTbnLogin2.Image")));
        PRI_oTbnLogin2.ImageTransparentColor = Color.Magenta;
        PRI_oTbnLogin2.Name = "PRI_oTbnLogin2";
        PRI_oTbnLogin2.Size = new Size(59, 22);
        PRI_oTbnLogin2.Text = "Login";
        PRI_oTbnLogin2.Click += new EventHandler(this.TsButtonClick);
        // 
        // PRI_oPnlTbBar2
        // 
        PRI_oPnlTbBar2.BackColor = Color.Transparent;
        PRI_oPnlTbBar2.Controls.Add(PRI_oTbBar2);
        PRI_oPnlTbBar2.Location = new Point(296, 225);
        PRI_oPnlTbBar2.Name = "PRI_oPnlTbBar2";
        PRI_oPnlTbBar2.Size = new Size(70, 23);
        PRI_oPnlTbBar2.TabIndex = 2;
        PRI_oPnlTbBar2.TabStop = true;
        // 
        // PRI_oLblRemember
        // 
        PRI_oLblRemember.ActiveLinkColor = Color.Yellow;
        PRI_oLblRemember.BackColor = Color.Transparent;
        PRI_oLblRemember.Cursor = Cursors.Hand;
        PRI_oLblRemember.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        PRI_oLblRemember.LinkBehavior = LinkBehavior.HoverUnderline;
        PRI_oLblRemember.LinkColor = Color.FromArgb(140, 140, 140);
        PRI_oLblRemember.Location = new Point(303, 69);
        PRI_oLblRemember.Name = "PRI_oLblRemember";
        PRI_oLblRemember.ShowFocusRect = true;
        PRI_oLblRemember.Size = new Size(113, 16);
        PRI_oLblRemember.TabIndex = 6;
        PRI_oLblRemember.TabStop = true;
        PRI_oLblRemember.Text = "Remember Me";
        PRI_oLblRemember.TextAlign = ContentAlignment.MiddleRight;
        PRI_oLblRemember.OnEnterPressed += new MethodInvoker(this.LblRememberEnterPressed);
        PRI_oLblRemember.Click += new EventHandler(this.LblRememberClick);
        // 
        // PRI_oMnuSupport
        // 
        PRI_oMnuSupport.Items.AddRange(new ToolStripItem[] {
            PRI_oMnuRqSupport,
            PRI_oMnuLogFiles});
        PRI_oMnuSupport.Name = "PRI_oMnuCxt";
        PRI_oMnuSupport.Size = new Size(162, 70);
        // 
        // PRI_oMnuRqSupport
        // 
        PRI_oMnuRqSupport.Name = "PRI_oMnuRqSupport";
        PRI_oMnuRqSupport.Size = new Size(161, 22);
        PRI_oMnuRqSupport.Text = "Request Support";
        PRI_oMnuRqSupport.Click += new EventHandler(this.MnuRqSupportClick);
        // 
        // PRI_oMnuLogFiles
        // 
        PRI_oMnuLogFiles.Name = "PRI_oMnuLogFiles";
        PRI_oMnuLogFiles.Size = new Size(161, 22);
        PRI_oMnuLogFiles.Text = "Log Files";
        PRI_oMnuLogFiles.Click += new EventHandler(this.MnuLogFilesClick);
        // 
        // Login
        // 
        this.BackColor = SystemColors.ControlDarkDark;
        this.BackgroundImage = ((Image)(componentResourceManager.GetObject("$this.BackgroundImage")));
        this.BackgroundImageLayout = ImageLayout.None;
        this.CancelButton = this.PRI_oBnCancel;
        this.ClientSize = new Size(422, 270);
        this.Controls.Add(PRI_oLblWebApp);
        this.Controls.Add(PRI_oLblAdvanced);
        this.Controls.Add(PRI_oLblDeleteVersion);
        this.Controls.Add(PRI_oLblVersion);
        this.Controls.Add(PRI_oLblRemember);
        this.Controls.Add(PRI_oLblEnableLogging);
        this.Controls.Add(PRI_oLblKill);
        this.Controls.Add(PRI_oLblSkipSettings);
        this.Controls.Add(this.PRI_oTbBar);
        this.Controls.Add(PRI_oPnlTbBar2);
        this.Controls.Add(this.PRI_oPnlTop1);
        this.Controls.Add(this.PRI_oBnCancel);
        this.Controls.Add(this.PRI_oBnLogin);
        this.ForeColor = SystemColors.ControlText;
        this.FormBorderStyle = FormBorderStyle.None;
        this.Name = "Login";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Closing += new CancelEventHandler(this.FrmClosing);
        this.PRI_oMnuCxt.ResumeLayout(false);
        this.PRI_oPnlPsswordCover.ResumeLayout(false);
        this.PRI_oPnlPsswordCover.PerformLayout();
        this.PRI_oPnlTop1.ResumeLayout(false);
        this.PRI_oPnlTop1.PerformLayout();
        this.PRI_oTbBar2.ResumeLayout(false);
        this.PRI_oTbBar2.PerformLayout();
        this.PRI_oPnlTbBar2.ResumeLayout(false);
        this.PRI_oPnlTbBar2.PerformLayout();
        this.PRI_oMnuSupport.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
    
    /// <summary>
    /// Enter, the toolstrip button and the hidden toolbar also reach doLogin, through
    /// ProcessCmdKey, TsButtonClick and TbButtonClick.
    /// </summary>
    protected void BnLoginClick(object oSender, EventArgs oArgs)
    {
        try
        {
            doLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }


    /// <summary>
    /// Here sPwd carries the hashed password and sPwduEnc the plain one, as doLogin passes them.
    /// The form is hidden, and the login is posted to the main frame's thread so this handler can
    /// return first.
    /// </summary>
    private void doIndLogin(string sUser, string sPwd, string sSource, string sPwduEnc, bool bRemember)
    {
        try
        {
            LoginDetails lDets = new LoginDetails();
            lDets.sUser = sUser;
            lDets.sPassword = sPwd;
            lDets.sSource = sSource;

            lDets.sPwduEnc = sPwduEnc;
            // The system comes from configuration, not from the picker, which in source mode only
            // shows the source name.
            lDets.sSystem = ConfiguationSettings.MKT.SYSTEM;
            lDets.bRemember = bRemember;
            PRI_bDontExit = true;
            // Opacity goes to zero before Visible is cleared, the same order doLogin uses.
            Opacity = 0;
            Visible = false;
            // DoLoginSource receives the whole details object on the main frame's thread after
            // this handler has returned.
            AppMain.PUB_oMainFrame.BeginInvoke(new Action<LoginDetails>(AppMain.PUB_oOmneConn.DoLoginSource),
                                               lDets);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// True only for the market data sub-form when plug-ins and data-deny are both off and the
    /// local Trader Pro gateway is selected.
    /// </summary>
    private bool IsClient()
    {
        try
        {
            // The local gateway entry is added only in the sub-form and only while data is
            // allowed, so elsewhere this text match fails anyway.
            if (PRI_bAlternate && !PRI_bHost && !PRI_bDenyData)
                return PRI_oCbGateway.Text == "R | Trader Pro (on this machine)";
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }

    /// <summary>
    /// Aggregation is off in client mode, and also whenever the toggle is hidden, whatever PRI_bAgg
    /// holds.
    /// </summary>
    private bool IsAggregated()
    {
        try
        {
            if (!IsClient())
                return PRI_oLblAgg.Visible ? PRI_bAgg : false;
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }

    private bool IsHost()
    {
        try
        {
            // Plug-ins count only in the sub-form, and only while its market data is enabled.
            if (PRI_bAlternate && !PRI_bDenyData)
                return PRI_bHost;
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }

    /// <summary>
    /// Converts the chosen gateway position to the system's gateway index. The local Trader Pro
    /// entry has no index of its own, so GetGwyIfClient picks a real gateway instead. Returns -1 on
    /// failure.
    /// </summary>
    private int GetSystemIndex()
    {
        try
        {
            if (PRI_bAlternate && PRI_oCbGateway.Text == "R | Trader Pro (on this machine)")
            {
                return GetGwyIfClient();
            }
            // List positions match PUB_oGateways because CbSystemIndexChanged adds gateways in
            // that order. PUB_oGatewayIndex turns a position into the system's index; for example,
            // position 2 holding 7 returns 7.
            return PRI_oSystems[PRI_oCbSystem.Text].PUB_oGatewayIndex[PRI_oCbGateway.SelectedIndex];
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return -1;
        }
    }
    /// <summary>
    /// Fallback order: first the system's default gateway (exact match), then the first gateway
    /// whose name starts with each listed region prefix in turn. The list position is mapped
    /// through PUB_oGatewayIndex, and -1 means none matched.
    /// </summary>
    private int GetGwyIfClient()
    {
        try
        {
            LoginSystem lSys;
            int iRet = -1;
            // An unknown system makes this lookup throw, and the catch returns -1.
            lSys = PRI_oSystems[PRI_oCbSystem.Text];
            if (!string.IsNullOrEmpty(lSys.PUB_sDefaultGwy))
            {
                iRet = FindGateway(lSys.PUB_oGateways, lSys.PUB_sDefaultGwy, true);
            }
            if (iRet == -1)
            {
                iRet = FindGateway(lSys.PUB_oGateways, "Chicago", false);
            }
            if (iRet == -1)
            {
                iRet = FindGateway(lSys.PUB_oGateways, "Aurora Area", false);
            }
            if (iRet == -1)
            {
                iRet = FindGateway(lSys.PUB_oGateways, "Aurora", false);
            }
            if (iRet == -1)
            {
                iRet = FindGateway(lSys.PUB_oGateways, "Orangeburg", false);
            }
            if (iRet != -1)
            {
                // A list position becomes a real gateway index only after every search has run.
                iRet = lSys.PUB_oGatewayIndex[iRet];
            }
            return iRet;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return -1;
        }
    }

    /// <summary>
    /// Returns the first list position that matches, skipping null entries. Non-exact mode uses a
    /// culture-sensitive StartsWith. Returns -1 if nothing matches.
    /// </summary>
    private int FindGateway(System.Collections.Generic.List<string> oGwy, string sQuery, bool bExactMatch)
    {
        try
        {
            for (int ii = 0; ii < oGwy.Count; ii++)
            {
                if (oGwy[ii] != null)
                {
                    if (bExactMatch)
                    {
                        // Exact mode compares with string equality, so it is ordinal and
                        // case-sensitive.
                        if (oGwy[ii] != sQuery) continue;
                        return ii;
                    }
                    if (oGwy[ii].StartsWith(sQuery))
                        return ii;

                }
            }
            return -1;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return -1;
        }
    }

    /// <summary>
    /// In the sub-form this hands off to the parent, so only the orders form ever runs the login.
    /// The order is: validate, check passwords, relaunch another install if one is chosen, clear
    /// the password state, then post the connect.
    /// </summary>
    protected void doLogin()
    {
        try
        {
            if (PRI_bAlternate)
            {
                ((Login)Parent).doLogin();
                return;
            }
            // Moves focus off the inputs before validation reads them.
            PRI_oPnlTop1.Focus();
            // validateInput sets the message and focus itself, so a failure just returns.
            if (validateInput() == 0)
                return;

            String sUserName, sPassword, sPwduEnc, eVer;
            if (IsAdvancedOpen())
            {
                // Expanding Advanced copies the version choice into the sub-form and hides this
                // pane's version link, so the sub-form's Tag is the live choice.
                eVer = PRI_oMktLogin.PRI_oLblVersion.Tag as string;
                // A pane whose market data is switched off is not validated at all.
                if (!PRI_oMktLogin.PRI_bDenyData && PRI_oMktLogin.validateInput() == 0)
                    return;
                // Same system and user ID in both panes but different passwords is rejected,
                // because it would be the same account with two conflicting credentials.
                if (!PRI_oMktLogin.PRI_bDenyData && !PRI_bDenyOrders &&
                    PRI_oCbSystem.SelectedIndex == PRI_oMktLogin.PRI_oCbSystem.SelectedIndex &&
                    PRI_oTxtUserId.Text == PRI_oMktLogin.PRI_oTxtUserId.Text &&
                    PRI_oTxtPassword.Text != PRI_oMktLogin.PRI_oTxtPassword.Text)
                {
                    SetMessage("Passwords are not matching.");
                    return;
                }
                // Clears the sub-form's old error once both panes pass.
                PRI_oMktLogin.SetMessage(string.Empty);
            }
            else
            {
                eVer = PRI_oLblVersion.Tag as string;
            }
            SetMessage(string.Empty);
            // A new instance is started with every field of both panes. PRI_oMktLogin is
            // dereferenced here without a null check.
            if (PRI_bStartNew && !AppMain.PUB_bPId)
                if (Updater.RunThisVersion(Application.StartupPath, PRI_oTxtUserId.Text, PRI_oTxtPassword.Text,
                    PRI_oCbSystem.SelectedItem as string, PRI_oCbGateway.SelectedItem as string,
                    PRI_oMktLogin.IsAggregated(),
                    PRI_bRemember, AppMain.PUB_bSkipSettings,
                    AppMain.PUB_bEnableLogging ? AppMain.PUB_sLogFile : null,
                    false, null, PRI_bDenyOrders, PRI_oMktLogin.PRI_oTxtUserId.Text,
                    PRI_oMktLogin.PRI_oTxtPassword.Text, PRI_oMktLogin.PRI_oCbSystem.SelectedItem as string,
                    PRI_oMktLogin.PRI_oCbGateway.SelectedItem as string, PRI_oMktLogin.PRI_bDenyData,
                    PRI_oMktLogin.IsHost(), PRI_oMktLogin.IsClient(), PRI_bSelAcc, false, false, null
                    ))
                {
                    OmneConnDetails.LogIfEnabled("Started new instance...");
                    MainFrame.ApplicationExitNoOSE(false);
                    return;
                }
            // A version is selected whose path is not this install, so the login is handed to that
            // executable and this process exits.
            if (eVer != null && eVer != Application.StartupPath)
            {
                // With Advanced closed only the orders values are passed; every market data
                // argument is null or false.
                if (!IsAdvancedOpen())
                {
                    // When RunThisVersion returns false, control falls through to the normal login
                    // in this process, in this branch and in the one below.
                    if (Updater.RunThisVersion(PRI_oLblVersion.Tag as string, PRI_oTxtUserId.Text, PRI_oTxtPassword.Text,
                                               PRI_oCbSystem.SelectedItem as string,
                                               PRI_oCbGateway.SelectedItem as string, IsAggregated(),
                                               PRI_bRemember, AppMain.PUB_bSkipSettings,
                                               AppMain.PUB_bEnableLogging ? AppMain.PUB_sLogFile : null, true,
                                               PRI_oLblVersion.Text,
                                               false, null, null, null, null, false, false, false,
                                               PRI_bSelAcc, false, false, null
                                               ))
                    {
                        OmneConnDetails.LogIfEnabled("Upgrading to version " + PRI_oLblVersion.Text + "...");
                        MainFrame.ApplicationExitNoOSE(false);
                        return;
                    }
                }
                else
                {
                    // With Advanced open the sub-form's credentials, system, gateway and plug-in
                    // and client flags go along too.
                    if (Updater.RunThisVersion(PRI_oLblVersion.Tag as string, PRI_oTxtUserId.Text, PRI_oTxtPassword.Text,
                                               PRI_oCbSystem.SelectedItem as string,
                                               PRI_oCbGateway.SelectedItem as string,
                                               PRI_oMktLogin.IsAggregated(),
                                               PRI_bRemember, AppMain.PUB_bSkipSettings,
                                               AppMain.PUB_bEnableLogging ? AppMain.PUB_sLogFile : null, true,
                                               PRI_oLblVersion.Text,
                                               PRI_bDenyOrders, PRI_oMktLogin.PRI_oTxtUserId.Text,
                                               PRI_oMktLogin.PRI_oTxtPassword.Text,
                                               PRI_oMktLogin.PRI_oCbSystem.SelectedItem as string,
                                               PRI_oMktLogin.PRI_oCbGateway.SelectedItem as string,
                                               PRI_oMktLogin.PRI_bDenyData,
                                               PRI_oMktLogin.IsHost(), PRI_oMktLogin.IsClient(), PRI_bSelAcc, false, false, null
                                    ))
                    {
                        OmneConnDetails.LogIfEnabled("Upgrading to version " + PRI_oLblVersion.Text + "...");
                        MainFrame.ApplicationExitNoOSE(false);
                        return;
                    }
                }
            }
            // Hides the error label before the form itself is hidden.
            PRI_oLblFailed.Visible = false;
            sUserName = PRI_oTxtUserId.Text;
            sPassword = PRI_oTxtPassword.Text;
            // The plain text is kept for the connection arguments, and only the hash is sent
            // alongside it.
            sPwduEnc = AppMain.EncryptDatatoMd5HashAndFormat(sPassword);
            // The password box is emptied unless Remember is on and the password came unchanged
            // from the saved login; in that case it is kept and marked as saved.
            if (!PRI_bRemember || PRI_bPwdChanged)
            {
                PRI_oTxtPassword.Text = string.Empty;
                PRI_bSavedPwd = false;
            }
            else
            {
                // Restores the normal password link colour, because the kept password is again a
                // saved one.
                UnMarkPassword();
                PRI_bSavedPwd = true;
            }
            if (PRI_bIndLogin)
            {
                doIndLogin(sUserName, sPwduEnc, PRI_sSource, sPassword, PRI_bRemember);
                return;
            }
            // Only the orders login (single or both panes) gets past this point; source logins
            // returned above.
            ActualOrders.PUB_oFetchAll = true;
            // Every orders path reaches this point with validation passed, so the system lookup
            // below exists.
            if (!IsAdvancedOpen())
            {
                // Single pane: the gateway index comes straight from the picker position,
                // aggregation counts only if its toggle is visible, and the market data arguments
                // are false, -1 and null.
                AppMain.PUB_oOmneConn.SetARGS(PRI_oSystems[PRI_oCbSystem.Text].PUB_oGatewayIndex[PRI_oCbGateway.SelectedIndex], sUserName,
                                              sPwduEnc, sPassword,
                                              PRI_oLblAgg.Visible ? PRI_bAgg : false, PRI_bRemember,
                                              false, false, false, false, false, -1, null, null, null, PRI_bSelAcc);
            }
            else
            {
                // Advanced mode sends both panes, each with its own system index and hashed plus
                // plain password.
                AppMain.PUB_oOmneConn.SetARGS(
                                              GetSystemIndex(),
                                              sUserName,
                                              sPwduEnc,
                                              sPassword,
                                              PRI_oMktLogin.IsAggregated(), PRI_bRemember, PRI_bDenyOrders, true, PRI_oMktLogin.IsHost(), PRI_oMktLogin.IsClient(),
                                              PRI_oMktLogin.PRI_bDenyData, PRI_oMktLogin.GetSystemIndex(),
                                              PRI_oMktLogin.PRI_oTxtUserId.Text, AppMain.EncryptDatatoMd5HashAndFormat(PRI_oMktLogin.PRI_oTxtPassword.Text), PRI_oMktLogin.PRI_oTxtPassword.Text,
                                              PRI_bSelAcc
                    );
                // The sub-form's password is wiped or kept by this form's Remember and changed
                // flags, not by the sub-form's own.
                if (!PRI_bRemember || PRI_bPwdChanged)
                {
                    PRI_oMktLogin.PRI_oTxtPassword.Text = string.Empty;
                }
                else
                {
                    PRI_oMktLogin.UnMarkPassword();
                    PRI_oMktLogin.PRI_bSavedPwd = true;
                }
            }
            // Set before hiding so that a later close does not exit the application;
            // EnableControls clears it when the window is shown again.
            PRI_bDontExit = true;
            Opacity = 0;
            // Focus moves to the main frame before this window becomes invisible.
            AppMain.PUB_oMainFrame.Select();
            AppMain.PUB_oMainFrame.Focus();
            // Pumps messages so the main frame takes focus before this form is hidden.
            Application.DoEvents();

            this.Visible = false;
            // Ensures connection logging is active before the login line is written and the
            // connect starts.
            OmneConnDetails.ReEnableLogIfNot();

            // The log line is written here, before the connect is posted to the main frame's
            // thread.
            ReportLog(sUserName);
            // The connect is posted to the main frame's thread, so this handler returns first and
            // the hidden login form stays alive.
            AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oOmneConn.DoLogin));
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void ReportLog(string sUser)
    {
        try
        {
            // Uses the flag rather than IsAdvancedOpen. Each deny combination logs only the panes
            // that will connect; both denied cannot get here, because validateInput rejects it.
            if (PRI_bAdvanced)
            {
                if (PRI_bDenyOrders && !PRI_bDenyData)
                    OmneConnDetails.LogIfEnabled(
                        "Login button pressed by: \n[Market Data] " + PRI_oMktLogin.PRI_oTxtUserId.Text + " (" +
                        PRI_oMktLogin.PRI_oCbSystem.Text + ", " + PRI_oMktLogin.PRI_oCbGateway.Text + ")");
                else if (!PRI_bDenyOrders && PRI_bDenyData)
                    OmneConnDetails.LogIfEnabled("Login button pressed by: \n[Orders] " + sUser +
                                                 " (" + PRI_oCbSystem.Text + ", " + PRI_oCbGateway.Text + ")");
                else
                    OmneConnDetails.LogIfEnabled(
                        "Login button pressed by: \n[Orders] " + sUser +
                        " (" + PRI_oCbSystem.Text + ", " + PRI_oCbGateway.Text + ")\n[Market Data] " + PRI_oMktLogin.PRI_oTxtUserId.Text + " (" +
                        PRI_oMktLogin.PRI_oCbSystem.Text + ", " + PRI_oMktLogin.PRI_oCbGateway.Text + ")");
            }
            else
                OmneConnDetails.LogIfEnabled("Login button pressed by: " + sUser +
                                             " (" + PRI_oCbSystem.Text + ", " + PRI_oCbGateway.Text + ")");
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    protected void BnCancelClick(object oSender, EventArgs oArgs)
    {
        try
        {
            // Also reached by Escape, since this button is the form's CancelButton.
            OmneConnDetails.LogIfEnabled("Button, Key: Closing login screen...");
            ExitLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    protected void ExitLogin()
    {
        try
        {
            // Both fields are emptied before either close path, so credentials are not left in the
            // controls.
            PRI_oTxtUserId.Text = string.Empty;
            PRI_oTxtPassword.Text = string.Empty;
            PRI_bSavedPwd = false;
            // A source login only closes its own window; any other login ends the whole
            // application.
            if (PRI_bIndLogin)
            {
                Close();
                return;
            }
            MainFrame.ApplicationExitNoOSE(false);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Returns 1 when the input is valid, and 0 otherwise after setting focus to the problem field.
    /// When orders are denied in advance mode, this pane's fields are not checked at all, and the
    /// only failure is both panes being disabled.
    /// </summary>
    private int validateInput()
    {
        try
        {
            if (IsAdvancedOpen() && PRI_bDenyOrders)
            {
                if (PRI_oMktLogin.PRI_bDenyData)
                {
                    AppMain.pMessage("Please enable Orders and/or Market Data to continue");
                    PRI_oLblCxt.Focus();
                    return 0;
                }
                return 1;
            }
            // Only length is checked, so a user ID of spaces passes; ShowBTip warns about edge
            // spaces separately.
            if (PRI_oTxtUserId.Text.Length == 0)
            {
                SetMessage("Please enter proper User ID");
                PRI_oTxtUserId.Focus();
                return 0;
            }
            else if (PRI_oTxtPassword.Text.Length == 0)
            {
                SetMessage("Password is empty");
                PRI_oTxtPassword.Focus();
                return 0;
            }
            else if (MainFrame.IsEmpty(PRI_oCbSystem.Text))
            {
                SetMessage("Select a system to continue");
                PRI_oCbSystem.Focus();
                return 0;
            }
            else if (PRI_bIndLogin)
                return 1;
            else if (!PRI_oSystems.Contains(PRI_oCbSystem.Text))
            {
                SetMessage("Invalid System");
                PRI_oCbSystem.Focus();
                return 0;
            }
            else if (!ValidateGateway())
            {
                SetMessage("Select a gateway to continue");
                PRI_oCbGateway.Focus();
                return 0;
            }
            else if (!ValidateGatewayInv())
            {
                SetMessage("Gateway not supported in plug-in mode");
                PRI_oCbGateway.Focus();
                return 0;
            }
            return 1;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return 0;
        }
    }

    /// <summary>
    /// Closing a normal login that is not handing off to a connect exits the application. Source
    /// logins just close.
    /// </summary>
    private void FrmClosing(object oSender, CancelEventArgs oArgs)
    {
        try
        {
            // Matches the registration in the constructor; the catch covers platforms without
            // wtsapi32.
            try { WTSUnRegisterSessionNotification(Handle); } catch (DllNotFoundException) { }
            if (!PRI_bIndLogin && !PRI_bDontExit)
                MainFrame.ApplicationExitNoOSE(false);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    public void ShowForm()
    {
        try
        {
            // Starts fully transparent; TmOpenTick raises the opacity until the window is fully
            // visible.
            Opacity = 0.0;
            base.Show();
            PRI_oTmOpen.Start();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    public void CloseForm()
    {
        try
        {
            // The window is hidden, not closed, when the fade ends, so it can be reused.
            PRI_oTmClose.Start();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetIndLogin()
    {
        try
        {
            PRI_oLblSkipSettings.Visible = false;
            PRI_oLblEnableLogging.Visible = false;
            // Skip and Log are hidden, so Remember moves up into Skip's row.
            PRI_oLblRemember.Top = PRI_oLblSkipSettings.Top;
            PRI_oLblSystem.Text = "Source";
            PRI_oCbSystem.Items.Clear();
            // The picker holds only the source's name. Tag records it as the committed value, so
            // CbSystemCommitted sees no change.
            PRI_oCbSystem.Items.Add(SourceHandler.PUB_oSources[PRI_sSource].SourceName);
            PRI_oCbSystem.SelectedIndex = 0;
            PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Step order matters: first systems (which fill the picker), then recent logins, then the
    /// default system. After that, command-line values overwrite all of them, and layout runs last,
    /// once the text is final.
    /// </summary>
    protected override void OnLoad(EventArgs oArgs)
    {
        try
        {
            // Raises the Load event before any of the steps below run.
            base.OnLoad(oArgs);
            Login oAlternate;
            // Defaults to true; SetLastLoginData also starts its out value at true.
            bool bOpenAdvanced = true;
            if (!PRI_bIndLogin)
                LoadSystems();
            else
                SetIndLogin();
            // The sub-form reuses the parent's recent-login load; only the parent calls
            // GetRecentLogins.
            if ((PRI_bAlternate && (oAlternate = Parent as Login) != null && oAlternate.PRI_iGetRecentLogins == 1) ||
                OmneConnDetails.GetRecentLogins(PRI_bIndLogin) == 1)
            {
                SetRecent();
                if (!AppMain.PUB_bAlternatePathway && !PRI_bFromCommandLine)
                    SetLastLoginData(out bOpenAdvanced);
                // Set even when the parent's load is reused, so a later check on this form also
                // succeeds.
                PRI_iGetRecentLogins = 1;
            }

            // Runs after recent logins so it cannot override a restored login; it only acts when
            // the user box is empty and nothing is selected.
            SetSomeDefaultSystem();

            // Selective load from the application-wide setting turns the toggle on, whatever the
            // last login stored.
            if (AppMain.PUB_bSld)
            {
                PRI_bSelAcc = AppMain.PUB_bSld;
                EnableSelLoadSettings();
            }

            if (AppMain.PUB_bAlternatePathway || PRI_bFromCommandLine)
            {
                // These values overwrite anything restored from the last login above.
                PRI_oTxtUserId.Text = AppMain.PUB_sAUser;
                PRI_oTxtPassword.Text = AppMain.PUB_sAPwd;
                PRI_oCbSystem.SelectedItem = AppMain.PUB_sASystem;
                // bOpenAdvanced comes back false when the last login left the market data pane
                // closed, and the command-line market data values are then skipped.
                if (PRI_bAlternate && bOpenAdvanced)
                {
                    if (AppMain.PUB_sAUser_Md != null)
                    {
                        PRI_oTxtUserId.Text = AppMain.PUB_sAUser_Md;
                        PRI_oTxtPassword.Text = AppMain.PUB_sAPwd_Md;
                    }
                    if (AppMain.PUB_sASystem_Md != null)
                    {
                        PRI_oCbSystem.SelectedItem = AppMain.PUB_sASystem_Md;
                    }
                    if (AppMain.PUB_bAHost)
                        EnDisHost(true);
                    if (AppMain.PUB_bAClient)
                        EnDisClient();
                    if (AppMain.PUB_bADisable)
                        EnDisDenyOrders();
                    if (AppMain.PUB_bADisable_Md)
                        EnDisDenyData();
                }
                // Remember follows the command-line value here, replacing whatever the restored
                // login set.
                PRI_bRemember = AppMain.PUB_bARemember;
                if (AppMain.PUB_bAgg)
                    EnableAggSettings();
                SetRememberSettings();
            }
            PRI_bFromCommandLine = false;
            // At other DPI values the labels auto-size and are right-aligned 6 pixels left of the
            // inputs.
            if (!AppMain.PUB_bIs96dpi)
            {
                PRI_oLblUserId.AutoSize = true;
                PRI_oLblUserId.Left = PRI_oTxtUserId.Left - 6 - PRI_oLblUserId.Width;

                PRI_oLblPassword.AutoSize = true;
                PRI_oLblPassword.Left = PRI_oTxtUserId.Left - 6 - PRI_oLblPassword.Width;

                PRI_oLblSystem.AutoSize = true;
                PRI_oLblSystem.Left = PRI_oTxtUserId.Left - 6 - PRI_oLblSystem.Width;
            }
            // Runs after the DPI adjustment, because each linked control stores its label's
            // vertical midpoint at creation time.
            SetLinkedControls();
            PositionAgg();
            PositionSelAcc();
            CenterCaption();
            // Called without bInit this toggles; the constructor's collapse left the sub-form
            // hidden, so this expands it.
            if ((PRI_sSource == null && !PRI_bAlternate) && bOpenAdvanced)
                SetAdvancedSettings();
            if (!PRI_bAlternate)
            {
                // The sub-form asks its parent to take focus, so the orders user box is the
                // starting point either way.
                ActivateSomething();
            }
            else
            {
                ((Login)Parent).ActivateSomething();
            }
            // Under PUB_bPId, Remember is forced off, and the sub-form shrinks its parent by 130
            // pixels.
            if (AppMain.PUB_bPId)
            {
                PRI_bRemember = false;
                SetRememberSettings();

                if (!PRI_bAlternate)
                {
                    if (AppMain.PUB_bADisable)
                        EnDisDenyOrders();
                }
                else
                {
                    BringToFront();
                    Parent.Height -= 130;
                }
            }

            if (!PRI_bAlternate)
                OmneConnDetails.LogIfEnabled("Showing login screen...");
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void ActivateSomething()
    {
        try
        {
            // Focus goes to the first visible input, with the top panel as the fallback.
            if (PRI_oTxtUserId.Visible)
            {
                PRI_oTxtUserId.Select();
                PRI_oTxtUserId.Focus();
            }
            else if (PRI_oTxtPassword.Visible)
            {
                PRI_oTxtPassword.Select();
                PRI_oTxtPassword.Focus();
            }
            else
            {
                ActiveControl = PRI_oPnlTop1;
            }
            BringToFront();
            Activate();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// The outer box is only a frame and never holds focus. Entering it sends focus to the inner
    /// box, and an empty context menu stops the default copy and paste menu.
    /// </summary>
    private void SetTextBox(TextBox oOuter, TextBox oInner)
    {
        try
        {
            // The inner box takes over the outer box's tab position, and the outer one drops out
            // of the tab order.
            oInner.TabIndex = oOuter.TabIndex;
            oOuter.TabStop = false;
            oOuter.Enter += oOuter_Enter;
            oOuter.ContextMenu = new ContextMenu();
            try
            {
                // A failure to set the mask is ignored, so the rest of the setup still counts as
                // done.
                oInner.PasswordChar = PWD_CHAR;
            }
            catch
            {
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void oOuter_Enter(object oSender, EventArgs oArgs)
    {
        try
        {
            // The outer box never keeps focus; entering it moves focus straight on.
            PRI_oTxtPassword.Focus();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    public void SetIcon()
    {
        try
        {
            Icon lIcon =
                new Icon(
                         AppMain.PUB_oAssembly
                                .GetManifestResourceStream(
                                                           "gallero.src.com.welteno.gallero.Resources.app_icon.ico"));
            if (lIcon != null)
                Icon = lIcon;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// The sub-form copies the parent's systems and defaults. Otherwise GetSystems is called, and
    /// any result other than 1 exits the application.
    /// </summary>
    private void LoadSystems()
    {
        try
        {
            string sSys, sOrdSys, sOrdGwy;
            Login oLogin;
            // The parent's systems and defaults are reused only when its GetSystems call
            // succeeded; otherwise the sub-form calls GetSystems itself.
            if (PRI_bAlternate && (oLogin = Parent as Login) != null && oLogin.PRI_iGetSystems == 1)
            {
                PRI_oSystems = oLogin.PRI_oSystems;
                sSys = oLogin.PRI_sDef_System;
                PRI_sDefGateway = oLogin.PRI_sDef_Gateway;
                PRI_bDefAgg = oLogin.PRI_bDefAgg;


                sOrdSys = oLogin.PRI_sDef_OrdSystem;
                sOrdGwy = oLogin.PRI_sDef_OrdGateway;
            }
            else
            {
                int iRet = AppMain.PUB_oOmneConn.GetSystems(out PRI_oSystems, out sSys, out PRI_sDefGateway,
                                                            out PRI_bDefAgg, out sOrdSys, out sOrdGwy);
                if (iRet != 1)
                {
                    MainFrame.ApplicationExitNoOSE(false);
                    return;
                }
                // Cached so a sub-form loaded later can copy them without a second call.
                PRI_iGetSystems = 1;
                PRI_sDef_System = sSys;
                PRI_sDef_Gateway = PRI_sDefGateway;
                PRI_sDef_OrdSystem = sOrdSys;
                PRI_sDef_OrdGateway = sOrdGwy;
            }
            // The picker lists systems in collection order; selecting one raises
            // CbSystemIndexChanged, which builds the gateway list.
            PRI_oCbSystem.Items.Clear();
            for (int iI = 0; iI < PRI_oSystems.Count; iI++)
                PRI_oCbSystem.Items.Add(PRI_oSystems[iI].PUB_sSystem);
            // The command-line user is applied later in OnLoad, and nothing is selected here. An
            // unknown default system also drops the default gateway.
            if (!AppMain.PUB_bAlternatePathway && AppMain.PUB_sAUser != null && AppMain.PUB_sASystem != null &&
                PRI_oCbSystem.FindStringExact(AppMain.PUB_sASystem) != -1)
            {
                PRI_bFromCommandLine = true;
            }
            else if (PRI_oCbSystem.FindStringExact(sSys) != -1)
            {
                // Tag records the selection as the baseline that CbSystemCommitted compares
                // against.
                PRI_oCbSystem.SelectedItem = sSys;
                PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
            }
            else
            {
                PRI_sDefGateway = null;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// This only runs when nothing is selected and no user ID is filled in. It tries two exact
    /// names, then a prefix, and finally the first entry.
    /// </summary>
    private void SetSomeDefaultSystem()
    {
        try
        {
            int ind;
            if (PRI_oTxtUserId.Text.Length == 0 && PRI_oCbSystem.Items.Count > 0 && PRI_oCbSystem.SelectedIndex == -1)
            {
                // ComboBox.FindStringExact and FindString ignore case, and FindString matches a
                // prefix, so the third test takes the first name starting with that prefix.
                if ((ind = PRI_oCbSystem.FindStringExact("Welteno 01")) == -1)
                    if ((ind = PRI_oCbSystem.FindStringExact("Welteno Paper Trading")) == -1)
                        if ((ind = PRI_oCbSystem.FindString("Welteno")) == -1)
                            ind = 0;

                PRI_oCbSystem.SelectedIndex = ind;
                PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetRecent()
    {
        try
        {
            // Suggest mode shows a drop-down of matching recent user IDs, taken from each entry's
            // UserId in collection order.
            PRI_oTxtUserId.AutoCompleteMode = AutoCompleteMode.Suggest;
            PRI_oTxtUserId.AutoCompleteSource = AutoCompleteSource.CustomSource;
            var lStrings = new AutoCompleteStringCollection();
            for (int iI = 0; iI < PRI_oRecent.Count; iI++)
                lStrings.Add(PRI_oRecent[iI][RecentLogins.UserId]);
            PRI_oTxtUserId.AutoCompleteCustomSource = lStrings;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void CloseWindow()
    {
        try
        {
            Close();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    public void EnableControls()
    {
        try
        {
            // Closing the window ends the application again, now that no login is being handed
            // off.
            PRI_bDontExit = false;
            MainFrame.LoginMenu(true);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    
    public void SetFocus()
    {
        try
        {
            // Used after a failed login, when the user ID is usually still filled and only the
            // password needs typing.
            PRI_oTxtPassword.Select();
            PRI_oTxtPassword.Focus();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblOMNEClick(object oSender, EventArgs oArgs)
    {
        try
        {
            // Clicking the small logo label hands off to AppMain.GoOMNE.
            AppMain.GoOMNE();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
    {
        try
        {
            doLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Fades in at 0.1 every 20 ms, reaching full opacity in about 10 ticks (200 ms).
    /// </summary>
    private void TmOpenTick(object oSender, EventArgs oArgs)
    {
        try
        {
            Opacity += PRI_dOpacityIncrement;
            if (Opacity >= 1)
            {
                PRI_oTmOpen.Stop();
                Opacity = 1;
                // Setting 1 explicitly pins the final value whatever rounding the added steps
                // produce; the window is activated once it is fully visible.
                Activate();
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Fades out at 0.08 every 20 ms, about 13 ticks (260 ms), and then hides rather than closes.
    /// </summary>
    private void TmCloseTick(object oSender, EventArgs oArgs)
    {
        try
        {
            Opacity -= PRI_dOpacityDecrement;
            if (Opacity <= 0)
            {
                PRI_oTmClose.Stop();
                // Opacity is left near zero; ShowLogin sets it back to 1 when the window is
                // reused.
                Visible = false;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }



    /// <summary>
    /// Drags the whole window. In the sub-form that is the parent form. The offset is taken from
    /// the cursor to the form's top-left corner in screen coordinates.
    /// </summary>
    protected virtual void ControlMouseDown(object oSender, MouseEventArgs oArgs)
    {
        try
        {
            if (oArgs.Button == MouseButtons.Left)
            {
                PRI_bDragging = true;
                Form lForm;
                // In the sub-form the parent is the window on screen, so the parent is moved.
                if (!PRI_bAlternate)
                    lForm = this;
                else
                    lForm = Parent as Form;
                Rectangle lRect = lForm.Bounds;
                PRI_oOffsetPoint = PointToScreen(new Point(oArgs.X, oArgs.Y));
                PRI_oOffsetPoint.Offset(-lRect.Left, -lRect.Top);
                PRI_oFormRect = lForm.Bounds;
                // Clears focus unless an empty user or password box holds it, the same rule
                // WndProc applies to clicks outside an input.
                if ((!PRI_oTxtUserId.Focused || PRI_oTxtUserId.Text.Length != 0) &&
                    (!PRI_oTxtPassword.Focused || PRI_oTxtPassword.Text.Length != 0))
                    ActiveControl = null;
            }
            else if (oArgs.Button == MouseButtons.Right)
            {
                // A single right click opens the Cancel menu at the cursor; double clicks are
                // ignored.
                if (oArgs.Clicks == 1)
                {
                    PRI_oMnuCxt.Show((Control) PRI_oPnlTop1, PRI_oPnlTop1.PointToClient(Control.MousePosition));
                }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    protected void FrmMouseDown(object oSender, MouseEventArgs oArgs)
    {
        try
        {
            // Labels open the menu but do not start a drag, since they are wired only for the
            // right button.
            if (oArgs.Button == MouseButtons.Right)
            {
                if (oArgs.Clicks == 1)
                {
                    PRI_oMnuCxt.Show((Control) PRI_oPnlTop1, PRI_oPnlTop1.PointToClient(Control.MousePosition));
                }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// The cursor point is clamped to the current screen's working area so the window cannot be
    /// dragged fully off-screen. The form is then placed at cursor minus offset.
    /// </summary>
    private void doMove(Point oPoint)
    {
        try
        {
            Screen lScreen;
            Form lForm;
            if (!PRI_bAlternate)
                lForm = this;
            else
                lForm = Parent as Form;
            // Converts from this form's client coordinates to screen coordinates before the
            // working-area test.
            oPoint = PointToScreen(oPoint);
            lScreen = Screen.FromPoint(oPoint);
            // Clamping example: with a working area from 0 to 1920 wide, a cursor at x -15 is
            // treated as 0.
            if (!lScreen.WorkingArea.Contains(oPoint))
            {
                oPoint.X = NormalizeInside(oPoint.X, lScreen.WorkingArea.Left, lScreen.WorkingArea.Right);
                oPoint.Y = NormalizeInside(oPoint.Y, lScreen.WorkingArea.Top, lScreen.WorkingArea.Bottom);
            }
            // Subtracting the mouse-down offset keeps the grabbed point under the cursor.
            oPoint.Offset(-PRI_oOffsetPoint.X, -PRI_oOffsetPoint.Y);
            PRI_oFormRect.Location = oPoint;
            PRI_oFormOffsetPoint.X = PRI_iStickGap + 1;
            PRI_oFormOffsetPoint.Y = PRI_iStickGap + 1;
            if (PRI_oFormOffsetPoint.X == PRI_iStickGap + 1)
                PRI_oFormOffsetPoint.X = 0;
            if (PRI_oFormOffsetPoint.Y == PRI_iStickGap + 1)
                PRI_oFormOffsetPoint.Y = 0;
            PRI_oFormRect.Offset(PRI_oFormOffsetPoint);
            lForm.Bounds = PRI_oFormRect;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    protected void ControlMouseUp(object oSender, MouseEventArgs oArgs)
    {
        try
        {
            if (oArgs.Button == MouseButtons.Left)
                PRI_bDragging = false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    protected void ControlMouseMove(object oSender, MouseEventArgs oArgs)
    {
        try
        {
            if (PRI_bDragging)
                doMove(new Point(oArgs.X, oArgs.Y));
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Clamps iP1 into [iM1, iM2], with the bounds inclusive. For example, (5, 10, 20) gives 10.
    /// </summary>
    private int NormalizeInside(int iP1, int iM1, int iM2)
    {
        try
        {
            // Bounds are inclusive, so a value equal to either bound is returned as that bound.
            if (iP1 <= iM1)
                return iM1;
            if (iP1 >= iM2)
                return iM2;
            return iP1;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return iP1;
        }
    }

    private void MnuCancelClick(object oSender, EventArgs oArgs)
    {
        try
        {
            OmneConnDetails.LogIfEnabled("Menu: Closing login screen...");
            ExitLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    public void SetMessage(string sMessage)
    {
        // A null context is never a market data context, so the message goes to the orders pane.
        SetMessage(null, sMessage);
    }

    /// <summary>
    /// Advanced mode means the sub-form exists, is visible, and the flag is set; all three are
    /// required.
    /// </summary>
    private bool IsAdvancedOpen()
    {
        try
        {
            if (PRI_oMktLogin != null && PRI_oMktLogin.Visible && PRI_bAdvanced)
                return true;
            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Market data errors (Login_Price, Login_History, Login_Repository) are shown in the market
    /// data pane, and all other messages in the orders pane. Each pane's other label is cleared.
    /// </summary>
    public void SetMessage(string sCxt, string sMessage)
    {
        try
        {
            // The deny check reads the connection's DenyData flag, not this pane's, before routing
            // the message between panes.
            if (IsAdvancedOpen() && !AppMain.PUB_oOmneConn.DenyData)
            {
                if (sCxt == "Login_Price" || sCxt == "Login_History" || sCxt == "Login_Repository")
                {
                    PRI_oLblFailed.Text = string.Empty;
                    PRI_oLblFailed.Visible = false;
                    PRI_oMktLogin.PRI_oLblFailed.Text = sMessage;
                    PRI_oMktLogin.PRI_oLblFailed.Visible = true;
                }
                else
                {
                    PRI_oLblFailed.Text = sMessage;
                    PRI_oLblFailed.Visible = true;
                    PRI_oMktLogin.PRI_oLblFailed.Text = string.Empty;
                    PRI_oMktLogin.PRI_oLblFailed.Visible = false;
                }
            }
            else
            {
                PRI_oLblFailed.Text = sMessage;
                PRI_oLblFailed.Visible = true;
            }
            // Re-colours and re-aligns the Skip link after a message is shown.
            SetSkipSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Reuses the login window unless it is gone or disposed. The main frame is hidden and login
    /// controls are enabled again, so a retry is possible.
    /// </summary>
    public static void ShowLogin(string sCxt, string sMessage, bool bNew)
    {
        try
        {
            // A disposed window cannot be shown again, so a fresh one is built with the same
            // start-new choice.
            if (AppMain.PUB_oLoginWindow == null || AppMain.PUB_oLoginWindow.Disposing ||
                AppMain.PUB_oLoginWindow.IsDisposed)
            {
                AppMain.PUB_oLoginWindow = new Login(null, false, bNew);
            }
            if (AppMain.PUB_oMainFrame != null && AppMain.PUB_oMainFrame.Visible)
            {
                // Hides the main frame so only the login window is on screen.
                AppMain.PUB_oMainFrame.Hide();
            }
            SplashScreen.CloseForm();
            // Shown directly at full opacity, with no fade, because Opacity is set to 1 right
            // after.
            AppMain.PUB_oLoginWindow.Show();
            AppMain.PUB_oLoginWindow.StartNew = bNew;
            AppMain.PUB_oLoginWindow.Opacity = 1;
            // Clears DontExit, so closing this reused window exits the application again.
            AppMain.PUB_oLoginWindow.EnableControls();
            AppMain.PUB_oLoginWindow.SetMessage(sCxt, sMessage);
            // The password box gets focus because a retry usually only needs a new password.
            AppMain.PUB_oLoginWindow.PRI_oTxtPassword.Select();
            AppMain.PUB_oLoginWindow.PRI_oTxtPassword.Focus();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblSkipClick(object oSender, EventArgs oArgs)
    {
        try
        {
            SkipSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblRememberClick(object oSender, EventArgs oArgs)
    {
        try
        {
            LblRememberEnterPressed();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblAggClick(object oSender, EventArgs oArgs)
    {
        try
        {
            SetAggSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetAggSettings()
    {
        try
        {
            // Toggles rather than sets; EnableAggSettings is the variant that forces it on.
            PRI_bAgg = !PRI_bAgg;
            if (!PRI_bAgg)
            {
                PRI_oLblAgg.Text = "Aggregated Quotes [Off]";
                PRI_oLblAgg.LinkColor = PRI_oDisCol;
            }
            else
            {
                PRI_oLblAgg.Text = "Aggregated Quotes [On]";
                PRI_oLblAgg.LinkColor = Color.Yellow;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void EnableAggSettings()
    {
        try
        {
            // Forces aggregation on whatever its current state, unlike SetAggSettings, which
            // toggles.
            PRI_bAgg = true;
            PRI_oLblAgg.Text = "Aggregated Quotes [On]";
            PRI_oLblAgg.LinkColor = Color.Yellow;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void EnableSelLoadSettings()
    {
        try
        {
            PRI_bSelAcc = true;
            PRI_oLblSelAcc.Text = "Selective Load [On]";
            PRI_oLblSelAcc.LinkColor = Color.Yellow;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void DisableSelLoadSettings()
    {
        try
        {
            PRI_bSelAcc = false;
            PRI_oLblSelAcc.Text = "Selective Load [Off]";
            PRI_oLblSelAcc.LinkColor = PRI_oDisCol;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LbTryWebEnterPressed()
    {
        try
        {
            AppMain.GoWeb();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Turning Remember off deletes the saved entry first. If that deletion fails, the flag is left
    /// unchanged. The user ID is also dropped from both panes' autocomplete.
    /// </summary>
    private void LblRememberEnterPressed()
    {
        try
        {
            // The else belongs to the inner if: the autocomplete entries are removed only after
            // the saved entry was deleted.
            if (PRI_bRemember)
                if (!OmneConnDetails.DeleteRecentLogin(PRI_bIndLogin, PRI_oTxtUserId.Text, true))
                    return;
                else
                {
                    PRI_oTxtUserId.AutoCompleteCustomSource.Remove(PRI_oTxtUserId.Text);
                    if (IsAdvancedOpen())
                    {
                        // In the sub-form the parent's list is updated too; in the orders form,
                        // the sub-form's list.
                        if (PRI_bAlternate)
                            ((Login)Parent).PRI_oTxtUserId.AutoCompleteCustomSource.Remove(PRI_oTxtUserId.Text);
                        else
                            PRI_oMktLogin.PRI_oTxtUserId.AutoCompleteCustomSource.Remove(PRI_oTxtUserId.Text);
                    }
                }
            PRI_bRemember = !PRI_bRemember;
            SetRememberSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblEnableLoggingClick(object oSender, EventArgs oArgs)
    {
        try
        {
            // The link's text tells which mode the constructor chose: Support opens the menu below
            // the link, anything else toggles logging.
            if (PRI_oLblEnableLogging.Text == "Support")
                PRI_oMnuSupport.Show(PRI_oLblEnableLogging, new Point(0, PRI_oLblEnableLogging.Height));
            else
                this.EnableLogging();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    /// <summary>
    /// Create Log file if user supplies a valid one
    /// </summary>
    private string GetLogFileName()
    {
        try
        {
            var dlgSave = new SaveFileDialog();
            dlgSave.Filter = "Text Files(*.txt)|*.txt";
            dlgSave.AddExtension = true;
            dlgSave.FileName = "Welteno Trader Pro";
            if (dlgSave.ShowDialog() != DialogResult.OK)
                return null;
            string sFName = dlgSave.FileName;
            int ind;
            // Removes the last .txt, so run.txt becomes run, which is the base name that is
            // stored.
            ind = dlgSave.FileName.LastIndexOf(".txt");
            if (ind != -1)
                sFName = sFName.Remove(ind, 4);
            try
            {
                // Creates an empty base name plus .cur.txt to prove the location is writable; if
                // that fails, logging stays off and the user is told why.
                var fs = new FileStream(sFName + ".cur.txt", FileMode.Create);
                fs.Close();
            }
            catch (Exception oE)
            {
                AppMain.pMessage("Could not create log file.\n\n" + oE.Message);
                return null;
            }
            return sFName;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return null;
        }
    }

    /// <summary>
    /// A file is only asked for when turning logging on. If the dialog is cancelled, the flag stays
    /// off.
    /// </summary>
    private void EnableLogging()
    {
        try
        {
            if (!AppMain.PUB_bEnableLogging)
            {
                var sb = GetLogFileName();
                if (sb == null)
                    return;
                AppMain.PUB_sLogFile = sb;
            }
            // Reached for switching off too, in which case no file is asked for and the old file
            // name is kept.
            AppMain.PUB_bEnableLogging = !AppMain.PUB_bEnableLogging;
            SetEnableLogging();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetEnableLogging()
    {
        try
        {
            // With automatic logging the Support link always stays grey, even while logging is on.
            if (AppMain.PUB_bEnableLogging && !ConfiguationSettings.IS_AUTO_LOG_SET)
            {
                PRI_oLblEnableLogging.ActiveLinkColor = PRI_oLblEnableLogging.LinkColor = PRI_oEnCol;
            }
            else
            {
                PRI_oLblEnableLogging.ActiveLinkColor = PRI_oLblEnableLogging.LinkColor = PRI_oDisCol;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    private void SkipSettings()
    {
        try
        {
            // A global flag, so the change applies to the whole application and not just this
            // window.
            AppMain.PUB_bSkipSettings = !AppMain.PUB_bSkipSettings;
            SetSkipSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Hides Advanced and moves Remember and Skip Settings up one row each. Remember must take
    /// Skip's old Top before Skip moves.
    /// </summary>
    private void UnsetAdvanced()
    {
        try
        {
            PRI_oLblAdvanced.Visible = false;
            PRI_oLblRemember.Top = PRI_oLblSkipSettings.Top;
            PRI_oLblSkipSettings.Top = PRI_oLblAdvanced.Top;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetSkipSettings()
    {
        try
        {
            if (AppMain.PUB_bSkipSettings)
            {
                PRI_oLblSkipSettings.LinkColor = PRI_oEnCol;
            }
            else
            {
                PRI_oLblSkipSettings.LinkColor = PRI_oDisCol;
            }
            // The Skip link's right edge follows the Cancel link's right edge.
            PRI_oLblSkipSettings.Left = PRI_oLblKill.Right - PRI_oLblSkipSettings.Width;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetAdvancedOptions()
    {
        try
        {
            // Right-aligns the three sub-form option links to the Cancel link's right edge, like
            // the other link column.
            PRI_oLblDenyData.Left = PRI_oLblKill.Right - PRI_oLblDenyData.Width;
            PRI_oLblHost.Left = PRI_oLblKill.Right - PRI_oLblHost.Width;
            PRI_oLblClient.Left = PRI_oLblKill.Right - PRI_oLblClient.Width;

        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }

    }
    
    private void SetRememberSettings()
    {
        try
        {
            if (PRI_bRemember)
            {
                PRI_oLblRemember.LinkColor = PRI_oEnCol;
            }
            else
            {
                PRI_oLblRemember.LinkColor = PRI_oDisCol;
            }
            // Re-aligned on every change, so Remember stays right-aligned with the other links.
            PRI_oLblRemember.Left = PRI_oLblKill.Right - PRI_oLblRemember.Width;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblKillClick(object oSender, EventArgs oArgs)
    {
        try
        {
            OmneConnDetails.LogIfEnabled("Link: Closing login screen...");
            ExitLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblEnableLoggingEnterPressed()
    {
        try
        {
            if (PRI_oLblEnableLogging.Text == "Support")
                PRI_oMnuSupport.Show(PRI_oLblEnableLogging, new Point(0, PRI_oLblEnableLogging.Height));
            else
                this.EnableLogging();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void GetSupport()
    {
        try
        {
            AppMain.GoWebSupport();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblSkipEnterPressed()
    {
        try
        {
            SkipSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblKillEnterPressed()
    {
        try
        {
            OmneConnDetails.LogIfEnabled("Link, Key: Closing login screen...");
            ExitLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// A user ID that matches a saved login fills in its password, system, gateway and aggregation.
    /// The password handler is detached meanwhile so the filled text does not count as a user edit.
    /// If there is no match, Remember is turned off and a saved password is marked.
    /// </summary>
    private void TxtUserIdTextChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            // Re-checks the space warning on every keystroke.
            ShowBTip();
            // Lets the Remember tip show again the next time the password box is entered.
            PRI_bTipOnEnter = false;
            // The token uses the user ID for both arguments, so the lookup depends on that text
            // only.
            string sToken = AppMain.generateToken(PRI_oTxtUserId.Text, PRI_oTxtUserId.Text);
            if (PRI_oRecent.Contains(sToken))
            {
                Data<string, RecentLogins> lData = PRI_oRecent[sToken];
                PRI_oTxtPassword.TextChanged -= TxtPwdTextChanged;
                PRI_oTxtPassword.Text = lData[RecentLogins.Password];
                UnMarkPassword();
                PRI_bSavedPwd = true;
                PRI_oTxtPassword.TextChanged += TxtPwdTextChanged;
                // In source mode the stored source name is what the picker holds.
                if (!PRI_bIndLogin)
                    PRI_oCbSystem.SelectedItem = lData[RecentLogins.System];
                else
                    PRI_oCbSystem.SelectedItem = lData[RecentLogins.Source];
                PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
                // The gateway is applied only when one was stored, so an empty value keeps the
                // list's current choice.
                if (!String.IsNullOrEmpty(lData[RecentLogins.Gateway]))
                    PRI_oCbGateway.SelectedItem = lData[RecentLogins.Gateway];
                // SetAggSettings toggles, so this turns aggregation on only if it is currently
                // off.
                if (String.Compare(lData[RecentLogins.Agg], "true") == 0)
                    SetAggSettings();
                // A matched user always switches Remember on.
                PRI_bRemember = true;
                SetRememberSettings();
            }
            else
            {
                if (PRI_bRemember)
                {
                    if (PRI_bSavedPwd)
                    {
                        MarkPassword();
                        PRI_bSavedPwd = false;
                    }
                    // Remember is turned off for any user ID not in the list, even one the user
                    // chose to remember by hand.
                    PRI_bRemember = false;
                    SetRememberSettings();
                }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Used after the last login is restored: it applies the stored aggregation and Remember the
    /// same way the lookup path does, without refilling the fields.
    /// </summary>
    private void TxtUserIdTextChanged(Data<string, RecentLogins> oData)
    {
        try
        {
            if (String.Compare(oData[RecentLogins.Agg], "true") == 0)
                SetAggSettings();
            PRI_bRemember = true;
            SetRememberSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void MarkPassword()
    {
        try
        {
            // PRI_oPwd is null until SetLinkedControls runs, so calls before OnLoad change
            // nothing. Gold marks a password no longer tied to the typed user or system.
            if (PRI_oPwd != null)
                PRI_oPwd.PRI_oLink.LinkColor = Color.Gold;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void UnMarkPassword()
    {
        try
        {
            // Restores the normal colour once the box again holds a matching saved password.
            if (PRI_oPwd != null)
                PRI_oPwd.PRI_oLink.LinkColor = PRI_oTxtCol;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Restores the most recent entry. For the sub-form, a stored market data flag selects the
    /// market data fields. A stored "disabled" orders flag selects the display fields and turns
    /// orders off.
    /// </summary>
    private void SetLastLoginData(out bool bAdvancedOpen)
    {
        // Assigned before the try, so an exception or an empty list still returns true.
        bAdvancedOpen = true;
        try
        {
            if (PRI_oRecent.Count == 0)
                return;
            // The last entry in the list is the one restored.
            Data<string, RecentLogins> lData = PRI_oRecent[PRI_oRecent.Count - 1];
            // The sub-form restores market data fields only when the entry has a stored market
            // data flag; otherwise it falls through to the orders fields below.
            if (PRI_sSource == null && PRI_bAlternate && !String.IsNullOrEmpty(lData[RecentLogins.DisabledMkt]))
            {
                // Handlers are detached so restoring the text does not trigger the lookup or the
                // changed-password logic.
                PRI_oTxtUserId.TextChanged -= TxtUserIdTextChanged;
                PRI_oTxtUserId.Text = lData[RecentLogins.UserIdMkt];
                PRI_oTxtUserId.TextChanged += TxtUserIdTextChanged;
                PRI_oTxtPassword.TextChanged -= TxtPwdTextChanged;
                PRI_oTxtPassword.Text = lData[RecentLogins.PasswordMkt];
                PRI_bSavedPwd = true;
                PRI_oTxtPassword.TextChanged += TxtPwdTextChanged;
                PRI_oCbSystem.SelectedItem = lData[RecentLogins.SystemMkt];
                // The gateway is restored only when the stored system is in the list;
                // PRI_sDefGateway also carries it to the next gateway rebuild.
                if (PRI_oCbSystem.SelectedItem != null)
                {
                    PRI_sDefGateway = lData[RecentLogins.GatewayMkt];
                    PRI_oCbGateway.SelectedItem = PRI_sDefGateway;
                }
                PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
                // Compared case-insensitively with true's text, so stored True or true both match.
                if (String.Compare(lData[RecentLogins.IsHost], true.ToString(), true) == 0)
                    EnDisHost(true);
                if (String.Compare(lData[RecentLogins.IsClient], true.ToString(), true) == 0)
                    EnDisClient();
                if (String.Compare(lData[RecentLogins.DisabledMkt], true.ToString(), true) == 0)
                    EnDisDenyData();
                // Applies the stored aggregation and turns Remember on, as a lookup match would.
                TxtUserIdTextChanged(lData);
                return;
            }
            // A stored Disabled flag means orders were off for that login, so the display fields
            // hold the values to restore.
            bool bIsZero = false;
            if (String.Compare(lData[RecentLogins.Disabled], true.ToString(), true) == 0)
                bIsZero = true;
            PRI_oTxtUserId.TextChanged -= TxtUserIdTextChanged;
            if (!bIsZero)
                PRI_oTxtUserId.Text = lData[RecentLogins.UserId];
            else
                PRI_oTxtUserId.Text = lData[RecentLogins.UserIdDisp];
            PRI_oTxtUserId.TextChanged += TxtUserIdTextChanged;
            PRI_oTxtPassword.TextChanged -= TxtPwdTextChanged;
            if (!bIsZero)
                PRI_oTxtPassword.Text = lData[RecentLogins.Password];
            else
                PRI_oTxtPassword.Text = lData[RecentLogins.PasswordDisp];
            PRI_bSavedPwd = true;
            PRI_oTxtPassword.TextChanged += TxtPwdTextChanged;
            // Selective load is only switched on here, never off.
            if (String.Compare(lData[RecentLogins.SelLoad], "true", true) == 0)
                EnableSelLoadSettings();
            if (!PRI_bIndLogin)
            {
                if (!bIsZero)
                    PRI_oCbSystem.SelectedItem = lData[RecentLogins.System];
                else
                    PRI_oCbSystem.SelectedItem = lData[RecentLogins.SystemDisp];
            }
            else
                PRI_oCbSystem.SelectedItem = lData[RecentLogins.Source];
            if (PRI_oCbSystem.SelectedItem != null)
            {
                if (!bIsZero)
                    PRI_sDefGateway = lData[RecentLogins.Gateway];
                else
                    PRI_sDefGateway = lData[RecentLogins.GatewayDisp];
                PRI_oCbGateway.SelectedItem = PRI_sDefGateway;
            }
            PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
            // Runs once at load while orders are still on, so this toggle switches them off.
            if (bIsZero)
                EnDisDenyOrders();
            TxtUserIdTextChanged(lData);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void TxtPreviewKeyDown(object oSender, PreviewKeyDownEventArgs oArgs)
    {
        try
        {
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }


    /// <summary>
    /// When the system is changed away from the one saved for this user, the saved password is
    /// marked as no longer tied to it.
    /// </summary>
    private void CbSystemCommitted(object oSender, EventArgs oArgs)
    {
        try
        {
            // Tag holds the last committed selection; re-committing the same system does nothing.
            if ((PRI_oCbSystem.Tag as string) == (PRI_oCbSystem.SelectedItem as string))
                return;
            PRI_oCbSystem.Tag = PRI_oCbSystem.SelectedItem;
            // Only a saved password can be tied to a system, so other passwords are left alone.
            if (!PRI_bSavedPwd)
                return;
            string sToken = AppMain.generateToken(PRI_oTxtUserId.Text, PRI_oTxtUserId.Text);
            if (PRI_oRecent.Contains(sToken))
            {
                Data<string, RecentLogins> lData = PRI_oRecent[sToken];
                // An entry with no stored system never marks the password.
                if (!String.IsNullOrEmpty(lData[RecentLogins.System]))
                    if (lData[RecentLogins.System] != PRI_oCbSystem.Text)
                    {
                        MarkPassword();
                        PRI_bSavedPwd = false;
                    }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void TxtPwdEnabledChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            // The eye is hidden while the box is disabled, and shown again on enable only if there
            // is text.
            if (!PRI_oTxtPassword.Enabled)
            {
                PRI_oLblEye.Visible = false;
                return;
            }
            if (PRI_oTxtPassword.Text.Length != 0)
            {
                PRI_oLblEye.Visible = true;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Any edit marks the password as user-typed, so doLogin clears it after use. The eye stays
    /// visible while it is pressed (orange).
    /// </summary>
    private void TxtPwdTextChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            PRI_bSavedPwd = false;
            PRI_bPwdChanged = true;
            doShowInfoTip();
            if (PRI_oLblEye.BackColor != Color.Orange)
                PRI_oLblEye.Visible = PRI_oTxtPassword.TextLength != 0;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private bool doShowInfoTip()
    {
        try
        {
            // The sub-form routes the tip through its parent, so it appears on the orders form's
            // Remember link.
            if (PRI_bAlternate)
                return ((Login)Parent).ShowInfoTip();
            return ShowInfoTip();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }

    private void LblVersionClick(object oSender, EventArgs oArgs)
    {
        try
        {
            SelectVersion();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblVersionEnterPressed()
    {
        try
        {
            SelectVersion();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblDeleteVersionClick(object oSender, EventArgs oArgs)
    {
        try
        {
            DeleteVersion();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblDeleteVersionEnterPressed()
    {
        try
        {
            DeleteVersion();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void DeleteVersion()
    {
        try
        {
            if (AppMain.pMessage("Delete the selected update?", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                string sError;
                // On success the version list is rebuilt; on failure the error, if any, is shown.
                if (Updater.DeleteVersion(PRI_oLblVersion.Text, PRI_oLblVersion.Tag as string, out sError,
                                          PRI_sUpdateVersion))
                    SetVersion();
                else if (!string.IsNullOrEmpty(sError))
                    AppMain.pMessage(sError);
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void CopyVersion(Login oSource, Login oTarget)
    {
        try
        {
            // The target's list is rebuilt first, so SetSelectedVersion checks the delete
            // condition against that target's own item count.
            oTarget.SetVersion();
            oTarget.SetSelectedVersion(oSource.PRI_oLblVersion.Text, oSource.PRI_oLblVersion.Tag as string);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Lists the installed versions. It selects the updater's preferred index, or this install if
    /// there is none. With one version or fewer, the link is made inert.
    /// </summary>
    private void SetVersion()
    {
        try
        {
            System.Collections.Generic.List<string> lList, lPaths;
            ToolStripMenuItem lMnu;
            ToolStripMenuItem lSelect = null;
            PRI_oCxtVersion.Items.Clear();
            int ind;
            Updater.GetAvailableVersions(out lList, out lPaths, out PRI_sUpdateVersion, out ind, false);
            for (int ii = 0; ii < lList.Count; ii++)
            {
                lMnu = new ToolStripMenuItem(lList[ii], null, OnItemClick);
                lMnu.Tag = lPaths[ii];
                PRI_oCxtVersion.Items.Add(lMnu);
                // The running install is shown in bold.
                if (lPaths[ii] == Application.StartupPath)
                    lMnu.Font = new Font(lMnu.Font, FontStyle.Bold);
                // Only the first matching item is selected: the updater's preferred index if it
                // gave one, otherwise this install's path.
                if (lSelect == null)
                {
                    if (ind != -1)
                    {
                        if (ind == ii)
                        {
                            lSelect = lMnu;
                            lSelect.BackColor = Color.Moccasin;
                        }
                    }
                    else
                    {
                        if (lPaths[ii] == Application.StartupPath)
                            lSelect = lMnu;
                    }
                }
            }
            // When nothing matched, the fixed text below is shown with no path, so doLogin sees no
            // other version to run.
            if (lSelect != null)
                SetSelectedVersion(lSelect.Text, lSelect.Tag as string);
            else
                SetSelectedVersion("17.109.0.0", null);
            // With one entry or none the link loses its underline and tooltip, and SelectVersion
            // will not open the menu.
            if (PRI_oCxtVersion.Items.Count <= 1)
                try
                {
                    PRI_oLblVersion.LinkBehavior = LinkBehavior.NeverUnderline;
                    PRI_oTip.SetToolTip(PRI_oLblVersion, null);
                }
                catch
                {
                }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// The path goes in Tag; doLogin and RunVersion compare it with the startup path to decide
    /// whether to relaunch. Delete is shown only when more than one version exists.
    /// </summary>
    private void SetSelectedVersion(string sText, string sPath)
    {
        try
        {
            PRI_oLblVersion.Text = sText;
            PRI_oLblVersion.Tag = sPath;
            PRI_oLblDeleteVersion.Visible = false;
            PRI_oLblDeleteVersion.Tag = null;
            // The running install is grey; any other install is yellow, because choosing it leads
            // to a relaunch.
            if (sPath == Application.StartupPath)
            {
                PRI_oLblVersion.LinkColor = PRI_oDisCol;
            }
            else
            {
                PRI_oLblVersion.LinkColor = PRI_oEnCol;
            }
            // The delete link needs more than one version and the updater's permission for this
            // version.
            if (PRI_oCxtVersion.Items.Count > 1 && Updater.CanBeDeleted(sText, sPath))
            {
                PRI_oLblDeleteVersion.Visible = true;
                PRI_oLblDeleteVersion.Tag = true;
            }
            // With the designer sizes the Cancel link ends at 416, so an 88-wide version link gets
            // Left 325 and Right 413, and the delete link starts 2 pixels inside it, at 411.
            PRI_oLblVersion.Left = PRI_oLblKill.Right - PRI_oLblVersion.Width - 3;
            PRI_oLblDeleteVersion.Left = PRI_oLblVersion.Right - 2;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void OnItemClick(object oSender, object oArgs)
    {
        try
        {
            ToolStripMenuItem lSelected = oSender as ToolStripMenuItem;
            SetSelectedVersion(lSelected.Text, lSelected.Tag as string);
            // Choosing an item runs that version at once instead of waiting for login.
            RunVersion();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void CheckVersion(ToolStripMenuItem oItem)
    {
        try
        {
            // Leaves exactly the given item checked; every item in the version menu is a menu item
            // added by SetVersion.
            foreach (ToolStripMenuItem lMnu in PRI_oCxtVersion.Items)
            {
                if (lMnu == oItem)
                    lMnu.Checked = true;
                else
                    lMnu.Checked = false;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// An empty path or the current install does nothing. Otherwise this version is launched
    /// without credentials and the process exits.
    /// </summary>
    private void RunVersion()
    {
        try
        {
            if (String.IsNullOrEmpty(PRI_oLblVersion.Tag as string))
                return;
            if ((PRI_oLblVersion.Tag as string) != Application.StartupPath)
                if (Updater.RunThisVersion(PRI_oLblVersion.Tag as string, null, null, null, null, false, false, false,
                                           null, true, PRI_oLblVersion.Text,
                                           false, null, null, null, null, false, false, false, false, false, false, null))
                {
                    // After a successful launch the pending update is cleared before this process
                    // exits.
                    Updater.EmptyUpdateToRun();
                    OmneConnDetails.LogIfEnabled("Switching to version " + PRI_oLblVersion.Text + "...");
                    MainFrame.ApplicationExitNoOSE(false);
                }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SelectVersion()
    {
        try
        {
            // Opens below the link, centred under it horizontally.
            if (PRI_oCxtVersion.Items.Count > 1)
                PRI_oCxtVersion.Show(PRI_oLblVersion, new Point((int) (PRI_oLblVersion.Width/2.0),
                                                                PRI_oLblVersion.Height));
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Besides a valid system, the gateway position must be in range. The local Trader Pro entry is
    /// added after the real gateways, so it is exempt from this check.
    /// </summary>
    private bool ValidateGateway()
    {
        try
        {
            if (!PRI_oSystems.Contains(PRI_oCbSystem.Text))
                return false;
            LoginSystem lSys = PRI_oSystems[PRI_oCbSystem.Text];
            // No selection fails even if the list has entries.
            if (PRI_oCbGateway.SelectedIndex == -1)
                return false;
            if (PRI_oCbGateway.Text == "R | Trader Pro (on this machine)")
                return true;
            // Any other position past the real gateways is out of range.
            if (PRI_oCbGateway.SelectedIndex >= lSys.PUB_oGateways.Count)
                return false;
            return true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }
    /// <summary>
    /// The local Trader Pro gateway cannot be combined with allowing plug-ins.
    /// </summary>
    private bool ValidateGatewayInv()
    {
        try
        {
            // Applies only in the sub-form, where the local entry can appear.
            if (PRI_bAlternate && PRI_oCbGateway.Text == "R | Trader Pro (on this machine)")
                if (PRI_bHost)
                    return false;
            return true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }
    }

    /// <summary>
    /// Rebuilds the gateway list. Selection order: the command-line gateway, then the saved default
    /// (consumed once), then the system default, then the first entry.
    /// </summary>
    private void CbSystemIndexChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            // Cleared first, so an unknown system leaves the gateway list empty and validateInput
            // later reports it.
            PRI_oCbGateway.Items.Clear();
            if (PRI_oSystems == null || !PRI_oSystems.Contains(PRI_oCbSystem.Text))
                return;
            LoginSystem lSys = PRI_oSystems[PRI_oCbSystem.Text];
            System.Collections.Generic.List<String> lGateways = lSys.PUB_oGateways;
            for (int ii = 0; ii < lGateways.Count; ii++)
                PRI_oCbGateway.Items.Add(lGateways[ii]);
            // The local entry goes after the real gateways, which keeps list positions aligned
            // with PUB_oGateways.
            if (!PRI_bDenyData && PRI_bAlternate)
                PRI_oCbGateway.Items.Add("R | Trader Pro (on this machine)");
            // Command-line gateways win; the sub-form looks only at the market data gateway.
            if (AppMain.PUB_bAlternatePathway)
            {
                if (PRI_bAlternate && AppMain.PUB_sAGateway_Md != null)
                {
                    if (PRI_oCbGateway.FindStringExact(AppMain.PUB_sAGateway_Md) != -1)
                        PRI_oCbGateway.SelectedItem = AppMain.PUB_sAGateway_Md;
                }
                else if (AppMain.PUB_sAGateway != null && PRI_oCbGateway.FindStringExact(AppMain.PUB_sAGateway) != -1)
                    PRI_oCbGateway.SelectedItem = AppMain.PUB_sAGateway;
            }
            else
            {
                if (PRI_sDefGateway != null && PRI_oCbGateway.FindStringExact(PRI_sDefGateway) != -1)
                {
                    PRI_oCbGateway.SelectedItem = PRI_sDefGateway;
                    // Consumed, so later system changes fall back to each system's own default.
                    PRI_sDefGateway = null;
                }
            }
            // Setting SelectedItem to a name not in the list leaves the selection at -1, so the
            // next step still applies.
            if (PRI_oCbGateway.SelectedIndex == -1 && lSys.PUB_sDefaultGwy != null)
            {
                PRI_oCbGateway.SelectedItem = lSys.PUB_sDefaultGwy;
            }
            // Falls back to the first entry; each selection here raises CbGatewayIndexChanged,
            // which re-runs SetAgg.
            if (PRI_oCbGateway.Items.Count > 0 && PRI_oCbGateway.SelectedIndex == -1)
                PRI_oCbGateway.SelectedIndex = 0;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// The toggle is hidden when the system is unknown or the gateway has no aggregation support.
    /// Tag holds whether it is supported for later visibility checks. The default aggregation is
    /// applied once.
    /// </summary>
    private void SetAgg()
    {
        try
        {
            if (PRI_oSystems == null)
                return;
            LoginSystem lSys;
            if (PRI_oSystems.Contains(PRI_oCbSystem.Text))
                lSys = PRI_oSystems[PRI_oCbSystem.Text];
            else
            {
                PRI_oLblAgg.Tag = false;
                PRI_oLblAgg.Visible = false;
                return;
            }
            // A gateway position past the flag list counts as supported.
            if (PRI_oCbGateway.SelectedIndex != -1 && PRI_oCbGateway.SelectedIndex < lSys.PUB_bAggSupported.Count &&
                !lSys.PUB_bAggSupported[PRI_oCbGateway.SelectedIndex])
            {
                PRI_oLblAgg.Tag = false;
                PRI_oLblAgg.Visible = false;
            }
            else
            {
                PRI_oLblAgg.Tag = true;
                // The toggle is made visible here only while the system picker itself is hidden;
                // CbSystemOnVisibleChanged handles the other transitions.
                if (!PRI_oCbSystem.Visible)
                {
                    PRI_oLblAgg.Visible = true;
                    SetLinkedControls();
                    PositionAgg();
                }
                // The stored default turns aggregation on only when it is off, and only the first
                // time.
                if (!PRI_bAgg)
                    if (PRI_bDefAgg != null && PRI_bDefAgg == true)
                    {
                        SetAggSettings();
                        PRI_bDefAgg = null;
                    }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Places the toggle just past the system text plus the arrow icon width, capped at the link's
    /// width.
    /// </summary>
    private void PositionAgg()
    {
        try
        {
            if (PRI_oSys == null)
                return;
            // Example: text measuring 80.4 pixels rounds to 80, plus an image width of 16 gives
            // 96; if the link were only 90 wide, w would be capped at 90.
            int w = (int) Math.Round(PRI_oSys.PRI_oLink.CreateGraphics().MeasureString(PRI_oCbSystem.Text,
                                         PRI_oSys.PRI_oLink.Font).Width) + PRI_oIm.ImageSize.Width;
            if (w > PRI_oSys.PRI_oLink.Width)
                w = PRI_oSys.PRI_oLink.Width;
            PRI_oLblAgg.Left = PRI_oSys.PRI_oLink.Left + w;
            PRI_oLblAgg.Top = PRI_oSys.PRI_oLink.Top;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void PositionSelAcc()
    {
        try
        {
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    private void LblAggEnterPressed()
    {
        try
        {
            SetAggSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblSelAccClick(object oSender, EventArgs oArgs)
    {
        try
        {
            SetSelAccSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void LblSelAccEnterPressed()
    {
        try
        {
            SetSelAccSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void SetSelAccSettings()
    {
        try
        {
            // Turning selective load off needs no confirmation; turning it on does.
            if (PRI_bSelAcc)
            {
                DisableSelLoadSettings();
                return;
            }

            if (AppMain.pMessage(
                                 "Enable selective load for admin logins?\n\nAfter login, use 'Load Accounts' in the IB Dashboard to selectively load accounts.",
                                 MessageBoxButtons.OKCancel,
                                 MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                return;
            EnableSelLoadSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    private void CbGatewayIndexChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            // Plug-ins only apply in the sub-form.
            if (!PRI_bAlternate)
                PositionSelAcc();
            else if (PRI_oCbGateway.Text == "R | Trader Pro (on this machine)" && PRI_bHost)
                EnDisHost(true);
            // With Advanced open the aggregation toggle stays hidden, so it is not re-evaluated.
            if (!IsAdvancedOpen())
                SetAgg();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void CbSystemOnVisibleChanged()
    {
        try
        {
            // While the system picker is showing, the toggle is hidden; when it hides, the toggle
            // returns if the gateway supports aggregation and Advanced is closed.
            if (PRI_oCbSystem.Visible)
            {
                PRI_oLblAgg.Visible = false;
            }
            else
            {
                if (!IsAdvancedOpen())
                {
                    PRI_oLblAgg.Visible = PRI_oLblAgg.Tag != null && (bool) PRI_oLblAgg.Tag;
                    if (PRI_oLblAgg.Visible)
                        PositionAgg();
                }
                else
                {
                    PositionSelAcc();
                }
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void CbSystemVisibleChanged(object oSender, EventArgs oArgs)
    {
        try
        {
            CbSystemOnVisibleChanged();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Tab and Shift+Tab follow the custom order across both panes. Enter posts doLogin with
    /// BeginInvoke so the key handling finishes first.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
    {
        try
        {
            if (oKeyData == Keys.Tab)
            {
                if (TraverseTab()) return true;
            }
            else if (oKeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                if (TraverseTabRev()) return true;
            }
            else if (oKeyData == Keys.Return)
            {
                BeginInvoke(new Action(doLogin));
                // Returning true swallows Enter, so no control also handles it.
                return true;
            }
            return base.ProcessCmdKey(ref oMsg, oKeyData);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            // An exception also swallows the key.
            return true;
        }
    }

    /// <summary>
    /// The forward tab order is: user, password, system, aggregation if shown, then gateway. From
    /// the sub-form's version link it jumps back to the parent's user field.
    /// </summary>
    private bool TraverseTab()
    {
        try
        {
            Control ctrl = ActiveControl;
            // Until SetLinkedControls has run, normal Windows tab order applies.
            if (PRI_oUsr == null)
                return false;
            bool bEnabled;
            if (PRI_bAlternate && ctrl == PRI_oLblVersion)
            {
                var oL = (Login)Parent;
                oL.PRI_oUsr.EnableControl(true);
                return true;
            } 
            // From the top panel, Tab starts at the user field.
            if (ctrl == PRI_oPnlTop1)
            {
                PRI_oUsr.EnableControl(true);
                return true;
            }
            if ((ctrl == null) || (ctrl == PRI_oPnlTop1) || (ctrl == PRI_oLblVersion) || ctrl == PRI_oLblWebApp)
            {
                // In the orders form with Advanced open, these positions lead into the sub-form's
                // Copy link.
                if (IsAdvancedOpen() && !PRI_bAlternate)
                {
                    PRI_oMktLogin.PRI_oLblCopy.Select();
                    PRI_oMktLogin.PRI_oLblCopy.Focus();
                }
                else
                {
                    PRI_oUsr.EnableControl(true);
                }
                return true;
            }
            if ((ctrl == PRI_oUsr.PRI_oLink) || (ctrl == PRI_oUsr.PRI_oControl))
            {
                PRI_oPwd.EnableControl(true);
                return true;
            }
            if ((ctrl == PRI_oPwd.PRI_oLink) || (ctrl == PRI_oPwd.PRI_oControl))
            {
                PRI_oSys.EnableControl(true);
                return true;
            }
            if ((ctrl == PRI_oSys.PRI_oLink) || (ctrl == PRI_oSys.PRI_oControl))
            {
                // Aggregation joins the order only when supported and Advanced is closed.
                bEnabled = PRI_oLblAgg.Tag != null && (bool) PRI_oLblAgg.Tag;
                if (IsAdvancedOpen())
                    bEnabled = false;
                if (bEnabled)
                {
                    PRI_oLblAgg.Select();
                    PRI_oLblAgg.Focus();
                }
                else
                {
                    PRI_oGwy.EnableControl(true);
                }
                return true;
            }
            if (ctrl == PRI_oLblSelAcc)
            {
                PRI_oGwy.EnableControl(true);
                return true;
            }
            if (ctrl == PRI_oLblAgg)
            {
                PRI_oGwy.EnableControl(true);
                return true;
            }
            // Positions not listed fall back to the form's default tab handling.
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
            return false;
        }
    }

    /// <summary>
    /// This is the reverse of TraverseTab. From the user field it goes to plug-ins in the sub-form,
    /// or to the sub-form's version link in advanced mode.
    /// </summary>
    private bool TraverseTabRev()
    {
        try
        {
            Control ctrl = ActiveControl;
            if (PRI_oUsr == null)
                return false;
            bool bEnabled;
            if (ctrl == PRI_oUsr.PRI_oControl || ctrl == PRI_oUsr.PRI_oLink)
            {
                // In the sub-form, backwards from the user field goes to Allow Plug-ins.
                if (PRI_bAlternate)
                {
                    PRI_oLblHost.Select();
                    PRI_oLblHost.Focus();
                    return true;
                }
                if (IsAdvancedOpen())
                {
                    PRI_oMktLogin.PRI_oLblVersion.Select();
                    PRI_oMktLogin.PRI_oLblVersion.Focus();
                    return true;
                }
            }
            else
            {
                // The hidden toolbar counts as the step after the gateway.
                if (ctrl == PRI_oTbBar)
                {
                    PRI_oGwy.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oGwy.PRI_oLink || ctrl == PRI_oGwy.PRI_oControl)
                {
                    bEnabled = PRI_oLblAgg.Tag != null && (bool) PRI_oLblAgg.Tag;
                    if (IsAdvancedOpen())
                        bEnabled = false;
                    if (bEnabled)
                    {
                        PRI_oLblAgg.Select();
                        PRI_oLblAgg.Focus();
                    }
                    else
                        PRI_oSys.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oLblSelAcc)
                {
                    PRI_oSys.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oLblAgg)
                {
                    PRI_oSys.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oSys.PRI_oLink || ctrl == PRI_oSys.PRI_oControl)
                {
                    PRI_oPwd.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oPwd.PRI_oLink || ctrl == PRI_oPwd.PRI_oControl)
                {
                    PRI_oUsr.EnableControl(true);
                    return true;
                }
                if (ctrl == PRI_oUsr.PRI_oLink || ctrl == PRI_oUsr.PRI_oControl)
                {
                    PRI_oLblVersion.Select();
                    PRI_oLblVersion.Focus();
                    return true;
                }
                // From the sub-form's Copy link, backwards goes to the parent's web app link.
                if (ctrl == PRI_oLblCopy && PRI_bAlternate)
                {
                    var lOrders = Parent as Login;
                    lOrders.PRI_oLblWebApp.Select();
                    lOrders.PRI_oLblWebApp.Focus();
                    return true;
                }
            }
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
            return false;
        }
    }

    /// <summary>
    /// Height of the caption row and everything below it, plus one pixel.
    /// </summary>
    private int GetAdvHeight()
    {
        // Example: panel height 270 and caption top 140 give 131, so expanding sets the form
        // height to 270 plus 131, which is 401.
        return PRI_oPnlTop1.Height - PRI_oLblCxt.Top + 1;
    }

    /// <summary>
    /// Embeds the sub-form as a child control docked at the bottom, which is why its Parent is this
    /// Login.
    /// </summary>
    private void InitMktLogin()
    {
        try
        {
            PRI_oMktLogin = new Login(null, true);
            // A form must stop being top-level before it can be added as a child control, or
            // WinForms throws.
            PRI_oMktLogin.TopLevel = false;
            PRI_oMktLogin.Dock = DockStyle.Bottom;
            Controls.Add(PRI_oMktLogin);
            // Made visible here; the constructor's SetAdvancedSettings(true) hides it again right
            // after.
            PRI_oMktLogin.Visible = true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblAdvancedEnterPressed()
    {
        try
        {
            // The sub-form forwards the Enter key to its parent, which owns the sub-form.
            if (PRI_bAlternate)
                ((Login)Parent).SetAdvancedSettings();
            else
                SetAdvancedSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblAdvancedClick(object oSender, EventArgs oArgs)
    {
        try
        {
            SetAdvancedSettings();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Expanding grows the form, copies the version selection to the sub-form, and hides this
    /// pane's footer links. Collapsing reverses this and copies the version back.
    /// </summary>
    private void SetAdvancedSettings(bool bInit = false)
    {
        try
        {
            // Builds the sub-form on demand if the constructor did not manage to.
            if (PRI_oMktLogin == null)
                InitMktLogin();
            // Expands only when hidden and not initialising; every other call, including every
            // bInit call, collapses.
            if (!PRI_oMktLogin.Visible && !bInit)
            {
                // The new height leaves room for the docked sub-form below the top panel.
                Height = PRI_oPnlTop1.Height + GetAdvHeight();
                CopyVersion(this, PRI_oMktLogin);
                PRI_oMktLogin.Visible = true;
                // The caption shows whether orders are on, and the top panel is enabled or
                // disabled to match.
                if (!PRI_bDenyOrders)
                {
                    PRI_oLblCxt.Text = "Orders [On]";
                    EnDisPnl1(true);
                }
                else
                {
                    PRI_oLblCxt.Text = "Orders [Off]";
                    EnDisPnl1(false);
                }
                PRI_oLblCxt.Visible = true;
                // The active colour matches the link colour, so the caption does not change colour
                // while it is clicked.
                PRI_oLblCxt.ActiveLinkColor = PRI_oLblCxt.LinkColor;
                CenterCaption();
                if (PRI_oMktLogin.PRI_bDenyData)
                {
                    PRI_oMktLogin.EnDisPnl1(false);
                    PRI_oLblHost.Visible = false;
                }
                else
                {
                    PRI_oLblHost.Visible = true;
                }
                PRI_oLblAdvanced.LinkColor = PRI_oEnCol;
                PRI_bAdvanced = true;
                PRI_oLblCopy.Visible = false;
                PRI_oLblOMNE.Visible = false;
                PRI_oLblVersion.Visible = false;
                PRI_oLblDeleteVersion.Visible = false;
                PRI_oLblEnableLogging.Visible = false;
                PRI_oTbBar2.Visible = false;
                PRI_oTbBar.TabStop = false;
                PRI_oTbBar2.TabStop = false;
                PRI_oLblAgg.Visible = false;
                PRI_oLblHost.Visible = false;
            }
            else
            {
                Height = PRI_oPnlTop1.Height;
                // The panel goes back to the top-left before the form shrinks.
                PRI_oPnlTop1.Location = new Point(0, 0);
                CopyVersion(PRI_oMktLogin, this);
                PRI_oMktLogin.Visible = false;
                PRI_oLblCxt.Text = "Order / Market Data";
                CenterCaption();
                PRI_oLblCxt.Visible = true;
                // Re-enables the hidden sub-form's panel, so it is usable the next time Advanced
                // opens.
                PRI_oMktLogin.PRI_oPnlTop1.Enabled = true;

                PRI_oLblAdvanced.LinkColor = PRI_oDisCol;
                PRI_bAdvanced = false;
                PRI_oLblOMNE.Visible = true;
                PRI_oLblVersion.Visible = true;
                PRI_oLblEnableLogging.Visible = true;
                PRI_oTbBar2.Visible = true;
                PRI_oLblHost.Visible = false;
                // The aggregation toggle was hidden while expanded, so support is re-checked for
                // the current gateway.
                if (!PRI_oLblAgg.Visible)
                    SetAgg();
                // SetSelectedVersion leaves Tag non-null only when the version may be deleted.
                if (PRI_oLblDeleteVersion.Tag != null)
                    PRI_oLblDeleteVersion.Visible = true;
            }
            PRI_oLblAdvanced.Left = PRI_oLblKill.Right - PRI_oLblAdvanced.Width;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void SetAlternateSettings()
    {
        try
        {
            // These links belong to the orders form's footer, so they leave the sub-form's tab
            // order.
            PRI_oLblWebApp.TabStop = false;
            PRI_oLblRemember.TabStop = false;
            PRI_oLblSkipSettings.TabStop = false;
            PRI_oLblAdvanced.TabStop = false;
            PRI_oLblKill.TabStop = false;
            PRI_oLblHost.Visible = true;
            PRI_oLblSelAcc.Visible = false;
            PRI_oLblCopy.Visible = true;
            PRI_oLblCxt.LinkColor = PRI_oLblUserId.ForeColor;
            PRI_oLblCxt.Text = "Market Data [On]";
            // Centred on the form width and moved a further 4 pixels left.
            PRI_oLblCxt.Left = Width / 2 - PRI_oLblCxt.Width / 2 - 4;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblHostClick(object oSender, EventArgs oArgs)
    {
        try
        {
            EnDisHost(false);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }


    private void LblHostEnterPressed()
    {
        try
        {
            EnDisHost(false);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Toggles plug-ins, except that it refuses to turn them on while the local Trader Pro gateway
    /// is selected. When bSilent is true the refusal shows no message.
    /// </summary>
    private void EnDisHost(bool bSilent = true)
    {
        try
        {
            if (!PRI_bHost && PRI_oCbGateway.SelectedItem as string == "R | Trader Pro (on this machine)")
            {
                if (bSilent) return;
                AppMain.pMessage("Select a different gateway to allow plug-ins");
                // Sends focus to the gateway picker so a different gateway can be chosen.
                PRI_oGwy.EnableControl(true);
                return;
            }
            PRI_bHost = !PRI_bHost;
            if (PRI_bHost)
            {
                PRI_oLblHost.LinkColor = Color.Yellow;
                PRI_oLblHost.Text = "Allow Plugins [On]";
            }
            else
            {
                PRI_oLblHost.LinkColor = PRI_oDisCol;
                PRI_oLblHost.Text = "Allow Plugins [Off]";
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblClientClicked(object oSender, EventArgs oArgs)
    {
        try
        {
            EnDisClient();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblClientEnterPressed()
    {
        try
        {
            EnDisClient();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Client mode is just selecting the local Trader Pro gateway, if it is in the list.
    /// </summary>
    private void EnDisClient()
    {
        try
        {
            // Does nothing when the local entry is missing, for example while market data is off.
            if (PRI_oCbGateway.FindStringExact("R | Trader Pro (on this machine)") >= 0)
                PRI_oCbGateway.SelectedItem = "R | Trader Pro (on this machine)";
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblDenyClicked(object oSender, EventArgs oArgs)
    {
    }

    private void LblDenyEnterPressed()
    {
    }

    private void LblCxtBottomClick(object oSender, EventArgs oArgs)
    {
        try
        {
            LblCxtBottomEnterPressed();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void EnDisDenyOrders()
    {
        try
        {
            PRI_bDenyOrders = !PRI_bDenyOrders;
            if (PRI_bDenyOrders)
            {
                PRI_oLblCxt.Text = "Orders [Off]";
                EnDisPnl1(false);
                PRI_oLblCxt.LinkColor = PRI_oDisCol;
                // Selective load is hidden while orders are off.
                PRI_oLblSelAcc.Visible = false;
            }
            else
            {
                PRI_oLblCxt.Text = "Orders [On]";
                EnDisPnl1(true);
                PRI_oLblCxt.LinkColor = Color.GreenYellow;
                PRI_oLblSelAcc.Visible = true;
            }
            // The caption auto-sizes and its text width changed, so it is centred again.
            CenterCaption();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void EnDisDenyData()
    {
        try
        {
            // Toggles, so each call flips the state; OnLoad and SetLastLoginData call it once,
            // while data is still on.
            PRI_bDenyData = !PRI_bDenyData;
            if (PRI_bDenyData)
            {
                PRI_oLblCxt.Text = "Market Data [Off]";
                EnDisPnl1(false);
                PRI_oLblCxt.LinkColor = PRI_oDisCol;
                PRI_oLblHost.Visible = false;
            }
            else
            {
                PRI_oLblCxt.Text = "Market Data [On]";
                EnDisPnl1(true);
                PRI_oLblCxt.LinkColor = Color.GreenYellow;
                PRI_oLblHost.Visible = true;
            }
            CenterCaption();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void CenterCaption()
    {
        try
        {
            Center(PRI_oLblCxt);
            // Example: form width 422 and caption width 118 give caption Left 152 and Right 270,
            // so Allow Plug-ins starts at 274 and Selective Load at 276.
            PRI_oLblHost.Left = PRI_oLblCxt.Right + 4;
            PRI_oLblSelAcc.Left = PRI_oLblCxt.Right + 6;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Enables or disables every panel control except the caption toggle and logo, so the pane can
    /// still be turned back on.
    /// </summary>
    private void EnDisPnl1(bool bEnable)
    {
        try
        {
            foreach (Control lCtrl in PRI_oPnlTop1.Controls)
            {
                // The caption toggle and the logo stay enabled, so the pane can still be switched
                // back on.
                if (lCtrl != PRI_oLblCxt && lCtrl != PRI_oLblOMNE)
                    lCtrl.Enabled = bEnable;
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void Center(Control oC)
    {
        // Rounds to the nearest pixel; example: 422 and 118 give 211 minus 59, which is 152.
        oC.Left = (int) Math.Round(Width/2.0 - oC.Width/2.0);
    }

    /// <summary>
    /// The orders form toggles orders and the sub-form toggles market data. Only disabling asks for
    /// confirmation.
    /// </summary>
    private void LblCxtBottomEnterPressed()
    {
        try
        {
            if (!PRI_bAlternate)
            {
                // The orders form asks only before turning orders off; turning them back on is
                // immediate.
                if (!PRI_bDenyOrders && AppMain.pMessage(
                    "Do you want to disable orders?\nYou won't be able to place new orders or see open orders, P&L, order history or risk settings.",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                    return;
                EnDisDenyOrders();
            }
            else
            {
                // The sub-form does the same for market data.
                if (!PRI_bDenyData && AppMain.pMessage(
                    "Do you want to disable market data?\nYou won't be able to see live quotes, market depth or charts.",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                    return;
                EnDisDenyData();
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void CxtClick(object oSender, EventArgs oArgs)
    {
    }

    private void TipShown(object oSender, PopupEventArgs oArgs)
    {
        try
        {
            // After the first popup, later tips wait 500 ms before showing.
            PRI_oTip.InitialDelay = 500;
            // The caption's tooltip is suppressed while Advanced is open.
            if (oArgs.AssociatedControl == PRI_oLblCxt && IsAdvancedOpen())
                oArgs.Cancel = true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void CxtMouseLeave(object oSender, EventArgs oArgs)
    {
    }
    
    private void CxtMouseEnter(object oSender, EventArgs oArgs)
    {
    }

    private void CxtMouseMove(object oSender, MouseEventArgs oArgs)
    {
    }
    
    private void TxtUserIdLeave(object oSender, EventArgs oArgs)
    {
        try
        {
            // Clearing Tag lets the warning show again the next time the box needs it.
            PRI_oBTip.Tag = null;
            PRI_oBTip.Hide(PRI_oTxtUserId);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void TxtUserIdEnter(object oSender, EventArgs oArgs)
    {
        try
        {
            ShowBTip();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void ShowBTip()
    {
        try
        {
            if (PRI_oTxtUserId.Text.StartsWith(" ") || PRI_oTxtUserId.Text.EndsWith(" "))
            {
                // Tag keeps the balloon from being shown again on every keystroke while the spaces
                // remain.
                if (PRI_oBTip.Tag == null)
                {
                    PRI_oBTip.Show("Please check your entry.\n\nThe text starts/ends with a space.", PRI_oTxtUserId, PRI_oTxtUserId.Width - 20, PRI_oTxtUserId.Height - 120, 5000);
                    PRI_oBTip.Tag = true;
                }
            }
            else
            {
                PRI_oBTip.Tag = null;
                PRI_oBTip.Hide(PRI_oTxtUserId);
            }
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    /// <summary>
    /// Shown once per tip, while Remember is off and both fields are filled. The empty Show resets
    /// the balloon so it appears at the given position.
    /// </summary>
    private bool ShowInfoTip()
    {
        try
        {
            // Shown only when no ordinary tooltip is set on the Remember link.
            if (!PRI_bRemember && PRI_oInfoTip.Tag == null && PRI_oTxtUserId.TextLength > 0 && PRI_oTxtPassword.TextLength > 0 &&
                PRI_oInfoTip.GetToolTip(PRI_oLblRemember) == "")
            {
                PRI_oInfoTip.Show("", PRI_oLblRemember, 0);
                PRI_oInfoTip.Show("Click Remember Me to save", PRI_oLblRemember, PRI_oLblRemember.Width/2,
                                  PRI_oLblRemember.Height - 4, 5000);
                return true;
            }
            return false;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
            return false;
        }

    }

    private void TxtPwdLeave(object oSender, EventArgs oArgs)
    {
        try
        {
            // The sub-form hides the tip its parent showed.
            if (PRI_bAlternate)
                ((Login)Parent).HideInfoTip();
            else
                HideInfoTip();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void HideInfoTip()
    {
        try
        {
            PRI_oInfoTip.Hide(PRI_oLblRemember);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void TxtPwdEnter(object oSender, EventArgs oArgs)
    {
        try
        {
            ShowInfoTipOnEnter();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void ShowInfoTipOnEnter()
    {
        try
        {
            // Only the first successful show counts; a user ID change resets the flag.
            if (!PRI_bTipOnEnter)
                if (doShowInfoTip())
                    PRI_bTipOnEnter = true;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Shows the password while the eye is held down, and restores the mask on release.
    /// </summary>
    private void LblEyeMouseDown(object oSender, EventArgs oArgs)
    {
        try
        {
            PRI_oLblEye.BackColor = Color.Gold;
            // A null PasswordChar shows the plain text.
            PRI_oTxtPassword.PasswordChar = '\0';
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblEyeMouseUp(object oSender, EventArgs oArgs)
    {
        try
        {
            PRI_oLblEye.BackColor = Color.DarkOrange;
            PRI_oTxtPassword.PasswordChar = '●';
            // Hides the eye again if the box was emptied in the meantime.
            PRI_oLblEye.Visible = PRI_oTxtPassword.TextLength != 0;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblEyeMouseLeave(object oSender, EventArgs oArgs)
    {
        try
        {
            // Returns the eye's background to the box colour once the pointer leaves.
            PRI_oLblEye.BackColor = PRI_oTxtPassword.BackColor;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblEyeMouseEnter(object oSender, EventArgs oArgs)
    {
        try
        {
            PRI_oLblEye.BackColor = Color.DarkOrange;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void TsButtonClick(object oSender, EventArgs oArgs)
    {
        try
        {
            doLogin();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void TsLoginEnter(object oSender, EventArgs oArgs)
    {
        try
        {
            // Highlights the toolstrip login on hover or focus; TsLoginLeave restores the green.
            PRI_oTbnLogin2.ForeColor = Color.White;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }

    private void TsLoginLeave(object oSender, EventArgs oArgs)
    {
        try
        {
            PRI_oTbnLogin2.ForeColor = Color.GreenYellow;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLog(oE);
        }
    }
    
    private void LblWebAppClick(object oSender, EventArgs oArgs)
    {
        AppMain.GoWeb();
    }

    private void LblCopyClick(object oSender, EventArgs oArgs)
    {
        try
        {
            CopyOrders();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    /// <summary>
    /// Copies the orders pane's credentials into the market data pane. This only applies in the
    /// sub-form.
    /// </summary>
    private void CopyOrders()
    {
        try
        {
            Login lOrders;
            if (!PRI_bAlternate)
                return;
            lOrders = Parent as Login;
            // Copies into this pane's boxes, so the password change counts as a user edit.
            PRI_oTxtUserId.Text = lOrders.PRI_oTxtUserId.Text;
            PRI_oTxtPassword.Text = lOrders.PRI_oTxtPassword.Text;
            // The system goes first: selecting it rebuilds the gateway list, and only then can the
            // gateway be selected.
            PRI_oCbSystem.SelectedItem = lOrders.PRI_oCbSystem.SelectedItem as string;
            PRI_oCbGateway.SelectedItem = lOrders.PRI_oCbGateway.SelectedItem as string;
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void LblCopyEnterPressed()
    {
        try
        {
            CopyOrders();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }
    
    private void MnuLogFilesClick(object oSender, EventArgs oArgs)
    {
        try
        {
            // Hands the log path to the shell, which opens it with its default handler.
            System.Diagnostics.Process.Start(StringTable.LOGPATH);
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }

    private void MnuRqSupportClick(object oSender, EventArgs oArgs)
    {
        try
        {
            // Opens the support page through AppMain.GoWebSupport.
            GetSupport();
        }
        catch (Exception oE)
        {
            AppMain.PUB_oCommonFuns.addToLogSilent(oE, true);
        }
    }
}
}
