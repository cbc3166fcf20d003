/*
 * Base class for spawned roles. InitAwake caches the transform and every child SpriteRenderer,
 * including inactive ones. Init names the object after its resource path, reparents it, shifts its
 * sorting orders and resets its local transform through GameUtils.
 */
using UnityEngine;

namespace jalvoLia
{
    public class RoleBase : MonoBehaviour
    {

        public GameObject objFire;
        protected Transform _tran;
        public Transform tran
        {
            get
            {
                return _tran;
            }
        }

        protected SpriteRenderer[] _renderers;

        protected void InitAwake()
        {
            _tran = transform;
            _renderers = GetComponentsInChildren<SpriteRenderer>(true);
        }

        public virtual void Init(PlayerVO vo, Transform parent)
        {
            name = vo.name;
            SetParent(parent);
            GameUtils.InitTranLocal(_tran);
        }

        protected virtual void SetParent(Transform parent, int orderInLayer=-1)
        {
            if (parent != null)
            {
                _tran.SetParent(parent);
            }
            // With no explicit order, the parent's local z is truncated to an int and added to
            // each renderer's sortingOrder; for example, a z of 3.7 adds 3.
            int order = orderInLayer < 0 ? (int)parent.localPosition.z : orderInLayer;
            for (int i = 0; i < _renderers.Length; i++)
            {
                SpriteRenderer sprite = _renderers[i];
                sprite.sortingOrder += order;
            }
        }
    }
}
