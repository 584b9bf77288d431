using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the risk and account windows, run in the program's domain on its UI
    /// thread (launcher mode "risk"); a probe answers null to be asked again. FORM is the form of
    /// that type opened last.
    ///   complete                 - answers once the login is complete
    ///   answer:BUTTON            - answers the open message box with BUTTON (Yes, No, OK...)
    ///   menu:HANDLER             - runs the main window's menu handler, answers the open forms
    ///   cells:FORM:GRID:FIELD    - the FIELD cells of the form's grid once it has rows
    ///   pwd:OLD:NEW:CONFIRM      - types into Change Password, presses Save, answers its message
    ///   pwd                      - Change Password's message once it has one (the server's answer)
    ///   value:FORM:GRID:KEY:FIELD[:OLD] - the FIELD cell of the grid row (a data or header row) holding KEY once it is
    ///                              neither empty nor OLD (the grid's first header row when KEY is empty, its last when "+")
    ///   select:FORM:GRID:KEY[:HANDLER] - selects the row holding KEY, runs the form's HANDLER, answers the open forms
    ///   edit:FORM:GRID:KEY:FIELD:TEXT - (FIELD may hold ':') types TEXT into the FIELD cell of the row as value finds it,
    ///                              answers "kept" or "refused" (the form's checks kept it in edit) and the cell's value
    ///   press:FORM:GRID:KEY:FIELD - clicks the FIELD cell of the row as value finds it, answers the open forms
    ///   check:FORM:LIST:TEXT     - ticks the item of the form's list view whose text holds TEXT (a radio
    ///                              button or check box named LIST: ticks it)
    ///   item:FORM:LIST:TEXT      - selects the item of the form's list view (virtual too) whose text
    ///                              holds TEXT once listed, answers the items' texts
    ///   type:FORM:BOX:TEXT       - puts TEXT in the form's text box (the up-down box inside BOX, as typed)
    ///   pick:FORM:COMBO:HANDLER  - selects the first item of the form's combo box, runs HANDLER
    ///   text:FORM:CONTROL[:TEXT] - the text of the form's control (or of its status line, InfoText) once
    ///                              it has one (that holds TEXT)
    ///   items:FORM:COMBO:TEXT    - the items of the form's combo box once one of them is TEXT
    ///   close:FORM               - closes the form
    ///   click:FORM:HANDLER       - runs the form's HANDLER (a button's click) next on the UI thread
    ///   focus:FORM:GRID:KEY      - makes the row holding KEY the grid's current row and focuses the grid
    ///   login                    - the login's refusal once it shows
    ///   file:TYPE:FIELD:PATH     - answers the open file dialog kept in TYPE's static FIELD with PATH
    ///   prefer:BOX:VALUE         - sets Preferences' check box BOX to VALUE and applies it (SettingsProbes.Prefer)
    ///   entry:PROBE              - EntryProbes' PROBE (e.g. slots:AdminHome:1, the admin alerts' slots)
    /// </summary>
    public static class RiskProbes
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
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == sType);
        }

        private static object Field(object oObj, string sName)
        {
            FieldInfo oField = null;
            for (Type t = oObj.GetType(); oField == null && t != null; t = t.BaseType)
                oField = t.GetField(sName, ALL);
            return oField != null ? oField.GetValue(oObj) : oObj.GetType().GetProperty(sName, ALL).GetValue(oObj);
        }

        private static CellRow Row(string[] sArgs)
        {
            GridControl oGrid = (GridControl)Field(Find(sArgs[1]), sArgs[2]);
            if (sArgs[3].Length == 0 || sArgs[3] == "+")
                return oGrid.HeaderRows.Count == 0 ? null : oGrid.HeaderRows[sArgs[3] == "+" ? oGrid.HeaderRows.Count - 1 : 0] as CellRow;
            return oGrid.DataRows.Cast<CellRow>().Concat(oGrid.HeaderRows.OfType<CellRow>()).FirstOrDefault(r => r.Cells.Cast<Cell>().Any(c => sArgs[3].Equals(c.Value)));
        }

        /// <summary>
        /// Types TEXT into the up-down box that BOX is or holds (a Numeric), through its own text
        /// box as keystrokes do; false when there is none.
        /// </summary>
        private static bool TypeInUpDown(Control oBox, string sText)
        {
            UpDownBase oUpDown = oBox.Controls.Cast<Control>().Concat(new[] { oBox }).OfType<UpDownBase>().FirstOrDefault();
            if (oUpDown != null)
                oUpDown.Controls.OfType<TextBox>().First().Text = sText;
            return oUpDown != null;
        }

        private static string Handler(Form oForm, string sHandler)
        {
            MethodInfo oMethod = oForm.GetType().GetMethod(sHandler, ALL);
            oMethod.Invoke(oForm, new object[] { null, Activator.CreateInstance(oMethod.GetParameters()[1].ParameterType) });
            return string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name));
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            CellRow oRow;
            switch (sArgs[0])
            {
                case "value":
                    oRow = Find(sArgs[1]) == null ? null : Row(sArgs);
                    string sValue = oRow == null ? null : oRow.Cells[sArgs[4]].Value as string;
                    return string.IsNullOrEmpty(sValue) || (sArgs.Length > 5 && sValue == sArgs[5]) ? null : sValue;
                case "select":
                    oRow = Row(sArgs);
                    if (oRow == null)
                        return null;
                    ((GridControl)Field(Find(sArgs[1]), sArgs[2])).SelectedRows.Clear();
                    ((GridControl)Field(Find(sArgs[1]), sArgs[2])).SelectedRows.Add(oRow);
                    return sArgs.Length == 4 ? "selected" : Handler(Find(sArgs[1]), sArgs[4]);
                case "focus":
                    oRow = Find(sArgs[1]) == null ? null : Row(sArgs);
                    if (oRow == null)
                        return null;
                    ((GridControl)Field(Find(sArgs[1]), sArgs[2])).CurrentRow = oRow;
                    ((GridControl)Field(Find(sArgs[1]), sArgs[2])).Focus();
                    return oRow.GridControl.Focused ? "focused" : null;
                case "login":
                    // the order pane's or the market data pane's refusal
                    Login[] oPanes = { AppMain.PUB_oLoginWindow, (Login)Field(AppMain.PUB_oLoginWindow, "PRI_oMktLogin") };
                    Label oRefusal = oPanes.Where(l => l != null && l.Visible).Select(l => (Label)Field(l, "PRI_oLblFailed")).FirstOrDefault(l => l.Visible);
                    return oRefusal != null ? oRefusal.Text : null;
                case "edit":
                    oRow = Find(sArgs[1]) == null ? null : Row(sArgs);
                    if (oRow == null || (sArgs[3].Length == 0 && string.IsNullOrEmpty(oRow.Cells[0].Value as string)))
                        return null;
                    Cell oCell = oRow.Cells[string.Join(":", sArgs, 4, sArgs.Length - 5)];
                    oCell.EnterEdit();
                    if (!oCell.IsBeingEdited)
                        return "not editable";
                    if (!TypeInUpDown(oCell.CellEditor.Control, sArgs[sArgs.Length - 1]))
                        oCell.CellEditor.SetControlValue(sArgs[sArgs.Length - 1], oCell);
                    oCell.LeaveEdit(true);
                    return (oCell.IsBeingEdited ? "refused " : "kept ") + oCell.Value;
                case "press":
                    oRow = Find(sArgs[1]) == null ? null : Row(sArgs);
                    if (oRow == null)
                        return null;
                    // as a mouse click on the cell raises them
                    foreach (string sRaise in new[] { "RaiseMouseDown", "RaiseMouseUp" })
                        typeof(Cell).GetMethod(sRaise, ALL).Invoke(oRow.Cells[sArgs[4]], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                    typeof(Cell).GetMethod("RaiseClick", ALL).Invoke(oRow.Cells[sArgs[4]], null);
                    return string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name));
                case "check":
                    if (Find(sArgs[1]) != null && Field(Find(sArgs[1]), sArgs[2]) is RadioButton)
                        return (((RadioButton)Field(Find(sArgs[1]), sArgs[2])).Checked = true).ToString();
                    if (Find(sArgs[1]) != null && Field(Find(sArgs[1]), sArgs[2]) is CheckBox)
                        return (((CheckBox)Field(Find(sArgs[1]), sArgs[2])).Checked = true).ToString();
                    ListViewItem oItem = Find(sArgs[1]) == null ? null : ((ListView)Field(Find(sArgs[1]), sArgs[2])).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text.Contains(sArgs[3]));
                    if (oItem == null)
                        return null;
                    oItem.Checked = true;
                    return oItem.Text;
                case "item":
                    ListView oLv = Find(sArgs[1]) == null ? null : (ListView)Field(Find(sArgs[1]), sArgs[2]);
                    string[] sItems = oLv == null ? new string[0] : Enumerable.Range(0, oLv.Items.Count).Select(i => oLv.Items[i].Text).ToArray();
                    if (!sItems.Any(t => t.Contains(sArgs[3])))
                        return null;
                    oLv.Items[Array.FindIndex(sItems, t => t.Contains(sArgs[3]))].Selected = true;
                    return string.Join(",", sItems);
                case "type":
                    if (Find(sArgs[1]) == null)
                        return null;
                    Control oTyped = (Control)Field(Find(sArgs[1]), sArgs[2]);
                    if (!TypeInUpDown(oTyped, sArgs[3]))
                        oTyped.Text = sArgs[3];
                    return "typed";
                case "pick":
                    ComboBox oCombo = Find(sArgs[1]) == null ? null : (ComboBox)Field(Find(sArgs[1]), sArgs[2]);
                    if (oCombo == null || oCombo.Items.Count == 0)
                        return null;
                    oCombo.SelectedIndex = 0;
                    Handler(Find(sArgs[1]), sArgs[3]);
                    return oCombo.Text;
                case "text":
                    object oShown = Find(sArgs[1]) == null ? null : Field(Find(sArgs[1]), sArgs[2]);
                    string sText = oShown is Control ? ((Control)oShown).Text : oShown as string;
                    return string.IsNullOrEmpty(sText) || (sArgs.Length > 3 && !sText.Contains(sArgs[3])) ? null : sText;
                case "items":
                    ComboBox oItems = Find(sArgs[1]) == null ? null : (ComboBox)Field(Find(sArgs[1]), sArgs[2]);
                    return oItems == null || !oItems.Items.Contains(sArgs[3]) ? null : string.Join(",", oItems.Items.Cast<object>());
                case "close":
                    Find(sArgs[1]).Close();
                    return "closed";
                case "click":
                    // later, so that a message box it opens does not hold this probe
                    Find(sArgs[1]).BeginInvoke(new Func<Form, string, string>(Handler), Find(sArgs[1]), sArgs[2]);
                    return "clicked";
                case "file":
                    FileDialog oDialog = (FileDialog)typeof(MainFrame).Assembly.GetType("com.welteno.gallero." + sArgs[1]).GetField(sArgs[2], BindingFlags.Static | ALL).GetValue(null);
                    Form oDialogForm = (Form)typeof(CommonDialog).GetFields(ALL).First(f => typeof(Form).IsAssignableFrom(f.FieldType)).GetValue(oDialog);
                    if (!oDialogForm.Visible)
                        return null;
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", ALL).GetValue(oDialog)).Text = sArgs[3];
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", ALL).Invoke(oDialog, new object[] { null, EventArgs.Empty });
                    return oDialogForm.GetType().Name;
                case "prefer":
                    SettingsProbes.Prefer(oMain, sArgs[1], bool.Parse(sArgs[2]));
                    return "set";
                case "entry":
                    // the args are put back for the probe's next round
                    object oArgs = AppDomain.CurrentDomain.GetData("args");
                    AppDomain.CurrentDomain.SetData("args", new[] { string.Join(":", sArgs.Skip(1)) });
                    EntryProbes.Probe();
                    AppDomain.CurrentDomain.SetData("args", oArgs);
                    return (string)AppDomain.CurrentDomain.GetData("answer");
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "answer":
                    Form oBox = Find("MessageBoxForm");
                    if (oBox == null)
                        return null;
                    oBox.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), sArgs[1]);
                    return (string)oBox.GetType().GetField("msgbox_text", ALL).GetValue(oBox);
                case "menu":
                    typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name));
                case "cells":
                    GridControl oGrid = (GridControl)Field(Find(sArgs[1]), sArgs[2]);
                    if (oGrid.DataRows.Count == 0)
                        return null;
                    return string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells.Cast<Cell>().First(c => c.FieldName == sArgs[3]).Value).OrderBy(v => v));
                case "pwd":
                    if (sArgs.Length == 1)
                        return Find("ChangePassword") == null ? "closed" : ((Label)Field(Find("ChangePassword"), "PRI_oLblMessage")).Text.Length == 0 ? null : ((Label)Field(Find("ChangePassword"), "PRI_oLblMessage")).Text;
                    if (Find("ChangePassword") == null)
                        typeof(MainFrame).GetMethod("MnuChangePasswordClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    Form oForm = Find("ChangePassword");
                    ((TextBox)Field(oForm, "PRI_oTxtOldPassword")).Text = sArgs[1];
                    ((TextBox)Field(oForm, "PRI_oTxtNewPassword")).Text = sArgs[2];
                    ((TextBox)Field(oForm, "PRI_oTxtConfirmPassword")).Text = sArgs[3];
                    oForm.GetType().GetMethod("BnSaveClick", ALL).Invoke(oForm, new object[] { null, EventArgs.Empty });
                    return ((Label)Field(oForm, "PRI_oLblMessage")).Text;
            }
            return "unknown probe";
        }
    }
}
