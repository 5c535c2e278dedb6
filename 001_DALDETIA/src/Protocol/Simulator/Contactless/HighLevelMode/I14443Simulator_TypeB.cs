/*
 * Extends the 14443 simulator with Type B card emulation: the card is set up by its ATQB and reads
 * the reader's ATTRIB.
 */
using System;


namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    #region Type B interface

    public interface I14443Simulator_TypeB : I14443Simulator
    {
        void WaitForSimulationStartSignal(int timeout, string ATQB, CyriRia.Enumeration.Simulation.CSimEvent[] events);

        void Set14443BInitParameters(string ATQB);

        string GetAttrib();
    }

    #endregion
}
