/*
 * Connection transport codes: TCP/IP 0, USB 1, serial RS-232 2.
 */
namespace DALDETIA
{
  public enum EConnectionType
  {
    Tcp_Ip = 0,
    Usb = 1,
    Serial_Rs232 = 2
  }
}
