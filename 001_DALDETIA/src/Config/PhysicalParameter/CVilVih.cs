using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents Physical Parameters Vih and Vil at Pin C7.
    /// Inherits properties and methods from the CPhysicalParameterBase Class.  
    /// </summary>
    internal class CVilVih : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical type of voltage info
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Voltage;

        /// <summary>
        /// Physical parameter type
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VilVih;

        #endregion CONSTANTS

        #region FIELDS

        /// <summary>
        /// Physical pin using single threshold.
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
        public CVilVih(ICoupler coupler, List<CParameterValue> parameterValues, EConfigInterface[] linkedInterfaces)
            :
            base(coupler, parameterValues, linkedInterfaces)
        {
            if (linkedInterfaces.Length > 1)
            {
                m_pin = EConfigInterface.PinC7;
            }
            else
            {
                m_pin = linkedInterfaces[0];
            }
            if ((parameterValues != null) && (parameterValues.Count == 2))
            {
                parameterValues[0].OnActualValueChanged += CVilVih_OnActualValueChanged;
                parameterValues[1].OnActualValueChanged += CVilVih_OnActualValueChanged;
            }
        }

        /// <summary>
        /// Fires for either threshold. Index 0 is Vil, index 1 is Vih, and Vil must not exceed Vih;
        /// both halves of the condition test the same thing.
        /// </summary>
        void CVilVih_OnActualValueChanged(string label, int previousValue, int value)
        {
            bool isValid = true;
            if (m_parameterValues[1].ActualValue < m_parameterValues[0].ActualValue
                || m_parameterValues[0].ActualValue > m_parameterValues[1].ActualValue)
            {
                // The side just edited is put back to its previous value and told why, e.g. Vil
                // 1500 with Vih 1200 raised to 1600 is refused, Vih stays 1200 and Vil returns to
                // 1500.
                if (label == CResources.EPP_Vih)
                {
                    // Setting the value back fires this handler again; the restored pair is valid,
                    // so it sends the old pair to the hardware.
                    m_parameterValues[1].ActualValue = previousValue;
                    m_parameterValues[1].SendMessage(CResources.MessageVilVihLimitation);
                }
                else
                {
                    m_parameterValues[0].ActualValue = previousValue;
                    m_parameterValues[0].SendMessage(CResources.MessageVilVihLimitation);
                }
                isValid = false;

            }
            if (isValid)
            {
                if (!m_coupler.IsVirtual)
                {
                    // Both thresholds go out in one call, low first, so the hardware never holds a
                    // half-updated pair.
                    ComConfig.SetVin((byte)m_pin,
                                     m_parameterValues[0].ActualValue,
                                     CComConfig.EVoltageUnit.MilliVolt,
                                     m_parameterValues[1].ActualValue,
                                     CComConfig.EVoltageUnit.MilliVolt);
                }
            }
        }

        #endregion CONSTRUCTOR
        #region PROPERTIES

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_VilVih; }
        }

        /// <summary>
        /// Gets physical type of implementation. 
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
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
        /// Cannot have a default because CVilVih has 2 values and Vih only has 1, so no unit switch.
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
        /// The real values live in m_parameterValues; this property always reads 0 and ignores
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
