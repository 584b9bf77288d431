namespace com.welteno.gallero
{
    /// <summary>
    /// Columns of a saved recent login (a row of the recent logins table).
    /// </summary>
    public enum RecentLogins
    {
        UserId,
        Password,
        System,
        Gateway,
        Source,
        Agg,
        SelLoad,
        Disabled,
        SystemDisp,
        GatewayDisp,
        UserIdDisp,
        PasswordDisp,
        UserIdMkt,
        PasswordMkt,
        SystemMkt,
        GatewayMkt,
        AggMkt,
        DisabledMkt,
        IsHost,
        IsClient
    }
}
