/*
 * Handles the game-flow notifications registered on the facade. It moves GameGlobalData.GameState
 * between Main, Gaming, Pass and Fail and makes the matching UI, guide and analytics calls.
 * GAME_MAIN separates a first arrival (state None), which reports load time and spawns the player,
 * from a return, which resumes game logic. GAME_START resets per-run counters, GAME_FAIL opens the
 * fail view with FAIL_INIT, and GAME_CONTINUE revives back into Gaming. GAME_RESULT,
 * GAME_AD_UPGRADE and any other name fall through without effect.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using jalvoLia;

namespace jalvoLia
{
    public class GameCommand : SimpleCommand, ICommand
    {
        public override void Execute(INotification notification)
        {
            switch(notification.Name)
            {
                case GameConstant.GAME_MAIN:
                    {
                        // The previous state is read before it is overwritten, so the branch below
                        // can tell first launch from a return.
                        GameState lastGameState = GameGlobalData.GameState;
                        GameGlobalData.GameState = GameState.Main;
                        if(lastGameState == GameState.None)
                        {
                            // The elapsed value since curTime is truncated to int before it is
                            // reported.
                            int loadTime = (int)(GameGlobalData.GetTimestamp() - GameGlobalData.curTime);
                            // Each guide step here is gated by its Is check before its Set call;
                            // the same pairing recurs for the battle, win and failed steps.
                            if (Singleton<GameGlobalNewGuide>.Instance.IsLoginEnd())
                            {
                                Singleton<GameGlobalNewGuide>.Instance.SetLoginEnd();
                            }
                            Singleton<UmConfigStackBall>.Instance.GameBaseLoadEnd();
                            GameAnalysisData.SendLoginSuc(GameGlobalData.PlayerType, loadTime);
                            Singleton<PlayerManager>.Instance.SetBallResPath(GameGlobalData.SkinPrefas.curPlayerSkin);
                            Singleton<PlayerManager>.Instance.LeaderSpawn();
                        }
                        else
                        {
                            GameLogicControl.Instance.Resume();
                            if(lastGameState == GameState.Fail)
                            {
                                // Only a return from Fail clears the score; returning after Pass
                                // keeps CurScore.
                                GameGlobalData.GameSettingPrefas.CurScore = 0;
                            }
                        }
            
                        // Analytics arguments use the key@value form; one of two labels is chosen
                        // depending on IsTutorial.
                        string type = "type@" + (GameGlobalData.IsTutorial() ? "新手登录首页" : "登录首页");
                        Singleton<AnalyzeSdk>.Instance.OnEventByArgs("GameBaseLoadSuc",type);
                        Singleton<UIViewManager>.Instance.ShowView(GameConstant.START_VIEW, GameConstant.START_INIT);
                        // The fail view is hidden on every return, which closes it when GAME_MAIN
                        // comes from the failure screen's start button.
                        Singleton<UIViewManager>.Instance.HideView(GameConstant.FAIL_VIEW);
                        GameLogicControl.Instance.SetBgTexture();
                    }
                    break;
                case GameConstant.GAME_START:
                    {
                        // Per-run tracking is reset here: dropped items, start time, total play
                        // time and the retry flag.
                        GameGlobalData.GetDropItemsInGame = string.Empty;
                        GameAnalysisData.StartGameTime = Time.unscaledTime;
                        GameAnalysisData.TotalGameTime = 0;
                        GameAnalysisData.UseRetry = false;
                        if (Singleton<GameGlobalNewGuide>.Instance.IsBattle())
                        {
                            Singleton<GameGlobalNewGuide>.Instance.SetBattle();
                        }
                        Singleton<UmConfigStackBall>.Instance.EnterViewBattle();
                        SetUmStart();
                        // ReviveCount restarts at zero each run; GAME_CONTINUE increments it and
                        // DelayOpenResult compares it with ReviveCountMax.
                        GameGlobalData.ReviveCount = 0;
                        GameGlobalData.GameState = GameState.Gaming;
                        Singleton<UIViewManager>.Instance.HideView(GameConstant.FAIL_VIEW);
                        ApplicationFacade.Instance.SendNotification(GameConstant.BATTLE_VIEW_COIN);
                        ApplicationFacade.Instance.SendNotification(GameConstant.BATTLE_SETBALL);
                    }
                    break;

                case GameConstant.GAME_PASS:
                    {
                        GameAnalysisData.AddTotalGameTime(GameConstant.GAME_PASS);
                        SetUmLevelSuccess();
                        GameGlobalData.GameState = GameState.Pass;
                        ApplicationFacade.Instance.SendNotification(GameConstant.BATTLE_PASS);
                        // PureMVC delivers notifications synchronously, so BATTLE_PASS handlers
                        // and the FinishLevel report both see the level from before CurLevelUpPass
                        // advances it.
                        GameGlobalData.GameSettingPrefas.CurLevelUpPass();
                    }
                    break;
                case GameConstant.GAME_FAIL:
                    {
                        // Setting Fail first means a later GAME_MAIN sees lastGameState Fail and
                        // clears the score.
                        GameGlobalData.GameState = GameState.Fail;

                        GameAnalysisData.AddTotalGameTime(GameConstant.GAME_FAIL);
                        Singleton<UIViewManager>.Instance.ShowView(GameConstant.FAIL_VIEW,GameConstant.FAIL_INIT);
                        GameGlobalData.SetOfficialPlayer();
                        SetUmLevelFial();
                    }
                    break;
                case GameConstant.GAME_CONTINUE:
                    // The argument 0 is reported as useItem@0.
                    SetUmContinue(0);
                    Singleton<UmConfigStackBall>.Instance.ResurrectionNumber();
                    Singleton<UmConfigStackBall>.Instance.ResurrectionPosition();
                    Singleton<UIViewManager>.Instance.HideView(GameConstant.FAIL_VIEW);
                    GameGlobalData.GameState = GameState.Gaming;
                    GameLogicControl.Instance.OnContinue();
                    // The play timer restarts from the revive moment, and UseRetry marks that this
                    // run used a revive.
                    GameAnalysisData.StartGameTime = Time.unscaledTime;
                    GameAnalysisData.UseRetry = true;
                    GameGlobalData.ReviveCount++;
                    break;
                case GameConstant.GAME_RESULT:
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// After one second it shows the result view and, once ReviveCount reaches ReviveCountMax,
        /// also sends CONTINUE_INIT_NOAD; for example, with a max of 1, a single continue gives a
        /// count of 1 and triggers the send.
        /// </summary>
        void DelayOpenResult()
        {
            Timer.Register(1f,() =>
            {
                Singleton<UIViewManager>.Instance.ShowView(GameConstant.RESULT_VIEW);
                if(GameGlobalData.ReviveCount >= GameGlobalData.ReviveCountMax)
                {
                    SendNotification(GameConstant.CONTINUE_INIT_NOAD);
                    return;
                }
                else
                {
                }
            });
        }
        void SetAdFailLevel()
        {
            //获得失败的视频广告关卡
            bool ret = false;
            // ret is fixed to false, so this always logs GetADSFailed and then falls through to
            // DelayOpenResult.
            if(!ret)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs("GetADSFailed","type@2");
            }
            bool canShow = false;//中插
            if(ret && canShow)
            {
            }
            else
            {
                DelayOpenResult();
            }
        }
        void ShowInnerAds()
        {
            bool canShow = Singleton<AdManager>.Instance.IsLoad("YOUR_INTERSTITIAL_AD_UNIT_ID","ShowInnerAds");
            if(!canShow)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs("GetADSFailed","type@2");
            }
            bool ret = GameGlobalData.CanShowADSScreen();
            // The interstitial plays only when it is loaded and CanShowADSScreen allows it; a
            // missing load is logged before that check.
            if(canShow && ret)
            {
                Singleton<AdManager>.Instance.ShowInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID","failed", AdShowInterstitialCallback);
            }
            else
            {

            }
        }
        void AdShowInterstitialCallback(bool isReward)
        {
            // Only a true flag is logged, both to the SDK event and to GameAnalysisData.
            if(isReward)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs("ADSVideoScreen", "type@关卡结算后");
                GameAnalysisData.ShowInterstitial("ShowInnerAds");
            }
            else
            {

            }
        }
        void SetUmContinue(int type)
        {
            // Starts from the shared parameter list and appends progress and item use; the same
            // progress value is then passed to SendRetry.
            List<string> list = UmConfig.SetCommonParam();
            float progress = GameGlobalData.GetCurHitCountPro();
            list.Add(string.Format("progress@{0}",progress));
            list.Add(string.Format("useItem@{0}",type));
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs("BattleRetry",list.ToArray());
            GameAnalysisData.SendRetry(progress);
        }
    
        void SetUmStart()
        {
            int level = GameGlobalData.GameSettingPrefas.ActualLevel;
            Singleton<AnalyzeSdk>.Instance.StartLevel(level.ToString());
        }
        void SetUmLevelSuccess()
        {
            if (Singleton<GameGlobalNewGuide>.Instance.IsBattleWin())
            {
                Singleton<GameGlobalNewGuide>.Instance.SetBattleWin();
            }
            Singleton<UmConfigStackBall>.Instance.EnterViewWin();
            Singleton<AnalyzeSdk>.Instance.FinishLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            // A win resets the fail counter to 0, while a loss adds 1, so the count measures
            // consecutive failures.
            GameGlobalData.SetFailCount(0);
            GameGlobalData.MoveDistance = 0;
        }
    
        void SetUmLevelFial()
        {
            if (Singleton<GameGlobalNewGuide>.Instance.IsBattleFailed())
            {
                Singleton<UmConfigStackBall>.Instance.FirstFailedGame();
                Singleton<GameGlobalNewGuide>.Instance.SetBattleFailed();
            }
            // Entering the failed view and the FailLevel report happen on every failure;
            // FirstFailedGame only fires when the guide's failed step is still open.
            Singleton<UmConfigStackBall>.Instance.EnterViewFailed();
            Singleton<AnalyzeSdk>.Instance.FailLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            GameGlobalData.AddFailCount(1);
            GameGlobalData.MoveDistance = 0;
    
        }
    }

}
