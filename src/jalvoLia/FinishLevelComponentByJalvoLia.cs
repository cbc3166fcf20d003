/*
 * Handles the level's finish block. A ball controller that collides with it, or enters it as a
 * trigger while invincible, calls GamePass, shows the Win_1 child, plays a scale bounce on
 * ModelMesh and is stopped through MoveUp(false). The two handlers do the same thing because the
 * collider becomes a trigger in invincible mode. Other colliders that carry a Painter and belong
 * to a ball with a controller get a UV painter made through ModulePart.CreateUVPainter.
 */
using UnityEngine;

namespace jalvoLia
{
    public class FinishLevelComponentByJalvoLia : MonoBehaviour
    {
        public GameObject DebugRrefabParts;
        public GameObject ModelMesh;
        public MeshRenderer TopMesh;
        public Transform TransWin;

        private BeadBallByJalvoLia _beadBall;

        // Use this for initialization
        void Start()
        {
            // Win_1 is looked up and hidden in Start; a SetWin call before Start uses whatever
            // TransWin holds from the inspector.
            TransWin = transform.Find("Win_1");
            SetWin(false);
        }

        public void SetWin(bool judge)
        {
            TransWin.gameObject.SetActive(judge);
        }
        public void SetMainColor(Color col)
        {
            if (TopMesh)
            {
                TopMesh.material.color = col;
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            BeadBallControllerByJalvoLia controller = collision.gameObject.GetComponent<BeadBallControllerByJalvoLia>();
            if (controller != null)
            {
                GameLogicControl.Instance.GamePass();
                SetWin(true);
                OnScale();
                controller.MoveUp(false);
            }
        }

        public void OnScale()
        {
            // The steps are 1.2×, 0.92×, 1.05× and back to base on x and z, with y unchanged. A
            // base of (1, 1, 1) goes to (1.2, 1, 1.2) over 0.2 seconds, then (0.92, 1, 0.92),
            // (1.05, 1, 1.05) and (1, 1, 1), for 0.51 seconds in total.
            Vector3 baseScale = ModelMesh.transform.localScale;
            Vector3 stretchScale = ModelMesh.transform.localScale*1.2f;
            Vector3 squashScale = ModelMesh.transform.localScale*0.92f;
            Vector3 settleScale = ModelMesh.transform.localScale*1.05f;
            stretchScale.y = baseScale.y;
            squashScale.y = baseScale.y;
            settleScale.y = baseScale.y;
            EffectController effectController = ModelMesh.GetComponent<EffectController>();
            // While a bounce is still running, a new hit adds no steps and plays no sound, so
            // bounces do not stack.
            if (effectController && !effectController.HasEffects())
            {
                effectController.AddEffect(new ScaleComponent(baseScale, stretchScale, 0.2f, false));
                effectController.AddEffect(new ScaleComponent(stretchScale, squashScale, 0.15f, false));
                effectController.AddEffect(new ScaleComponent(squashScale, settleScale, 0.1f, false));
                effectController.AddEffect(new ScaleComponent(settleScale, baseScale, 0.06f, false));
                
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.BallBrick);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            BeadBallControllerByJalvoLia controller = other.gameObject.GetComponent<BeadBallControllerByJalvoLia>();
            if (controller != null)
            {
                GameLogicControl.Instance.GamePass();
                SetWin(true);
                OnScale();
                controller.MoveUp(false);
            }
            else if (other.GetComponent<Painter>() != null)
            {
                // The painter's ball is looked up through its parents, and both the ball and its
                // controller must exist before a painter is made.
                _beadBall = other.GetComponentInParent<BeadBallByJalvoLia>();
                BeadBallControllerByJalvoLia beadBallController = _beadBall != null ? _beadBall.GetComponent<BeadBallControllerByJalvoLia>() : null;
                if (_beadBall && beadBallController)
                {
                    ModulePart.CreateUVPainter(other.gameObject,
                        transform,
                        beadBallController,
                        _beadBall,
                        Vector3.zero);
                }
            }
        }
    
    }
}
