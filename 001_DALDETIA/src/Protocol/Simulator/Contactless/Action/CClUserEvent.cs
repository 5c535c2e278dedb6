/*
 * Describes one user-event step of a contactless simulation and turns it into the text command the
 * simulator receives: the user-event code followed by the selected event's integer value. Only the
 * coupler constructor fills the list of selectable events; the parameterless constructor leaves it
 * empty.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.Protocol.Sequencer;

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    /// <summary>
    /// Simulate the sending of a Rx event signal with the Index User_Event_x.
    /// The simulation for Reception is ignored.
    /// </summary>
    [CSimAction(ESimCategory.UserEventCl, ESimAction.UserEventCl)]
    public class CClUserEvent : CSimActionBase, ISimulatorAction
    {
        #region data members

        /// <summary>
        /// Holds the default value of EUserEvent until UserEvent is set, and Command emits that
        /// value.
        /// </summary>
        private EUserEvent m_UserEvent;
        private List<EUserEvent> m_listUserevent = new List<EUserEvent>();

        #endregion

        #region ctor

        public CClUserEvent()
        {
        }

        /// <summary>
        /// Constructor taking ICoupler as parameter
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        public CClUserEvent(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");

            // Fills the eight choices User_Event_0 to User_Event_7 in that order. The coupler is
            // only checked for null and is not kept.
            m_listUserevent.Clear();

            // Prepare the user events list
            m_listUserevent.Add(EUserEvent.User_Event_0);
            m_listUserevent.Add(EUserEvent.User_Event_1);
            m_listUserevent.Add(EUserEvent.User_Event_2);
            m_listUserevent.Add(EUserEvent.User_Event_3);
            m_listUserevent.Add(EUserEvent.User_Event_4);
            m_listUserevent.Add(EUserEvent.User_Event_5);
            m_listUserevent.Add(EUserEvent.User_Event_6);
            m_listUserevent.Add(EUserEvent.User_Event_7);
        }

        #endregion

        #region properties

        public EUserEvent UserEvent
        {
            get
            {
                return this.m_UserEvent;
            }
            set
            {
                if (this.m_UserEvent != value)
                {
                    this.m_UserEvent = value;
                    OnPropertyChanged();
                }
            }
        }

        public List<EUserEvent> ListUserEvent
        {
            get
            {
                return m_listUserevent;
            }
            // Replaces the list without raising a property change, and accepts null.
            set
            {
                m_listUserevent = value;
            }
        }
        #endregion

        #region ISimAction Members

        /// <summary>
        /// Gets the command
        /// </summary>
        string ISimulatorAction.Command
        {
            // The enum is cast to its underlying integer, so the command text depends on
            // EUserEvent's numeric values, not on its names.
            get { return CContactlessSimulator.TSCN_DO_USER_EVENT + " " + (int) m_UserEvent; }
        }

        #endregion
    }
}
