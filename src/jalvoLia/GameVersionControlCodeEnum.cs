/*
 * Two version codes; OfficialParent is 0, so it is the default.
 */
namespace jalvoLia
{
    public enum GameVersionControlCodeEnum
    {
        OfficialParent = 0,
        DandelionParent = 1,
    }
}
