using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Told of each change in the state of a connection (opened, closed, broken).
    /// </summary>
    public interface OMConnectionListener
    {
        void statusChange(OMConnectionEvent oEvent);
    }
}
