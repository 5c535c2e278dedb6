/*
 * Defines the enumerations shared by the protocol interfaces: character parity, card convention,
 * the reader interface kinds, and the protocols with their display names.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol
{
    //===================================================================
    /// <summary>
    /// Parity type defined for the protocol.
    /// </summary>
    public enum EParity
    {
        /// <summary>
        /// Explicit values 0 to 4, with NoParity as the default.
        /// </summary>
        NoParity = 0, Even = 1, Odd = 2, Mark = 3, Space = 4
    }

    //===================================================================
    /// <summary>
    /// Convention type defined for the console.
    /// </summary>
    public enum EConvention
    {
        /// <summary>
        /// Starts at 1, so default(EConvention), which is 0, is not a named member.
        /// </summary>
        Direct = 0x01,
        Inverse = 0x02
    }

    /// <summary>
    /// Interface a contact card reader
    /// </summary>
    public enum EProtocolInterface
    {
        /// <summary>
        /// Numbered implicitly from 0 in declaration order, None 0 through RSpi 33; inserting a
        /// member shifts every later value, so new ones belong at the end.
        /// </summary>
        None, R7816, R7816Ll, RSwp, RI2c, SSwp, RLlc, RMmcMass, RMmcTarget, ContactSequencer, RUsb, RUsbLl,
        RUsbIc, RASynchronous, RCardDetect, RClCommon, R14443_TypeB, R14443_TypeA, R14443_Mifare, R14443_Felica,
        R14443, ContactlessSequencer, ContactlessSimulator, ContactlessSimulatorHighLevelMode_TypeA,
        ContactlessSimulatorHighLevelMode_TypeB, NFC, R15693, RMisc,
        RCouplerCommon,
        RQiMobileDevice, RQiBaseStation, RThermometer,
        RQiCalibrator,
        RSpi
    }

    //===================================================================
    /// <summary>
    /// Protocol available
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EProtocols
    {
        /// <summary>
        /// Also numbered implicitly from 0, None through Qi 11; the display name carries the label,
        /// e.g. InterchipUSB shows as IC-USB.
        /// </summary>
        [EnumDisplayName("None")]
        None,
        [EnumDisplayName("ISO 7816-3")]
        Iso7816,
        [EnumDisplayName("USB")]
        Usb,
        [EnumDisplayName("SWP")]
        Swp,
        [EnumDisplayName("I²C")]
        I2c,
        [EnumDisplayName("SPI")]
        Spi,
        [EnumDisplayName("MMC")]
        Mmc,
        [EnumDisplayName("IC-USB")]
        InterchipUSB,
        [EnumDisplayName("ISO 14443")]
        Iso14443,
        [EnumDisplayName("NFC")]
        NFC,
        [EnumDisplayName("ISO 15693")]
        Iso15693,
        [EnumDisplayName("Qi Mobile Device")]
        Qi,
    }
}
