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
    ///   rows:FORM:GRID:FIELD[:CELLS] - the FIELD cells (_ for a space) of the form's grid once it
    ///                            has rows (and they read CELLS)
    ///   book                   - once the Order Book's tab container is up: its container, whether
    ///                            it is visible, top-level, and whether a message box is open
    ///   bracket:NAME[:TICKS]   - opens the bracket window from EZ Place Order's Config button, names
    ///                            a template (with TICKS: edits its empty level rows to TICKS target
    ///                            and stop ticks) and presses Save if enabled
    ///   brackets               - the bracket templates the program holds once it holds any:
    ///                            NAME TARGET-STOP ticks of each level
    ///   drip                   - opens Drip Orders from its menu item, presses Drip and answers its
    ///                            message
    ///   dripsend:SYMBOL:TOTAL  - in Drip Orders: types the symbol, then picks the first account and
    ///                            a market buy of 1 a second up to TOTAL; presses Drip, answers its message
    ///   drips:STATUS           - the statuses of the program's drip orders once one has STATUS
    ///   modify[:up]            - queues Recent Orders' Modify Order on its first working order;
    ///                            with up, once the modify window is up, queues a price step up and
    ///                            its button; answers the window's title|price|message
    ///   orders:N               - answers once the order store holds N orders
    ///   accounts[:ACCOUNT]     - Recent Orders' account box set to Filtered with the accounts named
    ///                            ACCOUNT ticked (without: to ALL); answers how many are ticked and
    ///                            its working|completed orders
    ///   usertag[:TEXT]         - queues Set User Tag on Recent Orders' first working order; with
    ///                            TEXT enters it in the window once up and presses OK; answers the
    ///                            tag the window showed
    ///   oco                    - turns Preferences' order confirmation off, selects every working
    ///                            order of Recent Orders and queues Create OCO
    ///   dom:SYMBOL / domnew    - in the open Order Book: types SYMBOL; answers the ladder's rows
    ///                            with a size (PRICE BID/ASK) once they differ from the last answer
    ///   domclick:FIELD:QTY     - picks the first account and QTY and clicks the FIELD cell
    ///                            (Bid_Volume/Ask_Volume) of the row with a size there; answers its price
    ///   dombracket:NAME        - picks the bracket template NAME in the open Order Book and enables
    ///                            brackets; answers whether they are enabled
    ///   domoco / domsubmit     - in the open Order Book: picks the first account and 1, enables
    ///                            OCO (answers whether it is); queues Submit OCO
    ///   domorders[:ORDERS]     - the ladder's rows with orders: PRICE ORDERS (once they read ORDERS)
    ///   domcol:FIELD[:CELLS]   - the ladder's rows with a FIELD cell (_ for a space) that holds a
    ///                            text or a volume: PRICE VALUE (once they read CELLS)
    ///   domprofile             - turns the Order Book's market profile on (the analytics' time filter
    ///                            box); answers its rows with a volume: PRICE VOLUME
    ///   domdrag:FROM:TO        - drops a drag of the Orders cell at price FROM (the bracket targets
    ///                            there) on the Orders cell at price TO; answers their keys
    ///   history                - in Order History once it has its dates: ticks every account in
    ///                            the account filter and applies it, sets the date range to today
    ///                            through the date drop-down and presses Search
    ///   detail[:FORM:GRID]     - double-clicks Order History's first completed order (or GRID's
    ///                            first row in FORM); answers the title of the order's history
    ///                            window it opens
    ///   hide:FORM:GRID:FIELD   - unticks FIELD (_ for a space) in the grid's column settings and
    ///                            clones the window; answers FIELD's visibility before, after and
    ///                            in the clone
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

        private static string History()
        {
            Form oWnd = Find("AOOH");
            if (oWnd == null || ((System.Collections.ICollection)Field(oWnd, "PRI_oComboDate")).Count == 0)
                return null;
            Call(oWnd, "BnAccountFilterClick", oWnd, EventArgs.Empty);
            int iAccounts = Tick("");
            Call(oWnd, "LblSetDateClick", oWnd, new LinkLabelLinkClickedEventArgs(null));
            ((ToolStripDropDown)Field(oWnd, "PRI_oDateDp")).Close();
            Call(oWnd, "TbTMButtonClick", oWnd, new ToolBarButtonClickEventArgs((ToolBarButton)Field(oWnd, "PRI_oTbnSearch")));
            return (string)Field(oWnd, "PRI_sDateFrom") + " " + iAccounts;
        }

        /// <summary>
        /// Ticks the accounts of the open account filter whose name holds sAccount (all for ""),
        /// unticks the others and applies it; answers how many are ticked.
        /// </summary>
        private static int Tick(string sAccount)
        {
            ListView oAccounts = (ListView)Field(AppMain.PUB_oAccFilter, "PRI_oLvAccounts");
            foreach (ListViewItem oItem in oAccounts.Items)
                oItem.Checked = oItem.Text.Contains(sAccount);
            Call(AppMain.PUB_oAccFilter, "BnApplyClick", AppMain.PUB_oAccFilter, EventArgs.Empty);
            return oAccounts.CheckedItems.Count;
        }

        /// <summary>
        /// Picks the item of Recent Orders' account box (Filtered: then ticks the accounts named
        /// ACCOUNT in the filter it opens); answers the order numbers of its two grids.
        /// </summary>
        private static string Accounts(string sItem, string sAccount)
        {
            Form oWnd = Find("ActualOrders");
            ComboBox oBox = (ComboBox)Field(oWnd, "PRI_oCbAccounts");
            oBox.SelectedItem = sItem;
            Call(oWnd, "CbAccountsSelectionCommitted", oBox, EventArgs.Empty);
            return (sAccount != null ? Tick(sAccount) : 0) + " " + Rows((GridControl)Field(oWnd, "PRI_oGdWO"), "Order Number") + "|" + Rows((GridControl)Field(oWnd, "PRI_oGdCO"), "Order Number");
        }

        /// <summary>
        /// A user's click on a control (a check box toggles first).
        /// </summary>
        private static void Click(Control oControl)
        {
            typeof(Control).GetMethod("OnClick", ALL).Invoke(oControl, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A user's pick of a combo's item: selects it and commits the selection.
        /// </summary>
        internal static void Pick(ComboBox oBox, object oItem)
        {
            oBox.SelectedItem = oItem;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", ALL).Invoke(oBox, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Types the symbol in the window's symbol box and leaves it (validated).
        /// </summary>
        private static void Type(Form oWnd, string sSymbol)
        {
            Control oText = (Control)Field(oWnd, "PRI_oTxtSymbol");
            oText.Text = sSymbol;
            typeof(Control).GetMethod("OnValidated", ALL).Invoke(oText, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Opens the bracket templates window with EZ Place Order's bracket Config button (the
        /// ticket opened from its menu item, its more options shown, Bracket ticked) once no
        /// message box is open (answered OK), types the template's name and, with TICKS, edits
        /// the empty level row of both grids to TICKS ticks and quantity 1 through the cells'
        /// editors as the entry probes do; then queues Save if it is enabled.
        /// </summary>
        private static string Bracket(MainFrame oMain, string sName, string sTicks)
        {
            Form oBox = Find("MessageBoxForm"), oTicket = Find("EZPlaceOrder");
            if (oBox != null)
            {
                oBox.DialogResult = DialogResult.OK;
                return null;
            }
            if (oTicket == null)
            {
                Call(oMain, "MnuEZPlaceOrderClick", oMain, EventArgs.Empty);
                return null;
            }
            if (!(bool)Field(oTicket, "PRI_bMoreVisible"))
                Call(oTicket, "LblMoreMouseUp", oTicket, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            CheckBox oChk = (CheckBox)Field(oTicket, "PRI_oChkBracket");
            if (!oChk.Checked)
                Click(oChk);
            ((Button)Field(oTicket, "PRI_oBnBracketConfig")).PerformClick();
            Bracket oWnd = AppMain.PUB_oBracket;
            ((ComboBox)Field(oWnd, "PRI_oCbBracket")).Text = sName;
            foreach (string sGrid in sTicks == null ? new string[0] : new[] { "PRI_oGdTarget", "PRI_oGdStop" })
            {
                GridControl oGrid = (GridControl)Field(oWnd, sGrid);
                CellRow oRow = (CellRow)oGrid.HeaderRows[oGrid.HeaderRows.Count - 1];
                foreach (string[] a in new[] { new[] { "0", sTicks }, new[] { "1", "1" } })
                {
                    Cell oCell = oRow.Cells[int.Parse(a[0])];
                    oCell.EnterEdit();
                    EntryProbes.Set(oCell.CellEditor.Control, a[1]);
                    oCell.LeaveEdit(true);
                }
            }
            Button oSave = (Button)Field(oWnd, "PRI_oBnSave");
            if (oSave.Enabled)
                oMain.BeginInvoke(new Action(oSave.PerformClick));
            return oSave.Enabled ? string.Empty : "Save disabled";
        }

        /// <summary>
        /// In Drip Orders: enters the symbol; once it is known picks the first account, a market
        /// buy of 1 every second up to TOTAL and presses Drip; answers its message.
        /// </summary>
        private static string DripSend(string sSymbol, string sTotal)
        {
            Form oDrip = Find("DripOrders");
            if (Field(oDrip, "PRI_sToken") == null)
            {
                Type(oDrip, sSymbol);
                return null;
            }
            ComboBox oAccounts = (ComboBox)Field(oDrip, "PRI_oCbAccounts");
            Pick(oAccounts, oAccounts.Items[0]);
            Pick((ComboBox)Field(oDrip, "PRI_oCbOrderType"), "Market");
            ((Numeric)Field(oDrip, "PRI_oNuOrderSize")).Value = 1;
            ((Numeric)Field(oDrip, "PRI_oNmMaxQty")).Value = decimal.Parse(sTotal);
            ((Numeric)Field(oDrip, "PRI_oNmDpInterval")).Value = 1;
            Call(oDrip, "BnDripClick", oDrip, EventArgs.Empty);
            return ((Label)Field(oDrip, "PRI_oLblMessage")).Text;
        }

        /// <summary>
        /// Selects the first working order of Recent Orders and queues its Modify Order item; with
        /// up, once the modify window is up, queues a price step up and its button. Answers the
        /// window's title, price and message.
        /// </summary>
        private static string Modify(MainFrame oMain, bool bUp)
        {
            Form oWnd = Find("ActualOrders");
            GridControl oWO = (GridControl)Field(oWnd, "PRI_oGdWO");
            Form oEz = Find("EZPlaceOrder");
            if (oWO.DataRows.Count == 0 || (bUp && oEz == null))
                return null;
            if (!bUp)
            {
                oWO.CurrentRow = oWO.DataRows[0];
                oMain.BeginInvoke(new Action(() => Call(oWnd, "MnuModifyOrderClick", oWnd, EventArgs.Empty)));
                return string.Empty;
            }
            DomainUpDown oPrice = ((Domain)Field(oEz, "PRI_oDuOrderPrice")).Dm;
            string sAnswer = oEz.Text + "|" + oPrice.Text + "|" + ((Label)Field(oEz, "PRI_oLblMessage")).Text;
            oMain.BeginInvoke(new Action(() =>
            {
                oPrice.UpButton();
                Call(oEz, "BnPlaceOrderClick", oEz, EventArgs.Empty);
            }));
            return sAnswer;
        }

        private static string PRI_sDom;

        /// <summary>
        /// In the open Order Book: enters the symbol (null: none), then answers its ladder's rows
        /// with a bid or ask size as PRICE BID/ASK once there are two and they differ from the
        /// last answer.
        /// </summary>
        private static string Dom(string sToken)
        {
            Form oBook = Find("NewNewOrderBook");
            if (sToken != null && Field(oBook, "PRI_sToken") == null)
            {
                Type(oBook, sToken);
                return null;
            }
            GridControl oGrid = (GridControl)Field(oBook, "PRI_oGrid");
            var oRows = oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Where(r => !string.IsNullOrEmpty(r.Cells["Bid Volume"].Value as string) || !string.IsNullOrEmpty(r.Cells["Ask Volume"].Value as string));
            string sRows = string.Join("|", oRows.Select(r => r.Cells["Price"].Value + " " + r.Cells["Bid Volume"].Value + "/" + r.Cells["Ask Volume"].Value));
            return oRows.Count() < 2 || sRows == PRI_sDom ? null : (PRI_sDom = sRows);
        }

        /// <summary>
        /// In the open Order Book: picks the first account and the quantity, then clicks the
        /// FIELD cell (Bid Volume / Ask Volume) of the row showing a size in it; answers the
        /// price clicked and the message box's text, if any.
        /// </summary>
        private static string DomClick(string sField, string sQty)
        {
            Form oBook = Find("NewNewOrderBook");
            ComboBox oAccounts = (ComboBox)Field(oBook, "PRI_oCbAccounts");
            GridControl oGrid = (GridControl)Field(oBook, "PRI_oGrid");
            Xceed.Grid.DataRow oRow = oGrid.DataRows.Cast<Xceed.Grid.DataRow>().First(r => !string.IsNullOrEmpty(r.Cells[sField.Replace('_', ' ')].Value as string));
            oBook.BeginInvoke(new Action(() =>
            {
                Pick(oAccounts, oAccounts.Items[0]);
                ((Numeric)Field(oBook, "PRI_oNuQty")).Value = decimal.Parse(sQty);
                Call(oBook, "oCell_MouseDown", oRow.Cells[sField.Replace('_', ' ')], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }));
            return (string)oRow.Cells["Price"].Value;
        }

        /// <summary>
        /// Drops the drag data of the FROM row's Orders cell (the bracket targets there, as a drag
        /// from it carries them) on the TO row's Orders cell of the ladder, scrolled into view first
        /// as a user scrolls to the target price; answers their keys.
        /// </summary>
        private static string DomDrag(string sFrom, string sTo)
        {
            Form oBook = Find("NewNewOrderBook");
            GridControl oGrid = (GridControl)Field(oBook, "PRI_oGrid");
            var oRows = oGrid.DataRows.Cast<Xceed.Grid.DataRow>();
            Xceed.Grid.DataRow oFrom = oRows.First(r => (string)r.Cells["Price"].Value == sFrom), oTo = oRows.First(r => (string)r.Cells["Price"].Value == sTo);
            var oOrders = ((OrderCount)oFrom.Cells["Orders"].Tag).oOrders;
            DragDropOrders oData = new DragDropOrders((string)Field(oBook, "PRI_sToken"), (string)Field(oBook, "PRI_sAccKey"), (string)oFrom.Tag, DragOrderType.Limit);
            oTo.Cells["Orders"].BringIntoView();
            System.Drawing.Rectangle oCell = oTo.Cells["Orders"].Bounds;
            System.Drawing.Point oAt = oGrid.PointToScreen(new System.Drawing.Point(oCell.X + oCell.Width / 2, oCell.Y + oCell.Height / 2));
            typeof(Control).GetMethod("OnDragDrop", ALL).Invoke(oGrid, new object[] { new DragEventArgs(new DataObject(oData), 0, oAt.X, oAt.Y, DragDropEffects.Move, DragDropEffects.Move) });
            return string.Join(",", oOrders.Keys);
        }

        /// <summary>
        /// Without TEXT: selects Recent Orders' first working order and queues its Set User Tag
        /// item. With TEXT: once the user tag window is up, enters TEXT and presses OK; answers
        /// the tag it showed.
        /// </summary>
        private static string UserTag(MainFrame oMain, string sText)
        {
            Form oWnd = Find("ActualOrders");
            GridControl oWO = (GridControl)Field(oWnd, "PRI_oGdWO");
            Form oTag = Find("ModifyOrderExtra");
            if (sText == null)
            {
                // the item works on the grid that has the focus (it comes back from X a while later)
                oWO.CurrentCell = oWO.DataRows[0].Cells[0];
                if (!oWO.Focused)
                {
                    oWO.Focus();
                    return null;
                }
                oMain.BeginInvoke(new Action(() => Call(oWnd, "MnuModifyExtraClick", oWnd, EventArgs.Empty)));
                return string.Empty;
            }
            if (oTag == null)
                return null;
            TextBox oText = (TextBox)Field(oTag, "PRI_oTxtUserTag");
            string sOld = oText.Text;
            oText.Text = sText;
            oMain.BeginInvoke(new Action(() => Call(oTag, "BnOKClick", oTag, EventArgs.Empty)));
            return sOld;
        }

        /// <summary>
        /// Unticks the column in the grid's Add/Remove Columns window and presses OK; clones the
        /// window (its Clone Window item, in a tab container the container's Clone tab).
        /// </summary>
        private static string Hide(string sForm, string sGrid, string sField)
        {
            Form oWnd = Find(sForm);
            if (oWnd == null)
                return null;
            GridEx oWO = (GridEx)Field(oWnd, sGrid);
            string sOld = oWO.Columns[sField].Visible.ToString();
            Call(oWO, "MnuAddRemoveColumns", oWO, EventArgs.Empty);
            Form oSettings = Find("GridColumnSettings");
            ListView oList = (ListView)Field(oSettings, "PRI_oLvColList");
            oList.Items.Cast<ListViewItem>().First(i => Equals(i.Tag, oWO.Columns[sField].Index)).Checked = false;
            Call(oSettings, "BnOkClick", oSettings, EventArgs.Empty);
            sOld += " " + oWO.Columns[sField].Visible;
            TabContainer oTabs = ((SavableForm)oWnd).ContainerForm;
            if (oTabs == null)
                typeof(SavableForm).GetMethod("MnuCloneWindowClick", ALL).Invoke(oWnd, new object[] { oWnd, EventArgs.Empty });
            else
            {
                Call(oTabs, "PnlTabMouseDown", oTabs, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Call(oTabs, "MnuDuplicateClick", oTabs, EventArgs.Empty);
            }
            Form oNew = Application.OpenForms.Cast<Form>().Last(f => f.GetType() == oWnd.GetType());
            return oNew == oWnd ? "not cloned" : sOld + " " + ((GridEx)Field(oNew, sGrid)).Columns[sField].Visible;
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
                        + (oBox == null ? "" : " box " + ((string)oBox.GetType().GetField("msgbox_text", ALL).GetValue(oBox)).Replace("\n", " / "));
                case "rows":
                    Form oForm = Find(sArgs[1]);
                    GridControl oGrid = oForm == null ? null : (GridControl)Field(oForm, sArgs[2]);
                    string sRows = oGrid == null || oGrid.DataRows.Count == 0 ? null : Rows(oGrid, sArgs[3].Replace('_', ' '));
                    return sArgs.Length > 4 && sRows != sArgs[4] ? null : sRows;
                case "book":
                    SavableForm oBook = (SavableForm)Find("NewNewOrderBook");
                    return oBook == null || Find("TabContainer") == null ? null : oBook.ContainerForm.GetType().Name + " " + oBook.Visible + " " + oBook.TopLevel + " " + (Find("MessageBoxForm") != null);
                case "drip":
                    Form oDrip = Find("DripOrders");
                    if (oDrip == null)
                        typeof(MainFrame).GetMethod("MnuDripOrdersClick", ALL).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    oDrip = Find("DripOrders");
                    Call(oDrip, "BnDripClick", oDrip, EventArgs.Empty);
                    return ((Label)Field(oDrip, "PRI_oLblMessage")).Text;
                case "dripsend":
                    return DripSend(sArgs[1], sArgs[2]);
                case "modify":
                    return Modify(oMain, sArgs.Length > 1);
                case "bracket":
                    return Bracket(oMain, sArgs[1], sArgs.Length > 2 ? sArgs[2] : null);
                case "brackets":
                    return AppMain.PUB_oBracketTemplates.Count == 0 ? null : string.Join(",", AppMain.PUB_oBracketTemplates.Keys.Cast<string>()
                        .Select(k => k + " " + string.Join("/", ((System.Collections.SortedList)AppMain.PUB_oBracketTemplates[k]).Values.Cast<BracketData>().Select(d => d[BracketPos.TargetTks] + "-" + d[BracketPos.StopTks]))));
                case "drips":
                    string sDrips = string.Join(",", DripOrder.PUB_oDripOrders.Values.Select(d => d[DripDataPos.Status]));
                    return sDrips.Contains(sArgs[1]) ? sDrips : null;
                case "orders":
                    return AppMain.PUB_oOrderStore.GetCount() < int.Parse(sArgs[1]) ? null : AppMain.PUB_oOrderStore.GetCount().ToString();
                case "accounts":
                    return Accounts(sArgs.Length > 1 ? "Filtered" : " ALL", sArgs.Length > 1 ? sArgs[1] : null);
                case "history":
                    return History();
                case "detail":
                    Form oSearch = Find(sArgs.Length > 1 ? sArgs[1] : "AOOH");
                    GridControl oCompleted = (GridControl)Field(oSearch, sArgs.Length > 1 ? sArgs[2] : "PRI_oGdCO");
                    if (oCompleted.DataRows.Count == 0)
                        return null;
                    Call(oSearch, "oCell_MouseDown", oCompleted.DataRows[0].Cells[0], new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                    return Find("OrderHistory").Text;
                case "usertag":
                    return UserTag(oMain, sArgs.Length > 1 ? sArgs[1] : null);
                case "oco":
                    Form oOrders = Find("ActualOrders");
                    GridControl oWorking = (GridControl)Field(oOrders, "PRI_oGdWO");
                    oWorking.SelectedRows.Clear();
                    foreach (Xceed.Grid.DataRow r in oWorking.DataRows)
                        oWorking.SelectedRows.Add(r);
                    SettingsProbes.Prefer(oMain, "PRI_oChkConfirmOrder", false);
                    oMain.BeginInvoke(new Action(() => Call(oOrders, "MnuCreateOCOClick", oOrders, EventArgs.Empty)));
                    return oWorking.SelectedRows.Count.ToString();
                case "domoco":
                    Form oOcoBook = Find("NewNewOrderBook");
                    ComboBox oOcoAccounts = (ComboBox)Field(oOcoBook, "PRI_oCbAccounts");
                    Pick(oOcoAccounts, oOcoAccounts.Items[0]);
                    ((Numeric)Field(oOcoBook, "PRI_oNuQty")).Value = 1;
                    Call(oOcoBook, "BnOCOClick", oOcoBook, EventArgs.Empty);
                    return Field(oOcoBook, "PRI_bOCO").ToString();
                case "domsubmit":
                    Form oSubmit = Find("NewNewOrderBook");
                    oMain.BeginInvoke(new Action(() => Call(oSubmit, "BnSubmitOCOClick", oSubmit, EventArgs.Empty)));
                    return string.Empty;
                case "dombracket":
                    Form oDom = Find("NewNewOrderBook");
                    Pick((ComboBox)Field(oDom, "PRI_oCbBracket"), sArgs[1]);
                    Call(oDom, "BnBracketClick", oDom, EventArgs.Empty);
                    return Field(oDom, "PRI_bBracket").ToString();
                case "domclick":
                    return DomClick(sArgs[1], sArgs[2]);
                case "domorders":
                    GridControl oLadder = (GridControl)Field(Find("NewNewOrderBook"), "PRI_oGrid");
                    string sOrders = string.Join("|", oLadder.DataRows.Cast<Xceed.Grid.DataRow>().Where(r => !string.IsNullOrEmpty(r.Cells["Orders"].Value as string)).Select(r => r.Cells["Price"].Value + " " + r.Cells["Orders"].Value));
                    return sOrders.Length == 0 || (sArgs.Length > 1 && sOrders != sArgs[1].Replace('_', ' ')) ? null : sOrders;
                case "domcol":
                    GridControl oCols = (GridControl)Field(Find("NewNewOrderBook"), "PRI_oGrid");
                    string sCells = string.Join("|", oCols.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells[sArgs[1].Replace('_', ' ')])
                        .Where(c => !string.IsNullOrEmpty(c.Value as string) || c.Tag is long).Select(c => c.ParentRow.Cells["Price"].Value + " " + (c.Tag is long ? c.Tag : c.Value)));
                    return sCells.Length == 0 || (sArgs.Length > 2 && sCells != sArgs[2].Replace('_', ' ')) ? null : sCells;
                case "domprofile":
                    Form oMp = Find("NewNewOrderBook");
                    if (!(bool)Field(oMp, "PRI_bMP"))
                    {
                        // the analytics window (its label), its time filter box, then a click away closes it
                        ToolStripDropDown oAnalytics = (ToolStripDropDown)Field(oMp, "PRI_oStatisticsDp");
                        Call(oMp, "LblStatisticsMouseUp", oMp, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        Click((CheckBox)Field(Field(Field(oMp, "PRI_oAnalytics"), "PRI_oTmFilter"), "PRI_oChkFilter"));
                        oAnalytics.Close();
                    }
                    string sProfile = string.Join("|", ((GridControl)Field(oMp, "PRI_oGrid")).DataRows.Cast<Xceed.Grid.DataRow>().Where(r => r.Cells["Market Profile"].Tag != null)
                        .Select(r => r.Cells["Price"].Value + " " + Field(r.Cells["Market Profile"].Tag, "dVol")));
                    return sProfile.Length == 0 ? null : sProfile;
                case "domdrag":
                    return DomDrag(sArgs[1], sArgs[2]);
                case "hide":
                    return Hide(sArgs[1], sArgs[2], sArgs[3].Replace('_', ' '));
                case "dom":
                    return Dom(sArgs[1]);
                case "domnew":
                    return Dom(null);
            }
            return "unknown probe";
        }
    }
}
