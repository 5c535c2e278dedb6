using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Definition of the vicinity coding modes available.
	/// </summary>
	public enum VicinityCodingModes
	{
		/// <summary>
		/// "1 out of 4" coding mode.
		/// </summary>
		[EnumDisplayName("1 out of 4.")]ONE_OUTOF_4 = 0,

		/// <summary>
		/// "1 out of 256" coding mode.
		/// </summary>
		[EnumDisplayName("1 out of 256.")]ONE_OUTOF_256 = 1
	}
}
