using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{

    /// <summary>
    /// This class presents the Simlutaion capabilities of a device / coupler
    /// </summary>
    public class CHLSimulatorInfo
    {
        /// <summary>
        /// The list reference never changes; it is exposed through InterfaceList, so callers can
        /// modify its contents directly.
        /// </summary>
        private readonly List<CSimProtocol> _interfaceList;
        /// <summary>
        /// Create
        /// </summary>
        public CHLSimulatorInfo()
        {
            _interfaceList = new List<CSimProtocol>();
        }

        /// <summary>
        /// Checks if interface simulator is implemented
        /// </summary>
        /// <param name="interfaceSimu">The interface simu.</param>
        /// <returns></returns>
        public bool IsSimulatorSupported(CSimProtocol interfaceSimu)
        {
            // Uses CSimProtocol's own equality to find the protocol.
            return _interfaceList.Contains(interfaceSimu);    
        }
        /// <summary>
        /// Adds the simulation interface supported
        /// </summary>
        /// <param name="interfaceSimu">The interface simu.</param>
        public void AddSimulationInterface(CSimProtocol interfaceSimu)
        {
            // No duplicate check; adding the same protocol twice lists it twice.
            _interfaceList.Add(interfaceSimu);
        }
        /// <summary>
        /// Clears the simulation interface.
        /// </summary>
        public void ClearSimulationInterface()
        {
            _interfaceList.Clear();
        }
        /// <summary>
        /// Gets the interface list.
        /// </summary>
        /// <value>The interface list.</value>
        public List<CSimProtocol> InterfaceList
        {
            get { return _interfaceList; }
        }

    }
}
