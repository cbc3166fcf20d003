/*
 * Sets up the ball's visuals and sounds and switches them for death and invincibility. Awake finds
 * its effects under the first child, moves the landing particle system to the parent, and loads
 * this ball's sound paths into ResPath. OnDie spawns a copy of the death effect, hides the ball
 * and reports failure after a delay. Reset removes that copy and makes the ball visible and
 * collidable again. SetInvincibleMode toggles the trail, particles and looping sound, and turns
 * the collider into a trigger.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace jalvoLia
{
    public class BeadBallByJalvoLia : MonoBehaviour
    {
        /// <summary>
        /// Holds the spawned death effect; it is non-null from OnDie until Reset, which is what
        /// IsDeaded reports.
        /// </summary>
        private GameObject _mBeadBallParts;
        public GameObject _mPrefabBeadBallParts;

        public ParticleSystem MParticleSystem;
        public GameObject BeadBallMesh;
        private BoxCollider beadBallCollider;
        private Color mainColor;
        private bool InvincibleMode;//无敌
        private TrailRenderer _mRartsTailRender;
        private ParticleSystem mPartsInvincibleParticleSystem;
        private ParticleSystem mPartsInvincibleStartParticleSystem;

        private ParticleSystem _dieParticleSystem;

        public Texture2D DecalTexture2D;

        public int BallId;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            // Init depends on the first child holding "feijian/shuidi", "Trail_1", "Trail_2",
            // "Invincible", "feijian" and "Die". If Find returns null for any of them, the
            // GetComponent call throws.
            BeadBallMesh = transform.GetChild(0).gameObject;
            beadBallCollider = gameObject.GetComponent<BoxCollider>();
            mainColor = transform.GetChild(0).Find("feijian/shuidi").GetComponent<ParticleSystem>().main.startColor.color;
            _mRartsTailRender = transform.GetChild(0).Find("Trail_1").GetComponent<TrailRenderer>();
            mPartsInvincibleParticleSystem = transform.GetChild(0).Find("Trail_2").GetComponent<ParticleSystem>();
            mPartsInvincibleStartParticleSystem = transform.GetChild(0).Find("Invincible").GetComponent<ParticleSystem>();
            MParticleSystem = transform.GetChild(0).Find("feijian").GetComponent<ParticleSystem>();
            // Reparenting means the landing particles stay where CreateParticles places them
            // instead of following the ball.
            MParticleSystem.gameObject.transform.parent = transform.parent;
            _dieParticleSystem = transform.GetChild(0).Find("Die").GetComponent<ParticleSystem>();
            mPartsInvincibleStartParticleSystem.Stop();
            mPartsInvincibleParticleSystem.Stop();
            MParticleSystem.Stop();
            _dieParticleSystem.Stop();
            SetInvincibleMode(false);

            // BallId is used directly as an index, so it must be within MusicJson's length when
            // Awake runs.
            MusicStruct[] musics = Singleton<GameJson>.Instance.MusicJson;

            ResPath.Brick = musics[BallId].Brick;
            ResPath.BallBrick = musics[BallId].ball_brick;
            ResPath.GameOver = musics[BallId].game_over;
            ResPath.FireStart = musics[BallId].fire_start;
            ResPath.FireLoop = musics[BallId].fire_loop;
            ResPath.Jump = musics[BallId].jump;
            ResPath.Pass = musics[BallId].pass;

            // NiuDan is preloaded too, although it is not assigned from MusicJson here.
            Singleton<AudioManager>.Instance.Init(new string[]
            {
                ResPath.Brick, ResPath.BallBrick, ResPath.GameOver, ResPath.FireStart, ResPath.FireLoop, ResPath.Jump, ResPath.Pass, ResPath.NiuDan,
            });

            Reset();
        }

        /// <summary>
        /// Cleared by Reset and by the controller each time the ball starts moving. The controller
        /// reads it to choose between a grace window and instant death.
        /// </summary>
        public int SmashCount { get; set; } = 0;

        public bool IsInvincibleMode
        {
            get { return InvincibleMode; }
        }

        public bool IsDeaded
        {
            get { return _mBeadBallParts != null; }
        }

        public void Reset()
        {
            if (_mBeadBallParts != null)
            {
                Destroy(_mBeadBallParts);
            }

            _mBeadBallParts = null;
            beadBallCollider.enabled = true;
            BeadBallMesh.SetActive(true);
            SmashCount = 0;
            InvincibleMode = false;
        }

        public void CreateParticles()
        {
            MParticleSystem.transform.position = transform.position + Vector3.down * 0.1f;
            MParticleSystem.Play();
        }

        public void OnDie()
        {
            // The guard makes OnDie act once per life; later calls before Reset do nothing.
            if (_mBeadBallParts == null)
            {
                // The copy is placed under the parent because the template lives inside
                // BeadBallMesh, which is deactivated just below.
                GameObject go = _mBeadBallParts = Instantiate(_dieParticleSystem.gameObject, transform.parent);

                ParticleSystem ps = go.GetComponent<ParticleSystem>();

                // The effect spawns 0.1 below and 0.5 behind the ball's position.
                go.transform.position = transform.position + Vector3.down * 0.1f + Vector3.back * 0.5f;
                ps.Play();
                BeadBallMesh.SetActive(false);
                beadBallCollider.enabled = false;

                GameGlobalData.GameState = GameState.Fail;

                // GAME_FAIL is sent 0.5 seconds later through Timer, which leaves time for the
                // effect to play.
                Timer.Register(0.5f, () => { ApplicationFacade.Instance.SendNotification("GAME_FAIL"); });
            }
        }

        /// <summary>
        /// isContiune is passed only to EnterInvincible and does not change the local effects.
        /// </summary>
        public void SetInvincibleMode(bool invincibleMode, bool isContiune = false)
        {
            InvincibleMode = invincibleMode;
            if (invincibleMode)
            {
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.FireStart, 1, 0.5f);
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.FireLoop, true);
                mPartsInvincibleParticleSystem.Play();
                mPartsInvincibleStartParticleSystem.Play();
                _mRartsTailRender.gameObject.SetActive(false);
                Singleton<UmConfigStackBall>.Instance.EnterInvincible(isContiune);
                ApplicationFacade.Instance.SendNotification("TIP_SUOXIANGPIMI");
            }
            else
            {
                Singleton<AudioManager>.Instance.StopSpeciSound(ResPath.FireLoop);
                mPartsInvincibleParticleSystem.Stop();
                mPartsInvincibleStartParticleSystem.Stop();
                _mRartsTailRender.gameObject.SetActive(true);
            }

            // While invincible the collider is a trigger, so contacts arrive as OnTriggerEnter
            // events, such as the finish block's, instead of physical collisions.
            Collider mCollider = GetComponent<Collider>();
            if (mCollider != null)
            {
                mCollider.isTrigger = invincibleMode;
            }
        }

        public void SetMainColor(Color col)
        {
            mainColor = col;
            // The color goes to the first MeshRenderer found in the children and is also stored
            // for GetMainColor.
            GetComponentInChildren<MeshRenderer>().material.color = col;
        }

        public Color GetMainColor()
        {
            return mainColor;
        }
    }
}
