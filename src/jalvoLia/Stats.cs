/*
 * Declares an empty class that only inherits from the Singleton base.
 */
namespace jalvoLia
{
	using System;
    using UnityEngine;
    using UnityEngine.Events;
    using Random = UnityEngine.Random;

    public class Stats : Singleton<Stats>
    {     
    }
}
