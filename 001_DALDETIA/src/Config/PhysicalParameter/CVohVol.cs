using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Base class of the two linked voltage thresholds of a pin.
    /// Inherits from the CPhysicalParameterBase Class.  
    /// </summary>
    internal abstract class CVoltageDualBase : CPhysicalParameterBase
    {
        /// <summary>
        /// Number of milliVolt
        /// </summary>
        protected const CComConfig.EVoltageUnit VOLTAGE_UNIT = CComConfig.EVoltageUnit.MilliVolt;

        #region CONSTANT

        /// <summary>
        /// Physical type of voltage
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Voltage;

        #endregion CONSTANT

        #region FIELDS

        /// <summary>
        /// Physical pin of the voltage.
        /// </summary>
        private EConfigInterface m_pin;

        /// <summary>
        /// Voltage unit instance
        /// </summary>
        private CUnitVoltage m_unitObject;

        /// <summary>
        /// Level of voltage
        /// </summary>
        private int m_actualValue;
        #endregion FIELDS

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter. 
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="maxi">Max</param>
        /// <param name="mini">Min</param>
        /// <param name="step">Step</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CVoltageDualBase(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Several linked pins map to PinC7, the connector where the partner threshold is
            // looked up.
            if (linkedPins.Length > 1)
            {
                m_pin = EConfigInterface.PinC7;
            }
            else
            {
                m_pin = linkedPins[0];
            }
            // The unit starts as millivolts; SetActualValue converts its ActiveUnit for the
            // hardware call.
            m_unitObject = new CUnitVoltage(EVoltageUnit.MilliVolt.ToString());
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        #region public

        ///<inheritdoc />
        public override int ActualValue
        {
            get
            {
                return m_actualValue;
            }
            set
            {
                SetActualValue(value);
            }
        }

        #endregion

        #region protected
        /// <summary>
        /// Gets physical voltage category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Voltage; }
        }

        /// <summary>
        /// Gets voltage unit instance.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unitObject; }
        }
        #endregion
        #region unit

        /// <summary>
        /// Gets voltage unit string according local culture.
        /// Cannot have a default because CVohVol has 2 values and Voh only has 1, so no unit switch.
        /// </summary>
        public string LimitationUnit
        {
            get
            {
                return EVoltageUnit.MilliVolt.ToString();
            }
        }
        #endregion
        #endregion PROPERTIES

        /// <summary>
        /// Sets the dual voltage param and this one.
        /// </summary>
        protected abstract void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit);

        /// <summary>
        /// Reads the current threshold for the pin from the hardware, in millivolts.
        /// </summary>
        protected abstract int GetValue(EConfigInterface pin);

        /// <summary>
        /// physical parameter type
        /// </summary>
        protected abstract EPhysicalParameter DualParameterType { get; }

        /// <summary>
        /// Both thresholds of a pair are sent in one call, so the partner's current value and unit
        /// are fetched first. Without a connector or partner the pair is sent with partner 0 mV.
        /// </summary>
        private void SetActualValue(int newValue)
        {
            CComConfig.EVoltageUnit thisUnit = CUnitVoltage.ConvertDALDETIAUnit(m_unitObject.ActiveUnit);
            int dualValue = 0;
            CComConfig.EVoltageUnit dualUnit = CComConfig.EVoltageUnit.MilliVolt;

            IConfigInterface connector = Coupler.GetConfigInterface(DALDETIA.Coupler.CConfigEnumTool.ConvertFromPin(m_pin));
            if (connector != null)
            {
                IPhysicalParameter invertedParam = connector.GetPhysicalParameter(DualParameterType);
                if (invertedParam != null)
                {
                    bool found = false;
                    if (invertedParam.ParameterValues != null && invertedParam.ParameterValues.Count > 0)
                    {
                        foreach (CParameterValue param in invertedParam.ParameterValues)
                        {
                            // The partner's value object is matched by its label equal to the enum
                            // name; when none matches, its ActualValue is used instead.
                            if (param.Label == DualParameterType.ToString())
                            {
                                dualValue = param.ActualValue;
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        dualValue = invertedParam.ActualValue;
                    }
                    // A partner without a unit is treated as millivolts.
                    if (invertedParam.Unit != null)
                    {
                        dualUnit = CUnitVoltage.ConvertDALDETIAUnit(invertedParam.Unit.ActiveUnit);
                    }
                }
            }

            // The matching value object is updated with UpdateValue off, so the change does not
            // echo back into another hardware write; it is turned back on afterwards.
            foreach (CParameterValue param in ParameterValues)
            {
                if (param.Label == PhysicalType.ToString())
                {
                    param.UpdateValue = false;
                    param.ActualValue = newValue;
                    param.UpdateValue = true;
                    break;
                }
            }
            // Stored before the hardware call, so if SetDualVoltage throws the object still
            // reports the new value.
            m_actualValue = newValue;
            SetDualVoltage(m_pin, newValue, thisUnit, dualValue, dualUnit);
        }

        /// <summary>
        /// Converts the hardware millivolt reading into the active unit; Vcc is passed for units
        /// relative to the supply.
        /// </summary>
        private int GetActualValue(int Vcc)
        {
            int val = GetValue(m_pin);
            int value = m_unitObject.Convert(val, EVoltageUnit.MilliVolt.ToString(), m_unitObject.ActiveUnit, Vcc);
            return value;
        }

    }

    /// <summary>
    /// Represents VohC6 physical Parameter
    /// </summary>
    internal class CVohC6 : CVoltageDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Parameter type for child parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VohC6;

        /// <summary>
        /// Parameter type for parent parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VolC6;

        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="maxi">Maximum value.</param>
        /// <param name="mini">Minimum value.</param>
        /// <param name="step">Value increment.</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CVohC6(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VohC6; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_VohC6; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB };
            }
        }

        #endregion PROPERTIES

        /// <summary>
        /// Set the both voltages
        /// </summary>
        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // SetVout takes Vol first and Voh second; this is Voh, so the partner value goes
            // first.
            ComConfig.SetVout((byte)pin, dualParamValue, dualParamUnit, thisParamValue, thisParamUnit);

        }
        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVoh((byte)pin);
        }

        /// <summary>
        /// Gets physical parameter type.
        /// </summary>
        protected override EPhysicalParameter DualParameterType
        {
            get { return DUAL_PHYSICAL_PARAM; }
        }

        ///<inheritdoc />
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }

    /// <summary>
    /// Represents VolC6 physical Parameter
    /// Inherits from the CVoltageDualBase Class.  
    /// </summary>
    internal class CVolC6 : CVoltageDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Parameter type for child parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VolC6;

        /// <summary>
        /// Parameter type for parent parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VohC6;

        #endregion CONSTANTS

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="maxi">Maximum value.</param>
        /// <param name="mini">Minimum value.</param>
        /// <param name="step">Value increment.</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CVolC6(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VolC6; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_VolC6; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB };
            }
        }

        #endregion PROPERTIES

        /// <summary>
        /// Set the both voltages
        /// </summary>
        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // This is Vol, so it goes first and the partner Voh second.
            ComConfig.SetVout((byte)pin, thisParamValue, thisParamUnit, dualParamValue, dualParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVol((byte)pin);
        }

        /// <summary>
        /// Gets physical parameter type.
        /// </summary>
        protected override EPhysicalParameter DualParameterType
        {
            get { return DUAL_PHYSICAL_PARAM; }
        }

        ///<inheritdoc />
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
