using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CMeasurementMode : CPhysicalParameterBase, IPhysicalParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.MeasurementMode;
        /// <summary>
        /// Only the category constant is read; the type is returned directly by PhysicalType.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.MeasurementMode;

        /// <summary>
        /// Initialize the setting parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="discreteValues">Discrete values that can be affected to this parameter</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CMeasurementMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        { }

        /// <summary>
        /// Actual value of this setting parameter.
        /// </summary>
        private int m_ActualValue = 1;

        public override int ActualValue
        {
            get
            {
                // Returns the cached value, which starts at 1, not the value given to the
                // constructor, and is never read from the device.
                return m_ActualValue;
            }
            set
            {
                // On a virtual coupler nothing is sent to the device, but the value is still
                // cached and still notified.
                if (!m_coupler.IsVirtual)
                {
                    ComConfig.SetMeasurementMode(value);
                }

                // The comparison does not change the result, because the field ends up equal to
                // value either way.
                if (m_ActualValue != value)
                {
                    m_ActualValue = value;
                }


                // Dependents, when a dependency manager is attached, are notified on every write,
                // even when the value did not change, so listeners must tolerate repeated identical values.
                m_dependencyManager?.Notify(PhysicalType, value);
            }
        }

        public override EPhysicalParameter PhysicalType => EPhysicalParameter.MeasurementMode;

        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// This setting has no unit; callers must handle a null Unit and a null LimitationUnit.
        /// </summary>
        public override IPhysicalUnit Unit => null;

        /// <summary>
        /// Gets the current limitation value for the concerned parameter.
        /// </summary>
        /// <returns>The string unit form.</returns>
        public string LimitationUnit => null;

        /// <summary>
        /// Gets the name of this setting parameter.
        /// </summary>
        public string Name => CResources.EPP_Clock;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso7816 };
    }
}
