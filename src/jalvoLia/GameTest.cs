/*
 * Prepares test runs. It always sets coins from the value "10M", and unless the state is
 * RecordUnlimitCoin it also jumps to level 99, loads test JSON data, and turns shaking and
 * vibration off.
 */
using iRobi;
using UnityEngine;

namespace jalvoLia
{
	public class GameTest : Singleton<GameTest>
	{
		
        public void Init()
        {
            InitCoin();
            if (GameGlobalData.GameTest == GameTestState.RecordUnlimitCoin)
            {
                return;
            }
            GameGlobalData.GameSettingPrefas.CurLevel = 99;
            Singleton<GameJson>.Instance.InitTest();
            GameGlobalData.GameSettingPrefas.IsShake = false;
            VibrateUtil.SetIsVibrate(false);
        }

        public void InitCoin()
        {
            Singleton<CoinManager>.Instance.SetCoin(GameUtils.UnitToFloat("10M"));
        }

    }
}
