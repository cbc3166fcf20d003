/*
 * Keeps the player's coin total as a float on a singleton, saves every change to PlayerPrefs under
 * "CurCoin", sends a "SET_GOLD" notification and sends analytics events when the total reaches set
 * thresholds. InitCoinValue loads the stored total. AddCoin and ReduceCoin both end in SetCoin,
 * which writes the field, saves it, notifies and then checks the thresholds, in that order.
 */
using UnityEngine;

namespace jalvoLia
{
    public class CoinManager : Singleton<CoinManager>
    {
        /// <summary>
        /// Starts at 0 until InitCoinValue loads the stored total; writes through SetCoin also
        /// update PlayerPrefs and listeners, and a direct write to this field would do neither.
        /// </summary>
        private float _curCoin;

        public float GetCurCoin()
        {
            return this._curCoin;
        }

        public void AddCoin(float value)
        {
            this._curCoin = this.GetCurCoin();
            _curCoin += value;

            this.SetCoin(this._curCoin);
        }

        public void ReduceCoin(float value)
        {
            this._curCoin = this.GetCurCoin();
            // When the balance is short, nothing changes and no notification is sent, and the
            // caller gets no signal of it. Example: 300 coins and a cost of 500 leave the total at
            // 300.
            if (this._curCoin >= value)
            {
                this._curCoin -= value;
                this.SetCoin(this._curCoin);
            }
        }

        private void CheckCoin()
        {
            // The four checks are separate ifs, so one large change can pass several: a jump from
            // 0 to 20000 passes the 5000 and 15000 checks in the same call. At each level,
            // SetGetGold is called before the matching UmConfigStackBall event is sent.
            if (_curCoin >= 5000) {
                if (Singleton<GameGlobalNewGuide>.Instance.IsGetGold1())
                {
                    Singleton<GameGlobalNewGuide>.Instance.SetGetGold1();
                    Singleton<UmConfigStackBall>.Instance.Gold1();
                }
            }
            if (_curCoin >= 15000)
            {
                if (Singleton<GameGlobalNewGuide>.Instance.IsGetGold2())
                {
                    Singleton<GameGlobalNewGuide>.Instance.SetGetGold2();
                    Singleton<UmConfigStackBall>.Instance.Gold2();
                }
            }
            if (_curCoin >= 30000)
            {
                if (Singleton<GameGlobalNewGuide>.Instance.IsGetGold3())
                {
                    Singleton<GameGlobalNewGuide>.Instance.SetGetGold3();
                    Singleton<UmConfigStackBall>.Instance.Gold3();
                }
            }
            if (_curCoin >= 50000)
            {
                if (Singleton<GameGlobalNewGuide>.Instance.IsGetGold4())
                {
                    Singleton<GameGlobalNewGuide>.Instance.SetGetGold4();
                    Singleton<UmConfigStackBall>.Instance.Gold4();
                }
            }
            
        }

        public void SetCoin(float value)
        {
            this._curCoin = value;
            PlayerPrefs.SetFloat("CurCoin", value);
            ApplicationFacade.Instance.SendNotification("SET_GOLD");
            CheckCoin();
        }

        public float InitCoinValue()
        {
            // The current field value is the default when the key is absent, so a run with nothing
            // stored returns 0.
            this._curCoin = PlayerPrefs.GetFloat("CurCoin", this._curCoin);
            return this._curCoin;
        }
    }
}
