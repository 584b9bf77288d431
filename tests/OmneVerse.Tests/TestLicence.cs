using com.prideren.omne.om;

namespace OmneVerse.Tests
{
    /// <summary>
    /// Test-only: grants or withdraws the process licence by setting OMPrimal's protected flag.
    /// </summary>
    class TestLicence : OMPrimal
    {
        internal static void Grant()
        {
            PRO_bLicensed = true;
        }

        internal static void Withdraw()
        {
            PRO_bLicensed = false;
        }
    }
}
