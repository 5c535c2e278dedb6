/*
 * Supplies the parameter set for the contactless simulator, a subclass of the event-holding base
 * whose Default property builds an instance preselected with seven ISO events.
 */
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{
    public class CHL14443SimParameter : CHLSimParameter
    {
        public CHL14443SimParameter(CSimEvent[] events)
            : base(events)
        {
        }

        /// <summary>
        /// Each read returns a new object with a new array, so AddEvent or RemoveEvent on one
        /// result never reaches the next.
        /// </summary>
        public static CHLSimParameter Default
        {
            get
            {
                return new CHL14443SimParameter(
                    new CSimEvent[]
                    {
                        CSimEvent.SIM_EVT_ISO_POWER_OFF,
                        CSimEvent.SIM_EVT_ISO_ATR_SENT,
                        CSimEvent.SIM_EVT_ISO_APDU_RECEIVED,
                        CSimEvent.SIM_EVT_ISO_RAPDU_SENT,
                        CSimEvent.SIM_EVT_ISO_ACK_REQUEST,
                        CSimEvent.SIM_EVT_ISO_APDU_HEADER_RECEIVED,
                        CSimEvent.SIM_EVT_ISO_PPS_REQUEST
                    });
            }
        }
    }
}
