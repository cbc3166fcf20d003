/*
 * Value struct of float angles, speeds and times for one parachute box; every field defaults to
 * zero.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct ParachuteBoxVO
    {
        #region Fields
        public float BoxAngle;  //出现的立体角度
        public float BoxSpeed;  //移动速度
        public float ParachuteAngle;  //运动方向与水平方向的夹角
        public float ParachuteSpeed;  //降落速度
        public float FlashTime;//发光起始时间
        public float EndTime; //破裂时间
        #endregion

    }
}
