using System;
using System.Collections;
using System.Text;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Objects filed under sets of key fields, found again by the set or by a message. A set
    /// matches a message when the message has every key field, with the key's data where the key
    /// has any (a key field without data matches any value). The order of a set's fields does not
    /// count.
    /// </summary>
    public class OMSubscriptions : OMPrimal
    {
        protected internal IDictionary PRO_oSubs = new Hashtable();
        protected internal IDictionary PRO_oKeys = new Hashtable();
        protected internal OMSubscriptionMeters PRO_oMeters = new OMSubscriptionMeters();

        public OMSubscriptions()
        {
        }

        public virtual void OMadd(OMField[] aoKeys, object oObj)
        {
            if (aoKeys == null || oObj == null)
            {
                throw OMErrors.OMcreate(11, this, "OMadd");
            }
            string sKey = key(aoKeys);

            lock (this)
            {
                if (PRO_oSubs.Contains(sKey))
                {
                    throw OMErrors.OMcreate(8, this, "OMadd");
                }
                PRO_oSubs[sKey] = oObj;
                PRO_oKeys[sKey] = aoKeys.Clone();
                PRO_oMeters.PRO_lAdditions++;
            }
        }

        public virtual object OMfind(OMField[] aoKeys)
        {
            if (aoKeys == null)
            {
                throw OMErrors.OMcreate(11, this, "OMfind");
            }
            lock (this)
            {
                return PRO_oSubs[key(aoKeys)];
            }
        }

        public virtual void OMremove(OMField[] aoKeys)
        {
            if (aoKeys == null)
            {
                throw OMErrors.OMcreate(11, this, "OMremove");
            }
            string sKey = key(aoKeys);

            lock (this)
            {
                if (!PRO_oSubs.Contains(sKey))
                {
                    throw OMErrors.OMcreate(7, this, "OMremove");
                }
                PRO_oSubs.Remove(sKey);
                PRO_oKeys.Remove(sKey);
                PRO_oMeters.PRO_lRemovals++;
            }
        }

        /// <summary>
        /// The objects of every set the message matches.
        /// </summary>
        public virtual IList OMmatch(OMNM oNm)
        {
            IList oFound = new ArrayList();

            lock (this)
            {
                foreach (DictionaryEntry oEntry in PRO_oKeys)
                {
                    if (matches((OMField[])oEntry.Value, oNm))
                    {
                        oFound.Add(PRO_oSubs[oEntry.Key]);
                    }
                }
                PRO_oMeters.PRO_lMatches++;
                if (oFound.Count > 0)
                {
                    PRO_oMeters.PRO_lGoodMatches++;
                }
                else
                {
                    PRO_oMeters.PRO_lBadMatches++;
                }
            }
            return oFound;
        }

        private static bool matches(OMField[] aoKeys, OMNM oNm)
        {
            for (int i = 0; i < aoKeys.Length; i++)
            {
                int iId = aoKeys[i].OMgetFieldId();
                int iCount = oNm.OMgetFieldCount(iId);
                bool bFound = iCount > 0 && aoKeys[i].OMgetCurLen() == 0;

                for (int j = 0; !bFound && j < iCount; j++)
                {
                    bFound = aoKeys[i].OMgetDataString().CompareTo(oNm.OMgetDataString(iId, j)) == 0;
                }
                if (!bFound)
                {
                    return false;
                }
            }
            return true;
        }

        private static string key(OMField[] aoKeys)
        {
            string[] asKeys = new string[aoKeys.Length];

            for (int i = 0; i < aoKeys.Length; i++)
            {
                string sData = aoKeys[i].OMgetDataString();
                asKeys[i] = aoKeys[i].OMgetFieldId() + ":" + sData.Length + ":" + sData;
            }
            Array.Sort(asKeys, StringComparer.Ordinal);
            return String.Join("|", asKeys);
        }

        public virtual OMSubscriptionMeters OMgetMeters()
        {
            return PRO_oMeters;
        }

        public virtual void OMdump()
        {
            StringBuilder oBuf = new StringBuilder();

            OMdump(oBuf);
            Console.Out.Write(oBuf.ToString());
        }

        public virtual void OMdump(StringBuilder oBuf)
        {
            lock (this)
            {
                oBuf.Append("subscriptions : " + PRO_oSubs.Count + "\n");
                foreach (DictionaryEntry oEntry in PRO_oKeys)
                {
                    OMField[] aoKeys = (OMField[])oEntry.Value;

                    oBuf.Append("  [");
                    for (int i = 0; i < aoKeys.Length; i++)
                    {
                        oBuf.Append((i > 0 ? ", " : "") + aoKeys[i]);
                    }
                    oBuf.Append("]\n");
                }
            }
        }
    }
}
