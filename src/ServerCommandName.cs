/// <summary>
/// Notifications sent when server-side values change (as in Mediators).
/// </summary>
public static class ServerCommandName
{
    public const string SET_DIAMOND = "SET_DIAMOND";
    public const string SET_HEART = "SET_HEART";
}
