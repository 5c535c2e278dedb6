namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// RF frame record, with the format of the header it follows and its rank after that header.
    /// </summary>
    public class RfMeasureRecord : AbstractSpyRecord
    {
        /// <summary>True when the header received before this record is byte-swapped.</summary>
        public bool IsSwappedHeader { get; set; }

        /// <summary>Rank of the record after its header, from 1.</summary>
        public int ReceivedEventsNumber { get; set; }
    }
}
