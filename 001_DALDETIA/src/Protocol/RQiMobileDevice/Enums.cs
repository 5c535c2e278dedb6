using System;
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiMobileDevice
{
    /// <summary>
    ///     Modulator Type
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EModulatorType : uint
    {
        /// <summary>
        /// Equivalent of MODULATOR_TYPE_RESISTIVE
        /// </summary>
        [EnumDisplayName("Resistive")]
        Resistive = 0,
        /// <summary>
        /// Equivalent of MODULATOR_TYPE_CAPACITIVE
        /// </summary>
        [EnumDisplayName("Capacitive")]
        Capacitive = 1,
    };

    /// <summary>
    /// The values count up from 0x00 to 0x0C rather than using one bit each, so despite the Flags
    /// attribute they are single codes, not combinable bits. ChargeComplete | InternalFault yields
    /// OverTemperature.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiEndPowerTransferValue : byte
    {
        /// <summary>
        /// Zero is a code in its own right here, so a value of 0 must not be read as "no flags
        /// set".
        /// </summary>
        [EnumDisplayName("Unknown")]
        Unknown = 0x00,
        [EnumDisplayName("Charge Complete")]
        ChargeComplete = 0x01,
        [EnumDisplayName("Internal Fault")]
        InternalFault = 0x02,
        [EnumDisplayName("Over Temperature")]
        OverTemperature = 0x03,
        [EnumDisplayName("Over Voltage")]
        OverVoltage = 0x04,
        [EnumDisplayName("Over Current")]
        OverCurrent = 0x05,
        [EnumDisplayName("Battery Failure")]
        BatteryFailure = 0x06,
        [EnumDisplayName("Reconfigure")]
        Reconfigure = 0x07,
        [EnumDisplayName("No Response")]
        NoResponse = 0x08,
        [EnumDisplayName("Renegotiate")]
        Renegotiate = 0x09,
        [EnumDisplayName("Incompatible Power")]
        IncompatiblePower = 0x0A,
        /// <summary>
        /// The hexadecimal prefix is written with an upper-case X; C# accepts both cases, so the
        /// value is still 0x0B.
        /// </summary>
        [EnumDisplayName("FOD Measurement during Receiver Off mode")]
        FODMeasurement = 0X0B,
        /// <summary>
        /// Reserved is the highest value defined. A byte above 0x0C can still be cast to this type,
        /// and it then matches no named member.
        /// </summary>
        [EnumDisplayName("Reserved")]
        Reserved = 0x0C
    };

    /// <summary>
    /// This selects the reaction used by ReceivedPowerErrorAction. Ept and ReceivedPower take their
    /// values implicitly as 1 and 2, so inserting a member before them would renumber them.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiErrorAction : uint
    {
        /// <summary>
        ///     Nothing
        /// </summary>
        [EnumDisplayName("Do Nothing")]
        Ignore = 0,
        /// <summary>
        ///     End Power Transfer packet
        /// </summary>
        [EnumDisplayName("Send End Power Transfer packet")]
        Ept,
        /// <summary>
        ///     Received Power packet
        /// </summary>
        [EnumDisplayName("Send Received Power packet")]
        ReceivedPower,
    };

    /// <summary>
    ///     Enumeration of QI modulation circuits.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiModulationCircuits : uint
    {
        /// <summary>
        ///     None
        /// </summary>
        [EnumDisplayName("None")]
        None = 0x000,
        /// <summary>
        ///     SW1
        /// </summary>
        [EnumDisplayName("SW1 (94nF - 330Ω)")]
        SW1 = 0x000001,
        /// <summary>
        ///     SW2
        /// </summary>
        [EnumDisplayName("SW2 (47nF - 220Ω)")]
        SW2 = 0x000002,
        /// <summary>
        ///     SW3
        /// </summary>
        [EnumDisplayName("SW3 (22nF - 100Ω)")]
        SW3 = 0x000004,
        /// <summary>
        ///     SW4
        /// </summary>
        [EnumDisplayName("SW4 (10nF - 68Ω)")]
        SW4 = 0x000008,
        /// <summary>
        ///     SW5
        /// </summary>
        [EnumDisplayName("SW5 (4.7nF - 47Ω)")]
        SW5 = 0x000010,
        /// <summary>
        ///     SW6
        /// </summary>
        [EnumDisplayName("SW6 (2.2nF - 33Ω)")]
        SW6 = 0x000020,
        /// <summary>
        ///     SW7 (TPR#6)
        /// </summary>
        [EnumDisplayName("SW7 (1nF - 22Ω)")]
        SW7 = 0x000040,
        /// <summary>
        ///     SW8 (TPR#7)
        /// </summary>
        [EnumDisplayName("SW8 (0.47nF - 10Ω)")]
        SW8 = 0x000080,
        /// <summary>
        ///     SW9
        /// </summary>
        [EnumDisplayName("SW9")]
        SW9 = 0x000100,
        /// <summary>
        ///     SW10
        /// </summary>
        [EnumDisplayName("SW10")]
        SW10 = 0x000200,
        /// <summary>
        ///     SW11
        /// </summary>
        [EnumDisplayName("SW11")]
        SW11 = 0x000400,
        /// <summary>
        ///     SW12
        /// </summary>
        [EnumDisplayName("SW12")]
        SW12 = 0x000800,
        /// <summary>
        ///     SW13
        /// </summary>
        [EnumDisplayName("SW13")]
        SW13 = 0x001000,
        /// <summary>
        ///     SW14
        /// </summary>
        [EnumDisplayName("SW14")]
        SW14 = 0x002000,
        /// <summary>
        ///     SW15 (TPR#1F)
        /// </summary>
        [EnumDisplayName("SW15")]
        SW15 = 0x004000,
        /// <summary>
        ///     SW16
        /// </summary>
        [EnumDisplayName("SW16")]
        SW16 = 0x008000,
        /// <summary>
        ///     SW17 (TPR#1E)
        /// </summary>
        [EnumDisplayName("SW17 (82.2Ω)")]
        SW17 = 0x010000,
        /// <summary>
        ///     RCM
        /// </summary>
        [EnumDisplayName("RCM (60Ω)")]
        RCM = 0x020000
    };

    /// <summary>
    ///     Enumeration of phases of a Qi transaction.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiPowerTransferPhase : byte
    {
        /// <summary>
        ///     To enter Selection phase
        /// </summary>
        [EnumDisplayName("Selection")]
        Selection = 0x00,
        /// <summary>
        ///     To enter Ping phase
        /// </summary>
        [EnumDisplayName("Ping")]
        Ping = 0x01,
        /// <summary>
        ///     To enter Identification and Configuration phase
        /// </summary>
        [EnumDisplayName("Identification and Configuration")]
        IdentCfg = 0x02,
        /// <summary>
        ///     To enter Negotiation phase
        /// </summary>
        [EnumDisplayName("Negotiation")]
        Negotiation = 0x03,
        /// <summary>
        ///     To enter Power Transfer phase
        /// </summary>
        [EnumDisplayName("Power Transfer")]
        PowerTransfer = 0x04,
        /// <summary>
        ///     To enter Calibration phase
        /// </summary>
        [EnumDisplayName("Calibration")]
        Calibration = 0x05
    };

    /// <summary>
    /// Enumeration of Qi reply types.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiReplyTypes
    {
        /// <summary>
        ///   Any answer( or lack of)
        /// </summary>
        [EnumDisplayName("Any Reply")]
        Any = 0,
        /// <summary>
        ///   No reply
        /// </summary>
        [EnumDisplayName("No Reply")]
        None,
        /// <summary>
        /// The values from here on are implicit, counting up from Any = 0, so their order is part
        /// of the stored and transmitted value. New members belong at the end.
        /// </summary>
        [EnumDisplayName("Acknowledge")]
        Ack,
        [EnumDisplayName("Not Acknowledge")]
        Nak,
        /// <summary>
        ///   Non-Defined  
        /// </summary>
        [EnumDisplayName("Non-Defined")]
        Nd,
        /// <summary>
        /// The members after this one combine a packet kind with alternatives, for example AckNak
        /// accepts either an ACK or a NAK. They are separate codes, not combinations of the earlier
        /// ones.
        /// </summary>
        [EnumDisplayName("Type 2 Message")]
        Type2,
        [EnumDisplayName("ACK or NAK")]
        AckNak,
        [EnumDisplayName("Type 2 Ident. Message")]
        Type2Ident,
        [EnumDisplayName("Type 2 Capab. Message")]
        Type2Capab,
        [EnumDisplayName("Type 2 NA Message")]
        Type2Na,
        [EnumDisplayName("ACK or ND")]
        AckNd,
        [EnumDisplayName("NAK or ND")]
        NakNd,
        /// <summary>
        /// WPID refers to the value set through Wpid on IRQiMobileDevice.
        /// </summary>
        [EnumDisplayName("ACK, ND or WPID")]
        AckNdWpid,
        [EnumDisplayName("NAK, ND or WPID")]
        NakNdWpid
    };

    /// <summary>
    /// Each switch has a single bit, up to 0x200, but the type is not marked Flags. A combination
    /// of switches therefore formats as a number, and the type converter may not show a display
    /// name for it.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiResonantCircuits : uint
    {
        /// <summary>
        /// Equivalent of SWITCH_a
        /// </summary>
        [EnumDisplayName("SWa (Cs=137nF - Cd=1.6nF)")]
        SWa = 0x01,
        /// <summary>
        /// Equivalent of SWITCH_b
        /// </summary>
        [EnumDisplayName("SWb (Cs=81.3nF - Cd=1nF)")]
        SWb = 0x02,
        /// <summary>
        /// Equivalent of SWITCH_c
        /// </summary>
        [EnumDisplayName("SWc (Cs=55.9nF - Cd=0.82nF)")]
        SWc = 0x04,
        /// <summary>
        /// Equivalent of SWITCH_d
        /// </summary>
        [EnumDisplayName("SWd (Cs=11.6nF - Cd=0.12nF)")]
        SWd = 0x08,
        /// <summary>
        /// Equivalent of SWITCH_e
        /// </summary>
        [EnumDisplayName("SWe (Cs=158nF - Cd=2.2nF)")]
        SWe = 0x10,
        /// <summary>
        /// Equivalent of SWITCH_f
        /// </summary>
        [EnumDisplayName("SWf (no resonant circuit)")]
        SWf = 0x20,
        /// <summary>
        /// Equivalent of SWITCH_CMR1
        /// </summary>
        [EnumDisplayName("CMR1 (Cs=113nF - Cd=1.3nF)")]
        CMR1 = 0x40,
        /// <summary>
        /// Equivalent of SWITCH_CMR2
        /// </summary>
        [EnumDisplayName("CMR2 (Cs=133.3nF - Cd=1.6nF)")]
        CMR2 = 0x80,
        /// <summary>
        /// Equivalent of SWITCH_CMR3
        /// </summary>
        [EnumDisplayName("CMR3 (Cs=56nF - Cd=0.82nF)")]
        CMR3 = 0x100,
        /// <summary>
        /// Equivalent of SWITCH_CMR4
        /// </summary>
        [EnumDisplayName("CMR4 (Cs=161nF - Cd=2.2nF)")]
        CMR4 = 0x200,
    };

    /// <summary>
    /// The values are not in declaration order and have gaps: TPR1F is 0x0E, TPR7 is 0x0F,
    /// TPRThermal15W is 0x12, and 0x06, 0x10 and 0x11 are unused. Each member's number is its
    /// identifier, so never renumber by position.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiTPR : uint
    {
        /// <summary>
        ///     IDENT_TPR_TPR_1A
        /// </summary>
        [EnumDisplayName("TPR#1A")]
        TPR1A = 0x00,
        /// <summary>
        ///     IDENT_TPR_TPR_1B
        /// </summary>
        [EnumDisplayName("TPR#1B")]
        TPR1B = 0x01,
        /// <summary>
        ///     IDENT_TPR_TPR_1C
        /// </summary>
        [EnumDisplayName("TPR#1C")]
        TPR1C = 0x02,
        /// <summary>
        ///     IDENT_TPR_TPR_1D
        /// </summary>
        [EnumDisplayName("TPR#1D")]
        TPR1D = 0x03,
        /// <summary>
        ///     TPR_1E
        /// </summary>
        [EnumDisplayName("TPR#1E")]
        TPR1E = 0x04,
        /// <summary>
        ///     TPR_1F
        /// </summary>
        [EnumDisplayName("TPR#1F")]
        TPR1F = 0x0E,
        /// <summary>
        ///     IDENT_TPR_TPR_3
        /// </summary>
        [EnumDisplayName("TPR#3")]
        TPR3 = 0x05,
        /// <summary>
        ///     IDENT_TPR_TPR_5
        /// </summary>
        [EnumDisplayName("TPR#5")]
        TPR5 = 0x07,
        /// <summary>
        ///     IDENT_TPR_TPR_6
        /// </summary>
        [EnumDisplayName("TPR#6")]
        TPR6 = 0x08,
        /// <summary>
        ///     IDENT_TPR_TPR_7
        /// </summary>
        [EnumDisplayName("TPR#7")]
        TPR7 = 0x0F,
        /// <summary>
        ///     IDENT_TPR_TPR_THERMAL
        /// </summary>
        [EnumDisplayName("TPR-THERMAL-5W")]
        TPRThermal = 0x0D,
        /// <summary>
        ///     TPR_MP1A
        /// </summary>
        [EnumDisplayName("TPR#MP1A")]
        TPRMP1A = 0x09,
        /// <summary>
        ///     TPR_MP1B
        /// </summary>
        [EnumDisplayName("TPR#MP1B")]
        TPRMP1B = 0x0A,
        /// <summary>
        ///     TPR_MP1C
        /// </summary>
        [EnumDisplayName("TPR#MP1C")]
        TPRMP1C = 0x0B,
        /// <summary>
        ///     TPR_MP3
        /// </summary>
        [EnumDisplayName("TPR#MP3")]
        TPRMP3 = 0x0C,
        /// <summary>
        ///     Thermal 15 Watts
        /// </summary>
        [EnumDisplayName("TPR-THERMAL-15W")]
        TPRThermal15W = 0x12,
    };

    /// <summary>
    /// Enumeration of the QI test points with available output 1.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiTestPointsOut1 : uint
    {
        /// <summary>
        /// No test point
        /// </summary>
        [EnumDisplayName("No Test Point")]
        None = 0x00,
        /// <summary>
        /// Rectifier input positive pin.
        /// </summary>
        [EnumDisplayName("Rectifier Input AC+ (TP2)")]
        Tp2 = 0x02,
        /// <summary>
        /// Rectified voltage
        /// </summary>
        [EnumDisplayName("Rectified Voltage Vr (TP3)")]
        Tp3 = 0x03,
        /// <summary>
        /// Rectified current
        /// </summary>
        [EnumDisplayName("Rectified Current Ir (TP4)")]
        Tp4 = 0x04,
    }

    /// <summary>
    /// Enumeration of the QI test points with available output 2.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiTestPointsOut2 : uint
    {
        /// <summary>
        /// No test point
        /// </summary>
        [EnumDisplayName("No Test Point")]
        None = 0x00,
        /// <summary>
        /// Rectifier input negative pin.
        /// </summary>
        [EnumDisplayName("Rectifier Input AC- (TP1)")]
        Tp5 = 0x05,
        /// <summary>
        /// Rectified voltage
        /// </summary>
        [EnumDisplayName("Rectified Voltage Vr (TP3)")]
        Tp3 = 0x03,
        /// <summary>
        /// Rectified current
        /// </summary>
        [EnumDisplayName("Rectified Current Ir (TP4)")]
        Tp4 = 0x04,
        /// <summary>
        /// FSK demodulator input
        /// </summary>
        [EnumDisplayName("FSK Demodulator Input (Aux1)")]
        Tp6 = 0x06,
    }

    /// <summary>
    /// This picks which of the two outputs, EQiTestPointsOut1 or EQiTestPointsOut2, a test point is
    /// routed to. TpOut2 is implicitly 1.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiTestPointsOutput : uint
    {
        [EnumDisplayName("Out 1")]
        TpOut1 = 0,
        [EnumDisplayName("Out 2")]
        TpOut2
    }

    /// <summary>
    /// This is the index passed to IRQiMobileDevice.SetTiming. Every member after Wake is numbered
    /// implicitly, so adding or reordering members changes which timing a stored index selects.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EQiTimings : int
    {
        [EnumDisplayName("Wake")]
        Wake = 0,
        [EnumDisplayName("Delay")]
        Delay,
        [EnumDisplayName("Silent")]
        Silent,
        [EnumDisplayName("Control")]
        Control,
        [EnumDisplayName("Next")]
        Next,
        [EnumDisplayName("Interval")]
        Interval,
        /// <summary>
        /// There are four Received variants, one for each phase or mode, and each is set
        /// separately.
        /// </summary>
        [EnumDisplayName("Received (during BPP Power Transfer)")]
        Received,
        [EnumDisplayName("Response")]
        Response,
        [EnumDisplayName("NextNego")]
        NextNego,
        [EnumDisplayName("Received (during EPP Power Transfer)")]
        ReceivedMp,
        [EnumDisplayName("Received (during Light Load FOD Calibration)")]
        ReceivedCalibLight,
        [EnumDisplayName("Received (during Connected Load FOD Calibration)")]
        ReceivedCalibLoad,
    }
}
