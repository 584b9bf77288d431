using System;
using System.IO;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A message stream over a file, framed as on the wire: OMSTREAM_INFILE reads an existing
    /// file, OMSTREAM_OUTFILE creates (or overwrites) one.
    /// </summary>
    public class OMFileStream : OMStream
    {
        protected internal string PRO_sFile;

        public OMFileStream(int iType, string sFile, string sName) : base()
        {
            if (sFile == null || sName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMFileStream");
            }
            if (iType != OMSTREAM_INFILE && iType != OMSTREAM_OUTFILE)
            {
                throw OMErrors.OMcreate(6, this, "OMFileStream");
            }

            PRO_sFile = sFile;
            OMsetName(sName);

            try
            {
                if (iType == OMSTREAM_INFILE)
                {
                    initOMRawStream(new StreamReader(new FileStream(sFile, FileMode.Open, FileAccess.Read)));
                }
                else
                {
                    initOMRawStream(new StreamWriter(new FileStream(sFile, FileMode.Create, FileAccess.Write)));
                }
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(1001, this, "OMFileStream");
            }
            catch (UnauthorizedAccessException)
            {
                throw OMErrors.OMcreate(1001, this, "OMFileStream");
            }
        }

        public virtual string OMgetFile()
        {
            return PRO_sFile;
        }
    }
}
