using System;
using System.IO;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Settings of a window's timed CSV export: the file, append or overwrite, an export every
    /// so many seconds (by tick, where the window allows it) and a daily export at a time of day on
    /// chosen days. OK hands them to OnAutoSave; Cancel changes nothing.
    /// </summary>
    public class CSVTimely : Form
    {
        public delegate void AutoSaveHandler(string sFileName, bool bAppend, bool bByTick, int iSecs, bool bDaily, int iDailySpan, Days oDays);

        public event AutoSaveHandler OnAutoSave;

        private TextBox PRI_oTxtFile;
        private CheckBox PRI_oChkAppend;
        private CheckBox PRI_oChkByTick;
        private NumericUpDown PRI_oNmSecs;
        private CheckBox PRI_oChkDaily;
        private DateTimePicker PRI_oDtDaily;
        private CheckBox[] PRI_oChkDays;

        public CSVTimely(string sFileName, bool bAppend, bool bByTick, int iSecs, bool bTickAvailable, bool bDaily, int iDailySpan, Days oDays)
        {
            IconForm.SetIcon(this);
            Text = "Timed CSV Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            FlowLayoutPanel oPanel = new FlowLayoutPanel();
            oPanel.FlowDirection = FlowDirection.TopDown;
            oPanel.AutoSize = true;
            oPanel.Padding = new Padding(8);
            Controls.Add(oPanel);

            FlowLayoutPanel oFileRow = Row(oPanel);
            oFileRow.Controls.Add(new Label { Text = "File", AutoSize = true, Anchor = AnchorStyles.Left });
            PRI_oTxtFile = new TextBox { Width = 300, Text = sFileName ?? string.Empty };
            oFileRow.Controls.Add(PRI_oTxtFile);
            Button oBnBrowse = new Button { Text = "...", Width = 30 };
            oBnBrowse.Click += BnBrowseClick;
            oFileRow.Controls.Add(oBnBrowse);

            PRI_oChkAppend = new CheckBox { Text = "Append to the file", AutoSize = true, Checked = bAppend };
            oPanel.Controls.Add(PRI_oChkAppend);

            FlowLayoutPanel oTickRow = Row(oPanel);
            PRI_oChkByTick = new CheckBox { Text = "Export every", AutoSize = true, Checked = bByTick && bTickAvailable, Enabled = bTickAvailable };
            oTickRow.Controls.Add(PRI_oChkByTick);
            PRI_oNmSecs = new NumericUpDown { Minimum = 1, Maximum = 86400, Width = 70, Enabled = bTickAvailable };
            PRI_oNmSecs.Value = Math.Max(PRI_oNmSecs.Minimum, Math.Min(PRI_oNmSecs.Maximum, iSecs));
            oTickRow.Controls.Add(PRI_oNmSecs);
            oTickRow.Controls.Add(new Label { Text = "seconds", AutoSize = true, Anchor = AnchorStyles.Left });

            FlowLayoutPanel oDailyRow = Row(oPanel);
            PRI_oChkDaily = new CheckBox { Text = "Export daily at", AutoSize = true, Checked = bDaily };
            oDailyRow.Controls.Add(PRI_oChkDaily);
            PRI_oDtDaily = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 100 };
            PRI_oDtDaily.Value = DateTime.Today.AddSeconds(iDailySpan);
            oDailyRow.Controls.Add(PRI_oDtDaily);

            FlowLayoutPanel oDaysRow = Row(oPanel);
            Array oAllDays = Enum.GetValues(typeof(Days));
            PRI_oChkDays = new CheckBox[oAllDays.Length];
            for (int i = 0; i < oAllDays.Length; i++)
            {
                Days oDay = (Days)oAllDays.GetValue(i);
                PRI_oChkDays[i] = new CheckBox { Text = oDay.ToString().Substring(0, 3), AutoSize = true, Tag = oDay, Checked = (oDays & oDay) != 0 };
                oDaysRow.Controls.Add(PRI_oChkDays[i]);
            }

            FlowLayoutPanel oButtonRow = Row(oPanel);
            Button oBnOK = new Button { Text = "OK" };
            oBnOK.Click += BnOKClick;
            Button oBnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            oButtonRow.Controls.Add(oBnOK);
            oButtonRow.Controls.Add(oBnCancel);
            AcceptButton = oBnOK;
            CancelButton = oBnCancel;
        }

        private static FlowLayoutPanel Row(FlowLayoutPanel oPanel)
        {
            FlowLayoutPanel oRow = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            oPanel.Controls.Add(oRow);
            return oRow;
        }

        /// <summary>
        /// Null when the name can be written to (a missing folder is made when the file is
        /// written), otherwise the reason it cannot.
        /// </summary>
        public static string IsValidPath(string sFileName)
        {
            if (string.IsNullOrEmpty(sFileName) || sFileName.Trim().Length == 0)
                return "Enter a file name";
            try
            {
                if (string.IsNullOrEmpty(Path.GetFileName(Path.GetFullPath(sFileName))))
                    return "Enter a file name";
                if (Directory.Exists(sFileName))
                    return sFileName + " is a folder";
            }
            catch (Exception oExc)
            {
                return oExc.Message;
            }
            return null;
        }

        void BnBrowseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                using (SaveFileDialog oDialog = new SaveFileDialog())
                {
                    oDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                    oDialog.OverwritePrompt = false;
                    oDialog.FileName = PRI_oTxtFile.Text;
                    if (oDialog.ShowDialog(this) == DialogResult.OK)
                        PRI_oTxtFile.Text = oDialog.FileName;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sError = IsValidPath(PRI_oTxtFile.Text);
                if (sError != null)
                {
                    AppMain.pMessage(sError, MessageBoxIcon.Warning);
                    return;
                }

                Days oDays = 0;
                foreach (CheckBox oChk in PRI_oChkDays)
                {
                    if (oChk.Checked)
                        oDays |= (Days)oChk.Tag;
                }

                if (OnAutoSave != null)
                    OnAutoSave(PRI_oTxtFile.Text.Trim(), PRI_oChkAppend.Checked, PRI_oChkByTick.Checked, (int)PRI_oNmSecs.Value,
                               PRI_oChkDaily.Checked, (int)PRI_oDtDaily.Value.TimeOfDay.TotalSeconds, oDays);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
    }
}
