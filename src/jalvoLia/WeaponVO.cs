namespace jalvoLia
{
	/// <summary>
	/// 武器数据
	/// </summary>
	public struct WeaponVO
	{
		/// <summary>
		/// Default struct value leaves id at zero; no other field exists.
		/// </summary>
		public int id;
	}
}
