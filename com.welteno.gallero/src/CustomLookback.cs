using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Chart window's custom look-back: the user picks a from and a to time and Apply raises
    /// OnLookBackApply with them. SetLastTimes shows the range the chart holds now.
    /// </summary>
    public class CustomLookback : com.welteno.Phoenix
    {
        public event Action<DateTime, DateTime> OnLookBackApply;

        private DateTimePicker PRI_oDtpFrom;
        private DateTimePicker PRI_oDtpTo;
        private Label PRI_oLblFrom;
        private Label PRI_oLblTo;
        private Label PRI_oLblBars;
        private Button PRI_oBnApply;
        private Button PRI_oBnClose;

        public CustomLookback()
        {
            try
            {
                InitializeComponent();
                DateTime oNow = DateTime.Now;
                PRI_oDtpTo.Value = oNow;
                PRI_oDtpFrom.Value = oNow.Date;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void CenterForm()
        {
            CenterToScreen();
        }

        /// <summary>
        /// Apply stays disabled while the chart has no look-back to replace.
        /// </summary>
        public void EnDisApply(bool bEnable)
        {
            PRI_oBnApply.Enabled = bEnable;
        }

        /// <summary>
        /// Shows the chart's current range and bar size, e.g. "Bars: 5 Min".
        /// </summary>
        public void SetLastTimes(int iInterval, bool bSecond, int iChartType, int iChartType2, DateTime oFrom, DateTime oTo)
        {
            try
            {
                PRI_oDtpFrom.Value = oFrom;
                PRI_oDtpTo.Value = oTo;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            SetLastTimes(iInterval, bSecond, iChartType, iChartType2);
        }

        /// <summary>
        /// Shows the bar size alone, leaving the range as it is.
        /// </summary>
        public void SetLastTimes(int iInterval, bool bSecond, int iChartType, int iChartType2)
        {
            try
            {
                string sUnit;
                if ((ChartType)iChartType != ChartType.TimeBar)
                {
                    sUnit = ((ChartType)iChartType).ToString();
                }
                else if (bSecond || (ChartType2)iChartType2 == ChartType2.SecondBars)
                {
                    sUnit = "Sec";
                }
                else
                {
                    switch ((ChartType2)iChartType2)
                    {
                        case ChartType2.HourlyBars: sUnit = "Hour"; break;
                        case ChartType2.DailyBars: sUnit = "Day"; break;
                        case ChartType2.WeeklyBars: sUnit = "Week"; break;
                        default: sUnit = "Min"; break;
                    }
                }
                PRI_oLblBars.Text = "Bars: " + iInterval + " " + sUnit;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (OnLookBackApply != null)
                {
                    OnLookBackApply(PRI_oDtpFrom.Value, PRI_oDtpTo.Value);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.PRI_oLblFrom = new Label();
            this.PRI_oLblTo = new Label();
            this.PRI_oLblBars = new Label();
            this.PRI_oDtpFrom = new DateTimePicker();
            this.PRI_oDtpTo = new DateTimePicker();
            this.PRI_oBnApply = new Button();
            this.PRI_oBnClose = new Button();
            this.SuspendLayout();
            // 
            // PRI_oLblFrom
            // 
            this.PRI_oLblFrom.Location = new Point(10, 14);
            this.PRI_oLblFrom.Size = new Size(40, 18);
            this.PRI_oLblFrom.Text = "From";
            // 
            // PRI_oDtpFrom
            // 
            this.PRI_oDtpFrom.Format = DateTimePickerFormat.Custom;
            this.PRI_oDtpFrom.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.PRI_oDtpFrom.Location = new Point(54, 10);
            this.PRI_oDtpFrom.Size = new Size(160, 20);
            this.PRI_oDtpFrom.TabIndex = 0;
            // 
            // PRI_oLblTo
            // 
            this.PRI_oLblTo.Location = new Point(10, 42);
            this.PRI_oLblTo.Size = new Size(40, 18);
            this.PRI_oLblTo.Text = "To";
            // 
            // PRI_oDtpTo
            // 
            this.PRI_oDtpTo.Format = DateTimePickerFormat.Custom;
            this.PRI_oDtpTo.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.PRI_oDtpTo.Location = new Point(54, 38);
            this.PRI_oDtpTo.Size = new Size(160, 20);
            this.PRI_oDtpTo.TabIndex = 1;
            // 
            // PRI_oLblBars
            // 
            this.PRI_oLblBars.Location = new Point(10, 68);
            this.PRI_oLblBars.Size = new Size(204, 18);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.Location = new Point(58, 92);
            this.PRI_oBnApply.Size = new Size(75, 23);
            this.PRI_oBnApply.TabIndex = 2;
            this.PRI_oBnApply.Text = "Apply";
            this.PRI_oBnApply.Click += new EventHandler(this.BnApplyClick);
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Location = new Point(139, 92);
            this.PRI_oBnClose.Size = new Size(75, 23);
            this.PRI_oBnClose.TabIndex = 3;
            this.PRI_oBnClose.Text = "Close";
            this.PRI_oBnClose.Click += new EventHandler(this.BnCloseClick);
            // 
            // CustomLookback
            // 
            this.AcceptButton = this.PRI_oBnApply;
            this.ClientSize = new Size(226, 126);
            this.Controls.Add(this.PRI_oLblFrom);
            this.Controls.Add(this.PRI_oDtpFrom);
            this.Controls.Add(this.PRI_oLblTo);
            this.Controls.Add(this.PRI_oDtpTo);
            this.Controls.Add(this.PRI_oLblBars);
            this.Controls.Add(this.PRI_oBnApply);
            this.Controls.Add(this.PRI_oBnClose);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomLookback";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Custom Look Back";
            this.ResumeLayout(false);
        }
    }
}
