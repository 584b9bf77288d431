using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Error codes of callbacks and pages.
    /// </summary>
    public enum OMErrorId
    {
        CB_CALL_FAILED_G = OMErrors.OM_BAD_ARGUMENT,
        CB_CALL_FAILED_G_PLUS = OMErrors.OM_NOT_ENABLED,
        PAGE_OBJ_NOT_FOUND = OMErrors.OM_UNKNOWN_OBJECT
    }
}
