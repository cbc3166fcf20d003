/// <summary>
/// Proxy name strings; MAIN shares "MAIN" with Mediators.MAIN.
/// </summary>
public static class Proxys
{
    public const string MAIN = "MAIN";
    public const string GAMING = "GAMING";
}
