// Stands in for the Xceed DockingWindows component's enumerations (a small replacement written
// from 007's calls).
namespace Xceed.DockingWindows
{
    public enum ToolWindowState { Docked, AutoHide, AutoHidden }

    public enum DockPosition { Left, Right, Top, Bottom }
}
