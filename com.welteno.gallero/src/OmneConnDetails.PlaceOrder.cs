/*
 * Builds order-entry messages (OMNM) from order records and hands them to PRI_oIntOStreamEngine.
 * placeOrder assembles a new, bracket or modify request from an OrderRecord, calling
 * SetBracketData to append bracket-template fields. It then routes the message by oContext:
 * Avalanche (held orders, optionally cloned with fresh ids), DripOrder (a drip submit), an
 * MnmStorage that keeps it unsent, or a direct send. ModifyOrder rebuilds a modify request from a
 * stored order and reports problems as strings. placeOrder, ModifyOrder, SetBracketData and
 * SendOrder log an OMException instead of passing it on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using Xceed.Grid;
using System.Management;
 
using com.prideren.omne.om;
using com.prideren.omne.ose;
 
namespace com.welteno.gallero
{
 public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
 {
  /// <summary>
  /// Sends an already built message as is, with none of the read-only, connection or restriction
  /// checks that placeOrder and ModifyOrder make; a failure is only logged, so the caller gets no
  /// signal.
  /// </summary>
  public void SendOrder( OMMessage oMsg )
  {
   try
   {
    PRI_oIntOStreamEngine.sendRawMsg( oMsg );
   }
   catch( com.prideren.omne.om.OMException oEx )
   {
    AppMain.PUB_oCommonFuns.addToLog( oEx );
   }
  }

  
  /// <summary>
  /// Returns 1 when the message was queued or stored in oStore, and 0 on any refusal or logged
  /// OMException. oRequest is set only on the DripOrder path and the plain direct send; it stays
  /// null for Avalanche and for oStore.
  /// </summary>
  public int placeOrder(OrderRecord oOrderRecord, bool bNewOrder, string sBracket, bool bIsBracketDynamic, string sUsrType, RqCb oWatcher, object oContext, out OMRequest oRequest, bool bTAS=false, MnmStorage oStore=null)
  {
   // Assigned first so every early return leaves the out parameter null.
   oRequest = null;
   string sToken;
   OMNM oMnm;

   try
   {
    oMnm = new OMNM();

    // Read-only and disconnected states are refused with a message before anything is built or
    // sent.
    if( AppMain.PUB_oLoginDetails.bReadOnlyUser == true )
    {
     AppMain.pMessage("Read Only User");
     return 0;
    }
    if( AppMain.PUB_oMainFrame.DisconnectTimer == true )
    {
     AppMain.pMessage("Not connected");
     return 0;
    }

    sToken = oOrderRecord.Get(40);

    // The restriction check comes before the new/modify split, so it applies to both.
    if (RestrictionInfo.IsOnRestrictedList(oOrderRecord) == true)
    {
     AppMain.pMessage("Restricted symbol");
     return 0;
    }

    // New orders get the full field set; the else branch builds a shorter modify request keyed by
    // Get(15).
    if( bNewOrder == true )
    {
     // Runs before the bracket step, so the sent time is recorded even when a bracket failure
     // below returns 0 and nothing is sent.
     SetRqSentTime( oOrderRecord );

     oMnm.OMaddData(54307, oOrderRecord.Get(71));
     oMnm.OMaddData(54308, oOrderRecord.Get(72));
     oMnm.OMaddData(54309, oOrderRecord.Get(73));

     // A null sBracket means a plain order. Otherwise SetBracketData appends the template fields,
     // and its 0 result (unknown or empty template, or a logged OMException) stops the order.
     if( sBracket == null )
      oMnm.OMaddData(0, ClientRequests.CLNT_PLACE_ORDER);
     else
     {
      oMnm.OMaddData(0, ClientRequests.CLNT_SUBMIT_BRACKET_ORDER);
      if( SetBracketData( sToken, sBracket, (bIsBracketDynamic) ? "" : " static", oOrderRecord.Get(25), oOrderRecord.Get(19), oMnm ) == 0 )
       return 0;

      // Reads back the 57087 value written by SetBracketData: a template with no Type gets "target
      // and stop" plus the static suffix, so that default, and any Type starting with that text,
      // adds 54482.
      if( oMnm.OMgetDataString(57087, 0).StartsWith("target and stop") == true )
       oMnm.OMaddData(54482, "FOCCA");
     }

     oMnm.OMaddData(54008, oOrderRecord.Get(2));
     oMnm.OMaddData(10101, oOrderRecord.Get(7));
     oMnm.OMaddData(54013, oOrderRecord.Get(9));
     oMnm.OMaddData(54014, oOrderRecord.Get(12));
     oMnm.OMaddData(12003, oOrderRecord.Get(19));

     string sOrderType = oOrderRecord.Get(30);
     // Price-carrying types send Get(23) in 10306; all other types get an empty 10306 through
     // OMaddField. 57120/57121 are added only when Get(99) or Get(143) is set and Get(157) is not
     // empty.
     switch( sOrderType )
     {
     case "L": case "LIT": case "SLMT": case "E": case "RePrice": case "PegNBBOMid": case "CancelBack":
     case "PegNBBOAltMid": case "PegNBBOInside": case "PegNBBOMkt": case "ISO": case "Hidden": case "HideNotSlide": case "MultiplePriceAdjust": case "MidPointMatch": case "PriceAdjust": case "LOO": case "LOC":
      oMnm.OMaddData(10306, oOrderRecord.Get(23));
      if( oOrderRecord.Get(99).Length > 0 || oOrderRecord.Get(143).Length > 0 )
      {
       String sMktRefPrice = oOrderRecord.Get(157);
       if( sMktRefPrice.Length > 0 )
       {
        oMnm.OMaddData(57120, oOrderRecord.Get(156) );
        oMnm.OMaddData(57121, sMktRefPrice );
       }
      }
      break;
     default:
      oMnm.OMaddField(10306);
      break;
     }

     // 49246 is left out only when Get(28) is "FOK" and the exchange is Globex; every other
     // combination sends it.
     if (oOrderRecord.Get(28) != "FOK" || !ExchangeStore.IsGlobex(oOrderRecord.Get(7)))
     {
      oMnm.OMaddData(49246, MarketDataStore.GetAPIVolume(sToken, oOrderRecord.Get(24), false));
     }
     oMnm.OMaddData(12004, MarketDataStore.GetAPIVolume(sToken, oOrderRecord.Get(25), false));

     oMnm.OMaddData(12005, oOrderRecord.Get(28));

     // A second switch on the same type adds Get(29) as 49247 for LIT, MIT, SLMT and STP. SLMT and
     // STP also add 57122/57123 under the same 99/143 condition, but read Get(158) and Get(159).
     switch( oOrderRecord.Get(30) )
     {
     case "LIT": case "MIT":
      oMnm.OMaddData(49247, oOrderRecord.Get(29));
      break;
     case "SLMT": case "STP":
      oMnm.OMaddData(49247, oOrderRecord.Get(29));
      if( oOrderRecord.Get(99).Length > 0 || oOrderRecord.Get(143).Length > 0 )
      {
       String sMktRefPrice = oOrderRecord.Get(158);
       if( sMktRefPrice.Length > 0 )
       {
        oMnm.OMaddData(57122, sMktRefPrice );
        oMnm.OMaddData(57123, oOrderRecord.Get(159) );
       }
      }
      break;
     }

     oMnm.OMaddData(12008, oOrderRecord.Get(30));
     oMnm.OMaddData(10100, oOrderRecord.Get(63));
     oMnm.OMaddData(12021, oOrderRecord.Get(42));
     oMnm.OMaddData(12016, oOrderRecord.Get(35));

     // An explicit Get(109) wins. Otherwise a non-"manual" order on BATS, EDGX or BYX defaults to
     // "ALL", and any other exchange sends no 54569.
     String sAlgo = oOrderRecord.Get(109);
     if( sAlgo.Length > 0 )
      oMnm.OMaddData(54569, sAlgo); 
     else
     {
      if( oOrderRecord.Get(35) != "manual" )
      {
       String sExch = oOrderRecord.Get(7);
       switch( sExch )
       {
       case "BATS": case "EDGX": case "BYX":
        oMnm.OMaddData(54569, "ALL");
        break;
       }
      }
     }
     oMnm.OMaddData(54571, oOrderRecord.Get(110));

     String sDispSz = oOrderRecord.Get(108);
     if( sDispSz.Length > 0 )
      oMnm.OMaddData(54190, MarketDataStore.GetAPIVolume(sToken, sDispSz, false));

     String sBasketId = oOrderRecord.Get(127);
     if( sBasketId.Length > 0 )
      oMnm.OMaddData(57048, sBasketId);

     oMnm.OMaddData(54036, sUsrType);
     oMnm.OMaddData(32760, oOrderRecord.Get(68));

     // 99 and 143 are exclusive in the message: when Get(99) is set, Get(143) is not sent even if
     // present.
     String sAnchoredPrice = oOrderRecord.Get(99);
     if (sAnchoredPrice.Length > 0)
     {
       oMnm.OMaddData(54487, sAnchoredPrice);
       oMnm.OMaddData(54549, oOrderRecord.Get(114));
     }
     else 
     {
       String sPriceCompRef = oOrderRecord.Get(143);
       if ( sPriceCompRef.Length > 0)
         oMnm.OMaddData(57084, sPriceCompRef);
     }

     String sPegOffset = oOrderRecord.Get(153);
     if( sPegOffset.Length > 0 ) 
     {
      oMnm.OMaddData(57099, sPegOffset);
      oMnm.OMaddData(57104, oOrderRecord.Get(154));
     }

     String sSALPegOffset = oOrderRecord.Get(164);
     if( sSALPegOffset.Length > 0 ) 
     {
      oMnm.OMaddData(10999, sSALPegOffset);
      oMnm.OMaddData(57703, oOrderRecord.Get(163));
     }

     // Added once here; the Avalanche paths below delete it and add it again.
     oMnm.OMaddData(54710, "M");

     String sMaxShowSz = oOrderRecord.Get(155);
     if( sMaxShowSz.Length > 0 )
      oMnm.OMaddData(54119, sMaxShowSz);

     // Each of these three optional fields is suppressed for "M"; the re-price adjust and the
     // plevel clip are also suppressed for "MIT", while the min price adjust is not.
     String sRePriceAdjust = oOrderRecord.Get(170);
     if( sRePriceAdjust.Length > 0 )
     {
      sOrderType = oOrderRecord.Get(30);
      if( sOrderType != "M" && sOrderType != "MIT" )
       oMnm.OMaddData(57128, sRePriceAdjust );
     }

     String sMinPriceAdjust = oOrderRecord.Get(174);
     if( sMinPriceAdjust.Length > 0 )
     {
      sOrderType = oOrderRecord.Get(30);
      if( sOrderType != "M" )
       oMnm.OMaddData(57150, sMinPriceAdjust );
     }

     String sMaxPlevelClip = oOrderRecord.Get(175);
     if( sMaxPlevelClip.Length > 0 )
     {
      sOrderType = oOrderRecord.Get(30);
      if( sOrderType != "M" && sOrderType != "MIT" )
       oMnm.OMaddData(54856, sMaxPlevelClip );
     }
    }
    else
    {
     // The modify branch does not call SetRqSentTime and sends no bracket. Its price list is
     // narrower than the new-order one, so ISO, Hidden, MultiplePriceAdjust, LOO and LOC get an
     // empty 10306 here. 54213 is copied from Get(34) rather than computed as in ModifyOrder.
     oMnm.OMaddData(0, ClientRequests.CLNT_MODIFY_ORDER);
     oMnm.OMaddData(10300, oOrderRecord.Get(15) );
     oMnm.OMaddData(54008, oOrderRecord.Get(2));
     oMnm.OMaddData(54013, oOrderRecord.Get(9));
     oMnm.OMaddData(54014, oOrderRecord.Get(12));
     oMnm.OMaddData(12005, oOrderRecord.Get(28));

     string sOrderType = oOrderRecord.Get(30);
     if( sOrderType == "SLMT" || sOrderType == "STP" || sOrderType == "LIT" || sOrderType == "MIT" )
      oMnm.OMaddData(49247, oOrderRecord.Get(29));

     String sPrice;
     switch( sOrderType )
     {
     case "L": case "LIT": case "SLMT": case "E": case "RePrice": case "PegNBBOMid": case "CancelBack":
     case "PegNBBOAltMid": case "PegNBBOInside": case "PegNBBOMkt": case "HideNotSlide": case "MidPointMatch": case "PriceAdjust":
      sPrice = oOrderRecord.Get(23);
      oMnm.OMaddData(10306, sPrice);
      break;
     default:
      oMnm.OMaddField(10306);
      break;
     }

     oMnm.OMaddData(12004, MarketDataStore.GetAPIVolume(sToken, oOrderRecord.Get(25), false));
     oMnm.OMaddData(12008, oOrderRecord.Get(30));
     oMnm.OMaddData(54213, oOrderRecord.Get(34));
     oMnm.OMaddData(54710, "M");
     oMnm.OMaddData(54036, sUsrType);
    }

    // These identification and configuration fields are added for both branches.
    oMnm.OMaddData(30002, "Welteno Trader Pro");
    oMnm.OMaddData(31804, "17.109.0.0" );
    oMnm.OMaddData(54629, oOrderRecord.Get(148));
    oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
    oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

    // Get(68) also goes into 32760 above; the Avalanche cloning loop replaces both with each
    // copy's id.
    if( bNewOrder == true )
     oMnm.OMaddData(54120, oOrderRecord.Get(68));

    String sUserTag;
    // For new orders 57064 is sent only when 57065 (Get(138)) is present; modifies may send 57064
    // on its own.
    if( bNewOrder == true )
    {
     if( (sUserTag = oOrderRecord.Get(138)).Length > 0 )
     {
      oMnm.OMaddData(57065, sUserTag);
      if( (sUserTag = oOrderRecord.Get(139)).Length > 0 )
       oMnm.OMaddData(57064, sUserTag);
     }
    }
    else
     if( (sUserTag = oOrderRecord.Get(139)).Length > 0 )
     oMnm.OMaddData(57064, sUserTag);

    if( ( sUserTag = oOrderRecord.Get(113) ).Length > 0 )
     oMnm.OMaddData(54488, sUserTag);

    String sAvgPrice;
    if( ( sAvgPrice = oOrderRecord.Get(144) ).Length > 0 )
    {
     oMnm.OMaddData(57085, sAvgPrice);
     oMnm.OMaddData(57086, oOrderRecord.Get(145));
    }

    // Skipped for "M" orders even when Get(171) is set.
    String sInitQty;
    if( ( sInitQty = oOrderRecord.Get(171) ).Length > 0 )
    {
     String sOrderType = oOrderRecord.Get(30);
     if( sOrderType != "M" )
     {
      oMnm.OMaddData(57133, sInitQty );
      oMnm.OMaddData(57134, oOrderRecord.Get(172) );
     }
    }

    // LIT and MIT orders carry Get(87) to Get(90) on both new and modify requests.
    switch( oOrderRecord.Get(30) )
    {
    case "LIT": case "MIT":
     oMnm.OMaddData(54452, oOrderRecord.Get(88));
     oMnm.OMaddData(54451, oOrderRecord.Get(87));
     oMnm.OMaddData(54453, oOrderRecord.Get(89));
     oMnm.OMaddData(54454, oOrderRecord.Get(90));
     break;
    }

    // Nothing is queued unless the connection status is 1. Otherwise the built message is dropped
    // and 0 is returned with no user message, even though SetRqSentTime may already have run.
    if( PRI_oIntOStreamEngine.getConnectionStatus() == 1 )
    {
     // A news Avalanche sends one held request under the record's own Get(68) id and lists that id
     // in PUB_oOrderList with a null value.
     if( oContext is Avalanche )
     {
      Avalanche oAv = oContext as Avalanche;
      if( oAv.PUB_bNews == true )
      {
       oMnm.OMaddData(54490, "hold_order");
       DeleteField(oMnm, 54710);
       oMnm.OMaddData(54710, "M");
       oAv.PUB_oOrderList.Add( oOrderRecord.Get(68), null);
       PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
       if( LogRR.PUB_bIsOn == true )
        LogRR.UpdateLog(oMnm, true);
      }
      else
      {
       // Otherwise PUB_iTotalOrders held copies are sent. Ids start from DateTime.Now.Ticks and
       // are incremented before use, so with ticks T and three orders the ids are T+1, T+2 and
       // T+3. A count of zero or less sends nothing, yet the method still returns 1.
       long lId;

       lId = DateTime.Now.Ticks;

       oRequest = null;

       for( int i=0; i < oAv.PUB_iTotalOrders; ++i )
       {
        ++lId;
        String sCorId = lId.ToString();
        // Each copy gets a cloned record with 68 and 97 set to its id, stored in PUB_oOrderStore
        // before its message is queued, and a message built from oMnm.OMcopy() with 32760 and
        // 54120 replaced.
        OrderRecord oOrderRecordCloned = oOrderRecord.Clone();

        OMNM oNewMnm = oMnm.OMcopy();

        oOrderRecordCloned.Set(68, sCorId);
        oOrderRecordCloned.Set(97, sCorId);

        DeleteField(oNewMnm, 32760);
        oNewMnm.OMaddData(32760, sCorId);
        
        DeleteField(oNewMnm, 54120);
        oNewMnm.OMaddData(54120, sCorId);
        
        oNewMnm.OMaddData(54490, "hold_order");
        DeleteField(oNewMnm, 54710);
        oNewMnm.OMaddData(54710, "M");

        AppMain.PUB_oOrderStore.Add( sCorId, oOrderRecordCloned );
        oAv.PUB_oOrderList.Add(sCorId, null);

        PRI_oIntOStreamEngine.addRqDontStore(oNewMnm, oWatcher, oContext);
        if (LogRR.PUB_bIsOn == true)
         LogRR.UpdateLog(oMnm, true);
       }
      }
     }
     else
      if (oContext is DripOrder)
      {
       // The request type in field 0 is replaced with the drip submit. Start time prefers
       // StartSSM, then StartSsboe with StartUsecs, then StartMode; the end time follows the same
       // order. Replies go to DripOrder.RqCB rather than oWatcher.
       DripOrder oDO = oContext as DripOrder;
       DeleteField(oMnm, 0);
       oMnm.OMaddData(0, "omd_submit_drip_order");

       String sInput;
       if( (sInput = oDO[DripDataPos.StartSSM]) != null )
        oMnm.OMaddData(57070, sInput);
       else
       if( (sInput = oDO[DripDataPos.StartSsboe]) != null )
       {
        oMnm.OMaddData(57070, sInput);
        oMnm.OMaddData(57071, oDO[DripDataPos.StartUsecs]);
       }
       else
        oMnm.OMaddData(57080, oDO[DripDataPos.StartMode]);

       if ((sInput = oDO[DripDataPos.EndSSM]) != null)
        oMnm.OMaddData(57072, sInput);
       else
       if( (sInput = oDO[DripDataPos.EndSsboe]) != null )
       {
        oMnm.OMaddData(57072, sInput);
        oMnm.OMaddData(57073, oDO[DripDataPos.EndUsecs]);
       }
       else
        oMnm.OMaddData(57081, oDO[DripDataPos.EndMode]);

       oMnm.OMaddData(57075, oDO[DripDataPos.Interval]);

       if ((sInput = oDO[DripDataPos.TotalQty]) != null)
        oMnm.OMaddData(57074, sInput);

       if ((sInput = oDO[DripDataPos.NumOrders]) != null)
        oMnm.OMaddData(57083, sInput);

       // The limit field and its tick count are sent only together.
       if( (sInput = oDO[DripDataPos.LimitField]) != null )
       {
        oMnm.OMaddData(57078, sInput);
        oMnm.OMaddData(57076, oDO[DripDataPos.LimitTicks]);
       }

       oRequest = PRI_oIntOStreamEngine.addRqDontStore(oMnm, DripOrder.RqCB, oContext);
       if (LogRR.PUB_bIsOn == true)
        LogRR.UpdateLog(oMnm, true);
      }
      else
      {
       // With a store, the message is kept unsent and returns 1 with oRequest null; it is still
       // logged, and iMark is not set.
       if( oStore != null )
       {
        oStore.oMnm = oMnm;

        if( LogRR.PUB_bIsOn == true )
         LogRR.UpdateLog(oMnm, true);

        return 1;
       }

       oRequest = PRI_oIntOStreamEngine.addRqDontStore(oMnm, oWatcher, oContext);
       if (LogRR.PUB_bIsOn == true)
        LogRR.UpdateLog(oMnm, true);
      }

    
     // Marked only on the paths that queued something (Avalanche, drip and direct).
     OmneConnDetails.iMark = StopWatch.MarkStart();

     return 1;
    }

    else
     return 0;
   }
   catch( com.prideren.omne.om.OMException oEx )
   {
    AppMain.PUB_oCommonFuns.addToLog(oEx);
    return 0;
   }
  }

  /// <summary>
  /// Modifies the order found under sOrderNumber in PUB_oOrderStore. It returns null on success and
  /// error text otherwise. A null sNewPrice or sNewSize keeps the recorded value. The request is
  /// queued with OrderRRStub.RqCB and the context "None".
  /// </summary>
  public string ModifyOrder(string sOrderNumber, string sNewPrice, string sNewSize, string sWindowName)
  {
   try
   {
    decimal iCumu;
    String sOrigSize, sToken;

    OrderRecord oRecord;

    bool bIsStop = false;
    bool bIsPriceModified = false;
    bool bIsSizeModified = false;

    OMNM oMnm = new OMNM();

    if( AppMain.PUB_oLoginDetails.bReadOnlyUser == true )
     return("Read Only User");

    if( AppMain.PUB_oMainFrame.DisconnectTimer == true ) 
     return("Not connected");

    if( AppMain.PUB_oOrderStore.Contains(sOrderNumber, out oRecord) == false )
     return("Order Not Found");

    sToken = oRecord.Get(40);

    if (RestrictionInfo.IsOnRestrictedList(oRecord) == true)
    {
     return("Restricted symbol");
    }

    if( oRecord.Get(30) == "SLMT" || oRecord.Get(30) == "STP" || oRecord.Get(30) == "LIT" || oRecord.Get(30) == "MIT" )
     bIsStop = true;

    oMnm.OMaddData(0, ClientRequests.CLNT_MODIFY_ORDER);

    oMnm.OMaddData(10300, oRecord.Get(15) );
    oMnm.OMaddData(54008, oRecord.Get(2));
    oMnm.OMaddData(54013, oRecord.Get(9));
    oMnm.OMaddData(54014, oRecord.Get(12));

    // For stop types the new price goes to 49247 while 10306 keeps Get(23). For L and E it becomes
    // 10306 and counts as modified only if it differs from Get(23). Other types send an empty
    // 10306.
    if( sNewPrice != null )
    {
     if( bIsStop == true )
      oMnm.OMaddData(49247, sNewPrice);

     if( oRecord.Get(30) == "L" || oRecord.Get(30) == "SLMT" || oRecord.Get(30) == "LIT" || oRecord.Get(30) == "E" )
     {
      if( bIsStop == false )
      {
       oMnm.OMaddData(10306, sNewPrice);
       if( oRecord.Get(23) != sNewPrice )
        bIsPriceModified = true;
      }
      else
       oMnm.OMaddData(10306, oRecord.Get(23));
     }
     else
      oMnm.OMaddField(10306);
    }
    else
    {
     if (oRecord.Get(30) == "SLMT" || oRecord.Get(30) == "STP" || oRecord.Get(30) == "LIT" || oRecord.Get(30) == "MIT")
      oMnm.OMaddData(49247, oRecord.Get(29));

     if( oRecord.Get(30) == "L" || oRecord.Get(30) == "SLMT" || oRecord.Get(30) == "LIT" || oRecord.Get(30) == "E" )
      oMnm.OMaddData(10306, oRecord.Get(23));
     else
      oMnm.OMaddField(10306);
    }

    // The new size is converted with GetAPIVolume and compared with Get(56). When Get(51) is set,
    // the two are summed: Get(51)=300 and a new 200 send 500 in 12004. A non-numeric value throws
    // FormatException, which this catch does not handle.
    if( sNewSize != null )
    {
     sNewSize = MarketDataStore.GetAPIVolume(sToken, sNewSize, false);
     if( sNewSize != oRecord.Get(56) )
     {
      if( (sOrigSize = oRecord.Get(51)).Length > 0 )
      {
       iCumu = Decimal.Parse(sOrigSize) + Decimal.Parse(sNewSize);
       oMnm.OMaddData(12004, iCumu.ToString());
      }
      else
       oMnm.OMaddData(12004, sNewSize);

      bIsSizeModified = true;
     }
    }

    // An unchanged size sends the same sum built from the recorded Get(56).
    if( bIsSizeModified == false )
    {
     if( (sOrigSize = oRecord.Get(51)).Length > 0 )
     {
      iCumu = Decimal.Parse(oRecord.Get(56))+Decimal.Parse(sOrigSize);
      oMnm.OMaddData(12004, iCumu.ToString());
     }
     else
      oMnm.OMaddData(12004, oRecord.Get(56));
    }

    oMnm.OMaddData(12008, oRecord.Get(30));

    // Both changed gives "11" and a limit-price change alone gives "1". Everything else gives "5",
    // including a size change alone or a stop-price change.
    if( bIsSizeModified && bIsPriceModified )
     oMnm.OMaddData(54213, "11");

    else
    if( bIsPriceModified )
     oMnm.OMaddData(54213, "1");

    else
     oMnm.OMaddData(54213, "5");

    oMnm.OMaddData(54036, AppMain.PUB_oLoginDetails.sUserType);
    oMnm.OMaddData(54710, "M");

    if( oRecord.Get(30) == "LIT" || oRecord.Get(30) == "MIT" )
    {
     oMnm.OMaddData(54452, oRecord.Get(88));
     oMnm.OMaddData(54451, oRecord.Get(87));
     oMnm.OMaddData(54453, oRecord.Get(89));
     oMnm.OMaddData(54454, oRecord.Get(90));
    }

    oMnm.OMaddData(30002, "Welteno Trader Pro");
    oMnm.OMaddData(31804, "17.109.0.0" );
    // The caller's window name fills 54629, where placeOrder uses Get(148).
    oMnm.OMaddData(54629, sWindowName);
    oMnm.OMaddData(54347, ConfiguationSettings.USER_MSG);
    oMnm.OMaddData(31004, ConfiguationSettings.HOST_NAME);

    if( PRI_oIntOStreamEngine.getConnectionStatus() == 1 )
    {
     PRI_oIntOStreamEngine.addRqDontStore(oMnm, OrderRRStub.RqCB, "None");
     if( LogRR.PUB_bIsOn == true )
      LogRR.UpdateLog(oMnm, true);
     return null;
    }
    else
    return("Not connected");
   }
   catch( com.prideren.omne.om.OMException oEx )
   {
    AppMain.PUB_oCommonFuns.addToLog(oEx);
    return("Modify Failed");
   }
  }
 
  /// <summary>
  /// Appends bracket-template fields to oMnm for placeOrder. It returns 0 if the template is
  /// missing, null or empty, or after a logged OMException, and 1 otherwise. Rows come in
  /// SortedList key order: row 0 adds the once-per-bracket settings, and each row adds target and
  /// stop ticks and quantities until both sides are full.
  /// </summary>
  private int SetBracketData(String sToken, String sBracket, String sStatic, String sQty, String sBuySell, OMNM oMnm)
  {
   int i;

   string sInput;

   decimal iQty, iNum, iOrig, iOrgNo, iStopCum;

   SortedList oBracketTmpl;
   BracketData oTmplData;

   try
   {
    iOrig = iOrgNo = iStopCum = 0;
    bool bStopVolFull = false;
    bool bTargetVolFull = false;

    if( AppMain.PUB_oBracketTemplates.ContainsKey(sBracket) == false )
     return 0;
 
    oBracketTmpl = AppMain.PUB_oBracketTemplates[sBracket] as SortedList;
 
    // Parsed before the empty-template check; a non-numeric sQty throws FormatException past the
    // catch.
    iQty = Decimal.Parse(sQty);
    iOrgNo = iQty;

    if( oBracketTmpl == null || oBracketTmpl.Count == 0 )
     return 0;
 
    oMnm.OMaddData(54271, "dni");
    oMnm.OMaddData(54467, sBracket);
  
    for(i=0; i < oBracketTmpl.Count; ++i)
    {
     // Stops early once both the target and the stop quantities have been used up.
     if( bStopVolFull == true && bTargetVolFull == true )
      break;
 
     oTmplData =  oBracketTmpl.GetByIndex(i) as BracketData;
 
     if( i == 0 )
     {
      if( String.IsNullOrEmpty(oTmplData[BracketPos.TrailingField]) == false )
       oMnm.OMaddData(57062, oTmplData[BracketPos.TrailingField]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.TrStpTrigTicks]) == false )
       oMnm.OMaddData(57124, oTmplData[BracketPos.TrStpTrigTicks]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.BrField]) == false )
       oMnm.OMaddData(57173, oTmplData[BracketPos.BrField]);
 
      if( String.IsNullOrEmpty(oTmplData[BracketPos.BrTicks]) == false )
      {
       // Tick offsets are negated when the side is not "B". When BrTicks is set, 54857 is forced
       // to "yes"; otherwise StopToMktOnRej supplies it.
       if( sBuySell != "B" )
        oMnm.OMaddData(57170, Negative( oTmplData[BracketPos.BrTicks] ));
       else
        oMnm.OMaddData(57170, oTmplData[BracketPos.BrTicks]);

       oMnm.OMaddData(54857, "yes");
      }
      else
      if( String.IsNullOrEmpty(oTmplData[BracketPos.StopToMktOnRej]) == false )
       oMnm.OMaddData(54857, oTmplData[BracketPos.StopToMktOnRej]);
 
      if( String.IsNullOrEmpty(oTmplData[BracketPos.BrTrigTicks]) == false )
       oMnm.OMaddData(57172, oTmplData[BracketPos.BrTrigTicks]);

      // Stop reversal doubles only the stop limit: with a quantity of 10, stops may total 20 while
      // targets stay capped at 10.
      if( String.IsNullOrEmpty(oTmplData[BracketPos.StopReversal]) == false )
      {
       oMnm.OMaddData(53392, oTmplData[BracketPos.StopReversal]);
       iOrgNo *= 2;
      }
 
      if( String.IsNullOrEmpty(oTmplData[BracketPos.Type]) == false )
       oMnm.OMaddData(57087, oTmplData[BracketPos.Type] + sStatic);
      else
       oMnm.OMaddData(57087, "target and stop" + sStatic);


      if( String.IsNullOrEmpty(oTmplData[BracketPos.TargetMktAfter]) == false )
       oMnm.OMaddData(57149, oTmplData[BracketPos.TargetMktAfter]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.StopLimEnabled]) == false )
       oMnm.OMaddData(57176, oTmplData[BracketPos.StopLimEnabled]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.TargetToMkt]) == false )
       oMnm.OMaddData(57151, oTmplData[BracketPos.TargetToMkt]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.TargetMktSSM]) == false )
       oMnm.OMaddData(57145, AppMain.ConvertSSMToSsboe(oTmplData[BracketPos.TargetMktSSM]));

      if( String.IsNullOrEmpty(oTmplData[BracketPos.TargetMktUsecs]) == false )
       oMnm.OMaddData(57146, oTmplData[BracketPos.TargetMktUsecs]);

      if( String.IsNullOrEmpty(oTmplData[BracketPos.StopMktSSM]) == false )
       oMnm.OMaddData(57147, AppMain.ConvertSSMToSsboe(oTmplData[BracketPos.StopMktSSM]));

      if( String.IsNullOrEmpty(oTmplData[BracketPos.StopMktUsecs]) == false )
       oMnm.OMaddData(57148, oTmplData[BracketPos.StopMktUsecs]);
     }

     // Ticks for a side are added only while that side is not yet full.
     sInput = oTmplData[BracketPos.TargetTks];
     if( bTargetVolFull == false && MainFrame.IsOriginallyEmpty(sInput) == false )
     {
      oMnm.OMaddData(54456, sInput);
     }
  
     sInput = oTmplData[BracketPos.StopTks];
     if( bStopVolFull == false && MainFrame.IsOriginallyEmpty(sInput) == false )
     {
      oMnm.OMaddData(54458, sInput);
     }
  
     // The last target that overshoots is clipped. With a quantity of 10 and targets 4, 4, 4, the
     // running sums are 4, 8 and 12, so the third sends 10-(12-4)=2 and marks targets full; later
     // rows add no target fields.
     sInput = oTmplData[BracketPos.TargetQty];
     if( bTargetVolFull == false && MainFrame.IsOriginallyEmpty(sInput) == false ) 
     {
      iNum = Decimal.Parse(sInput);
      iOrig += iNum;
      
      if( iOrig == iQty )
      {
       bTargetVolFull = true;
       oMnm.OMaddData(54457, MarketDataStore.GetAPIVolume(sToken, sInput, false));
      }
      else
      if( iOrig > iQty )
      {
       bTargetVolFull = true;
       iNum = iQty - (iOrig - iNum );
       oMnm.OMaddData(54457, MarketDataStore.GetAPIVolume(sToken, iNum.ToString(), false));
      }
      else
      oMnm.OMaddData(54457, MarketDataStore.GetAPIVolume(sToken, sInput, false));
     }
   
     // Stops follow the same clipping against iOrgNo.
     sInput = oTmplData[BracketPos.StopQty];
     if( bStopVolFull == false && MainFrame.IsOriginallyEmpty(sInput) == false ) 
     {
      iNum = Decimal.Parse(sInput);
      iStopCum += iNum;

      if( iStopCum == iOrgNo )
      {
       bStopVolFull = true;
       oMnm.OMaddData(54459, MarketDataStore.GetAPIVolume(sToken, sInput, false));
      }
      else
      if( iStopCum > iOrgNo )
      {
       bStopVolFull = true;
       iNum = iOrgNo - (iStopCum - iNum );
       oMnm.OMaddData(54459, MarketDataStore.GetAPIVolume(sToken, iNum.ToString(), false));
      }
      else
       oMnm.OMaddData(54459, MarketDataStore.GetAPIVolume(sToken, sInput, false));
     }
    }

    return 1;
   }
   catch( com.prideren.omne.om.OMException oEx )
   {
    AppMain.PUB_oCommonFuns.addToLog(oEx);
    return 0;
   }
  }

  /// <summary>
  /// Returns the input unchanged when it is null or empty, not an int, or zero or less; otherwise
  /// it returns the negated value, so "3" becomes "-3".
  /// </summary>
  public static string Negative(string sNumber)
  {
   try
   {
    if( String.IsNullOrEmpty(sNumber) == true )
     return sNumber;

    int i;
    if( int.TryParse(sNumber, out i) == false )
     return sNumber;

    if( i <= 0 )
     return sNumber;

    return (-i).ToString();
   }
   catch( com.prideren.omne.om.OMException oEx )
   {
    AppMain.PUB_oCommonFuns.addToLog(oEx);
    return sNumber;
   }
  }
 }
}
