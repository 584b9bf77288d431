using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose
{
    public class Flasher : Observable
    {
        public Flasher()
        {
        }

        /// <summary>
        /// Only sets the changed mark; whether and when observers are notified depends on the
        /// Observable base.
        /// </summary>
        public void change()
        {
            setChanged();
        }
    }
}
