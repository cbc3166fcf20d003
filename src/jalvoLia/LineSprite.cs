/*
 * Each LateUpdate, stretches and rotates the attached sprite so it spans from Positions[0] to
 * Positions[1], placing it at their midpoint in world space.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jalvoLia
{
    public class LineSprite : MonoBehaviour
    {
        public List<Vector3> Positions = new List<Vector3>()
        {
            Vector3.zero,Vector3.zero
        };

        protected SpriteRenderer _spriteRenderer;

        public SpriteRenderer Renderer{
            get { return _spriteRenderer; }
        }

        void Awake()
        {
            _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        }

        public void SetPosition(int index, Vector3 pos)
        {
            Positions[index] = pos;
        }

        void LateUpdate()
        {
            Vector2 direction = Positions[1] - Positions[0];
            float length = direction.magnitude;
            transform.position = (Positions[1] + Positions[0]) / 2;
            float spriteSizeX = _spriteRenderer.sprite.rect.size.x;
            // Example: points (0,0) and (3,4) with a 100-pixel-wide sprite give length 5, x scale
            // 5, centre (1.5,2) and an angle of 53.13 degrees.
            var size = length / spriteSizeX * 100;
            Vector3 s = Vector3.one;
            // Dividing by the parent's x sign and by its y scale cancels a mirrored or scaled
            // parent; a parent is required here.
            s.x = size / ((transform.parent.localScale.x > 0) ? 1 : (-1));
            s.y = 1 / transform.parent.localScale.y;
            transform.localScale = s;
            float angle = Vector2.SignedAngle(Vector2.right, direction);
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
    }
}
