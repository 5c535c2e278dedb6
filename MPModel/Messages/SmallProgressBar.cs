namespace MPModel.Messages
{
    /// <summary>
    /// Progress of a short operation, sent through the messenger.
    /// </summary>
    public class SmallProgressBar
    {
        /// <summary>Progress, in percent.</summary>
        public int ProgressValue { get; set; }
    }
}
