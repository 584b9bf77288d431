/*
 * Runs a narrow trading side bar tied to one order book. It offers a Limit/Market choice, six
 * quick-quantity buttons, a quantity box, and buttons that pull orders, exit positions or open
 * stop-order entry. Quantity moves by clicking or dragging: a click adds a button's Tag to the
 * quantity; dragging a button drops its int Tag into the box; dragging from the box drops its
 * decimal value onto a button, changing that button's Tag and caption. The order book given to the
 * constructor supplies the Token used to look up the market record and the account fields for
 * every request. Pull and exit requests pass this form as the callback, so replies come back
 * through notify.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Xml.Serialization;
namespace com.welteno.gallero
{
    [Serializable()]
	public class OBTradeBar : KeyForm,com.prideren.omne.ose.RqCb
	{		
		#region UI Variables
		private System.Windows.Forms.Panel PRI_oPnlMain;
		private System.Windows.Forms.GroupBox PRI_oGpOrderType;
        private System.Windows.Forms.RadioButton PRI_oRdLimitOrder;
		private System.Windows.Forms.GroupBox PRI_oGpLine1;
		private System.Windows.Forms.Label PRI_oLblQty;
		private System.Windows.Forms.GroupBox PRI_oGpLine2;
		private System.Windows.Forms.Button PRI_oBnPullBids;
		private System.Windows.Forms.Button PRI_oBnPullOffers;
		private System.Windows.Forms.Button PRI_oBnPullAll;
		private System.Windows.Forms.Button PRI_oBnExitPos;
		private System.Windows.Forms.GroupBox PRI_oGpLine3;
		private System.Windows.Forms.Button PRI_oBnVWAP;
        private System.ComponentModel.IContainer components;		
		private System.Windows.Forms.RadioButton PRI_oRdMktOrder;
		/// <summary>
		/// Holds the order quantity. Its inner Nm control supplies the Maximum that caps button
		/// additions and raises the MouseDown that starts a drag.
		/// </summary>
		private Numeric PUB_oNmQty;
		private System.Windows.Forms.Button PRI_oBnNumeric6;
		private System.Windows.Forms.Button PRI_oBnNumeric5;
		private System.Windows.Forms.Button PRI_oBnNumeric4;
		private System.Windows.Forms.Button PRI_oBnNumeric3;
		private System.Windows.Forms.Button PRI_oBnNumeric2;
		private System.Windows.Forms.Button PRI_oBnNumeric1;
		private System.Windows.Forms.Button PRI_oBnSTPLmt;
		private System.Windows.Forms.Button PRI_oBnSTPMkt;        
        /// <summary>
        /// Set once in the constructor. Its Token selects the market record, and its AccountId,
        /// AccountKey and AccountIB go into each order request.
        /// </summary>
        private NewNewOrderBook PRI_oOrderBook;

        #endregion

        #region Constants
        private const int MARKET = 1;
        private const int LIMIT = 2;
        private const int STP = 3;
        /// <summary>
        /// Also used as the default Tag of the sixth quick button, giving it a quantity of 100.
        /// </summary>
        private const int VWAP_TIME_BASED = 100;
        private const int VWAP_SESSION_BASED = 101;
        #endregion

        #region Public Properties
			
		public bool LimitOrder
        {
            get
            {
                return PRI_oRdLimitOrder.Checked;
            }
            set
            {
                PRI_oRdLimitOrder.Checked = value;
            }
        }
		public bool MarketOrder
		{
			get
			{
				return PRI_oRdMktOrder.Checked; 
			}
			set
			{
				PRI_oRdMktOrder.Checked = value;
			}
		}
        /// <summary>
        /// Always reads true; assigned values are discarded.
        /// </summary>
        public bool SessionEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reads false; assigned values are discarded.
        /// </summary>
        public bool TimeEnabled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
		/// <summary>
		/// The cast to int drops any fraction, so a box value of 12.7 reads as 12.
		/// </summary>
		public int Quantity
		{
			get
			{
				return (int)PUB_oNmQty.Value;
			}
			set
			{
				PUB_oNmQty.Value = (decimal)value;
			}
		}

		/// <summary>
		/// The getter returns the six Tags in button order. The setter needs at least six boxed
		/// Int32 entries and writes each one to both Tag and caption, so clicks add the number that
		/// is shown. A shorter list or a non-Int32 entry throws.
		/// </summary>
		public System.Collections.ArrayList ButtonValues
		{
			get
			{
				System.Collections.ArrayList oList = new System.Collections.ArrayList();
				oList.Add(PRI_oBnNumeric1.Tag);
                oList.Add(PRI_oBnNumeric2.Tag);
                oList.Add(PRI_oBnNumeric3.Tag);
                oList.Add(PRI_oBnNumeric4.Tag);
                oList.Add(PRI_oBnNumeric5.Tag);
                oList.Add(PRI_oBnNumeric6.Tag);
				return oList;
			}
			set
			{
				PRI_oBnNumeric1.Tag = (System.Int32)value[0];
				PRI_oBnNumeric2.Tag = (System.Int32)value[1];
				PRI_oBnNumeric3.Tag = (System.Int32)value[2];
				PRI_oBnNumeric4.Tag = (System.Int32)value[3];
				PRI_oBnNumeric5.Tag = (System.Int32)value[4];
				PRI_oBnNumeric6.Tag = (System.Int32)value[5];

				PRI_oBnNumeric1.Text = ((System.Int32)value[0]).ToString ();
                PRI_oBnNumeric2.Text = ((System.Int32)value[1]).ToString();
                PRI_oBnNumeric3.Text = ((System.Int32)value[2]).ToString();
                PRI_oBnNumeric4.Text = ((System.Int32)value[3]).ToString();
                PRI_oBnNumeric5.Text = ((System.Int32)value[4]).ToString();
                PRI_oBnNumeric6.Text = ((System.Int32)value[5]).ToString();
			}
		}
		
		#endregion

		#region Protected Variables
		/// <summary>
		/// Press point of a single left click on a quick button, used to detect a drag.
		/// Point.Empty, which is (0,0), means no drag is pending, so a press at exactly (0,0)
		/// cannot start a drag.
		/// </summary>
		private System.Drawing.Point PRI_oMouseLocation = System.Drawing.Point.Empty;
		#endregion
			
        #region Constructor
        /// <summary>
        /// InitializeComponent must run before InitEvents, which subscribes to the quantity box it
        /// creates. Failures are logged, not thrown, so a caller can receive a partly built form.
        /// </summary>
        public OBTradeBar(NewNewOrderBook oOrderBook)
        {
            try
            {
                InitializeComponent();
                PRI_oOrderBook = oOrderBook;
                InitEvents();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }
        #endregion

		#region Local Methods

        /// <summary>
        /// Only the Tags change. Captions keep the text set in InitializeComponent, which shows the
        /// same six numbers.
        /// </summary>
        public void SetDefaultButtonValues()
        {
            try
            {
                PRI_oBnNumeric1.Tag = 1;
                PRI_oBnNumeric2.Tag = 5;
                PRI_oBnNumeric3.Tag = 10;
                PRI_oBnNumeric4.Tag = 15;
                PRI_oBnNumeric5.Tag = 50;
                PRI_oBnNumeric6.Tag = VWAP_TIME_BASED;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }
       
        /// <summary>
        /// Makes the quantity box both a drop target for button values and a drag source for its
        /// own value.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                PUB_oNmQty.DragDrop += NmQtyDragDrop;
                PUB_oNmQty.DragOver += NmQtyDragOver;
                PUB_oNmQty.Nm.MouseDown += NmQtyMouseDown;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }
        #endregion

		#region Dispose and Initialize
		
		protected override void Dispose( bool bDisposing )
		{
            if (bDisposing && (components != null))
                components.Dispose();
			
			base.Dispose(bDisposing);
		}
		#region Designer generated code
		/// <summary>
		/// The pull and exit buttons sit in PRI_oGpLine2, which starts hidden along with the VWAP
		/// button and PRI_oGpLine3. Each quick button is a drop target wired to the five drag and
		/// click handlers, and the form's Click is wired to PRI_oSTPTypeCheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
            this.PRI_oPnlMain = new System.Windows.Forms.Panel();
            this.PRI_oBnNumeric6 = new System.Windows.Forms.Button();
            this.PRI_oBnNumeric5 = new System.Windows.Forms.Button();
            this.PRI_oBnNumeric4 = new System.Windows.Forms.Button();
            this.PRI_oBnNumeric3 = new System.Windows.Forms.Button();
            this.PRI_oBnNumeric2 = new System.Windows.Forms.Button();
            this.PRI_oBnNumeric1 = new System.Windows.Forms.Button();
            this.PUB_oNmQty = new com.welteno.gallero.Numeric();
            this.PRI_oBnVWAP = new System.Windows.Forms.Button();
            this.PRI_oGpLine3 = new GroupBoxEx();
            this.PRI_oGpLine2 = new GroupBoxEx();
            this.PRI_oBnExitPos = new System.Windows.Forms.Button();
            this.PRI_oBnPullAll = new System.Windows.Forms.Button();
            this.PRI_oBnPullOffers = new System.Windows.Forms.Button();
            this.PRI_oBnPullBids = new System.Windows.Forms.Button();
            this.PRI_oLblQty = new System.Windows.Forms.Label();
            this.PRI_oGpLine1 = new GroupBoxEx();
            this.PRI_oGpOrderType = new GroupBoxEx();
            this.PRI_oBnSTPMkt = new System.Windows.Forms.Button();
            this.PRI_oRdLimitOrder = new System.Windows.Forms.RadioButton();
            this.PRI_oRdMktOrder = new System.Windows.Forms.RadioButton();
            this.PRI_oBnSTPLmt = new System.Windows.Forms.Button();
            this.PRI_oPnlMain.SuspendLayout();
            this.PRI_oGpLine2.SuspendLayout();
            this.PRI_oGpOrderType.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlMain
            // 
            this.PRI_oPnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlMain.AutoScroll = true;
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric6);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric5);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric4);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric3);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric2);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnNumeric1);
            this.PRI_oPnlMain.Controls.Add(this.PUB_oNmQty);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oBnVWAP);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oGpLine3);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oGpLine2);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oLblQty);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oGpLine1);
            this.PRI_oPnlMain.Controls.Add(this.PRI_oGpOrderType);
            this.PRI_oPnlMain.Location = new System.Drawing.Point(0, 2);
            this.PRI_oPnlMain.Name = "PRI_oPnlMain";
            this.PRI_oPnlMain.Size = new System.Drawing.Size(130, 536);
            this.PRI_oPnlMain.TabIndex = 0;
            // 
            // PRI_oBnNumeric6
            // 
            this.PRI_oBnNumeric6.AllowDrop = true;
            this.PRI_oBnNumeric6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric6.Location = new System.Drawing.Point(62, 204);
            this.PRI_oBnNumeric6.Name = "PRI_oBnNumeric6";
            this.PRI_oBnNumeric6.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric6.TabIndex = 6;
            this.PRI_oBnNumeric6.Text = "100";
            this.PRI_oBnNumeric6.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric6.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PRI_oBnNumeric5
            // 
            this.PRI_oBnNumeric5.AllowDrop = true;
            this.PRI_oBnNumeric5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric5.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric5.Location = new System.Drawing.Point(24, 204);
            this.PRI_oBnNumeric5.Name = "PRI_oBnNumeric5";
            this.PRI_oBnNumeric5.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric5.TabIndex = 5;
            this.PRI_oBnNumeric5.Text = "50";
            this.PRI_oBnNumeric5.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric5.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PRI_oBnNumeric4
            // 
            this.PRI_oBnNumeric4.AllowDrop = true;
            this.PRI_oBnNumeric4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric4.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric4.Location = new System.Drawing.Point(62, 180);
            this.PRI_oBnNumeric4.Name = "PRI_oBnNumeric4";
            this.PRI_oBnNumeric4.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric4.TabIndex = 4;
            this.PRI_oBnNumeric4.Text = "15";
            this.PRI_oBnNumeric4.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric4.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PRI_oBnNumeric3
            // 
            this.PRI_oBnNumeric3.AllowDrop = true;
            this.PRI_oBnNumeric3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric3.Location = new System.Drawing.Point(24, 180);
            this.PRI_oBnNumeric3.Name = "PRI_oBnNumeric3";
            this.PRI_oBnNumeric3.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric3.TabIndex = 3;
            this.PRI_oBnNumeric3.Text = "10";
            this.PRI_oBnNumeric3.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric3.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PRI_oBnNumeric2
            // 
            this.PRI_oBnNumeric2.AllowDrop = true;
            this.PRI_oBnNumeric2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric2.Location = new System.Drawing.Point(62, 156);
            this.PRI_oBnNumeric2.Name = "PRI_oBnNumeric2";
            this.PRI_oBnNumeric2.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric2.TabIndex = 2;
            this.PRI_oBnNumeric2.Text = "5";
            this.PRI_oBnNumeric2.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric2.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PRI_oBnNumeric1
            // 
            this.PRI_oBnNumeric1.AllowDrop = true;
            this.PRI_oBnNumeric1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNumeric1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNumeric1.Location = new System.Drawing.Point(24, 156);
            this.PRI_oBnNumeric1.Name = "PRI_oBnNumeric1";
            this.PRI_oBnNumeric1.Size = new System.Drawing.Size(38, 23);
            this.PRI_oBnNumeric1.TabIndex = 1;
            this.PRI_oBnNumeric1.Text = "1";
            this.PRI_oBnNumeric1.DragEnter += new System.Windows.Forms.DragEventHandler(this.BnNumericDragEnter);
            this.PRI_oBnNumeric1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseUp);
            this.PRI_oBnNumeric1.DragDrop += new System.Windows.Forms.DragEventHandler(this.BnNumericDragDrop);
            this.PRI_oBnNumeric1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseMove);
            this.PRI_oBnNumeric1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnNumericMouseDown);
            // 
            // PUB_oNmQty
            // 
            this.PUB_oNmQty.AllowDrop = true;
            this.PUB_oNmQty.BackColor = System.Drawing.SystemColors.Control;
            this.PUB_oNmQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PUB_oNmQty.HandleMouseEnter = true;
            this.PUB_oNmQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PUB_oNmQty.Location = new System.Drawing.Point(18, 240);
            this.PUB_oNmQty.Name = "PUB_oNmQty";
            this.PUB_oNmQty.ReadOnly = false;
            this.PUB_oNmQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PUB_oNmQty.Size = new System.Drawing.Size(92, 20);
            this.PUB_oNmQty.TabIndex = 7;
            this.PUB_oNmQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // PRI_oBnVWAP
            // 
            this.PRI_oBnVWAP.Enabled = false;
            this.PRI_oBnVWAP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnVWAP.Location = new System.Drawing.Point(18, 428);
            this.PRI_oBnVWAP.Name = "PRI_oBnVWAP";
            this.PRI_oBnVWAP.Size = new System.Drawing.Size(92, 24);
            this.PRI_oBnVWAP.TabIndex = 13;
            this.PRI_oBnVWAP.Text = "Reset VWAP";
            this.PRI_oBnVWAP.Visible = false;
            // 
            // PRI_oGpLine3
            // 
            this.PRI_oGpLine3.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oGpLine3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpLine3.Location = new System.Drawing.Point(4, 454);
            this.PRI_oGpLine3.Name = "PRI_oGpLine3";
            this.PRI_oGpLine3.Size = new System.Drawing.Size(122, 5);
            this.PRI_oGpLine3.TabIndex = 9;
            this.PRI_oGpLine3.TabStop = false;
            this.PRI_oGpLine3.Visible = false;
            // 
            // PRI_oGpLine2
            // 
            this.PRI_oGpLine2.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oGpLine2.Controls.Add(this.PRI_oBnExitPos);
            this.PRI_oGpLine2.Controls.Add(this.PRI_oBnPullAll);
            this.PRI_oGpLine2.Controls.Add(this.PRI_oBnPullOffers);
            this.PRI_oGpLine2.Controls.Add(this.PRI_oBnPullBids);
            this.PRI_oGpLine2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpLine2.Location = new System.Drawing.Point(4, 272);
            this.PRI_oGpLine2.Name = "PRI_oGpLine2";
            this.PRI_oGpLine2.Size = new System.Drawing.Size(122, 132);
            this.PRI_oGpLine2.TabIndex = 4;
            this.PRI_oGpLine2.TabStop = false;
            this.PRI_oGpLine2.Visible = false;
            // 
            // PRI_oBnExitPos
            // 
            this.PRI_oBnExitPos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnExitPos.Location = new System.Drawing.Point(16, 100);
            this.PRI_oBnExitPos.Name = "PRI_oBnExitPos";
            this.PRI_oBnExitPos.Size = new System.Drawing.Size(92, 24);
            this.PRI_oBnExitPos.TabIndex = 11;
            this.PRI_oBnExitPos.Text = "Exit &Positions";
            this.PRI_oBnExitPos.Click += new System.EventHandler(this.BnExitPosClick);
            // 
            // PRI_oBnPullAll
            // 
            this.PRI_oBnPullAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnPullAll.Location = new System.Drawing.Point(16, 72);
            this.PRI_oBnPullAll.Name = "PRI_oBnPullAll";
            this.PRI_oBnPullAll.Size = new System.Drawing.Size(92, 24);
            this.PRI_oBnPullAll.TabIndex = 10;
            this.PRI_oBnPullAll.Text = "Pull &All";
            this.PRI_oBnPullAll.Click += new System.EventHandler(this.BnPullAllClick);
            // 
            // PRI_oBnPullOffers
            // 
            this.PRI_oBnPullOffers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnPullOffers.Location = new System.Drawing.Point(16, 44);
            this.PRI_oBnPullOffers.Name = "PRI_oBnPullOffers";
            this.PRI_oBnPullOffers.Size = new System.Drawing.Size(92, 24);
            this.PRI_oBnPullOffers.TabIndex = 9;
            this.PRI_oBnPullOffers.Text = "Pull &Offers";
            this.PRI_oBnPullOffers.Click += new System.EventHandler(this.BnPullOffersClick);
            // 
            // PRI_oBnPullBids
            // 
            this.PRI_oBnPullBids.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnPullBids.Location = new System.Drawing.Point(16, 16);
            this.PRI_oBnPullBids.Name = "PRI_oBnPullBids";
            this.PRI_oBnPullBids.Size = new System.Drawing.Size(92, 24);
            this.PRI_oBnPullBids.TabIndex = 8;
            this.PRI_oBnPullBids.Text = "Pull &Bids";
            this.PRI_oBnPullBids.Click += new System.EventHandler(this.BnPullBidsClick);
            // 
            // PRI_oLblQty
            // 
            this.PRI_oLblQty.Location = new System.Drawing.Point(42, 140);
            this.PRI_oLblQty.Name = "PRI_oLblQty";
            this.PRI_oLblQty.Size = new System.Drawing.Size(48, 16);
            this.PRI_oLblQty.TabIndex = 3;
            this.PRI_oLblQty.Text = "Quantity";
            // 
            // PRI_oGpLine1
            // 
            this.PRI_oGpLine1.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oGpLine1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpLine1.Location = new System.Drawing.Point(4, 124);
            this.PRI_oGpLine1.Name = "PRI_oGpLine1";
            this.PRI_oGpLine1.Size = new System.Drawing.Size(122, 146);
            this.PRI_oGpLine1.TabIndex = 1;
            this.PRI_oGpLine1.TabStop = false;
            // 
            // PRI_oGpOrderType
            // 
            this.PRI_oGpOrderType.Controls.Add(this.PRI_oBnSTPMkt);
            this.PRI_oGpOrderType.Controls.Add(this.PRI_oRdLimitOrder);
            this.PRI_oGpOrderType.Controls.Add(this.PRI_oRdMktOrder);
            this.PRI_oGpOrderType.Controls.Add(this.PRI_oBnSTPLmt);
            this.PRI_oGpOrderType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpOrderType.Location = new System.Drawing.Point(4, 4);
            this.PRI_oGpOrderType.Name = "PRI_oGpOrderType";
            this.PRI_oGpOrderType.Size = new System.Drawing.Size(122, 118);
            this.PRI_oGpOrderType.TabIndex = 0;
            this.PRI_oGpOrderType.TabStop = false;
            // 
            // PRI_oBnSTPMkt
            // 
            this.PRI_oBnSTPMkt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSTPMkt.Location = new System.Drawing.Point(10, 82);
            this.PRI_oBnSTPMkt.Name = "PRI_oBnSTPMkt";
            this.PRI_oBnSTPMkt.Size = new System.Drawing.Size(100, 22);
            this.PRI_oBnSTPMkt.TabIndex = 3;
            this.PRI_oBnSTPMkt.Text = "Stop Market";
            this.PRI_oBnSTPMkt.Click += new System.EventHandler(this.BnStopLossMktClick);
            // 
            // PRI_oRdLimitOrder
            // 
            this.PRI_oRdLimitOrder.Checked = true;
            this.PRI_oRdLimitOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oRdLimitOrder.Location = new System.Drawing.Point(8, 24);
            this.PRI_oRdLimitOrder.Name = "PRI_oRdLimitOrder";
            this.PRI_oRdLimitOrder.Size = new System.Drawing.Size(49, 24);
            this.PRI_oRdLimitOrder.TabIndex = 0;
            this.PRI_oRdLimitOrder.TabStop = true;
            this.PRI_oRdLimitOrder.Text = "Limit";
            this.PRI_oRdLimitOrder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oRdLimitOrder.CheckedChanged += new System.EventHandler(this.PRI_oLmtTypeCheckedChanged);
            // 
            // PRI_oRdMktOrder
            // 
            this.PRI_oRdMktOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oRdMktOrder.Location = new System.Drawing.Point(60, 24);
            this.PRI_oRdMktOrder.Name = "PRI_oRdMktOrder";
            this.PRI_oRdMktOrder.Size = new System.Drawing.Size(58, 24);
            this.PRI_oRdMktOrder.TabIndex = 1;
            this.PRI_oRdMktOrder.Text = "Market";
            this.PRI_oRdMktOrder.CheckedChanged += new System.EventHandler(this.PRI_oMRKTypeCheckedChanged);
            // 
            // PRI_oBnSTPLmt
            // 
            this.PRI_oBnSTPLmt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSTPLmt.Location = new System.Drawing.Point(10, 56);
            this.PRI_oBnSTPLmt.Name = "PRI_oBnSTPLmt";
            this.PRI_oBnSTPLmt.Size = new System.Drawing.Size(100, 22);
            this.PRI_oBnSTPLmt.TabIndex = 2;
            this.PRI_oBnSTPLmt.Text = "Stop Limit";
            this.PRI_oBnSTPLmt.Click += new System.EventHandler(this.BnStopLossLimClick);
            // 
            // OBTradeBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(130, 536);
            this.Controls.Add(this.PRI_oPnlMain);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.Name = "OBTradeBar";
            this.Text = "Trade Bar";
            this.Click += new System.EventHandler(this.PRI_oSTPTypeCheckedChanged);
            this.Load += new System.EventHandler(this.OBTradeBarLoad);
            this.PRI_oPnlMain.ResumeLayout(false);
            this.PRI_oGpLine2.ResumeLayout(false);
            this.PRI_oGpOrderType.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		
		#endregion

		#endregion

		#region UI Events
		/// <summary>
		/// These handlers have empty bodies; the radio state is exposed through LimitOrder and
		/// MarketOrder.
		/// </summary>
		private void PRI_oMRKTypeCheckedChanged(object oSender, System.EventArgs oArgs)
		{
		}
        private void PRI_oLmtTypeCheckedChanged(object oSender, System.EventArgs oArgs)
        {
        }

        private void PRI_oSTPTypeCheckedChanged(object oSender, System.EventArgs oArgs)
        {
        }
        private void OBTradeBarLoad(object oSender, System.EventArgs oArgs)
        {
        }

		/// <summary>
		/// The shared PlaceOrder form is fetched before the lookup. It is shown and initialised
		/// only when the book's Token is in the market store; otherwise nothing happens. The order
		/// is sent as "SLMT" with the quantity truncated to int and field 8 of the record passed as
		/// both price arguments.
		/// </summary>
		private void BnStopLossLimClick(object oSender, System.EventArgs oArgs)
		{            
			try
			{
                MarketRecord oMr;
                PlaceOrder oPlOr = PlaceOrder.Instance(true);
                if (AppMain.PUB_oMarketStore.Contains(PRI_oOrderBook.Token, out oMr))
                {
                    oPlOr.Show();
                    oPlOr.Initialize("SLMT", PRI_oOrderBook.Token, (int)PUB_oNmQty.Value, oMr.Get(8), oMr.Get(8), PRI_oOrderBook.AccountKey, true, null, null, null, null, null);                   
                }
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e); 
			}
			
		}
		/// <summary>
		/// Returns silently when the Token has no market record. Otherwise it pulls side "B" for
		/// the record's fields 0 and 1, with context "None".
		/// </summary>
		private void BnPullBidsClick(object oSender, System.EventArgs oArgs)
		{ 
            try
            {
                MarketRecord oMr;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_oOrderBook.Token, out oMr))
                    return;
                AppMain.PUB_oOmneConn.pullOrders(PRI_oOrderBook.AccountId, oMr.Get(0), oMr.Get(1), "B", AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, PRI_oOrderBook.AccountIB, "Tradebar", null, this, "None");               
           
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}
		/// <summary>
		/// Works like the bid pull but with side "S".
		/// </summary>
		private void BnPullOffersClick(object oSender, System.EventArgs oArgs)
		{ 
            try
            {
                MarketRecord oMr;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_oOrderBook.Token, out oMr))
                    return;
                AppMain.PUB_oOmneConn.pullOrders(PRI_oOrderBook.AccountId, oMr.Get(0), oMr.Get(1), "S", AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, PRI_oOrderBook.AccountIB, "Tradebar", null, this, "None");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }    
		}
		/// <summary>
		/// Passes null for both record fields and the side, so no market record is needed. It runs
		/// even when the Token is absent from the store.
		/// </summary>
		private void BnPullAllClick(object oSender, System.EventArgs oArgs)
		{ 
            try
            {                
                AppMain.PUB_oOmneConn.pullOrders(PRI_oOrderBook.AccountId, null, null, null, AppMain.PUB_oLoginDetails.sUserType, AppMain.PUB_oLoginDetails.sFCMID, PRI_oOrderBook.AccountIB, "Tradebar", null, this, "Pull All");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}
		/// <summary>
		/// Needs no market record. The exit request uses only account and login fields, with this
		/// form as the callback.
		/// </summary>
		private void BnExitPosClick(object oSender, System.EventArgs oArgs)
		{ 
            try
            {
                AppMain.PUB_oOmneConn.ExitAllPosition(PRI_oOrderBook.AccountId, AppMain.PUB_oLoginDetails.sFCMID, PRI_oOrderBook.AccountIB, AppMain.PUB_oLoginDetails.sUserType, "Tradebar", this, "Exit Position");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}
        #region RqCb
        /// <summary>
        /// Shows an error box only when doInitialCheck returns 0; any other return value produces
        /// no action. Any exception here is discarded without logging.
        /// </summary>
        public void notify(com.prideren.omne.om.OMRequest oOMReq, com.prideren.omne.om.OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iRetVal == 0)
                {
                    AppMain.pMessage(sMsg, MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            { }
        }
        #endregion
        #region DragEvents
        /// <summary>
        /// Every press on the inner control starts a copy drag of the box's decimal Value. Quick
        /// buttons accept this in BnNumericDragEnter.
        /// </summary>
        private void NmQtyMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                System.Windows.Forms.NumericUpDown oNm = oSender as System.Windows.Forms.NumericUpDown;
                oNm.DoDragDrop(oNm.Value, DragDropEffects.Copy);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Accepts only int data, which the quick buttons supply through their Tag.
        /// </summary>
        private void NmQtyDragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (oArgs.Data.GetDataPresent(typeof(int)))
                {
                    oArgs.Effect = DragDropEffects.Copy;
                }
                else
                    oArgs.Effect = DragDropEffects.None;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Replaces the quantity rather than adding to it. Dropping a button tagged 50 sets the
        /// quantity to 50 whatever it held before.
        /// </summary>
        private void NmQtyDragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (oArgs.Data.GetDataPresent(typeof(int)))
                {
                    PUB_oNmQty.Value = (int)oArgs.Data.GetData(typeof(int));
                }
                else
                    oArgs.Effect = DragDropEffects.None;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Records a start point only for single left clicks; a double click keeps the previous
        /// point.
        /// </summary>
        private void BnNumericMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new System.Drawing.Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Clears any pending drag, then adds the Tag to the quantity and caps the result at
        /// Nm.Maximum. With quantity 95, Tag 10 and Maximum 100, the sum 105 is not below 100, so
        /// the quantity becomes 100.
        /// </summary>
        private void BnNumericMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                int iTemp;
                Button oBtn = oSender as Button;
                PRI_oMouseLocation = System.Drawing.Point.Empty;

                if (oBtn.Tag != null && oBtn.Tag is int)
                {
                    iTemp = (int)PUB_oNmQty.Value + (int)oBtn.Tag;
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
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// A drag starts once the left button is held and the pointer has moved more than 3 pixels
        /// on either axis. From a press at (10,8), moving to (14,8) gives a shift of 4 and starts
        /// it. The point is cleared first so one press cannot start a second drag.
        /// </summary>
        private void BnNumericMouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Button oBtn = oSender as Button;
                System.Drawing.Point mousePosNow = new System.Drawing.Point(oArgs.X, oArgs.Y);
                if (PRI_oMouseLocation != System.Drawing.Point.Empty && oArgs.Button == MouseButtons.Left)
                {

                    if (Math.Abs(PRI_oMouseLocation.X - mousePosNow.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - mousePosNow.Y) > 3)
                    {
                        PRI_oMouseLocation = System.Drawing.Point.Empty;
                        oBtn.DoDragDrop(oBtn.Tag, DragDropEffects.Copy);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }

        /// <summary>
        /// Accepts only decimal data, which comes from the quantity box, and focuses the target
        /// button.
        /// </summary>
        private void BnNumericDragEnter(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (oArgs.Data.GetDataPresent(typeof(decimal)))
                {
                    oArgs.Effect = DragDropEffects.Copy;
                    ((Control)oSender).Focus();
                }
                else
                    oArgs.Effect = DragDropEffects.None;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }

        /// <summary>
        /// Checks only the first data format offered. The Tag receives the value cast to int and
        /// the caption its full text, so dropping 25 sets Tag 25 and caption "25".
        /// </summary>
        private void BnNumericDragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                decimal deVal;
                Button oBtn = oSender as Button;
                if (oArgs.Data.GetFormats()[0] == typeof(decimal).FullName)
                {
                    deVal = (decimal)oArgs.Data.GetData(typeof(decimal));
                    oBtn.Tag = (int)deVal;
                    oBtn.Text = deVal.ToString();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e); 
            }
        }
        #endregion
        /// <summary>
        /// Works like the stop-limit handler but sends "STP" and passes the decimal quantity
        /// without truncation.
        /// </summary>
        private void BnStopLossMktClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                MarketRecord oMr;
                PlaceOrder oPlOr = PlaceOrder.Instance(true);
                if (AppMain.PUB_oMarketStore.Contains(PRI_oOrderBook.Token, out oMr))
                {
                    oPlOr.Show();
                    oPlOr.Initialize("STP", PRI_oOrderBook.Token, PUB_oNmQty.Value, oMr.Get(8), oMr.Get(8), PRI_oOrderBook.AccountKey, true, null, null, null, null, null);                    
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    #endregion 
    }
}
