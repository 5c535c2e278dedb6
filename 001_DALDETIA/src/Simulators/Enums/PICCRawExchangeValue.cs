using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Defines the element expected to be exchanged (Z, O, C, D, F, P or U).
	/// </summary>
	public enum PICCRawExchangeValue
	{
		/// <summary>
		/// Send Bit “Z”, a logical “0” bit with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Logical Zero")]Zero = 0,

		/// <summary>
		/// Send Bit “O”, a logical “1” bit with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Logical One")] One = 1,

		/// <summary>
		/// Send Bit “C”, collision with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Collision")] C = 2,

		/// <summary>
		/// Send Bit “D”, Start of communication, with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Start of Communication")] D = 3,

		/// <summary>
		/// Send Bit “F”, End of communication, with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("End of Communication")] F = 4,

		/// <summary>
		/// Send Bit “P”, represents a parity bit, with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Parity Bit")] P = 5,

		/// <summary>
		/// 	Send Bit ”U”, a bit with or without chip modulation according to the read/write mode.
		/// </summary>
		[EnumDisplayName("Undefined bit")] U = 6
	}
}
