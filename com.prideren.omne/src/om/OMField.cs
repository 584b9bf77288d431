using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// One item of an OMNM message: a field id and its data. A field parsed from a message keeps
    /// a view (offset and length) into the message bytes rather than a copy.
    /// </summary>
    public class OMField : OMPrimal
    {
        public const int MNM_DEVICE_NAME = OMFieldIds.MNM_DEVICE_NAME;
        public const int MNM_DEVICE_GROUP = OMFieldIds.MNM_GROUP_NAME;
        public const int MNM_ENVIRONMENT_VARIABLE = OMFieldIds.MNM_ENVIRONMENT_VARIABLE;
        public const int MNM_FILE_NAME = OMFieldIds.MNM_FILE_NAME;
        public const int MNM_TEXT = OMFieldIds.MNM_TEXT;
        public const int MNM_UNIQUE_NAME = OMFieldIds.MNM_UNIQUE_NAME;
        public const int OMNE_ALL = OMFieldIds.MNM_GENERIC_PARAMETER;
        public const int OMNE_COMMAND = OMFieldIds.MNM_REQUEST;
        public const int OMNE_DEVICE_NOTIFICATION = OMFieldIds.MNM_DISCONNECTED_DEVICE;
        public const int OMNE_ENC_NAME = OMFieldIds.MNM_ENC_NAME;
        public const int OMNE_GENERIC_PARAMETER = OMFieldIds.MNM_GENERIC_PARAMETER;
        public const int OMNE_SYNCH_TIME_OUT = OMFieldIds.MNM_GENERIC_PARAMETER;

        protected internal int PRO_iFieldId;
        protected internal byte[] PRO_ayData;
        protected internal int PRO_iOffSet;
        protected internal int PRO_iLen;

        /// <summary>
        /// An empty field.
        /// </summary>
        public OMField(int iFieldId)
        {
            initField(iFieldId, null, 0, 0);
        }

        public OMField(int iFieldId, string sData)
        {
            if (sData == null)
            {
                throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMField");
            }
            byte[] ayData = OMMisc.OMtoBytes(sData);
            initField(iFieldId, ayData, ayData.Length, 0);
        }

        public OMField(int iFieldId, byte[] ayData)
        {
            if (ayData == null)
            {
                throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMField");
            }
            initField(iFieldId, ayData, ayData.Length, 0);
        }

        /// <summary>
        /// A view of iLen bytes of ayData from iOffSet on; the bytes are not copied.
        /// </summary>
        public OMField(int iFieldId, byte[] ayData, int iLen, int iOffSet)
        {
            if (ayData == null)
            {
                throw OMErrors.OMcreate(OMTags.NULL_POINTER, this, "OMField");
            }
            if (iLen < 0 || iOffSet < 0 || iOffSet + iLen > ayData.Length)
            {
                throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMField");
            }
            initField(iFieldId, ayData, iLen, iOffSet);
        }

        protected internal virtual void initField(int iFieldId, byte[] ayData, int iLen, int iOffSet)
        {
            if (iFieldId < 0 || iFieldId > OMNM.MAX_FIELD_ID + 1)
            {
                throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMField");
            }
            PRO_iFieldId = iFieldId;
            PRO_ayData = ayData;
            PRO_iLen = iLen;
            PRO_iOffSet = iOffSet;
        }

        public virtual int OMgetFieldId()
        {
            return PRO_iFieldId;
        }

        public virtual int OMgetCurLen()
        {
            return PRO_iLen;
        }

        /// <summary>
        /// A copy of the data; an empty field gives an empty buffer.
        /// </summary>
        public virtual OMByteBuffer OMgetData()
        {
            if (PRO_iLen == 0)
            {
                return new OMByteBuffer();
            }
            return new OMByteBuffer(PRO_ayData, PRO_iOffSet, PRO_iLen);
        }

        public virtual string OMgetDataString()
        {
            if (PRO_iLen == 0)
            {
                return "";
            }
            return OMMisc.OMtoString(PRO_ayData, PRO_iOffSet, PRO_iLen);
        }

        /// <summary>
        /// Appends the data to the buffer.
        /// </summary>
        public virtual void OMappend(OMByteBuffer oBuf)
        {
            if (PRO_iLen > 0)
            {
                oBuf.OMappend(PRO_ayData, PRO_iLen, PRO_iOffSet);
            }
        }

        /// <summary>
        /// Two fields are equal when they have the same id and the same data bytes; OMNM's
        /// OMdeleteData(OMField) and the caches compare fields this way.
        /// </summary>
        public override bool Equals(object oObj)
        {
            OMField oFld = oObj as OMField;
            if (oFld == null || oFld.PRO_iFieldId != PRO_iFieldId || oFld.PRO_iLen != PRO_iLen)
            {
                return false;
            }
            for (int i = 0; i < PRO_iLen; i++)
            {
                if (oFld.PRO_ayData[oFld.PRO_iOffSet + i] != PRO_ayData[PRO_iOffSet + i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return PRO_iFieldId ^ PRO_iLen;
        }

        public override string ToString()
        {
            return PRO_iFieldId + " " + OMgetDataString();
        }
    }
}
