/*
 * Numbers seven vibration kinds explicitly from 0 through 6, so integer casts map to fixed
 * members.
 */
namespace jalvoLia
{
	/// <summary>
	/// 震动类型
	/// </summary>
	public enum VibrateTypes
	{
		Selection = 0,
		Success = 1,
		Warning = 2,
		Failure = 3,
		LightImpact = 4,
		MediumImpact = 5,
		HeavyImpact = 6,
	}
}
