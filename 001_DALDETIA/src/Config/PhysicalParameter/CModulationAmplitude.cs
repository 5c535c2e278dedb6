/*
 * Amplitude half of the load-modulation pair, in mV/10, built on CModulationDualBase. The device
 * call takes amplitude and angle together, so setting the amplitude first looks up the
 * ModulationAngle parameter on the coupler's Antenna config interface. It then sends both values
 * through ComConfig.SetLoadModulation. When that partner is missing, or reports -1 without forcing
 * an update, the amplitude is only cached locally.
 */
using DALDETIA.Coupler;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CModulationAmplitude : CModulationDualBase, IPhysicalParameter, IShmooIncrementParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ModulationAmplitude;
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.ModulationAngle;

        private CSimpleUnit m_unitAmplitude = new CSimpleUnit("mV/10");

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.ModulationAmplitude; }
        }

        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.ModulationAngle; }
        }

        public string Name
        {
            get { return CResources.EPP_ModulationAmplitude; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unitAmplitude; }
        }

        #endregion

        #region Constructors

        public CModulationAmplitude(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Both paths leave ActualValue returning newValue. After a device write, m_actualValue is
        /// reset to -1 so the getter falls back to SavedValue; otherwise m_actualValue holds the
        /// value directly. Example: setting 120 with an angle of 45 calls SetLoadModulation(120,
        /// 45, 0), and ActualValue then reads 120.
        /// </summary>
        protected override void SetActualValue(int newValue)
        {
            IConfigInterface configIface = Coupler.GetConfigInterface(EConfigInterface.Antenna);

            if (configIface != null)
            {
                IPhysicalParameter modPattern = configIface.GetPhysicalParameter(EPhysicalParameter.ModulationAngle);

                if (modPattern != null)
                {
                    // Only the first entry of the angle's ParameterValues is checked for
                    // ForceUpdateValue. A forced update sends the angle's value even when that
                    // value is -1.
                    if ((modPattern.ActualValue != -1) || (modPattern.ParameterValues[0].ForceUpdateValue))
                    {
                        ComConfig.SetLoadModulation(newValue, modPattern.ActualValue, 0);
                        ResetActualValue();
                        SavedValue = newValue;
                        return;
                    }
                }
            }

            SavedValue = newValue;
            m_actualValue = newValue;
        }

        #endregion
    }
}
