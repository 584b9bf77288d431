/*
 * Styles, paints and fills the performance screen's grids: the main accounts grid, the single-row
 * IB grid and their detail grids. Paint handlers draw gradient headers, separator lines and
 * row-selector arrows, and StylizeGrid and ApplyEvents* set template colors, alignment and mouse
 * handlers. The populate routines clear or extend shared state (PRI_oTagList mapping account keys
 * to rows, PRI_oTagListPos, PRI_oTagListFill and PRI_oAccounts). They take keys from the account
 * store through a filter list, create rows with AddNewAccount, then restore a saved current row
 * and re-expand saved detail grids. Every method wraps its body in a try that sends any exception
 * to the shared log instead of propagating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
	public partial class Performance: SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
	{
		/// <summary>
		/// Paints a column header cell: a top-to-bottom red gradient (90 degrees) over the whole
		/// client rectangle, then the cell's own text in its font, fore color and string format.
		/// When the cell's Tag is non-null, a one-pixel yellow strip is also drawn on the left and
		/// right edges as a marker. A sender that is not a ColumnManagerCell leaves oCell null, and
		/// the resulting exception is logged.
		/// </summary>
		void oMCell_Paint(Object oSender, GridPaintEventArgs oArgs)
		{
			try {
				ColumnManagerCell               oCell = oSender as ColumnManagerCell;
				LinearGradientBrush               oBrush = new LinearGradientBrush(oArgs.ClientRectangle,
				                                                                   Color.FromArgb(255, 202, 00, 00),
				                                                                   Color.FromArgb(255,   51, 00, 00), 90f, false);
				oArgs.Graphics.FillRectangle(oBrush, oArgs.ClientRectangle);
				Pen                               oPen = new Pen(Color.FromArgb(255, 101, 00, 00));
				oArgs.Graphics.DrawString(oCell.GetTextToPaint(), oCell.Font, new SolidBrush(oCell.ForeColor),
				                          oArgs.ClientRectangle, oCell.GetStringFormatToPaint());

				// Any non-null Tag turns the marker on; the Tag's value itself is never read.
				if ((oSender as ColumnManagerCell).Tag != null) {
					// The strips start a third of the way down, e.g. height 30 gives y 10, and
					// fade from transparent at their top to yellow at their bottom.
					Int32                             iIndicH = (Int32) (oArgs.ClientRectangle.Height / 3.0);
					Rectangle                         oIndicR = new Rectangle(0, iIndicH, 1, oArgs.ClientRectangle.Height);
					LinearGradientBrush               oBrushI = new LinearGradientBrush(oIndicR,
					                                                                    Color.Transparent,
					                                                                    Color.Yellow, 90f, false);
					oArgs.Graphics.FillRectangle(oBrushI, oIndicR);
					// Same strip placed on the last pixel column, x = width - 1.
					oIndicR = new Rectangle(oArgs.ClientRectangle.Width - 1, iIndicH, 1, oArgs.ClientRectangle.Height);
					oBrushI = new LinearGradientBrush(oIndicR,
					                                  Color.Transparent,
					                                  Color.Yellow, 90f, false);
					oArgs.Graphics.FillRectangle(oBrushI, oIndicR);
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Applies the dark theme to a main grid: black background, white text, 22-pixel minimum
		/// row height and rows that cannot be selected. Each template data cell gets a dark gray
		/// back color and the oCell_Paint and oCell_MouseDown handlers, so rows built from the
		/// template share them. Calling it twice on the same grid attaches both handlers twice.
		/// </summary>
		void StylizeGrid(GridEx oGd)
		{
			try {
				oGd.BackColor                                               = Color.Black;
				oGd.DataRowTemplate.ForeColor                               = Color.White;
				// oCell_Paint reads VtLine and HzLine at paint time, so with both false it draws
				// no separator lines until one is turned back on.
				oGd.VtLine                                                  = false;
				oGd.HzLine                                                  = false;
				oGd.DataRowTemplate.MinHeight                               = 22;
				oGd.DataRowTemplate.ForeColor                               = Color.White;
				oGd.DataRowTemplate.CanBeSelected                           = false;
				
				foreach (DataCell oCell in oGd.DataRowTemplate.Cells) {
					oCell.BackColor                                         = Color.FromArgb(37, 37, 37);
					oCell.Paint                                             += new GridPaintEventHandler(oCell_Paint);
					oCell.MouseDown                                         += new MouseEventHandler(oCell_MouseDown);
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Dark theme for a detail grid: same colors, row height and no selection, but no line
		/// flags and no paint handler. Header cells are centered and bottom-aligned, and data cells
		/// are centered and get the mouse-down handler.
		/// </summary>
		void StylizeGrid(DetailEx oGd)
		{
			try {
				oGd.BackColor                                                                   = Color.Black;
				oGd.DataRowTemplate.ForeColor                                                   = Color.White;
				oGd.DataRowTemplate.MinHeight                                                   = 22;
				oGd.DataRowTemplate.ForeColor                                                   = Color.White;
				oGd.DataRowTemplate.CanBeSelected                                               = false;
				
				// Only the first header row is styled, and only if one exists; a row that is not a
				// ColumnManagerRow leaves oCMR null and the exception is logged.
				if (oGd.HeaderRows.Count > 0) {
					ColumnManagerRow oCMR = oGd.HeaderRows[0] as ColumnManagerRow;
					oCMR.MinHeight                                                              = 29;
					
					foreach (ColumnManagerCell oCell in oCMR.Cells) {
						oCell.HorizontalAlignment                                               = HorizontalAlignment.Center;
						oCell.VerticalAlignment                                                 = VerticalAlignment.Bottom;
					}
				}
				
				foreach (DataCell oCell in oGd.DataRowTemplate.Cells) {
					oCell.HorizontalAlignment                                                   = HorizontalAlignment.Center;
					oCell.MouseDown                                                             += new MouseEventHandler(oCell_MouseDown);
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Draws separator lines, but only on cells of the first visible column. The horizontal
		/// line fills from y = height - 1 with the grid's HzColor, and the vertical line is a
		/// one-pixel strip at x = 0 with VtColor. The handler assumes the owning control is a
		/// GridEx; only the GridEx overload of StylizeGrid attaches it.
		/// </summary>
		void oCell_Paint(Object oSender, GridPaintEventArgs oArgs)
		{
			try {
				Cell                             oCell = oSender as Cell;
				GridEx                           oGd = oCell.GridControl as GridEx;
				
				if (oCell.ParentColumn.VisibleIndex == 0 && oGd.HzLine) {
					SolidBrush                     oBr = new SolidBrush(oGd.HzColor);
					oArgs.Graphics.FillRectangle(oBr, 0, oArgs.ClientRectangle.Height - 1, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height);
				}

				// The horizontal test above already needs index 0, so this return only keeps the
				// vertical strip off the other columns.
				if (oCell.ParentColumn.VisibleIndex != 0) {
					return;
				}
				if (oGd.VtLine) {
					SolidBrush                   oBr = new SolidBrush(oGd.VtColor);
					// The strip is four pixels taller than the cell, so it reaches past the cell's
					// bottom edge.
					oArgs.Graphics.FillRectangle(oBr, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Paints a main-grid row selector. It first blanks a slightly enlarged rectangle with
		/// PRI_oGrid's back color, not the selector's own control color as RowSelector_Paint2 does.
		/// For the current row it then draws a right-pointing triangle.
		/// </summary>
		void RowSelector_Paint(Object oSender, GridPaintEventArgs oArgs)
		{
			try {
				oArgs.Graphics.SmoothingMode                                                                            = SmoothingMode.AntiAlias;
				RowSelector                                                                                             oSel = oSender as RowSelector;
				CellRow                                                                                                 oR = oSel.Row as CellRow;
				Brush                                                                                                   oBr = new SolidBrush(PRI_oGrid.BackColor);
				Rectangle                                                                                               oRect = new Rectangle(-2, -2,
				                                                                                                                              oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
				oArgs.Graphics.FillRectangle(oBr, oRect);
				if (oR.IsCurrent) {
					// Example with width 20 and height 22: the triangle's points are (2,2),
					// (14,11) and (2,20), so its tip sits at half height, six pixels from the
					// right edge.
					oRect                                                                                               = new Rectangle(-1, 0,
					                                                                                                                    (Int32) (oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
					LinearGradientBrush oLGB                                                                            = new LinearGradientBrush(oRect,
					                                                                                                                              Color.Yellow,
					                                                                                                                              PRI_oGrid.BackColor, 90f);
					// SetSigmaBellShape(0.5f, 0.5f) centers the blend at half height and lets it
					// reach only half of the end color, so the arrow is yellow at its top and
					// bottom and halfway toward the back color in the middle.
					oLGB.SetSigmaBellShape(0.5f, 0.5f);
					oArgs.Graphics.FillPolygon(oLGB, new Point[] {
					                           	new Point(+2, +2), new Point(oArgs.ClientRectangle.Width - 6, (Int32) (oArgs.ClientRectangle.Height / 2.0)), new Point(+2, oArgs.ClientRectangle.Height - 2)
					                           });
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Blanks a row selector with its own grid control's back color and draws no marker; the
		/// rectangle starts two pixels above the cell and is four pixels taller.
		/// </summary>
		void RowSelector_Paint2(Object oSender, GridPaintEventArgs oArgs)
		{
			try {
				RowSelector                                                                                             oSel = oSender as RowSelector;
				GridControl                                                                                             oCtl = oSel.GridControl;
				Brush                                                                                                   oBr = new SolidBrush(oCtl.BackColor);
				Rectangle                                                                                               oRect = new Rectangle(0, -2,
				                                                                                                                              oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
				oArgs.Graphics.FillRectangle(oBr, oRect);
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		void oRow_BackColorChanged(Object oSender, EventArgs oArgs)
		{
			try {
				CellRow                          oCM = oSender as CellRow;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Moves the named column to the visible index held by the current first visible column,
		/// making it the leftmost visible one. Nothing moves when the grid has no visible column.
		/// </summary>
		private void SetAnchor(String sFieldName)
		{
			try {
				ColumnEx                       oC = PRI_oGrid.Columns[sFieldName] as ColumnEx;
				if (PRI_oGrid.FirstVisibleColumn != null) {
					oC.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Keeps column 0 at the front: whenever the first visible column changes, column 0 takes
		/// that column's visible index. It does nothing when column 0 is hidden or no column is
		/// visible, and it is a no-op when column 0 is already first.
		/// </summary>
		void Gd_FirstVisibleColumnChanged(Object oSender, EventArgs oArgs)
		{
			try {
				Column oC = PRI_oGrid.Columns[0];
				if (PRI_oGrid.FirstVisibleColumn == null) {
					return;
				}
				if (!oC.Visible) {
					return;
				}
				oC.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Adds and commits one empty IB row. doPopulateIB writes into DataRows[0], so this row
		/// must exist before the IB grid is filled.
		/// </summary>
		private void AddIBRow()
		{
			try {
				DataRow                          oNew = PRI_oGdIB.DataRows.AddNew();
				oNew.EndEdit();
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Turns the named column into a fixed 17-pixel icon column with no title, sorting or
		/// grouping. Template cells show the first image of PRI_oIm, and clicking them runs
		/// BnPullIBClick; a second call adds the click handler again.
		/// </summary>
		void MarkAsImageColumn(GridEx oGd, String sFieldName)
		{
			try {
				Column                           oCol = oGd.Columns[sFieldName];
				oCol.CanBeSorted                                                                                        = false;
				oCol.Title                                                                                              = String.Empty;
				oCol.MaxWidth                                                                                           = 17;
				oCol.MinWidth                                                                                           = 17;
				oCol.CanBeGrouped                                                                                       = false;
				oGd.DataRowTemplate.Cells[sFieldName].BackgroundImage                                                   = PRI_oIm.Images[0];
				oGd.DataRowTemplate.Cells[sFieldName].Click                                                             += BnPullIBClick;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Sets header defaults for both grids. The "Trade Id" comparer is assigned only when none
		/// is set, so repeated calls keep an existing one. Header cells in the first fixed header
		/// row of the main and IB grids are centered and bottom-aligned.
		/// </summary>
		void ChangeDefaults()
		{
			try {
				ColumnManagerRow                 oCMR = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
				if (PRI_oDetailFill.Columns["Trade Id"].DataComparer == null) {
					PRI_oDetailFill.Columns["Trade Id"].DataComparer                                                        = new CompareDecimalPNL();
				}
				if (!PRI_bIsSvSDataExists) {
					// The integer expression 32 * 2/2 is 64 / 2 = 32 pixels; it is applied only
					// when PRI_bIsSvSDataExists is false, otherwise the height is left as it is.
					oCMR.Height                                                                                             = 32 * 2/2;
				}
				foreach (ColumnManagerCell oCell in oCMR.Cells) {
					oCell.VerticalAlignment                                                                                 = VerticalAlignment.Bottom;
					oCell.HorizontalAlignment                                                                               = HorizontalAlignment.Center;
				}
				
				oCMR = PRI_oGdIB.FixedHeaderRows[0] as ColumnManagerRow;
				foreach (ColumnManagerCell oCell in oCMR.Cells) {
					oCell.VerticalAlignment                                                                                 = VerticalAlignment.Bottom;
					oCell.HorizontalAlignment                                                                               = HorizontalAlignment.Center;
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Despite its name, this only centers the row's content vertically; unlike
		/// ApplyEventsDetail, it attaches no handlers.
		/// </summary>
		void ApplyEvents(CellRow oRow)
		{
			try {
				oRow.VerticalAlignment                                                                                  = VerticalAlignment.Center;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Centers a detail row vertically and attaches the mouse-down handler to each of its
		/// cells. With bFill set, cells whose field name exactly matches one of the five listed
		/// money, time or tick fields are right-aligned and all others centered. Without bFill,
		/// horizontal alignment is left unchanged.
		/// </summary>
		void ApplyEventsDetail(CellRow oRow, Boolean bFill = false)
		{
			try {
				oRow.VerticalAlignment                                                                                  = VerticalAlignment.Center;
				foreach (Cell oCell in oRow.Cells) {
					oCell.MouseDown                                                                                     += new MouseEventHandler(oCell_MouseDown);
					if (bFill) {
						String iPos = oCell.FieldName;
						if (iPos == "Trade P&L" ||  iPos == "Net P&L" ||
						    iPos == "Commission & Fees" || iPos == "Trade Completion Time" || iPos == "Ticks Made") {
							oCell.HorizontalAlignment                                                                       = HorizontalAlignment.Right;
						}
						else {
							oCell.HorizontalAlignment                                                                       = HorizontalAlignment.Center;
						}
					}
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Sets the alert combo's selection and PRI_oRiskAlgorithm together so the visible choice
		/// and the stored algorithm agree.
		/// </summary>
		void SetDefaultAlgorithm()
		{
			try {
				PRI_oCbAlertBy.SelectedItem                                                                             = "%Max Allowable Loss";
				PRI_oRiskAlgorithm                                                                                      = RiskAlgorithmNew.MaxLoss;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Rebuilds PRI_oFilter in place with two single-value string filters: the login's FCM id
		/// at position 4 and PRI_sIBID at position 6. Both bounds are the same value, so each
		/// matches one value exactly. The result has two entries, which passes the non-empty checks
		/// in the populate methods but not the three-entry check that doPopulateFilter needs before
		/// it adds rows.
		/// </summary>
		private void InitiateFilter()
		{
			try {
				PRI_oFilter.Clear();
				CompareValues                    oVal;
				StringFilter                     oFCMID = new StringFilter();
				StringFilter                     oIBID  = new StringFilter();
				oVal                                                                                                    = new CompareValues();
				oVal.PUB_oValue1 = oVal.PUB_oValue2                                                                     = AppMain.PUB_oLoginDetails.sFCMID;
				oFCMID.Add(oVal);
				oFCMID.setPosition(4);
				PRI_oFilter.Add(oFCMID);
				oVal                                                                                                    = new CompareValues();
				oVal.PUB_oValue1 = oVal.PUB_oValue2                                                                     = PRI_sIBID;
				oIBID.Add(oVal);
				oIBID.setPosition(6);
				PRI_oFilter.Add(oIBID);
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Builds the same two filters as InitiateFilter in a new list and leaves PRI_oFilter
		/// untouched; after logging a failure it returns null.
		/// </summary>
		ArrayList GetInitialFilter()
		{
			try {
				CompareValues                    oVal;
				ArrayList                        oFilter = new ArrayList();
				StringFilter                     oFCMID = new StringFilter();
				StringFilter                     oIBID  = new StringFilter();
				oVal                                                                                                    = new CompareValues();
				oVal.PUB_oValue1 = oVal.PUB_oValue2                                                                     = AppMain.PUB_oLoginDetails.sFCMID;
				oFCMID.Add(oVal);
				oFCMID.setPosition(4);
				oFilter.Add(oFCMID);
				oVal                                                                                                    = new CompareValues();
				oVal.PUB_oValue1 = oVal.PUB_oValue2                                                                     = PRI_sIBID;
				oIBID.Add(oVal);
				oIBID.setPosition(6);
				oFilter.Add(oIBID);
				return oFilter;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}
		
		/// <summary>
		/// Fills the IB grid's first row from the IB store entry for PRI_sIBKey. It returns early
		/// when the grid has no handle, the key is null or the store has no record. bNew is true,
		/// so positions 0 and 1 are written as well, and the row is tagged with the key before
		/// EndEdit commits it.
		/// </summary>
		private void doPopulateIB()
		{
			try {
				if (!PRI_oGdIB.IsHandleCreated) {
					return;
				}
				String sKey = PRI_sIBKey;
				if (sKey == null) {
					return;
				}
				IBRecord oIB;
				if (!AppMain.PUB_oIBStore.Contains(sKey, out oIB)) {
					return;
				}
				DataRow oR = PRI_oGdIB.DataRows[0] as DataRow;
				PopulateRowIB(sKey, oIB, oR, true);
				oR.Tag = sKey;
				oR.EndEdit();
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Copies IB record fields into a row, column by column. Each column's Tag must be a boxed
		/// Int32 record position, where -1 means no source. When bNew is false, positions 0 and 1
		/// are skipped so those cells keep their first values. Column i is written to cell i, so
		/// the row's cells must follow the column order. A null Tag fails the unboxing, and the
		/// exception ends the loop.
		/// </summary>
		private void PopulateRowIB(String sKey, IBRecord oIB, CellRow oRow, Boolean bNew)
		{
			try {
				if (PRI_oGdIB.IsDisposed) {
					return;
				}
			
				Int32                            iPosition;
				Cell                             oCell;
				String                           sData, sFieldName;
				for (Int32 i = 0; i < PRI_oGdIB.Columns.Count; i++) {
					iPosition                                                                                           = (Int32) PRI_oGdIB.Columns[i].Tag;
					if (iPosition == -1) {
						continue;
					}
					if (!bNew && (iPosition == 0 || iPosition == 1)) {
						continue;
					}
					oCell                                                                                               = oRow.Cells[i];
					sFieldName                                                                                          = oCell.FieldName;
					sData                                                                                               = GetColumnDataIB(oIB, sFieldName, sKey, iPosition);
					// String equality compares content, so an unchanged value is not reassigned;
					// the cast needs the cell to hold a string or null.
					if (sData != (String) oCell.Value) {
						oCell.Value                                                                                     = sData;
					}
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Returns the record text at iPosition, or an empty string for -1 or an empty field.
		/// Position 4 is passed through GetDisplayLimitsFlag before it is returned, and any other
		/// position is returned as stored.
		/// </summary>
		String GetColumnDataIB(IBRecord oIB, String sFieldName, String sToken, Int32 iPosition)
		{
			try {
				String                           sData = String.Empty, sPrefix = String.Empty;;
				if (iPosition != -1) {
					sData                                                                                               = oIB.Get(iPosition);
					if (sData.Length != 0) {
						if (iPosition == 4) {
							sPrefix                                                                                     = GetDisplayLimitsFlag(sData);
						}
						else {
							sPrefix                                                                                     = sData;
						}
					}
				}
				return sPrefix;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return String.Empty;
			}
		}
		
		/// <summary>
		/// Adds rows without clearing the grid: each key matching PRI_oFilter that is not already
		/// in PRI_oTagList is added. That check matters because AddNewAccount's PRI_oTagList.Add
		/// rejects a duplicate key. It uses FilterData, not the active-only variant, and has no
		/// three-entry check, then re-expands saved detail grids.
		/// </summary>
		private void doPopulateInactive()
		{
			try {
				if (!(PRI_oFilter.Count > 0 && PRI_sIBID != null)) {
					return;
				}
				List<String>                     oKeys;
				AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oKeys, PRI_oFilterKw);
				for (Int32 i = 0; i < oKeys.Count; i++) {
					if (!PRI_oTagList.ContainsKey(oKeys[i])) {
						AddNewAccount(oKeys[i]);
					}
				}
				ApplyExpanded();
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Full rebuild of the accounts grid. The rows, the four tracking collections, the text
		/// boxes and the summary are all cleared before the filter check, so an empty filter or
		/// null PRI_sIBID leaves an empty grid. For traders, a missing account filter switches to
		/// the two-entry initial filter and sets the label. The main frame decides whether only
		/// active accounts are fetched.
		/// </summary>
		private void doPopulate()
		{
			try {
				PRI_oGrid.DataRows.Clear();
				PRI_oTagList.Clear();
				PRI_oTagListPos.Clear();
				PRI_oTagListFill.Clear();
				PRI_oAccounts.Clear();
				ResetAllTextBoxes();
				ClearSummary();
				if (!(PRI_oFilter.Count > 0 && PRI_sIBID != null)) {
					return;
				}
				DataRow                          oR;
				List<String>                     oKeys;
				ArrayList						 oFilter;
				
				if (PRI_bTrader) {
					if (!IsAccountFilterSet()) {
						PRI_oLblFilterAcc.Text                                                                          = "Showing all accounts";
						oFilter = GetInitialFilter();
					} else {
						PRI_oLblFilterAcc.Text                                                                          = "Showing specified accounts";
						oFilter = PRI_oFilter;
					}
				} else {
					oFilter = PRI_oFilter;
				}
					
				if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts()) {
					AppMain.PUB_oAccountStore.FilterDataActive(oFilter, out oKeys, PRI_oFilterKw);
				}
				else {
					AppMain.PUB_oAccountStore.FilterData(oFilter, out oKeys, PRI_oFilterKw);
				}
				// Rows are added only when the chosen filter has at least three entries or the
				// user type is "3". So a trader with no account filter, whose initial filter has
				// two entries, sees rows only as user type "3".
				if (oFilter.Count >= 3 || AppMain.PUB_oLoginDetails.sUserType == "3") {
					for (Int32 i = 0; i < oKeys.Count; i++) {
						AddNewAccount(oKeys[i]);
					}
				}

				// Restores the saved account row: it becomes current, the only selected row and
				// the first visible row. PRI_sSvAccKey is cleared only when its row is found, so a
				// key whose account is absent waits for a later populate.
				if (PRI_sSvAccKey != null && PRI_oTagList.ContainsKey(PRI_sSvAccKey)) {
					oR = (PRI_oTagList[PRI_sSvAccKey]) as DataRow;
					if (oR != null) {
						PRI_sSvAccKey                                                                                   = null;
						PRI_oGrid.CurrentRow                                                                            = oR;
						PRI_oGrid.SelectedRows.Clear();
						PRI_oGrid.SelectedRows.Add(oR);
						oR.BringIntoView();
						PRI_oGrid.FirstVisibleRow                                                                       = oR;
					}
				}
				ApplyExpanded();
				// The inner catch ignores any failure in HandleBringIntoView without logging it,
				// so the populate still counts as complete.
				try {
					HandleBringIntoView();
				} catch {}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Rebuild driven by PRI_oFilter alone. It differs from doPopulate in three ways: the
		/// global HideInactiveAccounts option picks the store call, text boxes and summary are not
		/// reset, and rows are added only for three or more filter entries, with no user-type
		/// exception.
		/// </summary>
		private void doPopulateFilter()
		{
			try {
				PRI_oGrid.DataRows.Clear();
				PRI_oTagList.Clear();
				PRI_oTagListPos.Clear();
				PRI_oTagListFill.Clear();
				PRI_oAccounts.Clear();
				if (!(PRI_oFilter.Count > 0 && PRI_sIBID != null)) {
					return;
				}
				DataRow                          oR;
				List<String>                     oKeys;
				if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts) {
					AppMain.PUB_oAccountStore.FilterDataActive(PRI_oFilter, out oKeys, PRI_oFilterKw);
				}
				else {
					AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oKeys, PRI_oFilterKw);
				}
				if (PRI_oFilter.Count >= 3) {
					for (Int32 i = 0; i < oKeys.Count; i++) {
						AddNewAccount(oKeys[i]);
					}
				}
				if (PRI_sSvAccKey != null && PRI_oTagList.ContainsKey(PRI_sSvAccKey)) {
					oR = (PRI_oTagList[PRI_sSvAccKey]) as DataRow;
					if (oR != null) {
						PRI_sSvAccKey                                                                                   = null;
						PRI_oGrid.CurrentRow                                                                            = oR;
						PRI_oGrid.SelectedRows.Clear();
						PRI_oGrid.SelectedRows.Add(oR);
						oR.BringIntoView();
						PRI_oGrid.FirstVisibleRow                                                                       = oR;
					}
				}
				ApplyExpanded();
				try {
					HandleBringIntoView();
				} catch {}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Expands the first detail grid of each row whose key is in PRI_oSvExpandedList; keys with
		/// no row or no detail grid are skipped. The keys are copied to an array first, so the loop
		/// never enumerates the dictionary itself while grids expand.
		/// </summary>
		private void ApplyExpanded()
		{
			try {
				if (PRI_oSvExpandedList == null) {
					return;
				}
				String[]                         sTable = new String[PRI_oSvExpandedList.Count];
				PRI_oSvExpandedList.Keys.CopyTo(sTable, 0);
				for (Int32 i = 0; i < sTable.Length; i++) {
					String                           sKey = sTable[i];
					DataRow                          oRow;
					if (PRI_oTagList.TryGetValue(sKey, out oRow)) {
						if (oRow.DetailGrids.Count != 0) {
							DetailGrid               oSG = oRow.DetailGrids[0] as DetailGrid;
							oSG.Expand();
						}
					}
				}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Rebuilds the grid from the store's RMS-active key list with no filter or count checks,
		/// then restores the saved row and expansions. Here a HandleBringIntoView failure reaches
		/// the outer catch and is logged.
		/// </summary>
		private void doPopulateRMSActive()
		{
			try {
				PRI_oGrid.DataRows.Clear();
				PRI_oTagList.Clear();
				PRI_oTagListPos.Clear();
				PRI_oTagListFill.Clear();
				PRI_oAccounts.Clear();
				ResetAllTextBoxes();
				DataRow                          oR;
				String[]                         oKeys = AppMain.PUB_oAccountStore.GetRMSActiveKeys();
				for (Int32 i = 0; i < oKeys.Length; i++) {
					AddNewAccount(oKeys[i]);
				}
				if (PRI_sSvAccKey != null && PRI_oTagList.ContainsKey(PRI_sSvAccKey)) {
					oR = (PRI_oTagList[PRI_sSvAccKey]) as DataRow;
					if (oR != null) {
						PRI_sSvAccKey                                                                                   = null;
						PRI_oGrid.CurrentRow                                                                            = oR;
						PRI_oGrid.SelectedRows.Clear();
						PRI_oGrid.SelectedRows.Add(oR);
						oR.BringIntoView();
						PRI_oGrid.FirstVisibleRow                                                                       = oR;
					}
				}
				ApplyExpanded();
				HandleBringIntoView();
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Creates one account row on the UI thread; from another thread it re-calls itself through
		/// Invoke and returns. It returns when the grid has no handle or the store has no account
		/// for the key. The row is tagged with the key, drawn in yellow and registered in
		/// PRI_oTagList, and a key and field-24 pair is appended to PRI_oAccounts. It is then
		/// filled and committed.
		/// </summary>
		private void AddNewAccount(String sAccKey)
		{
			try {
				if (PRI_oGrid.InvokeRequired) {
					PRI_oGrid.Invoke(new FunctionWrapSArg(AddNewAccount), new Object[] {sAccKey});
					return;
				}
				if (!PRI_oGrid.IsHandleCreated) {
					return;
				}
					if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out AccountRecord oAcc)) {
						return;
					}
					DataRow          oNew = PRI_oGrid.DataRows.AddNew();
					oNew.Tag = sAccKey;
					oNew.ForeColor                                                                                  = Color.Yellow;
					ApplyEvents(oNew);
					PRI_oTagList.Add(sAccKey, oNew);
					PRI_oAccounts.Add(new KV(sAccKey, oAcc.Get(24)));
					PopulateRow(sAccKey, oNew, oAcc);
					oNew.EndEdit();
					// New rows start collapsed; ApplyExpanded re-expands the saved ones after
					// population.
					if (oNew.DetailGrids.Count > 0) {
						DetailGrid oSG = (oNew.DetailGrids[0] as DetailGrid);
						oSG.Collapse();
					}
					// Detail columns and widths are synchronized once, when the first row is added
					// to an empty grid.
					if (PRI_oGrid.DataRows.Count == 1) {
						SyncDetailColumns();
						SetDetailColumnWidth();
					}
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Stores the account-record position in the main grid column's Tag and the position-record
		/// position in the PRI_oDetailSym column's Tag, with -1 meaning no source field. The column
		/// name must exist in both grids.
		/// </summary>
		private void AssignDataPos(String sField, Int32 iAccPos, Int32 iPosPos = -1)
		{
			try {
				PRI_oGrid.Columns[sField].Tag                                                                           = iAccPos ;
				PRI_oDetailSym.Columns[sField].Tag                                                                      = iPosPos;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// "Net P&amp;L", "Max Drawdown" and "Max Drawdown %" get -1 in both grids, so no field is
		/// read for them directly. "Ticks Made" is sourced only in the symbol detail, and "Account"
		/// uses position 24, the same field AddNewAccount and PopulateRow read.
		/// </summary>
		private void AssignDataPos()
		{
			try {
				AssignDataPos("Account"            , 24, 0);
				AssignDataPos("IB Id"              , 6, -1);
				AssignDataPos("Account Name"       , 1, -1);
				AssignDataPos("Trade P&L"          , 80, 60);
				AssignDataPos("Commission & Fees"  , 81, 61);
				AssignDataPos("Net P&L"            , -1, -1);
				AssignDataPos("Trade Count"        , 82, 62);
				AssignDataPos("Winning Trades"     , 83, 63);
				AssignDataPos("Losing Trades"      , 84, 64);
				AssignDataPos("Win %"              , 85, 65);
				AssignDataPos("Lose %"             , 86, 66);
				AssignDataPos("Scratched Trades"   , 87, 67);
				AssignDataPos("Scratched %"        , 88, 68);
				AssignDataPos("Max Drawdown"       , -1, -1);
				AssignDataPos("Max Drawdown %"     , -1, -1);
				AssignDataPos("Ticks Made"         , -1, 83);
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Returns true for exactly the eleven listed positions and false for any other value.
		/// </summary>
		static Boolean IsVolumeField(Int32 iPosition)
		{
			try {
				switch (iPosition) {
						case 15:
						case 16:
						case 20:
						case 21:
						case 23:
						case 26:
						case 31:
						case 32:
						case 33:
						case 34:
						case 35:
							return true;
				}
				return false;
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}
		
		/// <summary>
		/// Returns false when the position store has no record for the key or when a lookup throws.
		/// Otherwise the exchange check on field 2 of the position decides the result.
		/// </summary>
		Boolean ValidatePosition(String sKey)
		{
			try {
				PositionRecord oPos;
				if (!AppMain.PUB_oPositionStore.Contains(sKey, out oPos)) {
					return false;
				}
				return EntitlementInfo.ValidateExchange(oPos.Get(2));
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return false;
		}
		
		/// <summary>
		/// Resets the row through InitPRFRow first, then writes only the account number (field 24)
		/// and account name (field 1) into their named cells.
		/// </summary>
		private void PopulateRow(String sAccKey, CellRow oRow, AccountRecord oAcc)
		{
			try {
				InitPRFRow(oRow);
				oRow.Cells["Account"].Value = oAcc.Get(24);
				oRow.Cells["Account Name"].Value = oAcc.Get(1);
			}
			catch (Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}
}
