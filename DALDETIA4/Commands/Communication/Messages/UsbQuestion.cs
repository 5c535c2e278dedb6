namespace DALDETIA4.Commands.Communication.Messages
{
    /// <summary>
    /// Published through <see cref="DALDETIA4.Tools.MpEventAggregator"/> for each text sent to the
    /// device over USB, and for each progress text of a long operation (e.g. "upload progress 50%").
    /// </summary>
    public class UsbQuestion
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        /// <param name="message">Text sent or progress text.</param>
        public UsbQuestion(string message)
        {
            Message = message;
        }

        /// <summary>Text sent or progress text.</summary>
        public string Message { get; private set; }
    }
}
