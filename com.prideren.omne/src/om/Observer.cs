using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Told by an Observable it was added to when that object notifies.
    /// </summary>
    public interface Observer
    {
        void update(Observable oObservable, object oArg);
    }
}
