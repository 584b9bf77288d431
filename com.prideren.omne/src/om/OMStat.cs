using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Error codes of the streams and devices, as the generic OMErrors numbers.
    /// </summary>
    public class OMStat
    {
        public const int OM_INV_ARG = OMErrors.OM_BAD_ARGUMENT;
        public const int OM_INV_OBJ = OMErrors.OM_NULL_VALUE;
        public const int OM_NO_ADDR_INFO = OMErrors.OM_NOT_FOUND;
        public const int OM_NET_FAIL = OMErrors.OM_IO_ERROR;
        public const int OM_AUTH_FAIL = OMErrors.OM_AUTH_FAILED;
        public const int OM_AUTH_REJECT = OMErrors.OM_NOT_PERMITTED;
        public const int OM_DV_INIT_FAIL = OMErrors.OM_OPERATION_FAILED;
    }
}
