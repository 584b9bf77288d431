using System;
using System.Text;
namespace com.prideren.omne.om
{
    /// <summary>
    /// <para> Holds the content of a "digested" OM Net protocol in-network messages.</para>
    /// </summary>
    public class OMMessage : OMPrimal
    {
        /// <summary>
        /// <para>Public way to create the message.</para>
        /// <para>Creates a raw message with an empty buffer.</para>
        /// </summary>
        public OMMessage()
        {
            // Type 14 is the type that the dump labels "raw".
            PRO_iType = 14;
            PRO_oData = new OMByteBuffer();
        }
        /// <summary>
        /// <para>Creates a raw message with the specified array for data.</para>
        /// </summary>
        /// <param name="ayData"></param>
        /// <exception cref="OMError_NULL"></exception>
        public OMMessage(byte[] ayData)
        {

            // A null array is rejected with the same error code that every other null check in
            // this class uses.
            if (ayData == null)
            {
                throw OMErrors.OMcreate(11, this, "OMMessage");
            }
            PRO_iType = 14;
            PRO_oData = new OMByteBuffer(ayData);
        }
        /// <summary>
        /// <para>Creates a message with the given byte buffer.</para>
        /// <param name="oData">Message data.</param>
        /// <param name="bCopy">Copies the buffer?</param>
        /// 
        /// </summary>
        public OMMessage(OMByteBuffer oData, bool bCopy)
        {
            // The type is always reset to 14 here, and the ownership of the buffer depends on
            // bCopy.
            initOMMessage(oData, bCopy);
        }
        /// <summary>
        /// <para>Creates a message with the given byte buffer.</para>
        /// <param name="oData">Message data.</param>
        /// </summary>
        public OMMessage(OMByteBuffer oData)
        {
            // This overload always copies, so later changes to oData do not reach this message.
            initOMMessage(oData, true);
        }

        /// <summary>
        /// <para> Copy Constructor</para>
        /// <param name="oMsg">The msg to copy.</param>
        /// <exception cref="OMError_NULL"></exception>
        /// </summary>
        public OMMessage(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMMessage");
            }
            // The type is copied as it stands, so a cancelled, suspended or resumed message stays
            // in that state in the copy.
            PRO_iType = oMsg.OMgetType();
            // The copy gets its own buffer, so later appends or clears on either message do not
            // affect the other.
            PRO_oData = new OMByteBuffer(oMsg.OMgetBuffer());
        }

        /// <summary>
        /// <para> Appends teh content of a bnuffer to the message data.</para>
        /// <param name="oBuffer">The buffer to append.</param>
        /// <exception cref="OMError_NULL">e</exception>
        /// </summary>
        public virtual void OMappendBuf(OMByteBuffer oBuffer)
        {

            if( oBuffer == null )
            {
                throw OMErrors.OMcreate(11, this, "OMappend");
            }

            // The type is left unchanged, so appending to a message of type 15 or 16 does not mark
            // it as raw.
            PRO_oData.OMappend(oBuffer);
        }

