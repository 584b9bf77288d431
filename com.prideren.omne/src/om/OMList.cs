/*
 * Multimap from keys to ordered lists of items, with running counts of keys and items and
 * cursor-style iteration. Each key maps to an ArrayList that is created on the first add and
 * removed as soon as it becomes empty, so a stored key always has at least one item. PRO_lNumKeys
 * and PRO_lNumItems are kept in step by each add and remove rather than recounted. Iteration state
 * lives in the instance: a First call sets up the enumerators and the matching Next calls advance
 * them. As a result only one traversal per instance can run at a time, and keyed and full
 * traversals share the item cursor. Only OMgetFirstItem takes a lock.
 */
using System;
using System.Collections;
using System.Threading;

namespace com.prideren.omne.om
{
    public class OMList : OMPrimal
    {
        /// <summary>
        /// Number of keys that have a nonempty list.
        /// </summary>
        protected internal long PRO_lNumKeys;
        /// <summary>
        /// Total number of items across all lists.
        /// </summary>
        protected internal long PRO_lNumItems;
        protected internal Hashtable PRO_oBackbone;
        protected internal IEnumerator PRO_oKeysList;
        /// <summary>
        /// Item cursor shared by keyed and full traversals.
        /// </summary>
        protected internal IEnumerator PRO_oItemsList;
        /// <summary>
        /// List of the key currently being walked by the full traversal.
        /// </summary>
        protected internal IList PRO_oCurKey;

        public OMList()
        {
            initOMList(0);
        }

        public OMList(int iInitialSize)
        {
            initOMList(iInitialSize);
        }

        public virtual void OMadd(object oKey, object oItem)
        {
            if (oKey == null || oItem == null)
                throw OMErrors.OMcreate(11, (object)this, "OMadd");
            IList itemList;
            // A missing key yields null from the Hashtable indexer, which marks the key as new.
            if (this.PRO_oBackbone[oKey] == null)
            {
                itemList = (IList)new ArrayList();
                itemList.Add(oItem);
                this.PRO_oBackbone[oKey] = (object)itemList;
                ++this.PRO_lNumKeys;
            }
            else
            {
                itemList = (ArrayList)this.PRO_oBackbone[oKey];
                itemList.Add(oItem);
            }
            ++this.PRO_lNumItems;
        }

        /// <summary>
        /// A new key ignores iIndex and starts its list with the item. For an existing key the item
        /// is inserted at iIndex, which ArrayList accepts from 0 up to the current count.
        /// </summary>
        public virtual void OMaddAt(object oKey, object oItem, int iIndex)
        {
            if (oKey == null || oItem == null)
                throw OMErrors.OMcreate(11, (object)this, "OMaddAt");
            IList itemList;
            if (this.PRO_oBackbone[oKey] == null)
            {
                itemList = (IList)new ArrayList();
                itemList.Add(oItem);
                this.PRO_oBackbone[oKey] = (object)itemList;
                ++this.PRO_lNumKeys;
            }
            else
            {
                itemList = (ArrayList)this.PRO_oBackbone[oKey];
                itemList.Insert(iIndex, oItem);
            }
            ++this.PRO_lNumItems;
        }

        public virtual object OMremove(object oKey, int iIndex)
        {
            object item = (object)null;
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMremove");
            if (iIndex < 0)
                throw OMErrors.OMcreate(6, (object)this, "OMremove");
            ArrayList itemList1 = (ArrayList)this.PRO_oBackbone[oKey];
            IList itemList2 = (IList)itemList1;
            if (itemList1 != null)
            {
                // An out-of-range index throws code 6: with 3 items, index 3 gives 3 < 4 and
                // fails, while index 2 removes the last item.
                if (itemList2.Count < iIndex + 1)
                    throw OMErrors.OMcreate(6, (object)this, "OMremove");
                item = itemList2[iIndex];
                itemList2.RemoveAt(iIndex);
                // Dropping the emptied list keeps the rule that every stored key has items.
                if (itemList2.Count == 0)
                {
                    this.PRO_oBackbone.Remove(oKey);
                    --this.PRO_lNumKeys;
                }
                --this.PRO_lNumItems;
            }
            // An unknown key returns null without error.
            return item;
        }

        public object OMremove(object oKey, object oVal)
        {
            object obj = (object)null;
            if (oKey == null || oVal == null)
                throw OMErrors.OMcreate(11, (object)this, "OMremove");
            IList list;
            if ((list = (IList)this.PRO_oBackbone[oKey]) != null)
            {
                // IndexOf finds the first equal item, so each call removes only one occurrence.
                int index = list.IndexOf(oVal);
                if (index >= 0)
                {
                    obj = list[index];
                    list.RemoveAt(index);
                    if (list.Count == 0)
                    {
                        this.PRO_oBackbone.Remove(oKey);
                        --this.PRO_lNumKeys;
                    }
                    --this.PRO_lNumItems;
                }
            }
            return obj;
        }

        public virtual object OMget(object oKey, int iIndex)
        {
            object item = (object)null;
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMget");
            if (iIndex < 0)
                throw OMErrors.OMcreate(6, (object)this, "OMget");
            ArrayList itemList1 = (ArrayList)this.PRO_oBackbone[oKey];
            IList itemList2 = (IList)itemList1;
            if (itemList1 != null)
            {
                // Unlike OMremove, an index past the end returns null instead of throwing.
                if (itemList2.Count < iIndex + 1)
                    return (object)null;
                item = itemList2[iIndex];
            }
            return item;
        }

