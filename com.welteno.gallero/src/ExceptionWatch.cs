/*
 * Shows exceptions as a numbered log of messages and stack traces in a read-only rich text box.
 * Callers first create the box's handle with SetupTextBox or check it with IsTextBoxAvailable,
 * because UpdateException drops entries until the handle exists. The running count and the last
 * message-plus-trace are shared between UpdateException and Clear, and the count decides both the
 * numbering and when the Clear and Copy links appear. Closing only hides the form, so one instance
 * can keep collecting entries.
 */
using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
  /// <summary>A form that is used to show the various exceptions that occur in the core data part.</summary>
  [Serializable()]
  public class ExceptionWatch : KeyForm
  {
    /// <summary>
    /// Number given to the next entry; 1 means the box is empty, and Clear resets it to 1.
    /// </summary>
    private int PRI_iCount = 1;
    /// <summary>
    /// Message plus stack trace of the latest entry, compared by UpdateException to report repeats.
    /// </summary>
    private string PRI_sLastException = string.Empty;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel PRI_oPnlControls;
    private System.Windows.Forms.RichTextBox PRI_oTxtStackTrace;
    private System.Windows.Forms.LinkLabel PRI_oLblClear;
    private System.Windows.Forms.LinkLabel PRI_oLblCopy;
    private System.Windows.Forms.LinkLabel PRI_oLblClose;

    public ExceptionWatch()
    {
      try
      {
        InitializeComponent();
        IconForm.SetIcon(this);
      }
      catch { }
    }

    protected override void OnSelectLanguage()
    {
      try
      {
        Phoenix.LocalizeControl2(this.PRI_oLblClose, true, false);
        Phoenix.LocalizeControl2(this.PRI_oLblClear, true, false);
        Phoenix.LocalizeControl2(this.PRI_oLblCopy, true, false);

        base.OnSelectLanguage();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    protected override void Dispose(bool bDisposing)
    {
      try
      {
        if (bDisposing && components != null)
        {
          components.Dispose();
        }
        base.Dispose(bDisposing);
      }
      catch { base.Dispose(bDisposing); }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.PRI_oPnlControls = new System.Windows.Forms.Panel();
      this.PRI_oLblCopy = new System.Windows.Forms.LinkLabel();
      this.PRI_oLblClose = new System.Windows.Forms.LinkLabel();
      this.PRI_oLblClear = new System.Windows.Forms.LinkLabel();
      this.PRI_oTxtStackTrace = new System.Windows.Forms.RichTextBox();
      this.PRI_oPnlControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oPnlControls
      // 
      this.PRI_oPnlControls.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oPnlControls.Controls.Add(this.PRI_oLblCopy);
      this.PRI_oPnlControls.Controls.Add(this.PRI_oLblClose);
      this.PRI_oPnlControls.Controls.Add(this.PRI_oLblClear);
      this.PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 280);
      this.PRI_oPnlControls.Name = "PRI_oPnlControls";
      this.PRI_oPnlControls.Size = new System.Drawing.Size(452, 18);
      this.PRI_oPnlControls.TabIndex = 24;
      // 
      // PRI_oLblCopy
      // 
      this.PRI_oLblCopy.AutoSize = true;
      this.PRI_oLblCopy.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblCopy.Location = new System.Drawing.Point(41, 2);
      this.PRI_oLblCopy.Name = "PRI_oLblCopy";
      this.PRI_oLblCopy.Size = new System.Drawing.Size(33, 16);
      this.PRI_oLblCopy.TabIndex = 2;
      this.PRI_oLblCopy.TabStop = true;
      this.PRI_oLblCopy.Text = "Copy";
      this.PRI_oLblCopy.Visible = false;
      this.PRI_oLblCopy.LinkClicked += LblCopyClick;
      // 
      // PRI_oLblClose
      // 
      this.PRI_oLblClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.PRI_oLblClose.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblClose.Location = new System.Drawing.Point(418, 2);
      this.PRI_oLblClose.Name = "PRI_oLblClose";
      this.PRI_oLblClose.Size = new System.Drawing.Size(34, 14);
      this.PRI_oLblClose.TabIndex = 1;
      this.PRI_oLblClose.TabStop = true;
      this.PRI_oLblClose.Text = "Close";
      this.PRI_oLblClose.Visible = false;
      this.PRI_oLblClose.LinkClicked += BnCloseClick;
      // 
      // PRI_oLblClear
      // 
      this.PRI_oLblClear.AutoSize = true;
      this.PRI_oLblClear.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblClear.Location = new System.Drawing.Point(2, 2);
      this.PRI_oLblClear.Name = "PRI_oLblClear";
      this.PRI_oLblClear.Size = new System.Drawing.Size(34, 16);
      this.PRI_oLblClear.TabIndex = 0;
      this.PRI_oLblClear.TabStop = true;
      this.PRI_oLblClear.Text = "Clear";
      this.PRI_oLblClear.Visible = false;
      this.PRI_oLblClear.LinkClicked += LblClearClicked;
      // 
      // PRI_oTxtStackTrace
      // 
      this.PRI_oTxtStackTrace.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.PRI_oTxtStackTrace.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtStackTrace.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oTxtStackTrace.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oTxtStackTrace.HideSelection = false;
      this.PRI_oTxtStackTrace.Location = new System.Drawing.Point(0, 0);
      this.PRI_oTxtStackTrace.Name = "PRI_oTxtStackTrace";
      this.PRI_oTxtStackTrace.ReadOnly = true;
      this.PRI_oTxtStackTrace.Size = new System.Drawing.Size(452, 280);
      this.PRI_oTxtStackTrace.TabIndex = 26;
      this.PRI_oTxtStackTrace.Text = "";
      // 
      // ExceptionWatch
      // 
      this.CancelButton = this.PRI_oLblClose;
      this.ClientSize = new System.Drawing.Size(452, 298);
      this.Controls.Add(this.PRI_oTxtStackTrace);
      this.Controls.Add(this.PRI_oPnlControls);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ExceptionWatch";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Exception Watch";
      this.Closing += FrmClosing;
      this.PRI_oPnlControls.ResumeLayout(false);
      this.PRI_oPnlControls.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    public void SetupTextBox()
    {
      try
      {
        // Reading Handle makes WinForms create the native window, which UpdateException checks
        // for.
        System.IntPtr handle;

        handle = this.PRI_oTxtStackTrace.Handle;
      }
      catch { }
    }
    
    public bool IsTextBoxAvailable()
    {
      try
      {
        return this.PRI_oTxtStackTrace.IsHandleCreated;
      }
      catch { }

      return false;
    }

    /// <summary>
    /// Returns false when the handle is missing, on an exception, or when the entry repeats the
    /// previous one, though a repeat is still appended.
    /// </summary>
    public bool UpdateException(Exception oEx)
    {
      try
      {
        if (! this.PRI_oTxtStackTrace.IsHandleCreated)
        {
          return false;
        }

        string oMsg;

        // A non-null HelpLink is shown in place of Message.
        if (oEx.HelpLink != null)
        {
          oMsg = oEx.HelpLink;
        }
        else
        {
          oMsg = oEx.Message;
        }

        // The first entry after construction or Clear brings back the links that LblClearClicked
        // hides.
        if (PRI_iCount == 1)
        {
          this.PRI_oLblClear.Visible = true;
          this.PRI_oLblCopy.Visible = true;
        }

        this.PRI_oTxtStackTrace.SuspendLayout();

        // The count is not reset here, so once it passes 500 every call replaces the text with
        // "..." before appending, leaving only the newest entry. For example, entry 501 shows as
        // "...\n\n501. msg".
        if (PRI_iCount > 500) // to save memory
        {
          this.PRI_oTxtStackTrace.Text = "...";

          this.PRI_sLastException = string.Empty;
        }

        // Entries after the first are separated by a blank line.
        if (PRI_iCount > 1)
        {
          this.PRI_oTxtStackTrace.AppendText("\n\n" + PRI_iCount.ToString() + ". " + oMsg + "\n" + oEx.StackTrace);
        }
        else
        {
          this.PRI_oTxtStackTrace.AppendText(this.PRI_iCount.ToString() + ". " + oMsg + "\n" + oEx.StackTrace);
        }

        // Moves the caret to the end so the box scrolls to the newest entry.
        PRI_oTxtStackTrace.SelectionStart = this.PRI_oTxtStackTrace.Text.Length;
        PRI_oTxtStackTrace.ScrollToCaret();

        this.PRI_oTxtStackTrace.ResumeLayout();

        PRI_iCount++;

        if (PRI_sLastException == oMsg + oEx.StackTrace)
        {
          PRI_sLastException = oMsg + oEx.StackTrace;

          return false;
        }

        PRI_sLastException = oMsg + oEx.StackTrace;        
      }
      catch 
      {
        return false;
      }

      return true;
    }

    private void BnCloseClick(object oSender, System.Windows.Forms.LinkLabelLinkClickedEventArgs oArgs)
    {
      try
      {
        this.Hide();
      }
      catch { }
    }
    
    public void Clear()
    {
      try
      {
        // The links stay as they are; LblClearClicked hides them itself.
        this.PRI_oTxtStackTrace.Text = string.Empty;
        this.PRI_sLastException = string.Empty;
        this.PRI_iCount = 1;
      }
      catch { }
    }

    private void LblClearClicked(object oSender, System.Windows.Forms.LinkLabelLinkClickedEventArgs oArgs)
    {
      try
      {
        Clear();

        this.PRI_oLblClear.Visible = false;
        this.PRI_oLblCopy.Visible = false;
      }
      catch { }
    }

    private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
    {
      try
      {
        // Cancelling the close and hiding keeps the form and its log alive for later entries.
        oArgs.Cancel = true;
        this.Hide();
      }
      catch { }
    }

    private void LblCopyClick(object oSender, LinkLabelLinkClickedEventArgs oArgs)
    {
      try
      {
        // Passing true keeps the text on the clipboard after the application exits.
        System.Windows.Forms.Clipboard.SetDataObject(PRI_oTxtStackTrace.Text, true);
      }
      catch { }
    }

  }
}
