/*
 * Per-thousand variant of the vicinity modulation parameter. Only the displayed unit and the
 * ComConfig key differ from CAskModulationVicinity, whose name, category and protocols are kept.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CAskModulationVicinityPerThousand : CAskModulationVicinity
    {
        public override IPhysicalUnit Unit => _unit;
        /// <summary>
        /// Get or set the actual value of this setting parameter.
        /// </summary>
        public override int ActualValue
        {
            // No field backs this value. A write followed by a read returns what ComConfig holds
            // for the vicinity per-thousand key.
            get => ComConfig.GetClDefaultParameters(EClCardType.VICINITY, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND);
            set => ComConfig.SetClDefaultParameters(EClCardType.VICINITY, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND, value);
        }
        /// <summary>
        /// A separate unit object from the base's percent one, returned through the overridden
        /// Unit.
        /// </summary>
        private readonly CSimpleUnit _unit = new CSimpleUnit("‰");
        public CAskModulationVicinityPerThousand(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi,mini,step,actualValue, linkedPins)
        {
        }
    }
}
