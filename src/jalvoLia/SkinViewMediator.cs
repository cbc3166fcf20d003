/*
 * Runs the skin shop. On registration it builds one item for each entry in the price table. A tap
 * on an item either buys that skin or equips one the player already owns. The price depends on how
 * many skins are already owned. Purchase and selection state live in GameGlobalData.SkinPrefas,
 * and the mediator reads the selection back after every save, so the highlighted item matches what
 * was stored. A successful purchase deducts coins, reprices the remaining items and plays the
 * reward popup, which SKIN_INIT hides again.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class SkinViewMediator : Mediator
    {
        /// <summary>
        /// Indexed by the number of skins already owned, not by skin, so every unbought item shows
        /// the same price. With one skin owned the next costs 1500; with two or more it costs
        /// 10000. The array's length, 15, also sets how many items are built.
        /// </summary>
        private float[] _costs = new float[]
        {
            0,
            1500,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000,
            10000
        };
        /// <summary>
        /// Index of the equipped skin, copied from SkinPrefas.curPlayerSkin and used directly as an
        /// index into _itemList.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// Items are added in the same order as _costs, so a skin index is also a list index.
        /// </summary>
        private List<UISkinViewItem> _itemList = new List<UISkinViewItem>();

        public SkinViewMediator(string name, SkinView viewComponent) : base(name, viewComponent)
        {

        }

        private SkinView View { get { return (SkinView)ViewComponent; } }

        public override void OnRegister()
        {
            base.OnRegister();
            View.btnClose.onClick.AddListener(OnClickClose);
            View.txtTitle.text = "皮肤";
            _selectedIndex = GameGlobalData.SkinPrefas.curPlayerSkin;


            View.btn_getClose.onClick.AddListener(OnClickClose);

            // The price is computed once and passed to every item, because it depends only on the
            // owned count.
            int buyCount = GetBuyStateCount();
            float cost = GetCurCost(buyCount);
            for (int i = 0; i < _costs.Length; i++)
            {
                UISkinViewItem item = GameObject.Instantiate(Resources.Load<UISkinViewItem>("GameUI/SkinView/ui_skinitem"), View.listParent);
                // Sprite names are 1-based: item 0 loads pifu_qiu_1.
                Sprite spr = Resources.Load<Sprite>("GameTexture/pifu_qiu_" + (i + 1));
                item.Init(Singleton<CoinManager>.Instance.GetCurCoin(), cost, GameGlobalData.SkinPrefas.GetSkinBuyState(i), spr);
                // Copies i so each button's lambda keeps its own index. The for variable is a
                // single variable shared by every iteration, so a lambda that captured it would
                // read 15 when clicked.
                int index = i;
                item.btnBuy.onClick.AddListener(() => OnClickBuy(index));
                item.SetSelect(_selectedIndex == i);
                _itemList.Add(item);
            }

            SetCurGold();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> lstNotif = new List<string>();
            lstNotif.Add("SET_GOLD");
            lstNotif.Add("SKIN_INIT");
            return lstNotif;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "SET_GOLD":
                    SetCurGold();
                    break;
                case "SKIN_INIT":
                    InitSkinView();
                    break;
                default: break;
            }
        }

        private int GetBuyStateCount()
        {
            int res = 0;
            int[] states = GameGlobalData.SkinPrefas.buyStates;
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i] == 1)
                {
                    res++;
                }
            }
            return res;
        }
        private float GetCurCost(int count)
        {
            // Once every tier is used up the price is 0, for example with an owned count of 15 or
            // more.
            if (count >= _costs.Length)
            {
                return 0;
            }
            return _costs[count];
        }

        private void SetCurGold()
        {
            View.mGold_Text.text = GameUtils.FloatToUnit(Singleton<CoinManager>.Instance.GetCurCoin());
        }
        /// <summary>
        /// 更新购买价格
        /// </summary>
        private void RefreshItem()
        {
            int buyCount = GetBuyStateCount();
            float cost = GetCurCost(buyCount);
            float curCoin = Singleton<CoinManager>.Instance.GetCurCoin();
            for (int i = 0; i < _itemList.Count; i++)
            {
                // Only items that still show a cost, meaning unowned ones, get the new price and
                // affordability tip. Owned items hid their cost text in Init or SetBuyed.
                if(_itemList[i].txtCost.gameObject.activeSelf)
                {
                    _itemList[i].SetTipActive(curCoin >= cost);
                    _itemList[i].SetCost(cost);
                }
            }
        }
        //购买
        private void OnClickBuy(int index)
        {
            // Tapping the skin that is already equipped does nothing.
            if (_selectedIndex == index)
            {
                return;
            }

            int buyState = GameGlobalData.SkinPrefas.GetSkinBuyState(index);
            // State 0 means not owned. Any other value takes the else branch, which just equips
            // the skin.
            if (buyState == 0)
            {
                int buyCount = GetBuyStateCount();
                // The price is read before this purchase is saved, so the owned count here does
                // not yet include this skin.
                float cost = GetCurCost(buyCount);
                if (Singleton<CoinManager>.Instance.GetCurCoin() >= cost)
                {
                    // The old selection is cleared before _selectedIndex is overwritten; after that
                    // step the old slot is no longer known.
                    _itemList[_selectedIndex].SetSelect(false);
                    GameGlobalData.SkinPrefas.SaveCurPlayerSkin(index);
                    _selectedIndex = GameGlobalData.SkinPrefas.curPlayerSkin;
                    _itemList[_selectedIndex].SetSelect(true);

                    // Saving the buy state and reducing coins both happen before RefreshItem. That
                    // way the recount sees one more owned skin and the tip compares against the
                    // reduced balance. For example, owning 1 skin with 2000 coins: this buy costs
                    // 1500, leaving 500 against a new price of 10000.
                    _itemList[index].SetBuyed();
                    GameGlobalData.SkinPrefas.SaveBuyStates(_selectedIndex, 1);
                    Singleton<PlayerManager>.Instance.ChangeBall(index);
                    Singleton<CoinManager>.Instance.ReduceCoin(cost);

                    RefreshItem();

                    Singleton<UmConfigStackBall>.Instance.ShopBySkin(index);
                    SetGetShow(index);
                }
                else
                {
                    // Not enough coins: only a log line is written, and no state changes.
                    Debug.Log("NO Money");
                }
            }
            else
            {
                // Owned skin: the selection and the ball switch with no charge.
                _itemList[_selectedIndex].SetSelect(false);
                GameGlobalData.SkinPrefas.SaveCurPlayerSkin(index);
                _selectedIndex = GameGlobalData.SkinPrefas.curPlayerSkin;
                _itemList[_selectedIndex].SetSelect(true);
                Singleton<PlayerManager>.Instance.ChangeBall(index);
            }
        }

        private void OnClickClose()
        {
            Singleton<UIViewManager>.Instance.HideView("SKIN_VIEW");
        }
        //#################关闭Pop
        private void InitSkinView()
        {
            // Resets the reward popup so it starts hidden whenever SKIN_INIT arrives.
            View.tranGet.gameObject.SetActive(false);
            View.ima_niudan.gameObject.SetActive(false);
            View.ima_ball.gameObject.SetActive(false);
        }
        private void SetGetShow(int index)
        {
            View.tranGet.gameObject.SetActive(true);
            Sprite spr = Resources.Load<Sprite>("GameTexture/pifu_qiu_" + (index + 1));
            View.ima_ball.sprite = spr;
            Animator animator = View.anim_niudan.GetComponent<Animator>();
            animator.Play("niudan");

            // The ball image, particles and sound appear 0.75 s after the animation starts, while
            // the popup container is shown at once.
            Timer.Register(0.75f, () =>
            {
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.NiuDan);
                View.ps_niudan.Play();
                View.ima_niudan.gameObject.SetActive(true);
                View.ima_ball.gameObject.SetActive(true);
            });
        }
    }
}
