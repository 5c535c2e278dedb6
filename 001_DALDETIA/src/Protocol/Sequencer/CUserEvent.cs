namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Protocol.Sequencer;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// CUserEvent.
    /// </summary>
    [CSeqAction(ESeqCategory.UserEvent, ESeqAction.UserEvent)]
    public class CUserEvent : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// User event.
        /// </summary>
        private EUserEvent m_UserEvent;

        /// <summary>
        /// List of user event available.
        /// </summary>
        private List<EUserEvent> m_listUserevent = new List<EUserEvent>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CUserEvent"/> class.
        /// </summary>
        public CUserEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CUserEvent"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CUserEvent(ICoupler coupler)
        {
            // The coupler is only checked for null; the event list does not depend on it.
            if (coupler == null)
                throw new System.ArgumentNullException("coupler");

            // Clearing keeps the list at exactly the eight events 0 to 7.
            m_listUserevent.Clear();
            m_listUserevent.Add(EUserEvent.User_Event_0);
            m_listUserevent.Add(EUserEvent.User_Event_1);
            m_listUserevent.Add(EUserEvent.User_Event_2);
            m_listUserevent.Add(EUserEvent.User_Event_3);
            m_listUserevent.Add(EUserEvent.User_Event_4);
            m_listUserevent.Add(EUserEvent.User_Event_5);
            m_listUserevent.Add(EUserEvent.User_Event_6);
            m_listUserevent.Add(EUserEvent.User_Event_7);
        }

        /// <summary>
        /// Gets or sets the user event.
        /// </summary>
        /// <value>The user event.</value>
        public EUserEvent UserEvent
        {
            get { return m_UserEvent; }
            set
            {
                if (m_UserEvent != value)
                {
                    m_UserEvent = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets a list of available User Events.
        /// </summary>
        /// <value>The user events available.</value>
        public List<EUserEvent> ListUserEvent
        {
            get { return m_listUserevent; }
            // Not XmlIgnore, so the list is serialized; on load the serializer can add entries to
            // the list the constructor created.
            set { m_listUserevent = value; }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // The event is sent as its int value.
                string frame = "USEREVENT " + (int)m_UserEvent;
                return frame;
            }
        }
    }
}
