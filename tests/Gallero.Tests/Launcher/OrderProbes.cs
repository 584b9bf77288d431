using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the order windows, run in the program's domain on its UI thread
    /// (launcher mode "order": demo/demo behind the licence, then each probe); a probe answers
    /// null to be asked again.
    ///   open:HANDLER           - queues the main window's menu handler, answers at once
    ///   forms                  - the open forms, the open message box's text, the errors logged
    ///   rows:FORM:GRID:FIELD   - the FIELD cells of the form's grid once it has rows
    /// </summary>
    public static class OrderProbes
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

        private static object Call(object oObj, string sName, params object[] oArgs)
        {
            return oObj.GetType().GetMethod(sName, ALL, null, oArgs.Select(o => o.GetType()).ToArray(), null).Invoke(oObj, oArgs);
        }

        private static string Rows(GridControl oGrid, string sField)
        {
            return string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells[sField].Value));
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "open":
                    oMain.BeginInvoke(new Action(() => typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty })));
                    return string.Empty;
                case "forms":
                    Form oBox = Find("MessageBoxForm");
                    return string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)) + " errors " + CommonImpls.PUB_iErrorCount
                        + (oBox == null ? "" : " box " + oBox.GetType().GetField("msgbox_text", ALL).GetValue(oBox));
                case "rows":
                    Form oForm = Find(sArgs[1]);
                    GridControl oGrid = oForm == null ? null : (GridControl)Field(oForm, sArgs[2]);
                    return oGrid == null || oGrid.DataRows.Count == 0 ? null : Rows(oGrid, sArgs[3]);
            }
            return "unknown probe";
        }
    }
}
