using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The chart's add-indicator dialog: names the symbol, source and indicator it was opened for
    /// and lets the user tick the indicator's lines (IndDataPos, captioned by the chart's
    /// TRIND_LINES) and invert the sentiment. Closing it other than by OK clears Symbol, which
    /// the chart reads as "nothing to add".
    /// </summary>
    public class IndicatorEntry : Form
    {
        public string Symbol;
        public string Source;
        public string Indicator;

        private CheckedListBox PRI_oLstLines;
        private CheckBox PRI_oChkInvert;
        private Label PRI_oLblName;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;
        private bool PRI_bOK;

        public IndicatorEntry()
        {
            Text = "Add Indicator";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(240, 300);
            PRI_oLblName = new Label();
            PRI_oLblName.SetBounds(8, 8, 224, 20);
            PRI_oLstLines = new CheckedListBox();
            PRI_oLstLines.CheckOnClick = true;
            PRI_oLstLines.SetBounds(8, 32, 224, 200);
            PRI_oChkInvert = new CheckBox();
            PRI_oChkInvert.Text = "Invert Sentiment";
            PRI_oChkInvert.SetBounds(8, 238, 224, 20);
            PRI_oBnOK = new Button();
            PRI_oBnOK.Text = "OK";
            PRI_oBnOK.SetBounds(76, 268, 75, 24);
            PRI_oBnOK.Click += new EventHandler(BnOKClick);
            PRI_oBnCancel = new Button();
            PRI_oBnCancel.Text = "Cancel";
            PRI_oBnCancel.SetBounds(157, 268, 75, 24);
            PRI_oBnCancel.Click += new EventHandler(BnCancelClick);
            Controls.AddRange(new Control[] { PRI_oLblName, PRI_oLstLines, PRI_oChkInvert, PRI_oBnOK, PRI_oBnCancel });
        }

        public bool InvertSentiment
        {
            get { return PRI_oChkInvert.Checked; }
        }

        public List<IndDataPos> GetSelected()
        {
            List<IndDataPos> oSelected = new List<IndDataPos>();
            foreach (int iIndex in PRI_oLstLines.CheckedIndices)
            {
                oSelected.Add((IndDataPos)iIndex);
            }
            return oSelected;
        }

        protected override void OnLoad(EventArgs oArgs)
        {
            base.OnLoad(oArgs);
            PRI_oLblName.Text = Symbol + "  " + Source + " " + Indicator;
            TimeBars oChart = Owner as TimeBars;
            foreach (IndDataPos ePos in Enum.GetValues(typeof(IndDataPos)))
            {
                PRI_oLstLines.Items.Add(oChart != null ? oChart.TRIND_LINES[(int)ePos] : ePos.ToString());
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs oArgs)
        {
            if (!PRI_bOK)
            {
                Symbol = null;
            }
            base.OnFormClosing(oArgs);
        }

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            PRI_bOK = true;
            Close();
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            Close();
        }
    }
}
