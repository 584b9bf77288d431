using Xceed.Grid;
using Xceed.UI;

namespace com.welteno.gallero
{
    public partial class Preferences : KeyForm
    {
        private void InitializeComponentPart3()
        {
			this.PRI_oTbPerf.Name = "PRI_oTbPerf";
			this.PRI_oTbPerf.SelectedIndex = 0;
			this.PRI_oTbPerf.Size = new System.Drawing.Size(374, 617);
			this.PRI_oTbPerf.TabIndex = 6;
			// 
			// PRI_oTbpPerfGen
			// 
			this.PRI_oTbpPerfGen.AutoScroll = true;
			this.PRI_oTbpPerfGen.BackColor = System.Drawing.Color.White;
			this.PRI_oTbpPerfGen.Controls.Add(this.PRI_oGpMaxUpdates);
			this.PRI_oTbpPerfGen.Controls.Add(this.PRI_oGpMaxUpdates1);
			this.PRI_oTbpPerfGen.Controls.Add(this.PRI_oGpPing);
			this.PRI_oTbpPerfGen.Location = new System.Drawing.Point( 4, 25 );
			this.PRI_oTbpPerfGen.Name = "PRI_oTbpPerfGen";
			this.PRI_oTbpPerfGen.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbpPerfGen.Size = new System.Drawing.Size(366, 588);
			this.PRI_oTbpPerfGen.TabIndex = 0;
			this.PRI_oTbpPerfGen.Text = "General";
			// 
			// PRI_oGpMaxUpdates
			// 
			this.PRI_oGpMaxUpdates.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oChkAdaptive);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl60);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl60OB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblCurSetting);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblOB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl80OB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl40OB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oTbBarOB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblCurSettingC);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblNoMaxOB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl20OB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblQB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblCurSettingOBC);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl80);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblCurSettingOB);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl40);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLblNoMax);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oTbBar);
			this.PRI_oGpMaxUpdates.Controls.Add(this.PRI_oLbl20);
			this.PRI_oGpMaxUpdates.Location = new System.Drawing.Point(6, 6);
			this.PRI_oGpMaxUpdates.Name = "PRI_oGpMaxUpdates";
			this.PRI_oGpMaxUpdates.Size = new System.Drawing.Size(353, 416);
			this.PRI_oGpMaxUpdates.TabIndex = 3;
			this.PRI_oGpMaxUpdates.TabStop = false;
			this.PRI_oGpMaxUpdates.Text = "Max Market Data Updates/Second";
			// 
			// PRI_oChkAdaptive
			// 
			this.PRI_oChkAdaptive.AutoSize = true;
			this.PRI_oChkAdaptive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkAdaptive.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkAdaptive.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oChkAdaptive.Location = new System.Drawing.Point(12, 374);
			this.PRI_oChkAdaptive.Name = "PRI_oChkAdaptive";
			this.PRI_oChkAdaptive.Size = new System.Drawing.Size(243, 21);
			this.PRI_oChkAdaptive.TabIndex = 5;
			this.PRI_oChkAdaptive.Text = "Adjust to keep up with market data inflow";
			this.PRI_oChkAdaptive.CheckedChanged += this.ChkCheckedChanged;
			// 
			// PRI_oLbl60
			// 
			this.PRI_oLbl60.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl60.Location = new System.Drawing.Point( 62, 162 );
			this.PRI_oLbl60.Name = "PRI_oLbl60";
			this.PRI_oLbl60.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl60.TabIndex = 3;
			this.PRI_oLbl60.Text = "60";
			// 
			// PRI_oLbl60OB
			// 
			this.PRI_oLbl60OB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl60OB.Location = new System.Drawing.Point( 224, 162 );
			this.PRI_oLbl60OB.Name = "PRI_oLbl60OB";
			this.PRI_oLbl60OB.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl60OB.TabIndex = 3;
			this.PRI_oLbl60OB.Text = "60";
			// 
			// PRI_oLblCurSetting
			// 
			this.PRI_oLblCurSetting.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSetting.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSetting.Location = new System.Drawing.Point( 102, 332 );
			this.PRI_oLblCurSetting.Name = "PRI_oLblCurSetting";
			this.PRI_oLblCurSetting.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSetting.TabIndex = 7;
			// 
			// PRI_oLblOB
			// 
			this.PRI_oLblOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblOB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblOB.Location = new System.Drawing.Point( 188, 28 );
			this.PRI_oLblOB.Name = "PRI_oLblOB";
			this.PRI_oLblOB.Size = new System.Drawing.Size( 74, 18 );
			this.PRI_oLblOB.TabIndex = 9;
			this.PRI_oLblOB.Text = "Order Book";
			// 
			// PRI_oLbl80OB
			// 
			this.PRI_oLbl80OB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl80OB.Location = new System.Drawing.Point( 278, 118 );
			this.PRI_oLbl80OB.Name = "PRI_oLbl80OB";
			this.PRI_oLbl80OB.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl80OB.TabIndex = 4;
			this.PRI_oLbl80OB.Text = "80";
			// 
			// PRI_oLbl40OB
			// 
			this.PRI_oLbl40OB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl40OB.Location = new System.Drawing.Point( 278, 208 );
			this.PRI_oLbl40OB.Name = "PRI_oLbl40OB";
			this.PRI_oLbl40OB.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl40OB.TabIndex = 5;
			this.PRI_oLbl40OB.Text = "40";
			// 
			// PRI_oTbBarOB
			// 
			this.PRI_oTbBarOB.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBarOB.Location = new System.Drawing.Point( 238, 66 );
			this.PRI_oTbBarOB.Maximum = 101;
			this.PRI_oTbBarOB.Minimum = 1;
			this.PRI_oTbBarOB.Name = "PRI_oTbBarOB";
			this.PRI_oTbBarOB.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBarOB.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBarOB.TabIndex = 0;
			this.PRI_oTbBarOB.TickFrequency = 20;
			this.PRI_oTbBarOB.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBarOB.Value = 1;
			this.PRI_oTbBarOB.Scroll += this.TbScroll;
			this.PRI_oTbBarOB.MouseEnter += this.TbMouseEnter;
			this.PRI_oTbBarOB.MouseLeave += this.TbMouseLeave;
			// 
			// PRI_oLblCurSettingC
			// 
			this.PRI_oLblCurSettingC.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSettingC.Location = new System.Drawing.Point( 8, 332 );
			this.PRI_oLblCurSettingC.Name = "PRI_oLblCurSettingC";
			this.PRI_oLblCurSettingC.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingC.TabIndex = 6;
			this.PRI_oLblCurSettingC.Text = "Current Setting: ";
			// 
			// PRI_oLblNoMaxOB
			// 
			this.PRI_oLblNoMaxOB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblNoMaxOB.Location = new System.Drawing.Point( 238, 50 );
			this.PRI_oLblNoMaxOB.Name = "PRI_oLblNoMaxOB";
			this.PRI_oLblNoMaxOB.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMaxOB.TabIndex = 1;
			this.PRI_oLblNoMaxOB.Text = "No Max";
			// 
			// PRI_oLbl20OB
			// 
			this.PRI_oLbl20OB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl20OB.Location = new System.Drawing.Point( 224, 254 );
			this.PRI_oLbl20OB.Name = "PRI_oLbl20OB";
			this.PRI_oLbl20OB.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl20OB.TabIndex = 2;
			this.PRI_oLbl20OB.Text = "20";
			// 
			// PRI_oLblQB
			// 
			this.PRI_oLblQB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblQB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblQB.Location = new System.Drawing.Point( 18, 28 );
			this.PRI_oLblQB.Name = "PRI_oLblQB";
			this.PRI_oLblQB.Size = new System.Drawing.Size( 70, 18 );
			this.PRI_oLblQB.TabIndex = 8;
			this.PRI_oLblQB.Text = "Quotes";
			// 
			// PRI_oLblCurSettingOBC
			// 
			this.PRI_oLblCurSettingOBC.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSettingOBC.Location = new System.Drawing.Point( 188, 332 );
			this.PRI_oLblCurSettingOBC.Name = "PRI_oLblCurSettingOBC";
			this.PRI_oLblCurSettingOBC.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingOBC.TabIndex = 6;
			this.PRI_oLblCurSettingOBC.Text = "Current Setting: ";
			// 
			// PRI_oLbl80
			// 
			this.PRI_oLbl80.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl80.Location = new System.Drawing.Point( 116, 118 );
			this.PRI_oLbl80.Name = "PRI_oLbl80";
			this.PRI_oLbl80.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl80.TabIndex = 4;
			this.PRI_oLbl80.Text = "80";
			// 
			// PRI_oLblCurSettingOB
			// 
			this.PRI_oLblCurSettingOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSettingOB.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSettingOB.Location = new System.Drawing.Point( 282, 332 );
			this.PRI_oLblCurSettingOB.Name = "PRI_oLblCurSettingOB";
			this.PRI_oLblCurSettingOB.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSettingOB.TabIndex = 7;
			// 
			// PRI_oLbl40
			// 
			this.PRI_oLbl40.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl40.Location = new System.Drawing.Point( 116, 208 );
			this.PRI_oLbl40.Name = "PRI_oLbl40";
			this.PRI_oLbl40.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl40.TabIndex = 5;
			this.PRI_oLbl40.Text = "40";
			// 
			// PRI_oLblNoMax
			// 
			this.PRI_oLblNoMax.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblNoMax.Location = new System.Drawing.Point( 76, 50 );
			this.PRI_oLblNoMax.Name = "PRI_oLblNoMax";
			this.PRI_oLblNoMax.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMax.TabIndex = 1;
			this.PRI_oLblNoMax.Text = "No Max";
			// 
			// PRI_oTbBar
			// 
			this.PRI_oTbBar.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBar.Location = new System.Drawing.Point( 76, 66 );
			this.PRI_oTbBar.Maximum = 101;
			this.PRI_oTbBar.Minimum = 1;
			this.PRI_oTbBar.Name = "PRI_oTbBar";
			this.PRI_oTbBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBar.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBar.TabIndex = 0;
			this.PRI_oTbBar.TickFrequency = 20;
			this.PRI_oTbBar.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBar.Value = 1;
			this.PRI_oTbBar.Scroll += this.TbScroll;
			this.PRI_oTbBar.MouseEnter += this.TbMouseEnter;
			this.PRI_oTbBar.MouseLeave += this.TbMouseLeave;
			// 
			// PRI_oLbl20
			// 
			this.PRI_oLbl20.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl20.Location = new System.Drawing.Point( 62, 254 );
			this.PRI_oLbl20.Name = "PRI_oLbl20";
			this.PRI_oLbl20.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl20.TabIndex = 2;
			this.PRI_oLbl20.Text = "20";
			// 
			// PRI_oGpMaxUpdates1
			// 
			this.PRI_oGpMaxUpdates1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblInfoIcon);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblInfo);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl601);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl60OB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblCurSetting1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblOB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl80OB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl40OB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oTbBarOB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblCurSettingC1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblNoMaxOB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl20OB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblQB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblCurSettingOBC1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl801);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblCurSettingOB1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl401);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLblNoMax1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oTbBar1);
			this.PRI_oGpMaxUpdates1.Controls.Add(this.PRI_oLbl201);
			this.PRI_oGpMaxUpdates1.Location = new System.Drawing.Point(6, 6);
			this.PRI_oGpMaxUpdates1.Name = "PRI_oGpMaxUpdates1";
			this.PRI_oGpMaxUpdates1.Size = new System.Drawing.Size(353, 422);
			this.PRI_oGpMaxUpdates1.TabIndex = 4;
			this.PRI_oGpMaxUpdates1.TabStop = false;
			this.PRI_oGpMaxUpdates1.Text = "Max Updates/Second";
			this.PRI_oGpMaxUpdates1.Visible = false;
			// 
			// PRI_oLblInfoIcon
			// 
			this.PRI_oLblInfoIcon.Location = new System.Drawing.Point( 66, 371 );
			this.PRI_oLblInfoIcon.Name = "PRI_oLblInfoIcon";
			this.PRI_oLblInfoIcon.Size = new System.Drawing.Size( 32, 32 );
			this.PRI_oLblInfoIcon.TabIndex = 11;
			this.PRI_oLblInfoIcon.Paint += this.LblInfoIcon_Paint;
			// 
			// PRI_oLblInfo
			// 
			this.PRI_oLblInfo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblInfo.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblInfo.Location = new System.Drawing.Point( 106, 370 );
			this.PRI_oLblInfo.Name = "PRI_oLblInfo";
			this.PRI_oLblInfo.Size = new System.Drawing.Size( 176, 33 );
			this.PRI_oLblInfo.TabIndex = 10;
			this.PRI_oLblInfo.Text = "Max Updates/Second is set by R | Trade Execution Platform™";
			this.PRI_oLblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLbl601
			// 
			this.PRI_oLbl601.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl601.Location = new System.Drawing.Point( 62, 162 );
			this.PRI_oLbl601.Name = "PRI_oLbl601";
			this.PRI_oLbl601.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl601.TabIndex = 3;
			this.PRI_oLbl601.Text = "60";
			// 
			// PRI_oLbl60OB1
			// 
			this.PRI_oLbl60OB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl60OB1.Location = new System.Drawing.Point( 224, 162 );
			this.PRI_oLbl60OB1.Name = "PRI_oLbl60OB1";
			this.PRI_oLbl60OB1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl60OB1.TabIndex = 3;
			this.PRI_oLbl60OB1.Text = "60";
			// 
			// PRI_oLblCurSetting1
			// 
			this.PRI_oLblCurSetting1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSetting1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSetting1.Location = new System.Drawing.Point( 102, 332 );
			this.PRI_oLblCurSetting1.Name = "PRI_oLblCurSetting1";
			this.PRI_oLblCurSetting1.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSetting1.TabIndex = 7;
			this.PRI_oLblCurSetting1.Text = "No Max";
			// 
			// PRI_oLblOB1
			// 
			this.PRI_oLblOB1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblOB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblOB1.Location = new System.Drawing.Point( 188, 28 );
			this.PRI_oLblOB1.Name = "PRI_oLblOB1";
			this.PRI_oLblOB1.Size = new System.Drawing.Size( 74, 18 );
			this.PRI_oLblOB1.TabIndex = 9;
			this.PRI_oLblOB1.Text = "Order Book";
			// 
			// PRI_oLbl80OB1
			// 
			this.PRI_oLbl80OB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl80OB1.Location = new System.Drawing.Point( 278, 118 );
			this.PRI_oLbl80OB1.Name = "PRI_oLbl80OB1";
			this.PRI_oLbl80OB1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl80OB1.TabIndex = 4;
			this.PRI_oLbl80OB1.Text = "80";
			// 
			// PRI_oLbl40OB1
			// 
			this.PRI_oLbl40OB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl40OB1.Location = new System.Drawing.Point( 278, 208 );
			this.PRI_oLbl40OB1.Name = "PRI_oLbl40OB1";
			this.PRI_oLbl40OB1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl40OB1.TabIndex = 5;
			this.PRI_oLbl40OB1.Text = "40";
			// 
			// PRI_oTbBarOB1
			// 
			this.PRI_oTbBarOB1.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBarOB1.Enabled = false;
			this.PRI_oTbBarOB1.Location = new System.Drawing.Point( 238, 66 );
			this.PRI_oTbBarOB1.Maximum = 101;
			this.PRI_oTbBarOB1.Minimum = 1;
			this.PRI_oTbBarOB1.Name = "PRI_oTbBarOB1";
			this.PRI_oTbBarOB1.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBarOB1.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBarOB1.TabIndex = 0;
			this.PRI_oTbBarOB1.TickFrequency = 20;
			this.PRI_oTbBarOB1.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBarOB1.Value = 101;
			// 
			// PRI_oLblCurSettingC1
			// 
			this.PRI_oLblCurSettingC1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSettingC1.Location = new System.Drawing.Point( 8, 332 );
			this.PRI_oLblCurSettingC1.Name = "PRI_oLblCurSettingC1";
			this.PRI_oLblCurSettingC1.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingC1.TabIndex = 6;
			this.PRI_oLblCurSettingC1.Text = "Current Setting: ";
			// 
			// PRI_oLblNoMaxOB1
			// 
			this.PRI_oLblNoMaxOB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblNoMaxOB1.Location = new System.Drawing.Point( 238, 50 );
			this.PRI_oLblNoMaxOB1.Name = "PRI_oLblNoMaxOB1";
			this.PRI_oLblNoMaxOB1.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMaxOB1.TabIndex = 1;
			this.PRI_oLblNoMaxOB1.Text = "No Max";
			// 
			// PRI_oLbl20OB1
			// 
			this.PRI_oLbl20OB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl20OB1.Location = new System.Drawing.Point( 224, 254 );
			this.PRI_oLbl20OB1.Name = "PRI_oLbl20OB1";
			this.PRI_oLbl20OB1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl20OB1.TabIndex = 2;
			this.PRI_oLbl20OB1.Text = "20";
			// 
			// PRI_oLblQB1
			// 
			this.PRI_oLblQB1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblQB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblQB1.Location = new System.Drawing.Point( 18, 28 );
			this.PRI_oLblQB1.Name = "PRI_oLblQB1";
			this.PRI_oLblQB1.Size = new System.Drawing.Size( 70, 18 );
			this.PRI_oLblQB1.TabIndex = 8;
			this.PRI_oLblQB1.Text = "Quotes";
			// 
			// PRI_oLblCurSettingOBC1
			// 
			this.PRI_oLblCurSettingOBC1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSettingOBC1.Location = new System.Drawing.Point( 188, 332 );
			this.PRI_oLblCurSettingOBC1.Name = "PRI_oLblCurSettingOBC1";
			this.PRI_oLblCurSettingOBC1.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingOBC1.TabIndex = 6;
			this.PRI_oLblCurSettingOBC1.Text = "Current Setting: ";
			// 
			// PRI_oLbl801
			// 
			this.PRI_oLbl801.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl801.Location = new System.Drawing.Point( 116, 118 );
			this.PRI_oLbl801.Name = "PRI_oLbl801";
			this.PRI_oLbl801.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl801.TabIndex = 4;
			this.PRI_oLbl801.Text = "80";
			// 
			// PRI_oLblCurSettingOB1
			// 
			this.PRI_oLblCurSettingOB1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSettingOB1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSettingOB1.Location = new System.Drawing.Point( 282, 332 );
			this.PRI_oLblCurSettingOB1.Name = "PRI_oLblCurSettingOB1";
			this.PRI_oLblCurSettingOB1.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSettingOB1.TabIndex = 7;
			this.PRI_oLblCurSettingOB1.Text = "No Max";
			// 
			// PRI_oLbl401
			// 
			this.PRI_oLbl401.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl401.Location = new System.Drawing.Point( 116, 208 );
			this.PRI_oLbl401.Name = "PRI_oLbl401";
			this.PRI_oLbl401.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl401.TabIndex = 5;
			this.PRI_oLbl401.Text = "40";
			// 
			// PRI_oLblNoMax1
			// 
			this.PRI_oLblNoMax1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblNoMax1.Location = new System.Drawing.Point( 76, 50 );
			this.PRI_oLblNoMax1.Name = "PRI_oLblNoMax1";
			this.PRI_oLblNoMax1.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMax1.TabIndex = 1;
			this.PRI_oLblNoMax1.Text = "No Max";
			// 
			// PRI_oTbBar1
			// 
			this.PRI_oTbBar1.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBar1.Enabled = false;
			this.PRI_oTbBar1.Location = new System.Drawing.Point( 76, 66 );
			this.PRI_oTbBar1.Maximum = 101;
			this.PRI_oTbBar1.Minimum = 1;
			this.PRI_oTbBar1.Name = "PRI_oTbBar1";
			this.PRI_oTbBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBar1.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBar1.TabIndex = 0;
			this.PRI_oTbBar1.TickFrequency = 20;
			this.PRI_oTbBar1.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBar1.Value = 101;
			// 
			// PRI_oLbl201
			// 
			this.PRI_oLbl201.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl201.Location = new System.Drawing.Point( 62, 254 );
			this.PRI_oLbl201.Name = "PRI_oLbl201";
			this.PRI_oLbl201.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl201.TabIndex = 2;
			this.PRI_oLbl201.Text = "20";
			// 
			// PRI_oGpPing
			// 
			this.PRI_oGpPing.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpPing.Controls.Add(this.PRI_oLblGateway);
			this.PRI_oGpPing.Controls.Add(this.PRI_oCbConnection);
			this.PRI_oGpPing.Controls.Add(this.PRI_oLblPing);
			this.PRI_oGpPing.Controls.Add(this.PRI_oBnPing);
			this.PRI_oGpPing.Location = new System.Drawing.Point(6, 444);
			this.PRI_oGpPing.Name = "PRI_oGpPing";
			this.PRI_oGpPing.Size = new System.Drawing.Size(353, 78);
			this.PRI_oGpPing.TabIndex = 5;
			this.PRI_oGpPing.TabStop = false;
			this.PRI_oGpPing.Text = "R | Trader -> Welteno Gateway Round Trip Time";
			// 
			// PRI_oLblGateway
			// 
			this.PRI_oLblGateway.Location = new System.Drawing.Point(28, 36);
			this.PRI_oLblGateway.Name = "PRI_oLblGateway";
			this.PRI_oLblGateway.Size = new System.Drawing.Size(52, 16);
			this.PRI_oLblGateway.TabIndex = 6;
			this.PRI_oLblGateway.Text = "Gateway";
			// 
			// PRI_oCbConnection
			// 
			this.PRI_oCbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbConnection.Location = new System.Drawing.Point(82, 32);
			this.PRI_oCbConnection.Name = "PRI_oCbConnection";
			this.PRI_oCbConnection.Size = new System.Drawing.Size(82, 24);
			this.PRI_oCbConnection.TabIndex = 0;
			// 
			// PRI_oLblPing
			// 
			this.PRI_oLblPing.AutoSize = true;
			this.PRI_oLblPing.Location = new System.Drawing.Point(250, 36);
			this.PRI_oLblPing.Name = "PRI_oLblPing";
			this.PRI_oLblPing.Size = new System.Drawing.Size(0, 16);
			this.PRI_oLblPing.TabIndex = 4;
			this.PRI_oLblPing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oBnPing
			// 
			this.PRI_oBnPing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnPing.Location = new System.Drawing.Point(172, 32);
			this.PRI_oBnPing.Name = "PRI_oBnPing";
			this.PRI_oBnPing.Size = new System.Drawing.Size(64, 24);
			this.PRI_oBnPing.TabIndex = 1;
			this.PRI_oBnPing.Text = "&Ping";
			this.PRI_oBnPing.Click += this.BnPingClick;
			// 
			// PRI_oTbpPerfChart
			// 
			this.PRI_oTbpPerfChart.AutoScroll = true;
			this.PRI_oTbpPerfChart.BackColor = System.Drawing.Color.White;
			this.PRI_oTbpPerfChart.Controls.Add(this.PRI_oGpMaxUpdatesCH);
			this.PRI_oTbpPerfChart.Controls.Add(this.PRI_oGpMaxUpdatesCH1);
			this.PRI_oTbpPerfChart.Location = new System.Drawing.Point(4, 22);
			this.PRI_oTbpPerfChart.Name = "PRI_oTbpPerfChart";
			this.PRI_oTbpPerfChart.Padding = new System.Windows.Forms.Padding(3);
			this.PRI_oTbpPerfChart.Size = new System.Drawing.Size(366, 591);
			this.PRI_oTbpPerfChart.TabIndex = 1;
			this.PRI_oTbpPerfChart.Text = "Chart";
			// 
			// PRI_oGpMaxUpdatesCH
			// 
			this.PRI_oGpMaxUpdatesCH.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLbl60CH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLblCurSettingCH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLblCurSettingCHC);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLblCH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLbl80CH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLbl40CH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLblNoMaxCH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oTbBarCH);
			this.PRI_oGpMaxUpdatesCH.Controls.Add(this.PRI_oLbl20CH);
			this.PRI_oGpMaxUpdatesCH.Location = new System.Drawing.Point(6, 6);
			this.PRI_oGpMaxUpdatesCH.Name = "PRI_oGpMaxUpdatesCH";
			this.PRI_oGpMaxUpdatesCH.Size = new System.Drawing.Size(354, 362);
			this.PRI_oGpMaxUpdatesCH.TabIndex = 5;
			this.PRI_oGpMaxUpdatesCH.TabStop = false;
			this.PRI_oGpMaxUpdatesCH.Text = "Max Updates/Second";
			// 
			// PRI_oLbl60CH
			// 
			this.PRI_oLbl60CH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl60CH.Location = new System.Drawing.Point( 135, 162 );
			this.PRI_oLbl60CH.Name = "PRI_oLbl60CH";
			this.PRI_oLbl60CH.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl60CH.TabIndex = 3;
			this.PRI_oLbl60CH.Text = "60";
			// 
			// PRI_oLblCurSettingCH
			// 
			this.PRI_oLblCurSettingCH.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSettingCH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSettingCH.Location = new System.Drawing.Point( 175, 332 );
			this.PRI_oLblCurSettingCH.Name = "PRI_oLblCurSettingCH";
			this.PRI_oLblCurSettingCH.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSettingCH.TabIndex = 7;
			this.PRI_oLblCurSettingCH.Text = "No Max";
			// 
			// PRI_oLblCurSettingCHC
			// 
			this.PRI_oLblCurSettingCHC.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCurSettingCHC.Location = new System.Drawing.Point( 81, 332 );
			this.PRI_oLblCurSettingCHC.Name = "PRI_oLblCurSettingCHC";
			this.PRI_oLblCurSettingCHC.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingCHC.TabIndex = 6;
			this.PRI_oLblCurSettingCHC.Text = "Current Setting: ";
			// 
			// PRI_oLblCH
			// 
			this.PRI_oLblCH.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblCH.Location = new System.Drawing.Point( 91, 28 );
			this.PRI_oLblCH.Name = "PRI_oLblCH";
			this.PRI_oLblCH.Size = new System.Drawing.Size( 70, 18 );
			this.PRI_oLblCH.TabIndex = 8;
			this.PRI_oLblCH.Text = "Chart";
			// 
			// PRI_oLbl80CH
			// 
			this.PRI_oLbl80CH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl80CH.Location = new System.Drawing.Point( 189, 118 );
			this.PRI_oLbl80CH.Name = "PRI_oLbl80CH";
			this.PRI_oLbl80CH.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl80CH.TabIndex = 4;
			this.PRI_oLbl80CH.Text = "80";
			// 
			// PRI_oLbl40CH
			// 
			this.PRI_oLbl40CH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl40CH.Location = new System.Drawing.Point( 189, 208 );
			this.PRI_oLbl40CH.Name = "PRI_oLbl40CH";
			this.PRI_oLbl40CH.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl40CH.TabIndex = 5;
			this.PRI_oLbl40CH.Text = "40";
			// 
			// PRI_oLblNoMaxCH
			// 
			this.PRI_oLblNoMaxCH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLblNoMaxCH.Location = new System.Drawing.Point( 149, 50 );
			this.PRI_oLblNoMaxCH.Name = "PRI_oLblNoMaxCH";
			this.PRI_oLblNoMaxCH.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMaxCH.TabIndex = 1;
			this.PRI_oLblNoMaxCH.Text = "No Max";
			// 
			// PRI_oTbBarCH
			// 
			this.PRI_oTbBarCH.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBarCH.Location = new System.Drawing.Point( 149, 66 );
			this.PRI_oTbBarCH.Maximum = 101;
			this.PRI_oTbBarCH.Minimum = 1;
			this.PRI_oTbBarCH.Name = "PRI_oTbBarCH";
			this.PRI_oTbBarCH.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBarCH.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBarCH.TabIndex = 0;
			this.PRI_oTbBarCH.TickFrequency = 20;
			this.PRI_oTbBarCH.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBarCH.Value = 1;
			this.PRI_oTbBarCH.Scroll += this.TbScroll;
			this.PRI_oTbBarCH.MouseEnter += this.TbMouseEnter;
			this.PRI_oTbBarCH.MouseLeave += this.TbMouseLeave;
			// 
			// PRI_oLbl20CH
			// 
			this.PRI_oLbl20CH.ForeColor = System.Drawing.Color.FromArgb((( int )(((byte)(0)))), (( int )(((byte)(70)))), (( int )(((byte)(213)))));
			this.PRI_oLbl20CH.Location = new System.Drawing.Point( 135, 254 );
			this.PRI_oLbl20CH.Name = "PRI_oLbl20CH";
			this.PRI_oLbl20CH.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl20CH.TabIndex = 2;
			this.PRI_oLbl20CH.Text = "20";
			// 
			// PRI_oGpMaxUpdatesCH1
			// 
			this.PRI_oGpMaxUpdatesCH1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLbl60CH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLblCurSettingCH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLblCurSettingCHC1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLblCH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLbl80CH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLbl40CH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLblNoMaxCH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oTbBarCH1);
			this.PRI_oGpMaxUpdatesCH1.Controls.Add(this.PRI_oLbl20CH1);
			this.PRI_oGpMaxUpdatesCH1.Location = new System.Drawing.Point(6, 6);
			this.PRI_oGpMaxUpdatesCH1.Name = "PRI_oGpMaxUpdatesCH1";
			this.PRI_oGpMaxUpdatesCH1.Size = new System.Drawing.Size(354, 362);
			this.PRI_oGpMaxUpdatesCH1.TabIndex = 6;
			this.PRI_oGpMaxUpdatesCH1.TabStop = false;
			this.PRI_oGpMaxUpdatesCH1.Text = "Max Updates/Second";
			this.PRI_oGpMaxUpdatesCH1.Visible = false;
			// 
			// PRI_oLbl60CH1
			// 
			this.PRI_oLbl60CH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl60CH1.Location = new System.Drawing.Point( 135, 162 );
			this.PRI_oLbl60CH1.Name = "PRI_oLbl60CH1";
			this.PRI_oLbl60CH1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl60CH1.TabIndex = 3;
			this.PRI_oLbl60CH1.Text = "60";
			// 
			// PRI_oLblCurSettingCH1
			// 
			this.PRI_oLblCurSettingCH1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCurSettingCH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSettingCH1.Location = new System.Drawing.Point( 175, 332 );
			this.PRI_oLblCurSettingCH1.Name = "PRI_oLblCurSettingCH1";
			this.PRI_oLblCurSettingCH1.Size = new System.Drawing.Size( 66, 18 );
			this.PRI_oLblCurSettingCH1.TabIndex = 7;
			this.PRI_oLblCurSettingCH1.Text = "No Max";
			// 
			// PRI_oLblCurSettingCHC1
			// 
			this.PRI_oLblCurSettingCHC1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCurSettingCHC1.Location = new System.Drawing.Point( 81, 332 );
			this.PRI_oLblCurSettingCHC1.Name = "PRI_oLblCurSettingCHC1";
			this.PRI_oLblCurSettingCHC1.Size = new System.Drawing.Size( 92, 18 );
			this.PRI_oLblCurSettingCHC1.TabIndex = 6;
			this.PRI_oLblCurSettingCHC1.Text = "Current Setting: ";
			// 
			// PRI_oLblCH1
			// 
			this.PRI_oLblCH1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblCH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblCH1.Location = new System.Drawing.Point( 91, 28 );
			this.PRI_oLblCH1.Name = "PRI_oLblCH1";
			this.PRI_oLblCH1.Size = new System.Drawing.Size( 70, 18 );
			this.PRI_oLblCH1.TabIndex = 8;
			this.PRI_oLblCH1.Text = "Chart";
			// 
			// PRI_oLbl80CH1
			// 
			this.PRI_oLbl80CH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl80CH1.Location = new System.Drawing.Point( 189, 118 );
			this.PRI_oLbl80CH1.Name = "PRI_oLbl80CH1";
			this.PRI_oLbl80CH1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl80CH1.TabIndex = 4;
			this.PRI_oLbl80CH1.Text = "80";
			// 
			// PRI_oLbl40CH1
			// 
			this.PRI_oLbl40CH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl40CH1.Location = new System.Drawing.Point( 189, 208 );
			this.PRI_oLbl40CH1.Name = "PRI_oLbl40CH1";
			this.PRI_oLbl40CH1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl40CH1.TabIndex = 5;
			this.PRI_oLbl40CH1.Text = "40";
			// 
			// PRI_oLblNoMaxCH1
			// 
			this.PRI_oLblNoMaxCH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblNoMaxCH1.Location = new System.Drawing.Point( 149, 50 );
			this.PRI_oLblNoMaxCH1.Name = "PRI_oLblNoMaxCH1";
			this.PRI_oLblNoMaxCH1.Size = new System.Drawing.Size( 46, 18 );
			this.PRI_oLblNoMaxCH1.TabIndex = 1;
			this.PRI_oLblNoMaxCH1.Text = "No Max";
			// 
			// PRI_oTbBarCH1
			// 
			this.PRI_oTbBarCH1.BackColor = System.Drawing.Color.White;
			this.PRI_oTbBarCH1.Enabled = false;
			this.PRI_oTbBarCH1.Location = new System.Drawing.Point( 149, 66 );
			this.PRI_oTbBarCH1.Maximum = 101;
			this.PRI_oTbBarCH1.Minimum = 1;
			this.PRI_oTbBarCH1.Name = "PRI_oTbBarCH1";
			this.PRI_oTbBarCH1.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.PRI_oTbBarCH1.Size = new System.Drawing.Size( 45, 256 );
			this.PRI_oTbBarCH1.TabIndex = 0;
			this.PRI_oTbBarCH1.TickFrequency = 20;
			this.PRI_oTbBarCH1.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.PRI_oTbBarCH1.Value = 101;
			// 
			// PRI_oLbl20CH1
			// 
			this.PRI_oLbl20CH1.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLbl20CH1.Location = new System.Drawing.Point( 135, 254 );
			this.PRI_oLbl20CH1.Name = "PRI_oLbl20CH1";
			this.PRI_oLbl20CH1.Size = new System.Drawing.Size( 16, 18 );
			this.PRI_oLbl20CH1.TabIndex = 2;
			this.PRI_oLbl20CH1.Text = "20";
			// 
			// PRI_oTbpAlerts
			// 
			this.PRI_oTbpAlerts.AutoScroll = true;
			this.PRI_oTbpAlerts.BackColor = System.Drawing.Color.White;
			this.PRI_oTbpAlerts.Controls.Add(this.PRI_oGpStacking);
			this.PRI_oTbpAlerts.Controls.Add(this.PRI_oGpAlerts);
			this.PRI_oTbpAlerts.Controls.Add(this.PRI_oGpStayDelays);
			this.PRI_oTbpAlerts.Location = new System.Drawing.Point(4, 25);
			this.PRI_oTbpAlerts.Name = "PRI_oTbpAlerts";
			this.PRI_oTbpAlerts.Size = new System.Drawing.Size(374, 617);
			this.PRI_oTbpAlerts.TabIndex = 2;
			this.PRI_oTbpAlerts.Text = "Alerts";
			// 
			// PRI_oGpStacking
			// 
			this.PRI_oGpStacking.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin7);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmPRAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblPRAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin6);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmALAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblALAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin5);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmPOAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblPOAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin4);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin3);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmOrderAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblOrderAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmAdminAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblAdminAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmFillAlertStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oNmRMSWarningStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin2);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblwin1);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblRMSWarningStack);
			this.PRI_oGpStacking.Controls.Add(this.PRI_oLblFillAlertStack);
			this.PRI_oGpStacking.Location = new System.Drawing.Point(12, 257);
			this.PRI_oGpStacking.Name = "PRI_oGpStacking";
			this.PRI_oGpStacking.Size = new System.Drawing.Size(350, 167);
			this.PRI_oGpStacking.TabIndex = 1;
			this.PRI_oGpStacking.TabStop = false;
			this.PRI_oGpStacking.Text = "Stacking";
			// 
			// PRI_oLblwin7
			// 
			this.PRI_oLblwin7.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin7.Location = new System.Drawing.Point( 227, 135 );
			this.PRI_oLblwin7.Name = "PRI_oLblwin7";
			this.PRI_oLblwin7.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin7.TabIndex = 42;
			this.PRI_oLblwin7.Text = "windows.";
			this.PRI_oLblwin7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oNmPRAlertStack
			// 
			this.PRI_oNmPRAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmPRAlertStack.DecimalPlaces = 0;
			this.PRI_oNmPRAlertStack.FocusOnUpDown = false;
			this.PRI_oNmPRAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmPRAlertStack.FormatString = null;
			this.PRI_oNmPRAlertStack.FormatText = false;
			this.PRI_oNmPRAlertStack.HandleMouseEnter = false;
			this.PRI_oNmPRAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmPRAlertStack.Location = new System.Drawing.Point( 173, 135 );
			this.PRI_oNmPRAlertStack.Name = "PRI_oNmPRAlertStack";
			this.PRI_oNmPRAlertStack.ReadOnly = false;
			this.PRI_oNmPRAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmPRAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmPRAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmPRAlertStack.TabIndex = 40;
			this.PRI_oNmPRAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblPRAlertStack
			// 
			this.PRI_oLblPRAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPRAlertStack.Location = new System.Drawing.Point( 6, 136 );
			this.PRI_oLblPRAlertStack.Name = "PRI_oLblPRAlertStack";
			this.PRI_oLblPRAlertStack.Size = new System.Drawing.Size( 155, 18 );
			this.PRI_oLblPRAlertStack.TabIndex = 41;
			this.PRI_oLblPRAlertStack.Text = "Price Alert";
			this.PRI_oLblPRAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblwin6
			// 
			this.PRI_oLblwin6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin6.Location = new System.Drawing.Point( 227, 116 );
			this.PRI_oLblwin6.Name = "PRI_oLblwin6";
			this.PRI_oLblwin6.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin6.TabIndex = 39;
			this.PRI_oLblwin6.Text = "windows.";
			this.PRI_oLblwin6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oNmALAlertStack
			// 
			this.PRI_oNmALAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmALAlertStack.DecimalPlaces = 0;
			this.PRI_oNmALAlertStack.FocusOnUpDown = false;
			this.PRI_oNmALAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmALAlertStack.FormatString = null;
			this.PRI_oNmALAlertStack.FormatText = false;
			this.PRI_oNmALAlertStack.HandleMouseEnter = false;
			this.PRI_oNmALAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmALAlertStack.Location = new System.Drawing.Point( 173, 116 );
			this.PRI_oNmALAlertStack.Name = "PRI_oNmALAlertStack";
			this.PRI_oNmALAlertStack.ReadOnly = false;
			this.PRI_oNmALAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmALAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmALAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmALAlertStack.TabIndex = 37;
			this.PRI_oNmALAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblALAlertStack
			// 
			this.PRI_oLblALAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblALAlertStack.Location = new System.Drawing.Point( 6, 116 );
			this.PRI_oLblALAlertStack.Name = "PRI_oLblALAlertStack";
			this.PRI_oLblALAlertStack.Size = new System.Drawing.Size( 155, 18 );
			this.PRI_oLblALAlertStack.TabIndex = 38;
			this.PRI_oLblALAlertStack.Text = "Account Auto Liquidated";
			this.PRI_oLblALAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblwin5
			// 
			this.PRI_oLblwin5.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin5.Location = new System.Drawing.Point( 227, 97 );
			this.PRI_oLblwin5.Name = "PRI_oLblwin5";
			this.PRI_oLblwin5.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin5.TabIndex = 36;
			this.PRI_oLblwin5.Text = "windows.";
			this.PRI_oLblwin5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oNmPOAlertStack
			// 
			this.PRI_oNmPOAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmPOAlertStack.DecimalPlaces = 0;
			this.PRI_oNmPOAlertStack.FocusOnUpDown = false;
			this.PRI_oNmPOAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmPOAlertStack.FormatString = null;
			this.PRI_oNmPOAlertStack.FormatText = false;
			this.PRI_oNmPOAlertStack.HandleMouseEnter = false;
			this.PRI_oNmPOAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmPOAlertStack.Location = new System.Drawing.Point( 173, 97 );
			this.PRI_oNmPOAlertStack.Name = "PRI_oNmPOAlertStack";
			this.PRI_oNmPOAlertStack.ReadOnly = false;
			this.PRI_oNmPOAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmPOAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmPOAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmPOAlertStack.TabIndex = 34;
			this.PRI_oNmPOAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblPOAlertStack
			// 
			this.PRI_oLblPOAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblPOAlertStack.Location = new System.Drawing.Point( 26, 97 );
			this.PRI_oLblPOAlertStack.Name = "PRI_oLblPOAlertStack";
			this.PRI_oLblPOAlertStack.Size = new System.Drawing.Size( 135, 18 );
			this.PRI_oLblPOAlertStack.TabIndex = 35;
			this.PRI_oLblPOAlertStack.Text = "New Order Placed";
			this.PRI_oLblPOAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblwin4
			// 
			this.PRI_oLblwin4.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin4.Location = new System.Drawing.Point( 227, 78 );
			this.PRI_oLblwin4.Name = "PRI_oLblwin4";
			this.PRI_oLblwin4.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin4.TabIndex = 33;
			this.PRI_oLblwin4.Text = "windows.";
			this.PRI_oLblwin4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblwin3
			// 
			this.PRI_oLblwin3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin3.Location = new System.Drawing.Point( 227, 59 );
			this.PRI_oLblwin3.Name = "PRI_oLblwin3";
			this.PRI_oLblwin3.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin3.TabIndex = 32;
			this.PRI_oLblwin3.Text = "windows.";
			this.PRI_oLblwin3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oNmOrderAlertStack
			// 
			this.PRI_oNmOrderAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmOrderAlertStack.DecimalPlaces = 0;
			this.PRI_oNmOrderAlertStack.FocusOnUpDown = false;
			this.PRI_oNmOrderAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmOrderAlertStack.FormatString = null;
			this.PRI_oNmOrderAlertStack.FormatText = false;
			this.PRI_oNmOrderAlertStack.HandleMouseEnter = false;
			this.PRI_oNmOrderAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmOrderAlertStack.Location = new System.Drawing.Point( 173, 59 );
			this.PRI_oNmOrderAlertStack.Name = "PRI_oNmOrderAlertStack";
			this.PRI_oNmOrderAlertStack.ReadOnly = false;
			this.PRI_oNmOrderAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmOrderAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmOrderAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmOrderAlertStack.TabIndex = 2;
			this.PRI_oNmOrderAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblOrderAlertStack
			// 
			this.PRI_oLblOrderAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrderAlertStack.Location = new System.Drawing.Point( 26, 59 );
			this.PRI_oLblOrderAlertStack.Name = "PRI_oLblOrderAlertStack";
			this.PRI_oLblOrderAlertStack.Size = new System.Drawing.Size( 135, 18 );
			this.PRI_oLblOrderAlertStack.TabIndex = 31;
			this.PRI_oLblOrderAlertStack.Text = "Modify/Cancel Failed";
			this.PRI_oLblOrderAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oNmAdminAlertStack
			// 
			this.PRI_oNmAdminAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmAdminAlertStack.DecimalPlaces = 0;
			this.PRI_oNmAdminAlertStack.FocusOnUpDown = false;
			this.PRI_oNmAdminAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmAdminAlertStack.FormatString = null;
			this.PRI_oNmAdminAlertStack.FormatText = false;
			this.PRI_oNmAdminAlertStack.HandleMouseEnter = false;
			this.PRI_oNmAdminAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmAdminAlertStack.Location = new System.Drawing.Point( 173, 78 );
			this.PRI_oNmAdminAlertStack.Name = "PRI_oNmAdminAlertStack";
			this.PRI_oNmAdminAlertStack.ReadOnly = false;
			this.PRI_oNmAdminAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmAdminAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmAdminAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmAdminAlertStack.TabIndex = 3;
			this.PRI_oNmAdminAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblAdminAlertStack
			// 
			this.PRI_oLblAdminAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAdminAlertStack.Location = new System.Drawing.Point( 26, 78 );
			this.PRI_oLblAdminAlertStack.Name = "PRI_oLblAdminAlertStack";
			this.PRI_oLblAdminAlertStack.Size = new System.Drawing.Size( 135, 18 );
			this.PRI_oLblAdminAlertStack.TabIndex = 29;
			this.PRI_oLblAdminAlertStack.Text = "Admin Message";
			this.PRI_oLblAdminAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oNmFillAlertStack
			// 
			this.PRI_oNmFillAlertStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmFillAlertStack.DecimalPlaces = 0;
			this.PRI_oNmFillAlertStack.FocusOnUpDown = false;
			this.PRI_oNmFillAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmFillAlertStack.FormatString = null;
			this.PRI_oNmFillAlertStack.FormatText = false;
			this.PRI_oNmFillAlertStack.HandleMouseEnter = false;
			this.PRI_oNmFillAlertStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmFillAlertStack.Location = new System.Drawing.Point( 173, 21 );
			this.PRI_oNmFillAlertStack.Name = "PRI_oNmFillAlertStack";
			this.PRI_oNmFillAlertStack.ReadOnly = false;
			this.PRI_oNmFillAlertStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmFillAlertStack.SelectAllOnEnter = false;
			this.PRI_oNmFillAlertStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmFillAlertStack.TabIndex = 0;
			this.PRI_oNmFillAlertStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oNmRMSWarningStack
			// 
			this.PRI_oNmRMSWarningStack.BackColor = System.Drawing.SystemColors.Control;			
			this.PRI_oNmRMSWarningStack.DecimalPlaces = 0;
			this.PRI_oNmRMSWarningStack.FocusOnUpDown = false;
			this.PRI_oNmRMSWarningStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmRMSWarningStack.FormatString = null;
			this.PRI_oNmRMSWarningStack.FormatText = false;
			this.PRI_oNmRMSWarningStack.HandleMouseEnter = false;
			this.PRI_oNmRMSWarningStack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmRMSWarningStack.Location = new System.Drawing.Point( 173, 40 );
			this.PRI_oNmRMSWarningStack.Name = "PRI_oNmRMSWarningStack";
			this.PRI_oNmRMSWarningStack.ReadOnly = false;
			this.PRI_oNmRMSWarningStack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmRMSWarningStack.SelectAllOnEnter = false;
			this.PRI_oNmRMSWarningStack.Size = new System.Drawing.Size( 50, 20 );
			this.PRI_oNmRMSWarningStack.TabIndex = 1;
			this.PRI_oNmRMSWarningStack.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oLblwin2
			// 
			this.PRI_oLblwin2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin2.Location = new System.Drawing.Point( 227, 40 );
			this.PRI_oLblwin2.Name = "PRI_oLblwin2";
			this.PRI_oLblwin2.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin2.TabIndex = 24;
			this.PRI_oLblwin2.Text = "windows.";
			this.PRI_oLblwin2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblwin1
			// 
			this.PRI_oLblwin1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblwin1.Location = new System.Drawing.Point( 227, 21 );
			this.PRI_oLblwin1.Name = "PRI_oLblwin1";
			this.PRI_oLblwin1.Size = new System.Drawing.Size( 90, 18 );
			this.PRI_oLblwin1.TabIndex = 23;
			this.PRI_oLblwin1.Text = "windows.";
			this.PRI_oLblwin1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PRI_oLblRMSWarningStack
			// 
			this.PRI_oLblRMSWarningStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblRMSWarningStack.Location = new System.Drawing.Point( 26, 40 );
			this.PRI_oLblRMSWarningStack.Name = "PRI_oLblRMSWarningStack";
			this.PRI_oLblRMSWarningStack.Size = new System.Drawing.Size( 135, 18 );
			this.PRI_oLblRMSWarningStack.TabIndex = 20;
			this.PRI_oLblRMSWarningStack.Text = "RMS Warning";
			this.PRI_oLblRMSWarningStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblFillAlertStack
			// 
			this.PRI_oLblFillAlertStack.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblFillAlertStack.Location = new System.Drawing.Point( 26, 21 );
			this.PRI_oLblFillAlertStack.Name = "PRI_oLblFillAlertStack";
			this.PRI_oLblFillAlertStack.Size = new System.Drawing.Size( 135, 18 );
			this.PRI_oLblFillAlertStack.TabIndex = 18;
			this.PRI_oLblFillAlertStack.Text = "Order Filled";
			this.PRI_oLblFillAlertStack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oGpAlerts
			// 
			this.PRI_oGpAlerts.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkALWarning);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkSLAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkPRAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkALAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkPOAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkExceptionAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkOrderAlert);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkRMSWarning);
			this.PRI_oGpAlerts.Controls.Add(this.PRI_oChkFillAlert);
			this.PRI_oGpAlerts.Location = new System.Drawing.Point(12, 10);
			this.PRI_oGpAlerts.Name = "PRI_oGpAlerts";
			this.PRI_oGpAlerts.Size = new System.Drawing.Size(350, 231);
			this.PRI_oGpAlerts.TabIndex = 0;
			this.PRI_oGpAlerts.TabStop = false;
			this.PRI_oGpAlerts.Text = "Supress Alerts";
			// 
			// PRI_oChkSLAlert
			// 
			this.PRI_oChkSLAlert.AutoSize = true;
			this.PRI_oChkSLAlert.Checked = true;
			this.PRI_oChkSLAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkSLAlert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkSLAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oChkSLAlert.Location = new System.Drawing.Point( 24, 202 );
		}

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu PRI_oMnuDummy;
        private System.Windows.Forms.ImageList PRI_oImTree;
        private System.Windows.Forms.OpenFileDialog PRI_oFileOpen;
        private System.Windows.Forms.ToolTip PRI_oTip;
        private System.Windows.Forms.Timer PRI_oTmPing;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private System.Windows.Forms.Button PRI_oBnApply;
        private System.Windows.Forms.Panel PRI_oPnlControls;
        private System.Windows.Forms.Button PRI_oBnDefault;
        private System.Windows.Forms.Button PRI_oBnOk;
        private System.Windows.Forms.TabControl PRI_oTbPreferences;
        private com.welteno.gallero.TabPageEx PRI_oTbpGeneral;
        private System.Windows.Forms.TabControl PRI_oTbGeneral;
        private com.welteno.gallero.TabPageEx PRI_oTbpGenCommon;
        private com.welteno.gallero.GroupBoxEx PRI_oGpSeparators;
        private System.Windows.Forms.CheckBox PRI_oChkKeepSelection;
        private System.Windows.Forms.CheckBox PRI_oChkFSColHeaders;
        private com.welteno.gallero.LinkLabelEx PRI_oLblRestart2;
        private System.Windows.Forms.CheckBox PRI_oChkDecimalOnly;
        private com.welteno.gallero.LinkLabelEx PRI_oLblRestart;
        private System.Windows.Forms.CheckBox PRI_oChkConfirmClose;
        private System.Windows.Forms.Label PRI_oLblSymbolSeparator;
        private System.Windows.Forms.TextBox PRI_oTxtSymbolSeparator;
        private System.Windows.Forms.CheckBox PRI_oChkHideInactiveAcc;
        private com.welteno.gallero.Numeric PRI_oNmMinColWidth;
        private System.Windows.Forms.Label PRI_oLblMinColWidth;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMainWindow;
        private System.Windows.Forms.CheckBox PRI_oChkWarnIfWOorPos;
        private com.welteno.gallero.Numeric PRI_oNmPeriod3;
        private com.welteno.gallero.Numeric PRI_oNmPeriod2;
        private com.welteno.gallero.Numeric PRI_oNmPeriod1;
        private System.Windows.Forms.CheckBox PRI_oChkShowOrderStatusMain;
        private System.Windows.Forms.CheckBox PRI_oChkPeriod3;
        private System.Windows.Forms.CheckBox PRI_oChkPeriod2;
        private System.Windows.Forms.CheckBox PRI_oChkPeriod1;
        private System.Windows.Forms.Label PRI_oLblMsgRates;
        private System.Windows.Forms.CheckBox PRI_oChkAsMakeChild;
        private System.Windows.Forms.CheckBox PRI_oChkSuppressScrollbars;
        private System.Windows.Forms.CheckBox PRI_oChkAutoResizeChildren;
        private System.Windows.Forms.CheckBox PRI_oChkExitApp;
        private com.welteno.gallero.GroupBoxEx PRI_oGpSaveSettings;
        private System.Windows.Forms.CheckBox PRI_oChkRetainDrawingsChart;
        private com.welteno.gallero.LinkLabelEx PRI_oLblDeleteLoginInfo;
        private System.Windows.Forms.CheckBox PRI_oChkSaveLoginInfo;
        private System.Windows.Forms.CheckBox PRI_oChkCloseAllBefore;
        private System.Windows.Forms.CheckBox PRI_oChkSaveSettings;
        private com.welteno.gallero.TabPageEx PRI_oTbpGenWindows;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPO;
        private System.Windows.Forms.CheckBox PRI_oChkAutoSetDefQty;
        private System.Windows.Forms.CheckBox PRI_oChkCloseWhenDone;
        private System.Windows.Forms.CheckBox PRI_oChkHideFocus;
        private com.welteno.gallero.GroupBoxEx PRI_oGpSearch;
        private System.Windows.Forms.Label PRI_oLblSearch;
        private System.Windows.Forms.ComboBox PRI_oCbSearch;
        private com.welteno.gallero.GroupBoxEx PRI_oGpOpions;
        private System.Windows.Forms.CheckBox PRI_oChkShowMarketModeOp;
        private com.welteno.gallero.GroupBoxEx PRI_oGpConfirmation;
        private System.Windows.Forms.CheckBox PRI_oChkModifyPriceOB;
        private System.Windows.Forms.CheckBox PRI_oChkDeleteContract;
        private System.Windows.Forms.CheckBox PRI_oChkPullOrder;
        private System.Windows.Forms.CheckBox PRI_oChkConfirmOrder;
        private System.Windows.Forms.CheckBox PRI_oChkPullOrderOB;
        private com.welteno.gallero.GroupBoxEx PRI_oGpOB1;
        private System.Windows.Forms.CheckBox PRI_oChkShowVWAPOB;
        private System.Windows.Forms.CheckBox PRI_oChkShowLeanPriceOB;
        private System.Windows.Forms.CheckBox PRI_oChkShowSettlementOB;
        private System.Windows.Forms.CheckBox PRI_oChkHighlightBracket;
        private System.Windows.Forms.CheckBox PRI_oChkShowOrderStatusOB;
        private System.Windows.Forms.CheckBox PRI_oChkDisableTipsOB;
        private System.Windows.Forms.CheckBox PRI_oChkHideOBSize;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPA;
        private System.Windows.Forms.CheckBox PRI_oChkHideSpreadPos;
        private System.Windows.Forms.CheckBox PRI_oChkExitPosition;
        private System.Windows.Forms.TabPage PRI_oTbpPrivacy;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPrAll;
        private System.Windows.Forms.CheckBox PRI_oChkShowIBSel;
        private System.Windows.Forms.CheckBox PRI_oChkShowAccSel;
        private System.Windows.Forms.CheckBox PRI_oChkShowSystemName;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPrMain;
        private System.Windows.Forms.CheckBox PRI_oChkShowUserInfoMain;
        private System.Windows.Forms.CheckBox PRI_oChkShowSystemNameMain;
        private com.welteno.gallero.LinkLabelEx PRI_oLblHideColumns;
        private System.Windows.Forms.TabPage PRI_oTbpUpdates;
        private com.welteno.gallero.LinkLabelEx PRI_oLblDelSavedLogins;
        private com.welteno.gallero.GroupBoxEx PRI_oGpUpdvailable;
        private com.welteno.gallero.LinkLabelEx PRI_oLblUpdRefresh;
        private System.Windows.Forms.Button PRI_oBnUpdDelete;
        private System.Windows.Forms.ComboBox PRI_oCbUpdAvailable;
        private System.Windows.Forms.RadioButton PRI_oRdUpSemiAuto;
        private com.welteno.gallero.GroupBoxEx PRI_oGpUpdate;
        private System.Windows.Forms.CheckBox PRI_oChkAutoUpdate;
        private System.Windows.Forms.RadioButton PRI_oRdUpAuto;
        private System.Windows.Forms.RadioButton PRI_oRdUpDisable;
        private System.Windows.Forms.TabPage PRI_oTbpLang;
        private System.Windows.Forms.Button PRI_oBnKeyRef;
        private System.Windows.Forms.ComboBox PRI_oCbLanguages;
        private com.welteno.gallero.GroupBoxEx PRI_oGpOB;
        private System.Windows.Forms.Label PRI_oLblAutoCenterOBSec;
        private System.Windows.Forms.Label PRI_oLblAutoCenterOB;
        private com.welteno.gallero.Numeric PRI_oNmAutoCenterOB;
        private System.Windows.Forms.CheckBox PRI_oChkAutoCenterOB;
        private com.welteno.gallero.GroupBoxEx PRI_oGpBinding;
        private System.Windows.Forms.CheckBox PRI_oChkBindPOtoQB;
        private com.welteno.gallero.Numeric PRI_oNmDefaultQty;
        private System.Windows.Forms.Label PRI_oLblDefaultQty;
        private com.welteno.gallero.TabPageEx PRI_oTbpPerf;
        private System.Windows.Forms.TabControl PRI_oTbPerf;
        private com.welteno.gallero.TabPageEx PRI_oTbpPerfGen;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMaxUpdates;
        private System.Windows.Forms.CheckBox PRI_oChkAdaptive;
        private System.Windows.Forms.Label PRI_oLbl60;
        private System.Windows.Forms.Label PRI_oLbl60OB;
        private System.Windows.Forms.Label PRI_oLblCurSetting;
        private System.Windows.Forms.Label PRI_oLblOB;
        private System.Windows.Forms.Label PRI_oLbl80OB;
        private System.Windows.Forms.Label PRI_oLbl40OB;
        private com.welteno.gallero.TrackBarEx PRI_oTbBarOB;
        private System.Windows.Forms.Label PRI_oLblCurSettingC;
        private System.Windows.Forms.Label PRI_oLblNoMaxOB;
        private System.Windows.Forms.Label PRI_oLbl20OB;
        private System.Windows.Forms.Label PRI_oLblQB;
        private System.Windows.Forms.Label PRI_oLblCurSettingOBC;
        private System.Windows.Forms.Label PRI_oLbl80;
        private System.Windows.Forms.Label PRI_oLblCurSettingOB;
        private System.Windows.Forms.Label PRI_oLbl40;
        private System.Windows.Forms.Label PRI_oLblNoMax;
        private com.welteno.gallero.TrackBarEx PRI_oTbBar;
        private System.Windows.Forms.Label PRI_oLbl20;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMaxUpdates1;
        private System.Windows.Forms.Label PRI_oLblInfoIcon;
        private System.Windows.Forms.Label PRI_oLblInfo;
        private System.Windows.Forms.Label PRI_oLbl601;
        private System.Windows.Forms.Label PRI_oLbl60OB1;
        private System.Windows.Forms.Label PRI_oLblCurSetting1;
        private System.Windows.Forms.Label PRI_oLblOB1;
        private System.Windows.Forms.Label PRI_oLbl80OB1;
        private System.Windows.Forms.Label PRI_oLbl40OB1;
        private com.welteno.gallero.TrackBarEx PRI_oTbBarOB1;
        private System.Windows.Forms.Label PRI_oLblCurSettingC1;
        private System.Windows.Forms.Label PRI_oLblNoMaxOB1;
        private System.Windows.Forms.Label PRI_oLbl20OB1;
        private System.Windows.Forms.Label PRI_oLblQB1;
        private System.Windows.Forms.Label PRI_oLblCurSettingOBC1;
        private System.Windows.Forms.Label PRI_oLbl801;
        private System.Windows.Forms.Label PRI_oLblCurSettingOB1;
        private System.Windows.Forms.Label PRI_oLbl401;
        private System.Windows.Forms.Label PRI_oLblNoMax1;
        private com.welteno.gallero.TrackBarEx PRI_oTbBar1;
        private System.Windows.Forms.Label PRI_oLbl201;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPing;
        private System.Windows.Forms.Label PRI_oLblGateway;
        private System.Windows.Forms.ComboBox PRI_oCbConnection;
        private System.Windows.Forms.Label PRI_oLblPing;
        private System.Windows.Forms.Button PRI_oBnPing;
        private com.welteno.gallero.TabPageEx PRI_oTbpPerfChart;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMaxUpdatesCH;
        private System.Windows.Forms.Label PRI_oLbl60CH;
        private System.Windows.Forms.Label PRI_oLblCurSettingCH;
        private System.Windows.Forms.Label PRI_oLblCurSettingCHC;
        private System.Windows.Forms.Label PRI_oLblCH;
        private System.Windows.Forms.Label PRI_oLbl80CH;
        private System.Windows.Forms.Label PRI_oLbl40CH;
        private System.Windows.Forms.Label PRI_oLblNoMaxCH;
        private com.welteno.gallero.TrackBarEx PRI_oTbBarCH;
        private System.Windows.Forms.Label PRI_oLbl20CH;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMaxUpdatesCH1;
        private System.Windows.Forms.Label PRI_oLbl60CH1;
        private System.Windows.Forms.Label PRI_oLblCurSettingCH1;
        private System.Windows.Forms.Label PRI_oLblCurSettingCHC1;
        private System.Windows.Forms.Label PRI_oLblCH1;
        private System.Windows.Forms.Label PRI_oLbl80CH1;
        private System.Windows.Forms.Label PRI_oLbl40CH1;
        private System.Windows.Forms.Label PRI_oLblNoMaxCH1;
        private com.welteno.gallero.TrackBarEx PRI_oTbBarCH1;
        private System.Windows.Forms.Label PRI_oLbl20CH1;
        private com.welteno.gallero.TabPageEx PRI_oTbpAlerts;
        private com.welteno.gallero.GroupBoxEx PRI_oGpStacking;
        private System.Windows.Forms.Label PRI_oLblwin7;
        private com.welteno.gallero.Numeric PRI_oNmPRAlertStack;
        private System.Windows.Forms.Label PRI_oLblPRAlertStack;
        private System.Windows.Forms.Label PRI_oLblwin6;
        private com.welteno.gallero.Numeric PRI_oNmALAlertStack;
        private System.Windows.Forms.Label PRI_oLblALAlertStack;
        private System.Windows.Forms.Label PRI_oLblwin5;
        private com.welteno.gallero.Numeric PRI_oNmPOAlertStack;
        private System.Windows.Forms.Label PRI_oLblPOAlertStack;
        private System.Windows.Forms.Label PRI_oLblwin4;
        private System.Windows.Forms.Label PRI_oLblwin3;
        private com.welteno.gallero.Numeric PRI_oNmOrderAlertStack;
        private System.Windows.Forms.Label PRI_oLblOrderAlertStack;
        private com.welteno.gallero.Numeric PRI_oNmAdminAlertStack;
        private System.Windows.Forms.Label PRI_oLblAdminAlertStack;
        private com.welteno.gallero.Numeric PRI_oNmFillAlertStack;
        private com.welteno.gallero.Numeric PRI_oNmRMSWarningStack;
        private System.Windows.Forms.Label PRI_oLblwin2;
        private System.Windows.Forms.Label PRI_oLblwin1;
        private System.Windows.Forms.Label PRI_oLblRMSWarningStack;
        private System.Windows.Forms.Label PRI_oLblFillAlertStack;
        private com.welteno.gallero.GroupBoxEx PRI_oGpAlerts;
        private System.Windows.Forms.CheckBox PRI_oChkSLAlert;
        private System.Windows.Forms.CheckBox PRI_oChkPRAlert;
        private System.Windows.Forms.CheckBox PRI_oChkALAlert;
        private System.Windows.Forms.CheckBox PRI_oChkPOAlert;
        private System.Windows.Forms.CheckBox PRI_oChkExceptionAlert;
        private System.Windows.Forms.CheckBox PRI_oChkOrderAlert;
        private System.Windows.Forms.CheckBox PRI_oChkRMSWarning;
        private System.Windows.Forms.CheckBox PRI_oChkFillAlert;
        private com.welteno.gallero.GroupBoxEx PRI_oGpStayDelays;
        private com.welteno.gallero.Numeric PRI_oNmPRAlert;
        private System.Windows.Forms.Label PRI_oLblMs7;
        private System.Windows.Forms.Label PRI_oLblPRAlert;
        private com.welteno.gallero.Numeric PRI_oNmALAlert;
        private System.Windows.Forms.Label PRI_oLblMs6;
        private System.Windows.Forms.Label PRI_oLblALAlert;
        private com.welteno.gallero.Numeric PRI_oNmPOAlert;
        private System.Windows.Forms.Label PRI_oLblMs5;
        private System.Windows.Forms.Label PRI_oLblPOAlert;
        private com.welteno.gallero.Numeric PRI_oNmOrderAlert;
        private System.Windows.Forms.Label PRI_oLblMs4;
        private System.Windows.Forms.Label PRI_oLblOrderAlert;
        private com.welteno.gallero.Numeric PRI_oNmAdminAlert;
        private com.welteno.gallero.Numeric PRI_oNmRMSAlert;
        private com.welteno.gallero.Numeric PRI_oNmFillAlert;
        private System.Windows.Forms.Label PRI_oLblMs3;
        private System.Windows.Forms.Label PRI_oLblMs2;
        private System.Windows.Forms.Label PRI_oLblMs1;
        private System.Windows.Forms.Label PRI_oLblAdminBroadcast;
        private System.Windows.Forms.Label PRI_oLblRMSWarning;
        private System.Windows.Forms.Label PRI_oLblFillAlert;
        private com.welteno.gallero.TabPageEx PRI_oTbpRMS;
        private com.welteno.gallero.LinkLabelEx PRI_oLblThColors;
        private com.welteno.gallero.LinkLabelEx PRI_oLblThSound;
        private com.welteno.gallero.GroupBoxEx PRI_oGpOPL;
        private com.welteno.gallero.Numeric PRI_oNmWarningOPL;
        private System.Windows.Forms.Label PRI_oLblModerateOPL;
        private com.welteno.gallero.Numeric PRI_oNmAlertOPL;
        private System.Windows.Forms.Label PRI_oLblHighLossOPL;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPL;
        private com.welteno.gallero.Numeric PRI_oNmWarningPL;
        private System.Windows.Forms.Label PRI_oLblModeratePL;
        private com.welteno.gallero.Numeric PRI_oNmAlertPL;
        private System.Windows.Forms.Label PRI_oLblHighLossPL;
        private com.welteno.gallero.GroupBoxEx PRI_oGpFrequency;
        private System.Windows.Forms.Label PRI_oLblRMSFreq;
        private System.Windows.Forms.Label PRI_oLblRMSFreq2;
        private com.welteno.gallero.Numeric PRI_oNmFreq;
        private System.Windows.Forms.Label PRI_oLblFrequency;
        private System.Windows.Forms.Label PRI_oLblRMSFreq1;
        private com.welteno.gallero.GroupBoxEx PRI_oGpQL;
        private System.Windows.Forms.Label PRI_oLblPc2QL;
        private System.Windows.Forms.Label PRI_oLblToPc1QL;
        private com.welteno.gallero.Numeric PRI_oNmWarningQL;
        private System.Windows.Forms.Label PRI_oLblModerateQL;
        private com.welteno.gallero.Numeric PRI_oNmAlertQL;
        private System.Windows.Forms.Label PRI_oLblHighLossQL;
        private com.welteno.gallero.GroupBoxEx PRI_oGpAM;
        private System.Windows.Forms.Label PRI_oLblTo3AM;
        private System.Windows.Forms.Label PRI_oLblTo2AM;
        private System.Windows.Forms.Label PRI_oLblTo1AM;
        private com.welteno.gallero.Numeric PRI_oNmModerateFromAM;
        private com.welteno.gallero.Numeric PRI_oNmProfitFromAM;
        private System.Windows.Forms.Label PRI_oLblProfitAM;
        private com.welteno.gallero.Numeric PRI_oNmModerateToAM;
        private System.Windows.Forms.Label PRI_oLblModerateAM;
        private com.welteno.gallero.Numeric PRI_oNmHighLossToAM;
        private System.Windows.Forms.Label PRI_oLblHighLossAM;
        private System.Windows.Forms.TextBox PRI_oTxtProfitToAM;
        private System.Windows.Forms.TextBox PRI_oTxtHighLossFromAM;
        private com.welteno.gallero.GroupBoxEx PRI_oGpNOV;
        private System.Windows.Forms.Label PRI_oLblTo3NOV;
        private System.Windows.Forms.Label PRI_oLblTo2NOV;
        private System.Windows.Forms.Label PRI_oLblTo1NOV;
        private com.welteno.gallero.Numeric PRI_oNmModerateFromNOV;
        private com.welteno.gallero.Numeric PRI_oNmProfitFromNOV;
        private System.Windows.Forms.Label PRI_oLblProfitNOV;
        private com.welteno.gallero.Numeric PRI_oNmModerateToNOV;
        private System.Windows.Forms.Label PRI_oLblModerateNOV;
        private com.welteno.gallero.Numeric PRI_oNmHighLossToNOV;
        private System.Windows.Forms.Label PRI_oLblHighLossNOV;
        private System.Windows.Forms.TextBox PRI_oTxtProfitToNOV;
        private System.Windows.Forms.TextBox PRI_oTxtHighLossFromNOV;
        private com.welteno.gallero.GroupBoxEx PRI_oGpAccBal;
        private System.Windows.Forms.Label PRI_oLblTo3AB;
        private System.Windows.Forms.Label PRI_oLblTo2AB;
        private System.Windows.Forms.Label PRI_oLblTo1AB;
        private com.welteno.gallero.Numeric PRI_oNmModerateFromAB;
        private com.welteno.gallero.Numeric PRI_oNmProfitFromAB;
        private System.Windows.Forms.Label PRI_oLblProfitAB;
        private com.welteno.gallero.Numeric PRI_oNmModerateToAB;
        private System.Windows.Forms.Label PRI_oLblModerateAB;
        private com.welteno.gallero.Numeric PRI_oNmHighLossToAB;
        private System.Windows.Forms.Label PRI_oLblHighLossAB;
        private System.Windows.Forms.TextBox PRI_oTxtProfitToAB;
        private System.Windows.Forms.TextBox PRI_oTxtHighLossFromAB;
        private com.welteno.gallero.GroupBoxEx PRI_oGpMaxAllLoss;
        private System.Windows.Forms.Label PRI_oLblTo3;
        private System.Windows.Forms.Label PRI_oLblTo2;
        private System.Windows.Forms.Label PRI_oLblTo1;
        private com.welteno.gallero.Numeric PRI_oNmModerateFrom;
        private com.welteno.gallero.Numeric PRI_oNmProfitFrom;
        private System.Windows.Forms.Label PRI_oLblProfit;
        private com.welteno.gallero.Numeric PRI_oNmModerateTo;
        private System.Windows.Forms.Label PRI_oLblModerate;
        private com.welteno.gallero.Numeric PRI_oNmHighLossTo;
        private System.Windows.Forms.Label PRI_oLblHighLossT;
        private System.Windows.Forms.TextBox PRI_oTxtProfitTo;
        private System.Windows.Forms.TextBox PRI_oTxtHighLossFrom;
        private com.welteno.gallero.GroupBoxEx PRI_oGpSM;
        private System.Windows.Forms.Label PRI_oLblTo3SM;
        private System.Windows.Forms.Label PRI_oLblTo2SM;
        private System.Windows.Forms.Label PRI_oLblTo1SM;
        private com.welteno.gallero.Numeric PRI_oNmModerateFromSM;
        private com.welteno.gallero.Numeric PRI_oNmProfitFromSM;
        private System.Windows.Forms.Label PRI_oLblProfitSM;
        private com.welteno.gallero.Numeric PRI_oNmModerateToSM;
        private System.Windows.Forms.Label PRI_oLblModerateSM;
        private com.welteno.gallero.Numeric PRI_oNmHighLossToSM;
        private System.Windows.Forms.Label PRI_oLblHighLossSM;
        private System.Windows.Forms.TextBox PRI_oTxtProfitToSM;
        private System.Windows.Forms.TextBox PRI_oTxtHighLossFromSM;
        private com.welteno.gallero.TabPageEx PRI_oTbpShortcuts;
        private System.Windows.Forms.TabControl PRI_oTbHot;
        private com.welteno.gallero.TabPageEx PRI_oTbpCommon;
        private com.welteno.gallero.GroupBoxEx PRI_oGpPrice;
        private System.Windows.Forms.TextBox PRI_oTxtHotPriceDown;
        private System.Windows.Forms.CheckBox PRI_oChkPrice;
        private System.Windows.Forms.CheckBox PRI_oChkHotPriceUp;
        private System.Windows.Forms.TextBox PRI_oTxtHotPriceUp;
        private System.Windows.Forms.CheckBox PRI_oChkHotPriceDown;
        private com.welteno.gallero.GroupBoxEx PRI_oGpHotGeneral;
        private System.Windows.Forms.CheckBox PRI_oChkHotRefreshWindow;
        private System.Windows.Forms.TextBox PRI_oTxtHotRefreshWindow;
        private System.Windows.Forms.CheckBox PRI_oChkHotRowContextMenu;
        private System.Windows.Forms.CheckBox PRI_oChkHotToolbarMenu;
        private System.Windows.Forms.TextBox PRI_oTxtHotToolbarMenu;
        private System.Windows.Forms.CheckBox PRI_oChkGeneral;
        private System.Windows.Forms.TextBox PRI_oTxtHotRowContextMenu;
        private com.welteno.gallero.GroupBoxEx PRI_oGpGlobal;
        private System.Windows.Forms.TextBox PRI_oTxtHotCenterLTP;
        private System.Windows.Forms.CheckBox PRI_oChkHotCenterLTP;
        private System.Windows.Forms.CheckBox PRI_oChkGlobal;
        private com.welteno.gallero.GroupBoxEx PRI_oGpQty;
        private System.Windows.Forms.CheckBox PRI_oChkQty;
        private System.Windows.Forms.CheckBox PRI_oChkHotSizeDown;
        private System.Windows.Forms.TextBox PRI_oTxtHotSizeDown;
        private System.Windows.Forms.CheckBox PRI_oChkHotSizeUp;
        private System.Windows.Forms.TextBox PRI_oTxtHotSizeUp;
        private com.welteno.gallero.GroupBoxEx PRI_oGpGridCol;
        private System.Windows.Forms.CheckBox PRI_oChkHotColAddRemove;
        private System.Windows.Forms.TextBox PRI_oTxtHotColAddRemove;
        private System.Windows.Forms.CheckBox PRI_oChkGridColumn;
        private System.Windows.Forms.CheckBox PRI_oChkHotColSizeHeader;
        private System.Windows.Forms.TextBox PRI_oTxtHotColSizeHeader;
        private System.Windows.Forms.CheckBox PRI_oChkHotColSizeContent;
        private System.Windows.Forms.TextBox PRI_oTxtHotColSizeContent;
        private System.Windows.Forms.CheckBox PRI_oChkHotColSizeFit;
        private System.Windows.Forms.TextBox PRI_oTxtHotColSizeFit;
        private System.Windows.Forms.CheckBox PRI_oChkHotColContMenu;
        private System.Windows.Forms.TextBox PRI_oTxtHotColContMenu;
        private System.Windows.Forms.CheckBox PRI_oChkHotSHSymbolTree;
        private System.Windows.Forms.TextBox PRI_oTxtHotSHSymbolTree;
        private com.welteno.gallero.TabPageEx PRI_oTbpWindows;
        private com.welteno.gallero.GroupBoxEx PRI_oGpHotOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotQtyOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotQtyOB;
        private System.Windows.Forms.CheckBox PRI_oChkOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotJoinAskBidOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotJoinAskBidOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotRevPosOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotRevPosOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotCanFltnOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotCanFltnOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotCancelOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotCancelOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotJoinAskOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotJoinAskOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotJoinBidOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotJoinBidOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotSellMktOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotSellMktOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotSellBidOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotSellBidOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotBuyAskOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotBuyAskOB;
        private System.Windows.Forms.CheckBox PRI_oChkHotBuyMktOB;
        private System.Windows.Forms.TextBox PRI_oTxtHotBuyMktOB;
        private com.welteno.gallero.GroupBoxEx PRI_oGpHotAO;
        private System.Windows.Forms.TextBox PRI_oTxtHotSHWO;
        private System.Windows.Forms.CheckBox PRI_oChkAO;
        private System.Windows.Forms.CheckBox PRI_oChkHotSHWO;
        private System.Windows.Forms.CheckBox PRI_oChkHotPullOrder;
        private System.Windows.Forms.TextBox PRI_oTxtHotPullOrder;
        private com.welteno.gallero.GroupBoxEx PRI_oGpHotPA;
        private System.Windows.Forms.CheckBox PRI_oChkHotSHFills;
        private System.Windows.Forms.TextBox PRI_oTxtHotSHFills;
        private System.Windows.Forms.CheckBox PRI_oChkPA;
        private System.Windows.Forms.CheckBox PRI_oChkHotExitPos;
        private System.Windows.Forms.TextBox PRI_oTxtHotExitPos;
        private com.welteno.gallero.GroupBoxEx PRI_oGpHotQB;
        private System.Windows.Forms.CheckBox PRI_oChkHotInsertLabel;
        private System.Windows.Forms.CheckBox PRI_oChkQB;
        private System.Windows.Forms.TextBox PRI_oTxtHotInsertLabel;
        private System.Windows.Forms.CheckBox PRI_oChkHotDeleteRow;
        private System.Windows.Forms.TextBox PRI_oTxtHotDeleteRow;
        private System.Windows.Forms.CheckBox PRI_oChkHotInsertRow;
        private System.Windows.Forms.TextBox PRI_oTxtHotInsertRow;
        private System.Windows.Forms.CheckBox PRI_oChkHotSellMkt;
        private System.Windows.Forms.TextBox PRI_oTxtHotSellMkt;
        private System.Windows.Forms.CheckBox PRI_oChkHotBuyMkt;
        private System.Windows.Forms.TextBox PRI_oTxtHotBuyMkt;
        private System.Windows.Forms.CheckBox PRI_oChkHotSellLim;
        private System.Windows.Forms.TextBox PRI_oTxtHotSellLim;
        private System.Windows.Forms.CheckBox PRI_oChkHotCancelWOAndExit;
        private System.Windows.Forms.TextBox PRI_oTxtHotCancelWOAndExit;
        private System.Windows.Forms.CheckBox PRI_oChkHotCancelWO;
        private System.Windows.Forms.TextBox PRI_oTxtHotCancelWO;
        private System.Windows.Forms.CheckBox PRI_oChkHotBuyLim;
        private System.Windows.Forms.TextBox PRI_oTxtHotBuyLim;
        private System.Windows.Forms.CheckBox PRI_oChkModPlaceOrder;
        private System.Windows.Forms.TextBox PRI_oTxtModPlaceOrder;
        private com.welteno.gallero.TabPageEx PRI_oTbpSounds;
        private System.Windows.Forms.Panel PRI_oPnlSounds;
        private System.Windows.Forms.Button PRI_oBnBrowse;
        private System.Windows.Forms.Button PRI_oBnPlay;
        private ComboBoxEx PRI_oCbSounds;
        private System.Windows.Forms.Label PRI_oLblSounds;
        private System.Windows.Forms.TreeView PRI_oTvEvents;
        private com.welteno.gallero.TabPageEx PRI_oTbpColors;
        private System.Windows.Forms.PropertyGrid PRI_oPdOptions;
        private System.Windows.Forms.CheckBox PRI_oChkALWarning;
        private static Preferences PRI_oInstance;
        private SaveSettingsSolo PRI_oSaveSettingsSolo;
        private bool PRI_bApplied;
        private bool PRI_bAccChanged;
        private bool PRI_bAlertByChanged;
        private string PRI_sFileName;
        private GlobalOptions PRI_oOptions;
        private GlobalOptions PRI_oCancelOptions;
    }
}
