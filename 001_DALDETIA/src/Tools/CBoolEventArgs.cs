using System;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Event data carrying a boolean value (a new enabled state, or the success of an operation).
    /// </summary>
    public class CBoolEventArgs : EventArgs
    {
        #region Fields

        private readonly bool m_value;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the event data for the given value.
        /// </summary>
        /// <param name="value">Value carried by the event.</param>
        public CBoolEventArgs(bool value)
        {
            m_value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Value carried by the event.
        /// </summary>
        public bool Value
        {
            get { return m_value; }
        }

        #endregion
    }
}
