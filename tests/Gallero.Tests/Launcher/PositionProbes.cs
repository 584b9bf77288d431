using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the Positions and Performance windows, run in the program's domain on
    /// its UI thread (launcher mode "positions" and the user); a probe answers null to be asked again.
    ///   complete                  - answers once the login is complete
    ///   open:HANDLER:FORM         - runs the main window's menu handler unless FORM is open, answers FORM
    ///   rows:FORM:GRID:COLS[:TEXT] - the grid's rows in order (the COLS cells, ',' between columns, ';'
    ///                               between rows) once it has some (that contain TEXT); '_' in COLS is a space
    ///   exit                      - Exit Position on the Positions window's first row (its confirmation
    ///                               turned off in Preferences)
    ///   exitall:ACCOUNT           - the trader dashboard's ACCOUNT row menu: View Positions, then once it
    ///                               lists positions Pull Working Orders and Exit Positions: the rows it listed
    ///   hideflat:BOOL             - the Positions window's filter button, then in the Position Filter its
    ///                               hide-flat box clicked on or off and Apply: the positions' row count
    ///   trades:ACCOUNT:COLS       - Performance: expands the ACCOUNT row and its first symbol, answers the
    ///                               trade rows' COLS cells once there are some
    ///   accept:ID                 - selects agreement ID in the Agreement window and presses Accept
    ///   menu:HANDLER              - runs the main window's menu handler
    ///   answer[:RESULT]           - closes the open message box with OK (or RESULT), answers its text
    ///   cash:ACCOUNT[:AMOUNT]     - Edit Cash On Hand of the IB dashboard's ACCOUNT row menu (shown to a
    ///                               broker, not a trader): the cash the
    ///                               window shows; with AMOUNT, Add pressed once it shows, then the new cash
    /// </summary>
    public static class PositionProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Probe()
        {
            string[] sArgs = ((string[])AppDomain.CurrentDomain.GetData("args"))[0].Split(':');
            MainFrame oMain = AppMain.PUB_oMainFrame;
            AppDomain.CurrentDomain.SetData("answer", (string)oMain.Invoke(new Func<string>(() => Run(oMain, sArgs))));
        }

        private static Form Find(string sType)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == sType);
        }

        private static object Field(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, ALL).GetValue(oObj);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "open":
                    if (Find(sArgs[2]) == null)
                        typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return Find(sArgs[2]) == null ? null : sArgs[2];
                case "rows":
                    GridControl oGrid = (GridControl)Field(Find(sArgs[1]), sArgs[2]);
                    string sRows = string.Join(";", oGrid.DataRows.Cast<DataRow>().Select(r => string.Join(",", sArgs[3].Replace('_', ' ').Split(',').Select(c => r.Cells[c].Value))).OrderBy(r => r));
                    return sRows.Length == 0 || (sArgs.Length > 4 && !sRows.Contains(sArgs[4])) ? null : sRows;
                case "exit":
                    Form oPos = Find("PerformanceAnalysis");
                    GridControl oPositions = (GridControl)Field(oPos, "PRI_oGdPositions");
                    SettingsProbes.Prefer(oMain, "PRI_oChkExitPosition", false);
                    oPositions.CurrentRow = oPositions.DataRows[0];
                    oPositions.DataRows[0].IsSelected = true;
                    oPos.GetType().GetMethod("MnuExitPosClick", ALL).Invoke(oPos, new object[] { null, EventArgs.Empty });
                    return "sent";
                case "exitall":
                    Form oDash2 = Find("IBDash");
                    if (oDash2 == null)
                    {
                        typeof(MainFrame).GetMethod("MnuRMSClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                        return null;
                    }
                    GridControl oAccPos = Find("PerformanceAnalysis") == null ? null : (GridControl)Field(Find("PerformanceAnalysis"), "PRI_oGdPositions");
                    if (oAccPos != null && oAccPos.DataRows.Count == 0)
                        return null;
                    // the account row's menu: View Positions, then (posted: it asks first) Pull Working Orders and Exit Positions
                    if (!RowMenu(oDash2, sArgs[1], oAccPos == null ? "PRI_oMnuViewPositions" : "PRI_oMnuPullAllExit") || oAccPos == null)
                        return null;
                    return string.Join(";", oAccPos.DataRows.Cast<DataRow>().Select(r => r.Cells["Contract Name"].Value + "," + r.Cells["Net Quantity"].Value).OrderBy(r => r));
                case "hideflat":
                    Form oPa = Find("PerformanceAnalysis"), oFilter = Find("PositionFilter");
                    if (oFilter == null || !oFilter.Visible)
                    {
                        ((Button)Field(oPa, "PRI_oBnPositionsFilter")).PerformClick();
                        return null;
                    }
                    CheckBox oHideFlat = (CheckBox)Field(oFilter, "PRI_oChkHideFlat");
                    if (oHideFlat.Checked != bool.Parse(sArgs[1]))
                        typeof(CheckBox).GetMethod("OnClick", ALL).Invoke(oHideFlat, new object[] { EventArgs.Empty });
                    Button oApply = (Button)Field(oFilter, "PRI_oBnApply");
                    if (oApply.Enabled)
                        oApply.PerformClick();
                    return ((GridControl)Field(oPa, "PRI_oGdPositions")).DataRows.Count.ToString();
                case "trades":
                    DataRow oAccRow = ((GridControl)Field(Find("Performance"), "PRI_oGrid")).DataRows.Cast<DataRow>().First(r => (string)r.Cells["Account"].Value == sArgs[1]);
                    oAccRow.DetailGrids[0].Expand();
                    if (oAccRow.DetailGrids[0].DataRows.Count == 0)
                        return null;
                    oAccRow.DetailGrids[0].DataRows[0].DetailGrids[0].Expand();
                    DetailGrid oTrades = oAccRow.DetailGrids[0].DataRows[0].DetailGrids[0];
                    string sTrades = string.Join(";", oTrades.DataRows.Cast<DataRow>().Select(r => string.Join(",", sArgs[2].Replace('_', ' ').Split(',').Select(c => r.Cells[c].Value))));
                    return sTrades.Length == 0 ? null : sTrades;
                case "accept":
                    Form oAgr = Find("Agreement");
                    GridControl oList = oAgr == null ? null : (GridControl)Field(oAgr, "PRI_oGrid");
                    DataRow oRow = oList == null ? null : oList.DataRows.Cast<DataRow>().FirstOrDefault(r => (string)r.Tag == sArgs[1]);
                    if (oRow == null)
                        return null;
                    oList.CurrentRow = oRow;
                    oAgr.GetType().GetMethod("BnAcceptClick", ALL).Invoke(oAgr, new object[] { null, EventArgs.Empty });
                    return (string)Field(oAgr, "PRI_sId");
                case "menu":
                    typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return string.Empty;
                case "answer":
                    Form oBox = Find("MessageBoxForm");
                    if (oBox == null)
                        return null;
                    oBox.DialogResult = sArgs.Length > 1 ? (DialogResult)Enum.Parse(typeof(DialogResult), sArgs[1]) : DialogResult.OK;
                    return (string)Field(oBox, "msgbox_text");
                case "cash":
                    Form oCash = Find("SetCash");
                    if (oCash == null)
                    {
                        Form oDash = Find("IBDash");
                        if (oDash == null)
                        {
                            typeof(MainFrame).GetMethod("MnuRMSClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                            return null;
                        }
                        RowMenu(oDash, sArgs[1], "PRI_oMnuEditCashOnHand");
                        return null;
                    }
                    string sCash = ((TextBox)Field(oCash, "PRI_oTxtCashOnHand")).Text;
                    if (sCash.Length == 0 || (sArgs.Length > 2 && oCash.Tag != null && sCash == (string)oCash.Tag))
                        return null;
                    if (sArgs.Length == 2 || oCash.Tag != null)
                        return sCash;
                    oCash.Tag = sCash;
                    ((TextBox)Field(oCash, "PRI_oTxtCash")).Text = sArgs[2];
                    oCash.Controls.OfType<Button>().First(b => (string)b.Tag == "add").PerformClick();
                    return null;
            }
            return "unknown probe";
        }

        /// <summary>
        /// Right-clicks the dashboard's ACCOUNT row as a mouse does, then clicks the item of the row
        /// menu that opens (posted, as it may ask first); false while the row is not laid out.
        /// </summary>
        private static bool RowMenu(Form oDash, string sAccount, string sItem)
        {
            GridControl oGrid = (GridControl)Field(oDash, "PRI_oGrid");
            DataRow oRow = oGrid.DataRows.Cast<DataRow>().FirstOrDefault(r => (string)r.Cells["Account"].Value == sAccount);
            if (oRow == null || oRow.Cells["Account"].Bounds.IsEmpty)
                return false;
            System.Drawing.Rectangle oAt = oRow.Cells["Account"].Bounds;
            foreach (string sRaise in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(GridControl).GetMethod(sRaise, ALL).Invoke(oGrid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, oAt.X + oAt.Width / 2, oAt.Y + oAt.Height / 2, 0) });
            ContextMenuStrip oMenu = (ContextMenuStrip)Field(oDash, "PRI_oMnuAccProps");
            ToolStripItem oItem = (ToolStripItem)Field(oDash, sItem);
            if (!oMenu.Visible || !oItem.Visible)
                return false;
            oMenu.Close();
            oDash.BeginInvoke(new Action(oItem.PerformClick));
            return true;
        }
    }
}
