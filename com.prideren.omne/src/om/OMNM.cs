/*
 * Holds a record of values keyed by numeric field id, where one id can carry several values, and
 * converts it to and from a byte layout. Parsing starts from setMsg or setBuf, which reset state
 * and call OMnext. OMnext reads a type id and a field count, then that many fields through
 * parseField; insertField stores each one and keeps the running counts. One buffer can hold
 * several records back to back, and each OMnext call clears the store and parses the next record
 * from PRO_iCurPtr. Building goes the other way: OMaddData, OMaddField and OMaddAll insert fields,
 * and OMwriteMsg or OMwriteBuf serialise them.
 */
using System;
using System.Collections;
using System.Text;

using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.om
{
  public class OMNM : OMPrimal
  {
    // static constants
    public const int MIN_FIELD_ID = 0;
    /// <summary>
    /// Field ids run from 0 to 65534. parseField treats 65535 (MAX_FIELD_ID + 1) as a deleted
    /// field: it counts it and drops its data.
    /// </summary>
    public const int MAX_FIELD_ID = 65534;

    // protected vars
    protected internal const int MESSAGE_TYPE_HEADER_LEN = 2;
    /// <summary>
    /// A record is a 2-byte type id and a 4-byte field count, then for each field a 2-byte id, a
    /// 4-byte data length and the data. For example, fields of 3 and 5 bytes make 6 + 2×6 + 8 = 26
    /// bytes.
    /// </summary>
    protected internal const int FIELD_COUNT_HEADER_LEN = 4;
    protected internal const int FIELD_HEADER_LEN = 2;
    protected internal const int DATA_HEADER_LEN = 4;
    /// <summary>
    /// Values are keyed by field id. Several values under one id keep an index order, which
    /// OMgetData, OMdeleteData and OMreplaceData address.
    /// </summary>
    protected internal OMIntKeyList PRO_oStore;
    /// <summary>
    /// setMsg sets this and also the buffer below from the message; setBuf sets only the buffer.
    /// </summary>
    protected internal OMMessage PRO_oMsgToParse;
    protected internal OMByteBuffer PRO_oBufToParse;
    /// <summary>
    /// Number of valid bytes in PRO_ayMsg. Parsing never reads past it, and PRO_iCurPtr is the
    /// offset of the next unread byte.
    /// </summary>
    protected internal long PRO_lMsgLength;
    /// <summary>
    /// Field count from the current record's header, deleted fields included.
    /// </summary>
    protected internal long PRO_lNumFields;
    /// <summary>
    /// Live fields held, and deleted fields skipped while parsing. OMnext keeps parsing until their
    /// sum reaches PRO_lNumFields.
    /// </summary>
    protected internal long PRO_lCurFields, PRO_lDelFields;
    /// <summary>
    /// Sum of the data lengths of the live fields. Insert, delete and replace keep it current, and
    /// OMgetCurMsgLen uses it.
    /// </summary>
    protected internal long PRO_lTotalDataBytes;
    /// <summary>
    /// Records parsed since the last init; resetAll never clears it.
    /// </summary>
    protected internal long PRO_lTotalMessages;
    protected internal int PRO_iCurPtr;
    protected internal byte[] PRO_ayMsg;
    /// <summary>
    /// Type id written by writeID and required by checkID.
    /// </summary>
    protected internal byte[] PRO_ayID;
    /// <summary>
    /// When false, OMnext reads nothing and returns false. OMenableWalk and OMdisableWalk toggle
    /// it, and every init sets it again.
    /// </summary>
    protected internal bool PRO_bWalkEnabled;
    protected internal bool PRO_bSeqAccess;
    /// <summary>
    /// Insertion-order list used in place of store order while sequential access is on. Any delete
    /// or replace sets it to null.
    /// </summary>
    protected internal IList PRO_oSeqList;
    protected internal int PRO_iSeqCount;
    protected internal int PRO_iCurItem;

    // protected methods
    protected internal virtual void setMsg (OMMessage oMsgToParse)
    {
      // Resetting without a store lets OMnext size the store from the first record's field count.
      // The reset also turns walking back on.
      initOMNM(false);
      PRO_oMsgToParse = oMsgToParse;
      PRO_oBufToParse = PRO_oMsgToParse.OMgetBuffer();
      PRO_ayMsg = PRO_oMsgToParse.OMgetData();
      PRO_lMsgLength = PRO_oMsgToParse.OMgetMsgLen();
      // The first record is parsed at once. A false result here means there were no bytes to read.
      if (!OMnext())
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "setMsg");
      }
    } //setMsg

    protected internal virtual void setBuf (OMByteBuffer oBufToParse)
    {
      initOMNM(false);
      PRO_oMsgToParse = null;
      PRO_oBufToParse = oBufToParse;
      PRO_ayMsg = PRO_oBufToParse.OMgetData();
      // Only the buffer's current length is parsed, not its whole backing array.
      PRO_lMsgLength = PRO_oBufToParse.OMgetCurLen();
      if (!OMnext())
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "setBuf");
      }
    } //setBuf

    // public constructors
    public OMNM ()
    {
      // Starts an empty builder with a 47-bucket store, ready for adds.
      initOMNM(true);
    } //OMNM(Void)

    public OMNM (OMMessage oMsgToParse)
    {
      if (oMsgToParse == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMNM");
      }
      else if (oMsgToParse.OMgetMsgLen() == 0)
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMNM");
      }
      else
      {
        setMsg(oMsgToParse);
      }
    } //OMNM(OMMessage)

    public OMNM (OMByteBuffer oBufToParse)
    {
      if (oBufToParse == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMNM");
      }
      else if (oBufToParse.OMgetCurLen() == 0)
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMNM");
      }
      else
      {
        setBuf(oBufToParse);
      }
    } //OMNM(OMByteBuffer)

    public OMNM (String sMsg)
    {
      initOMNM(true);
      // Fields come from text in the form that OMaddAll reads.
      OMaddAll(sMsg);
    } //OMNM(String)

    // public methods
    public virtual bool OMmore ()
    {
      // True while unread bytes remain, meaning another record may follow in the same buffer.
      if (PRO_iCurPtr < PRO_lMsgLength)
      {
        return true;
      }
      else
      {
        return false;
      }
    } //OMmore

    public virtual bool OMnext ()
    {
      if (!PRO_bWalkEnabled)
      {
        return false;
      }
      else if (!OMmore())
      {
        return false;
      }
      else
      {
        // Clears the store and counts but keeps the pointer and length, so parsing continues where
        // the last record ended.
        resetAll(false);
        checkID();
        PRO_lNumFields = getFieldCount();

        // start lazy instancing
        if (PRO_oStore == null)
        {
          // The store is sized once, from the first record: e.g. 40 fields gives 101 buckets.
          // Later records reuse that store whatever their size.
          int iBucketSize;
          if (PRO_lNumFields < 32)
          {
            iBucketSize = 47;
          }
          else if (PRO_lNumFields < 64)
          {
            iBucketSize = 101;
          }
          else if (PRO_lNumFields < 256)
          {
            iBucketSize = 499;
          }
          else
          {
            iBucketSize = 1009;
          }
          PRO_oStore = new OMIntKeyList(iBucketSize);
        }
        // end lazy instancing

        while (PRO_lCurFields + PRO_lDelFields < PRO_lNumFields)
        {
          // Deleted fields count toward the header total, so the loop stops once live plus deleted
          // equals it. A short or malformed field throws from parseField.
          parseField();
        }
        PRO_lTotalMessages++;
        return true;
      }
    } //OMnext

    public virtual bool OMfirst ()
    {
      // Returns true without moving, so a walk starts on the record the constructor or set call
      // already parsed. Callers then loop with OMnext.
      return true;
    } //OMfirst

    public virtual void OMsetMsg (OMMessage oMsgToParse)
    {
      if (oMsgToParse == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMsetMsg");
      }
      else if (oMsgToParse.OMgetMsgLen() == 0)
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMsetMsg");
      }
      else
      {
        setMsg(oMsgToParse);
      }
    } //OMsetMsg

    public virtual void OMsetBuf (OMByteBuffer oBufToParse)
    {
      if (oBufToParse == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMsetBuf");
      }
      else if (oBufToParse.OMgetCurLen() == 0)
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMsetBuf");
      }
      else
      {
        setBuf(oBufToParse);
      }
    } //OMsetBuf

    public virtual void OMaddAll (String sInput)
    {
      if (sInput == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMaddAll");
      }
      // Tokens come in groups: field id, value count, then that many values. For example, "5 2 a b
      // 7 0" gives field 5 the values a and b and adds an empty field 7.
      OMTokenizer oTokenizer = new OMTokenizer(sInput);
      while (oTokenizer.OMhasMoreTokens())
      {
        int iFldId;
        String sId = oTokenizer.OMgetNextToken();
        try
        {
          iFldId = Int32.Parse(sId);
        }
        catch (FormatException)
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMaddAll");
        }
        // A missing count, too few values, a non-integer id or count, or a negative count each
        // throw BAD_PARAMETER. Fields added before the error stay in the record.
        if (!oTokenizer.OMhasMoreTokens())
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMaddAll");
        }
        String sLen = oTokenizer.OMgetNextToken();
        int iLen;
        try
        {
          iLen = Int32.Parse(sLen);
        }
        catch (FormatException)
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMaddAll");
        }
        if (iLen > 0)
        {
          for (int i = 0; i < iLen; i++)
          {
            if (!oTokenizer.OMhasMoreTokens())
            {
              throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMaddAll");
            }
            String sData = oTokenizer.OMgetNextToken();
            OMaddData(iFldId, sData);
          }
        }
        else if (iLen == 0)
        {
          OMaddField(iFldId);
        }
        else
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMaddAll");
        }
      }
    } //OMaddAll

    public virtual void OMaddField (int iFieldId)
    {
      OMField oField;
      try
      {
        // OMField checks the id; a failure there is rethrown with BAD_FIELD appended.
        oField = new OMField(iFieldId);
      }
      catch (OMException oException)
      {
        throw OMErrors.OMappend(oException, OMTags.BAD_FIELD, this, "OMaddField");
      }
      insertField(oField);
    } //OMaddField

    public virtual void OMcopyField (OMNM oToNM, int iField)
    {
      // The list is a copy, but its OMField objects go into oToNM as they are, so both records
      // share them.
      IList oFields = OMgetFieldItems(iField);
      for (int i = 0, iSize = oFields.Count; i < iSize; i++)
      {
        oToNM.OMaddData((OMField)oFields[i]);
      }
    } //OMcopyField

    public virtual void OMaddData (int iFieldId, byte[] ayData)
    {
      OMField oField;
      try
      {
        oField = new OMField(iFieldId, ayData);
      }
      catch (OMException oException)
      {
        throw OMErrors.OMappend(oException, OMTags.BAD_FIELD, this, "OMaddData");
      }
      insertField(oField);
    } //OMaddData

    public virtual void OMaddData (int iFieldId, String sData)
    {
      OMField oField;
      try
      {
        oField = new OMField(iFieldId, sData);
      }
      catch (OMException oException)
      {
        throw OMErrors.OMappend(oException, OMTags.BAD_FIELD, this, "OMaddData");
      }
      insertField(oField);
    } //OMaddData

    public virtual void OMaddData (OMField oField)
    {
      if (oField == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMaddData");
      }
      insertField(oField);
    } //OMaddData

    public virtual void OMaddData (int iField, OMByteBuffer oBuf)
    {
      // Empty buffers are refused. Otherwise only the first OMgetCurLen bytes of the backing array
      // are copied.
      if (oBuf.OMgetCurLen() == 0)
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMaddData");
      }

      byte[] ayData;
      byte[] ayBufData = oBuf.OMgetData();
      {
        ayData = new byte[oBuf.OMgetCurLen()];
        {
          for (int i = 0, iSize = oBuf.OMgetCurLen(); i < iSize; i++)
          {
            ayData[i] = ayBufData[i];
          }
        }
      }
      OMaddData(iField, ayData);
    } //OMadddata

    public virtual void OMdeleteField (int iFieldId)
    {
      if (iFieldId < 0 || iFieldId > MAX_FIELD_ID)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMdeleteField");
      }
      // Every value under the id is walked so its bytes come off the total before the key is
      // removed.
      OMField oField = (OMField)PRO_oStore.OMgetFirstKeyedItem(iFieldId);
      while (oField != null)
      {
        PRO_lTotalDataBytes -= oField.OMgetCurLen();
        oField = (OMField)PRO_oStore.OMgetNextKeyedItem();
      }
      PRO_lCurFields -= PRO_oStore.OMgetCount(iFieldId);
      PRO_oStore.OMremoveKey(iFieldId);
      // A delete drops the insertion-order list, but PRO_bSeqAccess stays on. Iteration falls back
      // to store order until the next parse starts a new list.
      PRO_oSeqList = null;
    } //OMdeleteField

    public virtual OMField OMdeleteData (int iFieldId, int iIndex)
    {
      OMField oField = null;
      if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMdeleteData");
      }
      // A missing index throws EMPTY_OBJECT here, whereas OMgetDataString and OMgetDataItem return
      // null for it.
      if ((oField = (OMField)PRO_oStore.OMremove(iFieldId, iIndex)) != null)
      {
        PRO_lTotalDataBytes -= oField.OMgetCurLen();
        PRO_lCurFields--;
      }
      else
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMdeleteData");
      }
      PRO_oSeqList = null;
      return oField;
    } //OMdeleteData

    public virtual bool OMdeleteData (OMField oFld)
    {
      if (oFld == null)
      {
        throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMdeleteData");
      }
      int iFld = oFld.OMgetFieldId();
      int iCount = OMgetFieldCount(iFld);

      for (int i = 0; i < iCount; i++)
      {
        // Matches by OMField.Equals and removes only the first match.
        if (OMgetData(iFld,i).Equals(oFld))
        {
          OMdeleteData(iFld, i);
          return true;
        }
      }
      return false;
    } //OMdeleteData

    public virtual OMField OMgetData (int iFieldId, int iIndex)
    {
      OMField oField = null;
      if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetData");
      }
      if ((oField = (OMField)PRO_oStore.OMget(iFieldId, iIndex)) != null)
      {
        return oField;
      }
      else
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMgetData");
      }
    } //OMgetData

    public virtual void OMreplaceData (int iFieldId, int iIndex, OMField oFld)
    {
      OMField oField = null;
      if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMreplaceData");
      }
      if ((oField = (OMField)PRO_oStore.OMremove(iFieldId, iIndex)) != null)
      {
        PRO_lTotalDataBytes -= oField.OMgetCurLen();
      }
      else
      {
        throw OMErrors.OMcreate(OMTags.EMPTY_OBJECT, this, "OMreplaceData");
      }
      // The new value goes back at the same index, so the value count is unchanged. For example,
      // swapping a 4-byte value for a 10-byte one raises the byte total by 6.
      PRO_oStore.OMaddAt(iFieldId, oFld, iIndex);
      PRO_lTotalDataBytes += oFld.OMgetCurLen();
      PRO_oSeqList = null;
    } //OMreplaceData

    public virtual int OMgetFieldCount (int iField)
    {
      if (iField < 0 || iField > MAX_FIELD_ID)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetFieldCount");
      }
      return PRO_oStore.OMgetCount(iField);
    } //OMgetFieldCount

    public virtual IList OMgetFieldItems (int iField)
    {
      if (iField < 0 || iField > MAX_FIELD_ID)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetFieldItems");
      }
      // Returns a new list, empty for an unknown id, so callers can change it without touching the
      // store.
      IList oList = PRO_oStore.OMgetKeyedList(iField);
      if (oList == null)
      {
        return new ArrayList();
      }
      else
      {
        return new ArrayList(oList);
      }
    } //OMgetFieldItems

    public virtual IList OMgetFieldList ()
    {
      return PRO_oStore.OMgetKeyList();
    } //OMgetFieldList

    public virtual String OMgetDataString (int iField, int iIndex)
    {
      OMField oField = null;
      String sData = null;
      if (iField < 0 || iField > MAX_FIELD_ID || iIndex < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetDataString");
      }
      if ((oField = (OMField)PRO_oStore.OMget(iField, iIndex)) != null)
      {
        sData = oField.OMgetDataString();
      }
      return sData;
    } //OMgetDataString

    public virtual String OMgetDataString (int iField)
    {
      // Shorthand for the first value of a field.
      return OMgetDataString(iField, 0);
    }

    public virtual OMByteBuffer OMgetDataItem (int iField, int iIndex)
    {
      OMField oField = null;
      OMByteBuffer oBuf = null;
      if (iField < 0 || iField > MAX_FIELD_ID || iIndex < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetDataItem");
      }
      if ((oField = (OMField)PRO_oStore.OMget(iField, iIndex)) != null)
      {
        oBuf = oField.OMgetData();
      }
      return oBuf;
    } //OMgetDataItem

    public virtual OMMessage OMwriteMsg ()
    {
      OMField oField;
      OMByteBuffer oBuf = new OMByteBuffer();
      OMMessage oMsg;

      { //buf = MSG_TYPE_ID + FLDS_PER_MSG + data
        byte[] ayMsgHdr = new byte[MESSAGE_TYPE_HEADER_LEN + FIELD_COUNT_HEADER_LEN];
        byte[] ayFldHdr = new byte[FIELD_HEADER_LEN + DATA_HEADER_LEN];

        // The header count is PRO_lCurFields, so fields dropped as deleted during parsing are not
        // written back.
        writeID(ayMsgHdr, 0);
        writeUInt(PRO_lCurFields, ayMsgHdr, MESSAGE_TYPE_HEADER_LEN);
        oBuf.OMappend(ayMsgHdr);
        try
        {
          for (oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
          {
            writeFieldId(ayFldHdr, 0, oField.OMgetFieldId());
            writeUInt(oField.OMgetCurLen(), ayFldHdr, FIELD_HEADER_LEN);
            oBuf.OMappend(ayFldHdr);
            // An empty field gets only its 6-byte header.
            if (oField.OMgetCurLen() > 0)
            {
              oField.OMappend(oBuf);
            }
          }
        }
        catch (OMException oException)
        {
          throw OMErrors.OMappend(oException, OMTags.BAD_BYTE_BUFFER, this, "OMwriteMsg");
        }
      }

      try
      {
        oMsg = new OMMessage(oBuf, false);
        oMsg.OMsetType(OMTags.OMNE_MSGTYPE);
      }
      catch (OMException oException)
      {
        throw OMErrors.OMappend(oException, OMTags.BAD_FIELD, this, "OMwriteMsg");
      }
      return oMsg;
    } //OMwriteMsg

    public virtual OMByteBuffer OMwriteBuf ()
    {
      OMField oField;
      OMByteBuffer oBuf = new OMByteBuffer();

      { //buf = MSG_TYPE_ID + FLDS_PER_MSG + data
        // Writes the same bytes as OMwriteMsg, returned as a buffer without wrapping them in a
        // typed message.
        byte[] ayMsgHdr = new byte[MESSAGE_TYPE_HEADER_LEN + FIELD_COUNT_HEADER_LEN];
        byte[] ayFldHdr = new byte[FIELD_HEADER_LEN + DATA_HEADER_LEN];

        writeID(ayMsgHdr, 0);
        writeUInt(PRO_lCurFields, ayMsgHdr, MESSAGE_TYPE_HEADER_LEN);
        oBuf.OMappend(ayMsgHdr);
        try
        {
          for (oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
          {
            writeFieldId(ayFldHdr, 0, oField.OMgetFieldId());
            writeUInt(oField.OMgetCurLen(), ayFldHdr, FIELD_HEADER_LEN);
            oBuf.OMappend(ayFldHdr);
            if (oField.OMgetCurLen() > 0)
            {
              oField.OMappend(oBuf);
            }
          }
        }
        catch (OMException oException)
        {
          throw OMErrors.OMappend(oException, OMTags.BAD_BYTE_BUFFER, this, "OMwriteBuf");
        }
      }
      return oBuf;
    } //OMwriteBuf

    public virtual OMNM OMcopy ()
    {
      OMField oField;
      OMNM oCopyNm;
      try
      {
        // The copy holds the same OMField objects, not new ones, in this record's iteration order.
        oCopyNm = new OMNM();
        for (oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
        {
          oCopyNm.OMaddData(oField);
        }
      }
      catch (OMException oException)
      {
        throw OMErrors.OMappend(oException, OMTags.BAD_BYTE_BUFFER, this, "OMcopy");
      }
      return oCopyNm;
    } //OMcopy

    public void OMmerge (OMNM oNewNm)
    {
      OMField oField;
      IList oFields = oNewNm.OMgetFieldList();
      int iSize = oFields.Count;
      int iFld, iFieldCount, iNewCount, iSize2, iSize3;

      for (int i = 0; i < iSize; i++)
      {
        // For each field id in oNewNm, values at indices both records have are replaced and
        // oNewNm's extra values are appended. For example, 2 values here and 5 there replaces 0–1
        // and appends 2–4, while 2 here and 1 there replaces 0 and keeps 1. Ids found only in this
        // record are left alone.
        iFld = Convert.ToInt32(oFields[i]);
        iFieldCount = OMgetFieldCount(iFld);
        iNewCount = oNewNm.OMgetFieldCount(iFld);
        if (iNewCount < iFieldCount)
        {
          iSize2 = iNewCount;
        }
        else
        {
          iSize2 = iFieldCount;
        }
        iSize3 = iNewCount - iSize2;

        for (int j = 0; j < iSize2; j++)
        {
          oField = oNewNm.OMgetData(iFld,j);
          OMreplaceData(iFld, j, oField);
        }
        for (int j = 0; j < iSize3; j++)
        {
          oField = oNewNm.OMgetData(iFld,j+iSize2);
          OMaddData(oField);
        }
      }
    } //OMmerge

    public virtual long OMgetNumberOfFields ()
    {
      return PRO_lCurFields;
    } //OMgetNumberOfFields

    public virtual long OMgetNumberOfDelFields ()
    {
      return PRO_lDelFields;
    } //OMgeNumberOfDelFields

    public virtual long OMgetTotalDataBytes ()
    {
      return PRO_lTotalDataBytes;
    } //OMgetTotalDataBytes

    public virtual long OMgetCurMsgLen ()
    {
      // Computed from counts, not by writing: 6 + 6 per live field + data bytes. For example, 2
      // fields with 8 data bytes give 26.
      return (MESSAGE_TYPE_HEADER_LEN + FIELD_COUNT_HEADER_LEN + (FIELD_HEADER_LEN + DATA_HEADER_LEN) * PRO_lCurFields + PRO_lTotalDataBytes);
    } //OMgetCurMsgLen

    public virtual OMField OMgetFirstField ()
    {
      if (PRO_oSeqList != null)
      {
        // The count is taken at the start, so values added during the walk are not reached by it.
        PRO_iSeqCount = PRO_oSeqList.Count;
        PRO_iCurItem = 0;
        return OMgetNextField();
      }
      // The store keeps the walk position itself, so another store walk, such as OMdump or
      // OMwriteMsg, restarts it.
      return (OMField)PRO_oStore.OMgetFirstItem();
    } //OMgetFirstField

    public virtual OMField OMgetNextField ()
    {
      if (PRO_oSeqList != null)
      {
        if (PRO_iCurItem < PRO_iSeqCount)
        {
          return (OMField)PRO_oSeqList[PRO_iCurItem++];
        }
        return null;
      }
      return (OMField)PRO_oStore.OMgetNextItem();
    } //OMgetNextField

    public virtual void OMreset ()
    {
      // Also zeroes the pointer and length, so OMmore is false and OMnext stops until a new
      // message or buffer is set.
      resetAll(true);
    } //OMreset

    public virtual void OMenableWalk ()
    {
      PRO_bWalkEnabled = true;
    } //OMenableWalk

    public virtual void OMdisableWalk ()
    {
      PRO_bWalkEnabled = false;
    } //OMdisableWalk

    /// <summary>
    /// Turning it on starts the list with the fields already held, in store order; later adds
    /// follow in arrival order.
    /// </summary>
    public virtual void OMenableSeqAccess (bool bSeqAccess)
    {
      if (bSeqAccess)
      {
        if (!PRO_bSeqAccess)
        {
          ArrayList oList = new ArrayList();
          // The store can be null if OMsetMsg or OMsetBuf threw before its first record's header
          // was read.
          if (PRO_oStore != null)
          {
            for (OMField oFld = (OMField)PRO_oStore.OMgetFirstItem(); oFld != null; oFld = (OMField)PRO_oStore.OMgetNextItem())
            {
              oList.Add(oFld);
            }
          }
          PRO_oSeqList = oList;
          PRO_bSeqAccess = true;
        }
      }
      else
      {
        if (PRO_bSeqAccess)
        {
          PRO_oSeqList = null;
          PRO_bSeqAccess = false;
        }
      }
    } //OMenableSeqAccess

    /// <summary>
    /// Returns the live list, which is null when sequential access is off or after a delete.
    /// </summary>
    public virtual IList OMgetSeqFldList ()
    {
      return PRO_oSeqList;
    } //OMgetSeqFldList

    public override String ToString ()
    {
      StringBuilder oBuf = new StringBuilder();
      
      try
      {
        // Errors while dumping are swallowed, so the text may stop partway.
        OMdump(oBuf);
      }
      catch (Exception )
      {
      }
      return oBuf.ToString();
    } //ToString

    public virtual void OMdump ()
    {
      StringBuilder oBuf = new StringBuilder();
      OMdump(oBuf);
      // Sends the text to the trace output rather than returning it.
      OMMisc.OMtrace(oBuf.ToString());
    } //OMdump

    public virtual void OMdump (StringBuilder oBuf)
    {
      String sData;
      OMField oField = OMgetFirstField();
      while (oField != null)
      {
        // Each value becomes " id 1 data" or " id 0". This is the layout OMaddAll reads back when
        // the data is one token.
        oBuf.Append(" " + oField.OMgetFieldId());
        if (oField.OMgetCurLen() > 0)
        {
          oBuf.Append(" 1 ");
          sData = oField.OMgetDataString();
          oBuf.Append(sData);
        }
        else
        {
          oBuf.Append(" 0 ");
        }
        oField = OMgetNextField();
      }
      oBuf.Append("\n");
    } //OMdump

    public virtual String impl ()
    {
      return "int key";
    } //impl

    // protected methods
    protected internal virtual void writeID (byte[] ayData, int iIndex)
    {
      ayData[iIndex] = PRO_ayID[0];
      ayData[1 + iIndex] = PRO_ayID[1];
    } //writeID

    protected internal virtual void writeFieldId (byte[] ayData, int iIndex, int iFieldId)
    {
      // Writes two bytes through OMMisc, so the id must fit an unsigned short.
      OMMisc.OMconvertUShortToBytes(ayData, iIndex, iFieldId);
    } //writeFieldId

    protected internal virtual void writeUInt (long lValue, byte[] ayData, int iIndex)
    {
      OMMisc.OMconvertUIntToBytes(ayData, iIndex, lValue);
    } //writeUInt

    protected internal virtual void parseField ()
    {
      // Each read is bounds-checked first. For example, with 20 bytes and the pointer at 6, a
      // field whose length says 10 leaves the pointer at 12 with 8 bytes left, and it throws.
      if (PRO_lMsgLength < FIELD_HEADER_LEN + PRO_iCurPtr)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "parseField");
      }
      int iFieldId = OMMisc.OMconvertBytesToUShort(PRO_ayMsg, PRO_iCurPtr);
      PRO_iCurPtr += FIELD_HEADER_LEN;
      if (PRO_lMsgLength < DATA_HEADER_LEN + PRO_iCurPtr)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "parseField");
      }
      {
        long lFieldLen = OMMisc.OMconvertBytesToUInt(PRO_ayMsg, PRO_iCurPtr) ;
        PRO_iCurPtr += DATA_HEADER_LEN;
        if (lFieldLen < 0)
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "parseField");
        }
        else if (lFieldLen > Int32.MaxValue)
        {
          // A length above Int32.MaxValue can't be indexed and throws BUFFER_OVERFLOW.
          throw OMErrors.OMcreate(OMTags.BUFFER_OVERFLOW, this, "parseField");
        }
        else if (lFieldLen > PRO_lMsgLength - PRO_iCurPtr)
        {
          throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "parseField");
        }
        OMField oField;
        try
        {
          oField = new OMField(iFieldId, PRO_ayMsg, (int)lFieldLen, PRO_iCurPtr);
        }
        catch (OMException oException)
        {
          throw OMErrors.OMappend(oException, OMTags.BAD_FIELD, this, "parseField");
        }
        // The pointer moves past the data even for a deleted field, so the next field is read from
        // the right place.
        PRO_iCurPtr += (int)lFieldLen;

        if (iFieldId != MAX_FIELD_ID + 1)
        {
          insertField(oField);
        }
        else
        {
          PRO_lDelFields++;
        }
      }
    } //parseField

    /// <summary>
    /// Adds the field to the store, to the insertion-order list if one is active, and to the counts
    /// together. OMreplaceData is the one place that inserts into the store directly.
    /// </summary>
    protected internal virtual void insertField (OMField oField)
    {
      PRO_oStore.OMadd(oField.OMgetFieldId(), oField);
      if (PRO_oSeqList != null)
      {
        PRO_oSeqList.Add(oField);
      }
      PRO_lCurFields++;
      PRO_lTotalDataBytes += oField.OMgetCurLen();
    } //insertField

    protected internal virtual void checkID ()
    {
      if (PRO_lMsgLength < MESSAGE_TYPE_HEADER_LEN + PRO_iCurPtr)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "checkID");
      }
      // Both type bytes must match PRO_ayID; any mismatch fails the whole record.
      if ((PRO_ayMsg[PRO_iCurPtr] != PRO_ayID[0]) || (PRO_ayMsg[(PRO_iCurPtr + 1)] != PRO_ayID[1]))
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "checkID");
      }
      PRO_iCurPtr += MESSAGE_TYPE_HEADER_LEN;
    } //checkID

    protected internal virtual long getFieldCount ()
    {
      if (PRO_lMsgLength < FIELD_COUNT_HEADER_LEN + PRO_iCurPtr)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "getFieldCount");
      }
      long l;
      l = OMMisc.OMconvertBytesToUInt(PRO_ayMsg, PRO_iCurPtr);
      // Counts above Int32.MaxValue are rejected.
      if (l < 0)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "getFieldCount");
      }
      else if (l > Int32.MaxValue)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "getFieldCount");
      }
      PRO_iCurPtr += FIELD_COUNT_HEADER_LEN;
      return l;
    } //getFieldCount

    protected internal virtual void resetAll (bool bResetPtr)
    {
      if (PRO_oStore != null)
      {
        PRO_oStore.OMreset();
      }
      // An existing list is emptied. If sequential access is on but a delete dropped the list, a
      // new one is started.
      if (PRO_oSeqList != null)
      {
        PRO_oSeqList.Clear();
      }
      else if (PRO_bSeqAccess)
      {
        PRO_oSeqList = new ArrayList();
      }
      if (bResetPtr)
      {
        PRO_iCurPtr = 0;
        PRO_lMsgLength = 0;
      }
      PRO_lNumFields = 0;
      PRO_lCurFields = 0;
      PRO_lDelFields = 0;
      PRO_lTotalDataBytes = 0;
    } //resetAll

    protected internal virtual void initOMNM (bool bCreateHash)
    {
      PRO_ayID = new byte[2];
      PRO_ayID[0] = 0x42;
      PRO_ayID[1] = 0x42;
      // Builders get a store now; parsers get one lazily from OMnext.
      if (bCreateHash)
      {
        PRO_oStore = new OMIntKeyList(47);
      }
      else
      {
        PRO_oStore = null;
      }
      PRO_oMsgToParse = null;
      PRO_oBufToParse = null;
      PRO_ayMsg = null;
      PRO_lMsgLength = 0;
      PRO_lNumFields = 0;
      PRO_lCurFields = 0;
      PRO_lDelFields = 0;
      PRO_lTotalDataBytes = 0;
      PRO_lTotalMessages = 0;
      PRO_iCurPtr = 0;
      // Walking is switched back on. The sequential-access flag and list are left as they were.
      PRO_bWalkEnabled = true;
    }
  } //OMNM

} //com.prideren.omne.om
