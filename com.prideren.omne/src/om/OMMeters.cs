using System;
namespace com.prideren.omne.om
{

    /// <summary>
    /// <para>Base class of internal diagnostic meters. Exact meters are in child classes.</para>
    /// </summary>
    public class OMMeters : OMPrimal
    {
        /// <summary>
        /// <para>Constructor that sets the creation and reset time to now.</para>
        /// </summary>
        public OMMeters()
        {
            // DateTime.Now is read twice, so the creation time and the reset time can differ by a
            // few ticks.
            PRO_oCreationTime = DateTime.Now;
            PRO_oResetTime = DateTime.Now;
            // Construction does not count as a reset, so the count starts at zero.
            PRO_lResetCount = 0;
        }

        /// <summary>
        /// <para>Gets the creation time.</para>
        /// <returns>The creation time.</returns>
        /// </summary>
        public virtual DateTime OMgetCreationTime()
        {
            return PRO_oCreationTime;
        }

        /// <summary>
        /// <para>Gets the reset time.</para>
        /// <returns>The reset time.</returns>
        /// </summary>
        public virtual DateTime OMgetResetTime()
        {
            return PRO_oResetTime;
        }

        /// <summary>
        /// <para>Gets the creation time in a string.</para>
        /// <returns>The creation time in a string.</returns>
        /// </summary>
        public virtual String OMgetFmtCreationTime()
        {
            return OMMisc.OMgetFmtTime(PRO_oCreationTime, 3);
        }

        /// <summary>
        /// <para>Gets the reset time in a string.</para>
        /// <returns>The reset time in a string.</returns>
        /// </summary>
        public virtual String OMgetFmtResetTime()
        {
            return OMMisc.OMgetFmtTime(PRO_oResetTime, 3);
        }

        /// <summary>
        /// <para>Gets the creation DATE in a string.</para>
        /// <returns>The creation DATE in a string.</returns>
        /// </summary>
        public virtual String OMgetFmtCreationDate()
        {
            return OMMisc.OMgetFmtTime(PRO_oCreationTime, 1);
        }

        /// <summary>
        /// <para>Gets the reset DATE in a string.</para>
        /// <returns>The reset DATE in a string.</returns>
        /// </summary>
        public virtual String OMgetFmtResetDate()
        {
            return OMMisc.OMgetFmtTime(PRO_oResetTime, 1);
        }

        /// <summary>
        /// <para>Forcibly Resets.</para>
        /// </summary>
        public virtual void OMreset()
        {
            // The reset time is local clock time, so changes to the clock or to daylight saving
            // time affect the elapsed-time values.
            PRO_oResetTime = DateTime.Now;
            // The reset count is never cleared, so it holds the total number of resets over the
            // object's life.
            PRO_lResetCount++;
        }

        /// <summary>
        /// <para>Gets the reset count.</para>
        /// <returns>The # of times the meters were reset.</returns>
        /// </summary>
        public long OMgetResetCount()
        {
            return PRO_lResetCount;
        }

        /// <summary>
        /// <para>Gets the elapsed time since last reset.</para>
        /// <returns>The elapsed time in seconds since last reset.</returns>
        /// </summary>
        public double OMelapsedSinceReset()
        {
            // This returns fractional seconds. For example, 2500 ms gives 2.5. The result can be
            // negative if the local clock moves back.
            return ((double)DateTime.Now.Subtract(PRO_oResetTime).TotalMilliseconds / 1000);
        }

        /// <summary>
        /// <para>Gets the elapsed time since object creation.</para>
        /// <returns>The elapsed time in seconds since creation.</returns>
        /// </summary>
        public double OMelapsedSinceCreation()
        {
            // This is measured from construction and is not affected by resets.
            return ((double)DateTime.Now.Subtract(PRO_oCreationTime).TotalMilliseconds / 1000);
        }

        /// <summary>
        /// <para>Creation time of the meters.</para>
        /// </summary>
        protected internal DateTime PRO_oCreationTime;
	
	    /// <summary>
        /// <para>Last Reset time of the meters.</para>
        /// </summary>
        protected internal DateTime PRO_oResetTime;

	    /// <summary>
        /// <para>Reset Count.</para>
        /// </summary>
        protected internal long PRO_lResetCount;
    }// end of class OMMeters	
}
