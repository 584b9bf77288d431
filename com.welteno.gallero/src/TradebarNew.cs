using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The order book's trade button chooser: lists every button the book's button handler knows
    /// (PUB_oButtons, by operation code) and puts the ticked ones, in list order, on the book it
    /// was opened from.
    /// </summary>
    public class TradebarNew : Form
    {
        public static Dictionary<string, ButtonInfo> PUB_oButtons = new Dictionary<string, ButtonInfo>();

        private static TradebarNew PRI_oInstance;
        private NewNewOrderBook PRI_oBook;
        private CheckedListBox PRI_oLstButtons;
        private Button PRI_oBnApply;

        static TradebarNew()
        {
            AddButton("REV_POS", "Reverse Pos", Color.Blue, null);
            AddButton("BUY_MKT", "Buy Market", Color.SteelBlue, null);
            AddButton("CAN_ALL", "Cancel All", Color.DarkKhaki, null);
            AddButton("SELL_MKT", "Sell Market", Color.IndianRed, null);
            AddButton("CAN_FLT", "Cncl All && Fltn", Color.Red, null);
            AddButton("BUY_ASK", "Buy At Ask", Color.SteelBlue, "Ask");
            AddButton("SELL_BID", "Sell At Bid", Color.IndianRed, "Bid");
            AddButton("JOI_BID", "Join Bid", Color.SteelBlue, "Bid");
            AddButton("JOI_ASK", "Join Ask", Color.IndianRed, "Ask");
            AddButton("JOI_BAA", "Join Bid & Ask", Color.DarkSlateGray, null);
            AddButton("LNK_OCO", "Link OCO", Color.DarkSlateGray, null);
        }

        private static void AddButton(string sId, string sText, Color oColor, string sField)
        {
            ButtonInfo oInfo = new ButtonInfo();
            oInfo.ButtonId = sId;
            oInfo.Text = sText;
            oInfo.EnabledColor = oColor;
            oInfo.Field = sField;
            PUB_oButtons.Add(sId, oInfo);
        }

        public static TradebarNew Instance()
        {
            if (PRI_oInstance == null || PRI_oInstance.IsDisposed)
            {
                PRI_oInstance = new TradebarNew();
            }
            return PRI_oInstance;
        }

        public TradebarNew()
        {
            Text = "Configure Trade Buttons";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(220, 260);
            PRI_oLstButtons = new CheckedListBox();
            PRI_oLstButtons.CheckOnClick = true;
            PRI_oLstButtons.SetBounds(8, 8, 204, 212);
            foreach (ButtonInfo oInfo in PUB_oButtons.Values)
            {
                PRI_oLstButtons.Items.Add(oInfo.Text.Replace("&&", "&"));
            }
            PRI_oBnApply = new Button();
            PRI_oBnApply.Text = "Apply";
            PRI_oBnApply.SetBounds(137, 228, 75, 24);
            PRI_oBnApply.Click += new EventHandler(BnApplyClick);
            Controls.Add(PRI_oLstButtons);
            Controls.Add(PRI_oBnApply);
        }

        public void SetOB(NewNewOrderBook oBook)
        {
            PRI_oBook = oBook;
        }

        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oBook == null || PRI_oBook.IsDisposed)
                {
                    return;
                }
                List<string> oOperations = new List<string>();
                List<string> oIds = new List<string>(PUB_oButtons.Keys);
                foreach (int iIndex in PRI_oLstButtons.CheckedIndices)
                {
                    oOperations.Add(oIds[iIndex]);
                }
                PRI_oBook.AddButtons(oOperations);
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
