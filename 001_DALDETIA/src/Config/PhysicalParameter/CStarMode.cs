using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Represents the Star Mode mode (normal or super device mode).
    /// </summary>
    internal class CStarMode : CPhysicalParameterBase, IPhysicalParameter
    {

        #region CONSTANTS

        /// <summary>
        /// Physical parameter type.
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.StarMode;

        /// <summary>
        /// Physical category type.
        /// </summary>
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Voltage;

        #endregion CONSTANTS

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor which sets and verifies its forwarded parameter.
        /// </summary>
        /// <param name="coupler">Coupler instance</param>
        /// <param name="discreteValues">Value of Parameter</param>
        /// <param name="actualValue">Actual value</param>
        /// <param name="linkedPins">Pin to use</param>
        public CStarMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            :
            base(coupler, discreteValues, actualValue, linkedPins)
        {
        }
        #endregion CONSTRUCTOR

        #region PROPERTIES

        #region public
        /// <summary>
        /// Gets or sets physical current value.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // Read from the hardware on every get, so it reflects the device even when set
                // elsewhere; each read is a device round trip.
                int v = (int)ComConfig.GetDeviceStarMode();
                return v;
            }
            set
            {
                EDeviceMode isSelect;
                // Only Normal and Super are accepted; anything else throws and the device mode is
                // unchanged.
                if (value == (int)EDeviceMode.Normal)
                {
                    isSelect = EDeviceMode.Normal;
                }
                else if (value == (int)EDeviceMode.Super)
                {
                    isSelect = EDeviceMode.Super;
                }
                else
                {
                    throw new CMPException(EErrorCode.InvalidParameter, "CStarMode", "ActualValue.Set");
                }
                // Nothing is cached; the getter reads the mode back from the device.
                ComConfig.SetDeviceStarMode(isSelect);
            }
        }

        /// <summary>
        /// Gets physical type of implementation.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.StarMode; }
        }

        /// <summary>
        /// Gets physical parameter category.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }

        /// <summary>
        /// Unit is not used by this class.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// LimitationUnit is not used by this class.
        /// </summary>
        public string LimitationUnit
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns localized Name.
        /// </summary>
        public string Name
        {
            get { return CResources.EPP_StarMode; }
        }

        /// <summary>
        /// Supported protocols
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols> { EProtocols.Iso7816 };
            }
        }
        #endregion PROPERTIES
    }
}
