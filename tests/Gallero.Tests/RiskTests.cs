using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// Risk and account windows behind a test-granted licence (launcher mode "risk"): the
    /// dashboard for the user's type, Change Password with its own checks, and the account control
    /// the server keeps for the next login.
    /// </summary>
    public class RiskTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public RiskTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(RiskTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// The trader's dashboard lists its accounts with the balances and limits of the data file,
        /// shows the P&amp;L and buy exposure of a fill the server makes (a market order it takes once the program's
        /// RMS link is logged in), and its account filter narrows the list to the account ticked.
        /// Manual Cancel refuses to go on without an order and cancels the working one chosen. An
        /// order above the account's max order qty brings the server's RMS warning up.
        /// </summary>
        [LauncherFact]
        public void TraderDashboardShowsBalancesLimitsFillPnlFiltersManualCancelAndRMSWarning()
        {
            Thread oPlacer = new Thread(() =>
            {
                for (int i = 0; i < 600 && !PRI_oServer.Sessions().Exists(s => s.Link == Server.RMS && s.User != null); i++)
                    Thread.Sleep(100);
                Thread.Sleep(8000);
                foreach (string sOrder in new[] { "L2", "M2", "L150" })
                {
                    OMNM oRq = new OMNM();
                    oRq.OMaddData(54008, "A1001");
                    oRq.OMaddData(10101, "CME");
                    oRq.OMaddData(10100, "ESZ6");
                    oRq.OMaddData(12003, "B");
                    oRq.OMaddData(12004, sOrder.Substring(1));
                    oRq.OMaddData(12008, sOrder.Substring(0, 1));
                    oRq.OMaddData(10306, "5000.00");
                    string sError;
                    PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
                }
            });
            oPlacer.IsBackground = true;
            oPlacer.Start();
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk demo complete menu:MnuRMSClick cells:IBDash:PRI_oGrid:Account"
                + " \"value:IBDash:PRI_oGrid:A1001:Account Balance\" \"value:IBDash:PRI_oGrid:A1001:Buy Limit\" value:IBDash:PRI_oGrid:A1001:PNL \"value:IBDash:PRI_oGrid:A1001:Buy Exposure:0\""
                + " click:IBDash:BnAccountFilterClick check:AccountFilter:PRI_oLvAccounts:A1002 click:AccountFilter:BnApplyClick \"cells:IBDash:PRI_oGrid:Account Name\""
                + " menu:MnuManualCancelClick click:ManualCancel:BnPullClick answer:OK pick:ManualCancel:PRI_oCbOrders:CbOrdersSelectionCommitted"
                + " click:ManualCancel:BnPullClick answer:OK: text:ManualCancel:PRI_oLblStatus text:RMSWarning:PRI_oTxtMessage", 240);
            Assert.Contains("IBDash", oResults["menu:MnuRMSClick"]);
            Assert.Equal("A1001,A1002", oResults["cells:IBDash:PRI_oGrid:Account"]);
            Assert.Equal("250000.00", oResults["value:IBDash:PRI_oGrid:A1001:Account Balance"]);
            Assert.Equal("20", oResults["value:IBDash:PRI_oGrid:A1001:Buy Limit"]);
            double dPnl;
            Assert.True(double.TryParse(oResults["value:IBDash:PRI_oGrid:A1001:PNL"], out dPnl), oResults["value:IBDash:PRI_oGrid:A1001:PNL"]);
            Assert.Equal("2", oResults["value:IBDash:PRI_oGrid:A1001:Buy Exposure:0"]);
            Assert.Contains("A1002", oResults["check:AccountFilter:PRI_oLvAccounts:A1002"]);
            Assert.Equal("Demo Equities", oResults["cells:IBDash:PRI_oGrid:Account Name"]);
            Assert.Equal("Select an order", oResults["answer:OK"]);
            Assert.StartsWith("The order may have been filled", oResults["answer:OK:"]);
            Assert.Equal("Order Completed.", oResults["text:ManualCancel:PRI_oLblStatus"]);
            Assert.Equal("Order quantity 150 exceeds the max order qty 100 of account A1001", oResults["text:RMSWarning:PRI_oTxtMessage"]);
        }

        /// <summary>
        /// With selective load the IB dashboard adds accounts through Add Account, whose account
        /// search lists the ids of the broker's accounts holding the text typed (A1001 does not);
        /// the account applied is fetched (get_account_info): the dashboard shows the buy limit the
        /// server gave it after the login.
        /// </summary>
        [LauncherFact]
        public void IBDashboardAddAccountSearchesAccountIds()
        {
            Account oAccount = PRI_oServer.Data.FindAccount("A1002");
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:Yes complete menu:MnuRMSClick click:IBDash:BnAddAccClick"
                + " check:AddAccount:PRI_oRdAccount type:AddAccount:PRI_oTxtSearch:02 click:AddAccount:BnLoadUserAccClick item:AddAccount:PRI_oLvAccounts:A"
                + " click:AddAccount:BnApplyClick \"value:IBDash:PRI_oGrid:A1002:Buy Limit\"", 180, r =>
                {
                    if (r.ContainsKey("complete"))
                        lock (oAccount.Risk)
                            oAccount.Risk[54009] = "30";
                    return false;
                });
            Assert.Equal("A1002", oResults["item:AddAccount:PRI_oLvAccounts:A"]);
            Assert.Equal("30", oResults["value:IBDash:PRI_oGrid:A1002:Buy Limit"]);
        }

        /// <summary>
        /// The IB dashboard lists the broker's accounts. Risk Parameters of an account sends a new
        /// buy limit, and Reset Auto Liquidate Threshold Value refuses an empty value and sends a
        /// new one: the server keeps both and the dashboard shows them back. The account's
        /// No-Trade Symbols and the Easy To Borrow list load from the server and a change made
        /// in each is there when the window opens again.
        /// </summary>
        [LauncherFact]
        public void IBDashboardEditsLimitsAutoLiquidateValueNoTradeSymbolsAndEasyToBorrow()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuRMSClick cells:IBDash:PRI_oGrid:Account"
                + " select:IBDash:PRI_oGrid:A1001:MnuRiskParametersClick \"value:EditRiskParam:PRI_oGdAccount::Buy Limit\" \"text:EditRiskParam:InfoText:No products\" \"edit:EditRiskParam:PRI_oGdAccount::Buy Limit:35\""
                + " click:EditRiskParam:BnApplyClick \"value:IBDash:PRI_oGrid:A1001:Buy Limit:20\" select:IBDash:PRI_oGrid:A1002:MnuResetALTVClick"
                + " click:SetAutoLiqValue:BnSetClick answer:OK type:SetAutoLiqValue:PRI_oTxtCash:1500 click:SetAutoLiqValue:BnSetClick"
                + " \"value:IBDash:PRI_oGrid:A1002:Auto Liquidate Threshold Value\" select:IBDash:PRI_oGrid:A1001:MnuNTSAccClick"
                + " value:NoTradeSymbols:PRI_oGdProduct::Symbol value:NoTradeSymbols:PRI_oGdProduct::Status edit:NoTradeSymbols:PRI_oGdProduct::Status:Disabled"
                + " click:NoTradeSymbols:BnOKClick select:IBDash:PRI_oGrid:A1001:MnuNTSAccClick value:NoTradeSymbols:PRI_oGdProduct::Status:Enabled"
                + " menu:MnuEasyToBorrowClick \"value:EasyToBorrow:PRI_oGrid:AAPL:Qty Available\" \"edit:EasyToBorrow:PRI_oGrid:AAPL:Qty Available:2500\""
                + " click:EasyToBorrow:BnSubmitClick close:EasyToBorrow menu:MnuEasyToBorrowClick \"value:EasyToBorrow:PRI_oGrid:AAPL:Qty Available:10000\"", 180);
            Assert.StartsWith("Enable selective load?", oResults["answer:No"]);
            Assert.Equal("A1001,A1002", oResults["cells:IBDash:PRI_oGrid:Account"]);
            Assert.Equal("20", oResults["value:EditRiskParam:PRI_oGdAccount::Buy Limit"]);
            Assert.Equal("kept 35", oResults["edit:EditRiskParam:PRI_oGdAccount::Buy Limit:35"]);
            Assert.Equal("35", oResults["value:IBDash:PRI_oGrid:A1001:Buy Limit:20"]);
            Assert.Contains("SetAutoLiqValue", oResults["select:IBDash:PRI_oGrid:A1002:MnuResetALTVClick"]);
            Assert.Equal("Invalid Auto Liquidate Threshold Value", oResults["answer:OK"]);
            Assert.Equal("1500", oResults["value:IBDash:PRI_oGrid:A1002:Auto Liquidate Threshold Value"]);
            Assert.Equal("NQZ6", oResults["value:NoTradeSymbols:PRI_oGdProduct::Symbol"]);
            Assert.Equal("Enabled", oResults["value:NoTradeSymbols:PRI_oGdProduct::Status"]);
            Assert.Equal("Disabled", oResults["value:NoTradeSymbols:PRI_oGdProduct::Status:Enabled"]);
            Assert.Equal("10000", oResults["value:EasyToBorrow:PRI_oGrid:AAPL:Qty Available"]);
            Assert.Equal("2500", oResults["value:EasyToBorrow:PRI_oGrid:AAPL:Qty Available:10000"]);
        }

        /// <summary>
        /// The IB dashboard sets an account's limits from a risk template file; its EOD threshold,
        /// peak balance, soft loss limit and TBill dialogs refuse an empty value and send a new one
        /// that the dashboard (TBill: its dialog opened again) shows back; a far-right risk parameter
        /// cell takes an edit. The account allocation templates load from the server and a new one
        /// saved comes back; the FCM and IB No-Trade Symbols lists load. Pull All cancels the
        /// account's working order.
        /// </summary>
        [LauncherFact]
        public void IBDashboardTemplatesAutoLiquidationDialogsNoTradeListsAndPullAll()
        {
            string sTemplate = Path.Combine(Path.GetTempPath(), "risk-template-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(sTemplate, "<?xml version=\"1.0\"?><Template><Account><BuyLimit>44</BuyLimit><MaxQty>100</MaxQty></Account></Template>");
            Order oOrder = null;
            Thread oServerSide = new Thread(() =>
            {
                for (int i = 0; i < 600 && !PRI_oServer.Sessions().Exists(s => s.Link == Server.ORDER && s.User != null); i++)
                    Thread.Sleep(100);
                OMNM oRq = new OMNM();
                oRq.OMaddData(54008, "A1001");
                oRq.OMaddData(10101, "CME");
                oRq.OMaddData(10100, "ESZ6");
                oRq.OMaddData(12003, "B");
                oRq.OMaddData(12004, "2");
                oRq.OMaddData(12008, "L");
                oRq.OMaddData(10306, "5000.00");
                string sError;
                oOrder = PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
            });
            oServerSide.IsBackground = true;
            oServerSide.Start();
            Dictionary<string, string> oResults;
            try
            {
                oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuRMSClick cells:IBDash:PRI_oGrid:Account"
                    + " select:IBDash:PRI_oGrid:A1001 click:IBDash:MnuSetRiskTemplateClick file:EditRiskParam:PRI_oOpenFileDiag:" + sTemplate
                    + " answer:OK:template \"value:IBDash:PRI_oGrid:A1001:Buy Limit:20\" select:IBDash:PRI_oGrid:A1001:MnuRiskParametersClick"
                    + " \"edit:EditRiskParam:PRI_oGdAccount::Auto Liquidate Max Min Account Balance:500\" close:EditRiskParam"
                    + " select:IBDash:PRI_oGrid:A1001:MnuResetALTVEODClick click:SetAutoLiqValueEOD:BnSetClick answer:OK:eod type:SetAutoLiqValueEOD:PRI_oTxtCash:700"
                    + " click:SetAutoLiqValueEOD:BnSetClick \"value:IBDash:PRI_oGrid:A1001:Auto Liquidate EOD Threshold Value (Trader)\""
                    + " select:IBDash:PRI_oGrid:A1001:MnuSetPeakBalClick click:SetPeakBal:BnSetClick answer:OK:peak type:SetPeakBal:PRI_oTxtCash:800"
                    + " click:SetPeakBal:BnSetClick \"value:IBDash:PRI_oGrid:A1001:Auto Liquidate Peak Balance\" select:IBDash:PRI_oGrid:A1001:MnuResetSLL_TrdClick"
                    + " type:SetAutoLiqSLLBal:PRI_oTxtCash:900 click:SetAutoLiqSLLBal:BnSetClick \"value:IBDash:PRI_oGrid:A1001:Auto Liquidate Soft Loss Limit Balance (Trader)\""
                    + " select:IBDash:PRI_oGrid:A1001:MnuSetTBillBalClick click:SetTBill:BnSetClick answer:OK:tbill type:SetTBill:PRI_oTxtCash:1000 click:SetTBill:BnSetClick"
                    + " select:IBDash:PRI_oGrid:A1001:MnuSetTBillBalClick text:SetTBill:PRI_oTxtCashOnHand"
                    + " select:IBDash:PRI_oGrid:A1001 click:IBDash:MnuPullAllOrdersClick answer:OK:pull menu:MnuEZPlaceOrderClick check:EZPlaceOrder:PRI_oChkAccTemplates click:EZPlaceOrder:BnAccTemplateConfigClick items:AccountTemplate:PRI_oCbTemplate:SPLIT"
                    + " pick:AccountTemplate:PRI_oCbTemplate:CbTemplateCommitted value:AccountTemplate:PRI_oGrid:A1002:Qty type:AccountTemplate:PRI_oCbTemplate:PAIR"
                    + " edit:AccountTemplate:PRI_oGrid:A1001:Qty:3 click:AccountTemplate:BnSaveClick items:AccountTemplate:PRI_oCbTemplate:PAIR"
                    + " select:IBDash:PRI_oGrid:A1001:MnuNTSFCMClick value:NoTradeSymbols:PRI_oGdProduct::Symbol close:NoTradeSymbols"
                    + " select:IBDash:PRI_oGrid:A1001:MnuNTSIBClick value:NoTradeSymbols:PRI_oGdProduct::Symbol:", 240);
            }
            finally
            {
                File.Delete(sTemplate);
            }
            oServerSide.Join();
            Assert.Equal("Risk template loaded", oResults["answer:OK:template"]);
            Assert.Equal("44", oResults["value:IBDash:PRI_oGrid:A1001:Buy Limit:20"]);
            Assert.Equal("kept 500", oResults["edit:EditRiskParam:PRI_oGdAccount::Auto Liquidate Max Min Account Balance:500"]);
            Assert.Equal("Invalid Auto Liquidate EOD Threshold Value", oResults["answer:OK:eod"]);
            Assert.Equal("700", oResults["value:IBDash:PRI_oGrid:A1001:Auto Liquidate EOD Threshold Value (Trader)"]);
            Assert.Equal("Invalid Auto Liquidate Peak Account Balance", oResults["answer:OK:peak"]);
            Assert.Equal("800", oResults["value:IBDash:PRI_oGrid:A1001:Auto Liquidate Peak Balance"]);
            Assert.Equal("900", oResults["value:IBDash:PRI_oGrid:A1001:Auto Liquidate Soft Loss Limit Balance (Trader)"]);
            Assert.Equal("Cash is empty", oResults["answer:OK:tbill"]);
            Assert.Equal("1000.00", oResults["text:SetTBill:PRI_oTxtCashOnHand"]);
            Assert.Equal("2", oResults["value:AccountTemplate:PRI_oGrid:A1002:Qty"]);
            Assert.Equal("PAIR,SPLIT", oResults["items:AccountTemplate:PRI_oCbTemplate:PAIR"]);
            Assert.Equal("CLF7", oResults["value:NoTradeSymbols:PRI_oGdProduct::Symbol"]);
            Assert.Equal("ESZ6", oResults["value:NoTradeSymbols:PRI_oGdProduct::Symbol:"]);
            Assert.StartsWith("PULL all working orders for account: A1001", oResults["answer:OK:pull"]);
            Assert.Equal("C", oOrder.Completion);
        }

        /// <summary>
        /// Edit Risk Parameters keeps a product's limits and the account's auto-liquidation
        /// criteria: a product added to its product tab with a buy limit, and a criterion ticked
        /// with its threshold in Set Auto Liquidate Criteria, are there when the window opens again.
        /// Its commission combo and Commission Structure list the firm's commission templates.
        /// </summary>
        [LauncherFact]
        public void EditRiskParametersKeepsProductLimitsAndCriteriaAndCommissionStructureListsTemplates()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuRMSClick"
                + " select:IBDash:PRI_oGrid:A1001:MnuRiskParametersClick items:EditRiskParam:PRI_oCbCommStr:STANDARD \"text:EditRiskParam:InfoText:No products\""
                + " edit:EditRiskParam:PRI_oGdProduct:+:Product:ES"
                + " \"edit:EditRiskParam:PRI_oGdProduct:ES:Buy Limit:7\" \"edit:EditRiskParam:PRI_oGdAccount::Auto Liquidate Criteria:Multiple Simultaneous Criteria\""
                + " \"press:EditRiskParam:PRI_oGdAccount::Set Auto Liquidate Criteria\" \"press:ALCriteria:PRI_oGrid:Minimum Account Balance:Image\""
                + " \"edit:ALCriteria:PRI_oGrid:Minimum Account Balance:Auto Liquidate Threshold:5000\" click:ALCriteria:BnSaveClick"
                + " click:EditRiskParam:BnApplyClick close:EditRiskParam select:IBDash:PRI_oGrid:A1001:MnuRiskParametersClick"
                + " \"value:EditRiskParam:PRI_oGdProduct:ES:Buy Limit\" \"value:EditRiskParam:PRI_oGdAccount::Auto Liquidate Criteria\""
                + " \"press:EditRiskParam:PRI_oGdAccount::Set Auto Liquidate Criteria\""
                + " \"value:ALCriteria:PRI_oGrid:Minimum Account Balance:Auto Liquidate Threshold\" menu:MnuCommStClick items:Commissions:PRI_oCbName:STANDARD", 180);
            Assert.Equal("kept ES", oResults["edit:EditRiskParam:PRI_oGdProduct:+:Product:ES"]);
            Assert.Equal("kept 7", oResults["edit:EditRiskParam:PRI_oGdProduct:ES:Buy Limit:7"]);
            Assert.Equal("kept 5000", oResults["edit:ALCriteria:PRI_oGrid:Minimum Account Balance:Auto Liquidate Threshold:5000"]);
            Assert.Equal("7", oResults["value:EditRiskParam:PRI_oGdProduct:ES:Buy Limit"]);
            Assert.Equal("Multiple Simultaneous Criteria", oResults["value:EditRiskParam:PRI_oGdAccount::Auto Liquidate Criteria"]);
            Assert.EndsWith("EditRiskParam,ALCriteria", oResults["press:EditRiskParam:PRI_oGdAccount::Set Auto Liquidate Criteria"]);
            Assert.Equal("5000", oResults["value:ALCriteria:PRI_oGrid:Minimum Account Balance:Auto Liquidate Threshold"]);
            Assert.Equal("ACTIVE,STANDARD", oResults["items:EditRiskParam:PRI_oCbCommStr:STANDARD"]);
            Assert.Equal("ACTIVE,STANDARD", oResults["items:Commissions:PRI_oCbName:STANDARD"]);
        }

        /// <summary>
        /// The FCM dashboard lists the firm's IBs with the limits of the data file and shows the
        /// buy exposure of a fill the server makes in one of the IB's accounts. Margin Rates shows the
        /// firm's rates, and a rate changed and submitted is there when the window opens again.
        /// </summary>
        [LauncherFact]
        public void FCMDashboardShowsTheFirmsIBsWithLimitsAndFillExposure()
        {
            Thread oPlacer = new Thread(() =>
            {
                for (int i = 0; i < 600 && !PRI_oServer.Sessions().Exists(s => s.Link == Server.RMS && s.User != null); i++)
                    Thread.Sleep(100);
                Thread.Sleep(8000);
                OMNM oRq = new OMNM();
                oRq.OMaddData(54008, "A1002");
                oRq.OMaddData(10101, "NASDAQ");
                oRq.OMaddData(10100, "AAPL");
                oRq.OMaddData(12003, "B");
                oRq.OMaddData(12004, "300");
                oRq.OMaddData(12008, "M");
                string sError;
                PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
            });
            oPlacer.IsBackground = true;
            oPlacer.Start();
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk clearing answer:No complete menu:MnuRMSClick cells:FCMDash:PRI_oGrid:IB"
                + " \"value:FCMDash:PRI_oGrid:IB1:Max Buy Exposure\" \"value:FCMDash:PRI_oGrid:IB1:Max Order Qty\" \"value:FCMDash:PRI_oGrid:IB1:Buy Exposure:0\""
                + " menu:MnuMarginRatesClick \"value:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate\" \"edit:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate:15000\""
                + " click:MarginRates:BnSubmitClick close:MarginRates menu:MnuMarginRatesClick \"value:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate:12000\"", 180);
            Assert.Contains("FCMDash", oResults["menu:MnuRMSClick"]);
            Assert.Equal("IB1", oResults["cells:FCMDash:PRI_oGrid:IB"]);
            Assert.Equal("1000", oResults["value:FCMDash:PRI_oGrid:IB1:Max Buy Exposure"]);
            Assert.Equal("50", oResults["value:FCMDash:PRI_oGrid:IB1:Max Order Qty"]);
            Assert.Equal("300", oResults["value:FCMDash:PRI_oGrid:IB1:Buy Exposure:0"]);
            Assert.Equal("12000", oResults["value:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate"]);
            Assert.Equal("kept 15000", oResults["edit:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate:15000"]);
            Assert.Equal("15000", oResults["value:MarginRates:PRI_oGrid:ES:Buy Long Margin Rate:12000"]);
        }

        /// <summary>
        /// Alerts the server raises: Set Me As Auto-Liquidate User is kept and its success alert
        /// shows; Send Message from the IB to a user is broadcast to that user's
        /// program and the admin alert pops up with the text; an auto liquidate threshold value set
        /// above the account's value makes the server exit the account's position, and with the
        /// auto-liquidation alert option on its alert shows.
        /// </summary>
        [LauncherFact]
        public void AdminMessageAndAutoLiquidationByTheServerShowTheirAlerts()
        {
            Thread oPlacer = new Thread(() =>
            {
                for (int i = 0; i < 600 && !PRI_oServer.Sessions().Exists(s => s.Link == Server.ORDER && s.User != null); i++)
                    Thread.Sleep(100);
                OMNM oRq = new OMNM();
                foreach (string[] f in new[] { new[] { "54008", "A1001" }, new[] { "10101", "CME" }, new[] { "10100", "ESZ6" }, new[] { "12003", "B" }, new[] { "12004", "2" }, new[] { "12008", "M" } })
                    oRq.OMaddData(int.Parse(f[0]), f[1]);
                string sError;
                PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
            });
            oPlacer.IsBackground = true;
            oPlacer.Start();
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuSetAutoLiqClick text:AdminHome:PRI_oTxtMessage:Auto-Liquidate close:AdminHome"
                + " menu:MnuSendMessage type:SendMessage:PRI_oTxtUser:broker"
                + " \"type:SendMessage:PRI_oTxtMessage:Margin call at noon\" click:SendMessage:BnSendClick text:AdminHome:PRI_oTxtMessage"
                + " prefer:PRI_oChkALAlert:False menu:MnuRMSClick select:IBDash:PRI_oGrid:A1001:MnuResetALTVClick type:SetAutoLiqValue:PRI_oTxtCash:300000"
                + " click:SetAutoLiqValue:BnSetClick text:AutoLiqAlert:PRI_oTxtMessage", 180);
            Assert.Equal("Auto-Liquidate user updated successfully.", oResults["text:AdminHome:PRI_oTxtMessage:Auto-Liquidate"]);
            Assert.Equal("Margin call at noon", oResults["text:AdminHome:PRI_oTxtMessage"]);
            // the launcher prints the first line; the server's reason follows it
            Assert.Equal("Auto liquidating account A1001.", oResults["text:AutoLiqAlert:PRI_oTxtMessage"]);
        }

        /// <summary>
        /// Admin alerts of three messages the broker sends himself: the first stays long in slot 1,
        /// the second stays briefly in slot 2 and leaves, and the third then takes slot 2 beside the
        /// first.
        /// </summary>
        [LauncherFact]
        public void AdminAlertAfterOneHasLeftTakesTheSlotItFreed()
        {
            const string STAY = " entry:stay:PRI_oNmAdminAlert:", TYPE = " type:SendMessage:PRI_oTxtMessage:", SEND = " click:SendMessage:BnSendClick", SLOTS = " entry:slots:AdminHome:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuSendMessage type:SendMessage:PRI_oTxtUser:broker"
                + STAY + "10000" + TYPE + "one" + SEND + SLOTS + "1" + STAY + "5" + TYPE + "two" + SEND + SLOTS + "2" + SLOTS + "1:left" + STAY + "10000" + TYPE + "three" + SEND + SLOTS + "2:third", 180);
            Assert.Equal("1", oResults["entry:slots:AdminHome:1"]);
            Assert.Equal("1,2", oResults["entry:slots:AdminHome:2"]);
            Assert.Equal("1", oResults["entry:slots:AdminHome:1:left"]);
            Assert.Equal("1,2", oResults["entry:slots:AdminHome:2:third"]);
        }

        [LauncherFact]
        public void ChangePasswordRefusesBadInputAndSendsAGoodOne()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk demo complete pwd::secret1:secret1 pwd:demo:: pwd:demo:secret1:secret2 pwd:demo:secret1:secret1 pwd", 180);
            Assert.Equal("Old password is empty.", oResults["pwd::secret1:secret1"]);
            Assert.Equal("Password should be at least six characters long.", oResults["pwd:demo::"]);
            Assert.Equal("Passwords are not matching.", oResults["pwd:demo:secret1:secret2"]);
            Assert.Equal(string.Empty, oResults["pwd:demo:secret1:secret1"]);
            Assert.Equal("Password changed.", oResults["pwd"]);
        }

        /// <summary>
        /// The broker opens an account's positions from the IB dashboard, selects the position
        /// with a start-of-day quantity (its fills load, the sod fill among them) and edits that
        /// fill's size in Edit Sod: the server keeps the new start-of-day position and the
        /// position's net quantity follows.
        /// </summary>
        [LauncherFact]
        public void EditSodChangesTheStartOfDayPosition()
        {
            User oBroker = PRI_oServer.Data.FindUser("broker");
            OMNM oRq = new OMNM();
            foreach (string[] f in new[] { new[] { "54008", "A1001" }, new[] { "10101", "CME" }, new[] { "10100", "NQZ6" }, new[] { "12003", "S" },
                new[] { "10308", "2" }, new[] { "10307", "21000.00" } })
                oRq.OMaddData(int.Parse(f[0]), f[1]);
            Assert.Null(PRI_oServer.Book.EditSod(oBroker, oRq));
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuRMSClick"
                + " select:IBDash:PRI_oGrid:A1001:MnuViewPositionsClick \"value:PerformanceAnalysis:PRI_oGdPositions:NQZ6:Net Quantity\""
                + " focus:PerformanceAnalysis:PRI_oGdPositions:NQZ6 select:PerformanceAnalysis:PRI_oGdPositions:NQZ6 focus:PerformanceAnalysis:PRI_oGdFills:SOD-A1001-NQZ6"
                + " click:PerformanceAnalysis:MnuEditSodClick type:EditSod:PRI_oNmFillSize:5 click:EditSod:BnSaveClick"
                + " \"value:PerformanceAnalysis:PRI_oGdPositions:NQZ6:Net Quantity:-2\"", 240);
            Assert.Equal("-2", oResults["value:PerformanceAnalysis:PRI_oGdPositions:NQZ6:Net Quantity"]);
            Assert.Equal("focused", oResults["focus:PerformanceAnalysis:PRI_oGdFills:SOD-A1001-NQZ6"]);
            Assert.Equal("-5", oResults["value:PerformanceAnalysis:PRI_oGdPositions:NQZ6:Net Quantity:-2"]);
            Assert.Equal(-5, PRI_oServer.Book.Positions(oBroker, new OMNM()).Find(p => p.Symbol.Name == "NQZ6").SodQty);
        }

        /// <summary>
        /// The broker changes its password, ticks Liquidate Only (IB) of an account (the server's
        /// publish shows it ticked, so the next click unticks it), reads the account's P&amp;L
        /// History of the day's fills and disables and disconnects the trader of a working order.
        /// The next login refuses the trader and the broker's old password and takes the new one.
        /// </summary>
        [LauncherFact]
        public void PasswordLiquidateOnlyPnlHistoryAndDisabledUserAreKept()
        {
            User oDemo = PRI_oServer.Data.FindUser("demo");
            string sError;
            foreach (string sOrder in new[] { "LB", "MB", "MS" })
            {
                OMNM oRq = new OMNM();
                foreach (string[] f in new[] { new[] { "54008", "A1001" }, new[] { "10101", "CME" }, new[] { "10100", "ESZ6" }, new[] { "12004", "1" },
                    new[] { "12008", sOrder.Substring(0, 1) }, new[] { "12003", sOrder.Substring(1) }, new[] { "10306", "5000.00" } })
                    oRq.OMaddData(int.Parse(f[0]), f[1]);
                PRI_oServer.Book.Place(oDemo, oRq, out sError);
            }
            List<Fill> oFills = PRI_oServer.Book.Fills(oDemo, new OMNM());
            string sPnl = ((oFills[1].Price - oFills[0].Price) * 50).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete pwd:broker:secret1:secret1 pwd menu:MnuRMSClick"
                + " select:IBDash:PRI_oGrid:A1001:MnuLiqOnlyIBClick \"value:IBDash:PRI_oGrid:A1001:Liquidating Only (IB Admin)\" select:IBDash:PRI_oGrid:A1001:MnuAccOpening"
                + " select:IBDash:PRI_oGrid:A1001:MnuLiqOnlyIBClick \"value:IBDash:PRI_oGrid:A1001:Liquidating Only (IB Admin):Enabled\""
                + " select:IBDash:PRI_oGrid:A1001:MnuJournalClick click:Journal:BnFetchClick cells:Journal:PRI_oGrid:57956"
                + " menu:MnuActualOrdersClick focus:ActualOrders:PRI_oGdWO:SO1 click:ActualOrders:MnuDisableUserWOClick answer:OK answer:OK:", 240);
            Assert.Equal("Password changed.", oResults["pwd"]);
            Assert.Equal("Enabled", oResults["value:IBDash:PRI_oGrid:A1001:Liquidating Only (IB Admin)"]);
            Assert.Equal("Disabled", oResults["value:IBDash:PRI_oGrid:A1001:Liquidating Only (IB Admin):Enabled"]);
            // the day's P&L after the last fill, at it or (fills before the fetched window) at the window's start
            Assert.Contains(sPnl, oResults["cells:Journal:PRI_oGrid:57956"].Split(','));
            Assert.Equal("Disable and disconnect demo?", oResults["answer:OK"]);
            Assert.Equal("Success! ", oResults["answer:OK:"]);

            Assert.Equal("Login Failed.", StartTests.Run("GalleroLauncher.exe risk demo login", 120)["login"]);
            Assert.Equal("Login Failed.", StartTests.Run("GalleroLauncher.exe risk broker login", 120)["login"]);
            Assert.Equal("yes", StartTests.Run("GalleroLauncher.exe risk broker/secret1 answer:No complete", 180)["complete"]);
        }
    }
}
