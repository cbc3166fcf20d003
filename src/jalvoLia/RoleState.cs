using UnityEngine;

namespace jalvoLia
{
    public enum RoleState
    {
        /// <summary>
        /// Values are explicit, so they stay fixed if members are reordered. Init is 0, the
        /// default.
        /// </summary>
        Init  = 0, //初始化
        Gaming = 1, //游戏
        Pause = 2,  //暂停
        Die = 3, //英雄死亡
        Idel = 4, //空闲状态
    }
}
