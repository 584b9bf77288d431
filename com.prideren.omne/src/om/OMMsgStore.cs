using System;
using System.IO;
namespace com.prideren.omne.om
{
	/// <summary>
	/// Message store over a data file (".d") with a companion fixed-width index store (".i"). Each
	/// data record is a 12-byte header, the payload and a 4-byte trailer, always appended at end of
	/// file. The index slot for record number N holds that record's file offset, payload size and a
	/// valid flag.
	/// </summary>
	public class OMMsgStore:OMPrimal
	{
		public const string       DATA_SUFFIX = ".d";
		public const string       INDEX_SUFFIX = ".i";
		public const long          NO_RECORD = -1;
		protected const string    TEMP_SUFFIX = "_temporary";
		/// <summary>
		/// Flag byte written into both index entries and data headers. Any value other than VALID
		/// or INVALID is treated as corruption by the readers.
		/// </summary>
		protected static byte VALID = 1;
		protected static byte INVALID = 0;
		protected const int       IX_OFFSET_LEN = 4;
		protected const int       IX_SIZE_LEN = 4;
		protected const int       IX_FLAG_LEN = 4;
		protected const int       IX_OFFSET_OFF = 0;
		protected static int      IX_SIZE_OFF = IX_OFFSET_OFF + IX_OFFSET_LEN;
		protected static int      IX_FLAG_OFF = IX_SIZE_OFF + IX_SIZE_LEN;
		protected const int       HDR_SIZE_LEN = 4;
		protected const int       HDR_NUM_LEN = 4;
		protected const int       HDR_FLAG_LEN = 4;
		protected const int       HDR_SIZE_OFF = 0;
		protected static int      HDR_NUM_OFF = HDR_SIZE_OFF + HDR_SIZE_LEN;
		protected static int      HDR_FLAG_OFF = HDR_NUM_OFF + HDR_NUM_LEN;
		/// <summary>
		/// Index entry is offset(4) + size(4) + flag(4) = 12 bytes. Only the first byte of the flag
		/// field is read or written.
		/// </summary>
		protected static int      IX_LEN = IX_OFFSET_LEN + IX_SIZE_LEN + IX_FLAG_LEN;
		/// <summary>
		/// Data header is size(4) + record number(4) + flag(4) = 12 bytes, so a record with a
		/// 100-byte payload takes 12 + 100 + 4 = 116 bytes on disk.
		/// </summary>
		protected static int      HDR_LEN = HDR_SIZE_LEN + HDR_NUM_LEN + HDR_FLAG_LEN;
		protected const int       TRAILER_SIZE_LEN = 4;
		protected const int       TRAILER_SIZE_OFF = 0;
		protected static int      TRAILER_LEN = TRAILER_SIZE_LEN;
		/// <summary>
		/// Cursor value before the first record, so the first increment in getNextRec lands on
		/// record 0.
		/// </summary>
		protected static long      PRE_INDEX = -1;
		private string          PRI_sName;
		private string          PRI_sDir;
		private FileInfo        PRI_oFile;
		private FileStream      PRI_oData;
		private OMStore         PRI_oIndex;
		private OMByteBuffer    PRI_oIndexBuf;
		private OMByteBuffer    PRI_oDataBuf;
		private OMByteBuffer    PRI_oResBuf;
		private OMByteBuffer    PRI_oHdrBuf;
		private OMMsgStoreMeters PRI_oMeters;
		private int             PRI_iType;
		private byte[]          PRI_ayIx;
		private byte[]          PRI_ayData;
		private byte[]          PRI_ayHdr;
		private long            PRI_lIxOffSet;
		private long            PRI_lIxSize;
		private byte            PRI_bIxValid;
		private long            PRI_lHdrSize;
		private long            PRI_lHdrNum;
		private byte            PRI_bHdrValid;
		private long            PRI_lCurRec;
		/// <summary>
		/// Defaults to type 3 (read and write) in the current directory, without rebuilding the
		/// index.
		/// </summary>
		public OMMsgStore(string sName):this(null, sName, 3, false)
		{
		}
		
		/// <summary>
		/// iType 1 opens the data file read-only and cannot be combined with bRecreate, since
		/// rebuilding the index writes. Types 2 and 3 open read-write. Any other type is rejected
		/// before any file is touched.
		/// </summary>
		public OMMsgStore(string sDir, string sName, int iType, bool bRecreate)
		{
			if (sName == null || sName.Length == 0)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMMsgStore");
			}
			
			if (sDir != null && sDir.Length > 0)
			{
				PRI_oFile = new FileInfo(sDir + "\\" + sName + DATA_SUFFIX);
			}
			else
			{
				PRI_oFile = new FileInfo(sName + DATA_SUFFIX);
			}
			
