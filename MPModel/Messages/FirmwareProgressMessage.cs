namespace MPModel.Messages
{
    /// <summary>
    /// Progress of a firmware update, sent through the messenger.
    /// </summary>
    public class FirmwareProgressMessage
    {
        /// <summary>Progress, in percent.</summary>
        public int ProgressValue { get; set; }

        /// <summary>Texts describing the current step or the result.</summary>
        public string[] ResultArgs { get; set; }
    }
}
