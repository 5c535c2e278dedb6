using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CLMALow : CPhysicalParameterBase, IPhysicalParameter, IPhysicalCardEmulationParameter, IShmooIncrementParameter, IShmooParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.LmaLow;
        /// <summary>
        /// Carrier category; the unit is millivolts.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit m_unit = new CSimpleUnit("mV");

        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="maxi">Maximum limit value</param>
        /// <param name="mini">Minimum limit value</param>
        /// <param name="step">Incrementation step value</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CLMALow(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Visible only on a contactless coupler with an NFC antenna.
            var couplerContactless = coupler as CouplerContactless;
            if (couplerContactless != null)
                Visible = couplerContactless.NfcAntennaAvailable;
            else
                Visible = false;
        }

        /// <summary>
        /// Last value written for this setting parameter.
        /// </summary>
        private int _LmaLow;

        /// <summary>
        /// Getter returns the last value written by this instance, starting at 0, not the
        /// constructor value.
        /// </summary>
        public override int ActualValue
        {
            // The device is never read; this is only the cached value.
            get => _LmaLow;
            set
            {
                // The device is written first, so a failed write leaves the cache unchanged.
                ComConfig.SetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_L_MA_LOW, value);
                _LmaLow = value;
            }
        }

        /// <summary>
        /// Returns the same value as PHYSICAL_PARAM.
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.LmaLow;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// The value is in millivolts.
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
        public string Name => CResources.LmaLow;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };

        /// <summary>
        /// This flag is only stored here and does not affect the device write.
        /// </summary>
        public bool IsCardEmulation { get; set; }
    }
}
