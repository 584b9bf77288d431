using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Confirmation of a strategy order: the strategy symbol, side, quantity, price type and
    /// account, then one line per leg in its side's colour. OK runs the send action and closes;
    /// Cancel closes without sending.
    /// </summary>
    public class StrategyDialog : Phoenix
    {
        private Label PRI_oLblDetails;
        private ListBox PRI_oLbLegs;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;
        private Action PRI_oHandleOK;

        public StrategyDialog()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void Show(IWin32Window oOwner, string sCaption, string sSymbol, string sSide, string sQty,
            string sPriceType, string sAccount, List<MsgText> oLegs, Color oOKColor, Action oHandleOK)
        {
            try
            {
                Text = sCaption;
                PRI_oLblDetails.Text = sSide + " " + sQty + " " + sSymbol + Environment.NewLine +
                    "Price Type: " + sPriceType + Environment.NewLine + "Account: " + sAccount;
                PRI_oLbLegs.Items.Clear();
                foreach (MsgText oLeg in oLegs)
                {
                    PRI_oLbLegs.Items.Add(oLeg);
                }
                PRI_oBnOK.BackColor = oOKColor;
                PRI_oHandleOK = oHandleOK;
                Show(oOwner);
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
                Close();
                if (PRI_oHandleOK != null)
                {
                    PRI_oHandleOK();
                }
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

        private void LbLegsDrawItem(object oSender, DrawItemEventArgs oArgs)
        {
            try
            {
                oArgs.DrawBackground();
                if (oArgs.Index < 0) return;
                MsgText oLeg = PRI_oLbLegs.Items[oArgs.Index] as MsgText;
                using (Brush oBrush = new SolidBrush(oLeg.oColor))
                {
                    oArgs.Graphics.DrawString(oLeg.sText, oArgs.Font, oBrush, oArgs.Bounds);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            this.PRI_oLblDetails = new Label();
            this.PRI_oLbLegs = new ListBox();
            this.PRI_oBnOK = new Button();
            this.PRI_oBnCancel = new Button();
            this.SuspendLayout();
            // 
            // PRI_oLblDetails
            // 
            this.PRI_oLblDetails.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblDetails.Location = new System.Drawing.Point(8, 8);
            this.PRI_oLblDetails.Size = new System.Drawing.Size(304, 48);
            // 
            // PRI_oLbLegs
            // 
            this.PRI_oLbLegs.DrawMode = DrawMode.OwnerDrawFixed;
            this.PRI_oLbLegs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLbLegs.Location = new System.Drawing.Point(8, 60);
            this.PRI_oLbLegs.Size = new System.Drawing.Size(304, 96);
            this.PRI_oLbLegs.DrawItem += new DrawItemEventHandler(this.LbLegsDrawItem);
            // 
            // PRI_oBnOK
            // 
            this.PRI_oBnOK.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnOK.Location = new System.Drawing.Point(158, 164);
            this.PRI_oBnOK.Size = new System.Drawing.Size(74, 22);
            this.PRI_oBnOK.Text = "&OK";
            this.PRI_oBnOK.Click += new EventHandler(this.BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(238, 164);
            this.PRI_oBnCancel.Size = new System.Drawing.Size(74, 22);
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
            // 
            // StrategyDialog
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(320, 194);
            this.Controls.Add(this.PRI_oLblDetails);
            this.Controls.Add(this.PRI_oLbLegs);
            this.Controls.Add(this.PRI_oBnOK);
            this.Controls.Add(this.PRI_oBnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StrategyDialog";
            this.ResumeLayout(false);
        }
    }
}
