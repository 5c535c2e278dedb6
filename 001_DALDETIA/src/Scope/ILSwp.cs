/*
 * Exposes an S2 detection threshold that can be read and written.
 */
namespace DALDETIA.Scope
{
    public interface ILSwp
    {
        int S2DetectionThreshold { get; set; }
    }
}
