/*
 * One ring of the tower. On Awake it clones its first child part around the vertical axis into
 * m_numParts evenly spaced parts. The builder then colors the parts, marks obstacle parts from a
 * mask, and has the ring merge its parts into a flat shadow under the ring above. When a part
 * reports a hit, the ring either pulses in scale or breaks apart, flinging physics parts outward
 * and handing them and itself to the destroy pool. IsDeaded lets parts ignore hits once the ring
 * is breaking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace jalvoLia
{
    public class ModuleComponent : MonoBehaviour
    {
        /// <summary>
        /// Parts per ring, counting the original child; also how many mask slots the builder fills.
        /// </summary>
        public int m_numParts;
        /// <summary>
        /// Read by the builder to place the tower root on z.
        /// </summary>
        public float OffsetZ;
        /// <summary>
        /// Set by the builder: position within the sector (1-based), sector length, and absolute
        /// depth.
        /// </summary>
        public int FigurePartLen;
        public int FigurePartTotalLen;
        public int FigureCurLen;
        public bool IsDeaded
        {
            get { return _dead; }
        }
        private readonly List<ModulePart> _modulePartsList = new List<ModulePart>();
        private Color _mainColor1;
        private Color _mainColor2;
        private bool _dead;
        private PagodaControl _pagodaControl;
        private Transform _tran;

        private void Awake()
        {
            // Parts must exist before the builder colors and masks them, which it does right after
            // Instantiate has run this Awake.
            _tran = transform;
            CreateModule();
            _pagodaControl = _tran.parent.GetComponent<PagodaControl>();
        }

        /// <summary>
        /// Returns the first child, or null when there are none.
        /// </summary>
        GameObject GetFirstModule()
        {
            foreach (Transform item in transform)
            {
                return item.gameObject;
            }

            return null;
        }

        private void CreateModule()
        {
            GameObject firstModule = this.GetFirstModule();
            // Even spacing: 8 parts gives 45°, and clones are rotated by 315, 270 … 45 in that
            // order, so list index k ≥ 1 sits at 45 × (8 - k).
            float rotDeg = 360f / this.m_numParts;
            this._modulePartsList.Add(firstModule.GetComponent<ModulePart>());
            for (int i = this.m_numParts - 1; i >= 1; i--)
            {
                GameObject newModule = Instantiate(firstModule, _tran);
                newModule.transform.RotateAround(this._tran.position, Vector3.up, rotDeg * i);
                this._modulePartsList.Add(newModule.GetComponent<ModulePart>());
            }
        }

        /// <summary>
        /// Combines every part's mesh, in this ring's local space, into one new mesh. It hangs the
        /// result under the given ring as a shadow, flattened to 0.001 height and set 0.0018 below,
        /// with probes and shadows off.
        /// </summary>
        public void MergeMesh(ModuleComponent parentModuleComponent)
        {
            MeshFilter[] meshFilters = new MeshFilter[this._modulePartsList.Count];
            for (int i = 0; i < meshFilters.Length; i++)
            {
                meshFilters[i] = this._modulePartsList[i].GetComponent<MeshFilter>();
            }

            CombineInstance[] combine = new CombineInstance[meshFilters.Length];
            for (int i = 0; i < meshFilters.Length; i++)
            {
                combine[i].mesh = meshFilters[i].sharedMesh;
                // worldToLocal times the part's localToWorld gives each part's transform relative
                // to this ring.
                combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
            }

            Mesh combineMesh = new Mesh();
            combineMesh.name = "new ModuleComponent";
            combineMesh.CombineMeshes(combine);

            GameObject shadow = new GameObject("new ModuleComponent");
            shadow.transform.SetParent(parentModuleComponent.transform);
            shadow.transform.localPosition = new Vector3(0f, -0.0018f, 0f);
            shadow.transform.localRotation = Quaternion.identity;
            shadow.transform.localScale = new Vector3(1f, 0.001f, 1f);

            MeshFilter combineMeshFilter = shadow.AddComponent<MeshFilter>();
            combineMeshFilter.sharedMesh = combineMesh;

            MeshRenderer combineMeshRenderer = shadow.AddComponent<MeshRenderer>();
            combineMeshRenderer.lightProbeUsage = LightProbeUsage.Off;
            combineMeshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            combineMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
            combineMeshRenderer.receiveShadows = false;
            combineMeshRenderer.material = Resources.Load<Material>("GameObject/shadow");
        }

        public void SetMainColors(Color col1, Color col2)
        {
            this._mainColor1 = col1;
            this._mainColor2 = col2;
            foreach (ModulePart module in this._modulePartsList)
            {
                // Parts already destroyed compare equal to null and are skipped.
                if (module != null)
                {
                    module.SetMainColor(col1);
                }
            }
        }

        /// <summary>
        /// Mask entry k applies to part k: a 1 makes the part a solid obstacle with the obstacle
        /// texture, and any other value restores the stored main color.
        /// </summary>
        public void SetMoudleMask(List<int> mask)
        {
            for (int i = 0; i < mask.Count && i < this._modulePartsList.Count; i++)
            {
                ModulePart module = _modulePartsList[i];
                if (mask[i] == 1)
                {
                    module.SetObstacle();
                    module.SetMainObstacleTexture();
                }
                else
                {
                    module.SetMainColor(_mainColor1);
                }
            }
        }

        /// <summary>
        /// Stores the colors first, so unmasked parts take the new color.
        /// </summary>
        public void SetMoudleMask(List<int> mask, Color col1, Color col2)
        {
            _mainColor1 = col1;
            _mainColor2 = col2;
            SetMoudleMask(mask);
        }

        

        /// <summary>
        /// Breaks the ring, then tells the game logic whether the part that was hit is an obstacle.
        /// </summary>
        public void _TriggerModuleEnter(ModulePart part, Vector3 point)
        {
            KillMeNew(part);
            GameLogicControl.Instance.OnPliesSmash(part.MObstacle);
        }

        /// <summary>
        /// Pulses the ring to 1.2 times its width and depth and back, keeping its height, with
        /// effect times 0.1 and 0.15. It is skipped while an effect is still running, so repeated
        /// bounces do not stack.
        /// </summary>
        public void OnScale()
        {
            Vector3 locScale = this._tran.localScale;
            Vector3 toScale = this._tran.localScale * 1.2f;
            toScale.y = locScale.y;
            
            EffectController effectController = GetComponent<EffectController>();
            if (effectController && !effectController.HasEffects())
            {
                effectController.AddEffect(new ScaleComponent(locScale, toScale, 0.1f, false));
                effectController.AddEffect(new ScaleComponent(toScale, locScale, 0.15f, false));
                Singleton<AudioManager>.Instance.PlaySpeciSound(ResPath.BallBrick);
            }
        }

        /// <summary>
        /// Marks the ring dead so later hits are ignored, launches each physics part, and queues
        /// every part and the ring itself for destruction.
        /// </summary>
        private void KillMeNew(ModulePart targetPart)
        {
            this._dead = true;
            ModulePart[] modules = _tran.GetComponentsInChildren<ModulePart>();
            foreach (ModulePart module in modules)
            {
                // Parts with a y angle at or above the hit part's fly left and the rest fly right;
                // a left part gets velocity (-10.5, 7, 7).
                Vector3 rotationPath = module.ParentTran.eulerAngles.y >= targetPart.transform.eulerAngles.y
                    ? Vector3.left * 1.5f
                    : Vector3.right * 1.5f;
                if (module.modulePartRigidbody != null)
                {
                    module.modulePartRigidbody.constraints = RigidbodyConstraints.None;
                    module.modulePartRigidbody.velocity = (Vector3.up + rotationPath + Vector3.forward) * 7f;
                    // Integer Range, so each axis gets 0 to 179.
                    module.modulePartRigidbody.angularVelocity = new Vector3(Random.Range(0, 180), Random.Range(0, 180), Random.Range(0, 180));
                    // Disabling the collider stops a flying part from triggering more hits.
                    module.modulePartCollider.enabled = false;
                    Singleton<DestroyPool>.Instance.Add(module.gameObject, 0.5f);
                    // ParentTran is the part's own transform, so the part moves out from under
                    // this ring, which the pool will destroy, up to the ring's grandparent.
                    module.ParentTran.SetParent(_tran.parent.parent);
                }
                else
                {
                    Singleton<DestroyPool>.Instance.Add(module.gameObject);
                }
            }

            Singleton<DestroyPool>.Instance.Add(gameObject);
        }
    }
}