			try
			{
				switch (iType)
				{
					case 1: 
						if (bRecreate)
						{
							throw OMErrors.OMcreate(6, (object) this, "OMMsgStore");
						}
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.Read);
						break;
					
					
					case 2: 
					case 3: 
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMMsgStore");
					}
			}
			catch (ArgumentException e)
			{
				throw OMErrors.OMcreate(6, (object) this, "OMMsgStore");
			}
			catch (FileNotFoundException e)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMMsgStore");
			}
			catch (System.Security.SecurityException e)
			{
				throw OMErrors.OMcreate(1003, (object) this, "OMMsgStore");
			}
			
			
			PRI_sName = sName;
			PRI_sDir = sDir;
			
			PRI_oIndexBuf = new OMByteBuffer(IX_LEN);
			PRI_oHdrBuf = new OMByteBuffer(HDR_LEN);
			PRI_oDataBuf = new OMByteBuffer();
			PRI_oResBuf = new OMByteBuffer();
			
			PRI_oMeters = new OMMsgStoreMeters();
			
			PRI_iType = iType;
			
			// With bRecreate the index is rebuilt from scratch by scanning the data file, and any
			// existing index is discarded.
			if (bRecreate)
			{
				try
				{
					OMrecreateIndex();
				}
				catch (OMException oe)
				{
					// be very conservative with the file, since it's been created,
					// but it's not completely valid, just prior to bailing...
					try
					{
						PRI_oData.Close();
					}
					catch (Exception e)
					{
					}
					
					throw OMErrors.OMappend(oe, 1004, (object) this, "OMMsgStore");
				}
			}
			else
			{
				try
				{
					PRI_oIndex = new OMStore(sDir, sName + INDEX_SUFFIX, iType, IX_LEN);
					
					// check to see whether the index is here when the data is here...
					if (PRI_oData.Length != 0 && PRI_oIndex.OMgetNumRecs() == 0)
					{
						// be very conservative with the files, since they're created,
						// but they're not completely valid, just prior to bailing...
						try
						{
							PRI_oIndex.OMdelete();
							PRI_oIndex.OMclose();
						}
						catch (Exception e)
						{
						}
						
						throw OMErrors.OMcreate(11, (object) this, "OMMsgStore");
					}
				}
				catch (OMException oe)
				{
					// be very conservative with the file, since it's been created,
					// but it's not completely valid, just prior to bailing...
					try
					{
						PRI_oData.Close();
					}
					catch (Exception e)
					{
					}
					
					throw OMErrors.OMappend(oe, 1004, (object) this, "OMMsgStore");
				}
			}
		}
		
		/// <summary>
		/// Empties the store by deleting and recreating the data file, then resetting the index and
		/// the meters. Not allowed for read-only stores.
		/// </summary>
		public virtual void OMreset()
		{
			lock (this)
			{
				string sDir;
				string sName;
				
				switch (PRI_iType)
				{
					case 2: 
					case 3: 
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMreset");
					}
				
				// cache the directory and the name...
				
				sDir = PRI_oFile.DirectoryName;
				sName = PRI_oFile.Name;
				
				// correctly release resources...
				
				if (PRI_oData != null)
				{
					try
					{
						PRI_oData.Close();
					}
					catch (System.IO.IOException ioe)
					{
						throw OMErrors.OMcreate(1001, (object) this, "OMreset");
					}
				}
				
				// delete the file, if it exists...
				
				try
				{
					if (File.Exists(PRI_oFile.FullName))
					{
						File.Delete(PRI_oFile.FullName);
					}
				}
				catch (System.Security.SecurityException e)
				{
					throw OMErrors.OMcreate(1003, (object) this, "OMreset");
				}
				
				// reinitialize the file and related...
				
				PRI_oFile = new FileInfo(sDir + "\\" + sName);
				
				try
				{
					PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				}
				catch (ArgumentException e)
				{
					throw OMErrors.OMcreate(6, (object) this, "OMreset");
				}
				catch (FileNotFoundException e)
				{
					throw OMErrors.OMcreate(11, (object) this, "OMreset");
				}
				catch (System.Security.SecurityException e)
				{
					throw OMErrors.OMcreate(1003, (object) this, "OMreset");
				}
				
				try
				{
					PRI_oIndex.OMreset();
				}
				catch (OMException oe)
				{
					// be very conservative with the file, since it's been created,
					// but it's not completely valid, just prior to bailing...
					try
					{
						PRI_oData.Close();
						
						if (File.Exists(PRI_oFile.FullName))
						{
							File.Delete(PRI_oFile.FullName);
						}
					}
					catch (Exception e)
					{
					}
					
					throw OMErrors.OMappend(oe, 1004, (object) this, "OMreset");
				}
				
				// reset the meters...
				
				PRI_oMeters.OMreset();
			}
		}
		
		/// <summary>
		/// Deletes both files. After this the object has no open streams, and OMdelRec, getRec and
		/// getNextRec throw rather than touch a null stream.
		/// </summary>
		public virtual void OMdelete()
		{
			lock (this)
			{
				switch (PRI_iType)
				{
					case 2: 
					case 3: 
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMdelete");
					}
				
				// correctly release resources...
				
				if (PRI_oData != null)
				{
					try
					{
						PRI_oData.Close();
					}
					catch (System.IO.IOException ioe)
					{
						throw OMErrors.OMcreate(1001, (object) this, "OMdelete");
					}
				}
				
				// delete the file...
				
				try
				{
					if (File.Exists(PRI_oFile.FullName))
					{
						File.Delete(PRI_oFile.FullName);
					}
				}
				catch (System.Security.SecurityException e)
				{
					throw OMErrors.OMcreate(1003, (object) this, "OMdelete");
				}
				
				// delete the index also...
				
				PRI_oIndex.OMdelete();
				
				// release data resources...
				
				PRI_oIndex = null;
				PRI_oData = null;
			}
		}
		
		/// <summary>
		/// Closing twice is not supported, because PRI_oIndex is null after the first close.
		/// </summary>
		public virtual void OMclose()
		{
			lock (this)
			{
				// correctly release resources...
				
				if (PRI_oData != null)
				{
					try
					{
						PRI_oData.Close();
					}
					catch (System.IO.IOException ioe)
					{
						throw OMErrors.OMcreate(1001, (object) this, "OMdelete");
					}
				}
				
				// close the index also...
				
				PRI_oIndex.OMclose();
				
				// release data resources...
				
				PRI_oIndex = null;
				PRI_oData = null;
			}
		}
		
		/// <summary>
		/// The new name is a base name without suffix. Both ".d" and ".i" are renamed, data first,
		/// then the index.
		/// </summary>
		public virtual void OMrename(string sName)
		{
			string sNewFile;
			
			
			lock (this)
			{
				if (PRI_oData == null)
				{
					throw OMErrors.OMcreate(11, (object) this, "OMrename");
				}
				
				switch (PRI_iType)
				{
					case 2: 
					case 3: 
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMrename");
					}
				
				if (sName == null || sName.Length == 0)
				{
					throw OMErrors.OMcreate(11, (object) this, "OMrename");
				}
				
				try
				{
					// check for file existence...
					
					if (File.Exists(PRI_oFile.DirectoryName + "\\" + sName + DATA_SUFFIX))
					{
						throw OMErrors.OMcreate(8, (object) this, "OMrename");
					}
					
					// obtain the new file reference...
					
					sNewFile = PRI_oFile.DirectoryName + "\\" + sName + DATA_SUFFIX;
					
					// close store...
					
					PRI_oData.Close();
					
					try
					{
						System.IO.File.Move(PRI_oFile.FullName, sNewFile);
						PRI_oFile = new FileInfo(sNewFile);
					}
					finally
					{
						// reopen same stream, under the old name when the move failed...
						
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
					}
				}
				catch (System.Security.SecurityException e)
				{
					throw OMErrors.OMcreate(1003, (object) this, "OMrename");
				}
				catch (System.IO.IOException ioe)
				{
					throw OMErrors.OMcreate(1001, (object) this, "OMrename");
				}
				catch (System.UnauthorizedAccessException e)
				{
					throw OMErrors.OMcreate(6, (object) this, "OMrename");
				}
				catch (System.NotSupportedException e)
				{
					throw OMErrors.OMcreate(6, (object) this, "OMrename");
				}
				
				PRI_oIndex.OMrename(sName + INDEX_SUFFIX);
			}
		}
		
		/// <summary>
		/// Rebuilds the index by walking every record header from offset 0. Valid records get an
		/// index entry at their own record number, and invalid records are skipped. A truncated or
		/// malformed record aborts the rebuild with an error.
		/// </summary>
		public void OMrecreateIndex()
		{
			OMByteBuffer oHdr;
			long lSize;
			long lOffSet;
			long lCurSize;
			long lHdrSize;
			long lHdrNum;
			byte bHdrValid;
			byte[] ayHdr;
			long lRecSize;
			
			
			lock (this)
			{
				if (PRI_oData == null)
				{
					throw OMErrors.OMcreate(11, (object) this, "OMrecreateIndex");
				}
				
				switch (PRI_iType)
				{
					case 2: 
					case 3: 
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateIndex");
					}
				
				// clean up...
				
				if (PRI_oIndex != null)
				{
					// The old index is deleted first, so a failure part way leaves only the
					// entries written so far.
					PRI_oIndex.OMdelete();
				}
				
				
				// obtain temps...
				
				oHdr = new OMByteBuffer(HDR_LEN);
				PRI_oIndex = new OMStore(PRI_sDir, PRI_sName + INDEX_SUFFIX, PRI_iType, IX_LEN);
				
				// obtain the file length...
				
				try
				{
					lSize = PRI_oData.Length;
				}
				catch (System.IO.IOException ioe)
				{
					throw OMErrors.OMcreate(1001, (object) this, "OMrecreateIndex");
				}
				
				// initialize the temporaries...
				
				lOffSet = 0;
				lCurSize = lSize - lOffSet;
				
				ayHdr = oHdr.OMgetData();
				oHdr.OMsetCurLen(HDR_LEN);
				
				// position to beginning...
				
				try
				{
					PRI_oData.Seek(0, System.IO.SeekOrigin.Begin);
				}
				catch (System.IO.EndOfStreamException e)
				{
					throw OMErrors.OMcreate(1, (object) this, "OMrecreateIndex");
				}
				catch (System.IO.IOException ioe)
				{
					throw OMErrors.OMcreate(1001, (object) this, "OMrecreateIndex");
				}
				
				
				// iterate while the remainder of the file is at least larger
				// than an absolute invalid entry...
				
				while (lCurSize > 0)
				{
					// can't be smaller than header - shouldn't be possible...
					
					if (lCurSize < HDR_LEN)
					{
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateIndex");
					}
					
					// try to obtain the next header...
					
					try
					{
						PRI_oData.Read(oHdr.OMgetData(), 0, HDR_LEN);
					}
					catch (System.IO.EndOfStreamException e)
					{
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateIndex");
					}
					catch (System.IO.IOException ioe)
					{
						throw OMErrors.OMcreate(1001, (object) this, "OMrecreateIndex");
					}
					
					// process it...
					
					lHdrSize = OMMisc.OMconvertBytesToUInt(ayHdr, HDR_SIZE_OFF);
					lHdrNum = OMMisc.OMconvertBytesToUInt(ayHdr, HDR_NUM_OFF);
					bHdrValid = ayHdr[HDR_FLAG_OFF];
					
					// check for a valid record...
					
					lRecSize = HDR_LEN + lHdrSize + TRAILER_LEN;
					
					if (lRecSize > lCurSize)
					{
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateIndex");
					}
					
					// pick off the valid entries into the index...
					
					if (bHdrValid == VALID)
					{
						PRI_lIxOffSet = lOffSet;
						PRI_lIxSize = lHdrSize;
						PRI_bIxValid = VALID;
						
						// writeIndex pads nothing here. Entries are put directly at lHdrNum, so
						// gaps rely on OMStore's handling of sparse puts.
						writeIndex(lHdrNum);
					}
					else if (bHdrValid != INVALID)
					{
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateIndex");
					}
					
					// seek to the next record...
					
					try
					{
						PRI_oData.Seek((lOffSet + lRecSize), System.IO.SeekOrigin.Begin);
					}
					catch (System.IO.IOException ioe)
					{
						throw OMErrors.OMcreate(1001, (object) this, "OMrecreateIndex");
					}
					
					// set up for the next iteration...
					
					lOffSet += lRecSize;
					lCurSize = lSize - lOffSet;
				}
			}
		}
		
		/// <summary>
		/// Compacts the data file by copying only live records, in record-number order, into a
		/// fresh temporary store. The original is then deleted and the copy renamed into its place.
		/// On any failure the temporary store is removed and the original is left untouched, unless
		/// the failure happens after OMdelete.
		/// </summary>
		public void OMrecreateData()
		{
			OMMsgStore oTemp = null;
			OMMsgStoreEntry oEntry;
			string sTemp;
			int iTemp = 0;
			bool bExists = false;
			bool bSuccess = false;
			bool bError = false;
			OMException oError = null;
            
			// lock against other communication...
            
			lock (this)
			{
				if (PRI_oData == null)
				{
					throw OMErrors.OMcreate(11, (object) this, "OMrecreateData");
				}
				
				switch (PRI_iType)
				{
					case 2: 
					case 3: 
						break;
					
					
					default: 
						throw OMErrors.OMcreate(6, (object) this, "OMrecreateData");
					}
				
				// obtain a temp file name that does not already exist...
				
				try
				{
					while (!bExists)
					{
						// Candidate names are name_temporary0, name_temporary1 and so on. The
						// first one that opens empty is used, and non-empty leftovers are never
						// overwritten.
						sTemp = PRI_sName + TEMP_SUFFIX + iTemp;
						
						oTemp = new OMMsgStore(PRI_sDir, sTemp, PRI_iType, false);
						
						// check for empty store...
						
						if (oTemp.PRI_oData.Length == 0 && oTemp.PRI_oIndex.OMgetNumRecs() == 0)
						{
							bExists = true;
						}
						else
						{
							// close it down & go to next possible temp...
							
							oTemp.OMclose();
							
							iTemp++;
						}
					}
					
					// copy the contents to the temp store...
					
					for (oEntry = OMgetFirstRec(); oEntry != null; oEntry = OMgetNextRec())
					{
						// oEntry's buffer is the shared result buffer, so each record must be
						// written before the iterator advances.
						oTemp.OMputRec(oEntry.OMgetRecNum(), oEntry.OMgetBuf());
					}
					
					// remove this file, and insert the temp store...
					
					OMdelete();
					oTemp.OMrename(PRI_sName);
					
					// The temporary store's streams are adopted by this object, so bSuccess stops
					// the finally block from deleting them.
					PRI_oFile = oTemp.PRI_oFile;
					PRI_oData = oTemp.PRI_oData;
					PRI_oIndex = oTemp.PRI_oIndex;
					
					// the temp store now belongs to this one...
					
					bSuccess = true;
					
					// zero out the meters...
					
					OMresetMeters();
				}
				catch (OMException oe)
				{
					bError = true;
					oError = OMErrors.OMappend(oe, 1011, (object) this, "OMrecreateData");
				}
				catch (System.Exception oe)
				{
					bError = true;
					oError = OMErrors.OMcreate(1011, (object) this, "OMrecreateData");
				}
				finally
				{
					if (!bSuccess && oTemp != null)
					{
						try
						{
							oTemp.OMdelete();
							oTemp.OMclose();
						}
						catch (Exception e)
						{
						}
					}
					
					if (bError)
					{
						throw oError;
					}
				}
			}
		}
		
		public virtual string OMgetName()
		{
			return (PRI_sName);
		}
		
		public virtual int OMgetType()
		{
			return (PRI_iType);
		}
		
		/// <summary>
		/// The returned buffer is reused by the next OMgetRec, OMgetFirstRec or OMgetNextRec call
		/// on this store, so copy it if it must outlive that call. A missing or deleted record
		/// leaves it empty.
		/// </summary>
		public virtual OMByteBuffer OMgetRec(long lRec)
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetRec");
				}
			
			// continue working on the message...
			
			PRI_oResBuf.OMreset();
			
			getRec(lRec, PRI_oResBuf);
			
			return (PRI_oResBuf);
		}
		
		public virtual void OMgetRec(long lRec, OMByteBuffer oBuffer)
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetRec");
				}
			
			// parameter check...
			
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMgetRec");
			}
			
			// continue to get the message...
			
			getRec(lRec, oBuffer);
		}
		/// <summary>
		/// Write-only and read-write stores only. Storing an existing record number appends a new
		/// copy and invalidates the old one, so the file only grows until OMrecreateData runs.
		/// </summary>
		public virtual void OMputRec(long lRec, OMByteBuffer oBuffer)
		{
			switch (PRI_iType)
			{
				case 2: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMputRec");
				}
			
			// parameter check...
			
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMputRec");
			}
			
			// continue to put the message...
			
			putRec(lRec, oBuffer);
		}
		
		/// <summary>
		/// Returns false if the record is missing or already deleted. Otherwise both the index
		/// entry and the on-disk header are marked invalid, so an index rebuild also skips the
		/// record.
		/// </summary>
		public virtual bool OMdelRec(long lRec)
		{
			// check to see if open...
			
			if (PRI_oData == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMdelRec");
			}
			
			// is it a valid type...
			
			switch (PRI_iType)
			{
				case 2: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMdelRec");
				}
			
			// is the request valid...
			
			if (lRec < 0)
			{
				throw OMErrors.OMcreate(6, (object) this, "OMdelRec");
			}
			
			// read the index to establish that this is a valid entry...
			
			if (!readIndex(lRec))
			{
				return (false);
			}
			
			// delete by invalidating the index...
			
			PRI_bIxValid = INVALID;
			writeIndex(lRec);
			
			// write the data to reflect the new information...
			
			PRI_lHdrSize = PRI_lIxSize;
			PRI_lHdrNum = lRec;
			PRI_bHdrValid = INVALID;
			writeHdr(PRI_lIxOffSet);
			
			// increment the delete count in meters...
			
			PRI_oMeters.OMincDeletions();
			
			return (true);
		}
		
		/// <summary>
		/// Restarts the shared cursor. Iteration state is per store, not per caller, so interleaved
		/// walks interfere with each other.
		/// </summary>
		public virtual OMMsgStoreEntry OMgetFirstRec()
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetFirstRec");
				}
			
			// proceed to locate the first record...
			
			PRI_oResBuf.OMreset();
			
			PRI_lCurRec = PRE_INDEX;
			if (getNextRec(PRI_oResBuf))
			{
				return (new OMMsgStoreEntry(PRI_oResBuf, PRI_lCurRec));
			}
			
			return (null);
		}
		
		public virtual long OMgetFirstRec(OMByteBuffer oBuffer)
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetFirstRec");
				}
			
			// parameter check...
			
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMgetFirstRec");
			}
			
			// proceed to locate the first record...
			
			PRI_lCurRec = PRE_INDEX;
			if (getNextRec(oBuffer))
			{
				return (PRI_lCurRec);
			}
			
			return (NO_RECORD);
		}
		
		public virtual OMMsgStoreEntry OMgetNextRec()
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetNextRec");
				}
			
			// proceed to locate the next record...
			
			PRI_oResBuf.OMreset();
			
			if (getNextRec(PRI_oResBuf))
			{
				return (new OMMsgStoreEntry(PRI_oResBuf, PRI_lCurRec));
			}
			
			return (null);
		}
		
		public virtual long OMgetNextRec(OMByteBuffer oBuffer)
		{
			switch (PRI_iType)
			{
				case 1: 
				case 3: 
					break;
				
				
				default: 
					throw OMErrors.OMcreate(6, (object) this, "OMgetNextRec");
				}
			
			// parameter check...
			
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "OMgetNextRec");
			}
			
			// proceed to locate the next record...
			
			if (getNextRec(oBuffer))
			{
				return (PRI_lCurRec);
			}
			
			return (NO_RECORD);
		}
		
		public virtual OMMsgStoreMeters OMgetMeters()
		{
			return (PRI_oMeters);
		}
		
		public virtual void OMresetMeters()
		{
			PRI_oMeters.OMreset();
		}
		
		/// <summary>
		/// Returns false for a missing or deleted record without counting a fetch. The payload is
		/// copied out starting just after the header.
		/// </summary>
		protected internal virtual bool getRec(long lRec, OMByteBuffer oBuf)
		{
			// check to see if it is open...
			
			if (PRI_oData == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "getRec");
			}
			
			// is it a valid request...
			
			if (lRec < 0)
			{
				throw OMErrors.OMcreate(6, (object) this, "getRec");
			}
			
			// read the index...
			
			if (!readIndex(lRec))
			{
				return (false);
			}
			
			// get the data area...
			
			if (!readData(lRec))
			{
				return (false);
			}
			
			// place the contents into the returned buffer...
			
			oBuf.OMappend(PRI_ayData, (int) PRI_lIxSize, HDR_LEN);
			
			// mark the fetch meter...
			
			PRI_oMeters.OMincFetches();
			
			return (true);
		}
		
		/// <summary>
		/// Order matters: the old copy is invalidated and the new one appended before the index is
		/// updated. A crash in between leaves no valid entry rather than two.
		/// </summary>
		protected internal virtual void putRec(long lRec, OMByteBuffer oBuf)
		{
			// check to see if open...
			
			if (PRI_oData == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "putRec");
			}
			
			// mark the existing one invalid...
			
			if (readIndex(lRec))
			{
				PRI_lHdrSize = PRI_lIxSize;
				PRI_lHdrNum = lRec;
				PRI_bHdrValid = INVALID;
				writeHdr(PRI_lIxOffSet);
			}
			
			// place the new one...
			
			writeData(lRec, oBuf);
			
			// initialize the index work area...
			
			PRI_lIxSize = 0;
			PRI_lIxOffSet = 0;
			PRI_bIxValid = INVALID;
			
			// write fillers as needed...
			
			for (int i = (int) PRI_oIndex.OMgetNumRecs();i < (int) lRec; i++)
			{
				writeIndex(i);
			}
			
			// put the index entry...
			
			try
			{
				// The record was just appended at end of file, so its start is file length minus
				// its full span.
				PRI_lIxOffSet = PRI_oData.Length - HDR_LEN - TRAILER_LEN - oBuf.OMgetCurLen();
			}
			catch (System.IO.IOException ioe)
			{
				throw OMErrors.OMcreate(1001, (object) this, "putRec");
			}
			
			PRI_lIxSize = oBuf.OMgetCurLen();
			PRI_bIxValid = VALID;
			
			writeIndex(lRec);
			
			// increment the meter...
			
			PRI_oMeters.OMincStores();
		}
		
		/// <summary>
		/// Loads the index entry into the PRI_lIx* fields. Returns false when the slot is beyond
		/// the index (error 7) or marked invalid. An unknown flag or a negative offset or size
		/// is treated as corruption.
		/// </summary>
		protected internal virtual bool readIndex(long lRec)
		{
			OMByteBuffer oIxTemp;
			bool bGot = false;
			
			// conserve on garbage - reuse the index buffer rather than creating
			// a new one every time...
			
			oIxTemp = PRI_oIndexBuf;
			oIxTemp.OMreset();
			
			try
			{
				PRI_oIndex.OMgetRec(lRec, oIxTemp);
				bGot = true;
			}
			catch (OMException oe)
			{
				if (oe.OMgetLastError() == 7)
				{
					return (false);
				}
				else
				{
					throw oe;
				}
			}
			finally
			{
				if (bGot)
				{
					PRI_ayIx = oIxTemp.OMgetData();
					
					PRI_lIxOffSet = OMMisc.OMconvertBytesToUInt(PRI_ayIx, IX_OFFSET_OFF);
					PRI_lIxSize = OMMisc.OMconvertBytesToUInt(PRI_ayIx, IX_SIZE_OFF);
					PRI_bIxValid = PRI_ayIx[IX_FLAG_OFF];
				}
			}
			
			// check for a valid record...
			
			if (PRI_bIxValid == INVALID)
			{
				return (false);
			}
			else if (PRI_bIxValid != VALID)
			{
				throw OMErrors.OMcreate(6, (object) this, "readIndex");
			}
			
			// sanity check the index...
			
			if (PRI_lIxOffSet < 0 || PRI_lIxSize < 0)
			{
				throw OMErrors.OMcreate(6, (object) this, "readIndex");
			}
			
			return (true);
		}
		
		/// <summary>
		/// Reads header, payload and trailer at the offset from the last readIndex, which must have
		/// set PRI_lIxOffSet and PRI_lIxSize. A header whose number or size disagrees with the
		/// index is treated as corruption.
		/// </summary>
		protected internal virtual bool readData(long lRec)
		{
			OMByteBuffer oDtTemp;
			int iLen;
			
			
			iLen = HDR_LEN + (int) PRI_lIxSize + TRAILER_LEN;
			oDtTemp = PRI_oDataBuf;
			
			oDtTemp.OMreset();
			if (oDtTemp.OMgetPhysLen() < iLen)
			{
				oDtTemp.OMgrow(iLen);
			}
			
			// get the stuff...
			
			try
			{
				PRI_oData.Seek(PRI_lIxOffSet, System.IO.SeekOrigin.Begin);
				PRI_oData.Read(oDtTemp.OMgetData(), 0, iLen);
			}
			catch (System.IO.EndOfStreamException e)
			{
				return (false);
			}
			catch (System.IO.IOException ioe)
			{
				throw OMErrors.OMcreate(1001, (object) this, "readData");
			}
			
			// setup the pointers/limits...
			
			oDtTemp.OMsetCurLen(iLen);
			PRI_ayData = oDtTemp.OMgetData();
			
			// obtain individual fields...
			
			PRI_lHdrSize = OMMisc.OMconvertBytesToUInt(PRI_ayData, HDR_SIZE_OFF);
			PRI_lHdrNum = OMMisc.OMconvertBytesToUInt(PRI_ayData, HDR_NUM_OFF);
			PRI_bHdrValid = PRI_ayData[HDR_FLAG_OFF];
			
			// check for a valid record...
			
			if (PRI_bHdrValid == INVALID)
			{
				return (false);
			}
			else if (PRI_bHdrValid != VALID)
			{
				throw OMErrors.OMcreate(6, (object) this, "readData");
			}
			
			// check for consistency between the two...
			
			if (PRI_lHdrNum != lRec || PRI_lHdrSize != PRI_lIxSize)
			{
				throw OMErrors.OMcreate(6, (object) this, "readData");
			}
			
			return (true);
		}
		
		/// <summary>
		/// Serialises the current PRI_lIx* fields, so callers set all three before calling.
		/// </summary>
		protected internal virtual void writeIndex(long lRec)
		{
			// place in the correct fields...
			
			PRI_ayIx = PRI_oIndexBuf.OMgetData();
			
			OMMisc.OMconvertUIntToBytes(PRI_ayIx, IX_OFFSET_OFF, PRI_lIxOffSet);
			OMMisc.OMconvertUIntToBytes(PRI_ayIx, IX_SIZE_OFF, PRI_lIxSize);
			PRI_ayIx[IX_FLAG_OFF] = PRI_bIxValid;
			
			// put as much as needed...
			
			PRI_oIndexBuf.OMsetCurLen(IX_LEN);
			
			PRI_oIndex.OMputRec(lRec, PRI_oIndexBuf);
		}
		
		/// <summary>
		/// Overwrites only the 12-byte header in place. Payload and trailer stay, which keeps the
		/// record length and lets the index rebuild step over it.
		/// </summary>
		protected internal virtual void writeHdr(long lOffSet)
		{
			OMByteBuffer oBuf;
			
			
			oBuf = PRI_oHdrBuf;
			
			// place in the correct fields...
			
			PRI_ayHdr = oBuf.OMgetData();
			
			OMMisc.OMconvertUIntToBytes(PRI_ayHdr, HDR_SIZE_OFF, PRI_lHdrSize);
			OMMisc.OMconvertUIntToBytes(PRI_ayHdr, HDR_NUM_OFF, PRI_lHdrNum);
			PRI_ayHdr[HDR_FLAG_OFF] = PRI_bHdrValid;
			
			oBuf.OMsetCurLen(HDR_LEN);
			
			try
			{
				PRI_oData.Seek(lOffSet, System.IO.SeekOrigin.Begin);
				PRI_oData.Write(PRI_ayHdr, 0, HDR_LEN);
			}
			catch (System.IO.IOException ioe)
			{
				throw OMErrors.OMcreate(1001, (object) this, "writeHdr");
			}
		}
		
		protected internal virtual void writeData(long lRec, OMByteBuffer oBuf)
		{
			// conserve storage...
			// reuse the data buffer that we have on hand...
			// this is the only code dealing with the data buffer on the "write" (that which calls here
			// is externally metered) path...
			
			PRI_oDataBuf.OMreset();
			if (PRI_oDataBuf.OMgetPhysLen() < (HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN))
			{
				PRI_oDataBuf.OMgrow(HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN);
			}
			
			
			PRI_ayData = PRI_oDataBuf.OMgetData();
			
			OMMisc.OMconvertUIntToBytes(PRI_ayData, HDR_SIZE_OFF, oBuf.OMgetCurLen());
			OMMisc.OMconvertUIntToBytes(PRI_ayData, HDR_NUM_OFF, lRec);
			PRI_ayData[HDR_FLAG_OFF] = VALID;
			
			PRI_oDataBuf.OMsetCurLen(HDR_LEN);
			PRI_oDataBuf.OMappend(oBuf);
			// The trailer is filled with the constant TRAILER_SIZE_LEN, not the payload size.
			OMMisc.OMconvertUIntToBytes(PRI_ayData, PRI_oDataBuf.OMgetCurLen(), TRAILER_SIZE_LEN);
			
			PRI_oDataBuf.OMsetCurLen(HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN);
			
			try
			{
				PRI_oData.Seek(PRI_oData.Length, System.IO.SeekOrigin.Begin);
				PRI_oData.Write(PRI_ayData, 0, PRI_oDataBuf.OMgetCurLen());
			}
			catch (System.IO.IOException ioe)
			{
				throw OMErrors.OMcreate(1001, (object) this, "writeData");
			}
		}
		
		/// <summary>
		/// Advances the shared cursor past invalid slots. Returns false once it reaches the index
		/// count. A valid index entry whose data header is invalid is reported as error 7.
		/// </summary>
		protected internal virtual bool getNextRec(OMByteBuffer oBuf)
		{
			// check to see if it is open...
			
			if (PRI_oData == null)
			{
				throw OMErrors.OMcreate(11, (object) this, "getNextRec");
			}
			
			// increment and attempt to skip a record...
			
			while (PRI_lCurRec < PRI_oIndex.OMgetNumRecs() && !readIndex(++PRI_lCurRec)){}
			
			// see whether we are done...
			
			if (PRI_lCurRec == PRI_oIndex.OMgetNumRecs())
			{
				return (false);
			}
			
			// get the data area and enter the data into the request buffer...
			
			if (!readData(PRI_lCurRec))
			{
				throw OMErrors.OMcreate(7, (object) this, "getNextRec");
			}
			
			// place the contents into the returned buffer...
			
			oBuf.OMappend(PRI_ayData, (int) PRI_lIxSize, HDR_LEN);
			
			// mark the fetch meter...
			
			PRI_oMeters.OMincFetches();
			
			return (true);
		}
	}
}
