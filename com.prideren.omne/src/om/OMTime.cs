using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Formats of OMMisc.OMgetFmtTime.
    /// </summary>
    public class OMTime
    {
        public const int OM_HOURMINSEC = 3;
    }
}
