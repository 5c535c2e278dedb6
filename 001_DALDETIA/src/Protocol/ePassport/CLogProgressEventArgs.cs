/*
 * Carries one progress message to event handlers, with the matching handler delegate nested inside
 * the class.
 */
namespace DALDETIA.Protocol.ePassport
{
    public class CLogProgressEventArgs : System.EventArgs
    {
        public string Message { get; set; }

        public CLogProgressEventArgs()
            : base()
        {
            // Starts empty rather than null, though the other constructor and the public setter
            // can still store null.
            this.Message = string.Empty;
        }

        public CLogProgressEventArgs(string message)
            : this()
        {
            this.Message = message;
        }

        public delegate void LogProgressEventHandler(object sender, CLogProgressEventArgs e);
    }
}
