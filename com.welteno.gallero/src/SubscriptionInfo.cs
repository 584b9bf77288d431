namespace com.welteno.gallero
{
    /// <summary>
    /// One field of a watch subscription: the field id and the value it is keyed on.
    /// </summary>
    public class SubscriptionInfo
    {
        public int Key;
        public string Value;
    }
}
