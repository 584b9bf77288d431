// Stands in for the Xceed DockingWindows component's DockLayoutManager (a small replacement written
// from 007's calls): it docks its tool windows at the edges of a host control and saves and loads
// their layout (state, edge, size and visibility by key).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Xceed.DockingWindows
{
    public class DockLayoutManager
    {
        private readonly Control m_host;
        private readonly ToolWindowCollection m_windows;
        private int m_suspend;

        public DockLayoutManager(Control hostContainer, Control clientControl)
        {
            m_host = hostContainer;
            m_windows = new ToolWindowCollection(this);
        }

        public bool AllowAutoHide { get; set; }

        public ToolWindowCollection ToolWindows { get { return m_windows; } }

        public void SuspendLayout()
        {
            m_suspend++;
            if (m_host != null) m_host.SuspendLayout();
        }

        public void ResumeLayout()
        {
            if (m_suspend == 0) return;
            m_suspend--;
            if (m_host != null) m_host.ResumeLayout();
        }

        internal void Arrange(ToolWindow oWindow)
        {
            if (m_host == null) return;
            if (oWindow.Parent != m_host) m_host.Controls.Add(oWindow);
            switch (oWindow.m_position)
            {
                case DockPosition.Right: oWindow.Dock = DockStyle.Right; break;
                case DockPosition.Top: oWindow.Dock = DockStyle.Top; break;
                case DockPosition.Bottom: oWindow.Dock = DockStyle.Bottom; break;
                default: oWindow.Dock = DockStyle.Left; break;
            }
            if (oWindow.State == ToolWindowState.AutoHidden) oWindow.Visible = false;
        }

        /// <summary>Writes one line per tool window: key, state, edge, width, height, visible.</summary>
        public void SaveLayout(Stream stream)
        {
            StreamWriter oWriter = new StreamWriter(stream);
            foreach (ToolWindow oWindow in m_windows)
                oWriter.WriteLine(string.Join("\t", new string[] { oWindow.Key ?? string.Empty, oWindow.State.ToString(),
                    oWindow.m_position.ToString(), oWindow.Width.ToString(), oWindow.Height.ToString(), oWindow.Visible.ToString() }));
            oWriter.Flush();
        }

        /// <summary>Applies a layout written by SaveLayout to the tool windows with the same keys.</summary>
        public void LoadLayout(Stream stream)
        {
            StreamReader oReader = new StreamReader(stream);
            string sLine;
            while ((sLine = oReader.ReadLine()) != null)
            {
                string[] oParts = sLine.Split('\t');
                if (oParts.Length < 6) continue;
                foreach (ToolWindow oWindow in m_windows)
                {
                    if ((oWindow.Key ?? string.Empty) != oParts[0]) continue;
                    oWindow.m_position = (DockPosition)Enum.Parse(typeof(DockPosition), oParts[2]);
                    oWindow.Size = new System.Drawing.Size(int.Parse(oParts[3]), int.Parse(oParts[4]));
                    oWindow.State = (ToolWindowState)Enum.Parse(typeof(ToolWindowState), oParts[1]);
                    oWindow.Visible = bool.Parse(oParts[5]);
                }
            }
        }
    }

    /// <summary>The tool windows of a DockLayoutManager; adding one docks it in the host.</summary>
    public class ToolWindowCollection : IEnumerable<ToolWindow>
    {
        private readonly DockLayoutManager m_manager;
        private readonly List<ToolWindow> m_list = new List<ToolWindow>();

        internal ToolWindowCollection(DockLayoutManager oManager)
        {
            m_manager = oManager;
        }

        public void Add(ToolWindow toolWindow)
        {
            m_list.Add(toolWindow);
            toolWindow.m_manager = m_manager;
            m_manager.Arrange(toolWindow);
        }

        public IEnumerator<ToolWindow> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
