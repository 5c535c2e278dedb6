/*
 * Two SWP transfer modes, buffer (0) and frame (1), by implicit order.
 */
namespace DALDETIA.Protocol.RSwp
{
    public enum ESwpCpTransfertMode
    {
        SWP_CP_TRANSFER_BUFFER,
        SWP_CP_TRANSFER_FRAME,
    }
}
