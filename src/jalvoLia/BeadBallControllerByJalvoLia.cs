/*
 * Moves the ball between three states: an idle bounce, a downward move while held, and a missed
 * state after hitting an obstacle. MoveUp receives the press state. A press sets a downward
 * velocity and clears SmashCount, and a release stops the ball and adds a short move back to the
 * rest spot. BeadBallObstacle either opens an AntiMissTime grace window, when something was
 * smashed, or kills the ball at once. Update plays the bounce while idle and ends the game if the
 * press is still held after the grace window. Reset(Vector3) sets the rest spot, and Start
 * registers with the GameLogicControl two levels up.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace jalvoLia
{
    public class BeadBallControllerByJalvoLia : MonoBehaviour
    {
        private bool _mDead;
        private bool _moveing;
        private bool _missed;
        private bool _initBall;
        private bool _clicked;
        private float _idleTime;
        private float _lastIdle;
        private Vector3 _minPosition;

        private Rigidbody _beadBallRigBody;
        public EffectController MFXEffectController;
        private ModuleComponent _brickModuleComponent;
        private BeadBallByJalvoLia _beadBallByJalvoLia;

        private float _downSpeed = 6.95f;
        /// <summary>
        /// The rest spot, LastDiePos, sits one moduleSpace above the position given to Reset.
        /// </summary>
        private float moduleSpace = 0.3f;
        private float _offset = 0.013f;
        /// <summary>
        /// A value of -1 in these three times means not yet set.
        /// </summary>
        private float _moveingTimeStart = -1;
        private float _obstacleTime = -1;
        private float _initTime = -1;
        public Vector3 MoveScale = Vector3.one;

        public Vector3 LastDiePos { get; set; }

        public float MoveingTime
        {
            get
            {
                if (_moveingTimeStart < 0)
                    return -1;
                return Time.time - _moveingTimeStart;
            }
        }

        public bool isMoveing
        {
            get { return _moveing; }
        }

        public bool isInitBall
        {
            get { return _initBall; }
        }

        public bool IsMissed
        {
            get { return _missed; }
        }

        public bool IsClicked
        {
            get { return _clicked; }
        }


        /// <summary>
        /// Vector3.Min works per component, so x, y and z each take the lowest value. For example,
        /// y values of 0.3 − 0.3, 0 and −1.2 give −1.2.
        /// </summary>
        public Vector3 BeadBallPosition
        {
            get
            {
                return Vector3.Min(Vector3.Min(LastDiePos - Vector3.up * moduleSpace, this._minPosition),
                    this._beadBallRigBody.position);
            }
        }

        private void Awake()
        {
            _beadBallRigBody = transform.GetComponent<Rigidbody>();
            MFXEffectController = transform.GetComponent<EffectController>();
        }

        private void Start()
        {
            SetGameBallMover();
            _beadBallByJalvoLia = GetComponent<BeadBallByJalvoLia>();
        }

        public void Reset(Vector3 vPos)
        {
            _mDead = false;
            _moveing = false;
            _missed = false;
            _brickModuleComponent = null;
            _clicked = false;
            _initBall = false;
            _obstacleTime = -1;
            _initTime = -1;
            _moveingTimeStart = -1;
            _idleTime = Time.time;
            _minPosition = vPos;
            // For example, vPos (0, 2, 0) gives a rest spot of (0, 2.3, 0).
            LastDiePos = vPos + Vector3.up * moduleSpace;
            _lastIdle = 0;
            _beadBallRigBody.position = LastDiePos;
            _beadBallRigBody.velocity = Vector3.zero;
        }

        public void Reset()
        {
            Reset(Vector3.zero);
        }

        /// <summary>
        /// 反卡成圆时间
        /// </summary>
        public float AntiMissTime
        {
            get { return 0.15f; }
        }

        public float UvInitTime
        {
            get { return 0.15f; }
        }

        // Update is called once per frame
        private void Update()
        {
            if (_mDead)
                return;
            // If no obstacle has been hit, _obstacleTime is -1, so the elapsed time exceeds
            // UvInitTime on the next frame.
            if (_initBall)
            {
                float t = Time.time - _obstacleTime;
                if (t > UvInitTime)
                {
                    _initBall = false;
                }
            }


            // Death needs both a recorded miss and a press still held longer than AntiMissTime
            // after it.
            if (_missed && _clicked)
            {
                float t = Time.time - _initTime;
                if (_clicked && t > AntiMissTime)
                {
                    OnDie();
                    return;
                }
            }
            else
            {
                if ((!_clicked) && _missed)
                {
                    _missed = false;
                }

                // _idleTime can lie in the future after a release or an obstacle, and the negative
                // t then skips the bounce until that time.
                float t = Time.time - _idleTime;

                if (!_clicked && t >= 0 && GameGlobalData.GameSettingPrefas.GameVersionControlCode != VersionControlCode.DandelionVersion)
                {
                    float f = 6;
                    float a = 1.1f;
                    // y = |sin(6t)| stays between 0 and 1 and repeats about every 0.52 seconds, so
                    // the ball rises up to 1.1 above the rest spot.
                    float y = Mathf.Abs(Mathf.Sin(t * f));
                    var tempPos = _beadBallRigBody.position;
                    tempPos.y = LastDiePos.y + a * y;
                    _beadBallRigBody.position = tempPos;

                    // The squash runs at twice the bounce frequency. A value of 0.15 gives a scale
                    // of (1.15, 0.85, 1.15), wider and flatter.
                    float scale = Mathf.Sin(t * f * 2) * 0.15f;
                    var scaleArg = Vector3.right * scale + Vector3.forward * scale + Vector3.up * (-scale);
                    _beadBallRigBody.transform.localScale = Vector3.one + scaleArg;

                    ApplicationFacade.Instance.SendNotification("BATTLE_PROGRESS", y);
                    // Landing effects fire near the bottom (y below 0.2) at most once every 0.2
                    // seconds, and the ball snaps exactly to the rest height.
                    if ((Time.time - _lastIdle) > 0.2f && y < 0.2f)
                    {
                        tempPos.y = LastDiePos.y;
                        _beadBallRigBody.position = tempPos;
                        _lastIdle = Time.time;
                        VibrateUtil.Light();
                        Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.Jump);
                        _beadBallByJalvoLia.CreateParticles();
                    }
                }
            }
        }

        private void OnDie()
        {
            _mDead = true;
            GameLogicControl.Instance.GameOver();
            _beadBallByJalvoLia.OnDie();
            _beadBallRigBody.velocity = Vector3.zero;

            // Death is reported as final when the last obstacle's FigurePartLen equals its total,
            // and as a middle-part death otherwise; nothing is reported when there is no obstacle.
            if (_brickModuleComponent != null)
            {
                if (_brickModuleComponent.FigurePartLen == _brickModuleComponent.FigurePartTotalLen)
                {
                    Singleton<UmConfigStackBall>.Instance.PARRTFINAL_DIE();
                }
                else
                {
                    Singleton<UmConfigStackBall>.Instance.PARRTCENTER_DIE(_brickModuleComponent.FigurePartLen,
                        _brickModuleComponent.FigurePartTotalLen);
                }
            }
        }


        public void BeadBallObstacle(ModuleComponent moduleComponent)
        {
            _brickModuleComponent = moduleComponent;
            // SmashCount is zeroed on every press, so hitting an obstacle before smashing anything
            // in that press is fatal at once.
            if (_beadBallByJalvoLia.SmashCount > 0)
            {
                _moveing = false;
                _missed = true;
                _obstacleTime = Time.time;
                _initTime = Time.time;
                // The bounce resumes 0.02 seconds after the hit, unless the press is still held.
                _idleTime = Time.time + 0.02f;
            }
            else
            {
                OnDie();
                Singleton<UmConfigStackBall>.Instance.FRISTPRESS_DIE();
            }
        }

        public void MoveUp(bool isMove)
        {
            _clicked = isMove;
            // The tip is sent only when a release saves the ball from a miss after at least 10
            // smashes.
            if (_missed && (!this._mDead) && (!isMove) && (this._beadBallByJalvoLia.SmashCount >= 10))
            {
                ApplicationFacade.Instance.SendNotification("TIP_QIANJUNYIFA");
            }

            _missed = false;
            // Every release sets _initBall, even when the ball was already idle.
            if (!isMove)
            {
                _initBall = true;
            }

            // A repeated state stops here, after the click, miss and _initBall updates above have
            // been applied.
            if (_moveing == isMove)
            {
                return;
            }

            _moveing = isMove;
            if (!isMove)
            {
                this._beadBallRigBody.transform.localScale = Vector3.one;//小球放大
                _moveingTimeStart = -1;
                this._beadBallRigBody.velocity = Vector3.zero;
                var restPosition = transform.position;
                restPosition.y = (int)((restPosition.y - moduleSpace) / moduleSpace) * moduleSpace;
                // The target is one moduleSpace below LastDiePos. It is used both for the move and
                // as the new _minPosition.
                restPosition = LastDiePos - Vector3.up * moduleSpace;

                // If an effect is still running, no move back is added.
                if (!MFXEffectController.HasEffects())
                {
                    MFXEffectController.AddEffect(new RigidMoveComponentControll(restPosition, 0.1f, false));
                }
                // The bounce resumes after 0.1 seconds, the same time the move back takes.
                _idleTime = Time.time + 0.1f;
                _minPosition = restPosition;
                _brickModuleComponent = null;
            }
            else
            {
                this._beadBallRigBody.transform.localScale = MoveScale;//小球缩小
                _moveingTimeStart = Time.time;
                this._beadBallRigBody.velocity = Vector3.down * this._downSpeed;
                this._beadBallByJalvoLia.SmashCount = 0;
            }
        }

        private void SetGameBallMover()
        {
            // Throws if the grandparent has no GameLogicControl.
            GameLogicControl controlView = transform.parent.parent.GetComponent<GameLogicControl>();
            controlView.SetBallMover(this);
        }
    }
}
