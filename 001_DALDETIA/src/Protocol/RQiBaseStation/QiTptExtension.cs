/*
 * Maps each EQiTPT value to its display label; any value without a case throws
 * ArgumentOutOfRangeException.
 */
using System;

namespace DALDETIA.Protocol.RQiBaseStation
{
  public static class QiTptExtension
  {
    public static string Name(this EQiTPT tpt)
    {
      switch (tpt)
      {
        case EQiTPT.TPT1:
          return "TPT#1";
        case EQiTPT.TPT2:
          return "TPT#2";
        case EQiTPT.TPTMP1:
          return "TPT#MP1";
        default:
          throw new ArgumentOutOfRangeException("tpt", tpt, null);
      }
    }
  }
}
