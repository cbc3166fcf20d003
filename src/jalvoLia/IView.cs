using System;
using UnityEngine;

namespace jalvoLia
{
    public interface IView
    {

        /// <summary>
        ///游戏初始化
        /// </summary>
        void OnInit();


        /// <summary>
        ///加载资源
        /// </summary>
        void OnLoad();

        /// <summary>
        ///加载结束显示内容
        /// </summary>
        void OnShow(Action callback);


        /// <summary>
        ///卸载界面
        /// </summary>
        void OnHide(Action callback);

        /// <summary>
        /// 销毁View
        /// </summary>
        void OnDestory();

        /// <summary>
        /// 监听父视图事件
        /// </summary>
        void OnRegister();

        /// <summary>
        /// 取消监听事件
        /// </summary>
        void OnRemove();

    }
}
