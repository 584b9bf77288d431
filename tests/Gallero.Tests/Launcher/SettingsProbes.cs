using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the settings and tool windows, run in the program's domain on its UI
    /// thread (launcher mode "settings"); a probe answers null to be asked again.
    ///   complete                 - answers once the login is complete
    ///   menu:HANDLER             - runs the main window's menu handler, answers the open forms and
    ///                              the errors logged by it
    ///   cells:FORM:GRID:FIELD    - the FIELD cells of the form's grid once it has rows
    /// </summary>
    public static class SettingsProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Probe()
        {
            string[] sArgs = ((string)((string[])AppDomain.CurrentDomain.GetData("args"))[0]).Split(':');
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
            int iErrors = CommonImpls.PUB_iErrorCount;
            switch (sArgs[0])
            {
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "menu":
                    typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)) + " errors " + (CommonImpls.PUB_iErrorCount - iErrors);
                case "cells":
                    GridControl oGrid = Find(sArgs[1]) == null ? null : (GridControl)Field(Find(sArgs[1]), sArgs[2]);
                    if (oGrid == null || oGrid.DataRows.Count == 0)
                        return null;
                    return string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells.Cast<Cell>().First(c => c.FieldName == sArgs[3]).Value).OrderBy(v => v));
            }
            return "unknown probe";
        }
    }
}
