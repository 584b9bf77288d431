/*
 * Builds and sends order-management requests for this connection: changing an order's price or
 * quantity, splitting one order across the accounts of an account template, exiting a position,
 * and reporting request timings. The modify and template methods first reject read-only users, a
 * disconnected session and restricted symbols, each with a message box and a 0 result. They then
 * fill an OMNM message tag by tag from an OrderRecord, the login details and the configuration.
 * The modify and exit methods queue their message on PRI_oIntOStreamEngine only while its
 * connection status is 1, and the template methods hand theirs to putINTRequest. SetupOCOOrder2
 * and SetupOCOOrder3 append the per-order and timestamp tags used by the template paths. The
 * Set...Time methods record timestamps on an OrderRecord, and SendTimeAsRequest reports them
 * later.
 */
#define DEBUG

#region Using

using com.prideren.omne;
using com.prideren.omne.om;
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using com.prideren.omne.ose;

#endregion

namespace com.welteno.gallero 
{
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
	{
        #region Data


        #region Static Data


        #endregion

        #endregion

        #region Public

        //Order Related

        #region Modify

        public int ModifyOrder(OrderRecord oOrderRecord, string sNewPrice, string sWindowName, bool bStop)
        {
            // Sends a modify request that moves either the limit price or the trigger price of an
            // existing order, chosen by bStop, and resends the order's other fields as stored.
            // Returns 1 once the request is queued, and 0 when a check rejects it, when the
            // connection status is not 1, or when an OMException is caught. A non-numeric quantity
            // field makes decimal.Parse throw a FormatException, which this handler does not
            // catch.
            try
            {
                // The message is allocated before the checks, but nothing is added to it until
                // every check has passed.
                OMNM oMnm = new OMNM();
                              
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }

                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                string sSymbol = oOrderRecord.Get(40);

                // The restriction check receives the whole record, not the sSymbol value read just
                // above.
                if (RestrictionInfo.IsOnRestrictedList(oOrderRecord))
                {
                    AppMain.pMessage("Restricted symbol");
                    return 0;
                }

                // Tag 0 carries the request type, and the next four tags identify the order and
                // its account, copied from record fields 15, 2, 9 and 12.
                oMnm.OMaddData(0, ClientRequests.CLNT_MODIFY_ORDER);
                oMnm.OMaddData(10300, oOrderRecord.Get(15));
                oMnm.OMaddData(54008, oOrderRecord.Get(2));
                oMnm.OMaddData(54013, oOrderRecord.Get(9));
                oMnm.OMaddData(54014, oOrderRecord.Get(12));

                // The trigger price (tag 49247) is sent only for types SLMT, STP, LIT and MIT.
                // With bStop set, it becomes sNewPrice; otherwise the stored trigger from field 29
                // is resent unchanged.
                if ((oOrderRecord.Get(30) == "SLMT") 
                    || (oOrderRecord.Get(30) == "STP")
                    || (oOrderRecord.Get(30) == "LIT")
                    || (oOrderRecord.Get(30) == "MIT"))
                {
                    if (bStop)
                        oMnm.OMaddData(49247,sNewPrice);
                    else
                        oMnm.OMaddData(49247,oOrderRecord.Get(29));                    
                }
                // The limit price (tag 10306) gets a value for types L, SLMT, LIT and E, and is
                // added through OMaddField without data for any other type. Example: SLMT with
                // bStop true and sNewPrice "101.5" sends 49247 = "101.5" and keeps field 23 in
                // 10306. Type L with bStop true sends no trigger and keeps field 23, so no price
                // changes.
                if ((oOrderRecord.Get(30) == "L") 
                    || (oOrderRecord.Get(30) == "SLMT") 
                    || (oOrderRecord.Get(30) == "LIT") 
                    || (oOrderRecord.Get(30) == "E"))
                {
                    if (!bStop)
                        oMnm.OMaddData(10306,sNewPrice);
                    else
                        oMnm.OMaddData(10306,oOrderRecord.Get(23));
                }
                else 
                    oMnm.OMaddField(10306);


                // When field 51 holds a value, the quantity sent is field 56 plus field 51; for
                // example, 56 = "300" and 51 = "200" give "500". When field 51 is empty, field 56
                // is sent as it is.
                string ucSnapMod = oOrderRecord.Get(51);

                if (ucSnapMod.Length != 0)
                {
                    decimal dVolMod = decimal.Parse(oOrderRecord.Get(56)) 
                                      + decimal.Parse(ucSnapMod);

                    oMnm.OMaddData(12004,dVolMod.ToString());
                }
                else
                {
                    oMnm.OMaddData(12004,oOrderRecord.Get(56));
                }
                
                // The order type is resent unchanged, followed by fixed request markers.
                // ModifyOrder sends "1" in tag 54213, where ModifyOrderQty sends "5".
                oMnm.OMaddData(12008,oOrderRecord.Get(30));
                oMnm.OMaddData(54213,"1");
                oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);
                oMnm.OMaddData(54710, "M");
                // The four trigger-condition fields 87 to 90 are carried over only for LIT and
                // MIT, which also receive a trigger price above.
                if (oOrderRecord.Get(30) == "LIT" || oOrderRecord.Get(30) == "MIT")
                {	
						oMnm.OMaddData(54452, oOrderRecord.Get(88));	
						oMnm.OMaddData(54451, oOrderRecord.Get(87));
						oMnm.OMaddData(54453, oOrderRecord.Get(89));
						oMnm.OMaddData(54454, oOrderRecord.Get(90));
				} 
                // Application name, version, window name, user message and host name are added in
                // the same way to the modify, template and exit requests built here.
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

                // addRqDontStore is given OrderRRStub.RqCB as its callback, and the message is
                // logged afterwards only while LogRR is switched on. Any other status returns 0
                // without a message box.
                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, OrderRRStub.RqCB, "None");

