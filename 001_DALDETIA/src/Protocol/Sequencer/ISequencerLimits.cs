
/*
 * Internal interface that exposes a read-only CSequencerInfo instance.
 */
namespace DALDETIA.Protocol.Sequencer
{
    internal interface ISequencerLimits
    {
        CSequencerInfo SequencerInfo { get; }
    }
}
