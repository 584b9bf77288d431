/*
 * Provides a compact time-range filter that switches between a read-only link label showing "from
 * ~ to" and two HH:mm pickers for editing. Clicking the label or pressing Enter on it enters edit
 * mode, and losing focus or leaving the control returns to display mode, refreshing the label text
 * and shrinking the width to fit. ToggleEditing is the single switch: it flips visibility, moves
 * focus, resizes and raises OnEdited. Enter in either picker is forwarded through OnEnterPressed,
 * and each method logs exceptions rather than throwing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.prideren.omne;
using System.Data;

namespace com.welteno.gallero
{
    public partial class TimeFilterControl : UserControl
    {
        bool PRI_bApply = false;
        /// <summary>
        /// Starts true so the constructor's ToggleEditing(false) passes the early-return check and
        /// actually hides the pickers and shows the label.
        /// </summary>
        bool PRI_bEditable = true;
        bool PRI_bAllowPrevDay = false;
        public event KeyEventHandler OnEnterPressed;
        public event Action<bool> OnEdited;

        public bool AllowPreviousDay
        {
            get { return PRI_bAllowPrevDay; }
            set { PRI_bAllowPrevDay = value; }
        }

        public bool EnableApply
        {
            get { return PRI_bApply; }
            // The setter shows or hides the button at once; after that, ToggleEditing keeps it
            // visible only while editing.
            set
            {
                PRI_bApply = value;
                PRI_oBnApply.Visible = value;
            }
        }

        public TimeFilterControl()
        {
            try
            {
                InitializeComponent();
                DoubleBuffered = true;

                PRI_oDtpFrom.Dtp.Format = DateTimePickerFormat.Custom;
                PRI_oDtpTo.Dtp.Format = DateTimePickerFormat.Custom;

                if (!AppMain.PUB_bWin8OrHigh)
                    PRI_oLblShowTime.TextAlign = ContentAlignment.TopLeft;
                else
                    PRI_oLblShowTime.TextAlign = ContentAlignment.MiddleLeft;

                // The pickers show only a 24-hour hour:minute time, so the label reads like "09:00
                // ~ 17:30".
                PRI_oDtpFrom.Dtp.CustomFormat = "HH:mm";
                PRI_oDtpTo.Dtp.CustomFormat = "HH:mm";

                // Puts the control in display mode from the start, which also fills the label text
                // and sets the initial width.
                ToggleEditing(false);

                PRI_oDtpFrom.Dtp.ValueChanged += DtpFrom_ValueChanged;

                PRI_oDtpFrom.Dtp.KeyDown += Dtp_KeyDown;
                PRI_oDtpTo.Dtp.KeyDown += Dtp_KeyDown;

                int iVAdjust = 2;
                int iHAdjust = 0;
                PRI_oDtpFrom.AdjustDelta(0, iVAdjust, -iHAdjust, -iVAdjust);
                PRI_oDtpTo.AdjustDelta(0, iVAdjust, -iHAdjust, -iVAdjust);

                // The "~" label takes the From picker's top; UpdateText later centres it
                // vertically in the control.
                PRI_oLblTo.Top = PRI_oDtpFrom.Top;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        void Dtp_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Only Enter is forwarded; every other key is handled by the picker as usual.
                if (oArgs.KeyCode == Keys.Enter)
                {
                    if (OnEnterPressed != null)
                        OnEnterPressed(this, oArgs);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        void DtpFrom_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Keeps To from going below From: setting From to 10:30 makes 10:30 on that
                // value's date the earliest To allowed.
                if (!PRI_bAllowPrevDay)
                    PRI_oDtpTo.Dtp.MinDate = PRI_oDtpFrom.Dtp.Value;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public void UpdateText()
        {
            try
            {
                // The hidden, auto-sized map label receives the same text so its measured width
                // can be copied to the display label.
                PRI_oLblShowTime.Text = PRI_oDtpFrom.Dtp.Text + " ~ " + PRI_oDtpTo.Dtp.Text;
                PRI_oLblMap.Text = PRI_oLblShowTime.Text;
                PRI_oLblShowTime.Width = PRI_oLblMap.Width;
                FixCenter(PRI_oLblShowTime);
                FixCenter(PRI_oLblTo);
                UpdateWidth();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void FixCenter(Label oControl)
        {
            try
            {
                // Centres vertically in the parent: parent height 24 and label height 16 give Top
                // = round(12 - 8) = 4. With no parent, nothing moves.
                if (oControl.Parent != null)
                    oControl.Top = (int)Math.Round(oControl.Parent.Height / 2d - oControl.Height / 2d);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public void UpdateWidth()
        {
            try
            {
                // The width follows the right edge of the last visible control plus 4 pixels: the
                // label in display mode, otherwise the Apply button or the To picker.
                if (!PRI_bEditable)
                    Width = PRI_oLblShowTime.Right + 4;              // 2 left padding 2 right padding
                else if (PRI_bApply)
                    Width = PRI_oBnApply.Right + 4;
                else
                    Width = PRI_oDtpTo.Right + 4;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public void ToggleEditing(bool bToggle)
        {
            try
            {
                // Repeated calls with the same state do nothing, so OnLostFocus followed by
                // OnLeave raises OnEdited only once.
                if (PRI_bEditable == bToggle)
                    return;

                PRI_bEditable = bToggle;
                PRI_oDtpFrom.Visible = bToggle;
                PRI_oDtpTo.Visible = bToggle;
                PRI_oLblTo.Visible = bToggle;
                PRI_oLblShowTime.Visible = !bToggle;

                if (PRI_bApply)
                    PRI_oBnApply.Visible = bToggle;

                // The "~" label's visibility was just set to bToggle, so focus moves to From only
                // when entering edit mode.
                if (PRI_oLblTo.Visible)
                {
                    PRI_oDtpFrom.Select();
                    PRI_oDtpFrom.Focus();
                }

                if (!bToggle)
                {
                    UpdateText();
                    Width = PRI_oLblShowTime.Right + 4;              // 2 left padding 2 right padding
                }
                else if (PRI_bApply)
                    Width = PRI_oBnApply.Right + 4;
                else
                    Width = PRI_oDtpTo.Right + 4;

                // Subscribers get the new editing state, and only after an actual change.
                if (OnEdited != null)
                    OnEdited(PRI_bEditable);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleEditing(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblEnterPressed()
        {
            try
            {
                ToggleEditing(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Losing focus leaves edit mode; OnLeave does the same, and the early return in
        /// ToggleEditing makes the second call harmless.
        /// </summary>
        protected override void OnLostFocus(EventArgs oArgs)
        {
            try
            {
                base.OnLostFocus(oArgs);
                ToggleEditing(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void OnLeave(EventArgs oArgs)
        {
            try
            {
                base.OnLeave(oArgs);
                ToggleEditing(false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void ChkSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Lays out left to right from the checkbox edge: if the checkbox ends at 58, From
                // starts at 58, then "~" and To each follow 2 pixels after the previous control.
                PRI_oDtpFrom.Left = PRI_oChkFilter.Right;
                PRI_oLblTo.Left = PRI_oDtpFrom.Right + 2;
                PRI_oDtpTo.Left = PRI_oLblTo.Right + 2;

                UpdateWidth();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
