using MPModel.Tools.Enums;

namespace DALDETIA.Simulators.Enums
{
    /// <summary>
    /// Value 1 waits up to FWT for a reply; value 2 requires that the card does not reply.
    /// </summary>
    public enum ExchangeWaitRx
    {
        /// <summary>The sequencer will wait the answer of the card until timeout FWT.</summary>
        [EnumDisplayName("The sequencer will wait the answer of the card until timeout FWT.")]
        EXCHANGE_WAIT_RX = 0x01,

        /// <summary>The card must not answer during a time defined by another parameter.</summary>
        [EnumDisplayName("The card must not answer during a time defined by another parameter.")]
        EXCHANGE_NO_WAIT_RX = 0x02,
    }
}
