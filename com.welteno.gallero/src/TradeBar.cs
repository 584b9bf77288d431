/*
 * Builds a form that holds the settings for placing an order: order type (limit or market), a
 * quantity box with six preset increment buttons, a one-click submission flag and an account
 * picker. Clicking a preset button adds its value to the quantity, capped at the quantity
 * control's maximum. Drag and drop works both ways. Dragging a button drops its integer value into
 * the quantity box, and dragging from the quantity box drops its decimal value onto a button,
 * which takes it as its new preset. The account list is filled from the account store at
 * construction and grows when an ACCOUNTNEW notification arrives, with a side list mapping each
 * shown id back to its key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
#pragma warning disable CS0105 // using directive conflicting declaration of namespace
#pragma warning restore CS0105 // using directive conflicting declaration of namespace
#pragma warning disable CS0105
#pragma warning restore CS0105
#pragma warning disable CS0105
#pragma warning restore CS0105
#pragma warning disable CS0105
#pragma warning restore CS0105
#pragma warning disable CS0105
#pragma warning restore CS0105
#pragma warning disable CS0105
#pragma warning restore CS0105

#pragma warning disable CS0105 // using directive conflicting declaration of namespace
using System.Xml.Serialization;
#pragma warning restore CS0105 // using directive conflicting declaration of namespace

namespace com.welteno.gallero
{
    /// <summary>
    /// Trade Bar.
    /// Most Common Controls, Quantities, Buttons, Account
    /// </summary>
    [Serializable]
    public class TradeBar : KeyForm, INotification
    {
        #region Controls & Variables

        private Panel PRI_oPnlMain;
        private GroupBox PRI_oGpOrderType;
        private RadioButton PRI_oRdLimitOrder;
        private GroupBox PRI_oGpLine1;
        private Label PRI_oLblQty;
        private System.ComponentModel.IContainer components;
        private RadioButton PRI_oRdMktOrder;

        /// <summary>
        /// Quantity entry. Its inner Nm control is where a drag of the quantity starts, and its
        /// Maximum caps what the preset buttons can add.
        /// </summary>
        private Numeric PUB_oNmQty;
        /// <summary>
        /// One of six preset buttons. Its Tag holds the integer increment and its Text shows it;
        /// clicks add the Tag and drags carry it.
        /// </summary>
        private System.Windows.Forms.Button PRI_oBnNumeric6;
        private System.Windows.Forms.Button PRI_oBnNumeric5;
        private System.Windows.Forms.Button PRI_oBnNumeric4;
        private System.Windows.Forms.Button PRI_oBnNumeric3;
        private System.Windows.Forms.Button PRI_oBnNumeric2;
        private System.Windows.Forms.Button PRI_oBnNumeric1;
        private CheckBox PRI_oChkOneClickOrder;

        private ComboBoxEx PRI_oCbAccounts;
        private Label PRI_oLblAccount;
        /// <summary>
        /// Key and display pairs for the accounts added to the combo box, added in step with its
        /// items. The combo box is sorted, so its item order need not match this list, and keys are
        /// found by display text instead.
        /// </summary>
        private List<SingleRecord> PRI_oComboAcc = new List<SingleRecord>();

        /// <summary>
        /// Where a single left click pressed a preset button, in that button's coordinates.
        /// Point.Empty means no press is waiting to become a drag.
        /// </summary>
        private Point PRI_oMouseLocation = Point.Empty;

        #endregion

        #region Property
        public bool LimitOrder
        {
            get { return PRI_oRdLimitOrder.Checked; }
            set { PRI_oRdLimitOrder.Checked = value; }
        }

        public bool MarketOrder
        {
            get { return PRI_oRdMktOrder.Checked; }
            set { PRI_oRdMktOrder.Checked = value; }
        }

        public int Quantity
        {
            // The getter reads the quantity as an int; the setter passes the value straight to the
            // quantity control.
            get { return (int)PUB_oNmQty.Value; }
            set { PUB_oNmQty.Value = value; }
        }

        public bool OneClickOrder
        {
            get { return PRI_oChkOneClickOrder.Checked; }
            set { PRI_oChkOneClickOrder.Checked = value; }
        }

        public string AccountKey
        {
            // Gives null when nothing is selected; otherwise the key is looked up from the pair
            // list by the shown text.
            get
            {
                if (PRI_oCbAccounts.SelectedItem != null)
                {
                    return MainFrame.GetKey(PRI_oComboAcc, PRI_oCbAccounts.Text);
                }

                return null;
            }
            set
            {
                // Selects the item whose text is the formatted form of the given key.
                PRI_oCbAccounts.SelectedItem =  AppMain.GetFormattedAccountId(value);
            }
        }

        public ArrayList ButtonValues
        {
            get
            {
                // Holds the six Tags in button order 1 to 6. Before any values are set, these
                // entries can be null.
                ArrayList oValues = new ArrayList();

                oValues.Add(PRI_oBnNumeric1.Tag);
                oValues.Add(PRI_oBnNumeric2.Tag);
                oValues.Add(PRI_oBnNumeric3.Tag);
                oValues.Add(PRI_oBnNumeric4.Tag);
                oValues.Add(PRI_oBnNumeric5.Tag);
                oValues.Add(PRI_oBnNumeric6.Tag);

                return oValues;
            }
            set
            {
                // Expects at least six entries, each a boxed int. A shorter list or another type
                // throws partway through, leaving earlier Tags changed and no caption updated.
                PRI_oBnNumeric1.Tag = (int)value[0];
                PRI_oBnNumeric2.Tag = (int)value[1];
                PRI_oBnNumeric3.Tag = (int)value[2];
                PRI_oBnNumeric4.Tag = (int)value[3];
                PRI_oBnNumeric5.Tag = (int)value[4];
                PRI_oBnNumeric6.Tag = (int)value[5];

                PRI_oBnNumeric1.Text = ((int)value[0]).ToString();
                PRI_oBnNumeric2.Text = ((int)value[1]).ToString();
                PRI_oBnNumeric3.Text = ((int)value[2]).ToString();
                PRI_oBnNumeric4.Text = ((int)value[3]).ToString();
                PRI_oBnNumeric5.Text = ((int)value[4]).ToString();
                PRI_oBnNumeric6.Text = ((int)value[5]).ToString();
            }
        }
        #endregion

        #region Constructor & Dispose

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TradeBar()
        {
            try
            {
                // Controls must exist before events are wired and accounts are added. An exception
                // anywhere is only logged, so the form can open with later steps skipped.
                InitializeComponent();
                InitEvents();

                PopulateAccount();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
#pragma warning disable CS1572
        /// <summary> 
        /// Initiate Control Events
        /// </summary>
        private void InitEvents()
        {
            try
            {
                // The quantity box accepts drops of a preset button's int value.
                PUB_oNmQty.DragDrop += new DragEventHandler(NmQtyDragDrop);
                PUB_oNmQty.DragOver += new DragEventHandler(NmQtyDragOver);

                // The drag start is hooked on the inner Nm control, not on the wrapper.
                PUB_oNmQty.Nm.MouseDown += new MouseEventHandler(NmQtyMouseDown);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
#pragma warning restore CS1572

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
#pragma warning disable CS1572
        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(bDisposing);
        }
#pragma warning restore CS1572

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Limit starts checked and the quantity starts at 0. The preset buttons and the quantity
        /// box allow drops, and the account list is a sorted drop-down list. Button captions are
        /// set here, but their Tags are not.
        /// </summary>
        private void InitializeComponent()
        {
            PRI_oPnlMain = new Panel();
            PRI_oChkOneClickOrder = new CheckBox();
            PRI_oBnNumeric6 = new Button();
            PRI_oBnNumeric5 = new Button();
            PRI_oBnNumeric4 = new Button();
            PRI_oBnNumeric3 = new Button();
            PRI_oBnNumeric2 = new Button();
            PRI_oBnNumeric1 = new Button();
            PUB_oNmQty = new Numeric();
            PRI_oLblQty = new Label();
            PRI_oGpLine1 = new GroupBoxEx();
            PRI_oGpOrderType = new GroupBoxEx();
            PRI_oRdLimitOrder = new RadioButton();
            PRI_oRdMktOrder = new RadioButton();
            PRI_oCbAccounts = new ComboBoxEx();
            PRI_oLblAccount = new Label();
            
            PRI_oPnlMain.SuspendLayout();
            PRI_oGpOrderType.SuspendLayout();
            SuspendLayout();
            // 
            // PRI_oPnlMain
            // 
            PRI_oPnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oPnlMain.AutoScroll = true;
            PRI_oPnlMain.Controls.Add(PRI_oLblAccount);
            PRI_oPnlMain.Controls.Add(PRI_oCbAccounts);
            PRI_oPnlMain.Controls.Add(PRI_oChkOneClickOrder);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric6);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric5);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric4);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric3);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric2);
            PRI_oPnlMain.Controls.Add(PRI_oBnNumeric1);
            PRI_oPnlMain.Controls.Add(PUB_oNmQty);
            PRI_oPnlMain.Controls.Add(PRI_oLblQty);
            PRI_oPnlMain.Controls.Add(PRI_oGpLine1);
            PRI_oPnlMain.Controls.Add(PRI_oGpOrderType);
            PRI_oPnlMain.Location = new Point(0, 2);
            PRI_oPnlMain.Name = "PRI_oPnlMain";
            PRI_oPnlMain.Size = new Size(130, 698);
            PRI_oPnlMain.TabIndex = 0;
            // 
            // PRI_oChkOneClickOrder
            // 
            PRI_oChkOneClickOrder.FlatStyle = FlatStyle.System;
            PRI_oChkOneClickOrder.Location = new Point(10, 24);
            PRI_oChkOneClickOrder.Name = "PRI_oChkOneClickOrder";
            PRI_oChkOneClickOrder.Size = new Size(108, 40);
            PRI_oChkOneClickOrder.TabIndex = 14;
            PRI_oChkOneClickOrder.Text = "One-Click Order Submission";
            // 
            // PRI_oBnNumeric6
            // 
            PRI_oBnNumeric6.AllowDrop = true;
            PRI_oBnNumeric6.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric6.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric6.Location = new Point(62, 224);
            PRI_oBnNumeric6.Name = "PRI_oBnNumeric6";
            PRI_oBnNumeric6.Size = new Size(38, 23);
            PRI_oBnNumeric6.TabIndex = 6;
            PRI_oBnNumeric6.Text = "100";
            PRI_oBnNumeric6.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric6.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric6.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric6.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric6.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PRI_oBnNumeric5
            // 
            PRI_oBnNumeric5.AllowDrop = true;
            PRI_oBnNumeric5.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric5.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric5.Location = new Point(24, 224);
            PRI_oBnNumeric5.Name = "PRI_oBnNumeric5";
            PRI_oBnNumeric5.Size = new Size(38, 23);
            PRI_oBnNumeric5.TabIndex = 5;
            PRI_oBnNumeric5.Text = "50";
            PRI_oBnNumeric5.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric5.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric5.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric5.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric5.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PRI_oBnNumeric4
            // 
            PRI_oBnNumeric4.AllowDrop = true;
            PRI_oBnNumeric4.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric4.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric4.Location = new Point(62, 200);
            PRI_oBnNumeric4.Name = "PRI_oBnNumeric4";
            PRI_oBnNumeric4.Size = new Size(38, 23);
            PRI_oBnNumeric4.TabIndex = 4;
            PRI_oBnNumeric4.Text = "15";
            PRI_oBnNumeric4.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric4.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric4.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric4.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric4.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PRI_oBnNumeric3
            // 
            PRI_oBnNumeric3.AllowDrop = true;
            PRI_oBnNumeric3.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric3.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric3.Location = new Point(24, 200);
            PRI_oBnNumeric3.Name = "PRI_oBnNumeric3";
            PRI_oBnNumeric3.Size = new Size(38, 23);
            PRI_oBnNumeric3.TabIndex = 3;
            PRI_oBnNumeric3.Text = "10";
            PRI_oBnNumeric3.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric3.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric3.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric3.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric3.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PRI_oBnNumeric2
            // 
            PRI_oBnNumeric2.AllowDrop = true;
            PRI_oBnNumeric2.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric2.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric2.Location = new Point(62, 176);
            PRI_oBnNumeric2.Name = "PRI_oBnNumeric2";
            PRI_oBnNumeric2.Size = new Size(38, 23);
            PRI_oBnNumeric2.TabIndex = 2;
            PRI_oBnNumeric2.Text = "5";
            PRI_oBnNumeric2.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric2.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric2.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric2.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric2.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PRI_oBnNumeric1
            // 
            PRI_oBnNumeric1.AllowDrop = true;
            PRI_oBnNumeric1.FlatStyle = FlatStyle.System;
            PRI_oBnNumeric1.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnNumeric1.Location = new Point(24, 176);
            PRI_oBnNumeric1.Name = "PRI_oBnNumeric1";
            PRI_oBnNumeric1.Size = new Size(38, 23);
            PRI_oBnNumeric1.TabIndex = 1;
            PRI_oBnNumeric1.Text = "1";
            PRI_oBnNumeric1.DragEnter += new DragEventHandler(BnNumericDragEnter);
            PRI_oBnNumeric1.MouseUp += new MouseEventHandler(BnNumericMouseUp);
            PRI_oBnNumeric1.DragDrop += new DragEventHandler(BnNumericDragDrop);
            PRI_oBnNumeric1.MouseMove += new MouseEventHandler(BnNumericMouseMove);
            PRI_oBnNumeric1.MouseDown += new MouseEventHandler(BnNumericMouseDown);
            // 
            // PUB_oNmQty
            // 
            PUB_oNmQty.AllowDrop = true;
            PUB_oNmQty.BackColor = SystemColors.Control;
            PUB_oNmQty.Font = new Font("Trebuchet MS", 8.25F);
            PUB_oNmQty.HandleMouseEnter = true;
            PUB_oNmQty.ImeMode = ImeMode.NoControl;
            PUB_oNmQty.Location = new Point(18, 260);
            PUB_oNmQty.Name = "PUB_oNmQty";
            PUB_oNmQty.ReadOnly = false;
            PUB_oNmQty.RightToLeft = RightToLeft.No;
            PUB_oNmQty.Size = new Size(92, 20);
            PUB_oNmQty.TabIndex = 7;
            PUB_oNmQty.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // PRI_oLblQty
            // 
            PRI_oLblQty.Location = new Point(42, 160);
            PRI_oLblQty.Name = "PRI_oLblQty";
            PRI_oLblQty.Size = new Size(48, 16);
            PRI_oLblQty.TabIndex = 3;
            PRI_oLblQty.Text = "Quantity";
            // 
            // PRI_oGpLine1
            // 
            PRI_oGpLine1.BackColor = SystemColors.Control;
            PRI_oGpLine1.FlatStyle = FlatStyle.System;
            PRI_oGpLine1.Location = new Point(4, 144);
            PRI_oGpLine1.Name = "PRI_oGpLine1";
            PRI_oGpLine1.Size = new Size(122, 146);
            PRI_oGpLine1.TabIndex = 1;
            PRI_oGpLine1.TabStop = false;
            // 
            // PRI_oGpOrderType
            // 
            PRI_oGpOrderType.Controls.Add(PRI_oRdLimitOrder);
            PRI_oGpOrderType.Controls.Add(PRI_oRdMktOrder);
            PRI_oGpOrderType.FlatStyle = FlatStyle.System;
            PRI_oGpOrderType.Location = new Point(4, 72);
            PRI_oGpOrderType.Name = "PRI_oGpOrderType";
            PRI_oGpOrderType.Size = new Size(122, 62);
            PRI_oGpOrderType.TabIndex = 0;
            PRI_oGpOrderType.TabStop = false;
            // 
            // PRI_oRdLimitOrder
            // 
            PRI_oRdLimitOrder.Checked = true;
            PRI_oRdLimitOrder.FlatStyle = FlatStyle.System;
            PRI_oRdLimitOrder.Location = new Point(8, 24);
            PRI_oRdLimitOrder.Name = "PRI_oRdLimitOrder";
            PRI_oRdLimitOrder.Size = new Size(49, 24);
            PRI_oRdLimitOrder.TabIndex = 0;
            PRI_oRdLimitOrder.TabStop = true;
            PRI_oRdLimitOrder.Text = "Limit";
            PRI_oRdLimitOrder.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PRI_oRdMktOrder
            // 
            PRI_oRdMktOrder.FlatStyle = FlatStyle.System;
            PRI_oRdMktOrder.Location = new Point(60, 24);
            PRI_oRdMktOrder.Name = "PRI_oRdMktOrder";
            PRI_oRdMktOrder.Size = new Size(58, 24);
            PRI_oRdMktOrder.TabIndex = 1;
            PRI_oRdMktOrder.Text = "Market";
            // 
            // PRI_oCbAccounts
            // 
            PRI_oCbAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
           
            PRI_oCbAccounts.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oCbAccounts.ItemHeight = 16;
            PRI_oCbAccounts.Location = new Point(6, 318);
            PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            PRI_oCbAccounts.Size = new Size(118, 24);
            PRI_oCbAccounts.Sorted = true;
            PRI_oCbAccounts.TabIndex = 15;
            // 
            // PRI_oLblAccount
            // 
            PRI_oLblAccount.Location = new Point(6, 300);
            PRI_oLblAccount.Name = "PRI_oLblAccount";
            PRI_oLblAccount.Size = new Size(48, 16);
            PRI_oLblAccount.TabIndex = 16;
            PRI_oLblAccount.Text = "Account";
            // 
            // TradeBar
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(130, 698);
            Controls.Add(PRI_oPnlMain);
            Font = new Font("Trebuchet MS", 8.25F);
            Name = "TradeBar";
            Text = "Trade Bar";
            PRI_oPnlMain.ResumeLayout(false);
            PRI_oGpOrderType.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// To set the default button values
        /// </summary>
        public void SetDefaultButtonValues()
        {
            try
            {
                // Only the Tags are set; captions keep the designer text, which shows the same six
                // numbers. Until this method or the ButtonValues setter runs, a Tag is null, and
                // clicking that button leaves the quantity unchanged.
                PRI_oBnNumeric1.Tag = 1;
                PRI_oBnNumeric2.Tag = 5;
                PRI_oBnNumeric3.Tag = 10;
                PRI_oBnNumeric4.Tag = 15;
                PRI_oBnNumeric5.Tag = 50;
                PRI_oBnNumeric6.Tag = 100;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        #region INotification Members

        public string GetToken()
        {
            // Always null for this form.
            return null;
        }

        /// <summary>
        /// Event Handling - Notify
        /// </summary>
        /// <param name="oMsg"></param>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;

                // Only ACCOUNTNEW is handled; every other message is ignored.
                switch (oMsg.iMessage)
                {
                    case NotifyMsg.ACCOUNTNEW:
                        {
                            if (PRI_oCbAccounts == null)
                            {
                                return;
                            }
                            string sIdDisplay = AppMain.GetFormattedAccountId(sKey);

                            // FindStringExact returns -1 when no item has this exact text. An
                            // account whose formatted id is already listed is therefore skipped,
                            // and the pair list gets no duplicate.
                            if (PRI_oCbAccounts.FindStringExact(sIdDisplay) == -1)
                            {
                                SingleRecord oRecord = new SingleRecord();
                                oRecord.Value = sIdDisplay;
                                oRecord.Key = sKey;

                                // The pair goes into the side list and its display text into the
                                // combo box, keeping both in step for AccountKey.
                                PRI_oComboAcc.Add(oRecord);
                                PRI_oCbAccounts.Items.Add(oRecord.Value);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        #region Mouse Events

        /// <summary>
        /// To initiate drag. On mouse down the quantity value is dragged
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void NmQtyMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                System.Windows.Forms.NumericUpDown oNmChildControl = (oSender as System.Windows.Forms.NumericUpDown);
                // Starts a copy drag carrying the current value. The sender is cast to
                // NumericUpDown, so the value travels as a decimal, which is the type the preset
                // buttons accept.
                oNmChildControl.DoDragDrop(oNmChildControl.Value, DragDropEffects.Copy);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion
        
        #region Drag and Drop Events
#pragma warning disable CS1572
        /// <summary>
        /// Event Handling - Drag Over
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void NmQtyDragOver(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                // Only int data, the kind a preset button's drag carries, may drop here.
                if (oArgs.Data.GetDataPresent(typeof(int)))
                {
                    oArgs.Effect = DragDropEffects.Copy;
                }
                else
                {
                    oArgs.Effect = DragDropEffects.None;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Event Handling - Drag Drop
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void NmQtyDragDrop(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                if (oArgs.Data.GetDataPresent(typeof(int)))
                {
                    // Replaces the quantity with the dropped preset value rather than adding to
                    // it.
                    PUB_oNmQty.Value = (int)oArgs.Data.GetData(typeof(int));
                }
                else
                {
                    oArgs.Effect = DragDropEffects.None;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        #region Button Events

        /// <summary>
        /// Event Handling - Mouse Down
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnNumericMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // Only a single left click records the press point, so a double click does not arm
                // a drag.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
#pragma warning restore CS1572

        /// <summary>
        /// Event Handling - Mouse Up
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnNumericMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Button oBnChildControl = oSender as Button;

                // Clearing the press point stops any later move from starting a drag.
                PRI_oMouseLocation = Point.Empty;

                if (oBnChildControl.Tag != null && oBnChildControl.Tag is int)
                {
                    // The preset is added to the current quantity and capped at the inner
                    // control's Maximum. Example: quantity 95, preset 10 and Maximum 100 give 105.
                    // That is not below 100, so the quantity becomes 100. A sum equal to Maximum
                    // also takes the else branch, with the same result.
                    int iTemp = (int)PUB_oNmQty.Value + (int)oBnChildControl.Tag;

                    if (iTemp < PUB_oNmQty.Nm.Maximum)
                    {
                        PUB_oNmQty.Value = iTemp;
                    }
                    else
                    {
                        PUB_oNmQty.Value = PUB_oNmQty.Nm.Maximum;
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Event Handling - Mouse Move
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnNumericMouseMove(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                Button oBnChildControl = oSender as Button;
                Point oMouseMoveLocation = new Point(oArgs.X, oArgs.Y);


                // A drag can start only while the left button is held after a recorded press.
                if (PRI_oMouseLocation != Point.Empty && oArgs.Button == MouseButtons.Left)
                {
                    // Moving more than 3 pixels on either axis counts as a drag. From a press at
                    // (10, 10), a move to (14, 11) starts one, while a move to (13, 13) does not.
                    if (Math.Abs(PRI_oMouseLocation.X - oMouseMoveLocation.X) > 3
                        || Math.Abs(PRI_oMouseLocation.Y - oMouseMoveLocation.Y) > 3)
                    {
                        // Cleared before the drag begins, so one press starts at most one drag.
                        PRI_oMouseLocation = Point.Empty;
                        oBnChildControl.DoDragDrop(oBnChildControl.Tag, DragDropEffects.Copy);
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        #endregion

        #region Drag and Drop Event

        /// <summary>
        /// Event Handling - Drag Enter
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnNumericDragEnter(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                // Only a decimal, the kind a drag from the quantity box carries, is accepted. The
                // button takes focus to show it is the target.
                if (oArgs.Data.GetDataPresent(typeof(decimal)))
                {
                    oArgs.Effect = DragDropEffects.Copy;
                    ((Control)oSender).Focus();
                }
                else
                {
                    oArgs.Effect = DragDropEffects.None;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Event Handling - Drag Drop
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnNumericDragDrop(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                Button oBnChildControl = oSender as Button;

                // Only the first format of the dragged data is compared with the decimal type
                // name.
                if (oArgs.Data.GetFormats()[0] == typeof(decimal).FullName)
                {
                    decimal dData = (decimal)oArgs.Data.GetData(typeof(decimal));
                    // The decimal is truncated to int for the Tag, while the caption uses the
                    // decimal's own text. For 12.5, the Tag becomes 12 and the caption shows 12.5.
                    oBnChildControl.Tag = (int)dData;
                    oBnChildControl.Text = dData.ToString();
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        #region Internal Functions
        /// <summary>
        /// To populate the account drop down
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                // Each key from the account store becomes one pair and one combo box item.
                // Duplicates are not checked here, unlike in OnGenNotify.
                string[] sAccounts = AppMain.PUB_oAccountStore.GetKeys();
                SingleRecord oRecord;

                for (int i = 0; i < sAccounts.Length; i++)
                {
                    oRecord = new SingleRecord();

                    //Add accounts to the control
                    oRecord.Value = AppMain.GetFormattedAccountId(sAccounts[i]);
                    oRecord.Key = sAccounts[i];

                    PRI_oComboAcc.Add(oRecord);
                    PRI_oCbAccounts.Items.Add(oRecord.Value);
                }
            }
            catch (Exception exp)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion
    }
}
