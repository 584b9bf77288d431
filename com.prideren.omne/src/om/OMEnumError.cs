using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Error codes the order book raises.
    /// </summary>
    public class OMEnumError
    {
        public const int OM_GENERAL = OMErrors.OM_OPERATION_FAILED;
    }
}
