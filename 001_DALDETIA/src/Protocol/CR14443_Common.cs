using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Exceptions;
using EErrorCode = MPModel.Enums.EErrorCode;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Classe ayant pour vocation d'etre derive par les classes des normes 14443. 
    /// Classe a utiliser si l'on souhaite utiliser les methodes communes des normes 14443 depuis la PCD.
    /// </summary>
    public abstract class CR14443_Common : IR14443
    {
        /// <summary>
        /// Every protocol call below goes through this link; derived classes may hand in a subclass
        /// (the FeliCa reader passes a CComFelica and casts back to it).
        /// </summary>
        protected CComIsoCL  m_comIsoCl;
        /// <summary>
        /// Field, modulation, gain and timing settings go through this object rather than the
        /// protocol link.
        /// </summary>
        protected CComConfig m_comConfig;

        /// <summary>
        /// Both links are stored as given with no null check, so a null here only fails later at
        /// the first call that uses it.
        /// </summary>
        protected CR14443_Common(CComIsoCL comIsoCl, CComConfig comConfig)
        {
            m_comIsoCl  = comIsoCl;
            m_comConfig = comConfig;
        }

        #region "Common Methods to derived classes"

        /// <summary>
        /// Desactive le transpondeur AFI=0 sans réveil du champ.
        /// </summary>
        public void DeselectSequence()
        {
            m_comIsoCl.DeselectSequence();
        }

        /// <summary>
        /// Choix de la norme d'utilisation (14443-A) ou (14443-B).
        /// C'est a dire sur quel transpondeur on va désormais communiquer
        /// </summary>
        /// <param name="type">Type a choisir EClCardType.TypeA ou EClCardType.TypeB</param>
        public void SelectCardType(EClCardType type)
        {
            m_comConfig.SetCardType(type);
        }

        /// <summary>
        /// Teste le temps de reponse du transpondeur suite a son activation.
        /// </summary>
        /// <param name="param">Parametre associe a l'unité exprimée</param>
        /// <param name="unit">Unité de temps exprimée</param>
        /// <returns>Temps de reponse sous forme du tableau Min/typ/Max qui définit l'encadrement dans le quel le transpondeur doit émettre</returns>
        public int[] PiccResponseTimeExt(int param, EClUnit unit)
        {
            return m_comIsoCl.PiccResponseTimeExt(param, unit);
        }

        [Obsolete("Use PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit)")]
        public int PiccResponseTime(int param, int unit)
        {
            return m_comIsoCl.PiccResponseTime(param,unit);
        }
        public int PiccResponseTime(EClPiccResponseTimeAction action, EClUnit unit)
        {
            return m_comIsoCl.PiccResponseTime(action, unit);
        }

        /// <summary>
        /// Wrapper for SendFrame method.
        /// </summary>
        /// <param name="frame">Command Frame</param>
        [Obsolete("Use SendAPDU instead")]
        public CRApdu SendFrame(CCApdu frame)
        {
            return SendAPDU(frame);
        }

        /// <summary>
        /// Null frame is rejected with a parameter error; a null reply from the link is passed back
        /// as null rather than thrown, so callers must check for it.
        /// </summary>
        public CRApdu SendAPDU(CCApdu frame)
        {
            CRApdu responseFrame;

            if (frame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443_Common", "CRApdu SendAPDU(CCApdu)", null);
            }

            // All APDU fields are forwarded one by one, including the flags that drop Lc or Le and
            // force extended length, so the shape of the frame on the wire is decided by these
            // flags, not by the command length alone.
            byte[] responseBytes = m_comIsoCl.SendApdu(frame.Cla, frame.Ins, frame.P1, frame.P2, frame.Lc, frame.Command, frame.Ne, frame.NoLc, frame.NoLe, frame.ForceExtended);

            // A non-null reply is copied whole into a fresh response APDU starting at offset 0; an
            // empty array gives an empty response, not null.
            if (responseBytes != null)
            {
                {
                    responseFrame = new CRApdu();
                    responseFrame.WriteData(0, responseBytes, responseBytes.Length);
                }
            }
            else
            {
                responseFrame = null;
            }
            return responseFrame;
        }

        /// <summary>
        /// Mettre en sous tension le champ magnetique.
        /// </summary>
        /// <param name="Field">
        /// si 0: le champ magnétique est sous tension. Sinon met le champ hors tension.
        /// </param>
        public void SetFieldStrength(int Field)
        {
            m_comConfig.SetFieldStrength(Field);
        }

        /// <summary>
        /// permet de modifier le niveau de champ magnetique .
        /// </summary>
        /// <param name="PowerCode">mode d'alimentation</param>
        /// <param name="Field">intensité du champ</param>
        public void SetFieldStrength(int PowerCode, int Field)
        {
            m_comConfig.SetFieldStrength(PowerCode, Field);
        }

        /// <summary>
        /// Alimentation en fort courant.
        /// Active le champ magnetique a un ordre injectable.
        /// </summary>
        public void SetPowerOn()
        {
            // High power is selected through the power code, with 0 as the field argument.
            m_comConfig.SetFieldStrength((int)EClPowerCode.POWER_CODE_ENABLE_HIGHPOWER, 0);
        }

        /// <summary>
        /// Test on off command according to ISO14443 4.6.1.2
        /// </summary>
        /// <param name="powerOffTime">DURATION OF POWER-OFF IN µS</param>
        /// <param name="powerOnTime">DURATION OF POWER-ON IN µS</param>
        /// <param name="TxFrame">Frame to send</param>
        /// <returns>Receive frame of the transponder</returns>
        public CBitsFrame TestPowerOffPowerOnCMD(int powerOffTime, int powerOnTime, CBitsFrame TxFrame)
        {
            if (TxFrame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443", "TestPowerOffPowerOnCMD", null);
            }

            return m_comIsoCl.TestPowerOffPowerOnCMD(powerOffTime, powerOnTime, TxFrame);
        }

        /// <summary>
        /// Mettre hors tension le champ magnetique (mode RECEPTION).
        /// </summary>
        public void SetPowerOff()
        {
            // Switching off uses the same two-argument call with its own power code and 0 as the
            // field argument.
            m_comConfig.SetFieldStrength((int)EClPowerCode.POWER_CODE_SWITCH_OFF, 0);
        }

        /// <summary>
        /// Sends a CPDU to the transponder and returns its RPDU.
        /// </summary>
        /// <param name="cFrame">CPDU</param>
        /// <returns>RPDU</returns>
        public CFrame SendFrameProtocol(CFrame cFrame)
        {
            if (cFrame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443", "SendFrame(cFrame,nbBytesExpected)", null);
            }

            // the command frame is converted to a string as required to the method
            return m_comIsoCl.SendFrameProtocol(cFrame.ReadData(0, cFrame.NBBytes), cFrame.NBBytes);
        }

        /// <summary>
        /// Generate ISO frame in function of the frame_type and send the frame
        /// to the transponder and return its RPDU
        /// </summary>
        /// <param name="frame">CPDU in hexa</param>
        /// <param name="length">Length of frame in byte.</param>
        public CFrame SendFrameProtocol(string frame, int length)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443", "SendFrame(frame,nbBytesExpected)", null);
            }

            return m_comIsoCl.SendFrameProtocol(frame, length);
        }

        /// <summary>
        /// Wrapper for SendFrameProtocol method.
        /// </summary>
        [Obsolete("Use SendFrameProtocol(CFrame cFrame) instead")]
        public CFrame SendFrame(CFrame cFrame)
        {
            return SendFrameProtocol(cFrame);
        }

        [Obsolete("Use SendFrameProtocol(string frame, int nbBytesExpected) instead")]
        public CFrame SendFrame(string frame, int nbBytesExpected)
        {
            return SendFrameProtocol(frame, nbBytesExpected);
        }

        /// <summary>
        /// Send a command synchronously
        /// </summary>
        /// <param name="nbBits">Command size in bits</param>
        /// <param name="command">Hexadecimal command string</param>
        /// <returns>Reply and da points.</returns>
        public string[] ExchangeCommand(int nbBits, string command)
        {
            return m_comIsoCl.ExchangeCommand(nbBits, command);
        }

       	/// <summary>
        /// Adjuste the gain and fields increment.
        /// </summary>
        public void AdjustRxChannel()
        {
            m_comConfig.AdjustRxChannel();
        }

        /// <summary>
        ///  Adjuste the signal threshold value at the jump/link between two steps for the due to pass from one step to an another one.
        /// </summary>
        /// <param name="rxThreshold">Threshold for the gain increment</param>
        public void SetExternRxThreshold(int rxThreshold)
        {
            m_comConfig.SetExternRxThreshold(rxThreshold);
        }

        /// <summary>
        /// Adjuste the external card gain.
        /// </summary>
        /// <param name="gain">External gain value.</param>
        public void SetExternalRxGain(int gain)
        {
            m_comConfig.SetExternalRxGain(gain);
        }

        /// <summary>
        /// Get the external card gain.
        /// </summary>
        /// <returns>External gain value.</returns>
        public int GetExternalRxGain()
        {
            return m_comConfig.GetExternalRxGain();
        }

        /// <summary>
        /// ClockCount is a parameter used for the reading process.The reading precessing ends when as many bits (clock)than required by this parameter are converted by the antenna.
        /// </summary>
        /// <param name="clockCount">Clock count required for the bits reading process.</param>
        public void AntiTearing(int clockCount)
        {
            m_comIsoCl.AntiTearing(clockCount);
        }

        /// <summary>
        /// Adjust fall and rise time.
        /// </summary>
        /// <param name="FallTimeValue"> the regulated value of Fall Time</param>
        /// <param name="RiseTimeValue"> the regulated value of RiseTime</param>
        public void SetFallAndRiseTime(int FallTimeValue, int RiseTimeValue)
        {
            m_comConfig.SetFallAndRiseTime(FallTimeValue, RiseTimeValue);
        }

        /// <summary>
        /// It adjust the Pause duration.
        /// </summary>
        /// <param name="PauseWidthValue"> The adjusted Pause value</param>
        public void SetPauseWidth(int PauseWidthValue)
        {
            m_comConfig.SetPauseWidth(PauseWidthValue);
        }

        /// <summary>
        /// Adjust the Modulation index.
        /// </summary>
        /// <param name="AskValue"> the regulated value of Modulation index</param>
        public void SetAskModulation(int AskValue)
        {
            m_comConfig.SetAskModulation(AskValue);
        }

        /// <summary>
        /// Adjust the Modulation index.
        /// </summary>
        /// <param name="AskValueThousand"> the regulated value of Modulation index</param>
        public void SetAskModulationPerThousand(int AskValueThousand)
        {
            m_comConfig.SetAskModulationPerThousand(AskValueThousand);
        }

        /// <summary>
        /// Force Modulation index.
        /// </summary>
        /// <param name="ForceStatus"> the regulated value of Modulation index</param>
        public void ForceAskModulation(int ForceStatus)
        {
            m_comConfig.ForceAskModulation(ForceStatus);
        }

        /// <summary>
        /// it adjust the rise and fall points
        /// </summary>
        /// <param name="fallingPointsCount">Number of amplitudes in the Failing Part</param>
        /// <param name="risingPointsCount">Number of amplitudes in the Rising Part</param>
        /// <param name="pointsFallingEdge"> Table for the Failing Part (each value is separated by a space character) </param>
        /// <param name="pointsRisingEdge">Table for the Rising Part (each value is separated by a space character)</param>
        public void SetModulationShape(int fallingPointsCount, int risingPointsCount, string pointsFallingEdge, string pointsRisingEdge)
        {
            m_comConfig.SetModulationShape(fallingPointsCount, risingPointsCount, pointsFallingEdge, pointsRisingEdge);
        }

        /// <summary>
        /// Selects the way of generating modulations:
        /// soft generation or by hard logic.
        /// </summary>
        /// <param name="mode">The way of generation: 0 for soft and 1 for hard</param>
        public void SelectModulationGeneration(int mode)
        {
            m_comConfig.SelectModulationGeneration(mode);
        }

        /// <summary>
        /// Sends a modulation.
        /// </summary>
        public void SendOneModulation()
        {
            m_comIsoCl.SendOneModulation();
        }

        /// <summary>
        /// Switch on or off the relay 
        /// </summary>
        /// <param name="onOff">relay on or off</param>
        public void SetRelay(byte onOff)
        {
            m_comConfig.SetRelay(onOff);
        }

        /// <summary>
        /// Activate or deactivate the Rx pin specific for Topaz protocol.
        /// </summary>
        /// <param name="IsActivated">0 : deactivate ; another value : activate</param>
        public void ActivateSeparatedRx(int IsActivated)
        {
            m_comConfig.ActivateSeparatedRx(IsActivated);
        }

        /// <summary>
        /// Perform a RfReset of the contentless Topaz tag.
        /// Use TACBT and TFDT.
        /// </summary>
        /// <param name="AskValue">The AskValue used to switch on carrier.</param>
        /// <param name="FieldDelay">The time between the switch off of the field and the switch on of the field for the RF_RESET. Unit is microsecond (µs).</param>
        /// <param name="FrameDelay">The time between the cutdown of the field and the beginning of the frame transmition. Unit is microsecond (µs).</param>
        /// <param name="TxFrame">The RF_RESET command to send.</param>
        /// <returns>The frame received from Topaz card.</returns>
        public CBitsFrame TestRfResetCmd(int AskValue, int FieldDelay, int FrameDelay, CBitsFrame TxFrame)
        {
            if (TxFrame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443", "TestRfResetCmd", null);
            }

            return m_comIsoCl.TestRfResetCmd(AskValue, FieldDelay, FrameDelay, TxFrame);
        }

        /// <summary>
        /// Perform a RfResetCmd of the contentless Topaz tag with a TriggerIn for the end of the test period.
        /// Use TACBT and TFDT.
        /// </summary>
        /// <param name="AskValue">The AskValue used to switch on carrier.</param>
        /// <param name="FieldDelay">The time between the end of the test period and the switch on of the field for the RF_RESET. Unit is microsecond (µs).</param>
        /// <param name="FrameDelay">The time between the cutdown of the field and the beginning of the frame transmition. Unit is microsecond (µs).</param>
        /// <param name="TriggerTimeout">The time for the TriggerIn used to end the test period. Unit is microsecond (µs).</param>
        /// <param name="TxFrame">The RF_RESET command to send.</param>
        /// <returns>The frame received from Topaz card.</returns>
        public CBitsFrame TestRfResetCmdWithTriggerIn(int AskValue, int FieldDelay, int FrameDelay, int TriggerTimeout, CBitsFrame TxFrame)
        {
            if (TxFrame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CR14443", "TestRfResetCmdWithTriggerIn", null);
            }

            return m_comIsoCl.TestRfResetCmdWithTriggerIn(AskValue, FieldDelay, FrameDelay, TriggerTimeout, TxFrame);
        }

        /// <summary>
        /// Allows to send and receive a message for strict respect of frame delay time.
        /// Measure the TACTD, according to the tests described in Type A ISO/IEC 14443-3 chapter 5.4.7
        /// </summary>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestReqAReqB(int frameDelay)
        {
            return m_comIsoCl.TestReqAReqB(frameDelay);
        }

        /// <summary>
        /// Send WUPA and receive WUPB for strict respect of frame delay time.
        /// Measure the TACTD, according to the tests described in Type A ISO/IEC 14443-3 chapter 5.4.7
        /// </summary>
        /// <param name="frameDelay"> Delay between frames</param>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestWupAWupB(int frameDelay)
        {
            return m_comIsoCl.TestWupAWupB(frameDelay);
        }

        /// <summary>
        /// Send WUPB and receive WUPA for strict respect of frame delay time.
        /// Measure the TBCTD, according to the tests described in Type A ISO/IEC 14443-3 chapter 5.4.7
        /// </summary>
        /// <param name="frameDelay"> Delay between frames</param>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestReqBReqA(int frameDelay)
        {
            return m_comIsoCl.TestReqBReqA(frameDelay);
        }

        /// <summary>
        ///  Send WUPB and receive WUPA for strict respect of frame delay time.
        /// Measure the TBCTD, according to the tests described in Type A ISO/IEC 14443-3 chapter 5.4.7
        /// </summary>
        /// <param name="frameDelay"> Delay between frames</param>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestWupBWupA(int frameDelay)
        {
            return m_comIsoCl.TestWupBWupA(frameDelay);
        }

        /// <summary>
        /// Activate the field and switch to receive mode and send WUPA
        /// and waits in receive mode for strict respect of frame delay time.
        /// Measure the TBPOND.
        /// </summary>
        /// <param name="frameDelay"> Delay between frames</param>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestPoweronReqA(int frameDelay)
        {
            return m_comIsoCl.TestPoweronReqA(frameDelay);
        }

        /// <summary>
        /// Activate the field and switch to receive mode and send WUPB
        /// and waits in receive mode for strict respect of frame delay time.
        /// Measure the TBPOND.
        /// </summary>
        /// <param name="frameDelay"> Delay between frames</param>
        /// <returns>The frame received from the transponder or null.</returns>
        public CFrame TestPoweronReqB(int frameDelay)
        {
            return m_comIsoCl.TestPoweronReqB(frameDelay);
        }

        /// <summary>
        /// Tests the TBmaxPCD or TBminPCD according to the given type
        /// (type==0 for TBMaxPCD, type!=0 for TBminPCD).
        /// Measure the TBPD.
        /// </summary>
        public CFrame TestFdtPiccPcd(int testType, string cmd1, string cmd2, int frameDelay)
        {
            // The bit counts are taken from the string lengths at 4 bits per character, so each
            // command is expected as plain hex with no spaces: "2600" gives 16 bits. A null cmd1
            // or cmd2 throws here before anything is sent.
            return m_comIsoCl.TestFdtPiccPcd(testType, cmd1.Length * 4, cmd1, cmd2.Length * 4, cmd2, frameDelay);
        }

        /// <summary>
        /// Tests the TBmaxPCD or TBminPCD according to the given type
        /// (type==0 for TBMaxPCD, type!=0 for TBminPCD).
        /// Measure the TBPD.
        /// </summary>
        public CFrame TestFdtPiccPcd(int testType, int nbBitsCmd1, string cmd1, int nbBitsCmd2, string cmd2, int frameDelay)
        {
            return m_comIsoCl.TestFdtPiccPcd(testType, nbBitsCmd1, cmd1, nbBitsCmd2, cmd2, frameDelay);
        }

        /// <summary>
        /// Setting the deaf time.
        /// </summary>
        /// <param name="deafTime">The new deaf time in LSB.</param>
        public void SetDeafTime(int deafTime)
        {
            m_comConfig.SetDeafTime(deafTime);
        }

        /// <summary>
        /// Returns the current value of the specified parameter.
        /// </summary>
        /// <param name="paramType">Specifies which protocol parameter to return.</param>
        /// <returns>Returns the value of indicated protocol parameter.</returns>
        public uint GetProtocolParameters(uint paramType)
        {
            return m_comConfig.GetProtocolParameters(paramType);
        }

        /// <summary>
        /// With this function, it is possible to set up the reference data (and only for PICC emulation)
        /// </summary>
        /// <param name="onOff">Set up the reference data for emulated PICC: ON (1) or OFF (0).</param>
        /// <param name="subCarrier">New reference carrier data: 212, 424, 848, 1695, 3390, 6780 or 13560.</param>
        public void SetUpReferencePICC(byte onOff, uint subCarrier)
        {
            m_comIsoCl.SetUpReferencePICC(onOff, subCarrier);
        }

        /// <summary>
        /// Activate the card emulation method with external synchronization method.
        /// </summary>
        public void ActivateCardEmulation()
        {
            m_comIsoCl.ActivateCardEmulation();
        }

        /// <summary>
        /// Activate the card emulation method with internal synchronization method.
        /// This function is not intended to be use with pcProx.
        /// </summary>
        public void ActivateCardEmulationWithInternalSynchronization()
        {
            m_comIsoCl.ActivateCardEmulationWithInternalSynchronization();
        }

        /// <summary>
        /// Set the frame waiting time in etu.
        /// </summary>
        /// <param name="nbEtu">The number ETU of the frame waiting time.</param>
        public void SetFrameWaitingTime(int nbEtu)
        {
            m_comIsoCl.SetFrameWaitingTime(nbEtu);
        }

        /// <summary>
        /// Set the frame waiting time in microsecond.
        /// </summary>
        /// <param name="fwtUs">The number of microsecond of the frame waiting time.</param>
        public void SetFrameWaitingTimeMicroSecond(int fwtUs)
        {
            m_comIsoCl.SetFrameWaitingTimeMicroSecond(fwtUs);
        }

        /// <summary>
        /// Select source of carrier among ones sent by the antenna
        /// when the source is unmodulated (in free running mode...)
        /// </summary>
        /// <param name="sourceOfCarrier">ESourceOfCarrier.ANTENNA / ESourceOfCarrier.CARRIER_SEND_BY_COUPLER</param>
        public void SelectSourceOfCarrier(ESourceOfCarrier sourceOfCarrier)
        {
            m_comIsoCl.SelectSourceOfCarrier(sourceOfCarrier);
        }

        /// <summary>
        /// Send message data for parameter test.
        /// </summary>
        /// <param name="data">The data contained in the s-block (without PCB byte).</param>
        /// <returns>The s-block from card filled request data or failure code.</returns>
        public CFrame SendSBlockParameters(string data)
        {
            return m_comIsoCl.SendSBlockParameters(data);
        }

        /// <remarks>0: CID byte support: No; 1: CID byte support: Yes</remarks>
        public int CidSupport
        {
            get { return m_comIsoCl.CidSupport; }
            set { m_comIsoCl.CidSupport = value; }
        }

        /// <remarks>0: NAD byte support: No; 1: NAD byte support: Yes</remarks>
        public int NadSupport
        {
            get { return m_comIsoCl.NadSupport; }
            set { m_comIsoCl.NadSupport = value; }
        }

        /// <remarks>Request to change the maximum size of I-block for the currently activated transponder.</remarks>
        public string ChangePiccMaxSize
        {
            get { return m_comIsoCl.ChangePiccMaxSize; }
            set { m_comIsoCl.ChangePiccMaxSize = value; }
        }

        /// <remarks>EMD management when trame is received</remarks>
        public bool EmdHandling
        {
            get { return m_comIsoCl.EmdHandling; }
            set { m_comIsoCl.EmdHandling = value; }
        }

        /// <remarks>
        /// \brief Extra guard time before sending stop condition to PICC.
        /// Shall be done at each protocol as part before stop condition PICC
        /// </remarks>
        public int EgtBeforeEof
        {
            get { return m_comIsoCl.EgtBeforeEof; }
            set { m_comIsoCl.EgtBeforeEof = value; }
        }

        /// <remarks>use of FDT-PICC-PCD between frames</remarks>
        public int FrameFdt
        {
            get { return m_comIsoCl.FrameFdt; }
            set { m_comIsoCl.FrameFdt = value; }
        }

        /// <remarks>
        /// Timeout for protocol stop.
        /// If the protocol stop does not occur because of the card tearing,
        /// the protocol is stop automatically after this timeout.
        /// </remarks>
        public int ProtocolStopTimeout
        {
            get { return m_comIsoCl.ProtocolStopTimeout; }
            set { m_comIsoCl.ProtocolStopTimeout = value; }
        }

        /// <summary>
        /// Forwarded as is; no range is checked at this level.
        /// </summary>
        public int TxParity
        {
            get { return m_comIsoCl.TxParity; }
            set { m_comIsoCl.TxParity = value; }

        }

        public int RxParity
        {
            get { return m_comIsoCl.RxParity; }
            set { m_comIsoCl.RxParity = value; }
        }

        /// <remarks>The current CID parameter. (for non WIN32 emulation only)</remarks>
        public int CurrentCid
        {
            get { return m_comIsoCl.CurrentCid; }
            set { m_comIsoCl.CurrentCid = value; }
        }

        /// <remarks>The current NAD parameter. (for non WIN32 emulation only)</remarks>
        public int CurrentNad
        {
            get { return m_comIsoCl.CurrentNad; }
            set { m_comIsoCl.CurrentNad = value; }
        }

        /// <remarks>TADT+NTRFW: Adjust timing with internal sync</remarks>
        public int TadtPlusNTrfw
        {
            get { return m_comIsoCl.TadtPlusNTrfw; }
            set { m_comIsoCl.TadtPlusNTrfw = value; }
        }

        /// <remarks>Block Number parameter</remarks>
        public int CurrentBlockNumber
        {
            // Read-only here; the block number is only reported, never set through this class.
            get { return m_comIsoCl.CurrentBlockNumber; }
        }

        /// <summary>
        /// Modifies the current value for the specified parameter.
        /// </summary>
        /// <param name="paramType">Specifies which protocol parameter to modify.</param>
        /// <param name="paramSize">Specifies the parameter string size</param>
        /// <param name="paramValue">New value of the indicated protocol parameter.</param>
        public void ChangeProtocolParameters(uint paramType, int paramSize, string paramValue)
        {
            m_comIsoCl.ChangeProtocolParameters(paramType, paramSize, paramValue);
        }


        /// <summary>
        /// Change bit boundaries value
        /// </summary>
        public void ChangeBitBoundaries(EBitBoundariesMode mode, int deviation)
        {
            // Sent as the bit-boundaries parameter with a size of 2 and a value of the mode's
            // number and the deviation joined by a space, e.g. mode 1 with deviation -5 gives "1
            // -5".
            ChangeProtocolParameters((uint)EClProtocolParameterType.CL_PARAMETER_BIT_BOUNDARIES, 2, (int)mode + " " + deviation);
        }

        #region Felica protocol configuration

        ///<remarks>True if Felica bit coding were reversed</remarks>
        public bool ReverseFeliCaBitCoding
        {
            get { return m_comIsoCl.ReverseFeliCaBitCoding; }
            set { m_comIsoCl.ReverseFeliCaBitCoding = value; }
        }

        ///<summary>
        /// set felica duty cycle
        /// </summary>
        ///<param name="firstPart">Value of first part of duty cycle</param>
        ///<param name="secondPart">Value of second part of duty cycle</param>
        public void SetFeliCaDutyCycle(int firstPart, int secondPart)
        {
            m_comIsoCl.SetFeliCaDutyCycle(firstPart, secondPart);
        }

        #endregion

        #region "Autocoll protocol configuration"
        /// <remarks>Function in relation with HF (high field?)</remarks>
        public int PowerLevelIndication
        {
            get { return m_comIsoCl.PowerLevelIndication; }
            set { m_comIsoCl.PowerLevelIndication = value; }
        }

        /// <remarks>
        /// Set the number of PollMulti01 loop before sending a deselect
        /// change at next PollMulti loop.
        /// </remarks>
        public int NbDeselect
        {
            get { return m_comIsoCl.NbDeselect; }
            set { m_comIsoCl.NbDeselect = value; }
        }
        #endregion

        #region Enhanced framing configuration

        /// <remarks>Select number of Pcd retransmission requested. This parameter is to be used with the enhanced framing.</remarks>
        public int NbRetransmission
        {
            get { return m_comIsoCl.NbRetransmission; }
            set { m_comIsoCl.NbRetransmission = value; }
        }

        /// <summary>
        /// Choose if Pcd or Picc should use enhanced frame or not.
        /// This allows to activate or deactivate frame with error correction (or them only partialy usage).
        /// Between PCD and PICC, it is possible to make all the combinations.
        /// </summary>
        /// <param name="pcdUseEnhancedFrame">True if PCD use enhanced frame.</param>
        /// <param name="piccUseEnhancedFrame">True if PICC use enhanced frame.</param>
		/// <param name="pcdStartStopBitSuppression">True to suppress Stop/start bits in emulated SOC byte -> PCD emulation only</param>
		/// <param name="piccStartStopBitSuppression">True to suppress Stop/start bits in emulated SOC byte -> PICC emulation only</param>
		/// <param name="pcdSofEofSuppression">True to suppress Sof/Eof in emulated SOC byte -> PCD emulation only</param>
		/// <param name="piccSofEofSuppression">True to suppress Sof/Eof in emulated SOC byte -> PICC emulation only</param>
		/// <param name="pcdSyncSuppression">True to suppress Sync in emulated SOC byte -> PCD emulation only</param>
		/// <param name="piccSyncSuppression">True to suppress Sync in emulated SOC byte -> PICC emulation only</param>
        public void ActivateFrameWithErrorCorrection(bool pcdUseEnhancedFrame, bool piccUseEnhancedFrame, 
                                                     bool pcdStartStopBitSuppression,  bool piccStartStopBitSuppression, 
													 bool pcdSofEofSuppression, bool piccSofEofSuppression,
													 bool pcdSyncSuppression, bool piccSyncSuppression)
        {
            m_comIsoCl.ActivateFrameWithErrorCorrection(pcdUseEnhancedFrame, piccUseEnhancedFrame, 
                                                        pcdStartStopBitSuppression, piccStartStopBitSuppression,
                                                        pcdSofEofSuppression, piccSofEofSuppression,
                                                        pcdSyncSuppression, piccSyncSuppression);
        }

        #endregion

        /// <remarks>Parameter to get inverted or non inverted modulation state.</remarks>
        public bool RejectInvertedModulation
        {
            get { return m_comIsoCl.RejectInvertedModulation; }
            set { m_comIsoCl.RejectInvertedModulation = value; }
        }

        #endregion
    }
}