        public virtual object OMgetFirstKeyedItem(object oKey)
        {
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetFirstKeyedItem");
            ArrayList itemList1 = (ArrayList)this.PRO_oBackbone[oKey];
            IList itemList2 = (IList)itemList1;
            if (itemList1 != null)
                this.PRO_oItemsList = itemList2.GetEnumerator();
            else
                return (object)null;
            return this.OMgetNextKeyedItem();
        }

        public virtual object OMgetNextKeyedItem()
        {
            if (this.PRO_oItemsList == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetNextKeyedItem");
            if (this.PRO_oItemsList.MoveNext())
                return this.PRO_oItemsList.Current;
            // Clearing the cursor means a further call throws code 11 until a new traversal
            // starts.
            this.PRO_oItemsList = (IEnumerator)null;
            return (object)null;
        }

        public virtual object OMgetFirstItem()
        {
            // Only the creation of the first enumerator is locked; later steps in OMgetNextItem
            // are not. Changing the table, or the list being walked, during a traversal makes
            // MoveNext throw InvalidOperationException.
            object syncRoot = this.PRO_oBackbone.SyncRoot;
            Monitor.Enter(syncRoot);
            try
            {
                this.PRO_oKeysList = this.PRO_oBackbone.Values.GetEnumerator();
                if (this.PRO_oKeysList.MoveNext())
                {
                    this.PRO_oCurKey = (IList)this.PRO_oKeysList.Current;
                    this.PRO_oItemsList = this.PRO_oCurKey.GetEnumerator();
                }
                else
                    return (object)null;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
            return this.OMgetNextItem();
        }

        public virtual object OMgetNextItem()
        {
            // Both cursors are required, so calling this without an active full traversal throws
            // code 11.
            if (this.PRO_oKeysList == null || this.PRO_oItemsList == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetNextItem");
            if (this.PRO_oItemsList.MoveNext())
                return this.PRO_oItemsList.Current;
            // Moves on to the next key's list whenever the current one is exhausted, and skips any
            // list that yields nothing.
            while (this.PRO_oKeysList.MoveNext())
            {
                this.PRO_oCurKey = (IList)this.PRO_oKeysList.Current;
                this.PRO_oItemsList = this.PRO_oCurKey.GetEnumerator();
                if (this.PRO_oItemsList.MoveNext())
                    return this.PRO_oItemsList.Current;
            }
            // At the end of the data both cursors are cleared and null is returned. Because null
            // items are never stored, null reliably marks completion.
            this.PRO_oKeysList = (IEnumerator)null;
            this.PRO_oItemsList = (IEnumerator)null;
            return (object)null;
        }

        public virtual int OMgetCount(object oKey)
        {
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetCount");
            ArrayList itemList1 = (ArrayList)this.PRO_oBackbone[oKey];
            IList itemList2 = (IList)itemList1;
            if (itemList1 != null)
                return itemList2.Count;
            // An unknown key counts as zero.
            return 0;
        }

        public virtual ArrayList OMgetKeyedList(object oKey)
        {
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetKeyedList");
            // Returns the live internal list, not a copy, so changes made through it are not
            // reflected in the key and item counts.
            return (ArrayList)this.PRO_oBackbone[oKey];
        }

        public ArrayList OMgetKeyList()
        {
            // Collects the keys in hashtable order, which is unspecified.
            ArrayList list = new ArrayList();
            IDictionaryEnumerator enumerator1 = this.PRO_oBackbone.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                IDictionaryEnumerator enumerator2 = enumerator1;
                list.Add(enumerator2.Entry.Key);
            }
            return list;
        }

        public virtual void OMremoveKey(object oKey)
        {
            if (oKey == null)
                throw OMErrors.OMcreate(11, (object)this, "OMremoveKey");
            ArrayList itemList1 = (ArrayList)this.PRO_oBackbone[oKey];
            IList itemList2 = (IList)itemList1;
            if (itemList1 == null)
                throw OMErrors.OMcreate(7, (object)this, "OMremoveKey");
            // Subtracts the whole list size before dropping the key; a key with 4 items lowers the
            // total by 4 and the key count by 1.
            this.PRO_lNumItems -= (long)itemList2.Count;
            this.PRO_oBackbone.Remove(oKey);
            --this.PRO_lNumKeys;
        }

        public virtual int OMgetKeyCount()
        {
            // The counters are longs, narrowed to int on return.
            return (int)this.PRO_lNumKeys;
        }

        public virtual int OMgetTotalCount()
        {
            return (int)this.PRO_lNumItems;
        }

        public virtual void OMreset()
        {
            this.PRO_oBackbone.Clear();
            this.PRO_lNumKeys = 0L;
            this.PRO_lNumItems = 0L;
        }

        protected internal virtual void initOMList(int iInitialSize)
        {
            // A negative size throws code 6; zero uses the default Hashtable capacity.
            if (iInitialSize < 0)
                throw OMErrors.OMcreate(6, (object)this, "initOMList");
            if (iInitialSize == 0)
                this.PRO_oBackbone = new Hashtable();
            else
                this.PRO_oBackbone = new Hashtable(iInitialSize);
            this.PRO_lNumKeys = 0L;
            this.PRO_lNumItems = 0L;
        }
    }
}
