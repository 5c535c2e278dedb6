using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Contactless card type.
    /// </summary>
    public enum EClCardType
    {
        /// <summary>
        /// These codes are not in numeric order; 0x04 and 0x06 are further down, and TYPE_AB is a
        /// separate code (0x400).
        /// </summary>
        [EnumDisplayName("A")]
        TYPE_A = 0x01, //  Type A
        [EnumDisplayName("B")]
        TYPE_B = 0x02, //  Type B
        [EnumDisplayName("Mifare")]
        TYPE_MIFARE = 0x03, //  Mifare
        /// <summary>
        /// Plain Felica (0x05) has its own code, separate from Felica 212 (0x08), even though both
        /// run at the same rate.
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
        [EnumDisplayName("AB")]
        TYPE_AB = 0x400 //  Type A + Type B
    }
}
