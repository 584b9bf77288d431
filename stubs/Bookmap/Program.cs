// Stand-in for Bookmap, the order flow program that 007's BMClient downloads with a Java runtime and starts as
// "java.exe -jar Bookmap.jar" (a test or a try puts this program where BMClient finds that download finished).
// As BMClient reads it, it prints a session token and then the port it takes BMClient's connection on, and answers
// BMClient's JSON messages (one a line) from what they carry and what it keeps:
//   login                      - logged in when it carries the printed token and a key lies at the keys path given
//                                (-DforceWeltenoKeysPath=...\Keys)
//   adapter_connect            - its adapter logs in to the program's plug-in host (ElneVo's plain text point
//                                127.0.0.1:3011) with the login data it carries, and reports the outcome
//   instrument_subcribe        - asks the plug-in host for the symbol's image: instrument_added and
//                                instrument_orderbook_ready (then watches it there), or instrument_not_found
//   instrument_unsubcribe      - drops the instrument and its watch at the plug-in host
//   chart_embed, chart_swap, chart_hide, change_selected_account_client_request - keeps, renames, hides, sets the
//                                account of an instrument's chart (its drawing is left out: a renderer)
//   save_chart_settings_client_request - answers the chart's kept settings, which a later chart_embed restores
// It ends when BMClient's connection closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using com.prideren.omne.om;

namespace standin.bookmap
{
    public static class Program
    {
        private static readonly JavaScriptSerializer PRI_oJson = new JavaScriptSerializer();
        private static readonly Dictionary<string, string[]> PRI_oInstruments = new Dictionary<string, string[]>();
        private static readonly Dictionary<string, Dictionary<string, object>> PRI_oCharts = new Dictionary<string, Dictionary<string, object>>();
        private static readonly Dictionary<string, OMNM> PRI_oReplies = new Dictionary<string, OMNM>();
        private static StreamWriter PRI_oOut;
        private static OMClientStream PRI_oAdapter;
        private static int PRI_iSeq;

