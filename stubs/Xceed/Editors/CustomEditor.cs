// Stands in for the Xceed Grid control's CustomEditor (a small replacement written from 007's
// calls): any WinForms control used as a cell editor through one of its properties.
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
    public class CustomEditor : CellEditorManager
    {
        public CustomEditor(Control control, string propertyName, bool inPlace) : base(control, propertyName)
        {
        }
    }
}
