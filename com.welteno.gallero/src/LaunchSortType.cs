namespace com.welteno.gallero
{
    /// <summary>
    /// Launch bar icon order, chosen from the Sort menu and kept in the saved application data.
    /// </summary>
    public enum LaunchSortType
    {
        WindowType,
        SettingsType,
        Name,
        Date
    }
}
