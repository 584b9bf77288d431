/*
 * Stands a link label in for an editing control, showing the control's value as clickable text
 * until the user clicks it or presses Enter on it, then hiding the link and showing the control
 * for editing. The constructor stores its settings and builds the link, which switches to link
 * mode at once if the control already has text. The control's Leave event switches back to link
 * mode unless focus went to one of the extra controls, and TextChanged keeps the link text in
 * step. The extra controls are hidden and shown together with the main control, or the other way
 * round when the inverse flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class LinkedControl
    {
        public LinkLabel PRI_oLink;
        public Control PRI_oControl;
        private Control PRI_oRoot;
        private bool PRI_bPwd;
        /// <summary>
        /// Y coordinate that the link is centred on vertically.
        /// </summary>
        private double PRI_dMid;
        /// <summary>
        /// Companion controls whose visibility follows the editing control. As a params array it is
        /// empty, not null, when the caller passes none.
        /// </summary>
        private Control[] PRI_oAddl;
        private bool PRI_bAddlInverse;
        private Font PRI_oFont;
        private Image PRI_oImage;

        /// <summary>
        /// Each exception is written to the log instead of being thrown to the caller.
        /// </summary>
        public LinkedControl(Control oCtrl, Font oFont, double dMid, Image oImage, Control oRoot = null, bool bPwd = false, bool bAddlInverse = false, params Control[] oAddl)
        {
            try
            {
                PRI_oControl = oCtrl;
                PRI_dMid = dMid;
                PRI_oFont = oFont;
                PRI_bPwd = bPwd;
                PRI_oRoot = oRoot;
                PRI_oAddl = oAddl;
                PRI_bAddlInverse = bAddlInverse;
                PRI_oImage = oImage;

                AddLinkedControl(PRI_oControl);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void AddLinkedControl(Control oControl)
        {
            try
            {

                // The link copies the control's tab index and the control moves one place later,
                // so Tab reaches the link first. For example, a control at 5 gives link 5 and
                // control 6.
                LinkLabelEx oLnk = new LinkLabelEx();
                oLnk.Font = PRI_oFont;
                oLnk.LinkBehavior = LinkBehavior.HoverUnderline;
                oLnk.ForeColor = Login.PRI_oTxtCol;
                oLnk.LinkColor = Login.PRI_oTxtCol;
                oLnk.VisitedLinkColor = Color.Red;
                oLnk.BackColor = Color.Transparent;

                // Without an image the link gets a fixed size taken from the control, widened.
                // With an image it sizes itself, and right padding as wide as the image keeps the
                // text clear of the image drawn at the right edge.
                if (PRI_oImage == null)
                {
                    oLnk.AutoSize = false;
                    oLnk.Size = new Size(oControl.Size.Width + 38, oControl.Size.Height);
                }
                else
                {
                    oLnk.AutoSize = true;
                    oLnk.Image = PRI_oImage;
                    oLnk.ImageAlign = ContentAlignment.MiddleRight;
                    oLnk.Padding = new Padding(0, 0, PRI_oImage.Width, 0);
                }

                oLnk.TabIndex = oControl.TabIndex;
                oControl.TabIndex++;
                oLnk.TabStop = true;
                oLnk.ShowFocusRect = true;
                oLnk.TextAlign = ContentAlignment.MiddleLeft;

                oLnk.OnEnterKey += oLnk_OnEnterKey;
                oLnk.MouseDown += oLnk_MouseDown;
                oLnk.MouseEnter += oLnk_MouseEnter;
                oLnk.MouseLeave += oLnk_MouseLeave;
                oControl.Leave += oControl_Leave;
                oControl.TextChanged += oControl_TextChanged;

                ChangeStyle();

                // The link is placed in the parent of the root control when one is given,
                // otherwise in the control's own parent, aligned with that control's left edge. It
                // is centred on PRI_dMid: a mid of 100 and a height of 20 give a top of 90.
                if (PRI_oRoot != null)
                {
                    PRI_oRoot.Parent.Controls.Add(oLnk);
                    oLnk.Location = new Point(PRI_oRoot.Location.X, (int)Math.Round(PRI_dMid - (oLnk.Height / 2d)));
                }
                else
                {
                    oControl.Parent.Controls.Add(oLnk);
                    oLnk.Location = new Point(oControl.Location.X, (int)Math.Round(PRI_dMid - (oLnk.Height / 2d)));
                }

                // Small vertical nudges by control type: ComboBox +2, password TextBox +1, plain
                // TextBox 0, any other control +2. A PasswordChar of '\0' means no masking.
                if (oControl is ComboBox)
                    oLnk.Top += 2;
                else if (oControl is TextBox)
                {
                    if (((TextBox)oControl).PasswordChar != '\0')
                        oLnk.Top += 1;
                }
                else
                    oLnk.Top += 2;

                PRI_oLink = oLnk;

                EnableLink();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oLnk_Enter(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oControl.Leave -= oControl_Leave;

                PRI_oLink.Enter -= oLnk_Enter;

                EnableControl(true);

                PRI_oLink.Enter += oLnk_Enter;
                PRI_oControl.Leave += oControl_Leave;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void ChangeStyle()
        {
            try
            {
                // Styling applies only when the main control is a TextBox. A Fixed3D border
                // becomes FixedSingle and the back colour becomes grey. Extra controls get the
                // same style only when they are not inverse.
                Color oColor = System.Drawing.Color.FromArgb(107, 107, 107);

                if (PRI_oControl is TextBox oTb)
                {
                    if (oTb.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
                        oTb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

                    oTb.BackColor = oColor;
                    oTb.ForeColor = Login.PRI_oTxtCol;

                    if (!PRI_bAddlInverse)
                    {
                        for (int i = 0; i < PRI_oAddl.Length; i++)
                        {
                            if (PRI_oAddl[i] is TextBox oAddlTb)
                            {
                                if (oAddlTb.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
                                    oAddlTb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                            }

                            PRI_oAddl[i].BackColor = oColor;
                            PRI_oAddl[i].ForeColor = Login.PRI_oTxtCol;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Text is mirrored only while the link is showing. If the value becomes empty, the control
        /// is shown again without taking focus, so no blank link is left in its place.
        /// </summary>
        private void oControl_TextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oLink.Visible)
                {
                    UpdateText();

                    if (PRI_oLink.Text.Length == 0)
                        EnableControl(false);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Together with MouseEnter, this keeps the link underlined for as long as the pointer is
        /// over it.
        /// </summary>
        private void oLnk_MouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                ((LinkLabel)oSender).LinkBehavior = LinkBehavior.HoverUnderline;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oLnk_MouseEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                ((LinkLabel)oSender).LinkBehavior = LinkBehavior.AlwaysUnderline;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oLnk_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnableControl(true);

                // if user clicks the dropdown panel of the combobox, it will popup only after a mouseup event -> causes an unwanted down & up effect
                // this is to make it popup on mousedown only
                if (((Control)oSender).Width - 16 is int iDropdown && oArgs.X > iDropdown)
                {
                    if (PRI_oControl is ComboBox oCbo)
                        PRI_oControl.BeginInvoke(new Action(() => { oCbo.DroppedDown = true; }));
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oLnk_OnEnterKey(object oSender, EventArgs oArgs)
        {
            try
            {
                EnableControl(true);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Returns false while focus is on one of the extra controls, so moving from the main
        /// control to a companion stays in edit mode. After an exception it returns true.
        /// </summary>
        private bool CanLeaveEdit()
        {
            try
            {
                if (PRI_oAddl != null)
                    foreach (Control oCtrl in PRI_oAddl)
                        if (oCtrl.Focused)
                            return false;

                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        private void oControl_Leave(object oSender, EventArgs oArgs)
        {
            try
            {
                if (CanLeaveEdit())
                    EnableLink();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void UpdateText()
        {
            try
            {
                // Passwords show one bullet per character, so "abc" shows as "●●●".
                if (PRI_bPwd)
                    PRI_oLink.Text = new string('●', PRI_oControl.Text.Length);
                else
                    PRI_oLink.Text = PRI_oControl.Text;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Nothing changes when the text is empty, so an empty control stays visible and editable.
        /// </summary>
        private void EnableLink()
        {
            try
            {
                UpdateText();

                if (PRI_oLink.Text.Length > 0)
                {
                    PRI_oLink.Visible = true;
                    PRI_oLink.LinkColor = Login.PRI_oTxtCol;

                    // Hiding a focused control can move focus and raise Leave. Detaching the
                    // handler first keeps that from calling this method again.
                    PRI_oControl.Leave -= oControl_Leave;
                    PRI_oControl.Visible = false;
                    PRI_oControl.Leave += oControl_Leave;

                    // Extras are hidden in link mode, or shown when inverse. EnableControl sets
                    // the opposite.
                    for (int i = 0; i < PRI_oAddl.Length; i++)
                        PRI_oAddl[i].Visible = PRI_bAddlInverse;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Called from the click, Enter-key and emptied-text paths. Passing false switches the view
        /// without moving focus.
        /// </summary>
        public void EnableControl(bool bGiveFocus = true)
        {
            try
            {
                PRI_oLink.Visible = false;
                PRI_oControl.Visible = true;

                for (int i = 0; i < PRI_oAddl.Length; i++)
                    PRI_oAddl[i].Visible = !PRI_bAddlInverse;

                if (bGiveFocus)
                {
                    PRI_oControl.Select();
                    PRI_oControl.Focus();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
    }
}
