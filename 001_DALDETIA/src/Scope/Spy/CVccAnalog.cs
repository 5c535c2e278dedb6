/*
 * Holds an analog Vcc range and value with an on/off flag, starting at 100 to 5000 with value 200
 * and inactive.
 */
namespace DALDETIA.Scope.Spy
{
    public class CVccAnalog
    {
        #region Constants

        private const int VCC_ANA_MAX = 5000;
        private const int VCC_ANA_MIN = 100;
        private const int VCC_ANA_DEFAULT = 200;

        #endregion

        #region Attributes

        private int m_vccAnaMax;
        private int m_vccAnaValue;
        private int m_vccAnaMin;
        private bool m_vccAnaActivated;

        #endregion


        #region Properties

        public int Max
        {
            get { return m_vccAnaMax; }
            set { m_vccAnaMax = value; }
        }
        public int Min
        {
            get { return m_vccAnaMin; }
            set { m_vccAnaMin = value; }
        }
        /// <summary>
        /// No setter checks the others, so Value can be set outside Min and Max, and Min above Max;
        /// callers must keep that order themselves.
        /// </summary>
        public int Value
        {
            get { return m_vccAnaValue; }
            set { m_vccAnaValue = value; }
        }
        public bool Activate
        {
            get { return m_vccAnaActivated; }
            set { m_vccAnaActivated = value; }
        }

        #endregion

        #region Constructor

        public CVccAnalog()
        {
            m_vccAnaMax = VCC_ANA_MAX;
            m_vccAnaMin = VCC_ANA_MIN;
            m_vccAnaValue = VCC_ANA_DEFAULT;
            m_vccAnaActivated = false;
        }
        #endregion
    }
}
