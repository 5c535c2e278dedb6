namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// ISO, UART or user event record, with the format of the header it follows and its rank after
    /// that header.
    /// </summary>
    public class EventRecord : AbstractSpyRecord
    {
        /// <summary>True when the header received before this event is byte-swapped.</summary>
        public bool IsSwappedHeader { get; set; }

        /// <summary>True when the event uses the 64-bit format.</summary>
        public bool Is64BitsEvent { get; set; }

        /// <summary>Rank of the event after its header, from 1.</summary>
        public int ReceivedEventsNumber { get; set; }
    }
}
