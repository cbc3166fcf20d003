/// <summary>
/// Notifications sent when server-side values change (as in Mediators).
/// </summary>
public static class ServerCommandName
{
    public const string SET_DIAMOND = Mediators.SET_DIAMOND;
    public const string SET_HEART = Mediators.SET_HEART;
}
