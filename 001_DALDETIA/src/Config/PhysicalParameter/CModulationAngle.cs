/*
 * Angle half of the load-modulation pair, in degrees, built on CModulationDualBase. The device
 * call takes amplitude and angle together, so setting the angle first looks up the
 * ModulationAmplitude parameter on the coupler's Antenna config interface. It then sends both
 * values through ComConfig.SetLoadModulation, amplitude first. When that partner is missing, or
 * reports -1 without forcing an update, the angle is only cached locally.
 */
using DALDETIA.Coupler;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CModulationAngle : CModulationDualBase, IPhysicalParameter, IShmooIncrementParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ModulationAngle;
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.ModulationAmplitude;

        private CSimpleUnit m_unitAngle = new CSimpleUnit("°");

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.ModulationAngle; }
        }

        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.ModulationAmplitude; }
        }

        public string Name
        {
            get { return CResources.EPP_ModulationAngle; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unitAngle; }
        }

        #endregion

        #region Constructors

        public CModulationAngle(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both paths leave ActualValue returning newValue. After a device write, m_actualValue is
        /// reset to -1 so the getter falls back to SavedValue; otherwise m_actualValue holds the
        /// value directly. Example: setting 30 with an amplitude of 150 calls
        /// SetLoadModulation(150, 30, 0), and ActualValue then reads 30.
        /// </summary>
        protected override void SetActualValue(int newValue)
        {
            IConfigInterface configIface = Coupler.GetConfigInterface(EConfigInterface.Antenna);

            if (configIface != null)
            {
                IPhysicalParameter modAmpl = configIface.GetPhysicalParameter(EPhysicalParameter.ModulationAmplitude);

                if (modAmpl != null)
                {
                    // Only the first entry of the amplitude's ParameterValues is checked for
                    // ForceUpdateValue. A forced update sends the amplitude's value even when that
                    // value is -1.
                    if ((modAmpl.ActualValue != -1) || (modAmpl.ParameterValues[0].ForceUpdateValue))
                    {
                        ComConfig.SetLoadModulation(modAmpl.ActualValue, newValue, 0);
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
