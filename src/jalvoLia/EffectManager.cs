/*
 * Keeps a pool of EffectBehaviour instances grouped by an order string, plus a table of
 * IEffectAction objects keyed by uint. Effects add themselves in Awake, and callers take an
 * inactive one with GetEffect. Pause, Play, Stop and Clean act on every active effect in a group.
 * Remove drops a group's references without touching its objects, while Destroy destroys the
 * objects but keeps the emptied group key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class EffectManager : Singleton<EffectManager>
    {
        private Dictionary<string, List<EffectBehaviour>> _poolDic;
        private Dictionary<uint, IEffectAction> _effDic;

        /// <summary>
        /// Private, so code outside the class cannot call new; the code shown reaches the instance
        /// through Singleton&lt;EffectManager&gt;.Instance.
        /// </summary>
        private EffectManager()
        {
            _poolDic = new Dictionary<string, List<EffectBehaviour>>();
            _effDic = new Dictionary<uint, IEffectAction>();
        }

        /// <summary>
        /// A duplicate key is ignored, so the first action registered for a key stays.
        /// </summary>
        public void AddEffAction(uint key,IEffectAction action)
        {
            if(!_effDic.ContainsKey(key))
            {
                _effDic.Add(key, action);
            }
        }

        /// <summary>
        /// An unknown key gives null rather than throwing.
        /// </summary>
        public IEffectAction GetEffAction(uint key)
        {
            if (_effDic.ContainsKey(key))
            {
                return _effDic[key];
            }

            return null;
        }

        /// <summary>
        /// The group list is created on first use; the same effect added twice appears twice.
        /// </summary>
        public void Add(string order, EffectBehaviour effect)
        {
            if (_poolDic.ContainsKey(order))
            {
                _poolDic[order].Add(effect);
            }
            else
            {
                List<EffectBehaviour> tempList = new List<EffectBehaviour>();
                tempList.Add(effect);
                _poolDic.Add(order, tempList);
            }
        }

        public void Remove(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                _poolDic[order].Clear();
                _poolDic.Remove(order);
            }
        }

        public void Pause(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    // Inactive effects are skipped, so pooled ones waiting to be handed out by
                    // GetEffect are left alone.
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Pause();
                    }
                }
            }
        }

        public void Play(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Play();
                    }
                }
            }
        }

        public void Stop(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first inactive effect in the group, or null when all are active or the order
        /// is unknown. It does not activate the effect, so until the caller does, another call
        /// returns the same one.
        /// </summary>
        public EffectBehaviour GetEffect(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (!list[i].gameObject.activeSelf)
                    {
                        return list[i];
                    }
                }

                return null;
            }
            return null;
        }

        public void Clean(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Clean();
                    }
                }
            }
        }

        /// <summary>
        /// Each listed group's game objects are destroyed and its list emptied, but the key stays,
        /// so later Add calls reuse that list; unknown orders are skipped.
        /// </summary>
        public void Destroy(string[] orders)
        {
            for (int i = 0; i < orders.Length; i++)
            {
                if (_poolDic.ContainsKey(orders[i]))
                {
                    List<EffectBehaviour> list = _poolDic[orders[i]];
                    for (int ii = 0; ii < list.Count; ii++)
                    {
                        UnityEngine.Object.Destroy(list[ii].gameObject);
                    }
                    list.Clear();
                }
            }
        }
    }
}
