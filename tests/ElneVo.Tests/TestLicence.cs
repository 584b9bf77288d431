using com.prideren.omne.om;

namespace OmneStreamEngine.Tests
{
    /// <summary>
    /// Test-only: grants the process licence by setting OMPrimal's protected flag.
    /// </summary>
    class TestLicence : OMPrimal
    {
        internal static void Grant()
        {
            PRO_bLicensed = true;
        }
    }
}
