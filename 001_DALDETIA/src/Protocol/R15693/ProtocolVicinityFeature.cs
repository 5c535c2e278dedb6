/*
 * Two feature flags for the vicinity protocol code, both false until a caller sets them.
 */
namespace DALDETIA.Protocol.R15693
{
    public class ProtocolVicinityFeature
    {
        public ProtocolVicinityFeature()
        {
            EofVicinityReaderSequencer = false;
            HighLevelCommands = false;
        }

        public bool EofVicinityReaderSequencer { get; set; }
        public bool HighLevelCommands { get; set; }
    }
}
