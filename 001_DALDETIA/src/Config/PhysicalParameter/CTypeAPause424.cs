/*
 * Exposes the type A pause setting for the 424 rate category as a physical parameter in
 * nanoseconds, backed by the TIME_PAUSE_RF_Rate424 entry in ComConfig. The class stores nothing
 * beyond its unit. The constructor forwards limits, step, starting value and linked pins to the
 * base. ActualValue is a direct pass-through, so any range enforcement must happen outside this
 * class.
 */
using System.Collections.Generic;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
namespace DALDETIA.Config.PhysicalParameter {
    internal class CTypeAPause424 : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeAPause424;
        public override EPhysicalParameter PhysicalType {
            get {
                return EPhysicalParameter.TypeAPause424;
            }
        }

        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed424;
        public override EPhysicalCategory PhysicalCategory {
            get {
                return EPhysicalCategory.Speed424;
            }
        }

        /// <summary>
        /// The same card-type key and identifier are used in both directions, so reads observe the
        /// last value written there.
        /// </summary>
        public override int ActualValue {
            get {
                return ComConfig.GetClDefaultParameters(EClCardType.Mifare, EClIdDefaultParameters.TIME_PAUSE_RF_Rate424);
            }
            set {
                ComConfig.SetClDefaultParameters(EClCardType.Mifare, EClIdDefaultParameters.TIME_PAUSE_RF_Rate424, value);
            }
        }
        private CSimpleUnit m_unit = new CSimpleUnit("ns");
        public override IPhysicalUnit Unit {
            get {
                return m_unit;
            }
        }

        public CTypeAPause424(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins) {
        }

        #region IPhysicalParameter Membres
        public string LimitationUnit {
            get {
                return (m_unit).ActiveUnit;
            }
        }

        public string Name {
            get {
                return CResources.EPP_RiseTime;
            }
        }

        /// <summary>
        /// A new one-element ISO 14443 list is built per call, so callers do not share a list
        /// instance.
        /// </summary>
        public override List<EProtocols> GetProtocols {
            get {
                return new List<EProtocols> {EProtocols.Iso14443};
            }
        }
        #endregion
    }
}
