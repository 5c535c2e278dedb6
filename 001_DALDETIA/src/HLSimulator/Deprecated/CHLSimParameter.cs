/*
 * Base for simulator parameter sets: keeps the array of events a simulator reports and offers
 * lookups by value or label. It builds bitmasks by OR-ing event values, and its add and remove
 * operations replace the array with a new one. Every lookup and mask step skips null entries in
 * the array. CHLSimulator reads IsDefaultBehaviorOnSimAPDUReceivedEnabled in ApplyParameters,
 * either registering an automatic status reply for received APDUs or clearing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.CyriRia.Enumeration.Simulation;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.HLSimulator.Deprecated
{
    public abstract class CHLSimParameter
    {
        protected CSimEvent[] m_availableEvents;

        protected bool m_DefaultOnSimAPDUReceivedEnabled;

        public CHLSimParameter(CSimEvent[] events)
        {
            this.m_availableEvents = events;
            m_DefaultOnSimAPDUReceivedEnabled = false;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so writing to its elements changes this
        /// parameter set.
        /// </summary>
        public CSimEvent[] Events
        {
            get { return this.m_availableEvents; }
        }

        public bool IsDefaultBehaviorOnSimAPDUReceivedEnabled
        {
            get { return m_DefaultOnSimAPDUReceivedEnabled; }
            set { m_DefaultOnSimAPDUReceivedEnabled = value; }
        }

        /// <summary>
        /// The loop does not stop at a match, so when two entries share a value the last one is
        /// returned; no match gives null.
        /// </summary>
        public CSimEvent GetSimEventFromValue(uint eventValue)
        {
            CSimEvent result = null;
            foreach (CSimEvent evt in Events)
            {
                if (evt != null && evt.Value == eventValue)
                {
                    result = evt;
                }
            }
            return result;
        }

        /// <summary>
        /// The result follows the order of Events, not of eventValue, and a null or empty input
        /// gives an empty array.
        /// </summary>
        public CSimEvent[] GetSimEventListFromValue(long[] eventValue)
        {
            List<CSimEvent> result = new List<CSimEvent>();
            if (eventValue != null && eventValue.Length > 0)
            {
                foreach (CSimEvent evt in Events)
                {
                    if (evt != null && eventValue.Contains(evt.Value))
                    {
                        result.Add(evt);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Same rules as the value lookup: the last match wins and null means none matched; labels
        /// are compared with ordinal, case-sensitive string equality.
        /// </summary>
        public CSimEvent GetSimEventFromLabel(string eventLabel)
        {
            CSimEvent result = null;
            foreach (CSimEvent evt in Events)
            {
                if (evt != null && evt.Label == eventLabel)
                {
                    result = evt;
                }
            }
            return result;
        }

        /// <summary>
        /// Like the value lookup, this one skips null entries in Events.
        /// </summary>
        public CSimEvent[] GetSimEventListFromLabel(string[] eventValue)
        {
            List<CSimEvent> result = new List<CSimEvent>();
            if (eventValue != null && eventValue.Length > 0)
            {
                foreach (CSimEvent evt in Events)
                {
                    if (evt != null && eventValue.Contains(evt.Label))
                    {
                        result.Add(evt);
                    }
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Labels with no matching event are ignored, and a null or empty list gives mask 0.
        /// </summary>
        public long GetMaskFromEventsLabel(string[] eventsLabelList)
        {
            CSimEvent[] eventList = GetSimEventListFromLabel(eventsLabelList);

            return GetMaskFromEvents(eventList);

        }
        public long GetMaskFromAvailableEvents()
        {
            return GetMaskFromEvents(this.m_availableEvents);
        }

        public long GetMaskFromEvents(CSimEvent[] events)
        {
            long mask = 0;
            // An empty array gives 0, while a null array throws at the Length check. For example,
            // events with values 0x01 and 0x04 give 0x05, and listing one of them twice adds
            // nothing.
            if (events.Length > 0)
            {
                foreach (CSimEvent evt in events)
                {
                    if (evt != null)
                    {
                        mask |= evt.Value;
                    }
                }
            }
            return mask;
        }

        public void AddEvent(CSimEvent simEvent)
        {
            // Contains uses Equals, so an event already present is not added twice; otherwise it
            // goes at the end of a new array one element longer.
            if (!m_availableEvents.Contains(simEvent))
            {
                CSimEvent[] newEventsList = new CSimEvent[this.m_availableEvents.Length + 1];
                int i = 0;
                for (; i < this.m_availableEvents.Length; i++)
                {
                    newEventsList[i] = this.m_availableEvents[i];
                }
                newEventsList[i] = simEvent;
                this.m_availableEvents = newEventsList;
            }
        }

        public void RemoveEvent(CSimEvent simEvent)
        {
            if (this.m_availableEvents.Contains(simEvent))
            {
                // The new array is one shorter and receives, in order, every entry that differs
                // from simEvent.
                CSimEvent[] newEventsList = new CSimEvent[this.m_availableEvents.Length - 1];
                int j = 0;
                for (int i = 0; i < this.m_availableEvents.Length; i++)
                {
                    if (this.m_availableEvents[i] != simEvent)
                    {
                        newEventsList[j] = this.m_availableEvents[i];
                        j++;
                    }
                }
                this.m_availableEvents = newEventsList;
            }
        }
    }
}
