/*
 * Contactless card types, each with a display label. Values are 1, 2, 4 and 5, with no 0 or 3, so
 * default(CardType) and a cast of 3 fall outside the named members.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
    public enum CardType
    {
        /// <summary>Type A</summary>
        [EnumDisplayName("Type A")]
        TypeA = 1,

        /// <summary>Type B</summary>
        [EnumDisplayName("Type B")]
        TypeB = 2,

        /// <summary>Vicinity</summary>
        [EnumDisplayName("Vicinity")]
        Vicinity = 4,

        /// <summary>FeliCa</summary>
        [EnumDisplayName("FeliCa")]
        FeliCa = 5
    }
}
