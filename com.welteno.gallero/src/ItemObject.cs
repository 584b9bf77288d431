namespace com.welteno.gallero
{
    /// <summary>
    /// A ComboBoxInc entry: shows its value and is found by its key.
    /// </summary>
    public class ItemObject
    {
        public string Key;
        public string Value;

        public ItemObject(string sKey, string sValue)
        {
            Key = sKey;
            Value = sValue;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
