using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the options and strategy windows, run in the program's domain on its UI
    /// thread (launcher mode "options", user demo); a probe answers null to be asked again.
    ///   open:HANDLER:FORM            - runs the main window's menu handler unless FORM is open, answers FORM
    ///   type:FORM:BOX:TEXT           - types TEXT into the form's text box and presses Return
    ///   field:FORM:FIELD             - the form's field (a collection's count)
    ///   set:FORM:FIELD:PROP:VALUE    - sets a property of the form's field
    ///   pick:FORM:COMBO:INDEX        - picks the combo's item INDEX once it lists it and commits it, as a user's pick does
    ///   click:FORM:CONTROL           - presses the form's button or clicks its link label, as a user does, once
    ///                                  it is visible and enabled (not waited for: it may show a message box)
    ///   tbclick:FORM:TOOLBAR:INDEX   - clicks the toolbar's button INDEX
    ///   lvpick:FORM:LIST:TEXT        - selects the list view's item TEXT once it lists it
    ///   cellclick:FORM:GRID:ROW:COL:HANDLER - runs (not waited for) the form's mouse down handler for a
    ///                                  left click on the grid's cell
    ///   rowclick:FORM:GRID:ROW[:CONTROL] - makes the grid's row current, then as click presses the form's
    ///                                  CONTROL, or without one double-clicks the grid
    ///   tabs:FORM:CONTROL[:INDEX]    - the tab control's captions once it has some (then selects INDEX)
    ///   rows:FORM:GRID[/ROW]:COLS[:TEXT] - the grid's rows (of the detail grid of its row ROW) (the COLS
    ///                                  cells, ',' between columns, ';' between rows) once it has some
    ///                                  (that contain TEXT); '_' in COLS is a space
    ///   addrow:FORM:GRIDVIEW:VALUES  - adds a row of the ',' separated values to the form's DataGridView
    ///   lrows:FORM:GRID:COLS[:TEXT]  - as rows, of the grid's header and footer rows (a strategy's legs, total)
    ///   lset:FORM:GRID:ROW:COL:VALUE - edits the cell of the grid's header row (a strategy's leg) through its
    ///                                  editor, VALUE typed into it: "kept VALUE", or "refused" and the value it keeps
    ///   key:FORM:CONTROL:KEY         - presses KEY (a Keys name) in the form's control: its key down, then
    ///                                  unless that suppressed it its key press (the key's character)
    ///   orders                       - the count of the order store once it holds an order
    ///   answer[:WHY]                 - closes the open message box with OK, answers its text
    /// </summary>
    public static class OptionProbes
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
            Type t = oObj.GetType();
            while (t.GetField(sName, ALL) == null)
                t = t.BaseType;
            return t.GetField(sName, ALL).GetValue(oObj);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "open":
                    if (Find(sArgs[2]) == null)
                        typeof(MainFrame).GetMethod(sArgs[1], ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return Find(sArgs[2]) == null ? null : sArgs[2];
                case "type":
                    MarketProbes.Type((Control)Field(Find(sArgs[1]), sArgs[2]), string.Join(":", sArgs.Skip(3)));
                    return string.Empty;
                case "field":
                    object oValue = Field(Find(sArgs[1]), sArgs[2]);
                    return oValue is System.Collections.ICollection ? ((System.Collections.ICollection)oValue).Count.ToString() : Convert.ToString(oValue);
                case "set":
                    object oCtl = Field(Find(sArgs[1]), sArgs[2]);
                    PropertyInfo oProp = oCtl.GetType().GetProperty(sArgs[3]);
                    oProp.SetValue(oCtl, Convert.ChangeType(sArgs[4], oProp.PropertyType));
                    return string.Empty;
                case "pick":
                    ComboBox oCombo = (ComboBox)Field(Find(sArgs[1]), sArgs[2]);
                    if (oCombo.Items.Count <= int.Parse(sArgs[3]))
                        return null;
                    OrderProbes.Pick(oCombo, oCombo.Items[int.Parse(sArgs[3])]);
                    return string.Empty;
                case "click":
                    return Press(oMain, (Control)Field(Find(sArgs[1]), sArgs[2]));
                case "tbclick":
                    ToolBar oBar = (ToolBar)Field(Find(sArgs[1]), sArgs[2]);
                    typeof(ToolBar).GetMethod("OnButtonClick", ALL).Invoke(oBar, new object[] { new ToolBarButtonClickEventArgs(oBar.Buttons[int.Parse(sArgs[3])]) });
                    return string.Empty;
                case "lvpick":
                    Form oLvForm = Find(sArgs[1]);
                    ListViewItem oItem = oLvForm == null ? null : ((ListView)Field(oLvForm, sArgs[2])).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == sArgs[3]);
                    if (oItem == null)
                        return null;
                    oItem.Selected = true;
                    return string.Join(",", oItem.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
                case "cellclick":
                    Form oClicked = Find(sArgs[1]);
                    Cell oCell = ((GridControl)Field(oClicked, sArgs[2])).DataRows[int.Parse(sArgs[3])].Cells[sArgs[4]];
                    MethodInfo oHandler = oClicked.GetType().GetMethod(sArgs[5], ALL);
                    oMain.BeginInvoke(new Action(() => oHandler.Invoke(oClicked, new object[] { oCell, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) })));
                    return string.Empty;
                case "rowclick":
                    Form oRowForm = Find(sArgs[1]);
                    GridControl oRowGrid = (GridControl)Field(oRowForm, sArgs[2]);
                    oRowGrid.CurrentRow = oRowGrid.DataRows[int.Parse(sArgs[3])];
                    return Press(oMain, sArgs.Length > 4 ? (Control)Field(oRowForm, sArgs[4]) : oRowGrid);
                case "lrows":
                    GridControl oLegs = (GridControl)Field(Find(sArgs[1]), sArgs[2]);
                    string sLegs = string.Join(";", oLegs.HeaderRows.Cast<object>().Concat(oLegs.FooterRows.Cast<object>()).OfType<CellRow>()
                        .Select(r => string.Join(",", sArgs[3].Replace('_', ' ').Split(',').Select(c => r.Cells[c].Value))));
                    return sArgs.Length > 4 && !sLegs.Contains(sArgs[4]) ? null : sLegs;
                case "lset":
                    Cell oLeg = ((CellRow)((GridControl)Field(Find(sArgs[1]), sArgs[2])).HeaderRows[int.Parse(sArgs[3])]).Cells[sArgs[4]];
                    oLeg.EnterEdit();
                    EntryProbes.Set(oLeg.CellEditor.Control, sArgs[5]);
                    oLeg.LeaveEdit(true);
                    return (oLeg.IsBeingEdited ? "refused " : "kept ") + oLeg.Value;
                case "key":
                    object oKeyed = Field(Find(sArgs[1]), sArgs[2]);
                    KeyEventArgs oKey = new KeyEventArgs((Keys)Enum.Parse(typeof(Keys), sArgs[3]));
                    typeof(Control).GetMethod("OnKeyDown", ALL).Invoke(oKeyed, new object[] { oKey });
                    if (!oKey.SuppressKeyPress)
                        typeof(Control).GetMethod("OnKeyPress", ALL).Invoke(oKeyed, new object[] { new KeyPressEventArgs((char)oKey.KeyValue) });
                    return string.Empty;
                case "addrow":
                    ((DataGridView)Field(Find(sArgs[1]), sArgs[2])).Rows.Add(sArgs[3].Split(','));
                    return string.Empty;
                case "tabs":
                    TabControl oTabs = (TabControl)Field(Find(sArgs[1]), sArgs[2]);
                    if (oTabs.TabPages.Count == 0)
                        return null;
                    if (sArgs.Length > 3)
                        oTabs.SelectedIndex = int.Parse(sArgs[3]);
                    return string.Join(",", oTabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                case "rows":
                    string[] sGrid = sArgs[2].Split('/');
                    GridControl oGrid = (GridControl)Field(Find(sArgs[1]), sGrid[0]);
                    string sRows = string.Join(";", (sGrid.Length > 1 ? oGrid.DataRows[int.Parse(sGrid[1])].DetailGrids[0].DataRows : oGrid.DataRows).Cast<DataRow>().Select(r => string.Join(",", sArgs[3].Replace('_', ' ').Split(',').Select(c => r.Cells[c].Value))));
                    return sRows.Length == 0 || (sArgs.Length > 4 && !sRows.Contains(sArgs[4])) ? null : sRows;
                case "orders":
                    return AppMain.PUB_oOrderStore.GetCount() == 0 ? null : AppMain.PUB_oOrderStore.GetCount().ToString();
                case "answer":
                    Form oBox = Find("MessageBoxForm");
                    if (oBox == null)
                        return null;
                    oBox.DialogResult = DialogResult.OK;
                    return (string)oBox.GetType().GetField("msgbox_text", ALL).GetValue(oBox);
            }
            return "unknown probe";
        }

        /// <summary>
        /// Presses the control as a user does (posted: it may show a message box): a button's click, a link
        /// label's click on its link (its link clicked, then its mouse up), a grid's double click; null
        /// (asked again) while it is hidden or disabled.
        /// </summary>
        private static string Press(MainFrame oMain, Control oCtl)
        {
            if (!oCtl.Visible || !oCtl.Enabled)
                return null;
            if (oCtl is Button)
                oMain.BeginInvoke(new Action(((Button)oCtl).PerformClick));
            else if (oCtl is LinkLabel)
                oMain.BeginInvoke(new Action(() =>
                {
                    typeof(LinkLabel).GetMethod("OnLinkClicked", ALL).Invoke(oCtl, new object[] { new LinkLabelLinkClickedEventArgs(((LinkLabel)oCtl).Links[0]) });
                    typeof(Control).GetMethod("OnMouseUp", ALL).Invoke(oCtl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                }));
            else
                oMain.BeginInvoke(new Action(() => typeof(Control).GetMethod("OnDoubleClick", ALL).Invoke(oCtl, new object[] { EventArgs.Empty })));
            return string.Empty;
        }
    }
}
