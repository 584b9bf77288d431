namespace com.welteno.gallero
{
    using System;

    /// <summary>Days of the week an automatic save runs on; combined as flags.</summary>
    [Flags]
    public enum Days
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }
}
