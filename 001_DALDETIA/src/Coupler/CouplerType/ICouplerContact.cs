using System.Collections.Generic;
using DALDETIA.SmartCard;

namespace DALDETIA.Coupler.CouplerType
{
    //============================================================================
    /// <summary>
    /// Basic functionality for contact couplers (MPXXXM, MPXXXC)
    /// </summary>
    public interface ICouplerContact
    {
        //============================================================================
        // Public methods
        List<EPin> GetSequencerContactAvailable();
    }
}
