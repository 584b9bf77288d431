using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// One leg line of a strategy order confirmation, in the colour of its side.
    /// </summary>
    public class MsgText
    {
        public string sText;
        public Color oColor;
    }
}
