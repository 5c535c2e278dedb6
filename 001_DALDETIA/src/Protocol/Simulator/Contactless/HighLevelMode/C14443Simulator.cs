using DALDETIA.CyriRia;

namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    using System;
    using MPModel.Conversions;
    using MPModel.Enums;
    using MPModel.Exceptions;
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
    using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;
    using DALDETIA.CyriRia.Enumeration.Simulation;

    /// <summary>
    ///   Description of C14443Simulator.
    /// </summary>
    public class C14443Simulator : I14443Simulator, IClSimulator
    {
        /// <summary>
        /// Simulator for the ISO 14443 protocol. Start, Stop, DefaultProtocolProc and AddFilter all
        /// use protocol value 0x10000.
        /// </summary>
        protected const string NAME = "Iso14443";
        protected CComContactlessSimulatorHighLevelMode m_comSimulator;
        protected CSimEvent[] m_availableEvents;
        protected bool m_IsOpen = false;
        /// <summary>
        /// Set by Start and WaitNStart and cleared by Stop. It only reflects calls made through
        /// this object.
        /// </summary>
        protected bool m_IsSimuPending;
        protected bool m_WaitForSimEvent;

        public C14443Simulator(CComContactlessSimulatorHighLevelMode comSimulator, CSimEvent[] availableEvents)
        {
            m_comSimulator = comSimulator;
            m_availableEvents = availableEvents;
        }

        #region ISimulator membres

        /// <summary>
        ///   Whether there is a simulation pending.
        /// </summary>
        public bool IsSimuPending
        {
            get { return m_IsSimuPending; }
        }

        /// <summary>
        ///   Check if we are waiting for an event.
        /// </summary>
        public bool IsWaitingForSimEvent
        {
            get { return m_WaitForSimEvent; }
        }

        #endregion ISimulator membres

        #region IOpenable membres

        /// <summary>
        ///   Checks if it is open.
        /// </summary>
        public bool IsOpen
        {
            get { return m_IsOpen; }
        }

        /// <summary>
        ///   Method that opens the reader.
        /// </summary>
        public void Open()
        {
            // m_IsOpen is set only if OpenChannel returns without throwing.
            m_comSimulator.OpenChannel(2);
            m_IsOpen = true;
        }

        #endregion IOpenable membres

        #region IClosable membres

        /// <summary>
        ///   Method that closes the reader.
        /// </summary>
        public void Close()
        {
            m_comSimulator.CloseChannel();
            m_IsOpen = false;
        }

        #endregion IClosable membres

        #region Actions

        /// <summary>
        ///   Start the simulation.
        /// </summary>
        /// <param name="config"> The events to be taken into account. </param>
        public void Start(CSimEvent[] config)
        {
            m_comSimulator.SimStart(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL),
                                    config);
            // Marked pending only after SimStart returns. If SimStart throws, the flag stays as it
            // was.
            m_IsSimuPending = true;
        }

        /// <summary>
        ///   Stop the simulation.
        /// </summary>
        public void Stop()
        {
            m_comSimulator.SimStop(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL));
            m_IsSimuPending = false;
        }

        /// <summary>
        /// Start the Watching
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <param name="eventMask">Event Mask</param>
        /// <param name="startSpy">Start spy</param>
        /// <param name="timeout">timeout</param>
        public void WaitNStart(CSimProtocol protocol, CSimEvent[] eventMask, bool startSpy, int timeout)
        {
            m_comSimulator.WaitNStart(protocol, eventMask, startSpy, timeout);
            m_IsSimuPending = true;
        }

        /// <summary>
        ///   Set parameters.
        /// </summary>
        /// <param name="parameterType"> Parameter ID. </param>
        /// <param name="parameterSize"> Size of the parameter in bytes. </param>
        /// <param name="parameterValue"> Parameter value. </param>
        public void SetSimParameter(long parameterType, int parameterSize, string parameterValue)
        {
            // Gets the parameter for this type, then sets its size and value before sending it.
            CSimParameter simParam = CSimParameter.GetFromType(parameterType);
            simParam.ParamSize = parameterSize;
            simParam.ParamValue = parameterValue;
            m_comSimulator.SetSimParameter(simParam);
        }

        /// <summary>
        ///   Methode that allow to mute the selected event
        /// </summary>
        /// <param name="mute"> If the parameter is mute true else false </param>
        /// <param name="events"> Events ID that will be muted. </param>
        public void SetMuteEvent(bool mute, CSimEvent[] events)
        {
            // The masks of all events are combined with OR. A repeated event changes nothing, and
            // an empty array gives mask 0, sent as "0000".
            long eventsMask = 0;
            foreach (CSimEvent simEvent in events)
            {
                eventsMask |= simEvent.Value;
            }
            if (mute)
            {
                // "X04" pads to at least four uppercase hex digits. For example, masks 0x1 and
                // 0x20 give "0021".
                SetSimParameter(CSimParameter.SIM_SET_MUTE_INITRULE_ON.Value, 4, eventsMask.ToString("X04"));
            }
            else
            {
                SetSimParameter(CSimParameter.SIM_SET_MUTE_INITRULE_OFF.Value, 4, eventsMask.ToString("X04"));
            }
        }

        /// <summary>
        ///   Forces ATS CRC.
        /// </summary>
        /// <param name="crc"> </param>
        public void ForceAtsCrc(string crc)
        {
            SetSimParameter(CSimParameter.SIM_SET_ATS_CRC_FORCED.Value, 4, crc);
        }

        /// <summary>
        ///   Sets the CRC to auto
        /// </summary>
        public void SetAtsCrcAuto()
        {
            // Sent with value "0". The parameter type alone selects automatic CRC.
            SetSimParameter(CSimParameter.SIM_SET_ATS_CRC_AUTO.Value, 4, "0");
        }

        #endregion Actions

        #region virtual member

        /// <summary>
        /// The base class always returns null, so WaitForSimEvent only sees an event when a derived
        /// class overrides this.
        /// </summary>
        public virtual CSimEvent WaitSimEvent(int timeout)
        {
            return null;
        }

        #endregion

        #region Wait for event

        /// <summary>
        ///   Wait for an event and return it.
        /// </summary>
        /// <param name="events"> Events. </param>
        /// <param name="timeout"> Time out. </param>
        public virtual CSimEvent WaitForSimEvent(CSimEvent[] events, int timeout)
        {
            // m_WaitForSimEvent is cleared on every exit path below, so IsWaitingForSimEvent is
            // true only while waiting.
            m_WaitForSimEvent = true;
            var evts = new System.Collections.Generic.List<CSimEvent>(events);
            CSimEvent ret = null;
            var start = DateTime.Now;
            double elapse = 0;
            bool eventFound = false;

            // The elapsed time is taken before each wait, so one WaitSimEvent call can run past
            // the timeout. With a timeout of 0 or less the loop never runs.
            while (elapse < timeout && !eventFound)
            {
                elapse = DateTime.Now.Subtract(start).TotalMilliseconds;
                try
                {
                    ret = this.WaitSimEvent(timeout);
                    if (ret != null)
                    {
                        // Events that are not in the list are ignored, and waiting goes on.
                        foreach (CSimEvent sim in events)
                        {
                            if (sim.Equals(ret))
                            {
                                eventFound = true;
                                break;
                            }
                        }
                    }
                }
                catch (CMPException e)
                {
                    // ERR_SIM_FAILED is treated as "no event yet" and the loop retries. Any other
                    // simulator error ends the wait.
                    if (e.ErrorCode != (int)EErrorCode.ERR_SIM_FAILED)
                    {
                        m_WaitForSimEvent = false;
                        throw e;
                    }
                }
            }

            // A timeout of 0 or less lands here at once. With an empty events array nothing can
            // match, so the loop runs until the timeout.
            if (!eventFound && elapse >= timeout)
            {
                string expectedLabels = string.Empty;
                foreach (CSimEvent sim in events)
                {
                    // Labels are joined as "A -B -". The trailing dash is removed below, so the
                    // message reads "A -B ".
                    expectedLabels += sim.Label + " -";
                }

                if (expectedLabels != string.Empty)
                {
                    expectedLabels = expectedLabels.Remove(expectedLabels.Length - 1);
                }

                m_WaitForSimEvent = false;
                throw new Exception(EErrorCode.ERR_TIMEOUT_OR_CANCEL_OPERATION + "(expected event : " + expectedLabels + ")");
            }
            else
            {
                m_WaitForSimEvent = false;
                return ret;
            }
        }

        /// <summary>
        ///   Wait for an event
        /// </summary>
        /// <param name="expectedEvent"> Event to wait for. </param>
        /// <param name="timeout"> Time out. </param>
        /// <returns> Waited event. </returns>
        public virtual CSimEvent WaitForSimEvent(CSimEvent expectedEvent, int timeout)
        {
            return null;
         }

        #endregion

        /// <summary>
        ///   Launch the simulation
        /// </summary>
        /// <param name="simEvent"> Simulator event </param>
        public void DefaultProtocolProc(CSimEvent simEvent)
        {
            m_comSimulator.DefaultProtocolProc(
                CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), simEvent);
        }

        /// <summary>
        ///   This method wait for a power on in "timeout" milliseconds.
        /// </summary>
        /// <param name="timeout"> A timeout in milliseconds to watch for a power on. </param>
        public void WaitForPowerOn(int timeout)
        {
            // Open() is retried for as long as the simulator reports a power-off. Any other error
            // is thrown at once.
            var start = DateTime.Now;
            double elapsed = 0;
            bool poweredOn = false;

            while (elapsed < timeout && !poweredOn)
            {
                elapsed = DateTime.Now.Subtract(start).TotalMilliseconds;
                try
                {
                    Open();
                    poweredOn = true;
                }
                catch (CMPException e)
                {
                    if (e.ErrorCode != (int)EErrorCode.ERR_SIM_POWEROFFDETECT)
                    {
                        throw e;
                    }
                }
            }

            // A timeout of 0 or less throws here without calling Open().
            if (!poweredOn && elapsed >= timeout)
            {
                throw new Exception(EErrorCode.ERR_TIMEOUT.ToString());
            }
        }

        /// <summary>
        ///   Get the raw contactless frame reposponse
        /// </summary>
        /// <returns> The raw contactless frame reposponse </returns>
        public string GetRawFrame()
        {
            return CHexTools.ConvertBytesToHexString(this.m_comSimulator.GetRawFrame());
        }

        /// <summary>
        ///   Returns the Event with its properties stored in buffer
        /// </summary>
        /// <returns> An array with the received event</returns>
        public string GetBufferedRawFrame()
        {
            return CHexTools.ConvertBytesToHexString(this.m_comSimulator.GetBufferedRawFrame());
        }

        /// <summary>
        ///   Sends a raw frame to the contactless reader
        /// </summary>
        /// <param name="rawFrame"> The raw frame to send to the card. The size of the field is set by a calculation, the maximum size is 256 </param>
        public void SendRawFrame(string rawFrame)
        {
            this.m_comSimulator.SendRawFrame(rawFrame);
        }

        /// <summary>
        ///   Sends a raw frame to the contactless reader with CRC
        /// </summary>
        /// <param name="rawFrame"> The raw frame to send to the card. The size of the field is set by a calculation, the maximum size is 256 </param>
        public void SendRawFrameWithCRC(string rawFrame)
        {
            this.m_comSimulator.SendRawFrameWithCRC(rawFrame);
        }

        /// <summary>
        /// Get the C-APDU send by the contactless reader command table
        /// </summary>
        /// <returns> CLA | INS | P1 | P2 | LC | D[0] | ... | D[X] </returns>
        public string[] GetAPDU()
        {
            byte[][] manageBuffer = m_comSimulator.GetAPDU();
            // Element 0 is the APDU header and element 1 is its body, both converted to hex.
            // GetAPDU must return at least two arrays.
            string[] apduArray = new string[] { CHexTools.ConvertBytesToHexString(manageBuffer[0]), CHexTools.ConvertBytesToHexString(manageBuffer[1]) }; //Header + Body
            return apduArray;
        }

        /// <summary>
        /// Send R-APDU to the contactless reader
        /// </summary>
        /// <param name="Sw1Sw2"></param>
        /// <param name="rApduData"></param>
        public void SendRAPDU(string Sw1Sw2, string rApduData)
        {
            // Both arguments are hex strings and are converted to bytes before sending.
            this.m_comSimulator.SendRapdu(CHexTools.ConvertHexStringToBytes(Sw1Sw2), CHexTools.ConvertHexStringToBytes(rApduData));
        }

        /// <summary>
        /// Send an WTX request to the contactless reader
        /// </summary>
        /// <param name="mode">Mode true = ISO14443_4, false = ISO14443_3</param>
        /// <param name="value">Defines the value of the WTX</param>
        public void SendWTXRequest(byte mode, uint value)
        {
            // The WTX mode comes from the byte, and its value is set before sending.
            CSimWTX wtxMode = CSimWTX.GetFromMode(mode);
            wtxMode.WTXValue = value;
            this.m_comSimulator.SendWtxRequest(wtxMode);
        }

        /// <summary>
        /// Configure the NFC communication of the contactless simulator.
        /// </summary>
        public void NfcConfigure()
        {
            // The settings are fixed: target mode, type B, 106 kbit/s.
            m_comSimulator.NfcConfigure(EClNfcComMode.EN_CL_NFC_COM_MODE_TARGET, EClNfcComType.EN_CL_NFC_COM_TYPE_B, EClDataRateTx.EN_CL_106_KBPS);
        }

        /// <summary>
        /// Add contactless filter in order to receive only frame satisfying the defined filter
        /// </summary>
        /// <param name="filterType">Type of the filter that we want to use</param>
        /// <param name="filterElements">Value that we want to filter</param>
        public void AddFilter(CClFilterType filterType, int filterElements)
        {
            m_comSimulator.AddFilter(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), filterType, filterElements);
        }

        #region Interface ISimulator member

        public CSimEvent[] AvailableEvents
        {
            get { return m_availableEvents; }
        }

        #endregion

        #region Interface ISimulatorLlEmvco14443 member

        public string SimAddRule(CSimProtocol protocol, CSimEvent simEvent, int timing, int timingUnit, int executionCounter, int RFU1, int RFU2, int ruleDataType, int ruleDataSize, string ruleDataBuffer, int remoteOrderSize, string remoteOrder)
        {
            return m_comSimulator.SimAddRule(protocol, simEvent, timing, timingUnit, executionCounter, RFU1, RFU2,
                         ruleDataType, ruleDataSize, ruleDataBuffer, remoteOrderSize, remoteOrder);
        }

        public void SimRemoveRule(CSimProtocol protocol, string ruleId)
        {
            m_comSimulator.SimRemoveRule(protocol, ruleId);
        }

        /// <summary>
        /// Generates an HEX string that can be sent to the SimAddRule() method in order to send a specific Response
        /// </summary>
        /// <param name="param1">32-bit for Mute command, Comparison Mask for Standard Filtering Command</param>
        /// <param name="buffer">Buffer of Data to be compared for Response</param>
        /// <returns>Frame that can be sent to arguments 6 to 11 (Counter to Buffer length) of SimAddRule()</returns>
        public string CreateRuleDataBuffer(int param1, string buffer)
        {
            string SECOND_BUFFER = new String('C', 515);

            string firstBuffer = CHexTools.IntToHex(param1);

            //TEMPORARY STRING THAT WILL BE CONCATENATED TO STRING firstBuffer:
            string tmp;

            tmp = new String('F', buffer.Length);

            // The first half is the hex of param1, then one 'F' per character of buffer, then 'C'
            // padding. For example, an 8-character hex and an 8-character buffer give 8 + 8 + 500
            // = 516.
            string Buf32 = firstBuffer + tmp + SECOND_BUFFER.Substring(firstBuffer.Length + tmp.Length - 1);
            // The second half is "CCCC", then buffer, then 512 - buffer.Length 'C's. A buffer
            // longer than 512 characters makes Substring throw.
            string Buf256 = "CCCC" + buffer + SECOND_BUFFER.Substring(buffer.Length + 3);

            return Buf32 + Buf256;
        }
        #endregion
    }
}
