namespace com.prideren.omne.om
{
	using System;


	 /// <summary>
	 /// <code>OMStore</code> is a class that gives various applications access to a persistent store
	 /// composed of fixed length byte arrays.  Currently these stores are just files that
	 /// can be accessed in three modes: read-only, read-write, and create-read-write, which
	 /// means that the file is created initially and then acts like it is read-write.
	 /// 
	 /// <code>OMStores</code> need to have their record lengths specified on creation, so that
	 /// all other reading and writing of records will be done so that no record crosses
	 /// the boundary between storage units.  This is still an abstract mapping, as no
	 /// underlying structure of the file is known to this object.
	 /// 
	 /// There is no state preservation on these streams automatically, so the calling application
	 /// needs to decide what sort of data should be contained in the store.
	 /// </summary>
	public class OMStore : OMPrimal
	{

	/// <summary>
	/// Access modes stored in PRI_iType. RANDOM_READ opens the file read-only, while RANDOM_RDWR
	/// and RANDOM_CREAT both open it read-write with OpenOrCreate, so an absent file is created in
	/// every mode.
	/// </summary>
	private const int RANDOM_READ = 1;
	private const int RANDOM_RDWR = 2;
	private const int RANDOM_CREAT = 3;

	/// <summary>
	/// Error codes passed to OMErrors.OMcreate, which builds the exception that each failing path
	/// throws.
	/// </summary>
	private const int ERR_BADPARAM = 6;
	private const int ERR_NOTFOUND = 7;
	private const int ERR_OVERWRITE = 8;
	private const int ERR_NULL = 11;
	private const int ERR_IO = 1001;
	private const int ERR_SECURITY = 1003;

	private int PRI_iType;
		 // A useful description of the Store
	private int PRI_iRecLen;
		 // The length of the records on this store
	private long PRI_lNumRecs;
		 // The number of records in this store
	private System.IO.FileInfo PRI_oFile;
		 // Our file we are keeping records in
	private System.IO.FileStream PRI_oRAFile;
		 // Our randomly accessible file to do our manipulations
	private OMByteBuffer PRI_oBuffer;
		 // Our local buffer for storing our data to/from the newRAFile

	private OMStoreMeters PRI_oMeters;
		 // Various meters for our stores

	 /// <summary>
	 /// Create a <code>OMStore</code> with a specified record length and a file specified by the filename.
	 /// </summary>
	 /// <param name="sFile">The file representing all records</param>
	 /// <param name="iRecLen">The length of a single record.  This is VERY important for operation</param>
	 /// <exception cref="OMBadParameter">If parameters are inconsistent</exception>
	 /// <exception cref="OMNotFoundException">If the file name is not found, strict rules are applied</exception>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMSecurityException">If security limitations were violated in the file operation</exception>
	public OMStore(string sFile, int iRecLen) : this(null, sFile, RANDOM_CREAT, iRecLen)
	{
	}

