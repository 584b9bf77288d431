/*
 * Configures the Preferences form's alert-suppression checkboxes, each wired to ChkCheckedChanged,
 * the "Show For" seconds spinners, and the RMS tab's threshold groups.
 */
using com.prideren.omne.om;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Grid;
using _Excel = Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
	public partial class Preferences : KeyForm
	{
		/// <summary>
		/// Only sets properties, so every control it touches must already be constructed, or the
		/// first assignment throws.
		/// </summary>
		private void InitializeComponentPart4()
		{
			this.PRI_oChkSLAlert.Name = "PRI_oChkSLAlert";
			this.PRI_oChkSLAlert.Size = new System.Drawing.Size(195, 21);
			this.PRI_oChkSLAlert.TabIndex = 8;
			this.PRI_oChkSLAlert.Text = "Suppress Selective Load warning";
			this.PRI_oChkSLAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkPRAlert.AutoSize = true;
			this.PRI_oChkPRAlert.Checked = true;
			this.PRI_oChkPRAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkPRAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkPRAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkPRAlert.Location = new System.Drawing.Point(24, 179);
			this.PRI_oChkPRAlert.Name = "PRI_oChkPRAlert";
			this.PRI_oChkPRAlert.Size = new System.Drawing.Size(138, 21);
			this.PRI_oChkPRAlert.TabIndex = 7;
			this.PRI_oChkPRAlert.Text = "Suppress price alerts";
			this.PRI_oChkPRAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkALAlert.AutoSize = true;
			this.PRI_oChkALAlert.Checked = true;
			this.PRI_oChkALAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkALAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkALAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkALAlert.Location = new System.Drawing.Point(24, 156);
			this.PRI_oChkALAlert.Name = "PRI_oChkALAlert";
			this.PRI_oChkALAlert.Size = new System.Drawing.Size(190, 21);
			this.PRI_oChkALAlert.TabIndex = 6;
			this.PRI_oChkALAlert.Text = "Suppress auto liquidating alerts";
			this.PRI_oChkALAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkPOAlert.AutoSize = true;
			this.PRI_oChkPOAlert.Checked = true;
			this.PRI_oChkPOAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkPOAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkPOAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkPOAlert.Location = new System.Drawing.Point(24, 110);
			this.PRI_oChkPOAlert.Name = "PRI_oChkPOAlert";
			this.PRI_oChkPOAlert.Size = new System.Drawing.Size(163, 21);
			this.PRI_oChkPOAlert.TabIndex = 4;
			this.PRI_oChkPOAlert.Text = "Suppress new order alerts";
			this.PRI_oChkPOAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkExceptionAlert.AutoSize = true;
			this.PRI_oChkExceptionAlert.Checked = true;
			this.PRI_oChkExceptionAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkExceptionAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkExceptionAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkExceptionAlert.Location = new System.Drawing.Point(24, 87);
			this.PRI_oChkExceptionAlert.Name = "PRI_oChkExceptionAlert";
			this.PRI_oChkExceptionAlert.Size = new System.Drawing.Size(162, 21);
			this.PRI_oChkExceptionAlert.TabIndex = 3;
			this.PRI_oChkExceptionAlert.Text = "Suppress exception alerts";
			this.PRI_oChkExceptionAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkOrderAlert.AutoSize = true;
			this.PRI_oChkOrderAlert.Checked = true;
			this.PRI_oChkOrderAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkOrderAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkOrderAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkOrderAlert.Location = new System.Drawing.Point(24, 64);
			this.PRI_oChkOrderAlert.Name = "PRI_oChkOrderAlert";
			this.PRI_oChkOrderAlert.Size = new System.Drawing.Size(213, 21);
			this.PRI_oChkOrderAlert.TabIndex = 2;
			this.PRI_oChkOrderAlert.Text = "Suppress modify/cancel failed alerts";
			this.PRI_oChkOrderAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkRMSWarning.AutoSize = true;
			this.PRI_oChkRMSWarning.Checked = true;
			this.PRI_oChkRMSWarning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkRMSWarning.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkRMSWarning.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkRMSWarning.Location = new System.Drawing.Point(24, 41);
			this.PRI_oChkRMSWarning.Name = "PRI_oChkRMSWarning";
			this.PRI_oChkRMSWarning.Size = new System.Drawing.Size(147, 21);
			this.PRI_oChkRMSWarning.TabIndex = 1;
			this.PRI_oChkRMSWarning.Text = "Suppress RMS warnings";
			this.PRI_oChkRMSWarning.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oChkFillAlert.AutoSize = true;
			this.PRI_oChkFillAlert.Checked = true;
			this.PRI_oChkFillAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkFillAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkFillAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkFillAlert.Location = new System.Drawing.Point(24, 18);
			this.PRI_oChkFillAlert.Name = "PRI_oChkFillAlert";
			this.PRI_oChkFillAlert.Size = new System.Drawing.Size(154, 21);
			this.PRI_oChkFillAlert.TabIndex = 0;
			this.PRI_oChkFillAlert.Text = "Suppress order fill alerts";
			this.PRI_oChkFillAlert.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
			this.PRI_oGpStayDelays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmPRAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs7);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblPRAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmALAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs6);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblALAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmPOAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs5);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblPOAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmOrderAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs4);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblOrderAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmAdminAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmRMSAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oNmFillAlert);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs3);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs2);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblMs1);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblAdminBroadcast);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblRMSWarning);
			this.PRI_oGpStayDelays.Controls.Add(this.PRI_oLblFillAlert);
			this.PRI_oGpStayDelays.Location = new System.Drawing.Point(12, 440);
			this.PRI_oGpStayDelays.Name = "PRI_oGpStayDelays";
			this.PRI_oGpStayDelays.Size = new System.Drawing.Size(350, 166);
			this.PRI_oGpStayDelays.TabIndex = 2;
			this.PRI_oGpStayDelays.TabStop = false;
			this.PRI_oGpStayDelays.Text = "Show For";
			this.PRI_oNmPRAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmPRAlert.DecimalPlaces = 0;
			this.PRI_oNmPRAlert.FocusOnUpDown = false;
			this.PRI_oNmPRAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmPRAlert.FormatString = null;
			this.PRI_oNmPRAlert.FormatText = false;
			this.PRI_oNmPRAlert.HandleMouseEnter = false;
			this.PRI_oNmPRAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmPRAlert.Location = new System.Drawing.Point(173, 134);
			this.PRI_oNmPRAlert.Name = "PRI_oNmPRAlert";
			this.PRI_oNmPRAlert.ReadOnly = false;
			this.PRI_oNmPRAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmPRAlert.SelectAllOnEnter = false;
			this.PRI_oNmPRAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmPRAlert.TabIndex = 35;
			this.PRI_oNmPRAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblMs7.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs7.Location = new System.Drawing.Point(227, 134);
			this.PRI_oLblMs7.Name = "PRI_oLblMs7";
			this.PRI_oLblMs7.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs7.TabIndex = 37;
			this.PRI_oLblMs7.Text = "sec.";
			this.PRI_oLblMs7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblPRAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPRAlert.Location = new System.Drawing.Point(6, 135);
			this.PRI_oLblPRAlert.Name = "PRI_oLblPRAlert";
			this.PRI_oLblPRAlert.Size = new System.Drawing.Size(155, 18);
			this.PRI_oLblPRAlert.TabIndex = 36;
			this.PRI_oLblPRAlert.Text = "Price alert";
			this.PRI_oLblPRAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oNmALAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmALAlert.DecimalPlaces = 0;
			this.PRI_oNmALAlert.FocusOnUpDown = false;
			this.PRI_oNmALAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmALAlert.FormatString = null;
			this.PRI_oNmALAlert.FormatText = false;
			this.PRI_oNmALAlert.HandleMouseEnter = false;
			this.PRI_oNmALAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmALAlert.Location = new System.Drawing.Point(173, 115);
			this.PRI_oNmALAlert.Name = "PRI_oNmALAlert";
			this.PRI_oNmALAlert.ReadOnly = false;
			this.PRI_oNmALAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmALAlert.SelectAllOnEnter = false;
			this.PRI_oNmALAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmALAlert.TabIndex = 32;
			this.PRI_oNmALAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblMs6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs6.Location = new System.Drawing.Point(227, 115);
			this.PRI_oLblMs6.Name = "PRI_oLblMs6";
			this.PRI_oLblMs6.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs6.TabIndex = 34;
			this.PRI_oLblMs6.Text = "sec.";
			this.PRI_oLblMs6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblALAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblALAlert.Location = new System.Drawing.Point(6, 115);
			this.PRI_oLblALAlert.Name = "PRI_oLblALAlert";
			this.PRI_oLblALAlert.Size = new System.Drawing.Size(155, 18);
			this.PRI_oLblALAlert.TabIndex = 33;
			this.PRI_oLblALAlert.Text = "Account Auto Liquidated";
			this.PRI_oLblALAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oNmPOAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmPOAlert.DecimalPlaces = 0;
			this.PRI_oNmPOAlert.FocusOnUpDown = false;
			this.PRI_oNmPOAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmPOAlert.FormatString = null;
			this.PRI_oNmPOAlert.FormatText = false;
			this.PRI_oNmPOAlert.HandleMouseEnter = false;
			this.PRI_oNmPOAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmPOAlert.Location = new System.Drawing.Point(173, 96);
			this.PRI_oNmPOAlert.Name = "PRI_oNmPOAlert";
			this.PRI_oNmPOAlert.ReadOnly = false;
			this.PRI_oNmPOAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmPOAlert.SelectAllOnEnter = false;
			this.PRI_oNmPOAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmPOAlert.TabIndex = 29;
			this.PRI_oNmPOAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblMs5.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs5.Location = new System.Drawing.Point(227, 96);
			this.PRI_oLblMs5.Name = "PRI_oLblMs5";
			this.PRI_oLblMs5.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs5.TabIndex = 31;
			this.PRI_oLblMs5.Text = "sec.";
			this.PRI_oLblMs5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblPOAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPOAlert.Location = new System.Drawing.Point(20, 96);
			this.PRI_oLblPOAlert.Name = "PRI_oLblPOAlert";
			this.PRI_oLblPOAlert.Size = new System.Drawing.Size(141, 18);
			this.PRI_oLblPOAlert.TabIndex = 30;
			this.PRI_oLblPOAlert.Text = "New Order Placed";
			this.PRI_oLblPOAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oNmOrderAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmOrderAlert.DecimalPlaces = 0;
			this.PRI_oNmOrderAlert.FocusOnUpDown = false;
			this.PRI_oNmOrderAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmOrderAlert.FormatString = null;
			this.PRI_oNmOrderAlert.FormatText = false;
			this.PRI_oNmOrderAlert.HandleMouseEnter = false;
			this.PRI_oNmOrderAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmOrderAlert.Location = new System.Drawing.Point(173, 58);
			this.PRI_oNmOrderAlert.Name = "PRI_oNmOrderAlert";
			this.PRI_oNmOrderAlert.ReadOnly = false;
			this.PRI_oNmOrderAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmOrderAlert.SelectAllOnEnter = false;
			this.PRI_oNmOrderAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmOrderAlert.TabIndex = 2;
			this.PRI_oNmOrderAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblMs4.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs4.Location = new System.Drawing.Point(227, 58);
			this.PRI_oLblMs4.Name = "PRI_oLblMs4";
			this.PRI_oLblMs4.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs4.TabIndex = 28;
			this.PRI_oLblMs4.Text = "sec.";
			this.PRI_oLblMs4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblOrderAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrderAlert.Location = new System.Drawing.Point(20, 58);
			this.PRI_oLblOrderAlert.Name = "PRI_oLblOrderAlert";
			this.PRI_oLblOrderAlert.Size = new System.Drawing.Size(141, 18);
			this.PRI_oLblOrderAlert.TabIndex = 27;
			this.PRI_oLblOrderAlert.Text = "Modify/Cancel Failed";
			this.PRI_oLblOrderAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oNmAdminAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmAdminAlert.DecimalPlaces = 0;
			this.PRI_oNmAdminAlert.FocusOnUpDown = false;
			this.PRI_oNmAdminAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAdminAlert.FormatString = null;
			this.PRI_oNmAdminAlert.FormatText = false;
			this.PRI_oNmAdminAlert.HandleMouseEnter = false;
			this.PRI_oNmAdminAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAdminAlert.Location = new System.Drawing.Point(173, 77);
			this.PRI_oNmAdminAlert.Name = "PRI_oNmAdminAlert";
			this.PRI_oNmAdminAlert.ReadOnly = false;
			this.PRI_oNmAdminAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAdminAlert.SelectAllOnEnter = false;
			this.PRI_oNmAdminAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmAdminAlert.TabIndex = 3;
			this.PRI_oNmAdminAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oNmRMSAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmRMSAlert.DecimalPlaces = 0;
			this.PRI_oNmRMSAlert.FocusOnUpDown = false;
			this.PRI_oNmRMSAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmRMSAlert.FormatString = null;
			this.PRI_oNmRMSAlert.FormatText = false;
			this.PRI_oNmRMSAlert.HandleMouseEnter = false;
			this.PRI_oNmRMSAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmRMSAlert.Location = new System.Drawing.Point(173, 39);
			this.PRI_oNmRMSAlert.Name = "PRI_oNmRMSAlert";
			this.PRI_oNmRMSAlert.ReadOnly = false;
			this.PRI_oNmRMSAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmRMSAlert.SelectAllOnEnter = false;
			this.PRI_oNmRMSAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmRMSAlert.TabIndex = 1;
			this.PRI_oNmRMSAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oNmFillAlert.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmFillAlert.DecimalPlaces = 0;
			this.PRI_oNmFillAlert.FocusOnUpDown = false;
			this.PRI_oNmFillAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmFillAlert.FormatString = null;
			this.PRI_oNmFillAlert.FormatText = false;
			this.PRI_oNmFillAlert.HandleMouseEnter = false;
			this.PRI_oNmFillAlert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmFillAlert.Location = new System.Drawing.Point(173, 20);
			this.PRI_oNmFillAlert.Name = "PRI_oNmFillAlert";
			this.PRI_oNmFillAlert.ReadOnly = false;
			this.PRI_oNmFillAlert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmFillAlert.SelectAllOnEnter = false;
			this.PRI_oNmFillAlert.Size = new System.Drawing.Size(50, 20);
			this.PRI_oNmFillAlert.TabIndex = 0;
			this.PRI_oNmFillAlert.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblMs3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs3.Location = new System.Drawing.Point(227, 77);
			this.PRI_oLblMs3.Name = "PRI_oLblMs3";
			this.PRI_oLblMs3.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs3.TabIndex = 25;
			this.PRI_oLblMs3.Text = "sec.";
			this.PRI_oLblMs3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblMs2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs2.Location = new System.Drawing.Point(227, 39);
			this.PRI_oLblMs2.Name = "PRI_oLblMs2";
			this.PRI_oLblMs2.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs2.TabIndex = 24;
			this.PRI_oLblMs2.Text = "sec.";
			this.PRI_oLblMs2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblMs1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMs1.Location = new System.Drawing.Point(227, 20);
			this.PRI_oLblMs1.Name = "PRI_oLblMs1";
			this.PRI_oLblMs1.Size = new System.Drawing.Size(54, 18);
			this.PRI_oLblMs1.TabIndex = 23;
			this.PRI_oLblMs1.Text = "sec.";
			this.PRI_oLblMs1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblAdminBroadcast.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAdminBroadcast.Location = new System.Drawing.Point(20, 77);
			this.PRI_oLblAdminBroadcast.Name = "PRI_oLblAdminBroadcast";
			this.PRI_oLblAdminBroadcast.Size = new System.Drawing.Size(141, 18);
			this.PRI_oLblAdminBroadcast.TabIndex = 22;
			this.PRI_oLblAdminBroadcast.Text = "Admin Message";
			this.PRI_oLblAdminBroadcast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblRMSWarning.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblRMSWarning.Location = new System.Drawing.Point(20, 39);
			this.PRI_oLblRMSWarning.Name = "PRI_oLblRMSWarning";
			this.PRI_oLblRMSWarning.Size = new System.Drawing.Size(141, 18);
			this.PRI_oLblRMSWarning.TabIndex = 20;
			this.PRI_oLblRMSWarning.Text = "RMS Warning";
			this.PRI_oLblRMSWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblFillAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblFillAlert.Location = new System.Drawing.Point(20, 20);
			this.PRI_oLblFillAlert.Name = "PRI_oLblFillAlert";
			this.PRI_oLblFillAlert.Size = new System.Drawing.Size(141, 18);
			this.PRI_oLblFillAlert.TabIndex = 18;
			this.PRI_oLblFillAlert.Text = "Order Filled";
			this.PRI_oLblFillAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oTbpRMS.AutoScroll = true;
			this.PRI_oTbpRMS.BackColor = System.Drawing.Color.White;
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oLblThColors);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oLblThSound);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpOPL);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpPL);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpFrequency);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpQL);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpAM);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpNOV);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpAccBal);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpMaxAllLoss);
			this.PRI_oTbpRMS.Controls.Add(this.PRI_oGpSM);
			this.PRI_oTbpRMS.Location = new System.Drawing.Point(4, 25);
			this.PRI_oTbpRMS.Name = "PRI_oTbpRMS";
			this.PRI_oTbpRMS.Size = new System.Drawing.Size(374, 617);
			this.PRI_oTbpRMS.TabIndex = 4;
			this.PRI_oTbpRMS.Text = "RMS";
			this.PRI_oLblThColors.AutoSize = true;
			this.PRI_oLblThColors.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblThColors.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblThColors.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblThColors.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.PRI_oLblThColors.Location = new System.Drawing.Point(138, 517);
			this.PRI_oLblThColors.Name = "PRI_oLblThColors";
			this.PRI_oLblThColors.ShowFocusRect = true;
			this.PRI_oLblThColors.Size = new System.Drawing.Size(117, 16);
			this.PRI_oLblThColors.TabIndex = 34;
			this.PRI_oLblThColors.TabStop = true;
			this.PRI_oLblThColors.Tag2 = null;
			this.PRI_oLblThColors.Text = "Configure Alert Colors";
			this.PRI_oLblThColors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblThColors.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblThColors.OnEnterPressed += new System.Windows.Forms.MethodInvoker(LblThColorEnterPressed);
			this.PRI_oLblThColors.Click += new System.EventHandler(LblThColorClicked);
			this.PRI_oLblThSound.AutoSize = true;
			this.PRI_oLblThSound.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblThSound.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblThSound.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblThSound.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.PRI_oLblThSound.Location = new System.Drawing.Point(13, 517);
			this.PRI_oLblThSound.Name = "PRI_oLblThSound";
			this.PRI_oLblThSound.ShowFocusRect = true;
			this.PRI_oLblThSound.Size = new System.Drawing.Size(120, 16);
			this.PRI_oLblThSound.TabIndex = 33;
			this.PRI_oLblThSound.TabStop = true;
			this.PRI_oLblThSound.Tag2 = null;
			this.PRI_oLblThSound.Text = "Configure Alert Sounds";
			this.PRI_oLblThSound.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblThSound.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblThSound.OnEnterPressed += new System.Windows.Forms.MethodInvoker(LblThSoundEnterPressed);
			this.PRI_oLblThSound.Click += new System.EventHandler(LblThSoundClicked);
			this.PRI_oGpOPL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpOPL.Controls.Add(this.PRI_oNmWarningOPL);
			this.PRI_oGpOPL.Controls.Add(this.PRI_oLblModerateOPL);
			this.PRI_oGpOPL.Controls.Add(this.PRI_oNmAlertOPL);
			this.PRI_oGpOPL.Controls.Add(this.PRI_oLblHighLossOPL);
			this.PRI_oGpOPL.Location = new System.Drawing.Point(12, 353);
			this.PRI_oGpOPL.Name = "PRI_oGpOPL";
			this.PRI_oGpOPL.Size = new System.Drawing.Size(350, 72);
			this.PRI_oGpOPL.TabIndex = 11;
			this.PRI_oGpOPL.TabStop = false;
			this.PRI_oGpOPL.Text = "Open Profit/Loss";
			this.PRI_oNmWarningOPL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmWarningOPL.DecimalPlaces = 0;
			this.PRI_oNmWarningOPL.FocusOnUpDown = false;
			this.PRI_oNmWarningOPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmWarningOPL.FormatString = null;
			this.PRI_oNmWarningOPL.FormatText = false;
			this.PRI_oNmWarningOPL.HandleMouseEnter = false;
			this.PRI_oNmWarningOPL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmWarningOPL.Location = new System.Drawing.Point(193, 42);
			this.PRI_oNmWarningOPL.Name = "PRI_oNmWarningOPL";
			this.PRI_oNmWarningOPL.ReadOnly = false;
			this.PRI_oNmWarningOPL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmWarningOPL.SelectAllOnEnter = false;
			this.PRI_oNmWarningOPL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmWarningOPL.TabIndex = 3;
			this.PRI_oNmWarningOPL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblModerateOPL.AutoSize = true;
			this.PRI_oLblModerateOPL.Location = new System.Drawing.Point(30, 46);
			this.PRI_oLblModerateOPL.Name = "PRI_oLblModerateOPL";
			this.PRI_oLblModerateOPL.Size = new System.Drawing.Size(155, 16);
			this.PRI_oLblModerateOPL.TabIndex = 5;
			this.PRI_oLblModerateOPL.Text = "Warn when the value is under";
			this.PRI_oNmAlertOPL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmAlertOPL.DecimalPlaces = 0;
			this.PRI_oNmAlertOPL.FocusOnUpDown = false;
			this.PRI_oNmAlertOPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAlertOPL.FormatString = null;
			this.PRI_oNmAlertOPL.FormatText = false;
			this.PRI_oNmAlertOPL.HandleMouseEnter = false;
			this.PRI_oNmAlertOPL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAlertOPL.Location = new System.Drawing.Point(193, 19);
			this.PRI_oNmAlertOPL.Name = "PRI_oNmAlertOPL";
			this.PRI_oNmAlertOPL.ReadOnly = false;
			this.PRI_oNmAlertOPL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAlertOPL.SelectAllOnEnter = false;
			this.PRI_oNmAlertOPL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmAlertOPL.TabIndex = 1;
			this.PRI_oNmAlertOPL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblHighLossOPL.AutoSize = true;
			this.PRI_oLblHighLossOPL.Location = new System.Drawing.Point(32, 23);
			this.PRI_oLblHighLossOPL.Name = "PRI_oLblHighLossOPL";
			this.PRI_oLblHighLossOPL.Size = new System.Drawing.Size(153, 16);
			this.PRI_oLblHighLossOPL.TabIndex = 3;
			this.PRI_oLblHighLossOPL.Text = "Alert when the value is under";
			this.PRI_oGpPL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpPL.Controls.Add(this.PRI_oNmWarningPL);
			this.PRI_oGpPL.Controls.Add(this.PRI_oLblModeratePL);
			this.PRI_oGpPL.Controls.Add(this.PRI_oNmAlertPL);
			this.PRI_oGpPL.Controls.Add(this.PRI_oLblHighLossPL);
			this.PRI_oGpPL.Location = new System.Drawing.Point(12, 438);
			this.PRI_oGpPL.Name = "PRI_oGpPL";
			this.PRI_oGpPL.Size = new System.Drawing.Size(350, 72);
			this.PRI_oGpPL.TabIndex = 12;
			this.PRI_oGpPL.TabStop = false;
			this.PRI_oGpPL.Text = "P&&L";
			this.PRI_oNmWarningPL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmWarningPL.DecimalPlaces = 0;
			this.PRI_oNmWarningPL.FocusOnUpDown = false;
			this.PRI_oNmWarningPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmWarningPL.FormatString = null;
			this.PRI_oNmWarningPL.FormatText = false;
			this.PRI_oNmWarningPL.HandleMouseEnter = false;
			this.PRI_oNmWarningPL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmWarningPL.Location = new System.Drawing.Point(193, 41);
			this.PRI_oNmWarningPL.Name = "PRI_oNmWarningPL";
			this.PRI_oNmWarningPL.ReadOnly = false;
			this.PRI_oNmWarningPL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmWarningPL.SelectAllOnEnter = false;
			this.PRI_oNmWarningPL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmWarningPL.TabIndex = 3;
			this.PRI_oNmWarningPL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblModeratePL.AutoSize = true;
			this.PRI_oLblModeratePL.Location = new System.Drawing.Point(30, 45);
			this.PRI_oLblModeratePL.Name = "PRI_oLblModeratePL";
			this.PRI_oLblModeratePL.Size = new System.Drawing.Size(155, 16);
			this.PRI_oLblModeratePL.TabIndex = 5;
			this.PRI_oLblModeratePL.Text = "Warn when the value is under";
			this.PRI_oNmAlertPL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmAlertPL.DecimalPlaces = 0;
			this.PRI_oNmAlertPL.FocusOnUpDown = false;
			this.PRI_oNmAlertPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAlertPL.FormatString = null;
			this.PRI_oNmAlertPL.FormatText = false;
			this.PRI_oNmAlertPL.HandleMouseEnter = false;
			this.PRI_oNmAlertPL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAlertPL.Location = new System.Drawing.Point(193, 18);
			this.PRI_oNmAlertPL.Name = "PRI_oNmAlertPL";
			this.PRI_oNmAlertPL.ReadOnly = false;
			this.PRI_oNmAlertPL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAlertPL.SelectAllOnEnter = false;
			this.PRI_oNmAlertPL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmAlertPL.TabIndex = 1;
			this.PRI_oNmAlertPL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblHighLossPL.AutoSize = true;
			this.PRI_oLblHighLossPL.Location = new System.Drawing.Point(32, 22);
			this.PRI_oLblHighLossPL.Name = "PRI_oLblHighLossPL";
			this.PRI_oLblHighLossPL.Size = new System.Drawing.Size(153, 16);
			this.PRI_oLblHighLossPL.TabIndex = 3;
			this.PRI_oLblHighLossPL.Text = "Alert when the value is under";
			this.PRI_oGpFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpFrequency.Controls.Add(this.PRI_oLblRMSFreq);
			this.PRI_oGpFrequency.Controls.Add(this.PRI_oLblRMSFreq2);
			this.PRI_oGpFrequency.Controls.Add(this.PRI_oNmFreq);
			this.PRI_oGpFrequency.Controls.Add(this.PRI_oLblFrequency);
			this.PRI_oGpFrequency.Controls.Add(this.PRI_oLblRMSFreq1);
			this.PRI_oGpFrequency.Location = new System.Drawing.Point(12, 542);
			this.PRI_oGpFrequency.Name = "PRI_oGpFrequency";
			this.PRI_oGpFrequency.Size = new System.Drawing.Size(350, 53);
			this.PRI_oGpFrequency.TabIndex = 6;
			this.PRI_oGpFrequency.TabStop = false;
			this.PRI_oGpFrequency.Text = "Frequency";
			this.PRI_oLblRMSFreq.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblRMSFreq.Location = new System.Drawing.Point(130, 23);
			this.PRI_oLblRMSFreq.Name = "PRI_oLblRMSFreq";
			this.PRI_oLblRMSFreq.Size = new System.Drawing.Size(32, 14);
			this.PRI_oLblRMSFreq.TabIndex = 14;
			this.PRI_oLblRMSFreq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.PRI_oLblRMSFreq2.Location = new System.Drawing.Point(170, 15);
			this.PRI_oLblRMSFreq2.Name = "PRI_oLblRMSFreq2";
			this.PRI_oLblRMSFreq2.Size = new System.Drawing.Size(32, 32);
			this.PRI_oLblRMSFreq2.TabIndex = 13;
			this.PRI_oLblRMSFreq2.Paint += new System.Windows.Forms.PaintEventHandler(LblInfoIcon_Paint);
			this.PRI_oNmFreq.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmFreq.DecimalPlaces = 0;
			this.PRI_oNmFreq.FocusOnUpDown = false;
			this.PRI_oNmFreq.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmFreq.FormatString = null;
			this.PRI_oNmFreq.FormatText = false;
			this.PRI_oNmFreq.HandleMouseEnter = false;
			this.PRI_oNmFreq.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmFreq.Location = new System.Drawing.Point(130, 19);
			this.PRI_oNmFreq.Name = "PRI_oNmFreq";
			this.PRI_oNmFreq.ReadOnly = false;
			this.PRI_oNmFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmFreq.SelectAllOnEnter = false;
			this.PRI_oNmFreq.Size = new System.Drawing.Size(58, 20);
			this.PRI_oNmFreq.TabIndex = 0;
			this.PRI_oNmFreq.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblFrequency.Location = new System.Drawing.Point(24, 23);
			this.PRI_oLblFrequency.Name = "PRI_oLblFrequency";
			this.PRI_oLblFrequency.Size = new System.Drawing.Size(110, 14);
			this.PRI_oLblFrequency.TabIndex = 3;
			this.PRI_oLblFrequency.Text = "Refresh Frequency";
			this.PRI_oLblRMSFreq1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblRMSFreq1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.PRI_oLblRMSFreq1.Location = new System.Drawing.Point(208, 16);
			this.PRI_oLblRMSFreq1.Name = "PRI_oLblRMSFreq1";
			this.PRI_oLblRMSFreq1.Size = new System.Drawing.Size(104, 28);
			this.PRI_oLblRMSFreq1.TabIndex = 12;
			this.PRI_oLblRMSFreq1.Text = "Set by the Welteno order plant";
			this.PRI_oLblRMSFreq1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oGpQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpQL.Controls.Add(this.PRI_oLblPc2QL);
			this.PRI_oGpQL.Controls.Add(this.PRI_oLblToPc1QL);
			this.PRI_oGpQL.Controls.Add(this.PRI_oNmWarningQL);
			this.PRI_oGpQL.Controls.Add(this.PRI_oLblModerateQL);
			this.PRI_oGpQL.Controls.Add(this.PRI_oNmAlertQL);
			this.PRI_oGpQL.Controls.Add(this.PRI_oLblHighLossQL);
			this.PRI_oGpQL.Location = new System.Drawing.Point(12, 265);
			this.PRI_oGpQL.Name = "PRI_oGpQL";
			this.PRI_oGpQL.Size = new System.Drawing.Size(350, 75);
			this.PRI_oGpQL.TabIndex = 10;
			this.PRI_oGpQL.TabStop = false;
			this.PRI_oGpQL.Text = "Quantity Limits";
			this.PRI_oLblPc2QL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPc2QL.Location = new System.Drawing.Point(261, 47);
			this.PRI_oLblPc2QL.Name = "PRI_oLblPc2QL";
			this.PRI_oLblPc2QL.Size = new System.Drawing.Size(56, 14);
			this.PRI_oLblPc2QL.TabIndex = 14;
			this.PRI_oLblPc2QL.Text = "% of limit.";
			this.PRI_oLblToPc1QL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblToPc1QL.Location = new System.Drawing.Point(261, 24);
			this.PRI_oLblToPc1QL.Name = "PRI_oLblToPc1QL";
			this.PRI_oLblToPc1QL.Size = new System.Drawing.Size(56, 14);
			this.PRI_oLblToPc1QL.TabIndex = 13;
			this.PRI_oLblToPc1QL.Text = "% of limit.";
			this.PRI_oNmWarningQL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmWarningQL.DecimalPlaces = 0;
			this.PRI_oNmWarningQL.FocusOnUpDown = false;
			this.PRI_oNmWarningQL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmWarningQL.FormatString = null;
			this.PRI_oNmWarningQL.FormatText = false;
			this.PRI_oNmWarningQL.HandleMouseEnter = false;
			this.PRI_oNmWarningQL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmWarningQL.Location = new System.Drawing.Point(193, 45);
			this.PRI_oNmWarningQL.Name = "PRI_oNmWarningQL";
			this.PRI_oNmWarningQL.ReadOnly = false;
			this.PRI_oNmWarningQL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmWarningQL.SelectAllOnEnter = false;
			this.PRI_oNmWarningQL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmWarningQL.TabIndex = 3;
			this.PRI_oNmWarningQL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblModerateQL.AutoSize = true;
			this.PRI_oLblModerateQL.Location = new System.Drawing.Point(31, 48);
			this.PRI_oLblModerateQL.Name = "PRI_oLblModerateQL";
			this.PRI_oLblModerateQL.Size = new System.Drawing.Size(154, 16);
			this.PRI_oLblModerateQL.TabIndex = 5;
			this.PRI_oLblModerateQL.Text = "Warn if the quantity exceeds";
			this.PRI_oNmAlertQL.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmAlertQL.DecimalPlaces = 0;
			this.PRI_oNmAlertQL.FocusOnUpDown = false;
			this.PRI_oNmAlertQL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAlertQL.FormatString = null;
			this.PRI_oNmAlertQL.FormatText = false;
			this.PRI_oNmAlertQL.HandleMouseEnter = false;
			this.PRI_oNmAlertQL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAlertQL.Location = new System.Drawing.Point(193, 22);
			this.PRI_oNmAlertQL.Name = "PRI_oNmAlertQL";
			this.PRI_oNmAlertQL.ReadOnly = false;
			this.PRI_oNmAlertQL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAlertQL.SelectAllOnEnter = false;
			this.PRI_oNmAlertQL.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmAlertQL.TabIndex = 1;
			this.PRI_oNmAlertQL.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblHighLossQL.AutoSize = true;
			this.PRI_oLblHighLossQL.Location = new System.Drawing.Point(33, 24);
			this.PRI_oLblHighLossQL.Name = "PRI_oLblHighLossQL";
			this.PRI_oLblHighLossQL.Size = new System.Drawing.Size(152, 16);
			this.PRI_oLblHighLossQL.TabIndex = 3;
			this.PRI_oLblHighLossQL.Text = "Alert if the quantity exceeds";
			this.PRI_oGpAM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblTo3AM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblTo2AM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblTo1AM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oNmModerateFromAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oNmProfitFromAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblProfitAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oNmModerateToAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblModerateAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oNmHighLossToAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oLblHighLossAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oTxtProfitToAM);
			this.PRI_oGpAM.Controls.Add(this.PRI_oTxtHighLossFromAM);
			this.PRI_oGpAM.Location = new System.Drawing.Point(12, 180);
			this.PRI_oGpAM.Name = "PRI_oGpAM";
			this.PRI_oGpAM.Size = new System.Drawing.Size(350, 72);
			this.PRI_oGpAM.TabIndex = 8;
			this.PRI_oGpAM.TabStop = false;
			this.PRI_oGpAM.Text = "Available Margin";
			this.PRI_oLblTo3AM.Location = new System.Drawing.Point(174, 113);
			this.PRI_oLblTo3AM.Name = "PRI_oLblTo3AM";
			this.PRI_oLblTo3AM.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo3AM.TabIndex = 13;
			this.PRI_oLblTo3AM.Text = "-";
			this.PRI_oLblTo2AM.Location = new System.Drawing.Point(174, 138);
			this.PRI_oLblTo2AM.Name = "PRI_oLblTo2AM";
			this.PRI_oLblTo2AM.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo2AM.TabIndex = 12;
			this.PRI_oLblTo2AM.Text = "-";
			this.PRI_oLblTo1AM.Location = new System.Drawing.Point(174, 114);
			this.PRI_oLblTo1AM.Name = "PRI_oLblTo1AM";
			this.PRI_oLblTo1AM.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo1AM.TabIndex = 11;
			this.PRI_oLblTo1AM.Text = "-";
			this.PRI_oNmModerateFromAM.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmModerateFromAM.DecimalPlaces = 0;
			this.PRI_oNmModerateFromAM.FocusOnUpDown = false;
			this.PRI_oNmModerateFromAM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmModerateFromAM.FormatString = null;
			this.PRI_oNmModerateFromAM.FormatText = false;
			this.PRI_oNmModerateFromAM.HandleMouseEnter = false;
			this.PRI_oNmModerateFromAM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmModerateFromAM.Location = new System.Drawing.Point(82, 116);
			this.PRI_oNmModerateFromAM.Name = "PRI_oNmModerateFromAM";
			this.PRI_oNmModerateFromAM.ReadOnly = false;
			this.PRI_oNmModerateFromAM.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmModerateFromAM.SelectAllOnEnter = false;
			this.PRI_oNmModerateFromAM.Size = new System.Drawing.Size(88, 20);
			this.PRI_oNmModerateFromAM.TabIndex = 2;
			this.PRI_oNmModerateFromAM.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oNmProfitFromAM.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmProfitFromAM.DecimalPlaces = 0;
			this.PRI_oNmProfitFromAM.FocusOnUpDown = false;
			this.PRI_oNmProfitFromAM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmProfitFromAM.FormatString = null;
			this.PRI_oNmProfitFromAM.FormatText = false;
			this.PRI_oNmProfitFromAM.HandleMouseEnter = false;
			this.PRI_oNmProfitFromAM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmProfitFromAM.Location = new System.Drawing.Point(82, 111);
			this.PRI_oNmProfitFromAM.Name = "PRI_oNmProfitFromAM";
			this.PRI_oNmProfitFromAM.ReadOnly = false;
			this.PRI_oNmProfitFromAM.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmProfitFromAM.SelectAllOnEnter = false;
			this.PRI_oNmProfitFromAM.Size = new System.Drawing.Size(88, 20);
			this.PRI_oNmProfitFromAM.TabIndex = 4;
			this.PRI_oNmProfitFromAM.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblProfitAM.AutoSize = true;
			this.PRI_oLblProfitAM.Location = new System.Drawing.Point(30, 113);
			this.PRI_oLblProfitAM.Name = "PRI_oLblProfitAM";
			this.PRI_oLblProfitAM.Size = new System.Drawing.Size(42, 16);
			this.PRI_oLblProfitAM.TabIndex = 7;
			this.PRI_oLblProfitAM.Text = "Normal";
			this.PRI_oNmModerateToAM.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmModerateToAM.DecimalPlaces = 0;
			this.PRI_oNmModerateToAM.FocusOnUpDown = false;
			this.PRI_oNmModerateToAM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmModerateToAM.FormatString = null;
			this.PRI_oNmModerateToAM.FormatText = false;
			this.PRI_oNmModerateToAM.HandleMouseEnter = false;
			this.PRI_oNmModerateToAM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmModerateToAM.Location = new System.Drawing.Point(193, 41);
			this.PRI_oNmModerateToAM.Name = "PRI_oNmModerateToAM";
			this.PRI_oNmModerateToAM.ReadOnly = false;
			this.PRI_oNmModerateToAM.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmModerateToAM.SelectAllOnEnter = false;
			this.PRI_oNmModerateToAM.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmModerateToAM.TabIndex = 3;
			this.PRI_oNmModerateToAM.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblModerateAM.AutoSize = true;
			this.PRI_oLblModerateAM.Location = new System.Drawing.Point(30, 45);
			this.PRI_oLblModerateAM.Name = "PRI_oLblModerateAM";
			this.PRI_oLblModerateAM.Size = new System.Drawing.Size(155, 16);
			this.PRI_oLblModerateAM.TabIndex = 5;
			this.PRI_oLblModerateAM.Text = "Warn when the value is under";
			this.PRI_oNmHighLossToAM.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmHighLossToAM.DecimalPlaces = 0;
			this.PRI_oNmHighLossToAM.FocusOnUpDown = false;
			this.PRI_oNmHighLossToAM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmHighLossToAM.FormatString = null;
			this.PRI_oNmHighLossToAM.FormatText = false;
			this.PRI_oNmHighLossToAM.HandleMouseEnter = false;
			this.PRI_oNmHighLossToAM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmHighLossToAM.Location = new System.Drawing.Point(193, 18);
			this.PRI_oNmHighLossToAM.Name = "PRI_oNmHighLossToAM";
			this.PRI_oNmHighLossToAM.ReadOnly = false;
			this.PRI_oNmHighLossToAM.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmHighLossToAM.SelectAllOnEnter = false;
			this.PRI_oNmHighLossToAM.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmHighLossToAM.TabIndex = 1;
			this.PRI_oNmHighLossToAM.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblHighLossAM.AutoSize = true;
			this.PRI_oLblHighLossAM.Location = new System.Drawing.Point(32, 22);
			this.PRI_oLblHighLossAM.Name = "PRI_oLblHighLossAM";
			this.PRI_oLblHighLossAM.Size = new System.Drawing.Size(153, 16);
			this.PRI_oLblHighLossAM.TabIndex = 3;
			this.PRI_oLblHighLossAM.Text = "Alert when the value is under";
			this.PRI_oTxtProfitToAM.Location = new System.Drawing.Point(188, 111);
			this.PRI_oTxtProfitToAM.Name = "PRI_oTxtProfitToAM";
			this.PRI_oTxtProfitToAM.Size = new System.Drawing.Size(88, 20);
			this.PRI_oTxtProfitToAM.TabIndex = 5;
			this.PRI_oTxtProfitToAM.Text = "+Infinity";
			this.PRI_oTxtHighLossFromAM.Location = new System.Drawing.Point(82, 118);
			this.PRI_oTxtHighLossFromAM.Name = "PRI_oTxtHighLossFromAM";
			this.PRI_oTxtHighLossFromAM.Size = new System.Drawing.Size(88, 20);
			this.PRI_oTxtHighLossFromAM.TabIndex = 0;
			this.PRI_oTxtHighLossFromAM.Text = "-Infinity";
			this.PRI_oGpNOV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblTo3NOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblTo2NOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblTo1NOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oNmModerateFromNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oNmProfitFromNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblProfitNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oNmModerateToNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblModerateNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oNmHighLossToNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oLblHighLossNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oTxtProfitToNOV);
			this.PRI_oGpNOV.Controls.Add(this.PRI_oTxtHighLossFromNOV);
			this.PRI_oGpNOV.Location = new System.Drawing.Point(12, 194);
			this.PRI_oGpNOV.Name = "PRI_oGpNOV";
			this.PRI_oGpNOV.Size = new System.Drawing.Size(350, 47);
			this.PRI_oGpNOV.TabIndex = 7;
			this.PRI_oGpNOV.TabStop = false;
			this.PRI_oGpNOV.Text = "Net Open Value Thresholds";
			this.PRI_oGpNOV.Visible = false;
			this.PRI_oLblTo3NOV.Location = new System.Drawing.Point(174, 74);
			this.PRI_oLblTo3NOV.Name = "PRI_oLblTo3NOV";
			this.PRI_oLblTo3NOV.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo3NOV.TabIndex = 13;
			this.PRI_oLblTo3NOV.Text = "-";
			this.PRI_oLblTo2NOV.Location = new System.Drawing.Point(174, 52);
			this.PRI_oLblTo2NOV.Name = "PRI_oLblTo2NOV";
			this.PRI_oLblTo2NOV.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo2NOV.TabIndex = 12;
			this.PRI_oLblTo2NOV.Text = "-";
			this.PRI_oLblTo1NOV.Location = new System.Drawing.Point(174, 28);
			this.PRI_oLblTo1NOV.Name = "PRI_oLblTo1NOV";
			this.PRI_oLblTo1NOV.Size = new System.Drawing.Size(8, 14);
			this.PRI_oLblTo1NOV.TabIndex = 11;
			this.PRI_oLblTo1NOV.Text = "-";
			this.PRI_oNmModerateFromNOV.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmModerateFromNOV.DecimalPlaces = 0;
			this.PRI_oNmModerateFromNOV.FocusOnUpDown = false;
			this.PRI_oNmModerateFromNOV.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmModerateFromNOV.FormatString = null;
			this.PRI_oNmModerateFromNOV.FormatText = false;
			this.PRI_oNmModerateFromNOV.HandleMouseEnter = false;
			this.PRI_oNmModerateFromNOV.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmModerateFromNOV.Location = new System.Drawing.Point(82, 48);
			this.PRI_oNmModerateFromNOV.Name = "PRI_oNmModerateFromNOV";
			this.PRI_oNmModerateFromNOV.ReadOnly = false;
			this.PRI_oNmModerateFromNOV.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmModerateFromNOV.SelectAllOnEnter = false;
			this.PRI_oNmModerateFromNOV.Size = new System.Drawing.Size(88, 20);
			this.PRI_oNmModerateFromNOV.TabIndex = 2;
			this.PRI_oNmModerateFromNOV.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oNmProfitFromNOV.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmProfitFromNOV.DecimalPlaces = 0;
			this.PRI_oNmProfitFromNOV.FocusOnUpDown = false;
			this.PRI_oNmProfitFromNOV.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmProfitFromNOV.FormatString = null;
			this.PRI_oNmProfitFromNOV.FormatText = false;
			this.PRI_oNmProfitFromNOV.HandleMouseEnter = false;
			this.PRI_oNmProfitFromNOV.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmProfitFromNOV.Location = new System.Drawing.Point(82, 72);
			this.PRI_oNmProfitFromNOV.Name = "PRI_oNmProfitFromNOV";
			this.PRI_oNmProfitFromNOV.ReadOnly = false;
			this.PRI_oNmProfitFromNOV.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmProfitFromNOV.SelectAllOnEnter = false;
			this.PRI_oNmProfitFromNOV.Size = new System.Drawing.Size(88, 20);
			this.PRI_oNmProfitFromNOV.TabIndex = 4;
			this.PRI_oNmProfitFromNOV.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblProfitNOV.AutoSize = true;
			this.PRI_oLblProfitNOV.Location = new System.Drawing.Point(30, 74);
			this.PRI_oLblProfitNOV.Name = "PRI_oLblProfitNOV";
			this.PRI_oLblProfitNOV.Size = new System.Drawing.Size(42, 16);
			this.PRI_oLblProfitNOV.TabIndex = 7;
			this.PRI_oLblProfitNOV.Text = "Normal";
			this.PRI_oNmModerateToNOV.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmModerateToNOV.DecimalPlaces = 0;
			this.PRI_oNmModerateToNOV.FocusOnUpDown = false;
			this.PRI_oNmModerateToNOV.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmModerateToNOV.FormatString = null;
			this.PRI_oNmModerateToNOV.FormatText = false;
			this.PRI_oNmModerateToNOV.HandleMouseEnter = false;
			this.PRI_oNmModerateToNOV.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmModerateToNOV.Location = new System.Drawing.Point(188, 48);
			this.PRI_oNmModerateToNOV.Name = "PRI_oNmModerateToNOV";
			this.PRI_oNmModerateToNOV.ReadOnly = false;
			this.PRI_oNmModerateToNOV.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmModerateToNOV.SelectAllOnEnter = false;
			this.PRI_oNmModerateToNOV.Size = new System.Drawing.Size(88, 20);
			this.PRI_oNmModerateToNOV.TabIndex = 3;
			this.PRI_oNmModerateToNOV.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.PRI_oLblModerateNOV.AutoSize = true;
			this.PRI_oLblModerateNOV.Location = new System.Drawing.Point(26, 52);
			this.PRI_oLblModerateNOV.Name = "PRI_oLblModerateNOV";
			this.PRI_oLblModerateNOV.Size = new System.Drawing.Size(49, 16);
			this.PRI_oLblModerateNOV.TabIndex = 5;
			this.PRI_oLblModerateNOV.Text = "Warning";
			this.PRI_oNmHighLossToNOV.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmHighLossToNOV.DecimalPlaces = 0;
			this.PRI_oNmHighLossToNOV.FocusOnUpDown = false;
			this.PRI_oNmHighLossToNOV.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmHighLossToNOV.FormatString = null;
			this.PRI_oNmHighLossToNOV.FormatText = false;
			this.PRI_oNmHighLossToNOV.HandleMouseEnter = false;
			this.PRI_oNmHighLossToNOV.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmHighLossToNOV.Location = new System.Drawing.Point(188, 24);
			this.PRI_oNmHighLossToNOV.Name = "PRI_oNmHighLossToNOV";
			this.PRI_oNmHighLossToNOV.ReadOnly = false;
		}
	}
}
