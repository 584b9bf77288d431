namespace com.welteno.gallero
{
    using System.Windows.Forms;

    /// <summary>
    /// Currency pair watcher of the order book: passes the pair's prices to the switch window (message 1035) so profit and loss can be converted.
    /// </summary>
    public class CurrWatcher : SwitchWatcher
    {
        public CurrWatcher(Form oParent) : base(oParent, 1035, false)
        {
        }
    }
}
