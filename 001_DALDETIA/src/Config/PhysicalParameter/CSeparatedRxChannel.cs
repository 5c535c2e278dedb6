/*
 * Switches the separated receive channel through ComConfig.ActivateSeparatedRx and keeps the last
 * value sent in a local cache. Reads return only that cache and never query the device. They
 * therefore reflect what this object last wrote, not the device state. The allowed values come
 * from the discrete dictionary passed to the constructor, and the parameter has no unit.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CSeparatedRxChannel : CPhysicalParameterBase, IPhysicalParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.SeparatedRxChannel;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;

        private CSimpleUnit m_unit = new CSimpleUnit("");
        /// <summary>
        /// Starts at 1, so reads return 1 until a write succeeds, even though nothing here has sent
        /// 1 to the device.
        /// </summary>
        private int _isSeparatedRxActivate = 1;

        public override int ActualValue
        {
            get { return _isSeparatedRxActivate; }
            set
            {
                // The cache is updated only if the call returns without throwing.
                ComConfig.ActivateSeparatedRx(value);
                _isSeparatedRxActivate = value;
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.SeparatedRxChannel; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Carrier; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        public string Name
        {
            get { return CResources.EPP_SeparatedRx; }
        }

        /// <summary>
        /// Builds a new one-element list on each access.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols>()
                {
                    EProtocols.Iso14443
                };
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only forwards the allowed values, initial value and linked pins to the base class;
        /// nothing is sent to the device here.
        /// </summary>
        public CSeparatedRxChannel(ICoupler coupler,
                CExtendedDictionary<string, int> discreteValues, int actualValue,
                params EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {

        }

        #endregion

    }
}
