/*
 * Drives the background view from notifications by scaling its current RectTransform and swapping
 * its texture. BG_INIT resets the current index to 0 and snaps that transform to the zoom-in
 * scale, and BG_CHANGE snaps it the same way. BG_ZOOM tweens between the two scales over half a
 * second. BG_CHANGE_TEST loads a texture from the ResPath.BACKGROUNDS list by ID. BG_MOVE is
 * listed as an interest but has no case, so it is received and ignored.
 */
using System.Collections.Generic;
using DG.Tweening;
using jalvoLia;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class BackgroundViewMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
    {
        /// <summary>
        /// The scale used at rest and on zoom-in; ZOOM_OUT_SCALE is the zoomed-out scale.
        /// </summary>
        private const float ZOOM_IN_SCALE = 1.5f;
        private const float ZOOM_OUT_SCALE = 1.1f;
        private const float ZOOM_DURATION = 0.5f;

        /// <summary>
        /// Index into View.TranBgs of the background being scaled; SetBg resets it to 0, and no
        /// other code here changes it.
        /// </summary>
        private int _curID;
        Timer _timer;



        public BackgroundViewMediator(string name, BackgroundView viewComponent) : base(name, viewComponent)
        {
        }

        BackgroundView View
        {
            get { return (BackgroundView)this.ViewComponent; }
        }

        public override void OnRegister()
        {
            base.OnRegister();

        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>();
            list.Add(NotificationName.BG_INIT);
            list.Add(NotificationName.BG_ZOOM);
            list.Add(NotificationName.BG_MOVE);
            list.Add(NotificationName.BG_CHANGE);
            list.Add(NotificationName.BG_CHANGE_TEST);

            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case NotificationName.BG_INIT:
                    {

                        // SetBg runs first, so the scale below applies to index 0.
                        SetBg();

                        SetBgTexture();

                        // Set directly with no tween, so the background shows at 1.5 at once.
                        View.TranBgs[_curID].localScale = Vector3.one * ZOOM_IN_SCALE;


                    }
                    break;

                case NotificationName.BG_ZOOM:
                    {
                        // Body must be a boxed bool; any other type throws InvalidCastException on
                        // unboxing.
                        SetZoomBg((bool)notification.Body);
                    }
                    break;

                case NotificationName.BG_CHANGE:
                    {
                        SetBgTexture();
                        View.TranBgs[_curID].localScale = Vector3.one * ZOOM_IN_SCALE;

                    }
                    break;

                case NotificationName.BG_CHANGE_TEST:
                    {
                        // Body must be a boxed int that is a valid index into ResPath.BACKGROUNDS.
                        SetBgTextureByBgID((int)notification.Body);
                    }
                    break;
            }
        }


        public void SetBg()
        {
            _curID = 0;
        }

        void SetBgTexture()
        {
        }
        void SetBgTextureByBgID(int bgID)
        {
            // If no asset exists at that path, Resources.Load returns null and the image is left
            // without a texture.
            View.RImgBg.texture = Resources.Load(ResPath.BACKGROUNDS[bgID]) as Texture;
        }

        void SetZoomBg(bool isZoomIn)
        {
            Vector3 targetScale;
            if (isZoomIn)
            {
                targetScale = Vector3.one * ZOOM_IN_SCALE;
            }
            else
            {
                targetScale = Vector3.one * ZOOM_OUT_SCALE;
            }

            // DOScale starts from the current scale, so a zoom begun mid-tween continues from
            // where the transform is; autokill frees the tween when it finishes.
            View.TranBgs[_curID].DOScale(targetScale, ZOOM_DURATION).SetAutoKill(true);
        }
    }
}
