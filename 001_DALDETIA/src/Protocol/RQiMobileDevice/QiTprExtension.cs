/*
 * Maps each EQiTPR value to its display label. Any value without a case throws
 * ArgumentOutOfRangeException.
 */
namespace DALDETIA.Protocol.RQiMobileDevice
{
  public static class QiTprExtension
  {
    public static string Name(this EQiTPR tpr)
    {
      switch (tpr)
      {
        case EQiTPR.TPR1A:
          return "TPR#1A";
        case EQiTPR.TPR1B:
          return "TPR#1B";
        case EQiTPR.TPR1C:
          return "TPR#1C";
        case EQiTPR.TPR1D:
          return "TPR#1D";
        case EQiTPR.TPR1E:
          return "TPR#1E";
        case EQiTPR.TPR1F:
          return "TPR#1F";
        case EQiTPR.TPR3:
          return "TPR#3";
        case EQiTPR.TPR5:
          return "TPR#5";
        case EQiTPR.TPR6:
          return "TPR#6";
        case EQiTPR.TPR7:
          return "TPR#7";
        // The thermal receivers use a hyphenated label with a wattage suffix instead of the '#'
        // form.
        case EQiTPR.TPRThermal:
          return "TPR-THERMAL-5W";
        case EQiTPR.TPRMP1A:
          return "TPR#MP1A";
        case EQiTPR.TPRMP1B:
          return "TPR#MP1B";
        case EQiTPR.TPRMP1C:
          return "TPR#MP1C";
        case EQiTPR.TPRMP3:
          return "TPR#MP3";
        case EQiTPR.TPRThermal15W:
          return "TPR-THERMAL-15W";
        // This also catches values cast from integers that have no EQiTPR member.
        default:
          throw new System.ArgumentOutOfRangeException("tpr", tpr, null);
      }
    }
  }
}
