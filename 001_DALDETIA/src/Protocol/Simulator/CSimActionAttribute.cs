using System;

namespace DALDETIA.Protocol.Simulator
{
    /// <summary>
    /// The SimAction Attribute to describe an SimAction Action
    /// </summary>
    public class CSimActionAttribute : Attribute
    {
        /// <summary>
        /// The category.
        /// </summary>
        private ESimCategory m_category;

        /// <summary>
        /// The ESimAction.
        /// </summary>
        private ESimAction m_action;

        /// <summary>
        /// Initializes a new instance of the CSimActionAttribute class.
        /// </summary>
        public CSimActionAttribute(ESimCategory category, ESimAction action)
        {
            // Category and action are fixed when the attribute is applied; setters exist for
            // property syntax.
            m_category = category;
            m_action = action;
        }

        #region properties

        /// <summary>
        /// Gets or sets the Category associated with defined ESimAction cmd.
        /// </summary>
        public ESimCategory Category
        {
            get
            {
                return m_category;
            }
            set
            {
                m_category = value;
            }
        }

        /// <summary>
        /// Gets or sets the ESimAction associated with this attribut.
        /// </summary>
        public ESimAction Action
        {
            get
            {
                return m_action;
            }
            set
            {
                m_action = value;
            }
        }
        #endregion
    }
}
