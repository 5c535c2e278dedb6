using System.Globalization;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.CommandRemoteBuilder;
using MPModel.Enums;

namespace DALDETIA.CyriRia
{
  /// <summary>Manage the Contactless simulator</summary>
  public class CComContactlessSimulator
  {
    /// <summary>Infinite time out for user</summary>
    public const int INFINITE_TIMEOUT_USER = -1;

    private const int RetOk = 0;

    private const string Separator = " ";
    private const string EndLine = "\r";

    private readonly ISynchCommunicator _device;
    private readonly byte _couplerNumber;

    private bool _simulatorOpened;

    /// <summary>Simulator id</summary>
    public int SimulatorId { get; private set;}

    /// <summary>Constructor to creat an object to manage the Contactless simulator.</summary>
    /// <param name="connectedDevice">Coupler connected</param>
    /// <param name="couplerNumber">Index of coupler</param>
    public CComContactlessSimulator(ISynchCommunicator connectedDevice, byte couplerNumber)
    {
      _device = connectedDevice;
      _couplerNumber = couplerNumber;
      // -1 marks "no simulator open" until OpenSimulator stores the id returned by the coupler.
      SimulatorId = INFINITE_TIMEOUT_USER;
      _simulatorOpened = false;
    }

    /// <summary>Allow to add a command to the liste of command for the simulator (specifyed by the id)</summary>
    /// <param name="simulatorId">ld of the current simulator</param>
    /// <param name="command">Command to add</param>
    /// <exception cref="CComException">Failed to send or receive the command.</exception>
    public void AddToSimulator(int simulatorId, string command)
    {
      string request =
        "SCA2" + Separator + _couplerNumber + Separator + simulatorId.ToString("X") + Separator + command + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "AddToSimulator");
    }

    /// <summary>Allow to add a command to the liste of command for the simulator</summary>
    /// <param name="command">Command to add</param>
    /// <exception cref="CComException">Failed to send or receive the command.</exception>
    public void AddToSimulator(string command)
    {
      // Uses the id from the last OpenSimulator; before that, or after a close, this is -1, and
      // ToString("X") turns that into "FFFFFFFF".
      AddToSimulator(SimulatorId, command);
    }

