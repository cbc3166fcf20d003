/*
 * Enum with a single member, Common, which is also its default.
 */
namespace jalvoLia
{
    public enum GunType
    {
        //普通的炮台
        Common,
    }
}
