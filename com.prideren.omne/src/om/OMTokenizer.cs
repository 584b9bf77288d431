using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Splits the text form of a message ("id count data ...") into tokens at white space.
    /// </summary>
    public class OMTokenizer
    {
        private string[] PRI_asTokens;
        private int PRI_iNext;

        public OMTokenizer(string sInput)
        {
            PRI_asTokens = sInput.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            PRI_iNext = 0;
        }

        public virtual bool OMhasMoreTokens()
        {
            return PRI_iNext < PRI_asTokens.Length;
        }

        public virtual string OMgetNextToken()
        {
            if (PRI_iNext >= PRI_asTokens.Length)
            {
                throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMgetNextToken");
            }
            return PRI_asTokens[PRI_iNext++];
        }
    }
}
