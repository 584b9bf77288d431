namespace com.welteno.gallero
{
    using System.Windows.Forms;

    /// <summary>
    /// Order book market data watcher: passes each broadcast update for the book's symbol to the book's switch window (message 1026).
    /// </summary>
    public class BrdWatcher : SwitchWatcher
    {
        public BrdWatcher(Form oParent) : base(oParent, 1026, false)
        {
        }
    }
}
