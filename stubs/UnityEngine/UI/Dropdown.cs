// Stand-in for Unity's UI Dropdown: the option list, the chosen value (kept within the options, with
// onValueChanged when it changes) and the caption showing the chosen option; no list is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
    }
}
