namespace com.welteno.gallero
{
    /// <summary>
    /// The user's leader/follower role with an indicator source.
    /// </summary>
    public enum LFType
    {
        NONE,
        Leader,
        Follower,
        LeaderFollower
    }
}
