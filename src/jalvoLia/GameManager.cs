/*
 * Sets up the game once in Awake. It copies the inspector test flags into GameGlobalData and
 * checks the signature through SdkUtils unless running without the SDK. It then sets up, in order,
 * the config request, analytics, JSON data, saved prefs, ads, UI views and audio clips. Start
 * shows the tip view, sends GAME_MAIN, mutes audio when music is off and, in test mode, loads test
 * data and opens the test view.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace jalvoLia
{
    public class GameManager : MonoBehaviour
    {
        public bool isTest = false;
        public bool withOutSDK = false; //是否包含iRobiSDK
        public GameTestState testState = GameTestState.NoTest;
        public UrlController controller;
        private void CallBackConfig(string str)
        {
        }

        private void Awake()
        {
            GameGlobalData.curTime = GameGlobalData.GetTimestamp();
            GameGlobalData.GameTest = testState;
            GameGlobalData.IsGameManagerTest = isTest;
            GameGlobalData.WithOutSDK = withOutSDK;
            Application.targetFrameRate = 60;
            Input.multiTouchEnabled = false;
            // Application.Quit does not return early, so the rest of Awake still runs in this call
            // after a failed check.
            if (!withOutSDK && !Singleton<SdkUtils>.Instance.IsCorrect())
            {
                Debug.LogError("签名校验错误");
                Application.Quit();
            }
            controller.Init();
            controller.GetConfig(this.CallBackConfig);
            
            // Without the SDK, analytics is forced into test mode and its debug flag is forced
            // off.
            Singleton<AnalyzeSdk>.Instance.IsTestUm = withOutSDK || Singleton<SdkUtils>.Instance.GetUmTest();
            Singleton<AnalyzeSdk>.Instance.Init();
            bool isUmDebug = !withOutSDK && Singleton<SdkUtils>.Instance.GetUmDebug();
            Singleton<AnalyzeSdk>.Instance.SetUmDebug(isUmDebug);

            Singleton<GameJson>.Instance.Init();
            
            GameGlobalData.InitPlayerPrefsNew();
            GameGlobalData.InitPlayerPrefs();
            // The first-entry event is sent only once, because SetLoginStart records that it has
            // happened.
            if (Singleton<GameGlobalNewGuide>.Instance.IsLoginStart())
            {
                Singleton<UmConfigStackBall>.Instance.FirstEnterGame();
                Singleton<GameGlobalNewGuide>.Instance.SetLoginStart();
            }
            Singleton<UmConfigStackBall>.Instance.GameBaseLoad();
            GameAnalysisData.SendLoginStart(GameGlobalData.PlayerType);

            var adManager = Singleton<AdManager>.Instance;
            // Without the SDK, ad debug is off and ad test is on, so the ad SDK set-up block below
            // is skipped.
            adManager.isDebug = withOutSDK ? false : Singleton<SdkUtils>.Instance.GetAdDebug();
            adManager.isTest = withOutSDK ? true : Singleton<SdkUtils>.Instance.GetAdTest();
            if (!adManager.isTest)
            {
                adManager.InitSdk("YOUR_AD_APP_ID", "YOUR_AD_APP_KEY", "releaseAndoird", "YOUR_ANALYTICS_APP_KEY");
                adManager.InitInterstitial<AdInterAction>(new[] {"YOUR_INTERSTITIAL_AD_UNIT_ID"});
                adManager.InitVideo<AdVideoAction>(new[] {"YOUR_VIDEO_AD_UNIT_ID"});
                adManager.CreateSDK(AdManager.TYPE_HIPPO_ANDROID_IOS_CN);
                adManager.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
                adManager.LoadVideo("YOUR_VIDEO_AD_UNIT_ID");
            }

            var uim = Singleton<UIViewManager>.Instance;
            uim.RegisterView("TIP_VIEW", new TipView());
            uim.RegisterView("BATTLE_VIEW", new BattleView());
            uim.RegisterView("START_VIEW", new StartView());
            uim.RegisterView("SKIN_VIEW", new SkinView());
            uim.RegisterView("FAIL_VIEW", new FailView());
            uim.Init();
            
            // These clips are preloaded for AudioManager; GameLogicControl plays BallBrick,
            // GameOver and Pass by these keys.
            Singleton<AudioManager>.Instance.Init(new string[]
                              {
                                  ResPath.Brick,
                                  ResPath.BallBrick,
                                  ResPath.GameOver,
                                  ResPath.FireStart,
                                  ResPath.FireLoop,
                                  ResPath.Jump,
                                  ResPath.Pass,
                                  ResPath.NiuDan,
                              });
            // GameTest is only set up when the inspector selects a test state.
            if (GameGlobalData.GameTest != GameTestState.NoTest)
            {
                Singleton<GameTest>.Instance.Init();
            }
            InitEff();
        }
        private void Start()
        {
            Singleton<UIViewManager>.Instance.ShowView("TIP_VIEW");
            ApplicationFacade.Instance.SendNotification("GAME_MAIN");

            if (!GameGlobalData.GameSettingPrefas.IsMusic)
            {
                // Both volume values are set to 0 when music is switched off in the saved
                // settings.
                Singleton<AudioManager>.Instance.SetAllVolume(0,0);
            }


            if (isTest)
            {
                // The test view is registered here, after uim.Init has already run in Awake, and
                // is shown straight away.
                Singleton<GameJson>.Instance.InitTest();
                Singleton<UIViewManager>.Instance.RegisterView("TEST_VIEW", new TestView());
                Singleton<UIViewManager>.Instance.ShowView("TEST_VIEW");
            }
        }

        private void InitEff()
        {
        }
    }
}
