using DALDETIA.SmartCard;

namespace DALDETIA.Test.OpenShort
{
    /// <summary>
    /// Plain holder for one pin's result; measure keeps the integer exactly as stored, with no
    /// scaling.
    /// </summary>
    public class COpenShortPinResult
    {
        private EPin m_pin;

        private EOpenShortPinState m_state;

        private int m_meas;

        private bool m_isTested;

        /// <summary>
        /// Sets and gets the measure of the current pin
        /// </summary>
        public int measure
        {
            set { m_meas = value; }
            get { return m_meas; }
        }
        
        /// <summary>
        /// Sets and gets the state of the current pin
        /// </summary>
        public EOpenShortPinState state
        {
            set { m_state = value; }
            get { return m_state; }
        }

        /// <summary>
        /// Sets and gets the current pin
        /// </summary>
        public EPin pin
        {
            set { m_pin = value; }
            get { return m_pin; }
        }

        /// <summary>
        /// Sets and gets true if the current pin is tested
        /// </summary>
        public bool IsTested
        {
            set { m_isTested = value; }
            get { return m_isTested; }
        }
    }
}
