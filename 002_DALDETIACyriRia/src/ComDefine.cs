using System;

using MPModel.Enums;
using MPModel.Exceptions;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// ComDefine class.
    /// </summary>
    public static class ComDefine
    {
        #region COMMON DEFINITIONS

        /// <summary>
        /// 1
        /// </summary>
        [CLSCompliant(false)]
        public const uint ON = 1;
        /// <summary>
        /// 0
        /// </summary>
        [CLSCompliant(false)]
        public const uint OFF = 0;
        /// <summary>
        /// 0 device does not block ANY answer that has been received by communicator
        /// </summary>
        [CLSCompliant(false)]
        public const uint NOT_BLOCKING = 0;

        #endregion

        #region DEVICE DEFINITIONS

        /// <summary>
        /// The EEP_ constants are selectors for identification data read from the device; the
        /// values are not contiguous, and 4 is not used here.
        /// </summary>
        [CLSCompliant(false)]
        public const byte EEP_SERIAL_NUMBER = 1;
        [CLSCompliant(false)]
        public const byte EEP_ETHERNET_ADDR = 2;
        [CLSCompliant(false)]
        public const byte EEP_UC_IDENT = 3;
        /// <summary>
        /// Applies only to the MP65 family, as the trailing note states.
        /// </summary>
        [CLSCompliant(false)]
        public const byte EEP_UC_IDENT2 = 5;  // MP65 only

        /// <summary>
        /// No answer is expected concerning the last command, which means that:
        ///  1) Communication is no longer blocking
        ///  2) Any answer to this command will be ignore by upper layers
        /// </summary>
        [CLSCompliant(false)]
        public const int NO_ANSWER_EXPECTED = 1;
        /// <summary>
        /// An answer is expected concerning the last command, which means that:
        ///  1) Communication is (still) blocking if NOT_BLOCKING mode is not selected
        ///  2) The answer to this command will be treat by upper layers
        /// </summary>
        [CLSCompliant(false)]
        public const int ANSWER_EXPECTED = 0;

        /// <summary>
        /// Global timeout
        /// </summary>
        [CLSCompliant(false)]
        public const short GLOBAL_TIMEOUT = -1;
        /// <summary>
        /// No timeout
        /// </summary>
        [CLSCompliant(false)]
        public const short NO_TIMEOUT = 0;

        /// <summary>
        /// Clock selector codes; they match the EClockSource values, so either form can be passed
        /// where the numeric code is expected.
        /// </summary>
        [CLSCompliant(false)]
        public const ushort CLOCK_INTERNAL = 1;
        [CLSCompliant(false)]
        public const ushort CLOCK_EXTERNAL = 2;
        [CLSCompliant(false)]
        public const uint MODE_C6_VPP = 2;
        [CLSCompliant(false)]
        public const uint MODE_C6_IO = 1;
        [CLSCompliant(false)]
        public const uint MODE_SPY_INTERNAL = 1;
        [CLSCompliant(false)]
        public const uint MODE_SPY_EXTERNAL = 2;

        /// <summary>
        /// Protocol selector codes run 0..3. These are sequential numbers, unlike the bit flags of
        /// EInternalProcotols and INTERNAL_PROT_*, so the two must never be mixed.
        /// </summary>
        [CLSCompliant(false)]
        public const ushort PROTOCOL_ISO78164 = 0;
        [CLSCompliant(false)]
        public const ushort PROTOCOL_USB = 1;
        [CLSCompliant(false)]
        public const ushort PROTOCOL_SWP = 2;
        [CLSCompliant(false)]
        public const ushort PROTOCOL_MMC = 3;

        [CLSCompliant(true)]
        public enum EClockSource
        {
            InternalClock = 0x01,
            ExternalClock = 0x02,
            /// <summary>
            /// CClockSource: 1 selects the card reader clock and 2 the PLL.
            /// </summary>
            CrClock = 0x01,
            ClockPll = 0x02
        }

        /// <summary>
        /// A flags enum, so a device can report several protocols in one value, for example Iso |
        /// Swp = 0x09. None is 0 and means clock-only operation.
        /// </summary>
        [CLSCompliant(true)]
        [Flags]
        public enum EInternalProcotols
        {
            None = 0x00, 		/* Internal Or External Clock (not protocol base)*/
            Iso = 0x01,		    /* Iso protocol */
            Usb = 0x02,		    /* Usb protocol */
            Mmc = 0x04,		    /* Mmc protocol */
            Swp = 0x08,		    /* Swp protocol */
            InterchipUSB = 0x10,		/* Swp InterchipUSB protocol*/
            IsoCl = 0x20,		/* Swp ISO Clock && ISO Contact Less Interface protocol*/
            Nfc = 0x40,		    /* Swp NFC protocol */
            Vicinity = 0x80,		    /* Swp Vicinity protocol */
            /// <summary>
            /// Qi is 0x100, which needs more than one byte, so any byte-sized storage of this mask
            /// would drop it.
            /// </summary>
            Qi = 0x100,          /* Qi for wireless charging*/
            NONE = None,
            SCARD = Iso,
            USB = Usb,
            MMC = Mmc,
            SWP = Swp,
            INTERCHIP_USB = InterchipUSB,
            CONTACTLESS_TYPEA_TYPEB = IsoCl,
            CONTACTLESS_NFC = Nfc,
            CONTACTLESS_ISO15693 = Vicinity,
            QI = Qi
        }

        /// <summary>
        /// Parameter ids of the SVGP read-back command; they are the INTERNAL_* device setting ids
        /// below.
        /// </summary>
        public enum EUsbSwpGetSetParameters
        {
            VCC_VOLTAGE = (int)INTERNAL_VCC,
            HIGH_OUTPUT_VOLTAGE = (int)INTERNAL_VOH,
            LOW_OUTPUT_VOLTAGE = (int)INTERNAL_VOL,
            HIGH_INPUT_VOLTAGE = (int)INTERNAL_VIH,
            LOW_INPUT_VOLTAGE = (int)INTERNAL_VIL,
            FREQUENCY_MODE = (int)INTERNAL_CLOCKMODE,
            PROTOCOLS = (int)INTERNAL_PROTOCOL,
            FREQUENCY = (int)INTERNAL_CLOCK_FREQUENCY,
            DUTY_CYCLE = (int)INTERNAL_CLOCK_DC,
            PULL_UP_RESISTOR = (int)INTERNAL_PULLUP,
            PULL_UP_VOLTAGE = (int)INTERNAL_VOH_PU,
            RISE_TIME = (int)INTERNAL_RISE_TIME,
            FALL_TIME = (int)INTERNAL_FALL_TIME,
            CLOCK_SOURCE = (int)INTERNAL_CLOCKSOURCE,
            HIGH_OUTPUT_CURRENT = (int)INTERNAL_IIH,
            LOW_OUTPUT_CURRENT = (int)INTERNAL_IIL
        }

        /// <summary>
        /// Protocol parameter ids of CPCP/CPGP, the CPP_* ids below; VC6 (SWCP/SWGP) takes the
        /// next free id.
        /// </summary>
        public enum EUsbSwpParameters
        {
            STANDARD = (int)CPP_STANDARD_USED,
            PULLUP_VOLTAGE_MODE = (int)CPP_PU_MODE,
            COMPATIBILITY_MODE = (int)CPP_COMPATIBILITY_MODE,
            MP_EMULATION = (int)CPP_STAR_MODE,
            VC6 = 38
        }

        /// <summary>
        /// Trigger outputs: output n is sent as CLT followed by n, output 1 as CLTO.
        /// </summary>
        public enum EUsbSwpOutput
        {
            TRIGOUT1 = 1,
            TRIGOUT2 = 2,
            TRIGOUT3 = 3
        }

        /// <summary>
        /// SVGP pin argument of the clock readings (the clock mode is read on pin 3).
        /// </summary>
        public enum EIoPicIc4
        {
            TRIG_OUT = 3
        }

        /// <summary>
        /// Coupler identification selectors; IDENT2 is 3 and REVISION is 2, so the numeric order
        /// does not follow the declaration order.
        /// </summary>
        [CLSCompliant(false)]
        public const uint EEP_COUPLER_IDENT = 1;
        [CLSCompliant(false)]
        public const uint EEP_COUPLER_IDENT2 = 3;
        [CLSCompliant(false)]
        public const uint EEP_COUPLER_REVISION = 2;

        /// <summary>
        /// Time unit selectors: 1 for seconds, 2 for milliseconds and 3 for microseconds.
        /// </summary>
        [CLSCompliant(false)]
        public const uint TOU_SEC = 1;
        [CLSCompliant(false)]
        public const uint TOU_MS = 2;
        [CLSCompliant(false)]
        public const uint TOU_MICRO = 3;
        /// <summary>
        /// The measurement range codes are not in order of magnitude; 500UA is 5 and 2500UA is 6,
        /// so always use the names instead of comparing the numbers.
        /// </summary>
        public const byte MEAS_RANGE_0MA = 0;
        public const byte MEAS_RANGE_250MA = 1;
        public const byte MEAS_RANGE_100MA = 2;
        public const byte MEAS_RANGE_25MA = 3;
        public const byte MEAS_RANGE_5MA = 4;
        public const byte MEAS_RANGE_2500UA = 6;
        public const byte MEAS_RANGE_500UA = 5;
        public const byte MEAS_RANGE_1300UA = 7;

        /// <summary>
        /// Contact pin C1..C8 maps to a zero-based index 0..7.
        /// </summary>
        public enum EPin : byte
        {
            PinC1 = 0,
            PinC2 = 1,
            PinC3 = 2,
            PinC4 = 3,
            PinC5 = 4,
            PinC6 = 5,
            PinC7 = 6,
            PinC8 = 7
        }

        public enum EPuMode
        {
            PuMode_Vdd = 0,
            PuMode_Vcc = 1
        }

        //PROTOCOL ISO: Parameters as defined in [5]
        [CLSCompliant(false)]
        public const uint CPP_IFSC = 1;
        /// <summary>
        /// The ISO contact parameter identifiers share a numeric space with the contactless CPP_
        /// identifiers further down, which start again at 1. The meaning of a value therefore
        /// depends on which protocol it is sent to.
        /// </summary>
        [CLSCompliant(false)]
        public const uint CPP_IFSD = 2;
        [CLSCompliant(false)]
        public const uint CPP_SIM_ATR = 3;
        [CLSCompliant(false)]
        public const uint CPP_INITIAL_WAITING_TIME = 4;
        [CLSCompliant(false)]
        public const uint CPP_ATR_LEN = 5;
        [CLSCompliant(false)]
        public const uint CPP_INITIAL_ETU = 6;
        /// <summary>
        /// A value for CPP_INITIAL_ETU rather than a parameter identifier; 0 selects automatic ETU.
        /// </summary>
        [CLSCompliant(false)]
        public const uint INITIAL_ETU_AUTOMATIC = 0;
        [CLSCompliant(false)]
        public const uint CPP_FLUX_CONTROL = 7;
        [CLSCompliant(false)]
        public const uint CPP_RESERVED1 = 8;
        [CLSCompliant(false)]
        public const uint CPP_RESERVED2 = 9;
        [CLSCompliant(false)]
        public const uint CPP_MAX_CLK_ATR = 10;	// Replace VCC_MAX & VCC_TEST
        [CLSCompliant(false)]
        public const uint CPP_CLK_RST = 11;	    // Replace USE_D_CLOCK & INITIAL_D_CLOCK
        //PROTOCOL ISO: Additional parameters
        [CLSCompliant(false)]
        public const uint CPP_STANDARD_USED = 12;
        /// <summary>
        /// STD_ values are the settings for CPP_STANDARD_USED, not parameter identifiers.
        /// </summary>
        [CLSCompliant(false)]
        public const uint STD_ISO_7816 = 0;
        [CLSCompliant(false)]
        public const uint STD_EMV_2000 = 1;
        [CLSCompliant(false)]
        public const uint STD_3GPP = 2;
        [CLSCompliant(false)]
        public const uint CPP_GUARDTIMEX = 13;
        [CLSCompliant(false)]
        public const uint CPP_ERROR_SIGNAL = 14;
        [CLSCompliant(false)]
        public const uint CPP_CWT = 15;
        [CLSCompliant(false)]
        public const uint CPP_BWT = 16;
        [CLSCompliant(false)]
        public const uint CPP_WWT = 17;
        [CLSCompliant(false)]
        public const uint CPP_BGT = 18;
        [CLSCompliant(false)]
        public const uint CPP_EGT = 19;
        [CLSCompliant(false)]
        public const uint CPP_RGT = 20;
        [CLSCompliant(false)]
        public const uint CPP_PROTOCOL_TIMEOUT = 21;
        [CLSCompliant(false)]
        public const uint CPP_CURRENT_F_D = 22;
        [CLSCompliant(false)]
        public const uint CPP_TIMEOUT_NULL_BYTE = 23;
        //PROTOCOL USB: Unused
        [CLSCompliant(false)]
        public const uint CPP_RGT1 = 24;
        [CLSCompliant(false)]
        public const uint CPP_RGT2 = 25;
        //PROTOCOL USB: Unused
        [CLSCompliant(false)]
        public const uint CPP_PU_MODE = 26;
        /// <summary>
        /// CPP_PU_MODE_* are the values for CPP_PU_MODE; VCC is 1 and VOH is 0, matching EPuMode
        /// where Vcc is 1.
        /// </summary>
        [CLSCompliant(false)]
        public const uint CPP_PU_MODE_VCC = 1;
        [CLSCompliant(false)]
        public const uint CPP_PU_MODE_VOH = 0;

        // Paramètre MMC, Secure Digital, SPI
        [CLSCompliant(false)]
        public const uint CPP_COMPATIBILITY = 27;

        // Contrôle de la réponse Atr
        [CLSCompliant(false)]
        public const uint CPP_CHECK_ATR = 28;

        /// <summary>
        ///  Activate or desactivate Atr error management
        /// </summary> 
        [CLSCompliant(false)]
        public const uint CPP_POWER_OFF_ON_ATR_ERROR = 29;

        [CLSCompliant(false)]
        public const uint CPP_PRODUCTION_MODE = 30;
        [CLSCompliant(false)]
        public const uint CPP_COMPATIBILITY_MODE = 35;
        [CLSCompliant(false)]
        public const uint CPP_STAR_MODE = 37;

        //PROTOCOL CL: OPERATING MODE

        [CLSCompliant(false)]
        public const uint CPP_CID = 1;
        /// <summary>
        /// Contactless parameter identifiers restart at 1 and overlap the ISO identifiers above,
        /// for example CPP_CID and CPP_IFSC are both 1.
        /// </summary>
        [CLSCompliant(false)]
        public const uint CPP_NAD = 2;

        [CLSCompliant(false)]
        public const uint CPP_FRAME_TYPE_B_CLK = 4;
        [CLSCompliant(false)]
        public const uint CPP_FRAME_FDT = 5;

        [CLSCompliant(false)]
        public const uint CPP_PROTOCOL_ERROR_MANAGEMENT = 6;
        [CLSCompliant(false)]
        public const uint CPP_PROTOCOL_STOP_TIMEOUT = 7;
        [CLSCompliant(false)]
        public const uint CPP_MIFARE_TIMEOUT = 8;
        [CLSCompliant(false)]
        public const uint CPP_NB_RETRANSMISSION = 9;
        [CLSCompliant(false)]
        public const uint CPP_TX_PARITY = 10;
        [CLSCompliant(false)]
        public const uint CPP_RX_PARITY = 11;
        [CLSCompliant(false)]
        public const uint CPP_CREATE_PARITY_ERROR = 12;
        [CLSCompliant(false)]
        public const uint CPP_CURRENT_CID = 13;
        [CLSCompliant(false)]
        public const uint CPP_CURRENT_NAD = 14;
        [CLSCompliant(false)]
        public const uint CPP_TADT_PLUS_NTRFW = 15;


        [CLSCompliant(false)]
        public const uint CPP_DELAY_RF_SWITCHED_OFF = 16;

        [CLSCompliant(false)]
        public const uint CPP_CURRENT_BLOCK_NUMBER = 18;

        //PROTOCOL CL: Anti-dectetion leakage field --> Refer to spec for more details
        [CLSCompliant(false)]
        public const uint CPP_ANTI_EMD = 20;
        [CLSCompliant(false)]
        public const uint CPP_CONFIG_ANTI_EMD = 21;

        //PROTOCOL CL: Frame format
        [CLSCompliant(false)]
        public const uint CPP_FRAME_WITH_ERROR_CORRECTION = 29;

        //PROTOCOL CL: Felica settings 
        [CLSCompliant(false)]
        public const uint CPP_EGT_BEFORE_EOF = 31;
        [CLSCompliant(false)]
        public const uint CPP_FRAME_FELICA_OPTION = 32;
        [CLSCompliant(false)]
        public const uint CPP_PICC_MAX_SIZE = 34;

        //PROTOCOL SWP CL: Others
        [CLSCompliant(false)]
        public const uint CPP_POWER_ON_TRIGGER_IN = 36;
        [CLSCompliant(false)]
        public const uint CPP_ACTIVE_TARGET_MUTE_BEHAVIOR = 38;

        //PROTOCOL CL: others
        [CLSCompliant(false)]
        public const uint CPP_CHANGE_BIT_BOUNDARY = 40;
        [CLSCompliant(false)]
        public const uint CPP_FELICA_DUTY_CYCLE = 41;
        [CLSCompliant(false)]
        public const uint CPP_FELICA_BIT_CODING_REVERSE = 42;
        /// <summary>
        /// The contactless identifiers have gaps, such as 43..45; the unused numbers are not
        /// defined here.
        /// </summary>
        [CLSCompliant(false)]
        public const uint CPP_PLI_MANAGEMENT = 46;
        [CLSCompliant(false)]
        public const uint CPP_NB_DESELECT = 47;
        [CLSCompliant(false)]
        public const uint CPP_MODE_NO_EOF = 48;	// MODE_WITHOUT_EOF (is not 0 or another value for compatibility
        // with PC software for MP35
        [CLSCompliant(false)]
        public const uint CPP_REJECT_INVERTED_MODULATION = 52;

        #region Lc Le Vin Vout definitions

        /// <summary>
        /// High-bit flags are ORed into an Lc length value. Bit 31 means no Lc, bit 30 means
        /// extended Lc and bit 29 means do not send Lc, which leaves the lower bits for the length
        /// itself.
        /// </summary>
        [CLSCompliant(false)]
        public const uint NO_LC = 0x80000000;
        [CLSCompliant(false)]
        public const uint LC_EXTENDED = 0x40000000;
        [CLSCompliant(false)]
        public const uint NO_LC_SEND = 0x20000000;


        /// <summary>
        /// The Le flags use the same bit layout as the Lc flags, so each field is read only in its
        /// own Lc or Le context.
        /// </summary>
        [CLSCompliant(false)]
        public const uint NO_LE = 0x80000000;
        [CLSCompliant(false)]
        public const uint LE_EXTENDED = 0x40000000;
        [CLSCompliant(false)]
        public const uint NO_LE_SEND = 0x20000000;

        /// <summary>
        /// Bit 15 of a voltage value marks it as following VCC rather than being an absolute level.
        /// </summary>
        [CLSCompliant(false)]
        public const ushort VIN_VCC = 0x8000;
        [CLSCompliant(false)]
        public const ushort VOUT_VCC = 0x8000;

        #endregion

        #region Internal Device definitions

        /// <summary>
        /// Internal device setting identifiers. The INTERNAL_PROT_* values are the settings for
        /// INTERNAL_PROTOCOL and equal the EInternalProcotols flags one for one.
        /// </summary>
        [CLSCompliant(false)]
        public const uint INTERNAL_VCC = 0;
        [CLSCompliant(false)]
        public const uint INTERNAL_VOH = 1;
        [CLSCompliant(false)]
        public const uint INTERNAL_VOL = 2;
        [CLSCompliant(false)]
        public const uint INTERNAL_VIH = 3;
        [CLSCompliant(false)]
        public const uint INTERNAL_VIL = 4;
        [CLSCompliant(false)]
        public const uint INTERNAL_CLOCKMODE = 5;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROTOCOL = 6;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_NONE = 0;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_ISO = 1;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_USB = 2;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_MMC = 4;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_SWP = 8;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_USBIC = 16;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_ISOCL = 32;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_NFC = 64;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_VICINITY = 128;
        [CLSCompliant(false)]
        public const uint INTERNAL_PROT_QI = 256;
        [CLSCompliant(false)]
        public const uint INTERNAL_CLOCK_FREQUENCY = 7;
        [CLSCompliant(false)]
        public const uint INTERNAL_CLOCK_DC = 8;
        [CLSCompliant(false)]
        public const uint INTERNAL_PULLUP = 9;
        [CLSCompliant(false)]
        public const uint INTERNAL_VOH_PU = 10;
        [CLSCompliant(false)]
        public const uint INTERNAL_VPP = 11;
        [CLSCompliant(false)]
        public const uint INTERNAL_RISE_TIME = 12;
        [CLSCompliant(false)]
        public const uint INTERNAL_FALL_TIME = 13;
        [CLSCompliant(false)]
        public const uint INTERNAL_C6MODE = 14;
        [CLSCompliant(false)]
        public const uint INTERNAL_SPYMODE = 15;
        [CLSCompliant(false)]
        public const uint INTERNAL_MEASUREMODE = 16;
        [CLSCompliant(false)]
        public const uint INTERNAL_CLOCKSOURCE = 17;
        [CLSCompliant(false)]
        public const uint INTERNAL_IIH = 18;
        [CLSCompliant(false)]
        public const uint INTERNAL_IIL = 19;
        /// <summary>
        /// The SPI settings jump from 19 to 30.
        /// </summary>
        [CLSCompliant(false)]
        public const uint INTERNAL_SPI_CLOCK_POLARITY = 30;
        [CLSCompliant(false)]
        public const uint INTERNAL_SPI_CLOCK_PHASE = 31;

        #endregion

        #endregion

        #region METHODS

        /// <summary>
        /// Function that transforms a boolean to an uint32.
        /// </summary>
        /// <param name="value">True or false.</param>
        /// <returns>ON or OFF.</returns>
        internal static uint BoolToOnOff(this bool value)
        {
            // Produces only the two codes that OnOffToBool accepts, so converting back and forth
            // keeps the same value.
            if (value)
            {
                return ON;
            }
            else
            {
                return OFF;
            }
        }

        /// <summary>
        /// Function that transforms a uint32 to a boolean.
        /// </summary>
        /// <param name="value">On or off.</param>
        /// <returns>True or false.</returns>
        internal static bool OnOffToBool(this uint value)
        {
            // Strict conversion: any value other than 1 or 0 throws instead of being read as true.
            if (value == ON)
            {
                return true;
            }
            if (value == OFF)
            {
                return false;
            }
            throw new CMPException(EErrorCode.StdReturnValue, "ComDefine", "OnOffToBool");
        }
        #endregion


    }
}
