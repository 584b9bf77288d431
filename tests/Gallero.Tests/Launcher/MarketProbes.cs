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
    ///   qb:N:CONTRACT            - types CONTRACT into Quote Board row N (opens the board first)
    ///   tag:N                    - the row's tag (its token, or the board's refusal) once set
    ///   row:N:FIELD,...          - the row's tag and FIELD cells once all are filled
    ///   moved:N:FIELD,...        - the same once they differ from what row: answered
    ///   th:CONTRACT              - enters CONTRACT in Trade History (opens it first)
    ///   live                     - ticks Trade History's Live box
    ///   trades:N                 - Trade History's row count and first trade once it has N rows
    ///   reopen                   - clones the Quote Board from its Clone Window item (the clone is built
    ///                              from the data the board saves), then closes the board
    ///   opt:EXCHANGE             - opens Future Options from its menu, picks EXCHANGE when the board
    ///                              has not picked one; answers the exchange
    ///   optprod:PRODUCT          - picks the board's product once listed
    ///   optexp                   - picks the first expiry tab once listed, answers its text
    ///   chain:FIELD,...          - the board's rows' FIELD cells once all are filled
    ///   idx:INDEX:TRADABLE       - opens Indexes from the menu, types the index and tradable
    ///                              contracts; answers their descriptions, the trades at the bid,
    ///                              inside and at the offer and the arbitrage bars, once all are shown
    ///   dash:ACCOUNT:FIELD,...   - opens the IB dashboard from its menu, double clicks the account's row
    ///                              (opening its Symbol Dash); answers the Symbol Dash rows' FIELD cells once listed
    ///   fmt:CONTRACT:PRICE,...   - once the contract's tick table has arrived, the prices in the
    ///                              contract's tick format
    ///   cmd                      - opens Compare Market Data from the menu; answers whether its zombo
    ///                              hub started and takes a connection on port 3114
    ///   join                     - a second Compare Market Data joins the hub on port 3114 as a later
    ///                              process's does (a ZomboCom named by its pid asking get_symbols);
    ///                              answers the first request the hub sends it (request symbol exchange,
    ///                              whether it names the hub's pid) and whether the hub listed its pid
    ///   sched                    - opens the Trading Schedule of Quote Board row 0 from the board's menu;
    ///                              answers its title and rows (trade date, market mode), newest first
    ///   search:TEXT              - opens Search Symbol from the menu and searches TEXT; answers its
    ///                              status and results (symbol exchange description) once it has found
    ///   store                    - the contracts in the program's market data store
    ///   subs                     - the symbols the program holds market data watches for
    ///   bmkey                    - grants Bookmap's key (TestBookmapKey)
    ///   of:N                     - runs the Quote Board's Order Flow item on row N (answering its error boxes
    ///                              OK); answers "refused", the boxes' first lines and the window's status once its
    ///                              client failed, or "ready", whether the client is ready and the plug-in host's
    ///                              logged-in plug-ins' watches (see Plugins), then any boxes shown, once the
    ///                              window's chart is embedded and loaded
    ///   ofclose                  - closes the Order Flow window; answers the plug-in watches once they changed
    /// </summary>
    public static class MarketProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static string PRI_sFound, PRI_sSeen, PRI_sBox;
        private static Joiner PRI_oJoiner;

        private class Joiner : zombo.ZomboCb
        {
            public string Seen;

            public void call(string sDv, com.prideren.omne.om.OMNM oNm)
            {
                if (Seen == null)
                    Seen = oNm.OMgetDataString(0, 0) + " " + oNm.OMgetDataString(10100, 0) + " " + oNm.OMgetDataString(10101, 0) + " " + (oNm.OMgetDataString(31002, 0) == System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            }

            public void call(string sDv, byte[] ayArr) { }
        }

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
                        oFinder.OnSymbolSearch += (sToken, oContext) => PRI_sFound = Text(sToken ?? "null");
                        oFinder.FindSymbol(sArgs[1], sArgs[2], null, false, false);
                    }
                    return null;
                case "qb":
                    if (Find<QuoteBoard>() == null)
                        Call(oMain, "MnuQuoteBoardClick", null, EventArgs.Empty);
                    return Enter(Find<QuoteBoard>(), int.Parse(sArgs[1]), string.Join(":", sArgs.Skip(2)));
                case "tag":
                    return Text((string)Row(sArgs[1]).Tag);
                case "row":
                case "moved":
                    CellRow oRow = Row(sArgs[1]);
                    string sCells = Text((string)oRow.Tag) + " " + string.Join(" ", sArgs[2].Split(',').Select(f => oRow.Cells[f].Value));
                    if (sArgs[2].Split(',').Any(f => string.IsNullOrEmpty(Convert.ToString(oRow.Cells[f].Value))))
                        return null;
                    if (sArgs[0] == "row")
                        return PRI_sSeen = sCells;
                    return sCells == PRI_sSeen ? null : sCells;
                case "th":
                    if (Find<TradeHistory>() == null)
                        Call(oMain, "MnuTradeHistoryClick", null, EventArgs.Empty);
                    ((TextBox)Field(Find<TradeHistory>(), "PRI_oTxtSymbol")).Text = string.Join(":", sArgs.Skip(1));
                    Call(Find<TradeHistory>(), "TxtSymbolKeyDown", null, new KeyEventArgs(Keys.Return));
                    return string.Empty;
                case "live":
                    ((CheckBox)Field(Find<TradeHistory>(), "PRI_oChkLive")).Checked = true;
                    return string.Empty;
                case "trades":
                    GridControl oTrades = (GridControl)Field(Find<TradeHistory>(), "PRI_oGrid");
                    if (oTrades.DataRows.Count < int.Parse(sArgs[1]))
                        return null;
                    return oTrades.DataRows.Count + " " + oTrades.DataRows[0].Cells["Trade Price"].Value + " " + oTrades.DataRows[0].Cells["Trade Size"].Value;
                case "reopen":
                    QuoteBoard oOld = Find<QuoteBoard>();
                    ((MenuItem)typeof(SavableForm).GetField("PRI_oMnuCloneWindow", ALL).GetValue(oOld)).PerformClick();
                    oOld.Close();
                    return string.Empty;
                case "opt":
                    if (Find<OptionsBoard>() == null)
                        Call(oMain, "MnuOptionsBoardClick", null, EventArgs.Empty);
                    ComboBox oExchanges = (ComboBox)Field(Find<OptionsBoard>(), "PRI_oCbExchange");
                    // with several exchanges listing options the user picks one
                    if (oExchanges.Text.Length == 0 && oExchanges.Items.Contains(sArgs[1]))
                        OrderProbes.Pick(oExchanges, sArgs[1]);
                    return oExchanges.Text.Length == 0 ? null : oExchanges.Text;
                case "optprod":
                    ComboBoxInc oProducts = (ComboBoxInc)Field(Find<OptionsBoard>(), "PRI_oCbProduct");
                    if (oProducts.Items.Count == 0)
                        return null;
                    OrderProbes.Pick(oProducts, oProducts.Items.Cast<ItemObject>().FirstOrDefault(i => i.Key == sArgs[1]));
                    return oProducts.SelectedKey;
                case "optexp":
                    TabControl oExpiries = (TabControl)Field(Find<OptionsBoard>(), "PRI_oTbExpiry");
                    if (oExpiries.TabPages.Count == 0)
                        return null;
                    oExpiries.SelectedIndex = 0;
                    return oExpiries.TabPages[0].Text;
                case "chain":
                    GridControl oChain = (GridControl)Field(Find<OptionsBoard>(), "PRI_oGdOptions");
                    if (oChain.DataRows.Count == 0)
                        return null;
                    string[] sCols = sArgs[1].Split(',');
                    if (oChain.DataRows.Cast<Xceed.Grid.DataRow>().Any(r => sCols.Any(f => string.IsNullOrEmpty(Convert.ToString(r.Cells[f].Value)))))
                        return null;
                    return string.Join(" / ", oChain.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => string.Join(" ", sCols.Select(f => r.Cells[f].Value))));
                case "idx":
                    {
                        if (Find<Indexes>() == null)
                        {
                            Call(oMain, "MnuIndexesClick", null, EventArgs.Empty);
                            Type((Control)Field(Find<Indexes>(), "PRI_oTxtSymbol"), sArgs[1]);
                            Type((Control)Field(Find<Indexes>(), "PRI_oTxtSymbol2"), sArgs[2]);
                        }
                        Cig oPlot = (Cig)Field(Find<Indexes>(), "PRI_oPlot");
                        BarChart oBars = (BarChart)Field(Find<Indexes>(), "PRI_oBarChart");
                        if (oPlot.PRI_s1 == null || oBars.Bars.All(b => b.Value == 0))
                            return null;
                        return ((Label)Field(Find<Indexes>(), "PRI_oLblDesc")).Text + "|" + ((Label)Field(Find<Indexes>(), "PRI_oLblDesc2")).Text + "|"
                            + string.Join(" ", oPlot.PRI_s1, oPlot.PRI_s2, oPlot.PRI_s3) + "|" + string.Join(" ", oBars.Bars.Select(b => Math.Round(b.Value, 2)));
                    }
                case "dash":
                    {
                        if (Find<IBDash>() == null)
                            Call(oMain, "MnuRMSClick", null, EventArgs.Empty);
                        if (Find<SymbolDash>() == null)
                        {
                            // a double click on the account's row, as the dashboard's first click selects it
                            GridControl oAccounts = (GridControl)Field(Find<IBDash>(), "PRI_oGrid");
                            Xceed.Grid.DataRow oAccRow = oAccounts.DataRows.Cast<Xceed.Grid.DataRow>().FirstOrDefault(r => sArgs[1].Equals(r.Cells["Account"].Value));
                            if (oAccRow == null)
                                return null;
                            oAccounts.SelectedRows.Clear();
                            oAccounts.SelectedRows.Add(oAccRow);
                            typeof(Cell).GetMethod("RaiseMouseDown", ALL).Invoke(oAccRow.Cells["Account"], new object[] { new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0) });
                        }
                        GridControl oDash = (GridControl)Field(Find<SymbolDash>(), "PRI_oGrid");
                        if (oDash.DataRows.Count == 0)
                            return null;
                        return string.Join(" / ", oDash.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => string.Join(" ", sArgs[2].Split(',').Select(f => r.Cells[f].Value))));
                    }
                case "fmt":
                    {
                        MarketRecord oRec;
                        string[] sParts = MainFrame.Split(sArgs[1]);
                        string sToken = AppMain.generateToken(sParts[1], sParts[0]);
                        if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec) || !CalTick.PUB_oTickInc.ContainsKey(oRec.Get(MarketDataPositions.TICK_TYPE)))
                            return null;
                        return string.Join(" ", sArgs[2].Split(',').Select(p => CalTick.GetInTickFormat(sToken, p)));
                    }
                case "cmd":
                    Call(oMain, "MnuCompareMDClick", null, EventArgs.Empty);
                    using (System.Net.Sockets.TcpClient oClient = new System.Net.Sockets.TcpClient())
                    {
                        oClient.Connect("127.0.0.1", 3114);
                        return (typeof(CompareMD).GetField("PRI_oZHub", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null) + " " + oClient.Connected;
                    }
                case "join":
                    if (PRI_oJoiner == null)
                    {
                        PRI_oJoiner = new Joiner();
                        zombo.ZomboCom oCom = new zombo.ZomboCom(System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), "4242", 3114, PRI_oJoiner);
                        com.prideren.omne.om.OMNM oRq = new com.prideren.omne.om.OMNM();
                        oRq.OMaddData(31002, "4242");
                        oRq.OMaddData(0, "get_symbols");
                        oCom.send(oRq);
                        return null;
                    }
                    return PRI_oJoiner.Seen == null ? null : PRI_oJoiner.Seen + " " + ((System.Collections.IDictionary)typeof(CompareMD).GetField("PRI_oPids", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Contains(4242);
                case "sched":
                    if (Find<TradingSchedule>() == null)
                    {
                        ((GridControl)Field(Find<QuoteBoard>(), "PRI_oGrid")).CurrentRow = Row("0");
                        Call(Find<QuoteBoard>(), "MnuTradingSchClick", null, EventArgs.Empty);
                    }
                    GridControl oSched = (GridControl)Field(Find<TradingSchedule>(), "PRI_oGrid");
                    return oSched.DataRows.Count == 0 ? null : Find<TradingSchedule>().Text + "|" + string.Join(",",
                        oSched.GetSortedDataRows(true).Cast<Xceed.Grid.DataRow>().Select(r => r.Cells["Trade Date"].Value + " " + r.Cells["Market Mode"].Value));
                case "search":
                    if (Find<AddContract>() == null)
                    {
                        Call(oMain, "MnuAddSymbolClick", null, EventArgs.Empty);
                        ((TextBox)Field(Find<AddContract>(), "PRI_oTxtSearch")).Text = sArgs[1];
                        Call(Find<AddContract>(), "Search");
                    }
                    string sStatus = ((Label)Field(Find<AddContract>(), "PRI_oLblStatus")).Text;
                    return !sStatus.EndsWith("found.") ? null : sStatus + "|" + string.Join(",",
                        ((ListView)Field(Find<AddContract>(), "PRI_oLvResults")).Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
                case "store":
                    return string.Join(",", AppMain.PUB_oMarketStore.GetKeys().Select(Text).OrderBy(k => k));
                case "subs":
                    return string.Join(",", AppMain.PUB_oSubs.Keys.OrderBy(k => k));
                case "bmkey":
                    TestBookmapKey.Grant();
                    return string.Empty;
                case "of":
                    {
                        if (PRI_sBox == null)
                        {
                            PRI_sBox = string.Empty;
                            ((GridControl)Field(Find<QuoteBoard>(), "PRI_oGrid")).CurrentRow = Row(sArgs[1]);
                            oMain.BeginInvoke(new Action(() => Call(Find<QuoteBoard>(), "MnuOrderFlowClick", null, EventArgs.Empty)));
                            return null;
                        }
                        // an error box is answered OK, as the user does; its first line is kept
                        Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        if (oBox != null)
                        {
                            PRI_sBox += ((string)oBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oBox)).Split('\n')[0] + " / ";
                            oBox.Close();
                        }
                        OrderFlow oFlow = Find<OrderFlow>();
                        if (oFlow == null)
                            return null;
                        if (OrderFlow.PRI_oBMClient.PRI_dPercent == -1)
                            return "refused " + PRI_sBox + ((Label)Field(oFlow, "PRI_oLblOF")).Text.Trim();
                        if (!(bool)Field(oFlow, "PRI_bEmbedOn") || (double)Field(oFlow, "dCurrBMPc") != 100)
                            return null;
                        return "ready " + OrderFlow.PRI_oBMClient.PRI_bReady + " " + (PRI_sSeen = Plugins()) + (PRI_sBox.Length > 0 ? " after " + PRI_sBox : "");
                    }
                case "ofclose":
                    Find<OrderFlow>()?.Close();
                    return Plugins() == PRI_sSeen ? null : Plugins();
            }
            return "unknown probe";
        }

        /// <summary>
        /// The market plug-in host's logged-in plug-ins, each as "watching" and the fields of its watches.
        /// </summary>
        private static string Plugins()
        {
            object oHost = typeof(OmneConnDetails).GetField("PRI_oMktPlugin", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return string.Join(",", ((System.Collections.IList)Field(oHost, "_oConns")).Cast<object>().SelectMany(c => ((System.Collections.IDictionary)Field(c, "_oDevices")).Values.Cast<object>())
                .Where(d => (bool)Field(d, "_bPermitted")).Select(d => "watching " + string.Join("+", ((System.Collections.IList)Field(d, "_oSubs")).Cast<object>()
                    .Select(w => string.Join(" ", ((com.prideren.omne.om.OMField[])Field(w, "_oFldArr")).Select(f => f.OMgetDataString()))))));
        }

        /// <summary>
        /// A token as "exchange/symbol" (the program joins them with a control character).
        /// </summary>
        private static string Text(string sToken)
        {
            return AppMain.getTextFromToken(sToken) == null ? sToken : string.Join("/", AppMain.getTextFromToken(sToken));
        }

        /// <summary>
        /// Types the text into the box and presses Return (its KeyDown handlers).
        /// </summary>
        internal static void Type(Control oBox, string sText)
        {
            oBox.Text = sText;
            typeof(Control).GetMethod("OnKeyDown", ALL).Invoke(oBox, new object[] { new KeyEventArgs(Keys.Return) });
        }

        private static CellRow Row(string sIndex)
        {
            return (CellRow)((GridControl)Field(Find<QuoteBoard>(), "PRI_oGrid")).HeaderRows[int.Parse(sIndex)];
        }

        /// <summary>
        /// Types the text into the Quote Board row's contract cell through the cell's editor (the
        /// board's Insert Row adds the first row, then it keeps an empty last row for a new
        /// contract); answers the board's row count.
        /// </summary>
        private static string Enter(QuoteBoard oBoard, int iRow, string sText)
        {
            GridControl oGrid = (GridControl)Field(oBoard, "PRI_oGrid");
            if (oGrid.HeaderRows.Count <= iRow)
            {
                oGrid.Focus();
                Call(oBoard, "MnuInsertRowClick", null, EventArgs.Empty);
            }
            Cell oCell = Row(iRow.ToString()).Cells["Contract Name"];
            oCell.EnterEdit();
            oCell.CellEditor.SetControlValue(sText, oCell);
            oCell.LeaveEdit(true);
            return oGrid.HeaderRows.Count.ToString();
        }
    }
}
