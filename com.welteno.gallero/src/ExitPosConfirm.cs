/*
 * Asks the user to confirm pulling orders, with or without exiting the position, for one account
 * key and token. The static Show builds the popup, attaches it to the caller's top form, centres
 * it on that screen and shows it modelessly. The constructor stores the key, token, exit flag and
 * a window name; BnOkClick then passes them to CommonRRStub and closes.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{

	/// <summary>
	/// A form used to confirm the pull exit position action.
	/// </summary>	
	[Serializable()]
  public class ExitPosConfirm : Popup
  {
    private string PRI_sAccKey;
    private string PRI_sToken;
    /// <summary>
    /// True selects PullOrdersAndExitPosition on confirm, false selects PullOrders.
    /// </summary>
    private bool PRI_bExit;
    private System.Windows.Forms.Button PRI_oBnCancel;
    private System.Windows.Forms.Button PRI_oBnOk;
    private System.Windows.Forms.Label PRI_oTxtMessage;

    private System.ComponentModel.IComponent components;

    private string PRI_sWindowName;

    public ExitPosConfirm(string sAccKey, string sToken, string sDisplayToken, string sWindowName, bool bExit, string sMessage)
		{
			try
			{
				InitializeComponent();
        IconForm.SetIcon(this);
 
        if (bExit == true)
        {
          this.Text = "Pull & Exit ";
        }
        else
        {
          this.Text = "Pull ";
        }
				
        PRI_oTxtMessage.Text = sMessage;
        
        PRI_sAccKey = sAccKey;
        PRI_sToken = sToken;
        PRI_bExit = bExit;

        // Trim drops the title's trailing space. For example, sWindowName "Orders" with bExit true
        // gives "Orders, Confirm Pull & Exit".
        PRI_sWindowName = sWindowName + ", Confirm " + this.Text.Trim();

        PRI_oQuestion = AppMain.GetQuestionIcon();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
    }

    
    public static void Show(System.Windows.Forms.Form oCalled, string sAccKey, string sToken, string sDisplayToken, string sWindowName, bool bExit, string sMessage)
    {
      try
      {
        ExitPosConfirm oOrdCancel = new ExitPosConfirm(sAccKey, sToken, sDisplayToken, sWindowName, bExit, sMessage);

        // A control inside a parent form is replaced by that form, which then becomes the owner
        // and positioning reference.
        if (oCalled.ParentForm != null)
        {
          oCalled = oCalled.ParentForm;
        }

        AppMain.CenterScreen(Screen.FromControl(oCalled), oOrdCancel);

        // Shown modelessly with an owner, so the caller keeps running and the popup stays above
        // its owner.
        oOrdCancel.Show(oCalled);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }


		protected override void Dispose(bool bDisposing )
		{
			try
			{
        if (bDisposing && components != null) 
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.PRI_oBnCancel = new System.Windows.Forms.Button();
      this.PRI_oBnOk = new System.Windows.Forms.Button();
      this.PRI_oTxtMessage = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // PRI_oBnCancel
      // 
      this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oBnCancel.Location = new System.Drawing.Point(156, 68);
      this.PRI_oBnCancel.Name = "PRI_oBnCancel";
      this.PRI_oBnCancel.Size = new System.Drawing.Size(70, 22);
      this.PRI_oBnCancel.TabIndex = 1;
      this.PRI_oBnCancel.Text = "&Cancel";
      this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
      // 
      // PRI_oBnOk
      // 
      this.PRI_oBnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oBnOk.Location = new System.Drawing.Point(82, 68);
      this.PRI_oBnOk.Name = "PRI_oBnOk";
      this.PRI_oBnOk.Size = new System.Drawing.Size(70, 22);
      this.PRI_oBnOk.TabIndex = 2;
      this.PRI_oBnOk.Text = "&Confirm";
      this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
      // 
      // PRI_oTxtMessage
      // 
      this.PRI_oTxtMessage.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oTxtMessage.Location = new System.Drawing.Point(54, 15);
      this.PRI_oTxtMessage.Name = "PRI_oTxtMessage";
      this.PRI_oTxtMessage.Size = new System.Drawing.Size(232, 48);
      this.PRI_oTxtMessage.TabIndex = 0;
      this.PRI_oTxtMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // ExitPosConfirm
      // 
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.PRI_oBnCancel;
      this.ClientSize = new System.Drawing.Size(296, 96);
      this.Controls.Add(this.PRI_oTxtMessage);
      this.Controls.Add(this.PRI_oBnCancel);
      this.Controls.Add(this.PRI_oBnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ExitPosConfirm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Welteno";
      this.ResumeLayout(false);

    }
    #endregion

		
    private System.Drawing.Bitmap PRI_oQuestion;
    protected override void OnPaint(PaintEventArgs oArgs)
		{
      try
      {
        // Draws the question image in the space left of the message, using the system question
        // icon when none was loaded.
        oArgs.Graphics.DrawImage(PRI_oQuestion == null ? System.Drawing.SystemIcons.Question.ToBitmap() : PRI_oQuestion, new Rectangle(16, 14, 32, 32));
      }
			catch{}

			base.OnPaint(oArgs);
		}


		private void BnCancelClick(object oSender, System.EventArgs oArgs)
		{
			try
      {
        Close();
      }
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
    }

    private void BnOkClick(object oSender, System.EventArgs oArgs)
    {
      try
      {
        if (PRI_bExit)
        {
          // Key and token are joined into one string, the single identifier CommonRRStub receives.
          CommonRRStub.PullOrdersAndExitPosition(PRI_sAccKey + PRI_sToken, PRI_sWindowName);
        }
        else
        {
          CommonRRStub.PullOrders(PRI_sAccKey + PRI_sToken, PRI_sWindowName);
        }

        Close();        
      }
      catch(Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
	}
}
