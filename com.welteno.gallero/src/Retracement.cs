using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The chart's Fibonacci retracement levels dialog: up to seven percentages, prefilled from the
    /// study (or the chart's defaults when no study is named). OK hands the study key and the
    /// levels left filled in to OnOKClick; a box that is empty or not a number is dropped.
    /// </summary>
    public class Retracement : Form
    {
        private const int MAX_LEVELS = 7;

        public event Action<string, SortedList<double, string>> OnOKClick;

        private string PRI_sKey;
        private TextBox[] PRI_aTxtLevels = new TextBox[MAX_LEVELS];

        public Retracement(string sKey, SortedList<double, string> oLevels)
        {
            PRI_sKey = sKey;
            Text = "Retracement Levels (%)";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(180, 36 + MAX_LEVELS * 26);
            for (int i = 0; i < MAX_LEVELS; i++)
            {
                PRI_aTxtLevels[i] = new TextBox();
                PRI_aTxtLevels[i].SetBounds(8, 8 + i * 26, 164, 20);
                if (oLevels != null && i < oLevels.Count)
                {
                    PRI_aTxtLevels[i].Text = oLevels.Keys[i].ToString(CultureInfo.InvariantCulture);
                }
                Controls.Add(PRI_aTxtLevels[i]);
            }
            Button oBnOK = new Button();
            oBnOK.Text = "OK";
            oBnOK.SetBounds(16, 8 + MAX_LEVELS * 26, 75, 24);
            oBnOK.Click += new EventHandler(BnOKClick);
            Button oBnCancel = new Button();
            oBnCancel.Text = "Cancel";
            oBnCancel.SetBounds(97, 8 + MAX_LEVELS * 26, 75, 24);
            oBnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(oBnOK);
            Controls.Add(oBnCancel);
            AcceptButton = oBnOK;
            CancelButton = oBnCancel;
        }

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SortedList<double, string> oLevels = new SortedList<double, string>();
                double dLevel;
                foreach (TextBox oTxt in PRI_aTxtLevels)
                {
                    if (double.TryParse(oTxt.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dLevel))
                    {
                        oLevels[dLevel] = null;
                    }
                }
                if (OnOKClick != null)
                {
                    OnOKClick(PRI_sKey, oLevels);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
