using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Base class of the two linked Usb ic spy parameters (activation and mode).
    /// Inherits from the CPhysicalParameterBase Class.  
    /// </summary>
    internal abstract class CUsbIcSpyDualBase : CPhysicalParameterBase
    {

        #region CONSTANT

        /// <summary>
        /// Physical category type.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.UsbMode;

        #endregion CONSTANT

        #region FIELDS

        /// <summary>
        /// Physical pin used to find the dual parameter.
        /// </summary>
        private EConfigInterface m_pin;

        /// <summary>
        /// Unit instance (no unit).
        /// </summary>
        private CSimpleUnit m_unitObject;

        /// <summary>
        /// Current value.
        /// </summary>
        private int m_actualValue;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pins to use</param>
        public CUsbIcSpyDualBase(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
            m_actualValue = actualValue;
            // Several linked pins map to PinC4, which is the connector searched for the dual
            // parameter; with one pin that pin is used.
            if (linkedPins.Length > 1)
            {
                m_pin = EConfigInterface.PinC4;
            }
            else
            {
                m_pin = linkedPins[0];
            }
            m_unitObject = new CSimpleUnit(string.Empty);
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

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

        /// <summary>
        /// Gets physical parameter category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.UsbMode; }
        }

        /// <summary>
        /// Gets unit instance.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unitObject; }
        }

        /// <summary>
        /// No unit is used by this parameter.
        /// </summary>
        public string LimitationUnit
        {
            get { return string.Empty; }
        }

        #endregion PROPERTIES

        /// <summary>
        /// Gets the type of the dual parameter.
        /// </summary>
        protected abstract EPhysicalParameter DualParameterType { get; }

        /// <summary>
        /// Sets the dual parameter and this one.
        /// </summary>
        protected abstract void SetDualUsbIcSpyMode(int thisParamValue, int dualParamValue);

        /// <summary>
        /// Reads the partner parameter's current value so both USB spy settings can be sent
        /// together. When no connector or partner is found the partner value is 0.
        /// </summary>
        private void SetActualValue(int newValue)
        {
            int dualValue = 0;
            IConfigInterface connector = Coupler.GetConfigInterface(DALDETIA.Coupler.CConfigEnumTool.ConvertFromPin(m_pin));
            if (connector != null)
            {
                IPhysicalParameter dualParam = connector.GetPhysicalParameter(DualParameterType);
                if (dualParam != null)
                {
                    dualValue = dualParam.ActualValue;
                }
            }
            // The hardware call comes before the local store; if it throws, m_actualValue keeps
            // the old value.
            SetDualUsbIcSpyMode(newValue, dualValue);
            m_actualValue = newValue;
        }
    }
}