        /// <summary>
        /// <para>Appends a message to the one you're calling the method on.</para>
        /// <param name="oMsg">Message to append.</param>
        /// <exception cref="OMError_NULL"></exception>
        /// </summary>
        public virtual void OMappendMsg(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMappendMsg");
            }
            // Only the data of oMsg is appended, and its type is ignored.
            PRO_oData.OMappend(oMsg.OMgetBuffer());
        }

        /// <summary>
        /// <para>Sets the type of the message.</para>
        /// <param name="iType">New type to set.</param>
        /// </summary>
        public virtual void OMsetType(int iType)
        {
            PRO_iType = iType;
        }

        /// <summary>
        /// <para>Gets the type.</para>
        /// <returns>The type.</returns>
        /// </summary>
        public virtual int OMgetType()
        {
            return PRO_iType;
        }

        /// <summary>
        /// <para>Gets the length of the message data in byets.</para>
        /// <returns></returns>
        /// </summary>
        public virtual int OMgetMsgLen()
        {
            return PRO_oData.OMgetCurLen();
        }

        /// <summary>
        /// <para>Gets the message data.</para>
        /// <returns>The message data.</returns>
        /// </summary>
        public virtual byte[] OMgetData()
        {
            return PRO_oData.OMgetData();
        }

        /// <summary>
        /// <para>Gets the message buffer.</para>
        /// <returns> Te message buffer.</returns>
        /// </summary>
        public virtual OMByteBuffer OMgetBuffer()
        {
            return PRO_oData;
        }

        /// <summary>
        /// <para>clears the message.</para>
        /// </summary>
        public virtual void OMclear()
        {
            // Only the current length is reset, so the type is kept and the buffer object stays
            // the same one that callers may already hold.
            PRO_oData.OMsetCurLen(0);
        }

        /// <summary>
        /// <para>Cancels the message.</para>
        /// </summary>
        public virtual void OMcancel()
        {
            // The earlier type is overwritten and is not saved, so a later resume cannot bring it
            // back. The dump shows this type as "unknown".
            PRO_iType = 19;
        }

        /// <summary>
        /// <para>Suspends the message.</para>
        /// </summary>
        public virtual void OMsuspend()
        {
            // The type is replaced in the same way as in cancel, and the dump labels it "unknown".
            PRO_iType = 20;
        }

        /// <summary>
        /// <para>Resumes the message.</para>
        /// </summary>
        public virtual void OMresume()
        {
            // Resume sets type 21 and does not restore the type that the message had before the
            // suspend.
            PRO_iType = 21;
        }

        /// <summary>
        /// <para>Gets a string represenation of the message.</para>
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            StringBuilder strbuf = new StringBuilder();
            // Any exception from the dump is discarded, so ToString never throws and returns
            // whatever text was written before the failure.
            try
            {
                OMdump(strbuf);
            }
            catch (Exception)
            {
            }
            return strbuf.ToString();
        }
        /// <summary>
        /// <para> Dumps the message to a buffer.</para>
        /// <param name="oBuf">The buffer to dump to.</param>
        /// </summary>   
        public void OMdump(StringBuilder oBuf)
        {
            String sType;

            // Only types 14, 15 and 16 have labels here. Every other type, including 19, 20 and
            // 21, prints as "unknown".
            if (PRO_iType == 15) sType = "omnm"; else if (PRO_iType == 14) sType = "raw"; else if (PRO_iType == 16) sType = "encoded"; else sType = "unknown";

            oBuf.Append("OMMessage (" + sType + ") : ");

            if (PRO_oData != null)
            {
                // if it's a omnm, then dump the netmessage
                if (PRO_iType == 15)
                {
                    // For type 15 the text comes from an OMNM built over this message, not from
                    // the raw bytes.
                    oBuf.Append((new OMNM(this).ToString()));
                }
                else
                {
                    // otherwise, just dump the buffer.
                    PRO_oData.OMdump(oBuf);
                }
            }
        } // end of method

        /// <summary>
        /// <para>Initializes the object.</para>
        /// <param name="oData">The data for the message.</param>
        /// <param name="bCopy">Should we copy to a new buffer?</param>
        /// </summary>   
        protected internal virtual void initOMMessage(OMByteBuffer oData, bool bCopy)
        {
            if (oData == null)
            {
                throw OMErrors.OMcreate(11, this, "initOMMessage");
            }
            PRO_iType = 14;
            // When bCopy is false, the message and the caller share one buffer, so changes made
            // through either one are visible to both.
            if (bCopy)
            {
                PRO_oData = new OMByteBuffer(oData);
            }
            else
            {
                PRO_oData = oData;
            }
        }

	    /// <summary>
        /// <para>Type of this message.</para>
        /// </summary>
        protected internal int PRO_iType;
	
	    /// <summary>
        /// <para>The message data.</para>
        /// </summary>
        protected internal OMByteBuffer PRO_oData;
    } // end of class OMMessage
}
