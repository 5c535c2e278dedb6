using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents the standard configuration mode. 
    /// Inherits properties and methods from the CPhysicalParameterBase Class.  
    /// </summary>
    internal class CStandardConfig : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.StandardConfig;

        /// <summary>
        /// Physical category type.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.StandardConfig;

        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CStandardConfig(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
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
                // Always 0, because the selected mode is never kept; callers cannot read back what
                // was written.
                return 0;
            }
            set
            {
                // Every write goes straight to the hardware with no range check and no stored
                // copy, so the getter cannot report it back.
                ComConfig.SetStandardMode(value);
            }
        }

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.StandardConfig; }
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

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_StandardConfig; }
        }

        #endregion

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols>() { EProtocols.Iso7816 };
            }
        }
        #endregion PROPERTIES
    }
}
