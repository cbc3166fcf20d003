/*
 * Handles the start screen. OnRegister wires the view's buttons. On START_INIT the mediator syncs
 * the sound and vibration icons from saved settings, sets the skin button and its red dot, and
 * opens the battle view. Pressing start collapses the settings panel if it is open, hides this
 * view and broadcasts GAME_START. The settings and skin buttons report each opening through
 * UmConfigStackBall, and GameGlobalNewGuide separates the first visit from later ones. SET_GOLD
 * only re-evaluates the red dot.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace jalvoLia
{
    public class StartViewMediator : Mediator
    {
        /// <summary>
        /// Whether the settings panel was last animated open. Both the settings button and the
        /// start button read and flip this flag.
        /// </summary>
        private bool _isOpenSetting;
        public StartViewMediator(string name, StartView viewComponent) : base(name, viewComponent)
        {

        }

        private StartView View { get { return (StartView)ViewComponent; } }

        public override void OnRegister()
        {
            base.OnRegister();
            // Start fires on pointer down through the custom handler, not on a Button click.
            View.btnStart.ActionPointerDown = OnClickStart;
            View.btnSetting.onClick.AddListener(OnClickSetting);
            View.btnSkin.onClick.AddListener(OnClickSkin);
            View.btnShare.onClick.AddListener(OnClickShare);
            View.btnSound.onClick.AddListener(OnClickMusic);
            View.btnShake.onClick.AddListener(OnClickShake);

            _isOpenSetting = false;
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
        public override IList<string> ListNotificationInterests()
        {
            List<string> lstNotif = new List<string>();
            lstNotif.Add("START_INIT");
            lstNotif.Add("START_HIDE");
            lstNotif.Add("SET_GOLD");
            return lstNotif;
        }
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "START_INIT":
                    //start view init的时候设置状态
                    SetSoundState(GameGlobalData.GameSettingPrefas.IsMusic);
                    SetShakeState(GameGlobalData.GameSettingPrefas.IsShake);
                    SetSkinRedPoitActive();
                    Singleton<UIViewManager>.Instance.ShowView("BATTLE_VIEW", "BATTLE_INIT");
                    SetShowSkinBtn();

                    break;
                case "START_HIDE":
                    break;
                case "SET_GOLD":
                    SetSkinRedPoitActive();
                    break;
                default: break;
            }
        }
        private void SetSoundState(bool isOn)
        {
            View.objSoundOn.SetActive(isOn);
            View.objSoundOff.SetActive(!isOn);
        }
        private void SetShakeState(bool isOn)
        {
            View.objShakeOn.SetActive(isOn);
            View.objShakeOff.SetActive(!isOn);
        }
        /// <summary>
        /// 设置皮肤红点
        /// </summary>
        private void SetSkinRedPoitActive()
        {
            // A price table local to this method, indexed by owned count like the shop's. Owning 1
            // skin gives a next price of 5000; owning 7 or more gives 0.
            float[] cost = new float[] { 0, 5000, 15000, 15000,30000, 30000, 50000 };

            int[] buyStates = GameGlobalData.SkinPrefas.buyStates;
            float curGold = Singleton<CoinManager>.Instance.GetCurCoin();
            int buyCount = GetBuyStateCount();
            float curCost = GetCurCost(cost, buyCount);
            // The price does not depend on i, so the dot lights when at least one skin is unowned
            // and the gold covers the current price. If every skin is owned, or the gold is too
            // low, the loop ends and the dot is hidden.
            for (int i = 0; i < buyStates.Length; i++)
            {
                if (buyStates[i] == 0)
                {
                    if (curGold >= curCost)
                    {
                        View.tranRedPoint.gameObject.SetActive(true);
                        return;
                    }
                }
            }
            View.tranRedPoint.gameObject.SetActive(false);
        }
        /// <summary>
        /// 已解锁的个数
        /// </summary>
        /// <returns></returns>
        private int GetBuyStateCount()
        {
            int res = 0;
            int[] states = GameGlobalData.SkinPrefas.buyStates;
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i] == 1)
                {
                    res++;
                }
            }
            return res;
        }
        /// <summary>
        /// 当前价格
        /// </summary>
        /// <param name="costs"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private float GetCurCost(float[] costs, int count)
        {
            // Past the end of the table the price is 0.
            if (count >= costs.Length)
            {
                return 0;
            }
            return costs[count];
        }


        //#################### 点击事件

        private void OnClickStart(PointerEventData data)
        {
            // The close animation plays and the flag resets before the view hides. This way the
            // panel and the flag agree the next time the start view appears.
            if (_isOpenSetting)
            {
                Animator animator = View.tranSetting.GetComponent<Animator>();
                animator.Play("anim_ui_setting_back");
                _isOpenSetting = !_isOpenSetting;
            }

            Singleton<UIViewManager>.Instance.HideView("START_VIEW");
            ApplicationFacade.Instance.SendNotification("GAME_START");
        }

        private void OnClickSetting()
        {
            Animator animator = View.tranSetting.GetComponent<Animator>();

            if (_isOpenSetting)
            {
                animator.Play("anim_ui_setting_back");
            }
            else
            {
                animator.Play("anim_ui_setting");
            }
            _isOpenSetting = !_isOpenSetting;

            //点进去数据传输方法
            if (Singleton<GameGlobalNewGuide>.Instance.IsSetting())
            {
                Singleton<UmConfigStackBall>.Instance.FirstOpenViewSetting();
                Singleton<GameGlobalNewGuide>.Instance.SetSetting();
            }
            Singleton<UmConfigStackBall>.Instance.EnterViewSetting();
        }
        private void OnClickSkin()
        {
            // The second argument is SKIN_INIT, which is one of SkinViewMediator's notification
            // interests.
            Singleton<UIViewManager>.Instance.ShowView("SKIN_VIEW", "SKIN_INIT");
            //点进去数据传输方法
            if (Singleton<GameGlobalNewGuide>.Instance.IsSkin())
            {
                Singleton<UmConfigStackBall>.Instance.FirstOpenViewSkin();
                Singleton<GameGlobalNewGuide>.Instance.SetSkin();
            }
            Singleton<UmConfigStackBall>.Instance.EnterViewSkin();
        }
        private void OnClickShare()
        {
        }
        private void OnClickCollection()
        {
        }
        private void OnClickMusic()
        {
            // The stored setting is toggled first, and the icons are then redrawn from the stored
            // value, so the screen shows what was saved.
            GameGlobalData.GameSettingPrefas.SetMusicState();
            SetSoundState(GameGlobalData.GameSettingPrefas.IsMusic);

            if(GameGlobalData.GameSettingPrefas.IsMusic)
            {
                Singleton<UmConfigStackBall>.Instance.SettingBgmOn();
            }
            else
            {
                Singleton<UmConfigStackBall>.Instance.SettingBgmOff();
            }
        }
        private void OnClickShake()
        {
            // Same order as the music toggle: save, redraw from storage, then report the new
            // state.
            GameGlobalData.GameSettingPrefas.SetShakeState();
            SetShakeState(GameGlobalData.GameSettingPrefas.IsShake);
            
            if (GameGlobalData.GameSettingPrefas.IsShake)
            {
                Singleton<UmConfigStackBall>.Instance.SettingShakeOn();
            }
            else
            {
                Singleton<UmConfigStackBall>.Instance.SettingShakeOff();
            }
        }

        private void SetShowSkinBtn()
        {
            // In manager test mode the skin button is left as it is. Otherwise it shows only from
            // level 9: hidden at ActualLevel 8, shown at 9.
            if (!GameGlobalData.IsGameManagerTest)
            {
                if (GameGlobalData.GameSettingPrefas.ActualLevel >= 9)
                {
                    View.btnSkin.gameObject.SetActive(true);
                }
                else
                {
                    View.btnSkin.gameObject.SetActive(false);
                }
            }
        }
    }
}
