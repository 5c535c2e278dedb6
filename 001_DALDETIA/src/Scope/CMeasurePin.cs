namespace DALDETIA.Scope
{
    using System;
    using System.Collections.Generic;
    using DALDETIA.CyriRia;
    using DALDETIA.SmartCard;

    /// <summary>
    /// Class with measure pins. 
    /// </summary>
    public class CMeasurePin
    {
        /// <summary>
        /// Maps each supported current range to a display string. The dictionary is held by
        /// reference, not copied.
        /// </summary>
        private Dictionary<ECurrentRange, String> m_ranges;
        private EPin m_pin;

        /// <summary>
        /// Initializes a new instance of the <see cref="CMeasurePin" /> class.
        /// </summary>
        /// <param name="pin">The pin.</param>
        /// <param name="ranges">The ranges.</param>
        public CMeasurePin(EPin pin, Dictionary<ECurrentRange, String> ranges)
        {
            m_pin = pin;
            m_ranges = ranges;
        }

        public EPin Pin
        {
            get { return m_pin; }
        }

        public Dictionary<ECurrentRange, String> Ranges
        {
            get { return m_ranges; }
        }
    }
}
