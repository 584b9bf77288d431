// Stands in for the trading back end and the licence server that 007 logs in to: the data the
// stand-in answers from (users, firms, accounts, routes, symbols, agreements and its ports), read
// from a plain '|' table (data/server.tbl).
using System;
using System.Collections.Generic;
using System.IO;

namespace stubs.server
{
    public class User
    {
        public string Name, Password, Type, FcmId, IbId, FirstName, LastName;
        // set_user_status: "disabled" refuses its login
        public string Status;
    }

    public class Account
    {
        public string Id, Name, FcmId, IbId, User, Cash;
        public SortedDictionary<int, string> Risk = new SortedDictionary<int, string>();
    }

    public class Route
    {
        public string Exchange, Code, FcmId, IbId, Primary;
    }

    public class Symbol
    {
        public string Exchange, Name, Product, Description, Type;
        public double TickSize, PointValue;
        // an option's underlying symbol, expiry (yyyyMMdd), strike and side (Call or Put)
        public string Underlying, Expiry, Strike, PutCall;
        // a binary contract's underlying, expiry (yyyyMMdd), strike, contract type and period
        public string[] Binary;
        // a strategy's or synthetic's legs (exchange, symbol, signed ratio or weight, price multiplier)
        public List<string[]> Legs;
        // the tick table its prices step by, when they step by price band rather than one tick size
        public string TickTable;

        public string Key
        {
            get { return Exchange + "|" + Name; }
        }
    }

    public class Agreement
    {
        public string Id, Title, Mandatory, Text;
    }

    public class ServerData
    {
        public const string LICENCE = "licence";
        public const string SINK = "sink";

        public string Address = "127.0.0.1";
        public List<KeyValuePair<string, int>> Ports = new List<KeyValuePair<string, int>>();
        public int TickMs = 1000;
        public bool Aggregator;
        public string CopySystem;
        public string Entitlements = "disabled";
        public List<User> Users = new List<User>();
        public Dictionary<string, string> Fcms = new Dictionary<string, string>();
        public List<string[]> Ibs = new List<string[]>();
        public Dictionary<string, SortedDictionary<int, string>> IbRisk = new Dictionary<string, SortedDictionary<int, string>>();
        public List<Account> Accounts = new List<Account>();
        public List<Route> Routes = new List<Route>();
        public List<Symbol> Symbols = new List<Symbol>();
        public Dictionary<string, double> Prices = new Dictionary<string, double>();
        public List<Agreement> Agreements = new List<Agreement>();
        // tick tables by name: their bands (price from, operator, price to, operator, tick increment)
        public Dictionary<string, List<string[]>> TickTables = new Dictionary<string, List<string[]>>();
        public List<string[]> NoTrade = new List<string[]>();
        public SortedDictionary<string, string[]> EasyToBorrow = new SortedDictionary<string, string[]>();
        public List<string[]> Margins = new List<string[]>();
        public List<string[]> Allocations = new List<string[]>();
        // commission templates' fees and share levels, their records as the data file gives them
        public List<string[]> Commissions = new List<string[]>();
        // an exchange's trading schedule: exchange, time of day (HH:mm UTC), market mode
        public List<string[]> Schedules = new List<string[]>();
        // start-of-day positions: account, exchange, symbol, signed quantity, price
        public List<string[]> Sods = new List<string[]>();
        public List<string[]> Sources = new List<string[]>();
        public List<string[]> Indicators = new List<string[]>();
        // the indicator link's certificate (PKCS#12, empty password), made for the run by makecert.sh
        public string Certificate = Environment.GetEnvironmentVariable("STANDIN_CERTIFICATE");

        public static ServerData Load(string sFile)
        {
            ServerData oData = new ServerData();

            foreach (string sLine in File.ReadAllLines(sFile))
            {
                if (sLine.Trim().Length == 0 || sLine.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] a = sLine.Split('|');
                for (int i = 0; i < a.Length; i++)
                {
                    a[i] = a[i].Trim();
                }
                oData.Add(a);
            }
            return oData;
        }

