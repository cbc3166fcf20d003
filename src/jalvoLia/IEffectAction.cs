using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 特效类
    /// </summary>
    public interface IEffectAction
    {
        /// <summary>
        /// 初始化和启动效果
        /// </summary>
        void Spawn(Vector3 pos);


        /// <summary>
        /// Same as Spawn(pos) with an explicit scale. What index selects is left to each
        /// implementation.
        /// </summary>
        void Spawn(Vector3 pos, Vector3 scale);

		void Spawn(Vector3 pos, Vector3 scale, int index);

		/// <summary>
		///清除效果
		/// </summary>
		void Clean();

      }
}
