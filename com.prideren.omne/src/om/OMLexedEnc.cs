/*
 * Maps lexical references to pages, each with help text, a permission level and a fully-qualified
 * flag. It keeps a hashtable for lookup and a list that preserves insertion order. Entries come
 * from single calls or from a table loaded row by row, and every addition goes through the
 * five-argument OMaddPageRef, which validates the input and may look the page up through
 * getObject. Writes lock on the instance, while OMgetPageRef and OMgetPageList read without
 * locking.
 */
using System;
using System.Collections;
using System.Threading;

namespace com.prideren.omne.om
{
    public class OMLexedEnc : OMPageEnc
    {
        public const int MIN_PERMISSION_LEVEL = 0;
        public const int MAX_PERMISSION_LEVEL = 16;
        /// <summary>
        /// These values match the column indexes that OMaddPageTbl reads from each table row.
        /// </summary>
        protected const int LEXICAL_REFERENCE = 0;
        protected const int PAGE = 1;
        protected const int HELP_FORMAT = 2;
        protected const int PERMISSION_LEVEL = 3;
        protected const int IS_FULLY_QUALIFIED = 4;
        /// <summary>
        /// Scratch table reused by every OMaddPageTbl call and cleared after a load that completes.
        /// </summary>
        protected internal OMTbl PRO_oPageTbl;
        protected internal IDictionary PRO_oLexRefHash;
        protected internal IList PRO_oLexRefList;
        /// <summary>
        /// When true, every added reference has its page fetched through getObject, even if help
        /// text is supplied.
        /// </summary>
        protected internal bool PRO_bCheckPages;

        public OMLexedEnc(OMNEVerse oController, string sName)
            : base(oController, sName)
        {
            initOMLexedEnc();
        }

