using System;
using MPSpy.Business.SpyObjects;

namespace DALDETIA.Tools.ExtEventArgs
{
    /// <summary>
    /// Event data carrying the character events spied last.
    /// </summary>
    public class CCharEventArrayEventArgs : EventArgs
    {
        #region Fields

        private readonly CCharEvent[] m_events;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the event data.
        /// </summary>
        /// <param name="events">Character events spied last.</param>
        public CCharEventArrayEventArgs(CCharEvent[] events)
        {
            m_events = events;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Character events spied last.
        /// </summary>
        public CCharEvent[] Events
        {
            get { return m_events; }
        }

        #endregion
    }
}
