namespace com.welteno.gallero
{
    /// <summary>What is done with the user settings once they have been fetched.</summary>
    public enum WhatToDo
    {
        Save,
        SaveDefault,
        ClearDefault,
        SavePreferences
    }
}
