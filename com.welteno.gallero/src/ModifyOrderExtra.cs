using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// Dialog that sets or changes the user tag of a working order (the "Set/Modify User Tag" item
    /// of the working orders grid): OK sends a modify of the order carrying the new tag (54119).
    /// </summary>
    public class ModifyOrderExtra : com.welteno.Phoenix
    {
        private string PRI_sOrderKey;
        private TextBox PRI_oTxtUserTag;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;

        public ModifyOrderExtra(string sOrderKey)
        {
            try
            {
                InitializeComponent();
                PRI_sOrderKey = sOrderKey;
                OrderRecord oOrder;
                if (AppMain.PUB_oOrderStore.Contains(sOrderKey, out oOrder))
                {
                    PRI_oTxtUserTag.Text = oOrder.Get(OrderDataPositions.USER_TAG);
                    PRI_oTxtUserTag.SelectAll();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                OrderRecord oOrder;
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }
                if (!AppMain.PUB_oOrderStore.Contains(PRI_sOrderKey, out oOrder))
                {
                    AppMain.pMessage("Order Not Found");
                    return;
                }

                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.CLNT_MODIFY_ORDER);
                oMnm.OMaddData(10300, oOrder.Get(OrderDataPositions.BASKET_ID));
                oMnm.OMaddData(54008, oOrder.Get(2));
                oMnm.OMaddData(54013, oOrder.Get(9));
                oMnm.OMaddData(54014, oOrder.Get(12));
                oMnm.OMaddData(54119, PRI_oTxtUserTag.Text.Trim());
                if (AppMain.PUB_oOmneConn.putINTRequest(oMnm, OrderRRStub.RqCB, null) == 0)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.PRI_oTxtUserTag = new TextBox();
            this.PRI_oBnOK = new Button();
            this.PRI_oBnCancel = new Button();
            this.SuspendLayout();
            // 
            // PRI_oTxtUserTag
            // 
            this.PRI_oTxtUserTag.Location = new Point(12, 12);
            this.PRI_oTxtUserTag.Name = "PRI_oTxtUserTag";
            this.PRI_oTxtUserTag.Size = new Size(260, 20);
            this.PRI_oTxtUserTag.TabIndex = 0;
            // 
            // PRI_oBnOK
            // 
            this.PRI_oBnOK.Location = new Point(116, 42);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Size = new Size(75, 23);
            this.PRI_oBnOK.TabIndex = 1;
            this.PRI_oBnOK.Text = "OK";
            this.PRI_oBnOK.Click += new EventHandler(this.BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Location = new Point(197, 42);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new Size(75, 23);
            this.PRI_oBnCancel.TabIndex = 2;
            this.PRI_oBnCancel.Text = "Cancel";
            this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
            // 
            // ModifyOrderExtra
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new Size(284, 76);
            this.Controls.Add(this.PRI_oTxtUserTag);
            this.Controls.Add(this.PRI_oBnOK);
            this.Controls.Add(this.PRI_oBnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyOrderExtra";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "User Tag";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
