using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Converts a date and time from one time zone to another (e.g. an exchange's session time to
    /// local time). The result follows every change of the time or either zone.
    /// </summary>
    public class TimeConvertor : Phoenix
    {
        private Label PRI_oLblFrom;
        private Label PRI_oLblTo;
        private DateTimePicker PRI_oDtpTime;
        private ComboBox PRI_oCmbFrom;
        private ComboBox PRI_oCmbTo;
        private TextBox PRI_oTxtResult;

        public TimeConvertor()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                PopulateZones();
                Convert();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateZones()
        {
            try
            {
                foreach (TimeZoneInfo oZone in TimeZoneInfo.GetSystemTimeZones())
                {
                    PRI_oCmbFrom.Items.Add(oZone);
                    PRI_oCmbTo.Items.Add(oZone);
                }

                PRI_oCmbFrom.SelectedItem = FindZone(TimeZoneInfo.Utc);
                PRI_oCmbTo.SelectedItem = FindZone(TimeZoneInfo.Local);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private TimeZoneInfo FindZone(TimeZoneInfo oZone)
        {
            foreach (TimeZoneInfo oItem in PRI_oCmbFrom.Items)
            {
                if (oItem.Id == oZone.Id)
                    return oItem;
            }
            return null;
        }

        private void Convert()
        {
            try
            {
                TimeZoneInfo oFrom = PRI_oCmbFrom.SelectedItem as TimeZoneInfo;
                TimeZoneInfo oTo = PRI_oCmbTo.SelectedItem as TimeZoneInfo;

                if (oFrom == null || oTo == null)
                {
                    PRI_oTxtResult.Text = string.Empty;
                    return;
                }

                DateTime oTime = DateTime.SpecifyKind(PRI_oDtpTime.Value, DateTimeKind.Unspecified);
                PRI_oTxtResult.Text = TimeZoneInfo.ConvertTime(oTime, oFrom, oTo).ToString("ddd, MMM dd, yyyy HH:mm:ss");
            }
            catch (Exception oEx)
            {
                // An invalid time in the source zone (skipped by a clock change) has no result.
                PRI_oTxtResult.Text = string.Empty;
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ValueChanged(object oSender, EventArgs oArgs)
        {
            Convert();
        }

        private void InitializeComponent()
        {
            PRI_oLblFrom = new Label();
            PRI_oLblTo = new Label();
            PRI_oDtpTime = new DateTimePicker();
            PRI_oCmbFrom = new ComboBox();
            PRI_oCmbTo = new ComboBox();
            PRI_oTxtResult = new TextBox();
            SuspendLayout();

            PRI_oLblFrom.AutoSize = true;
            PRI_oLblFrom.Location = new Point(12, 15);
            PRI_oLblFrom.Text = "From:";

            PRI_oDtpTime.CustomFormat = "ddd, MMM dd, yyyy HH:mm:ss";
            PRI_oDtpTime.Format = DateTimePickerFormat.Custom;
            PRI_oDtpTime.Location = new Point(60, 12);
            PRI_oDtpTime.Size = new Size(200, 20);
            PRI_oDtpTime.ValueChanged += ValueChanged;

            PRI_oCmbFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            PRI_oCmbFrom.Location = new Point(60, 40);
            PRI_oCmbFrom.Size = new Size(360, 21);
            PRI_oCmbFrom.SelectedIndexChanged += ValueChanged;

            PRI_oLblTo.AutoSize = true;
            PRI_oLblTo.Location = new Point(12, 75);
            PRI_oLblTo.Text = "To:";

            PRI_oTxtResult.Location = new Point(60, 72);
            PRI_oTxtResult.ReadOnly = true;
            PRI_oTxtResult.Size = new Size(200, 20);

            PRI_oCmbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            PRI_oCmbTo.Location = new Point(60, 100);
            PRI_oCmbTo.Size = new Size(360, 21);
            PRI_oCmbTo.SelectedIndexChanged += ValueChanged;

            ClientSize = new Size(432, 134);
            Controls.Add(PRI_oLblFrom);
            Controls.Add(PRI_oDtpTime);
            Controls.Add(PRI_oCmbFrom);
            Controls.Add(PRI_oLblTo);
            Controls.Add(PRI_oTxtResult);
            Controls.Add(PRI_oCmbTo);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TimeConvertor";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Time Convertor";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
