/*
 * Base class for a UI screen backed by one prefab instance, tracking whether it is loaded,
 * initialised and shown. The first OnShow runs OnLoad and then OnInit, and every OnShow activates
 * the root. OnHide deactivates the root at once, while Hide animates the scale to zero before
 * deactivating. The root must be created through CreateView before OnShow or OnHide touch it.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace jalvoLia
{
    public class UIView : IView
    {
        private bool _IsInit;
        private bool _IsLoad;
        private bool _IsShow;
        private GameObject _Root;

        public bool IsInit
        {
            get { return _IsInit; }
        }

        public bool IsLoad
        {
            get { return _IsLoad; }
        }

        public bool IsShow
        {
            get { return _IsShow; }
        }

        public GameObject Root
        {
            get { return _Root; }
        }

        public virtual void OnInit()
        {
            _IsInit = true;
        }

        public virtual void OnLoad()
        {
            _IsLoad = true;
        }

        /// <summary>
        /// The base version ignores callback.
        /// </summary>
        public virtual void OnShow(Action callback = null)
        {
            if (!_IsLoad)
            {
                OnLoad();
            }
            if (!_IsInit)
            {
                OnInit();
            }
            if (!_IsShow)
            {
                _IsShow = true;
                _Root.SetActive(_IsShow);
            }
        }

        public virtual void OnHide(Action callback = null)
        {
            if (_IsShow)
            {
                _IsShow = false;
                _Root.SetActive(_IsShow);
            }
        }

        public void Show(Transform tran, Vector3 to)
        {
            tran.localScale = Vector3.zero;
            // Pops in from zero scale over 0.3 seconds; OutBack briefly overshoots the target
            // scale.
            tran.DOScale(to, 0.3f).SetAutoKill(true).SetEase(Ease.OutBack);
        }

        public void Hide(Transform tran, Action callback = null)
        {
            // Unlike OnHide, the shown flag and the active root stay as they are until the
            // 0.3-second shrink ends; callback then runs even if the view was already hidden.
            tran.DOScale(Vector3.zero, 0.3f).SetAutoKill(true).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                if (_IsShow)
                {
                    _IsShow = false;
                    _Root.SetActive(_IsShow);
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }
        
        public virtual void OnDestory()
        {

        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        protected void CreateView(string path, Transform parent = null)
        {
            // Loads the prefab from Resources by path and instantiates it, then parents it when a
            // parent is given and passes its transform to the GameUtils helpers.
            _Root = GameObject.Instantiate(Resources.Load(path)) as GameObject;
            Transform tran = _Root.transform;
            if (parent != null)
            {
                tran.SetParent(parent);
            }
            GameUtils.SetTranOrigin(tran);
            GameUtils.SetUIStretch(tran);
        }
    }
}