        private void Add(string[] a)
        {
            switch (a[0])
            {
                case "listen":
                    Address = a[1];
                    break;
                case "port":
                    SetPort(a[1], Int32.Parse(a[2]));
                    break;
                case "tick":
                    TickMs = Int32.Parse(a[1]);
                    break;
                case "aggregator":
                    Aggregator = a[1] == "yes";
                    break;
                case "copier":
                    CopySystem = a[1];
                    break;
                case "entitlements":
                    Entitlements = a[1];
                    break;
                case "user":
                    Users.Add(new User { Name = a[1], Password = a[2], Type = a[3], FcmId = a[4], IbId = a[5], FirstName = a[6], LastName = a[7] });
                    break;
                case "fcm":
                    Fcms[a[1]] = a[2];
                    break;
                case "ib":
                    Ibs.Add(new string[] { a[1], a[2], a[3] });
                    break;
                case "account":
                    Accounts.Add(new Account { Id = a[1], Name = a[2], FcmId = a[3], IbId = a[4], User = a[5], Cash = a.Length > 6 ? a[6] : "0" });
                    break;
                case "risk":
                    if (FindAccount(a[1]) == null && !IbRisk.ContainsKey(a[1]))
                    {
                        IbRisk[a[1]] = new SortedDictionary<int, string>();
                    }
                    for (int i = 2; i < a.Length; i++)
                    {
                        (FindAccount(a[1]) == null ? IbRisk[a[1]] : FindAccount(a[1]).Risk)[Int32.Parse(a[i].Split('=')[0])] = a[i].Split('=')[1];
                    }
                    break;
                case "route":
                    Routes.Add(new Route { Exchange = a[1], Code = a[2], FcmId = a[3], IbId = a[4], Primary = a[5] });
                    break;
                case "symbol":
                    Symbol oSym = new Symbol { Exchange = a[1], Name = a[2], Product = a[3], Description = a[4], TickSize = Double.Parse(a[6], System.Globalization.CultureInfo.InvariantCulture), Type = a[7],
                        PointValue = a.Length > 8 ? Double.Parse(a[8], System.Globalization.CultureInfo.InvariantCulture) : 1 };
                    if (a.Length > 12)
                    {
                        oSym.Underlying = a[9];
                        oSym.Expiry = a[10];
                        oSym.Strike = a[11];
                        oSym.PutCall = a[12];
                    }
                    Symbols.Add(oSym);
                    Prices[oSym.Key] = Double.Parse(a[5], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "binary":
                    Add(new[] { "symbol", a[1], a[2], a[3], a[4], a[5], a[6], "binary", a[7] });
                    Symbols[Symbols.Count - 1].Binary = new[] { a[8], a[9], a[10], a[11], a[12] };
                    break;
                case "ticktable":
                    if (!TickTables.ContainsKey(a[1]))
                    {
                        TickTables[a[1]] = new List<string[]>();
                    }
                    TickTables[a[1]].Add(new string[] { a[2], a[3], a[4], a[5], a[6] });
                    break;
                case "ticks":
                    FindSymbol(a[1], a[2]).TickTable = a[3];
                    break;
                case "notrade":
                    NoTrade.Add(new string[] { a[1], a[2], a[3], a[4], a[5], a[6] });
                    break;
                case "etb":
                    EasyToBorrow[a[1]] = new string[] { a[1], a[2], a[3] };
                    break;
                case "margin":
                    Margins.Add(new string[] { a[1], a[2], a[3], a[4], a[5] });
                    break;
                case "allocation":
                    Allocations.Add(new string[] { a[1], a[2], a[3], a[4] });
                    break;
                case "commission":
                case "commissionlevel":
                    Commissions.Add(a);
                    break;
                case "schedule":
                    Schedules.Add(new string[] { a[1], a[2], a[3] });
                    break;
                case "sod":
                    Sods.Add(new string[] { a[1], a[2], a[3], a[4], a[5] });
                    break;
                case "source":
                    Sources.Add(new string[] { a[1], a[2], a[3], a[4] });
                    break;
                case "indicator":
                    Indicators.Add(new string[] { a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8] });
                    break;
                case "agreement":
                    Agreements.Add(new Agreement { Id = a[1], Title = a[2], Mandatory = a[3], Text = a[4] });
                    break;
                default:
                    throw new InvalidDataException("unknown record " + a[0]);
            }
        }

        /// <summary>
        /// Sets the port of a link, replacing the one the table gave (a sink keeps all of its ports).
        /// </summary>
        public void SetPort(string sLink, int iPort)
        {
            if (sLink != SINK)
            {
                Ports.RemoveAll(p => p.Key == sLink);
            }
            Ports.Add(new KeyValuePair<string, int>(sLink, iPort));
        }

        public int GetPort(string sLink)
        {
            foreach (KeyValuePair<string, int> p in Ports)
            {
                if (p.Key == sLink)
                {
                    return p.Value;
                }
            }
            return 0;
        }

        public User FindUser(string sName)
        {
            return Users.Find(u => u.Name == sName);
        }

        public Symbol FindSymbol(string sExchange, string sName)
        {
            return Symbols.Find(s => s.Exchange == sExchange && s.Name == sName);
        }

        public Account FindAccount(string sId)
        {
            return Accounts.Find(a => a.Id == sId);
        }

        /// <summary>
        /// The accounts a user sees: a trader its own, an IB those of its IB, an FCM those of its FCM.
        /// </summary>
        public List<Account> AccountsOf(User oUser)
        {
            switch (oUser.Type)
            {
                case "1":
                    return Accounts.FindAll(a => a.FcmId == oUser.FcmId);
                case "2":
                    return Accounts.FindAll(a => a.FcmId == oUser.FcmId && a.IbId == oUser.IbId);
                default:
                    return Accounts.FindAll(a => a.User == oUser.Name);
            }
        }
    }
}
