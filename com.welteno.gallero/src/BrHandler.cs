namespace com.welteno.gallero
{
    using System.Windows.Forms;

    /// <summary>
    /// Bracket order watcher of the order book and chart: passes each bracket target or stop update to the window's switch (message 1051), which tells them apart by field 54466.
    /// </summary>
    public class BrHandler : SwitchWatcher
    {
        public BrHandler(Form oParent) : base(oParent, 1051, true)
        {
        }
    }
}
