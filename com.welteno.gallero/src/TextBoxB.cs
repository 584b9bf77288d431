/*
 * Wraps a TextBoxEx in a user control that paints a solid red border around its client area and
 * re-insets the inner box whenever the control is resized. Text passes straight to the inner box,
 * and Txt exposes that box for further settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace com.welteno.gallero
{
    public class TextBoxB : UserControl
    {
        /// <summary>
        /// Hides the inherited Text, so code holding the control as a TextBoxB reads and writes the
        /// inner box's text.
        /// </summary>
        public string Text
        {
            get
            {
                return PRI_oTextBox.Text;
            }
            set
            {
                PRI_oTextBox.Text = value;
            }
        }


        public TextBoxEx Txt
        {
            get
            {
                return PRI_oTextBox;
            }
        }


        TextBoxEx PRI_oTextBox = new TextBoxEx();



        public TextBoxB()
        {
            PRI_oTextBox.AntiAlias  = true;
            PRI_oTextBox.IsNegative = false;
            PRI_oTextBox.IsNumber   = false;
            PRI_oTextBox.IsReal     = false;
            PRI_oTextBox.SelectAllOnEnter = true;

            this.Paint += new PaintEventHandler( TextBoxB_Paint );
            this.Resize += new EventHandler( TextBoxB_Resize );

            this.Controls.Add( PRI_oTextBox );

            this.Size = new Size( PRI_oTextBox.Width + 2, PRI_oTextBox.Height + 2 );
            PRI_oTextBox.Location = new Point( -1, -2 );
        }


        void TextBoxB_Resize( object oSender, EventArgs oArgs )
        {
            // Example: a 100x22 control gives a 97x20 box at (2,1), which keeps it inside the
            // border drawn on Paint.
            PRI_oTextBox.Size = new Size( this.Width - 3, this.Height - 2 );
            PRI_oTextBox.Location = new Point( 2, 1 );
        }


        void TextBoxB_Paint( object oSender, PaintEventArgs oArgs )
        {
            ControlPaint.DrawBorder( oArgs.Graphics, this.ClientRectangle, Color.Red, ButtonBorderStyle.Solid );
        }
    }
}
