/// <summary>
/// Mediator names under which views register and remove their mediators (as in Mediators).
/// </summary>
public static class MediatorTypeName
{
    public const string BATTLE = "BATTLE";
    public const string BACKGROUND = "BACKGROUND";
}
