using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CLMAHigh : CPhysicalParameterBase, IPhysicalParameter, IPhysicalCardEmulationParameter, IShmooIncrementParameter, IShmooParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.LmaHigh;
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
        public CLMAHigh(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // The setting is visible only on a contactless coupler that has an NFC antenna
            // available.
            var couplerContactless = coupler as CouplerContactless;
            if (couplerContactless != null)
                Visible = couplerContactless.NfcAntennaAvailable;
            else
                Visible = false;
        }

        /// <summary>
        /// Last value written for this setting parameter.
        /// </summary>
        private int _LmaHigh;

        /// <summary>
        /// Getter returns the last value written by this instance. Until a write happens it is 0,
        /// not the value given to the constructor.
        /// </summary>
        public override int ActualValue
        {
            // The device is not queried, so a change made outside this instance is not seen.
            get => _LmaHigh;
            set
            {
                // The device is written first; if the write throws, the cached value stays as it
                // was.
                ComConfig.SetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_L_MA_HIGH, value);
                _LmaHigh = value;
            }
        }

        /// <summary>
        /// Returns the same value as PHYSICAL_PARAM.
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.LmaHigh;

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
        public string Name => CResources.LmaHigh;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };

        /// <summary>
        /// This flag is only stored here and does not change what is sent to the device.
        /// </summary>
        public bool IsCardEmulation { get; set; }
    }
}
