// Stand-in for UnityEngine.Object: names, Instantiate (deep clone of a hierarchy), Destroy and Unity's null rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;
        [NonSerialized] readonly int m_InstanceId = ++s_NextId;
        [NonSerialized] internal bool IsDestroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public int GetInstanceID() => m_InstanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsDestroyed;
        public override int GetHashCode() => m_InstanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- destruction ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }
        internal virtual void DestroyNow() { IsDestroyed = true; }
        public static void DontDestroyOnLoad(Object target) { }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in GameObject.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.ComponentList)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        // ---- instantiation ----
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate(original, parent, false);
        public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);

        /// <summary>A plain copy for assets (materials, textures); GameObjects and components clone their hierarchy.</summary>
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.IsDestroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var clone = CloneObject(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) clone.transform.SetParentNoNotify(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.RegisterHierarchy();
            foreach (var v in map.Values) if (v is Component c) c.OnAttached();
            clone.ActivateHierarchy();
            return map.TryGetValue(original, out var result) ? result : clone;
        }

        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            map[src] = go;
            go.SetActiveFlag(src.activeSelf);
            go.tag = src.tag;
            go.layer = src.layer;
            var srcTr = src.transform;
            var tr = (Transform)Activator.CreateInstance(srcTr.GetType(), true);
            go.AttachTransform(tr);
            tr.localPosition = srcTr.localPosition;
            tr.localRotation = srcTr.localRotation;
            tr.localScale = srcTr.localScale;
            map[srcTr] = tr;
            foreach (var c in src.ComponentList)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(cc);
                map[c] = cc;
            }
            foreach (Transform child in srcTr)
            {
                var childGo = CloneObject(child.gameObject, map);
                childGo.transform.SetParentNoNotify(tr, false);
            }
            if (tr is RectTransform) CopyFields(srcTr, tr, map);
            return go;
        }

        static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

        internal static bool IsSerializedField(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engineType) return true;
            if (f.IsInitOnly) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Transform) && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_EngineAssembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerializedField(f, engine)) continue;
                    object value = f.GetValue(src);
                    if (TryCopyValue(value, engine, map, depth, out var copy)) f.SetValue(dst, copy);
                }
            }
        }

        static bool TryCopyValue(object value, bool engine, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null) return true;
            if (value is Object o) { copy = map.TryGetValue(o, out var m) ? m : o; return true; }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            if (depth > 8) return false;
            if (value is Array arr)
            {
                var a = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopyValue(arr.GetValue(i), engine, map, depth + 1, out var e)) a.SetValue(e, i);
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    list.Add(TryCopyValue(item, engine, map, depth + 1, out var e) ? e : null);
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                var inst = Activator.CreateInstance(type, true);
                CopyFields(value, inst, map, depth + 1);
                copy = inst;
                return true;
            }
            return engine;
        }
    }
}
