using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Client stream of the tunnel protocol: a direct connection (a tunnel takes no proxy) that
    /// authenticates like any client stream and always frames its messages in binary.
    /// </summary>
    public class OMTnlClientStream : OMClientStream
    {
        public OMTnlClientStream(string sHostName, int iPort, string sName, string sAuthName, int iAuthFlag)
            : base(sHostName, iPort, null, 0, sName, sAuthName, iAuthFlag, OMTags.OM_ENCODED_BIN)
        {
        }
    }
}
