/*
 * Extends the base encoding meters with suspension and resumption counts, each kept both as a
 * resettable counter and as a lifetime counter, and adds a fixed-width report line with a matching
 * header.
 */
namespace com.prideren.omne.ose;

using OMEncMeters = com.prideren.omne.om.OMEncMeters;


// Metering encoding with additional metrics

public class OseEncMeters : OMEncMeters
{
    /// <summary>
    /// OMreset clears only the resettable counters and _dResumedTime; lineDesc reads the lifetime
    /// pair instead when bLifeTime is true.
    /// </summary>
    internal long _lSuspensions = 0;
    internal long _lResumptions = 0;
    internal double _dResumedTime = 0.0;
    internal long _lLifeSuspensions = 0;
    internal long _lLifeResumptions = 0;

    public OseEncMeters(string sPage): base(sPage)
    {
    }

    public void incSusp(double dElapsed)
    {
        _lSuspensions++;
        _lLifeSuspensions++;
        base.incTotTime(dElapsed);
        base.incGoodTime(dElapsed);
    }

    public void incRes(double dElapsed)
    {
        _lResumptions++;
        _lLifeResumptions++;
        base.incTotTime(dElapsed);
        base.incGoodTime(dElapsed);
    }

    /// <summary>
    /// Declared with new, so a call made through an OMEncMeters reference runs only the base reset.
    /// </summary>
    public new void OMreset()
    {
        base.OMreset();
        _lSuspensions = 0;
        _lResumptions = 0;
        _dResumedTime = 0.0;
    }

    public string header()
    {
        string sHeader = string.Format("{0}{1}{2}",
              "     Success          Time       Failure          Time         Total       Average           Min           Max   Susp    Res   Page\n",
              "                   (micros)                    (micros)        (secs)      (micros)      (micros)      (micros)          \n",
              "\n\n");

        return sHeader;
    }

    public string lineDesc(bool bLifeTime)
    {
        // Average is total time divided by calls, using 1 when there are no calls; min and max
        // print -1.0 when there are no calls. The total column divides microseconds by 1e6, so
        // 2,500,000 prints as 2.500.
        string line = string.Format("{0,12}  {1,12:0.000}  {2,12}  {3,12:0.000}  {4,12:0.000}  {5,12:0.000}  {6,12:0.000}  {7,12:0.000}  {8,5}  {9,5}    {10}",
                      goodCalls(bLifeTime), goodTime(bLifeTime),
                      badCalls(bLifeTime), badTime(bLifeTime),
                      (totalTime(bLifeTime) / 1.0E+06),
                      totalTime(bLifeTime) / (calls(bLifeTime) == 0 ? 1 : calls(bLifeTime)),
                      (calls(bLifeTime) == 0) ? -1.0 : minTime(bLifeTime),
                      (calls(bLifeTime) == 0) ? -1.0 : maxTime(bLifeTime),
                      bLifeTime ? _lLifeSuspensions : _lSuspensions,
                      bLifeTime ? _lLifeResumptions : _lResumptions,
                      page()
                      );

        return line;
    }
}
