using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.Simulator
{
    /// <summary>
    /// Interface for one simulator inside the device.
    /// This can be a ISO simulator, a SWP simulator or a combined simulator.
    /// </summary>
    public interface ISimulator
    {
        /// <summary>
        /// Allocate resource to use the module
        /// </summary>
        void OpenSimulatorRessource();

        /// <summary>
        /// Closes the resource use to use the module.
        /// A module can only be close after an open
        /// </summary>
        void CloseSimulatorRessource();

        /// <summary>
        /// Return the open state of the resource of this simulator
        /// </summary>
        Boolean IsOpen { get; }
        
        /// <summary>
        /// Open and Close are separate from OpenSimulatorRessource and CloseSimulatorRessource.
        /// </summary>
        void Open();

        void Close();

        /// <summary>
        /// Starts the simulation with the given configuration.
        /// </summary>
        void StartSimulator(CSimulatorConfig config);

        /// <summary>
        /// Stop a simulation process
        /// </summary>
        /// <param name="timeout_ms">Stop timeout (ms).</param>
        void StopSimulator(Int32 timeout_ms);

        /// <summary>
        /// Waits up to timeout for a simulation event.
        /// </summary>
        void WaitSimEvent(Int32 timeout);

        /// <summary>
        /// Get available simulator events
        /// </summary>
        CSimEvent[] AvailableEvents { get; }

        /// <summary>
        /// Get the name
        /// </summary>
        String Name { get; }

        /// <summary>
        /// ToString function overriden for simulator description
        /// </summary>
        /// <returns>A string describing the simulator</returns>
        new String ToString();
    }
}
