using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the order entry windows, run in the program's domain on its UI thread
    /// (launcher mode "entry"); a probe answers null to be asked again. Actions that may open a
    /// modal box run with BeginInvoke; "box" then answers the box.
    ///   menu:HANDLER              - runs the main window's menu handler (BeginInvoke)
    ///   open:FORM                 - once a FORM opened since the menu: its type and the errors logged since
    ///                               (FORM is the newest form of the type; FIELD may be a path: Def.PRI_oCbRoute)
    ///   set:FORM:FIELD:VALUE      - sets a control of the form as a user would (combo item or text,
    ///                               number or price typed, radio/check box, text; _ for space); answers its text
    ///   text:FORM:FIELD[:LABEL]   - the text of the form's control once it has one (LABEL tells runs apart)
    ///   price:FORM:FIELD[:LABEL]  - the text of the form's price box once it reads a price other
    ///                               than the one this probe answered last
    ///   state:FORM:FIELD          - a check/radio box's Checked, a number's value, else the text
    ///   items:FORM:FIELD[:ITEM]   - the items of the form's combo once one is selected (and ITEM is among them, _ for space)
    ///   click:FORM:HANDLER        - runs the form's handler (BeginInvoke)
    ///   box[:BUTTON[:LABEL]]      - the open message box's text, answered with BUTTON (OK)
    ///   order:SYMBOL[:STATUS]     - the status texts and codes of the order store's orders in SYMBOL
    ///                               once one has STATUS (once there is one)
    ///   pending                   - how many of the order store's orders wait for their acknowledgement
    ///   market                    - the market store's tokens, once it has any
    ///   select:FORM:GRID:ACCOUNT  - selects the grid's (or a detail grid's) row of the account (and makes it current)
    ///   edit:ACCOUNT:COLUMN:VALUE - edits Trade Copier's cell of the follower row in the column
    ///                               named starting with COLUMN (_ for space) as a user does
    ///   copies[:TEXT[:COLUMN]]    - Trade Copier's leaders and followers with their status (and the
    ///                               followers' COLUMN), once they read TEXT (_ for space; =TEXT: nothing else)
    ///   last:OFFSET               - once the Order Book has a last trade: makes the row OFFSET rows
    ///                               from it current and answers its price
    ///   alert                     - the text of the price alert pop-up once one is up
    ///   stay:BOX:SECONDS          - types SECONDS into Preferences' stay box BOX (PRI_oNmFillAlert...), ticks
    ///                               the pull order box and back (a number alone leaves Apply off), presses Apply and OK
    ///   slots:TYPE:N[:LABEL]      - once N pop-ups of TYPE (FillAlert...) are up and each has come to rest:
    ///                               their slots, counted up from the working area's bottom in pop-up heights
    ///   errors[:LABEL]            - the errors logged since the menu or the last errors probe
    ///   prefer:BOX:VALUE          - ticks or unticks the Preferences box and applies it
    /// </summary>
    public static class EntryProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static int PRI_iErrors;
        private static Form[] PRI_oBefore;
        private static string PRI_sPrice;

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
            if (sName.Contains('.'))
                return sName.Split('.').Aggregate(oObj, Field);
            for (Type t = oObj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo oField = t.GetField(sName, ALL | BindingFlags.DeclaredOnly);
                if (oField != null)
                    return oField.GetValue(oObj);
            }
            throw new MissingFieldException(oObj.GetType().Name, sName);
        }

        private static void Handler(object oObj, string sName)
        {
            MethodInfo oMethod = null;
            for (Type t = oObj.GetType(); oMethod == null && t != null; t = t.BaseType)
                oMethod = t.GetMethod(sName, ALL | BindingFlags.DeclaredOnly);
            oMethod.Invoke(oObj, oMethod.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        internal static string Set(object oControl, string sValue)
        {
            if (oControl is Numeric || oControl is Domain)
            {
                // typed: the up-down box's own text box takes the text, as keystrokes do
                UpDownBase oUpDown = oControl is Numeric ? (UpDownBase)((Numeric)oControl).Nm : ((Domain)oControl).Dm;
                oUpDown.Controls.OfType<TextBox>().First().Text = sValue;
                return oUpDown.Text;
            }
            if (oControl is ButtonBase)
            {
                PropertyInfo oChecked = oControl.GetType().GetProperty("Checked");
                oChecked.SetValue(oControl, bool.Parse(sValue), null);
                return oChecked.GetValue(oControl, null).ToString();
            }
            if (oControl is ComboBox)
            {
                ComboBox oCombo = (ComboBox)oControl;
                object oItem = oCombo.Items.Cast<object>().FirstOrDefault(o => o.ToString() == sValue || o.ToString().StartsWith(sValue + " "));
                if (oItem != null)
                {
                    // a user's pick commits the selection (posted: it may open a box)
                    oCombo.SelectedItem = oItem;
                    // (on the main window where the combo is not shown yet)
                    (oCombo.IsHandleCreated ? oCombo : (Control)AppMain.PUB_oMainFrame).BeginInvoke(new Action(() => typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", ALL).Invoke(oCombo, new object[] { EventArgs.Empty })));
                }
                else
                    oCombo.Text = sValue;
                return oCombo.Text;
            }
            ((Control)oControl).Text = sValue;
            return ((Control)oControl).Text;
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "menu":
                    PRI_iErrors = CommonImpls.PUB_iErrorCount;
                    PRI_oBefore = Application.OpenForms.Cast<Form>().ToArray();
                    oMain.BeginInvoke(new Action(() => Handler(oMain, sArgs[1])));
                    return string.Empty;
                case "open":
                    return Find(sArgs[1]) == null || PRI_oBefore.Contains(Find(sArgs[1])) ? null : sArgs[1] + " errors " + (CommonImpls.PUB_iErrorCount - PRI_iErrors);
                case "set":
                    return Set(Field(Find(sArgs[1]), sArgs[2]), string.Join(":", sArgs.Skip(3)).Replace('_', ' '));
                case "text":
                    if (Find(sArgs[1]) == null)
                        return "closed";
                    string sText = ((Control)Field(Find(sArgs[1]), sArgs[2])).Text;
                    return sText.Length == 0 ? null : sText;
                case "price":
                    string sPrice = ((Domain)Field(Find(sArgs[1]), sArgs[2])).Dm.Text;
                    decimal mPrice;
                    if (sPrice == PRI_sPrice || !decimal.TryParse(sPrice, NumberStyles.Number, CultureInfo.InvariantCulture, out mPrice))
                        return null;
                    return PRI_sPrice = sPrice;
                case "state":
                    object oCtl = Field(Find(sArgs[1]), sArgs[2]);
                    PropertyInfo oState = oCtl.GetType().GetProperty(oCtl is Numeric ? "Value" : oCtl is ButtonBase ? "Checked" : "Text");
                    return oState.GetValue(oCtl, null).ToString();
                case "items":
                    ComboBox oBox2 = (ComboBox)Field(Find(sArgs[1]), sArgs[2]);
                    if (oBox2.SelectedIndex == -1 || (sArgs.Length > 3 && !oBox2.Items.Contains(sArgs[3].Replace('_', ' '))))
                        return null;
                    return string.Join(",", oBox2.Items.Cast<object>()) + " selected " + oBox2.SelectedItem;
                case "click":
                    Form oForm = Find(sArgs[1]);
                    oMain.BeginInvoke(new Action(() => Handler(oForm, sArgs[2])));
                    return string.Empty;
                case "box":
                    Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None);
                    if (oBox == null)
                        return null;
                    oBox.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), sArgs.Length > 1 ? sArgs[1] : "OK");
                    return ((string)Field(oBox, "msgbox_text")).Replace("\n", " / ");
                case "order":
                    string[] sStates = AppMain.PUB_oOrderStore.GetKeys().Select(k => { OrderRecord o; return AppMain.PUB_oOrderStore.Contains(k, out o) && o.Get(63) == sArgs[1] ? o.Get(27) + " " + o.Get(67) : null; })
                        .Where(s => s != null).ToArray();
                    return sStates.Any(t => sArgs.Length < 3 || t.Split(' ').Contains(sArgs[2])) ? string.Join(",", sStates.OrderBy(s => s)) : null;
                case "pending":
                    return AppMain.PUB_oOrderStore.GetKeys().Count(k => { OrderRecord o; return AppMain.PUB_oOrderStore.Contains(k, out o) && o.Get(27) == "waiting for infrastructure acknowledgement"; }).ToString();
                case "select":
                    Xceed.Grid.GridControl oList = (Xceed.Grid.GridControl)Field(Find(sArgs[1]), sArgs[2]);
                    Xceed.Grid.DataRow oPick = Rows(oList).FirstOrDefault(r => (r.Cells["Account"].Value as string) == sArgs[3]);
                    if (oPick == null)
                        return null;
                    oList.SelectedRows.Clear();
                    oList.SelectedRows.Add(oPick);
                    oList.CurrentRow = oPick;
                    return sArgs[3];
                case "edit":
                    Xceed.Grid.DataRow oFollower = Rows((Xceed.Grid.GridControl)Field(Find("TradeCopier"), "PRI_oGrid")).First(r => r.ParentGrid is Xceed.Grid.DetailGrid && (r.Cells["Account"].Value as string) == sArgs[1]);
                    Xceed.Grid.Cell oCell = Column(oFollower, sArgs[2]);
                    oCell.EnterEdit();
                    Set(oCell.CellEditor.Control, sArgs[3]);
                    oCell.LeaveEdit(true);
                    return oCell.Value as string;
                case "copies":
                    Xceed.Grid.GridControl oGrid = (Xceed.Grid.GridControl)Field(Find("TradeCopier"), "PRI_oGrid");
                    string sCopies = string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Where(r => r.Cells["Account"].Value != null).Select(r => r.Cells["Account"].Value + " " + r.Cells["Status"].Value +
                        string.Concat(r.DetailGrids[0].DataRows.Cast<Xceed.Grid.DataRow>().Where(d => d.Cells["Account"].Value != null).Select(d => " " + d.Cells["Account"].Value + " " + d.Cells["Status"].Value + (sArgs.Length > 2 ? " " + Column(d, sArgs[2]).Value : "")))));
                    string sWant = sArgs.Length > 1 ? sArgs[1].Replace('_', ' ') : " ";
                    return (sWant.StartsWith("=") ? sCopies == sWant.Substring(1) : sCopies.Contains(sWant)) ? sCopies : null;
                case "last":
                    Form oBook = Find("NewNewOrderBook");
                    int iLast = (int)Field(oBook, "PRI_iLast");
                    Xceed.Grid.GridControl oRows = (Xceed.Grid.GridControl)Field(oBook, "PRI_oGrid");
                    if (iLast < 0 || iLast >= oRows.DataRows.Count)
                        return null;
                    oRows.CurrentRow = oRows.DataRows[iLast + int.Parse(sArgs[1])];
                    return ((Xceed.Grid.DataRow)oRows.CurrentRow).Cells["Price"].Value as string;
                case "alert":
                    Form oAlert = Find("PriceAlert");
                    return oAlert == null ? null : (string)oAlert.GetType().GetProperty("Message").GetValue(oAlert, null);
                case "stay":
                    bool bPull = AppMain.PUB_oGlobalOptions.PullOrderConfirmation;
                    SettingsProbes.Prefer(oMain, "PRI_oChkPullOrder", bPull, p => { Set(Field(p, sArgs[1]), sArgs[2]); Set(Field(p, "PRI_oChkPullOrder"), (!bPull).ToString()); });
                    return string.Empty;
                case "slots":
                    // the pop-ups come and go on their own thread: a list changed while read is read again
                    Form[] oPopUps;
                    try { oPopUps = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == sArgs[1]).ToArray(); } catch (InvalidOperationException) { return null; }
                    if (oPopUps.Length != int.Parse(sArgs[2]) || oPopUps.Any(f => !((Timer)Field(f, "PRI_oTmStayDelay")).Enabled))
                        return null;
                    return string.Join(",", oPopUps.Select(f => (SystemInformation.WorkingArea.Bottom - f.Top) / f.Height).OrderBy(i => i));
                case "errors":
                    int iSince = CommonImpls.PUB_iErrorCount - PRI_iErrors;
                    PRI_iErrors = CommonImpls.PUB_iErrorCount;
                    return iSince.ToString();
                case "prefer":
                    SettingsProbes.Prefer(oMain, sArgs[1], bool.Parse(sArgs[2]));
                    return sArgs[2];
                case "market":
                    string[] sKeys = AppMain.PUB_oMarketStore.GetKeys();
                    return sKeys.Length == 0 ? null : string.Join(",", sKeys.OrderBy(s => s));
            }
            return "unknown probe";
        }

        private static System.Collections.Generic.IEnumerable<Xceed.Grid.DataRow> Rows(Xceed.Grid.GridControl oGrid)
        {
            return oGrid.DataRows.Cast<Xceed.Grid.DataRow>().SelectMany(r => new[] { r }.Concat(r.DetailGrids.Cast<Xceed.Grid.DetailGrid>().SelectMany(d => d.DataRows.Cast<Xceed.Grid.DataRow>())));
        }

        private static Xceed.Grid.Cell Column(Xceed.Grid.DataRow oRow, string sColumn)
        {
            return oRow.Cells.Cast<Xceed.Grid.Cell>().First(c => c.FieldName.StartsWith(sColumn.Replace('_', ' ')));
        }
    }
}
