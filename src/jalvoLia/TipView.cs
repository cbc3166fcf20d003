/*
 * Builds the top-layer tip popup from the GameUI/TipView/ui_tipview prefab and finds its animated
 * text and three banner images in OnInit. It then registers a TipViewMediator under the name
 * "TIP", which OnRemove removes again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    // 顶层弹窗
    public class TipView : UIView
    {
        public Transform tranAnimTip;
        public Text txtAnimTip;
        public RectTransform[] tranImgs;

        public TipView():base()
        {

        }

        public override void OnLoad()
        {
            base.OnLoad();
            Transform tranTip = UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_TOP);
            CreateView("GameUI/TipView/ui_tipview", tranTip);
        }

        public override void OnInit()
        {
            base.OnInit();
            Transform tran = Root.transform;
            tranAnimTip = tran.Find("root_animtip");
            // txt_content serves as the template the mediator clones for each floating text.
            txtAnimTip = tranAnimTip.Find("txt_content").GetComponent<Text>();

            tranImgs = new RectTransform[3];
            for (int i = 0; i < tranImgs.Length; i++) {
                // Children must be named img_tip_0 to img_tip_2; the mediator maps its three
                // banner notifications to these indexes.
                tranImgs[i] = tranAnimTip.Find("img_tip_" + i) as RectTransform;
            }

            ApplicationFacade.Instance.RegisterMediator(new TipViewMediator("TIP", this));
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator("TIP");
        }
    }
}
