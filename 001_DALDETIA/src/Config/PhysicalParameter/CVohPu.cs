using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents Physical Parameter Voh at Pin C7.
    /// Inherits properties and methods from the CPhysicalParameterBase Class.  
    /// </summary>
    internal class CVohPu : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical type of voltage info
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.PullUp;

        /// <summary>
        /// Physical parameter type
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VohPu;

        #endregion CONSTANTS

        #region FIELDS

        /// <summary>
        /// Physical pin of the pull-up.
        /// </summary>
        private EConfigInterface m_pin;

        #endregion FIELDS

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="parameterValues">Value of Parameter</param>
        /// <param name="linkedInterfaces">Interface to use</param>
        public CVohPu(ICoupler coupler, List<CParameterValue> parameterValues, EConfigInterface[] linkedInterfaces)
            :
            base(coupler, parameterValues, linkedInterfaces)
        {
            // When more than one interface is linked the pull-up always targets PinC7; with
            // exactly one, that interface is used. An empty array throws on the index below.
            if (linkedInterfaces.Length > 1)
            {
                m_pin = EConfigInterface.PinC7;
            }
            else
            {
                m_pin = linkedInterfaces[0];
            }

            // The hardware link is wired only when exactly one value is supplied; with null, zero
            // or several values no handler is attached and DefaultValue keeps its base setting.
            if ((parameterValues != null) && (parameterValues.Count == 1))
            {
                parameterValues[0].OnActualValueChanged += CVohPu_OnActualValueChanged;
                DefaultValue = parameterValues[0].PercentValue;
            }
        }

        /// <summary>
        /// Runs after the value object has changed; pushes the new pull-up voltage to the pin in
        /// millivolts. A virtual coupler receives nothing, so the stored value and the hardware can
        /// differ.
        /// </summary>
        void CVohPu_OnActualValueChanged(string label, int previousValue, int value)
        {
            if (!m_coupler.IsVirtual)
            {
                // The pin enum is cast to a byte, so its numeric value must match the hardware pin
                // index.
                ComConfig.SetPullUpVoltage((byte)m_pin, m_parameterValues[0].ActualValue, CComConfig.EVoltageUnit.MilliVolt);
            }
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_PuVoltage; }
        }

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VohPu; }
        }

        /// <summary>
        /// Gets physical parameter category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override System.Collections.Generic.List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB, EProtocols.Mmc };
            }
        }

        /// <summary>
        /// Get underlying voltage string.
        /// </summary>
        [Obsolete]
        public string LimitationUnit
        {
            get
            {
                return EVoltageUnit.MilliVolt.ToString();
            }
        }

        /// <summary>
        /// The real value lives in m_parameterValues[0]; this property always reads 0 and ignores
        /// writes.
        /// </summary>
        [Obsolete]
        public override int ActualValue
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        [Obsolete]
        public override IPhysicalUnit Unit
        {
            get
            {
                return null;
            }
        }
        #endregion PROPERTIES
    }
}
