/*
 * Displays one skin cell in the shop. An unowned skin shows its sprite with a grey tint, a price
 * and an affordability tip; the selected skin shows a pulsing marker. SkinViewMediator calls Init
 * once per item, then changes the cell through SetCost, SetTipActive, SetBuyed and SetSelect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class UISkinViewItem : MonoBehaviour
    {
        public Image imgBg;
        public Text txtCost;
        public RectTransform tranTip;
        public Button btnBuy;
        public Transform tranSelect;
        public Transform tranLock;

        /// <summary>
        /// Kept from Init so SetBuyed can apply the same sprite again.
        /// </summary>
        private Sprite _sprite;

        void Start()
        {
        }

        //################ 锁
        /// <summary>
        /// 加锁
        /// </summary>
        public void InitLock()
        {
            // Every other part is hidden so only the lock shows.
            imgBg.gameObject.SetActive(false);
            txtCost.gameObject.SetActive(false);
            tranTip.gameObject.SetActive(false);
            tranSelect.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);


            tranLock.gameObject.SetActive(true);
       }
        
        public void Init(float curGlod, float cost,int buyState, Sprite sprite)
        {
            _sprite = sprite;
            bool isBuyed = buyState==1;
            imgBg.sprite = sprite;
            imgBg.SetNativeSize();
            if (!isBuyed)
            {
                // Unowned skins are darkened to grey 120. Owned ones use the lighter 217 tint,
                // which SetSelect also applies.
                imgBg.color = new Color(120 / 255f, 120 / 255f, 120 / 255f);
                SetTipActive(curGlod >= cost);
                // The cost text must be active before SetCost, because SetCost writes only to an
                // active label.
                txtCost.gameObject.SetActive(true);
                SetCost(cost);
            }
            else
            {
                imgBg.color = new Color(217 / 255f, 217 / 255f, 217 / 255f);
                txtCost.gameObject.SetActive(false);
                SetTipActive(false);
            }
        }

        public void SetCost(float cost)
        {
            // Inactive cost text marks an owned item, so its label is left unchanged.
            if(txtCost.gameObject.activeSelf)
            {
                txtCost.text = GameUtils.FloatToUnit(cost);
            }
        }
        public void SetBuyed()
        {
            SetTipActive(false);
            txtCost.gameObject.SetActive(false);

            // Hides the price and tip and applies the stored sprite again. The tint is not changed
            // here; SetSelect, called earlier by the mediator, already lightened it.
            imgBg.sprite = _sprite;
            imgBg.SetNativeSize();
        }

        public void SetSelect(bool isSelect)
        {
            if (isSelect)
            {
                imgBg.color = new Color(217 / 255f, 217 / 255f, 217 / 255f);
                tranSelect.gameObject.SetActive(true);
                // The scale resets to 1 first, so each selection pulses between 1 and 0.8, looping
                // forever in yoyo mode with 0.5 s per leg.
                tranSelect.localScale = Vector2.one;
                tranSelect.DOScale(Vector2.one * 0.8f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                // Stops the looping tween started above. The marker is hidden at whatever scale it
                // had reached, and the next selection resets it.
                tranSelect.DOKill(false);
                tranSelect.gameObject.SetActive(false);
            }
        }

        public void SetTipActive(bool isActive)
        {
            tranTip.gameObject.SetActive(isActive);
        }
    }
}
