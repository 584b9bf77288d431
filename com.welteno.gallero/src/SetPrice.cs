using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The order book's Set Price dialog: one box per price the book marks (trade, lean, opening
    /// indicator, average open, VWAP, settlement), prefilled by the book. OK hands the dialog to
    /// OnOKClick, which applies the boxes left filled, and closes it.
    /// </summary>
    public class SetPrice : Form
    {
        public TextBox PRI_oTxtTradePrice;
        public TextBox PRI_oTxtLeanPrice;
        public TextBox PRI_oTxtOpeningInd;
        public TextBox PRI_oTxtAvgOpen;
        public TextBox PRI_oTxtVWAP;
        public TextBox PRI_oTxtSett;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;

        public event EventHandler OnOKClick;

        public SetPrice()
        {
            Text = "Set Price";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(230, 222);
            PRI_oTxtTradePrice = AddBox("Trade", 0);
            PRI_oTxtLeanPrice = AddBox("Lean Price", 1);
            PRI_oTxtOpeningInd = AddBox("Opening Ind.", 2);
            PRI_oTxtAvgOpen = AddBox("Avg Open", 3);
            PRI_oTxtVWAP = AddBox("VWAP", 4);
            PRI_oTxtSett = AddBox("Settlement", 5);
            PRI_oBnOK = new Button();
            PRI_oBnOK.Text = "OK";
            PRI_oBnOK.SetBounds(66, 190, 75, 24);
            PRI_oBnOK.Click += new EventHandler(BnOKClick);
            PRI_oBnCancel = new Button();
            PRI_oBnCancel.Text = "Cancel";
            PRI_oBnCancel.SetBounds(147, 190, 75, 24);
            PRI_oBnCancel.Click += new EventHandler(BnCancelClick);
            Controls.Add(PRI_oBnOK);
            Controls.Add(PRI_oBnCancel);
            AcceptButton = PRI_oBnOK;
            CancelButton = PRI_oBnCancel;
        }

        private TextBox AddBox(string sLabel, int iRow)
        {
            Label oLbl = new Label();
            oLbl.Text = sLabel;
            oLbl.SetBounds(8, 11 + iRow * 29, 90, 20);
            TextBox oTxt = new TextBox();
            oTxt.SetBounds(102, 8 + iRow * 29, 120, 20);
            Controls.Add(oLbl);
            Controls.Add(oTxt);
            return oTxt;
        }

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            if (OnOKClick != null)
            {
                OnOKClick(this, oArgs);
            }
            Close();
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            Close();
        }
    }
}
