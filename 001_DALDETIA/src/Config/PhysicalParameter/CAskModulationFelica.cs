using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CAskModulationFelica : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ASKModulationFelica;
        /// <summary>
        /// Modulation category, the same as for the ISO14443 types.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Modulation;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit m_unit = new CSimpleUnit("%");

        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="maxi">Maximum limit value</param>
        /// <param name="mini">Minimum limit value</param>
        /// <param name="step">Incrementation step value</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CAskModulationFelica(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        { }

        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // Each read queries the device for card type FELICA; nothing is cached.
                return ComConfig.GetClDefaultParameters(EClCardType.FELICA, EClIdDefaultParameters.ID_ASK_MODULATION);
            }
            set
            {
                // The value is sent unchecked against the maxi, mini and step given at
                // construction.
                ComConfig.SetClDefaultParameters(EClCardType.FELICA, EClIdDefaultParameters.ID_ASK_MODULATION, value);
            }
        }

        /// <summary>
        /// Returns the same value as PHYSICAL_PARAM.
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.ASKModulationFelica;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// The unit is percent; the per-thousand subclass overrides it.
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
        public string Name => CResources.EPP_AskModulation;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };
    }
}
