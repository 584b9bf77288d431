using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Page parameters: the language pages answer in.
    /// </summary>
    public class OMParameters
    {
        public const string OM_LANGUAGE = OMError.OM_English;
    }
}
