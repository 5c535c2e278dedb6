/*
 * Names the contactless simulator actions and their categories. It also declares what an action
 * object provides: a command string, a change notification, and copying from another action.
 */
using System;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;

namespace DALDETIA.Protocol.Simulator
{
    #region Enums

    /// <summary>
    /// No member has an explicit value, so each is numbered by position from ExchangeCl = 0.
    /// Inserting or reordering a member renumbers every member after it.
    /// </summary>
    public enum ESimAction
    {
        ExchangeCl,
        ChangeDataRateCl,
        ChangeDataRateVicinityCl,
        TriggerOutCl,
        UserEventCl,
        FrameDelayTimeCl,
        ParityErrorCl,
        TrfCl,
        EofDurationCl,
        ExtraGuardTimeCl,
        SOFHighCl,
        SOFLowCl,
        TR1Cl,
        TR0Cl,
        SequenceErrorCl,
        CompleteAnticollisionTypeACl,
        VicinityWaitEofCl,
        SetPCDMask,
        HcrInitCl,
        HcrClfExchangeCl,
        FeliCaBitCoding,
        FeliCaDutyCycle,
        ExtraGuardTimeEofCl,
        ExchangeClTypeA106SendBits,
        StartRfMeasureCl,
        SelectVoltmeterRange,
        DoNegativeModulation,
    }

    /// <summary>
    /// ESimCategory repeats ESimAction's names but lacks FeliCaBitCoding and FeliCaDutyCycle, so
    /// from ExtraGuardTimeEofCl onward the two enums' values differ by two. For example,
    /// ExtraGuardTimeEofCl is 22 in ESimAction and 20 in ESimCategory, so casting one enum to the
    /// other by value lands on the wrong member from that point on.
    /// </summary>
    public enum ESimCategory
    {
        ExchangeCl,
        ChangeDataRateCl,
        ChangeDataRateVicinityCl,
        TriggerOutCl,
        UserEventCl,
        FrameDelayTimeCl,
        ParityErrorCl,
        TrfCl,
        EofDurationCl,
        ExtraGuardTimeCl,
        SOFHighCl,
        SOFLowCl,
        TR1Cl,
        TR0Cl,
        SequenceErrorCl,
        CompleteAnticollisionTypeACl,
        VicinityWaitEofCl,
        SetPCDMask,
        HcrInitCl,
        HcrClfExchangeCl,
        ExtraGuardTimeEofCl,
        ExchangeClTypeA106SendBits,
        StartRfMeasureCl,
        SelectVoltmeterRange,
        DoNegativeModulation,
    }

    #endregion

    #region Simulator action

    public interface ISimulatorAction
    {
        string Command { get; }

        /// <summary>
        /// The handler is plain EventHandler, so subscribers learn only that a change happened, not
        /// which property changed.
        /// </summary>
        event EventHandler PropertyChanged;

        void Copy(ISimulatorAction source);
    }

    #endregion
}
