/*
 * Exposes the type B SOF low setting for the 848 rate category as a clock-unit physical parameter
 * whose value lives in the B_SOF_Low_Rate848 entry of ComConfig. It does not implement
 * IShmooIncrementParameter. The base constructor receives all limits, step and linked pins
 * unchanged, and ActualValue passes values straight through with no checks.
 */
using System.Collections.Generic;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
namespace DALDETIA.Config.PhysicalParameter {
    internal class CTypeBSofLow848 : CPhysicalParameterBase, IPhysicalParameter {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeBSofLow848;
        public override EPhysicalParameter PhysicalType {
            get {
                return EPhysicalParameter.TypeBSofLow848;
            }
        }

        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Speed848;
        public override EPhysicalCategory PhysicalCategory {
            get {
                return EPhysicalCategory.Speed848;
            }
        }

        /// <summary>
        /// Both accessors use one key pair, so a stored value round-trips unless ComConfig is
        /// changed elsewhere.
        /// </summary>
        public override int ActualValue {
            get {
                return ComConfig.GetClDefaultParameters(EClCardType.MifareA, EClIdDefaultParameters.B_SOF_Low_Rate848);
            }
            set {
                ComConfig.SetClDefaultParameters(EClCardType.MifareA, EClIdDefaultParameters.B_SOF_Low_Rate848, value);
            }
        }
        private CSimpleUnit m_unit = new CSimpleUnit("clk");
        public override IPhysicalUnit Unit {
            get {
                return m_unit;
            }
        }

        public CTypeBSofLow848(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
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
        /// Each call builds its own one-element ISO 14443 list.
        /// </summary>
        public override List<EProtocols> GetProtocols {
            get {
                return new List<EProtocols> {EProtocols.Iso14443};
            }
        }
        #endregion
    }
}
