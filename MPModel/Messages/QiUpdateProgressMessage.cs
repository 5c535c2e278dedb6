namespace MPModel.Messages
{
    /// <summary>
    /// Progress of a Qi firmware update, sent through the messenger.
    /// </summary>
    public class QiUpdateProgressMessage
    {
        /// <summary>Progress, in percent.</summary>
        public int ProgressValue { get; set; }

        /// <summary>Arguments of the board's final answer.</summary>
        public string[] ResultArgs { get; set; }
    }
}
