/*
 * One slice of a ring. It caches its own physics and render components, can be turned into a solid
 * obstacle, and routes ball contacts to its ring. A trigger contact with the ball controller
 * breaks the ring. A solid contact with an obstacle breaks it when the ball is invincible;
 * otherwise the ring pulses and the controller is told it hit an obstacle. Other contacts leave a
 * paint mark through the static CreateUVPainter.
 */
using UnityEngine;

namespace jalvoLia
{
    public class ModulePart : MonoBehaviour
    {
        public bool MObstacle;
        /// <summary>
        /// Set to this part's own transform in Awake; the ring uses it for angle checks and
        /// reparenting.
        /// </summary>
        public Transform ParentTran;
        public Rigidbody modulePartRigidbody;
        public Collider modulePartCollider;
        private MeshRenderer _meshRenderer;
        public Texture2D NormalTexture2D;
        public Texture2D ObstacleTexture2D;

        private void Awake()
        {
            this.ParentTran = this.transform;
            this.modulePartRigidbody = GetComponent<Rigidbody>();
            this.modulePartCollider = GetComponent<Collider>();
            this._meshRenderer = GetComponent<MeshRenderer>();
        }

        public void SetObstacle()
        {
            MObstacle = true;
            // A solid collider makes ball contacts arrive in OnCollisionEnter instead of
            // OnTriggerEnter.
            GetComponent<Collider>().isTrigger = false;
            gameObject.name = "Wall";
        }

        private void OnTriggerEnter(Collider other)
        {
            BeadBallControllerByJalvoLia beadControl = other.GetComponent<BeadBallControllerByJalvoLia>();
            BeadBallByJalvoLia beadBall = other.GetComponent<BeadBallByJalvoLia>();
            if (beadBall != null)
            {
                // A ball already marked dead breaks nothing.
                if (beadBall.IsDeaded)
                {
                    return;
                }
            }

            if (beadControl != null)
            {
                if (Singleton<GameGlobalNewGuide>.Instance.IsBreak())
                {
                    Singleton<UmConfigStackBall>.Instance.FirstBleakNewGuide();
                    Singleton<GameGlobalNewGuide>.Instance.SetBreak();
                }

                ModuleComponent module = this.transform.parent.GetComponent<ModuleComponent>();
                if (module != null)
                {
                    // Vector3.Min works per component, so each axis keeps its smaller value.
                    beadControl.LastDiePos = Vector3.Min(module.transform.position, beadControl.LastDiePos);
                    module._TriggerModuleEnter(this, Vector3.zero);
                    if (beadBall != null)
                    {
                        beadBall.SmashCount++;
                    }
                }
            }
            else
            {
                // Colliders without the ball controller only paint the part, and only if they
                // carry a Painter.
                CreateUVPainter(other.gameObject, this.transform, beadControl, beadBall, Vector3.zero);
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            BeadBallControllerByJalvoLia beadControl = collision.transform.gameObject
                .GetComponent<BeadBallControllerByJalvoLia>();
            // Only obstacle parts react to solid contact, and only with the ball controller.
            if (MObstacle && beadControl != null)
            {
                BeadBallByJalvoLia beadBall = beadControl.GetComponent<BeadBallByJalvoLia>();
                // An invincible ball smashes through as if it had entered a trigger.
                if (beadBall.IsInvincibleMode)
                {
                    OnTriggerEnter(beadBall.GetComponent<Collider>());
                    return;
                }


                ModuleComponent module = this.transform.parent.GetComponent<ModuleComponent>();
                // A ring already breaking is ignored.
                if (module != null && module.IsDeaded)
                {
                    return;
                }

                if (module != null)
                {
                    module.OnScale();
                }

                beadControl.BeadBallObstacle(module);

                CreateUVPainter(collision.gameObject, this.transform, beadControl, beadBall, Vector3.zero);
            }
        }

        public void SetMainColor(Color c)
        {
            if (this._meshRenderer != null)
            {
                // .material gives this renderer its own material copy, so tinting one part leaves
                // the others unchanged.
                this._meshRenderer.material.mainTexture = NormalTexture2D;
                this._meshRenderer.material.color = c;
            }
        }

        public void SetMainObstacleTexture()
        {
            if (this._meshRenderer != null)
            {
                this._meshRenderer.material.mainTexture = ObstacleTexture2D;
            }
        }

        /// <summary>
        /// Paints the part with the ball's color at the Painter's position. It does nothing when
        /// the object has no Painter, or while the controller found above it has IsClicked,
        /// IsMissed or isInitBall set.
        /// </summary>
        public static void CreateUVPainter(GameObject other, Transform parent,
            BeadBallControllerByJalvoLia beadControl, BeadBallByJalvoLia beadBall, Vector3 rotation)
        {
            Painter beadPainter = other.GetComponent<Painter>();

            if (beadPainter == null) return;

            // The passed controller is replaced by a lookup from the contact object upward.
            beadControl = other.GetComponentInParent<BeadBallControllerByJalvoLia>();
            if (beadControl)
            {
                if (beadControl.IsClicked || beadControl.IsMissed || beadControl.isInitBall)
                    return;
            }


            if (beadBall == null)
            {
                beadBall = other.GetComponentInParent<BeadBallByJalvoLia>();
            }

            if (beadBall != null)
            {
                beadPainter.Build(parent.gameObject, beadBall.GetMainColor(), beadPainter.transform.position);
            }
        }
    }
}
