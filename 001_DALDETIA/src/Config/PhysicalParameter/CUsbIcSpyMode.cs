using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents the mode of the Usb ic spy mode.
    /// </summary>
    internal class CUsbIcSpyMode : CUsbIcSpyDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type for main parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.UsbIcSpyMode;

        /// <summary>
        /// Physical parameter type for dual parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.UsbIcSpyActivate;

        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pins to use</param>
        public CUsbIcSpyMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        ///<inheritdoc />
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.UsbIcSpyMode; }
        }

        ///<inheritdoc />
        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.UsbIcSpyActivate; }
        }

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_UsbIcSpyMode; }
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
            // Argument order is activation first, mode second; this parameter is the mode, so the
            // partner value goes first.
            ComConfig.SelectUsbIcSpyMode(dualParamValue, thisParamValue);
        }

        ///<inheritdoc />
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
