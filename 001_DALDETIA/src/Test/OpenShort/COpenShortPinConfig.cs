using DALDETIA.CyriRia;

namespace DALDETIA.Test.OpenShort
{
    public class COpenShortPinConfig
    {
        #region constants

        /// <summary>
        /// Default high and low thresholds for a new pin config; every pin starts as tested and in
        /// the CLOSE state.
        /// </summary>
        public const int VDH_DEFAULT = 1500;
        public const int VDL_DEFAULT = 300;
        public const EOpenShortPinState DEFAULT_STATE = EOpenShortPinState.CLOSE;

        #endregion

        private int m_VDH;

        private EOpenShortPinState m_State;

        private int m_VDL;

        private bool m_PinIsTested;

        /// <summary>
        /// Uses EPins, unlike COpenShortPinResult, which uses EPin; converting between them needs
        /// CEnumTools.
        /// </summary>
        private EPins m_pin;

        /// <summary>
        /// Prepare a test with two default values
        /// </summary>
        public COpenShortPinConfig()
        {
            m_VDH = VDH_DEFAULT;
            m_VDL = VDL_DEFAULT;
            m_State = DEFAULT_STATE;
            m_PinIsTested = true;
        }

        /// <summary>
        /// Sets and gets true if the current pin is tested
        /// </summary>
        public bool IsTested
        {
            set { m_PinIsTested = value;}
            get { return m_PinIsTested; }
        }

        /// <summary>
        /// Sets and gets the UM value of H line (-|_|_|-)
        /// </summary>
        public int VDH
        {
            set { m_VDH = value; }
            get { return m_VDH; }
        }

        /// <summary>
        /// Sets and gets the UM value of L line (_|-|-|_)
        /// </summary>
        public int VDL
        {
            set { m_VDL = value; }
            get { return m_VDL; }
        }

        /// <summary>
        /// Sets and gets the state of the current pin
        /// </summary>
        public EOpenShortPinState State
        {
            set { m_State = value; }
            get { return m_State; }
        }

        /// <summary>
        /// Sets and gets the current pin
        /// </summary>
        public EPins Pin
        {
            set { m_pin = value; }
            get { return m_pin; }
        }
    }
}
