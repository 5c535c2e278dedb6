using MPSpy.Business.Enums;

namespace MPSpy.Business.SpyObjects
{
    /// <summary>
    /// A character event spied on the line (ISO or UART), as downloaded: its record type and its
    /// payload.
    /// </summary>
    public class CCharEvent
    {
        #region Constructors

        /// <summary>
        /// Creates the event.
        /// </summary>
        /// <param name="type">Record type of the event.</param>
        /// <param name="data">Payload of the event record.</param>
        public CCharEvent(ESpyDataType type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        #endregion

        #region Properties

        /// <summary>Record type of the event.</summary>
        public ESpyDataType Type { get; private set; }

        /// <summary>Payload of the event record.</summary>
        public byte[] Data { get; private set; }

        #endregion
    }
}
