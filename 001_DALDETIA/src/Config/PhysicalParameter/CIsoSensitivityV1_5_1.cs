using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CIsoSensitivityV1_5_1 : CPhysicalParameterBase, IPhysicalParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.IsoSensitivityV1_05R3;
        /// <summary>
        /// The category groups this setting with other threshold settings; only the type and
        /// category are exposed, the PHYSICAL_PARAM constant is not read here.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Threshold;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit m_unit = new CSimpleUnit(string.Empty);

        /// <summary>
        /// Initialize the setting parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="discreteValues">Discrete values that can be affected to this parameter</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CIsoSensitivityV1_5_1(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
            // The dictionary passed in is also assigned here to AvailableDiscreteValues, so the
            // listed choices are exactly the ones given at construction.
            AvailableDiscreteValues = discreteValues;
        }

        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            // The getter always returns 0 and does not query the device, so reading back never
            // reflects the last value written.
            get { return 0; }
            // The chosen value is offset by 0x20000000 before it is sent, so 3 goes out as
            // 0x20000003. A value near int.MaxValue overflows this addition, which wraps in an
            // unchecked context.
            set { ComConfig.SetSpySensitivity(0x20000000 + value); }
        }

        /// <summary>
        /// Returns the same enumeration value as the PHYSICAL_PARAM constant.
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.IsoSensitivityV1_05R3;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// The unit text is empty, so this setting has no displayed unit.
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
        public string Name => CResources.EPP_IsoSensitivityV1_05R3;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso7816 };
    }
}
