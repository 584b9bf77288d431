/*
 * Observable subclass whose change() calls setChanged, letting outside code mark it changed.
 */
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
    public class Flasher : Observable
    {
        public Flasher()
        {
        }

        public void change()
        {
            setChanged();
        }
    }
}
