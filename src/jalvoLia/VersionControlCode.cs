namespace jalvoLia
{
    /// <summary>
    /// Values of GameSettingPrefsData.GameVersionControlCode, an int, so they are int constants
    /// (the same numbers as GameVersionControlCodeEnum).
    /// </summary>
    public static class VersionControlCode
    {
        /// <summary>
        /// The dandelion scene; BeadBallControllerByJalvoLia skips the idle bounce for code 1.
        /// </summary>
        public const int DandelionVersion = 1;
    }
}
