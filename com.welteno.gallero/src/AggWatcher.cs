namespace com.welteno.gallero
{
    using System.Windows.Forms;

    /// <summary>
    /// Aggregated market data watcher, used instead of BrdWatcher when the feed is aggregated: passes each update to the switch window (message 1027).
    /// </summary>
    public class AggWatcher : SwitchWatcher
    {
        public AggWatcher(Form oParent) : base(oParent, 1027, false)
        {
        }
    }
}
