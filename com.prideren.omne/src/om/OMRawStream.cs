/*
 * Wraps a byte input stream, a byte output stream or both, taken from a StreamReader or
 * StreamWriter, and adds a reusable raw read buffer and two sets of traffic meters. A constructor
 * calls one of the initOMRawStream overloads, which sizes the buffer, creates the meters and
 * records in PRO_iType which directions exist. Reads go either through OMreadBuffered, which fills
 * PRO_oRawBuffer from the stream and hands out bytes from PRO_iOffset onward, or through
 * OMreadDirect, which fills the caller's array straight from the stream. Every physical read and
 * write updates both meter sets.
 */
using com.prideren.omne.om;
using System;

namespace com.prideren.omne.om
{

public class OMRawStream : OMPrimal
{

	/// <summary>
	/// 1 means input only, 2 output only and 3 both, as set by the initOMRawStream overloads; the
	/// parameterless constructor leaves it 0, so neither close method refuses that stream by
	/// direction.
	/// </summary>
	protected internal int PRO_iType;
	/// <summary>
	/// Index in PRO_oRawBuffer of the next byte not yet handed out by OMreadBuffered; bytes from
	/// here up to the buffer's current length are buffered but unread, and both are reset to 0 once
	/// the buffer is drained.
	/// </summary>
	protected internal int PRO_iOffset;
	/// <summary>
	/// Null for an output-only stream and after OMcloseInputStream; reads then hit a
	/// NullReferenceException, which the read methods turn into error 1001.
	/// </summary>
	protected internal System.IO.Stream PRO_oIn;
	protected internal System.IO.Stream PRO_oOut;
	/// <summary>
	/// Per-period counters cleared by OMresetMeters; PRO_oLifeTimeMeters gets the same updates but
	/// is never reset in this class.
	/// </summary>
	protected internal OMStreamMeters PRO_oMeters;
	protected internal OMStreamMeters PRO_oLifeTimeMeters;
	protected internal OMByteBuffer PRO_oRawBuffer; /* buffer to be used by reader and writer */
	protected internal string PRO_sName;

	/// <summary>
	/// Sets up only the buffer and meters; no stream is attached and PRO_iType stays 0.
	/// </summary>
	public OMRawStream() : base()
	{
		initOMRawStream();
	}

	public OMRawStream(System.IO.StreamReader oIn) : base()
	{
		initOMRawStream(oIn);
	}

	public OMRawStream(System.IO.StreamWriter oOut) : base()
	{
		initOMRawStream(oOut);
	}

	public OMRawStream(System.IO.StreamReader oIn,System.IO.StreamWriter oOut) : base()
	{
		initOMRawStream(oIn, oOut);
	}

	public virtual string OMgetName()
	{
		return PRO_sName;
	}

	public virtual void OMsetName(string sName)
	{
		PRO_sName = sName;
	}

	public virtual OMStreamMeters OMgetMeters()
	{
		return PRO_oMeters;
	}

	public virtual OMStreamMeters OMgetLifeTimeMeters()
	{
		return PRO_oLifeTimeMeters;
	}

	public virtual void OMresetMeters()
	{
		// Clears only the period meters; the lifetime totals keep counting.
		PRO_oMeters.OMreset();
	}

	public virtual OMByteBuffer OMgetRawBuffer()
	{
		return PRO_oRawBuffer;
	}

	public virtual void OMcloseInputStream()
	{
		// A SystemException raised anywhere in this block is logged and swallowed rather than
		// passed to the caller.
		try
		{
			// An output-only stream has no input side, so closing it is refused with error 6.
			if (PRO_iType == 2)
			{
				throw OMErrors.OMcreate(6, this, "OMcloseInputStream");
			}

			if (PRO_oIn == null)
			{
				throw OMErrors.OMcreate(11, this, "OMcloseInputStream");
			}

			try
			{
				PRO_oIn.Close();
			}
			catch (System.IO.IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMcloseInputStream");
			}

			// Cleared only after Close succeeds, so a second close of the same side reports error
			// 11 instead of closing twice.
			PRO_oIn = null;
		}
		catch (System.SystemException oE)
		{
			OMMisc.OMlog(ToString() + " RuntimeException : " + oE);
		}
	}

