/*
 * Collects GameObjects that should disappear, hiding each one at once or after a timer, and keeps
 * every one in a list until Destroy removes them all together and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class DestroyPool : Singleton<DestroyPool>
    {
        private List<GameObject> _pool = new List<GameObject>();


        public void Add(GameObject obj, float time)
        {
            
            // The null check covers an object that was already destroyed, for example by Destroy
            // below, before the timer fires.
            Timer.Register(time, () => { if (obj != null) obj.SetActive(false); });
            _pool.Add(obj);
        }

        public void Add(GameObject obj)
        {
            obj.SetActive(false);
            _pool.Add(obj);
        }


        public void Destroy()
        {
            for (int i = 0; i < _pool.Count; i++)
            {
                GameObject.Destroy(_pool[i]);
            }


            _pool.Clear();
        }
    }
}
