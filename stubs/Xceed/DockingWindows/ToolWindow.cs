// Stands in for the Xceed DockingWindows component's ToolWindow (a small replacement written from
// 007's calls): a user control that a DockLayoutManager docks at an edge of its host form.
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.DockingWindows
{
    public class ToolWindow : UserControl
    {
        private ToolWindowState m_state = ToolWindowState.Docked;
        private Color m_borderColor = SystemColors.ControlDark;
        internal DockPosition m_position = DockPosition.Left;
        internal DockLayoutManager m_manager;

        public ToolWindow()
        {
        }

        /// <summary>The name the layout is saved under.</summary>
        public string Key { get; set; }

        public Rectangle FloatingWindowBounds { get; set; }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        /// <summary>Docked and AutoHide show the window at its edge; AutoHidden hides it.</summary>
        public ToolWindowState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                if (m_manager != null) m_manager.Arrange(this);
            }
        }

        /// <summary>Docks a tool window at an edge of the host.</summary>
        public void DockTo(ToolWindow toolWindow, DockPosition position)
        {
            toolWindow.m_position = position;
            toolWindow.State = ToolWindowState.Docked;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, m_borderColor, ButtonBorderStyle.Solid);
        }
    }
}