        public static int Main(string[] sArgs)
        {
            string sKeys = sArgs.Where(a => a.StartsWith("-DforceWeltenoKeysPath=")).Select(a => a.Substring(a.IndexOf('=') + 1)).FirstOrDefault();
            string sToken = Guid.NewGuid().ToString("N");
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            Console.WriteLine(sToken);
            Console.WriteLine(((IPEndPoint)oListener.LocalEndpoint).Port);
            Console.Out.Flush();
            using (TcpClient oClient = oListener.AcceptTcpClient())
            {
                StreamReader oIn = new StreamReader(oClient.GetStream(), new UTF8Encoding(false));
                PRI_oOut = new StreamWriter(oClient.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                string sLine;
                while ((sLine = oIn.ReadLine()) != null)
                {
                    try
                    {
                        Handle(PRI_oJson.DeserializeObject(sLine) as Dictionary<string, object> ?? new Dictionary<string, object>(), sToken, sKeys);
                    }
                    catch (Exception oEx)
                    {
                        Console.Error.WriteLine(oEx.Message);
                    }
                }
            }
            PRI_oAdapter?.OMcloseStream();
            return 0;
        }

        private static void Handle(Dictionary<string, object> oMsg, string sToken, string sKeys)
        {
            string sAlias = Text(oMsg, "alias");
            Dictionary<string, object> oChart;
            switch (Text(oMsg, "type"))
            {
                case "login":
                    bool bKey = sKeys != null && Directory.Exists(Path.Combine(sKeys, "Keys")) && Directory.GetFiles(Path.Combine(sKeys, "Keys")).Length > 0;
                    Send("type", Text(oMsg, "token") == sToken && bKey ? "login_successful_response" : "login_failed_response");
                    break;
                case "adapter_connect":
                    Send("type", "adapter_response", "adapter_callback", new Dictionary<string, object> { { "type", Connect(oMsg) ? "login_successful" : "login_failed" } });
                    break;
                case "instrument_subcribe":
                    {
                        // symbol "SYMBOL#handle" of instrument type "@WELTENO": its alias is SYMBOL.EXCHANGE@WELTENO#handle
                        string sSymbol = Text(oMsg, "symbol"), sExchange = Text(oMsg, "exchange");
                        int iHash = sSymbol.LastIndexOf('#');
                        string sName = iHash < 0 ? sSymbol : sSymbol.Substring(0, iHash);
                        sAlias = sName + "." + sExchange + Text(oMsg, "instrument_type") + (iHash < 0 ? "" : sSymbol.Substring(iHash));
                        OMNM oImage = PRI_oAdapter == null ? null : Ask("image_request", OMFieldIds.MNM_SYMBOL, sName, OMFieldIds.MNM_EXCHANGE, sExchange);
                        if (oImage == null || !string.IsNullOrEmpty(oImage.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0)))
                        {
                            Send("type", "instrument_response", "instrument_callback", new Dictionary<string, object> { { "type", "instrument_not_found" }, { "symbol", sSymbol } });
                            break;
                        }
                        PRI_oInstruments[sAlias] = new[] { sName, sExchange };
                        Put("subscribe", OMFieldIds.MNM_SYMBOL, sName, OMFieldIds.MNM_EXCHANGE, sExchange);
                        foreach (string sType in new[] { "instrument_added", "instrument_orderbook_ready" })
                            Send("type", "instrument_response", "instrument_callback", new Dictionary<string, object> { { "type", sType }, { "alias", sAlias } });
                        break;
                    }
                case "instrument_unsubcribe":
                    if (PRI_oInstruments.TryGetValue(sAlias, out string[] sInstrument))
                    {
                        Put("unsubscribe", OMFieldIds.MNM_SYMBOL, sInstrument[0], OMFieldIds.MNM_EXCHANGE, sInstrument[1]);
                        PRI_oInstruments.Remove(sAlias);
                        PRI_oCharts.Remove(sAlias);
                    }
                    break;
                case "chart_embed":
                    if (!PRI_oInstruments.ContainsKey(sAlias))
                        break;
                    oChart = PRI_oCharts.ContainsKey(sAlias) ? PRI_oCharts[sAlias] : new Dictionary<string, object>();
                    if (oMsg.ContainsKey("chart_settings"))
                        oChart = (Dictionary<string, object>)PRI_oJson.DeserializeObject(Encoding.UTF8.GetString(((object[])oMsg["chart_settings"]).Select(Convert.ToByte).ToArray()));
                    foreach (string sKey in new[] { "hwnd", "x", "y", "width", "height" })
                        oChart[sKey] = oMsg[sKey];
                    PRI_oCharts[sAlias] = oChart;
                    break;
                case "change_selected_account_client_request":
                    if (PRI_oCharts.TryGetValue(sAlias, out oChart))
                        oChart["account_id"] = Text(oMsg, "account_id");
                    break;
                case "chart_hide":
                    if (PRI_oCharts.TryGetValue(sAlias, out oChart))
                        oChart.Remove("hwnd");
                    break;
                case "chart_swap":
                    sAlias = Text(oMsg, "alias_to_replace");
                    if (PRI_oCharts.TryGetValue(sAlias, out oChart) && PRI_oInstruments.ContainsKey(Text(oMsg, "new_alias")))
                    {
                        PRI_oCharts.Remove(sAlias);
                        PRI_oCharts[Text(oMsg, "new_alias")] = oChart;
                    }
                    break;
                case "save_chart_settings_client_request":
                    if (PRI_oCharts.TryGetValue(sAlias, out oChart))
                        Send("type", "save_chart_settings_server_response", "alias", sAlias, "data",
                             Encoding.UTF8.GetBytes(PRI_oJson.Serialize(oChart.Where(p => p.Key != "hwnd").ToDictionary(p => p.Key, p => p.Value))).Select(b => (int)b).ToArray());
                    break;
            }
        }

