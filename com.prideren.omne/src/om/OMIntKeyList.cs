using System;
using System.Collections;
using System.Text;

namespace com.prideren.omne.om
{
	/// <summary>
	/// Groups items under integer keys. Each key hashes to a bucket in a fixed rack of collision
	/// arrays, and each key also owns one slot in a growing field array that is used for walking
	/// and listing keys. The class keeps one shared walk position, so only one item or key walk can
	/// be in progress per instance.
	/// </summary>
	public class OMIntKeyList : OMPrimal
	{
		private const int FLD_INCR = 24;
		private const int COLL_INCR = 4;
		private const int NO_FLD = -1;
		private const int NO_IDX = -1;
		/// <summary>
		/// Indexed by iKey % _iRackSize. A bucket is null until its first key arrives and then
		/// grows by COLL_INCR slots. Removed keys leave null holes in the bucket, which later adds
		/// reuse.
		/// </summary>
		private KeyList[][] _oKeyArr;
		/// <summary>
		/// Holds key + 1 for each live key, and 0 for a slot that was never used or has been freed,
		/// so the key 0 can still be stored. With 24 slots, key 5 placed in slot 0 stores 6 there.
		/// </summary>
		private int[] _iFldArr;
		/// <summary>
		/// A stack of freed field slots, with the top at _iFreeIndices - 1. addFldIdx pops slots
		/// from this stack before it takes fresh ones.
		/// </summary>
		private int[] _iFreeArr;
		private int _iFlds;
		private int _iFreeIndices;
		private int _iRackSize;
		/// <summary>
		/// Set as a side effect of findKey. addKey depends on these values, so no other findKey
		/// call may run between the two.
		/// </summary>
		private KeyList[] _oCurKeyArr;
		private int _iCurKeyIdx;
		/// <summary>
		/// Counts the untouched slots that remain at the tail of _iFldArr, starting at _iNewIdx.
		/// </summary>
		private int _iNewIndices;
		private int _iNewIdx;
		private bool _bKeyWalk;
		private bool _bObjWalk;
		private IEnumerator _oWalkIter;
		private int _iWalkKeyIdx;
		
		/// <summary>
		/// iSize is the bucket count and must be positive, because it is used as the modulus in
		/// every lookup.
		/// </summary>
		public OMIntKeyList(int iSize):base()
		{
			if (iSize <= 0)
			{
				throw OMErrors.OMcreate(6, this, "OMIntKeyList");
			}
			
			// array is a collection of collections
			_iRackSize = iSize;
			_oKeyArr = new KeyList[_iRackSize][];
			
			// array of fields
			_iFldArr = new int[FLD_INCR];
			
			// array for free field indices
			_iFreeArr = new int[0];
			
			_iFreeIndices = 0;
			_iNewIndices = FLD_INCR;
			// The walk index is not set here, unlike in OMreset, so it keeps its default value of
			// 0 until a walk starts.
			_iNewIdx = (int) (0);
		}
		
		public void OMadd(int iKey, object oItem)
                        //throws OMExceptionBadKey,  OMExceptionNullPointer
		{
			//check required field
			if (oItem == null)
			{
				throw OMErrors.OMcreate(11, this, "OMadd");
			}
			
			// findKey has to run first. It records the bucket that addKey will fill, and a null
			// result tells addKey whether to create the bucket or extend it.
			KeyList oKey;
			oKey = findKey(iKey);
			if (oKey == null)
			{
				oKey = addKey(iKey);
			}
			
			oKey.add(oItem);
		}
		
		public void OMaddAt(int iKey, object oItem, int iIdx)
                        //throws OMExceptionBadKey,  OMExceptionNullPointer,
                        //  OMExceptionArrayIndex
		{
			//check required field
			if (oItem == null)
			{
				throw OMErrors.OMcreate(11, this, "OMadd");
			}
			
			KeyList oKey;
			oKey = findKey(iKey);
			if (oKey == null)
			{
				oKey = addKey(iKey);
			}
			
			// Insert follows ArrayList rules, so iIdx may range from 0 to the current count. For a
			// key that was just created, only 0 is valid.
			oKey.addAt(oItem, iIdx);
		}
		
