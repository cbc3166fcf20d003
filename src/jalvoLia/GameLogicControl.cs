/*
 * Runs one level of the ball-smashing game. SetBallMover stores the ball controller and calls
 * InitStart, which resets the level counters, builds the level through MLevelComponentBuilder and
 * records its bead count. Each smashed bead goes through OnPliesSmash, which raises sound pitch,
 * volume and shock value, counts the smash, updates progress, coins and score, and matches the
 * ball's invincible mode to MInvincible. Update pushes the invincibility meter to the UI every
 * frame, while FixedUpdate makes the camera follow the ball and lowers pitch and shock back to
 * their floors. GameOver and GamePass end the level and pay out the coins gathered during it.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public class GameLogicControl : MonoBehaviour
    {
        public static GameLogicControl Instance { get { return _instance; } }
        private static GameLogicControl _instance = null;
        /// <summary>
        /// The static Instance is assigned when the object is constructed; no other shown code sets
        /// it.
        /// </summary>
        private GameLogicControl()
        {
            _instance = this;
        }
        private int _mNumSmashed;//当前消灭小球的数量
        public InvincibleBeadComponent MInvincible;
        public BeadBallControllerByJalvoLia MBeadBallControllerByJalvoLia;
        public BeadBallByJalvoLia MBeadBallByJalvoLia;
        private int _mNumPlies = 0;//当前球堆里总小球数量
        private bool _mPass = false;
        public LevelComponentBuilder MLevelComponentBuilder;
        private Vector3 _mStartPosition;
        private bool _mBContinue = false;
        
        //本次关卡获得的金币
        private int _curLevelCoin = 0;

        [SerializeField] private GameObject m_camera;
        [SerializeField] private GameObject SceneGameObject;
        [SerializeField] private GameObject _officialParent;
        [SerializeField] private GameObject _dandelionParent;
        [SerializeField] private GameObject CYLINDER;
        [SerializeField] private Transform CYLINDERCore;
        [SerializeField] private MeshRenderer _bgRenderer;

        private bool _isInit;

        private float _mAudioPitch = 1;
        private float _volume = 0.7f;

        private void Awake()
        {
            MInvincible = GetComponent<InvincibleBeadComponent>();
        }

        void Start()
        {
            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep; //永不休眠
        }

        public void InitCamera()
        {
            // In the Dandelion version the dandelion parent and the cylinder are shown and the
            // cylinder core is widened to 2 on x and z. Otherwise the official scene is shown, the
            // cylinder is hidden, the core goes back to 1, and unseen level parts are hidden only
            // when the current level is above 0.
            if (GameGlobalData.GameSettingPrefas.GameVersionControlCode == VersionControlCode.DandelionVersion)
            {
                _dandelionParent.SetActive(true);
                _officialParent.SetActive(false);
                SceneGameObject.SetActive(false);
                MLevelComponentBuilder.UpdateAllVisible();
                CYLINDER.SetActive(true);
                CYLINDERCore.localScale = new Vector3(2, CYLINDERCore.localScale.y, 2);
            }
            else
            {
                _dandelionParent.SetActive(false);
                _officialParent.SetActive(true);
                SceneGameObject.SetActive(true);
                CYLINDER.SetActive(false);
                if (GameGlobalData.GameSettingPrefas.CurLevel > 0)
                {
                    MLevelComponentBuilder.HideUnvisible();
                }
                CYLINDERCore.localScale = new Vector3(1, CYLINDERCore.localScale.y, 1);
            }
        }

        void Update()
        {
            // Three notifications go out every frame: the meter fill, red or white for the meter
            // colour, and a warning flag that is true only while invincible with the fill below
            // 0.2.
            ApplicationFacade.Instance.SendNotification("BATTLE_XULI", MInvincible.GetInvincibleFill());
            ApplicationFacade.Instance.SendNotification("BATTLE_XULI_COLOR", MInvincible.IsInvincible() ? Color.red : Color.white);
            ApplicationFacade.Instance.SendNotification("BATTLE_VIEW_XULI_WARNING",
                             MInvincible.IsInvincible() && MInvincible.GetInvincibleFill() < 0.2f);
            // Switches the ball out of invincible mode once the meter has run out, including after
            // OnPliesSmash returned early having just switched it on.
            if (MBeadBallByJalvoLia != null && !MInvincible.IsInvincible() && MBeadBallByJalvoLia.IsInvincibleMode)
            {
                MBeadBallByJalvoLia.SetInvincibleMode(false, false);
            }
        }
        public void Resume()
        {
            InitStart();
        }


        void InitStart()
        {
            // A pitch of 0 does not last: the next FixedUpdate lowers it further, clamps it to 1
            // and resets the volume to 0.7.
            _mAudioPitch = 0;
            _mNumSmashed = 0;
            _mBContinue = false;
            _mPass = false;
            _curLevelCoin = 0;
            _shockValue = 8;
            if (MBeadBallControllerByJalvoLia != null)
            {
                MBeadBallControllerByJalvoLia.Reset();
                MBeadBallByJalvoLia.Reset();
                MBeadBallByJalvoLia.SetInvincibleMode(false, false);
                // The camera snaps to the ball here instead of easing toward it. _mNumPlies still
                // holds the count from the level built last time, because Create runs further
                // down.
                if (_mNumSmashed >= 0 && _mNumPlies - _mNumSmashed > 2)
                {
                    float z = m_camera.transform.position.z;
                    Vector3 pos = MBeadBallControllerByJalvoLia.BeadBallPosition;
                    pos.z = z;
                    pos.x = 0;
                    m_camera.transform.position = pos;
                }
            }

            // Assets left over from the previous level are unloaded and a collection is forced
            // before the next level is built.
            Resources.UnloadUnusedAssets();
            GC.Collect();
                  
            ColorSkinSetting skinSetting = Singleton<ColorSkinManager>.Instance.GetSkin(GameGlobalData.GameSettingPrefas.CurLevel);
            GameObject levelShape = ModelManager.Instance.GetShape(GameGlobalData.GameSettingPrefas.CurLevel);
            _mNumPlies = MLevelComponentBuilder.Create(GameGlobalData.GameSettingPrefas.CurLevel, skinSetting, levelShape); //在遍历level的过程中统计关卡内小球数量
            // These globals are updated again on every smash, so the UI can read the totals and
            // kills without a reference to this class.
            GameGlobalData.CurLevleTotalBricks = _mNumPlies;
            GameGlobalData.CurLevleKillBricks = _mNumSmashed;
            // InitCamera runs only on the first InitStart, so later levels keep the layout it
            // chose. PainterUtil is flagged as ready 0.2 seconds after that.
            if (!_isInit)
            {
                _isInit = true;
                InitCamera();
                Timer.Register(0.2f, () =>
                {
                    PainterUtil.Instance.IsInitSuccess = true;
                });
            }
        }

        void FixedUpdate()
        {
            // The camera moves 10% of the way to the ball on each fixed step, keeping its own z
            // and an x of 0. It stops following once two or fewer beads remain.
            if (MBeadBallControllerByJalvoLia != null && _mNumSmashed >= 0 && _mNumPlies - _mNumSmashed > 2)
            {
                float z = m_camera.transform.position.z;
                Vector3 pos = Vector3.Lerp(m_camera.transform.position ,MBeadBallControllerByJalvoLia.BeadBallPosition,0.1f);
                pos.z = z;
                pos.x = 0;
                m_camera.transform.position = pos;
            }

            // Each smash adds 0.12 to pitch and each fixed step takes 0.022 away, with a floor of
            // 1. For example, three quick smashes from 1 give 1.36, and 17 steps later the pitch
            // is clamped back to 1. Volume is reset to 0.7 on every step while pitch sits at that
            // floor.
            _mAudioPitch -= 0.022f;
            if (_mAudioPitch < 1)
            {
                _mAudioPitch = 1;
                _volume = 0.7f;
            }
            // The shock value stays between 8 and 15: each smash adds 1 up to 15 and each fixed
            // step takes 1 away down to 8.
            if (_shockValue > 8)
            {
                _shockValue -= 1;
            }
        }

        public void OnContinue()
        {
            // OnContinue moves the ball to the top module's position, resets it, refills the meter
            // through SetContinue and forces invincible mode on with its second flag set to true.
            // GetComponent returns the same component that SetBallMover stored in
            // MBeadBallByJalvoLia.
            _mBContinue = true;
            Vector3 pos = MLevelComponentBuilder.TopModulePos();
            BeadBallByJalvoLia beadBallByJalvoLia = MBeadBallControllerByJalvoLia.GetComponent<BeadBallByJalvoLia>();

            MBeadBallControllerByJalvoLia.Reset(pos);
            beadBallByJalvoLia.Reset();
            MInvincible.SetContinue();
            if (!MBeadBallByJalvoLia.IsInvincibleMode)
            {
                MBeadBallByJalvoLia.SetInvincibleMode(true, true);
            }
        }

        public void GameOver()
        {
            Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.GameOver);
            VibrateUtil.Heavy();
            // Coins earned in the level are banked here and also in GamePass. _curLevelCoin is
            // only zeroed by the next InitStart.
            if (_curLevelCoin > 0)
            {
                Singleton<CoinManager>.Instance.AddCoin(_curLevelCoin);
            }
            MInvincible.Reset();
            GameGlobalData.GameSettingPrefas.SetBestScore();
            // Objects queued in DestroyPool during the level are destroyed once it ends.
            Singleton<DestroyPool>.Instance.Destroy();
        }

        int _shockValue = 8;
        public void OnPliesSmash(bool isObstacle)
        {
            Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.BallBrick, _mAudioPitch, _volume);
            _mAudioPitch += 0.12f;
            _volume += 0.05f;
            VibrateUtil.Light();
            if (_shockValue < 15)
            {
                _shockValue += 1;
            }
            _mNumSmashed += 1;
            // Float division turns the counts into a fraction, for example 30 smashed of 120 gives
            // 0.25.
            GameGlobalData.GameSettingPrefas.CurProgress = (_mNumSmashed) / (float)_mNumPlies;

            // Obstacles are worth 2 coins and 2 score points, other beads 1 each.
            if(isObstacle)
            {
                _curLevelCoin += 2;
                GameGlobalData.GameSettingPrefas.CurScore += 2;
                
            }
            else
            {
                _curLevelCoin += 1;
                GameGlobalData.GameSettingPrefas.CurScore += 1;
            }
            GameGlobalData.CurLevleKillBricks = _mNumSmashed;

            MInvincible.OnSmashPiles();
            // When the meter has just turned invincible, the ball is switched into that mode and
            // the method returns, so UpdateVisible is skipped for that one smash.
            if (MInvincible.IsInvincible())
            {
                if (!MBeadBallByJalvoLia.IsInvincibleMode)
                {
                    MBeadBallByJalvoLia.SetInvincibleMode(true,false);
                    return;
                }
            }
            else if (MBeadBallByJalvoLia.IsInvincibleMode)
            {
                MBeadBallByJalvoLia.SetInvincibleMode(false,false);
            }

            MLevelComponentBuilder.UpdateVisible();
        }

        public void GamePass()
        {
            // _mPass, which only InitStart clears, makes repeated calls pay the coins and play the
            // sound only once. GAME_PASS is sent one second later.
            if (!_mPass)
            {
                VibrateUtil.Medium();
                _mPass = true;
                MInvincible.Reset();
                if (_curLevelCoin > 0)
                {
                    Singleton<CoinManager>.Instance.AddCoin(_curLevelCoin);
                }

                Timer.Register(1.0f, () => { ApplicationFacade.Instance.SendNotification("GAME_PASS"); });
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.Pass);
            }
        }

        public void SetBallMover(BeadBallControllerByJalvoLia beadBallControllerByJalvoLia)
        {
            MBeadBallControllerByJalvoLia = beadBallControllerByJalvoLia;
            // The BeadBallByJalvoLia component has to be on the same object as the controller.
            // InitStart then builds the level straight away.
            MBeadBallByJalvoLia = MBeadBallControllerByJalvoLia.GetComponent<BeadBallByJalvoLia>();
            InitStart();
        }

        private int _bgIndex = -1;
        public void SetBgTexture()
        {
            // The background changes every 5 levels and cycles through ResPath.BACKGROUNDS. For
            // example, level 12 gives index 2, so with 4 backgrounds the key is 2 for levels 10 to
            // 14, and level 20 wraps back to key 0. An unchanged key skips the reload.
            int index = GameGlobalData.GameSettingPrefas.CurLevel / 5;
            int key = index % ResPath.BACKGROUNDS.Length;
            if (_bgIndex == key)
            {
                return;
            }
            _bgIndex = key;
            var tex = Resources.Load<Texture>(ResPath.BACKGROUNDS[key]);
            _bgRenderer.material.SetTexture("_MainTex",tex);
        }
    }
}
