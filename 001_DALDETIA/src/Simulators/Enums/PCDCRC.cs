/*
 * Chooses whether the PCD adds a CRC: 1 means it does not, 2 means it does, each with a display
 * label.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
    public enum PCDCRC
    {
        [EnumDisplayName("PCD does not add CRC.")]
        EXCHANGE_NOPCDCRC = 0x01,

        [EnumDisplayName("PCD adds CRC.")]
        EXCHANGE_PCDCRC = 0x02
    }
}
