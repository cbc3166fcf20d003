// Stand-in for Unity's UI Dropdown: the component the test view finds; nothing of it is called, no list is drawn.
namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
    }
}
