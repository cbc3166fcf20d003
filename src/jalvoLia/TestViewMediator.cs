/*
 * Drives a test panel. It wires the panel's buttons on registration, fills the level, coin and
 * version-code fields from current game data, and applies edited values back. Each section button
 * hides the main panel and shows its own sub-panel, and the matching confirm button applies the
 * input and shows the main panel again. Applying level values ends by setting the game state to
 * Result and sending GAME_MAIN.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace jalvoLia
{
    public class TestViewMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
    {
        public TestViewMediator(string name, TestView viewComponent) : base(name, viewComponent)
        {

        }


        #region MyRegion

        private TestView View
        {
            // Casts the view component passed to the constructor; it must be a TestView.
            get { return (TestView)ViewComponent; }
        }

        #endregion

        public override void OnRegister()
        {
            base.OnRegister();

            // The app version is written before the test-mode check below, which may hide it.
            View.txtVersions.text = Application.version;

            View.btnEnter.onClick.AddListener(OnClickEnter);
            View.btnClose.onClick.AddListener(OnClickClose);
            View.btnVenomAngle.onClick.AddListener(OnClickVenomAngle);
            View.btnWeapon.onClick.AddListener(OnClickWeapon);
            View.btnLevel.onClick.AddListener(OnClickLevel);
            View.btnChangeWeapon.onClick.AddListener(OnClickChangeWeapon);
            View.btnChangeBG.onClick.AddListener(OnClickChangeBG);
            View.btnChangePlayer.onClick.AddListener(OnClickChangePlayer);
            View.btnTestGooglePay.onClick.AddListener(OnClickGoogleClick);
            View.btnEnterAngle.onClick.AddListener(OnClickEnterAngle);
            View.btnEnterWeapon.onClick.AddListener(OnClickEnterWeapon);
            View.btnEnterLevel.onClick.AddListener(OnClickEnterLevel);
            View.btnEnterChange.onClick.AddListener(OnClickEnterChangeWeapon);
            View.btnEnterChangeBG.onClick.AddListener(OnClickEnterChangeBG);
            View.btnEnterChangePlayer.onClick.AddListener(OnClickEnterChangePlayer);

            // Outside GameTestState.NoTest the angle, level and weapon entries and the version text
            // stay hidden, so only the remaining buttons are usable.
            if (GameGlobalData.GameTest != GameTestState.NoTest)
            {
                View.btnVenomAngle.gameObject.SetActive(false);
                View.btnLevel.gameObject.SetActive(false);
                View.btnWeapon.gameObject.SetActive(false);
                View.txtVersions.gameObject.SetActive(false);
            }

            // The txtGaId field shows GameGlobalData.GetGaid in every mode.
            View.txtGaId.text = GameGlobalData.GetGaid;

            InitVenomAngle();
            InitWeapon();
            InitLevel();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        private void InitVenomAngle()
        {

        }

        private void InitDropVenom()
        {
        }

        private void InitWeapon()
        {
        }

        private void InitLevel()
        {
            // Shown one-based: a stored CurLevel of 4 appears as 5, and OnClickEnterLevel
            // subtracts the 1 again.
            View.inputLevelParams[0].text = (GameGlobalData.GameSettingPrefas.CurLevel + 1).ToString();
            View.inputGoldParams[0].text = GameGlobalData.LongCoin.ToString();
            View.inputCodeParams[0].text = GameGlobalData.GameSettingPrefas.GameVersionControlCode.ToString();
        }

        private void InitChangeWeapon()
        {
        }

        private void OnClickEnter()
        {
            View.tranMain.gameObject.SetActive(true);
        }

        private void OnClickClose()
        {
            View.tranMain.gameObject.SetActive(false);
        }

        private void OnClickVenomAngle()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranVenomAngle.gameObject.SetActive(true);
        }

        private void OnClickWeapon()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranWeapon.gameObject.SetActive(true);
        }

        private void OnClickLevel()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranLevel.gameObject.SetActive(true);
        }

        private void OnClickChangeWeapon()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranChangeWeapon.gameObject.SetActive(true);
        }


        private void OnDropVenomChanged(int value)
        {

        }


        private void OnClickChangeBG()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranChangeBG.gameObject.SetActive(true);
        }

        private void OnClickGoogleClick()
        {
            Debug.Log("[TestView]OnClickGoogleClick");
            // Starts a purchase through SdkUtils with the product id and "subs" as its type; it
            // does not switch panels.
            SdkUtils.Instance.GooglePay("diamond_membership", "subs");
        }

        private void OnClickChangePlayer()
        {
            View.tranMain.gameObject.SetActive(false);
            View.tranChangePlayer.gameObject.SetActive(true);
        }

        private void OnClickEnterAngle()
        {
        }

        private void OnClickEnterWeapon()
        {
        }

        private void OnClickEnterLevel()
        {
            // A parse failure throws and stops the method at that point, so fields parsed earlier
            // are already saved while later ones and the panel switch are skipped.
            GameGlobalData.GameSettingPrefas.CurLevel = int.Parse(View.inputLevelParams[0].text) - 1;
            // The field is set directly rather than through SetCurLevel, so the key is written
            // here by hand.
            PlayerPrefs.SetInt("CurLevel", GameGlobalData.GameSettingPrefas.CurLevel);
            long gold = long.Parse(View.inputGoldParams[0].text);
            // Coins go through CoinManager rather than GameGlobalData.LongCoin directly; the field
            // shows the long balance, so it is read back as a long.
            CoinManager.Instance.SetCoin(gold);
            int code = int.Parse(View.inputCodeParams[0].text);
            // Going through the property setter also saves the code and calls InitCamera.
            GameGlobalData.GameSettingPrefas.GameVersionControlCode = code;
            View.tranMain.gameObject.SetActive(true);
            View.tranLevel.gameObject.SetActive(false);
            // Called last, after all three values are stored.
            RefreshGame();
        }

        private void OnClickEnterChangeWeapon()
        {
        }

        private void OnClickEnterChangeBG()
        {
            // Panels are switched before validating, so an empty or invalid entry still closes the
            // sub-panel without sending anything.
            View.tranMain.gameObject.SetActive(true);
            View.tranChangeBG.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(View.inputChangeBG.text))
            {
                return;
            }

            // Input is one-based: "3" sends index 2, while "0" gives -1 and is dropped.
            var index = int.Parse(View.inputChangeBG.text) - 1;
            if (index < 0)
            {
                return;
            }

            ApplicationFacade.Instance.SendNotification("BG_CHANGE_TEST", index);
        }

        private void OnClickEnterChangePlayer()
        {
        }

        private void RefreshGame()
        {
            // The state is set before GAME_MAIN is sent so that handlers of that notification
            // already see Result.
            GameGlobalData.GameState = GameState.Result;
            SendNotification("GAME_MAIN");
        }
    }
}
