/*
 * Internal simulator class with no members of its own; all behaviour comes from CHLSimulator.
 */
namespace DALDETIA.HLSimulator.Deprecated {
    internal class CHLSWPLLCSimulator : CHLSimulator, IHLSWPLLCSimulator
    {

    }
}
