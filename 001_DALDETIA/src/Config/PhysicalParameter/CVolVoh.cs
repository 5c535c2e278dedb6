/*
 * Holds a pin's output low and high voltages as two parameter values inside one parameter, rather
 * than through ActualValue, and writes them to the coupler together in mV. Changes to either value
 * arrive through a shared event handler. If the second value would fall below the first, the
 * handler restores the changed value and sends a limitation message. Otherwise it issues one
 * SetVout with both values, unless the coupler is virtual.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    class CVolVoh : CPhysicalParameterBase, IPhysicalParameter
    {
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Voltage;
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VolVoh;
        EConfigInterface m_pin;

        public CVolVoh(ICoupler coupler
                    , List<CParameterValue> parameterValues
                    , EConfigInterface[] linkedInterfaces)
            : base(coupler, parameterValues, linkedInterfaces)
        {
            // Several linked interfaces select PinC7; otherwise the first one is used.
            if (linkedInterfaces.Length > 1)
            {
                m_pin = EConfigInterface.PinC7;
            }
            else
            {
                m_pin = linkedInterfaces[0];
            }

            // The handler is wired only for exactly two values; any other count leaves edits
            // unchecked and unsent by this class.
            if (parameterValues != null && parameterValues.Count == 2)
            {
                parameterValues[0].OnActualValueChanged += new CParameterValue.OnValueChanged(CVolVoh_OnActualValueChanged);
                parameterValues[1].OnActualValueChanged += new CParameterValue.OnValueChanged(CVolVoh_OnActualValueChanged);
            }
        }



        void CVolVoh_OnActualValueChanged(string label, int previousValue, int value)
        {
            bool isValueChangeAgreed = true;
            // The condition holds exactly when the second value is below the first, and equal
            // values are accepted. With values 1000 and 3000, moving the first to 3500 fails the
            // test, and the first is set back to 1000.
            if (m_parameterValues[1].ActualValue < m_parameterValues[0].ActualValue
                || m_parameterValues[0].ActualValue > m_parameterValues[1].ActualValue)
            {
                // The label tells which value changed: a Voh change is undone on the second value,
                // and any other label on the first.
                if (label == CResources.EPP_Voh)
                {
                    m_parameterValues[1].ActualValue = previousValue;
                    m_parameterValues[1].SendMessage(CResources.MessageVolVohLimitation);
                }
                else
                {
                    m_parameterValues[0].ActualValue = previousValue;
                    m_parameterValues[0].SendMessage(CResources.MessageVolVohLimitation);
                }
                isValueChangeAgreed = false;
            }

            if (isValueChangeAgreed)
            {
                // A virtual coupler keeps the accepted values but sends nothing.
                if (!m_coupler.IsVirtual)
                {
                    ComConfig.SetVout(
                        (byte)m_pin,
                        m_parameterValues[0].ActualValue,
                        CComConfig.EVoltageUnit.ABSOLUTE_mV,
                        m_parameterValues[1].ActualValue,
                        CComConfig.EVoltageUnit.ABSOLUTE_mV);
                }
            }

        }

        public string Name
        {
            get { return CResources.EPP_VolVoh; }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VolVoh; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Voltage; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB, EProtocols.Mmc }; }
        }


        #region Obsolete
        /// <summary>
        /// The voltages live in the parameter values, so ActualValue returns 0 and ignores writes,
        /// and Unit is null.
        /// </summary>
        [System.Obsolete]
        public string LimitationUnit
        {
            get { return EVoltageUnit.MilliVolt.ToString(); }
        }

        [System.Obsolete]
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

        [System.Obsolete]
        public override IPhysicalUnit Unit
        {
            get { return null; }
        }
        #endregion
    }
}
