/*
 * Enumerations for the sequencer: pin states with fixed codes, an ordered list of sequence
 * actions, a list of action categories, and eight user events. Only EUserEvent has the
 * EnumTypeConverter and display names, so it is the only one here that shows readable text such as
 * "User event 3". ESeqAction and ESeqCategory get implicit values from member order, so each
 * number depends on where the member sits.
 */
using System;
using System.ComponentModel;
using MPModel.Tools.Enums;
using Converter = DALDETIA.Protocol.UnitConverter;

namespace DALDETIA.Protocol.Sequencer
{
    #region Enumeration
    /// <summary>
    ///     Describe state of pin.
    /// </summary>
    public enum EPinState : int
    {
        /// <summary>
        /// The values are explicit and run from 0x00 to 0x09, so each pin state keeps a fixed
        /// number.
        /// </summary>
        On = 0x00,
        High = 0x01,
        Off = 0x02,
        HighImpedance = 0x03,
        ClockApplied = 0x04,
        ClockStopHigh = 0x05,
        ClockStopLow = 0x06,
        ClockResume = 0x07,
        PullUp = 0x08,
        /// <summary>
        /// Low takes 0x09 instead of sitting next to High at 0x01, so a state's code cannot be
        /// worked out from its opposite's code.
        /// </summary>
        Low = 0x09,
    }

    /// <summary>
    /// Values are implicit, counting up from Vcc = 0. Inserting or removing a member shifts every
    /// later value, so new actions belong at the end wherever stored or exchanged numbers must stay
    /// the same.
    /// </summary>
    public enum ESeqAction : int
    {
        Vcc,
        Frequency,
        DutyCycle,
        PullUpIO,
        BitSampling,
        EtuWidth,
        VilVih,
        VolVoh,
        ClockSource,
        ClockStop,
        Edge,
        Load,
        ParitySet,
        ParityOut,
        ParityIn,
        GuardTime,
        ReturnGuardTime,
        Contact,
        ExchangeSend,
        ExchangeReceive,
        ActivationCold,
        ActivationWarm,
        ActivationIso,
        Deactivation,
        GlitchVcc,
        GlitchClock,
        GlitchI2c,
        PerturbI2cNack,
        PerturbParityInOut,
        WaitTime,
        WaitEvent,
        UserEvent,
        MeasureBurst,
        AuxiliarySignal,
        SwpRawFrame,
        SwpBaudRate,
        SwpModulation,
        SwpThreshold,
        SwpSend,
        SwpReceive,
        I2cSend,
        I2cReceive,
        SwpReset,
        SignalMdr,
        SignalTtl1,
        SignalTtl2,
        SignalTtl3,
        SignalTrigout,
        SwpActivate,
        SwpDeactivate,
        I2cActivate,
        I2cDeactivate,
        RisingFallingEdge,
        SelectPiccTypeCl,
        RfFieldCl,
        RfFieldResetCl,
        FrameWaitingTimeCl,
        FrameDelayTimeCl,
        ExchangeCl,
        ChangeDataRateCl,
        UserEventCl,
        TriggerOutCl,
        ParityErrorCl,
        DelayCl,
        PauseACl,
        PauseVicinityCl,
        FramingBCl,
        SelectCardType,
        ChangeVicinityCommunication,
        AutomaticSwtx,
        PollingMode,
        EofVicinity,
        Anticollision,
        ActivationTypeB,
        ReqbHltb,
        ModeNoEof,
        RfFieldClCommand,
        StartRfMeasureCl,
        SelectVoltmeterRange,
        /// <summary>
        /// Last of 80 members, so its value is 79.
        /// </summary>
        SwpSendCrc
    }

    /// <summary>
    /// Also implicit, from Parameter = 0 to SelectVoltmeterRange = 33. Names shared with ESeqAction
    /// do not share values: RfFieldCl is 10 here but 54 in ESeqAction, so a numeric cast between
    /// the two does not keep the name.
    /// </summary>
    public enum ESeqCategory : int
    {
        Parameter,
        Perturbations,
        Activation,
        UserEvent,
        Measurement,
        Wait,
        PinState,
        DataExchange,
        Signal,
        SelectPiccType,
        RfFieldCl,
        FrameWaitingTimeCl,
        FrameDelayTimeCl,
        ExchangeCl,
        ChangeDataRateCl,
        UserEventCl,
        TriggerOutCl,
        ParityErrorCl,
        DelayCl,
        PauseACl,
        PauseVicinityCl,
        FramingBCl,
        SelectCardTypeCl,
        ChangeVicinityCommunication,
        AutomaticSwtx,
        PollingMode,
        EofVicinity,
        Anticollision,
        ActivationTypeB,
        ReqbHltb,
        ModeNoEof,
        RfFieldClCommand,
        StartRfMeasureCl,
        SelectVoltmeterRange
    }

    /// <summary>
    /// Eight events with explicit values 0x00 to 0x07, each matching its suffix; the text shown
    /// comes from EnumDisplayName through the type converter.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EUserEvent : int
    {
        [EnumDisplayName("User event 0")]
        User_Event_0 = 0x00,
        [EnumDisplayName("User event 1")]
        User_Event_1 = 0x01,
        [EnumDisplayName("User event 2")]
        User_Event_2 = 0x02,
        [EnumDisplayName("User event 3")]
        User_Event_3 = 0x03,
        [EnumDisplayName("User event 4")]
        User_Event_4 = 0x04,
        [EnumDisplayName("User event 5")]
        User_Event_5 = 0x05,
        [EnumDisplayName("User event 6")]
        User_Event_6 = 0x06,
        [EnumDisplayName("User event 7")]
        User_Event_7 = 0x07,
    }
    #endregion
}
