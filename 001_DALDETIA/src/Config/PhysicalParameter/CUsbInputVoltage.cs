using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents Physical Parameter Vcc at Pin C1.
    /// Inherits from the CPhysicalParameterBase Class.  
    /// </summary>
    internal class CUsbInputVoltage : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANT

        /// <summary>
        /// Number of milliVolt
        /// </summary>
        private const CComConfig.EVoltageUnit MILLIVOLT = CComConfig.EVoltageUnit.MilliVolt;

        /// <summary>
        /// Physical parameter type.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.UsbInputVoltage;

        /// <summary>
        /// Physical type of voltage info
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.UsbMode;

        #endregion CONSTANT

        #region FIELDS

        /// <summary>
        /// Level of voltage
        /// </summary>
        private int m_ActualValue;

        /// <summary>
        /// Voltage unit instance
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("mV");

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
        public CUsbInputVoltage(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Gets/Sets physical level of the Vcc.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                return m_ActualValue;
            }
            set
            {
                // A value of -1 marks a reset state: that write only updates the field and
                // sends nothing. The next write after it reaches the hardware.
                if (value != -1) //Hack because we don't need to reset this one so we just set our variable at this level
                {
                    ComConfig.SelectUsbInputVoltage(value);
                }
                // Stored even when the hardware was skipped.
                m_ActualValue = value;
            }
        }

        /// <summary>
        /// Gets physical implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }

        /// <summary>
        /// Gets physical voltage category
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }

        /// <summary>
        /// Gets voltage unit instance.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        /// <summary>
        /// Gets voltage unit string according local culture.
        /// </summary>
        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_Vcc; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.InterchipUSB, EProtocols.Usb };
            }
        }
        #endregion PROPERTIES
    }

}
