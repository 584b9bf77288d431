using System;
using System;
namespace com.prideren.omne.om
{
  using System;
  using com.prideren.omne;


  /// <summary>
  /// This class encapsulate commonly used response context for request/response
  /// protocol in OmneMessageLayer.
  /// </summary>
  /// <seealso cref="OMNEVerse"> </seealso>
  /// <seealso cref="OMMisc"> </seealso>
  public class OMResponse
  {

    protected internal int PRO_iCode; // code of the response
    protected internal string PRO_sCode; // string description of response code
    protected internal long PRO_lStartTime; // start request start time
    protected internal long PRO_lEndTime; // request end time
    /// <summary>
    /// Time the request began, passed in; separate from PRO_lStartTime, which starts at zero.
    /// </summary>
    protected internal long PRO_lRqStartTime = 0; // start request start time
    protected internal System.Collections.IList PRO_oRpMsgs; // list of response messages
    protected internal OMNM PRO_oRpCodeMsg; // message for response codes
    protected internal string PRO_sSrvrName; // name of the responding server
    protected internal string PRO_sSrvrRpNum; // response number of a particular server

    protected internal OMResponse(string sSrvrName, string sSrvrRpNum, long lRqStartTime)
    {
      PRO_iCode = 0;
      PRO_sCode = null;
      PRO_lStartTime = 0;
      PRO_lEndTime = 0;
      PRO_lRqStartTime = lRqStartTime;
      PRO_oRpMsgs = new System.Collections.ArrayList();
      PRO_oRpCodeMsg = null;
      PRO_sSrvrName = sSrvrName;
      PRO_sSrvrRpNum = sSrvrRpNum;
    } // constructor

    public int OMgetRpCode()
    {
      return PRO_iCode;
    } // method OMgetRpCode

    public string OMgetRpCodeDesc()
    {
      return PRO_sCode;
    } // method OMgetRpCodeDesc

    public long OMgetStartTime()
    {
      return PRO_lStartTime;
    } // method OMgetStart

    public long OMgetEndTime()
    {
      return PRO_lEndTime;
    } // method OMgetEndTime

    public System.Collections.IList OMgetRpMsgs()
    {
      return PRO_oRpMsgs;
    }  // method OMgetRpMsgs

    public int OMgetRpMsgCount()
    {
      return PRO_oRpMsgs.Count;
    } // method OMgetRpMsgCount

    public OMNM OMgetRpCodeMsg()
    {
      return PRO_oRpCodeMsg;
    } // OMgetRpCodeMsg

    public string OMgetSrvrName()
    {
      return PRO_sSrvrName;
    } // OMgetSrvrName

    public string OMgetSrvrRpNum()
    {
      return PRO_sSrvrRpNum;
    } // OMgetSrvrRpNum
  } // class OMResponse

  /// <summary>
  /// This class is used to set a common timestamps for a response to a request.
  /// Since in a request, each field could have its won RspTime field, this provides
  /// a common point in time for a specific request, which we can use when
  /// computing duration, etc.
  /// The timestamp is in milliseconds from January 1, 1970 GMT.
  /// </summary>
  /// <seealso cref="OMNEVerse"> </seealso>
  /// <seealso cref="OMNM"> </seealso>
  public class OMRspCtx
  {
    protected string PRO_sRsp; // response code
    protected string PRO_sRspLang; // response language
    protected string[] PRO_sSystem; // system fields of the request
    protected string[] PRO_sUser; // user fields of the request
    protected string[] PRO_sTimeStamp;  // timestamps of the request
    protected string PRO_sTraceKey = null; // trace key
    protected long PRO_lStartMillis; // start timestamp
    protected long PRO_lFinishMillis; // finish timestamp
    protected bool PRO_bRqTime = false; // indicates if request time fields are set
    protected bool PRO_bNodeInfo = false; // indicates if node info fields are set
    protected bool PRO_bFingerPrint = false; // indicates if fingerprint fields are set

