/*
 * SWP variant of ISimulator. It redeclares the same members as IIsoSimulator, hiding Name and
 * ToString with new, and adds nothing beyond them.
 */
using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.Simulator
{
    public interface ISwpSimulator : ISimulator
    {   
        void StartSimulator(CSimulatorConfig config);
       
        void StopSimulator(Int32 timeout_ms);

        void WaitSimEvent(int timeout);
        
        CSimEvent[] AvailableEvents { get; }

        new String Name { get; }

        new String ToString();
    }
}
