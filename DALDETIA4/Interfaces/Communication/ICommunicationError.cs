using System;

namespace DALDETIA4.Interfaces.Communication
{
    /// <summary>
    /// Error of a failed exchange with the device.
    /// </summary>
    public interface ICommunicationError
    {
        /// <summary>Exception that describes the failure.</summary>
        Exception Exception { get; }
    }
}
