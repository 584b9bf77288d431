/*
 * A growable byte array that tracks a used length (PRO_iCurrentLen) separately from its capacity
 * (PRO_iPhysicalLen). OMappend copies into spare capacity when the data fits. Otherwise it
 * reallocates to double the capacity, or to the exact size needed if doubling is not enough. A
 * buffer that has never been written has a null array and capacity 0, and its first append
 * allocates exactly the appended size. Only the used bytes, from index 0 up to PRO_iCurrentLen,
 * are meaningful.
 */
using System;
using System.Text;

namespace com.prideren.omne.om
{
    public class OMByteBuffer : OMPrimal
    {
        /// <summary>
        /// Number of bytes in use, always counted from index 0 of PRO_ayData.
        /// </summary>
        protected internal Int32 PRO_iCurrentLen;
        /// <summary>
        /// Capacity of the backing array; 0 makes OMappend take its first-allocation path instead
        /// of copying into the old array.
        /// </summary>
        protected internal Int32 PRO_iPhysicalLen; 
        protected internal Byte[] PRO_ayData; 

        public OMByteBuffer()
        { 
            initByteBuffer();
        }

        public OMByteBuffer(Int32 iLen)
        {
            initByteBuffer(iLen);
        }

        public OMByteBuffer(Byte[] ayInData)
        {
            initByteBuffer(ayInData);
        }

        /// <summary>
        /// With bCopy false, the caller's array becomes the backing store and the capacity is its
        /// full Length. Later appends that fit are written straight into the caller's array after
        /// iLen.
        /// </summary>
        public OMByteBuffer(Byte[] ayInData, Int32 iLen,
                            bool bCopy)
        {
            if (bCopy)
            {
                initByteBuffer(ayInData,iLen);
            }
            else
            {
                PRO_ayData = ayInData;
                PRO_iCurrentLen = iLen;
                PRO_iPhysicalLen = ayInData.Length;
            }
        }

        /// <summary>
        /// The fields start at 0 and null, so this append takes the first-allocation path. It
        /// copies only the used bytes of the source, not its spare capacity.
        /// </summary>
        public OMByteBuffer(OMByteBuffer oBuffer)
        {
            OMappend(oBuffer);
        }

        /// <summary>
        /// Parameter order differs: here the offset comes before the length, while OMappend takes
        /// the length before the offset.
        /// </summary>
        public OMByteBuffer(Byte[] ayInData, Int32 iOffset, Int32 iLength)
        {
            OMappend(ayInData, iLength, iOffset);
        }

        public virtual void OMappend(Byte[] ayInData)
        {
            OMappend(ayInData, ayInData.Length, 0);
        }

        public virtual void OMappend(String sInData)
        {
            if (sInData == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE,
                                        this, "OMappend");
            }
            
            Byte [] ayData = OMMisc.OMtoBytes(sInData);
            OMappend(ayData, ayData.Length, 0);
        }

        public virtual void OMappend(Byte[] ayInData, Int32 iLen)
        {
            OMappend(ayInData, iLen, 0);
        }

