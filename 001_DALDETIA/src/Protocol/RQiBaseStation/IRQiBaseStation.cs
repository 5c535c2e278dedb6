/*
 * Extends IRQi to control a Qi base station. It has open (optionally forcing an update), close,
 * offset compensation, and start and stop. Properties cover TPT choice, operating frequency, duty
 * cycle, bridge and phase ratio, power limits, accepted versions, identification fields,
 * negotiation bounds, FOD calibration and PID limits. Scenario, exit-phase and custom reply calls
 * sit beside these settings. GetOperatingPoint reports the live drive values.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.Protocol.RQiCommon;
using DALDETIA.Protocol.RQiMobileDevice;

namespace DALDETIA.Protocol.RQiBaseStation
{
    //! Interface IRQiBaseStation
    public interface IRQiBaseStation : IRQi
    {
        #region Interface
        void Open();

        void Open(bool forceUpdate);

        void Close();

        void OffsetCompensation();

        void Start();

        void Stop();

        /// <summary>
        /// TPT takes an EQiTPT entry while TPTIdx is a separate uint; the interface does not tie
        /// the two together.
        /// </summary>
        EQiTPT TPT { get; set; }

        uint TPTIdx { get; set; }

        /// <summary>
        /// A ushort rather than EQiTestPoints, so any 16-bit value can be assigned.
        /// </summary>
        ushort TestPoints { get; set; }

        EQiIdemodulatorType IdemodulatorType { get; set; }

        uint OperatingFrequency { get; set; }

        uint DutyCycle { get; set; }

        bool FullBridge { get; set; }

        uint PhaseRatio { get; set; }

        EQiModFrequencyTarget FrequencyModulationTarget { get; set; }

        bool MediumPower { get; set; }

        uint DetectionThreshold { get; set; }

        void SetTiming(EQiTimings timing, uint value);

        void SelectQFactorSwitch(bool onOff);

        byte GetDeviceSignalStrength();

        /// <summary>
        /// Set and Get take an EQiTPT, but StoreTptInductance takes an EQiCalAntenna, so the three
        /// calls do not share one key type.
        /// </summary>
        void SetTptInductance(EQiTPT tpt, uint lp);

        void StoreTptInductance(EQiCalAntenna ant, uint lp);

        void GetTptInductance(EQiTPT tpt, out uint lp);

        uint MaxTransmittedPower { get; set; }

        uint OverMaxTransmittedPower { get; set; }

        uint OverMaxTransmittedPowerPercent { get; set; }

        uint FodLightCalibrationMaxPowerReported { get; set; }

        uint MaxPowerLoss { get; set; }

        uint FodLightCalibrationMaxPowerLoss { get; set; }

        uint FodLoadCalibrationMaxPowerReported { get; set; }

        uint MaxOverContractPower { get; set; }

        ushort ForceReceivedPowerWindow { get; set; }

        byte MaximumAcceptedVersion { get; set; }

        byte MinimumAcceptedVersion { get; set; }

        ushort MaximumConfigPower { get; set; }

        byte MaximumControlHoldOff { get; set; }

        byte MinimumControlHoldOff { get; set; }

        byte IdentMinorVersion { get; set; }

        byte IdentMajorVersion { get; set; }

        ushort IdentManufacturer { get; set; }

        ushort GuaranteedPower { get; set; }

        ushort PotentialPower { get; set; }

        byte ConstantFrequency { get; set; }

        /// <summary>
        /// Negotiation bounds come as Max and Min pairs; the interface declares no check between
        /// the two values of a pair.
        /// </summary>
        uint NegoGuaranteedPowerMax { get; set; }

        uint NegoGuaranteedPowerMin { get; set; }

        uint NegoMaximumPowerMax { get; set; }

        uint NegoMaximumPowerMin { get; set; }

        ushort NegoFskMax { get; set; }

        ushort NegoFskMin { get; set; }

        byte NegoRpHeaderMax { get; set; }

        byte NegoRpHeaderMin { get; set; }

        byte NegoForceExpectedCountField { get; set; }

        /// <summary>
        /// Takes the general scenario parameters as a single ulong.
        /// </summary>
        void SetScenarioGeneralParameters(ulong parameters);

        uint EndScenario { get; set; }

        /// <summary>
        /// SuccessChargingTime and InverterVoltage are write-only, so their values cannot be read
        /// back here.
        /// </summary>
        uint SuccessChargingTime { set; }

        /// <summary>
        /// Takes a delay and the EQiPowerTransferPhase to exit after; DisableExitPhase takes no
        /// arguments.
        /// </summary>
        void ExitAfterPhase(uint delay, EQiPowerTransferPhase exitPhase);

        void DisableExitPhase();

        EQiFodCalibrationMethod FodCalibrationMethod { get; set; }

        uint FodCalibrationTimeout { get; set; }

        byte FodCalibrationControlErrorMax { get; set; }

        byte FodCalibrationNakRp { get; set; }

        uint FodQThresholdFact { get; set; }

        byte FodQThresholdErr { get; set; }

        /// <summary>
        /// PID limits come as Max and Min pairs for frequency, duty cycle, phase ratio and voltage,
        /// plus the single value PidPhaseRatioFreq.
        /// </summary>
        uint PidFrequencyMax { get; set; }

        uint PidFrequencyMin { get; set; }

        uint PidDutycycleMax { get; set; }

        uint PidDutycycleMin { get; set; }

        uint PidPhaseRatioMax { get; set; }

        uint PidPhaseRatioMin { get; set; }

        uint PidPhaseRatioFreq { get; set; }

        uint PidVoltageMax { get; set; }

        uint PidVoltageMin { get; set; }

        /// <summary>
        /// Type 1 replies are set as three bytes named ack, nack and nd. Type 2 replies are set as
        /// a request/answer string pair, or replaced by an EQiType2ReplacementReply.
        /// </summary>
        void SetCustomReplyType1(byte ack, byte nack, byte nd);

        void SetCustomReplyType2(string request, string answer);

        void ReplaceReplyType2(string request, EQiType2ReplacementReply replacementReply);

        /// <summary>
        /// Read-only int with no matching setter on this interface.
        /// </summary>
        int Ppt { get; }

        ushort InverterVoltage { set; }

        /// <summary>
        /// All five results come through out parameters; bridge is a byte and the rest are doubles.
        /// </summary>
        void GetOperatingPoint(out byte bridge, out double inverterVoltage, out double frequency, out double dutyCycle, out double phaseRatio);
        #endregion

    }
}
