namespace DALDETIA4.Commands.Communication.Messages
{
    /// <summary>
    /// Published through <see cref="DALDETIA4.Tools.MpEventAggregator"/> for each answer line
    /// received from the device over USB.
    /// </summary>
    public class UsbResponse
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        /// <param name="message">Answer line, without its line terminator.</param>
        public UsbResponse(string message)
        {
            Message = message;
        }

        /// <summary>Answer line, without its line terminator.</summary>
        public string Message { get; private set; }
    }
}
