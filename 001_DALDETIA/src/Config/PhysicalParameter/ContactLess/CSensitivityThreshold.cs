/*
 * Maps a sensitivity percentage onto the integer that ComConfig.SetSensitivityThreshold takes,
 * using one of two linear formulas. The percentage is cached as given. Reads return that cached
 * percentage, not the converted figure, and never query the device.
 */
using DALDETIA.Coupler;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CSensitivityThreshold : CPhysicalParameterBase, IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SensitivityThreshold;
        private const EPhysicalCategory  PHYSICAL_CATEGORY = EPhysicalCategory.Threshold;

        private int m_actualValue;
        private CSimpleUnit m_unit = new CSimpleUnit("%");

        public override int ActualValue
        {
            get { return m_actualValue; }
            set
            {
                // Values below 50 use 80 - 0.96 × value, and the rest use 48 - 0.32 × value.
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even.
                // Examples: 25 gives 56; 49 gives 80 - 47.04 = 32.96, sent as 33; 50 gives 32; 100
                // gives 16.
                if(value < 50)
                {
                    var pCalc = 80.0 - 0.96*System.Convert.ToDouble(value);
                    ComConfig.SetSensitivityThreshold(System.Convert.ToInt32(pCalc), 0);
                }
                else
                {
                    var pCalc = 48.0 - 0.32*System.Convert.ToDouble(value);
                    ComConfig.SetSensitivityThreshold(System.Convert.ToInt32(pCalc), 0);
                }
                // Cached only after the device call returns, so a call that throws leaves the old
                // percentage in place.
                m_actualValue = value;
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SensitivityThreshold; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Threshold; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        public string Name
        {
            get { return CResources.SensitivityThreshold; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get
            {
                return new System.Collections.Generic.List<EProtocols>()
                {
                    EProtocols.Iso14443
                };
            }
        }

        public CSensitivityThreshold(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Set directly rather than through ActualValue, so this constructor sends nothing to
            // the device.
            m_actualValue = actualValue;
        }
    }
}
