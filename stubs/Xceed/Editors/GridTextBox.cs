// Stands in for the Xceed Grid control's GridTextBox (a small replacement written from 007's
// calls): the text box cells are edited with by default.
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
    public class GridTextBox : TextBox
    {
        public GridTextBox()
        {
            BorderStyle = BorderStyle.None;
        }
    }
}
