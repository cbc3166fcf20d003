/*
 * Builds a level's tower: it picks a LevelSettings by level number, then stacks module prefabs
 * under CoreMesh, one step down and one rotation step apart. The stack alternates short and long
 * sectors, each with its own obstacle fill rate, and ends with a finish piece and a stretched core
 * cylinder. Settings are rebuilt from GameJson on each Create. Every module is registered in
 * PagodaControl by depth, and the shadow merge and the later visibility calls look it up there.
 * When the version code is 0, levels above 0 start with only depths 0 to 29 active, and
 * UpdateVisible reveals more.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelSettings
{
    /// <summary>
    /// Total module count of the tower.
    /// </summary>
    public int Length = 40;
    /// <summary>
    /// Leading modules built with zero obstacle fill.
    /// </summary>
    public int StartEmpty = 5;
    /// <summary>
    /// Obstacle chance, in percent, for the short sectors.
    /// </summary>
    public int FillMain = 10;
    /// <summary>
    /// Obstacle chance, in percent, for the long sectors.
    /// </summary>
    public int SectorFill = 50;
    /// <summary>
    /// Long sector length range; int Random.Range excludes the maximum, so the defaults give 6 to
    /// 19.
    /// </summary>
    public int SectorLenMin = 6;
    public int SectorLenMax = 20;
    /// <summary>
    /// Exclusive upper bound for short sector length; the default 5 gives 0 to 4, and 0 skips that
    /// sector.
    /// </summary>
    public int SectorLenRandom = 5;
}

namespace jalvoLia
{
    public class LevelComponentBuilder : MonoBehaviour
    {
        public GameObject PrefabPiles;
        public PagodaControl PagodaControl;
        public GameObject PassPrefab;
        public GameObject MWavesHighQuality;
        public GameObject MObjCylinder;
        public GameObject CoreMesh;
        public List<LevelSettings> SettingList;
        public List<LevelSettings> SetingsLoopList;
        /// <summary>
        /// Vertical spacing between stacked modules, in local units.
        /// </summary>
        private float m_offset = 0.0033f;
        /// <summary>
        /// Per-module turn passed to Quaternion.EulerAngles, which takes radians, so each module
        /// sits 0.05 rad further round than the one above.
        /// </summary>
        private float m_rotateStep = -0.05f;
        /// <summary>
        /// When 0 or more, replaces the level number in GetConfigs.
        /// </summary>
        public int CurLevel = -1;
        private GameObject _curModule;
        /// <summary>
        /// Obstacle pattern shared by the modules of one sector; RandomObstacle writes one entry
        /// per module part within these 10 slots.
        /// </summary>
        private List<int> _maskList = new List<int>();
        private RoadSettingStruct[] _roadSettingJson;
        private RoadSettingLoopStruct[] _roadSettingLoopJson;
        /// <summary>
        /// Depth of the last module made visible; Create leaves it at 29.
        /// </summary>
        private int _curVisFigureIndex;

        private void Awake()
        {
            for (int i = 0; i < 10; i++)
            {
                _maskList.Add(0);
            }
        }

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            _roadSettingJson = Singleton<GameJson>.Instance.RoadSettingJson;
            _roadSettingLoopJson = Singleton<GameJson>.Instance.RoadSettingLoopJson;
        }

        private void SetConfig()
        {
            // Create can run before Start has called Init, so the JSON arrays are loaded here on
            // demand.
            if (_roadSettingJson == null || _roadSettingLoopJson == null) Init();
            // Both lists are rebuilt on every call, which also discards the Length that GetConfigs
            // writes into loop entries.
            SettingList.Clear();
            for (int i = 0; i < _roadSettingJson.Length; i++)
            {
                SettingList.Add(Singleton<TurnStruct>.Instance.RoadSettingsToStruct(_roadSettingJson[i]));
            }

            SetingsLoopList.Clear();
            for (int i = 0; i < _roadSettingLoopJson.Length; i++)
            {
                SetingsLoopList.Add(Singleton<TurnStruct>.Instance.RoadSettingsToStruct(_roadSettingLoopJson[i]));
            }
        }

        public void Clear()
        {
            // Unity defers Destroy to the end of the frame, so removed children are still counted
            // until then.
            foreach (Transform item in CoreMesh.transform)
            {
                Destroy(item.gameObject);
            }
        }


        public int Create(int iLevel, ColorSkinSetting colorSkinSetting, GameObject module)
        {
            SetConfig();

            _curModule = module;
            // Moves the tower root to the module prefab's own z offset.
            var offZ = _curModule.GetComponent<ModuleComponent>().OffsetZ;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, offZ);
            Clear();
            var config = GetConfigs(iLevel);
            PagodaControl.FigureListClear();
            _curVisFigureIndex = 0;
            Vector3 finishLevelPos = Vector3.zero;
            // Fill 0 means RandomObstacle places no obstacles in this opening sector.
            if (config.StartEmpty > 0)
            {
                CreateSector(0, config.StartEmpty, config.Length, iLevel, 0, colorSkinSetting.colObj1, colorSkinSetting.colObj2,
                    colorSkinSetting.colWall);
            }

            // Each pass adds a short sector with FillMain, then a long one with SectorFill, each
            // clipped to what remains; with Length 40 and StartEmpty 5, lengths 3 and 12 fill
            // depths 5 to 7 and 8 to 19.
            for (int i = config.StartEmpty; i < config.Length;)
            {
                var len = Random.Range(0, config.SectorLenRandom);
                len = Mathf.Min(len, config.Length - i);
                if (len > 0)
                {
                    finishLevelPos = CreateSector(i, len, config.Length, iLevel, config.FillMain, colorSkinSetting.colObj1,
                        colorSkinSetting.colObj2, colorSkinSetting.colWall);
                }

                i += len;
                len = Random.Range(config.SectorLenMin, config.SectorLenMax);
                len = Mathf.Min(len, config.Length - i);
                if (len > 0)
                {
                    finishLevelPos = CreateSector(i, len, config.Length, iLevel, config.SectorFill, colorSkinSetting.colObj1,
                        colorSkinSetting.colObj2, colorSkinSetting.colWall);
                }

                i += len;
            }

            // The finish piece sits one step below the last module, tinted 40 percent of the way
            // from white toward the ball color.
            CreatePass(finishLevelPos + Vector3.down * m_offset * 1, Color.Lerp(Color.white, colorSkinSetting.colBall, 0.4f));
            // The core spans the tower plus 4 steps: Length 40 gives 44 × 0.0033 = 0.1452, so the
            // y scale is 0.0726 × 12 ≈ 0.871 and the centre sits 0.0726 down, raised by 3 steps.
            var lenMet = (config.Length + 4) * m_offset;
            var scaleMat = 12f;
            MObjCylinder.transform.localScale = (Vector3.up * lenMet / 2) * scaleMat + Vector3.right + Vector3.forward;
            MObjCylinder.transform.localPosition = Vector3.down * lenMet / 2 + Vector3.up * m_offset * 3;
            // Matches the 30 modules (depths 0 to 29) that CreateSector leaves active, so the next
            // UpdateVisible shows depth 30.
            _curVisFigureIndex = 30 - 1;
            return config.Length;
        }

        /// <summary>
        /// Builds len modules starting at depth i and returns the local position of the last one; i
        /// counts up inside the loop, so each module gets its absolute depth.
        /// </summary>
        private Vector3 CreateSector(int i, int len, int fullLen, int levelNum, int fill, Color c1, Color c2, Color cW)
        {
            Vector3 pos = Vector3.zero;
            int partCount = _curModule.GetComponent<ModuleComponent>().m_numParts;
            // One obstacle pattern serves the whole sector; depth is the sector's start as a
            // fraction of the tower.
            RandomObstacle(ref _maskList, partCount, fill, (float)i / fullLen);
            // maskStep 0 masks each module with a 60 percent chance, 1 masks every module, and 2
            // masks the even-numbered modules of the sector.
            int maskStep = Random.Range(0, 3);
            for (int j = 0; j < len; j++)
            {
                // Color runs from c1 at the top to c2 at the bottom: with fullLen 40, depth 39
                // gives exactly c2.
                Color curCol = Color.Lerp(c1, c2, (float)i / (fullLen - 1));
                
                // Each step down also turns by m_rotateStep, so the sector's shared obstacle
                // pattern winds around the tower.
                ModuleComponent moduleComponent = CreateModuleObject(Vector3.down * i * m_offset, i * m_rotateStep);
                moduleComponent.FigurePartLen = j + 1;
                moduleComponent.FigurePartTotalLen = len;
                moduleComponent.FigureCurLen = i;
                
                PagodaControl.FiguresListAdd(i, moduleComponent);

                // Appending the depth keeps module names distinct.
                moduleComponent.gameObject.name = moduleComponent.gameObject.name + i;
                if (maskStep == 0)
                {
                    if (Random.Range(0, 100) < 60)
                        moduleComponent.SetMoudleMask(_maskList, curCol, cW);
                    else
                        moduleComponent.SetMainColors(curCol, cW);
                }
                else if (j % maskStep == 0)
                {
                    moduleComponent.SetMoudleMask(_maskList, curCol, cW);
                }
                else
                {
                    moduleComponent.SetMainColors(curCol, cW);
                }

                pos = moduleComponent.transform.localPosition;

                moduleComponent.transform.localScale = Vector3.one * GetScale(i, fullLen, levelNum);
                // This module's shadow is attached under the module above it, registered at depth
                // i - 1.
                if (i > 0 && PagodaControl.GetFigure(i - 1) != null)
                {
                    moduleComponent.MergeMesh(PagodaControl.GetFigure(i - 1));
                }

                // With version code 0, any level but the first starts with only depths 0 to 29
                // active.
                if (levelNum > 0 && GameGlobalData.GameSettingPrefas.GameVersionControlCode == 0)
                {
                    moduleComponent.gameObject.SetActive(i < 30);
                }
                
                i++;
            }

            return pos;
        }

        /// <summary>
        /// PrefabPiles, when assigned, replaces the module passed to Create as the template.
        /// </summary>
        private ModuleComponent CreateModuleObject(Vector3 pos, float rotate)
        {
            GameObject go = Instantiate(PrefabPiles != null ? PrefabPiles : _curModule, CoreMesh.transform);
            go.transform.localPosition = pos;
            go.transform.localRotation = Quaternion.EulerAngles(0, rotate, 0);
            return go.GetComponent<ModuleComponent>();
        }

        private void CreatePass(Vector3 pos, Color col)
        {
            GameObject go = Instantiate(PassPrefab, CoreMesh.transform);
            go.transform.localPosition = pos;
            // Coloring is skipped if the pass prefab lacks the finish component.
            FinishLevelComponentByJalvoLia finishLevelControl = go.GetComponent<FinishLevelComponentByJalvoLia>();
            if (finishLevelControl)
            {
                finishLevelControl.SetMainColor(col);
                finishLevelControl.SetWin(false);
            }
        }

        /// <summary>
        /// Order of choice: the CurLevel override, then SettingList with each entry used for two
        /// levels, then SetingsLoopList cycled with a growing length.
        /// </summary>
        private LevelSettings GetConfigs(int i)
        {
            if (CurLevel >= 0)
            {
                // Override indices past SettingList continue into SetingsLoopList without
                // wrapping.
                return CurLevel < SettingList.Count ? SettingList[CurLevel] : SetingsLoopList[CurLevel - SettingList.Count];
            }

            if (i < SettingList.Count * 2)
            {
                // Two levels per entry: with 5 settings, level 7 uses entry 3.
                return SettingList[(i / 2) % SettingList.Count];
            }

            i -= SettingList.Count * 2;
            var s = SetingsLoopList[i % SetingsLoopList.Count];
            // LevelSettings is a class, so this writes into the list entry itself; loop index 10
            // gives Length 120, and index 50 or more caps it at 200.
            s.Length = Mathf.Clamp(100 + i * 2, 100, 200);
            return s;
        }

        /// <summary>
        /// Sets each of the first count entries to 1 (obstacle) with a percFill percent chance,
        /// then keeps at least one gap. Near the top of the tower, it turns a lone gap into two
        /// gaps that are not side by side.
        /// </summary>
        private void RandomObstacle(ref List<int> list, int count, int percFill, float depth)
        {
            int sum = 0;
            for (int i = 0; i < count; i++)
            {
                list[i] = (Random.Range(0, 100) < percFill ? 1 : 0);
                sum += list[i];
            }

            // A fully blocked ring is opened at one random slot.
            if (sum == count)
            {
                sum--;
                list[Random.Range(0, count)] = 0;
            }

            // Applies only in the upper half of the tower, when exactly one gap is left among four
            // or more parts.
            if (count - sum == 1 && count >= 4 && depth < 0.5)
            {
                int first = 0;
                for (; first < count; first++)
                {
                    if (list[first] == 0)
                        break;
                }

                int r = first;
                // Draws for a slot that is neither the gap nor next to it; with count 8 and the
                // gap at 0, slots 0, 1 and 7 are rejected. The loop ends after ten checks, and the
                // slot it holds then is cleared.
                for (int i = 0; i < 10; i++)
                {
                    if (r != first && r != (first + 1) % count &&
                        r != (first + count - 1) % count)
                        break;
                    r = Random.Range(0, count);
                }

                list[r] = 0;
            }
        }

        /// <summary>
        /// Returns a scale between 0.98 and 1.02 that varies smoothly with depth. Seeding with the
        /// level fixes the frequency (0 to 10) and phase offset for the whole level, so module i
        /// gets 1 - 0.02 × sin(offset + frequency × π × i / count).
        /// </summary>
        private float GetScale(int i, int count, int level)
        {
            // The seed read here is written back after the two draws.
            var oldRandom = Random.seed;
            Random.seed = level;
            var angle = (float)i / count;
            var frequency = Random.Range(0f, 10);
            var phase = angle * Mathf.PI;
            phase = Random.Range(0f, Mathf.PI) + phase * frequency;
            var sin = Mathf.Sin(phase);
            Random.seed = oldRandom;
            return 1 - sin * 0.02f;
        }

        /// <summary>
        /// Reveals the next depth: after Create, the first call shows depth 30.
        /// </summary>
        public void UpdateVisible()
        {
            _curVisFigureIndex++;
            PagodaControl.FigureVisible(_curVisFigureIndex);
        }

        /// <summary>
        /// Activates only the first inactive child in child order, then stops.
        /// </summary>
        public void UpdateAllVisible()
        {
            foreach (Transform trans in CoreMesh.transform)
            {
                if (!trans.gameObject.activeSelf)
                {
                    trans.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Deactivates children from index 31 up to, but not including, the last child, which is
        /// the finish piece when CoreMesh holds only this level's objects.
        /// </summary>
        public void HideUnvisible()
        {
            var count = CoreMesh.transform.childCount;
            for (int i = 31; i < (count - 1); i++)
            {
                if (CoreMesh.transform.GetChild(i).gameObject.activeSelf)
                {
                    CoreMesh.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns the world position of the first active child that has children of its own, or
        /// zero when there is none.
        /// </summary>
        public Vector3 TopModulePos()
        {
            foreach (Transform trans in CoreMesh.transform)
            {
                if (trans.gameObject.activeSelf && trans.childCount > 0)
                {
                    return trans.position;
                }
            }

            return Vector3.zero;
        }
    }
}
