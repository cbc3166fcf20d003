/*
 * Drives the failure screen. On FAIL_INIT it fills in the current and best scores, starts a
 * countdown that drains the continue button's fill, and decides whether that button is visible.
 * The start button sends GAME_MAIN. The continue button plays a rewarded video and sends
 * GAME_CONTINUE only if the reward is granted. _fillTimer persists across inits, so an earlier
 * countdown is cancelled before a new one starts.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace jalvoLia
{
public class FailViewMediator : Mediator, IMediator
{
    private bool _isOpenSetting;
    private Timer _fillTimer;
    /// <summary>
    /// Countdown length in seconds; FillUpdate also divides by it, so changing it rescales both the
    /// duration and the drain rate.
    /// </summary>
    private float _timer = 10.0f;
    public FailViewMediator(string name,FailView viewComponent) : base(name, viewComponent){}
    private FailView View
    {
        get { return (FailView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.BtnStart.onClick.AddListener(ClickStart);
        View.BtnContinueAd.onClick.AddListener(ClickContinueAd);
    }
    
    public override void OnRemove()
    {
        base.OnRemove();
    }
    
    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();
        interests.Add(GameConstant.FAIL_INIT);
        return interests;
    }
    
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name) {
            case GameConstant.FAIL_INIT:
                Init();
                break;
        }
    }

    private void Init()
    {
        
        View.mTxt_curScore.text = GameGlobalData.GameSettingPrefas.CurScore.ToString();
        View.mTxt_bsetScore.text = $"最佳纪录:{GameGlobalData.GameSettingPrefas.BestScore}";
        FillImage();
        // SetADBtn runs after SetInitRetry, so outside test mode its level check overrides the
        // ad-loaded result; in test mode SetADBtn does nothing and the ad check stands.
        SetInitRetry();
        SetADBtn();
        
    }

    private void FillImage()
    {
        // Cancelling first stops a countdown left over from an earlier failure from later hiding
        // the button during this one.
        if (_fillTimer != null)
        {
            _fillTimer.Cancel();
        }
        View.FillImage.fillAmount = 1.0f;
        _fillTimer = Timer.Register(_timer,FillCompete,FillUpdate);
    }

    private void FillUpdate(float time)
    {
        // With time as elapsed seconds, 2.5 gives 1 − 2.5/10 = 0.75, and the fill reaches 0 at ten
        // seconds.
        View.FillImage.fillAmount = 1.0f - time / _timer;
    }
    
    private void FillCompete()
    {
        // When the countdown ends the button is hidden, even if an ad is loaded, so a revive is
        // only offered within the countdown.
        View.BtnContinueAd.gameObject.SetActive(false);
    }

    private bool SetInitRetry()
    {
        bool isLoad = Singleton<AdManager>.Instance.IsLoad("YOUR_VIDEO_AD_UNIT_ID","SetInitRetry");
        if(isLoad)
        {
            View.BtnContinueAd.gameObject.SetActive(true);
        }
        else
        {
            View.BtnContinueAd.gameObject.SetActive(false);
        }
        return isLoad;
    }
    void ClickStart()
    {
        ApplicationFacade.Instance.SendNotification(GameConstant.GAME_MAIN);
    }
    //复活
    void ClickContinueAd()
    {
        Singleton<AdManager>.Instance.ShowVideo("YOUR_VIDEO_AD_UNIT_ID","retry", AdContinueCallback);
    }
    //复活回调
    void AdContinueCallback(bool isReward)
    {
        if(isReward)
        {
            // A refused or failed video sends nothing, and the failure screen stays as it was.
            ApplicationFacade.Instance.SendNotification(GameConstant.GAME_CONTINUE);
        }
        else
        {
        }
    }
    void SetADBtn()
    {
        if(GameGlobalData.IsGameManagerTest)
        {
           
        }
        else
        {
            // Level 5 or higher shows the button; level 4 hides it whether or not an ad loaded.
            if(GameGlobalData.GameSettingPrefas.ActualLevel >= 5) {
                View.BtnContinueAd.gameObject.SetActive(true);
            }
            else
            {
                View.BtnContinueAd.gameObject.SetActive(false);
            }
        }
        
    }
}
}
