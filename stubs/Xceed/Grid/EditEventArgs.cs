// Stands in for the Xceed Grid control's cell-edit event arguments (a small replacement written
// from 007's calls).
using System;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public delegate void EnteringEditEventHandler(object sender, EnteringEditEventArgs e);
    public delegate void LeavingEditEventHandler(object sender, LeavingEditEventArgs e);
    public delegate void EditLeftEventHandler(object sender, EditLeftEventArgs e);

    public class EnteringEditEventArgs : EventArgs
    {
        private readonly CellEditorManager m_editor;

        public EnteringEditEventArgs(CellEditorManager cellEditor)
        {
            m_editor = cellEditor;
        }

        public CellEditorManager CellEditor { get { return m_editor; } }
        public bool Cancel { get; set; }
    }

    public class LeavingEditEventArgs : EventArgs
    {
        private readonly CellEditorManager m_editor;

        public LeavingEditEventArgs(CellEditorManager cellEditor, object newValue)
        {
            m_editor = cellEditor;
            NewValue = newValue;
        }

        public CellEditorManager CellEditor { get { return m_editor; } }
        public object NewValue { get; set; }
        public bool Cancel { get; set; }
    }

    public class EditLeftEventArgs : EventArgs
    {
    }
}
