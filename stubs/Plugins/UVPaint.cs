// Stand-in for the iRobi UVPaint decal painter: nothing is drawn, and nothing is kept of a Create or Restore call.
using UnityEngine;

namespace iRobi
{
    public static class UVPaint
    {
        /// <summary>One option of a paint call (decal colour, decal size, normalized deep alpha).</summary>
        public sealed class Option
        {
        }

        public static Option DecalColor(Color color)
        {
            return new Option();
        }

        public static Option DecalSize(float size)
        {
            return new Option();
        }

        public static Option Normalized_DeepAlpha(float alpha)
        {
            return new Option();
        }

        public static void Create(GameObject target, Vector3 point, Quaternion rotation, Texture2D decal, params Option[] options)
        {
        }

        public static void Restore(GameObject target, Vector3 point, Quaternion rotation, Texture2D decal, params Option[] options)
        {
        }
    }
}
