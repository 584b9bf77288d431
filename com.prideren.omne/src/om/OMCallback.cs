using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Marks every callback a device can call; the typed interfaces below carry the call itself.
    /// </summary>
    public interface OMCallback
    {
    }
}
