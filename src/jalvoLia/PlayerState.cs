namespace jalvoLia
{
    /// <summary>
    /// Values of GameGlobalData.PlayerType: 0 is the new player still in the tutorial
    /// (GameGlobalData.IsTutorial), 1 the player who has left it.
    /// </summary>
    public enum PlayerState
    {
        Tutorial = 0,   //新手
        Official = 1,   //正式
    }
}
