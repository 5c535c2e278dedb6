using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Indicate the card response is empty or not for TypeB Identification commands.
	/// </summary>
	public enum ResponseType
	{
		/// <summary>
		/// No card response expected.
		/// </summary>
		[EnumDisplayName("Empty")]Empty = 0,

		/// <summary>
		/// Card response expected.
		/// </summary>
		[EnumDisplayName("Not Empty")]NotEmpty = 1,
		/// <summary>
		/// Card response expected, given as binary data.
		/// </summary>
		[EnumDisplayName("Not Empty")]BinaryData = NotEmpty
	}
}
