using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Language and error codes of the older pages.
    /// </summary>
    public class OMError
    {
        public const string OM_English = "english";
        public const int OM_Fail = OMErrors.OM_OPERATION_FAILED;
        public const int OM_ProgError = OMErrors.OM_BAD_ARGUMENT;
    }
}
