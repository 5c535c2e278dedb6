/*
 * Declares the base contract for contactless simulators. It covers opening and closing the
 * resource, starting with a set of events and stopping, waiting for a simulation event, and
 * setting parameters or filters. WaitSimEvent takes only a timeout. The two WaitForSimEvent
 * overloads also take one expected event or a set of them, and AvailableEvents lists the events
 * this simulator exposes.
 */
using System;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia.Enumeration.ContactLess.Simulation;


namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    /// <summary>
    /// Base interface for all simulators
    /// </summary>
    public interface IClSimulator
    {
        /// <summary>
        /// Return the open state of the resource of this simulator
        /// </summary>
        bool IsOpen { get; }

        void Open();

        void Close();

        void Start(CSimEvent[] config);

        void Stop();

        CSimEvent WaitSimEvent(int timeout);

        CSimEvent WaitForSimEvent(CSimEvent[] events, int timeout);
        
        CSimEvent WaitForSimEvent(CSimEvent expectedEvent, int timeout);
        
        void DefaultProtocolProc(CSimEvent simEvent);

        #region Properties

        CSimEvent[] AvailableEvents { get; }

        #endregion

        #region Methods

        void SetSimParameter(Int64 parameterType, int parameterSize, String parameterValue);
        
        void AddFilter(CClFilterType filterType, int filterElements);
        
        #endregion
    }
}
