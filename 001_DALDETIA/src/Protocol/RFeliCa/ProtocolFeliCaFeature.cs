/*
 * Holds a single FeliCa capability flag, settable by callers, that every new instance starts as
 * false.
 */
namespace DALDETIA.Protocol.RFeliCa
{
    public class ProtocolFeliCaFeature
    {
        public ProtocolFeliCaFeature()
        {
            FeliCaDutyCycleAndBitCodingProgrammable = false;
        }

        public bool FeliCaDutyCycleAndBitCodingProgrammable { get; set; }
    }
}
