using System.Globalization;
using System.Linq;
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
  /// <summary>Manage the Contactless simulator in high level mode.</summary>
  public abstract class CComSimulatorHighLevelMode
  {
    /// <summary>
    /// Error code the coupler returns when the wait ends with no event; it is not treated as an
    /// error.
    /// </summary>
    private const int WaitSimEventNoEvent = 390;
    protected const string Separator = " ";
    protected const string EndOfLine = "\r";

    /// <summary>This is the coupler instance.</summary>
    protected ISynchCommunicator Device;
    /// <summary>PCSC Simulator::Port Logical</summary>
    /// <remarks>Logical port number of the coupler.</remarks>
    protected byte CouplerNumber;

    #region "Simulator"
    #region Public methods
    /// <summary>Constructor to creat an object to manage the Contactless simulator.</summary>
    /// <param name="connectedDevice">Coupler connected</param>
    /// <param name="couplerNumber">Numeric value representing a coupler.</param>
    protected CComSimulatorHighLevelMode(ISynchCommunicator connectedDevice, byte couplerNumber)
    {
      Device = connectedDevice;
      CouplerNumber = couplerNumber;
    }

    /// <summary>Allow to suspend the simulator engine until an event occurs.</summary>
    /// <remarks>This function calls the SMW2 command to send a request.
    /// Parameters timeout and inProtocol are set by the arguments and the counter dwEventMask 
    /// is calculeted from the mask events table.
    /// The CParser.Parse() return the event masks ("no event" or the event occurs) and the
    /// protocol in which the event is trapped.</remarks>
    /// <param name="timeout">
    /// This specifies how long to wait (in milliseconds).
    /// At the expiration of this timeout, the pending function is returned,
    /// with a status in SMP_TIMEOUT.
    /// </param>
    /// <param name="inprotocols">Protocol in which the event have to be trapped</param>
    /// <param name="outprotocol">List of the protocol that have receive a mask </param>
    /// <returns>The status trap.</returns>
    public int WaitSimEvent(int timeout, CSimProtocol[] inprotocols, out CSimProtocol outprotocol)
    {
      outprotocol = null;

      // Protocol values are OR-ed into one mask; an empty array gives 0. For example, values 0x1
      // and 0x4 give mask 0x0005.
      long dwEventMask = inprotocols.Aggregate(0L, (current, protocol) => current | protocol.Value);

      var request = "SMW2" + Separator +
        CouplerNumber + Separator +
        timeout + Separator +
        dwEventMask.ToString("X04") +
        EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      if (result.ErrorCode != WaitSimEventNoEvent)
      {
        CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "WaitSimEvent");
        uint value;
        // Argument 1 holds the protocol in hex; if it can't be parsed, outprotocol stays null
        // while the status is still returned.
        if (uint.TryParse(result.GetArgs()[1], NumberStyles.AllowHexSpecifier, null, out value))
        {
          outprotocol = CSimProtocol.GetSimProtocolFromValue(value);
        }
        // Argument 0 is the trapped event status, read as hex.
        return CHexTools.HexToInt(result.GetArgs()[0]);
      }

      // Returns 0 when no event arrived; outprotocol is then null.
      return 0;
    }

    /// <summary>Start or restart the simulator engine. It activates the external field and performs the selection 
    /// and activation of the card.</summary>
    /// <param name="protocol">Current simulator protocol.</param>
    /// <param name="eventMask">array of Simulator event.</param>
    public void SimStart(CSimProtocol protocol, CSimEvent[] eventMask)
    {
      long dwEventMask = 0;
      // Events are OR-ed into one mask, so duplicate events have no extra effect and an empty
      // array sends 0000.
      foreach (var cSimEvent in eventMask)
      {
        dwEventMask |= (uint)cSimEvent.Value;
      }

      var request = "SMS2" + Separator +
        CouplerNumber + Separator +
        protocol.Value.ToString("X04") + Separator +
        dwEventMask.ToString("X04") +
        EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SimStart");
    }

    /// <summary>Stop the simulator engine. It deactivates the external field and performs the deselection of the card.</summary>
    /// <param name="protocol">Current simulator protocol.</param>
    public void SimStop(CSimProtocol protocol)
    {
      var request = "SMP2" + Separator + CouplerNumber + Separator + protocol.Value.ToString("X04") + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SimStop");
    }

    /// <summary>This function set SMP_INIT_TIMEOUT parameter that concerned the time-out of the wait event.</summary>
    /// <remarks>This function calls the SMPR command to send a request.</remarks>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="simParameter">Parameter to change for card simulator</param>
    public void SetSimParameter(CSimParameter simParameter)
    {
      var request = "SMPR" + Separator +
        CouplerNumber + Separator +
        simParameter.Value + Separator +
        simParameter.ParamSize + Separator +
        simParameter.ParamValue + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SetSimParameter");
    }

    /// <summary>Add the response rule to be sent for a specified protocol and event.</summary>
    /// <param name="protocol">Protocol that receives the event</param>
    /// <param name="simEvent">Event in the protocol that you will write a rule.</param>
    /// <param name="timing">
    /// Specifies the wait time. This wait time depends on the timing unit.
    /// </param>
    /// <param name="timingUnit">
    /// Specifies the unit of wait time just before sending the response buffer.
    /// </param>
    /// <param name="executionCounter">
    /// Specifies the maximum number of times the rule can be executed. 
    /// 0xFFFFFFFF (Execution infinity): the rule is always applied on events.
    /// </param>
    /// <param name="rfu1">Reserved for future use (must be set to 0).</param>
    /// <param name="rfu2">Reserved for future use (must be set to 0).</param>
    /// <param name="ruleDataType">
    /// Optional data parameter Defines the kind of additional information passed 
    /// in the data buffer.
    /// </param>
    /// <param name="ruleDataSize">
    /// Optional data parameter.
    /// This represents the number of bytes in the buffer.
    /// </param>
    /// <param name="ruleDataBuffer">
    /// Optional data parameter.
    /// Pointer to a buffer containing the additional information passed in the request
    /// that may be used when the rule is executed. The format of this buffer is
    /// given by the SMP_RULE_DATA_TYPE value.
    /// </param>
    /// <param name="remoteOrderSize">Size of the remote order data</param>
    /// <param name="remoteOrder">Pointer to a remote command</param>
    public string SimAddRule(CSimProtocol protocol,
      CSimEvent simEvent,
      int timing,
      int timingUnit,
      int executionCounter,
      int rfu1,
      int rfu2,
      int ruleDataType,
      int ruleDataSize,
      string ruleDataBuffer,
      int remoteOrderSize,
      string remoteOrder)
    {
      var request = "SMAR" + Separator +
        CouplerNumber + Separator +
        protocol.Value + Separator +
        simEvent.Value + Separator +
        timing + Separator +
        timingUnit + Separator +
        executionCounter + Separator +
        rfu1 + Separator +
        rfu2 + Separator +
        ruleDataType + Separator +
        ruleDataSize + Separator +
        ruleDataBuffer + Separator +
        remoteOrderSize + Separator +
        remoteOrder + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SimAddRule");

      // Argument 0 is the rule id the coupler assigned; pass it to SimRemoveRule later.
      return result.GetArgs()[0];
    }

    /// <summary>Remove the response rule.</summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="protocol">Protocol that receives the event</param>
    /// <param name="ruleId">Rule ID</param>
    public void SimRemoveRule(CSimProtocol protocol, string ruleId)
    {
      var request = "SMRR" + Separator + CouplerNumber + Separator + protocol.Value + Separator + ruleId + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SimRemoveRule");
    }

    /// <summary>This function adds filters to pass UID/PUPI can apply.</summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="protocol">Protocol that receives the event.</param>
    /// <param name="filterType">Filter to add.</param>
    /// <param name="filterElements">Quantity of filter.</param>
    public void AddFilter(CSimProtocol protocol, CClFilterType filterType, int filterElements)
    {
      var request = "SMAF" + Separator +
        CouplerNumber + Separator +
        protocol.Value + Separator +
        filterType.Value + Separator +
        filterElements + Separator +
        filterType.GetData() +
        EndOfLine;

      var sResponse = Device.SendString(request.ToString(CultureInfo.InvariantCulture));
      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "AddFilter");
    }

    /// <summary>This function takes back the action to be followed in the event of an event.</summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="protocol">Protocol in which the event has to be trapped</param>
    /// <param name="simEvent">Event to be handled as default</param>
    public void DefaultProtocolProc(CSimProtocol protocol, CSimEvent simEvent)
    {
      var request = "SMD2" + Separator + CouplerNumber + Separator + protocol.Value + Separator + simEvent.Value + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "DefaultProtocolProc");
    }

    /// <summary> returns the current C_APDU</summary>
    /// <returns>
    /// CAPDU [First Array] : Invariant part
    /// CAPDU [Second Array] : Variant part (conditional)
    /// </returns>
    public byte[][] GetAPDU()
    {
      var request = "SMG2" + Separator + CouplerNumber + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "GetAPDU");

      var capdu = new byte[2][];
      // Arg 0 is the total length, arg 2 the length of the variant part, and arg 1 the hex data.
      // The invariant part takes (total - variant) * 2 hex characters, e.g. total 7 and variant 2
      // give 10 characters, which is 5 bytes.
      capdu[0] = CHexTools.ConvertHexStringToBytes(result.GetArgs()[1].Substring(0,
        (int.Parse(result.GetArgs()[0]) - int.Parse(result.GetArgs()[2])) * 2));
      // When the variant length is 0, capdu[1] stays null, so callers must check it.
      if (int.Parse(result.GetArgs()[2]) != 0)
      {
        capdu[1] = CHexTools.ConvertHexStringToBytes(result.GetArgs()[3].Substring(0, int.Parse(result.GetArgs()[2]) * 2));
      }

      return capdu;
    }

    /// <summary>Send the response APDU </summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="sw1Sw2">SW1-SW2 response</param>
    /// <param name="rApduData">Data [Optional]</param>
    public void SendRapdu(byte[] sw1Sw2, byte[] rApduData)
    {
      var ligneapdudata = string.Empty;

      if(rApduData != null)
        ligneapdudata = CHexTools.ConvertBytesToHexString(rApduData);

      // The separator is added only when there is data, so a null or empty buffer sends just
      // SW1-SW2.
      if (ligneapdudata != string.Empty)
        ligneapdudata = " " + ligneapdudata;

      var request = "SMSR" + Separator + CouplerNumber + Separator + CHexTools.ConvertBytesToHexString(sw1Sw2) +
                        ligneapdudata + EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SendRAPDU");
    }

    /// <summary>Send the WTX request to the card</summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="wtx">WTX Value to apply</param>
    public void SendWtxRequest(CSimWTX wtx)
    {
      var request = "SMWX" + Separator +
        CouplerNumber + Separator +
        wtx.Value + Separator +
        wtx.WTXValue +
        EndOfLine;

      var sResponse = Device.SendString(request);

      var result = CParser.Parse(sResponse);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComSimulatorHighLevelMode", "SendWTXRequest");
    }
    #endregion

    #region Protocol Data Unit Exchange function
    /// <summary>Send a PPS response to a card.</summary>
    /// <remarks>This function have to be call after a PPS request.</remarks>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    /// <param name="pps">Data to send.</param>
    public abstract void SendPPSResponse(byte[] pps);

    /// <summary>Send a PPS Request to a card.</summary>
    /// <remarks>This process is useful for speed communication reaching, between coupler and card.</remarks>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public abstract byte[] GetPPSRequest();
    #endregion
    #endregion
  }
}
