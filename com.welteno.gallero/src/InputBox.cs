/*
 * Shows one reusable modal prompt with a caption, a description label, a text field and OK/Cancel
 * buttons. ShowInputBox gets the shared form from Instance, sets numeric mode, length limit, title
 * and texts, blocks in ShowDialog, then reads back the DialogResult and the field's text. The
 * static instance is kept between calls and is cleared only when the form is disposed. Each
 * handler logs exceptions through AppMain rather than letting them escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public class InputBox : System.Windows.Forms.Form
	{
        private TextBoxEx PRI_oTxt;
        private System.Windows.Forms.Button PRI_oBnOK;

		private System.Windows.Forms.Label PRI_oLblDesc;
		private System.Windows.Forms.Button PRI_oBnCancel;

		private System.ComponentModel.Container components = null;

		
		/// <summary>
		/// Shared form reused by every ShowInputBox call; it is null until the first Instance call
		/// and again after Dispose.
		/// </summary>
		static private InputBox PRI_oInstance = null;

        /// <summary>
        /// Turns the field's number, real and negative filters on or off together; they cannot be
        /// set separately here.
        /// </summary>
        public void SetNumericOnlyInput(bool bTrue)
        {
            try
            {
                PRI_oTxt.IsNumber   = bTrue;
                PRI_oTxt.IsReal     = bTrue;
                PRI_oTxt.IsNegative = bTrue;
            }

            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
		
		private InputBox()
		{
			try
            {
                InitializeComponent();
            }

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Creates the form on the first call and returns that same object afterwards; returns
		/// null, after logging, if construction throws.
		/// </summary>
		static public InputBox Instance()
		{
			try
			{
				if ( PRI_oInstance == null )
				{
					PRI_oInstance = new InputBox();
				}
			
				return PRI_oInstance;
			}

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return null;
			}
		}
			
		protected override void OnDeactivate(EventArgs oArgs)
		{
			try
			{
				base.OnDeactivate(oArgs);
			}

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	
			
		protected override void Dispose( bool bDisposing )
		{
			try
			{
				// Clearing the static reference makes Instance build a fresh form next time
				// instead of returning a disposed one.
				PRI_oInstance = null;
			
				if( bDisposing )
				{
					if ( components != null )
					{
						components.Dispose();
					}
				}
				
				base.Dispose( bDisposing );
			}

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);

				base.Dispose(bDisposing);
			}
		}

		private void InitializeComponent()
		{
            PRI_oLblDesc = new Label();
            PRI_oBnOK = new Button();
            PRI_oBnCancel = new Button();
            PRI_oTxt = new TextBoxEx();
            SuspendLayout();
            // 
            // PRI_oLblDesc
            // 
            PRI_oLblDesc.BackColor = Color.Transparent;
            PRI_oLblDesc.ForeColor = Color.White;
            PRI_oLblDesc.Location = new Point(16, 14);
            PRI_oLblDesc.Name = "PRI_oLblDesc";
            PRI_oLblDesc.Size = new Size(144, 34);
            PRI_oLblDesc.TabIndex = 1;
            PRI_oLblDesc.Text = "###";
            // 
            // PRI_oBnOK
            // 
            PRI_oBnOK.Location = new Point(104, 88);
            PRI_oBnOK.Name = "PRI_oBnOK";
            PRI_oBnOK.Size = new Size(56, 24);
            PRI_oBnOK.TabIndex = 2;
            PRI_oBnOK.Text = "&OK";
            PRI_oBnOK.Click += new EventHandler(BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            PRI_oBnCancel.DialogResult = DialogResult.Cancel;
            PRI_oBnCancel.Location = new Point(42, 88);
            PRI_oBnCancel.Name = "PRI_oBnCancel";
            PRI_oBnCancel.Size = new Size(56, 24);
            PRI_oBnCancel.TabIndex = 3;
            PRI_oBnCancel.Text = "&Cancel";
            PRI_oBnCancel.Click += new EventHandler(BnCancelClick);
            // 
            // PRI_oTxt
            // 
            PRI_oTxt.AcceptsReturn = true;
            PRI_oTxt.AntiAlias = false;
            PRI_oTxt.DoubleFormat = null;
            PRI_oTxt.IsNegative = false;
            PRI_oTxt.IsNumber = false;
            PRI_oTxt.IsReal = false;
            PRI_oTxt.Location = new Point(16, 56);
            PRI_oTxt.MaxLength = 8;
            PRI_oTxt.Name = "PRI_oTxt";
            PRI_oTxt.SelectAllOnEnter = true;
            PRI_oTxt.Size = new Size(144, 20);
            PRI_oTxt.TabIndex = 0;
            PRI_oTxt.KeyDown += new KeyEventHandler(TxtKeyDown);
            // 
            // InputBox
            // 
            AcceptButton = PRI_oBnOK;
            AutoScaleBaseSize = new Size(5, 13);
            BackgroundImage = global::gallero.Properties.Resources.Header_Tiled2;
            BackgroundImageLayout = ImageLayout.Stretch;
            CancelButton = PRI_oBnCancel;
            ClientSize = new Size(178, 122);
            Controls.Add(PRI_oBnCancel);
            Controls.Add(PRI_oBnOK);
            Controls.Add(PRI_oLblDesc);
            Controls.Add(PRI_oTxt);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputBox";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += new FormClosingEventHandler(FrmClosing);
            ResumeLayout(false);
            PerformLayout();

		}

        private void TxtKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Return in the field acts like the OK button: the result becomes OK and the form
                // closes.
                if (oArgs.KeyCode == Keys.Return)
                {
                    BnOKClick(oSender, oArgs);
                }
            }

            catch( Exception e )
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
		
		private void BnOKClick(object oSender, EventArgs oArgs)
		{
			try
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
			
				Close();
			}

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        /// <summary>
        /// When bIsNumeric is false, MaxLength is set to 100; when it is true, MaxLength keeps its
        /// last value, which is 8 on a newly built form. If anything throws, it returns "" with
        /// Cancel.
        /// </summary>
        static public string ShowInputBox(bool bTopMost, bool bIsNumeric, string sTitle, string sDescription, string sDefault, out System.Windows.Forms.DialogResult oResult)
        {
            try
            {
                InputBox oInputBox = InputBox.Instance();

                oInputBox.SetNumericOnlyInput(bIsNumeric);

                if (!bIsNumeric)
                {
                    oInputBox.PRI_oTxt.MaxLength = 100;
                }

                oInputBox.TopMost           = bTopMost;
                oInputBox.Text              = sTitle;
                oInputBox.PRI_oTxt.Text     = sDefault;
                oInputBox.PRI_oLblDesc.Text = sDescription;

                // Blocks until OK, Cancel, Escape or the close box ends the dialog, so the text is
                // read only after the user has finished.
                oInputBox.ShowDialog();

                oResult = oInputBox.DialogResult;

                return oInputBox.PRI_oTxt.Text;
            }

            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

                oResult = System.Windows.Forms.DialogResult.Cancel;
                return "";
            }
        }

		private void BnCancelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			
				Close();
			}

			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
        {

        }
	}
}
