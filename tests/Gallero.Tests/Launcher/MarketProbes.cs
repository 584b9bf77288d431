using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the market data windows, run in the program's domain on its UI thread
    /// (launcher mode "market"); a probe answers null to be asked again.
    ///   complete                 - answers once the login is complete
    ///   agg                      - the aggregator answer the login recorded
    ///   find:SYMBOL:EXCHANGE     - the token a SymbolFinder search reports ("null" when refused)
    ///   qb:CONTRACT              - enters CONTRACT in a new Quote Board row, answers the row's index
    ///   row:N:FIELD,...          - the Quote Board row's tag and FIELD cells once all are filled
    ///   moved:N:FIELD            - the row's FIELD once it differs from what row: answered
    /// </summary>
    public static class MarketProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static string PRI_sFound, PRI_sSeen;

        public static void Probe()
        {
            string[] sArgs = ((string[])AppDomain.CurrentDomain.GetData("args"))[0].Split(':');
            MainFrame oMain = AppMain.PUB_oMainFrame;
            try
            {
                AppDomain.CurrentDomain.SetData("answer", (string)oMain.Invoke(new Func<string>(() => Run(oMain, sArgs))));
            }
            catch (Exception oEx)
            {
                AppDomain.CurrentDomain.SetData("answer", oEx.GetBaseException().ToString());
            }
        }

        private static T Find<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        private static object Field(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, ALL).GetValue(oObj);
        }

        private static void Call(object oObj, string sName, params object[] oArgs)
        {
            oObj.GetType().GetMethod(sName, ALL).Invoke(oObj, oArgs);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "agg":
                    return ConfiguationSettings.IS_AGGREGATED_RR.ToString();
                case "find":
                    if (PRI_sFound != null)
                    {
                        string s = PRI_sFound;
                        PRI_sFound = null;
                        return s;
                    }
                    if (PRI_sSeen != string.Join(":", sArgs))
                    {
                        PRI_sSeen = string.Join(":", sArgs);
                        SymbolFinder oFinder = new SymbolFinder(true);
                        oFinder.OnSymbolSearch += (sToken, oContext) => PRI_sFound = sToken ?? "null";
                        oFinder.FindSymbol(sArgs[1], sArgs[2], null, false, false);
                    }
                    return null;
                case "qb":
                    PRI_sSeen = null;
                    if (Find<QuoteBoard>() == null)
                        Call(oMain, "MnuQuoteBoardClick", null, EventArgs.Empty);
                    return Enter(Find<QuoteBoard>(), string.Join(":", sArgs.Skip(1)));
                case "row":
                case "moved":
                    GridControl oGrid = (GridControl)Field(Find<QuoteBoard>(), "PRI_oGrid");
                    CellRow oRow = (CellRow)oGrid.HeaderRows[int.Parse(sArgs[1])];
                    if (sArgs[2] == "*")
                        return oRow.Tag + " " + string.Join("|", oRow.Cells.Cast<Cell>().Where(c => !string.IsNullOrEmpty(Convert.ToString(c.Value))).Select(c => c.FieldName + "=" + c.Value));
                    string sCells = oRow.Tag + " " + string.Join(" ", sArgs[2].Split(',').Select(f => oRow.Cells[f].Value));
                    if (sArgs[2].Split(',').Any(f => string.IsNullOrEmpty(Convert.ToString(oRow.Cells[f].Value))))
                        return null;
                    if (sArgs[0] == "row")
                        return PRI_sSeen = sCells;
                    return sCells == PRI_sSeen ? null : sCells;
            }
            return "unknown probe";
        }

        /// <summary>
        /// Adds a row as the board's Insert Row menu does and types the text into its contract cell
        /// through the cell's editor.
        /// </summary>
        private static string Enter(QuoteBoard oBoard, string sText)
        {
            GridControl oGrid = (GridControl)Field(oBoard, "PRI_oGrid");
            oGrid.Focus();
            Call(oBoard, "MnuInsertRowClick", null, EventArgs.Empty);
            Cell oCell = ((CellRow)oGrid.HeaderRows[0]).Cells["Contract Name"];
            oCell.EnterEdit();
            System.Console.WriteLine("DIAG rows " + oGrid.HeaderRows.Count + " editing " + oCell.IsBeingEdited + " ro " + oCell.ReadOnly + " vis " + oCell.Visible + " ed " + (oCell.CellEditor != null) + " le " + (typeof(Cell).GetField("LeavingEdit", ALL).GetValue(oCell) != null));
            oCell.CellEditor.SetControlValue(sText, oCell);
            oCell.LeaveEdit(true);
            return oGrid.HeaderRows.IndexOf(oCell.ParentRow).ToString();
        }
    }
}
