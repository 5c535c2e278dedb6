/*
 * Builds the fixed argument string for adjusting a type F receiver: every call returns "5 8 0 0 0
 * 0 ", and, unlike the type B variant, it appends no base arguments.
 */
using System.Text;

namespace DALDETIA.CyriRia.Misc
{
  /// <summary>Classe to adjust the receiver of a remote type F card.</summary>
  public class AdjustRxParametersTypeF : AdjustRxParameters
  {
    private const int TYPE_F = 5;
    private const int CMD_FELICA_POLLING = 8;

    internal override string  GetArguments()
    {
      var sb = new StringBuilder();

      sb.Append(TYPE_F);
      sb.Append(" ");
      sb.Append(CMD_FELICA_POLLING);
      sb.Append(" ");
      sb.Append(0x00);
      sb.Append(" ");
      sb.Append(0x00);
      sb.Append(" ");
      sb.Append(0x00);
      sb.Append(" ");
      sb.Append(0x00);
      sb.Append(" ");
      // Appends nothing, so the result ends with the preceding space.
      sb.Append(string.Empty);

      return sb.ToString();
    }
  }
}
