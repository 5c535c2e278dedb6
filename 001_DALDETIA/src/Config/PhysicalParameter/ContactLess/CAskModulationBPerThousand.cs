/*
 * Per-thousand form of the ISO 14443-B modulation parameter. Only the unit and the ComConfig key
 * change. Everything else is inherited from CAskModulationB.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CAskModulationBPerThousand : CAskModulationB
    {
        public override IPhysicalUnit Unit => _unit;

        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            // The ISO 14443-B card type pairs with the per-thousand key, so this value is stored
            // apart from the percent one the base class uses.
            get => ComConfig.GetClDefaultParameters(EClCardType.ISO14443_B, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND);
            set => ComConfig.SetClDefaultParameters(EClCardType.ISO14443_B, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND, value);
        }
        /// <summary>
        /// Initialized before the base constructor body runs, so the overridden Unit never returns
        /// null.
        /// </summary>
        private readonly CSimpleUnit _unit = new CSimpleUnit("‰");
        public CAskModulationBPerThousand(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
    }
}
