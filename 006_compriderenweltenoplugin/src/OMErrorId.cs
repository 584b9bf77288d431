namespace com.prideren.welteno.plugin
{
    /// <summary>
    /// Error codes the callbacks raise: 6 when the device is not found as expected (zombo's code at
    /// the same points), 11 when the connector is disabled.
    /// </summary>
    public enum OMErrorId
    {
        CB_CALL_FAILED_G = 6,
        CB_CALL_FAILED_G_PLUS = 11
    }
}
