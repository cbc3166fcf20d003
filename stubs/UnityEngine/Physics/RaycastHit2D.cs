// Stand-in for Unity's RaycastHit2D: only the type, for the hit buffers that scripts allocate (nothing casts rays).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
    }
}
