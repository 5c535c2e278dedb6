using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implementation of the physical parameter class
    /// </summary>
    internal class CEmdHandling : CPhysicalParameterBase, IPhysicalParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.EmdHandling;
        /// <summary>
        /// The category has its own value and is not shared with other settings.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.EmdHandling;
        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="discreteValues">Discrete values</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CEmdHandling(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

     
        /// <summary>
        /// Internal member
        /// </summary>
        private int m_actualValue;

        /// <summary>
        /// Unit object associated to the current parameter
        /// </summary>
        private readonly CSimpleUnit m_unit = new CSimpleUnit("");


        public override int ActualValue
        {
            get
            {
                // Without a daughter board the reported value is reset to 0, whatever was written
                // before.
                if (Coupler.DaughterBoard == null)
                {
                    m_actualValue = 0;
                }
                else
                {
                    try
                    {
                        // The device flag is converted to 0 or 1.
                        m_actualValue = System.Convert.ToInt32(ComConfig.EmdHandling);
                    }
                    catch (System.Exception e)
                    {
                        // On a failed read the exception is swallowed and the last cached value is
                        // returned.
                        e.ToString();
                    }
                }
                return m_actualValue;
            }
            set
            {
                if (Coupler.DaughterBoard == null)
                {
                    // Without a daughter board the value is only cached, but the getter still
                    // reports 0.
                    m_actualValue = value;
                    return;
                }
                m_actualValue = value;
                // Any nonzero value turns handling on and 0 turns it off, so 2 behaves like 1 on
                // the device while the cache keeps 2.
                ComConfig.EmdHandling = System.Convert.ToBoolean(m_actualValue);
            }
        }

        /// <summary>
        /// Get the physical type of this parameter
        /// </summary>
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.EmdHandling;

        /// <summary>
        /// Gets the physical category
        /// </summary>
        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        /// <summary>
        /// Gets the physical unit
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
        public string Name => CResources.EPP_EMD_Handling;

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <returns>The supported protocols for specified physical parameter.</returns>
        public override System.Collections.Generic.List<EProtocols> GetProtocols => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };
    }
}
