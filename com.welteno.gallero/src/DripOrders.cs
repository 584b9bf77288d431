/*
 * Drives a drip-order entry window whose input controls are overlaid by white link labels that
 * show each control's current value. Pressing the mouse or Enter on a link swaps it for the real
 * control, and leaving the control swaps the link back once there is text to show. Every
 * constructor runs the same sequence: designer setup, common base setup, filling the choice lists,
 * restoring saved window data (or building a fresh grid), then creating the links, calling
 * EnDisRouting, FixRight and SetWindowText. Saved state comes in through ApplyWindowData as an
 * SvDripData keyed by SvDripDataPos, and GetExtendedData writes the same keys back out. OnTime
 * clears the status message on every fourth tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
   [System.Serializable]
   public partial class DripOrders : SavableForm, ISavable, IUpdateSettings
   {
      #region Fields
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel PRI_oPnlGrid;
      private System.Windows.Forms.Panel PRI_oPnlMiddle;
      private ComboBoxEx PRI_oCbPriceField;
      private System.Windows.Forms.ToolTip PRI_oTool;
      private TimeControl PRI_oDtEnd;
      private Numeric PRI_oNmEnd;
      private TimeControl PRI_oDtStart;
      private Numeric PRI_oNmStart;
      private Numeric PRI_oNmTotalQty;
      private Numeric PRI_oNmInterval;
      private Numeric PRI_oNmTicks;
      private ContextMenuStripEx PRI_oMnuCxt;
      private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnDis;
      private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep;
      private System.Windows.Forms.ToolStripMenuItem PRI_oMnuDelete;
      private PanelWithBorder PRI_oPnlDp;
      public TimeControl PRI_oDtpDpTo;
      private System.Windows.Forms.Label PRI_oLblDpTo;
      private System.Windows.Forms.Label PRI_oLblDpFrom;
      public TimeControl PRI_oDtpDpFrom;
      private Numeric PRI_oNmDpInterval;
      private System.Windows.Forms.Label PRI_oLblDpInterval;
      private System.Windows.Forms.Label PRI_oLblDpSecs;
      private CustomButton PRI_oBnDrip;
      private PanelWithBorder PRI_oPnlDpLimit;
      private ComboBoxEx PRI_oCbDpPriceField;
      private System.Windows.Forms.Label PRI_oLblDp7;
      private System.Windows.Forms.Label PRI_oLblDp5;
      private Numeric PRI_oNmDpTicks;
      private ComboBoxExTypable PRI_oCbAccounts;
      private System.Windows.Forms.Label PRI_oLblAccount;
      private TextBoxEx PRI_oTxtSymbol;
      private System.Windows.Forms.Label PRI_oLblSymbol;
      private ComboBoxEx PRI_oCbTxnType;
      private Numeric PRI_oNuOrderSize;
      private System.Windows.Forms.Label PRI_oLblOrdSize;
      private System.Windows.Forms.Label PRI_oLblCont;
      private ComboBoxEx PRI_oCbOrderType;
      private System.Windows.Forms.Label PRI_oLblOrdType;
      private ComboBoxEx PRI_oCbOrderDuration;
      private System.Windows.Forms.Label PRI_oLblOrdDur;
      private ComboBoxEx PRI_oCbVenue2;
      private System.Windows.Forms.Label PRI_oLblVenue;
      private Numeric PRI_oNmCancelAfter;
      private Numeric PRI_oNmMaxShowQty;
      private System.Windows.Forms.Label PRI_oLblSecs;
      private System.Windows.Forms.CheckBox PRI_oChkCancelAfter;
      private System.Windows.Forms.CheckBox PRI_oChkMaxShowQty;
      private System.Windows.Forms.Label PRI_oLblDesc;
      private ComboBoxEx PRI_oCbVenue;
      private System.Windows.Forms.Label PRI_oLblMessage;
      private Numeric PRI_oNmGdInterval;
      public TimeControl PRI_oDtpGdEndTime;
      public TimeControl PRI_oDtpGdStartTime;
      private CustomButton PRI_oBnDpDisableAll;
      private PanelWithBorder PRI_oPnlDpDiv;
      private CustomButton PRI_oBnDpEnableAll;
      private Numeric PRI_oNmDpTicks2;
      private ComboBoxEx PRI_oCbDpPriceField2;
      private PanelWithBorder PRI_oPnlDpMore;
      private PanelWithBorder PRI_oPnlDpCreate;
      private LinkLabelEx PRI_oLblMore;
      private System.Windows.Forms.Label PRI_oLblMaxShowQty;
      private System.Windows.Forms.Label PRI_oLblCancelAfter;
      private PanelWithBorder PRI_oPnlHzDivider;
      private ComboBoxEx PRI_oCbRoute;
      private System.Windows.Forms.Label PRI_oLblRoute;
      private Numeric PRI_oNmMaxOrd;
      private System.Windows.Forms.Label PRI_oLblMaxOrders;
      private Numeric PRI_oNmMaxQty;
      private System.Windows.Forms.Label PRI_oLblMaxQty;
      private Numeric PRI_oNmGdTotalOrd;
      private Numeric PRI_oNmGdTotalQty;
      private System.Windows.Forms.Panel PRI_oGpBracket;
      private System.Windows.Forms.RadioButton PRI_oRdBracketStatic;
      private System.Windows.Forms.RadioButton PRI_oRdBracketDynamic;
      private ComboBoxEx PRI_oCbBracket;
      private System.Windows.Forms.CheckBox PRI_oChkBracket;
      private CustomButton PRI_oBnBracketConfig;
      private Numeric PRI_oNmMktAfter;
      private System.Windows.Forms.Label PRI_oLblMktAfter;
      private SymbolFinder PRI_oSymFinder;
      /// <summary>
      /// Saved exchange, symbol, order type, venue, duration and route are parked in the PRI_sSv*
      /// fields below instead of being applied to controls directly.
      /// </summary>
      private string PRI_sToken;
      /// <summary>
      /// Raw account key, which GetExtendedData saves as is. The accounts combo instead shows the
      /// formatted id from AppMain.GetFormattedAccountId.
      /// </summary>
      private string PRI_sAccKey;
      /// <summary>
      /// GetExtendedData saves PRI_sSymbol and PRI_sExchange, while a restore writes the saved
      /// values into PRI_sSvSymbol and PRI_sSvExchange instead.
      /// </summary>
      private string PRI_sExchange;
      private string PRI_sSymbol;
      private bool PRI_bSymRqSent;
      /// <summary>
      /// Distance from the divider panel to the form's right edge, computed once in
      /// CommonConstructorItems.
      /// </summary>
      private int PRI_iRightWidth;
      /// <summary>
      /// Tick counter for OnTime. The message label is cleared when the pre-increment value reaches
      /// 3, then the counter resets to 0.
      /// </summary>
      private int PRI_iMessage;
      /// <summary>
      /// Holds values from saved data or Initialize. PRI_sSvOrderType is reset to null as soon as
      /// the order-type combo shows text.
      /// </summary>
      private string PRI_sSvSymbol;
      private string PRI_sSvExchange;
      private string PRI_sSvOrderType;
      private string PRI_sSvDuration;
      private string PRI_sSvVenue;
      private string PRI_sSvRoute;
      private System.Windows.Forms.Panel PRI_oPnlBracket;
      protected string PRI_sIBId;
      protected string PRI_sExchKey;
      private string PRI_sBracket;

      /// <summary>
      /// Filled either by InitGrid or by the grid data inside saved window data. GetExtendedData
      /// serialises it back through MainFrame.GetSvGridData.
      /// </summary>
      private GridEx PRI_oGrid = new GridEx();
      private System.Drawing.Point PRI_oMouseLocation = System.Drawing.Point.Empty;
      protected AccountCombo PRI_oComboAcc = new AccountCombo();
      private Dictionary<string, Xceed.Grid.CellRow> PRI_oTags = new Dictionary<string, Xceed.Grid.CellRow>();
      private SortedList<string, Xceed.Grid.CellRow> PRI_oModList = new SortedList<string, Xceed.Grid.CellRow>();
      private SortedList<string, string> PRI_oDridFields = new SortedList<string, string>();
      /// <summary>
      /// PRI_oLinkToControl and PRI_oControlToLink form a two-way map between each link and the
      /// control it overlays. Dictionary.Add rejects a duplicate key, so a control can be linked
      /// only once.
      /// </summary>
      private Dictionary<LinkLabel, Control> PRI_oLinkToControl = new Dictionary<LinkLabel, Control>();
      private Dictionary<Control, LinkLabel> PRI_oControlToLink = new Dictionary<Control, LinkLabel>();
      #endregion Fields

      #region Constructor
      /// <summary>
      /// Constructor
      /// </summary>
      public DripOrders()
      {
         // Everything runs inside one try. An exception at any step is logged and every later step
         // is skipped, leaving the form partly set up.
         try
         {
             InitializeComponent();
            CommonConstructorItems();
            // populate order type and limit field comboboxes from enum definitions
            PopulateTypes();
            // With a stored model, ApplyWindowData runs with bIsUnclosedWindow false, which
            // restores the grid and window parameters but not the order fields. Without a model, a
            // fresh grid and default parent are used.
            SvWindowData oData = AppMain.GetWindowModel(this.GetType());
            if(oData != null)
            {
                ApplyWindowData(oData, false);
            }
            else
            {
               InitGrid();
               SetDefaultParent();
            }
            // populates PRI_oLinkToControl and PRI_oControlToLink collections
            PopulateLinks();
            // Runs after PopulateLinks, so the link overlays already exist when EnDisRouting is
            // called.
            EnDisRouting(false, false, false);

            // this release includes only the Drip Order
            // panel on the right side
            FixRight();
            SetWindowText();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Always restores from the given data as an unclosed window, so the order fields are filled
      /// as well. InitGrid and SetDefaultParent are never called on this path.
      /// </summary>
      public DripOrders(SvWindowData oSvData)
      {
         try
         {
             InitializeComponent();
             CommonConstructorItems();
             // populate order type and limit field comboboxes from enum definitions
             PopulateTypes();
             ApplyWindowData(oSvData, true);
            // populates PRI_oLinkToControl and PRI_oControlToLink collections
            PopulateLinks();
            EnDisRouting(false, false, false);
            // this release includes only the Drip Order
            // panel on the right side
            FixRight();
            SetWindowText();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Same flow as the parameterless constructor, except that bAttached is passed to the base
      /// setup.
      /// </summary>
      public DripOrders(bool bAttached)
      {
         try
         {
            InitializeComponent();
            CommonConstructorItems(bAttached);
            // populate order type and limit field comboboxes from enum definitions
            PopulateTypes();
            SvWindowData oData = AppMain.GetWindowModel(this.GetType());
            if(oData != null)
            {
               ApplyWindowData(oData, false);
            }
            else
            {
               InitGrid();
               SetDefaultParent();
            }
            // populates PRI_oLinkToControl and PRI_oControlToLink collections
            PopulateLinks();
            EnDisRouting(false, false, false);
            // this release includes only the Drip Order
            // panel on the right side
            FixRight();
            SetWindowText();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }

      /// <summary>
      /// Restores the given data as an unclosed window, then calls SetAsASavedWindow with sSaveKey,
      /// which defaults to null.
      /// </summary>
      public DripOrders(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
      {
         try
         {
             InitializeComponent();
             CommonConstructorItems(bAttached);
             // populate order type and limit field comboboxes from enum definitions
             PopulateTypes();
             ApplyWindowData(oSvData, true);

             SetAsASavedWindow(sSaveKey, true);

            // populates PRI_oLinkToControl and PRI_oControlToLink collections
            PopulateLinks();
            EnDisRouting(false, false, false);
            // this release includes only the Drip Order
            // panel on the right side
            FixRight();
            SetWindowText();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Runs the base setup first, then records the right-hand width. For example, a
      /// 900-pixel-wide form with the divider at Left 600 gives 300.
      /// </summary>
      protected override void CommonConstructorItems(bool? bAttached = null)
      {
         try
         {
            base.CommonConstructorItems(bAttached);
            PRI_iRightWidth = this.Width - PRI_oPnlDpDiv.Left;
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      #endregion Constructors

      /// <summary>
      /// populates the comboboxes, time pickers, numerics, accounts and brackets
      /// </summary>
      private void PopulateTypes()
      {
         // Fills the lists in a fixed order inside one try. A failure in one step skips all the
         // steps after it.
         try
         {
            PopulateTxnType();
            PopulateLimitFields();
            PopulateOrderType();
            PopulateDtps();
            PopulateNms();
            PopulateAccounts();
            PopulateBracket();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      #region PopulateLinks

      private void PopulateLinks()
      {
         try
         {
            // Layout stays suspended while about twenty links are created and resized. The catch
            // also calls ResumeLayout so layout is never left suspended.
            SuspendLayout();
            // Every link gets the height of the cancel-after numeric, which keeps the overlays
            // uniform.
            int iH = PRI_oNmCancelAfter.Height;
            // edit link click to control
            AddLinkedControl(PRI_oTxtSymbol, iH);
            AddLinkedControl(PRI_oCbAccounts, iH);
            AddLinkedControl(PRI_oCbTxnType, iH);
            AddLinkedControl(PRI_oNuOrderSize, iH);
            AddLinkedControl(PRI_oCbOrderType, iH);
            AddLinkedControl(PRI_oCbDpPriceField, iH);
            AddLinkedControl(PRI_oNmDpTicks, iH);
            AddLinkedControl(PRI_oCbOrderDuration, iH);
            AddLinkedControl(PRI_oCbVenue2, iH);
            AddLinkedControl(PRI_oCbVenue, iH);
            // The "Sec" suffix is shown after the value of the time-in-seconds fields, and it also
            // enlarges the link (see AddLinkedControl).
            AddLinkedControl(PRI_oNmCancelAfter, iH, "Sec");
            AddLinkedControl(PRI_oNmMktAfter, iH, "Sec");
            AddLinkedControl(PRI_oNmMaxShowQty, iH);
            AddLinkedControl(PRI_oCbBracket, iH);
            AddLinkedControl(PRI_oNmDpInterval, iH, "Sec");
            AddLinkedControl(PRI_oDtpDpFrom, iH);
            AddLinkedControl(PRI_oDtpDpTo, iH);
            AddLinkedControl(PRI_oNmMaxQty, iH);
            AddLinkedControl(PRI_oNmMaxOrd, iH);
            AddLinkedControl(PRI_oCbRoute, iH);

            // move the account combo and description to the correct position
            PRI_oControlToLink[PRI_oCbAccounts].Top = PRI_oLblDesc.Top = PRI_oControlToLink[PRI_oTxtSymbol].Top;

            // move the bracket combo to the correct position
            PRI_oControlToLink[PRI_oCbBracket].Top = PRI_oChkBracket.Top - PRI_oPnlBracket.Top;
            
            // make the symbol lookup easier, make account link bigger and increase height by 5
            PRI_oLblDesc.Font = new Font(PRI_oTxtSymbol.Font, FontStyle.Bold);
            // The account link grows by half its width, truncated to an int. For example, 121
            // becomes 121 + 60 = 181. If this control was never linked, the lookup throws and the
            // catch logs it.
            PRI_oControlToLink[PRI_oCbAccounts].Width += (int)(PRI_oControlToLink[PRI_oCbAccounts].Width / 2.0);
            PRI_oControlToLink[PRI_oCbAccounts].Height += 5;
            // The account link (previous line) and the bracket link are both made 5 pixels taller.
            PRI_oControlToLink[PRI_oCbBracket].Height += 5;
            ResumeLayout();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
            ResumeLayout();
         }
      }
      /// <summary>
      /// populates PRI_oLinkToControl Dictionary<>, PRI_oControlToLink Dictionary<>,
      /// then adds the link to the control's parent; control object and linked 
      /// label object are joined in relationships in the collections above and the control
      /// is hidden behind the link when its text is not empty
      /// </summary>
      /// <param name="oControl"></param>
      /// <param name="iHeight"></param>
      /// <param name="sExt"></param>
      private void AddLinkedControl(Control oControl, int iHeight = 0, string sExt = null)
      {
         try
         {
            // The link is a white, transparent-backed bold label placed at the control's location
            // with the control's size, so it covers the control inside the same parent.
            LinkLabelEx oLnk = new LinkLabelEx();
            oLnk.Font = new Font(oControl.Font, FontStyle.Bold);
            oLnk.LinkBehavior = LinkBehavior.HoverUnderline;
            oLnk.ForeColor = Color.White;
            oLnk.LinkColor = Color.White;
            oLnk.VisitedLinkColor = Color.White;
            oLnk.BackColor = Color.Transparent;
            oLnk.Location = oControl.Location;
            oLnk.Size = oControl.Size;
            oLnk.Tag = sExt;
            // A positive iHeight replaces the copied height, and a zero keeps the control's
            // height.
            if (iHeight > 0)
               oLnk.Height = iHeight;
            // When a suffix is given, the link gets 20 extra pixels of width and its height is
            // tripled. For example, a height of 20 becomes 20 + 40 = 60.
            if (oLnk.Tag != null)
            {
               oLnk.Width += 20;
               oLnk.Height += oLnk.Height * 2;
            }

            oControl.TabIndex = oControl.TabIndex;
            // The link takes the control's tab index, so tabbing reaches the link wherever the
            // control sits.
            oLnk.TabIndex = oControl.TabIndex;

            oLnk.TabStop = true;
            oLnk.ShowFocusRect = true;

            // The Enter key and mouse down both open the control for editing. Mouse enter and
            // leave only change the underline style.
            oLnk.OnEnterKey += oLnk_OnEnterKey;
            oLnk.MouseDown += oLnk_MouseDown;
            oLnk.MouseEnter += oLnk_MouseEnter;
            oLnk.MouseLeave += oLnk_MouseLeave;

            // Leaving the control flips the display back to the link showing the new value.
            oControl.Leave += oControl_Leave;

            PRI_oLinkToControl.Add(oLnk, oControl);
            PRI_oControlToLink.Add(oControl, oLnk);
            // The link goes into the control's own parent so that the copied coordinates line up.
            oControl.Parent.Controls.Add(oLnk);

            // Called immediately, so a control that already holds a value starts out hidden behind
            // its link.
            EnableLink(oControl, oLnk);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }

      /// <summary>
      /// Returns to underline-on-hover once the pointer leaves the link.
      /// </summary>
      void oLnk_MouseLeave(object oSender, EventArgs oArgs)
      {
         try
         {
            (oSender as LinkLabel).LinkBehavior = LinkBehavior.HoverUnderline;
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Keeps the underline on while the pointer is over the link.
      /// </summary>
      void oLnk_MouseEnter(object oSender, EventArgs oArgs)
      {
         try
         {
            (oSender as LinkLabel).LinkBehavior = LinkBehavior.AlwaysUnderline;
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// The sender is cast to LinkLabelEx and looked up in the map. Only links built by
      /// AddLinkedControl are wired to this handler.
      /// </summary>
      void oLnk_MouseDown(object oSender, MouseEventArgs oArgs)
      {
         try
         {
            EnableControl(PRI_oLinkToControl[(LinkLabelEx)oSender], (LinkLabelEx)oSender);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Keyboard path into editing, with the same effect as a mouse down.
      /// </summary>
      void oLnk_OnEnterKey(object oSender, EventArgs oArgs)
      {
         try
         {
            EnableControl(PRI_oLinkToControl[(LinkLabelEx)oSender], (LinkLabelEx)oSender);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }

      /// <summary>
      /// Looks up the control's link and rebuilds its text from the control's current value.
      /// </summary>
      void oControl_Leave(object oSender, EventArgs oArgs)
      {
         try
         {
            EnableLink(oSender as Control, PRI_oControlToLink[oSender as Control]);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// enables a dictionary linked label when called by the control
      /// </summary>
      /// <param name="oControl"></param>
      private void EnableLink(Control oControl)
      {
         try
         {
            // If the control has no link, the lookup throws and the exception is logged.
            EnableLink(oControl, PRI_oControlToLink[oControl]);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Enables a dictionary linked label when called from the controls leave event
      /// </summary>
      /// <param name="oControl"></param>
      /// <param name="oLink"></param>
      private void EnableLink(Control oControl, LinkLabel oLink)
      {
         // With a suffix the link text is never empty (at least " Sec"), so those controls are
         // always swapped to their link. With no suffix and an empty value, visibility is left as
         // it was, so a control opened for editing stays visible.
         try
         {
            //If we have ext, concat it
            if (oLink.Tag != null)
               oLink.Text = GetText(oControl) + " " + oLink.Tag;
            else
               oLink.Text = GetText(oControl);
            if(oLink.Text.Length > 0)
            {
               oLink.Visible = true;
               oControl.Visible = false;
            }
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Checks TimeControl, then Numeric, then ComboBox, then falls back to Text. For a combo it
      /// returns SelectedItem as a string, so no selection or a non-string item yields null.
      /// </summary>
      private String GetText(Control oControl)
      {
         try
         {
            TimeControl oDtp;
            if ((oDtp = oControl as TimeControl) != null)
               return oDtp.Text;

            Numeric oNum;
            if ((oNum = oControl as Numeric) != null)
               return oNum.Text;

            ComboBox oComboBox;
            if ((oComboBox = oControl as ComboBox) != null)
               return oComboBox.SelectedItem as String;

            return oControl.Text;
         }
         catch (System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
            return oControl.Text;
         }
      }
      /// <summary>
      /// Hides the link and shows the control, then captures the mouse, selects and focuses the
      /// control so input goes straight into it.
      /// </summary>
      private void EnableControl(Control oControl, LinkLabel oLink)
      {
         try
         {
            oLink.Visible = false;
            oControl.Visible = true;
            oControl.Capture = true;
            oControl.Select();
            oControl.Focus();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// The base handler runs first. Starting from 0, the calls that see 0, 1 and 2 do nothing,
      /// and the fourth call, seeing 3, resets the counter and clears any message.
      /// </summary>
      protected override void OnTime(string sTime, int iLastSecond)
      {
         try
         {
            base.OnTime(sTime, iLastSecond);
            if (PRI_iMessage++ >= 3)
            {
               PRI_iMessage = 0;
               if (PRI_oLblMessage.Text.Length > 0)
                  PRI_oLblMessage.Text = string.Empty;
            }
         }
         catch (System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Unlike the two-argument overload, this one neither captures nor focuses the control, and
      /// it returns silently when the control has no link.
      /// </summary>
      private void EnableControl(Control oControl)
      {
         try
         {
            if (PRI_oControlToLink.ContainsKey(oControl) == false)
               return;
            LinkLabel oLink = PRI_oControlToLink[oControl];
            oLink.Visible = false;
            oControl.Visible = true;
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      private void oLnk_Enter(object oSender, EventArgs oArgs)
      {
      }
      #endregion PopulateLinks

      #region ApplyWindowData
      /// <summary>
      /// The extended data is read before the base call. If it is missing or not an SvDripData, the
      /// method returns early and SetWindowParams is skipped.
      /// </summary>
      protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
      {
         try
         {
            SvDripData oData = oSvData[SvWindowDataPos.ExtendedData] as SvDripData;
            base.ApplyWindowData(oSvData, bIsUnclosedWindow);

            if (oData == null)
               return;

            // The grid is always rebuilt from the saved grid data, whether or not the window was
            // left open.
            SvGridData oGridData = (SvGridData)oData[SvDripDataPos.Grid];

            PRI_oGrid.InitGrid(oGridData, oSvData);

            // set the window data        
            if (bIsUnclosedWindow)
            {
               // now have to set the scrollbar position
               if (oGridData[SvGridDataPos.ScrollPos] != null)
                  PRI_iSvScrollPos = (int)oGridData[SvGridDataPos.ScrollPos];

               // txn type
               PRI_oCbTxnType.SelectedItem = oData[SvDripDataPos.Trans];
               // Fields from Trans through Duration are cast without null checks. If one of them
               // is missing or has a different type, the cast throws, the rest of the restore and
               // SetWindowParams are skipped, and the exception is logged.
               PRI_oNuOrderSize.Value = (decimal)oData[SvDripDataPos.Qty];

               // max show qty
               PRI_oChkMaxShowQty.Checked = (bool)oData[SvDripDataPos.UseMaxShow];
               PRI_oNmMaxShowQty.Value = (decimal)oData[SvDripDataPos.MaxShowQty];

               // cancel after qty
               PRI_oChkCancelAfter.Checked = (bool)oData[SvDripDataPos.UseCancelAfter];
               PRI_oNmCancelAfter.Value = (decimal)oData[SvDripDataPos.CancelAfter];

               // limit field/ticks
               PRI_oCbDpPriceField.SelectedItem = (string)oData[SvDripDataPos.LimitField];
               PRI_oNmDpTicks.Value = (decimal)oData[SvDripDataPos.LimitTicks];

               // interval, start/end each day
               PRI_oNmDpInterval.Value = (decimal)oData[SvDripDataPos.DripInterval];
               // Start and end times are stored as seconds from midnight UTC and converted back
               // here, mirroring GetSecondsFromMidnightUTC in GetExtendedData.
               PRI_oDtpDpFrom.Dtp.Value = GetTimeFromSecondsFromMidnightUTC((int)oData[SvDripDataPos.StartTime]);
               PRI_oDtpDpTo.Dtp.Value = GetTimeFromSecondsFromMidnightUTC((int)oData[SvDripDataPos.EndTime]);

               // symbol and exchange - for symbol lookup
               PRI_sSvSymbol = (string)oData[SvDripDataPos.Symbol];
               PRI_sSvExchange = (string)oData[SvDripDataPos.Exchange];

               // order type
               PRI_sSvOrderType = (string)oData[SvDripDataPos.PriceType];
               PRI_sSvVenue = (string)oData[SvDripDataPos.Venue];
               PRI_sSvDuration = (string)oData[SvDripDataPos.Duration];

               // bracket template string, checkbox enabled, Static/Dynamic; max qty, end order
               if (oData[SvDripDataPos.UseBracket] != null)
                  PRI_oChkBracket.Checked = (bool)oData[SvDripDataPos.UseBracket];
               // From the bracket fields onward, each value is null-checked, so saved data without
               // them still loads.
               if (oData[SvDripDataPos.BracketTemplate] != null)
               {
                  PRI_oCbBracket.SelectedItem = (string)oData[SvDripDataPos.BracketTemplate];
                  PRI_sBracket = PRI_oCbBracket.SelectedItem as string;
               }
               // The static radio is checked only when the saved dynamic flag exists and is false.
               // A true or missing flag leaves the radios as they are.
               if (oData[SvDripDataPos.BrDynamicChecked] != null && (bool)oData[SvDripDataPos.BrDynamicChecked] == false)
                  PRI_oRdBracketStatic.Checked = true;
               if (oData[SvDripDataPos.MaxQty] != null)
                  PRI_oNmMaxQty.Value = (decimal)oData[SvDripDataPos.MaxQty];
               if (oData[SvDripDataPos.EndAtOrder] != null)
                  PRI_oNmMaxOrd.Value = (decimal)oData[SvDripDataPos.EndAtOrder];
               // Route is kept in PRI_sSvRoute only, not applied to the route combo here.
               if (oData[SvDripDataPos.Route] != null)
                  PRI_sSvRoute = (string)oData[SvDripDataPos.Route];

               // set the order type - there are some formatting changes for layout with different types
               PRI_oCbOrderType.SelectedItem = PRI_sSvOrderType;
               // Only the exact string "Limit" makes the limit-price panel visible, and no branch
               // here hides it again.
               if (PRI_sSvOrderType == "Limit")
                  PRI_oPnlDpLimit.Visible = true;
               // Once the combo shows any text, the pending order type is cleared to null.
               if (PRI_oCbOrderType.Text.Length > 0)
                  PRI_sSvOrderType = null;

               // set the account
               PRI_sAccKey = (string)oData[SvDripDataPos.Account];
               // An empty key leaves the account combo untouched. Otherwise the combo is selected
               // by the formatted id, while PRI_sAccKey keeps the raw key.
               if (!MainFrame.IsEmpty(PRI_sAccKey))
                  PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
            }

            // Runs for both restore modes, but only when the extended data was present and no
            // earlier step threw.
            SetWindowParams(oSvData);

         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// setting symbol and order type from quote window - 
      /// if you don't set order type, you can choose from enum list
      /// if you set a valid order type, you can't
      /// </summary>
      /// <param name="sAccKey"></param>
      /// <param name="sSymbol"></param>
      /// <param name="sOrderType"></param>
      public void Initialize(string sAccKey, string sSymbol, string sExchange, string sOrderType, string sVenue, string sDuration)
      {
         // Same order-type and account handling as a full restore, but the grid and the other
         // fields are left untouched. Venue and duration are only stored.
         try
         {
            PRI_sSvSymbol = sSymbol;
            PRI_sSvExchange = sExchange;
            PRI_sSvOrderType = sOrderType;
            PRI_sSvVenue = sVenue;
            PRI_sSvDuration = sDuration;

            // set the order type - there are some formatting changes for layout with different types
            PRI_oCbOrderType.SelectedItem = PRI_sSvOrderType;
            if (PRI_sSvOrderType == "Limit")
               PRI_oPnlDpLimit.Visible = true;
            if (PRI_oCbOrderType.Text.Length > 0)
               PRI_sSvOrderType = null;

            // set the account
            PRI_sAccKey = sAccKey;
            if (!MainFrame.IsEmpty(PRI_sAccKey))
               PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }

      protected override void LoadIcons()
      {
         try
         {
            // The header image comes from an embedded resource. If the stream cannot be read, the
            // exception is logged and base.LoadIcons is not reached.
            PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream
            ("gallero.src.com.welteno.gallero.Images.Header.Header_Drip_Orders.png"));
            base.LoadIcons();
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }
      /// <summary>
      /// Saved first-visible grid row, where -1 marks none. It is set during ApplyWindowData from
      /// the grid's saved scroll position.
      /// </summary>
      private int PRI_iSvScrollPos = -1;
      private void BestEffortScroll()
      {
         try
         {
            // now have to set the scrollbar position
            if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos && PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
               PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];
         }
         catch(System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
         }
      }

      #endregion ApplyWindowData

      #region SvData
      /// <summary>
      /// Mirrors ApplyWindowData key for key, but most combos are saved by Text rather than by
      /// selected item. Returns null if anything throws.
      /// </summary>
      public SvData GetExtendedData()
      {
         try
         {
             SvDripData oData = new SvDripData();
             oData[SvDripDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
             oData[SvDripDataPos.Symbol] = PRI_sSymbol;
             oData[SvDripDataPos.Exchange] = PRI_sExchange;

             oData[SvDripDataPos.Trans] = PRI_oCbTxnType.Text;
             oData[SvDripDataPos.Qty] = PRI_oNuOrderSize.Value;
             oData[SvDripDataPos.PriceType] = PRI_oCbOrderType.Text;
             oData[SvDripDataPos.LimitField] = PRI_oCbDpPriceField.Text;
             oData[SvDripDataPos.LimitTicks] = PRI_oNmDpTicks.Value;
            oData[SvDripDataPos.Duration] = PRI_oCbOrderDuration.Text;
            oData[SvDripDataPos.Account] = PRI_sAccKey;

            // max show
            oData[SvDripDataPos.UseMaxShow] = PRI_oChkMaxShowQty.Checked;
            oData[SvDripDataPos.MaxShowQty] = PRI_oNmMaxShowQty.Value;

            // cancel after
            oData[SvDripDataPos.UseCancelAfter] = PRI_oChkCancelAfter.Checked;
            oData[SvDripDataPos.CancelAfter] = PRI_oNmCancelAfter.Value;

            // The venue is derived from the exchange through GetVenue, not read from either venue
            // combo.
            oData[SvDripDataPos.Venue] = GetVenue(PRI_sExchange);

            // drip interval, start and end
            oData[SvDripDataPos.DripInterval] = PRI_oNmDpInterval.Value;
            // Times are stored as seconds from midnight UTC so that ApplyWindowData can rebuild
            // them with GetTimeFromSecondsFromMidnightUTC.
            oData[SvDripDataPos.StartTime] = GetSecondsFromMidnightUTC(PRI_oDtpDpFrom.Dtp.Value);
            oData[SvDripDataPos.EndTime] = GetSecondsFromMidnightUTC(PRI_oDtpDpTo.Dtp.Value);

            // bracket template string, checkbox enabled, Static/Dynamic; max qty, end order
            oData[SvDripDataPos.BracketTemplate] = PRI_oCbBracket.Text;
            oData[SvDripDataPos.UseBracket] = PRI_oChkBracket.Checked;
            oData[SvDripDataPos.BrDynamicChecked] = PRI_oRdBracketDynamic.Checked;
            oData[SvDripDataPos.MaxQty] = PRI_oNmMaxQty.Value;
            oData[SvDripDataPos.EndAtOrder] = PRI_oNmMaxOrd.Value;
            oData[SvDripDataPos.Route] = PRI_oCbRoute.Text;

            return oData;
         }
         catch (System.Exception oException)
         {
            AppMain.PUB_oCommonFuns.addToLog(oException);
            return null;
         }
      }
      #endregion SvData
      /// <summary>
      /// Fixed window name, the same for every instance whatever its saved data.
      /// </summary>
      public override string GetWindowName()
      {
         return "Drip Orders";
      }
   }
}
