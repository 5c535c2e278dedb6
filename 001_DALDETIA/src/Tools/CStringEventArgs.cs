using System;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Event data carrying the name of the property that changed.
    /// </summary>
    public class CStringEventArgs : EventArgs
    {
        #region Fields

        private readonly string m_propertyName;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the event data for the given property name.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public CStringEventArgs(string propertyName)
        {
            m_propertyName = propertyName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the property that changed.
        /// </summary>
        public string PropertyName
        {
            get { return m_propertyName; }
        }

        #endregion
    }
}
