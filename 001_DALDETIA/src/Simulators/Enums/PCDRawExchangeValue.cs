using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the element set to be sent (Z, O ,X or U).
	/// </summary>
	public enum PCDRawExchangeValue
	{
		/// <summary>
		/// Send Bit "Z", a logical “0” bit with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Logical Zero")] Zero = 0,

		/// <summary>
		/// Send Bit “O”, a logical “1” bit with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Logical One")]One = 1,

		/// <summary>
		/// Send Bit “X”, a logical “1” bit without modulation.
		/// </summary>
		[EnumDisplayName("Not taken into account during the comparaison between the received frame and the expected frame")]X = 2,

		/// <summary>
		/// Send Bit may be “1” or “0” with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Undefined bit")]U = 3
	}
}
