using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Risk warning pop-up. It slides up from the lower-right corner to its slot (1 is the lowest)
    /// in its layer (each layer sits one width further left), stays RMSWarningStayDelay ticks
    /// while the pointer is not over it, then slides down and closes.
    /// </summary>
    public class RMSWarning : Phoenix
    {
        private IContainer components;
        private RichTextBox PRI_oTxtMessage;
        private Timer PRI_oTmPop;
        private Timer PRI_oTmStayDelay;
        private Timer PRI_oTmUnPop;
        private readonly int STAYDELAY;
        private int PRI_iSerialNo;
        private int PRI_iLayer;
        private int PRI_iCount;

        public RMSWarning(int iSerialNo, int iLayer, string sAccount, string sWarning)
        {
            try
            {
                InitializeComponent();
                STAYDELAY = AppMain.PUB_oGlobalOptions.RMSWarningStayDelay;
                PRI_iSerialNo = iSerialNo;
                PRI_iLayer = iLayer % Math.Max(1, SystemInformation.WorkingArea.Width / Width);

                if (!string.IsNullOrEmpty(sAccount))
                    Text = "RMS Warning - " + AppMain.GetFormattedAccountId(sAccount);
                PRI_oTxtMessage.Text = sWarning;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private int TargetTop
        {
            get { return SystemInformation.WorkingArea.Bottom - (Height * PRI_iSerialNo); }
        }

        private void FrmVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!Visible) return;
                // Starts just below the working area, in the column of its layer.
                SetDesktopLocation(SystemInformation.WorkingArea.Right - (Width * (PRI_iLayer + 1)), SystemInformation.WorkingArea.Bottom);
                User32Local.SetWindowPos(Handle.ToInt32(), -1, Left, Top, Width, Height, 0x0010);
                PRI_oTmPop.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TmPopTick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (Top - 2 > TargetTop)
                {
                    Top -= 2;
                }
                else
                {
                    Top = TargetTop;
                    PRI_oTmPop.Enabled = false;
                    PRI_oTmStayDelay.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TmStayDelayTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The stay is held while the pointer rests on the warning.
                if (Bounds.Contains(Control.MousePosition))
                    return;

                if (++PRI_iCount > STAYDELAY)
                {
                    PRI_oTmStayDelay.Enabled = false;
                    PRI_oTmUnPop.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TmUnPopTick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (Bounds.Contains(Control.MousePosition))
                    return;

                if (Top < SystemInformation.WorkingArea.Bottom)
                {
                    Top += 2;
                }
                else
                {
                    PRI_oTmUnPop.Enabled = false;
                    Close();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                PRI_oTmPop.Enabled = false;
                PRI_oTmStayDelay.Enabled = false;
                PRI_oTmUnPop.Enabled = false;
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            PRI_oTmPop = new Timer(components);
            PRI_oTmStayDelay = new Timer(components);
            PRI_oTmUnPop = new Timer(components);
            PRI_oTxtMessage = new RichTextBox();
            SuspendLayout();

            PRI_oTmPop.Interval = 1;
            PRI_oTmPop.Tick += TmPopTick;
            PRI_oTmStayDelay.Interval = 10;
            PRI_oTmStayDelay.Tick += TmStayDelayTick;
            PRI_oTmUnPop.Interval = 1;
            PRI_oTmUnPop.Tick += TmUnPopTick;

            PRI_oTxtMessage.BackColor = Color.MistyRose;
            PRI_oTxtMessage.BorderStyle = BorderStyle.None;
            PRI_oTxtMessage.Dock = DockStyle.Fill;
            PRI_oTxtMessage.ReadOnly = true;
            PRI_oTxtMessage.TabStop = false;

            BackColor = SystemColors.Control;
            ClientSize = new Size(213, 105);
            Controls.Add(PRI_oTxtMessage);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RMSWarning";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "RMS Warning";
            VisibleChanged += FrmVisibleChanged;
            ResumeLayout(false);
        }
    }
}
