/*
 * Declares read-only queries a contactless coupler exposes about its card emulation types,
 * trigger-in sequencing and spy features.
 */
using System.Collections.Generic;
using DALDETIA.Annotations;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Coupler.CouplerType
{
    //============================================================================
    /// <summary>
    /// Basic functionality for contactless couplers (MPXXXP, MPXXXMC, MPXXXNA)
    /// </summary>
    public interface ICouplerContactless
    {
        /// <summary>
        /// UsedImplicitly tells JetBrains code analysis that the member is used without a visible
        /// call, so it is not flagged as unused.
        /// </summary>
        [UsedImplicitly]
        List<CClCardType> GetCardEmulationCardType();
        //============================================================================
        // Properties
        bool CardEmulationSequencerWaitTrigInAvailable { get; }
        [UsedImplicitly]
        bool AdvancedSpyFeature { get; }
        bool ObsoleteDualAntennaAvailable { get; }
    }
}
