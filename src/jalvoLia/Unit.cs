/*
 * Pairs a number with a unit name; ToString joins them with no space, as 5 and "K" give "5K".
 */
using UnityEngine;


namespace jalvoLia
{
    public class Unit
    {
        public float Value;
        public int Number;
        public string Name;

        public override string ToString()
        {
            return Value.ToString() + Name;
        }
    }
}
