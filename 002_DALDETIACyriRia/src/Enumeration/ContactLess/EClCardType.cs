/*
 * Identifies contactless card types by code, with a display text for each value. The base codes
 * run from 0x01 to 0x0C, plus 0x400 for combined A and B, and the many later names are aliases
 * that reuse those codes.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Contactless card type.
    /// </summary>
    public enum EClCardType
    {
        /// <summary>
        /// The codes are not declared in numeric order: Vicinity is 0x04 and NFC Tag 1 is 0x06, yet
        /// both come after the Felica entries 0x05, 0x07 and 0x08.
        /// </summary>
        [EnumDisplayName("A")]
        TYPE_A = 0x01, //  Type A
        [EnumDisplayName("B")]
        TYPE_B = 0x02, //  Type B
        [EnumDisplayName("Mifare")]
        TYPE_MIFARE = 0x03, //  Mifare
        /// <summary>
        /// TYPE_FELICA (0x05) and TYPE_FELICA_212 (0x08) are distinct values, so code that tests
        /// for one does not match the other.
        /// </summary>
        [EnumDisplayName("Felica")]
        TYPE_FELICA = 0x05, //  Felica ( same as Felica 212 ) 0x0005
        [EnumDisplayName("Felica 424")]
        TYPE_FELICA_424 = 0x07, //  Felica 424
        [EnumDisplayName("Felica 212")]
        TYPE_FELICA_212 = 0x08, //  Felica 212
        [EnumDisplayName("Vicinity")]
        TYPE_VICINITY = 0x04, //  Vicinity
        [EnumDisplayName("NFC Tag 1")]
        TYPE_NFC_Tag1 = 0x06, //  NFC Tag 1
        /// <summary>
        /// TYPE_AB is 0x400, which is 1024, far outside the 0x01 to 0x0C range used by the single
        /// types.
        /// </summary>
        [EnumDisplayName("AB")]
        TYPE_AB = 0x400, //  Type A + Type B
        /// <summary>
        /// Each alias from here repeats the display text of the code it equals. Since several names
        /// share a value, ToString may return any of them, so switch on values.
        /// </summary>
        [EnumDisplayName("A")]
        ISO14443_A = TYPE_A,
        [EnumDisplayName("B")]
        ISO14443_B = TYPE_B,
        [EnumDisplayName("Felica")]
        FELICA = TYPE_FELICA,
        [EnumDisplayName("Vicinity")]
        VICINITY = TYPE_VICINITY,
        [EnumDisplayName("A")]
        Mifare = TYPE_A,
        [EnumDisplayName("B")]
        MifareA = TYPE_B,
        [EnumDisplayName("Felica")]
        MifareB = TYPE_FELICA,
        [EnumDisplayName("Vicinity")]
        MifareF = TYPE_VICINITY,
        [EnumDisplayName("A")]
        PiccA = TYPE_A,
        [EnumDisplayName("A")]
        IsoA = TYPE_A,
        [EnumDisplayName("B")]
        IsoB = TYPE_B,
        [EnumDisplayName("Felica")]
        Felica = TYPE_FELICA,
        [EnumDisplayName("Vicinity")]
        IsoIec = TYPE_VICINITY,
        [EnumDisplayName("B")]
        TypeB = TYPE_B,
        [EnumDisplayName("B")]
        Iso15_3 = TYPE_B,
        [EnumDisplayName("Vicinity")]
        Vicinity = TYPE_VICINITY,
        [EnumDisplayName("A")]
        Type10443A = TYPE_A,
        [EnumDisplayName("B")]
        Type10443B = TYPE_B,
        [EnumDisplayName("Vicinity")]
        ViscinitySli = TYPE_VICINITY,
        [EnumDisplayName("Mifare")]
        MIFARE = TYPE_MIFARE,
        [EnumDisplayName("A")]
        CARD_TYPE_A1 = TYPE_A,
        /// <summary>
        /// Four new codes, 0x09 to 0x0C, are added among the aliases; the next unused code after
        /// them is 0x0D.
        /// </summary>
        [EnumDisplayName("ISO/IEC 14443 A or JIS X 6319-4 Type 4")]
        ISO_IEC_14443_TYPE_A_OR_JIS_X_6319_4_TYPE_4 = 0x09,
        [EnumDisplayName("ICODE")]
        ICODE = 0x0A,
        [EnumDisplayName("B")]
        ISO_IEC_14443_TYPE_B = TYPE_B,
        [EnumDisplayName("F")]
        TYPE_F = 0x0B,
        [EnumDisplayName("JIS X 6319-4 Type 3")]
        JIS_X_6319_4_TYPE_3 = 0x0C,
        [EnumDisplayName("Vicinity")]
        ISO_IEC_15693_TYPE_V = TYPE_VICINITY,
        [EnumDisplayName("A")]
        TypeA = TYPE_A,
        [EnumDisplayName("Mifare")]
        TypeAMifareCrypto1 = TYPE_MIFARE,
        [EnumDisplayName("Felica 212")]
        TypeFelica212 = TYPE_FELICA_212,
        [EnumDisplayName("Felica 424")]
        TypeFelica424 = TYPE_FELICA_424,
        [EnumDisplayName("Felica")]
        TypeF = TYPE_FELICA,
    }
}
