/*
 * A set of small WinForms control subclasses, each changing one behaviour of its base class: how
 * it paints, extra events raised from raw window messages, or a caption glyph that toggles on
 * click. The classes share no state; each keeps its own per-instance fields. Most overrides call
 * the base handler first and wrap their work in try/catch, passing any exception to
 * AppMain.PUB_oCommonFuns.addToLog so that a failure inside a paint or input handler does not
 * propagate out of it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class TableLayoutPanelEx : TableLayoutPanel
    {
        public TableLayoutPanelEx()
        {
            // Double buffering makes the panel paint into an off-screen buffer first, which
            // reduces flicker when its cells are redrawn.
            DoubleBuffered = true;
        }
    }

    public class NoFocusCueButton : Button
    {
        /// <summary>
        /// Records the current interaction state (Flat, Normal or Pushed) as the mouse and focus
        /// handlers change it; each change is followed by a repaint.
        /// </summary>
        private ButtonState PRI_oTButtonState = ButtonState.Flat;
        /// <summary>
        /// Chooses which glyph OnPaint draws: Minimize draws "-", and every other value draws "+".
        /// </summary>
        private CaptionButton PRI_oTCapButton = CaptionButton.Minimize;

        /// <summary>
        /// Setting this replaces the glyph and calls Invalidate so the new glyph is drawn on the
        /// next paint.
        /// </summary>
        public new CaptionButton State
        {
            get { return this.PRI_oTCapButton; }
            set
            {
                this.PRI_oTCapButton = value;
                Invalidate();
            }
        }

        protected override bool ShowFocusCues
        {
            // Returning false stops the focus rectangle from being drawn even when the button has
            // keyboard focus.
            get { return false; }
        }

        protected override void OnEnter(EventArgs oArgs)
        {
            try
            {
                base.OnEnter(oArgs);
                this.PRI_oTButtonState = ButtonState.Normal;
                Invalidate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnLeave(EventArgs oArgs)
        {
            try
            {
                base.OnLeave(oArgs);
                this.PRI_oTButtonState = ButtonState.Flat;
                Invalidate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnMouseDown(MouseEventArgs oArgs)
        {
            try
            {
                base.OnMouseDown(oArgs);
                // The state is only changed and invalidated when it differs, so repeated events do
                // not trigger needless repaints.
                if (this.PRI_oTButtonState != ButtonState.Pushed)
                {
                    this.PRI_oTButtonState = ButtonState.Pushed;
                    Invalidate();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnMouseLeave(EventArgs oArgs)
        {
            try
            {
                base.OnMouseLeave(oArgs);
                if (this.PRI_oTButtonState != ButtonState.Flat)
                {
                    this.PRI_oTButtonState = ButtonState.Flat;
                    Invalidate();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnMouseMove(MouseEventArgs oArgs)
        {
            try
            {
                base.OnMouseMove(oArgs);
                // Three cases: a pointer outside the client area sets Flat; inside with the left
                // button held sets Pushed; inside with no left button sets Normal. For example,
                // pressing the button and then dragging outside makes it Flat, and dragging back
                // in makes it Pushed again.
                if (!ClientRectangle.Contains(oArgs.X, oArgs.Y))
                {
                    if (this.PRI_oTButtonState != ButtonState.Flat)
                    {
                        this.PRI_oTButtonState = ButtonState.Flat;
                        Invalidate();
                    }
                }
                else if (oArgs.Button == MouseButtons.Left)
                {
                    if (this.PRI_oTButtonState != ButtonState.Pushed)
                    {
                        this.PRI_oTButtonState = ButtonState.Pushed;
                        Invalidate();
                    }
                }
                else if (this.PRI_oTButtonState != ButtonState.Normal)
                {
                    this.PRI_oTButtonState = ButtonState.Normal;
                    Invalidate();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {
                base.OnPaint(oArgs);
                switch (this.PRI_oTCapButton)
                {
                    case CaptionButton.Minimize:
                        // The font size goes through Phoenix.ProcessConstFontSize. The negative y
                        // offset and the different x offsets (2 for "-", 0 for "+") set the
                        // position of each glyph inside the button.
                        oArgs.Graphics.DrawString("-", new Font(Font.Name, Phoenix.ProcessConstFontSize(11f), FontStyle.Bold), Brushes.Black, 2f, -4f);
                        break;
                    default:
                        oArgs.Graphics.DrawString("+", new Font(Font.Name, Phoenix.ProcessConstFontSize(11f), FontStyle.Bold), Brushes.Black, 0f, -4f);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnClick(EventArgs oArgs)
        {
            try
            {
                base.OnClick(oArgs);
                // Each click flips the glyph. Minimize becomes Restore, and any other value
                // becomes Minimize, so two clicks starting from Minimize return to Minimize.
                if (this.PRI_oTCapButton == CaptionButton.Minimize)
                {
                    this.PRI_oTCapButton = CaptionButton.Restore;
                }
                else
                {
                    this.PRI_oTCapButton = CaptionButton.Minimize;
                }
                Invalidate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }

    public class VscrollBarEx : VScrollBar
    {
        public event EventHandler OnLButtonDown;

        public event EventHandler OnLButtonUp;

        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    // 513 and 514 are the Win32 left-button-down and left-button-up messages. The
                    // matching event is raised before base.WndProc runs, so handlers see the press
                    // or release before the scroll bar handles it.
                    case 513:
                        if (this.OnLButtonDown != null)
                        {
                            this.OnLButtonDown(this, EventArgs.Empty);
                        }
                        break;
                    case 514:
                        if (this.OnLButtonUp != null)
                        {
                            this.OnLButtonUp(this, EventArgs.Empty);
                        }
                        break;
                }
                // Every message, including the two above, is still passed to the base scroll bar,
                // so its normal scrolling behaviour is kept.
                base.WndProc(ref oMsg);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }

    public class FormEx : Phoenix
    {
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    // Message 33 is the Win32 mouse-activate message; calling Activate here brings
                    // the form forward when it is clicked while inactive.
                    case 33:
                        Activate();
                        break;
                }
                base.WndProc(ref oMsg);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // After logging the exception, the message is still handed to the base form so
                // that the window keeps getting its default handling.
                base.WndProc(ref oMsg);
            }
        }
    }

    public class MenuItemEx : MenuItem
    {
        /// <summary>
        /// Holds a plain description string, since MenuItem has no AccessibleDescription of its
        /// own; nothing in this class reads the value back.
        /// </summary>
        private string PRI_sAccessibleDescription;

        public MenuItemEx() : base()
        {
        }

        public MenuItemEx(string sText) : base(sText)
        {
        }

        public MenuItemEx(string sText, EventHandler oClick) : base(sText, oClick)
        {
        }

        public string AccessibleDescription
        {
            get
            {
                return this.PRI_sAccessibleDescription;
            }
            set
            {
                this.PRI_sAccessibleDescription = value;
            }
        }
    }

    public class TextBoxRO : TextBox
    {
        public TextBoxRO()
        {
            try
            {
                // ReadOnly with no border lets the text box look like a label while its text can
                // still be selected and copied.
                this.ReadOnly = true;
                this.BorderStyle = BorderStyle.None;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }

    public class LabelAntiAlias : Label
    {
        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {
                // The rendering hint must be set before base.OnPaint, because the base draws the
                // text using the hint already on the Graphics object.
                oArgs.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                base.OnPaint(oArgs);
            }
            catch
            {
            }
        }
    }

    public class ToolStripOverride : ToolStripProfessionalRenderer
    { 
        public ToolStripOverride() 
        { 
        } 
        /// <summary>
        /// Leaving this override empty stops the professional renderer from drawing the tool strip
        /// border; all other rendering is left to the base renderer.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) 
        { 
        } 
    } 
}