		public System.Object OMremove(int iKey, int iIdx)
                        //throws OMExceptionBadKey,  OMExceptionNullPointer,
                        //  OMExceptionArrayIndex
		{
			// not really null pointer, but whatever
			if (iIdx < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMremove");
			}
			
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return null;
			}
			
			// ArrayList throws when the index is at or past the count, so an index that is too
			// large is not turned into a null result here.
			System.Object oRemoved = oKey.remove(iIdx);
			
			// A key whose list becomes empty is dropped completely. That frees its field slot and
			// clears its bucket entry, so OMgetKeyCount counts only keys that still hold items.
			if (oKey.items() == 0)
			{
				// this trims our arrays
				removeKey(iKey, oKey);
			}
			
			return oRemoved;
		}
		
		/// <returns> Removed item, if found </returns>
		public System.Object OMremove(int iKey, System.Object oItem)
                        //throws OMExceptionBadKey,  OMExceptionNullPointer
		{
			//check required field
			if (oItem == null)
			{
				throw OMErrors.OMcreate(11, this, "OMremove");
			}
			
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return null;
			}
			
			System.Object oRemoved = oKey.remove(oItem);
			
			if (oKey.items() == 0)
			{
				// this trims our arrays
				removeKey(iKey, oKey);
			}
			
