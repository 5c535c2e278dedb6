/*
 * Per-thousand variant of the FeliCa modulation parameter. The inherited behaviour stays as in
 * CAskModulationFelica, except for the unit and the key used with ComConfig.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CAskModulationFelicaPerThousand : CAskModulationFelica
    {
        public override IPhysicalUnit Unit => _unit;

        public override int ActualValue
        {
            // Reads and writes go straight to ComConfig under the FeliCa card type, so nothing is
            // cached in this class.
            get => ComConfig.GetClDefaultParameters(EClCardType.FELICA, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND);
            set => ComConfig.SetClDefaultParameters(EClCardType.FELICA, EClIdDefaultParameters.ID_MODULATION_PER_THOUSAND, value);
        }
        private readonly CSimpleUnit _unit = new CSimpleUnit("‰");
        public CAskModulationFelicaPerThousand(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins) : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
    }
}
