/*
 * Upgrade entry: float cost, weapon index and a callback that takes an int.
 */
using System;
using UnityEngine;

namespace jalvoLia
{
    public struct UpGradeVO
    {
        #region Fields
        public float cost;
        public Action<int> onUpGrade;
		public int weaponIndex;
        #endregion
    }
}