	public virtual void OMcloseOutputStream()
	{
		try
		{
			// An input-only stream has no output side, so closing it is refused with error 6.
			if (PRO_iType == 1)
			{
				throw OMErrors.OMcreate(6, this, "OMcloseOutputStream");
			}

			if (PRO_oOut == null)
			{
				throw OMErrors.OMcreate(11, this, "OMcloseInputStream");
			}

			try
			{
				PRO_oOut.Close();
			}
			catch (System.IO.IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMcloseOutputStream");
			}

			PRO_oOut = null;
		}
		catch (System.SystemException oE)
		{
			OMMisc.OMlog(ToString() + " RuntimeException : " + oE);
		}
	}

	protected internal virtual void initOMRawStream()
	{
		int iInitBufSize;
		string sRawBufSize;

		// Convert.ToInt32 throws on a non-numeric value, so a malformed setting makes construction
		// fail; with no setting the buffer starts at 8192 bytes.
		if ((sRawBufSize = OMMisc.OMgetEnv("MML_INIT_INBUF_SIZE")) != null)
		{
			iInitBufSize = System.Convert.ToInt32(sRawBufSize);
		}
		else
		{
			iInitBufSize = 8192;
		}

		PRO_oMeters = new OMStreamMeters();
		PRO_oLifeTimeMeters = new OMStreamMeters();
		PRO_oRawBuffer = new OMByteBuffer(iInitBufSize);
	}

	protected internal virtual void initOMRawStream(System.IO.StreamWriter oOut)
	{
		if (oOut == null)
		{
			throw OMErrors.OMcreate(11, this, "initOMRawStream");
		}

		// Buffer and meters are created before the stream fields are set, so every constructor
		// path has them.
		initOMRawStream();
		PRO_oIn = null;
		// Setting AutoFlush to true flushes any text already pending in the writer; after that
		// only its BaseStream is kept, and the byte writes here bypass the writer.
		oOut.AutoFlush = true;
		PRO_oOut = oOut.BaseStream;
		PRO_iType = 2;
	}

	protected internal virtual void initOMRawStream(System.IO.StreamReader oIn)
	{
		if (oIn == null)
		{
			throw OMErrors.OMcreate(11, this, "initOMRawStream");
		}

		initOMRawStream();
		// Only the underlying stream is used, so characters the reader may already have buffered
		// are never seen by this class.
		PRO_oIn = oIn.BaseStream;
		PRO_oOut = null;
		PRO_iType = 1;
	}

	protected internal virtual void initOMRawStream(System.IO.StreamReader oIn,System.IO.StreamWriter oOut)
	{
		if (oIn == null || oOut == null)
		{
			throw OMErrors.OMcreate(11, this, "initOMRawStream");
		}

		initOMRawStream();
		oOut.AutoFlush = true;
		PRO_oIn = oIn.BaseStream;
		PRO_oOut = oOut.BaseStream;
		PRO_iType = 3;
	}

	protected internal virtual void writeBytes(byte[] ayData)
	{
		try
		{
			// Meters change only after Write returns, so a failed write is not counted; a null
			// PRO_oOut on an input-only or closed stream surfaces as error 1001.
			PRO_oOut.Write(ayData, 0, ayData.Length);

			if (ayData.Length > PRO_oMeters.OMgetLargestPhysicalSent())
			{
				PRO_oMeters.OMsetLargestPhysicalSent(ayData.Length);
			}

			if (ayData.Length > PRO_oLifeTimeMeters.OMgetLargestPhysicalSent())
			{
				PRO_oLifeTimeMeters.OMsetLargestPhysicalSent(ayData.Length);
			}

			PRO_oMeters.OMincPhysicalWrites();
			PRO_oMeters.OMincBytesSent(ayData.Length);
			PRO_oLifeTimeMeters.OMincPhysicalWrites();
			PRO_oLifeTimeMeters.OMincBytesSent(ayData.Length);
		}
		catch (System.NullReferenceException)
		{
			throw OMErrors.OMcreate(1001, this, "writeBytes");
		}
		catch (System.IO.IOException)
		{
			throw OMErrors.OMcreate(1001, this, "writeBytes");
		}
	}

