using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// RichTextBox that can print its text page by page: Print lays out the characters from
    /// iCharFrom on within the page margins and returns the index of the first character that did
    /// not fit, which is where the next page starts.
    /// </summary>
    public class RichTextBoxPrint : RichTextBox
    {
        public int Print(int iCharFrom, int iCharTo, PrintPageEventArgs oArgs)
        {
            try
            {
                string sText = Text;
                iCharTo = Math.Min(iCharTo, sText.Length);
                if (iCharFrom >= iCharTo)
                {
                    return iCharTo;
                }
                string sRest = sText.Substring(iCharFrom, iCharTo - iCharFrom);
                Rectangle oBounds = oArgs.MarginBounds;
                using (StringFormat oFormat = new StringFormat(StringFormat.GenericTypographic))
                {
                    oFormat.Trimming = StringTrimming.Word;
                    int iFitted, iLines;
                    oArgs.Graphics.MeasureString(sRest, Font, oBounds.Size, oFormat, out iFitted, out iLines);
                    if (iFitted <= 0)
                    {
                        // Nothing fits (e.g. a single over-long word): move on by one character
                        // so printing always ends.
                        iFitted = 1;
                    }
                    using (SolidBrush oBrush = new SolidBrush(ForeColor))
                    {
                        oArgs.Graphics.DrawString(sRest.Substring(0, iFitted), Font, oBrush, oBounds, oFormat);
                    }
                    return iCharFrom + iFitted;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return iCharTo;
            }
        }
    }
}
