/*
 * Chooses deterministic or non-deterministic card emulation; Determinist is the default 0.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum ECardEmulationMode
    {
        Determinist = 0,
        NonDeterminist = 1
    }
}
