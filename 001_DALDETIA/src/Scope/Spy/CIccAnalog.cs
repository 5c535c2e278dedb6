/*
 * Plain holder for the Icc analog settings: a value bounded by Min and Max, an ECurrentRange and
 * an activation flag, all set to fixed defaults on construction. No setter checks the others, so
 * keeping Value between Min and Max is left to callers.
 */
using System;
using DALDETIA.CyriRia;

namespace DALDETIA.Scope.Spy
{
    public class CIccAnalog
    {
        #region (--) Private members

        /// <summary>
        /// The defaults put Value 30 midway between Min 10 and Max 50.
        /// </summary>
        private const Int32 ICC_ANA_MAX = 50;
        private const Int32 ICC_ANA_MIN = 10;
        private const Int32 ICC_ANA_DEFAULT = 30;
        private const ECurrentRange ICC_ANA_DEFAULT_RANGE = ECurrentRange.PRANGE_60MA;

        private Int32 m_iccAnaMax;
        private Int32 m_iccAnaValue;
        private Int32 m_iccAnaMin;
        private ECurrentRange m_iccAnaRange;
        private bool m_iccAnaActivated;
        #endregion



        #region (--) Public members


        public Int32 Max
        {
            get { return m_iccAnaMax; }
            set { m_iccAnaMax = value; }
        }
        public Int32 Min
        {
            get { return m_iccAnaMin; }
            set { m_iccAnaMin = value; }
        }

        public Int32 Value
        {
            get { return m_iccAnaValue; }
            set { m_iccAnaValue = value; }
        }

        public ECurrentRange Range
        {
            get { return m_iccAnaRange; }
            set { m_iccAnaRange = value; }
        }
        
        public bool Activate
        {
            get { return m_iccAnaActivated; }
            set { m_iccAnaActivated = value; }
        }

        /// <summary>
        /// Every new instance starts inside its bounds (10 ≤ 30 ≤ 50), on PRANGE_60MA and
        /// deactivated.
        /// </summary>
        public CIccAnalog()
        {
            m_iccAnaMax = ICC_ANA_MAX;
            m_iccAnaMin = ICC_ANA_MIN;
            m_iccAnaValue = ICC_ANA_DEFAULT;
            m_iccAnaRange = ICC_ANA_DEFAULT_RANGE;
            m_iccAnaActivated = false;
        }
        #endregion
    }
}
