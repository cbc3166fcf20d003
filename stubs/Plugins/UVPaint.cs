// Stand-in for the iRobi UVPaint decal painter: nothing is drawn; each Create or Restore call is recorded
// (target, point, rotation, decal texture and the options given) in UVPaint.Decals for tests to read.
using System.Collections.Generic;
using UnityEngine;

namespace iRobi
{
    public static class UVPaint
    {
        /// <summary>One option of a paint call (decal colour, decal size, normalized deep alpha).</summary>
        public sealed class Option
        {
            internal Color? color;
            internal float? size;
            internal float? deepAlpha;
        }

        /// <summary>A paint call as it was asked for.</summary>
        public sealed class Decal
        {
            /// <summary>"Create" (paint a decal) or "Restore" (paint the surface back under it).</summary>
            public string Kind;
            public GameObject Target;
            public Vector3 Point;
            public Quaternion Rotation;
            public Texture2D Texture;
            /// <summary>The decal colour; white when none was given.</summary>
            public Color Color = Color.white;
            /// <summary>The decal size; 1 when none was given.</summary>
            public float Size = 1f;
            public float DeepAlpha;
        }

        /// <summary>Every paint call so far, in order.</summary>
        public static readonly List<Decal> Decals = new List<Decal>();

        public static Option DecalColor(Color color)
        {
            return new Option { color = color };
        }

        public static Option DecalSize(float size)
        {
            return new Option { size = size };
        }

        public static Option Normalized_DeepAlpha(float alpha)
        {
            return new Option { deepAlpha = alpha };
        }

        public static void Create(GameObject target, Vector3 point, Quaternion rotation, Texture2D decal, params Option[] options)
        {
            Record("Create", target, point, rotation, decal, options);
        }

        public static void Restore(GameObject target, Vector3 point, Quaternion rotation, Texture2D decal, params Option[] options)
        {
            Record("Restore", target, point, rotation, decal, options);
        }

        static void Record(string kind, GameObject target, Vector3 point, Quaternion rotation, Texture2D decal, Option[] options)
        {
            var d = new Decal { Kind = kind, Target = target, Point = point, Rotation = rotation, Texture = decal };
            if (options != null)
            {
                foreach (var o in options)
                {
                    if (o == null) continue;
                    if (o.color.HasValue) d.Color = o.color.Value;
                    if (o.size.HasValue) d.Size = o.size.Value;
                    if (o.deepAlpha.HasValue) d.DeepAlpha = o.deepAlpha.Value;
                }
            }
            Decals.Add(d);
        }
    }
}
