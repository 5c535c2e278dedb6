/*
 * Concrete parameter type that MpzReader creates for every non-TPT antenna.
 */
namespace DALDETIA.Accessories.Qi
{
    internal class TprMpzParameter : AbstractMpzParameter
    {
    }
}
