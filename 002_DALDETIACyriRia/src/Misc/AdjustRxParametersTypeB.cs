using System.Text;

namespace DALDETIA.CyriRia.Misc
{
  /// <summary>Classe to adjust the receiver of a remote type B card.</summary>
  public class AdjustRxParametersTypeB : AdjustRxParameters
  {
    #region Private Const
    private const int TYPE_B = 2;
    private const int CMD_REQB = 5;
    private const int CMD_WUPB = 6;
    private const int CMD_ATTRIB = 7;
    #endregion

    /// <summary>Constructor</summary>
    public AdjustRxParametersTypeB()
    {
      SendWupB = false;
      SendAttrib = true;
    }

    /// <summary>In type B, you must SendWupB or SendReqB</summary>
    public bool SendWupB { get; set; }

    /// <summary>Send Attrib during type B loop</summary>
    public bool SendAttrib { get; set; }

    internal override string GetArguments()
    {
      var sb = new StringBuilder();

      // Arguments go out as type, poll command, optional ATTRIB command and a fixed 0, then the
      // base arguments; the coupler reads them by position, so this order must not change.
      sb.Append(TYPE_B);
      sb.Append(" ");
      // Exactly one of WUPB or REQB is sent; with SendWupB false (the default) the loop polls with
      // REQB.
      sb.Append(SendWupB ? CMD_WUPB : CMD_REQB);
      sb.Append(" ");
      // A 0 in this slot means no ATTRIB is sent after the poll.
      sb.Append(SendAttrib ? CMD_ATTRIB : 0x00);
      sb.Append(" ");
      sb.Append(0x00);
      sb.Append(" ");
      sb.Append(base.GetArguments());

      return sb.ToString();
    }
  }
}
