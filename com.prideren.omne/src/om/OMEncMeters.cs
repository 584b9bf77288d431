/*
 * Keeps call counts and elapsed times for one page in two parallel sets: an interval set that
 * OMreset clears and a lifetime set that only grows. incSuccess and incFailure update both sets at
 * once, and each accessor picks a set by bLifeTime. header and lineDesc build report rows whose
 * columns line up. OMEnc keeps one instance per page and reads the fields directly when it totals
 * its report.
 */
namespace com.prideren.omne.om
{
    using System;

    public class OMEncMeters : OMPrimal
    {
        private string _sPage;
        /// <summary>
        /// Interval figures, cleared by OMreset; the report treats elapsed values as microseconds.
        /// </summary>
        internal double _dTotTime;
        internal double _dGoodTime;
        internal double _dBadTime;
        internal double _dMinTime;
        internal double _dMaxTime;
        internal long   _lCalls;
        internal long   _lGoodCalls;
        internal long   _lBadCalls;
        /// <summary>
        /// Lifetime figures, updated alongside the interval ones and left untouched by OMreset.
        /// </summary>
        internal double _dTotLifeTime;
        internal double _dGoodLifeTime;
        internal double _dBadLifeTime;
        internal double _dMinLifeTime;
        internal double _dMaxLifeTime;
        internal long   _lLifeCalls;
        internal long   _lGoodLifeCalls;
        internal long   _lBadLifeCalls;

        public OMEncMeters(string sPage)
        {
            _sPage = sPage;
            // Min starts at the largest double and max at the smallest, so the first sample
            // replaces both; after samples 5 and 3, min is 3 and max is 5.
            _dMinTime = Double.MaxValue;
            _dMinLifeTime = Double.MaxValue;
            _dMaxTime = Double.MinValue;
            _dMaxLifeTime = Double.MinValue;
        }

        /// <summary>
        /// After a reset, the next sample sets both the interval min and max again.
        /// </summary>
        public void OMreset()                
        {
            // Only the interval times, the minimum, the maximum and the call counts are cleared
            // here.
            _dTotTime   = 0;
            _dGoodTime  = 0;
            _dBadTime   = 0;
            _dMinTime   = Double.MaxValue;
            _dMaxTime   = Double.MinValue;
            _lCalls     = 0;
            _lGoodCalls = 0;
            _lBadCalls  = 0;
            //don't reset the life-time values here
        }

        /// <summary>
        /// Counts one successful call in both sets and adds dElapsed to the total and good times of
        /// each.
        /// </summary>
        public void incSuccess(double dElapsed)
        {
            _lCalls++;
            _lLifeCalls++;
            _lGoodCalls++;
            _lGoodLifeCalls++;
            _dTotTime       += dElapsed;
            _dGoodTime      += dElapsed;
            _dTotLifeTime   += dElapsed;
            _dGoodLifeTime  += dElapsed;

            if (dElapsed < _dMinTime)
            {
                _dMinTime = dElapsed;
            }

            if (dElapsed < _dMinLifeTime)
            {
                _dMinLifeTime = dElapsed;
            }

            if (dElapsed > _dMaxTime)
            {
                _dMaxTime = dElapsed;
            }
            if (dElapsed > _dMaxLifeTime)
            {
                _dMaxLifeTime = dElapsed;
            }
        }

        /// <summary>
        /// Mirrors incSuccess but adds to the failure counts and bad times; min and max cover
        /// successes and failures together.
        /// </summary>
        public void incFailure(double dElapsed)
        {
            _lCalls++;
            _lLifeCalls++;
            _lBadCalls++;
            _lBadLifeCalls++;
            _dTotTime       += dElapsed;
            _dBadTime       += dElapsed;
            _dTotLifeTime   += dElapsed;
            _dBadLifeTime   += dElapsed;

            if (dElapsed < _dMinTime)
            {
                _dMinTime = dElapsed;
            }
            if (dElapsed < _dMinLifeTime)
            {
                _dMinLifeTime = dElapsed;
            }
            if (dElapsed > _dMaxTime)
            {
                _dMaxTime = dElapsed;
            }
            if (dElapsed > _dMaxLifeTime)
            {
                _dMaxLifeTime = dElapsed;
            }
        }

