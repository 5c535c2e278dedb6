using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CPuVoltage : CPhysicalParameterBase, IPhysicalParameter
    {
        private const CComConfig.EVoltageUnit VOLTAGE_UNIT = CComConfig.EVoltageUnit.Millivolt;
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.PullUpVoltage;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.PullUp;
        private EConfigInterface m_pin;
        private CUnitVoltage m_unit;

        public CPuVoltage(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // With several linked pins the voltage is applied to pin C7; with one it uses that
            // pin; an empty array throws.
            if (linkedPins.Length > 1)
                m_pin = EConfigInterface.PinC7;
            else
                m_pin = linkedPins[0];
            // The active unit starts as millivolts; switching it to percent of Vcc changes how
            // values are sent and read.
            m_unit = new CUnitVoltage(Enums.EVoltageUnit.MilliVolt.ToString());
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Applique la tension des pull-up ; la lecture retourne toujours 0.
        /// </summary>
        public override int ActualValue
        {
            // Reading always returns 0; use GetActualValue with Vcc to get the real value in the
            // active unit.
            get { return 0; }
            set
            {
                SetActualValue(value);
            }
        }
        /// <summary>
        /// Retourne le type de paramètre physique.
        /// </summary>
        public override Enums.EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }
        /// <summary>
        /// String de l'unité utilisée pour ce paramètre.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }
        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }
        /// <summary>
        /// Retourne la catégorie du paramètre physique.
        /// </summary>
        public override Enums.EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }
        public string Name
        {
            get { return CResources.EPP_PuVoltage; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB }; }
        }
        #endregion

        #region Set/Get value
        /// <summary>
        /// Applique la nouvelle valeur du paramètre physique.
        /// </summary>
        /// <param name="newValue"></param>
        public void SetActualValue(int newValue)
        {
            CComConfig.EVoltageUnit unit;
            // Units are compared as enum names, so the unit object must use exactly these strings.
            if (m_unit.ActiveUnit == Enums.EVoltageUnit.PercentOfVcc.ToString())
            {
                unit = CComConfig.EVoltageUnit.PercentOfVcc;
                // A percentage is capped at 100, so 120 is sent as 100; negative values are not
                // clamped.
                if (newValue > 100)
                    newValue = 100;
            }
            else if (m_unit.ActiveUnit == Enums.EVoltageUnit.MilliVolt.ToString())
            {
                unit = CComConfig.EVoltageUnit.Millivolt;
            }
            else
            {
                // Any active unit other than percent of Vcc or millivolts is rejected before the
                // hardware is touched.
                throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.UnlistedPhysicalUnit, this.GetType().Name, "SetActualValue", null);
            }
            ComConfig.SetPullUpVoltage((byte)m_pin, newValue, unit);
        }
        /// <summary>
        /// Retourne la valeur actuelle de la tension des pull-up dans l'unité active.
        /// </summary>
        /// <param name="Vcc"></param>
        /// <returns></returns>
        public int GetActualValue(int Vcc)
        {
            // The hardware always reports millivolts, so it is converted to the active unit, with
            // Vcc needed for a percentage.
            int actual = ComConfig.GetPuVoltage((byte)m_pin);
            int valueWithUnit = m_unit.Convert(actual, Enums.EVoltageUnit.MilliVolt.ToString(), m_unit.ActiveUnit, Vcc);

            return valueWithUnit;
        }
        #endregion
    }
}