	protected internal virtual void writeBytes(byte[] ayData,int iLen)
	{
		// A length longer than the array is refused with error 6 before anything is written; only
		// the first iLen bytes are sent.
		if (iLen > ayData.Length)
		{
			throw OMErrors.OMcreate(6, this, "writeBytes");
		}

		try
		{
			PRO_oOut.Write(ayData, 0, iLen);

			if (iLen > PRO_oMeters.OMgetLargestPhysicalSent())
			{
				PRO_oMeters.OMsetLargestPhysicalSent(iLen);
			}

			if (iLen > PRO_oLifeTimeMeters.OMgetLargestPhysicalSent())
			{
				PRO_oLifeTimeMeters.OMsetLargestPhysicalSent(iLen);
			}

			PRO_oMeters.OMincPhysicalWrites();
			PRO_oMeters.OMincBytesSent(iLen);
			PRO_oLifeTimeMeters.OMincPhysicalWrites();
			PRO_oLifeTimeMeters.OMincBytesSent(iLen);
		}
		catch (System.IO.IOException)
		{
			throw OMErrors.OMcreate(1001, this, "writeBytes");
		}
	}

	/// <summary>
	/// Fills ayData from index 0 with iLength bytes and returns true, blocking until they arrive,
	/// or returns false if the stream ends first. Buffered bytes are used first, and a stream read
	/// may fetch more than needed, leaving the surplus for later calls.
	/// </summary>
	public virtual bool OMreadBuffered(byte[] ayData,int iLength)
	{
		byte[] ayRead;
		int iReadLen;
		int iMemRead;
		int iStreamRead;
		int iPhysLen;
		int iJunk;
		int iRawLen;

		iRawLen = PRO_oRawBuffer.OMgetCurLen();
		// Count of bytes buffered but not yet handed out.
		iMemRead = iRawLen - PRO_iOffset;

		// Served from memory alone: with length 100, offset 40 and iLength 50, bytes 40 to 89 are
		// copied and the offset becomes 90, with no stream access.
		if (iMemRead >= iLength)
		{
			ayRead = PRO_oRawBuffer.OMgetData();
			System.Array.Copy(ayRead, PRO_iOffset, ayData, 0, iLength);
			PRO_iOffset += iLength;
			// A drained buffer is reset so the next fill starts at index 0 with the whole capacity
			// free.
			if (PRO_iOffset == iRawLen)
			{
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
			}
			return true;
		}
		else
		{
			iPhysLen = PRO_oRawBuffer.OMgetPhysLen();
			iReadLen = iLength - iMemRead;

			// The number of new bytes the read loop must get at minimum; iReadLen is reused below
			// as free space.
			iStreamRead = iReadLen;

			int iPlace = 0;

			// The missing bytes don't fit in the free tail, so the buffered remainder goes to
			// ayData first and the buffer is emptied. With capacity 8192, length 8100, offset 8000
			// and iLength 300: 100 bytes are copied now, iPlace becomes 100, and the other 200 are
			// read from index 0.
			if (iReadLen > iPhysLen - iRawLen)
			{
				ayRead = PRO_oRawBuffer.OMgetData();
				System.Array.Copy(ayRead, PRO_iOffset, ayData, 0, iMemRead);
				iPlace = iMemRead;
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
				iRawLen = 0;

				// Grows the buffer only when even an empty one is too small: to double the
				// capacity, or exactly to the need if that is larger; with capacity 8192, 10000
				// missing bytes give 16384 and 20000 give 20000.
				if (iReadLen > iPhysLen)
				{
					int iNewLen;

					if (iReadLen <= 2 * iPhysLen)
					{
						iNewLen = 2 * iPhysLen;
					}
					else
					{
						iNewLen = iReadLen;
					}

					PRO_oRawBuffer.OMgrow(iNewLen);

					iPhysLen = PRO_oRawBuffer.OMgetPhysLen();
					iRawLen = PRO_oRawBuffer.OMgetCurLen();
				}
			}

			// Each Read asks for all the free space, not only the missing bytes, so one physical
			// read can prefetch data for later calls.
			iReadLen = iPhysLen - iRawLen;
			ayRead = PRO_oRawBuffer.OMgetData();

			/* read in */
			/* the number of bytes read will be left
			   in PRO_oRawBuffer.PRO_iCurLen when leaving */
			int iMark = iRawLen;
			int iIterC = 0;
			// Loops until at least iStreamRead new bytes have arrived; iReadLen shrinks by each
			// read, so no read passes the buffer's capacity.
			while (iIterC < iStreamRead)
			{
				try
				{
					iJunk = PRO_oIn.Read(ayRead, iMark, iReadLen);
					// Read returning 0 means end of stream: the buffer length keeps the bytes read
					// so far, PRO_iOffset is unchanged, and the call reports an incomplete read.
					if (iJunk == 0)
					{
						PRO_oRawBuffer.OMsetCurLen(iMark);
						return false; /* done, no complete read */
					}
					PRO_oMeters.OMincPhysicalReads();
					PRO_oMeters.OMincBytesRecv(iJunk);
					PRO_oLifeTimeMeters.OMincPhysicalReads();
					PRO_oLifeTimeMeters.OMincBytesRecv(iJunk);

					if (iJunk > PRO_oMeters.OMgetLargestPhysicalRcvd())
					{
						PRO_oMeters.OMsetLargestPhysicalRcvd(iJunk);
					}

					if (iJunk > PRO_oLifeTimeMeters.OMgetLargestPhysicalRcvd())
					{
						PRO_oLifeTimeMeters.OMsetLargestPhysicalRcvd(iJunk);
					}
				}
				catch (System.NullReferenceException)
				{
					throw OMErrors.OMcreate(1001, this, "OMreadBuffered");
				}
				catch (System.IO.IOException)
				{
					throw OMErrors.OMcreate(1001, this, "OMreadBuffered");
				}

				iMark += iJunk;
				iIterC += iJunk;
				iReadLen -= iJunk;
			}

			PRO_oRawBuffer.OMsetCurLen(iMark);
			// Copies from PRO_iOffset into ayData after any bytes moved earlier; in the example
			// above, 200 bytes from index 0 land at ayData[100].
			System.Array.Copy(ayRead, PRO_iOffset, ayData, iPlace, iLength - iPlace);
			PRO_iOffset += iLength - iPlace;
			if (PRO_iOffset == iMark)
			{
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
			}
			return true; /* blocking read, complete read */
		}
	}