    public OMRspCtx(OMNM oNm)
    {
      // The tag used here is zero, while OMaddRspFlds writes the value back under OMTags.OM_RP.
      PRO_sRsp = oNm.OMgetDataString(0, 0);
      PRO_sRspLang = oNm.OMgetDataString(OMTags.OM_RPLANG, 0);
      PRO_sTraceKey = oNm.OMgetDataString(OMTags.OM_TRCKEY, 0);
      // Converts local time to milliseconds since 1970: 621355968000000000 is the tick count at
      // 1970-01-01, and one millisecond is 10000 ticks. The value uses DateTime.Now, so it follows
      // the local clock, not UTC.
      PRO_lStartMillis = (DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;

      int iCount;

      if ((iCount = oNm.OMgetFieldCount(OMTags.OM_SYSTEM)) > 0) {
        PRO_sSystem = new string[iCount];
        for (int i = 0; i < iCount; i++) {
          PRO_sSystem[i] = oNm.OMgetDataString(OMTags.OM_SYSTEM, i);
        }
      }

      if ((iCount = oNm.OMgetFieldCount(OMTags.OM_USER)) > 0) {
        PRO_sUser = new string[iCount];
        for (int i = 0; i < iCount; i++) {
          PRO_sUser[i] = oNm.OMgetDataString(OMTags.OM_USER, i);
        }
      }

      if ((iCount = oNm.OMgetFieldCount(OMTags.OM_TIMESTAMP)) > 0) {
        PRO_sTimeStamp = new string[iCount];
        for (int i = 0; i < iCount; i++) {
          PRO_sTimeStamp[i] = oNm.OMgetDataString(OMTags.OM_TIMESTAMP, i);
        }
      }

      // Only a flag is kept; the reply gets a fresh duration rather than the request value.
      if (oNm.OMgetFieldCount(OMTags.OM_RQTIME) > 0) {
        PRO_bRqTime = true;
      }

      if (oNm.OMgetFieldCount(OMTags.OM_NODEINFO) > 0) {
        PRO_bNodeInfo = true;
      }

      if (oNm.OMgetFieldCount(OMTags.OM_FNGRPRNT) > 0) {
        PRO_bFingerPrint = true;
      }
    } // constructor

    public void OMaddRspFlds(OMNM oNm)
    {
      oNm.OMaddData(OMTags.OM_RP, PRO_sRsp);
      if (PRO_sRspLang != null) {
        oNm.OMaddData(OMTags.OM_RPLANG, PRO_sRspLang);
      }
      if (PRO_sSystem != null) {
        for (int i = 0, j = PRO_sSystem.Length; i < j; i++) {
          oNm.OMaddData(OMTags.OM_SYSTEM, PRO_sSystem[i]);
        }
      }
      if (PRO_sUser != null) {
        for (int i = 0, j = PRO_sUser.Length; i < j; i++) {
          oNm.OMaddData(OMTags.OM_USER, PRO_sUser[i]);
        }
      }
    } // method OMaddRspFlds

    public void OMfinishRsp(OMNEVerse oVerse, OMNM oNm, string sDevice, int iRpCode)
    {
      // finish response with a code description

      const int iFld = OMTags.OM_ERRNUM;

      // Code zero writes an empty error field; any other code writes its number and description as
      // two values.
      if (iRpCode == 0) {
        oNm.OMaddField(OMTags.OM_ERRNUM);
      }
      else {
        oNm.OMaddData(iFld, Convert.ToString(iRpCode));
        oNm.OMaddData(iFld, OMErrors.OMgetErrorDesc(iRpCode));
      }
      
      PRO_lFinishMillis = (DateTime.Now.Ticks - 621355968000000000L) /
                            TimeSpan.TicksPerMillisecond;
      if (PRO_bRqTime) {
        if (PRO_sTimeStamp != null)
        for (int i = 0, j = PRO_sTimeStamp.Length; i < j; i++) {
          oNm.OMaddData(OMTags.OM_TIMESTAMP, PRO_sTimeStamp[i]);
        }

        // Elapsed seconds from construction or the last OMstart; 1500 ms apart gives 1.5.
        double dDur = (PRO_lFinishMillis - PRO_lStartMillis) / 1000D;
        oNm.OMaddData(OMTags.OM_RQTIME, Convert.ToString(dDur));
      }
      if (PRO_bNodeInfo) {
        OMMisc.OMaddNodeInfo(oVerse, sDevice, oNm);
      }
      if (PRO_bFingerPrint) {
        OMMisc.OMaddFingerPrint(oVerse, oNm);
      }

      // Response fields are added only when the caller has not already added them, so calling
      // OMaddRspFlds first does not duplicate them.
      if (oNm.OMgetFieldCount(OMTags.OM_RP) == 0) {
        OMaddRspFlds(oNm);
      }

      // Traces the finished reply only when the request carried a trace key.
      if (!OMPage.empty(PRO_sTraceKey)) {
        OMMisc.OMtrace("[rp:" + PRO_sTraceKey + "] -> " + oNm.ToString());
      }

    } // method OMfinishRsp

    /// <summary>
    /// Resets the start of the measured duration, e.g. when the request is queued before being
    /// handled.
    /// </summary>
    public void OMstart()
    {
      PRO_lStartMillis = (DateTime.Now.Ticks - 621355968000000000L) /
                            TimeSpan.TicksPerMillisecond;
    } // method OMstart

    public long OMstartTime()
    {
      return PRO_lStartMillis;
    } // method OMstartTime

    public long OMfinishTime()
    {
      return PRO_lFinishMillis;
    } // method OMfinishTime
  } // class OMRspCtx
} // namespace
