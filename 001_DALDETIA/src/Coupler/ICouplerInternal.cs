using MPModel.Interfaces;
using DALDETIA.CyriRia;

namespace DALDETIA.Coupler
{
    //============================================================================
    /// <summary>
    /// Interface that MUST be added to each coupler, to avoid fail cast exception
    /// </summary>
    internal interface ICouplerInternal
    {
        /// <summary>
        /// Injects the database the coupler uses; set it before using members that depend on it.
        /// </summary>
        void SetDB(IDB db);

        //============================================================================
        // Properties
        ISynchCommunicator Communicator { get; }
        /// <summary>
        /// Communication objects for the configuration and motherboard channels, exposed only
        /// inside this assembly.
        /// </summary>
        CComConfig ComConfig { get; }
        CComMotherBoard ComMotherboard { get; }
    }
}
