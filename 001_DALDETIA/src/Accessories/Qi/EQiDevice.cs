/*
 * Names the two Qi connection units; TprConnectionUnit has value zero.
 */
namespace DALDETIA.Accessories.Qi
{
  public enum EQiDevice
  {
    TprConnectionUnit,
    TptConnectionUnit
  }
}
