/*
 * Battle HUD view: OnLoad builds its prefab on the long layer, and OnInit caches references to the
 * progress bar, the score, gold and level texts, the pass panel with its restart button, and the
 * xuli bar group, then registers a BattleViewMediator that drives them. Every lookup is by child
 * name under root_top, so a renamed child makes Find return null and the GetComponent call after
 * it throw. OnHide defers the base hide into the onComplete of a DOTween sequence, running the
 * caller's callback first.
 */
using DG.Tweening;
using jalvoLia;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class BattleView : UIView
    {
        public Transform tranTop;
        public Transform tranProgress;
        public Image imgCurLevel;
        public Image imgNextLevel;
        public Image imgProgress;
        public Image imgProgressBg;

        public Transform tranContent;
        public Text txtCurScore;
        public Text txtBestScore;
        public Text txtCurGold;
        public Text txtCurLevel;
        public Text txtNextLevel;

        public Transform _tranPass;
        public Text _txtPassNum;
        public Button _btnRestart;
        public Transform _tranXuli;
        public Image _imaXuli;
        public Image _imaXuliBg;
        public Image _imaExclamatory;
        public CustomEventHandler btn_down;

        public override void OnLoad()
        {
            base.OnLoad();
            Transform layer = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_LONG);
            CreateView("GameUI/BattleView/ui_battleview", layer);
        }

        public override void OnInit()
        {
            base.OnInit();

            var root = Root.transform;
            tranTop = root.Find("root_top");
            tranProgress = tranTop.Find("root_progress");
            imgCurLevel = tranProgress.Find("img_bg_0").GetComponent<Image>();
            imgNextLevel = tranProgress.Find("img_bg_1").GetComponent<Image>();
            imgProgress = tranProgress.Find("img_progress").GetComponent<Image>();
            imgProgressBg = tranProgress.Find("img_bg_3").GetComponent<Image>();

            tranContent = tranTop.Find("root_content");
            txtCurScore = tranContent.Find("txt_curScore").GetComponent<Text>();
            // Names such as txt_bsetScore and txt_nextLEvel must match the prefab exactly, since
            // Find compares names exactly.
            txtBestScore = tranContent.Find("txt_bsetScore").GetComponent<Text>();
            txtCurGold = tranContent.Find("txt_curGold").GetComponent<Text>();
            txtCurLevel = tranContent.Find("txt_curLevel").GetComponent<Text>();
            txtNextLevel = tranContent.Find("txt_nextLEvel").GetComponent<Text>();

            // GetComponent<Transform> returns the same Transform that Find already returned.
            _tranPass = tranTop.Find("root_pass").GetComponent<Transform>();
            _txtPassNum = _tranPass.Find("tet_passNum").GetComponent<Text>();
            _btnRestart = _tranPass.Find("btn_Restart").GetComponent<Button>();
            _tranXuli = tranTop.Find("root_invincible").GetComponent<Transform>();
            _imaXuli = _tranXuli.Find("Ima_xuli").GetComponent<Image>();
            _imaXuliBg = _tranXuli.Find("Ima_bg").GetComponent<Image>();
            _imaExclamatory = _tranXuli.Find("Ima_Exclamatory").GetComponent<Image>();
            btn_down = tranTop.Find("btn_down").GetComponent<CustomEventHandler>();


            // Registered last, after every reference is cached, because the mediator's OnRegister
            // hooks the restart button.
            ApplicationFacade.Instance.RegisterMediator(new BattleViewMediator(MediatorTypeName.BATTLE, this));

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }
        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator(MediatorTypeName.BATTLE);
        }


        public override void OnShow(System.Action callback = null)
        {
            // The callback is not passed to the base; it runs here after the base show, once.
            base.OnShow();
            if (callback != null)
                callback();
        }

        public override void OnHide(System.Action callback = null)
        {
            // The sequence holds no tweens; it serves only to run the hide through its onComplete.
            Sequence sequence = DOTween.Sequence();
            sequence.onComplete = () =>
            {
                if (callback != null)
                    callback();

                // Null is passed because the callback has already run just above.
                base.OnHide(null);
            };
            sequence.Play();
        }
    }
}