	 /// <summary>
	 /// Create a <code>OMStore</code> with a specified record length and a file specified by the directory and
	 /// filename.
	 /// </summary>
	 /// <param name="sDir">The directory of the file</param>
	 /// <param name="sFile">The file representing all records</param>
	 /// <param name="iType">The integer type of access for this OMStore.  Valid choices are 1, 2 and 3</param>
	 /// <param name="iRecLen">The length of a single record.  This is VERY important for operation</param>
	 /// <exception cref="OMBadParameter">If parameters are inconsistent</exception>
	 /// <exception cref="OMNotFoundException">If the file name is not found, strict rules are applied</exception>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMSecurityException">If security limitations were violated in the file operation</exception>
	public OMStore(string sDir, string sFile, int iType, int iRecLen)
	{
		// A null or empty file name is rejected before any file object is built.
		if (sFile == null || sFile.Length == 0)
		{
			throw OMErrors.OMcreate(ERR_NULL, this, "OMStore");
		}
		// A zero or negative record length would make the modulo and division below fail or give
		// no sense, so it is refused here.
		if (iRecLen <= 0)
		{
			throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMStore");
		}
		// With no directory given, the file name is taken as it stands, so a relative name
		// resolves against the current directory.
		if (sDir != null && sDir.Length > 0)
		{
			PRI_oFile = new System.IO.FileInfo(sDir + System.IO.Path.DirectorySeparatorChar + sFile);
		}
		else
		{
			PRI_oFile = new System.IO.FileInfo(sFile);
		}
		try
		{
			// The mode is checked inside the try, so an unknown type is thrown before any stream
			// is opened.
			switch (iType)
			{
			case RANDOM_READ:
				PRI_oRAFile = new System.IO.FileStream(PRI_oFile.FullName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
				break;
			case RANDOM_RDWR:
			case RANDOM_CREAT:
				PRI_oRAFile = new System.IO.FileStream(PRI_oFile.FullName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
				break;
			default:
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMStore");
			}
		}
		catch (System.ArgumentException)
		{
			throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMStore");
		}
		catch (System.IO.FileNotFoundException)
		{
			throw OMErrors.OMcreate(ERR_NULL, this, "OMStore");
		}
		catch (System.Security.SecurityException)
		{
			throw OMErrors.OMcreate(ERR_SECURITY, this, "OMStore");
		}
		long lFileLength;
		try
		{
			lFileLength = PRI_oRAFile.Length;
		}
		catch (System.IO.IOException)
		{
			throw OMErrors.OMcreate(ERR_IO, this, "OMStore");
		}
		// The file must hold a whole number of records. For example, 100 bytes with iRecLen 30
		// leaves 10 over and is refused, while 90 bytes gives 3 records.
		if (lFileLength % iRecLen != 0)
		{
			throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMStore");
		}
		// Fields are set only after every check passes. A throw before this point leaves the
		// opened stream unclosed and the object unusable.
		PRI_oBuffer = new OMByteBuffer(iRecLen);
		PRI_oMeters = new OMStoreMeters();
		PRI_iType = iType;
		PRI_iRecLen = iRecLen;
		// Record count is derived from the file size: 120 bytes at 40 per record gives 3.
		PRI_lNumRecs = lFileLength / iRecLen;
	}

	 /// <summary>
	 /// Reset an existing store.  This is a destructive action, and it is virtual because
	 /// a subclass may have extra steps that need to be taken in a reset action.  Usually
	 /// this involves doing an <code>OMdelete()</code>, and then creating a new file with the
	 /// same name as the one that was deleted.  The only thing this does NOT support is
	 /// changing the name or other parameters to <code>OMreset()</code>.  They stay the same
	 /// on reset.
	 /// </summary>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMSecurityException">If security limitations were violated in the file operation</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> is read-only</exception>

	public virtual void OMreset()
	{
	// Every public operation locks on the instance, so reads, writes and file swaps on one store
	// are serialized.
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			// Only writable modes may reset. Read-only stores throw before anything is touched.
			int iType = PRI_iType;
			if ((iType != RANDOM_RDWR) && (iType != RANDOM_CREAT))
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMreset");
			}
			// Directory and name are saved before OMdelete, because the same path is rebuilt once
			// the file has been removed.
			string sDirName = PRI_oFile.DirectoryName;
			string sName = PRI_oFile.Name;
			// OMdelete takes the same lock again; Monitor is re-entrant, so this does not block.
			OMdelete();
			PRI_oFile = new System.IO.FileInfo(sDirName + System.IO.Path.DirectorySeparatorChar + sName);
			try
			{
				PRI_oRAFile = new System.IO.FileStream(PRI_oFile.FullName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
			}
			catch (System.ArgumentException)
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMreset");
			}
			catch (System.IO.FileNotFoundException)
			{
				throw OMErrors.OMcreate(ERR_NULL, this, "OMreset");
			}
			catch (System.Security.SecurityException)
			{
				throw OMErrors.OMcreate(ERR_SECURITY, this, "OMreset");
			}
			// The new file is empty, so the count drops to zero, and the meters restart with it.
			PRI_lNumRecs = 0;
			PRI_oMeters.OMreset();
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method deletes the file connected to a RAFile, and closes it.
	 /// Only writable access modes can delete the file.
	 /// </summary>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMSecurityException">If security limitations were violated in the file operation</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> is read-only</exception>

	public virtual void OMdelete()
	{
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			int iType = PRI_iType;
			if ((iType != RANDOM_RDWR) && (iType != RANDOM_CREAT))
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMdelete");
			}
			// A store already closed has a null stream; deletion still goes ahead on the path.
			if (PRI_oRAFile != null)
			{
				try
				{
					PRI_oRAFile.Close();
				}
				catch (System.IO.IOException)
				{
					throw OMErrors.OMcreate(ERR_IO, this, "OMdelete");
				}
			}
			try {

				// Deleting is skipped when no file is present, so deleting twice does not fail.
				if(System.IO.File.Exists(PRI_oFile.FullName)) { System.IO.File.Delete(PRI_oFile.FullName); }
			}
			catch (System.Security.SecurityException )
			{
				 throw OMErrors.OMcreate(ERR_SECURITY, this, "OMdelete");
			}
			// After deletion the stream is null, so getRec and putRec throw ERR_NULL until OMreset
			// reopens it.
			PRI_oRAFile = null;
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method changes the name of the underlying store, moving the file
	 /// within its directory and reopening it.
	 /// </summary>
	 /// <param name="sName">The new name of the file relative to the current directory</param>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMSecurityException">If security limitations were violated in the file operation</exception>
	 /// <exception cref="OMBadParameter">If the name was null, or null length</exception>
	 /// <exception cref="OMExistsException">If the name already exists as something else in the filesystem</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> is read-only</exception>
	public virtual void OMrename(string sName)
	{
		string sDirName;
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			int iType = PRI_iType;
			if ((iType != RANDOM_RDWR) && (iType != RANDOM_CREAT))
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMrename");
			}
			// Need to know if filename specified is copacetic
			if (sName == null || sName.Length == 0)
			{
				throw OMErrors.OMcreate(ERR_NULL, this, "OMrename");
			}
			try
			{
				// This existence check tests sName against the store's own directory, the same
				// place the move target below is built from.
				if (System.IO.File.Exists(PRI_oFile.DirectoryName + System.IO.Path.DirectorySeparatorChar + sName))
				{
					throw OMErrors.OMcreate(ERR_OVERWRITE, this, "OMrename");
				}
				// The new name is always placed beside the current file; only the name changes,
				// not the directory.
				sDirName = PRI_oFile.DirectoryName + System.IO.Path.DirectorySeparatorChar + sName;
				// The stream must be closed before File.Move, since an open handle blocks moving
				// the file.
				PRI_oRAFile.Close();
				PRI_oRAFile = null;
				try
				{
					System.IO.File.Move(PRI_oFile.FullName, sDirName);
					PRI_oFile = new System.IO.FileInfo(sDirName);
				}
				finally
				{
					// The file is reopened read-write whatever it held before; record length and count
					// are kept as they were.
					PRI_oRAFile = new System.IO.FileStream(PRI_oFile.FullName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
				}
			}
			catch (System.Security.SecurityException)
			{
				throw OMErrors.OMcreate(ERR_SECURITY, this, "OMrename");
			}
			catch (System.IO.IOException )
			{
				throw OMErrors.OMcreate(ERR_IO, this, "OMrename");
			}
			catch (System.UnauthorizedAccessException )
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMrename");
			}
			catch (NotSupportedException)
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMrename");
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method closes off an underlying store in the unlikely event that it is no longer needed
	 /// or that its resources are necessary for other purposes.  All access to the store becomes impossible.
	 /// </summary>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>

	public virtual void OMclose()
	{
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			// Closing twice is allowed: the second call sees a null stream and only clears the
			// field.
			if (PRI_oRAFile != null)
			{
				try
				{
					PRI_oRAFile.Close();
				}
				catch (System.IO.IOException)
				{
					throw OMErrors.OMcreate(ERR_IO, this, "OMclose");
				}
			}
			PRI_oRAFile = null;
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method will get the record lRec from the
	 /// store managed by this <code>OMStore</code> object and return it.
	 /// </summary>
	 /// <param name="lRec">The record number, zero-based</param>
	 /// <returns><code>OMByteBuffer</code> containing data</returns>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> type does not allow reads</exception>
	 /// <exception cref="OMNotFoundException">If the store has no file yet or lRec > lNumRecs</exception>
	 /// <exception cref="OMBadParameter">If lRec is less than zero</exception>

	public virtual OMByteBuffer OMgetRec(long lRec)
	{
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			// Every mode that opens the file for reading is listed here.
			switch (PRI_iType)
			{
			case RANDOM_READ:
			case RANDOM_RDWR:
			case RANDOM_CREAT:
				break;
			default:
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMgetRec");
			}
			// The shared internal buffer is emptied and refilled, so the returned object is
			// overwritten by the next call of this overload.
			PRI_oBuffer.OMreset();
			getRec(lRec, PRI_oBuffer);
			return PRI_oBuffer;
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method will get the record lRec from the
	 /// store managed by this <code>OMStore</code> object and append it to the buffer specified.
	 /// </summary>
	 /// <param name="lRec">the record number</param>
	 /// <param name="oBuffer"><code>OMByteBuffer</code> for data manipulation</param>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> type does not allow reads</exception>
	 /// <exception cref="OMNotFoundException">If the store has no file yet or lRec > lNumRecs</exception>
	 /// <exception cref="OMBadParameter">If lRec is less than zero</exception>
	 /// <exception cref="OMNullPointer">If the oBuffer passed in is null</exception>

	public virtual void OMgetRec(long lRec, OMByteBuffer oBuffer)
	{
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			switch (PRI_iType)
			{
			case RANDOM_READ:
			case RANDOM_RDWR:
			case RANDOM_CREAT:
				break;
			default:
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMgetRec");
			}
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(ERR_NULL, this, "OMgetRec");
			}
			// This overload appends after the caller's current contents instead of resetting the
			// buffer.
			getRec(lRec, oBuffer);
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// This method will put the record lRec into the
	 /// store managed by this <code>OMStore</code> object.  The OMByteBuffer passed in
	 /// must be the right length to contain each of the records in this store.
	 /// </summary>
	 /// <param name="lRec">The record number, zero-based, to put the data</param>
	 /// <param name="oBuffer">The data to put into the record.</param>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMBadType">If the <code>OMStore</code> is read-only</exception>
	 /// <exception cref="OMBadParameter">If lRec is less than zero, or length of oBuffer not right</exception>
	 /// <exception cref="OMNullPointer">If the oBuffer passed in is null</exception>

	public virtual void OMputRec(long lRec, OMByteBuffer oBuffer)
	{
	OMStore tmpThreadLock = this;
		System.Threading.Monitor.Enter(tmpThreadLock);
		try
		{
			int iType = PRI_iType;
			if ((iType != RANDOM_RDWR) && (iType != RANDOM_CREAT))
			{
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "OMputRec");
			}
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(ERR_NULL, this, "OMputRec");
			}
			putRec(lRec, oBuffer);
		}
		finally
		{
			System.Threading.Monitor.Exit(tmpThreadLock);
		}
	}

	 /// <summary>
	 /// Get the current record length for this store
	 /// </summary>
	 /// <returns>integer value length of records</returns>

	public virtual int OMgetRecLen()
	{
		return PRI_iRecLen;
	}

	 /// <summary>
	 /// Get the number of records currently in this store.
	 /// This will be zero for a new store that was created for random writes.
	 /// </summary>
	 /// <returns>long value number of records</returns>

	public virtual long OMgetNumRecs()
	{
		return PRI_lNumRecs;
	}

	 /// <summary>
	 /// Get the integer value type of this store as constructed.
	 /// </summary>
	 /// <returns>int value of type</returns>

	public virtual int OMgetType()
	{
		return PRI_iType;
	}

	 /// <summary>
	 /// Return the file name of the store we are managing.
	 /// </summary>
	 /// <returns>String value of file name</returns>

	public virtual string OMgetName()
	{
		return PRI_oFile.Name;
	}

	 /// <summary>
	 /// Return the meter object that contains the number of store and
	 /// fetch operations for this store.
	 /// </summary>
	 /// <returns><code>OMStoreMeters</code> object that is currently managed by this store</returns>

	public virtual OMStoreMeters OMgetMeters()
	{
		return PRI_oMeters;
	}

	 /// <summary>
	 /// Reset all internal meters.
	 /// </summary>

	public virtual void OMresetMeters()
	{
		PRI_oMeters.OMreset();
	}

	 /// <summary>
	 /// Get the data from a certain record and put it into the store buffer to be
	 /// returned to the calling object.
	 /// </summary>
	 /// <param name="lRec">the record number</param>
	 /// <param name="oBuffer">data manipulation buffer</param>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMNotFoundException">If the store has no file yet or lRec > lNumRecs</exception>
	 /// <exception cref="OMBadParameter">If lRec is less than zero</exception>

	protected internal virtual void getRec(long lRec, OMByteBuffer oBuffer)
	{
			   // Safety first - must have a file to get records
			   if (PRI_oRAFile == null)
			   {
				throw OMErrors.OMcreate(ERR_NULL, this, "getRec");
			   }

			   // Make sure we are in bounds and not attempting to get from negative area
			   if (lRec > (PRI_lNumRecs - 1))
			   {
				throw OMErrors.OMcreate(ERR_NOTFOUND, this, "getRec");
			    }
			   if (lRec < 0)
			   {
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "getRec");
			   }

			   // Guarantee the buffer has enough space, grow if needed.
			   int iCurLen = oBuffer.OMgetCurLen();
				// The buffer grows only when the space left after iCurLen is short of one record.
				if ((oBuffer.OMgetPhysLen() - iCurLen) < PRI_iRecLen)
				{
					oBuffer.OMgrow(PRI_iRecLen);
				}

		// Now go get the record itself, and put it into the buffer, maintain our lengths
			try
			{
			   // Byte offset is lRec times the record length: record 4 at 32 bytes starts at byte
			   // 128.
			   PRI_oRAFile.Seek((lRec * PRI_iRecLen), System.IO.SeekOrigin.Begin);
			   // Any short count returned by Read is not checked; the length below is still
			   // advanced by a full record.
			   PRI_oRAFile.Read(oBuffer.OMgetData(), iCurLen, PRI_iRecLen);
			}
			catch (System.IO.EndOfStreamException)
			{
				throw OMErrors.OMcreate(ERR_NOTFOUND, this, "getRec");
			}
			catch (System.IO.IOException )
			{
				throw OMErrors.OMcreate(ERR_IO, this, "getRec");
			}
					// The current length moves forward by one record, so repeated calls pack
					// records end to end.
					oBuffer.OMsetCurLen(iCurLen + PRI_iRecLen);
			   PRI_oMeters.OMincFetches();
	}

	 /// <summary>
	 /// Put the data from the store buffer into a specific record.
	 /// </summary>
	 /// <param name="lRec">The record number, zero-based, to put the data</param>
	 /// <param name="oBuffer">The data to put into the record.</param>
	 /// <exception cref="OMIOException">If the underlying file access methods had a problem</exception>
	 /// <exception cref="OMBadParameter">If lRec is less than zero, or length of oBuffer not right</exception>
	 /// <exception cref="OMNullPointer">If the store has no file</exception>

	protected internal virtual void putRec(long lRec, OMByteBuffer oBuffer)
	{
			   // Safety first - must have a file to put records
			   if (PRI_oRAFile == null)
			   {
				throw OMErrors.OMcreate(ERR_NULL, this, "putRec");
			   }

		// Make sure we are in bounds and not attempting to put into negative area
			   if (lRec < 0 || oBuffer.OMgetCurLen() != PRI_iRecLen)
			   {
				throw OMErrors.OMcreate(ERR_BADPARAM, this, "putRec");
			   }

			   // Go put the record itself, maintain our lengths
			try
			{

			   // Seeking beyond the end and writing there lengthens the file, so records may be
			   // written past the last one.
			   PRI_oRAFile.Seek((lRec * PRI_iRecLen), System.IO.SeekOrigin.Begin);
			   PRI_oRAFile.Write(oBuffer.OMgetData(), 0, PRI_iRecLen);
			}
			catch (System.IO.IOException)
			{
				throw OMErrors.OMcreate(ERR_IO, this, "putRec");
			}
			// The count grows only when writing beyond the last record. Writing record 9 into 3
			// records gives 10, and the skipped records fall inside the enlarged file.
			if (lRec > PRI_lNumRecs - 1)
			{
				PRI_lNumRecs = lRec + 1;
			}
			 PRI_oMeters.OMincStores();
	}

	 /// <summary>
	 /// An internal method that could be used in the future in cases where
	 /// we get an error that suggests our stream is wrong.
	 /// </summary>

	protected internal virtual void extinguish()
	{
		// Any failure on close is swallowed. The field is cleared only when Close succeeds.
		if (PRI_oRAFile != null)
		{
			try
			{
				PRI_oRAFile.Close();
				PRI_oRAFile = null;
			}
			catch (System.Exception)
			{
			}
		}
	}

	}

}