	/// <summary>
	/// Works as the two-argument overload but places the result in ayData starting at iOffSet; both
	/// copies are shifted by iOffSet.
	/// </summary>
	public virtual bool OMreadBuffered(byte[] ayData,int iOffSet,int iLength)
	{
		byte[] ayRead;
		int iReadLen;
		int iMemRead;
		int iStreamRead;
		int iPhysLen;
		int iJunk;
		int iRawLen;

		iRawLen = PRO_oRawBuffer.OMgetCurLen();
		iMemRead = iRawLen - PRO_iOffset;

		if (iMemRead >= iLength)
		{
			ayRead = PRO_oRawBuffer.OMgetData();
			System.Array.Copy(ayRead, PRO_iOffset, ayData, iOffSet, iLength);
			PRO_iOffset += iLength;
			if (PRO_iOffset == iRawLen)
			{
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
			}
			return true;
		}
		else
		{
			iPhysLen = PRO_oRawBuffer.OMgetPhysLen();
			iReadLen = iLength - iMemRead;

			iStreamRead = iReadLen;

			int iPlace = 0;

			if (iReadLen > iPhysLen - iRawLen)
			{
				ayRead = PRO_oRawBuffer.OMgetData();
				System.Array.Copy(ayRead, PRO_iOffset, ayData, iOffSet, iMemRead);
				iPlace = iMemRead;
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
				iRawLen = 0;

				if (iReadLen > iPhysLen)
				{
					int iNewLen;

					if (iReadLen <= 2 * iPhysLen)
					{
						iNewLen = 2 * iPhysLen;
					}
					else
					{
						iNewLen = iReadLen;
					}

					PRO_oRawBuffer.OMgrow(iNewLen);

					iPhysLen = PRO_oRawBuffer.OMgetPhysLen();
					iRawLen = PRO_oRawBuffer.OMgetCurLen();
				}
			}

			iReadLen = iPhysLen - iRawLen;
			ayRead = PRO_oRawBuffer.OMgetData();

			/* read in */
			/* the number of bytes read will be left
			   in PRO_oRawBuffer.PRO_iCurLen when leaving */
			int iMark = iRawLen;
			int iIterC = 0;
			while (iIterC < iStreamRead)
			{
				try
				{
					iJunk = PRO_oIn.Read(ayRead, iMark, iReadLen);
					if (iJunk == 0)
					{
						PRO_oRawBuffer.OMsetCurLen(iMark);
						return false; /* done, no complete read */
					}
					PRO_oMeters.OMincPhysicalReads();
					PRO_oMeters.OMincBytesRecv(iJunk);
					PRO_oLifeTimeMeters.OMincPhysicalReads();
					PRO_oLifeTimeMeters.OMincBytesRecv(iJunk);

					if (iJunk > PRO_oMeters.OMgetLargestPhysicalRcvd())
					{
						PRO_oMeters.OMsetLargestPhysicalRcvd(iJunk);
					}

					if (iJunk > PRO_oLifeTimeMeters.OMgetLargestPhysicalRcvd())
					{
						PRO_oLifeTimeMeters.OMsetLargestPhysicalRcvd(iJunk);
					}
				}
				catch (System.NullReferenceException)
				{
					throw OMErrors.OMcreate(1001, this, "OMreadBuffered");
				}
				catch (System.IO.IOException)
				{
					throw OMErrors.OMcreate(1001, this, "OMreadBuffered");
				}

				iMark += iJunk;
				iIterC += iJunk;
				iReadLen -= iJunk;
			}

			PRO_oRawBuffer.OMsetCurLen(iMark);
			System.Array.Copy(ayRead, PRO_iOffset, ayData, iOffSet + iPlace, iLength - iPlace);
			PRO_iOffset += iLength - iPlace;
			if (PRO_iOffset == iMark)
			{
				PRO_oRawBuffer.OMreset();
				PRO_iOffset = 0;
			}
			return true; /* blocking read, complete read */
		}
	}

