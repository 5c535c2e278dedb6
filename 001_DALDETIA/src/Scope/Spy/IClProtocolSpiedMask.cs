using System.Collections.Generic;

namespace DALDETIA.Scope.Spy
{
    /// <summary>
    /// Mask for Sniff RF or Spy
    /// </summary>
    public interface IClProtocolSpiedMask
    {
        /// <summary>
        /// List of spy events
        /// </summary>
        List<CClProtocolSpiedEvents> Mask { get; set; }

        /// <summary>
        /// Add an event in the mask
        /// </summary>
        /// <param name="protocolEvent">Event to be added</param>
        void AddEvent(CClProtocolSpiedEvents protocolEvent);

        /// <summary>
        /// Removes an event in the mask
        /// </summary>
        /// <param name="protocolEvent">Event to be removed</param>
        void RemoveEvent(CClProtocolSpiedEvents protocolEvent);
    }
}
