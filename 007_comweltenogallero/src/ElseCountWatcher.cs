using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// A meter subscription shared by every window that watches one symbol: the engine's counter,
    /// how many windows hold it, and the message count and latency last read from it with the
    /// second they were read in (-1 before the first read).
    /// </summary>
    public class ElseCountWatcher
    {
        public ElseCounter ElseCounter;
        public int Count = 1;
        public int PUB_iLastSec = -1;
        public long PUB_iMessages;
        public double PUB_dLatency;

        public ElseCountWatcher(ElseCounter oCounter)
        {
            ElseCounter = oCounter;
        }
    }
}
