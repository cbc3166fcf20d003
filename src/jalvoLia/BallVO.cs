/*
 * Plain value struct with one ball's setup: start position, motion, split, hit, coin, effect and
 * item numbers.
 */
using UnityEngine;


namespace jalvoLia
{
    public struct BallVO
    {
        #region 参数
        public Vector3 InitPos;
        public int BallID;
        public int Type;
        public int DivideCount;
        public int DivideValue;
        public float HitCount;
        public int Dir;
        public float RatateSpeed;
        /// <summary>
        /// Jagged array that is null in a default struct. Each inner array is allocated separately
        /// and may differ in length.
        /// </summary>
        public CoinVO[][] CoinDatas;
        public float MoveSpeed;
        public float Scale;
        public int ShowValue;
        public int DivideID;
        public float HitEffect;
        public float BombScale;
        public float Shake;
        public int HasItem;
        //0表示没有，1表示左边，2表示右边
        public int ChildFlag;
        public bool isLaserHit;
        #endregion
    }
}
