using System;
using System.Collections;
using System.Text;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A request and the replies that answer it.
    /// <para>The request is an OMNM whose field 0 names it. With a key, its id is added as the last
    /// value of field 32760 (MNM_USER_MSG), and replies echo that field, which is how a handler
    /// finds the request a reply belongs to.</para>
    /// <para>A reply carries field 32767 (MNM_RESPONSE) with the request name. A response may take
    /// several messages: each message that carries MNM_CONTINUE_FLAG (46003) other than "0" is
    /// followed by more; the others end the response. Field 32766 (MNM_RESPONSE_CODE) gives the
    /// response code as its first value (empty is 0) and the description as its second.</para>
    /// <para>A reply whose field 32729 (MNM_REQUEST_DISPOSITION) holds "suspend" and a suspension
    /// key suspends the request; the request is resumed or aborted with its name, that disposition
    /// and the key.</para>
    /// <para>The request is an Observable for its time-out: the clock arms it, and a call-out that
    /// fires notifies the observers unless the request was done first.</para>
    /// </summary>
    public class OMRequest : Observable
    {
        public const string DISP_SUSPEND = "suspend";
        public const string DISP_RESUME = "resume";
        public const string DISP_ABORT = "abort";

        protected internal OMNM PRO_oRqNM;
        protected internal string PRO_sRequest;
        protected internal string PRO_sId;
        protected internal bool PRO_bKeyed;
        protected internal bool PRO_bStoreMsgs;
        protected internal bool PRO_bAutoResume;
        protected internal object PRO_oContext;
        protected internal object PRO_oCbObj;
        protected internal int PRO_iMaxRpCount = 1;
        protected internal long PRO_lTimeOut;
        protected internal long PRO_lStartTime;
        protected internal IList PRO_oRps = new ArrayList();
        protected internal OMResponse PRO_oCurRp;
        protected internal bool PRO_bDone;
        protected internal bool PRO_bSuspended;
        protected internal string PRO_sSuspKey;

        public OMRequest(OMNM oRqNM, bool bAddKey, bool bStoreMsgs, bool bAutoResume, object oContext)
            : this(oRqNM, bAddKey, bStoreMsgs, bAutoResume, null, oContext)
        {
        }

        /// <summary>
        /// With bAddKey the id (or, when null, the next sequence number) goes into field 32760 of
        /// the request. Without bStoreMsgs a response keeps only its last message.
        /// </summary>
        public OMRequest(OMNM oRqNM, bool bAddKey, bool bStoreMsgs, bool bAutoResume, string sId, object oContext)
        {
            if (oRqNM == null)
            {
                throw OMErrors.OMcreate(11, this, "OMRequest");
            }
            PRO_sId = sId;
            if (bAddKey && PRO_sId == null)
            {
                PRO_sId = Convert.ToString(OMMisc.OMnextSeqNum());
            }
            PRO_bKeyed = bAddKey;
            PRO_bStoreMsgs = bStoreMsgs;
            PRO_bAutoResume = bAutoResume;
            PRO_oContext = oContext;
            if (bAddKey)
            {
                oRqNM.OMaddData(OMFieldIds.MNM_USER_MSG, PRO_sId);
            }
            PRO_oRqNM = oRqNM;
            PRO_sRequest = oRqNM.OMgetDataString(0, 0);
        }

        public virtual string OMgetId()
        {
            return PRO_sId;
        }

        public virtual string OMgetRequest()
        {
            return PRO_sRequest;
        }

        public virtual OMNM OMgetRqNM()
        {
            return PRO_oRqNM;
        }

        /// <summary>
        /// Replaces the request message; the key is added to it again.
        /// </summary>
        public virtual void OMsetRqNM(OMNM oRqNM)
        {
            if (oRqNM == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsetRqNM");
            }
            if (PRO_bKeyed)
            {
                oRqNM.OMaddData(OMFieldIds.MNM_USER_MSG, PRO_sId);
            }
            PRO_oRqNM = oRqNM;
            PRO_sRequest = oRqNM.OMgetDataString(0, 0);
        }

        public virtual OMMessage OMgetRqMsg()
        {
            return PRO_oRqNM.OMwriteMsg();
        }

        /// <summary>
        /// The request message with the given key fields in place of its fields of the same ids.
        /// </summary>
        public virtual OMNM OMcreateRqNM(OMField[] aoKeys)
        {
            OMNM oNm = PRO_oRqNM.OMcopy();

            for (int i = 0; i < aoKeys.Length; i++)
            {
                oNm.OMdeleteField(aoKeys[i].OMgetFieldId());
            }
            for (int i = 0; i < aoKeys.Length; i++)
            {
                oNm.OMaddData(aoKeys[i]);
            }
            return oNm;
        }

        /// <summary>
        /// Adds the fields to the request message, as a watch adds keys to its image request.
        /// </summary>
        public virtual void OMupdateRqNM(OMField[] aoFlds)
        {
            for (int i = 0; i < aoFlds.Length; i++)
            {
                PRO_oRqNM.OMaddData(aoFlds[i]);
            }
        }

        /// <summary>
        /// Removes from the request message the fields with the same id and data as the given ones.
        /// </summary>
        public virtual void OMdeleteFromRqNM(OMField[] aoFlds)
        {
            for (int i = 0; i < aoFlds.Length; i++)
            {
                int iId = aoFlds[i].OMgetFieldId();

                for (int j = PRO_oRqNM.OMgetFieldCount(iId) - 1; j >= 0; j--)
                {
                    if (aoFlds[i].OMgetDataString().CompareTo(PRO_oRqNM.OMgetDataString(iId, j)) == 0)
                    {
                        PRO_oRqNM.OMdeleteData(iId, j);
                    }
                }
            }
        }

        public virtual object OMgetContext()
        {
            return PRO_oContext;
        }

        public virtual object OMgetCbObj()
        {
            return PRO_oCbObj;
        }

        public virtual void OMsetCbObj(object oCbObj)
        {
            PRO_oCbObj = oCbObj;
        }

        /// <summary>
        /// The number of responses that make the request done; 0 also takes one response, and
        /// then replies that name another request are disregarded.
        /// </summary>
        public virtual void OMsetMaxRpCount(int iCount)
        {
            PRO_iMaxRpCount = iCount;
        }

        public virtual bool OMstoringRpMsgs()
        {
            return PRO_bStoreMsgs;
        }

        public virtual bool OMisAutoResuming()
        {
            return PRO_bAutoResume;
        }

        /// <summary>
        /// Suspension replies are held back from the caller.
        /// </summary>
        public virtual bool OMpassThruAutoRes()
        {
            return false;
        }

        public virtual void OMsetTimeOut(long lTimeOut)
        {
            PRO_lTimeOut = lTimeOut;
        }

        public virtual long OMgetTimeOut()
        {
            return PRO_lTimeOut;
        }

        /// <summary>
        /// Starts timing the request and arms its time-out notification.
        /// </summary>
        public virtual void OMstartClock()
        {
            PRO_lStartTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            setChanged();
        }

        /// <summary>
        /// Drops the replies, the suspension and the time-out, ready to send the request again.
        /// </summary>
        public virtual void OMreset()
        {
            lock (this)
            {
                PRO_oRps.Clear();
                PRO_oCurRp = null;
                PRO_bDone = false;
                PRO_bSuspended = false;
                PRO_sSuspKey = null;
                PRO_lTimeOut = 0;
                PRO_lStartTime = 0;
                clearChanged();
            }
        }

        /// <summary>
        /// Takes a reply message. False when the message is no reply to this request: it has no
        /// field 32767, carries another request's key, names another request while the maximum
        /// reply count is 0, or comes after the request is done.
        /// </summary>
        public virtual bool OMconsume(OMNM oNm)
        {
            int iKeys;

            if (oNm == null || oNm.OMgetFieldCount(OMFieldIds.MNM_RESPONSE) == 0)
            {
                return false;
            }
            if (PRO_bKeyed && (iKeys = oNm.OMgetFieldCount(OMFieldIds.MNM_USER_MSG)) > 0 &&
                PRO_sId.CompareTo(oNm.OMgetDataString(OMFieldIds.MNM_USER_MSG, iKeys - 1)) != 0)
            {
                return false;
            }
            if (PRO_iMaxRpCount == 0 && PRO_sRequest != null &&
                PRO_sRequest.CompareTo(oNm.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0)) != 0)
            {
                return false;
            }

            lock (this)
            {
                if (PRO_bDone)
                {
                    return false;
                }

                long lNow = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                if (PRO_oCurRp == null)
                {
                    PRO_oCurRp = new OMResponse(oNm.OMgetDataString(OMFieldIds.MNM_SYSTEM_MSG, 0),
                                                Convert.ToString(PRO_oRps.Count), PRO_lStartTime);
                    PRO_oCurRp.PRO_lStartTime = lNow;
                }
                if (!PRO_bStoreMsgs)
                {
                    PRO_oCurRp.PRO_oRpMsgs.Clear();
                }
                // the channel reads every message into one OMNM: a reply keeps a copy
                oNm = oNm.OMcopy();
                PRO_oCurRp.PRO_oRpMsgs.Add(oNm);

                if (oNm.OMgetFieldCount(OMFieldIds.MNM_RESPONSE_CODE) > 0)
                {
                    string sCode = oNm.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 0);
                    int iCode;

                    if (sCode.Length == 0)
                    {
                        iCode = 0;
                    }
                    else if (!Int32.TryParse(sCode, out iCode))
                    {
                        iCode = -1;
                    }
                    PRO_oCurRp.PRO_iCode = iCode;
                    PRO_oCurRp.PRO_sCode = oNm.OMgetFieldCount(OMFieldIds.MNM_RESPONSE_CODE) > 1 ?
                        oNm.OMgetDataString(OMFieldIds.MNM_RESPONSE_CODE, 1) : OMErrors.OMgetErrorDesc(iCode);
                    PRO_oCurRp.PRO_oRpCodeMsg = oNm;
                }

                if (DISP_SUSPEND.Equals(oNm.OMgetDataString(OMFieldIds.MNM_REQUEST_DISPOSITION, 0)))
                {
                    PRO_bSuspended = true;
                    PRO_sSuspKey = oNm.OMgetDataString(OMFieldIds.MNM_REQUEST_DISPOSITION, 1);
                }
                else
                {
                    PRO_bSuspended = false;
                }

                string sMore = oNm.OMgetDataString(OMFieldIds.MNM_CONTINUE_FLAG, 0);

                if (sMore == null || sMore.Length == 0 || sMore.CompareTo("0") == 0)
                {
                    PRO_oCurRp.PRO_lEndTime = lNow;
                    PRO_oRps.Add(PRO_oCurRp);
                    PRO_oCurRp = null;
                    if (PRO_oRps.Count >= Math.Max(PRO_iMaxRpCount, 1) && !PRO_bSuspended)
                    {
                        PRO_bDone = true;
                    }
                }
            }
            return true;
        }

        public virtual bool OMisDone()
        {
            lock (this)
            {
                return PRO_bDone;
            }
        }

        public virtual int OMgetRpCount()
        {
            lock (this)
            {
                return PRO_oRps.Count;
            }
        }

        /// <summary>
        /// The i-th finished response; while a response is still coming, the one being read.
        /// </summary>
        public virtual OMResponse OMgetRp(int i)
        {
            lock (this)
            {
                if (i < PRO_oRps.Count)
                {
                    return (OMResponse)PRO_oRps[i];
                }
                if (i == PRO_oRps.Count && PRO_oCurRp != null)
                {
                    return PRO_oCurRp;
                }
            }
            throw OMErrors.OMcreate(7, this, "OMgetRp");
        }

        public virtual bool OMisSuspended()
        {
            return PRO_bSuspended;
        }

        public virtual string OMgetSuspKey()
        {
            return PRO_sSuspKey;
        }

        /// <summary>
        /// The request again with disposition "resume" and the suspension key; null when the
        /// request is not suspended.
        /// </summary>
        public virtual OMNM OMgetResumeRq()
        {
            if (!PRO_bSuspended)
            {
                return null;
            }
            OMNM oNm = PRO_oRqNM.OMcopy();
            oNm.OMdeleteField(OMFieldIds.MNM_REQUEST_DISPOSITION);
            oNm.OMaddData(OMFieldIds.MNM_REQUEST_DISPOSITION, DISP_RESUME);
            oNm.OMaddData(OMFieldIds.MNM_REQUEST_DISPOSITION, PRO_sSuspKey);
            return oNm;
        }

        /// <summary>
        /// An abort for this suspended request; null when it is not suspended.
        /// </summary>
        public virtual OMNM OMgetAbortRq()
        {
            if (!PRO_bSuspended)
            {
                return null;
            }
            return abortRq(PRO_sRequest, PRO_sSuspKey, PRO_sId);
        }

        /// <summary>
        /// True when the reply suspends its request, so it can be resumed or aborted.
        /// </summary>
        public static bool OMhasResumeRq(OMNM oNm)
        {
            return DISP_SUSPEND.Equals(oNm.OMgetDataString(OMFieldIds.MNM_REQUEST_DISPOSITION, 0)) &&
                oNm.OMgetFieldCount(OMFieldIds.MNM_REQUEST_DISPOSITION) > 1;
        }

        /// <summary>
        /// The abort for the request a suspension reply names, e.g. one no request waits for.
        /// </summary>
        public static OMNM OMgetAbortRq(OMNM oNm)
        {
            int iKeys = oNm.OMgetFieldCount(OMFieldIds.MNM_USER_MSG);

            return abortRq(oNm.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0),
                           oNm.OMgetDataString(OMFieldIds.MNM_REQUEST_DISPOSITION, 1),
                           iKeys > 0 ? oNm.OMgetDataString(OMFieldIds.MNM_USER_MSG, iKeys - 1) : null);
        }

        private static OMNM abortRq(string sRequest, string sSuspKey, string sId)
        {
            OMNM oNm = new OMNM();

            oNm.OMaddData(0, sRequest == null ? "" : sRequest);
            oNm.OMaddData(OMFieldIds.MNM_REQUEST_DISPOSITION, DISP_ABORT);
            oNm.OMaddData(OMFieldIds.MNM_REQUEST_DISPOSITION, sSuspKey == null ? "" : sSuspKey);
            if (sId != null)
            {
                oNm.OMaddData(OMFieldIds.MNM_USER_MSG, sId);
            }
            return oNm;
        }

        public virtual void OMdump(StringBuilder oBuf)
        {
            OMdump(false, oBuf);
        }

        /// <summary>
        /// Describes the request; with bAll also its message and the replies.
        /// </summary>
        public virtual void OMdump(bool bAll, StringBuilder oBuf)
        {
            lock (this)
            {
                oBuf.Append("            Id : " + PRO_sId + "\n");
                oBuf.Append("      Time-out : " + PRO_lTimeOut + " ms\n");
                oBuf.Append("     Responses : " + PRO_oRps.Count + "\n");
                oBuf.Append("          Done : " + (PRO_bDone ? "yes" : "no") + "\n");
                oBuf.Append("     Suspended : " + (PRO_bSuspended ? "yes (" + PRO_sSuspKey + ")" : "no") + "\n");
                if (bAll)
                {
                    oBuf.Append("       Message : " + PRO_oRqNM + "\n");
                    for (int i = 0; i < PRO_oRps.Count; i++)
                    {
                        OMResponse oRp = (OMResponse)PRO_oRps[i];
                        oBuf.Append("    Response " + i + " : code " + oRp.OMgetRpCode() + ", " +
                                    oRp.OMgetRpMsgCount() + " message(s)\n");
                    }
                }
            }
        }

        public override string ToString()
        {
            return PRO_sRequest + " [" + PRO_sId + "]";
        }
    }
}
