using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A table of text cells loaded from a .tbl file.
    /// <para>File format: one row per line, cells separated by '|'. Blank lines and lines that start
    /// with '#' are skipped. A cell is trimmed; an empty cell is undefined; a cell in double quotes
    /// keeps its text as is, a doubled quote standing for one (so "" is the empty string). A table
    /// written with a key is encrypted with it and loads only with the same key.</para>
    /// <para>Building a table asks the licence servers in MML_LIC_SRVR_ADDR (host:port, several
    /// separated by ',') when that value is set and the process is not licensed yet; it fails with
    /// error 1 when none of them can be reached.</para>
    /// </summary>
    public class OMTbl : OMPrimal
    {
        public const char CELL_SEPARATOR = '|';
        public const string LIC_SRVR_ENV = "MML_LIC_SRVR_ADDR";
        public const string KEYED_HEADER = "#OMTbl\n";

        protected internal IList PRO_oRows = new ArrayList();

        public OMTbl()
        {
            string sLicSrvrs = OMMisc.OMgetEnv(LIC_SRVR_ENV);

            if (!PRO_bLicensed && sLicSrvrs != null && sLicSrvrs.Trim().Length > 0)
            {
                IList oSrvrs = new ArrayList();

                foreach (string sSrvr in sLicSrvrs.Split(','))
                {
                    if (sSrvr.Trim().Length > 0)
                    {
                        oSrvrs.Add(sSrvr.Trim());
                    }
                }
                if (!checkLicenseReached(oSrvrs))
                {
                    throw OMErrors.OMcreate(1, this, "OMTbl");
                }
            }
        }

        /// <summary>
        /// Asks the servers once each; false when none could be reached.
        /// </summary>
        protected static bool checkLicenseReached(IList oSrvrs)
        {
            for (int i = 0; i < oSrvrs.Count; i++)
            {
                try
                {
                    askLicense((string)oSrvrs[i], null, 10);
                    return true;
                }
                catch (Exception)
                {
                    // not reached: try the next one
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the rows of the file after the rows already loaded.
        /// </summary>
        public virtual void OMloadTbl(string sFileName)
        {
            string sText;

            if (sFileName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMloadTbl");
            }
            try
            {
                sText = File.ReadAllText(sFileName);
            }
            catch (FileNotFoundException)
            {
                throw OMErrors.OMcreate(1, this, "OMloadTbl");
            }
            catch (DirectoryNotFoundException)
            {
                throw OMErrors.OMcreate(1, this, "OMloadTbl");
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(1001, this, "OMloadTbl");
            }
            parse(sText);
        }

        public virtual void OMloadTbl(string sFileName, string sKey)
        {
            byte[] ayData;

            if (sFileName == null || sKey == null)
            {
                throw OMErrors.OMcreate(11, this, "OMloadTbl");
            }
            try
            {
                ayData = File.ReadAllBytes(sFileName);
            }
            catch (FileNotFoundException)
            {
                throw OMErrors.OMcreate(1, this, "OMloadTbl");
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(1001, this, "OMloadTbl");
            }
            string sText = null;
            try
            {
                using (ICryptoTransform oDecryptor = cipher(sKey).CreateDecryptor())
                {
                    sText = Encoding.UTF8.GetString(oDecryptor.TransformFinalBlock(ayData, 0, ayData.Length));
                }
            }
            catch (CryptographicException)
            {
            }
            // written with another key
            if (sText == null || !sText.StartsWith(KEYED_HEADER))
            {
                throw OMErrors.OMcreate(6, this, "OMloadTbl");
            }
            parse(sText);
        }

        public virtual void OMwriteTbl(string sFileName)
        {
            if (sFileName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMwriteTbl");
            }
            try
            {
                File.WriteAllText(sFileName, format());
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(1001, this, "OMwriteTbl");
            }
        }

        public virtual void OMwriteTbl(string sFileName, string sKey)
        {
            if (sFileName == null || sKey == null)
            {
                throw OMErrors.OMcreate(11, this, "OMwriteTbl");
            }
            byte[] ayText = Encoding.UTF8.GetBytes(KEYED_HEADER + format());
            try
            {
                using (ICryptoTransform oEncryptor = cipher(sKey).CreateEncryptor())
                {
                    File.WriteAllBytes(sFileName, oEncryptor.TransformFinalBlock(ayText, 0, ayText.Length));
                }
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(1001, this, "OMwriteTbl");
            }
        }

        public virtual void OMclearTbl()
        {
            PRO_oRows.Clear();
        }

        public virtual int OMgetNumRows()
        {
            return PRO_oRows.Count;
        }

        /// <summary>
        /// One past the last column the row has a cell for.
        /// </summary>
        public virtual int OMgetNumCols(int iRow)
        {
            return row(iRow, "OMgetNumCols").Count;
        }

        public virtual bool OMisDefined(int iRow, int iCol)
        {
            if (iRow < 0 || iRow >= PRO_oRows.Count || iCol < 0)
            {
                return false;
            }
            IList oRow = (IList)PRO_oRows[iRow];
            return iCol < oRow.Count && oRow[iCol] != null;
        }

        /// <summary>
        /// Error 7 when the cell is undefined.
        /// </summary>
        public virtual string OMgetItem(int iRow, int iCol)
        {
            if (!OMisDefined(iRow, iCol))
            {
                throw OMErrors.OMcreate(7, this, "OMgetItem");
            }
            return (string)((IList)PRO_oRows[iRow])[iCol];
        }

        /// <summary>
        /// Sets a cell, adding rows and columns up to it as needed.
        /// </summary>
        public virtual void OMupdateItem(int iRow, int iCol, string sValue)
        {
            if (iRow < 0 || iCol < 0 || sValue == null)
            {
                throw OMErrors.OMcreate(6, this, "OMupdateItem");
            }
            while (PRO_oRows.Count <= iRow)
            {
                PRO_oRows.Add(new ArrayList());
            }
            IList oRow = (IList)PRO_oRows[iRow];
            while (oRow.Count <= iCol)
            {
                oRow.Add(null);
            }
            oRow[iCol] = sValue;
        }

        public virtual void OMdeleteItem(int iRow, int iCol)
        {
            if (!OMisDefined(iRow, iCol))
            {
                throw OMErrors.OMcreate(7, this, "OMdeleteItem");
            }
            IList oRow = (IList)PRO_oRows[iRow];
            oRow[iCol] = null;
            while (oRow.Count > 0 && oRow[oRow.Count - 1] == null)
            {
                oRow.RemoveAt(oRow.Count - 1);
            }
        }

        private IList row(int iRow, string sMethod)
        {
            if (iRow < 0 || iRow >= PRO_oRows.Count)
            {
                throw OMErrors.OMcreate(7, this, sMethod);
            }
            return (IList)PRO_oRows[iRow];
        }

        protected internal virtual void parse(string sText)
        {
            foreach (string sRawLine in sText.Split('\n'))
            {
                string sLine = sRawLine.TrimEnd('\r');

                if (sLine.Trim().Length == 0 || sLine.TrimStart().StartsWith("#"))
                {
                    continue;
                }

                IList oRow = new ArrayList();
                int i = 0;

                while (i <= sLine.Length)
                {
                    StringBuilder oCell = new StringBuilder();
                    bool bQuoted = false;

                    while (i < sLine.Length && sLine[i] == ' ')
                    {
                        i++;
                    }
                    if (i < sLine.Length && sLine[i] == '"')
                    {
                        bQuoted = true;
                        for (i++; i < sLine.Length; i++)
                        {
                            if (sLine[i] == '"')
                            {
                                if (i + 1 < sLine.Length && sLine[i + 1] == '"')
                                {
                                    oCell.Append('"');
                                    i++;
                                }
                                else
                                {
                                    i++;
                                    break;
                                }
                            }
                            else
                            {
                                oCell.Append(sLine[i]);
                            }
                        }
                        while (i < sLine.Length && sLine[i] != CELL_SEPARATOR)
                        {
                            i++;
                        }
                    }
                    else
                    {
                        while (i < sLine.Length && sLine[i] != CELL_SEPARATOR)
                        {
                            oCell.Append(sLine[i++]);
                        }
                    }

                    string sCell = bQuoted ? oCell.ToString() : oCell.ToString().Trim();
                    oRow.Add(bQuoted || sCell.Length > 0 ? sCell : null);
                    i++;
                }
                while (oRow.Count > 0 && oRow[oRow.Count - 1] == null)
                {
                    oRow.RemoveAt(oRow.Count - 1);
                }
                PRO_oRows.Add(oRow);
            }
        }

        protected internal virtual string format()
        {
            StringBuilder oBuf = new StringBuilder();

            foreach (IList oRow in PRO_oRows)
            {
                for (int i = 0; i < oRow.Count; i++)
                {
                    string sCell = (string)oRow[i];

                    if (i > 0)
                    {
                        oBuf.Append(CELL_SEPARATOR);
                    }
                    if (sCell == null)
                    {
                        continue;
                    }
                    if (sCell.Length == 0 || sCell.Trim() != sCell || sCell.IndexOf(CELL_SEPARATOR) >= 0 ||
                        sCell.IndexOf('"') >= 0 || sCell.StartsWith("#"))
                    {
                        oBuf.Append('"').Append(sCell.Replace("\"", "\"\"")).Append('"');
                    }
                    else
                    {
                        oBuf.Append(sCell);
                    }
                }
                oBuf.Append('\n');
            }
            return oBuf.ToString();
        }

        private static SymmetricAlgorithm cipher(string sKey)
        {
            Rfc2898DeriveBytes oDerive = new Rfc2898DeriveBytes(sKey, Encoding.UTF8.GetBytes("OMTbl.key"), 1000);
            Aes oAes = Aes.Create();

            oAes.Key = oDerive.GetBytes(32);
            oAes.IV = oDerive.GetBytes(16);
            return oAes;
        }
    }
}
