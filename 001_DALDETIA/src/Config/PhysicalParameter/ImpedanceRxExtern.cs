using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class ImpedanceRxExtern : CPhysicalParameterBase, IPhysicalParameter, IShmooEmurableParameter, IShmooParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ImpedanceRxExtern;
        /// <summary>
        /// Shares the CommunicationChannel category with the channel setting.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.CommunicationChannel;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit m_unit = new CSimpleUnit("Ω");

        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="discreteValues">Discrete values</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public ImpedanceRxExtern(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
            // Visible on any contactless coupler; no antenna check is made.
            var couplerContactless = coupler as CouplerContactless;
            if (couplerContactless != null)
                Visible = true;
            else
                Visible = false;
        }

        /// <summary>
        /// Last impedance written for this setting parameter.
        /// </summary>
        EAnalogInImpedance _impedance = EAnalogInImpedance.Ohm1M;
            

        /// <summary>
        /// Reports the last impedance written by this instance, which starts at Ohm1M regardless of
        /// the constructor value.
        /// </summary>
        public override int ActualValue
        {
            // The enumeration value is exposed as an int, so the values in the discrete dictionary
            // must be members of EAnalogInImpedance.
            get => (int)_impedance;
            set
            {
                // The device is written before the cache is updated; a failed write leaves the old
                // impedance cached.
                ComConfig.SetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_IMPEDANCE_EXTERN_RX, value);
                // The cast does not check the value, so an undefined int is stored as is and
                // returned by the getter.
                _impedance = (EAnalogInImpedance)value;
            }
        }

        /// <summary>
        /// Returns the same value as PHYSICAL_PARAM.
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.ImpedanceRxExtern;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// The unit is ohms.
        /// </summary>
        public override IPhysicalUnit Unit => m_unit;

        /// <summary>
        /// Gets the current limitation value for the concerned parameter.
        /// </summary>
        /// <returns>The string unit form.</returns>
        public string LimitationUnit => m_unit.ActiveUnit;

        /// <summary>
        /// Gets the name of this setting parameter.
        /// </summary>
        public string Name => CResources.ImpedanceRxExtern;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };
    }
}