        public virtual void OMappend(OMByteBuffer oInData)
        {
            if (oInData == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE,
                                        this, "OMappend");
            }
            // Only the used part of the other buffer is appended; its bytes past PRO_iCurrentLen
            // are ignored.
            OMappend(oInData.PRO_ayData, oInData.PRO_iCurrentLen);
        }
        
        // Try not to copy if we don't have to
        public virtual void OMappend(Byte[] ayInData, Int32 iLen, Int32 iOffset)
        {
            if (ayInData == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMappendBuffer");
            }
            // For example, a 10-byte source with offset 4 allows at most 6 bytes; asking for 7
            // throws OME_INVALID_VALUE.
            if ((iLen + iOffset) > ayInData.Length)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                        "OMappendBuffer");
            }

            // No array yet, so one is allocated of exactly iLen bytes. Because capacity then
            // equals length, the next append will grow the array.
            if (PRO_iPhysicalLen == 0)
            {
                initByteBuffer(ayInData,iLen,iOffset);
            }
            else
            {
                // The data fits in the spare capacity, so it is copied in place with no
                // allocation.
                if (PRO_iPhysicalLen >= (PRO_iCurrentLen + iLen))
                {
                    for (Int32 i = 0; i < iLen; i++)
                    {
                        PRO_ayData[PRO_iCurrentLen + i] = 
                            ayInData[i + iOffset];
                    }
                    PRO_iCurrentLen = PRO_iCurrentLen + iLen;
                }
                else
                {
                    // Doubling is enough: with capacity 8 and 6 bytes used, appending 5 needs 11,
                    // which is at most 16, so the new capacity is 16.
                    if (PRO_iPhysicalLen * 2 >= (PRO_iCurrentLen + iLen))
                    {
                        growAndCopy(PRO_iPhysicalLen * 2, ayInData, iOffset,
                                    iLen);
                    }
                    else
                    {
                        // Doubling is too small: with capacity 8 and 6 bytes used, appending 20
                        // needs 26, which is more than 16, so the capacity becomes exactly 26.
                        if (PRO_iPhysicalLen * 2 < (PRO_iCurrentLen + iLen))
                        {
                            growAndCopy((PRO_iCurrentLen + iLen), ayInData,
                                        iOffset, iLen);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the backing array itself, not a copy. It can be longer than OMgetCurLen and is
        /// null if the buffer was never written.
        /// </summary>
        public virtual Byte[] OMgetData()
        {
            return PRO_ayData;
        }

        public virtual String OMgetDataString()
        {
            if (PRO_iCurrentLen > 0)
            {
                return OMMisc.OMtoString(PRO_ayData, 0, PRO_iCurrentLen);
            }
            return "";
        }

        /// <summary>
        /// Only the used length is cleared; the array and its capacity are kept and get overwritten
        /// by later appends.
        /// </summary>
        public virtual void OMreset()
        {
            PRO_iCurrentLen = 0;
        }

        public virtual Int32 OMgetCurLen()
        {
            return PRO_iCurrentLen;
        }

        /// <summary>
        /// The length can be raised up to the capacity, which makes any bytes already in the array
        /// past the old length part of the data.
        /// </summary>
        public virtual void OMsetCurLen(Int32 iLen)
        {
            if (iLen > PRO_iPhysicalLen || iLen < 0)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                        "OMsetCurLen");
            }
            
            PRO_iCurrentLen = iLen;
        }

        public virtual Int32 OMgetPhysLen()
        {
            return PRO_iPhysicalLen;
        }

        public virtual Int32 OMgetAvailable()
        {
            return PRO_iPhysicalLen - PRO_iCurrentLen;
        }

        /// <summary>
        /// The new capacity is the used length plus iLen, not the old capacity plus iLen. For
        /// example, with 5 of 20 bytes used, OMgrow(3) gives capacity 8, and bytes past the used
        /// length are dropped.
        /// </summary>
        public virtual void OMgrow(Int32 iLen)
        {
            Int32 iIdx;
            Byte[] ayTmp = new Byte[PRO_iCurrentLen + iLen];

            for (iIdx = 0; iIdx < PRO_iCurrentLen; iIdx++)
            {
                ayTmp[iIdx] = PRO_ayData[iIdx];
            }

            PRO_iPhysicalLen = PRO_iCurrentLen + iLen;
            PRO_ayData = ayTmp;
        }

        public override String ToString()
        {
            StringBuilder oBuf = new StringBuilder();
            OMdump(oBuf);
            return oBuf.ToString();
        }
        
        public virtual void OMdump()
        {
            StringBuilder oBuf = new StringBuilder();
            OMdump(oBuf);
            Console.Out.WriteLine(oBuf.ToString());
        }

        public virtual void OMdump(StringBuilder oBuf)
        {
            int iCtr;

            oBuf.Append("OMByteBuffer <");
            // The hash code is right-aligned in a field 10 characters wide.
            oBuf.Append(string.Format("{0,10}", GetHashCode()));
            oBuf.Append("> : (");
            oBuf.Append(PRO_iCurrentLen + ", ");
            oBuf.Append(PRO_iPhysicalLen + ") ");
            oBuf.Append("[");
            
            // Each byte is written as a decimal number with no separator, so bytes 1,23 and 12,3
            // both print as 123.
            for (iCtr = 0; iCtr < PRO_iCurrentLen; iCtr++)
            {
                oBuf.Append(PRO_ayData[iCtr]);
            }
            
            oBuf.Append("]");
        }

        protected internal virtual void initByteBuffer()
        {
            PRO_iCurrentLen = 0;
            PRO_iPhysicalLen = 0;
            PRO_ayData = null;
        }

        protected internal virtual void initByteBuffer(Int32 iLen)
        {
            initByteBuffer();
            PRO_ayData = new Byte[iLen];
            PRO_iPhysicalLen = iLen;
        }

        protected internal virtual void initByteBuffer(Byte[] ayInData)
        {
            initByteBuffer(ayInData, ayInData.Length);
        }

        protected internal virtual void initByteBuffer(Byte[] ayInData,
                                                       Int32 iLen)
        {
            initByteBuffer(ayInData, iLen, 0);
        }

        /// <summary>
        /// Any earlier contents are replaced by a new array of exactly iLen bytes, copied from
        /// ayInData starting at iOffset.
        /// </summary>
        protected internal virtual void initByteBuffer(Byte[] ayInData,
                                                       Int32 iLen,
                                                       Int32 iOffset)
        {
            initByteBuffer();
            PRO_ayData = new Byte[iLen];
            for (Int32 iIdx = 0; iIdx < iLen; iIdx++)
            {
                PRO_ayData[iIdx] = ayInData[iIdx + iOffset];
            }
            PRO_iCurrentLen = iLen;
            PRO_iPhysicalLen = iLen;
        }

        /// <summary>
        /// Builds an array of iNewLen bytes, copies the used bytes, then appends iCurLen bytes
        /// taken from ayInData at iOffset. iNewLen must be at least the old used length plus
        /// iCurLen, and both calls in OMappend pass such a size.
        /// </summary>
        protected internal virtual void growAndCopy(Int32 iNewLen,
                                                    Byte[] ayInData,
                                                    Int32 iOffset,
                                                    Int32 iCurLen)
        {
            Int32 iIdx;
            Byte[] ayTmp = new Byte[iNewLen];
            for (iIdx = 0; iIdx < PRO_iCurrentLen; iIdx++)
            {
                ayTmp[iIdx] = PRO_ayData[iIdx];
            }
            for (iIdx = 0; iIdx < iCurLen; iIdx++)
            {
                ayTmp[PRO_iCurrentLen + iIdx] = ayInData[iIdx + iOffset];
            }
            PRO_iCurrentLen += iCurLen;
            PRO_iPhysicalLen = iNewLen;
            PRO_ayData = ayTmp;
        }
    };
}
