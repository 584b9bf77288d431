using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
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
    ///   cells:FORM:GRID:FIELD    - the FIELD (~ for a space) cells of the form's grid once it has rows
    ///   prefs:COLOR:BOOL         - opens Preferences from its menu, types the buy colour into its Colors
    ///                              page's row, sets the pull order confirmation box, presses Apply and OK;
    ///                              answers the options then in force and the colours of the open Recent
    ///                              Orders' working orders
    ///   pentry:HANDLER:TEXT      - runs the menu handler, types TEXT and Enter into the pass entry it
    ///                              opened; answers whether the console tools are now authorised
    ///   grant                    - authorises the console tools as a right pass entry would
    ///   console:DOMAIN:REQUEST   - picks DOMAIN (Order, RMS...: its item) from the open console's domain
    ///                              menu, sends REQUEST ('~' for a space) as its Enter key does; answers
    ///                              its new lines once replied
    ///   text:FORM:FIELD          - the text of the form's control once it has some ('|' for a new line)
    ///   items:FORM:FIELD         - the rows of the form's list view once it has some
    ///   idle:SECONDS             - answers once the seconds have passed (a reply under way arrives)
    ///   options                  - the buy colour and pull order confirmation in force
    ///   market:PROBE             - MarketProbes' PROBE (e.g. qb:0:ESZ6.CME, a Quote Board row of a contract)
    ///   sample                   - takes a telemetry sample now (its timer's minute cut short)
    ///   status:TEXT              - answers once the main window's status bar shows TEXT ('~' for a space)
    ///   shown:ITEM               - whether the main window's menu item ITEM is visible
    ///   drop:COLOR:EXTRA         - saves the settings to a file as the program does with the buy colour
    ///                              COLOR (EXTRA "version": a System.Version put in their order user tags
    ///                              under "drop"), puts the colour back and drops the file on the main
    ///                              window; answers the options then in force, the type of the user tag
    ///                              "drop" the program then keeps and the errors logged
    /// </summary>
    public static class SettingsProbes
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

        private static System.Diagnostics.Stopwatch PRI_oIdle;
        private static string PRI_sDropped;
        private static int PRI_iDropErrors;
        private static string PRI_sSent;
        private static int PRI_iFrom;

        private static string Options()
        {
            GlobalOptions o = AppMain.PUB_oGlobalOptions;
            return o.BuyColor.Name + " " + o.PullOrderConfirmation;
        }

        /// <summary>
        /// Opens Preferences from its menu, makes the edits, sets its check box BOX as a click does,
        /// then presses Apply when the changes enabled it and OK; answers the window.
        /// </summary>
        internal static Form Prefer(MainFrame oMain, string sBox, bool bChecked, Action<Form> oEdits = null)
        {
            typeof(MainFrame).GetMethod("MnuOptionsClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
            Form oPrefs = Find("Preferences");
            if (oEdits != null)
                oEdits(oPrefs);
            ((CheckBox)Field(oPrefs, sBox)).Checked = bChecked;
            foreach (Button oButton in new[] { "PRI_oBnApply", "PRI_oBnOk" }.Select(b => (Button)Field(oPrefs, b)).Where(b => b.Enabled).ToList())
                typeof(Control).GetMethod("OnClick", ALL).Invoke(oButton, new object[] { EventArgs.Empty });
            return oPrefs;
        }

        /// <summary>
        /// Types the text into the row of the property in Preferences' property grid.
        /// </summary>
        private static void Edit(Form oPrefs, string sProperty, string sText)
        {
            PropertyGrid oGrid = (PropertyGrid)Field(oPrefs, "PRI_oPdOptions");
            GridItem oItem = Items((GridItem)typeof(PropertyGrid).GetProperty("RootGridItem", ALL).GetValue(oGrid, null)).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == sProperty);
            oItem.Select();
            oItem.GetType().GetMethod("SetValue", ALL).Invoke(oItem, new object[] { sText, null });
        }

        private static System.Collections.Generic.IEnumerable<GridItem> Items(GridItem oItem)
        {
            return new[] { oItem }.Concat(oItem.GridItems.Cast<GridItem>().SelectMany(Items));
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
                    return string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells.Cast<Cell>().First(c => c.FieldName == sArgs[3].Replace('~', ' ')).Value).OrderBy(v => v));
                case "prefs":
                    // the colour's name typed into its row of the Colors page's property grid
                    Form oPrefs = Prefer(oMain, "PRI_oChkPullOrder", bool.Parse(sArgs[2]), p =>
                    {
                        ((TabControl)Field(p, "PRI_oTbPreferences")).SelectedTab = (TabPage)Field(p, "PRI_oTbpColors");
                        Edit(p, "BuyColor", sArgs[1]);
                    });
                    GridControl oWO = (GridControl)Field(Find("ActualOrders"), "PRI_oGdWO");
                    return Options() + " " + string.Join(",", oWO.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.BackColor.Name)) + (oPrefs.Visible ? " shown" : " hidden") + " errors " + (CommonImpls.PUB_iErrorCount - iErrors);
                case "pentry":
                    typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    Form oEntry = Find("PEntry");
                    ((Control)Field(oEntry, "PRI_oTxtEntry")).Text = sArgs[2];
                    oEntry.GetType().GetMethod("TxtEntryKeyPress", ALL).Invoke(oEntry, new object[] { null, new KeyPressEventArgs('\r') });
                    return "authorised " + com.welteno.gallero.Console.Authored;
                case "grant":
                    com.welteno.gallero.Console.Authored = true;
                    return "yes";
                case "console":
                    Form oConsole = Find("Console");
                    if (oConsole == null || !oConsole.IsHandleCreated)
                        return null;
                    return (string)oConsole.Invoke(new Func<string>(() =>
                    {
                        RichTextBox oText = (RichTextBox)Field(oConsole, "PRI_oTxtResponse");
                        if (PRI_sSent != string.Join(":", sArgs))
                        {
                            PRI_sSent = string.Join(":", sArgs);
                            PRI_iFrom = oText.Text.Length;
                            // the domain picked from the console's menu (an item it shows)
                            MenuItem oDomain = (MenuItem)Field(oConsole, "PRI_oMnu" + sArgs[1]);
                            if (!((ContextMenu)Field(oConsole, "PRI_oMnu")).MenuItems.Contains(oDomain) || !oDomain.Visible)
                                return "not in the menu";
                            oDomain.PerformClick();
                            ((Control)Field(oConsole, "PRI_oCbRequest")).Text = sArgs[2].Replace('~', ' ');
                            oConsole.GetType().GetMethod("CbRequestKeyPress", ALL).Invoke(oConsole, new object[] { null, new KeyPressEventArgs('\r') });
                        }
                        string sOut = oText.Text.Substring(PRI_iFrom);
                        return sOut.Contains("<") ? string.Join("|", sOut.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)) : null;
                    }));
                case "text":
                    Control oControl = Find(sArgs[1]) == null ? null : (Control)Field(Find(sArgs[1]), sArgs[2]);
                    return oControl == null || oControl.Text.Length == 0 ? null : oControl.Text.Replace('\n', '|');
                case "items":
                    ListView oList = Find(sArgs[1]) == null ? null : (ListView)Field(Find(sArgs[1]), sArgs[2]);
                    if (oList == null || oList.Items.Count == 0)
                        return null;
                    return string.Join(",", oList.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))));
                case "idle":
                    if (PRI_oIdle == null)
                        PRI_oIdle = System.Diagnostics.Stopwatch.StartNew();
                    return PRI_oIdle.Elapsed.TotalSeconds < double.Parse(sArgs[1]) ? null : "done";
                case "options":
                    return Options();
                case "market":
                    AppDomain.CurrentDomain.SetData("args", new[] { string.Join(":", sArgs.Skip(1)) });
                    MarketProbes.Probe();
                    return (string)AppDomain.CurrentDomain.GetData("answer");
                case "sample":
                    typeof(Telemetry).GetMethod("Sample", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { null });
                    return "done";
                case "status":
                    string sStatus = ((StatusBarPanel)Field(oMain, "PRI_oSbpText")).Text;
                    return sStatus == sArgs[1].Replace('~', ' ') ? sStatus : null;
                case "shown":
                    return ((MenuItem)Field(oMain, sArgs[1])).Visible.ToString();
                case "drop":
                    if (PRI_sDropped == null)
                    {
                        PRI_sDropped = Path.Combine(Path.GetTempPath(), "gallero-drop-" + Guid.NewGuid().ToString("N") + ".rmc");
                        PRI_iDropErrors = iErrors;
                        Color oBuy = AppMain.PUB_oGlobalOptions.BuyColor;
                        AppMain.PUB_oGlobalOptions.BuyColor = Color.FromName(sArgs[1]);
                        oMain.SaveSettingsToFile(PRI_sDropped);
                        AppMain.PUB_oGlobalOptions.BuyColor = oBuy;
                        if (sArgs[2] == "version")
                        {
                            BinaryFormatter oFormatter = new BinaryFormatter();
                            SvAppData oSaved;
                            using (FileStream oStream = File.OpenRead(PRI_sDropped))
                                oSaved = (SvAppData)oFormatter.Deserialize(oStream);
                            ((System.Collections.Hashtable)oSaved[SvAppDataPos.UserTags])["drop"] = new Version(1, 0);
                            using (FileStream oStream = File.Create(PRI_sDropped))
                                oFormatter.Serialize(oStream, oSaved);
                        }
                        // the drop restores on the UI thread after this probe, before its next call
                        DragEventArgs oDrop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { PRI_sDropped }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                        typeof(MainFrame).GetMethod("FrmDragDrop", ALL).Invoke(oMain, new object[] { oMain, oDrop });
                        return null;
                    }
                    File.Delete(PRI_sDropped);
                    PRI_sDropped = null;
                    object oKept = OrderStore.PUB_oOrderUserTags["drop"];
                    return Options() + " " + (oKept == null ? "none" : oKept.GetType().Name) + " errors " + (CommonImpls.PUB_iErrorCount - PRI_iDropErrors);
            }
            return "unknown probe";
        }
    }
}
