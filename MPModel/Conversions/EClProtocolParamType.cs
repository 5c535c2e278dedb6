/*
 * Names the numeric identifiers of contactless protocol parameters as an unsigned 32-bit enum, so
 * callers pass a named member rather than a raw number.
 */
namespace MPModel.Conversions
{
    /// <summary>
    /// Contactless protocol parameters (CPP commands); the values are the identifiers of
    /// DALDETIA.CyriRia.ComDefine.CPP_*.
    /// </summary>
    public enum EClProtocolParamType : uint
    {
        /// <summary>
        /// The numbers skip values such as 3, 4 and 8, so a uint cast to this type may match no
        /// named member; keep each number unchanged, since it must equal its CPP_* identifier.
        /// </summary>
        PRM_CID_SUPPORT = 1,
        PRM_NAD_SUPPORT = 2,
        PRM_FRAME_FDT = 5,
        PRM_PROTOCOL_ERROR_MANAGEMENT = 6,
        PRM_PROTOCOL_STOP_TIMEOUT = 7,
        PRM_NB_RETRANSMISSION = 9,
        PRM_TX_PARITY = 10,
        PRM_RX_PARITY = 11,
        PRM_CREATE_PARITY_ERROR = 12,
        PRM_CURRENT_CID = 13,
        PRM_CURRENT_NAD = 14,
        PRM_TADT_NTRFW = 15,
        PRM_DELAY_RF_SWITCHED_OFF = 16,
        PRM_CURRENT_BLOCK_NUMBER = 18,
        PRM_EMD_HANDLING = 20,
        PRM_FRAME_WITH_ERROR_CORRECTION = 29,
        PRM_EGT_INSERTION_BEFORE_EOF = 31,
        PRM_PICC_MAX_SIZE = 34,
        PRM_FELICA_DUTY_CYCLE = 41,
        PRM_FELICA_BIT_CODING = 42,
        PRM_POWER_LEVEL_INDICATION = 46,
        PRM_NB_DESELECT = 47,
        PRM_V22_REJECT_INVERTED_MODULATION = 52
    }
}
