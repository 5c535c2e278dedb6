/*
 * Names kinds of Qi antenna parameters; Unknown is the last member.
 */
namespace DALDETIA.Accessories.Qi
{
  public enum EQiAntennaMpzParameterType
  {
    PrimaryTool,
    SecondaryTool,
    Coil,
    Wire,
    Param,
    Core,
    Unknown
  }
}
