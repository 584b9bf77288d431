/*
 * Shows a caller-supplied title and text in a topmost window filled edge to edge by a rich text
 * box with a monospaced font and both scroll bars always visible. The caller constructs it with
 * the title and then passes the content through SetText. Errors in construction, text setting or
 * disposal are logged rather than thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for Notepad.
    /// </summary>
    [Serializable()]
    public class Notepad : Phoenix
    {
        private System.ComponentModel.IComponent components;
        private System.Windows.Forms.RichTextBox PRI_oTxt;

        public Notepad(string sTitle)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                this.Text = sTitle;

                // The icon comes from a resource embedded in the application assembly. If that
                // resource is absent, the stream is null, the Icon constructor throws, and the
                // catch logs the error, leaving the title already set.
                Icon = new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com." + "welteno.gallero.Resources.app_icon.ico"));
            }
            catch (Exception oAnyException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oAnyException);
            }
        }

        public void	SetText(ref string sText)
        {
            try
            {
                // Replaces the whole content. The ref parameter is only read here, so the caller's
                // string is not changed.
                PRI_oTxt.Text = sText;
            }            
            catch (Exception oAnyException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oAnyException);
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool bDisposing )
        {
            try
            {
                if( bDisposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( bDisposing );
            }
            catch (Exception oAnyException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oAnyException);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oTxt = new RichTextBox();
            this.SuspendLayout();
            // 
            // PRI_oTxt
            // 
            this.PRI_oTxt.BorderStyle = BorderStyle.None;
            this.PRI_oTxt.Dock = DockStyle.Fill;
            this.PRI_oTxt.Font  = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.PRI_oTxt.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxt.Name = "PRI_oTxt";
            this.PRI_oTxt.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            this.PRI_oTxt.Size = new System.Drawing.Size(642, 640);
            this.PRI_oTxt.TabIndex = 0;
            this.PRI_oTxt.Text = "";
            // 
            // Notepad
            // 
            this.ClientSize = new System.Drawing.Size(642, 640);
            this.Controls.Add(this.PRI_oTxt);
            this.Name = "Notepad";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
