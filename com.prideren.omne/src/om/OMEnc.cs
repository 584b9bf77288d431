/*
 * Resolves a lexical reference to a page name through a registered map, then turns that name into
 * a new object by reflection. OMgetObject looks the reference up in PRO_oPageMap. getObject then
 * tries the Type cache first, and after that either the name as given or each registered package
 * prefix in the order added. createInstance searches the calling assembly, then every loaded
 * assembly. Error 7 marks a name that was not found and is passed over while other packages
 * remain; other errors propagate. Per-page call meters are kept alongside and formatted by
 * OMshowMeters.
 */
namespace com.prideren.omne.om
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;

    /// <summary> An encyclopedia instance. It is a repository of
    /// pages that can be retrieved by a lexical reference.
    /// 
    /// <p> Using lexical references lets developers separate the actual 
    /// points of use (like OMCommands) from the actual pages.  So the lexical
    /// reference could be used to call different pages depending on which
    /// environment the developer is working in.  This mechanism is roughly
    /// equivilent to an indirect file on MVS.
    /// 
    /// <p> A lexical reference is paired with a page name, e.g. 
    /// foo :=> com.prideren.omne.test.testPage.
    /// 
    /// <p>the namespace resolution rules are anologous to those use
    /// for Java classpaths. First the pages in the current package are
    /// tried, and then pages in other packages.
    /// </summary>
    public class OMEnc : OMPrimal
    {
        /// <summary>
        /// Encyclopedia kinds for the constructor; OM_EXTERNAL is another name for PAGE_TYPE, and
        /// the constructor stores whatever int it is given without checking it.
        /// </summary>
        public const int CALLBACK_TYPE = 1;
        public const int PAGE_TYPE = 2;
        public const int OM_EXTERNAL = PAGE_TYPE;

        protected internal string PRO_sName;
        /// <summary>
        /// Package prefixes in the order they were added; that order is the search order for page
        /// names that contain no dot.
        /// </summary>
        protected internal ArrayList PRO_oPackageList;
        protected internal int PRO_iType;
        protected internal int PRO_iRefCount;
        /// <summary>
        /// Maps a page name, as passed to createInstance, to the Type found for it, so later
        /// lookups skip the assembly scan.
        /// </summary>
        protected internal IDictionary PRO_oPageCache;
        protected internal bool PRO_bCacheable;
        /// <summary>
        /// Per-page OMEncMeters keyed by page name, created on the first success or failure
        /// recorded for that page.
        /// </summary>
        protected internal IDictionary PRO_oMeters;
        /// <summary>
        /// Lexical reference to page name; PRO_oPageList holds the same keys in insertion order so
        /// OMgetPageList can return them in that order.
        /// </summary>
        protected internal IDictionary PRO_oPageMap;
        protected internal IList PRO_oPageList;

        /// <summary>  Type of encyclopedia, must be CALLBACK_TYPE or PAGE_TYPE.
        /// </summary>
        public OMEnc(string sName, int iType)
        {
            if (sName == null) 
            {
                throw OMErrors.OMcreate(11, this, "OMEnc");
            }
            PRO_sName = sName;
            PRO_oPackageList = new ArrayList();
            PRO_iType = iType;
            PRO_iRefCount = 0;
            // Hashtable.Synchronized makes single reads and writes of the cache and page map
            // thread-safe; multi-step changes are still made under lock(this) in the methods that
            // perform them.
            PRO_oPageCache = Hashtable.Synchronized(new Hashtable());
            PRO_bCacheable = true;
            PRO_oPageMap = Hashtable.Synchronized(new Hashtable());
            PRO_oPageList = new ArrayList(); ;
            PRO_oMeters = new Hashtable();
        }

        public virtual void OMsetCacheable()
        {
            lock (this)
            {
                PRO_bCacheable = true;
            }
        }

        /// <summary>
        /// Turning caching off makes getCachedObject ignore the cache and stops createInstance from
        /// adding to it, but existing entries stay until OMflushCache.
        /// </summary>
        public virtual void OMclearCacheable()
        {
            lock (this)
            {
                PRO_bCacheable = false;
            }
        }

        /// <summary>
        /// After a flush, each page is resolved again by scanning assemblies on its next lookup.
        /// </summary>
        public virtual void OMflushCache()
        {
            lock (this)
            {
                ((IDictionary)PRO_oPageCache).Clear();
            }
        }

        public virtual bool OMgetCacheable()
        {
            return PRO_bCacheable;
        }

        public virtual int OMgetCacheSize()
        {
            return PRO_oPageCache.Count;
        }

        public virtual string OMgetName()
        {
            return PRO_sName;
        }

        public virtual int OMgetType()
        {
            return PRO_iType;
        }

        /// <summary>
        /// The reference count is changed under the instance lock; this class does not act on its
        /// value.
        /// </summary>
        public virtual void OMincRefCount()
        {
            lock (this)
            {
                PRO_iRefCount++;
            }
        }

        public virtual void OMdecRefCount()
        {
            lock (this)
            {
                PRO_iRefCount--;
            }
        }

        public virtual int OMgetRefCount()
        {
            return PRO_iRefCount;
        }

        /// <summary>
        /// Records one successful call for sPage; the meters object is created on first use and
        /// updated inside the lock on PRO_oMeters, so two threads cannot both create one for the
        /// same page.
        /// </summary>
        public virtual void OMincSuccess(string sPage, double dElapsed)
        {
            OMEncMeters _meters = null;
            lock (PRO_oMeters)
            {
                if (null == (_meters = (OMEncMeters)PRO_oMeters[sPage]))
                {
                    _meters = new OMEncMeters(sPage);
                    PRO_oMeters[sPage] = _meters;
                }
                _meters.incSuccess(dElapsed);
            }
        }

        public virtual void OMincFailure(string sPage, double dElapsed)
        {
            OMEncMeters _meters = null;
            lock (PRO_oMeters)
            {
                if (null == (_meters = (OMEncMeters)PRO_oMeters[sPage]))
                {
                    _meters = new OMEncMeters(sPage);
                    PRO_oMeters[sPage] = _meters;
                }
                _meters.incFailure(dElapsed);
            }
        }
      
        /// <summary>
        /// Returns 0 for a page that has no meters yet; bLifeTime chooses the count that survives
        /// OMresetMeters over the one that it clears.
        /// </summary>
        public long OMgetCallCount(string sPage, bool bLifeTime)
        {
            OMEncMeters _meters = null;
            lock (PRO_oMeters)
            {
                if (null == (_meters = (OMEncMeters) (PRO_oMeters[sPage])))
                {
                    return 0;
                }
                return _meters.calls(bLifeTime);
            }
        }

        public virtual void OMshowMeters(StringBuilder oBuf, bool bLifeTime)
        {
            OMEncMeters _meters;
            double _totalTime = 0.0;
            double _goodTime = 0.0;
            double _badTime = 0.0;
            bool firstTime = true;

            // The unknown-pages line reads the lifetime call count stored under the key
            // no_known_object, which is 0 unless some caller records meters under that name.
            oBuf.Append(string.Format("\nEncyclopedia name : {0}\n    Unknown pages : {1}\n\n", OMgetName(), OMgetCallCount("no_known_object", true)));
                        
            IEnumerator it = PRO_oMeters.Values.GetEnumerator();
            
            while (it.MoveNext())
            {
                _meters = (OMEncMeters)it.Current;
                // The header is written once, from the first entry enumerated, even if the filter
                // below then skips that entry.
                if (firstTime)
                {
                    oBuf.Append(_meters.header());
                    firstTime = false;
                }
                // Lifetime reports list every page; interval reports skip pages with no calls
                // since the last reset.
                if (bLifeTime || _meters._lCalls > 0)
                {
                    oBuf.Append(_meters.lineDesc(bLifeTime) + "\n");
                    if (bLifeTime)
                    {
                        _totalTime += _meters._dTotLifeTime;
                        _goodTime += _meters._dGoodLifeTime; 
                        _badTime += _meters._dBadLifeTime;
                    }
                    else
                    {
                        _totalTime += _meters._dTotTime;
                        _goodTime += _meters._dGoodTime;
                        _badTime += _meters._dBadTime;
                    }
                }
            }
            // Elapsed values are summed in microseconds and printed in seconds; a good-time sum of
            // 2,500,000 shows as 2.500.
            oBuf.Append(string.Format("\nTotal (secs) :{0,12:0.000}                {1,12:0.000}  {2,12:0.000}\n\n", (_goodTime) / 1000000.0, (_badTime) / 1000000.0, (_totalTime) / 1000000.0));
        }

        /// <summary>
        /// Clears only each page's interval figures; lifetime totals keep growing across resets.
        /// </summary>
        public virtual void OMresetMeters()
        {
            IEnumerator it = PRO_oMeters.Values.GetEnumerator();
            while (it.MoveNext())
            {
                ((OMEncMeters)it.Current).OMreset();
            }
        }

        /// <summary>
        /// Registers a lexical reference only if it is new: a duplicate returns false and keeps the
        /// existing mapping, and a null or empty argument throws error 11.
        /// </summary>
        public virtual bool OMaddPageRef(string sLexRef, string sPage)
        {
            lock (this)
            {
                if (sLexRef == null || sLexRef.Length == 0 || sPage == null || sPage.Length == 0)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddPageRef");
                }
                if (PRO_oPageMap.Contains(sLexRef))
                {
                    return false;
                }
                PRO_oPageMap[sLexRef] = sPage;
                PRO_oPageList.Add(sLexRef);
                return true;
            }
        }

        /// <summary>
        /// Maps a page name to itself, so the page can be looked up by its own name.
        /// </summary>
        public virtual bool OMaddPageRef(string sPage)
        {
            return OMaddPageRef(sPage, sPage);
        }

        /// <summary>
        /// An unknown reference throws error 7 here, whereas OMaddPageRef returns false for a
        /// duplicate.
        /// </summary>
        public virtual void OMremovePageRef(string sLexRef)
        {
            lock (this)
            {
                if (sLexRef == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMremovePageRef");
                }
                if (!PRO_oPageMap.Contains(sLexRef))
                {
                    throw OMErrors.OMcreate(7, this, "OMremovePageRef");
                }
                PRO_oPageMap.Remove(sLexRef);
                PRO_oPageList.Remove(sLexRef);
            }
        }

        /// <summary>
        /// Returns a copy, so callers can change it without affecting the registered references.
        /// </summary>
        public virtual IList OMgetPageList()
        {
            return new ArrayList(PRO_oPageList);
        }

        /// <summary>
        /// A duplicate package throws error 8; removing an absent one in OMremovePackage throws
        /// error 7.
        /// </summary>
        public virtual void OMaddPackage(string sPackage)
        {
            lock (this)
            {
                if (sPackage == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddPackage");
                }
                if (PRO_oPackageList.Contains(sPackage))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddPackage");
                }
                PRO_oPackageList.Add(sPackage);
            }
        }

        public virtual void OMremovePackage(string sPackage)
        {
            lock (this)
            {
                if (sPackage == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMremovePackage");
                }
                if (!PRO_oPackageList.Contains(sPackage))
                {
                    throw OMErrors.OMcreate(7, this, "OMremovePackage");
                }
                PRO_oPackageList.Remove(sPackage);
            }
        }

        public virtual IList OMgetPackageList()
        {
            return new ArrayList(PRO_oPackageList);
        }

        /// <summary>
        /// The reference must already be registered with OMaddPageRef; an unregistered one throws
        /// error 7 before any reflection runs. The whole lookup holds the instance lock.
        /// </summary>
        public virtual object OMgetObject(string sLexRef)
        {
            lock (this)
            {
                string _page = null;
                if ((_page = getConfiguredPage(sLexRef)) == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMgetObject");
                }
                return getObject(_page);
            }
        }

        /// <summary>
        /// Return the help for an individual page that has call backs embedded in it.
        /// </summary>
        public String OMgetPageHelp(String sPage)
        {
            // sPage is treated as a lexical reference, and the resolved object must be an OMPage
            // or the cast throws.
            OMPage oPage = (OMPage)OMgetObject(sPage);
            return oPage.OMgetHelp();
        }

        /// <summary>
        /// A null result from the cache, qualified or unqualified path becomes error 7 here.
        /// </summary>
        protected internal virtual System.Object getObject(System.String sPage)
        {
            System.Object oObject = null;
            if ((oObject = getCachedObject(sPage)) == null)
            {
                if (isFullyQualifiedPage(sPage))
                {
                    oObject = getQualifiedObject(sPage);
                }
                else
                {
                    oObject = getUnqualifiedObject(sPage);
                }
            }
            if (oObject == null)
            {
                throw OMErrors.OMcreate(7, this, "OMgetObject");
            }
            return oObject;
        }

        protected internal virtual System.String getConfiguredPage(System.String sLexRef)
        {
            if (sLexRef == null)
            {
                throw OMErrors.OMcreate(11, this, "getConfiguredPage");
            }
            // Returns null for a reference that is not in the map, and OMgetObject turns that into
            // error 7.
            return (System.String) ((PRO_oPageMap[sLexRef]));
        }
        
        protected internal virtual bool isFullyQualifiedPage(System.String sPage)
        {
            // Any dot makes a name qualified: com.x.Page goes straight to createInstance, while
            // Page alone is tried under each package prefix.
            if (sPage.IndexOf('.') == - 1)
            {
                return false;
            }
            return true;
        }

        protected internal virtual object getUnqualifiedObject(string sPage)
        {
            object _object = null;
            string _package = null;

            IEnumerator it = PRO_oPackageList.GetEnumerator();

            // The first package that yields an object wins. With packages a.b and c and page P,
            // a.b.P is tried before c.P; error 7 moves on to the next package, and any other error
            // ends the search.
            while (_object == null && it.MoveNext())
            {
                _package = (string)it.Current;
                try 
                {
                    _object = createInstance(_package + ".", sPage);
                }
                catch (OMException e) 
                {
                    if (e.OMgetLastError() != 7) 
                    {
                        throw e;
                    }
                }
            }
            
            return _object;
        }

        protected internal virtual object getQualifiedObject(string sPage)
        {
            object _object = null;
            try 
            {
                _object = createInstance(null, sPage);
            } 
            catch (OMException e) 
            {
                // A not-found error becomes a null result, which getObject reports as its own
                // error 7.
                if (e.OMgetLastError() != 7) 
                {
                    throw e;
                }
            }
            return _object;
        }
      
        protected internal virtual object getCachedObject(string sPage)
        {
            object _object = null;
            Type _class = null;
            // A cache hit still builds a new instance on every call; only the Type lookup is
            // saved. Any failure to construct the instance becomes error 1004.
            if (PRO_bCacheable) 
            {
                _class = (Type) PRO_oPageCache[sPage];
                if (_class != null) 
                {
                    try 
                    {
                        _object = Activator.CreateInstance(_class);
                    } 
                    catch (UnauthorizedAccessException) 
                    {
                        throw OMErrors.OMcreate(1004, this, "getCachedObject");
                    }
                    catch (Exception)
                    {
                        throw OMErrors.OMcreate(1004, this, "getCachedObject");
                    }
                }
            }
            return _object;
        }

        protected internal virtual object createInstance(string sPackage, string sPage)
        {
            Type _class = null;
            object _object = null;
            string _page = null;

            // Get the running assembly
            Assembly _runAssembly = System.Reflection.Assembly.GetCallingAssembly();

            // A package prefix already ends in a dot, so a.b. plus P gives a.b.P.
            if (sPackage != null)
                _page = sPackage + sPage;
            else
                _page = sPage;
            
            // The calling assembly is tried first, then every assembly in the current AppDomain in
            // the order GetAssemblies returns them; the assembly that holds the type is used for
            // CreateInstance below.
            _class = _runAssembly.GetType(_page,false,false);
            
            // The page is not in my assembly, I have to check other assemblies, this page could have been 
            // loaded from another assembly.
            if (_class == null)
            {
                // Get all the assemblies.
                Assembly[] _assemblyList = AppDomain.CurrentDomain.GetAssemblies();
                
                // Let's find the page we need to launch.
                for (int _idx = 0; _assemblyList.Length > _idx; _idx++)
                {
                    _class = _assemblyList[_idx].GetType(_page, false, false);

                    // We found the page.
                    if (_class != null)
                    {
                        _runAssembly = _assemblyList[_idx];
                        break;
                    }
                }
                // If we could not find the page in any assemblies, throw an exception.
                if (_class == null)
                {
                    throw OMErrors.OMcreate(7, this, "createInstance");
                }
            }
            if (PRO_bCacheable)
            {
                // The Type is cached under sPage, which has no package prefix, and before
                // construction is tried, so it stays cached even if construction fails.
                PRO_oPageCache[sPage] = _class;
            }

            try 
            {
                // The type is instantiated by name in the assembly where it was found; an
                // ArgumentException becomes error 1004.
                _object = _runAssembly.CreateInstance(_page);
            } 
            catch (System.ArgumentException) 
            {
                throw OMErrors.OMcreate(1004, this, "getObject");
            }
            return _object;
        }
    }
}
