/// <summary>
/// Mediator names under which views register and remove their mediators (as in Mediators).
/// </summary>
public static class MediatorTypeName
{
    public const string BATTLE = Mediators.BATTLE;
    public const string BACKGROUND = Mediators.BACKGROUND;
}
