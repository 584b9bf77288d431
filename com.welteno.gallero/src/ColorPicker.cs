/*
 * Runs a color chooser dialog with three sources: a Custom tab of fixed swatch panels, and Web and
 * System tabs whose owner-drawn list boxes are filled with color names at construction. Selection
 * state lives in shared fields: the outlined swatch, the current color and the color the caller
 * first supplied. OK, Enter and double clicks on a swatch or list item all read the color through
 * GetColor, which looks only at the visible tab. Apply and Cancel notify the caller through
 * OnApply, and the handler then reads the Color property. Every handler logs and swallows its own
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	/// <summary>
	/// Dialog offering three color sources: a grid of 64 swatches, named web colors and system
	/// colors. The tab that is showing decides which source GetColor reads.
	/// </summary>
	public class ColorPicker : KeyForm
	{
		/// <summary>
		/// Same shape as EventHandler. Subscribers receive this dialog as the sender and a fresh,
		/// empty EventArgs.
		/// </summary>
		public delegate void Apply(object sender, EventArgs args);

		/// <summary>
		/// Raised by Apply with the newly chosen color and by Cancel with the restored one.
		/// Handlers get the value from Color.
		/// </summary>
		public event Apply OnApply;

		/// <summary>
		/// Bottom strip that holds the OK, Cancel and Apply buttons. It is not a swatch.
		/// </summary>
		private Panel PRI_oPanel1;

		/// <summary>
		/// Panels 2 to 65 are the 64 swatches. Each one offers its own BackColor, and all of them
		/// share PnlPaint and PnlMouseDown.
		/// </summary>
		private Panel PRI_oPanel2;

		private Panel PRI_oPanel3;

		private Panel PRI_oPanel4;

		private Panel PRI_oPanel5;

		private Panel PRI_oPanel6;

		private Panel PRI_oPanel7;

		private Panel PRI_oPanel8;

		private Panel PRI_oPanel9;

		private Panel PRI_oPanel10;

		private Panel PRI_oPanel11;

		private Panel PRI_oPanel12;

		private Panel PRI_oPanel13;

		private Panel PRI_oPanel14;

		private Panel PRI_oPanel15;

		private Panel PRI_oPanel16;

		private Panel PRI_oPanel17;

		private Panel PRI_oPanel18;

		private Panel PRI_oPanel19;

		private Panel PRI_oPanel20;

		private Panel PRI_oPanel21;

		private Panel PRI_oPanel22;

		private Panel PRI_oPanel23;

		private Panel PRI_oPanel24;

		private Panel PRI_oPanel25;

		private Panel PRI_oPanel26;

		private Panel PRI_oPanel27;

		private Panel PRI_oPanel28;

		private Panel PRI_oPanel29;

		private Panel PRI_oPanel30;

		private Panel PRI_oPanel31;

		private Panel PRI_oPanel32;

		private Panel PRI_oPanel33;

		private Panel PRI_oPanel34;

		private Panel PRI_oPanel35;

		private Panel PRI_oPanel36;

		private Panel PRI_oPanel37;

		private Panel PRI_oPanel38;

		private Panel PRI_oPanel39;

		private Panel PRI_oPanel40;

		private Panel PRI_oPanel41;

		private Panel PRI_oPanel42;

		private Panel PRI_oPanel43;

		private Panel PRI_oPanel44;

		private Panel PRI_oPanel45;

		private Panel PRI_oPanel46;

		private Panel PRI_oPanel47;

		private Panel PRI_oPanel48;

		private Panel PRI_oPanel49;

		private Panel PRI_oPanel50;

		private Panel PRI_oPanel51;

		private Panel PRI_oPanel52;

		private Panel PRI_oPanel53;

		private Panel PRI_oPanel54;

		private Panel PRI_oPanel55;

		private Panel PRI_oPanel56;

		private Panel PRI_oPanel57;

		private Panel PRI_oPanel58;

		private Panel PRI_oPanel59;

		private Panel PRI_oPanel60;

		private Panel PRI_oPanel61;

		private Panel PRI_oPanel62;

		private Panel PRI_oPanel63;

		private Panel PRI_oPanel64;

		private Panel PRI_oPanel65;

		/// <summary>
		/// Swatch that carries the dotted outline and that GetColor reads on the Custom tab. It
		/// starts as the black swatch and changes on a click or through the Color setter.
		/// </summary>
		private Panel PRI_oSelectedPanel;

		private TabControl PRI_oTbColors;

		private TabPage PRI_oTbpCustom;

		private TabPage PRI_oTbpWeb;

		private TabPage PRI_oTbpSystem;

		private Button PRI_oBnOK;

		private Button PRI_oBnCancel;

		private Button PRI_oBnApply;

		private ListBox PRI_oLbWeb;

		private ListBox PRI_oLbSystem;

		private Container components;

		/// <summary>
		/// Holds the hatch brush that the constructor builds PRI_oPen from, then is reused by
		/// LbDrawItem for each item's fill and text. Reassigning the field leaves the pen as it was
		/// built.
		/// </summary>
		private Brush PRI_oBrush;

		private Pen PRI_oPen;

		/// <summary>
		/// Scratch rectangle reused by LbDrawItem and PnlPaint.
		/// </summary>
		private Rectangle PRI_oRect;

		/// <summary>
		/// Color currently chosen. It becomes Color.Empty when confirmation or Apply finds nothing
		/// selected.
		/// </summary>
		private Color PRI_oColor;

		/// <summary>
		/// Color passed in through the Color property. Cancel restores it.
		/// </summary>
		private Color PRI_oOldColor;

		/// <summary>
		/// When true, OK accepts Color.Empty as the result. Only BnOKClick reads it, so double
		/// clicks and Enter still need a color.
		/// </summary>
		private bool PRI_bIgnoreEmptyColor;

		/// <summary>
		/// A swatch match only moves the outline and does not switch tabs. Otherwise a known
		/// non-system color selects its Web entry, and a system color selects its System entry.
		/// </summary>
		public Color Color
	{
		get
		{
			return this.PRI_oColor;
		}
		set
		{
			try
			{
				this.PRI_oColor = value;
				// Both fields get the same value here, so Cancel can restore exactly what the
				// caller passed in.
				this.PRI_oOldColor = value;
				// IsCustomColor compares against PRI_oColor, so the field must be assigned before
				// this check.
				if (!this.IsCustomColor(this.PRI_oColor))
				{
					// Example: Color.Coral goes to the Web tab, SystemColors.Window goes to the
					// System tab, and FromArgb(1, 2, 3) matches no branch, so the tab and list
					// selections stay as they were.
					if (this.PRI_oColor.IsKnownColor && !this.PRI_oColor.IsSystemColor)
					{
						this.PRI_oTbColors.SelectedIndex = 1;
						this.PRI_oLbWeb.SelectedItem = this.PRI_oColor.Name;
					}
					else if (this.PRI_oColor.IsSystemColor)
					{
						this.PRI_oTbColors.SelectedIndex = 2;
						this.PRI_oLbSystem.SelectedItem = this.PRI_oColor.Name;
					}
				}
			}
			catch (Exception pri_oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(pri_oException);
			}
		}
	}

		/// <summary>
		/// Populate must run before the SelectedItem assignments below, because those match names
		/// in the filled lists.
		/// </summary>
		public ColorPicker(bool bIgnoreEmptyColor = false)
		{
			try
			{
				this.InitializeComponent();
				// With only a fore color given, the hatch background is black, so the 2 px pen
				// made from it draws a dotted frame.
				this.PRI_oBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedGrid, SystemColors.Control);
				this.PRI_oPen = new Pen(this.PRI_oBrush, 2f);
				this.Populate();
				// The black swatch starts out outlined, matching the Black entry preselected in
				// the Web list.
				this.PRI_oSelectedPanel = this.PRI_oPanel49;
				this.PRI_oPanel49.Invalidate();
				this.PRI_oLbSystem.SelectedItem = SystemColors.ControlText.Name;
				this.PRI_oLbWeb.SelectedItem = Color.Black.Name;
				this.PRI_bIgnoreEmptyColor = bIgnoreEmptyColor;
			}
			catch (Exception pri_oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(pri_oException);
			}
		}

		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// The components container is disposed only on an explicit Dispose, not during
				// finalization.
				if (bDisposing && this.components != null)
				{
					this.components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception pri_oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(pri_oException);
				// Base disposal still runs if disposing components throws.
				base.Dispose(bDisposing);
			}
		}

		/// <summary>
		/// The swatches form an 8 x 8 grid of 22 px panels on a 24 px pitch, from x 5 to 173 and y
		/// 6 to 174. The bottom two rows start white.
		/// </summary>
		private void InitializeComponent()
		{
			ColorPicker oForm = this;
			this.PRI_oTbColors = new TabControl();
			this.PRI_oTbpCustom = new TabPage();
			this.PRI_oPanel58 = new Panel();
			this.PRI_oPanel59 = new Panel();
			this.PRI_oPanel60 = new Panel();
			this.PRI_oPanel61 = new Panel();
			this.PRI_oPanel62 = new Panel();
			this.PRI_oPanel63 = new Panel();
			this.PRI_oPanel64 = new Panel();
			this.PRI_oPanel65 = new Panel();
			this.PRI_oPanel50 = new Panel();
			this.PRI_oPanel51 = new Panel();
			this.PRI_oPanel52 = new Panel();
			this.PRI_oPanel53 = new Panel();
			this.PRI_oPanel54 = new Panel();
			this.PRI_oPanel55 = new Panel();
			this.PRI_oPanel56 = new Panel();
			this.PRI_oPanel57 = new Panel();
			this.PRI_oPanel42 = new Panel();
			this.PRI_oPanel43 = new Panel();
			this.PRI_oPanel44 = new Panel();
			this.PRI_oPanel45 = new Panel();
			this.PRI_oPanel46 = new Panel();
			this.PRI_oPanel47 = new Panel();
			this.PRI_oPanel48 = new Panel();
			this.PRI_oPanel49 = new Panel();
			this.PRI_oPanel34 = new Panel();
			this.PRI_oPanel35 = new Panel();
			this.PRI_oPanel36 = new Panel();
			this.PRI_oPanel37 = new Panel();
			this.PRI_oPanel38 = new Panel();
			this.PRI_oPanel39 = new Panel();
			this.PRI_oPanel40 = new Panel();
			this.PRI_oPanel41 = new Panel();
			this.PRI_oPanel26 = new Panel();
			this.PRI_oPanel27 = new Panel();
			this.PRI_oPanel28 = new Panel();
			this.PRI_oPanel29 = new Panel();
			this.PRI_oPanel30 = new Panel();
			this.PRI_oPanel31 = new Panel();
			this.PRI_oPanel32 = new Panel();
			this.PRI_oPanel33 = new Panel();
			this.PRI_oPanel18 = new Panel();
			this.PRI_oPanel19 = new Panel();
			this.PRI_oPanel20 = new Panel();
			this.PRI_oPanel21 = new Panel();
			this.PRI_oPanel22 = new Panel();
			this.PRI_oPanel23 = new Panel();
			this.PRI_oPanel24 = new Panel();
			this.PRI_oPanel25 = new Panel();
			this.PRI_oPanel10 = new Panel();
			this.PRI_oPanel11 = new Panel();
			this.PRI_oPanel12 = new Panel();
			this.PRI_oPanel13 = new Panel();
			this.PRI_oPanel14 = new Panel();
			this.PRI_oPanel15 = new Panel();
			this.PRI_oPanel16 = new Panel();
			this.PRI_oPanel17 = new Panel();
			this.PRI_oPanel6 = new Panel();
			this.PRI_oPanel7 = new Panel();
			this.PRI_oPanel8 = new Panel();
			this.PRI_oPanel9 = new Panel();
			this.PRI_oPanel5 = new Panel();
			this.PRI_oPanel4 = new Panel();
			this.PRI_oPanel3 = new Panel();
			this.PRI_oPanel2 = new Panel();
			this.PRI_oTbpWeb = new TabPage();
			this.PRI_oLbWeb = new ListBox();
			this.PRI_oTbpSystem = new TabPage();
			this.PRI_oLbSystem = new ListBox();
			this.PRI_oPanel1 = new Panel();
			this.PRI_oBnOK = new Button();
			this.PRI_oBnCancel = new Button();
			this.PRI_oBnApply = new Button();
			this.PRI_oTbColors.SuspendLayout();
			this.PRI_oTbpCustom.SuspendLayout();
			this.PRI_oTbpWeb.SuspendLayout();
			this.PRI_oTbpSystem.SuspendLayout();
			this.PRI_oPanel1.SuspendLayout();
			base.SuspendLayout();
			this.PRI_oTbColors.Controls.Add(this.PRI_oTbpCustom);
			this.PRI_oTbColors.Controls.Add(this.PRI_oTbpWeb);
			this.PRI_oTbColors.Controls.Add(this.PRI_oTbpSystem);
			this.PRI_oTbColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oTbColors.Location = new System.Drawing.Point(0, 0);
			this.PRI_oTbColors.Name = "PRI_oTbColors";
			this.PRI_oTbColors.SelectedIndex = 0;
			this.PRI_oTbColors.Size = new System.Drawing.Size(208, 232);
			this.PRI_oTbColors.TabIndex = 0;
			this.PRI_oTbColors.KeyDown += new KeyEventHandler(oForm.LbKeyDown);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel58);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel59);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel60);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel61);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel62);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel63);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel64);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel65);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel50);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel51);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel52);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel53);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel54);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel55);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel56);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel57);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel42);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel43);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel44);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel45);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel46);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel47);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel48);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel49);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel34);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel35);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel36);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel37);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel38);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel39);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel40);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel41);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel26);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel27);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel28);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel29);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel30);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel31);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel32);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel33);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel18);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel19);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel20);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel21);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel22);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel23);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel24);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel25);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel10);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel11);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel12);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel13);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel14);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel15);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel16);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel17);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel6);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel7);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel8);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel9);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel5);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel4);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel3);
			this.PRI_oTbpCustom.Controls.Add(this.PRI_oPanel2);
			this.PRI_oTbpCustom.Location = new System.Drawing.Point(4, 25);
			this.PRI_oTbpCustom.Name = "PRI_oTbpCustom";
			this.PRI_oTbpCustom.Size = new System.Drawing.Size(200, 203);
			this.PRI_oTbpCustom.TabIndex = 0;
			this.PRI_oTbpCustom.Text = "Custom";
			this.PRI_oPanel58.BackColor = Color.White;
			this.PRI_oPanel58.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel58.Location = new System.Drawing.Point(173, 174);
			this.PRI_oPanel58.Name = "PRI_oPanel58";
			this.PRI_oPanel58.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel58.TabIndex = 63;
			this.PRI_oPanel58.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel58.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel59.BackColor = Color.White;
			this.PRI_oPanel59.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel59.Location = new System.Drawing.Point(149, 174);
			this.PRI_oPanel59.Name = "PRI_oPanel59";
			this.PRI_oPanel59.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel59.TabIndex = 62;
			this.PRI_oPanel59.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel59.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel60.BackColor = Color.White;
			this.PRI_oPanel60.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel60.Location = new System.Drawing.Point(125, 174);
			this.PRI_oPanel60.Name = "PRI_oPanel60";
			this.PRI_oPanel60.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel60.TabIndex = 61;
			this.PRI_oPanel60.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel60.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel61.BackColor = Color.White;
			this.PRI_oPanel61.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel61.Location = new System.Drawing.Point(101, 174);
			this.PRI_oPanel61.Name = "PRI_oPanel61";
			this.PRI_oPanel61.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel61.TabIndex = 60;
			this.PRI_oPanel61.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel61.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel62.BackColor = Color.White;
			this.PRI_oPanel62.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel62.Location = new System.Drawing.Point(77, 174);
			this.PRI_oPanel62.Name = "PRI_oPanel62";
			this.PRI_oPanel62.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel62.TabIndex = 59;
			this.PRI_oPanel62.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel62.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel63.BackColor = Color.White;
			this.PRI_oPanel63.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel63.Location = new System.Drawing.Point(53, 174);
			this.PRI_oPanel63.Name = "PRI_oPanel63";
			this.PRI_oPanel63.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel63.TabIndex = 58;
			this.PRI_oPanel63.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel63.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel64.BackColor = Color.White;
			this.PRI_oPanel64.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel64.Location = new System.Drawing.Point(29, 174);
			this.PRI_oPanel64.Name = "PRI_oPanel64";
			this.PRI_oPanel64.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel64.TabIndex = 57;
			this.PRI_oPanel64.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel64.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel65.BackColor = Color.White;
			this.PRI_oPanel65.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel65.Location = new System.Drawing.Point(5, 174);
			this.PRI_oPanel65.Name = "PRI_oPanel65";
			this.PRI_oPanel65.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel65.TabIndex = 56;
			this.PRI_oPanel65.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel65.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel50.BackColor = Color.White;
			this.PRI_oPanel50.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel50.Location = new System.Drawing.Point(173, 150);
			this.PRI_oPanel50.Name = "PRI_oPanel50";
			this.PRI_oPanel50.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel50.TabIndex = 55;
			this.PRI_oPanel50.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel50.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel51.BackColor = Color.White;
			this.PRI_oPanel51.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel51.Location = new System.Drawing.Point(149, 150);
			this.PRI_oPanel51.Name = "PRI_oPanel51";
			this.PRI_oPanel51.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel51.TabIndex = 54;
			this.PRI_oPanel51.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel51.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel52.BackColor = Color.White;
			this.PRI_oPanel52.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel52.Location = new System.Drawing.Point(125, 150);
			this.PRI_oPanel52.Name = "PRI_oPanel52";
			this.PRI_oPanel52.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel52.TabIndex = 53;
			this.PRI_oPanel52.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel52.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel53.BackColor = Color.White;
			this.PRI_oPanel53.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel53.Location = new System.Drawing.Point(101, 150);
			this.PRI_oPanel53.Name = "PRI_oPanel53";
			this.PRI_oPanel53.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel53.TabIndex = 52;
			this.PRI_oPanel53.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel53.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel54.BackColor = Color.White;
			this.PRI_oPanel54.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel54.Location = new System.Drawing.Point(77, 150);
			this.PRI_oPanel54.Name = "PRI_oPanel54";
			this.PRI_oPanel54.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel54.TabIndex = 51;
			this.PRI_oPanel54.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel54.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel55.BackColor = Color.White;
			this.PRI_oPanel55.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel55.Location = new System.Drawing.Point(53, 150);
			this.PRI_oPanel55.Name = "PRI_oPanel55";
			this.PRI_oPanel55.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel55.TabIndex = 50;
			this.PRI_oPanel55.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel55.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel56.BackColor = Color.White;
			this.PRI_oPanel56.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel56.Location = new System.Drawing.Point(29, 150);
			this.PRI_oPanel56.Name = "PRI_oPanel56";
			this.PRI_oPanel56.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel56.TabIndex = 49;
			this.PRI_oPanel56.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel56.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel57.BackColor = Color.White;
			this.PRI_oPanel57.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel57.Location = new System.Drawing.Point(5, 150);
			this.PRI_oPanel57.Name = "PRI_oPanel57";
			this.PRI_oPanel57.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel57.TabIndex = 48;
			this.PRI_oPanel57.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel57.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel42.BackColor = System.Drawing.Color.FromArgb(64, 0, 64);
			this.PRI_oPanel42.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel42.Location = new System.Drawing.Point(173, 126);
			this.PRI_oPanel42.Name = "PRI_oPanel42";
			this.PRI_oPanel42.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel42.TabIndex = 47;
			this.PRI_oPanel42.TabStop = true;
			this.PRI_oPanel42.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel42.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel43.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.PRI_oPanel43.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel43.Location = new System.Drawing.Point(149, 126);
			this.PRI_oPanel43.Name = "PRI_oPanel43";
			this.PRI_oPanel43.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel43.TabIndex = 46;
			this.PRI_oPanel43.TabStop = true;
			this.PRI_oPanel43.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel43.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel44.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
			this.PRI_oPanel44.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel44.Location = new System.Drawing.Point(125, 126);
			this.PRI_oPanel44.Name = "PRI_oPanel44";
			this.PRI_oPanel44.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel44.TabIndex = 45;
			this.PRI_oPanel44.TabStop = true;
			this.PRI_oPanel44.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel44.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel45.BackColor = System.Drawing.Color.FromArgb(0, 64, 0);
			this.PRI_oPanel45.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel45.Location = new System.Drawing.Point(101, 126);
			this.PRI_oPanel45.Name = "PRI_oPanel45";
			this.PRI_oPanel45.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel45.TabIndex = 44;
			this.PRI_oPanel45.TabStop = true;
			this.PRI_oPanel45.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel45.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel46.BackColor = System.Drawing.Color.FromArgb(64, 64, 0);
			this.PRI_oPanel46.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel46.Location = new System.Drawing.Point(77, 126);
			this.PRI_oPanel46.Name = "PRI_oPanel46";
			this.PRI_oPanel46.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel46.TabIndex = 43;
			this.PRI_oPanel46.TabStop = true;
			this.PRI_oPanel46.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel46.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel47.BackColor = System.Drawing.Color.FromArgb(128, 64, 64);
			this.PRI_oPanel47.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel47.Location = new System.Drawing.Point(53, 126);
			this.PRI_oPanel47.Name = "PRI_oPanel47";
			this.PRI_oPanel47.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel47.TabIndex = 42;
			this.PRI_oPanel47.TabStop = true;
			this.PRI_oPanel47.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel47.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel48.BackColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.PRI_oPanel48.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel48.Location = new System.Drawing.Point(29, 126);
			this.PRI_oPanel48.Name = "PRI_oPanel48";
			this.PRI_oPanel48.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel48.TabIndex = 41;
			this.PRI_oPanel48.TabStop = true;
			this.PRI_oPanel48.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel48.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel49.BackColor = Color.Black;
			this.PRI_oPanel49.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel49.Location = new System.Drawing.Point(5, 126);
			this.PRI_oPanel49.Name = "PRI_oPanel49";
			this.PRI_oPanel49.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel49.TabIndex = 40;
			this.PRI_oPanel49.TabStop = true;
			this.PRI_oPanel49.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel49.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel34.BackColor = Color.Purple;
			this.PRI_oPanel34.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel34.Location = new System.Drawing.Point(173, 102);
			this.PRI_oPanel34.Name = "PRI_oPanel34";
			this.PRI_oPanel34.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel34.TabIndex = 39;
			this.PRI_oPanel34.TabStop = true;
			this.PRI_oPanel34.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel34.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel35.BackColor = Color.Navy;
			this.PRI_oPanel35.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel35.Location = new System.Drawing.Point(149, 102);
			this.PRI_oPanel35.Name = "PRI_oPanel35";
			this.PRI_oPanel35.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel35.TabIndex = 38;
			this.PRI_oPanel35.TabStop = true;
			this.PRI_oPanel35.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel35.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel36.BackColor = Color.Teal;
			this.PRI_oPanel36.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel36.Location = new System.Drawing.Point(125, 102);
			this.PRI_oPanel36.Name = "PRI_oPanel36";
			this.PRI_oPanel36.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel36.TabIndex = 37;
			this.PRI_oPanel36.TabStop = true;
			this.PRI_oPanel36.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel36.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel37.BackColor = Color.Green;
			this.PRI_oPanel37.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel37.Location = new System.Drawing.Point(101, 102);
			this.PRI_oPanel37.Name = "PRI_oPanel37";
			this.PRI_oPanel37.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel37.TabIndex = 36;
			this.PRI_oPanel37.TabStop = true;
			this.PRI_oPanel37.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel37.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel38.BackColor = Color.Olive;
			this.PRI_oPanel38.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel38.Location = new System.Drawing.Point(77, 102);
			this.PRI_oPanel38.Name = "PRI_oPanel38";
			this.PRI_oPanel38.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel38.TabIndex = 35;
			this.PRI_oPanel38.TabStop = true;
			this.PRI_oPanel38.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel38.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel39.BackColor = System.Drawing.Color.FromArgb(128, 64, 0);
			this.PRI_oPanel39.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel39.Location = new System.Drawing.Point(53, 102);
			this.PRI_oPanel39.Name = "PRI_oPanel39";
			this.PRI_oPanel39.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel39.TabIndex = 34;
			this.PRI_oPanel39.TabStop = true;
			this.PRI_oPanel39.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel39.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel40.BackColor = Color.Maroon;
			this.PRI_oPanel40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel40.Location = new System.Drawing.Point(29, 102);
			this.PRI_oPanel40.Name = "PRI_oPanel40";
			this.PRI_oPanel40.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel40.TabIndex = 33;
			this.PRI_oPanel40.TabStop = true;
			this.PRI_oPanel40.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel40.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel41.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.PRI_oPanel41.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel41.Location = new System.Drawing.Point(5, 102);
			this.PRI_oPanel41.Name = "PRI_oPanel41";
			this.PRI_oPanel41.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel41.TabIndex = 32;
			this.PRI_oPanel41.TabStop = true;
			this.PRI_oPanel41.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel41.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel26.BackColor = System.Drawing.Color.FromArgb(192, 0, 192);
			this.PRI_oPanel26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel26.Location = new System.Drawing.Point(173, 78);
			this.PRI_oPanel26.Name = "PRI_oPanel26";
			this.PRI_oPanel26.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel26.TabIndex = 31;
			this.PRI_oPanel26.TabStop = true;
			this.PRI_oPanel26.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel26.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel27.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.PRI_oPanel27.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel27.Location = new System.Drawing.Point(149, 78);
			this.PRI_oPanel27.Name = "PRI_oPanel27";
			this.PRI_oPanel27.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel27.TabIndex = 30;
			this.PRI_oPanel27.TabStop = true;
			this.PRI_oPanel27.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel27.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel28.BackColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.PRI_oPanel28.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel28.Location = new System.Drawing.Point(125, 78);
			this.PRI_oPanel28.Name = "PRI_oPanel28";
			this.PRI_oPanel28.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel28.TabIndex = 29;
			this.PRI_oPanel28.TabStop = true;
			this.PRI_oPanel28.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel28.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel29.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.PRI_oPanel29.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel29.Location = new System.Drawing.Point(101, 78);
			this.PRI_oPanel29.Name = "PRI_oPanel29";
			this.PRI_oPanel29.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel29.TabIndex = 28;
			this.PRI_oPanel29.TabStop = true;
			this.PRI_oPanel29.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel29.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel30.BackColor = System.Drawing.Color.FromArgb(192, 192, 0);
			this.PRI_oPanel30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel30.Location = new System.Drawing.Point(77, 78);
			this.PRI_oPanel30.Name = "PRI_oPanel30";
			this.PRI_oPanel30.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel30.TabIndex = 27;
			this.PRI_oPanel30.TabStop = true;
			this.PRI_oPanel30.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel30.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel31.BackColor = System.Drawing.Color.FromArgb(192, 64, 0);
			this.PRI_oPanel31.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel31.Location = new System.Drawing.Point(53, 78);
			this.PRI_oPanel31.Name = "PRI_oPanel31";
			this.PRI_oPanel31.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel31.TabIndex = 26;
			this.PRI_oPanel31.TabStop = true;
			this.PRI_oPanel31.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel31.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel32.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.PRI_oPanel32.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel32.Location = new System.Drawing.Point(29, 78);
			this.PRI_oPanel32.Name = "PRI_oPanel32";
			this.PRI_oPanel32.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel32.TabIndex = 25;
			this.PRI_oPanel32.TabStop = true;
			this.PRI_oPanel32.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel32.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel33.BackColor = Color.Gray;
			this.PRI_oPanel33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel33.Location = new System.Drawing.Point(5, 78);
			this.PRI_oPanel33.Name = "PRI_oPanel33";
			this.PRI_oPanel33.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel33.TabIndex = 24;
			this.PRI_oPanel33.TabStop = true;
			this.PRI_oPanel33.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel33.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel18.BackColor = Color.Magenta;
			this.PRI_oPanel18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel18.Location = new System.Drawing.Point(173, 54);
			this.PRI_oPanel18.Name = "PRI_oPanel18";
			this.PRI_oPanel18.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel18.TabIndex = 23;
			this.PRI_oPanel18.TabStop = true;
			this.PRI_oPanel18.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel18.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel19.BackColor = Color.Blue;
			this.PRI_oPanel19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel19.Location = new System.Drawing.Point(149, 54);
			this.PRI_oPanel19.Name = "PRI_oPanel19";
			this.PRI_oPanel19.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel19.TabIndex = 22;
			this.PRI_oPanel19.TabStop = true;
			this.PRI_oPanel19.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel19.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel20.BackColor = Color.Aqua;
			this.PRI_oPanel20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel20.Location = new System.Drawing.Point(125, 54);
			this.PRI_oPanel20.Name = "PRI_oPanel20";
			this.PRI_oPanel20.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel20.TabIndex = 21;
			this.PRI_oPanel20.TabStop = true;
			this.PRI_oPanel20.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel20.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel21.BackColor = Color.Lime;
			this.PRI_oPanel21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel21.Location = new System.Drawing.Point(101, 54);
			this.PRI_oPanel21.Name = "PRI_oPanel21";
			this.PRI_oPanel21.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel21.TabIndex = 20;
			this.PRI_oPanel21.TabStop = true;
			this.PRI_oPanel21.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel21.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel22.BackColor = Color.Yellow;
			this.PRI_oPanel22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel22.Location = new System.Drawing.Point(77, 54);
			this.PRI_oPanel22.Name = "PRI_oPanel22";
			this.PRI_oPanel22.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel22.TabIndex = 19;
			this.PRI_oPanel22.TabStop = true;
			this.PRI_oPanel22.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel22.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel23.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
			this.PRI_oPanel23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel23.Location = new System.Drawing.Point(53, 54);
			this.PRI_oPanel23.Name = "PRI_oPanel23";
			this.PRI_oPanel23.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel23.TabIndex = 18;
			this.PRI_oPanel23.TabStop = true;
			this.PRI_oPanel23.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel23.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel24.BackColor = Color.Red;
			this.PRI_oPanel24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel24.Location = new System.Drawing.Point(29, 54);
			this.PRI_oPanel24.Name = "PRI_oPanel24";
			this.PRI_oPanel24.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel24.TabIndex = 17;
			this.PRI_oPanel24.TabStop = true;
			this.PRI_oPanel24.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel24.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel25.BackColor = Color.Silver;
			this.PRI_oPanel25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel25.Location = new System.Drawing.Point(5, 54);
			this.PRI_oPanel25.Name = "PRI_oPanel25";
			this.PRI_oPanel25.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel25.TabIndex = 16;
			this.PRI_oPanel25.TabStop = true;
			this.PRI_oPanel25.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel25.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel10.BackColor = System.Drawing.Color.FromArgb(255, 128, 255);
			this.PRI_oPanel10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel10.Location = new System.Drawing.Point(173, 30);
			this.PRI_oPanel10.Name = "PRI_oPanel10";
			this.PRI_oPanel10.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel10.TabIndex = 15;
			this.PRI_oPanel10.TabStop = true;
			this.PRI_oPanel10.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel10.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel11.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
			this.PRI_oPanel11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel11.Location = new System.Drawing.Point(149, 30);
			this.PRI_oPanel11.Name = "PRI_oPanel11";
			this.PRI_oPanel11.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel11.TabIndex = 14;
			this.PRI_oPanel11.TabStop = true;
			this.PRI_oPanel11.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel11.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel12.BackColor = System.Drawing.Color.FromArgb(128, 255, 255);
			this.PRI_oPanel12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel12.Location = new System.Drawing.Point(125, 30);
			this.PRI_oPanel12.Name = "PRI_oPanel12";
			this.PRI_oPanel12.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel12.TabIndex = 13;
			this.PRI_oPanel12.TabStop = true;
			this.PRI_oPanel12.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel12.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel13.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.PRI_oPanel13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel13.Location = new System.Drawing.Point(101, 30);
			this.PRI_oPanel13.Name = "PRI_oPanel13";
			this.PRI_oPanel13.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel13.TabIndex = 12;
			this.PRI_oPanel13.TabStop = true;
			this.PRI_oPanel13.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel13.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel14.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.PRI_oPanel14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel14.Location = new System.Drawing.Point(77, 30);
			this.PRI_oPanel14.Name = "PRI_oPanel14";
			this.PRI_oPanel14.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel14.TabIndex = 11;
			this.PRI_oPanel14.TabStop = true;
			this.PRI_oPanel14.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel14.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel15.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oPanel15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel15.Location = new System.Drawing.Point(53, 30);
			this.PRI_oPanel15.Name = "PRI_oPanel15";
			this.PRI_oPanel15.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel15.TabIndex = 10;
			this.PRI_oPanel15.TabStop = true;
			this.PRI_oPanel15.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel15.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel16.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
			this.PRI_oPanel16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel16.Location = new System.Drawing.Point(29, 30);
			this.PRI_oPanel16.Name = "PRI_oPanel16";
			this.PRI_oPanel16.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel16.TabIndex = 9;
			this.PRI_oPanel16.TabStop = true;
			this.PRI_oPanel16.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel16.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel17.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.PRI_oPanel17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel17.Location = new System.Drawing.Point(5, 30);
			this.PRI_oPanel17.Name = "PRI_oPanel17";
			this.PRI_oPanel17.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel17.TabIndex = 8;
			this.PRI_oPanel17.TabStop = true;
			this.PRI_oPanel17.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel17.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel6.BackColor = System.Drawing.Color.FromArgb(255, 192, 255);
			this.PRI_oPanel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel6.Location = new System.Drawing.Point(173, 6);
			this.PRI_oPanel6.Name = "PRI_oPanel6";
			this.PRI_oPanel6.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel6.TabIndex = 7;
			this.PRI_oPanel6.TabStop = true;
			this.PRI_oPanel6.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel6.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel7.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
			this.PRI_oPanel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel7.Location = new System.Drawing.Point(149, 6);
			this.PRI_oPanel7.Name = "PRI_oPanel7";
			this.PRI_oPanel7.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel7.TabIndex = 6;
			this.PRI_oPanel7.TabStop = true;
			this.PRI_oPanel7.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel7.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel8.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
			this.PRI_oPanel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel8.Location = new System.Drawing.Point(125, 6);
			this.PRI_oPanel8.Name = "PRI_oPanel8";
			this.PRI_oPanel8.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel8.TabIndex = 5;
			this.PRI_oPanel8.TabStop = true;
			this.PRI_oPanel8.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel8.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel9.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oPanel9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel9.Location = new System.Drawing.Point(101, 6);
			this.PRI_oPanel9.Name = "PRI_oPanel9";
			this.PRI_oPanel9.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel9.TabIndex = 4;
			this.PRI_oPanel9.TabStop = true;
			this.PRI_oPanel9.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel9.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel5.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.PRI_oPanel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel5.Location = new System.Drawing.Point(77, 6);
			this.PRI_oPanel5.Name = "PRI_oPanel5";
			this.PRI_oPanel5.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel5.TabIndex = 3;
			this.PRI_oPanel5.TabStop = true;
			this.PRI_oPanel5.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel5.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel4.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
			this.PRI_oPanel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel4.Location = new System.Drawing.Point(53, 6);
			this.PRI_oPanel4.Name = "PRI_oPanel4";
			this.PRI_oPanel4.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel4.TabIndex = 2;
			this.PRI_oPanel4.TabStop = true;
			this.PRI_oPanel4.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel4.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel3.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.PRI_oPanel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel3.Location = new System.Drawing.Point(29, 6);
			this.PRI_oPanel3.Name = "PRI_oPanel3";
			this.PRI_oPanel3.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel3.TabIndex = 1;
			this.PRI_oPanel3.TabStop = true;
			this.PRI_oPanel3.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel3.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oPanel2.BackColor = Color.White;
			this.PRI_oPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PRI_oPanel2.Location = new System.Drawing.Point(5, 6);
			this.PRI_oPanel2.Name = "PRI_oPanel2";
			this.PRI_oPanel2.Size = new System.Drawing.Size(22, 22);
			this.PRI_oPanel2.TabIndex = 0;
			this.PRI_oPanel2.TabStop = true;
			this.PRI_oPanel2.Paint += new PaintEventHandler(oForm.PnlPaint);
			this.PRI_oPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.PnlMouseDown);
			this.PRI_oTbpWeb.Controls.Add(this.PRI_oLbWeb);
			this.PRI_oTbpWeb.Location = new System.Drawing.Point(4, 25);
			this.PRI_oTbpWeb.Name = "PRI_oTbpWeb";
			this.PRI_oTbpWeb.Size = new System.Drawing.Size(200, 203);
			this.PRI_oTbpWeb.TabIndex = 1;
			this.PRI_oTbpWeb.Text = "Web";
            this.PRI_oLbWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oLbWeb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.PRI_oLbWeb.ForeColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.PRI_oLbWeb.ItemHeight = 14;
            this.PRI_oLbWeb.Items.AddRange(new object[]{"xaxax", "asdxsa", "sa", "sa", "s", "as", "as", "as", "a", "sa", "s", "as", "as", "a", "sa", "sasasa"});
			this.PRI_oLbWeb.Location = new System.Drawing.Point(0, 0);
			this.PRI_oLbWeb.Name = "PRI_oLbWeb";
			this.PRI_oLbWeb.Size = new System.Drawing.Size(200, 203);
			this.PRI_oLbWeb.TabIndex = 0;
			this.PRI_oLbWeb.DrawItem += new DrawItemEventHandler(oForm.LbDrawItem);
			this.PRI_oLbWeb.KeyDown += new KeyEventHandler(oForm.LbKeyDown);
			this.PRI_oLbWeb.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.LbMouseDown);
			this.PRI_oTbpSystem.Controls.Add(this.PRI_oLbSystem);
			this.PRI_oTbpSystem.Location = new System.Drawing.Point(4, 25);
			this.PRI_oTbpSystem.Name = "PRI_oTbpSystem";
			this.PRI_oTbpSystem.Size = new System.Drawing.Size(200, 203);
			this.PRI_oTbpSystem.TabIndex = 2;
			this.PRI_oTbpSystem.Text = "System";
            this.PRI_oLbSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oLbSystem.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.PRI_oLbSystem.ItemHeight = 14;
			this.PRI_oLbSystem.Location = new System.Drawing.Point(0, 0);
			this.PRI_oLbSystem.Name = "PRI_oLbSystem";
			this.PRI_oLbSystem.Size = new System.Drawing.Size(200, 203);
			this.PRI_oLbSystem.TabIndex = 0;
			this.PRI_oLbSystem.DrawItem += new DrawItemEventHandler(oForm.LbDrawItem);
			this.PRI_oLbSystem.KeyDown += new KeyEventHandler(oForm.LbKeyDown);
			this.PRI_oLbSystem.MouseDown += new System.Windows.Forms.MouseEventHandler(oForm.LbMouseDown);
			this.PRI_oPanel1.BackColor = SystemColors.Control;
			this.PRI_oPanel1.Controls.Add(this.PRI_oBnOK);
			this.PRI_oPanel1.Controls.Add(this.PRI_oBnCancel);
			this.PRI_oPanel1.Controls.Add(this.PRI_oBnApply);
			this.PRI_oPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPanel1.Location = new System.Drawing.Point(0, 232);
			this.PRI_oPanel1.Name = "PRI_oPanel1";
			this.PRI_oPanel1.Size = new System.Drawing.Size(208, 22);
			this.PRI_oPanel1.TabIndex = 1;
			this.PRI_oBnOK.DialogResult = DialogResult.OK;
			this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOK.Location = new System.Drawing.Point(40, 0);
			this.PRI_oBnOK.Name = "PRI_oBnOK";
			this.PRI_oBnOK.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnOK.TabIndex = 0;
			this.PRI_oBnOK.Text = "&OK";
			this.PRI_oBnOK.Click += new System.EventHandler(oForm.BnOKClick);
			this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Location = new System.Drawing.Point(96, 0);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnCancel.TabIndex = 1;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(oForm.BnCancelClick);
			this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnApply.Location = new System.Drawing.Point(152, 0);
			this.PRI_oBnApply.Name = "PRI_oBnApply";
			this.PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnApply.TabIndex = 2;
			this.PRI_oBnApply.Text = "&Apply";
			this.PRI_oBnApply.Click += new System.EventHandler(oForm.BnApplyClick);
			this.BackColor = SystemColors.Control;
			base.CancelButton = this.PRI_oBnCancel;
			base.ClientSize = new System.Drawing.Size(208, 254);
			base.Controls.Add(this.PRI_oTbColors);
			base.Controls.Add(this.PRI_oPanel1);
			this.ForeColor = SystemColors.ActiveCaptionText;
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ColorPicker";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Color Picker";
			this.PRI_oTbColors.ResumeLayout(false);
			this.PRI_oTbpCustom.ResumeLayout(false);
			this.PRI_oTbpWeb.ResumeLayout(false);
			this.PRI_oTbpSystem.ResumeLayout(false);
			this.PRI_oPanel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private void Populate()
		{
			try
			{
				// Web colors are collected first so ColorComparer can order them before they are
				// listed. System colors are added in enumeration order.
				List<Color> colors = new List<Color>();
				// Clearing here replaces the placeholder items set in the designer.
				this.PRI_oLbSystem.Items.Clear();
				this.PRI_oLbWeb.Items.Clear();
				// In KnownColor, values 1 to 26 are the system colors and 27 to 167 the named web
				// colors, starting at Transparent. Entries from 168 on are not listed.
				for (int i = 27; i < 168; i++)
				{
					Color webColor = Color.FromKnownColor((KnownColor)i);
                    colors.Add(webColor);
				}
				colors.Sort(new ColorComparer());
				for (int i = 0; i < colors.Count; i++)
				{
					// The lists hold names rather than Color values. GetColor and LbDrawItem turn
					// each name back into a color with Color.FromName.
					this.PRI_oLbWeb.Items.Add(colors[i].Name);
				}
				for (int i = 1; i < 27; i++)
				{
					Color systemColor = Color.FromKnownColor((KnownColor)i);
                    this.PRI_oLbSystem.Items.Add(systemColor.Name);
				}
			}
			catch (Exception pri_oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(pri_oException);
			}
		}

		/// <summary>
		/// Draws each list item as a bordered color sample followed by its name. Selected rows get
		/// white text and all others black.
		/// </summary>
		private void LbDrawItem(object oSender, DrawItemEventArgs oArgs)
		{
			try
			{
				ListBox listBox = oSender as ListBox;
				oArgs.DrawBackground();
                // With ItemHeight 14, the swatch is 20 x 8 at an inset of 3 and its border 21 x 9
                // at an inset of 2. The name starts 25 px in.
                PRI_oRect = new Rectangle(oArgs.Bounds.X + 3, oArgs.Bounds.Y + 3, 20, oArgs.Bounds.Height - 6);
				// The item's name resolves back to its known color for the sample fill.
				PRI_oBrush = new SolidBrush(Color.FromName(listBox.Items[oArgs.Index].ToString()));
				oArgs.Graphics.FillRectangle(PRI_oBrush, PRI_oRect);
				PRI_oRect = new Rectangle(oArgs.Bounds.X + 2, oArgs.Bounds.Y + 2, 21, oArgs.Bounds.Height - 5);
				oArgs.Graphics.DrawRectangle(SystemPens.WindowText, PRI_oRect);
                PRI_oRect = new Rectangle(oArgs.Bounds.X + 25, oArgs.Bounds.Y, oArgs.Bounds.Width, oArgs.Bounds.Height);
				if ((oArgs.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					PRI_oBrush = Brushes.White;
				}
				else
				{
					PRI_oBrush = Brushes.Black;
				}
				string name = listBox.Items[oArgs.Index].ToString();
                RectangleF pri_oRectF = PRI_oRect;
				oArgs.Graphics.DrawString(name, this.Font, PRI_oBrush, pri_oRectF);
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		private void PnlMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if (this.PRI_oSelectedPanel != null)
				{
					// Repaint the previous panel first so its outline is erased.
					this.PRI_oSelectedPanel.Invalidate();
				}
				this.PRI_oSelectedPanel = (Panel)oSender;
				this.PRI_oSelectedPanel.Invalidate();
				// A double click picks the color and closes the dialog with OK. A single click
				// only moves the outline.
				if (oArgs.Clicks == 2)
				{
					this.PRI_oColor = this.GetColor();
					if (this.PRI_oColor != Color.Empty)
					{
						base.DialogResult = DialogResult.OK;
						base.Close();
					}
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// Every swatch repaints through here, but only the outlined one draws the hatched frame.
		/// Invalidating a swatch that has lost the selection therefore clears its frame. The frame
		/// follows ClipRectangle, which covers the whole client area after a full Invalidate.
		/// </summary>
		private void PnlPaint(object oSender, PaintEventArgs oArgs)
		{
			try
			{
				if ((Panel)oSender == this.PRI_oSelectedPanel)
				{
					// One pixel is taken off each size because DrawRectangle also paints the pixel
					// at X + Width.
					this.PRI_oRect = new Rectangle(oArgs.ClipRectangle.X, oArgs.ClipRectangle.Y, oArgs.ClipRectangle.Width - 1, oArgs.ClipRectangle.Height - 1);
					oArgs.Graphics.DrawRectangle(this.PRI_oPen, this.PRI_oRect);
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// Returns Color.Empty when the visible tab has no selection.
		/// </summary>
		private Color GetColor()
		{
			// Tab 0 reads the outlined swatch's BackColor, and tabs 1 and 2 read the selected name
			// through Color.FromName. For example, Coral selected on the Web tab yields
			// Color.Coral.
			Color color;
			try
			{
				Color empty = Color.Empty;
				switch (this.PRI_oTbColors.SelectedIndex)
				{
					case 0:
					{
						if (this.PRI_oSelectedPanel != null)
						{
							empty = this.PRI_oSelectedPanel.BackColor;
						}
                        break;
					}
					case 1:
					{
						if (this.PRI_oLbWeb.SelectedItem != null)
						{
							empty = Color.FromName(this.PRI_oLbWeb.SelectedItem.ToString());
						}
                        break;
					}
					case 2:
					{
						if (this.PRI_oLbSystem.SelectedItem != null)
						{
							empty = Color.FromName(this.PRI_oLbSystem.SelectedItem.ToString());
						}
                        break;
					}
				}
				color = empty;
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
				color = Color.Empty;
			}
			return color;
		}

		/// <summary>
		/// Apply keeps the dialog open. It stores the color in PRI_oColor so the OnApply handler
		/// can read it through Color.
		/// </summary>
		private void BnApplyClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PRI_oColor = this.GetColor();
				if (this.PRI_oColor != Color.Empty)
				{
                    // The event is raised only for a non-empty color.
                    this.OnApply(this, new EventArgs());
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// Walks the Custom page's controls in the order they were added and outlines the first
		/// equal swatch. Color.White matches several swatches, so the bottom-right one, added
		/// first, is chosen. Returns false when no swatch matches.
		/// </summary>
		private bool IsCustomColor(Color oColor)
		{
			bool flag;
			try
			{
				foreach (Control control in this.PRI_oTbColors.TabPages[0].Controls)
				{
					Panel panel = control as Panel;
					// Color equality also compares how a color was made. Color.Red matches the red
					// swatch, but FromArgb(255, 0, 0) does not.
					if (panel == null || control.BackColor != this.PRI_oColor)
					{
						continue;
					}
					this.PRI_oSelectedPanel = panel;
					panel.Invalidate();
					flag = true;
					return flag;
				}
				flag = false;
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Stores the color from the visible tab. With PRI_bIgnoreEmptyColor set, Color.Empty is
		/// also accepted as the result.
		/// </summary>
		private void BnOKClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PRI_oColor = this.GetColor();
				if (this.PRI_oColor != Color.Empty || this.PRI_bIgnoreEmptyColor)
				{
					base.Close();
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// Example: the caller passed Color.Red and the user then picked the blue swatch. GetColor
		/// gives Blue, which differs, so Color is reset to Red and OnApply lets the caller undo an
		/// earlier Apply.
		/// </summary>
		private void BnCancelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// The caller is told to revert only if the selection differs from the original. An
				// empty original is never raised.
				if (this.GetColor() != this.PRI_oOldColor)
				{
					this.PRI_oColor = this.PRI_oOldColor;
					if (this.PRI_oColor != Color.Empty)
					{
                        this.OnApply(this, new EventArgs());
					}
				}
				base.Close();
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// A double click in either list confirms like OK, but only when the visible tab yields a
		/// color.
		/// </summary>
		private void LbMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if (oArgs.Clicks == 2)
				{
					this.PRI_oColor = this.GetColor();
					if (this.PRI_oColor != Color.Empty)
					{
						base.DialogResult = DialogResult.OK;
						base.Close();
					}
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}

		/// <summary>
		/// Because the tab control shares this handler, Enter on the Custom tab confirms the
		/// outlined swatch.
		/// </summary>
		private void LbKeyDown(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				// Enter confirms the current selection. This handler also serves the tab control.
				if (oArgs.KeyCode == Keys.Return)
				{
					this.PRI_oColor = this.GetColor();
					if (this.PRI_oColor != Color.Empty)
					{
						base.DialogResult = DialogResult.OK;
						base.Close();
					}
				}
			}
			catch (Exception exception)
			{
				AppMain.PUB_oCommonFuns.addToLog(exception);
			}
		}
	}
}
