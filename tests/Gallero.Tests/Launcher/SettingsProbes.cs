using System;
using System.Drawing;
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
    ///   prefs:COLOR:SIZE:BOOL    - opens Preferences from its menu, sets the buy colour and grid
    ///                              font size in its options, the pull order confirmation box,
    ///                              presses Apply and OK; answers the options then in force and the
    ///                              colours of the open Recent Orders' working orders
    ///   idle:SECONDS             - answers once the seconds have passed (a reply under way arrives)
    ///   options                  - the buy colour, grid font size and pull order confirmation in force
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

        private static System.Diagnostics.Stopwatch PRI_oIdle;

        private static string Options()
        {
            GlobalOptions o = AppMain.PUB_oGlobalOptions;
            return o.BuyColor.Name + " " + o.GridFont.Size + " " + o.PullOrderConfirmation;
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
                case "prefs":
                    typeof(MainFrame).GetMethod("MnuOptionsClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    Form oPrefs = Find("Preferences");
                    GlobalOptions oEdited = (GlobalOptions)Field(oPrefs, "PRI_oOptions");
                    oEdited.BuyColor = Color.FromName(sArgs[1]);
                    oEdited.GridFont = new Font(oEdited.GridFont.FontFamily, float.Parse(sArgs[2]));
                    ((CheckBox)Field(oPrefs, "PRI_oChkPullOrder")).Checked = bool.Parse(sArgs[3]);
                    oPrefs.GetType().GetMethod("BnApplyClick", ALL).Invoke(oPrefs, new object[] { null, EventArgs.Empty });
                    oPrefs.GetType().GetMethod("BnOKClick", ALL).Invoke(oPrefs, new object[] { null, EventArgs.Empty });
                    GridControl oWO = (GridControl)Field(Find("ActualOrders"), "PRI_oGdWO");
                    return Options() + " " + string.Join(",", oWO.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.BackColor.Name)) + (oPrefs.Visible ? " shown" : " hidden") + " errors " + (CommonImpls.PUB_iErrorCount - iErrors);
                case "idle":
                    if (PRI_oIdle == null)
                        PRI_oIdle = System.Diagnostics.Stopwatch.StartNew();
                    return PRI_oIdle.Elapsed.TotalSeconds < double.Parse(sArgs[1]) ? null : "done";
                case "options":
                    return Options();
            }
            return "unknown probe";
        }
    }
}
