using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.Protocol.RQiCommon;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol.RQiMobileDevice
{
    #region Interfaces 

    #region Interface of Qi

    /// <summary>
    /// Extends IRQi with receiver emulation. Measurements are whole milliamperes, millivolts and
    /// milliwatts, and capacitances are in nanofarads.
    /// </summary>
    public interface IRQiMobileDevice : IRQi
    {
        #region Methodes
        /// <summary>
        ///     Open communication
        /// </summary>
        void Open();

        /// <summary>
        ///     Open R-Qi communication
        /// </summary>
        /// <param name="forceUpdate">Force update frequency and resonance switch</param>
        void Open( bool forceUpdate );

        /// <summary>
        ///     Close the device
        /// </summary>
        void Close();

        /// <summary>
        ///     Realigns current, voltage, power, temperature and field measurements
        /// </summary>
        void OffsetCompensation();

        /// <summary>
        ///     Starts generation of WPT EMF field
        /// </summary>
        void Start();

        /// <summary>
        ///     Stops generation of WPT EMF field
        /// </summary>
        void Stop();
        #endregion

        #region Access to Measurements
        /// <summary>
        /// Lectures of rectified current given by charge in mA
        /// </summary>
        int Ir { get; }

        /// <summary>
        /// Lectures of rectified voltage given by charge in mV
        /// </summary>
        int Vr { get; }

        /// <summary>
        /// Lectures of received power given by charge in mW.
        /// </summary>
        int Ppr { get; }

        /// <summary>
        /// Lectures of PCB temperature in celsius.
        /// </summary>
        double AmbientTemperature { get; }

        /// <summary>
        /// This threshold (in % from 0 to 100) is only applicable to capacitive modulation currently uses for the EPP analog ping
        /// </summary>
        int FieldThreshold { get; set; }

        /// <summary>
        /// Target rectified voltage (low limit) in mV, use for Summit server
        /// </summary>
        int VrTarget { get; set; }

        /// <summary>
        /// Target rectified current (low limit) in mA, use for Summit server
        /// </summary>
        int IrTarget { get; set; }

        /// <summary>
        /// Upper limit for rectified voltage in mV, use for Summit server
        /// </summary>
        int VrMax { get; set; }

        #endregion

        #region General settings

        /// <summary>
        /// Circuit series capacitance in nF used in LC network calculation
        /// </summary>
        float Cs { get; set; }

        /// <summary>
        /// Circuit parallel capacitance in nF used in LC network calculation. This item can be ignored by LP transmitters.
        /// </summary>
        float Cd { get; set; }

        /// <summary>
        /// You can set the bits 10 to 6 to actively enable test points 1 to 5 (e.g. 0x7C0), used in Summit
        /// </summary>
        ushort TestPoints { get; set; }

        /// <summary>
        /// Modulation Type (resistive or capacitive), use for Summit server and tdaSpec.dll
        /// </summary>
        EModulatorType Modulation { get; set; }

        /// <summary>
        /// TPR (depends on the type of modulation)
        /// </summary>
        EQiTPR TPR { get; set; }

        /// <summary>
        /// Index of the custom TPR for the SPX-5599
        /// </summary>
        uint TPRIdx { get; set; }

        /// <summary>
        /// Selects a resonance switch for PRU.
        /// </summary>        
        void SelectCustomTpr( bool supportFod );

        /// <summary>
        /// Turn ON or OFF retro-current and quality factor demodulator process in capacitive transmitter (LP, MP and EPP)
        /// </summary>
        uint CapacitiveRetroModulation { get; set; }

        /// <summary>
        /// Quality factor, result = quality factor in % * 256 / 100
        /// </summary>
        byte QReport { get; set; }

        /// <summary>
        /// Offset in % quality factor to be added to the theoretical quality factor.
        /// </summary>
        int QReportOffsetPercent { get; set; }

        /// <summary>
        /// Maximal tolerated change in Received Power (see RPP specification), use for Summit.
        /// </summary>
        uint ReceivedPowerMaxDelta { get; set; }

        /// <summary>
        /// Maximum number of times the difference is true
        /// </summary>
        byte ReceivedPowerMaxErrors { get; set; }

        /// <summary>
        /// Measurement frequency in ms.
        /// </summary>
        uint ReceivedPowerMeasurementDelay { get; set; }

        /// <summary>
        /// Reaction when difference between reception and target load is too high.
        /// </summary>
        EQiErrorAction ReceivedPowerErrorAction { get; set; }

        /// <summary>
        /// Turn ON or OFF retro-current and quality factor demodulator process in resistive transmitter (LP, MP and EPP)
        /// </summary>
        uint ResistiveRetroModulation { get; set; }

        /// <summary>
        /// Full load resistance used for the ping.
        /// </summary>
        float Load { get; set; }

        /// <summary>
        /// Very light load resistance used for the ping.
        /// </summary>
        float LightLoad { get; set; }

        /// <summary>
        /// Medium Power
        /// </summary>
        bool MediumPower { get; set; }

        /// <summary>
        /// Use for Summit server
        /// </summary>
        byte PreambleSize { get; set; }

        /// <summary>
        /// Offset value added to the received power in mW
        /// </summary>
        int ReceivedPowerOffset { get; set; }

        /// <summary>
        /// Error percentage multiplication factor.
        /// </summary>
        int ErrorMulFactor { get; set; }

        /// <summary>
        /// Error offset.
        /// </summary>
        int ErrorOffset { get; set; }
        #endregion

        #region Timings
        /// <summary>
        /// Modify the specified timing
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="value"></param>
        void SetTiming( EQiTimings timing, uint value );
        #endregion

        #region Misc
        /// <summary>
        /// Sensitivity of the FSK detector
        /// </summary>
        uint FskSensitivity { get; set; }

        /// <summary>
        /// Duration in ms of the analog ping; Use for Summit, if you change it, re-call MpRqiPing or MpRqiOpen
        /// </summary>
        ushort MaxAnalogPingDuration { get; set; }

        /// <summary>
        /// Use for Summit server
        /// </summary>
        EQiModulationCircuits ModulationCircuit { get; set; }

        /// <summary>
        /// Return the received signal strength indicator
        /// </summary>
        byte GetSignalStrength( int timeout );

        /// <summary>
        /// Return the received signal strength indicator in mV
        /// </summary>
        int GetSignalStrengthMv(int timeout);

        /// <summary>
        /// Workaround of PRU-5000 to change the inductance of a given TPR
        /// </summary>
        /// <param name="tpr"></param>
        /// <param name="ls"></param>
        /// <param name="lsPrime"></param>
        void SetTprInductance( EQiTPR tpr, uint ls, uint lsPrime );

        /// <summary>
        /// Store TPR inductance in target independent calibration file
        /// </summary>
        /// <param name="ant"></param>
        /// <param name="ls"></param>
        /// <param name="lsp"></param>
        void StoreTprInductance( EQiCalAntenna ant, uint ls, uint lsp );

        /// <summary>
        /// Return the current TPR inductance values
        /// </summary>
        /// <param name="tpr">TPR</param>
        /// <param name="ls">Inductance in µH</param>
        /// <param name="lsPrime">Inductance in µH</param>
        void GetTprInductance(EQiTPR tpr, out uint ls, out uint lsPrime);
        #endregion

        #region Packets
        /// <summary>
        /// Ident minor version
        /// </summary>
        byte IdentMinorVersion { get; set; }

        /// <summary>
        /// Ident major version
        /// </summary>
        byte IdentMajorVersion { get; set; }

        /// <summary>
        /// Ident manufacturer
        /// </summary>
        ushort IdentManufacturer { get; set; }

        /// <summary>
        /// Ident basic device
        /// </summary>
        uint IdentBasicDevice { get; set; }

        /// <summary>
        /// Ident extended device
        /// </summary>
        ulong IdentExtendedDevice { get; set; }

        /// <summary>
        /// Ident extended field
        /// </summary>
        bool IdentExtendedField { get; set; }

        /// <summary>
        /// WPT_ID
        /// </summary>
        ulong Wpid { get; set; }

        /// <summary>
        /// Count_field
        /// </summary>
        byte ConfigCountField { get; set; }

        /// <summary>
        /// Neg_field
        /// </summary>
        byte ConfigNegField { get; set; }

        /// <summary>
        /// Reserved_field
        /// </summary>
        ushort ConfigReservedField { get; set; }

        /// <summary>
        /// Prop_field
        /// </summary>
        byte ConfigPropField { get; set; }

        /// <summary>
        /// FSK_field
        /// </summary>
        ushort ConfigFsk { get; set; }

        /// <summary>
        /// Power_field
        /// </summary>
        ushort ConfigPower { get; set; }

        /// <summary>
        /// Received_power_window
        /// </summary>
        ushort ConfigReceivedPowerWindow { get; set; }

        /// <summary>
        /// Count_field
        /// </summary>
        int NegoCountField { get; set; }

        /// <summary>
        /// Desired_Max_Power
        /// </summary>
        ushort NegoDesiredMaxPower { get; set; }

        /// <summary>
        /// Desired_Guaranteed_Power
        /// </summary>
        ushort NegoDesiredGuaranteedPower { get; set; }

        /// <summary>
        /// Desired_FSK
        /// </summary>
        ushort NegoDesiredFsk { get; set; }

        /// <summary>
        /// Desired_RP_header
        /// </summary>
        byte NegoDesiredRpHeader { get; set; }
        #endregion

        #region  Test vectors

        #region 141

        /// <summary>
        /// End Power Transfer packet with request to jump to a specific target independent power transfer
        /// </summary>
        void SkipPowerTransfer( bool skipPhase, uint delay, ushort newStatus, byte changeStatus );

        /// <summary>
        /// End Power Transfer packet with request to jump to a specific target
        /// </summary>
        /// <param name="delayExit">time (in ms) between PRU returning to ping phase and the first ping</param>
        /// <param name="newStatus">New status of the power</param>
        /// <param name="changeStatus">change of the charging status : 0 (decrease), 1 (normal) or 2 (increase)</param>
        /// <param name="delay">Time before exiting the transfer</param>
        /// <param name="error">Detected error</param>
        /// <param name="jump"></param>
        /// <param name="leave"></param>
        void EndPowerTransferPacket( uint delayExit, ushort newStatus, byte changeStatus, uint delay, byte error, bool jump, bool leave );
        #endregion

        #region 155
        /// <summary>
        /// Select the end conditions of the power transfer.
        /// </summary>
        /// <param name="chargingTime">Charge time limit of power transfer(s)</param>
        /// <param name="powerPhaseEntry">Entry in Power Transfer phase over n Received Power packet(s) (default 0xFF)</param>
        /// <param name="controlError">Exit phase on n Control Error(s) [default 0xFF]</param>
        /// <param name="phaseEntry">New phase requested on a target request</param>
        /// <param name="rxPowerTransfer">Entry in a power transfer (available in RX_MODE_DIGITAL_EPT only, 0xFF => unlimited power transfer)</param>
        /// <param name="selectionPhaseEntry">Entry in Selection phase after n FOD status packet(s) error [default 0xFF]</param>
        void SelectEndConditions( uint chargingTime, byte powerPhaseEntry, byte controlError, EQiPowerTransferPhase phaseEntry, byte rxPowerTransfer, byte selectionPhaseEntry );
        #endregion

        #region 156
        /// <summary>
        /// Select a scenario to inject charger packets during a power transfer.
        /// </summary>
        /// <param name="phase">Phase on which injection has to take place (Power Transfer or Calibration). Injection never occurs during 15 consecutive watchdog cycles so that a normal end occurs</param>
        /// <param name="data">64 bits data field transmitted during the injection</param>
        void SelectScenario( EQiPowerTransferPhase phase, ulong data );

        /// <summary>
        /// Additional packet to send
        /// </summary>
        /// <param name="phase">Phase on which the packet has to be send</param>
        /// <param name="packet">packet to send</param>
        /// <param name="delay">Delay after the response of the target (time before new ping)</param>
        /// <param name="maxSend">Number of times we can send the packet (use to set a packet each n watchdog)</param>
        /// <param name="expectedAnswer">PTU answer response</param>
        void AdditionalPacket( EQiPowerTransferPhase phase, CFrame packet, uint delay, int maxSend, EQiReplyTypes expectedAnswer );
        #endregion

        #region 176
        /// <summary>
        /// Current generator
        /// </summary>
        void DeactivateCurrentGenerator();

        /// <summary>
        /// Counterpart to DeactivateCurrentGenerator. The current is given in milliamperes, as the
        /// parameter name states.
        /// </summary>
        void ActivateCurrentGenerator( int current_mA );
        #endregion

        #endregion

    }

    #endregion
    #endregion
}
