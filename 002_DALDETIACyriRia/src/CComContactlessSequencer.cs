using System.Globalization;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using MPModel.Enums;

namespace DALDETIA.CyriRia
{
  /// <summary>ubclass to manage the behavoir of the couplers.</summary>
  public class CComContactlessSequencer
  {
    /// <summary>Infinite time out for user</summary>
    public const int INFINITE_TIMEOUT_USER = -1;

    private const int RetOk = 0;
    /// <summary>
    /// Sequence type sent with SCOP; RetOk (0) doubles as the trailing argument of that request.
    /// </summary>
    private const int SequenceTypeConventional = 2;

    private const string Separator = " ";
    private const string EndLine = "\r";

    private readonly ISynchCommunicator _device;
    private readonly byte _couplerNumber;

    private bool _sequencerOpened;

    /// <summary>Id of the current sequencer</summary>
    public int SequenceId { get; private set; }

    /// <summary>Constructor to creat an object to manage the couplers in high level mode.</summary>
    /// <param name="connectedDevice">Coupler connected</param>
    /// <param name="couplerNumber">Numeric value representing a coupler.</param>
    public CComContactlessSequencer(ISynchCommunicator connectedDevice, byte couplerNumber)
    {
      _device = connectedDevice;
      _couplerNumber = couplerNumber;
      // -1 marks "no sequence open"; OpenSequence replaces it with the id from the coupler.
      SequenceId = INFINITE_TIMEOUT_USER;
      _sequencerOpened = false;
    }

    /// <summary>Allow to add a command to the list of commands for a sequencer</summary>
    /// <param name="sequenceId">Id of the sequencer</param>
    /// <param name="command">Command to add</param>
    public void AddToSequence(int sequenceId, string command)
    {
      string request =
        "SCAD" + Separator + _couplerNumber + Separator + sequenceId.ToString("X") + Separator + command + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSequencer", "AddToSequence");
    }

    /// <summary>Specify to the coupler we want to use a sequencer and create this at the coupler level</summary>
    public int OpenSequence()
    {
      string request =
        "SCOP" + Separator + _couplerNumber + Separator + SequenceTypeConventional + Separator + RetOk + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSequencer", "OpenSequence");

      string[] args = result.GetArgs();
      // A success code with no id still counts as a failed open.
      if (args==null || args.Length <= 0)
      {
        throw new CMPException(EErrorCode.ErrorOpenSequence, "CComContactLessSequencer", "OpenSequence");
      }

      int sequenceId;
      // The coupler returns the id in hex; parsing it as decimal would give the wrong id or fail.
      if (!int.TryParse(args[0], NumberStyles.HexNumber, null, out sequenceId))
      {
        throw new CMPException(EErrorCode.ErrorOpenSequence, "CComContactLessSequencer", "OpenSequence");
      }

      SequenceId = sequenceId;
      // Only a successful open sets this flag, so CloseLastSequence does nothing unless an id was
      // actually received.
      _sequencerOpened = true;

      return sequenceId;
    }

    /// <summary>Execute the sequence specify</summary>
    /// <param name="sequenceId">ID of the sequence to execute</param>
    /// <param name="rfu">Parameters for the execution of the sequence</param>
    public void ExecuteSequence(int sequenceId, int rfu)
    {
      string request =
        "SCEX" + Separator + _couplerNumber + Separator + sequenceId.ToString("X") + Separator + rfu + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSequencer", "ExecuteSequence");
    }

    /// <summary>Close the sequence specify</summary>
    /// <param name="sequenceId">ID of the sequence to stop and close</param>
    public void CloseSequence(int sequenceId)
    {
      string request =
        "SCCL" + Separator + _couplerNumber + Separator + sequenceId.ToString("X") + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);
      // Local state is reset before the error check, so the sequence counts as closed even if the
      // coupler reports an error and an exception follows.
      SequenceId = INFINITE_TIMEOUT_USER;
      _sequencerOpened = false;
      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSequencer", "CloseSequence");
    }

    /// <summary>Close the sequence register</summary>
    public void CloseSequence()
    {
      CloseLastSequence();
    }

    /// <summary>Stop the sequence specify</summary>
    /// <remarks>This function sends the command only if the previous sequence have been opened.</remarks>
    public void CloseLastSequence()
    {
      if (_sequencerOpened)
      {
        // Closes the id stored at the last open; if the sequence is already closed, no command is
        // sent.
        CloseSequence(SequenceId);
      }
    }

    /// <summary>Ask the sequencer if he's idle or not</summary>
    /// <exception cref="CComException">Failed to communicate with the module.</exception>
    public bool IsIdleSequencer()
    {
      string request =
        "SCST" + Separator + _couplerNumber + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      // Any non-zero code, including communication errors, reads as busy; no exception is raised
      // here.
      return (result.ErrorCode == RetOk);
    }

    /// <summary>Allow to abort the sequence execution</summary>
    /// <exception cref="CMPException">Failed to send or receive the command.</exception>
    public void AbortSequence()
    {
      string request =
        "SCAB" + Separator + _couplerNumber + EndLine;

      string response = _device.SendString(request);

      CParseResult result = CParser.Parse(response);

      CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSequencer", "AbortSequence");
    }
  }
}
