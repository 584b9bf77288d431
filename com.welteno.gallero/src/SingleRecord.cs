using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Key/value pair with an untyped tag, as the account and IB combo lists keep them.
    /// </summary>
    [Serializable]
    public class SingleRecord : SingleRecord<object>
    {
    }
}
