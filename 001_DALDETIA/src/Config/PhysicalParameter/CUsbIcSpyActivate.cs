using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents the activation (hotkey detection) of the Usb ic spy mode.
    /// </summary>
    internal class CUsbIcSpyActivate : CUsbIcSpyDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type for main parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.UsbIcSpyActivate;

        /// <summary>
        /// Physical parameter type for dual parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.UsbIcSpyMode;

        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pins to use</param>
        public CUsbIcSpyActivate(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        ///<inheritdoc />
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.UsbIcSpyActivate; }
        }

        ///<inheritdoc />
        protected override EPhysicalParameter DualParameterType
        {
            // Names the partner looked up on the same connector; it must be the opposite of
            // PhysicalType or the pair reads itself.
            get { return EPhysicalParameter.UsbIcSpyMode; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_UsbIcSpyActivate; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override System.Collections.Generic.List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB };
            }
        }

        #endregion PROPERTIES

        ///<inheritdoc />
        protected override void SetDualUsbIcSpyMode(int thisParamValue, int dualParamValue)
        {
            // no use here ("used" by CUsbIcSpyMode physical parameter)
        }

        ///<inheritdoc />
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
