namespace com.welteno.gallero
{
    /// <summary>
    /// Plain values the binary contracts board compares with: a loop start and the success code
    /// a request call returns.
    /// </summary>
    public static class CONSTANTS
    {
        public const int VALUE_ZERO = 0;
        public const int VALUE_ONE = 1;
    }
}
