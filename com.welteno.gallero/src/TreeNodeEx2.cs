using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Tree node that keeps its untranslated text in AccessibleDescription, so it can be
    /// translated again when the language changes.
    /// </summary>
    [Serializable]
    public class TreeNodeEx2 : TreeNode
    {
        public string AccessibleDescription;

        public TreeNodeEx2(string sText) : base(sText)
        {
        }
    }
}
