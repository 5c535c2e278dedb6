using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents Physical Parameter Swp Duty Cycle
    /// Inherits from the CPhysicalParameterBase Class.  
    /// </summary>
    internal class CSwpDutyCycle : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SwpDutyCycle;

        /// <summary>
        /// Physical category type.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.SWIO;

        #endregion CONSTANTS

        #region FIELDS

        /// <summary>
        /// Current value.
        /// </summary>
        private int m_actualValue;

        /// <summary>
        /// Allows for masking/unmasking the parameter
        /// </summary>
        private bool m_visible = true;

        /// <summary>
        /// Instance of simple unit.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("%");
        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="maxi">Maximum value.</param>
        /// <param name="mini">Minimum value.</param>
        /// <param name="step">Value increment.</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CSwpDutyCycle(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Kept locally; the constructor value is not sent to the hardware here.
            m_actualValue = actualValue;
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Allows for masking/unmasking the parameter.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }

        #region public
        /// <summary>
        /// Gets or sets physical level of the parameter.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                return m_actualValue;
            }
            set
            {
                // The value is the high share in percent and the low share is the rest, e.g. 30
                // gives 30 and 70. No range check: 120 would give a low share of -20.
                ComConfig.SetSwpModulation(value, (100 - value), 5);
                // Stored after the hardware call, so a failing call keeps the old value.
                m_actualValue = value;
            }
        }

        /// <summary>
        /// Gets physical implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }

        /// <summary>
        /// Gets physical parameter category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }
        #endregion
        /// <summary>
        /// Gets unit instance.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }
        /// <summary>
        /// Gets unit string.
        /// </summary>
        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_SwpDutyCycle; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Swp };
            }
        }

        #endregion PROPERTIES
    }
}
