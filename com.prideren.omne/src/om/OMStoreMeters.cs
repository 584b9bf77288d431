namespace com.prideren.omne.om
{

	/// <summary>
	/// A class representing metering information about a store.
	/// Contains information about the number of store and fetch operations.
	/// </summary>
	public class OMStoreMeters : OMMeters
	{

	protected internal long PRO_lStores;
		 // Number of store operations on our store.
	protected internal long PRO_lFetches;
		 // Number of fetch operations on our store.

	 /// <summary>
	 /// Create an OMStoreMeters object and initialize to zero.
	 /// </summary>
	public OMStoreMeters()
	{
		// Counters start at zero. They are longs and are only ever incremented, and only OMreset
		// sets them back.
		initOMStoreMeters();
	}

	 /// <summary>
	 /// Increment the number of stores.
	 /// </summary>

	public virtual void OMincStores()
	{
		 PRO_lStores++;
	}

	 /// <summary>
	 /// Increment the number of fetches.
	 /// </summary>

	public virtual void OMincFetches()
	{
		 PRO_lFetches++;
	}

	 /// <summary>
	 /// Get the number of store operations on our store.
	 /// </summary>
	 /// <returns>long integer value of store count</returns>

	public virtual long OMgetStores()
	{
		 return PRO_lStores;
	}

	 /// <summary>
	 /// Get the number of fetch operations on our store.
	 /// </summary>
	 /// <returns>long integer value of fetch count</returns>
	public virtual long OMgetFetches()
	{
		 return PRO_lFetches;
	}

	 /// <summary>
	 /// Have to override the OMreset to take into account this level of inheritance.
	 /// </summary>

	public override void OMreset()
	{
		// This level's counters are cleared before the base class resets its own state.
		PRO_lStores = 0;
		PRO_lFetches = 0;
		base.OMreset();
	}

	 /// <summary>
	 /// Initialize the store and fetch variables to zero.
	 /// </summary>

	protected internal virtual void initOMStoreMeters()
	{
		PRO_lStores = 0;
		PRO_lFetches = 0;
	}
	}

}
