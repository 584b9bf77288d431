using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// Test-only: asks a licence server as OMPrimal.checkLicense does.
    /// </summary>
    class TestLicence : OMPrimal
    {
        internal static bool Ask(string sSrvr)
        {
            return askLicense(sSrvr, null, 5);
        }
    }

    /// <summary>
    /// A link connection made with 003's client stream (it authenticates with its connect point);
    /// replies go to the request they answer, everything else is kept as an update.
    /// </summary>
    class Client : IDisposable
    {
        private readonly OMStream PRI_oStream;
        private readonly BlockingCollection<OMNM> PRI_oIn = new BlockingCollection<OMNM>();
        private readonly List<OMNM> PRI_oUpdates = new List<OMNM>();

        public Client(int iPort, bool bTls = false)
        {
            // the indicator link: TLS, mode 2 and the certificate named localhost, as 007 opens it
            PRI_oStream = bTls ? (OMStream)new OMSslClientStream("127.0.0.1", iPort, null, 0, "test", "127.0.0.1:" + iPort,
                                                               OMTags.OM_PASS_NORMAL, OMTags.OM_ENCODE_PLAIN, null, "localhost")
                : new OMClientStream("127.0.0.1", iPort, null, 0, "test", "127.0.0.1:" + iPort, OMTags.OM_PASS_NORMAL, OMTags.OM_ENCODED_BIN);
            Thread oReader = new Thread(() =>
            {
                try
                {
                    OMMessage oMsg;
                    while ((oMsg = PRI_oStream.OMgetMessage()) != null)
                    {
                        PRI_oIn.Add(new OMNM(oMsg));
                    }
                }
                catch (Exception)
                {
                }
            });
            oReader.IsBackground = true;
            oReader.Start();
        }

        public void Send(OMNM oNm)
        {
            PRI_oStream.OMputMessage(oNm.OMwriteMsg());
        }

        public OMRequest Ask(string sName, params string[] asIdsAndValues)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(0, sName);
            for (int i = 0; i < asIdsAndValues.Length; i += 2)
            {
                oNm.OMaddData(Int32.Parse(asIdsAndValues[i]), asIdsAndValues[i + 1]);
            }
            OMRequest oRq = new OMRequest(oNm, true, true, false, null);
            Send(oNm);
            while (!oRq.OMisDone())
            {
                OMNM oIn = Next();
                if (!oRq.OMconsume(oIn))
                {
                    PRI_oUpdates.Add(oIn);
                }
            }
            return oRq;
        }

        public OMRequest Login(string sUser, string sPassword, string sSource = null)
        {
            return sSource == null ? Ask("client_login", "31003", sUser, "30004", Md5(sPassword))
                : Ask("client_login", "31003", sUser, "30004", Md5(sPassword), "10999", sSource);
        }

        public static string Md5(string sText)
        {
            using (MD5 oMd5 = MD5.Create())
            {
                return BitConverter.ToString(oMd5.ComputeHash(Encoding.UTF8.GetBytes(sText)));
            }
        }

        /// <summary>
        /// The first update, kept or still to come, that the test takes.
        /// </summary>
        public OMNM WaitFor(Func<OMNM, bool> oTest)
        {
            OMNM oNm = PRI_oUpdates.Find(x => oTest(x));
            while (oNm == null)
            {
                OMNM oIn = Next();
                if (oTest(oIn))
                {
                    oNm = oIn;
                }
            }
            PRI_oUpdates.Remove(oNm);
            return oNm;
        }

        private OMNM Next()
        {
            OMNM oNm;
            if (!PRI_oIn.TryTake(out oNm, 10000))
            {
                throw new TimeoutException("nothing read for 10 s");
            }
            return oNm;
        }

        public void Dispose()
        {
            PRI_oStream.OMcloseStream();
        }
    }

    public class ServerTests : IDisposable
    {
        private readonly stubs.server.Server PRI_oServer;
        private readonly ServerData PRI_oData;

        public ServerTests()
        {
            PRI_oData = ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(ServerTests).Assembly.Location), "server.tbl"));
            PRI_oData.Ports.Clear();
            foreach (string sLink in new[] { ServerData.LICENCE, "order", "rms", "price", "indicator" })
            {
                // a port just freed may come back from the next ask: each link gets its own
                int iPort;
                do
                {
                    iPort = FreePort();
                }
                while (PRI_oData.Ports.Exists(p => p.Value == iPort));
                PRI_oData.SetPort(sLink, iPort);
            }
            PRI_oData.TickMs = 50;
            PRI_oServer = new stubs.server.Server(PRI_oData);
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        private Client Connect(string sLink, string sUser = "demo")
        {
            Client oClient = new Client(PRI_oData.GetPort(sLink));
            OMRequest oRq = oClient.Login(sUser, sUser);
            Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
            return oClient;
        }

        private static OMNM Msg(OMRequest oRq, int i)
        {
            return (OMNM)oRq.OMgetRp(0).OMgetRpMsgs()[i];
        }

        /// <summary>
        /// On the indicator link (TLS with the run's certificate, see makecert.sh) a source login
        /// with a wrong password is refused; change_password sets the source's password for the
        /// next login, which then refuses the old one.
        /// </summary>
        [Fact]
        public void A_source_password_change_holds_for_the_next_source_login()
        {
            using (Client oInd = new Client(PRI_oData.GetPort("indicator"), true))
            {
                Assert.NotEqual(0, oInd.Login("demo", "wrong", "MRN").OMgetRp(0).OMgetRpCode());
                Assert.Equal(0, oInd.Login("demo", "demo", "MRN").OMgetRp(0).OMgetRpCode());
                Assert.Equal(0, oInd.Ask("change_password", "54023", Client.Md5("demo"), "54022", Client.Md5("secret"), "10999", "MRN").OMgetRp(0).OMgetRpCode());
            }
            using (Client oInd = new Client(PRI_oData.GetPort("indicator"), true))
            {
                Assert.NotEqual(0, oInd.Login("demo", "demo", "MRN").OMgetRp(0).OMgetRpCode());
                Assert.Equal(0, oInd.Login("demo", "secret", "MRN").OMgetRp(0).OMgetRpCode());
            }
        }

        [Fact]
        public void A_login_is_acknowledged_as_the_client_checks_it_and_a_wrong_password_is_refused()
        {
            using (Client oClient = new Client(PRI_oData.GetPort("order")))
            {
                OMRequest oRq = oClient.Login("demo", "wrong");
                Assert.NotEqual(0, oRq.OMgetRp(0).OMgetRpCode());

                oRq = oClient.Login("demo", "demo");
                OMNM oAck = Msg(oRq, 0);
                // doInitialCheck takes a 32766 other than "0" and "7" with a reply code of 0 as success
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                Assert.True(oAck.OMgetFieldCount(32766) > 0);
                Assert.NotEqual("0", oAck.OMgetDataString(32766, 0));
                Assert.NotEqual("7", oAck.OMgetDataString(32766, 0));
                Assert.Equal(oRq.OMgetId(), oAck.OMgetDataString(32760, oAck.OMgetFieldCount(32760) - 1));

                oRq = oClient.Ask("get_login_info");
                Assert.Equal("3", Msg(oRq, 0).OMgetDataString(54036, 0));
                Assert.Equal("FCM1", Msg(oRq, 0).OMgetDataString(54013, 0));
                Assert.Equal("IB1", Msg(oRq, 0).OMgetDataString(54014, 0));

                // a list: one record a message with the continue flag, then the closing message
                oRq = oClient.Ask("list_accounts_user");
                IList<object> oMsgs = new List<object>();
                foreach (object o in oRq.OMgetRp(0).OMgetRpMsgs()) oMsgs.Add(o);
                Assert.Equal(3, oMsgs.Count);
                Assert.Equal("A1001", ((OMNM)oMsgs[0]).OMgetDataString(54008, 0));
                Assert.Equal("1", ((OMNM)oMsgs[0]).OMgetDataString(46003, 0));
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
            }
        }

        [Fact]
        public void A_market_order_fills_at_the_ask_and_its_order_fill_and_position_updates_follow()
        {
            using (Client oOrders = Connect("order"))
            using (Client oRms = Connect("rms"))
            {
                OMRequest oRq = oOrders.Ask("place_order", "54008", "A1001", "10101", "CME", "10100", "ESZ6",
                                            "12003", "B", "12004", "2", "12008", "M", "12005", "DAY", "54120", "gui1");
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                string sId = Msg(oRq, 0).OMgetDataString(10300, 0);
                Assert.Equal("gui1", Msg(oRq, 0).OMgetDataString(54120, 0));

                oOrders.WaitFor(x => x.OMgetDataString(10300, 0) == sId && x.OMgetDataString(10303, 0) == "Order received from client");
                OMNM oFill = oOrders.WaitFor(x => x.OMgetFieldCount(10311) > 0);
                Assert.Equal(sId, oFill.OMgetDataString(10300, 0));
                Assert.Equal("2", oFill.OMgetDataString(10308, 0));
                Assert.True(Double.Parse(oFill.OMgetDataString(10307, 0), System.Globalization.CultureInfo.InvariantCulture) > 0);
                OMNM oDone = oOrders.WaitFor(x => x.OMgetDataString(10300, 0) == sId && x.OMgetDataString(10303, 0) == "complete");
                Assert.Equal("F", oDone.OMgetDataString(49273, 0));
                Assert.Equal(0, oDone.OMgetFieldCount(32767));

                OMNM oPos = oRms.WaitFor(x => x.OMgetFieldCount(54263) > 0 && x.OMgetDataString(56967, 0) != "0");
                Assert.Equal("ESZ6", oPos.OMgetDataString(10100, 0));
                Assert.Equal("2", oPos.OMgetDataString(56967, 0));
                oRms.WaitFor(x => x.OMgetFieldCount(54262) > 0);

                oRq = oOrders.Ask("show_fills", "54008", "A1001");
                Assert.Equal(sId, Msg(oRq, 0).OMgetDataString(10300, 0));
            }
        }

        [Fact]
        public void A_resting_limit_order_is_modified_and_cancelled_and_a_bad_order_is_refused()
        {
            using (Client oOrders = Connect("order"))
            {
                OMRequest oRq = oOrders.Ask("place_order", "54008", "A1001", "10101", "CME", "10100", "ESZ6",
                                            "12003", "B", "12004", "1", "12008", "L", "10306", "5000.00", "12005", "DAY");
                string sId = Msg(oRq, 0).OMgetDataString(10300, 0);
                oOrders.WaitFor(x => x.OMgetDataString(10300, 0) == sId && x.OMgetDataString(10303, 0) == "open");

                oRq = oOrders.Ask("modify_order", "10300", sId, "54008", "A1001", "12004", "3", "10306", "5001.00");
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                OMNM oOpen = oOrders.WaitFor(x => x.OMgetDataString(10300, 0) == sId && x.OMgetDataString(10303, 0) == "open");
                Assert.Equal("3", oOpen.OMgetDataString(12004, 0));
                Assert.Equal("5001.00", oOpen.OMgetDataString(10306, 0));

                oRq = oOrders.Ask("show_orders", "54008", "A1001");
                Assert.Equal(sId, Msg(oRq, 0).OMgetDataString(10300, 0));

                oRq = oOrders.Ask("pull_order", "10300", sId, "54008", "A1001");
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                OMNM oDone = oOrders.WaitFor(x => x.OMgetDataString(10300, 0) == sId && x.OMgetDataString(10303, 0) == "complete");
                Assert.Equal("C", oDone.OMgetDataString(49273, 0));
                Assert.NotEqual(0, oOrders.Ask("pull_order", "10300", sId).OMgetRp(0).OMgetRpCode());

                oRq = oOrders.Ask("place_order", "54008", "NOACC", "10101", "CME", "10100", "ESZ6",
                                  "12003", "B", "12004", "1", "12008", "M");
                Assert.NotEqual(0, oRq.OMgetRp(0).OMgetRpCode());
            }
        }

        [Fact]
        public void A_subscribed_symbol_has_an_image_and_ticks_on_the_price_link()
        {
            using (Client oPrices = Connect("price"))
            {
                OMRequest oRq = oPrices.Ask("image_request", "10100", "ESZ6", "10101", "CME");
                Assert.Equal("6012.00", Msg(oRq, 0).OMgetDataString(22, 0));
                Assert.Equal("6012.50", Msg(oRq, 0).OMgetDataString(25, 0));

                OMNM oSub = new OMNM();
                oSub.OMaddData(10100, "ESZ6");
                oSub.OMaddData(10101, "CME");
                oSub.OMaddData(0, "subscribe");
                oPrices.Send(oSub);
                // a tick (6) comes after the emptied book levels (54282) the quote left
                OMNM oTick = oPrices.WaitFor(x => x.OMgetDataString(10100, 0) == "ESZ6" && x.OMgetFieldCount(6) > 0);
                Assert.Equal(0, oTick.OMgetFieldCount(32767));
                Assert.True(oTick.OMgetFieldCount(22) > 0 && oTick.OMgetFieldCount(54282) > 0);
            }
        }

        /// <summary>
        /// A working order shows on its position (54037); a fill closes the oldest open fills
        /// first (first in, first out) and an exit flattens what is left: the performance history
        /// holds each round trip, dated and paged.
        /// </summary>
        [Fact]
        public void Positions_carry_working_quantities_exits_flatten_and_round_trips_are_first_in_first_out()
        {
            using (Client oOrders = Connect("order"))
            using (Client oRms = Connect("rms"))
            {
                oOrders.Ask("place_order", "54008", "A1001", "10101", "CME", "10100", "ESZ6", "12003", "B", "12004", "1", "12008", "L", "10306", "5000.00");
                Assert.Equal("0", oRms.WaitFor(x => x.OMgetDataString(54037, 0) == "1").OMgetDataString(56967, 0));
                oOrders.Ask("place_order", "54008", "A1001", "10101", "CME", "10100", "ESZ6", "12003", "B", "12004", "2", "12008", "M");
                oOrders.Ask("place_order", "54008", "A1001", "10101", "CME", "10100", "ESZ6", "12003", "S", "12004", "3", "12008", "M");
                OMRequest oRq = oOrders.Ask("exit_position", "54008", "A1001", "10101", "CME", "10100", "ESZ6");
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                Assert.Equal("2", oRms.WaitFor(x => x.OMgetFieldCount(57405) > 0).OMgetDataString(10308, 0));
                OMNM oFlat = oRms.WaitFor(x => x.OMgetFieldCount(54263) > 0 && x.OMgetDataString(54260, 0) == "3" && x.OMgetDataString(54261, 0) == "3");
                Assert.Equal("0", oFlat.OMgetDataString(53378, 0));

                oRq = oRms.Ask("show_performance_history", "54008", "A1001");
                Assert.Equal(3, oRq.OMgetRp(0).OMgetRpMsgs().Count);
                Assert.Equal("B 2 S", Msg(oRq, 0).OMgetDataString(57422, 0) + " " + Msg(oRq, 0).OMgetDataString(10308, 0) + " " + Msg(oRq, 0).OMgetDataString(57423, 0));
                Assert.Equal("S 1 B", Msg(oRq, 1).OMgetDataString(57422, 0) + " " + Msg(oRq, 1).OMgetDataString(10308, 0) + " " + Msg(oRq, 1).OMgetDataString(57423, 0));
                // bought at the ask, sold at the bid: two ticks of 12.50 lost a contract
                Assert.Equal("-50.00", Msg(oRq, 0).OMgetDataString(57406, 0));
                Assert.Equal("-2", Msg(oRq, 0).OMgetDataString(54225, 0));

                oRq = oRms.Ask("show_performance_history", "54008", "A1001", "10112", "1", "54020", "5");
                Assert.Equal("S", Msg(oRq, 0).OMgetDataString(57422, 0));
                oRq = oRms.Ask("show_performance_history", "54008", "A1001", "53002", DateTime.UtcNow.AddDays(1).ToString("yyyyMMdd"));
                Assert.Equal(1, oRq.OMgetRp(0).OMgetRpMsgs().Count);
            }
        }

        /// <summary>
        /// edit_sod sets the account's start-of-day position: the position's net quantity takes
        /// it, the sod fill goes out and show_fills lists it, and an exit flattens it.
        /// </summary>
        [Fact]
        public void An_edited_start_of_day_position_changes_the_position_and_is_listed_as_a_sod_fill()
        {
            using (Client oOrders = Connect("order"))
            using (Client oRms = Connect("rms"))
            {
                OMRequest oRq = oOrders.Ask("edit_sod", "54008", "A1001", "10101", "CME", "10100", "NQZ6", "12003", "S", "10308", "2", "10307", "21400.00");
                Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
                Assert.Equal("2", oOrders.WaitFor(x => x.OMgetDataString(20001, 0) == "sod_modify").OMgetDataString(10308, 0));
                oRms.WaitFor(x => x.OMgetDataString(10100, 0) == "NQZ6" && x.OMgetDataString(56967, 0) == "-2");
                oRq = oOrders.Ask("show_fills", "54008", "A1001");
                OMNM oSod = Msg(oRq, 0);
                Assert.Equal("sod S 2 21400.00", oSod.OMgetDataString(20001, 0) + " " + oSod.OMgetDataString(12003, 0) + " " + oSod.OMgetDataString(10308, 0) + " " + oSod.OMgetDataString(10307, 0));
                oOrders.Ask("exit_position", "54008", "A1001", "10101", "CME", "10100", "NQZ6");
                Assert.Equal("2", oRms.WaitFor(x => x.OMgetDataString(10100, 0) == "NQZ6" && x.OMgetDataString(56967, 0) == "0").OMgetDataString(54260, 0));
            }
        }

        [Fact]
        public void An_accepted_agreement_moves_to_the_accepted_list_with_its_time_and_is_sent_to_the_user()
        {
            using (Client oRep = Connect("order"))
            {
                Assert.Equal(3, oRep.Ask("list_unaccepted_agreements").OMgetRp(0).OMgetRpMsgs().Count);
                Assert.Equal(0, oRep.Ask("accept_agreement", "31003", "demo", "53407", "AG1").OMgetRp(0).OMgetRpCode());
                Assert.NotEqual(0, oRep.Ask("accept_agreement", "31003", "demo", "53407", "AG9").OMgetRp(0).OMgetRpCode());
                Assert.Equal("accepted", oRep.WaitFor(x => x.OMgetDataString(53407, 0) == "AG1" && x.OMgetFieldCount(53427) > 0).OMgetDataString(53426, 0));

                OMRequest oRq = oRep.Ask("list_accepted_agreements");
                Assert.Equal("AG1", Msg(oRq, 0).OMgetDataString(53407, 0));
                Assert.True(Msg(oRq, 0).OMgetFieldCount(53427) > 0);
                Assert.Equal("AG2", Msg(oRep.Ask("list_unaccepted_agreements"), 0).OMgetDataString(53407, 0));
            }
        }

        [Fact]
        public void Cash_on_hand_starts_at_the_data_file_and_risk_settings_are_kept_at_their_level()
        {
            using (Client oOrders = Connect("order"))
            using (Client oRms = Connect("rms"))
            {
                Assert.Equal("100000.00", Msg(oOrders.Ask("get_cash_on_hand", "54008", "A1001"), 0).OMgetDataString(56971, 0));
                Assert.Equal("25000.00", Msg(oOrders.Ask("show_positions", "54008", "A1002"), 0).OMgetDataString(56971, 0));
                Assert.Equal(0, oOrders.Ask("set_cash_on_hand", "54008", "A1001", "56971", "250", "24000", "subtract").OMgetRp(0).OMgetRpCode());
                Assert.Equal("99750.00", oRms.WaitFor(x => x.OMgetFieldCount(56971) > 0 && x.OMgetFieldCount(54262) > 0).OMgetDataString(56971, 0));
                Assert.NotEqual(0, oOrders.Ask("set_cash_on_hand", "54008", "A1001", "56971", "1", "24000", "double").OMgetRp(0).OMgetRpCode());

                oOrders.Ask("set_product_risk_management", "54008", "A1001", "10101", "CME", "749", "ES", "57007", "5", "10105", "5");
                oOrders.Ask("set_account_risk_management", "54008", "A1001", "57007", "20");
                oOrders.Ask("set_user_account_risk_management", "54008", "A1001", "31045", "3600");
                Assert.Equal("5", Msg(oOrders.Ask("get_product_risk_management", "54008", "A1001"), 0).OMgetDataString(57007, 0));
                // the account's level: its settings, the Trader tab's and the data file's limits (not a product's)
                OMNM oAcc = Msg(oOrders.Ask("get_account_risk_management", "54008", "A1001"), 0);
                Assert.Equal("20 99750.00 3600 100", oAcc.OMgetDataString(57007, 0) + " " + oAcc.OMgetDataString(56971, 0) + " " + oAcc.OMgetDataString(31045, 0) + " " + oAcc.OMgetDataString(10105, 0));
                Assert.Equal(1, oOrders.Ask("get_account_risk_management", "54008", "A1002").OMgetRp(0).OMgetRpMsgs().Count);

                oOrders.Ask("set_account_risk_management", "54013", "FCM1", "57007", "900");
                OMNM oFcm = Msg(oOrders.Ask("get_clearing_limits"), 0);
                Assert.Equal("FCM1 Demo Clearing Firm 900", oFcm.OMgetDataString(54013, 0) + " " + oFcm.OMgetDataString(28562, 0) + " " + oFcm.OMgetDataString(57007, 0));
                Assert.Equal("FCM1", Msg(oOrders.Ask("show_clearing_limits"), 0).OMgetDataString(53184, 0));

                oOrders.Ask("set_smac_account_product", "54013", "FCM1", "54014", "IB1", "54008", "A1001", "749", "NQ", "10101", "CME", "53389", "enabled");
                Assert.Equal("A1001", oOrders.WaitFor(x => x.OMgetDataString(53389, 0) == "enabled").OMgetDataString(54008, 0));
            }
        }

        /// <summary>
        /// Range bars close once their high and low are the range apart, volume bars once their
        /// trades' sizes reach the volume (a trade is at most 9), each after the one before; a
        /// published range bar goes out live as it closes.
        /// </summary>
        [Fact]
        public void Range_and_volume_bars_group_the_trades_and_a_published_range_bar_goes_out_live()
        {
            using (Client oPrices = Connect("price"))
            {
                OMNM oSub = new OMNM();
                oSub.OMaddData(10100, "ESZ6");
                oSub.OMaddData(10101, "CME");
                oSub.OMaddData(0, "subscribe");
                oPrices.Send(oSub);
                Thread.Sleep(3000);
                Func<OMNM, int, double> Num = (b, i) => double.Parse(b.OMgetDataString(i < 4 ? 19201 : i, i < 4 ? i : 0), System.Globalization.CultureInfo.InvariantCulture);
                Func<string, string, List<OMNM>> Bars = (sName, sField) => oPrices.Ask(sName, "10100", "ESZ6", "10101", "CME", sField, sField == "19206" ? "1.00" : "20")
                    .OMgetRp(0).OMgetRpMsgs().Cast<OMNM>().Where(b => b.OMgetFieldCount(19202) > 0).ToList();
                List<OMNM> oRange = Bars("get_range_bars", "19206"), oVolume = Bars("get_volume_bars", "19212");
                Assert.True(oRange.Count > 1 && oVolume.Count > 1);
                Assert.All(oRange, b => Assert.True(Num(b, 2) - Num(b, 3) >= 1));
                Assert.All(oVolume, b => Assert.InRange(Num(b, 19205), 20, 28));
                Assert.All(oVolume.GetRange(1, oVolume.Count - 1), b => Assert.True(Num(b, 19202) >= Num(oVolume[oVolume.IndexOf(b) - 1], 19202)));

                oPrices.Ask("publish_range_bars", "10100", "ESZ6", "10101", "CME", "19206", "1.00");
                OMNM oLive = oPrices.WaitFor(x => x.OMgetDataString(19206, 0) == "1.00");
                Assert.True(Num(oLive, 2) - Num(oLive, 3) >= 1 && Num(oLive, 19202) >= Num(oRange[oRange.Count - 1], 19202));
            }
        }

        [Fact]
        public void Account_info_carries_the_account_record_and_the_limits_kept_for_it()
        {
            using (Client oOrders = Connect("order"))
            {
                oOrders.Ask("set_account_risk_management", "54008", "A1001", "54009", "35");
                OMNM oAcc = Msg(oOrders.Ask("get_account_info", "54008", "A1001", "54014", "IB1"), 0);
                Assert.Equal("Demo Futures active 250000.00 35", string.Join(" ", Array.ConvertAll(new[] { 54002, 54003, 56970, 54009 }, i => oAcc.OMgetDataString(i, 0))));
                Assert.NotEqual(0, oOrders.Ask("get_account_info", "54008", "A1001", "54014", "IB2").OMgetRp(0).OMgetRpCode());
            }
        }

        [Fact]
        public void The_licence_server_answers_with_a_refusal()
        {
            string sSrvr = "127.0.0.1:" + PRI_oData.GetPort(ServerData.LICENCE);

            // a refusal (false), not an unreachable server (an exception)
            Assert.False(TestLicence.Ask(sSrvr));
        }
    }
}
