/*
 * Spinner and registry for the tower: after Start it rotates its object around the vertical axis
 * every frame. It also keeps a depth-to-ring dictionary that the builder fills and reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class PagodaControl : MonoBehaviour
    {
        public GameObject pagoda
        {
            get { return _pagoda; }
        }

        private GameObject _pagoda;
        private GameObject ball;
        private Transform t_ball;
        private bool _IsTurn;
        private int _turnAngle;
        private GameObject layerTest;
        private bool _IsBoom;
        private float m_speed = 1.1f;
        private ModuleComponent _moduleComponentTarget;

        private Dictionary<int, ModuleComponent> figureDict = new Dictionary<int, ModuleComponent>() { };

        void Init()
        {
            _pagoda = this.gameObject;
            _IsTurn = true;
            _turnAngle = 2;
        }

        void Start()
        {
            Init();
        }

        void Update()
        {
            if (_IsTurn)
            {
                // EulerAngles takes radians, so the tower turns 1.1 radians per second of game
                // time.
                transform.rotation = Quaternion.EulerAngles(0f, Time.time * m_speed, 0f);
            }
        }

        /// <summary>
        /// 添加Figure
        /// </summary>
        public void FiguresListAdd(int index, ModuleComponent moduleComponent)
        {
            // Dictionary.Add throws on a repeated index, so FigureListClear must run before a
            // tower is rebuilt.
            figureDict.Add(index, moduleComponent);
        }

        //降低代码复杂度,需绑定的某Figure不存在模型，直接跳过了
        public void FigureVisible(int index)
        {
            // Never hides a ring; one that is already active is left as is.
            if ((figureDict.ContainsKey(index) && !figureDict[index].gameObject.activeInHierarchy))
            {
                figureDict[index].gameObject.SetActive(true);
            }
        }

        public ModuleComponent GetFigure(int index)
        {
            if (figureDict.ContainsKey(index))
            {
                return figureDict[index];
            }

            return null;
        }

        public void FigureListClear()
        {
            figureDict.Clear();
        }
    }
}
