/*
 * Connects the main menu view to game notifications. MAIN_INIT refreshes the coin and diamond
 * counters and re-enables the start control after one second; SET_GOLD and SET_DIAMOND refresh one
 * counter each; MAIN_HIDE cancels the gift and full timers if they are set. Pressing start either
 * closes an open property view or records the press position and starts the battle. Coin pickups
 * pulse the coin icon through one tweener that is not restarted while it runs.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using jalvoLia;
using jalvoLia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace jalvoLia
{
    public class MainViewMediator : Mediator, IMediator
    {
        private Timer _timeGiftTimer;
        private Timer _fullTimer;
        private float _curTime;
        private bool _isClickOffline;
        private Tweener _coinTweener;

        public MainViewMediator(string name, MainView viewComponent) : base(name, viewComponent)
        {
        }

        private MainView View
        {
            get { return (MainView)ViewComponent; }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The handler is assigned, not added, so it replaces any earlier one and fires on
            // pointer down rather than on click.
            View.eventStart.ActionPointerDown = OnClickStart;
            View.btnTask.onClick.AddListener(OnClickTask);
            _isClickOffline = false;
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> interests = new List<string>();
            interests.Add(GameConstant.MAIN_INIT);
            interests.Add(GameConstant.MAIN_HIDE);
            interests.Add(GameConstant.SET_GOLD);
            interests.Add(GameConstant.SET_DIAMOND);
            interests.Add(GameConstant.MAIN_TIP_SET_ACTIVE);
            interests.Add(GameConstant.BATTLE_VIEW_GET_COIN_ANI);
            interests.Add(GameConstant.MAIN_TASK_TIP);
            return interests;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameConstant.MAIN_INIT:
                    _curTime = 0;
                    SetCoin();
                    SetDiamond();
                    SetTaskLockState();
                    SetTaskTip();
                    // This timer is not stored, so MAIN_HIDE cannot cancel it; the start control
                    // reappears one second after every MAIN_INIT.
                    Timer.Register(1f, (() => { View.eventStart.gameObject.SetActive(true); }));
                    break;
                case GameConstant.MAIN_HIDE:
                    SetGiftTimerCanel();
                    SetFullTimeCanel();
                    break;
                case GameConstant.SET_GOLD:
                    SetCoin();
                    break;
                case GameConstant.SET_DIAMOND:
                    SetDiamond();
                    break;
                case GameConstant.MAIN_TIP_SET_ACTIVE:
                    // Body must be a boxed bool; any other body makes this cast throw.
                    SetTipActive((bool) notification.Body);
                    break;
                case GameConstant.BATTLE_VIEW_GET_COIN_ANI:
                    CoinGetAni();
                    break;
                case GameConstant.MAIN_TASK_TIP:
                    SetTaskTip();
                    break;
            }
        }

        void OnClickTask()
        {
        }
        
        void SetTipActive(bool isActive)
        {
            View.objShootText.SetActive(isActive);
        }

        void OnClickStart(PointerEventData data)
        {
            // While the property view is open, a press only closes it and the battle does not
            // start.
            if (Singleton<UIViewManager>.Instance.GetPropertyViewShow())
            {
                ApplicationFacade.Instance.SendNotification(GameConstant.PROPERTY_HIDE_VIEW,false);
                return;
            }
            // The press position is stored before the notifications, since PureMVC delivers them
            // synchronously and their handlers can read it.
            GameGlobalData.ClickStartPos = data.pointerCurrentRaycast.screenPosition;
            ApplicationFacade.Instance.SendNotification(GameConstant.BG_ZOOM,false);
            ApplicationFacade.Instance.SendNotification(GameConstant.BATTLE_START_GAME);
        }

        void SetCoin()
        {
            View.txtCoin.text = GameUtils.FloatToUnit(Singleton<CoinManager>.Instance.GetCurCoin());
        }
        void SetDiamond()
        {
            View.txtDiamond.text = GameUtils.FloatToUnit(GameGlobalData.CurDiamond);
        }
        void CoinGetAni()
        {
            // A pickup during a running pulse is ignored. Otherwise the icon scales to 1.5 over
            // 0.05 s, and two Yoyo loops bring it back, for about 0.1 s in all.
            if(_coinTweener == null || !_coinTweener.IsPlaying())
            {
                _coinTweener = (View.traIcon).DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.05f).SetLoops(2, LoopType.Yoyo);
            }
        }
    
        void SetTaskTip()
        {
        }

        void SetTaskLockState()
        {

        }
    
        void SetGiftTimerCanel()
        {
            // Cancelling only live timers makes repeated MAIN_HIDE calls harmless when a timer is
            // missing or already cancelled.
            if(_timeGiftTimer != null && !_timeGiftTimer.isCancelled)
            {
                _timeGiftTimer.Cancel();
            }
        }

        void SetFullTimeCanel()
        {
            if(_fullTimer != null && !_fullTimer.isCancelled)
            {
                _fullTimer.Cancel();
            }
        }

        void SetBtnCoinAddEnable()
        {
            // At 0 or fewer diamonds, the coin add button is disabled and grayed; with 5 it is
            // re-enabled and its material is cleared to null. Each branch acts only when the state
            // changes, so the material is not reassigned on every call.
            if(GameGlobalData.CurDiamond <=0)
            {
                if(View.btnCoinAdd.enabled)
                {
                    View.btnCoinAdd.enabled = false;
                    View.btnCoinAdd.image.material = GameUtils.GetGrayMaterial();
                }
            }
            else
            {
                if(!View.btnCoinAdd.enabled)
                {
                    View.btnCoinAdd.enabled = true;
                    View.btnCoinAdd.image.material = null;
                }
            }
        }
        
    
        
    }
}
