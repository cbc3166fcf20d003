// Stand-in for Unity's Camera: the component the scene's camera carries; nothing is rendered.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }
}
