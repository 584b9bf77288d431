/*
 * Builds a date entry control from a white panel holding a DateTimePickerEx, placed over a
 * background TextBox, and routes its text, enabled and visible state to that picker. The
 * constructor moves the panel and picker by a pixel or two depending on whether the OS major
 * version is above 5. The Enabled setter also picks the background colour only on version 5 or
 * lower. Wheel and scroll events become arrow keystrokes on the focused picker, and focus that
 * lands on the background box is passed on to the picker. Exceptions in most members are logged
 * instead of thrown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace com.welteno.gallero
{
    public class TimeControlDate : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Date pattern with a four-digit year and two-digit month and day, separated by hyphens.
        /// </summary>
        public const string FORMAT = "yyyy-MM-dd";

        private System.ComponentModel.Container components = null;

        public TimeControlDate() : base()
        {

            try
            {
                InitializeComponent();
                // Above version 5 only the panel's top changes, to 3. Otherwise the panel sits at
                // 2 and one pixel further right, and the picker moves one pixel up and left inside
                // it.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    PRI_oPnlDtp.Top = 3;
                }
                else
                {
                    PRI_oPnlDtp.Top = 2;
                    PRI_oPnlDtp.Left++;
                    PRI_oDtp.Left--;
                    PRI_oDtp.Top--;
                }
                // Dispose removes this handler before it disposes the picker.
                PRI_oDtp.MouseWheel += PRI_oDtp_MouseWheel;

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        void PRI_oDtp_MouseWheel(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // A disabled picker ignores the wheel, so it neither takes focus nor gets
                // keystrokes.
                if (PRI_oDtp.Enabled == false)
                    return;

                PRI_oDtp.Focus();
                if (oArgs.Delta > 0)
                {
                    // Wheel steps become arrow keys, so the picker moves whichever date field has
                    // focus; SendKeys goes to the focused window, so the picker takes focus first.
                    SendKeys.Send("{UP}");
                }
                else
                {
                    // A zero delta also lands here and sends DOWN.
                    SendKeys.Send("{DOWN}");
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Hides Control.Text. The getter formats the picker value with CustomFormat when the
        /// format is Custom. In any other format the setter does nothing at all.
        /// </summary>
        public new String Text
        {
            get
            {
                if (this.Dtp.Format == DateTimePickerFormat.Custom)
                    return this.Dtp.Value.ToString(this.Dtp.CustomFormat);
                return this.Dtp.Value.ToString();
            }
            set
            {
                if (this.Dtp.Format == DateTimePickerFormat.Custom)
                {
                    // ParseExact with a null provider uses the current culture; text that does not
                    // match CustomFormat throws FormatException here, since this setter catches
                    // nothing.
                    this.Dtp.Value = DateTime.ParseExact(value, this.Dtp.CustomFormat, null);
                    if (this.Dtp.Visible == false)
                    {
                        // Only the picker is shown here; the background box and the control keep
                        // their own visibility.
                        this.Dtp.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds each offset to the panel bounds; for example (1, -1, 0, 2) moves the panel one
        /// pixel right, one up, and makes it two pixels taller.
        /// </summary>
        public void AdjustDelta(int iX, int iY, int iWidth, int iHeight)
        {
            try
            {
                PRI_oPnlDtp.Left += iX;
                PRI_oPnlDtp.Top += iY;
                PRI_oPnlDtp.Width += iWidth;
                PRI_oPnlDtp.Height += iHeight;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public DateTimePicker Dtp
        {
            get
            {
                return PRI_oDtp;
            }
        }

        public new bool Enabled
        {
            get
            {
                return PRI_oDtp.Enabled;
            }
            set
            {
                // Only on version 5 or lower does the background box switch between the system
                // Control colour and white to show the state.
                if (Environment.OSVersion.Version.Major <= 5)
                {
                    if (value == false)
                    {
                        PRI_oTxtBG.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        PRI_oTxtBG.BackColor = System.Drawing.Color.White;
                    }
                }
                PRI_oPnlDtp.Enabled = value;
                PRI_oTxtBG.Enabled = value;
                PRI_oTxtBG.ReadOnly = value;
                PRI_oDtp.Enabled = value;
                // Keeps a disabled control out of the tab order.
                this.TabStop = value;
            }
        }

        public new bool Visible
        {
            get
            {
                // Reports the picker's visibility, so after the Text setter shows the picker this
                // may return true while the control itself is hidden.
                return PRI_oDtp.Visible;
            }
            set
            {
                PRI_oTxtBG.Visible = value;
                PRI_oDtp.Visible = value;
                base.Visible = value;
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // The picker is unhooked and disposed whatever bDisposing is. The catch still
                // calls base.Dispose, so a failure here does not skip base cleanup.
                PRI_oDtp.MouseWheel -= PRI_oDtp_MouseWheel;
                PRI_oDtp.Dispose();
                if (bDisposing)
                {
                    if (components != null)
                        components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                base.Dispose(bDisposing);
            }
        }

        #region Component Designer Generated Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeControlDate));
            this.PRI_oMnmHide = new System.Windows.Forms.ContextMenu();
            this.PRI_oPnlDtp = new System.Windows.Forms.Panel();
            this.PRI_oDtp = new com.welteno.gallero.DateTimePickerEx();
            this.PRI_oTxtBG = new System.Windows.Forms.TextBox();
            this.PRI_oPnlDtp.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlDtp
            // 
            resources.ApplyResources(this.PRI_oPnlDtp, "PRI_oPnlDtp");
            this.PRI_oPnlDtp.BackColor = System.Drawing.Color.White;
            this.PRI_oPnlDtp.Controls.Add(this.PRI_oDtp);
            this.PRI_oPnlDtp.Name = "PRI_oPnlDtp";
            // 
            // PRI_oDtp
            // 
            resources.ApplyResources(this.PRI_oDtp, "PRI_oDtp");
            this.PRI_oDtp.CalendarMonthBackground = System.Drawing.Color.White;
            this.PRI_oDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.PRI_oDtp.Name = "PRI_oDtp";
            // 
            // PRI_oTxtBG
            // 
            resources.ApplyResources(this.PRI_oTxtBG, "PRI_oTxtBG");
            this.PRI_oTxtBG.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtBG.Name = "PRI_oTxtBG";
            this.PRI_oTxtBG.TabStop = false;
            this.PRI_oTxtBG.Enter += new System.EventHandler(this.TxtBGEnter);
            // 
            // TimeControlDate
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.PRI_oPnlDtp);
            this.Controls.Add(this.PRI_oTxtBG);
            resources.ApplyResources(this, "$this");
            this.Name = "TimeControlDate";
            this.PRI_oPnlDtp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The background box is not a tab stop; when it gets focus anyway, for example by a click,
        /// focus moves to the picker.
        /// </summary>
        void TxtBGEnter(Object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtp.Focus();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        void UpDownScroll(Object oSender, ScrollEventArgs oArgs)
        {
            try
            {
                if (PRI_oDtp.Enabled == false)
                    return;
                PRI_oDtp.Focus();
                // SmallDecrement sends UP and SmallIncrement sends DOWN; any other scroll type
                // only moves focus to the picker.
                if (oArgs.Type == ScrollEventType.SmallDecrement)
                {
                    SendKeys.Send("{UP}");
                }
                else if (oArgs.Type == ScrollEventType.SmallIncrement)
                {
                    SendKeys.Send("{DOWN}");
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        ContextMenu PRI_oMnmHide;
        private DateTimePickerEx PRI_oDtp;
        private Panel PRI_oPnlDtp;
        private TextBox PRI_oTxtBG;
    }
}
