/*
 * Lays out the chart window's top menu bar, which starts hidden, with its nested drop-downs and
 * click handlers, plus several side panels.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using com.prideren.omne.ose;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Drawing;
using Microsoft.VisualBasic;
namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb {
		/// <summary>
		/// Items sharing a handler, such as Linear and Semi-Log with RdScaleType_Click, reach it
		/// with the clicked item as sender.
		/// </summary>
		private void InitializeComponentPart2() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeBars));
			this.PRI_oPnlMenu.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlMenu.ContextMenuStrip = this.PRI_oMnuColorTool;
			this.PRI_oPnlMenu.Controls.Add(this.PRI_oMnu);
			this.PRI_oPnlMenu.Location = new System.Drawing.Point(-9, -3);
			this.PRI_oPnlMenu.Name = "PRI_oPnlMenu";
			this.PRI_oPnlMenu.Size = new System.Drawing.Size(952, 25);
			this.PRI_oPnlMenu.TabIndex = 0;
			this.PRI_oPnlMenu.Visible = false;
			//
			// PRI_oMnu
			//
			this.PRI_oMnu.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oMnu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oMnu.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oMnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuMainChart,
			this.PRI_oMnuColors,
			this.PRI_oMnuDrawing,
			this.PRI_oMnuChart,
			this.PRI_oMnuStyles,
			this.PRI_oMnuData,
			this.PRI_oMnuAddIndicatorSec,
			this.PRI_oMnuAddIndicatorOvr,
			this.PRI_oMnuView,
			this.PRI_oMnuThirdParty});
			this.PRI_oMnu.Location = new System.Drawing.Point(0, 0);
			this.PRI_oMnu.Name = "PRI_oMnu";
			this.PRI_oMnu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.PRI_oMnu.Size = new System.Drawing.Size(952, 25);
			this.PRI_oMnu.TabIndex = 82;
			this.PRI_oMnu.Text = "menuStrip1";
			//
			// PRI_oMnuMainChart
			//
			this.PRI_oMnuMainChart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuPrintMain,
			this.PRI_oMnuSep31,
			this.PRI_oMnuColorsMain,
			this.PRI_oMnuSep32,
			this.PRI_oMnuSaveChartData,
			this.PRI_oMnuOpenSavedChartData,
			this.PRI_oMnuSep33,
			this.PRI_oMnuScaleAlignRight,
			this.PRI_oMnuScaleAlignLeft,
			this.PRI_oMnuSep34,
			this.PRI_oMnuGridHz,
			this.PRI_oMnuGridVt,
			this.PRI_oMnuSep35,
			this.PRI_oMnuPanelSep,
			this.PRI_oMnuSep36,
			this.PRI_oMnuAlwaysShow,
			this.PRI_oMnuSep56,
			this.PRI_oMnuHideHeaders});
			this.PRI_oMnuMainChart.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuMainChart.Name = "PRI_oMnuMainChart";
			this.PRI_oMnuMainChart.Size = new System.Drawing.Size(50, 21);
			this.PRI_oMnuMainChart.Text = "&Chart";
			this.PRI_oMnuMainChart.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuPrintMain
			//
			this.PRI_oMnuPrintMain.Name = "PRI_oMnuPrintMain";
			this.PRI_oMnuPrintMain.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuPrintMain.Text = "Print";
			this.PRI_oMnuPrintMain.Click += new System.EventHandler(this.mnuPrintclick);
			//
			// PRI_oMnuSep31
			//
			this.PRI_oMnuSep31.Name = "PRI_oMnuSep31";
			this.PRI_oMnuSep31.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuColorsMain
			//
			this.PRI_oMnuColorsMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuForeColor,
			this.PRI_oMnuBackColor,
			this.PRI_oMnuSep60,
			this.PRI_oMnuGradientTopChart,
			this.PRI_oMnuGradientBottom,
			this.PRI_oMnuSep155,
			this.PRI_oMnuGridCol});
			this.PRI_oMnuColorsMain.Name = "PRI_oMnuColorsMain";
			this.PRI_oMnuColorsMain.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuColorsMain.Text = "Colors";
			//
			// PRI_oMnuForeColor
			//
			this.PRI_oMnuForeColor.Name = "PRI_oMnuForeColor";
			this.PRI_oMnuForeColor.Size = new System.Drawing.Size(185, 22);
			this.PRI_oMnuForeColor.Text = "Foreground";
			this.PRI_oMnuForeColor.Click += new System.EventHandler(this.mnuForeColor_Click);
			//
			// PRI_oMnuBackColor
			//
			this.PRI_oMnuBackColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuSolidChart,
			this.PRI_oMnuGradientChart});
			this.PRI_oMnuBackColor.Name = "PRI_oMnuBackColor";
			this.PRI_oMnuBackColor.Size = new System.Drawing.Size(185, 22);
			this.PRI_oMnuBackColor.Text = "Background";
			//
			// PRI_oMnuSolidChart
			//
			this.PRI_oMnuSolidChart.Name = "PRI_oMnuSolidChart";
			this.PRI_oMnuSolidChart.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuSolidChart.Text = "Solid";
			this.PRI_oMnuSolidChart.Click += new System.EventHandler(this.mnuBackColor_Click);
			//
			// PRI_oMnuGradientChart
			//
			this.PRI_oMnuGradientChart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuGradientChartTop,
			this.PRI_oMnuBottom});
			this.PRI_oMnuGradientChart.Name = "PRI_oMnuGradientChart";
			this.PRI_oMnuGradientChart.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuGradientChart.Text = "Gradient";
			//
			// PRI_oMnuGradientChartTop
			//
			this.PRI_oMnuGradientChartTop.Name = "PRI_oMnuGradientChartTop";
			this.PRI_oMnuGradientChartTop.Size = new System.Drawing.Size(116, 22);
			this.PRI_oMnuGradientChartTop.Text = "Top";
			this.PRI_oMnuGradientChartTop.Click += new System.EventHandler(this.MnuGradientTopClick);
			//
			// PRI_oMnuBottom
			//
			this.PRI_oMnuBottom.Name = "PRI_oMnuBottom";
			this.PRI_oMnuBottom.Size = new System.Drawing.Size(116, 22);
			this.PRI_oMnuBottom.Text = "Bottom";
			this.PRI_oMnuBottom.Click += new System.EventHandler(this.MnuGradientBottomClick);
			//
			// PRI_oMnuSep60
			//
			this.PRI_oMnuSep60.Name = "PRI_oMnuSep60";
			this.PRI_oMnuSep60.Size = new System.Drawing.Size(182, 6);
			this.PRI_oMnuSep60.Visible = false;
			//
			// PRI_oMnuGradientTopChart
			//
			this.PRI_oMnuGradientTopChart.Name = "PRI_oMnuGradientTopChart";
			this.PRI_oMnuGradientTopChart.Size = new System.Drawing.Size(185, 22);
			this.PRI_oMnuGradientTopChart.Text = "Background Top";
			this.PRI_oMnuGradientTopChart.Visible = false;
			this.PRI_oMnuGradientTopChart.Click += new System.EventHandler(this.MnuGradientTopClick);
			//
			// PRI_oMnuGradientBottom
			//
			this.PRI_oMnuGradientBottom.Name = "PRI_oMnuGradientBottom";
			this.PRI_oMnuGradientBottom.Size = new System.Drawing.Size(185, 22);
			this.PRI_oMnuGradientBottom.Text = "Background Bottom";
			this.PRI_oMnuGradientBottom.Visible = false;
			this.PRI_oMnuGradientBottom.Click += new System.EventHandler(this.MnuGradientBottomClick);
			//
			// PRI_oMnuSep155
			//
			this.PRI_oMnuSep155.Name = "PRI_oMnuSep155";
			this.PRI_oMnuSep155.Size = new System.Drawing.Size(182, 6);
			//
			// PRI_oMnuGridCol
			//
			this.PRI_oMnuGridCol.Name = "PRI_oMnuGridCol";
			this.PRI_oMnuGridCol.Size = new System.Drawing.Size(185, 22);
			this.PRI_oMnuGridCol.Text = "Grid Lines";
			this.PRI_oMnuGridCol.Click += new System.EventHandler(this.mnuGridColor_Click);
			//
			// PRI_oMnuSep32
			//
			this.PRI_oMnuSep32.Name = "PRI_oMnuSep32";
			this.PRI_oMnuSep32.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuSaveChartData
			//
			this.PRI_oMnuSaveChartData.Name = "PRI_oMnuSaveChartData";
			this.PRI_oMnuSaveChartData.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuSaveChartData.Text = "Save Chart";
			this.PRI_oMnuSaveChartData.Click += new System.EventHandler(this.mnuSave_Click);
			//
			// PRI_oMnuOpenSavedChartData
			//
			this.PRI_oMnuOpenSavedChartData.Name = "PRI_oMnuOpenSavedChartData";
			this.PRI_oMnuOpenSavedChartData.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuOpenSavedChartData.Text = "Open Saved Chart...";
			this.PRI_oMnuOpenSavedChartData.Click += new System.EventHandler(this.mnuLoad_Click);
			//
			// PRI_oMnuSep33
			//
			this.PRI_oMnuSep33.Name = "PRI_oMnuSep33";
			this.PRI_oMnuSep33.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuScaleAlignRight
			//
			this.PRI_oMnuScaleAlignRight.Checked = true;
			this.PRI_oMnuScaleAlignRight.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuScaleAlignRight.Name = "PRI_oMnuScaleAlignRight";
			this.PRI_oMnuScaleAlignRight.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuScaleAlignRight.Text = "Scale Alignment Right";
			this.PRI_oMnuScaleAlignRight.Click += new System.EventHandler(this.mnuScaleAlignRight_Click);
			//
			// PRI_oMnuScaleAlignLeft
			//
			this.PRI_oMnuScaleAlignLeft.Name = "PRI_oMnuScaleAlignLeft";
			this.PRI_oMnuScaleAlignLeft.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuScaleAlignLeft.Text = "Scale Alignment Left";
			this.PRI_oMnuScaleAlignLeft.Click += new System.EventHandler(this.mnuScaleAlignLeft_Click);
			//
			// PRI_oMnuSep34
			//
			this.PRI_oMnuSep34.Name = "PRI_oMnuSep34";
			this.PRI_oMnuSep34.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuGridHz
			//
			this.PRI_oMnuGridHz.Checked = true;
			this.PRI_oMnuGridHz.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuGridHz.Name = "PRI_oMnuGridHz";
			this.PRI_oMnuGridHz.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuGridHz.Text = "Horizontal Grid";
			this.PRI_oMnuGridHz.Click += new System.EventHandler(this.mnuHorizontalGrid_Click);
			//
			// PRI_oMnuGridVt
			//
			this.PRI_oMnuGridVt.Checked = true;
			this.PRI_oMnuGridVt.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuGridVt.Name = "PRI_oMnuGridVt";
			this.PRI_oMnuGridVt.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuGridVt.Text = "Vertical Grid";
			this.PRI_oMnuGridVt.Click += new System.EventHandler(this.mnuVerticalGrid_Click);
			//
			// PRI_oMnuSep35
			//
			this.PRI_oMnuSep35.Name = "PRI_oMnuSep35";
			this.PRI_oMnuSep35.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuPanelSep
			//
			this.PRI_oMnuPanelSep.Name = "PRI_oMnuPanelSep";
			this.PRI_oMnuPanelSep.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuPanelSep.Text = "&Panel Seperators";
			this.PRI_oMnuPanelSep.Click += new System.EventHandler(this.mnuPanelSeperators_Click);
			//
			// PRI_oMnuSep36
			//
			this.PRI_oMnuSep36.Name = "PRI_oMnuSep36";
			this.PRI_oMnuSep36.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuAlwaysShow
			//
			this.PRI_oMnuAlwaysShow.Checked = true;
			this.PRI_oMnuAlwaysShow.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuAlwaysShow.Name = "PRI_oMnuAlwaysShow";
			this.PRI_oMnuAlwaysShow.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuAlwaysShow.Text = "Show Price Info";
			this.PRI_oMnuAlwaysShow.Click += new System.EventHandler(this.MnuAlwaysShowClick);
			//
			// PRI_oMnuSep56
			//
			this.PRI_oMnuSep56.Name = "PRI_oMnuSep56";
			this.PRI_oMnuSep56.Size = new System.Drawing.Size(191, 6);
			//
			// PRI_oMnuHideHeaders
			//
			this.PRI_oMnuHideHeaders.Name = "PRI_oMnuHideHeaders";
			this.PRI_oMnuHideHeaders.Size = new System.Drawing.Size(194, 22);
			this.PRI_oMnuHideHeaders.Text = "Compact Mode";
			this.PRI_oMnuHideHeaders.Click += new System.EventHandler(this.MnuFullScreenClick);
			//
			// PRI_oMnuColors
			//
			this.PRI_oMnuColors.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuSeriesCol,
			this.PRI_oMnuSingleBarCol,
			this.PRI_oMnuSep25,
			this.PRI_oMnuGradientTop,
			this.PRI_oMnuGradientBott,
			this.PRI_oMnuGradientValue,
			this.PRI_oMnuSep37,
			this.PRI_oMnuHeaderBottom,
			this.PRI_oMnuHeaderTop});
			this.PRI_oMnuColors.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuColors.Name = "PRI_oMnuColors";
			this.PRI_oMnuColors.Size = new System.Drawing.Size(92, 21);
			this.PRI_oMnuColors.Text = "&Global Colors";
			this.PRI_oMnuColors.Visible = false;
			this.PRI_oMnuColors.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuSeriesCol
			//
			this.PRI_oMnuSeriesCol.Name = "PRI_oMnuSeriesCol";
			this.PRI_oMnuSeriesCol.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuSeriesCol.Text = "Series Color";
			this.PRI_oMnuSeriesCol.Visible = false;
			this.PRI_oMnuSeriesCol.Click += new System.EventHandler(this.mnuSeriesColor_Click);
			//
			// PRI_oMnuSingleBarCol
			//
			this.PRI_oMnuSingleBarCol.Name = "PRI_oMnuSingleBarCol";
			this.PRI_oMnuSingleBarCol.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuSingleBarCol.Text = "Single Bar Color";
			this.PRI_oMnuSingleBarCol.Visible = false;
			this.PRI_oMnuSingleBarCol.Click += new System.EventHandler(this.mnuBarColor_Click);
			//
			// PRI_oMnuSep25
			//
			this.PRI_oMnuSep25.Name = "PRI_oMnuSep25";
			this.PRI_oMnuSep25.Size = new System.Drawing.Size(199, 6);
			this.PRI_oMnuSep25.Visible = false;
			//
			// PRI_oMnuGradientTop
			//
			this.PRI_oMnuGradientTop.Name = "PRI_oMnuGradientTop";
			this.PRI_oMnuGradientTop.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuGradientTop.Text = "Chart Gradient Top";
			this.PRI_oMnuGradientTop.Visible = false;
			this.PRI_oMnuGradientTop.Click += new System.EventHandler(this.MnuGradientTopClick);
			//
			// PRI_oMnuGradientBott
			//
			this.PRI_oMnuGradientBott.Name = "PRI_oMnuGradientBott";
			this.PRI_oMnuGradientBott.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuGradientBott.Text = "Chart Gradient Bottom";
			this.PRI_oMnuGradientBott.Visible = false;
			this.PRI_oMnuGradientBott.Click += new System.EventHandler(this.MnuGradientBottomClick);
			//
			// PRI_oMnuGradientValue
			//
			this.PRI_oMnuGradientValue.Name = "PRI_oMnuGradientValue";
			this.PRI_oMnuGradientValue.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuGradientValue.Text = "Gradient Value View";
			this.PRI_oMnuGradientValue.Visible = false;
			this.PRI_oMnuGradientValue.Click += new System.EventHandler(this.MnuGradientValueViewClick);
			//
			// PRI_oMnuSep37
			//
			this.PRI_oMnuSep37.Name = "PRI_oMnuSep37";
			this.PRI_oMnuSep37.Size = new System.Drawing.Size(199, 6);
			this.PRI_oMnuSep37.Visible = false;
			//
			// PRI_oMnuHeaderBottom
			//
			this.PRI_oMnuHeaderBottom.Name = "PRI_oMnuHeaderBottom";
			this.PRI_oMnuHeaderBottom.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuHeaderBottom.Text = "Window Background";
			this.PRI_oMnuHeaderBottom.Click += new System.EventHandler(this.HeaderBottomClick);
			//
			// PRI_oMnuHeaderTop
			//
			this.PRI_oMnuHeaderTop.Name = "PRI_oMnuHeaderTop";
			this.PRI_oMnuHeaderTop.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuHeaderTop.Text = "Window Gradient";
			this.PRI_oMnuHeaderTop.Click += new System.EventHandler(this.HeaderTopClick);
			//
			// PRI_oMnuDrawing
			//
			this.PRI_oMnuDrawing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuEllipse,
			this.PRI_oMnuErrorChannels,
			this.PRI_oMnuFreeHand,
			this.PRI_oMnuFibonacci,
			this.PRI_oMnuGannFan,
			this.PRI_oMnuAddHorzLine,
			this.PRI_oMnuQuadrantLines,
			this.PRI_oMnuRaffReg,
			this.PRI_oMnuRectangle,
			this.PRI_oMnuSpeedLines,
			this.PRI_oMnuTirone,
			this.PRI_oMnuTrendLine,
			this.PRI_oMnuAddLineStudy,
			this.PRI_oMnuAddSym,
			this.PRI_oMnuAddBMP,
			this.PRI_oMnuSep38,
			this.PRI_oMnuAddText,
			this.PRI_oMnuSep39,
			this.PRI_oMnuRightDrawing,
			this.PRI_oMnuSep70,
			this.PRI_oMnuDrawingColor,
			this.PRI_oMnuSep71,
			this.PRI_oMnuDisplayTitles});
			this.PRI_oMnuDrawing.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuDrawing.Name = "PRI_oMnuDrawing";
			this.PRI_oMnuDrawing.Size = new System.Drawing.Size(151, 21);
			this.PRI_oMnuDrawing.Text = "&Drawing and Annotation";
			this.PRI_oMnuDrawing.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuEllipse
			//
			this.PRI_oMnuEllipse.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuSolidEllipse,
			this.PRI_oMnuOutlineEllipse});
			this.PRI_oMnuEllipse.Name = "PRI_oMnuEllipse";
			this.PRI_oMnuEllipse.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuEllipse.Text = "Ellipse";
			//
			// PRI_oMnuSolidEllipse
			//
			this.PRI_oMnuSolidEllipse.Name = "PRI_oMnuSolidEllipse";
			this.PRI_oMnuSolidEllipse.Size = new System.Drawing.Size(142, 22);
			this.PRI_oMnuSolidEllipse.Text = "Solid";
			this.PRI_oMnuSolidEllipse.Click += new System.EventHandler(this.MnuSolidEllipseClick);
			//
			// PRI_oMnuOutlineEllipse
			//
			this.PRI_oMnuOutlineEllipse.Name = "PRI_oMnuOutlineEllipse";
			this.PRI_oMnuOutlineEllipse.Size = new System.Drawing.Size(142, 22);
			this.PRI_oMnuOutlineEllipse.Text = "Transparent";
			this.PRI_oMnuOutlineEllipse.Click += new System.EventHandler(this.MnuOutlineEllipseClick);
			//
			// PRI_oMnuErrorChannels
			//
			this.PRI_oMnuErrorChannels.Name = "PRI_oMnuErrorChannels";
			this.PRI_oMnuErrorChannels.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuErrorChannels.Text = "Error Channels";
			this.PRI_oMnuErrorChannels.Click += new System.EventHandler(this.MnuErrorChannelsClick);
			//
			// PRI_oMnuFreeHand
			//
			this.PRI_oMnuFreeHand.Name = "PRI_oMnuFreeHand";
			this.PRI_oMnuFreeHand.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuFreeHand.Text = "Free Hand";
			this.PRI_oMnuFreeHand.Click += new System.EventHandler(this.MnuFreeHandClick);
			//
			// PRI_oMnuFibonacci
			//
			this.PRI_oMnuFibonacci.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuFArcs,
			this.PRI_oMnuFFan,
			this.PRI_oMnuFRetract,
			this.PRI_oMnuFTimeZone,
			this.PRI_oMnuSep67,
			this.PRI_oMnuSetRetracement});
			this.PRI_oMnuFibonacci.Name = "PRI_oMnuFibonacci";
			this.PRI_oMnuFibonacci.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuFibonacci.Text = "Fibonacci";
			//
			// PRI_oMnuFArcs
			//
			this.PRI_oMnuFArcs.Name = "PRI_oMnuFArcs";
			this.PRI_oMnuFArcs.Size = new System.Drawing.Size(207, 22);
			this.PRI_oMnuFArcs.Text = "Arcs";
			this.PRI_oMnuFArcs.Click += new System.EventHandler(this.MnuFibonacciArcsClick);
			//
			// PRI_oMnuFFan
			//
			this.PRI_oMnuFFan.Name = "PRI_oMnuFFan";
			this.PRI_oMnuFFan.Size = new System.Drawing.Size(207, 22);
			this.PRI_oMnuFFan.Text = "Fans";
			this.PRI_oMnuFFan.Click += new System.EventHandler(this.MnuGannFanClick);
			//
			// PRI_oMnuFRetract
			//
			this.PRI_oMnuFRetract.Name = "PRI_oMnuFRetract";
			this.PRI_oMnuFRetract.Size = new System.Drawing.Size(207, 22);
			this.PRI_oMnuFRetract.Text = "Retracements";
			this.PRI_oMnuFRetract.Click += new System.EventHandler(this.MnuFibonacciRetracementsClick);
			//
			// PRI_oMnuFTimeZone
			//
			this.PRI_oMnuFTimeZone.Name = "PRI_oMnuFTimeZone";
			this.PRI_oMnuFTimeZone.Size = new System.Drawing.Size(207, 22);
			this.PRI_oMnuFTimeZone.Text = "Time Zones";
			this.PRI_oMnuFTimeZone.Click += new System.EventHandler(this.MnuFibonacciTimeZonesClick);
			//
			// PRI_oMnuSep67
			//
			this.PRI_oMnuSep67.Name = "PRI_oMnuSep67";
			this.PRI_oMnuSep67.Size = new System.Drawing.Size(204, 6);
			//
			// PRI_oMnuSetRetracement
			//
			this.PRI_oMnuSetRetracement.Name = "PRI_oMnuSetRetracement";
			this.PRI_oMnuSetRetracement.Size = new System.Drawing.Size(207, 22);
			this.PRI_oMnuSetRetracement.Text = "Set Retracement Levels";
			this.PRI_oMnuSetRetracement.Click += new System.EventHandler(this.MnuSetRetracementClick);
			//
			// PRI_oMnuGannFan
			//
			this.PRI_oMnuGannFan.Name = "PRI_oMnuGannFan";
			this.PRI_oMnuGannFan.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuGannFan.Text = "Gann Fan ";
			this.PRI_oMnuGannFan.Click += new System.EventHandler(this.MnuGannFanClick);
			//
			// PRI_oMnuAddHorzLine
			//
			this.PRI_oMnuAddHorzLine.Name = "PRI_oMnuAddHorzLine";
			this.PRI_oMnuAddHorzLine.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuAddHorzLine.Text = "Hori&zontal Line";
			this.PRI_oMnuAddHorzLine.Click += new System.EventHandler(this.mnuAddHorizontalLine_Click);
			//
			// PRI_oMnuQuadrantLines
			//
			this.PRI_oMnuQuadrantLines.Name = "PRI_oMnuQuadrantLines";
			this.PRI_oMnuQuadrantLines.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuQuadrantLines.Text = "Quadrant Lines";
			this.PRI_oMnuQuadrantLines.Click += new System.EventHandler(this.MnuQuadrantLinesClick);
			//
			// PRI_oMnuRaffReg
			//
			this.PRI_oMnuRaffReg.Name = "PRI_oMnuRaffReg";
			this.PRI_oMnuRaffReg.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuRaffReg.Text = "Raff Regression";
			this.PRI_oMnuRaffReg.Click += new System.EventHandler(this.MnuRaffRegressionClick);
			//
			// PRI_oMnuRectangle
			//
			this.PRI_oMnuRectangle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuSolidRect,
			this.PRI_oMnuOutlineRect});
			this.PRI_oMnuRectangle.Name = "PRI_oMnuRectangle";
			this.PRI_oMnuRectangle.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuRectangle.Text = "Rectangle";
			//
			// PRI_oMnuSolidRect
			//
			this.PRI_oMnuSolidRect.Name = "PRI_oMnuSolidRect";
			this.PRI_oMnuSolidRect.Size = new System.Drawing.Size(142, 22);
			this.PRI_oMnuSolidRect.Text = "Solid";
			this.PRI_oMnuSolidRect.Click += new System.EventHandler(this.MnuSolidRectangleClick);
			//
			// PRI_oMnuOutlineRect
			//
			this.PRI_oMnuOutlineRect.Name = "PRI_oMnuOutlineRect";
			this.PRI_oMnuOutlineRect.Size = new System.Drawing.Size(142, 22);
			this.PRI_oMnuOutlineRect.Text = "Transparent";
			this.PRI_oMnuOutlineRect.Click += new System.EventHandler(this.MnuOutlineRectangleClick);
			//
			// PRI_oMnuSpeedLines
			//
			this.PRI_oMnuSpeedLines.Name = "PRI_oMnuSpeedLines";
			this.PRI_oMnuSpeedLines.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuSpeedLines.Text = "Speed Lines";
			this.PRI_oMnuSpeedLines.Click += new System.EventHandler(this.MnuSpeedLinesClick);
			//
			// PRI_oMnuTirone
			//
			this.PRI_oMnuTirone.Name = "PRI_oMnuTirone";
			this.PRI_oMnuTirone.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuTirone.Text = "Tirone Levels";
			this.PRI_oMnuTirone.Click += new System.EventHandler(this.MnuTironeLevelsClick);
			//
			// PRI_oMnuTrendLine
			//
			this.PRI_oMnuTrendLine.Name = "PRI_oMnuTrendLine";
			this.PRI_oMnuTrendLine.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuTrendLine.Text = "Trend Line";
			this.PRI_oMnuTrendLine.Click += new System.EventHandler(this.MnuTrendLineClick);
			//
			// PRI_oMnuAddLineStudy
			//
			this.PRI_oMnuAddLineStudy.Name = "PRI_oMnuAddLineStudy";
			this.PRI_oMnuAddLineStudy.Size = new System.Drawing.Size(216, 6);
			this.PRI_oMnuAddLineStudy.Visible = false;
			//
			// PRI_oMnuAddSym
			//
			this.PRI_oMnuAddSym.Name = "PRI_oMnuAddSym";
			this.PRI_oMnuAddSym.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuAddSym.Text = "Add &Symbol Objects";
			this.PRI_oMnuAddSym.Visible = false;
			//
			// PRI_oMnuAddBMP
			//
			this.PRI_oMnuAddBMP.Name = "PRI_oMnuAddBMP";
			this.PRI_oMnuAddBMP.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuAddBMP.Text = "Add File BMP Symbols";
			this.PRI_oMnuAddBMP.Visible = false;
			//
			// PRI_oMnuSep38
			//
			this.PRI_oMnuSep38.Name = "PRI_oMnuSep38";
			this.PRI_oMnuSep38.Size = new System.Drawing.Size(216, 6);
			//
			// PRI_oMnuAddText
			//
			this.PRI_oMnuAddText.Name = "PRI_oMnuAddText";
			this.PRI_oMnuAddText.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuAddText.Text = "Insert Text";
			this.PRI_oMnuAddText.Click += new System.EventHandler(this.mnuAddText_Click);
			//
			// PRI_oMnuSep39
			//
			this.PRI_oMnuSep39.Name = "PRI_oMnuSep39";
			this.PRI_oMnuSep39.Size = new System.Drawing.Size(216, 6);
			//
			// PRI_oMnuRightDrawing
			//
			this.PRI_oMnuRightDrawing.Name = "PRI_oMnuRightDrawing";
			this.PRI_oMnuRightDrawing.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuRightDrawing.Text = "Drawing Space";
			this.PRI_oMnuRightDrawing.Click += new System.EventHandler(this.mnuRightDrawingSpace_Click);
			//
			// PRI_oMnuSep70
			//
			this.PRI_oMnuSep70.Name = "PRI_oMnuSep70";
			this.PRI_oMnuSep70.Size = new System.Drawing.Size(216, 6);
			//
			// PRI_oMnuDrawingColor
			//
			this.PRI_oMnuDrawingColor.BackColor = System.Drawing.Color.Silver;
			this.PRI_oMnuDrawingColor.ForeColor = System.Drawing.Color.Yellow;
			this.PRI_oMnuDrawingColor.Name = "PRI_oMnuDrawingColor";
			this.PRI_oMnuDrawingColor.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuDrawingColor.Text = "Drawing Color";
			this.PRI_oMnuDrawingColor.Click += new System.EventHandler(this.MnuDrawingColorClick);
			//
			// PRI_oMnuSep71
			//
			this.PRI_oMnuSep71.Name = "PRI_oMnuSep71";
			this.PRI_oMnuSep71.Size = new System.Drawing.Size(216, 6);
			//
			// PRI_oMnuDisplayTitles
			//
			this.PRI_oMnuDisplayTitles.Checked = true;
			this.PRI_oMnuDisplayTitles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuDisplayTitles.Name = "PRI_oMnuDisplayTitles";
			this.PRI_oMnuDisplayTitles.Size = new System.Drawing.Size(219, 22);
			this.PRI_oMnuDisplayTitles.Text = "Indicator and Study Titles";
			this.PRI_oMnuDisplayTitles.Click += new System.EventHandler(this.mnuDisplayTitles_Click);
			//
			// PRI_oMnuChart
			//
			this.PRI_oMnuChart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuWickWidth,
			this.PRI_oMnuSep50,
			this.PRI_oMnuMainSeriesColors,
			this.PRI_oMnuVolUpDownCol,
			this.PRI_oMnuSep75,
			this.PRI_oMnuHideMainSeries,
			this.PRI_oMnuHideVolume,
			this.PRI_oMnuVolType,
			this.PRI_oMnuSep76,
			this.PRI_oMnu3D,
			this.PRI_oMnuStyle,
			this.PRI_oMnuSep51,
			this.PRI_oMnuReset,
			this.PRI_oMnuSet,
			this.PRI_oMnuExpand,
			this.PRI_oMnuSep54,
			this.PRI_oMnuShowFills,
			this.PRI_oMnuShowOrders,
			this.PRI_oMnuHideFillPrice,
			this.PRI_oMnuHideOrderPrice,
			this.PRI_oMnuOrderStyle,
			this.PRI_oMnuSep87,
			this.PRI_oMnuShowAsk,
			this.PRI_oMnuShowBid,
			this.PRI_oMnuShowTrd,
			this.PRI_oMnuShowAOFP,
			this.PRI_oMnuSep65,
			this.PRI_oMnuLinear,
			this.PRI_oMnuSemiLog});
			this.PRI_oMnuChart.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuChart.Name = "PRI_oMnuChart";
			this.PRI_oMnuChart.Size = new System.Drawing.Size(115, 21);
			this.PRI_oMnuChart.Text = "&Main Price Series";
			this.PRI_oMnuChart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oMnuChart.DropDownOpened += new System.EventHandler(this.MnuMainPriceSeriesDpOpened);
			this.PRI_oMnuChart.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuWickWidth
			//
			this.PRI_oMnuWickWidth.Name = "PRI_oMnuWickWidth";
			this.PRI_oMnuWickWidth.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuWickWidth.Text = "Candle Wick Width";
			this.PRI_oMnuWickWidth.Click += new System.EventHandler(this.mnuWickWidth_Click);
			//
			// PRI_oMnuSep50
			//
			this.PRI_oMnuSep50.Name = "PRI_oMnuSep50";
			this.PRI_oMnuSep50.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuMainSeriesColors
			//
			this.PRI_oMnuMainSeriesColors.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuUpTickCol,
			this.PRI_oMnuDownTickCol,
			this.PRI_oMnuWickColor,
			this.PRI_oMnuSep84,
			this.PRI_oMnuBestAskColor,
			this.PRI_oMnuBestBidColor,
			this.PRI_oMnuTrdLineColor,
			this.avgOpenFillPriceLineColorToolStripMenuItem,
			this.PRI_oMnuSep85,
			this.PRI_oMnuTradeTickerColor,
			this.PRI_oMnuSep86,
			this.PRI_oMnuBuyOrderColor,
			this.PRI_oMnuSellOrderColor});
			this.PRI_oMnuMainSeriesColors.Name = "PRI_oMnuMainSeriesColors";
			this.PRI_oMnuMainSeriesColors.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuMainSeriesColors.Text = "Colors";
			//
			// PRI_oMnuUpTickCol
			//
			this.PRI_oMnuUpTickCol.Name = "PRI_oMnuUpTickCol";
			this.PRI_oMnuUpTickCol.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuUpTickCol.Text = "Up Color";
			this.PRI_oMnuUpTickCol.Click += new System.EventHandler(this.MnuUpColorClick);
			//
			// PRI_oMnuDownTickCol
			//
			this.PRI_oMnuDownTickCol.Name = "PRI_oMnuDownTickCol";
			this.PRI_oMnuDownTickCol.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuDownTickCol.Text = "Down Color";
			this.PRI_oMnuDownTickCol.Click += new System.EventHandler(this.MnuDownColorClick);
			//
			// PRI_oMnuWickColor
			//
			this.PRI_oMnuWickColor.Name = "PRI_oMnuWickColor";
			this.PRI_oMnuWickColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuWickColor.Text = "Wick Color";
			this.PRI_oMnuWickColor.Click += new System.EventHandler(this.MnuWickColorClick);
			//
			// PRI_oMnuSep84
			//
			this.PRI_oMnuSep84.Name = "PRI_oMnuSep84";
			this.PRI_oMnuSep84.Size = new System.Drawing.Size(235, 6);
			//
			// PRI_oMnuBestAskColor
			//
			this.PRI_oMnuBestAskColor.Name = "PRI_oMnuBestAskColor";
			this.PRI_oMnuBestAskColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuBestAskColor.Text = "Best Ask Line Color";
			this.PRI_oMnuBestAskColor.Click += new System.EventHandler(this.MnuBestAskColorClick);
			//
			// PRI_oMnuBestBidColor
			//
			this.PRI_oMnuBestBidColor.Name = "PRI_oMnuBestBidColor";
			this.PRI_oMnuBestBidColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuBestBidColor.Text = "Best Bid Line Color";
			this.PRI_oMnuBestBidColor.Click += new System.EventHandler(this.MnuBestBidColorClick);
			//
			// PRI_oMnuTrdLineColor
			//
			this.PRI_oMnuTrdLineColor.Name = "PRI_oMnuTrdLineColor";
			this.PRI_oMnuTrdLineColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuTrdLineColor.Text = "Trade Line Color";
			this.PRI_oMnuTrdLineColor.Click += new System.EventHandler(this.MnuTrdColorClick);
			//
			// avgOpenFillPriceLineColorToolStripMenuItem
			//
			this.avgOpenFillPriceLineColorToolStripMenuItem.Name = "avgOpenFillPriceLineColorToolStripMenuItem";
			this.avgOpenFillPriceLineColorToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
			this.avgOpenFillPriceLineColorToolStripMenuItem.Text = "Avg Open Fill Price Line Color";
			this.avgOpenFillPriceLineColorToolStripMenuItem.Click += new System.EventHandler(this.MnuAOFPColorClick);
			//
			// PRI_oMnuSep85
			//
			this.PRI_oMnuSep85.Name = "PRI_oMnuSep85";
			this.PRI_oMnuSep85.Size = new System.Drawing.Size(235, 6);
			//
			// PRI_oMnuTradeTickerColor
			//
			this.PRI_oMnuTradeTickerColor.Name = "PRI_oMnuTradeTickerColor";
			this.PRI_oMnuTradeTickerColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuTradeTickerColor.Text = "Trade Ticker Color";
			this.PRI_oMnuTradeTickerColor.Click += new System.EventHandler(this.MnuTradeTickerColorClick);
			//
			// PRI_oMnuSep86
			//
			this.PRI_oMnuSep86.Name = "PRI_oMnuSep86";
			this.PRI_oMnuSep86.Size = new System.Drawing.Size(235, 6);
			//
			// PRI_oMnuBuyOrderColor
			//
			this.PRI_oMnuBuyOrderColor.Name = "PRI_oMnuBuyOrderColor";
			this.PRI_oMnuBuyOrderColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuBuyOrderColor.Text = "Buy Order Color";
			this.PRI_oMnuBuyOrderColor.Click += new System.EventHandler(this.MnuBuyOrderColorClick);
			//
			// PRI_oMnuSellOrderColor
			//
			this.PRI_oMnuSellOrderColor.Name = "PRI_oMnuSellOrderColor";
			this.PRI_oMnuSellOrderColor.Size = new System.Drawing.Size(238, 22);
			this.PRI_oMnuSellOrderColor.Text = "Sell Order Color";
			this.PRI_oMnuSellOrderColor.Click += new System.EventHandler(this.MnuSellOrderColorClick);
			//
			// PRI_oMnuVolUpDownCol
			//
			this.PRI_oMnuVolUpDownCol.Name = "PRI_oMnuVolUpDownCol";
			this.PRI_oMnuVolUpDownCol.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuVolUpDownCol.Text = "Up Down Vol Colors";
			this.PRI_oMnuVolUpDownCol.Visible = false;
			this.PRI_oMnuVolUpDownCol.Click += new System.EventHandler(this.MnuVolUpDownClick);
			//
			// PRI_oMnuSep75
			//
			this.PRI_oMnuSep75.Name = "PRI_oMnuSep75";
			this.PRI_oMnuSep75.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuHideMainSeries
			//
			this.PRI_oMnuHideMainSeries.Name = "PRI_oMnuHideMainSeries";
			this.PRI_oMnuHideMainSeries.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuHideMainSeries.Text = "Hide Main Price Series";
			this.PRI_oMnuHideMainSeries.Click += new System.EventHandler(this.MnuHideMainSeries);
			//
			// PRI_oMnuHideVolume
			//
			this.PRI_oMnuHideVolume.Name = "PRI_oMnuHideVolume";
			this.PRI_oMnuHideVolume.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuHideVolume.Text = "Hide Volume Series";
			this.PRI_oMnuHideVolume.Click += new System.EventHandler(this.MnuHideVolumeClick);
			//
			// PRI_oMnuVolType
			//
			this.PRI_oMnuVolType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuVolCon,
			this.PRI_oMnuVolExch});
			this.PRI_oMnuVolType.Name = "PRI_oMnuVolType";
			this.PRI_oMnuVolType.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuVolType.Text = "Volume Type";
			//
			// PRI_oMnuVolCon
			//
			this.PRI_oMnuVolCon.Checked = true;
			this.PRI_oMnuVolCon.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuVolCon.Name = "PRI_oMnuVolCon";
			this.PRI_oMnuVolCon.Size = new System.Drawing.Size(190, 22);
			this.PRI_oMnuVolCon.Text = "Consolidated Volume";
			this.PRI_oMnuVolCon.Click += new System.EventHandler(this.MnuVolConClicked);
			//
			// PRI_oMnuVolExch
			//
			this.PRI_oMnuVolExch.Name = "PRI_oMnuVolExch";
			this.PRI_oMnuVolExch.Size = new System.Drawing.Size(190, 22);
			this.PRI_oMnuVolExch.Text = "Exchange Volume";
			this.PRI_oMnuVolExch.Click += new System.EventHandler(this.MnuVolExchClicked);
			//
			// PRI_oMnuSep76
			//
			this.PRI_oMnuSep76.Name = "PRI_oMnuSep76";
			this.PRI_oMnuSep76.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnu3D
			//
			this.PRI_oMnu3D.Checked = true;
			this.PRI_oMnu3D.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnu3D.Name = "PRI_oMnu3D";
			this.PRI_oMnu3D.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnu3D.Text = "3D Style";
			this.PRI_oMnu3D.Click += new System.EventHandler(this.mnuThreeD_Click);
			//
			// PRI_oMnuStyle
			//
			this.PRI_oMnuStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuOHLC});
			this.PRI_oMnuStyle.Name = "PRI_oMnuStyle";
			this.PRI_oMnuStyle.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuStyle.Text = "Price Style";
			this.PRI_oMnuStyle.Visible = false;
			//
			// PRI_oMnuOHLC
			//
			this.PRI_oMnuOHLC.Name = "PRI_oMnuOHLC";
			this.PRI_oMnuOHLC.Size = new System.Drawing.Size(178, 22);
			this.PRI_oMnuOHLC.Text = "OHLC Candlesticks";
			//
			// PRI_oMnuSep51
			//
			this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
			this.PRI_oMnuSep51.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuReset
			//
			this.PRI_oMnuReset.Name = "PRI_oMnuReset";
			this.PRI_oMnuReset.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuReset.Text = "Reset Price Scale";
			this.PRI_oMnuReset.Click += new System.EventHandler(this.MnuResetYScaleClick);
			//
			// PRI_oMnuSet
			//
			this.PRI_oMnuSet.Name = "PRI_oMnuSet";
			this.PRI_oMnuSet.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuSet.Text = "Set Price Scale";
			this.PRI_oMnuSet.Click += new System.EventHandler(this.MnuSetYScaleClick);
			//
			// PRI_oMnuExpand
			//
			this.PRI_oMnuExpand.Name = "PRI_oMnuExpand";
			this.PRI_oMnuExpand.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuExpand.Text = "Expand Price Scale By";
			//
			// PRI_oMnuSep54
			//
			this.PRI_oMnuSep54.Name = "PRI_oMnuSep54";
			this.PRI_oMnuSep54.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuShowFills
			//
			this.PRI_oMnuShowFills.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuShowFills.Checked = true;
			this.PRI_oMnuShowFills.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuShowFills.Name = "PRI_oMnuShowFills";
			this.PRI_oMnuShowFills.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowFills.Text = "Show Fills";
			this.PRI_oMnuShowFills.Click += new System.EventHandler(this.MnuShowFillsClick);
			//
			// PRI_oMnuShowOrders
			//
			this.PRI_oMnuShowOrders.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuShowOrders.Checked = true;
			this.PRI_oMnuShowOrders.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuShowOrders.Name = "PRI_oMnuShowOrders";
			this.PRI_oMnuShowOrders.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowOrders.Text = "Show Open Orders";
			this.PRI_oMnuShowOrders.Click += new System.EventHandler(this.MnuShowOrdersClick);
			//
			// PRI_oMnuHideFillPrice
			//
			this.PRI_oMnuHideFillPrice.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuHideFillPrice.Name = "PRI_oMnuHideFillPrice";
			this.PRI_oMnuHideFillPrice.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuHideFillPrice.Text = "Hide Fill Prices";
			this.PRI_oMnuHideFillPrice.Click += new System.EventHandler(this.MnuHideFillPriceClick);
			//
			// PRI_oMnuHideOrderPrice
			//
			this.PRI_oMnuHideOrderPrice.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuHideOrderPrice.Name = "PRI_oMnuHideOrderPrice";
			this.PRI_oMnuHideOrderPrice.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuHideOrderPrice.Text = "Hide Order Prices";
			this.PRI_oMnuHideOrderPrice.Click += new System.EventHandler(this.MnuHideOrderPriceClick);
			//
			// PRI_oMnuOrderStyle
			//
			this.PRI_oMnuOrderStyle.BackColor = System.Drawing.Color.Moccasin;
			this.PRI_oMnuOrderStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuOrdSolid,
			this.PRI_oMnuOrdDot,
			this.PRI_oMnuOrdDash,
			this.PRI_oMnuOrdDashDot});
			this.PRI_oMnuOrderStyle.Name = "PRI_oMnuOrderStyle";
			this.PRI_oMnuOrderStyle.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuOrderStyle.Text = "Order Style";
			//
			// PRI_oMnuOrdSolid
			//
			this.PRI_oMnuOrdSolid.Name = "PRI_oMnuOrdSolid";
			this.PRI_oMnuOrdSolid.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuOrdSolid.Text = "Solid";
			this.PRI_oMnuOrdSolid.Click += new System.EventHandler(this.MnuOrdStyleSolidClick);
			//
			// PRI_oMnuOrdDot
			//
			this.PRI_oMnuOrdDot.Checked = true;
			this.PRI_oMnuOrdDot.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuOrdDot.Name = "PRI_oMnuOrdDot";
			this.PRI_oMnuOrdDot.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuOrdDot.Text = "Dot";
			this.PRI_oMnuOrdDot.Click += new System.EventHandler(this.MnuOrdStyleDotClick);
			//
			// PRI_oMnuOrdDash
			//
			this.PRI_oMnuOrdDash.Name = "PRI_oMnuOrdDash";
			this.PRI_oMnuOrdDash.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuOrdDash.Text = "Dash";
			this.PRI_oMnuOrdDash.Click += new System.EventHandler(this.MnuOrdStyleDashClick);
			//
			// PRI_oMnuOrdDashDot
			//
			this.PRI_oMnuOrdDashDot.Name = "PRI_oMnuOrdDashDot";
			this.PRI_oMnuOrdDashDot.Size = new System.Drawing.Size(124, 22);
			this.PRI_oMnuOrdDashDot.Text = "Dash Dot";
			this.PRI_oMnuOrdDashDot.Click += new System.EventHandler(this.MnuOrdStyleDashDotClick);
			//
			// PRI_oMnuSep87
			//
			this.PRI_oMnuSep87.Name = "PRI_oMnuSep87";
			this.PRI_oMnuSep87.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuShowAsk
			//
			this.PRI_oMnuShowAsk.Name = "PRI_oMnuShowAsk";
			this.PRI_oMnuShowAsk.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowAsk.Text = "Show Best Ask Line";
			this.PRI_oMnuShowAsk.Click += new System.EventHandler(this.MnuShowAskClick);
			//
			// PRI_oMnuShowBid
			//
			this.PRI_oMnuShowBid.Name = "PRI_oMnuShowBid";
			this.PRI_oMnuShowBid.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowBid.Text = "Show Best Bid Line";
			this.PRI_oMnuShowBid.Click += new System.EventHandler(this.MnuShowBidClick);
			//
			// PRI_oMnuShowTrd
			//
			this.PRI_oMnuShowTrd.Name = "PRI_oMnuShowTrd";
			this.PRI_oMnuShowTrd.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowTrd.Text = "Show Trade Line";
			this.PRI_oMnuShowTrd.Click += new System.EventHandler(this.MnuShowTrdClick);
			//
			// PRI_oMnuShowAOFP
			//
			this.PRI_oMnuShowAOFP.Name = "PRI_oMnuShowAOFP";
			this.PRI_oMnuShowAOFP.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuShowAOFP.Text = "Show Avg Open Fill Price Line";
			this.PRI_oMnuShowAOFP.Click += new System.EventHandler(this.MnuShowAOFPClick);
			//
			// PRI_oMnuSep65
			//
			this.PRI_oMnuSep65.Name = "PRI_oMnuSep65";
			this.PRI_oMnuSep65.Size = new System.Drawing.Size(234, 6);
			//
			// PRI_oMnuLinear
			//
			this.PRI_oMnuLinear.Name = "PRI_oMnuLinear";
			this.PRI_oMnuLinear.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuLinear.Text = "Linear";
			this.PRI_oMnuLinear.Click += new System.EventHandler(this.RdScaleType_Click);
			//
			// PRI_oMnuSemiLog
			//
			this.PRI_oMnuSemiLog.Checked = true;
			this.PRI_oMnuSemiLog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuSemiLog.Name = "PRI_oMnuSemiLog";
			this.PRI_oMnuSemiLog.Size = new System.Drawing.Size(237, 22);
			this.PRI_oMnuSemiLog.Text = "Semi-Log";
			this.PRI_oMnuSemiLog.Click += new System.EventHandler(this.RdScaleType_Click);
			//
			// PRI_oMnuStyles
			//
			this.PRI_oMnuStyles.Checked = true;
			this.PRI_oMnuStyles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuStyles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuBarStyle,
			this.PRI_oMnuShowWideCandle,
			this.PRI_oMnuUpDownCol});
			this.PRI_oMnuStyles.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuStyles.Name = "PRI_oMnuStyles";
			this.PRI_oMnuStyles.Size = new System.Drawing.Size(52, 21);
			this.PRI_oMnuStyles.Text = "&Styles";
			this.PRI_oMnuStyles.Visible = false;
			this.PRI_oMnuStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuBarStyle
			//
			this.PRI_oMnuBarStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuBarStyleStd,
			this.PRI_oMnuBarStyleCandle});
			this.PRI_oMnuBarStyle.Name = "PRI_oMnuBarStyle";
			this.PRI_oMnuBarStyle.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuBarStyle.Text = "Bar Style";
			this.PRI_oMnuBarStyle.Visible = false;
			//
			// PRI_oMnuBarStyleStd
			//
			this.PRI_oMnuBarStyleStd.Name = "PRI_oMnuBarStyleStd";
			this.PRI_oMnuBarStyleStd.Size = new System.Drawing.Size(139, 22);
			this.PRI_oMnuBarStyleStd.Text = "Standard";
			this.PRI_oMnuBarStyleStd.Click += new System.EventHandler(this.mnuBarStyle0_Click);
			//
			// PRI_oMnuBarStyleCandle
			//
			this.PRI_oMnuBarStyleCandle.Checked = true;
			this.PRI_oMnuBarStyleCandle.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oMnuBarStyleCandle.Name = "PRI_oMnuBarStyleCandle";
			this.PRI_oMnuBarStyleCandle.Size = new System.Drawing.Size(139, 22);
			this.PRI_oMnuBarStyleCandle.Text = "Candlestick";
			this.PRI_oMnuBarStyleCandle.Click += new System.EventHandler(this.mnuBarStyle1_Click);
			//
			// PRI_oMnuShowWideCandle
			//
			this.PRI_oMnuShowWideCandle.Name = "PRI_oMnuShowWideCandle";
			this.PRI_oMnuShowWideCandle.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuShowWideCandle.Text = "Show Wide Candles";
			this.PRI_oMnuShowWideCandle.Visible = false;
			this.PRI_oMnuShowWideCandle.Click += new System.EventHandler(this.mnuWideCandles_Click);
			//
			// PRI_oMnuUpDownCol
			//
			this.PRI_oMnuUpDownCol.Name = "PRI_oMnuUpDownCol";
			this.PRI_oMnuUpDownCol.Size = new System.Drawing.Size(202, 22);
			this.PRI_oMnuUpDownCol.Text = "Series Up/Down Colors";
			this.PRI_oMnuUpDownCol.Visible = false;
			this.PRI_oMnuUpDownCol.Click += new System.EventHandler(this.mnuSeriesUpDownColors_Click);
			//
			// PRI_oMnuData
			//
			this.PRI_oMnuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuGetMax,
			this.PRI_oMnuGetMin,
			this.PRI_oMnuSep27,
			this.PRI_oMnuGetSeriesValue,
			this.PRI_oMnuSetSeriesValue,
			this.PRI_oMnuSep28,
			this.PRI_oMnuGetIndValue,
			this.PRI_oMnuGetAllSeriesNames,
			this.PRI_oMnuSep29,
			this.PRI_oMnuAddCustInd});
			this.PRI_oMnuData.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuData.Name = "PRI_oMnuData";
			this.PRI_oMnuData.Size = new System.Drawing.Size(44, 21);
			this.PRI_oMnuData.Text = "&Data";
			this.PRI_oMnuData.Visible = false;
			this.PRI_oMnuData.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuGetMax
			//
			this.PRI_oMnuGetMax.Name = "PRI_oMnuGetMax";
			this.PRI_oMnuGetMax.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuGetMax.Text = "Get Max Value";
			this.PRI_oMnuGetMax.Click += new System.EventHandler(this.mnuGetMax_Click);
			//
			// PRI_oMnuGetMin
			//
			this.PRI_oMnuGetMin.Name = "PRI_oMnuGetMin";
			this.PRI_oMnuGetMin.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuGetMin.Text = "Get Min Value";
			this.PRI_oMnuGetMin.Click += new System.EventHandler(this.mnuGetMin_Click);
			//
			// PRI_oMnuSep27
			//
			this.PRI_oMnuSep27.Name = "PRI_oMnuSep27";
			this.PRI_oMnuSep27.Size = new System.Drawing.Size(192, 6);
			//
			// PRI_oMnuGetSeriesValue
			//
			this.PRI_oMnuGetSeriesValue.Name = "PRI_oMnuGetSeriesValue";
			this.PRI_oMnuGetSeriesValue.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuGetSeriesValue.Text = "Get Series Value";
			this.PRI_oMnuGetSeriesValue.Click += new System.EventHandler(this.mnuGetSeriesValue_Click);
			//
			// PRI_oMnuSetSeriesValue
			//
			this.PRI_oMnuSetSeriesValue.Name = "PRI_oMnuSetSeriesValue";
			this.PRI_oMnuSetSeriesValue.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuSetSeriesValue.Text = "Set Series Value";
			this.PRI_oMnuSetSeriesValue.Visible = false;
			this.PRI_oMnuSetSeriesValue.Click += new System.EventHandler(this.mnuSetValue_Click);
			//
			// PRI_oMnuSep28
			//
			this.PRI_oMnuSep28.Name = "PRI_oMnuSep28";
			this.PRI_oMnuSep28.Size = new System.Drawing.Size(192, 6);
			this.PRI_oMnuSep28.Visible = false;
			//
			// PRI_oMnuGetIndValue
			//
			this.PRI_oMnuGetIndValue.Name = "PRI_oMnuGetIndValue";
			this.PRI_oMnuGetIndValue.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuGetIndValue.Text = "Get Indicator Value";
			this.PRI_oMnuGetIndValue.Visible = false;
			this.PRI_oMnuGetIndValue.Click += new System.EventHandler(this.mnuIndicatorValue_Click);
			//
			// PRI_oMnuGetAllSeriesNames
			//
			this.PRI_oMnuGetAllSeriesNames.Name = "PRI_oMnuGetAllSeriesNames";
			this.PRI_oMnuGetAllSeriesNames.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuGetAllSeriesNames.Text = "Get All Series names";
			this.PRI_oMnuGetAllSeriesNames.Visible = false;
			this.PRI_oMnuGetAllSeriesNames.Click += new System.EventHandler(this.MnuSeriesNamesClick);
			//
			// PRI_oMnuSep29
			//
			this.PRI_oMnuSep29.Name = "PRI_oMnuSep29";
			this.PRI_oMnuSep29.Size = new System.Drawing.Size(192, 6);
			this.PRI_oMnuSep29.Visible = false;
			//
			// PRI_oMnuAddCustInd
			//
			this.PRI_oMnuAddCustInd.Name = "PRI_oMnuAddCustInd";
			this.PRI_oMnuAddCustInd.Size = new System.Drawing.Size(195, 22);
			this.PRI_oMnuAddCustInd.Text = "Add Custom Indicator";
			this.PRI_oMnuAddCustInd.Visible = false;
			this.PRI_oMnuAddCustInd.Click += new System.EventHandler(this.MnuCustomIndicatorClick);
			//
			// PRI_oMnuAddIndicatorSec
			//
			this.PRI_oMnuAddIndicatorSec.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuAroons,
			this.PRI_oMnuChalkin,
			this.PRI_oMnuFractals,
			this.PRI_oMnuIndexes,
			this.PRI_oMnuLinearRegressionSec,
			this.PRI_oMnuMACD,
			this.PRI_oMnuMoneyFlow,
			this.PRI_oMnuMovement,
			this.PRI_oMnuOscillators,
			this.PRI_oMnuPriceSec,
			this.PRI_oMnuROC,
			this.PRI_oMnuVotatility,
			this.PRI_oMnuVolume,
			this.PRI_oMnuWilliams,
			this.PRI_oMnuSep52,
			this.PRI_oMnuMiscellaneousSec});
			this.PRI_oMnuAddIndicatorSec.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuAddIndicatorSec.Name = "PRI_oMnuAddIndicatorSec";
			this.PRI_oMnuAddIndicatorSec.Size = new System.Drawing.Size(122, 21);
			this.PRI_oMnuAddIndicatorSec.Text = "Secondary Studies";
			this.PRI_oMnuAddIndicatorSec.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuAroons
			//
			this.PRI_oMnuAroons.Name = "PRI_oMnuAroons";
			this.PRI_oMnuAroons.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuAroons.Text = "Aroons";
			//
			// PRI_oMnuChalkin
			//
			this.PRI_oMnuChalkin.Name = "PRI_oMnuChalkin";
			this.PRI_oMnuChalkin.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuChalkin.Text = "Chaikin";
			//
			// PRI_oMnuFractals
			//
			this.PRI_oMnuFractals.Name = "PRI_oMnuFractals";
			this.PRI_oMnuFractals.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuFractals.Text = "Fractals";
			this.PRI_oMnuFractals.Visible = false;
			//
			// PRI_oMnuIndexes
			//
			this.PRI_oMnuIndexes.Name = "PRI_oMnuIndexes";
			this.PRI_oMnuIndexes.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuIndexes.Text = "Indexes";
			//
			// PRI_oMnuLinearRegressionSec
			//
			this.PRI_oMnuLinearRegressionSec.Name = "PRI_oMnuLinearRegressionSec";
			this.PRI_oMnuLinearRegressionSec.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuLinearRegressionSec.Text = "Linear Regression";
			//
			// PRI_oMnuMACD
			//
			this.PRI_oMnuMACD.Name = "PRI_oMnuMACD";
			this.PRI_oMnuMACD.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMACD.Text = "MACD";
			//
			// PRI_oMnuMoneyFlow
			//
			this.PRI_oMnuMoneyFlow.Name = "PRI_oMnuMoneyFlow";
			this.PRI_oMnuMoneyFlow.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMoneyFlow.Text = "Money Flow";
			//
			// PRI_oMnuMovement
			//
			this.PRI_oMnuMovement.Name = "PRI_oMnuMovement";
			this.PRI_oMnuMovement.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMovement.Text = "Movement";
			//
			// PRI_oMnuOscillators
			//
			this.PRI_oMnuOscillators.Name = "PRI_oMnuOscillators";
			this.PRI_oMnuOscillators.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuOscillators.Text = "Oscillators";
			//
			// PRI_oMnuPriceSec
			//
			this.PRI_oMnuPriceSec.Name = "PRI_oMnuPriceSec";
			this.PRI_oMnuPriceSec.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuPriceSec.Text = "Price";
			//
			// PRI_oMnuROC
			//
			this.PRI_oMnuROC.Name = "PRI_oMnuROC";
			this.PRI_oMnuROC.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuROC.Text = "Rate of Change";
			//
			// PRI_oMnuVotatility
			//
			this.PRI_oMnuVotatility.Name = "PRI_oMnuVotatility";
			this.PRI_oMnuVotatility.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuVotatility.Text = "Votatility";
			//
			// PRI_oMnuVolume
			//
			this.PRI_oMnuVolume.Name = "PRI_oMnuVolume";
			this.PRI_oMnuVolume.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuVolume.Text = C_VOLUME;
			//
			// PRI_oMnuWilliams
			//
			this.PRI_oMnuWilliams.Name = "PRI_oMnuWilliams";
			this.PRI_oMnuWilliams.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuWilliams.Text = "Williams";
			//
			// PRI_oMnuSep52
			//
			this.PRI_oMnuSep52.Name = "PRI_oMnuSep52";
			this.PRI_oMnuSep52.Size = new System.Drawing.Size(170, 6);
			//
			// PRI_oMnuMiscellaneousSec
			//
			this.PRI_oMnuMiscellaneousSec.Name = "PRI_oMnuMiscellaneousSec";
			this.PRI_oMnuMiscellaneousSec.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMiscellaneousSec.Text = "Miscellaneous";
			//
			// PRI_oMnuAddIndicatorOvr
			//
			this.PRI_oMnuAddIndicatorOvr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuBands,
			this.PRI_oMnuMovingAverages,
			this.PRI_oMnuLinearRegression,
			this.PRI_oMnuPrice,
			this.PRI_oMnuSep53,
			this.PRI_oMnuMiscellaneous});
			this.PRI_oMnuAddIndicatorOvr.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuAddIndicatorOvr.Name = "PRI_oMnuAddIndicatorOvr";
			this.PRI_oMnuAddIndicatorOvr.Size = new System.Drawing.Size(123, 21);
			this.PRI_oMnuAddIndicatorOvr.Text = "Technical Overlays";
			this.PRI_oMnuAddIndicatorOvr.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuBands
			//
			this.PRI_oMnuBands.Name = "PRI_oMnuBands";
			this.PRI_oMnuBands.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuBands.Text = "Bands";
			//
			// PRI_oMnuMovingAverages
			//
			this.PRI_oMnuMovingAverages.Name = "PRI_oMnuMovingAverages";
			this.PRI_oMnuMovingAverages.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMovingAverages.Text = "Moving Averages";
			//
			// PRI_oMnuLinearRegression
			//
			this.PRI_oMnuLinearRegression.Name = "PRI_oMnuLinearRegression";
			this.PRI_oMnuLinearRegression.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuLinearRegression.Text = "Linear Regression";
			//
			// PRI_oMnuPrice
			//
			this.PRI_oMnuPrice.Name = "PRI_oMnuPrice";
			this.PRI_oMnuPrice.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuPrice.Text = "Price";
			//
			// PRI_oMnuSep53
			//
			this.PRI_oMnuSep53.Name = "PRI_oMnuSep53";
			this.PRI_oMnuSep53.Size = new System.Drawing.Size(170, 6);
			//
			// PRI_oMnuMiscellaneous
			//
			this.PRI_oMnuMiscellaneous.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuDarwas});
			this.PRI_oMnuMiscellaneous.Name = "PRI_oMnuMiscellaneous";
			this.PRI_oMnuMiscellaneous.Size = new System.Drawing.Size(173, 22);
			this.PRI_oMnuMiscellaneous.Text = "Miscellaneous";
			this.PRI_oMnuMiscellaneous.DropDownOpened += new System.EventHandler(this.MnuOvrMiscDpOpened);
			//
			// PRI_oMnuDarwas
			//
			this.PRI_oMnuDarwas.Name = "PRI_oMnuDarwas";
			this.PRI_oMnuDarwas.Size = new System.Drawing.Size(146, 22);
			this.PRI_oMnuDarwas.Text = "Darvas Boxes";
			this.PRI_oMnuDarwas.Click += new System.EventHandler(this.mnuDarvasBoxes_Click);
			//
			// PRI_oMnuView
			//
			this.PRI_oMnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuScaleDecimals,
			this.PRI_oMnuShowRecForX,
			this.PRI_oMnuEditLeftClickBox,
			this.PRI_oMnuSep26,
			this.PRI_oMnuVolumeChart});
			this.PRI_oMnuView.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuView.Name = "PRI_oMnuView";
			this.PRI_oMnuView.Size = new System.Drawing.Size(46, 21);
			this.PRI_oMnuView.Text = "&View";
			this.PRI_oMnuView.Visible = false;
			this.PRI_oMnuView.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuScaleDecimals
			//
			this.PRI_oMnuScaleDecimals.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuPrecision1,
			this.PRI_oMnuPrecision2,
			this.PRI_oMnuPrecision3,
			this.PRI_oMnuPrecision4});
			this.PRI_oMnuScaleDecimals.Name = "PRI_oMnuScaleDecimals";
			this.PRI_oMnuScaleDecimals.Size = new System.Drawing.Size(220, 22);
			this.PRI_oMnuScaleDecimals.Text = "&Scale Precision";
			this.PRI_oMnuScaleDecimals.Visible = false;
			//
			// PRI_oMnuPrecision1
			//
			this.PRI_oMnuPrecision1.Name = "PRI_oMnuPrecision1";
			this.PRI_oMnuPrecision1.Size = new System.Drawing.Size(82, 22);
			this.PRI_oMnuPrecision1.Text = "1";
			this.PRI_oMnuPrecision1.Click += new System.EventHandler(this.MnuPrecisionClick);
			//
			// PRI_oMnuPrecision2
			//
			this.PRI_oMnuPrecision2.Name = "PRI_oMnuPrecision2";
			this.PRI_oMnuPrecision2.Size = new System.Drawing.Size(82, 22);
			this.PRI_oMnuPrecision2.Text = "2";
			this.PRI_oMnuPrecision2.Click += new System.EventHandler(this.MnuPrecisionClick);
			//
			// PRI_oMnuPrecision3
			//
			this.PRI_oMnuPrecision3.Name = "PRI_oMnuPrecision3";
			this.PRI_oMnuPrecision3.Size = new System.Drawing.Size(82, 22);
			this.PRI_oMnuPrecision3.Text = "3";
			this.PRI_oMnuPrecision3.Click += new System.EventHandler(this.MnuPrecisionClick);
			//
			// PRI_oMnuPrecision4
			//
			this.PRI_oMnuPrecision4.Name = "PRI_oMnuPrecision4";
			this.PRI_oMnuPrecision4.Size = new System.Drawing.Size(82, 22);
			this.PRI_oMnuPrecision4.Text = "4";
			this.PRI_oMnuPrecision4.Click += new System.EventHandler(this.MnuPrecisionClick);
			//
			// PRI_oMnuShowRecForX
			//
			this.PRI_oMnuShowRecForX.Name = "PRI_oMnuShowRecForX";
			this.PRI_oMnuShowRecForX.Size = new System.Drawing.Size(220, 22);
			this.PRI_oMnuShowRecForX.Text = "Show Records for X labels";
			this.PRI_oMnuShowRecForX.Visible = false;
			this.PRI_oMnuShowRecForX.Click += new System.EventHandler(this.mnuRecordLabels_Click);
			//
			// PRI_oMnuEditLeftClickBox
			//
			this.PRI_oMnuEditLeftClickBox.Name = "PRI_oMnuEditLeftClickBox";
			this.PRI_oMnuEditLeftClickBox.Size = new System.Drawing.Size(220, 22);
			this.PRI_oMnuEditLeftClickBox.Text = "&Enable Left Click Box";
			this.PRI_oMnuEditLeftClickBox.Visible = false;
			this.PRI_oMnuEditLeftClickBox.Click += new System.EventHandler(this.mnuLeftClickValuePanel_Click);
			//
			// PRI_oMnuSep26
			//
			this.PRI_oMnuSep26.Name = "PRI_oMnuSep26";
			this.PRI_oMnuSep26.Size = new System.Drawing.Size(217, 6);
			//
			// PRI_oMnuVolumeChart
			//
			this.PRI_oMnuVolumeChart.Name = "PRI_oMnuVolumeChart";
			this.PRI_oMnuVolumeChart.Size = new System.Drawing.Size(220, 22);
			this.PRI_oMnuVolumeChart.Text = "Volume Chart";
			this.PRI_oMnuVolumeChart.Visible = false;
			this.PRI_oMnuVolumeChart.Click += new System.EventHandler(this.MnuVolumeChartClick);
			//
			// PRI_oMnuThirdParty
			//
			this.PRI_oMnuThirdParty.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuEOTPro});
			this.PRI_oMnuThirdParty.ForeColor = System.Drawing.Color.Silver;
			this.PRI_oMnuThirdParty.Name = "PRI_oMnuThirdParty";
			this.PRI_oMnuThirdParty.Size = new System.Drawing.Size(125, 21);
			this.PRI_oMnuThirdParty.Text = "Third Party Studies";
			this.PRI_oMnuThirdParty.Visible = false;
			this.PRI_oMnuThirdParty.Paint += new System.Windows.Forms.PaintEventHandler(this.MnuMainToolStripMenuItem_PaintTop);
			//
			// PRI_oMnuEOTPro
			//
			this.PRI_oMnuEOTPro.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PRI_oMnuTRIND});
			this.PRI_oMnuEOTPro.Name = "PRI_oMnuEOTPro";
			this.PRI_oMnuEOTPro.Size = new System.Drawing.Size(143, 22);
			this.PRI_oMnuEOTPro.Text = "EOTPro.com";
			this.PRI_oMnuEOTPro.Visible = false;
			//
			// PRI_oMnuTRIND
			//
			this.PRI_oMnuTRIND.Name = "PRI_oMnuTRIND";
			this.PRI_oMnuTRIND.Size = new System.Drawing.Size(108, 22);
			this.PRI_oMnuTRIND.Text = "TRIND";
			this.PRI_oMnuTRIND.Click += new System.EventHandler(this.MnuTRINDClick);
			//
			// PRI_oPnlRight
			//
			this.PRI_oPnlRight.Angle = 90;
			this.PRI_oPnlRight.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlRight.BellShape = false;
			this.PRI_oPnlRight.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlRight.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlRight.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlRight.Location = new System.Drawing.Point(646, 51);
			this.PRI_oPnlRight.ManualRepaint = false;
			this.PRI_oPnlRight.Name = "PRI_oPnlRight";
			this.PRI_oPnlRight.Size = new System.Drawing.Size(186, 137);
			this.PRI_oPnlRight.TabIndex = 123;
			this.PRI_oPnlRight.Text = "One Cancels All";
			this.PRI_oPnlRight.Visible = false;
			//
			// PRI_oPnlAccount
			//
			this.PRI_oPnlAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oPnlAccount.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlAccount.Location = new System.Drawing.Point(849, 33);
			this.PRI_oPnlAccount.Name = "PRI_oPnlAccount";
			this.PRI_oPnlAccount.Size = new System.Drawing.Size(188, 30);
			this.PRI_oPnlAccount.TabIndex = 1;
			this.PRI_oPnlAccount.Visible = false;
			//
			// PRI_oMnuSep23
			//
			this.PRI_oMnuSep23.Name = "PRI_oMnuSep23";
			this.PRI_oMnuSep23.Size = new System.Drawing.Size(199, 6);
			this.PRI_oMnuSep23.Visible = false;
			//
			// PRI_oPnlChartTool2
			//
			this.PRI_oPnlChartTool2.Angle = 90;
			this.PRI_oPnlChartTool2.BackColor = System.Drawing.Color.FromArgb(104, 104, 104);
			this.PRI_oPnlChartTool2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlChartTool2.BackgroundImage")));
			this.PRI_oPnlChartTool2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlChartTool2.BellShape = false;
			this.PRI_oPnlChartTool2.BorderColor = System.Drawing.Color.FromArgb(151, 0, 0);
			this.PRI_oPnlChartTool2.ContextMenuStrip = this.PRI_oMnuColorTool;
			this.PRI_oPnlChartTool2.Controls.Add(this.PRI_oLblRightEdge);
			this.PRI_oPnlChartTool2.Controls.Add(this.PRI_oMnuChartTool);
			this.PRI_oPnlChartTool2.Controls.Add(this.PRI_oLblVol);
			this.PRI_oPnlChartTool2.Controls.Add(this.PRI_oLblNetChange);
		}
	}
}
