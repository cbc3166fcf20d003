/*
 * Plays the tip animations for the TIP notifications: TIP_TEXT floats a message up while fading it
 * out, and the other three slide one of TipView's banner images across the screen. Floating texts
 * come from a pool of clones of the view's template, and a text returns to the pool when its
 * animation hides it. Banners play one at a time, guarded by _isPlayingImg.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;

namespace jalvoLia
{
    public class TipViewMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
    {
        public TipViewMediator(string name, TipView viewComponent) : base(name, viewComponent)
        {

        }


        #region MyRegion

        private TipView View
        {
            get { return (TipView)ViewComponent; }
        }

        #endregion

        private List<Text> _txtList;
        /// <summary>
        /// Every floating text starts from this anchored position, whether newly cloned or reused.
        /// </summary>
        private Vector2 _txtInitPos = new Vector2(369f, -630f);
        private Color _color = new Color(253f/255f, 253f / 255f, 0/255f);
        private bool _isPlayingImg;

        public override void OnRegister()
        {
            base.OnRegister();
            _txtList = new List<Text>();
            _isPlayingImg = false;
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();
            interests.Add("TIP_TEXT");
            interests.Add("TIP_QIANJUNYIFA");
            interests.Add("TIP_ZHICHAYIDIAN");
            interests.Add("TIP_SUOXIANGPIMI");
            return interests;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "TIP_TEXT":
                    string content =  (string)notification.Body;
                    Text text = GetTextObj();
                    text.gameObject.SetActive(true);
                    RectTransform rect = text.transform as RectTransform;
                    // Position and colour are reset on each use because a reused text was left 100
                    // units higher and fully faded by its last run; _color has alpha 1.
                    rect.anchoredPosition = _txtInitPos;
                    text.color = _color;
                    text.text = content;
                    Sequence seq = DOTween.Sequence();
                    // Both tweens start at time 0 and last 0.5s, so the text rises 100 units while
                    // fading to 0.
                    seq.Insert(0f, rect.DOAnchorPosY(rect.anchoredPosition.y + 100f, 0.5f));
                    seq.Insert(0f, text.DOFade(0, 0.5f));
                    // With auto-kill on the sequence is freed once it has completed.
                    seq.SetAutoKill(true);
                    seq.OnComplete(()=>
                    {
                        // Deactivating marks the text free for GetTextObj to reuse.
                        text.gameObject.SetActive(false);
                    });
                    seq.Play();
                    break;
                case "TIP_QIANJUNYIFA":
                    PlayImg(0);
                    break;
                case "TIP_ZHICHAYIDIAN":
                    PlayImg(1);
                    break;
                case "TIP_SUOXIANGPIMI":
                    PlayImg(2);
                    break;
            }
        }

        private void PlayImg(int index)
        {
            // A request that arrives while a banner is playing is dropped, not queued.
            if (!_isPlayingImg) {
                _isPlayingImg = true;
                View.tranImgs[index].anchoredPosition = new Vector2(-1000, View.tranImgs[index].anchoredPosition.y); ;
                View.tranImgs[index].gameObject.SetActive(true);

                Sequence seq = DOTween.Sequence();
                // Slides in from x = -1000 to 0 over 0.5s, waits 1s, then slides out to 1000 over
                // 0.5s, 2s in all.
                seq.Append(View.tranImgs[index].DOAnchorPosX(0, 0.5f).SetEase(Ease.OutBack));
                seq.Append(View.tranImgs[index].DOAnchorPosX(1000, 0.5f).SetDelay(1f));
                seq.SetAutoKill(true);
                seq.OnComplete(() =>
                {
                    // Clearing the flag only on completion keeps a second banner from starting
                    // mid-animation.
                    _isPlayingImg = false;
                    View.tranImgs[index].gameObject.SetActive(false);
                });
            }
        }


        private Text GetTextObj()
        {
            // Returns the first inactive pooled text; the pool grows only when all are active.
            for (int i = 0; i < _txtList.Count; i++)
            {
                if(_txtList[i].gameObject.activeSelf == false)
                {
                    return _txtList[i];
                }
            }
            Text text = GameObject.Instantiate(View.txtAnimTip, View.tranAnimTip);
            _txtList.Add(text);
            return text;
        }
    }
}
