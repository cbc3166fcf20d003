/*
 * Update reads presses during play and passes the press state to
 * BeadBallControllerByJalvoLia.MoveUp. PlayerManager calls the other public methods to flash the
 * ball red when hurt, clear that flash on protect or shield, and reset or disable the ball between
 * rounds. Visual changes use the SpriteRenderer array collected by RoleBase, with index 4 for the
 * hurt tint and index 0 for the fade.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// Player-controlled ball. Turns a press during play into upward movement on the attached
    /// BeadBallControllerByJalvoLia and a release into stopping it.
    /// </summary>
    public class Player : RoleBase
    {
        public bool isTouch
        {
            get { return _isTouch; }
        }

        private const string ZOOMOUT = "anim_player_zoomout";
        private const string DIE = "anim_player_die";
        private const string RECOVER = "anim_player_recover";

        private const float BORDER_Y = 8.5f;
        private const float BORDER_YY = 10f;

        private const float NORMAL_APPROACH_SPEED = 60f;
        private static float BORDER_X;

        private WaitForSeconds _waitForSeconds;


        private SphereCollider sphereCollider;

        private Vector3 _pressPrePos;

        private float testSpeedScale = 1f;

        public float TestSpeedScale
        {
            set { testSpeedScale = value; }
        }

        private bool _isTouch;
        private bool _hasDefault;
        private Vector3 _lineEnd;
        private RaycastHit2D[] _hits;
        private bool _isDead;
        private BeadBallControllerByJalvoLia _beadBallControllerByJalvoLia;

        
        
        
        /// <summary>
        /// InitAwake must run first so that the cached transform and renderers exist before
        /// anything else uses them.
        /// </summary>
        private void Awake()
        {
            InitAwake();
            sphereCollider = GetComponent<SphereCollider>();
            _isTouch = false;
            _lineEnd = new Vector2(0, 100);
            _hits = new RaycastHit2D[25];
            _beadBallControllerByJalvoLia = gameObject.GetComponent<BeadBallControllerByJalvoLia>();
        }

        private void Update()
        {
            if (GameGlobalData.GameState == GameState.Gaming)
            {
                // A press counts only during Gaming, and the _isTouch guard stops MoveUp(true)
                // from being sent again while the press is held.
                if (Input.GetMouseButtonDown(0))
                {
                    if (!_isTouch)
                    {
                        _isTouch = true;
                        _beadBallControllerByJalvoLia.MoveUp(_isTouch);
                    }
                    
                }
            }

            // Release is handled in any game state, so a press that began during play always ends
            // even if the state changes before the finger lifts.
            if (Input.GetMouseButtonUp(0))
            {
                _isTouch = false;
                _beadBallControllerByJalvoLia.MoveUp(_isTouch);
            }
        }

        private void FixedUpdate()
        {
        }


        protected virtual void ApproachPos(Vector3 pos, float speed)
        {
            testSpeedScale = 1f;
        }

        public override void Init(PlayerVO vo, Transform parent)
        {
            base.Init(vo, parent);

            // BORDER_X is static, so the most recent Init sets it for every Player.
            BORDER_X = UIViewManager.Screen_WF;
        }


        public void SetTouchState(bool isTouch)
        {
            _isTouch = isTouch;
        }

        public void Hurt()
        {
            ApplicationFacade.Instance.SendNotification("BATTLE_ROLE_BEHIT");
            _isTouch = false;
            // Six 0.5-second yoyo loops flash red and back three times over about 3 seconds,
            // ending on the starting colour.
            _renderers[4].DOColor(Color.red, 0.5f).SetAutoKill().SetLoops(6, LoopType.Yoyo);
        }

        public void Protect()
        {
            GameGlobalData.IsHurt = true;
            _renderers[4].color = Color.white;
            _renderers[4].DOKill();
        }

        public void ShieldItemActive(bool isActive)
        {
            if (isActive)
            {
                _renderers[4].color = Color.white;
                _renderers[4].DOKill();
            }

            // Turning the shield off only clears the flag and leaves the renderer colour as it is.
            GameGlobalData.IsHurt = isActive;
        }

        public void ZoomOut()
        {
        }

        public void Die()
        {
            _isDead = true;
        }

        public void Reset(bool isTouch)
        {
            // Disabling the component stops Update from reading input until ContinueLeader enables
            // it again.
            enabled = false;
            _isTouch = isTouch;
            sphereCollider.enabled = true;
            objFire.SetActive(false);
            _isDead = false;
        }

        public void StopFade()
        {
            _renderers[0].DOKill();
            _renderers[0].color = Color.white;
        }

        public void SetSphereColliderEnable(bool enable)
        {
            sphereCollider.enabled = enable;
        }

        public bool PlayerDead
        {
            get { return _isDead; }
        }
    }
}
