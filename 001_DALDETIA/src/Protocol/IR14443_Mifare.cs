using System;
using DALDETIA.Protocol.RMifare;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Kept only as an alias of IRMifare, as CR14443_Mifare is of CRMifare.
    /// </summary>
    [Obsolete("Use DALDETIA.Protocol.RMifare.IRMifare instead")]
    public interface IR14443_Mifare : IRMifare
    {
    }
}
