using DALDETIA.CyriRia;
using DALDETIA.SmartCard;

namespace DALDETIA.Test
{
    /// <summary>
    /// With the parameterless constructor XArray stays null, and DoParametricTest rejects that; it
    /// must be set before use.
    /// </summary>
    public class CParametricTestConfig
    {
        public const EPin DEFAULT_PIN = EPin.CLK;
        public const EParametricTestMode DEFAULT_MODE = EParametricTestMode.TestBreakdown;
        public const EParametricTestDirection DEFAULT_DIRECTION = EParametricTestDirection.Forward;

        private EPin m_pin;
        private EParametricTestMode m_mode;
        private EParametricTestDirection m_direction;
        private int[] m_XArray;
        private int[] m_maxiTolerance;
        private int[] m_miniTolerance;
        /// <summary>
        /// When this is true, MaxiTolerance and MiniTolerance must match XArray in length or the
        /// test throws.
        /// </summary>
        private bool m_toleranceCheckingEnabled;

        /// <summary>
        /// Constructor of CParametricTestConfig class, with a default addressed pin CLK, a default test mode TestBreakdown and a default direction Forward
        /// </summary>
        public CParametricTestConfig()
        {
            m_pin = DEFAULT_PIN;
            m_mode = DEFAULT_MODE;
            m_direction = DEFAULT_DIRECTION;
            m_toleranceCheckingEnabled = false;
        }

        /// <summary>
        /// Constructor of CParametricTestConfig class, with the default test direction
        /// </summary>
        /// <param name="pin"></param>
        /// <param name="XArray"></param>
        public CParametricTestConfig(EPin pin, int[] XArray, EParametricTestMode mode)
        {
            m_pin = pin;
            m_XArray = XArray;
            m_mode = mode;
            m_direction = DEFAULT_DIRECTION;
            m_toleranceCheckingEnabled = false;
        }

        /// <summary>
        /// Sets and gets the pin value
        /// </summary>
        public EPin Pin
        {
            get { return m_pin; }
            set { m_pin = value; }
        }

        /// <summary>
        /// Sets and gets the test mode
        /// </summary>
        public EParametricTestMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        /// <summary>
        /// Sets and gets the direction of a parametric test
        /// </summary>
        public EParametricTestDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        /// <summary>
        /// Sets and gets the value of X
        /// </summary>
        public int[] XArray
        {
            get { return m_XArray; }
            set { m_XArray = value; }
        }

        public int[] MaxiTolerance
        {
            get { return m_maxiTolerance; }
            set { m_maxiTolerance = value; }
        }

        public int[] MiniTolerance
        {
            get { return m_miniTolerance; }
            set { m_miniTolerance = value; }
        }

        public bool ToleranceCheckingEnabled
        {
            get { return m_toleranceCheckingEnabled; }
            set { m_toleranceCheckingEnabled = value; }
        }
    }
}
