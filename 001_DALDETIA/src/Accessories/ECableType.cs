using MPModel.Tools.Enums;

namespace DALDETIA.Accessories
{
  /// <summary>
  /// Connectors use for MP6N link cable
  /// </summary>
  [System.ComponentModel.TypeConverter(typeof(EnumTypeConverter))]
  public enum ECableType
  {
    [EnumDisplayName("SMA-SMA")]
    SmaSma,
    [EnumDisplayName("SMB-SMA")]
    SmbSma,
    [EnumDisplayName("SMB-SMB")]
    SmbSmb
  }
}
