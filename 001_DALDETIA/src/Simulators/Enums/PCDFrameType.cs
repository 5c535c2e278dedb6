using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
    /// <summary>
    /// This enum is used to define a communication method used inside the thread.
    /// </summary>
    public enum PCDFrameType
    {
        // 
        // The "TYPE_A" frames must not contain CRC.
        // The "TYPE_B" frames could contain the CRC.
        // 
        /// <summary>Framing Type A</summary>
        [EnumDisplayName("Type A")]
        TYPE_A = 0x01,

        /// <summary>Framing Type B</summary>
        [EnumDisplayName("Type B")]
        TYPE_B = 0x02,

        /// <summary>Framing MiFare</summary>
        [EnumDisplayName("MiFare")]
        TYPE_MIFARE = 0x03,

        /// <summary>Framing Vicinity</summary>
        [EnumDisplayName("Vicinity")]
        TYPE_VICINITY = 0x04,

        /// <summary>Framing FeliCa (either 212 or 424)</summary>
        [EnumDisplayName("FeliCa (either 212 or 424)")]
        TYPE_FELICA = 0x05,

        /// <summary>Framing NFC Tag Type 1</summary>
        [EnumDisplayName("NFC Tag Type 1")]
        TYPE_NFC_TAG_TYPE_1 = 0x06,

        /// <summary>Framing Type FeliCa 424 only</summary>
        [EnumDisplayName("FeliCa 424 only")]
        TYPE_FELICA_424 = 0x07,

        /// <summary>Framing Type FeliCa 212 only</summary>
        [EnumDisplayName("FeliCa 212 only")]
        TYPE_FELICA_212 = 0x08
    }
}
