/*
 * Background UI view: OnLoad builds its prefab on the long-lived layer, OnInit finds the
 * background RectTransforms and the RawImage on the first one and then registers a
 * BackgroundViewMediator under the BACKGROUND name, and OnRemove removes that mediator.
 */
using jalvoLia;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class BackgroundView : UIView
    {

        public RectTransform[] TranBgs;
        public RawImage RImgBg;

        public override void OnLoad()
        {
            base.OnLoad();
            Transform layer = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_LONG);
            CreateView("GameUI/BackgroundView/ui_backgroundview", layer);
        }

        public override void OnInit()
        {
            base.OnInit();
            Transform root = Root.transform;
            // One slot, TranBg0; the mediator indexes this array by its current ID, so that ID
            // must stay below the length.
            TranBgs = new RectTransform[1];
            for (int i = 0; i < TranBgs.Length; i++)
            {
                TranBgs[i] = root.Find("TranBg" + i) as RectTransform;
            }

            RImgBg = TranBgs[0].GetComponent<RawImage>();


            ApplicationFacade.Instance.RegisterMediator(new BackgroundViewMediator(MediatorTypeName.BACKGROUND, this));

        }

        public override void OnRegister()
        {
            base.OnRegister();

        }


        public override void OnRemove()
        {
            base.OnRemove();

            ApplicationFacade.Instance.RemoveMediator(MediatorTypeName.BACKGROUND);
        }

    }
}
