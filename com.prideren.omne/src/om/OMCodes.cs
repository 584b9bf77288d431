using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Error codes of the stream engine's watches, as the generic OMErrors numbers.
    /// </summary>
    public class OMCodes
    {
        public const int INVALID_ARGUMENT = OMErrors.OM_BAD_ARGUMENT;
        public const int WRONG_PARAMETER = OMErrors.OM_BAD_ARGUMENT;
        public const int WRONG_RQ_INFO_PARAM = OMErrors.OM_BAD_ARGUMENT;
        public const int AGAIN = OMErrors.OM_ALREADY_PRESENT;
    }
}