	/// <summary>
	/// Reads straight into ayData without touching PRO_oRawBuffer or PRO_iOffset, so bytes already
	/// buffered by OMreadBuffered are not returned here. Loops until iLength bytes arrive and
	/// returns false on end of stream, leaving partial data in ayData.
	/// </summary>
	public virtual bool OMreadDirect(byte[] ayData, int iLength)
	{
		int iJunk;
		int iRemaining = iLength;
		int iOverallRead = 0;
		int iReadPlace = 0;

		while (iOverallRead < iLength)
		{
			try
			{
				iJunk = PRO_oIn.Read(ayData, iReadPlace, iRemaining);
				if (iJunk == 0)
				{
					return false;
				}
				PRO_oMeters.OMincPhysicalReads();
				PRO_oMeters.OMincBytesRecv(iJunk);
				PRO_oLifeTimeMeters.OMincPhysicalReads();
				PRO_oLifeTimeMeters.OMincBytesRecv(iJunk);

				if (iJunk > PRO_oMeters.OMgetLargestPhysicalRcvd())
				{
					PRO_oMeters.OMsetLargestPhysicalRcvd(iJunk);
				}

				if (iJunk > PRO_oLifeTimeMeters.OMgetLargestPhysicalRcvd())
				{
					PRO_oLifeTimeMeters.OMsetLargestPhysicalRcvd(iJunk);
				}
			}
			catch (System.NullReferenceException)
			{
				throw OMErrors.OMcreate(1001, this, "OMreadDirect");
			}
			catch (System.IO.IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMreadDirect");
			}

			iReadPlace += iJunk;
			iOverallRead += iJunk;
			iRemaining -= iJunk;
		}

		return true;
	}

	/// <summary>
	/// Works as the two-argument overload, but the bytes land in ayData starting at iOffSet.
	/// </summary>
	public virtual bool OMreadDirect(byte[] ayData,int iOffSet, int iLength)
	{
		int iJunk;
		int iRemaining = iLength;
		int iOverallRead = 0;
		int iReadPlace = 0;

		while (iOverallRead < iLength)
		{
			try
			{
				iJunk = PRO_oIn.Read(ayData, iOffSet + iReadPlace, iRemaining);
				if (iJunk == 0)
				{
					return false;
				}
				PRO_oMeters.OMincPhysicalReads();
				PRO_oMeters.OMincBytesRecv(iJunk);
				PRO_oLifeTimeMeters.OMincPhysicalReads();
				PRO_oLifeTimeMeters.OMincBytesRecv(iJunk);

				if (iJunk > PRO_oMeters.OMgetLargestPhysicalRcvd())
				{
					PRO_oMeters.OMsetLargestPhysicalRcvd(iJunk);
				}

				if (iJunk > PRO_oLifeTimeMeters.OMgetLargestPhysicalRcvd())
				{
					PRO_oLifeTimeMeters.OMsetLargestPhysicalRcvd(iJunk);
				}
			}
			catch (System.NullReferenceException)
			{
				throw OMErrors.OMcreate(1001, this, "OMreadDirect");
			}
			catch (System.IO.IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMreadDirect");
			}

			iReadPlace += iJunk;
			iOverallRead += iJunk;
			iRemaining -= iJunk;
		}

		return true;
	}

} // end of public class OMRawStream

}
