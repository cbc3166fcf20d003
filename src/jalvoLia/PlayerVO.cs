/*
 * Value struct pairing a name with a ballMap string.
 */
using UnityEngine;

namespace jalvoLia
{
    public struct PlayerVO
    {
        public string name;
        public string ballMap;
    }
}
