/*
 * Holds five independent feature flags used by the 14443 protocol code. The constructor sets each
 * to false, so a feature counts as unavailable until a caller sets its property to true.
 */
namespace DALDETIA.Protocol.R14443_Common
{
    public class Protocol14443Feature
    {
        public Protocol14443Feature()
        {
            TypeBMissingEofHandlingAvailable = false;
            DeselectAndRNakManagement = false;
            PowerLevelIndication = false;
            DynamicUidSequencerReader = false;
            AutoSwtxSequencerReader = false;
        }

        public bool TypeBMissingEofHandlingAvailable { get; set; }
        public bool DeselectAndRNakManagement { get; set; }
        public bool PowerLevelIndication { get; set; }
        public bool DynamicUidSequencerReader { get; set; }
        public bool AutoSwtxSequencerReader { get; set; }
    }
}
