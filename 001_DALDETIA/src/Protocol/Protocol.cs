/*
 * Declares the reader-side protocol contracts: ISO 7816-3 exchanges and their low-level timing,
 * card detection, contactless field power, asynchronous pin control, a contact sequencer, ISO
 * 14443 with Type A and Type B extensions, and ISO 15693. Calls pass raw ints, strings, byte
 * arrays or enums from this namespace and the imported enumeration namespaces, and get back
 * frames, strings or response objects. Some members, such as SetPowerOn, appear in more than one
 * interface, which matters to a class implementing several of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using EPinState = DALDETIA.CyriRia.Enumeration.EPinState;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;
using DALDETIA.Protocol.R7816Ll;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P14443_3.TypeB;
using DALDETIA.SmartCard.P14443_3.TypeVicinity;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol
{
    //===================================================================
    public interface IR7816
    {
        /// <summary>
        /// Read-only here; this interface offers no way to set the ATR directly.
        /// </summary>
        CAtr Atr { get; }

        void Open();
        void Close();
        void Activate();
        void Deactivate();
        /// <summary>
        /// SendFrame is overloaded: a CCApdu yields a CRApdu, while a CFrame plus an expected byte
        /// count yields a CFrame.
        /// </summary>
        CRApdu SendFrame(CCApdu frame);
        CPps SendPPS(CPps ppsRequest);
        void IsoDeactivate();
        /// <summary>
        /// paramType is a plain uint, so any enum value passed needs an explicit cast and the
        /// compiler checks no range.
        /// </summary>
        void ChangeProtocolParameters(uint paramType, uint paramValue);
        void ChangeProtocolParameters(uint paramType, CFrame frame);
        CFrame SendFrame(CFrame frame, int nbBytesExpected);
        CFrame SendFrameB(CFrame frame, int nbBytesExpected, int Timeout);
        int IccResponseTime();
    }

    //===================================================================
    public interface IR7816Ll
    {
        EConvention Convention { get; set; }
        int EtuWidth { get; set; }
        /// <summary>
        /// Through this interface, parity and its error-check flag can only be changed by
        /// SetParity, which takes both values at once.
        /// </summary>
        EParity Parity { get; }
        bool ParityErrorCheckEnabled { get; }

        void SetParity(EParity RxTxParity, bool parityErrorCheck);

        EChannelIdentifier Locked { get; }
        ELockStatus Status { get; }

        /// <summary>
        /// The delay has no fixed unit; the EUnit argument from this namespace gives it, and
        /// EUnit.Unknown is its zero value.
        /// </summary>
        void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit);
        void SetGuardTime(int etu, int clock);
        /// <summary>
        /// Two overloads; the three-argument form has no AutoStop argument.
        /// </summary>
        void ClockStop(EClockStop ClockState, int tg, int th, bool AutoStop);
        void ClockStop(EClockStop ClockState, int tg, int th);
        int StopWatch(EStopWatch param);
        void AntiTearing(int clockCount);
        void AntiTearing_ns(uint tearingTime);
        void SendIFSRequest(byte IFSValue);

        /// <summary>
        /// IFSC and IFSD are bytes, limited to 0–255; the waiting times mix int and uint, so only
        /// the int ones can hold negative values.
        /// </summary>
        byte IFSC { get; set; }
        byte IFSD { get; set; }
        int InitialWaitingTime { get; set; }
        uint BlockWaitingTime { get; set; }
        uint CharacterWaitingTime { get; set; }
        uint WorkWaitingTime { get; set; }
        int BlockGuardTime { get; set; }
        int ExtraGuardTime { get; set; }
        uint AwaitedATRCharNumber { get; set; }
        int InitialETU { get; set; }
        int MaxClkAtr { get; set; }
        int ResetLowTime { get; set; }
        bool ErrorSignalHandling { get; set; }

        void Flush(EIoFlushFlag flag);
    }

    //===================================================================
    public interface IRCardDetect
    {
        /// <summary>
        /// Absent is the zero value of ECardStatus, so a default-initialised status reads Absent.
        /// </summary>
        ECardStatus Status { get; }
    }

    //===================================================================
    public interface IRClCommon
    {
        /// <summary>
        /// SetPowerOn and SetPowerOff reappear with the same signatures in IR14443; a class
        /// implementing both interfaces satisfies each with one method unless it uses explicit
        /// interface implementation.
        /// </summary>
        void SetFieldLevel(int FieldLevel);
        void SetPowerOn();
        void SetPowerOff();
    }

    //===================================================================
    public interface IRAsynchronous
    {
        void ActivateModeAsynchronous(bool IsActivate);
        /// <summary>
        /// The using alias at the top makes EPinState mean the CyriRia.Enumeration type, rather
        /// than a same-named type from the other using-imported namespaces.
        /// </summary>
        void PinWrite(EPin pin, EPinState pinState);
        void InitVcc(int vcc);
        void InitVforce(int vforce);
        void InitIforce(int iforce);
        void InitIccSelect(int iccSelect);
        EPinState PinRead(EPin pin);
    }

    /// <summary>
    /// Sequences are addressed by the int that OpenSequence returns; AddToSequence, CloseSequence
    /// and ExecuteSequence(int, ...) take that id, while CloseLastSequence needs none.
    /// </summary>
    public interface IContactSequencer
    {
        ReadOnlyCollection<ESeqAction> AvailableCommands { get; }
        bool IsIdle { get; }

        /// <summary>
        /// This overload runs actions passed in directly, without an id from OpenSequence.
        /// </summary>
        void ExecuteSequence(IEnumerable<ISequenceAction> sequence, int timeout_ms);
        void ExecuteSequence(int sequenceID, int timeout_ms);
        int OpenSequence();
        void CloseSequence(int sequenceID);
        void CloseLastSequence();
        void AddToSequence(int sequenceID, ISequenceAction actionToAdd);
        /// <summary>
        /// Actions can be added as ISequenceAction objects or as strings; AvailableCommands lists
        /// the ESeqAction values on offer.
        /// </summary>
        void AddToSequence(int sequenceID, string actionToAdd);
        void AbortExecution();
    }

    //===================================================================
    public interface IR14443
    {
        void DeselectSequence();
        void SelectCardType(EClCardType type);

        /// <summary>
        /// Obsolete members carry their replacement in the message; without the error flag they
        /// still compile and only raise warnings.
        /// </summary>
        [Obsolete("Use PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit)")]
        int PiccResponseTime(int param, int unit);
        int PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit);
        int[] PiccResponseTimeExt(int param, EClUnit unit);

        /// <summary>
        /// Replaced by SendAPDU, which has the identical signature.
        /// </summary>
        [Obsolete("Use SendAPDU instead")]
        CRApdu SendFrame(CCApdu frame);
        CRApdu SendAPDU(CCApdu frame);
        CFrame SendFrameProtocol(CFrame cFrame);
        CFrame SendFrameProtocol(string frame, int length);

        [Obsolete("Use SendFrameProtocol(CFrame cFrame) instead")]
        CFrame SendFrame(CFrame cFrame);

        [Obsolete("Use SendFrameProtocol(string frame, int nbBytesExpected) instead")]
        CFrame SendFrame(string frame, int length);

        void AdjustRxChannel();
        void SetExternRxThreshold(int rxThreshold);
        void SetExternalRxGain(int gain);
        int GetExternalRxGain();
        void AntiTearing(int clockCount);
        void SetFieldStrength(int Field);
        /// <summary>
        /// Two overloads: the field value alone, or the field value preceded by a PowerCode.
        /// </summary>
        void SetFieldStrength(int PowerCode, int Field);
        void SetFallAndRiseTime(int FallTimeValue, int RiseTimeValue);
        void SetRelay(byte onOff);
        void ActivateSeparatedRx(int IsActivated);
        void SetDeafTime(int deafTime);
        void SetAskModulation(int AskValue);
        void SetAskModulationPerThousand(int AskValueThousand);
        void SetModulationShape(int fallingPointsCount, int risingPointsCount, string pointsFallingEdge, string pointsRisingEdge);
        void SelectModulationGeneration(int mode);
        void SetPauseWidth(int PauseWidthValue);
        void SetPowerOn();
        void SetPowerOff();
        void SendOneModulation();
        void SetUpReferencePICC(byte onOff, uint subCarrier);
        void ActivateCardEmulation();
        void ActivateCardEmulationWithInternalSynchronization();
        CBitsFrame TestPowerOffPowerOnCMD(int powerOffTime, int powerOnTime, CBitsFrame TxFrame);
        CBitsFrame TestRfResetCmd(int AskValue, int FieldDelay, int FrameDelay, CBitsFrame TxFrame);
        CBitsFrame TestRfResetCmdWithTriggerIn(int AskValue, int FieldDelay, int FrameDelay, int TriggerTimeout, CBitsFrame TxFrame);
        /// <summary>
        /// Two overloads: the second also gives each command's length in bits.
        /// </summary>
        CFrame TestFdtPiccPcd(int testType, string cmd1, string cmd2, int frameDelay);
        CFrame TestFdtPiccPcd(int testType, int nbBitsCmd1, string cmd1, int nbBitsCmd2, string cmd2, int frameDelay);
        void SelectSourceOfCarrier(ESourceOfCarrier sourceOfCarrier);
        CFrame SendSBlockParameters(string data);

        int CidSupport { get; set; }
        int NadSupport { get; set; }
        string ChangePiccMaxSize { get; set; }
        bool EmdHandling { get; set; }
        int FrameFdt { get; set; }
        int ProtocolStopTimeout { get; set; }
        int TxParity { get; set; }
        int RxParity { get; set; }
        int CurrentCid { get; set; }
        int CurrentNad { get; set; }
        int TadtPlusNTrfw { get; set; }
        /// <summary>
        /// CurrentBlockNumber has no setter, unlike the other protocol properties here.
        /// </summary>
        int CurrentBlockNumber { get; }

        void ChangeProtocolParameters(uint paramType, int paramSize, string paramValue);
        void ChangeBitBoundaries(EBitBoundariesMode mode, int deviation);

        bool ReverseFeliCaBitCoding { get; set; }

        void SetFeliCaDutyCycle(int firstPart, int secondPart);

        int PowerLevelIndication { get; set; }
        int NbDeselect { get; set; }
        int NbRetransmission { get; set; }

        /// <summary>
        /// Takes eight positional bools in PCD/PICC pairs, one pair per feature; named arguments at
        /// call sites keep them from being swapped.
        /// </summary>
        void ActivateFrameWithErrorCorrection(bool pcdUseEnhancedFrame, bool piccUseEnhancedFrame, bool pcdStartStopBitSuppression, bool piccStartStopBitSuppression, bool pcdSofEofSuppression, bool piccSofEofSuppression, bool pcdSyncSuppression, bool piccSyncSuppression);

        bool RejectInvertedModulation { get; set; }
    }

    //===================================================================
    public interface IR14443_TypeA : IR14443
    {
        /// <summary>
        /// Type A and Type B each declare SelectCardType(), SelectDataRate, ExchangeCommand,
        /// SetFrameWaitingTime and ProtocolErrorManagement separately, so code holding only an
        /// IR14443 reference cannot reach them.
        /// </summary>
        string RequestA();
        void SelectCardType();
        string[] AntiCollision();
        void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate);
        void HaltA();
        string WakeUpA();
        string[] ExchangeCommand(int nbBits, string command);
        CFrame SendFreeRATS(int nbBytes, string frame);
        string[] SendRATS();
        void SendPps(int CID, int DriPparameter, int DsiParameter);
        void SetFrameWaitingTime(int nbEtu);

        int CreateParityError { get; set; }
        int ProtocolErrorManagement { get; set; }
    }

    //===================================================================
    public interface IR14443_TypeB : IR14443
    {
        CAtqB ATQB { get; }

        void SelectCardType();
        void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate);
        /// <summary>
        /// Attrib takes a byte count with a string command, or five string parts, or four bytes
        /// plus a byte array.
        /// </summary>
        string Attrib(int nbBytes, string command);
        string Attrib(string param1, string param2, string param3, string param4, string higherLayerINF);
        string Attrib(byte param1, byte param2, byte param3, byte param4, byte[] higherLayerINF);
        void HaltB(string identifier);
        string SlotMarker(int slotNumber);
        string WakeUpB(int nbSlot);
        string[] ExchangeCommand(int nbBits, string command);
        void SetFrameWaitingTime(int nbEtu);
        /// <summary>
        /// RequestB and WakeUpB each have a string-returning form that takes only the slot count,
        /// and a CFrame-returning form that adds afi and extendedSupported.
        /// </summary>
        string RequestB(int nbSlot);
        CFrame SendFreeReqB(int nbBytesExpected, string frame);
        CFrame RequestB(int nbSlot, byte afi, bool extendedSupported);
        CFrame WakeUpB(int nbSlot, byte afi, bool extendedSupported);

        int ProtocolErrorManagement { get; set; }
        /// <summary>
        /// Set-only: callers can assign the timing array but cannot read it back through this
        /// interface.
        /// </summary>
        int[] FrameTypeBTiming { set; }
        int EgtBeforeEof { get; set; }
        bool ModeNoEof { get; set; }
    }

    //===================================================================
    public interface IR15693
    {
        /// <summary>
        /// Sets the coding mode, receive data rate and sub-carrier in one call.
        /// </summary>
        void VicinityConfigure(EClVccCodingMode codingMode, EClVccDataRateRx dataRateRx, EClVccSubCarrier subCarrier);
        string[] VicinityExchangeCmd(string dataTosend, int nbByteToSend);
        void SetPauseWidthVicinity(int pauseWidthValue);
        /// <summary>
        /// The four Inventory overloads add, in turn, an AFI, a mask, or both together with an
        /// explicit flag saying whether the AFI is sent.
        /// </summary>
        InventoryResponse Inventory(EVicinityNumberOfSlots slotMode);
        InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, byte afi);
        InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, byte maskLen, string maskValue);
        InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, bool afiMustBeSent, byte afi, byte maskLen, string maskValue);
        void StayQuiet();
        SelectResponse Select();
        /// <summary>
        /// The three mode flags default to false; optional defaults are compiled into each caller,
        /// so changing them needs callers rebuilt.
        /// </summary>
        ResetToReadyResponse ResetToReady(bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ReadSingleBlockResponse ReadSingleBlock(byte blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        /// <summary>
        /// Extended variants take a ushort block number, 0–65535, where the plain ones take a byte,
        /// 0–255.
        /// </summary>
        ReadSingleBlockResponse ExtendedReadSingleBlock(ushort blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ReadMultipleBlockResponse ReadMultipleBlock(byte blockNumber, byte nbAdditionalBlocks, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ExtendedReadMultipleBlockResponse ExtendedReadMultipleBlock(ushort blockNumber, ushort nbAdditionalBlocks, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        /// <summary>
        /// Data may be given as bytes or as a string; a null literal for data is ambiguous between
        /// the two overloads and will not compile.
        /// </summary>
        WriteSingleBlockResponse WriteSingleBlock(byte blockNumber, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        WriteSingleBlockResponse WriteSingleBlock(byte blockNumber, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ExtendedWriteSingleBlockResponse ExtendedWriteSingleBlock(ushort blockNumber, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ExtendedWriteSingleBlockResponse ExtendedWriteSingleBlock(ushort blockNumber, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        LockSingleBlockResponse LockSingleBlock(byte blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        ExtendedLockSingleBlockResponse ExtendedLockSingleBlock(ushort blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false);
        /// <summary>
        /// timeoutMs is a ushort, so the longest timeout it can express is 65535 ms; option
        /// defaults to 0.
        /// </summary>
        GenericResponse GenericCommand(ushort timeoutMs, byte cmd, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false, uint option = 0u);
        GenericResponse GenericCommand(ushort timeoutMs, byte cmd, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false, uint option = 0u);
        byte GetLastErrorCode();
        string GetLastAnswer();
    }
}
