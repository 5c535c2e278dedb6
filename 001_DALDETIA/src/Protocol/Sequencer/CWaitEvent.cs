/*
 * Describes a sequencer step that waits for a chosen event and a number of characters, and renders
 * it as a WAIT EVENT command. Each instance builds its own list of every EWaitEvent value so the
 * UI can offer the choices. The character-count bounds are fixed at 1 to 512 and exposed
 * read-only, without being enforced by the setter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DALDETIA.Coupler;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer
{
    [CSeqAction(ESeqCategory.Wait, ESeqAction.WaitEvent)]
    public class CWaitEvent : CSeqActionBase, ISequenceAction
    {
        #region Fields

        /// <summary>
        /// Filled by either constructor from the values in m_ArraylistWaitEvent. Each instance gets
        /// its own list.
        /// </summary>
        private List<EWaitEvent> m_listWaitEvent = new List<EWaitEvent>();
        private EWaitEvent m_waitEvent = EWaitEvent.C1_FALLING_EDGE;
        private int m_nbCharacters = 1;
        private int m_nbCharactersMin = 1;
        private int m_nbCharactersMax = 512;
        /// <summary>
        /// Enum.GetValues is evaluated once per instance in the field initializer, before any
        /// constructor body runs.
        /// </summary>
        private Array m_ArraylistWaitEvent = Enum.GetValues(typeof(EWaitEvent));

        #endregion

        #region Constructor

        public CWaitEvent()
        {
            foreach (EWaitEvent newEvent in m_ArraylistWaitEvent)
            {
                m_listWaitEvent.Add(newEvent);
            }
        }

        /// <summary>
        /// The coupler argument is not used here, not even for a null check, so this constructor
        /// behaves exactly like the parameterless one.
        /// </summary>
        public CWaitEvent(ICoupler coupler)
        {
            foreach (EWaitEvent newEvent in m_ArraylistWaitEvent)
            {
                m_listWaitEvent.Add(newEvent);
            }
        }

        #endregion

        #region Property

        public EWaitEvent WaitEvent
        {
            get
            {
                return m_waitEvent;
            }

            set
            {
                if (m_waitEvent != value)
                {
                    m_waitEvent = value;
                    OnPropertyChanged();
                }
            }
        }

        public int NbCharacters
        {
            get
            {
                return m_nbCharacters;
            }

            set
            {
                if (m_nbCharacters != value)
                {
                    m_nbCharacters = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int NbCharactersMin
        {
            get { return m_nbCharactersMin; }
        }

        [XmlIgnore]
        public int NbCharactersMax
        {
            get { return m_nbCharactersMax; }
        }

        [XmlIgnore]
        public List<EWaitEvent> ListEvents
        {
            get { return m_listWaitEvent; }

        }

        #endregion

        /// <summary>
        /// Gets the Command to be sent to the coupler.
        /// </summary>
        string ISequenceAction.Command
        {
            // Writes the event as its integer value followed by the character count, e.g. an event
            // with value 2 and a count of 4 gives "WAIT EVENT 2 4".
            get { return string.Format("{0} EVENT {1} {2}", "WAIT", (int)m_waitEvent, m_nbCharacters); }
        }
    }
}
