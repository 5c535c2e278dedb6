using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.CyriRia
{
  /// <summary>Manage the couplers asynchronous commands.</summary>
  public class CComAsynchronous
  {
    private const string SEPARATOR = " ";
    private const string END_LINE = "\r";
    private ISynchCommunicator m_device;
    private readonly byte m_couplerNumber;

    public CComAsynchronous(ISynchCommunicator connectedDevice, byte couplerNumber)
    {
      m_device = connectedDevice;
      m_couplerNumber = couplerNumber;
    }

    /// <summary>Method to write on a pin a state</summary>
    /// <param name="pin">PIN we want to change</param>
    /// <param name="pinState">State in which we want to put the pin</param>
    public void PinWrite(EPin pin,
      EPinState pinState)
    {
      string requete = "CPWP";

      // Request layout is "CPWP <coupler> <pin> <state>\r"; pin and state are sent as the numeric
      // values of their enums.
      requete += SEPARATOR + m_couplerNumber + SEPARATOR + (int) pin + SEPARATOR + (int) pinState + END_LINE;

      string test = m_device.SendString(requete);

      CParseResult reponse = CParser.Parse(test);

      // A non-zero error code is handed to the error manager, which may throw; the response
      // carries nothing else to read.
      CErrorManager.ManageErrorCode(reponse.ErrorCode,
        "ComAsynchronous",
        "PinWrite");
    }

    /// <summary>Method to read on a pin a state</summary>
    /// <param name="pin">PIN we want to read the state</param>
    public EPinState PinRead(EPin pin)
    {
      // Returned unchanged when the coupler replies with no arguments.
      var requestStatut = EPinState.Off;

      string requete = "CPRP";

      requete += SEPARATOR + m_couplerNumber + SEPARATOR + (int) pin + END_LINE;

      string test = m_device.SendString(requete);

      CParseResult reponse = CParser.Parse(test);

      CErrorManager.ManageErrorCode(reponse.ErrorCode,
        "ComAsynchronous",
        "PinRead");

      string[] args = reponse.GetArgs();

      if(args.Length > 0)
        requestStatut = (EPinState) CHexTools.HexToInt(args[0]);

      return requestStatut;
    }

    /// <summary>Method to configure a coupler in a specific mode</summary>
    /// <param name="mode">Mode in which we want to configure the coupler</param>
    public void ModeSelect(EMode mode)
    {
      string requete = "CPMS";

      // The mode is sent as the numeric value of EMode.
      requete += SEPARATOR + m_couplerNumber + SEPARATOR + (int) mode + END_LINE;

      string test = m_device.SendString(requete);

      CParseResult reponse = CParser.Parse(test);

      CErrorManager.ManageErrorCode(reponse.ErrorCode,
        "ComAsynchronous",
        "ModeSelect");
    }
  }
}
