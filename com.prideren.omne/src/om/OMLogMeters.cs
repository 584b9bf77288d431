namespace com.prideren.omne.om
{
    /// <summary>
    /// <para>Class that contains the meters for the log.</para>
    /// </summary>
    public class OMLogMeters : OMMeters
    {
        /// <summary>
        /// <para>Constructor that clears the log meters.</para>
        /// </summary>
        public OMLogMeters()
        {
            // The base constructor has already run by this point, so the creation and reset times
            // are set before the counters are cleared.
            PRI_lLogCalls = 0;
            PRI_lLogNetCalls = 0;
        }

        /// <summary>
        /// <para>Forcibly resets all meters.</para>
        /// </summary>
        public override void OMreset()
        {
            // Both counters are cleared before the base reset, so the reset time and reset count
            // change only after the log counters are back at zero.
            PRI_lLogCalls = 0;
            PRI_lLogNetCalls = 0;
            // The base reset stamps the new reset time and adds one to the reset count.
            base.OMreset();
        }

        /// <summary>Increments the log calls.</summary>
        public virtual void OMincLogCalls() { ++PRI_lLogCalls; }
        /// <summary>Increments the log network calls.</summary>
        public virtual void OMincLogNetCalls() { ++PRI_lLogNetCalls; }

        /// <summary>Returns the log calls.</summary>
        public virtual long OMgetLogCalls()  { return PRI_lLogCalls; }       
        /// <summary>Returns the log network calls.</summary>
        public virtual long OMgetLogNetCalls() { return PRI_lLogNetCalls; }

	    /// <summary>Log Calls.</summary>
        private long PRI_lLogCalls;
	    /// <summary>Log Network Calls.</summary>
        private long PRI_lLogNetCalls;
    } // end of class OMLogMeters
}
