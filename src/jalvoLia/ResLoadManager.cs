/*
 * Instantiates prefabs from Resources, optionally by cloning templates made in advance. PreLoad
 * keeps one instance per path under an inactive container. ResLoad clones that template when asked
 * to and when one exists, and otherwise loads and instantiates from Resources directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class ResLoadManager : Singleton<ResLoadManager>
    {
        private Dictionary<string, GameObject> _pool;
        private GameObject _preResContainer;

        private ResLoadManager()
        {
            _pool = new Dictionary<string, GameObject>();
        }

        public void PreLoad(params string[] resPaths)
        {
            if (_preResContainer == null)
            {
                _preResContainer = new GameObject("PreResContainer");
                // Because the container is inactive, templates sit in the scene without running.
                // Clones made without a parent keep the template's own active flag, so they come
                // out active.
                _preResContainer.SetActive(false);
            }
            foreach (var _resPath  in resPaths)
            {
                // A path that is already loaded is logged and skipped, so each path keeps its
                // first template.
                if (!_pool.ContainsKey(_resPath))
                {
                    var go = Object.Instantiate(Resources.Load(_resPath), _preResContainer.transform) as GameObject;
                    _pool.Add(_resPath, go);
                }
                else
                {
                    Debug.LogError("PreLoad Key is exist:" + _resPath);
                }
            }
        }

        public T ResLoad<T>(string resPath, bool isPreLoad) where T : MonoBehaviour
        {
            // A template is used only when the flag is set and the path was preloaded. A clone
            // without a T component falls through to a fresh Resources load.
            if (isPreLoad && _pool.ContainsKey(resPath))
            {
                var go = Object.Instantiate(_pool[resPath]);
                var item = go.GetComponent<T>();
                if (item != null)
                {
                    return item;
                }
            }
            return Object.Instantiate(Resources.Load<T>(resPath));
        }

        public GameObject ResLoad(string resPath, bool isPreLoad)
        {
            if (isPreLoad && _pool.ContainsKey(resPath))
            {
                return Object.Instantiate(_pool[resPath]);
            }
            return Object.Instantiate(Resources.Load(resPath)) as GameObject;
        }
    }
}
