/*
 * Exposes a carrier fall-time setting as a physical parameter with a nanosecond unit, and keeps no
 * value of its own: ActualValue reads and writes it through ComConfig. The constructor decides
 * once, from the coupler's reported capabilities, whether a single common entry or the
 * per-card-type entries hold the value. The getter and setter of ActualValue both follow that
 * choice, so a value written in one mode is read back in the same mode.
 */
using System.Collections.Generic;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
namespace DALDETIA.Config.PhysicalParameter {
    internal class CFallTimeC : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.FallTime;
        public override EPhysicalParameter PhysicalType {
            get {
                return EPhysicalParameter.FallTime;
            }
        }

        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;
        public override EPhysicalCategory PhysicalCategory {
            get {
                return EPhysicalCategory.Carrier;
            }
        }

        /// <summary>
        /// Set only in the constructor and never changed afterwards, so the storage mode is fixed
        /// for the life of the instance.
        /// </summary>
        private bool _commonConfiguration;
        public override int ActualValue {
            get {
                // The read always uses the first card-type key that the setter also writes; only
                // the parameter identifier changes with the mode.
                return ComConfig.GetClDefaultParameters(EClCardType.Mifare, _commonConfiguration ? EClIdDefaultParameters.CommonFallTime : EClIdDefaultParameters.FallTime);
            }
            set {
                // In per-type mode the same value goes to four card-type entries, and reads come
                // from the first of them. In common mode only the CommonFallTime entry is written,
                // so the four per-type entries keep whatever they held before.
                if (!_commonConfiguration) {
                    ComConfig.SetClDefaultParameters(EClCardType.Mifare, EClIdDefaultParameters.FallTime, value);
                    ComConfig.SetClDefaultParameters(EClCardType.MifareA, EClIdDefaultParameters.FallTime, value);
                    ComConfig.SetClDefaultParameters(EClCardType.MifareB, EClIdDefaultParameters.FallTime, value);
                    ComConfig.SetClDefaultParameters(EClCardType.MifareF, EClIdDefaultParameters.FallTime, value);
                    return;
                }
                ComConfig.SetClDefaultParameters(EClCardType.Mifare, EClIdDefaultParameters.CommonFallTime, value);
            }
        }
        private CSimpleUnit m_unit = new CSimpleUnit("ns");
        public override IPhysicalUnit Unit {
            get {
                return m_unit;
            }
        }

        public CFallTimeC(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins) {
            // If the coupler is not a CouplerContactless, the cast yields null and the
            // short-circuit leaves common mode off without reading RfGenerationFeatureSupported.
            var cless = coupler as CouplerContactless;
            _commonConfiguration = cless != null && cless.RfGenerationFeatureSupported.CommonConfigModulationSupported;
        }

        #region IPhysicalParameter Membres
        public string LimitationUnit {
            get {
                return (m_unit).ActiveUnit;
            }
        }

        public string Name {
            get {
                return CResources.EPP_FallTime;
            }
        }

        /// <summary>
        /// Builds a new one-element list naming ISO 14443 on every read, so a caller that changes
        /// it does not affect later results.
        /// </summary>
        public override List<EProtocols> GetProtocols {
            get {
                return new List<EProtocols> {EProtocols.Iso14443};
            }
        }
        #endregion
    }
}
