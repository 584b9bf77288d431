using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Reply codes of OMResponse.OMgetRpCode.
    /// </summary>
    public enum OMEnumRpCode
    {
        OM_RP_SUCCESS = OMErrors.OM_SUCCESS,
        OM_RP_NOTFOUND = OMErrors.OM_NOT_FOUND,
        OM_RP_AUTHZERROR = OMErrors.OM_NOT_PERMITTED
    }
}
