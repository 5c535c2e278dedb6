namespace MPModel.Messages
{
    /// <summary>
    /// Announces a communication error with a device.
    /// </summary>
    public class CommunicationErrorMessage
    {
    }
}