    /// <summary>Specify the we want to open a channel at the coupler level</summary>
    /// <param name="spyMode">Mode of simulator</param>
    /// <exception cref="CComException">Failed to send or receive the command.</exception>
    public void OpenChannel(int spyMode)
    {
      string request =
        "CHOP" + Separator + _couplerNumber + Separator + spyMode + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "OpenChannel");
    }

    /// <summary>Set the channel compatibility between 106 kbps and 2-13.56 Mbps</summary>
    /// <param name="tcl2Compatibility">
    /// tcl2Compatibility = true : Compatible with 2-13.56 Mbps for Contacless Card TCL 2 in 106 kbps</br>
    /// tcl2Compatibility = false : No compatibility with Contacless Card TCL 2 in 106 kbps
    /// </param>
    /// <param name="isVolatile">
    /// isVolatile = false : the value isn't keep after the card removal,
    /// else isVolatile = true : the value is keep after the card removal
    /// </param>
    public void SetChannelCompatibility(bool tcl2Compatibility, bool isVolatile = true)
    {
      string request =
        "CHCP" + Separator + _couplerNumber + Separator + (isVolatile ? "1" : "2") + Separator +
        (tcl2Compatibility ? "1" : "0") + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "SetChannelCompatibility");
    }

    /// <summary>Get the channel compatibility between 106 kbps and 2-13.56 Mbps</summary>
    /// <param name="isVolatile">
    /// isVolatile = false : the value isn't keep after the card removal,
    /// else isVolatile = true : the value is keep after the card removal
    /// </param>
    /// <returns>
    /// True : Compatible with 2-13.56 Mbps for Contacless Card TCL 2 in 106 kbps</br>
    /// False : No compatibility with Contacless Card TCL 2 in 106 kbps
    /// </returns>
    public bool GetChannelCompatibility(bool isVolatile = true)
    {
      string request =
        "CHGP" + Separator + _couplerNumber + Separator + (isVolatile ? "1" : "2") + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "GetChannelCompatibility");

      string[] args = result.GetArgs();
      if (args == null || args.Length <= 0)
      {
        throw new CMPException(EErrorCode.ErrorComm, "CComContactLessSimulator", "GetChannelCompatibility");
      }

      int status;
      // The status is parsed as decimal; only 1 means compatible, and every other number means not
      // compatible.
      if (!int.TryParse(args[0], out status))
      {
        throw new CMPException(EErrorCode.ErrorComm, "CComContactLessSimulator", "CComContactLessSimulator");
      }

      return (status == 1);
    }

    /// <summary>Allow to close a channel.</summary>
    public void CloseChannel()
    {
      string request =
        "CHCL" + Separator + _couplerNumber + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "CloseChannel");
    }

    /// <summary>Specify to the coupler we want to use a sequencer and create this at the coupler level</summary>
    /// <returns>Returns the sequence id.</returns>
    public int OpenSimulator()
    {
      string request =
        "SCO2" + Separator + _couplerNumber + Separator + RetOk + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "OpenSimulator");

      string[] args = result.GetArgs();
      if (args == null || args.Length <= 0)
      {
        throw new CMPException(EErrorCode.ErrorOpenSimulator, "CComContactLessSimulator", "OpenSimulator");
      }

      int simulatorId;
      // The returned id is hex; see AddToSimulator.
      if (!int.TryParse(args[0], NumberStyles.HexNumber, null, out simulatorId))
      {
        throw new CMPException(EErrorCode.ErrorOpenSimulator, "CComContactLessSimulator", "OpenSimulator");
      }

      // Set only after a valid id is parsed, so a failed open leaves the previous state as it was.
      _simulatorOpened = true;
      SimulatorId = simulatorId;

      return simulatorId;
    }

    /// <summary>Executes the simulator specified (by the id) in parameter.</summary>
    /// <param name="simulatorId">id of the simulator to execute</param>
    /// <param name="timeout">Time to wait for a response in ms</param>
    public void ExecuteSimulator(int simulatorId, int timeout)
    {
      string request =
        "SCE2" + Separator + _couplerNumber + Separator + simulatorId.ToString("X") + Separator + timeout + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "ExecuteSimulator");
    }

    /// <summary>Executes the simulator </summary>
    /// <param name="timeout">Time to wait for a response in ms</param>
    public void ExecuteSimulator(int timeout)
    {
      ExecuteSimulator(SimulatorId, timeout);
    }

    /// <summary>Close the simulator specify (by the id)</summary>
    /// <param name="simulatorId">ID of the simulator to stop and close</param>
    public void CloseSimulator(int simulatorId)
    {
      string request =
        "SCC2" + Separator + _couplerNumber + Separator + simulatorId.ToString("X") + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      // Local state is reset before the error check, so a failed close still forgets the id.
      SimulatorId = INFINITE_TIMEOUT_USER;
      _simulatorOpened = false;

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "CloseSimulator");
    }

    /// <summary>Close the current Simulator (Simulator which is open)</summary>
    public void CloseSimulator()
    {
      // Unlike CloseLastSimulator, this sends SCC2 even when nothing is open, using the stored id
      // (-1 when nothing is open).
      CloseSimulator(SimulatorId);
    }

    /// <summary>Closes the simulator being opened</summary>
    /// <remarks>This function sends the command only if the previous sequence have been opened.</remarks>
    public void CloseLastSimulator()
    {
      if (_simulatorOpened)
      {
        CloseSimulator(SimulatorId);
      }
    }

    /// <summary>Allow to know if the simulator is always working</summary>
    /// <remarks>This function sends a request with a command (SCS2) to know if a simulator is always running.
    /// CParser.Parse() return RetOk (0) if the simulator isn't busy. </remarks>
    /// <returns>true if the simulator isn't busy, false if it's busy.</returns>
    /// <exception cref="CComException">Failed to send or receive the command.</exception>
    public bool IsIdleSimulator()
    {
      string request =
        "SCS2" + Separator + _couplerNumber + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      // Only code 0 counts as idle; any other code, including errors, reads as busy, and nothing
      // is thrown.
      return (result.ErrorCode == RetOk);
    }

    /// <summary>Allow to set the load modulation amplitude for card emulation.</summary>
    /// <param name="low">
    /// LMA low value</br>
    /// In dsi. Range between 0 - 90 dsi
    /// </param>
    /// <param name="high">
    /// LMA high value</br> 
    /// In dsi. Range between 0 - 90 dsi
    /// </param>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public void SetLmaForCardEmulation(int low, int high)
    {
      var request =
        "LMCE" + Separator + _couplerNumber + Separator + low + Separator + high + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "SetLmaForCardEmulation");
    }

    /// <summary>Allow to set the load modulation amplitude for Envelop Delay Measurement (EDM).</summary>
    /// <param name="low">
    /// LMA low value</br>
    /// In dsi. Range between 0 - 90 dsi
    /// </param>
    /// <param name="high">
    /// LMA high value</br>
    /// In dsi. Range between 0 - 90 dsi
    /// </param>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public void SetLmaForEmd(int low, int high)
    {
      var request =
        "LMEM" + Separator + _couplerNumber + Separator + low + Separator + high + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "SetLmaForEmd");
    }

    /// <summary>Allow to select Load Antenna for NFC.</summary>
    /// <param name="load">
    /// Load value in ohms</br> 
    /// Values equal to 0 correspond to the coupler Tuning module and indicate to the coupler 
    /// to select the load as specified in the Tuning module flash area 
    ///</param>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public void SelectLoadAntennaNfc(int load)
    {
      var request =
        "NF24" + Separator + _couplerNumber + Separator + load + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "SelectLoadAntennaNfc");
    }

    /// <summary>
    /// This function set the maximum period of time in pause for a specific card type.
    /// </summary>
    /// <param name="cardType">Card type</param>
    /// <param name="value">Max Time time pause parameter</param>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public void SetPcdPauseMax(EClCardType cardType, ushort value)
    {
      // The request text is built by ContactlessProtRemoteBuilder rather than inline as in the
      // other methods.
      var request = ContactlessProtRemoteBuilder.SDPP(_couplerNumber, cardType, value);

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "SetPcdPauseMax");
    }
  }
}
