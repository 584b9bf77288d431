/*
 * A numeric entry control that wraps a NumericUpDownEx (Nm) in a user control, with a vertical
 * scroll bar serving as its up-down buttons and a text box behind it as background. Most
 * properties forward straight to Nm, while Enabled and ReadOnly are spread across the child
 * controls. Scroll-bar clicks step the value through Nm.Up or Nm.Down and raise OnUpDownClick when
 * that call returns true. Return is caught in ProcessCmdKey and raised as OnEnterPressed.
 * Exceptions in the handlers and setup code are logged through addToLog, not rethrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{ 
	public class Numeric : System.Windows.Forms.UserControl
	{
		public NumericUpDownEx Nm;
		private System.Windows.Forms.TextBox PRI_oTxtBG;
		private System.Windows.Forms.VScrollBar PRI_oScUpDown;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ContextMenu PRI_oMnmHide;

		public int DecimalPlaces
		{
			get
			{
				return (int)Nm.DecimalPlaces;
			}
			set
			{
				Nm.DecimalPlaces = value;
			}
		}
		public bool FormatText
		{
			get
			{
				return Nm.FormatText;
			}
			set
			{
				Nm.FormatText = value;
			}
		}
		public string FormatString
		{
			get
			{
				return Nm.FormatString;
			}
			set
			{
				Nm.FormatString = value;
			}
		}
		public Numeric()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			
				// Hook up the up-down buttons.
				AccessibleDefaultActionDescription = "";
				Nm.UpDown = PRI_oScUpDown;
				Nm.MouseLeave += new EventHandler(NmMoveLeave);
				Nm.GotFocus += new EventHandler(NmGotFocus);
				Nm.MouseUp += new MouseEventHandler(NmMouseUp);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Selection is applied on mouse release as well as on focus, so a click that puts the
		/// caret in the text still ends with all text selected.
		/// </summary>
		private void NmMouseUp(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if(PRI_bSelectAllOnEnter)
				{
					SelectAllText();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void NmGotFocus(object oSender, EventArgs oArgs)
		{
			try
			{
				if(PRI_bSelectAllOnEnter)
				{
					SelectAllText();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so Nm exists before its Minimum is set.
		/// </summary>
		public Numeric(decimal mMin) : this()
		{
			try
			{
				Nm.Minimum = mMin;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private bool PRI_bHandleMouseEnter;
		public bool HandleMouseEnter
		{
			get
			{
				return PRI_bHandleMouseEnter;
			}
			set
			{
				PRI_bHandleMouseEnter=value;
			}
		}

		/// <summary>
		/// Increment is set before the zero-decimals branch, so it takes effect whether or not
		/// Value is truncated.
		/// </summary>
		public void SetDecimals(int iDecimals, decimal mIncrement)
		{
			try
			{
				Nm.DecimalPlaces = iDecimals;
				Nm.Increment = mIncrement;
				if(iDecimals == 0)
				{
					// The int cast truncates toward zero, so 12.7 becomes 12 and -0.5 becomes 0.
					// The designer maximum of 1,000,000,000 fits in an int.
					Nm.Value = (int)Nm.Value;
					Nm.Increment = mIncrement;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Walks Nm's child controls and selects the text of each TextBox found. If Nm has no
		/// TextBox child, nothing happens.
		/// </summary>
		public void SelectAllText()
		{
			try
			{
				foreach(Control oControl in Nm.Controls)
				{
					TextBox txt = oControl as TextBox;
					if(txt != null)
					{
						txt.SelectAll();
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private bool PRI_bFocusOnUpDown;
		public bool FocusOnUpDown
		{
			set
			{
				PRI_bFocusOnUpDown = value;
			}
			get
			{
				return PRI_bFocusOnUpDown;
			}
		}

		private bool PRI_bSelectAllOnEnter;
		public bool SelectAllOnEnter
		{
			set
			{
				PRI_bSelectAllOnEnter = value;
			}
			get
			{
				return PRI_bSelectAllOnEnter;
			}
		}

		public event KeyEventHandler OnEnterPressed;
		public event EventHandler OnUpDownClick;
		
		/// <summary>
		/// The getter reads only the background box. The setter also clears TabStop, so a disabled
		/// control is skipped when tabbing.
		/// </summary>
		public new bool Enabled
		{
			get
			{
				return PRI_oTxtBG.Enabled;
			}
			set
			{
				PRI_oTxtBG.Enabled=value;
				Nm.Enabled=value;
				PRI_oScUpDown.Enabled=value;
				TabStop=value;
			}
		}
		
		/// <summary>
		/// The getter reports Nm alone, even though the setter also changes the background box.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				Nm.ReadOnly = value;
				PRI_oTxtBG.ReadOnly=value;
			}
			get
			{
				return Nm.ReadOnly;
			}
		}

		public void UpdateText()
		{
			try
			{
				Nm.Text=Nm.Value.ToString();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public bool IsEmpty()
		{
			return MainFrame.IsEmpty(Nm.Text);
		}

		public new string Text
		{
			get
			{
				// With two places, 5 is returned as "5.00". With zero places, no decimals are
				// shown. Any other count uses the default decimal formatting.
				if(Nm.DecimalPlaces == 2)
				{
					return Nm.Value.ToString("0.00");
				}
				else if(Nm.DecimalPlaces == 0)
				{
					return Nm.Value.ToString("0");
				}
				return Nm.Value.ToString();
			}
			set
			{
				// Text that MainFrame.IsEmpty reports as empty is ignored, so Nm keeps its
				// previous text.
				if(!MainFrame.IsEmpty(value))
				{	
					Nm.Text = value;
				}
			}
		}
		public string DefaultValue
		{
			get
			{
				if(Nm.DecimalPlaces == 2)
				{
					return 0.ToString("0.00");
				}
				return 0.ToString();
			}
		}
		public decimal Value
		{
			get
			{
				return Nm.Value;
			}
			set
			{
				Nm.Value = value;
			}
		}

		/// <summary>
		/// Handler removal and Nm disposal sit in their own try with an empty catch, so a failure
		/// there still lets base.Dispose run. The outer catch also calls base.Dispose after
		/// logging.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				try
				{
					Nm.MouseLeave -= new EventHandler(NmMoveLeave);
					Nm.GotFocus -= new EventHandler(NmGotFocus);
					Nm.MouseUp -= new MouseEventHandler(NmMouseUp);
					Nm.Dispose();
				}
				catch
				{
				}
				OnEnterPressed = null;
				if(bDisposing)
				{
					if(components != null)
						components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				base.Dispose(bDisposing);
			}
		}
   
		private void UpDownScroll(object oSender, ScrollEventArgs oArgs)
		{
			try
			{
				// The background box's Enabled flag mirrors the Enabled property, so scrolling
				// does nothing while the control is disabled.
				if(!PRI_oTxtBG.Enabled)
					return;				

				// On a vertical scroll bar the top arrow raises SmallDecrement, so the top arrow
				// maps to Nm.Up and the bottom arrow to Nm.Down.
				if(oArgs.Type == ScrollEventType.SmallDecrement)
				{
					if(Nm.Up() && OnUpDownClick != null)
					{
						OnUpDownClick(this, EventArgs.Empty);
					}
					// When FocusOnUpDown is set, clicking the arrows moves focus into Nm.
					if(PRI_bFocusOnUpDown && !Nm.Focused)
					{
						Nm.Select();
						Nm.Focus();
					}
				}
				else if(oArgs.Type == ScrollEventType.SmallIncrement)
				{
					if(Nm.Down() && OnUpDownClick != null)
					{
						OnUpDownClick(this, EventArgs.Empty);
					}
					if(PRI_bFocusOnUpDown && !Nm.Focused)
					{
						Nm.Select();
						Nm.Focus();
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Numeric));
			this.PRI_oScUpDown = new System.Windows.Forms.VScrollBar();
			this.PRI_oMnmHide = new System.Windows.Forms.ContextMenu();
			this.Nm = new com.welteno.gallero.NumericUpDownEx();
			this.PRI_oTxtBG = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.Nm)).BeginInit();
			this.SuspendLayout();
			// 
			// PRI_oScUpDown
			// 
			resources.ApplyResources(this.PRI_oScUpDown, "PRI_oScUpDown");
			this.PRI_oScUpDown.ContextMenu = this.PRI_oMnmHide;
			this.PRI_oScUpDown.Name = "PRI_oScUpDown";
			this.PRI_oScUpDown.Scroll += new System.Windows.Forms.ScrollEventHandler(this.UpDownScroll);
			// 
			// Nm
			// 
			resources.ApplyResources(this.Nm, "Nm");
			this.Nm.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Nm.FormatString = null;
			this.Nm.FormatText = false;
			this.Nm.FormatWhenNonEmpty = false;
			this.Nm.MapPlusMinus = false;
			this.Nm.Maximum = new decimal(new int[] {
			1000000000,
			0,
			0,
			0});
			this.Nm.Name = "Nm";
			// 
			// PRI_oTxtBG
			// 
			resources.ApplyResources(this.PRI_oTxtBG, "PRI_oTxtBG");
			this.PRI_oTxtBG.Name = "PRI_oTxtBG";
			this.PRI_oTxtBG.TabStop = false;
			this.PRI_oTxtBG.Enter += new System.EventHandler(this.TxtBGEnter);
			// 
			// Numeric
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.Nm);
			this.Controls.Add(this.PRI_oScUpDown);
			this.Controls.Add(this.PRI_oTxtBG);
			resources.ApplyResources(this, "$this");
			this.Name = "Numeric";
			this.Resize += new System.EventHandler(this.NumericResize);
			((System.ComponentModel.ISupportInitialize)(this.Nm)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	
		private void NumericResize(object oSender, EventArgs oArgs)
		{
			
		}

		private void NmMouseEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				Form oForm = (Form)Nm.FindForm();
				if((oForm==Form.ActiveForm) ||
					(oForm==AppMain.PUB_oMainFrame.ActiveMdiChild))
				{
					Nm.Focus();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

	   	/// <summary>
	   	/// Runs only when HandleMouseEnter is set, and leaves focus alone while any inner text box
	   	/// has a selection. A form hosted inside another control is swapped for its parent form.
	   	/// Focus is then cleared only if that form is the active form or the main frame's active
	   	/// MDI child.
	   	/// </summary>
	   	private void NmMoveLeave(object oSender, EventArgs oArgs)
		{
			try
			{
				if (!PRI_bHandleMouseEnter) return;

				foreach(Control oControl in Nm.Controls)
				{
					TextBox txt = oControl as TextBox;
					if(txt != null && txt.SelectionLength > 0)
					{
						return;
					}
				}
				Form oForm = Nm.FindForm();
				if(oForm != null && oForm.Parent != null)
				{
					Form oParentForm = oForm.Parent.FindForm();
					if(oParentForm != null)
					{
						oForm = oParentForm;
					}
				}
				if((oForm == Form.ActiveForm) ||
					(oForm == AppMain.PUB_oMainFrame.ActiveMdiChild))
				{
					oForm.ActiveControl = null;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The background box is not a tab stop, but clicking it moves focus to Nm.
		/// </summary>
		private void TxtBGEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				Nm.Focus();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Key data includes modifiers, so only a plain Return matches, not Shift+Return. Returning
		/// true marks the key as handled even when nobody subscribes, so it goes no further up the
		/// form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
			try
			{
				if(oKeyData == Keys.Return) 
				{
					if(OnEnterPressed != null)
					{
						OnEnterPressed(this, new KeyEventArgs(oKeyData));
					}
					return true;
				}
				return base.ProcessCmdKey (ref oMsg, oKeyData);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return base.ProcessCmdKey (ref oMsg, oKeyData);
			}
		}
	}
}
