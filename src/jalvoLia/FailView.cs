/*
 * Builds the failure screen on the main UI layer and exposes its buttons, score texts and
 * countdown fill image to FailViewMediator. OnLoad instantiates the prefab. OnInit looks up the
 * children and registers the mediator under GameConstant.FAIL, and OnRemove removes it by that
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using jalvoLia;

namespace jalvoLia
{
public class FailView : jalvoLia.UIView
{
    //继续按钮
    public Button BtnContinueAd;
    public Text mTxt_curScore;
    public Text mTxt_bsetScore;
    public Button BtnStart;
    public Image FillImage;
  
    public override void OnLoad()
    {
        base.OnLoad();
        Transform tra = Singleton<UIViewManager>.Instance.GetLayerTran(GameConstant.MAIN_LAYER);
        CreateView("GameUI/FailView/ui_failview", tra);

    }
    public override void OnInit()
    {
        base.OnInit();
        Transform trans = Root.transform;
        BtnContinueAd = trans.Find("btn_contineAd").GetComponent<Button>();
        BtnStart = trans.Find("btn_start").GetComponent<Button>();
        // fill_bg is a child of the continue button, so hiding that button also hides the
        // countdown fill.
        FillImage = trans.Find("btn_contineAd/fill_bg").GetComponent<Image>();
        mTxt_curScore = trans.Find("txt_curScore").GetComponent<Text>();
        mTxt_bsetScore = trans.Find("txt_bsetScore").GetComponent<Text>();
        ApplicationFacade.Instance.RegisterMediator(new FailViewMediator(GameConstant.FAIL,this));
    }
    public override void OnRemove()
    {
        base.OnRemove();
        ApplicationFacade.Instance.RemoveMediator(GameConstant.FAIL);
    }
}
}
