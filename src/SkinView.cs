/*
 * Builds the skin screen from a prefab placed under the top UI layer and caches controls from two
 * panels, root_skin and root_get. OnLoad instantiates the prefab. OnInit then resolves child paths
 * under Root, so it depends on CreateView having set Root, and registers a SkinViewMediator under
 * GameConstant.SKIN. OnRemove unregisters that same name, so the registration lasts as long as the
 * view.
 */
using jalvoLia;
using UnityEngine;
using UnityEngine.UI;

public class SkinView : UIView
{
    public Transform tranSkin;
	public Button btnClose;
	public Text txtTitle;
    public Transform listParent;
    public Text mGold_Text;

    public Transform tranGet;
    public Image ima_ball;//皮肤图片
    public Button btn_getClose;
    public Transform anim_niudan;
    public ParticleSystem ps_niudan;
    public Image ima_niudan;//转盘随机图片

  
    public override void OnLoad()
    {
        base.OnLoad();
        Transform tra = Singleton<UIViewManager>.Instance.GetLayerTran(GameConstant.MAIN_TOP_LEVEL);
        CreateView("GameUI/SkinView/ui_skinview", tra);

    }
    
    public override void OnInit()
    {
        base.OnInit();
        Transform trans = Root.transform;
        // Paths are fixed child names in the prefab; if one is renamed, Find returns null and the
        // following GetComponent call throws.
        tranSkin = trans.Find("root_skin");
        btnClose = tranSkin.Find("btn_close").GetComponent<Button>();
        txtTitle = tranSkin.Find("txt_title").GetComponent<Text>();
        listParent = tranSkin.Find("slv_list/viewprot/content");
        mGold_Text = tranSkin.Find("txt_curGold").GetComponent<Text>();

        tranGet = trans.Find("root_get");
        ima_ball = tranGet.Find("BallCanvas/ima_ball").GetComponent<Image>();
        btn_getClose = tranGet.Find("btn_close").GetComponent<Button>();
        anim_niudan = tranGet.Find("niudan");
        ps_niudan = tranGet.Find("choujiang").GetComponent<ParticleSystem>();
        ima_niudan = tranGet.Find("BallCanvas/ima_get").GetComponent<Image>();
        // Registration comes after every field is assigned, so the mediator receives a fully
        // populated view.
        ApplicationFacade.Instance.RegisterMediator(new SkinViewMediator(GameConstant.SKIN, this));
    }

    public override void OnRemove()
    {
        base.OnRemove();
        ApplicationFacade.Instance.RemoveMediator(GameConstant.SKIN);
    }
}
