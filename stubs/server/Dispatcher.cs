// Stands in for the trading back end: answers each request by its name (field 0; the names of
// 007's gallero_enc_page_tbl.tbl and ClientRequests) from the request's fields, the data file,
// the order book and the market.
//
// A reply names its request in 32767 and echoes the request's 32760 values (the last is the key
// the stream engine matches it by). A list answer is one message a record, each with the continue
// flag 46003 "1", then a closing message whose response code 32766 is empty: 003's OMRequest reads
// an empty code as 0 (no error) and 007's doInitialCheck takes a 32766 other than "0" or "7" as the
// end of the answer (-1); the records, without 32766, are data (1). A refusal carries a non-zero
// code and its text in 32766. The login info and heartbeat replies carry the code "0" (data to
// doInitialCheck; the console prints a reply's code message). Updates (orders, fills, positions,
// prices) carry neither 0 nor 32767, so the client's watches match them by their fields.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        public const string END = "";
        public const string REFUSED = "1";
        public const string NODATA = "7";
        public const string SYNTHETIC = "SYNTHETIC";

        private readonly Server PRI_oServer;
        private readonly Dictionary<string, Action<Session, OMNM>> PRI_oHandlers = new Dictionary<string, Action<Session, OMNM>>();
        private readonly Dictionary<string, OMField> PRI_oSettings = new Dictionary<string, OMField>();
        private readonly Dictionary<string, OMNM> PRI_oWindows = new Dictionary<string, OMNM>();
        private readonly Dictionary<string, Dictionary<int, string>> PRI_oRisk = new Dictionary<string, Dictionary<int, string>>();
        private readonly Dictionary<string, Dictionary<string, string>> PRI_oAccepted = new Dictionary<string, Dictionary<string, string>>();
        private readonly SortedDictionary<string, OMNM> PRI_oBrackets = new SortedDictionary<string, OMNM>();
        private readonly SortedDictionary<string, OMNM> PRI_oAllocations = new SortedDictionary<string, OMNM>();
        private readonly Dictionary<string, Drip> PRI_oDrips = new Dictionary<string, Drip>();
        private int PRI_iNextDrip = 1;
        private int PRI_iNextMessage;

        /// <summary>
        /// A drip order: the order it places (its request's fields) with its drip id 57077 and
        /// status 57082, the user it places for, the quantity and orders placed so far.
        /// </summary>
        private class Drip
        {
            public OMNM Fields;
            public User User;
            public Account Account;
            public int Qty, Orders;
            public Timer Timer;
        }

        public Dispatcher(Server oServer)
        {
            PRI_oServer = oServer;

            Add(Login, "client_login");
            Add(LoginInfo, "get_login_info");
            Add(Aggregator, "is_there_an_aggregator");
            Add(GetSettings, "mrv_settings_show_tree_koi");
            Add(SetSettings, "mrv_settings_set_info");
            Add(SaveWindow, "mrv_user_window_settings_set_info_and_publish", "save_ib_window_settings", "save_fcm_window_settings",
                "mrv_user_window_settings_delete", "delete_ib_window_settings", "delete_fcm_window_settings");
            Add(SetRiskManagement, "set_account_risk_management", "set_product_risk_management");
            Add((s, rq) => GetRisk(s, rq, false), "get_account_risk_management");
            Add((s, rq) => GetRisk(s, rq, true), "get_product_risk_management", "get_product_code_rms_settings_all");
            Add(SetRiskManagement, "set_user_account_risk_management", "set_user_product_risk_management", "set_user_auto_liquidate",
                "set_user_auto_liquidate_product", "set_ib_auto_liquidate", "set_ib_auto_liquidate_product");
            Add(GetCriteria, "get_fcm_multiple_liquidation_criteria", "get_ib_multiple_liquidation_criteria", "get_user_multiple_liquidation_criteria");
            Add(SetCriteria, "set_fcm_multiple_liquidation_criteria", "set_ib_multiple_liquidation_criteria", "set_user_multiple_liquidation_criteria");
            Add(CommissionTemplates, "get_commission_templates");
            Add(GetCash, "get_cash_on_hand");
            Add(SetCash, "set_cash_on_hand");
            Add(AdminBroadcast, "admin_broadcast");
            Add(ClearingLimits, "get_clearing_limits", "show_clearing_limits");
            Add(SetSmac, "set_smac_fcm_product", "set_smac_ib_product", "set_smac_account_product");
            Add((s, rq) => SaveBracket(s, rq, PRI_oBrackets), "mrv_bracket_templates_set_info", "mrv_bracket_templates_delete_recursively");
            Add((s, rq) => SaveBracket(s, rq, PRI_oAllocations), "mrv_account_allocation_templates_set_info", "mrv_account_allocation_templates_delete_recursively");
            Add((s, rq) => Brackets(s, rq, PRI_oAllocations), "mrv_account_allocation_templates_show_tree_koi");
            foreach (string[] a in oServer.Data.Allocations)
            {
                Account oAcc = oServer.Data.FindAccount(a[2]);
                string sLevel = new List<string>(PRI_oAllocations.Keys).FindAll(k => k.StartsWith(a[0] + "\n" + a[1] + "\n")).Count.ToString();
                PRI_oAllocations[a[0] + "\n" + a[1] + "\n" + sLevel] = Record("54036", oServer.Data.FindUser(a[0]).Type, "54467", a[1], "54244", sLevel,
                    "54008", oAcc.Id, "54013", oAcc.FcmId, "54014", oAcc.IbId, "12004", a[3]);
            }
            Add(MarginRates, "get_firm_margin_rates");
            Add(SetMarginRates, "set_firm_margin_rates");
            Add(SubmitDrip, "omd_submit_drip_order");
            Add(DripState, "omd_enable_drip_order", "omd_disable_drip_order", "omd_remove_drip_order");
            Add(DripList, "get_drip_orders_account", "get_drip_orders_fcm", "get_drip_orders_ib");
            Add(ModifyDrip, "omd_modify_drip_order");
            Add((s, rq) => Brackets(s, rq, PRI_oBrackets), "mrv_bracket_templates_show_tree_koi");
            Add((sn, rq) => SetAccountValue(sn, rq, 31040), "reset_auto_liquidate_threshold_value");
            Add((sn, rq) => SetAccountValue(sn, rq, 53545), "reset_ib_auto_liquidate_threshold_value");
            Add((sn, rq) => SetAccountValue(sn, rq, 53537), "reset_auto_liquidate_eod_threshold_value");
            Add((sn, rq) => SetAccountValue(sn, rq, 53558), "reset_ib_auto_liquidate_eod_threshold_value");
            Add((sn, rq) => SetAccountValue(sn, rq, 31049), "set_peak_account_balance");
            Add((sn, rq) => SetAccountValue(sn, rq, 53590), "reset_fcm_auto_liquidate_soft_limit_balance");
            Add((sn, rq) => SetAccountValue(sn, rq, 53591), "reset_ib_auto_liquidate_soft_limit_balance");
            Add((sn, rq) => SetAccountValue(sn, rq, 53592), "reset_user_auto_liquidate_soft_limit_balance");
            Add(SetTBill, "set_tbill_balance");
            Add(FcmInfo, "get_fcm_info", "get_fcm");
            Add(IbInfo, "get_broker_info", "get_ib_info", "show_ib_info", "list_ibs", "get_ib");
            Add(Entitlements, "list_exchange_permissions", "list_firm_exchange_permissions");
            Add((s, rq) => Records(s, rq, new List<OMNM> { Record("54013", s.User.FcmId, "53400", PRI_oServer.Data.Entitlements) }), "show_fcm_bd_entitlement_status");
            Add(Routes, "get_exchange_routes");
            Add(Accounts, "list_accounts_fcm", "list_accounts_ib", "list_accounts_for_user", "list_accounts_user", "get_accounts_ib_by_status", "get_accounts_fcm_by_status");
            Add((s, rq) => OrderList(s, rq, false), "show_orders");
            Add(Fills, "show_fills");
            Add(FillHistory, "show_fill_history");
            Add(PerformanceHistory, "show_performance_history");
            Add(OrderHistoryDates, "show_order_history_dates");
            Add(OrderHistorySummary, "show_order_history_summary");
            Add(Positions, "show_positions");
            Add(PlaceOrder, "place_order", "submit_bracket_order");
            Add(ModifyOrder, "modify_order");
            Add(LinkOrders, "om_process_link_orders");
            Add((s, rq) => SubmitList(s, rq, true), "submit_oco_order");
            Add((s, rq) => SubmitList(s, rq, false), "om_process_submit_order_list");
            Add(OrderHistoryDetail, "show_order_history_detail", "show_order_history");
            Add(PullOrder, "pull_order", "manual_cancel");
            Add(PullAllOrders, "pull_all_orders");
            Add(ExitPositions, "exit_position", "exit_positions");
            Add(Products, "mrv_products_show_tree_all");
            Add(Image, "image_request");
            Add((s, rq) => Subscribe(s, rq, true), "subscribe");
            Add((s, rq) => Subscribe(s, rq, false), "unsubscribe");
            Add(TradeList, "roth_trade", "get_single_ticks");
            Add(OrderBook, "get_order_book");
            Add(OptionKeys, "mrv_option_expiration_date");
            Add(OptionChain, "mrv_option_expiration_date_show_tree_koi");
            Add(Bars, "get_time_bars", "get_sec_bars", "get_daily_bars", "get_weekly_bars", "get_aggregated_time_bars", "get_aggregated_sec_bars");
            AddBarHandlers();
            Add((s, rq) => AgreementList(s, rq, false), "list_unaccepted_agreements");
            Add((s, rq) => AgreementList(s, rq, true), "list_accepted_agreements");
            Add(AgreementText, "mrv_agreement");
            Add(NoTradeList, "get_no_trade_fcm", "get_no_trade_ib", "get_no_trade_account");
            Add(SetNoTrade, "set_no_trade_fcm", "set_no_trade_ib", "set_no_trade_account");
            Add(EasyToBorrowList, "get_easy_to_borrow_list");
            Add(SetEasyToBorrow, "update_easy_to_borrow_list");
            Add(Accept, "accept_agreement");
            Add(Heartbeat, "are_you_there");
            Add((s, rq) => Records(s, rq, new[] { Record("53628", PRI_oServer.Data.CopySystem) }), "get_order_copy_system");
            Add((s, rq) => Records(s, rq, PRI_oServer.Copier.Links(rq.OMgetDataString(58203, 0))), "get_order_copy_accounts");
            Add(CopyChange, "omd_set_order_copy_leader_account", "omd_set_order_copy_follower_account", "omd_enable_order_copy_leader_account",
                "omd_disable_order_copy_leader_account", "omd_enable_order_copy_follower_account", "omd_disable_order_copy_follower_account",
                "omd_remove_order_copy_leader_account", "omd_remove_order_copy_follower_account");
            Add(Underlying, "mrv_underlying_wpc", "mrv_underlying");
            Add(OptionImage, "ouxs_wpc", "ouxs");
            Add(CreateSpread, "om_process_create_user_defined_spread");
            Add(BinaryKeys, "mrv_binary_contract");
            Add(BinaryChain, "mrv_binary_contract_show_tree_koi");
            Add((s, rq) => Legs(s, rq, Find(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0), null)), "mrv_strategy_show_tree_koi");
            Add(Synthetic, "mrv_synthetic_set_info");
            Add((s, rq) => Legs(s, rq, Find(null, rq.OMgetDataString(54300, 0), SYNTHETIC)), "mrv_synthetic_show_tree_koi");
            Add(TickTable, "tick_table_request");
            Add((s, rq) => BracketLevels(s, rq, false), "show_brackets");
            Add((s, rq) => BracketLevels(s, rq, true), "show_bracket_stops");
            Add((s, rq) => MoveBracket(s, rq, 54456), "update_target_bracket_level");
            Add((s, rq) => MoveBracket(s, rq, 54458), "update_stop_bracket_level");
            Add(VolumeAtPrice, "get_volume_at_price");
            Add(MinBars, "get_min_bars");
            Add(QueueInfo, "get_position_in_queue_info");
            Add(SearchSymbols, "mrv_search_symbol_by_description");
            Add(RefData, "mrv_refdata");
            Add(TradingSchedule, "mrv_mtsmm_show_tree_koi");
            Add(AccountIds, "omd_get_acct_ids");
            Add(AccountInfo, "get_account_info");
            Add(ChangePassword, "change_password");
            Add(SetUserStatus, "set_user_status");
            Add(ForceLogOff, "force_log_off_user");
            Add(SetAutoLiquidateUser, "set_fcm_autoliquidate_user", "set_ib_autoliquidate_user");
            Add((s, rq) => SetLiqOnly(s, rq, 53076), "set_liq_only");
            Add((s, rq) => SetLiqOnly(s, rq, 53557), "set_ib_liq_only");
            Add((s, rq) => SetLiqOnly(s, rq, 53536), "set_user_liq_only");
            Add(EditSod, "edit_sod");
            Add(ReadPnl, "ojr_read_pnl");
            AddIndicators();
        }

        private void Add(Action<Session, OMNM> oHandler, params string[] asNames)
        {
            foreach (string sName in asNames)
            {
                PRI_oHandlers[sName] = oHandler;
            }
        }

        public void Handle(Session oSession, OMNM oRq)
        {
            string sName = oRq.OMgetDataString(0, 0);
            Action<Session, OMNM> oHandler;

            if (sName == null)
            {
                return;
            }
            if (PRI_oHandlers.TryGetValue(sName, out oHandler))
            {
                if (oSession.User == null && sName != "client_login" && sName != "are_you_there")
                {
                    if (oRq.OMgetFieldCount(OMFieldIds.MNM_USER_MSG) > 0)
                    {
                        Refuse(oSession, oRq, "Not logged in");
                    }
                    return;
                }
                PRI_oServer.Log(oSession.Link + ": " + sName);
                oHandler(oSession, oRq);
            }
            else if (oRq.OMgetFieldCount(OMFieldIds.MNM_USER_MSG) > 0)
            {
                // a request it keeps nothing for: an empty answer (an unkeyed one, such as the
                // device information a client device sends on open, gets none)
                PRI_oServer.Log(oSession.Link + ": " + sName + " (empty answer)");
                End(oSession, oRq);
            }
        }

        /// <summary>
        /// The option exchanges (10101) of an underlying (1026), or with 10101 its expiries (67), a record each.
        /// </summary>
        private void Underlying(Session s, OMNM rq)
        {
            string sExch = rq.OMgetDataString(10101, 0);
            List<OMNM> oRecs = new List<OMNM>();
            HashSet<string> oSeen = new HashSet<string>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                if (o.Underlying == rq.OMgetDataString(1026, 0) && (String.IsNullOrEmpty(sExch) ? oSeen.Add(o.Exchange) : o.Exchange == sExch && oSeen.Add(o.Expiry)))
                {
                    oRecs.Add(Record("1026", o.Underlying, "10101", o.Exchange, "67", String.IsNullOrEmpty(sExch) ? null : o.Expiry));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The bands of tick table 54167, a record each: price from (54168) and to (54169), their
        /// operators (54170, 54171) and the tick increment (54387).
        /// </summary>
        private void TickTable(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            List<string[]> oBands;
            if (PRI_oServer.Data.TickTables.TryGetValue(rq.OMgetDataString(54167, 0) ?? "", out oBands))
            {
                foreach (string[] a in oBands)
                {
                    oRecs.Add(Record("54167", rq.OMgetDataString(54167, 0), "54168", a[0], "54170", a[1], "54169", a[2], "54171", a[3], "54387", a[4]));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The image of the options of an underlying (1026), on an exchange (10101) and expiry (67) when given, a record each.
        /// </summary>
        private void OptionImage(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                if (o.Underlying != null && o.Underlying == rq.OMgetDataString(1026, 0) && (rq.OMgetFieldCount(10101) == 0 || o.Exchange == rq.OMgetDataString(10101, 0))
                    && (rq.OMgetFieldCount(67) == 0 || o.Expiry == rq.OMgetDataString(67, 0)))
                {
                    lock (PRI_oServer.Market)
                    {
                        oRecs.Add(PRI_oServer.Market.Fields(PRI_oServer.Market.Get(o)));
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// A user defined spread of the legs 54326 on exchange 12021 with their signed ratios 54156:
        /// the symbol (10100) of the spread of these legs, kept as a symbol priced from its legs when
        /// there is none; one of the legs with their sides the other way round comes with a text (20008).
        /// </summary>
        private void CreateSpread(Session s, OMNM rq)
        {
            string sExch = rq.OMgetDataString(12021, 0);
            List<string[]> oLegs = new List<string[]>();
            SortedSet<string> oKey = new SortedSet<string>(), oReverse = new SortedSet<string>();
            for (int i = 0; i < rq.OMgetFieldCount(54326); i++)
            {
                Symbol oLeg = PRI_oServer.Data.FindSymbol(sExch, rq.OMgetDataString(54326, i));
                double dRatio = Market.Parse(rq.OMgetDataString(54156, i));
                if (oLeg == null)
                {
                    Refuse(s, rq, "Unknown leg " + rq.OMgetDataString(54326, i));
                    return;
                }
                oLegs.Add(new[] { sExch, oLeg.Name, dRatio.ToString(System.Globalization.CultureInfo.InvariantCulture) });
                oKey.Add(oLeg.Name + " " + dRatio);
                oReverse.Add(oLeg.Name + " " + -dRatio);
            }
            Symbol oSym;
            bool bReverse = false;
            lock (PRI_oServer.Data.Symbols)
            {
                oSym = PRI_oServer.Data.Symbols.Find(x => x.Legs != null && x.Exchange == sExch && (oKey.SetEquals(x.Legs.ConvertAll(a => a[1] + " " + Market.Parse(a[2])))
                    || (bReverse = oReverse.SetEquals(x.Legs.ConvertAll(a => a[1] + " " + Market.Parse(a[2]))))));
                if (oSym == null && oLegs.Count > 0)
                {
                    Symbol oFirst = PRI_oServer.Data.FindSymbol(sExch, oLegs[0][1]);
                    Symbol oUnder = PRI_oServer.Data.Symbols.Find(x => x.Name == oFirst.Underlying);
                    oSym = new Symbol { Exchange = sExch, Name = (oFirst.Underlying ?? oFirst.Name) + "-UDS" + (PRI_oServer.Data.Symbols.FindAll(x => x.Legs != null).Count + 1),
                        Product = oFirst.Product, Description = "User defined spread " + String.Join(" ", oKey), TickSize = oFirst.TickSize, PointValue = oFirst.PointValue,
                        Type = oUnder != null && oUnder.Type == "equity" ? "EQUITY STRATEGY" : "FUTURE STRATEGY", Legs = oLegs };
                    PRI_oServer.Market.Add(oSym);
                    PRI_oServer.Data.Symbols.Add(oSym);
                }
            }
            if (oSym == null)
            {
                Refuse(s, rq, "No legs");
                return;
            }
            OMNM oNm = Reply(rq);
            oNm.OMaddData(10100, oSym.Name);
            oNm.OMaddData(10101, oSym.Exchange);
            if (bReverse)
            {
                oNm.OMaddData(OMFieldIds.MNM_TEXT, "A spread of these legs exists");
            }
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, END);
            s.Send(oNm);
        }

        /// <summary>
        /// The exchanges (10101) that list binary contracts, an exchange's products (749), a
        /// product's contract types (54827), a type's periods (54813) or a period's expiries (54373,
        /// seconds since 1970), as many values in one record with the keys given.
        /// </summary>
        private void BinaryKeys(Session s, OMNM rq)
        {
            int[] aKeys = { 10101, 749, 54827, 54813, 54373 };
            int iLevel = 0;
            while (iLevel < 4 && rq.OMgetFieldCount(aKeys[iLevel]) > 0)
            {
                iLevel++;
            }
            SortedSet<string> oValues = new SortedSet<string>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                string[] aValues = o.Binary == null ? null : new[] { o.Exchange, o.Product, o.Binary[3], o.Binary[4], Expiry(o.Binary[1]) };
                if (aValues != null && Array.TrueForAll(new[] { 0, 1, 2, 3 }, i => i >= iLevel || aValues[i] == rq.OMgetDataString(aKeys[i], 0)))
                {
                    oValues.Add(aValues[iLevel]);
                }
            }
            OMNM oRec = new OMNM();
            for (int i = 0; i < iLevel; i++)
            {
                oRec.OMaddData(aKeys[i], rq.OMgetDataString(aKeys[i], 0));
            }
            foreach (string sValue in oValues)
            {
                oRec.OMaddData(aKeys[iLevel], sValue);
            }
            Records(s, rq, oValues.Count == 0 ? new OMNM[0] : new[] { oRec });
        }

        /// <summary>
        /// The binary contracts of an exchange, product, type, period and expiry: symbol 10100,
        /// strike 66, contract type 109, expiry 54373 and underlying 1026 on its exchange 54080.
        /// </summary>
        private void BinaryChain(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                if (o.Binary != null && o.Exchange == rq.OMgetDataString(10101, 0) && o.Product == rq.OMgetDataString(749, 0) && o.Binary[3] == rq.OMgetDataString(54827, 0)
                    && o.Binary[4] == rq.OMgetDataString(54813, 0) && Expiry(o.Binary[1]) == rq.OMgetDataString(54373, 0))
                {
                    Symbol oUnder = PRI_oServer.Data.Symbols.Find(x => x.Name == o.Binary[0]);
                    oRecs.Add(Record("10100", o.Name, "10101", o.Exchange, "66", o.Binary[2], "109", o.Binary[3], "54373", Expiry(o.Binary[1]),
                        "1026", o.Binary[0], "54080", oUnder == null ? null : oUnder.Exchange));
                }
            }
            Records(s, rq, oRecs);
        }

        private static string Expiry(string sDate)
        {
            return Market.Seconds(DateTime.ParseExact(sDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)).ToString();
        }

        /// <summary>
        /// A synthetic symbol 54300: one with legs (54326 on exchange 54546, weight 10027, price
        /// multiplier 54100) is kept on exchange 12000 with description 3, priced from its legs; the
        /// answer is its record.
        /// </summary>
        private void Synthetic(Session s, OMNM rq)
        {
            Symbol oSym = Find(null, rq.OMgetDataString(54300, 0), SYNTHETIC);
            if (rq.OMgetFieldCount(54326) > 0)
            {
                List<string[]> oLegs = new List<string[]>();
                for (int i = 0; i < rq.OMgetFieldCount(54326); i++)
                {
                    Symbol oLeg = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(54546, i), rq.OMgetDataString(54326, i));
                    if (oLeg == null)
                    {
                        Refuse(s, rq, "Unknown leg " + rq.OMgetDataString(54326, i));
                        return;
                    }
                    oLegs.Add(new[] { oLeg.Exchange, oLeg.Name, rq.OMgetDataString(10027, i), rq.OMgetDataString(54100, i) ?? "" });
                }
                lock (PRI_oServer.Data.Symbols)
                {
                    if (oSym == null)
                    {
                        oSym = new Symbol { Name = rq.OMgetDataString(54300, 0), Product = rq.OMgetDataString(54300, 0), Type = SYNTHETIC, TickSize = 0.01, PointValue = 1 };
                        PRI_oServer.Data.Symbols.Add(oSym);
                    }
                    oSym.Exchange = rq.OMgetDataString(12000, 0);
                    oSym.Description = rq.OMgetDataString(3, 0);
                    oSym.Legs = oLegs;
                    PRI_oServer.Market.Add(oSym);
                }
            }
            Records(s, rq, oSym == null ? new OMNM[0] : new[] { Record("54300", oSym.Name, "12000", oSym.Exchange, "3", oSym.Description) });
        }

        /// <summary>
        /// A kept strategy or synthetic of that exchange (any when null), name and type (a strategy when null).
        /// </summary>
        private Symbol Find(string sExch, string sName, string sType)
        {
            lock (PRI_oServer.Data.Symbols)
            {
                return PRI_oServer.Data.Symbols.Find(x => x.Legs != null && (sExch == null || x.Exchange == sExch) && x.Name == sName && (x.Type == SYNTHETIC) == (sType == SYNTHETIC));
            }
        }

        /// <summary>
        /// The legs of a strategy (exchange 10101, symbol 54461, ratio 54156) or synthetic (symbol
        /// 54326, exchange 54546, weight 10027, price multiplier 54100), a record each.
        /// </summary>
        private void Legs(Session s, OMNM rq, Symbol oSym)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (string[] a in oSym == null ? new List<string[]>() : oSym.Legs)
            {
                oRecs.Add(oSym.Type == SYNTHETIC ? Record("54300", oSym.Name, "54326", a[1], "54546", a[0], "10027", a[2], "54100", a[3])
                    : Record("10101", a[0], "54461", a[1], "54156", a[2]));
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// A reply to the request: its name in 32767, its 32760 values echoed.
        /// </summary>
        private static OMNM Reply(OMNM oRq)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE, oRq.OMgetDataString(0, 0));
            oRq.OMcopyField(oNm, OMFieldIds.MNM_USER_MSG);
            return oNm;
        }

        private static void Records(Session oSession, OMNM oRq, IEnumerable<OMNM> oRecords)
        {
            foreach (OMNM oRec in oRecords)
            {
                OMNM oNm = Reply(oRq);
                OMField oFld;
                for (oFld = oRec.OMgetFirstField(); oFld != null; oFld = oRec.OMgetNextField())
                {
                    oNm.OMaddData(oFld);
                }
                oNm.OMaddData(OMFieldIds.MNM_CONTINUE_FLAG, "1");
                oSession.Send(oNm);
            }
            End(oSession, oRq);
        }

        private static void End(Session oSession, OMNM oRq)
        {
            OMNM oNm = Reply(oRq);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, END);
            oSession.Send(oNm);
        }

        private static void Refuse(Session oSession, OMNM oRq, string sText)
        {
            OMNM oNm = Reply(oRq);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, REFUSED);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, sText);
            oSession.Send(oNm);
        }

        internal static OMNM Record(params string[] asIdsAndValues)
        {
            OMNM oNm = new OMNM();
            for (int i = 0; i + 1 < asIdsAndValues.Length; i += 2)
            {
                if (asIdsAndValues[i + 1] != null)
                {
                    oNm.OMaddData(Int32.Parse(asIdsAndValues[i]), asIdsAndValues[i + 1]);
                }
            }
            return oNm;
        }

        /// <summary>
        /// The login image watch: user 31003, password 30004 as given or as the client's MD5 form;
        /// a user set_user_status disabled is refused.
        /// </summary>
        private void Login(Session oSession, OMNM oRq)
        {
            User oUser = PRI_oServer.Data.FindUser(oRq.OMgetDataString(31003, 0));
            string sPwd = oRq.OMgetDataString(30004, 0);

            if (oUser == null || (oUser.Password != "*" && sPwd != oUser.Password && sPwd != Md5(oUser.Password)) || oUser.Status == "disabled")
            {
                Refuse(oSession, oRq, oUser != null && oUser.Status == "disabled" ? "User is disabled" : "Invalid user or password");
                return;
            }
            oSession.User = oUser;
            OMNM oNm = Reply(oRq);
            oNm.OMaddData(31003, oUser.Name);
            oNm.OMaddData(54036, oUser.Type);
            oNm.OMaddData(54013, oUser.FcmId);
            oNm.OMaddData(54014, oUser.IbId);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, END);
            oSession.Send(oNm);
        }

        private static string Md5(string sData)
        {
            using (MD5 oMd5 = MD5.Create())
            {
                return BitConverter.ToString(oMd5.ComputeHash(Encoding.UTF8.GetBytes(sData)));
            }
        }

        /// <summary>
        /// User type 54036, FCM id 54013, IB id 54014, names 54216/54217.
        /// </summary>
        private void LoginInfo(Session s, OMNM rq)
        {
            User u = s.User;
            OMNM oNm = Reply(rq);
            oNm.OMaddData(31003, u.Name);
            oNm.OMaddData(54036, u.Type);
            oNm.OMaddData(54013, u.FcmId);
            oNm.OMaddData(54014, u.IbId);
            oNm.OMaddData(54216, u.FirstName);
            oNm.OMaddData(54217, u.LastName);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "0");
            s.Send(oNm);
        }

        private void Aggregator(Session s, OMNM rq)
        {
            if (PRI_oServer.Data.Aggregator)
            {
                End(s, rq);
            }
            else
            {
                Refuse(s, rq, "No aggregator");
            }
        }

        /// <summary>
        /// The settings (54346) a user last saved, with the version (31804) that saved them.
        /// </summary>
        private void GetSettings(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            if (rq.OMgetFieldCount(57068) > 0)
            {
                // the named windows (57068) the user, its IB and its FCM saved
                lock (PRI_oWindows)
                {
                    foreach (KeyValuePair<string, OMNM> o in PRI_oWindows)
                    {
                        if (Array.IndexOf(Scopes(s.User), o.Key.Split('\n')[0]) >= 0)
                        {
                            oRecs.Add(o.Value);
                        }
                    }
                }
                Records(s, rq, oRecs);
                return;
            }
            lock (PRI_oSettings)
            {
                OMField oFld;
                if (PRI_oSettings.TryGetValue(s.User.Name, out oFld))
                {
                    OMNM oRec = new OMNM();
                    oRec.OMaddData(oFld);
                    oRecs.Add(oRec);
                }
            }
            Records(s, rq, oRecs);
        }

        private void SetSettings(Session s, OMNM rq)
        {
            if (rq.OMgetFieldCount(54346) > 0)
            {
                lock (PRI_oSettings)
                {
                    PRI_oSettings[s.User.Name] = rq.OMgetData(54346, 0);
                }
            }
            End(s, rq);
        }

        private static string[] Scopes(User u)
        {
            return new[] { "u:" + u.Name, "i:" + u.IbId, "f:" + u.FcmId };
        }

        /// <summary>
        /// Keeps or deletes a named window (kind 57068, name 57069, data 54346) at the user's, IB's
        /// (54013, 54014) or FCM's (54013) level, then publishes it to the users of that level with
        /// the fields of their settings watches; a deletion goes out with an empty 54346.
        /// </summary>
        private void SaveWindow(Session s, OMNM rq)
        {
            string sRq = rq.OMgetDataString(0, 0);
            string sScope = Scopes(s.User)[sRq.Contains("_ib_") ? 1 : sRq.Contains("_fcm_") ? 2 : 0];
            string sKey = sScope + "\n" + rq.OMgetDataString(57068, 0) + "\n" + rq.OMgetDataString(57069, 0);
            OMNM oRec = Record("57068", rq.OMgetDataString(57068, 0), "57069", rq.OMgetDataString(57069, 0),
                "54013", sScope[0] == 'u' ? null : s.User.FcmId, "54014", sScope[0] == 'i' ? s.User.IbId : null);
            lock (PRI_oWindows)
            {
                OMNM oOld;
                oRec.OMaddData(50100, PRI_oWindows.TryGetValue(sKey, out oOld) ? oOld.OMgetDataString(50100, 0)
                    : ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString());
                if (sRq.Contains("delete"))
                {
                    PRI_oWindows.Remove(sKey);
                    oRec.OMaddData(54346, "");
                }
                else
                {
                    oRec.OMaddData(rq.OMgetData(54346, 0));
                    PRI_oWindows[sKey] = oRec;
                }
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && Array.IndexOf(Scopes(o.User), sScope) >= 0)
                {
                    OMNM oNm = Record("44605", sScope[0] == 'u' ? o.User.Name : null, "44604", "Welteno Trader Pro", "44603", "1", "44610", "1");
                    for (OMField oFld = oRec.OMgetFirstField(); oFld != null; oFld = oRec.OMgetNextField())
                    {
                        oNm.OMaddData(oFld);
                    }
                    o.Send(oNm);
                }
            }
        }

        /// <summary>
        /// A user's bracket template level (name 54467, level 54244) with the fields it was set
        /// with; a deletion drops every level of the name.
        /// </summary>
        private void SaveBracket(Session s, OMNM rq, SortedDictionary<string, OMNM> oTemplates)
        {
            string sKey = s.User.Name + "\n" + rq.OMgetDataString(54467, 0) + "\n";
            lock (oTemplates)
            {
                foreach (string sOld in new List<string>(oTemplates.Keys))
                {
                    if (sOld.StartsWith(sKey) && rq.OMgetDataString(0, 0).Contains("delete"))
                    {
                        oTemplates.Remove(sOld);
                    }
                }
                if (!rq.OMgetDataString(0, 0).Contains("delete"))
                {
                    OMNM oRec = new OMNM();
                    for (OMField oFld = rq.OMgetFirstField(); oFld != null; oFld = rq.OMgetNextField())
                    {
                        if (oFld.OMgetFieldId() != 0 && oFld.OMgetFieldId() != OMFieldIds.MNM_USER_MSG)
                        {
                            oRec.OMaddData(oFld);
                        }
                    }
                    oTemplates[sKey + rq.OMgetDataString(54244, 0)] = oRec;
                }
            }
            End(s, rq);
        }

        private void Brackets(Session s, OMNM rq, SortedDictionary<string, OMNM> oTemplates)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (oTemplates)
            {
                foreach (KeyValuePair<string, OMNM> o in oTemplates)
                {
                    if (o.Key.StartsWith(s.User.Name + "\n"))
                    {
                        oRecs.Add(o.Value);
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// A drip order (omd_submit_drip_order) of the user's account and a known symbol is kept
        /// disabled under a new drip id, which the answer and an update to the account carry.
        /// </summary>
        private void SubmitDrip(Session s, OMNM rq)
        {
            Account oAcc = PRI_oServer.Data.FindAccount(rq.OMgetDataString(54008, 0));
            if (oAcc == null || !PRI_oServer.Data.AccountsOf(s.User).Contains(oAcc)
                || PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0)) == null)
            {
                Refuse(s, rq, "Unknown account or symbol");
                return;
            }
            Drip d = new Drip { Fields = Record("54013", oAcc.FcmId, "54014", oAcc.IbId), User = s.User, Account = oAcc };
            for (OMField oFld = rq.OMgetFirstField(); oFld != null; oFld = rq.OMgetNextField())
            {
                if (oFld.OMgetFieldId() != 0 && oFld.OMgetFieldId() != OMFieldIds.MNM_USER_MSG && oFld.OMgetFieldId() != 54013 && oFld.OMgetFieldId() != 54014)
                {
                    d.Fields.OMaddData(oFld);
                }
            }
            lock (PRI_oDrips)
            {
                d.Fields.OMaddData(57077, "SD" + PRI_iNextDrip++);
                d.Fields.OMaddData(57082, "disabled");
                PRI_oDrips[d.Fields.OMgetDataString(57077, 0)] = d;
            }
            Records(s, rq, new[] { Record("57077", d.Fields.OMgetDataString(57077, 0), "54008", oAcc.Id) });
            PRI_oServer.SendToAccount(Server.ORDER, oAcc, d.Fields.OMcopy());
        }

        /// <summary>
        /// Enables (places the order every interval 57075 seconds until the total quantity 57074
        /// or the number of orders 57083 is reached), disables or removes a drip order (57077).
        /// </summary>
        private void DripState(Session s, OMNM rq)
        {
            Drip d;
            string sName = rq.OMgetDataString(0, 0);
            lock (PRI_oDrips)
            {
                if (!PRI_oDrips.TryGetValue(rq.OMgetDataString(57077, 0) ?? "", out d) || !PRI_oServer.Data.AccountsOf(s.User).Contains(d.Account))
                {
                    Refuse(s, rq, "Unknown drip order");
                    return;
                }
                if (d.Timer != null)
                {
                    d.Timer.Dispose();
                    d.Timer = null;
                }
                if (sName.Contains("enable"))
                {
                    int iMs = (int)(Market.Parse(d.Fields.OMgetDataString(57075, 0)) * 1000);
                    d.Timer = new Timer(o => DripTick(d), null, iMs, iMs);
                }
                if (sName.Contains("remove"))
                {
                    PRI_oDrips.Remove(d.Fields.OMgetDataString(57077, 0));
                }
            }
            End(s, rq);
            DripStatus(d, sName.Contains("enable") ? "enabled" : sName.Contains("disable") ? "disabled" : "removed");
        }

        private void DripTick(Drip d)
        {
            string sError = null;
            int iTotal = (int)Market.Parse(d.Fields.OMgetDataString(57074, 0)), iMax = (int)Market.Parse(d.Fields.OMgetDataString(57083, 0));
            lock (PRI_oDrips)
            {
                if (d.Timer == null)
                {
                    return;
                }
                if ((iTotal == 0 || d.Qty < iTotal) && (iMax == 0 || d.Orders < iMax) && PRI_oServer.Book.Place(d.User, d.Fields, out sError) != null)
                {
                    d.Qty += (int)Market.Parse(d.Fields.OMgetDataString(12004, 0));
                    d.Orders++;
                }
                if (sError == null && (iTotal == 0 || d.Qty < iTotal) && (iMax == 0 || d.Orders < iMax))
                {
                    return;
                }
                d.Timer.Dispose();
                d.Timer = null;
            }
            DripStatus(d, sError == null ? "complete" : "failed: " + sError);
        }

        private void DripStatus(Drip d, string sStatus)
        {
            OMNM oNm = Record("57077", d.Fields.OMgetDataString(57077, 0), "54008", d.Account.Id, "54013", d.Account.FcmId, "54014", d.Account.IbId, "57082", sStatus);
            lock (PRI_oDrips)
            {
                d.Fields.OMdeleteField(57082);
                d.Fields.OMaddData(57082, sStatus);
            }
            PRI_oServer.SendToAccount(Server.ORDER, d.Account, oNm);
        }

        /// <summary>
        /// The drip orders of the account asked (54008; without: of every account the user sees,
        /// an FCM's or IB's).
        /// </summary>
        private void DripList(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oDrips)
            {
                foreach (Drip d in PRI_oDrips.Values)
                {
                    if ((rq.OMgetFieldCount(54008) == 0 || d.Account.Id == rq.OMgetDataString(54008, 0)) && PRI_oServer.Data.AccountsOf(s.User).Contains(d.Account))
                    {
                        oRecs.Add(d.Fields.OMcopy());
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// Risk settings, kept at their level (KeepRisk): an account's (54008) limits go out as the
        /// account's settings update; an IB (57006) or FCM (53185) limits enforcement flag goes
        /// out again, with the request's firm keys, as an update to the firm's users on the link.
        /// </summary>
        private void SetRiskManagement(Session s, OMNM rq)
        {
            KeepRisk(rq);
            // a product's limits (749) are kept at the product's level only, not as the account's
            Account a = String.IsNullOrEmpty(rq.OMgetDataString(749, 0)) ? PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0)) : null;
            if (a != null)
            {
                // any field but the keys and the request's own
                lock (a.Risk)
                {
                    for (OMField f = rq.OMgetFirstField(); f != null; f = rq.OMgetNextField())
                    {
                        if ((f.OMgetFieldId() < 32725 || f.OMgetFieldId() > 32767) && Array.IndexOf(new[] { 0, 54008, 54013, 54014, 54036, 54003 }, f.OMgetFieldId()) < 0 && !String.IsNullOrEmpty(f.OMgetDataString()))
                        {
                            a.Risk[f.OMgetFieldId()] = f.OMgetDataString();
                        }
                    }
                }
                End(s, rq);
                PRI_oServer.SendToAccount(Server.ORDER, a, RiskFields(Record("54008", a.Id, "54013", a.FcmId, "54014", a.IbId), a));
                return;
            }
            End(s, rq);
            if (rq.OMgetFieldCount(57006) == 0 && rq.OMgetFieldCount(53185) == 0)
            {
                return;
            }
            OMNM oNm = new OMNM();
            foreach (int iFld in new[] { 54013, 54014, 53184, 57006, 53185 })
            {
                rq.OMcopyField(oNm, iFld);
            }
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && o.User.FcmId == s.User.FcmId)
                {
                    o.Send(oNm);
                }
            }
        }

        /// <summary>
        /// A value an account's record carries in iField (the auto-liquidate threshold value of the
        /// FCM's 31040 or the IB's 53545 level), sent in 24000: kept, and sent out on the order link.
        /// </summary>
        private void SetAccountValue(Session s, OMNM rq, int iField)
        {
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0));
            if (a == null)
            {
                Refuse(s, rq, "Unknown account");
                return;
            }
            lock (a.Risk)
            {
                a.Risk[iField] = rq.OMgetDataString(24000, 0);
            }
            End(s, rq);
            PRI_oServer.SendToAccount(Server.ORDER, a, Record("54008", a.Id, "54013", a.FcmId, "54014", a.IbId, iField.ToString(), rq.OMgetDataString(24000, 0)));
            // an account whose balance (56970) and P&L are below its auto liquidate threshold value is
            // liquidated (in its auto-liquidate user's name): its positions are exited, the orders'
            // updates saying why (54806)
            string sBalance, sError;
            lock (a.Risk)
            {
                a.Risk.TryGetValue(56970, out sBalance);
            }
            double dValue = Market.Parse(sBalance ?? a.Cash) + Market.Parse(PRI_oServer.Book.AccountPnl(a).OMgetDataString(54262, 0));
            if (iField == 31040 && dValue < Market.Parse(rq.OMgetDataString(24000, 0)))
            {
                PRI_oServer.Book.Exit(Liquidator(a, s.User), Record("54008", a.Id, "54806", "Part of an Auto Liquidation. Account value "
                    + dValue.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " is below the threshold " + rq.OMgetDataString(24000, 0) + "."), out sError);
            }
        }

        /// <summary>
        /// Adds, subtracts or sets (24000 "add", "subtract", "set") the amount 57400 to an account's
        /// TBill balance; the new balance goes out to the account on the order link.
        /// </summary>
        private void SetTBill(Session s, OMNM rq)
        {
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0));
            string sOp = rq.OMgetDataString(24000, 0), sBalance;
            if (a == null || (sOp != "add" && sOp != "subtract" && sOp != "set"))
            {
                Refuse(s, rq, "Unknown account or operation");
                return;
            }
            lock (a.Risk)
            {
                double dOld = a.Risk.TryGetValue(57400, out sBalance) ? Market.Parse(sBalance) : 0, dAmount = Market.Parse(rq.OMgetDataString(57400, 0));
                sBalance = a.Risk[57400] = (sOp == "set" ? dAmount : sOp == "add" ? dOld + dAmount : dOld - dAmount).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            End(s, rq);
            PRI_oServer.SendToAccount(Server.ORDER, a, Record("54008", a.Id, "54013", a.FcmId, "54014", a.IbId, "57400", sBalance));
        }

        /// <summary>
        /// The firm's margin rates: exchange 10101, product 749, buy long 57003 and sell short 57004, a record each.
        /// </summary>
        private void MarginRates(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oServer.Data.Margins)
            {
                foreach (string[] a in PRI_oServer.Data.Margins.FindAll(x => x[0] == s.User.FcmId))
                {
                    oRecs.Add(Record("54013", a[0], "10101", a[1], "749", a[2], "57003", a[3], "57004", a[4]));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// Keeps a product's new margin rates; the change goes out to the firm's users with 54288
        /// naming the request, as the Margin Rates window watches for.
        /// </summary>
        private void SetMarginRates(Session s, OMNM rq)
        {
            string[] oNew = { s.User.FcmId, rq.OMgetDataString(10101, 0), rq.OMgetDataString(749, 0), rq.OMgetDataString(57003, 0), rq.OMgetDataString(57004, 0) };
            lock (PRI_oServer.Data.Margins)
            {
                PRI_oServer.Data.Margins.RemoveAll(a => a[0] == oNew[0] && a[1] == oNew[1] && a[2] == oNew[2]);
                PRI_oServer.Data.Margins.Add(oNew);
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && o.User.FcmId == s.User.FcmId)
                {
                    o.Send(Record("54013", oNew[0], "54288", "set_firm_margin_rates", "10101", oNew[1], "749", oNew[2], "57003", oNew[3], "57004", oNew[4]));
                }
            }
        }

        /// <summary>
        /// The level a risk setting belongs to: FCM 54013, clearing firm 53184, IB 54014, account
        /// 54008, exchange 10101 and product 749, those the request gives.
        /// </summary>
        private static string RiskLevel(OMNM rq)
        {
            return String.Join("|", Array.ConvertAll(new[] { 54013, 53184, 54014, 54008, 10101, 749 }, i => rq.OMgetDataString(i, 0) ?? ""));
        }

        /// <summary>
        /// The user's FCM (get_clearing_limits) or its clearing firm (show_clearing_limits, the
        /// FCM clearing for itself, 53184): its id, name 28562 and the settings kept at its level.
        /// </summary>
        private void ClearingLimits(Session s, OMNM rq)
        {
            string sName;
            PRI_oServer.Data.Fcms.TryGetValue(s.User.FcmId, out sName);
            OMNM oRec = Record("54013", s.User.FcmId, "53184", rq.OMgetDataString(0, 0) == "show_clearing_limits" ? s.User.FcmId : null, "28562", sName);
            Dictionary<int, string> oKept;
            lock (PRI_oRisk)
            {
                if (PRI_oRisk.TryGetValue(RiskLevel(oRec), out oKept))
                {
                    foreach (KeyValuePair<int, string> f in oKept)
                    {
                        if (oRec.OMgetFieldCount(f.Key) == 0)
                        {
                            oRec.OMaddData(f.Key, f.Value);
                        }
                    }
                }
            }
            Records(s, rq, new[] { oRec });
        }

        /// <summary>
        /// Keeps the fields a set request gives (all but its name and 32760) at its level.
        /// </summary>
        private Dictionary<int, string> KeepRisk(OMNM rq)
        {
            lock (PRI_oRisk)
            {
                Dictionary<int, string> oKept;
                if (!PRI_oRisk.TryGetValue(RiskLevel(rq), out oKept))
                {
                    PRI_oRisk[RiskLevel(rq)] = oKept = new Dictionary<int, string>();
                }
                for (OMField f = rq.OMgetFirstField(); f != null; f = rq.OMgetNextField())
                {
                    if (f.OMgetFieldId() != 0 && f.OMgetFieldId() != OMFieldIds.MNM_USER_MSG)
                    {
                        oKept[f.OMgetFieldId()] = f.OMgetDataString();
                    }
                }
                return oKept;
            }
        }

        /// <summary>
        /// SMAC product settings (status 53389 and the rest), kept at their level and sent as kept
        /// to the firm's users on the link.
        /// </summary>
        private void SetSmac(Session s, OMNM rq)
        {
            OMNM oNm = new OMNM();
            Dictionary<int, string> oKept = KeepRisk(rq);
            lock (PRI_oRisk)
            {
                foreach (KeyValuePair<int, string> f in oKept)
                {
                    oNm.OMaddData(f.Key, f.Value);
                }
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && o.User.FcmId == s.User.FcmId)
                {
                    o.Send(oNm);
                }
            }
        }

        /// <summary>
        /// The settings kept at the levels the request's keys select (a key it leaves out selects
        /// any), account levels (no product 749) or product levels.
        /// </summary>
        private void GetRisk(Session s, OMNM rq, bool bProducts)
        {
            string[] asAsked = RiskLevel(rq).Split('|');
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oRisk)
            {
                foreach (KeyValuePair<string, Dictionary<int, string>> o in PRI_oRisk)
                {
                    string[] asLevel = o.Key.Split('|');
                    if ((asLevel[5].Length > 0) == bProducts && Array.TrueForAll(new[] { 0, 1, 2, 3, 4, 5 }, i => asAsked[i].Length == 0 || asAsked[i] == asLevel[i]))
                    {
                        OMNM oRec = new OMNM();
                        foreach (KeyValuePair<int, string> f in o.Value)
                        {
                            oRec.OMaddData(f.Key, f.Value);
                        }
                        // an account's level also carries the account's other balances and limits
                        // (a Trader tab's settings set only their own fields)
                        Account oAcc = bProducts ? null : PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == asLevel[3]);
                        oRecs.Add(oAcc == null ? oRec : RiskFields(oRec, oAcc, true));
                    }
                }
            }
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == asAsked[3]);
            if (!bProducts && oRecs.Count == 0 && a != null && a.Risk.Count > 0)
            {
                // none kept yet: the account's balances and limits of the data file
                oRecs.Add(RiskFields(Record("54008", a.Id, "54013", a.FcmId, "54014", a.IbId), a));
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The cash on hand (56971) kept at the request's level; an account's starts at the data
        /// file's.
        /// </summary>
        private string Cash(OMNM rq)
        {
            Dictionary<int, string> oKept;
            string sCash;
            lock (PRI_oRisk)
            {
                if (PRI_oRisk.TryGetValue(RiskLevel(rq), out oKept) && oKept.TryGetValue(56971, out sCash))
                {
                    return sCash;
                }
            }
            Account oAcc = PRI_oServer.Data.FindAccount(rq.OMgetDataString(54008, 0));
            return oAcc != null && !String.IsNullOrEmpty(rq.OMgetDataString(54008, 0)) ? oAcc.Cash : "0";
        }

        private void GetCash(Session s, OMNM rq)
        {
            Account oAcc = PRI_oServer.Data.FindAccount(rq.OMgetDataString(54008, 0));
            string sTBill = null;
            if (oAcc != null)
            {
                lock (oAcc.Risk)
                {
                    oAcc.Risk.TryGetValue(57400, out sTBill);
                }
            }
            Records(s, rq, new[] { Record("54013", rq.OMgetDataString(54013, 0), "54014", rq.OMgetDataString(54014, 0), "54008", rq.OMgetDataString(54008, 0), "56971", Cash(rq),
                "57400", sTBill) });
        }

        /// <summary>
        /// Adds, subtracts or sets (24000 "add", "subtract", "set") the amount 56971 to the cash
        /// kept at the request's level; an account's new cash goes out with its P&L on the RMS link.
        /// </summary>
        private void SetCash(Session s, OMNM rq)
        {
            double dAmount = Market.Parse(rq.OMgetDataString(56971, 0)), dCash = Market.Parse(Cash(rq));
            string sOp = rq.OMgetDataString(24000, 0);
            if (sOp != "add" && sOp != "subtract" && sOp != "set")
            {
                Refuse(s, rq, "Unknown operation");
                return;
            }
            OMNM oSet = Record("54013", rq.OMgetDataString(54013, 0), "54014", rq.OMgetDataString(54014, 0), "54008", rq.OMgetDataString(54008, 0),
                "56971", (sOp == "set" ? dAmount : sOp == "add" ? dCash + dAmount : dCash - dAmount).ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            KeepRisk(oSet);
            End(s, rq);
            Account oAcc = PRI_oServer.Data.FindAccount(rq.OMgetDataString(54008, 0));
            if (oAcc != null)
            {
                OMNM oNm = PRI_oServer.Book.AccountPnl(oAcc);
                oSet.OMcopyField(oNm, 56971);
                PRI_oServer.SendToAccount(Server.RMS, oAcc, oNm);
            }
        }

        /// <summary>
        /// Send Message: the text 20008 from 54247 goes, with a message id 54211, to the order link
        /// of the user 31003 asked, or of every user of the FCM 54013 (and IB 54014) given; each
        /// copy is addressed to its user (44605 and 31003) as 007's user id watch reads.
        /// </summary>
        private void AdminBroadcast(Session s, OMNM rq)
        {
            string sUser = rq.OMgetDataString(31003, 0), sFcm = rq.OMgetDataString(54013, 0), sIb = rq.OMgetDataString(54014, 0);
            string sId = (++PRI_iNextMessage).ToString();
            End(s, rq);
            foreach (Session oSession in PRI_oServer.Sessions())
            {
                User oUser = oSession.User;
                if (oSession.Link == Server.ORDER && oUser != null && (sUser != null ? oUser.Name == sUser : oUser.FcmId == sFcm && (sIb == null || oUser.IbId == sIb)))
                {
                    oSession.Send(Record("44605", oUser.Name, "31003", oUser.Name, "54211", sId, "54247", rq.OMgetDataString(54247, 0), "20008", rq.OMgetDataString(20008, 0)));
                }
            }
        }

        private void FcmInfo(Session s, OMNM rq)
        {
            string sName;
            PRI_oServer.Data.Fcms.TryGetValue(s.User.FcmId, out sName);
            Records(s, rq, new[] { Record("54013", s.User.FcmId, "28562", sName) });
        }

        /// <summary>
        /// IB id 54014, FCM id 54013, IB name 54275, for the IB asked (54014) or all of the FCM's.
        /// </summary>
        private void IbInfo(Session s, OMNM rq)
        {
            string sIb = rq.OMgetDataString(54014, 0);
            List<OMNM> oRecs = new List<OMNM>();
            foreach (string[] a in PRI_oServer.Data.Ibs)
            {
                if (a[1] == s.User.FcmId && (String.IsNullOrEmpty(sIb) || a[0] == sIb))
                {
                    OMNM oRec = Record("54014", a[0], "54013", a[1], "54275", a[2]);
                    SortedDictionary<int, string> oRisk;
                    if (PRI_oServer.Data.IbRisk.TryGetValue(a[0], out oRisk))
                    {
                        foreach (KeyValuePair<int, string> o in oRisk)
                        {
                            oRec.OMaddData(o.Key, o.Value);
                        }
                    }
                    oRecs.Add(oRec);
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// One record an exchange the data routes: 10101, entitled 53400 and depth 53217 "enabled".
        /// </summary>
        private void Entitlements(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            HashSet<string> oSeen = new HashSet<string>();
            foreach (Route r in PRI_oServer.Data.Routes)
            {
                if (oSeen.Add(r.Exchange))
                {
                    oRecs.Add(Record("10101", r.Exchange, "53400", "enabled", "53217", "enabled"));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// FCM 54013, IB 54014, exchange 10101, route 12016, state 31407, primary 54689.
        /// </summary>
        private void Routes(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Route r in PRI_oServer.Data.Routes)
            {
                if (r.FcmId == s.User.FcmId && (s.User.Type == "1" || r.IbId == s.User.IbId))
                {
                    oRecs.Add(Record("54013", r.FcmId, "54014", r.IbId, "10101", r.Exchange, "12016", r.Code, "31407", "up", "54689", r.Primary));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The accounts the user sees (AccountFields), a record each.
        /// </summary>
        private void Accounts(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Account a in PRI_oServer.Data.AccountsOf(s.User))
            {
                oRecs.Add(AccountFields(a));
            }
            Records(s, rq, oRecs);
        }

        private static OMNM RiskFields(OMNM oNm, Account a, bool bMissing = false)
        {
            lock (a.Risk)
            {
                foreach (KeyValuePair<int, string> o in a.Risk)
                {
                    if (!bMissing || oNm.OMgetFieldCount(o.Key) == 0)
                    {
                        oNm.OMaddData(o.Key, o.Value);
                    }
                }
            }
            return oNm;
        }

        private void OrderList(Session s, OMNM rq, bool bWorking)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Order o in PRI_oServer.Book.Select(s.User, rq, bWorking))
            {
                oRecs.Add(PRI_oServer.Book.OrderFields(o, null));
            }
            Records(s, rq, oRecs);
        }

        private void Fills(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Fill f in PRI_oServer.Book.Fills(s.User, rq))
            {
                oRecs.Add(PRI_oServer.Book.FillFields(f));
            }
            // and the start-of-day positions, as sod fills
            foreach (Position p in PRI_oServer.Book.Positions(s.User, rq).FindAll(p => p.SodQty != 0))
            {
                oRecs.Add(PRI_oServer.Book.SodFields(p));
                oRecs[oRecs.Count - 1].OMaddData(20001, "sod");
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The fills traded from 53002 to 53003 (yyyyMMdd, each optional), a page of them.
        /// </summary>
        private void FillHistory(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Fill f in PRI_oServer.Book.Fills(s.User, rq))
            {
                if (InDates(rq, f.Time.ToString("yyyyMMdd")))
                {
                    oRecs.Add(PRI_oServer.Book.FillFields(f));
                }
            }
            Records(s, rq, Page(rq, oRecs));
        }

        /// <summary>
        /// The round trips (OrderBook.Trades) closed from 53002 to 53003 (yyyyMMdd, each optional),
        /// a page of them.
        /// </summary>
        private void PerformanceHistory(Session s, OMNM rq)
        {
            Records(s, rq, Page(rq, PRI_oServer.Book.Trades(s.User, rq).FindAll(t => InDates(rq, t.OMgetDataString(49175, 0)))));
        }

        private static bool InDates(OMNM rq, string sDate)
        {
            string sFrom = rq.OMgetDataString(53002, 0), sTo = rq.OMgetDataString(53003, 0);
            return (String.IsNullOrEmpty(sFrom) || String.CompareOrdinal(sDate, sFrom) >= 0) && (String.IsNullOrEmpty(sTo) || String.CompareOrdinal(sDate, sTo) <= 0);
        }

        /// <summary>
        /// A page of 54020 records (all when absent) from record 10112 on.
        /// </summary>
        private static List<OMNM> Page(OMNM rq, List<OMNM> oRecs)
        {
            int iStart = Math.Min(oRecs.Count, (int)Market.Parse(rq.OMgetDataString(10112, 0)));
            int iCount = (int)Market.Parse(rq.OMgetDataString(54020, 0));
            return oRecs.GetRange(iStart, iCount > 0 ? Math.Min(iCount, oRecs.Count - iStart) : oRecs.Count - iStart);
        }

        /// <summary>
        /// The days (10615, yyyyMMdd, one value each) on which the user's accounts have orders.
        /// </summary>
        private void OrderHistoryDates(Session s, OMNM rq)
        {
            SortedSet<string> oDates = new SortedSet<string>();
            foreach (Order o in PRI_oServer.Book.Select(s.User, new OMNM(), false))
            {
                oDates.Add(o.Created.ToString("yyyyMMdd"));
            }
            OMNM oRec = new OMNM();
            foreach (string sDate in oDates)
            {
                oRec.OMaddData(10615, sDate);
            }
            Records(s, rq, oDates.Count == 0 ? new OMNM[0] : new[] { oRec });
        }

        /// <summary>
        /// The orders of the account (54008) created on the day 10615 (yyyyMMdd).
        /// </summary>
        private void OrderHistorySummary(Session s, OMNM rq)
        {
            string sDate = rq.OMgetDataString(10615, 0);
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Order o in PRI_oServer.Book.Select(s.User, rq, false))
            {
                if (o.Created.ToString("yyyyMMdd") == sDate)
                {
                    oRecs.Add(PRI_oServer.Book.OrderFields(o, null));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The positions of the accounts asked (54008, all when absent), then each account's P&L
        /// with its cash on hand (56971).
        /// </summary>
        private void Positions(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Position p in PRI_oServer.Book.Positions(s.User, rq))
            {
                oRecs.Add(PRI_oServer.Book.PositionFields(p));
            }
            foreach (Account a in PRI_oServer.Data.AccountsOf(s.User).FindAll(a => String.IsNullOrEmpty(rq.OMgetDataString(54008, 0)) || a.Id == rq.OMgetDataString(54008, 0)))
            {
                OMNM oPnl = PRI_oServer.Book.AccountPnl(a);
                oPnl.OMaddData(56971, Cash(Record("54013", a.FcmId, "54014", a.IbId, "54008", a.Id)));
                oRecs.Add(oPnl);
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The answer to an order request: the order id 10300 and the client's id 54120, then the
        /// order's updates follow on the order link.
        /// </summary>
        private void PlaceOrder(Session s, OMNM rq)
        {
            string sError;
            Order o = PRI_oServer.Book.Place(s.User, rq, out sError);
            OrderAnswer(s, rq, o, sError);
        }

        private void ModifyOrder(Session s, OMNM rq)
        {
            string sError;
            Order o = PRI_oServer.Book.Modify(s.User, rq, out sError);
            OrderAnswer(s, rq, o, sError);
        }

        private void LinkOrders(Session s, OMNM rq)
        {
            string sError;
            if (PRI_oServer.Book.Link(s.User, rq, out sError))
            {
                End(s, rq);
            }
            else
            {
                Refuse(s, rq, sError);
            }
        }

        private void PullOrder(Session s, OMNM rq)
        {
            string sError;
            Order o = PRI_oServer.Book.Cancel(s.User, rq.OMgetDataString(10300, 0), out sError);
            OrderAnswer(s, rq, o, sError);
        }

        private void PullAllOrders(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            string sError;
            foreach (Order o in PRI_oServer.Book.Select(s.User, rq, true))
            {
                if (PRI_oServer.Book.Cancel(s.User, o.Id, out sError) != null)
                {
                    oRecs.Add(Record("10300", o.Id));
                }
            }
            Records(s, rq, oRecs);
        }

        private void CopyChange(Session s, OMNM rq)
        {
            string sError;
            if (PRI_oServer.Copier.Change(s.User, rq.OMgetDataString(0, 0), rq, out sError) == null)
            {
                Refuse(s, rq, sError);
                return;
            }
            End(s, rq);
        }

        private void ExitPositions(Session s, OMNM rq)
        {
            string sError;
            List<Order> oOrders = PRI_oServer.Book.Exit(s.User, rq, out sError);
            if (oOrders == null)
            {
                Refuse(s, rq, sError);
                return;
            }
            Records(s, rq, oOrders.ConvertAll(o => Record("10300", o.Id, "54008", o.Account.Id)));
        }

        private static void OrderAnswer(Session s, OMNM rq, Order o, string sError)
        {
            if (o == null)
            {
                Refuse(s, rq, sError);
                return;
            }
            Records(s, rq, new[] { Record("10300", o.Id, "54120", o.OrigId, "54008", o.Account.Id) });
        }

        /// <summary>
        /// Product 749, exchange 10101, description 3, instrument type 10116 of each symbol.
        /// </summary>
        private void Products(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Symbol oSym in PRI_oServer.Data.Symbols)
            {
                oRecs.Add(Record("749", oSym.Product, "10101", oSym.Exchange, "10100", oSym.Name, "3", oSym.Description, "10116", oSym.Type));
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The image of a symbol (10100, 10101): one message, as a watch's image request takes it.
        /// </summary>
        private void Image(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            OMNM oNm = Reply(rq);
            if (oSym == null)
            {
                oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, NODATA);
                oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "No data");
            }
            else
            {
                OMNM oFields;
                lock (PRI_oServer.Market)
                {
                    oFields = PRI_oServer.Market.Fields(PRI_oServer.Market.Get(oSym));
                }
                for (OMField f = oFields.OMgetFirstField(); f != null; f = oFields.OMgetNextField())
                {
                    oNm.OMaddData(f);
                }
            }
            s.Send(oNm);
        }

        /// <summary>
        /// A watch's subscription (no answer): the price link keeps the symbols (10100 and 10101)
        /// whose ticks it sends; the history link also keeps its bar and end-of-bar watches (Watch),
        /// the indicator link only its indicator watches (IndicatorWatch); the other links send their
        /// updates to every logged-in connection.
        /// </summary>
        private void Subscribe(Session s, OMNM rq, bool bOn)
        {
            if (s.Link == Server.INDICATOR)
            {
                IndicatorWatch(s, rq, bOn);
                return;
            }
            if (s.Link == Server.HISTORY)
            {
                Watch(s, rq, bOn);
            }
            string sSym = rq.OMgetDataString(10100, 0), sExch = rq.OMgetDataString(10101, 0);
            if (String.IsNullOrEmpty(sSym) || String.IsNullOrEmpty(sExch) || PRI_oServer.Data.FindSymbol(sExch, sSym) == null)
            {
                return;
            }
            lock (s.Subscriptions)
            {
                if (bOn)
                {
                    s.Subscriptions.Add(sExch + "|" + sSym);
                }
                else
                {
                    s.Subscriptions.Remove(sExch + "|" + sSym);
                }
            }
        }

        /// <summary>
        /// The order book of a symbol: its quote's bid (54331, size 54332) and ask (54333, 54334) levels.
        /// </summary>
        private void OrderBook(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            if (oSym == null)
            {
                Refuse(s, rq, "Unknown symbol");
                return;
            }
            Quote q = PRI_oServer.Market.Get(oSym);
            lock (PRI_oServer.Market)
            {
                Records(s, rq, new[] { Record("10100", oSym.Name, "10101", oSym.Exchange, "54331", Market.Price(oSym, q.Bid), "54332", q.BidSize.ToString(),
                    "54333", Market.Price(oSym, q.Ask), "54334", q.AskSize.ToString()) });
            }
        }

        /// <summary>
        /// Bars of period 19112 (seconds; a day for daily, a week for weekly bars) of a symbol: all
        /// from 53002 (seconds since 1970) when it is given, else the last 500.
        /// </summary>
        private void Bars(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            if (oSym == null)
            {
                Refuse(s, rq, "Unknown symbol");
                return;
            }
            string sName = rq.OMgetDataString(0, 0);
            int iPeriod = sName == "get_daily_bars" ? 86400 : sName == "get_weekly_bars" ? 604800 : Math.Max(1, (int)Market.Parse(rq.OMgetDataString(19112, 0)));
            if (iPeriod == 1 && !sName.Contains("sec"))
            {
                iPeriod = 60;
            }
            long lStart = (long)Market.Parse(rq.OMgetDataString(53002, 0));
            Records(s, rq, PRI_oServer.Market.Bars(oSym, iPeriod, lStart, lStart > 0 ? 100000 : 500));
        }

        /// <summary>
        /// The trades of a symbol (10100, 10101) made from 53002 to 53003, or from the first to the
        /// second 50100 (seconds since 1970, each optional), as their updates went out.
        /// </summary>
        private void TradeList(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            if (oSym == null)
            {
                Refuse(s, rq, "Unknown symbol");
                return;
            }
            bool bRange = rq.OMgetFieldCount(53002) > 0;
            double dFrom = Market.Parse(rq.OMgetDataString(bRange ? 53002 : 50100, 0));
            double dTo = Market.Parse(rq.OMgetDataString(bRange ? 53003 : 50100, bRange ? 0 : 1));
            List<OMNM> oRecs = new List<OMNM>();
            Quote q = PRI_oServer.Market.Get(oSym);
            lock (PRI_oServer.Market)
            {
                foreach (OMNM oTrade in q.Trades)
                {
                    double dTime = Market.Parse(oTrade.OMgetDataString(50100, 0));
                    if ((dFrom <= 0 || dTime >= dFrom) && (dTo <= 0 || dTime <= dTo))
                    {
                        oRecs.Add(oTrade);
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The exchanges (10101) that list options, an exchange's option products (749), or a
        /// product's expiries (67), as many values in one record.
        /// </summary>
        private void OptionKeys(Session s, OMNM rq)
        {
            string sExch = rq.OMgetDataString(10101, 0), sProd = rq.OMgetDataString(749, 0);
            int iLevel = sExch == null ? 10101 : sProd == null ? 749 : 67;
            SortedSet<string> oValues = new SortedSet<string>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                if (o.Expiry != null && (sExch == null || o.Exchange == sExch) && (sProd == null || o.Product == sProd))
                {
                    oValues.Add(iLevel == 10101 ? o.Exchange : iLevel == 749 ? o.Product : o.Expiry);
                }
            }
            OMNM oRec = Record("10101", sExch, "749", sProd);
            foreach (string sValue in oValues)
            {
                oRec.OMaddData(iLevel, sValue);
            }
            Records(s, rq, oValues.Count == 0 ? new OMNM[0] : new[] { oRec });
        }

        /// <summary>
        /// The options of an exchange (10101), product (749) and expiry (67): symbol 10100, strike
        /// 66, side 109 and underlying 1026.
        /// </summary>
        private void OptionChain(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Symbol o in PRI_oServer.Data.Symbols)
            {
                if (o.Expiry != null && o.Exchange == rq.OMgetDataString(10101, 0) && o.Product == rq.OMgetDataString(749, 0) && o.Expiry == rq.OMgetDataString(67, 0))
                {
                    oRecs.Add(Record("10100", o.Name, "10101", o.Exchange, "749", o.Product, "67", o.Expiry, "66", o.Strike, "109", o.PutCall, "1026", o.Underlying));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// Agreement id 53407, title 53406, text 53405, format 53408, mandatory 53410, status 53415,
        /// the user's acceptance 53426 and, once accepted, its time 53427 (seconds since 1970).
        /// </summary>
        private void AgreementList(Session s, OMNM rq, bool bAccepted)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Agreement a in PRI_oServer.Data.Agreements)
            {
                string sWhen = AcceptedAt(s.User, a.Id);
                if ((sWhen != null) == bAccepted)
                {
                    oRecs.Add(Record("53407", a.Id, "53406", a.Title, "53405", a.Text, "53408", "text", "53410", a.Mandatory,
                                     "53415", "active", "53426", bAccepted ? "accepted" : "unaccepted", "53427", sWhen));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// No-trade symbols of the FCM (54013), its IB (54014) or account (54008) the request names:
        /// exchange 10101, symbol 10100, status 40019.
        /// </summary>
        private void NoTradeList(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oServer.Data.NoTrade)
            {
                foreach (string[] a in PRI_oServer.Data.NoTrade)
                {
                    if (a[0] == s.User.FcmId && a[1] == (rq.OMgetDataString(54014, 0) ?? "") && a[2] == (rq.OMgetDataString(54008, 0) ?? ""))
                    {
                        oRecs.Add(NoTradeFields(a));
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        private static OMNM NoTradeFields(string[] a)
        {
            return Record("54013", a[0], "54014", a[1] == "" ? null : a[1], "54008", a[2] == "" ? null : a[2], "10101", a[3], "10100", a[4], "40019", a[5]);
        }

        /// <summary>
        /// Sets the status of a no-trade symbol at the level the request names, then sends it out
        /// on the order link.
        /// </summary>
        private void SetNoTrade(Session s, OMNM rq)
        {
            string[] oNew = { s.User.FcmId, rq.OMgetDataString(54014, 0) ?? "", rq.OMgetDataString(54008, 0) ?? "", rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0), rq.OMgetDataString(40019, 0) };
            lock (PRI_oServer.Data.NoTrade)
            {
                PRI_oServer.Data.NoTrade.RemoveAll(a => a[0] == oNew[0] && a[1] == oNew[1] && a[2] == oNew[2] && a[3] == oNew[3] && a[4] == oNew[4]);
                PRI_oServer.Data.NoTrade.Add(oNew);
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && o.User.FcmId == s.User.FcmId)
                {
                    o.Send(NoTradeFields(oNew));
                }
            }
        }

        /// <summary>
        /// The easy to borrow list: symbol 10100, description 3, quantity available 54613,
        /// borrowable 10353; an update goes out with the firm (54612) on the order link.
        /// </summary>
        private void EasyToBorrowList(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oServer.Data.EasyToBorrow)
            {
                foreach (string[] a in PRI_oServer.Data.EasyToBorrow.Values)
                {
                    oRecs.Add(EasyToBorrowFields(a, null));
                }
            }
            Records(s, rq, oRecs);
        }

        private OMNM EasyToBorrowFields(string[] a, string sFcm)
        {
            Symbol oSym = PRI_oServer.Data.Symbols.Find(x => x.Name == a[0]);
            return Record("54612", sFcm, "10100", a[0], "3", oSym == null ? null : oSym.Description, "54613", a[1], "10353", a[2]);
        }

        private void SetEasyToBorrow(Session s, OMNM rq)
        {
            string[] oNew = { rq.OMgetDataString(10100, 0), rq.OMgetDataString(54613, 0), rq.OMgetDataString(10353, 0) };
            lock (PRI_oServer.Data.EasyToBorrow)
            {
                PRI_oServer.Data.EasyToBorrow[oNew[0]] = oNew;
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User != null && o.User.FcmId == s.User.FcmId)
                {
                    o.Send(EasyToBorrowFields(oNew, s.User.FcmId));
                }
            }
        }

        private void AgreementText(Session s, OMNM rq)
        {
            Agreement a = PRI_oServer.Data.Agreements.Find(x => x.Id == rq.OMgetDataString(53407, 0));
            if (a == null)
            {
                Refuse(s, rq, "Unknown agreement");
                return;
            }
            Records(s, rq, new[] { Record("53407", a.Id, "53406", a.Title, "53408", "text", "53410", a.Mandatory, "53405", a.Text) });
        }

        /// <summary>
        /// Keeps the user's acceptance and its time, then sends it to the user's connections of the
        /// link (user 31003, agreement 53407, acceptance 53426 and 53427, capacity 53431 if given).
        /// </summary>
        private void Accept(Session s, OMNM rq)
        {
            string sId = rq.OMgetDataString(53407, 0);
            if (PRI_oServer.Data.Agreements.Find(x => x.Id == sId) == null)
            {
                Refuse(s, rq, "Unknown agreement");
                return;
            }
            string sWhen = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            lock (PRI_oAccepted)
            {
                Dictionary<string, string> oIds;
                if (!PRI_oAccepted.TryGetValue(s.User.Name, out oIds))
                {
                    PRI_oAccepted[s.User.Name] = oIds = new Dictionary<string, string>();
                }
                oIds[sId] = sWhen;
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions())
            {
                if (o.Link == s.Link && o.User == s.User)
                {
                    o.Send(Record("31003", s.User.Name, "53407", sId, "53426", "accepted", "53427", sWhen, "53431", rq.OMgetDataString(53431, 0)));
                }
            }
        }

        private string AcceptedAt(User oUser, string sId)
        {
            lock (PRI_oAccepted)
            {
                Dictionary<string, string> oIds;
                string sWhen;
                return PRI_oAccepted.TryGetValue(oUser.Name, out oIds) && oIds.TryGetValue(sId, out sWhen) ? sWhen : null;
            }
        }

        /// <summary>
        /// The channel heartbeat: the client's two time values (32752) back, with this side's
        /// seconds (50100) and microseconds (50101), as OmneChannel.updateTimeOffSet reads them.
        /// </summary>
        private void Heartbeat(Session s, OMNM rq)
        {
            OMNM oNm = Reply(rq);
            rq.OMcopyField(oNm, 32752);
            Market.AddTime(oNm, DateTime.UtcNow);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "0");
            s.Send(oNm);
        }
    }
}
