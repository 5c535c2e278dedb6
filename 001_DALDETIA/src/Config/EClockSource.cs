/*
 * Clock source codes 0x01 and 0x02, shown by their EnumDisplayName text through EnumTypeConverter.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.Config
{
  [System.ComponentModel.TypeConverter(typeof(EnumTypeConverter))]
  public enum EClockSource
  {
    [EnumDisplayName("Internal")]
    Internal = 0x01,
    [EnumDisplayName("External")]
    External = 0x02
  }
}