        /// <summary>
        /// The adapter's login to the plug-in host with the market login data BMClient sent (the plug-in host checks
        /// the user, the password and this machine's name and network addresses).
        /// </summary>
        private static bool Connect(Dictionary<string, object> oMsg)
        {
            Dictionary<string, object> oData = oMsg.ContainsKey("login_data") ? (Dictionary<string, object>)oMsg["login_data"] : new Dictionary<string, object>();
            Func<string, string> Value = s => oData.ContainsKey(s) ? Text((Dictionary<string, object>)oData[s], "string_value") : null;
            try
            {
                PRI_oAdapter?.OMcloseStream();
                PRI_oAdapter = new OMClientStream("127.0.0.1", 3011, null, 0, "bookmap_adapter", "127.0.0.1:3011", 6, 1);
                new Thread(Read) { IsBackground = true }.Start(PRI_oAdapter);
                List<object> oFields = new List<object> { 30002, "Bookmap", 31804, "1.0", 31003, Value("username"), 30004, Value("password"), 20013, Dns.GetHostName() };
                foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                    oFields.AddRange(new object[] { 44108, oNic.GetPhysicalAddress().ToString() });
                if (!oFields.Contains(44108))
                    oFields.AddRange(new object[] { 44108, "" });
                OMNM oLogin = Ask("welteno_login", oFields.ToArray());
                return oLogin != null && string.IsNullOrEmpty(oLogin.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0));
            }
            catch (Exception oEx)
            {
                Console.Error.WriteLine(oEx.Message);
                return false;
            }
        }

        private static void Read(object oStream)
        {
            try
            {
                OMMessage oMsg;
                while ((oMsg = ((OMClientStream)oStream).OMgetMessage()) != null)
                {
                    OMNM oNm = new OMNM(oMsg);
                    for (bool b = oNm.OMfirst(); b; b = oNm.OMnext())
                    {
                        int iCount = oNm.OMgetFieldCount(OMFieldIds.MNM_USER_MSG);
                        if (iCount == 0)
                            continue;
                        lock (PRI_oReplies)
                        {
                            PRI_oReplies[oNm.OMgetDataString(OMFieldIds.MNM_USER_MSG, iCount - 1)] = oNm.OMcopy();
                            Monitor.PulseAll(PRI_oReplies);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a request to the plug-in host, marked with its own number, and waits for the answer so marked.
        /// </summary>
        private static OMNM Ask(string sRq, params object[] oFields)
        {
            string sSeq = Interlocked.Increment(ref PRI_iSeq).ToString();
            Put(sRq, oFields.Concat(new object[] { OMFieldIds.MNM_USER_MSG, sSeq }).ToArray());
            DateTime oEnd = DateTime.Now.AddSeconds(10);
            lock (PRI_oReplies)
            {
                while (!PRI_oReplies.ContainsKey(sSeq) && DateTime.Now < oEnd)
                    Monitor.Wait(PRI_oReplies, 250);
                PRI_oReplies.TryGetValue(sSeq, out OMNM oReply);
                PRI_oReplies.Remove(sSeq);
                return oReply;
            }
        }

        private static void Put(string sRq, params object[] oFields)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(0, sRq);
            for (int i = 0; i + 1 < oFields.Length; i += 2)
                oNm.OMaddData((int)oFields[i], (string)oFields[i + 1] ?? "");
            PRI_oAdapter?.OMputBuf(oNm.OMwriteBuf());
        }

        private static void Send(params object[] oPairs)
        {
            Dictionary<string, object> oMsg = new Dictionary<string, object>();
            for (int i = 0; i + 1 < oPairs.Length; i += 2)
                oMsg[(string)oPairs[i]] = oPairs[i + 1];
            PRI_oOut.WriteLine(PRI_oJson.Serialize(oMsg));
        }

        private static string Text(Dictionary<string, object> oMsg, string sKey)
        {
            return oMsg.TryGetValue(sKey, out object oValue) ? Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture) : null;
        }
    }
}
