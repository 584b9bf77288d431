/*
 * Extends the Windows Forms text box with optional numeric key filtering, a gray hint drawn while
 * the text is empty, and select-all behaviour. The IsNumber, IsReal and IsNegative flags choose
 * which regular expression OnKeyPress checks each typed character against. OnValidating later
 * parses and rewrites the whole text under the same flags, using DoubleFormat for reals. Key
 * filtering judges one keystroke at a time, so OnValidating is where leftovers such as a lone
 * minus sign are rejected. Most handlers log exceptions through AppMain instead of letting them
 * escape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;

namespace com.welteno.gallero
{
    /// <summary>
    /// This is a extended class which adds just numeric input into the textbox.
    /// </summary>
    [Serializable()]
    public class TextBoxEx : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private bool PRI_bReal;
        private bool PRI_bNumber;
        private bool PRI_bNegative;
        private bool PRI_bAntiAlias;
        /// <summary>
        /// Starts true, so text is selected on focus unless turned off; the other flags start false
        /// and the format and hint start null.
        /// </summary>
        private bool PRI_bSelectAllOnEnter = true;
        private string PRI_sFormat;
        private string PRI_sHint;

        /// <summary>
        /// Text that will be displayed when the control doesn't have the focus and is empty
        /// </summary>
        public string Hint
        {
            get { return PRI_sHint; }
            set
            {
                PRI_sHint = value;
                // Repainting lets WndProc draw the new hint at once.
                Invalidate();
            }
        }


        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // After the base handler processes message 0xf, the hint is drawn in GrayText over the
            // client area, but only when a hint is set and the text is empty.
            if (m.Msg == 0xf &&  !String.IsNullOrEmpty(PRI_sHint) && String.IsNullOrEmpty(Text))
                    using (Graphics g = CreateGraphics())
                    {
                        TextRenderer.DrawText(g, PRI_sHint, Font, ClientRectangle, 
                            SystemColors.GrayText, BackColor, TextFormatFlags.Default);                        
                    }
        }

        /// <summary>
        /// True when this text box only accepts demicals
        /// </summary>
        public bool IsReal
        {
            // Only affects key filtering and validation when IsNumber is also true.
            get { return PRI_bReal; }
            set
            {
                PRI_bReal = value;
            }
        }

        /// <summary>
        /// True when negative numbers are allowed
        /// </summary>
        public bool IsNegative
        {
            get { return PRI_bNegative; }
            set
            {
                PRI_bNegative = value;
            }
        }

        /// <summary>
        /// The ToString() string that will be used to format the number
        /// </summary>
        public string DoubleFormat
        {
            get { return PRI_sFormat; }
            set
            {
                // When null, validation writes the parsed double with the default invariant
                // ToString.
                PRI_sFormat = value;
            }
        }

        /// <summary>
        /// True when this textbox accepts just integers or reals
        /// </summary>
        public bool IsNumber
        {
            get { return PRI_bNumber; }
            set
            {
                PRI_bNumber = value;

                // Numeric mode right-aligns the text and turning it off left-aligns it, replacing
                // any TextAlign set earlier.
                if (PRI_bNumber)
                {
                    TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                }
                else
                {
                    TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                }				
            }
        }

        /// <summary>
        /// True when the text should be drawn with antialias
        /// </summary>
        public bool AntiAlias
        {
            get { return PRI_bAntiAlias; }
            set
            {
                PRI_bAntiAlias = value;
            }
        }

        /// <summary>
        /// True when text should be selected when the control gets focus
        /// </summary>
        public bool SelectAllOnEnter
        {
            get { return PRI_bSelectAllOnEnter; }
            set
            {
                PRI_bSelectAllOnEnter = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TextBoxEx()
        {
            try
            {
                // Construction failures are logged rather than thrown, so the control is still
                // created.
                InitializeComponent();
                this.AccessibleDefaultActionDescription = "";
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool bDisposing )
        {
            try
            {
                if(bDisposing)
                {
                    if( components != null )
                    {
                        components.Dispose();
                    }
                }
                // Base disposal runs on both paths, so base cleanup still happens if disposing the
                // container throws.
                base.Dispose(bDisposing);
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                base.Dispose(bDisposing);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Events
            protected override void OnKeyDown(KeyEventArgs oArgs)
            {
                try
                {
                    // Modifiers must equal Control exactly, so Ctrl+Shift+A does not select all.
                    if(oArgs.KeyCode.Equals(Keys.A) && oArgs.Modifiers.Equals(Keys.Control))
                    {				
                        SelectAll();
                    }

                    base.OnKeyDown(oArgs);
                }
                catch(Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            protected override void OnKeyPress(KeyPressEventArgs oArgs)
            {
                try
                {
                    // One branch per flag combination with IsNumber true; when IsNumber is false
                    // no character filtering happens at all.
                    if (IsReal && IsNumber && !IsNegative)
                    {
                        // Control characters such as Backspace always pass, so the user can still
                        // delete.
                        if(!char.IsControl(oArgs.KeyChar))
                        {
                            // With the whole text selected, typing '.' clears it first, so the
                            // candidate is just "." and matches.
                            if(oArgs.KeyChar == '.' && SelectionLength == Text.Length)
                            {
                                Text = string.Empty;
                            }
							
                            // The candidate is the trimmed text plus the key, whatever the caret
                            // position; setting Handled drops the key. Example: Text "3.1" plus
                            // '.' gives "3.1.", which fails, so the dot is discarded.
                            oArgs.Handled = !Regex.IsMatch(Text.Trim() + oArgs.KeyChar.ToString(), @"^\d*\.?\d*$");
                        }                    
                    }
                    else if (IsReal && IsNumber && IsNegative)
                    {
                        if(!char.IsControl(oArgs.KeyChar))
                        {
                            if ((oArgs.KeyChar == '-' || oArgs.KeyChar == '.') && SelectionLength == Text.Length)
                            {
                                Text = string.Empty;
                            }

                            // At the start of the text the candidate is the key followed by the
                            // text after the selection, which lets a minus go in front: Text "12",
                            // caret 0, '-' gives "-12", which matches. Anywhere else '-' is
                            // appended, e.g. "12-", and fails.
                            if (SelectionStart == 0)
                            {
                                oArgs.Handled = !Regex.IsMatch(oArgs.KeyChar.ToString() + Text.Substring(SelectionLength).Trim(), @"^-?\d*\.?\d*$");
                            }
                            else
                            {
                                oArgs.Handled = !Regex.IsMatch(Text.Trim() + oArgs.KeyChar.ToString(), @"^-?\d*\.?\d*$");
                            }
                        }
                    }
                    else if (!IsReal && IsNumber && IsNegative)
                    {
                        if(!char.IsControl(oArgs.KeyChar))
                        {
                            if (oArgs.KeyChar == '-' && SelectionLength == Text.Length)
                            {
                                Text = string.Empty;
                            }

                            if (SelectionStart == 0)
                            {
                                // Same caret-at-start rule as the real branch, but the pattern
                                // allows no decimal point.
                                oArgs.Handled = !Regex.IsMatch(oArgs.KeyChar.ToString() + Text.Substring(SelectionLength).Trim(), @"^[-]?\d*$");
                            }
                            else
                            {
                                oArgs.Handled = !Regex.IsMatch(Text.Trim() + oArgs.KeyChar.ToString(), @"^[-]?\d*$");
                            }
                        }
                    }
                    else if (!IsReal && IsNumber && !IsNegative)
                    {
                        if(!char.IsControl(oArgs.KeyChar))
                        {
                            // Only digits can build a matching candidate.
                            oArgs.Handled = !Regex.IsMatch(Text.Trim() + oArgs.KeyChar.ToString(), @"^\d*$");
                        }
                    }

                    // Enter and '\x0001' are suppressed in every mode, after the filtering above.
                    if(oArgs.KeyChar.Equals('\r') || oArgs.KeyChar.Equals('\x0001'))
                    {
                        oArgs.Handled = true;				
                    }

                    base.OnKeyPress(oArgs);
                }
                catch(Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            protected override void OnPaint(PaintEventArgs oArgs)
            {
                try
                {
                    if(PRI_bAntiAlias)
                    {
                        // Exceptions during painting are swallowed without logging.
                        oArgs.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                    }

                    base.OnPaint(oArgs);
                }
                catch
                {
                }
            }

            protected override void OnEnter(EventArgs oArgs)
            {
                try
                {
                    if(PRI_bSelectAllOnEnter)
                    {
                        // Selecting before the base call means Enter subscribers already see the
                        // selection.
                        this.SelectAll();
                    }
                    base.OnEnter(oArgs);
				
                }
                catch(Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            protected override void OnValidating(CancelEventArgs oArgs)
            {
                try
                {
                    // Blank or whitespace-only text skips parsing, so an empty field always
                    // validates.
                    if (Text.Trim().Length > 0)
                    {
                        if(IsNumber && IsReal)
                        {
                            try
                            {
                                if (PRI_sFormat != null)
                                {
                                    // The invariant culture makes '.' the decimal separator,
                                    // matching the key filter. Example: "1.5" with format "0.00"
                                    // becomes "1.50".
                                    Text = Convert.ToDouble(Text.Trim(), CultureInfo.InvariantCulture).ToString(PRI_sFormat, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    // Without a format, "007.50" becomes "7.5".
                                    Text = (Convert.ToDouble(Text.Trim(), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
                                }
                            }
                            catch
                            {
                                AppMain.pMessage("Please enter a valid number\nPress Del or Backspace to clear");
                                // Cancelling keeps focus in the control; "-" or "." alone pass the
                                // key filter but fail here.
                                oArgs.Cancel = true;
                            }
                        }
                        else if(IsNumber && !IsReal && !IsNegative)
                        {
                            try
                            {
                                // Parsing to ulong normalises "0042" to "42"; a value above the
                                // ulong range overflows and lands in the catch.
                                Text = (ulong.Parse(Text.Trim())).ToString();
                            }
                            catch
                            {
                                AppMain.pMessage("Please enter a valid number\nPress Del or Backspace to clear");
                                oArgs.Cancel = true;
                            }
                        }
                        else if(IsNumber && !IsReal && IsNegative)
                        {
                            try
                            {
                                // Signed integers go through long, so "-007" becomes "-7" and
                                // out-of-range values are caught below.
                                Text = (long.Parse(Text.Trim())).ToString();
                            }
                            catch
                            {
                                AppMain.pMessage("Please enter a valid number\nPress Del or Backspace to clear");
                                oArgs.Cancel = true;
                            }
                        }
                    }

                    // The base call comes after rewriting, so Validating subscribers see the
                    // normalised text and the Cancel flag.
                    base.OnValidating(oArgs);
                }
                catch(Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }
        #endregion
    }
}
