using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents VihC6 physical Parameter
    /// </summary>
    internal class CVihC6 : CVoltageDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Parameter type for child parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VihC6;

        /// <summary>
        /// Parameter type for parent parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VilC6;
        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="maxi">Maximum value.</param>
        /// <param name="mini">Minimum value.</param>
        /// <param name="step">Value increment.</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CVihC6(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
        #endregion

        #region PROPERTIES

        ///<inheritdoc />
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VihC6; }
        }

        #region public
        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_VihC6; }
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
        #endregion
        #endregion PROPERTIES

        /// <summary>
        /// Set the both voltages
        /// </summary>
        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // SetVin takes Vil first and Vih second; this is Vih, so the partner value goes first.
            ComConfig.SetVin((byte)pin, dualParamValue, dualParamUnit, thisParamValue, thisParamUnit);
        }

        /// <summary>
        /// Hardware read of the current Vih threshold for the pin.
        /// </summary>
        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVih((byte)pin);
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
    /// Represents VilC6 physical Parameter
    /// Inherits from the CVoltageDualBase Class.  
    /// </summary>
    internal class CVilC6 : CVoltageDualBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Parameter type for child parameter.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VilC6;

        /// <summary>
        /// Parameter type for parent parameter.
        /// </summary>
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VihC6;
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
        public CVilC6(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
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
            get { return EPhysicalParameter.VilC6; }
        }

        #region public
        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_VilC6; }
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
        #endregion
        #endregion PROPERTIES

        /// <summary>
        /// Set the both voltages
        /// </summary>
        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // This is Vil, so it goes first and the partner Vih second.
            ComConfig.SetVin((byte)pin, thisParamValue, thisParamUnit, dualParamValue, dualParamUnit);
        }

        /// <summary>
        /// Hardware read of the current Vil threshold for the pin.
        /// </summary>
        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVil((byte)pin);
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
