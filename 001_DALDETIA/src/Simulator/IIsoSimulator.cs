/*
 * ISO variant of ISimulator. It redeclares StartSimulator, StopSimulator, WaitSimEvent and
 * AvailableEvents, and hides Name and ToString with new. As a result, one public member of an
 * implementing class can satisfy both declarations.
 */
using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.Simulator
{
    /// <summary>
    /// Definition of a ISO simulator.
    /// </summary>
    public interface IIsoSimulator : ISimulator
    {
        void StartSimulator(CSimulatorConfig config);

        void StopSimulator(Int32 timeout_ms);

        void WaitSimEvent(int timeout);

        CSimEvent[] AvailableEvents { get; }

        new String Name { get; }

        new String ToString();
    }
}
