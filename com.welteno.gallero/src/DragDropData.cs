using System;
using System.Collections;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// A symbol dragged or copied from one window to another: the symbol, exchange, the text the
    /// user entered for it, its token, its row index and the handle of the window it came from.
    /// Quote board rows also carry their text-row flag, colours, font and further selected rows.
    /// Serializable, so it can go on the clipboard; the font travels as its description.
    /// </summary>
    [Serializable]
    public class DragDropData
    {
        public string Symbol;
        public string Exchange;
        public string EnteredSym;
        public object Token;
        public int Index;
        public int Handle;

        public bool TextRow;
        /// <summary>
        /// Color.Empty when the row used the grid's default colour.
        /// </summary>
        public Color BackColor = Color.Empty;
        public Color ForeColor = Color.Empty;
        public ArrayList AdditionalRows = new ArrayList();

        private string PRI_sFontName;
        private float PRI_fFontSize;
        private FontStyle PRI_oFontStyle;

        public DragDropData(string sSymbol, string sExchange, string sEnteredSym, object oToken, int iIndex, int iHandle)
        {
            Symbol = sSymbol;
            Exchange = sExchange;
            EnteredSym = sEnteredSym;
            Token = oToken;
            Index = iIndex;
            Handle = iHandle;
        }

        public bool IsFontPresent
        {
            get { return PRI_sFontName != null; }
        }

        public void SetFont(Font oFont)
        {
            if (oFont == null)
            {
                PRI_sFontName = null;
                return;
            }
            PRI_sFontName = oFont.Name;
            PRI_fFontSize = oFont.Size;
            PRI_oFontStyle = oFont.Style;
        }

        /// <summary>
        /// Null when no font was set.
        /// </summary>
        public Font GetFont()
        {
            if (PRI_sFontName == null)
            {
                return null;
            }
            return new Font(PRI_sFontName, PRI_fFontSize, PRI_oFontStyle);
        }
    }
}
