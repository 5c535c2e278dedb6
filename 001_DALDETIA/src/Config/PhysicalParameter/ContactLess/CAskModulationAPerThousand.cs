/*
 * Reuses the ISO 14443-A modulation parameter but reads and writes it in per-thousand instead of
 * percent. Name, category, physical type and protocol list come unchanged from CAskModulationA.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CAskModulationAPerThousand : CAskModulationA
    {
        public override IPhysicalUnit Unit => _unit;

        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            // Each read asks ComConfig, with no local copy, so it returns whatever is currently
            // stored under the per-thousand key.
            get => ComConfig.GetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND);
            set => ComConfig.SetClDefaultParameters(EClCardType.ISO14443_A, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND,
                value);
        }

        /// <summary>
        /// Field initializers run before the base constructor, so Unit already returns this unit if
        /// the base calls it during construction.
        /// </summary>
        private readonly CSimpleUnit _unit = new CSimpleUnit("‰");
        public CAskModulationAPerThousand(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
    }
}
