/*
 * Builds the main menu on the main layer, caches its coin, diamond, task and start controls, and
 * stores the coin and diamond icon positions in GameGlobalData. Showing and hiding each play an
 * Animator state and replay a reusable DOTween sequence whose onComplete runs the caller's
 * callback. Hiding deactivates the start control at once and delays the base hide by 0.3 seconds,
 * so the out animation plays first. MainViewMediator turns the start control back on one second
 * after MAIN_INIT.
 */
using jalvoLia; using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace jalvoLia
{
public class MainView : jalvoLia.UIView
{
    public CustomEventHandler eventStart;  //开始游戏按钮

    public Text txtCoin;        //金钱
    public Transform traIcon;   //金币图标
    public Button btnCoinAdd;     //加金币按钮

    public RectTransform tranCoin;      //金币的节点
    public RectTransform tranDiamond;   //钻石的节点
    public Transform traDiamondIcon;   //钻石图标
    public Text txtDiamond;        //钻石
    public Button btnDiamondAdd;     //购买钻石按钮

    public GameObject objShootText; //提示文本"射出小球"

    public Button btnTask;          //任务按钮
    public Transform tranTaskTip;   //任务按钮红点提示
    public RectTransform tranTaskUnlockTip;  //点击解锁提示

    private Animator ani;
    //动画根据配置，界面的播放速度不一样，所以使用DoTween进行处理,保证OnShow的回调有效
    private Sequence _sequenceIn = null;
    private Sequence _sequenceOut = null;
    private const string ANIM_IN = "anim_mainview_in";
    private const string ANIM_OUT = "anim_mainview_out";
    public override void OnLoad()
    {
        base.OnLoad();
        Transform tra = Singleton<UIViewManager>.Instance.GetLayerTran(GameConstant.MAIN_LAYER);
        CreateView("GameUI/MainView/ui_mainview", tra);
    }

    public override void OnInit()
    {
        base.OnInit();

        Transform trans = Root.transform;

        // The "as" casts give null if these nodes are not RectTransforms, and the next Find on
        // them would then throw.
        tranCoin = trans.Find("TranCoin") as RectTransform;
        txtCoin = tranCoin.Find("TxtCoin").GetComponent<Text>();
        traIcon = tranCoin.Find("ImgIcon");
        btnCoinAdd = tranCoin.Find("BtnAdd").GetComponent<Button>();
        objShootText = trans.Find("ShootText").gameObject;
        eventStart = trans.Find("BtnStart").GetComponent<CustomEventHandler>();
        tranDiamond = trans.Find("TranDiamond") as RectTransform;
        txtDiamond = tranDiamond.Find("TxtDiamond").GetComponent<Text>();
        btnDiamondAdd = tranDiamond.Find("BtnAdd").GetComponent<Button>();
        traDiamondIcon = tranDiamond.Find("ImgDiamond");
        btnTask = trans.Find("BtnTask").GetComponent<Button>();
        tranTaskTip = btnTask.transform.Find("ImgTip");
        tranTaskUnlockTip = btnTask.transform.Find("ImgFinger") as RectTransform;
        ApplicationFacade.Instance.RegisterMediator(new MainViewMediator(GameConstant.MAIN, this));
        ani = trans.GetComponent<Animator>();
        // The icon world positions are taken once, at init.
        GameGlobalData.CoinRecoverTopLeftPos = traIcon.position;
        GameGlobalData.DiamondRecoverTopLeftPos = traDiamondIcon.position;
        
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnShow(Action callback = null)
    {
        // The base call gets no callback; the caller's callback is run through the sequence's
        // onComplete instead.
        base.OnShow();
        if (_sequenceIn == null)
        {
            _sequenceIn = DOTween.Sequence();
            // With auto-kill off, the sequence survives completion, so later shows can Restart it
            // instead of building a new one.
            _sequenceIn.SetAutoKill(false);
            _sequenceIn.Play();
        }
        else
        {
            _sequenceIn.Restart();
        }
        // Each show sets its own callback, so a later show with another callback invokes that one.
        _sequenceIn.onComplete = () =>
        {
            if (callback != null)
                callback();
        };

        // Layer 0 at normalized time 0 restarts the in animation from its first frame, even if it
        // is already playing.
        ani.Play(ANIM_IN, 0, 0);
    }

    public override void OnHide(Action callback = null)
    {
        // The start control goes inactive before the out animation, so it takes no presses while
        // the menu leaves.
        eventStart.gameObject.SetActive(false);
        if (_sequenceOut == null)
        {
            _sequenceOut = DOTween.Sequence();
            _sequenceOut.SetAutoKill(false);
            _sequenceOut.Play();
        }
        else
        {
            _sequenceOut.Restart();
        }
        _sequenceOut.onComplete = () =>
        {
            if (callback != null)
                callback();
        };

        ani.Play(ANIM_OUT, 0, 0);
        // The base hide runs 0.3 seconds later via MoveOutCallback, not when the sequence
        // completes.
        Timer.Register(0.3f, MoveOutCallback);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        ApplicationFacade.Instance.RemoveMediator(GameConstant.MAIN);
    }

    public void MoveOutCallback()
    {
        // Calls the base hide with no callback; the caller's callback belongs to _sequenceOut.
        base.OnHide();
    }
}
}
