/*
 * Keeps the battle HUD in step with game state. On BATTLE_INIT and refreshes it reads scores,
 * level and progress from GameGlobalData and gold from CoinManager; other notifications show or
 * hide the pass panel, the xuli bar and its warning icon. Progress has two parts: SetProgress
 * stores a base value and sets the bar, while JumpProgress shows a temporary offset above that
 * base without storing it. Restart hides the pass panel, clears progress, calls
 * DestroyPool.Destroy and sends GAME_MAIN. BATTLE_SETBALL must arrive before the press handlers
 * run, since they call the ball controller it caches.
 */
using jalvoLia;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace jalvoLia
{
    public class BattleViewMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
    {
        /// <summary>
        /// Null until BATTLE_SETBALL runs SetBall; both press handlers dereference it.
        /// </summary>
        private BeadBallControllerByJalvoLia _beadBallControllerByJalvoLia;


        private bool _isTouch;
        /// <summary>
        /// Base fill set by SetProgress; JumpProgress reads it but never changes it.
        /// </summary>
        float _curProgressValue;


        public BattleViewMediator(string name, BattleView viewComponent) : base(name, viewComponent)
        {
        }


        BattleView View
        {
            get { return (BattleView)this.ViewComponent; }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The view registers this mediator at the end of its OnInit, so the button reference
            // exists here.
            View._btnRestart.onClick.AddListener(OnClickRestart);
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>();

            list.Add(NotificationName.BATTLE_INIT);
            list.Add(NotificationName.BATTLE_PASS);
            list.Add(NotificationName.BATTLE_XULI);
            list.Add(NotificationName.BATTLE_XULI_COLOR);
            list.Add(NotificationName.BATTLE_VIEW_REFRESH_SCORE);
            list.Add(NotificationName.BATTLE_VIEW_COIN);
            list.Add(NotificationName.SET_GOLD);
            list.Add(NotificationName.BATTLE_VIEW_XULI_WARNING);
            list.Add(NotificationName.BATTLE_SETBALL);
            list.Add(NotificationName.BATTLE_PROGRESS);

            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case NotificationName.BATTLE_INIT:
                    {
                        // CurScore and BestScore are cast to int, so any fraction is dropped.
                        SetCurScore((int)GameGlobalData.GameSettingPrefas.CurScore);
                        SetBestScore((int)GameGlobalData.GameSettingPrefas.BestScore);
                        SetCurGold(Singleton<CoinManager>.Instance.GetCurCoin());
                        SetCurLevel(GameGlobalData.GameSettingPrefas.ActualLevel);
                        // Overwritten by SetProgress(0) below, so after init the bar starts empty
                        // and the stored base is 0.
                        SetProgress(GameGlobalData.GameSettingPrefas.CurProgress);
                        SetProgressColor(GameGlobalData.GameSettingPrefas.ActualLevel);


                        // Pass panel and xuli bar start hidden; SetXuli(false) also hides the
                        // warning icon.
                        SetPass(false);
                        SetXuli(false);

                        // Both texts are switched on here, then SetLevelUI may hide them again by
                        // level unless the test flag is set.
                        View.txtCurGold.gameObject.SetActive(true);
                        View.txtBestScore.gameObject.SetActive(true);

                        SetProgress(0);

                        SetLevelUI();

                    }
                    break;

                case NotificationName.BATTLE_PASS:
                    {
                        SetPass(true);
                        SetXuli(false);
                    }
                    break;

                case NotificationName.BATTLE_XULI:
                    {
                        // Body must be a boxed float; an int or double body throws on unboxing.
                        SetXuliValue((float)notification.Body);
                    }
                    break;

                case NotificationName.BATTLE_XULI_COLOR:
                    {
                        SetXuliImageColor((Color)notification.Body);
                    }
                    break;

                case NotificationName.BATTLE_VIEW_REFRESH_SCORE:
                    {

                        SetCurScore((int)GameGlobalData.GameSettingPrefas.CurScore);
                        SetBestScore((int)GameGlobalData.GameSettingPrefas.BestScore);
                        SetCurGold(Singleton<CoinManager>.Instance.GetCurCoin());



                        // Refresh leaves the level texts and colours as init set them; only
                        // scores, gold and progress change.
                        SetProgress(GameGlobalData.GameSettingPrefas.CurProgress);


                    }
                    break;

                case NotificationName.BATTLE_VIEW_COIN:
                    {
                        // Only BATTLE_INIT switches these two texts back on; SET_GOLD and
                        // refreshes update the text but not visibility.
                        View.txtCurGold.gameObject.SetActive(false);
                        View.txtBestScore.gameObject.SetActive(false);
                    }
                    break;

                case NotificationName.SET_GOLD:
                    {
                        SetCurGold(Singleton<CoinManager>.Instance.GetCurCoin());
                    }
                    break;

                case NotificationName.BATTLE_VIEW_XULI_WARNING:
                    {
                        SetXuliImageExclamatory((bool)notification.Body);
                    }
                    break;

                case NotificationName.BATTLE_SETBALL:
                    {
                        SetBall();
                    }
                    break;

                case NotificationName.BATTLE_PROGRESS:
                    {
    
                        JumpProgress((float)notification.Body);

                    }
                    break;
            }
        }


        //分数
        void SetCurScore(int score)
        {
            View.txtCurScore.text = score.ToString();
        }

        //最佳得分
        void SetBestScore(int score)
        {
            View.txtBestScore.text = string.Format("最佳纪录:{0}", score);
        }

        //当前金币
        void SetCurGold(float gold)
        {
            // FloatToUnit shortens large amounts, e.g. 1500 becomes 1.5K.
            View.txtCurGold.text = GameUtils.FloatToUnit(gold);
        }

        //当前等级
        void SetCurLevel(int level)
        {
            View.txtCurLevel.text = level.ToString();
            // Next level is always current plus one.
            View.txtNextLevel.text = (level + 1).ToString();
        }

        //当前进度
        void SetProgress(float progress)
        {
            // Image keeps fillAmount within 0 to 1.
            View.imgProgress.fillAmount = progress;

            _curProgressValue = progress;
        }

        void JumpProgress(float bounceHeight)
        {
            // Each step adds a tenth of the bar to the last stored base. Base 0.3 with height 2
            // gives 0.5. Image.fillAmount clamps values above 1.
            View.imgProgress.fillAmount = (bounceHeight *0.1f) + _curProgressValue;
        }

        void SetProgressColor(int level)
        {
            Color levelColor;
            Color progressColor;
            Color progressBgColor;

            // Even levels take one palette and odd levels the other, so colours alternate each
            // level; a negative odd level gives -1 here and takes the odd branch.
            if (level % 2 == 0)
            {
                levelColor = new Color(255 / 255f, 41 / 255f, 92 / 255f);
                progressColor = new Color(255 / 255f, 164 / 255f, 213 / 255f);
                // The bar background reuses the level colour at half alpha.
                progressBgColor = new Color(255 / 255f, 41 / 255f, 92 / 255f, 0.5f);
            }
            else
            {
                levelColor = new Color(21 / 255f, 59 / 255f, 77 / 255f);
                progressColor = new Color(188 / 255f, 254 / 255f, 253 / 255f);
                progressBgColor = new Color(21 / 255f, 59 / 255f, 77 / 255f, 0.5f);
            }

            View.imgCurLevel.color = levelColor;
            View.imgNextLevel.color = levelColor;
            View.imgProgress.color = progressColor;
            View.imgProgressBg.color = progressBgColor;
        }

        void SetPass(bool judge)
        {
            View._tranPass.gameObject.SetActive(judge);
            if (judge)
            {
                SetPassNumText();
            }
        }

        void SetPassNumText()
        {
            View._txtPassNum.text = "第 " + GameGlobalData.GameSettingPrefas.ActualLevel + " 关";
        }

        void OnClickRestart()
        {
            SetPass(false);
            SetProgress(0);

            // Runs after the HUD is reset and before GAME_MAIN is sent.
            Singleton<DestroyPool>.Instance.Destroy();

            ApplicationFacade.Instance.SendNotification(NotificationName.GAME_MAIN);
        }

        void SetXuli(bool judge)
        {
            View._imaXuli.gameObject.SetActive(judge);
            View._imaXuliBg.gameObject.SetActive(judge);
            if (!judge)
            {
                SetXuliImageExclamatory(false);
            }
        }

        void SetXuliValue(float fill)
        {

            // Drawn 0.05 below the given fill, so 0.05 or less shows empty. Between 0.01 and 0.1
            // neither branch runs and visibility stays as it was: 0.08 reached from 0 stays
            // hidden, 0.08 reached from 0.5 stays shown.
            View._imaXuli.fillAmount = fill - 0.05f;
            if (fill > 0.1)
            {
                SetXuli(true);
            }
            if (fill <= 0.01)
            {
                // Hiding also clears the warning icon through SetXuli.
                SetXuli(false);
            }
        }

        void SetXuliImageColor(Color color)
        {
            View._imaXuli.color = color;
        }

        void SetXuliImageExclamatory(bool judge)
        {
            View._imaExclamatory.gameObject.SetActive(judge);
        }


        void DownOnClickDown(PointerEventData data = null)
        {
            // _isTouch is the MoveUp argument: true on press, false on release.
            _isTouch = true;
            _beadBallControllerByJalvoLia.MoveUp(_isTouch);
        }

        void DownOnClickUp(PointerEventData data)
        {
            _isTouch = false;
            _beadBallControllerByJalvoLia.MoveUp(_isTouch);
        }

        public void SetBall()
        {
            // Caches whatever controller GameLogicControl holds at this moment; if that controller
            // changes, another BATTLE_SETBALL is needed.
            _beadBallControllerByJalvoLia = GameLogicControl.Instance.MBeadBallControllerByJalvoLia;
        }

        void SetLevelUI()
        {
            // With the test flag set, the level gating is skipped and each element keeps its
            // current state.
            if (!GameGlobalData.IsGameManagerTest)
            {
                // Gates by level: progress and level texts from 2, best score from 3, gold from 4;
                // e.g. level 3 shows progress and best score but not gold.
                if (GameGlobalData.GameSettingPrefas.ActualLevel >= 3)
                {
                    View.txtBestScore.gameObject.SetActive(true);
                }
                else
                {
                    View.txtBestScore.gameObject.SetActive(false);
                }
                if (GameGlobalData.GameSettingPrefas.ActualLevel >= 4)
                {
                    View.txtCurGold.gameObject.SetActive(true);
                }
                else
                {
                    View.txtCurGold.gameObject.SetActive(false);
                }
                if (GameGlobalData.GameSettingPrefas.ActualLevel >= 2)
                {
                    View.tranProgress.gameObject.SetActive(true);
                    View.txtCurLevel.gameObject.SetActive(true);
                    View.txtNextLevel.gameObject.SetActive(true);
                }
                else
                {
                    View.tranProgress.gameObject.SetActive(false);
                    View.txtCurLevel.gameObject.SetActive(false);
                    View.txtNextLevel.gameObject.SetActive(false);
                }
            }
        }
    }
}
