/*
 * Exposes the Type A pause setting for the 3390 speed category, in ns, as a read-through view of
 * the IsoA SlopeFallTimeDm default held by ComConfig. Nothing is cached: each get and set of
 * ActualValue goes to that store. The value therefore always matches whatever was last written
 * there. The 1695 and 6780 pause classes differ only in the default-parameter key and the speed
 * category they report.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CTypeAPause3390 : CPhysicalParameterBase, IPhysicalParameter
    {
        #region Fields and Properties
        private const EPhysicalParameter PhysicalParam = EPhysicalParameter.TypeAPause3390;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed3390;
        private readonly CSimpleUnit _unit = new CSimpleUnit("ns");

        public override int ActualValue
        {
            get { return ComConfig.GetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.SlopeFallTimeDm); }
            set { ComConfig.SetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.SlopeFallTimeDm, value); }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.TypeAPause3390; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Speed3390; }
        }

        public override IPhysicalUnit Unit
        {
            get { return _unit; }
        }

        public string LimitationUnit
        {
            get { return _unit.ActiveUnit; }
        }

        public string Name
        {
            get { return CResources.EPP_RiseTime; }
        }

        public override List<EProtocols> GetProtocols
        {
            get
            {
                // Builds a fresh list on each call, so callers can modify it without affecting
                // other calls.
                var e = new List<EProtocols>();
                e.Add(EProtocols.Iso14443);
                return e;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only forwards the range limits, step, initial value and linked pins to the base class.
        /// </summary>
        public CTypeAPause3390(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }
        #endregion
    }
}
