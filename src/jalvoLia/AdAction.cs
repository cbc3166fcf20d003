/*
 * Base class for per-ad-type handlers. AdManager creates one instance for a whole group of ids,
 * copies its Adevent listener into the SDK arguments and stores a completion callback through the
 * write-only onComplete property. The virtual On* hooks are empty here and _event is never
 * assigned, so subclasses supply both.
 */
using System;
using UnityEngine;

namespace jalvoLia
{
    public class AdAction
    {
        protected bool _isLoade;
        protected AdEventListen _event;

        protected Action<bool> _onComplete;
        //广告重新加载
        protected float _reloadTime = 10;

        public AdAction()
        {
        }

        public AdEventListen Adevent
        {
            get {
                return _event;
            }
        }

        public Action<bool> onComplete
        {
            set
            {
                _onComplete = value;
            }
        }


        public virtual void OnLoad(string id)
        {
        }

        public virtual void OnClick(string id)
        {
        }

        public virtual void OnClose(string id)
        {
        }

        public virtual void OnShow(string id)
        {
        }

        public virtual void OnReward(string id,string type,float cost)
        {
        }

        public virtual void OnError(string id,string msg)
        {
        }

    }
}
