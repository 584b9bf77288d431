using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// The HTTP side of a connection through a proxy: the CONNECT request, and the check of the
    /// proxy's reply, which is accepted once its header is complete with status 200.
    /// </summary>
    public class OMHttp : OMPrimal
    {
        protected internal string PRO_sCode;

        public OMHttp()
        {
        }

        public virtual string OMgetProxyRqHdr(string sHost, int iPort)
        {
            string sAddr = sHost + ":" + iPort;

            return "CONNECT " + sAddr + " HTTP/1.0\r\n" +
                   "Host: " + sAddr + "\r\n" +
                   "User-Agent: OMNE\r\n" +
                   "\r\n";
        }

        /// <summary>
        /// Reads the status code as soon as the status line is in; true once the whole header is
        /// in and the code is 200.
        /// </summary>
        public virtual bool OMcheckProxyRp(string sRp)
        {
            int iEol = sRp.IndexOf("\r\n");

            if (iEol < 0)
            {
                return false;
            }

            string[] asStatus = sRp.Substring(0, iEol).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            PRO_sCode = asStatus.Length > 1 && asStatus[0].StartsWith("HTTP/") ? asStatus[1] : "";

            return PRO_sCode.CompareTo("200") == 0 && sRp.IndexOf("\r\n\r\n") >= 0;
        }

        public virtual string OMgetCode()
        {
            return PRO_sCode;
        }
    }
}