        public virtual void OMaddPageTbl(string sTblName)
        {
            OMLexedEnc _this = this;
            Monitor.Enter((object)_this);
            try
            {
                string sLexRef = (string)null;
                string sPage = (string)null;
                string iPermissionLevel = (string)null;
                string iLexRefFormat = (string)null;
                bool bFullyQualified = false;
                int iRowLimit = 0;
                // Each row needs columns 0 and 1. Column 2 is passed on as the help argument,
                // column 3 is parsed as the integer permission level (0 when absent), and column 4
                // must be exactly "yes" or "no". A row with reference "r", page "p", column 2
                // undefined, column 3 "4" and column 4 "yes" becomes OMaddPageRef("r", "p", null,
                // 4, true).
                PRO_oPageTbl.OMloadTbl(sTblName);
                for (int index = 0; index < PRO_oPageTbl.OMgetNumRows(); ++index)
                {
                    sLexRef = PRO_oPageTbl.OMgetItem(index, 0);
                    sPage = PRO_oPageTbl.OMgetItem(index, 1);
                    if (PRO_oPageTbl.OMisDefined(index, 2))
                        iPermissionLevel = PRO_oPageTbl.OMgetItem(index, 2);
                    else
                        iPermissionLevel = null;
                    if (PRO_oPageTbl.OMisDefined(index, 3))
                        iRowLimit = int.Parse(PRO_oPageTbl.OMgetItem(index, 3));
                    else
                        iRowLimit = 0;
                    if (PRO_oPageTbl.OMisDefined(index, 4))
                    {
                        iLexRefFormat = PRO_oPageTbl.OMgetItem(index, 4);
                        // Any other value aborts the load with code 6; rows already added stay
                        // added and the table is not cleared.
                        if (iLexRefFormat.CompareTo("yes") == 0)
                            bFullyQualified = true;
                        else if (iLexRefFormat.CompareTo("no") == 0)
                            bFullyQualified = false;
                        else
                            throw OMErrors.OMcreate(6, (object)this, "OMaddPageTbl");
                    }
                    else
                        bFullyQualified = false;
                    // A reference that is already present is skipped silently, because
                    // OMaddPageRef then returns false.
                    OMaddPageRef(sLexRef, sPage, iPermissionLevel, iRowLimit, bFullyQualified);
                }
                PRO_oPageTbl.OMclearTbl();
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public override bool OMaddPageRef(string sLexRef)
        {
            // The reference doubles as its own page name.
            return this.OMaddPageRef(sLexRef, sLexRef, (string)null, 0, false);
        }

        public override bool OMaddPageRef(string sLexRef, string sPage)
        {
            return this.OMaddPageRef(sLexRef, sPage, (string)null, 0, false);
        }

        public virtual bool OMaddPageRef(string sLexRef, string sPage, string sHelp, int iPermissionLevel, bool bFullyQualified)
        {
            OMLexedEnc _this = this;
            Monitor.Enter((object)_this);
            try
            {
                OMLexRefEntry oPageRef;
                OMPage page = (OMPage)null;
                if (sLexRef == null || sPage == null)
                    throw OMErrors.OMcreate(11, (object)this, "OMaddPageRef");
                // Accepted levels are 0 through 16 inclusive; 17 or -1 throws code 6.
                if (iPermissionLevel < 0 || iPermissionLevel > OMLexedEnc.MAX_PERMISSION_LEVEL)
                    throw OMErrors.OMcreate(6, (object)this, "OMaddPageRef");
                // A duplicate returns false and leaves the existing entry untouched.
                if (this.PRO_oLexRefHash.Contains((object)sLexRef))
                    return false;
                // The page is needed either to validate it when checking is on or to supply
                // default help text. With checking off and help given, no lookup happens.
                if (this.PRO_bCheckPages || sHelp == null)
                    page = (OMPage)this.getObject(sPage);
                if (sHelp == null)
                    sHelp = page.OMgetHelp();
                oPageRef = new OMLexRefEntry(sLexRef, sPage, sHelp, iPermissionLevel, bFullyQualified);
                this.PRO_oLexRefHash[(object)sLexRef] = (object)oPageRef;
                // The list records insertion order, which OMgetPageList reflects.
                this.PRO_oLexRefList.Add((object)sLexRef);
                return true;
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public override OMLexRefEntry OMgetPageRef(string sLexRef)
        {
            if (sLexRef == null)
                throw OMErrors.OMcreate(11, (object)this, "OMgetPageRef");
            // The hashtable indexer yields null for a missing key, which is turned into error code
            // 7.
            OMLexRefEntry oPageRef = (OMLexRefEntry)this.PRO_oLexRefHash[(object)sLexRef];
            if (oPageRef == null)
                throw OMErrors.OMcreate(7, (object)this, "OMgetPageRef");
            return oPageRef;
        }

        public override void OMremovePageRef(string sLexRef)
        {
            OMLexedEnc _this = this;
            Monitor.Enter((object)_this);
            try
            {
                if (sLexRef == null)
                    throw OMErrors.OMcreate(11, (object)this, "OMremovePageRef");
                if ((OMLexRefEntry)this.PRO_oLexRefHash[(object)sLexRef] == null)
                    throw OMErrors.OMcreate(7, (object)this, "OMremovePageRef");
                this.PRO_oLexRefHash.Remove((object)sLexRef);
                // Both collections are updated together, so the list and the hash keep the same
                // keys.
                this.PRO_oLexRefList.Remove((object)sLexRef);
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public override IList OMgetPageList()
        {
            // Returns a copy, so callers can modify it without touching the internal list.
            return (IList)new ArrayList((ICollection)this.PRO_oLexRefList);
        }

        public virtual bool OMgetCheckFlg()
        {
            return this.PRO_bCheckPages;
        }

        public virtual void OMenableCheck()
        {
            this.PRO_bCheckPages = true;
        }

        public virtual void OMdisableCheck()
        {
            this.PRO_bCheckPages = false;
        }

        protected internal override string getConfiguredPage(string sLexRef)
        {
            // Throws code 7 through OMgetPageRef when the reference is unknown.
            return this.OMgetPageRef(sLexRef).OMgetPage();
        }

        protected internal virtual void initOMLexedEnc()
        {
            this.PRO_oPageTbl = new OMTbl();
            this.PRO_oLexRefHash = (IDictionary)new Hashtable();
            this.PRO_oLexRefList = (IList)new ArrayList();
            // Page checking starts enabled.
            this.PRO_bCheckPages = true;
        }
    }
}
