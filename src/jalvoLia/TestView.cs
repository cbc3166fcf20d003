/*
 * Builds the debug panel from its prefab on the top UI layer and collects its controls by child
 * name into public fields for TestViewMediator. OnInit registers that mediator under TEST, and
 * OnRemove removes it. OnInit first finds the section roots, then runs one helper per section to
 * fill that section's buttons and inputs, so every helper depends on those roots already being
 * set. Input groups are arrays, and an array's length sets how many children, named from
 * InputField_0 upward, are looked up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class TestView : UIView
    {
        /// <summary>
        /// Every public field is filled in OnInit. The mediator reads these fields, so none of them
        /// is set before OnInit runs.
        /// </summary>
        public Text txtVersions;
        public Button btnEnter;

        public Transform tranMain;
        public Transform tranVenomAngle;
        public Transform tranWeapon;
        public Transform tranLevel;
        public Transform tranChangeWeapon;
        public Transform tranChangeBG;
        public Transform tranChangePlayer;

        public Button btnVenomAngle;
        public Button btnWeapon;
        public Button btnLevel;
        public Button btnChangeWeapon;
        public Button btnClose;
        public Button btnChangeBG;
        public Button btnChangePlayer;
        public Button btnTestGooglePay;

        public Text txtGaId;

        public InputField[] inputAngleParams;
        public InputField[] inputPropertyParams;
        public Button btnEnterAngle;
        public Dropdown dropVenom;

        public InputField[] inputWeaponParams;
        public Button btnEnterWeapon;

        public InputField[] inputLevelParams;
        public Button btnEnterLevel;

        public InputField[] inputGoldParams;
        public InputField[] inputCodeParams;

        public InputField[] inputChangeWeaponParams;
        public Button btnEnterChange;

        public InputField inputChangeBG;
        public Button btnEnterChangeBG;

        public InputField inputChangePlayer;
        public InputField inputChangeDiamond;
        public InputField inputChangeBattleItemID;
        public InputField inputChangeBattleItemNums;
        public Button btnEnterChangePlayer;

        public TestView() { }

        public override void OnLoad()
        {
            base.OnLoad();
            Transform layer = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_TOP);
            CreateView("GameUI/TestView/ui_testview", layer);
        }
        public override void OnInit()
        {
            base.OnInit();
            Transform root = Root.transform;
            txtVersions = root.Find("TxtVersions").GetComponent<Text>();

            btnEnter = root.Find("BtnEnter").GetComponent<Button>();

            // The section roots must be found before the OnInitTran helpers below, because those
            // helpers search under these roots.
            tranVenomAngle = root.Find("TranVenomAngle");
            tranMain = root.Find("TranMain");
            tranWeapon = root.Find("TranWeapon");
            tranLevel = root.Find("TranLevel");
            tranChangeWeapon = root.Find("TranChangeWeapon");
            tranChangeBG = root.Find("TranBG");
            tranChangePlayer = root.Find("TranPlayer");

            OnInitTranMain();
            OnInitTranVenomAngle();
            OnInitTranWeapon();
            OnInitTranLevel();
            OnInitTranGold();
            OnInitTranCode();
            OnInitTranChangeWeapon();
            OnInitTranChangeBG();
            OnInitTranChangePlayer();

            // Registered after every field is bound, because PureMVC runs the mediator's
            // OnRegister during registration.
            ApplicationFacade.Instance.RegisterMediator(new TestViewMediator("TEST", this));
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator("TEST");
        }

        private void OnInitTranMain()
        {
            // Binds the button row and the id label found directly under TranMain.
            btnVenomAngle = tranMain.Find("BtnVenomAngle").GetComponent<Button>();
            btnWeapon = tranMain.Find("BtnWeapon").GetComponent<Button>();
            btnLevel = tranMain.Find("BtnLevel").GetComponent<Button>();
            btnChangeWeapon = tranMain.Find("BtnChangeWeapon").GetComponent<Button>();
            btnClose = tranMain.Find("BtnClose").GetComponent<Button>();
            btnChangeBG = tranMain.Find("BtnChangeBG").GetComponent<Button>();
            btnChangePlayer = tranMain.Find("BtnChangePlayer").GetComponent<Button>();

            btnTestGooglePay = tranMain.Find("BtnTestGooglePay").GetComponent<Button>();
            txtGaId = tranMain.Find("TxtGaId").GetComponent<Text>();
        }
        private void OnInitTranVenomAngle()
        {
            btnEnterAngle = tranVenomAngle.Find("BtnEnter").GetComponent<Button>();

            // Eight parameter fields, InputField_0 through InputField_7 under TranInputField.
            // Changing this array's size changes which children must exist.
            inputAngleParams = new InputField[8];
            for (int i = 0; i < inputAngleParams.Length; i++)
            {
                inputAngleParams[i] = tranVenomAngle.Find("TranInputField/InputField_" + i).GetComponent<InputField>();
            }

            // A separate single property field under TranInputProperty.
            inputPropertyParams = new InputField[1];
            for (int i = 0; i < inputPropertyParams.Length; i++)
            {
                inputPropertyParams[i] = tranVenomAngle.Find("TranInputProperty/InputField_" + i).GetComponent<InputField>();
            }

            // The dropdown sits in the same section, directly under its root.
            dropVenom = tranVenomAngle.Find("DropdownVenom").GetComponent<Dropdown>();
        }
        private void OnInitTranWeapon()
        {
            btnEnterWeapon = tranWeapon.Find("BtnEnter").GetComponent<Button>();
            // Same eight-field layout as the angle section, under the weapon root.
            inputWeaponParams = new InputField[8];
            for (int i = 0; i < inputWeaponParams.Length; i++)
            {
                inputWeaponParams[i] = tranWeapon.Find("TranInputField/InputField_" + i).GetComponent<InputField>();
            }
        }
        private void OnInitTranLevel()
        {
            btnEnterLevel = tranLevel.Find("BtnEnter").GetComponent<Button>();
            // A one-element array, so only InputField_0 is bound.
            inputLevelParams = new InputField[1];
            for (int i = 0; i < inputLevelParams.Length; i++)
            {
                inputLevelParams[i] = tranLevel.Find("TranInputField/InputField_" + i).GetComponent<InputField>();
            }
        }
        /// <summary>
        /// The gold input is searched under tranLevel, not under a root of its own, so TranGold
        /// must be a child of the level section.
        /// </summary>
        private void OnInitTranGold()
        {
            inputGoldParams = new InputField[1];
            for (int i = 0; i < inputGoldParams.Length; i++)
            {
                inputGoldParams[i] = tranLevel.Find("TranGold/InputField_" + i).GetComponent<InputField>();
            }
        }
        /// <summary>
        /// Like the gold field, the code field is found under the level section, at TranCode.
        /// </summary>
        private void OnInitTranCode()
        {
            inputCodeParams = new InputField[1];
            for (int i = 0; i < inputCodeParams.Length; i++)
            {
                inputCodeParams[i] = tranLevel.Find("TranCode/InputField_" + i).GetComponent<InputField>();
            }
        }
        private void OnInitTranChangeWeapon()
        {
            btnEnterChange = tranChangeWeapon.Find("BtnEnter").GetComponent<Button>();
            // A one-element array, so only InputField_0 is bound.
            inputChangeWeaponParams = new InputField[1];
            for (int i = 0; i < inputChangeWeaponParams.Length; i++)
            {
                inputChangeWeaponParams[i] = tranChangeWeapon.Find("TranInputField/InputField_" + i).GetComponent<InputField>();
            }
        }
        private void OnInitTranChangeBG()
        {
            btnEnterChangeBG = tranChangeBG.Find("BtnEnter").GetComponent<Button>();
            // A single field, bound directly without an array.
            inputChangeBG = tranChangeBG.Find("TranInputField/InputField_0").GetComponent<InputField>();
        }
        private void OnInitTranChangePlayer()
        {
            btnEnterChangePlayer = tranChangePlayer.Find("BtnEnter").GetComponent<Button>();
            // Four fields bound by position: 0 player, 1 diamond, 2 battle item id, 3 battle item
            // count.
            inputChangePlayer = tranChangePlayer.Find("TranInputField/InputField_0").GetComponent<InputField>();
            inputChangeDiamond = tranChangePlayer.Find("TranInputField/InputField_1").GetComponent<InputField>();
            inputChangeBattleItemID = tranChangePlayer.Find("TranInputField/InputField_2").GetComponent<InputField>();
            inputChangeBattleItemNums = tranChangePlayer.Find("TranInputField/InputField_3").GetComponent<InputField>();
        }
    }
}
