using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Per-thousand variant of the field strength. Its type stays FieldStrength, so it shares
    /// identity with the base and differs only in unit and device identifier.
    /// </summary>
    internal class CFieldPerThousandStrength : CFieldStrength
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.FieldStrength;
        /// <summary>
        /// These constants repeat the values of the base and hide its private ones.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit _unit = new CSimpleUnit("‰");

        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="maxi">Maximum limit value</param>
        /// <param name="mini">Minimum limit value</param>
        /// <param name="step">Incrementation step value</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CFieldPerThousandStrength(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            // Uses ID_FIELD_STRENGTH_PER_THOUSAND for ISO14443_A; 955 means 95.5 percent.
            get => ComConfig.GetClDefaultParameters(EClCardType.ISO14443_A,
                EClIdDefaultParameters.ID_FIELD_STRENGTH_PER_THOUSAND);
            set => ComConfig.SetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_FIELD_STRENGTH_PER_THOUSAND, value);
        }

        /// <summary>
        /// Equal to the base type, so code keyed on the type cannot tell the two apart.
        /// </summary>
        public override EPhysicalParameter PhysicalType => PHYSICAL_PARAM;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// Gives the per-thousand unit instead of the percent unit of the base.
        /// </summary>
        public override IPhysicalUnit Unit => _unit;

        /// <summary>
        /// Gets the current limitation value for the concerned parameter.
        /// </summary>
        /// <returns>The string unit form.</returns>
        public new string LimitationUnit => _unit.ActiveUnit;


        /// <summary>
        /// Gets the name of this setting parameter.
        /// </summary>
        public new string Name => CResources.EPP_FieldStrength;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> {EProtocols.Iso14443};
    }
}