			return oRemoved;
		}
		
		public System.Object OMget(int iKey, int iIdx)
                        //throws OMExceptionNoSuchChild,  OMExceptionNullPointer,
                        //  OMExceptionArrayIndex
		{
			// not really null pointer, but whatever
			if (iIdx < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMget");
			}
			
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return null;
			}
			
			return oKey.get(iIdx);
		}
		
		/// <summary>
		/// Starts a walk over a single key's items in insertion order. If the key is absent this
		/// returns null without starting a walk, so a later call to OMgetNextKeyedItem will throw.
		/// </summary>
		public System.Object OMgetFirstKeyedItem(int iKey)
		{
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return null;
			}
			
			// The enumerator belongs to the live ArrayList. Adding or removing items under this
			// key during the walk makes the next MoveNext throw.
			_oWalkIter = oKey._oData.GetEnumerator();
			_bKeyWalk = true;
			return OMgetNextKeyedItem();
		}
		
		public System.Object OMgetNextKeyedItem()
		{
			if (!_bKeyWalk)
			{
				// Calling this with no walk in progress is an error. The end of a walk is
				// signalled by a null return, after which the walk state is cleared.
				throw OMErrors.OMcreate(11, this, "OMgetNextKeyedItem");
			}
			
			if (_oWalkIter.MoveNext())
			{
				return _oWalkIter.Current;
			}
			
			_oWalkIter = null;
			_bKeyWalk = false;
			return null;
		}
		
		/// <summary>
		/// Walks every item of every key in field-slot order, which is neither key order nor
		/// insertion order. Start with this method and continue with OMgetNextItem until it returns
		/// null.
		/// </summary>
		public System.Object OMgetFirstItem()
		{
			if (!firstKeyIdx())
			{
				return null;
			}
			
			_bObjWalk = true;
			
			// -1 because each field is 1 + idx
			return OMgetFirstKeyedItem(_iFldArr[_iWalkKeyIdx] - 1);
		}
		
		/// <summary>
		/// When one key runs out of items, the walk moves to the next live field slot. A null
		/// return means every key has been visited.
		/// </summary>
		public System.Object OMgetNextItem()
		{
			System.Object oCur = null;
			
			// check list for bogusness with field 0 x
			// fields are 1 + i
			if ((oCur = OMgetNextKeyedItem()) != null)
			{
				 return oCur;
			}
			
			 /* otherwise, try to go on to the next key */
			if (!nextKeyIdx())
			{
				_bObjWalk = false;
			}
			else
			{
				return OMgetFirstKeyedItem(_iFldArr[_iWalkKeyIdx] - 1);
			}
			
			return oCur;
		}
		
		public int OMgetCount(int iKey)
                        //throws OMExceptionBadKey
		{
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return 0;
			}
			else
			{
				return oKey.items();
			}
		}
		
		public System.Collections.IList OMgetKeyedList(int iKey)
                        //throws OMExceptionBadKey
		{
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return null;
			}
			else
			{
				return oKey.list();
			}
		}
		
		/// <returns> Int keys which map to data </returns>
		public int[] OMgetKeyList()
		{
			// The result array is sized to the live key count. The scan stops once that many keys
			// have been found, so the free tail of _iFldArr is not walked.
			int[] iKeyArr = new int[_iFlds];
			// Math.Max(Int32.MinValue, 0) evaluates to 0.
			int iCurField = (int) Math.Max(Int32.MinValue, 0);
			int iFldLen = (int) _iFldArr.Length;
			for (int i = (int) Math.Max(Int32.MinValue, 0); i < iFldLen; i++)
			{
				// field 0 is 1
				if (_iFldArr[i] - 1 != NO_FLD)
				{
					iKeyArr[iCurField] = _iFldArr[i] - 1;
					iCurField++;
					
					// sanity check
					if (iCurField == _iFlds)
					{
						break;
					}
				}
			}
			
			return (iKeyArr);
		}
		
		public void OMremoveKey(int iKey)
		{
			KeyList oKey = findKey(iKey);
			if (oKey == null)
			{
				return ;
			}
			
			// After Clear the count is always 0, so this always releases the key.
			oKey.clear();
			
			if (oKey.items() == 0)
			{
				// this trims our arrays
				removeKey(iKey, oKey);
			}
		}
		
		public int OMgetKeyCount()
		{
			return (_iFlds);
		}
		
		/// <summary>
		/// Drops all keys and items and all walk state. The rack size chosen at construction is
		/// kept.
		/// </summary>
		public void OMreset()
		{
			// array is a collection of collections
			_oKeyArr = new KeyList[_iRackSize][];
			
			// array of fields
			_iFldArr = new int[FLD_INCR];
			
			// array for free field indices
			_iFreeArr = new int[0];
			
			_iFreeIndices = 0;
			_iNewIndices = FLD_INCR;
			_iNewIdx = (int) (0);
			_iFlds = 0;
			_bKeyWalk = false;
			_bObjWalk = false;
			_oWalkIter = null;
			_iWalkKeyIdx = NO_IDX;
		}

        public void dump()
        {
                        StringBuilder sb = new StringBuilder();
                        dump(sb);
            Console.Out.WriteLine(sb.ToString());
        }
		public void dump(StringBuilder oBuf)
		{
			// The GetHashCode value only tells instances apart in the output. It is not a stable
			// identifier.
			oBuf.Append(String.Format("\n<OMIntKeyList (v3 {0})>\n\n", this.GetHashCode()));
			
			oBuf.Append(String.Format("    Rack size : {0,12}\n", this._iRackSize));
			oBuf.Append(String.Format("Fields in use : {0,12}\n", this._iFlds));
			oBuf.Append(String.Format("  Free fields : {0,12}\n", this._iFreeIndices));
			oBuf.Append(String.Format("  New indices : {0,12}\n", this._iNewIndices));
			oBuf.Append(String.Format("    New index : {0,12}\n\n", this._iNewIdx));
			
			KeyList[] oClct;
			int iClctLen;
			int iFldCount;
			int iFld;
			
			
			// show keys
			for (int iKey = 0; iKey < _iRackSize; iKey++)
			{
				iClctLen = 0;
				if ((oClct = _oKeyArr[iKey]) != null)
				{
					for (int i = 0; i < oClct.Length; i++)
					{
						if ((oClct[i] != null) && (oClct[i]._iFld != NO_FLD))
						{
							iClctLen++;
						}
					}
					
					oBuf.Append(String.Format("#{0,4} : {1,3} fields : [", iKey, iClctLen));
					for (int j = 0; j < oClct.Length; j++)
					{
						if ((oClct[j] != null) && (oClct[j]._iFld != NO_FLD))
						{
							oBuf.Append(String.Format("{0,5} ({1})", oClct[j]._iFld, oClct[j]._oData.Count));
							// iClctLen counts the non-null entries, but j indexes the whole
							// bucket, so a bucket with holes can end up with separators placed
							// unevenly.
							if (j < iClctLen - 1)
							{
								oBuf.Append(", ");
							}
						}
					}
					oBuf.Append("]\n");
				}
			}
			
			
			// show fields
			oBuf.Append("\n<Field data>\n\n");
			iFldCount = (int) _iFldArr.Length;
			for (int i = 0; i < iFldCount; i++)
			{
				// field 0 is 1
				if ((iFld = _iFldArr[i] - 1) != NO_FLD)
				{
					oBuf.Append(String.Format("{0,5} -> ({1,3}) : [", iFld, OMgetCount(iFld)));
					
					// show list at fields
					for (int j = 0; j < OMgetCount(iFld); j++)
					{
						oBuf.Append(String.Format("{0}", OMget(iFld, j)));
						if (j < OMgetCount(iFld) - 1)
						{
							oBuf.Append(", ");
						}
					}
					oBuf.Append("]\n");
				}
			}
			
			
			// show free fields array
			oBuf.Append("\n<Free fields> [");
			for (int i = 0; i < _iFreeIndices; i++)
			{
				oBuf.Append(String.Format("{0}", _iFreeArr[i]));
				if (i < _iFreeIndices - 1)
				{
					oBuf.Append(", ");
				}
			}
			oBuf.Append("]\n");
			
			// show fields in play array
			oBuf.Append("\n<Fields in play> [");
			for (int i = 0; i < _iFldArr.Length; i++)
			{
				oBuf.Append(String.Format("{0}", _iFldArr[i]));
				if (i < _iFldArr.Length - 1)
				{
					oBuf.Append(", ");
				}
			}
			oBuf.Append("]\n");
		}
		
		/// <summary>
		/// search the field array for the first non-empty index.
		/// leaves class level _iWalkKeyIdx set to first valid idx.
		/// </summary>
		private bool firstKeyIdx()
		{
			// start pre-walk
			_iWalkKeyIdx = NO_IDX;
			return nextKeyIdx();
		}
		/// <summary>
		/// search the field array for the next non-empty index.
		/// leaves class level _iWalkKeyIdx set to next valid idx.
		/// </summary>
		private bool nextKeyIdx()
		{
			_iWalkKeyIdx++;
			int iFldArrLen = (int) _iFldArr.Length;
			while (_iWalkKeyIdx < iFldArrLen)
			{
				// fields stored in field array as 1 + idx
				if (_iFldArr[_iWalkKeyIdx] - 1 != NO_FLD)
				{
					return true;
				}
				_iWalkKeyIdx++;
			}
			return false;
		}
		/// <summary>
		/// cleans up OMIntKeyList contents once the last remaining entry is deleted.
		/// handles removing entry from OMList's key index, and recording
		/// the field in our _iFreeArr free list.
		/// </summary>
		private void removeKey(int iKey, KeyList oKey)
		{
			KeyList[] oClct;
			int[] iFree;
			
			//store for sanity check
			int iIdx = oKey._iIdx;
			
			// A negative iKey gives a negative remainder here, so the array access throws an index
			// exception.
			int iKeyIdx = iKey % _iRackSize;
			oClct = _oKeyArr[iKeyIdx];
			int iClctLen = oClct.Length;
			
			for (int i = 0; i < iClctLen; i++)
			{
				if (oClct[i] == oKey)
				{
					oClct[i] = null;
					break;
				}
			}
			
			// field collections have trim logic, but this one ignores
			// 'empty' entries...  since some other indices might need
			// those values later, don't bother risking the data copying
			
			// free index array has trim logic
			if (_iFreeArr.Length == _iFreeIndices)
			{
				iFree = new int[_iFreeArr.Length + FLD_INCR];
				int iFreeLen = _iFreeArr.Length;
				for (int i = 0; i < iFreeLen; i++)
				{
					iFree[i] = _iFreeArr[i];
				}
				_iFreeArr = iFree;
			}
			
			// reset fld arr index to empty value
			_iFldArr[iIdx] = 0;
			// reset free fld idx to index of field in array
			_iFreeArr[_iFreeIndices] = iIdx;
			_iFreeIndices++;
			_iFlds--;
		}
		/// <summary>
		/// gets the key list
		/// leaves class level _iCurKeyIdx & _oCurKeyArr set to result
		/// </summary>
		/// <returns> list or keylist </returns>
		private KeyList findKey(int iKey)
		{
			// write out key and idx to class level, set up for a collation
			int iKeyIdx = iKey % _iRackSize;
			KeyList[] oClct;
			
			oClct = _oKeyArr[iKeyIdx];
			
			_oCurKeyArr = oClct;
			_iCurKeyIdx = iKeyIdx;
			
			// easy out if no key
			if (oClct == null)
			{
				return null;
			}
			
			// no list for key... try collison list
			int iClctLen = oClct.Length;
			
			for (int i = 0; i < iClctLen; i++)
			{
				// Several keys can share a bucket, for example keys 3 and 13 when the rack size is
				// 10. The stored key tells them apart.
				if ((oClct[i] != null) && (oClct[i]._iFld == iKey))
				{
					 return oClct[i];
				}
			}
			
			return null;
		}
		/// <summary>
		/// adds the key to the collection found by the preceding findKey
		/// call, which leaves the class level idx and list teed up.
		/// </summary>
		private KeyList addKey(int iKey)
		{
			if (_oCurKeyArr == null)
			{
				return addKeyFirst(iKey);
			}
			else
			{
				return addKeyColl(iKey);
			}
		}
		private KeyList addKeyColl(int iKey)
		{
			KeyList[] oOldArr = _oCurKeyArr;
			KeyList[] oNewArr;
			KeyList oKey = null;
			int iIdx;
			
			// find empty slot
			int iArrLen = oOldArr.Length;
			for (int i = 0; i < iArrLen; i++)
			{
				if (oOldArr[i] == null)
				{
					// Taking a field slot also increments _iFlds. Every path that creates a
					// KeyList goes through addFldIdx for this reason.
					iIdx = addFldIdx();
					_iFldArr[iIdx] = iKey + 1;
					
					//have key
					oKey = new KeyList(iKey, iIdx);
					oOldArr[i] = oKey;
					
					return oKey;
				}
			}
			
			// ok, no empty slots... also possible our array does not exist...
			int iOldArrLen;
			if (oOldArr == null)
			{
				iOldArrLen = 0;
			}
			else
			{
				iOldArrLen = oOldArr.Length;
			}
			
			oNewArr = new KeyList[iOldArrLen + COLL_INCR];
			
			for (int i = 0; i < iOldArrLen; i++)
			{
				oNewArr[i] = oOldArr[i];
			}
			
			// The enlarged bucket must be written back into the rack, because _oCurKeyArr still
			// refers to the old array.
			_oKeyArr[_iCurKeyIdx] = oNewArr;
			
			iIdx = addFldIdx();
			_iFldArr[iIdx] = iKey + 1;
			
			//have key
			oKey = new KeyList(iKey, iIdx);
			
			// first can go into new space
			oNewArr[iOldArrLen] = oKey;
			
			return oKey;
		}
		private KeyList addKeyFirst(int iKey)
		{
			KeyList[] oNewArr;
			
			KeyList oKey = null;
			int iIdx;
			
			// The first key in a bucket gets COLL_INCR slots, so three more colliding keys fit
			// before the bucket has to grow.
			oNewArr = new KeyList[COLL_INCR];
			
			// and collide
			_oKeyArr[_iCurKeyIdx] = oNewArr;
			
			iIdx = addFldIdx();
			_iFldArr[iIdx] = iKey + 1;
			
			//have key
			oKey = new KeyList(iKey, iIdx);
			oNewArr[0] = oKey;
			
			return oKey;
		}
		/// <summary>
		/// Returns a free slot in _iFldArr and counts one more live key. Slots come first from the
		/// free stack, then from the untouched tail, and only then by growing the array by
		/// FLD_INCR.
		/// </summary>
		private int addFldIdx()
		{
			int[] iNewFldArr;
			int iIdx, iNewFldLen;
			
			// first, check free list
			if (_iFreeIndices > 0)
			{
				iIdx = _iFreeArr[_iFreeIndices - 1];
				_iFreeIndices--;
				_iFlds++;
			}
			// next, see if we can take some more
			else if (_iNewIndices > 0)
			{
				iIdx = _iNewIdx;
				_iNewIdx++;
				_iNewIndices--;
				_iFlds++;
			}
			// make more room, then add
			else
			{
				iNewFldLen = _iFldArr.Length;
				iNewFldArr = new int[iNewFldLen + FLD_INCR];
				for (int i = 0; i < _iFldArr.Length; i++)
				{
					iNewFldArr[i] = _iFldArr[i];
				}
				_iFldArr = iNewFldArr;
				_iNewIndices = FLD_INCR;
				// note changed
				_iNewIdx = iNewFldLen;
				iIdx = _iNewIdx;
				_iNewIdx++;
				_iNewIndices--;
				_iFlds++;
			}
			
			return iIdx;
		}
	}
	
	
	/// <summary>
	/// stores key information for OMIntKeyList class. not a subclass
	/// of primal since they don't think sofactory should know about it.
	/// </summary>
	internal class KeyList
	{
		
		internal int _iFld; //field
		internal int _iIdx; //index in field storage
		internal System.Collections.IList _oData; //actual ctnr for data
		
		internal KeyList(int iFld, int iIdx)
		{
			_iFld = iFld;
			_iIdx = iIdx;
			
			// since key lists will not change,
			// we can implement as ArrayList
			_oData = new System.Collections.ArrayList(1);
		}
		
		internal void add(System.Object oObj)
		{
			_oData.Add(oObj);
		}
		
		internal void addAt(System.Object oItem, int iIdx)
                        //throws OMExceptionArrayIndex
		{
			_oData.Insert(iIdx, oItem);
		}
		
		internal System.Object get(int iIdx)
                        //throws OMExceptionArrayIndex
		{
			return _oData[iIdx];
		}
		
		internal int items()
		{
			return _oData.Count;
		}
		
		/// <returns> removed item </returns>
		internal System.Object remove(int iIdx)
                        //throws OMExceptionArrayIndex
		{
			System.Object oRemoved = _oData[iIdx];
			_oData.RemoveAt(iIdx);
			return oRemoved;
		}
		
		/// <returns> Removed item </returns>
		internal System.Object remove(System.Object oObj)
		{
			System.Object oRemoved;
			// Returns the object that was passed in only when the list holds an Equals match.
			// Remove takes out only the first match.
			if (this._oData.Contains(oObj))
			{
				oRemoved = oObj;
			}
			else
			{
				oRemoved = null;
			}
			this._oData.Remove(oObj);
			
			return oRemoved;
		}
		
		internal System.Collections.IList list()
		{
			return this._oData;
		}
		
		internal void clear()
		{
			this._oData.Clear();
		}
	}
}
