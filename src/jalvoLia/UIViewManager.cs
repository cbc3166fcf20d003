/*
 * Builds the game's stacked display layers during Init and routes show, hide and lookup calls by
 * name to registered UIView objects. Init finds MainCanvas and MainGameObjParent in the scene,
 * creates three sorted UI canvases and three 3D layer objects, stores them all in one dictionary
 * keyed by the layer constants, and records screen sizes. Views are added with RegisterView and
 * then driven through ShowView and HideView; some overloads also send a PureMVC notification
 * through the application facade. Missing keys or names log an error and return a placeholder
 * instead of throwing.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public class UIViewManager : Singleton<UIViewManager>
    {
        /// <summary>
        /// Half the screen width scaled by the main canvas scale; set by Init.
        /// </summary>
        public static float Screen_WF;
        /// <summary>
        /// 底层UI界面
        /// </summary>
        public const int LAYER_LONG = 20;
        /// <summary>
        /// 中层UI界面
        /// </summary>
        public const int LAYER_MID = 50;
        /// <summary>
        /// 上层UI界面
        /// </summary>
        public const int LAYER_TOP = 100;
        /// <summary>
        /// 3D游戏界面
        /// </summary>
        public const int LAYER3D_GAME = 1;
        /// <summary>
        /// 3D其它界面，如UI的外层界面
        /// </summary>
        public const int LAYER3D_OTHER = 10;
        /// <summary>
        /// 3D背景界面
        /// </summary>
        public const int LAYER3D_BG = 90;

        private Canvas _mainCanvas;
        private Transform _mainGameObjParent;
        private Dictionary<int, GameLayer> _layerDic;
        private Dictionary<string, UIView> _viewDic;
        /// <summary>
        /// Taken from ApplicationFacade.Instance in the constructor and used only to send
        /// notifications.
        /// </summary>
        private PureMVC.Interfaces.IFacade _facade;
        public float screenHeight;

        public float screenWide;
        
        /// <summary>
        /// X scale of MainCanvas, read in Init and used to convert pixel width in Screen_WF and
        /// GetScreenWide.
        /// </summary>
        public float ScreenScale;

        /// <summary>
        /// Selects how SetLayer builds a layer: a canvas from a prefab, or a plain positioned
        /// object.
        /// </summary>
        private enum Type
        {
            UI,
            Sprite
        }

        private UIViewManager()
        {
            _layerDic = new Dictionary<int, GameLayer>();
            _viewDic = new Dictionary<string, UIView>();
            _facade = ApplicationFacade.Instance;
        }

        public float screenHeightHalf
        {
            get { return screenHeight / 2; }
        }

        public float screenWideHalf
        {
            get { return screenWide / 2; }
        }

        public Canvas mainCanvas
        {
            get { return _mainCanvas; }
        }

        public Transform mainGameObjParent
        {
            get { return _mainGameObjParent; }
        }

        /// <summary>
        /// 初始化UIViewManager
        /// </summary>
        public void Init()
        {
            // Find returns null when an object is absent, and GetComponent then throws, so both
            // objects must exist in the scene before Init runs.
            _mainCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();
            _mainGameObjParent = GameObject.Find("MainGameObjParent").GetComponent<Transform>();
            ScreenScale = _mainCanvas.transform.localScale.x;
            // Layers are built only after both parents are found, because they are attached under
            // them.
            SetLayer(LAYER_LONG, Type.UI);
            SetLayer(LAYER_MID, Type.UI);
            SetLayer(LAYER_TOP, Type.UI);
            SetLayer3D(LAYER3D_GAME);
            SetLayer3D(LAYER3D_OTHER);
            SetLayer3D(LAYER3D_BG);
            // Screen sizes in units of 100 pixels: 1080x1920 gives screenWide 10.8 and
            // screenHeight 19.2.
            screenHeight = UnityEngine.Screen.height / 100f;
            screenWide = UnityEngine.Screen.width / 100f;
            if (UnityEngine.Screen.width > 720 && UnityEngine.Screen.height > 1440)
            {
            }
            // The divisions reduce to width*ScreenScale/2: width 1080 with scale 0.01 gives
            // 1080*0.01/0.01 = 1080, then /100 = 10.8, then /2 = 5.4.
            Screen_WF = UnityEngine.Screen.width * ScreenScale / 0.01f / 100f / 2;
        }

        public float GetScreenWide()
        {
            // Same as Screen_WF without the final /100 and /2, so width 1080 with scale 0.01
            // returns 1080.
            return UnityEngine.Screen.width * ScreenScale / 0.01f;
        }

        public void LayerShake(int key, float duration, Vector3 strength, int vibrato = 10, float randomness = 90,
            bool fadeOut = true)
        {
            var tran = GetLayerTran(key);
            // The getter always reports zero, so the shake moves around the origin and overwrites
            // the layer's previous localPosition while the tween runs.
            DOTween.Shake(() => new Vector3(0, 0, 0), x => tran.localPosition = x, duration, strength, vibrato, randomness,
                fadeOut);
        }
        
        public void LayerShake(int key, float duration, Vector3 strength, int vibrato = 10, float randomness = 90,
            bool snapping = false, bool fadeOut = true, TweenCallback callback = null)
        {
            var tran = GetLayerTran(key);
            tran.DOShakePosition(duration, strength, vibrato, randomness, snapping,fadeOut)
                .OnComplete(() =>
                {
                    // On completion localPosition is reset to zero (the Vector2 widens with z 0),
                    // and then the optional callback runs.
                    tran.localPosition = Vector2.zero;
                    if (callback != null) callback();
                });
        }


        public void SetLayerPos(int key, Vector3 pos)
        {
            Transform tran = GetLayerTran(key);
            tran.position = pos;
        }

        /// <summary>
        /// An unknown key logs an error and returns a newly made ErrorObj transform instead of
        /// null, so each miss adds one more object to the scene.
        /// </summary>
        public Transform GetLayerTran(int key)
        {
            if (_layerDic.ContainsKey(key))
            {
                return _layerDic[key].Tran;
            }
            Debug.LogError("GetLayerTran Key is not contains:" + key);
            return new GameObject("ErrorObj").transform;
        }

        public int GetLayerOrder(int key)
        {
            if (_layerDic.ContainsKey(key))
            {
                return _layerDic[key].Layer;
            }
            Debug.LogError("GetLayerOrder Key is not contains:" + key);
            // An unknown key logs an error and falls back to order 1.
            return 1;
        }

        public void RegisterView(string viewName, UIView view)
        {
            if (!_viewDic.ContainsKey(viewName))
            {
                // OnRegister runs before the view is stored. A duplicate name is logged, and the
                // new view is neither registered nor stored.
                view.OnRegister();
                _viewDic.Add(viewName, view);
            }
            else
            {
                Debug.LogError("View register is contain:" + viewName);
            }
        }

        public void RemoveView(string viewName)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                // OnRemove is called while the view is still in the dictionary.
                _viewDic[viewName].OnRemove();
                _viewDic.Remove(viewName);
            }
            else
            {
                Debug.LogError("View register is null:" + viewName);
            }
        }

        public void ShowView(string viewName, System.Action callback = null)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                _viewDic[viewName].OnShow(callback);
            }
            else
            {
                Debug.LogError("ShowView is null:" + viewName);
            }
        }

        public void ShowView(string viewName, string notificationName, object body, System.Action callback = null)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                _viewDic[viewName].OnShow(callback);
            }
            else
            {
                Debug.LogError("ShowView is null:" + viewName);
            }
            // The notification is sent after OnShow, and it is sent even when the view name is
            // missing.
            _facade.SendNotification(notificationName, body);
        }

        public void ShowView(string viewName, string notificationName, System.Action callback = null)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                _viewDic[viewName].OnShow(callback);
            }
            else
            {
                Debug.LogError("ShowView is null:" + viewName);
            }
            _facade.SendNotification(notificationName);
        }

        public void ShowView(params string[] viewName)
        {
            // Shows each name in order with no callback; a missing name logs an error and the rest
            // still run.
            for (var i = 0; i < viewName.Length; i++)
            {
                ShowView(viewName[i]);
            }
        }

        public void HideView(string viewName, System.Action callback = null)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                _viewDic[viewName].OnHide(callback);
            }
            else
            {
                Debug.LogError("HideView is null:" + viewName);
            }
        }

        public void HideView(string viewName, string notificationName, System.Action callback = null)
        {
            if (_viewDic.ContainsKey(viewName))
            {
                _viewDic[viewName].OnHide(callback);
            }
            else
            {
                Debug.LogError("HideView is null:" + viewName);
            }
            // As with ShowView, the notification goes out whether or not the view exists.
            _facade.SendNotification(notificationName);
        }

        public void HideViews(params string[] viewName)
        {
            for (var i = 0; i < viewName.Length; i++)
            {
                HideView(viewName[i]);
            }
        }

        public T GetView<T>(string viewName) where T : UIView
        {
            if (_viewDic.ContainsKey(viewName))
            {
                return _viewDic[viewName] as T;
            }
            Debug.LogError("GetView is null:" + viewName);
            // A missing name logs an error and returns a new UIView cast with as, which yields
            // null whenever T is a type derived from UIView.
            return new UIView() as T;
        }

        private void SetLayer(int key, Type type)
        {
            if (type == Type.UI)
            {
                // The prefab must carry a Canvas, which is read below for sortingOrder; the added
                // GraphicRaycaster lets that canvas receive pointer input.
                var go = Object.Instantiate(Resources.Load("GameUI/UILayer")) as GameObject;
                go.AddComponent<UnityEngine.UI.GraphicRaycaster>();
                var tran = go.transform;
                tran.SetParent(_mainCanvas.transform);
                tran.SetTranOrigin();
                tran.SetUIStretch();
                var canvas = go.GetComponent<Canvas>();
                canvas.name = "LayerUI_" + key;
                // Sorting order equals the key, and this is what stacks the three UI layers.
                canvas.sortingOrder = key;
                _layerDic.Add(key, new GameLayer(key, go.transform));
            }
            else if (type == Type.Sprite)
            {
                // Sprite layers are plain objects placed at a z equal to the key and left at the
                // scene root.
                var go = new GameObject("LayerUI_" + key);
                go.transform.localPosition = new Vector3(0, 0, key);
                _layerDic.Add(key, new GameLayer(key, go.transform));
            }
        }

        private void SetLayer3D(int key)
        {
            // 3D layers come from the Layer3D prefab, are attached under MainGameObjParent and are
            // named by their key.
            var go = Object.Instantiate(Resources.Load("GameObject/Layer3D")) as GameObject;
            var tran = go.transform;
            tran.SetParent(_mainGameObjParent.transform);
            tran.SetTranOrigin();
            go.name = "Layer3D_" + key;
            _layerDic.Add(key, new GameLayer(key, go.transform));
        }

        /// <summary>
        /// Pairs a layer key with its transform; Layer is the value GetLayerOrder returns.
        /// </summary>
        private class GameLayer
        {
            public int Layer;
            public Transform Tran;

            public GameLayer(int layer, Transform tran)
            {
                Layer = layer;
                Tran = tran;
            }
        }
       
        /// <summary>
        /// Plain flag with a setter and getter; nothing else in this class reads it.
        /// </summary>
        bool isPropertyViewShow;
        /// <summary>
        /// 是否显示属性界面
        /// </summary>
        public void SetPropertyViewShow(bool _isPropertyViewShow)
        {
            isPropertyViewShow = _isPropertyViewShow;
        }
        /// <summary>
        /// 属性界面是否显示
        /// </summary>
        public bool GetPropertyViewShow()
        {
            return isPropertyViewShow;
        }
    }
}
