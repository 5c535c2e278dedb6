/*
 * Concrete parameter type that MpzReader creates for the TPT antennas.
 */
namespace DALDETIA.Accessories.Qi
{
    internal class TptMpzParameter : AbstractMpzParameter
    {
    }
}
