/*
 * Maps each simulation event to at most one handler delegate and calls that handler when the event
 * is dispatched. Handlers are registered, replaced and removed per event.
 */
#region Using Directives

using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.Simulation;

#endregion

namespace DALDETIA.HLSimulator.Deprecated
{
    internal class CHLSimEventDispatcher
    {
        private Dictionary<CSimEvent, CHLDefaultSimAction.DefaultSimActionHandler> m_DicActions;

        public CHLSimEventDispatcher()
        {
            m_DicActions = new Dictionary<CSimEvent, CHLDefaultSimAction.DefaultSimActionHandler>();
        }

        /// <summary>
        /// Throws if the event already has a handler; use ChangeDispatch to replace one.
        /// </summary>
        internal void AddForDispatch(CSimEvent myEvent, CHLDefaultSimAction.DefaultSimActionHandler myDelegate)
        {
            if (!m_DicActions.ContainsKey(myEvent))
                m_DicActions.Add(myEvent, myDelegate);
            else
                throw new System.Exception("Event already added to the dispatcher");
        }

        /// <summary>
        /// Removing an event that has no handler does nothing.
        /// </summary>
        internal void CleanForDispatch(CSimEvent myEvent)
        {
            if (m_DicActions.ContainsKey(myEvent))
                m_DicActions.Remove(myEvent);
        }

        /// <summary>
        /// Only replaces an existing handler; an event without one throws instead of being added.
        /// </summary>
        internal void ChangeDispatch(CSimEvent myEvent, CHLDefaultSimAction.DefaultSimActionHandler myDelegate)
        {
            if (m_DicActions.ContainsKey(myEvent))
                m_DicActions[myEvent] = myDelegate;
            else
                throw new System.Exception("No such event in the dispatcher");
        }

        /// <summary>
        /// Events with no handler are ignored; a found handler is always called with a null
        /// argument.
        /// </summary>
        internal void Dispatch(CSimEvent myEvent)
        {
            if (m_DicActions.ContainsKey(myEvent))
                m_DicActions[myEvent](null);
        }
    }
}
