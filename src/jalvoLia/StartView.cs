/*
 * Builds the start screen from its prefab on the middle UI layer and binds its buttons, toggle
 * icons and panels by child path, so StartViewMediator can drive them. OnInit registers that
 * mediator under the name START and OnRemove removes the same name, so the two strings must match.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class StartView : UIView
    {
        public Transform tranLeft;
        public Transform tranSetting;

        public Button btnSetting;
        public Button btnShake;
        public GameObject objShakeOn;
        public GameObject objShakeOff;
        public Button btnSound;
        public GameObject objSoundOn;
        public GameObject objSoundOff;
        public Button btnGrade;
        public Button btnShare;

        public Transform tranRight;
        public Button btnSkin;
        public Transform tranRedPoint;

        public CustomEventHandler btnStart;
        public Text txtStart;
        public Transform tranLogo;

        public StartView() { }

        public override void OnLoad()
        {
            base.OnLoad();
            Transform layer = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_MID);
            CreateView("GameUI/StartView/ui_startview", layer);
        }
        public override void OnInit()
        {
            base.OnInit();
            Transform root = Root.transform;
            // These are fixed child paths in the prefab. If a child is missing, Find returns null
            // and the GetComponent call after it throws.
            tranLeft = root.Find("root_left");
            btnSetting = tranLeft.Find("btn_setting").GetComponent<Button>();
            tranSetting = tranLeft.Find("root_setting");
            btnShare = tranSetting.Find("btn_share").GetComponent<Button>();
            btnGrade = tranSetting.Find("btn_grade").GetComponent<Button>();
            btnSound = tranSetting.Find("btn_sound").GetComponent<Button>();
            btnShake = tranSetting.Find("btn_shake").GetComponent<Button>();
            // Each toggle button holds an on icon and an off icon, and the mediator shows exactly
            // one of them.
            objShakeOn = btnShake.transform.Find("img_icon_on").gameObject;
            objShakeOff = btnShake.transform.Find("img_icon_off").gameObject;
            objSoundOn = btnSound.transform.Find("img_icon_on").gameObject;
            objSoundOff = btnSound.transform.Find("img_icon_off").gameObject;
            tranRight = root.Find("root_right");
            btnSkin = tranRight.Find("btn_skin").GetComponent<Button>();
            // The red dot sits under the skin button, and the mediator switches it on and off.
            tranRedPoint = btnSkin.transform.Find("root_redpoint/img_redpoint");
            btnStart = root.Find("btn_start").GetComponent<CustomEventHandler>();
            txtStart = btnStart.transform.Find("txt_start").GetComponent<Text>();
            tranLogo = root.Find("root_logo").GetComponent<Transform>();
            // Registered last because PureMVC calls the mediator's OnRegister during registration,
            // and OnRegister adds listeners to the fields bound above.
            ApplicationFacade.Instance.RegisterMediator(new StartViewMediator("START", this));
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator("START");
        }
    }
}
