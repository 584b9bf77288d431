// Stands in for the Xceed Grid control's CellEditorManager (a small replacement written from 007's
// calls): the control a cell is edited with, and the property of it that holds the value.
using System.Reflection;
using System.Windows.Forms;
using Xceed.Grid;

namespace Xceed.Grid.Editors
{
    public class CellEditorManager
    {
        private readonly Control m_control;
        private readonly string m_propertyName;

        public CellEditorManager(Control control, string propertyName)
        {
            m_control = control;
            m_propertyName = propertyName;
        }

        public Control Control { get { return m_control; } }

        private PropertyInfo ValueProperty
        {
            get { return m_control.GetType().GetProperty(m_propertyName, BindingFlags.Public | BindingFlags.Instance); }
        }

        /// <summary>Puts a value in the editor's control (as text when the property is a string).</summary>
        public void SetControlValue(object value, Cell cell)
        {
            PropertyInfo oProperty = ValueProperty;
            if (oProperty == null || !oProperty.CanWrite) return;
            if (oProperty.PropertyType == typeof(string)) oProperty.SetValue(m_control, value == null ? string.Empty : value.ToString(), null);
            else if (value == null || oProperty.PropertyType.IsInstanceOfType(value)) oProperty.SetValue(m_control, value, null);
            else oProperty.SetValue(m_control, System.Convert.ChangeType(value, oProperty.PropertyType), null);
        }

        public object GetControlValue()
        {
            PropertyInfo oProperty = ValueProperty;
            return oProperty == null ? null : oProperty.GetValue(m_control, null);
        }
    }
}
