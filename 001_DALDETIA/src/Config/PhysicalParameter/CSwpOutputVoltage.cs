using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents the swp output voltage.
    /// </summary>
    internal class CSwpoutputVoltage : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SwpOutputVoltage;

        /// <summary>
        /// Physical category type.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Voltage;

        #endregion CONSTANTS

        #region FIELDS

        /// <summary>
        /// Selected output voltage parameter
        /// </summary>
        private int m_actualValue = 0;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CSwpoutputVoltage(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
            // Kept locally because the hardware is not read back; the constructor value is not
            // sent to the hardware here.
            m_actualValue = actualValue;
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        #region public

        /// <summary>
        /// Gets or sets physical current value.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                return m_actualValue;
            }
            set
            {
                ESwpVc6 isSelect;
                // The value is a yes/no flag: Yes picks 5 V and No picks 1.8 V. Any other number
                // throws before anything is sent or stored.
                if (value == (int)EYesNo.Yes)
                {
                    isSelect = ESwpVc6.Voltage5V;
                }
                else if (value == (int)EYesNo.No)
                {
                    isSelect = ESwpVc6.Voltage1V8;
                }
                else
                {
                    throw new CMPException(EErrorCode.InvalidParameter, "CSwpoutputVoltage", "ActualValue.Set");
                }
                ComConfig.SetSwpOutputVoltage(isSelect);
                // Stored only after the hardware call returns, so a failed call leaves the old
                // value.
                m_actualValue = value;
            }
        }

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SwpOutputVoltage; }
        }

        /// <summary>
        /// Gets physical parameter category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }

        /// <summary>
        /// Unit is not used by this class.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// LimitationUnit is not used by this class.
        /// </summary>
        public string LimitationUnit
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_SwpOutputVC6; }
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
