using System;
using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
	/// <summary>
	/// Indicate if the simulator has to add the CRC to the accumulator automatically.
	/// </summary>
	public enum PICCCRC
	{
		/// <summary>
		/// Send and receive a Type A Frame without CRC.
		/// </summary>
		[EnumDisplayName("PICC does not add CRC.")]EXCHANGE_NOPICCCRC = 1,

		/// <summary>
		/// Send and receive a Type A Frame with CRC.
		/// </summary>
		[EnumDisplayName("PICC adds CRC.")]EXCHANGE_PICCCRC = 2
	}
}
