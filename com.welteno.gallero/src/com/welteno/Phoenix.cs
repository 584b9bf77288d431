/*
 * Provides a base form that scales fonts on displays that are not 96 DPI, re-translates control
 * text when the language changes, can fade itself in, and captures, saves, copies or prints
 * screenshots of controls. The static constructor runs once and measures a sample string, leaving
 * a shared font, a DPI flag and a scaling ratio in static fields that instances and static helpers
 * read afterwards. Each instance subscribes to the static language event, and OnLoad runs one
 * translation pass before rescaling child fonts. Translation keeps each control's original text in
 * AccessibleDescription and uses it as the lookup key, so the original can be put back when no
 * language is current. Screenshot helpers copy screen pixels for one or several controls and hand
 * them to the shared save and print dialogs.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using com.welteno.gallero;

namespace com.welteno
{
    /// <summary>
    /// Forms derived from this share the static font, DPI flags and dialogs declared below.
    /// Per-form state covers only the fade, the load guard, the cached handle and the per-form
    /// ratio.
    /// </summary>
    public class Phoenix : Form
    {
        /// <summary>
        /// Runs once before the type is first used. If any step throws, the exception is only
        /// logged and the remaining statics keep their defaults, for example PUB_oFont stays null.
        /// </summary>
        static Phoenix()
        {
            try
            {
                // Both dialogs are created once and shared by SaveImage and Print. OverwritePrompt
                // asks before an existing file is replaced, and RestoreDirectory puts the current
                // directory back after the dialog closes.
                PRI_oSaveFileDiag = new SaveFileDialog();
                PRI_oSaveFileDiag.RestoreDirectory = true;
                PRI_oSaveFileDiag.OverwritePrompt = true;
                PRI_oPrintDiag = new PrintDialog();

                SizeF oSize;

                // A 1x1 bitmap is enough to get a Graphics whose DPI can be read.
                Bitmap oBmp = new Bitmap(1, 1);
                Graphics oG = Graphics.FromImage(oBmp);

                // These values are kept for GetSvEffective, which compares them with DPI values
                // saved earlier.
                Phoenix.PUB_fCurrDpiX = oG.DpiX;
                Phoenix.PUB_fCurrDpiY = oG.DpiY;

                // Only a horizontal DPI of exactly 96 counts as standard. At 120 or 144 the flag
                // is false, and every scaling path below becomes active.
                if (oG != null)
                    Phoenix.PUB_bStandardDpi = oG.DpiX == 96;
                else
                    Phoenix.PUB_bStandardDpi = true;

                // At non-standard DPI the shared font is fitted so that the sample string fills a
                // 94x15 box sized for 96 DPI, bounded between 1 and 12 points. AppropriateFont
                // also records the ratio it found in PUB_fCurrRatio.
                if (!Phoenix.PUB_bStandardDpi)
                    Phoenix.PUB_oFont = Phoenix.AppropriateFont(oG, 1, 12, new Size(94, 15), "yyhhiiLLYYwfgjpq", new Font("Trebuchet MS", 8.25f), out oSize);
                else
                    Phoenix.PUB_oFont = new Font("Trebuchet MS", 8.25f);

                if (!Phoenix.PUB_bStandardDpi)
                {
                    // The application ratio reuses the ratio recorded by AppropriateFont. If none
                    // was recorded, GetValueOrDefault gives 1, which leaves sizes unchanged.
                    PUB_fAppEffRatio = PUB_fCurrRatio.GetValueOrDefault(1f);
                    PUB_bAppEffRatio = true;
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public Phoenix()
        {
            try
            {
                // WinForms automatic scaling is switched off so that the ratio-based font code is
                // the only scaling applied.
                AutoScaleMode = AutoScaleMode.None;
                // This static setting turns off the cross-thread access check for every control in
                // the process, not only this form. Each construction sets it again.
                Control.CheckForIllegalCrossThreadCalls = false;

                if (!Phoenix.PUB_bStandardDpi)
                {
                    // The per-form ratio is fixed at construction. At 96 DPI PRI_bEffRatio stays
                    // false, so ProcessSavedFont returns fonts untouched.
                    PRI_fEffRatio = PUB_fCurrRatio.GetValueOrDefault(1f);
                    PRI_bEffRatio = true;
                }

                // This goes through the hiding Font property below, whose setter ignores its value
                // and gives the base form the shared font.
                Font = Phoenix.PUB_oFont;

                SetIcon();

                // The fade depends on both flags as they stand during construction. The form
                // starts fully transparent and a 10 ms timer is prepared; OnLoad starts it and
                // Tm_Tick advances it.
                if (this.PRI_bShader && this.PRI_bPhoenix)
                {
                    this.Opacity = 0;

                    this.PRI_oTimer = new Timer();
                    this.PRI_oTimer.Tick += new EventHandler(this.Tm_Tick);
                    this.PRI_oTimer.Interval = 10;
                }

                // The static event holds a reference to this form until the handler is removed in
                // Dispose or in OnSelectLanguage.
                Localized.OnSelectLanguage += OnSelectLanguage;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        protected override void Dispose(bool bDisposing)
        {
            try 
            {
                // The handler is removed first so that the static event stops referencing the
                // form.
                Localized.OnSelectLanguage -= OnSelectLanguage;
                base.Dispose(bDisposing);
            }
            catch (Exception oEr) 
            { 
                // The exception is logged, and base disposal is called from here so that it still
                // runs when unsubscribing threw.
                AppMain.PUB_oCommonFuns.addToLog(oEr);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Handles the static language event and is also called once from OnLoad. The method is
        /// virtual, so derived forms can extend it.
        /// </summary>
        protected virtual void OnSelectLanguage()
        {
            try
            {
                // A form that is disposed but still subscribed unhooks itself and does not touch
                // its controls.
                if (IsDisposed || Disposing)
                {
                    Localized.OnSelectLanguage -= OnSelectLanguage;
                    return;
                }

                // Starts the type-based localization walk at the form itself.
                LocalizeControl(this);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        private void SetIcon()
        {
            try
            {
                // Every form takes the application icon held by AppMain.
                Icon = AppMain.PUB_oAppIcon;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Rescales the font of a control and its descendants using this form's ratio. A font whose
        /// size differs from the shared size is multiplied by the ratio, but it never ends up below
        /// the shared size. A font equal to the shared size is rebuilt at that size. For example,
        /// with a shared size of 10 and a ratio of 1.25, a 12-point font becomes 15, while a
        /// 6-point font gives 7.5 and is raised to 10.
        /// </summary>
        private void ProcessChildren(Control oControl)
        {
            try
            {
                if (oControl.Font.Size != PUB_oFont.Size)
                {                    
                    float size = oControl.Font.Size * PRI_fEffRatio;
                    if (size < PUB_oFont.Size)
                        size = PUB_oFont.Size;
                
                    oControl.Font = new Font(
                                            oControl.Font.FontFamily,
                                            size,
                                            oControl.Font.Style);
                }
                else
                    oControl.Font = new Font(
                                            oControl.Font.FontFamily,
                                            Phoenix.PUB_oFont.Size,
                                            oControl.Font.Style);
                
                // Each recursive call has its own catch, so an exception in one child is logged
                // there and the loop goes on with that child's siblings.
                foreach (Control oSubControl in oControl.Controls)
                    ProcessChildren(oSubControl);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Returns the translation key for a control. That is the stored original text when the
        /// control is not opted out and has one; otherwise it is the current Text. Null input gives
        /// null.
        /// </summary>
        public static string GetKeyText(Control oControl)
        {
            try
            {
                if (oControl == null) 
                    return null;

                if (oControl.AccessibleDefaultActionDescription == null && oControl.AccessibleDescription != null)
                    return oControl.AccessibleDescription;
                else
                    return oControl.Text;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return null; }
        }

        /// <summary>
        /// Applies the same key rule to tool strip items.
        /// </summary>
        public static string GetKeyText(ToolStripItem oItem)
        {
            try
            {
                if (oItem == null)
                    return null;

                if (oItem.AccessibleDefaultActionDescription == null && oItem.AccessibleDescription != null)
                    return oItem.AccessibleDescription;
                else
                    return oItem.Text;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return null; }
        }

        /// <summary>
        /// Translates the text of one control. The original text is copied into
        /// AccessibleDescription on the first call, or whenever bReset is set. Later calls use that
        /// copy as the key, so each language change translates from the original rather than from
        /// an earlier translation.
        /// </summary>
        public static void LocalizeControl2(
                                            Control oControl,
                                            bool bFilterMnemonic,
                                            bool bReset = false)
        {
            try
            {
                // With no current language the stored original is put back, undoing earlier
                // translations. A control whose text was never captured keeps its text.
                if (Localized.PUB_sCurr == null)
                {
                    if (oControl.AccessibleDescription != null)
                        oControl.Text = oControl.AccessibleDescription;
                }
                else
                {
                    if (oControl.AccessibleDescription == null || bReset)
                    {
                        // An empty text has nothing to translate. On a reset this also discards
                        // the original stored earlier.
                        if (oControl.Text == string.Empty)
                        {
                            oControl.AccessibleDescription = null;
                            return;
                        }
                        else
                            oControl.AccessibleDescription = oControl.Text;
                    }

                    // With mnemonic filtering, the key has its '&' markers stripped and is passed
                    // together with the original. For '&Save', both 'Save' and '&Save' are passed
                    // on.
                    if (bFilterMnemonic)
                        oControl.Text = Localized.GetValueMnemonic(GetKeyText(oControl.AccessibleDescription), oControl.AccessibleDescription);
                    else
                        oControl.Text = Localized.GetValue(oControl.AccessibleDescription);
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Items that are not status labels become null in the cast and are skipped by the null
        /// check in LocalizeToolStripStatusLabel.
        /// </summary>
        public static void LocalizeStatusStrip(StatusStrip oSts)
        {
            try
            {
                foreach (ToolStripItem oItem in oSts.Items)
                    LocalizeToolStripStatusLabel(oItem as ToolStripStatusLabel);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void LocalizeToolStrip(ToolStrip oTsp)
        {
            try
            {
                StatusStrip oSts;

                // StatusStrip derives from ToolStrip, so it is tested first and goes only through
                // the status-label path.
                if ((oSts = oTsp as StatusStrip) != null)
                {
                    LocalizeStatusStrip(oSts);
                    return;
                }

                // Only drop-down items, such as menu, split and drop-down buttons, survive the
                // cast. Plain buttons, labels and separators become null and keep their text.
                foreach (ToolStripItem oItem in oTsp.Items)
                    LocalizeToolStripItem(oItem as ToolStripDropDownItem);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Follows the same capture-and-translate scheme as LocalizeControl2, always with mnemonic
        /// filtering.
        /// </summary>
        public static void LocalizeToolStripItem(
                                                ToolStripDropDownItem oItem,
                                                bool bRecursive = true,
                                                bool bReset = false)
        {
            try
            {
                if (oItem == null)
                    return;

                if (Localized.PUB_sCurr == null)
                {
                    if (oItem.AccessibleDescription != null)
                        oItem.Text = oItem.AccessibleDescription;
                }
                else
                {
                    if (oItem.AccessibleDescription == null || bReset)
                    {
                        // An empty caption returns here, so the item's sub-items are not visited
                        // either.
                        if (oItem.Text == string.Empty)
                        {
                            oItem.AccessibleDescription = null;
                            return;
                        }
                        else
                            oItem.AccessibleDescription = oItem.Text;
                    }

                    oItem.Text = Localized.GetValueMnemonic(GetKeyText(oItem.AccessibleDescription), oItem.AccessibleDescription);
                }

                // Children are visited both when restoring and when translating. Only
                // ToolStripMenuItem children are handled, and bReset is not passed down, so a
                // reset affects only the item given.
                if (bRecursive)
                {
                    foreach (ToolStripItem oSubItem in oItem.DropDownItems)
                        LocalizeToolStripItem(oSubItem as ToolStripMenuItem, true, false);
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Status labels follow the same scheme without mnemonic filtering and without a reset
        /// option. An empty text returns before any key is stored.
        /// </summary>
        public static void LocalizeToolStripStatusLabel(ToolStripStatusLabel oItem)
        {
            try
            {
                if (oItem == null)
                    return;

                if (Localized.PUB_sCurr == null)
                {
                    if (oItem.AccessibleDescription != null)
                        oItem.Text = oItem.AccessibleDescription;
                }
                else
                {
                    if (oItem.AccessibleDescription == null)
                    {
                        if (oItem.Text == string.Empty)                        
                            return;
                        
                        else
                            oItem.AccessibleDescription = oItem.Text;
                    }

                    oItem.Text = Localized.GetValue(oItem.AccessibleDescription);
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void LocalizeTree(TreeView oView)
        {
            try
            {
                // Only TreeNodeEx2 nodes carry a stored original. Plain TreeNode roots become null
                // and are skipped together with their whole subtree.
                foreach (TreeNode oNode in oView.Nodes)
                    LocalizeTreeNode(oNode as TreeNodeEx2);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void LocalizeTreeNode(TreeNodeEx2 oNode)
        {
            try
            {
                if (oNode == null)
                    return;

                if (Localized.PUB_sCurr == null)
                {
                    if (oNode.AccessibleDescription != null)
                        oNode.Text = oNode.AccessibleDescription;
                }
                else
                {
                    if (oNode.AccessibleDescription == null)
                    {
                        // An empty node text ends the walk at this node, leaving its subtree
                        // untranslated.
                        if (oNode.Text == string.Empty)
                            return;

                        else
                            oNode.AccessibleDescription = oNode.Text;
                    }

                    oNode.Text = Localized.GetValue(oNode.AccessibleDescription);
                }

                // Child nodes that are not TreeNodeEx2 are skipped along with everything beneath
                // them.
                foreach (TreeNode oSubNode in oNode.Nodes)
                    LocalizeTreeNode(oSubNode as TreeNodeEx2);                    
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void LocalizeMenu(Menu oMenu)
        {
            try
            {
                // Classic Menu hierarchies are handled like tool strips, but only MenuItemEx items
                // are translated. Other items, and everything under them, are skipped.
                foreach (MenuItem oItem in oMenu.MenuItems)
                    LocalizeMenuItem(oItem as MenuItemEx);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void LocalizeMenuItem(MenuItemEx oItem)
        {
            try
            {
                if (oItem == null)
                    return;

                if (Localized.PUB_sCurr == null)
                {
                    if (oItem.AccessibleDescription != null)
                        oItem.Text = oItem.AccessibleDescription;
                }
                else
                {
                    if (oItem.AccessibleDescription == null)
                    {
                        if (oItem.Text == string.Empty)
                            return;

                        else
                            oItem.AccessibleDescription = oItem.Text;
                    }

                    // Menu captions keep their '&' mnemonics, so the stripped key and the original
                    // are passed on, as for buttons.
                    oItem.Text = Localized.GetValueMnemonic(GetKeyText(oItem.AccessibleDescription), oItem.AccessibleDescription);
                }

                foreach (MenuItem oSubItem in oItem.MenuItems)
                    LocalizeMenuItem(oSubItem as MenuItemEx);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Removes the '&amp;' that marks a mnemonic. An ampersand followed by any other character
        /// is deleted, while a doubled '&amp;&amp;' stays as it is. For '&amp;File', the '&amp;' at
        /// index 0 is removed when 'F' is seen at index 1, giving 'File'. 'A&amp;&amp;B' stays
        /// 'A&amp;&amp;B', and a trailing '&amp;' is kept.
        /// </summary>
        public static string GetKeyText(string sText)
        {
            try
            {
                if (sText == null)
                    return null;

                // bStep records that the previous character was an ampersand not yet paired or
                // removed.
                Boolean bStep = false;

                for (int i = 0; i < sText.Length; i++)
                {
                    if (bStep)
                    {
                        if (sText[i] != '&')
                            sText = sText.Remove(i - 1, 1);

                        bStep = false;
                    }
                    else if (sText[i] == '&')
                        bStep = true;
                }

                return sText;
            }
            catch { return sText; }
        }

        /// <summary>
        /// Walks a control tree and chooses, per type, whether and how to translate. A non-null
        /// AccessibleDefaultActionDescription opts a control and its whole subtree out. Labels
        /// other than LinkLabel, ButtonBase controls other than Button, tab pages and group boxes
        /// are translated without mnemonic filtering. Button and CustomButton are translated with
        /// filtering, and tool strips are handed to LocalizeToolStrip.
        /// </summary>
        public static void LocalizeControl(Control oControl)
        {
            try
            {
                if (oControl.AccessibleDefaultActionDescription == null)
                {
                    Label oLabel;
                    ButtonBase oButtonB;
                    TabPage oTabPage;
                    GroupBox oGrbx;

                    if ((oLabel = oControl as Label) != null)
                    {
                        // A LinkLabel's own text is left untouched, but its children are still
                        // visited below.
                        if (!(oLabel is LinkLabel))
                            LocalizeControl2(oControl, false);
                    }
                    else if ((oButtonB = oControl as ButtonBase) != null)
                    {
                        Button oButton;

                        // Plain buttons use mnemonic filtering. Other ButtonBase types, such as
                        // CheckBox and RadioButton, keep the '&' in their key.
                        if ((oButton = oControl as Button) != null)
                            LocalizeControl2(oControl, true);
                        else
                            LocalizeControl2(oControl, false);
                    }
                    else if ((oControl as CustomButton) != null)
                        LocalizeControl2(oControl, true);
                    else if ((oTabPage = oControl as TabPage) != null)
                        LocalizeControl2(oControl, false);
                    else if ((oGrbx = oControl as GroupBox) != null)
                        LocalizeControl2(oControl, false);
                    else
                    {
                        // Any other control type keeps its text unless it is a tool strip, but it
                        // is still descended into.
                        ToolStrip oTsp;
                        if ((oTsp = oControl as ToolStrip) != null)
                            LocalizeToolStrip(oTsp);
                    }
                }
                else
                    return;

                // Recursion reaches controls inside panels and other containers that the type
                // tests above do not handle themselves.
                foreach (Control oSubControl in oControl.Controls)
                    LocalizeControl(oSubControl);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        public static void ProcessChildrenAppLevel(Control oControl)
        {
            try
            {
                // At 96 DPI this application-level font pass does nothing.
                if (!Phoenix.PUB_bStandardDpi)
                    ProcessChildrenApp(oControl);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Applies the same size rule as ProcessChildren but with the application ratio
        /// PUB_fAppEffRatio, so it can be applied to any control tree, not just this form's.
        /// </summary>
        public static void ProcessChildrenApp(Control oControl)
        {
            try
            {
                float size;
                GridEx oGrid = oControl as GridEx;
                if (oGrid != null)
                {
                    // A GridEx that reports its font as already applied is skipped together with
                    // its child controls.
                    if (oGrid.AppliedFont)
                        return;
                }

                if (oControl.Font.Size != PUB_oFont.Size)
                {
                    size = oControl.Font.Size * PUB_fAppEffRatio;
                    if (size < PUB_oFont.Size)
                        size = PUB_oFont.Size;

                    oControl.Font = new Font(
                                            oControl.Font.FontFamily,
                                            size,
                                            oControl.Font.Style);
                }
                else
                    oControl.Font = new Font(
                                            oControl.Font.FontFamily,
                                            Phoenix.PUB_oFont.Size,
                                            oControl.Font.Style);

                foreach (Control oSubControl in oControl.Controls)
                    ProcessChildrenApp(oSubControl);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }
        
        protected virtual void OnDpiFontChanged() { }

        /// <summary>
        /// Scales a fixed point size by the current ratio. For example, 9 points at a ratio of 1.25
        /// becomes 11.25. At 96 DPI, or when no ratio was recorded, the size is unchanged.
        /// </summary>
        public static float ProcessConstFontSize(float fSize)
        {
            try
            {
                if (PUB_bStandardDpi)
                    return fSize;
                else
                    return fSize * PUB_fCurrRatio.GetValueOrDefault(1f);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return fSize; }
        }

        /// <summary>
        /// Adjusts a font restored from settings by this form's ratio, with the shared size as the
        /// minimum, as in ProcessChildren. At 96 DPI the same font object comes back; otherwise a
        /// new font is returned.
        /// </summary>
        public Font ProcessSavedFont(Font oFont)
        {
            try
            {
                if (!PRI_bEffRatio)
                    return oFont;

                if (oFont.Size != PUB_oFont.Size)
                {
                    float size = oFont.Size * PRI_fEffRatio;
                    if (size < PUB_oFont.Size)
                        size = PUB_oFont.Size;

                    return new Font(
                                oFont.FontFamily,
                                size,
                                oFont.Style);
                }
                else
                    return new Font(
                                oFont.FontFamily,
                                Phoenix.PUB_oFont.Size,
                                oFont.Style);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return oFont; }
        }

        /// <summary>
        /// Static form of the method above, for callers that supply their own flag and ratio, as
        /// GetSvEffective does.
        /// </summary>
        public static Font ProcessSavedFont(Font oFont, bool bEffRatio, float fEffRatio)
        {
            try
            {
                if (!bEffRatio)
                    return oFont;

                if (oFont.Size != PUB_oFont.Size)
                {
                    float size = oFont.Size * fEffRatio;
                    if (size < PUB_oFont.Size)
                        size = PUB_oFont.Size;

                    return new Font(
                                oFont.FontFamily,
                                size,
                                oFont.Style);
                }
                else
                    return new Font(
                                oFont.FontFamily,
                                Phoenix.PUB_oFont.Size,
                                oFont.Style);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); return oFont; }
        }
        /// <summary>
        /// Gates both the fade-in and the keyboard opacity changes. It is exposed as PhoenixEngine.
        /// </summary>
        private bool PRI_bPhoenix = true;

        /// <summary>
        /// Makes the translation pass in OnLoad run at most once per form.
        /// </summary>
        private bool PRI_bLoaded;

        protected bool PRI_bDoNotScaleFontOnLoad;

        /// <summary>
        /// Cached window handle, kept in step by the two handle overrides. It is IntPtr.Zero
        /// whenever no handle exists.
        /// </summary>
        protected IntPtr PRO_iHandle;

        protected override void OnHandleCreated(EventArgs oArgs)
        {
            this.PRO_iHandle = this.Handle;
            base.OnHandleCreated(oArgs);
        }

        protected override void OnHandleDestroyed(EventArgs oArgs)
        {
            this.PRO_iHandle = IntPtr.Zero;
            base.OnHandleDestroyed(oArgs);
        }

        /// <summary>
        /// Reading this never creates a handle, unlike Control.Handle, so callers can check it
        /// without forcing the window to be created.
        /// </summary>
        public IntPtr SafeHandle
        {
            get { return this.PRO_iHandle; }
        }

        public Boolean PhoenixEngine
        {
            get { return this.PRI_bPhoenix; }
            set { this.PRI_bPhoenix = value; }
        }

        protected override void OnLoad(EventArgs oArgs)
        {
            // base.OnLoad raises the Load event first. Load handlers therefore see the
            // untranslated texts, and any controls they add are included in the passes below.
            base.OnLoad(oArgs);
            try
            {
                if (!PRI_bLoaded)
                {
                    PRI_bLoaded = true;

                    // Without a current language the designer text is already the original, so no
                    // pass is needed.
                    if (Localized.PUB_sCurr != null)
                        OnSelectLanguage();
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }

            // This is a separate try block, so a failed translation still lets fonts scale and the
            // fade start.
            try
            {
                ProcessChildrenAppLevel(this);
                if (PRI_bShader && PRI_bPhoenix)
                    PRI_oTimer.Start();
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Opacity step per timer tick. With a value of 1, the first tick already reaches full
        /// opacity.
        /// </summary>
        private double PRI_dOpacityIncrement = 1;

        /// <summary>
        /// Steps opacity by 0.01 up or down and reports whether it acted. It returns false when the
        /// engine flag is off or when setting Opacity throws, so that ProcessCmdKey passes the key
        /// on.
        /// </summary>
        public Boolean ChangeOpacity(Boolean bDecrement)
        {
            try
            {
                if (!this.PRI_bPhoenix)
                    return false;

                if (bDecrement)
                {
                    this.Opacity -= 0.01;
                    return true;
                }
                else
                {
                    this.Opacity += 0.01;
                    return true;
                }
            }
            catch { return false; }
        }

        /// <summary>
        /// The first key combination compared here lowers opacity and the second raises it.
        /// Returning true consumes the key; any other key, or a refused change, goes to the base
        /// handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, System.Windows.Forms.Keys oKeyData)
        {
            try
            {
                if (oKeyData == (Keys.Back | Keys.Space | Keys.Shift | Keys.Control))
                {
                    if (ChangeOpacity(true))
                        return true;
                }
                else if (oKeyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control))
                {
                    if (ChangeOpacity(false))
                        return true;
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return base.ProcessCmdKey(ref oMsg, oKeyData); }
        }

        /// <summary>
        /// The Font assigned here goes through the hiding setter, so the base form still ends up
        /// with the shared font.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(300, 266);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Phoenix";

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raises opacity on each tick. On reaching 1 the timer is stopped, disposed and cleared,
        /// and opacity is set to exactly 1.
        /// </summary>
        private void Tm_Tick(Object oSender, EventArgs oArgs)
        {
            try
            {
                this.Opacity += PRI_dOpacityIncrement;
                if (this.Opacity >= 1)
                {
                    this.PRI_oTimer.Stop();
                    this.PRI_oTimer.Dispose();
                    this.PRI_oTimer = null;

                    this.Opacity = 1;
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        private Timer PRI_oTimer;
        private Boolean PRI_bShader;

        /// <summary>
        /// The constructor and OnLoad read this flag when deciding whether to fade.
        /// </summary>
        public Boolean Shader
        {
            get { return this.PRI_bShader; }
            set { this.PRI_bShader = value; }
        }

        /// <summary>
        /// Shared UI font chosen by the static constructor. The scaling helpers also use its size
        /// as their minimum.
        /// </summary>
        public static Font PUB_oFont;
        public static Boolean PUB_bStandardDpi;
        /// <summary>
        /// Ratio computed by AppropriateFont. It is null if it was never computed, and readers then
        /// treat it as 1.
        /// </summary>
        public static float? PUB_fCurrRatio;
        public static float PUB_fCurrDpiX;
        public static float PUB_fCurrDpiY;

        /// <summary>
        /// Set only at non-standard DPI. While it is false, the instance ProcessSavedFont returns
        /// fonts unchanged.
        /// </summary>
        private Boolean PRI_bEffRatio = false;
        private float PRI_fEffRatio;

        protected float? PRI_fSvRatio = new float?();
        protected float? PRI_fSvDpiX = new float?();
        protected float? PRI_fSvDpiY = new float?();

        /// <summary>
        /// Application-wide counterparts of the per-form ratio, set by the static constructor at
        /// non-standard DPI and used by ProcessChildrenApp.
        /// </summary>
        public static Boolean PUB_bAppEffRatio = false;
        public static Single PUB_fAppEffRatio;
        public static float? PUB_fSvAppRatio = new float?();
        public static float? PUB_fSvAppDpiX = new float?();
        public static float? PUB_fSvAppDpiY = new float?();

        /// <summary>
        /// Hides Form.Font. Reads return the shared font, and writes ignore their value. Code that
        /// holds a Form or Control reference reaches the base property instead, which this does not
        /// intercept.
        /// </summary>
        public new Font Font
        {
            get { return PUB_oFont; }
            set { base.Font = PUB_oFont; }
        }

        /// <summary>
        /// Rescales a font that was saved together with the DPI and ratio in effect when it was
        /// saved. With no saved DPI the font is returned as is, and a missing saved ratio counts as
        /// 1. If either DPI differs from the current one, the font is scaled by the current ratio
        /// divided by the saved ratio: saved 1.25 and current 1.5 give 1.2, so 10 points becomes
        /// 12, subject to the shared-size minimum. A matching DPI returns the font unchanged.
        /// </summary>
        public static Font GetSvEffective(float? fSvDpiX, float? fSvDpiY, float? fSvRatio, Font oFont)
        {
            try
            {
                float fAppEffRatio = 1;
                Font oSvFont;

                if (!fSvRatio.HasValue) fSvRatio = 1;

                if (!fSvDpiX.HasValue || !fSvDpiY.HasValue)
                    return oFont;

                if (fSvDpiX != PUB_fCurrDpiX || fSvDpiY != PUB_fCurrDpiY)
                {
                    fAppEffRatio = PUB_fCurrRatio.GetValueOrDefault(1f) / fSvRatio.GetValueOrDefault(1f);
                    oSvFont = ProcessSavedFont(oFont, true, fAppEffRatio);
                }
                else
                    oSvFont = ProcessSavedFont(oFont, false, fAppEffRatio);

                return oSvFont;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); return oFont; }
        }

        /// <summary>
        /// Reads the three values from saved window data. If a lookup or cast throws, the font
        /// comes back unchanged.
        /// </summary>
        public static Font GetSvEffective(SvWindowData oSvData, Font oFont)
        {
            try
            {
                return GetSvEffective(
                                (float?)oSvData[SvWindowDataPos.DpiX],
                                (float?)oSvData[SvWindowDataPos.DpiY], 
                                (float?)oSvData[SvWindowDataPos.DpiRatio], 
                                oFont);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); return oFont; }
        }

        public void SetSvEffective()
        {
            return;
        }

        public static void SetSvAppEffective()
        {
            return;
        }

        /// <summary>
        /// Fits a font so that a sample string fills a box given in 96-DPI units. Equal min and max
        /// force that size and only measure it. Otherwise the smaller of the height and width
        /// ratios scales the font, clamped to the range. For example, a sample measuring 120x20
        /// against a 94x15 box gives ratios of 0.78 and 0.75, so 0.75 wins and 8.25 points becomes
        /// about 6.19.
        /// </summary>
        public static Font AppropriateFont(
                                        Graphics oG,
                                        float fMinFontSize,
                                        float fMaxFontSize,
                                        Size oLayoutSize96,
                                        string sSampleString,
                                        Font   oFont,
                                        out SizeF oExtent)
        {
            // Assigned up front because an out parameter must be set on every path, including the
            // catch.
            oExtent = new SizeF(0, 0);
            try
            {
                if (fMaxFontSize == fMinFontSize)
                    oFont = new Font(oFont.FontFamily, fMinFontSize, oFont.Style);

                oExtent = oG.MeasureString(sSampleString, oFont);

                // When max is not above min there is nothing to fit, and PUB_fCurrRatio keeps its
                // previous value.
                if (fMaxFontSize <= fMinFontSize) 
                    return oFont;

                // Compare the height of the text to the height of area q
                // in which we want to draw the text.
                float vertRatio = 
                    oLayoutSize96.Height / (float)Math.Ceiling(oExtent.Height);

                // Compare the width of the text to the width of the area q
                // in which we want to draw the text.
                float fMaxRatio =
                    oLayoutSize96.Width / (float)Math.Ceiling(oExtent.Width);

                // Select the smaller of the two ratios calculated above.
                float fRatio = vertRatio < fMaxRatio ? vertRatio : fMaxRatio;

                // Adjust the size of the font so the text fits in the retangle
                //  sized in the UI design size
                float fAuxSize = oFont.Size * fRatio;

                // The ratio is stored before clamping, so other sizes scale by the fit ratio even
                // when this font hits the min or max bound.
                PUB_fCurrRatio = fRatio;

                if (fAuxSize < fMinFontSize)
                    fAuxSize = fMinFontSize;
                else if (fAuxSize > fMaxFontSize)
                    fAuxSize = fMaxFontSize;

                oFont = new Font(oFont.FontFamily, fAuxSize, oFont.Style);
                // Measured again so that the caller receives the extent of the final font.
                oExtent = oG.MeasureString(sSampleString, oFont);

                return oFont;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  return oFont; }
        }

        protected static PrintDialog PRI_oPrintDiag;

        public static Boolean PUB_SavingOrPrinting = false;

        protected static SaveFileDialog PRI_oSaveFileDiag;

        /// <summary>
        /// Saves either the given bitmap or a fresh screenshot of the control as PNG. The suggested
        /// file name comes from a SavableForm's Title, or otherwise the control's Text, formatted
        /// by MainFrame. Cancelling the dialog saves nothing, and a null screenshot skips the
        /// dialog entirely.
        /// </summary>
        public static void SaveImage(Control oC, Bitmap oInImage = null)
        {
            try
            {
                Bitmap oSaveImage;
                if (oInImage != null)
                    oSaveImage = oInImage;
                else
                    oSaveImage = Phoenix.TakeScreenShot(oC);

                if (oSaveImage != null)
                {
                    PRI_oSaveFileDiag.Filter = "PNG |*.png";

                    if (oC is SavableForm)
                        PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName(((SavableForm)oC).Title);
                    else
                        PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName(oC.Text);

                    if (PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
                        return;

                    oSaveImage.Save(PRI_oSaveFileDiag.FileName, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);}
        }

        /// <summary>
        /// Puts the given bitmap, or a screenshot of the control, on the clipboard. Any exception
        /// raised by the clipboard is logged.
        /// </summary>
        public static void CopyImage(Control oC, Bitmap oInImage = null)
        {
            try
            {
                Bitmap oSaveImage;
                if (oInImage != null)
                    oSaveImage = oInImage;
                else
                    oSaveImage = Phoenix.TakeScreenShot(oC);

                Clipboard.SetImage(oSaveImage);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Prints the given bitmap or a screenshot on one page. The PrintDoc is created per call,
        /// so its handlers are attached only once. They are added only after the user confirms the
        /// dialog.
        /// </summary>
        public static void Print(Control oC, Bitmap oInImage = null)
        {
            try
            {
                Bitmap oSaveImage;
                if (oInImage != null)
                    oSaveImage = oInImage;
                else
                    oSaveImage = Phoenix.TakeScreenShot(oC);

                if (oSaveImage != null)
                {
                    PrintDoc oDoc = new PrintDoc();
                    oDoc.BitmapToPrint = oSaveImage;
                    PRI_oPrintDiag.Document = (PrintDocument)oDoc;

                    if (oC is SavableForm)
                        oDoc.DocumentName = MainFrame.GetFormattedFileName(((SavableForm)oC).Title);
                    else
                        oDoc.DocumentName = MainFrame.GetFormattedFileName(oC.Text);

                    // Landscape is used only when the image is strictly wider than tall; square
                    // images print in portrait.
                    if (oSaveImage.Width > oSaveImage.Height)
                        oDoc.DefaultPageSettings.Landscape = true;

                    if (PRI_oPrintDiag.ShowDialog() == DialogResult.OK)
                    {
                        oDoc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
                        oDoc.EndPrint += new PrintEventHandler(oDoc_EndPrint);
                        oDoc.Print();
                    }
                }
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr); }
        }

        /// <summary>
        /// Detaches the document from the shared dialog once printing ends, so the dialog does not
        /// keep referencing it between prints.
        /// </summary>
        private static void oDoc_EndPrint(Object oSender, PrintEventArgs oArgs)
        {
            PRI_oPrintDiag.Document = null;
        }

        /// <summary>
        /// Fits the bitmap into the printable area. It scales down along the dimension with less
        /// spare room, keeping the aspect ratio, and centres along the other. Images that already
        /// fit are centred at their own size.
        /// </summary>
        private static void doc_PrintPage(Object oSender, PrintPageEventArgs oArgs)
        {
            try
            {
                Rectangle rect;

                PrintDoc oDoc = (PrintDoc)oSender;
                Bitmap oI = oDoc.BitmapToPrint;

                // In landscape the printable area's width and height are swapped to build the
                // target rectangle. Only the rectangle's size is used later; offsets are measured
                // from the origin of the page graphics.
                if (oArgs.PageSettings.Landscape)
                    rect = new System.Drawing.Rectangle((int)Math.Ceiling(oArgs.PageSettings.PrintableArea.X), (int)Math.Ceiling(oArgs.PageSettings.PrintableArea.Y), (int)Math.Floor(oArgs.PageSettings.PrintableArea.Height), (int)Math.Floor(oArgs.PageSettings.PrintableArea.Width));
                else
                    rect = new System.Drawing.Rectangle((int)Math.Ceiling(oArgs.PageSettings.PrintableArea.X), (int)Math.Ceiling(oArgs.PageSettings.PrintableArea.Y), (int)Math.Floor(oArgs.PageSettings.PrintableArea.Width), (int)Math.Floor(oArgs.PageSettings.PrintableArea.Height));

                // Spare room along each side. A negative value means the image is larger than the
                // area in that direction.
                int iXDif = rect.Width - oI.Width;
                int iYDif = rect.Height - oI.Height;

                int iNewImageWidth = oI.Width;
                int iNewImageHeight = oI.Height;

                // Width is the tighter side. Example: an area of 800x1000 and an image of 1000x500
                // give spare room of -200 and 500. The width shrinks to 800, the height shrinks by
                // the same 0.5 aspect to 400, and the image is drawn at (0, 300).
                if (iXDif < iYDif)
                {
                    if (iXDif < 0)
                    {
                        iNewImageWidth = oI.Width + iXDif;
                        iNewImageHeight = oI.Height - (int)((((double)oI.Height) / ((double)oI.Width)) * -iXDif);
                        iXDif = 0;
                        iYDif = (int)((rect.Height - iNewImageHeight) / 2);
                    }
                    else if (iXDif > 0)
                    {
                        iNewImageWidth = oI.Width;
                        iNewImageHeight = oI.Height;
                        iXDif = (int)((rect.Width - iNewImageWidth) / 2);
                        iYDif = (int)((rect.Height - iNewImageHeight) / 2);
                    }
                    else if (iXDif == 0)
                    {
                        iNewImageWidth = oI.Width;
                        iNewImageHeight = oI.Height;
                        iXDif = 0;
                        iYDif = 0;
                    }
                }
                else
                {
                    // Height is the tighter side. Example: an area of 800x1000 and an image of
                    // 600x1200 give spare room of 200 and -200. The height becomes 1000, the width
                    // becomes 600 - 0.5*200 = 500, and the image is drawn at (150, 0).
                    if (iYDif < 0)
                    {
                        iNewImageHeight = oI.Height + iYDif;
                        iNewImageWidth = oI.Width - (int)((double)oI.Width / (double)oI.Height * -iYDif);
                        iYDif = 0;
                        iXDif = (int)((rect.Width - iNewImageWidth) / 2);
                    }
                    else if (iYDif > 0)
                    {
                        iNewImageHeight = oI.Height;
                        iNewImageWidth = oI.Width;
                        iYDif = (int)((rect.Height - iNewImageHeight) / 2);
                        iXDif = (int)((rect.Width - iNewImageWidth) / 2);
                    }
                    else if (iXDif == 0)
                    {
                        iNewImageHeight = oI.Height;
                        iNewImageWidth = oI.Width;
                        iYDif = 0;
                        iXDif = 0;
                    }
                }

                oArgs.Graphics.DrawImage(oDoc.BitmapToPrint, iXDif, iYDif, iNewImageWidth, iNewImageHeight);
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);  }
        }

        /// <summary>
        /// Captures several controls into one bitmap, laid out as they appear on screen. The first
        /// loop records screen positions and builds the union of their rectangles. The second loop
        /// captures each control and draws it offset by the union's top-left corner.
        /// </summary>
        public static Bitmap TakeScreenShot(Control[] oCs)
        {
            try
            {
                Rectangle oRect;

                // The minimums start at the largest window size the system allows, so the first
                // rectangle replaces them. The maximums start at 0.
                int iMinX = SystemInformation.MaxWindowTrackSize.Width;
                int iMinY = SystemInformation.MaxWindowTrackSize.Height;

                int iMaxX, iMaxY;

                iMaxX = 0;
                iMaxY = 0;

                Control oC;

                Point[] aLocScreens = new Point[oCs.Length];

                for (int i = 0; i < oCs.Length; i++)
                {
                    oC = oCs[i];

                    SavableForm oSF = oC as SavableForm;

                    // A SavableForm shown inside a container is measured and captured through that
                    // container.
                    if (oSF != null && oSF.Contained && oSF.ContainerForm != null)
                        oC = oSF.ContainerForm;

                    Form oFrm;

                    Point oLocScreen;

                    if ((oFrm = oC as Form) != null)
                    {
                        // MDI children are positioned relative to the main frame, so
                        // PointToScreenMdi converts them. Top-level forms use Location directly,
                        // and other controls map their origin to the screen.
                        if (oFrm.MdiParent != null)
                            oLocScreen = AppMain.PUB_oMainFrame.PointToScreenMdi(oFrm.Location);
                        else
                            oLocScreen = oFrm.Location;
                    }
                    else
                        oLocScreen = oC.PointToScreen(new Point(0, 0));

                    aLocScreens[i] = oLocScreen;

                    oRect = new Rectangle(oLocScreen, oC.Bounds.Size);

                    if (oRect.Left < iMinX) iMinX = oRect.Left;
                    if (oRect.Top < iMinY) iMinY = oRect.Top;
                    if (oRect.Bottom > iMaxY) iMaxY = oRect.Bottom;
                    if (oRect.Right > iMaxX) iMaxX = oRect.Right;
                }

                // Example: forms at (100, 50) sized 400x300 and at (600, 80) sized 200x200 give a
                // union from (100, 50) to (800, 350). That makes a 700x300 bitmap, with the second
                // form drawn at (500, 30). An empty array leaves a negative size, so the Bitmap
                // constructor throws and null is returned.
                int iWidth = iMaxX - iMinX;
                int iHeight = iMaxY - iMinY;

                Bitmap oBmpOut = new Bitmap(iWidth, iHeight);
                Graphics oGrOut = Graphics.FromImage(oBmpOut);

                for (int i = 0; i < oCs.Length; i++)
                {
                    oC = oCs[i];

                    SavableForm oSF = oC as SavableForm;

                    if (oSF != null && oSF.Contained && oSF.ContainerForm != null)
                        oC = oSF.ContainerForm;

                    // Each control is captured through the single-control overload, which applies
                    // the same container and location rules as the first loop.
                    Bitmap oBmpIn = Phoenix.TakeScreenShot(oC);
                    Point oLocScreen = aLocScreens[i];
                    oLocScreen.Offset(-iMinX, -iMinY);
                    oGrOut.DrawImage(oBmpIn, oLocScreen);
                }

                return oBmpOut;
            }
            catch (Exception oEr) { AppMain.PUB_oCommonFuns.addToLog(oEr);   return null; }
        }

        /// <summary>
        /// Copies the screen pixels under a control, so anything covering the control on screen is
        /// captured too. Null or zero-sized controls return null. The size check applies to the
        /// control passed in, before it is swapped for its container.
        /// </summary>
        public static Bitmap TakeScreenShot(Control oC)
        {
            Bitmap oImage = null;

            if (oC == null)
                return null;

            //get the size
            int iHeight = oC.Height;
            int iWidth = oC.Width;

            if (iHeight == 0 || iWidth == 0)
                return null;
            try
            {
                SavableForm oSF = oC as SavableForm;

                if (oSF != null && oSF.Contained && oSF.ContainerForm != null)
                    oC = oSF.ContainerForm;

                Form oFrm;
                Point oLocScreen;

                if ((oFrm = oC as Form) != null)
                {
                    if (oFrm.MdiParent != null)
                        oLocScreen = AppMain.PUB_oMainFrame.PointToScreenMdi(oFrm.Location);
                    else
                        oLocScreen = oFrm.Location;
                }
                else
                    oLocScreen = oC.PointToScreen(new Point(0, 0));

                // Only the size of Bounds is used; the position comes from the screen point
                // computed above.
                Rectangle oRect = oC.Bounds;

                //create a new bitmap.
                oImage = new Bitmap(oRect.Width, oRect.Height);

                //draw the screenshot into our bitmap.
                using (Graphics g = Graphics.FromImage(oImage))
                {
                    g.CopyFromScreen(oLocScreen, Point.Empty, oRect.Size);
                }

                return oImage;
            }
            catch { }
            // After a failure, whatever bitmap exists is returned: null if allocation failed, or a
            // blank bitmap if the screen copy failed.
            return oImage;
        }
    }
}