                    if (LogRR.PUB_bIsOn)
                        LogRR.UpdateLog(oMnm, true);

                    return 1;
                }
                return 0;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }      

        /// <summary>
        /// Sends a modify request that changes only the quantity of an existing order and resends
        /// its stored limit and trigger prices. It runs the same checks, identifying tags and send
        /// step as ModifyOrder, and returns 1 only when the request was queued.
        /// </summary>
        public int ModifyOrderQty(OrderRecord oOrderRecord, string sNewQty, string sWindowName)
        {
            try
            {
                
                OMNM oMnm = new OMNM();

                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }

                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                // Field 40 is the value passed to GetAPIVolume below to convert the requested
                // quantity; the restriction check takes the whole record instead.
                string sSymbol = oOrderRecord.Get(40);//Get symbol wt order
                
                if (RestrictionInfo.IsOnRestrictedList(oOrderRecord))
                {
                    AppMain.pMessage("Restricted symbol");
                    return 0;
                }

                oMnm.OMaddData(0, ClientRequests.CLNT_MODIFY_ORDER);
                oMnm.OMaddData(10300, oOrderRecord.Get(15));
                oMnm.OMaddData(54008, oOrderRecord.Get(2));
                oMnm.OMaddData(54013, oOrderRecord.Get(9));
                oMnm.OMaddData(54014, oOrderRecord.Get(12));

                
                //**************GETTING VOLUME TO BE SENT IN API************************************************
                sNewQty = MarketDataStore.GetAPIVolume(sSymbol, (sNewQty), false);

                // When field 51 is set, the converted new quantity is added to it: with 51 = "200"
                // and a converted quantity of "100", tag 12004 gets "300". A non-numeric value
                // makes decimal.Parse throw a FormatException, which the OMException handler lets
                // through.
                string ucSnapMod = oOrderRecord.Get(51);
                
                if (ucSnapMod.Length != 0)
                {
                    decimal dVolMod = decimal.Parse(ucSnapMod) + decimal.Parse(sNewQty);

                    oMnm.OMaddData(12004,dVolMod.ToString());
                }
                else
                {
                    oMnm.OMaddData(12004,(sNewQty));//setting Volume
                }
                
                // Unlike ModifyOrder, the stored trigger (field 29) and limit price (field 23) are
                // resent as they are for the same sets of types, so only the quantity differs from
                // the live order.
                if ((oOrderRecord.Get(30) == "SLMT")
                    || (oOrderRecord.Get(30) == "STP") 
                    || (oOrderRecord.Get(30) == "LIT") 
                    || (oOrderRecord.Get(30) == "MIT"))
                {
                    oMnm.OMaddData(49247,oOrderRecord.Get(29));                    
                
                }

                if ((oOrderRecord.Get(30) == "L")
                    || (oOrderRecord.Get(30) == "SLMT")
                    || (oOrderRecord.Get(30) == "LIT")
                    || (oOrderRecord.Get(30) == "E"))
                {
                    oMnm.OMaddData(10306,oOrderRecord.Get(23));
                }
                else
                    oMnm.OMaddField(10306);

                // Tag 54213 is "5" here, against "1" in ModifyOrder. The client tags otherwise
                // match ModifyOrder, except that the LIT/MIT trigger fields 87 to 90 are not sent.
                oMnm.OMaddData(54213,"5");
                oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);
                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

            // Queued only at connection status 1, in the same way as ModifyOrder, with the same
            // callback and logging.
            if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
            {
                PRI_oIntOStreamEngine.addRqDontStore(oMnm, OrderRRStub.RqCB, "None");

                if (LogRR.PUB_bIsOn)
                    LogRR.UpdateLog(oMnm, true);

                return 1;
            }
                return 0;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        #endregion

        #region Acc Template

        /// <summary>
        /// Splits one order across the accounts of a named account template and builds a separate
        /// bracket request for each account; when sBracket is null, it hands over to the list form
        /// below. Quantities scale by the whole-number ratio of the order quantity to the template
        /// total. All records and messages are built first, and nothing is stored or sent unless
        /// every account resolves and every bracket is set up.
        /// </summary>
        public int SubmitAccTemplateOrder(string sAccTemplate, OrderRecord oOrder, 
                                          string sBracket, bool bIsBracketDynamic)
        {
            if (sBracket == null)
                return SubmitAccTemplateOrder(sAccTemplate, oOrder);

            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }

                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }
                
                if (RestrictionInfo.IsOnRestrictedList(oOrder))
                {
                    AppMain.pMessage("Restricted symbol");
                    return 0;
                }

                // The template name must be non-empty and present in PUB_oAccountTemplates;
                // otherwise the user is told, and 0 is returned.
                if (
                    MainFrame.IsEmpty(sAccTemplate) ||
                    !AppMain.PUB_oAccountTemplates.ContainsKey(sAccTemplate)
                   )
                {
                    AppMain.pMessage("The selected account template does not exist");
                    return 0;
                }

                // The tick count taken here is the base for each child's local order id: with
                // Ticks = T, the children get T, T+1, T+2 in template order.
                long lDT = DateTime.Now.Ticks;
                // Field 25 holds the parent quantity. int.Parse throws FormatException or
                // OverflowException on bad input, and the OMException handler does not catch
                // either.
                int iOrderQty = int.Parse(oOrder.Get(25));

                int iTotalQty = 0;
                int iMyQty;

                // The entry is cast with as, so a value that is not a SortedList is treated like a
                // missing or empty template, and 0 is returned without a message.
                SortedList oTemplate = AppMain.PUB_oAccountTemplates[sAccTemplate] as SortedList;
                if (oTemplate == null || oTemplate.Count == 0)
                    return 0;

                // The first pass sums the per-account template quantities to get the size of one
                // whole lot.
                for(int i = 0; i < oTemplate.Count;i++)
                {
                    AccountTemplateData oAcctRec = oTemplate.GetByIndex(i) as AccountTemplateData;
                    iTotalQty += int.Parse(oAcctRec[AccountTemplatePos.Quantity]);
                }

                // Integer division gives the number of whole lots. Template quantities 2 and 3
                // (total 5) with an order of 27 give a multiplier of 5, so the children get 10 and
                // 15, and the remaining 2 are not placed. An order of 4 gives 0 and is refused. A
                // zero total throws DivideByZeroException, which is not an OMException.
                int iMultiplier = iOrderQty / iTotalQty;
                if (iMultiplier == 0)
                {
                    AppMain.pMessage("Order quantity is smaller than the account template quantity");
                    return 0;
                }

                // Records and messages are kept in two lists matched by index, so storing and
                // sending happen only after the whole first loop has succeeded.
                List<OrderRecord> oOrderList = new List<OrderRecord>();
                List<OMNM> oRqList = new List<OMNM>();

                for (int i = 0; i < oTemplate.Count; i++)
                {
                    AccountTemplateData oAcctRec = oTemplate.GetByIndex(i) as AccountTemplateData;

                    string sAcctKey = oAcctRec[AccountTemplatePos.AccountKey];
                    iMyQty = int.Parse(oAcctRec[AccountTemplatePos.Quantity]);

                    OrderRecord oNOrder = new OrderRecord();
                    OMNM oMnm = new OMNM();

                    // Each child starts from the parent's copied fields. Its quantity, account
                    // fields and ids are then set for its account.
                    CopyLimitedFields(oOrder, oNOrder);

                    oNOrder.Set(25, (iMyQty * iMultiplier).ToString());                    

                    // For a bracket, SetBracketData fills the bracket tags from the token, the
                    // bracket name, a " static" suffix when the bracket is not dynamic, the child
                    // quantity and the side. A result of 0 abandons the whole call before any
                    // record is stored or any request is sent.
                    if (sBracket == null)
                        oMnm.OMaddData(0, ClientRequests.CLNT_PLACE_ORDER);
                    else
                    {
                        oMnm.OMaddData(0, ClientRequests.CLNT_SUBMIT_BRACKET_ORDER);

                        if (SetBracketData(
                                oNOrder.Get(40), sBracket,
                                (!bIsBracketDynamic) ? " static" : "",
                                oNOrder.Get(25), oNOrder.Get(DEFAULT_GATEWAY),
                                oMnm) == 0
                            )
                            return 0;

                        // Tag 57087 is read back after SetBracketData fills it. Text starting with
                        // "target and stop" adds "FOCCA" in tag 54482.
                        if (oMnm.OMgetDataString(57087, 0).StartsWith("target and stop"))
                            oMnm.OMaddData(54482, "FOCCA");
                    }

                    // An account key that is missing from the template entry or from
                    // PUB_oAccountStore ends the call for every child, not only this one; since
                    // nothing is stored yet, no partial set goes out.
                    AccountRecord oAccount;
                    if (
                        sAcctKey == null ||
                        !AppMain.PUB_oAccountStore.Contains(sAcctKey, out oAccount)
                       )
                    {
                        AppMain.pMessage("No details exist for the selected account",
                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return 0;
                    }

                    // Account fields 24, 2 and 6 fill order fields 2, 1 and 12, and the template's
                    // account key goes into field 69. The request gets account fields 24 and 6
                    // plus the login's FCM id and user type.
                    oNOrder.Set(2, oAccount.Get(24));
                    oNOrder.Set(1, oAccount.Get(2));
                    oNOrder.Set(12, oAccount.Get(6));
                    oNOrder.Set(69, sAcctKey);

                    oMnm.OMaddData(54008, oAccount.Get(24));
                    oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                    oMnm.OMaddData(54014, oAccount.Get(6));
                    oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);

                    // Fields 97 and 68 both receive the local id. Field 68 is the key used in
                    // PUB_oOrderStore, and the same id is the first argument to SetupOCOOrder2.
                    string sLocOrderId = (lDT + i).ToString();
                    oNOrder.Set(97, sLocOrderId);
                    oNOrder.Set(68, sLocOrderId);

                    // SetupOCOOrder2 appends this child's instrument, side, quantity, prices and
                    // client tags after the account tags, then stamps the message through
                    // SetupOCOOrder3.
                    SetupOCOOrder2(
                        sLocOrderId,                            /* Local Basket Id/Unique Order Id used to identify message*/
                        oNOrder.Get(40),                        /* Token */
                        oNOrder.Get(63),                        /* Symbol          */
                        oNOrder.Get(7),                         /* Exchange */
                        oNOrder.Get(30),
                        oNOrder.Get(35),                        /*for orr only */
                        oNOrder.Get(28),
                        oNOrder.Get(DEFAULT_GATEWAY),           /* buy /sell - "1" /"2"       */
                        oNOrder.Get(25),                        /* Order Qty       */
                        oNOrder.Get(108),                       /*Max Show QTY*/
                        oNOrder.Get(170),                       /* For orr only */
                        oNOrder.Get(175),                       /* Meaningless for ORR */
                        oNOrder.Get(23),
                        oNOrder.Get(29),                        /*Trigger or Stop price for stop, limitd or mit orders */

                        oNOrder.Get(87),                        /* For orr only */
                        oNOrder.Get(88),                        /* For orr only */
                        oNOrder.Get(89),                        /* For orr only */
                        oNOrder.Get(90),                        /* For orr only */
                        string.Empty,   //Qty cond (IOC)
                        oNOrder.Get(99),                        //Release SSBOE           
                        oNOrder.Get(109),                       /* For orr only */
                        oNOrder.Get(110),                       /* for orr only */
                        oNOrder.Get(127),
                        oNOrder.Get(138),                       /* for orr only */
                        oNOrder.Get(139),                       /* For orr only */
                        oNOrder.Get(155),                       /* for orr only */
                        oNOrder.Get(148),                       /* Window name */
                        oMnm
                    );
                    // Field 27 marks each child as waiting for acknowledgement before it is
                    // stored.
                    oNOrder.Set(27, "waiting for infrastructure acknowledgement");

                    

                    oOrderList.Add(oNOrder);
                    oRqList.Add(oMnm);
                }

                // In the second pass, each record is added to PUB_oOrderStore under its field-68
                // id before its own message is passed to putINTRequest.
                for (int i = 0; i < oOrderList.Count; i++)
                {
                    OrderRecord oOrderNew = oOrderList[i]; 
                    OMNM oRqNew = oRqList[i];                    

                    AppMain.PUB_oOrderStore.Add(oOrderNew.Get(68), oOrderNew);
                    putINTRequest(oRqNew, OrderRRStub.RqCB, null);
                }
                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        /// <summary>
        /// List form of the template split. Every child is appended to one list message started by
        /// SetupAccTemplateOrder1, and the message is sent as a single request instead of one per
        /// account. Checks, quantity scaling, local ids and the all-or-nothing rule follow the
        /// bracket form above.
        /// </summary>
        public int SubmitAccTemplateOrder(string sAccTemplate, OrderRecord oOrder)
        {
            try
            {
                OrderRecord oNOrder;
                OMNM oMnm;

                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }

                if (AppMain.PUB_oMainFrame.DisconnectTimer == true)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }
                                
                if (RestrictionInfo.IsOnRestrictedList(oOrder))
                {
                    AppMain.pMessage("Restricted symbol");
                    return 0;
                }

                if (
                    MainFrame.IsEmpty(sAccTemplate) ||
                    !AppMain.PUB_oAccountTemplates.ContainsKey(sAccTemplate)
                   )
                {
                    AppMain.pMessage("The selected account template does not exist");
                    return 0;
                }

                // The list header is built before the template is read, so a later failure only
                // drops this message, and nothing is sent.
                if (SetupAccTemplateOrder1(out oMnm) != 1)
                    return 0;

                long lDT = DateTime.Now.Ticks;
                int iOrderQty = int.Parse(oOrder.Get(25));

                int iTotalQty = 0;
                int iMyQty;

                SortedList oTemplate = AppMain.PUB_oAccountTemplates[sAccTemplate] as SortedList;
                if (oTemplate == null || oTemplate.Count == 0)
                    return 0;

                for(int i = 0; i < oTemplate.Count;i++)
                {
                    AccountTemplateData oAcctRec = oTemplate.GetByIndex(i) as AccountTemplateData;
                    // The template quantities are parsed here and again in the loop below; a
                    // non-numeric quantity throws before any record exists.
                    iTotalQty += int.Parse(oAcctRec[AccountTemplatePos.Quantity]);
                }

                int iMultiplier = iOrderQty / iTotalQty;
                if (iMultiplier == 0)
                {
                    AppMain.pMessage("Order quantity is smaller than the account template quantity");
                    return 0;
                }
                List<OrderRecord> oOrderList = new List<OrderRecord>();

                // Each iteration appends one account's tags and then that child's order tags to
                // the same oMnm. The list message therefore holds the children in template order,
                // each block starting with tag 54008.
                for (int i = 0; i < oTemplate.Count; i++)
                {
                    AccountTemplateData oAcctRec = oTemplate.GetByIndex(i) as AccountTemplateData;

                    string sAcctKey = oAcctRec[AccountTemplatePos.AccountKey];
                    iMyQty = int.Parse(oAcctRec[AccountTemplatePos.Quantity]);
                    
                    oNOrder = new OrderRecord();
                    CopyLimitedFields(oOrder, oNOrder);

                    // As in the bracket form, a missing account returns 0 for the whole list
                    // before any record is stored or the request is sent.
                    AccountRecord oAccount;
                    if (
                        sAcctKey == null ||
                        !AppMain.PUB_oAccountStore.Contains(sAcctKey, out oAccount)
                       )
                    {
                        AppMain.pMessage("No details exist for the selected account",
                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return 0;
                    }

                    oNOrder.Set(2, oAccount.Get(24));
                    oNOrder.Set(1, oAccount.Get(2));
                    oNOrder.Set(12, oAccount.Get(6));
                    oNOrder.Set(69, sAcctKey);

                    oMnm.OMaddData(54008, oAccount.Get(24));
                    oMnm.OMaddData(54013, AppMain.PUB_oLoginDetails.sFCMID);
                    oMnm.OMaddData(54014, oAccount.Get(6));
                    oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);

                    string  sLocOrderId = (lDT + i).ToString();
                    oNOrder.Set(68, sLocOrderId);
                    oNOrder.Set(97, sLocOrderId);

                    // The quantity is set after the ids here, but still before SetupOCOOrder2
                    // reads field 25, so the scaled value is the one sent.
                    oNOrder.Set(25, (iMyQty*iMultiplier).ToString());

                    SetupOCOOrder2(
                        sLocOrderId,                            /* Local Basket Id/Unique Order Id used to identify message*/
                        oNOrder.Get(40),                        /* Token */
                        oNOrder.Get(63),                        /* Symbol          */
                        oNOrder.Get(7),                         /* Exchange */
                        oNOrder.Get(30),
                        oNOrder.Get(35),                        /*for orr only */
                        oNOrder.Get(28),
                        oNOrder.Get(DEFAULT_GATEWAY),           /* buy /sell - "1" /"2"       */
                        oNOrder.Get(25),                        /* Order Qty       */
                        oNOrder.Get(108),                       /*Max Show QTY*/
                        oNOrder.Get(170),                       /* For orr only */
                        oNOrder.Get(175),                       /* Meaningless for ORR */
                        oNOrder.Get(23),
                        oNOrder.Get(29),                        /*Trigger or Stop price for stop, limitd or mit orders */

                        oNOrder.Get(87),                        /* For orr only */
                        oNOrder.Get(88),                        /* For orr only */
                        oNOrder.Get(89),                        /* For orr only */
                        oNOrder.Get(90),                        /* For orr only */
                        string.Empty,   //Qty cond (IOC)
                        oNOrder.Get(99),                        //Release SSBOE           
                        oNOrder.Get(109),                       /* For orr only */
                        oNOrder.Get(110),                       /* for orr only */
                        oNOrder.Get(127),
                        oNOrder.Get(138),                       /* for orr only */
                        oNOrder.Get(139),                       /* For orr only */
                        oNOrder.Get(155),                       /* for orr only */
                        oNOrder.Get(148),                       /* Window name */
                        oMnm
                    );

                    oNOrder.Set(27, "waiting for infrastructure acknowledgement");

                    // Records are collected inside the loop and stored only after every account
                    // has been found, just before the list request is sent.
                    oOrderList.Add(oNOrder);
                }

                foreach (OrderRecord oRec in oOrderList)
                    AppMain.PUB_oOrderStore.Add(oRec.Get(68), oRec);

                // All children share this one message, so putINTRequest is called once, after
                // every record is in the store.
                putINTRequest(oMnm, OrderRRStub.RqCB, null);

                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        /// <summary>
        /// Copies 25 order fields from oOld to oNew: field 19 and the fields the template paths
        /// pass on to SetupOCOOrder2. Account fields and id fields are left for the caller to set.
        /// An OMException is logged and ends the copy part-way, so oNew may hold only the fields
        /// set before it.
        /// </summary>
        public static void CopyLimitedFields(OrderRecord oOld, OrderRecord oNew)
        {
            try 
            {
                oNew.Set(40, oOld.Get(40));
                oNew.Set(63, oOld.Get(63));
                oNew.Set(7, oOld.Get(7));
                oNew.Set(30, oOld.Get(30));
                oNew.Set(35, oOld.Get(35));
                oNew.Set(28, oOld.Get(28));
                oNew.Set(19, oOld.Get(19));
                oNew.Set(25, oOld.Get(25));
                oNew.Set(108, oOld.Get(108));
                oNew.Set(170, oOld.Get(170));
                oNew.Set(175, oOld.Get(175));
                oNew.Set(23, oOld.Get(23));
                oNew.Set(29, oOld.Get(29));
                oNew.Set(87, oOld.Get(87));
                oNew.Set(88, oOld.Get(88));
                oNew.Set(89, oOld.Get(89));
                oNew.Set(90, oOld.Get(90));
                oNew.Set(99, oOld.Get(99));
                oNew.Set(109, oOld.Get(109));
                oNew.Set(110, oOld.Get(110));
                oNew.Set(127, oOld.Get(127));
                oNew.Set(138, oOld.Get(138));
                oNew.Set(139, oOld.Get(139));
                oNew.Set(155, oOld.Get(155));
                oNew.Set(148, oOld.Get(148));
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Starts the message used by the list form of SubmitAccTemplateOrder, with the list
        /// request name in tag 0 and "LIST" in tag 54482. oMnm is assigned before the try, so the
        /// out value exists even when 0 is returned after an OMException.
        /// </summary>
        public int SetupAccTemplateOrder1 (out OMNM oMnm)
        {
            oMnm = new OMNM();
            try
            {                
                oMnm.OMaddData(0, "om_process_submit_order_list");
                oMnm.OMaddData(54482, "LIST");
                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }
    
        /// <summary>
        /// Starts an OCO request for one account. It checks the key in PUB_oAccountStore, then
        /// writes the request type, account fields, FCM id, user type, a tick-count id in 54481 and
        /// sOpType in 54482. oMnm is assigned before the lookup, so on a 0 return it holds a
        /// message with no tags.
        /// </summary>
        public int SetupOCOOrder1 (string sAccKey, string sOpType, out OMNM oMnm)
        {
            oMnm = new OMNM();
            try
            {
                AccountRecord oAccount;
                if (
                    sAccKey == null ||
                    !AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount)
                   )
                {
                    AppMain.pMessage("No details exist for the selected account",
                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return 0;
                }
                
                oMnm.OMaddData(0, ClientRequests.CLNT_SUBMIT_OCO_ORDER);
                oMnm.OMaddData(54008,oAccount.Get(24));
                oMnm.OMaddData(54013,AppMain.PUB_oLoginDetails.sFCMID);
                oMnm.OMaddData(54014,oAccount.Get(6));
                oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);
                oMnm.OMaddData(54481,DateTime.Now.Ticks.ToString());  //Bracket Unique ID Used for Linkage to related order.
                
                oMnm.OMaddData(54482,sOpType);
                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }
    
        /// <summary>
        /// Appends one order's tags to an existing message and then stamps it through
        /// SetupOCOOrder3. Many optional values are sent through OMaddField without data when
        /// empty, so those tags appear in every order block. The price-type switch decides which
        /// price and trigger tags carry values. Returns 1 when built, and 0 when an OMException is
        /// logged.
        /// </summary>
        public int SetupOCOOrder2 (
            string  sGUIOrderId,                     /* Local Basket Id/Unique Order Id used to identify message*/
            string  sToken,                     /* Token */
            string  sSymbol,                    /* Symbol          */
            string  sExchange,                  /* Exchange */
            string  sPriceType,
            string  sRoute, /*for orr only */
            string  sDuration,
            string  sBuySell,                 /* buy /sell - "1" /"2"       */
            string  sQty,                  /* Order Qty       */
            string  sMaxShowQty,                   /*Max Show QTY*/
            string  sMarketAfter,    /* For orr only */
            string  sMktOnReject,    /* Meaningless for ORR */
            string  sPriceToFill,
            string  sTriggerPrice,          /*Trigger or Stop price for stop, limitd or mit orders */

            string  sTriggerSymbol,    /* For orr only */
            string  sTriggerExchange,    /* For orr only */
            string  sTriggerCondition,    /* For orr only */
            string  sTriggerCompare,    /*For orr only*/
            string  sQtyCondition,    /*Qty cond (IOC) */
            string  sReleaseSsboe,  //Release SSBOE           
            string  sTradingVenue,    /*For orr only*/
            string  sDisplayIndicator,    /* for orr only */
            string  sSingleTktComm,    /* for orr only */
            string  sTrailngField,  /* for orr only */
            string  sTrailngTicks,  /* For orr only */
            string  sUserTag,     /* for orr only */
            string  sWindowName,
            OMNM oMnm)
        {
            try
            {                
     
                // sGUIOrderId goes into both 32760 here and 54120 further down, and the exchange
                // fills both 10101 and 12021.
                oMnm.OMaddData(32760,sGUIOrderId);
                oMnm.OMaddData(10101,sExchange);
                oMnm.OMaddData(12021,sExchange);
                oMnm.OMaddData(10100,sSymbol);
                oMnm.OMaddData(12008,sPriceType);
                oMnm.OMaddData(12016,sRoute);    
                oMnm.OMaddData(12003,sBuySell);

                // Tag 49246 = "0" is added unless the duration is FOK on a Globex exchange. FOK on
                // a non-Globex exchange still adds it, and so does any other duration on Globex.
                if (!(sDuration == "FOK") || !ExchangeStore.IsGlobex(sExchange))
                {
                    oMnm.OMaddData(49246, "0");
                }

                // The user tag is added only when non-empty, with no empty placeholder otherwise.
                if (!string.IsNullOrEmpty(sUserTag))
                    oMnm.OMaddData(54119, sUserTag);

                // The quantity and, when set, the maximum show quantity are converted by
                // GetAPIVolume with the token before they are sent. An empty show quantity becomes
                // a field without data.
                string  sManQty = sQty;
                oMnm.OMaddData(12004,
                            MarketDataStore.GetAPIVolume
                            (
                                sToken, 
                                sManQty,
                                false
                            )
                );

                if (!MainFrame.IsEmpty(sMaxShowQty))
                {
                    sManQty = sMaxShowQty;
                    oMnm.OMaddData(54190, 
                            MarketDataStore.GetAPIVolume
                            (
                                sToken, 
                                sManQty,
                                false
                            )
                    );
                }
                else
                    oMnm.OMaddField(54190);

                // The market-after and market-on-reject values are considered only for price types
                // other than M and MIT, and then only when non-empty.
                if (sPriceType != "M" && sPriceType != "MIT")
                {
                    if (!MainFrame.IsEmpty(sMarketAfter))    oMnm.OMaddData(57128, sMarketAfter);
                    if (!MainFrame.IsEmpty(sMktOnReject))    oMnm.OMaddData(54856, sMktOnReject);
                }

                oMnm.OMaddData(12005,sDuration);

                // The release time, quantity condition and single-ticket commission each send
                // their value when non-empty and a field without data otherwise. Their Length
                // checks expect non-null strings.
                if(sReleaseSsboe.Length != 0)
                    oMnm.OMaddData(54487, sReleaseSsboe);
                else
                   oMnm.OMaddField(54487);
                
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);
                oMnm.OMaddData(54120, sGUIOrderId);

             
                if(sQtyCondition.Length != 0)
                    oMnm.OMaddData(54271, sQtyCondition);
                else
                    oMnm.OMaddField(54271);

                // An empty trading venue defaults to "ALL" for BATS, EDGX and BYX, and is sent
                // without data for any other exchange.
                if(sTradingVenue.Length != 0)
                    oMnm.OMaddData(54569, sTradingVenue);
                else if(sExchange == "BATS" || sExchange == "EDGX" || sExchange == "BYX")
                    oMnm.OMaddData(54569, "ALL");
                else
                    oMnm.OMaddField(54569);
                
                oMnm.OMaddData(54571, sDisplayIndicator);

                if(sSingleTktComm.Length != 0)
                    oMnm.OMaddData(57048, sSingleTktComm);
                else
                    oMnm.OMaddField(57048);
             
                // Trailing ticks (57064) are filled only when the trailing field (57065) is;
                // without 57065, both go out without data.
                if(sTrailngField.Length != 0)
                {
                    oMnm.OMaddData(57065, sTrailngField);
           
                    if(sTrailngTicks.Length != 0)
                        oMnm.OMaddData(57064, sTrailngTicks);
                    else
                        oMnm.OMaddField(57064);
                }
                else
                {
                    oMnm.OMaddField(57065);
                    oMnm.OMaddField(57064);
                }
                // Price tags by type: L and E send the limit price only, SLMT and LIT send limit
                // and trigger, and STP and MIT send the trigger only. Only LIT and MIT fill the
                // four trigger-condition tags 54451 to 54454. Any other type, such as M, adds none
                // of these tags.
                switch(sPriceType)
                {
                    case "L": 
                        oMnm.OMaddData(10306,sPriceToFill);
                        oMnm.OMaddField(49247);
                        
                        oMnm.OMaddField(54452);
                        oMnm.OMaddField(54451);
                        oMnm.OMaddField(54453);
                        oMnm.OMaddField(54454);
                    break;

                    case "SLMT":
                        oMnm.OMaddData(10306,sPriceToFill);
                        oMnm.OMaddData(49247,sTriggerPrice);
                        
                        oMnm.OMaddField(54452);
                        oMnm.OMaddField(54451);
                        oMnm.OMaddField(54453);
                        oMnm.OMaddField(54454);
                    break;

                    case "STP":
                        oMnm.OMaddField(10306);
                        oMnm.OMaddData(49247,sTriggerPrice);
                        
                        oMnm.OMaddField(54452);
                        oMnm.OMaddField(54451);
                        oMnm.OMaddField(54453);
                        oMnm.OMaddField(54454);
                    break;

                    case "LIT": 
                        oMnm.OMaddData(10306,sPriceToFill);
                        oMnm.OMaddData(49247,sTriggerPrice);

                        oMnm.OMaddData(54452,sTriggerExchange);		
                        oMnm.OMaddData(54451,sTriggerSymbol);		
                        oMnm.OMaddData(54453,sTriggerCondition);		
                        oMnm.OMaddData(54454,sTriggerCompare);		
                    break;

                    case "MIT": 
                        oMnm.OMaddField(10306);
                        oMnm.OMaddData(49247,sTriggerPrice);

                        oMnm.OMaddData(54452,sTriggerExchange);		
                        oMnm.OMaddData(54451,sTriggerSymbol);		
                        oMnm.OMaddData(54453,sTriggerCondition);		
                        oMnm.OMaddData(54454,sTriggerCompare);		
                    break;
                    case "E":								
                        oMnm.OMaddData(10306,sPriceToFill);
                        oMnm.OMaddField(49247);                        

                        oMnm.OMaddField(54452);
                        oMnm.OMaddField(54451);
                        oMnm.OMaddField(54453);
                        oMnm.OMaddField(54454);
                        break;
                }
                // The timestamps are taken after all order tags have been added.
                SetupOCOOrder3(oMnm);
                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        /// <summary>
        /// Stamps the message with the local time in two parts: OMgetFmtTime with format 7 in
        /// 54307, and the "fffff" fraction of the second in 54308 (0.1234567 s gives "12345"). It
        /// also adds the channel's pending-output count in 54309. SetPosRqSentTime writes the same
        /// three tags.
        /// </summary>
        private int SetupOCOOrder3(OMNM oMnm)
        {
            try 
            {
                DateTime dtCurDateTime = DateTime.Now;
                oMnm.OMaddData(54307, OMMisc.OMgetFmtTime(dtCurDateTime, 7));
                oMnm.OMaddData(54308, dtCurDateTime.ToString("fffff"));
              
                // getPendingOutput is read at stamping time, so the count is the channel's backlog
                // at the moment this message is built.
                oMnm.OMaddData(54309, PRI_oIntOStreamEngine.getOmneChannel().getPendingOutput().ToString());
                return 1;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        /// <summary>
        /// Records when a request left. Fields 71 to 73 get the same time pair and pending-output
        /// count as SetupOCOOrder3, and StopWatch.MarkStart sets the start time that SetRqRcvdTime
        /// and SetBrdRcvdTime measure from, so it has to run before them. Exceptions of any type
        /// are logged, not thrown.
        /// </summary>
        public void SetRqSentTime(OrderRecord oOrderRecord)
        {
            try
            {
                DateTime dtCurDateTime = DateTime.Now;
            
                oOrderRecord.Set(71, OMMisc.OMgetFmtTime(dtCurDateTime, 7));
                oOrderRecord.Set(72, dtCurDateTime.ToString("fffff"));
                oOrderRecord.Set(73, PRI_oIntOStreamEngine.getOmneChannel().getPendingOutput().ToString());

                oOrderRecord.SetStartTime(StopWatch.MarkStart());
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Records an arrival point in fields 74 to 76, with the same time pair and pending-output
        /// count, and puts the seconds since the start time into field 85.
        /// </summary>
        public void SetRqRcvdTime(OrderRecord oOrderRecord)
        {
            try
            {
                DateTime dtCurDateTime = DateTime.Now;

                oOrderRecord.Set(74, OMMisc.OMgetFmtTime(dtCurDateTime, 7));
                oOrderRecord.Set(75, dtCurDateTime.ToString("fffff"));
                oOrderRecord.Set(76, PRI_oIntOStreamEngine.getOmneChannel().getPendingOutput().ToString());

                oOrderRecord.Set(85, StopWatch.MarkIntervalInSeconds(oOrderRecord.GetStartTime()));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
      
        /// <summary>
        /// Copies six server timing values, tags 54313 to 54318 of a received message, into order
        /// fields 77 to 82; SendTimeAsRequest sends them back under the same tags.
        /// </summary>
        public void SetRqRcvdTimeData(OrderRecord oOrderRecord, OMNM oMnm)
        {
            try
            {
                // Ord Send Time from Orig Process the server is using
                oOrderRecord.Set(77, oMnm.OMgetDataString(54313, 0));
                oOrderRecord.Set(78, oMnm.OMgetDataString(54314, 0));
                oOrderRecord.Set(79, oMnm.OMgetDataString(54315, 0));
                oOrderRecord.Set(80, oMnm.OMgetDataString(54316, 0));
                oOrderRecord.Set(81, oMnm.OMgetDataString(54317, 0));
                oOrderRecord.Set(82, oMnm.OMgetDataString(54318, 0));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        /// <summary>
        /// Records a further arrival point: the time pair goes in fields 83 and 84 and the seconds
        /// since the start time in 86. No pending-output count is kept for this point.
        /// </summary>
        public void SetBrdRcvdTime(OrderRecord oOrderRecord)
        {
            try
            {
                DateTime dtCurDateTime = DateTime.Now;
                
                oOrderRecord.Set(83, OMMisc.OMgetFmtTime(dtCurDateTime, 7));
                oOrderRecord.Set(84, dtCurDateTime.ToString("fffff"));

                oOrderRecord.Set(86, StopWatch.MarkIntervalInSeconds(oOrderRecord.GetStartTime()));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Reports the timings gathered by the Set...Time methods in one post-order-time request.
        /// Fields 71-76 map to tags 54307-54312, 77-82 to 54313-54318, 83-84 to 54304-54305, and
        /// 85-86 to 54319-54320. Any exception is logged, not thrown.
        /// </summary>
        public void SendTimeAsRequest(OrderRecord oOrderRecord)
        {
            try
            {
                OMNM oMnm = new OMNM();
      
                oMnm.OMaddData(0, ClientRequests.CLNT_POST_ORDER_TIME);
    
                oMnm.OMaddData(54307   , oOrderRecord.Get(71));
                oMnm.OMaddData(54308   , oOrderRecord.Get(72));
                oMnm.OMaddData(54309   , oOrderRecord.Get(73));

                oMnm.OMaddData(54310   , oOrderRecord.Get(74));
                oMnm.OMaddData(54311   , oOrderRecord.Get(75));
                oMnm.OMaddData(54312   , oOrderRecord.Get(76));

                oMnm.OMaddData(54313   , oOrderRecord.Get(77));
                oMnm.OMaddData(54314   , oOrderRecord.Get(78));
    
                oMnm.OMaddData(54315   , oOrderRecord.Get(79));
                oMnm.OMaddData(54316   , oOrderRecord.Get(80));
    
                oMnm.OMaddData(54317   , oOrderRecord.Get(81));
                oMnm.OMaddData(54318   , oOrderRecord.Get(82));    

                oMnm.OMaddData(54304   , oOrderRecord.Get(83));
                oMnm.OMaddData(54305   , oOrderRecord.Get(84));

                oMnm.OMaddData(54319   , oOrderRecord.Get(85));
                oMnm.OMaddData(54320   , oOrderRecord.Get(86));

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    // The handle returned by addRqDontStore is passed straight to removeRq, with
                    // this object as the callback. When the status is not 1, nothing is queued and
                    // nothing is reported to the caller.
                    PRI_oIntOStreamEngine.removeRq(PRI_oIntOStreamEngine.addRqDontStore(oMnm, this, null));

                    if (LogRR.PUB_bIsOn)
                        LogRR.UpdateLog(oMnm, true);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        #endregion

        #region Pos

        /// <summary>
        /// Adds the same three send-time tags as SetupOCOOrder3 to a position request. An exception
        /// is logged, and the message keeps whatever tags were already added.
        /// </summary>
        private void SetPosRqSentTime (OMNM oMnm)
        {
            try
            {
                DateTime dtCurDateTime = DateTime.Now;
            
                oMnm.OMaddData(54307, OMMisc.OMgetFmtTime(dtCurDateTime, 7));
                oMnm.OMaddData(54308, dtCurDateTime.ToString("fffff"));
                oMnm.OMaddData(54309, PRI_oIntOStreamEngine.getOmneChannel().getPendingOutput().ToString());
                return;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Sends a request to exit one position identified by account, oFcmId, oIbId, exchange,
        /// product and symbol, and passes the caller's watcher and context to the engine as the
        /// callback. Unlike the order methods, it makes no read-only, disconnect or restriction
        /// check. Returns 1 when queued at connection status 1, and 0 otherwise or on a caught
        /// OMException.
        /// </summary>
        public int ExitPosition(string oAccountId, string oFcmId, string oIbId, string oExchange, string oProduct,
                                string oSymbol, string sUsrType, string sWindowName, RqCb oWatcher, object oContext)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.CLNT_POS_EXIT_SINGL);
                // The send-time tags are added right after the request type, before the position
                // tags.
                SetPosRqSentTime(oMnm);
                oMnm.OMaddData(54013, oFcmId);
                oMnm.OMaddData(54014, oIbId);
                oMnm.OMaddData(54008, oAccountId);
                oMnm.OMaddData(10101, oExchange);
                oMnm.OMaddData(749, oProduct);
                oMnm.OMaddData(10100, oSymbol);
                oMnm.OMaddData(54036, sUsrType);
                oMnm.OMaddData(30002, "Welteno Trader Pro");
                oMnm.OMaddData(31804, "17.109.0.0");
                oMnm.OMaddData(54629, sWindowName);
                oMnm.OMaddData(54710, "M");
                oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
                oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

                if (PRI_oIntOStreamEngine.getConnectionStatus() == 1)
                {
                    PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);

                    if (LogRR.PUB_bIsOn)
                    {
                        LogRR.UpdateLog(oMnm, true);
                    }

                    return 1;
                }
                return 0;
            }
            catch (OMException oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        #endregion
        
        #endregion

    }
}
