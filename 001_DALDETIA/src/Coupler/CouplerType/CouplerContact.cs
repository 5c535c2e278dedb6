/*
 * Base class for contact couplers: its constructors only pass the coupler number, resource ID,
 * optional simulator resource ID and communicator on to CCoupler, and its one method lists the
 * card contacts the sequencer may drive, which subclasses can override.
 */
using System.Collections.Generic;
using DALDETIA.Protocol;
using MPModel.Interfaces;
using DALDETIA.SmartCard;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Coupler.CouplerType
{
    /// <summary>
    ///  Base class of the contact couplers
    /// </summary>
    public abstract class CouplerContact: CCoupler, ICouplerContact
    {
        protected CouplerContact (byte couplerNumber, int resourceID, ISynchCommunicator communicator) 
            : base(couplerNumber, resourceID, communicator)
        {}

        /// <summary>
        /// Same as the plain constructor, but it also hands the simulator resource ID to the base
        /// class.
        /// </summary>
        protected CouplerContact(byte couplerNumber, int resourceID, int SimulatorResourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, SimulatorResourceID, communicator)
        { }

        /// <summary>
        /// Gives the smartcard contacts usable by the sequencer.
        /// </summary>
        /// <returns>Returns all the contacts except C5</returns>
        public virtual List<EPin> GetSequencerContactAvailable()
        {
            // A new list is built on each call, so a caller that edits the returned list does not
            // change later results; C5 is the one contact left out.
            return new List<EPin>()
                       {
                           EPin.C1,
                           EPin.C2,
                           EPin.C3,
                           EPin.C4,
                           EPin.C6,
                           EPin.C7,
                           EPin.C8
                       };
        }
    }
}