        public string page()
        {
            return _sPage;
        }

        /// <summary>
        /// These add time without counting a call, so the averages in lineDesc can change while the
        /// call counts stay the same.
        /// </summary>
        public void incTotTime(double dElapsed)
        {
            _dTotTime       += dElapsed;
            _dTotLifeTime   += dElapsed;
        }

        public void incGoodTime(double dElapsed)
        {
            _dGoodTime      += dElapsed;
            _dGoodLifeTime  += dElapsed;
        }

        public void incBadTime(double dElapsed)
        {
            _dBadTime       += dElapsed;
            _dBadLifeTime   += dElapsed;
        }

        /// <summary>
        /// Each accessor returns the lifetime value when bLifeTime is true and the interval value
        /// otherwise.
        /// </summary>
        public double totalTime(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _dTotLifeTime;
            }
            else
            {
                return _dTotTime;
            }
        }

        public double goodTime(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _dGoodLifeTime;
            }
            else
            {
                return _dGoodTime;
            }
        }

        public double badTime(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _dBadLifeTime;
            }
            else
            {
                return _dBadTime;
            }
        }

        public double minTime(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _dMinLifeTime;
            }
            else
            {
                return _dMinTime;
            }
        }

        public double maxTime(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _dMaxLifeTime;
            }
            else
            {
                return _dMaxTime;
            }
        }

        public long calls(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _lLifeCalls;
            }
            else
            {
                return _lCalls;
            }
        }

        public long goodCalls(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _lGoodLifeCalls;
            }
            else
            {
                return _lGoodCalls;
            }
        }

        public long badCalls(bool bLifeTime)
        {
            if (bLifeTime)
            {
                return _lBadLifeCalls;
            }
            else
            {
                return _lBadCalls;
            }
        }
        
        /// <summary>
        /// Two title lines followed by two blank lines; the 12-character columns match the widths
        /// used in lineDesc.
        /// </summary>
        public string header()
        {
            string str;
            str = string.Format("{0}{1}{2}", "     Success          Time       Failure          Time         Total       Average           Min           Max       Page\n",
                                        "                   (micros)                    (micros)        (secs)      (micros)      (micros)      (micros)\n",
                                        "\n\n");
            return str;
        }

        /// <summary>
        /// One row holds the good count and time, the bad count and time, the total in seconds, the
        /// average, min and max, and the page name.
        /// </summary>
        public string lineDesc(bool bLifeTime)
        {
            string str;
            if (bLifeTime)
            {
                str = string.Format("{0,12}  {1,12:0.000}  {2,12}  {3,12:0.000}  {4,12:0.000}  {5,12:0.000}  {6,12:0.000}  {7,12:0.000}  {8}", _lGoodLifeCalls, _dGoodLifeTime,
                                              _lBadLifeCalls, _dBadLifeTime, (_dTotLifeTime) / 1000000.0, (_dTotLifeTime) / _lLifeCalls, _dMinLifeTime, _dMaxLifeTime, _sPage);
            }
            else
            {
                // Zero interval calls are handled here: the average divides by 1, and min and max
                // print as -1 instead of their starting values. With 3 calls totalling 3,000,000,
                // the row shows 3.000 seconds and an average of 1000000.000.
                str = string.Format("{0,12}  {1,12:0.000}  {2,12}  {3,12:0.000}  {4,12:0.000}  {5,12:0.000}  {6,12:0.000}  {7,12:0.000}  {8}", _lGoodCalls, _dGoodTime,
                                              _lBadCalls, _dBadTime, (_dTotTime) / 1000000.0, (_dTotTime) / (_lCalls == 0 ? 1 : _lCalls), (_lCalls == 0 ? -1d : _dMinTime), 
                                              (_lCalls == 0 ? -1d : _dMaxTime), _sPage);
            }
            return str;
        }
    }
}
