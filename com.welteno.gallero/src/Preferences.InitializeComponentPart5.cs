/*
 * Sets layout, default values and event handlers for the threshold groups and shortcut tabs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero {

	public partial class Preferences : KeyForm {
	 	#region Windows Form Designer generated code
		
	 	/// <summary>
	 	/// Creates no controls, so each one it touches must already exist.
	 	/// </summary>
	 	private void InitializeComponentPart5() {
	  PRI_oNmHighLossToNOV.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmHighLossToNOV.SelectAllOnEnter = false;
	  PRI_oNmHighLossToNOV.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmHighLossToNOV.TabIndex = 1;
	  PRI_oNmHighLossToNOV.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblHighLossNOV
	  // 
	  PRI_oLblHighLossNOV.AutoSize = true;
	  PRI_oLblHighLossNOV.Location = new System.Drawing.Point(42, 28);
	  PRI_oLblHighLossNOV.Name = "PRI_oLblHighLossNOV";
	  PRI_oLblHighLossNOV.Size = new System.Drawing.Size(32, 16);
	  PRI_oLblHighLossNOV.TabIndex = 3;
	  PRI_oLblHighLossNOV.Text = "Alert";
	  // 
	  // PRI_oTxtProfitToNOV
	  // 
	  PRI_oTxtProfitToNOV.Location = new System.Drawing.Point(188, 72);
	  PRI_oTxtProfitToNOV.Name = "PRI_oTxtProfitToNOV";
	  PRI_oTxtProfitToNOV.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtProfitToNOV.TabIndex = 5;
	  PRI_oTxtProfitToNOV.Text = "+Infinity";
	  PRI_oTxtProfitToNOV.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oTxtHighLossFromNOV
	  // 
	  PRI_oTxtHighLossFromNOV.Location = new System.Drawing.Point(82, 24);
	  PRI_oTxtHighLossFromNOV.Name = "PRI_oTxtHighLossFromNOV";
	  PRI_oTxtHighLossFromNOV.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtHighLossFromNOV.TabIndex = 0;
	  PRI_oTxtHighLossFromNOV.Text = "-Infinity";
	  PRI_oTxtHighLossFromNOV.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oGpAccBal
	  // 
	  PRI_oGpAccBal.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblTo3AB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblTo2AB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblTo1AB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oNmModerateFromAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oNmProfitFromAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblProfitAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oNmModerateToAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblModerateAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oNmHighLossToAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oLblHighLossAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oTxtProfitToAB);
	  PRI_oGpAccBal.Controls.Add(this.PRI_oTxtHighLossFromAB);
	  PRI_oGpAccBal.Location = new System.Drawing.Point(12, 95);
	  PRI_oGpAccBal.Name = "PRI_oGpAccBal";
	  PRI_oGpAccBal.Size = new System.Drawing.Size(350, 72);
	  PRI_oGpAccBal.TabIndex = 1;
	  PRI_oGpAccBal.TabStop = false;
	  PRI_oGpAccBal.Text = "Account Balance";
	  // 
	  // PRI_oLblTo3AB
	  // 
	  PRI_oLblTo3AB.Location = new System.Drawing.Point(174, 124);
	  PRI_oLblTo3AB.Name = "PRI_oLblTo3AB";
	  PRI_oLblTo3AB.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo3AB.TabIndex = 13;
	  PRI_oLblTo3AB.Text = "-";
	  // 
	  // PRI_oLblTo2AB
	  // 
	  PRI_oLblTo2AB.Location = new System.Drawing.Point(174, 119);
	  PRI_oLblTo2AB.Name = "PRI_oLblTo2AB";
	  PRI_oLblTo2AB.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo2AB.TabIndex = 12;
	  PRI_oLblTo2AB.Text = "-";
	  // 
	  // PRI_oLblTo1AB
	  // 
	  PRI_oLblTo1AB.Location = new System.Drawing.Point(174, 115);
	  PRI_oLblTo1AB.Name = "PRI_oLblTo1AB";
	  PRI_oLblTo1AB.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo1AB.TabIndex = 11;
	  PRI_oLblTo1AB.Text = "-";
	  // 
	  // PRI_oNmModerateFromAB
	  // 
	  PRI_oNmModerateFromAB.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateFromAB.DecimalPlaces = 0;
	  PRI_oNmModerateFromAB.FocusOnUpDown = false;
	  PRI_oNmModerateFromAB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateFromAB.FormatString = null;
	  PRI_oNmModerateFromAB.FormatText = false;
	  PRI_oNmModerateFromAB.HandleMouseEnter = false;
	  PRI_oNmModerateFromAB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateFromAB.Location = new System.Drawing.Point(82, 119);
	  PRI_oNmModerateFromAB.Name = "PRI_oNmModerateFromAB";
	  PRI_oNmModerateFromAB.ReadOnly = false;
	  PRI_oNmModerateFromAB.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateFromAB.SelectAllOnEnter = false;
	  PRI_oNmModerateFromAB.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmModerateFromAB.TabIndex = 2;
	  PRI_oNmModerateFromAB.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oNmProfitFromAB
	  // 
	  PRI_oNmProfitFromAB.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmProfitFromAB.DecimalPlaces = 0;
	  PRI_oNmProfitFromAB.FocusOnUpDown = false;
	  PRI_oNmProfitFromAB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmProfitFromAB.FormatString = null;
	  PRI_oNmProfitFromAB.FormatText = false;
	  PRI_oNmProfitFromAB.HandleMouseEnter = false;
	  PRI_oNmProfitFromAB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmProfitFromAB.Location = new System.Drawing.Point(82, 122);
	  PRI_oNmProfitFromAB.Name = "PRI_oNmProfitFromAB";
	  PRI_oNmProfitFromAB.ReadOnly = false;
	  PRI_oNmProfitFromAB.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmProfitFromAB.SelectAllOnEnter = false;
	  PRI_oNmProfitFromAB.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmProfitFromAB.TabIndex = 4;
	  PRI_oNmProfitFromAB.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblProfitAB
	  // 
	  PRI_oLblProfitAB.AutoSize = true;
	  PRI_oLblProfitAB.Location = new System.Drawing.Point(30, 124);
	  PRI_oLblProfitAB.Name = "PRI_oLblProfitAB";
	  PRI_oLblProfitAB.Size = new System.Drawing.Size(42, 16);
	  PRI_oLblProfitAB.TabIndex = 7;
	  PRI_oLblProfitAB.Text = "Normal";
	  // 
	  // PRI_oNmModerateToAB
	  // 
	  PRI_oNmModerateToAB.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateToAB.DecimalPlaces = 0;
	  PRI_oNmModerateToAB.FocusOnUpDown = false;
	  PRI_oNmModerateToAB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateToAB.FormatString = null;
	  PRI_oNmModerateToAB.FormatText = false;
	  PRI_oNmModerateToAB.HandleMouseEnter = false;
	  PRI_oNmModerateToAB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateToAB.Location = new System.Drawing.Point(194, 42);
	  PRI_oNmModerateToAB.Name = "PRI_oNmModerateToAB";
	  PRI_oNmModerateToAB.ReadOnly = false;
	  PRI_oNmModerateToAB.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateToAB.SelectAllOnEnter = false;
	  PRI_oNmModerateToAB.Size = new System.Drawing.Size(68, 20);
	  PRI_oNmModerateToAB.TabIndex = 3;
	  PRI_oNmModerateToAB.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblModerateAB
	  // 
	  PRI_oLblModerateAB.AutoSize = true;
	  PRI_oLblModerateAB.Location = new System.Drawing.Point(30, 46);
	  PRI_oLblModerateAB.Name = "PRI_oLblModerateAB";
	  PRI_oLblModerateAB.Size = new System.Drawing.Size(155, 16);
	  PRI_oLblModerateAB.TabIndex = 5;
	  PRI_oLblModerateAB.Text = "Warn when the value is under";
	  // 
	  // PRI_oNmHighLossToAB
	  // 
	  PRI_oNmHighLossToAB.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmHighLossToAB.DecimalPlaces = 0;
	  PRI_oNmHighLossToAB.FocusOnUpDown = false;
	  PRI_oNmHighLossToAB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmHighLossToAB.FormatString = null;
	  PRI_oNmHighLossToAB.FormatText = false;
	  PRI_oNmHighLossToAB.HandleMouseEnter = false;
	  PRI_oNmHighLossToAB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmHighLossToAB.Location = new System.Drawing.Point(194, 19);
	  PRI_oNmHighLossToAB.Name = "PRI_oNmHighLossToAB";
	  PRI_oNmHighLossToAB.ReadOnly = false;
	  PRI_oNmHighLossToAB.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmHighLossToAB.SelectAllOnEnter = false;
	  PRI_oNmHighLossToAB.Size = new System.Drawing.Size(68, 20);
	  PRI_oNmHighLossToAB.TabIndex = 1;
	  PRI_oNmHighLossToAB.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblHighLossAB
	  // 
	  PRI_oLblHighLossAB.AutoSize = true;
	  PRI_oLblHighLossAB.Location = new System.Drawing.Point(32, 23);
	  PRI_oLblHighLossAB.Name = "PRI_oLblHighLossAB";
	  PRI_oLblHighLossAB.Size = new System.Drawing.Size(153, 16);
	  PRI_oLblHighLossAB.TabIndex = 3;
	  PRI_oLblHighLossAB.Text = "Alert when the value is under";
	  // 
	  // PRI_oTxtProfitToAB
	  // 
	  PRI_oTxtProfitToAB.Location = new System.Drawing.Point(188, 122);
	  PRI_oTxtProfitToAB.Name = "PRI_oTxtProfitToAB";
	  PRI_oTxtProfitToAB.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtProfitToAB.TabIndex = 5;
	  PRI_oTxtProfitToAB.Text = "+Infinity";
	  PRI_oTxtProfitToAB.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oTxtHighLossFromAB
	  // 
	  PRI_oTxtHighLossFromAB.Location = new System.Drawing.Point(82, 118);
	  PRI_oTxtHighLossFromAB.Name = "PRI_oTxtHighLossFromAB";
	  PRI_oTxtHighLossFromAB.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtHighLossFromAB.TabIndex = 0;
	  PRI_oTxtHighLossFromAB.Text = "-Infinity";
	  PRI_oTxtHighLossFromAB.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oGpMaxAllLoss
	  // 
	  PRI_oGpMaxAllLoss.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblTo3);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblTo2);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblTo1);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oNmModerateFrom);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oNmProfitFrom);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblProfit);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oNmModerateTo);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblModerate);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oNmHighLossTo);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oLblHighLossT);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oTxtProfitTo);
	  PRI_oGpMaxAllLoss.Controls.Add(this.PRI_oTxtHighLossFrom);
	  PRI_oGpMaxAllLoss.Location = new System.Drawing.Point(12, 10);
	  PRI_oGpMaxAllLoss.Name = "PRI_oGpMaxAllLoss";
	  PRI_oGpMaxAllLoss.Size = new System.Drawing.Size(350, 72);
	  PRI_oGpMaxAllLoss.TabIndex = 0;
	  PRI_oGpMaxAllLoss.TabStop = false;
	  PRI_oGpMaxAllLoss.Text = "%Max Allowable Loss";
	  // 
	  // PRI_oLblTo3
	  // 
	  PRI_oLblTo3.Location = new System.Drawing.Point(144, 118);
	  PRI_oLblTo3.Name = "PRI_oLblTo3";
	  PRI_oLblTo3.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo3.TabIndex = 13;
	  PRI_oLblTo3.Text = "-";
	  // 
	  // PRI_oLblTo2
	  // 
	  PRI_oLblTo2.Location = new System.Drawing.Point(144, 115);
	  PRI_oLblTo2.Name = "PRI_oLblTo2";
	  PRI_oLblTo2.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo2.TabIndex = 12;
	  PRI_oLblTo2.Text = "-";
	  // 
	  // PRI_oLblTo1
	  // 
	  PRI_oLblTo1.Location = new System.Drawing.Point(144, 123);
	  PRI_oLblTo1.Name = "PRI_oLblTo1";
	  PRI_oLblTo1.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo1.TabIndex = 1;
	  PRI_oLblTo1.Text = "-";
	  // 
	  // PRI_oNmModerateFrom
	  // 
	  PRI_oNmModerateFrom.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateFrom.DecimalPlaces = 0;
	  PRI_oNmModerateFrom.FocusOnUpDown = false;
	  PRI_oNmModerateFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateFrom.FormatString = null;
	  PRI_oNmModerateFrom.FormatText = false;
	  PRI_oNmModerateFrom.HandleMouseEnter = false;
	  PRI_oNmModerateFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateFrom.Location = new System.Drawing.Point(82, 116);
	  PRI_oNmModerateFrom.Name = "PRI_oNmModerateFrom";
	  PRI_oNmModerateFrom.ReadOnly = false;
	  PRI_oNmModerateFrom.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateFrom.SelectAllOnEnter = false;
	  PRI_oNmModerateFrom.Size = new System.Drawing.Size(58, 20);
	  PRI_oNmModerateFrom.TabIndex = 2;
	  PRI_oNmModerateFrom.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oNmProfitFrom
	  // 
	  PRI_oNmProfitFrom.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmProfitFrom.DecimalPlaces = 0;
	  PRI_oNmProfitFrom.FocusOnUpDown = false;
	  PRI_oNmProfitFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmProfitFrom.FormatString = null;
	  PRI_oNmProfitFrom.FormatText = false;
	  PRI_oNmProfitFrom.HandleMouseEnter = false;
	  PRI_oNmProfitFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmProfitFrom.Location = new System.Drawing.Point(82, 116);
	  PRI_oNmProfitFrom.Name = "PRI_oNmProfitFrom";
	  PRI_oNmProfitFrom.ReadOnly = false;
	  PRI_oNmProfitFrom.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmProfitFrom.SelectAllOnEnter = false;
	  PRI_oNmProfitFrom.Size = new System.Drawing.Size(58, 20);
	  PRI_oNmProfitFrom.TabIndex = 4;
	  PRI_oNmProfitFrom.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblProfit
	  // 
	  PRI_oLblProfit.AutoSize = true;
	  PRI_oLblProfit.Location = new System.Drawing.Point(30, 118);
	  PRI_oLblProfit.Name = "PRI_oLblProfit";
	  PRI_oLblProfit.Size = new System.Drawing.Size(42, 16);
	  PRI_oLblProfit.TabIndex = 7;
	  PRI_oLblProfit.Text = "Normal";
	  // 
	  // PRI_oNmModerateTo
	  // 
	  PRI_oNmModerateTo.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateTo.DecimalPlaces = 0;
	  PRI_oNmModerateTo.FocusOnUpDown = false;
	  PRI_oNmModerateTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateTo.FormatString = null;
	  PRI_oNmModerateTo.FormatText = false;
	  PRI_oNmModerateTo.HandleMouseEnter = false;
	  PRI_oNmModerateTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateTo.Location = new System.Drawing.Point(193, 43);
	  PRI_oNmModerateTo.Name = "PRI_oNmModerateTo";
	  PRI_oNmModerateTo.ReadOnly = false;
	  PRI_oNmModerateTo.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateTo.SelectAllOnEnter = false;
	  PRI_oNmModerateTo.Size = new System.Drawing.Size(68, 20);
	  PRI_oNmModerateTo.TabIndex = 3;
	  PRI_oNmModerateTo.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblModerate
	  // 
	  PRI_oLblModerate.AutoSize = true;
	  PRI_oLblModerate.Location = new System.Drawing.Point(30, 47);
	  PRI_oLblModerate.Name = "PRI_oLblModerate";
	  PRI_oLblModerate.Size = new System.Drawing.Size(155, 16);
	  PRI_oLblModerate.TabIndex = 5;
	  PRI_oLblModerate.Text = "Warn when the value is under";
	  // 
	  // PRI_oNmHighLossTo
	  // 
	  PRI_oNmHighLossTo.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmHighLossTo.DecimalPlaces = 0;
	  PRI_oNmHighLossTo.FocusOnUpDown = false;
	  PRI_oNmHighLossTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmHighLossTo.FormatString = null;
	  PRI_oNmHighLossTo.FormatText = false;
	  PRI_oNmHighLossTo.HandleMouseEnter = false;
	  PRI_oNmHighLossTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmHighLossTo.Location = new System.Drawing.Point(193, 20);
	  PRI_oNmHighLossTo.Name = "PRI_oNmHighLossTo";
	  PRI_oNmHighLossTo.ReadOnly = false;
	  PRI_oNmHighLossTo.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmHighLossTo.SelectAllOnEnter = false;
	  PRI_oNmHighLossTo.Size = new System.Drawing.Size(68, 20);
	  PRI_oNmHighLossTo.TabIndex = 1;
	  PRI_oNmHighLossTo.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblHighLossT
	  // 
	  PRI_oLblHighLossT.AutoSize = true;
	  PRI_oLblHighLossT.Location = new System.Drawing.Point(32, 22);
	  PRI_oLblHighLossT.Name = "PRI_oLblHighLossT";
	  PRI_oLblHighLossT.Size = new System.Drawing.Size(153, 16);
	  PRI_oLblHighLossT.TabIndex = 3;
	  PRI_oLblHighLossT.Text = "Alert when the value is under";
	  // 
	  // PRI_oTxtProfitTo
	  // 
	  PRI_oTxtProfitTo.Location = new System.Drawing.Point(158, 116);
	  PRI_oTxtProfitTo.Name = "PRI_oTxtProfitTo";
	  PRI_oTxtProfitTo.Size = new System.Drawing.Size(58, 20);
	  PRI_oTxtProfitTo.TabIndex = 5;
	  PRI_oTxtProfitTo.Text = "+Infinity";
	  PRI_oTxtProfitTo.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oTxtHighLossFrom
	  // 
	  PRI_oTxtHighLossFrom.Location = new System.Drawing.Point(82, 117);
	  PRI_oTxtHighLossFrom.Name = "PRI_oTxtHighLossFrom";
	  PRI_oTxtHighLossFrom.Size = new System.Drawing.Size(58, 20);
	  PRI_oTxtHighLossFrom.TabIndex = 0;
	  PRI_oTxtHighLossFrom.Text = "-Infinity";
	  PRI_oTxtHighLossFrom.TextChanged += new System.EventHandler(TxtChanged);
	  // 
	  // PRI_oGpSM
	  // 
	  PRI_oGpSM.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpSM.Controls.Add(this.PRI_oLblTo3SM);
	  PRI_oGpSM.Controls.Add(this.PRI_oLblTo2SM);
	  PRI_oGpSM.Controls.Add(this.PRI_oLblTo1SM);
	  PRI_oGpSM.Controls.Add(this.PRI_oNmModerateFromSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oNmProfitFromSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oLblProfitSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oNmModerateToSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oLblModerateSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oNmHighLossToSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oLblHighLossSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oTxtProfitToSM);
	  PRI_oGpSM.Controls.Add(this.PRI_oTxtHighLossFromSM);
	  PRI_oGpSM.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oGpSM.Location = new System.Drawing.Point(12, 503);
	  PRI_oGpSM.Name = "PRI_oGpSM";
	  PRI_oGpSM.Size = new System.Drawing.Size(350, 104);
	  PRI_oGpSM.TabIndex = 9;
	  PRI_oGpSM.TabStop = false;
	  PRI_oGpSM.Text = "Sell Margin Balance Thresholds";
	  PRI_oGpSM.Visible = false;
	  // 
	  // PRI_oLblTo3SM
	  // 
	  PRI_oLblTo3SM.Location = new System.Drawing.Point(174, 74);
	  PRI_oLblTo3SM.Name = "PRI_oLblTo3SM";
	  PRI_oLblTo3SM.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo3SM.TabIndex = 13;
	  PRI_oLblTo3SM.Text = "-";
	  // 
	  // PRI_oLblTo2SM
	  // 
	  PRI_oLblTo2SM.Location = new System.Drawing.Point(174, 52);
	  PRI_oLblTo2SM.Name = "PRI_oLblTo2SM";
	  PRI_oLblTo2SM.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo2SM.TabIndex = 12;
	  PRI_oLblTo2SM.Text = "-";
	  // 
	  // PRI_oLblTo1SM
	  // 
	  PRI_oLblTo1SM.Location = new System.Drawing.Point(174, 28);
	  PRI_oLblTo1SM.Name = "PRI_oLblTo1SM";
	  PRI_oLblTo1SM.Size = new System.Drawing.Size(8, 14);
	  PRI_oLblTo1SM.TabIndex = 11;
	  PRI_oLblTo1SM.Text = "-";
	  // 
	  // PRI_oNmModerateFromSM
	  // 
	  PRI_oNmModerateFromSM.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateFromSM.DecimalPlaces = 0;
	  PRI_oNmModerateFromSM.FocusOnUpDown = false;
	  PRI_oNmModerateFromSM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateFromSM.FormatString = null;
	  PRI_oNmModerateFromSM.FormatText = false;
	  PRI_oNmModerateFromSM.HandleMouseEnter = false;
	  PRI_oNmModerateFromSM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateFromSM.Location = new System.Drawing.Point(82, 48);
	  PRI_oNmModerateFromSM.Name = "PRI_oNmModerateFromSM";
	  PRI_oNmModerateFromSM.ReadOnly = false;
	  PRI_oNmModerateFromSM.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateFromSM.SelectAllOnEnter = false;
	  PRI_oNmModerateFromSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmModerateFromSM.TabIndex = 2;
	  PRI_oNmModerateFromSM.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oNmProfitFromSM
	  // 
	  PRI_oNmProfitFromSM.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmProfitFromSM.DecimalPlaces = 0;
	  PRI_oNmProfitFromSM.FocusOnUpDown = false;
	  PRI_oNmProfitFromSM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmProfitFromSM.FormatString = null;
	  PRI_oNmProfitFromSM.FormatText = false;
	  PRI_oNmProfitFromSM.HandleMouseEnter = false;
	  PRI_oNmProfitFromSM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmProfitFromSM.Location = new System.Drawing.Point(82, 72);
	  PRI_oNmProfitFromSM.Name = "PRI_oNmProfitFromSM";
	  PRI_oNmProfitFromSM.ReadOnly = false;
	  PRI_oNmProfitFromSM.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmProfitFromSM.SelectAllOnEnter = false;
	  PRI_oNmProfitFromSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmProfitFromSM.TabIndex = 4;
	  PRI_oNmProfitFromSM.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblProfitSM
	  // 
	  PRI_oLblProfitSM.AutoSize = true;
	  PRI_oLblProfitSM.Location = new System.Drawing.Point(30, 74);
	  PRI_oLblProfitSM.Name = "PRI_oLblProfitSM";
	  PRI_oLblProfitSM.Size = new System.Drawing.Size(42, 16);
	  PRI_oLblProfitSM.TabIndex = 7;
	  PRI_oLblProfitSM.Text = "Normal";
	  // 
	  // PRI_oNmModerateToSM
	  // 
	  PRI_oNmModerateToSM.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmModerateToSM.DecimalPlaces = 0;
	  PRI_oNmModerateToSM.FocusOnUpDown = false;
	  PRI_oNmModerateToSM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmModerateToSM.FormatString = null;
	  PRI_oNmModerateToSM.FormatText = false;
	  PRI_oNmModerateToSM.HandleMouseEnter = false;
	  PRI_oNmModerateToSM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmModerateToSM.Location = new System.Drawing.Point(188, 48);
	  PRI_oNmModerateToSM.Name = "PRI_oNmModerateToSM";
	  PRI_oNmModerateToSM.ReadOnly = false;
	  PRI_oNmModerateToSM.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmModerateToSM.SelectAllOnEnter = false;
	  PRI_oNmModerateToSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmModerateToSM.TabIndex = 3;
	  PRI_oNmModerateToSM.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblModerateSM
	  // 
	  PRI_oLblModerateSM.AutoSize = true;
	  PRI_oLblModerateSM.Location = new System.Drawing.Point(26, 52);
	  PRI_oLblModerateSM.Name = "PRI_oLblModerateSM";
	  PRI_oLblModerateSM.Size = new System.Drawing.Size(49, 16);
	  PRI_oLblModerateSM.TabIndex = 5;
	  PRI_oLblModerateSM.Text = "Warning";
	  // 
	  // PRI_oNmHighLossToSM
	  // 
	  PRI_oNmHighLossToSM.BackColor = System.Drawing.SystemColors.Control;
	  PRI_oNmHighLossToSM.DecimalPlaces = 0;
	  PRI_oNmHighLossToSM.FocusOnUpDown = false;
	  PRI_oNmHighLossToSM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oNmHighLossToSM.FormatString = null;
	  PRI_oNmHighLossToSM.FormatText = false;
	  PRI_oNmHighLossToSM.HandleMouseEnter = false;
	  PRI_oNmHighLossToSM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	  PRI_oNmHighLossToSM.Location = new System.Drawing.Point(188, 24);
	  PRI_oNmHighLossToSM.Name = "PRI_oNmHighLossToSM";
	  PRI_oNmHighLossToSM.ReadOnly = false;
	  PRI_oNmHighLossToSM.RightToLeft = System.Windows.Forms.RightToLeft.No;
	  PRI_oNmHighLossToSM.SelectAllOnEnter = false;
	  PRI_oNmHighLossToSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oNmHighLossToSM.TabIndex = 1;
	  PRI_oNmHighLossToSM.Value = new decimal(new int[] {
				0,
				0,
				0,
				0});
	  // 
	  // PRI_oLblHighLossSM
	  // 
	  PRI_oLblHighLossSM.AutoSize = true;
	  PRI_oLblHighLossSM.Location = new System.Drawing.Point(42, 28);
	  PRI_oLblHighLossSM.Name = "PRI_oLblHighLossSM";
	  PRI_oLblHighLossSM.Size = new System.Drawing.Size(32, 16);
	  PRI_oLblHighLossSM.TabIndex = 3;
	  PRI_oLblHighLossSM.Text = "Alert";
	  // 
	  // PRI_oTxtProfitToSM
	  // 
	  PRI_oTxtProfitToSM.Location = new System.Drawing.Point(188, 72);
	  PRI_oTxtProfitToSM.Name = "PRI_oTxtProfitToSM";
	  PRI_oTxtProfitToSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtProfitToSM.TabIndex = 5;
	  PRI_oTxtProfitToSM.Text = "+Infinity";
	  // 
	  // PRI_oTxtHighLossFromSM
	  // 
	  PRI_oTxtHighLossFromSM.Location = new System.Drawing.Point(82, 24);
	  PRI_oTxtHighLossFromSM.Name = "PRI_oTxtHighLossFromSM";
	  PRI_oTxtHighLossFromSM.Size = new System.Drawing.Size(88, 20);
	  PRI_oTxtHighLossFromSM.TabIndex = 0;
	  PRI_oTxtHighLossFromSM.Text = "-Infinity";
	  // 
	  // PRI_oTbpShortcuts
	  // 
	  PRI_oTbpShortcuts.BackColor = System.Drawing.Color.White;
	  PRI_oTbpShortcuts.Controls.Add(PRI_oTbHot);
	  PRI_oTbpShortcuts.Location = new System.Drawing.Point(4, 25);
	  PRI_oTbpShortcuts.Name = "PRI_oTbpShortcuts";
	  PRI_oTbpShortcuts.Size = new System.Drawing.Size(374, 617);
	  PRI_oTbpShortcuts.TabIndex = 5;
	  PRI_oTbpShortcuts.Text = "Shortcuts";
	  // 
	  // PRI_oTbHot
	  // 
	  PRI_oTbHot.Controls.Add(PRI_oTbpCommon);
	  PRI_oTbHot.Controls.Add(PRI_oTbpWindows);
	  PRI_oTbHot.Dock = System.Windows.Forms.DockStyle.Fill;
	  PRI_oTbHot.Location = new System.Drawing.Point(0, 0);
	  PRI_oTbHot.Multiline = true;
	  PRI_oTbHot.Name = "PRI_oTbHot";
	  PRI_oTbHot.SelectedIndex = 0;
	  PRI_oTbHot.Size = new System.Drawing.Size(374, 617);
	  PRI_oTbHot.TabIndex = 0;
	  // 
	  // PRI_oTbpCommon
	  // 
	  PRI_oTbpCommon.AutoScroll = true;
	  PRI_oTbpCommon.BackColor = System.Drawing.Color.White;
	  PRI_oTbpCommon.Controls.Add(PRI_oGpPrice);
	  PRI_oTbpCommon.Controls.Add(PRI_oGpHotGeneral);
	  PRI_oTbpCommon.Controls.Add(PRI_oGpGlobal);
	  PRI_oTbpCommon.Controls.Add(PRI_oGpQty);
	  PRI_oTbpCommon.Controls.Add(PRI_oGpGridCol);
	  PRI_oTbpCommon.Controls.Add(PRI_oChkHotSHSymbolTree);
	  PRI_oTbpCommon.Controls.Add(PRI_oTxtHotSHSymbolTree);
	  PRI_oTbpCommon.Location = new System.Drawing.Point(4, 25);
	  PRI_oTbpCommon.Name = "PRI_oTbpCommon";
	  PRI_oTbpCommon.Size = new System.Drawing.Size(366, 588);
	  PRI_oTbpCommon.TabIndex = 0;
	  PRI_oTbpCommon.Text = "Common";
	  // 
	  // PRI_oGpPrice
	  // 
	  PRI_oGpPrice.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpPrice.Controls.Add(PRI_oTxtHotPriceDown);
	  PRI_oGpPrice.Controls.Add(PRI_oChkPrice);
	  PRI_oGpPrice.Controls.Add(PRI_oChkHotPriceUp);
	  PRI_oGpPrice.Controls.Add(PRI_oTxtHotPriceUp);
	  PRI_oGpPrice.Controls.Add(PRI_oChkHotPriceDown);
	  PRI_oGpPrice.Location = new System.Drawing.Point(10, 352);
	  PRI_oGpPrice.Name = "PRI_oGpPrice";
	  PRI_oGpPrice.Size = new System.Drawing.Size(348, 80);
	  PRI_oGpPrice.TabIndex = 3;
	  PRI_oGpPrice.TabStop = false;
	  PRI_oGpPrice.Text = "                               ";
	  // 
	  // PRI_oTxtHotPriceDown
	  // 
	  PRI_oTxtHotPriceDown.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotPriceDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotPriceDown.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotPriceDown.Location = new System.Drawing.Point(164, 46);
	  PRI_oTxtHotPriceDown.Name = "PRI_oTxtHotPriceDown";
	  PRI_oTxtHotPriceDown.ReadOnly = true;
	  PRI_oTxtHotPriceDown.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotPriceDown.TabIndex = 4;
	  PRI_oTxtHotPriceDown.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotPriceDown.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotPriceDown.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkPrice
	  // 
	  PRI_oChkPrice.AutoSize = true;
	  PRI_oChkPrice.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkPrice.ForeColor = System.Drawing.Color.Black;
	  PRI_oChkPrice.Location = new System.Drawing.Point(12, -1);
	  PRI_oChkPrice.Name = "PRI_oChkPrice";
	  PRI_oChkPrice.Size = new System.Drawing.Size(98, 21);
	  PRI_oChkPrice.TabIndex = 0;
	  PRI_oChkPrice.Text = "Price Spinner";
	  // 
	  // PRI_oChkHotPriceUp
	  // 
	  PRI_oChkHotPriceUp.AutoSize = true;
	  PRI_oChkHotPriceUp.Checked = true;
	  PRI_oChkHotPriceUp.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotPriceUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotPriceUp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotPriceUp.Location = new System.Drawing.Point(16, 24);
	  PRI_oChkHotPriceUp.Name = "PRI_oChkHotPriceUp";
	  PRI_oChkHotPriceUp.Size = new System.Drawing.Size(46, 21);
	  PRI_oChkHotPriceUp.TabIndex = 1;
	  PRI_oChkHotPriceUp.Text = "Up";
	  PRI_oChkHotPriceUp.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotPriceUp.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotPriceUp
	  // 
	  PRI_oTxtHotPriceUp.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotPriceUp.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotPriceUp.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotPriceUp.Location = new System.Drawing.Point(164, 22);
	  PRI_oTxtHotPriceUp.Name = "PRI_oTxtHotPriceUp";
	  PRI_oTxtHotPriceUp.ReadOnly = true;
	  PRI_oTxtHotPriceUp.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotPriceUp.TabIndex = 2;
	  PRI_oTxtHotPriceUp.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotPriceUp.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotPriceUp.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkHotPriceDown
	  // 
	  PRI_oChkHotPriceDown.AutoSize = true;
	  PRI_oChkHotPriceDown.Checked = true;
	  PRI_oChkHotPriceDown.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotPriceDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotPriceDown.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotPriceDown.Location = new System.Drawing.Point(16, 48);
	  PRI_oChkHotPriceDown.Name = "PRI_oChkHotPriceDown";
	  PRI_oChkHotPriceDown.Size = new System.Drawing.Size(60, 21);
	  PRI_oChkHotPriceDown.TabIndex = 3;
	  PRI_oChkHotPriceDown.Text = "Down";
	  PRI_oChkHotPriceDown.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotPriceDown.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oGpHotGeneral
	  // 
	  PRI_oGpHotGeneral.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpHotGeneral.Controls.Add(PRI_oChkHotRefreshWindow);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oTxtHotRefreshWindow);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oChkHotRowContextMenu);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oChkHotToolbarMenu);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oTxtHotToolbarMenu);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oChkGeneral);
	  PRI_oGpHotGeneral.Controls.Add(PRI_oTxtHotRowContextMenu);
	  PRI_oGpHotGeneral.Location = new System.Drawing.Point(10, 83);
	  PRI_oGpHotGeneral.Name = "PRI_oGpHotGeneral";
	  PRI_oGpHotGeneral.Size = new System.Drawing.Size(348, 100);
	  PRI_oGpHotGeneral.TabIndex = 1;
	  PRI_oGpHotGeneral.TabStop = false;
	  PRI_oGpHotGeneral.Text = "                      ";
	  // 
	  // PRI_oChkHotRefreshWindow
	  // 
	  PRI_oChkHotRefreshWindow.AutoSize = true;
	  PRI_oChkHotRefreshWindow.Checked = true;
	  PRI_oChkHotRefreshWindow.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotRefreshWindow.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotRefreshWindow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotRefreshWindow.Location = new System.Drawing.Point(20, 69);
	  PRI_oChkHotRefreshWindow.Name = "PRI_oChkHotRefreshWindow";
	  PRI_oChkHotRefreshWindow.Size = new System.Drawing.Size(113, 21);
	  PRI_oChkHotRefreshWindow.TabIndex = 5;
	  PRI_oChkHotRefreshWindow.Text = "Refresh Window";
	  PRI_oChkHotRefreshWindow.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotRefreshWindow.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotRefreshWindow
	  // 
	  PRI_oTxtHotRefreshWindow.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotRefreshWindow.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotRefreshWindow.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotRefreshWindow.Location = new System.Drawing.Point(164, 67);
	  PRI_oTxtHotRefreshWindow.Name = "PRI_oTxtHotRefreshWindow";
	  PRI_oTxtHotRefreshWindow.ReadOnly = true;
	  PRI_oTxtHotRefreshWindow.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotRefreshWindow.TabIndex = 6;
	  PRI_oTxtHotRefreshWindow.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotRefreshWindow.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotRefreshWindow.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkHotRowContextMenu
	  // 
	  PRI_oChkHotRowContextMenu.AutoSize = true;
	  PRI_oChkHotRowContextMenu.Checked = true;
	  PRI_oChkHotRowContextMenu.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotRowContextMenu.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotRowContextMenu.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotRowContextMenu.Location = new System.Drawing.Point(20, 46);
	  PRI_oChkHotRowContextMenu.Name = "PRI_oChkHotRowContextMenu";
	  PRI_oChkHotRowContextMenu.Size = new System.Drawing.Size(126, 21);
	  PRI_oChkHotRowContextMenu.TabIndex = 3;
	  PRI_oChkHotRowContextMenu.Text = "Row Context Menu";
	  PRI_oChkHotRowContextMenu.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotRowContextMenu.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oChkHotToolbarMenu
	  // 
	  PRI_oChkHotToolbarMenu.AutoSize = true;
	  PRI_oChkHotToolbarMenu.Checked = true;
	  PRI_oChkHotToolbarMenu.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotToolbarMenu.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotToolbarMenu.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotToolbarMenu.Location = new System.Drawing.Point(20, 24);
	  PRI_oChkHotToolbarMenu.Name = "PRI_oChkHotToolbarMenu";
	  PRI_oChkHotToolbarMenu.Size = new System.Drawing.Size(98, 21);
	  PRI_oChkHotToolbarMenu.TabIndex = 1;
	  PRI_oChkHotToolbarMenu.Text = "Toolbar Menu";
	  PRI_oChkHotToolbarMenu.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotToolbarMenu.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotToolbarMenu
	  // 
	  PRI_oTxtHotToolbarMenu.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotToolbarMenu.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotToolbarMenu.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotToolbarMenu.Location = new System.Drawing.Point(164, 22);
	  PRI_oTxtHotToolbarMenu.Name = "PRI_oTxtHotToolbarMenu";
	  PRI_oTxtHotToolbarMenu.ReadOnly = true;
	  PRI_oTxtHotToolbarMenu.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotToolbarMenu.TabIndex = 2;
	  PRI_oTxtHotToolbarMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotToolbarMenu.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotToolbarMenu.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkGeneral
	  // 
	  PRI_oChkGeneral.AutoSize = true;
	  PRI_oChkGeneral.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkGeneral.ForeColor = System.Drawing.Color.Black;
	  PRI_oChkGeneral.Location = new System.Drawing.Point(12, -2);
	  PRI_oChkGeneral.Name = "PRI_oChkGeneral";
	  PRI_oChkGeneral.Size = new System.Drawing.Size(71, 21);
	  PRI_oChkGeneral.TabIndex = 0;
	  PRI_oChkGeneral.Text = "General";
	  PRI_oChkGeneral.Click += new System.EventHandler(ChkEnDisClicked);
	  // 
	  // PRI_oTxtHotRowContextMenu
	  // 
	  PRI_oTxtHotRowContextMenu.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotRowContextMenu.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotRowContextMenu.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotRowContextMenu.Location = new System.Drawing.Point(164, 44);
	  PRI_oTxtHotRowContextMenu.Name = "PRI_oTxtHotRowContextMenu";
	  PRI_oTxtHotRowContextMenu.ReadOnly = true;
	  PRI_oTxtHotRowContextMenu.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotRowContextMenu.TabIndex = 4;
	  PRI_oTxtHotRowContextMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotRowContextMenu.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotRowContextMenu.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oGpGlobal
	  // 
	  PRI_oGpGlobal.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpGlobal.Controls.Add(PRI_oTxtHotCenterLTP);
	  PRI_oGpGlobal.Controls.Add(PRI_oChkHotCenterLTP);
	  PRI_oGpGlobal.Controls.Add(PRI_oChkGlobal);
	  PRI_oGpGlobal.Location = new System.Drawing.Point(8, 6);
	  PRI_oGpGlobal.Name = "PRI_oGpGlobal";
	  PRI_oGpGlobal.Size = new System.Drawing.Size(350, 68);
	  PRI_oGpGlobal.TabIndex = 0;
	  PRI_oGpGlobal.TabStop = false;
	  PRI_oGpGlobal.Text = "                  ";
	  // 
	  // PRI_oTxtHotCenterLTP
	  // 
	  PRI_oTxtHotCenterLTP.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotCenterLTP.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotCenterLTP.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotCenterLTP.Location = new System.Drawing.Point(164, 28);
	  PRI_oTxtHotCenterLTP.Name = "PRI_oTxtHotCenterLTP";
	  PRI_oTxtHotCenterLTP.ReadOnly = true;
	  PRI_oTxtHotCenterLTP.Size = new System.Drawing.Size(176, 20);
	  PRI_oTxtHotCenterLTP.TabIndex = 2;
	  PRI_oTxtHotCenterLTP.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotCenterLTP.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotCenterLTP.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkHotCenterLTP
	  // 
	  PRI_oChkHotCenterLTP.Checked = true;
	  PRI_oChkHotCenterLTP.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotCenterLTP.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotCenterLTP.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotCenterLTP.Location = new System.Drawing.Point(16, 24);
	  PRI_oChkHotCenterLTP.Name = "PRI_oChkHotCenterLTP";
	  PRI_oChkHotCenterLTP.Size = new System.Drawing.Size(138, 36);
	  PRI_oChkHotCenterLTP.TabIndex = 1;
	  PRI_oChkHotCenterLTP.Text = "Center Last Trade in Order Book";
	  PRI_oChkHotCenterLTP.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotCenterLTP.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oChkGlobal
	  // 
	  PRI_oChkGlobal.AutoSize = true;
	  PRI_oChkGlobal.BackColor = System.Drawing.Color.Transparent;
	  PRI_oChkGlobal.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkGlobal.ForeColor = System.Drawing.Color.Black;
	  PRI_oChkGlobal.Location = new System.Drawing.Point(10, -1);
	  PRI_oChkGlobal.Name = "PRI_oChkGlobal";
	  PRI_oChkGlobal.Size = new System.Drawing.Size(62, 21);
	  PRI_oChkGlobal.TabIndex = 0;
	  PRI_oChkGlobal.Text = "Global";
	  PRI_oChkGlobal.UseVisualStyleBackColor = false;
	  PRI_oChkGlobal.Click += new System.EventHandler(ChkEnDisClicked);
	  // 
	  // PRI_oGpQty
	  // 
	  PRI_oGpQty.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpQty.Controls.Add(PRI_oChkQty);
	  PRI_oGpQty.Controls.Add(PRI_oChkHotSizeDown);
	  PRI_oGpQty.Controls.Add(PRI_oTxtHotSizeDown);
	  PRI_oGpQty.Controls.Add(PRI_oChkHotSizeUp);
	  PRI_oGpQty.Controls.Add(PRI_oTxtHotSizeUp);
	  PRI_oGpQty.Location = new System.Drawing.Point(10, 441);
	  PRI_oGpQty.Name = "PRI_oGpQty";
	  PRI_oGpQty.Size = new System.Drawing.Size(348, 76);
	  PRI_oGpQty.TabIndex = 4;
	  PRI_oGpQty.TabStop = false;
	  PRI_oGpQty.Text = "                                     ";
	  // 
	  // PRI_oChkQty
	  // 
	  PRI_oChkQty.AutoSize = true;
	  PRI_oChkQty.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkQty.ForeColor = System.Drawing.Color.Black;
	  PRI_oChkQty.Location = new System.Drawing.Point(12, -2);
	  PRI_oChkQty.Name = "PRI_oChkQty";
	  PRI_oChkQty.Size = new System.Drawing.Size(118, 21);
	  PRI_oChkQty.TabIndex = 0;
	  PRI_oChkQty.Text = "Quantity Spinner";
	  PRI_oChkQty.Click += new System.EventHandler(ChkEnDisClicked);
	  // 
	  // PRI_oChkHotSizeDown
	  // 
	  PRI_oChkHotSizeDown.AutoSize = true;
	  PRI_oChkHotSizeDown.Checked = true;
	  PRI_oChkHotSizeDown.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotSizeDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotSizeDown.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotSizeDown.Location = new System.Drawing.Point(18, 48);
	  PRI_oChkHotSizeDown.Name = "PRI_oChkHotSizeDown";
	  PRI_oChkHotSizeDown.Size = new System.Drawing.Size(60, 21);
	  PRI_oChkHotSizeDown.TabIndex = 3;
	  PRI_oChkHotSizeDown.Text = "Down";
	  PRI_oChkHotSizeDown.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotSizeDown.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotSizeDown
	  // 
	  PRI_oTxtHotSizeDown.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotSizeDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotSizeDown.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotSizeDown.Location = new System.Drawing.Point(164, 45);
	  PRI_oTxtHotSizeDown.Name = "PRI_oTxtHotSizeDown";
	  PRI_oTxtHotSizeDown.ReadOnly = true;
	  PRI_oTxtHotSizeDown.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotSizeDown.TabIndex = 4;
	  PRI_oTxtHotSizeDown.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotSizeDown.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotSizeDown.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkHotSizeUp
	  // 
	  PRI_oChkHotSizeUp.AutoSize = true;
	  PRI_oChkHotSizeUp.Checked = true;
	  PRI_oChkHotSizeUp.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotSizeUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotSizeUp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotSizeUp.Location = new System.Drawing.Point(18, 24);
	  PRI_oChkHotSizeUp.Name = "PRI_oChkHotSizeUp";
	  PRI_oChkHotSizeUp.Size = new System.Drawing.Size(46, 21);
	  PRI_oChkHotSizeUp.TabIndex = 1;
	  PRI_oChkHotSizeUp.Text = "Up";
	  PRI_oChkHotSizeUp.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotSizeUp.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotSizeUp
	  // 
	  PRI_oTxtHotSizeUp.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotSizeUp.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotSizeUp.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotSizeUp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oTxtHotSizeUp.Location = new System.Drawing.Point(164, 20);
	  PRI_oTxtHotSizeUp.Name = "PRI_oTxtHotSizeUp";
	  PRI_oTxtHotSizeUp.ReadOnly = true;
	  PRI_oTxtHotSizeUp.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotSizeUp.TabIndex = 2;
	  PRI_oTxtHotSizeUp.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotSizeUp.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotSizeUp.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oGpGridCol
	  // 
	  PRI_oGpGridCol.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oGpGridCol.Controls.Add(PRI_oChkHotColAddRemove);
	  PRI_oGpGridCol.Controls.Add(PRI_oTxtHotColAddRemove);
	  PRI_oGpGridCol.Controls.Add(PRI_oChkGridColumn);
	  PRI_oGpGridCol.Controls.Add(PRI_oChkHotColSizeHeader);
	  PRI_oGpGridCol.Controls.Add(PRI_oTxtHotColSizeHeader);
	  PRI_oGpGridCol.Controls.Add(PRI_oChkHotColSizeContent);
	  PRI_oGpGridCol.Controls.Add(PRI_oTxtHotColSizeContent);
	  PRI_oGpGridCol.Controls.Add(PRI_oChkHotColSizeFit);
	  PRI_oGpGridCol.Controls.Add(PRI_oTxtHotColSizeFit);
	  PRI_oGpGridCol.Controls.Add(PRI_oChkHotColContMenu);
	  PRI_oGpGridCol.Controls.Add(PRI_oTxtHotColContMenu);
	  PRI_oGpGridCol.Location = new System.Drawing.Point(10, 193);
	  PRI_oGpGridCol.Name = "PRI_oGpGridCol";
	  PRI_oGpGridCol.Size = new System.Drawing.Size(348, 150);
	  PRI_oGpGridCol.TabIndex = 2;
	  PRI_oGpGridCol.TabStop = false;
	  PRI_oGpGridCol.Text = "                             ";
	  // 
	  // PRI_oChkHotColAddRemove
	  // 
	  PRI_oChkHotColAddRemove.AutoSize = true;
	  PRI_oChkHotColAddRemove.Checked = true;
	  PRI_oChkHotColAddRemove.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotColAddRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotColAddRemove.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotColAddRemove.Location = new System.Drawing.Point(18, 47);
	  PRI_oChkHotColAddRemove.Name = "PRI_oChkHotColAddRemove";
	  PRI_oChkHotColAddRemove.Size = new System.Drawing.Size(138, 21);
	  PRI_oChkHotColAddRemove.TabIndex = 3;
	  PRI_oChkHotColAddRemove.Text = "Add/Remove Columns";
	  PRI_oChkHotColAddRemove.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotColAddRemove.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotColAddRemove
	  // 
	  PRI_oTxtHotColAddRemove.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotColAddRemove.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotColAddRemove.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotColAddRemove.Location = new System.Drawing.Point(164, 46);
	  PRI_oTxtHotColAddRemove.Name = "PRI_oTxtHotColAddRemove";
	  PRI_oTxtHotColAddRemove.ReadOnly = true;
	  PRI_oTxtHotColAddRemove.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotColAddRemove.TabIndex = 4;
	  PRI_oTxtHotColAddRemove.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotColAddRemove.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotColAddRemove.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkGridColumn
	  // 
	  PRI_oChkGridColumn.AutoSize = true;
	  PRI_oChkGridColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkGridColumn.ForeColor = System.Drawing.Color.Black;
	  PRI_oChkGridColumn.Location = new System.Drawing.Point(12, -2);
	  PRI_oChkGridColumn.Name = "PRI_oChkGridColumn";
	  PRI_oChkGridColumn.Size = new System.Drawing.Size(92, 21);
	  PRI_oChkGridColumn.TabIndex = 0;
	  PRI_oChkGridColumn.Text = "Grid Column";
	  PRI_oChkGridColumn.Click += new System.EventHandler(ChkEnDisClicked);
	  // 
	  // PRI_oChkHotColSizeHeader
	  // 
	  PRI_oChkHotColSizeHeader.AutoSize = true;
	  PRI_oChkHotColSizeHeader.Checked = true;
	  PRI_oChkHotColSizeHeader.CheckState = System.Windows.Forms.CheckState.Checked;
	  PRI_oChkHotColSizeHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
	  PRI_oChkHotColSizeHeader.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
	  PRI_oChkHotColSizeHeader.Location = new System.Drawing.Point(18, 118);
	  PRI_oChkHotColSizeHeader.Name = "PRI_oChkHotColSizeHeader";
	  PRI_oChkHotColSizeHeader.Size = new System.Drawing.Size(106, 21);
	  PRI_oChkHotColSizeHeader.TabIndex = 9;
	  PRI_oChkHotColSizeHeader.Text = "Size to Header";
	  PRI_oChkHotColSizeHeader.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
	  PRI_oChkHotColSizeHeader.Click += new System.EventHandler(ChkKeysClicked);
	  // 
	  // PRI_oTxtHotColSizeHeader
	  // 
	  PRI_oTxtHotColSizeHeader.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
	  PRI_oTxtHotColSizeHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
	  PRI_oTxtHotColSizeHeader.ContextMenu = PRI_oMnuDummy;
	  PRI_oTxtHotColSizeHeader.Location = new System.Drawing.Point(164, 114);
	  PRI_oTxtHotColSizeHeader.Name = "PRI_oTxtHotColSizeHeader";
	  PRI_oTxtHotColSizeHeader.ReadOnly = true;
	  PRI_oTxtHotColSizeHeader.Size = new System.Drawing.Size(175, 20);
	  PRI_oTxtHotColSizeHeader.TabIndex = 10;
	  PRI_oTxtHotColSizeHeader.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtKeyDown);
	  PRI_oTxtHotColSizeHeader.KeyUp += new System.Windows.Forms.KeyEventHandler(TxtKeyUp);
	  PRI_oTxtHotColSizeHeader.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
	  // 
	  // PRI_oChkHotColSizeContent
	  // 
	  PRI_oChkHotColSizeContent.AutoSize = true;
	  PRI_oChkHotColSizeContent.Checked = true;
	  PRI_oChkHotColSizeContent.CheckState = System.Windows.Forms.CheckState.Checked;
	 }
		
		#endregion
	}
}
