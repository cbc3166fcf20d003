/*
 * Effect ID constants as uint: the bomb action is 1, and hit effects 0 to 4 are 2 to 6.
 */
namespace jalvoLia
{
    public static class EffectConfig
    {
        #region Common
        //爆炸动作
        public const uint EFF_BOMB_ACTION = 1;
        public const uint EFF_HIT_0 = 2;
        public const uint EFF_HIT_1 = 3;
        public const uint EFF_HIT_2 = 4;
        public const uint EFF_HIT_3 = 5;
        public const uint EFF_HIT_4 = 6;
        #endregion

    }
}
