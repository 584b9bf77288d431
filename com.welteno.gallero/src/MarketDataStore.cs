/*
 * Holds market records keyed by string and passes their changes on to listeners.
 * UpdateMarketRecord or UpdateMarketRecordRR copies an incoming OMNM message into a MarketRecord
 * through a field map, derives dates and stores the key in record field 3. Add and AddOpt then
 * notify listeners at once or, while tied to the quote timer, queue each record once until
 * HandleTimer sends one 104 message per queued record. New keys added through AddSilent produce
 * suggestions, which wait in a static list until ProcessSuggestions moves them into the
 * autocomplete collection. Static helpers convert volumes between message and display form using a
 * record's multiplier and precision.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Threading;
using com.prideren.omne.om;
using System.Globalization;

namespace com.welteno.gallero
{
    /// <summary>
    /// Keeps MarketRecord values by string key through CommonStore. Adds two extra listener lists
    /// (image and option) and two timer buffers on top of the base store's general listener list
    /// PRO_oGenNotList.
    /// </summary>
    [Serializable()]
    public class MarketDataStore : CommonStore<string, MarketRecord>
    {
        public static int BEST_BUY_SELL = 10;

        //To notify the product finish and fill the products.
        public static event MethodInvoker OnProductFinished;
        /// <summary>
        /// Each row is {record field index, message field id, third value}. The update methods read
        /// only the first two columns. Several rows share a record index, such as 10 and 50. Rows
        /// are applied in order, so the last row whose message field is present and non-empty wins.
        /// For example, if a message carries both 54166 and 70, record field 50 gets the value of
        /// 70.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD =
        {
            {0,10101,0},{1,10100,0},{65,67,0},{27,749,0},{29,10116,0},
            {31,54382,0},{67,10114,0},{60,54167,0},{32,3,0},
            {4,22,34},{5,30,35},{6,25,36},{7,31,37},{8,6,38},{9,178,39},{10,54086,0},
            {10,19,0},{11,12,0},{12,13,0},{14,32,0},{15,11,0},{18,50100,0},{119,50101,0},
            {49,54087,0},{13,21,0},{50,54166,0},{50,54165,0},{50,54133,0},{50,54164,0},{50,54200,0},{50,70,0},
            {52,54384,0},{53,54385,0},{54,54387,0},{55,54386,0},{68,54389,0},{57,54390,0},
            {74,54376,0},{66,54393,0},{61,56,0},{63,64,0},{64,1379,0},{70,54396,0},
            {71,54403,0},{72,54404,0},{75,54050,0},{77,66,0},{78,109,0},
            {79,55005,0},{80,54527,0},{81,1026,0},{82,57095,0},{83,57096,0},
            {86,54717,0},{88,54716,0},{87,54715,0},{89,54522,0},
            {90,54064,0},{91,54699,0},{92,54696,0},{93,54826,0},{94,54823,0},
            {95,54824,0},{96,54825,0},{97,54776,0},{98,54779,0},{99,54780,0},{100,11,0},{101,54132,0},
            {106,53614,0},{107,53294,0},{108,54103,0},{109,53626,0},{110,54909,0},{112,53354,0},
            {113,54886,0},{114,54139,0},{115,53629,0},{117,54079,0},{118,54101,0},
            {120,53638,0},{121,53639,0},{134,57165,0},{135,57166,0},
            {136,54569,0},{24,14,0},
            {137,54124,0},{138,57178,0},{140,41174,0},{139,41173,0},
        };
  /// <summary>
  /// Fields to be subscribed in the Rapid Response plant.
  /// </summary>
  public static readonly int[,] PUB_iFieldMapRR =
  {
    {0,10101,0},{1,10100,0},{65,67,0},{27,749,0},{29,10116,0},

    {31,54382,0},{67,10114,0},{60,54167,0},
    {32,3,0},{4,22,34},{5,30,35},
    {6,25,36},{7,31,37},
    {8,6,38},{9,178,39},{10,54086,0},
    {10,19,0},
    {11,12,0},{12,13,0},{14,32,0},{15,11,0},
    {18,50100,0},{119,50101,0},{49,54087,0},{13,21,0},

    {50,54166,0},{50,54165,0},{50,54133,0},{50,54164,0},{50,54200,0},{50,70,0},

    {52,54384,0},{53,54385,0},{54,54387,0},{55,54386,0},{68,54389,0},
    {57,54390,0},
    {74,54376,0},{66,54393,0},{61,56,0},{62,54106,0},{63,64,0},
    {64,1379,0},{70,54396,0},{71,54403,0},
    {72,54404,0},{75,54050,0},{77,66,0},{78,109,0},
    {79,55005,0},{80,54527,0},{81,1026,0},{82,57095,0},
    {83,57096,0},

    {86,54717,0},{88,54716,0},{87,54715,0},{89,54522,0},
    {90,54064,0},{91,54699,0},{92,54696,0},

    {93,54826,0},{94,54823,0},{95,54824,0},{96,54825,0},

    {97,54776,0},{98,54779,0},{99,54780,0},

    {100,11,0},{101,54132,0},
    {106,53614,0},{107,53294,0},{108,54103,0},{109,53626,0},
    {112,53354,0},
    {113,54886,0},{114,54139,0},{115,53629,0},{117,54079,0},
    {118,54101,0},
    {120,53638,0},{121,53639,0},{122,57023,0},{123,57024,0},
    {134,57165,0},{135,57166,0},
    {136,54569,0},{24,14,0},

    {137,54124,0},{138,57178,0},{140,41174,0},{139,41173,0},
	};

  /// <summary>
  /// Static initializers run in textual order, so PUB_iFieldMapBRD is already built when its row
  /// count is taken here.
  /// </summary>
  public static int PUB_iLength = PUB_iFieldMapBRD.GetLength(0);

  public MarketDataStore()
  {
  }

  /// <summary>
  /// Passes the initial size straight to the CommonStore constructor.
  /// </summary>
  public MarketDataStore(int iSize) : base(iSize)
  {
  }

  /// <summary>
  /// Builds the text of a switch statement like the one in GetFieldMapIndex. For each map row it
  /// looks for a field of oType whose int value equals the row's message field id and emits "case
  /// Type.Field: return(row);". The text is then logged rather than returned.
  /// </summary>
  public static void WriteCode(Type oType, int[,] oFields)
  {
    FieldInfo[] aFields = oType.GetFields();
    int iLen = oFields.GetLength(0);
    StringBuilder sb = new StringBuilder();
    sb.Append("\n");
    for (int i = 0; i < iLen; i++)
    {
      // Searches from the last field back to the first, so when two fields share a value, the one
      // later in the array is used.
      for (int i2 = aFields.Length - 1; i2 >= 0; i2--)
      {
        // Fields that do not hold an int are skipped, and rows with no matching field produce no
        // case line.
        if (aFields[i2].GetValue(null) is int && (int)aFields[i2].GetValue(null) == oFields[i, 1])
        {
          sb.Append("\ncase " + oType.Name + "." + aFields[i2].Name + ":");
          sb.Append("\n     return(" + i + ");");
          break;
        }
      }
    }
    // The count is the total number of rows, including rows that produced no case line.
    sb.Append("\n" + iLen + " items\n");
    OmneConnDetails.LogIfEnabled(sb.ToString());
  }
  /// <summary>
  /// Returns the row of the given message field in PUB_iFieldMapBRD, or -1 if it is not mapped.
  /// </summary>
  /// <param name="iField"></param>
  /// <returns></returns>  
  public static int GetFieldMapIndex(int iField)
  {
    try
    {
      // The returned number is a row in PUB_iFieldMapBRD, not a record field index. Message field
      // 11 appears in both row 20 and row 67, but only 20 is returned, so row 67 is never reached
      // through this lookup.
      switch (iField) 
      {
        case 10101: return 0;
        case 10100: return 1;
        case 67: return 2;
        case 749: return 3;
        case 10116: return 4;
        case 54382: return 5;
        case 10114: return 6;
        case 54167: return 7;
        case 3: return 8;
        case 22: return 9;
        case 30: return 10;
        case 25: return 11;
        case 31: return 12;
        case 6: return 13;
        case 178: return 14;
        case 54086: return 15;
        case 19: return 16;
        case 12: return 17;
        case 13: return 18;
        case 32: return 19;
        case 11: return 20;
        case 50100: return 21;
        case 50101: return 22;
        case 54087: return 23;
        case 21: return 24;
        case 54166: return 25;
        case 54165: return 26;
        case 54133: return 27;
        case 54164: return 28;
        case 54200: return 29;
        case 70: return 30;
        case 54384: return 31;
        case 54385: return 32;
        case 54387: return 33;
        case 54386: return 34;
        case 54389: return 35;
        case 54390: return 36;
        case 54376: return 37;
        case 54393: return 38;
        case 56: return 39;
        case 64: return 40;
        case 1379: return 41;
        case 54396: return 42;
        case 54403: return 43;
        case 54404: return 44;
        case 54050: return 45;
        case 66: return 46;
        case 109: return 47;
        case 55005: return 48;
        case 54527: return 49;
        case 1026: return 50;
        case 57095: return 51;
        case 57096: return 52;
        case 54717: return 53;
        case 54716: return 54;
        case 54715: return 55;
        case 54522: return 56;
        case 54064: return 57;
        case 54699: return 58;
        case 54696: return 59;
        case 54826: return 60;
        case 54823: return 61;
        case 54824: return 62;
        case 54825: return 63;
        case 54776: return 64;
        case 54779: return 65;
        case 54780: return 66;
        case 54132: return 68;
        case 53614: return 69;
        case 53294: return 70;
        case 54103: return 71;
        case 53626: return 72;
        case 54909: return 73;
        case 53354: return 74;
        case 54886: return 75;
        case 54139: return 76;
        case 53629: return 77;
        case 54079: return 78;
        case 54101: return 79;
        case 53638: return 80;
        case 53639: return 81;
        case 57165: return 82;
        case 57166: return 83;
        case 54569: return 84;
        case 14: return 85;
        case 54124: return 86;
        case 57178: return 87;
        case 41174: return 88;
        case 41173: return 89;
        // Any message field not in the map, including those only in PUB_iFieldMapRR, gives -1.
        default: return -1;
      }
    }
    catch
    {
      return -1;
    }
  }

  /// <summary>
  /// This function returns updated contract suggestions.
  /// </summary>
  /// <returns></returns>

 static AutoCompleteStringCollection PRI_oSuggestions = new AutoCompleteStringCollection();
  /// <summary>
  /// Returns the same static instance every time, so suggestions added later by ProcessSuggestions
  /// appear in any control already holding it.
  /// </summary>
  public static AutoCompleteStringCollection GetSuggestions()
  {
    return PRI_oSuggestions;
  }

  /// <summary>
  /// Pending suggestions that have not yet been copied into PRI_oSuggestions.
  /// </summary>
  static List<String> PRI_oSuggList = new List<string>();

  /// <summary>
  /// This function is used to add suggestion of the contracts to the list.
  /// </summary>
  /// <param name="sItem"></param>
  public static void AddSuggestion(string sItem)
  {
    try
    {
      // Only queues the text. Nothing reaches the autocomplete collection until ProcessSuggestions
      // runs, and the flag marks that work is waiting.
      PRI_oSuggList.Add(sItem);
      PUB_bProcessSugg = true;
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Set by AddSuggestion and cleared by ProcessSuggestions and Clear.
  /// </summary>
  public static bool PUB_bProcessSugg;

  /// <summary>
  /// It processes the suggestion
  /// </summary>
  public static void ProcessSuggestions()
  {
    try
    {
      // With nothing pending, the flag is left as it is.
      if (PRI_oSuggList.Count == 0)
        return;
      // Moves the whole batch in one AddRange call, then clears the flag and the pending list so
      // the same text is not added twice.
      PRI_oSuggestions.AddRange(PRI_oSuggList.ToArray());
      PUB_bProcessSugg = false;
      PRI_oSuggList.Clear();
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Empties the suggestions, the pending list and the flag before clearing the base storage, so no
  /// stale suggestion survives a reload.
  /// </summary>
  public override void Clear()
  {
    try
    {
      PRI_oSuggestions.Clear();
      PRI_oSuggList.Clear();
      PUB_bProcessSugg = false;
      base.Clear();
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Listeners that receive 113 messages in addition to the general list. Listeners added to
  /// PRI_oOptNotify receive AddOpt, HandleTimer2 and SetOptionBRDPoll messages.
  /// </summary>
  List<INotification> PRI_oImgNotify = new List<INotification>();
  List<INotification> PRI_oOptNotify = new List<INotification>();

  public void AddToImgNotifyList(INotification oGenNotify)
  {
    try
    {
      // Adding a listener that is already present does nothing, so each listener is notified at
      // most once per message.
      if (this.PRI_oImgNotify != null && !this.PRI_oImgNotify.Contains(oGenNotify))
      {
        this.PRI_oImgNotify.Add(oGenNotify);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  public void RemoveFromImgNotifyList(INotification oGenNotify)
  {
    try
    {
      if (this.PRI_oImgNotify != null)
      {
        // List.Remove returns false and changes nothing when the listener is not in the list.
        this.PRI_oImgNotify.Remove(oGenNotify);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// This function is used to add contract to the option chain list.
  /// </summary>
  /// <param name="oGenNotify">oGenNotify</param>

  public void AddToOptNotifyList(INotification oGenNotify)
  {
    try
    {
      // Same duplicate guard as the image list.
      if (this.PRI_oOptNotify != null && !this.PRI_oOptNotify.Contains(oGenNotify))
      {
        this.PRI_oOptNotify.Add(oGenNotify);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// This function is used to remove contract from the option chain list.
  /// </summary>
  /// <param name="oGenNotify">oGenNotify</param>

  public void RemoveFromOptNotifyList(INotification oGenNotify)
  {
    try
    {
      if (this.PRI_oOptNotify != null)
      {
        this.PRI_oOptNotify.Remove(oGenNotify);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Messaging OMNE_GRP_INSTRUMENT will tell that the processing on the contract is done so the UI Update is done.
  /// </summary>
  public void OnProductFinish()
  {
    try
    {
      //Start a background thread        
      Thread oThread = new Thread(new ThreadStart(AppMain.PUB_oMainFrame.PopulateProduct));
      // As a background thread, it does not keep the process alive at shutdown.
      oThread.IsBackground = true;
      oThread.Start();
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  public static void OnAllProductLoaded()
  {
    try
    {
      // The event is static, so all stores share its subscribers. With no subscribers, nothing is
      // called.
      if (OnProductFinished != null)
      {
        OnProductFinished();
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }


  public override void AddSilent(string sKey, MarketRecord oValue)
  {
    try
    {
      
      // The check must run before base.AddSilent stores the key. Afterwards the key would always
      // be found and no suggestion would be made. A repeated key therefore adds no second
      // suggestion.
      if (!PRO_oStorage.ContainsKey(sKey))
      {
        MarketRecord oRecord = (MarketRecord)oValue;
        // The suggestion is record field 1, the separator character from the global options, then
        // record field 0.
        string sSuggestion = oRecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + oRecord.Get(0);
        //Suggestions
        AddSuggestion(sSuggestion);
      }
      
      base.AddSilent(sKey, oValue);
      
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// While true, Add and AddOpt buffer non-113 updates instead of notifying at once.
  /// </summary>
  bool PRI_bTiedToTimer;
  public void OnQuoteTimerChanged(bool bTiedToTimer)
  {
    try
    {
      if(PRI_bTiedToTimer != bTiedToTimer)
      {
        PRI_bTiedToTimer = bTiedToTimer;
        // On switching from tied to untied, the buffers are flushed at once so queued records are
        // not left waiting for a timer tick. Setting the same value again does nothing.
        if(!PRI_bTiedToTimer)
        {
          HandleTimer();
        }
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }
  public bool IsTiedToTimer
  {
    get
    {
      return PRI_bTiedToTimer;
    }
  }
  /// <summary>
  /// Records waiting for a general 104 notification. The PUB_bUpdate flag on each record keeps it
  /// in the list at most once.
  /// </summary>
  List<MarketRecord> PRI_oBuffer = new List<MarketRecord>();

  public void HandleTimer()
  {
    try
    {
      // Locks the shared market store so both buffers are flushed as one step. The general buffer
      // is flushed before the option buffer.
      lock(AppMain.PUB_oMarketStore)
      {
        HandleTimer1();
        HandleTimer2();
      }
    }
    catch(Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  public void HandleTimer1()
  {
    try
    {
      if (PRI_oBuffer.Count == 0) return;
      MarketRecord oMktData;
      NotifyMsg oNotifyMsg;
      // The count is taken once at the start, and the list is cleared only after every entry has
      // been sent.
      for (int i1 = 0, j = PRI_oBuffer.Count; i1 < j; i1++)
      {
        oMktData = PRI_oBuffer[i1];
        oNotifyMsg = new NotifyMsg();

        // The key comes from record field 3, where the update methods store the token. The
        // original key and message type passed to Add are not kept.
        oNotifyMsg.sKey = oMktData.Get(3);
        oNotifyMsg.iMessage = 104;
        oNotifyMsg.oRec = oMktData;
        for (int i2 = 0, j2 = PRO_oGenNotList.Count; i2 < j2; i2++)
          PRO_oGenNotList[i2].OnGenNotify(oNotifyMsg);
        // Resetting the flag lets the next Add of this record queue it again.
        oMktData.PUB_bUpdate = false;
      }
      PRI_oBuffer.Clear();
    }
    catch(Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Records waiting for an option 104 notification, kept unique by PUB_bOptUpdate.
  /// </summary>
  List<MarketRecord> PRI_oOptBuffer = new List<MarketRecord>();

  public void HandleTimer2()
  {
    try
    {
      if (PRI_oOptBuffer.Count == 0) return;
      MarketRecord oMktData;
      NotifyMsg oNotifyMsg;
      for (int i1 = 0, j = PRI_oOptBuffer.Count; i1 < j; i1++)
      {
        oMktData = PRI_oOptBuffer[i1];
        oNotifyMsg = new NotifyMsg();

        oNotifyMsg.sKey = oMktData.Get(3);
        oNotifyMsg.iMessage = 104;
        oNotifyMsg.oRec = oMktData;
        for (int i2 = 0, j2 = PRI_oOptNotify.Count; i2 < j2; i2++)
          this.PRI_oOptNotify[i2].OnGenNotify(oNotifyMsg);
        // Resetting the flag lets AddOpt queue this record again.
        oMktData.PUB_bOptUpdate = false;
      }
      PRI_oOptBuffer.Clear();
    }
    catch(Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Type 113 always goes out at once, to the image listeners and then the general ones. Other
  /// types go at once only when the store is not tied to the timer. Otherwise the record is
  /// buffered. For example, three updates to one record while tied add one buffer entry, and
  /// HandleTimer later sends one 104 message for it.
  /// </summary>
  public void Add(string sKey, MarketRecord oValue, int iType)
  {
    try
    {
      NotifyMsg oNotifyMsg;
      if (iType == 113)
      {
        oNotifyMsg = new NotifyMsg();
        oNotifyMsg.sKey = sKey;
        oNotifyMsg.iMessage = iType;
        oNotifyMsg.oRec = oValue;
        for (int i = 0; i < this.PRI_oImgNotify.Count;i++)
          this.PRI_oImgNotify[i].OnGenNotify(oNotifyMsg);
        for (int i = 0; i < this.PRO_oGenNotList.Count;i++)
        this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
      else if(!PRI_bTiedToTimer)
      {
        oNotifyMsg = new NotifyMsg();
        oNotifyMsg.sKey = sKey;
        oNotifyMsg.iMessage = iType;
        oNotifyMsg.oRec = oValue;
        for (int i = 0; i < this.PRO_oGenNotList.Count; i++)
          this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
      else if(!oValue.PUB_bUpdate)
      {
        // A record that is already queued is not added again. Its latest values are sent when the
        // buffer is flushed because the buffer holds the record itself.
        oValue.PUB_bUpdate = true;
        PRI_oBuffer.Add(oValue);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Sends every message at once, whatever the timer state. A 113 message also goes to the image
  /// listeners.
  /// </summary>
  public void Add_org(string sKey, MarketRecord oValue, int iType)
  {
    try
    {
      NotifyMsg oNotifyMsg = new NotifyMsg();
      oNotifyMsg.sKey = sKey;
      oNotifyMsg.iMessage = iType;
      oNotifyMsg.oRec = oValue;
      if (iType == 113)
      {
        for (int i = 0; i < this.PRI_oImgNotify.Count; i++)
          this.PRI_oImgNotify[i].OnGenNotify(oNotifyMsg);
        for (int i = 0; i < this.PRO_oGenNotList.Count; i++)
          this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
      else
      {
          for (int i = 0; i < this.PRO_oGenNotList.Count; i++)
              this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  public void SetOptionBRDPoll()
  {
    try
    {
      NotifyMsg oNotifyMsg = new NotifyMsg();
      // Message 131 carries no key or record and goes only to the option listeners.
      oNotifyMsg.iMessage = 131;
      for (int i = 0; i < this.PRI_oOptNotify.Count; i++)
        this.PRI_oOptNotify[i].OnGenNotify(oNotifyMsg);
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Has no special case for 113. Every type is either sent to the option listeners or buffered,
  /// depending only on the timer state.
  /// </summary>
  public void AddOpt(string sKey, MarketRecord oValue, int iType)
  {
    try
    {
      NotifyMsg oNotifyMsg;
      if(!PRI_bTiedToTimer)
      {
        oNotifyMsg = new NotifyMsg();
        oNotifyMsg.sKey = sKey;
        oNotifyMsg.iMessage = iType;
        oNotifyMsg.oRec = oValue;
        for (int i = 0; i < this.PRI_oOptNotify.Count; i++)
          this.PRI_oOptNotify[i].OnGenNotify(oNotifyMsg);
      }
      else if (!oValue.PUB_bOptUpdate)
      {
        // Same once-only buffering as Add, using the option flag and buffer.
        oValue.PUB_bOptUpdate = true;
        PRI_oOptBuffer.Add(oValue);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Sends a message with a key but no record. As in Add, type 113 also reaches the image listeners
  /// first.
  /// </summary>
  public void Notify(String sKey, int iType)
  {
    try
    {
      NotifyMsg oNotifyMsg = new NotifyMsg();
      oNotifyMsg.sKey = sKey;
      oNotifyMsg.iMessage = iType;
      if (iType == 113)
      {
        for (int i = 0; i < this.PRI_oImgNotify.Count; i++)
          this.PRI_oImgNotify[i].OnGenNotify(oNotifyMsg);
        for (int i = 0; i < this.PRO_oGenNotList.Count; i++)
          this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
      else
      {
        for (int i = 0; i < this.PRO_oGenNotList.Count; i++)
          this.PRO_oGenNotList[i].OnGenNotify(oNotifyMsg);
      }
    }
    catch (Exception oEx)
    {
      AppMain.PUB_oCommonFuns.addToLog(oEx);
    }
  }

  /// <summary>
  /// Returns the message volume unchanged when the token is null, unknown, or its record has an
  /// empty field 73. Otherwise it scales by the record's multiplier and rounds to its precision.
  /// For example, "250" with multiplier 0.001 and precision 2 gives "0.25".
  /// </summary>
  public static String GetDisplayVolume(string sToken, string sAPIVolume, bool bSeparators = false)
  {
    try
    {      
      if(sToken == null)
        return sAPIVolume;
      MarketRecord oMktData;
      if(!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
        return sAPIVolume;
      decimal fMult;
      double dVal;
      if (oMktData.Get(73).Length == 0)
      {
        // Without scaling, separators are added only on request. The text is parsed with the
        // invariant culture and formatted "N0", so "1234567" becomes "1,234,567" under en-US and
        // any fraction is rounded away.
        if (bSeparators && sAPIVolume.Length != 0 && double.TryParse(sAPIVolume, NumberStyles.Number, CultureInfo.InvariantCulture, out dVal))
        {
          return dVal.ToString("N0");
        }
        return sAPIVolume;
      }
      if (sAPIVolume.Length == 0)
        return sAPIVolume;
      // Empty text and "0" are returned as they are.
      if (sAPIVolume == "0")
        return sAPIVolume;
      // decimal.Parse uses the current culture. A parse failure goes to the catch, which returns
      // the original text.
      fMult = decimal.Parse(sAPIVolume)*oMktData.VolMultiplier;
      // decimal.Round uses banker's rounding, so 2.5 at precision 0 gives 2.
      fMult = decimal.Round(fMult,oMktData.VolPrecision);
      return (fMult.ToString());
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return sAPIVolume;
    }
  }

  /// <summary>
  /// Decimal form of GetDisplayVolume, without separators.
  /// </summary>
  public static decimal GetDisplayVolumeDecimal(string sToken, decimal mAPIVolume)
  {
    try
    {
      if (sToken == null)
        return mAPIVolume;         
      if (mAPIVolume == decimal.Zero)
        return mAPIVolume;
      MarketRecord oMktData;
      if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
        return mAPIVolume;
      if (oMktData.Get(73).Length == 0)
      {
        return mAPIVolume;
      }
      decimal mDispVolume = mAPIVolume * oMktData.VolMultiplier;
      mDispVolume = decimal.Round(mDispVolume, oMktData.VolPrecision);
      // Keeps a small nonzero volume from showing as zero. For example, 3 with multiplier 0.001
      // and precision 2 rounds to 0.00, so the unscaled 3 is returned.
      if (mDispVolume == decimal.Zero && mAPIVolume != decimal.Zero)
        return mAPIVolume;
      return mDispVolume;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return mAPIVolume;
    }
  }

  /// <summary>
  /// Same as the token overload, but with the record supplied directly. A null record returns the
  /// text unchanged.
  /// </summary>
  public static String GetDisplayVolume(MarketRecord oMktData, string sAPIVolume, bool bSeparators = false)
  {
    try
    {
      if (oMktData == null)
        return sAPIVolume;
      decimal fMult;
      double dVal;
      if (oMktData.Get(73).Length == 0)
      {
        if (bSeparators && sAPIVolume.Length != 0 && double.TryParse(sAPIVolume, NumberStyles.Number, CultureInfo.InvariantCulture, out dVal))
        {
          return dVal.ToString("N0");
        }
        return sAPIVolume;
      }
      if (sAPIVolume.Length == 0)
        return sAPIVolume;
      if (sAPIVolume == "0")
        return sAPIVolume;
      fMult = decimal.Parse(sAPIVolume) * oMktData.VolMultiplier;
      fMult = decimal.Round(fMult,oMktData.VolPrecision);
      return (fMult.ToString());
    }
    catch(Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return sAPIVolume;
    }
  }

  /// <summary>
  /// Reverses GetDisplayVolume by dividing by the multiplier and truncating toward zero. For
  /// example, "0.2509" with multiplier 0.001 gives 250.9, then "250". A zero multiplier throws, and
  /// the display text is returned from the catch.
  /// </summary>
  public static String GetAPIVolume(string sToken, string sDisplayVolume, bool bSeparators = false)
  {
    try
    {
      MarketRecord oMktData;
      if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
        return sDisplayVolume;
      string sAPIVolume;
      double dVal;
      if (oMktData.Get(73).Length == 0)
      {
        // Parses with the current culture and writes plain ToString, which strips group
        // separators: "1,234" becomes "1234" under en-US.
        if (bSeparators && sDisplayVolume.Length != 0 && double.TryParse(sDisplayVolume, NumberStyles.Number, CultureInfo.CurrentCulture, out dVal))
        {
          return dVal.ToString();
        }
        return sDisplayVolume;
      }
      if (sDisplayVolume.Length == 0)
        return sDisplayVolume;
      if (sDisplayVolume == "0")
        return sDisplayVolume;
      sAPIVolume = decimal.Truncate(decimal.Parse(sDisplayVolume) / oMktData.VolMultiplier).ToString();
      return (sAPIVolume);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return sDisplayVolume;
    }
  }

  /// <summary>
  /// Record overload of GetAPIVolume. A null record throws on Get, and the catch returns the
  /// display text unchanged.
  /// </summary>
  public static String GetAPIVolume(MarketRecord oMktData, string sDisplayVolume, bool bSeparators = false)
  {
    try
    {
      string sAPIVolume;      
      if (oMktData.Get(73).Length == 0)
      {
        double dVal;
        if (bSeparators && sDisplayVolume.Length != 0 && double.TryParse(sDisplayVolume, NumberStyles.Number, CultureInfo.CurrentCulture, out dVal))
        {
          return dVal.ToString();
        }
        return sDisplayVolume;
      }
      if (sDisplayVolume.Length == 0)
        return sDisplayVolume;
      if (sDisplayVolume == "0")
        return sDisplayVolume;
      sAPIVolume = decimal.Truncate(decimal.Parse(sDisplayVolume) / oMktData.VolMultiplier).ToString();
      return (sAPIVolume);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return sDisplayVolume;
    }
  }

  /// <summary>
  /// Copies every mapped message field that is present and non-empty into the record, reading only
  /// the field's first value. An absent or empty field leaves the record's earlier value in place.
  /// </summary>
  public static void UpdateMarketRecord(ref MarketRecord oMrktData, ref string sToken, OMNM oMnm)
  {
    try
    {
      string sVal;
      int iCount;

      int[,] kFieldMapBRD = PUB_iFieldMapBRD;

      iCount = kFieldMapBRD.GetLength(0);
      for (int i = 0; i < iCount; i++)
      {
        if (oMnm.OMgetFieldCount(kFieldMapBRD[i, 1]) > 0)
        {
          sVal = oMnm.OMgetDataString(kFieldMapBRD[i, 1], 0);
          if (sVal.Length != 0)
            oMrktData.Set(kFieldMapBRD[i, 0], sVal);
        }
      }
      // Record field 65 comes from message field 67 through map row 2, so the expiry month is
      // derived after the loop has filled it.
      oMrktData.Set(2, AppMain.GetExpiryMonth(oMrktData.Get(65)));

      if (oMnm.OMgetFieldCount(67)>0)    //EXPIRY
        oMrktData.Set(116, AppMain.ParseDateCCYYMMDD(oMrktData.Get(65)));
      if (oMnm.OMgetFieldCount(54373)>0)   //LAST_TRADE_TIME 
        oMrktData.Set(76, AppMain.GetTimeFromBOE(oMnm.OMgetDataString(54373, 0)));
      // Message field 54132 is also stored raw in record field 101 by the map. Here a separate
      // settlement date goes into 85.
      if (oMnm.OMgetFieldCount(54132)>0)
        oMrktData.Set(85, AppMain.GetSettlementDate(oMnm.OMgetDataString(54132, 0)));

      if (oMnm.OMgetFieldCount(54932)>0)
        oMrktData.Set(124, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54932, 0)));
      if (oMnm.OMgetFieldCount(54933)>0)
        oMrktData.Set(125, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54933, 0)));
      if (oMnm.OMgetFieldCount(54996)>0)
        oMrktData.Set(126, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54996, 0)));
      if (oMnm.OMgetFieldCount(54236)>0)
        oMrktData.Set(127, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54236, 0)));
      if (oMnm.OMgetFieldCount(54994)>0)
        oMrktData.Set(128, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54994, 0)));
      if (oMnm.OMgetFieldCount(54995)>0)
        oMrktData.Set(129, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54995, 0)));
      if (oMnm.OMgetFieldCount(54997)>0)
        oMrktData.Set(130, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54997, 0)));
      if (oMnm.OMgetFieldCount(54998)>0)
        oMrktData.Set(131, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54998, 0)));
      if (oMnm.OMgetFieldCount(54992)>0)
        oMrktData.Set(132, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54992, 0)));
      if (oMnm.OMgetFieldCount(54993)>0)
        oMrktData.Set(133, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54993, 0)));
      if (oMnm.OMgetFieldCount(41175)>0)
        oMrktData.Set(141, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(41175, 0)));

      // The token is written after the copy loop, so field 3 always holds the caller's key.
      // HandleTimer1 and HandleTimer2 later use field 3 as the notification key.
      oMrktData.Set(3, sToken);
      // Runs after all fields and dates are set.
      LoginGetSymbolDetails.SetFormat(oMrktData);
      if(oMnm.OMgetFieldCount(54397)>0)
      {
        oMrktData.SetVolParams(oMnm.OMgetDataString(54397, 0));
      }

    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Returns a lean price in which each side's price is weighted by the other side's quantity. For
  /// example, bid 100 x 10 and ask 101 x 30 gives (100*30 + 101*10)/40 = 100.25, returned as
  /// "100.250000000".
  /// </summary>
  public static String GetLeanPriceRR(OMNM oMnm)
  {
    try
    {
      // All four fields must be present, non-empty and parseable; otherwise an empty string is
      // returned.
      if (oMnm.OMgetFieldCount(25) == 0 ||
          oMnm.OMgetFieldCount(31) == 0 ||
          oMnm.OMgetFieldCount(22) == 0 ||
          oMnm.OMgetFieldCount(30) == 0)
        return string.Empty;

      string sAskPrice = oMnm.OMgetDataString(25, 0);
      string sAskQty = oMnm.OMgetDataString(31, 0);
      string sBidPrice = oMnm.OMgetDataString(22, 0);
      string sBidQty = oMnm.OMgetDataString(30, 0);

      if (string.IsNullOrEmpty(sAskPrice) || string.IsNullOrEmpty(sAskQty) || string.IsNullOrEmpty(sBidPrice) || string.IsNullOrEmpty(sBidQty))
        return string.Empty;

      double dAskPrice;
      double dAskQty;
      double dBidPrice;
      double dBidQty;

      // double.TryParse here uses the current culture.
      if (!double.TryParse(sAskPrice, out dAskPrice) || !double.TryParse(sAskQty, out dAskQty) || !double.TryParse(sBidPrice, out dBidPrice) || !double.TryParse(sBidQty, out dBidQty))
      {
        return string.Empty;
      }

      // If both quantities are zero, the double division gives NaN rather than throwing, and that
      // is what gets formatted.
      double d = (dBidPrice * dAskQty + dAskPrice * dBidQty) / (dBidQty + dAskQty);

      return d.ToString("F9");
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return string.Empty;
    }
  }

  /// <summary>
  /// Initial MarketRecord update for Quotes and BB Ticker.
  /// Fields which are updated later are not updated in this function.
  /// </summary>
  /// <param name="oMrktData"></param>
  /// <param name="sToken"></param>
  /// <param name="oMnm"></param>
  public static void UpdateMarketRecordRR(ref MarketRecord oMrktData, ref string sToken, OMNM oMnm)
  {
    try
    {
      string sVal;
      int iCount;

      // Uses the RR map, so message fields 54106, 57023 and 57024 are copied here, but 54909 is
      // not.
      int[,] kFieldMapBRD = PUB_iFieldMapRR;

      iCount = kFieldMapBRD.GetLength(0);
      for (int i = 0; i < iCount; i++)
      {
        if (oMnm.OMgetFieldCount(kFieldMapBRD[i, 1]) > 0)
        {
          sVal = oMnm.OMgetDataString(kFieldMapBRD[i, 1], 0);
          if (sVal.Length != 0)
            oMrktData.Set(kFieldMapBRD[i, 0], sVal);
        }
      }

      oMrktData.Set(2, AppMain.GetExpiryMonth(oMrktData.Get(65)));

      if (oMnm.OMgetFieldCount(67) > 0)    //EXPIRY
        oMrktData.Set(116, AppMain.ParseDateCCYYMMDD(oMrktData.Get(65)));
      if (oMnm.OMgetFieldCount(54373) > 0)   //LAST_TRADE_TIME 
        oMrktData.Set(76, AppMain.GetTimeFromBOE(oMnm.OMgetDataString(54373, 0)));
      if (oMnm.OMgetFieldCount(54132) > 0)
        oMrktData.Set(85, AppMain.GetSettlementDate(oMnm.OMgetDataString(54132, 0)));

      // Sets the same eleven dates as the inline block in UpdateMarketRecord.
      SetNoticeDatates(oMrktData, oMnm);

      oMrktData.Set(3, sToken);
      LoginGetSymbolDetails.SetFormat(oMrktData);
      if (oMnm.OMgetFieldCount(54397) > 0)
      {
        oMrktData.SetVolParams(oMnm.OMgetDataString(54397, 0));
      }
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Parses each of eleven date fields that the message carries into record fields 124 to 133 and
  /// 141. All sit in one try, so a failure in one parse skips every date after it.
  /// </summary>
  public static void SetNoticeDatates(MarketRecord oMrktData, OMNM oMnm)
  {
    try
    {
      if (oMnm.OMgetFieldCount(54932) > 0)
          oMrktData.Set(124, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54932, 0)));
      if (oMnm.OMgetFieldCount(54933) > 0)
          oMrktData.Set(125, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54933, 0)));
      if (oMnm.OMgetFieldCount(54996) > 0)
          oMrktData.Set(126, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54996, 0)));
      if (oMnm.OMgetFieldCount(54236) > 0)
          oMrktData.Set(127, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54236, 0)));
      if (oMnm.OMgetFieldCount(54994) > 0)
          oMrktData.Set(128, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54994, 0)));
      if (oMnm.OMgetFieldCount(54995) > 0)
          oMrktData.Set(129, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54995, 0)));
      if (oMnm.OMgetFieldCount(54997) > 0)
          oMrktData.Set(130, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54997, 0)));
      if (oMnm.OMgetFieldCount(54998) > 0)
          oMrktData.Set(131, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54998, 0)));
      if (oMnm.OMgetFieldCount(54992) > 0)
          oMrktData.Set(132, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54992, 0)));
      if (oMnm.OMgetFieldCount(54993) > 0)
          oMrktData.Set(133, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(54993, 0)));
      if (oMnm.OMgetFieldCount(41175) > 0)
          oMrktData.Set(141, AppMain.ParseDateCCYYMMDD(oMnm.OMgetDataString(41175, 0)));
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }
  }
}
