using System;
using System.Collections;
using System.Text;

namespace com.prideren.omne.om
{
    /// <summary>
    /// An OMNE error with its chain: the first error is where the failure began, each append puts a
    /// later error (the caller's) on top, and the last error is the newest one.
    /// </summary>
    public class OMException : Exception
    {
        protected internal IList PRO_oCodes = new ArrayList();
        protected internal IList PRO_oTexts = new ArrayList();

        public OMException(int iCode, string sText)
            : base(sText)
        {
            OMappend(iCode, sText);
        }

        public OMException(int iCode, string sText, Exception oInner)
            : base(sText, oInner)
        {
            OMappend(iCode, sText);
        }

        protected internal virtual void OMappend(int iCode, string sText)
        {
            lock (PRO_oCodes)
            {
                PRO_oCodes.Add(iCode);
                PRO_oTexts.Add(sText);
            }
        }

        public virtual int OMgetLastError()
        {
            lock (PRO_oCodes)
            {
                return (int)PRO_oCodes[PRO_oCodes.Count - 1];
            }
        }

        public virtual int OMgetFirstError()
        {
            lock (PRO_oCodes)
            {
                return (int)PRO_oCodes[0];
            }
        }

        /// <summary>
        /// One line per error, newest first: "code (description) text".
        /// </summary>
        public virtual string OMgetErrorText()
        {
            StringBuilder oBuf = new StringBuilder();

            lock (PRO_oCodes)
            {
                for (int i = PRO_oCodes.Count - 1; i >= 0; i--)
                {
                    int iCode = (int)PRO_oCodes[i];
                    oBuf.Append(iCode + " (" + OMErrors.OMgetErrorDesc(iCode) + ") " + PRO_oTexts[i]);
                    if (i > 0)
                    {
                        oBuf.Append("\n");
                    }
                }
            }
            return oBuf.ToString();
        }

        public override string Message
        {
            get { return OMgetErrorText(); }
        }
    }
}
