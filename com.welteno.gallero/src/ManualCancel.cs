/*
 * Presents a dialog where the user picks a working order, sees its details read-only, and, after a
 * warning, queues a manual cancel request for that order through the shared request connection. On
 * Load the form builds its order list from the shared order store, or waits for the store's
 * completion event, and then registers for store notifications. OnGenNotify keeps the combo in
 * step with the store; when the order on display stops qualifying, it marks that order as
 * completed, and doRemove clears this state the next time the list is dropped. A selection runs
 * SetOrder, which fills the fields and colours the form by side. The Manual Cancel button
 * validates the choice, builds the request from the order record and queues it; notify handles the
 * replies, and FrmClosing and Dispose undo the registrations.
 */
using System.ComponentModel;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// Besides its own control events, the form is called by the request connection (notify), by
    /// the order store (OnGenNotify and the OnWOComplete handler) and by IUpdateSettings callers
    /// (UpdateSettings). The private fields below hold the state that these callbacks share with
    /// the button handlers.
    /// </summary>
    [Serializable]
    public class ManualCancel : com.welteno.gallero.KeyForm, RqCb, IUpdateSettings, INotification
    {
        private Button PRI_oBnCancel;
        private Button PRI_oBnPull;
        private Label PRI_oLblOrder;
        /// <summary>
        /// Items are order keys held as text or as decimals (see PopulateOrders), and every store
        /// lookup converts the selected item back with ToString. Its Enabled flag also records
        /// whether the dialog is fixed to one order or is showing a completed one.
        /// </summary>
        private ComboBoxEx PRI_oCbOrders;
        private Label PRI_oLblStatus;
        /// <summary>
        /// Passed to the store's QualifyWO and FilterDataWO. It is null until FrmLoad assigns it
        /// from GetFilter.
        /// </summary>
        private System.Collections.ArrayList PRI_oFilter;
        /// <summary>
        /// Assigned by putINTRequest in BnPullClick and null until that call succeeds; FrmClosing
        /// uses it to unregister the request.
        /// </summary>
        private OMRequest PRI_oRequest;
        /// <summary>
        /// Non-null only between OnGenNotify marking the displayed order completed and doRemove
        /// clearing that mark. The null check in OnGenNotify stops the same display from being
        /// marked twice.
        /// </summary>
        private string PRI_sInvalidKey;

        /// <summary>
        /// A failure while building the controls is logged rather than thrown, so the constructor
        /// always returns a form.
        /// </summary>
        public ManualCancel()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Unregisters from the order store before the base disposal, so store callbacks stop
        /// reaching this form.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);

                // Removing a handler that was never added, as happens when Load never ran, has no
                // effect on a C# event, so Dispose is safe to reach without FrmLoad.
                AppMain.PUB_oOrderStore.OnWOComplete -= OnWOComplete;

                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Hands focus back to the window that opened the dialog.
                if (Owner != null)
                {
                    Owner.Select();
                    Owner.Focus();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // base.Dispose is also called here so disposal still happens when unregistering
                // throws.
                base.Dispose(bDisposing);
            }
        }

        #region "Windows Form Designer generated code"
        //Required designer variable.

        private System.ComponentModel.IContainer components = null;

        private Label PRI_oLblAccountCap;
        private TextBox PRI_oTxtAccount;

        private TextBox PRI_oTxtBuyOrSell;
        private TextBox PRI_oTxtOrderDuration;
        private TextBox PRI_oTxtOrderPrice;
        private TextBox PRI_oTxtOrderSize;
        private TextBox PRI_oTxtOrderType;
        private TextBox PRI_oTxtContract;
        private TextBox PRI_oTxtProduct;
        private TextBox PRI_oTxtExchange;

        private Label PRI_oLblBuyOrSellCap;
        private Label PRI_oLblOrderDurationCap;
        private Label PRI_oLblOrderPriceCap;
        private Label PRI_oLblOrderSizeCap;
        private Label PRI_oLblOrderTypeCap;
        private Label PRI_oLblContractCap;
        private Label PRI_oLblProductCap;
        private Label PRI_oLblExchangeCap;
        private Label PRI_oLblComments;
        private TextBox PRI_oTxtComments;

        //NOTE: The following procedure is required by the Windows Form Designer.
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private System.Windows.Forms.Panel PRI_oPnlCorrection;
        private GroupBoxEx PRI_oGpControls;
        /// <summary>
        /// Places the order combo and the borderless read-only detail boxes inside a group box
        /// within a panel. It wires the combo's DropDown and SelectionChangeCommitted events and
        /// the form's Load and Closing events, and makes the Cancel button the form's CancelButton
        /// so Escape closes the dialog. The comments label and box are created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnPull = new System.Windows.Forms.Button();
            this.PRI_oLblAccountCap = new System.Windows.Forms.Label();
            this.PRI_oLblOrder = new System.Windows.Forms.Label();
            this.PRI_oGpControls = new com.welteno.gallero.GroupBoxEx();
            this.PRI_oTxtComments = new System.Windows.Forms.TextBox();
            this.PRI_oLblComments = new System.Windows.Forms.Label();
            this.PRI_oTxtAccount = new System.Windows.Forms.TextBox();
            this.PRI_oTxtBuyOrSell = new System.Windows.Forms.TextBox();
            this.PRI_oTxtOrderDuration = new System.Windows.Forms.TextBox();
            this.PRI_oTxtOrderPrice = new System.Windows.Forms.TextBox();
            this.PRI_oTxtOrderSize = new System.Windows.Forms.TextBox();
            this.PRI_oTxtOrderType = new System.Windows.Forms.TextBox();
            this.PRI_oTxtContract = new System.Windows.Forms.TextBox();
            this.PRI_oTxtProduct = new System.Windows.Forms.TextBox();
            this.PRI_oTxtExchange = new System.Windows.Forms.TextBox();
            this.PRI_oLblBuyOrSellCap = new System.Windows.Forms.Label();
            this.PRI_oLblOrderDurationCap = new System.Windows.Forms.Label();
            this.PRI_oLblOrderPriceCap = new System.Windows.Forms.Label();
            this.PRI_oLblOrderSizeCap = new System.Windows.Forms.Label();
            this.PRI_oLblOrderTypeCap = new System.Windows.Forms.Label();
            this.PRI_oLblContractCap = new System.Windows.Forms.Label();
            this.PRI_oLblProductCap = new System.Windows.Forms.Label();
            this.PRI_oLblExchangeCap = new System.Windows.Forms.Label();
            this.PRI_oCbOrders = new com.welteno.gallero.ComboBoxEx();
            this.PRI_oPnlCorrection = new System.Windows.Forms.Panel();
            this.PRI_oLblStatus = new System.Windows.Forms.Label();
            this.PRI_oGpControls.SuspendLayout();
            this.PRI_oPnlCorrection.SuspendLayout();
            this.SuspendLayout();
            //
            //PRI_oBnCancel
            //
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(263, 274);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnCancel.TabIndex = 4;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            //
            //PRI_oBnPull
            //
            this.PRI_oBnPull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnPull.BackColor = System.Drawing.Color.OrangeRed;
            this.PRI_oBnPull.FlatAppearance.BorderSize = 0;
            this.PRI_oBnPull.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PRI_oBnPull.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oBnPull.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnPull.Location = new System.Drawing.Point(110, 227);
            this.PRI_oBnPull.Name = "PRI_oBnPull";
            this.PRI_oBnPull.Size = new System.Drawing.Size(104, 28);
            this.PRI_oBnPull.TabIndex = 3;
            this.PRI_oBnPull.Text = "&Manual Cancel";
            this.PRI_oBnPull.UseVisualStyleBackColor = false;
            this.PRI_oBnPull.Click += new System.EventHandler(this.BnPullClick);
            //
            //PRI_oLblAccountCap
            //
            this.PRI_oLblAccountCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblAccountCap.Location = new System.Drawing.Point(46, 46);
            this.PRI_oLblAccountCap.Name = "PRI_oLblAccountCap";
            this.PRI_oLblAccountCap.Size = new System.Drawing.Size(73, 14);
            this.PRI_oLblAccountCap.TabIndex = 27;
            this.PRI_oLblAccountCap.Text = "Account";
            this.PRI_oLblAccountCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblOrder
            //
            this.PRI_oLblOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblOrder.Location = new System.Drawing.Point(39, 24);
            this.PRI_oLblOrder.Name = "PRI_oLblOrder";
            this.PRI_oLblOrder.Size = new System.Drawing.Size(80, 12);
            this.PRI_oLblOrder.TabIndex = 0;
            this.PRI_oLblOrder.Text = "Order Number";
            this.PRI_oLblOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oGpControls
            //
            this.PRI_oGpControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtComments);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblComments);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtAccount);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtBuyOrSell);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtOrderDuration);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtOrderPrice);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtOrderSize);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtOrderType);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtContract);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtProduct);
            this.PRI_oGpControls.Controls.Add(this.PRI_oTxtExchange);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblBuyOrSellCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblOrderDurationCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblOrderPriceCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblOrderSizeCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblOrderTypeCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblContractCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblProductCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblExchangeCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oCbOrders);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblAccountCap);
            this.PRI_oGpControls.Controls.Add(this.PRI_oLblOrder);
            this.PRI_oGpControls.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oGpControls.Location = new System.Drawing.Point(0, -8);
            this.PRI_oGpControls.Name = "PRI_oGpControls";
            this.PRI_oGpControls.Size = new System.Drawing.Size(314, 220);
            this.PRI_oGpControls.TabIndex = 3;
            this.PRI_oGpControls.TabStop = false;
            //
            //PRI_oTxtComments
            //
            this.PRI_oTxtComments.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oTxtComments.Location = new System.Drawing.Point(92, 230);
            this.PRI_oTxtComments.Name = "PRI_oTxtComments";
            this.PRI_oTxtComments.Size = new System.Drawing.Size(112, 20);
            this.PRI_oTxtComments.TabIndex = 65;
            this.PRI_oTxtComments.Visible = false;
            //
            //PRI_oLblComments
            //
            this.PRI_oLblComments.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblComments.Location = new System.Drawing.Point(8, 233);
            this.PRI_oLblComments.Name = "PRI_oLblComments";
            this.PRI_oLblComments.Size = new System.Drawing.Size(76, 12);
            this.PRI_oLblComments.TabIndex = 64;
            this.PRI_oLblComments.Text = "Comments";
            this.PRI_oLblComments.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oLblComments.Visible = false;
            //
            //PRI_oTxtAccount
            //
            this.PRI_oTxtAccount.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtAccount.Location = new System.Drawing.Point(125, 46);
            this.PRI_oTxtAccount.MinimumSize = new System.Drawing.Size(110, 15);
            this.PRI_oTxtAccount.Name = "PRI_oTxtAccount";
            this.PRI_oTxtAccount.ReadOnly = true;
            this.PRI_oTxtAccount.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtAccount.TabIndex = 63;
            this.PRI_oTxtAccount.TabStop = false;
            //
            //PRI_oTxtBuyOrSell
            //
            this.PRI_oTxtBuyOrSell.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtBuyOrSell.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtBuyOrSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtBuyOrSell.Location = new System.Drawing.Point(125, 138);
            this.PRI_oTxtBuyOrSell.MinimumSize = new System.Drawing.Size(82, 15);
            this.PRI_oTxtBuyOrSell.Name = "PRI_oTxtBuyOrSell";
            this.PRI_oTxtBuyOrSell.ReadOnly = true;
            this.PRI_oTxtBuyOrSell.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtBuyOrSell.TabIndex = 62;
            this.PRI_oTxtBuyOrSell.TabStop = false;
            //
            //PRI_oTxtOrderDuration
            //
            this.PRI_oTxtOrderDuration.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtOrderDuration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOrderDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtOrderDuration.Location = new System.Drawing.Point(125, 192);
            this.PRI_oTxtOrderDuration.MinimumSize = new System.Drawing.Size(90, 15);
            this.PRI_oTxtOrderDuration.Name = "PRI_oTxtOrderDuration";
            this.PRI_oTxtOrderDuration.ReadOnly = true;
            this.PRI_oTxtOrderDuration.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtOrderDuration.TabIndex = 60;
            this.PRI_oTxtOrderDuration.TabStop = false;
            //
            //PRI_oTxtOrderPrice
            //
            this.PRI_oTxtOrderPrice.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtOrderPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOrderPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtOrderPrice.Location = new System.Drawing.Point(125, 174);
            this.PRI_oTxtOrderPrice.MinimumSize = new System.Drawing.Size(90, 15);
            this.PRI_oTxtOrderPrice.Name = "PRI_oTxtOrderPrice";
            this.PRI_oTxtOrderPrice.ReadOnly = true;
            this.PRI_oTxtOrderPrice.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtOrderPrice.TabIndex = 59;
            this.PRI_oTxtOrderPrice.TabStop = false;
            //
            //PRI_oTxtOrderSize
            //
            this.PRI_oTxtOrderSize.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtOrderSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOrderSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtOrderSize.Location = new System.Drawing.Point(125, 156);
            this.PRI_oTxtOrderSize.MinimumSize = new System.Drawing.Size(78, 15);
            this.PRI_oTxtOrderSize.Name = "PRI_oTxtOrderSize";
            this.PRI_oTxtOrderSize.ReadOnly = true;
            this.PRI_oTxtOrderSize.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtOrderSize.TabIndex = 58;
            this.PRI_oTxtOrderSize.TabStop = false;
            //
            //PRI_oTxtOrderType
            //
            this.PRI_oTxtOrderType.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtOrderType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtOrderType.Location = new System.Drawing.Point(125, 120);
            this.PRI_oTxtOrderType.MinimumSize = new System.Drawing.Size(82, 15);
            this.PRI_oTxtOrderType.Name = "PRI_oTxtOrderType";
            this.PRI_oTxtOrderType.ReadOnly = true;
            this.PRI_oTxtOrderType.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtOrderType.TabIndex = 57;
            this.PRI_oTxtOrderType.TabStop = false;
            //
            //PRI_oTxtContract
            //
            this.PRI_oTxtContract.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtContract.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtContract.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtContract.Location = new System.Drawing.Point(125, 102);
            this.PRI_oTxtContract.MinimumSize = new System.Drawing.Size(114, 15);
            this.PRI_oTxtContract.Name = "PRI_oTxtContract";
            this.PRI_oTxtContract.ReadOnly = true;
            this.PRI_oTxtContract.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtContract.TabIndex = 56;
            this.PRI_oTxtContract.TabStop = false;
            //
            //PRI_oTxtProduct
            //
            this.PRI_oTxtProduct.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtProduct.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtProduct.Location = new System.Drawing.Point(125, 84);
            this.PRI_oTxtProduct.MinimumSize = new System.Drawing.Size(112, 15);
            this.PRI_oTxtProduct.Name = "PRI_oTxtProduct";
            this.PRI_oTxtProduct.ReadOnly = true;
            this.PRI_oTxtProduct.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtProduct.TabIndex = 55;
            this.PRI_oTxtProduct.TabStop = false;
            //
            //PRI_oTxtExchange
            //
            this.PRI_oTxtExchange.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtExchange.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oTxtExchange.Location = new System.Drawing.Point(125, 65);
            this.PRI_oTxtExchange.MinimumSize = new System.Drawing.Size(110, 15);
            this.PRI_oTxtExchange.Name = "PRI_oTxtExchange";
            this.PRI_oTxtExchange.ReadOnly = true;
            this.PRI_oTxtExchange.Size = new System.Drawing.Size(161, 15);
            this.PRI_oTxtExchange.TabIndex = 54;
            this.PRI_oTxtExchange.TabStop = false;
            //
            //PRI_oLblBuyOrSellCap
            //
            this.PRI_oLblBuyOrSellCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblBuyOrSellCap.Location = new System.Drawing.Point(37, 138);
            this.PRI_oLblBuyOrSellCap.Name = "PRI_oLblBuyOrSellCap";
            this.PRI_oLblBuyOrSellCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblBuyOrSellCap.TabIndex = 61;
            this.PRI_oLblBuyOrSellCap.Text = "Buy Or Sell";
            this.PRI_oLblBuyOrSellCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblOrderDurationCap
            //
            this.PRI_oLblOrderDurationCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblOrderDurationCap.Location = new System.Drawing.Point(37, 192);
            this.PRI_oLblOrderDurationCap.Name = "PRI_oLblOrderDurationCap";
            this.PRI_oLblOrderDurationCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblOrderDurationCap.TabIndex = 53;
            this.PRI_oLblOrderDurationCap.Text = "Order Duration";
            this.PRI_oLblOrderDurationCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblOrderPriceCap
            //
            this.PRI_oLblOrderPriceCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblOrderPriceCap.Location = new System.Drawing.Point(37, 174);
            this.PRI_oLblOrderPriceCap.Name = "PRI_oLblOrderPriceCap";
            this.PRI_oLblOrderPriceCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblOrderPriceCap.TabIndex = 52;
            this.PRI_oLblOrderPriceCap.Text = "Order Price";
            this.PRI_oLblOrderPriceCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblOrderSizeCap
            //
            this.PRI_oLblOrderSizeCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblOrderSizeCap.Location = new System.Drawing.Point(37, 156);
            this.PRI_oLblOrderSizeCap.Name = "PRI_oLblOrderSizeCap";
            this.PRI_oLblOrderSizeCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblOrderSizeCap.TabIndex = 51;
            this.PRI_oLblOrderSizeCap.Text = "Order Size";
            this.PRI_oLblOrderSizeCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblOrderTypeCap
            //
            this.PRI_oLblOrderTypeCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblOrderTypeCap.Location = new System.Drawing.Point(37, 120);
            this.PRI_oLblOrderTypeCap.Name = "PRI_oLblOrderTypeCap";
            this.PRI_oLblOrderTypeCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblOrderTypeCap.TabIndex = 50;
            this.PRI_oLblOrderTypeCap.Text = "Order Type";
            this.PRI_oLblOrderTypeCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblContractCap
            //
            this.PRI_oLblContractCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblContractCap.Location = new System.Drawing.Point(37, 102);
            this.PRI_oLblContractCap.Name = "PRI_oLblContractCap";
            this.PRI_oLblContractCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblContractCap.TabIndex = 49;
            this.PRI_oLblContractCap.Text = "Contract";
            this.PRI_oLblContractCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblProductCap
            //
            this.PRI_oLblProductCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblProductCap.Location = new System.Drawing.Point(37, 84);
            this.PRI_oLblProductCap.Name = "PRI_oLblProductCap";
            this.PRI_oLblProductCap.Size = new System.Drawing.Size(82, 14);
            this.PRI_oLblProductCap.TabIndex = 48;
            this.PRI_oLblProductCap.Text = "Product";
            this.PRI_oLblProductCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oLblExchangeCap
            //
            this.PRI_oLblExchangeCap.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oLblExchangeCap.Location = new System.Drawing.Point(37, 64);
            this.PRI_oLblExchangeCap.Name = "PRI_oLblExchangeCap";
            this.PRI_oLblExchangeCap.Size = new System.Drawing.Size(82, 16);
            this.PRI_oLblExchangeCap.TabIndex = 47;
            this.PRI_oLblExchangeCap.Text = "Exchange";
            this.PRI_oLblExchangeCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //PRI_oCbOrders
            //
            this.PRI_oCbOrders.AutoDropDown = true;
            this.PRI_oCbOrders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25f);
            this.PRI_oCbOrders.IsNullable = false;
            this.PRI_oCbOrders.Location = new System.Drawing.Point(125, 18);
            this.PRI_oCbOrders.MaxDropDownItems = 16;
            this.PRI_oCbOrders.Name = "PRI_oCbOrders";
            this.PRI_oCbOrders.Size = new System.Drawing.Size(161, 24);
            this.PRI_oCbOrders.Sorted = true;
            this.PRI_oCbOrders.TabIndex = 28;
            this.PRI_oCbOrders.Tag2 = null;
            this.PRI_oCbOrders.DropDown += new System.EventHandler(this.CbOrderDropped);
            this.PRI_oCbOrders.SelectionChangeCommitted += new System.EventHandler(this.CbOrdersSelectionCommitted);
            // 
            // PRI_oPnlCorrection
            // 
            this.PRI_oPnlCorrection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlCorrection.Controls.Add(this.PRI_oGpControls);
            this.PRI_oPnlCorrection.Location = new System.Drawing.Point(5, 5);
            this.PRI_oPnlCorrection.Name = "PRI_oPnlCorrection";
            this.PRI_oPnlCorrection.Size = new System.Drawing.Size(316, 214);
            this.PRI_oPnlCorrection.TabIndex = 5;
            // 
            // PRI_oLblStatus
            // 
            this.PRI_oLblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PRI_oLblStatus.ForeColor = System.Drawing.Color.Red;
            this.PRI_oLblStatus.Location = new System.Drawing.Point(4, 238);
            this.PRI_oLblStatus.Name = "PRI_oLblStatus";
            this.PRI_oLblStatus.Size = new System.Drawing.Size(96, 14);
            this.PRI_oLblStatus.TabIndex = 6;
            //
            //ManualCancel
            //
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(325, 264);
            this.Controls.Add(this.PRI_oLblStatus);
            this.Controls.Add(this.PRI_oPnlCorrection);
            this.Controls.Add(this.PRI_oBnCancel);
            this.Controls.Add(this.PRI_oBnPull);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualCancel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Place Manual Cancel [Welteno Internal Cancel]";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpControls.ResumeLayout(false);
            this.PRI_oGpControls.PerformLayout();
            this.PRI_oPnlCorrection.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion "Windows Form Designer generated code"


        /// <summary>
        /// Returns 1 to proceed. It returns 0 when no order is selected, when the user declines, or
        /// when an exception occurs.
        /// </summary>
        private int validateInput()
        {
            try
            {
                // The combo is a DropDownList, so -1 means no key was chosen; this is the only
                // check on the input before the warning.
                if (PRI_oCbOrders.SelectedIndex == -1)
                {
                    AppMain.pMessage("Select an order");
                    return 0;
                }
                string sMsg = "The order may have been filled or may still be working at the exchange.\n"
                            + "Confirm with the exchange that the order has been cancelled before continuing.\n"
                            + "Proceed with the manual cancel (Welteno Internal Cancel)?";
                // OK is the default button, so Enter confirms the cancel.
                if (AppMain.pMessage(sMsg, MessageBoxButtons.OKCancel,
                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                {
                    return 0;
                }
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }


        }

        // Callback function
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                //Delegate this task to CommonFuns.
                string errMsg;
                // Only the return values 0 and -1 unregister the request. A 0 also shows errMsg as
                // an error, and any other value leaves the request registered so further replies
                // still arrive here.
                int retVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out errMsg);
                if (retVal == 0)
                {
                    // Callback failed. Remove the request and inform the user
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    // The request is removed before the message box opens, so replies that come in
                    // while the box is shown no longer reach this form.
                    AppMain.pMessage(errMsg, MessageBoxIcon.Error);
                }
                else if (retVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends a manual cancel for the selected order. Nothing is sent unless the user confirms
        /// the warning and the order is still in the order store. If the key is no longer in the
        /// store, the method returns without any message, even after the warning was accepted.
        /// </summary>
        private void BnPullClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // To validate the input
                if (validateInput() == 0)
                    return ;
                // Now, call the operation
                object oContext;
                OrderRecord oKeyWO;
                // key may be null. so handled like other places.
                if (!AppMain.PUB_oOrderStore.Contains(PRI_oCbOrders.SelectedItem.ToString(), out oKeyWO))
                    return ;
                // The request is named CLNT_MANUAL_CANCEL and carries six parameters. Each pairs a
                // numeric key with a value taken from the order record, with the fixed text "M",
                // or with the logged-in user type, and the parameters are added in this order.
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = ClientRequests.CLNT_MANUAL_CANCEL;
                OmneRequestParams oReqParams;

                // Each parameter needs its own instance because the list keeps references. Reusing
                // one object would leave every entry holding the last key and value.
                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 10300;
                oReqParams.PUB_sValue = oKeyWO.Get(15);
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54013;
                oReqParams.PUB_sValue = oKeyWO.Get(9);
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54014;
                oReqParams.PUB_sValue = oKeyWO.Get(12);
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54008;
                oReqParams.PUB_sValue = oKeyWO.Get(2);
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54710;
                oReqParams.PUB_sValue = "M";
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54036;
                oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReqInfo.PUB_oRequestParams.Add(oReqParams);

                oContext = "None";
                // The request is kept so FrmClosing can unregister it. After that, notify no
                // longer reaches this form.
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, oContext, out PRI_oRequest);

                // The combo is disabled when the dialog was fixed to one order by SetOrderId, or
                // after that order completed. In those cases the dialog closes as soon as the
                // request is queued.
                if (!PRI_oCbOrders.Enabled)
                    Close(); // Close after the navigator order is cancelled

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This form supplies no token.
        /// </summary>
        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// Keeps the combo in step with order updates. Only message 100 is handled.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                // Notifications can arrive until Dispose removes the form from the notify list, so
                // a form that is being torn down returns here without touching its controls.
                if (Disposing || IsDisposed)
                    return;
                switch (oMsg.iMessage)
                {
                    case (100):
                        // Do our work if the WO qualifies
                        if (AppMain.PUB_oOrderStore.QualifyWO(sKey, PRI_oFilter, null))
                        {
                            // The combo is not touched until its window handle exists.
                            if (!IsHandleCreated)
                                return;
                            // Add to combo if not there
                            if (PRI_oCbOrders.Enabled && PRI_oCbOrders.FindStringExact(sKey) == -1)
                            {
                                PRI_oCbOrders.Items.Add(sKey);
                                // Any entry whose text equals field 68 of this order is dropped,
                                // so that entry and the new key are not both listed.
                                string temp = MainFrame.getOrderField(sKey, 68);
                                int index = PRI_oCbOrders.FindStringExact(temp);
                                if (index != -1)
                                {
                                    PRI_oCbOrders.Items.RemoveAt(index);
                                }
                            }
                        }
                        else
                        {
                            // Will happen if this is a forced update
                            int index = PRI_oCbOrders.FindStringExact(sKey);
                            if (index != -1)
                            {
                                // For Manual cancels, the status will turn as completed which is not necesary.
                                // Keep selection and display status as completed, all fields as empty except combo box.
                                if (PRI_oCbOrders.Text != sKey)
                                    PRI_oCbOrders.Items.RemoveAt(index);
                                else if (PRI_sInvalidKey == null)
                                {
                                    // For example, if key A is selected and a notify for A no
                                    // longer qualifies, the combo and the button are disabled,
                                    // "Order Completed." is shown, and A stays selected until
                                    // doRemove runs.
                                    PRI_oCbOrders.Enabled = false;
                                    PRI_sInvalidKey = sKey;
                                    PRI_oLblStatus.Text = "Order Completed.";
                                    PRI_oBnPull.Enabled = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                // Only a request queued by BnPullClick is unregistered; if the button never
                // succeeded, the field is still null and nothing is removed.
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns a new list on every call, so changing one form's filter does not affect another.
        /// </summary>
        public static ArrayList GetFilter()
        {
            try
            {
                // The filter starts empty, and nothing in this form adds entries to it.
                ArrayList oFilter = new ArrayList();
                return oFilter;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }

        /// <summary>
        /// The list is filled now only if the store has finished loading working orders. Otherwise
        /// OnWOComplete fills it later.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // The filter has to be set before PopulateOrders runs and before registration,
                // because both the list build and OnGenNotify pass it to the store.
                PRI_oFilter = GetFilter();
                if (AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                {
                    PopulateOrders();
                }
                PRI_oCbOrders.Enabled = true;
                // Centres the button horizontally. For example, a width of 330 and a button width
                // of 104 give 165 - 52 = 113.
                PRI_oBnPull.Left = (int)((double)Width / 2.0 - (double)PRI_oBnPull.Width / 2.0);
                // Registration comes last, so store notifications and the completion event are
                // only handled once the filter and the list are in place.
                AppMain.PUB_oOrderStore.AddToNotifyList(this);
                AppMain.PUB_oOrderStore.OnWOComplete += OnWOComplete;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fixes the dialog to one order. The combo is disabled even when the id is not found. Call
        /// this after Load, because FrmLoad sets Enabled back to true.
        /// </summary>
        public void SetOrderId(string sOrderId)
        {
            try
            {
                int index = PRI_oCbOrders.FindStringExact(sOrderId);
                if (index != -1)
                {
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // SetOrder is called directly to fill the fields.
                    PRI_oCbOrders.SelectedIndex = index;
                    SetOrder();
                }
                PRI_oCbOrders.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds the list from the store using PRI_oFilter.
        /// </summary>
        private void PopulateOrders()
        {
            try
            {
                // This method may be called from other threads; marshal the call to the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(this.PopulateOrders));
                    return;
                }
                // A form without a handle has no list to fill; FrmLoad or OnWOComplete triggers
                // the build again later.
                if (!IsHandleCreated)
                    return;
                // Clearing the items also clears the selection, but the detail fields keep their
                // text until SetOrder runs again.
                PRI_oCbOrders.Items.Clear();
                // Sorting is switched off while adding so the whole list is sorted once when
                // Sorted is set back to true.
                PRI_oCbOrders.Sorted = false;
                List<string> sMatches;
                // sMatches receives the keys that are then added one by one below.
                AppMain.PUB_oOrderStore.FilterDataWO(PRI_oFilter, out sMatches, null);
                {
                    decimal tempVal;
                    for (int i = 0; i < sMatches.Count; i++)
                    {
                        try
                        {
                            // Keys that parse as decimals and read back the same are stored as
                            // decimals; others ("007", "1,000") keep their text. Sorting,
                            // FindStringExact and the store lookup use the item text.
                            // Because the sort is by text, "10" sorts before "9".
                            tempVal = System.Decimal.Parse(sMatches[i]);
                            PRI_oCbOrders.Items.Add(tempVal.ToString() == sMatches[i] ? (object)tempVal : sMatches[i]);
                        }
                        catch
                        {
                            // Keys that do not parse as decimals at all, for example keys
                            // containing letters, throw here and are added unchanged as text.
                            PRI_oCbOrders.Items.Add(sMatches[i]);
                        }
                    }
                }
                PRI_oCbOrders.Sorted = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbOrdersSelectionCommitted(object oSender, System.EventArgs oArgs)
        {
            try
            {
                SetOrder();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills the read-only fields from the selected order's record. It does nothing if nothing
        /// is selected or the key is missing from the store.
        /// </summary>
        private void SetOrder()
        {
            try
            {
                if (PRI_oCbOrders.SelectedIndex == -1)
                    return ;
                OrderRecord oKeyWO;
                if (AppMain.PUB_oOrderStore.Contains(PRI_oCbOrders.SelectedItem.ToString(), out oKeyWO))
                {
                    // The market reference from the record is used below for the product fallback
                    // and for formatting the size and the price.
                    string sMarketRefNo = oKeyWO.Get(40);
                    // Only "B" gets the buy colour. Any other value, including empty, gets the
                    // sell colour.
                    if (oKeyWO.Get(19) == "B")
                    {
                        ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
                    }
                    else
                    {
                        ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
                    }
                    PRI_oTxtAccount.Text = oKeyWO.Get(2);
                    PRI_oTxtExchange.Text = oKeyWO.Get(7);
                    PRI_oTxtProduct.Text = oKeyWO.Get(32);
                    // When the order carries no product, it falls back to the market record.
                    if (string.IsNullOrEmpty(PRI_oTxtProduct.Text))
                        PRI_oTxtProduct.Text = MainFrame.getMarketField(sMarketRefNo, 27);
                    PRI_oTxtContract.Text = oKeyWO.Get(63);
                    PRI_oTxtOrderType.Text = oKeyWO.Get(30);
                    PRI_oTxtBuyOrSell.Text = oKeyWO.Get(19);
                    // Size and price are formatted per market through MarketDataStore and CalTick.
                    // The other fields are shown exactly as stored in the record.
                    PRI_oTxtOrderSize.Text = MarketDataStore.GetDisplayVolume(sMarketRefNo,
                                                                              oKeyWO.Get(25),
                                                                              false);
                    PRI_oTxtOrderPrice.Text = CalTick.GetInTickFormat(sMarketRefNo,
                                                                      oKeyWO.Get(23));
                    PRI_oTxtOrderDuration.Text = oKeyWO.Get(28);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Colours the form background and the visible text boxes together, so the whole dialog
        /// shows the side of the selected order.
        /// </summary>
        private void ApplyColor(Color oColor)
        {
            try
            {
                BackColor = oColor;
                foreach (Control oControl in PRI_oGpControls.Controls)
                {
                    // The comments box is hidden and keeps its own colour.
                    if (oControl is TextBox && (oControl != PRI_oTxtComments))
                        oControl.BackColor = oColor;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reapplies only the buy/sell colour after a settings change. The field texts are not
        /// refreshed.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                // A null SelectedItem means nothing is selected, the same case that SetOrder tests
                // with SelectedIndex -1.
                if (PRI_oCbOrders.SelectedItem == null)
                    return ;
                OrderRecord oKeyWO;
                if (AppMain.PUB_oOrderStore.Contains(PRI_oCbOrders.SelectedItem.ToString(), out oKeyWO))
                {
                    if (oKeyWO.Get(19) == "B")
                    {
                        ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
                    }
                    else
                    {
                        ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Deferred with BeginInvoke so the clean-up runs after the DropDown event has returned,
        /// not while the list is opening.
        /// </summary>
        private void CbOrderDropped(object oSender, EventArgs oArgs)
        {
            try
            {
                BeginInvoke(new MethodInvoker(doRemove));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Drops the completed order kept on display, clears every field and the status, and
        /// re-enables the cancel button. It does nothing unless a key was marked invalid.
        /// </summary>
        private void doRemove()
        {
            try
            {
                if (PRI_sInvalidKey != null)
                {
                    // The key is removed by value, and the combo then shows no matching selection.
                    PRI_oCbOrders.Items.Remove(PRI_sInvalidKey);
                    // The form and text boxes are reset to SystemColors.Control. The designer
                    // starts them at ControlLightLight.
                    ApplyColor(SystemColors.Control);
                    PRI_oTxtAccount.ResetText();
                    PRI_oTxtExchange.ResetText();
                    PRI_oTxtProduct.ResetText();
                    PRI_oTxtContract.ResetText();
                    PRI_oTxtOrderType.ResetText();
                    PRI_oTxtBuyOrSell.ResetText();
                    PRI_oTxtOrderSize.ResetText();
                    PRI_oTxtOrderPrice.ResetText();
                    PRI_oTxtOrderDuration.ResetText();
                    PRI_sInvalidKey = null;
                    PRI_oLblStatus.Text = string.Empty;
                    // The combo's Enabled state is not changed here; only the cancel button is
                    // turned back on.
                    PRI_oBnPull.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Subscribed in FrmLoad for the case where the store had not finished loading.
        /// PopulateOrders marshals itself onto the UI thread, so this handler may be raised from
        /// any thread.
        /// </summary>
        private void OnWOComplete()
        {
            try
            {
                PopulateOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
