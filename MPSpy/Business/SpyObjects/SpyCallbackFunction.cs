using System.IO;
using MPSpy.Business.Enums;

namespace MPSpy.Business.SpyObjects
{
    /// <summary>
    /// Receives the spy records one by one: writes each to the spy log and, when characters are
    /// spied, keeps the character event of the last record for the caller to report.
    /// </summary>
    public class SpyCallbackFunction
    {
        #region Properties

        /// <summary>
        /// When set, ISO and UART event records are also reported as character events.
        /// </summary>
        public bool SpyChars { get; set; }

        /// <summary>
        /// Character events of the last record handled, or null when it carried none.
        /// </summary>
        public CCharEvent[] LastEventSpied { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes one record to the log as it came from the device: type and length as two int32,
        /// then the payload.
        /// </summary>
        /// <param name="type">Record type.</param>
        /// <param name="count">Length announced for the record.</param>
        /// <param name="data">Payload.</param>
        /// <param name="writer">Writer of the spy log.</param>
        public void ToCallbackFunction(uint type, uint count, byte[] data, BinaryWriter writer)
        {
            writer.Write(type);
            writer.Write(count);
            writer.Write(data);

            var dataType = (ESpyDataType)type;
            if (SpyChars && (dataType == ESpyDataType.IsoEvent || dataType == ESpyDataType.UartEvent
                             || dataType == ESpyDataType.Uart64BitsEvent))
            {
                LastEventSpied = new[] { new CCharEvent(dataType, data) };
            }
            else
            {
                LastEventSpied = null;
            }
        }

        #endregion
    }
}
